using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;



namespace Galmevo.CommonDesign.Controls
{
    public class ucLoadingOverview : DevExpress.XtraEditors.XtraUserControl, Calnoza.WinForms.IucTranslationCheck
    {
        /* IucTranslationCheck interface */
        public int GetNumTranslationViews()
        {
            return 1;
        }

        public void ShowTranslationView(int view)
        {
        }

        #region constants
        const int HOLE_FRAME_WIDTH = 40;
        const int HOLE_WIDTH = 5;
        const int WATER_WIDTH = 3;
        const int TOPMARGIN = 20;
        #endregion

        public bool ShowActuals { get; set; }

        public List<Galmevo.CommonDesign.Interfaces.IBlastHoleData> DataList
        {
            get { return _DataList; }
            set
            {
                SetDataList(value);
            }
        }
        List<Galmevo.CommonDesign.Interfaces.IBlastHoleData> _DataList;
        int _FirstHole;
        int _NSlots;
        double _MaxLength;
        Galmevo.CommonDesign.Interfaces.IBlastHoleData _Highlighted;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.HScrollBar hScrollBar1;

        public Galmevo.CommonDesign.Interfaces.IBlastHoleData Highlighted
        {
            get { return _Highlighted; }
            set
            {
                SetHighlighted(value);
            }
        }

        public event EventHandler<HoleSelectedArgs> HoleSelected;

        public event EventHandler<HoleSelectedArgs> HoleDoubleClick;

        public ucLoadingOverview()
        {
            // Required for Windows.Forms Class Composition Designer support
            InitializeComponent();
        }

        private void SetHighlighted(Galmevo.CommonDesign.Interfaces.IBlastHoleData value)
        {
            _Highlighted = value;
            if (_Highlighted != null)
            {
                int idx = _DataList.IndexOf(_Highlighted);
                if (idx != -1)
                {
                    _FirstHole = idx - _NSlots / 2;
                    _FirstHole = Math.Max(0, _FirstHole);
                    _FirstHole = Math.Min(_FirstHole, _DataList.Count - _NSlots);
                    Invalidate();
                }
            }

        }
        double _MaxCollar = -1e30;
        double _MinToe = 1e30;

        private void SetDataList(List<Galmevo.CommonDesign.Interfaces.IBlastHoleData> value)
        {
            _DataList = value;

            _MaxLength = 0;
            _MaxCollar = -1e30;
            _MinToe = 1e30;
            if (_DataList != null)
            {
                foreach (var h in _DataList)
                {
                    if (h.Loading.Length > _MaxLength)
                    {
                        _MaxLength = h.Loading.Length;
                    }

                    if (h.CollarRL > _MaxCollar)
                    {
                        _MaxCollar = h.CollarRL;
                    }

                    double toa = h.CollarRL - h.Length * Math.Cos(h.Angle);
                    if (toa < _MinToe)
                    {
                        _MinToe = toa;
                    }
                }
                SetFrames();
                Invalidate();
            }
        }

        private void SetFrames()
        {

            if (_DataList == null)
            {
                return;
            }
            _NSlots = Width / HOLE_FRAME_WIDTH;
            int fhole = _DataList.Count - _NSlots;
            if (fhole < 0) fhole = 0;
            hScrollBar1.Value = 0;
            _FirstHole = 0;
            hScrollBar1.Minimum = 0;
            hScrollBar1.Maximum = fhole + 10;
            hScrollBar1.Visible = fhole > 0;
            SetHighlighted(_Highlighted);

        }

        void DoHoleSelected(int ihole)
        {
            if (HoleSelected != null)
            {
                HoleSelected(this, new HoleSelectedArgs(ihole));
            }
        }

        void DoHoleDoubleClick(int ihole)
        {
            if (HoleDoubleClick != null)
                HoleDoubleClick(this, new HoleSelectedArgs(ihole));
        }

        private int DepthVal(double depth)
        {
            int height = Height - HOLE_FRAME_WIDTH;
            if (hScrollBar1.Visible)
                height -= hScrollBar1.Height;
            double range = _MaxCollar - _MinToe;
            if (range > 0)
            {
                return TOPMARGIN + Convert.ToInt32((_MaxCollar - depth) / range * height);
            }
            return TOPMARGIN;
        }

        private Rectangle HoleRect(int ihole)
        {
            int height = Height;
            if (hScrollBar1.Visible)
                height -= hScrollBar1.Height;
            int x = (ihole - _FirstHole) * HOLE_FRAME_WIDTH;
            return new Rectangle(x, 0, HOLE_FRAME_WIDTH, height);
        }
        private int ScaleVal(double depth)
        {
            int height = Height - HOLE_FRAME_WIDTH;
            if (hScrollBar1.Visible)
                height -= hScrollBar1.Height;
            double range = _MaxCollar - _MinToe;
            if (range > 0)
            {
                return Convert.ToInt32((depth) / range * height);
            }
            return 0;
        }

        private double Depth(Galmevo.CommonDesign.Interfaces.IBlastHoleData data, double val)
        {
            return data.CollarRL - val * Math.Cos(data.Angle);
        }

        private void ucLoadingOverview_Paint(object sender, PaintEventArgs e)
        {
            using (Pen wetPen = new Pen(Color.Black))
            {
                wetPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;

                for (int i = _FirstHole; i < _FirstHole + _NSlots; i++)
                {
                    if (_DataList != null && i <= _DataList.Count - 1 && i >= 0)
                    {
                        int x = (i - _FirstHole) * HOLE_FRAME_WIDTH;

                        Point collarPoint = new Point(x + TOPMARGIN, DepthVal(_DataList[i].CollarRL));
                        Point toePoint = new Point(collarPoint.X, DepthVal(Depth(_DataList[i], _DataList[i].Loading.Length)));

                        if (_DataList[i] == _Highlighted)
                        {
                            e.Graphics.FillRectangle(Brushes.LightPink, HoleRect(i));
                        }

                        if (_DataList[i].AmtWater > 0)
                        {
                            int waterHeight = ScaleVal(_DataList[i].AmtWater.GetValueOrDefault() * Math.Cos(_DataList[i].Angle));
                            int waterStart = ScaleVal(_DataList[i].WaterStart * Math.Cos(_DataList[i].Angle));
                            e.Graphics.FillRectangle(Brushes.LightBlue, toePoint.X - WATER_WIDTH, toePoint.Y - waterHeight - waterStart, HOLE_WIDTH + 2 * WATER_WIDTH + 1, waterHeight + WATER_WIDTH);
                        }
                        if (_DataList[i].WetSides > 0)
                        {
                            int waterSidesHeight = ScaleVal(_DataList[i].WetSides.GetValueOrDefault() * Math.Cos(_DataList[i].Angle));
                            e.Graphics.FillRectangle(Brushes.LightBlue, toePoint.X - WATER_WIDTH, toePoint.Y - waterSidesHeight, WATER_WIDTH, waterSidesHeight + WATER_WIDTH);
                            e.Graphics.FillRectangle(Brushes.LightBlue, toePoint.X + HOLE_WIDTH, toePoint.Y - waterSidesHeight, WATER_WIDTH, waterSidesHeight + WATER_WIDTH);
                        }

                        for (int jp = 0; jp < CDDefinitions.MAX_STRATA; jp++)
                        {
                            int height = DepthVal(Depth(_DataList[i], _DataList[i].GetIntercept(jp)));

                            if (height > 10 && height < Height - 10) e.Graphics.DrawLine(Pens.Blue, collarPoint.X - 10, height,
                                                     collarPoint.X + 10 + HOLE_WIDTH, height);
                        }

                        var gradeY = DepthVal(Depth(_DataList[i], _DataList[i].Grade));
                        if (gradeY > 10 && gradeY < Height - 10) e.Graphics.DrawLine(wetPen, collarPoint.X - 10, gradeY, collarPoint.X + 10 +
                                                                     HOLE_WIDTH, gradeY);

                        e.Graphics.DrawLine(Pens.Black, collarPoint, toePoint);
                        e.Graphics.DrawLine(Pens.Black, toePoint.X, toePoint.Y, toePoint.X + HOLE_WIDTH, toePoint.Y);
                        e.Graphics.DrawLine(Pens.Black, collarPoint.X + HOLE_WIDTH, collarPoint.Y, toePoint.X + HOLE_WIDTH, toePoint.Y);

                        if (ShowActuals)
                        {
                            foreach (var v in _DataList[i].ActualLoading.Decks)
                            {
                                if (!v.IsEmpty)
                                {
                                    using (Brush b = new SolidBrush(Classes.LoadingColourLookup.GetDeckColor(v)))
                                    {
                                        e.Graphics.FillRectangle(b, collarPoint.X + 1, DepthVal(Depth(_DataList[i], v.DeckStart)),
                                            HOLE_WIDTH - 1, ScaleVal(v.Length * Math.Cos(_DataList[i].Angle)) + 1);
                                    }
                                }
                            }
                            string text = _DataList[i].HoleID;
                            var size = e.Graphics.MeasureString(text, Font);
                            e.Graphics.DrawString(text, Font, Brushes.Black, collarPoint.X - size.Width / 2 + HOLE_WIDTH / 2 + 1, collarPoint.Y - size.Height);
                        }
                        else
                        {
                            foreach (var v in _DataList[i].Loading.Decks)
                            {
                                if (!v.IsEmpty)
                                {
                                    Brush b;
                                    if (v.IsNonExplosive)
                                    {
                                        if (v.Explosive.Packaged)
                                        {
                                            b = Brushes.White;
                                        }
                                        else
                                        {
                                            b = Brushes.Gray;
                                        }
                                    }
                                    else
                                    {
                                        b = Brushes.Red;

                                    }
                                    {
                                        e.Graphics.FillRectangle(b, collarPoint.X + 1, DepthVal(Depth(_DataList[i], v.DeckStart)),
                                            HOLE_WIDTH - 1, ScaleVal(v.Length * Math.Cos(_DataList[i].Angle)) + 1);
                                    }
                                }
                            }
                            string text = _DataList[i].HoleID;
                            var size = e.Graphics.MeasureString(text, Font);
                            e.Graphics.DrawString(text, Font, Brushes.Black, collarPoint.X - size.Width / 2 + HOLE_WIDTH / 2 + 1, collarPoint.Y - size.Height);
                        }
                    }
                }
            }
        }

        private void ucLoadingOverview_MouseDown(object sender, MouseEventArgs e)
        {
            int hx = e.X / HOLE_FRAME_WIDTH;


            DoHoleSelected(_FirstHole + hx);
            if (e.Clicks > 1)
                DoHoleDoubleClick(_FirstHole + hx);
        }

        void ucLoadingOverview_Resize(object sender, EventArgs e)
        {
            SetFrames();
            Invalidate();
        }

        void hScrollBar1_ValueChanged(object sender, EventArgs e)
        {
            _FirstHole = hScrollBar1.Value;
            Invalidate();
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucLoadingOverview));
            this.hScrollBar1 = new DevExpress.XtraEditors.HScrollBar();
            this.SuspendLayout();
            // 
            // hScrollBar1
            // 
            resources.ApplyResources(this.hScrollBar1, "hScrollBar1");
            this.hScrollBar1.Name = "hScrollBar1";
            this.hScrollBar1.ValueChanged += new System.EventHandler(this.hScrollBar1_ValueChanged);
            // 
            // ucLoadingOverview
            // 
            this.Appearance.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Appearance.Options.UseFont = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.hScrollBar1);
            this.Name = "ucLoadingOverview";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ucLoadingOverview_Paint);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ucLoadingOverview_MouseDown);
            this.Resize += new System.EventHandler(this.ucLoadingOverview_Resize);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
