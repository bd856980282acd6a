using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Calnoza.Utils.IO;
using Calnoza.WinForms;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Forms;
using Galmevo.SPCommon.Properties;
using QuateLio;

namespace Galmevo.SPCommon {
    /// <summary>
    ///     basic laser reader class. Always use one of the derived classes
    /// </summary>
    public class SPLaserReader {
        /// <summary>
        ///     true if user has setup the site for the profile or resection
        /// </summary>
        protected bool _SurveySet;

        public bool SurveySet {
            get => _SurveySet;
            set => _SurveySet = value;
        }

        /// <summary>
        ///     true if user has select a profile face
        /// </summary>
        protected bool _ProfileSet;

        /// <summary>
        ///     true if we have encountered a problem and need to stop
        /// </summary>
        protected bool _NeedToStop;

        /// <summary>
        ///     true if we are at the start of a new line
        /// </summary>
        protected bool _StartOfLine;

        protected bool _FirstPoint;
        protected bool _IsBackSight;

        protected SPBlast _Blast;

        protected string _Filename;

        public string Filename {
            get => _Filename;
            set => _Filename = value;
        }

        protected string _InstrumentName;

        protected int _InstrumentCode;
        protected int _ErrorStatus;
        protected int _CurrentDataMode;
        protected int _FaceCount;
        protected int _HoleCount;
        protected int _ProfileCount;
        protected int _ResectionCount;
        protected int _PointCount;
        private double[] _TargetHeights = new double[3];
        protected char _LastBadChar;
        protected int _CurrentProfile;
        protected string _CurrentInstrumentDate;
        protected SurveyReading _CurrentSurveyRead;
        protected SPSurveyStationClass _CurrentSurveyStation;
        protected SPSurveyStationClass _BlastSurveyPoint;
        protected BaseEntity _CurrentEntity;
        protected T3DVector _CurrentPoint;
        protected List<SPSurveyStationClass> _SurveyStations = new List<SPSurveyStationClass>();
        /// <summary>
        ///     Gets or sets the number of lines read in the file (used
        ///     for error display)
        /// </summary>
        protected int _LineNum;

        /// <summary>
        ///     Gets or sets the number of characters read in the file (used
        ///     for error display)
        /// </summary>
        protected int _CharNum;

        /// <summary>
        ///     number of lines in the file (faces in file)
        /// </summary>
        public int FaceCount => _FaceCount;

        /// <summary>
        ///     Number of points (includes faces, baselines, backsights)
        /// </summary>
        public int PointCount => _PointCount;

        public string InstrumentName {
            get => _InstrumentName;
            set => _InstrumentName = value;
        }


        public int InstrumentCode {
            get => _InstrumentCode;
            set => _InstrumentCode = value;
        }

        /// <summary>
        ///     Error status from reader - default NoError
        /// </summary>
        public int ErrorStatus {
            get => _ErrorStatus;
            set => _ErrorStatus = value;
        }

        public SPBlast Blast {
            get => _Blast;
            set => _Blast = value;
        }

        /// <summary>
        ///     returns current survey station. If null mostly likely the survey was resection
        /// </summary>
        public SPSurveyStationClass CurrentSurveyStation => _CurrentSurveyStation;

        /// <summary>
        ///     Returns true if current survey station has a baseline (ie. More than 1 points in station)
        /// </summary>
        public bool HasBaseline {
            get {
                // The flag is recalculated on each read; this throws when no station is current.
                _CurrentSurveyStation.SetHasBaseline();
                return _CurrentSurveyStation.HasBaseline;
            }
        }

        public SPLaserReader() { }

        public SPLaserReader(SPBlast blast) => _Blast = blast;

        public SPLaserReader(SPBlast blast, string instrumentName) {
            _Blast = blast;
            _InstrumentName = instrumentName;
        }

        public SPLaserReader(SPBlast blast, string instrumentName, int instrumentCode) {
            _Blast = blast;
            _InstrumentName = instrumentName;
            _InstrumentCode = instrumentCode;
        }

        /// <summary>
        ///     Displays and allows user to edit the current survey data
        /// </summary>
        public virtual void EditSurveyData(int index) {
            SetSurveyFromCol(index);

            // The blast copy is edited when it exists, so edits made after adding to the blast go
            // to the entity on the blast.
            frmEditRawSurvey.Execute(AppUtils.MainForm, _Blast, _BlastSurveyPoint ?? _CurrentSurveyStation, true);
        }

        public virtual void ProcessSurveyData(int index, double limit, bool autoHoleId) {
            SetSurveyFromCol(index);

            // With no stations loaded there is nothing to calculate.
            if (_CurrentSurveyStation == null) {
                return;
            }

            var surveyStation = _BlastSurveyPoint ?? _CurrentSurveyStation;
            // The baseline flag is refreshed before calculation because edits may have changed the
            // number of points.
            surveyStation.SetHasBaseline();

            var entities = surveyStation.CalculateEntities(limit, autoHoleId);

            // An empty result is not added, so no empty entry reaches the blast.
            if (entities.Count > 0) {
                _Blast.AddSurveyEntities(entities);
            }
        }

        /// <summary>
        ///     Resets some of the local variables to prepare for a new survey
        /// </summary>
        public void SetForNextStation() {
            _CurrentEntity = null;
            _CurrentSurveyRead = null;
            _CurrentSurveyStation = null;
            _BlastSurveyPoint = null;

            _ErrorStatus = 0;
            _ProfileSet = false;
            _ResectionCount = 0;
            _SurveySet = false;
            _NeedToStop = false;
            _StartOfLine = true;
            _FirstPoint = false;
            // Hole numbering restarts at 1 for each station.
            _HoleCount = 1;
            _IsBackSight = false;
            // ErrorStatus goes back to 0, the no error value tested by GetErrorMessage.
            _CurrentDataMode = 0;
        }

        /// <summary>
        ///     adds current survey to the blast
        /// </summary>
        public void AddCurrentSurveyToBlast(int index) {
            _BlastSurveyPoint = new SPSurveyStationClass();
            // index is one based; index 0 or a value above the station count throws.
            _BlastSurveyPoint.AssignData(_SurveyStations[index - 1]);
            // The copy goes on layer 15, which is then locked so the added station cannot be
            // edited on the blast.
            _BlastSurveyPoint.Layer = _Blast.LayerManager.LayerByID(15);
            _Blast.LayerManager.LayerByID(15).Locked = true;

            // The copy, not the stored station, is added so that Reset and DeleteSurveyPoints do
            // not touch entities already on the blast.
            var surveyEntities = new List<BaseEntity> { _BlastSurveyPoint };
            _Blast.AddSurveyEntities(surveyEntities);
        }

        public void DeleteDataFromBlast() { }

        /// <summary>
        ///     deletes the list of survey points (for when this data has already been added to the blast or when
        ///     the user has finsihed with this load
        /// </summary>
        public void DeleteSurveyPoints() {
            _SurveyStations.Clear();
        }

        /// <summary>
        ///     sets the current survey station and data from surveyStations[index - 1]
        /// </summary>
        /// <param name="index"></param>
        public void SetSurveyFromCol(int index) {
            // An empty list leaves the current station unchanged, so later code may still see a
            // null station.
            if (_SurveyStations.Count > 0) {
                var p = _SurveyStations[index - 1];

                // Reselecting the same station is skipped so its blast copy and resection count
                // are not cleared.
                if (p != _CurrentSurveyStation) {
                    SetSurvey(p, false);
                }
            }
        }

        /// <summary>
        ///     sets passed in survey station as the current data
        /// </summary>
        public void SetSurvey(SPSurveyStationClass p, bool ownPoint) {
            if (p == null) {
                return;
            }

            _CurrentSurveyStation = p;

            if (ownPoint) {
                _SurveyStations.Add(p);
            }

            _CurrentEntity = null;
            _CurrentPoint = null;
            // A newly selected station has not been added to the blast yet, so any earlier blast
            // copy no longer applies.
            _BlastSurveyPoint = null;

            // The resection count is cached here; NewResectionSetUp and ResectionSetUp read it
            // again before use.
            _ResectionCount = _CurrentSurveyStation.GetResectionCount();
        }

        public void UndoStationAdd(int index) {
            _Blast.UndoManager.Undo();

            // After undo the blast copy no longer exists, so edits must fall back to the stored
            // station.
            _BlastSurveyPoint = null;
        }

        /// <summary>
        ///     some of the entity properties may have been changed by the user (holename, holenumber etc), so
        ///     reset the survey data and reset this class
        /// </summary>
        public void Reset() {
            // Station state is cleared first, then the list, so no current reference points into a
            // cleared list.
            SetForNextStation();
            DeleteSurveyPoints();
        }

        /// <summary>
        ///     Virtual  method to be overidden in derived classes
        /// </summary>
        public virtual void ReadFile(FileStream fs) {
            // Files are decoded as ASCII; bytes above 127 turn into '?' and fail the numeric
            // parse.
            ReadFile(new StreamReader(fs, System.Text.Encoding.ASCII));
        }

        /// <summary>
        ///     Virtual method to be overidden in derived classes
        /// </summary>
        public virtual void ReadFile(StreamReader sr) {
            // Derived readers must override this; the base class has no file format.
            throw new NotImplementedException();
        }

        /// <summary>
        ///     Must call this to allow the user to select your setup type (Manual, Resection etc)
        /// </summary>
        public bool CheckLocateSurvey(ResectionType type, int index) {
            SetSurveyFromCol(index);

            switch (type) {
                case ResectionType.Resection:
                    // Old resection accepts 2 to 10 points and the new method 2 to 15; these
                    // limits must match ResectionSetUp and NewResectionSetUp.
                    var count = _CurrentSurveyStation?.GetResectionCount() ?? 0;

                    if (count < 2 || count > 10) {
                        return false;
                    }

                    break;

                case ResectionType.ResectionNew:
                    var numPoints = _CurrentSurveyStation?.GetResectionCount() ?? 0;

                    if (numPoints < 2 || numPoints > 15) {
                        return false;
                    }

                    break;
            }

            return true;
        }

        /// <summary>
        ///     sets the survey as per the passed in type (Manual, Resection etc)
        /// </summary>
        public virtual void LocateSurvey(ResectionType type, int index) {
            SetSurveyFromCol(index);

            if (type == ResectionType.Manual) {
                // The chosen setup result decides SurveySet; a cancelled dialog leaves the survey
                // unset.
                _SurveySet = NormalSetUp();
            } else if (type == ResectionType.Resection) {
                _SurveySet = ResectionSetUp();
            } else {
                // Any type other than Manual or Resection is treated as the new resection method.
                _SurveySet = NewResectionSetUp();
            }
        }

        private bool NewResectionSetUp() {
            _ResectionCount = _CurrentSurveyStation?.GetResectionCount() ?? 0;

            if (_ResectionCount < 2 || _ResectionCount > 15) {
                return false;
            }

            return frmNewResectionDlg.Execute(AppUtils.MainForm, _Blast.SurveyStations, _CurrentSurveyStation,
                _BlastSurveyPoint);
        }

        private bool ResectionSetUp() {
            _ResectionCount = _CurrentSurveyStation?.GetResectionCount() ?? 0;

            if (_ResectionCount < 2 || _ResectionCount > 10) {
                return false;
            }

            return frmResectionDlg.Execute(AppUtils.MainForm, _Blast, _CurrentSurveyStation, _BlastSurveyPoint,
                _ResectionCount);
        }

        /// <summary>
        ///     confirms survey station setup
        /// </summary>
        private bool NormalSetUp() {
            // This throws when no station is current, because FaceCode is read to build the title.
            if (!frmMDLSurveyStationDetails.Execute(AppUtils.MainForm, _Blast, _CurrentSurveyStation,
                    string.Format(StrResources.stLaserProfileFace, _CurrentSurveyStation.FaceCode))) {
                // Cancelling the details dialog also asks the reader to stop.
                _NeedToStop = true;
                return false;
            }

            return true;
        }

        public int GetSurveyCount() => _SurveyStations.Count;

        public virtual string OpenFileTitle() => StrResources.stLaserTitle;

        public virtual string OpenFileFilter() => Utilities.BuildFilterAllFiles(StrResources.stLaserFiles, "*.DAT");

        public virtual string OpenFileExt() => "DAT";

        public string GetErrorMessage() {
            string str = null;

            // Returns null when there is no error; line and character position come from the
            // counters kept during reading.
            if (ErrorStatus != 0) {
                str = StrResources.stLaserErrorHandler1 + Environment.NewLine;
                str = str + StrResources.stLaserErrorHandler2 + Environment.NewLine;
                str += string.Format(StrResources.stLaserErrorHandler3, _LineNum, _CharNum);
            }

            return str;
        }

        /// <summary>
        ///     reads the first number occurance in a line and adds to the output string
        /// </summary>
        protected bool ReadAndAdd(StreamReader sr, out string s, int num) {
            s = "";

            var x = 0;

            _LastBadChar = '\0';

            // A character counts toward num only if it is a digit or sign; a decimal point or
            // letter outside the skip set ends the read as a failure.
            var number = new[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', '+', '-' };
            // Skipped characters are consumed without counting, so line breaks and quotes between
            // digits are passed over and the field can continue onto the next line.
            var skip = new[] { 'v', 'V', 'r', 'R', 'h', 'H', '"', ' ', '\n', '\r' };

            do {
                var c = StreamReaderUtils.ReadChar(sr);

                var y = Utilities.CharArrayIndexOf(number, c);
                if (y > -1) {
                    s += c;

                    x++;
                } else {
                    var k = Utilities.CharArrayIndexOf(skip, c);
                    if (k > -1) {
                        //ignored char, do nothing
                    } else {
                        // The offending character is kept so the caller can report what stopped
                        // parsing; on success it stays '\0'.
                        _LastBadChar = c;
                        return false;
                    }
                }

                // The counter stops at 1,000,000 so a very large file cannot overflow it;
                // positions past that are reported as 1,000,000.
                if (_CharNum < 1000000) {
                    _CharNum++;
                }
            } while (x != num && !sr.EndOfStream);

            return true;
        }

        /// <summary>
        ///     reads the first number occurance in a line and adds to the output string
        /// </summary>
        protected bool ReadAndAdd(BinaryReader sr, out string s, int num) {
            s = "";

            var x = 0;

            _LastBadChar = '\0';

            // Same character rules as the StreamReader overload, so both readers accept the same
            // field layout.
            var number = new[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', '+', '-' };
            var skip = new[] { 'v', 'V', 'r', 'R', 'h', 'H', '"', ' ', '\n', '\r' };

            do {
                // BinaryReader.ReadChar throws at end of stream, which is why the loop tests
                // Position against Length instead of relying on a sentinel.
                var c = sr.ReadChar();

                var y = Utilities.CharArrayIndexOf(number, c);
                if (y > -1) {
                    s += c;

                    x++;
                } else {
                    var k = Utilities.CharArrayIndexOf(skip, c);
                    if (k > -1) {
                        //ignored char, do nothing
                    } else {
                        _LastBadChar = c;
                        return false;
                    }
                }

                if (_CharNum < 1000000) {
                    _CharNum++;
                }
            } while (x != num && sr.BaseStream.Position < sr.BaseStream.Length);

            return true;
        }
    }
}
