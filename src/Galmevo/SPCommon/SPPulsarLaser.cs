/*
 * Reads Pulsar laser survey files line by line into survey stations and readings held in fields
 * inherited from SPLaserReader. ReadFile sends each line to GetPulsarDataType, which recognises a
 * verbose or compact prefix, strips it in place and picks the handler for the rest of the line.
 * The handlers rely on arrival order: a height-of-instrument line opens a station, a face number
 * names the current station, a measurement code opens a reading with its profile, and measured
 * data fills that reading or starts another. Any handler may set _ErrorStatus, which ends reading
 * early and skips the final cleanup of empty readings.
 */
using System;
using Galmevo.EVLibrary;
using QuateLio;
using System.IO;
using System.Globalization;

namespace Galmevo.SPCommon
{
   public class SPPulsarLaser : SPLaserReader
   {
      /// <summary>Error codes stored in _ErrorStatus while reading a file (esOk is no error).</summary>
      private static class ErrorStat
      {
         public const int esOk = 0, esRawUnknown = 1, esRawInvalidCoord = 2, esRawInvalidFaceNo = 3,
            esRawInvalidProfile = 4, esRawInvalidMeasurement = 5;
      }

      /// <summary>
      /// Each value's integer is the index of its prefix in both verbose_line_ids and
      /// compact_line_ids, so the enum and both arrays must keep the same order; Unknown has no
      /// entry in either array and is returned only when nothing matches.
      /// </summary>
      private enum PulsarDataType
      {
         HtOfInst = 0,
         Date,
         FaceNo,
         MeasurementCode,
         MeasuredData,
         Ignore,
         Unknown
      }

      private string _CurrentDate;
      private int _CurrentMeasurementCode;
      private readonly string[] verbose_line_ids = new string[]
         {"Ht of Inst", "Date", "Face no.", "Measurement Code", "Measured Data", "xxx"};
      /// <summary>
      /// Compact prefixes are two comma-separated fields, for example "8,8" for instrument height,
      /// and GetPulsarDataType strips both fields before the handler sees the line.
      /// </summary>
      private readonly string[] compact_line_ids = new string[] {"8,8", "8,7", "8,10", "8,11", "8,3", "4,"};

      public SPPulsarLaser()
      {
      }

      public SPPulsarLaser(SPBlast blast) : base(blast)
      {
      }

      public SPPulsarLaser(SPBlast blast, string instrumentName) : base(blast,
         instrumentName)
      {
      }

      public SPPulsarLaser(SPBlast blast, string instrumentName, int instrumentCode) : base(blast,
         instrumentName, instrumentCode)
      {
      }

      public override string OpenFileTitle()
      {
         return Properties.StrResources.stPulsarLaserOpenFile;
      }

      public override string OpenFileFilter()
      {
         return Utilities.BuildFilter(Properties.StrResources.stPulsarLaserDataFiles, "*.RAW", "*.DM4");
      }

      public override string OpenFileExt()
      {
         return "RAW";
      }


      public override void ReadFile(StreamReader sr)
      {
         _CharNum = 0;
         _LineNum = 0;
         _NeedToStop = false;
         // The loop ends at end of stream, when _NeedToStop is set, or as soon as a handler leaves
         // _ErrorStatus other than esOk, so the failing line is the last one counted in _LineNum.
         do
         {
            String aString = sr.ReadLine();
            if (aString == null)
            {
               break;
            }
            _LineNum++;
            // Lines classified as Ignore have no case here and pass through without effect.
            switch (GetPulsarDataType(ref aString))
            {
               case PulsarDataType.HtOfInst:
                  ReadHtOfInst(aString);
                  break;
               case PulsarDataType.Date:
                  ReadDate(aString);
                  break;
               case PulsarDataType.FaceNo:
                  ReadFaceNo(aString);
                  break;
               case PulsarDataType.MeasurementCode:
                  ReadMeasurementCode(aString);
                  break;
               case PulsarDataType.MeasuredData:
                  ReadMeasuredData(aString);
                  break;
               case PulsarDataType.Unknown:
                  _ErrorStatus = ErrorStat.esRawUnknown;
                  break;
            }
         } while (!_NeedToStop && (!sr.EndOfStream) && (_ErrorStatus == ErrorStat.esOk));
         // After an error the stations stay as read, and their empty readings are not removed.
         if (_ErrorStatus != ErrorStat.esOk)
         {
            return;
         }
         foreach (SPSurveyStationClass survS in _SurveyStations)
         {
            survS.ClearEmptyReadings();
         }
      }

      /// <summary>
      /// Values are tried in ascending order and, for each one, the verbose prefix before the
      /// compact one; the first match wins. For example "8,10,3" matches FaceNo by its compact
      /// prefix, and the two GetToken calls strip "8" and "10", leaving "3".
      /// </summary>
      private PulsarDataType GetPulsarDataType(ref string str)
      {
         foreach (Enum anEnum in Enum.GetValues(typeof(PulsarDataType)))
         {
            var val = (PulsarDataType)anEnum;
            // A verbose label such as "Ht of Inst" is followed by a comma, and one GetToken call
            // removes the label with it, so "Ht of Inst,1.5" becomes "1.5".
            if ((int) val < verbose_line_ids.Length && str.StartsWith(verbose_line_ids[(int) val]))
            {
               //throw away the part that matched
               Utilities.GetToken(ref str, ',');
               return val;
            }
            if ((int) val < compact_line_ids.Length && str.StartsWith(compact_line_ids[(int) val]))
            {
               //throw away the 2 prefix characters and the comma after them.
               Utilities.GetToken(ref str, ',');
               Utilities.GetToken(ref str, ',');
               return val;
            }
         }
         return PulsarDataType.Unknown;
      }


      /// <summary>
      /// The new reading is attached to the current station, which is created first if none exists,
      /// and is left in _CurrentSurveyRead for the measurement handlers to fill.
      /// </summary>
      private void NewReading()
      {
         if (_CurrentSurveyStation == null)
         {
            NewStation();
         }
         _CurrentSurveyRead = new SurveyReading();
         _CurrentSurveyStation.AddSurveyReading(_CurrentSurveyRead);
      }

      /// <summary>
      /// Resets the per-station parsing flags and marks the previous station as having a baseline.
      /// It then makes a new current station, seeded with the instrument code and the three target
      /// heights from the blast's user settings. Each call adds one to _FaceCount.
      /// </summary>
      private void NewStation()
      {
         //start a new survey session
         _SurveySet = false;
         _NeedToStop = false;
         _StartOfLine = true;
         _FirstPoint = false;
         _HoleCount = 1;
         if (_CurrentSurveyStation != null)
         {
            _CurrentSurveyStation.SetHasBaseline();
         }
         _CurrentSurveyStation = new SPSurveyStationClass();
         _SurveyStations.Add(_CurrentSurveyStation);
         _CurrentSurveyStation.InitSurvey();
         _CurrentSurveyStation.InstrumentCode = _InstrumentCode;
         _CurrentSurveyStation.TargetHeight1 = _Blast.UserSettings.TargetHeight1;
         _CurrentSurveyStation.TargetHeight2 = _Blast.UserSettings.TargetHeight2;
         _CurrentSurveyStation.TargetHeight3 = _Blast.UserSettings.TargetHeight3;
         _FaceCount++;
      }

      //read a Height of Instrument data item - is created at the start of a new station
      private void ReadHtOfInst(String str)
      {
         // The station is started before parsing, so a bad height still leaves a new station
         // without an instrument height and sets esRawInvalidCoord.
         NewStation();
         double htOfInst;
         if (double.TryParse(str, NumberStyles.Float, CultureInfo.InvariantCulture, out htOfInst) == false)
         {
            _ErrorStatus = ErrorStat.esRawInvalidCoord;
            return;
         }
         _CurrentSurveyStation.InstrumentHeight = htOfInst;
      }

      private void ReadDate(String str)
      {
         //pass data to new station
         _CurrentDate = str;
         // A date that arrives before any station exists is kept only in _CurrentDate and is not
         // given to a station here.
         if (_CurrentSurveyStation != null)
         {
            _CurrentSurveyStation.InstrumentDate = _CurrentDate;
         }
      }

      //read a face number data item
      private void ReadFaceNo(String str)
      {
         // Unlike ReadHtOfInst, a face number does not open a new station when one exists; it
         // marks that station as having a baseline and renames it. These flags are reset even when
         // the number fails to parse.
         _SurveySet = false;
         _NeedToStop = false;
         _StartOfLine = true;
         _FirstPoint = false;
         _HoleCount = 1;
         try
         {
            double fld;
            if (!double.TryParse(str, NumberStyles.Float, CultureInfo.InvariantCulture, out fld))
            {
               // This is thrown and caught within the method, so a bad number sets
               // esRawInvalidFaceNo without touching any station.
               throw new EMDLReadError();
            }
            if (_CurrentSurveyStation != null)
            {
               //set the previous station to have a baseline
               _CurrentSurveyStation.SetHasBaseline();
            }
            else
            {
               NewStation();
            }
            // The face number is parsed as a float and rounded, so "3.0" gives face 3. A
            // station is created first when none exists yet.
            _CurrentSurveyStation.FaceCode = Convert.ToInt32(Math.Round(fld));
            // The name is the face-station resource text formatted with the rounded code;
            // Math.Round rounds halves to even, so "2.5" gives face 2.
            _CurrentSurveyStation.Name = String.Format(Properties.StrResources.stFaceStation,
               _CurrentSurveyStation.FaceCode);
            _FaceCount++;
         }
         catch (EMDLReadError)
         {
            _ErrorStatus = ErrorStat.esRawInvalidFaceNo;
         }
      }

      //read a measurement code data item
      private void ReadMeasurementCode(String str)
      {
         if (_CurrentSurveyStation == null)
         {
            NewStation();
         }
         //Set current profile process, read profile, & possibly start a new profile
         try
         {
            int fld;
            // The code must be a plain integer, so "3.0" fails and sets esRawInvalidProfile,
            // though a station may already have been created above.
            if (!int.TryParse(str, out fld))
            {
               throw new EMDLReadError();
            }
            _CurrentMeasurementCode = fld;
            // The reading's profile comes from looking up the measurement code, and it stays in
            // _CurrentProfile for later data lines.
            _CurrentProfile = SPInstrumentLookup.Lookup(_CurrentMeasurementCode);
            NewReading();
            _CurrentSurveyRead.Profile = _CurrentProfile;
            _CurrentSurveyRead.TargetHeight = _CurrentSurveyStation.DefaultTargetHeight(_CurrentProfile);
            // Profiles accepted by IsExistingStation, and profile 88, count toward
            // _ResectionCount.
            if (SPSurveyStationClass.IsExistingStation(_CurrentProfile) || (_CurrentProfile == 88))
            {
               _ResectionCount++;
            }
            _ProfileCount++;
            // _ProfileSet tells the next measured-data line to fill this reading instead of
            // creating another.
            _ProfileSet = true;
         }
         catch (EMDLReadError)
         {
            _ErrorStatus = ErrorStat.esRawInvalidProfile;
         }
      }

      //read a measured data item
      private void ReadMeasuredData(String str)
      {
         if (_CurrentSurveyStation == null)
         {
            NewStation();
         }
         // A data line that directly follows a measurement code fills that code's reading. Any
         // further data line gets a new reading, which reuses the last _CurrentProfile for its
         // target height and resection count.
         if (_ProfileSet)
         {
            //data already has a new reading
            _ProfileSet = false;
         }
         else
         {
            NewReading();
            _CurrentSurveyRead.TargetHeight = _CurrentSurveyStation.DefaultTargetHeight(_CurrentProfile);
            if (SPSurveyStationClass.IsExistingStation(_CurrentProfile) || (_CurrentProfile == 88))
            {
               _ResectionCount++;
            }
         }
         double fld1;
         double fld2;
         double fld3;
         // Three comma-separated numbers are read in invariant culture: length, vertical angle and
         // horizontal angle. For "12.5,90,45", Length is 12.5 as given, while 90 and 45 go through
         // ConvertExternal as angles. Parsing stops at the first bad field, and the reading then
         // gets no measurement.
         if (double.TryParse(Utilities.GetToken(ref str, ','), NumberStyles.Float, CultureInfo.InvariantCulture,
                out fld1) && double.TryParse(Utilities.GetToken(ref str, ','), NumberStyles.Float,
                CultureInfo.InvariantCulture, out fld2) && double.TryParse(Utilities.GetToken(ref str, ','),
                NumberStyles.Float, CultureInfo.InvariantCulture, out fld3))
         {
            _CurrentSurveyRead.SetHorzAngle(UnitsMgr.ConvertExternal(fld3, UnitType.Angle));
            _CurrentSurveyRead.SetVertAngle(UnitsMgr.ConvertExternal(fld2, UnitType.Angle));
            _CurrentSurveyRead.Length = fld1;
         }
         else
         {
            _ErrorStatus = ErrorStat.esRawInvalidMeasurement;
         }
         // _PointCount counts every data line, including lines that failed to parse.
         _FirstPoint = false;
         _PointCount++;
      }
   }
}
