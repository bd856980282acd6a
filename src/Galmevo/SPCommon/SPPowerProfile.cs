/*
 * Parses a laser survey text file made of marker-delimited sections into survey stations and their
 * readings, using reader state kept in SPLaserReader. ReadFile requires the first line to be the
 * -987654321 marker and then dispatches on each section header. A set-up section stores the date
 * and instrument height that stations created later receive. String and station sections select a
 * station by ID and pass hz, az and distance triples to ReadValue. Parsing stops at the end-data
 * header, at end of stream, or once _ErrorStatus becomes nonzero, and _LineNum counts every line
 * consumed.
 */
using System.IO;

namespace Galmevo.SPCommon
{
    public class SPPowerProfile : SPLaserReader
    {
        private enum CodeType
        {
            Limit,
            SetUp,
            String,
            Station,
            End,
            BadVal,
            RefData
        }

        public SPPowerProfile()
        {
            // Every constructor takes the length conversion factor from the units manager, and
            // distances and heights read from the file are divided by it before being stored.
            _UnitConv = QuateLio.UnitsMgr.GetConversion(QuateLio.UnitType.Length); // Convert to meters;
        }

        public SPPowerProfile(SPBlast blast)
            : base(blast)
        {
            _UnitConv = QuateLio.UnitsMgr.GetConversion(QuateLio.UnitType.Length); // Convert to meters;
        }

        public SPPowerProfile(SPBlast blast, string instrumentName)
            : base(blast, instrumentName)
        {
            _UnitConv = QuateLio.UnitsMgr.GetConversion(QuateLio.UnitType.Length); // Convert to meters;
        }

        public SPPowerProfile(SPBlast blast, string instrumentName, int instrumentCode)
            : base(blast, instrumentName, instrumentCode)
        {
            _UnitConv = QuateLio.UnitsMgr.GetConversion(QuateLio.UnitType.Length); // Convert to meters;
        }

        public override string OpenFileTitle()
        {
            return base.OpenFileTitle();
        }

        public override string OpenFileFilter()
        {
            return base.OpenFileFilter();
        }

        public override string OpenFileExt()
        {
            return base.OpenFileExt();
        }

        /// <summary>
        /// Compares a whole line with one fixed marker. A null line, as returned at end of stream,
        /// matches no marker. The -987654321 marker opens the file, closes a set-up section and
        /// ends a run of values.
        /// </summary>
        private bool IsString(string str, CodeType obj)
        {
            switch (obj)
            {
                case CodeType.Limit:
                    return (str == "-987654321");
                case CodeType.SetUp:
                    return (str == "***/set up");
                case CodeType.String:
                    return (str == "***/string survey data");
                case CodeType.Station:
                    return (str == "***/station obs");
                case CodeType.End:
                    return (str == "***/end data");
                case CodeType.BadVal:
                    return (str == ".......");
                case CodeType.RefData:
                    return (str == "***/ref data");
            }
            return false;
        }

        /// <summary>
        /// Reads a profile label, the station ID, an ignored line, the target height and another
        /// ignored line, then value triples until the limit marker sets _EndString or a parse
        /// failure sets _ErrorValue. SetProfileVal runs first, so the label's code is waiting for
        /// the first reading.
        /// </summary>
        private void ReadString(StreamReader sr)
        {
            if (_ErrorStatus != 0)
                return;

            SetProfileVal(sr.ReadLine());
            _LineNum++;
            SetStation(System.Convert.ToInt32(sr.ReadLine()));
            _LineNum++;
            // Ignore these
            sr.ReadLine();
            _LineNum++;
            _TargetHeight = System.Xml.XmlConvert.ToDouble(sr.ReadLine());
            _LineNum++;
            sr.ReadLine();
            _LineNum++;
            _EndString = false;

            do
            {
                ReadValue(sr);
            } while (_EndString == false && _ErrorValue == 0.0);
        }

        /// <summary>
        /// Works like ReadString, except that the first two lines are skipped and the profile code
        /// is fixed at 50 instead of coming from a label.
        /// </summary>
        private void ReadStation(StreamReader sr)
        {
            if (ErrorStatus != 0)
                return;

            sr.ReadLine();
            _LineNum++;
            _ProfileVal = 50;
            sr.ReadLine();
            _LineNum++;
            SetStation(System.Convert.ToInt32(sr.ReadLine()));
            _LineNum++;
            // Ignore these
            sr.ReadLine();
            _LineNum++;
            _TargetHeight = System.Xml.XmlConvert.ToDouble(sr.ReadLine());
            _LineNum++;
            sr.ReadLine();
            _LineNum++;
            _EndString = false;

            do
            {
                ReadValue(sr);
            } while (_EndString == false && _ErrorValue == 0.0);
        }

        /// <summary>
        /// The date and height lines are parsed with the invariant culture, and the third line must
        /// be the limit marker. A bad height or a missing marker sets _ErrorStatus to 1, which
        /// makes ReadFile stop.
        /// </summary>
        private void ReadSetup(StreamReader sr)
        {
            if (_ErrorStatus != 0)
                return;
            _SurveySet = false;
            _StartOfLine = true;
            _FirstPoint = false;
            _HoleCount = 1;
            _CurrentDate = sr.ReadLine();
            _LineNum++;
            if (!double.TryParse(sr.ReadLine(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out _StationHeight))
                _ErrorStatus = 1;
            _LineNum++;
            if (!IsString(sr.ReadLine(), CodeType.Limit))
                _ErrorStatus = 1;
            _LineNum++;
        }

        /// <summary>
        /// Appends an empty reading to the current station, so SetStation must already have run;
        /// _PointCount counts readings across all stations.
        /// </summary>
        private void NewReading()
        {
            _CurrentSurveyRead = new Galmevo.EVLibrary.SurveyReading();
            _CurrentSurveyStation.AddSurveyReading(_CurrentSurveyRead);
            _PointCount++;
        }

        /// <summary>
        /// Reuses the station with a matching ID, so sections that share an ID add their readings
        /// to one station. Otherwise it creates a station, counts it in _FaceCount, and stamps it
        /// with instrument code 31, the last set-up date and the set-up height divided by
        /// _UnitConv.
        /// </summary>
        private void SetStation(int val)
        {
            if (_ErrorStatus != 0)
                return;

            _CurrentSurveyStation = null;
            foreach (SPSurveyStationClass item in _SurveyStations)
            {
                if (item.ID == val)
                {
                    _CurrentSurveyStation = item;
                    break;
                }
            }
            if (_CurrentSurveyStation == null)
            {
                _CurrentSurveyStation = new SPSurveyStationClass();
                _SurveyStations.Add(_CurrentSurveyStation);
                _CurrentSurveyStation.ID = val;
                _FaceCount++;
                _CurrentSurveyStation.InitSurvey();
                _CurrentSurveyStation.InstrumentCode = 31;
                _CurrentSurveyStation.InstrumentDate = _CurrentDate;
                _CurrentSurveyStation.InstrumentHeight = _StationHeight / _UnitConv;
            }
        }

        /// <summary>
        /// Without Qcad, only the exact label "Toe" gives 92 and every other label gives 90. With
        /// Qcad the second character chooses the code: T gives 92, C gives 90, M gives 99, S or F
        /// give 80, and any other letter keeps the previous value.
        /// </summary>
        private void SetProfileVal(string str)
        {
            if (Qcad == false)
            {
                if (str == "Crest")
                    _ProfileVal = 90;
                else if (str == "Toe")
                    _ProfileVal = 92;
                else
                    _ProfileVal = 90;
            }
            else if (str.Length > 0)
            {
                switch (str[1])
                {
                    case 'T':
                        _ProfileVal = 92;
                        break;
                    case 'C':
                        _ProfileVal = 90;
                        break;
                    case 'M':
                        _ProfileVal = 99;
                        break;
                    case 'S':
                        _ProfileVal = 80;
                        break;
                    case 'F':
                        _ProfileVal = 80;
                        break;
                    default:
                        break;
                }
            }

            _ProfileCount++;
        }

        /// <summary>
        /// A "......." line leaves its value at 0.0. After a parse failure the rest of the triple
        /// is still read, so _LineNum stays aligned, but those lines are not parsed.
        /// </summary>
        private void ReadValue(StreamReader sr)
        {
            double hz = 0.0;
            double az = 0.0;
            double dist = 0.0;

            _ErrorValue = 0.0;
            string s = sr.ReadLine();
            _LineNum++;
            if (IsString(s, CodeType.Limit))
                _EndString = true;
            else
            {
                if (!IsString(s, CodeType.BadVal))
                {
                    if (!double.TryParse(s, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out hz))
                        _ErrorValue = 1.0;
                }

                s = sr.ReadLine();
                _LineNum++;
                if (_ErrorValue == 0.0 && !IsString(s, CodeType.BadVal))
                {
                    if (!double.TryParse(s, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out az))
                        _ErrorValue = 2.0;
                }

                s = sr.ReadLine();
                _LineNum++;
                if (_ErrorValue == 0.0 && !IsString(s, CodeType.BadVal))
                {
                    if (!double.TryParse(s, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out dist))
                        _ErrorValue = 3.0;
                }
                if (_ErrorValue != 0.0)
                    _ErrorStatus = 1;

                if (_ErrorValue == 0.0)
                {
                    // Only a fully parsed triple becomes a reading. Here the code is mapped
                    // through SPInstrumentLookup, and az is shifted by a quarter turn, so an az of
                    // π/2 is passed as 0.
                    _ProfileVal = SPInstrumentLookup.Lookup(_ProfileVal);
                    NewReading();
                    ((Galmevo.EVLibrary.PolarVector)_CurrentSurveyRead).AssignFromAngles(hz, az - System.Math.PI / 2.0, dist / _UnitConv); // Az is down from horizon so angle reversed for SPReader AssignFromAngles
                    _CurrentSurveyRead.Profile = _ProfileVal;
                    // After this reset, later readings in the same section get the lookup of 0
                    // rather than the label's code.
                    _ProfileVal = 0;
                    _CurrentSurveyRead.TargetHeight = _TargetHeight / _UnitConv;
                }
            }
        }

        /// <summary>
        /// Sets the conversion factor to 1.0 so distances and heights are stored exactly as read.
        /// </summary>
        private void SetQCad()
        {
            Qcad = true;
            _UnitConv = 1.0;
        }

        private bool Qcad = false;
        private double _TargetHeight = 0.0;
        /// <summary>
        /// Stays 0.0 while the current triple parses; 1.0, 2.0 or 3.0 names the field that failed.
        /// </summary>
        private double _ErrorValue = 0.0;
        private double _UnitConv = 1.0;
        private string _CurrentDate = null;
        private double _StationHeight = 0.0;
        private int _ProfileVal = 0;
        private bool _EndString = false;

        /// <summary>
        /// Unknown header lines are skipped, because the assignment yields false for them, and only
        /// the end-data header sets _NeedToStop. If the first line is not the limit marker, nothing
        /// more is read.
        /// </summary>
        public override void ReadFile(StreamReader sr)
        {
            _NeedToStop = false;
            string s = sr.ReadLine();
            _LineNum++;
            if (IsString(s, CodeType.Limit))
            {
                do
                {
                    s = sr.ReadLine();
                    _LineNum++;
                    if (IsString(s, CodeType.SetUp))
                        ReadSetup(sr);
                    else if (IsString(s, CodeType.String))
                        ReadString(sr);
                    else if (IsString(s, CodeType.Station))
                        ReadStation(sr);
                    else
                        _NeedToStop = IsString(s, CodeType.End);
                } while (_NeedToStop == false && (sr.EndOfStream == false && _ErrorStatus == 0));
            }
        }
    }
}
