/*
 * Holds an explosive product: plain settings, an optional Cosmos colour and three record lists. On
 * top of BaseResource it adds XML read and write, copying, ordering, ids and checks.
 * InterpolateCpexData turns the CPEX or IDEX rows into one record for a given rock modulus, charge
 * diameter and rock density. ReadXml and WriteXml use the same element names, and AssignData gives
 * the copy lists made by CalnozaUtils.DeepCloneList instead of the source's lists. GetRID and
 * GetGRID give the ids that IsAir compares with the fixed air ids.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Calnoza.Utils;
using Calnoza.Utils.IO;
using static QuateLio.UndoManager;

namespace Galmevo.RMLibrary
{
    /// <summary>
    /// Explosive product of type "EXPL": bulk and packaged explosives, primers, stemming, air and
    /// backfill. The built-in air, stemming and backfill products are known by fixed Cosmos ids.
    /// </summary>
    [XSerializable]
    public class ExplResource : BaseResource, IXmlSerializable
    {
        /// <summary>
        /// GRID_AIR is matched in IsAir against GetGRID(), and RID_AIR against GetRID().
        /// </summary>
        public static string GRID_AIR = @"39f9ab71-32f7-450f-93ab-cb21bb957890";
        public static string GRID_STEMMING = @"39f9ab71-32f7-450f-93ab-cb21bb957891";
        public static string GRID_BACKFILL = @"39f9ab71-32f7-450f-93ab-cb21bb957892";
        public static string RID_AIR = @"EXPL,\\AIR";

        private string _ICICode = "";
        private string _NewGroup = "";
        private string _PackName = "";
        private bool _WetProduct;
        private bool _Packaged;
        private bool _Primer;
        private bool _Stemming;
        private bool _Decoupled;
        private double _Density;
        private double _ActualDensity;
        private double _MinPrimeAbove;
        private double _MinPrimeBelow;
        private double _MinPrimDia;
        private double _MaxDepth;
        private double _MinDiameter;
        private double _EffEnergy;
        private double _PackDiam;
        private double _PackLen;
        private double _PackWght;
        private int _ItemsPerCase;
        private Color? _CosmosColor;
        private EBSFamily _EbsFamily = EBSFamily.None;
        /// <summary>
        /// Holds CPEX and IDEX rows together. The setters accept null, which the query methods and
        /// AssignData check for.
        /// </summary>
        private List<CpexDataRec> _CpexDataRecs = new List<CpexDataRec>();
        private List<CompressDataRec> _CompressData = new List<CompressDataRec>();
        private List<Data4D> _Data4D = new List<Data4D>();

        /// <summary>
        /// Fixes the resource type that Verify later checks for.
        /// </summary>
        public ExplResource()
        {
            _ResType = "EXPL";
        }

        public string ICICode { get { return _ICICode; } set { _ICICode = value; } }
        public string NewGroup { get { return _NewGroup; } set { _NewGroup = value; } }
        public string PackName { get { return _PackName; } set { _PackName = value; } }
        public bool WetProduct { get { return _WetProduct; } set { _WetProduct = value; } }
        public bool Packaged { get { return _Packaged; } set { _Packaged = value; } }
        public bool Primer { get { return _Primer; } set { _Primer = value; } }
        public bool Stemming { get { return _Stemming; } set { _Stemming = value; } }
        public bool Decoupled { get { return _Decoupled; } set { _Decoupled = value; } }
        /// <summary>Nominal density in g/cc.</summary>
        public double Density { get { return _Density; } set { _Density = value; } }
        /// <summary>Density as loaded, which may differ from the nominal density.</summary>
        public double ActualDensity { get { return _ActualDensity; } set { _ActualDensity = value; } }
        public double MinPrimeAbove { get { return _MinPrimeAbove; } set { _MinPrimeAbove = value; } }
        public double MinPrimeBelow { get { return _MinPrimeBelow; } set { _MinPrimeBelow = value; } }
        public double MinPrimDia { get { return _MinPrimDia; } set { _MinPrimDia = value; } }
        public double MaxDepth { get { return _MaxDepth; } set { _MaxDepth = value; } }
        public double MinDiameter { get { return _MinDiameter; } set { _MinDiameter = value; } }
        public double EffEnergy { get { return _EffEnergy; } set { _EffEnergy = value; } }
        public double PackDiam { get { return _PackDiam; } set { _PackDiam = value; } }
        public double PackLen { get { return _PackLen; } set { _PackLen = value; } }
        public double PackWght { get { return _PackWght; } set { _PackWght = value; } }
        public int ItemsPerCase { get { return _ItemsPerCase; } set { _ItemsPerCase = value; } }
        public Color? CosmosColor { get { return _CosmosColor; } set { _CosmosColor = value; } }
        public EBSFamily EbsFamily { get { return _EbsFamily; } set { _EbsFamily = value; } }
        public List<CpexDataRec> CpexDataRecs { get { return _CpexDataRecs; } set { _CpexDataRecs = value; } }
        public List<CompressDataRec> CompressData { get { return _CompressData; } set { _CompressData = value; } }
        public List<Data4D> Data4D { get { return _Data4D; } set { _Data4D = value; } }

        /// <summary>CPEX rows are keyed by a charge diameter; IDEX rows share the list with a diameter of -1.</summary>
        public bool HasCpexRecords() { return _CpexDataRecs != null && _CpexDataRecs.Exists(r => r.Diam >= 0); }

        /// <summary>
        /// True when any row has a negative diameter, the IDEX marker.
        /// </summary>
        public bool HasIdexRecords() { return _CpexDataRecs != null && _CpexDataRecs.Exists(r => r.Diam < 0); }

        /// <summary>
        /// Either id form counts as air, so a product without a Cosmos id, whose GRID is "", can
        /// still match by its RID.
        /// </summary>
        public bool IsAir() { return GetGRID() == GRID_AIR || GetRID() == RID_AIR; }

        /// <summary>An air bag is a packaged, decoupled stemming product.</summary>
        public bool IsAirBag() { return _Stemming && _Packaged && _Decoupled; }

        /// <summary>
        /// Any compression record, whatever its values, makes the product compressible.
        /// </summary>
        public bool IsCompressible() { return _CompressData != null && _CompressData.Count > 0; }

        /// <summary>
        /// CPEX values for rock of Young's modulus ym and a charge of diameter diam, interpolated
        /// linearly between the records around them, first along the diameter, then along YM;
        /// values outside the table take the nearest records. A rock density of 0 or less takes
        /// records of any density. IDEX rows (diameter -1) are used only when there are no CPEX
        /// rows. Null when no record fits.
        /// </summary>
        public CpexDataRec InterpolateCpexData(double ym, double diam, double rockDensity)
        {
            if (_CpexDataRecs == null)
                return null;
            bool cpex = HasCpexRecords();
            // Rows are kept by kind: CPEX when any exist, else IDEX. When a positive rock density
            // is given, RDensity must also match exactly. With rows at 2.6 and 2.7, asking for
            // 2.65 finds none and returns null.
            List<CpexDataRec> recs = _CpexDataRecs.FindAll(r => (cpex ? r.Diam >= 0 : r.Diam < 0) && (rockDensity <= 0 || r.RDensity == rockDensity));
            if (recs.Count == 0)
                return null;

            // Reduces a list to one record along one key. It finds the keys just below and above x
            // and blends the two records found for them, field by field.
            Func<List<CpexDataRec>, Func<CpexDataRec, double>, double, CpexDataRec> between = (list, key, x) =>
            {
                List<double> keys = list.Select(key).Distinct().OrderBy(v => v).ToList();
                // When x equals a key both bounds are that key, so t is 0 and that record's values
                // are taken unchanged.
                double lo = keys.LastOrDefault(v => v <= x), hi = keys.FirstOrDefault(v => v >= x);
                // Outside the table both bounds clamp to the end key, overriding the LastOrDefault
                // and FirstOrDefault results. A diameter of 250 with keys 100 and 200 uses the 200
                // row unchanged.
                if (x < keys[0]) lo = hi = keys[0];
                if (x > keys[keys.Count - 1]) lo = hi = keys[keys.Count - 1];
                // With keys 100 and 200 and x 150, t = (150 - 100) / 100 = 0.5.
                double t = hi > lo ? (x - lo) / (hi - lo) : 0.0;
                // Where several records share a key, as when rows of several densities are kept,
                // the first in list order is used.
                CpexDataRec a = list.First(r => key(r) == lo), b = list.First(r => key(r) == hi);
                // Every numeric field is blended with the same t, the key included, while CalcVer
                // is copied from the lower record a.
                return new CpexDataRec
                {
                    Diam = a.Diam + (b.Diam - a.Diam) * t, YM = a.YM + (b.YM - a.YM) * t,
                    RDensity = a.RDensity + (b.RDensity - a.RDensity) * t, VOD = a.VOD + (b.VOD - a.VOD) * t,
                    Pcj = a.Pcj + (b.Pcj - a.Pcj) * t, Peq = a.Peq + (b.Peq - a.Peq) * t,
                    Eg = a.Eg + (b.Eg - a.Eg) * t, Esh = a.Esh + (b.Esh - a.Esh) * t, Est = a.Est + (b.Est - a.Est) * t,
                    G0 = a.G0 + (b.G0 - a.G0) * t, G1 = a.G1 + (b.G1 - a.G1) * t, G2 = a.G2 + (b.G2 - a.G2) * t,
                    G3 = a.G3 + (b.G3 - a.G3) * t, G4 = a.G4 + (b.G4 - a.G4) * t, CalcVer = a.CalcVer,
                };
            };

            // First pass: for each distinct YM, blend across diameter to one record at that YM.
            // Records at YM 10 and 20 with diameters 100 and 200 and diam 150 give two midpoint
            // records.
            List<CpexDataRec> atYM = recs.Select(r => r.YM).Distinct().Select(y => between(recs.FindAll(r => r.YM == y), r => r.Diam, diam)).ToList();
            // Second pass: blend those records across YM. With ym 15 the result is the midpoint of
            // the two, t being 0.5 on both axes.
            return between(atYM, r => r.YM, ym);
        }

        public override void ReadXml(XmlReader reader)
        {
            base.ReadXml(reader);
            // Expects an XmlExtendedReader, whose named reads with defaults are used below.
            XmlExtendedReader r = reader as XmlExtendedReader;
            _ICICode = r.ReadString("ICICode");
            _NewGroup = r.ReadString("NewGroup", "");
            _PackName = r.ReadString("PackName");
            _WetProduct = r.ReadBool("WetProduct");
            _Packaged = r.ReadBool("Packaged");
            _Primer = r.ReadBool("Primer");
            _Stemming = r.ReadBool("Stemming");
            _Decoupled = r.ReadBool("Decoupled");
            _Density = r.ReadDouble("Density");
            // Density is read first because a missing ActualDensity takes the nominal density just
            // read as its default.
            _ActualDensity = r.ReadDouble("ActualDensity", _Density);
            _MinPrimeAbove = r.ReadDouble("MinPrimeAbove");
            _MinPrimeBelow = r.ReadDouble("MinPrimeBelow");
            _MinPrimDia = r.ReadDouble("MinPrimDia");
            _MaxDepth = r.ReadDouble("MaxDepth");
            _MinDiameter = r.ReadDouble("MinDiameter");
            _EffEnergy = r.ReadDouble("EffEnergy");
            _PackDiam = r.ReadDouble("PackDiam");
            _PackLen = r.ReadDouble("PackLen");
            _PackWght = r.ReadDouble("PackWght");
            _ItemsPerCase = r.ReadInt("ItemsPerCase");
            int? color = r.ReadNullableInt("CosmosColor");
            // The colour is kept as an ARGB integer; no value leaves the colour unset.
            _CosmosColor = color.HasValue ? Color.FromArgb(color.Value) : (Color?)null;
            // The family is stored under the element name SubType, with 0 as the default.
            _EbsFamily = (EBSFamily)r.ReadInt("SubType", 0);
            // The lists are passed in rather than assigned, so the fields keep their existing list
            // objects.
            r.ReadList("CpexData", _CpexDataRecs);
            r.ReadList("CompressData", _CompressData);
            r.ReadList("Data4D", _Data4D);
        }

        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            XmlExtendedWriter w = writer as XmlExtendedWriter;
            w.WriteValue("ICICode", _ICICode);
            w.WriteValue("NewGroup", _NewGroup);
            w.WriteValue("PackName", _PackName);
            w.WriteValue("WetProduct", _WetProduct);
            w.WriteValue("Packaged", _Packaged);
            w.WriteValue("Primer", _Primer);
            w.WriteValue("Stemming", _Stemming);
            w.WriteValue("Decoupled", _Decoupled);
            w.WriteValue("Density", _Density);
            w.WriteValue("ActualDensity", _ActualDensity);
            w.WriteValue("MinPrimeAbove", _MinPrimeAbove);
            w.WriteValue("MinPrimeBelow", _MinPrimeBelow);
            w.WriteValue("MinPrimDia", _MinPrimDia);
            w.WriteValue("MaxDepth", _MaxDepth);
            w.WriteValue("MinDiameter", _MinDiameter);
            w.WriteValue("EffEnergy", _EffEnergy);
            w.WriteValue("PackDiam", _PackDiam);
            w.WriteValue("PackLen", _PackLen);
            w.WriteValue("PackWght", _PackWght);
            w.WriteValue("ItemsPerCase", _ItemsPerCase);
            if (_CosmosColor.HasValue)
                w.WriteValue("CosmosColor", _CosmosColor.Value.ToArgb());
            else
                w.WriteValue("CosmosColor", (object)null);
            // Cast to int to match the SubType integer that ReadXml casts back to EBSFamily.
            w.WriteValue("SubType", (int)_EbsFamily);
            w.WriteList("CpexData", _CpexDataRecs);
            w.WriteList("CompressData", _CompressData);
            w.WriteList("Data4D", _Data4D);
        }

        /// <summary>Base order (type, source, name), then package name.</summary>
        public override int CompareTo(object obj)
        {
            int result = base.CompareTo(obj);
            // The pack name decides only when the base order ties and the other object is also an
            // ExplResource; a tie with another type stays 0.
            if (result != 0 || !(obj is ExplResource))
                return result;
            return string.Compare(_PackName, (obj as ExplResource)._PackName, StringComparison.CurrentCulture);
        }

        public override object Clone()
        {
            // Created through the runtime type so a subclass clone keeps its class. That type
            // needs a public parameterless constructor.
            ExplResource clone = (ExplResource)Activator.CreateInstance(GetType());
            clone.AssignData(this, default(AssignDataType));
            return clone;
        }

        public override void AssignData(object anObj, AssignDataType assignType)
        {
            ExplResource v = anObj as ExplResource;
            // Also thrown for null, since the as cast yields null for both.
            if (v == null)
                throw new ArgumentException("Attempted AssignData from non ExplResource object");
            base.AssignData(anObj, assignType);

            _ICICode = v._ICICode;
            _NewGroup = v._NewGroup;
            _PackName = v._PackName;
            _WetProduct = v._WetProduct;
            _Packaged = v._Packaged;
            _Primer = v._Primer;
            _Stemming = v._Stemming;
            _Decoupled = v._Decoupled;
            _Density = v._Density;
            _ActualDensity = v._ActualDensity;
            _MinPrimeAbove = v._MinPrimeAbove;
            _MinPrimeBelow = v._MinPrimeBelow;
            _MinPrimDia = v._MinPrimDia;
            _MaxDepth = v._MaxDepth;
            _MinDiameter = v._MinDiameter;
            _EffEnergy = v._EffEnergy;
            _PackDiam = v._PackDiam;
            _PackLen = v._PackLen;
            _PackWght = v._PackWght;
            _ItemsPerCase = v._ItemsPerCase;
            _CosmosColor = v._CosmosColor;
            _EbsFamily = v._EbsFamily;
            // Record lists are copied through DeepCloneList rather than the source's list objects
            // being assigned; a null list stays null.
            _CpexDataRecs = v._CpexDataRecs == null ? null : CalnozaUtils.DeepCloneList(v._CpexDataRecs);
            _CompressData = v._CompressData == null ? null : CalnozaUtils.DeepCloneList(v._CompressData);
            _Data4D = v._Data4D == null ? null : CalnozaUtils.DeepCloneList(v._Data4D);
        }

        /// <summary>"EXPL,source,name,pack".</summary>
        public override string GetRID()
        {
            // With an empty pack name the RID ends in a comma; GetRIDNoPack puts * in that place
            // instead.
            return "EXPL," + Source + "," + Name + "," + _PackName;
        }

        public override string GetRIDNoPack()
        {
            return "EXPL," + Source + "," + Name + ",*";
        }

        /// <summary>
        /// "id,variant" for a product with a variant (packaged or primer), "id" otherwise, and ""
        /// when there is no id.
        /// </summary>
        public override string GetGRID()
        {
            // Both ids give "id,variant", and an id alone gives just the id. A variant without an
            // id gives "".
            if (CosmosVariantID.HasValue && CosmosID.HasValue)
                return CosmosID.Value.ToString() + "," + CosmosVariantID.Value.ToString();
            if (CosmosID.HasValue)
                return CosmosID.Value.ToString();
            return "";
        }

        public override string GetEditStr()
        {
            // Tab-separated type label, source, then the pack name or, when that is empty, the
            // name.
            return string.Format("{0}\t{1}\t{2}", Properties.StrResources.stExplosive, Source, string.IsNullOrEmpty(_PackName) ? Name : _PackName);
        }

        public override bool Verify(List<string> messages)
        {
            // Every check runs and adds its own message, starting from the base checks, so all
            // problems are reported together.
            bool result = base.Verify(messages);
            if (ResType != "EXPL")
            {
                messages.Add(string.Format("Invalid resource type {1} in resource {0}", GetEditStr(), ResType));
                result = false;
            }
            if (_Density < 0)
            {
                messages.Add(string.Format("Invalid density {1} in resource {0}", GetEditStr(), _Density));
                result = false;
            }
            // A package size is required only for packaged products that are not stemming, so an
            // air bag may have none. A packaged charge with PackDiam 0 fails here.
            if (_Packaged && !_Stemming && (_PackDiam <= 0 || _PackLen <= 0))
            {
                messages.Add(string.Format("Invalid package size {1}x{2} in resource {0}", GetEditStr(), _PackDiam, _PackLen));
                result = false;
            }
            if (_ItemsPerCase < 0)
            {
                messages.Add(string.Format("Invalid items per case {1} in resource {0}", GetEditStr(), _ItemsPerCase));
                result = false;
            }
            return result;
        }

        public override string ToString()
        {
            // The same choice as the last field of GetEditStr.
            return string.IsNullOrEmpty(_PackName) ? Name : _PackName;
        }
    }
}
