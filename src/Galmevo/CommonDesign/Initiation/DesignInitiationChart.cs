/*
 * Draws a hole initiation rule: a column of hatched charge stubs, the initiation points of one
 * selected range placed by percentage depth with their device labels, notes for cord tracing and
 * double-ended devices, and a colour strip with the horizon marked. Setting Rule or SelectedRange
 * stores the value and invalidates, and OnPaint then redraws through Draw. The same Draw routine
 * also paints into a bitmap or an enhanced metafile for the clipboard, so the screen and the
 * copies share one layout.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using Calnoza.Utils;
using Galmevo.WinForms;

using InitHandle = System.Int32;
using Galmevo.RMLibrary;
using QuateLio;


namespace Galmevo.CommonDesign.Initiation
{
    public class DesignInitiationChart : System.Windows.Forms.Panel
    {
        /// <summary>
        /// Pixel layout values. MARGIN is the gap above each stub, RIGHT_RECT the distance from the
        /// right edge to the stub column, CHARGE_WIDTH the stub width and PRIMER_SIZE the marker
        /// size.
        /// </summary>
        private const int MARGIN = 25;
        private const int RIGHT_RECT = 120;
        private const int CHARGE_WIDTH = 15;
        private const int PRIMER_SIZE = 4;

        #region Properties
        private HoleInitiationRule _Rule = null;
        public HoleInitiationRule Rule
        {
            get { return _Rule; }
            set { SetRule(value); }
        }

        /// <summary>
        /// Both fields start at 1. After that, _SelectedCharge is set only from the selected
        /// range's ChargeInx, or to -1 when the selection is cleared.
        /// </summary>
        private int _SelectedCharge = 1;
        private int _SelectedRange = 1;
        public int SelectedRange
        {
            get { return _SelectedRange; }
            set { SetSelected(value);}
        }
        #endregion
		
        public DesignInitiationChart()
        {
	
        }

        protected override void OnResize(EventArgs eventargs)
        {
            base.OnResize(eventargs);
            // The layout scales with the client size, so every resize needs a full repaint.
            Invalidate();
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            if(DesignMode)
                return;

            Draw(e.Graphics, ClientRectangle);
        }
 
        private void SetRule(HoleInitiationRule rule)
        {
            _Rule = rule;
            Invalidate();
        }

        private void SetSelected(int irange)
        {
            // A missing rule or an index outside 0..Ranges.Count-1 clears the selection to -1, so
            // Draw shows no points and no bold stub. For example, with 3 ranges an index of 3
            // gives -1.
            if(_Rule==null || irange < 0 || irange > _Rule.Ranges.Count-1 )
            {
                _SelectedRange = -1;
                _SelectedCharge = -1;
                Invalidate();
                return;
            }

            _SelectedRange = irange;
            // The bold stub outline follows the charge this range belongs to, so this must stay in
            // step with _SelectedRange.
            _SelectedCharge = _Rule.Ranges[irange].ChargeInx;
            Invalidate();
        }

        

        public void CopyToClipboard()
        {
            // The bitmap is drawn at the control's current client size, so the copy matches the
            // screen.
            Bitmap bitm = new Bitmap(ClientRectangle.Width, ClientRectangle.Height);
            using (Graphics sgr = Graphics.FromImage(bitm))
            {
                Draw(sgr, new Rectangle(0, 0, bitm.Width, bitm.Height));
                Clipboard.SetImage(bitm);
            }
        }

        public void CopyMetafileToClipboard()
        {
            var metafile = GetMetafile();
            ClipboardMetafileHelper.PutEnhMetafileOnClipboard(this.Handle, metafile);
        }

        private Metafile GetMetafile()
        {        
            var stream = new System.IO.MemoryStream();

            // The metafile needs a reference device context. The control's screen DC is borrowed
            // for this and released before any drawing starts.
            Graphics mGraphics = this.CreateGraphics();
            IntPtr hdc = mGraphics.GetHdc();
            var metaf = new System.Drawing.Imaging.Metafile(stream, hdc);
            mGraphics.ReleaseHdc();
            mGraphics.Dispose();

            // Drawing through Graphics.FromImage records into the metafile, and disposing the
            // Graphics completes the recording before the metafile is returned.
            using (Graphics g = Graphics.FromImage(metaf))
            {
                Draw(g, new Rectangle(0, 0, ClientRectangle.Width, ClientRectangle.Height));
            }

            return metaf;
        }
		
        private void Draw(Graphics gr, Rectangle rect)
        {
            int height      = (int)gr.MeasureString("II", DefaultFont).Height;
            Pen p           = new Pen(Color.Red, 2.0f);
            Pen bp          = new Pen(Color.Black, 2.0f);
            HatchBrush hb   = new HatchBrush(HatchStyle.ForwardDiagonal, Color.Red, Color.White);
            Font sFont      = new Font(Font, FontStyle.Bold);
			
            try{

                // The white fill comes before the null check, so bitmap and metafile copies get an
                // opaque background even when no rule is set.
                gr.FillRectangle(Brushes.White, rect);

                if(_Rule==null) return;

                // Each charge gets an equal band of the height below the top margin. This is
                // integer division, so NumberCharges must be nonzero. For example, a height of 425
                // with 2 charges gives hh = 200.
                int hh = (rect.Height-MARGIN)/_Rule.NumberCharges;

                // Calculate the point in the rectangle for the point
                int GetDepthY(int icharge, double depth)
                {
                    // Maps a percentage depth onto a charge's stub: the top of the stub plus that
                    // fraction of the stub height. With hh = 200, charge 1 and 50%: 25 + 200 =
                    // 225, the stub height is 175, 0.5 × 175 = 87.5 rounds to 88, so y = 313.
                    int ychart = MARGIN + hh * icharge;
                    float hei = hh - MARGIN;
                    return ychart + Convert.ToInt32((depth/100.0)*hei);
                }

                // Draw the charge stubs
                for(int i=0; i<_Rule.NumberCharges; i++)
                {
                    gr.FillRectangle(hb,
                        new Rectangle(rect.Width-RIGHT_RECT, MARGIN+hh*i, CHARGE_WIDTH, hh-MARGIN));
                    
                    // Only the charge of the selected range gets the 2-pixel pen; a value of -1
                    // matches no stub.
                    if(i == _SelectedCharge)
                        gr.DrawRectangle(bp,
                            new Rectangle(rect.Width-RIGHT_RECT, MARGIN+hh*i, CHARGE_WIDTH, hh-MARGIN));
                    else
                        gr.DrawRectangle(Pens.Black,
                            new Rectangle(rect.Width-RIGHT_RECT, MARGIN+hh*i, CHARGE_WIDTH, hh-MARGIN));

                    // The numbering runs backwards, so index 0 at the top is labelled
                    // NumberCharges. With 3 charges the circles read 3, 2, 1 downwards.
                    gr.DrawEllipse(Pens.Black, new Rectangle(rect.Right-RIGHT_RECT+CHARGE_WIDTH+5, 12+hh*i+hh/2, CHARGE_WIDTH, CHARGE_WIDTH));
                    gr.DrawString((_Rule.NumberCharges-i).ToString(), Font, Brushes.Black, new Rectangle(rect.Right-RIGHT_RECT+CHARGE_WIDTH+8, 12+hh*i+hh/2+1, CHARGE_WIDTH, CHARGE_WIDTH));
                }
                

                if(_Rule.CordTracing != null)
                {
                    // A red vertical line through the stub column marks cord tracing, and its
                    // abbreviation is written near the bottom left.
                    gr.DrawLine(p,rect.Width-RIGHT_RECT+4, 12, rect.Width-RIGHT_RECT+4, rect.Height-MARGIN);
                    gr.DrawString("Cord tracing: " + _Rule.CordTracing.Abbrev, Font, Brushes.Black, new PointF(rect.Left+5, rect.Bottom-height*3/2) );

                }

                // The note is right-aligned by subtracting its measured width. A CollarTieUp value
                // outside the three cases leaves it empty.
                if(_Rule.HasGoldet())
                {
                    var s = "";
                    switch(_Rule.CollarTieUp)
                    {
                        case CollarTieMethod.All:
                            s = "Double ended devices are bunched together";
                            break;
                        case CollarTieMethod.TopDown:
                            s = "Double ended devices are fired top down";
                            break;
                        case CollarTieMethod.BottomUp:
                            s = "Double ended devices are fired bottom up";
                            break;
                    }
                    gr.DrawString(s, Font, Brushes.Black, new PointF(rect.Right - gr.MeasureString(s,Font).Width, rect.Top + 3));

                }

                // x0 is the marker's left edge, prev_y the last marker row and n the y of the next
                // label line. They carry over between points so that coincident points stack.
                int x0 = rect.Width-RIGHT_RECT + 2;
                int y;
                int n = 0;
                int prev_y = -1;
                // Now draw each time point
                if(_SelectedRange > -1 && _SelectedRange < _Rule.Ranges.Count)
                {
                    for(int i=0; i<_Rule.Ranges[_SelectedRange].Points.Count; i++)
                    {
                        // Draw the point, square if it has a primer
                        DesignInitiationPt pt = _Rule.Ranges[_SelectedRange].Points[i];
                        
                        y = GetDepthY(_Rule.Ranges[_SelectedRange].ChargeInx, pt.PercentageDepth);
                        // Points on the same pixel row sit side by side, each 6 pixels (4 + 2)
                        // right of the last, and their labels keep stacking downwards. A new row
                        // resets x0 and starts its labels half a text line above the marker.
                        if(y == prev_y)
                            x0 += PRIMER_SIZE + PRIMER_SIZE/2;
                        else
                        {
                            x0 = rect.Width-RIGHT_RECT + 2;
                            n = y - height / 2;
                        }
                        prev_y = y;
                        // A filled circle marks a point without a primer; a filled square marks
                        // one with a primer.
                        if(_Rule.Ranges[_SelectedRange].Points[i].Primer == null)
                        {
                            gr.DrawEllipse(Pens.Black, x0,y-PRIMER_SIZE/2, PRIMER_SIZE, PRIMER_SIZE);
                            gr.FillEllipse(Brushes.Black, x0,y-PRIMER_SIZE/2,PRIMER_SIZE,PRIMER_SIZE);
                        }
                        else
                        {
                            gr.DrawRectangle(Pens.Black, x0,y-PRIMER_SIZE+1, PRIMER_SIZE-1, PRIMER_SIZE+1);
                            gr.FillRectangle(Brushes.Black, x0,y-PRIMER_SIZE+1, PRIMER_SIZE-1, PRIMER_SIZE+1);
                        }

                        // Draw initiator label
                        {
                            // EBS devices show the signed design offset, GoldDet devices show Nom2
                            // as the delay, other delay devices show Nom1, and the rest show only
                            // the abbreviation. The delay number format comes from UI settings.
                            var dFormat = UIEditControlsMgr.UINumberFormat("DELAY_TIME");
                            var s = "";
                            var p2 = "";
                            var x = rect.Left + CHARGE_WIDTH;

                            if(pt.Selector.IsEBS())
                            {
                                // The format "+#;-#;0" gives an explicit sign: an offset of 25
                                // prints "+25", -10 prints "-10" and 0 prints "0".
                                s = string.Format("{0} ofs {1}ms", pt.Selector.DeviceResource.Abbrev, pt.DesignOffset.ToString("+#;-#;0"));
                            }
                            else if(pt.Selector.IsGoldDet())
                            {
                                s = string.Format("{0} {1:" + dFormat + "}ms delay", pt.Selector.DeviceResource.Abbrev, pt.Selector.DeviceResource.Nom2);
                            }
                            else if(pt.Selector.HasDelay())
                            {
                                s = string.Format("{0} {1:" + dFormat + "}ms delay", pt.Selector.DeviceResource.Abbrev, pt.Selector.DeviceResource.Nom1);
                            }
                            else 
                            {
                                s = string.Format("{0}", pt.Selector.DeviceResource.Abbrev);
                            }
                            
                            // An entry that fails the validity check, unless it is a cord
                            // initiator, gets a red cross after the text and a faint red highlight
                            // (alpha 31) behind it. The text is drawn last so it stays on top.
                            if(!pt.Selector.IsValidCosmos() && !pt.Selector.IsCordInit())
                            {
                                var sizeS = gr.MeasureString(s, Font);
                                Pen pen2 = new Pen(Color.Red, 2.0f);
                                gr.DrawLine(pen2, new PointF(x+sizeS.Width,n+2), new PointF(x+sizeS.Width+10,n+12));
                                gr.DrawLine(pen2, new PointF(x+sizeS.Width+10,n+2), new PointF(x+sizeS.Width,n+12));

                                Brush br2 = new SolidBrush(Color.FromArgb(31, 255, 0, 0));
                                gr.FillRectangle(br2, new RectangleF(x, n, sizeS.Width, sizeS.Height));
                            }
                            gr.DrawString(s, Font, Brushes.Black, new PointF(x,n));
                            n += height;

                            if(pt.Primer!=null)
                            {
                                var strPrimWght = UnitsMgr.DisplayStrWithUnits(pt.Primer.PackWght * pt.PrimerCount, UnitType.ProductWeight, UIEditControlsMgr.UINumberFormat("PRIMER_WEIGHT"));
                                // The primer label shows the pack name and count, for example
                                // "name x2". It gets the same red marking when the primer's
                                // validity flag is false.
                                p2 = string.Format("{0} x{1}",pt.Primer.PackName, pt.PrimerCount);
                                if (!pt.Primer.IsValidCosmos)
                                {
                                    var sizeS = gr.MeasureString(p2, Font);
                                    Pen pen2 = new Pen(Color.Red, 2.0f);
                                    gr.DrawLine(pen2, new PointF(x+sizeS.Width,n+2), new PointF(x+sizeS.Width+10,n+12));
                                    gr.DrawLine(pen2, new PointF(x+sizeS.Width+10,n+2), new PointF(x+sizeS.Width,n+12));

                                    Brush br2 = new SolidBrush(Color.FromArgb(31, 255, 0, 0));
                                    gr.FillRectangle(br2, new RectangleF(x, n, sizeS.Width, sizeS.Height));
                                }
                                gr.DrawString(p2, Font, Brushes.Black, new PointF(x, n));
                                // The step after a primer line is four fifths of a text line,
                                // which tightens the gap before the next point's labels.
                                n += height - height/5;
                            }
                        }
                    }
                }

                // Draw the horizon if there is one
                if(_Rule.Horizon != 999)
                {
                    // The strip has 9 segments by default, or 13 or 25 when the feature flags
                    // allow; the later flag wins. hghh splits the height minus both margins
                    // evenly, so 475 pixels with 9 segments gives 47.2 each.
                    int points = 9;
                    if(SPFeatures.Allow12Intercepts) points = 13;
                    if(SPFeatures.Allow24Intercepts) points = MARGIN;

                    float hghh = (float)(rect.Height - MARGIN*2)/points;

                    for(int i=0; i<points; i++)
                    {
                        y = (int)(MARGIN + i * hghh);
                        n = (int)(MARGIN + (i + 1) * hghh);

                        // Colours are taken by segment index, so HorizonDefinedColours needs at
                        // least as many entries as there are segments.
                        gr.FillRectangle(new SolidBrush(BlastContext.Context.SPDefaultValues.HorizonDefinedColours[i]),
                            rect.Right - CHARGE_WIDTH, y, 13, hghh);

                        gr.DrawRectangle(Pens.Black, rect.Right - CHARGE_WIDTH, y, 13, hghh);

                        // Letters from A upward label the lower edge of every segment except the
                        // last.
                        if(i < points - 1)
                            gr.DrawString(Convert.ToString((char)(Convert.ToInt32('A') + i)), Font , Brushes.Black, rect.Right-30, n-4);
                    }

                    // Horizon is used as a segment index. For example, Horizon 2 with hghh 47.2
                    // puts the red outline at y = 25 + 94.4, which truncates to 119.
                    gr.DrawRectangle(p, rect.Right - CHARGE_WIDTH + 1,(int)(MARGIN + _Rule.Horizon * hghh), 13, hghh);
                }

            }
            finally
            {
                // Disposal also runs on the early return taken when no rule is set.
                p.Dispose();
                bp.Dispose();
                hb.Dispose();
                sFont.Dispose();
            }
			
        }

    }
}
