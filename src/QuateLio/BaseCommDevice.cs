/*
 * Holds the serial settings and text rules for a device that sends transactions: which characters
 * are kept, which character ends a transaction, the file dialog defaults, and how received data is
 * written to disk. Subclasses change the protected fields or override the virtual methods.
 * SaveFile splits the data on EndChar. When a second extension is set and at least two
 * transactions exist, it writes the first and second transactions to separate files.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Windows.Forms;

using CommDlgOpen = System.Windows.Forms.OpenFileDialog;
using CommDlgSave = System.Windows.Forms.SaveFileDialog;
using QuateLio.Forms;
using QuateLio.Properties;

namespace QuateLio
{
	public class BaseCommDevice
    {
        
        protected string _DevType = "Unknown";
        protected string _Name = "Default";
        protected int _Baud = 9600;
        protected int _ByteSize = 8;
        protected Parity _Parity = Parity.None;
        protected StopBits _StopByte = StopBits.One;
        protected int _FirstPassCount = 0;
        /// <summary>
        /// When this is non-empty, SaveFile writes the second transaction to a file with this
        /// extension instead of keeping all data in one file.
        /// </summary>
        protected string _SecondExtension = "";
        /// <summary>
        /// Ends one transaction, and is used both by EndOfTran and as the split character in
        /// SaveFile.
        /// </summary>
        protected char EndChar = ':';

        protected IMainForm _MainForm;
        public BaseCommDevice(IMainForm mainForm)
        {
            _MainForm = mainForm;
        }

        public override string ToString()
        {
            return _Name;
        }
        #region Properties
        public int BaudRate
        {
            get
            {
                return _Baud;
            }
        }

        public Parity Parity
        {
            get
            {
                return _Parity;
            }
        }

        public int ByteSize
        {
            get
            {
                return _ByteSize;
            }
        }

        public StopBits StopBits
        {
            get
            {
                return _StopByte;
            }
        }
        #endregion

        /// <summary>
        /// Supplies the file dialog filter, the wildcard name and the extension, defaulting to .DAT
        /// with .TXT as the alternative.
        /// </summary>
        public virtual void SetupCommunication(out string filter,
                            out string fileName,
                            out string defaultExt)
        {
            filter = Utilities.BuildFilter(StrResources.stReaderDataFile, "*.DAT", StrResources.stReaderTextFile, "*.TXT");
            fileName = "*.DAT";
            defaultExt = "DAT";
        }

        public virtual int DataProgress(int progress)
        {
            return progress;
        }

        public virtual bool Filter(char TestChar)
        {
            // Keeps only printable ASCII from space (32) through tilde (126), so tab, CR and LF
            // are dropped.
            return (TestChar >= 32) && (TestChar <= 126);
        }

        public virtual bool EndOfTran(char TestChar)
        {
            return (TestChar == EndChar);
        }

        public virtual void SaveFile(string fileName, string data)
        {
            // RemoveEmptyEntries drops the empty piece after a trailing EndChar, so "A:B:" gives
            // two entries, A and B.
            string[] tranArray = data.Split(new[] { this.EndChar }, StringSplitOptions.RemoveEmptyEntries);

            // With no second extension, or fewer than two transactions, the data is written
            // unchanged. Otherwise only the first two entries are written, each with EndChar put
            // back, and any later entries are not saved.
            if ((_SecondExtension == "") || (tranArray.Length < 2))
                _SaveFile(fileName, data);
            else
            {
                _SaveFile(fileName, tranArray[0] + EndChar);
                // Example: with _SecondExtension "TXT", "C:\x\READ.DAT" becomes "C:\x\READ.TXT".
                _SaveFile(System.IO.Path.ChangeExtension(fileName, _SecondExtension), tranArray[1] + EndChar);
            }
        }

        public virtual void PostProcess(ref string incomingData)
        {
        }

        #region Private Functions
        private string SetNewFilenameExt(string AFile, string AExt)
        {
            return System.IO.Path.ChangeExtension(AFile, AExt);
        }

        protected void _SaveFile(string fileName, string data)
        {
            // StreamWriter(path) creates the file or overwrites an existing one, writing UTF-8.
            using (StreamWriter MyStream = new StreamWriter(fileName))
            {
                MyStream.Write(data);
                MyStream.Close();
            }
        }
        #endregion
    }
}
