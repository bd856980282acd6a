using System;
using System.IO;
using System.Xml;
using Galmevo.EVLibrary;
using QuateLio;

namespace Galmevo.SPCommon
{
	public class SPEasyRanger : SPLaserReader
	{
		private char[] _SightType = new char[3]; // this is the sight type which is 3 chars in length (A0E)

		public SPEasyRanger()
			: base() { }

		public SPEasyRanger(SPBlast blast)
			: base(blast) { }

		public SPEasyRanger(SPBlast blast, string instrumentName)
			: base(blast, instrumentName) { }
		public SPEasyRanger(SPBlast blast, string instrumentName,int instrumentCode)
			: base(blast, instrumentName,instrumentCode) { }

		public override string OpenFileTitle()
		{
			return SPCommon.Properties.StrResources.stEasyRangerOpenFile; // "Open Easy Ranger File";
		}
		public override string OpenFileFilter()
		{
			return Utilities.BuildFilterAllFiles(SPCommon.Properties.StrResources.stEasyRangerDataFiles, "*.ODB");
		}

		public override string OpenFileExt()
		{
			return "ODB";
		}

		/// <summary>
		/// Process the string format that ER Data is in
		/// </summary>
		/// <param name="str"></param>
		protected void ProcessDateString(string str)
		{
			// nothing to here for now
			// no need to manipulate the date string, no commans in it

		}

		protected void NewReading()
		{
			_CurrentSurveyRead = new SurveyReading();
			_CurrentSurveyStation.AddSurveyReading(_CurrentSurveyRead);
		}

		/// <summary>
		/// Sets the profile of a new reading from the sight type characters; leaves _NeedToStop set
		/// on an unknown type letter and _ErrorStatus 3 on a bad second character.
		/// </summary>
		protected void CalcProfile()
		{
			bool profileByInt = false;
			string profile = "0";
			char ch;
			#region Calculate profile
			int prof = 0;

			if (_ErrorStatus == 0)
			{
				// calculate profile ///////////////////////////////////////////////////////
				ch = _SightType[1];

				/// Numbers mean we have the profile id and can convert directly
				if (char.IsDigit(ch)) // profile identifier can be longer then one char
				{ // we have a single digit profile
					profile += ch; // profile just made up of 0..9
					profileByInt = true;
				}
				else
				{
					switch (char.ToUpper(ch))
					{
						case 'L':
						case 'R':
							// Both L and R map to the reflector profile 99.
							prof = 99; // reflector
							break;
						case 'B': //baseline
							prof = 001;
							break;
						case 'D':
							prof = 80;  // DUT is reference for deviation
							break;
						case 'I':
							prof = 85;//Inclination
							break;
						case 'F':
							prof = 96;// Floor Measurement
							break;
						case ' ':
							// A blank type character repeats the profile of the previous station.
							prof = _CurrentProfile; // same as last station
							break;
						default:
							// Any other letter ends reading of the whole file, not just this line.
							_NeedToStop = true;
							break;
					}
				}

				if (_NeedToStop)
					return;

				ch = _SightType[2];
				if (char.IsDigit(ch))
					profile += ch;
				else if (ch == 'e' || ch == 'E')
				{
					// ignore error any characters for now
				}
				else if (ch == 'F')
				{
					// ignore error any characters for now
					// may be the reference for floor
				}
				else if (ch == 'B')
				{
					// ignore error any characters for now
					// may be the reference for face
				}
				else
					_ErrorStatus = 3;

				if (profileByInt)
				{
					// easyRanger only measure profiels less then 100
					if (!int.TryParse(profile, out prof))
						_ErrorStatus = 3;
				}
			}
			if (_ErrorStatus == 0)
			{
				prof = SPInstrumentLookup.Lookup(prof); // get appropriate instrument profile
				// store it in the new reading
				NewReading(); // make a new reading because we are processing a new profile

				// Repeating the current profile stores 0 on the reading, so it inherits
				// _CurrentProfile.
				if (prof == _CurrentProfile)
				{
					_CurrentSurveyRead.Profile = 0; // the profile is unknown, so rest stations
					// use the Current profile
				}
				else
				{
					_CurrentSurveyRead.Profile = prof;
					_CurrentProfile = prof;
				}

				_CurrentSurveyRead.TargetHeight = _CurrentSurveyStation.DefaultTargetHeight(_CurrentProfile);

				// Readings at existing stations and at profile 88 count toward _ResectionCount.
				if (SPSurveyStationClass.IsExistingStation(_CurrentProfile) ||
					_CurrentProfile == 88) // resection station
					_ResectionCount++;

				_ProfileCount++;
				_ProfileSet = true;
			}
			#endregion
		}

		/// <summary>
		/// Decodes str[index] to str[steps - 1], each character offset by 28 into a two-digit group
		/// 00..99, joined and parsed as a number. Example: chars with codes 40 and 33 give "12" and
		/// "05", so "1205" becomes 1205.
		/// </summary>
		private void ReadAndSet(string str, out double val, int index, int steps)
		{
			string val_str = "";

			for (int i = index; i < steps; i++)
			{
				char ch = str[i];
				byte b = (byte)ch;

				// An out-of-range character only sets the error; decoding still runs and the byte
				// wraps after the subtraction.
				if (b < 28 || b > 28 + 99)
					_ErrorStatus = 4; // not a valid arithmetic character

				b -= 28;

				if (b < 10)
					val_str += "0";

				val_str += b.ToString();
			}

			// XmlConvert parses invariant-culture text, so a local decimal separator cannot change
			// the value.
			val = XmlConvert.ToDouble(val_str); // no culture variations allowed
		}

		/// <summary>
		/// Calculate the values of the survey reading, given the string of the easy ranger data
		/// This method reads line by line and so it is assumed each line is ready for processing
		/// </summary>
		/// Note coordinates in ER are indexed from zero, they are in the order Northing, Easting, Elevation
		/// <param name="str"> </param>
		protected void CalcVal(string str)
		{
			// represents the slope length (distance)
			ReadAndSet(str, out double dist, 2, 5); // this is slope length, always positive

			// Scaling is skipped on error, but the reading is not assigned in that case either.
			if (_ErrorStatus == 0)
				dist /= 1000.0;			// convert to metres

			// -------------------------------------------------------------

			/// Target Height
			ReadAndSet(str, out double targetHeight, 6, 7);

			if (_ErrorStatus == 0)
				targetHeight /= 1000.0;		// convert to metres

			// ------------------------------------------------------------
			// calc bearing from char 8-9
			ReadAndSet(str, out double bearing, 8, 10);

			// Bearing and angle are scaled even after an error, since they are only used when
			// _ErrorStatus is 0.
			bearing /= 1000.0;		// convert to degrees
			// Adds Math.PI, half a turn in radians, to flip the ER bearing by 180 degrees.
			bearing += Math.PI; // ER bearing is 180 degrees out	

			//////////////////////////////////////////
			// ER seems to make up a measurement direction which is not a big issue
			// since bearing tells us all about direction, no reason to default direction to negative

			// -------------------------------------------------------------
			// calc E angle from char 12-13
			ReadAndSet(str, out double angle, 12, 14);
			// Four decoded digits over 10000 give the fraction of a circle, e.g. 2500 becomes
			// 0.25.
			angle /= 10000.0; //convert to fraction of a circle

			// -----------------------------------------------------------
			if (_ErrorStatus == 0)
			{
				((PolarVector)_CurrentSurveyRead).AssignFromAngles(bearing, angle, dist);
				_CurrentSurveyRead.TargetHeight = targetHeight;
			}

			// The point is counted even when the values had an error.
			_FirstPoint = false;
			_PointCount++;

		}

		// reads the file into the survey object
		/// <summary>
		/// This method uses a delegate to process the information in the file
		/// This is because the way the data is arranged is different based
		/// on the measuring instrument. The structure is the same for each instrument
		/// but the type of data and where it is placed in the string, are different
		/// for each type of file.
		/// </summary>
		/// <param name="sr"></param>
		public override void ReadFile(StreamReader sr)
		{
			// empty the survey of it's current contents
			_LineNum = 0;
			_CharNum = 0;

			// Each file read adds a fresh survey station to _SurveyStations; previous stations are
			// kept.
			_CurrentSurveyStation = new SPSurveyStationClass();
			_CurrentSurveyStation.InitSurvey();
			_CurrentSurveyStation.Name = SPCommon.Properties.StrResources.stSurveyStation; // "Survey Station";
			_SurveyStations.Add(_CurrentSurveyStation);

			_CurrentSurveyStation.InstrumentCode = 21; //Easy Ranger

			string str;
			// read twice here because the first two lines of the easy ranger file are meaningless
			// first line is a comment, in fact in one of the files, the title line was truncated in the middle
			// the second line contains the header, we don't need to parse
			// we do need to read it though
			str = sr.ReadLine(); // read the title line
			// The header is read but not parsed; ProcessDateString does nothing with it.
			str = sr.ReadLine(); // read the header line
			_LineNum += 2;
			// Process the data, date and time
			ProcessDateString(str);

			// At least one data line is read after the header; a file with only two lines makes
			// str null and indexing it throws.
			do
			{
				// read each line as a reading on this instrument
				// process the data
				str = sr.ReadLine();
				_LineNum++;
				// The first three characters are stored in _SightType.
				_SightType[0] = str[0];
				_SightType[1] = str[1];
				_SightType[2] = str[2];
				CalcProfile();
				if (!_NeedToStop)
					CalcVal(str);
			} while (!sr.EndOfStream && _ErrorStatus == 0 && !_NeedToStop); // If end of stream then the ODB file is corrupt.

            // ask the survey station whether baseline has been picked up in this survey
			// assumption here is that reflector profile 93 is a baseline measurement
			_CurrentSurveyStation?.SetHasBaseline();

		}
	} // end of class SPEasyRanger
} // end of namespace SPCommon
