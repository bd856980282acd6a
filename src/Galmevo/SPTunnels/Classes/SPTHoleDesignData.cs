/*
 * Holds one hole design: name, length, Angle and Bearing, stemming, TargetPF, diameter, loading
 * factor, drill method and a hole loading that is created on first use. Angle and Bearing are
 * radians, and HorizontalAngle, VerticalAngle and SetAngles convert them to and from a pair of
 * projected angles. LoadDefaults and SaveDefaults move per-hole-type defaults through
 * PreferenceMgr.UserData. ReadXml and WriteXml persist named values through the extended reader
 * and writer. Clone and the undo interface both copy state through AssignData.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Collections;

using static QuateLio.UndoOperation;
using Calnoza.Utils.IO;

using QuateLio;
using Galmevo.EVLibrary;

using Galmevo.CommonDesign;
using Galmevo.RMLibrary;
using Galmevo.CommonDesign.Interfaces;

namespace Galmevo.SPTunnels.Classes {


    /// <summary>
    /// SPTHoleDesignData
    /// Container class for hole design data.
    /// </summary>
    public class SPTHoleDesignData : IXmlSerializable, ICloneable, IUndoDataObject, IHoleDesignData {

        /// <summary>
        /// Key suffixes appended to "SPDesignData/HoleTypeDefsN/" to address one preference value
        /// per hole type.
        /// </summary>
        private const string PREF_DEFLENGTH = "DefLength";
        private const string PREF_DEFANGLE = "DefAngle";
        private const string PREF_DEFSTEMMING = "DefStemming";
        private const string PREF_DEFTARGETPF = "DefTargetPF";
        private const string PREF_DEFLOADINGFACTOR = "DefLoadingFactor";
        private const string PREF_DEFDRILL = "DefDrill";
        private const string PREF_DEFDIAMETER = "DefDrillDiameter";


        /// <summary>
        /// The loading stays null here until GetLoading creates it on first use.
        /// </summary>
        public SPTHoleDesignData() {
            _HoleType = 1;
            _Name = "New hole";
            _Length = 5.0;
            _Stemming = 0.5;
            _Angle = 0.0;
            _TargetPF = 0.1;
            _Bearing = 0.0;
            _Diameter = 89.0;
            _Loading = null;
            _LoadingFactor = 1.0;
            _Loading = null;
        }

        public string Name {
            get { return _Name; }
            set { _Name = value; }
        }

        public double Length {
            get { return _Length; }
            set { _Length = value; }
        }

        public double Angle {
            get { return _Angle; }
            set { _Angle = value; }
        }

        public double TargetPF {
            get { return _TargetPF; }
            set { _TargetPF = value; }
        }

        public double LoadingFactor {
            get { return _LoadingFactor; }
            set { _LoadingFactor = value; }
        }


        public double Diameter {
            get { return _Diameter; }
            set { _Diameter = value; }
        }

        /// <summary>
        /// Reading always returns a non-null loading. Setting copies the given loading's data into
        /// the instance held here rather than storing the reference, then forces its type back to
        /// Template.
        /// </summary>
        public HoleLoading Loading {
            get { return GetLoading(); }
            set {
                GetLoading().AssignData(value);
                _Loading.LoadingType = HoleLoadingType.Template;
            }
        }

        public double Stemming {
            get { return _Stemming; }
            set { _Stemming = value; }
        }

        public double RL {
            get { return (0.0); }
        }

        public double Bearing {
            get { return _Bearing; }
            set { _Bearing = value; }
        }

        public int HoleType {
            get { return _HoleType; }
            set { _HoleType = value; }
        }

      /// <summary>
      /// Copied by AssignData but neither written nor read by the XML methods.
      /// </summary>
      private DrillingMethodType _DrillMethod = DrillingMethodType.None;
      public DrillingMethodType DrillMethod {
        get { return ( _DrillMethod ); }
        set { _DrillMethod = value; }
      }

        /// <summary>
        /// Projects the hole direction onto the x axis: X/Length reduces to
        /// sin(Angle)·sin(Bearing), so Angle π/6 with Bearing π/2 gives asin(0.5) = π/6. A length
        /// under 0.001 in magnitude returns 0 rather than dividing by a near-zero length.
        /// </summary>
        public double HorizontalAngle {
            get {
                var lf = Length * Math.Sin(Angle);
                var hVec = new T3DVector() { X = lf * Math.Sin(Bearing), Y = lf * Math.Cos(Bearing), Z = Length * Math.Cos(Angle) };
                if (Math.Abs(Length) >= 0.001)
                    return Math.Asin(hVec.X / Length);

                return 0;
            }
        }

        /// <summary>
        /// Same projection onto the y axis: Y/Length reduces to sin(Angle)·cos(Bearing). Angle π/6
        /// with Bearing 0 gives π/6, and with Bearing π/2 it gives 0.
        /// </summary>
        public double VerticalAngle {
            get {
                var lf = Length * Math.Sin(Angle);
                var hVec = new T3DVector() { X = lf * Math.Sin(Bearing), Y = lf * Math.Cos(Bearing), Z = Length * Math.Cos(Angle) };
                if (Math.Abs(Length) >= 0.001)
                    return Math.Asin(hVec.Y / Length);

                return 0;
            }
        }

        /// <summary>
        /// Inverse of HorizontalAngle and VerticalAngle for the current Length, so Length must be
        /// set first. For horizAngle π/6 and vertAngle 0: x = 0.5·Length and y = 0, so Angle = π/6
        /// and Bearing = π/2. HorizontalAngle then maps this back to π/6.
        /// </summary>
        public void SetAngles(double horizAngle, double vertAngle) {
            var x = Math.Sin(horizAngle) * Length;
            var y = Math.Sin(vertAngle) * Length;

            // When both components are under 0.001, which includes every call with Length 0, the
            // hole is treated as untilted. The bearing is then reset rather than taken from atan2
            // of near-zero values.
            if (Math.Abs(x) < 0.001 && Math.Abs(y) < 0.001) {
                Angle = 0;
                Bearing = 0;
            } else {
                Angle = Math.Asin(Math.Sqrt(x * x + y * y) / Length);
               Bearing = (Math.PI / 2) - Math.Atan2(y, x);
            }
        }

        /// <summary>
        /// Lazily creates the loading with length 21.2 and Template type. AssignData and ReadXml
        /// can still set the field back to null.
        /// </summary>
        private HoleLoading GetLoading() {
            if (_Loading == null) {
                _Loading = new HoleLoading();
                _Loading.Length = 21.2;
                _Loading.LoadingType = HoleLoadingType.Template;
            }

            return _Loading;
        }

        public string HoleID {
            get { return _HoleID; }
            set { _HoleID = value; }
        }

        /// <summary>
        /// Keys are one-based per hole type, for example HoleType 1 reads under "HoleTypeDefs2".
        /// Stemming is loaded here and written by SaveDefaults, falling back to 4.0 when no
        /// preference value exists.
        /// </summary>
        public void LoadDefaults() {
            _Length = PreferenceMgr.UserData.asDouble("SPDesignData/HoleTypeDefs" + (_HoleType + 1).ToString() + "/" + PREF_DEFLENGTH, 21.2);
            _Stemming = PreferenceMgr.UserData.asDouble("SPDesignData/HoleTypeDefs" + (_HoleType + 1).ToString() + "/" + PREF_DEFSTEMMING, 4.0);
            _Angle = PreferenceMgr.UserData.asDouble("SPDesignData/HoleTypeDefs" + (_HoleType + 1).ToString() + "/" + PREF_DEFANGLE, 0.0);
            _TargetPF = PreferenceMgr.UserData.asDouble("SPDesignData/HoleTypeDefs" + (_HoleType + 1).ToString() + "/" + PREF_DEFTARGETPF, 0.1);
            _Diameter = PreferenceMgr.UserData.asDouble("SPDesignData/HoleTypeDefs" + (_HoleType + 1).ToString() + "/" + PREF_DEFDIAMETER, 89.0);
        }

        public void SaveDefaults() {
            PreferenceMgr.UserData.SetDouble("SPDesignData/HoleTypeDefs" + (_HoleType + 1).ToString() + "/" + PREF_DEFLENGTH, _Length);
            PreferenceMgr.UserData.SetDouble("SPDesignData/HoleTypeDefs" + (_HoleType + 1).ToString() + "/" + PREF_DEFSTEMMING, _Stemming);
            PreferenceMgr.UserData.SetDouble("SPDesignData/HoleTypeDefs" + (_HoleType + 1).ToString() + "/" + PREF_DEFANGLE, _Angle);
            PreferenceMgr.UserData.SetDouble("SPDesignData/HoleTypeDefs" + (_HoleType + 1).ToString() + "/" + PREF_DEFTARGETPF, _TargetPF);
            PreferenceMgr.UserData.SetDouble("SPDesignData/HoleTypeDefs" + (_HoleType + 1).ToString() + "/" + PREF_DEFDIAMETER, _Diameter);
        }

        #region ReadWrite
        public XmlSchema GetSchema() {
            return null;
        }

        // have to provide this to force format of xml file
        //  xml seems to choose 'better' attrib names
        public void ReadXml(XmlReader reader) {
            // The reader must be an XmlExtendedReader. Each value is read by name, with the shown
            // fallback when it is absent. HoleType, HoleID and DrillMethod are not read, so they
            // keep their current values.
            XmlExtendedReader r = reader as XmlExtendedReader;

            _Name = r.ReadString("Name", "New hole");
            _Length = r.ReadDouble("Length", 21.2);
            _Angle = r.ReadDouble("Angle", 0.0);
            _TargetPF = r.ReadDouble("TargetPF", 0.1);
            _Bearing = r.ReadDouble("Bearing", 0.0);
            _LoadingFactor = r.ReadDouble("LoadingFactor", 1.0);

            // A stored drill supplies the diameter first. The Diameter value read last overrides
            // it and falls back to this drill-derived value.
            DrillResource drill = (DrillResource)r.ReadObjectValue("Drill");
            if (drill != null) {
                _Diameter = drill.Diameter;
            }

            // Replaces the loading reference outright, unlike the Loading setter, which copies
            // into the existing instance.
            _Loading = (HoleLoading)r.ReadObjectValue("Loading");
            // Falls back to the current field, which is 0.5 on a freshly constructed instance.
            _Stemming = r.ReadDouble("Stemming", _Stemming);
            _Diameter = r.ReadDouble("Diameter", _Diameter);
        }

        // have to provide this to force format of xml file
        //  xml seems to choose 'better' attrib names
        public void WriteXml(XmlWriter writer) {
            // Needs an XmlExtendedWriter. It writes the names ReadXml looks up, in the same order.
            XmlExtendedWriter w = writer as XmlExtendedWriter;

            w.WriteValue("Name", _Name);
            w.WriteValue("Length", _Length);
            w.WriteValue("Angle", _Angle);

            w.WriteValue("TargetPF", _TargetPF);
            w.WriteValue("Bearing", _Bearing);
            w.WriteValue("LoadingFactor", _LoadingFactor);

            // A null drill reference is written under Drill, so on reading the diameter comes from
            // the Diameter value written below.
            DrillResource drill = null;
            w.WriteObjectRef("Drill", drill);

            w.WriteValue("Loading", _Loading);
            w.WriteValue("Stemming", _Stemming);
            w.WriteValue("Diameter", _Diameter);
        }
        #endregion

        #region Cloning

        /// <summary>
        /// The copy gets its own HoleLoading instance, filled through HoleLoading.AssignData,
        /// rather than sharing the source's loading.
        /// </summary>
        public object Clone() {
            SPTHoleDesignData c = new SPTHoleDesignData();
            c.AssignData(this, UndoManager.AssignDataType.Clone);
            return c;
        }


        #endregion
        #region IUndoDataObject Members

        public IList Collection {
            get { return null; }
        }


        /// <summary>
        /// Throws ArgumentException for any argument that is not an SPTHoleDesignData, null
        /// included.
        /// </summary>
        public void AssignData(object anObj, UndoManager.AssignDataType assignType) {
            if (!(anObj is SPTHoleDesignData))
                throw new ArgumentException("HoleDefaults.AssignData() argument is not a SPTHoleDesignData object");

            var aObj = anObj as SPTHoleDesignData;

            _Name = aObj._Name;
            _Length = aObj._Length;
            _Stemming = aObj._Stemming;
            _Angle = aObj._Angle;
            _TargetPF = aObj._TargetPF;

            _Bearing = aObj._Bearing;
            _Diameter = aObj._Diameter;
            // A null source loading clears ours. Otherwise the existing instance is reused or
            // created, filled in, and forced to Template, as the Loading setter does.
            if (aObj._Loading == null) {
                _Loading = null;
            } else {
                if (_Loading == null)
                    _Loading = new HoleLoading();
                _Loading.AssignData(aObj._Loading);
                _Loading.LoadingType = HoleLoadingType.Template;
            }

            _LoadingFactor = aObj._LoadingFactor;

            _HoleType = aObj._HoleType;
            _HoleID = aObj._HoleID;

            _DrillMethod = aObj._DrillMethod;
        }

        public void Link() {
        }

        public void Unlink() {
        }

        public void MarkEdit() {
        }

        public void Invalidate(UndoOperationType utype) {
        }

        /// <summary>
        /// Each hole counts as a single unit of undo size.
        /// </summary>
        public int UndoSize() {
            return 1;
        }

        #endregion

        /// <summary>
        /// Angle and Bearing are radians, since every trigonometric use here passes them straight
        /// to Math functions.
        /// </summary>
        private int _HoleType;
        private string _Name;
        private double _Length;
        private double _Angle;
        private double _TargetPF;
        private double _Bearing;
        private double _LoadingFactor;
        private double _Diameter;
        private HoleLoading _Loading;
        private double _Stemming;
        private string _HoleID;
    }
}
