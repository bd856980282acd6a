/*
 * Carries one modelling location of a domain: its ids, name, coordinates, deleted flag, vibration
 * and airblast switches, numeric model settings, and alert and limit values.
 * CreateFromAvmModellingLocation copies an AvmModellingLocationDetail field by field, and
 * AssignData copies another instance for Clone. ReadXml and WriteXml move the same set of fields
 * through XML by element name. Coordinates are rebuilt as a new T3DVector in both copy paths.
 * Every other field is a value type or a string, and nulls pass unchanged through both copies.
 */
using Cosmos.Avm.Model;
using Calnoza.Utils;
using Galmevo.EVLibrary;
using static QuateLio.UndoManager;
using System;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Calnoza.Utils.IO;

namespace Galmevo.SPCommon.AVM
{
    /// <summary>
    /// SP representation of an AVM modelling location within a domain. 
    /// </summary>
    [XSerializable]
    public class AvmModellingLocation : IXmlSerializable, ICloneable
    {
        /// <summary>
        /// Written and read under the element name "Id", not "DomainId".
        /// </summary>
        private Guid? _DomainId;
        /// <summary>
        /// Written and read under the element name "SiteId", not "PoiId".
        /// </summary>
        private Guid? _PoiId;
        private string _Name;

        /// <summary>
        /// Apart from the strings, this is the only reference held, and both copy paths build a new
        /// T3DVector, so two instances never share coordinates.
        /// </summary>
        private T3DVector _Coordinates;
        /// <summary>
        /// This flag is not nullable, unlike the capability flags below, so a new instance starts
        /// with false.
        /// </summary>
        private bool _IsDeleted;
        /// <summary>
        /// Null stays distinct from false, so a value missing from the detail keeps its "not set"
        /// meaning through every copy.
        /// </summary>
        private bool? _CanPerformVib;
        private bool? _CanPerformAB;

        /// <summary>
        /// These null initializers only matter for a bare new instance. The factory and AssignData
        /// overwrite every one of these fields.
        /// </summary>
        private bool? _ConfiguredForVib = null;
        private bool? _ConfiguredForAB = null;

        private bool? _VibScatter = null;
        private bool? _VibScreening = null;
        private bool? _VibFluctuations = null;

        /// <summary>
        /// This is the vibration group. The detail's NumSimulations maps here with no Vib prefix,
        /// and the matching airblast count is AirSimulations.
        /// </summary>
        private int? _NumSimulations = null;
        private double? _VibScaleA = null;
        private double? _VibScaleB = null;
        private double? _VibPWave = null;
        private double? _VibCOV = null;
        private double? _VibDesignSp = null;
        private double? _VibSeedStep = null;
        private double? _VibDamPar = null;
        private double? _VibCS = null;
        private double? _VibES = null;
        private string _VibSeedFilename = null;

        /// <summary>
        /// The airblast settings cover only part of the vibration group: scatter, simulation count,
        /// COV, scale A and B, P-wave and seed step. They have no screening, fluctuations, design,
        /// damping, CS or ES counterparts.
        /// </summary>
        private bool? _AirScatter = null;
        private int? _AirSimulations = null;
        private double? _AirCOV = null;
        private double? _AirScaleA = null;
        private double? _AirScaleB = null;
        private double? _AirPWave = null;
        private double? _AirSeedStep = null;

        /// <summary>
        /// The alert and limit values for both vibration and airblast are copied and serialized
        /// like the other nullable doubles.
        /// </summary>
        private double? _VibrationAlertLimit = null;
        private double? _VibrationLimit = null;
        private double? _AirblastAlertLimit = null;
        private double? _AirblastLimit = null;

        public Guid? DomainId
        {
            get { return _DomainId; }
            set { _DomainId = value; }
        }
        public Guid? PoiId {
            get { return _PoiId; }
            set { _PoiId = value; }
        }
        public string Name {
            get { return _Name; }
            set { _Name = value; }
        }
        public T3DVector Coordinates {
            get { return _Coordinates; }
            set { _Coordinates = value; }
        }
        public bool IsDeleted {
            get { return _IsDeleted; }
            set { _IsDeleted = value; }
        }

        public bool? CanPerformVib {
            get { return _CanPerformVib; }
            set { _CanPerformVib = value; }
        }
        public bool? CanPerformAB {
            get { return _CanPerformAB; }
            set { _CanPerformAB = value; }
        }
        public bool? ConfiguredForVib {
            get { return _ConfiguredForVib; }
            set { _ConfiguredForVib = value; }
        }
        public bool? ConfiguredForAB {
            get { return _ConfiguredForAB; }
            set { _ConfiguredForAB = value; }
        }

        public bool? VibScatter {
            get { return _VibScatter; }
            set { _VibScatter = value; }
        }
        public bool? VibScreening {
            get { return _VibScreening; }
            set { _VibScreening = value; }
        }
        public bool? VibFluctuations {
            get { return _VibFluctuations; }
            set { _VibFluctuations = value; }
        }   
        public int? NumSimulations {
            get { return _NumSimulations; }
            set { _NumSimulations = value; }
        }
        public double? VibScaleA {
            get { return _VibScaleA; }
            set { _VibScaleA = value; }
        }
        public double? VibScaleB {
            get { return _VibScaleB; }
            set { _VibScaleB = value; }
        }
        public double? VibPWave {
            get { return _VibPWave; }
            set { _VibPWave = value; }
        }
        public double? VibCOV {
            get { return _VibCOV; }
            set { _VibCOV = value; }
        }

        public double? VibDesignSp {
            get { return _VibDesignSp; }
            set { _VibDesignSp = value; }
        }
        public double? VibSeedStep {
            get { return _VibSeedStep; }
            set { _VibSeedStep = value; }
        }
        public double? VibDamPar {
            get { return _VibDamPar; }
            set { _VibDamPar = value; }
        }
        public double? VibCS {
            get { return _VibCS; }
            set { _VibCS = value; }
        }
        public double? VibES {
            get { return _VibES; }
            set { _VibES = value; }
        }
        public string VibSeedFilename {
            get { return _VibSeedFilename; }
            set { _VibSeedFilename = value; }
        }

        public bool? AirScatter {
            get { return _AirScatter; }
            set { _AirScatter = value; }
        }
        public int? AirSimulations {
            get { return _AirSimulations; }
            set { _AirSimulations = value; }
        }
        public double? AirCOV {
            get { return _AirCOV; }
            set { _AirCOV = value; }
        }
        public double? AirScaleA {
            get { return _AirScaleA; }
            set { _AirScaleA = value; }
        }
        public double? AirScaleB {
            get { return _AirScaleB; }
            set { _AirScaleB = value; }
        }
        public double? AirPWave {
            get { return _AirPWave; }
            set { _AirPWave = value; }
        }
        public double? AirSeedStep {
            get { return _AirSeedStep; }
            set { _AirSeedStep = value; }
        }

        public double? VibrationAlertLimit {
            get { return _VibrationAlertLimit; }
            set { _VibrationAlertLimit = value; }
        }
        public double? VibrationLimit {
            get { return _VibrationLimit; }
            set { _VibrationLimit = value; }
        }
        public double? AirblastAlertLimit {
            get { return _AirblastAlertLimit; }
            set { _AirblastAlertLimit = value; }
        }
        public double? AirblastLimit {
            get { return _AirblastLimit; }
            set { _AirblastLimit = value; }
        }

        /// <summary>
        /// The object initializer sets the private fields directly, and every field gets a value
        /// from the detail. The detail's ConfiguredForVibModelling and ConfiguredForABModelling map
        /// to the shorter field names. Coordinates are copied into a fresh T3DVector component by
        /// component, so later edits to the detail's coordinates do not reach this instance.
        /// </summary>
        public static AvmModellingLocation CreateFromAvmModellingLocation(AvmModellingLocationDetail CopyFrom) {
            return new AvmModellingLocation() {
                _DomainId = CopyFrom.DomainId,
                _PoiId = CopyFrom.PoiId,

                _Name = CopyFrom.Name,
                _Coordinates = new T3DVector(CopyFrom.Coordinates.X, CopyFrom.Coordinates.Y, CopyFrom.Coordinates.Z),
                _IsDeleted = CopyFrom.IsDeleted,
                _CanPerformVib = CopyFrom.CanPerformVib,
                _CanPerformAB = CopyFrom.CanPerformAB,

                _ConfiguredForVib = CopyFrom.ConfiguredForVibModelling,
                _ConfiguredForAB = CopyFrom.ConfiguredForABModelling,

                _VibScatter = CopyFrom.VibScatter,
                _VibScreening = CopyFrom.VibScreening,
                _VibFluctuations = CopyFrom.VibFluctuations,

                _NumSimulations = CopyFrom.NumSimulations,
                _VibScaleA = CopyFrom.VibScaleA,
                _VibScaleB = CopyFrom.VibScaleB,
                _VibPWave = CopyFrom.VibPWave,
                _VibCOV = CopyFrom.VibCOV,
                _VibDesignSp = CopyFrom.VibDesignSp,
                _VibSeedStep = CopyFrom.VibSeedStep,
                _VibDamPar = CopyFrom.VibDamPar,
                _VibCS = CopyFrom.VibCS,
                _VibES = CopyFrom.VibES,
                _VibSeedFilename = CopyFrom.VibSeedFilename,

                _AirScatter = CopyFrom.AirScatter,
                _AirSimulations = CopyFrom.AirSimulations,
                _AirCOV = CopyFrom.AirCOV,
                _AirScaleA = CopyFrom.AirScaleA,
                _AirScaleB = CopyFrom.AirScaleB,
                _AirPWave = CopyFrom.AirPWave,
                _AirSeedStep = CopyFrom.AirSeedStep,

                _VibrationAlertLimit = CopyFrom.VibrationAlertLimit,
                _VibrationLimit = CopyFrom.VibrationLimit,
                _AirblastAlertLimit = CopyFrom.AirblastAlertLimit,
                _AirblastLimit = CopyFrom.AirblastLimit
            };
        }

        /// <summary>
        /// Copies every field from another AvmModellingLocation and serves Clone. Any other
        /// argument, including null, throws ArgumentException before a field changes.
        /// </summary>
        public void AssignData(object anObj, AssignDataType assignType)
        {
            AvmModellingLocation location = anObj as AvmModellingLocation;
            if (location == null) {
                throw new ArgumentException("AssignData anObj is not a AvmModellingLocation");
            }

            _DomainId = location._DomainId;
            _PoiId = location._PoiId;
            _Name = location._Name;
            // The copy constructor gives the clone its own vector, so moving one location's
            // coordinates does not move the other's.
            _Coordinates = new T3DVector(location._Coordinates);
            _IsDeleted = location._IsDeleted;
            _CanPerformVib = location._CanPerformVib;
            _CanPerformAB = location._CanPerformAB;

            _CanPerformVib = location.CanPerformVib;
            _CanPerformAB = location.CanPerformAB;

            // From here on, values come through the public properties, which return their backing
            // fields unchanged, so the result equals a direct field copy.
            _ConfiguredForVib = location.ConfiguredForVib;
            _ConfiguredForAB = location.ConfiguredForAB;

            _VibScatter = location.VibScatter;
            _VibScreening = location.VibScreening;
            _VibFluctuations = location.VibFluctuations;

            _NumSimulations = location.NumSimulations;
            _VibScaleA = location.VibScaleA;
            _VibScaleB = location.VibScaleB;
            _VibPWave = location.VibPWave;
            _VibCOV = location.VibCOV;
            _VibDesignSp = location.VibDesignSp;
            _VibSeedStep = location.VibSeedStep;
            _VibDamPar = location.VibDamPar;
            _VibCS = location.VibCS;
            _VibES = location.VibES;
            _VibSeedFilename = location.VibSeedFilename;

            _AirScatter = location.AirScatter;
            _AirSimulations = location.AirSimulations;
            _AirCOV = location.AirCOV;
            _AirScaleA = location.AirScaleA;
            _AirScaleB = location.AirScaleB;
            _AirPWave = location.AirPWave;
            _AirSeedStep = location.AirSeedStep;

            _VibrationAlertLimit = location.VibrationAlertLimit;
            _VibrationLimit = location.VibrationLimit;
            _AirblastAlertLimit = location.AirblastAlertLimit;
            _AirblastLimit = location.AirblastLimit;
        }

        /// <summary>
        /// Builds an empty instance and fills it through AssignData, returning it as object to fit
        /// ICloneable.
        /// </summary>
        public object Clone()
        {
            AvmModellingLocation anClone = new AvmModellingLocation();

            anClone.AssignData(this, AssignDataType.Clone);
            return anClone;
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // The reader must be an XmlExtendedReader, since the as-cast yields null for any
            // other. Each element name matches the one WriteXml uses, so renaming one side alone
            // breaks round-tripping.
            XmlExtendedReader anXmlReader = reader as XmlExtendedReader;

            // DomainId and PoiId reuse the element names "Id" and "SiteId", the same names
            // AvmDomain uses for its own Id and SiteId.
            _DomainId = anXmlReader.ReadNullableGuid("Id");
            _PoiId = anXmlReader.ReadNullableGuid("SiteId");
            // Name and IsDeleted pass their current values as the fallback argument, and the
            // nullable reads that follow pass none.
            _Name = anXmlReader.ReadString("Name", _Name);
            // ReadObjectValue returns object, so a stored value of another type throws
            // InvalidCastException on this cast.
            _Coordinates = (T3DVector)anXmlReader.ReadObjectValue("Coordinates");
            _IsDeleted = anXmlReader.ReadBool("IsDeleted", _IsDeleted);
            _CanPerformVib = anXmlReader.ReadNullableBool("CanPerformVib");
            _CanPerformAB = anXmlReader.ReadNullableBool("CanPerformAB");

            _ConfiguredForVib = anXmlReader.ReadNullableBool("ConfiguredForVib");
            _ConfiguredForAB = anXmlReader.ReadNullableBool("ConfiguredForAB");

            _VibScatter = anXmlReader.ReadNullableBool("VibScatter");
            _VibScreening = anXmlReader.ReadNullableBool("VibScreening");
            _VibFluctuations = anXmlReader.ReadNullableBool("VibFluctuations");

            _NumSimulations = anXmlReader.ReadNullableInt("NumSimulations");
            _VibScaleA = anXmlReader.ReadNullableDouble("VibScaleA");
            _VibScaleB = anXmlReader.ReadNullableDouble("VibScaleB");
            _VibPWave = anXmlReader.ReadNullableDouble("VibPWave");
            _VibCOV = anXmlReader.ReadNullableDouble("VibCOV");
            _VibDesignSp = anXmlReader.ReadNullableDouble("VibDesignSp");
            _VibSeedStep = anXmlReader.ReadNullableDouble("VibSeedStep");
            _VibDamPar = anXmlReader.ReadNullableDouble("VibDamPar");
            _VibCS = anXmlReader.ReadNullableDouble("VibCS");
            _VibES = anXmlReader.ReadNullableDouble("VibES");
            // VibSeedFilename is read with ReadString but, unlike Name above, passes no fallback
            // argument.
            _VibSeedFilename = anXmlReader.ReadString("VibSeedFilename");

            _AirScatter = anXmlReader.ReadNullableBool("AirScatter");
            _AirSimulations = anXmlReader.ReadNullableInt("AirSimulations");
            _AirCOV = anXmlReader.ReadNullableDouble("AirCOV");
            _AirScaleA = anXmlReader.ReadNullableDouble("AirScaleA");
            _AirScaleB = anXmlReader.ReadNullableDouble("AirScaleB");
            _AirPWave = anXmlReader.ReadNullableDouble("AirPWave");
            _AirSeedStep = anXmlReader.ReadNullableDouble("AirSeedStep");

            _VibrationAlertLimit = anXmlReader.ReadNullableDouble("VibrationAlertLimit");
            _VibrationLimit = anXmlReader.ReadNullableDouble("VibrationLimit");
            _AirblastAlertLimit = anXmlReader.ReadNullableDouble("AirblastAlertLimit");
            _AirblastLimit = anXmlReader.ReadNullableDouble("AirblastLimit");
        }

        public void WriteXml(XmlWriter writer)
        {
            // The writer must be an XmlExtendedWriter, since the as-cast yields null for any other
            // XmlWriter. Fields are written under the same names ReadXml reads, in the same order.
            XmlExtendedWriter anXmlWriter = writer as XmlExtendedWriter;

            anXmlWriter.WriteValue("Id", _DomainId);
            anXmlWriter.WriteValue("SiteId", _PoiId);
            anXmlWriter.WriteValue("Name", _Name);
            anXmlWriter.WriteValue("Coordinates", _Coordinates);
            anXmlWriter.WriteValue("IsDeleted", _IsDeleted);
            anXmlWriter.WriteValue("CanPerformVib", _CanPerformVib);
            anXmlWriter.WriteValue("CanPerformAB", _CanPerformAB);

            anXmlWriter.WriteValue("ConfiguredForVib", _ConfiguredForVib);
            anXmlWriter.WriteValue("ConfiguredForAB", _ConfiguredForAB);


            anXmlWriter.WriteValue("VibScatter", _VibScatter);
            anXmlWriter.WriteValue("VibScreening", _VibScreening);
            anXmlWriter.WriteValue("VibFluctuations", _VibFluctuations);

            anXmlWriter.WriteValue("NumSimulations", _NumSimulations);
            anXmlWriter.WriteValue("VibScaleA", _VibScaleA);
            anXmlWriter.WriteValue("VibScaleB", _VibScaleB);
            anXmlWriter.WriteValue("VibPWave", _VibPWave);
            anXmlWriter.WriteValue("VibCOV", _VibCOV);
            anXmlWriter.WriteValue("VibDesignSp", _VibDesignSp);
            anXmlWriter.WriteValue("VibSeedStep", _VibSeedStep);
            anXmlWriter.WriteValue("VibDamPar", _VibDamPar);
            anXmlWriter.WriteValue("VibCS", _VibCS);
            anXmlWriter.WriteValue("VibES", _VibES);
            anXmlWriter.WriteValue("VibSeedFilename", _VibSeedFilename);

            anXmlWriter.WriteValue("AirScatter", _AirScatter);
            anXmlWriter.WriteValue("AirSimulations", _AirSimulations);
            anXmlWriter.WriteValue("AirCOV", _AirCOV);
            anXmlWriter.WriteValue("AirScaleA", _AirScaleA);
            anXmlWriter.WriteValue("AirScaleB", _AirScaleB);
            anXmlWriter.WriteValue("AirPWave", _AirPWave);
            anXmlWriter.WriteValue("AirSeedStep", _AirSeedStep);

            // The limits are written last, matching the final four reads in ReadXml.
            anXmlWriter.WriteValue("VibrationAlertLimit", _VibrationAlertLimit);
            anXmlWriter.WriteValue("VibrationLimit", _VibrationLimit);
            anXmlWriter.WriteValue("AirblastAlertLimit", _AirblastAlertLimit);
            anXmlWriter.WriteValue("AirblastLimit", _AirblastLimit);
        }
    }
}
