/*
 * Shows one hole's decks and initiation points together in a single list view. SelectHole rebuilds
 * the list from scratch on each call, so the window holds no state between picks except the stored
 * blast and tool.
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
    /// The workbox of the loading tool: shows the loading of the hole picked, deck by deck (product,
    /// length, weight) with its initiation points.
    /// </summary>
    public class frmLoadingTool : XtraForm
    {
        private readonly SPBlast _Blast;
        private readonly BaseTool _Tool;
        private readonly Label lblHole = new Label { Dock = DockStyle.Top, Height = 20 };
        private readonly ListView lvDecks = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };

        public frmLoadingTool(SPBlast blast, BaseTool tool)
        {
            _Blast = blast;
            _Tool = tool;
            Text = "Loading";
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            Width = 340;
            Height = 300;
            lvDecks.Columns.Add("Deck", 140);
            lvDecks.Columns.Add("Length", 70);
            lvDecks.Columns.Add("Weight", 70);
            Controls.Add(lvDecks);
            // The label is added last so that it docks to the top first, and the list then fills
            // only the space left below it.
            Controls.Add(lblHole);
        }

        /// <summary>Shows the loading of <paramref name="hole"/>; null clears the window.</summary>
        public void SelectHole(BaseHole hole)
        {
            // The list is cleared before the null checks, so a null hole, or a hole with no
            // loading, leaves the list empty.
            lvDecks.Items.Clear();
            lblHole.Text = hole == null ? string.Empty : hole.HoleID;
            var loading = hole?.Loading;
            if (loading == null)
                return;
            // Deck rows come first. The product name is empty when the deck has no explosive, the
            // length has two decimals and the weight one, so 3.456 shows as 3.46.
            foreach (var deck in loading.Decks)
            {
                lvDecks.Items.Add(new ListViewItem(new[]
                {
                    deck.Explosive == null ? string.Empty : deck.Explosive.Name,
                    deck.Length.ToString("f2"),
                    deck.Weight.ToString("f1"),
                }));
            }
            // Initiation points follow in the same columns: the selector's pick name goes under
            // Deck, the depth under Length, and Weight is left blank.
            foreach (var pt in loading.InitPoints)
            {
                lvDecks.Items.Add(new ListViewItem(new[]
                {
                    pt.Selector == null ? string.Empty : pt.Selector.GetPickName(),
                    pt.Depth.ToString("f2"),
                    string.Empty,
                }));
            }
        }
    }
}
