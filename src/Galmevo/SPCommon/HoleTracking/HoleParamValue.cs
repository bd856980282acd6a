/*
 * Turns one parameter of a hole snapshot into a history entry that holds a nullable number and its
 * text. The first constructor fills both from the same switch, through GetValue and
 * GetValueString. The second takes an intercept depth passed in directly. Timestamp and DesignMode
 * are read from the snapshot on each access, so the snapshot must not be null. GetValueString
 * treats only Comment as text; every other parameter goes through GetValue and is formatted with
 * the current culture.
 */
using System;
using System.Globalization;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Classes;

namespace Galmevo.SPCommon.HoleTracking
{
    /// <summary>
    /// One entry of a hole's parameter history: the snapshot it came from (its time) and the value
    /// one parameter had in it.
    /// </summary>
    public class HoleParamValue
    {
        public HoleParamsSnapshot Snapshot { get; }
        public DateTime Timestamp { get { return Snapshot.Timestamp; } }
        public DesignModeType DesignMode { get { return Snapshot.DesignMode; } }
        public double? Value { get; }
        public string ValueString { get; }

        public HoleParamValue(HoleParamsSnapshot snapshot, HoleParamType paramType)
        {
            Snapshot = snapshot;
            // For Comment, Value is null because GetValue has no case for it, while ValueString
            // still holds the comment text.
            Value = GetValue(snapshot, paramType);
            ValueString = GetValueString(snapshot, paramType);
        }

        /// <summary>An intercept depth taken from the snapshot.</summary>
        public HoleParamValue(HoleParamsSnapshot snapshot, double value)
        {
            Snapshot = snapshot;
            Value = value;
            // CurrentCulture decides the decimal separator, so 12.5 reads "12,5" under a
            // comma-decimal culture.
            ValueString = value.ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// The numeric value of a parameter in a snapshot; null where the snapshot holds none or
        /// the parameter is not numeric. Flags give 1 (set) or 0.
        /// </summary>
        public static double? GetValue(HoleParamsSnapshot s, HoleParamType paramType)
        {
            switch (paramType)
            {
                // A snapshot without collar coordinates gives null here rather than throwing; the
                // same holds for the toe point below.
                case HoleParamType.X: return s.Coords?.X;
                case HoleParamType.Y: return s.Coords?.Y;
                case HoleParamType.Z: return s.Coords?.Z;
                case HoleParamType.ToeX: return s.ToePt?.X;
                case HoleParamType.ToeY: return s.ToePt?.Y;
                case HoleParamType.ToeZ: return s.ToePt?.Z;
                case HoleParamType.DesignLength: return s.DesignLength;
                case HoleParamType.AdjustedDesignLength: return s.AdjustedDesignLength;
                case HoleParamType.Angle: return s.Angle;
                case HoleParamType.Bearing: return s.Bearing;
                case HoleParamType.HoleType: return s.HoleType;
                case HoleParamType.MatType: return s.MaterialType;
                case HoleParamType.AmtWater: return s.AmtWater;
                case HoleParamType.WetSides: return s.WetSides;
                case HoleParamType.Temperature: return s.Temperature;
                case HoleParamType.SpecificEnergy: return s.SpecificEnergy;
                case HoleParamType.Diameter: return s.Diameter;
                case HoleParamType.DippedLength: return s.MeasuredLength;
                case HoleParamType.DrillLength: return s.DrilledLength;
                case HoleParamType.FirstLength: return s.FirstLength;
                case HoleParamType.SubDrill: return s.DesignSubDrill;
                case HoleParamType.GradeRL: return s.DesignGradeRL;
                case HoleParamType.WaterStart: return s.WaterStart;
                case HoleParamType.WaterAfter: return s.WaterAfter;
                // The enum is returned as its underlying number, so wet states are compared by
                // that integer.
                case HoleParamType.WetState: return (int)s.WetState;
                // Flags become 1 when set and 0 otherwise, so they never give null.
                case HoleParamType.CollarLocked: return s.CollarLocked ? 1 : 0;
                case HoleParamType.NotDrilled: return s.NotDrilled ? 1 : 0;
                case HoleParamType.Abandoned: return s.IsAbandoned ? 1 : 0;
                case HoleParamType.PotentialMisfire: return s.IsPotentialMisfire ? 1 : 0;
                case HoleParamType.WaterConflict: return s.WaterConflict ? 1 : 0;
                // Comment and any parameter not listed above have no numeric value.
                default: return null;
            }
        }

        /// <summary>The value of a parameter in a snapshot as text (the comment as it is).</summary>
        public static string GetValueString(HoleParamsSnapshot s, HoleParamType paramType)
        {
            if (paramType == HoleParamType.Comment)
                return s.Comment;
            // When GetValue gives null, the text is null too rather than an empty string.
            return GetValue(s, paramType)?.ToString(CultureInfo.CurrentCulture);
        }
    }
}
