/*
 * Stores a name, a void flag and a colour for each tunnel hole type in the user preferences, keyed
 * by hole type index. It also provides the settings page that edits them, one table row per type.
 * The static Preference methods read the stored values with defaults, and AcceptChanges writes all
 * of them back.
 */
using System.Drawing;
using System.Windows.Forms;
using Calnoza.Utils.IO;
using Calnoza.WinForms;
using DevExpress.XtraEditors;
using Galmevo.SPTunnels.Classes;
using Galmevo.SPTunnels.Properties;

namespace Galmevo.SPTunnels.Forms
{
    /// <summary>
    /// The tunnel hole types as the user preferences hold them (name, colour and whether holes of
    /// the type are void), read when a tunnel blast or cut design is made, and the settings page
    /// (SPTBlast.OPTION_PAGE_HOLE_TYPES) that edits them: one row a hole type.
    /// </summary>
    public class ucSPTHoleTypesPrefs : XtraUserControl, IModuleAppSettingsPage
    {
        /// <summary>One entry per SPTHoleType.</summary>
        public const int NUM_HOLE_TYPES = (int)SPTHoleType.RaiseBoring + 1;

        /// <summary>
        /// Keys take the form SPTHoleTypes/HoleType3, SPTHoleTypes/HoleTypeVoid3 and
        /// SPTHoleTypes/HoleTypeColor3 for hole type 3.
        /// </summary>
        private const string PREF_NODE = "SPTHoleTypes";

        /// <summary>
        /// Default colours are reused in a cycle when there are more hole types than colours.
        /// </summary>
        private static readonly Color[] DefaultColors =
        {
            Color.Red, Color.Blue, Color.Green, Color.Orange, Color.Magenta,
            Color.Cyan, Color.Yellow, Color.Brown, Color.Gray, Color.Purple
        };

        /// <summary>
        /// The three arrays are indexed by hole type, so row i of the table edits type i.
        /// </summary>
        private readonly TextBox[] _Names = new TextBox[NUM_HOLE_TYPES];
        private readonly Button[] _Colors = new Button[NUM_HOLE_TYPES];
        private readonly CheckBox[] _Voids = new CheckBox[NUM_HOLE_TYPES];

        public ucSPTHoleTypesPrefs()
        {
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3, RowCount = NUM_HOLE_TYPES, AutoScroll = true };
            for (int i = 0; i < NUM_HOLE_TYPES; i++)
            {
                _Names[i] = new TextBox { Width = 200 };
                _Colors[i] = new Button { Width = 40, FlatStyle = FlatStyle.Flat };
                // One handler serves every colour button and uses the sender to find which one was
                // clicked.
                _Colors[i].Click += Color_Click;
                _Voids[i] = new CheckBox { Text = strResources.stHoleTypeVoid, AutoSize = true };
                table.Controls.Add(_Names[i], 0, i);
                table.Controls.Add(_Colors[i], 1, i);
                table.Controls.Add(_Voids[i], 2, i);
            }
            Controls.Add(table);
        }

        private void Color_Click(object sender, System.EventArgs e)
        {
            var button = (Button)sender;
            using (var dlg = new ColorDialog { Color = button.BackColor })
            {
                // Cancelling the colour dialog keeps the current colour.
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    button.BackColor = dlg.Color;
            }
        }

        public string GetSettingsCaption()
        {
            return strResources.stEditHoleTypes;
        }

        /// <summary>
        /// Writes all three values for every type, including unchanged ones. restartRequired is not
        /// touched.
        /// </summary>
        public bool AcceptChanges(ref bool restartRequired)
        {
            for (int i = 0; i < NUM_HOLE_TYPES; i++)
            {
                PreferenceMgr.UserData.SetValue(string.Format("{0}/HoleType{1}", PREF_NODE, i), _Names[i].Text);
                PreferenceMgr.UserData.SetValue(string.Format("{0}/HoleTypeVoid{1}", PREF_NODE, i), _Voids[i].Checked);
                // The colour is stored as its ARGB integer and read back with FromArgb, so alpha
                // is kept.
                PreferenceMgr.UserData.SetValue(string.Format("{0}/HoleTypeColor{1}", PREF_NODE, i), _Colors[i].BackColor.ToArgb());
            }
            return true;
        }

        /// <summary>
        /// The container is ignored, and the page always shows the program-wide preferences.
        /// </summary>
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
            for (int i = 0; i < NUM_HOLE_TYPES; i++)
            {
                _Names[i].Text = PreferenceHoleTypeName(i);
                _Voids[i].Checked = PreferenceHoleTypeVoid(i);
                _Colors[i].BackColor = PreferenceHoleTypeColor(i);
            }
        }

        /// <summary>The name a hole type has while the user has given it none: "Hole type N", N from 1.</summary>
        public static string DefaultHoleTypeName(int holeType)
        {
            return string.Format("{0} {1}", Galmevo.CommonDesign.Properties.StrResources.stHoleType, holeType + 1);
        }

        public static string PreferenceHoleTypeName(int holeType)
        {
            // Falls back to the default name when the key has never been saved.
            return PreferenceMgr.UserData.asString(string.Format("{0}/HoleType{1}", PREF_NODE, holeType), DefaultHoleTypeName(holeType));
        }

        public static bool PreferenceHoleTypeVoid(int holeType)
        {
            return PreferenceMgr.UserData.asBool(string.Format("{0}/HoleTypeVoid{1}", PREF_NODE, holeType), false);
        }

        public static Color PreferenceHoleTypeColor(int holeType)
        {
            // The double modulo keeps the index between 0 and 9 even for negative types. For
            // example, -1 gives (-1 + 10) % 10 = 9, which is Purple, and 12 gives 2, which is
            // Green.
            Color def = DefaultColors[((holeType % DefaultColors.Length) + DefaultColors.Length) % DefaultColors.Length];
            return Color.FromArgb(PreferenceMgr.UserData.asInteger(string.Format("{0}/HoleTypeColor{1}", PREF_NODE, holeType), def.ToArgb()));
        }
    }
}
