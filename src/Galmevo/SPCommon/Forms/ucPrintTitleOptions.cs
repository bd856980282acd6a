/*
 * Edits the five custom title texts of PrintOptions and their use flags. The constructor copies
 * the five flags and texts into parallel arrays and builds one checkbox and one text box per
 * entry. AcceptChanges writes them back by index, from entry 0 to CustomText1 through entry 4 to
 * CustomText5.
 */
using System.Windows.Forms;
using Calnoza.WinForms;
using Galmevo.SPCommon.Properties;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// Settings page of the plan print titles: five custom texts, each printed in place of its
    /// title block row when its box is ticked.
    /// </summary>
    public class ucPrintTitleOptions : UserControl, IModuleAppSettingsPage
    {
        /// <summary>
        /// Index i of both arrays holds entry i+1.
        /// </summary>
        private readonly CheckBox[] _Use = new CheckBox[5];
        private readonly TextBox[] _Text = new TextBox[5];

        public ucPrintTitleOptions()
        {
            bool[] use = { PrintOptions.UseCustomText1, PrintOptions.UseCustomText2, PrintOptions.UseCustomText3, PrintOptions.UseCustomText4, PrintOptions.UseCustomText5 };
            string[] text = { PrintOptions.CustomText1, PrintOptions.CustomText2, PrintOptions.CustomText3, PrintOptions.CustomText4, PrintOptions.CustomText5 };
            // Counting down while docking to the top puts entry 1 at the top, because the controls
            // added last are placed first; each checkbox sits above its own text box.
            for (int i = 4; i >= 0; i--)
            {
                _Text[i] = new TextBox { Text = text[i], Dock = DockStyle.Top };
                _Use[i] = new CheckBox { Text = "Custom text " + (i + 1), Checked = use[i], Dock = DockStyle.Top };
                Controls.Add(_Text[i]);
                Controls.Add(_Use[i]);
            }
        }

        public string GetSettingsCaption()
        {
            return StrResources.stPrintTitles;
        }

        /// <summary>
        /// Every flag and text is written back, changed or not; the method returns true and leaves
        /// restartRequired as it was.
        /// </summary>
        public bool AcceptChanges(ref bool restartRequired)
        {
            PrintOptions.UseCustomText1 = _Use[0].Checked;
            PrintOptions.CustomText1 = _Text[0].Text;
            PrintOptions.UseCustomText2 = _Use[1].Checked;
            PrintOptions.CustomText2 = _Text[1].Text;
            PrintOptions.UseCustomText3 = _Use[2].Checked;
            PrintOptions.CustomText3 = _Text[2].Text;
            PrintOptions.UseCustomText4 = _Use[3].Checked;
            PrintOptions.CustomText4 = _Text[3].Text;
            PrintOptions.UseCustomText5 = _Use[4].Checked;
            PrintOptions.CustomText5 = _Text[4].Text;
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
