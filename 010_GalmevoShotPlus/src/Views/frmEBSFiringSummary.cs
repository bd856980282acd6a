using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Forms;

namespace Galmevo.ShotPlus
{
    /// <summary>
    /// Floating window of the blast's loggers: the firing summary panel, which lists each logger's
    /// detonators and times, sends them to the logger (or writes its transfer file) and reads a
    /// logger's log back. A user close only hides the window; the main window closes it for good
    /// with ForceClose.
    /// </summary>
    public class frmEBSFiringSummary : XtraForm, IFloatingWindow
    {
        private readonly ucEBSFiringSummary _Summary = new ucEBSFiringSummary { Dock = DockStyle.Fill };
        private bool _ForcedClose;

        /// <summary>Set once the summary has been shown for the blast (the main window sets it after relabelling duplicates).</summary>
        public bool _ShownOnce;

        public frmEBSFiringSummary()
        {
            Text = "EBS Firing Summary";
            ShowInTaskbar = false;
            ClientSize = new Size(640, 760);
            _Summary.AutoScroll = true;
            Controls.Add(_Summary);
        }

        /// <summary>The view to attach to the blast: the firing summary panel.</summary>
        public IDataView Viewer => _Summary;

        protected override void OnShown(System.EventArgs e)
        {
            base.OnShown(e);
            _Summary.RefreshView();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (e.CloseReason == CloseReason.UserClosing && !_ForcedClose)
            {
                e.Cancel = true;
                Hide();
                Owner?.Focus();
            }
        }

        #region IFloatingWindow Members

        public string Caption => Text;
        public string SubCaption => "";
        public Bitmap SmallImage => null;
        public Bitmap LargeImage => null;

        public void ForceClose()
        {
            _ForcedClose = true;
            Close();
        }

        #endregion
    }
}
