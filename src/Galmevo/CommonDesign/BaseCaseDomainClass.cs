using System;
using System.Collections.Generic;
using System.Collections;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using QuateLio;
using Galmevo.CommonDesign.Initiation;
using Galmevo.RMLibrary;
using Galmevo.CommonDesign.Interfaces;
using Galmevo.RMLibrary.Classes;
using Galmevo.EVLibrary;
using Calnoza.Utils.IO;
using System.Linq;
using Calnoza.Utils;

namespace Galmevo.CommonDesign
{
    /// <summary>
    /// Contains parameters for a hole in a particular case
    /// One domain class exists for each row in the design
    /// The Case then has an array of Domain classes to define rows
    /// </summary>
    /// 
    [XSerializableAttribute()]
    public class BaseCaseDomainClass: ILoadingRulesHoleData, IInitiationRulesHoleData, IXmlSerializable, ICloneable
    {
        protected Guid _HoleGuid;

        /// <summary>
        /// Used only as the starting value of _Diameter, in the same units as a hole's diameter.
        /// </summary>
        private static double DEFAULT_DRILL_DIAMETER = 100;

        /// <summary>
        /// This is the only one that can't be default zero
        /// </summary>
        protected string _Name = "";
        protected double _Burden = 5.0;
        protected double _Spacing = 5.0;
        protected bool _Staggered = true;
        protected double _FaceHeight = 20.0;
        /// <summary>
        /// pi/18 radians, which is 10 degrees.
        /// </summary>
        protected double _Angle = Math.PI / 18.0;
        protected double _Subdrill = 0;
        protected double _Diameter = DEFAULT_DRILL_DIAMETER;
        protected HoleLoading _Loading = new HoleLoading();
        private int _MaterialType;
        /// <summary>
        /// With a 10 m bench this is about 0.067 per metre.
        /// </summary>
        protected double _StdDevDrillAccuracy = 0.67; // Currently equal to 1m in 10m.


        /// <summary>
        /// Constructor
        /// </summary>
        public BaseCaseDomainClass()
            : base()
        {
        }

        /// <summary>
        /// _Loading keeps the hole's own loading object instead of a copy, so changing one changes
        /// the other. Staggered is always false here.
        /// </summary>
        public static BaseCaseDomainClass FromHole(BaseHole hole, double burden, double spacing)
        {
            var retVal = new BaseCaseDomainClass()
            {
                _Angle = hole.Angle,
                _Diameter = hole.Diameter,
                _Burden = burden,
                _FaceHeight = hole.Length,
                _HoleGuid = hole.Guid,
                _Loading = hole.Loading,
                _Name = hole.HoleID,
                _Spacing = spacing,
                _Staggered = false,
                _MaterialType = hole.MaterialType
            };
            return retVal;
        }

        /// <summary>
        /// The loading
        /// </summary>
        public HoleLoading Loading
        {
            get
            {
                return _Loading;
            }
        }

        /// <summary>
        /// Link to a design hole
        /// </summary>
        public Guid HoleGuid
        {
            get
            {
                return _HoleGuid;
            }
            set
            {
                _HoleGuid = value;
            }
        }

        /// <summary>
        /// Rule name
        /// </summary>
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
            }
        }

        /// <summary>
        /// Num Rows, this is a single row
        /// </summary>
        public int NumRows
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Diameter of hole
        /// </summary>
        public double Diameter
        {
            get 
            { 
                return _Diameter; 
            }
            set 
            { 
                _Diameter = value; 
            }
        }

        /// <summary>
        /// Spacing of row, distance to nearest hole
        /// </summary>
        public double Burden
        {
            get 
            { 
                return _Burden; 
            }
            set 
            { 
                _Burden = value; 
            }
        }

        /// <summary>
        /// Spacing of hole, distance to next hole in row
        /// </summary>
        public double Spacing
        {
            get
            {
                return _Spacing;
            }
            set
            {
                _Spacing = value;
            }
        }

        /// <summary>
        /// Hole pattern flag
        /// </summary>
        public bool Staggered
        {
            get
            {
                return _Staggered;
            }
            set
            {
                _Staggered = value;
            }
        }

        /// <summary>
        /// Fixed bench width
        /// </summary>
        public double BenchWidth
        {
            get
            {
                return 30.0;
            }
        }
            
        /// <summary>
        /// Height in rock of pattern or blast depth
        /// </summary>
        public double FaceHeight
        {
            get 
            { 
                return _FaceHeight; 
            }
            set 
            { 
                _FaceHeight = value; 
            }
        }

        /// <summary>
        /// Angle of pattern or blast
        /// </summary>
        public double FaceAngle
        {
            get 
            { 
                return _Angle; 
            }
        }

        /// <summary>
        /// OhZero
        /// </summary>
        public double FloorAngle
        {
            get 
            { 
                return 0; 
            }
        }
        /// <summary>
        /// Unblasted base, and zeroForEver
        /// </summary>
        public double UnblastedBase
        {
            get 
            { 
                return 0; 
            }
        }
 
        /// <summary>
        /// Angle of hole
        /// </summary>
        public double Angle
        {
            get 
            { 
                return _Angle; 
            }
            set 
            { 
                _Angle = value; 
            }
        }

        /// <summary>
        /// Amount of drill past the pattern face
        /// </summary>
        public double Subdrill
        {
            get 
            { 
                return _Subdrill; 
            }
            set 
            { 
                _Subdrill = value; 
            }
        }

        #region Drill Accuracy
        /// <summary>
        /// Standard deviation representing the accuracy of drilling a blast pattern
        /// </summary>
        public double StdDevDrillAccuracy
        {
            get
            {
                return _StdDevDrillAccuracy;
            }
            set
            {
                _StdDevDrillAccuracy = value;
            }
        }

        #endregion

        /// <summary>
        /// Stemming length
        /// </summary>
        public double Stemming
        {
            get
            {
                if (_Loading == null || _Loading.IsEmpty)
                    return 0;
                else
                {
                    // Only the first deck counts as stemming. If the top deck is not stemming the
                    // result is 0, even when lower decks are.
                    if (_Loading.Decks[0].Explosive != null && _Loading.Decks[0].Explosive.Stemming)
                        return _Loading.Decks[0].Length;
                    else
                        return 0;
                }
            }
        }

        /// <summary>
        /// Density of explosive
        /// </summary>
        public double ExplosiveDensity
        {
            get
            {
                if (_Loading == null || _Loading.IsEmpty)
                    return 0;
                else
                {
                    // Searches from the last deck upward and stops at the first one with an
                    // explosive that is not stemming, so only the bottom charge's density is
                    // reported.
                    for (int i = _Loading.NumDecks - 1; i >= 0; i--)
                        if (_Loading.Decks[i].Explosive != null && !_Loading.Decks[i].Explosive.Stemming)
                            return _Loading.Decks[i].Explosive.Density;
                    return 0;
                }
            }
        }

        /// <summary>
        /// RS
        /// </summary>
        public double RelativeWeightStrength
        {
            get
            {
                if (_Loading == null || _Loading.IsEmpty)
                    return 0;
                else
                {
                    // Energy as a percentage of ANFO, so a product with 1.2 times ANFO's energy
                    // per kilogram gives 120.
                    for (int i = _Loading.NumDecks - 1; i >= 0; i--)
                        if (_Loading.Decks[i].Explosive != null && !_Loading.Decks[i].Explosive.Stemming)
                            return _Loading.Decks[i].Explosive.EffEnergy / BaseResource.ANFO_MJperKG * 100.0;
                    return 0;
                }
            }
        }

        /// <summary>
        /// Column Charge Length
        /// </summary>
        public double ColumnChargeLength
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns length to drill
        /// </summary>
        public double Length
        {
            get
            {
                // Drill length is face height plus subdrill. With the defaults that is 20 + 0 =
                // 20.
                return _FaceHeight + _Subdrill;
            }
        }

        public double? DesignLength
        {
            get
            {
                return _FaceHeight + _Subdrill;
            }
        }

        /// <summary>
        /// Area of hole in rock
        /// </summary>
        public double HoleArea
        {
            get
            {
                return 0;
            }
        }


        /// <summary>
        /// Grade
        /// </summary>
        public double Grade
        {
            get
            {
                return 0;
            }
        }
        /// <summary>
        /// Water - zero
        /// </summary>
        public double? AmtWater
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// A wet hole
        /// </summary>
        public bool IsWet
        {
            get 
            { 
                // AmtWater is always 0, so this is always false.
                return AmtWater > 0;
            }
        }

        /// <summary>
        /// Wetted sides
        /// </summary>
        public double? WetSides
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Backfill
        /// </summary>
        public double Backfill
        {
            get
            {
                return 0;
            }
        }
        /// <summary>
        /// Row number
        /// </summary>
        public int RowNum
        {
            get
            {
                return 0;
            }
        }

        public int RevRowNum
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Hole Type
        /// </summary>
        public int HoleType
        {
            get
            {
                return 1;
            }
        }
        /// <summary>
        /// Rock/Coal
        /// </summary>
        public virtual int MaterialType
        {
            get
            {
                return _MaterialType;
            }
        }
        /// <summary>
        /// Hole ID
        /// </summary>
        public string HoleID
        {
            get
            {
                return "A1";
            }
        }
        /// <summary>
        /// Temperature
        /// </summary>
        public double? Temperature
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Specific Energy
        /// </summary>
        public double? SpecificEnergy
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Profile File
        /// </summary>
        public bool ProfileAvailable
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Returns the explosives of the decks of the loading
        /// </summary>
        /// <returns></returns>
        public IEnumerable<ExplResource> Explosives()
        {
            // Decks without an explosive are skipped, so this can yield fewer items than there are
            // decks.
            foreach (var deck in _Loading.Decks)
            {
                var res = deck.Explosive;
                if (res != null)
                    yield return res;
            }
        }

        /// <summary>
        /// Add information
        /// </summary>
        /// <param name="info"></param>
        public void AddInformation(List<string> info)
        {
            info.Add("Domain-->");
            info.Add("Burden=" + UnitsMgr.DisplayStr(_Burden, UnitType.Length, "f1"));
            info.Add("Spacing=" + UnitsMgr.DisplayStr(_Spacing, UnitType.Length, "f1"));
            info.Add("Diameter=" + UnitsMgr.DisplayStr(_Diameter, UnitType.Diameter, "f0"));
            info.Add("Staggered=" + _Staggered.ToString());
            _Loading.AddInformation(info);
        }
        
        /// <summary>
        /// Called when a rule has been applied; nothing to do here
        /// </summary>
        public void RuleApplied() { }

        /// <summary>
        /// Wrap to pass down the hole loading
        /// </summary>
        /// <param name="substitutionMgr"></param>
        public virtual void ApplyProductSubstitutions(RMProductSubstitutions substitutionMgr)
        {
            _Loading.ApplyProductSubstitutions(substitutionMgr);
        }

        /// <summary>
        /// Wrap to pass down the hole loading
        /// </summary>
        /// <param name="substitutionMgr"></param>
        public virtual void FindProductSubstitutions(RMProductSubstitutions substitutionMgr)
        {
            _Loading.FindProductSubstitutions(substitutionMgr);
        }
        #region IXmlSerializable Members

        /// <summary>
        /// Return the xml schema for our object.
        /// </summary>
        /// <returns></returns>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Read our object from xml.
        /// </summary>
        /// <param name="reader"></param>
        public void ReadXml(XmlReader reader)
        {
            XmlExtendedReader er = reader as XmlExtendedReader;

            // Every value except Loading and HoleGuid falls back to its current value when missing
            // from the file. Name and material type are not read, so a loaded object keeps their
            // defaults.
            _HoleGuid = er.ReadGuid("HoleGuid");
            _Burden = er.ReadDouble("Burden", _Burden);
            _Spacing = er.ReadDouble("Spacing", _Spacing);
            _Staggered = er.ReadBool("Staggered", _Staggered);
            _FaceHeight = er.ReadDouble("FaceHeight", _FaceHeight);
            _Angle = er.ReadDouble("Angle", _Angle);
            _Subdrill = er.ReadDouble("Subdrill", _Subdrill);
            // A missing loading becomes an empty one, so the loading getters never see null here.
            _Loading = (HoleLoading)er.ReadObjectValue("Loading");
            if (_Loading == null) _Loading = new HoleLoading();
            _Diameter = er.ReadDouble("Diameter", _Diameter);
            _StdDevDrillAccuracy = er.ReadDouble("StdDevDrillAccuracy", _StdDevDrillAccuracy);
        }

        /// <summary>
        /// Write our object as xml.
        /// </summary>
        /// <param name="writer"></param>
        public void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter ew = writer as XmlExtendedWriter;

            ew.WriteValue("HoleGuid", _HoleGuid);
            ew.WriteValue("Burden", _Burden);
            ew.WriteValue("Spacing", _Spacing);
            ew.WriteValue("Staggered", _Staggered);
            ew.WriteValue("FaceHeight", _FaceHeight);
            ew.WriteValue("Angle", _Angle);
            ew.WriteValue("Subdrill", _Subdrill);
            // Name and material type are not written, so they do not survive a save and reload.
            ew.WriteValue("Loading", _Loading);
            ew.WriteValue("Diameter", _Diameter);
            ew.WriteValue("StdDevDrillAccuracy", _StdDevDrillAccuracy);
        }
        #endregion

        #region UndoDataObject
        // IUndoDataObject
        /// <summary>
        /// Cloning method.
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            BaseCaseDomainClass cl = new BaseCaseDomainClass();
            cl.AssignData(this, UndoManager.AssignDataType.Clone);
            return cl;
        }

        /// <summary>
        /// assign another hole's data (relevant minimal info)
        /// </summary>
        /// <param name="anObj"></param>
        public void AssignData(object anObj, UndoManager.AssignDataType assignType)
        {
            BaseCaseDomainClass aHole = anObj as BaseCaseDomainClass;
            if (aHole == null)
                throw new ArgumentException("BaseCaseDomainClass.AssignData() argument is not a BaseCaseDomainClass object");

            _HoleGuid = aHole._HoleGuid;
            _Burden = aHole._Burden;
            _Spacing = aHole._Spacing;
            _Staggered = aHole._Staggered;
            _FaceHeight = aHole._FaceHeight;
            _Angle = aHole._Angle;
            _Subdrill = aHole._Subdrill;
            _Diameter = aHole._Diameter;
            // The loading is cloned, so a copy does not share decks with the source, unlike
            // FromHole. Name and material type are not copied.
            _Loading = (HoleLoading) aHole._Loading.Clone();
            _StdDevDrillAccuracy = aHole._StdDevDrillAccuracy;
        }
        #endregion UndoDataObject

        #region IHoleParameters

        public double GetIntercept(int intercept)
        {
            return 0;
        }
        /// <summary>
        /// Not Relevant
        /// </summary>
        /// <returns>Always zero</returns>
        public int GetFirstInterceptBelowCollar()
        {
            return 0;
        }

        /// <summary>
        /// Not Relevant
        /// </summary>
        /// <param name="depth"></param>
        /// <returns></returns>
        public double HorizonArea(double depth)
        {
            return 0;
        }

        /// <summary>
        /// Get the data for reports
        /// </summary>
        /// <returns></returns>
        public HoleDesignData GetDesignData()
        {
            return new HoleDesignData();
        }

        /// <summary>
        /// Not Relevant
        /// </summary>
        /// <param name="depth"></param>
        /// <returns></returns>
        public double GetProfile(double depth)
        {
            return 0;
        }

        /// <summary>
        /// Not Relevant
        /// </summary>
        /// <param name="max"></param>
        /// <param name="min"></param>
        /// <param name="average"></param>
        public void GetProfileStats(out double max, out double min, out double average)
        {
            max = 0;
            min = 0;
            average = 0;
        }

        /// <summary>
        /// Max Profile Depth
        /// </summary>
        /// <returns></returns>
        public double MaxProfileDepth()
        {
            return Length;
        }

        /// <summary>
        /// Getter - see IDomainClass
        /// and hence ILoadingRulesHoleData
        /// </summary>
        public string LoadingRuleName
        {
            get
            {
                return "";
            }
        }
        
        /// <summary>
        /// SetNewManager - sets a new resource manager and also reconnects the
        /// gas deck to account for resource updates.
        /// </summary>
        public void SetNewManager(Galmevo.RMLibrary.RMSelectorMgr mgr)
        {
            _Loading.SetNewManager(mgr);
        }

        /// <summary>
        /// After Load - This is called after we have restored.
        /// We reconnect to the resource manager since explosives
        /// will be reset on open.
        /// </summary>
        public void AfterLoad()
        {
            // Resources are attached again after loading, and each deck's explosive that still
            // exists has its reference count raised. Decks whose resource ID is unknown are left
            // without a count.
            _Loading.SetNewManager(BlastContext.Context.Resources);
            foreach(HoleLoadingDeck deck in _Loading.Decks)
            {
                if (BlastContext.Context.Resources.CheckResource(deck.ExplosiveRID))
                {
                    BaseResource res = BlastContext.Context.Resources.GetResource(deck.ExplosiveRID);
                    res.AddRef();
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Swebrec domain class extends the base case
    /// adding a MaterialType
    /// </summary>
    public class SwebrecDomainClass:BaseCaseDomainClass
    {
        /// <summary>
        /// This public field hides the base class's private _MaterialType, and the override below
        /// returns this one.
        /// </summary>
        public int _MaterialType;

        /// <summary>
        /// Create a domain class from a hole
        /// </summary>
        /// <param name="hole"></param>
        /// <param name="burden"></param>
        /// <param name="spacing"></param>
        /// <param name="staggered"></param>
        /// <returns></returns>
        public static SwebrecDomainClass FromHole(BaseHole hole, double burden, double spacing, bool staggered)
        {
            var result = new SwebrecDomainClass()
            {
                _Angle = hole.Angle,
                _Diameter = hole.Diameter,
                _Burden = burden,
                _FaceHeight =  hole.DesignBenchHeight ?? 12.0,
                _HoleGuid =  hole.Guid,
                _Loading =  hole.Loading,
                _Name =  hole.HoleID,
                _Spacing =  spacing,
                _Staggered =  staggered,
                _MaterialType = hole.MaterialType
            };
            return result;
        }

        /// <summary>
        /// Overridden for adding an underlying MaterialType Field
        /// </summary>
        public override int MaterialType
        {
            get
            {
                return _MaterialType;
            }
        }
    }
}
