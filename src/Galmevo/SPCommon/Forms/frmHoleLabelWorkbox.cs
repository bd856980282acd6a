using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// The workbox of the hole labelling tool: the ID the next labelled hole gets and the step by
    /// which the tool moves that ID on after each hole.
    /// </summary>
    public class frmHoleLabelWorkbox : XtraForm
    {
        private readonly TextBox txtHoleID = new TextBox { Text = "1" };
        public readonly NumericUpDown editStep = new NumericUpDown { Minimum = -1000, Maximum = 1000, Value = 1 };

        public frmHoleLabelWorkbox()
        {
            Text = "Hole Label";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(220, 64);
            var lblID = new Label { Text = "Next hole ID" };
            lblID.SetBounds(8, 10, 90, 20);
            txtHoleID.SetBounds(100, 8, 112, 21);
            var lblStep = new Label { Text = "Step" };
            lblStep.SetBounds(8, 38, 90, 20);
            editStep.SetBounds(100, 36, 112, 21);
            Controls.AddRange(new Control[] { lblID, txtHoleID, lblStep, editStep });
            // The tool keeps this workbox and shows it again, so closing it only hides it.
            FormClosing += (s, e) =>
            {
                if (e.CloseReason != CloseReason.UserClosing) return;
                e.Cancel = true;
                Hide();
            };
        }

        public SPHoleLabellingTool Tool { get; set; }

        /// <summary>The ID shown, which the next labelled hole takes.</summary>
        public string HoleID
        {
            get => txtHoleID.Text.Trim();
            set => txtHoleID.Text = value;
        }
    }
}
