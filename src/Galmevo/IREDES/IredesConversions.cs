/*
 * Converts between IREDES enum values and their text forms with static string tables. Enum to text
 * indexes the table with the enum's integer value. Text to enum searches the table in order for an
 * exact match and returns the matching index cast to the enum, or Undefined when nothing matches.
 */
using System.Collections.Generic;

namespace Galmevo.IREDES
{
    public class IredesConversions
    {

        /// <summary>
        /// Each table is indexed by the enum value, so its order must match the order of its enum.
        /// </summary>
        private static string[] _IRLengthStr = { "mm", "cm", "m", "km", "ft" };

        private static string[] _CSysTypeStr = { "L", "R" };

        /// <summary>
        /// _DrBitTypeStr and _TypeOfHoleStr are public, so any entry written through them changes
        /// the results of both the Str and Lookup methods.
        /// </summary>
        public static string[] _DrBitTypeStr = { "Button", "Cross", "Reaming", "Others","Undefined", "ConcentricCasing" };

        public static string[] _TypeOfHoleStr = { "Reference", "CutHole", "ReamingHole", "EasersHole", "BoltHole", "InjectionHole", "SecondContour", "Bottom", "Contour", "Casing", "Probe", "Grout", "Spiling", "Cleaning", "Others","Undefined" };

        private static string[] _DispFlagStr = { "MachStart", "FileLoad" };

        public static string IRLengthStr(IRLength n)
        {
            // An enum value outside the table's range, such as one cast from an out-of-range int,
            // throws IndexOutOfRangeException here and in the other Str methods.
            return _IRLengthStr[(int)n];
        }

        public static string CSysTypeStr(CSysType n)
        {
            return _CSysTypeStr[(int)n];
        }

        public static string DrBitTypeStr(DrBitType n)
        {
            return _DrBitTypeStr[(int)n];
        }

        /// <summary>
        /// Matching is exact and case sensitive; unknown text gives Undefined.
        /// </summary>
        public static DrBitType IredesDrillTypeLookup(string strType)
        {
            for (int i = 0; i < _DrBitTypeStr.Length; i++)
            {
                // String == is ordinal, and a null strType equals no entry, so null falls through
                // to Undefined; "Cross" returns (DrBitType)1.
                if (strType == _DrBitTypeStr[i])
                    return (DrBitType)i;
            }
            return DrBitType.Undefined;

        }

        public static string TypeOfHoleStr(TypeOfHole n)
        {
            return _TypeOfHoleStr[(int)n];
        }
        /// <summary>
        /// Matching is exact and case sensitive, as in IredesDrillTypeLookup: "Contour" gives
        /// (TypeOfHole)8, while "contour" or null gives Undefined.
        /// </summary>
        public static TypeOfHole IredesHoleTypeLookup(string holeType)
        {
            for (int i = 0; i < _TypeOfHoleStr.Length; i++)
            {
                if (holeType == _TypeOfHoleStr[i])
                    return (TypeOfHole)i;
            }
            return TypeOfHole.Undefined;
        }

        /// <summary>
        /// Same as IredesHoleTypeLookup but returns the index as an int, with Undefined's value
        /// when nothing matches.
        /// </summary>
        public static int IredesHoleTypeLookupInt(string holeType)
        {
            for (int i = 0; i < _TypeOfHoleStr.Length; i++)
            {
                if (holeType == _TypeOfHoleStr[i])
                    return i;
            }
            return (int)TypeOfHole.Undefined;
        }

        public static string DispFlagStr(DispFlag n)
        {
            return _DispFlagStr[(int)n];
        }

        /// <summary>
        /// Builds a new list of seven hole types on each call, so a caller can change the returned
        /// list without affecting later calls.
        /// </summary>
        static private List<TypeOfHole> AllowedTypeOfHole()
        {
            List<TypeOfHole> ths = new List<TypeOfHole>();
            ths.Add(TypeOfHole.CutHole);
            ths.Add(TypeOfHole.ReamingHole);
            ths.Add(TypeOfHole.EasersHole);
            ths.Add(TypeOfHole.SecondContour);
            ths.Add(TypeOfHole.Bottom);
            ths.Add(TypeOfHole.Contour);
            ths.Add(TypeOfHole.Others);
            return ths;

        }
    }
}
