using System;
using Galmevo.CommonDesign.Classes;

namespace Galmevo.CommonDesign
{
    public partial class BaseHole
    {
        // The ...WithHistory setters set a measured value and then record the hole's state at the
        // date of measurement as an imported snapshot (holes that keep no history make none).

        public void SetLengthWithHistory(double length, DateTime dateOfMeasurement)
        {
            Length = length;
            MakeSnapshot(HoleUpdateSource.Import, null, dateOfMeasurement);
        }

        public void SetDepthToWaterWithHistory(double? depthToWater, DateTime dateOfMeasurement)
        {
            DepthToWater = depthToWater;
            MakeSnapshot(HoleUpdateSource.Import, null, dateOfMeasurement);
        }

        public void SetAmtWaterWithHistory(double? amtWater, DateTime dateOfMeasurement)
        {
            AmtWater = amtWater;
            MakeSnapshot(HoleUpdateSource.Import, null, dateOfMeasurement);
        }

        public void SetWetSidesWithHistory(double? wetSides, DateTime dateOfMeasurement)
        {
            WetSides = wetSides;
            MakeSnapshot(HoleUpdateSource.Import, null, dateOfMeasurement);
        }

        /// <summary>
        /// Sets the measured water state: AssumeWet assumes the hole wet; NoWater records a dry
        /// hole (no standing water, no wet sides); NotMeasured clears the water data; KnownWater
        /// and WetSides keep the water values measured with it.
        /// </summary>
        public void SetWetStateWithHistory(WetStateType wetState, DateTime dateOfMeasurement)
        {
            AssumeWet = wetState == WetStateType.AssumeWet;
            if (wetState == WetStateType.NoWater)
            {
                DepthToWater = null;
                WetSides = 0;
            }
            else if (wetState == WetStateType.NotMeasured)
            {
                DepthToWater = null;
                WetSides = null;
            }
            MakeSnapshot(HoleUpdateSource.Import, null, dateOfMeasurement);
        }

        public void SetCommentWithHistory(string comment, DateTime dateOfMeasurement)
        {
            Comment = comment;
            MakeSnapshot(HoleUpdateSource.Import, null, dateOfMeasurement);
        }

        public void SetMaterialTypeWithHistory(int materialType)
        {
            MaterialType = materialType;
            MakeSnapshot(HoleUpdateSource.Import);
        }

        public void SetTemperatureWithHistory(double? temperature, DateTime dateOfMeasurement)
        {
            Temperature = temperature;
            MakeSnapshot(HoleUpdateSource.Import, null, dateOfMeasurement);
        }
    }
}
