using System;
using System.IO;
using System.Collections.Generic;

using Galmevo.EVLibrary;
using QuateLio;

namespace Galmevo.SPCommon
{
	/// <summary>
	/// Laser MDL file reader class
	/// </summary>
	public class SPLaserMDL : SPLaserReader
	{
		/// <summary>Error codes stored in _ErrorStatus while reading a file (0 is no error).</summary>
		private static class ErrorVals
		{
			/// <summary>
			/// Codes stored in _ErrorStatus. ReadFile stops on any nonzero code, except that
			/// ReadVal clears kErrLength for an H reading after discarding that reading.
			/// </summary>
			public const int kErrInvalid = 1, kErrHorzAngle = 2, kErrVertAngle = 3, kErrLength = 4,
				kErrDate = 5, kErrFace = 6, kErrInstHeight = 7, kErrProfile = 8;
		}

		/// <summary>
		/// Upper bound for fast-scan distances, after the 0.01 scaling. Only a distance strictly
		/// between 10 and this value becomes a reading.
		/// </summary>
		private readonly double MAX_FAST_SCAN_RANGE = 1000.0;

		/// <summary>
		/// Initializes a new instance of the <see cref="SPLaserMDL"/> class.
		/// </summary>
		public SPLaserMDL() : base()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SPLaserMDL"/> class.
		/// </summary>
		/// <param name="blast">The blast.</param>
		public SPLaserMDL(SPBlast blast) : base(blast) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="SPLaserMDL"/> class.
		/// </summary>
		/// <param name="blast">The blast.</param>
		/// <param name="instrumentName">Name of the instrument.</param>
		public SPLaserMDL(SPBlast blast, string instrumentName) : base(blast, instrumentName) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="SPLaserMDL"/> class.
		/// </summary>
		/// <param name="blast">The blast.</param>
		/// <param name="instrumentName">Name of the instrument.</param>
		/// <param name="instrumentCode">The instrument code.</param>
		public SPLaserMDL(SPBlast blast, string instrumentName, int instrumentCode) : base(blast, instrumentName, instrumentCode) { }

		/// <summary>
		/// Returns the file dialog open title.
		/// </summary>
		/// <returns>System.String.</returns>
		public override string OpenFileTitle()
		{
			return Properties.StrResources.stLaserMDLTitle;
		}

		/// <summary>
		/// Returns the file dialog filter filter.
		/// </summary>
		/// <returns>System.String.</returns>
		public override string OpenFileFilter()
		{
			// Offers three MDL file kinds. OpenFileExt makes DAT the default.
			return Utilities.BuildFilter(Properties.StrResources.stLaserMDLFiles1, "*.DAT",
										  Properties.StrResources.stLaserMDLFiles2, "*.CDU",
										  Properties.StrResources.stLaserMDLFiles3, "*.FSC");
		}

		/// <summary>
		/// Returns the file open dialog default extension.
		/// </summary>
		/// <returns>System.String.</returns>
		public override string OpenFileExt()
		{
			return "DAT";
		}

		/// <summary>
		/// Reads the MDL datafile.
		/// Overrides SPLaserReader.ReadFile
		/// </summary>
		/// <param name="fs">The fs.</param>
		public override void ReadFile(FileStream fs)
		{
			// Resets the position counters for a new file. _CharNum is the offset within the
			// current line and goes back to 0 at each '\r'.
			_CharNum = 0;
			_LineNum = 0;

			// Characters that may sit between codes without error. Any character that matches
			// neither this list nor a case label sets kErrInvalid. The list includes digits,
			// signs, a quote, space, newline, NUL and char 16.
			char[] valStrChars = {'0', '1', '2', '3', '4', '5', '6', '7', '8', '9', '+', '-', '\"', ' ', '\n', (char) 0, (char) 16};
			char f;
			// BinaryReader.ReadChar decodes with UTF-8 by default, so a multi-byte sequence is
			// read as one char.
			BinaryReader sr = new BinaryReader(fs);

            do
            {
                f = sr.ReadChar();
                // Upper-casing makes lower-case codes dispatch the same way. ReadVal is still
                // passed the original character and upper-cases it again.
                switch (char.ToUpper(f))
                {
                case '\r':
                {
                    _CharNum = 0;
                    // The line counter stops growing at 1,000,000 instead of rising without limit.
                    if (_LineNum < 1000000)
                        _LineNum += 1;
                }
                        break;
                case 'H':
                case 'R':
                case 'V':
                {
                    ReadVal(sr, f);
                }
                        break;
                case 'P':
                {
                    ReadProfile(sr);
                }
                        break;
                case 'I':
                {
                    SetInstrument(sr);
                }
                        break;
                case 'D':
                {
                    SetDateVal(sr);
                }
                        break;
                case 'C':
                {
                    SetLongDateVal(sr);
                }
                        break;
                case 'F':
                {
                    ReadFace(sr);
                }
                        break;
                case 'U':
                {
                    ReadUField(sr);
                }
                        break;
                case 'E':
                {
                    // E is followed by 8 bytes and J by 3. They are skipped, and _CharNum is
                    // advanced by the same amount.
                    sr.ReadBytes(8);
                    _CharNum += 8;
                }
                        break;
                case 'J':
                {
                    sr.ReadBytes(3);
                    _CharNum += 3;
                }
                        break;
                case '@':
                {
                    // The '@' block reads raw bytes until ':', 0xff, end of stream, an error, a
                    // stop request or 1,000,000 kept readings.
                    int readTally = 0;
                    byte curByte = 0;
                    int bVal;
                    bool quit = false;
                    // Only the first reading this block creates gets _CurrentProfile, and only
                    // when the current reading had profile 0.
                    bool firstData = (_CurrentSurveyRead.Profile == 0);
                        bool firstReading = true;
                        System.Text.StringBuilder dateStr = new System.Text.StringBuilder();

                        do
                        {
							bVal = sr.ReadByte();
							if (bVal == -1)
								break;
							curByte = (byte) bVal;
							switch (curByte)
                            {
                                // Marks the station as having a baseline. The inner loop then ends
                                // because curByte is ':', and assigning that byte to f afterwards
                                // also ends the outer loop.
                                case (byte)(':'):
                                    {
                                        _CurrentSurveyStation?.SetHasBaseline();
                                    }
                                    break;
                                case (byte)('\r'):
                                    {
                                        if (_LineNum < 1000000)
                                            _LineNum += 1;
                                    }
                                    break;
                                case (byte)('F'):// '//F' fast scan header '//C' catalogue             			
                                    {
                                        // The nine bytes after 'F' are a one-byte unit spec
                                        // followed by four big-endian 16-bit values. For example,
                                        // bytes 0x04,0xB0 give 4*256+176 = 1200, which scales to a
                                        // distance of 12.00.
                                        var UnitBuf = sr.ReadBytes(9);
                                        byte unitOfMeasureSpec = UnitBuf[0];
                                        int distanceFtAndInch = UnitBuf[1] * 256 + UnitBuf[2];
                                        int aValueFtAndInch = UnitBuf[3] * 256 + UnitBuf[4];
                                        int inclination = UnitBuf[5] * 256 + UnitBuf[6];

                                        ushort readn;
                                        short punchRowDepthF2_5Inch;

                                        // The last pair is reinterpreted as signed. For example,
                                        // 0xFF,0x38 gives 65336, which becomes -200 as a short and
                                        // -2.00 after scaling.
                                        readn = Convert.ToUInt16(UnitBuf[7] * 256 + UnitBuf[8]);
                                        punchRowDepthF2_5Inch = (short)readn;

                                        // A header with unit spec 152 and either distance 38527 or
                                        // a-value 9999 is dropped without producing a reading. The
                                        // a-value is used only in this test.
                                        if ((unitOfMeasureSpec == 152) && ((distanceFtAndInch == 38527) || (aValueFtAndInch == 9999)))
                                        {
                                            // fast/tracking scan has invalid header. suppress
                                        }
                                        else
                                        {
                                            // All three values are hundredths. The inclination
                                            // pair becomes the horizontal angle and the signed
                                            // last pair becomes the vertical angle.
                                            double distance = Convert.ToDouble(distanceFtAndInch) * 0.01;
                                            double aValue = Convert.ToDouble(inclination) * 0.01;
                                            double hValue = Convert.ToDouble(punchRowDepthF2_5Inch) * 0.01;

                                            // A distance of 3.00 (raw 300) or 1500.00 falls
                                            // outside the range and is skipped without error.
                                            if ((distance < MAX_FAST_SCAN_RANGE) && (distance > 10))
                                            {
                                                // A preceding P code has already created a reading,
                                                // so this one fills that reading instead of adding
                                                // another. The flag is cleared so that the next
                                                // value creates a new reading.
                                                if (_ProfileSet)
                                                {
                                                    _ProfileSet = false;
                                                }
                                                else
                                                {
                                                    NewReading();

                                                    if (firstData && firstReading)
												    {
                                                        _CurrentSurveyRead.Profile = _CurrentProfile;
                                                    }
                                                }

                                                // Cleared whether or not a new reading was made, so
                                                // a later reading in the same block never gets the
                                                // profile assignment.
                                                firstReading = false;
                                                _CurrentSurveyRead.SetHorzAngle(UnitsMgr.ConvertExternal(aValue, UnitType.Angle));
                                                _CurrentSurveyRead.SetVertAngleHoriz(UnitsMgr.ConvertExternal(hValue, UnitType.Angle));
                                                _CurrentSurveyRead.Length = UnitsMgr.ConvertExternal(distance, UnitType.Length);
                                                // The tally counts only kept readings. It caps the
                                                // block at 1,000,000.
                                                readTally++;
                                            }
                                        }
                                    }
                                    break;
                                // 0xff ends the block after skipping nine bytes. f becomes
                                // (char)0xff, which is not ':', so the outer loop carries on with
                                // the next code.
                                case 0xff:
                                    {
										sr.ReadBytes(9);

                                        _CurrentSurveyStation?.SetHasBaseline();
                                        quit = true;
                                    }
                                    break;
                            }
                        } while (sr.BaseStream.Position < sr.BaseStream.Length && _ErrorStatus == 0 && curByte != ':' && !_NeedToStop && readTally < 1000000 && !quit);

                        // Hands the last byte to the outer loop's ':' test. When the tally limit
                        // is reached, f is forced to ':' so the whole file read ends.
                        f = (char)curByte;
                        if (readTally >= 1000000)
                        {
                            f = ':';
                            _CurrentSurveyStation?.SetHasBaseline();
                        }
                        break;
                    }
                    // ':' ends the file read after marking the current station as having a
                    // baseline.
                    case ':':
                    {
						_CurrentSurveyStation?.SetHasBaseline();
                    }
                        break;
                default:
                {
                    if (Utilities.CharArrayIndexOf(valStrChars, f) == -1)
                        _ErrorStatus = ErrorVals.kErrInvalid;
                }
                        break;
                }

                // _CharNum advances only while there is no error, so after a failure it holds the
                // offset of the character that was being handled.
                if (_ErrorStatus == 0)
                {
                    if (_CharNum < 1000000)
                        _CharNum += 1;
                }
            }
            while (sr.BaseStream.Position < sr.BaseStream.Length && _ErrorStatus == 0 && f != ':' && !_NeedToStop);
        }

        /// <summary>
        /// Reads the and set.
        /// </summary>
        /// <param name="sr">The sr.</param>
        /// <param name="steps">The steps.</param>
        /// <param name="error">The error.</param>
        /// <returns>System.Double.</returns>
        private double ReadAndSet(BinaryReader sr, int steps, int error)
		{
			// Reads a numeric field of the given width through ReadAndAdd and returns it divided
			// by 100, so "12345" gives 123.45. A prior error, a failed read or text that does not
			// parse sets _ErrorStatus to the caller's code and returns 0.
			try
			{
				if (_ErrorStatus != 0)
				{
					throw new EMDLReadError();
				}

				if (!ReadAndAdd(sr, out string a, steps))
				{
					throw new EMDLReadError();
				}

				double aVal = 0;

				if (!double.TryParse(a, out aVal))
				{
					throw new EMDLReadError();
				}

				return aVal / 100;
			}
			catch (EMDLReadError)
			{
				_ErrorStatus = error;
			}

			return 0;
		}

        /// <summary>
        /// Reads the val.
        /// </summary>
        /// <param name="sr">The sr.</param>
        /// <param name="c">The c.</param>
        private void ReadVal(BinaryReader sr, char c)
        {
            // If ReadProfile has just made a reading, that reading is filled here. Otherwise a new
            // reading is created with the default target height for the current profile, and it is
            // counted as a resection when the profile is an existing station or the resection
            // profile.
            if (_ProfileSet)
            {
                _ProfileSet = false;
            }
            else
            {
                NewReading();
                _CurrentSurveyRead.TargetHeight = _CurrentSurveyStation.DefaultTargetHeight(_CurrentProfile);
                
				if (SPSurveyStationClass.IsExistingStation(_CurrentProfile) || _CurrentProfile == SPSurveyStationClass.ResectionProfile)
				{
					_ResectionCount++;
				}
            }             

            // The field order depends on the code. H reads horizontal angle, vertical angle and
            // length; V reads vertical angle, length and horizontal angle; R reads length,
            // horizontal angle and vertical angle. Angles are 5 characters wide and the length is
            // 6.
            switch (char.ToUpper(c))
            {
				case 'H':
				{
					double angleT;

					// Each field is read only if every earlier one succeeded. A skipped field
					// stays 0.
					angleT = _ErrorStatus == 0 ? ReadAndSet(sr, 5, ErrorVals.kErrHorzAngle) : 0;

					double angleP;
                    angleP = _ErrorStatus == 0 ? ReadAndSet(sr, 5, ErrorVals.kErrVertAngle) : 0;

					double length;
					length = _ErrorStatus == 0 ? ReadAndSet(sr, 6, ErrorVals.kErrLength) : 0;

                    // A bad length in an H reading throws away only that reading, and the error is
                    // cleared so parsing continues. A bad angle keeps its error code and ends the
                    // file read.
                    if (_ErrorStatus == ErrorVals.kErrLength)
                    {
                        _CurrentSurveyStation.RawData.Remove(_CurrentSurveyRead);
                        _ErrorStatus = 0;
                    }
                    else
                    {
                        _CurrentSurveyRead.SetHorzAngle(UnitsMgr.ConvertExternal(angleT, UnitType.Angle));
                        _CurrentSurveyRead.SetVertAngleHoriz(UnitsMgr.ConvertExternal(angleP, UnitType.Angle));
                        _CurrentSurveyRead.Length = UnitsMgr.ConvertExternal(length, UnitType.Length);
                    }
                    break;
                }
                    
                case 'V':
                {
                    if (_ErrorStatus == 0)
                        _CurrentSurveyRead.SetVertAngleHoriz(UnitsMgr.ConvertExternal(ReadAndSet(sr, 5, ErrorVals.kErrVertAngle), UnitType.Angle));
                    
                    if (_ErrorStatus == 0)
                        _CurrentSurveyRead.Length = UnitsMgr.ConvertExternal(ReadAndSet(sr, 6, ErrorVals.kErrLength), UnitType.Length);
                    
                    if (_ErrorStatus == 0)
                        _CurrentSurveyRead.SetHorzAngle(UnitsMgr.ConvertExternal(ReadAndSet(sr, 5, ErrorVals.kErrHorzAngle), UnitType.Angle));
                }
                    break;
                    
                case 'R':
                {                    
                    if(ErrorStatus == 0)
                        _CurrentSurveyRead.Length = UnitsMgr.ConvertExternal(ReadAndSet(sr, 6, ErrorVals.kErrLength), UnitType.Length);
                    
                    if(ErrorStatus == 0)
                        _CurrentSurveyRead.SetHorzAngle(UnitsMgr.ConvertExternal(ReadAndSet(sr, 5, ErrorVals.kErrHorzAngle), UnitType.Angle));
                    
                    if(ErrorStatus == 0)
                        _CurrentSurveyRead.SetVertAngleHoriz(UnitsMgr.ConvertExternal(ReadAndSet(sr, 5, ErrorVals.kErrVertAngle), UnitType.Angle));                     
                }
                    break;
            }

			_FirstPoint = false;

			// A reading whose length is still 0 is removed from the station and not counted in
			// _PointCount.
			if (_CurrentSurveyRead.Length == 0)
				_CurrentSurveyStation.RawData.Remove(_CurrentSurveyRead);
			else
				_PointCount++;
		}

        /// <summary>
        /// Reads the u field.
        /// </summary>
        /// <param name="sr">The sr.</param>
        private void ReadUField(BinaryReader sr)
        {
            // The U value is one character wide and is discarded. A failed read is recorded under
            // the date error code.
            bool isInt = false;

            if (_ErrorStatus == 0)
                isInt = ReadAndAdd(sr, out string temp, 1);

            if (isInt == false)
                _ErrorStatus = ErrorVals.kErrDate;
        }

        /// <summary>
        /// Reads the face.
        /// </summary>
        /// <param name="sr">The sr.</param>
        private void ReadFace(BinaryReader sr)
        {
            // Per-face state is reset before the code is read, so the reset happens even if
            // parsing fails.
            _NeedToStop = false;
            _StartOfLine = true; _FirstPoint = false; _SurveySet = false;
            _HoleCount = 1;

			try
			{
				if (_ErrorStatus != 0)
				{
					throw new EMDLReadError();
				}

				// The face code is two characters wide. Math.Round uses banker's rounding, so a
				// value of 2.5 would become 2.
				if (!ReadAndAdd(sr, out string a, 2))
				{
					throw new EMDLReadError();
				}

				if (!double.TryParse(a, out double dCode))
				{
					throw new EMDLReadError();
				}

				// Closing the previous station by marking its baseline happens before the new
				// station replaces it.
				if (_CurrentSurveyStation != null)
				{
					_CurrentSurveyStation.SetHasBaseline();
				}

				_CurrentSurveyStation = new SPSurveyStationClass();
				_SurveyStations.Add(_CurrentSurveyStation);
				_CurrentSurveyStation.InitSurvey();
				_CurrentSurveyStation.InstrumentCode = _InstrumentCode;

				_CurrentSurveyStation.FaceCode = Convert.ToInt16(Math.Round(dCode));

				_CurrentSurveyStation.Name = string.Format(Properties.StrResources.stFaceStation, _CurrentSurveyStation.FaceCode);
				// The date comes from the most recent D or C field. A date read after this face
				// does not reach this station.
				_CurrentSurveyStation.InstrumentDate = _CurrentInstrumentDate;

                // Unlike a placeholder face, a real face copies the three target heights from the
                // blast's user settings.
                _CurrentSurveyStation.TargetHeight1 = _Blast.UserSettings.TargetHeight1;
                _CurrentSurveyStation.TargetHeight2 = _Blast.UserSettings.TargetHeight2;
                _CurrentSurveyStation.TargetHeight3 = _Blast.UserSettings.TargetHeight3;

				_FaceCount++;
			}
			catch (EMDLReadError)
			{
				_ErrorStatus = ErrorVals.kErrFace;
			}
		}

        /// <summary>
        /// Sets the long date val.
        /// </summary>
        /// <param name="sr">The sr.</param>
        private void SetLongDateVal(BinaryReader sr)
        {
            bool isDate = false;

            // The C date is 8 characters wide and the D date is 6. Both overwrite
            // _CurrentInstrumentDate, which faces and placeholder faces created afterwards copy.
            if (_ErrorStatus == 0)
                isDate = ReadAndAdd(sr, out _CurrentInstrumentDate, 8);

            if (isDate == false)
                _ErrorStatus = ErrorVals.kErrDate;
        }

        /// <summary>
        /// Sets the date val.
        /// </summary>
        /// <param name="sr">The sr.</param>
        private void SetDateVal(BinaryReader sr)
        {
            bool isDate = false;

            if (_ErrorStatus == 0)
                isDate = ReadAndAdd(sr, out _CurrentInstrumentDate, 6);

            if (isDate == false)
                _ErrorStatus = ErrorVals.kErrDate;
        }

        /// <summary>
        /// Sets the instrument.
        /// </summary>
        /// <param name="sr">The sr.</param>
        private void SetInstrument(BinaryReader sr)
        {
            // A height can arrive before any face, so a placeholder face is created first to hold
            // it.
            if (_CurrentSurveyStation == null)
                SetUpDummyFace();

			try
			{
				if (_ErrorStatus != 0)
				{
					throw new EMDLReadError();
				}

				// The height is three characters wide and is unit-converted before being divided
				// by 100. For example, "150" gives 1.5 times the converted unit.
				if (!ReadAndAdd(sr, out string instHeight, 3))
				{
					throw new EMDLReadError();
				}

				if (!double.TryParse(instHeight, out double heightVal))
				{
					throw new EMDLReadError();
				}

				heightVal = UnitsMgr.ConvertExternal(heightVal, UnitType.Length);

				_CurrentSurveyStation.InstrumentHeight = heightVal / 100.0;
			}
			catch (EMDLReadError)
			{
				_ErrorStatus = ErrorVals.kErrInstHeight;
			}
		}

        /// <summary>
        /// Sets up dummy face.
        /// </summary>
        private void SetUpDummyFace()
        {
            // Repeats the per-face reset of ReadFace. It uses face code 99 and the unformatted
            // station-name resource, and does not copy the user target heights.
            _NeedToStop = false;
            _StartOfLine = true;
            _FirstPoint = false;
            _SurveySet = false;
            _HoleCount = 1;

            // Any open station is marked as having a baseline before it is replaced.
            if (_CurrentSurveyStation != null)
                _CurrentSurveyStation.SetHasBaseline();

            _CurrentSurveyStation = new SPSurveyStationClass();
            _SurveyStations.Add(_CurrentSurveyStation);
            _CurrentSurveyStation.InitSurvey();
            _CurrentSurveyStation.InstrumentCode = _InstrumentCode;
            _CurrentSurveyStation.FaceCode = 99;
            _CurrentSurveyStation.Name = Properties.StrResources.stFaceStation;
            _CurrentSurveyStation.InstrumentDate = _CurrentInstrumentDate;

            _FaceCount++;
        }
		
        /// <summary>
        /// Reads the profile.
        /// </summary>
        /// <param name="sr">The sr.</param>
        private void ReadProfile(BinaryReader sr)
        {
			// The two-character field is read before a placeholder face is created, so a failed
			// read leaves no face. A failed parse happens after that point and does leave one.
			try
			{
				if (_ErrorStatus != 0)
				{
					throw new EMDLReadError();
				}

				if (!ReadAndAdd(sr, out string s, 2))
				{
					throw new EMDLReadError();
				}

				if (_CurrentSurveyStation == null)
				{
					SetUpDummyFace();
				}

				if (!double.TryParse(s, out double profile))
				{
					throw new EMDLReadError();
				}

				// The profile always starts a new reading.
				NewReading();
				int prof = Convert.ToInt16(Math.Round(profile));
				// The lookup shown here returns the value unchanged.
				prof = SPInstrumentLookup.Lookup(prof);
				_CurrentSurveyRead.Profile = prof;
				_CurrentProfile = prof;
				// The target height depends on the profile, so it is set only after
				// _CurrentProfile is updated.
				_CurrentSurveyRead.TargetHeight = _CurrentSurveyStation.DefaultTargetHeight(_CurrentProfile);

				if (SPSurveyStationClass.IsExistingStation(_CurrentProfile) || _CurrentProfile == SPSurveyStationClass.ResectionProfile)
				{
					_ResectionCount++;
				}

				_ProfileCount++;
				// Tells the next H, R, V or fast-scan value to fill this reading rather than
				// create another.
				_ProfileSet = true;
			}
			catch (EMDLReadError)
			{
				_ErrorStatus = ErrorVals.kErrProfile;
			}
		}

		/// <summary>
		/// Adds an empty reading to the current station and makes it current, creating a
		/// placeholder face first if there is no station yet.
		/// </summary>
		private void NewReading()
        {
            if (_CurrentSurveyStation == null)
                SetUpDummyFace();

            _CurrentSurveyRead = new SurveyReading();
            _CurrentSurveyStation.AddSurveyReading(_CurrentSurveyRead);
        }
    }

    /// <summary> 
    /// Simple exception to make code read prettier.
    /// </summary>
    public class EMDLReadError : Exception
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="EMDLReadError"/> class.
		/// </summary>
		public EMDLReadError()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="EMDLReadError"/> class.
		/// </summary>
		/// <param name="message">The message that describes the error.</param>
		public EMDLReadError(string message) : base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="EMDLReadError"/> class.
		/// </summary>
		/// <param name="message">The message that describes the error.</param>
		/// <param name="innerException">The exception that is the cause of the current exception, or a null reference if no inner exception is specified.</param>
		public EMDLReadError(string message, Exception innerException) : base(message, innerException)
		{
		}
	}

}
