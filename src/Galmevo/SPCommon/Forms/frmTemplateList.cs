/*
 * Manages the templates held by one SPTemplateMgr. The list box shows the manager's Items by name,
 * and each button calls the manager with the list's selected index. List positions must match
 * Items positions. This holds because Fill adds the names in Items order and every action that
 * changes the templates calls Fill afterwards. Import and export go through file dialogs filtered
 * on the extension passed to the constructor.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.SPCommon.Properties;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// The blast templates in the template folder: rename, import, export and delete them through
    /// the template manager.
    /// </summary>
    public class frmTemplateList : XtraForm
    {
        /// <summary>
        /// Created together with the form, so the templates are read each time the dialog is built.
        /// </summary>
        private readonly SPTemplateMgr _Templates = new SPTemplateMgr();
        private readonly ListBox _List = new ListBox { Location = new Point(12, 12), Size = new Size(260, 200) };
        private readonly TextBox _Name = new TextBox { Location = new Point(12, 220), Width = 170 };
        private readonly string _Extension;

        public frmTemplateList(string extension)
        {
            _Extension = extension;
            Text = StrResources.stImportTemplate;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(380, 290);
            var rename = new Button { Text = "Rename", Location = new Point(190, 218), Width = 82 };
            var import = new Button { Text = StrResources.stImportTemplate, Location = new Point(284, 12), Width = 84 };
            var export = new Button { Text = StrResources.stExportTemplate, Location = new Point(284, 42), Width = 84 };
            var delete = new Button { Text = StrResources.stDelete, Location = new Point(284, 72), Width = 84 };
            var close = new Button { Text = "Close", Location = new Point(284, 256), Width = 84, DialogResult = DialogResult.OK };
            // Selecting a template copies its name into the box that Rename reads; with no
            // selection the box is cleared.
            _List.SelectedIndexChanged += (s, e) => _Name.Text = _List.SelectedIndex < 0 ? "" : _Templates.Items[_List.SelectedIndex].Name;
            // Fill rebuilds the list after rename and delete, so the indices keep matching the
            // manager's Items.
            rename.Click += (s, e) => { _Templates.RenameTemplate(_List.SelectedIndex, _Name.Text); Fill(); };
            import.Click += (s, e) => ImportTemplate();
            export.Click += (s, e) => ExportTemplate();
            delete.Click += (s, e) => { _Templates.DeleteTemplate(_List.SelectedIndex); Fill(); };
            Controls.AddRange(new Control[] { _List, _Name, rename, import, export, delete, close });
            AcceptButton = close;
            Fill();
        }

        /// <summary>
        /// Follows the description|pattern layout of file dialog filters: extension "abc" gives
        /// "*.abc|*.abc".
        /// </summary>
        private string FileFilter => "*." + _Extension + "|*." + _Extension;

        private void Fill()
        {
            // Clearing first keeps repeated fills from listing a template twice.
            _List.Items.Clear();
            foreach (TemplateItem item in _Templates.Items)
                _List.Items.Add(item.Name);
        }

        private void ImportTemplate()
        {
            using (var dlg = new OpenFileDialog { Filter = FileFilter })
            {
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    // The list is refilled only when a file was chosen.
                    _Templates.ImportTemplate(dlg.FileName);
                    Fill();
                }
            }
        }

        private void ExportTemplate()
        {
            // Nothing is exported without a selection.
            if (_List.SelectedIndex < 0)
                return;
            // The save dialog proposes the template's name as the file name.
            using (var dlg = new SaveFileDialog { Filter = FileFilter, FileName = _Templates.Items[_List.SelectedIndex].Name })
            {
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    _Templates.ExportTemplate(_List.SelectedIndex, dlg.FileName);
            }
        }

        public static void Execute(IWin32Window owner, string extension, SPBlast blast)
        {
            using (var dlg = new frmTemplateList(extension))
                dlg.ShowDialog(owner);
        }
    }
}
