using System.Drawing;
using Calnoza.Utils.IO;
using Galmevo.SPTunnels.Classes;

namespace Galmevo.SPTunnels.Forms
{
    /// <summary>
    /// The tunnel hole types as the user preferences hold them (name, colour and whether holes of
    /// the type are void), read when a tunnel blast or cut design is made. The page itself is no
    /// longer shown (see SPTBlast.OPTION_PAGE_HOLE_TYPES); only the preference readers remain.
    /// </summary>
    public class ucSPTHoleTypesPrefs
    {
        /// <summary>One entry per SPTHoleType.</summary>
        public const int NUM_HOLE_TYPES = (int)SPTHoleType.RaiseBoring + 1;

        private const string PREF_NODE = "SPTHoleTypes";

        private static readonly Color[] DefaultColors =
        {
            Color.Red, Color.Blue, Color.Green, Color.Orange, Color.Magenta,
            Color.Cyan, Color.Yellow, Color.Brown, Color.Gray, Color.Purple
        };

        /// <summary>The name a hole type has while the user has given it none: "Hole type N", N from 1.</summary>
        public static string DefaultHoleTypeName(int holeType)
        {
            return string.Format("{0} {1}", Galmevo.CommonDesign.Properties.StrResources.stHoleType, holeType + 1);
        }

        public static string PreferenceHoleTypeName(int holeType)
        {
            return PreferenceMgr.UserData.asString(string.Format("{0}/HoleType{1}", PREF_NODE, holeType), DefaultHoleTypeName(holeType));
        }

        public static bool PreferenceHoleTypeVoid(int holeType)
        {
            return PreferenceMgr.UserData.asBool(string.Format("{0}/HoleTypeVoid{1}", PREF_NODE, holeType), false);
        }

        public static Color PreferenceHoleTypeColor(int holeType)
        {
            Color def = DefaultColors[((holeType % DefaultColors.Length) + DefaultColors.Length) % DefaultColors.Length];
            return Color.FromArgb(PreferenceMgr.UserData.asInteger(string.Format("{0}/HoleTypeColor{1}", PREF_NODE, holeType), def.ToArgb()));
        }
    }
}
