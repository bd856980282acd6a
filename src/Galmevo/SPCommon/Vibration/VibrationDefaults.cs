/*
 * Holds one set of vibration modelling settings as public fields in three prefix groups (VIB_,
 * AB_, MSW_). It moves them between four places: another instance, an XML document, the UserData
 * store and an AVM modelling location. AssignData is the single copy routine, and Clone is built
 * on it. ReadXml and WriteXml pair up through one set of element names. GetVibrationDefaults and
 * SaveVibrationDefaults pair up through a separate set of UserData keys.
 * SetFromAvmModellingLocation overwrites only some fields, so the rest keep whatever an earlier
 * load left there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galmevo.CommonDesign;
using static Calnoza.WinForms.AppUtils;
using System.Xml;
using Calnoza.Utils.IO;
using System.Xml.Schema;
using System.Xml.Serialization;
using Galmevo.SPCommon.AVM;

namespace Galmevo.SPCommon.Vibration
{
    /// <summary>
    /// Every field is a bool, int or double, so a field-by-field copy gives an instance that shares
    /// no state with its source.
    /// </summary>
    [XSerializable]
    public class VibrationDefaults: IXmlSerializable, ICloneable
    {
        /// <summary>
        /// The VIB_ fields and the AB_ fields below largely mirror each other for scatter,
        /// screening, fluctuations, filter, simulations, scale, wave, COV, seed step, contour and
        /// bin settings. Only VIB_ has the frequency, spacing, damping and Q values.
        /// </summary>
        public bool VIB_Scatter;
        public bool VIB_Screening; 
        public bool VIB_Fluctuations;
        public bool VIB_Filter;
        public int VIB_Simulations;
        public double VIB_ScaleA;
        public double VIB_ScaleB;
        public double VIB_PWave; 
        public double VIB_COV;
        public double VIB_UpperFreq;
        public double VIB_FreqStep;
        public double VIB_ContourSize;
        public double VIB_ContourStep;
        public double VIB_ContourCapHigh;
        public double VIB_ContourCapLow;
        public double VIB_SeedStep;
        public double VIB_DesignSp;
        public double AB_SeedStep;
        /// <summary>
        /// VIB_Spare2 to VIB_Spare4 are copied and carried through XML, but neither UserData
        /// routine touches them. They stay 0 on a new instance unless ReadXml or AssignData sets
        /// them.
        /// </summary>
        public double VIB_Spare2;
        public double VIB_Spare3;
        public double VIB_Spare4;
        public int AB_Simulations;
        public double AB_COV;
        public double AB_ScaleA;
        public double AB_ScaleB;
        public double AB_PWave;
        public bool AB_Scatter;
        public bool AB_Screening;
        public bool AB_Fluctuations;
        public bool AB_Filter;
        /// <summary>
        /// Both bin sizes are carried through copy and XML but are never stored in UserData.
        /// GetVibrationDefaults always sets each to 3.
        /// </summary>
        public int VIB_BinSize;
        public int AB_BinSize;
        public double AB_ContourSize;
        public double AB_ContourStep;
        public double AB_ContourCapHigh;
        public double AB_ContourCapLow;
        public int VIB_JScreening;
        public double VIB_DampAr;
        public double VIB_CS;
        public double VIB_ES;
        public double VIB_Q;

        /// <summary>
        /// The MSW_ fields form a third group with their own keys and defaults. MSW_PWAVE,
        /// MSW_SCALEA and MSW_SCALEB start from the same values as their VIB_ counterparts but are
        /// stored separately, so changing one never changes the other.
        /// </summary>
        public double MSW_PWAVE;
        public double MSW_PWAV_DEV;
        public double MSW_SCALEA;
        public double MSW_SCALEB;
        public double MSW_SCALEG;
        public double MSW_SCALEA_DEV;
        public double MSW_ROCKQ;
        public double MSW_SCREEN_DIST;
        public double MSW_SCREEN_L;
        public double MSW_SCALEB_DEV;
        public double MSW_SCALEG_DEV;

        /// <summary>
        /// Copies every field from anObj into this instance and can be overridden by a derived
        /// class. A null argument, or one of another type, makes the as-cast yield null. That
        /// raises ArgumentException before any field is touched, so a failed call leaves this
        /// instance unchanged.
        /// </summary>
        public virtual void AssignData(object anObj)
        {
            VibrationDefaults vibrationDefaults = anObj as VibrationDefaults;
            if (vibrationDefaults == null)
            {
                throw new ArgumentException("Attempted AssignData from non VibrationDefaults object");
            }   
            else
            {
                // The assignments follow the declaration order. A new field needs a line here, in
                // ReadXml and WriteXml, and in both UserData routines if it should persist per
                // user.
                VIB_Scatter = vibrationDefaults.VIB_Scatter;
                VIB_Screening = vibrationDefaults.VIB_Screening;
                VIB_Fluctuations = vibrationDefaults.VIB_Fluctuations;
                VIB_Filter = vibrationDefaults.VIB_Filter;
                VIB_Simulations = vibrationDefaults.VIB_Simulations;
                VIB_ScaleA = vibrationDefaults.VIB_ScaleA;
                VIB_ScaleB = vibrationDefaults.VIB_ScaleB;
                VIB_PWave = vibrationDefaults.VIB_PWave;
                VIB_COV = vibrationDefaults.VIB_COV;
                VIB_UpperFreq = vibrationDefaults.VIB_UpperFreq;
                VIB_FreqStep = vibrationDefaults.VIB_FreqStep;
                VIB_ContourSize = vibrationDefaults.VIB_ContourSize;
                VIB_ContourStep = vibrationDefaults.VIB_ContourStep;
                VIB_ContourCapHigh = vibrationDefaults.VIB_ContourCapHigh;
                VIB_ContourCapLow = vibrationDefaults.VIB_ContourCapLow;
                VIB_SeedStep = vibrationDefaults.VIB_SeedStep;
                VIB_DesignSp = vibrationDefaults.VIB_DesignSp;
                AB_SeedStep = vibrationDefaults.AB_SeedStep;
                VIB_Spare2 = vibrationDefaults.VIB_Spare2;
                VIB_Spare3 = vibrationDefaults.VIB_Spare3;
                VIB_Spare4 = vibrationDefaults.VIB_Spare4;
                AB_Simulations = vibrationDefaults.AB_Simulations;
                AB_COV = vibrationDefaults.AB_COV;
                AB_ScaleA = vibrationDefaults.AB_ScaleA;
                AB_ScaleB = vibrationDefaults.AB_ScaleB;
                AB_PWave = vibrationDefaults.AB_PWave;
                AB_Scatter = vibrationDefaults.AB_Scatter;
                AB_Screening = vibrationDefaults.AB_Screening;
                AB_Fluctuations = vibrationDefaults.AB_Fluctuations;
                AB_Filter = vibrationDefaults.AB_Filter;
                VIB_BinSize = vibrationDefaults.VIB_BinSize;
                AB_BinSize = vibrationDefaults.AB_BinSize;
                AB_ContourSize = vibrationDefaults.AB_ContourSize;
                AB_ContourStep = vibrationDefaults.AB_ContourStep;
                AB_ContourCapHigh = vibrationDefaults.AB_ContourCapHigh;
                AB_ContourCapLow = vibrationDefaults.AB_ContourCapLow;
                VIB_JScreening = vibrationDefaults.VIB_JScreening;
                VIB_DampAr = vibrationDefaults.VIB_DampAr;
                VIB_CS = vibrationDefaults.VIB_CS;
                VIB_ES = vibrationDefaults.VIB_ES;
                VIB_Q = vibrationDefaults.VIB_Q;

                MSW_PWAVE = vibrationDefaults.MSW_PWAVE;
                MSW_PWAV_DEV = vibrationDefaults.MSW_PWAV_DEV;
                MSW_SCALEA = vibrationDefaults.MSW_SCALEA;
                MSW_SCALEB = vibrationDefaults.MSW_SCALEB;
                MSW_SCALEG = vibrationDefaults.MSW_SCALEG;
                MSW_SCALEA_DEV = vibrationDefaults.MSW_SCALEA_DEV;
                MSW_ROCKQ = vibrationDefaults.MSW_ROCKQ;
                MSW_SCREEN_DIST = vibrationDefaults.MSW_SCREEN_DIST;
                MSW_SCREEN_L = vibrationDefaults.MSW_SCREEN_L;
                MSW_SCALEB_DEV = vibrationDefaults.MSW_SCALEB_DEV;
                MSW_SCALEG_DEV = vibrationDefaults.MSW_SCALEG_DEV;
            }
        }

        /// <summary>
        /// Builds a fresh instance and fills it through AssignData, so the result matches this one
        /// field for field. Clone is not virtual, so on a derived type it still returns a plain
        /// VibrationDefaults.
        /// </summary>
        public object Clone()
        {
            VibrationDefaults vibrationDefaults = new VibrationDefaults();
            vibrationDefaults.AssignData(this);
            return vibrationDefaults;
        }

        /// <summary>
        /// Returning null is the usual IXmlSerializable answer, which leaves the XML layout
        /// entirely to ReadXml and WriteXml.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Needs an XmlExtendedReader: for any other XmlReader the as-cast gives null, and the
        /// first ReadBool throws NullReferenceException. Names and value types must match WriteXml.
        /// The simulation counts, bin sizes and VIB_JScreening are read as ints, the flags as bools
        /// and everything else as doubles.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            XmlExtendedReader xtr = reader as XmlExtendedReader;
            VIB_Scatter = xtr.ReadBool("VIB_Scatter");
            VIB_Screening = xtr.ReadBool("VIB_Screening");
            VIB_Fluctuations = xtr.ReadBool("VIB_Fluctuations");
            VIB_Filter = xtr.ReadBool("VIB_Filter");
            VIB_Simulations = xtr.ReadInt("VIB_Simulations");
            VIB_ScaleA = xtr.ReadDouble("VIB_ScaleA");
            VIB_ScaleB = xtr.ReadDouble("VIB_ScaleB");
            VIB_PWave = xtr.ReadDouble("VIB_PWave");
            VIB_COV = xtr.ReadDouble("VIB_COV");
            VIB_UpperFreq = xtr.ReadDouble("VIB_UpperFreq");
            VIB_FreqStep = xtr.ReadDouble("VIB_FreqStep");
            VIB_ContourSize = xtr.ReadDouble("VIB_ContourSize");
            VIB_ContourStep = xtr.ReadDouble("VIB_ContourStep");
            VIB_ContourCapHigh = xtr.ReadDouble("VIB_ContourCapHigh");
            VIB_ContourCapLow = xtr.ReadDouble("VIB_ContourCapLow");
            VIB_SeedStep = xtr.ReadDouble("VIB_SeedStep");
            VIB_DesignSp = xtr.ReadDouble("VIB_DesignSp");
            AB_SeedStep = xtr.ReadDouble("AB_SeedStep");
            VIB_Spare2 = xtr.ReadDouble("VIB_Spare2");
            VIB_Spare3 = xtr.ReadDouble("VIB_Spare3");
            VIB_Spare4 = xtr.ReadDouble("VIB_Spare4");
            AB_Simulations = xtr.ReadInt("AB_Simulations");
            AB_COV = xtr.ReadDouble("AB_COV");
            AB_ScaleA = xtr.ReadDouble("AB_ScaleA");
            AB_ScaleB = xtr.ReadDouble("AB_ScaleB");
            AB_PWave = xtr.ReadDouble("AB_PWave");
            AB_Scatter = xtr.ReadBool("AB_Scatter");
            AB_Screening = xtr.ReadBool("AB_Screening");
            AB_Fluctuations = xtr.ReadBool("AB_Fluctuations");
            AB_Filter = xtr.ReadBool("AB_Filter");
            VIB_BinSize = xtr.ReadInt("VIB_BinSize");
            AB_BinSize = xtr.ReadInt("AB_BinSize");
            AB_ContourSize = xtr.ReadDouble("AB_ContourSize");
            AB_ContourStep = xtr.ReadDouble("AB_ContourStep");
            AB_ContourCapHigh = xtr.ReadDouble("AB_ContourCapHigh");
            AB_ContourCapLow = xtr.ReadDouble("AB_ContourCapLow");
            VIB_JScreening = xtr.ReadInt("VIB_JScreening");
            VIB_DampAr = xtr.ReadDouble("VIB_DampAr");
            VIB_CS = xtr.ReadDouble("VIB_CS");
            VIB_ES = xtr.ReadDouble("VIB_ES");
            VIB_Q = xtr.ReadDouble("VIB_Q");


            MSW_PWAVE = xtr.ReadDouble("MSW_PWAVE");
            MSW_PWAV_DEV = xtr.ReadDouble("MSW_PWAV_DEV");
            MSW_SCALEA = xtr.ReadDouble("MSW_SCALEA");
            MSW_SCALEB = xtr.ReadDouble("MSW_SCALEB");
            MSW_SCALEG = xtr.ReadDouble("MSW_SCALEG");
            MSW_SCALEA_DEV = xtr.ReadDouble("MSW_SCALEA_DEV");
            MSW_ROCKQ = xtr.ReadDouble("MSW_ROCKQ");
            MSW_SCREEN_DIST = xtr.ReadDouble("MSW_SCREEN_DIST");
            MSW_SCREEN_L = xtr.ReadDouble("MSW_SCREEN_L");
            MSW_SCALEB_DEV = xtr.ReadDouble("MSW_SCALEB_DEV");
            MSW_SCALEG_DEV = xtr.ReadDouble("MSW_SCALEG_DEV");
        }

        /// <summary>
        /// Writes each field as a named value, using the same names and order that ReadXml reads.
        /// With a writer that is not an XmlExtendedWriter, xtw is null and the first WriteValue
        /// throws NullReferenceException.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter xtw = writer as XmlExtendedWriter;
            xtw.WriteValue("VIB_Scatter", VIB_Scatter);
            xtw.WriteValue("VIB_Screening", VIB_Screening);
            xtw.WriteValue("VIB_Fluctuations", VIB_Fluctuations);
            xtw.WriteValue("VIB_Filter", VIB_Filter);
            xtw.WriteValue("VIB_Simulations", VIB_Simulations);
            xtw.WriteValue("VIB_ScaleA", VIB_ScaleA);
            xtw.WriteValue("VIB_ScaleB", VIB_ScaleB);
            xtw.WriteValue("VIB_PWave", VIB_PWave);
            xtw.WriteValue("VIB_COV", VIB_COV);
            xtw.WriteValue("VIB_UpperFreq", VIB_UpperFreq);
            xtw.WriteValue("VIB_FreqStep", VIB_FreqStep);
            xtw.WriteValue("VIB_ContourSize", VIB_ContourSize);
            xtw.WriteValue("VIB_ContourStep", VIB_ContourStep);
            xtw.WriteValue("VIB_ContourCapHigh", VIB_ContourCapHigh);
            xtw.WriteValue("VIB_ContourCapLow", VIB_ContourCapLow);
            xtw.WriteValue("VIB_SeedStep", VIB_SeedStep);
            xtw.WriteValue("VIB_DesignSp", VIB_DesignSp);
            xtw.WriteValue("AB_SeedStep", AB_SeedStep);
            xtw.WriteValue("VIB_Spare2", VIB_Spare2);
            xtw.WriteValue("VIB_Spare3", VIB_Spare3);
            xtw.WriteValue("VIB_Spare4", VIB_Spare4);
            xtw.WriteValue("AB_Simulations", AB_Simulations);
            xtw.WriteValue("AB_COV", AB_COV);
            xtw.WriteValue("AB_ScaleA", AB_ScaleA);
            xtw.WriteValue("AB_ScaleB", AB_ScaleB);
            xtw.WriteValue("AB_PWave", AB_PWave);
            xtw.WriteValue("AB_Scatter", AB_Scatter);
            xtw.WriteValue("AB_Screening", AB_Screening);
            xtw.WriteValue("AB_Fluctuations", AB_Fluctuations);
            xtw.WriteValue("AB_Filter", AB_Filter);
            xtw.WriteValue("VIB_BinSize", VIB_BinSize);
            xtw.WriteValue("AB_BinSize", AB_BinSize);
            xtw.WriteValue("AB_ContourSize", AB_ContourSize);
            xtw.WriteValue("AB_ContourStep", AB_ContourStep);
            xtw.WriteValue("AB_ContourCapHigh", AB_ContourCapHigh);
            xtw.WriteValue("AB_ContourCapLow", AB_ContourCapLow);
            xtw.WriteValue("VIB_JScreening", VIB_JScreening);
            xtw.WriteValue("VIB_DampAr", VIB_DampAr);
            xtw.WriteValue("VIB_CS", VIB_CS);
            xtw.WriteValue("VIB_ES", VIB_ES);
            xtw.WriteValue("VIB_Q", VIB_Q);



            xtw.WriteValue("MSW_PWAVE", MSW_PWAVE);
            xtw.WriteValue("MSW_PWAV_DEV", MSW_PWAV_DEV);
            xtw.WriteValue("MSW_SCALEA", MSW_SCALEA);
            xtw.WriteValue("MSW_SCALEB", MSW_SCALEB);
            xtw.WriteValue("MSW_SCALEG", MSW_SCALEG);
            xtw.WriteValue("MSW_SCALEA_DEV", MSW_SCALEA_DEV);
            xtw.WriteValue("MSW_ROCKQ", MSW_ROCKQ);
            xtw.WriteValue("MSW_SCREEN_DIST", MSW_SCREEN_DIST);
            xtw.WriteValue("MSW_SCREEN_L", MSW_SCREEN_L);
            xtw.WriteValue("MSW_SCALEB_DEV", MSW_SCALEB_DEV);
            xtw.WriteValue("MSW_SCALEG_DEV", MSW_SCALEG_DEV);

        }

        /// <summary>
        /// Stores the settings in UserData under upper-case keys that differ from the XML names
        /// (VIB_ScaleA becomes VIB_SCALE_A), which GetVibrationDefaults reads back. The seed steps,
        /// design spacing, spare fields and bin sizes are not written here. After a save and
        /// reload, those come from whatever GetVibrationDefaults finds under its keys, or from its
        /// fallbacks.
        /// </summary>
        public void SaveVibrationDefaults()
        {
            UserData.SetInteger("VIB_SIMULATIONS", VIB_Simulations);
            UserData.SetValue("VIB_SCATTER", VIB_Scatter);
            UserData.SetDouble("VIB_SCALE_A", VIB_ScaleA);
            UserData.SetDouble("VIB_SCALE_B", VIB_ScaleB);
            UserData.SetDouble("VIB_P_WAVE", VIB_PWave);
            UserData.SetDouble("VIB_COV", VIB_COV);
            UserData.SetDouble("VIB_UPPER_FREQ", VIB_UpperFreq);
            UserData.SetDouble("VIB_FREQ_STEP", VIB_FreqStep);
            UserData.SetValue("VIB_SCREENING", VIB_Screening);
            UserData.SetValue("VIB_FLUCTUATIONS", VIB_Fluctuations);
            UserData.SetDouble("VIB_CONTOUR_SIZE", VIB_ContourSize);
            UserData.SetDouble("VIB_CONTOUR_STEP", VIB_ContourStep);
            UserData.SetValue("VIB_FILTER", VIB_Filter);
            UserData.SetDouble("VIB_CONTOUR_CAP_HIGH", VIB_ContourCapHigh);
            UserData.SetDouble("VIB_CONTOUR_CAP_LOW", VIB_ContourCapLow);
            UserData.SetInteger("AB_SIMULATIONS", AB_Simulations);
            UserData.SetDouble("AB_COV", AB_COV);
            UserData.SetDouble("AB_SCALE_A", AB_ScaleA);
            UserData.SetDouble("AB_SCALE_B", AB_ScaleB);
            UserData.SetDouble("AB_P_WAVE", AB_PWave);
            UserData.SetValue("AB_SCATTER", AB_Scatter);
            UserData.SetValue("AB_SCREENING", AB_Screening);
            // The key keeps this mixed-case spelling, and GetVibrationDefaults reads the same
            // spelling, so both must change together.
            UserData.SetValue("Ab_FLUCTUATIONS", AB_Fluctuations);
            UserData.SetValue("AB_FILTER", AB_Filter);
            UserData.SetDouble("AB_CONTOUR_SIZE", AB_ContourSize);
            UserData.SetDouble("AB_CONTOUR_STEP", AB_ContourStep);
            UserData.SetDouble("AB_CONTOUR_CAP_HIGH", AB_ContourCapHigh);
            UserData.SetDouble("AB_CONTOUR_CAP_LOW", AB_ContourCapLow);
            UserData.SetInteger("VIB_JSCREENING", VIB_JScreening);
            UserData.SetDouble("VIB_DAMPAR", VIB_DampAr);
            UserData.SetDouble("VIB_CS", VIB_CS);
            UserData.SetDouble("VIB_ES", VIB_ES);
            UserData.SetDouble("VIB_Q", VIB_Q);

            UserData.SetDouble("MSW_PWAVE", MSW_PWAVE);
            UserData.SetDouble("MSW_PWAV_DEV", MSW_PWAV_DEV);
            UserData.SetDouble("MSW_SCALEA", MSW_SCALEA);
            UserData.SetDouble("MSW_SCALEB", MSW_SCALEB);
            UserData.SetDouble("MSW_SCALEG", MSW_SCALEG);
            UserData.SetDouble("MSW_SCALEA_DEV", MSW_SCALEA_DEV);
            UserData.SetDouble("MSW_SCALEB_DEV", MSW_SCALEB_DEV);
            UserData.SetDouble("MSW_SCALEG_DEV", MSW_SCALEG_DEV);
            UserData.SetDouble("MSW_ROCKQ", MSW_ROCKQ);
            UserData.SetDouble("MSW_SCREEN_DIST", MSW_SCREEN_DIST);
            UserData.SetDouble("MSW_SCREEN_L", MSW_SCREEN_L);
        }
        
        /// <summary>
        /// Sets the defaults' modelling and scale parameters from an AVM modelling location.
        /// </summary>
        /// <param name="poi">The modelling location read from the AVM file.</param>
        internal void SetFromAvmModellingLocation(AvmModellingLocation poi)
        {
            // Fields the location does not supply keep their earlier values. These are frequency,
            // contour, filter, bin size, Q, JScreening, spares, the other AB_ flags and all MSW_
            // fields, so load a full set first if they matter.
            VIB_Scatter = poi.VibScatter.Value;
            VIB_Screening = poi.VibScreening.Value;
            VIB_Fluctuations = poi.VibFluctuations.Value;
            VIB_Simulations = poi.NumSimulations.Value;
            VIB_COV = poi.VibCOV.Value;
            VIB_ScaleA = poi.VibScaleA.Value;
            VIB_ScaleB = poi.VibScaleB.Value;
            VIB_PWave = poi.VibPWave.Value;
            VIB_SeedStep = poi.VibSeedStep.Value;
            VIB_DesignSp = poi.VibDesignSp.Value;

            AB_SeedStep = poi.AirSeedStep.Value;
            AB_Simulations = poi.AirSimulations.Value;
            AB_COV = poi.AirCOV.Value;
            AB_ScaleA = poi.AirScaleA.Value;
            AB_ScaleB = poi.AirScaleB.Value;
            AB_PWave = poi.AirPWave.Value;
            // AirScatter alone is read with GetValueOrDefault rather than Value, so a missing
            // value becomes false here.
            AB_Scatter = poi.AirScatter.GetValueOrDefault();
            VIB_DampAr = poi.VibDamPar.Value;
            VIB_CS = poi.VibCS.Value;
            VIB_ES = poi.VibES.Value;
        }

        /// <summary>
        /// Loads each field from UserData, with the second argument as the fallback. With nothing
        /// stored, VIB_Simulations becomes 100, VIB_ScaleA 1100, VIB_ScaleB 1.6 and VIB_PWave 3000.
        /// The spare fields are left untouched.
        /// </summary>
        public void GetVibrationDefaults()
        {
            VIB_Simulations = UserData.asInteger("VIB_SIMULATIONS", 100);
            VIB_Scatter = UserData.asBool("VIB_SCATTER", true);
            VIB_ScaleA = UserData.asDouble("VIB_SCALE_A", 1100);
            VIB_ScaleB = UserData.asDouble("VIB_SCALE_B", 1.6);
            VIB_PWave = UserData.asDouble("VIB_P_WAVE", 3000);
            VIB_COV = UserData.asDouble("VIB_COV", 0.2);
            VIB_UpperFreq = UserData.asDouble("VIB_UPPER_FREQ", 250);
            VIB_FreqStep = UserData.asDouble("VIB_FREQ_STEP", 0.5);
            VIB_Screening = UserData.asBool("VIB_SCREENING", true);
            VIB_Fluctuations = UserData.asBool("VIB_FLUCTUATIONS", true);
            VIB_ContourSize = UserData.asDouble("VIB_CONTOUR_SIZE", 500);
            VIB_ContourStep = UserData.asDouble("VIB_CONTOUR_STEP", 10);
            VIB_Filter = UserData.asBool("VIB_FILTER", false);
            VIB_ContourCapHigh = UserData.asDouble("VIB_CONTOUR_CAP_HIGH", 100);
            VIB_ContourCapLow = UserData.asDouble("VIB_CONTOUR_CAP_LOW", 0);
            VIB_SeedStep = UserData.asDouble("VIB_SEED_STEP", 0.5);
            AB_SeedStep = UserData.asDouble("AB_SEED_STEP", 0.5);
            // With no BlastContext.Context, the spacing comes from the DESIGN_SPACING key
            // (fallback 5). Otherwise it is the Spacing of the first HoleDefaults entry, which
            // must then exist, and the stored key is ignored.
            VIB_DesignSp = (BlastContext.Context == null ? UserData.asDouble("DESIGN_SPACING", 5) : BlastContext.Context.SPDesignData.HoleDefaults[0].Spacing);
            AB_Simulations = UserData.asInteger("AB_SIMULATIONS", 100);
            AB_COV = UserData.asDouble("AB_COV", 0.2);
            AB_ScaleA = UserData.asDouble("AB_SCALE_A", 100);
            AB_ScaleB = UserData.asDouble("AB_SCALE_B", 1.6);
            AB_PWave = UserData.asDouble("AB_P_WAVE", 340);
            AB_Scatter = UserData.asBool("AB_SCATTER", false);
            AB_Screening = UserData.asBool("AB_SCREENING", false);
            AB_Fluctuations = UserData.asBool("Ab_FLUCTUATIONS", false);
            AB_Filter = UserData.asBool("AB_FILTER", false);
            // Bin sizes are fixed at 3 rather than read from UserData, so each call replaces any
            // value set earlier.
            VIB_BinSize = 3;
            AB_BinSize = 3;
            AB_ContourSize = UserData.asDouble("AB_CONTOUR_SIZE", 500);
            AB_ContourStep = UserData.asDouble("AB_CONTOUR_STEP", 10);
            AB_ContourCapHigh = UserData.asDouble("AB_CONTOUR_CAP_HIGH", 100);
            AB_ContourCapLow = UserData.asDouble("AB_CONTOUR_CAP_LOW", 0);
            VIB_JScreening = UserData.asInteger("VIB_JSCREENING", 0);
            VIB_DampAr = UserData.asDouble("VIB_DAMPAR", 0);
            VIB_CS = UserData.asDouble("VIB_CS", 70.0);
            VIB_ES = UserData.asDouble("VIB_ES", 15.0);
            VIB_Q = UserData.asDouble("VIB_Q", 50);

            // The MSW_ values are read from their own keys. With nothing stored, for example,
            // MSW_SCALEA_DEV becomes 1200 and MSW_SCALEG 0.81.
            MSW_PWAVE = UserData.asDouble("MSW_PWAVE", 3000);
            MSW_PWAV_DEV = UserData.asDouble("MSW_PWAV_DEV", 30);
            MSW_SCALEA = UserData.asDouble("MSW_SCALEA", 1100);
            MSW_SCALEB = UserData.asDouble("MSW_SCALEB", 1.6);
            MSW_SCALEG = UserData.asDouble("MSW_SCALEG", 0.81);
            MSW_SCALEA_DEV = UserData.asDouble("MSW_SCALEA_DEV", 1200);
            MSW_SCALEB_DEV = UserData.asDouble("MSW_SCALEB_DEV", 2);
            MSW_SCALEG_DEV = UserData.asDouble("MSW_SCALEG_DEV", 1);
            MSW_ROCKQ = UserData.asDouble("MSW_ROCKQ", 20);
            MSW_SCREEN_DIST = UserData.asDouble("MSW_SCREEN_DIST", 5);
            MSW_SCREEN_L = UserData.asDouble("MSW_SCREEN_L", 0.85);
        }
    }
}
