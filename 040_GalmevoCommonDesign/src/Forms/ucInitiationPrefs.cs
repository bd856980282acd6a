using System;
using DevExpress.XtraEditors;
using Calnoza.Utils.IO;
using Calnoza.WinForms;

namespace Galmevo.CommonDesign.Forms
{
    /// <summary>
    /// Initiation preferences page of the settings form: whether timing uses nominal delays only
    /// and whether only a hole's first firing time is shown. With a DesignData container the page
    /// edits that design's values, without one the program preferences used for new blasts.
    /// </summary>
    public class ucInitiationPrefs : XtraUserControl, IModuleAppSettingsPage, IucTranslationCheck
    {
        private DesignData _Settings;
        private CheckEdit chkUseNomTimesOnly;
        private CheckEdit chkShowFirstTimeOnly;

        public ucInitiationPrefs()
        {
            chkUseNomTimesOnly = new CheckEdit { Left = 10, Top = 10, Width = 380 };
            chkUseNomTimesOnly.Properties.Caption = "Use nominal delay times only";
            chkShowFirstTimeOnly = new CheckEdit { Left = 10, Top = 40, Width = 380 };
            chkShowFirstTimeOnly.Properties.Caption = "Show first firing time only";
            Controls.Add(chkUseNomTimesOnly);
            Controls.Add(chkShowFirstTimeOnly);
            SetControlValues();
        }

        private void SetControlValues()
        {
            if (_Settings != null)
            {
                chkUseNomTimesOnly.Checked = _Settings.UseNomTimesOnly;
                chkShowFirstTimeOnly.Checked = _Settings.ShowFirstTimeOnly;
            }
            else
            {
                chkUseNomTimesOnly.Checked = PreferenceMgr.UserData.asBool(DesignData.PREF_NODENAME + "/" + DesignData.PREF_USENOMSONLY, DesignData.DEF_USE_NOTIONAL);
                chkShowFirstTimeOnly.Checked = PreferenceMgr.UserData.asBool(DesignData.PREF_NODENAME + "/" + DesignData.PREF_SHOWFIRSTTIMEONLY, false);
            }
        }

        private void GetControlValues()
        {
            if (_Settings != null)
            {
                _Settings.UseNomTimesOnly = chkUseNomTimesOnly.Checked;
                _Settings.ShowFirstTimeOnly = chkShowFirstTimeOnly.Checked;
            }
            else
            {
                PreferenceMgr.UserData.SetValue(DesignData.PREF_NODENAME + "/" + DesignData.PREF_USENOMSONLY, chkUseNomTimesOnly.Checked);
                PreferenceMgr.UserData.SetValue(DesignData.PREF_NODENAME + "/" + DesignData.PREF_SHOWFIRSTTIMEONLY, chkShowFirstTimeOnly.Checked);
            }
        }

        #region IModuleAppSettingsPage Members

        public string GetSettingsCaption()
        {
            return Properties.StrResources.stInitiation;
        }

        public bool AcceptChanges(ref bool restartRequired)
        {
            GetControlValues();
            return true;
        }

        public void SetDataContainer(Object dataContainer)
        {
            _Settings = dataContainer as DesignData;
            SetControlValues();
        }

        public bool ProgramOnly()
        {
            return false;
        }

        public void CopyFromProgramSettings()
        {
        }

        #endregion

        #region Translation check functions

        public int GetNumTranslationViews()
        {
            return 1;
        }

        public void ShowTranslationView(int view)
        {
        }

        #endregion
    }
}
