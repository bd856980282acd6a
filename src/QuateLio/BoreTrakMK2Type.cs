/*
 * Boretrak device variants for the serial download. Each class sets a display name and a device
 * type code, and some also set a baud rate or a second file extension. SetupCommunication fills in
 * the save filter, the default file name and the extension. MDLComm passes every received
 * character to EndOfTran and stops at the first true. After each chunk that does not end the
 * transfer, MDLComm passes the total received length through DataProgress and reports the result.
 * The types that override both of these count ':' characters.
 */
using QuateLio.Properties;

namespace QuateLio
{
    /// <summary>
    /// Common base for the Boretrak variants. It only passes the main form to BaseCommDevice, so
    /// all device-specific settings and overrides sit in the subclasses.
    /// </summary>
    class BoreTrakMk2Type : BaseCommDevice
    {
        public BoreTrakMk2Type(IMainForm mainForm)
            : base(mainForm)
        { }
    }

    /// <summary>
    /// MK2 2m cableless variant. No baud rate is set here, so whatever BaseCommDevice sets applies.
    /// </summary>
    class BoretrakMK22mClType : BoreTrakMk2Type
    {
        /// <summary>
        /// Number of ':' characters seen in the current transfer. It is 1 between the first and
        /// second colon and goes back to 0 when the second colon ends the transfer.
        /// </summary>
        private int ColonCount = 0;

        public BoretrakMK22mClType(IMainForm mainForm)
            : base(mainForm)
        {
            _Name = "Boretrak MK2 (2m Cableless)";
            _DevType = "BtMK22mCl";
            _SecondExtension = "CDL";
        }

        public override void SetupCommunication(out string filter
                                            , out string fileName
                                            , out string defaultExt)
        {
            // Clears the downloader's buffers and then writes the '9VA' string. This is the only
            // variant in this file that writes to the port during setup.
            _MainForm.Downloader.FlushComm();
            _MainForm.Downloader.WriteComm("9VA");
            filter = Utilities.BuildFilter(StrResources.stReaderProbeFile, "*.CDP");
            fileName = "*.CDP";
            defaultExt = "CDP";
        }

        /// <summary>
        /// Called once for each received character. The first ':' only raises the counter. The
        /// second ':' resets the counter, sets the main form status and returns true, so "ab:cd:"
        /// ends the transfer on its last character.
        /// </summary>
        public override bool EndOfTran(char TestChar)
        {
            if (TestChar == ':')
            {
                ColonCount++;
                if (ColonCount > 1)
                {
                    ColonCount = 0;
                    _MainForm.Status = StrResources.stReaderCDUReceived;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Turns the total received length into the value MDLComm reports as progress. Before any
        /// colon, the length passes through unchanged. With one colon seen and _FirstPassCount at
        /// 0, the length is stored and -1 is returned. Later calls return the growth since then: if
        /// 500 was stored and the length is now 650, the result is 150.
        /// </summary>
        public override int DataProgress(int progress)
        {
            if (ColonCount==1)
            {
                if (_FirstPassCount==0)
                {
                    _FirstPassCount = progress;
                    return -1;
                }
                else if (_FirstPassCount>0)
                {
                    return progress - _FirstPassCount;
                }
            }
            return progress;
        }
    }

    /// <summary>
    /// 1m cabled variant at 9600 baud with an .RHD save filter. It does not override the end or
    /// progress logic, so BaseCommDevice handles both.
    /// </summary>
    class Boretrak1mCdCSSType : BoreTrakMk2Type
    {
        public Boretrak1mCdCSSType(IMainForm mainForm)
            : base(mainForm)
        {
            _Name = "Boretrak (1m Cabled, CSS format)";
            _DevType = "Bt1mCdCSS";
            _Baud = 9600;
        }

        public override void SetupCommunication(out string filter
                                            , out string fileName
                                            , out string defaultExt)
        {
            filter = Utilities.BuildFilter(StrResources.stReaderBoreTrakFile, "*.RHD");
            fileName = "*.RHD";
            defaultExt = "RHD";
        }
    }

    /// <summary>
    /// Same settings as the CSS variant, apart from its name and device type code.
    /// </summary>
    class Boretrak1mCdMDLType : BoreTrakMk2Type
    {
        public Boretrak1mCdMDLType(IMainForm mainForm)
            : base(mainForm)
        {
            _Name = "Boretrak (1m Cabled, MDL format)";
            _DevType = "Bt1mCdMDL";
            _Baud = 9600;
        }

        public override void SetupCommunication(out string filter
                                            , out string fileName
                                            , out string defaultExt)
        {
            filter = Utilities.BuildFilter(StrResources.stReaderBoreTrakFile, "*.RHD");
            fileName = "*.RHD";
            defaultExt = "RHD";
        }
    }

    /// <summary>
    /// 2m cabled variant at 1200 baud saving .CDC files. It does not count colons, so ending the
    /// transfer is left to BaseCommDevice.
    /// </summary>
    class Boretrak2mCdType : BoreTrakMk2Type
    {
        public Boretrak2mCdType(IMainForm mainForm)
            : base(mainForm)
        {
            _Name = "Boretrak (2m Cabled)";
            _DevType = "Bt2mCd";
            _Baud = 1200;
        }

        public override void SetupCommunication(out string filter
                                            , out string fileName
                                            , out string defaultExt)
        {
            filter = Utilities.BuildFilter(StrResources.stReaderBoreTrakFile, "*.CDC");
            fileName = "*.CDC";
            defaultExt = "CDC";
        }
    }

    /// <summary>
    /// 2m cableless variant at 1200 baud. It uses the same colon counting and progress offset as
    /// the MK2 2m cableless type but sends no command in SetupCommunication.
    /// </summary>
    class Boretrak2mClType : BoreTrakMk2Type
    {
        private int ColonCount = 0;

        public Boretrak2mClType(IMainForm mainForm)
            : base(mainForm)
        {
            _Name = "Boretrak (2m Cableless)";
            _DevType = "Bt2mCl";
            _Baud = 1200;
            _SecondExtension = "CDL";
        }

        public override void SetupCommunication(out string filter
                                            , out string fileName
                                            , out string defaultExt)
        {
            filter = Utilities.BuildFilter(StrResources.stReaderProbeFile, "*.CDP");
            fileName = "*.CDP";
            defaultExt = "CDP";
        }

        public override bool EndOfTran(char TestChar)
        {
            if (TestChar == ':')
            {
                ColonCount++;
                if (ColonCount>1)
                {
                    ColonCount = 0;
                    _MainForm.Status = StrResources.stReaderCDUReceived;
                    return true;
                }
            }
            return false;
        }

        public override int DataProgress(int progress)
        {
            if (ColonCount == 1)
            {
                if (_FirstPassCount == 0)
                {
                    _FirstPassCount = progress;
                    return -1;
                }
                else if (_FirstPassCount > 0)
                {
                    return progress - _FirstPassCount;
                }
            }
            return progress;
        }
    }

    /// <summary>
    /// MK2 1m cabled variant using the colon-based end and progress logic, with CDC as its second
    /// extension.
    /// </summary>
    class BoretrakMK21mCdType : BoreTrakMk2Type
    {
        private int ColonCount = 0;

        public BoretrakMK21mCdType(IMainForm mainForm)
            : base(mainForm)
        {
            _Name = "Boretrak MK2 (1m Cabled)";
            _DevType = "BtMK21mCd";
            _SecondExtension = "CDC";
        }

        public override void SetupCommunication(out string filter
                                            , out string fileName
                                            , out string defaultExt)
        {
            filter = Utilities.BuildFilter(StrResources.stReaderProbeFile, "*.CDP");
            fileName = "*.CDP";
            defaultExt = "CDP";
        }

        public override bool EndOfTran(char TestChar)
        {
            if (TestChar == ':')
            {
                ColonCount++;
                if (ColonCount > 1)
                {
                    ColonCount = 0;
                    _MainForm.Status = StrResources.stReaderCDUReceived;
                    return true;
                }
            }
            return false;
        }

        public override int DataProgress(int progress)
        {
            if (ColonCount == 1)
            {
                if (_FirstPassCount == 0)
                {
                    _FirstPassCount = progress;
                    return -1;
                }
                else if (_FirstPassCount > 0)
                {
                    return progress - _FirstPassCount;
                }
            }
            return progress;
        }
    }

    /// <summary>
    /// MK2 1m cableless variant. It behaves the same as the MK2 1m cabled type except for its name,
    /// type code and CDL second extension.
    /// </summary>
    class BoretrakMK21mClType : BoreTrakMk2Type
    {
        private int ColonCount = 0;

        public BoretrakMK21mClType(IMainForm mainForm)
            : base(mainForm)
        {
            _Name = "Boretrak MK2 (1m Cableless)";
            _DevType = "BtMK21mCl";
            _SecondExtension = "CDL";
        }

        public override void SetupCommunication(out string filter
                                            , out string fileName
                                            , out string defaultExt)
        {
            filter = Utilities.BuildFilter(StrResources.stReaderProbeFile, "*.CDP");
            fileName = "*.CDP";
            defaultExt = "CDP";
        }

        public override bool EndOfTran(char TestChar)
        {
            if (TestChar == ':')
            {
                ColonCount++;
                if (ColonCount > 1)
                {
                    ColonCount = 0;
                    _MainForm.Status = StrResources.stReaderCDUReceived;
                    return true;
                }
            }
            return false;
        }

        public override int DataProgress(int progress)
        {
            if (ColonCount == 1)
            {
                if (_FirstPassCount == 0)
                {
                    _FirstPassCount = progress;
                    return -1;
                }
                else if (_FirstPassCount > 0)
                {
                    return progress - _FirstPassCount;
                }
            }
            return progress;
        }
    }
}
