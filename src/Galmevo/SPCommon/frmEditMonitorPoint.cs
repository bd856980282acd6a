/*
 * Fills a dialog with the text, number and check fields of one monitor point and copies them back
 * onto the point in the closure handed to ApplyEdit. The limits and alert levels are shown through
 * UnitNum and read back through UnitOf, with the PPV or air blast unit type that matches each
 * field.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Forms;
using QuateLio;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// Edits a monitor point's ID, notes, vibration and air blast limits and alerts, as one undo
    /// step; a read-only blast shows the values without letting them change.
    /// </summary>
    public class frmEditMonitorPoint : SimpleEditDlg
    {
        private readonly TextBox txtID, txtNotes;
        private readonly NumericUpDown nudPPVLimit, nudPPVAlert, nudABLimit, nudABAlert;
        private readonly CheckBox chkPPVAlert, chkABAlert;

        private frmEditMonitorPoint(SPMonitorPointClass point, bool readOnly) : base("Edit Monitor Point")
        {
            txtID = AddRow("ID", new TextBox { Text = point.ID });
            txtNotes = AddRow("Notes", new TextBox { Text = point.Notes });
            nudPPVLimit = AddRow("PPV limit", UnitNum(point.PPVLimit, UnitType.PPV, 0));
            chkPPVAlert = AddCheck("PPV alert", point.PPVAlertOn);
            nudPPVAlert = AddRow("PPV alert level", UnitNum(point.PPVAlert, UnitType.PPV, 0));
            nudABLimit = AddRow("Air blast limit", UnitNum(point.ABLimit, UnitType.Airblast, 0));
            chkABAlert = AddCheck("Air blast alert", point.ABAlertOn);
            nudABAlert = AddRow("Air blast alert level", UnitNum(point.ABAlert, UnitType.Airblast, 0));
            AddOkCancel();
            // Read-only mode disables every top-level control except buttons and labels, then the
            // accept button too, so only Cancel stays usable.
            if (readOnly)
            {
                foreach (Control c in Controls)
                    if (!(c is Button) && !(c is Label))
                        c.Enabled = false;
                ((Button)AcceptButton).Enabled = false;
            }
        }

        /// <summary>Shows the dialog for the first monitor point of the group; true on OK.</summary>
        public static bool Execute(IWin32Window parent, IEntityOwner owner, List<BaseEntity> group, bool readOnly)
        {
            // Only the first monitor point in the group is edited. A group without one returns
            // false and shows nothing.
            var point = group.OfType<SPMonitorPointClass>().FirstOrDefault();
            if (point == null)
                return false;
            var dlg = new frmEditMonitorPoint(point, readOnly);
            return ApplyEdit(parent, owner, point, dlg, () =>
            {
                // The closure writes every field back, including untouched ones. An alert level is
                // stored even when its alert is switched off.
                point.ID = dlg.txtID.Text;
                point.Notes = dlg.txtNotes.Text;
                point.PPVLimit = UnitOf(dlg.nudPPVLimit, UnitType.PPV);
                point.PPVAlertOn = dlg.chkPPVAlert.Checked;
                point.PPVAlert = UnitOf(dlg.nudPPVAlert, UnitType.PPV);
                point.ABLimit = UnitOf(dlg.nudABLimit, UnitType.Airblast);
                point.ABAlertOn = dlg.chkABAlert.Checked;
                point.ABAlert = UnitOf(dlg.nudABAlert, UnitType.Airblast);
            });
        }
    }
}
