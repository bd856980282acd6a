/*
 * The initiation settings page, with three check boxes for nominal times only, first time only and
 * hybrid initiation systems. The page reads and writes one of two stores, chosen by whether a data
 * container was set. With none, it uses the user preferences under DesignData's node. With one, it
 * uses the current blast's SPDesignData, and does nothing if there is no blast context. The
 * settings host passes the container through SetDataContainer, which loads the controls, and calls
 * AcceptChanges to write them back. CopyFromProgramSettings loads the stored preferences into the
 * controls without switching which store AcceptChanges later writes to.
 */
using System.Windows.Forms;
using Calnoza.Utils.IO;
using Calnoza.WinForms;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign.Properties;

namespace Galmevo.CommonDesign.Forms
{
    /// <summary>
    /// The initiation page of the design settings: nominal times only, first time only and hybrid
    /// initiation systems. With no data container it edits the stored defaults (SPDesignData
    /// preferences), otherwise the open blast's design data.
    /// </summary>
    public class ucInitiationPrefs : XtraUserControl, IModuleAppSettingsPage, IucTranslationCheck
    {
        /// <summary>
        /// Only tested against null to pick the store; its contents are never read here.
        /// </summary>
        private object _Settings;
        private CheckEdit chkUseNomTimesOnly;
        private CheckEdit chkShowFirstTimeOnly;
        private CheckEdit chkEnableHybridIS;

        public ucInitiationPrefs()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each preference key is the node name, a slash and the setting name. Missing values fall
        /// back to the given defaults, and show first time only falls back to false. With a
        /// container but no blast context, the controls keep their current state.
        /// </summary>
        private void SetControlValues()
        {
            if (_Settings == null)
            {
                chkUseNomTimesOnly.Checked = PreferenceMgr.UserData.asBool(DesignData.PREF_NODENAME + "/" + DesignData.PREF_USENOMSONLY, DesignData.DEF_USE_NOTIONAL);
                chkShowFirstTimeOnly.Checked = PreferenceMgr.UserData.asBool(DesignData.PREF_NODENAME + "/" + DesignData.PREF_SHOWFIRSTTIMEONLY, false);
                chkEnableHybridIS.Checked = PreferenceMgr.UserData.asBool(DesignData.PREF_NODENAME + "/" + DesignData.PREF_ENABLEHYBRIDIS, DesignData.DEF_USE_NOTIONAL);
            }
            else if (BlastContext.Context != null)
            {
                chkUseNomTimesOnly.Checked = BlastContext.Context.SPDesignData.UseNomTimesOnly;
                chkShowFirstTimeOnly.Checked = BlastContext.Context.SPDesignData.ShowFirstTimeOnly;
                chkEnableHybridIS.Checked = BlastContext.Context.SPDesignData.EnableHybridIS;
            }
        }

        /// <summary>
        /// Mirrors SetControlValues key for key, so a renamed key must change in both.
        /// </summary>
        private void GetControlValues()
        {
            if (_Settings == null)
            {
                PreferenceMgr.UserData.SetValue(DesignData.PREF_NODENAME + "/" + DesignData.PREF_USENOMSONLY, chkUseNomTimesOnly.Checked);
                PreferenceMgr.UserData.SetValue(DesignData.PREF_NODENAME + "/" + DesignData.PREF_SHOWFIRSTTIMEONLY, chkShowFirstTimeOnly.Checked);
                PreferenceMgr.UserData.SetValue(DesignData.PREF_NODENAME + "/" + DesignData.PREF_ENABLEHYBRIDIS, chkEnableHybridIS.Checked);
            }
            else if (BlastContext.Context != null)
            {
                BlastContext.Context.SPDesignData.UseNomTimesOnly = chkUseNomTimesOnly.Checked;
                BlastContext.Context.SPDesignData.ShowFirstTimeOnly = chkShowFirstTimeOnly.Checked;
                BlastContext.Context.SPDesignData.EnableHybridIS = chkEnableHybridIS.Checked;
            }
        }

        #region IModuleAppSettingsPage Members

        public string GetSettingsCaption()
        {
            return StrResources.stInitiation;
        }

        /// <summary>
        /// Always accepts and never asks for a restart.
        /// </summary>
        public bool AcceptChanges(ref bool restartRequired)
        {
            GetControlValues();
            return true;
        }

        /// <summary>
        /// Setting the container also decides which store SetControlValues and GetControlValues
        /// use.
        /// </summary>
        public void SetDataContainer(object dataContainer)
        {
            _Settings = dataContainer;
            SetControlValues();
        }

        public bool ProgramOnly()
        {
            return false;
        }

        /// <summary>
        /// Clearing the container for the call makes SetControlValues read the preferences.
        /// Restoring it afterwards means AcceptChanges still writes to the blast.
        /// </summary>
        public void CopyFromProgramSettings()
        {
            object settings = _Settings;
            _Settings = null;
            SetControlValues();
            _Settings = settings;
        }

        #endregion

        #region IucTranslationCheck Members

        public int GetNumTranslationViews()
        {
            return 1;
        }

        public void ShowTranslationView(int view)
        {
        }

        #endregion

        private void InitializeComponent()
        {
            chkUseNomTimesOnly = new CheckEdit();
            chkShowFirstTimeOnly = new CheckEdit();
            chkEnableHybridIS = new CheckEdit();
            SuspendLayout();

            chkUseNomTimesOnly.Location = new System.Drawing.Point(12, 12);
            chkUseNomTimesOnly.Size = new System.Drawing.Size(300, 19);
            chkUseNomTimesOnly.Properties.Caption = "Use nominal times only";
            chkShowFirstTimeOnly.Location = new System.Drawing.Point(12, 40);
            chkShowFirstTimeOnly.Size = new System.Drawing.Size(300, 19);
            chkShowFirstTimeOnly.Properties.Caption = "Show first time only";
            chkEnableHybridIS.Location = new System.Drawing.Point(12, 68);
            chkEnableHybridIS.Size = new System.Drawing.Size(300, 19);
            chkEnableHybridIS.Properties.Caption = "Enable hybrid initiation systems";

            Controls.AddRange(new Control[] { chkUseNomTimesOnly, chkShowFirstTimeOnly, chkEnableHybridIS });
            Name = "ucInitiationPrefs";
            Size = new System.Drawing.Size(330, 100);
            ResumeLayout(false);
        }
    }
}
