/*
 * Shows imported vibration traces for the owning blast as four chart series over time, with a
 * marker for each in-hole charge firing time. The user picks a time window, and the firings inside
 * it are flagged on the holes. Setting DataOwner drives the flow: samples are copied into four
 * point lists, firing events are collected and sorted, and SetChartBounds refills the visible
 * series for a time range. Mouse drags, clicks and breakout notifications set _OverlapLowTime,
 * _OverlapHighTime and the highlight rectangle _LastDrawBounds, which the chart Paint handler
 * draws. Zoom, pan, resize and import reset that rectangle and clear the blast's overlap flags
 * together, keeping the two in step.
 */
namespace Galmevo.SPTunnels.Forms
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Drawing.Printing;
    using System.Windows.Forms;
    using DevExpress.Utils;
    using DevExpress.XtraBars;
    using DevExpress.XtraCharts;
    using DevExpress.XtraCharts.Printing;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraPrinting;
    using C5;
    using Galmevo.CommonDesign;
    using Galmevo.EVLibrary;
    using Galmevo.SPCommon;
    using Galmevo.SPTunnels.Properties;
    using RMLibrary;
    using QuateLio;
    using Galmevo.SPCommon.Vibration;
    using Galmevo.SPTunnels.Entities;
    using Calnoza.Utils;
    using Galmevo.SPCommon.Classes;

    public partial class frmVibrationTrace : XtraForm, IFloatingWindow, IDataView, Calnoza.WinForms.INotifyObserver, Calnoza.WinForms.IFormTranslationCheck
    {
        private string _UniqueID = "VIBRATION_TRACE";
        private SPTBlast _ViewDataOwner;        
        /// <summary>
        /// Firing events of the current blast, kept sorted by ascending time after
        /// PopulateFiringTimes; OverlapRangeSelected depends on that order to scan the list only
        /// once.
        /// </summary>
        private List<SPFiringEvent> _FiringEvents = new List<SPFiringEvent>();
        /// <summary>
        /// Largest second value seen by FillSeries since SetChartBounds last reset it to zero;
        /// firing markers are placed at this height.
        /// </summary>
        private double _yMax;
        /// <summary>
        /// Bounds of the selected overlap window in chart time units; every path that sets them
        /// (mouse-up drag, mouse-up click and breakout notification) leaves low no greater than
        /// high.
        /// </summary>
        private double _OverlapLowTime;
        private double _OverlapHighTime;
        /// <summary>
        /// Becomes true once a left-button press has moved more than 2 pixels, so the mouse is
        /// sweeping a range rather than clicking.
        /// </summary>
        private bool _OverlapDragMode;
        /// <summary>
        /// True while the middle button is held; mouse moves then pan the visible X range.
        /// </summary>
        private bool _OverlapPanMode;
        /// <summary>
        /// Set in the constructor and cleared at the end of Load; the offset spin handler ignores
        /// changes while it is set.
        /// </summary>
        private bool _Loading;
        /// <summary>
        /// Set only by ForceClose, so that FormClosing lets a user-reason close go ahead instead of
        /// hiding the form.
        /// </summary>
        private bool _ForcedClose;
        /// <summary>
        /// Set when a translation test asks for views; Load, Shown and FormClosing then skip all
        /// their work.
        /// </summary>
        private bool _TransCheck;
        private Calnoza.WinForms.UserInterfacePrefsMgr _UIPrefs;
        /// <summary>
        /// Point lists for radial, transverse, vertical and vector sum, rebuilt by FillDataArrays
        /// and passed to FillSeries for chart series 0 to 3 in that order.
        /// </summary>
        private MyPointList _Radial = new MyPointList();
        private MyPointList _Transverse = new MyPointList();
        private MyPointList _Vertical = new MyPointList();
        private MyPointList _VectorSum = new MyPointList();
        /// <summary>
        /// Bounds from the last SetChartBounds(start, end) call, reused by the parameterless
        /// overload when the offset, visibility or size changes; they hold the extreme double
        /// values until the first call.
        /// </summary>
        private double _LastChartMin = double.MinValue;
        private double _LastChartMax = double.MaxValue;

        private double WINDOW_HALF_WIDTH = 5;//ms
        
        /// <summary>
        /// Multiplied by the form width in pixels and passed to MyPointList.SetChartBounds along
        /// with each time range.
        /// </summary>
        private int BIN_MULTIPLIER = 3;
        

        public frmVibrationTrace()
        {
            InitializeComponent();
            // _Loading stays true until Load finishes, so changes to the offset spin edit arriving
            // before then are not written to the blast.
            _Loading = true;
            _UIPrefs = new Calnoza.WinForms.UserInterfacePrefsMgr(this);

            // The wheel handler is attached here in code; the other chart mouse events are wired
            // in InitializeComponent.
            chartControl1.MouseWheel += chartControl1_MouseWheel;
        }
        
        public IDataView DataViewer
        {
            get { return this; }
        }


        private void frmTimingOverlap_Load(object sender, EventArgs e)
        {
            // During a translation test none of the setup below runs.
            if (_TransCheck)
            {
                return;
            }

            // Position and size are restored by _UIPrefs and saved again in FormClosing;
            // registering as an observer is what lets Notification receive breakout events.
            _UIPrefs.RememberForm(Calnoza.WinForms.UIPrefsFormResize.PositionAndSize);
            Calnoza.WinForms.NotificationMgr.RegisterObserver(this);
            _Loading = false;
            UpdateEnableState();
        }

        private void frmTimingOverlap_Shown(object sender, EventArgs e)
        {
            if (_TransCheck)
            {
                return;
            }

            // Titles are hidden on screen; PrintableChart turns them back on in its copy for
            // printing and the clipboard.
            chartControl1.Titles[0].Visibility = DefaultBoolean.False;
            ((chartControl1.Diagram as XYDiagram).AxisX as Axis2D).Title.Visibility = DefaultBoolean.False;
            ((chartControl1.Diagram as XYDiagram).AxisY as Axis2D).Title.Visibility = DefaultBoolean.False;
            
            // Series 0 to 3 follow the four toolbar check items, and with the designer defaults
            // only the vector sum starts visible. FillSeries skips hidden series, so visibility
            // must be set before SetChartBounds fills them.
            chartControl1.Series[0].Visible = (bool)mnuMainRadial.EditValue;
            chartControl1.Series[1].Visible = (bool)mnuMainTransverse.EditValue;
            chartControl1.Series[2].Visible = (bool)mnuMainVertical.EditValue;
            chartControl1.Series[3].Visible = (bool)mnuMainSum.EditValue;

            // Shows the whole recorded span and drops any highlight rectangle left from an earlier
            // showing.
            SetChartBounds(MinTime, MaxTime);
            Text = Caption;
            _LastDrawBounds = Rectangle.Empty;
            chartControl1.Refresh();
            
            UpdateEnableState();
        }

        private void frmTimingOverlap_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_TransCheck)
            {
                return;
            }

            _UIPrefs.Save();

            // A close by the user hides the form so it can be shown again with its state; only
            // ForceClose or a non-user reason closes it for real.
            if (e.CloseReason == CloseReason.UserClosing && !_ForcedClose)
            {
                e.Cancel = true;
                Hide();
                Owner.Focus();

                // Hiding clears the holes' overlap flags and asks the GL view to redraw, since no
                // highlight remains visible here.
                if (_ViewDataOwner != null)
                {
                    _ViewDataOwner.ClearFiringOverlap();
                }

                Calnoza.WinForms.NotificationMgr.PostNotification(new NotifyImmediateRefreshGLControl(null));
                _LastDrawBounds = Rectangle.Empty;
            }
            else
            {
                // Only a real close unregisters; a hidden form keeps receiving notifications.
                Calnoza.WinForms.NotificationMgr.UnRegisterObserver(this);
            }
        }
        
        private void UpdateEnableState()
        {
        }

        /// <summary>
        /// Rebuilds _FiringEvents from every hole that has an in-hole firing event, one event per
        /// charge with a usable time. It then redraws series 4 as one marker per event at height
        /// _yMax.
        /// </summary>
        private void PopulateFiringTimes()
        {
            // Cleared first, so a null owner leaves the event list empty.
            _FiringEvents.Clear();

            if (_ViewDataOwner == null)
            {
                return;
            }

            foreach (BaseNode item in _ViewDataOwner.Nodes)
            {
                if (item is BaseHole && item.HasInHoleFiringEvent())
                {
                    BaseHole lHole = item as BaseHole;
                    for (int i = 0; i < lHole.Charges.Length; i++)
                    {
                        SPFiringEvent Event = null;

                        // Charges with EBS set take their own mean time when it is non-negative
                        // and fall back to the hole's mean time; when both are negative the charge
                        // gets no event.
                        if (lHole.Charges[i].EBS)
                        {
                            // EBS
                            if (lHole.Charges[i].MeanTime >= 0)
                            {
                                Event = new SPFiringEvent(FiringEventType.InHoleFiring, lHole.Charges[i].MeanTime);
                            }
                            else if (lHole.MeanTime >= 0)
                            {
                                Event = new SPFiringEvent(FiringEventType.InHoleFiring, lHole.MeanTime);
                            }
                        }
                        else
                        {
                            // NONEL

                            // Check for missing value
                            if (lHole.Charges[i].MeanTime < 9e6 && lHole.MeanTime >= 0)
                            {
                                // For other charges the charge time is used only when it is below
                                // 9e6 and the hole's own mean time is non-negative; e.g. a charge
                                // at 250 in a hole at 240 gives an event at 250.
                                Event = new SPFiringEvent(FiringEventType.InHoleFiring, lHole.Charges[i].MeanTime);
                            }
                        }

                        if (Event != null)
                        {
                            Event.Node = item;
                            // Weight is converted with UnitsMgr into the deck weight unit before
                            // it is stored on the event.
                            Event.Weight = UnitsMgr.Convert(lHole.Charges[i].ExplWeight, UnitType.DeckWeight);
                            _FiringEvents.Add(Event);
                        }
                    }
                }
            }

            // Ascending time order is required by OverlapRangeSelected, which stops scanning at
            // the first event past the window.
            _FiringEvents.Sort(new DynamicComparer<SPFiringEvent>("Time ASC"));
            // BeginUpdate and EndUpdate bracket the marker rebuild so the series updates once
            // rather than once per point.
            chartControl1.Series[4].Points.BeginUpdate();
            chartControl1.Series[4].Points.Clear();
            foreach (SPFiringEvent item in _FiringEvents)
            {
                if (item.EventType == FiringEventType.InHoleFiring)
                {
                    string ID = (item.Node as BaseHole).HoleID;
                    // Holes without an ID are labelled X; CustomDrawSeriesPoint shows the tag as
                    // the point label.
                    if (ID == "")
                    {
                        ID = "X";
                    }
                    // Markers sit at _yMax, the peak from the latest FillSeries pass, so they line
                    // up with the top of the traces.
                    SeriesPoint sp =new SeriesPoint(item.Time, _yMax);
                    sp.Tag = ID;
                    chartControl1.Series[4].Points.Add(sp);
                }
            }
            chartControl1.Series[4].Points.EndUpdate();
        }

        /// <summary>
        /// Clears all flags on the blast, then flags every in-hole event whose time lies in the
        /// window with both ends inclusive. With event times 10, 20, 30, 40 and a window of 15 to
        /// 30, the first loop stops at index 1 and the second flags 20 and 30, then stops at 40.
        /// </summary>
        private void OverlapRangeSelected()
        {
            _ViewDataOwner.ClearFiringOverlap();
            int i = 0;
            while(i < _FiringEvents.Count && _FiringEvents[i].Time < _OverlapLowTime)
            {
                i++;
            }
            while (i < _FiringEvents.Count && _FiringEvents[i].Time <= _OverlapHighTime)
            {
                if (_FiringEvents[i].EventType == FiringEventType.InHoleFiring)
                {
                    (_FiringEvents[i].Node as BaseHole).HoleFiringOverlap = true;
                }
                i++;
            }
            // Posted so the GL view redraws with the new flags.
            Calnoza.WinForms.NotificationMgr.PostNotification(new NotifyImmediateRefreshGLControl(null));
        }
        
        #region "IFloatingWindow Implementation"
        public string Caption
        {
            get { return strResources.stVibrationTrace; }
            set { Text = value; }
        }

        public string SubCaption
        {
            get { return ""; }
        }

        public Bitmap SmallImage
        {
            get { return Resources.Monitorpointtool_icon16; }
        }

        public Bitmap LargeImage
        {
            get { return Resources.Monitorpointtool_icon32; }
        }

        public void ForceClose()
        {
            // Marks the close as forced, so FormClosing unregisters the observer instead of hiding
            // the form.
            _ForcedClose = true;
            Close();
        }
        #endregion

        #region "INotify Block"
        public void Notification(Calnoza.WinForms.NotificationMessage anObject)
        {
            // Only breakout visualise events are handled. They draw a window of WINDOW_HALF_WIDTH
            // either side of the nominal time, e.g. nominal 120 gives 115 to 125. The rectangle
            // spans the visible Y range, and unlike a mouse selection no hole flags are changed.
            if (anObject is Galmevo.SPTunnels.Classes.NotificationBreakoutVisualiseEvent)
            {
                _OverlapLowTime = (anObject as Galmevo.SPTunnels.Classes.NotificationBreakoutVisualiseEvent)._NominalTime - WINDOW_HALF_WIDTH;
                _OverlapHighTime = (anObject as Galmevo.SPTunnels.Classes.NotificationBreakoutVisualiseEvent)._NominalTime + WINDOW_HALF_WIDTH;
                // DiagramToPoint turns the window's top-left and bottom-right corners into control
                // pixels for the Paint handler.
                ControlCoordinates cc1 = (chartControl1.Diagram as XYDiagram).DiagramToPoint(_OverlapLowTime, (double)((((chartControl1.Diagram as XYDiagram).AxisY as Axis2D).VisualRange).MaxValue));
                ControlCoordinates cc2 = (chartControl1.Diagram as XYDiagram).DiagramToPoint(_OverlapHighTime, (double)((((chartControl1.Diagram as XYDiagram).AxisY as Axis2D).VisualRange).MinValue));
                _LastDrawBounds = new Rectangle(cc1.Point.X, cc1.Point.Y, cc2.Point.X - cc1.Point.X, cc2.Point.Y - cc1.Point.Y);
                chartControl1.Refresh();
            }
        }
        #endregion

        private void ClearDataArrays()
        {
            // Replaces the lists with new empty ones rather than emptying them in place.
            _Radial = new MyPointList();
            _Transverse = new MyPointList();
            _Vertical = new MyPointList();
            _VectorSum = new MyPointList();
        }

        /// <summary>
        /// Copies the owner's samples into four arrays and wraps each one in a MyPointList with a
        /// start time and a fixed step. The step is the span between the first and last sample
        /// divided by the gaps between samples, e.g. samples from 0 to 4 s across 5 points give a
        /// step of 1 s. Sample times in between are not read.
        /// </summary>
        private void FillDataArrays()
        {
            if (_ViewDataOwner == null)
            {
                return;
            }

            double[] Radial = new double[_ViewDataOwner.VibrationData.Data.Count];
            double[] Transverse = new double[_ViewDataOwner.VibrationData.Data.Count];
            double[] Vertical = new double[_ViewDataOwner.VibrationData.Data.Count];
            double[] VectorSum = new double[_ViewDataOwner.VibrationData.Data.Count];
            int count = 0;
            foreach (var item in _ViewDataOwner.VibrationData.Data)
            {
                Radial[count] = item.Radial;
                Transverse[count] = item.Transverse;
                Vertical[count] = item.Vertical;
                VectorSum[count] = item.VectorSum;
                count++;
            }

            // With no samples the lists are reset to empty and no step is computed.
            if (_ViewDataOwner.VibrationData.Data.Count == 0)
            {
                ClearDataArrays();
                return;
            }

            double StartX = MinTime;
            double DeltaX = TimeRange;
            _Radial = new MyPointList(StartX, DeltaX / (_ViewDataOwner.VibrationData.Data.Count - 1), Radial, false);
            _Transverse = new MyPointList(StartX, DeltaX / (_ViewDataOwner.VibrationData.Data.Count - 1), Transverse, false);
            _Vertical = new MyPointList(StartX, DeltaX / (_ViewDataOwner.VibrationData.Data.Count - 1), Vertical, false);
            _VectorSum = new MyPointList(StartX, DeltaX / (_ViewDataOwner.VibrationData.Data.Count - 1), VectorSum, false);
        }

        private double MinTime
        {
            // Time of the first sample, or 0 with no owner or data; MaxTime reads the last sample
            // the same way, so the span assumes samples stored in time order.
            get
            {
                if (_ViewDataOwner == null ||
                    _ViewDataOwner.VibrationData == null ||
                    _ViewDataOwner.VibrationData.Data.Count == 0)
                {
                    return 0.0;
                }
                return _ViewDataOwner.VibrationData.Data[0].SampleTime;
            }
        }

        private double MaxTime
        {
            get
            {
                if (_ViewDataOwner == null ||
                    _ViewDataOwner.VibrationData == null ||
                    _ViewDataOwner.VibrationData.Data.Count == 0)
                {
                    return 0.0;
                }
                return _ViewDataOwner.VibrationData.Data[_ViewDataOwner.VibrationData.Data.Count - 1].SampleTime;
            }
        }

        private double TimeRange
        {
            get
            {
                // Zero when there is no data, since both ends then return 0.
                return MaxTime - MinTime;
            }
        }

        private void DoResize()
        {
            _DiagramSize = ChartDiagramSize();
            _LastDrawBounds = Rectangle.Empty;
            _ViewDataOwner.ClearFiringOverlap();
        }

        private void DoZoom()
        {

        }

        /// <summary>
        /// Refills the series for the last range used, after an offset, visibility or size change.
        /// </summary>
        private void SetChartBounds()
        {
            SetChartBounds(_LastChartMin, _LastChartMax);
        }

        /// <summary>
        /// Refills every visible trace series for the range start to end and makes that range the
        /// whole X range. _yMax is reset to 0 before the fills so it reflects only the points now
        /// in the series. The bounds are stored for the parameterless overload. Does nothing
        /// without an owner.
        /// </summary>
        private void SetChartBounds(double start, double end)
        {
            if (_ViewDataOwner == null)
            {
                return;
            }

            // Drag panning needs the diagram's pixel size; it is measured here if no resize or
            // owner change has set it yet.
            if (_DiagramSize == System.Drawing.Size.Empty)
            {
                _DiagramSize = ChartDiagramSize();
            }

            _yMax = 0.0;
            
            // BeginInit and EndInit group the four refills and the axis change into one chart
            // update.
            chartControl1.BeginInit();

            FillSeries(chartControl1.Series[0], _Radial, start, end);
            FillSeries(chartControl1.Series[1], _Transverse, start, end);
            FillSeries(chartControl1.Series[2], _Vertical, start, end);
            FillSeries(chartControl1.Series[3], _VectorSum, start, end);

            ((chartControl1.Diagram as XYDiagram).AxisX as Axis2D).WholeRange.SetMinMaxValues(start, end);


            chartControl1.EndInit();
            _LastChartMin = start;
            _LastChartMax = end;
        }

        /// <summary>
        /// Adds one or two chart points for each entry of list, after list.SetChartBounds has been
        /// given the range and three times the form width. An entry whose second value is missing
        /// adds (x, y1). Otherwise it adds (x, y1) and, when y1 is not missing, (x, y2) at the same
        /// x, which draws a vertical stroke. Every x is shifted by the owner's VibrationDataOffset.
        /// </summary>
        private void FillSeries(Series series, MyPointList list, double start, double end)
        {
            // Hidden series are not refilled; the check-box handlers call SetChartBounds again
            // when one is turned on.
            if (series.Visible == false)
            {
                return;
            }

            list.SetChartBounds(start, end, BIN_MULTIPLIER * Width);

            series.Points.Clear();
            double missing = PointPair.Missing;
            for (int i = 0; i < list.Count; i++)
            {
                PointPair pt = list[i];
                if (pt._y2 == missing)
                {
                    series.Points.Add(new SeriesPoint(pt._x + _ViewDataOwner.VibrationDataOffset, pt._y1));
                }
                else
                {
                    series.Points.Add(new SeriesPoint(pt._x + _ViewDataOwner.VibrationDataOffset, pt._y1));
                    if (pt._y1 != missing)
                    {
                        series.Points.Add(new SeriesPoint(pt._x + _ViewDataOwner.VibrationDataOffset, pt._y2));
                    }

                    // Only second values raise _yMax; e.g. entries with y2 of 3.1 and 4.7 leave it
                    // at 4.7.
                    _yMax = Math.Max(_yMax, pt._y2);
                }
            }
        }
        
        /// <summary>
        /// Returns a clone of the chart with titles and axis titles shown, sized like the on-screen
        /// chart; the caller owns the clone and disposes it.
        /// </summary>
        public ChartControl PrintableChart()
        {
            ChartControl Printable = (ChartControl)chartControl1.Clone();
            Printable.Titles[0].Visibility = DefaultBoolean.True;
            Printable.Titles[1].Visibility = DefaultBoolean.True;
            Printable.Titles[1].Text = strResources.stVibrationTraceTitle1;
            ((Printable.Diagram as XYDiagram).AxisX as Axis2D).Title.Visibility = DefaultBoolean.True;
            ((Printable.Diagram as XYDiagram).AxisY as Axis2D).Title.Visibility = DefaultBoolean.True;
            ((Printable.Diagram as XYDiagram).AxisY as Axis2D).Title.Text = strResources.stVibrationTraceTitle2;
            Printable.Size = chartControl1.Size;
            return Printable;
        }
        
        private void mnuMainCopy_ItemClick_1(object sender, ItemClickEventArgs e)
        {
            using (ChartControl Printable = PrintableChart())
            {
                // The bitmap matches the clone's size and receives its client area before going to
                // the clipboard.
                Bitmap b = new Bitmap(Printable.Width, Printable.Height);
                Printable.DrawToBitmap(b, Printable.ClientRectangle);
                
                Clipboard.SetImage(b);
            }
        }

        private void mnuMainPrint_ItemClick(object sender, ItemClickEventArgs e)
        {
            using (ChartControl Printable = PrintableChart())
            {
                // The print link is pointed at the clone, so the preview shows the titles that are
                // hidden on screen.
                this.printableComponentLink1.Component = Printable;
                this.printableComponentLink1.CreateDocument();
                printableComponentLink1.ShowPreview();
            }
        }

        private void repositoryItemSpinEdit1_EditValueChanged(object sender, EventArgs e)
        {
            if (_Loading)
            {
                return;
            }

            // The spin value is a decimal in the designer range -10000 to 10000. It is stored on
            // the blast, then the series are refilled, because FillSeries adds this offset to
            // every x.
            _ViewDataOwner.VibrationDataOffset = (double)(decimal)((sender as SpinEdit).Value);
            SetChartBounds();
        }

        private void mnuStatusZoomAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Shows the full sample span and drops the highlight together with the overlap flags.
            SetChartBounds(MinTime, MaxTime);
            _LastDrawBounds = Rectangle.Empty;
            _ViewDataOwner.ClearFiringOverlap();
            DoZoom();
        }

        private void mnuStatusZoomIn_ItemClick(object sender, ItemClickEventArgs e)
        {
            AxisX xa = (chartControl1.Diagram as XYDiagram).AxisX;
            // Narrows the visible width to 75% around its centre, e.g. 0 to 100 becomes 12.5 to
            // 87.5; SetChartBounds makes the new range the whole X range.
            double halfRange = ((double)xa.VisualRange.MaxValue - (double)xa.VisualRange.MinValue) / 2 * 0.75;
            double midPoint = ((double)xa.VisualRange.MaxValue + (double)xa.VisualRange.MinValue) / 2;
            SetChartBounds(midPoint - halfRange, midPoint + halfRange);
            _LastDrawBounds = Rectangle.Empty;
            _ViewDataOwner.ClearFiringOverlap();
        }

        private void mnuStatusZoomOut_ItemClick(object sender, ItemClickEventArgs e)
        {
            AxisX xa = (chartControl1.Diagram as XYDiagram).AxisX;
            // Widens the visible width to 125% around its centre, e.g. 0 to 100 becomes -12.5 to
            // 112.5.
            double halfRange = ((double)xa.VisualRange.MaxValue - (double)xa.VisualRange.MinValue) / 2 * 1.25;
            double midPoint = ((double)xa.VisualRange.MaxValue + (double)xa.VisualRange.MinValue) / 2;
            SetChartBounds(midPoint - halfRange, midPoint + halfRange);
            _LastDrawBounds = Rectangle.Empty;
            _ViewDataOwner.ClearFiringOverlap();
        }

        private void mnuStatusPanLeft_ItemClick(object sender, ItemClickEventArgs e)
        {
            AxisX xa = (chartControl1.Diagram as XYDiagram).AxisX;
            double halfRange = ((double)xa.VisualRange.MaxValue - (double)xa.VisualRange.MinValue) / 2;
            // Keeps the width and moves the centre by a tenth of the visible width, e.g. a range
            // of 0 to 100 is moved by 10.
            double midPoint = ((double)xa.VisualRange.MaxValue + (double)xa.VisualRange.MinValue) / 2 + (halfRange) / 5;
            SetChartBounds(midPoint - halfRange, midPoint + halfRange);
            _LastDrawBounds = Rectangle.Empty;
            _ViewDataOwner.ClearFiringOverlap();
        }

        private void mnuStatusPanRight_ItemClick(object sender, ItemClickEventArgs e)
        {
            AxisX xa = (chartControl1.Diagram as XYDiagram).AxisX;
            double halfRange = ((double)xa.VisualRange.MaxValue - (double)xa.VisualRange.MinValue) / 2;
            // Same as the handler above, with the centre moved by the same amount in the opposite
            // direction.
            double midPoint = ((double)xa.VisualRange.MaxValue + (double)xa.VisualRange.MinValue) / 2 - (halfRange) / 5;
            SetChartBounds(midPoint - halfRange, midPoint + halfRange);
            _LastDrawBounds = Rectangle.Empty;
            _ViewDataOwner.ClearFiringOverlap();
        }

        private bool ControlOrShiftPressed()
        {
            // The chart mouse handlers do nothing while Control or Shift is held.
            return (ModifierKeys & Keys.Control) == Keys.Control || ((ModifierKeys & Keys.Shift) == Keys.Shift);
        }

        private void chartControl1_MouseDown(object sender, MouseEventArgs e)
        {
            if (ControlOrShiftPressed())
            {
                return;
            }

            // A left press records where a possible range drag starts and resets the drag state; a
            // middle press starts panning from this x.
            _OverlapPanMode = false;
            ChartHitInfo lei = chartControl1.CalcHitInfo(e.Location, true);
            if (e.Button == MouseButtons.Left)
            {
                _OverlapMouseX = e.X;
                _OverlapMouseY = e.Y;
                _OverlapDragMode = false;
                _OverlapMouseOldX = -1;
            }
            else if (e.Button == MouseButtons.Middle)
            {
                _OverlapPanMode = true;
                _VibrationMouseX = e.X;
                _VibrationMouseY = e.Y;
            }
        }

        private Size _DiagramSize = Size.Empty;
        /// <summary>
        /// Pixel size of the visible plot area, found by mapping the minimum and maximum corners of
        /// the visible ranges. Screen y grows downward, so the height is the min corner's y minus
        /// the max corner's y; e.g. corners at (60, 400) and (560, 40) give 500 by 360.
        /// </summary>
        private Size ChartDiagramSize()
        {
            XYDiagram xyd = (chartControl1.Diagram as XYDiagram);
            var p1 = xyd.DiagramToPoint((double)xyd.AxisX.VisualRange.MinValue, (double)xyd.AxisY.VisualRange.MinValue);
            var p2 = xyd.DiagramToPoint((double)xyd.AxisX.VisualRange.MaxValue, (double)xyd.AxisY.VisualRange.MaxValue);
            return new Size(p2.Point.X - p1.Point.X, p1.Point.Y - p2.Point.Y);            
        }

        /// <summary>
        /// -1 means no left press is in progress; MouseMove only starts a drag while this is
        /// positive.
        /// </summary>
        private int _OverlapMouseX = -1;
        private int _OverlapMouseY = -1;
        private int _OverlapMouseOldX = -1;
        /// <summary>
        /// Last x seen while panning with the middle button, updated on each move so that each step
        /// pans by the change since the previous move.
        /// </summary>
        private int _VibrationMouseX = -1;
        private int _VibrationMouseY = -1;
        private void chartControl1_MouseMove(object sender, MouseEventArgs e)
        {
            if (ControlOrShiftPressed())
            {
                return;
            }

            ChartHitInfo lei = chartControl1.CalcHitInfo(e.Location, true);
            // Pans by converting the pixel change into axis units, using the visible width over
            // the diagram width: a 100-unit view 500 pixels wide, dragged 50 pixels to the left,
            // moves the range 10 units higher.
            if (_OverlapPanMode)
            {
                XYDiagram xyd = (chartControl1.Diagram as XYDiagram);
                double halfRange = (xyd.AxisX.VisualRange.MaxValueInternal - xyd.AxisX.VisualRange.MinValueInternal) / 2;
                double midPoint = (xyd.AxisX.VisualRange.MaxValueInternal + xyd.AxisX.VisualRange.MinValueInternal) / 2;
                double diff = (_VibrationMouseX - e.X) * halfRange * 2 / _DiagramSize.Width;
                if (diff != 0.0)
                {
                    xyd.AxisX.VisualRange.MinValue = midPoint - halfRange + diff;
                    xyd.AxisX.VisualRange.MaxValue = midPoint + halfRange + diff;
                }
                _VibrationMouseX = e.X;
                return;
            }

            // While dragging over the diagram, the rectangle runs between the press x and the
            // current x, whichever is smaller first, and spans the visible Y range.
            if (_OverlapDragMode && lei.Diagram != null)
            {
                _OverlapMouseOldX = e.X;

                ControlCoordinates cc1 = (chartControl1.Diagram as XYDiagram).DiagramToPoint(_OverlapLowTime, (double)((((chartControl1.Diagram as XYDiagram).AxisY as Axis2D).VisualRange).MaxValue));
                ControlCoordinates cc2 = (chartControl1.Diagram as XYDiagram).DiagramToPoint(_OverlapHighTime, (double)((((chartControl1.Diagram as XYDiagram).AxisY as Axis2D).VisualRange).MinValue));
                _LastDrawBounds = new Rectangle(Math.Min(_OverlapMouseX, _OverlapMouseOldX), cc1.Point.Y, Math.Abs(_OverlapMouseX - _OverlapMouseOldX), cc2.Point.Y - cc1.Point.Y);
                this.Refresh();
            }
            else if (_OverlapMouseX > 0 && (Math.Abs(_OverlapMouseX - e.X) > 2))
            {
                // A left press becomes a drag once the pointer has moved more than 2 pixels from
                // where it went down.
                _OverlapDragMode = true;
            }
        }

        private void chartControl1_MouseUp(object sender, MouseEventArgs e)
        {
            if (ControlOrShiftPressed())
            {
                return;
            }

            if (e.Button == MouseButtons.Left)
            {
                // Both the release x and the press x are converted to axis values at the release
                // y.
                DiagramCoordinates dc1 = (chartControl1.Diagram as XYDiagram).PointToDiagram(e.Location);
                DiagramCoordinates dc2 = (chartControl1.Diagram as XYDiagram).PointToDiagram(new System.Drawing.Point(_OverlapMouseX, e.Y));

                if (_OverlapDragMode)
                {
                    // Max and Min order the window whichever way the drag went.
                    _OverlapHighTime = Math.Max(dc1.NumericalArgument, dc2.NumericalArgument);
                    _OverlapLowTime = Math.Min(dc1.NumericalArgument, dc2.NumericalArgument);
                    OverlapRangeSelected();
                }
                else
                {
                    // A click without a drag selects 100 units around the click point: a click at
                    // 200 gives 149.9 to 249.9.
                    _OverlapLowTime = dc1.NumericalArgument - 50 - 0.1;
                    _OverlapHighTime = _OverlapLowTime + 100;
                    OverlapRangeSelected();
                }

                // The rectangle is rebuilt from the chosen times and the whole Y range, so it
                // covers the full height whichever way the drag went.
                ControlCoordinates cc1 = (chartControl1.Diagram as XYDiagram).DiagramToPoint(_OverlapLowTime, (double)((((chartControl1.Diagram as XYDiagram).AxisY as Axis2D).WholeRange).MaxValue));
                ControlCoordinates cc2 = (chartControl1.Diagram as XYDiagram).DiagramToPoint(_OverlapHighTime, (double)((((chartControl1.Diagram as XYDiagram).AxisY as Axis2D).WholeRange).MinValue));
                _LastDrawBounds = new Rectangle(cc1.Point.X, cc1.Point.Y, cc2.Point.X - cc1.Point.X, cc2.Point.Y - cc1.Point.Y);
                chartControl1.Refresh();

                // Resetting to -1 stops later moves without a press from starting a drag.
                _OverlapMouseX = -1;
                _OverlapDragMode = false;
            }
            else if (e.Button == MouseButtons.Middle)
            {
                _OverlapPanMode = false;
            }
        }


        /// <summary>
        /// Highlight rectangle in chart pixels; Rectangle.Empty means none is drawn.
        /// </summary>
        private Rectangle _LastDrawBounds = Rectangle.Empty;
        private void chartControl1_Paint(object sender, PaintEventArgs e)
        {
            if (!_LastDrawBounds.Equals(Rectangle.Empty))
            {
                // Red at alpha 40 keeps the traces visible under the fill; the outline is drawn
                // opaque.
                using (SolidBrush sb = new SolidBrush(Color.FromArgb(40, Color.Red)))
                {
                    e.Graphics.FillRectangle(sb, _LastDrawBounds);
                    e.Graphics.DrawRectangle(Pens.Red, _LastDrawBounds);
                }
            }
        }

        private void frmTimingOverlap_Resize(object sender, EventArgs e)
        {
            // Pixel rectangles go stale when the form changes size, so the highlight and overlap
            // flags are dropped and the diagram size is measured again for panning.
            _LastDrawBounds = Rectangle.Empty;
            if (_ViewDataOwner != null)
            {
                _ViewDataOwner.ClearFiringOverlap();
            }
            _DiagramSize= ChartDiagramSize();
        }
        #region "IFormTranslationCheck"
        void Calnoza.WinForms.IFormTranslationCheck.Hide()
        {
            base.Hide();
        }

        void Calnoza.WinForms.IFormTranslationCheck.Close()
        {
            base.Close();
        }

        System.Drawing.Point Calnoza.WinForms.IFormTranslationCheck.Location
        {
            get { return Location; }
            set { Location = value; }
        }
        #endregion

        #region "IView Implementation"

        /// <summary>
        /// Used by ViewToolMgr during a translation test
        /// </summary>
        public int GetNumTranslationViews()
        {
            // From here on Load, Shown and FormClosing skip their normal work; one view is
            // reported.
            _TransCheck = true;
            return 1;
        }


        public void ShowTranslationView(int view)
        {
            Show();
        }

        /// <summary>
        /// Assigns a unique ID to this view at creation time, so that 
        /// ToolManagers can distinguish ownership of views.
        /// </summary>
        public string UniqueID
        {
            get { return _UniqueID; }
            set { _UniqueID = value; }
        }

        /// <summary>
        /// Returns the owner of the current entities
        /// </summary>
        public IEntityOwner DataOwner
        {
            get { return _ViewDataOwner; }
            set
            {
                // Only an SPTBlast is kept; any other owner becomes null, which leaves the view
                // empty.
                _ViewDataOwner = (value as SPTBlast);
                if (_ViewDataOwner != null)
                {
                    // The spin box shows the stored offset of the new blast.
                    editOffset.EditValue = _ViewDataOwner.VibrationDataOffset;
                }
                // Order matters here: the point lists and firing events are rebuilt and the
                // diagram is measured before SetChartBounds fills the series over the full span.
                FillDataArrays();
                PopulateFiringTimes();
                _DiagramSize= ChartDiagramSize();
                SetChartBounds(MinTime, MaxTime);
            }
        }

        ///<summary>
        /// Provides the dialog with a reference to the Toolmanager
        ///</summary>
        public ToolManager ToolManager
        {
            get { return null; }
            set { ; }
        }

        /// <summary>
        /// UI Objects should interrogate the passed object to see if entity or 
        /// structural changes have occurred which would necessitate a change to 
        /// the UI state.
        /// </summary>
        public void Update(IInvalidationSet mask)
        {
            // Only timing changes are acted on, by rebuilding the firing markers; sample data is
            // not reloaded here.
            if (mask.IsInvalid(SPInvalidationSet.INVLD_TIMING))
            {
                PopulateFiringTimes();
            }
        }

        /// <summary>
        /// Restores state of extents etc, and refreshes
        /// </summary>
        public void RefreshView()
        {
            chartControl1.Refresh();
        }
        #endregion

        private void chartControl1_Zoom(object sender, DevExpress.XtraCharts.ChartZoomEventArgs e)
        {
            // A zoom or scroll made by the chart moves the axis, so the pixel highlight no longer
            // matches and is dropped along with the flags.
            _LastDrawBounds = Rectangle.Empty;
            _ViewDataOwner.ClearFiringOverlap();
        }

        private void chartControl1_Scroll(object sender, DevExpress.XtraCharts.ChartScrollEventArgs e)
        {
            _LastDrawBounds = Rectangle.Empty;
            _ViewDataOwner.ClearFiringOverlap();
        }

        private void printableComponentLink1_CreateReportFooterArea(object sender, CreateAreaEventArgs e)
        {
            // Footer content comes from BlastPrintManager for the current blast.
            BlastPrintManager.CreateReportFooter(e.Graph,_ViewDataOwner);
        }

        private void barButtonItem1_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Context-menu action: selects every SPTHole flagged as overlapping and returns when
            // there are none. Otherwise it opens the blast's edit on that selection and refreshes
            // the views.
            _ViewDataOwner.SelectNone();
            foreach (var item in _ViewDataOwner.Nodes)
            {
                SPTHole lHole = item as SPTHole;
                if (lHole != null && lHole.HoleFiringOverlap)
                {
                    lHole.Selected = true;
                }
            }
            if (_ViewDataOwner.SelectionCount == 0)
            {
                return;
            }

            _ViewDataOwner.Edit(null, null, 0);
            _ViewDataOwner.RefreshViews();
            chartControl1.Refresh();
        }

        private void mnuMainImport_ItemClick(object sender, ItemClickEventArgs e)
        {
            using (OpenFileDialog lDialog = new OpenFileDialog())
            {
                // Only the text filter is offered; ImportFile decides the actual format.
                lDialog.DefaultExt = "TXT";
                lDialog.Filter = Utilities.BuildFilterAllFiles(strResources.stCycadFiles, "*.TXT");
                if (lDialog.ShowDialog(this) == DialogResult.OK)
                {
                    // On success the point lists are rebuilt, the full span is shown, the
                    // highlight is dropped, the blast is marked modified and an owner refresh is
                    // posted. On failure the user sees an unsupported-file message and the data is
                    // unchanged.
                    if (ImportFile(lDialog.FileName))
                    {
                        FillDataArrays();
                        SetChartBounds(MinTime, MaxTime);
                        _LastDrawBounds = Rectangle.Empty;
                        _ViewDataOwner.ClearFiringOverlap();
                        _ViewDataOwner.SetModified();
                        Calnoza.WinForms.NotificationMgr.PostNotification(new NotifyOwnerRefreshed(_ViewDataOwner));
                    }
                    else
                    {
                        XtraMessageBox.Show(strResources.stNotASupportedFile);
                    }
                }
            }
        }

        private bool ImportFile(string filename)
        {
            // Tries the Cycad format first, then Instantel. Any other file, or a failed read,
            // returns false before the blast's data is touched. On success the existing samples
            // are replaced by the read ones, each copied with time, three components, vector sum
            // and airblast.
            VibrationArray vArray = new VibrationArray();
            if (VibrationDataFiles.CheckIsCycad(filename))
            {
                if (VibrationDataFiles.ReadCycadFile(filename, vArray) == false)
                {
                    return false;
                }
            }
            else if (VibrationDataFiles.CheckIsInstantel(filename))
            {
                if (VibrationDataFiles.ReadInstantelFile(filename, vArray) == false)
                {
                    return false;
                }
            }
            else return false;

            _ViewDataOwner.VibrationData.Data.Clear();
            foreach (var item in vArray._Data)
            {
                _ViewDataOwner.VibrationData.Data.Add(new SPTVibrationDataPoint(item._Time, item._Radial, item._Transverse, item._Vertical, item._VectorSum, item._Airblast));
            }
            return true;
        }

        private void mnuMainClear_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (XtraMessageBox.Show(strResources.stVibrationTraceConfirmDelete,
                strResources.stConfirmation,
                MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // Runs only when the user answers Yes; the samples are emptied and the point lists
                // reset.
                _ViewDataOwner.VibrationData.Data.Clear();
                FillDataArrays();
                _LastDrawBounds = Rectangle.Empty;
                _ViewDataOwner.ClearFiringOverlap();
                _ViewDataOwner.SetModified();
            }
        }

        private void repositoryItemCheckEdit5_EditValueChanged(object sender, EventArgs e)
        {
            // Shows or hides series 0 from its toolbar check box, and turning it on refills it at
            // the last bounds because FillSeries skipped it while hidden. The three handlers below
            // do the same for series 1 to 3.
            CheckEdit chk = sender as CheckEdit;
            chartControl1.Series[0].Visible = (bool)chk.EditValue;
            if (chartControl1.Series[0].Visible)
            {
                SetChartBounds();
            }
        }

        private void repositoryItemCheckEdit6_EditValueChanged(object sender, EventArgs e)
        {
            CheckEdit chk = sender as CheckEdit;
            chartControl1.Series[1].Visible = (bool)chk.EditValue;
            if (chartControl1.Series[1].Visible)
            {
                SetChartBounds();
            }
        }

        private void repositoryItemCheckEdit7_EditValueChanged(object sender, EventArgs e)
        {
            CheckEdit chk = sender as CheckEdit;
            chartControl1.Series[2].Visible = (bool)chk.EditValue;
            if (chartControl1.Series[2].Visible)
            {
                SetChartBounds();
            }
        }

        private void repositoryItemCheckEdit8_EditValueChanged(object sender, EventArgs e)
        {
            CheckEdit chk = sender as CheckEdit;
            chartControl1.Series[3].Visible = (bool)chk.EditValue;
            if (chartControl1.Series[3].Visible)
            {
                SetChartBounds();
            }
        }

        private void chartControl1_CustomDrawSeriesPoint(object sender, CustomDrawSeriesPointEventArgs e)
        {
            // Only the marker series takes its label from the hole ID stored in the point tag.
            if (e.Series == chartControl1.Series[4])
            {
                e.LabelText = (string)e.SeriesPoint.Tag;
            }
            return;
        }

        private void frmVibrationTrace_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // Opens a numbered help topic, and only when a help provider is set.
            if (Calnoza.WinForms.AppUtils.Help_Provider != null)
            {
                // use id to reference correct page in help - specific page if available
                Help.ShowHelp(this, Calnoza.WinForms.AppUtils.Help_Provider.HelpNamespace, HelpNavigator.TopicId, 1065.ToString());
            }
        }

        private void chartControl1_MouseWheel(object sender, MouseEventArgs e)
        {
            // Each wheel notch moves the visible X range by one axis unit, up for a positive delta
            // and down otherwise, without changing its width. Near the end the move is clamped to
            // the whole range: with a whole range of 0 to 100 and a view of 90 to 99.5, one step
            // up gives 90.5 to 100.
            AxisX xa = (chartControl1.Diagram as XYDiagram).AxisX;
            double visualMax = xa.VisualRange.MaxValueInternal;
            double visualMin = xa.VisualRange.MinValueInternal;
            if (e.Delta > 0)
            {
                if (visualMax + 1 < xa.WholeRange.MaxValueInternal)
                {
                    visualMax++;
                    visualMin++;
                }
                else
                {
                    double shift = xa.WholeRange.MaxValueInternal - visualMax;
                    visualMax = xa.WholeRange.MaxValueInternal;
                    visualMin += shift;
                }
            }
            else if (visualMin - 1 > xa.WholeRange.MinValueInternal)
            {
                visualMax--;
                visualMin--;
            }
            else
            {
                // Clamped on the low side the same way, e.g. a view of 0.5 to 10.5 moves to 0 to
                // 10.
                double shift = xa.WholeRange.MinValueInternal - visualMin;
                visualMin = xa.WholeRange.MinValueInternal;
                visualMax += shift;
            }
            // The visual range is moved to the shifted window, and the whole range stays as the
            // limit that later wheel steps clamp against.
            xa.VisualRange.SetMinMaxValues(visualMin, visualMax);
        }

        private void chartControl1_Resize(object sender, EventArgs e)
        {
            // Pixel positions change, so the highlight and flags are dropped; the series are then
            // refilled at the last bounds, since the count given to each point list scales with
            // Width.
            _LastDrawBounds = Rectangle.Empty;
            if (_ViewDataOwner != null)
            {
                _ViewDataOwner.ClearFiringOverlap();
            }
            SetChartBounds();
        }
    }
}
