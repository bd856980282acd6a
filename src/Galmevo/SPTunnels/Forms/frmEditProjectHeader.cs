/*
 * Edits a project's title, description, author and density in a SimpleEditDlg and passes the
 * results back through ref parameters. Values are written back only when the dialog was opened
 * editable and closed with OK.
 */
using System.Windows.Forms;
using Galmevo.SPCommon.Forms;
using QuateLio;

namespace Galmevo.SPTunnels.Forms
{
    /// <summary>Edits a tunnel project's title, description, author and rock density.</summary>
    public class frmEditProjectHeader : SimpleEditDlg
    {
        private readonly TextBox txtTitle, txtDescription, txtAuthor;
        private readonly NumericUpDown nudDensity;

        /// <summary>
        /// AddRow returns the control it is given, so each field keeps a reference for Execute to
        /// read.
        /// </summary>
        private frmEditProjectHeader(string title, string description, string author, double density, bool readOnly) : base("Project Header")
        {
            txtTitle = AddRow("Title", new TextBox { Text = title, ReadOnly = readOnly });
            txtDescription = AddRow("Description", new TextBox { Text = description, Multiline = true, Height = 60, ReadOnly = readOnly });
            txtAuthor = AddRow("Author", new TextBox { Text = author, ReadOnly = readOnly });
            nudDensity = AddRow("Rock density", UnitNum(density, UnitType.Density, 0));
            // The text boxes use ReadOnly, but the density spinner is disabled instead, so nothing
            // can be changed in read-only mode.
            nudDensity.Enabled = !readOnly;
            AddOkCancel();
        }

        /// <summary>Shows the dialog; on OK the entered values are returned with true.</summary>
        public static bool Execute(IWin32Window owner, ref string title, ref string description, ref string author, ref double density, bool readOnly)
        {
            using (var frm = new frmEditProjectHeader(title, description, author, density, readOnly))
            {
                // In read-only mode even OK returns false, so the caller's ref values are never
                // overwritten.
                if (frm.ShowDialog(owner) != DialogResult.OK || readOnly)
                    return false;
                title = frm.txtTitle.Text;
                description = frm.txtDescription.Text;
                author = frm.txtAuthor.Text;
                // Reads the value back through UnitOf with the same Density unit type that UnitNum
                // used to show it.
                density = UnitOf(frm.nudDensity, UnitType.Density);
                return true;
            }
        }
    }
}
