/*
 * A floating window that shows the hole table. The window hides when the user closes it and is
 * only really closed through ForceClose. The entity owner comes in through DataOwner, and Blast
 * reads it as a blast. Showing the window triggers RefreshView, which fills the data only while
 * the window is visible. GetNumTranslationViews raises _TransCheck, which makes Load and
 * FormClosing skip their work.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Calnoza.WinForms;
using Galmevo.EVLibrary;
using Galmevo.SPCommon;
using Galmevo.SPTunnels.Properties;
using SHOTPlus.Services;

namespace Galmevo.SPTunnels.Forms
{
    public partial class frmHoleTableView : DevExpress.XtraEditors.XtraForm, IFloatingWindow, IDataView, INotifyObserver, IFormTranslationCheck
    {
        public string UniqueID { get; set; } = "HOLE_TABLE_VIEW";

        private BaseEntityOwner _Owner;
        private bool _BlastUpdate;

        private bool _TransCheck;
        private bool _ForcedClose;

        private UserInterfacePrefsMgr _UIPrefs;

        /// <summary>
        /// Null when the owner is not an SPBaseBlast.
        /// </summary>
        private SPBaseBlast Blast
        {
            get { return _Owner as SPBaseBlast; }
        }

        public frmHoleTableView()
        {
            InitializeComponent();

            _UIPrefs = new UserInterfacePrefsMgr(this);
        }

        private void frmHoleTableView_Load(object sender, EventArgs e)
        {
            // DXCore2: Translation check
            if (_TransCheck) return;

            _UIPrefs.RememberForm(UIPrefsFormResize.PositionAndSize | UIPrefsFormResize.PositionOnly);
            // The form registers as an observer on load and unregisters only when a close is
            // allowed to go through.
            NotificationMgr.RegisterObserver(this);

            AnalyticsService.Instance.TrackFormView(this);
        }

        private void frmHoleTableView_FormClosing(object sender, FormClosingEventArgs e)
        {
            // DXCore2: Translation check
            if (_TransCheck)
                return;

            _UIPrefs.Save();

            // A user close is cancelled and the form is hidden, so the same instance and its
            // observer registration remain for the next show. Any other close reason, or a close
            // after ForceClose, lets it close and unregisters.
            if (e.CloseReason == CloseReason.UserClosing
                && _ForcedClose == false
                )
            {
                e.Cancel = true;
                Hide();
                // Owner here is the form's owning window, not the entity owner in _Owner.
                Owner.Focus();
            }
            else
                NotificationMgr.UnRegisterObserver(this);
        }

        public string Caption
        {
            // The getter always returns the resource string, so a value set through the setter
            // goes only to Text.
            get { return strResources.stHoleTable; }
            set { this.Text = value; }
        }

        public string SubCaption
        {
            get { return ""; }
        }

        public Bitmap SmallImage
        {
            get { return Resources.OR3576_ShotPlus_HoleTable_16x16; }
        }
        public Bitmap LargeImage
        {
            get { return Resources.OR3576_ShotPlus_HoleTable_32x32; }
        }

        public void ForceClose()
        {
            // The flag is set before Close, so FormClosing does not turn the close into a hide.
            _ForcedClose = true;
            Close();
        }

        #region " IDataView "
        public IEntityOwner DataOwner
        {
            get { return _Owner; }
            // The as cast stores null for an owner that is not a BaseEntityOwner.
            set { _Owner = value as BaseEntityOwner; }
        }

        public ToolManager ToolManager { get; set; }

        public void Update(IInvalidationSet mask)
        {

        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // A hidden window is not refreshed, so it is filled when it is shown.
            RefreshView();
        }

        public void RefreshView()
        {
            // A hidden window skips everything, and OnVisibleChanged calls this again when it is
            // shown.
            if (Visible)
            {
                // Data is reloaded only while _BlastUpdate is false, but the loading editor is
                // updated either way.
                if (!_BlastUpdate)
                    UpdateData();

                UpdateLoadingEditor();
            }
        }
        #endregion

        #region " Notification "

        public void Notification(NotificationMessage anObject)
        {
        }

        #endregion

        #region " IFormTranslationCheck "

        // DXCore2: Translation check
        void Calnoza.WinForms.IFormTranslationCheck.Hide()
        {
            Hide();
        }

        void Calnoza.WinForms.IFormTranslationCheck.Close()
        {
            Close();
        }

        // DXCore2: Translation check
        Point Calnoza.WinForms.IFormTranslationCheck.Location
        {
            get => this.Location;
            set => this.Location = value;
        }

        // DXCore2: Translation check
        public int GetNumTranslationViews()
        {
            // Sets a flag as a side effect, so Load and FormClosing return early from then on. One
            // view is reported, and ShowTranslationView shows the form whatever index it gets.
            _TransCheck = true;
            return 1;
        }

        public void ShowTranslationView(int view)
        {
            Show();
        }
        #endregion
    }
}
