/*
 * Shows a report's DataTable in a read-only grid and lets the user preview, print or export it.
 * Assigning Report runs SetReport. SetReport binds the report's MakeData table to the grid, then
 * lets the report's AddColumns call back into the AddGridColumn overloads to build columns,
 * sorting, grouping and summaries. Preview and print render the grid through the printable link.
 * Its header handler prints the report name over the project file name, and its footer handler
 * prints page numbers and the date. Export writes the grid to an xls file named after the project
 * file and report, then tries to open that file.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Calnoza.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.Data;
using DevExpress.XtraPrinting;
using System.IO;

namespace Calnoza.WinForms
{
    public partial class frmCustomReport : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Set only through the ReportName setter. It is read by the export file name and the
        /// printed header.
        /// </summary>
        string _ReportName;
        private string _ProjectFilename;
        DataTable _Data;
        /// <summary>
        /// Null until Report is assigned. The preview and print handlers read IsLandscape from it,
        /// so they need a report set first.
        /// </summary>
        BaseReport _Report;

        public frmCustomReport()
        {
            InitializeComponent();
        }
        string ReportName
        {
            // Also retitles the window as the stReport text, a colon and the name.
            set { _ReportName = value; this.Text = Properties.StrResources.stReport + ": " + _ReportName; }
        }
        public string ProjectFileName
        {
            get { return _ProjectFilename; }
            set { _ProjectFilename = value; }
        }
        public BaseReport Report
        {
            // Each assignment rebuilds the data and columns at once. SetReport does not clear
            // existing columns; ClearGridColumns does that.
            set { _Report = value; SetReport(); }
        }
        /// <summary>
        /// The table is bound before AddColumns runs, so columns are added against the new data.
        /// ReportName is read last, so a report can still set its name inside AddColumns.
        /// </summary>
        private void SetReport()
        {
            _Data = _Report.MakeData();
            gridControl1.DataSource = _Data;
            _Report.AddColumns(this);
            ReportName = _Report.ReportName;
        }
        /// <summary>
        /// Removes every column of the view, then makes the grid control finish initializing before
        /// new columns are added.
        /// </summary>
        public void ClearGridColumns()
        {
            gridView1.Columns.Clear();
            gridControl1.ForceInitialize();
        }
        /// <summary>
        /// Group summaries are separate items, so several can show in one column's group footer,
        /// which the designer keeps always visible.
        /// </summary>
        void AddGroupSummary(string fieldName, SummaryItemType aType, string format, GridColumn col)
        {
            GridGroupSummaryItem item;
            item = new GridGroupSummaryItem();
            item.FieldName = fieldName;
            item.SummaryType = aType;
            item.DisplayFormat = format;
            item.ShowInGroupColumnFooter = col;
            gridView1.GroupSummary.Add(item);
        }
        /// <summary>
        /// A width of zero or less keeps the grid's default width.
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
        /// SortDescending is checked after SortAscending, so it wins when both are given.
        /// SetSummary replaces the column's single footer summary, so only the last requested total
        /// shows. For example, SummarySum plus SummaryAve shows the average. Each GroupSummary
        /// option adds its own item, so these can all coexist.
        /// </summary>
        public GridColumn AddGridColumn(string caption, string fieldName, int width, Set<ReportColumnOptions> options)
        {
            GridColumn grd = AddGridColumn(caption, fieldName, width);
            if (options.Contains(ReportColumnOptions.SortAscending))
                grd.SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
            if (options.Contains (ReportColumnOptions.SortDescending))
                grd.SortOrder = DevExpress.Data.ColumnSortOrder.Descending;
            if (options.Contains(ReportColumnOptions.Group))
                grd.GroupIndex = 0;
            if (options.Contains(ReportColumnOptions.SummaryCount))
                grd.SummaryItem.SetSummary(SummaryItemType.Count, Properties.StrResources.stCount + " = {0}");
            if (options.Contains(ReportColumnOptions.SummarySum))
                grd.SummaryItem.SetSummary(SummaryItemType.Sum, Properties.StrResources.stTotal + " = {0}");
            if (options.Contains(ReportColumnOptions.SummaryMin))
                grd.SummaryItem.SetSummary(SummaryItemType.Min, Properties.StrResources.stMin + " = {0}");
            if (options.Contains(ReportColumnOptions.SummaryMax))
                grd.SummaryItem.SetSummary(SummaryItemType.Max, Properties.StrResources.stMax + " = {0}");
            if (options.Contains(ReportColumnOptions.SummaryAve))
                grd.SummaryItem.SetSummary(SummaryItemType.Average, Properties.StrResources.stAverage + " = {0}");
            if (options.Contains(ReportColumnOptions.GroupSummaryCount))
                AddGroupSummary(fieldName, SummaryItemType.Count, Properties.StrResources.stCount + " = {0}", grd);
            if (options.Contains(ReportColumnOptions.GroupSummarySum))
                AddGroupSummary(fieldName, SummaryItemType.Sum, Properties.StrResources.stTotal + " = {0}", grd);
            if (options.Contains(ReportColumnOptions.GroupSummaryMin))
                AddGroupSummary(fieldName, SummaryItemType.Min, Properties.StrResources.stMin + " = {0}", grd);
            if (options.Contains(ReportColumnOptions.GroupSummaryMax))
                AddGroupSummary(fieldName, SummaryItemType.Max, Properties.StrResources.stMax + " = {0}", grd);
            if (options.Contains(ReportColumnOptions.GroupSummaryAve))
                AddGroupSummary(fieldName, SummaryItemType.Average, Properties.StrResources.stAverage + " = {0}", grd);
            
                return grd;
        }
        /// <summary>
        /// The numeric format type is set even when format is empty. In that case the unformatted
        /// summaries from the four-argument call are kept.
        /// </summary>
        public GridColumn AddGridColumn(string caption, string fieldName, int width, Set<ReportColumnOptions> options, string format)
        {
            GridColumn grd = AddGridColumn(caption, fieldName, width, options);
            grd.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            grd.DisplayFormat.FormatString = format;
            // Summaries are rebuilt with the format inside the placeholder, e.g. format "n2" gives
            // "{0:n2}". The removal loop below runs backwards so RemoveAt does not shift items not
            // yet checked.
            if (format != "")
            {
                // Removes this column's group summaries before re-adding them with the format.
                for (int i = gridView1.GroupSummary.Count - 1; i >= 0; i--)
                    if (((GridGroupSummaryItem)gridView1.GroupSummary[i]).ShowInGroupColumnFooter == grd)
                        gridView1.GroupSummary.RemoveAt(i);
                // Overwrites the unformatted footer summary the four-argument overload just set.
                if (options.Contains(ReportColumnOptions.SummaryCount))
                    grd.SummaryItem.SetSummary(SummaryItemType.Count, Properties.StrResources.stCount + " = {0:" + format + "}");
                if (options.Contains(ReportColumnOptions.SummarySum))
                    grd.SummaryItem.SetSummary(SummaryItemType.Sum, Properties.StrResources.stTotal + " = {0:" + format + "}");
                if (options.Contains(ReportColumnOptions.SummaryMin))
                    grd.SummaryItem.SetSummary(SummaryItemType.Min, Properties.StrResources.stMin + " = {0:" + format + "}");
                if (options.Contains(ReportColumnOptions.SummaryMax))
                    grd.SummaryItem.SetSummary(SummaryItemType.Max, Properties.StrResources.stMax + " = {0:" + format + "}");
                if (options.Contains(ReportColumnOptions.SummaryAve))
                    grd.SummaryItem.SetSummary(SummaryItemType.Average, Properties.StrResources.stAverage + " = {0:" + format + "}");
                if (options.Contains(ReportColumnOptions.GroupSummaryCount))
                    AddGroupSummary(fieldName, SummaryItemType.Count, Properties.StrResources.stCount + " = {0:" + format + "}", grd);
                if (options.Contains(ReportColumnOptions.GroupSummarySum))
                    AddGroupSummary(fieldName, SummaryItemType.Sum, Properties.StrResources.stTotal + " = {0:" + format + "}", grd);
                if (options.Contains(ReportColumnOptions.GroupSummaryMin))
                    AddGroupSummary(fieldName, SummaryItemType.Min, Properties.StrResources.stMin + " = {0:" + format + "}", grd);
                if (options.Contains(ReportColumnOptions.GroupSummaryMax))
                    AddGroupSummary(fieldName, SummaryItemType.Max, Properties.StrResources.stMax + " = {0:" + format + "}", grd);
                if (options.Contains(ReportColumnOptions.GroupSummaryAve))
                    AddGroupSummary(fieldName, SummaryItemType.Average, Properties.StrResources.stAverage + " = {0:" + format + "}", grd);
            }
            return grd;
        }

        /// <summary>
        /// Project file "C:\p\Plant.prj" with report "Loads" gives a suggested name of
        /// "Plant_Loads.xls". Nothing is written if the dialog is cancelled.
        /// </summary>
        private void ExportToXLS()
        {
            saveFileDialog1.FileName = string.Format("{0}_{1}.xls", Path.GetFileNameWithoutExtension(_ProjectFilename), _ReportName);
            if (saveFileDialog1.ShowDialog(this.Parent) == DialogResult.OK)
            {
                gridView1.ExportToXls(saveFileDialog1.FileName);
                // Lets pending window messages run after the dialog closes and the export
                // finishes, before the new process starts.
                Application.DoEvents();
                // Starts a process on the exported file's name. Any failure is reported in a
                // message box with the exception text, not thrown.
                try
                {
                    System.Diagnostics.Process pr = new System.Diagnostics.Process();
                    pr.StartInfo.FileName = saveFileDialog1.FileName;
                    pr.Start();
                }
                catch (Exception ex)
                {
                    MessageBoxEnh.Show(Properties.StrResources.stFailToOpen + ": " + ex.Message);
                }
            }
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            ExportToXLS();
        }

        private void btnPreview_Click(object sender, EventArgs e)
        {
            // Orientation is read from the report on every click, so a change to IsLandscape
            // applies to the next document.
            printableComponentLink1.Landscape = _Report.IsLandscape;
            // Rebuilds the pages from the grid's current state. The header and footer handlers run
            // during this call.
            printableComponentLink1.CreateDocument();
            printableComponentLink1.ShowPreview();
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            // Same document build as preview, but it ends in the print dialog.
            printableComponentLink1.Landscape = _Report.IsLandscape;
            printableComponentLink1.CreateDocument();
            printableComponentLink1.PrintDlg();
        }

        /// <summary>
        /// Builds a two-row centered table: the report name in 12 pt bold over the project file
        /// name in 10 pt.
        /// </summary>
        private void printableComponentLink1_CreateMarginalHeaderArea(object sender, CreateAreaEventArgs e)
        {
            e.Graph.BackColor = Color.Transparent;
            PageTableBrick table;
            table = new PageTableBrick();
            e.Graph.Font = new Font("Tahoma", 12, FontStyle.Bold);
            // Each brick's height comes from measuring its text in the font then current on
            // e.Graph, so the font must be set before measuring.
            SizeF sz = e.Graph.MeasureString(_ReportName);

            PageInfoBrick pib = new PageInfoBrick();
            pib.Format = _ReportName;
            // Width 0 with AutoWidth lets the brick size itself to its text.
            pib.Rect = new RectangleF(0, 0, 0, sz.Height);
            pib.Alignment = DevExpress.XtraPrinting.BrickAlignment.Center;
            pib.AutoWidth = true;
            pib.Sides = BorderSide.None;
            table.Rows.AddRow().Bricks.Add(pib);

            e.Graph.Font = new Font("Tahoma", 10, FontStyle.Regular);
            sz = e.Graph.MeasureString(Path.GetFileName(_ProjectFilename));

            pib = new PageInfoBrick();
            pib.Format = Path.GetFileName(_ProjectFilename);
            pib.Rect = new RectangleF(0, 0, 0, sz.Height);
            pib.Alignment = DevExpress.XtraPrinting.BrickAlignment.Center;
            pib.AutoWidth = true;
            pib.Sides = BorderSide.None;
            table.Rows.AddRow().Bricks.Add(pib);

            // The table is sized from its rows before it is centered and drawn.
            table.UpdateSize();

            table.Alignment = BrickAlignment.Center;
            e.Graph.DrawBrick(table);
        }

        /// <summary>
        /// Puts a page counter at the right edge and the date and time at the left, both 10 pt on
        /// one line.
        /// </summary>
        private void printableComponentLink1_CreateMarginalFooterArea(object sender, CreateAreaEventArgs e)
        {
            e.Graph.Font = new Font("Tahoma", 10, FontStyle.Regular);
            PageInfoBrick pib;

            // Format text for the page counter. PageInfo.NumberOfTotal fills in the current page
            // and the page count.
            string s = Properties.StrResources.stPage1ofN;
            e.Graph.BackColor = Color.Transparent;
            // Zero width plus AutoWidth lets each brick fit its text. The height is one line of
            // the footer font.
            RectangleF rec = new RectangleF(0, 0, 0, e.Graph.Font.Height);


            pib = e.Graph.DrawPageInfo(PageInfo.NumberOfTotal, s, Color.Black, rec, BorderSide.None);
            pib.Alignment = DevExpress.XtraPrinting.BrickAlignment.Far;
            pib.AutoWidth = true;

            // An empty format leaves the date and time in the printing system's default form.
            pib = e.Graph.DrawPageInfo(PageInfo.DateTime, "", Color.Black, rec, BorderSide.None);
            pib.Alignment = DevExpress.XtraPrinting.BrickAlignment.Near;
            pib.AutoWidth = true;
        }

        private void frmCustomReport_Shown(object sender, EventArgs e)
        {
        }


    }
}
