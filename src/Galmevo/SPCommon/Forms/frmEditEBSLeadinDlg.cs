/*
 * Edits the ID, two descriptions, logger type and sub-millisecond flag of an EBS lead-in.
 * ExecuteTool reads and writes the lead-in tool's values through ref arguments. Execute edits the
 * first lead-in entity of a group through ApplyEdit, with a callback that copies the dialog fields
 * onto it. Both entry points read the same controls in the same way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>Edits the ID, descriptions, logger type and sub-millisecond mode of an EBS lead-in.</summary>
    public class frmEditEBSLeadinDlg : SimpleEditDlg
    {
        private readonly NumericUpDown nudID;
        private readonly TextBox txtDescr1, txtDescr2;
        private readonly ComboBox cboLogger;
        private readonly CheckBox chkSubMS;

        private frmEditEBSLeadinDlg(int id, string descr1, string descr2, CDDefinitions.EBSLoggerType loggerType, bool isSubMSMode) : base("EBS Lead-in")
        {
            // IDs range from 0 to int.MaxValue, so the cast back to int in both entry points
            // cannot overflow.
            nudID = AddRow("ID", Num(id, 0, 0, int.MaxValue));
            txtDescr1 = AddRow("Description 1", new TextBox { Text = descr1 });
            txtDescr2 = AddRow("Description 2", new TextBox { Text = descr2 });
            // The combo lists every EBSLoggerType value, so casting SelectedItem back to the enum
            // matches its items.
            cboLogger = AddRow("Logger type", Choice(loggerType, Enum.GetValues(typeof(CDDefinitions.EBSLoggerType))));
            chkSubMS = AddCheck("Sub-millisecond mode", isSubMSMode);
            AddOkCancel();
        }

        /// <summary>The lead-in tool's values; on OK they take the entered ones and true is returned.</summary>
        public static bool ExecuteTool(IWin32Window owner, ref int id, ref string descr1, ref string descr2, ref CDDefinitions.EBSLoggerType loggerType, ref bool isSubMSMode)
        {
            using (var frm = new frmEditEBSLeadinDlg(id, descr1, descr2, loggerType, isSubMSMode))
            {
                // On cancel, none of the ref arguments are written, and the tool keeps its earlier
                // values.
                if (frm.ShowDialog(owner) != DialogResult.OK)
                    return false;
                id = (int)frm.nudID.Value;
                descr1 = frm.txtDescr1.Text;
                descr2 = frm.txtDescr2.Text;
                loggerType = (CDDefinitions.EBSLoggerType)frm.cboLogger.SelectedItem;
                isSubMSMode = frm.chkSubMS.Checked;
                return true;
            }
        }

        /// <summary>Edits the (one) lead-in of the group as one undo step; true on OK.</summary>
        public static bool Execute(IWin32Window parent, IEntityOwner owner, List<BaseEntity> group)
        {
            // Only the first lead-in in the group is edited; a group without one returns false and
            // shows no dialog.
            var leadin = group.OfType<SPEBSLeadin>().FirstOrDefault();
            if (leadin == null)
                return false;
            var dlg = new frmEditEBSLeadinDlg(leadin.ID, leadin.Descr1, leadin.Descr2, leadin.LoggerType, leadin.IsSubMSMode);
            // The callback writes every field, including any left unchanged, onto the lead-in
            // itself.
            return ApplyEdit(parent, owner, leadin, dlg, () =>
            {
                leadin.ID = (int)dlg.nudID.Value;
                leadin.Descr1 = dlg.txtDescr1.Text;
                leadin.Descr2 = dlg.txtDescr2.Text;
                leadin.LoggerType = (CDDefinitions.EBSLoggerType)dlg.cboLogger.SelectedItem;
                leadin.IsSubMSMode = dlg.chkSubMS.Checked;
            });
        }
    }
}
