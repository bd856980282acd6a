/*
 * Loads a delimited text file into an SPTextImporter, previews up to 200 parsed rows in a grid,
 * and lets the user map each column to a field by dragging or double-clicking entries from a list.
 * The static Execute overloads set the mode, filter or filename before ShowDialog and copy any
 * polyline or point results into new containers after OK. GetFormat combines the delimiter,
 * thousands, decimal, header-line and type controls with the _Fields mapping into an
 * SPTextImporterFormat, and almost every change re-runs ShowData, which re-parses and rebuilds the
 * grid columns and rows. _Loading blocks that re-parsing until the Shown handler has filled the
 * type list, restored saved settings and opened any preset file. Templates save and restore the
 * same format, and btnImport_Click validates and imports for the current mode, keeping the dialog
 * open on failure by resetting DialogResult.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Calnoza.WinForms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using Galmevo.EVLibrary;
using Galmevo.SPCommon;
using Galmevo.SPTunnels.Properties;
using QuateLio;
using SHOTPlus.Services;

namespace Galmevo.SPTunnels.Imports
{
    public partial class frmTextImportDialog : XtraForm, IFormTranslationCheck
    {
        /// <summary>
        /// Stays null until a file has been opened without error; UpdateEnableState reads null as
        /// "no file" and disables the mapping, template and import controls.
        /// </summary>
        private SPTextImporter _Importer;
        /// <summary>
        /// Set only by the blast overload of Execute; the other overloads leave it null and still
        /// pass it to the SPTextImporter constructor.
        /// </summary>
        private SPBaseBlast _Project;
        /// <summary>
        /// Left at its default of All by the blast overload, so that path imports straight into
        /// _Project rather than returning geometry.
        /// </summary>
        private ImportMode _ImportMode;
        /// <summary>
        /// Filled by btnImport_Click in Polyline or LineAndPoints mode; the Execute overloads copy
        /// its coordinates into a new polyline.
        /// </summary>
        private EVPolyline _PolylineResult;
        private List<T3DVector> _PointsResult;
        private UserInterfacePrefsMgr _UIPrefs;

        /// <summary>
        /// Caps the preview rows; AddSampleData shows Math.Min of this and the file's row count, so
        /// a 5000-row file shows 200 rows and a 50-row file shows all 50.
        /// </summary>
        private int ROWS_TO_SHOW_IN_GRID = 200;
        /// <summary>
        /// Bound as the grid's DataSource in Shown; its columns are named col0..colN-1 to match
        /// each grid column's FieldName.
        /// </summary>
        private DataTable _DataTable = new DataTable();
        /// <summary>
        /// One entry per parsed column holding the mapped field name, the skip text, or null;
        /// SetupGrid resizes it and GetFormat passes it into the format.
        /// </summary>
        private string[] _Fields = new string[0];

        /// <summary>
        /// Pipe-separated description/pattern pairs for the file dialog; the overloads that take
        /// fileFilter replace the default set in the constructor.
        /// </summary>
        private string _InputFileFilter = "";
        /// <summary>
        /// When not empty, Shown opens this file at once and disables the filename editor so it
        /// cannot be changed.
        /// </summary>
        private string _InputFileFilename = "";
        /// <summary>
        /// Item texts drawn gray and refused by comboImportType_EditValueChanging; only the
        /// LineAndPoints mode adds an entry.
        /// </summary>
        List<string> disabledItems = new List<string>();

        /// <summary>
        /// True until Shown has set up the controls; the change handlers test it so that setting
        /// initial values does not call ShowData while _Importer is still null.
        /// </summary>
        private bool _Loading = true;

        /// <summary>
        /// Chooses what btnImport_Click does: All imports into the project, Points and Polyline
        /// return geometry, and LineAndPoints returns whichever matches the selected type text.
        /// </summary>
        private enum ImportMode
        {
            All,
            Points,
            Polyline,
            LineAndPoints
        }

        public frmTextImportDialog()
        {
            InitializeComponent();

            _UIPrefs = new UserInterfacePrefsMgr(this);

            // The text-file entry accepts several extensions through one semicolon-separated
            // pattern; the second entry matches every file.
            _InputFileFilter = strResources.stFilterTextFiles + " (*.txt,*.csv,...)|*.txt;*.csv;*.grd;*.pac;*.sgr;*.trm|" +
                strResources.stAllFiles + " {*.*)|*.*";
        }

        /// <summary>
        /// Returns true only when the dialog closes with OK; because btnImport_Click resets
        /// DialogResult to None when validation or the project import fails, true means the import
        /// into blast went through.
        /// </summary>
        public static bool Execute(IWin32Window owner, SPBaseBlast blast)
        {
            using (var frm = new frmTextImportDialog())
            {
                frm._Project = blast;

                if (frm.ShowDialog(owner) == DialogResult.OK)
                    return true;

                return false;
            }
        }

        /// <summary>
        /// On OK both outs are new, non-null containers, and one of them is normally empty because
        /// only the type chosen in the combo is imported; on cancel both are null.
        /// </summary>
        public static bool Execute(IWin32Window owner, out EVPolyline polyline, out List<T3DVector> points)
        {
            using (var frm = new frmTextImportDialog())
            {
                frm._ImportMode = ImportMode.LineAndPoints;

                if (frm.ShowDialog(owner) == DialogResult.OK)
                {
                    polyline = new EVPolyline(false);
                    if (frm._PolylineResult != null)
                        polyline.CoordsList.AddRange(frm._PolylineResult.CoordsList);

                    points = new List<T3DVector>();
                    if (frm._PointsResult != null)
                        points.AddRange(frm._PointsResult);

                    return true;
                }

                polyline = null;
                points = null;
                return false;
            }
        }

        /// <summary>
        /// Locks the type to the polyline entry and uses the caller's filter; on OK the returned
        /// polyline is a fresh copy, empty if nothing was imported.
        /// </summary>
        public static bool Execute(IWin32Window owner, string fileFilter, out EVPolyline polyline)
        {
            using (var frm = new frmTextImportDialog())
            {
                frm._InputFileFilter = fileFilter;
                frm._ImportMode = ImportMode.Polyline;

                if (frm.ShowDialog(owner) == DialogResult.OK)
                {
                    polyline = new EVPolyline(false);
                    if (frm._PolylineResult != null)
                        polyline.CoordsList.AddRange(frm._PolylineResult.CoordsList);

                    return true;
                }

                polyline = null;
                return false;
            }
        }

        /// <summary>
        /// Same as the polyline overload but for points, returning a new list that may be empty on
        /// OK and null on cancel.
        /// </summary>
        public static bool Execute(IWin32Window owner, string fileFilter, out List<T3DVector> points)
        {
            using (var frm = new frmTextImportDialog())
            {
                frm._InputFileFilter = fileFilter;
                frm._ImportMode = ImportMode.Points;

                if (frm.ShowDialog(owner) == DialogResult.OK)
                {
                    points = new List<T3DVector>();
                    if (frm._PointsResult != null)
                        points.AddRange(frm._PointsResult);

                    return true;
                }

                points = null;
                return false;
            }
        }

        /// <summary>
        /// Skips the file dialog: Shown opens filename directly and disables the filename editor,
        /// and the type is fixed to points.
        /// </summary>
        public static bool ExecuteFile(IWin32Window owner, string filename, out List<T3DVector> points)
        {
            using (var frm = new frmTextImportDialog())
            {
                frm._InputFileFilename = filename;
                frm._ImportMode = ImportMode.Points;

                if (frm.ShowDialog(owner) == DialogResult.OK)
                {
                    points = new List<T3DVector>();
                    if (frm._PointsResult != null)
                        points.AddRange(frm._PointsResult);

                    return true;
                }

                points = null;
                return false;
            }
        }

        /// <summary>
        /// Recomputes every control's state from whether a file is loaded and which type index is
        /// selected; it runs after file loads, type changes and filename edits.
        /// </summary>
        private void UpdateEnableState()
        {
            bool isFileLoaded = _Importer != null;
            bool isBlastholesImport = (comboImportType.SelectedIndex == 1) && isFileLoaded;

            // Import also needs the path in the filename box to exist, so typing an invalid path
            // disables it even while an importer is loaded.
            btnImport.Enabled = isFileLoaded && System.IO.File.Exists(editFilename.Text);
            // This can re-enable the combo that Shown disabled, but only in the All and
            // LineAndPoints modes, so the Points and Polyline modes stay locked.
            comboImportType.Enabled = isFileLoaded && (_ImportMode == ImportMode.All || _ImportMode == ImportMode.LineAndPoints);
            cbxDelimiter.Enabled = isFileLoaded;
            cbxThousands.Enabled = isFileLoaded;
            cbxDecimal.Enabled = isFileLoaded;
            groupControlHeader.Enabled = isFileLoaded;
            groupControlData.Enabled = isFileLoaded;
            btnLoadTemplate.Enabled = isFileLoaded;
            btnSave.Enabled = isFileLoaded;

            // The hole-related options, the measurement date and the unit label are enabled only
            // when type index 1 is selected and a file is loaded.
            chkAllowDuplicate.Enabled = isBlastholesImport;
            lblTimeOfMeasurement.Enabled = isBlastholesImport;
            dateTimeOfMeasurement.Enabled = isBlastholesImport;
            chkUpdate.Enabled = isBlastholesImport;
            lblDuplicateHole.Enabled = isBlastholesImport;
            spinDuplicateHole.Enabled = isBlastholesImport;
            labelUnitStr.Enabled = isBlastholesImport;

            // The group option is shown only for type index 2, regardless of whether a file is
            // loaded.
            chkImportAsGroup.Visible = comboImportType.SelectedIndex == 2;
        }

        /// <summary>
        /// Sets caption, tooltip and binding for grid column i from _Fields[i]; unmapped or skipped
        /// columns get the caption "?", which gridViewData_PopupMenuShowing uses to disable the
        /// Clear item.
        /// </summary>
        private void UpdateColumnDetails(DevExpress.XtraGrid.Columns.GridColumn col, int i)
        {
            if (string.IsNullOrEmpty(_Fields[i]) || _Fields[i] == strResources.stImportSkipColumn)
            {
                col.Caption = "?";
                col.ToolTip = "";
            }
            else
            {
                col.Caption = _Fields[i];
                col.ToolTip = strResources.stImportClearColumnHint;
            }

            // Binds the grid column to the DataTable column of the same name, and VisibleIndex = i
            // keeps the visible position equal to the _Fields index used by the double-click and
            // clear handlers.
            col.FieldName = "col" + i.ToString();
            col.Visible = true;
            col.VisibleIndex = i;
        }

        /// <summary>
        /// Makes _Fields, the DataTable and the grid columns all have numCols entries. Array.Resize
        /// keeps existing mappings for surviving columns, so going from 5 to 3 columns drops
        /// mappings 3 and 4, and going from 3 to 5 adds two null entries shown as "?".
        /// </summary>
        private void SetupGrid(int numCols)
        {
            Array.Resize(ref _Fields, numCols);

            _DataTable.Columns.Clear();
            for (var i = 0; i < numCols; i++)
            {
                var col = new DataColumn("col" + i.ToString(), Type.GetType("System.String"));
                col.Caption = "col" + i.ToString();
                _DataTable.Columns.Add(col);
            }

            // Batches the column edits so the grid repaints once at EndUpdate instead of once per
            // column.
            this.gridViewData.BeginUpdate();

            for (int i = 0; i < numCols; i++)
            {
                // Add extra gridcolumns as needed
                if (i < this.gridViewData.Columns.Count)
                    UpdateColumnDetails(this.gridViewData.Columns[i], i);
                else
                {
                    var col = new DevExpress.XtraGrid.Columns.GridColumn();
                    UpdateColumnDetails(col, i);
                    col.Width = 55;

                    this.gridViewData.Columns.Add(col);
                }
            }

            // Drop grid columns left over from a file with more columns
            while (this.gridViewData.Columns.Count > numCols)
                this.gridViewData.Columns.RemoveAt(this.gridViewData.Columns.Count - 1);


            this.gridViewData.EndUpdate();
        }

        /// <summary>
        /// Copies the first rows of parsed cells into _DataTable; it must follow SetupGrid because
        /// dr[col] indexes the columns created there for MaxColumns.
        /// </summary>
        private void AddSampleData()
        {
            int max = Math.Min(ROWS_TO_SHOW_IN_GRID, _Importer.MaxRows);
            _DataTable.Rows.Clear();
            for (int row = 0; row < max; row++)
            {
                var dr = _DataTable.NewRow();
                for (int col = 0; col < _Importer.MaxColumns; col++)
                    dr[col] = _Importer.Cell(row, col);

                _DataTable.Rows.Add(dr);
            }
        }

        /// <summary>
        /// Puts a loaded template into the controls. The index-to-character table here must match
        /// the one in GetFormat and the order of the combo items; an unknown delimiter falls back
        /// to index 0, which GetFormat reads as a comma.
        /// </summary>
        private void ShowFormat(SPTextImporterFormat format)
        {
            // Each assignment that changes a selected index fires its change handler, which
            // re-parses with the format applied so far; btnLoadTemplate_Click re-parses again
            // afterwards with the complete format.
            comboImportType.SelectedIndex = (int)format.ImportType;

            if (format.GroupingChar == ",")
                cbxThousands.SelectedIndex = 1;
            else if (format.GroupingChar == ".")
                cbxThousands.SelectedIndex = 2;
            else
                cbxThousands.SelectedIndex = 0;

            if (format.DecimalPlace == ",")
                cbxDecimal.SelectedIndex = 1;
            else
                cbxDecimal.SelectedIndex = 0;

            if (format.Delimiter == ".")
                cbxDelimiter.SelectedIndex = 1;
            else if (format.Delimiter == " ")
                cbxDelimiter.SelectedIndex = 2;
            else if (format.Delimiter == "\t")
                cbxDelimiter.SelectedIndex = 3;
            else if (format.Delimiter == "|")
                cbxDelimiter.SelectedIndex = 4;
            else if (format.Delimiter == ";")
                cbxDelimiter.SelectedIndex = 5;
            else if (format.Delimiter == ":")
                cbxDelimiter.SelectedIndex = 6;
            else if (format.Delimiter == "/")
                cbxDelimiter.SelectedIndex = 7;
            else
                cbxDelimiter.SelectedIndex = 0;

            spinHeaderLines.Value = format.HeaderLines;
            spinDuplicateHole.Value = (decimal)format.DuplicateHoleCheck;

            // Copies only as many template fields as the current _Fields has entries and sets
            // captions only on existing grid columns, so extra template fields are ignored.
            for (int field = 0; field < format.FieldCount; field++)
            {
                if (field < _Fields.Length)
                    _Fields[field] = format.DisplayField(field);
                if (field >= this.gridViewData.Columns.Count)
                    continue;
                this.gridViewData.Columns[field].Caption = _Fields[field];
            }
        }

        /// <summary>
        /// Builds the importer format from the controls by reversing ShowFormat's table; for
        /// example delimiter index 3, thousands index 0 and decimal index 1 give a tab, no grouping
        /// character and a comma.
        /// </summary>
        private SPTextImporterFormat GetFormat()
        {
            string delimiter;
            switch (cbxDelimiter.SelectedIndex)
            {
                case 1: delimiter = "."; break;
                case 2: delimiter = " "; break;
                case 3: delimiter = "\t"; break;
                case 4: delimiter = "|"; break;
                case 5: delimiter = ";"; break;
                case 6: delimiter = ":"; break;
                case 7: delimiter = "/"; break;
                default: delimiter = ","; break;
            }

            string thousands;
            switch (cbxThousands.SelectedIndex)
            {
                case 1: thousands = ","; break;
                case 2: thousands = "."; break;
                default: thousands = ""; break;
            }

            string decimalPlace = cbxDecimal.SelectedIndex == 1 ? "," : ".";

            // The selected type index is cast straight to SPTextImporter.ImportType, so the item
            // order added in Shown from SPTextImporter.ImportTypes must follow that enum; -1
            // passes through when nothing is selected, which Validate catches at import.
            return new SPTextImporterFormat((SPTextImporter.ImportType)comboImportType.SelectedIndex, delimiter, decimalPlace, thousands,
                Convert.ToInt32(spinHeaderLines.Value), Convert.ToDouble(spinDuplicateHole.Value), _Fields);

        }

        /// <summary>
        /// Re-parses the loaded file with the current format, then shows the header lines and
        /// rebuilds the preview. The order matters: SetupGrid needs the new MaxColumns and
        /// AddSampleData needs the columns SetupGrid created. Callers must have a non-null
        /// _Importer.
        /// </summary>
        private void ShowData()
        {
            _Importer.Parse(GetFormat());

            memoHeader.Lines = _Importer.FileHeader;

            SetupGrid(_Importer.MaxColumns);
            AddSampleData();
            gridData.RefreshDataSource();
        }

        /// <summary>
        /// Linear scan of the current mapping; null entries never equal a non-null candidate.
        /// </summary>
        private bool FieldSelected(string candidate)
        {
            foreach (var f in _Fields)
                if (candidate == f)
                    return true;

            return false;
        }

        /// <summary>
        /// Refills the field list with the skip entry first, followed by only those fields of the
        /// current type not yet mapped, so each field can be assigned to one column from the list;
        /// callers run it after every mapping change.
        /// </summary>
        private void BuildAvailableFields()
        {
            listBoxFields.Items.Clear();

            listBoxFields.Items.Add(strResources.stImportSkipColumn);

            foreach (var f in SPTextImporter.AvailableFields((SPTextImporter.ImportType)comboImportType.SelectedIndex))
            {
                if (!FieldSelected(f))
                    listBoxFields.Items.Add(f);
            }
        }

        #region DragDrop

        /// <summary>
        /// Accepts a drop only when the cursor is over a column, using the same hit test as the
        /// drop itself.
        /// </summary>
        private bool CanDragDropOnGridData(DragEventArgs e)
        {
            var column = GetGridDataColumnUnderMouseCursor(e);
            bool result = column != null;
            return result;
        }

        /// <summary>
        /// Converts the screen drag position to grid coordinates and returns the column under it,
        /// either over its header or within the vertical span of the visible rows inside that
        /// column's bounds, so a drop onto any cell in the column counts.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn GetGridDataColumnUnderMouseCursor(DragEventArgs e)
        {
            DevExpress.XtraGrid.Columns.GridColumn result = null;
            var point = this.gridData.PointToClient(new Point(e.X, e.Y));
            var hitInfo = gridViewData.CalcHitInfo(point);

            if (hitInfo.Column != null)
            {
                if (hitInfo.InColumnPanel)
                {
                    result = hitInfo.Column;
                }
                else if (hitInfo.InDataRow)
                {
                    // Inside of the list but not over column header
                    var vi = (DevExpress.XtraGrid.Views.Grid.ViewInfo.GridViewInfo)this.gridViewData.GetViewInfo();
                    var columnBounds = vi.ColumnsInfo[hitInfo.Column].Bounds;
                    var left = columnBounds.Left;
                    var right = columnBounds.Right;
                    // The rectangle runs from the top of the first visible row to the bottom of
                    // the last, so empty space below the rows is excluded.
                    var top = vi.RowsInfo.Min(r => r.Bounds.Top);
                    var bottom = vi.RowsInfo.Max(r => r.Bounds.Bottom);

                    var columnArea = new Rectangle(new Point(columnBounds.X, top), new Size(right - left, bottom - top));

                    if (columnArea.Contains(point))
                    {
                        result = hitInfo.Column;
                    }
                }
            }

            return result;
        }

        #endregion

        /// <summary>
        /// Dialog-level check only: a type must be selected; file-content checks are done by the
        /// importer's own Validate.
        /// </summary>
        private bool Validate(out string errorMsg)
        {
            if (comboImportType.SelectedIndex < 0)
            {
                errorMsg = strResources.stImportValidateNoType;
                return false;
            }

            errorMsg = "";
            return true;
        }

        /// <summary>
        /// Focuses the column after index, or index itself when it is already the last; with 4
        /// columns, index 3 stays on column 3.
        /// </summary>
        private void ShowColumn(int index)
        {
            // Move to next column
            if (index + 1 < this.gridViewData.Columns.Count)
                index++;

            this.gridViewData.FocusedColumn = this.gridViewData.Columns[index];
        }

        #region IFormTranslationCheck Members

        /// <summary>
        /// Reports a single view, which ShowTranslationView displays by showing the form
        /// modelessly.
        /// </summary>
        public int GetNumTranslationViews()
        {
            return 1;
        }

        public void ShowTranslationView(int view)
        {
            this.Show();
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Restores only the saved window size, not its position.
        /// </summary>
        private void frmTextImportDialog_Load(object sender, EventArgs e)
        {
            _UIPrefs.RememberForm(UIPrefsFormResize.SizeOnly);
        }

        /// <summary>
        /// The type items are added here rather than in the constructor, so the SelectedIndex
        /// assignments below fire comboImportType_SelectedIndexChanged while _Loading is still
        /// true: the field list is built, but nothing is parsed.
        /// </summary>
        private void frmTextImportDialog_Shown(object sender, EventArgs e)
        {
            AnalyticsService.Instance.TrackFormView(this);

            comboImportType.Properties.Items.AddRange(SPTextImporter.ImportTypes());

            switch (_ImportMode)
            {
                case ImportMode.All:
                    comboImportType.SelectedIndex = 1;
                    break;

                case ImportMode.Points:
                    comboImportType.SelectedIndex = 2;
                    comboImportType.Enabled = false;
                    break;

                case ImportMode.Polyline:
                    comboImportType.SelectedIndex = 0;
                    comboImportType.Enabled = false;
                    break;

                case ImportMode.LineAndPoints:
                    comboImportType.SelectedIndex = 0;
                    disabledItems.Add(strResources.stImportBlastholes);
                    break;
            }

            // The saved tolerance passes through UnitsMgr.Convert for display and back through
            // ConvertExternal in FormClosing, with 0.01 used when nothing is stored.
            spinDuplicateHole.Value = (decimal)UnitsMgr.Convert(AppUtils.UserData.asDouble("TextImport/DuplicateHoleCheck", 0.01), UnitType.Length);
            chkUpdate.Checked = AppUtils.UserData.asBool("TextImport/AllowUpdateImportHoles", true);
            chkAllowDuplicate.Checked = AppUtils.UserData.asBool("TextImport/AllowDuplicateHoles", false);
            labelUnitStr.Text = UnitsMgr.UnitStr(UnitType.Length);
            dateTimeOfMeasurement.DateTime = DateTime.Now;

            gridData.DataSource = _DataTable;

            // Cleared before the preset file is opened, so that later control changes re-parse;
            // the load below calls ShowData directly.
            _Loading = false;

            // On any error the message is shown and _Importer is reset to null, leaving
            // UpdateEnableState to disable the mapping and import controls.
            if (_InputFileFilename != "")
            {
                editFilename.Text = _InputFileFilename;
                editFilename.Enabled = false;
                try
                {
                    Stream stream;
                    if ((stream = System.IO.File.OpenRead(_InputFileFilename)) != null)
                    {
                        _Importer = new SPTextImporter(_Project, stream);
                        ShowData();
                        stream.Close();
                    }
                }
                catch (Exception ex)
                {
                    XtraMessageBox.Show(strResources.stFileAccessError + ex.Message);
                    _Importer = null;
                }
            }

            UpdateEnableState();
        }

        /// <summary>
        /// Loads an .spm template; the extension test is an exact, case-sensitive comparison, so
        /// "a.SPM" is rejected. The button is enabled only once a file is loaded, so ShowData has
        /// an importer.
        /// </summary>
        private void btnLoadTemplate_Click(object sender, EventArgs e)
        {
            using (var fileSelect = new OpenFileDialog())
            {
                fileSelect.InitialDirectory = AppUtils.GetAppDataSubfolder("Templates");
                fileSelect.Filter = Utilities.BuildFilterAllFiles(strResources.stFilterTemplateFiles, "*.spm");

                if (fileSelect.ShowDialog() == DialogResult.OK)
                {
                    if (Path.GetExtension(fileSelect.FileName) != ".spm")
                    {
                        MessageBoxEnh.Show((string.Format(strResources.stFileIsNotType,"spm")));
                        return;
                    }
                    Stream stream;
                    if ((stream = fileSelect.OpenFile()) != null)
                    {
                        try
                        {
                            // Order: apply the template to the controls, re-parse with the full
                            // format, then rebuild the field list so fields mapped by the template
                            // drop out of it.
                            ShowFormat(SPTextImporterFormat.Load(stream));
                            ShowData();
                            BuildAvailableFields();
                        }
                        finally
                        {
                            stream.Close();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the current GetFormat result, including the column-to-field mapping in _Fields,
        /// to the chosen .spm file.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            using (var fileSelect = new SaveFileDialog())
            {
                fileSelect.DefaultExt = "spm";
                fileSelect.Filter = Utilities.BuildFilterAllFiles(strResources.stFilterTemplateFiles, "*.spm");
                fileSelect.InitialDirectory = AppUtils.GetAppDataSubfolder("Templates");

                if (fileSelect.ShowDialog() == DialogResult.OK)
                {
                    Stream stream;
                    if ((stream = fileSelect.OpenFile()) != null)
                    {
                        try
                        {
                            var format = GetFormat();
                            format.Save(stream);
                        }
                        finally
                        {
                            stream.Close();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs on every close, OK or cancel, storing the window size and the three hole-related
        /// settings that Shown reads back.
        /// </summary>
        private void frmTextImportDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            _UIPrefs.Save();
            AppUtils.UserData.SetDouble("TextImport/DuplicateHoleCheck",
                UnitsMgr.ConvertExternal((double)spinDuplicateHole.Value, UnitType.Length));
            AppUtils.UserData.SetValue("TextImport/AllowUpdateImportHoles", chkUpdate.Checked);
            AppUtils.UserData.SetValue("TextImport/AllowDuplicateHoles", chkAllowDuplicate.Checked);
        }

        /// <summary>
        /// A single left click selects the item and starts a copy drag carrying its text as a
        /// string; gridData_DragEnter and gridData_DragOver accept only string data over a column.
        /// </summary>
        private void listBoxFields_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && e.Clicks == 1)
            {
                Point point = new Point(e.X, e.Y);
                int index = listBoxFields.IndexFromPoint(point);
                if (index >= 0)
                {
                    listBoxFields.SelectedIndex = index;
                    listBoxFields.DoDragDrop(listBoxFields.Items[index].ToString(), DragDropEffects.Copy);
                }
            }
        }

        /// <summary>
        /// Maps the selected list item to the focused column, or to column 0 when none is focused,
        /// using VisibleIndex as the _Fields index, then re-parses and refreshes the list.
        /// </summary>
        private void listBoxFields_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (this.listBoxFields.SelectedIndex == -1)
                return;

            // Which column?
            var focusedCol = this.gridViewData.FocusedColumn;
            var index = focusedCol != null? focusedCol.VisibleIndex : 0;

            _Fields[index] = listBoxFields.SelectedItem.ToString();
            ShowData();

            // ShowColumn moves focus one column right; the check below then focuses the column
            // after index as well, when one exists.
            ShowColumn(index);
            BuildAvailableFields();
            // Move to next column
            if (index < this.gridViewData.VisibleColumns.Count - 1)
                this.gridViewData.FocusedColumn = this.gridViewData.VisibleColumns[index + 1];
        }

        /// <summary>
        /// Uses the same test as gridData_DragOver, so the copy cursor appears only while the drag
        /// is over a column.
        /// </summary>
        private void gridData_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = e.Data?.GetDataPresent(typeof(string)) == true && CanDragDropOnGridData(e) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        /// <summary>
        /// Writes the dropped text into _Fields at the column's ColumnHandle; SetupGrid adds
        /// columns in index order, so the handle matches the colN position. Dropping the skip entry
        /// stores the skip text, which shows as "?".
        /// </summary>
        private void gridData_DragDrop(object sender, DragEventArgs e)
        {
            var text = e.Data.GetData("System.String", true)?.ToString();
            var column = GetGridDataColumnUnderMouseCursor(e);

            if (!string.IsNullOrWhiteSpace(text) && column != null)
            {
                _Fields[column.ColumnHandle] = text;
                ShowData();
                gridViewData.FocusedColumn = column;
                BuildAvailableFields();
            }
        }

        /// <summary>
        /// Re-evaluated on every move, so the effect switches between Copy and None as the cursor
        /// crosses columns and blank areas.
        /// </summary>
        private void gridData_DragOver(object sender, DragEventArgs e)
        {
            e.Effect = e.Data?.GetDataPresent(typeof(string)) == true && CanDragDropOnGridData(e) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        /// <summary>
        /// Shared by the delimiter, thousands and decimal combos; any of them changing re-parses
        /// the file.
        /// </summary>
        private void comboDelimiter_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_Loading)
            {
                ShowData();
            }
        }

        private void spinHeaderLines_EditValueChanged(object sender, EventArgs e)
        {
            if (!_Loading)
            {
                ShowData();
            }
        }

        /// <summary>
        /// The field list depends on the type, so it is rebuilt even while loading; parsing and
        /// enable state wait until Shown has finished.
        /// </summary>
        private void comboImportType_SelectedIndexChanged(object sender, EventArgs e)
        {
            BuildAvailableFields();
            if (!_Loading)
            {
                ShowData();
                UpdateEnableState();
            }
        }

        /// <summary>
        /// btnImport carries DialogResult OK, so the form closes after this handler unless a step
        /// sets it back to None, which each failure path does so the user can correct input.
        /// </summary>
        private void btnImport_Click(object sender, EventArgs e)
        {
            _Importer.AllowUpdate = chkUpdate.Checked;
            _Importer.AllowDuplcates = chkAllowDuplicate.Checked;

            string err;
            if (!Validate(out err))
            {
                MessageBoxEnh.Show(err);
                this.DialogResult = DialogResult.None;
                return;
            }

            if (!_Importer.Validate(out err))
            {
                MessageBoxEnh.Show(err);
                this.DialogResult = DialogResult.None;
                return;
            }

            switch (_ImportMode)
            {
                case ImportMode.All:
                    // If the chosen date is not today, the time becomes noon of that date;
                    // otherwise the picked time is kept, which defaults to the moment Shown ran.
                    // Picking yesterday at 08:15 gives yesterday at 12:00.
                    DateTime date = dateTimeOfMeasurement.DateTime.Date != DateTime.Now.Date ?
                        dateTimeOfMeasurement.DateTime.Date.AddHours(12.0) : dateTimeOfMeasurement.DateTime;
                    if (!_Importer.Import(_Project, date, chkImportAsGroup.Checked))
                    {
                        this.DialogResult = DialogResult.None;
                        return;
                    }
                    break;

                case ImportMode.Polyline:
                    _PolylineResult = _Importer.ImportPolyline();
                    break;

                case ImportMode.Points:
                    _PointsResult = _Importer.ImportPoints();
                    break;

                // Chooses by comparing the selected item's text with resource strings; if neither
                // matches, both results stay null and Execute returns empty containers.
                case ImportMode.LineAndPoints:
                    if ((string)comboImportType.SelectedItem == strResources.stImportPolyline)
                    {
                        _PolylineResult = _Importer.ImportPolyline();
                    }
                    else if ((string)comboImportType.SelectedItem == strResources.stImportPoints)
                    {
                        _PointsResult = _Importer.ImportPoints();
                    }
                    break;
            }
        }

        /// <summary>
        /// Opens the file dialog in the last used folder, creates a new importer from the chosen
        /// file and previews it; on any error it shows the message and clears _Importer. The folder
        /// is remembered even when loading fails.
        /// </summary>
        private void editFilename_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            using (var fileSelect = new OpenFileDialog())
            {
                fileSelect.Filter = _InputFileFilter;
                fileSelect.InitialDirectory = AppUtils.UserData.asString("TextImport/LastFolder", "");

                if (fileSelect.ShowDialog() == DialogResult.OK)
                {
                    editFilename.Text = fileSelect.FileName;
                    try
                    {
                        Stream stream;
                        if ((stream = fileSelect.OpenFile()) != null)
                        {
                            _Importer = new SPTextImporter(_Project, stream);
                            ShowData();
                            stream.Close();
                        }
                    }
                    catch (Exception ex)
                    {
                        XtraMessageBox.Show(strResources.stFileAccessError + ex.Message);
                        _Importer = null;
                    }
                    AppUtils.UserData.SetValue("TextImport/LastFolder",
                                               Path.GetDirectoryName(fileSelect.FileName));
                }
            }
            UpdateEnableState();
        }

	/// <summary>
	/// Re-evaluates only the enable state, so a typed path changes whether Import is available but
	/// does not load the file.
	/// </summary>
	private void editFilename_EditValueChanged(object sender, EventArgs e)
        {
            UpdateEnableState();
        }

        /// <summary>
        /// Paints every cell of the focused column with the focused-cell appearance and all other
        /// cells with the even-row appearance, so the whole column looks selected instead of a
        /// single cell.
        /// </summary>
        private void gridViewData_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            DevExpress.XtraGrid.Views.Grid.GridViewAppearances v = ((DevExpress.XtraGrid.Views.Grid.ViewInfo.GridViewInfo)this.gridViewData.GetViewInfo()).PaintAppearance;
            AppearanceObject obj = e.Column == this.gridViewData.FocusedColumn ? v.FocusedCell : v.EvenRow;

            // Update the cell appearance settings
            e.Appearance.BackColor = obj.BackColor;
            e.Appearance.BackColor2 = obj.BackColor2;
            e.Appearance.BorderColor = obj.BorderColor;
            e.Appearance.Font = obj.Font;
            e.Appearance.FontSizeDelta = obj.FontSizeDelta;
            e.Appearance.FontStyleDelta = obj.FontStyleDelta;
            e.Appearance.ForeColor = obj.ForeColor;
            e.Appearance.GradientMode = obj.GradientMode;
            e.Appearance.Image = obj.Image;
        }

        /// <summary>
        /// Draws the focused column's header in the hot state to match the highlighted cells.
        /// </summary>
        private void gridViewData_CustomDrawColumnHeader(object sender, DevExpress.XtraGrid.Views.Grid.ColumnHeaderCustomDrawEventArgs e)
        {
            if (e.Column == this.gridViewData.FocusedColumn)
            {
                e.Info.State = ObjectState.Hot;
            }
        }

        /// <summary>
        /// Repaints the whole view so the column highlight from the custom draw handlers follows
        /// the focus.
        /// </summary>
        private void gridViewData_FocusedColumnChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventArgs e)
        {
            this.gridViewData.Invalidate();
        }

        /// <summary>
        /// A click on a column header focuses that column, which is the column the double-click
        /// mapping targets.
        /// </summary>
        private void gridViewData_MouseDown(object sender, MouseEventArgs e)
        {
            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hInfo = gridViewData.CalcHitInfo(e.Location);

            if (hInfo.InColumnPanel && hInfo.Column != null)
            {
                this.gridViewData.FocusedColumn = hInfo.Column;
            }
        }

        /// <summary>
        /// Replaces the grid's column menu with a single Clear item, disabled when the column's
        /// caption is "?", that is, when it has no field mapped.
        /// </summary>
        private void gridViewData_PopupMenuShowing(object sender, DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs e)
        {
            if (e.MenuType == DevExpress.XtraGrid.Views.Grid.GridMenuType.Column)
            {
                var columnMenu = e.Menu as DevExpress.XtraGrid.Menu.GridViewColumnMenu;
                // Clear the menu items and add in our own
                columnMenu.Items.Clear();
                if (columnMenu.Column != null)
                {
                    var item = new DXMenuItem(strResources.stImportClearColumn, OnResetHeadingClick);
                    item.Enabled = columnMenu.Column.Caption != "?";
                    item.Tag = columnMenu.Column;
                    columnMenu.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// Sets the column's mapping back to the skip text, re-parses, refocuses the column and
        /// rebuilds the list so the cleared field becomes available again.
        /// </summary>
        private void OnResetHeadingClick(object sender, EventArgs e)
        {
            var item = sender as DXMenuItem;
            var column = item.Tag as DevExpress.XtraGrid.Columns.GridColumn;
            var index = column != null ? column.VisibleIndex : 0;
            _Fields[index] = strResources.stImportSkipColumn;
            ShowData();
            this.gridViewData.FocusedColumn = this.gridViewData.Columns[index];
            BuildAvailableFields();
        }

        #endregion

        /// <summary>
        /// Grays items listed in disabledItems; drawing alone does not block them,
        /// comboImportType_EditValueChanging does.
        /// </summary>
        private void comboImportType_DrawItem(object sender, ListBoxDrawItemEventArgs e)
        {
            if (disabledItems.Contains((e.Item).ToString()))
            {
                e.Appearance.ForeColor = Color.Gray;
            }
        }

        /// <summary>
        /// Cancels any change to a grayed item, so in LineAndPoints mode that type cannot be
        /// selected.
        /// </summary>
        private void comboImportType_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            //Don't allow changing the value to a disabled one!
            if (e.NewValue != null && disabledItems.Contains((e.NewValue).ToString()))
            {
                e.Cancel = true;
            }
        }
    }
}
