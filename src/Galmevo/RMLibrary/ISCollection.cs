/*
 * Models an IS resource: a record of timing, length, color and packaging values. It can be loaded
 * from and saved to XML, copied through AssignData, checked by Verify and ordered by CompareTo. It
 * is also turned into identifier strings (RIDs from Source, Name, DelayNum and PackName, or GRIDs
 * from its Cosmos ids) and into display strings. Static helpers split and rebuild those RID
 * strings and parse the pipe-separated text that GetResourceData produces. Resources with TieType
 * TTSPECIAL get fixed RIDs and come from the two factory methods. RMConsumption adds up quantity
 * and hole counts per resource GRID and consumption source, and keeps drill lengths as entries
 * without a resource, one per diameter.
 */
using Calnoza.Utils;
using Calnoza.Utils.IO;
using Galmevo.RMLibrary.Properties;
using QuateLio;
using static QuateLio.UndoManager;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;


namespace Galmevo.RMLibrary
{
    [XSerializable]
    public partial class ISResource : BaseResource, IXmlSerializable, IComparable
    {
        /// <summary>
        /// Tie-type codes stored in _TieType and written to XML as plain ints. They pick the
        /// display format, the RID shape, the length rules in SoldInLengths and SoldByLength, and
        /// which checks Verify runs.
        /// </summary>
        public const int TTSURFDET = 1;
        public const int TTGOLDDET = 2;
        public const int TTSIGDET = 3;
        public const int TTELECT = 4;
        public const int TTWIRE = 5;
        public const int TTCORD = 8;
        public const int TTCORDTIE = 9;
        public const int TTTUBING = 10;
        public const int TTCORDEND = 11;
        public const int TTOTHER = 12;
        public const int TTEBS = 13;
        public const int TTSPECIAL = 14;
        public const int TTWIRELESS = 15;

        /// <summary>
        /// WirelessResource.GetRID returns this whole string, whatever the field values are.
        /// </summary>
        public static string RID_WIRELESS = @"IS,\\WIRELESS";
        /// <summary>
        /// Marker strings built into TTSPECIAL RIDs by GetRidInternal; GetDelayRID and GetCordRID
        /// look for them to leave such RIDs unsplit.
        /// </summary>
        public static string RID_PROGRAMMABLE = @"\\Programmable";
        public static string RID_INSTANTANEOUS = @"\\Instantaneous";
        public static string RID_CORDPRIMED = @"\\CordInitPrimer";
        /// <summary>
        /// Compared with GetGRID() for TTSPECIAL resources in GetRidInternal; CreateInstantaneous
        /// turns GRID_INSTANTANEOUS into its CosmosID.
        /// </summary>
        public static string GRID_CORDPRIMED = @"39f9ab71-32f7-450f-93ab-cb21bb95789f";
        public static string GRID_INSTANTANEOUS = @"39f9ab71-32f7-460f-93ab-cb21bb95789f";
        public static string GRID_PROGRAMMABLE = @"39f9ab71-32f7-450f-93ab-cb21bb95789e";

        public static double EBS_UNDEF_TIME = -1.0; // Unique value MUST be used to signify '-' time for time based logic
        public static uint EBS_UNDEF_ID = 0u; // Unique value MUST be used to signify NullValue ID code

        private string _ICICode;
        private string _PackName;
        private bool _SurfaceOnly;
        private string _DelayNum;
        private Color _BlockColor;
        private int _BlockSize;
        private int _TieType;
        private double _PropDel;
        private double _PropCV;
        private double _MinDonor;
        private double _MinCord;
        private double _MaxCord;
        private double _Rfail;
        private double _ExpWt;
        private double _Nom1;
        private double _Mean1;
        private double _Std1;
        private double _Nom2;
        private double _Mean2;
        private double _Std2;
        private double _Cordwt;
        private double _UnitLength;
        private double _CompLength;
        private int _ItemsPerCase;
        private Color? _CosmosColor;
        private EBSFamily _EbsFamily;

        public string ICICode
        {
            get { return _ICICode; }
            set { _ICICode = value; }
        }

        public string PackName
        {
            get { return _PackName; }
            set { _PackName = value; }
        }

        public bool SurfaceOnly
        {
            get { return _SurfaceOnly; }
            set { _SurfaceOnly = value; }
        }

        public string DelayNum
        {
            get { return _DelayNum; }
            set { _DelayNum = value; }
        }

        public Color BlockColor
        {
            get { return _BlockColor; }
            set { _BlockColor = value; }
        }

        public int BlockSize
        {
            get { return _BlockSize; }
            set { _BlockSize = value; }
        }

        public int TieType
        {
            get { return _TieType; }
            set { _TieType = value; }
        }

        public double PropDel
        {
            get { return _PropDel; }
            set { _PropDel = value; }
        }

        public double PropCV
        {
            get { return _PropCV; }
            set { _PropCV = value; }
        }

        public double MinDonor
        {
            get { return _MinDonor; }
            set { _MinDonor = value; }
        }

        public double MinCord
        {
            get { return _MinCord; }
            set { _MinCord = value; }
        }

        public double MaxCord
        {
            get { return _MaxCord; }
            set { _MaxCord = value; }
        }

        public double Rfail
        {
            get { return _Rfail; }
            set { _Rfail = value; }
        }

        public double ExpWt
        {
            get { return _ExpWt; }
            set { _ExpWt = value; }
        }

        public double Nom1
        {
            get { return _Nom1; }
            set { _Nom1 = value; }
        }

        public double Mean1
        {
            get { return _Mean1; }
            set { _Mean1 = value; }
        }

        public double Std1
        {
            get { return _Std1; }
            set { _Std1 = value; }
        }

        public double Nom2
        {
            get { return _Nom2; }
            set { _Nom2 = value; }
        }

        public double Mean2
        {
            get { return _Mean2; }
            set { _Mean2 = value; }
        }

        public double Std2
        {
            get { return _Std2; }
            set { _Std2 = value; }
        }

        public double Cordwt
        {
            get { return _Cordwt; }
            set { _Cordwt = value; }
        }

        public double UnitLength
        {
            get { return _UnitLength; }
            set { _UnitLength = value; }
        }

        public double CompLength
        {
            get { return _CompLength; }
            set { _CompLength = value; }
        }

        public int ItemsPerCase
        {
            get { return _ItemsPerCase; }
            set { _ItemsPerCase = value; }
        }

        public Color? CosmosColor
        {
            get { return _CosmosColor; }
            set { _CosmosColor = value; }
        }

        public EBSFamily EbsFamily
        {
            get { return _EbsFamily; }
            set { _EbsFamily = value; }
        }

        /// <summary>
        /// Defaults for a new resource: type "IS", tie type TTSIGDET, black block, block size 1 and
        /// an empty DelayNum, so GetNumericDelayNum gives NaN until a delay is set.
        /// </summary>
        public ISResource()
        {
            ResType = "IS";
            SurfaceOnly = false;
            BlockColor = Color.Black;
            BlockSize = 1;
            TieType = TTSIGDET;
            DelayNum = "";
            EbsFamily = EBSFamily.Ikon;
        }

        /// <summary>
        /// Returns no schema; the element layout is defined only by ReadXml and WriteXml.
        /// </summary>
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Reads each field by element name after the base fields. The reader must be an
        /// XmlExtendedReader, because the cast result is used without a check.
        /// </summary>
        public override void ReadXml(System.Xml.XmlReader reader)
        {
            base.ReadXml(reader);
            XmlExtendedReader xmlReader = reader as XmlExtendedReader;
            _ICICode = xmlReader.ReadString("ICICode");
            _PackName = xmlReader.ReadString("PackName");
            _SurfaceOnly = xmlReader.ReadBool("SurfaceOnly");
            _DelayNum = xmlReader.ReadString("DelayNum");
            // BlockColor is stored as a Win32 color int, while CosmosColor below uses ARGB; each
            // read must use the same conversion as its write in WriteXml.
            _BlockColor = ColorTranslator.FromWin32(xmlReader.ReadInt("BlockColor"));
            _BlockSize = xmlReader.ReadInt("BlockSize");
            _TieType = xmlReader.ReadInt("TieType");
            // A resource whose PackName WirelessResources recognizes as a wireless initiator and
            // that was saved with TTWIRELESS is loaded as TTEBS, so the next WriteXml saves TTEBS.
            if (Classes.WirelessResources.IsWirelessInitiator(_PackName) && _TieType == TTWIRELESS)
            {
                _TieType = TTEBS;
            }
            _PropDel = xmlReader.ReadDouble("PropDel");
            _PropCV = xmlReader.ReadDouble("PropCV");
            _MinDonor = xmlReader.ReadDouble("MinDonor");
            _MinCord = xmlReader.ReadDouble("MinCord");
            _MaxCord = xmlReader.ReadDouble("MaxCord");
            _Rfail = xmlReader.ReadDouble("Rfail");
            _ExpWt = xmlReader.ReadDouble("ExpWt");
            _Nom1 = xmlReader.ReadDouble("Nom1");
            _Mean1 = xmlReader.ReadDouble("Mean1");
            _Std1 = xmlReader.ReadDouble("Std1");
            _Nom2 = xmlReader.ReadDouble("Nom2");
            _Mean2 = xmlReader.ReadDouble("Mean2");
            _Std2 = xmlReader.ReadDouble("Std2");
            _Cordwt = xmlReader.ReadDouble("Cordwt");
            _UnitLength = xmlReader.ReadDouble("UnitLength");
            _CompLength = xmlReader.ReadDouble("CompLength");
            _ItemsPerCase = xmlReader.ReadInt("ItemsPerCase");
            // A missing CosmosColor value gives null, which WriteXml writes back as a null value.
            int? cherry = xmlReader.ReadNullableInt("CosmosColor");
            _CosmosColor = cherry.HasValue ? Color.FromArgb(cherry.Value) : (Color?)null;
            // EbsFamily is kept under the element name "SubType" as its int value, read with 0 as
            // the second argument.
            _EbsFamily = (EBSFamily)xmlReader.ReadInt("SubType", 0);
        }

        /// <summary>
        /// Writes the same element names that ReadXml reads, after the base fields. The writer must
        /// be an XmlExtendedWriter, because the cast result is used without a check.
        /// </summary>
        public override void WriteXml(System.Xml.XmlWriter writer)
        {
            base.WriteXml(writer);
            XmlExtendedWriter xmlWriter = writer as XmlExtendedWriter;
            xmlWriter.WriteValue("ICICode", _ICICode);
            xmlWriter.WriteValue("PackName", _PackName);
            xmlWriter.WriteValue("SurfaceOnly", _SurfaceOnly);
            xmlWriter.WriteValue("DelayNum", _DelayNum);
            // ToWin32 keeps only the red, green and blue parts, so any alpha in BlockColor is lost
            // on reload.
            xmlWriter.WriteValue("BlockColor", ColorTranslator.ToWin32(_BlockColor));
            xmlWriter.WriteValue("BlockSize", _BlockSize);
            xmlWriter.WriteValue("TieType", _TieType);
            xmlWriter.WriteValue("PropDel", _PropDel);
            xmlWriter.WriteValue("PropCV", _PropCV);
            xmlWriter.WriteValue("MinDonor", _MinDonor);
            xmlWriter.WriteValue("MinCord", _MinCord);
            xmlWriter.WriteValue("MaxCord", _MaxCord);
            xmlWriter.WriteValue("Rfail", _Rfail);
            xmlWriter.WriteValue("ExpWt", _ExpWt);
            xmlWriter.WriteValue("Nom1", _Nom1);
            xmlWriter.WriteValue("Mean1", _Mean1);
            xmlWriter.WriteValue("Std1", _Std1);
            xmlWriter.WriteValue("Nom2", _Nom2);
            xmlWriter.WriteValue("Mean2", _Mean2);
            xmlWriter.WriteValue("Std2", _Std2);
            xmlWriter.WriteValue("Cordwt", _Cordwt);
            xmlWriter.WriteValue("UnitLength", _UnitLength);
            xmlWriter.WriteValue("CompLength", _CompLength);
            xmlWriter.WriteValue("ItemsPerCase", _ItemsPerCase);
            // A null CosmosColor is still written, as a null value, so the element is present
            // either way.
            if (_CosmosColor.HasValue)
            {
                xmlWriter.WriteValue("CosmosColor", _CosmosColor.Value.ToArgb());
            }
            else
            {
                xmlWriter.WriteValue("CosmosColor", (object)null);
            }
            xmlWriter.WriteValue("SubType", (int)_EbsFamily);
        }

        /// <summary>
        /// Orders by the base comparison first, then by delay, then by package. With delays "500"
        /// and "1000" the numeric compare puts 500 first, where a string compare would put "1000"
        /// first.
        /// </summary>
        public override int CompareTo(object obj)
        {
            int result = base.CompareTo(obj);
            if (result != 0)
            {
                return result;
            }
            // If delay numbers are not numeric, sort by delay number alphabetically
            if (double.IsNaN(GetNumericDelayNum()) || double.IsNaN((obj as ISResource).GetNumericDelayNum()))
            {
                // When either delay is not numeric, text order decides. If the strings are equal,
                // the numeric compare below runs and sees NaN on both sides, which
                // double.CompareTo treats as equal.
                result = string.Compare(_DelayNum, (obj as ISResource)._DelayNum);
                if (result != 0)
                {
                    return result;
                }
            }
            // Otherwise sort by numeric delays
            result = GetNumericDelayNum().CompareTo((obj as ISResource).GetNumericDelayNum());
            if (result != 0)
            {
                return result;
            }
            // If they have been ordered by package at all
            // then return the same value
            if (PackName == "*" || (obj as ISResource).PackName == "*")
            {
                // A package of "*" on either side counts as a match, so RIDs stripped by
                // StripPackageInfo sort together with any package.
                return 0;
            }
            // PackName must not be null here, because CompareTo is called on it.
            return PackName.CompareTo((obj as ISResource).PackName);
        }

        /// <summary>
        /// This method is specific to IS resources only
        /// </summary>
        public override string ToString()
        {
            return base.ToString() + "," + PackName + "," + DelayNum;
        }

        /// <summary>
        /// Text shown for picking a resource. EBS, cord, wire and wireless types and cord-primed
        /// packages show just their Name; the others add padded times so entries line up in a list.
        /// </summary>
        public string GetPickName()
        {
            // Special requirements for these sto ensure uniqueness
            if (TieType == TTEBS || TieType == TTCORD || TieType == TTWIRE || TieType == TTWIRELESS)
            {
                return Name;
            }
            if (this.PackName == ISResource.RID_CORDPRIMED)
            {
                return Name;
            }
            if (TieType == TTGOLDDET)
            {
                // Argument {2} is Nom1 and {1} is Nom2, so Name "G", Nom1 25 and Nom2 500 give "G
                // ( 25/ 500ms)".
                return string.Format("{0} ({2,3:F0}/{1,4:F0}ms)", Name, Nom2, Nom1);
            }
            // DelayNum is passed but never used by the format. Nom1 500 gives "Det (  500ms)",
            // right-aligned in five places.
            return string.Format("{0} ({1,5:F0}ms)", Name, Nom1, DelayNum); // Removed DelayNum to allow for ordered lists with data tips
        }

        /// <summary>
        /// Like GetPickName, but TTWIRELESS gets the timed form, and "#" plus DelayNum is added to
        /// that form. For example, "Det (  500ms)#7".
        /// </summary>
        public string GetUsefulDisplayString()
        {
            // Special requirements for these sto ensure uniqueness
            if (TieType == TTEBS || TieType == TTCORD || TieType == TTWIRE)
            {
                return Name;
            }
            if (this.PackName == ISResource.RID_CORDPRIMED)
            {
                return Name;
            }
            if (TieType == TTGOLDDET)
            {
                return string.Format("{0} ({2,3:F0}/{1,4:F0}ms)", Name, Nom2, Nom1);
            }
            return string.Format("{0} ({1,5:F0}ms)#{2}", Name, Nom1, DelayNum); // Keeping # to allow for history strings
        }

        /// <summary>
        /// Same choice of cases as GetUsefulDisplayString, but without padding. The gold form lists
        /// Nom2 then Nom1, e.g. "G (500/25ms)".
        /// </summary>
        public string GetSimpleDisplayString()
        {
            // Special requirements for these stos ensure uniqueness
            if (TieType == TTEBS || TieType == TTCORD || TieType == TTWIRE)
            {
                return Name;
            }
            if (PackName == RID_CORDPRIMED)
            {
                return Name;
            }
            if (TieType == TTGOLDDET)
            {
                return string.Format("{0} ({1:F0}/{2:F0}ms)", Name, Nom2, Nom1); // No precision, no delay
            }
            return string.Format("{0} ({1:F0}ms)#{2}", Name, Nom1, DelayNum); // No precision, keeping # to allow for history strings
        }

        /// <summary>
        /// Makes a default instance and copies every field into it through AssignData with
        /// AssignDataType.Clone.
        /// </summary>
        public override object Clone()
        {
            ISResource resource = new ISResource();
            resource.AssignData(this, AssignDataType.Clone);
            return resource;
        }

        /// <summary>
        /// Copies base data first, then every IS field. A source object that is not an ISResource
        /// raises ArgumentException after the base copy has already run.
        /// </summary>
        public override void AssignData(object anObj, AssignDataType assignType)
        {
            base.AssignData(anObj, assignType);
            ISResource is2 = anObj as ISResource;
            if (is2 == null)
            {
                throw new ArgumentException("Attempted AssignData from non ISResource object");
            }
            _ICICode = is2._ICICode;
            _PackName = is2._PackName;
            _SurfaceOnly = is2._SurfaceOnly;
            _DelayNum = is2._DelayNum;
            _BlockColor = is2._BlockColor;
            _BlockSize = is2._BlockSize;
            _TieType = is2._TieType;
            _PropDel = is2._PropDel;
            _PropCV = is2._PropCV;
            _MinDonor = is2._MinDonor;
            _MinCord = is2._MinCord;
            _MaxCord = is2._MaxCord;
            _Rfail = is2._Rfail;
            _ExpWt = is2._ExpWt;
            _Nom1 = is2._Nom1;
            _Mean1 = is2._Mean1;
            _Std1 = is2._Std1;
            _Nom2 = is2._Nom2;
            _Mean2 = is2._Mean2;
            _Std2 = is2._Std2;
            _Cordwt = is2._Cordwt;
            _UnitLength = is2._UnitLength;
            _CompLength = is2._CompLength;
            _ItemsPerCase = is2._ItemsPerCase;
            _CosmosColor = is2._CosmosColor;
            _EbsFamily = is2._EbsFamily;
        }

        /// <summary>
        /// Pipe-separated Name, PackName, DelayNum, TieType, Nom1 and SurfaceOnly. GetISData parses
        /// the first five fields back. The numbers use ToString with the current culture, so they
        /// round-trip under that same culture.
        /// </summary>
        public override string GetResourceData()
        {
            return _Name + "|" + _PackName + "|" + _DelayNum + "|" + _TieType.ToString() + "|" + _Nom1.ToString() + "|" + _SurfaceOnly.ToString();
        }

        /// <summary>
        /// Full RID including PackName, e.g. Source "AU", Name "Det", DelayNum "500", PackName "P1"
        /// gives "IS,AU,Det,500,P1".
        /// </summary>
        public override string GetRID()
        {
            return GetRidInternal(PackName);
        }

        /// <summary>
        /// Same RID with "*" as the package, e.g. "IS,AU,Det,500,*"; for TTSPECIAL resources the
        /// package argument does not change the result.
        /// </summary>
        public override string GetRIDNoPack()
        {
            return GetRidInternal("*");
        }

        /// <summary>
        /// Blanks both delay and package, e.g. "IS,AU,Det,,*".
        /// </summary>
        public string GetRIDNoPackNoDelay()
        {
            return GetRidInternal("*", true);
        }

        /// <summary>
        /// "CosmosID,CosmosVariantID" when a variant id is present, just CosmosID when only that is
        /// present, and an empty string when neither is. GetIdOnlyFromGRID gets the first part
        /// back.
        /// </summary>
        public override string GetGRID()
        {
            if (CosmosVariantID.HasValue)
            {
                return CosmosID.Value.ToString() + "," + CosmosVariantID.Value.ToString();
            }
            if (CosmosID.HasValue)
            {
                return CosmosID.Value.ToString();
            }
            return "";
        }

        /// <summary>
        /// Tie types counted per unit that may have a unit length; Verify checks CompLength and
        /// UnitLength only for these. This set does not overlap with SoldByLength.
        /// </summary>
        public bool SoldInLengths()
        {
            return _TieType == TTSIGDET || _TieType == TTGOLDDET || _TieType == TTELECT || _TieType == TTEBS;
        }

        /// <summary>
        /// Tie types measured by length: wire, cord and tubing.
        /// </summary>
        public bool SoldByLength()
        {
            return _TieType == TTWIRE || _TieType == TTCORD || _TieType == TTTUBING;
        }


        /// <summary>
        /// Tab-separated summary used in every Verify message; null Source, Abbrev, DelayNum or
        /// PackName print as empty text.
        /// </summary>
        public override string GetEditStr()
        {
            return string.Format("{0}\t{1}\t{2}\t{3} {4}", StrResources.stIS, Source ?? "", Abbrev ?? "", DelayNum ?? "", PackName ?? "");
        }

        /// <summary>
        /// Treats two resources as the same product and delay when CosmosID and Nom1 match exactly,
        /// and for gold detonators when Nom2 matches too. Other fields are ignored.
        /// </summary>
        public bool SameProductDelay(ISResource aResource)
        {
            if (_TieType == TTGOLDDET)
            {
                // for InTail Gold, check only Nom1 and Nom2 (there may be differences in other fields)
                return CosmosID == aResource.CosmosID && Nom1 == aResource.Nom1 && Nom2 == aResource.Nom2;
            }
            return CosmosID == aResource.CosmosID && Nom1 == aResource.Nom1;
        }


        /// <summary>
        /// aCV is a percent of the current Mean1: Mean1 25 and aCV 10 give Std1 2.5. Call this
        /// after SetUserMean if both change.
        /// </summary>
        public void SetUserCV(double aCV)
        {
            Std1 = Mean1 * aCV / 100.0;
        }

        /// <summary>
        /// Sets the mean and rounds it to get the nominal. For TTSPECIAL resources it also rewrites
        /// Abbrev as the stUser text followed by that nominal.
        /// </summary>
        public void SetUserMean(double aMean)
        {
            Mean1 = aMean;
            // Math.Round rounds halves to even by default, so a mean of 24.5 gives a nominal of 24
            // and 25.5 gives 26.
            Nom1 = Math.Round(Mean1);
            if (_TieType == TTSPECIAL)
            {
                Abbrev = StrResources.stUser + " " + Nom1.ToString();
            }
        }

        /// <summary>
        /// Parses DelayNum with CalnozaUtils.TryParseDoubleAU and returns NaN when that fails;
        /// CompareTo uses NaN to choose text ordering.
        /// </summary>
        public double GetNumericDelayNum()
        {
            double result;
            if (!CalnozaUtils.TryParseDoubleAU(DelayNum, out result))
                result = double.NaN;
            return result;
        }

        /// <summary>
        /// Runs every check instead of stopping at the first failure, adds one message per failed
        /// rule and returns false if any rule failed, including the base checks.
        /// </summary>
        public override bool Verify(List<string> messages)
        {
            bool retval = base.Verify(messages);
            if (ResType != "IS")
            {
                messages.Add(string.Format("Invalid resource type {1} in resource {0}", GetEditStr(), ResType));
                retval = false;
            }
            if (string.IsNullOrEmpty(_PackName))
            {
                messages.Add(string.Format("Missing package name in resource {0}", GetEditStr()));
                retval = false;
            }
            if (_Nom1 < 0)
            {
                messages.Add(string.Format("Invalid primary nominal time {1} in resource {0}", GetEditStr(), _Nom1));
                retval = false;
            }
            if (_Mean1 < 0)
            {
                messages.Add(string.Format("Invalid primary mean time {1} in resource {0}", GetEditStr(), _Mean1));
                retval = false;
            }
            if (_Std1 < 0)
            {
                messages.Add(string.Format("Invalid primary std dev time {1} in resource {0}", GetEditStr(), _Std1));
                retval = false;
            }
            // The secondary times are checked only for gold detonators, the only type whose
            // display and product match use Nom2.
            if (_TieType == TTGOLDDET)
            {
                if (_Nom2 < 0)
                {
                    messages.Add(string.Format("Invalid sec nominal time {1} in resource {0}", GetEditStr(), _Nom2));
                    retval = false;
                }
                if (_Mean2 < 0)
                {
                    messages.Add(string.Format("Invalid sec mean time {1} in resource {0}", GetEditStr(), _Mean2));
                    retval = false;
                }
                if (_Std2 < 0)
                {
                    messages.Add(string.Format("Invalid sec std dev time {1} in resource {0}", GetEditStr(), _Std2));
                    retval = false;
                }
            }
            // Length values are checked only for tie types listed in SoldInLengths.
            if (SoldInLengths())
            {
                if (_CompLength < 0)
                {
                    messages.Add(string.Format("Invalid compensation length {1} in resource {0}", GetEditStr(), _CompLength));
                    retval = false;
                }
                if (_UnitLength < 0)
                {
                    messages.Add(string.Format("Invalid length {1} in resource {0}", GetEditStr(), _UnitLength));
                    retval = false;
                }
            }
            if (_ItemsPerCase < 0)
            {
                messages.Add(string.Format("Invalid items per case {1} in resource {0}", GetEditStr(), _ItemsPerCase));
                retval = false;
            }
            return retval;
        }

        #region RID


        /// <summary>
        /// Builds the RID string. TTSPECIAL resources get a fixed form chosen by GRID or PackName,
        /// and an empty string if neither matches. Every other type gets
        /// "IS,Source,Name,DelayNum,package", with the delay left empty when nodelay is true.
        /// </summary>
        private string GetRidInternal(string packName, bool nodelay = false)
        {
            if (_TieType == TTSPECIAL)
            {
                // Instantaneous and cord-primed RIDs contain no Source, delay or package, so every
                // such resource maps to the same RID.
                if (GetGRID() == GRID_INSTANTANEOUS || PackName == RID_INSTANTANEOUS)
                {
                    return "IS," + RID_INSTANTANEOUS;
                }
                if (GetGRID() == GRID_CORDPRIMED || PackName == RID_CORDPRIMED)
                {
                    return "IS," + RID_CORDPRIMED;
                }
                // StartsWith lets a GRID with a ",variant" suffix still match the programmable id.
                if (GetGRID().StartsWith(GRID_PROGRAMMABLE) || PackName == RID_PROGRAMMABLE)
                {
                    // XmlConvert gives the mean in culture-invariant text. A user-defined resource
                    // with a GUID delay and mean 25 gives "IS,\\Programmable,<guid>,25".
                    return "IS," + RID_PROGRAMMABLE + "," + _DelayNum + "," + XmlConvert.ToString(_Mean1);
                }
                return "";
            }
            if (nodelay)
            {
                return string.Format("IS,{0},{1},{2},{3}", _Source, _Name, "", packName);
            }
            return string.Format("IS,{0},{1},{2},{3}", _Source, _Name, _DelayNum, packName);
        }

        /// <summary>
        /// Variant that takes the delay and package as arguments. Its TTSPECIAL form includes
        /// Source, and anything that is neither instantaneous nor cord-primed falls back to the
        /// programmable form.
        /// </summary>
        private string GetRidInternal(string delayNum, string packName)
        {
            if (_TieType == TTSPECIAL)
            {
                if (GetGRID() == GRID_INSTANTANEOUS)
                {
                    return "IS," + _Source + "," + RID_INSTANTANEOUS;
                }
                if (GetGRID() == GRID_CORDPRIMED)
                {
                    return "IS," + _Source + "," + RID_CORDPRIMED;
                }
                return "IS," + _Source + "," + RID_PROGRAMMABLE + "," + delayNum;
            }
            return string.Format("IS,{0},{1},{2},{3}", _Source, _Name, delayNum, packName);
        }

        #endregion

        #region Special resources
        /// <summary>
        /// Builds a programmable TTSPECIAL resource with no CosmosID, so its RID is picked by
        /// PackName RID_PROGRAMMABLE, with a nominal and mean of 25.
        /// </summary>
        public static ISResource CreateUserDefined(string source)
        {
            ISResource userDefinedDetonator = new ISResource();
            userDefinedDetonator.Name = StrResources.stUserDefName;
            userDefinedDetonator.Source = source;
            userDefinedDetonator.Abbrev = StrResources.stUser;
            userDefinedDetonator.TieType = ISResource.TTSPECIAL;
            userDefinedDetonator.ICICode = StrResources.stSpecial;
            userDefinedDetonator.PackName = RID_PROGRAMMABLE;
            userDefinedDetonator.SurfaceOnly = false;
            // A fresh GUID as DelayNum gives each call its own programmable RID. It is not
            // numeric, so CompareTo orders these by text.
            userDefinedDetonator.DelayNum = Guid.NewGuid().ToString();
            userDefinedDetonator.BlockSize = 1000;
            userDefinedDetonator.PropDel = 0.0;
            userDefinedDetonator.PropCV = 0.0;
            userDefinedDetonator.MinDonor = 0.0;
            userDefinedDetonator.MinCord = 0.0;
            userDefinedDetonator.MaxCord = 1000.0;
            userDefinedDetonator.Rfail = 0.0;
            userDefinedDetonator.ExpWt = 999.0;
            userDefinedDetonator.Nom1 = 25;
            userDefinedDetonator.Mean1 = 25;
            userDefinedDetonator.Std1 = 0.0;
            userDefinedDetonator.Nom2 = 0.0;
            userDefinedDetonator.Mean2 = 0.0;
            userDefinedDetonator.Std2 = 0.0;
            userDefinedDetonator.Cordwt = 0.0;
            userDefinedDetonator.UnitLength = 0;
            userDefinedDetonator.CompLength = 0;
            userDefinedDetonator.ItemsPerCase = 100;
            userDefinedDetonator.Cost = 0;
            return userDefinedDetonator;
        }

        /// <summary>
        /// Builds the zero-time TTSPECIAL resource; both its GRID and its PackName lead
        /// GetRidInternal to the instantaneous RID.
        /// </summary>
        public static ISResource CreateInstantaneous(string source)
        {
            ISResource instantaneous = new ISResource();
            instantaneous.Name = StrResources.stInstantName;
            instantaneous.Source = source;
            instantaneous.Abbrev = StrResources.stInstant;
            instantaneous.TieType = ISResource.TTSPECIAL;
            instantaneous.ICICode = StrResources.stSpecial;
            // Guid.ToString gives lowercase hyphenated text, so while no variant id is set
            // GetGRID() equals GRID_INSTANTANEOUS exactly.
            instantaneous.CosmosID = new Guid(ISResource.GRID_INSTANTANEOUS);
            instantaneous.PackName = RID_INSTANTANEOUS;
            instantaneous.SurfaceOnly = false;
            instantaneous.DelayNum = "0";
            instantaneous.BlockSize = 1000;
            instantaneous.PropDel = 0.0;
            instantaneous.PropCV = 0.0;
            instantaneous.MinDonor = 0.0;
            instantaneous.MinCord = 0.0;
            instantaneous.MaxCord = 1000;
            instantaneous.Rfail = 0.0;
            instantaneous.ExpWt = 999;
            instantaneous.Nom1 = 0;
            instantaneous.Mean1 = 0;
            instantaneous.Std1 = 0;
            instantaneous.Nom2 = 0.0;
            instantaneous.Mean2 = 0.0;
            instantaneous.Std2 = 0.0;
            instantaneous.Cordwt = 0.0;
            instantaneous.UnitLength = 0;
            instantaneous.CompLength = 0;
            instantaneous.ItemsPerCase = 100;
            instantaneous.Cost = 0;
            return instantaneous;
        }

        #endregion

        #region Static functions

        /// <summary>
        /// Returns the text before the first comma, e.g. "id,variant" gives "id"; a string without
        /// a comma is returned whole.
        /// </summary>
        public static string GetIdOnlyFromGRID(string grid)
        {
            string[] strarray = grid.Split(new char[] { ',' });
            return strarray[0];
        }

        /// <summary>
        /// Cuts a RID at the first "\\", e.g. "IS,S,N,500,P\\X" gives "IS,S,N,500,P". RIDs with no
        /// separator, or that contain a special marker, are returned unchanged.
        /// </summary>
        public static string GetDelayRID(string xrid)
        {
            string result = xrid;
            int sepIndex = xrid.IndexOf(@"\\");
            if (sepIndex != -1 && xrid.IndexOf(RID_PROGRAMMABLE) <= -1 && xrid.IndexOf(RID_INSTANTANEOUS) <= -1 && xrid.IndexOf(RID_CORDPRIMED) <= -1)
            {
                result = xrid.Substring(0, sepIndex);
            }
            return result;
        }

        /// <summary>
        /// Gives the part after the first "\\", e.g. "IS,S,N,500,P\\X" gives "X". It returns ""
        /// when there is no separator or the RID contains a special marker.
        /// </summary>
        public static string GetCordRID(string xrid)
        {
            string result = "";
            int sepIndex = xrid.IndexOf(@"\\");      // look for first occurence of \\
            if (sepIndex != -1 && xrid.IndexOf(RID_PROGRAMMABLE) <= -1 && xrid.IndexOf(RID_INSTANTANEOUS) <= -1 && xrid.IndexOf(RID_CORDPRIMED) <= -1)
            {
                result = xrid.Substring(sepIndex + 2);  // everything after the sep
            }
            return result;
        }

        /// <summary>
        /// Replaces the last comma-separated field before any "\\" with "*". For example,
        /// "IS,S,N,500,P" gives "IS,S,N,500,*" and "IS,S,N,500,P\\C" gives "IS,S,N,500,*\\C".
        /// </summary>
        public static string StripPackageInfo(string xrid)
        {
            string result = xrid;
            int lastChar = xrid.IndexOf(@"\\");
            // With no separator, or one at index 0, the scan starts from the last character, so
            // the final field is the one replaced.
            if (lastChar <= 0)
            {
                lastChar = xrid.Length - 1;
            }
            if (lastChar > 1)
            {
                int ix;
                // Walks back from the separator to the nearest comma. If no comma is found, ix
                // ends at -1 and the input is returned unchanged.
                for (ix = lastChar; ix >= 0; ix--)
                {
                    if (xrid[ix] == ',')
                    {
                        break;
                    }
                }
                if (ix >= 0)
                {
                    result = xrid.Substring(0, ix + 1) + "*";
                    // Only a separator found in the string leaves text after lastChar; that tail,
                    // starting with "\\", is added back after the "*".
                    if (lastChar < xrid.Length - 1)
                    {
                        result += xrid.Substring(lastChar);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Extracts IS data from pipe-separated source.
        /// </summary>
        /// <param name="source">Data from IS resource.</param>
        /// <param name="productName"></param>
        /// <param name="packName"></param>
        /// <param name="delayNum"></param>
        /// <param name="isTieType"></param>
        /// <param name="nominal"></param>
        public static void GetISData(string source, out string productName, out string packName, out string delayNum, out int isTieType, out double nominal)
        {
            // Reads the fields that GetResourceData writes. Missing fields become "" or 0. A
            // non-numeric tie type or nominal throws from Convert, which also uses the current
            // culture.
            var strSplitData = source.Split(new char[] { '|' });
            productName = strSplitData.Length > 0 ? strSplitData[0] : "";
            packName = strSplitData.Length > 1 ? strSplitData[1] : "";
            delayNum = strSplitData.Length > 2 ? strSplitData[2] : "";
            isTieType = strSplitData.Length > 3 ? Convert.ToInt32(strSplitData[3]) : 0;
            nominal = strSplitData.Length > 4 ? Convert.ToDouble(strSplitData[4]) : 0;
        }

        #endregion
    }

    [Obsolete("for legacy files only")]
    public class WirelessResource : ISResource
    {
        /// <summary>
        /// Gives one fixed RID for every instance; this type exists for loading legacy files.
        /// </summary>
        public override string GetRID()
        {
            return ISResource.RID_WIRELESS;
        }
    }

    /// <summary>
    /// Plain exception type with the three usual constructors.
    /// </summary>
    [Serializable]
    public class ResourceNotFound : Exception
    {
        public ResourceNotFound() { }
        public ResourceNotFound(string message) : base(message) { }
        public ResourceNotFound(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// Adds up consumption per resource across calls. Each entry is keyed by the resource's
    /// GetGRID() text and a ConsumptionSource, so resources with equal GRIDs share one entry.
    /// </summary>
    public class RMConsumption
    {
        public Dictionary<ConsumptionKey, ConsumptionItem> Consumption
        {
            get
            {
                return _Consumption;
            }
        }
        /// <summary>
        /// Exposed by the Consumption property without copying, so callers see and can change the
        /// same dictionary.
        /// </summary>
        private Dictionary<ConsumptionKey, ConsumptionItem> _Consumption = new Dictionary<ConsumptionKey, ConsumptionItem>();

        public enum ConsumptionSource { Hole, Plan, User }
        /// <summary>
        /// Dictionary key with value equality, so a key built fresh for each lookup finds an entry
        /// added earlier. RID must not be null, because Equals and GetHashCode call methods on it.
        /// </summary>
        public class ConsumptionKey
        {
            public string RID;
            public ConsumptionSource Source;

            public ConsumptionKey(string rid, RMConsumption.ConsumptionSource source = ConsumptionSource.Hole)
            {
                RID = rid;
                Source = source;
            }

            /// <summary>
            /// Equal only when both the RID text and the source match; "R" from Hole and "R" from
            /// Plan are separate entries.
            /// </summary>
            public override bool Equals(object obj)
            {
                var other = obj as ConsumptionKey;
                if (other == null)
                {
                    return false;
                }
                return RID.Equals(other.RID) && Source.Equals(other.Source);
            }

            /// <summary>
            /// Combines the two hashes with the 17/23 multiply-add pattern, in line with Equals.
            /// </summary>
            public override int GetHashCode()
            {
                int hash = 17;
                hash = hash * 23 + RID.GetHashCode();
                hash = hash * 23 + Source.GetHashCode();
                return hash;
            }
        }

        public void Clear()
        {
            _Consumption.Clear();
        }

        /// <summary>
        /// Looks up only the Hole-source entry for the resource's GRID and returns null if there is
        /// none.
        /// </summary>
        public ConsumptionItem this[BaseResource res]
        {
            get
            {
                if (!_Consumption.ContainsKey(GetKey(res.GetGRID())))
                {
                    return null;
                }
                return _Consumption[GetKey(res.GetGRID())];
            }
        }

        /// <summary>
        /// Source defaults to Hole, the source that the lookups below use.
        /// </summary>
        public static ConsumptionKey GetKey(string rid, ConsumptionSource source = ConsumptionSource.Hole)
        {
            return new ConsumptionKey(rid, source);
        }

        /// <summary>
        /// Ignores a null resource. Adding again under the same GRID and source adds to Quantity
        /// and NumHoles: 10 with 2 holes, then 5 with 3 holes, gives 15 and 5. The type, error flag
        /// and payload come only from the first call.
        /// </summary>
        public void Add(BaseResource resource, double quantity, RMConsumptionType atype, bool error, int numHoles, RMISSelector payload = null, ConsumptionSource source = ConsumptionSource.Hole)
        {
            if (resource == null)
            {
                return;
            }
            string rid = resource.GetGRID();
            ConsumptionKey key = GetKey(rid, source);
            if (_Consumption.ContainsKey(key))
            {
                // Existing entries keep their first ConsumptionItem object, so later values of
                // atype, error and payload are dropped.
                _Consumption[key].Quantity += quantity;
                _Consumption[key].NumHoles += numHoles;
            }
            else
            {
                // The new item is built without the hole count, so it is added afterwards, just as
                // for an existing entry.
                _Consumption.Add(key, new ConsumptionItem(resource, quantity, atype, error, payload));
                _Consumption[key].NumHoles += numHoles;
            }
            return;
        }

        /// <summary>
        /// Same merging as the other overload, but always under the Hole source and with a pack
        /// weight.
        /// </summary>
        public void Add(BaseResource resource, double quantity, RMConsumptionType atype, bool error, double packWeight, int numHoles, RMISSelector payload = null)
        {
            if (resource == null)
            {
                return;
            }
            string rid = resource.GetGRID();
            ConsumptionKey key = GetKey(rid);
            if (_Consumption.ContainsKey(key))
            {
                _Consumption[key].Quantity += quantity;
                // PackWeight is replaced, not added, so the last call's weight wins.
                _Consumption[key].PackWeight = packWeight;
                _Consumption[key].NumHoles += numHoles;
            }
            else
            {
                _Consumption.Add(key, new ConsumptionItem(resource, quantity, atype, error, packWeight, payload));
                _Consumption[key].NumHoles += numHoles;
            }
            return;
        }

        /// <summary>
        /// Keeps one entry per drill diameter, keyed by the custom drill RID, adding length and
        /// holes for repeated diameters.
        /// </summary>
        public void AddDrillLength(double diameter, double quantity, bool error, int numHoles)
        {
            string rid = DrillResource.GetCustomDrillRid("AUS", diameter);  // Aus because OBD currently implies this code!
            ConsumptionKey key = GetKey(rid);
            if (_Consumption.ContainsKey(key))
            {
                _Consumption[key].Quantity += quantity;
                _Consumption[key].NumHoles += numHoles;
            }
            else
            {
                // The hole count goes into the constructor here, so it is not added again as in
                // the Add overloads.
                _Consumption.Add(key, new ConsumptionItem(diameter, quantity, RMConsumptionType.DrillLength, error, numHoles));
            }
            return;
        }

        /// <summary>
        /// Returns the Hole-source quantity for the resource's GRID, or 0 when nothing was added.
        /// </summary>
        public double GetConsumption(BaseResource resource)
        {
            string rid = resource.GetGRID();
            ConsumptionKey key = GetKey(rid);
            if (_Consumption.ContainsKey(key))
            {
                return _Consumption[key].Quantity;
            }
            else
            {
                return 0.0;
            }
        }

        /// <summary>
        /// Returns the Hole-source hole count as a double, or 0 when nothing was added.
        /// </summary>
        public double GetNumberHoles(BaseResource resource)
        {
            string rid = resource.GetGRID();
            ConsumptionKey key = GetKey(rid);
            if (_Consumption.ContainsKey(key))
            {
                return _Consumption[key].NumHoles;
            }
            else
            {
                return 0.0;
            }
        }

        /// <summary>
        /// Takes the entries that have no Resource, rounds each diameter to a whole number and
        /// sorts ascending. Duplicates are kept, so drill entries for 89.2 and 89.4 both give 89.
        /// </summary>
        public List<double> GetSortedHoleDiameters()
        {
            return _Consumption.Values.Where(x => x.Resource == null).Select(x => Math.Round(x.DrillDiameter, 0)).OrderBy(x => x).ToList();
        }
    }
}
