/*
 * Detects the end of a Power Profiler download. Any '/' arriving after at least three '*' starts a
 * control string made of the characters that follow. That string is compared against four markers
 * after each character is added. Only "} data" ends the download; the other markers, or a full
 * buffer, only stop the collecting.
 */
using System;
using System.IO.Ports;
using QuateLio.Properties;

namespace QuateLio
{
    class PowerProfiler : BaseCommDevice
    {
        public PowerProfiler(IMainForm mainForm)
            : base(mainForm)
        {
            pControlString = ControlString.ToString();
            _Name = "Power Profiler";
            _DevType = "PowerProfiler";
        }

        public override bool EndOfTran(char TestChar)
        {
            Boolean isEnd = false;
            EndOfControlString = false;

            // Check for a possible End of Control String.

            if (ControlChar)
            {
                ControlString[ControlStringLen] = TestChar;
                ControlString[ControlStringLen + 1] = '\0';
                ControlStringLen += 1;
                pControlString = new String(ControlString, 0, ControlStringLen).ToLower();

                if (S1.Equals(pControlString))
                {
                    EndOfControlString = true;
                }
                else if (S2.Equals(pControlString))
                {
                    EndOfControlString = true;
                }
                else if (S3.Equals(pControlString))
                {
                    EndOfControlString = true;
                }
                else if (S4.Equals(pControlString))
                {
                    isEnd = true;
                    EndOfControlString = true;
                }
                else if (ControlStringLen + 1 >= ControlString.Length)
                {
                    // Once 30 characters are stored, collection stops without a match.
                    EndOfControlString = true;
                }
            }

            if (EndOfControlString)
            {
                ControlStringLen = 0;
                ControlChar = false;
            }

            if (TestChar == '*') StarNumber++;

            // Stars add up across the stream and are cleared only here. The '/' itself is not
            // collected, because ControlChar is set after the collection step.
            if ((TestChar == '/') && (StarNumber >= 3))
            {
                StarNumber = 0;
                ControlChar = true;
            }

            return isEnd;
        }

        private const String S1 = "set up";
        private const String S2 = "string survey data";
        private const String S3 = "ref data";
        private const String S4 = "} data";
        int StarNumber = 0;
        private string pControlString;
        private Boolean ControlChar = false;
        private int ControlStringLen = 0;
        private char[] ControlString = new char[31];
        private Boolean EndOfControlString = true;
    }
}
