/*
 * Settings page that offers LocalizationMgr's languages in a drop-down. On acceptance it stores
 * the chosen culture in the user preferences and asks for a restart instead of switching at once.
 * ListOfLanguages and ListOfCultures are used as parallel arrays, so one index names the same
 * entry in both.
 */
using System.Windows.Forms;
using Calnoza.Utils.IO;
using Calnoza.WinForms;

namespace QuateLio.Forms
{
    /// <summary>
    /// Settings page of the language; a changed language needs a restart.
    /// </summary>
    public class ucLanguageOptions : UserControl, IModuleAppSettingsPage
    {
        private readonly ComboBox _Language = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Top };

        public ucLanguageOptions()
        {
            _Language.Items.AddRange(LocalizationMgr.ListOfLanguages);
            // If the current culture is not in the list, IndexOf gives -1 and nothing is selected.
            // AcceptChanges then leaves the setting alone.
            _Language.SelectedIndex = System.Array.IndexOf(LocalizationMgr.ListOfCultures, LocalizationMgr.CurrentCultureName);
            Controls.Add(_Language);
        }

        public string GetSettingsCaption()
        {
            return "Language";
        }

        public bool AcceptChanges(ref bool restartRequired)
        {
            if (_Language.SelectedIndex < 0)
                return true;
            string culture = LocalizationMgr.ListOfCultures[_Language.SelectedIndex];
            if (culture != LocalizationMgr.CurrentCultureName)
            {
                PreferenceMgr.UserData.SetValue(LocalizationMgr.PREF_NODENAME + "/" + LocalizationMgr.PREF_CULTURE, culture);
                restartRequired = true;
            }
            return true;
        }

        public void SetDataContainer(object dataContainer)
        {
        }

        public bool ProgramOnly()
        {
            return true;
        }

        public void CopyFromProgramSettings()
        {
        }
    }
}
