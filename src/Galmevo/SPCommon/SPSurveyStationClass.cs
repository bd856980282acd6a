/*
 * Holds one surveyed instrument station in a blast: its raw polar readings, instrument and target
 * settings and resection primitives, which it saves and loads as XML and copies by AssignData. It
 * also draws itself as a triangle and turns its readings into drawing entities. CalculateEntities
 * drives that conversion: it may prompt for instrument height, lets each profile-84 reading shift
 * the station's Z, then passes every reading to CalcEntities_CalcValues. That method turns the
 * reading into a 3D point with GetPointFromRawData, makes an entity by profile code in
 * CreateEntity, puts it on a layer with SetLayer and fills it. The private _Current* fields carry
 * state from reading to reading, so readings must be handled in their stored order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using DevExpress.XtraEditors;
using Calnoza.Utils;
using Calnoza.Utils.IO;
using Calnoza.WinForms;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Classes;
using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Forms;
using Galmevo.SPCommon.Classes;
using Galmevo.SPCommon.Forms;
using Galmevo.SPCommon.Properties;
using QuateLio;
using Galmevo.WinForms;
using Point = System.Drawing.Point;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// Serialized through ReadXml and WriteXml below; the station is a BasePoint whose Coords is
    /// the instrument position that every reading is measured from.
    /// </summary>
    [XSerializable]
    public class SPSurveyStationClass : BasePoint
    {
        /// <summary>
        /// Kind of entity the reading loop is filling; CalcEntities_CalcValues switches on it to
        /// decide how the current point is stored.
        /// </summary>
        private enum SurveyEntity
        {
            Polyline = 0,
            Point    = 1,
            BlastHole,
            BaseLine,
            SurveyStation,
            BlastHole_NoRow,
            Elevation,
            Delaunay
        }

        #region Data

        /// <summary>
        /// Readings in measurement order; AddSurveyReading appends and CalculateEntities replays
        /// them in this order. A reading's Profile code picks the entity it makes, and 0 means
        /// continue the previous code.
        /// </summary>
        private List<SurveyReading> _RawData = new List<SurveyReading>();
        private bool                _HasBaseLine;

        /// <summary>
        /// AddResectionData refills this instance in place, while ReadXml and AssignData swap in a
        /// new one and fall back to an empty object rather than null.
        /// </summary>
        private Classes.StreamableResection _ResectionData = new Classes.StreamableResection();

        /// <summary>
        /// Chooses the layer table in SetLayer and is built into baseline IDs and marker names.
        /// </summary>
        private int    _FaceCode          = 0;
        private int    _InstrumentCode    = 0;
        private int    _ID                = 0;
        /// <summary>
        /// Raises the start of every shot in GetPointFromRawData; CalculateEntities asks for it
        /// when the readings are EasyVector data.
        /// </summary>
        private double _InstrumentHeight  = 0;
        private double _Correction        = 0;
        private double _TargetHeight1     = 0;
        private double _TargetHeight2     = 0;
        private double _TargetHeight3     = 0;
        private string _InstrumentDate    = "";
        private string _Comment           = "";
        private string _Name              = "";
        /// <summary>
        /// 3D point of the reading being processed; the baseline code uses it as an end point and
        /// then clears it.
        /// </summary>
        private       T3DVector _CurrentPoint;
        /// <summary>
        /// True after StartBaseline has made a baseline that has no start point yet; the next
        /// baseline reading records the start and clears this.
        /// </summary>
        private       bool      _StartLine;
        private       T3DVector _BaselineStart;
        /// <summary>
        /// Set at the start of each CalculateEntities run, so the first finished baseline gets
        /// station IDs 59 and 58 without a dialog.
        /// </summary>
        private       bool      _First99Code = false;
        /// <summary>
        /// Profile of the last reading with a non-zero code; blank readings (profile 0) keep using
        /// it.
        /// </summary>
        private       int              _CurrentProfile;
        private       SurveyEntity     _CurrentDataMode;
        /// <summary>
        /// Entity being built; for codes 90 and above it is kept between readings, so following
        /// blank readings add to it.
        /// </summary>
        private       BaseEntity       _CurrentEntity;
        private       SPBaseline       _CurrentBaseline;
        private       ILayer           _CurrentLayer;
        private       ILayer           _LastLayer;
        /// <summary>
        /// Running hole number within a row: reset to 1 by a coded hole reading and raised by one
        /// on each blank reading.
        /// </summary>
        private       int              _IDCount;
        /// <summary>
        /// Filled by the floor elevation dialog in AdjustForElevationPoint; _UseAsFloor also
        /// decides whether grade pegs made later are registered as the floor surface.
        /// </summary>
        private       double           _ElevationTargetHeight;
        private       bool             _UseAsFloor;
        /// <summary>
        /// Hole design asked for once, then reused for every hole this station makes, across calls
        /// to CalculateEntities.
        /// </summary>
        private       HoleDesignData   _DefaultHoleData;
        /// <summary>
        /// Last point kept by the spacing filter in CalcEntities_CalcValues; cleared whenever a
        /// coded reading starts a new run.
        /// </summary>
        private       T3DVector        _LastScanPoint;

        #endregion

        #region Properties

        public Classes.StreamableResection ResectionData => _ResectionData;

        #endregion

        #region Constructors

        public SPSurveyStationClass() 
        {
            // Target heights start from the blast's user settings when the current context is an
            // SPBlast, otherwise at zero.
            if (BlastContext.Context is SPBlast)
            {
                _TargetHeight1 = (BlastContext.Context as SPBlast).UserSettings.TargetHeight1;
                _TargetHeight2 = (BlastContext.Context as SPBlast).UserSettings.TargetHeight2;
                _TargetHeight3 = (BlastContext.Context as SPBlast).UserSettings.TargetHeight3;
            }
            else
            {
                _TargetHeight1 = 0.0;
                _TargetHeight2 = 0.0;
                _TargetHeight3 = 0.0;
            }
        }

        /// <summary>
        /// Same target-height defaults as the parameterless constructor, after the base places the
        /// point at aPt on alayer.
        /// </summary>
        public SPSurveyStationClass(T3DVector aPt, ILayer alayer) : base(aPt, alayer) 
        {
            if (BlastContext.Context is SPBlast)
            {
                _TargetHeight1 = (BlastContext.Context as SPBlast).UserSettings.TargetHeight1;
                _TargetHeight2 = (BlastContext.Context as SPBlast).UserSettings.TargetHeight2;
                _TargetHeight3 = (BlastContext.Context as SPBlast).UserSettings.TargetHeight3;
            }
            else
            {
                _TargetHeight1 = 0.0;
                _TargetHeight2 = 0.0;
                _TargetHeight3 = 0.0;
            }
        }

        #endregion

        #region Properties

        // Data passed from old SurveyStation object. Should not be used any more.
        public List<SurveyReading> RawData { get { return _RawData; } }

        public int ID { get { return _ID; } set { _ID = value; } }
        public double TargetHeight1 { get { return _TargetHeight1; } set { _TargetHeight1 = value; } }
        public double TargetHeight2 { get { return _TargetHeight2; } set { _TargetHeight2 = value; } }
        public double TargetHeight3 { get { return _TargetHeight3; } set { _TargetHeight3 = value; } }
        public string Comment { get { return _Comment; } set { _Comment = value; } }
        public string Name { get { return _Name; } set { _Name = value; } }
        public double Correction { get { return _Correction; } set { _Correction = value; } }
        public int FaceCode { get { return _FaceCode; } set { _FaceCode = value; } }
        public double InstrumentHeight { get { return _InstrumentHeight; } set { _InstrumentHeight = value; } }
        public string InstrumentDate { get { return _InstrumentDate; } set { _InstrumentDate = value; } }
        public int InstrumentCode { get { return _InstrumentCode; } set { _InstrumentCode = value; } }
        /// <summary>
        /// Changed only by SetHasBaseline, ReadXml and AssignData; adding readings does not update
        /// it.
        /// </summary>
        public bool HasBaseline { get { return _HasBaseLine; } }

        #endregion

        #region Functions

        public void AddResectionData(IEnumerable<SPResectionPrimitive> primitives)
        {
            // Marks the station as using its own states and as immobile, then replaces the old
            // primitives rather than merging with them.
            UseOwnStates = true;
            Immobile = true;

            _ResectionData.Primitives.Clear();
            _ResectionData.Primitives.AddRange(primitives);
        }

        public void AddSurveyReading(SurveyReading reading)
        {
            // The reading is handed the station's Coords as its start point.
            _RawData.Add(reading);
            reading.AssignStart(Coords);
        }

        public double DefaultTargetHeight(int profile)
        {
            // CODE_TARGETHEIGHT_MAP, indexed by profile, picks target slot 1, 2 or 3; any other
            // slot value gives 0.0, so profile must be a valid index into the map.
            switch (frmEditRawSurvey.CODE_TARGETHEIGHT_MAP[profile])
            {
                case 1:
                    return TargetHeight1;
                case 2:
                    return TargetHeight2;
                case 3:
                    return TargetHeight3;
                default:
                    return 0.0;
            }
        }

        public void InitSurvey()
        {
            // Drops the readings only; instrument settings, HasBaseline and resection data stay as
            // they were.
            _RawData.Clear();
        }

        public void SetHasBaseline()
        {
            // Recomputed from scratch: true exactly when some reading has profile 99, the baseline
            // code that CreateEntity also handles.
            _HasBaseLine = false;
            if (_RawData == null) return;
            foreach (SurveyReading reading in _RawData)
            {
                if (reading.Profile == 99)
                {
                    _HasBaseLine = true;
                    break;
                }
            }
        }

        // Get the raw data for a specific measurement set
        public T3DVector GetPointFromRawData(SurveyReading p)
        {            
            // Polar shot from the instrument: the start is the station raised by instrument
            // height, and Correction is added to the horizontal angle. Target height is then taken
            // off the end Z, except for EasyVector data. Example: station Z 100, instrument height
            // 1.5 and target height 2 put the start at 101.5; if the shot adds no height, the end
            // lands at 99.5.
            PolarVector pv = new PolarVector();
            pv.StartPt.AssignData(_Coords);
            pv.StartPt.Z += _InstrumentHeight;
            pv.AssignFromAngles(p.HorzAngle() + _Correction, p.VertAngle(), p.Length);
             
            T3DVector endPt = new T3DVector();
            pv.GetEndPoint(endPt);

            // Do not apply the target height if this is Easy Ranger data - this is done internally in the laser
            if (!IsEasyRangerData())
            {
                // Subtract off target height
                endPt.Z -= p.TargetHeight;
            }

            return endPt;
        }

        /// <summary>Block code of a reading taken at a resection station.</summary>
        public const int ResectionProfile = 88;

        /// <summary>
        /// Codes 17 to 59 inclusive are shots to existing station points; both overloads test the
        /// same range.
        /// </summary>
        public static bool IsExistingStation(int profile)
        {
            // Check if this is a block code for an existing station point
            return profile >= 17 && profile <= 59;
        }

        public static bool IsExistingStation(SurveyReading r)
        {
            // Check if this is a block code for an existing station point
            return r.Profile >= 17 && r.Profile <= 59;
        }

        /// <summary>
        /// Returns 0 when there is no list, otherwise the number of readings with codes in the
        /// 17–59 range.
        /// </summary>
        public int GetResectionCount()
        {
            // Counts the number of raw data readings that are block code readings to existing station points.
            if (_RawData == null) { return 0; }
            int result = 0;
            foreach (SurveyReading p in _RawData)
            {
                if (IsExistingStation(p))
                {
                    result++;
                }
            }
            return result;
        }

        public int GetRawCount()
        {
            return _RawData.Count;
        }

        public SurveyReading GetSurveyReading(int index)
        {
            // No bounds check here, so index must be in 0..GetRawCount()-1.
            return _RawData[index];
        }

        public override object Clone()
        {
            // Builds a fresh station, which picks up default target heights, then overwrites all
            // of its state from this one through AssignData.
            SPSurveyStationClass result = new SPSurveyStationClass();
            result.AssignData(this);

            return result;
        }
        #endregion

        #region XML Load/Save

        public override void ReadXml(XmlReader reader)
        {
            // The reader must be an XmlExtendedReader. Each value falls back to the field's
            // current value, and the order must match WriteXml.
            base.ReadXml(reader);
            XmlExtendedReader extreader = reader as XmlExtendedReader;

            extreader.ReadList("RawData", _RawData);
            _HasBaseLine = extreader.ReadBool("HasBaseline", _HasBaseLine);
            _FaceCode = extreader.ReadInt("FaceCode", _FaceCode);
            _InstrumentCode = extreader.ReadInt("InstrumentCode", _InstrumentCode);
            _ID = extreader.ReadInt("ID", _ID);

            _InstrumentHeight = extreader.ReadDouble("InstrumentHeight", _InstrumentHeight);
            _Correction = extreader.ReadDouble("Correction", _Correction);
            _TargetHeight1 = extreader.ReadDouble("TargetHeight1", _TargetHeight1);
            _TargetHeight2 = extreader.ReadDouble("TargetHeight2", _TargetHeight2);
            _TargetHeight3 = extreader.ReadDouble("TargetHeight3", _TargetHeight3);
            _InstrumentDate = extreader.ReadString("InstrumentDate", _InstrumentDate);
            _Comment = extreader.ReadString("Comment", _Comment);
            _Name = extreader.ReadString("Name", _Name);

            // A missing or null ResectionData entry becomes an empty object, so the field is not
            // left null.
            _ResectionData = (Classes.StreamableResection)extreader.ReadObjectValue("ResectionData") ?? new Classes.StreamableResection();
        }

        public override void WriteXml(XmlWriter writer)
        {
            // The writer must be an XmlExtendedWriter; keep element names and order in step with
            // ReadXml.
            base.WriteXml(writer);
            XmlExtendedWriter extwriter = writer as XmlExtendedWriter;

            extwriter.WriteList("RawData", _RawData);
            extwriter.WriteValue("HasBaseline", _HasBaseLine);
            extwriter.WriteValue("FaceCode", _FaceCode);
            extwriter.WriteValue("InstrumentCode", _InstrumentCode);
            extwriter.WriteValue("ID", _ID);

            extwriter.WriteValue("InstrumentHeight", _InstrumentHeight);
            extwriter.WriteValue("Correction", _Correction);
            extwriter.WriteValue("TargetHeight1", _TargetHeight1);
            extwriter.WriteValue("TargetHeight2", _TargetHeight2);
            extwriter.WriteValue("TargetHeight3", _TargetHeight3);
            extwriter.WriteValue("InstrumentDate", _InstrumentDate);
            extwriter.WriteValue("Comment", _Comment);
            extwriter.WriteValue("Name", _Name);

            extwriter.WriteValue("ResectionData", _ResectionData);
        }

        #endregion

        #region AssignData

        public override void AssignData(object anObj, UndoManager.AssignDataType assignType)
        {
            // Only another SPSurveyStationClass is accepted; anything else throws
            // ArgumentException before any state is copied.
            SPSurveyStationClass station = anObj as SPSurveyStationClass;

            if (station == null)
            {
                throw new ArgumentException("Attempted AssignData from non SurveyStationClass object");
            }

            base.AssignData(anObj, assignType);

            // Readings are deep-cloned, so editing the copy's list or readings leaves the source
            // alone.
            _RawData = CalnozaUtils.DeepCloneList(station._RawData);
            _HasBaseLine = station._HasBaseLine;
            _FaceCode = station._FaceCode;
            _InstrumentCode = station._InstrumentCode;
            _ID = station._ID;
            _InstrumentHeight = station._InstrumentHeight;
            _Correction = station._Correction;
            _TargetHeight1 = station._TargetHeight1;
            _TargetHeight2 = station._TargetHeight2;
            _TargetHeight3 = station._TargetHeight3;
            _InstrumentDate = station._InstrumentDate;
            _Comment = station._Comment;
            _Name = station._Name;
            // Resection data is cloned, or replaced by an empty object when the source has none.
            _ResectionData = (Classes.StreamableResection)station._ResectionData?.Clone() ?? new Classes.StreamableResection();

        }

        #endregion

        #region EditMode

        protected override System.Collections.IList GetCollection()
        {
            // A station belongs to a collection only when an SPBlast owns it, and that collection
            // is the blast's SurveyStations list; otherwise the result is null.
            if (Owner != null && Owner is SPBlast)
                return ((SPBlast)Owner).SurveyStations;
            return null;
        }

        public override IViewObject GetViewObject(IDataView viewer)
        {
            // Only the OpenGL view gets a view object; other viewers get null.
            if (viewer is EVOpenGLControl)
                return new SPSurveyStationViewObj(this, viewer);
            else
                return null;
        }

        public override string GetStatusString()
        {
            return string.Format(StrResources.stSurveyPointStatus, Name, ID);
        }

        public override void AddInformation(List<string> info, int grip)
        {
            // Adds the name with formatted coordinates, then the ID, ahead of the base class's
            // lines.
            info.Add(StrResources.stSurveyPoint + " " + Name + " " + UIEditControlsMgr.ShowCoords(null, Coords.X, Coords.Y, Coords.Z));
            info.Add(StrResources.stID + " " + ID.ToString());
            base.AddInformation(info, grip);
        }

        public override string CopyText()
        {
            // Tab-separated X, Y and Z to three decimals, then the survey point label and the
            // layer name; for example 10 and 20.5 print as 10.000 and 20.500.
            return string.Format("{0:f3}\t{1:f3}\t{2:f3}\t{3}\t{4}", _Coords.X, _Coords.Y, _Coords.Z, 
                StrResources.stSurveyPoint,
                Layer.Name);
        }

        public override bool Edit(ToolManager manager, List<BaseEntity> group, IViewObject editViewObj, int grip)
        {
            // With the BlastSurvey feature on, the survey station editor opens on the owning
            // blast; otherwise the generic point dialog opens.
            if (QuateLio.SPFeatures.BlastSurvey)
                return frmEditSurveyStation.Execute(AppUtils.MainForm, Owner as SPBlast, group);

            return
                frmEditPointDlg.Execute(AppUtils.MainForm, Owner, group);
        }

        #endregion

        #region Render
        public string InstrumentType() {
            // Maps the instrument code to a display name; a code not listed gives an empty string.
            switch (_InstrumentCode) {
                case 11: return "Quarryman 1";
                case 12: return "Quarryman 2";
                case 13: return "Quarryman 3";
                case 21: return "Easy Ranger";
                case 31: return "Power Profiler";
                case 41: return "Leica";
                case 51: return "Criterion AutoScan";
                case 61: return "Laser Ace";
            }

            return "";
        }

        public override void PrintRender(Graphics gr, Rectangle rect, IScalePrintViewport viewport, float screenPrint)
        {
            // Draws an upward triangle whose corners sit 4 units from the projected point:
            // bottom-left to top, top to bottom-right, then bottom-right back to bottom-left,
            // making it 8 units wide.
            float         halfAY = 4;
            // Black in black-and-white output, otherwise the layer colour; the same colour is used
            // for the outline and the label.
            System.Drawing.Color penColor = viewport.BlackAndWhite ? System.Drawing.Color.Black : _Layer.LayerColor;
            using (Pen aPen = new Pen(penColor))
            {
                Point aVertex = viewport.WorldToRect(_Coords, rect);

                gr.DrawLine(aPen, new System.Drawing.PointF(aVertex.X - halfAY, aVertex.Y + halfAY), new System.Drawing.PointF(aVertex.X, aVertex.Y - halfAY));
                gr.DrawLine(aPen, new System.Drawing.PointF(aVertex.X, aVertex.Y - halfAY), new System.Drawing.PointF(aVertex.X + halfAY, aVertex.Y + halfAY));
                gr.DrawLine(aPen, new System.Drawing.PointF(aVertex.X + halfAY, aVertex.Y + halfAY), new System.Drawing.PointF(aVertex.X - halfAY, aVertex.Y + halfAY));

                // The name is drawn at the station's position only when the layer shows labels.
                if (_Layer.ShowLabels)
                {
                    using (System.Drawing.Brush brush = new System.Drawing.SolidBrush(penColor))
                    {
                        gr.DrawString(_Name, viewport.TextPrintFont, brush, aVertex);
                    }
                }
            }
        }

        #endregion

        public bool IsEasyRangerData() {
            // Tests only the first reading; if it is an EasyVector the whole list is treated that
            // way, which skips target-height subtraction and makes CalculateEntities prompt for
            // instrument height.
            return _RawData != null && _RawData.Count > 0 && (_RawData[0] is EasyVector);
        }
        #region Calculation of Entities

        public void ClearEmptyReadings()
        {
            // The index advances only when a reading is kept, so back-to-back removals are not
            // skipped: lengths 0, 0.005 and 3.2 leave just the 3.2 reading.
            int i = 0;
            while (i < _RawData.Count)
            {
                if (Math.Abs(GetSurveyReading(i).Length) < 0.01)
                    _RawData.RemoveAt(i);  // protect blast app from tape readings of zero
                else
                    i++;
            }
        }

        private BaseEntity CreateEntity(SurveyReading p, List<BaseEntity> aCol)
        {
            // Quarryman doesn't have blank readings anymore so there is no need for this check for QM
            if (p.Profile == 0 && _CurrentProfile >= 90)
                return null;

            // Reached by coded readings and by blank readings under codes below 90. A blank
            // reading under a code of 90 or more returns above before this reset, so the polygon
            // or baseline in progress stays current and takes the point.
            _CurrentEntity = null;

            // Hole codes 1–16: every reading, coded or blank, makes a new hole from the default
            // design data, which is asked for the first time it is needed.
            if (_CurrentProfile >= 1 && _CurrentProfile <= 16 /*scSingleHole*/)
            {
                if (_DefaultHoleData == null)
                {
                    // If the dialog gives no data, a design with a 100.0 diameter is used so holes
                    // can still be built.
                    frmDefaultHoleProps.Execute(AppUtils.MainForm, out _DefaultHoleData, false);
                    if (_DefaultHoleData == null)
                    {
                        _DefaultHoleData = new HoleDesignData();
                        _DefaultHoleData.DrillDiameter = 100.0;
                    }
                }

                _CurrentEntity = new SPHole(new T3DVector(), _DefaultHoleData);
                _CurrentDataMode = SurveyEntity.BlastHole;
                aCol.Add(_CurrentEntity);
            }
            else if (_CurrentProfile >= 17 && _CurrentProfile <= 39 /*scResectionPos*/)
            {
            }
            else if (_CurrentProfile >= 60 /*scFloor3D*/ && _CurrentProfile <= 69)
            {
                // Codes 60–83 and 89 each make one point per reading. Codes 17–59 make no entity,
                // so _CurrentEntity stays null and nothing is added.
                _CurrentEntity = new PointClass();
                _CurrentDataMode = SurveyEntity.Point;
                aCol.Add(_CurrentEntity);
            }
            else if (_CurrentProfile >= 70 /*scSingleMarker*/ && _CurrentProfile <= 79)
            {
                _CurrentEntity = new PointClass();
                _CurrentDataMode = SurveyEntity.Point;
                aCol.Add(_CurrentEntity);
            }
            else if (_CurrentProfile >= 80 /*scDoubleMarker*/ && _CurrentProfile <= 83)
            {
                _CurrentEntity = new PointClass();
                _CurrentDataMode = SurveyEntity.Point;
                aCol.Add(_CurrentEntity);
            }
            else if (_CurrentProfile == 84 /*scElevation*/)
            {
                // Code 84 makes a grade peg whose ID is formatted from the reading's own profile.
                // The peg is registered as the post-blast floor when the last floor elevation
                // dialog asked for that.
                _CurrentEntity = new SPGradePegClass();
                _CurrentDataMode = SurveyEntity.Elevation;
                ((SPGradePegClass)_CurrentEntity).ID = string.Format(StrResources.stSurveyNewGradePeg, p.Profile);
                aCol.Add(_CurrentEntity);

                if (_UseAsFloor)
                {
                    BlastContext.Context.SurfaceMgr.RegisterSurface(SPSurfaceType.PostBlastFloor, _CurrentEntity as ISurface, BlastContext.Context.UndoManager);
                }
            }
            else if (_CurrentProfile >= 85 /*scHoleCenter*/ && _CurrentProfile <= 88)
            {
                // Codes 85–88 ask for a new station ID and name. SetupCode checks, from the code
                // and the entities made so far, whether an ID is free; if none is, a message is
                // shown and no entity is made.
                using (frmSurveyStationIDAndName frmIDAndName = new frmSurveyStationIDAndName())
                {
                    frmIDAndName.Blast = Owner as SPBlast;

                    if (frmIDAndName.SetupCode(_CurrentProfile, aCol))
                    {
                        frmIDAndName.ShowDialog();
                        // The new station starts on this station's layer; SetLayer may replace it
                        // afterwards.
                        _CurrentEntity = new SPSurveyStationClass();
                        _CurrentDataMode = SurveyEntity.SurveyStation;
                        _CurrentEntity.Layer = Layer;

                        ((SPSurveyStationClass)_CurrentEntity).ID = frmIDAndName.NewStationID;
                        ((SPSurveyStationClass)_CurrentEntity).Name = frmIDAndName.NewStationName;
                        aCol.Add(_CurrentEntity);
                    }
                    else
                    {
                        XtraMessageBox.Show(StrResources.stNoMoreStationIDs + " " + _CurrentProfile.ToString());
                    }
                }
            }
            else if (_CurrentProfile == 89/*scSimplePoint*/)
            {
                _CurrentEntity = new PointClass();
                _CurrentDataMode = SurveyEntity.Point;
                aCol.Add(_CurrentEntity);
            }
            else if (_CurrentProfile >= 90 && _CurrentProfile <= 98)
            {
                // Codes 90–98 start a new polygon; later blank readings append to it because
                // _CurrentEntity is kept for these codes.
                _CurrentEntity = new PolylineClass(PolylineClassType.Polygon);
                _CurrentDataMode = SurveyEntity.Polyline;
                aCol.Add(_CurrentEntity);
            }
            else if (_CurrentProfile == 99 /*scBaseline*/)
            {
                // Code 99 starts a new SPBaseline unless _StartLine shows one is still waiting for
                // its start point.
                StartBaseline();
            }
            else
            {
                _CurrentEntity = null;
            }

            return _CurrentEntity;
        }

        private void GetUserSetLayer()
        {
            // The layer dialog appears once per run of readings: CalcEntities_CalcValues clears
            // _CurrentLayer on each coded reading, so following blank readings reuse the choice.
            // The prompt shows the face and profile codes and preselects the last layer chosen. If
            // it is cancelled the entity gets a null layer, and the next reading asks again.
            if (_CurrentLayer == null)
            {
                ILayer aLayer;
                if (frmSelectLayerDlg.Execute(AppUtils.MainForm, string.Format(StrResources.stLayerDlgSurveyPrompt, _FaceCode, _CurrentProfile),
                    Owner.LayerManager as BaseLayerManager, (Owner.LayerManager as BaseLayerManager).GroupByID(1), _LastLayer, false, out aLayer))
                {
                    _CurrentLayer = aLayer;
                    _LastLayer = aLayer;
                }
            }

            _CurrentEntity.Layer = _CurrentLayer;
        }

        private void SetLayer(BaseEntity entity)
        {
            // The layer is picked by face code, then by profile band. Face codes 0–49 use fixed
            // layer IDs for most bands, 50–99 ask the user for most bands, and other face codes
            // leave the layer unchanged.
            if (_CurrentEntity == null) return; // only if entity defined

            if (_FaceCode >= 0 && _FaceCode <= 49)
            {
                // Bands are tested in rising order, so each else-if covers the codes above the
                // previous bound: profile 62 goes to layer 17, 65 to layer 6, and 75 to a
                // user-chosen layer.
                if (_CurrentProfile < 0)
                { // virgin 
                    _CurrentEntity.Layer = Owner.LayerManager.LayerByID(1);
                }
                else if (_CurrentProfile <= 16)
                { // blast
                    _CurrentEntity.Layer = Owner.LayerManager.LayerByID(2);
                }
                else if (_CurrentProfile <= 59)
                { // resection
                  // existing station points go on the survey point layer, not mined face
                    _CurrentEntity.Layer = Owner.LayerManager.LayerByID(15);
                }
                else if (_CurrentProfile <= 64)
                { // 3d tie in
                    _CurrentEntity.Layer = Owner.LayerManager.LayerByID(17);
                }
                else if (_CurrentProfile <= 66)
                { // mis/vio
                    _CurrentEntity.Layer = Owner.LayerManager.LayerByID(6);
                }
                else if (_CurrentProfile <= 69)
                { // 3d tie in
                    _CurrentEntity.Layer = Owner.LayerManager.LayerByID(17);
                }
                else if (_CurrentProfile <= 79)
                { // single/double marker
                    GetUserSetLayer();
                }
                else if (_CurrentProfile <= 84)
                { // elevation
                    _CurrentEntity.Layer = Owner.LayerManager.LayerByID(21);
                }
                else if (_CurrentProfile <= 88)
                { // hole center
                    _CurrentEntity.Layer = Owner.LayerManager.LayerByID(15);
                }
                else if (_CurrentProfile <= 89)
                { // extra Code
                    _CurrentEntity.Layer = Owner.LayerManager.LayerByID(21);
                }
                else if (_CurrentProfile <= 91)
                { // extra code 2 
                    _CurrentEntity.Layer = Owner.LayerManager.LayerByID(21);
                }
                else if (_CurrentProfile <= 93)
                { // cs/eol
                    _CurrentEntity.Layer = Owner.LayerManager.LayerByID(16);
                }
                else if (_CurrentProfile <= 94)
                { // ttp
                    _CurrentEntity.Layer = Owner.LayerManager.LayerByID(18);
                }
                else if (_CurrentProfile <= 98)
                { // p/l ints
                    GetUserSetLayer();
                }
                else if (_CurrentProfile <= 99)
                { // bl
                    _CurrentEntity.Layer = Owner.LayerManager.LayerByID(12);
                }
                else
                { // blast (default)
                    _CurrentEntity.Layer = Owner.LayerManager.LayerByID(1);
                }
            }
            else
            {
                // Face codes 50–99: codes up to 59 go to layer 2 and baselines to layer 12, while
                // every code from 60 to 98 is asked of the user.
                if (FaceCode >= 50 && FaceCode <= 99)
                {
                    if (_CurrentProfile < 0)
                    { // virgin 
                        _CurrentEntity.Layer = Owner.LayerManager.LayerByID(1);
                    }
                    else if (_CurrentProfile <= 59)
                    { // resection
                        _CurrentEntity.Layer = Owner.LayerManager.LayerByID(2);
                    }
                    else if (_CurrentProfile <= 64)
                    { // 3d tie in
                        GetUserSetLayer();
                    }
                    else if (_CurrentProfile <= 66)
                    { // mis/vio
                        GetUserSetLayer();
                    }
                    else if (_CurrentProfile <= 69)
                    { // 3d tie in
                        GetUserSetLayer();
                    }
                    else if (_CurrentProfile <= 79)
                    { // single/double marker
                        GetUserSetLayer();
                    }
                    else if (_CurrentProfile <= 84)
                    { // elevation
                        GetUserSetLayer();
                    }
                    else if (_CurrentProfile <= 89)
                    { // hole center
                        GetUserSetLayer();
                    }
                    else if (_CurrentProfile <= 91)
                    { // conv to guide
                        GetUserSetLayer();
                    }
                    else if (_CurrentProfile <= 93)
                    { // conv to generic
                        GetUserSetLayer();
                    }
                    else if (_CurrentProfile <= 95)
                    { // p/l ints
                        GetUserSetLayer();
                    }
                    else if (_CurrentProfile <= 98)
                    { // routecad
                        GetUserSetLayer();
                    }
                    else if (_CurrentProfile <= 99)
                    { // bl
                        _CurrentEntity.Layer = Owner.LayerManager.LayerByID(12);
                    }
                    else
                    { // blast (default)
                        _CurrentEntity.Layer = Owner.LayerManager.LayerByID(1);
                    }
                }
            }
            // Whatever layer was assigned is locked; with no layer, nothing is locked.
            if (_CurrentEntity.Layer != null)
                _CurrentEntity.Layer.Locked = true;
        }

        private void AdjustForElevationPoint(SurveyReading p)
        {
            // Runs once for each profile-84 reading, and each time opens the floor elevation
            // dialog to get a reference RL and the floor option.
            if (p.Profile != 84) return;// If not Elevation point, no adjustment is needed

            // Get reference data for the RL calculation
            using (frmFloorElevationDlg refDlg = new frmFloorElevationDlg())
            {
                refDlg.ShowDialog();

                _ElevationTargetHeight = Convert.ToDouble(refDlg.spinReferenceRL.Value);
                _UseAsFloor = refDlg.checkUseAsFloor.Checked;
            }

            // Get the Raw elevation for this point
            T3DVector elevationPoint = GetPointFromRawData(p);

            // Adjust elevation by from the elevation value ononly point we read
            if (elevationPoint != null)
            {                
                // Shifts the station so this reading's point lands at the reference RL plus the
                // default collar RL. Example: point Z 105, reference 2 and collar RL 100 give Z -=
                // 3, and the point recomputed from the moved station sits at 102. With several
                // code-84 readings, each shift builds on the one before.
                Coords.Z -= (elevationPoint.Z - _ElevationTargetHeight - BlastContext.Context.SPDefaultValues.DefaultCollarRL);
            }
        }

        private void StartBaseline() //scBaseline
        {
            // Starts a baseline only when nothing is being built and no start point is pending;
            // its ID and marker IDs come from the face code.
            if (_CurrentEntity == null && !_StartLine)
            {
                // first baseline point
                SPBaseline lineObj = new SPBaseline();
                string faceCode = FaceCode.ToString();
                lineObj.ID = StrResources.stFace + " " + faceCode;
                lineObj.LeftMarkerID = StrResources.stLeftMarkerAbbrev + " " + faceCode;
                lineObj.RightMarkerID = StrResources.stRightMarkerAbbrev + " " + faceCode;

                _CurrentEntity = lineObj;
                _CurrentBaseline = lineObj;
                _CurrentDataMode = SurveyEntity.BaseLine;
                _StartLine = true;
            }
        }

        private void CalcEntities_AddPointToBaseline(List<BaseEntity> aCol)
        {
            // The first point of a baseline is only remembered, and the baseline stays current
            // until the second point arrives.
            if (_StartLine)
            {
                _BaselineStart = _CurrentPoint;

                // start a BaseLine
                _StartLine = false;
            }
            else
            {
                // The second point closes the baseline: both of its coordinates are set, and a
                // survey station is made at each end.
                if (_CurrentEntity != null && _CurrentEntity is SPBaseline)
                {
                    // end the baseline
                    ((SPBaseline)_CurrentEntity).CoordsList[0].AssignData(_BaselineStart);
                    ((SPBaseline)_CurrentEntity).CoordsList[1].AssignData(_CurrentPoint);

                    int id1, id2;
                    string name1, name2;

                    // The first baseline of a CalculateEntities run uses fixed IDs 59 and 58 with
                    // default left and right marker names; later baselines ask through the station
                    // ID dialog.
                    if (!_First99Code)
                    {
                        frmSurveyStationIDAndName.Execute(AppUtils.MainForm, Owner as SPBlast, aCol, out id1, out id2, out name1, out name2);
                    }
                    else
                    {
                        id1 = 59;
                        id2 = 58;
                        name1 = StrResources.stLeftMarkerAbbrev + " " + FaceCode.ToString();
                        name2 = StrResources.stRightMarkerAbbrev + " " + FaceCode.ToString();
                    }

                    SPSurveyStationClass aStation = new SPSurveyStationClass();
                    aStation.Layer = Layer;
                    aStation.ID = id1;
                    aStation.Name = name1;
                    aStation.Coords.AssignData(_BaselineStart);
                    aCol.Add(aStation);

                    // The second station sits at the end point. The blast's default bearing then
                    // becomes the baseline bearing plus a quarter turn, and holes made afterwards
                    // take it as their design bearing.
                    aStation = new SPSurveyStationClass();
                    aStation.Layer = Layer;
                    aStation.ID = id2;
                    aStation.Name = name2;
                    aStation.Coords.AssignData(_CurrentPoint);
                    ((SPBlast)Owner).DefaultBearing = ((SPBaseline)_CurrentEntity).Bearing + Math.PI / 2.0; // Set default bearing to be perpendicular to the baseline. This could be changed by the user.
                    aCol.Add(aStation);

                    // Clearing the points and the entity lets the next blank profile-99 reading
                    // start a fresh baseline, so further blank readings pair up into more
                    // baselines.
                    _BaselineStart = null;
                    _CurrentPoint = null;
                    SetLayer(_CurrentEntity);

                    aCol.Add(_CurrentEntity);
                    _CurrentEntity = null;
                    _First99Code = false;
                }
                else
                {
                    // No baseline is being built, so whatever is current is dropped.
                    _CurrentEntity = null;
                }
            }
        }

        /// <summary>
        /// Builds the letter prefix for automatic hole IDs from the current code.
        /// </summary>
        private string SetBlastHoleID()
        {
            if (_CurrentProfile >= 1 && _CurrentProfile <= 16)
            {
                // Codes 1–16 map to letters A–P through 64 + code: code 3 gives 67, which is 'C'.
                // Any other code gives "ZZ".
                char c = Convert.ToChar(64 + _CurrentProfile);
                return c.ToString();
            }
            else
                return "ZZ";
        }
        
        private void CalcEntities_CalcValues(SurveyReading p, List<BaseEntity> aCol, double limit, bool autoHoleId)
        {
            // A blank reading (profile 0) continues the current code. A coded reading switches
            // code, forgets the chosen layer and resets the spacing filter.
            if (p.Profile == 0)
            {
                // If it is a blank code and we are running a baseline, add if the current point is interesting.
                if (_CurrentProfile == 99 && !_StartLine)
                {
                    // Under the baseline code, a blank reading starts another baseline only when
                    // none is in progress.
                    StartBaseline();
                }
            }
            else
            {
                _CurrentProfile = p.Profile;
                _CurrentLayer = null;
                _LastScanPoint = null;
            }

            _CurrentPoint = GetPointFromRawData(p);
            // Spacing filter for blank readings only: with limit 0.5, a blank point 0.3 from the
            // last kept point is skipped entirely. Coded readings, and every reading when limit is
            // 0, pass through.
            if ((limit > 0.0) && (p.Profile == 0) &&
              _LastScanPoint != null && (T3DVector.Distance3D(_LastScanPoint, _CurrentPoint) < limit))
            { // if calc the last point and within limit
                return;
            }
            _LastScanPoint = _CurrentPoint;


            // CreateEntity leaves its result in _CurrentEntity and _CurrentDataMode, which the
            // code below reads.
            CreateEntity(p, aCol);

            if (_CurrentEntity != null)
            {
                // A baseline's layer is set only when it is complete, in
                // CalcEntities_AddPointToBaseline.
                if (_CurrentProfile != 99) SetLayer(_CurrentEntity);

                switch (_CurrentDataMode)
                {
                    case SurveyEntity.BlastHole:
                        {
                            // A coded reading numbers its hole 1 and each following blank reading
                            // adds one, so code 3 followed by two blanks gives holes C1, C2 and C3
                            // when autoHoleId is set.
                            if (p.Profile == 0 || _CurrentProfile >= 90) _IDCount++;
                            else _IDCount = 1;
                            SPHole hole = (SPHole)_CurrentEntity;
                            hole.DesignCoords.AssignData(_CurrentPoint);
                            // Holes take the blast's default bearing, which a finished baseline
                            // sets perpendicular to itself.
                            hole.DesignBearing = ((SPBlast)Owner).DefaultBearing;
                            hole.SliceDir = hole.DesignBearing.Value;

                            _CurrentEntity.Owner = Owner;
                            hole.DrillHole();
                            if (autoHoleId)
                            {
                                hole.HoleID = SetBlastHoleID() + _IDCount.ToString();
                            }
                            else
                            {
                                // Without autoHoleId, IDs come from the design's running
                                // NextHoleID, which moves on by one hole each time.
                                hole.HoleID = BlastContext.Context.SPDesignData.NextHoleID;
                                BlastContext.Context.SPDesignData.NextHoleID = BaseHole.ChangeHoleIDHole(BlastContext.Context.SPDesignData.NextHoleID, 1);
                            }
                            hole.UpdateBestAvailableData(false, false);

                            // Records a snapshot marking the hole as imported laser data.
                            hole.MakeSnapshot(HoleUpdateSource.Import, null, null, "Laser", false);
                        }
                        break;
                    case SurveyEntity.Point:
                    case SurveyEntity.SurveyStation:
                        {
                            // Points and stations must be BasePoint; any other type here throws.
                            if (_CurrentEntity is BasePoint)
                            {
                                ((_CurrentEntity as BasePoint)).Coords.AssignData(_CurrentPoint);
                            }
                            else
                            {
                                throw new Exception("Incompatible entity type created");
                            }
                        }
                        break;
                    case SurveyEntity.BaseLine:
                        CalcEntities_AddPointToBaseline(aCol);
                        break;
                    // Every point, from the coded reading and from each blank reading after it,
                    // becomes a polygon vertex.
                    case SurveyEntity.Polyline:
                        {
                            ((_CurrentEntity as PolylineClass)).CoordsList.Add(_CurrentPoint);
                        }
                        break;
                    case SurveyEntity.Elevation:
                        {
                            if (_CurrentEntity is SPGradePegClass)
                            {
                                (_CurrentEntity as SPGradePegClass).Coords.AssignData(_CurrentPoint);
                                (_CurrentEntity as SPGradePegClass).AfterMove();
                            }
                            else
                            {
                                throw new Exception("Incompatible entity type created");
                            }
                        }
                        break;
                    default:
                        {
                            throw new Exception("Unknown entity type created");
                        }
                }
            }

            // Only codes 90 and above keep their entity for the next reading; below that, each
            // reading yields its own entity.
            if (_CurrentProfile < 90) _CurrentEntity = null;
        }

        // Calculate the entities from the raw data from the survey station
        public List<BaseEntity> CalculateEntities(double limit, bool autoHoleId)
        {
            // Per-run state: the layer dialog preselects layer 1, and the first finished baseline
            // gets the default station IDs.
            _LastLayer = Owner.LayerManager.LayerByID(1);
            _First99Code = true;

            if (IsEasyRangerData())
            {
                // EasyRanger doesn't store instrument height so the user must enter this before calculating
                double defaultHeight = UnitsMgr.IsMetric ? 1.5 : 5.0;
                // The prompt repeats until a non-negative number is entered, and Cancel brings it
                // back too because goodHeight stays false. The suggested value is 1.5 in metric
                // units, otherwise 5.0.
                bool goodHeight;
                do
                {
                    goodHeight = false;
                    string heightStr;
                    if (InputBoxEnh.Show(StrResources.stEasyRangerInstrumentHeight, StrResources.stHeight + " (" + UnitsMgr.UnitStr(UnitType.Length) + ")", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, out heightStr, defaultHeight.ToString("f1"), true, 10) == DialogResult.OK)
                    {
                        goodHeight = (double.TryParse(heightStr, out _InstrumentHeight) && _InstrumentHeight >= 0.0);
                    }
                } while (!goodHeight);
            }

            if (_RawData != null)
            {
                // Resets the entity, code, layer and pending-baseline state left by an earlier run
                // before replaying the readings.
                _CurrentEntity = null;

                _CurrentDataMode = SurveyEntity.Polyline;
                _CurrentProfile = 0;
                _CurrentLayer = null;
                _StartLine = false;

                // All elevation adjustments run before any point is computed, because they move
                // the station Z that GetPointFromRawData starts from; every entity then uses the
                // final station height.
                foreach (SurveyReading item in _RawData)
                {
                    AdjustForElevationPoint(item);
                }

                List<BaseEntity> aCol = new List<BaseEntity>();
                _LastScanPoint = null;

                // Readings go strictly in order, because each one's meaning depends on the code
                // and entity left by those before it.
                foreach (SurveyReading item in _RawData)
                {
                    CalcEntities_CalcValues(item, aCol, limit, autoHoleId);
                }

                return aCol;
            }
            // Returns null, not an empty list, when there is no reading list.
            return null;
        }

        #endregion
    }
}
