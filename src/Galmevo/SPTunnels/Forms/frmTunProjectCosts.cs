/*
 * Shows a cost breakdown for the consumption of the owning blast in a grouped, read-only grid,
 * with toolbar editors for percent advance, total project length and rounds per day. UpdateCosts
 * clears the shared _DataTable and passes each consumption item to AddRow(ConsumptionItem). That
 * method formats three display cells and a cost for initiation, explosive or drill resources,
 * files the row under one of the first three groups and adds the cost to a running total.
 * UpdateCosts then appends summary rows to the fourth group, built from those totals, the
 * per-round advance, rounds per day and project length, and calls RefreshGrid, which rebuilds grid
 * columns to match the table's fixed column order. Recalculation is triggered by quantity
 * invalidations, preference notifications and edits in the three spin editors, which write back to
 * the blast and mark it modified. Closing by the user only hides the window, and the grid can be
 * copied as tab-separated text or printed with a report footer.
 */
namespace Galmevo.SPTunnels.Forms
{
    using System;
    using System.Data;
    using System.Windows.Forms;
    using Calnoza.WinForms;
    using Calnoza.Utils;
    using QuateLio;
    using SPCommon;
    using Newtonsoft.Json;
    using DevExpress.XtraPrinting;
    using Galmevo.RMLibrary;
    using Galmevo.EVLibrary;
    using System.Collections.Generic;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraGrid.Views.Base;

    /// <summary>
    /// One instance keeps one backing table, the group positions and three running totals, all
    /// rebuilt by UpdateCosts for whichever blast is set as owner.
    /// </summary>
    public class frmTunProjectCosts : DevExpress.XtraEditors.XtraForm, IFloatingWindow, IDataView, INotifyObserver, IFormTranslationCheck
    {
        /// <summary>
        /// Identifier reported through UniqueID and replaceable through its setter.
        /// </summary>
        private string _UniqueID = "PROJECT_COSTS";
        /// <summary>
        /// Owning blast, set through ViewDataOwner or DataOwner. Load, UpdateCosts and the spin
        /// edit handlers read it without a null check, so it must be set before the form is shown.
        /// </summary>
        private SPCommon.SPBaseBlast _ViewDataOwner = null;
        /// <summary>
        /// Null when the owner is not an SPTBlast, and the cost calculations read tunnel-specific
        /// values through it.
        /// </summary>
        private SPTBlast _Blast => _ViewDataOwner as SPTBlast;
        /// <summary>
        /// Set only by ForceClose, so that FormClosing lets the close go ahead and unregisters the
        /// observer.
        /// </summary>
        private bool _ForcedClose = false;
        /// <summary>
        /// Set by GetNumTranslationViews; once true, Load and FormClosing return at once.
        /// </summary>
        private bool _TransCheck = false;

        /// <summary>
        /// The same table instance stays bound as the grid's DataSource; its columns and rows are
        /// recreated by SetupDataTable on each UpdateCosts.
        /// </summary>
        private DataTable _DataTable = new DataTable();
        /// <summary>
        /// Maps each group caption to its display position 0 to 3. It is filled once in Load and
        /// read by the custom group sort.
        /// </summary>
        private Dictionary<string, int> _GroupHeaders = new Dictionary<string, int>();

        // Preferences manager
        private UserInterfacePrefsMgr _UIPrefs;

        /// <summary>
        /// Running totals by resource kind. AddRow(ConsumptionItem) adds each cost to one of them,
        /// and UpdateCosts reads them for the summary rows.
        /// </summary>
        double totalISCost = 0;
        double totalExplCost = 0;
        double totalDrillCost = 0;

        public frmTunProjectCosts()
        {
            InitializeComponent();
            // The preferences manager is tied to this form; Load asks it to remember position and
            // size, and FormClosing saves them.
            _UIPrefs = new UserInterfacePrefsMgr(this);
        }

        #region IDataView Members
        /// <summary>
        /// The form is its own data viewer.
        /// </summary>
        public IDataView DataViewer { get { return this; } }

        public SPBaseBlast ViewDataOwner
        {
            get { return _ViewDataOwner; }
            set { _ViewDataOwner = value; }
        }
        #endregion

        #region DevForm overrides
        /// <summary>
        /// During a translation check, saving preferences and the hide logic are skipped. A user
        /// close only hides the window and keeps it registered for notifications. Only ForceClose,
        /// or another close reason, unregisters it.
        /// </summary>
        private void frmQuantitiesCalculation_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_TransCheck) return;
            _UIPrefs.Save();

            if ((e.CloseReason == CloseReason.UserClosing) && (!_ForcedClose))
            {
                e.Cancel = true;
                Hide();
                // Focus returns to the owning window once this one is hidden.
                Owner.Focus();
            }
            else
                NotificationMgr.UnRegisterObserver(this);
        }

        /// <summary>
        /// Runs when the form is first shown and sets preferences, registration, unit captions,
        /// editor values, group order and grid binding in that order.
        /// </summary>
        private void frmQuantitiesCalculation_Load(object sender, EventArgs e)
        {
            // GetNumTranslationViews sets _TransCheck, so a form shown for translation skips all
            // blast data setup.
            if (_TransCheck) return;

            // Restores the saved window position and size.
            _UIPrefs.RememberForm(UIPrefsFormResize.PositionAndSize);

            // Registration lets Notification receive preference updates; FormClosing unregisters
            // on a forced or non-user close.
            NotificationMgr.RegisterObserver(this);
            Text = Caption;

            // Sets the total-length editor and caption for the current units before the other
            // editors are filled.
            SetForUnits();

            // These reads go through _Blast, so the owner must be an SPTBlast here.
            mnuPercentAdvance.EditValue = _Blast.PercentAdvance;
            mnuRoundsPerDay.EditValue = _Blast.RoundsPerDay;

            // The group order must be registered before the grid is bound, because sorting looks
            // up each row's group here. Add throws if the same caption is added twice.
            _GroupHeaders.Add(Properties.strResources.stCostGroup1, 0);
            _GroupHeaders.Add(Properties.strResources.stCostGroup2, 1);
            _GroupHeaders.Add(Properties.strResources.stCostGroup3, 2);
            _GroupHeaders.Add(Properties.strResources.stCostGroup4, 3);

            // The grid is built here, but rows are only added by UpdateCosts, which runs on
            // quantity invalidation or an edit.
            gridIndicators.DataSource = _DataTable;
            // The table has no columns until the first UpdateCosts call runs SetupDataTable.
            RefreshGrid();
        }
        #endregion

        #region Form Event handlers
        /// <summary>
        /// Copies the grid rows as tab-separated text.
        /// </summary>
        private void mnuMainCopy_ItemClick_1(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            CopyToClipboard();
        }

        /// <summary>
        /// The link's component is the grid, so the preview shows the grid as currently sorted and
        /// grouped; the footer comes from printableComponentLink1_CreateReportFooterArea.
        /// </summary>
        private void mnuMainPrint_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            printableComponentLink1.CreateDocument();
            printableComponentLink1.ShowPreview();
        }
        #endregion

        private void UpdateEnableState()
        {

        }

        /// <summary>
        /// Builds seven columns whose field names must match SetupDataTable: hidden Group (grouped,
        /// custom sorted), Name, hidden Sort, Data0 to Data2, and Cost.
        /// </summary>
        private void SetupGrid()
        {
            gridViewIndicators.BeginUpdate();
            // Columns are rebuilt from scratch on every refresh, so any settings made in the
            // designer for grid columns are replaced.
            gridViewIndicators.Columns.Clear();

            //Add group column
            GridColumn colGroup = new GridColumn();
            colGroup.Caption = "Group";
            colGroup.FieldName = "Group";
            colGroup.Visible = false;
            // Custom sort mode sends group comparisons to gridViewQuantities_CustomColumnSort, and
            // GroupIndex 0 turns each group value into a group row.
            colGroup.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
            colGroup.SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
            colGroup.GroupIndex = 0;
            gridViewIndicators.Columns.Add(colGroup);

            //Add "Name" column
            GridColumn colName = new GridColumn();
            colName.Caption = "Name";
            colName.FieldName = "Name";
            // The memo editor, together with the view's RowAutoHeight, lets two-line cell text
            // show in full.
            colName.ColumnEdit = repositoryItemMemoEdit1;
            colName.AppearanceCell.Options.UseTextOptions = true;
            colName.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            colName.Visible = true;
            colName.VisibleIndex = 0;
            colName.Width = 200;
            gridViewIndicators.Columns.Add(colName);

            // Sort is hidden and not grouped; it is only used as the second sort key added after
            // EndUpdate.
            GridColumn colSort = new GridColumn();
            colSort.Caption = "Sort";
            colSort.FieldName = "Sort";
            colSort.Visible = false;
            colSort.SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
            gridViewIndicators.Columns.Add(colSort);

            int i;
            for (i = 0; i < 3; ++i)
            {
                GridColumn col = new GridColumn();
                col.ColumnEdit = repositoryItemMemoEdit1;
                col.AppearanceCell.Options.UseTextOptions = true;
                col.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                col.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
                // The Group, Name and Sort columns are added before this loop, so Count - 3 runs
                // 0, 1, 2. This yields Data0, Data1 and Data2, matching the table fields.
                col.Caption = "Data" + (gridViewIndicators.Columns.Count - 3).ToString();
                col.FieldName = "Data" + (gridViewIndicators.Columns.Count - 3).ToString();
                col.Visible = true;
                // Count - 1 rises with each added column, so the visible order is Name, Data0,
                // Data1, Data2 and then Cost.
                col.VisibleIndex = gridViewIndicators.Columns.Count - 1;
                col.Width = 100;
                gridViewIndicators.Columns.Add(col);
            }

            GridColumn colCost = new GridColumn();
            colCost.Caption = "Cost";
            colCost.FieldName = "Cost";
            colCost.AppearanceCell.Options.UseTextOptions = true;
            colCost.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            colCost.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            colCost.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            // Costs and rates show two decimals, for example 277.777 shows as 277.78.
            colCost.DisplayFormat.FormatString = "f2";
            colCost.Visible = true;
            colCost.VisibleIndex = gridViewIndicators.Columns.Count - 1;
            colCost.Width = 100;
            gridViewIndicators.Columns.Add(colCost);

            gridViewIndicators.EndUpdate();

            // Columns[0] is Group and Columns[2] is Sort, so the column order above must stay the
            // same. Sort carries the delay for initiation rows, the diameter for drill rows and 0
            // otherwise.
            gridViewIndicators.SortInfo.AddRange(new GridColumnSortInfo[] { new GridColumnSortInfo(gridViewIndicators.Columns[0], DevExpress.Data.ColumnSortOrder.Ascending), new GridColumnSortInfo(gridViewIndicators.Columns[2], DevExpress.Data.ColumnSortOrder.Ascending)});
            gridViewIndicators.CustomColumnSort += new CustomColumnSortEventHandler(gridViewQuantities_CustomColumnSort);
        }

        /// <summary>
        /// Rebuilds the columns, then makes the grid read _DataTable again. Load, UpdateCosts,
        /// Update, Notification and RefreshView all go through here.
        /// </summary>
        private void RefreshGrid()
        {
            SetupGrid();
            gridIndicators.ForceInitialize();
            gridIndicators.RefreshDataSource();
            gridIndicators.Refresh();
            UpdateEnableState();
        }

        /// <summary>
        /// The column caption is set to the same text as its name.
        /// </summary>
        private void AddDataTableColumn(DataTable data, string name, Type type)
        {
            DataColumn col = new DataColumn(name, type);
            col.Caption = name;
            data.Columns.Add(col);
        }

        /// <summary>
        /// Clearing columns and rows together keeps the row layout in step with AddRow's positional
        /// writes.
        /// </summary>
        private void SetupDataTable()
        {
            //Setup temporary table
            _DataTable.BeginInit();
            _DataTable.Columns.Clear();
            _DataTable.Rows.Clear();
            // This order fixes the indices used by AddRow, by the custom sort (0 for group, 1 for
            // name) and by CopyToClipboard (column 2 skipped).
            AddDataTableColumn(_DataTable, "Group", Type.GetType("System.String"));
            AddDataTableColumn(_DataTable, "Name", Type.GetType("System.String"));
            AddDataTableColumn(_DataTable, "Sort", Type.GetType("System.Double"));
            AddDataTableColumn(_DataTable, "Data0", Type.GetType("System.String"));
            AddDataTableColumn(_DataTable, "Data1", Type.GetType("System.String"));
            AddDataTableColumn(_DataTable, "Data2", Type.GetType("System.String"));
            AddDataTableColumn(_DataTable, "Cost", Type.GetType("System.Double"));
            _DataTable.EndInit();
        }

        /// <summary>
        /// Orders the hidden Group column by the fixed positions stored in _GroupHeaders rather
        /// than by caption text, so groups keep the same order in any language. A group string
        /// missing from _GroupHeaders throws KeyNotFoundException here.
        /// </summary>
        private void gridViewQuantities_CustomColumnSort(object sender, CustomColumnSortEventArgs e)
        {
            // Only the Group column is compared here; other sort columns keep the grid's default
            // comparison.
            if (e.Column == gridViewIndicators.Columns[0])
            {
                // The list source indices map straight onto _DataTable rows because the table is
                // the grid's data source and is only filled through AddRow.
                DataRow dr1 = _DataTable.Rows[e.ListSourceRowIndex1], dr2 = _DataTable.Rows[e.ListSourceRowIndex2];
                string group1 = (string)dr1[0], group2 = (string)dr2[0];
                // For example, a row in the second group gets position 1 and one in the fourth
                // gets 3, so CompareTo gives a negative result and the second group comes first.
                int groupSort1 = _GroupHeaders[group1], groupSort2 = _GroupHeaders[group2];

                e.Result = groupSort1.CompareTo(groupSort2);
                // Rows inside one of the first three groups are then ordered by their Name text.
                // Rows of the summary group are not compared by name, so the summary lines are not
                // re-sorted alphabetically.
                if ((e.Result == 0) && (group1 != Properties.strResources.stCostGroup4))
                {
                    string sort1 = (string)dr1[1], sort2 = (string)dr2[1];
                    e.Result = sort1.CompareTo(sort2);
                }
                e.Handled = true;
            }
        }

        /// <summary>
        /// Walks the view's data rows in their displayed order and writes each as two tab-separated
        /// lines below its group header.
        /// </summary>
        private void CopyToClipboard()
        {
            GridView view = gridViewIndicators;

            string strClip = "";

            string prevGroup = "";

            for (int i = 0; i < view.DataRowCount; ++i)
            {
                // Row indices here are view row handles, so group rows are left out and the sort
                // order applies.
                DataRow dr = view.GetDataRow(i);

                //Group header
                string group = (string)dr[0];
                // A header is written only when the group changes. This relies on the view's rows
                // already being sorted by group.
                if (group != prevGroup)
                {
                    strClip = strClip + group + "\r\n";
                }
                prevGroup = group;

                string strLine1 = "";
                string strLine2 = "";

                // Starts at 1 because the group text is written as a separate header line. Column
                // 2 is the hidden Sort value and is left out of the copy.
                for (int col = 1; col < view.Columns.Count; ++col)
                {
                    if (col != 2)
                    {
                        // Convert.ToString uses the current culture and does not apply the grid's
                        // f2 format, so a cost of 12.5 is copied as 12.5.
                        string data = System.Convert.ToString(view.GetRowCellValue(i, view.Columns[col]));
                        // Memo cells may hold two lines. Each row is copied as two tab-separated
                        // lines: the first line of every cell, then the second.
                        string[] dataLines = data.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                        strLine1 += (dataLines.Length > 0 ? dataLines[0] : "");
                        strLine1 += "\t";
                        strLine2 += (dataLines.Length > 1 ? dataLines[1] : "");
                        strLine2 += "\t";
                    }
                }

                // Each line ends with a trailing tab after its last cell.
                strClip += strLine1 + "\r\n";
                strClip += strLine2 + "\r\n";
            }

            // Clipboard.SetText rejects an empty string, so nothing is copied when the view has no
            // rows.
            if (!string.IsNullOrEmpty(strClip))
                Clipboard.SetText(strClip);
        }

        /// <summary>
        /// Rebuilds the whole table from the owner's current consumption and the three blast
        /// settings, then refreshes the grid.
        /// </summary>
        private void UpdateCosts()
        {
            SetupDataTable();

            // The totals must be reset before the loop because each AddRow(ConsumptionItem) call
            // adds its cost to them. Without the reset, every refresh would add onto the previous
            // totals.
            totalISCost = 0;
            totalExplCost = 0;
            totalDrillCost = 0;

            // Rows go in in dictionary order; the grid's sort sets the order shown.
            foreach (KeyValuePair<RMConsumption.ConsumptionKey, ConsumptionItem> pair in _ViewDataOwner.Consumption.Consumption)
            {
                AddRow(pair.Value);
            }

            // Length advanced by one round. For example, 90 percent of a required advance of 4.0
            // gives 0.9 * 4.0 = 3.6.
            double perRoundAdvance = _Blast.PercentAdvance * (_ViewDataOwner as SPTBlast).RequiredAdvance / 100.0;
            // The same advance in display units, used by the non-metric per-length rows.
            double perRoundAdvanceUnits = UnitsMgr.Convert(perRoundAdvance, UnitType.Length);

            // All summary rows use sort 0.0 and empty data cells. Only their Cost value is shown.
            AddRow(Properties.strResources.stCostGroup4, Properties.strResources.stCostTitle1, 0.0, "", "", "", totalISCost + totalExplCost + totalDrillCost);
            // Rounds needed per 1000 length units. With 3.6 per round this is 1000 / 3.6 ≈ 277.8.
            // A zero percent advance gives a double division by zero, which yields infinity, not
            // an exception.
            AddRow(Properties.strResources.stCostGroup4, UnitsMgr.IsMetric ? Properties.strResources.stCostTitle2 : Properties.strResources.stCostTitle2a, 0.0, "", "", "", UnitsMgr.IsMetric ? 1000 / perRoundAdvance : UnitsMgr.ConvertExternal(1000, UnitType.Length) / perRoundAdvance);
            // Initiation plus explosive cost per length unit. With 720 in costs and 3.6 per round
            // this is 720 / 3.6 = 200. In non-metric mode the divisor is the converted advance.
            AddRow(Properties.strResources.stCostGroup4, UnitsMgr.IsMetric ? Properties.strResources.stCostTitle3 : Properties.strResources.stCostTitle3a, 0.0, "", "", "", UnitsMgr.IsMetric ? (totalExplCost + totalISCost) / perRoundAdvance : (totalExplCost + totalISCost) / perRoundAdvanceUnits);
            // Drill cost per length unit, worked out as in the row above.
            AddRow(Properties.strResources.stCostGroup4, UnitsMgr.IsMetric ? Properties.strResources.stCostTitle4 : Properties.strResources.stCostTitle4a, 0.0, "", "", "", UnitsMgr.IsMetric ? totalDrillCost / perRoundAdvance : totalDrillCost / perRoundAdvanceUnits);
            // Total cost per length unit. For example (720 + 360) / 3.6 = 300.
            AddRow(Properties.strResources.stCostGroup4, UnitsMgr.IsMetric ? Properties.strResources.stCostTitle5 : Properties.strResources.stCostTitle5a, 0.0, "", "", "", UnitsMgr.IsMetric ? (totalExplCost + totalISCost + totalDrillCost) / perRoundAdvance : (totalExplCost + totalISCost + totalDrillCost) / perRoundAdvanceUnits);
            // Days to advance 1000 length units. With 2 rounds per day and 3.6 per round this is
            // 1000 / 7.2 ≈ 138.9. Zero rounds per day gives infinity.
            AddRow(Properties.strResources.stCostGroup4, UnitsMgr.IsMetric ? Properties.strResources.stCostTitle6 : Properties.strResources.stCostTitle6a, 0.0, "", "", "", UnitsMgr.IsMetric ? 1000 / (_Blast.RoundsPerDay * perRoundAdvance) : 1000 / (_Blast.RoundsPerDay * perRoundAdvanceUnits));
            // Days for the whole project. Both TotalProjectMetres and perRoundAdvance are in the
            // stored linear unit, so no conversion is applied here.
            AddRow(Properties.strResources.stCostGroup4, Properties.strResources.stCostTitle7, 0.0, "", "", "", (_Blast.TotalProjectMetres / (_Blast.RoundsPerDay * perRoundAdvance)));

            RefreshGrid();
        }

        /// <summary>
        /// Chooses the row layout by resource kind. An item whose resource is none of the three
        /// kinds adds no row and no cost.
        /// </summary>
        private void AddRow(ConsumptionItem con)
        {
            string data0;
            string data1;
            string data2;
            double cost;

            if (con.Resource is ISResource)
            {
                ISResource res = con.Resource as ISResource;

                // Cost is quantity times unit cost, for example 40 × 2.5 = 100.
                cost = con.Quantity * res.Cost;

                double delay = 0;
                // If DelayNum does not parse, delay stays 0 and the row sorts first within its
                // group.
                double.TryParse(res.DelayNum, out delay);

                if (con.Type == RMConsumptionType.ISItems)
                {
                    // Only tie types 1 to 4 and 13 show the count and unit length; every other tie
                    // type takes the branch below and shows a count with the items text and no
                    // length.
                    if (res.TieType == 1 || res.TieType == 2 || res.TieType == 3 || res.TieType == 4 || res.TieType == 13)
                    {
                        // Tie type 13 gets no delay label. The other listed tie types show "#"
                        // followed by the delay number.
                        data0 = (res.TieType != 13) ? "#" + res.DelayNum : "";
                        if (con.Error)
                        {
                            data1 = con.Quantity.ToString();
                            // A consumption flagged with an error is marked with a trailing " +"
                            // after the unit length.
                            data2 = UnitsMgr.DisplayStrWithUnits(res.UnitLength, UnitType.Length, "f1") + " +";
                        }
                        else
                        {
                            data1 = con.Quantity.ToString();
                            data2 = UnitsMgr.DisplayStrWithUnits(res.UnitLength, UnitType.Length, "f1");
                        }
                    }
                    else //One-shots
                    {
                        data0 = "#" + res.DelayNum;
                        data1 = con.Quantity.ToString() + Properties.strResources.stItems;
                        data2 = "";
                    }
                }
                else //Connector (Bunch)
                {
                    // ISLength shows the quantity as a length; any other type leaves all three
                    // cells empty, but the cost is still listed and totalled.
                    if (con.Type == RMConsumptionType.ISLength)
                    {
                        data0 = "";
                        data1 = UnitsMgr.DisplayStrWithUnits(con.Quantity, UnitType.Length, "f1");
                        data2 = "";
                    }
                    else
                    {
                        data0 = "";
                        data1 = "";
                        data2 = "";
                    }
                }

                AddRow(Properties.strResources.stCostGroup1, res.PackName, delay, data0, data1, data2, cost);

                totalISCost = totalISCost + cost;
            }
            else if (con.Resource is ExplResource)
            {
                ExplResource res = con.Resource as ExplResource;

                // Air is not listed and adds nothing to the explosive total.
                if (res.GetRID().Equals(ExplResource.RID_AIR))
                    return;

                // The cost is quantity times unit cost, whichever way the quantity is measured.
                cost = con.Quantity * res.Cost;
                if (con.Type == RMConsumptionType.ExplItems)
                {
                    string strType;
                    // Stemming and primers are counted as items and everything else as cartridges.
                    if (res.Stemming || res.Primer)
                        strType = Properties.strResources.stItems;
                    else
                        strType = Properties.strResources.stCartridges;
                    data0 = Properties.strResources.stPackaged;
                    // f0 rounds the quantity, so 12.6 is shown as 13.
                    data1 = (con.Quantity).ToString("f0") + " " + strType;
                    data2 = res.ICICode;
                }
                else if (con.Type == RMConsumptionType.ExplWeight)
                {
                    data0 = Properties.strResources.stBulk;
                    // Density is shown with two decimals and fixed g/cc text and is not passed
                    // through the unit conversion.
                    data1 = res.Density.ToString("f2") + " g/cc";
                    data2 = UnitsMgr.DisplayStrWithUnits(con.Quantity, UnitType.BulkWeight, "f1");
                }
                else if (con.Type == RMConsumptionType.ExplLength)
                {
                    data0 = Properties.strResources.stReelOff;
                    data1 = UnitsMgr.DisplayStrWithUnits(con.Quantity, UnitType.Length, "f1");
                    data2 = "";
                }
                else
                {
                    data0 = "";
                    data1 = "";
                    data2 = "";
                }

                AddRow(Properties.strResources.stCostGroup2, res.PackName, 0.0, data0, data1, data2, cost);

                totalExplCost += cost;
            }
            else if (con.Resource is DrillResource)
            {
                DrillResource res = con.Resource as DrillResource;

                // The drill diameter is used as the sort key, so bits are listed by size within
                // their group.
                AddRow(Properties.strResources.stCostGroup3, res.Name, res.Diameter,
                    UnitsMgr.DisplayStrWithUnits(res.Diameter, UnitType.Diameter, Galmevo.WinForms.UIEditControlsMgr.DecimalFormatStr("DIAMETER")),
                    UnitsMgr.DisplayStrWithUnits(con.Quantity, UnitType.Length, "f0"), "", (con.Quantity * res.Cost));

                // The same product as the row's cost is added to the drill total.
                totalDrillCost += con.Quantity * res.Cost;
            }
        }

        /// <summary>
        /// The values are written by position and must follow the column order created in
        /// SetupDataTable: Group, Name, Sort, Data0, Data1, Data2, Cost.
        /// </summary>
        private void AddRow(string group, string name, double sort, string data0, string data1, string data2, double cost)
        {
            DataRow dataRow = _DataTable.NewRow();
            dataRow[0] = group;
            dataRow[1] = name;
            dataRow[2] = sort;
            dataRow[3] = data0;
            dataRow[4] = data1;
            dataRow[5] = data2;
            dataRow[6] = cost;
            _DataTable.Rows.Add(dataRow);
        }

        private void SetForUnits()
        {
            // TotalProjectMetres is stored in metres and converted for display. The spin edit
            // handler converts it back.
            mnuTotalProjectMetres.EditValue = UnitsMgr.Convert(_Blast.TotalProjectMetres, UnitType.Length);
            // The caption follows the unit system, so it is updated together with the converted
            // value.
            mnuTotalProjectMetres.Caption = UnitsMgr.IsMetric ? Properties.strResources.stTotalProjectMetres : Properties.strResources.stTotalProjectFeet;
        }

        #region INotifyObserver Members
        /// <summary>
        /// A change of preferences can change units, so both the captions and every derived value
        /// are rebuilt.
        /// </summary>
        public void Notification(NotificationMessage anObject)
        {
            if (anObject is NotifyPreferencesUpdated)
            {
                SetForUnits();
                UpdateCosts();
                RefreshGrid();
            }
        }
        #endregion

        #region IEntityView Members
        /// <summary>
        /// The flag must be set before Close, so FormClosing unregisters the observer instead of
        /// hiding the window.
        /// </summary>
        public void ForceClose()
        {
            _ForcedClose = true;
            Close();
        }

        /// <summary>
        /// The getter always returns the resource string; the setter writes only Text, so a value
        /// set here is not read back by get.
        /// </summary>
        public string Caption
        {
            get { return Properties.strResources.stProjectCosts; }
            set { Text = value; }
        }

        /// <summary>
        /// No subcaption is shown.
        /// </summary>
        public string SubCaption
        {
            get { return ""; }
        }

        public System.Drawing.Bitmap SmallImage
        {
            get { return Properties.Resources.ProjectCosts_icon16; }
        }

        public System.Drawing.Bitmap LargeImage
        {
            get { return Properties.Resources.ProjectCosts_icon32; }
        }

        #endregion

        #region IFloatingWindow Members
        public string UniqueID { get { return _UniqueID; } set { _UniqueID = value; } }
        #endregion

        #region IEntityView Members
        /// <summary>
        /// The getter returns the same field as ViewDataOwner.
        /// </summary>
        public IEntityOwner DataOwner
        {
            get { return _ViewDataOwner; }
            // An owner that is not an SPBaseBlast is stored as null.
            set { _ViewDataOwner = value as SPBaseBlast; }
        }

        /// <summary>
        /// No tool manager is used; the getter returns null and the setter ignores its value.
        /// </summary>
        public ToolManager ToolManager
        {
            get { return null; }
            set { /*Do nothing*/ }
        }

        public void Update(IInvalidationSet mask)
        {
            // Costs depend only on consumption quantities, so other invalidations leave the grid
            // unchanged.
            if (mask.IsInvalid(SPInvalidationSet.INVLD_QUANTITIES))
            {
                UpdateCosts();
                RefreshGrid();
            }
        }

        /// <summary>
        /// Rebuilds the grid columns only; costs are not worked out again.
        /// </summary>
        public void RefreshView()
        {
            RefreshGrid();
        }
        #endregion

        #region IFormTranslationCheck Members
        /// <summary>
        /// The return value of 1 matches the single view shown by ShowTranslationView.
        /// </summary>
        public int GetNumTranslationViews()
        {
            // Load skips setup only if this runs before the form is first shown.
            _TransCheck = true;
            return 1;
        }

        /// <summary>
        /// The view number is not used; showing the form runs Load, which returns early once
        /// _TransCheck is set.
        /// </summary>
        public void ShowTranslationView(int view)
        {
            this.Show();
        }

        #endregion

        #region Created Event Handlers

        private void printableComponentLink1_CreateReportFooterArea(object sender, DevExpress.XtraPrinting.CreateAreaEventArgs e)
        {
            // The footer is drawn from the owning blast.
            BlastPrintManager.CreateReportFooter(e.Graph, _ViewDataOwner);
        }

        private void repositoryItemSpinEdit1_EditValueChanged(object sender, EventArgs e)
        {
            DevExpress.XtraEditors.SpinEdit editor = sender as DevExpress.XtraEditors.SpinEdit;
            // Each edit writes straight to the blast, recomputes the grid and marks the blast
            // modified.
            _Blast.PercentAdvance = (double)editor.Value;
            UpdateCosts();
            _ViewDataOwner.SetModified();
        }

        private void repositoryItemSpinEdit2_EditValueChanged(object sender, EventArgs e)
        {
            DevExpress.XtraEditors.SpinEdit editor = sender as DevExpress.XtraEditors.SpinEdit;
            // The value shown is in display units and is converted back to the stored unit before
            // saving.
            _Blast.TotalProjectMetres = UnitsMgr.ConvertExternal(Convert.ToDouble(editor.Value), UnitType.Length);
            UpdateCosts();
            _ViewDataOwner.SetModified();
        }

        private void repositoryItemSpinEdit3_EditValueChanged(object sender, EventArgs e)
        {
            DevExpress.XtraEditors.SpinEdit editor = sender as DevExpress.XtraEditors.SpinEdit;
            // Rounds per day is edited with one decimal and a maximum of 100. A value of 0 makes
            // the day-based summary rows infinite.
            _Blast.RoundsPerDay = (double)editor.Value;
            UpdateCosts();
            _ViewDataOwner.SetModified();
        }

        private void frmProjectCosts_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (AppUtils.Help_Provider != null)
            {
                // The topic id is the ProjectCosts help index written as its integer text.
                Help.ShowHelp(AppUtils.MainForm, AppUtils.Help_Provider.HelpNamespace, HelpNavigator.TopicId, ((int)SPTunnels.SPHelpIndexes.ProjectCosts).ToString());
            }
            // Cancelling stops the default help-button cursor mode after the topic has been
            // opened.
            e.Cancel = true;
        }

        private void frmProjectCosts_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            if (AppUtils.Help_Provider != null)
            {
                // The same topic is opened as from the help button.
                Help.ShowHelp(AppUtils.MainForm, AppUtils.Help_Provider.HelpNamespace, HelpNavigator.TopicId, ((int)SPTunnels.SPHelpIndexes.ProjectCosts).ToString());
            }
            // Marking the event handled stops it from passing to parent controls.
            hlpevent.Handled = true;
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Container for components created with it; Dispose releases them.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.Bar bar3;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.Utils.ImageCollection imageCollection1;
        private DevExpress.XtraBars.BarButtonItem mnuMainPrint;
        private DevExpress.XtraBars.BarButtonItem mnuMainCopy;
        private DevExpress.XtraGrid.GridControl gridIndicators;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewIndicators;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit repositoryItemMemoEdit1;
        private DevExpress.XtraPrinting.PrintingSystem printingSystem1;
        private DevExpress.XtraPrinting.PrintableComponentLink printableComponentLink1;
        private DevExpress.XtraBars.BarEditItem mnuPercentAdvance;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit1;
        private DevExpress.XtraBars.BarEditItem mnuTotalProjectMetres;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit2;
        private DevExpress.XtraBars.BarEditItem mnuRoundsPerDay;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit3;

        /// <summary>
        /// Disposes the component container only when called with disposing true, then the base
        /// form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the toolbar with print, copy and the three spin editors, a status bar, the
        /// read-only grouped grid and the printing link. The three columns created here are
        /// replaced by SetupGrid when the form loads.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTunProjectCosts));
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.mnuMainPrint = new DevExpress.XtraBars.BarButtonItem();
            this.mnuMainCopy = new DevExpress.XtraBars.BarButtonItem();
            this.mnuPercentAdvance = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemSpinEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.mnuTotalProjectMetres = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemSpinEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.mnuRoundsPerDay = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemSpinEdit3 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.bar3 = new DevExpress.XtraBars.Bar();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            this.gridIndicators = new DevExpress.XtraGrid.GridControl();
            this.gridViewIndicators = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemMemoEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
            this.gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.printingSystem1 = new DevExpress.XtraPrinting.PrintingSystem(this.components);
            this.printableComponentLink1 = new DevExpress.XtraPrinting.PrintableComponentLink(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridIndicators)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewIndicators)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.printingSystem1)).BeginInit();
            this.SuspendLayout();
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1,
            this.bar3});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Images = this.imageCollection1;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.mnuMainPrint,
            this.mnuMainCopy,
            this.mnuPercentAdvance,
            this.mnuTotalProjectMetres,
            this.mnuRoundsPerDay});
            this.barManager1.MaxItemId = 5;
            this.barManager1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemSpinEdit1,
            this.repositoryItemSpinEdit2,
            this.repositoryItemSpinEdit3});
            this.barManager1.StatusBar = this.bar3;
            // 
            // bar1
            // 
            this.bar1.BarName = "Tools";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuMainPrint),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuMainCopy),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuPercentAdvance, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuTotalProjectMetres),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuRoundsPerDay)});
            this.bar1.OptionsBar.AllowQuickCustomization = false;
            this.bar1.OptionsBar.DisableClose = true;
            this.bar1.OptionsBar.DisableCustomization = true;
            this.bar1.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.bar1, "bar1");
            // 
            // mnuMainPrint
            // 
            resources.ApplyResources(this.mnuMainPrint, "mnuMainPrint");
            this.mnuMainPrint.Id = 0;
            this.mnuMainPrint.ImageIndex = 2;
            this.mnuMainPrint.ImageIndexDisabled = 3;
            this.mnuMainPrint.Name = "mnuMainPrint";
            this.mnuMainPrint.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuMainPrint_ItemClick);
            // 
            // mnuMainCopy
            // 
            resources.ApplyResources(this.mnuMainCopy, "mnuMainCopy");
            this.mnuMainCopy.Id = 1;
            this.mnuMainCopy.ImageIndex = 0;
            this.mnuMainCopy.ImageIndexDisabled = 1;
            this.mnuMainCopy.Name = "mnuMainCopy";
            this.mnuMainCopy.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuMainCopy_ItemClick_1);
            // 
            // mnuPercentAdvance
            // 
            resources.ApplyResources(this.mnuPercentAdvance, "mnuPercentAdvance");
            this.mnuPercentAdvance.Edit = this.repositoryItemSpinEdit1;
            this.mnuPercentAdvance.Id = 2;
            this.mnuPercentAdvance.Name = "mnuPercentAdvance";
            this.mnuPercentAdvance.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.Caption;
            // 
            // repositoryItemSpinEdit1
            // 
            resources.ApplyResources(this.repositoryItemSpinEdit1, "repositoryItemSpinEdit1");
            this.repositoryItemSpinEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEdit1.DisplayFormat.FormatString = "f0";
            this.repositoryItemSpinEdit1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repositoryItemSpinEdit1.EditFormat.FormatString = "f0";
            this.repositoryItemSpinEdit1.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repositoryItemSpinEdit1.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.repositoryItemSpinEdit1.Name = "repositoryItemSpinEdit1";
            this.repositoryItemSpinEdit1.EditValueChanged += new System.EventHandler(this.repositoryItemSpinEdit1_EditValueChanged);
            // 
            // mnuTotalProjectMetres
            // 
            resources.ApplyResources(this.mnuTotalProjectMetres, "mnuTotalProjectMetres");
            this.mnuTotalProjectMetres.Edit = this.repositoryItemSpinEdit2;
            this.mnuTotalProjectMetres.Id = 3;
            this.mnuTotalProjectMetres.Name = "mnuTotalProjectMetres";
            this.mnuTotalProjectMetres.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.Caption;
            // 
            // repositoryItemSpinEdit2
            // 
            resources.ApplyResources(this.repositoryItemSpinEdit2, "repositoryItemSpinEdit2");
            this.repositoryItemSpinEdit2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEdit2.DisplayFormat.FormatString = "f0";
            this.repositoryItemSpinEdit2.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repositoryItemSpinEdit2.EditFormat.FormatString = "f0";
            this.repositoryItemSpinEdit2.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repositoryItemSpinEdit2.MaxValue = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.repositoryItemSpinEdit2.Name = "repositoryItemSpinEdit2";
            this.repositoryItemSpinEdit2.EditValueChanged += new System.EventHandler(this.repositoryItemSpinEdit2_EditValueChanged);
            // 
            // mnuRoundsPerDay
            // 
            resources.ApplyResources(this.mnuRoundsPerDay, "mnuRoundsPerDay");
            this.mnuRoundsPerDay.Edit = this.repositoryItemSpinEdit3;
            this.mnuRoundsPerDay.Id = 4;
            this.mnuRoundsPerDay.Name = "mnuRoundsPerDay";
            this.mnuRoundsPerDay.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.Caption;
            // 
            // repositoryItemSpinEdit3
            // 
            resources.ApplyResources(this.repositoryItemSpinEdit3, "repositoryItemSpinEdit3");
            this.repositoryItemSpinEdit3.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEdit3.DisplayFormat.FormatString = "F1";
            this.repositoryItemSpinEdit3.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repositoryItemSpinEdit3.EditFormat.FormatString = "F1";
            this.repositoryItemSpinEdit3.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repositoryItemSpinEdit3.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.repositoryItemSpinEdit3.Name = "repositoryItemSpinEdit3";
            this.repositoryItemSpinEdit3.EditValueChanged += new System.EventHandler(this.repositoryItemSpinEdit3_EditValueChanged);
            // 
            // bar3
            // 
            this.bar3.BarName = "Status bar";
            this.bar3.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
            this.bar3.DockCol = 0;
            this.bar3.DockRow = 0;
            this.bar3.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            this.bar3.OptionsBar.AllowQuickCustomization = false;
            this.bar3.OptionsBar.DrawDragBorder = false;
            this.bar3.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.bar3, "bar3");
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
            // 
            // imageCollection1
            // 
            resources.ApplyResources(this.imageCollection1, "imageCollection1");
            this.imageCollection1.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection1.ImageStream")));
            this.imageCollection1.Images.SetKeyName(0, "OR2746_icons_Copy.png");
            this.imageCollection1.Images.SetKeyName(1, "OR2746_icons_Copy_disabled.png");
            this.imageCollection1.Images.SetKeyName(2, "OR2746_icons_Print.png");
            this.imageCollection1.Images.SetKeyName(3, "OR2746_icons_Print_disabled.png");
            // 
            // gridIndicators
            // 
            resources.ApplyResources(this.gridIndicators, "gridIndicators");
            this.gridIndicators.MainView = this.gridViewIndicators;
            this.gridIndicators.MenuManager = this.barManager1;
            this.gridIndicators.Name = "gridIndicators";
            this.gridIndicators.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemMemoEdit1});
            this.gridIndicators.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewIndicators});
            // 
            // gridViewIndicators
            // 
            this.gridViewIndicators.Appearance.GroupRow.BackColor = ((System.Drawing.Color)(resources.GetObject("gridViewIndicators.Appearance.GroupRow.BackColor")));
            this.gridViewIndicators.Appearance.GroupRow.Font = ((System.Drawing.Font)(resources.GetObject("gridViewIndicators.Appearance.GroupRow.Font")));
            this.gridViewIndicators.Appearance.GroupRow.Options.UseBackColor = true;
            this.gridViewIndicators.Appearance.GroupRow.Options.UseFont = true;
            this.gridViewIndicators.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1,
            this.gridColumn3,
            this.gridColumn4});
            this.gridViewIndicators.GridControl = this.gridIndicators;
            this.gridViewIndicators.GroupCount = 1;
            resources.ApplyResources(this.gridViewIndicators, "gridViewIndicators");
            this.gridViewIndicators.LevelIndent = 0;
            this.gridViewIndicators.Name = "gridViewIndicators";
            this.gridViewIndicators.OptionsBehavior.AutoExpandAllGroups = true;
            this.gridViewIndicators.OptionsBehavior.Editable = false;
            this.gridViewIndicators.OptionsBehavior.ReadOnly = true;
            this.gridViewIndicators.OptionsCustomization.AllowColumnMoving = false;
            this.gridViewIndicators.OptionsCustomization.AllowColumnResizing = false;
            this.gridViewIndicators.OptionsCustomization.AllowFilter = false;
            this.gridViewIndicators.OptionsCustomization.AllowGroup = false;
            this.gridViewIndicators.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridViewIndicators.OptionsCustomization.AllowSort = false;
            this.gridViewIndicators.OptionsPrint.EnableAppearanceEvenRow = true;
            this.gridViewIndicators.OptionsPrint.EnableAppearanceOddRow = true;
            this.gridViewIndicators.OptionsPrint.PrintHeader = false;
            this.gridViewIndicators.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewIndicators.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.gridViewIndicators.OptionsView.ColumnAutoWidth = false;
            this.gridViewIndicators.OptionsView.EnableAppearanceEvenRow = true;
            this.gridViewIndicators.OptionsView.EnableAppearanceOddRow = true;
            this.gridViewIndicators.OptionsView.RowAutoHeight = true;
            this.gridViewIndicators.OptionsView.ShowColumnHeaders = false;
            this.gridViewIndicators.OptionsView.ShowGroupPanel = false;
            this.gridViewIndicators.OptionsView.ShowIndicator = false;
            this.gridViewIndicators.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gridColumn1, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.gridViewIndicators.CustomColumnSort += new DevExpress.XtraGrid.Views.Base.CustomColumnSortEventHandler(this.gridViewQuantities_CustomColumnSort);
            // 
            // gridColumn1
            // 
            resources.ApplyResources(this.gridColumn1, "gridColumn1");
            this.gridColumn1.FieldName = "Group";
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
            // 
            // gridColumn3
            // 
            this.gridColumn3.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn3.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            resources.ApplyResources(this.gridColumn3, "gridColumn3");
            this.gridColumn3.ColumnEdit = this.repositoryItemMemoEdit1;
            this.gridColumn3.FieldName = "Name";
            this.gridColumn3.Name = "gridColumn3";
            this.gridColumn3.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            // 
            // repositoryItemMemoEdit1
            // 
            this.repositoryItemMemoEdit1.Name = "repositoryItemMemoEdit1";
            // 
            // gridColumn4
            // 
            this.gridColumn4.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn4.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn4.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            resources.ApplyResources(this.gridColumn4, "gridColumn4");
            this.gridColumn4.ColumnEdit = this.repositoryItemMemoEdit1;
            this.gridColumn4.FieldName = "Data0";
            this.gridColumn4.Name = "gridColumn4";
            this.gridColumn4.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            // 
            // printingSystem1
            // 
            this.printingSystem1.Links.AddRange(new object[] {
            this.printableComponentLink1});
            // 
            // printableComponentLink1
            // 
            this.printableComponentLink1.Component = this.gridIndicators;
            this.printableComponentLink1.ImageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("printableComponentLink1.ImageCollection.ImageStream")));
            this.printableComponentLink1.PaperKind = DevExpress.Drawing.Printing.DXPaperKind.A4;
            this.printableComponentLink1.PrintingSystemBase = this.printingSystem1;
            this.printableComponentLink1.CreateReportFooterArea += new DevExpress.XtraPrinting.CreateAreaEventHandler(this.printableComponentLink1_CreateReportFooterArea);
            // 
            // frmTunProjectCosts
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gridIndicators);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmProjectCosts";
            this.ShowInTaskbar = false;
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.frmProjectCosts_HelpButtonClicked);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmQuantitiesCalculation_FormClosing);
            this.Load += new System.EventHandler(this.frmQuantitiesCalculation_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.frmProjectCosts_HelpRequested);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridIndicators)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewIndicators)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.printingSystem1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
