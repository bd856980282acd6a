/*
 * Moves shot-pattern data between the application and a logger, over a serial port or through a
 * file, while _leadin (SPEBSLeadin) encodes and decodes the records themselves. A null filename at
 * construction selects serial mode and opens the port. Any other filename selects file mode:
 * ReadData and SendData then use a raw byte file, and ReadXmlData and SendXmlData use an XML .lgf
 * file that is gzip-compressed on write. In serial mode each exchange starts with SendCommand,
 * which writes ESC and a command byte and then waits for reply bytes that port_DataReceived posts
 * to the UI thread for appending to _RecvBuffer. Because those appends run on the UI message loop,
 * every wait pumps Application.DoEvents. The caller must assign _leadin before any read or send,
 * and Dispose closes the port.
 */
using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Calnoza.Utils.IO;
using Calnoza.WinForms;
using Newtonsoft.Json;
using Galmevo.CommonDesign;
using static Galmevo.CommonDesign.CDDefinitions;
using Galmevo.CommonDesign.Classes;
using Galmevo.SPCommon.Properties;
using QuateLio;
using Galmevo.RMLibrary;
using root = Galmevo.CommonDesign.Classes.root;
using rootPatternBlaster = Galmevo.CommonDesign.Classes.rootPatternBlaster;
using rootPatternBlasterLogger = Galmevo.CommonDesign.Classes.rootPatternBlasterLogger;
using rootPatternBlasterLoggerHole = Galmevo.CommonDesign.Classes.rootPatternBlasterLoggerHole;
using rootPatternBlasterLoggerHoleDet = Galmevo.CommonDesign.Classes.rootPatternBlasterLoggerHoleDet;
using rootPatternBlasterLoggerHoleDetFlagsMissing = Galmevo.CommonDesign.Classes.rootPatternBlasterLoggerHoleDetFlagsMissing;
using rootPatternBlasterLoggerLogMode = Galmevo.CommonDesign.Classes.rootPatternBlasterLoggerLogMode;
using rootPatternBlasterType = Galmevo.CommonDesign.Classes.rootPatternBlasterType;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// One object serves one session with one logger. The serial or file mode chosen by the
    /// constructor is fixed for the object's lifetime, and _RecvBuffer is reused by every read and
    /// every command.
    /// </summary>
    public class SPLogger : IDisposable
    {
        /// <summary>
        /// Values the first header byte can take. ReadData treats SIGNATURE_VAL_IKON2 as the marker
        /// for a 16-byte header read with format 3, and any other positive value as a 14-byte
        /// header read with format 1.
        /// </summary>
        public const int SIGNATURE_VAL = 1;
        public const int SIGNATURE_VAL_IKON2 = 2;

        public const int SIGNATURE_VAL2 = 1399862633;
        /// <summary>
        /// Byte sizes used by ReadData. Each detonator record is 17 bytes. The first read of the
        /// header takes 10 bytes, and the full header is 14 bytes unless the signature says
        /// otherwise.
        /// </summary>
        const int DET_DETAIL_BYTE_COUNT = 17;
        const int DET_HEADER_BYTE_COUNT1 = 10;
        const int DET_HEADER_BYTE_COUNT2 = 14;
        const int MAX_EEPROM_SIZE = 4096;

        /// <summary>
        /// All values are milliseconds. STANDARD_TIMEOUT and BLASTERPRINT_TIMEOUT are inactivity
        /// limits in WaitForBytes that restart whenever a byte arrives. PORT_TIMEOUT bounds a
        /// single serial read or write. SETUP_DELAY and CONF_DELAY are fixed pauses.
        /// </summary>
        const int SETUP_DELAY = 2000;
        const int CONF_DELAY = 5000;
        const int STANDARD_TIMEOUT = 2000;
        const int PORT_TIMEOUT = 500;
        const int BLASTERPRINT_TIMEOUT = 10000;

        /// <summary>
        /// Every command sent to the logger starts with this escape byte, followed by one of the
        /// command bytes below (see SendCommand).
        /// </summary>
        const byte LOGGER_ESC = 0x1B;

        /// <summary>
        /// Command bytes sent after ESC. 'S' or 'u' requests a header read. 'R' or 'd' starts a
        /// download to the logger, which must answer 'S' or 'A' respectively. 'C' asks for the
        /// confirmation code, so LOGGER_SEND serves both as a command and as an expected reply.
        /// </summary>
        const byte LOGGER_SENDEEPROM = (byte)'T';
        const byte LOGGER_SEND = (byte)'S';
        const byte LOGGER_SENDV2 = (byte)'u';
        const byte LOGGER_RECEIVE = (byte)'R';
        const byte LOGGER_RECEIVE2 = (byte)'d';
        const byte LOGGER_SEND2 = (byte)'A';
        const byte LOGGER_CONFIRM = (byte)'C';
        const byte LOGGER_SHUTDOWN = (byte)'0';
        const byte LOGGER_RECEIVING = 1;
        const byte LOGGER_ERROR = 2;
        const byte LOGGER_PRINTING = 3;


        const int BUFFER_SIZE = 10000;
        const int MAX_DETONATORS_DN = 200;
        const int MAX_DETONATORS_UP = 210;
        /// <summary>
        /// Single-byte replies to LOGGER_CONFIRM. SendData maps each non-OK value to its own
        /// exception message and any other byte to stBadResponse.
        /// </summary>
        const byte CONF_OK = (byte)'0';
        const byte CONF_TIMEOUT = (byte)'1';
        const byte CONF_BADHEADER = (byte)'2';
        const byte CONF_BADCRC = (byte)'3';
        const byte CONF_SIZEERR = (byte)'4';
        const byte CONF_RANGEERR = (byte)'5';

        //Status from detonator
        const byte STATUS_OK = 0xE1;
        const byte STATUS_PROGRAMMED_OK = 0xC0;
        const byte STATUS_CAP_VOLTAGE_LOW = 0xE0;
        const byte STATUS_NOT_PROGRAMMED = 0xC1;
        const byte STATUS_PARITY_ERROR = 0x08;
        const byte STATUS_NO_REPLY = 0x10;
        const byte STATUS_NOT_TESTED = 0x00;

        // EEPROM Data
        const int EEPROM_LOGCOUNT_OFS = 4078;
        const int EEPROM_CRC_OFS = 4094;
        const int EEPROM_VERNUM_OFS = 4086;
        const int EEPROM_SERNUM_OFS = 4080;
        const int EEPROM_LOGLIST_REC = 7; //Size of received pack records in bytes
        const int EEPROM_SHOTPT_REC = 6; //Size of transmitted shotpoint records in bytes
        const int EEPROM_MAXLIST = 300; //Max records. 4 less than shotpoint records.
        const int EEPROM_SHOTPTTAB = 2112; //Offset to start of Shotpoint data

        // RX variables
        SerialPort _serialPort;
        /// <summary>
        /// Null selects serial mode. Otherwise this is the path of the file that every read and
        /// send method uses in place of the port.
        /// </summary>
        string _MC3Filename;
        /// <summary>
        /// Header and detonator data for the logger, filled by the read methods and encoded by the
        /// send methods. No method here creates it, so the caller must set it first.
        /// </summary>
        public SPEBSLeadin _leadin { get; set; }

        StringBuilder _SB = new StringBuilder();
        /// <summary>
        /// Holds bytes received from the port, or loaded from a file, and is handed to _leadin's
        /// parsers. ClearBuffer and SendCommand empty it before each new exchange.
        /// </summary>
        public ByteArrayStream _RecvBuffer = new ByteArrayStream();

        /// <summary>
        /// In serial mode this opens the configured port at 9600 baud with 8 data bits, no parity
        /// and one stop bit. It empties both port buffers, raises RTS and DTR, then blocks for
        /// SETUP_DELAY while still pumping messages. With a filename no port is opened at all.
        /// </summary>
        public SPLogger(Handshake handshake, string filename)
        {
            _MC3Filename = filename;
            if (filename == null)
            {
                _serialPort = new SerialPort(PortName(), 9600, Parity.None, 8, StopBits.One);
                _serialPort.Handshake = handshake;
                // The handler only posts received bytes to the UI thread. They reach _RecvBuffer
                // when the message loop runs.
                _serialPort.DataReceived += port_DataReceived;
                _serialPort.Open();
                // Drops bytes already queued when the port opens, so the first command's reply is
                // not mixed with earlier traffic.
                _serialPort.DiscardInBuffer();
                _serialPort.DiscardOutBuffer();
                _serialPort.ReadTimeout = PORT_TIMEOUT;
                _serialPort.WriteTimeout = PORT_TIMEOUT;
                _serialPort.RtsEnable = true;
                _serialPort.DtrEnable = true;

                Wait(SETUP_DELAY);

                Application.DoEvents();
                AppUtils.LogDebug($"COM Port setup using {PortName()} with timeout {PORT_TIMEOUT} and handshake {(int)handshake}");
            }
        }



        /// <summary>
        /// Reads the port number from the user setting General/ComPort with a default of 2. An
        /// unset value gives "COM2" and a stored 5 gives "COM5".
        /// </summary>
        public static string PortName()
        {
            int comPort = AppUtils.UserData.asInteger("General/ComPort", 2);
            return "COM" + comPort.ToString();
        }

        /// <summary>
        /// Loads a Logger II .lgf file into _leadin. It accepts plain XML, detected by a leading
        /// XML declaration, or gzip-compressed XML as written by TransferLoggerIIData. It fills the
        /// header, then the body, replaces LogCount and LogMissingDets with the counts PopulateBody
        /// returns, and finally checks the embedded fingerprint against one computed from the XML
        /// text. Each failure throws with a localized message.
        /// </summary>
        public void ReadXmlData()
        {
            if (_MC3Filename.IsNullOrEmpty())
            {
                AppUtils.LogDebug($"Logger II export file not found");
                throw new Exception(StrResources.stMC3ExportNotFound);
            }

            // The extension comparison is exact and case-sensitive, so "shot.LGF" is rejected.
            if (Path.GetExtension(_MC3Filename) != ".lgf")
            {
                AppUtils.LogDebug($"Logger II invalid file file extension found");
                throw new Exception(StrResources.stMC3ExportNotFound);
            }


            AppUtils.LogSession($"Attempt to read logger MC3 data from file {_MC3Filename}");

            root rootImport;
            // The file is read as text only to detect the XML declaration. For compressed files
            // this text is replaced below.
            string xmltext = System.IO.File.ReadAllText(_MC3Filename);
            bool isXml = xmltext.StartsWith("<?xml version=");
            if (isXml)
            {
                rootImport = System.IO.File.ReadAllBytes(_MC3Filename).ToObject<root>();
            }
            else
            {
                MemoryStream ms = new MemoryStream(System.IO.File.ReadAllBytes(_MC3Filename));
                var str = Utilities.GUnzipStream(ms);
                rootImport = str.ToObject<root>();
                // xmltext must hold the decompressed XML, because the fingerprint check at the end
                // is computed over this text.
                xmltext = Encoding.UTF8.GetString(str);
            }

            // Format 4 is set only on this path. ReadData and SendData use formats 1, 2 and 3 for
            // the byte-stream transfers.
            _leadin.Format = 4;

            _leadin.PopulateHeader(rootImport);
            AppUtils.LogDebug($"Logger II summary for Blaster 3000");
            AppUtils.LogDebug($"Serial num {_leadin.LogSerialNum}, ID {_leadin.LogID}, Firmware {_leadin.Firmware}, Mode {_leadin.LogMode}, LogCount {_leadin.LogCount}, ListCount {_leadin.LogListCount}, Missing dets {_leadin.LogMissingDets}, Fired {_leadin.LogFired}, Current {_leadin.LogCurrent}, Descr 1 {_leadin.Descr1} Descr 2 {_leadin.Descr2}");

            int holeCount;
            int missingDets;

            _leadin.PopulateBody(rootImport, out holeCount, out missingDets);

            // Only the first logger of the first blaster is kept. Both array lengths are checked,
            // so an empty pattern leaves BlasterLogger unchanged.
            if (rootImport.Pattern.Blaster.Length > 0)
            {
                if (rootImport.Pattern.Blaster[0].Logger.Length > 0)
                {
                    _leadin.BlasterLogger = rootImport.Pattern.Blaster[0].Logger[0];
                }
            }

            // The counts from the parsed body overwrite the header values logged above.
            _leadin.LogCount = holeCount;
            _leadin.LogMissingDets = missingDets;

            foreach (IkonDetUpData ed in _leadin.DetData)
            {
                AppUtils.LogDebug($"Hole {ed.HoleID}:{ed.Flag}, flag {ed.RowID}, Num {ed.DetNum}, NumInHole {ed.DetNr}, ID {ed.DetID:x}, Delay {ed.Delay}, Status {ed.DetStatus}, Status2 {ed.DetStatus2}, Leakage {ed.Leakage}");
            }


            // get the file CRC
            if (rootImport.Fingerprint != null && rootImport.Fingerprint.Value.IsNotNullOrEmpty())
            {
                // The check is skipped when the fingerprint element is missing or empty. Otherwise
                // the value is parsed as hex, so "0000ABCD" gives 43981, and a non-hex value
                // throws FormatException here.
                uint crcFromFile = uint.Parse(rootImport.Fingerprint.Value, NumberStyles.HexNumber);
                var crc = _leadin.GetLoggerIIFingerprint(xmltext);
                // The fingerprint is compared with the value GetLoggerIIFingerprint computes from
                // xmltext. When they differ this throws, but the data already loaded into _leadin
                // stays there.
                if (crcFromFile != crc)

                {
                    AppUtils.LogDebug($"Invalid CRC ABORTING");
                    throw new Exception(StrResources.stBadCRC);
                }
            }
        }

        /// <summary>
        /// Reads a byte-stream transfer into _leadin. In file mode the whole file becomes
        /// _RecvBuffer and is parsed with format 2. In serial mode it sends a read command ('u'
        /// when ikon522, otherwise 'S') and uses the first reply byte as a signature to pick the
        /// header size and format. It then waits for the full header, requires LogMode 3, and waits
        /// for all detonator records before parsing. Timeouts, a wrong mode and a failed body check
        /// each throw.
        /// </summary>
        public void ReadData(bool ikon522)
        {
            int inHeaderCount, holeCount, logMissingDets;
            // Starts from an empty buffer so the header parser sees only this transfer's bytes.
            ClearBuffer();
            int format = 1;
            int signature = 0;

            if (_MC3Filename != null)
            {
                AppUtils.LogSession($"Attempt to read logger MC3 data from file {_MC3Filename}");

                format = 2;
                using (FileStream MyFileStream = new System.IO.FileStream(_MC3Filename, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
                {
                    byte[] data = new byte[MyFileStream.Length];
                    // The whole file is read in one call into a buffer of the file's length.
                    // Convert.ToInt32 throws OverflowException for a file longer than int.MaxValue
                    // bytes.
                    MyFileStream.Read(data, 0, Convert.ToInt32(MyFileStream.Length));
                    _RecvBuffer.AppendBytes(data);
                    AppUtils.LogDebug($"Read {data.Length} bytes from file {_MC3Filename}");
                }
                // File mode goes straight to header parsing with format 2. No signature, mode or
                // length checks are made for files.
                _leadin.ReadByteStreamHeader(_RecvBuffer, format);
            }
            else
            {
                AppUtils.LogSession($"COM Attempt to read data from logger on com {PortName()} for logger {_leadin.ID}");
                if (ikon522)
                {
                    // SendCommand clears _RecvBuffer and waits for the first 10 header bytes. Its
                    // 2 s limit restarts each time a byte arrives.
                    if (!SendCommand(LOGGER_SENDV2, DET_HEADER_BYTE_COUNT1))
                    {
                        AppUtils.LogDebug("COM Time out reading first 10 bytes of header ABORTING" + _RecvBuffer);
                        throw new Exception(StrResources.stLoggerTimeOut);
                    }
                }
                else
                {
                    if (!SendCommand(LOGGER_SEND, DET_HEADER_BYTE_COUNT1))
                    {
                        AppUtils.LogDebug("COM Time out reading first 10 bytes of header ABORTING" + _RecvBuffer);
                        throw new Exception(StrResources.stLoggerTimeOut);
                    }
                }

                AppUtils.LogDebug("COM Recv buffer = " + this._RecvBuffer);

                this._RecvBuffer.MoveToStart();
                // The first byte is the signature. Signature 2 means a 16-byte header read with
                // format 3; any other value keeps the 14-byte header and format 1.
                signature = this._RecvBuffer.ReadByte();
                inHeaderCount = DET_HEADER_BYTE_COUNT2;
                if (signature == SIGNATURE_VAL_IKON2)
                {
                    inHeaderCount = 16;
                    format = 3;
                }

                // Rewinds the buffer so the header parser reads from the signature byte onward.
                this._RecvBuffer.MoveToStart();

                AppUtils.LogDebug($"COM Signature is {signature}");
                AppUtils.LogDebug($"COM Attempt to read header");

                // WaitForBytes counts the whole buffer, so the target is the full header size, not
                // the remaining bytes. A signature of 0 skips this wait and parses whatever has
                // already arrived.
                if ((signature > 0) && !WaitForBytes(inHeaderCount, STANDARD_TIMEOUT))
                {
                    AppUtils.LogDebug("COM Time out reading last 4 bytes of header ABORTING" + _RecvBuffer);
                    throw new Exception(StrResources.stLoggerTimeOut);
                }

                _leadin.ReadByteStreamHeader(_RecvBuffer, format);

                AppUtils.LogDebug($"COM Leadin header sig {signature}, firmware {_leadin.Firmware}, id {_leadin.ID}, mode {_leadin.LogMode}, list count {_leadin.LogListCount}");
                // validate header
                if (_leadin.LogMode != 3)
                {
                    // Only log mode 3 is accepted. The check has to follow header parsing because
                    // LogMode is read from the header.
                    AppUtils.LogDebug($"COM Invalid mode {_leadin.LogMode} ABORTING");
                    throw new Exception(StrResources.stInvalidMode);
                }

                AppUtils.LogDebug($"COM Attempt to read det data");
                // Waits until the buffer holds the header, 17 bytes per listed detonator and two
                // more bytes. For example, a 14-byte header with LogListCount 20 gives 14 + 20 ×
                // 17 + 2 = 356 bytes in total, counted from the start of the buffer.
                if (!WaitForBytes((((int)_leadin.LogListCount) * DET_DETAIL_BYTE_COUNT) + inHeaderCount + 2, STANDARD_TIMEOUT))
                {
                    AppUtils.LogDebug($"COM Time out read only {_RecvBuffer.Count} bytes of data ABORTING \n{_RecvBuffer}");
                    throw new Exception(StrResources.stLoggerTimeOut);
                }
            }

            AppUtils.LogDebug($"Logger summary signature {signature} format {format}");
            AppUtils.LogDebug($"Serial num {_leadin.LogSerialNum}, ID {_leadin.LogID}, Firmware {_leadin.Firmware}, Mode {_leadin.LogMode}, LogCount {_leadin.LogCount}, ListCount {_leadin.LogListCount}, Missing dets {_leadin.LogMissingDets}, Fired {_leadin.LogFired}, Current {_leadin.LogCurrent}, Descr 1 {_leadin.Descr1} Descr 2 {_leadin.Descr2}");
            AppUtils.LogDebug(_RecvBuffer.ToString());

            // Parses the records from _RecvBuffer. The returned flag reports whether the transfer
            // is valid and is acted on only after the records are logged, so a rejected transfer
            // still appears in the debug log.
            bool validXferData = _leadin.ReadByteStreamBody(_RecvBuffer, format, out holeCount, out logMissingDets);
            // format is compared with the constant 2, which is the value the file branch sets. The
            // body counts therefore replace the header counts only when reading from a file.
            if (format == SIGNATURE_VAL_IKON2)
            {
                _leadin.LogCount = holeCount;
                _leadin.LogMissingDets = logMissingDets;
            }

            foreach (IkonDetUpData ed in _leadin.DetData)
            {
                AppUtils.LogDebug($"Hole {ed.RowID}:{ed.HoleID}, flag {ed.Flag}, Num {ed.DetNum}, NumInHole {ed.DetNr}, ID {ed.DetID:x}, Delay {ed.Delay}, Status {ed.DetStatus}, Status2 {ed.DetStatus2}, Leakage {ed.Leakage}");
            }

            // _leadin keeps the parsed data when this throws.
            if (!validXferData)
            {
                AppUtils.LogDebug($"COM Invalid CRC ABORTING");
                throw new Exception(StrResources.stBadCRC);
            }
        }

        /// <summary>
        /// Routes a send by logger type. Logger II text files go through the XML path and return
        /// any validation message. DetMaster uses the ikon522 byte protocol, and every other type
        /// uses the standard one. For the byte-stream types message stays empty and failures are
        /// thrown instead.
        /// </summary>
        public void SendData(EBSLoggerType loggerType, out string message)
        {
            message = string.Empty;

            switch (loggerType)
            {
                case EBSLoggerType.LoggerIITextFile:
                    SendXmlData(loggerType, out message);
                    break;

                case EBSLoggerType.DetMaster:
                    SendData(true);
                    break;

                default:
                    SendData(false);
                    break;
            }
        }

        /// <summary>
        /// Builds Logger II data from _leadin, validates it and writes it as a compressed .lgf
        /// file. A validation problem is returned in validationMessage and nothing is written. A
        /// wrong logger type or a missing filename throws ArgumentException.
        /// </summary>
        public void SendXmlData(EBSLoggerType loggerType, out string validationMessage)
        {
            if (loggerType != EBSLoggerType.LoggerIITextFile)
            {
                throw new ArgumentException($"Invalid logger type {loggerType} found for SendXmlData");
            }

            if (string.IsNullOrEmpty(_MC3Filename))
            {
                throw new ArgumentException("Transfer filename must be defined");
            }

            AppUtils.LogSession($"Attempting to generate data for logger {_leadin.ID}");
            var loggerIIData = _leadin.GetLoggerIIData();

            validationMessage = ValidateLoggerIIData(loggerIIData);
            if (validationMessage.IsNotNullOrEmpty())
            {
                return;
            }

            AppUtils.LogSession($"Attempting to transfer file {_MC3Filename} to {Path.GetDirectoryName(_MC3Filename)} for logger {_leadin.ID}");
            TransferLoggerIIData(loggerIIData);

            AppUtils.LogSession($"Data written to file " + _MC3Filename);
        }

        /// <summary>
        /// Checks the Logger II document against its limits and returns the first problem found as
        /// a localized message, or an empty string when everything passes. The checks run in this
        /// order: pattern info fields, then each blaster, its logger, each hole and each detonator,
        /// then per-logger totals, and the fingerprint last.
        /// </summary>
        public string ValidateLoggerIIData(root loggerIIData)
        {
            if (loggerIIData.IsNull())
            {
                return string.Format(StrResources.stLogger2ItemIsEmpty, StrResources.stLogger2Root);
            }

            if (loggerIIData.Pattern.IsNull())
            {
                return string.Format(StrResources.stLogger2ItemIsEmpty, StrResources.stLogger2Pattern);
            }

            if (loggerIIData.Pattern.Info.IsNull())
            {
                return string.Format(StrResources.stLogger2ItemIsEmpty, StrResources.stLogger2Info);
            }

            // Each info field gets a length check and then a character-set check through
            // BaseHole.IsValidISO. Title, Author, Customer and Mine allow 128 characters,
            // Description allows 512, and Location and Comment allow 256.
            if (!loggerIIData.Pattern.Info.Title.HasZeroToMaxLength(128))
            {
                return string.Format(StrResources.stLogger2ItemExceedsCharacterLimit, StrResources.stLogger2Title, 128);
            }

            if (!BaseHole.IsValidISO(loggerIIData.Pattern.Info.Title))
            {
                return string.Format(StrResources.stLogger2ItemContainsUnsupportedCharacters, StrResources.stLogger2Title);
            }

            if (!loggerIIData.Pattern.Info.Description.HasZeroToMaxLength(512))
            {
                return string.Format(StrResources.stLogger2ItemExceedsCharacterLimit, StrResources.stLogger2Description, 512);
            }

            if (!BaseHole.IsValidISO(loggerIIData.Pattern.Info.Description))
            {
                return string.Format(StrResources.stLogger2ItemContainsUnsupportedCharacters, StrResources.stLogger2Description);
            }

            if (!loggerIIData.Pattern.Info.Author.HasZeroToMaxLength(128))
            {
                return string.Format(StrResources.stLogger2ItemExceedsCharacterLimit, StrResources.stLogger2Author, 128);
            }

            if (!BaseHole.IsValidISO(loggerIIData.Pattern.Info.Author))
            {
                return string.Format(StrResources.stLogger2ItemContainsUnsupportedCharacters, StrResources.stLogger2Author);
            }
            if (!loggerIIData.Pattern.Info.Customer.HasZeroToMaxLength(128))
            {
                return string.Format(StrResources.stLogger2ItemExceedsCharacterLimit, StrResources.stLogger2Customer, 128);
            }

            if (!BaseHole.IsValidISO(loggerIIData.Pattern.Info.Customer))
            {
                return string.Format(StrResources.stLogger2ItemContainsUnsupportedCharacters, StrResources.stLogger2Customer);
            }

            if (!loggerIIData.Pattern.Info.Mine.HasZeroToMaxLength(128))
            {
                return string.Format(StrResources.stLogger2ItemExceedsCharacterLimit, StrResources.stLogger2Mine, 128);
            }

            if (!BaseHole.IsValidISO(loggerIIData.Pattern.Info.Mine))
            {
                return string.Format(StrResources.stLogger2ItemContainsUnsupportedCharacters, StrResources.stLogger2Mine);
            }

            if (!loggerIIData.Pattern.Info.Location.HasZeroToMaxLength(256))
            {
                return string.Format(StrResources.stLogger2ItemExceedsCharacterLimit, StrResources.stLogger2Location, 256);
            }

            if (!BaseHole.IsValidISO(loggerIIData.Pattern.Info.Location))
            {
                return string.Format(StrResources.stLogger2ItemContainsUnsupportedCharacters, StrResources.stLogger2Location);
            }

            if (!loggerIIData.Pattern.Info.Comment.HasZeroToMaxLength(256))
            {
                return string.Format(StrResources.stLogger2ItemExceedsCharacterLimit, StrResources.stLogger2Comment, 256);
            }

            if (!BaseHole.IsValidISO(loggerIIData.Pattern.Info.Comment))
            {
                return string.Format(StrResources.stLogger2ItemContainsUnsupportedCharacters, StrResources.stLogger2Comment);
            }

            // Between one and seven blasters are allowed.
            if (!loggerIIData.Pattern.Blaster.Any())
            {
                return StrResources.stLogger2OneOrMoreBlastersMustBeDefined;
            }

            if (loggerIIData.Pattern.Blaster.Length > 7)
            {
                return string.Format(StrResources.stLogger2BlasterLimitExceeded, 7);
            }

            // The one-based counters blasterCount, loggercount, holeCount and detcount appear in
            // the messages to point at the entry that failed.
            var blasterCount = 1;
            int signature;
            foreach (var blaster in loggerIIData.Pattern.Blaster)
            {
                var blasterMessage = string.Format(StrResources.stLogger2InvalidBlasterDefined, blasterCount);
                // Every blaster must be of type Blaster3000 and have a Blaster3000 element whose
                // ID parses as an integer from 1 to 7. For example, "8" or "x" is rejected.
                if (blaster.Type != rootPatternBlasterType.Blaster3000)
                {
                    return blasterMessage + " " + StrResources.stLogger2IsNotABlaster3000;
                }

                if (blaster.Blaster3000.IsNull())
                {
                    return blasterMessage;
                }

                if (blaster.Blaster3000.ID.IsNull())
                {
                    return blasterMessage + " " + string.Format(StrResources.stLogger2ItemIsEmpty, StrResources.stLogger2ID);
                }

                int blasterId;
                if (!int.TryParse(blaster.Blaster3000.ID, out blasterId))
                {
                    return blasterMessage + " " + string.Format(StrResources.stLogger2ItemIsNotAnInteger, StrResources.stLogger2ID);
                }

                if (blasterId < 1 || blasterId > 7)
                {
                    return blasterMessage + " " + string.Format(StrResources.stLogger2ItemMustBeInTheRange, StrResources.stLogger2ID, 1, 7);
                }

                // Exactly one logger is allowed per blaster, so the inner loop runs once and
                // loggercount is 1 in every message.
                if (blaster.Logger.AsEnumerable().Count() != 1)
                {
                    return blasterMessage + " " + StrResources.stLogger2ExactlyOneLoggerMustBeDefined;
                }

                var loggercount = 1;
                foreach (var logger in blaster.Logger)
                {
                    var loggerMessage = blasterMessage + " " + string.Format(StrResources.stLogger2ContainsInvalidLoggerDefinition, loggercount);


                    if (logger.ID.IsNull())
                    {
                        return loggerMessage + " " + string.Format(StrResources.stLogger2ItemIsEmpty, StrResources.stLogger2ID);
                    }

                    int loggerId;
                    if (!int.TryParse(logger.ID, out loggerId))
                    {
                        return loggerMessage + " " + string.Format(StrResources.stLogger2ItemIsNotAnInteger, StrResources.stLogger2ID);
                    }

                    // The logger ID must be an integer from 1 to 12. After that the log mode must
                    // be SP5, Alias may have at most 5 characters, and the Blast and LogParams
                    // elements must be absent.
                    if (loggerId < 1 || loggerId > 12)
                    {
                        return loggerMessage + " " + string.Format(StrResources.stLogger2ItemMustBeInTheRange, StrResources.stLogger2ID, 1, 12);
                    }

                    if (logger.LogMode != rootPatternBlasterLoggerLogMode.SP5)
                    {
                        return loggerMessage + " " + StrResources.stLogger2LogModeMustBeSP5;
                    }

                    if (logger.Alias?.Length > 5)
                    {
                        return loggerMessage + " " + string.Format(StrResources.stLogger2ItemExceedsCharacterLimit, StrResources.stLogger2Alias, 5);
                    }

                    if (logger.Blast.IsNotNull())
                    {
                        return loggerMessage + " " + StrResources.stLogger2UnexpectedBlastElementFound;
                    }

                    if (logger.LogParams.IsNotNull())
                    {
                        return loggerMessage + " " + StrResources.stLogger2UnexpectedLogParamsElementFound;
                    }

                    // Line1 and Line2 are each limited to 32 characters and to the characters
                    // IsValidISO accepts.
                    if (!logger.Line1.HasZeroToMaxLength(32))
                    {
                        return loggerMessage + " " + string.Format(StrResources.stLogger2ItemExceedsCharacterLimit, StrResources.stLogger2Line1, 32);
                    }

                    if (!BaseHole.IsValidISO(logger.Line1))
                    {
                        return loggerMessage + " " + string.Format(StrResources.stLogger2ItemContainsUnsupportedCharacters, StrResources.stLogger2Line1);
                    }

                    if (!logger.Line2.HasZeroToMaxLength(32))
                    {
                        return loggerMessage + " " + string.Format(StrResources.stLogger2ItemExceedsCharacterLimit, StrResources.stLogger2Line2, 32);
                    }

                    if (!BaseHole.IsValidISO(logger.Line2))
                    {
                        return loggerMessage + " " + string.Format(StrResources.stLogger2ItemContainsUnsupportedCharacters, StrResources.stLogger2Line2);
                    }

                    // holeCount restarts at 1 for each logger.
                    var holeCount = 1;
                    foreach (var hole in logger.Holes)
                    {
                        // Until its name has been checked, a hole is identified in messages by
                        // position. After the name checks it is identified by hole.Name.
                        var holeMessage = string.Format(StrResources.stLogger2InvalidHoleDefined, holeCount);
                        if (hole.Name.IsNull())
                        {
                            return holeMessage + " " + string.Format(StrResources.stLogger2ItemIsEmpty, StrResources.stLogger2Name);
                        }

                        if (hole.Name.Length > 16)
                        {
                            return holeMessage + " " + string.Format(StrResources.stLogger2ItemExceedsCharacterLimit, StrResources.stLogger2Name, 16);
                        }

                        if (!BaseHole.IsValidISO(hole.Name))
                        {
                            return holeMessage + " " + string.Format(StrResources.stLogger2ItemContainsUnsupportedCharacters, StrResources.stLogger2Name);
                        }

                        holeMessage = string.Format(StrResources.stLogger2InvalidHoleDefined, hole.Name);
                        if (hole.UUID.IsNullOrEmpty())
                        {
                            return holeMessage + " " + string.Format(StrResources.stLogger2ItemIsEmpty, StrResources.stLogger2UUID);
                        }

                        Guid guid;
                        // Any format Guid.TryParse accepts passes, for example with or without
                        // braces or hyphens.
                        if (!Guid.TryParse(hole.UUID, out guid))
                        {
                            return holeMessage + " " + string.Format(StrResources.stLogger2ItemIsNotAGUID, StrResources.stLogger2UUID);
                        }

                        // A hole may hold at most 19 detonators.
                        if (hole.Det.Length > 19)
                        {
                            return holeMessage + " " + string.Format(StrResources.stLogger2DetonatorLimitExceeded, 19);
                        }

                        var detcount = 1;
                        foreach (var det in hole.Det)
                        {
                            int intValue;

                            var detMessage = holeMessage + " " + string.Format(StrResources.stLogger2ContainsInvalidDetonatorDefinition, detcount);
                            if (det.RimId.IsNull())
                            {
                                return detMessage + " " + string.Format(StrResources.stLogger2ItemIsEmpty, StrResources.stLogger2RimId);
                            }

                            // The literal "unlogged" is allowed in place of an ID; otherwise RimId
                            // must be exactly 8 hex digits. int.TryParse with HexNumber accepts
                            // every 8-digit hex string, and values above 7FFFFFFF parse as
                            // negative numbers. In effect only the length and the digits are
                            // checked.
                            if (det.RimId != "unlogged")
                            {
                                if (det.RimId.Length != 8)
                                {
                                    return detMessage + " " + string.Format(StrResources.stLogger2ItemMustBeExactNumberOfCharacters, StrResources.stLogger2RimId, 8);
                                }


                                if (!int.TryParse(det.RimId, NumberStyles.HexNumber, null, out intValue))
                                {
                                    return detMessage + " " + string.Format(StrResources.stLogger2ItemIsNotAValidHexNumber, StrResources.stLogger2RimId);
                                }
                            }

                            // Status has no exemption and must always be 8 hex digits under the
                            // same parse rule as RimId.
                            if (det.Status.Length != 8)
                            {
                                return detMessage + " " + string.Format(StrResources.stLogger2ItemMustBeExactNumberOfCharacters, StrResources.stLogger2Status, 8);
                            }

                            if (!int.TryParse(det.Status, NumberStyles.HexNumber, null, out intValue))
                            {
                                return detMessage + " " + string.Format(StrResources.stLogger2ItemIsNotAValidHexNumber, StrResources.stLogger2Status);
                            }

                            // Empty or "unassigned" delays are not checked. In SubMsMode a delay
                            // is a decimal with at most one decimal place, from 0 to 6000, parsed
                            // with the current culture; with '.' as separator "12.5" passes and
                            // "12.25" fails. Otherwise it must be a whole number from 0 to 30000,
                            // so "12.5" fails the uint parse.
                            if (det.DelaySP5.IsNotNullOrEmpty() && det.DelaySP5 != "unassigned")
                            {
                                if (logger.SubMsMode)
                                {
                                    decimal delaySP5;
                                    if (!decimal.TryParse(det.DelaySP5, out delaySP5))
                                    {
                                        return detMessage + " " + string.Format(StrResources.stLogger2ItemIsNotADecimal, StrResources.stLogger2DelaySP5);
                                    }

                                    if (!det.DelaySP5.IsDecimalAndHasMaxDecimalPlacesOf(1))
                                    {
                                        return detMessage + " " + string.Format(StrResources.stLogger2ItemExceedsDecimalPlaceLimit, StrResources.stLogger2DelaySP5, 1);
                                    }

                                    if (delaySP5 < 0 || delaySP5 > 6000)
                                    {
                                        // Range errors use holeMessage, not detMessage, so they
                                        // name the hole but not the detonator's position in it.
                                        return holeMessage + " " + string.Format(StrResources.stLogger2ContainsInvalidDetonatorDelay, 0.0, 6000.0);
                                    }
                                }
                                else
                                {
                                    uint delaySP5;
                                    if (!uint.TryParse(det.DelaySP5, out delaySP5))
                                    {
                                        return detMessage + " " + string.Format(StrResources.stLogger2ItemIsNotAnUnsignedInteger, StrResources.stLogger2DelaySP5);
                                    }

                                    if (delaySP5 < 0 || delaySP5 > 30000)
                                    {
                                        return holeMessage + " " + string.Format(StrResources.stLogger2ContainsInvalidDetonatorDelay, 0, 30000);
                                    }
                                }
                            }

                            // Delay is checked under the same rules as DelaySP5, with its own
                            // field name in the messages.
                            if (det.Delay.IsNotNullOrEmpty() && det.Delay != "unassigned")
                            {
                                if (logger.SubMsMode)
                                {
                                    decimal delay;
                                    if (!decimal.TryParse(det.Delay, out delay))
                                    {
                                        return detMessage + " " + string.Format(StrResources.stLogger2ItemIsNotADecimal, StrResources.stLogger2Delay);
                                    }

                                    if (!det.Delay.IsDecimalAndHasMaxDecimalPlacesOf(1))
                                    {
                                        return detMessage + " " + string.Format(StrResources.stLogger2ItemExceedsDecimalPlaceLimit, StrResources.stLogger2Delay, 1);
                                    }

                                    if (delay < 0 || delay > 6000)
                                    {
                                        return holeMessage + " " + string.Format(StrResources.stLogger2ContainsInvalidDetonatorDelay, 0.0, 6000.0);
                                    }
                                }
                                else
                                {
                                    uint delaySP5;
                                    if (!uint.TryParse(det.Delay, out delaySP5))
                                    {
                                        return detMessage + " " + string.Format(StrResources.stLogger2ItemIsNotAnUnsignedInteger, StrResources.stLogger2Delay);
                                    }

                                    if (delaySP5 < 0 || delaySP5 > 30000)
                                    {
                                        return holeMessage + " " + string.Format(StrResources.stLogger2ContainsInvalidDetonatorDelay, 0, 30000);
                                    }
                                }
                            }


                            // Position is optional. When present, latitude must be within ±90 and
                            // longitude within ±180, each with at most 7 fraction digits.
                            if (det.Position.IsNotNull())
                            {
                                if (det.Position.Lat < -90 || det.Position.Lat > 90)
                                {
                                    return detMessage + " " + string.Format(StrResources.stLogger2ItemMustBeInTheRange, StrResources.stLogger2Lat, -90, 90);
                                }

                                if (!det.Position.Lat.HasZeroToMaxFractionDigits(7))
                                {
                                    return detMessage + " " + string.Format(StrResources.stLogger2ItemExceedsDecimalPlaceLimit, StrResources.stLogger2Lat, 7);
                                }

                                if (det.Position.Long < -180 || det.Position.Long > 180)
                                {
                                    return detMessage + " " + string.Format(StrResources.stLogger2ItemMustBeInTheRange, StrResources.stLogger2Long, -180, 180);
                                }

                                if (!det.Position.Long.HasZeroToMaxFractionDigits(7))
                                {
                                    return detMessage + " " + string.Format(StrResources.stLogger2ItemExceedsDecimalPlaceLimit, StrResources.stLogger2Long, 7);
                                }
                            }

                            detcount++;
                        }

                        holeCount++;
                    }

                    // A detonator counts as good when it has no Flags or its Missing flag is
                    // NotMissing. A logger may hold at most 500 good detonators and 700 in total.
                    // For example, 450 good plus 260 missing passes the good limit but fails the
                    // total, since 710 > 700.
                    var goodDetonatorCount = logger.Holes.Sum(d => d.Det.Count(x => x.Flags == null || x.Flags.Missing == rootPatternBlasterLoggerHoleDetFlagsMissing.NotMissing));
                    if (goodDetonatorCount > 500)
                    {
                        return loggerMessage + " " + string.Format(StrResources.stLogger2LoggerExceedsGoodDetonatorLimit, 500);
                    }

                    var detonatorCount = logger.Holes.Sum(d => d.Det.Count());
                    if (detonatorCount > 700)
                    {
                        return loggerMessage + " " + string.Format(StrResources.stLogger2LoggerExceedsTotalDetonatorLimit, 700);
                    }

                    loggercount++;
                }

                blasterCount++;
            }

            // The fingerprint must be present and be 8 hex digits. Unlike in ReadXmlData, its
            // value is not compared with the data here.
            if (loggerIIData.Fingerprint.IsNull())
            {
                return string.Format(StrResources.stLogger2ItemIsEmpty, StrResources.stLoggerFingerprint);
            }

            if (loggerIIData.Fingerprint.Value.Length != 8)
            {
                return string.Format(StrResources.stLogger2ItemMustBeExactNumberOfCharacters, StrResources.stLoggerFingerprint, 8);
            }

            if (!int.TryParse(loggerIIData.Fingerprint.Value, NumberStyles.HexNumber, null, out signature))
            {
                return string.Format(StrResources.stLogger2ItemIsNotAValidHexNumber, StrResources.stLoggerFingerprint);
            }

            return string.Empty;
        }

        void TransferLoggerIIData(root loggerIIData)
        {
            string tempFileName = _MC3Filename + ".gz";
            string finalFileName = $"{Path.GetDirectoryName(_MC3Filename)}\\{Path.GetFileNameWithoutExtension(_MC3Filename)}.lgf";

            File.WriteAllBytes(tempFileName, Utilities.GZipArray(Encoding.UTF8.GetBytes(loggerIIData.Serialise(Encoding.UTF8, false))));

            if (File.Exists(finalFileName))
            {
                File.Delete(finalFileName);
            }

            File.Move(tempFileName, finalFileName);
        }

        /// <summary>
        /// Encodes _leadin with GetDownLoadByteStream and either writes the result to the file
        /// (format 2) or sends it to the logger (format 3 when ikon522, otherwise 1). The serial
        /// path is a handshake: a start command answered by one expected byte, then the data, a
        /// fixed CONF_DELAY pause, and LOGGER_CONFIRM, whose one-byte reply must be CONF_OK.
        /// </summary>
        public void SendData(bool ikon522)
        {
            AppUtils.LogSession($"Attempt to send data to logger on com {PortName()} for logger {_leadin.ID} file {(_MC3Filename ?? "<null>")} ikon2 mode {ikon522}");

            byte response;
            if (_MC3Filename == null)
            {
                // The ikon522 logger is started with 'd' and must answer 'A'; the other logger is
                // started with 'R' and must answer 'S'. Any other reply aborts before any data is
                // sent.
                if (ikon522)
                {
                    if (!SendCommand(LOGGER_RECEIVE2, 1))
                    {
                        AppUtils.LogDebug("COM Time out sending command ABORTING" + _RecvBuffer);
                        throw new Exception(StrResources.stLoggerTimeOut);
                    }

                    response = _RecvBuffer.ReadByte();
                    AppUtils.LogDebug($"COM Response {response:x}");
                    if (response != LOGGER_SEND2)
                    {
                        AppUtils.LogDebug("COM Invalid send command response ABORTING" + _RecvBuffer);
                        throw new Exception(StrResources.stInvalidResponse);
                    }
                }
                else
                {
                    if (!SendCommand(LOGGER_RECEIVE, 1))
                    {
                        AppUtils.LogDebug("COM Time out sending command ABORTING" + _RecvBuffer);
                        throw new Exception(StrResources.stLoggerTimeOut);
                    }

                    response = _RecvBuffer.ReadByte();
                    AppUtils.LogDebug($"COM Response {response:x}");
                    if (response != LOGGER_SEND)
                    {
                        AppUtils.LogDebug("COM Invalid send command response ABORTING" + _RecvBuffer);
                        throw new Exception(StrResources.stInvalidResponse);
                    }
                }
            }


            // File mode takes precedence: with a filename the format is 2 even when ikon522 is
            // true.
            var format = 1;
            if (_MC3Filename != null)
            {
                format = 2;
            }
            else if (ikon522)
            {
                format = 3;
            }

            byte[] data = _leadin.GetDownLoadByteStream(format);

            if (_MC3Filename != null)
            {
                // FileMode.Create truncates an existing file, so the file holds exactly the
                // encoded bytes. File mode has no handshake and no confirmation.
                using (FileStream MyFileStream = new System.IO.FileStream(_MC3Filename, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite, System.IO.FileShare.None))
                {
                    MyFileStream.Write(data, 0, data.Length);
                    MyFileStream.Flush();
                    MyFileStream.Close();
                }

                AppUtils.LogSession($"Data written to file " + _MC3Filename);
            }
            else
            {
                AppUtils.LogDebug($"COM Sending data {data.Length} bytes and waiting for {CONF_DELAY}");
                // Bytes go out one at a time and each is logged. A fixed 5 s pause follows,
                // whatever the data length, before the confirmation request.
                SendBytes(data);
                Wait(CONF_DELAY);

                if (!SendCommand(LOGGER_CONFIRM, 1))
                {
                    AppUtils.LogDebug("COM Time out sending command ABORTING" + _RecvBuffer);
                    throw new Exception(StrResources.stConfirmLoggerTimeOut);
                }

                AppUtils.LogDebug("COM Response " + _RecvBuffer);
                response = _RecvBuffer.ReadByte();
                AppUtils.LogDebug($"COM Response {response:x}");
                // '0' means success. '1' to '5' map to the timeout, bad header, bad CRC, size and
                // range messages, and any other byte maps to stBadResponse.
                if (response != CONF_OK)
                {
                    if (response == CONF_BADCRC)
                    {
                        throw new Exception(StrResources.stBadCRC);
                    }

                    if (response == CONF_BADHEADER)
                    {
                        throw new Exception(StrResources.stBadHeader);
                    }

                    if (response == CONF_TIMEOUT)
                    {
                        throw new Exception(StrResources.stLoggerTimeOut);
                    }

                    if (response == CONF_SIZEERR)
                    {
                        throw new Exception(StrResources.stBadSize);
                    }

                    if (response == CONF_RANGEERR)
                    {
                        throw new Exception(StrResources.stBadrange);
                    }

                    throw new Exception(StrResources.stBadResponse);
                }


                Application.DoEvents();
            }
        }

        /// <summary>
        /// Collects whatever text the blaster prints, without sending it anything first. It asks
        /// for 50000 bytes, so in practice it keeps reading until no byte arrives for
        /// BLASTERPRINT_TIMEOUT (10 s, restarted on each byte). It ignores the timeout result and
        /// returns everything received, or an empty string after 10 s of silence.
        /// </summary>
        public string ReadBlasterPrint()
        {
            AppUtils.LogSession($"Attempt to read printout from blaster on com {PortName()}");

            ClearBuffer();

            WaitForBytes(50000, BLASTERPRINT_TIMEOUT);

            if (_RecvBuffer.Length > 0)
            {
                return _RecvBuffer.ReadString(_RecvBuffer.Length);
            }
            else
            {
                return "";
            }
        }

        // SERIAL STUFF

        delegate void ReceiveDataDelegate(byte[] data);

        /// <summary>
        /// Writes one byte. SerialPort.Write throws TimeoutException if the write cannot complete
        /// within PORT_TIMEOUT.
        /// </summary>
        void SendByte(byte b)
        {
            byte[] bytes = new byte[1];
            bytes[0] = b;
            _serialPort.Write(bytes, 0, 1);
            AppUtils.LogDebug($"COM port sent {b:x}");
        }

        /// <summary>
        /// Sends the array through SendByte one byte at a time, so every byte of a download appears
        /// in the debug log.
        /// </summary>
        void SendBytes(byte[] bytes)
        {
            foreach (byte b in bytes)
            {
                SendByte(b);
            }
        }

        /// <summary>
        /// Starts every serial exchange. After ESC and the command byte, both the port's input
        /// buffer and _RecvBuffer are emptied so the wait counts only reply bytes. It returns
        /// whether at least requiredBytes arrived before a 2 s gap with no new bytes.
        /// </summary>
        public bool SendCommand(byte commandByte, int requiredBytes)
        {
            AppUtils.LogDebug($"COM Send command {commandByte:x} waiting on {requiredBytes} bytes");
            SendByte(LOGGER_ESC);
            SendByte(commandByte);
            _serialPort.DiscardInBuffer();
            _RecvBuffer.Clear();
            return WaitForBytes(requiredBytes, STANDARD_TIMEOUT);
        }

        /// <summary>
        /// Runs on a serial port worker thread. It reads every byte currently available and posts
        /// them to the main form's thread with BeginInvoke, so _RecvBuffer is only changed on the
        /// UI thread. Other event types, such as end of file, are ignored.
        /// </summary>
        void port_DataReceived(object s, SerialDataReceivedEventArgs e)
        {
            if (e.EventType == SerialData.Chars)
            {
                byte[] data = new byte[_serialPort.BytesToRead];
                _serialPort.Read(data, 0, data.Length);
                AppUtils.MainForm.BeginInvoke(new ReceiveDataDelegate(ReceiveData), data);
            }
        }

        /// <summary>
        /// Runs on the UI thread when the posted call is processed, which happens inside the
        /// DoEvents calls of WaitForBytes and Wait.
        /// </summary>
        void ReceiveData(byte[] data)
        {
            _RecvBuffer.AppendBytes(data);
        }

        void ClearBuffer()
        {
            AppUtils.LogDebug("COM Clear recv buffer ");
            _RecvBuffer.Clear();
        }

        /// <summary>
        /// Pumps messages until _RecvBuffer holds at least n bytes in total, not n new bytes. The
        /// timeout limits inactivity: whenever the buffer length changes, the deadline moves
        /// timeoutDelay ms ahead. For n = 356 and 2000 ms, bytes arriving every 500 ms keep it
        /// waiting however long the transfer takes, while a 2 s silence ends it. With timeoutDelay
        /// 0 the deadline is DateTime.MaxValue and it waits until n bytes arrive.
        /// </summary>
        bool WaitForBytes(int n, int timeoutDelay)
        {
            AppUtils.LogDebug($"COM Enter wait loop for {n} bytes with timeout {timeoutDelay}");

            DateTime timeout = DateTime.MaxValue;
            if (timeoutDelay != 0)
            {
                timeout = DateTime.Now.AddMilliseconds(timeoutDelay);
            }
            // Because the counter starts at 0, a buffer that already holds bytes moves the
            // deadline on the first pass.
            int updateCount = 0;

            int startCount = _RecvBuffer.Length;
            while (_RecvBuffer.Length < n && DateTime.Now < timeout)
            {
                // The loop spins without sleeping and calls DoEvents so that posted ReceiveData
                // calls can run. When this runs on the UI thread the buffer grows only through
                // those calls.
                if ((timeoutDelay != 0) && (updateCount != _RecvBuffer.Length))
                {
                    // re-init timout for another xx msecons since byte has arrived, just wait for remainder of this packet
                    timeout = DateTime.Now.AddMilliseconds(timeoutDelay);
                    updateCount = _RecvBuffer.Length;
                }

                Application.DoEvents();
            }
            AppUtils.LogDebug($"COM Exit wait loop {_RecvBuffer.Length - startCount} bytes read");

            // The result depends on the clock, not the byte count. If the loop ended because
            // enough bytes arrived, true is returned unless the deadline has also passed by the
            // time of this check.
            if (DateTime.Now >= timeout)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// A fixed pause that sleeps 10 ms between DoEvents calls, so the UI and received-data
        /// posts keep being processed. Any bytes arriving meanwhile are appended to _RecvBuffer.
        /// </summary>
        void Wait(int timeDelay)
        {
            AppUtils.LogDebug($"COM Enter wait loop with delay {timeDelay}");
            DateTime timeout = DateTime.Now.AddMilliseconds(timeDelay);

            while (DateTime.Now < timeout)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }

            AppUtils.LogDebug($"COM Exit wait loop");
        }

        /// <summary>
        /// Only serial mode owns a port: it unsubscribes the data handler and closes the port. In
        /// file mode nothing is released.
        /// </summary>
        public void Dispose()
        {
            if (_MC3Filename == null)
            {
                _serialPort.DataReceived -= port_DataReceived;
                if (_serialPort != null)
                {
                    _serialPort.Close();
                }
            }
        }
    }
}
