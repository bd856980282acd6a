using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

using Calnoza.Utils.IO;

using C5;

using Galmevo.CommonDesign;
using static Galmevo.CommonDesign.CDDefinitions;
using Galmevo.CommonDesign.Classes;
using Galmevo.RMLibrary;

namespace Galmevo.SPCommon
{
    [XSerializable]
    public class IkonDetUpData : ICloneable, IXmlSerializable
    {
        #region Private variables
            private byte _Flag;				// missing, extra & leaky flags
            private string _RowID;				// X and Y characters of hole coordinates, ie, "A" in A5
            private int _HoleID;				// 9999 (integer part) of hole coordinates
            private string _HoleSID;            // Use string to store hole ids, for those with text following, for future proofing when text etc is in holeid

            private Guid? _HoleGuid;            // Unique GUID of the hole given by the check in device

            private int _DetNum;				// Detonator ID in the hole
            private int _DetNr;					// Detonator ID in the downhole harness
            private uint _DetID;				// Unique ID of the detonator
            private double _Delay;				// Delay number of the detonator
            private byte _DetStatus;			// Detonator status value from the ikon log file
            private byte _DetStatus2;			// Detonator status value from the ikon log file
            private double _Leakage;			// Leakage value recorded in the log file
            private int _Sequence;				// Expected detonation sequence order in pattern
            
            // On import, which detonator index this detonator was assigned to (if any).
            // It is used to break ties if 2 logger 1 detonators have the same unique id.
            // Set to -1 on import, if the logger 1 detonator was not assigned to the same index as another detonator.
            private int _DetIndex;              

            private string _Notes;				// Holds any notes which would help for debugging
            private int _Format;				// record format
            private int _ProgramStatus;			// Programming status of the detonators (after a programming event)
            private string _HoleString;		    // Auto generated row + hole
            private double _Latitude;			// Hole latitude
            private double _Longitude;			// Hole longitude
            private DateTime? _Timestamp;		// Time at which the action occurred (downlogging, programming etc)

            private byte _ExtraFlag;            // Extended flags for IKON II

            private EBSLoggerType _loggerType;  // Which logger we are using curently (EBS1 or EBS2)

            // Logger II specific data....
            private rootPatternBlasterLoggerHoleDetFlags _loggerIIDetFlags;
            private rootPatternBlasterLoggerHoleDetTestResult _loggerIIDetTestResult;
            private string _loggerIIDetStatus;
            private bool _loggerIIDetExtraHole;
            private bool _loggerIIDetDeletedHole;

            // Drx Name is used for storing EBD drx file name so that determine which resistance table and coordinates set to use, Not stored in logger file.
            private string _DrxID;
            private string _BoosterID;

            private int _DeckNum;		    	//ONLYtoScript v6.x - only used by scripts: deck number of the charge the detonator is on
            private double _Depth;				//ONLYtoScript v6.x - only used by scripts: depth of the detonator
            private InitPointPosition _DetPosition; //ONLYtoScript v6.x - only used by scripts: is this a top, bottom, ferrule or unknown
            private int _ChargeNum;				//ONLYtoScript v6.x - only used by scripts: charge number in the linked list of the charge chain
            #endregion

            #region Public properties
            public EBSLoggerType LoggerType
            {
                get { return _loggerType;}
                set { _loggerType = value;}
            }

            /// <summary>
            /// Converts IKON and IKON II detonator status flag
            /// to DetStatus type
            /// </summary>

            public byte Flag
            {
                get
                {
                    byte retVal;
                    // With logger II data, or Format 4 and above, the flag is derived from the
                    // logger II flags. Missing takes priority over Extra, and Extra maps to 32.
                    // Only the older formats return the stored byte.
                    if (_loggerType == EBSLoggerType.IKON_LOGGER_II || (Format >= 4))
                    {
                        if (_loggerIIDetFlags.IsNull ())
                        {
                            retVal = 0;
                        }
                        else if (_loggerIIDetFlags.Missing != rootPatternBlasterLoggerHoleDetFlagsMissing.NotMissing)
                        {
                            retVal = SPEBSLogger2Mapping.MissingFlagFromLoggerII (_loggerIIDetFlags.Missing);
                        }
                        else if (_loggerIIDetFlags.Extra)
                        {
                            retVal = 32;
                        }
                        else
                        {
                            retVal = 0;
                        }
                    }
                    else
                    {
                        retVal = _Flag;
                    }
                    return retVal;
                }
                set { _Flag = value; }
            }

            /// <summary>
            /// Used by some scripts....
            /// This property summarises the logger II flags, but for
            /// IKON Classic /II formats it will return the Extra, Leaky and Missing flag descriptions
            /// </summary>
            public string LoggerIIDetFlagSummary
            {
                get
                {
                    // Builds a comma separated list in a fixed order: extra hole, missing reason,
                    // extra detonator, leaky. The result is empty when none of these apply.
                    string res = _loggerIIDetExtraHole ? Properties.StrResources.stExtraHole : string.Empty;
                    string missing = LoggerIIDetMissingFlagDescription ();
                    if (missing.IsNotNullOrEmpty ())
                    {
                        if (res.IsNotNullOrEmpty ())
                        {
                            res += ", ";
                        }
                        res += missing;
                    }

                    if (_loggerIIDetFlags.IsNotNull ())
                    {
                        if (_loggerIIDetFlags.Extra)
                        {
                            if (res.IsNotNullOrEmpty ())
                            {
                                res += ", ";
                            }
                            res += Properties.StrResources.stExtraDet;
                        }

                        if (_loggerIIDetFlags.Leaky)
                        {
                            if (res.IsNotNullOrEmpty ())
                            {
                                res += ", ";
                            }
                            res += Properties.StrResources.stLeakage;
                        }
                    }

                    return res;
                }
            }

            /// <summary>
            /// Used by some scripts....
            /// Returns the description of the logger II test result
            /// </summary>
            public string LoggerIIDetStatusSummary
            {
                get
                {
                    return LoggerIIDetTestResultDescription;
                }
            }

            public string LoggerIIDetMissingFlagDescription (List <rootPatternBlasterLoggerHoleDetFlagsMissing> ignoreFlags = null)
            {
                if (_loggerIIDetFlags.IsNull ())
                {
                    return string.Empty;
                }

                // Missing reasons listed in ignoreFlags are reported as empty text, the same as
                // having no reason.
                if (ignoreFlags.IsNotNull () && ignoreFlags.Contains (_loggerIIDetFlags.Missing))
                {
                    return string.Empty;
                }
                switch (_loggerIIDetFlags.Missing)
                {
                    case rootPatternBlasterLoggerHoleDetFlagsMissing.NotMissing:
                        return "";
                    case rootPatternBlasterLoggerHoleDetFlagsMissing.Missing:
                        return Properties.StrResources.stMissingDet;
                    case rootPatternBlasterLoggerHoleDetFlagsMissing.Blocked:
                        return Properties.StrResources.stBlockedHole;
                    case rootPatternBlasterLoggerHoleDetFlagsMissing.NotDrilled:
                        return Properties.StrResources.stNotDrilled;
                    case rootPatternBlasterLoggerHoleDetFlagsMissing.CannotLog:
                        return Properties.StrResources.stCannotLog;
                    case rootPatternBlasterLoggerHoleDetFlagsMissing.Deleted:
                        return Properties.StrResources.stDetDeleted;
                    case rootPatternBlasterLoggerHoleDetFlagsMissing.NotLogged:
                        return Properties.StrResources.stNotLogged;
                    default:
                        return "";
                }
            }

            public string LoggerIIDetTestResultDescription
            {
                get
                {
                    // If the test result is null, this returns an empty string; any unlisted value
                    // reads as Unknown.
                    if (_loggerIIDetTestResult.IsNull())
                    {
                        return "";
                    }

                    switch (_loggerIIDetTestResult)
                    {
                        case rootPatternBlasterLoggerHoleDetTestResult.Ok:
                            return Properties.StrResources.stDetOk;
                        case rootPatternBlasterLoggerHoleDetTestResult.NoReply:
                            return Properties.StrResources.stNoReply;
                        case rootPatternBlasterLoggerHoleDetTestResult.Faulty:
                            return Properties.StrResources.stFaultyDet;
                        case rootPatternBlasterLoggerHoleDetTestResult.NotTested:
                            return Properties.StrResources.stNotTested;
                        case rootPatternBlasterLoggerHoleDetTestResult.NotProg:
                            return Properties.StrResources.stNotProgrammed;
                        case rootPatternBlasterLoggerHoleDetTestResult.DataError:
                            return Properties.StrResources.stDataError;
                        case rootPatternBlasterLoggerHoleDetTestResult.LowVolt:
                            return Properties.StrResources.stCapVoltsLow;
                        case rootPatternBlasterLoggerHoleDetTestResult.Prog:
                            return Properties.StrResources.stDetProgrammed;
                        case rootPatternBlasterLoggerHoleDetTestResult.Unlogged:
                            return Properties.StrResources.stNotLogged;
                        case rootPatternBlasterLoggerHoleDetTestResult.Undefined:
                            return Properties.StrResources.stUnknown;
                        case rootPatternBlasterLoggerHoleDetTestResult.Fusehead:
                            return Properties.StrResources.stFaultyFusehead;
                        case rootPatternBlasterLoggerHoleDetTestResult.Testing:
                            return Properties.StrResources.stTestingConnection;
                        case rootPatternBlasterLoggerHoleDetTestResult.CommWarning:
                            return Properties.StrResources.stCommWarning;
                        case rootPatternBlasterLoggerHoleDetTestResult.DetLowVolt:
                            return Properties.StrResources.stDetLowVolt;
                        default:
                            return Properties.StrResources.stUnknown;
                    }
                }
            }

            public bool IsPartOfExtraHole
            {
                get 
                {
                    // RockmasterEBS is included here but not in Flag or ExtraFlag, so this
                    // property can be true while those still use the stored bytes.
                    return (
                        _loggerType == EBSLoggerType.IKON_LOGGER_II ||
                        _loggerType == EBSLoggerType.RockmasterEBS ||
                        _Format >= 4) && 
                        _loggerIIDetExtraHole;
                }
            }

            /// <summary>
            /// Converts the logger II flags to the IKON II extra flag bits
            /// </summary>
            public byte ExtraFlag
            {
                get 
                { 
                    byte retVal;

                    // In logger II mode the extra byte is derived. If a missing reason is set, an
                    // extra hole gives 16 and an extra detonator gives 8. Without a missing reason
                    // these are 33 and 32. An extra hole takes priority over an extra detonator.
                    if (_loggerType == EBSLoggerType.IKON_LOGGER_II || (Format >= 4))
                    {
                        if (_loggerIIDetFlags.IsNull() && !_loggerIIDetExtraHole)
                        {
                            retVal = 0;
                        }
                        else if (_loggerIIDetFlags.IsNotNull() && _loggerIIDetFlags.Missing != rootPatternBlasterLoggerHoleDetFlagsMissing.NotMissing)
                        {
                            if (_loggerIIDetExtraHole)
                            {
                                retVal = 16;
                            }
                            else if (_loggerIIDetFlags.Extra)
                            {
                                retVal = 8;
                            }
                            else
                            {
                                retVal = 0;
                            }
                        }
                        else
                        {
                            if (_loggerIIDetExtraHole)
                            {
                                retVal = 33;
                            }
                            else if (_loggerIIDetFlags.IsNotNull() && _loggerIIDetFlags.Extra)
                            {
                                retVal = 32;
                            }
                            else
                            {
                                retVal = 0;
                            }
                        }
                    }
                    else
                    {
                        // The setter only stores the raw byte, so in logger II mode a value that
                        // is set is not what the getter returns.
                        retVal = _ExtraFlag;
                    }
                    return retVal;
                }
                set 
                { 
                    _ExtraFlag = value; 
                }
            }

            public string RowID
            {
                get { return _RowID; }
                set { _RowID = value; }
            }

            public int HoleID
            {
                get { return _HoleID; }
                set { _HoleID = value; }
            }

            public string HoleSID
            {
                get { return _HoleSID; }
                set { _HoleSID = value; }
            }

            public Guid? HoleGuid
            {
                get { return _HoleGuid; }
                set { _HoleGuid = value; }
            }

            public int DetNum
            {
                get { return _DetNum; }
                set { _DetNum = value; }
            }

            public int DetNr
            {
                get { return _DetNr; }
                set { _DetNr = value; }
            }

            public uint DetID
            {
                get { return _DetID; }
                set { _DetID = value; }
            }

            public double Delay
            {
                get { return _Delay; }
                set { _Delay = value; }
            }

            public byte DetStatus
            {
                get { return _DetStatus; }
                set { _DetStatus = value; }
            }

            public byte DetStatus2
            {
                get { return _DetStatus2; }
                set { _DetStatus2 = value; }
            }

            public double Leakage
            {
                get { return _Leakage; }
                set { _Leakage = value; }
            }

            public int SequenceNum
            {
                get { return _Sequence; }
                set { _Sequence = value; }
            }

            public int DetIndex
            {
                get { return _DetIndex; }
                set { _DetIndex = value; }
            }

            /// <summary>
            /// property used to suggest if EBS detonator complies with PB data.
            /// </summary>
            public string Notes
            {
                get { return _Notes; }
                set { _Notes = value; }
            }

            public int Format
            {
                get { return _Format; }
                set { _Format = value; }
            }

            public int ProgramStatus
            {
                get { return _ProgramStatus; }
                set { _ProgramStatus = value; }
            }

            public int DeckNum
            {
                get { return _DeckNum; }
                set { _DeckNum = value; }
            }

            public double Depth
            {
                get { return _Depth; }
                set { _Depth = value; }
            }

            public InitPointPosition DetPosition
            {
                get { return _DetPosition; }
                set { _DetPosition = value; }
            }

            public int ChargeNum
            {
                get { return _ChargeNum; }
                set { _ChargeNum = value; }
            }

            /// <summary>
            /// Read write method not very efficient as recallculated each time but easier for
            /// other code to read. Writing for legacy reasons, so we don't need to assign holestring on all imports.
            /// </summary>
            public string HoleString
            {
                get
                {
                    // A stored HoleString takes priority. Otherwise it is built from the trimmed
                    // row plus the hole number, so "A " and 5 give "A5". It is null only when both
                    // the stored string and the row are null.
                    if (string.IsNullOrEmpty(_HoleString))
                    {
                        if (_RowID != null)
                        {
                            return (_RowID.Trim() + _HoleID.ToString());
                        }
                        else
                        {
                            return _HoleString;
                        }
                    }
                    else
                    {
                        return _HoleString;
                    }
                }
                set
                {
                    this.SetHoleString(value);
                }
            }

            /// <summary>
            /// Returns a unique hole id
            /// </summary>
            public string UniqueHoleId
            {
                get
                {
                    // Logger II holes are identified by GUID, which is empty text if none is set.
                    // Other loggers use the hole string.
                    if (LoggerType == EBSLoggerType.IKON_LOGGER_II)
                    {
                        return HoleGuid == null ? string.Empty : HoleGuid.Value.ToString();
                    }
                    return HoleString;
                }
            }

            public double Latitude
            {
                get { return _Latitude; }
                set { _Latitude = value; }
            }

            public double Longitude
            {
                get { return _Longitude; }
                set { _Longitude = value; }
            }

            public DateTime? Timestamp
            {
                get { return _Timestamp; }
                set { _Timestamp = value; }
            }

            public string LoggerIIDetStatus
            {
                get { return _loggerIIDetStatus; }
                set { _loggerIIDetStatus = value; }
            }

            public rootPatternBlasterLoggerHoleDetFlags LoggerIIDetFlags
            {
                get { return _loggerIIDetFlags; }
                set { _loggerIIDetFlags = value; }
            }

            public rootPatternBlasterLoggerHoleDetTestResult LoggerIIDetTestResult
            {
                get { return _loggerIIDetTestResult; }
                set { _loggerIIDetTestResult = value; }
            }

            public bool LoggerIIDetExtraHole
            {
                get { return _loggerIIDetExtraHole; }
                set { _loggerIIDetExtraHole = value; }
            }

            public bool LoggerIIDetDeletedHole
            {
                get { return _loggerIIDetDeletedHole; }
                set { _loggerIIDetDeletedHole = value; }
            }

            public string DrxID
            {
                get { return _DrxID; }
                set { _DrxID = value; }
            }

            public string BoosterID
            {
                get { return _BoosterID; }
                set { _BoosterID = value; }
            }

            public string WgExceptionType
            {
                get { return _WgExceptionType; }
                set { _WgExceptionType = value; }
            }

            public string WgExceptionComment
            {
                get { return _WgExceptionComment; }
                set { _WgExceptionComment = value; }
            }

            public string WgExceptionReason
            {
                get { return _WgExceptionReason; }
                set { _WgExceptionReason = value; }
            }

            public EncoderData.WebGenTestResultType WgTestResult
            {
                get { return _WgTestResult; }
                set { _WgTestResult = value; }
            }

            // Added for webGen exceptions per detonator.
            private string _WgExceptionType = string.Empty;
            private string _WgExceptionComment = string.Empty; /*!< \brief private variables to store webGen supplied exception data.*/
            private string _WgExceptionReason = string.Empty;
            private EncoderData.WebGenTestResultType _WgTestResult;
            #endregion

            /// <summary>
            /// Default constructor.
            /// </summary>
            public IkonDetUpData()
            {
                _Notes = "";
            }

            /// <summary>
            /// Full constructor
            /// </summary>
            /// <param name="flag">detonator flag</param>
            /// <param name="rowID">row</param>
            /// <param name="holeID">hole id</param>
            /// <param name="holeSID">hole id</param>
            /// <param name="detNum">detnum</param>
            /// <param name="detNr">detnr</param>
            /// <param name="detID">det unique id</param>
            /// <param name="delay">det delay</param>
            /// <param name="detStatus">det status</param>
            /// <param name="detStatus2">det status2</param>
            /// <param name="leakage">leakage</param>
            /// <param name="sequence">sequence number</param>
            /// <param name="programStatus">program status</param>
            /// <param name="format">format</param>
            /// <param name="holestring">holestring</param>
            /// <param name="latitude">latitude</param>
            /// <param name="longitude">longitude</param>
            /// <param name="timestamp">timestamp</param>
            /// <param name="holeGuid">hole guid</param>
            /// <param name="loggerIIDetStatus">det status</param>
            /// <param name="loggerIIDetFlags">er flags</param>
            /// <param name="loggerIIDetTestResult">er test result</param>
            /// <param name="loggerIIDetExtraHole">extra hole</param>
            /// <param name="loggerIIDetDeletedHole">whether hole was deleted</param>
            /// <param name="drx"></param>
            /// <param name="drxID">drx id</param>
            /// <param name="boosterID">booster id</param>
            /// <param name="deckNum">deck</param>
            /// <param name="detPosition">position</param>
            /// <param name="detDepth">depth</param>
            /// <param name="chargeNum">charge num</param>
            /// <param name="loggerType">IKON, IKON II or III</param>
            /// <param name="wgExceptionType">webgen exception type</param>
            /// <param name="wgExceptionComment">webgen comment/message</param>
            /// <param name="wgExceptionReason">webgen reason</param>
            public IkonDetUpData
            (
                ushort flag,
                string rowID,
                int holeID,
                string holeSID,
                int detNum,
                int detNr,
                uint detID,
                double delay,
                byte detStatus,
                byte detStatus2,
                double leakage,
                int sequence,
                int programStatus,
                int format,
                string holestring,
                double latitude,
                double longitude,
                EBSLoggerType loggerType,
                DateTime? timestamp,
                Guid? holeGuid = null,
                string loggerIIDetStatus = null,
                rootPatternBlasterLoggerHoleDetFlags loggerIIDetFlags = null,
                rootPatternBlasterLoggerHoleDetTestResult? loggerIIDetTestResult = null,
                bool? loggerIIDetExtraHole = null,
                bool? loggerIIDetDeletedHole = null,
                string drx = null,
                string drxID = null,
                string boosterID = null,
                int deckNum = -1,
                InitPointPosition detPosition = InitPointPosition.Bottom,
                double detDepth = 0.0,
                int chargeNum = 0,
                string wgExceptionType = "",
                string wgExceptionComment = "",
                string wgExceptionReason = "",
                EncoderData.WebGenTestResultType wgTestResult = EncoderData.WebGenTestResultType.OK
            )
            {
                // Low byte of flag is the detonator status flag
                _Flag = (byte)(flag & 0xFF);

                // High byte of the flag is the IKON 2 status flags
                _ExtraFlag = (byte)(flag >> 8);

                // Remove any characters added by IKON2 and check for null string
                if (rowID.StartsWith("@") == true)
                {
                    if (rowID.Length > 1)
                    {
                        _RowID = rowID.Substring(1);
                    }
                    else
                    {
                        _RowID = "";
                    }
                }
                else
                {
                    _RowID = rowID;
                }

                _HoleID = holeID;
                _HoleGuid = holeGuid;
                _DetNum = detNum;
                _DetNr = detNr;
                _DetID = detID;
                _Delay = delay;
                _DetStatus = detStatus;
                _DetStatus2 = detStatus2;
                _Leakage = leakage;
                _Sequence = sequence;
                _Format = format;
                _ProgramStatus = programStatus;
                _Notes = "";
                _HoleString = holestring;
                _Latitude = latitude;
                _Longitude = longitude;
                _Timestamp = timestamp;

                _loggerType = loggerType;
                _loggerIIDetStatus = loggerIIDetStatus;
                _loggerIIDetFlags = loggerIIDetFlags;
                // A test result that is not supplied defaults to NotTested, and the hole flags
                // default to false.
                _loggerIIDetTestResult = (loggerIIDetTestResult ?? rootPatternBlasterLoggerHoleDetTestResult.NotTested);
                _loggerIIDetExtraHole = (loggerIIDetExtraHole ?? false);
                _loggerIIDetDeletedHole = (loggerIIDetDeletedHole ?? false);

                _DrxID = drxID;
                _BoosterID = boosterID;
                _DeckNum = deckNum;
                _DetPosition = detPosition;
                _Depth = detDepth;
                _ChargeNum = chargeNum;
                _HoleSID = holeSID;
                _WgExceptionComment = wgExceptionComment;
                _WgExceptionReason = wgExceptionReason;
                _WgExceptionType = wgExceptionType;
                _WgTestResult = wgTestResult;

                // populate logger ii flags
                if (_WgExceptionType == "MISSING_DET")
                {
                    _loggerIIDetFlags = _loggerIIDetFlags ?? new rootPatternBlasterLoggerHoleDetFlags ();
                    if (_WgExceptionReason == "BLOCKED_HOLE")
                    {
                        _loggerIIDetFlags.Missing |= rootPatternBlasterLoggerHoleDetFlagsMissing.Blocked;
                    }
                    else if (_WgExceptionReason == "NOT_DRILLED")
                    {
                        _loggerIIDetFlags.Missing |= rootPatternBlasterLoggerHoleDetFlagsMissing.NotDrilled;
                    }
                    else if (_WgExceptionReason == "DELETED")
                    {
                        _loggerIIDetFlags.Missing |= rootPatternBlasterLoggerHoleDetFlagsMissing.Deleted;
                    }
                    else if (_WgExceptionReason == "CANNOT_LOG")
                    {
                        _loggerIIDetFlags.Missing |= rootPatternBlasterLoggerHoleDetFlagsMissing.CannotLog;
                    }
                    else
                    {
                        _loggerIIDetFlags.Missing |= rootPatternBlasterLoggerHoleDetFlagsMissing.Missing;
                    }
                }
                if (_WgExceptionType == "MISSING_HOLE")
                {
                    _loggerIIDetFlags = _loggerIIDetFlags ?? new rootPatternBlasterLoggerHoleDetFlags ();
                    if (_WgExceptionReason == "BLOCKED_HOLE")
                    {
                        _loggerIIDetFlags.Missing |= rootPatternBlasterLoggerHoleDetFlagsMissing.Blocked;
                        // Each return ends the constructor early. Any setup added after this block
                        // would be skipped for missing holes.
                        return;
                    }
                    if (_WgExceptionReason == "NOT_DRILLED")
                    {
                        _loggerIIDetFlags.Missing |= rootPatternBlasterLoggerHoleDetFlagsMissing.NotDrilled;
                        return;
                    }
                    if (_WgExceptionReason == "DELETED")
                    {
                        _loggerIIDetFlags.Missing |= rootPatternBlasterLoggerHoleDetFlagsMissing.Deleted;
                        return;
                    }
                    if (_WgExceptionReason == "CANNOT_LOG")
                    {
                        _loggerIIDetFlags.Missing |= rootPatternBlasterLoggerHoleDetFlagsMissing.CannotLog;
                        return;
                    }
                    _loggerIIDetFlags.Missing |= rootPatternBlasterLoggerHoleDetFlagsMissing.Missing;

                }
            }

            /// <summary>
            /// returns DateTime give leadin of bytearray
            /// </summary>
            /// <param name="b"></param>
            /// <returns></returns>
            private DateTime GetDateTime(byte[] b)
            {
                // Builds a little-endian 32 bit seconds count from the first 4 bytes. It is
                // signed, so a top byte of 0x80 or more gives a date before 1970.
                int timestamp = b[3];
                timestamp = (timestamp << 8) + b[2];
                timestamp = (timestamp << 8) + b[1];
                timestamp = (timestamp << 8) + b[0];

                // The DateTime has no kind set, so the result is neither tagged as UTC nor as
                // local time.
                DateTime unixStart = new DateTime (1970, 1, 1, 0, 0, 0);
                return unixStart.AddSeconds (timestamp);
            }

            private void SetHoleString(string value)
            {
                _HoleString = value;    // Ensure to actually set this property!
            }


            /// <summary>
            /// Fills this detonator from a logger II hole detonator record
            /// </summary>
            /// <param name="detonator"></param>
            /// <param name="hole"></param>
            /// <param name="program"></param>
            public void Populate(rootPatternBlasterLoggerHoleDet detonator, rootPatternBlasterLoggerHole hole,  int program)
            {
                // Marks the record as Format 4, which makes Flag, ExtraFlag and IsPartOfExtraHole
                // use the logger II flags.
                Format = 4;

                // A RimId of "unlogged" gives detonator id 0; any other value is parsed as hex.
                DetID = (uint)(detonator.RimId != "unlogged" ? detonator.RimId.FromHexToUInt() : 0);

                SequenceNum = (int)detonator.Order;
               
                string holeStr = hole.Name;
                string rowId = null;
                uint holeId = 0;

                // rowID, holeID, holeSId
                BaseHole.IsValidLoggerIIHoleName(ref holeStr, out rowId, out holeId, false);
                
                _HoleString = holeStr;
                // Guid.Parse throws if the hole UUID is missing or malformed.
                HoleGuid = Guid.Parse(hole.UUID);

                DetNr = (int)detonator.Order;
                // An unassigned delay is stored as the maximum firing time, so it sorts after
                // every real delay.
                Delay = detonator.Delay == "unassigned" ? BaseNode.MAX_FIRING_TIME : Convert.ToDouble(detonator.Delay);

                Timestamp = detonator.TimestampSpecified ? detonator.Timestamp : new Nullable<DateTime>();
                LoggerIIDetStatus = detonator.Status;
                LoggerIIDetFlags = detonator.Flags;
                LoggerIIDetTestResult = detonator.TestResult;
                LoggerIIDetExtraHole = hole.Extra;
                
                if (detonator.Position != null)
                {
                    // (int)10e6 is 100000000, so logger II positions are scaled by 1e-8, unlike
                    // the 1e-7 used by the binary format.
                    Latitude = Convert.ToDouble(detonator.Position.Lat) / (int) 10e6;
                    Longitude = Convert.ToDouble(detonator.Position.Long) / (int) 10e6;
                }

            }

            /// <summary>
            /// Read IKON and IKON II file data structures
            /// </summary>
            /// <param name="bs">byte array containing data</param>
            /// <param name="format">data format</param>
            /// <param name="program">data program</param>
            public void ReadByteStream(ByteArrayStream bs, int format, int program)
            {
                _Format = format;
                // IKONII records are fixed-width: every numeric field is a 4 byte word and the
                // hole name is 16 bytes, so each read must keep its place or every later field is
                // shifted.
                if (format == (int)DataFormat.IKONII)
                {
                    DetID = bs.ReadUInt32();
                    _HoleString = SPEBSLeadin.GetString(bs.ReadBytes(16));
                    DetNum = (int)bs.ReadUInt32();
                    DetNr = (int)bs.ReadUInt32();
                    // Skips a 4 byte word in the record; the order of reads has to match the file
                    // layout exactly.
                    bs.MoveForward(4);
                    Delay = (int)bs.ReadUInt32();
                    // Only the first 4 of the 8 timestamp bytes are used by GetDateTime, as
                    // seconds since 1970, so a stored 86400 becomes 2 January 1970 00:00.
                    Timestamp = GetDateTime(bs.ReadBytes(8));
                    _DetStatus2 = (byte)bs.ReadUInt32();
                    // The flag word packs two bytes: the low byte is the detonator flag and the
                    // next byte is the extended flag, so 0x0120 gives Flag 0x20 and ExtraFlag
                    // 0x01.
                    uint flag = bs.ReadUInt32();
                    _Flag = (byte)(flag & 0xFF);
                    _ExtraFlag = (byte)((flag >> 8) & 0xFF);
                    _DetStatus = (byte)bs.ReadUInt32();
                    // The raw word is kept unscaled here, while WriteByteStream multiplies Leakage
                    // by 1e6 on the way out.
                    _Leakage = Convert.ToDouble(bs.ReadUInt32());
                    bs.MoveForward(4);
                    // Coordinates are stored as unsigned integers in units of 1e-7 degrees, so
                    // 1234567890 reads as 123.456789. Being unsigned, they only carry values of
                    // zero or more.
                    _Latitude = Convert.ToDouble(bs.ReadUInt32()) / 10000000.0;
                    _Longitude = Convert.ToDouble(bs.ReadUInt32()) / 10000000.0;
                    bs.MoveForward(4);
                }
                else
                {
                    // The older formats are byte packed: flag, 4 character row, 16 bit hole
                    // number, then single bytes for the detonator numbers.
                    _Flag = bs.ReadByte();
                    _ExtraFlag = 0;
                    _RowID = bs.ReadString(4);
                    _HoleID = bs.ReadWord();
                    // These formats have no text hole id, so the numeric hole becomes HoleSID, for
                    // example 42 gives "42".
                    _HoleSID = _HoleID.ToString();

                    DetNum = bs.ReadByte();
                    DetNr = bs.ReadByte();
                    DetID = bs.ReadUInt32();
                    Delay = bs.ReadWord();
                    DetStatus = bs.ReadByte();
                    DetStatus2 = bs.ReadByte();
                    // In IKONTime files the top bit of Status2 is a leak marker, so Leakage
                    // becomes 1 or 0. Other formats take the whole Status2 byte as the leakage
                    // value.
                    if (format == (int)DataFormat.IKONTime)
                    {
                        if ((_DetStatus2 & 0x80) == 0x80)
                        {
                            _Leakage = 1.0;
                        }
                        else
                        {
                            _Leakage = 0;
                        }
                    }
                    else
                    {
                        Leakage = Convert.ToDouble(DetStatus2);
                    }
                    ProgramStatus = program;
                }
            }

            /// <summary>
            /// Writes the detonator data in the given format.
            /// HoleString must be set externally in order to write out the hole string
            /// </summary>
            /// <param name="bs"></param>
            public void WriteByteStream(ByteArrayStream bs, int format)
            {
                // The IKONII write is the download record (64 bytes). The logger's log record that
                // ReadByteStream parses is laid out differently (76 bytes, with skip words and a
                // second status word), so the two are not mirrors.
                if (format == (int)DataFormat.IKONII)
                {
                    bs.WriteUInt32(DetID);
                    bs.WriteBytes(SPEBSLeadin.ASCIIString(HoleString, 16), 16);
                    bs.WriteUInt32((uint)DetNum);
                    bs.WriteUInt32((uint)DetNr);
                    // Delay goes through Convert.ToInt32, which rounds rather than truncates, so a
                    // delay of 12.5 is written as 12 under banker's rounding.
                    bs.WriteUInt32((uint)Convert.ToInt32(Delay));
                    if (Timestamp.HasValue)
                    {
                        bs.WriteBytes(SPEBSLeadin.TimeVal(Timestamp.Value), 8);
                    }
                    else
                    {
                        // When there is no timestamp, two zero words keep the 8 byte timestamp
                        // slot in place.
                        bs.WriteUInt32(0);
                        bs.WriteUInt32(0);
                    }
                    bs.WriteUInt32(DetStatus);
                    // Packs the bytes the same way the read unpacks them: ExtraFlag 0x01 and Flag
                    // 0x20 give 0x0120.
                    bs.WriteUInt32((uint)_ExtraFlag << 8 | _Flag);  // High byte holds ExtraFlags, low byte eqiv to flag
                    // Leakage is written scaled by 1e6. Convert.ToUInt32 throws on negative or
                    // overflowing values, which applies to the coordinate lines below as well.
                    bs.WriteUInt32(Convert.ToUInt32(Leakage * 1e6));
                    bs.WriteUInt32(Convert.ToUInt32(Latitude * 1e7));
                    bs.WriteUInt32(Convert.ToUInt32(Longitude * 1e7));
                    bs.WriteUInt32(0);
                }
                else
                {
                    // The older layouts carry no DetNr, DetID or status bytes, so those values are
                    // not written.
                    bs.WriteString(RowID, 4);
                    bs.WriteWord(Convert.ToUInt16(HoleID));
                    bs.WriteByte(Convert.ToByte(DetNum));
                    // Convert.ToUInt16 throws if the delay is outside 0 to 65535.
                    bs.WriteWord(Convert.ToUInt16(Delay));
                    if (format == (int)DataFormat.IKONTime)
                    {
                        // An unset flag on an undefined detonator id is written as 255, so the
                        // reader can tell it apart from a real zero flag.
                        if (_Flag == 0 && this.DetID == ISResource.EBS_UNDEF_ID)
                        {
                            bs.WriteByte(Convert.ToByte(255));
                        }
                        else
                        {
                            bs.WriteByte(Convert.ToByte(_Flag));
                        }
                        // Convert.ToByte throws if DetIndex is -1, the value used on import when
                        // no index was assigned.
                        bs.WriteByte(Convert.ToByte(DetIndex));
                    }
                }

            }
            /// <summary>
            /// Writes the EBS2 record which controls the timing of the correlator:
            /// DetID, Delay, DetStatus and DetStatus2
            /// </summary>
            /// <param name="bs"></param>
            public void WriteByteStream2(ByteArrayStream bs, int format)
            {
                bs.WriteUInt32(DetID);
                bs.WriteWord(Convert.ToUInt16(Delay));
                bs.WriteByte(Convert.ToByte(DetStatus));
                bs.WriteByte(Convert.ToByte(DetStatus2));
            }

            /// <summary>
            /// Clone method
            /// </summary>
            /// <returns></returns>
            public object Clone()
            {
                // The copy shares the logger II flags object with the source, so changing the
                // flags through one record affects the other. DeletedHole, DeckNum, Depth,
                // DetPosition, ChargeNum and DetIndex are not copied.
                IkonDetUpData copy = new IkonDetUpData();
                copy.AssignData(this);
                return copy;
            }

            /// <summary>
            /// Copy constructor
            /// </summary>
            /// <param name="anObj"></param>
            public void AssignData(object anObj)
            {
                IkonDetUpData other = anObj as IkonDetUpData;
                if (other == null)
                {
                    throw new ArgumentException("IkonDetUpData.AssignData anObj is not a IkonDetUpData");
                }

                _Flag = other._Flag;
                _ExtraFlag = other._ExtraFlag;
                _RowID = other._RowID;
                _HoleID = other._HoleID;
                _HoleGuid = other._HoleGuid;
                _DetNum = other._DetNum;
                _DetNr = other._DetNr;
                _DetID = other._DetID;
                _Delay = other._Delay;
                _DetStatus = other._DetStatus;
                _DetStatus2 = other._DetStatus2;
                _Leakage = other._Leakage;
                _Sequence = other._Sequence;
                _ProgramStatus = other._ProgramStatus;
                _Format = other._Format;
                _loggerType = other._loggerType;
                _Notes = other._Notes;
                // This copies through the HoleString property, so a hole string derived from the
                // row and hole becomes a stored value in the copy.
                _HoleString = other.HoleString;
                _Latitude = other.Latitude;
                _Longitude = other.Longitude;
                _Timestamp = other.Timestamp;
                _HoleSID = other.HoleSID;

                _loggerIIDetStatus = other.LoggerIIDetStatus;
                _loggerIIDetFlags = other.LoggerIIDetFlags;
                _loggerIIDetTestResult = other.LoggerIIDetTestResult;
                _loggerIIDetExtraHole = other.LoggerIIDetExtraHole;

                _DrxID = other._DrxID;
                _BoosterID = other._BoosterID;

                _WgExceptionComment = other._WgExceptionComment;
                _WgExceptionReason = other._WgExceptionReason;
                _WgExceptionType = other._WgExceptionType;
                _WgTestResult = other._WgTestResult;
            }

            public override string ToString()
            {
                return string.Format("Flag {0:x}, Row {1}, Hole {2}, Det# {3}, DetNr {4}, ID {5:x}, Delay {6}, Status1 {7:x}, Status3 {8:x}, Leakage {9:F0}",
                    _Flag, _RowID, _HoleID, _DetNum, _DetNr, _DetID, _Delay, _DetStatus, _DetStatus2, _Leakage);
            }

            #region Serialisation methods

            public System.Xml.Schema.XmlSchema GetSchema()
            {
                return (null);
            }

            public void ReadXml(System.Xml.XmlReader reader)
            {
                // The reader must be an XmlExtendedReader. The elements up to Delay2 are read
                // without defaults and in this fixed order, matching the order in WriteXml.
                XmlExtendedReader r = reader as XmlExtendedReader;
                _Flag = (byte)r.ReadByte("Flag");
                _RowID = r.ReadString("RowID");
                _HoleID = r.ReadInt("HoleID");
                _DetNum = r.ReadInt("DetNum");
                _DetNr = r.ReadInt("DetNr");
                _DetID = r.ReadUInt32("DetID");
                _Delay = r.ReadInt("Delay");
                _DetStatus = (byte)r.ReadByte("Status");
                _Leakage = r.ReadDouble("Leakage");
                _Sequence = r.ReadInt("Sequence");
                _DetStatus2 = (byte)r.ReadByte("Status2");
                r.ReadInt("Delay2"); // Ignore this old deprecated field
    
                // Extra fields beyond the originals

                _Notes = r.ReadString("Notes", _Notes);
                _ProgramStatus = r.ReadInt("Program", 0);
                _Format = r.ReadInt("Format", 1);
                _HoleString = r.ReadString("HoleStr", "");
                _Latitude = r.ReadDouble("Latitude", 0.0);
                _Longitude = r.ReadDouble("Longitude", 0.0);
                _Timestamp = r.ReadNullableDateTime("Timestamp");
                _ExtraFlag = r.ReadByte ("ExtraFlag", (byte)0);
                // Files without a LoggerType element default to EBSLogger4.
                int logType = r.ReadInt("LoggerType", (int)EBSLoggerType.EBSLogger4); // Default to using IKON+ 
                _loggerType = (EBSLoggerType)Enum.Parse (typeof(EBSLoggerType), logType.ToString (), true);
                _loggerIIDetStatus = r.ReadString ("LoggerIIDetStatus", "");

                var strLog2Flags = r.ReadString ("LoggerIIDetFlags", "");

                if (strLog2Flags.IsNotNullOrEmpty ())
                {
                    _loggerIIDetFlags = strLog2Flags.Deserialise <rootPatternBlasterLoggerHoleDetFlags> ();
                }

                int logTestResult = r.ReadInt("LoggerIIDetTestResult", (int)rootPatternBlasterLoggerHoleDetTestResult.NotTested);
                _loggerIIDetTestResult = (rootPatternBlasterLoggerHoleDetTestResult)Enum.Parse(typeof(rootPatternBlasterLoggerHoleDetTestResult), logTestResult.ToString(), true);
                _loggerIIDetExtraHole = r.ReadBool ("LoggerIIDetExtraHole", false);
                // DelayFloat, when present, replaces the whole-number Delay read earlier, so
                // fractional delays survive a round trip.
                _Delay = r.ReadDouble("DelayFloat", _Delay); // Read in more precise double value if present.

                // Pad
                _DrxID = r.ReadString("DrxID", _DrxID);
                _BoosterID = r.ReadString("BoosterID", _BoosterID);

                // Hole name
                _HoleSID = r.ReadString("HoleSID", _HoleID.ToString());

                // Webgen stuff
                _WgExceptionComment = r.ReadString("WgExceptionComment", _WgExceptionComment);
                _WgExceptionReason = r.ReadString("WgExceptionReason", _WgExceptionReason);
                _WgExceptionType = r.ReadString("WgExceptionType", _WgExceptionType);
                // WgTestResult is read without a default value, unlike the other newer fields.
                _WgTestResult = (EncoderData.WebGenTestResultType)r.ReadEnum("WgTestResult", typeof(EncoderData.WebGenTestResultType));
            }

            /// <summary>
            /// To save us making unnecessary changes to other classes, we are using the ISerializable methods
            /// in our wrapper class XSerializable, correct serialization will only occur if we use
            /// code like:
            /// 
            /// XmlWriter temp = XmlWriter.Create(file);
            /// notxSerialisable.Serialize (temp); // not serialize x and not xsave methods will fail to write out class
            /// 
            /// instead of
            /// 
            /// notxSerialisable.Write (file);
            /// </summary>
            /// <param name="writer"></param>
            public void WriteXml(System.Xml.XmlWriter writer)
            {
                // The writer must be an XmlExtendedWriter. Element order has to match ReadXml.
                XmlExtendedWriter w = writer as XmlExtendedWriter;
                w.WriteValue("Flag", _Flag);
                w.WriteValue("RowID", _RowID);
                w.WriteValue("HoleID", _HoleID);
                w.WriteValue("DetNum", _DetNum);
                w.WriteValue("DetNr", _DetNr);
                w.WriteValue("DetID", _DetID);
                // Writing Delay as a whole number keeps older readers working; DelayFloat below
                // carries the exact value.
                w.WriteValue("Delay", Convert.ToInt32(_Delay));
                w.WriteValue("Status", _DetStatus);
                w.WriteValue("Leakage", _Leakage);
                w.WriteValue("Sequence", _Sequence);
                w.WriteValue("Status2", _DetStatus2);
                w.WriteValue("Delay2", 0);      // Delay2 is unused

                w.WriteValue("Notes", _Notes);
                w.WriteValue("Program", _ProgramStatus);
                w.WriteValue("Format", _Format);
                w.WriteValue("HoleStr", _HoleString);
                w.WriteValue("Latitude", _Latitude);
                w.WriteValue("Longitude", _Longitude);
                w.WriteValue("Timestamp", _Timestamp);
                w.WriteValue("ExtraFlag", _ExtraFlag);
                w.WriteValue("LoggerType", (int)_loggerType);
                w.WriteValue("LoggerIIDetStatus", _loggerIIDetStatus);

                w.WriteValue ("LoggerIIDetFlags", _loggerIIDetFlags != null ? _loggerIIDetFlags.Serialise () : string.Empty);
                
                w.WriteValue("LoggerIIDetTestResult", (int)_loggerIIDetTestResult);
                w.WriteValue("LoggerIIDetExtraHole", _loggerIIDetExtraHole);
                w.WriteValue("DelayFloat", _Delay);

                // Pad
                w.WriteValue("DrxID", _DrxID);
                w.WriteValue("BoosterID", _BoosterID);

                w.WriteValue("HoleSID", _HoleSID);

                // Webgen extra stuff
                w.WriteValue("WgExceptionComment", _WgExceptionComment);
                w.WriteValue("WgExceptionReason", _WgExceptionReason);
                w.WriteValue("WgExceptionType", _WgExceptionType);
                // This element name matches the one ReadXml reads, "WgTestResult"; both must
                // match for the value to load.
                w.WriteValue("WgTestResult", _WgTestResult);
            }

            #endregion
        }
    }
