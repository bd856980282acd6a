/*
 * A tool window that lists the blast's in-hole detonator selectors, offers the blast's primer
 * explosives in a combo, and shows how many holes use each selector. The blast is read from
 * BlastContext on each use. Every time the window becomes visible, LoadProducts rebuilds both
 * lists from the current blast, restores the previous pick and primer where they still exist, and
 * then calls SetQuantities to recount. MoveSelection steps the pick with wrap-around. The current
 * choices are read and written through SelectedProduct and SelectedPrimer.
 */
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
    /// The workbox of the in-hole detonator loading tool: the blast's in-hole detonator selectors
    /// (the one picked is loaded into each hole clicked), the primer that goes with it, and how
    /// many holes carry each selector.
    /// </summary>
    public class frmInholeDetLoadingWorkbox : XtraForm
    {
        private readonly ListView lvProducts = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false, MultiSelect = false };
        private readonly ComboBox cboPrimer = new ComboBox { Dock = DockStyle.Bottom, DropDownStyle = ComboBoxStyle.DropDownList };

        public frmInholeDetLoadingWorkbox()
        {
            Text = "In-hole detonators";
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            Width = 300;
            Height = 320;
            lvProducts.Columns.Add("Product", 200);
            lvProducts.Columns.Add("Holes", 60);
            Controls.Add(lvProducts);
            Controls.Add(cboPrimer);
            Controls.Add(new Label { Dock = DockStyle.Bottom, Text = "Primer", Height = 18 });
            // Reloading on every show picks up selectors or primers added while the window was
            // hidden.
            VisibleChanged += (s, e) => { if (Visible) LoadProducts(); };
        }

        public SPInholeDetLoadingTool Tool { get; set; }

        /// <summary>The selector loaded into the holes clicked; null when none is picked.</summary>
        public RMISSelector SelectedProduct
        {
            // Each row's Tag holds its selector.
            get { return lvProducts.SelectedItems.Count == 0 ? null : lvProducts.SelectedItems[0].Tag as RMISSelector; }
            set
            {
                // Tags are compared by reference. The matching item is selected and the rest are
                // cleared, so null or a selector not in the list leaves nothing picked.
                foreach (ListViewItem item in lvProducts.Items)
                    item.Selected = item.Tag == value;
            }
        }

        /// <summary>The primer loaded with the detonator; null for none.</summary>
        public ExplResource SelectedPrimer
        {
            // The blank first entry is a string, not an ExplResource, so picking it yields null.
            get { return cboPrimer.SelectedItem as ExplResource; }
            set { cboPrimer.SelectedItem = value; }
        }

        private static SPBlast Blast { get { return BlastContext.Context as SPBlast; } }

        private void LoadProducts()
        {
            // The pick and primer are read before the lists are cleared, because clearing loses
            // them.
            var selected = SelectedProduct;
            var primer = SelectedPrimer;
            lvProducts.Items.Clear();
            cboPrimer.Items.Clear();
            // The blank entry stands for no primer.
            cboPrimer.Items.Add("");
            var blast = Blast;
            // Without a blast, both lists stay empty except for the blank primer entry.
            if (blast == null)
                return;
            // The first RMSelectorMgr.NUMBER_SURFITEMS selectors are skipped, as are empty ones.
            foreach (var selector in blast.Resources.Selectors.Skip(RMSelectorMgr.NUMBER_SURFITEMS).Where(x => !x.IsEmpty()))
                lvProducts.Items.Add(new ListViewItem(new[] { selector.GetPickName(), string.Empty }) { Tag = selector });
            foreach (var expl in blast.Resources.Resources().OfType<ExplResource>().Where(x => x.Primer))
                cboPrimer.Items.Add(expl);
            SelectedProduct = selected;
            // The primer is restored only if the same object is in the new list. Otherwise the
            // combo is left with no selection, not even the blank entry.
            if (primer != null && cboPrimer.Items.Contains(primer))
                SelectedPrimer = primer;
            SetQuantities();
        }

        /// <summary>Moves the pick up or down the list by <paramref name="step"/>, wrapping round.</summary>
        public void MoveSelection(int step)
        {
            int count = lvProducts.Items.Count;
            if (count == 0)
                return;
            // With nothing picked, counting starts at index 0, so a step of 1 lands on the second
            // item.
            int index = lvProducts.SelectedIndices.Count == 0 ? 0 : lvProducts.SelectedIndices[0];
            // The double modulo keeps negative steps in range. With 5 items at index 0 and a step
            // of -1, ((-1 % 5) + 5) % 5 = 4, which is the last item.
            index = ((index + step) % count + count) % count;
            lvProducts.Items[index].Selected = true;
            lvProducts.Items[index].EnsureVisible();
        }

        /// <summary>Counts the holes whose first initiation point carries each selector.</summary>
        public void SetQuantities()
        {
            var blast = Blast;
            if (blast == null)
                return;
            var counts = new Dictionary<RMISSelector, int>();
            foreach (var hole in blast.Nodes.OfType<BaseHole>())
            {
                var loading = hole.Loading;
                // Only the first initiation point's selector is counted. Holes without a loading,
                // without initiation points, or without a selector there are skipped.
                if (loading == null || loading.NumInitPoints == 0 || loading.InitPoints[0].Selector == null)
                    continue;
                int n;
                // TryGetValue leaves n at 0 for a selector not seen yet, so the first hole stores
                // 1.
                counts.TryGetValue(loading.InitPoints[0].Selector, out n);
                counts[loading.InitPoints[0].Selector] = n + 1;
            }
            foreach (ListViewItem item in lvProducts.Items)
            {
                int n;
                // A listed selector that no hole uses shows 0.
                counts.TryGetValue((RMISSelector)item.Tag, out n);
                item.SubItems[1].Text = n.ToString();
            }
        }
    }
}
