using System;
using System.Collections.Generic;
using System.Linq;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml;
using Calnoza.Utils.IO;
using Galmevo.CommonDesign.Classes;
using Galmevo.CommonDesign.Interfaces;
using Galmevo.SPCommon.Classes;

namespace Galmevo.SPCommon.HoleTracking
{
    /// <summary>
    /// A snapshot of a Hole's parameters
    /// </summary>
    public class BaseHoleParamsSnapshot : IHoleParameters, IXmlSerializable, ICloneable
    {
        #region Hole Parameters
        /// <summary>
        /// The hole's Loading's current state. This might not be the same as the BlueSheet.
        /// </summary>
        public HoleLoading ActualLoading { get; set; }
        /// <summary>
        /// The Hole's Collar coords (real, world)
        /// </summary>
        public T3DVector Coords { get; set; }
        /// <summary>
        /// The Hole's Toe coords (real, world)
        /// </summary>
        public T3DVector ToePt { get; set; }
        /// <summary>
        /// The Hole's drill diameter (mm)
        /// (used in calculations)
        /// </summary>
        public double Diameter { get; set; }
        /// <summary>
        /// The Hole's design length (m)
        /// </summary>
        public double? DesignLength { get; set; }
        /// <summary>
        /// The Hole's adjusted design length (m)
        /// </summary>
        public double? AdjustedDesignLength { get; set; }
        /// <summary>
        /// The Hole's drilled length
        /// </summary>
        public double? DrilledLength { get; set; }
        /// <summary>
        /// The Hole's current length (m)
        /// </summary>
        public double Length { get; set; }
        /// <summary>
        /// The Hole's design subdrill (m)
        /// </summary>
        public double? DesignSubDrill { get; set; }
        /// <summary>
        /// The Hole's grade RL (m)
        /// </summary>
        public double? DesignGradeRL { get; set; }
        /// <summary>
        /// The Hole's measured length
        /// </summary>
        public double? MeasuredLength { get; set; }
        /// <summary>
        /// The Hole's first measured length
        /// </summary>
        public double? FirstLength { get; set; }
        /// <summary>
        /// The Hole's Angle (degrees from vertical)
        /// </summary>
        public double Angle { get; set; }
        /// <summary>
        /// The Hole's Bearing (degrees from North)
        /// (For metal mines holes will have uninitialised bearings
        /// The uninitialised value is WET_UNKNOWN)
        /// Set this to CalculateBearing if you need the value.
        /// </summary>
        public double Bearing { get; set; }
        /// <summary>
        /// The Hole's type, i.e. a production hole
        /// </summary>
        public int HoleType { get; set; }
        /// <summary>
        /// The Hole's MaterialType, i.e. ANFO
        /// </summary>
        public int MaterialType { get; set; }
        /// <summary>
        /// The Amount of water that's been put into this Hole (L)
        /// </summary>
        public double? AmtWater { get; set; }
        /// <summary>
        /// The starting amount of water in the hole
        /// The hole isn't necessarily wet from the start
        /// </summary>
        public double WaterStart { get; set; }
        /// <summary>
        /// The point where the hole gets wet
        /// </summary>
        public int? WaterAfter { get; set; }
        /// <summary>
        /// Holes have wet properties.  The AmtWater indicate how wet the hole is,
        /// but the WetState is what we are going to base our loading on
        /// </summary>
        public bool WaterConflict { get; set; }
        /// <summary>
        /// Amount of sides that are wet
        /// </summary>
        public double? WetSides { get; set; }
        /// <summary>
        /// Is this hole wet regardless of how it's drilled, or if it has gamma storage?
        /// </summary>
        public bool AssumeWet { get; set; }
        /// <summary>
        /// The Hole's temperature
        /// </summary>
        public double? Temperature { get; set; }
        /// <summary>
        /// The Hole's Specific Energy
        /// </summary>
        public double? SpecificEnergy { get; set; }
        /// <summary>
        /// The Hole's Interceptions
        /// </summary>
        public double[] Intercepts { get; set; }
        /// <summary>
        /// The intercepts derived from cosmos analysis
        /// </summary>
        public Boolean[] CosmosIntercepts { get; set; }
        /// <summary>
        /// The Hole's wet state
        /// </summary>
        public WetStateType WetState { get; set; }
        /// <summary>
        /// The Hole's comment
        /// </summary>
        public string Comment { get; set; }
        /// <summary>
        /// Has the Hole not been drilled?
        /// </summary>
        public bool NotDrilled { get; set; }
        /// <summary>
        /// Is the hole abandoned
        /// </summary>
        public bool IsAbandoned { get; set; }
        /// <summary>
        /// Is the hole a potential misfire
        /// </summary>
        public bool IsPotentialMisfire { get; set; }
        /// <summary>
        /// The Hole's collar lock
        /// </summary>
        public bool CollarLocked { get; set; }
        /// <summary>
        /// Hash of the holes Gammalog
        /// </summary>
        public int GammaLogHash { get; set; }
        #endregion

        /// <summary>
        /// Starts with empty vectors, an intercept array of MAX_INTERCEPTS zeros and a full linear
        /// loading, so the reference members are non-null. CosmosIntercepts stays null here.
        /// </summary>
        public BaseHoleParamsSnapshot()
        {
            Coords = new T3DVector();
            ToePt = new T3DVector();
            Intercepts = new double[CDDefinitions.MAX_INTERCEPTS];
            ActualLoading = new HoleLoading();
            ActualLoading.LoadingType = HoleLoadingType.Actual;
        }

        /// <summary>
        /// Copy Constructor from hole
        /// </summary>
        public BaseHoleParamsSnapshot(IHoleParameters holeParams)
        {
            Coords = new T3DVector(holeParams.Coords);
            ToePt = new T3DVector(holeParams.ToePt);
            Length = holeParams.Length;
            Diameter = holeParams.Diameter;
            DesignLength = holeParams.DesignLength;
            AdjustedDesignLength = holeParams.AdjustedDesignLength;
            MeasuredLength = holeParams.MeasuredLength;
            FirstLength = holeParams.FirstLength;
            DrilledLength = holeParams.DrilledLength;
            DesignSubDrill = holeParams.DesignSubDrill;
            DesignGradeRL = holeParams.DesignGradeRL;
            Angle = holeParams.Angle;
            Bearing = holeParams.Bearing;
            HoleType = holeParams.HoleType;
            MaterialType = holeParams.MaterialType;
            AmtWater = holeParams.AmtWater;
            WaterStart = holeParams.WaterStart;
            WaterAfter = holeParams.WaterAfter;
            WaterConflict = holeParams.WaterConflict;
            WetSides = holeParams.WetSides;
            Temperature = holeParams.Temperature;
            SpecificEnergy = holeParams.SpecificEnergy;
            // ToArray gives the snapshot its own array. It throws if the source array is null.
            Intercepts = holeParams.Intercepts.ToArray();
            CosmosIntercepts = holeParams.CosmosIntercepts.ToArray();
            WetState = holeParams.WetState;
            CollarLocked = holeParams.CollarLocked;
            Comment = holeParams.Comment;
            NotDrilled = holeParams.NotDrilled;
            IsAbandoned = holeParams.IsAbandoned;
            IsPotentialMisfire = holeParams.IsPotentialMisfire;
            // Loading type is set first so that it stays full linear if AssignData leaves it
            // unchanged.
            ActualLoading = new HoleLoading();
            ActualLoading.LoadingType = HoleLoadingType.Actual;
            ActualLoading.AssignData(holeParams.ActualLoading);
            GammaLogHash = holeParams.GammaLogHash;
        }

        #region IXmlSerializable Members
        /// <summary>
        /// Deserialise
        /// </summary>
        public virtual void ReadXml(XmlReader reader)
        {
            // The reader must be an XmlExtendedReader; any other reader leaves xer null and the
            // first call throws. Elements are read in the same order WriteXml writes them, so the
            // two methods must be changed together.
            XmlExtendedReader xer = reader as XmlExtendedReader;

            xer.ReadWrapper();
            Coords = (T3DVector)xer.ReadObjectValue("Coords");
            ToePt = (T3DVector)xer.ReadObjectValue("Toe");
            Length = xer.ReadDouble("Length");
            Diameter = xer.ReadDouble("Diameter");
            // Held in a local rather than assigned because it is used only for older files. Newer
            // files take DesignLength from DesignLength2 further down.
            double designLength = xer.ReadDouble("DesignLength");
            MeasuredLength = xer.ReadNullableDouble("DippedLength");
            Angle = xer.ReadDouble("Angle");
            Bearing = xer.ReadDouble("Bearing");
            HoleType = xer.ReadInt("HoleType");
            MaterialType = xer.ReadInt("MatType");

            // These three reads mirror the three "Bearing" elements written after MatType. Reading
            // them keeps the stream aligned with older files; newer files overwrite the values
            // later from AmtWater, WetSides and Temperature.
            AmtWater = xer.ReadDouble("Bearing");

            WetSides = xer.ReadDouble("Bearing");
            Temperature = xer.ReadDouble("Bearing");
            // Mirrors the second "DippedLength" element that WriteXml writes for SpecificEnergy.
            SpecificEnergy = xer.ReadNullableDouble("DippedLength");

            // Every slot starts at 1000 and stays there unless the file supplies a value. Extra
            // stored values beyond MAX_INTERCEPTS are ignored, so a short or empty array still
            // loads.
            Intercepts = new double[CDDefinitions.MAX_STRATA];
            for (int i = 0; i < CDDefinitions.MAX_INTERCEPTS; i++)
            {
                Intercepts[i] = 1000d;
            }
            double[] tempIntercepts = new double[0];
            xer.ReadArray("Intercepts", ref tempIntercepts);
            for (int i = 0; i < Math.Min(tempIntercepts.Length, CDDefinitions.MAX_INTERCEPTS); i++)
            {
                Intercepts[i] = tempIntercepts[i];
            }
            WetState = (WetStateType)xer.ReadEnum("WetState", typeof(WetStateType));
            CollarLocked = xer.ReadBool("CollarLocked");
            Comment = xer.ReadString("Comment");
            DrilledLength = xer.ReadNullableDouble("DrillLength");
            ActualLoading = (HoleLoading)xer.ReadObjectValue("ActualLoading");

            // A file with no loading element still gets a full linear loading, the same default
            // the constructors set, so ActualLoading is never null after a read.
            if (ActualLoading == null)
            {
                ActualLoading = new HoleLoading();
                ActualLoading.LoadingType = HoleLoadingType.Actual;
            }

            List<bool> tempBooleans = new List<bool>();

            xer.ReadList("CosmosIntercepts", tempBooleans);

            // The list is padded with false up to MAX_STRATA, so an empty or short list still
            // gives a full-length array. A longer list is kept at its full length.
            while (tempBooleans.Count < CDDefinitions.MAX_STRATA)
            {
                tempBooleans.Add(false);
            }

            CosmosIntercepts = tempBooleans.ToArray();

            NotDrilled = xer.ReadBool("NotDrilled");
            IsAbandoned = xer.ReadBool("IsAbandoned");
            FirstLength = xer.ReadNullableDouble("FirstLength");
            IsPotentialMisfire = xer.ReadBool("IsPotentialMisfire");

            // Also held in a local for the same reason: it becomes DesignSubDrill only when the
            // NullableDesign flag is absent.
            double tempSubDrill = xer.ReadDouble("SubDrill");
            DesignGradeRL = xer.ReadNullableDouble("GradeRL");

            // at this point we have read in all the values we require to support an older serialisation

            double? tempWater = xer.ReadNullableDouble("AmtWater");
            // Found reports whether the last element was present, so files written before AmtWater
            // had its own element keep the value read earlier in the sequence instead of having it
            // cleared to null.
            if (xer.Found)
            {
                AmtWater = tempWater;
            }

            tempWater = xer.ReadNullableDouble("WetSides");
            if (xer.Found)
            {
                WetSides = tempWater;
            }

            Temperature = xer.ReadDouble("Temperature");
            // -300 is the value WriteXml stores for a null Temperature, so it is turned back into
            // null here. A real reading of exactly -300 would also come back as null.
            if (Temperature == -300d)
            {
                Temperature = null;
            }
            
            //Read if the new serialization version was used.
            bool isNewSerialization = xer.ReadBool("NullableDesign", false);
            if (isNewSerialization)
            {
                //read in as nullables
                DesignLength = xer.ReadNullableDouble("DesignLength2");
                DesignSubDrill = xer.ReadNullableDouble("DesignSubDrill2");
                Temperature = xer.ReadNullableDouble("Temperature2");
            }
            else
            {
                //read in as values, and assign as values
                DesignLength = designLength;
                DesignSubDrill = tempSubDrill;
            }

            AdjustedDesignLength = xer.ReadNullableDouble("AdjustedDesignLength");

            // try to read the gamma log if it's there
            SPGammaLog l = (SPGammaLog)xer.ReadObjectValue("GammaLog");

            // When a full gamma log is stored, only its hash is kept. Otherwise the stored hash is
            // used, defaulting to 0 when absent.
            if(l == null)
            {
                GammaLogHash = xer.ReadInt("GammaLogHash", 0);
            }
            else
            {
                GammaLogHash = l.GetHashCode();
            }

            // The water fields are the newest elements and have defaults, so files that lack them
            // still load.
            WaterStart = xer.ReadDouble("WaterStart", 0);
            WaterAfter = xer.ReadNullableInt("WaterAfter");
            WaterConflict = xer.ReadBool("WaterConflict", false);

            xer.EndWrapper();
        }

        /// <summary>
        /// Serialise
        /// </summary>
        public virtual void WriteXml(XmlWriter writer)
        {
            // The writer must be an XmlExtendedWriter. Element order here defines the format
            // ReadXml expects.
            XmlExtendedWriter xew = writer as XmlExtendedWriter;

            xew.WriteWrapper("BaseSnapshot");

            xew.WriteValue("Coords", Coords);
            xew.WriteValue("Toe", ToePt);
            xew.WriteValue("Length", Length);
            xew.WriteValue("Diameter", Diameter);
            // The legacy element cannot hold null, so a missing design length is written as 0.
            // Readers of the new format take the real nullable value from DesignLength2.
            if (DesignLength.HasValue)
            {
                xew.WriteValue("DesignLength", DesignLength.Value);
            }
            else
            {
                xew.WriteValue("DesignLength", 0d);
            }
            xew.WriteValue("DippedLength", MeasuredLength);
            xew.WriteValue("Angle", Angle);
            xew.WriteValue("Bearing", Bearing);
            xew.WriteValue("HoleType", HoleType);
            xew.WriteValue("MatType", MaterialType);
            // Placeholders that keep the older element sequence intact; null values are written as
            // 0.
            xew.WriteValue("Bearing", AmtWater.GetValueOrDefault());
            xew.WriteValue("Bearing", WetSides.GetValueOrDefault());
            xew.WriteValue("Bearing", Temperature ?? 0);
            xew.WriteValue("DippedLength", SpecificEnergy);
            xew.WriteArray("Intercepts", Intercepts);
            xew.WriteValue("WetState", WetState);
            xew.WriteValue("CollarLocked", CollarLocked);
            xew.WriteValue("Comment", Comment);
            xew.WriteValue("DrillLength", DrilledLength);
            xew.WriteValue("ActualLoading", ActualLoading);
            xew.WriteList("CosmosIntercepts", CosmosIntercepts);
            xew.WriteValue("NotDrilled", NotDrilled);
            xew.WriteValue("IsAbandoned", IsAbandoned);
            xew.WriteValue("FirstLength", FirstLength);
            xew.WriteValue("IsPotentialMisfire", IsPotentialMisfire);

            // A null subdrill is written as 0 for older readers. DesignSubDrill2 carries the
            // nullable value.
            if (DesignSubDrill.HasValue)
            {
                xew.WriteValue("SubDrill", DesignSubDrill.Value);
            }
            else
            {
                xew.WriteValue("SubDrill", 0d);
            }

            xew.WriteValue("GradeRL", DesignGradeRL);
            xew.WriteValue("AmtWater", AmtWater);
            xew.WriteValue("WetSides", WetSides);
            // -300 marks a null Temperature in the legacy element, and ReadXml maps it back.
            // Temperature2 holds the nullable value for the new format.
            xew.WriteValue("Temperature", Temperature ?? -300d);

            // writing with new serialization version
            // this is to support nullable design values.
            xew.WriteValue("NullableDesign", true);

            // Write out new format
            xew.WriteValue("DesignLength2", DesignLength);
            xew.WriteValue("DesignSubDrill2", DesignSubDrill);
            xew.WriteValue("Temperature2", Temperature);

            xew.WriteValue("AdjustedDesignLength", AdjustedDesignLength);
            // No gamma log object is stored, only its hash; the empty element keeps the position
            // ReadXml checks.
            xew.WriteValue("GammaLog", null);
            xew.WriteValue("GammaLogHash", GammaLogHash);

            xew.WriteValue("WaterStart", WaterStart);
            xew.WriteValue("WaterAfter", WaterAfter);
            xew.WriteValue("WaterConflict", WaterConflict);

            xew.EndWrapper();
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// MemberwiseClone shares every reference member, so the vectors and loading are replaced
        /// with copies. Intercepts and CosmosIntercepts still share arrays with the original.
        /// </summary>
        public object Clone()
        {
            BaseHoleParamsSnapshot g = (BaseHoleParamsSnapshot)this.MemberwiseClone();

            g.Coords = (T3DVector)Coords.Clone();
            g.ToePt = (T3DVector)ToePt.Clone();
            g.ActualLoading = new HoleLoading();
            g.ActualLoading.AssignData(ActualLoading);
            g.GammaLogHash = GammaLogHash;

            return g;
        }

        /// <summary>
        /// Copies into the existing Coords, ToePt and ActualLoading objects rather than replacing
        /// them, so any outside references to them see the new values. The arrays, however, are
        /// replaced with copies.
        /// </summary>
        public void AssignData(object anObj)
        {
            BaseHoleParamsSnapshot FromObj = anObj as BaseHoleParamsSnapshot;
            if (FromObj == null)
            {
                throw new ArgumentException("Attempted AssignData from non BaseHoleParamsSnapshot object");
            }
            Coords.AssignData(FromObj.Coords);
            ToePt.AssignData(FromObj.ToePt);
            Length = FromObj.Length;
            Diameter = FromObj.Diameter;
            DesignLength = FromObj.DesignLength;
            AdjustedDesignLength = FromObj.AdjustedDesignLength;
            MeasuredLength = FromObj.MeasuredLength;
            FirstLength = FromObj.FirstLength;
            DrilledLength = FromObj.DrilledLength;
            DesignSubDrill = FromObj.DesignSubDrill;
            DesignGradeRL = FromObj.DesignGradeRL;
            Angle = FromObj.Angle;
            Bearing = FromObj.Bearing;
            HoleType = FromObj.HoleType;
            MaterialType = FromObj.MaterialType;
            AmtWater = FromObj.AmtWater;
            WaterStart = FromObj.WaterStart;
            WaterAfter = FromObj.WaterAfter;
            WaterConflict = FromObj.WaterConflict;
            WetSides = FromObj.WetSides;
            Temperature = FromObj.Temperature;
            SpecificEnergy = FromObj.SpecificEnergy;
            Intercepts = FromObj.Intercepts.ToArray();
            CosmosIntercepts = FromObj.CosmosIntercepts.ToArray();
            WetState = FromObj.WetState;
            CollarLocked = FromObj.CollarLocked;
            Comment = FromObj.Comment;
            ActualLoading.AssignData(FromObj.ActualLoading);
            NotDrilled = FromObj.NotDrilled;
            IsAbandoned = FromObj.IsAbandoned;
            IsPotentialMisfire = FromObj.IsPotentialMisfire;
            GammaLogHash = FromObj.GammaLogHash;
        }
        #endregion ICloneable Members

        /// <summary>
        /// Only the collar and toe points move. Length, Angle and Bearing are left as they were, so
        /// a transform that rotates or scales can leave them out of step with the points.
        /// </summary>
        public void TransformMove(T3DTransform trans)
        {
            trans.ApplyTransform(Coords);
            trans.ApplyTransform(ToePt);
        }
    }
}
