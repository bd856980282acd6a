/*
 * Shows one time-envelope chart per checked monitor point, tiled in a table layout, with a side
 * grid listing each chart's maximum value. Setting DataOwner fills the checked list from the
 * blast's monitor points. Checking items rebuilds the tiles by cloning the hidden template chart
 * through a memory stream, and then every tile is drawn from the shared option controls.
 * _VisibleSettings, the panel's controls and the grid rows are kept in the same order, so index i
 * in one matches index i in the others. Option changes, timing invalidations and unit or monitor
 * notifications end in RefreshAllCharts, which redraws every tile and refills the grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Calnoza.WinForms;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPrinting;
using Galmevo.SPCommon.Classes;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Properties;
using QuateLio;
using SHOTPlus.Services;
using AxisLabel=DevExpress.XtraCharts.AxisLabel;

namespace Galmevo.SPCommon.Forms
{
	/// <summary>
	/// 	Summary description for frmTimeEnvelopeOverview.
	/// </summary>
	public class frmTimeEnvelopeOverview : DevExpress.XtraEditors.XtraForm,
	                                               Galmevo.EVLibrary.IFloatingWindow,
	                                               Galmevo.EVLibrary.IDataView, INotifyObserver,
	                                               IFormTranslationCheck
	{
		/// <summary>
		///		small class for the grid
		/// </summary>
		class GridRecord
		{
			/// <summary>
			/// Text for the monitor column, bound through the grid column whose FieldName is
			/// "MonitorPt".
			/// </summary>
			public string MonitorPt { get; }
			/// <summary>
			/// Value text already formatted for display, bound by the field name "Value", so
			/// renaming either property breaks its column binding.
			/// </summary>
			public string Value { get; }

			public GridRecord(string monitorPt, string value)
			{
				MonitorPt = monitorPt;
				Value = value;
			}
		}
		
		/// <summary>
		/// Starts as this constant and is read and replaced through the UniqueID property.
		/// </summary>
		private string _UniqueID = "TIMING_OVERLAP_OVERVIEW";

		private SPBaseBlast _ViewDataOwner;
		/// <summary>
		/// Re-evaluated on every read, so it always follows the current owner without caching.
		/// </summary>
		private SPBlast _Blast => _ViewDataOwner as SPBlast;

		/// <summary>
		/// Copy of the blast's monitor points sorted by ID, filled only in SetupMonitorPoints.
		/// </summary>
		private readonly List<SPMonitorPointClass> _MonitorPoints = new List<SPMonitorPointClass>();
		/// <summary>
		/// One entry per chart tile, in checked-list order, so entry i pairs with
		/// tableLayoutPanel1.Controls[i].
		/// </summary>
		private readonly List<TimingOverlapSettings> _VisibleSettings = new List<TimingOverlapSettings>();
		/// <summary>
		/// Bound as the grid's data source in Load and refilled in place, so the bound list object
		/// is never replaced.
		/// </summary>
		private readonly List<GridRecord> _GridRecords = new List<GridRecord>();

		/// <summary>
		/// True while the checked list is rebuilt, so ItemCheck events raised by the rebuild are
		/// ignored.
		/// </summary>
		private bool _Loading;
		/// <summary>
		/// Set only by ForceClose, so FormClosing lets a user-reason close go through instead of
		/// hiding.
		/// </summary>
		private bool _ForcedClose;
		/// <summary>
		/// Nothing in the shown code clears this once GetNumTranslationViews sets it.
		/// </summary>
		private bool _TransCheck;

		/// <summary>
		///		constructor
		/// </summary>
		public frmTimeEnvelopeOverview()
		{
			InitializeComponent();
			// _UIPrefs is readonly, so this is its only assignment. Load registers what it
			// remembers, and FormClosing saves it.
			_UIPrefs = new UserInterfacePrefsMgr(this);
		}

		#region IDataView Properties

		/// <summary>
		/// The form serves as its own data viewer.
		/// </summary>
		public IDataView DataViewer
		{
			get { return this; }
		}
		
		private readonly UserInterfacePrefsMgr _UIPrefs = null;

		#endregion

		#region Event Handlers

		private void frmTimeEnvelopeOverview_Load(object sender, EventArgs e)
		{
			// Once GetNumTranslationViews has run, the form is only shown for translation. In that
			// case preferences, observer registration and the grid binding are skipped.
			if (_TransCheck)
			{
				return;
			}
			_UIPrefs.RememberForm(UIPrefsFormResize.PositionAndSize);
			_UIPrefs.RememberProperty(splitContainerControl1,"SplitterPosition");
			_UIPrefs.RememberProperty(splitContainerControl2,"SplitterPosition");
			NotificationMgr.RegisterObserver(this);
			// The list itself is bound, so rows computed by an earlier DataOwner assignment appear
			// once the grid is bound.
			gridControl1.DataSource = _GridRecords;
			UpdateEnableState();
		}

		private void frmTimeEnvelopeOverview_Shown(object sender, EventArgs e)
		{
			AnalyticsService.Instance.TrackFormView(this);
		}

		private void frmTimeEnvelopeOverview_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (_TransCheck)
			{
				return;
			}
			// Preferences are saved on every close attempt, including those that only hide the
			// window.
			_UIPrefs.Save();

			// A user close only hides the window so it can be shown again. Only ForceClose or a
			// close by the system or application really closes it and stops notifications.
			if ((e.CloseReason == CloseReason.UserClosing) && (!_ForcedClose))
			{
				e.Cancel = true;
				Hide();
				// After hiding, focus is handed back to the owning window.
				Owner.Focus();
			}
			else
			{
				// From here on the form no longer receives Notification calls.
				NotificationMgr.UnRegisterObserver(this);
			}
		}

		#endregion

		#region Private Methods

		private void SetupMonitorPoints()
		{
			// This suppresses checkedListBoxControl1_ItemCheck while items are re-added checked,
			// so the layout is not rebuilt once per item.
			_Loading = true;
			
			try
			{
				_MonitorPoints.Clear();
				// Checked payloads are collected before the list is cleared, so the rebuilt list
				// can restore the checks by object identity. If there is no blast, nothing stays
				// checked.
				var MonitorPointSelection = new List<SPMonitorPointClass>();
				if (_Blast != null)
				{
					_MonitorPoints.AddRange(_Blast.MonitorPoints);
					// Sorting by ID fixes the order of the list entries and, through them, the
					// order of the tiles and grid rows.
					_MonitorPoints.Sort((x1, x2) => x1.ID.CompareTo(x2.ID));
					
					for (int tIndex = 0; tIndex < checkedListBoxControl1.Items.Count; tIndex++)
					{
						if (checkedListBoxControl1.GetItemChecked(tIndex))
						{
							var tItem = checkedListBoxControl1.GetItem(tIndex) as CheckedListBoxItem;
							if (tItem?.Value is ListItemHelper<SPMonitorPointClass> tListItem)
							{
								MonitorPointSelection.Add(tListItem.Payload);
							}
						}
					}
				}
				checkedListBoxControl1.Items.Clear();
				
				// The first entry carries a null payload and stands for no monitor point.
				// Contains(null) keeps it checked if it was checked before the rebuild.
				checkedListBoxControl1.Items.Add(
					new ListItemHelper<SPMonitorPointClass>(StrResources.stNoEncAdjust, null),
					MonitorPointSelection.Contains(null));
				
				foreach (var tMonitorPt in _MonitorPoints)
				{
					checkedListBoxControl1.Items.Add(
						new ListItemHelper<SPMonitorPointClass>(tMonitorPt.ID, tMonitorPt),
						MonitorPointSelection.Contains(tMonitorPt));
				}
			}
			finally
			{
				_Loading = false;
			}
		}
		
		private void UpdateEnableState()
		{
		}
		
		/// <summary>
		/// Sizes the grid for the checked count, disposes the previous tiles, then adds one
		/// template clone and one new settings entry for each checked item. Only MonitorPoint is
		/// set here. CalculateChart fills in the other settings on every refresh.
		/// </summary>
		private void SetupLayoutPanel()
		{
			// Up to six charts use fixed shapes. For example, 3 charts stack in one column, 4 make
			// a 2x2 grid, and 5 or 6 make 2 rows of 3 columns.
			switch (checkedListBoxControl1.CheckedItemsCount)
			{
				case 0:
				case 1:
					tableLayoutPanel1.RowCount = 1;
					tableLayoutPanel1.ColumnCount = 1;
					break;
				case 2:
					tableLayoutPanel1.RowCount = 2;
					tableLayoutPanel1.ColumnCount = 1;
					break;
				case 3:
					tableLayoutPanel1.RowCount = 3;
					tableLayoutPanel1.ColumnCount = 1;
					break;
				case 4:
					tableLayoutPanel1.RowCount = 2;
					tableLayoutPanel1.ColumnCount = 2;
					break;
				case 5:
				case 6:
					tableLayoutPanel1.RowCount = 2;
					tableLayoutPanel1.ColumnCount = 3;
					break;
				default:
					tableLayoutPanel1.RowCount = 2;
					tableLayoutPanel1.ColumnCount = 2;
					// Past six charts the grid starts at 2x2 and grows one row, then one column,
					// in turn whenever it runs out of cells. For 7 charts, the fifth chart makes
					// it 3x2 and the seventh makes it 3x3.
					for (int tIndex = 0; tIndex < checkedListBoxControl1.CheckedItemsCount; tIndex++)
					{
						if (tIndex >= tableLayoutPanel1.ColumnCount * tableLayoutPanel1.RowCount)
						{
							if (tableLayoutPanel1.RowCount <= tableLayoutPanel1.ColumnCount)
							{
								tableLayoutPanel1.RowCount++;
							}
							else
							{
								tableLayoutPanel1.ColumnCount++;
							}
						}
					}
					break;
			}
			
			tableLayoutPanel1.SuspendLayout();
			
			// The old charts are copied out first because Clear empties the collection without
			// disposing the controls it removes.
			var tOldControls = tableLayoutPanel1.Controls.Cast<Control>().ToList();
			tableLayoutPanel1.Controls.Clear();
			foreach (var tOldControl in tOldControls)
			{
				tOldControl.Dispose();
			}
			// The designer's two 50 percent styles are replaced, so the style counts match the row
			// and column counts chosen above.
			tableLayoutPanel1.ColumnStyles.Clear();
			for (int index = 0; index < tableLayoutPanel1.ColumnCount; index++)
			{
				// Integer division, so widths can total under 100 percent. With 3 columns each
				// gets 33 percent.
				var colStyle = new ColumnStyle(SizeType.Percent,
				                               100 / tableLayoutPanel1.ColumnCount);
				tableLayoutPanel1.ColumnStyles.Add(colStyle);
			}
			tableLayoutPanel1.RowStyles.Clear();
			for (int index = 0; index < tableLayoutPanel1.RowCount; index++)
			{
				var rowStyle = new RowStyle(SizeType.Percent,
				                            100 / tableLayoutPanel1.RowCount);
				tableLayoutPanel1.RowStyles.Add(rowStyle);
			}
			
			tableLayoutPanel1.ResumeLayout();

			_VisibleSettings.Clear();
			// With nothing checked, the panel stays empty and _VisibleSettings stays empty, so
			// RefreshAllCharts produces no grid rows.
			if (checkedListBoxControl1.CheckedItemsCount == 0)
			{
				return;
			}

			//create a memory stream to save the chart
			using (var ms = new MemoryStream())
			{
				//save the chart to the stream
				chartControl1.SaveToStream(ms);

				// Charts are added to the panel in the same order as _VisibleSettings, and
				// CalculateChart relies on that to match a chart to its settings by index.
				foreach (object tItem in checkedListBoxControl1.Items.GetCheckedValues())
				{
					//create the settings _used for drawing
					var tTimingOverlapSettings = new TimingOverlapSettings
					{
						MonitorPoint = (tItem as ListItemHelper<SPMonitorPointClass>).Payload?.GUID
					};
					// A null MonitorPoint marks the no-monitor entry. CalculateChart then draws
					// without a monitor point.
					_VisibleSettings.Add(tTimingOverlapSettings);

					//create new chart control
					var tNextChartControl = new DevExpress.XtraCharts.ChartControl
					{
						Name = $"chartControl{tableLayoutPanel1.Controls.Count + 2}"
					};

					//load the chart save in the stream
					ms.Position = 0;
					// The position is rewound before each load, so every tile reads the same saved
					// template from the start.
					tNextChartControl.LoadFromStream(ms);

					//setup the next chart
					tNextChartControl.Dock 	= DockStyle.Fill;
					tableLayoutPanel1.Controls.Add(tNextChartControl);
				}
			}
		}

		/// <summary>
		///		format the title for the result
		/// </summary>
		string GetResultCaption()
		{
			// SelectedIndex is cast straight to the enum, so the radio item order must match
			// GraphModeType. An index of -1, meaning no selection, falls back to the charges
			// caption.
			switch ((TimingOverlapSettings.GraphModeType)radioGroup1.SelectedIndex)
			{
				case TimingOverlapSettings.GraphModeType.Charges:
					return StrResources.stCharges;
				case TimingOverlapSettings.GraphModeType.Weight:
					// The unit text is read each time the caption is built, so a units
					// notification refresh updates it.
					return "MIC " + UnitsMgr.UnitStr(UnitType.DeckWeight);
				case TimingOverlapSettings.GraphModeType.PPV:
					return "Max PPV " + UnitsMgr.UnitStr(UnitType.PPV);
			}

			return StrResources.stCharges;
		}

		/// <summary>
		///		refreshes the chart.
		/// </summary>
		private void RefreshAllCharts()
		{
			// The caption is set first, so a graph mode change or a units change also renames the
			// value column.
			gridColumnValue.Caption = GetResultCaption();
			_GridRecords.Clear();

			for (int index = 0; index < _VisibleSettings.Count; index++)
			{
				_GridRecords.Add(CalculateChart(index));
			}
			// List<T> raises no change events, so the grid is told to reread the list after it is
			// refilled.
			gridControl1.RefreshDataSource();
		}
		
		/// <summary>
		///		refreshes the chart at the given index
		/// </summary>
		private GridRecord CalculateChart(int index)
		{
			// The lookup is by position, so it depends on the panel holding only the charts added
			// in SetupLayoutPanel, in that order.
			var tChart = tableLayoutPanel1.Controls[index] as DevExpress.XtraCharts.ChartControl;
			if (tChart == null)
			{
				return null;
			}
			
			TimingOverlapSettings tSettings = _VisibleSettings[index];
			// The shared settings are copied into each chart's settings before drawing, so every
			// chart uses the current controls.
			tSettings.GraphMode = (TimingOverlapSettings.GraphModeType)radioGroup1.SelectedIndex;
			tSettings.TimeEnvelope = (double)spinTimeWindow.Value;
			tSettings.UseAirVelocity = checkAirVelocity.Checked;
			// The combo's item order, from "Design" to "Actuals only", must match DesignStateType,
			// because the index is cast directly.
			tSettings.DesignState = (TimingOverlapSettings.DesignStateType)comboDesignState.SelectedIndex;
			
			// MonitorPoint is a nullable GUID. A value is resolved to the current monitor point
			// object by searching the blast.
			var tMonitorPoint = _VisibleSettings[index].MonitorPoint == null ? null :
				                    _Blast.FindMonitorPtByGUID(_VisibleSettings[index].MonitorPoint.Value);

			var tHoleList = new List<SPFiringEvent>();
			// DrawGraph draws into this tile and returns the largest charge value through an out
			// parameter, which the switch below formats.
			ucTimingOverlap.DrawGraph(tChart, _Blast, tSettings, tMonitorPoint, out var tMaximumChargeValue, 
			                          tHoleList, out var tGreaterThanAvailable);

			// The template fixes the X range to 0..9. Auto range is switched back on after drawing
			// so each chart fits its own data.
			var tXAxis = ((tChart.Diagram as XYDiagram)?.AxisX as Axis2D);
			tXAxis.WholeRange.Auto = true;
			var tYAxis = ((tChart.Diagram as XYDiagram)?.AxisY as Axis2D);
			tYAxis.WholeRange.Auto = true;
			
			// Titles[0] is the single title cloned from the template. Tiles without a monitor
			// point get a fixed resource title.
			tChart.Titles[0].Text = tMonitorPoint?.ID ?? StrResources.stTimeEnvelopeTitle6a;
			tChart.Refresh();
			
			string tValue = "";
			// GraphMode was just set from radioGroup1. A mode outside these three cases leaves
			// tValue as an empty string.
			switch (tSettings.GraphMode)
			{
				case TimingOverlapSettings.GraphModeType.Charges:
					tValue = tMaximumChargeValue.ToString();
					break;
				case TimingOverlapSettings.GraphModeType.Weight:
					// Weight is shown rounded to whole units, and charge counts print as they are.
					tValue = tMaximumChargeValue.ToString("f0");
					break;
				case TimingOverlapSettings.GraphModeType.PPV:
					// PPV needs a monitor point's vibration model, so the entry without one shows
					// "not available".
					if (tMonitorPoint == null)
					{
						tValue = StrResources.stNotAvailable;
					}
					else
					{
						// PPV = A * (sqrt(charge))^B, with A converted to the current PPV unit.
						// For example, A=2, B=2 and a charge of 9 give 2 * 3^2 = 18.00.
						var tPPVScaleA = UnitsMgr.Convert(tMonitorPoint.VibModelData.VIB_ScaleA, UnitType.PPV);
						var tPPVScaleB = tMonitorPoint.VibModelData.VIB_ScaleB;
						tValue = (tPPVScaleA*Math.Pow(Math.Sqrt(tMaximumChargeValue), tPPVScaleB)).ToString("f2");
					}
					break;
			}

			// The grid row uses the same no-monitor label as the list entry, so rows and checked
			// items read alike.
			return new GridRecord(tMonitorPoint?.ID ?? StrResources.stNoEncAdjust, tValue);
		}

		#endregion Private Methods

		#region GUI Event Handlers

		/// <summary>
		/// Each option control redraws all tiles, but none rebuilds the layout, so the number of
		/// tiles stays the same.
		/// </summary>
		private void radioGroup1_SelectedIndexChanged(object sender, EventArgs e)
		{
			RefreshAllCharts();
		}
		
		private void spinTimeWindow_EditValueChanged(object sender, EventArgs e)
		{
			RefreshAllCharts();
		}
		
		private void comboDesignState_SelectedIndexChanged(object sender, EventArgs e)
		{
			RefreshAllCharts();
		}
		
		private void checkAirVelocity_CheckedChanged(object sender, EventArgs e)
		{
			RefreshAllCharts();
		}
		
		private void checkedListBoxControl1_ItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
		{
			if (_Loading)
			{
				return;
			}
			
			// The layout is rebuilt before the refresh because RefreshAllCharts indexes the tiles
			// and settings that SetupLayoutPanel creates.
			SetupLayoutPanel();
			RefreshAllCharts();
		}
		
		#endregion GUI Event Handlers
		
		#region IDataView Members

		public int GetNumTranslationViews()
		{
			// This marks the instance for translation checking, which Load and FormClosing then
			// skip over.
			_TransCheck = true;
			// A single translation view is reported. ShowTranslationView ignores its index and
			// just shows the form.
			return 1;
		}
		
		public void ShowTranslationView(int view)
		{
			Show();
		}
		
		public string UniqueID
		{
			get => _UniqueID;
			set => _UniqueID = value;
		}
		
		public Galmevo.EVLibrary.IEntityOwner DataOwner
		{
			get => _ViewDataOwner;
			set
			{
				// An owner that is not an SPBaseBlast becomes null. _Blast is null too unless the
				// owner is an SPBlast, and then the list holds only the no-monitor entry.
				_ViewDataOwner = value as SPBaseBlast;
				// This is held over the whole rebuild. SetupMonitorPoints clears it in its finally
				// block, so it is set again here.
				_Loading = true;
				// The order matters. The list must exist before the layout reads its checked
				// items, and the tiles must exist before the refresh indexes them.
				SetupMonitorPoints();
				SetupLayoutPanel();
				RefreshAllCharts();
				_Loading = false;
			}
		}

		public Galmevo.EVLibrary.ToolManager ToolManager
		{
			// No tool manager is used. Reads return null and writes are ignored.
			get => null;
			set { }
		}
		
		public void Update(Galmevo.EVLibrary.IInvalidationSet mask)
		{
			// Only timing changes redraw the charts. Any other invalidation leaves them as they
			// are.
			if (mask.IsInvalid(Galmevo.EVLibrary.SPInvalidationSet.INVLD_TIMING))
			{
				RefreshAllCharts();
			}
		}
		
		public void RefreshView()
		{
			RefreshAllCharts();
		}

		#endregion

		#region IFloatingWindow Members

		public string Caption
		{
			get => StrResources.stTimingOverlapOverview;
			// The getter always returns the resource string, and the setter changes only the
			// window text.
			set => Text = value;
		}

		/// <summary>
		/// No subcaption is shown.
		/// </summary>
		public string SubCaption => "";
		public Bitmap SmallImage => Resources.OR2746_Icons_16x16_Timeenvelope;
		public Bitmap LargeImage => Resources.OR2746_Icons_32x32_Timeenvelope;
		public void ForceClose()
		{
			// The flag is set before Close, so FormClosing unregisters the observer instead of
			// hiding the window.
			_ForcedClose = true;
			Close();
		}

		#endregion

		#region INotifyObserver Members

		public void Notification(NotificationMessage anObject)
		{
			if (anObject is NotifyBaselineOrMonitorChanged)
			{
				// The list is rebuilt keeping its checks, but the chart layout is not rebuilt
				// here. The existing charts are recalculated from _VisibleSettings.
				SetupMonitorPoints();
				RefreshAllCharts();
			}
			else if (anObject is RMLibraryUnitsChange)
			{
				// A units change only needs a redraw and a new caption, so the list and the tiles
				// are kept as they are.
				RefreshAllCharts();
			}
		}

		#endregion

		#region IFormTranslationCheck Members

		/// <summary>
		/// These explicit members route the translation check's calls to the form's own Hide, Close
		/// and Location.
		/// </summary>
		void IFormTranslationCheck.Hide()
		{
			this.Hide();
		}

		void IFormTranslationCheck.Close()
		{
			this.Close();
		}

		Point IFormTranslationCheck.Location
		{
			get => Location;
			set => Location = value;
		}

		#endregion

		#region Private Member Variables

		private readonly System.ComponentModel.IContainer components = null;
		private TableLayoutPanel tableLayoutPanel1;
		private PanelControl panelControl1;
		private ComboBoxEdit comboDesignState;
		private CheckEdit checkAirVelocity;
		private SpinEdit spinTimeWindow;
		private LabelControl labelControl1;
		private RadioGroup radioGroup1;
		/// <summary>
		/// Hidden template whose saved layout seeds every tile. The form's code never makes it
		/// visible.
		/// </summary>
		private ChartControl chartControl1;
		private PanelControl panelControl2;
		/// <summary>
		/// Item values are ListItemHelper&lt;SPMonitorPointClass&gt;, and the first item's payload
		/// is null.
		/// </summary>
		private CheckedListBoxControl checkedListBoxControl1;
		private SplitContainerControl splitContainerControl1;
		private GridControl gridControl1;
		private GridView gridView1;
		private SplitContainerControl splitContainerControl2;
		private GridColumn gridColumnMonitorPt;
		private GridColumn gridColumnValue;

		#endregion Private Member Variables

		#region Windows Form Designer generated code

		/// <summary>
		///		Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			// The tiles inside tableLayoutPanel1 belong to the form's control tree, so
			// base.Dispose disposes them with the form.
			base.Dispose(disposing);
		}

		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			DevExpress.XtraCharts.XYDiagram xyDiagram1 = new DevExpress.XtraCharts.XYDiagram();
			DevExpress.XtraCharts.Series series1 = new DevExpress.XtraCharts.Series();
			DevExpress.XtraCharts.PointSeriesLabel pointSeriesLabel1 = new DevExpress.XtraCharts.PointSeriesLabel();
			DevExpress.XtraCharts.AreaSeriesView areaSeriesView1 = new DevExpress.XtraCharts.AreaSeriesView();
			DevExpress.XtraCharts.PointSeriesLabel pointSeriesLabel2 = new DevExpress.XtraCharts.PointSeriesLabel();
			DevExpress.XtraCharts.AreaSeriesView areaSeriesView2 = new DevExpress.XtraCharts.AreaSeriesView();
			DevExpress.XtraCharts.ChartTitle chartTitle1 = new DevExpress.XtraCharts.ChartTitle();
			tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			panelControl1 = new DevExpress.XtraEditors.PanelControl();
			comboDesignState = new DevExpress.XtraEditors.ComboBoxEdit();
			checkAirVelocity = new DevExpress.XtraEditors.CheckEdit();
			spinTimeWindow = new DevExpress.XtraEditors.SpinEdit();
			labelControl1 = new DevExpress.XtraEditors.LabelControl();
			radioGroup1 = new DevExpress.XtraEditors.RadioGroup();
			chartControl1 = new DevExpress.XtraCharts.ChartControl();
			panelControl2 = new DevExpress.XtraEditors.PanelControl();
			splitContainerControl2 = new DevExpress.XtraEditors.SplitContainerControl();
			checkedListBoxControl1 = new DevExpress.XtraEditors.CheckedListBoxControl();
			gridControl1 = new DevExpress.XtraGrid.GridControl();
			gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			gridColumnMonitorPt = new DevExpress.XtraGrid.Columns.GridColumn();
			gridColumnValue = new DevExpress.XtraGrid.Columns.GridColumn();
			splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
			((System.ComponentModel.ISupportInitialize)(panelControl1)).BeginInit();
			panelControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(comboDesignState.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(checkAirVelocity.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(spinTimeWindow.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(radioGroup1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(chartControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(xyDiagram1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(series1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(pointSeriesLabel1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(areaSeriesView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(pointSeriesLabel2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(areaSeriesView2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(panelControl2)).BeginInit();
			panelControl2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(splitContainerControl2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(splitContainerControl2.Panel1)).BeginInit();
			splitContainerControl2.Panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(splitContainerControl2.Panel2)).BeginInit();
			splitContainerControl2.Panel2.SuspendLayout();
			splitContainerControl2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(checkedListBoxControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(gridControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(gridView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(splitContainerControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(splitContainerControl1.Panel1)).BeginInit();
			splitContainerControl1.Panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(splitContainerControl1.Panel2)).BeginInit();
			splitContainerControl1.Panel2.SuspendLayout();
			splitContainerControl1.SuspendLayout();
			SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			tableLayoutPanel1.ColumnCount = 2;
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			tableLayoutPanel1.Location = new System.Drawing.Point(0, 39);
			tableLayoutPanel1.Name = "tableLayoutPanel1";
			tableLayoutPanel1.RowCount = 2;
			tableLayoutPanel1.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			tableLayoutPanel1.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			tableLayoutPanel1.Size = new System.Drawing.Size(724, 363);
			tableLayoutPanel1.TabIndex = 0;
			// 
			// panelControl1
			// 
			panelControl1.Controls.Add(comboDesignState);
			panelControl1.Controls.Add(checkAirVelocity);
			panelControl1.Controls.Add(spinTimeWindow);
			panelControl1.Controls.Add(labelControl1);
			panelControl1.Controls.Add(radioGroup1);
			panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
			panelControl1.Location = new System.Drawing.Point(0, 0);
			panelControl1.Name = "panelControl1";
			panelControl1.Size = new System.Drawing.Size(724, 39);
			panelControl1.TabIndex = 7;
			// 
			// comboDesignState
			// 
			comboDesignState.EditValue = "Updated design";
			comboDesignState.Location = new System.Drawing.Point(393, 9);
			comboDesignState.Name = "comboDesignState";
			comboDesignState.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
			comboDesignState.Properties.Items.AddRange(new object[] { "Design", "Updated design", "Actual and design", "Actuals only" });
			comboDesignState.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			comboDesignState.Size = new System.Drawing.Size(117, 20);
			comboDesignState.TabIndex = 7;
			comboDesignState.SelectedIndexChanged += comboDesignState_SelectedIndexChanged;
			// 
			// checkAirVelocity
			// 
			checkAirVelocity.Location = new System.Drawing.Point(516, 9);
			checkAirVelocity.Name = "checkAirVelocity";
			checkAirVelocity.Properties.Caption = "Air velocity";
			checkAirVelocity.Size = new System.Drawing.Size(75, 20);
			checkAirVelocity.TabIndex = 5;
			checkAirVelocity.CheckedChanged += checkAirVelocity_CheckedChanged;
			// 
			// spinTimeWindow
			// 
			spinTimeWindow.EditValue = (decimal)8;
			spinTimeWindow.Location = new System.Drawing.Point(317, 9);
			spinTimeWindow.Name = "spinTimeWindow";
			spinTimeWindow.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
			spinTimeWindow.Properties.DisplayFormat.FormatString = "F0";
			spinTimeWindow.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			spinTimeWindow.Properties.EditFormat.FormatString = "F0";
			spinTimeWindow.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			spinTimeWindow.Properties.MaxValue = new decimal(new int[] { 1000, 0, 0, 0 });
			spinTimeWindow.Size = new System.Drawing.Size(70, 20);
			spinTimeWindow.TabIndex = 2;
			spinTimeWindow.EditValueChanged += spinTimeWindow_EditValueChanged;
			// 
			// labelControl1
			// 
			labelControl1.Location = new System.Drawing.Point(250, 12);
			labelControl1.Name = "labelControl1";
			labelControl1.Size = new System.Drawing.Size(61, 13);
			labelControl1.TabIndex = 1;
			labelControl1.Text = "Time window";
			// 
			// radioGroup1
			// 
			radioGroup1.Dock = System.Windows.Forms.DockStyle.Left;
			radioGroup1.Location = new System.Drawing.Point(2, 2);
			radioGroup1.Name = "radioGroup1";
			radioGroup1.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			radioGroup1.Properties.Appearance.Options.UseBackColor = true;
			radioGroup1.Properties.Columns = 3;
			radioGroup1.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] { new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Charges"), new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Weight"), new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "PPV") });
			radioGroup1.Size = new System.Drawing.Size(242, 35);
			radioGroup1.TabIndex = 0;
			radioGroup1.SelectedIndexChanged += radioGroup1_SelectedIndexChanged;
			// 
			// chartControl1
			// 
			chartControl1.CrosshairEnabled = DevExpress.Utils.DefaultBoolean.False;
			xyDiagram1.AxisX.VisibleInPanesSerializable = "-1";
			xyDiagram1.AxisX.WholeRange.Auto = false;
			xyDiagram1.AxisX.WholeRange.AutoSideMargins = false;
			xyDiagram1.AxisX.WholeRange.EndSideMargin = 0D;
			xyDiagram1.AxisX.WholeRange.MaxValueSerializable = "9";
			xyDiagram1.AxisX.WholeRange.MinValueSerializable = "0";
			xyDiagram1.AxisX.WholeRange.StartSideMargin = 0D;
			xyDiagram1.AxisY.Title.DXFont = new DevExpress.Drawing.DXFont("Tahoma", 10F);
			xyDiagram1.AxisY.Title.WordWrap = true;
			xyDiagram1.AxisY.VisibleInPanesSerializable = "-1";
			chartControl1.Diagram = xyDiagram1;
			chartControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			chartControl1.Legend.LegendID = -1;
			chartControl1.Legend.Name = "Default Legend";
			chartControl1.Legend.Visibility = DevExpress.Utils.DefaultBoolean.False;
			chartControl1.Location = new System.Drawing.Point(0, 0);
			chartControl1.Name = "chartControl1";
			chartControl1.OptionsPrint.SizeMode = DevExpress.XtraCharts.Printing.PrintSizeMode.Zoom;
			chartControl1.PaletteBaseColorNumber = 2;
			chartControl1.PaletteName = "Aspect";
			series1.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Numerical;
			pointSeriesLabel1.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
			series1.Label = pointSeriesLabel1;
			series1.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
			series1.Name = "Timing";
			series1.SeriesID = 0;
			series1.ShowInLegend = false;
			areaSeriesView1.MarkerVisibility = DevExpress.Utils.DefaultBoolean.False;
			series1.View = areaSeriesView1;
			chartControl1.SeriesSerializable = new DevExpress.XtraCharts.Series[] { series1 };
			pointSeriesLabel2.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
			chartControl1.SeriesTemplate.Label = pointSeriesLabel2;
			chartControl1.SeriesTemplate.View = areaSeriesView2;
			chartControl1.Size = new System.Drawing.Size(724, 402);
			chartControl1.TabIndex = 8;
			chartTitle1.DXFont = new DevExpress.Drawing.DXFont("Tahoma", 10F);
			chartTitle1.TitleID = 0;
			chartControl1.Titles.AddRange(new DevExpress.XtraCharts.ChartTitle[] { chartTitle1 });
			chartControl1.Visible = false;
			// 
			// panelControl2
			// 
			panelControl2.Controls.Add(splitContainerControl2);
			panelControl2.Dock = System.Windows.Forms.DockStyle.Fill;
			panelControl2.Location = new System.Drawing.Point(0, 0);
			panelControl2.Name = "panelControl2";
			panelControl2.Size = new System.Drawing.Size(195, 402);
			panelControl2.TabIndex = 9;
			// 
			// splitContainerControl2
			// 
			splitContainerControl2.Dock = System.Windows.Forms.DockStyle.Fill;
			splitContainerControl2.Horizontal = false;
			splitContainerControl2.Location = new System.Drawing.Point(2, 2);
			splitContainerControl2.Name = "splitContainerControl2";
			// 
			// splitContainerControl2.Panel1
			// 
			splitContainerControl2.Panel1.Controls.Add(checkedListBoxControl1);
			splitContainerControl2.Panel1.Text = "Panel1";
			// 
			// splitContainerControl2.Panel2
			// 
			splitContainerControl2.Panel2.Controls.Add(gridControl1);
			splitContainerControl2.Panel2.Text = "Panel2";
			splitContainerControl2.Size = new System.Drawing.Size(191, 398);
			splitContainerControl2.SplitterPosition = 174;
			splitContainerControl2.TabIndex = 2;
			// 
			// checkedListBoxControl1
			// 
			checkedListBoxControl1.CheckOnClick = true;
			checkedListBoxControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			checkedListBoxControl1.Location = new System.Drawing.Point(0, 0);
			checkedListBoxControl1.Name = "checkedListBoxControl1";
			checkedListBoxControl1.Size = new System.Drawing.Size(191, 174);
			checkedListBoxControl1.TabIndex = 0;
			checkedListBoxControl1.ItemCheck += checkedListBoxControl1_ItemCheck;
			// 
			// gridControl1
			// 
			gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			gridControl1.Location = new System.Drawing.Point(0, 0);
			gridControl1.MainView = gridView1;
			gridControl1.Name = "gridControl1";
			gridControl1.Size = new System.Drawing.Size(191, 214);
			gridControl1.TabIndex = 1;
			gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gridView1 });
			// 
			// gridView1
			// 
			gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { gridColumnMonitorPt, gridColumnValue });
			gridView1.GridControl = gridControl1;
			gridView1.Name = "gridView1";
			gridView1.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
			gridView1.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
			gridView1.OptionsBehavior.Editable = false;
			gridView1.OptionsBehavior.ReadOnly = true;
			gridView1.OptionsCustomization.AllowColumnMoving = false;
			gridView1.OptionsCustomization.AllowGroup = false;
			gridView1.OptionsCustomization.AllowQuickHideColumns = false;
			gridView1.OptionsCustomization.AllowSort = false;
			gridView1.OptionsFilter.AllowFilterEditor = false;
			gridView1.OptionsFilter.AllowMRUFilterList = false;
			gridView1.OptionsMenu.EnableColumnMenu = false;
			gridView1.OptionsMenu.EnableFooterMenu = false;
			gridView1.OptionsMenu.EnableGroupPanelMenu = false;
			gridView1.OptionsMenu.ShowAutoFilterRowItem = false;
			gridView1.OptionsView.ShowGroupPanel = false;
			gridView1.OptionsView.ShowIndicator = false;
			// 
			// gridColumnMonitorPt
			// 
			gridColumnMonitorPt.Caption = "Monitor";
			gridColumnMonitorPt.FieldName = "MonitorPt";
			gridColumnMonitorPt.Name = "gridColumnMonitorPt";
			gridColumnMonitorPt.OptionsColumn.AllowEdit = false;
			gridColumnMonitorPt.OptionsColumn.AllowIncrementalSearch = false;
			gridColumnMonitorPt.OptionsColumn.AllowMove = false;
			gridColumnMonitorPt.OptionsColumn.AllowShowHide = false;
			gridColumnMonitorPt.OptionsFilter.AllowAutoFilter = false;
			gridColumnMonitorPt.OptionsFilter.AllowFilter = false;
			gridColumnMonitorPt.Visible = true;
			gridColumnMonitorPt.VisibleIndex = 0;
			// 
			// gridColumnValue
			// 
			gridColumnValue.Caption = "Value";
			gridColumnValue.FieldName = "Value";
			gridColumnValue.Name = "gridColumnValue";
			gridColumnValue.OptionsColumn.AllowEdit = false;
			gridColumnValue.OptionsColumn.AllowIncrementalSearch = false;
			gridColumnValue.OptionsColumn.AllowMove = false;
			gridColumnValue.OptionsColumn.AllowShowHide = false;
			gridColumnValue.OptionsFilter.AllowAutoFilter = false;
			gridColumnValue.OptionsFilter.AllowFilter = false;
			gridColumnValue.Visible = true;
			gridColumnValue.VisibleIndex = 1;
			// 
			// splitContainerControl1
			// 
			splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			splitContainerControl1.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.Panel2;
			splitContainerControl1.Location = new System.Drawing.Point(0, 0);
			splitContainerControl1.Name = "splitContainerControl1";
			// 
			// splitContainerControl1.Panel1
			// 
			splitContainerControl1.Panel1.Controls.Add(tableLayoutPanel1);
			splitContainerControl1.Panel1.Controls.Add(panelControl1);
			splitContainerControl1.Panel1.Controls.Add(chartControl1);
			splitContainerControl1.Panel1.Text = "Panel1";
			// 
			// splitContainerControl1.Panel2
			// 
			splitContainerControl1.Panel2.Controls.Add(panelControl2);
			splitContainerControl1.Panel2.Text = "Panel2";
			splitContainerControl1.Size = new System.Drawing.Size(929, 402);
			splitContainerControl1.SplitterPosition = 195;
			splitContainerControl1.TabIndex = 11;
			// 
			// frmTimeEnvelopeOverview
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(929, 402);
			Controls.Add(splitContainerControl1);
			IconOptions.ShowIcon = false;
			Name = "frmTimeEnvelopeOverview";
			ShowInTaskbar = false;
			Text = "Time Envelope Overview";
			FormClosing += frmTimeEnvelopeOverview_FormClosing;
			Load += frmTimeEnvelopeOverview_Load;
			Shown += frmTimeEnvelopeOverview_Shown;
			((System.ComponentModel.ISupportInitialize)(panelControl1)).EndInit();
			panelControl1.ResumeLayout(false);
			panelControl1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(comboDesignState.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(checkAirVelocity.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(spinTimeWindow.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(radioGroup1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(xyDiagram1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(pointSeriesLabel1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(areaSeriesView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(series1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(pointSeriesLabel2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(areaSeriesView2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(chartControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(panelControl2)).EndInit();
			panelControl2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(splitContainerControl2.Panel1)).EndInit();
			splitContainerControl2.Panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(splitContainerControl2.Panel2)).EndInit();
			splitContainerControl2.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(splitContainerControl2)).EndInit();
			splitContainerControl2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(checkedListBoxControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(gridControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(gridView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(splitContainerControl1.Panel1)).EndInit();
			splitContainerControl1.Panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(splitContainerControl1.Panel2)).EndInit();
			splitContainerControl1.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(splitContainerControl1)).EndInit();
			splitContainerControl1.ResumeLayout(false);
			ResumeLayout(false);

		}
		#endregion
	}
}
