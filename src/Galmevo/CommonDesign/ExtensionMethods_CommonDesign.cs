/*
 * Converts rule data values and rule conditions into display text from the string resources, and
 * reports which of them may be used to define a rule condition. The min, average and max profile
 * names append the name of the hole log data source currently selected in BlastContext, so their
 * text can change at runtime, while every other mapped name is a fixed resource string. Any enum
 * value without a case falls back to its identifier from Enum.GetName. Nothing is cached: each
 * call reads the resources and the context again.
 */
using System;
using System.Linq;
using Galmevo.RMLibrary;

namespace Galmevo.CommonDesign
{
    public static class ExtensionMethods_CommonDesign
    {
        /// <summary>
        /// A switch maps each value to its resource string. Most cases are a direct lookup; the
        /// three profile cases build a composite label from a prefix and the current data source
        /// name.
        /// </summary>
        public static string GetLocalizedName(this RuleDataValue value)
        {
            switch (value)
            {
                // Profile labels are built as prefix, a space, then the data source name. With
                // HoleLogDataSource set to 2, for example, this is the average text followed by
                // the second entry of LogDataNames.
                case RuleDataValue.AverageProfile: return Properties.StrResources.stAverage + " " + GetHoleProfileDataSource();
                case RuleDataValue.AvHoleBurden: return Properties.StrResources.stBurden;
                case RuleDataValue.AvHoleSpacing: return Properties.StrResources.stSpacing;
                case RuleDataValue.BackFill: return Properties.StrResources.stBackFill;
                case RuleDataValue.BenchHeight: return Properties.StrResources.stBenchHeight;
                case RuleDataValue.FirstIntercept: return Properties.StrResources.stFirstIntercept;
                case RuleDataValue.HoleAngle: return Properties.StrResources.stHoleAngle;
                case RuleDataValue.HoleArea: return Properties.StrResources.stHoleArea;
                case RuleDataValue.HoleDiameter: return Properties.StrResources.stDiameter;
                case RuleDataValue.HoleID: return Properties.StrResources.stHoleId;
                case RuleDataValue.HoleLength: return Properties.StrResources.stHoleLength;
                case RuleDataValue.HoleType: return Properties.StrResources.stHoleType;
                case RuleDataValue.InterceptA: return Properties.StrResources.stInterceptA;
                case RuleDataValue.InterceptAToe: return Properties.StrResources.stInterceptAToe;
                case RuleDataValue.InterceptB: return Properties.StrResources.stInterceptB;
                case RuleDataValue.InterceptBToe: return Properties.StrResources.stInterceptBToe;
                case RuleDataValue.InterceptC: return Properties.StrResources.stInterceptC;
                case RuleDataValue.InterceptCToe: return Properties.StrResources.stInterceptCToe;
                case RuleDataValue.InterceptD: return Properties.StrResources.stInterceptD;
                case RuleDataValue.InterceptDToe: return Properties.StrResources.stInterceptDToe;
                case RuleDataValue.InterceptE: return Properties.StrResources.stInterceptE;
                case RuleDataValue.InterceptEToe: return Properties.StrResources.stInterceptEToe;
                case RuleDataValue.InterceptF: return Properties.StrResources.stInterceptF;
                case RuleDataValue.InterceptFToe: return Properties.StrResources.stInterceptFToe;
                case RuleDataValue.InterceptG: return Properties.StrResources.stInterceptG;
                case RuleDataValue.InterceptGToe: return Properties.StrResources.stInterceptGToe;
                case RuleDataValue.InterceptH: return Properties.StrResources.stInterceptH;
                case RuleDataValue.InterceptHToe: return Properties.StrResources.stInterceptHToe;
                case RuleDataValue.InterceptI: return Properties.StrResources.stInterceptI;
                case RuleDataValue.InterceptIToe: return Properties.StrResources.stInterceptIToe;
                case RuleDataValue.InterceptJ: return Properties.StrResources.stInterceptJ;
                case RuleDataValue.InterceptJToe: return Properties.StrResources.stInterceptJToe;
                case RuleDataValue.InterceptK: return Properties.StrResources.stInterceptK;
                case RuleDataValue.InterceptKToe: return Properties.StrResources.stInterceptKToe;
                case RuleDataValue.InterceptL: return Properties.StrResources.stInterceptL;
                case RuleDataValue.InterceptLToe: return Properties.StrResources.stInterceptLToe;
                case RuleDataValue.MaterialType: return Properties.StrResources.stMaterialType;
                // The max and min labels follow the same prefix-plus-source pattern as the average
                // label.
                case RuleDataValue.MaxProfile: return Properties.StrResources.stMax + " " + GetHoleProfileDataSource();
                case RuleDataValue.MinProfile: return Properties.StrResources.stMin + " " + GetHoleProfileDataSource();
                case RuleDataValue.RevRowNumber: return Properties.StrResources.stBackRowNum;
                case RuleDataValue.RowNumber: return Properties.StrResources.stRowNum;
                case RuleDataValue.SegLength1: return Properties.StrResources.stSegLength1;
                case RuleDataValue.SegLength2: return Properties.StrResources.stSegLength2;
                case RuleDataValue.SegLength3: return Properties.StrResources.stSegLength3;
                case RuleDataValue.SegLength4: return Properties.StrResources.stSegLength4;
                case RuleDataValue.SegLength5: return Properties.StrResources.stSegLength5;
                case RuleDataValue.SegLength6: return Properties.StrResources.stSegLength6;
                case RuleDataValue.SegLength7: return Properties.StrResources.stSegLength7;
                case RuleDataValue.SegLength8: return Properties.StrResources.stSegLength8;
                case RuleDataValue.SegLength9: return Properties.StrResources.stSegLength9;
                case RuleDataValue.SegLength10: return Properties.StrResources.stSegLength10;
                case RuleDataValue.SegLength11: return Properties.StrResources.stSegLength11;
                case RuleDataValue.SegLength12: return Properties.StrResources.stSegLength12;
                case RuleDataValue.SegLength13: return Properties.StrResources.stSegLength13;
                case RuleDataValue.SpecificEnergy: return Properties.StrResources.stSpecificEnergy;
                case RuleDataValue.Temperature: return Properties.StrResources.stTemperature;
                case RuleDataValue.WaterColLength: return Properties.StrResources.stWater;
                case RuleDataValue.WetSideLen: return Properties.StrResources.stWetSides;
                // A value with no case returns its enum identifier unlocalized. A number that is
                // not defined in the enum makes Enum.GetName return null.
                default: return Enum.GetName(typeof(RuleDataValue), value);
            }

        }

        //#062 Calculates the name which specifies what profile data we use for the hole
        private static string GetHoleProfileDataSource()
        {
            // This default label is used when there is no context or the selected source is out of
            // range.
            string profileDataValue = Properties.StrResources.stHoleLogData;

            // Without a loaded context the default label stands.
            if (BlastContext.Context != null)
            {
                int dataSource = BlastContext.Context.SPDefaultValues.HoleLogDataSource;
                // HoleLogDataSource is 1-based. Zero, negatives and values above the list count
                // keep the default. With three names, a source of 3 picks the last entry at index
                // 2, while 4 keeps the default.
                if ((dataSource > 0) && (dataSource <= BlastContext.Context.SPDefaultValues.LogDataNames.Count))
                {
                    profileDataValue = BlastContext.Context.SPDefaultValues.LogDataNames[dataSource - 1];
                }
            }

            return profileDataValue;
        }
        
        /// <summary>
        /// Returns whether the specified hole property is valid for defining a rule condition.
        /// </summary>
        public static bool IsValidHoleProperty(this RuleDataValue value)
        {
            // Only these eight hole properties are accepted. Intercepts, segment lengths,
            // profiles, row numbers and the other values still get names above but cannot be used
            // in a rule condition.
            return ((value == RuleDataValue.HoleID) || (value == RuleDataValue.AvHoleBurden) ||
                (value == RuleDataValue.WaterColLength) || (value == RuleDataValue.HoleDiameter) || (value == RuleDataValue.HoleAngle) ||
                (value == RuleDataValue.HoleType) || (value == RuleDataValue.BackFill) || (value == RuleDataValue.MaterialType));
        }

        /// <summary>
        /// Returns whether the specified condition is valid for defining a rule condition.
        /// </summary>
        public static bool IsValidCondition(this RuleCondition value)
        {
            // rcIncludes is rejected even though GetLocalizedName gives it a name. Any other
            // value, including a number outside the enum, is also rejected.
            return ((value == RuleCondition.rcEqual || value == RuleCondition.rcGreaterThan || value == RuleCondition.rcLessThan || value == RuleCondition.rcMatches));
        }

        /// <summary>
        /// Each condition maps to its resource text. Unmapped conditions fall back to their enum
        /// identifier, the same way the rule data names do.
        /// </summary>
        public static string GetLocalizedName(this RuleCondition value)
        {
            switch (value)
            {
                case RuleCondition.rcEqual: return Properties.StrResources.stEqual;
                case RuleCondition.rcGreaterThan: return Properties.StrResources.stGreaterThan;
                case RuleCondition.rcIncludes: return Properties.StrResources.stIncludes;
                case RuleCondition.rcLessThan: return Properties.StrResources.stLessThanOrEqual;
                case RuleCondition.rcMatches: return Properties.StrResources.stMatches;
                default: return Enum.GetName(typeof(RuleCondition), value);
            }
        }
    }
}
