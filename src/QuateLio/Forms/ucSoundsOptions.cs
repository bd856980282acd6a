/*
 * Settings page with two checkboxes mirroring SoundManager.UseSound and AdvancedSound. They are
 * read once at construction and written back unconditionally on acceptance, with no restart. The
 * advanced option stays editable even when sounds are off.
 */
using System.Windows.Forms;
using Calnoza.WinForms;

namespace QuateLio.Forms
{
    /// <summary>
    /// Settings page of the sounds: on or off, and the advanced sound mode.
    /// </summary>
    public class ucSoundsOptions : UserControl, IModuleAppSettingsPage
    {
        private readonly CheckBox _UseSound = new CheckBox { Text = "Play sounds", Dock = DockStyle.Top };
        private readonly CheckBox _Advanced = new CheckBox { Text = "Advanced sound", Dock = DockStyle.Top };

        public ucSoundsOptions()
        {
            _UseSound.Checked = SoundManager.UseSound;
            _Advanced.Checked = SoundManager.AdvancedSound;
            // Top docking puts the last added control on top, so Play sounds shows above Advanced
            // sound.
            Controls.Add(_Advanced);
            Controls.Add(_UseSound);
        }

        public string GetSettingsCaption()
        {
            return "Sounds";
        }

        public bool AcceptChanges(ref bool restartRequired)
        {
            SoundManager.UseSound = _UseSound.Checked;
            SoundManager.AdvancedSound = _Advanced.Checked;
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
