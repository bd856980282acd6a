/*
 * Edits every encoder link in a group through one dialog that starts from the first link's values,
 * then writes the same encoder, horizon, charge and bend to all of them. Execute filters the
 * group, builds the dialog and passes it to ApplyEdit with the first link and a lambda that does
 * the writes. Inside the lambda only the links other than the first are marked for undo, and
 * timing is invalidated once after the loop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Galmevo.EVLibrary;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>Edits the encoder, horizon, charge and bend of the selected encoder links, as one undo step.</summary>
    public class frmEditEncoderLinkDlg : SimpleEditDlg
    {
        private readonly NumericUpDown nudEncoder, nudHorizon, nudCharge;
        private readonly ComboBox cboBent;

        private frmEditEncoderLinkDlg(SPEncoderLink link) : base("Edit Encoder Link")
        {
            nudEncoder = AddRow("Encoder", Num(link.Encoder, 0, 0, 100000));
            nudHorizon = AddRow("Horizon", Num(link.Horizon, 0, 0, 1000));
            nudCharge = AddRow("Charge", Num(link.ChargeNum, 0, 0, 1000));
            // The list holds the BendType values themselves, so SelectedItem can be cast straight
            // back to BendType when the edit is applied.
            cboBent = AddRow("Bend", Choice(link.Bent, Enum.GetValues(typeof(SPTie.BendType))));
            AddOkCancel();
        }

        /// <summary>Shows the dialog for the encoder links of the group; true on OK.</summary>
        public static bool Execute(IWin32Window parent, IEntityOwner owner, List<BaseEntity> group)
        {
            var links = group.OfType<SPEncoderLink>().ToList();
            // With no encoder links in the group, no dialog is shown and false is returned.
            if (links.Count == 0)
                return false;
            var dlg = new frmEditEncoderLinkDlg(links[0]);
            return ApplyEdit(parent, owner, links[0], dlg, () =>
            {
                foreach (var link in links)
                {
                    if (link != links[0])
                        owner.UndoManager.MarkForEditUndo(link);
                    link.Encoder = (int)dlg.nudEncoder.Value;
                    link.Horizon = (int)dlg.nudHorizon.Value;
                    link.ChargeNum = (int)dlg.nudCharge.Value;
                    link.Bent = (SPTie.BendType)dlg.cboBent.SelectedItem;
                }
                owner.Invalidate(SPInvalidationSet.INVLD_TIMING);
            });
        }
    }
}
