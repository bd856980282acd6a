/*
 * Execute first works out, before any UI, which merged holes clash with an existing hole's ID, and
 * picks a free replacement ID for each. With no clash it returns false without showing anything.
 * The form only displays those pairs for confirmation. On OK every listed hole is marked for undo
 * and relabelled inside one transaction, the blast's timing is invalidated and the blast is marked
 * dirty. Cancelling keeps the IDs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// After a merge: lists the merged-in holes whose IDs a hole of the blast already had, each with
    /// the free ID it gets; on OK they take the new IDs, as one undo step. Nothing is shown when no
    /// ID repeats.
    /// </summary>
    public class frmRelabelSpecificDuplicatesDlg : XtraForm
    {
        private readonly ListView lvDuplicates = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
        /// <summary>
        /// Pairs each clashing hole with the ID it would get. The list is built by Execute before
        /// the form is created.
        /// </summary>
        private readonly List<KeyValuePair<BaseHole, string>> _Relabels;

        private frmRelabelSpecificDuplicatesDlg(List<KeyValuePair<BaseHole, string>> relabels)
        {
            _Relabels = relabels;
            Text = "Relabel duplicate holes";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Width = 320;
            Height = 380;
            lvDuplicates.Columns.Add("Hole ID", 130);
            lvDuplicates.Columns.Add("New ID", 130);
            foreach (var relabel in relabels)
                lvDuplicates.Items.Add(new ListViewItem(new[] { relabel.Key.HoleID, relabel.Value }));
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            var cancel = new Button { Text = "Keep IDs", DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = "Relabel", DialogResult = DialogResult.OK };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            Controls.Add(lvDuplicates);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// Offers new IDs for the holes of <paramref name="mergedHoles"/> whose ID one of
        /// <paramref name="existingHoles"/> already has; true when they were relabelled.
        /// </summary>
        public static bool Execute(IWin32Window owner, SPBlast blast, List<SPHole> existingHoles, List<SPHole> mergedHoles)
        {
            // IDs are compared trimmed and case-insensitively, so " A1" and "a1" count as the same
            // ID. A null ID counts as empty.
            var existing = new HashSet<string>(existingHoles.Select(h => (h.HoleID ?? string.Empty).Trim()), StringComparer.OrdinalIgnoreCase);
            // used holds every ID in the blast and grows with each ID handed out, so two merged
            // holes never receive the same new ID.
            var used = new HashSet<string>(blast.Nodes.OfType<BaseHole>().Select(h => (h.HoleID ?? string.Empty).Trim()), StringComparer.OrdinalIgnoreCase);
            var relabels = new List<KeyValuePair<BaseHole, string>>();
            foreach (var hole in mergedHoles)
            {
                string id = (hole.HoleID ?? string.Empty).Trim();
                // Holes with an empty ID, or with an ID no existing hole has, keep their ID.
                if (id.Length == 0 || !existing.Contains(id))
                    continue;
                string next = id;
                // Steps the ID with ChangeHoleIDHole until it is unused. When a step leaves the ID
                // unchanged, it falls back to id_n, where n counts the tries. For example, if
                // stepping never changes the ID and A and A_1 are both taken, the hole gets A_2.
                for (int n = 1; used.Contains(next); n++)
                {
                    string stepped = BaseHole.ChangeHoleIDHole(next, true);
                    next = stepped == next ? id + "_" + n : stepped;
                }
                used.Add(next);
                relabels.Add(new KeyValuePair<BaseHole, string>(hole, next));
            }
            if (relabels.Count == 0)
                return false;
            using (var frm = new frmRelabelSpecificDuplicatesDlg(relabels))
            {
                if (frm.ShowDialog(owner) != DialogResult.OK)
                    return false;
            }
            IEntityOwner entityOwner = blast;
            entityOwner.UndoManager.BeginTransaction("Relabel duplicate holes");
            foreach (var relabel in relabels)
            {
                // Each hole is marked before its ID changes, so the undo step keeps the old ID.
                entityOwner.UndoManager.MarkForEditUndo(relabel.Key);
                relabel.Key.HoleID = relabel.Value;
                relabel.Key.InvalidateDisplay();
            }
            // Timing is invalidated once for the whole blast, after all IDs have changed.
            entityOwner.Invalidate(SPInvalidationSet.INVLD_TIMING);
            entityOwner.UndoManager.CommitTransaction();
            entityOwner.IsDirty = true;
            return true;
        }
    }
}
