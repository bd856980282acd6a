using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraBars.Customization;
using DevExpress.XtraEditors;

namespace QuateLio
{
    /// <summary>
    /// The form a BarManager shows to customise its bars: it holds the manager's customization
    /// control, in the manager's look and feel, and closes with it.
    /// </summary>
    public class frmBarCustomisationForm : XtraForm
    {
        public frmBarCustomisationForm(CustomizationControl control, UserLookAndFeel lookAndFeel)
        {
            LookAndFeel.UseDefaultLookAndFeel = false;
            LookAndFeel.SkinName = lookAndFeel.SkinName;
            LookAndFeel.Style = lookAndFeel.Style;
            Text = "Customize";
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 360);
            control.Dock = DockStyle.Fill;
            Controls.Add(control);
            var close = new Button { Text = "Close", Dock = DockStyle.Bottom, DialogResult = DialogResult.Cancel };
            close.Click += (s, e) => Close();
            Controls.Add(close);
            CancelButton = close;
        }
    }
}
