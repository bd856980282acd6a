using System;
using Galmevo.CommonDesign.Classes;

namespace Galmevo.CommonDesign
{
    /// <summary>
    /// Measured values as the survey imports set them: each setter stores the value the way the
    /// hole's own properties do and records a hole-tracking snapshot stamped with the time the
    /// value was measured, so the hole's history shows when it changed.
    /// </summary>
    abstract public partial class BaseHole
    {
        /// <summary>Sets the measured (dipped) length and picks the best available data again.</summary>
        public void SetLengthWithHistory(double length, DateTime measured)
        {
            MeasuredLength = length;
            UpdateBestAvailableData(true);
            MakeSnapshot(HoleUpdateSource.Import, null, measured, "length");
        }

        public void SetDepthToWaterWithHistory(double depth, DateTime measured)
        {
            DepthToWater = depth;
            MakeSnapshot(HoleUpdateSource.Import, null, measured, "depth to water");
        }

        public void SetAmtWaterWithHistory(double amount, DateTime measured)
        {
            AmtWater = amount;
            MakeSnapshot(HoleUpdateSource.Import, null, measured, "amount of water");
        }

        public void SetWetSidesWithHistory(double wetSides, DateTime measured)
        {
            WetSides = wetSides;
            MakeSnapshot(HoleUpdateSource.Import, null, measured, "wet sides");
        }

        /// <summary>
        /// Sets the water state: no water means the water lies at the full hole length, known water
        /// or wet sides without a measured depth mean the hole is assumed wet.
        /// </summary>
        public void SetWetStateWithHistory(WetStateType state, DateTime measured)
        {
            if (state == WetStateType.NoWater)
                DepthToWater = Length;
            else if (DepthToWater == null && WetSides == null)
                AssumeWetEx = true;
            MakeSnapshot(HoleUpdateSource.Import, null, measured, "wet state");
        }

        public void SetCommentWithHistory(string comment, DateTime measured)
        {
            Comment = comment;
            MakeSnapshot(HoleUpdateSource.Import, null, measured, "comment");
        }

        public void SetMaterialTypeWithHistory(int materialType)
        {
            MaterialType = materialType;
            MakeSnapshot(HoleUpdateSource.Import, null, null, "material type");
        }

        public void SetTemperatureWithHistory(double temperature, DateTime measured)
        {
            Temperature = temperature;
            MakeSnapshot(HoleUpdateSource.Import, null, measured, "temperature");
        }
    }
}
