using System;
using System.Drawing;
using System.Windows.Forms;

namespace Galmevo.CommonDesign.Controls
{
    public class ucDeckSelector : DevExpress.XtraEditors.XtraUserControl, Calnoza.WinForms.IucTranslationCheck
    {
        public delegate void DeckSelectorEventHandler(object sender, EventArgs e);


        private enum HitTestResult
        {
            None = 0,
            Deck = 1,
            Charge = 2
        };

        public bool ChargesOnly
        {
            get { return _ChargesOnly; }
            set { _ChargesOnly = value; SetDeckCount(_DeckCount); }
        }

        public int DeckCount
        {
            get
            {
                return _DeckCount;
            }
            set
            {
                SetDeckCount(value);
            }
        }

        public int SelectedDeck
        {
            get
            {
                return _SelectedDeck;
            }
            set
            {
                _SelectedDeck = value;
            }
        }

        private int _SelectedDeck = -1;
        private int _DeckCount = 1;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public ucDeckSelector()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }
        /* IucTranslationCheck interface */
        public int GetNumTranslationViews()
        {
            return 1;
        }

        public void ShowTranslationView(int view)
        {
        }

        public event DeckSelectorEventHandler OnUpdate;

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Draw(e.Graphics, ClientRectangle);
        }

        private void ucToleranceRangeEditor_Load(object sender, EventArgs e)
        {

        }

        private void ucToleranceRangeEditor_MouseDown(object sender, MouseEventArgs e)
        {
            if (GetHitTest(e.Location) != HitTestResult.None)
            {
                if (OnUpdate != null)
                    OnUpdate(this, e);
            }
            this.Refresh();
        }

        private void SetDeckCount(int value)
        {
            _DeckCount = value;
            if (_ChargesOnly)
                _NumDrawnDecks = _DeckCount * 2;
            else
                _NumDrawnDecks = _DeckCount;
            Refresh();
        }

        private void ucToleranceRangeEditor_MouseMove(object sender, MouseEventArgs e)
        {

        }

        private HitTestResult GetHitTest(Point location)
        {
            float yinc = (_HoleBottom - _HoleTop) / _NumDrawnDecks;

            for (int i = 0; i < _NumDrawnDecks; i++)
            {
                RectangleF r = new RectangleF(_HoleLeft + 1, _HoleTop + i * yinc, _HoleRight - _HoleLeft, yinc);
                if (r.Contains(location.X, location.Y))
                {
                    if (_ChargesOnly)
                    {
                        if (((i % 2) == 1))
                        {
                            _SelectedDeck = i / 2;
                            return HitTestResult.Charge;
                        }
                    }
                    else
                    {
                        _SelectedDeck = i;
                        return HitTestResult.Deck;
                    }
                }
            }
            return HitTestResult.None;
        }

        private float _DeckLabelLeft { get { return Width * 3.0f / 6; } }
        private float _HoleLipLeft { get { return Width * 3.5f / 6; } }
        private float _HoleLeft { get { return Width * 4.0f / 6; } }
        private float _HoleRight { get { return Width * 5.0f / 6; } }
        private float _HoleLipRight { get { return Width * 5.5f / 6; } }
        private float _HoleTop { get { return Height * 0.1f; } }
        private float _HoleBottom { get { return Height * 0.9f; } }

        private float _YScale { get { return (0.8f * Height) / 10; } }

        private float GetDepthY(double depth)
        {
            return _HoleBottom + _YScale * (float)depth;
        }

        private float GetDepthFromY(int y)
        {
            return (y - _HoleBottom) / _YScale;
        }

        private void Draw(Graphics gr, Rectangle rect)
        {
            if (_DeckCount == 0)
                SelectedDeck = -1;
            using (Brush backBrush = new SolidBrush(this.BackColor))
            {
                gr.FillRectangle(backBrush, rect);
            }
            using (Pen p = new Pen(Color.Black, 2))
            {
                float designBottom = GetDepthY(0);
                gr.DrawLines(p, new PointF[]{
                            new PointF(_HoleLipLeft,_HoleTop),new PointF(_HoleLeft,_HoleTop),new PointF(_HoleLeft,designBottom),
                            new PointF(_HoleRight,designBottom),new PointF(_HoleRight,_HoleTop),new PointF(_HoleLipRight,_HoleTop)
                        });
            }
            gr.DrawLine(Pens.Black, new PointF(_HoleLeft, _HoleTop), new PointF(_HoleRight, _HoleTop));

            float yinc = (_HoleBottom - _HoleTop) / _NumDrawnDecks;
            Brush b = new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.ForwardDiagonal, System.Drawing.Color.Firebrick,
                System.Drawing.Color.Transparent);
            for (int i = 0; i < _NumDrawnDecks; i++)
            {
                if ((i % 2) == 0)
                    gr.FillRectangle(Brushes.LightGray, _HoleLeft + 1, _HoleTop + i * yinc, _HoleRight - _HoleLeft - 2, yinc - 2);
                else
                    gr.FillRectangle(b, _HoleLeft + 1, _HoleTop + i * yinc, _HoleRight - _HoleLeft - 2, yinc - 2);
                gr.DrawLine(Pens.Black, new PointF(_HoleLeft, _HoleTop + i * yinc), new PointF(_HoleRight, _HoleTop + i * yinc));
                if (_ChargesOnly)
                {
                    if ((i % 2) == 1)
                    {
                        string s = string.Format("{0}", _DeckCount - i / 2);
                        if (i / 2 == SelectedDeck)
                        {
                            gr.FillEllipse(Brushes.Red, _DeckLabelLeft, _HoleTop + i * yinc + yinc / 2 - 10, 20, 20);
                            gr.DrawString(s, Font, Brushes.White, _DeckLabelLeft + 10 - gr.MeasureString(s, Font).Width / 2, _HoleTop + i * yinc + yinc / 2 - 6);
                            gr.DrawRectangle(Pens.Red, _HoleLeft, _HoleTop + i * yinc, _HoleRight - _HoleLeft, yinc);
                        }
                        else
                        {
                            gr.FillEllipse(Brushes.Black, _DeckLabelLeft, _HoleTop + i * yinc + yinc / 2 - 10, 20, 20);
                            gr.DrawString(s, Font, Brushes.White, _DeckLabelLeft + 10 - gr.MeasureString(s, Font).Width / 2, _HoleTop + i * yinc + yinc / 2 - 6);
                        }

                    }
                }
                else
                {
                    string s = string.Format("{0}", _NumDrawnDecks - i);
                    if (i == SelectedDeck)
                    {
                        gr.FillEllipse(Brushes.Red, _DeckLabelLeft, _HoleTop + i * yinc + yinc / 2 - 10, 20, 20);
                        gr.DrawString(s, Font, Brushes.White, _DeckLabelLeft + 10 - gr.MeasureString(s, Font).Width / 2, _HoleTop + i * yinc + yinc / 2 - 6);
                        gr.DrawRectangle(Pens.Red, _HoleLeft, _HoleTop + i * yinc, _HoleRight - _HoleLeft, yinc);
                    }
                    else
                    {
                        gr.FillEllipse(Brushes.Black, _DeckLabelLeft, _HoleTop + i * yinc + yinc / 2 - 10, 20, 20);
                        gr.DrawString(s, Font, Brushes.White, _DeckLabelLeft + 10 - gr.MeasureString(s, Font).Width / 2, _HoleTop + i * yinc + yinc / 2 - 6);
                    }
                }
            }
        }

        int _NumDrawnDecks;
        bool _ChargesOnly;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ucToleranceRangeEditor
            // 
            this.Appearance.Font = new System.Drawing.Font("Tahoma", 6F);
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(4F, 10F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.Name = "ucToleranceRangeEditor";
            this.Size = new System.Drawing.Size(104, 122);
            this.Load += new System.EventHandler(this.ucToleranceRangeEditor_Load);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ucToleranceRangeEditor_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ucToleranceRangeEditor_MouseMove);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
