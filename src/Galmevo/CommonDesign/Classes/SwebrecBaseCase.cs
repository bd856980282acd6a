/*
 * Holds one blast base case (domain geometry, rock properties, calibration fragmentation pairs and
 * three Swebrec parameters) and derives those parameters from the domain and rock in
 * CalculateSwebrec. Persistence goes through IXmlSerializable. SaveToStream writes the resource
 * manager ahead of the case. LoadFromStream reads both, merges the resources into the caller's
 * manager, rebinds the domain to it, and copies the result into this instance through AssignData.
 * Clone and AssignData copy the domain, rock and fragmentation list so that the two cases share
 * none of them. Manager, after-load and product-substitution calls are forwarded to the domain.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Calnoza.Utils;
using Calnoza.Utils.IO;
using Galmevo.RMLibrary;
using System.Xml;
using System.IO;
using System.Xml.Serialization;
using System.Xml.Schema;
using MathNet.Numerics;
using QuateLio;
using Calnoza.WinForms;
using System.Runtime.InteropServices;
using Galmevo.RMLibrary.Classes;
using Galmevo.CommonDesign.Properties;

namespace Galmevo.CommonDesign.Classes
{
    [XSerializable]
    public class SwebrecBaseCase : IXmlSerializable, ICloneable, ISwebrecProvider
    {
        #region Public static fields 

        public static string FILE_EXTENSION = "bCase";

        public static string FILE_FILTER = "*.bCase";

        #endregion

        #region Private data

        private Guid _GlobalId;
        private string _Description = "";
        private BaseCaseDomainClass _Domain = new BaseCaseDomainClass();
        private RMRockClass _Rock = new RMRockClass();
        private int _RockQualityMethod = 0;
        /// <summary>
        /// Calibration pairs. AssignData deep-clones this list, AssignFromOther builds a new list
        /// from the provider's items, and ReadXml passes the existing list instance to ReadList.
        /// </summary>
        private List<FragmentationPair> _CalFragmentationData = new List<FragmentationPair>();

        #endregion

        #region Constructors and the like

        public SwebrecBaseCase()
        {
            // ReadXml, AssignData and LoadFromFile can later replace this id with one taken from
            // another case or a file.
            _GlobalId = Guid.NewGuid();
        }

        /// <summary>
        /// AssignData copies everything, including the source GlobalId, so the id is then replaced
        /// to make the copy distinct; Clone, by contrast, keeps the source id.
        /// </summary>
        public SwebrecBaseCase(SwebrecBaseCase from)
        {
            AssignData(from);
            _GlobalId = Guid.NewGuid();
        }

        /// <summary>
        /// LoadFromFile merges the file's resources into mgr and copies the file's data, GlobalId
        /// included, over the freshly made case.
        /// </summary>
        public static SwebrecBaseCase FromFile(string filename, RMSelectorMgr mgr)
        {
            var baseCase = new SwebrecBaseCase();
            baseCase.LoadFromFile(filename, mgr);
            return baseCase;
        }

        #endregion

        #region Public properties 

        public Guid GlobalId {
            get {
                return this._GlobalId;
            }
        }

        public string Description {
            get {
                return this._Description;
            }
            set {
                this._Description = value;
            }
        }

        public BaseCaseDomainClass Domain {
            get {
                return this._Domain;
            }
        }

        public RMRockClass Rock {
            get {
                return this._Rock;
            }
            set {
                this._Rock = value;
            }
        }

        public int RockQualityMethod {
            get {
                return this._RockQualityMethod;
            }
            set {
                this._RockQualityMethod = value;
            }
        }

        public List<FragmentationPair> CalFragmentationData {
            get {
                return _CalFragmentationData;
            }
            set {
                _CalFragmentationData = value;
            }
        }

        #endregion

        #region Swebrec fields and properties

        /// <summary>
        /// ReadXml falls back to these same values when an element is absent, and CalculateSwebrec
        /// overwrites all three.
        /// </summary>
        private double _SwebrecUndulation = 5.4;
        private double _SwebrecX50 = 102.6;
        private double _SwebrecXMax = 1990;

        public double SwebrecUndulation {
            get {
                return _SwebrecUndulation;
            }
            set {
                _SwebrecUndulation = value;
            }
        }

        public double SwebrecX50 {
            get {
                return _SwebrecX50;
            }
            set {
                _SwebrecX50 = value;
            }
        }

        public double SwebrecXMax {
            get {
                return _SwebrecXMax;
            }
            set {
                _SwebrecXMax = value;
            }
        }

        #endregion

        public override string ToString()
        {
            return _Description;
        }

        public List<string> GetInformation()
        {
            List<string> info = new List<string>();
            AddInformation(info);
            return info;
        }

        public void AddInformation(List<string> info)
        {
            info.Add("Base case-->");
            info.Add("Description=[" + _Description + "]");
            if (_Rock != null) {
                _Rock.AddInformation(info);
            }
            _Domain.AddInformation(info);
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // The reader must be an XmlExtendedReader; any other XmlReader leaves r null and the
            // first read throws NullReferenceException.
            XmlExtendedReader r = reader as XmlExtendedReader;
            _GlobalId = r.ReadGuid("GlobalId");
            _Description = r.ReadString("Description", _Description);
            _Domain = (BaseCaseDomainClass)r.ReadObjectValue("Domain");
            _Rock = (RMRockClass)r.ReadObjectValue("Rock");
            _RockQualityMethod = r.ReadInt("RockQualityMethod", _RockQualityMethod);
            r.ReadList("CalFragmentationData", _CalFragmentationData);
            _SwebrecUndulation = r.ReadDouble("SwebrecUndulation", 5.4);
            _SwebrecX50 = r.ReadDouble("SwebrecX50", 102.6);
            _SwebrecXMax = r.ReadDouble("SwebrecXMax", 1990);
            //v5 variables
            var uniIndex = r.ReadDouble("UniformityIndex", 0); // Deprecated simulation value
            var charSize = r.ReadDouble("CharacteristicSize", 0); // Deprecated simulation value
            // A file without a Rock gets a default rock, because CalculateSwebrec and the
            // rock-code properties dereference _Rock without checking; an empty GlobalId is
            // likewise replaced.
            if (_Rock == null) {
                _Rock = new RMRockClass();
            }
            if (_GlobalId == Guid.Empty) {
                _GlobalId = Guid.NewGuid();
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            // Same requirement as ReadXml: writer must be an XmlExtendedWriter.
            XmlExtendedWriter w = writer as XmlExtendedWriter;
            w.WriteValue("GlobalId", _GlobalId);
            w.WriteValue("Description", _Description);
            w.WriteValue("Domain", _Domain);
            w.WriteValue("Rock", _Rock);
            w.WriteValue("RockQualityMethod", _RockQualityMethod);
            w.WriteList("CalFragmentationData", _CalFragmentationData);
            w.WriteValue("SwebrecUndulation", _SwebrecUndulation);
            w.WriteValue("SwebrecX50", _SwebrecX50);
            w.WriteValue("SwebrecXMax", _SwebrecXMax);
            //v5 variables
            w.WriteValue("UniformityIndex", 0); // Deprecated simulation value
            w.WriteValue("CharacteristicSize", 0); // Deprecated simulation value
        }

        public object Clone()
        {
            // The clone keeps this case's GlobalId, since AssignData copies it.
            var o = new SwebrecBaseCase();
            o.AssignData(this);
            return o;
        }

        public void AssignData(object anObj)
        {
            AssignData(anObj, UndoManager.AssignDataType.Clone);
        }

        public void AssignData(object anObj, UndoManager.AssignDataType assignType)
        {
            // Anything other than a SwebrecBaseCase, including null, throws ArgumentException.
            var baseCase = anObj as SwebrecBaseCase;
            if (baseCase == null) {
                throw new ArgumentException("SwebrecRock.AssignData() argument is not a SwebrecRock object");
            }

            _GlobalId = baseCase._GlobalId;
            _Description = baseCase._Description;
            // Domain and rock are cloned and the list is deep-cloned, so later edits to either
            // case do not reach the other; a null rock stays null.
            _Domain = (BaseCaseDomainClass)baseCase._Domain.Clone();
            _Rock = (RMRockClass)(baseCase._Rock == null ? null : baseCase._Rock.Clone());
            _RockQualityMethod = baseCase._RockQualityMethod;
            _CalFragmentationData = CalnozaUtils.DeepCloneList(baseCase._CalFragmentationData);
            _SwebrecUndulation = baseCase._SwebrecUndulation;
            _SwebrecX50 = baseCase._SwebrecX50;
            _SwebrecXMax = baseCase._SwebrecXMax;
        }

        #region Saving and Loading

        public void SaveToFolder(string folder, RMSelectorMgr mgr)
        {
            SaveToFile(GetFileName(folder, this), mgr);
        }

        public static string GetFileName(string folder, SwebrecBaseCase baseCase)
        {
            // The "B" format wraps the hyphenated GUID in braces, so the file name is the braced
            // id followed by .xml.
            return Path.Combine(folder, baseCase.GlobalId.ToString("B") + ".xml");
        }

        public void SaveToFile(string fileName, RMSelectorMgr mgr)
        {
            try {
                // FileMode.Create overwrites any existing file of that name.
                using (var s = new FileStream(fileName, FileMode.Create)) {
                    SaveToStream(s, mgr);
                    s.Close();
                }
            } catch (Exception e) {
                IOExceptionCheck.CheckWritingException(e, fileName);
            }
        }


        public void SaveToStream(Stream s, RMSelectorMgr mgr)
        {
            // Resources are written first; LoadFromStream reads the same two values, in the same
            // order, under the same root name.
            var writer = new XmlExtendedWriter(s, Encoding.UTF8);
            writer.XmlRootName = "SwebrecBaseCase";
            writer.Description = "Swebrec base case";
            writer.BeginDoc();
            writer.WriteValue("Resources", mgr);
            writer.WriteValue("SwebrecBaseCase", this);
            writer.EndDoc();
            writer.Flush();
        }

        public void LoadFromStream(Stream s, RMSelectorMgr mgr)
        {
            var reader = new XmlExtendedReader(s);
            reader.AddDefaultClasses(GetType().Assembly);
            reader.AddDefaultClasses(typeof(RMResourceMgr).Assembly);
            reader.XmlRootName = "SwebrecBaseCase";
            reader.BeginDoc();
            // The file's resources go into a separate manager so that they are merged into mgr
            // rather than replacing it.
            var newMgr = (RMSelectorMgr)reader.ReadObjectValue("Resources");
            var baseCase = (SwebrecBaseCase)reader.ReadObjectValue("SwebrecBaseCase");
            reader.EndDoc();
            // Have to pack resources after read because the packed flag is set to false on read
            newMgr.Pack();
            mgr.MergeSelectorsAndResources(newMgr);
            // The temporary case's domain is rebound to the caller's manager before AssignData
            // copies it, so this instance ends up tied to mgr and not to newMgr.
            baseCase.SetNewManager(mgr);
            // Now assign the actual baseCase data to this
            AssignData(baseCase);
        }

        public void LoadFromFile(string fileName, RMSelectorMgr mgr)
        {
            try {
                // FileShare.Read lets other readers open the file while it is being loaded.
                using (var s = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read)) {
                    LoadFromStream(s, mgr);
                    s.Close();
                }
            } catch (Exception e) {
                IOExceptionCheck.CheckReadingException(e, fileName);
            }
            return;
        }

        #endregion

        public void AssignFromOther(ISwebrecProvider provider)
        {
            RockQualityMethod = provider.RockQualityMethod;
            SwebrecUndulation = provider.SwebrecUndulation;
            SwebrecX50 = provider.SwebrecX50;
            SwebrecXMax = provider.SwebrecXMax;
            // A new list is built from the provider's items, but unlike AssignData the items
            // themselves are not cloned.
            CalFragmentationData = new List<FragmentationPair>(provider.CalFragmentationData);
        }


        public void CalculateSwebrec()
        {
            AppUtils.LogDebug(StrResources.stSwebrecCalculating);
            // Spacing divided by burden; a zero burden gives 0 instead of dividing.
            double sf = _Domain.Burden == 0.0 ? 0.0 : _Domain.Spacing / _Domain.Burden;
            AppUtils.LogDebug($"Spacing factor = {sf:f2}");
            double chargeLength = HoleLength - _Domain.Stemming;
            AppUtils.LogDebug("Charge length = " + UnitsMgr.DisplayStrWithUnits(chargeLength, UnitType.Length, "f2"));
            // Uses the same charged length as HoleLength minus Stemming, times the cross-section
            // π·d²/4 scaled by 1/1000, times the explosive density. Math.Cos expects Angle in
            // radians.
            double chargeMass = Math.PI * _Domain.Diameter * _Domain.Diameter / 4000 * (_Domain.FaceHeight / Math.Cos(_Domain.Angle) + _Domain.Subdrill - _Domain.Stemming) * _Domain.ExplosiveDensity;
            AppUtils.LogDebug("Charge mass = " + UnitsMgr.DisplayStrWithUnits(chargeMass, UnitType.DeckWeight, "f0"));
            // Face height × burden × spacing, with no density term; if that is zero, the powder
            // factor is 0.
            double rockMassPerHole = _Domain.FaceHeight * _Domain.Burden * _Domain.Spacing;
            double powderFactor = rockMassPerHole == 0.0 ? 0.0 : chargeMass / rockMassPerHole;
            AppUtils.LogDebug("Powder factor = " + UnitsMgr.DisplayStrWithUnits(powderFactor, UnitType.PF, "f2"));

            // Example: burden 4 and spacing 5 give √20 ≈ 4.47; with an in-situ block size of 2
            // this yields 200, which the log shows as cm. This must run before the joint bands
            // below and the undulation, because both read the new XMax.
            _SwebrecXMax = 100 * Math.Min(Math.Sqrt(_Domain.Burden * _Domain.Spacing), Rock.InSituBlockSize);

            // Bands: a JointSpacing up to 0.10 gives 10, up to 0.3 gives 20, below 0.95·XMax/100
            // gives 35, and anything else gives 50. Example: with XMax 200 the limit is 1.9, so a
            // spacing of 0.5 gives 35.
            double jointPlaneSpacing = Rock.JointSpacing <= .10 ? 10 :
                                       Rock.JointSpacing > .10 && Rock.JointSpacing <= .3 ? 20 :
                                       Rock.JointSpacing > .30 && Rock.JointSpacing < .95 * SwebrecXMax / 100 ? 35 : 50;

            AppUtils.LogDebug("Joint plane spacing = " + UnitsMgr.DisplayStrWithUnits(jointPlaneSpacing, UnitType.Length, "f2"));

            // Example: transparency code 1 (factor 1.5) with band 35 and angle code 1 (30) gives
            // 1.5·35 + 30 = 82.5.
            double jointFactor = JointConditionFactor * jointPlaneSpacing + JointPlaneAngle;
            AppUtils.LogDebug($"Joint factor = {jointFactor:f2}");
            // Example: a density of 2.6 gives 25·2.6 − 50 = 15.
            double rockDensityInfluence = 25 * Rock.RockDensity - 50;
            AppUtils.LogDebug($"Rock density influence = {rockDensityInfluence:f2}");
            // A Young's modulus below 50 gives E/3; otherwise compressive strength / 5 is used,
            // e.g. 150 gives 30.
            double hardnessFactor = Rock.YoungsModulus < 50 ? Rock.YoungsModulus / 3 : Rock.CompressiveStrength / 5;
            AppUtils.LogDebug($"Hardness factor = {hardnessFactor:f2}");
            // Rock mass type 1 uses the joint factor. Any other type goes through
            // RockMassDescription, which gives 10 for type 0 and 50 for type 2 and throws for any
            // other code.
            double rockMassFactor = Rock.RQRockMassType == 1 ?
                0.06 * (jointFactor + rockDensityInfluence + hardnessFactor) - Rock.CorrectionFactor :
                0.06 * (RockMassDescription + rockDensityInfluence + hardnessFactor) - Rock.CorrectionFactor;
            AppUtils.LogDebug($"Rock mass factor = {rockMassFactor:f2}");
            double chargePlusSuperChargeLength = chargeLength + _Domain.ColumnChargeLength;
            AppUtils.LogDebug($"Charge length above grade level = " + UnitsMgr.DisplayStrWithUnits(chargePlusSuperChargeLength, UnitType.Length, "f2"));
            // Staggered patterns raise the uniformity index by 10%.
            double drillPatternFactor = _Domain.Staggered ? 1.1 : 1.0;
            AppUtils.LogDebug($"Drill pattern factor = {drillPatternFactor:f1}");

            // The uniformity index combines burden over diameter, drill deviation over burden, the
            // spacing factor, the bottom-charge share of the charge and the charge height over the
            // face height, then scales by the pattern factor.
            double uIndex = (2.2 - (14 * _Domain.Burden / _Domain.Diameter)) *
                ((1 - _Domain.StdDevDrillAccuracy / _Domain.Burden) *
                Math.Sqrt((1 + sf) / 2) *
                Math.Pow(Math.Abs((chargeLength - _Domain.ColumnChargeLength) /
                chargePlusSuperChargeLength) + 0.1, 0.1) * (chargePlusSuperChargeLength / _Domain.FaceHeight)) * drillPatternFactor;
            AppUtils.LogDebug($"Uniformity index = {uIndex:f2}");
            // Example: an index of 2 gives Γ(1.5) ≈ 0.886 and k = √ln2 / 0.886 ≈ 0.94.
            double gamma = Gamma(1 + 1 / uIndex);
            AppUtils.LogDebug($"Gamma = {gamma:f2}");
            double k = Math.Pow(Math.Log(2.0), 1.0 / uIndex) / gamma;
            AppUtils.LogDebug("Shifting Factor = " + k.ToString("f2"));
            AppUtils.LogDebug($"Relative Weight Strength {_Domain.RelativeWeightStrength:F2}");
            AppUtils.LogDebug($"X max = {_SwebrecXMax:f2} cm");
            // At a relative weight strength of 115 the strength term is 1. The median size rises
            // with charge mass to the 1/6 power and falls with powder factor to the 0.8 power.
            _SwebrecX50 = k * rockMassFactor * Math.Pow(chargeMass, 1.0 / 6.0) *
                (Math.Pow(115 / _Domain.RelativeWeightStrength, 19.0 / 30.0) / Math.Pow(powderFactor, 0.8));
            AppUtils.LogDebug($"X 50 = {_SwebrecX50:f2} cm");
            // Needs both XMax and X50 from above. Example: XMax 200, X50 50 and an index of 2 give
            // 2·0.693·ln 4·2 ≈ 3.84.
            _SwebrecUndulation = 2 * Math.Log(2.0) * Math.Log(_SwebrecXMax / _SwebrecX50) * uIndex;
            AppUtils.LogDebug($"Undulation = {_SwebrecUndulation:f2}");
            AppUtils.LogDebug(StrResources.stDone);
        }

        /// <summary>
        /// Thin wrapper over the MathNet.Numerics gamma function.
        /// </summary>
        private double Gamma(double x)
        {
            return SpecialFunctions.Gamma(x);
        }

        /// <summary>
        /// Maps RQJointPlaneAngle: code 0 gives 40, code 1 gives 30, and any other code gives 20.
        /// </summary>
        private double JointPlaneAngle {
            get {
                if (_Rock.RQJointPlaneAngle == 0) {
                    return 40.0;
                } else if (_Rock.RQJointPlaneAngle == 1) {
                    return 30.0;
                }
                return 20.0;
            }
        }

        /// <summary>
        /// Maps RQJointPlaneTransparency: code 0 gives 1.0, code 1 gives 1.5, and any other code
        /// gives 2.0.
        /// </summary>
        private double JointConditionFactor {
            get {
                if (_Rock.RQJointPlaneTransparency == 0) {
                    return 1.0;
                } else if (_Rock.RQJointPlaneTransparency == 1) {
                    return 1.5;
                }
                return 2.0;
            }
        }

        /// <summary>
        /// Only reached when RQRockMassType is not 1: code 0 gives 10, code 2 gives 50, and any
        /// other code throws.
        /// </summary>
        private double RockMassDescription {
            get {
                if (_Rock.RQRockMassType == 0) {
                    return 10.0;
                } else if (_Rock.RQRockMassType == 2) {
                    return 50.0;
                }
                throw new Exception("This should not happen...");
            }
        }

        /// <summary>
        /// This function determines the hole length in meters.
        /// </summary>
        private double HoleLength {
            // Divides face height by the cosine of the angle to get the length along an inclined
            // hole; at angle 0 this is FaceHeight + Subdrill.
            get { return _Domain.FaceHeight / Math.Cos(_Domain.Angle) + _Domain.Subdrill; }
        }

        #region ISwebrecProvider

        // For now, just pipe the data down into the contained baseCase domain

        #region ISetNewManager Members

        public void SetNewManager(RMSelectorMgr mgr)
        {
            // The domain holds the manager-dependent data, so rebinding it is enough for the whole
            // case.
            _Domain.SetNewManager(mgr);
        }

        #endregion

        #region IAfterLoad Members

        public void AfterLoad()
        {
            _Domain.AfterLoad();
        }

        #endregion

        #region IHasProductCodes Members

        /// <summary>
        /// Virtual, so subclasses can extend it; the base version only delegates to the domain, as
        /// FindProductSubstitutions does.
        /// </summary>
        public virtual void ApplyProductSubstitutions(RMProductSubstitutions substitutionMgr)
        {
            _Domain.ApplyProductSubstitutions(substitutionMgr);
        }

        public virtual void FindProductSubstitutions(RMProductSubstitutions substitutionMgr)
        {
            _Domain.FindProductSubstitutions(substitutionMgr);
        }

        #endregion

        #endregion
    }
}
