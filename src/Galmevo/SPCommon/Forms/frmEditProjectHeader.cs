using System.Windows.Forms;
using Calnoza.WinForms;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// Edits a blast's header (title, description, author, mine, location, customer, notes). For a
    /// new blast it also offers the templates to start from; saving as a template asks no template.
    /// </summary>
    public class frmEditProjectHeader : SimpleEditDlg
    {
        private readonly TextBox txtTitle, txtDescription, txtAuthor, txtMine, txtLocation, txtCustomer, txtNotes;
        private readonly ComboBox cboTemplate;

        private frmEditProjectHeader(string title, string description, string author, string mine, string location,
            string customer, string notes, bool forTemplate, bool editTemplate)
            : base(editTemplate ? "Save as Template" : "Blast Header")
        {
            txtTitle = AddRow("Title", new TextBox { Text = title });
            txtDescription = AddRow("Description", new TextBox { Text = description, Multiline = true, Height = 48 });
            txtAuthor = AddRow("Author", new TextBox { Text = author });
            txtMine = AddRow("Mine", new TextBox { Text = mine });
            txtLocation = AddRow("Location", new TextBox { Text = location });
            txtCustomer = AddRow("Customer", new TextBox { Text = customer });
            txtNotes = AddRow("Notes", new TextBox { Text = notes, Multiline = true, Height = 48 });
            if (forTemplate && !editTemplate)
            {
                cboTemplate = AddRow("Template", new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList });
                new SPTemplateMgr().FillPickList(cboTemplate.Items);
                cboTemplate.SelectedIndex = 0;
            }
            AddOkCancel();
        }

        /// <summary>
        /// Shows the header; on OK the edited values are returned with true, and templatePath is the
        /// file of the template chosen for a new blast (empty for none).
        /// </summary>
        public static bool Execute(IWin32Window owner, ref string title, ref string description, ref string author,
            ref string mine, ref string location, ref string customer, ref string notes, out string templatePath,
            bool forTemplate, bool editTemplate = false)
        {
            templatePath = string.Empty;
            using (var frm = new frmEditProjectHeader(title, description, author, mine, location, customer, notes, forTemplate, editTemplate))
            {
                if (frm.ShowDialog(owner) != DialogResult.OK)
                    return false;
                title = frm.txtTitle.Text;
                description = frm.txtDescription.Text;
                author = frm.txtAuthor.Text;
                mine = frm.txtMine.Text;
                location = frm.txtLocation.Text;
                customer = frm.txtCustomer.Text;
                notes = frm.txtNotes.Text;
                var item = frm.cboTemplate?.SelectedItem as ListItemHelper<TemplateItem>;
                if (item?.Payload != null)
                    templatePath = item.Payload.Filename;
                return true;
            }
        }
    }
}
