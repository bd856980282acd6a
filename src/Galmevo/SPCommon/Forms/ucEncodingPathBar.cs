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
    /// The panel of the encoding path tool: the encoder, horizon and charge that new links belong
    /// to (the blast shows only the links of that filter), how many links the filter holds, and the
    /// multi-connect, swipe and bend options. A change raises ucISPaletteItemChanged.
    /// </summary>
    public class ucEncodingPathBar : XtraUserControl, INotifyObserver
    {
        public event ucISPaletteItemSelectedDelegate ucISPaletteItemChanged;

        private readonly NumericUpDown spnEncoder = new NumericUpDown { Minimum = 1, Maximum = 999, Value = 1, Width = 60 };
        private readonly NumericUpDown spnHorizon = new NumericUpDown { Minimum = 0, Maximum = 99, Width = 50 };
        private readonly NumericUpDown spnCharge = new NumericUpDown { Minimum = 0, Maximum = 99, Width = 50 };
        private readonly CheckBox chkMulti = new CheckBox { Text = "Multi", AutoSize = true };
        private readonly CheckBox chkSwipe = new CheckBox { Text = "Swipe", AutoSize = true };
        private readonly ComboBox cboBend = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 90 };
        private readonly Label lblLinks = new Label { AutoSize = true };
        private SPBlast _Blast;
        private SPEncodingPathTool _Tool;
        private bool _Syncing;

        public ucEncodingPathBar()
        {
            cboBend.Items.AddRange(Enum.GetNames(typeof(SPTie.BendType)));
            cboBend.SelectedIndex = 0;
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill };
            panel.Controls.AddRange(new Control[]
            {
                new Label { Text = "Encoder", AutoSize = true }, spnEncoder,
                new Label { Text = "Horizon", AutoSize = true }, spnHorizon,
                new Label { Text = "Charge", AutoSize = true }, spnCharge,
                chkMulti, chkSwipe, cboBend, lblLinks,
            });
            spnEncoder.ValueChanged += Filter_Changed;
            spnHorizon.ValueChanged += Filter_Changed;
            spnCharge.ValueChanged += Filter_Changed;
            chkMulti.CheckedChanged += (s, e) => OnItemChanged();
            chkSwipe.CheckedChanged += (s, e) => OnItemChanged();
            cboBend.SelectedIndexChanged += (s, e) => OnItemChanged();
            Controls.Add(panel);
        }

        public bool MultiConnect { get { return chkMulti.Checked; } set { chkMulti.Checked = value; } }
        public bool SwipeMode { get { return chkSwipe.Checked; } set { chkSwipe.Checked = value; } }
        public int BendIndex { get { return cboBend.SelectedIndex; } set { cboBend.SelectedIndex = value; } }

        /// <summary>While true, notifications do not update the panel (the tool is refreshing the views).</summary>
        public bool HideMessages { get; set; }

        public int Horizon
        {
            get { return (int)spnHorizon.Value; }
            set { spnHorizon.Value = Math.Min(spnHorizon.Maximum, Math.Max(spnHorizon.Minimum, value)); }
        }

        public int ChargeNum
        {
            get { return (int)spnCharge.Value; }
            set { spnCharge.Value = Math.Min(spnCharge.Maximum, Math.Max(spnCharge.Minimum, value)); }
        }

        /// <summary>Binds the panel to the blast and tool and sets the blast's link filter to the panel's.</summary>
        public void Sync(SPBlast blast, SPEncodingPathTool tool)
        {
            _Blast = blast;
            _Tool = tool;
            _Syncing = true;
            if (blast != null && blast.EncoderFilter > 0)
                spnEncoder.Value = Math.Min(spnEncoder.Maximum, blast.EncoderFilter);
            _Syncing = false;
            ApplyFilter();
        }

        /// <summary>After an undo: the tool starts its path again and the link count is read anew.</summary>
        public void Reset()
        {
            if (_Tool != null)
                _Tool.ResetTool();
            ShowLinkCount();
        }

        private void Filter_Changed(object sender, EventArgs e)
        {
            if (_Syncing)
                return;
            ApplyFilter();
            if (_Blast != null)
                _Blast.RefreshViews(false);
            OnItemChanged();
        }

        private void ApplyFilter()
        {
            if (_Blast == null)
                return;
            _Blast.SetEncoderDisplayFilter((int)spnEncoder.Value, Horizon, ChargeNum);
            ShowLinkCount();
        }

        private void ShowLinkCount()
        {
            lblLinks.Text = _Blast == null ? string.Empty
                : _Blast.CountEncoderLinks((int)spnEncoder.Value, Horizon, ChargeNum) + " links";
        }

        private void OnItemChanged()
        {
            ucISPaletteItemChanged?.Invoke();
        }

        /// <summary>Keeps the link count current as the blast changes.</summary>
        public void Notification(NotificationMessage anObject)
        {
            if (HideMessages || !Visible)
                return;
            ShowLinkCount();
        }
    }
}
