/*
 * Parses a DRMWD element, which is a measure-while-drilling record for one hole, into identity
 * fields and two forms of sample data. In the detailed form, each DetailedMWDdata record has one
 * named child element per measurement. In the compact form, a CompactMWDdata parameter list fixes
 * the column order and each sample row is a list of numbers. DRMWDType.Create drives the parse and
 * hands each part to the Create factory of its type. CompactMWDdata builds a private
 * name-to-column lookup once while parsing, and GetIndex and GetData resolve a measurement type to
 * a column through TypeToString. Nothing here writes XML.
 */
using Galmevo.SPCommon.Imports.MWD;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Galmevo.IREDES
{

    public class DRMWDType : IRpQualGenType
    {
        public IRVersion _DRMWDVersion;
        public IRVersion _DRMWDDownwCompat;
        public DRHoleID _MWDholeId;
        public IRTextShort _MWDholeName;
        public IRText _QualityReportIdRef;
        public double _SampleDistance;
        public List<DetailedMWDdata> _DetailedMWDdata = new List<DetailedMWDdata>();
        public CompactMWDdata _CompactMWDdata;

        /// <summary>
        /// Total samples across both forms, e.g. 3 detailed records plus 120 compact rows gives
        /// 123; it needs _CompactMWDdata to be set, as Create does.
        /// </summary>
        public int Count
        {
            get
            {
                return (_DetailedMWDdata.Count + _CompactMWDdata._Samples.Count);
            }
        }

        public DRMWDType()
        {
        }

        public static DRMWDType Create(XmlElement parent)
        {
            // Any other element name yields null instead of an exception, so callers can pass
            // arbitrary elements and test the result.
            if (parent.Name != "DRMWD")
                return null;
            DRMWDType dmwd = new DRMWDType();
            dmwd.PopulateFrom(parent);

            dmwd._DRMWDVersion = IRVersion.CreateFromAttribute(parent, "DRMWDVersion");
            dmwd._DRMWDDownwCompat = IRVersion.CreateFromAttribute(parent, "DRMWDDownwCompat");
            // Both spellings of the hole id element are accepted: the lower-case "holeId" form
            // wins when present, otherwise the capital-H spelling is read.
            if (parent["MWDholeId"] != null)
                dmwd._MWDholeId = DRHoleID.Create(parent, "MWDholeId");
            else
                dmwd._MWDholeId = DRHoleID.Create(parent, "MWDHoleId");
            dmwd._MWDholeName = IRTextShort.Create(parent, "MWDHoleName");
            dmwd._QualityReportIdRef = IRText.Create(parent, "QualityReportIdRef");
            dmwd._SampleDistance = IredesHelpers.GetDouble(parent, "SampleDistance");

            // Each DetailedMWDdata child becomes one record, so list order follows document order.
            var detailedmwddata = IredesHelpers.GetList(parent, "DetailedMWDdata");
            foreach (XmlNode sub in detailedmwddata)
                dmwd._DetailedMWDdata.Add(DetailedMWDdata.Create(sub as XmlElement));
            dmwd._CompactMWDdata = CompactMWDdata.Create(IredesHelpers.Get(parent, "CompactMWDdata"));

            return dmwd;
        }
    }

    public class DetailedMWDdata
    {
        public DateTime _TimeTag;
        public DRDepthTag _DepthTag;
        public IRVelocity _PenetrRate;
        public double _PercPressure;
        public double _FeedPressure;
        public double _DampPressure;
        public double _RotSpeed;
        public double _RotFlow;
        public double _RotPressure;
        public double _FlushFlow;
        public double _FlushPressure;
        public double _FeedVibrationX;
        public double _FeedVibrationY;
        public double _FeedVibrationZ;
        public double _RockDrillVibrationX;
        public double _RockDrillVibrationY;
        public double _RockDrillVibrationZ;
        public double _WaterPowUsage;
        public double _HydraulPowUsage;
        public double _TotPowUsage;
        private IROptionType _DRMWDoption;
        public double _FeedForce;

        public DetailedMWDdata()
        {
        }

        /// <summary>
        /// Copies each named child measurement into a field; TimeTag falls back to
        /// DateTime.MinValue so a record without a time is still kept.
        /// </summary>
        public static DetailedMWDdata Create(XmlElement parent)
        {
            DetailedMWDdata dmw = new DetailedMWDdata();
            dmw._TimeTag = IredesHelpers.GetDate(parent, "TimeTag", DateTime.MinValue);
            dmw._DepthTag = DRDepthTag.Create(parent, "DepthTag");
            dmw._PenetrRate = IRVelocity.Create(parent, "PenetrRate");
            dmw._PercPressure = IredesHelpers.GetDouble(parent, "PercPressure");
            dmw._FeedPressure = IredesHelpers.GetDouble(parent, "FeedPressure");
            dmw._DampPressure = IredesHelpers.GetDouble(parent, "DampPressure");
            dmw._RotSpeed = IredesHelpers.GetDouble(parent, "RotSpeed");
            dmw._RotFlow = IredesHelpers.GetDouble(parent, "RotFlow");
            dmw._RotPressure = IredesHelpers.GetDouble(parent, "RotPressure");
            dmw._FlushFlow = IredesHelpers.GetDouble(parent, "FlushFlow");
            dmw._FlushPressure = IredesHelpers.GetDouble(parent, "FlushPressure");
            dmw._FeedVibrationX = IredesHelpers.GetDouble(parent, "FeedVibrationX");
            dmw._FeedVibrationY = IredesHelpers.GetDouble(parent, "FeedVibrationY");
            dmw._FeedVibrationZ = IredesHelpers.GetDouble(parent, "FeedVibrationZ");
            dmw._RockDrillVibrationX = IredesHelpers.GetDouble(parent, "RockDrillVibrationX");
            dmw._RockDrillVibrationY = IredesHelpers.GetDouble(parent, "RockDrillVibrationY");
            dmw._RockDrillVibrationZ = IredesHelpers.GetDouble(parent, "RockDrillVibrationZ");
            dmw._WaterPowUsage = IredesHelpers.GetDouble(parent, "WaterPowUsage");
            dmw._HydraulPowUsage = IredesHelpers.GetDouble(parent, "HydraulPowUsage");
            dmw._TotPowUsage = IredesHelpers.GetDouble(parent, "TotPowUsage");
            dmw._DRMWDoption = IROptionType.Create(parent, "DRMWDoption");
            dmw._FeedForce = IredesHelpers.GetDouble(parent, "FeedForce");

            return dmw;
        }
    }

    public class MWDParam
    {
        public IRTextShort _Parameter = new IRTextShort();
        public IRTextShort _Unit = new IRTextShort();
        public IRTextShort _Full = new IRTextShort();

        public MWDParam()
        {
        }

        /// <summary>
        /// The element's first child text is the short parameter name, and the Unit and Full
        /// attributes supply the unit and the full name; CompactMWDdata prefers the full name as
        /// its lookup key.
        /// </summary>
        public static MWDParam Create(XmlElement parent)
        {
            MWDParam mwdparam = new MWDParam();
            mwdparam._Parameter = new IRTextShort(parent.FirstChild.Value);
            mwdparam._Unit = new IRTextShort(IredesHelpers.GetAttribute(parent, "Unit"));
            mwdparam._Full = new IRTextShort(IredesHelpers.GetAttribute(parent, "Full"));
            return mwdparam;
        }
    }

    public class MWDSample
    {
        public DateTime _TimeTag;
        public double _Depth;
        /// <summary>
        /// Values in the column order of CompactMWDdata._Parameters, which excludes TimeTag and
        /// DepthTag, so _Data[i] belongs to _Parameters[i].
        /// </summary>
        public double[] _Data;

        public MWDSample()
        {
        }

        public static MWDSample Create(XmlElement parent)
        {
            // Both attributes are needed for the attribute form; a row with only one of them is
            // read as all-text, with time and depth as its first two tokens.
            if (parent.Attributes["TimeTag"] != null && parent.Attributes["DepthTag"] != null)
            {
                MWDSample mwdsamp = new MWDSample();
                // RoundtripKind keeps the DateTimeKind given by the text, such as UTC for a
                // trailing Z, and invariant culture makes the dot the decimal separator on any
                // machine locale.
                mwdsamp._TimeTag = DateTime.Parse(IredesHelpers.GetAttribute(parent, "TimeTag"), null, System.Globalization.DateTimeStyles.RoundtripKind);
                mwdsamp._Depth = double.Parse(IredesHelpers.GetAttribute(parent, "DepthTag"), System.Globalization.CultureInfo.InvariantCulture);
                // Only the space character separates values, and RemoveEmptyEntries drops the gaps
                // from repeated spaces, so "3.1  40" gives [3.1, 40]; tabs and line breaks are not
                // separators.
                mwdsamp._Data = parent.FirstChild.Value.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                                                .Select(x => Convert.ToDouble(x, System.Globalization.CultureInfo.InvariantCulture)).ToArray();


                return mwdsamp;
            }

            XmlNode s = parent.FirstChild;
            // In the all-text form a row reading a time token then "12.5 3.1 40" gives depth 12.5
            // and _Data [3.1, 40].
            string[] parts = s.InnerText.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            return new MWDSample()
            {
                _TimeTag = DateTime.Parse(parts[0], null, System.Globalization.DateTimeStyles.RoundtripKind),
                _Depth = double.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture),
                _Data = parts.Skip(2).Select(x => Convert.ToDouble(x, System.Globalization.CultureInfo.InvariantCulture)).ToArray()
            };
        }
    }

    public class CompactMWDdata
    {
        public List<MWDParam> _Parameters = new List<MWDParam>();
        public List<MWDSample> _Samples = new List<MWDSample>();
        /// <summary>
        /// Maps a key to a column index shared by _Parameters and every sample's _Data. The key is
        /// the Full name, or the short name when Full is empty, with a suffix added to repeated
        /// Full names.
        /// </summary>
        private Dictionary<string, int> _Lookup = new Dictionary<string, int>();

        public CompactMWDdata()
        {
        }

        public static CompactMWDdata Create(XmlElement parent)
        {
            CompactMWDdata mwd = new CompactMWDdata();
            XmlElement tparams = IredesHelpers.Get(parent, "MWDparams");
            // Without an MWDparams element nothing else is read, so the result has no parameters
            // and no samples even if sample rows exist.
            if (tparams != null)
            {
                var tparam = IredesHelpers.GetList(tparams, "Parameter");
                foreach (XmlNode sub in tparam)
                {
                    MWDParam mwdp = MWDParam.Create((XmlElement)sub);
                    // TimeTag and DepthTag are left out because MWDSample keeps them in their own
                    // fields; listing them here would shift every data index.
                    if ((mwdp._Parameter.Value != "DepthTag") && (mwdp._Parameter.Value != "TimeTag"))
                        mwd._Parameters.Add(mwdp);
                }
                for (int i = 0; i < mwd._Parameters.Count; ++i)
                {
                    string key = mwd._Parameters[i]._Full.Value;
                    // A parameter named RotSpeed with no Full attribute is found under "RotSpeed".
                    if (key == "")
                        mwd._Lookup.Add(mwd._Parameters[i]._Parameter.Value, i);
                    else
                    {
                        // Parameters FeedVibrationX and FeedVibrationY, both with Full name
                        // FeedVibration, get the keys "FeedVibration" and
                        // "FeedVibration|FeedVibrationY", so the plain key points at the first
                        // column.
                        if (mwd._Lookup.ContainsKey(key))
                            key = key + "|" + mwd._Parameters[i]._Parameter.Value;
                        // Dictionary.Add throws ArgumentException when the key is already taken,
                        // e.g. a column that repeats both the Full and the short name of an
                        // earlier one.
                        mwd._Lookup.Add(key, i);
                    }
                }
                // Rows come from Samples elements; the singular Sample name is tried only when
                // none are found.
                var samples = IredesHelpers.GetList(parent, "Samples");
                if (samples.Count == 0)
                    samples = IredesHelpers.GetList(parent, "Sample");
                foreach (XmlNode sub in samples)
                    mwd._Samples.Add(MWDSample.Create((XmlElement)sub));
            }

            return mwd;
        }
        /// <summary>
        /// Gives the lookup key for a measurement type; any type not listed maps to the empty
        /// string, which GetIndex and GetData then look up like any other key.
        /// </summary>
        public static String TypeToString(SPMwdData.MwdDataType type)
        {
            switch (type)
            {
                case SPMwdData.MwdDataType.PenetrRate: return "PenetrRate";
                case SPMwdData.MwdDataType.PercPressure: return "PercPressure";
                case SPMwdData.MwdDataType.FeedPressure: return "FeedPressure";
                case SPMwdData.MwdDataType.DampPressure: return "DampPressure";
                case SPMwdData.MwdDataType.RotSpeed: return "RotSpeed";
                case SPMwdData.MwdDataType.RotFlow: return "RotFlow";
                case SPMwdData.MwdDataType.RotPressure: return "RotPressure";
                case SPMwdData.MwdDataType.FlushFlow: return "FlushFlow";
                case SPMwdData.MwdDataType.FlushPressure: return "FlushPressure";
                case SPMwdData.MwdDataType.FeedVibration: return "FeedVibration";
                case SPMwdData.MwdDataType.RockDrillVibration: return "RockDrillVibration";
                case SPMwdData.MwdDataType.WaterPowUsage: return "WaterPowUsage";
                case SPMwdData.MwdDataType.HydraulPowUsage: return "HydraulPowUsage";
                case SPMwdData.MwdDataType.TotPowUsage: return "TotPowUsage";
                case SPMwdData.MwdDataType.FeedForce: return "FeedForce";
                default: return "";
            }
        }

        /// <summary>
        /// Inverse of TypeToString for its fifteen names; matching is exact and case-sensitive, and
        /// any other text, or null, throws ArgumentException.
        /// </summary>
        public static SPMwdData.MwdDataType StringToType(String type)
        {
            if (type == "PenetrRate")
                return SPMwdData.MwdDataType.PenetrRate;
            if (type == "PercPressure")
                return SPMwdData.MwdDataType.PercPressure;
            if (type == "FeedPressure")
                return SPMwdData.MwdDataType.FeedPressure;
            if (type == "DampPressure")
                return SPMwdData.MwdDataType.DampPressure;
            if (type == "RotSpeed")
                return SPMwdData.MwdDataType.RotSpeed;
            if (type == "RotFlow")
                return SPMwdData.MwdDataType.RotFlow;
            if (type == "RotPressure")
                return SPMwdData.MwdDataType.RotPressure;
            if (type == "FlushFlow")
                return SPMwdData.MwdDataType.FlushFlow;
            if (type == "FlushPressure")
                return SPMwdData.MwdDataType.FlushPressure;
            if (type == "FeedVibration")
                return SPMwdData.MwdDataType.FeedVibration;
            if (type == "RockDrillVibration")
                return SPMwdData.MwdDataType.RockDrillVibration;
            if (type == "WaterPowUsage")
                return SPMwdData.MwdDataType.WaterPowUsage;
            if (type == "HydraulPowUsage")
                return SPMwdData.MwdDataType.HydraulPowUsage;
            if (type == "TotPowUsage")
                return SPMwdData.MwdDataType.TotPowUsage;
            if (type == "FeedForce")
                return SPMwdData.MwdDataType.FeedForce;
            throw new ArgumentException();
        }

        /// <summary>
        /// Column index for the type, or -1 when the file has no column under its key.
        /// </summary>
        public int GetIndex(SPMwdData.MwdDataType type)
        {
            string key = TypeToString(type);
            if (_Lookup.ContainsKey(key))
                return _Lookup[key];
            return -1;
        }
        /// <summary>
        /// One value of row recNum, or 0 when no column matches, so a missing column reads like a
        /// zero measurement; recNum must be a valid index into _Samples.
        /// </summary>
        public double GetData(int recNum, SPMwdData.MwdDataType type)
        {
            string key = TypeToString(type);
            if (!_Lookup.ContainsKey(key))
                return 0;

            int eidx = _Lookup[key];
            return _Samples[recNum]._Data[eidx];
        }

        /// <summary>
        /// Raw-key lookup, which also reaches suffixed keys such as "FeedVibration|FeedVibrationY"
        /// that no measurement type maps to.
        /// </summary>
        public double GetData(int recNum, string s)
        {
            if (!_Lookup.ContainsKey(s))
                return 0;

            int eidx = _Lookup[s];
            return _Samples[recNum]._Data[eidx];
        }
    }
}
