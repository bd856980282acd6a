using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.SPCommon.Forms;

namespace Galmevo.SPTunnels.Forms
{
    /// <summary>The workbox of the profile radius tool: the radius of the next arc added to the profile.</summary>
    public class frmProfileRadiusArcDlg : XtraForm
    {
        private readonly NumericUpDown editRadius = DialogRows.Number(1, 0.001, 10000, 3);

        public frmProfileRadiusArcDlg()
        {
            Text = "Arc Radius";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(220, 36);
            var lblRadius = new Label { Text = "Radius (m)" };
            lblRadius.SetBounds(8, 10, 90, 20);
            editRadius.SetBounds(100, 8, 112, 21);
            Controls.AddRange(new Control[] { lblRadius, editRadius });
        }

        public double Radius => (double)editRadius.Value;
    }
}
