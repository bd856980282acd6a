namespace Galmevo.SPTunnels.Forms
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Galmevo.EVLibrary;
    using Galmevo.SPTunnels.Classes;
    using Galmevo.SPTunnels.Entities;
    using Galmevo.SPTunnels.ViewObjects;
    using QuateLio;
    using Calnoza.WinForms;
    using DevExpress.XtraCharts;
    using DevExpress.XtraEditors;
    using Galmevo.SPTunnels.Properties;

    /// <summary>
    /// Control for showing a long section plot of the tunnel
    /// </summary>
    public partial class ucTunnelLineOverview : XtraUserControl, IucTranslationCheck
    {
        private SPTProject _Project;
        private double _AtDistance;
        private double _LineLength;

        /// <summary>
        /// Project for this control
        /// </summary>
        public SPTProject Project
        {
            set
            {
                // Setting the project recalculates the line length before populating, because the
                // chart's x range is taken from it.
                _Project = value;

                if (_Project != null && _Project.TunnelLineEntity != null)
                {
                    _LineLength = _Project.TunnelLineEntity.Length;
                }
                else
                {
                    _LineLength = 0;
                }

                PopulateChart();
            }
            get { return _Project; }
        }

        /// <summary>
        /// Distance that the mouse pointer is at (draws a vertical red line at this posistion)
        /// </summary>
        public double AtDistance
        {
            set
            {
                // Store the distance first; SetAtDistance reads the field to place the marker.
                _AtDistance = value;
                SetAtDistance();
            }
            get { return _AtDistance; }
        }

        private Rectangle _LastDrawBounds = Rectangle.Empty;

        /// <summary>
        /// Constructor
        /// </summary>
        public ucTunnelLineOverview()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Load this control by doing any initial setup it needs
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ucTunnelLineOverview_Load(object sender, EventArgs e)
        {
            // Without a project there is nothing to plot, and SetChartColorAndVisibility needs the
            // project's visibility manager.
            if (_Project == null)
            {
                return;
            }

            PopulateChart();
            SetChartColorAndVisibility();
        }

        #region IucTranslationCheck Members

        /// <summary>
        /// Used for translation check, returns the number of unique views that can be shown using this control
        /// using ShowTranslationView
        /// </summary>
        public int GetNumTranslationViews()
        {
            // This control has a single view for the translation check.
            return 1;
        }

        /// <summary>
        /// Shows a unique view relation to the GetNumTranslationViews
        /// </summary>
        /// <param name="view"></param>
        public void ShowTranslationView(int view)
        {
        }

        #endregion

        /// <summary>
        /// Populates the chart with the series and points on the chart
        /// </summary>
        private void PopulateChart()
        {
            if (_Project == null)
            {
                return;
            }

            // Series indexes 0 to 6 follow the designer order: tunnel line, blast bars, then
            // extruded, designed, as-drilled, blasted and shotcrete sections.
            chartTunnel.BeginInit();

            //Tunnel Line
            Series tunnelLine = chartTunnel.Series[0];
            tunnelLine.Points.BeginUpdate();
            tunnelLine.Points.Clear();

            // The tunnel line is a flat baseline at y = 0 from chainage 0 to the converted line
            // length; with no tunnel line entity both points sit at 0.
            tunnelLine.Points.Add(new SeriesPoint(0, new double[] { 0 }));
            tunnelLine.Points.Add(new SeriesPoint(UnitsMgr.Convert(_LineLength, UnitType.Length), new double[] { 0 }));

            tunnelLine.Points.EndUpdate();

            //Blast Areas
            Series blastArea = chartTunnel.Series[1];
            blastArea.Points.BeginUpdate();
            blastArea.Points.Clear();

            foreach (BlastSummary summary in _Project.Blasts)
            {
                // Blasts without coordinates have no chainage and are left off the chart rather
                // than placed at zero.
                if (summary._Coordinates == null)
                {
                    continue;
                }

                double chainage = _Project.TunnelCoordinates.Chainage(summary._Coordinates);
                // Bar height is the square root of the profile area, so it reads as a linear
                // profile size; an area of 36 plots as 6. Abs keeps the root defined if the area
                // comes back negative.
                blastArea.Points.Add(new SeriesPoint(UnitsMgr.Convert(chainage, UnitType.Length), new double[] { Math.Sqrt(Math.Abs(summary.ProfileArea())) }));
            }
            blastArea.Points.EndUpdate();

            //Designed / Ex / Profile / Shotcrete Areas
            SPTTunnelScanEntity scan = _Project.GetScan(_Project.CurrentBlast);
            SPTTunnelScan tunnelScan = scan?.Scan;
            if (tunnelScan != null)
            {
                AddSeries(tunnelScan.ExtrudedSections, chartTunnel.Series[2]);
                AddSeries(tunnelScan.DesignedSections, chartTunnel.Series[3]);
                AddSeries(tunnelScan.AsDrilledSections, chartTunnel.Series[4]);
                AddSeries(tunnelScan.BlastedSections, chartTunnel.Series[5]);
                AddSeries(tunnelScan.ShotcreteSections, chartTunnel.Series[6]);
            }
            else
            {
                // With no scan for the current blast the scan series are emptied, so stale
                // sections from an earlier blast are not left showing.
                chartTunnel.Series[2].Points.Clear();
                chartTunnel.Series[3].Points.Clear();
                chartTunnel.Series[4].Points.Clear();
                chartTunnel.Series[5].Points.Clear();
                chartTunnel.Series[6].Points.Clear();
            }

            chartTunnel.EndInit();

            //Manually set the bounds for the graph
            (chartTunnel.Diagram as XYDiagram).AxisX.WholeRange.Auto = false;
            (chartTunnel.Diagram as XYDiagram).AxisX.WholeRange.MinValue = 0;
            (chartTunnel.Diagram as XYDiagram).AxisX.WholeRange.MaxValue = UnitsMgr.Convert(_LineLength, UnitType.Length);
        }

        /// <summary>
        /// Adds series data from the data into the series
        /// </summary>
        /// <param name="sections"></param>
        /// <param name="series"></param>
        private void AddSeries(System.Collections.Generic.List<SPTTunnelScanProfile> sections, Series series)
        {
            series.Points.BeginUpdate();
            series.Points.Clear();

            Guid lastProfile = Guid.Empty;
            bool first = true;
            for (int i = 0; i < sections.Count; ++i)
            {
                SPTTunnelScanProfile ts = sections[i];

                // The area is measured against the unit direction of the line at this offset, so
                // the size reflects the section across the tunnel, not the raw polygon.
                PolarVector vec = _Project.TunnelCoordinates.GetProjectOriginVector(ts.TunnelLineOffset);
                vec.Normalize();
                double area = Math.Abs(EVLibrary.EVGeometricAlgor.Get3DArea(ts.Profile, vec));
                double offset = ts.TunnelLineOffset + ts.Offset; //Distance at end of the profile
                // Scan sections take chainage from their offset along the line plus the starting
                // chainage, unlike blasts, which are projected onto the tunnel coordinates.
                double chainage = offset + _Project.TunnelCoordinates.StartingChainage;

                // A point with only an argument and no value marks a gap, so the line is not
                // joined across profiles from different blasts. The first section never gets a
                // gap, since there is nothing before it to break from.
                if (!first && ts.BlastGuid != lastProfile)
                {
                    // Add break point here
                    series.Points.Add(new SeriesPoint(chainage));
                }
                else
                {
                    first = false;
                }

                // Same square-root scaling as the blast bars, so scan sizes and blast sizes share
                // one y scale.
                series.Points.Add(new SeriesPoint(UnitsMgr.Convert(chainage, UnitType.Length), new double[] { Math.Sqrt(area) }));

                lastProfile = ts.BlastGuid;
            }

            series.Points.EndUpdate();
        }

        /// <summary>
        /// Paints the section for where the mouse pointer is on the chart
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chartTunnel_Paint(object sender, PaintEventArgs e)
        {
            // Rectangle.Empty means no marker; ClearSelection sets it so zoom, scroll or resize
            // never leave a marker at stale pixel positions.
            if (!_LastDrawBounds.Equals(Rectangle.Empty))
            {
                //Highlight the draw bounds
                SolidBrush brush = new SolidBrush(Color.FromArgb(40, Color.Red));
                e.Graphics.FillRectangle(brush, _LastDrawBounds);
                e.Graphics.DrawRectangle(Pens.Red, _LastDrawBounds);
                brush.Dispose();
            }

            //Draw the chainage label
            if (_Project == null)
            {
                return;
            }

            using (Font font = new Font("Tahoma", 10))
            {
                // Once a project is set, the label is drawn on every paint at the control's
                // top-left corner, with the chainage given to two decimals in the current distance
                // unit.
                e.Graphics.DrawString(string.Format(strResources.stChainageFormat,
                    UnitsMgr.Convert(_AtDistance + _Project.TunnelCoordinates.StartingChainage, UnitType.Length).ToString("f2"), UnitsMgr.UnitStr(UnitType.Length)),
                    font, Brushes.Red, new Point());
            }
        }

        /// <summary>
        /// When resizing the chart, clear the current selection
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chartTunnel_Resize(object sender, EventArgs e)
        {
            // Pixel positions of the marker depend on the chart size, so the selection is dropped.
            ClearSelection();
        }

        /// <summary>
        /// When zooming in/out, clear the current selection
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chartTunnel_Zoom(object sender, ChartZoomEventArgs e)
        {
            ClearSelection();
        }

        /// <summary>
        /// When scrolling, clear the current selection
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chartTunnel_Scroll(object sender, ChartScrollEventArgs e)
        {
            ClearSelection();
        }

        /// <summary>
        /// Clears the currently selected location
        /// </summary>
        private void ClearSelection()
        {
            _LastDrawBounds = Rectangle.Empty;
        }

        /// <summary>
        /// Returns the XY cartesian diagram for the chart
        /// </summary>
        private XYDiagram SPDiagram
        {
            get
            {
                return chartTunnel.Diagram as XYDiagram;
            }
        }

        /// <summary>
        /// Creates a rectangle based on corners of a rectangle, where the corners don't need to be diagonal
        /// </summary>
        /// <param name="corner1"></param>
        /// <param name="corner2"></param>
        /// <returns></returns>
        private Rectangle CreateRectangle(Point corner1, Point corner2)
        {
            // Taking the minimum corner and absolute sizes gives a valid rectangle whichever two
            // opposite corners are passed in.
            int topLeftX = Math.Min(corner1.X, corner2.X);
            int topLeftY = Math.Min(corner1.Y, corner2.Y);
            int width = Math.Abs(corner1.X - corner2.X);
            int height = Math.Abs(corner1.Y - corner2.Y);
            return new Rectangle(topLeftX, topLeftY, width, height);
        }

        /// <summary>
        /// Calculates the diagram bounds as a rectangle
        /// </summary>
        /// <returns></returns>
        private Rectangle CalculateDiagramBounds()
        {
            // The y minimum maps to the bottom of the pane on screen, so the corners are not
            // top-left and bottom-right; CreateRectangle sorts that out.
            Point paneTopLeft = SPDiagram.DiagramToPoint(SPDiagram.AxisX.VisualRange.MinValueInternal, SPDiagram.AxisY.VisualRange.MinValueInternal).Point;
            Point paneBottomRight = SPDiagram.DiagramToPoint(SPDiagram.AxisX.VisualRange.MaxValueInternal, SPDiagram.AxisY.VisualRange.MaxValueInternal).Point;
            return CreateRectangle(paneTopLeft, paneBottomRight);
        }

        /// <summary>
        /// Sets the chart series color and visibility
        /// </summary>
        private void SetChartColorAndVisibility()
        {
            // Series 2, the extruded sections, follows the section profile visibility setting.
            chartTunnel.Series[2].Visible =
                _Project.ProjectVisibilityMgr.IsVisible(SPTProjectVisibilityType.SectionProfile);
            chartTunnel.Series[2].View.Color = SPTTunnelScanViewObj.PROFILE_COLOR;

            chartTunnel.Series[3].Visible =
                _Project.ProjectVisibilityMgr.IsVisible(SPTProjectVisibilityType.SectionDesigned);
            chartTunnel.Series[3].View.Color = SPTTunnelScanViewObj.DESIGNED_COLOR;

            chartTunnel.Series[4].Visible =
                _Project.ProjectVisibilityMgr.IsVisible(SPTProjectVisibilityType.SectionAsDrilled);
            chartTunnel.Series[4].View.Color = SPTTunnelScanViewObj.ASDRILLED_COLOR;

            chartTunnel.Series[5].Visible =
                _Project.ProjectVisibilityMgr.IsVisible(SPTProjectVisibilityType.SectionBlasted);
            chartTunnel.Series[5].View.Color = SPTTunnelScanViewObj.BLASTED_COLOR;

            chartTunnel.Series[6].Visible =
                _Project.ProjectVisibilityMgr.IsVisible(SPTProjectVisibilityType.SectionShotcrete);
            chartTunnel.Series[6].View.Color = SPTTunnelScanViewObj.SHOTCRETE_COLOR;
        }

        /// <summary>
        /// Sets the at distance point and redraws the chart
        /// </summary>
        private void SetAtDistance()
        {
            if (_Project == null)
            {
                _LastDrawBounds = Rectangle.Empty;
                return;
            }

            // The marker spans the full visible y range at the chosen chainage, and is drawn three
            // pixels wide.
            double yMin = ((chartTunnel.Diagram as XYDiagram).AxisY.VisualRange.MinValue as double?).Value;
            double yMax = ((chartTunnel.Diagram as XYDiagram).AxisY.VisualRange.MaxValue as double?).Value;
            // The stored distance is measured from the line start, so the starting chainage is
            // added before converting to display units.
            ControlCoordinates topPoint = ((chartTunnel.Diagram as XYDiagram).DiagramToPoint(UnitsMgr.Convert(_AtDistance + _Project.TunnelCoordinates.StartingChainage, UnitType.Length), yMax));
            ControlCoordinates botPoint = ((chartTunnel.Diagram as XYDiagram).DiagramToPoint(UnitsMgr.Convert(_AtDistance + _Project.TunnelCoordinates.StartingChainage, UnitType.Length), yMin));

            // Height is bottom minus top in screen pixels, where y grows downward, so it stays
            // positive.
            _LastDrawBounds = new Rectangle(topPoint.Point.X, topPoint.Point.Y, 3, botPoint.Point.Y - topPoint.Point.Y);
            // Refresh forces a synchronous repaint so the Paint handler draws the new marker at
            // once.
            chartTunnel.Refresh();
        }
    }
}
