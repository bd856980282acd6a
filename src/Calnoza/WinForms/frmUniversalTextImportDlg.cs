/*
 * Shows a modal dialog that previews a delimited text file, lets the user map its columns onto a
 * caller-defined list of fields, and parses every data line into typed object arrays. Execute
 * unpacks semicolon-separated field names, types, mandatory flags and display names, plus a
 * template string holding the header count, delimiter and per-column map. It then runs the dialog
 * and writes the edited template back. TestReadFile reads the file twice, rebuilding the grid
 * around _FieldsMap, and dragging or double-clicking a field calls SetField to edit that map in
 * place. On OK, FormClosing runs ValidateImport on the preview rows and then Import on the whole
 * file; templates can also be saved to and loaded from files.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Base;

using Calnoza.Utils.IO;
using Calnoza.Utils;

#endregion

namespace Calnoza.WinForms
{
    /// <summary>
    /// A versatile dialog for Ascii file import
    /// </summary>
    public partial class frmUniversalTextImportDlg : DevExpress.XtraEditors.XtraForm
    {

        #region Private members

        /// <summary>
        /// Default extension for the template open and save dialogs; TEMPLATE_SEARCH below is the
        /// matching filter pattern.
        /// </summary>
        private const string TEMPLATE_EXT = ".sp6uti";
        private const string TEMPLATE_SEARCH = "*.sp6uti";

        // these are given
        private string _Filename;                       // ASCII file containing the text to import
        /// <summary>
        /// A name ending in "+" marks a multi-field that spreads over every column from its first
        /// position to the right. _Types, _Mandatory and _DisplayNames are indexed in step with
        /// this array.
        /// </summary>
        private string[] _FieldNames;                   // Names of the strings corresponding to mandatory and optional fields
        private string[] _DisplayNames;                 // User display for header part of detail view
        private Type[] _Types;                          // Types of the fields
        private bool[] _Mandatory;                      // True if field is mandatory
        /// <summary>
        /// Stays null until Import runs; Execute hands it out only when the dialog closes with OK.
        /// </summary>
        private List<object[]> _Results;                // After dialog is done contains the output objects
        /// <summary>
        /// Limit on assigned columns enforced by SetField; zero or a negative value disables the
        /// check.
        /// </summary>
        private int _MaxFields;                         // Maximum number of fields (only for delimited text files)

        // these define the import settings (user input)
        private int _NHeader;                           // Number of header lines 
        /// <summary>
        /// Either any single character taken from the template in Execute or a load, or comma, tab,
        /// pipe or space from the delimiter combo.
        /// </summary>
        private Char _Delimiter;                        // String for separating the text lines into fields, PLUS double quotes
        /// <summary>
        /// One entry per file column: an empty string means not yet assigned (caption "?"), "?"
        /// means the column is ignored, anything else is a field name. TestReadFile resets its
        /// length to the widest line on every read.
        /// </summary>
        private string[] _FieldsMap;                    // A string representation of the chosen mapping

        // UI preferences
        UserInterfacePrefsMgr _UIPrefs;

        #endregion

        #region Static methods

        /// <summary>
        /// Import the text file specified by "filename" with the given textMap 
        /// and return true if the importing worked, false otherwise. Any 
        /// changes to the template will be returned in "template". 
        /// </summary>
        /// <param name="parent">The parent window</param>
        /// <param name="filename"></param>
        /// <param name="fields"></param>
        /// <param name="displayNames"></param>
        /// <param name="types"></param>
        /// <param name="mandatory"></param>
        /// <param name="maxFields">Maximum number of fields - if only a few are specified, use them all, up to this number</param>
        /// <param name="template">input/output - a string obtained with ToString() from a UniversalTextImportTemplate object</param>
        /// <param name="results"></param>
        /// <returns></returns>
        public static bool Execute(IWin32Window parent, string filename, string fields, string displayNames, string types, string mandatory, int maxFields, 
            ref string template, out List<object[]> results)
        {
            // results stays null on both paths that return false.
            results = null;
            if (!File.Exists(filename))
                return false;
            using (frmUniversalTextImportDlg frmUV = new frmUniversalTextImportDlg())
            {
                // process the column names and types
                frmUV._FieldNames = fields.Split(';');
                // The type, mandatory and display arrays always get one slot per field name,
                // whatever the lengths of the other lists.
                frmUV._Types = new Type[frmUV._FieldNames.Length];
                frmUV._Mandatory = new bool[frmUV._FieldNames.Length];
                frmUV._DisplayNames = new string[frmUV._FieldNames.Length];
                frmUV._MaxFields = maxFields;
                string[] types_arr = types.Split(';');
                string[] mandatory_arr = mandatory.Split(';');
                string[] displayNames_arr = displayNames.Split(';');
                // Missing entries fall back: type to string, mandatory to true, display name to
                // the field name. For example fields "x;y;z", types "int" and mandatory "false"
                // give an optional int x and mandatory strings y and z.
                for (int i = 0; i < frmUV._FieldNames.Length; i++)
                {
                    if (i < types_arr.Length)
                        frmUV._Types[i] = frmUV.TypeFromString(types_arr[i]);
                    else
                        frmUV._Types[i] = typeof(string);
                    frmUV._Mandatory[i] = true;
                    if (i < mandatory_arr.Length)
                        frmUV._Mandatory[i] = (mandatory_arr[i].ToLower().Trim() == "true");
                    if (i < displayNames_arr.Length)
                        frmUV._DisplayNames[i] = displayNames_arr[i];
                    else
                        frmUV._DisplayNames[i] = frmUV._FieldNames[i];
                }
                // The template layout is "header lines;delimiter;map0;map1;...". A header count
                // that does not parse leaves _NHeader at zero. For example "2;|;a;?;b" gives two
                // header lines, a pipe delimiter and the map a, ignored, b.
                string[] temp_arr = template.Split(';');
                int n;
                if (temp_arr.Length > 0 && int.TryParse(temp_arr[0], out n))
                    frmUV._NHeader = n;
                // Comma is kept unless the second part is exactly one character long.
                frmUV._Delimiter = ',';
                if (temp_arr.Length > 1)
                    if (temp_arr[1].Length == 1)
                        frmUV._Delimiter = temp_arr[1][0];
                if (temp_arr.Length > 2)
                {
                    frmUV._FieldsMap = new string[temp_arr.Length - 2];
                    for (int i = 2; i < temp_arr.Length; i++)
                        frmUV._FieldsMap[i - 2] = temp_arr[i];
                } 
                frmUV._Filename = filename;

                // Show Dialog
                if (frmUV.ShowDialog(parent) == DialogResult.OK)
                {
                    results = frmUV._Results;
                    // The template is rebuilt from the dialog's final state in the same layout
                    // parsed above, so the caller can pass it back next time.
                    template = frmUV._NHeader.ToString() + ";" + frmUV._Delimiter.ToString();
                    for (int i = 0; i < frmUV._FieldsMap.Length; i++)
                        template += ";" + frmUV._FieldsMap[i];
                    // True is returned even when Import reported a parse error, because
                    // FormClosing does not cancel the close for those.
                    return true;
                }
                else
                    return false;
            }
        }


        #endregion

        #region Construction

        /// <summary>
        /// Set to false only in the Shown handler; until then TestReadFile returns at once, so
        /// control changes made while the form is set up do not read the file.
        /// </summary>
        private bool _StartUp = true;
        /// <summary>
        /// Preview table bound to gridData; SetupGrid rebuilds its columns and ValidateImport
        /// checks types against its rows.
        /// </summary>
        private DataTable _DataTable = new DataTable();
        /// <summary>
        /// Starts with an empty map so TestReadFile can size it when Execute supplies none.
        /// </summary>
        public frmUniversalTextImportDlg()
        {
            InitializeComponent();
            _FieldsMap = new string[0];
            _Results = null;
            _UIPrefs = new UserInterfacePrefsMgr(this);
        }

        private void frmUniversalTextImportDlg_Shown(object sender, EventArgs e)
        {
            _UIPrefs.RememberForm(UIPrefsFormResize.PositionAndSize);
            gridData.DataSource = _DataTable;
            // SetControls runs while _StartUp is still true, so the spinner and combo handlers it
            // may trigger skip the file read; the single read happens after the flag is cleared.
            SetControls();
            _StartUp = false;

            // Make an initial attempt to read the file
            TestReadFile();
        }


        #endregion


        #region Closing

        /// <summary>
        /// Only an OK close does anything here. A failed validation cancels the close and keeps the
        /// dialog open; an import error is shown but the dialog still closes, and UI preferences
        /// are saved either way.
        /// </summary>
        private void frmUniversalTextImportDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                if (!ValidateImport())
                {
                    e.Cancel = true;
                    return;
                }
                string error;
                if (!Import(out error))
                    MessageBoxEnh.Show(error, Properties.StrResources.stImportCompleteErr);
                _UIPrefs.Save();
            }
        }


        #endregion


        #region GUI and Events

        /// <summary>
        /// Pushes _NHeader and _Delimiter into the controls and refills the field list. Item 0 is
        /// the ignore entry, so list index k stands for _FieldNames[k - 1]; the drag and
        /// double-click handlers rely on that offset. A delimiter outside the four combo choices
        /// leaves the combo's selection unchanged.
        /// </summary>
        private void SetControls()
        {

            // set the editNPreData control to the number of pre-rows
            editNHeader.Value = _NHeader;

            // print the delimiters onto to cbxDelimiter
            listBoxFields.Items.Clear();
            listBoxFields.Items.Add(Properties.StrResources.stIgnoreBrackets);
            if (_Delimiter == ' ')
                cbxDelimiter.SelectedIndex = 3;
            else if (_Delimiter == '|')
                cbxDelimiter.SelectedIndex = 2;
            else if (_Delimiter == '\t')
                cbxDelimiter.SelectedIndex = 1;
            else if (_Delimiter == ',')
                cbxDelimiter.SelectedIndex = 0;

            for (int i = 0; i < _FieldNames.Length; i++)
                if (i < _Mandatory.Length && _Mandatory[i])
                    listBoxFields.Items.Add(_DisplayNames[i] + "*");
                else
                    listBoxFields.Items.Add(_DisplayNames[i]);
        }


        /// <summary>
        /// Comparison is trimmed and case-insensitive; any unrecognised name maps to string.
        /// </summary>
        private Type TypeFromString(string s)
        {
            if (s.ToLower().Trim() == "int")
                return typeof(int);
            if (s.ToLower().Trim() == "bool")
                return typeof(bool);
            if (s.ToLower().Trim() == "double")
                return typeof(double);
            if (s.ToLower().Trim() == "float")
                return typeof(float);
            return typeof(string);
        }

        /// <summary>
        /// Rebuilds the preview from the current header count and delimiter. The first pass lists
        /// the header lines, then scans every remaining line for the widest one; _FieldsMap is
        /// resized to that width, keeping entries by position, and the grid is rebuilt. For
        /// example, a map a;b;c;d over a three-field-wide file becomes a;b;c, and a map of just a
        /// becomes a plus two empty entries.
        /// </summary>
        private void TestReadFile()
        {
            if (_StartUp)
                return;

            // Open the file for reading
            using (CSVReader cf = new CSVReader(_Filename))
            {
                cf.Delimiter = _Delimiter;

                // Show the delimiter and display pre-header text
                lbxHeader.Items.Clear();
                if (_NHeader == 0)
                    lbxHeader.Items.Add(Properties.StrResources.stNoHeaderBrackets);
                // Header lines past the end of the file are skipped, so the list can hold fewer
                // than _NHeader items.
                for (int i = 0; i < _NHeader; i++)
                {
                    string s = cf.GetLine();
                    if (s != null)
                        lbxHeader.Items.Add(s);
                }

                // Now look at the fields that actually exist in the data 
                int max_fields = 0;
                string[] item_strings = cf.GetCSVLine();
                while (item_strings != null)
                {
                    if (max_fields < item_strings.Length)
                        max_fields = item_strings.Length;
                    item_strings = cf.GetCSVLine();
                }
                string[] fieldsMap = new string[max_fields];
                for (int i = 0; i < max_fields; i++)
                    if (i < _FieldsMap.Length)
                        fieldsMap[i] = _FieldsMap[i];
                    else
                        fieldsMap[i] = "";
                _FieldsMap = fieldsMap;
                SetupGrid(max_fields);

            }

            // Read the data again, but now top to bottom
            using (CSVReader cf = new CSVReader(_Filename))
            {
                cf.Delimiter = _Delimiter;
                // Skipping the same header lines makes row 0 of the table the first data line.
                cf.SkipLines(_NHeader);
                // The preview stops at 5000 rows; lines with no fields are not added.
                while (!cf.EOF && _DataTable.Rows.Count < 5000)
                {
                    string[] item_strings = cf.GetCSVLine();
                    if (item_strings.Length == 0)
                        continue;
                    DataRow dataRow = _DataTable.NewRow();
                    for (int j = 0; j < item_strings.Length; j++)
                        dataRow[j] = item_strings[j];
                    _DataTable.Rows.Add(dataRow);
                }
            }

            gridData.RefreshDataSource();
 
        }
        private void editNHeader_ValueChanged(object sender, EventArgs e)
        {
            // editNHeader holds whole numbers only (IsFloatValue is false) and is capped at 1000
            // in the designer.
            _NHeader = (int)editNHeader.Value;
            TestReadFile();
        }

        private void cbxDelimiter_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 is comma, 1 tab, 2 pipe and 3 space, mirroring SetControls; any other index
            // falls back to comma.
            switch (cbxDelimiter.SelectedIndex)
            {
                case 1: _Delimiter = '\t'; break;
                case 2: _Delimiter = '|'; break;
                case 3: _Delimiter = ' '; break;
                default: _Delimiter = ','; break;
            }
            TestReadFile();
        }

        private void listBoxFields_MouseDown(object sender, MouseEventArgs e)
        {
            // A single left click selects the item under the pointer and starts a drag carrying
            // index - 1 as an Int32: -1 for the ignore entry, otherwise the field's position in
            // _FieldNames. The second click of a double click does not start a drag, leaving it to
            // MouseDoubleClick.
            if (e.Button == MouseButtons.Left && e.Clicks == 1)
            {
                Point dragPoint = new Point(e.X, e.Y);
                int index = listBoxFields.IndexFromPoint(dragPoint);
                if (index >= 0)
                {
                    listBoxFields.SelectedIndex = index;
                    listBoxFields.DoDragDrop(index - 1, DragDropEffects.Copy);
                }
            }
        }

        /// <summary>
        /// Places the selected field in the leftmost unassigned column; nothing happens when every
        /// column is already assigned or ignored.
        /// </summary>
        private void listBoxFields_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (listBoxFields.SelectedIndex == -1)
                return;
            int i = FirstVacantColumn();
            if (i == -1)
                return;
            SetField(i, listBoxFields.SelectedIndex - 1);
            UpdateColumns();
        }

        /// <summary>
        /// Sets column captions from _FieldsMap. At the first multi-field, that column and every
        /// column to its right get its display name with a 1-based counter, and the loop ends. For
        /// example with display names A and V, the map a;v+;v+ gives captions A, V [1], V [2]. A
        /// name missing from _FieldNames leaves the caption unchanged.
        /// </summary>
        private void UpdateColumns()
        {
            // Needs _FieldsMap to have at least as many entries as the grid has columns, which
            // TestReadFile ensures before SetupGrid calls here.
            for (int i = 0; i < gridView1.Columns.Count; i++)
                if (_FieldsMap[i] == "")
                    gridView1.Columns[i].Caption = "?";
                else if (_FieldsMap[i] == "?")
                    gridView1.Columns[i].Caption = Properties.StrResources.stIgnoreBrackets;
                else
                {
                    int index = Array.IndexOf(_FieldNames, _FieldsMap[i]);
                    if (index >= 0)
                    {
                        if (_FieldsMap[i].EndsWith("+"))
                        {
                            int start_i = i;
                            string caption = _DisplayNames[index] + " ";
                            for (; i < gridView1.Columns.Count; i++)
                                gridView1.Columns[i].Caption = caption + "[" + (i - start_i + 1).ToString() + "]";
                            break;
                        }
                        else
                            gridView1.Columns[i].Caption = _DisplayNames[index];
                    }
                }
        }


        /// <summary>
        /// Returns the index of the first empty entry, or -1 if none; "?" counts as occupied.
        /// </summary>
        private int FirstVacantColumn()
        {
            int column = 0;
            foreach (string field in _FieldsMap)
            {
                if (field.Equals(""))
                    return column;
                column++;
            }
            return -1;
        }

        /// <summary>
        /// Gives the preview table numCols string columns named col0, col1, ... and adds one grid
        /// column per data column in the same order, since AutoPopulateColumns is off in the
        /// designer. The matching order lets the drop handler use a grid column's handle as the
        /// _FieldsMap index.
        /// </summary>
        private void SetupGrid(int numCols)
        {

            // Create the data table and assign columns
            _DataTable.Rows.Clear();
            _DataTable.Columns.Clear();
            for (int i = 0; i < numCols; i++)
            {
                DataColumn col = new DataColumn("col" + i.ToString(), Type.GetType("System.String"));
                col.Caption = "col" + i.ToString();
                _DataTable.Columns.Add(col);
            }

            // Create the grid columns
            gridView1.BeginUpdate();
            gridView1.Columns.Clear();
            for (int i = 0; i < numCols; i++)
            {
                GridColumn gridCol = new GridColumn();
                gridCol.FieldName = "col" + i.ToString();
                gridCol.Width = 70;
                gridCol.Visible = true;
                gridCol.VisibleIndex = i;
                gridView1.Columns.Add(gridCol);
            }
            gridView1.EndUpdate();
            UpdateColumns();
        }

        /// <summary>
        /// Accepts a copy only over the column header panel and only for the Int32 payload started
        /// by listBoxFields_MouseDown; otherwise the effect is left as it was.
        /// </summary>
        private void gridData_DragEnter(object sender, DragEventArgs e)
        {
            // Map the point returned by the DragEnter event to the grid's coordinates. 
            GridHitInfo hitInfo = gridView1.CalcHitInfo(this.gridData.PointToClient(new Point(e.X, e.Y)));
            if (hitInfo.InColumnPanel && e.Data.GetDataPresent(typeof(Int32)))
                e.Effect = DragDropEffects.Copy;
        }
        /// <summary>
        /// Drops the dragged field, or -1 for ignore, onto the column under the pointer and
        /// refreshes the captions.
        /// </summary>
        private void gridData_DragDrop(object sender, DragEventArgs e)
        {
            int i = (int)e.Data.GetData("System.Int32", true);

            GridHitInfo hitInfo = gridView1.CalcHitInfo(this.gridData.PointToClient(new Point(e.X, e.Y)));
            if (hitInfo.InColumnPanel)
            {
                SetField(hitInfo.Column.ColumnHandle, i);
                UpdateColumns();
            }
        }

        /// <summary>
        /// Assigns field value (an index into _FieldNames, or -1 for ignore) to column ifield. Each
        /// field name may sit in one place only, so earlier columns holding it are cleared first; a
        /// multi-field run covering ifield is cleared whole, and a multi-field being placed fills
        /// from that run's left end, or ifield, to the last column. For example, map a;;; with
        /// multi-field v+ dropped on column 1 becomes a;v+;v+;v+.
        /// </summary>
        private void SetField(int ifield, int value)
        {

            // Get rid of the previous assignment for this value
            for (int i = 0; i < _FieldsMap.Length; i++)
                if (value >= 0 && _FieldsMap[i] == _FieldNames[value])
                    _FieldsMap[i] = "";


            // Is this a multi-field? If so, find the left most index of the multifield 
            int left_index = ifield;
            // left_index walks back over the contiguous "+" entries so the whole run is cleared
            // even when the drop lands mid-run.
            if (_FieldsMap[left_index].EndsWith("+"))
            {
                while (left_index > 0 && _FieldsMap[left_index - 1].EndsWith("+"))
                    left_index--;
                for (int i = left_index; i < _FieldsMap.Length && _FieldsMap[i].EndsWith("+"); i++)
                    _FieldsMap[i] = "";
            }

            // Set this value to its new value
            if (value == -1)
                _FieldsMap[ifield] = "?";
            else if (_FieldNames[value].EndsWith("+"))
                for (; left_index < _FieldsMap.Length; left_index++)
                    _FieldsMap[left_index] = _FieldNames[value];
            else
                _FieldsMap[ifield] = _FieldNames[value];

            // If we've exceeded the number of max fields, say because the
            // file format has more fields in it than is specified in exe,
            //  then find the first non-mandatory field and take it away.
            int num_pairs = 0;
            foreach (string f in _FieldsMap)
                if (f != "?" && f != "")
                    num_pairs++;
            // Only the first column holding a non-mandatory field is switched to "?", so one call
            // removes at most one assignment; each multi-field column counts separately. For
            // example with _MaxFields 2 and columns mapped to mandatory a, optional b and
            // mandatory c, the count is 3 and b's column becomes ignored.
            if (_MaxFields > 0 && num_pairs > _MaxFields)
            {
                int i = 0;
                while (i < _FieldsMap.Length)
                {
                    int index = Array.IndexOf(_FieldNames, _FieldsMap[i]);
                    if (index > -1 && !_Mandatory[index])
                    {
                        _FieldsMap[i] = "?";
                        break;
                    }
                    i++;
                }
            }
        }

        private void gridData_DragOver(object sender, DragEventArgs e)
        {
            // Map the point returned by the DragEnter event to the grid's coordinates. 
            GridHitInfo hitInfo = gridView1.CalcHitInfo(this.gridData.PointToClient(new Point(e.X, e.Y)));
            if (hitInfo.InColumnPanel && e.Data.GetDataPresent(typeof(Int32)))
                e.Effect = DragDropEffects.Copy;
        }

        /// <summary>
        /// Validate fields for presence of mandatory fields and type consistency
        /// Return true if there's no problem with the file
        /// </summary>
        /// <returns></returns>
        private bool ValidateImport()
        {
            // mandatory fields must be present
            for (int i = 0; i < _FieldNames.Length; i++)
                if (i < _Mandatory.Length && _Mandatory[i])
                {
                    // A mandatory field passes if its exact name appears in any map entry, so a
                    // multi-field present in several columns passes too.
                    if (Array.IndexOf(_FieldsMap, _FieldNames[i]) == -1)
                    {
                        MessageBoxEnh.Show(Properties.StrResources.stMissingMandField,
                            Properties.StrResources.stImportFormatError);
                        return false;
                    }
                }

            // validate types 
            for (int j = 0; j < _FieldsMap.Length; j++)
                if (_FieldsMap[j] != "" && _FieldsMap[j] != "?")
                {
                    // Type checks cover only the rows held in _DataTable, at most 5000; later rows
                    // are parsed only by Import, which reports failures without blocking the
                    // close.
                    int i = Array.IndexOf(_FieldNames, _FieldsMap[j]); // position in fieldNames

                    if (i > -1 && i < _Types.Length)
                        foreach (DataRow dr in _DataTable.Rows)
                        {
                            string t;
                            // Cells left DBNull by short lines count as empty, and empty values
                            // pass every type check.
                            if (dr[j] == DBNull.Value)
                                t = "";
                            else
                                t = (dr[j] as string).Trim().ToLower();
                            if (_Types[i] == typeof(int) && t != "")
                            {
                                int an;
                                if (!int.TryParse(t, out an))
                                {
                                    MessageBoxEnh.Show(String.Format(Properties.StrResources.stImportColError, t, _FieldsMap[j], Properties.StrResources.stIntegerNumber),
                                        Properties.StrResources.stImportFormatError);
                                    return false;
                                }
                            }
                            // double and float fields share the same parser here.
                            if (_Types[i] == typeof(double) || _Types[i] == typeof(float))
                                if (t != "")
                                {
                                    double af = 0.0;
                                    if (!CalnozaUtils.TryParseDoubleAU(t, out af))
                                    {
                                        MessageBoxEnh.Show(String.Format(Properties.StrResources.stImportColError, t, _FieldsMap[j], Properties.StrResources.stFloatingNumber),
                                            Properties.StrResources.stImportFormatError);
                                        return false;
                                    }
                                }
                            // Accepted flags, after trimming and lowercasing: y, n, yes, no, t, f,
                            // true, false, 0 and 1.
                            if (_Types[i] == typeof(bool) && t != "")
                                if (!(t == "y" || t == "n" || t == "yes" || t == "no" || t == "t" || t == "f"
                                    || t == "true" || t == "false" || t == "0" || t == "1"))
                                {
                                    MessageBoxEnh.Show(String.Format(Properties.StrResources.stImportColError, t, _FieldsMap[j], Properties.StrResources.stBoolFlag),
                                        Properties.StrResources.stImportFormatError);
                                    return false;
                                }
                        }
                }
            return true;
        }

        /// <summary>
        /// Import and generate the results list - once files close, these will be sent out to
        /// the import plugin
        /// </summary>
        /// <param name="error"></param>
        /// <returns></returns>
        private bool Import(out string error)
        {
            // Each call starts a fresh list holding one object[] per non-empty data line of the
            // whole file, not just the preview rows.
            _Results = new List<object[]>();
            bool res = true;
            error = "";

            // Try to read from the file the second time
            using (CSVReader cf = new CSVReader(_Filename))
            {
                cf.Delimiter = _Delimiter;
                cf.SkipLines(_NHeader);

                // save the multifields and add them as an array of double at the end
                int multifield_count = 0;
                // Counts "+" entries backward from the second-to-last map entry until one without
                // "+", so a trailing run of n multi-field columns yields n - 1 extra output slots.
                // For example map a;v+;v+;v+ checks entries 2, 1 and 0 and gives 2.
                for (int i = 0; i < _FieldsMap.Length - 1; i++)
                    if (_FieldsMap[_FieldsMap.Length - 2 - i].EndsWith("+"))
                        multifield_count++;
                    else
                        break;

                while (!cf.EOF)
                {
                    string[] item_strings = cf.GetCSVLine();
                    if (item_strings.Length == 0)
                        continue;
                    // Slots up to _FieldNames.Length - 1 follow field order; extra slots continue
                    // the last field name, taking its type and the columns right after its first
                    // map position. With fields a;v+ and the map above, o holds column 0, then
                    // columns 1, 2 and 3.
                    object[] o = new object[_FieldNames.Length + multifield_count];
                    for (int j = 0; j < _FieldNames.Length + multifield_count; j++)
                    {
                        o[j] = null;
                        int ind2;
                        int j2 = j;
                        if (j > _FieldNames.Length - 1)
                            j2 = _FieldNames.Length - 1;
                        if (j >= _FieldNames.Length)
                            ind2 = Array.IndexOf(_FieldsMap, _FieldNames[_FieldNames.Length - 1]) + j - _FieldNames.Length + 1;
                        else
                            ind2 = Array.IndexOf(_FieldsMap, _FieldNames[j]);
                        // A field with no map entry, or a line too short to reach its column,
                        // leaves the slot null.
                        if (ind2 >= 0 && ind2 < item_strings.Length)
                        {
                            // Values are parsed from trimmed lowercase text; only string fields
                            // keep the raw cell text.
                            string s = item_strings[ind2].Trim().ToLower();

                            if (_Types[j2] == typeof(int))
                            {
                                // We're doing this check again because the single fields might 
                                // occur before the multifield fields in the FieldsMap index
                                if (s != "")
                                {
                                    int i = 0;
                                    if (s != "" && !int.TryParse(s, out i))
                                    {
                                        // A parse failure does not stop the import: the slot gets
                                        // whatever the parser left in its output (0 for
                                        // int.TryParse), res turns false and error is overwritten,
                                        // so only the last failure is reported.
                                        res = false;
                                        error = string.Format(Properties.StrResources.stImportColError, s, _FieldNames[j2], Properties.StrResources.stIntegerNumber);
                                    }
                                    o[j] = i;
                                }
                            }
                            else if (_Types[j2] == typeof(double))
                            {
                                if (s != "")
                                {
                                    double f = 0.0;
                                    if (!CalnozaUtils.TryParseDoubleAU(s, out f))
                                    {
                                        res = false;
                                        error = string.Format(Properties.StrResources.stImportColError, s, _FieldNames[j2],
                                            Properties.StrResources.stFloatingNumber);
                                    }
                                    o[j] = f;
                                }
                            }
                            else if (_Types[j2] == typeof(float))
                            {
                                if (s != "")
                                {
                                    double d = 0.0;
                                    if (!CalnozaUtils.TryParseDoubleAU(s, out d))
                                    {
                                        res = false;
                                        error = string.Format(Properties.StrResources.stImportColError, s, _FieldNames[j2], 
                                            Properties.StrResources.stFloatingNumber);
                                    }
                                    // float fields are parsed as double and then narrowed with
                                    // Convert.ToSingle.
                                    Single f = Convert.ToSingle(d);
                                    o[j] = f;
                                }
                            }
                            else if (_Types[j2] == typeof(bool))
                            {
                                // An empty bool cell leaves the slot null; an unrecognised token
                                // also leaves it null but records an error.
                                if (s == "y" || s == "yes" || s == "t" || s == "true" || s == "1")
                                    o[j] = true;
                                else if (s == "n" || s == "no" || s == "f" || s == "false" || s == "0")
                                    o[j] = false;
                                else if (s != "")
                                {
                                    res = false;
                                    error = string.Format(Properties.StrResources.stImportColError, s, _FieldNames[j2], 
                                        Properties.StrResources.stBoolFlag);
                                }

                            }
                            else if (_Types[j2] == typeof(string))
                                o[j] = item_strings[ind2];
                        }
                    }
                    // The row is added even when one of its values failed to parse.
                    _Results.Add(o);
                }

            }
            return res;
        }

        /// <summary>
        /// Helper function: Enumerate the non-empty, non-"?" entries in the template fields
        /// Can be used from the outside to iterate the template and determine what fields are
        /// there. Use MapFields with the given index to figure out the original field name.
        /// </summary>
        /// <param name="template"></param>
        /// <returns></returns>
        public static int NumAssignedFields(string template)
        {
            // Parts 0 and 1 hold the header count and delimiter, so counting starts at part 2;
            // every multi-field column counts separately. For example "1;,;?;b;a" gives 2.
            string[] split = template.Split(new char[] { ';' });
            int fields = 0;
            for (int i = 2; i < split.Length; i++)
                if (split[i].Trim() != "?" && split[i].Trim() != "")
                    fields ++;
            return fields;
        }


        /// <summary>
        /// Helper function: Figure out where in the "fields" list 
        /// the field given by "index" is mapped to. Used from the
        /// outside to iterate the fields. 
        /// </summary>
        /// <param name="template"></param>
        /// <param name="fieldNames"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static int MapFields(string template, string fieldNames, int index)
        {
            // Walks the same assigned entries as NumAssignedFields and returns the position in
            // fieldNames of the index-th one, or -1 when index is past the last one or the name is
            // absent. The lookup uses the untrimmed entry. With "1;,;?;b;a" and fieldNames "a;b",
            // index 0 gives 1 and index 1 gives 0.
            string[] split = template.Split(new char[] { ';' });
            int fields = 0;
            for (int i = 2; i < split.Length; i++)
                if (split[i].Trim() != "?" && split[i].Trim() != "")
                {
                    if (fields == index)
                    {
                        string[] splitNames = fieldNames.Split(new char[] { ';' });
                        int j = Array.IndexOf(splitNames, split[i]);
                        return j;
                    }
                    fields++;
                }
            return -1;
        }

        #endregion

        #region Save and Load Templates

        private void btnLoadTemplate_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.DefaultExt = TEMPLATE_EXT;
                dialog.Filter = "Text import template" + @" (" + TEMPLATE_SEARCH + @")|"
                    + TEMPLATE_SEARCH;
                if (dialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    UniversalTextImportTemplate template = UniversalTextImportTemplate.CreateFromFile(dialog.FileName);
                    // The loaded template replaces the field definitions passed to Execute. The
                    // file is read again afterwards, so the grid columns and map length match.
                    _Delimiter = template.Delimitter[0];
                    _NHeader = template.NumHeaderLines;
                    _MaxFields = template.MaxFields;
                    _FieldNames = template.FieldNames;
                    _DisplayNames = template.DisplayNames;
                    _Mandatory = template.Mandatory;
                    _FieldsMap = template.FieldMap;
                    // Each stored name is tried as a full type name first; when Type.GetType finds
                    // nothing, TypeFromString maps it, ending at string for anything unknown.
                    _Types = template.Types.Select(x => Type.GetType(x) ?? TypeFromString(x)).ToArray();
                    // SetControls may fire the header and delimiter handlers, which reread the
                    // file; the explicit TestReadFile still covers the case where neither value
                    // changed.
                    SetControls();
                    TestReadFile();
                    gridData.RefreshDataSource();
                }
            }
        }

        private void btnSaveTemplate_Click(object sender, EventArgs e)
        {
            UniversalTextImportTemplate template = new UniversalTextImportTemplate();
            // Stored as a one-character string, which the loader reads back by taking its first
            // character.
            template.Delimitter = new string (_Delimiter, 1);
            template.NumHeaderLines = _NHeader;
            template.MaxFields = _MaxFields;
            template.FieldNames = _FieldNames;
            template.DisplayNames = _DisplayNames;
            template.Mandatory = _Mandatory;
            template.FieldMap = _FieldsMap;
            // Types are saved as full type names, such as "System.Int32". When loaded, full
            // names are resolved directly and short names like "int" go through TypeFromString.
            template.Types = _Types.Select(x => x.ToString()).ToArray();

            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.DefaultExt = TEMPLATE_EXT;
                dialog.Filter = "Text import template" + @" (" + TEMPLATE_SEARCH + @")|"
                    + TEMPLATE_SEARCH;
                if (dialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    // Nothing is written when the save dialog is cancelled; the in-memory settings
                    // are unaffected either way.
                    template.SaveToFile(dialog.FileName);
                }
            }
        }

        #endregion
    }
}
