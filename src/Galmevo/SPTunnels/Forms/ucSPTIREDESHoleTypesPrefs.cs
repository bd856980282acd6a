/*
 * Shows one row per tunnel hole type, with a caption from ucSPTHoleTypesPrefs and a combo listing
 * every TypeOfHole value. Each pick is stored as an integer user preference keyed by the row
 * index. SetDataContainer ignores its argument and loads the combos from the stored preferences,
 * and AcceptChanges writes them back. The static PreferenceIredesHoleTypeName reads the same keys,
 * so the key format must match in both places.
 */
using System;
using System.Windows.Forms;
using Calnoza.Utils.IO;
using Calnoza.WinForms;
using DevExpress.XtraEditors;
using Galmevo.IREDES;
using Galmevo.SPTunnels.Properties;

namespace Galmevo.SPTunnels.Forms
{
    /// <summary>
    /// Settings page choosing, for each tunnel hole type, the IREDES hole type written to drill
    /// plans (user preferences "SPTIredesHoleTypes/HoleTypeN"). New tunnel blasts take these.
    /// </summary>
    public class ucSPTIREDESHoleTypesPrefs : XtraUserControl, IModuleAppSettingsPage
    {
        private const string PREF_NODE = "SPTIredesHoleTypes";

        /// <summary>
        /// One combo per hole type: index i is hole type i and pairs with the key HoleType{i}.
        /// </summary>
        private readonly ComboBoxEdit[] _Combos = new ComboBoxEdit[ucSPTHoleTypesPrefs.NUM_HOLE_TYPES];

        public ucSPTIREDESHoleTypesPrefs()
        {
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = ucSPTHoleTypesPrefs.NUM_HOLE_TYPES, AutoScroll = true };
            for (int i = 0; i < ucSPTHoleTypesPrefs.NUM_HOLE_TYPES; i++)
            {
                var label = new LabelControl { Text = ucSPTHoleTypesPrefs.PreferenceHoleTypeName(i), AutoSize = true };
                var combo = new ComboBoxEdit();
                // The items are the boxed enum values themselves, so AcceptChanges can read
                // SelectedItem back with a type pattern.
                foreach (TypeOfHole type in Enum.GetValues(typeof(TypeOfHole)))
                    combo.Properties.Items.Add(type);
                _Combos[i] = combo;
                table.Controls.Add(label, 0, i);
                table.Controls.Add(combo, 1, i);
            }
            Controls.Add(table);
        }

        public static TypeOfHole PreferenceIredesHoleTypeName(int holeType)
        {
            // Hole type 3, for example, reads SPTIredesHoleTypes/HoleType3. A key with no stored
            // value gives TypeOfHole.Undefined.
            return (TypeOfHole)PreferenceMgr.UserData.asInteger(string.Format("{0}/HoleType{1}", PREF_NODE, holeType), (int)TypeOfHole.Undefined);
        }

        public string GetSettingsCaption()
        {
            return strResources.stExportHoleType;
        }

        public bool AcceptChanges(ref bool restartRequired)
        {
            for (int i = 0; i < _Combos.Length; i++)
            {
                // A combo with nothing selected is skipped, so its stored value stays as it was.
                if (_Combos[i].SelectedItem is TypeOfHole type)
                    PreferenceMgr.UserData.SetValue(string.Format("{0}/HoleType{1}", PREF_NODE, i), (int)type);
            }
            return true;
        }

        public void SetDataContainer(object dataContainer)
        {
            CopyFromProgramSettings();
        }

        public bool ProgramOnly()
        {
            return true;
        }

        public void CopyFromProgramSettings()
        {
            for (int i = 0; i < _Combos.Length; i++)
                _Combos[i].SelectedItem = PreferenceIredesHoleTypeName(i);
        }
    }
}
