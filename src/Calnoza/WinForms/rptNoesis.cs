/*
 * Shows a report's data in a read-only DevExpress grid and lets the user preview it, print it or
 * export it to an Excel file. Assigning a BaseReport to Report runs SetReport: the report's
 * MakeData table becomes the grid's data source, the report calls back into this form's
 * AddGridColumn and ClearGridColumns methods to build columns, sorting, grouping and summaries,
 * and the report's name becomes the window caption. Preview and print both build a document from
 * the grid through printableComponentLink1, whose header handler draws the report name and project
 * file name and whose footer handler draws page numbers and the date. Export and printing both
 * read ProjectFileName, and the button handlers read the assigned report, so Report is expected to
 * be set before the form is used.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Data;
using System.Diagnostics;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraGrid;
using Calnoza.Utils;

namespace Calnoza.WinForms
{
    public class frmCustomReport : XtraForm
	{
		#region Declarations
        /// <summary>
        /// Copied from the report in SetReport; used for the caption, the default export file name
        /// and the printed header.
        /// </summary>
        string _ReportName;
        /// <summary>
        /// Only the file-name part of this path is used, with its extension in the printed header
        /// and without it in the export name.
        /// </summary>
        string _ProjectFilename;
        DataTable _Data;
        /// <summary>
        /// Report currently shown; preview and print read its IsLandscape on every click.
        /// </summary>
        BaseReport _Report;
		#endregion

		#region Wizard controls
		private DevExpress.XtraEditors.PanelControl panelControl1;
		private DevExpress.XtraEditors.SimpleButton btnPreview;
		private DevExpress.XtraEditors.SimpleButton btnClose;
        private DevExpress.XtraEditors.SimpleButton btnExport;
        private DevExpress.XtraEditors.SimpleButton btnPrint;
        private GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private SaveFileDialog saveFileDialog1;
        private PrintingSystem printingSystem1;
        private PrintableComponentLink printableComponentLink1;
        private System.ComponentModel.IContainer components = null;
		#endregion

		#region Constructors and Destructors

		public frmCustomReport()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		#endregion

        #region Properties

        /// <summary>
        /// Write-only and private, so only SetReport changes it; the caption is the stReport
        /// resource text, ": ", then the name.
        /// </summary>
        string ReportName
        {
            set
            {
                _ReportName = value;
                this.Text = Calnoza.WinForms.Properties.StrResources.stReport + ": " + _ReportName;
            }
        }

        public string ProjectFileName
        {
            get { return _ProjectFilename; }
            set { _ProjectFilename = value; }
        }

        /// <summary>
        /// Setting this immediately rebuilds the grid through SetReport, so assign it once the form
        /// is created.
        /// </summary>
        public BaseReport Report
        {
            set
            {
                _Report = value;
                SetReport();
            }
        }
        #endregion

        #region Public methods and functions


        /// <summary>
        /// Order is data first, then columns, then name; AddColumns gets this form so the report
        /// can call the public column methods, and the base BaseReport.MakeData returns null, which
        /// leaves the grid with no data source.
        /// </summary>
        void SetReport()
        {
            _Data = _Report.MakeData();
            gridControl1.DataSource = _Data;
            _Report.AddColumns(this);
            ReportName = _Report.ReportName;
        }

        /// <summary>
        /// Removes every column of the view, but leaves gridView1.GroupSummary untouched;
        /// ForceInitialize makes the grid initialize now rather than when it is next shown.
        /// </summary>
        public void ClearGridColumns()
        {
            gridView1.Columns.Clear();
            gridControl1.ForceInitialize();
        }

        /// <summary>
        /// ShowInGroupColumnFooter ties the item to col, so the value appears under that column in
        /// each group footer, which InitializeComponent keeps always visible.
        /// </summary>
        void AddGroupSummary(string fieldName, DevExpress.Data.SummaryItemType aType, string format, GridColumn col)
        {
            GridGroupSummaryItem item = new GridGroupSummaryItem();
            item.FieldName = fieldName;
            item.SummaryType = aType;
            item.DisplayFormat = format;
            item.ShowInGroupColumnFooter = col;
            gridView1.GroupSummary.Add(item);
        }

        /// <summary>
        /// A width of zero or less keeps the grid's default width; AddField binds the new column to
        /// fieldName in the data source.
        /// </summary>
        public GridColumn AddGridColumn(string caption, string fieldName, int width)
        {
            GridColumn col = gridView1.Columns.AddField(fieldName);
            col.Caption = caption;
            if (width > 0)
                col.Width = width;
            col.Visible = true;
            return col;
        }

        /// <summary>
        /// Options are tested in a fixed order and a column has one SummaryItem, so later matches
        /// overwrite earlier ones: with SummarySum and SummaryMax both set, only Max remains, and
        /// SortDescending wins over SortAscending. Group summaries instead accumulate;
        /// {GroupSummaryCount, GroupSummarySum} adds two items, Count first.
        /// </summary>
        public GridColumn AddGridColumn(string caption, string fieldName, int width, Set<ReportColumnOptions> options)
        {
            GridColumn col = AddGridColumn(caption, fieldName, width);
            if ( options.Contains(ReportColumnOptions.SortAscending) )
                col.SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
            if ( options.Contains(ReportColumnOptions.SortDescending) )
                col.SortOrder = DevExpress.Data.ColumnSortOrder.Descending;
            // Every column with the Group option is given group index 0.
            if ( options.Contains(ReportColumnOptions.Group) )
                col.GroupIndex = 0;
            if ( options.Contains(ReportColumnOptions.SummaryCount) )
                col.SummaryItem.SetSummary(DevExpress.Data.SummaryItemType.Count, Calnoza.WinForms.Properties.StrResources.stCount + " = {0}");
            if ( options.Contains(ReportColumnOptions.SummarySum) )
                col.SummaryItem.SetSummary(DevExpress.Data.SummaryItemType.Sum, Calnoza.WinForms.Properties.StrResources.stTotal + " = {0}");
            if ( options.Contains(ReportColumnOptions.SummaryMin) )
                col.SummaryItem.SetSummary(DevExpress.Data.SummaryItemType.Min, Calnoza.WinForms.Properties.StrResources.stMin + " = {0}");
            if ( options.Contains(ReportColumnOptions.SummaryMax) )
                col.SummaryItem.SetSummary(DevExpress.Data.SummaryItemType.Max, Calnoza.WinForms.Properties.StrResources.stMax + " = {0}");
            if ( options.Contains(ReportColumnOptions.SummaryAve) )
                col.SummaryItem.SetSummary(DevExpress.Data.SummaryItemType.Average, Calnoza.WinForms.Properties.StrResources.stAverage + " = {0}");
            if ( options.Contains(ReportColumnOptions.GroupSummaryCount) )
                AddGroupSummary(fieldName, DevExpress.Data.SummaryItemType.Count, Calnoza.WinForms.Properties.StrResources.stCount + " = {0}", col);
            if ( options.Contains(ReportColumnOptions.GroupSummarySum) )
                AddGroupSummary(fieldName, DevExpress.Data.SummaryItemType.Sum, Calnoza.WinForms.Properties.StrResources.stTotal + " = {0}", col);
            if ( options.Contains(ReportColumnOptions.GroupSummaryMin) )
                AddGroupSummary(fieldName, DevExpress.Data.SummaryItemType.Min, Calnoza.WinForms.Properties.StrResources.stMin + " = {0}", col);
            if ( options.Contains(ReportColumnOptions.GroupSummaryMax) )
                AddGroupSummary(fieldName, DevExpress.Data.SummaryItemType.Max, Calnoza.WinForms.Properties.StrResources.stMax + " = {0}", col);
            if ( options.Contains(ReportColumnOptions.GroupSummaryAve) )

                AddGroupSummary(fieldName, DevExpress.Data.SummaryItemType.Average, Calnoza.WinForms.Properties.StrResources.stAverage + " = {0}", col);
            return col;
        }

        /// <summary>
        /// Builds the column through the options overload first, then applies format; the numeric
        /// display format is set even when format is empty, in which case the unformatted summaries
        /// from that call are kept.
        /// </summary>
        public GridColumn AddGridColumn(string caption, string fieldName, int width, Set<ReportColumnOptions> options, string format)
        {
            GridColumn col = AddGridColumn(caption, fieldName, width, options);
            col.DisplayFormat.FormatType = FormatType.Numeric;
            col.DisplayFormat.FormatString = format;
            if (format != "")
            {
                // This removes only the group summaries the call above placed under this column.
                // Those of columns added earlier and the one set up in InitializeComponent stay.
                // This column's are re-added below with the format applied.
                for (int i = gridView1.GroupSummary.Count - 1; i >= 0; i--)
                    if (gridView1.GroupSummary[i].ShowInGroupColumnFooter == col)
                        gridView1.GroupSummary.RemoveAt(i);
                // These calls overwrite the column summary set by the options overload, putting
                // format inside the placeholder: with format "N2" the sum text becomes stTotal + "
                // = {0:N2}".
                if ( options.Contains(ReportColumnOptions.SummaryCount) )
                    col.SummaryItem.SetSummary(DevExpress.Data.SummaryItemType.Count, Calnoza.WinForms.Properties.StrResources.stCount + " = {0:" + format + "}");
                if ( options.Contains(ReportColumnOptions.SummarySum) )
                    col.SummaryItem.SetSummary(DevExpress.Data.SummaryItemType.Sum, Calnoza.WinForms.Properties.StrResources.stTotal + " = {0:" + format + "}");
                if ( options.Contains(ReportColumnOptions.SummaryMin) )
                    col.SummaryItem.SetSummary(DevExpress.Data.SummaryItemType.Min, Calnoza.WinForms.Properties.StrResources.stMin + " = {0:" + format + "}");
                if ( options.Contains(ReportColumnOptions.SummaryMax) )
                    col.SummaryItem.SetSummary(DevExpress.Data.SummaryItemType.Max, Calnoza.WinForms.Properties.StrResources.stMax + " = {0:" + format + "}");
                if ( options.Contains(ReportColumnOptions.SummaryAve) )
                    col.SummaryItem.SetSummary(DevExpress.Data.SummaryItemType.Average, Calnoza.WinForms.Properties.StrResources.stAverage + " = {0:" + format + "}");
                // Re-adds the group summaries removed above, now with the same formatted
                // placeholder.
                if ( options.Contains(ReportColumnOptions.GroupSummaryCount) )
                    AddGroupSummary(fieldName, DevExpress.Data.SummaryItemType.Count, Calnoza.WinForms.Properties.StrResources.stCount + " = {0:" + format + "}", col);
                if ( options.Contains(ReportColumnOptions.GroupSummarySum) )
                    AddGroupSummary(fieldName, DevExpress.Data.SummaryItemType.Sum, Calnoza.WinForms.Properties.StrResources.stTotal + " = {0:" + format + "}", col);
                if ( options.Contains(ReportColumnOptions.GroupSummaryMin) )
                    AddGroupSummary(fieldName, DevExpress.Data.SummaryItemType.Min, Calnoza.WinForms.Properties.StrResources.stMin + " = {0:" + format + "}", col);
                if ( options.Contains(ReportColumnOptions.GroupSummaryMax) )
                    AddGroupSummary(fieldName, DevExpress.Data.SummaryItemType.Max, Calnoza.WinForms.Properties.StrResources.stMax + " = {0:" + format + "}", col);
                if ( options.Contains(ReportColumnOptions.GroupSummaryAve) )
                    AddGroupSummary(fieldName, DevExpress.Data.SummaryItemType.Average, Calnoza.WinForms.Properties.StrResources.stAverage + " = {0:" + format + "}", col);
            }
            return col;
        }
        #endregion

        #region Button Events

        /// <summary>
        /// Default name joins the project file name without extension and the report name: project
        /// "Plant.prj" and report "Costs" give "Plant_Costs.xls".
        /// </summary>
        void ExportToXLS()
        {
            saveFileDialog1.FileName = String.Format("{0}_{1}.xls", Path.GetFileNameWithoutExtension(_ProjectFilename), _ReportName);
            // Parent is passed as the dialog owner; cancelling the dialog skips both the export
            // and the opening step.
            if (saveFileDialog1.ShowDialog(Parent) == DialogResult.OK)
            {
                gridView1.ExportToXls(saveFileDialog1.FileName);
                // Lets pending messages run, such as repainting the area behind the closed dialog,
                // before the external program starts.
                Application.DoEvents();
                // Only opening the file is guarded; an exception from ExportToXls itself is not
                // caught here.
                try
                {
                    // Starting a Process with the .xls path as FileName asks the system to open it
                    // with its associated program; any failure is reported with the stFailToOpen
                    // text and the exception message.
                    Process process = new Process();
                    process.StartInfo.FileName = saveFileDialog1.FileName;
                    process.Start();
                }
                catch (Exception err)
                {
                    MessageBoxEnh.Show(Calnoza.WinForms.Properties.StrResources.stFailToOpen + ": " + err.Message);
                }
            }
        }

        private void btnExport_Click(object sender, System.EventArgs e)
        {
            ExportToXLS();
        }

        private void btnPreview_Click(object sender, System.EventArgs e)
        {
            // Orientation is taken from the report and the document is rebuilt on each click, so
            // the preview reflects the grid's current sorting, grouping and summaries.
            printableComponentLink1.Landscape =  _Report.IsLandscape;
            printableComponentLink1.CreateDocument();
            printableComponentLink1.ShowPreview();
        }

        private void btnPrint_Click(object sender, System.EventArgs e)
        {
            printableComponentLink1.Landscape = _Report.IsLandscape;
            printableComponentLink1.CreateDocument();
            // Same rebuild as preview, then PrintDlg shows the print dialog instead of the preview
            // window.
            printableComponentLink1.PrintDlg();
        }

        /// <summary>
        /// Builds a two-row table centred in the page header: the report name in 12-point bold
        /// Tahoma above the project file name in 10-point Tahoma.
        /// </summary>
        private void printableComponentLink1_CreateMarginalHeaderArea(object sender, CreateAreaEventArgs e)
        {
            e.Graph.BackColor = Color.Transparent;
            PageTableBrick table = new PageTableBrick();
            e.Graph.Font = new Font("Tahoma", 12, FontStyle.Bold);
            // Only the measured height is used; each brick starts with zero width and AutoWidth
            // sizes it to its text.
            SizeF size = e.Graph.MeasureString(_ReportName);
            PageInfoBrick brick = new PageInfoBrick();
            brick.Format = _ReportName;
            brick.Rect = new RectangleF(0, 0, 0, size.Height);
            brick.Alignment = BrickAlignment.Center;
            brick.AutoWidth = true;
            brick.Sides = BorderSide.None;
            table.Rows.AddRow().Bricks.Add(brick);

            e.Graph.Font = new Font("Tahoma", 10, FontStyle.Regular);
            size = e.Graph.MeasureString(Path.GetFileName(_ProjectFilename));
            brick = new PageInfoBrick();
            brick.Format = Path.GetFileName(_ProjectFilename);
            brick.Rect = new RectangleF(0, 0, 0, size.Height);
            brick.Alignment = BrickAlignment.Center;
            brick.AutoWidth = true;
            brick.Sides = BorderSide.None;
            table.Rows.AddRow().Bricks.Add(brick);
            // UpdateSize recomputes the table size from its rows before it is centred and drawn.
            table.UpdateSize();
            table.Alignment = BrickAlignment.Center;
            e.Graph.DrawBrick(table);
        }

        /// <summary>
        /// Draws the page number against the total page count, using the stPage1ofN format, at the
        /// far side of the footer, and the print date and time at the near side, both one
        /// font-height tall.
        /// </summary>
        private void printableComponentLink1_CreateMarginalFooterArea(object sender, CreateAreaEventArgs e)
        {
            e.Graph.Font = new Font("Tahoma", 10, FontStyle.Regular);
            string left = Calnoza.WinForms.Properties.StrResources.stPage1ofN;
            e.Graph.BackColor = Color.Transparent;
            RectangleF rec = new RectangleF(0, 0, 0, e.Graph.Font.Height);
            PageInfoBrick brick1 = e.Graph.DrawPageInfo(PageInfo.NumberOfTotal,
                                                        left,
                                                         Color.Black,
                                                         rec,
                                                         BorderSide.None);

            brick1.Alignment = BrickAlignment.Far;
            brick1.AutoWidth = true;
            PageInfoBrick brick2 = e.Graph.DrawPageInfo(PageInfo.DateTime,
                                                         "",
                                                         Color.Black,
                                                         rec,
                                                         BorderSide.None);
            brick2.Alignment = BrickAlignment.Near;
            brick2.AutoWidth = true;
        }
        #endregion

        #region XtraForm Events

        // handle Shown event
        private void frmCustomReport_Shown(object sender, EventArgs e)
        {
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			// Disposes the components container, which owns the printing system and the printable
			// link created in InitializeComponent.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCustomReport));
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.btnPreview = new DevExpress.XtraEditors.SimpleButton();
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.btnExport = new DevExpress.XtraEditors.SimpleButton();
            this.btnPrint = new DevExpress.XtraEditors.SimpleButton();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.printingSystem1 = new DevExpress.XtraPrinting.PrintingSystem(this.components);
            this.printableComponentLink1 = new DevExpress.XtraPrinting.PrintableComponentLink(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.printingSystem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.printableComponentLink1.ImageCollection)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.btnPreview);
            this.panelControl1.Controls.Add(this.btnClose);
            this.panelControl1.Controls.Add(this.btnExport);
            this.panelControl1.Controls.Add(this.btnPrint);
            resources.ApplyResources(this.panelControl1, "panelControl1");
            this.panelControl1.Name = "panelControl1";
            // 
            // btnPreview
            // 
            resources.ApplyResources(this.btnPreview, "btnPreview");
            this.btnPreview.Name = "btnPreview";
            this.btnPreview.Click += new System.EventHandler(this.btnPreview_Click);
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Name = "btnClose";
            // 
            // btnExport
            // 
            resources.ApplyResources(this.btnExport, "btnExport");
            this.btnExport.Name = "btnExport";
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnPrint
            // 
            resources.ApplyResources(this.btnPrint, "btnPrint");
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // gridControl1
            // 
            resources.ApplyResources(this.gridControl1, "gridControl1");
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.OptionsView.GroupFooterShowMode = DevExpress.XtraGrid.Views.Grid.GroupFooterShowMode.VisibleAlways;
            this.gridView1.GroupSummary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridGroupSummaryItem((DevExpress.Data.SummaryItemType)(resources.GetObject("gridView1.GroupSummary")), resources.GetString("gridView1.GroupSummary1"), null, resources.GetString("gridView1.GroupSummary2"))});
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.Editable = false;
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "xls";
            resources.ApplyResources(this.saveFileDialog1, "saveFileDialog1");
            // 
            // printingSystem1
            // 
            this.printingSystem1.Links.AddRange(new object[] {
            this.printableComponentLink1});
            // 
            // printableComponentLink1
            // 
            this.printableComponentLink1.Component = this.gridControl1;
            this.printableComponentLink1.ImageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("printableComponentLink1.ImageCollection.ImageStream")));
            this.printableComponentLink1.PaperKind = DevExpress.Drawing.Printing.DXPaperKind.A4;
            this.printableComponentLink1.PrintingSystem = this.printingSystem1;
            this.printableComponentLink1.PrintingSystemBase = this.printingSystem1;
            this.printableComponentLink1.CreateMarginalFooterArea += new DevExpress.XtraPrinting.CreateAreaEventHandler(this.printableComponentLink1_CreateMarginalFooterArea);
            this.printableComponentLink1.CreateMarginalHeaderArea += new DevExpress.XtraPrinting.CreateAreaEventHandler(this.printableComponentLink1_CreateMarginalHeaderArea);
            // 
            // frmCustomReport
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.Controls.Add(this.gridControl1);
            this.Controls.Add(this.panelControl1);
            this.Name = "frmCustomReport";
            this.ShowInTaskbar = false;
            this.Shown += new System.EventHandler(this.frmCustomReport_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.printingSystem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.printableComponentLink1.ImageCollection)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

		#endregion
	}
    #region BaseReportclass

	/// <summary>
	/// Base for the reports this form displays; a subclass sets _ReportName and _IsLandscape and
	/// overrides MakeData and AddColumns.
	/// </summary>
	public class BaseReport
	{
		public BaseReport()
		{
		}
		protected string _ReportName;
		protected bool _IsLandscape = false;
		public string ReportName
		{
			get
			{
				return _ReportName;
			}
		}

        public bool IsLandscape
        {
            set { _IsLandscape = value; }
            get { return _IsLandscape; }
        }

        /// <summary>
        /// Default supplies no data, so the grid gets a null data source unless a subclass
        /// overrides it.
        /// </summary>
        public virtual DataTable MakeData()
		{
			return null;
		}

        /// <summary>
        /// Default adds no columns; overrides receive the form and call its AddGridColumn overloads
        /// to describe each column.
        /// </summary>
        public virtual void AddColumns(frmCustomReport dlg)
		{
		}
    }
    #endregion

}
