/*
 * Holds the detonator plan (DetData) and the read-back log (UploadedData) of one EBS logger leadin
 * attached to a blast node, and moves them between the design and the logger's file formats.
 * Outbound, GetDownLoadByteStream counts known and missing dets, then WriteByteStream emits a
 * header, det records and a CRC in one of three binary layouts chosen by the format number.
 * GetLoggerIIData and GetIkonDigitalData instead build an XML object tree, ending with a CRC
 * fingerprint of its Pattern. Inbound, ReadByteStreamHeader must run before ReadByteStreamBody
 * because it sets the list count the body loop relies on; PopulateHeader and PopulateBody do the
 * same job for Logger II trees. Static helpers turn raw status bytes and codes into display text,
 * and the overrides cover persistence, undo copying, validation, editing and drawing.
 */
using Galmevo.CommonDesign.IkonDigitalData;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Calnoza.Utils;
using Calnoza.Utils.IO;
using Calnoza.WinForms;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Classes;
using Galmevo.RMLibrary;
using QuateLio;
using System.Collections.Concurrent;
using Newtonsoft.Json;
using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Coordinates;
using Galmevo.SPCommon.Properties;
using Galmevo.SPCommon.Forms;
using GemBox.Spreadsheet;
using System.Drawing.Drawing2D;
using System.Globalization;
using Galmevo.SPCommon.Classes;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// One instance per logger. _ID is the leadin number counted across all blasters. The binary
    /// and XML writers split it into a position within a blaster and a blaster number using groups
    /// of 12 (8 per position for ikon2Det), and the readers add that offset back.
    /// </summary>
    [XSerializable]
    public class SPEBSLeadin : BaseLeadin, IEBSDataHolder, IUndoDataObject
    {
        /// <summary>
        /// Log modes stored in _LogMode; IkonMode turns them into display text, and any other value
        /// shows as unknown.
        /// </summary>
        public const int MODE_AUTO = 0;
        public const int MODE_MANUAL = 1;
        public const int MODE_NUMBERED = 2;
        public const int MODE_SHOTPLUS = 3;

        /// <summary>
        /// Per-det flag codes compared against IkonDetUpData.Flag. GetNumMissing and
        /// ReadByteStreamBody count only the six codes 16 to 21 as missing, and IkonFlag maps codes
        /// to display text.
        /// </summary>
        public const int FLAG_OK = 0;
        public const int FLAG_BLOCKAGE = 16;
        public const int FLAG_NOHOLE = 17;
        public const int FLAG_MISSING = 18;
        public const int FLAG_NOLOG = 19;
        public const int FLAG_DELETED = 20;
        public const int FLAG_NOTLOGGED2 = 21;
        /// <summary>
        /// The value 32 is also used as a bit mask (0x20) in IkonStatus and as the byte width of
        /// each description field in the ShotPlus-i log format.
        /// </summary>
        public const int FLAG_EXTRADET = 32;
        public const int FLAG_EXTRAHOLE = 33;
        public const int FLAG_NOTLOGGED = 255;
        /// <summary>
        /// IkonFlag has no case for 8, so it shows as unknown; 16 is the same value as
        /// FLAG_BLOCKAGE and therefore displays as a blocked hole.
        /// </summary>
        public const int FLAG_EXTRADETMISSING = 8;
        public const int FLAG_EXTRAHOLEMISSING = 16;
        /// <summary>
        /// FLAG_NOPROG and FLAG_NOTLOGGED sit at the top of the byte range. GetNumIdsKnown also
        /// writes 255 into DetIndex to mark a det without a known ID.
        /// </summary>
        public const int FLAG_NOPROG = 254;

        //WebGen ENcoder Firing line Flag identifiers
        //to be placed in the ikon Number column of UploadView
        public const int FLAG_WEBGEN_detonator_tested_ok = 39;
        public const int FLAG_WEBGEN_faulty_fusehead_test = 103;
        public const int FLAG_WEBGEN_selftest_failure = 167;
        public const int FLAG_WEBGEN_data_error = 23;
        public const int FLAG_WEBGEN_undefined_error = 0;
        /// <summary>
        /// IkonFlag shows FLAG_NOTDRILLED with the same text as FLAG_NOHOLE.
        /// </summary>
        public const int FLAG_NOTDRILLED = 48;
        public const int FLAG_CANNOTLOG = 49;

        /// <summary>
        /// Status byte values for the ShotPlus-i comms format (format 1). The first four are
        /// compared after masking with 0xF9; the parity and no-reply values are tested as single
        /// bits.
        /// </summary>
        public const int STATUS_OK = 225;
        public const int STATUS_PROGRAMMED_OK = 192;
        public const int STATUS_CAP_VOLTAGE_LOW = 224;
        public const int STATUS_NOT_PROGRAMMED = 193;
        public const int STATUS_PARITY_ERROR = 0x08;
        public const int STATUS_NO_REPLY = 0x10;
        public const int STATUS_NOT_TESTED = 0;

        /// <summary>
        /// In format 3, IkonStatus compares the programmed status against this value to choose
        /// between its three decoding tables.
        /// </summary>
        public const int STATUS_FAULTY_DET = 2;
        public const int MAX_DETONATORS_DN = 200;
        public const int MAX_DETONATORS_UP = 210;

        /// <summary>
        /// Leadin number, 1 to CDDefinitions.MAX_LOGGER_ID according to Verify. Readers rebuild it
        /// from a per-blaster number plus a blaster offset.
        /// </summary>
        int _ID;
        /// <summary>
        /// Blaster number taken from an uploaded header; only PopulateHeader and the format 2
        /// reader set it.
        /// </summary>
        private int _BlasterID;
        private Galmevo.CommonDesign.Classes.rootPatternBlasterLogger _BlasterLogger;

        Galmevo.CommonDesign.CDDefinitions.EBSLoggerType _LoggerType;

        /// <summary>
        /// Planned dets, in the order written to downloads; GetNumIdsKnown rewrites their DetIndex
        /// values.
        /// </summary>
        List<IkonDetUpData> _DetData = new List<IkonDetUpData>();

        /// <summary>
        /// Dets read back from a logger; every read path clears this list before filling it.
        /// </summary>
        List<IkonDetUpData> _UploadedData = new List<IkonDetUpData>();
        int _LogSerialNum;
        int _LogID;
        int _LogMode;
        /// <summary>
        /// _LogCount is read only by the format 1/3 header, while _LogListCount sets how many det
        /// records ReadByteStreamBody reads.
        /// </summary>
        int _LogCount;
        int _LogListCount;
        int _LogMissingDets;
        bool _LogFired;
        double _LogCurrent;
        string _Descr1;
        string _Descr2;
        string _Firmware;
        /// <summary>
        /// Programmed status from an uploaded header; the format 2 reader keeps only its low byte,
        /// and the value is handed to each det as it is read.
        /// </summary>
        int _ProgrammedStatus;
        /// <summary>
        /// Format number of the last upload, set by ReadByteStreamHeader; ReadXml defaults it to 1
        /// when absent.
        /// </summary>
        int _Format;
        int _HarnessLogCount;
        int _DrxLogCount;
        bool _IsSubMSMode;
        double _LeadWireLength;
        double _HarnessWireLength;
        int _NumHoles;

        #region Public Data 
        public int ID { get { return _ID; } set { _ID = value; } }
        public Galmevo.CommonDesign.CDDefinitions.EBSLoggerType LoggerType { get { return _LoggerType; } set { _LoggerType = value; } }
        public Galmevo.CommonDesign.Classes.rootPatternBlasterLogger BlasterLogger { get { return _BlasterLogger; } set { _BlasterLogger = value; } }
        public List<IkonDetUpData> DetData { get { return _DetData; } set { _DetData = value; } }
        public List<IkonDetUpData> UploadedData { get { return _UploadedData; } set { _UploadedData = value; } }
        public int LogSerialNum { get { return _LogSerialNum; } set { _LogSerialNum = value; } }
        public int LogID { get { return _LogID; } set { _LogID = value; } }
        public int LogMode { get { return _LogMode; } set { _LogMode = value; } }
        public int LogCount { get { return _LogCount; } set { _LogCount = value; } }
        public int LogListCount { get { return _LogListCount; } set { _LogListCount = value; } }
        public int LogMissingDets { get { return _LogMissingDets; } set { _LogMissingDets = value; } }
        public bool LogFired { get { return _LogFired; } set { _LogFired = value; } }
        public double LogCurrent { get { return _LogCurrent; } set { _LogCurrent = value; } }
        public string Descr1 { get { return _Descr1; } set { _Descr1 = value; } }
        public string Descr2 { get { return _Descr2; } set { _Descr2 = value; } }
        public string Firmware { get { return _Firmware; } set { _Firmware = value; } }
        public int Programmed { get { return _ProgrammedStatus; } set { _ProgrammedStatus = value; } }
        public int Format { get { return _Format; } set { _Format = value; } }
        public double LeadWireLength { get { return _LeadWireLength; } set { _LeadWireLength = value; } }
        public double HarnessWireLength { get { return _HarnessWireLength; } set { _HarnessWireLength = value; } }
        public int NumHoles { get { return _NumHoles; } set { _NumHoles = value; } }
        /// <summary>
        /// Counts planned dets only, not uploaded ones.
        /// </summary>
        public int Count { get { return _DetData.Count; } }

        public int HarnessLogCount
        {
            get { return _HarnessLogCount; }
            set { _HarnessLogCount = value; }
        }

        public int DrxLogCount
        {
            get { return _DrxLogCount; }
            set { _DrxLogCount = value; }
        }

        public bool IsSubMSMode
        {
            get { return _IsSubMSMode; }
            set { _IsSubMSMode = value; }
        }

        /// <summary>
        /// Null when the owner is not an SPBlast. Most export and header code dereferences it
        /// without a check.
        /// </summary>
        public SPBlast Blast
        {
            get { return Owner as SPBlast; }
        }

        #endregion

        /// <summary>
        /// Descriptions and firmware start empty rather than null, so writers such as ASCIIString,
        /// which throws on null through Encoding.ASCII, can run on a fresh instance.
        /// </summary>
        public SPEBSLeadin()
        {
            _Descr1 = "";
            _Descr2 = "";
            _Firmware = "";
        }

        #region Private Data
        /// <summary>
        /// Logger II header values filled by PopulateHeader; ReadXml and WriteXml do not persist
        /// them.
        /// </summary>
        string _loggerIIPreviousId;
        string _loggerIILIFVersion;
        bool _loggerIISubMsMode;
        uint _loggerIIUnlogged;

        public string LoggerIIPreviousId
        {
            get { return _loggerIIPreviousId; }
            set { _loggerIIPreviousId = value; }
        }

        public string LoggerIILIFVersion
        {
            get { return _loggerIILIFVersion; }
            set { _loggerIILIFVersion = value; }
        }

        public bool LoggerIISubMsMode
        {
            get { return _loggerIISubMsMode; }
            set { _loggerIISubMsMode = value; }
        }

        public uint LoggerIIUnlogged
        {
            get { return _loggerIIUnlogged; }
            set { _loggerIIUnlogged = value; }
        }

        /// <summary>
        /// True only for the W500 logger type; ConfirmLoggerType is the usual place LoggerType is
        /// settled.
        /// </summary>
        public bool IsWireless
        {
            get { return LoggerType == CDDefinitions.EBSLoggerType.W500; }
        }

        #endregion Private Data 

        #region Public Static Methods

        /// <summary>
        /// Maps one det's raw status to display text, with a decoding scheme chosen by format: 4
        /// for Logger II results, 3 for the encoder bitfield, 2 for a plain code table and 1 for
        /// the comms status byte. Any other format, or a format 3 case no rule catches, yields an
        /// empty string. Throws on a null det.
        /// </summary>
        public static string IkonStatus(IkonDetUpData detData, int programmed, int format)
        {
            if (detData.IsNull()) { throw new ArgumentNullException("detData"); }
            int s1 = detData.DetStatus;
            int s2 = detData.DetStatus2;

            // Logger II dets carry a decoded test result, so the raw status bytes are ignored
            // here.
            if (format == 4) // Logger II
            {
                switch (detData.LoggerIIDetTestResult)
                {
                    case Galmevo.CommonDesign.Classes.rootPatternBlasterLoggerHoleDetTestResult.Ok:
                        return StrResources.stDetOk;
                    case Galmevo.CommonDesign.Classes.rootPatternBlasterLoggerHoleDetTestResult.NoReply:
                        return StrResources.stNoReply;
                    case Galmevo.CommonDesign.Classes.rootPatternBlasterLoggerHoleDetTestResult.Faulty:
                        return StrResources.stFaultyDet;
                    case Galmevo.CommonDesign.Classes.rootPatternBlasterLoggerHoleDetTestResult.NotTested:
                        return StrResources.stNotTested;
                    case Galmevo.CommonDesign.Classes.rootPatternBlasterLoggerHoleDetTestResult.NotProg:
                        return StrResources.stNotProgrammed;
                    case Galmevo.CommonDesign.Classes.rootPatternBlasterLoggerHoleDetTestResult.DataError:
                        return StrResources.stDataError;
                    case Galmevo.CommonDesign.Classes.rootPatternBlasterLoggerHoleDetTestResult.LowVolt:
                        return StrResources.stCapVoltsLow;
                    case Galmevo.CommonDesign.Classes.rootPatternBlasterLoggerHoleDetTestResult.Prog:
                        return StrResources.stDetProgrammed;
                    case Galmevo.CommonDesign.Classes.rootPatternBlasterLoggerHoleDetTestResult.Unlogged:
                        return StrResources.stNotLogged;
                    case Galmevo.CommonDesign.Classes.rootPatternBlasterLoggerHoleDetTestResult.Undefined:
                        return StrResources.stUnknown;
                    case Galmevo.CommonDesign.Classes.rootPatternBlasterLoggerHoleDetTestResult.Fusehead:
                        return StrResources.stFaultyFusehead;
                    case Galmevo.CommonDesign.Classes.rootPatternBlasterLoggerHoleDetTestResult.Testing:
                        return StrResources.stTestingConnection;
                    case Galmevo.CommonDesign.Classes.rootPatternBlasterLoggerHoleDetTestResult.CommWarning:
                        return StrResources.stCommWarning;
                    case Galmevo.CommonDesign.Classes.rootPatternBlasterLoggerHoleDetTestResult.DetLowVolt:
                        return StrResources.stDetLowVolt;
                    default:
                        return StrResources.stUnknown;
                }
            }
            else if (format == 3) // ShotPlus-i
            {
                // Bit 0x20 of the second status byte marks an extra det. For those, only the 0x10
                // bit of the first byte separates a comm error from no reply.
                if ((s2 & FLAG_EXTRADET) == FLAG_EXTRADET)
                {
                    if ((s1 & 0x10) == 0x10)
                        return StrResources.stCommError;

                    return StrResources.stNoReply;
                }
                else
                {
                    // Checks run in priority order, so a det with both 0x80 and 0x40 set reports
                    // faulty det, not faulty fusehead.
                    if ((s1 & 0x80) == 0x80)
                        return StrResources.stFaultyDet;
                    if ((s1 & 0x40) == 0x40)
                        return StrResources.stFaultyFusehead;
                    if ((s2 & 0x10) == 0x10)
                        return StrResources.stNotLogged;
                    if ((s1 & 0x04) == 0x04)
                        return StrResources.stNotProgrammed;

                    // Programmed status above 2 selects bitfield rules. If none of the three
                    // match, control falls through to the empty-string return at the end.
                    if (programmed > STATUS_FAULTY_DET)
                    {
                        // Mask 0xED ignores bits 0x10 and 0x02. For example, s1 = 0x13 gives 0x13
                        // & 0xED = 0x01, so the det reads as programmed.
                        if ((s1 & 0xED) == 0x01)
                            return StrResources.stDetProgrammed;
                        // Here 0x20 in the first status byte means capacitor voltage low.
                        if ((s1 & FLAG_EXTRADET) == FLAG_EXTRADET)
                            return StrResources.stCapVoltsLow;
                        // Mask 0xFD ignores bit 0x02, so both 0x00 and 0x02 read as not tested.
                        if ((s1 & 0xFD) == 0)
                            return StrResources.stNotTested;

                    }
                    else if (programmed > 0)
                    {
                        // Programmed status 1 or 2 recognises only 0 and 0x23; any other byte
                        // falls through to an empty string.
                        if (s1 == 0)
                            return StrResources.stNotTested;
                        if (s1 == 0x23)
                            return StrResources.stDetOk;
                    }
                    else
                    {
                        // Programmed status 0 or below always returns text. 0x23 is OK, 0x03 or 0
                        // is not tested, 0x10 set is a data error, and anything else is a faulty
                        // det.
                        if (s1 == 0x23)
                            return StrResources.stDetOk;

                        if (s1 == 0x03 || s1 == 0)
                            return StrResources.stNotTested;

                        if ((s1 & 0x10) == 0x10)
                            return StrResources.stDataError;

                        return StrResources.stFaultyDet;
                    }
                }
            }
            else
            {
                // The log format stores a direct result code 0 to 12; any other value is unknown.
                if (format == 2) //ShotPlus-i Log
                {
                    switch (s1)
                    {
                        case 0:
                            return StrResources.stDetOk;
                        case 1:
                            return StrResources.stNoReply;
                        case 2:
                            return StrResources.stFaultyDet;
                        case 3:
                            return StrResources.stNotTested;
                        case 4:
                            return StrResources.stNotProgrammed;
                        case 5:
                            return StrResources.stCommError;
                        case 6:
                            return StrResources.stCapVoltsLow;
                        case 7:
                            return StrResources.stDetProgrammed;
                        case 8:
                            return StrResources.stNotLogged;
                        case 9:
                            return StrResources.stUnknown;
                        case 10:
                            return StrResources.stFaultyFusehead;
                        case 11:
                            return StrResources.stCommWarning;
                        case 12:
                            return StrResources.stDetLowVolt;
                        default:
                            return StrResources.stUnknown;
                    }
                }
                else if (format == 1) //ShotPlus-i Comms
                {
                    // Mask 0xF9 clears bits 0x02 and 0x04 before the exact compares. For example,
                    // 0xE7 & 0xF9 = 0xE1, which is STATUS_OK. A byte with parity bit 0x08 or
                    // no-reply bit 0x10 set can never equal these four values, so it falls to the
                    // single-bit tests below.
                    if ((s1 & 0xF9) == STATUS_OK)
                        return StrResources.stDetOk;
                    if ((s1 & 0xF9) == STATUS_PROGRAMMED_OK)
                        return StrResources.stDetProgrammed;
                    if ((s1 & 0xF9) == STATUS_CAP_VOLTAGE_LOW)
                        return StrResources.stCapVoltsLow;
                    if ((s1 & 0xF9) == STATUS_NOT_PROGRAMMED)
                        return StrResources.stNotProg;
                    // Parity error is tested before no reply, so a byte with both bits reports a
                    // comm error.
                    if ((s1 & STATUS_PARITY_ERROR) == STATUS_PARITY_ERROR)
                        return StrResources.stCommError;
                    if ((s1 & STATUS_NO_REPLY) == STATUS_NO_REPLY)
                        return StrResources.stNoReply;
                    if (s1 == STATUS_NOT_TESTED)
                        return StrResources.stNotTested;

                    return StrResources.stFaultyDet;
                }
            }
            // Reached for unknown formats and for format 3 cases that none of the rules above
            // match.
            return "";
        }

        /// <summary>
        /// Any mode outside 0 to 3 is shown as unknown.
        /// </summary>
        public static string IkonMode(int mode)
        {
            switch (mode)
            {
                case MODE_AUTO:
                    return StrResources.stAuto;
                case MODE_MANUAL:
                    return StrResources.stManual;
                case MODE_NUMBERED:
                    return StrResources.stNumbered;
                case MODE_SHOTPLUS:
                    return StrResources.stShotplusi;
                default:
                    return StrResources.stUnknown;
            }
        }

        /// <summary>
        /// FLAG_OK gives an empty string so good dets show no flag text; codes without a case, such
        /// as the WEBGEN values other than 0, show as unknown.
        /// </summary>
        public static string IkonFlag(int flag)
        {
            switch (flag)
            {
                case FLAG_OK: return "";
                case FLAG_EXTRADET: return StrResources.stExtraDet;
                case FLAG_EXTRAHOLE: return StrResources.stExtraHole;
                case FLAG_BLOCKAGE: return StrResources.stBlockedHole;
                case FLAG_NOHOLE: return StrResources.stNotDrilled;
                case FLAG_MISSING: return StrResources.stMissingDet;
                case FLAG_NOLOG: return StrResources.stNoLog;
                case FLAG_DELETED: return StrResources.stDetDeleted;
                case FLAG_NOTLOGGED: return StrResources.stNotLogged;
                case FLAG_NOPROG: return StrResources.stNotProg;
                case FLAG_NOTDRILLED: return StrResources.stNotDrilled;    
                case FLAG_CANNOTLOG: return StrResources.stCannotLog;    
                default: return StrResources.stUnknown;
            }
        }

        /// <summary>
        /// Returns exactly len bytes: the ASCII bytes of str, cut at len or padded with zeros. For
        /// example, "AB" with len 4 gives 41 42 00 00. Characters outside ASCII become '?' through
        /// Encoding.ASCII.
        /// </summary>
        public static byte[] ASCIIString(string str, int len)
        {
            byte[] bytes = new byte[len];
            for (int i = 0; i < len; i++)
            {
                bytes[i] = (byte)0;
            }

            // A string longer than len is truncated silently, with no terminating zero left in the
            // buffer.
            byte[] a = Encoding.ASCII.GetBytes(str);
            for (int i = 0; i < Math.Min(len, a.Length); i++)
            {
                bytes[i] = a[i];
            }

            return bytes;
        }

        /// <summary>
        /// Encodes a time as 8 bytes: whole seconds since 1970-01-01 as a little-endian 32-bit
        /// value, then four zero bytes. The DateTime is used as given, with no time zone
        /// conversion.
        /// </summary>
        public static byte[] TimeVal(DateTime datetime)
        {
            byte[] bytes = new byte[8];

            Array.Clear(bytes, 0, 8);
            // For example, 1970-01-02 00:00 gives 86400 = 0x00015180, written as bytes 80 51 01 00
            // 00 00 00 00. Callers pass values from SafeGetCreationDate or SafeGetModifiedDate,
            // which are never before 1970.
            uint time = (uint)(datetime - new DateTime(1970, 1, 1, 0, 0, 0)).TotalSeconds;
            bytes[0] = (byte)(time);
            bytes[1] = (byte)(time >> 8);
            bytes[2] = (byte)(time >> 16);
            bytes[3] = (byte)(time >> 24);

            return bytes;
        }
        #endregion

        /// <summary>
        /// Writes one leadin as a download stream. Format 2 writes the ShotPlus-i log header with
        /// fixed-width text fields, format 3 the encoder header with logged and missing counts, and
        /// any other format the comms header. Det records follow, then a CRC32 for format 2 or a
        /// CRC16 otherwise. nlogged and nmissing are used only for format 3.
        /// </summary>
        public void WriteByteStream(ByteArrayStream bs, int format, int nlogged, int nmissing)
        {
            AppUtils.LogDebug(string.Format("SPEBSLeadin Writing stream format {0}", format));

            if (format == 2) // ShotPlus-i Log file format
            {
                // Four-byte format signature followed by version 1; ReadByteStreamHeader checks a
                // signature before it reads further.
                bs.WriteUInt32(0x53503569u);
                bs.WriteUInt32(1u);

                // Eight fixed-width blast text fields (256, 128, 256, 128, 128, 128, 128 and 256
                // bytes, 1408 in all), which the format 2 reader skips with the same widths in the
                // same order.
                bs.WriteBytes(ASCIIString(Blast.DataFileMgr.Filename, 256), 256);
                bs.WriteBytes(ASCIIString(Blast.FileHeader.Title, 128), 128);
                bs.WriteBytes(ASCIIString(Blast.FileHeader.Description, 256), 256);
                bs.WriteBytes(ASCIIString(Blast.FileHeader.Author, 128), 128);
                bs.WriteBytes(ASCIIString(Blast.BlastHeader.Customer, 128), 128);
                bs.WriteBytes(ASCIIString(Blast.BlastHeader.Mine, 128), 128);
                bs.WriteBytes(ASCIIString(Blast.BlastHeader.Location, 128), 128);
                bs.WriteBytes(ASCIIString(Blast.BlastHeader.Comment, 256), 256);
                // The two 32-byte description lines, which are the only header text the format 2
                // reader keeps.
                bs.WriteBytes(ASCIIString(Descr1, FLAG_EXTRADET), FLAG_EXTRADET);
                bs.WriteBytes(ASCIIString(Descr2, FLAG_EXTRADET), FLAG_EXTRADET);

                // The creation and modification times are written only for a saved blast. An
                // unsaved one gets 16 zero bytes instead, so the header length is the same either
                // way.
                if (!String.IsNullOrEmpty(Blast.DataFileMgr.Filename))
                {
                    DateTime creationTime = SafeGetCreationDate();
                    DateTime modificationTime = SafeGetModifiedDate();

                    bs.WriteBytes(TimeVal(creationTime), 8);
                    bs.WriteBytes(TimeVal(modificationTime), 8);
                }
                else
                {
                    bs.WriteUInt32(0x0);
                    bs.WriteUInt32(0x0);
                    bs.WriteUInt32(0x0);
                    bs.WriteUInt32(0x0);
                }

                byte model;
                // Position of the leadin within its blaster, 1 to 8 for ikon2Det and 1 to 12
                // otherwise. For example, ID 10 on ikon2Det gives (9 % 8) + 1 = 2, and ID 14 on
                // another model gives (13 % 12) + 1 = 2.
                if (BlastContext.Context.SPDefaultValues.EBSBlasterModel == CDDefinitions.EBSBlasterType.ikon2Det)
                    model = Convert.ToByte((_ID - 1) % 8 + 1);
                else
                    model = Convert.ToByte((_ID - 1) % 12 + 1);

                bs.WriteByte(model);

                // Blaster position byte: 1 for the low ID range and 2 for the high range on
                // ikon2Det (split at 8) and W500 (split at 12), 3 for the Blaster 3000 models, and
                // 0 for any other model. The format 2 reader adds 8 or 12 to the ID when it sees
                // 2.
                byte blaster_pos = 0;
                if ((BlastContext.Context.SPDefaultValues.EBSBlasterModel == CDDefinitions.EBSBlasterType.ikon2Det && _ID < 9) ||
                    (BlastContext.Context.SPDefaultValues.EBSBlasterModel == CDDefinitions.EBSBlasterType.W500 && _ID < 13))
                {
                    blaster_pos = 1;
                }
                else if ((BlastContext.Context.SPDefaultValues.EBSBlasterModel == CDDefinitions.EBSBlasterType.ikon2Det && _ID > 8) ||
                    (BlastContext.Context.SPDefaultValues.EBSBlasterModel == CDDefinitions.EBSBlasterType.W500 && _ID > 12))
                {
                    blaster_pos = 2;
                }
                else if (BlastContext.Context.SPDefaultValues.EBSBlasterModel == CDDefinitions.EBSBlasterType.BLASTER_3000 ||
                    BlastContext.Context.SPDefaultValues.EBSBlasterModel == CDDefinitions.EBSBlasterType.Blaster3000Onego)
                {
                    blaster_pos = 3;
                }
                bs.WriteByte(blaster_pos);

                // Blaster number in groups of 12 leadins, for example ID 14 gives (13 / 12) + 1 =
                // 2; it stays 0 for models not listed. For the Blaster 3000 models the reader adds
                // (blaster - 1) * 12 back to the position.
                int iblaster = 0;
                if (BlastContext.Context.SPDefaultValues.EBSBlasterModel == CDDefinitions.EBSBlasterType.ikon2Det ||
                    BlastContext.Context.SPDefaultValues.EBSBlasterModel == CDDefinitions.EBSBlasterType.W500 ||
                    BlastContext.Context.SPDefaultValues.EBSBlasterModel == CDDefinitions.EBSBlasterType.BLASTER_3000 ||
                    BlastContext.Context.SPDefaultValues.EBSBlasterModel == CDDefinitions.EBSBlasterType.Blaster3000Onego)
                {
                    iblaster = ((_ID - 1) / 12) + 1;
                }

                bs.WriteByte(Convert.ToByte(iblaster));
                // A zero byte, then the det count as a 32-bit value; the reader skips the one
                // byte, though it reads further header fields after it.
                bs.WriteByte(0);
                bs.WriteUInt32((uint)_DetData.Count);
            }
            else
            {
                // The first byte is the signature the reader checks: 2 for the encoder format and
                // 1 otherwise.
                if (format == 3)
                    bs.WriteByte(2);
                else
                    bs.WriteByte(1);

                // Convert.ToByte throws OverflowException for values above 255, so a log ID or det
                // count that does not fit a byte aborts the write.
                bs.WriteByte(Convert.ToByte(_LogID));
                bs.WriteByte(3);

                // The encoder format writes logged, missing and present counts. For example, 20
                // dets with 3 missing writes 17 as the last count.
                if (format == 3)
                {
                    bs.WriteByte(Convert.ToByte(nlogged));
                    bs.WriteByte(Convert.ToByte(nmissing));
                    bs.WriteByte(Convert.ToByte(_DetData.Count - nmissing));
                }
                else
                {
                    bs.WriteByte(0);
                    bs.WriteByte(Convert.ToByte(_DetData.Count));
                }

                // Descriptions are written as 16-character fields in the non-log formats, half the
                // width used by format 2.
                bs.WriteString(_Descr1, 16);
                bs.WriteString(_Descr2, 16);                
            }

            AppUtils.LogDebug(string.Format("SPEBSLeadin Header complete {0} bytes total", bs.Count));

            // The encoder format writes two tables: a first record for every det, then a second
            // record only for dets whose ID is known. GetDownLoadByteStream sizes its buffer on
            // that basis (11 bytes per det plus 8 per known ID).
            if (format == 3) //ShorPlus-i Encoder format
            {
                foreach (IkonDetUpData data in _DetData)
                {
                    data.WriteByteStream(bs, format);
                }
                AppUtils.LogDebug(string.Format("SPEBSLeadin Det table part 1 complete {0} bytes total", bs.Count));

                foreach (IkonDetUpData data in _DetData)
                {
                    if (data.DetID != ISResource.EBS_UNDEF_ID)
                    {
                        data.WriteByteStream2(bs, format);
                    }
                }
                AppUtils.LogDebug(string.Format("SPEBSLeadin Det table part 2 complete {0} bytes total", bs.Count));
            }
            else
            {
                foreach (IkonDetUpData data in _DetData)
                {
                    data.WriteByteStream(bs, format);
                }
                AppUtils.LogDebug(string.Format("SPEBSLeadin Det table complete {0} bytes total", bs.Count));
            }

            // The checksum type must match ReadByteStreamBody, which reads a CRC32 for format 2
            // and a CRC16 otherwise.
            if (format == 2)
                bs.WriteCRC32();
            else
                bs.WriteCRC16();

            AppUtils.LogDebug(string.Format("SPEBSLeadin CRC writen {0} bytes total", bs.Count));
        }

        /// <summary>
        /// Counts planned dets whose DetID is non-zero; GetNumIdsKnown tests against
        /// ISResource.EBS_UNDEF_ID instead.
        /// </summary>
        public int ConnectedCount()
        {
            int result = 0;
            for (int i = 0; i < _DetData.Count; i++)
            {
                if (_DetData[i].DetID != 0)
                {
                    result++;
                }
            }
            return result;
        }


        #region Download Delay limiting here
        /// <summary>
        /// Sorts the blast's holes by ID, then stops at the first hole whose name fails
        /// ValidateHoleName or whose trimmed ID equals the previous one ignoring case, returning it
        /// in badId. No holes gives true with an empty badId.
        /// </summary>
        public bool ValidEBSIds(out string badId)
        {
            bool valid = true;
            badId = "";
            List<BaseHole> holes = (Owner as SPBaseBlast).Holes().ToList();
            // Sorting matters because the duplicate check compares only neighbours; it finds
            // repeats only when the comparer places equal IDs next to each other.
            holes.Sort(BaseHole.BaseHoleIDComparisonEx);
            for (int i = 0; i < holes.Count; i++)
            {
                BaseHole hole = holes[i];
                if (!ValidateHoleName(this, hole))
                {
                    valid = false;
                    badId = hole.HoleID;
                    break;
                }
                // For example, " A12" followed by "a12" counts as a duplicate, since both are
                // trimmed and compared without case.
                if (i > 0)
                {
                    if (string.Equals(holes[i - 1].HoleID?.Trim(), holes[i].HoleID?.Trim(), StringComparison.OrdinalIgnoreCase))
                    {
                        valid = false;
                        badId = hole.HoleID;
                        break;
                    }
                }
            }
            return valid;
        }

        /// <summary>
        /// Validates one hole name against the rules of leadin's logger type, not necessarily this
        /// instance's. Logger II, the test lab and the WebGen encoder use
        /// BaseHole.IsValidLoggerIIHoleName. SureFire needs a blast name of at most 3 letters, hole
        /// number 1 to 99999 and no row. Other types need an integer hole-in-row of at most 65536,
        /// and reject rows longer than 4 characters when uploads apply IDs and delays. Each failed
        /// rule clears result and later rules still run.
        /// </summary>
        public bool ValidateHoleName(SPEBSLeadin leadin, BaseHole hole)
        {
            string holeId = hole.HoleID;
            BaseHole.SplitHoleID(hole.HoleID, out string blastName, out string row, out string holeInRow);
            bool result = true;
            if (leadin.LoggerType == CDDefinitions.EBSLoggerType.IKON_LOGGER_II ||
                leadin.LoggerType == CDDefinitions.EBSLoggerType.LoggerIITestLab ||
                leadin.LoggerType == CDDefinitions.EBSLoggerType.WebGenEncoder)
            {
                // holeId is a local copy passed by ref, so any rewrite by the check never reaches
                // the hole itself.
                if (!BaseHole.IsValidLoggerIIHoleName(ref holeId, out string outBlastName, out uint outHoleInRow, true))
                    result = false;
                else
                    result = true;
            }
            else if (leadin.LoggerType == CDDefinitions.EBSLoggerType.GolttliSureFire)
            {
                // For example, blast "AB", no row and hole "120" passes, while "ABCD" or "A1"
                // fails. IsAlphaOnly accepts an empty blast name.
                if (blastName.Length > 3 || !IsAlphaOnly(blastName))
                    result = false;

                // Hole ID must be an integer greater than 1, and less than 100,000
                if (!int.TryParse(holeInRow, out int intRow) ||
                    (intRow < 1 || intRow > 99999))
                {
                    // Non-numeric hole numbers fail through TryParse before the range check is
                    // reached.
                    result = false;
                }

                // Must not have a hole row number
                if (!String.IsNullOrEmpty(row))
                    result = false;
            }
            else
            {
                // Hole ID must be an integer greater than 1, and less than 65,536
                if (!int.TryParse(hole.HoleInRowID, out int intRow)) { result = false; intRow = 1; }
                // Check for 65536 boundary and apply modulo
                if (intRow > 65536) { intRow %= 10000; result = false; }
                // if an inactive row
                if (hole.RowID.Length > 4 && BlastContext.Context.SPDesignData.EBSApplyIDsAndDelaysFromUploads) { result = false; }
            }
            // The non-SureFire, non-Logger II rules parse hole.HoleInRowID directly rather than
            // the part split from HoleID.
            return result;

        }

        /// <summary>
        /// Uses char.IsLetter, so letters from any alphabet pass, and an empty string returns true.
        /// </summary>
        private bool IsAlphaOnly(string a)
        {
            for (int i = 0; i < a.Length; i++)
            {
                if (!char.IsLetter(a[i]))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Settles LoggerType by precedence. WebGen 100/200 blaster models force the WebGen encoder
        /// first. An existing SureFire, WebGen or Logger II type is kept, and the test lab type
        /// becomes Logger II. After that the blaster model, then the reload and two-det design
        /// flags, choose the type, and plain ikon is the default.
        /// </summary>
        public void ConfirmLoggerType()
        {
            if (BlastContext.Context.SPDefaultValues.EBSBlasterModel == CDDefinitions.EBSBlasterType.WEBGEN_100 ||
                BlastContext.Context.SPDefaultValues.EBSBlasterModel == CDDefinitions.EBSBlasterType.WEBGEN_200)
            {
                LoggerType = CDDefinitions.EBSLoggerType.WebGenEncoder;
                return;
            }
            else if (LoggerType == CDDefinitions.EBSLoggerType.GolttliSureFire)
            {
                // Kept as is, because this type does not depend on the current blaster model.
                return;
            }
            else if (LoggerType == CDDefinitions.EBSLoggerType.WebGenEncoder)
            {
                return;
            }
            else if (LoggerType == CDDefinitions.EBSLoggerType.IKON_LOGGER_II)
            {
                return;
            }
            else if (LoggerType == CDDefinitions.EBSLoggerType.LoggerIITestLab)
            {
                // The test lab type is folded into Logger II, so later code sees only the
                // production type.
                LoggerType = CDDefinitions.EBSLoggerType.IKON_LOGGER_II;
                return;
            }
            else if (BlastContext.Context.SPDefaultValues.EBSBlasterModel == CDDefinitions.EBSBlasterType.Blaster3000Onego)
            {
                // Blaster model and logger type names differ here: a Blaster3000Onego blaster
                // gives a Blaster3000 logger, and a Blaster3000Ex blaster gives a Blaster3000Onego
                // logger.
                LoggerType = CDDefinitions.EBSLoggerType.Blaster3000;
                return;
            }
            else if (BlastContext.Context.SPDefaultValues.EBSBlasterModel == CDDefinitions.EBSBlasterType.Blaster3000Ex)
            {
                LoggerType = CDDefinitions.EBSLoggerType.Blaster3000Onego;
                return;
            }
            else if (BlastContext.Context.SPDesignData.SupportIkonReload)
            {
                LoggerType = CDDefinitions.EBSLoggerType.ShotLoc;
                return;
            }
            else if (BlastContext.Context.SPDesignData.SupportIkon2dets)
            {
                LoggerType = CDDefinitions.EBSLoggerType.IKON_LOGGER_II;
                return;
            }
            else if (BlastContext.Context.SPDefaultValues.EBSBlasterModel == CDDefinitions.EBSBlasterType.WEBGEN_100)
            {
                LoggerType = CDDefinitions.EBSLoggerType.W500;
                return;
            }
            else if (BlastContext.Context.SPDefaultValues.EBSBlasterModel == CDDefinitions.EBSBlasterType.WEBGEN_200)
            {
                LoggerType = CDDefinitions.EBSLoggerType.quench;
                return;
            }
            // Reached only when no earlier rule applies, so an existing type such as W500 is
            // overwritten with ikon.
            LoggerType = CDDefinitions.EBSLoggerType.ikon;
        }
        #endregion


        /// <summary>
        /// Counts planned dets with a known ID and, as a side effect, renumbers DetIndex: known
        /// dets get 0, 1, 2 and so on in list order, unknown ones get 255. For example, IDs known,
        /// unknown, known give indexes 0, 255, 1 and a result of 2.
        /// </summary>
        public int GetNumIdsKnown()
        {
            int result = 0;
            for (int i = 0; i < _DetData.Count; i++)
            {
                if (_DetData[i].DetID != ISResource.EBS_UNDEF_ID)
                {
                    _DetData[i].DetIndex = result;
                    result++;
                }
                else
                {
                    _DetData[i].DetIndex = FLAG_NOTLOGGED;
                }
            }
            return result;
        }

        /// <summary>
        /// Counts dets without a known ID whose flag is one of the six missing codes (16 to 21);
        /// unknown dets flagged, for example, as extra det or not logged are not counted.
        /// </summary>
        int GetNumMissing()
        {
            int result = 0;
            for (int i = 0; i < _DetData.Count; i++)
            {
                if (_DetData[i].DetID == ISResource.EBS_UNDEF_ID)
                {
                    if (_DetData[i].Flag == FLAG_BLOCKAGE ||
                            _DetData[i].Flag == FLAG_NOHOLE ||
                            _DetData[i].Flag == FLAG_MISSING ||
                            _DetData[i].Flag == FLAG_NOLOG ||
                            _DetData[i].Flag == FLAG_DELETED ||
                            _DetData[i].Flag == FLAG_NOTLOGGED2)
                        result++;
                }
            }
            return result;
        }

        /// <summary>
        /// Fills the Pattern's creation and modification times from the blast's data file and a new
        /// random UUID, creating the Pattern when absent. Runs before the fingerprint is computed,
        /// so each export carries a fresh UUID.
        /// </summary>
        void PopulatePatternAttributes(Galmevo.CommonDesign.Classes.root loggerIIData)
        {
            if (loggerIIData == null) throw new ArgumentNullException(nameof(loggerIIData));

            loggerIIData.Pattern = loggerIIData.Pattern ?? new Galmevo.CommonDesign.Classes.rootPattern();

            loggerIIData.Pattern.Created = SafeGetCreationDate();
            loggerIIData.Pattern.CreatedSpecified = true;
            loggerIIData.Pattern.Modified = SafeGetModifiedDate();
            loggerIIData.Pattern.ModifiedSpecified = true;
            // A new GUID is generated on every call, so two exports of an unchanged leadin differ
            // in UUID.
            loggerIIData.Pattern.UUID = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Same as PopulatePatternAttributes for the Ikon Digital tree, plus the inactive mining
        /// zones, geo transform and blast bounds; the last two may be null when no valid transform
        /// or bounds exist.
        /// </summary>
        public void PopulateIkonDigitalPatternAttributes(Galmevo.CommonDesign.Classes.rootIkonDigital loggerIIData)
        {
            if (loggerIIData == null) throw new ArgumentNullException(nameof(loggerIIData));

            loggerIIData.Pattern = loggerIIData.Pattern ?? new Galmevo.CommonDesign.Classes.rootPatternIkonDigital();

            loggerIIData.Pattern.Created = SafeGetCreationDate();
            loggerIIData.Pattern.CreatedSpecified = true;
            loggerIIData.Pattern.Modified = SafeGetModifiedDate();
            loggerIIData.Pattern.ModifiedSpecified = true;
            loggerIIData.Pattern.UUID = Guid.NewGuid().ToString();

            loggerIIData.Pattern.InactiveMiningZone = GetInactiveMiningZone();
            loggerIIData.Pattern.GeoTransform = GetGeoTransform();
            loggerIIData.Pattern.BlastBounds = GetBlastBounds();
        }

        /// <summary>
        /// Returns the data file's creation time, or DateTime.Now when the blast is unsaved, the
        /// file is missing, or the time is before 1970, so TimeVal never gets a negative value.
        /// </summary>
        DateTime SafeGetCreationDate()
        {
            return SafeGetCreationDate(Blast);
        }

        static DateTime SafeGetCreationDate(SPBlast Blast)
        {
            if (string.IsNullOrEmpty(Blast.DataFileMgr.Filename) ||
                !File.Exists(Blast.DataFileMgr.Filename))
                return DateTime.Now;

            FileInfo fInfo = new FileInfo(Blast.DataFileMgr.Filename);
            if (fInfo.CreationTime < new DateTime(1970, 1, 1))
                return DateTime.Now;

            return fInfo.CreationTime;
        }

        DateTime SafeGetModifiedDate()
        {
            return SafeGetModifiedDate(Blast);
        }

        /// <summary>
        /// Same fallback rules as SafeGetCreationDate, using the file's last write time.
        /// </summary>
        static DateTime SafeGetModifiedDate(SPBlast Blast)
        {
            if (string.IsNullOrEmpty(Blast.DataFileMgr.Filename) ||
                !File.Exists(Blast.DataFileMgr.Filename))
                return DateTime.Now;

            FileInfo fInfo = new FileInfo(Blast.DataFileMgr.Filename);
            if (fInfo.LastWriteTime < new DateTime(1970, 1, 1))
                return DateTime.Now;

            return fInfo.LastWriteTime;
        }

        /// <summary>
        /// Replaces any existing Info with the blast's header text, each value trimmed and cut by
        /// TruncateWithTrim to its width (512 for the description, 256 for the comment, 128 for the
        /// rest), with null results stored as empty strings.
        /// </summary>
        void PopulatePatternInfo(Galmevo.CommonDesign.Classes.root loggerIIData)
        {
            if (loggerIIData == null)
                throw new ArgumentNullException("loggerIIData");

            loggerIIData.Pattern = loggerIIData.Pattern ?? new Galmevo.CommonDesign.Classes.rootPattern();

            loggerIIData.Pattern.Info = new Galmevo.CommonDesign.Classes.rootPatternInfo();

            loggerIIData.Pattern.Info.Title = Blast.FileHeader.Title.TruncateWithTrim(128) ?? string.Empty;
            loggerIIData.Pattern.Info.Description = Blast.FileHeader.Description.TruncateWithTrim(512) ?? string.Empty;
            loggerIIData.Pattern.Info.Author = Blast.FileHeader.Author.TruncateWithTrim(128) ?? string.Empty;
            loggerIIData.Pattern.Info.Customer = Blast.BlastHeader.Customer.TruncateWithTrim(128) ?? string.Empty;
            loggerIIData.Pattern.Info.Mine = Blast.BlastHeader.Mine.TruncateWithTrim(128) ?? string.Empty;
            loggerIIData.Pattern.Info.Location = Blast.BlastHeader.Location.TruncateWithTrim(128) ?? string.Empty;
            loggerIIData.Pattern.Info.Comment = Blast.BlastHeader.Comment.TruncateWithTrim(256) ?? string.Empty;
        }

        /// <summary>
        /// Fills the Ikon Digital pattern info with the same fields and width limits as
        /// PopulatePatternInfo, storing the TruncateWithTrim results unchanged.
        /// </summary>
        void PopulateIkonDigitalPatternInfo(Galmevo.CommonDesign.Classes.rootIkonDigital loggerIIData)
        {
            if (loggerIIData == null)
                throw new ArgumentNullException(nameof(loggerIIData));

            loggerIIData.Pattern = loggerIIData.Pattern ?? new Galmevo.CommonDesign.Classes.rootPatternIkonDigital();

            loggerIIData.Pattern.Info = new Galmevo.CommonDesign.Classes.rootPatternInfo();

            loggerIIData.Pattern.Info.Title = Blast.FileHeader.Title.TruncateWithTrim(128);
            loggerIIData.Pattern.Info.Description = Blast.FileHeader.Description.TruncateWithTrim(512);
            loggerIIData.Pattern.Info.Author = Blast.FileHeader.Author.TruncateWithTrim(128);
            loggerIIData.Pattern.Info.Customer = Blast.BlastHeader.Customer.TruncateWithTrim(128);
            loggerIIData.Pattern.Info.Mine = Blast.BlastHeader.Mine.TruncateWithTrim(128);
            loggerIIData.Pattern.Info.Location = Blast.BlastHeader.Location.TruncateWithTrim(128);
            loggerIIData.Pattern.Info.Comment = Blast.BlastHeader.Comment.TruncateWithTrim(256);
        }

        /// <summary>
        /// Builds the blaster element. Only the Blaster 3000 models are accepted, and any other
        /// model throws NotSupportedException, which stops GetLoggerIIData and GetIkonDigitalData
        /// before any logger is built.
        /// </summary>
        Galmevo.CommonDesign.Classes.rootPatternBlaster PopulatePatternBlaster()
        {
            var rootPatternBlaster = new Galmevo.CommonDesign.Classes.rootPatternBlaster();

            // Reads the model from the owning blast's defaults; several other methods use the
            // global BlastContext defaults instead.
            switch (Blast.SPDefaultValues.EBSBlasterModel)
            {
                case Galmevo.CommonDesign.CDDefinitions.EBSBlasterType.BLASTER_3000:
                case Galmevo.CommonDesign.CDDefinitions.EBSBlasterType.Blaster3000Onego:
                    rootPatternBlaster.Type = Galmevo.CommonDesign.Classes.rootPatternBlasterType.Blaster3000;
                    rootPatternBlaster.Blaster3000 = new Galmevo.CommonDesign.Classes.rootPatternBlasterBlaster3000();
                    // The blaster ID is the 12-per-blaster group number, for example leadin 25
                    // gives (24 / 12) + 1 = 3; PopulateHeader reverses it.
                    rootPatternBlaster.Blaster3000.ID = (((_ID - 1) / 12) + 1).ToString();
                    break;
                default:
                    throw new NotSupportedException($"EBS Blaster Model Type {Blast.SPDefaultValues.EBSBlasterModel} is not supported for Logger II");

            }
            return rootPatternBlaster;
        }

        /// <summary>
        /// Builds the single logger element: log ID, fixed SP5 log mode, sub-millisecond flag, two
        /// description lines and the hole list.
        /// </summary>
        Galmevo.CommonDesign.Classes.rootPatternBlasterLogger PopulatePatternBlasterLogger()
        {
            var rootPatternBlasterLogger = new Galmevo.CommonDesign.Classes.rootPatternBlasterLogger();

            rootPatternBlasterLogger.ID = _LogID.ToString();
            // Files written by this program are in its own log mode, the one SPLogger.ValidateLoggerIIData requires.
            rootPatternBlasterLogger.LogMode = Galmevo.CommonDesign.Classes.rootPatternBlasterLoggerLogMode.SP5;
            // Sub-millisecond mode needs both the design-wide permission and this leadin's flag;
            // the same condition decides the delay format of each det.
            rootPatternBlasterLogger.SubMsMode = BlastContext.Context.SPDesignData.AllowSubMSTiming && _IsSubMSMode;
            rootPatternBlasterLogger.Line1 = _Descr1;
            rootPatternBlasterLogger.Line2 = _Descr2;
            rootPatternBlasterLogger.Holes = PopulatePatternBlasterLoggerHoles().ToArray();

            return rootPatternBlasterLogger;
        }

        /// <summary>
        /// Turns the planned dets into hole elements in GetHarnessHoles order, keeping only holes
        /// that have at least one det, then appends the blast's surface dets. Throws when no det is
        /// tied to a hole.
        /// </summary>
        List<Galmevo.CommonDesign.Classes.rootPatternBlasterLoggerHole> PopulatePatternBlasterLoggerHoles()
        {
            var data = new List<Galmevo.CommonDesign.Classes.rootPatternBlasterLoggerHole>();
            // Hole GUIDs are compared as strings, and dets without a hole GUID are left out of the
            // export entirely.
            var loggerDets = _DetData
                .Where(x => x.HoleGuid.HasValue)
                .Select(x => x.HoleGuid.Value.ToString())
                .ToList();

            if (!loggerDets.Any())
                throw new Exception("No detonators found for this logger");
            // The Order counter runs across all holes and is never reset. For example, a first
            // hole with 2 dets gives orders 1 and 2, and the next hole starts at 3.
            uint order = 1;

            // Collar latitude and longitude are written only for Blaster3000Onego and only with a
            // valid spatial transform; these values are in degrees, not scaled like det positions.
            bool isWGB = (Blast.SPDefaultValues.EBSBlasterModel == CDDefinitions.EBSBlasterType.Blaster3000Onego);
            foreach (BaseHole hole in Blast.GetHarnessHoles(this).Where(x => loggerDets.Contains(x.Guid.ToString())))
            {
                var rootpatternBlasterLoggerhole = new Galmevo.CommonDesign.Classes.rootPatternBlasterLoggerHole();

                rootpatternBlasterLoggerhole.UUID = hole.Guid.ToString();
                rootpatternBlasterLoggerhole.Name = hole.HoleID;
                // Extra is set from the ExtraHole bit of the hole's LoggingException mask.
                rootpatternBlasterLoggerhole.Extra = ((hole.LoggingException & (int)LoggingExceptionType.ExtraHole) != 0);

                if (isWGB && (Blast.SpatialTransform != null) && Blast.SpatialTransform.IsValid) //WGB collar position
                {
                    EVGeoCoordinate geo = Blast.SpatialTransform.Inverse(hole.Coords);
                    rootpatternBlasterLoggerhole.Position = new Galmevo.CommonDesign.Classes.rootPatternBlasterLoggerHolePosition() { Lat = (decimal)geo.Latitude, Long = (decimal)geo.Longitude, Hmsl = 0 };
                }

                var dets = new List<Galmevo.CommonDesign.Classes.rootPatternBlasterLoggerHoleDet>();
                // Dets inside a hole are written by ascending DetNum, whatever their order in
                // _DetData.
                foreach (IkonDetUpData det in _DetData.Where(x => x.HoleGuid.HasValue && x.HoleGuid.Value == hole.Guid).OrderBy(x => x.DetNum))
                {
                    var detData = new Galmevo.CommonDesign.Classes.rootPatternBlasterLoggerHoleDet();

                    // The RIM ID is the det ID as 8 upper-case hex digits, for example 4096 gives
                    // "00001000"; dets with ID 0 or below get no RimId.
                    if (det.DetID > 0)
                        detData.RimId = det.DetID.ToString("X8");
                    if (det.LoggerIIDetFlags != null)
                    {
                        detData.Flags = new Galmevo.CommonDesign.Classes.rootPatternBlasterLoggerHoleDetFlags();
                        detData.Flags.Extra = det.LoggerIIDetFlags.Extra;
                        detData.Flags.Leaky = det.LoggerIIDetFlags.Leaky;
                        detData.Flags.Missing = det.LoggerIIDetFlags.Missing;
                        detData.Flags.Retrace = det.LoggerIIDetFlags.Retrace;
                    }
                    detData.Order = order;
                    // In sub-millisecond mode the delay keeps one decimal in invariant culture,
                    // for example 12.34 gives "12.3". Otherwise Convert.ToInt32 rounds half to
                    // even, so 12.5 gives "12" and 13.5 gives "14".
                    if (BlastContext.Context.SPDesignData.AllowSubMSTiming && _IsSubMSMode)
                    {
                        detData.DelaySP5 = det.Delay.ToString("#0.0", CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        detData.DelaySP5 = System.Convert.ToInt32(det.Delay).ToString();
                    }
                    // The Delay element is always "unassigned"; the delay value travels only in
                    // DelaySP5.
                    detData.Delay = "unassigned";
                    if (det.Timestamp.HasValue)
                    {
                        detData.Timestamp = det.Timestamp.Value;
                        detData.TimestampSpecified = true;
                    }

                    // A det position is written only when latitude or longitude is non-zero,
                    // stored as degrees times 10,000,000, for example -33.5 becomes -335000000.
                    if ((det.Latitude != 0) || (det.Longitude != 0))
                    {
                        detData.Position = new Galmevo.CommonDesign.Classes.rootPatternBlasterLoggerHoleDetPosition();
                        detData.Position.Lat = (decimal)det.Latitude * 10000000;
                        detData.Position.Long = (decimal)det.Longitude * 10000000;
                        detData.Position.Hmsl = 0;
                    }
                    dets.Add(detData);
                    order++;
                }

                rootpatternBlasterLoggerhole.Det = dets.ToArray();
                data.Add(rootpatternBlasterLoggerhole);

            }
            // Surface dets come after every hole element and take no Order numbers from the
            // counter above.
            data.AddRange(Blast.GetSurfaceDets(this));

            return data;
        }

        /// <summary>
        /// Builds the Logger II tree in a fixed order: attributes and info, then one blaster
        /// holding one logger, and finally the fingerprint. The fingerprint must come last because
        /// it hashes the finished Pattern, so any later change to it would leave the fingerprint
        /// stale.
        /// </summary>
        public Galmevo.CommonDesign.Classes.root GetLoggerIIData()
        {
            AppUtils.LogDebug("GetLoggerIIData - Start");
            Galmevo.CommonDesign.Classes.root loggerIIData = new Galmevo.CommonDesign.Classes.root();

            PopulatePatternAttributes(loggerIIData);
            PopulatePatternInfo(loggerIIData);

            // Populate Blasters - We only have one logger has one blaster, but the format allows for multiple..
            var blasters = new List<Galmevo.CommonDesign.Classes.rootPatternBlaster>();
            // Built before the logger, so an unsupported blaster model throws before any det is
            // processed.
            var rootPatternBlaster = PopulatePatternBlaster();

            // Populate Loggers - We only have one logger, but the format allows for multiple..
            var loggers = new List<Galmevo.CommonDesign.Classes.rootPatternBlasterLogger>();
            loggers.Add(PopulatePatternBlasterLogger());

            // Add Loggers to Blaster
            rootPatternBlaster.Logger = loggers.ToArray();

            blasters.Add(rootPatternBlaster);
            // Add Blasters
            loggerIIData.Pattern.Blaster = blasters.ToArray();

            loggerIIData.Fingerprint = GetLoggerIIFingerprint(loggerIIData.Pattern);

            AppUtils.LogDebug("GetLoggerIIData - End");
            return loggerIIData;
        }

        /// <summary>
        /// Serialises the Pattern as UTF-8 and renames its outer element to "Pattern", so the
        /// hashed text has the same root name as the Pattern element that the string overload cuts
        /// out of a full document. The CRC is returned as 8 upper-case hex digits.
        /// </summary>
        public Galmevo.CommonDesign.Classes.rootFingerprint GetLoggerIIFingerprint(Galmevo.CommonDesign.Classes.rootPattern pattern)
        {
            // the serialisation of pattern by itself is not the same as the Logger II pattern serialisation (where the rootPattern element is named "Pattern"), hence this fix
            string xmlStr = pattern.Serialise(System.Text.Encoding.UTF8, true).Replace("<rootPattern", "<Pattern").Replace("</rootPattern>", "</Pattern>");
            uint crc = Logger2Crc.Crc32(System.Text.Encoding.UTF8.GetBytes(xmlStr));
            return new Galmevo.CommonDesign.Classes.rootFingerprint() { Value = crc.ToString("X8") };
        }

        /// <summary>
        /// Hashes the text from the first "&lt;Pattern" through the end of the last
        /// "&lt;/Pattern&gt;" in a full Logger II document. Returns 0 when either tag is absent, so
        /// 0 cannot be told apart from a real CRC of 0.
        /// </summary>
        public uint GetLoggerIIFingerprint(string xmlStr)
        {
            int startIndex = xmlStr.IndexOf("<Pattern");
            int endIndex = xmlStr.LastIndexOf("</Pattern>");
            if ((startIndex == -1) || (endIndex == -1)) { return 0; }
            // Moves the end index past the closing tag so the substring keeps it. For example, a
            // tag starting at 500 ends the cut at 510.
            endIndex += "</Pattern>".Length;
            xmlStr = xmlStr.Substring(startIndex, endIndex - startIndex);
            return Logger2Crc.Crc32(System.Text.Encoding.UTF8.GetBytes(xmlStr));
        }

        /// <summary>
        /// Same pipeline as GetLoggerIIData for the Ikon Digital tree. Its pattern is accepted by
        /// the rootPattern fingerprint overload, so the fingerprint is computed the same way.
        /// </summary>
        public Galmevo.CommonDesign.Classes.rootIkonDigital GetIkonDigitalData()
        {
            AppUtils.LogDebug("GetIkonDigitalData - Start");
            Galmevo.CommonDesign.Classes.rootIkonDigital loggerIIData = new Galmevo.CommonDesign.Classes.rootIkonDigital();

            PopulateIkonDigitalPatternAttributes(loggerIIData);
            PopulateIkonDigitalPatternInfo(loggerIIData);

            // Populate Blasters - We only have one logger has one blaster, but the format allows for multiple..
            var blasters = new List<Galmevo.CommonDesign.Classes.rootPatternBlaster>();
            var rootPatternBlaster = PopulatePatternBlaster();

            // Populate Loggers - We only have one logger, but the format allows for multiple..
            var loggers = new List<Galmevo.CommonDesign.Classes.rootPatternBlasterLogger>();
            loggers.Add(PopulatePatternBlasterLogger());

            // Add Loggers to Blaster
            rootPatternBlaster.Logger = loggers.ToArray();

            blasters.Add(rootPatternBlaster);
            // Add Blasters
            loggerIIData.Pattern.Blaster = blasters.ToArray();

            loggerIIData.Fingerprint = GetLoggerIIFingerprint(loggerIIData.Pattern);

            AppUtils.LogDebug("GetLoggerIIData - End");
            return loggerIIData;
        }

        /// <summary>
        /// Finds an uploaded det by hole string and det number; the first match wins, and the
        /// default value is returned when none matches.
        /// </summary>
        public IkonDetUpData GetUploadedDetonator(string holeString, int detNum)
        {
            return UploadedData.FirstOrDefault(x => x.HoleString == holeString && x.DetNum == detNum);
        }

        /// <summary>
        /// Produces the download bytes for one format. Format 3 and format 2 first call
        /// GetNumIdsKnown, which also renumbers DetIndex on every planned det before any record is
        /// written. The missing count is computed for every format but used only by format 3.
        /// </summary>
        public byte[] GetDownLoadByteStream(int format)
        {
            int missing = GetNumMissing();
            ByteArrayStream bs;
            if (format == 3)
            {
                // The buffer size for format 3 assumes 11 bytes per det in the first table plus 8
                // per known ID in the second.
                int nlogged = GetNumIdsKnown();
                // ShotPlus-i Encoder Firing line File format
                bs = new ByteArrayStream(40 + _DetData.Count * 11 + nlogged * 8);
                WriteByteStream(bs, format, nlogged, missing);
            }
            else if (format == 2)
            {
                // Format 2 passes zero counts because its header carries only the total det count.
                int nlogged = GetNumIdsKnown();
                // ShotPlus-i Log file format
                bs = new ByteArrayStream(20 * 75 + 8 + _DetData.Count * 8 * 8);
                WriteByteStream(bs, format, 0, 0);
            }
            else
            {
                // ShotPlus-i Host communication format
                bs = new ByteArrayStream(39 + _DetData.Count * 9);
                // Covers format 1 and any other number; the comms header and CRC16 are used for
                // all of them.
                WriteByteStream(bs, format, 0, 0);
            }
            return bs.ToArray();
        }

        /// <summary>
        /// Decodes a zero-terminated ASCII field: bytes before the first zero, or the whole array
        /// when there is none. A leading zero or an empty array gives an empty string.
        /// </summary>
        public static string GetString(byte[] b)
        {
            string result = "";
            int length = b.Length;
            for (int i = 0; i < b.Length; i++)
            {
                if (b[i] == 0)         // 0 is the string closing
                {
                    length = i;
                    break;
                }
            }
            if (length > 0)
                result = Encoding.ASCII.GetString(b, 0, length);
            return result;
        }

        /// <summary>
        /// Accepts a tree only when it has a Pattern, at least one blaster, a Blaster 3000 element
        /// on the first blaster and at least one logger on it; PopulateHeader and PopulateBody read
        /// only those first entries.
        /// </summary>
        public bool HasValidLoggerIIData(Galmevo.CommonDesign.Classes.root loggerIIData)
        {
            if ((loggerIIData == null) ||
                (loggerIIData.Pattern == null) ||
                !loggerIIData.Pattern.Blaster.Any() ||
                (loggerIIData.Pattern.Blaster[0].Blaster3000 == null) ||
                !loggerIIData.Pattern.Blaster[0].Logger.Any())
                return false;
            return true;
        }

        /// <summary>
        /// Reads the leadin identity and logger header from a Logger II tree. Only Blaster 3000
        /// trees are accepted, and a missing or empty blaster or logger ID throws
        /// InvalidDataException.
        /// </summary>
        public void PopulateHeader(Galmevo.CommonDesign.Classes.root loggerIIData)
        {
            if (!HasValidLoggerIIData(loggerIIData))
                throw new System.IO.InvalidDataException("Invalid Logger II data found");

            Galmevo.CommonDesign.Classes.rootPatternBlaster blaster = null;
            Galmevo.CommonDesign.Classes.rootPatternBlasterType blasterType = loggerIIData.Pattern.Blaster[0].Type;
            switch (blasterType)
            {
                case Galmevo.CommonDesign.Classes.rootPatternBlasterType.Blaster3000:
                    if (string.IsNullOrEmpty(loggerIIData.Pattern.Blaster[0].Blaster3000.ID))
                        throw new InvalidDataException($"Invalid Logger II data - No valid Blaster 3000 ID found: {loggerIIData.Pattern.Blaster[0].Blaster3000.ID}");

                    // Convert.ToInt32 throws FormatException when the ID text is not a number.
                    _BlasterID = Convert.ToInt32(loggerIIData.Pattern.Blaster[0].Blaster3000.ID);
                    break;
                default:
                    throw new InvalidDataException($"Invalid Logger II data - Blaster 3000 not found");
            }

            if (string.IsNullOrEmpty(loggerIIData.Pattern.Blaster[0].Logger[0].ID))
                throw new InvalidDataException($"Invalid Logger II data - No valid Logger ID found: {loggerIIData.Pattern.Blaster[0].Logger[0].ID}");

            _ID = Convert.ToInt32(loggerIIData.Pattern.Blaster[0].Logger[0].ID);
            // Rebuilds the cross-blaster leadin number. For example, blaster "2" and logger "5"
            // give 5 + 12 = 17, the inverse of the group split in PopulatePatternBlaster.
            if (_BlasterID > 1)
                _ID = _ID + ((_BlasterID - 1) * 12);

            blaster = loggerIIData.Pattern.Blaster[0];
            Galmevo.CommonDesign.Classes.rootPatternBlasterLogger blasterLogger = blaster.Logger[0];
            // The serial number is cast to int, so values above int.MaxValue wrap negative.
            _LogSerialNum = (int)blasterLogger.SerialNo;
            _Firmware = blasterLogger.Version;
            _LogMode = (int)blasterLogger.LogMode;
            _loggerIISubMsMode = blasterLogger.SubMsMode;
            _loggerIIPreviousId = blasterLogger.PreviousId;
            _loggerIILIFVersion = blasterLogger.LIFVersion;
            _loggerIIUnlogged = blasterLogger.Unlogged;
        }

        /// <summary>
        /// Reads an uploaded header and sets _Format plus the log fields. It must run before
        /// ReadByteStreamBody, which reads exactly _LogListCount det records. A wrong signature
        /// throws InvalidOperationException before any field changes other than _Format.
        /// </summary>
        public void ReadByteStreamHeader(ByteArrayStream bs, int format)
        {
            _Format = format;

            AppUtils.LogDebug(string.Format("SPEBSLeadin Read stream header format {0}", format));

            if (format == 2) // ShotPlus-i Log file format
            {
                uint signature = bs.ReadUInt32();

                AppUtils.LogDebug(string.Format("SPEBSLeadin Read signature {0:x}", signature));

                // Compares against the format 2 signature; the version read next is not used.
                if (signature != 0x53703569u)
                    throw new InvalidOperationException("Logger signature incorrect");

                uint version = bs.ReadUInt32();
                // Skips the eight blast text fields using the widths the writer uses, 1408 bytes
                // in all.
                bs.MoveForward(256);
                bs.MoveForward(128);
                bs.MoveForward(256);
                bs.MoveForward(128);
                bs.MoveForward(128);
                bs.MoveForward(128);
                bs.MoveForward(128);
                bs.MoveForward(256);
                // Description lines are 32-byte zero-terminated fields.
                _Descr1 = GetString(bs.ReadBytes(FLAG_EXTRADET));
                _Descr2 = GetString(bs.ReadBytes(FLAG_EXTRADET));
                // Skips the two 8-byte time values.
                bs.MoveForward(8);
                bs.MoveForward(8);

                // ID is the position within a blaster. The adjustment below depends on the current
                // global blaster model, not on anything stored in the stream.
                _ID = bs.ReadByte();
                int t_blaster_pos = bs.ReadByte();
                _BlasterID = bs.ReadByte();

                // For example, ikon2Det with position byte 2 and ID byte 3 gives leadin 11; W500
                // with position 2 and ID 3 gives 15.
                if (BlastContext.Context.SPDefaultValues.EBSBlasterModel == CDDefinitions.EBSBlasterType.ikon2Det &&
                    t_blaster_pos == 2)
                {
                    _ID += 8;
                }
                else if (BlastContext.Context.SPDefaultValues.EBSBlasterModel == CDDefinitions.EBSBlasterType.W500 &&
                    t_blaster_pos == 2)
                {
                    _ID += 12;
                }
                else if (BlastContext.Context.SPDefaultValues.EBSBlasterModel == CDDefinitions.EBSBlasterType.BLASTER_3000 ||
                    BlastContext.Context.SPDefaultValues.EBSBlasterModel == CDDefinitions.EBSBlasterType.Blaster3000Onego)
                {
                    // For example, Blaster 3000 with ID byte 5 and blaster byte 2 gives 5 + 12 =
                    // 17.
                    _ID += (_BlasterID - 1) * 12;
                }

                // Skips one byte, then reads firmware and logger status fields that follow it.
                bs.MoveForward(1);

                _Firmware = GetString(bs.ReadBytes(16));
                _LogSerialNum = (int)bs.ReadUInt32();
                // Keeps only the low byte, for example 0x00000103 gives 3.
                _ProgrammedStatus = (int)bs.ReadUInt32() & 0xFF;

                // The current is stored as a whole number even though the field is a double.
                _LogCurrent = (int)bs.ReadUInt32();
                bs.MoveForward(4);
                _LogMode = (int)bs.ReadUInt32();
                bs.MoveForward(4);
                _LogListCount = (int)bs.ReadUInt32();
            }
            else
            {
                // The non-log formats start with a one-byte signature: 1 for comms, 2 for the
                // encoder. Other format numbers are not checked.
                uint signature = bs.ReadByte();

                AppUtils.LogDebug(string.Format("SPEBSLeadin Read signature {0:x}", signature));

                if (format == 1)
                {
                    if (signature != 0x1)
                        throw new InvalidOperationException("Logger signature incorrect");
                }
                else if (format == 3)
                {
                    if (signature != 0x2)
                        throw new InvalidOperationException("Logger signature incorrect");
                }
                
                // Firmware text is 5 characters in the encoder format and 4 in the others.
                if (format== 3)                
                    _Firmware = bs.ReadString(5);
                else
                    _Firmware = bs.ReadString(4);

                _LogSerialNum = bs.ReadWord();
                _ID = bs.ReadByte();
                _LogMode = bs.ReadByte();
                _LogCount = bs.ReadByte();
                _LogListCount = bs.ReadByte();
                _LogMissingDets = bs.ReadByte();

                // Only the encoder format carries a programmed status byte; the others reset it to
                // 0.
                _ProgrammedStatus = 0;
                if (format == 3)
                    _ProgrammedStatus = bs.ReadByte();

                // Only a byte value of exactly 1 counts as fired.
                _LogFired = (bs.ReadByte() == 1);
                _LogCurrent = bs.ReadByte();
            }
            AppUtils.LogDebug(string.Format(
                "SPEBSLeadin Read header complete LogCount {0}, LogList {1}, Missing {2}, Fired {3}, Current {4}, ID {5}, mode {6}, Serial {7}, Firmware {8}",
                _LogCount, _LogListCount, _LogMissingDets, _LogFired, _LogCurrent, _ID, _LogMode, _LogSerialNum, _Firmware));
        }

        /// <summary>
        /// Rebuilds UploadedData from the first logger of a Logger II tree. Every det gets a DetNum
        /// that restarts at 1 in each hole. A det counts as missing when its flags mark it missing
        /// or its ID is 0, and every other det counts as logged.
        /// </summary>
        public void PopulateBody(Galmevo.CommonDesign.Classes.root loggerIIData, out int nlogged, out int nMissing)
        {
            if (!HasValidLoggerIIData(loggerIIData))
                throw new System.IO.InvalidDataException("Invalid Logger II data found");

            nlogged = 0;
            nMissing = 0;
            AppUtils.LogDebug(string.Format("SPEBSLeadin Read Looger II body"));

            // Clears the previous upload first, so a failure part way leaves only the dets read so
            // far.
            _UploadedData.Clear();

            int number = 1;
            int det_number = 0;
            foreach (Galmevo.CommonDesign.Classes.rootPatternBlasterLoggerHole hole in loggerIIData.Pattern.Blaster[0].Logger[0].Holes)
            {
                // For example, a hole with three dets gives DetNum 1, 2 and 3; the next hole
                // starts again at 1.
                int det_order = 1;
                foreach (Galmevo.CommonDesign.Classes.rootPatternBlasterLoggerHoleDet dh in hole.Det)
                {
                    IkonDetUpData data = new IkonDetUpData() { LoggerType = CDDefinitions.EBSLoggerType.IKON_LOGGER_II };
                    data.Populate(dh, hole, _ProgrammedStatus);
                    data.DetNum = det_order;
                    _UploadedData.Add(data);
                    number++;
                    det_number++;
                    det_order++;
                    // && binds tighter than ||, so this reads as (flags present and Missing set
                    // and not NotMissing) or ID 0; a det with ID 0 counts as missing whatever its
                    // flags.
                    if (data.LoggerIIDetFlags.IsNotNull() && data.LoggerIIDetFlags.Missing.IsNotNull() && (data.LoggerIIDetFlags.Missing != Galmevo.CommonDesign.Classes.rootPatternBlasterLoggerHoleDetFlagsMissing.NotMissing) || data.DetID == 0)
                        nMissing++;
                    AppUtils.LogDebug(string.Format("SPEBSLeadin Read det {0}", data.ToString()));
                }
            }
            // For example, 10 dets with 2 missing give nlogged 8, and the list count becomes 10.
            nlogged = det_number - nMissing;
            _LogListCount = det_number;
        }

        /// <summary>
        /// Reads _LogListCount det records after the header. A det with a known ID counts as
        /// logged, and an unknown one counts as missing only under the six missing flags. Returns
        /// the result of the CRC read that ends the stream.
        /// </summary>
        public bool ReadByteStreamBody(ByteArrayStream bs, int format, out int nlogged, out int nMissing)
        {
            nlogged = 0;
            nMissing = 0;
            AppUtils.LogDebug(string.Format("SPEBSLeadin Read stream body format {0}", format));

            _UploadedData.Clear();

            // Relies on ReadByteStreamHeader having set _LogListCount; with 0 no records are read
            // and the CRC is read straight away.
            for (int i = 0; i < _LogListCount; i++)
            {
                IkonDetUpData data = new IkonDetUpData();
                data.ReadByteStream(bs, format, _ProgrammedStatus);
                // SequenceNum keeps the record's position in the stream, 0-based.
                data.SequenceNum = i;
                _UploadedData.Add(data);
                // For example, three records where one has a known ID and two are unknown, flagged
                // missing and extra det, give nlogged 1 and nMissing 1.
                if (data.DetID != ISResource.EBS_UNDEF_ID)
                    nlogged++;
                if (data.DetID == ISResource.EBS_UNDEF_ID)
                    if (data.Flag == FLAG_BLOCKAGE ||
                        data.Flag == FLAG_NOHOLE ||
                        data.Flag == FLAG_MISSING ||
                        data.Flag == FLAG_NOLOG ||
                        data.Flag == FLAG_DELETED ||
                        data.Flag == FLAG_NOTLOGGED2)
                        nMissing++;
                AppUtils.LogDebug(string.Format("SPEBSLeadin Read det {0}", data.ToString()));
            }

            // CRC size must mirror WriteByteStream: 32-bit for format 2, 16-bit otherwise.
            if (format == 2)
                return bs.ReadCRC32();
            else
                return bs.ReadCRC16();
        }

        /// <summary>
        /// Copies another leadin's upload and log header into this one, leaving ID, planned dets,
        /// descriptions and logger type unchanged.
        /// </summary>
        public void AssignUpload(SPEBSLeadin leadin)
        {
            CalnozaUtils.DeepCopyList<IkonDetUpData>(_UploadedData, leadin._UploadedData);
            // LoggerType is copied again element by element after the deep copy. The pairing is by
            // index, so it assumes the copied list has the same order and count as the source.
            for (int i = 0; i < leadin._UploadedData.Count; i++)
            {
                _UploadedData[i].LoggerType = leadin._UploadedData[i].LoggerType;
            }
            _LogSerialNum = leadin._LogSerialNum;
            _LogID = leadin._LogID;
            _LogMode = leadin._LogMode;
            _LogCount = leadin._LogCount;
            _LogListCount = leadin._LogListCount;
            _LogMissingDets = leadin._LogMissingDets;
            _LogFired = leadin._LogFired;
            _LogCurrent = leadin._LogCurrent;
            _Firmware = leadin._Firmware;
            _ProgrammedStatus = leadin._ProgrammedStatus;
            _Format = leadin._Format;
        }

        /// <summary>
        /// Returns 0 when there are no planned dets, because LINQ Max throws on an empty sequence.
        /// </summary>
        public double MaxDelay()
        {
            if (DetData.Any())
            {
                return DetData.Max(d => d.Delay);
            }
            return 0.0;
        }

        /// <summary>
        /// Largest DetNum among planned dets, or 0 when there are none.
        /// </summary>
        public int MaxDetsPerHole()
        {
            if (DetData.Any())
            {
                return DetData.Max(d => d.DetNum);
            }
            return 0;
        }

        /// <summary>
        /// Collects the EBS initiation points of the SPHole harness holes of this leadin; returns
        /// an empty list when the owner is not an SPBaseBlast.
        /// </summary>
        public List<InitiationPoint> GetInitPoints()
        {
            var inits = new List<InitiationPoint>();
            if (Owner is SPBaseBlast blast)
            {
                var harnesses = blast.GetHarnessHoles(this);
                foreach (var hole in harnesses)
                {
                    if (hole is SPHole spHole)
                    {
                        foreach (var init in spHole.Loading.InitPoints)
                        {
                            if (init.Selector.IsEBS())
                                inits.Add(init);
                        }
                    }
                }
            }
            return inits;
        }

        /// <summary>
        /// Yields the leadin node and every node reached forward from it through EBS or EBS backup
        /// ties, depth first, visiting the last pushed tie first.
        /// </summary>
        public IEnumerable<BaseNode> HarnessNodes()
        {
            BaseNode current = Node;
            Stack<BaseNode> stack = new Stack<BaseNode>();
            stack.Push(current);
            // Loop forever until the process hits a safety net of 2000 nested holes
            while (stack.Count != 0 && stack.Count < 2000)
            {
                // The 2000 limit counts nodes waiting on the stack, not the depth of the chain;
                // when reached, the walk stops with those nodes unvisited.
                current = stack.Pop();
                foreach (SPTie tie in current.ForwardTies.OfType<SPTie>())
                {
                    if (tie.Selector.ItemType == SelectorType.ISPAL_EBS || tie.Selector.ItemType == SelectorType.EBSDetBackup)
                    {
                        stack.Push(tie.Node2);
                    }
                }
                // A node is yielded after its children are pushed, so callers see each parent
                // before its descendants.
                yield return current;
            }
        }

        #region Object overrides

        /// <summary>
        /// Reports an upload count of 0 when the uploaded list is null.
        /// </summary>
        public override string ToString()
        {
            return String.Format("SPEBSLeadin ID {0}, #Dets {1}, #Upload {2}", _ID, Count, _UploadedData == null ? 0 : _UploadedData.Count);
        }

        /// <summary>
        /// Reads fields in the same order WriteXml writes them. Wire lengths, hole and log counts
        /// for harness and DRX, and the Logger II header fields are not persisted.
        /// </summary>
        public override void ReadXml(XmlReader reader)
        {
            XmlExtendedReader xReader = reader as XmlExtendedReader;
            // Base data is read first to match the order WriteXml writes it in.
            base.ReadXml(reader);
            _ID = xReader.ReadInt("ID");
            xReader.ReadList("DetData", _DetData);
            xReader.ReadList("Uploaded", _UploadedData);
            _LogSerialNum = xReader.ReadInt("Serial");
            _LogID = xReader.ReadInt("LogID");
            _LogMode = xReader.ReadInt("Mode");
            _LogCount = xReader.ReadInt("LogCount");
            _LogListCount = xReader.ReadInt("ListCount");
            _LogMissingDets = xReader.ReadInt("Missing");
            _LogFired = xReader.ReadBool("LogFired");
            _LogCurrent = xReader.ReadDouble("Current");
            _Descr1 = xReader.ReadString("Descr1", "");
            _Descr2 = xReader.ReadString("Descr2", "");
            _Firmware = xReader.ReadString("Firmware", "");
            _LoggerType = (CDDefinitions.EBSLoggerType)xReader.ReadEnum("LoggerType", typeof(CDDefinitions.EBSLoggerType));
            _ProgrammedStatus = xReader.ReadInt("Programmed");
            // Format defaults to 1, the comms format, when the element is absent.
            _Format = xReader.ReadInt("Format", 1);
            _IsSubMSMode = xReader.ReadBool("IsSubMSMode");
        }

        /// <summary>
        /// Element names here must stay in step with ReadXml, which reads them in this same order.
        /// </summary>
        public override void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter xWriter = writer as XmlExtendedWriter;
            base.WriteXml(writer);
            xWriter.WriteValue("ID", _ID);
            xWriter.WriteList("DetData", _DetData);
            xWriter.WriteList("Uploaded", _UploadedData);
            xWriter.WriteValue("Serial", _LogSerialNum);
            xWriter.WriteValue("LogID", _LogID);
            xWriter.WriteValue("Mode", _LogMode);
            xWriter.WriteValue("LogCount", _LogCount);
            xWriter.WriteValue("ListCount", _LogListCount);
            xWriter.WriteValue("Missing", _LogMissingDets);
            xWriter.WriteValue("LogFired", _LogFired);
            xWriter.WriteValue("Current", _LogCurrent);
            xWriter.WriteValue("Descr1", _Descr1);
            xWriter.WriteValue("Descr2", _Descr2);
            xWriter.WriteValue("Firmware", _Firmware);
            xWriter.WriteValue("LoggerType", _LoggerType);
            xWriter.WriteValue("Programmed", _ProgrammedStatus);
            xWriter.WriteValue("Format", _Format);
            xWriter.WriteValue("IsSubMSMode", _IsSubMSMode);
        }

        /// <summary>
        /// Clones through AssignData, so both det lists go through CalnozaUtils.DeepCopyList.
        /// </summary>
        public override object Clone()
        {
            SPEBSLeadin item = new SPEBSLeadin();
            item.AssignData(this, QuateLio.UndoManager.AssignDataType.Clone);
            return item;
        }

        /// <summary>
        /// Copies base data first, then this type's fields. A source of another type throws
        /// ArgumentException after the base copy has already run.
        /// </summary>
        public override void AssignData(object anObj, QuateLio.UndoManager.AssignDataType assignType)
        {
            base.AssignData(anObj, assignType);
            SPEBSLeadin source = anObj as SPEBSLeadin;
            if (source == null)
                throw new ArgumentException("SPEBSLeadin.AssignData anObj is not a SPEBSLeadin");
            _ID = source._ID;
            _LoggerType = source._LoggerType;
            // Both det lists go through CalnozaUtils.DeepCopyList, so they are not the same list
            // objects as the source's.
            CalnozaUtils.DeepCopyList<IkonDetUpData>(_DetData, source._DetData);
            CalnozaUtils.DeepCopyList<IkonDetUpData>(_UploadedData, source._UploadedData);
            _LogSerialNum = source._LogSerialNum;
            _LogID = source._LogID;
            _LogMode = source._LogMode;
            _LogCount = source._LogCount;
            _LogListCount = source._LogListCount;
            _LogMissingDets = source._LogMissingDets;
            _LogFired = source._LogFired;
            _LogCurrent = source._LogCurrent;
            _Descr1 = source._Descr1;
            _Descr2 = source._Descr2;
            _Firmware = source._Firmware;
            _ProgrammedStatus = source._ProgrammedStatus;
            _Format = source._Format;
        }

        public override void Move(T3DVector offset, int grip)
        {
            base.Move(offset, grip);
            AfterMove();
        }

        /// <summary>
        /// Only a single leadin can be edited; a group of more than one shows a warning and returns
        /// false.
        /// </summary>
        public override bool Edit(ToolManager manager, List<BaseEntity> group, IViewObject editViewObj, int grip)
        {
            if (group.Count > 1)
            {
                XtraMessageBox.Show(StrResources.stCantEditGrpEBSLeadins, StrResources.stWarning);
                return false;
            }
            return frmEditEBSLeadinDlg.Execute(AppUtils.MainForm, Owner, group);
        }

        /// <summary>
        /// Tab-separated ID, hole count and det count, for pasting into a spreadsheet.
        /// </summary>
        public override string CopyText()
        {
            return String.Format("{0}\t{1}\t{2}", _ID, NumHoles, Count);
        }

        /// <summary>
        /// Adds the logger model name, then the limits line, then ID, holes and dets, then the base
        /// info.
        /// </summary>
        public override void AddInformation(List<string> info, int grip)
        {
            // A null or non-blast owner falls into the else branch and is labelled as the
            // Unitronic scanner.
            if (Owner != null &&
                Owner is SPBaseBlast &&
                !(Owner as SPBaseBlast).SPDefaultValues.IsUnitronic())
            {
                info.Add(DefaultValues.EBSLoggerModelNames(_LoggerType));
            }
            else
            {
                info.Add(StrResources.stUnitronicScanner);
            }
            // Max delay comes from the global blaster model; max dets per logger comes from this
            // leadin's logger type.
            info.Add(string.Format(StrResources.stEBSLeadinInfo2, BlastContext.Context.SPDefaultValues.EBSMaxDelayTime(BlastContext.Context.SPDefaultValues.EBSBlasterModel), BlastContext.Context.SPDefaultValues.EBSMaxDetsPerLogger(_LoggerType)));
            info.Add(string.Format(StrResources.stEBSLeadinInfo, _ID, NumHoles, Count));
            base.AddInformation(info, grip);
        }

        /// <summary>
        /// Chooses a status template and device label: WebGen 100/200 use the WebGen template,
        /// Unitronic blasts the scanner label, and anything else the ikon logger label. The
        /// template is filled with label, logger abbreviation, hole count and det count.
        /// </summary>
        public override string GetStatusString()
        {
            var dv = Owner as SPBaseBlast;
            string leadType;
            string encoderName = StrResources.stEBSLeadinStatus;
            if (dv != null && dv.SPDefaultValues.EBSBlasterModel == CDDefinitions.EBSBlasterType.WEBGEN_100)
            {
                encoderName = StrResources.stWEBSLeadinStatus;
                leadType = StrResources.stWebGen100Encoder;
            }
            else if (dv != null && dv.SPDefaultValues.EBSBlasterModel == CDDefinitions.EBSBlasterType.WEBGEN_200)
            {
                encoderName = StrResources.stWEBSLeadinStatus;
                leadType = StrResources.stWebGen200Encoder;
            }
            else
            if (dv != null && dv.SPDefaultValues.IsUnitronic())
            {
                leadType = StrResources.stUnitronicScanner;
            }
            else
            {
                leadType = StrResources.stikonLogger;
            }
            // The abbreviation comes from the global defaults rather than the owner's.
            var leadName = BlastContext.Context.SPDefaultValues.EBSLoggerAbbrev(_ID);
            return string.Format(encoderName, leadType, leadName, NumHoles, Count);
        }

        /// <summary>
        /// Only the OpenGL view gets a view object; other viewers get null and draw nothing.
        /// </summary>
        public override IViewObject GetViewObject(IDataView viewer)
        {
            if (viewer is EVOpenGLControl)
            {
                return new SPEBSLeadinViewObj(this, viewer);
            }
            return null;
        }

        /// <summary>
        /// Adds a message and fails when the ID is outside 1 to CDDefinitions.MAX_LOGGER_ID,
        /// keeping the base checks' result as well.
        /// </summary>
        public override bool Verify(List<string> messages)
        {
            bool result = base.Verify(messages);
            string id = GetID();

            if (_ID < 1 || _ID > CDDefinitions.MAX_LOGGER_ID)
            {
                messages.Add(string.Format("EBSLeadin {0} has invalid ID {1}", id, _ID));
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Names the leadin by its node when attached, for example "hole B12".
        /// </summary>
        public override string GetID()
        {
            if (Node != null)
            {
                return string.Format("hole {0}", Node.GetID());
            }
            return base.GetID();
        }

        #endregion

        /// <summary>
        /// The leadin lives in its blast's Leadins list; there is no collection when the owner is
        /// not an SPBaseBlast.
        /// </summary>
        protected override IList GetCollection()
        {
            if (Owner != null && Owner is SPBaseBlast)
            {
                return (Owner as SPBaseBlast).Leadins;
            }
            return null;
        }

        /// <summary>
        /// Prints a marker hanging below the node: an apex at the node point, then a box two text
        /// lines high filled blue (black in black-and-white mode), holding the logger abbreviation
        /// and the planned det count in white.
        /// </summary>
        public override void PrintRender(Graphics gr, Rectangle rect, IScalePrintViewport viewport, float screenPrint)
        {
            if (Node == null || !Node.IsVisible())
                return;

            Color col = Color.White;

            // Sizes come from measured sample text. Half the height of one line offsets the box
            // below the apex.
            SizeF size = gr.MeasureString("L1", viewport.TextPrintFont);
            int fw = Convert.ToInt32(size.Width) / 4;
            int fh = Convert.ToInt32(size.Height);
            int fh05 = fh / 2;
            int fh2 = 2 * fh;

            // The box half-width is half the width of "L12B8". For example, 40 px gives a box from
            // 20 px left to 20 px right of the node.
            size = gr.MeasureString("L12B8", viewport.TextPrintFont);
            int w = Convert.ToInt32(size.Width) / 2;
            int w1 = w;

            size = gr.MeasureString(BlastContext.Context.SPDefaultValues.EBSLoggerAbbrev(_ID), viewport.TextPrintFont);
            int aw = Convert.ToInt32(size.Width) / 2;

            size = gr.MeasureString(_DetData.Count.ToString(), viewport.TextPrintFont);
            int nw = Convert.ToInt32(size.Width) / 2;

            // The node's world position is mapped into print space; the polygon is built around
            // that point.
            Point pt = viewport.WorldToRect(Node.Coords, rect);
            // Five points: the apex at the node, then the box corners clockwise from its top
            // right.
            Point[] ptList = new Point[]
            {
                pt,
                new Point(pt.X + w1, pt.Y + fh05),
                new Point(pt.X + w1, pt.Y + fh05 + fh2),
                new Point(pt.X - w1, pt.Y + fh05 + fh2),
                new Point(pt.X - w1, pt.Y + fh05)
            };

            Color pc = viewport.BlackAndWhite ? Color.Black : Color.Blue;
            using (Pen p = new Pen(pc))
            {
                using (Brush b = new SolidBrush(pc))
                {
                    gr.DrawPolygon(p, ptList);
                    gr.FillPolygon(b, ptList);
                }
            }

            // Text is centred by subtracting half its measured width; the abbreviation sits on the
            // first line and the count one line lower.
            gr.DrawString(BlastContext.Context.SPDefaultValues.EBSLoggerAbbrev(_ID), viewport.TextPrintFont, Brushes.White, pt.X - aw, pt.Y + fh05);
            gr.DrawString(_DetData.Count.ToString(), viewport.TextPrintFont, Brushes.White, pt.X - nw, pt.Y + fh05 + fh);
        }

        /// <summary>
        /// Creates a leadin on a node as one undo step. Returns false without changes when the node
        /// already has a leadin.
        /// </summary>
        public static bool AddToNode(SPBaseBlast blast, BaseNode node, int id, string descr1, string descr2, CDDefinitions.EBSLoggerType loggerType, bool isSubMSMode)
        {
            if (node.Leadin != null)
                return false;

            // Opens a transaction only when none is running and commits only that one, so a
            // caller's open transaction absorbs this addition.
            bool intrans = !blast.UndoManager.InTransaction();
            if (intrans)
                blast.UndoManager.BeginTransaction(StrResources.stUndoAddEBSLeadin);

            var leadin = new SPEBSLeadin();
            leadin.ID = id;
            leadin.Descr1 = descr1;
            leadin.Descr2 = descr2;
            leadin.Node = node;
            leadin.LoggerType = loggerType;
            // Sub-millisecond mode is kept only for Logger II; every other type stores false.
            leadin.IsSubMSMode = loggerType == CDDefinitions.EBSLoggerType.IKON_LOGGER_II ? isSubMSMode : false;
            // Linking to the node and assigning the layer happen before the entity is added to the
            // blast.
            leadin.Link();
            leadin.Layer = blast.LayerManager.LayerByID(13);
            blast.AddEntity(leadin, false);
            leadin.Invalidate(QuateLio.UndoOperation.UndoOperationType.Edit);
            // Marked for add-undo after it is in the blast and invalidated, so undoing removes it
            // again.
            blast.UndoManager.MarkForAddUndo(leadin);

            if (intrans)
                blast.UndoManager.CommitTransaction();

            return true;
        }

        IkonDigitalBlastDataInactiveMiningZones GetInactiveMiningZone()
        {
            return GetInactiveMiningZone(Blast);
        }

        /// <summary>
        /// Converts each inactive-mining-zone polyline on layer 90 into closed local and geo
        /// polygons. Geo points are added only with a valid spatial transform, so without one each
        /// geo polygon is empty. When the layer is missing, Zones is left unset.
        /// </summary>
        static IkonDigitalBlastDataInactiveMiningZones GetInactiveMiningZone(SPBlast blast)
        {
            IkonDigitalBlastDataInactiveMiningZones data = new IkonDigitalBlastDataInactiveMiningZones();

            List<IkonDigitalBlastDataInactiveMiningZonesZones> zones = new List<IkonDigitalBlastDataInactiveMiningZonesZones>();

            var mineBoundsLayer = blast.LayerManager.LayerByID(90) as BaseLayer;

            if (mineBoundsLayer != null)
            {
                // Only polylines typed as inactive mining zones are exported; other entities on
                // the layer are ignored.
                var mineBoundPolylines = mineBoundsLayer.Entities().OfType<PolylineClass>().Where(x => x.PolylineType == PolylineClassType.InactiveMiningZone);

                foreach (var polyline in mineBoundPolylines)
                {
                    List<IkonDigitalCoordinates> localCoords = new List<IkonDigitalCoordinates>();
                    List<IkonDigitalGeoCoordinate> geoCoords = new List<IkonDigitalGeoCoordinate>();

                    foreach (var coord in polyline.CoordsList)
                    {
                        IkonDigitalCoordinates point = new IkonDigitalCoordinates() { X = coord.X, Y = coord.Y, Z = coord.Z };
                        localCoords.Add(point);

                        if ((blast.SpatialTransform != null) && blast.SpatialTransform.IsValid)
                        {
                            EVGeoCoordinate geo = blast.SpatialTransform.Inverse(coord);
                            IkonDigitalGeoCoordinate geoPoint = new IkonDigitalGeoCoordinate() { latitude = geo.Latitude, longitude = geo.Longitude, hmsl = 0 };
                            geoCoords.Add(geoPoint);
                        }
                    }

                    // Both polygons are flagged closed whatever the source polyline's own closed
                    // state.
                    IkonDigitalBlastDataInactiveMiningZonesZones zone = new IkonDigitalBlastDataInactiveMiningZonesZones()
                    {
                        GeoCoordinates = new IkonDigitalGeoPolygon()
                        {
                            Coordinate = geoCoords.ToArray(),
                            IsClosed = true
                        },
                        LocalCoordinates = new IkonDigitalPolygon()
                        {
                            Coordinate = localCoords.ToArray(),
                            IsClosed = true
                        }
                    };

                    zones.Add(zone);
                }
                data.Zones = zones.ToArray();
            }

            return data;
        }


        IkonDigitalTransform GetGeoTransform()
        {
            return GetGeoTransform(Blast);
        }

        /// <summary>
        /// Copies the blast's three known points, elevation offset, WKT text and three-point
        /// choice; returns null without a valid transform, and the pattern then carries no
        /// transform.
        /// </summary>
        static IkonDigitalTransform GetGeoTransform(SPBlast blast)
        {
            if ((blast.SpatialTransform == null) || !blast.SpatialTransform.IsValid)
                return null;

            return new IkonDigitalTransform()
            {
                KnownPoint1 = new IkonDigitalKnownPoint()
                {
                    Easting = blast.SpatialTransform.KnownPoint1.Easting,
                    Northing = blast.SpatialTransform.KnownPoint1.Northing,
                    Latitude = blast.SpatialTransform.KnownPoint1.Latitude,
                    Longitude = blast.SpatialTransform.KnownPoint1.Longitude,
                },
                KnownPoint2 = new IkonDigitalKnownPoint()
                {
                    Easting = blast.SpatialTransform.KnownPoint2.Easting,
                    Northing = blast.SpatialTransform.KnownPoint2.Northing,
                    Latitude = blast.SpatialTransform.KnownPoint2.Latitude,
                    Longitude = blast.SpatialTransform.KnownPoint2.Longitude,
                },
                KnownPoint3 = new IkonDigitalKnownPoint()
                {
                    Easting = blast.SpatialTransform.KnownPoint3.Easting,
                    Northing = blast.SpatialTransform.KnownPoint3.Northing,
                    Latitude = blast.SpatialTransform.KnownPoint3.Latitude,
                    Longitude = blast.SpatialTransform.KnownPoint3.Longitude,
                },
                ElevationOffset = blast.SpatialTransform.ElevationOffset,
                WktTransform = blast.SpatialTransform.WktTransform,
                Use3Known = blast.SpatialTransform.UseThreeKnown,
            };
        }

        IkonDigitalBlastDataBlastBounds GetBlastBounds()
        {
            return GetBlastBounds(Blast);
        }

        /// <summary>
        /// Exports the blast bounds from blast.GetBlastBounds(false) as closed local and geo
        /// polygon pairs; returns null when there are none. Geo coordinates follow the same
        /// transform rule as the mining zones.
        /// </summary>
        static IkonDigitalBlastDataBlastBounds GetBlastBounds(SPBlast blast)
        {
            List<EVPolyline> boundList = blast.GetBlastBounds(false);
            if (boundList == null || boundList.Count == 0)
                return null;

            var boundaries = new List<IkonDigitalBlastDataBlastBoundsBounds>();
            foreach (EVPolyline blastBoundPolyLine in boundList)
            {
                List<IkonDigitalCoordinates> localCoords = new List<IkonDigitalCoordinates>();
                List<IkonDigitalGeoCoordinate> geoCoords = new List<IkonDigitalGeoCoordinate>();

                foreach (var coord in blastBoundPolyLine.CoordsList)
                {
                    IkonDigitalCoordinates point = new IkonDigitalCoordinates() { X = coord.X, Y = coord.Y, Z = coord.Z };
                    localCoords.Add(point);

                    // Each point is inverted through the transform separately; hmsl is always 0
                    // because only latitude and longitude are used.
                    if ((blast.SpatialTransform != null) && blast.SpatialTransform.IsValid)
                    {
                        EVGeoCoordinate geo = blast.SpatialTransform.Inverse(coord);
                        IkonDigitalGeoCoordinate geoPoint = new IkonDigitalGeoCoordinate() { latitude = geo.Latitude, longitude = geo.Longitude, hmsl = 0 };
                        geoCoords.Add(geoPoint);
                    }
                }

                boundaries.Add(new IkonDigitalBlastDataBlastBoundsBounds()
                {
                    LocalCoordinates = new IkonDigitalPolygon()
                    {
                        IsClosed = true,
                        Coordinate = localCoords.ToArray()
                    },
                    GeoCoordinates = new IkonDigitalGeoPolygon()
                    {
                        IsClosed = true,
                        Coordinate = geoCoords.ToArray()
                    }
                });
            }

            // One entry per boundary polyline, in the order GetBlastBounds returned them.
            return new IkonDigitalBlastDataBlastBounds
            {
                Bounds = boundaries.ToArray()
            };
        }
    }
}
