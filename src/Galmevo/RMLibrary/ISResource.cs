/*
 * Models an initiation-system product (detonator, connector, cord, wire or electronic system) as a
 * library resource. The resource can be read from the data interface, round-tripped through XML,
 * copied, validated, sorted and rendered as text. TieType drives most of the behaviour: it picks
 * the display format, which validation rules apply, whether the product counts as sold in lengths
 * or by length, and, for the special type, the shape of the RID string. RIDs are comma-separated
 * and may carry a double-backslash suffix, which the static helpers split, strip or wildcard with
 * "*". The static GetISData parses the pipe-delimited text that GetResourceData produces. Three
 * factories build the special programmable, instantaneous and cord-primed resources, and a legacy
 * subclass pins its RID to the wireless constant.
 */
using System;
using System.Collections.Generic;
using Calnoza.Utils;
using Calnoza.Utils.IO;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml;
using System.Windows.Forms;
using System.Drawing;
using Galmevo.RMLibrary.Classes;
using static QuateLio.UndoManager;

namespace Galmevo.RMLibrary
{
    /// <summary>
    /// This class represents an initiation system resource - detonator, connector, electric system
    /// </summary>
    [XSerializable]
    public class ISResource : BaseResource, IXmlSerializable, IComparable
    {
        //Inerf776 -> not 'static readonly' because correct attribute value is UINT32
        public static uint    EBS_UNDEF_ID    = 0;

        //Inerf776 -> not 'static readonly' because correct attribute value is double
        public static double  EBS_UNDEF_TIME  = -1.0;

        /// <summary>
        /// Tie-type codes held in TieType and compared by value throughout the class; codes 6 and 7
        /// are not among them.
        /// </summary>
        public const int    TTSURFDET           = 1;
        public const int    TTGOLDDET           = 2;
        public const int    TTSIGDET            = 3;
        public const int    TTELECT             = 4;
        public const int    TTWIRE              = 5;
        public const int    TTCORD              = 8;
        public const int    TTCORDTIE           = 9;
        public const int    TTTUBING            = 10;
        public const int    TTCORDEND           = 11;
        public const int    TTOTHER             = 12;
        public const int    TTEBS               = 13;
        public const int    TTSPECIAL           = 14;
        public const int    TTWIRELESS          = 15;
        /// <summary>
        /// RID markers: special-resource RIDs embed the three backslash-prefixed ones, and
        /// GetDelayRID and GetCordRID leave unsplit any RID that contains one of them.
        /// </summary>
        public static string RID_WIRELESS       = @"IS,\\WIRELESS";
        public static string RID_PROGRAMMABLE   = @"\\Programmable";
        public static string RID_INSTANTANEOUS  = @"\\Instantaneous";
        public static string RID_CORDPRIMED     = @"\\CordInitPrimer";

        string _ICICode;
        string _PackName;
        bool   _SurfaceOnly;
        string _DelayNum;
        /// <summary>
        /// Serialized as a Win32 colour integer through ColorTranslator, unlike CosmosColor, which
        /// is stored as an ARGB integer.
        /// </summary>
        Color  _BlockColor;
        int    _BlockSize;
        int    _TieType;
        double _PropDel; // do not use
        double _PropCV;  // do not use
        double _MinDonor;
        double _MinCord;
        double _MaxCord;
        double _Rfail; // fair current
        double _ExpWt; // error current no fire
        double _Nom1;
        double _Mean1;
        double _Std1;
        double _Nom2;
        double _Mean2;
        double _Std2;
        double _Cordwt;
        double _UnitLength; // lead wire length for electric system
        double _CompLength; // compensation wire length for electric system, thicker wire to account for voltage drop in the connector
        int    _ItemsPerCase;
        /// <summary>
        /// Null means no Cosmos colour; WriteXml writes a null value for it and ReadXml turns that
        /// back into null.
        /// </summary>
        Color? _CosmosColor; //Cosmos color code
        /// <summary>
        /// Persisted in XML under the element name SubType, not EbsFamily.
        /// </summary>
        EBSFamily _EbsFamily;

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
        public int TieType // For determining if it is a surface connector, gold tube, sig, eletronic, lead wire.
        {
            get { return _TieType; }
            set { _TieType = value; }
        }
        public double PropDel // do not use
        {
            get { return _PropDel; }
            set { _PropDel = value; }
        }
        public double PropCV // do not use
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
        public double Rfail // fair current
        {
            get { return _Rfail; }
            set { _Rfail = value; }
        }
        public double ExpWt // error current no fire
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
        public double UnitLength // lead wire length for electric system
        {
            get { return _UnitLength; }
            set { _UnitLength = value; }
        }
        public double CompLength // compensation wire length for electric system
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
            get
            {
                return _CosmosColor;
            }
            set
            {
                _CosmosColor = value;
            }
        }

        public EBSFamily EbsFamily
        {
            get { return _EbsFamily; }
            set { _EbsFamily = value; }
        }


        /// <summary>
        /// The defaults make a new resource a black signal detonator with block size 1, an empty
        /// delay and the Ikon family; ReadXml and AssignData overwrite all of these.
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
        /// No schema is supplied; ReadXml and WriteXml alone define the layout.
        /// </summary>
        public XmlSchema GetSchema() { return null; }

        /// <summary>
        /// Reads the base fields first, then each field by element name. The reader must be an
        /// XmlExtendedReader, because the as-cast leaves extReader null for any other reader.
        /// BlockColor is decoded with ColorTranslator.FromWin32 and CosmosColor with
        /// Color.FromArgb. SubType is read with 0 passed as its default.
        /// </summary>
        public override void ReadXml(XmlReader reader)
        {
            base.ReadXml(reader);
            XmlExtendedReader extReader = reader as XmlExtendedReader;
            _ICICode = extReader.ReadString("ICICode");
            _PackName = extReader.ReadString("PackName");
            _SurfaceOnly = extReader.ReadBool("SurfaceOnly");
            _DelayNum = extReader.ReadString("DelayNum");
            _BlockColor = ColorTranslator.FromWin32(extReader.ReadInt("BlockColor"));
            _BlockSize = extReader.ReadInt("BlockSize");
            _TieType = extReader.ReadInt("TieType");
            _PropDel = extReader.ReadDouble("PropDel");
            _PropCV = extReader.ReadDouble("PropCV");
            _MinDonor = extReader.ReadDouble("MinDonor");
            _MinCord = extReader.ReadDouble("MinCord");
            _MaxCord = extReader.ReadDouble("MaxCord");
            _Rfail = extReader.ReadDouble("Rfail");
            _ExpWt = extReader.ReadDouble("ExpWt");
            _Nom1 = extReader.ReadDouble("Nom1");
            _Mean1 = extReader.ReadDouble("Mean1");
            _Std1 = extReader.ReadDouble("Std1");
            _Nom2 = extReader.ReadDouble("Nom2");
            _Mean2 = extReader.ReadDouble("Mean2");
            _Std2 = extReader.ReadDouble("Std2");
            _Cordwt = extReader.ReadDouble("Cordwt");
            _UnitLength = extReader.ReadDouble("UnitLength");
            _CompLength = extReader.ReadDouble("CompLength");
            _ItemsPerCase = extReader.ReadInt("ItemsPerCase");
            var nullableColor = extReader.ReadNullableInt("CosmosColor");
            _CosmosColor = nullableColor == null ? (Color?)null : Color.FromArgb((int)nullableColor);
            _EbsFamily = (EBSFamily)extReader.ReadInt("SubType", 0);
        }

        /// <summary>
        /// Mirror of ReadXml. Element names and colour encodings must stay in step with it, or
        /// saved libraries will load values into the wrong fields. A null CosmosColor is written as
        /// a null object so that ReadNullableInt can return null.
        /// </summary>
        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            XmlExtendedWriter extWriter = writer as XmlExtendedWriter;
            extWriter.WriteValue("ICICode", _ICICode);
            extWriter.WriteValue("PackName", _PackName);
            extWriter.WriteValue("SurfaceOnly", _SurfaceOnly);
            extWriter.WriteValue("DelayNum", _DelayNum);
            extWriter.WriteValue("BlockColor", ColorTranslator.ToWin32(_BlockColor));
            extWriter.WriteValue("BlockSize", _BlockSize);
            extWriter.WriteValue("TieType", _TieType);
            extWriter.WriteValue("PropDel", _PropDel);
            extWriter.WriteValue("PropCV", _PropCV);
            extWriter.WriteValue("MinDonor", _MinDonor);
            extWriter.WriteValue("MinCord", _MinCord);
            extWriter.WriteValue("MaxCord", _MaxCord);
            extWriter.WriteValue("Rfail", _Rfail);
            extWriter.WriteValue("ExpWt", _ExpWt);
            extWriter.WriteValue("Nom1", _Nom1);
            extWriter.WriteValue("Mean1", _Mean1);
            extWriter.WriteValue("Std1", _Std1);
            extWriter.WriteValue("Nom2", _Nom2);
            extWriter.WriteValue("Mean2", _Mean2);
            extWriter.WriteValue("Std2", _Std2);
            extWriter.WriteValue("Cordwt", _Cordwt);
            extWriter.WriteValue("UnitLength", _UnitLength);
            extWriter.WriteValue("CompLength", _CompLength);
            extWriter.WriteValue("ItemsPerCase", _ItemsPerCase);
            if (_CosmosColor == null)
            {
                extWriter.WriteValue("CosmosColor", (object)null);
            }
            else
            {
                extWriter.WriteValue("CosmosColor", _CosmosColor.Value.ToArgb());
            }
            extWriter.WriteValue("SubType", (int)_EbsFamily);

        }

        /// <summary>
        /// Orders by the base comparison first, then by delay, then by package; obj is expected to
        /// be an ISResource. Delays compare numerically where both parse, so "3" sorts before "10"
        /// rather than after it as strings would. If either delay is not numeric, the raw DelayNum
        /// strings decide, and only a tie there falls through to the numeric step.
        /// </summary>
        public override int CompareTo(object obj)
        {
            int retVal = base.CompareTo(obj);
            if (retVal != 0)
                return retVal;

            if (double.IsNaN(this.GetNumericDelayNum()) || double.IsNaN((obj as ISResource).GetNumericDelayNum()))
            {
                retVal = _DelayNum.CompareTo((obj as ISResource)._DelayNum);
                if (retVal != 0)
                    return retVal;
            }

            retVal = this.GetNumericDelayNum().CompareTo((obj as ISResource).GetNumericDelayNum());
            if (retVal != 0)
                return retVal;

            // A "*" package on either side matches any package, so resources that differ only in
            // package compare as 0; GetRIDNoPack uses the same wildcard.
            if (PackName == "*" || (obj as ISResource).PackName == "*")
                return 0;

            return PackName.CompareTo((obj as ISResource).PackName);
        }

        public override string ToString()
        {
            return base.ToString() + "," + PackName + "," + DelayNum;
        }

        /// <summary>
        /// Builds a column-aligned label. Wire, cord and EBS products and cord-primed resources
        /// show only their name; other types pad the nominal time to a fixed width. For example,
        /// Name "X", Nom1 25 and DelayNum "3" give "X (   25ms)#3", with 25 right-aligned in five
        /// characters.
        /// </summary>
        public string GetUsefulDisplayString()
        {
            if (TieType == TTEBS || TieType == TTWIRE || TieType == TTCORD)
            {
                return Name;
            }
            if (PackName == RID_CORDPRIMED)
            {
                return Name;
            }
            if (TieType == TTGOLDDET)
            {
                // Gold detonators show two times, the primary Nom1 first and then the secondary
                // Nom2, for example "Name ( 25/ 500ms)".
                return string.Format("{0} ({2,3:F0}/{1,4:F0}ms)", Name, Nom2, Nom1);
            }
            return string.Format("{0} ({1,5:F0}ms)#{2}", Name, Nom1, DelayNum);
        }

        /// <summary>
        /// Same branches as GetUsefulDisplayString but without padding, so the same example gives
        /// "X (25ms)#3". Gold detonators still list Nom2 before Nom1.
        /// </summary>
        public string GetSimpleDisplayString()
        {
            if (TieType == TTEBS || TieType == TTWIRE || TieType == TTCORD)
            {
                return Name;
            }
            if (PackName == RID_CORDPRIMED)
            {
                return Name;
            }
            if (TieType == TTGOLDDET)
            {
                return string.Format("{0} ({1:F0}/{2:F0}ms)", Name, Nom2, Nom1);
            }
            return string.Format("{0} ({1:F0}ms)#{2}", Name, Nom1, DelayNum);
        }

        /// <summary>
        /// Copies through AssignData in Copy mode, so any field added to the class must also be
        /// copied there, or clones will lose it.
        /// </summary>
        public override object Clone()
        {
            ISResource newRes = new ISResource();
            newRes.AssignData(this, AssignDataType.Copy);
            return newRes;
        }
        
        /// <summary>
        /// The base fields are assigned before the type check, so a non-ISResource argument throws
        /// only after the base part of this object has been overwritten.
        /// </summary>
        public override void AssignData(object anObj, AssignDataType assignType)
        {
            base.AssignData(anObj, assignType);
            ISResource srcRes = anObj as ISResource;

            if (srcRes == null)
                throw new ArgumentException("Attempted AssignData from non ISResource object");

            _ICICode    = srcRes._ICICode;
            _PackName   = srcRes._PackName;
            _SurfaceOnly = srcRes._SurfaceOnly;
            _DelayNum   = srcRes._DelayNum;
            _BlockColor = srcRes._BlockColor;
            _BlockSize  = srcRes._BlockSize;
            _TieType    = srcRes._TieType;
            _PropDel    = srcRes._PropDel;
            _PropCV     = srcRes._PropCV;
            _MinDonor   = srcRes._MinDonor;
            _MinCord    = srcRes._MinCord;
            _MaxCord    = srcRes._MaxCord;
            _Rfail      = srcRes._Rfail;
            _ExpWt      = srcRes._ExpWt;
            _Nom1       = srcRes._Nom1;
            _Mean1      = srcRes._Mean1;
            _Std1       = srcRes._Std1;
            _Nom2       = srcRes._Nom2;
            _Mean2      = srcRes._Mean2;
            _Std2       = srcRes._Std2;
            _Cordwt     = srcRes._Cordwt;
            _UnitLength = srcRes._UnitLength;
            _CompLength = srcRes._CompLength;
            _ItemsPerCase = srcRes._ItemsPerCase;
            _CosmosColor = srcRes._CosmosColor;
            _EbsFamily = srcRes._EbsFamily;
        }

        /// <summary>
        /// Special resources skip the lookup and report success. Otherwise Source, Name, PackName
        /// and DelayNum go to the data interface, which fills the remaining fields through ref
        /// parameters; PackName is passed by ref as well. A false result is returned at once
        /// without the wireless conversion.
        /// </summary>
        public override bool ReadDatabase()
        {
            if (TieType == TTSPECIAL)
                return true;

            _PackName = PackName;
            var odif = RMLibraryMgr.GetDataInterface();
            bool retVal = odif.GetISData(Source, _Name, ref _PackName, _DelayNum, ref _Group, ref _Abbrev,
                                        ref _ICICode, ref _SurfaceOnly, ref _BlockColor, ref _BlockSize,
                                        ref _TieType, ref _PropDel, ref _PropCV, ref _MinDonor, ref _MinCord, ref _MaxCord,
                                        ref _Rfail, ref _ExpWt, ref _Nom1, ref _Mean1, ref _Std1, ref _Nom2, ref _Mean2, ref _Std2,
                                        ref _Cordwt, ref _UnitLength, ref _CompLength, ref _ItemsPerCase, ref _Cost, ref _ID, ref _EbsFamily);
            
            if (!retVal)
                return retVal;
            // convert wireless primer resources
            if (Classes.WirelessResources.IsWirelessInitiator(_Name))
            {
                // On a successful read, names recognised as wireless initiators get their tie type
                // forced to TTWIRELESS, which replaces the value just loaded.
                _TieType = TTWIRELESS;
            }
            
            return retVal;
        }

        /// <summary>
        /// Pipe-delimited summary in the order name, pack, delay, tie type, nominal and
        /// surface-only, formatted with the current culture, e.g. "Det|Pk|3|3|25|False". The static
        /// GetISData reads back the first five tokens.
        /// </summary>
        public override string GetResourceData()
        {
            return _Name + '|' +
                    _PackName + '|' +
                    _DelayNum + '|' +
                    _TieType.ToString() + '|' +
                    _Nom1.ToString() + '|' +
                    _SurfaceOnly.ToString();
        }

        /// <summary>
        /// Full RID including the package, e.g. "IS,Src,Det,3,Pk" for a non-special resource.
        /// </summary>
        public override string GetRID()
        {
            return GetRidInternal(PackName);
        }

        /// <summary>
        /// Puts "*" in the package slot, e.g. "IS,Src,Det,3,*". Special resources ignore the
        /// argument, so their RID is unchanged.
        /// </summary>
        public override string GetRIDNoPack()
        {
            return GetRidInternal("*");
        }

        /// <summary>
        /// Puts "*" in the delay slot and keeps the package. For special resources this overload
        /// also inserts Source, so a programmable one gives "IS,Src,\\Programmable,*".
        /// </summary>
        public string GetRIDNoDelay()
        {
            return GetRidInternal("*", PackName);
        }

        /// <summary>
        /// Types that carry a per-unit lead length; Verify checks UnitLength and CompLength only
        /// for these.
        /// </summary>
        public bool SoldInLengths()
        {
            return (TieType == TTSIGDET || TieType == TTGOLDDET || TieType == TTELECT || TieType == TTEBS);
        }

        /// <summary>
        /// Wire, cord and tubing; this set shares no tie type with SoldInLengths.
        /// </summary>
        public bool SoldByLength()
        {
            return (TieType == TTWIRE || TieType == TTCORD || TieType == TTTUBING);
        }

        /// <summary>
        /// Tab-separated type label, source and abbreviation, followed by the delay and package;
        /// Verify uses it to name the resource in each message.
        /// </summary>
        public override string GetEditStr()
        {
            return string.Format("{0}\t{1}\t{2}\t{3} {4}", Properties.StrResources.stIS, Source, Abbrev, DelayNum, PackName);
        }

        /// <summary>
        /// Matches on type, source, name and delay but ignores the package, so different packs of
        /// the same delay count as one product delay.
        /// </summary>
        public bool SameProductDelay(ISResource aResource)
        {
            return (this.ResType.Equals(aResource.ResType) && this.Source.Equals(aResource.Source) &&
                   this.Name.Equals(aResource.Name) && this.DelayNum.Equals(aResource.DelayNum));
        }

        /// <summary>
        /// aCV is a percentage of the current Mean1: with Mean1 500 and aCV 2, Std1 becomes 10.
        /// Setting the mean afterwards does not rescale Std1, so set the mean first.
        /// </summary>
        public void SetUserCV(double aCV)
        {
            this.Std1 = this.Mean1 * aCV / 100.0;
        }

        /// <summary>
        /// Nom1 is Mean1 rounded with Math.Round's default round-half-to-even rule, so 24.5 gives
        /// 24 and 25.5 gives 26. Only special resources have their abbreviation rewritten to the
        /// user label plus that nominal.
        /// </summary>
        public void SetUserMean(double aMean)
        {
            this.Mean1 = aMean;
            this.Nom1 = Math.Round(this.Mean1);
            if (_TieType == TTSPECIAL)
                this.Abbrev = Properties.StrResources.stUser + " " + this.Nom1.ToString();
        }

        /// <summary>
        /// Gets the delay value of the resource. This is a convenience property to give
        /// an easier way of accessing what is A and B delays (where they exist at
        /// all, which is not for example for cord detonators)
        /// </summary>
        public double GetNumericDelayNum()
        {
            // Starts as NaN, and the result is whatever TryParseDoubleAU leaves in theVal.
            // CompareTo treats a NaN result as a non-numeric delay.
            double theVal = double.NaN;
            CalnozaUtils.TryParseDoubleAU(this._DelayNum, out theVal);
            return theVal;
        }

        /// <summary>
        /// Runs every check rather than stopping at the first failure, adds one message per
        /// problem, and returns false if any check failed. A delay is required only for surface,
        /// signal, electric, cord-end, cord-tie and gold types. Secondary times are checked only
        /// for gold detonators, and lengths only for SoldInLengths types. Zero passes every numeric
        /// check; only negative values fail.
        /// </summary>
        public override bool Verify(List<string> messages)
        {
            bool valid = base.Verify(messages);
            if (ResType != "IS")
            {
                messages.Add(string.Format("Invalid resource type {1} in resource {0}", GetEditStr(), ResType));
                valid = false;
            }
            if (string.IsNullOrEmpty(_PackName))
            {
                messages.Add(string.Format("Missing package name in resource {0}", GetEditStr()));
                valid = false;
            }

            if (string.IsNullOrEmpty(_DelayNum))
            {
                if (_TieType == TTSURFDET || _TieType == TTSIGDET || _TieType == TTELECT || _TieType == TTCORDEND || _TieType == TTCORDTIE || _TieType == TTGOLDDET)
                {
                    messages.Add(string.Format("Missing delay num in resource {0}", GetEditStr()));
                    valid = false;
                }
            }
            if (_Nom1 < 0)
            {
                messages.Add(String.Format("Invalid primary nominal time {1} in resource {0}", GetEditStr(), _Nom1));
                valid = false;
            }
            if (_Mean1 < 0)
            {
                messages.Add(String.Format("Invalid primary mean time {1} in resource {0}", GetEditStr(), _Mean1));
                valid = false;
            }
            if (_Std1 < 0)
            {
                messages.Add(String.Format("Invalid primary std dev time {1} in resource {0}", GetEditStr(), _Std1));
                valid = false;
            }
            if (_TieType == TTGOLDDET)
            {
                if (_Nom2 < 0)
                {
                    messages.Add(String.Format("Invalid sec nominal time {1} in resource {0}", GetEditStr(), _Nom2));
                    valid = false;
                }
                if (_Mean2 < 0)
                {
                    messages.Add(String.Format("Invalid sec mean time {1} in resource {0}", GetEditStr(), _Mean2));
                    valid = false;
                }
                if (_Std2 < 0)
                {
                    messages.Add(String.Format("Invalid sec std dev time {1} in resource {0}", GetEditStr(), _Std2));
                    valid = false;
                }
            }
            if (SoldInLengths())
            { 
                if (_CompLength < 0)
                {
                    messages.Add(String.Format("Invalid compensation length {1} in resource {0}", GetEditStr(), _CompLength));
                    valid = false;
                }
                if (_UnitLength < 0)
                {
                    messages.Add(String.Format("Invalid length {1} in resource {0}", GetEditStr(), _UnitLength));
                    valid = false;
                }
            }
            if (_ItemsPerCase < 0)
            {
                messages.Add(String.Format("Invalid items per case {1} in resource {0}", GetEditStr(), _ItemsPerCase));
                valid = false;
            }

            return valid;
        }


        /// <summary>
        /// Non-special resources give "IS,Source,Name,DelayNum,packName". Special ones ignore
        /// packName and Source: instantaneous and cord-primed resources get a fixed RID.
        /// Programmable ones append the delay and Mean1, e.g. "IS,\\Programmable,&lt;delay&gt;,25"
        /// for a mean of 25. XmlConvert formats Mean1 independently of culture, so the RID does not
        /// change with locale.
        /// </summary>
        private string GetRidInternal(string packName)
        {
            if (_TieType == TTSPECIAL)            // special resource
            {
                if (_PackName == RID_INSTANTANEOUS)
                {
                    return "IS," + RID_INSTANTANEOUS;
                }
                else if (_PackName == RID_CORDPRIMED)
                {
                    return "IS," + RID_CORDPRIMED;
                }
                return "IS," + RID_PROGRAMMABLE + ',' + _DelayNum + ',' + XmlConvert.ToString(_Mean1);
            }
            return string.Format("IS,{0},{1},{2},{3}", _Source, _Name, _DelayNum, packName);
        }

        /// <summary>
        /// Used by GetRIDNoDelay. The delay comes from the argument; special RIDs include Source,
        /// and programmable ones leave Mean1 out.
        /// </summary>
        private string GetRidInternal(string delayNum, string packName)
        {
            if (_TieType == TTSPECIAL)            // special resource
            {
                if (packName == RID_INSTANTANEOUS)
                {
                    return "IS," + _Source + "," + RID_INSTANTANEOUS;
                }
                else if (_PackName == RID_CORDPRIMED)
                {
                    return "IS," + _Source + "," + RID_CORDPRIMED;
                }
                return "IS," + _Source + "," + RID_PROGRAMMABLE + ',' + delayNum;
            }
            return string.Format("IS,{0},{1},{2},{3}", _Source, _Name, delayNum, packName);
        }

        /// <summary>
        /// Builds a programmable special resource with a 25 ms time and zero spread, which
        /// SetUserMean and SetUserCV can adjust. Because both the GUID delay and Mean1 go into its
        /// RID, no two user-defined resources share a RID.
        /// </summary>
        public static ISResource CreateUserDefined(string source)
        {
            ISResource isRes = new ISResource();

            isRes.Name = Properties.StrResources.stUserDefName;
            isRes.Source = source;
            isRes.Abbrev = Properties.StrResources.stUser;
            isRes.TieType = ISResource.TTSPECIAL;
            isRes.ICICode = Properties.StrResources.stSpecial;
            isRes.PackName = ISResource.RID_PROGRAMMABLE;
            isRes.SurfaceOnly = false;
            isRes.DelayNum = Guid.NewGuid().ToString();   // Make guid to creat a unique DelayNum, so this resource will be a unique delay type, and it won't conflict with other programmable delay detonators
            isRes.BlockSize = 1000;
            isRes.PropDel = 0;
            isRes.PropCV = 0;
            isRes.MinDonor = 0;
            isRes.MinCord = 0;
            isRes.MaxCord = 1000;
            isRes.Rfail = 0;
            isRes.ExpWt = 999;
            isRes.Nom1 = 25;
            isRes.Mean1 = 25;
            isRes.Std1 = 0;
            isRes.Nom2 = 0;
            isRes.Mean2 = 0;
            isRes.Std2 = 0;
            isRes.Cordwt = 0;
            isRes.UnitLength = 0;
            isRes.CompLength = 0;
            isRes.ItemsPerCase = 100;
            isRes.Cost = 0;
            return isRes;
        }

        /// <summary>
        /// Instantaneous special resource with delay "0" and all times zero; its RID is the same
        /// for every source.
        /// </summary>
        public static ISResource CreateInstantaneous(string source)
        {
            ISResource isRes = new ISResource();
            isRes.Name    = Properties.StrResources.stInstantName;
            isRes.Source  = source;
            isRes.Abbrev  = Properties.StrResources.stInstant;
            isRes.TieType = TTSPECIAL;
            isRes.ICICode = Properties.StrResources.stSpecial;
            isRes.PackName = RID_INSTANTANEOUS;
            isRes.SurfaceOnly = false;
            isRes.DelayNum = "0";
            isRes.BlockSize = 1000;
            isRes.PropDel = 0;
            isRes.PropCV = 0;
            isRes.MinDonor = 0;
            isRes.MinCord = 0;
            isRes.MaxCord = 1000;
            isRes.Rfail = 0;
            isRes.ExpWt = 999;
            isRes.Nom1 = 0;
            isRes.Mean1 = 0;
            isRes.Std1 = 0;
            isRes.Nom2 = 0;
            isRes.Mean2 = 0;
            isRes.Std2 = 0;
            isRes.Cordwt = 0;
            isRes.UnitLength = 0;
            isRes.CompLength = 0;
            isRes.ItemsPerCase = 100;
            isRes.Cost = 0;
            return isRes;
        }

        /// <summary>
        /// Cord-primed special resource. It matches the instantaneous one except for its name,
        /// abbreviation, package marker and an ExpWt of 0; both display strings show only its name.
        /// </summary>
        public static ISResource CreateCordPrimed(string source)
        {
            ISResource isRes = new ISResource();
            isRes.Name = Properties.StrResources.stDirectInit;
            isRes.Source = source;
            isRes.Abbrev = Properties.StrResources.stCordPrimed;
            isRes.TieType = TTSPECIAL;
            isRes.ICICode = Properties.StrResources.stSpecial;
            isRes.PackName = RID_CORDPRIMED;
            isRes.SurfaceOnly = false;
            isRes.DelayNum = "0";
            isRes.BlockSize = 1000;
            isRes.PropDel = 0;
            isRes.PropCV = 0;
            isRes.MinDonor = 0;
            isRes.MinCord = 0;
            isRes.MaxCord = 1000;
            isRes.Rfail = 0;
            isRes.ExpWt = 0;
            isRes.Nom1 = 0;
            isRes.Mean1 = 0;
            isRes.Std1 = 0;
            isRes.Nom2 = 0;
            isRes.Mean2 = 0;
            isRes.Std2 = 0;
            isRes.Cordwt = 0;
            isRes.UnitLength = 0;
            isRes.CompLength = 0;
            isRes.ItemsPerCase = 100;
            isRes.Cost = 0;
            return isRes;
        }

        /// <summary>
        /// Returns the text before the first double backslash, dropping the suffix. RIDs without a
        /// separator, or carrying any special marker, come back unchanged. For example,
        /// "IS,S,D,3,P\\C" gives "IS,S,D,3,P".
        /// </summary>
        public static string GetDelayRID(string xrid)
        {
            string result = xrid;

            int posSep = xrid.IndexOf(@"\\");
            if ((posSep > -1)
                    && !xrid.Contains(RID_PROGRAMMABLE)
                    && !xrid.Contains(RID_INSTANTANEOUS)
                    && !xrid.Contains(RID_CORDPRIMED))
            {
                result = xrid.Substring(0, posSep);
            }

            return result;
        }
        /// <summary>
        /// Counterpart of GetDelayRID: returns the text after the two separator characters, so
        /// "IS,S,D,3,P\\C" gives "C". It returns an empty string when there is no separator or a
        /// special marker is present.
        /// </summary>
        public static string GetCordRID(string xrid)
        {
            string result = "";

            int posSep = xrid.IndexOf(@"\\");
            if (posSep > -1
                    && !xrid.Contains(RID_PROGRAMMABLE)
                    && !xrid.Contains(RID_INSTANTANEOUS)
                    && !xrid.Contains(RID_CORDPRIMED))
            {
                result = xrid.Substring(posSep + 2);
            }

            return result;
        }

        /// <summary>
        /// Strips off all package info from the resource RID
        /// </summary>
        /// <param name="xrid">A resource RID</param>
        /// <returns>the RID without the package info if it had any</returns>
        public static string StripPackageInfo(String xrid)
        {
            int lastCommaPos;

            string result = xrid;
            // With no separator, or one at index 0, the scan starts at the last character. It
            // walks back to the nearest comma, replaces everything after that comma and before the
            // separator with "*", then re-appends the suffix. "IS,S,D,3,P" becomes "IS,S,D,3,*",
            // and "IS,S,D,20ms,P\\Special" becomes "IS,S,D,20ms,*\\Special". A string with no
            // comma before that point is returned as is.
            int posSep = xrid.IndexOf(@"\\");
            if (posSep <= 0)
                posSep = xrid.Length - 1;

            // Some RIDn look like 20ms\\Special, where "special" is a
            // chip resource (i.e. one that can work with multiple blasters)
            if (posSep > 1)
            {
                lastCommaPos = posSep;
                while (lastCommaPos >= 0 && xrid[lastCommaPos] != ',')
                    lastCommaPos--;

                if (lastCommaPos >= 0)
                {
                    result = xrid.Substring(0, lastCommaPos + 1) + '*';
                    if (posSep < xrid.Length - 1)
                        result = result + xrid.Substring(posSep);
                }
            }
            return result;
        }

        /// <summary>
        /// Retrievs the IS data from the old style of source string.
        /// </summary>
        /// <param name="source">The source where separate data items are delimited by "|"</param>
        /// <param name="productName">Assigned the product name (if any)</param>
        /// <param name="packName">Assigned the package name (if any)</param>
        /// <param name="delayNum">Assigned the delay number (if any)</param>
        /// <param name="isTieType">Assigned the tie type number (if any)</param>
        /// <param name="nominal">Assigned nominal delay in ms. (if any)</param>
        public static void GetISData(string source, out string productName, out string packName, out string delayNum, out int isTieType, out double nominal)
        {
            // Missing trailing tokens default to an empty string or zero. The tie type and nominal
            // go through Convert, which uses the current culture and throws on non-numeric text. A
            // sixth token, such as GetResourceData's surface-only flag, is ignored.
            string[] tokens = source.Split('|');
            productName = ((tokens.Length > 0) ? tokens[0] : "");
            packName   = ((tokens.Length > 1) ? tokens[1] : "");
            delayNum       = ((tokens.Length > 2) ? tokens[2] : "");
            isTieType = ((tokens.Length > 3) ? Convert.ToInt32(tokens[3]) : 0);
            nominal   = ((tokens.Length > 4) ? Convert.ToDouble(tokens[4]) : 0.0);
        }
    }

    /// <summary>
    /// This class represents a wireless initiation system resource - detonator, connector, electric system
    /// This is kept only for legacy support of current library files
    /// </summary>
    [Obsolete("for legacy files only")]
    public class WirelessResource : ISResource
    {
        /// <summary>
        /// Every legacy wireless resource reports the same RID whatever its fields hold, so in
        /// RMConsumption they all share one key.
        /// </summary>
        public override string GetRID()
        {
            return ISResource.RID_WIRELESS;
        }
    }
}
