/*
 * Builds a landscape print document in a DevExpress PrintingSystem: a front page with a blast
 * summary table and an overview picture, then a group of pages for each hole with a properties
 * strip and whichever profile, face, horizontal slice and data table elements the element set
 * selects. The constructor stores its inputs, fixes page units, margins and orientation,
 * subscribes to margin and page-setting changes and builds the document at once; either event
 * rebuilds the whole document. Layout uses a running drawRect that is moved down one client page
 * height at each page break, so bricks are placed at absolute document coordinates. Pictures are
 * PrintablePanelBrick objects that pair a drawing owner with a scaled viewport and get a black
 * frame after painting. Dispose removes the two event handlers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Drawing.Printing;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.RMLibrary;
using DevExpress.XtraPrinting;
using DevExpress.Drawing;
using DevExpress.Utils;
using Calnoza.Utils;
using Calnoza.WinForms;
using QuateLio;
using Galmevo.SPCommon.Properties;
using Galmevo.SPCommon.Printing;


namespace Galmevo.SPCommon
{
    //***************************************************
    //* ProfilePrintManagerCustom class

    public class ProfilePrintManagerCustom : IDisposable
    {
        /// <summary>
        /// Elements that may appear on each hole page; CreateDetail_Holes checks membership of each
        /// one in _Elements to decide both what is drawn and how the page width and height are
        /// divided.
        /// </summary>
        public enum ProfilePrintCustomElements { ProfileView, FaceView, HorizontalSliceView, DataTable };

        /// <summary>
        /// Holes printed in list order, each starting on a fresh page after the front page.
        /// </summary>
        private readonly List<SPHole> _Holes;
        private readonly SPBlast _Blast;
        private readonly EVOpenGLControl _Viewport;
        private readonly List<EVPolyline> _Contours;
        private readonly bool _UseHoleDev;
        /// <summary>
        /// When true, deck labels are drawn black, out-of-range burden cells use gray shades
        /// instead of yellow and light blue, and the flag is handed to every viewport.
        /// </summary>
        private readonly bool _BlackAndWhite;
        /// <summary>
        /// Passed to the profile view owner and the image helpers; the face and horizontal slice
        /// owners always receive false instead.
        /// </summary>
        private readonly bool _TrueElevation;
        /// <summary>
        /// Overwritten by each Draw*View call with the scale fitted to that view's rectangle, so
        /// the image helpers read whatever the most recent view computed.
        /// </summary>
        private double _PrintScale;
        /// <summary>
        /// Per-view option sets; besides being handed to the view owner, membership of ShowGrid
        /// decides whether that view draws a grid.
        /// </summary>
        readonly Set<SPCommon.Printing.ProfilePrintOptions> _UserOptionsProfile;
        readonly Set<SPCommon.Printing.ProfilePrintOptions> _UserOptionsFace;
        readonly Set<SPCommon.Printing.ProfilePrintOptions> _UserOptionsHorizontal;
        /// <summary>
        /// Element selection shared by the whole document; every hole page uses the same layout.
        /// </summary>
        readonly Set<ProfilePrintCustomElements> _Elements;
        /// <summary>
        /// Default text size, replaced by the constructor argument and passed to every viewport.
        /// </summary>
        private readonly double _TextSize = 3.5;
        public PaperKind _PaperKind;
        /// <summary>
        /// Target of all bricks; its Graph, PageSettings and page-break calls are used throughout,
        /// and its two events are subscribed here and removed in Dispose.
        /// </summary>
        readonly PrintingSystem _PrintingSystem;

        /// <summary>
        /// The lists and sets are stored as references, so later changes to them by the caller show
        /// up on the next rebuild triggered by a margin or page-setting change. Page unit and
        /// margins are set before the handlers are attached, so those assignments cannot start a
        /// rebuild through this class; the single explicit CreateDocument call at the end builds
        /// the first document.
        /// </summary>
        public ProfilePrintManagerCustom(PrintingSystem ps, EVOpenGLControl viewport, double textSize,
            bool blackAndWhite, bool trueElevation, bool useHoleDev, List<SPHole> holes,
            SPBlast blast, List<EVPolyline> contours,
            Set<SPCommon.Printing.ProfilePrintOptions> userOptionsProfile,
            Set<SPCommon.Printing.ProfilePrintOptions> userOptionsFace,
            Set<SPCommon.Printing.ProfilePrintOptions> userOptionsHorizontal,
            Set<ProfilePrintCustomElements> elements)
        {
            _PrintingSystem = ps;
            _Viewport = viewport;
            _TextSize = textSize;
            _BlackAndWhite = blackAndWhite;
            _TrueElevation = trueElevation;
            _UseHoleDev = useHoleDev;
            _Holes = holes;
            _Blast = blast;
            _Contours = contours;
            _UserOptionsProfile = userOptionsProfile;
            _UserOptionsFace = userOptionsFace;
            _UserOptionsHorizontal = userOptionsHorizontal;
            _Elements = elements;

            // All layout numbers in this class are document units (1/300 inch), matching what MM
            // converts to, so MM(25.4) is 300 units.
            _PrintingSystem.Graph.PageUnit = DevExpress.Drawing.DXGraphicsUnit.Document;
            _PrintingSystem.PageSettings.Landscape = true;

            // Runs before the event subscriptions below, so its margin and orientation changes are
            // applied without triggering the rebuild handlers.
            DefaultSettings();
            // From here on, any margin or page-setting change calls CreateDocument again and
            // relays every page from the new client page size.
            _PrintingSystem.AfterMarginsChange += printingSystem1_AfterMarginsChange;
            _PrintingSystem.PageSettingsChanged += printingSystem1_PageSettingsChanged;

            // And then create the document!
            CreateDocument();

        }

        /// <summary>
        /// Called by DefaultSettings and by both event handlers before a rebuild; its body only
        /// copies _PrintingSystem into a discard and changes no state.
        /// </summary>
        public void SettingsChanged()
        {
            PrintingSystem _ = _PrintingSystem;
        }

        /// <summary>
        /// Sets all four margins to 40 in the printing system's margin units and forces landscape;
        /// the null check lets the method run without touching page settings when no printing
        /// system is present.
        /// </summary>
        protected void DefaultSettings()
        {
            if (_PrintingSystem != null)
            {
                _PrintingSystem.PageSettings.LeftMargin = 40;
                _PrintingSystem.PageSettings.TopMargin = 40;
                _PrintingSystem.PageSettings.RightMargin = 40;
                _PrintingSystem.PageSettings.BottomMargin = 40;
                _PrintingSystem.PageSettings.LeftMargin = 40;
                _PrintingSystem.PageSettings.Landscape = true;
            }

            SettingsChanged();
        }

        /// <summary>
        /// Everything is drawn between Begin and End, so each call produces a complete document
        /// from the current client page size. The graph defaults set here (near/centre string
        /// format, dark border colour, 10 pt Tahoma) apply to any brick that does not override
        /// them.
        /// </summary>
        private void CreateDocument()
        {
            _PrintingSystem.Begin();

            BrickGraphics gr = _PrintingSystem.Graph;
            // Text is left aligned and vertically centred by default; bricks that need other
            // alignment set it on the returned TextBrick.
            BrickStringFormat strFormat = new BrickStringFormat(StringAlignment.Near, StringAlignment.Center);
            gr.StringFormat = strFormat;
            gr.BorderColor = SystemColors.ControlDark;
            gr.Font = new Font("Tahoma", 10f, FontStyle.Regular);

            CreateDetail(gr);

            // Generates the document.
            _PrintingSystem.End();
        }

        // Creates a Detail area - bricks are displayed in the Detail area.
        private void CreateDetail(BrickGraphics gr)
        {
            // Bricks drawn with the Detail modifier form the body of the document, which is where
            // every page section below is placed.
            gr.Modifier = BrickModifier.Detail;
            // pageRect is the printable area at the origin; drawRect starts as a copy and is
            // passed by reference so each section can move it down past the pages it used.
            var pageRect = new RectangleF(new PointF(0, 0), _PrintingSystem.Graph.ClientPageSize);
            var drawRect = new RectangleF(pageRect.Location, pageRect.Size);

            // first page is title page, overview, and maybe table
            CreateDetail_FrontPage(gr, pageRect, ref drawRect);

            // subsequent pages are holes and profiles
            CreateDetail_Holes(gr, pageRect, ref drawRect);
        }

        /// <summary>
        /// Front page layout: a 100 by 36 mm summary table in the top left corner, the whole-blast
        /// overview picture filling the rest of the page below it, then a page break at the bottom
        /// of this page and drawRect moved down one page height so hole pages start on page two.
        /// </summary>
        private void CreateDetail_FrontPage(BrickGraphics gr, RectangleF pageRect, ref RectangleF drawRect)
        {

            //main area -- remainder after summary table space
            var summaryRect = new RectangleF(drawRect.Left,
                                             drawRect.Top,
                                             MM(100),
                                             MM(36));
            DrawSummaryTable(gr, summaryRect);

            // Picture starts below, and uses more width
            var pictRectSize = new SizeF(drawRect.Width - 1, drawRect.Height - (float)summaryRect.Height);
            var pictRect = new RectangleF(new PointF(drawRect.Left, drawRect.Top + (float)summaryRect.Height), pictRectSize);

            //create overview drawer
            var pnlOverview = new ProfileOverviewOwner(_Blast, _Contours, null) {Baseline = null};
            // The grid is set from the same extents that the print scale below is fitted to.
            T3DRectPrism ext = pnlOverview.GetExtents();
            pnlOverview.SetGrid(ext);

            // Fits the overview extents into the picture rectangle by choosing the tighter axis
            // and keeping 90 percent of it. Example: extents 500 by 200, picture 2000 by 1000
            // units; 200/1000 = 0.2 is less than 500/2000 = 0.25, so the scale is 2000/500*0.9 =
            // 3.6 and the drawn height 720 stays under 1000.
            double _printScale = (ext.YExtent / pictRect.Height < ext.XExtent / pictRect.Width) ? pictRect.Width / ext.XExtent * 0.9 : pictRect.Height / ext.YExtent * 0.9;

            // create viewport, fill background white
            var vpOverview = new OverviewPrintScaleViewport(Convert.ToInt32(pictRectSize.Width),
                                                            Convert.ToInt32(pictRectSize.Height),
                                                            pnlOverview.GetTransform(),
                                                            _printScale,
                                                            _TextSize,
                                                            _BlackAndWhite);

            // No before-paint callback; the after-paint callback frames the picture.
            var imgBrick = new PrintablePanelBrick(pnlOverview, vpOverview, null, AfterBrickPaint);
            gr.DrawBrick(imgBrick, pictRect);
            // The break is placed at the bottom of the current page, then drawRect is moved to the
            // next page so later sections use that page's coordinates.
            _PrintingSystem.InsertPageBreak(drawRect.Bottom);
            drawRect.Offset(0, pageRect.Height);

        }

        /// <summary>
        /// For each hole, computes rectangles for the selected elements, draws them, and ends the
        /// hole with a page break. With all four elements: a 20 mm properties strip across the top,
        /// a 70 mm data table on the right, a 70 mm profile on the left, and face and horizontal
        /// slice views stacked in the middle column, each half of the remaining height. Unselected
        /// elements keep an empty rectangle and their draw method is skipped.
        /// </summary>
        private void CreateDetail_Holes(BrickGraphics gr, RectangleF pageRect, ref RectangleF drawRect)
        {
            foreach (SPHole hole in _Holes)
            {
                // The properties strip is 20 mm tall; DrawPropertiesTable fills four 5 mm rows of
                // it.
                float propertyHeight = MM(20);
                var propertiesRect = new RectangleF(drawRect.Left,
                                                    drawRect.Top,
                                                    pageRect.Width,
                                                    propertyHeight);
                // Drawn for every hole whatever elements are selected.
                DrawPropertiesTable(gr, propertiesRect, hole); // always draw properties

                float dataWidth = MM(70);
                // The data table is right aligned one unit inside drawRect's right edge, starts
                // under the properties strip and runs to the bottom of the page.
                var dataRect = _Elements.Contains(ProfilePrintCustomElements.DataTable)
                                   ? new
                                         RectangleF(drawRect.Right - dataWidth - 1,
                                                    propertiesRect.Bottom, dataWidth,
                                                    pageRect.Height - propertyHeight)
                                   : RectangleF.Empty;

                RectangleF profileRect = RectangleF.Empty;
                if (_Elements.Contains(ProfilePrintCustomElements.ProfileView))
                {
                    // 70 mm when the data table shares the page, 140 mm otherwise; this width is
                    // used only when face or slice views also need room.
                    float profileWidth = _Elements.Contains(ProfilePrintCustomElements.DataTable)
                                             ? MM(70)
                                             : MM(140);
                    if (_Elements.Contains(ProfilePrintCustomElements.FaceView) ||
                        _Elements.Contains(ProfilePrintCustomElements.HorizontalSliceView))
                    {
                        profileRect = new RectangleF(drawRect.Left,
                                                     propertiesRect.Bottom,
                                                     profileWidth,
                                                     pageRect.Height - propertyHeight);
                    }
                    else
                    {
                        // With no face or slice view the profile takes all the width to the left
                        // of the data table, or the full page width when there is no table.
                        profileRect = _Elements.Contains(ProfilePrintCustomElements.DataTable)
                                          ? new RectangleF(drawRect.Left,
                                                           propertiesRect.Bottom,
                                                           dataRect.Left - drawRect.Left,
                                                           pageRect.Height - propertyHeight)
                                          : new RectangleF(drawRect.Left,
                                                           propertiesRect.Bottom,
                                                           pageRect.Width,
                                                           pageRect.Height - propertyHeight);
                    }
                }

                RectangleF faceRect = RectangleF.Empty;
                RectangleF hslcRect = RectangleF.Empty;
                if (_Elements.Contains(ProfilePrintCustomElements.FaceView) ||
                    _Elements.Contains(ProfilePrintCustomElements.HorizontalSliceView))
                {

                    // faceS is the left edge of the middle column and faceW its right edge (not a
                    // width); the column width is faceW - faceS. Example without a profile view
                    // and without a table: faceS is pageRect.Left and faceW pageRect.Right, so the
                    // views span the page.
                    float faceS = _Elements.Contains(ProfilePrintCustomElements.ProfileView)
                                      ? profileRect.Right
                                      : pageRect.Left;
                    float faceW = _Elements.Contains(ProfilePrintCustomElements.DataTable)
                                      ? dataRect.Left
                                      : pageRect.Right;
                    // Face and slice split the height below the properties strip only when both
                    // are selected.
                    float faceH = _Elements.Contains(ProfilePrintCustomElements.FaceView) &&
                                  _Elements.Contains(ProfilePrintCustomElements.HorizontalSliceView)
                                      ? (pageRect.Height - propertyHeight) / 2
                                      : pageRect.Height - propertyHeight;

                    if (_Elements.Contains(ProfilePrintCustomElements.FaceView))
                    {
                        faceRect = new RectangleF(faceS,
                                                  propertiesRect.Bottom,
                                                  faceW - faceS,
                                                  faceH);
                    }

                    // With a face view the slice starts halfway between the strip bottom and the
                    // page bottom; since drawRect has the page's height, that midpoint equals
                    // propertiesRect.Bottom + faceH.
                    var hslcTop = _Elements.Contains(ProfilePrintCustomElements.FaceView)
                        ? (propertiesRect.Bottom + drawRect.Bottom) / 2
                        : propertiesRect.Bottom;

                    if (_Elements.Contains(ProfilePrintCustomElements.HorizontalSliceView))
                    {
                        hslcRect = new RectangleF(faceS,
                                                  hslcTop,
                                                  faceW - faceS,
                                                  faceH);
                    }
                }

                // Views are drawn after all rectangles are known; each Draw*View call also
                // overwrites _PrintScale.
                if (_Elements.Contains(ProfilePrintCustomElements.ProfileView))
                    DrawProfileView(gr, profileRect, hole); // show profile

                if (_Elements.Contains(ProfilePrintCustomElements.FaceView))
                    DrawFaceView(gr, faceRect, hole);

                if (_Elements.Contains(ProfilePrintCustomElements.HorizontalSliceView))
                    DrawHorizontalSliceView(gr, hslcRect, hole);

                if (_Elements.Contains(ProfilePrintCustomElements.DataTable))
                {
                    // draw data table
                    DrawDataTableView(gr, dataRect, pageRect, hole, out int DrawDataTableViewResultArg0); // draw table
                    if (DrawDataTableViewResultArg0 > 0)
                    {
                        // skip the overflow pages
                        drawRect.Offset(0, DrawDataTableViewResultArg0 * pageRect.Height);
                    }
                };

                // Every hole ends with a break at the bottom of its last page, so the next hole
                // always starts on a new page.
                _PrintingSystem.InsertPageBreak(drawRect.Bottom);
                drawRect.Offset(0, pageRect.Height);
            }
        }

        /// <summary>
        /// Draws a bordered grid: row 0 holds customer and location, the left column holds the hole
        /// ID label and the ID spanning two rows, and four column groups hold three label and value
        /// pairs each. Widths: leftW is 1/15 of the width, the rest is split into four columns, and
        /// each column is 60 percent label and 40 percent value. Example width 3000: leftW 200,
        /// colW 700, label 420, value 280.
        /// </summary>
        private void DrawPropertiesTable(BrickGraphics gr, RectangleF rect, SPHole hole)
        {
            // An empty rectangle draws nothing.
            if (rect.IsEmpty) return; // no area assigned in print (e.g. no profile view)

            // Called before any hole value is read below, with the same deviation flag that picks
            // the profile further down.
            hole.CalculateAverageHoleData(_UseHoleDev);
            float fBRowH = MM(5);
            float leftW = rect.Width / 15;
            float colW = (rect.Width - leftW) / 4;
            float blueW = colW * 0.6f;

            // The current font is copied here and restored at the end, so the 8 pt font used for
            // this table does not leak into later bricks.
            Font f = new Font((Font)gr.Font, gr.Font.Style);
            gr.Font = new Font("Tahoma", 8f, FontStyle.Regular);

            gr.BeginUnionRect();
            // review labels on left
            TextBrick leftS = DrawLeftString(gr, rect, BlastContext.Context.BlastHeader.Customer, 0, 0 * fBRowH, blueW, fBRowH); leftS.BackColor = System.Drawing.Color.Wheat;
            leftS = DrawLeftString(gr, rect, BlastContext.Context.BlastHeader.Location, blueW, 0 * fBRowH, blueW, fBRowH); leftS.BackColor = System.Drawing.Color.Wheat;
            // The hole ID label sits in row 1 of the left column and the ID itself covers rows 2
            // and 3.
            DrawCentredString(gr, rect, StrResources.stHoleId, 0, 1 * fBRowH, leftW, fBRowH); DrawCentredString(gr, rect, hole.HoleID, 0, 2 * fBRowH, leftW, 2 * fBRowH);

            float leftT = leftW + 0 * colW; // leftT = left top
            DrawCentredString(gr, rect, StrResources.stProfilePrintHeading57, leftT, 1 * fBRowH, blueW, fBRowH); // design burden
            DrawCentredString(gr, rect, StrResources.stProfilePrintHeading58, leftT, 2 * fBRowH, blueW, fBRowH); // design burden
            DrawCentredString(gr, rect, StrResources.stProfilePrintHeading59, leftT, 3 * fBRowH, blueW, fBRowH); // design burden

            leftT = leftW + 1 * colW;
            DrawCentredString(gr, rect, StrResources.stProfilePrintHeading60, leftT, 1 * fBRowH, blueW, fBRowH);
            DrawCentredString(gr, rect, StrResources.stProfilePrintHeading61, leftT, 2 * fBRowH, blueW, fBRowH);
            DrawCentredString(gr, rect, StrResources.stProfilePrintHeading44, leftT, 3 * fBRowH, blueW, fBRowH);

            leftT = leftW + 2 * colW;
            DrawCentredString(gr, rect, StrResources.stProfilePrintHeading62, leftT, 1 * fBRowH, blueW, fBRowH);
            DrawCentredString(gr, rect, StrResources.stProfilePrintHeading63, leftT, 2 * fBRowH, blueW, fBRowH);
            DrawCentredString(gr, rect, StrResources.stProfilePrintHeading64, leftT, 3 * fBRowH, blueW, fBRowH);

            leftT = leftW + 3 * colW;
            DrawCentredString(gr, rect, StrResources.stProfilePrintHeading65, leftT, 1 * fBRowH, blueW, fBRowH);
            DrawCentredString(gr, rect, StrResources.stProfilePrintHeading66, leftT, 2 * fBRowH, blueW, fBRowH);
            DrawCentredString(gr, rect, StrResources.stProfilePrintHeading67, leftT, 3 * fBRowH, blueW, fBRowH);

            // values; rhs
            float whiteW = colW - blueW;

            // Value cells start after the label part of each column and are whiteW wide.
            leftT = leftW + 0 * colW + blueW;                                                                                    // design burden
            DrawCentredString(gr, rect, UnitsMgr.DisplayStrWithUnits(hole.GetDesignData().MinBurden, UnitType.Length, "f1"), leftT, 1 * fBRowH, whiteW, fBRowH);
            DrawCentredString(gr, rect, UnitsMgr.DisplayStrWithUnits(hole.GetDesignData().Burden, UnitType.Length, "f1"), leftT, 2 * fBRowH, whiteW, fBRowH);
            DrawCentredString(gr, rect, UnitsMgr.DisplayStrWithUnits(hole.GetDesignData().MaxBurden, UnitType.Length, "f1"), leftT, 3 * fBRowH, whiteW, fBRowH);

            leftT = leftW + 1 * colW + blueW;
            DrawCentredString(gr, rect, UnitsMgr.DisplayStrWithUnits(hole.GetDesignData().BenchHeight, UnitType.Length, "f1"), leftT, 1 * fBRowH, whiteW, fBRowH);
            DrawCentredString(gr, rect, UnitsMgr.DisplayStrWithUnits(hole.Length, UnitType.Length, "f1"), leftT, 2 * fBRowH, whiteW, fBRowH);
            DrawCentredString(gr, rect, UnitsMgr.DisplayStrWithUnits(hole.SliceDir, UnitType.Bearing, "f0"), leftT, 3 * fBRowH, whiteW, fBRowH);

            // Northing and easting are local coordinates relative to the hole's row; a hole
            // without a row shows 0.0 for both.
            double dNth, dEst;
            if (hole.Row != null)
            {
                hole.Row.GetLocalCoords(hole.Coords, out dNth, out dEst, out double _);
            }
            else
            {
                dNth = 0.0;
                dEst = 0.0;
            }
            leftT = leftW + 2 * colW + blueW;
            DrawCentredString(gr, rect, UnitsMgr.DisplayStrWithUnits(dNth, UnitType.Length, "f1"), leftT, 1 * fBRowH, whiteW, fBRowH);
            DrawCentredString(gr, rect, UnitsMgr.DisplayStrWithUnits(dEst, UnitType.Length, "f1"), leftT, 2 * fBRowH, whiteW, fBRowH);
            DrawCentredString(gr, rect, UnitsMgr.DisplayStrWithUnits(hole.HoleDesignMeanArea(), UnitType.Area, "f1"), leftT, 3 * fBRowH, whiteW, fBRowH);

            // The deviated profile is used only when it exists and deviation use is switched on;
            // otherwise the base profile, which may also be null.
            SPProfile prof = (hole.DevProfile != null && _UseHoleDev) ? hole.DevProfile : hole.BaseProfile;
            SPProfileRecord avgStat = null;
            if (prof != null)
            {
                // Edited statistics are preferred whenever the edited burden array has entries;
                // with no profile avgStat stays null and the average prints as 0.0.
                avgStat = prof.EditVertBurdenArray.Count > 0 ? prof.EditVertBurdenStat : prof.VertBurdenStat;
            }

            double dMaxBurd = 0.0;
            double dMaxCollum = 0.0;
            double dMinBurd = 0.0;
            double dMinCollum = 0.0;
            // A stemming depth of exactly zero falls back to the design stemming value.
            double dStemDepth = (hole.StemmingDepth() == 0) ? hole.GetDesignData().Stemming : hole.StemmingDepth();
            // Collar elevation above the grade point, passed on to the min and max search.
            double dHoleGradeElev = hole.Coords.Z - hole.GradePt.Z;

            // Picks the same profile as above; when neither applies the four values keep their
            // zero start values and print as "0.0 at 0.0".
            if (hole.DevProfile != null && _UseHoleDev)
            {
                //use hole dev values
                hole.DevProfile.SetMaxMinValues(out dMinBurd, out dMinCollum, out dMaxBurd, out dMaxCollum, dStemDepth, dHoleGradeElev);
            }
            else
            {
                //use base profile
                if (hole.BaseProfile != null)
                    hole.BaseProfile.SetMaxMinValues(out dMinBurd, out dMinCollum, out dMaxBurd, out dMaxCollum, dStemDepth, dHoleGradeElev);
            }

            leftT = leftW + 3 * colW + blueW;
            // Column four shows average burden, then maximum and minimum burden each with the
            // depth where it occurs.
            DrawCentredString(gr, rect, UnitsMgr.DisplayStrWithUnits(avgStat != null ? avgStat.AvgBurden : 0.0, UnitType.Length, "f1"), leftT, 1 * fBRowH, whiteW, fBRowH);
            DrawCentredString(gr, rect, string.Format("{0} at {1}", UnitsMgr.DisplayStrWithUnits(dMaxBurd, UnitType.Length, "f1"), UnitsMgr.DisplayStrWithUnits(dMaxCollum, UnitType.Length, "f1")), leftT, 2 * fBRowH, whiteW, fBRowH);
            DrawCentredString(gr, rect, string.Format("{0} at {1}", UnitsMgr.DisplayStrWithUnits(dMinBurd, UnitType.Length, "f1"), UnitsMgr.DisplayStrWithUnits(dMinCollum, UnitType.Length, "f1")), leftT, 3 * fBRowH, whiteW, fBRowH);

            gr.EndUnionRect();

            // Restores the font saved at the start of the method.
            gr.Font = f;
        }

        /// <summary>
        /// Offsets are relative to rect; the text is bordered on all sides and left aligned, and
        /// the brick is returned so the caller can set its background.
        /// </summary>
        private TextBrick DrawLeftString(BrickGraphics gr, RectangleF rect, string s, float left, float top,
                                         float width, float height)
        {
            TextBrick tb = gr.DrawString(s, System.Drawing.Color.Black, new RectangleF(rect.Left + left, rect.Top + top, width, height), DevExpress.XtraPrinting.BorderSide.All);
            tb.HorzAlignment = HorzAlignment.Near;
            tb.VertAlignment = VertAlignment.Center;
            return tb;
        }

        /// <summary>
        /// Same as DrawLeftString but centred both ways and returns nothing.
        /// </summary>
        private void DrawCentredString(BrickGraphics gr, RectangleF rect, string s, float left, float top,
                                       float width, float height)
        {
            TextBrick tb = gr.DrawString(s, System.Drawing.Color.Black, new RectangleF(rect.Left + left, rect.Top + top, width, height), DevExpress.XtraPrinting.BorderSide.All);
            tb.HorzAlignment = HorzAlignment.Center;
            tb.VertAlignment = VertAlignment.Center;
        }

        /// <summary>
        /// Builds a drawing owner for the hole with the profile option set, perpendicular burden,
        /// the profile title, the grid flag and true elevation, fits a scale to the owner's
        /// horizontal and vertical extents, creates a Profile oriented viewport of the rectangle's
        /// size, and places both as one framed brick.
        /// </summary>
        private void DrawProfileView(BrickGraphics gr, RectangleF rect, SPHole hole)
        {
            if (rect.IsEmpty) return;

            ProfileWorkboxEntityOwner printOwner = frmProfileToolWorkbox.ProfileImageOwner(
                                            hole, _UserOptionsProfile, BurdenValRec.BurdenType.Perpendicular,
                                            StrResources.stProfilePrintCustomProfile, _UserOptionsProfile.Contains(SPCommon.Printing.ProfilePrintOptions.ShowGrid), _TrueElevation);

            T3DRectPrism extent = printOwner.GetExtents();

            // Same tighter-axis fit as the front page but on horizontal and Z extents. Example:
            // extents 40 wide and 25 high in a 800 by 1200 rectangle; 25/1200 is about 0.021,
            // below 40/800 = 0.05, so the scale is 800/40*0.9 = 18.
            _PrintScale = (extent.ZExtent / rect.Height < extent.HorizExtent / rect.Width) ? rect.Width / extent.HorizExtent * 0.9 : rect.Height / extent.ZExtent * 0.9;

            // Create a 'Viewport' shell and target containers
            ProfilePrintScaleViewport bitmap = frmProfileToolWorkbox.ProfileImageViewport(
                   hole, rect.Width, rect.Height, _PrintScale, _TextSize, _BlackAndWhite, frmProfileToolWorkbox.ProfileViewOrientation.Profile);

            PrintablePanelBrick brick = new PrintablePanelBrick(printOwner, bitmap, BeforeBrickPaint, AfterBrickPaint);
            gr.DrawBrick(brick, rect);
        }

        /// <summary>
        /// Same steps as DrawProfileView with the face option set, the face title, true elevation
        /// off and Face orientation.
        /// </summary>
        private void DrawFaceView(BrickGraphics gr, RectangleF rect, SPHole hole)
        {
            if (rect.IsEmpty) return;

            ProfileWorkboxEntityOwner printOwner = frmProfileToolWorkbox.ProfileImageOwner(
                                            hole, _UserOptionsFace, BurdenValRec.BurdenType.Perpendicular,
                                            StrResources.stProfilePrintCustomFace, _UserOptionsFace.Contains(SPCommon.Printing.ProfilePrintOptions.ShowGrid), false);

            T3DRectPrism extent = printOwner.GetExtents();

            _PrintScale = (extent.ZExtent / rect.Height < extent.HorizExtent / rect.Width) ? rect.Width / extent.HorizExtent * 0.9 : rect.Height / extent.ZExtent * 0.9;

            // Create a 'Viewport' shell and target containers
            ProfilePrintScaleViewport bitmap = frmProfileToolWorkbox.ProfileImageViewport(
                    hole, rect.Width, rect.Height, _PrintScale, _TextSize, _BlackAndWhite, frmProfileToolWorkbox.ProfileViewOrientation.Face);

            PrintablePanelBrick brick = new PrintablePanelBrick(printOwner, bitmap, BeforeBrickPaint, AfterBrickPaint);
            gr.DrawBrick(brick, rect);
        }

        /// <summary>
        /// Same steps as DrawProfileView with the horizontal option set, its title, true elevation
        /// off and Horizontal orientation.
        /// </summary>
        private void DrawHorizontalSliceView(BrickGraphics gr, RectangleF rect, SPHole hole)
        {
            if (rect.IsEmpty) return;

            ProfileWorkboxEntityOwner printOwner = frmProfileToolWorkbox.ProfileImageOwner(
                                            hole, _UserOptionsHorizontal, BurdenValRec.BurdenType.Perpendicular,
                                            StrResources.stProfilePrintCustomHorizontal, _UserOptionsHorizontal.Contains(SPCommon.Printing.ProfilePrintOptions.ShowGrid), false);

            T3DRectPrism extent = printOwner.GetExtents();

            _PrintScale = (extent.ZExtent / rect.Height < extent.HorizExtent / rect.Width) ? rect.Width / extent.HorizExtent * 0.9 : rect.Height / extent.ZExtent * 0.9;

            // Create a 'Viewport' shell and target containers
            ProfilePrintScaleViewport bitmap = frmProfileToolWorkbox.ProfileImageViewport(
                    hole, rect.Width, rect.Height, _PrintScale, _TextSize, _BlackAndWhite, frmProfileToolWorkbox.ProfileViewOrientation.Horizontal);

            PrintablePanelBrick brick = new PrintablePanelBrick(printOwner, bitmap, BeforeBrickPaint, AfterBrickPaint);
            gr.DrawBrick(brick, rect);
        }

        /// <summary>
        /// Draws the blast overview into the given rectangle like the front page, but builds the
        /// owner with the hole and leaves Baseline as the owner sets it.
        /// </summary>
        private void DrawOverview(BrickGraphics gr, RectangleF overviewRect, SPHole hole)
        {
            var pnlOverview = new ProfileOverviewOwner(_Blast, _Contours, hole);
            T3DRectPrism ext = pnlOverview.GetExtents();
            pnlOverview.SetGrid(ext);

            // Same 90 percent tighter-axis fit on X and Y extents as the front page.
            double _printScale = (ext.YExtent / overviewRect.Height < ext.XExtent / overviewRect.Width) ? overviewRect.Width / ext.XExtent * 0.9 : overviewRect.Height / ext.YExtent * 0.9;

            // create viewport, fill background white
            var vpOverview = new OverviewPrintScaleViewport(Convert.ToInt32(overviewRect.Width),
                                                            Convert.ToInt32(overviewRect.Height),
                                                            pnlOverview.GetTransform(),
                                                            _printScale,
                                                            _TextSize,
                                                            _BlackAndWhite);

            var imgBrick = new PrintablePanelBrick(pnlOverview, vpOverview, null, AfterBrickPaint);
            gr.DrawBrick(imgBrick, overviewRect);
        }

        /// <summary>
        /// Converts millimetres to document units (1/300 inch): MM(5) is about 59.06 and MM(25.4)
        /// is 300.
        /// </summary>
        private float MM(float mm)
        {
            return GraphicsUnitConverter.Convert(mm, GraphicsUnit.Millimeter, GraphicsUnit.Document);
        }

        /// <summary>
        /// Draws six rows 6 mm tall, each with a 25 mm label and a value in the remaining width:
        /// file, survey time, surveyor, mine, title and comment. The 8 pt font set here stays on gr
        /// after the method returns.
        /// </summary>
        private void DrawSummaryTable(BrickGraphics gr, RectangleF rect)
        {
            gr.Font = new Font(gr.Font.Name, 8, FontStyle.Regular);
            gr.BeginUnionRect();
            float rectW = MM(25);
            float colW = rect.Width - rectW;
            float left = rect.Left;
            float lefts = left + rectW;

            float rowH = MM(6);
            float top = rect.Top;
            gr.DrawString(StrResources.stProfilePrintHeading36, new RectangleF(left, top, rectW, rowH));   // blast file
            // Only the file name is printed; the folder part of the path is removed.
            gr.DrawString(Path.GetFileName(_Blast.DataFileMgr.Filename), new RectangleF(lefts, top, colW, rowH));
            top += rowH;
            gr.DrawString(StrResources.stProfilePrintHeading37, new RectangleF(left, top, rectW, rowH));  // survey time
            // Uses the long date format of the current culture, or an empty cell when no survey
            // time is set.
            gr.DrawString(_Blast.BlastHeader.SurveyTime.HasValue ? _Blast.BlastHeader.SurveyTime.Value.ToString("D") : "", new RectangleF(lefts, top, colW, rowH));
            top += rowH;
            gr.DrawString(StrResources.stProfilePrintHeading38, new RectangleF(left, top, rectW, rowH));  // surveyor
            gr.DrawString(_Blast.BlastHeader.Surveyer, new RectangleF(lefts, top, colW, rowH));
            top += rowH;
            gr.DrawString(StrResources.stProfilePrintHeading39, new RectangleF(left, top, rectW, rowH));                 // mine
            gr.DrawString(_Blast.BlastHeader.Mine, new RectangleF(lefts, top, colW, rowH));
            top += rowH;
            gr.DrawString(StrResources.stProfilePrintHeading40, new RectangleF(left, top, rectW, rowH));                 // title
            gr.DrawString(_Blast.FileHeader.Title, new RectangleF(lefts, top, colW, rowH));
            top += rowH;
            gr.DrawString(StrResources.stProfilePrintHeading41, new RectangleF(left, top, rectW, rowH));                 // Comment
            gr.DrawString(_Blast.BlastHeader.ProfileComment, new RectangleF(lefts, top, colW, rowH));

            gr.EndUnionRect();
        }

        /// <summary>
        /// Draws a 5 mm header row and one 5 mm row per burden record in four 15 mm columns
        /// (distance, burden, vertical minimum, absolute vertical minimum), then vertical explosive
        /// deck labels in a 10 mm column at 60 mm. Rows that do not fit continue at the same
        /// position on following pages without a repeated header, and overflow returns how many
        /// extra pages were used.
        /// </summary>
        private void DrawDataTableView(BrickGraphics gr, RectangleF rect, RectangleF pageRect, SPHole hole, out int overflow)
        {
            overflow = 0;

            float rowH = MM(5); // data table rows are constant size
            // block is the content area under the header; deck labels are positioned and clipped
            // against it.
            var block = new RectangleF(rect.Left,
                                       rect.Top + rowH, // block is the content area; account for header
                                       rect.Width,
                                       rect.Height - rowH);

            // how many rows of data to print
            int maxRows = (int)block.Height / (int)rowH;

            gr.DrawString(StrResources.stProfilePrintHeading20, new RectangleF(rect.Left + MM(0), rect.Top + MM(0),MM(15), MM(5))); // Distance
            gr.DrawString(StrResources.stProfilePrintHeading22, new RectangleF(rect.Left + MM(15), rect.Top + MM(0),MM(15),MM(5))).HorzAlignment = HorzAlignment.Center; // Burden
            gr.DrawString(StrResources.stProfilePrintHeading26, new RectangleF(rect.Left + MM(30), rect.Top + MM(0), MM(15), MM(5))).HorzAlignment = HorzAlignment.Center; // Vert Min
            gr.DrawString(StrResources.stProfilePrintHeading30, new RectangleF(rect.Left + MM(45), rect.Top + MM(0),MM(15),MM(5))).HorzAlignment = HorzAlignment.Center; // Abs Vert min

            // data
            double HoleMinDefBurden = hole.GetDesignData().MinBurden;
            double HoleMaxDefBurden = hole.GetDesignData().MaxBurden;
            // Same profile choice as the properties table.
            SPProfile prof = (hole.DevProfile != null && _UseHoleDev) ? hole.DevProfile : hole.BaseProfile;
            List<BurdenValRec> vbArray = prof?.EditVertBurdenArray;
            // Without a profile only the header is drawn, overflow stays 0 and no deck labels
            // appear.
            if (vbArray == null) return;
            float yRow = rowH;
            for (int index = 0; index < vbArray.Count; index++)
            {
                string dist = "";
                // Distances within 0.001 of zero print as an empty cell; others are converted to
                // display units with one decimal.
                double d = vbArray[index].Dist;
                if (Math.Abs(d) > 0.001)
                {
                    dist = UnitsMgr.Convert(d, UnitType.Length).ToString("F1");
                }
                // Read through prof.EditVertBurdenArray, the same list as vbArray.
                double burden = prof.EditVertBurdenArray[index].Burden;
                double vert = prof.EditVertBurdenArray[index].VertMinDist;
                double absVert = prof.EditVertBurdenArray[index].AbsVertMinDist;

                gr.DrawString(dist, new RectangleF(rect.Left + MM(0), rect.Top + yRow, MM(15), MM(5)));
                // Each value is shaded by DrawActualBurdenString against the design minimum and
                // maximum burden.
                DrawActualBurdenString(gr, burden, HoleMinDefBurden, HoleMaxDefBurden, true, new RectangleF(rect.Left + MM(15), rect.Top + yRow, MM(15), MM(5)));
                DrawActualBurdenString(gr, vert, HoleMinDefBurden, HoleMaxDefBurden, true, new RectangleF(rect.Left + MM(30), rect.Top + yRow, MM(15), MM(5)));
                DrawActualBurdenString(gr, absVert, HoleMinDefBurden, HoleMaxDefBurden, true, new RectangleF(rect.Left + MM(45), rect.Top + yRow, MM(15), MM(5)));
                yRow += rowH;

                // new page
                if ((yRow + rowH) > rect.Height)
                {
                    rect.Offset(0, pageRect.Height);
                    yRow = rowH;
                    overflow++;
                }
            }

            // draw deck info
            var bsf = new BrickStringFormat(StringFormatFlags.DirectionVertical, StringAlignment.Center, StringAlignment.Center);
            // Rectangles clipped away entirely by Intersect are empty and skipped. Stemming decks,
            // and all decks in black and white mode, are labelled black; other explosives red; the
            // text runs vertically.
            void DrawExplosiveDeckString(HoleLoadingDeck br, RectangleF rr)
            {
                if (rr.IsEmpty) return;      // nothing drawn (happens after block loop)

                Color c = (br.Explosive.Stemming || _BlackAndWhite) ? System.Drawing.Color.Black : System.Drawing.Color.Red;
                TextBrick textBrick = gr.DrawString(br.Explosive.Name, c, rr, DevExpress.XtraPrinting.BorderSide.All);
                textBrick.StringFormat = bsf;
            }

            // Decks are placed by distance: vbLastDist holds the first record's distance and is
            // taken as the distance one row spans, and vbFirstDist holds the last record's
            // distance and marks the deepest distance the table covers.
            if (vbArray.Count > 0)
            {
                double vbFirstDist = vbArray[vbArray.Count - 1].Dist;
                double vbLastDist = vbArray[0].Dist;

                foreach (HoleLoadingDeck deck in hole.FinalLoading.Decks)
                {
                    // The first deck starting beyond the covered distance ends the whole method,
                    // so decks listed after it get no label.
                    if (deck.DeckStart > vbFirstDist) { return; } // not in profile range

                    // Example: row distance 0.5 and rowH 59; a deck from 3.0 to 4.5 gets top
                    // 3.0*59/0.5 = 354 and height 1.5*59/0.5 = 177, with its end capped at the
                    // covered distance.
                    float deckTop = (float)(deck.DeckStart * rowH / vbLastDist);
                    double section = Math.Min(vbFirstDist, deck.DeckEnd);
                    float deckHeight = (float)((section - deck.DeckStart) * rowH / vbLastDist);

                    // Page indices of the deck's start and end, found by dividing positions by the
                    // truncated block height; a deck crossing a page boundary is drawn once per
                    // page it touches.
                    int startRegion = (int)deckTop / (int)block.Height;
                    int endRegion = (int)(deckTop + deckHeight) / (int)block.Height;
                    for (int page = startRegion; page <= endRegion; page++)
                    {
                        // offs is the distance at the top of this page (page times rows per page
                        // times row distance), and floatOffs the deck's position measured from
                        // that page's top.
                        float offs = (float)(page * maxRows * vbLastDist);
                        float floatOffs = (float)((deck.DeckStart - offs) * rowH / vbLastDist);

                        // pre-calculate a rect that corresponds to where this block's text should go
                        var tmpRect = new RectangleF(rect.Left + MM(60),
                                                     block.Top + page * pageRect.Height + floatOffs,
                                                     MM(10),
                                                     deckHeight);
                        // and clip to the per-page block area
                        var blockRect = new RectangleF(rect.Left + MM(60),
                                                       block.Top + page * pageRect.Height,
                                                       MM(10),
                                                       maxRows * rowH);
                        // Clipping to the page's rows keeps each label piece inside its own page;
                        // no overlap leaves an empty rectangle.
                        tmpRect.Intersect(blockRect);

                        DrawExplosiveDeckString(deck, tmpRect);
                    }
                }
            }
        }

        /// <summary>
        /// Draws one right-aligned burden cell. The value 9999.0 gives an empty cell, and -999.0
        /// gives empty text with no shading. Values below the design minimum get a yellow (light
        /// gray) background and values above the maximum light blue (gray); others are drawn only
        /// when alwaysDraw is true. Comparisons use raw values and only the text is unit converted.
        /// Example: minimum 4 and maximum 6 give 3.2 on yellow, 7.0 on light blue and 5.0 plain.
        /// </summary>
        private void DrawActualBurdenString(BrickGraphics gr, double actual, double fMinBurdenDef, double fMaxBurdenDef, bool alwaysDraw, RectangleF rect)
        {
            if (actual == 9999.0)
            {
                TextBrick tb = gr.DrawString("", rect);
                return;
            }

            // Values at or below 0.001 get empty text but can still be shaded because they are
            // under the minimum.
            string str = (actual != -999.0 && actual > 0.001) ? UnitsMgr.Convert(actual, UnitType.Length).ToString("F1") : "";
            if (actual != -999.0 && actual < fMinBurdenDef)
            {
                TextBrick tb = gr.DrawString(str, rect);
                tb.HorzAlignment = HorzAlignment.Far;
                tb.BackColor = _BlackAndWhite ? System.Drawing.Color.LightGray : System.Drawing.Color.Yellow;
            }
            else if (actual != -999.0 && actual > fMaxBurdenDef)
            {
                TextBrick tb = gr.DrawString(str, rect);
                tb.HorzAlignment = HorzAlignment.Far;
                tb.BackColor = _BlackAndWhite ? System.Drawing.Color.Gray : System.Drawing.Color.LightBlue;
            }
            else
            {
                if (alwaysDraw)
                {
                    TextBrick tb = gr.DrawString(str, rect);
                    tb.HorzAlignment = HorzAlignment.Far;
                }
            }
        }

        /// <summary>
        /// Draws a summary grid: a 35 mm label column, a design column and a measured column, 7 mm
        /// header rows and 5 mm data rows. It shows design length and angle, local coordinates,
        /// slice direction, maximum and minimum burden with depth from the profile and from
        /// frmProfileToolWorkbox.SetAbsoluteMaxMinValues, and measured length and angle only for
        /// holes with Boretrak data.
        /// </summary>
        private void DrawProfileSummary(BrickGraphics gr, RectangleF rect, SPHole hole)
        {
            gr.Font = new Font(gr.Font.Name, 8, FontStyle.Regular);
            TextBrick t;
            float left = rect.Left,
                  midCol1 = rect.Left + MM(35),
                  middle = midCol1 + (rect.Right - midCol1) / 2,
                  right = rect.Right,
                  top = rect.Top,
                  headerRow = rect.Top + MM(7),
                  r0 = rect.Top + MM(12),
                  r1 = rect.Top + MM(17),
                  r2 = rect.Top + MM(22), // data row
                  r3 = rect.Top + MM(27),
                  r4 = rect.Top + MM(32),
                  r5 = rect.Top + MM(37),
                  r6 = rect.Top + MM(42),
                  r7 = rect.Top + MM(47),
                  hRowH = MM(7),
                  rowH = MM(5);

            gr.BeginUnionRect();
            gr.DrawString(StrResources.stProfilePrintHeading35, new RectangleF(left, top, midCol1 - left, hRowH)); // Hole ID
            t = gr.DrawString(StrResources.stProfilePrintHeading21, new RectangleF(midCol1, top, middle - midCol1, hRowH));
            // The design heading keeps to one line instead of wrapping.
            t.StringFormat = t.StringFormat.ChangeFormatFlags(StringFormatFlags.NoWrap);
            t.HorzAlignment = HorzAlignment.Center;
            gr.DrawString(StrResources.stProfilePrintHeading23, new RectangleF(middle, top, right - middle, hRowH)).HorzAlignment = HorzAlignment.Center;
            gr.DrawString(StrResources.stProfilePrintHeading12, new RectangleF(left, headerRow, midCol1 - left, rowH));
            gr.DrawString(StrResources.stProfilePrintHeading11, new RectangleF(left, r0, midCol1 - left, rowH));
            gr.DrawString(StrResources.stProfilePrintHeading9, new RectangleF(left, r1, midCol1 - left, rowH));
            gr.DrawString(StrResources.stProfilePrintHeading10a, new RectangleF(left, r2, midCol1 - left, rowH));
            gr.DrawString(StrResources.stProfilePrintHeading42, new RectangleF(left, r3, midCol1 - left, rowH));
            gr.DrawString(StrResources.stProfilePrintHeading43, new RectangleF(left, r4, midCol1 - left, rowH));
            gr.DrawString(StrResources.stProfilePrintHeading45, new RectangleF(left, r5, midCol1 - left, rowH));
            gr.DrawString(StrResources.stProfilePrintHeading46, new RectangleF(left, r6, midCol1 - left, rowH));
            gr.DrawString(StrResources.stProfilePrintHeading44, new RectangleF(left, r7, midCol1 - left, rowH));
            //Big hole ID, right corner
            gr.Font = new Font(gr.Font.Name.ToString(), 14);
            t = gr.DrawString(hole.HoleID, new RectangleF(left, top, midCol1 - left, hRowH));
            t.HorzAlignment = HorzAlignment.Far;
            t.Style.BackColor = System.Drawing.Color.Transparent;
            t.Style.BorderColor = System.Drawing.Color.Transparent;

            gr.Font = new Font(gr.Font.Name.ToString(), 10);
            // Design data             
            double dSurveyIP = 0.0, dSurveyOOP = 0.0;
            if (hole.Row != null)
            {
                hole.Row.GetLocalCoords(hole.Coords, out dSurveyIP, out dSurveyOOP, out double _);
            }
            // Design length and angle print blank when not set.
            gr.DrawString((hole.DesignLength != null) ? UnitsMgr.Convert((double)hole.DesignLength, UnitType.Length).ToString("f1") : "", new RectangleF(midCol1, headerRow, middle - midCol1, rowH)).HorzAlignment = HorzAlignment.Far;
            gr.DrawString((hole.DesignAngle != null) ? UnitsMgr.Convert((double)hole.DesignAngle, UnitType.Angle).ToString("f1") : "", new RectangleF(midCol1, r0, middle - midCol1, rowH)).HorzAlignment = HorzAlignment.Far;
            gr.DrawString(UnitsMgr.Convert(dSurveyIP, UnitType.Length).ToString("f1"), new RectangleF(midCol1, r1, middle - midCol1, rowH)).HorzAlignment = HorzAlignment.Far;
            gr.DrawString(UnitsMgr.Convert(dSurveyOOP, UnitType.Length).ToString("f1"), new RectangleF(midCol1, r2, middle - midCol1, rowH)).HorzAlignment = HorzAlignment.Far;
            gr.DrawString(UnitsMgr.DisplayStrWithUnits(hole.SliceDir, UnitType.Bearing, "f0"), new RectangleF(midCol1, r7, middle - midCol1, rowH)).HorzAlignment = HorzAlignment.Far;

            double dMaxBurd = 0.0;
            double dMaxCollum = 0.0;
            double dMinBurd = 0.0;
            double dMinCollum = 0.0;
            double dStemDepth = (hole.StemmingDepth() == 0) ? hole.GetDesignData().Stemming : hole.StemmingDepth();
            double dHoleGradeElev = hole.Coords.Z - hole.GradePt.Z;

            // Here the deviated profile is used whenever it exists, regardless of _UseHoleDev;
            // with no profile at all the values stay zero.
            if (hole.DevProfile == null)
            {
                //use base profile
                if (hole.BaseProfile != null)
                    hole.BaseProfile.SetMaxMinValues(out dMinBurd, out dMinCollum, out dMaxBurd, out dMaxCollum, dStemDepth, dHoleGradeElev);
            }
            else
            {
                //use hole dev values
                if (hole.DevProfile != null)
                    hole.DevProfile.SetMaxMinValues(out dMinBurd, out dMinCollum, out dMaxBurd, out dMaxCollum, dStemDepth, dHoleGradeElev);
            }
            gr.DrawString(String.Format("{0} @ {1}", UnitsMgr.DisplayStrWithUnits(dMaxBurd, UnitType.Length, "f1"), UnitsMgr.DisplayStrWithUnits(dMaxCollum, UnitType.Length, "f1")), new RectangleF(midCol1, r3, right - midCol1, rowH)).HorzAlignment = HorzAlignment.Center;
            gr.DrawString(String.Format("{0} @ {1}", UnitsMgr.DisplayStrWithUnits(dMinBurd, UnitType.Length, "f1"), UnitsMgr.DisplayStrWithUnits(dMinCollum, UnitType.Length, "f1")), new RectangleF(midCol1, r4, right - midCol1, rowH)).HorzAlignment = HorzAlignment.Center;
            // Overwrites the same four variables with absolute values for the next two rows.
            frmProfileToolWorkbox.SetAbsoluteMaxMinValues(hole, out dMinBurd, out dMinCollum, out dMaxBurd, out dMaxCollum, dStemDepth, dHoleGradeElev);
            gr.DrawString(String.Format("{0} @ {1}", UnitsMgr.DisplayStrWithUnits(dMaxBurd, UnitType.Length, "f1"), UnitsMgr.DisplayStrWithUnits(dMaxCollum, UnitType.Length, "f1")), new RectangleF(midCol1, r5, right - midCol1, rowH)).HorzAlignment = HorzAlignment.Center;
            gr.DrawString(String.Format("{0} @ {1}", UnitsMgr.DisplayStrWithUnits(dMinBurd, UnitType.Length, "f1"), UnitsMgr.DisplayStrWithUnits(dMinCollum, UnitType.Length, "f1")), new RectangleF(midCol1, r6, right - midCol1, rowH)).HorzAlignment = HorzAlignment.Center;

            if (hole.HasBoretrakData())
            {
                gr.DrawString(UnitsMgr.Convert(hole.Length, UnitType.Length).ToString("f1"), new RectangleF(middle, headerRow, right - middle, rowH)).HorzAlignment = HorzAlignment.Far;
                gr.DrawString(UnitsMgr.Convert(hole.Angle, UnitType.Angle).ToString("f1"), new RectangleF(middle, r0, right - middle, rowH)).HorzAlignment = HorzAlignment.Far;
            }
            else
            {
                // Empty bricks keep the bordered cells in place when there is no measured data.
                gr.DrawString("", new RectangleF(middle, headerRow, right - middle, rowH));
                gr.DrawString("", new RectangleF(middle, r0, right - middle, rowH));
            }

            // The remaining measured cells are always empty.
            gr.DrawString("", new RectangleF(middle, r1, right - middle, rowH));
            gr.DrawString("", new RectangleF(middle, r2, right - middle, rowH));
            gr.DrawString("", new RectangleF(middle, r7, right - middle, rowH)).HorzAlignment = HorzAlignment.Far;
            gr.EndUnionRect();
        }

        #region Unused code for profile print via table

        /// <summary>
        /// Draws burden, vertical minimum and absolute vertical minimum each in a design column
        /// from the base profile and a sonic column from the deviated profile, plus distance and
        /// deck labels at 105 mm. Row count comes from the longer profile; rows wrap to the next
        /// page once, and rect is moved down one more page at the end so the caller continues
        /// below.
        /// </summary>
        private void DrawProfileTable(BrickGraphics gr, SPHole hole, ref System.Drawing.Rectangle rect, int pageRectHeight)
        {
            float rowH = (float)MM(5);
            System.Drawing.Rectangle theRect = rect;

            gr.DrawString(StrResources.stProfilePrintHeading20, new RectangleF((float)rect.Left + MM(0), (float)rect.Top + MM(5), MM(15), MM(5)));                          // Distance
            gr.DrawString(StrResources.stProfilePrintHeading22, new RectangleF((float)rect.Left + MM(15), (float)rect.Top + MM(0), MM(30), MM(5))).HorzAlignment = HorzAlignment.Center;   // Burden Header
            gr.DrawString(StrResources.stProfilePrintHeading26, new RectangleF((float)rect.Left + MM(45), (float)rect.Top + MM(0), MM(30), MM(5))).HorzAlignment = HorzAlignment.Center;   // Vert Min Header
            gr.DrawString(StrResources.stProfilePrintHeading30, new RectangleF((float)rect.Left + MM(75), (float)rect.Top + MM(0), MM(30), MM(5))).HorzAlignment = HorzAlignment.Center;   // Abs Vert min Header
            gr.DrawString(StrResources.stProfilePrintHeading21, new RectangleF((float)rect.Left + MM(15), (float)rect.Top + MM(5), MM(15), MM(5))).HorzAlignment = HorzAlignment.Center; // Design
            gr.DrawString(StrResources.stProfilePrintHeading23, new RectangleF((float)rect.Left + MM(30), (float)rect.Top + MM(5), MM(15), MM(5))).HorzAlignment = HorzAlignment.Center; // Sonic
            gr.DrawString(StrResources.stProfilePrintHeading21, new RectangleF((float)rect.Left + MM(45), (float)rect.Top + MM(5), MM(15), MM(5))).HorzAlignment = HorzAlignment.Center; // Design
            gr.DrawString(StrResources.stProfilePrintHeading23, new RectangleF((float)rect.Left + MM(60), (float)rect.Top + MM(5), MM(15), MM(5))).HorzAlignment = HorzAlignment.Center; // Sonic
            gr.DrawString(StrResources.stProfilePrintHeading21, new RectangleF((float)rect.Left + MM(75), (float)rect.Top + MM(5), MM(15), MM(5))).HorzAlignment = HorzAlignment.Center; // Design
            gr.DrawString(StrResources.stProfilePrintHeading23, new RectangleF((float)rect.Left + MM(90), (float)rect.Top + MM(5), MM(15), MM(5))).HorzAlignment = HorzAlignment.Center; // Sonic

            int n;
            //count the number of elements in each array.
            n = 0;
            if (hole.BaseProfile != null)
            {
                n = hole.BaseProfile.EditVertBurdenArray.Count;
            }
            int n2 = 0;
            if (hole.DevProfile != null)
            {
                n2 = hole.DevProfile.EditVertBurdenArray.Count;
            }
            int nMax = (n2 > n) ? n2 : n;
            //get the array with the greatest number of decks
            List<BurdenValRec> vbArray = (n2 > n) ? hole.DevProfile.EditVertBurdenArray : hole.BaseProfile.EditVertBurdenArray;

            // When records exceed the rows that fit in the rectangle height minus 30 units, the
            // wrap row is one less than that count; otherwise it equals nMax and no wrap happens.
            int nMaxRow = (nMax > Math.Floor((rect.Height - 30) / rowH)) ? Convert.ToInt32(Math.Floor((rect.Height - 30) / rowH)) - 1 : nMax;

            float yRow = rowH;
            for (int index = 0; index < nMax; index++)
            {
                string distStr = "";
                double d = vbArray[index].Dist;
                if (Math.Abs(d) > 0.001)
                {
                    distStr = UnitsMgr.Convert(d, UnitType.Length).ToString("F1");
                }

                double HoleMinDefBurden = hole.GetDesignData().MinBurden;
                double HoleMaxDefBurden = hole.GetDesignData().MaxBurden;
                //Base Hole
                string burdenStr = "";
                string VertMinStr = "";
                string AbsVertMinStr = "";
                // Base values exist only for indices within the base array. Burden shows when
                // positive, vertical minimum only when under the design minimum, and absolute
                // vertical minimum only when positive and under it.
                if (index < n)
                {
                    double burden = hole.BaseProfile.EditVertBurdenArray[index].Burden;
                    if (burden != -999.0)
                    {
                        if (burden > 0.001)
                        {
                            burdenStr = UnitsMgr.Convert(burden, UnitType.Length).ToString("F1");
                        }
                    }

                    double vert = hole.BaseProfile.EditVertBurdenArray[index].VertMinDist;
                    if (vert != -999.0)
                    {
                        if (vert < HoleMinDefBurden)
                        {
                            VertMinStr = UnitsMgr.Convert(vert, UnitType.Length).ToString("F1");
                        }
                    }

                    double absVert = hole.BaseProfile.EditVertBurdenArray[index].AbsVertMinDist;
                    if ((absVert != -999.0))
                    {
                        if (absVert < HoleMinDefBurden)
                        {
                            if (absVert > 0.001)
                            {
                                AbsVertMinStr = UnitsMgr.Convert(absVert, UnitType.Length).ToString("F1");
                            }
                        }
                    }
                }

                //Dev Hole
                double burdenDev = (index < n2) ? hole.DevProfile.EditVertBurdenArray[index].Burden : -999.0;
                double VertMinDev = (index < n2) ? hole.DevProfile.EditVertBurdenArray[index].VertMinDist : -999.0;
                double AbsVertMinDev = (index < n2) ? hole.DevProfile.EditVertBurdenArray[index].AbsVertMinDist : -999.0;

                yRow += rowH;
                gr.DrawString(distStr, new RectangleF(rect.Left + MM(0), rect.Top + yRow, MM(15), MM(5)));
                gr.DrawString(burdenStr, new RectangleF(rect.Left + MM(15), rect.Top + yRow, MM(15), MM(5)));
                DrawActualBurdenString(gr, burdenDev, HoleMinDefBurden, HoleMaxDefBurden, true, new RectangleF(rect.Left + MM(30), rect.Top + yRow, MM(15), MM(5)));
                gr.DrawString(VertMinStr, new RectangleF(rect.Left + MM(45), rect.Top + yRow, MM(15), MM(5)));
                DrawActualBurdenString(gr, VertMinDev, HoleMinDefBurden, HoleMaxDefBurden, false, new RectangleF(rect.Left + MM(60), rect.Top + yRow, MM(15), MM(5)));
                gr.DrawString(AbsVertMinStr, new RectangleF(rect.Left + MM(75), rect.Top + yRow, MM(15), MM(5)));
                DrawActualBurdenString(gr, AbsVertMinDev, HoleMinDefBurden, HoleMaxDefBurden, false, new RectangleF(rect.Left + MM(90), rect.Top + yRow, MM(15), MM(5)));

                // Checked only when index equals nMaxRow, so the table moves to the next page at
                // most once, restarting at the top of the moved rectangle.
                if (nMaxRow != nMax && index == nMaxRow)
                {
                    rect.Offset(0, pageRectHeight);
                    yRow = 0;
                }
            }

            //draw deck info
            if (vbArray.Count > 0)
            {
                TextBrick t;
                BrickStringFormat bsf = new BrickStringFormat(StringFormatFlags.DirectionVertical, StringAlignment.Center, StringAlignment.Center);
                double vbLastDist = vbArray[0].Dist;

                foreach (HoleLoadingDeck deck in hole.FinalLoading.Decks)
                {
                    // Deck positions use theRect, the rectangle before any page move, plus 10 mm
                    // for the two header rows.
                    float deckTop = (float)(theRect.Top + MM(10) + deck.DeckStart * rowH / vbLastDist);
                    float deckHeight = (float)(deck.Length * rowH / vbLastDist);
                    RectangleF tmpRect = new RectangleF(rect.Left + MM(105), deckTop, MM(10), deckHeight);
                    if (deck.Explosive.Stemming || _BlackAndWhite)
                    {
                        t = gr.DrawString(deck.Explosive.Name, tmpRect);
                    }
                    else
                    {
                        t = gr.DrawString(deck.Explosive.Name, System.Drawing.Color.Red, tmpRect, DevExpress.XtraPrinting.BorderSide.All);
                    }
                    t.StringFormat = bsf;
                }
            }
            //Skip
            rect.Offset(0, pageRectHeight);
        }

        #endregion

        #region Unused code for profile print via screenshot

        /// <summary>
        /// Renders the profile into a new 32 bit bitmap using _PrintScale from the most recent
        /// view; the caller owns the returned image.
        /// </summary>
        private System.Drawing.Image CreateProfileImage(SPHole hole, int width, int height, bool showGrid)
        {
            var bitmap = new Bitmap(width, height, PixelFormat.Format32bppRgb);
            using (var gr = Graphics.FromImage(bitmap))
            {
                frmProfileToolWorkbox.ProfileImage(gr, hole, width, height, _UserOptionsProfile, _PrintScale, _TextSize, _BlackAndWhite, showGrid, _TrueElevation);
            }
            return bitmap;
        }

        /// <summary>
        /// Records the profile into an enhanced metafile. The screen's physical size in mm and its
        /// pixel resolution turn the pixel size into the 0.01 mm bounds CreateEnhMetaFile expects.
        /// Example: 520 mm over 1920 pixels and width 800 give 800*520/1920 = 216.67, truncated to
        /// 216, times 100 = 21600. Any exception logs an error and falls back to a bitmap.
        /// </summary>
        private System.Drawing.Image CreateProfileImageMF(SPHole hole, int width, int height, bool showGrid) // MF = metafile
        {
            try
            {
                nint hdc = MiscWin32Api.GetDC(IntPtr.Zero);
                float pwidth = MiscWin32Api.GetDeviceCaps(hdc, (int)MiscWin32Api.DeviceCap.HORZSIZE);
                float pheight = MiscWin32Api.GetDeviceCaps(hdc, (int)MiscWin32Api.DeviceCap.VERTSIZE);
                float pvertres = MiscWin32Api.GetDeviceCaps(hdc, (int)MiscWin32Api.DeviceCap.VERTRES);
                float phorzres = MiscWin32Api.GetDeviceCaps(hdc, (int)MiscWin32Api.DeviceCap.HORZRES);
                RECT rc = new RECT(0, 0, 100 * (int)((width * pwidth) / phorzres), 100 * (int)((height * pheight) / pvertres));
                nint hMF = MiscWin32Api.CreateEnhMetaFile(hdc, null, ref rc, "");
                // The screen DC is only needed as the reference device, so it is released before
                // drawing into the metafile DC.
                MiscWin32Api.ReleaseDC(IntPtr.Zero, hdc);
                using (var gr = Graphics.FromHdc(hMF))
                {
                    frmProfileToolWorkbox.ProfileImage(gr, hole, width, height, _UserOptionsProfile, _PrintScale, _TextSize, _BlackAndWhite, showGrid, _TrueElevation);
                }
                // Closing the recording returns the finished metafile handle; false means
                // disposing the Metafile does not delete that handle.
                nint hMF2 = MiscWin32Api.CloseEnhMetaFile(hMF);
                return new Metafile(hMF2, false);
            }
            catch (Exception)
            {
                // If we failed to create the metafile then create a normal image for display
                AppUtils.LogError("Error creating metafile in profile print");
                return this.CreateProfileImage(hole, width, height, showGrid);
            }
        }

        #endregion

        #region EVENT

        /// <summary>
        /// A margin change alters the client page size, so the whole document is laid out again.
        /// </summary>
        private void printingSystem1_AfterMarginsChange(object sender, MarginsChangeEventArgs e)
        {
            SettingsChanged();

            CreateDocument();
        }
        /// <summary>
        /// Paper size or orientation changes are handled the same way, with a full rebuild.
        /// </summary>
        private void printingSystem1_PageSettingsChanged(object sender, EventArgs e)
        {
            SettingsChanged();
            CreateDocument();
        }
        #endregion

        #region Painting and disposal
        /// <summary>
        /// Frames each picture brick with a black rectangle one unit inside its truncated bounds.
        /// </summary>
        private void AfterBrickPaint(System.Drawing.Graphics gr, RectangleF rect, object data)
        {
            Rectangle r = Rectangle.Truncate(rect);
            r.Inflate(-1, -1);
            gr.DrawRectangle(System.Drawing.Pens.Black, r);
        }
        /// <summary>
        /// Passed to the view bricks as their before-paint callback; it draws nothing.
        /// </summary>
        private void BeforeBrickPaint(System.Drawing.Graphics gr, RectangleF rect, object data)
        {
        }

        /// <summary>
        /// Removes both handlers whatever disposing is, so later page-setting changes no longer
        /// rebuild this document; removing a handler that is not attached does nothing, so a second
        /// call has no effect.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Unsubscribe from events
            _PrintingSystem.AfterMarginsChange -= printingSystem1_AfterMarginsChange;
            _PrintingSystem.PageSettingsChanged -= printingSystem1_PageSettingsChanged;
        }

        /// <summary>
        /// Public entry for IDisposable; forwards to the virtual overload with disposing set to
        /// true.
        /// </summary>
        public void Dispose() // IDisposable.
        {
            Dispose(true);
        }
        #endregion

    }

}
