/*
 * Holds one result record: log text, a vibration trace and spectrum, an ID, numeric statistics, a
 * units code and two delays. Cloning creates a new instance through the default constructor and
 * then copies every property across with AssignData. The two arrays are copied through their own
 * Clone calls, while the other values are assigned directly.
 */
using Galmevo.SPCommon.Vibration;
using System;

namespace Galmevo.SPCommon.MSW
{
    public class MSWResult : ICloneable
    {
        public string LogText {get; set;}
        public VibrationArray VibTrace { get; set; }
        public VibrationArray Spectrum { get; set; }
        public string ID { get; set; }
        public double MSD { get; set; }
        public double PPVMean { get; set; }
        public double PPVerror { get; set; }
        public double PPVUpper { get; set; }
        public double DMFMean { get; set; }
        public double DMFerror { get; set; }
        public int Units { get; set; }
        public double InterRowDelay { get; set; }
        public double IntraRowDelay { get; set; }

        /// <summary>
        /// Starting with empty arrays rather than null lets AssignData call Clone on them; ID is
        /// left null.
        /// </summary>
        public MSWResult()
        {
            LogText = "";
            VibTrace = new Vibration.VibrationArray();
            Spectrum = new Vibration.VibrationArray();
        }

        public void AssignData(object anObj)
        {
            // The as-cast gives null for both a null argument and a non-MSWResult object, so the
            // check below rejects both.
            MSWResult aResult = anObj as MSWResult;

            if (aResult == null)
            {
                throw new ArgumentException("Attempted AssignData from non MSWResult object");
            }

            LogText = aResult.LogText;
            // The target gets its own array instances from Clone instead of sharing the source's
            // references.
            VibTrace = (VibrationArray)aResult.VibTrace.Clone();
            Spectrum = (VibrationArray)aResult.Spectrum.Clone();
            ID = aResult.ID;
            MSD = aResult.MSD;
            PPVMean = aResult.PPVMean;
            PPVerror = aResult.PPVerror;
            PPVUpper = aResult.PPVUpper;
            DMFMean = aResult.DMFMean;
            DMFerror = aResult.DMFerror;
            Units = aResult.Units;
            InterRowDelay = aResult.InterRowDelay;
            IntraRowDelay = aResult.IntraRowDelay;
        }

        public object Clone()
        {
            // Routing Clone through AssignData keeps one list of copied fields for both copy
            // paths.
            MSWResult clone = new MSWResult();
            clone.AssignData(this);
            return clone;
        }

    }
}
