/*
 * Quarryman MK3 and MK1 device settings with a .DAT or .CDU save filter. The switch variant also
 * rewrites the received text when MDLComm ends the download: each 7-character block starting with
 * 'R' is moved after the 12 characters that follow it.
 */
using System;
using System.IO.Ports;
using QuateLio.Properties;

namespace QuateLio
{
    class MDLMK3Type : BaseCommDevice
    {
        public MDLMK3Type(IMainForm mainForm)
            : base(mainForm)
        {
            _Name = "Quarryman MK3 with Husky";
            _DevType = "MDLMK3";
        }

        public override void SetupCommunication(out string filter, out string fileName, out string defaultExt)
        {
            filter = Utilities.BuildFilter(StrResources.stReaderDataFile, "*.DAT"
                                                , StrResources.stReaderQuarrymanFile, "*.CDU");
            fileName = "*.DAT";
            defaultExt = "DAT";
        }
    }

    class MDLMK3SwitchType : MDLMK3Type
    {
        public MDLMK3SwitchType(IMainForm mainForm)
            : base(mainForm)
        {
            _Name = "Quarryman MK3";
            _DevType = "MDLMK3RC";
        }

        public override void PostProcess(ref string incomingData)
        {
            char[] pTmpStr = new char[7];
            String sTmpStr = "";

            for (int i = 0; i < incomingData.Length; i++)
            {
                // Needs at least 19 characters from the 'R' onward; a record cut short near the
                // end of the data is copied as it came.
                if (incomingData[i] == 'R' && i + 19 <= incomingData.Length)
                {
                    // Copies the 7 characters from the 'R' onward, which leaves i on the first of
                    // the next 12 characters.
                    int j = 0;
                    while (j < 7)
                    {
                        pTmpStr[j] = incomingData[i];
                        j++;
                        i++;
                    }
                    int X = 0;
                    while (X < 12)
                    {
                        sTmpStr += incomingData[i].ToString();
                        X++;
                        i++;
                    }
                    // Appends the saved 7 characters after the 12, so "R123456ABCDEFGHIJKL"
                    // becomes "ABCDEFGHIJKLR123456".
                    for (int k = 0; k < 7; k++)
                    {
                        sTmpStr += pTmpStr[k].ToString();
                    }

                    // Steps back one so the loop's increment does not skip the character after the
                    // record. Characters inside a moved record are never checked for a new 'R'.
                    i--;
                }
                else
                {
                    sTmpStr += incomingData[i].ToString();
                }
            }
            incomingData = sTmpStr;
        }
    }

    /// <summary>
    /// MK1 reuses the MK3 filter and runs at 1200 baud.
    /// </summary>
    class MDLMk1Type : MDLMK3Type
    {
        public MDLMk1Type(IMainForm mainForm)
            : base(mainForm)
        {
            _Name = "Quarryman MK1";
            _DevType = "MDLMK1";
            _Baud = 1200;
        }
    }
}
