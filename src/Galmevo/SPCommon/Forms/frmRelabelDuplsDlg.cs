using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Calnoza.WinForms;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.RMLibrary;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// Relabels holes whose IDs repeat: lists each repeat (the first hole of an ID keeps it) with the
    /// free ID it gets, and gives the new IDs to the holes when the user accepts.
    /// </summary>
    public class frmRelabelDuplsDlg : XtraForm
    {
        private readonly SPBlast _Blast;
        private readonly BaseTool _Tool;
        private readonly ListView lvDuplicates = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
        private readonly Button btnRelabel = new Button { Text = "Relabel", Dock = DockStyle.Bottom };
        private readonly List<KeyValuePair<BaseHole, string>> _Relabels = new List<KeyValuePair<BaseHole, string>>();

        public frmRelabelDuplsDlg(SPBlast blast, BaseTool tool)
        {
            _Blast = blast;
            _Tool = tool;
            Text = "Relabel duplicates";
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            Width = 300;
            Height = 360;
            lvDuplicates.Columns.Add("Hole ID", 120);
            lvDuplicates.Columns.Add("New ID", 120);
            btnRelabel.Click += btnRelabel_Click;
            Controls.Add(lvDuplicates);
            Controls.Add(btnRelabel);
            LoadDuplicates();
        }

        public static DialogResult Execute(IWin32Window owner, SPBlast blast)
        {
            using (var frm = new frmRelabelDuplsDlg(blast, null))
            {
                return frm.ShowDialog(owner);
            }
        }

        /// <summary>The repeated holes and the IDs they get.</summary>
        public IList<KeyValuePair<BaseHole, string>> Relabels { get { return _Relabels; } }

        /// <summary>The blast changed: the list is built again.</summary>
        public void OwnerRefreshed()
        {
            LoadDuplicates();
        }

        private void LoadDuplicates()
        {
            _Relabels.Clear();
            lvDuplicates.Items.Clear();
            if (_Blast == null)
                return;
            var holes = _Blast.Nodes.OfType<BaseHole>().ToList();
            holes.Sort(BaseHole.BaseHoleIDComparisonEx);
            var used = new HashSet<string>(holes.Select(h => (h.HoleID ?? string.Empty).Trim()), StringComparer.OrdinalIgnoreCase);
            for (int i = 1; i < holes.Count; i++)
            {
                if (!string.Equals(holes[i - 1].HoleID?.Trim(), holes[i].HoleID?.Trim(), StringComparison.OrdinalIgnoreCase))
                    continue;
                string id = NextFreeID((holes[i].HoleID ?? string.Empty).Trim(), used);
                used.Add(id);
                _Relabels.Add(new KeyValuePair<BaseHole, string>(holes[i], id));
                lvDuplicates.Items.Add(new ListViewItem(new[] { holes[i].HoleID, id }));
            }
            btnRelabel.Enabled = _Relabels.Count > 0;
        }

        /// <summary>The first ID after <paramref name="id"/> that no hole has.</summary>
        private static string NextFreeID(string id, HashSet<string> used)
        {
            string next = id;
            for (int n = 1; ; n++)
            {
                string stepped = BaseHole.ChangeHoleIDHole(next, true);
                // An ID with no number to step gets a counted suffix instead.
                next = stepped == next ? id + "_" + n : stepped;
                if (!used.Contains(next))
                    return next;
            }
        }

        private void btnRelabel_Click(object sender, EventArgs e)
        {
            ApplyRelabels();
            if (Modal)
                DialogResult = DialogResult.OK;
            else
                LoadDuplicates();
        }

        /// <summary>Gives each repeated hole its new ID, as one undo step.</summary>
        public void ApplyRelabels()
        {
            if (_Relabels.Count == 0)
                return;
            IEntityOwner owner = _Blast;
            owner.UndoManager.BeginTransaction(Text);
            foreach (var relabel in _Relabels)
            {
                owner.UndoManager.MarkForEditUndo(relabel.Key);
                relabel.Key.HoleID = relabel.Value;
                relabel.Key.InvalidateDisplay();
            }
            owner.Invalidate(SPInvalidationSet.INVLD_TIMING);
            owner.UndoManager.CommitTransaction();
            owner.IsDirty = true;
            owner.RefreshViews(false);
        }
    }
}
