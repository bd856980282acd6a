/*
 * Lets the user build a delimited text export layout and then export, preview or store it. Header
 * lines are chosen from the header list and dropped or double-clicked into the memo. Field names
 * are taken from the category tree and inserted into an ordered list by dragging or
 * double-clicking. The drag handlers share fieldDropPosition, dragState and dragItem to decide
 * where an item goes and whether it is a reorder. getFormat gathers memo, list and delimiter into
 * an SPTextExporterFormat, which is used for export, preview and template saving. Save reads
 * _Project, which Execute sets before showing the dialog.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Linq;
using System.Xml.Linq;
using C5;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Galmevo.SPCommon;
using Galmevo.SPTunnels.Properties;
using Calnoza.WinForms;
using SHOTPlus.Services;
using System.IO;
using QuateLio;
using Galmevo.SPCommon.Exports.Text;
using Galmevo.SPTunnels.Entities;

namespace Galmevo.SPTunnels.Exports
{
    public partial class frmTextExportDialog : DevExpress.XtraEditors.XtraForm, IFormTranslationCheck
    {
        /// <summary>
        /// False until enterHeader has cleared the memo's designer-supplied text. After that, user
        /// content is never cleared again by focus or drag events.
        /// </summary>
        private bool hasEnteredHeader;
        /// <summary>
        /// Same one-shot flag as hasEnteredHeader, but for the initial item that listboxFields
        /// holds from resources.
        /// </summary>
        private bool hasEnteredFields;
        /// <summary>
        /// Its values are the display strings filled into listboxHeader. Drops and double-clicks
        /// insert text into the memo only if it equals one of these values.
        /// </summary>
        private readonly Hashtable headerMap;
        /// <summary>
        /// Index in listboxFields where the next field is inserted. It is set from the pointer by
        /// DragOver and DragDrop, or set after the selection by a tree double-click. IndexFromPoint
        /// gives -1 below the last item, which addFieldItem treats as append.
        /// </summary>
        private int fieldDropPosition;
        /// <summary>
        /// Copy while a tree node is dragged, Move while a list item is dragged within the list.
        /// listboxFields_DragEnter passes it on as the drop effect, and DragDrop removes the
        /// original item when it is Move.
        /// </summary>
        private DragDropEffects dragState;
        /// <summary>
        /// Index of the list item being reordered. DragDrop removes it when dragState is Move.
        /// </summary>
        private int dragItem;
        /// <summary>
        /// True when the current culture writes currency decimals with a comma. EuroFormat uses it
        /// to decide whether fields are quoted.
        /// </summary>
        private readonly bool _EuroFormat;
        /// <summary>
        /// Blast to export, set by Execute. Save dereferences it.
        /// </summary>
        private SPBaseBlast _Project;
        /// <summary>
        /// Restores the form size on Load and stores it on FormClosing.
        /// </summary>
        private readonly UserInterfacePrefsMgr _UIPrefs;

        /// <summary>
        /// Execute the given project export.
        /// </summary>
        public static bool Execute(IWin32Window owner, SPBaseBlast blast)
        {
            // The using block disposes the dialog once ShowDialog returns.
            using (frmTextExportDialog d = new frmTextExportDialog())
            {
                d._Project = blast;

                // btnExport carries DialogResult.OK, so pressing it closes the dialog with OK
                // after its Click handler runs. Cancel or closing the form yields false.
                DialogResult result = d.ShowDialog(owner);
                if (result == DialogResult.OK)
                {
                    return true;
                }
				return false;
			}
        }

        #region Constructors

        /// <summary>
        /// Fills the header list from headerMap and builds a two-level tree of categories and their
        /// fields.
        /// </summary>
        public frmTextExportDialog()
        {
            _UIPrefs = new UserInterfacePrefsMgr(this);
            InitializeComponent();

            hasEnteredHeader = false;
            hasEnteredFields = false;
            headerMap = SPTextExporter.headerMap();
            // Hashtable enumeration does not follow insertion order, so the header list order is
            // whatever the table yields.
            foreach (string display in headerMap.Values)
            {
                listboxHeader.Items.Add(display);
            }

            // fieldList(null) supplies the top-level names. Each name is then passed back to get
            // that node's children. addFieldNode later finds nodes by this text through
            // treeListColumn1.
            foreach (string category in SPTextExporter.fieldList(null))
            {
                TreeListNode node = treeviewFields.Nodes.Add(new object[] { category, category });
                foreach (string field in SPTextExporter.fieldList(category))
                {
                    node.Nodes.Add(new object[]{ field, field });
                }
            }
            // Shows every field up front. The designer turns off expand-on-double-click, so a
            // double-click adds fields instead of toggling a node.
            treeviewFields.ExpandAll();

            // For example, a culture showing money as 1,50 sets this true.
            _EuroFormat = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator.Equals(",");
        }

        #endregion Constructors

        #region Functions

        /// <summary>
        /// Index order must match the three cbDelimiter items and SetDelimiter. With no selection
        /// (index -1), the default branch gives a comma.
        /// </summary>
        private string GetDelimiter()
        {
            switch (cbDelimiter.SelectedIndex)
            {
                case 0: return ",";
                case 1: return "\t";
                case 2: return "|";
                default: return ",";
            }
        }

        /// <summary>
        /// Inverse of GetDelimiter. A string other than comma, tab or pipe leaves the current
        /// selection unchanged.
        /// </summary>
        private void SetDelimiter(string value)
        {
            if (value == ",")
            {
                cbDelimiter.SelectedIndex = 0;
                return;
            }
            if (value == "\t")
            {
                cbDelimiter.SelectedIndex = 1;
                return;
            }
            if (value == "|")
            {
                cbDelimiter.SelectedIndex = 2;
                return;
            }
        }
        #endregion Functions


        #region Events
        /// <summary>
        /// Called on focus, drag entry, double-click insert, template load and getFormat. This
        /// keeps the designer text out of any saved or exported header. If the memo was never
        /// touched, getFormat therefore sees an empty header.
        /// </summary>
        private void enterHeader()
        {
            if (!hasEnteredHeader)
            {
                memoHeader.Text = "";
                memoHeader.ForeColor = Color.Black;
                hasEnteredHeader = true;
            }

        }

        /// <summary>
        /// Same one-time clearing for the field list. An untouched list yields a format with no
        /// fields.
        /// </summary>
        private void enterFields()
        {
            if (!hasEnteredFields)
            {
                listboxFields.Items.Clear();
                listboxFields.ForeColor = Color.Black;
                hasEnteredFields = true;
            }

        }


        private void memoHeader_MouseDoubleClick(object sender, MouseEventArgs e)
        {

        }

        private void memoHeader_MouseDown(object sender, MouseEventArgs e)
        {
            // Only on the second press of a left double-click, which removes whatever text is
            // selected at that moment.
            if (e.Button == MouseButtons.Left && e.Clicks == 2)
            {                
                // Clear current selected text
                TextEdit txtCtrl = sender as TextEdit;
                txtCtrl.SelectedText = "";
            }
        }

        private void memoEdit1_DragDrop(object sender, DragEventArgs e)
        {
            // Text is inserted at the caret, each on its own line, only if it matches a headerMap
            // value. Any other dropped text is ignored.
            string src = e.Data.GetData("System.String", true).ToString();
            if (headerMap.ContainsValue(src))
            {
                memoHeader.SelectedText = src + Environment.NewLine;
            }
        }

        private void listboxHeader_MouseDown(object sender, MouseEventArgs e)
        {
            // A single left press starts a Copy drag of the item under the pointer. DoDragDrop
            // blocks until the drop finishes.
            if (e.Button == MouseButtons.Left && e.Clicks == 1)
            {
                int index = listboxHeader.IndexFromPoint(e.Location);
                if (index >= 0)
                {
                    listboxHeader.SelectedIndex = index;
                    listboxHeader.DoDragDrop((listboxHeader.Items[index]).ToString(), DragDropEffects.Copy);
                }
            }
        }

        private void listboxHeader_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            int index = listboxHeader.IndexFromPoint(e.Location);
            if (index >= 0)
            {
                // Clears the placeholder first, so the first double-click replaces the designer
                // text instead of adding to it.
                enterHeader();
                listboxHeader.SelectedIndex = index;
                if (headerMap.ContainsValue((string)listboxHeader.SelectedItem))
                {
                    memoHeader.SelectedText =
                        (string)listboxHeader.SelectedItem + Environment.NewLine;
                }
            }
        }

        private void memoHeader_DragEnter(object sender, DragEventArgs e)
        {
            enterHeader();
            // Only text drags are accepted, and always as Copy.
            if (e.Data.GetDataPresent(DataFormats.Text))
                e.Effect = DragDropEffects.Copy;
        }

        private void memoHeader_DragOver(object sender, DragEventArgs e)
        {
        }

        private void memoHeader_Enter(object sender, EventArgs e)
        {
            enterHeader();
        }

        private void listboxFields_Enter(object sender, EventArgs e)
        {
            enterFields();
        }

        private void treeviewFields_MouseDown(object sender, MouseEventArgs e)
        {
            // Selects the node and drags its display text as Copy. Setting dragState first makes
            // listboxFields_DragEnter report Copy.
            if (e.Button == MouseButtons.Left && e.Clicks == 1)
            {
                TreeListHitInfo info = treeviewFields.CalcHitInfo(e.Location);
                if (info.Node != null)
                {
                    info.Node.Selected = true;
                    dragState = DragDropEffects.Copy;
                    treeviewFields.DoDragDrop(info.Node.GetDisplayText(0),DragDropEffects.Copy);
                }
            }
        }

        private void treeviewFields_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            TreeListHitInfo info = treeviewFields.CalcHitInfo(e.Location);
            if (info.Node != null)
            {
                info.Node.Selected = true;
                enterFields();
                // Inserts after the selected list item, or at the end when nothing is selected.
                // For example, with item 2 selected, the new field goes to index 3.
                if (listboxFields.SelectedIndex == -1)
                    fieldDropPosition = listboxFields.ItemCount;
                else
                    fieldDropPosition = listboxFields.SelectedIndex + 1;
                addFieldNode(info.Node.GetDisplayText(0));
            }
        }

        private void listboxFields_DragDrop(object sender, DragEventArgs e)
        {
            string src = e.Data.GetData("System.String", true).ToString();
            // Screen coordinates are converted to client coordinates before the hit test. A drop
            // below the last item gives -1, which means append.
            fieldDropPosition = listboxFields.IndexFromPoint(
                listboxFields.PointToClient(new Point(e.X, e.Y)));

            // For a reorder, the dragged item is removed before insertion. The target index was
            // computed before that removal.
            if (dragState == DragDropEffects.Move)
                listboxFields.Items.RemoveAt(dragItem);

            addFieldNode(src);
        }

        /// <summary>
        /// Finds the tree node whose text equals src. A category node inserts all its children; a
        /// leaf inserts just itself. The inserted position is then selected. If no node matches,
        /// nothing is added.
        /// </summary>
        private void addFieldNode(string src)
        {
            TreeListOperationFindNodeByText operation = new TreeListOperationFindNodeByText(treeListColumn1,src);
            treeviewFields.NodesIterator.DoOperation(operation);
            if (operation.Node != null)
            {
                if (operation.Node.Nodes.Count > 0)
                {
                    // Children are inserted last to first at the same position, so they end up in
                    // tree order. For example, with children A, B, C at position 4: C goes to 4,
                    // then B to 4, then A to 4, giving A, B, C.
                    for (int iCount = operation.Node.Nodes.Count - 1; iCount >= 0; iCount --)
                    {
                        fieldDropPosition = addFieldItem(fieldDropPosition, operation.Node.Nodes[iCount].GetDisplayText(0));
                    }
                }
                else
                {
                    addFieldItem(fieldDropPosition, src);
                }
                // After a category insert this points at its first child. After a leaf append it
                // keeps its earlier value.
                listboxFields.SelectedIndex = fieldDropPosition;
            }
        }

        private int addFieldItem(int pos, string src)
        {
            // Positions outside 0..Count-1, including -1, append instead, and pos becomes the new
            // item's index.
            if (pos >= 0 && pos < listboxFields.Items.Count)
                listboxFields.Items.Insert(pos, src);
            else
                pos = listboxFields.Items.Add(src);

            // check for fields to remove after the add
            foreach (string remove in SPTextExporter.excludeFields(src))
            {
                // Only the first occurrence of each name listed by excludeFields(src) is removed.
                if (listboxFields.Items.Contains(remove))
                {
                    int removeIndex = listboxFields.Items.IndexOf(remove);
                    listboxFields.Items.RemoveAt(removeIndex);
                    // adjust the pos if it was changed by removal
                    if (removeIndex < pos)
                        pos--;
                }
            }
            return pos;
        }

        private void listboxFields_DragEnter(object sender, DragEventArgs e)
        {
            enterFields();
            // The effect comes from the drag source. It is Copy for tree drags and Move for
            // reorders within the list. Non-text data is refused, and other text drag sources get
            // whatever dragState was last set to.
            if (e.Data.GetDataPresent(DataFormats.Text))
                e.Effect = dragState;
            else
                e.Effect = DragDropEffects.None;
        }

        private void listboxFields_DragOver(object sender, DragEventArgs e)
        {
            // Tracks the pointer and selects the item under it during the drag. fieldDropPosition
            // stays current for DragDrop.
            fieldDropPosition = listboxFields.IndexFromPoint(
                listboxFields.PointToClient(new Point(e.X, e.Y)));
            listboxFields.SelectedIndex = fieldDropPosition;
        }

        private void listboxFields_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && e.Clicks == 1)
            {
                enterFields();

                dragItem = listboxFields.IndexFromPoint(e.Location);
                if (dragItem >= 0)
                {
                    listboxFields.SelectedIndex = dragItem;

                    // Move is in effect only while DoDragDrop blocks. Resetting to Copy afterwards
                    // means later drags from other text sources are treated as copies.
                    dragState = DragDropEffects.Move;
                    listboxFields.DoDragDrop((listboxFields.Items[dragItem]).ToString(), DragDropEffects.Move);
                    dragState = DragDropEffects.Copy;
                }
            }
        }

        private void listboxFields_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Double-clicking a field removes the item under the pointer.
            int index = listboxFields.IndexFromPoint(e.Location);
            if (index > -1)
            {
                listboxFields.Items.RemoveAt(index);
            }
        }

        private void listboxFields_KeyUp(object sender, KeyEventArgs e)
        {
            // Delete or Backspace removes the selected field and marks the key as handled.
            if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
            {
                if (listboxFields.SelectedIndex != -1)
                {
                    listboxFields.Items.Remove(listboxFields.SelectedItem);
                    e.Handled = true;
                }
            }
        }

        #endregion Events

        #region Command Buttons

        private void btnLoadTemplate_Click(object sender, EventArgs e)
        {
            // prompt user for file to open
            OpenFileDialog dialog = new OpenFileDialog();
            // Starts in the folder last used for templates, shared with btnSave_Click through the
            // same key. If no folder is stored, it falls back to the app-data Templates subfolder.
            dialog.InitialDirectory = AppUtils.UserData.asString("TextExport/LastTemplateFolder", "");
            if (dialog.InitialDirectory == "")
                dialog.InitialDirectory = AppUtils.GetAppDataSubfolder("Templates");
            dialog.DefaultExt = "spx";
            dialog.Filter = Utilities.BuildFilterAllFiles(
                strResources.stFilterTemplateFiles, "*.spx");

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // Any extension other than .spx is refused with a message, before the file is
                // opened.
                if (Path.GetExtension(dialog.FileName) != ".spx")
                {
                    MessageBoxEnh.Show(string.Format(strResources.stFileIsNotType, "spx"));
                    return;
                }
                //Open the specified file
                Stream stream;
                // Open the file selected.
                if ((stream = dialog.OpenFile()) != null)
                {
                    // use the file 
                    try
                    {
                        // The stream is closed in finally even if Load or showFormat throws.
                        showFormat(SPTextExporterFormat.Load(stream));
                    }
                    finally
                    {
                        stream.Close();
                    }
                }
                // Remembers the folder for the next template load or save.
                AppUtils.UserData.SetValue("TextExport/LastTemplateFolder", Path.GetDirectoryName(dialog.FileName));
            }
        }

        /// <summary>
        /// Calls enterHeader and enterFields before writing, so a later focus event cannot wipe the
        /// loaded content as if it were the placeholder. The header is converted from neutral
        /// tokens to localized ones, and the list is rebuilt from DisplayField.
        /// </summary>
        private void showFormat(SPTextExporterFormat format)
        {
            enterHeader();
            memoHeader.Text = CultureHeader(format.header);
            enterFields();
            listboxFields.Items.Clear();
            for (int i = 0; i < format.fields.Length; i++)
            {
                listboxFields.Items.Add(format.DisplayField(i));
            }
            SetDelimiter(format.delimiter);
        }

        private SPTextExporterEuroFormat EuroFormat()
        {
            // Quoting applies only with a comma culture and a comma delimiter (index 0) or no
            // selection (index -1 is not greater than 0). This is where a comma both separates
            // fields and appears in decimal numbers. With a tab or pipe delimiter the result is
            // None.
            if (!_EuroFormat || cbDelimiter.SelectedIndex > 0)
                return SPTextExporterEuroFormat.None;
            return SPTextExporterEuroFormat.QuoteAllFields;
        }

        /// <summary>
        /// Snapshot of the current UI. The enter calls ensure untouched placeholders are exported
        /// as empty.
        /// </summary>
        private SPTextExporterFormat getFormat()
        {
            enterHeader();
            enterFields();
            string[] newFields = new string[listboxFields.Items.Count];
            for (int i = 0; i < listboxFields.Items.Count; i++)
                newFields[i] = listboxFields.Items[i].ToString();
            return new SPTextExporterFormat { header = NeutralHeader(), fields = newFields, delimiter = GetDelimiter(), EuroFormat = EuroFormat() };
        }

        /// <summary>
        /// Maps the localized bracket labels back to the fixed [Title], [Description], [Author] and
        /// [Date] tokens. Templates are therefore stored independent of the UI language.
        /// CultureHeader performs the reverse.
        /// </summary>
        private string NeutralHeader()
        {
            return memoHeader.Text.Replace(
                "[" + strResources.stExportTitle + "]", "[Title]").Replace(
                "[" + strResources.stExportDescription + "]", "[Description]").Replace(
                "[" + strResources.stExportAuthor + "]", "[Author]").Replace(
                "[" + strResources.stExportDate + "]", "[Date]");
        }

        private string CultureHeader(string s)
        {
            return s.Replace(
                "[Title]", "[" + strResources.stExportTitle + "]").Replace(
                "[Description]", "[" + strResources.stExportDescription + "]").Replace(
                "[Author]", "[" + strResources.stExportAuthor + "]").Replace(
                "[Date]", "[" + strResources.stExportDate + "]");
        }

        // save the format in a template file
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Writes the current getFormat result to the chosen .spx file.
            SaveFileDialog dialog = new SaveFileDialog();

			// Use template files by default
			dialog.DefaultExt = "spx";
			dialog.Filter = Utilities.BuildFilterAllFiles(
				strResources.stFilterTemplateFiles, "*.spx");

            dialog.InitialDirectory = AppUtils.UserData.asString("TextExport/LastTemplateFolder", "");
            if (dialog.InitialDirectory == "")
                dialog.InitialDirectory = AppUtils.GetAppDataSubfolder("Templates");

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                //Save to the specified file
                Stream stream;
                // Save the file selected.
                if ((stream = dialog.OpenFile()) != null)
                {
                    // use the file 
                    try
                    {
                        SPTextExporterFormat format = getFormat();
                        format.Save(stream);
                    }
                    finally
                    {
                        stream.Close();
                    }
                }
                AppUtils.UserData.SetValue("TextExport/LastTemplateFolder", Path.GetDirectoryName(dialog.FileName));
            }
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog();

			// Start from the blast's data file
            if (_Project != null)
				dialog.InitialDirectory = _Project.DataFileMgr.Filename;

            // Use text files by default
            dialog.Filter = Utilities.BuildFilterAllFiles(
                strResources.stFilterTextFiles, "*.txt", "*.csv");

            // SaveFileDialog.OpenFile creates the file or truncates an existing one before Save
            // writes to it.
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // Open the specified file.
                Stream stream;
                if ((stream = dialog.OpenFile()) != null)
                {
                    try
                    {
                        // Save to the specified file
                        Save(stream);
                    }
                    finally
                    {
                        stream.Close();
                    }
                }
            }
        }

        private void btnPreview_Click(object sender, EventArgs e)
        {
            // Produces exactly the export output, but in memory.
            Stream stream = new MemoryStream();
            // Save to a memory stream
            Save(stream);
            // Save leaves the position at the end. Rewinding is needed so the reader sees the
            // whole text.
            stream.Position = 0;

            frmMemoOutput dialog = new frmMemoOutput();
            dialog.Content =  new StreamReader(stream).ReadToEnd();
            dialog.ShowDialog();
        }

        /// <summary>
        /// Tunnel holes are written by the tunnel exporter; the holes of an open-pit blast by
        /// SPCommon's exporter, each field of this dialog taken to its field type through the
        /// resource name both parts give it.
        /// </summary>
        private void Save(Stream stream)
        {
            SPTextExporterFormat format = getFormat();
            // If any hole is an SPTHole, the tunnel exporter writes everything. Its last argument
            // is true unless only selected holes are wanted.
            if (_Project.Holes().OfType<SPTHole>().Any())
            {
                new SPTextExporter(_Project).Save(stream, format, !checkSelectedOnly.Checked);
                return;
            }
            var converter = new SPTextExporterFieldConverter();
            // Reverse lookup from this assembly's localized strings to their resource keys for the
            // current UI culture. When several keys share the same text, GroupBy keeps the first
            // key enumerated.
            var names = strResources.ResourceManager.GetResourceSet(System.Globalization.CultureInfo.CurrentUICulture, true, true)
                .Cast<DictionaryEntry>().Where(x => x.Value is string).GroupBy(x => (string)x.Value).ToDictionary(x => x.Key, x => (string)x.First().Key);
            // Each field text goes to its resource key, then to SPCommon's string under that key,
            // then to the enum value whose converter display equals it. A text with no matching
            // key is compared as it is. An unmatched field becomes
            // default(SPTextExporterFieldType).
            format.newFields = format.fields.Select(f => names.TryGetValue(f, out string name) ? Galmevo.SPCommon.Properties.StrResources.ResourceManager.GetString(name) : f)
                .Select(d => Enum.GetValues(typeof(SPTextExporterFieldType)).Cast<SPTextExporterFieldType>().FirstOrDefault(t => converter.Display(t) == d)).ToArray();
            format.SelectedOnly = checkSelectedOnly.Checked;
            // Header lines are always written on this path.
            format.IncludeHeaders = true;
            // The writer is not disposed, so the caller's stream stays open. Preview needs this to
            // read the stream back, and the export path needs it to close the stream itself.
            StreamWriter writer = new StreamWriter(stream);
            new Galmevo.SPCommon.Exports.Text.SPTextExporter(_Project).Save(writer, format);
            // Pushes buffered text into the stream before the caller rewinds or closes it.
            writer.Flush();
        }

        private void UpdateEnableState()
        {
        }

        #endregion Command Buttons

        #region Event Handling

        private void frmTextExportDialog_Shown(object sender, EventArgs e)
        {
            // Records the form view once it is first displayed.
            AnalyticsService.Instance.TrackFormView(this);

			UpdateEnableState();
        }

		private void cbDelimiter_EditValueChanged(object sender, EventArgs e)
		{
			UpdateEnableState();
		}

		#endregion Event Handling

		#region IFormTranslationCheck Members

		public int GetNumTranslationViews()
		{
			// Only one translation view exists. ShowTranslationView shows the form modelessly
			// whatever view number it receives.
			return 1;
		}

		public void ShowTranslationView(int view)
		{
			this.Show();
		}

		#endregion IFormTranslationCheck Members

        private void frmTextExportDialog_Load(object sender, EventArgs e)
        {
            // Only the size is restored, not the position.
            _UIPrefs.RememberForm(UIPrefsFormResize.SizeOnly);
        }

        private void frmTextExportDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close, whichever button closed the dialog.
            _UIPrefs.Save();
        }
    }
}
