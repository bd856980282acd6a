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
    /// The initiation system palette of the tie tool: the blast's surface selectors as buttons (the
    /// one pressed is what ties are made with), a list of the products the blast's pick lists offer
    /// (its site or country products), one of which picked goes into a free surface slot and is
    /// pressed, the auto, multi and swipe connect options and the bend of new ties. Pressing another
    /// item raises ucISPaletteItemChanged; so does an option.
    /// </summary>
    public class ucISPalette : XtraUserControl
    {
        private const int ItemWidth = 150;
        private const int ItemHeight = 26;

        public event ucISPaletteItemSelectedDelegate ucISPaletteItemChanged;
        /// <summary>Raised when the size the palette needs changes (items shown again, layout switched).</summary>
        public event ucISPaletteSizeChangedDelegate ucISPaletteSizeChanged;

        /// <summary>The size of one item button.</summary>
        public int ButtonWidth => ItemWidth;
        public int ButtonHeight => ItemHeight;

        private readonly FlowLayoutPanel pnlItems = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true };
        private readonly FlowLayoutPanel pnlOptions = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = ItemHeight * 2 };
        private readonly CheckBox chkAuto = new CheckBox { Text = "Auto", AutoSize = true };
        private readonly CheckBox chkMulti = new CheckBox { Text = "Multi", AutoSize = true };
        private readonly CheckBox chkSwipe = new CheckBox { Text = "Swipe", AutoSize = true };
        private readonly ComboBox cboBend = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 90 };
        private readonly ComboBox cboAdd = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Top };
        private RMSelectorMgr _Resources;
        private RMPickListMgr _PickLists;
        private RMISSelector _CurrentSelector;
        private bool _VerticalMode;

        public ucISPalette()
        {
            cboBend.Items.AddRange(Enum.GetNames(typeof(SPTie.BendType)));
            cboBend.SelectedIndex = 0;
            chkAuto.CheckedChanged += (s, e) => OnItemChanged();
            chkMulti.CheckedChanged += (s, e) => OnItemChanged();
            chkSwipe.CheckedChanged += (s, e) => OnItemChanged();
            cboBend.SelectedIndexChanged += (s, e) => OnItemChanged();
            cboAdd.DropDown += (s, e) => FillProducts();
            cboAdd.SelectionChangeCommitted += (s, e) => AddProduct(cboAdd.SelectedItem as PickListItem);
            pnlOptions.Controls.AddRange(new Control[] { chkAuto, chkMulti, chkSwipe, cboBend });
            Controls.Add(pnlItems);
            Controls.Add(pnlOptions);
            Controls.Add(cboAdd);
        }

        /// <summary>The selector ties are made with; null when none is pressed.</summary>
        public RMISSelector CurrentSelector
        {
            get { return _CurrentSelector; }
            set
            {
                _CurrentSelector = value;
                foreach (CheckBox item in pnlItems.Controls)
                    item.Checked = item.Tag == value && value != null;
            }
        }

        public bool AutoConnect { get { return chkAuto.Checked; } set { chkAuto.Checked = value; } }
        public bool MultiConnect { get { return chkMulti.Checked; } set { chkMulti.Checked = value; } }
        public bool SwipeMode { get { return chkSwipe.Checked; } set { chkSwipe.Checked = value; } }
        public int BendIndex { get { return cboBend.SelectedIndex; } set { cboBend.SelectedIndex = value; } }

        /// <summary>Items stand in one column when docked at a side, else in one row.</summary>
        public bool VerticalMode
        {
            get { return _VerticalMode; }
            set
            {
                _VerticalMode = value;
                pnlItems.FlowDirection = value ? FlowDirection.TopDown : FlowDirection.LeftToRight;
                pnlItems.WrapContents = !value;
                ucISPaletteSizeChanged?.Invoke();
            }
        }

        /// <summary>Binds the palette to a blast's resources and shows its selectors.</summary>
        public void Initialize(RMSelectorMgr resources, RMPickListMgr pickLists)
        {
            _PickLists = pickLists;
            Sync(resources);
        }

        /// <summary>Shows the surface selectors of the resources; the pressed one stays if it is still there.</summary>
        public void Sync(RMSelectorMgr resources)
        {
            _Resources = resources;
            pnlItems.Controls.Clear();
            var selectors = SurfaceSelectors().ToList();
            foreach (var selector in selectors)
            {
                var item = new CheckBox
                {
                    Appearance = System.Windows.Forms.Appearance.Button,
                    Width = ItemWidth,
                    Height = ItemHeight,
                    Text = selector.GetPickName(),
                    Tag = selector,
                };
                item.Click += Item_Click;
                pnlItems.Controls.Add(item);
            }
            CurrentSelector = selectors.Contains(_CurrentSelector) ? _CurrentSelector : null;
            ucISPaletteSizeChanged?.Invoke();
        }

        private IEnumerable<RMISSelector> SurfaceSelectors()
        {
            if (_Resources == null)
                return Enumerable.Empty<RMISSelector>();
            return _Resources.Selectors.Take(RMSelectorMgr.NUMBER_SURFITEMS).Where(s => !s.IsEmpty());
        }

        /// <summary>Lists the initiation products the pick lists offer now (after a site or country load too).</summary>
        private void FillProducts()
        {
            cboAdd.Items.Clear();
            _PickLists?.GetPickList(RMPickListMgr.GetAnyIS | RMPickListMgr.GetNoPackages)?.FillList(cboAdd.Items);
        }

        /// <summary>Puts a picked product into a free surface slot (or its own slot) and presses it.</summary>
        private void AddProduct(PickListItem product)
        {
            RMISSelector selector = product == null || _Resources == null ? null : _Resources.AddSurfaceSelector(product.XRID);
            if (selector == null)
                return;
            Sync(_Resources);
            CurrentSelector = selector;
            OnItemChanged();
        }

        private void Item_Click(object sender, EventArgs e)
        {
            var selector = (RMISSelector)((Control)sender).Tag;
            // Pressing the pressed item again releases it.
            CurrentSelector = selector == _CurrentSelector ? null : selector;
            OnItemChanged();
        }

        private void OnItemChanged()
        {
            ucISPaletteItemChanged?.Invoke();
        }

        /// <summary>The width the palette needs to show all its items.</summary>
        public int NecessaryWidth()
        {
            int n = Math.Max(1, pnlItems.Controls.Count);
            return _VerticalMode ? ItemWidth + 10 : Math.Max(n * (ItemWidth + 6), pnlOptions.PreferredSize.Width);
        }

        /// <summary>The height the palette needs to show all its items.</summary>
        public int NecessaryHeight()
        {
            int n = Math.Max(1, pnlItems.Controls.Count);
            return (_VerticalMode ? n * (ItemHeight + 6) : ItemHeight + 6) + pnlOptions.Height + cboAdd.Height;
        }
    }
}
