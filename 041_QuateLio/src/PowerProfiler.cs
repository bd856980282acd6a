/*
 * Detects the end of a Power Profiler transfer by examining each received character. After at
 * least three '*' characters, a '/' opens a control string, and the characters that follow are
 * collected and compared, lower-cased, against four keywords. Matching any keyword, or filling the
 * buffer, closes the control string, but only "} data" also ends the transfer.
 */
using System;
using System.Windows.Forms;

namespace QuateLio
{
	/// <summary>
	/// Summary description for PowerProfiler.
	/// </summary>
	internal class PowerProfiler : BaseCommDevice
	{
		private const string S1 = "set up";
		private const string S2 = "string survey data";
		private const string S3 = "ref data";
		private const string S4 = "} data";

		private int StarNumber;
		private string pControlString;
		private bool ControlChar;
		private int ControlStringLen;
		private char[] ControlString = new char[31];
		private bool EndOfControlString = true;

		public PowerProfiler(IMainForm mainForm) : base(mainForm)
		{
			pControlString = ControlString.ToString();
			_Name = "Power Profiler";
			_DevType = "PowerProfiler";
		}

		public override bool EndOfTran(Char TestChar)
		{
			bool EndOfTran = false;

			EndOfControlString = false;
			if (ControlChar)
			{
				// A terminating '\0' is written after the last stored character. The string
				// compared below is built only from the first ControlStringLen characters.
				ControlString[ControlStringLen] = TestChar;
				ControlString[ControlStringLen + 1] = '\0';
				ControlStringLen++;
				pControlString = new string(ControlString, 0, ControlStringLen).ToLower();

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
					EndOfTran = true;
					EndOfControlString = true;
				}
				else if (ControlStringLen >= ControlString.Length - 1)
				{
					EndOfControlString = true;
				}
			}
			if (EndOfControlString)
			{
				ControlStringLen = 0;
				ControlChar = false;
			}
			if (TestChar == '*')
			{
				StarNumber++;
			}
			if (TestChar == '/' && StarNumber >= 3)
			{
				StarNumber = 0;
				ControlChar = true;
			}

			return EndOfTran;
		}
	}
}
