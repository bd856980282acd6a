/*
 * Represents a monitoring location in a blast design. It holds an ID and GUID, alert and limit
 * thresholds for PPV and airblast, measured and predicted values, and the seed data and file names
 * used for vibration modelling. Clone, AssignData, ReadXml and WriteXml each move the same set of
 * fields, so a new field has to be added to all four. When the Owner is an SPBlast, the point
 * lives in that blast's MonitorPoints list, and the blast decides whether predictions are shown as
 * possibly invalid. Pasting clears the GUID, and after pasting a new one is issued.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

using Calnoza.Utils.IO;
using Calnoza.WinForms;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.AVM;
using Galmevo.SPCommon.Properties;
using Galmevo.SPCommon.Vibration;
using QuateLio;
using Galmevo.WinForms;
using StrResources = Galmevo.SPCommon.Properties.StrResources;

namespace Galmevo.SPCommon
{
    [XSerializableAttribute]
    public class SPMonitorPointClass : BasePoint
    {

        /// <summary>
        /// Default label until one is assigned; ToString, CopyText and printed labels all show it.
        /// </summary>
        private string _ID = "A";
        /// <summary>
        /// Identity of the point: new in each constructor, copied by AssignData, read from XML,
        /// cleared on paste and taken from the AVM location's PoiId.
        /// </summary>
        private Guid _GUID;

        private bool _PPVAlertOn;
        private bool _ABAlertOn;

        private double _PPVAlert;
        private double _ABAlert;

        private double _PPVLimit;
        private double _ABLimit;

        private double _PPV;
        private double _AirBlast;
        private string _Notes;

        /// <summary>
        /// Null means no prediction exists, and AddInformation then leaves out that line.
        /// </summary>
        private double? _PredictedVibration;
        private double? _PredictedAirblast;

        /// <summary>
        /// The three modelling objects are created here and filled with defaults in the
        /// constructors. AssignData copies into these existing instances, while ReadXml replaces
        /// them with the deserialized objects.
        /// </summary>
        private VibrationDefaults _VibModelData = new VibrationDefaults(); //EV5.7 vibration modelling
        private AirBlastArray _ABSeedData = new AirBlastArray(); //EV5.7 vibration modelling
        private VibrationArray _VibSeedData = new VibrationArray(); //EV5.7 vibration modelling

        private string _ABSeedFileName = ""; //EV5.7 vibration modelling
        /// <summary>
        /// Persisted under the XML key "SeedFileName", not "VibSeedFileName"; ReadXml and WriteXml
        /// must keep using the same key.
        /// </summary>
        private string _VibSeedFileName = "";
        /// <summary>
        /// CheckDataForTemplate accepts only MonitorSeedType.VectorSum.
        /// </summary>
        private MonitorSeedType _SeedType;

        // constructors 
        public SPMonitorPointClass()
            : base()
        {
            // Both constructors set the same state; the two paths must be kept in step.
            _IsEditableReadOnly = true;
            _GUID = System.Guid.NewGuid();
            // Loads the default vibration model values, so a new point can be modelled before any
            // data is assigned.
            _VibModelData.GetVibrationDefaults();  //EV5.7 vibration modelling
        }

        public SPMonitorPointClass(T3DVector aPt, ILayer alayer)
            : base(aPt, alayer)
        {
            _IsEditableReadOnly = true;
            _GUID = System.Guid.NewGuid();
            _VibModelData.GetVibrationDefaults();  //EV5.7 vibration modelling
        }


        public string ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        public Guid GUID
        {
            get { return this._GUID; }
            set { this._GUID = value; }
        }

        public string Notes
        {
            get { return _Notes; }
            set { _Notes = value; }
        }

        public bool PPVAlertOn
        {
            get { return _PPVAlertOn; }
            set { _PPVAlertOn = value; }
        }
        public bool ABAlertOn
        {
            get { return _ABAlertOn; }
            set { _ABAlertOn = value; }
        }

        public double PPVAlert
        {
            get { return _PPVAlert; }
            set { _PPVAlert = value; }
        }
        public double ABAlert
        {
            get { return _ABAlert; }
            set { _ABAlert = value; }
        }

        public double PPVLimit
        {
            get { return _PPVLimit; }
            set { _PPVLimit = value; }
        }
        public double ABLimit
        {
            get { return _ABLimit; }
            set { _ABLimit = value; }
        }

        public double PPV
        {
            get { return _PPV; }
            set { _PPV = value; }
        }
        public double AirBlast
        {
            get { return _AirBlast; }
            set { _AirBlast = value; }
        }

        public double? PredictedVibration
        {
            get { return _PredictedVibration; }
            set { _PredictedVibration = value; }
        }

        public double? PredictedAirblast
        {
            get { return _PredictedAirblast; }
            set { _PredictedAirblast = value; }
        }

        public string ABSeedFileName
        {
            get { return _ABSeedFileName; }
            set { _ABSeedFileName = value; }
        }
        public string VibSeedFileName
        {
            get { return _VibSeedFileName; }
            set { _VibSeedFileName = value; }
        }

        /// <summary>
        /// Read-only reference; callers change the returned object in place rather than replacing
        /// it.
        /// </summary>
        public VibrationDefaults VibModelData { get { return _VibModelData; } }
        public AirBlastArray ABSeedData { get { return _ABSeedData; } }
        public VibrationArray VibSeedData { get { return _VibSeedData; } }
        public MonitorSeedType SeedType
        {
            get { return _SeedType; }
            set { _SeedType = value; }
        }

        /// <summary>
        /// Returns the ID, so lists and combo boxes holding points show their labels.
        /// </summary>
        public override string ToString()
        {
            return _ID;
        }

        /// <summary>
        /// Checks run in order and the first failure wins. For example, empty vibration seed data
        /// with a non-VectorSum seed type reports only the missing-data message. errorMsg stays
        /// empty on success. The airblast seed data is not checked.
        /// </summary>
        public bool CheckDataForTemplate(out string errorMsg)
        {
            errorMsg = "";

            if (_VibSeedData._Data.Count == 0)
            {
                errorMsg = string.Format(StrResources.stMonitorPointMissingData, this.ID);
                return false;
            }

            if (SeedType != MonitorSeedType.VectorSum)
            {
                errorMsg = string.Format(StrResources.stMonitorPointSeedInG, this.ID);
                return false;
            }

            return true;
        }

        /// <summary>
        /// The new instance first gets its own GUID and defaults. AssignData then overwrites
        /// everything, including the GUID, so the clone shares the source's identity.
        /// </summary>
        public override object Clone()
        {
            SPMonitorPointClass aSeed = new SPMonitorPointClass();
            aSeed.AssignData(this);
            return aSeed;
        }

        /// <summary>
        /// The reader must be an XmlExtendedReader, because the as-cast gives null for any other
        /// reader. Base data is read first, then fields by key in the same layout WriteXml
        /// produces.
        /// </summary>
        public override void ReadXml(System.Xml.XmlReader reader)
        {
            base.ReadXml(reader);

            XmlExtendedReader aReader = reader as XmlExtendedReader;

            _GUID = aReader.ReadGuid("GUID");

            _ID = aReader.ReadString("ID");
            _PPVAlertOn = aReader.ReadBool("PPVAlertOn");
            _ABAlertOn = aReader.ReadBool("ABAlertOn");
            _PPVAlert = aReader.ReadDouble("PPVAlert");
            _ABAlert = aReader.ReadDouble("ABAlert");
            _PPVLimit = aReader.ReadDouble("PPVLimit");
            _ABLimit = aReader.ReadDouble("ABLimit");
            _PPV = aReader.ReadDouble("PPV");
            _AirBlast = aReader.ReadDouble("AirBlast");
            _Notes = aReader.ReadString("Notes");
            _VibModelData = (VibrationDefaults)aReader.ReadObjectValue("VibModelData");
            _ABSeedData = (AirBlastArray)aReader.ReadObjectValue("ABSeedData");
            _VibSeedData = (VibrationArray)aReader.ReadObjectValue("VibSeedData");
            _ABSeedFileName = aReader.ReadString("ABSeedFileName");
            // Key "SeedFileName" matches what WriteXml writes for the vibration seed file.
            _VibSeedFileName = aReader.ReadString("SeedFileName");
            _SeedType = (MonitorSeedType) aReader.ReadEnum("SeedType", typeof(MonitorSeedType));
            // If the reader yields null, the current value is kept through the ?? operator; after
            // construction that value is null, so the point then has no prediction.
            _PredictedVibration = aReader.ReadNullableDouble("PredictedVibration") ?? _PredictedVibration;
            _PredictedAirblast = aReader.ReadNullableDouble("PredictedAirblast") ?? _PredictedAirblast;
        }

        /// <summary>
        /// The writer must be an XmlExtendedWriter. Keys written here must stay the same as those
        /// ReadXml looks up, or saved files will not load back into the same fields.
        /// </summary>
        public override void WriteXml(System.Xml.XmlWriter writer)
        {
            base.WriteXml(writer);

            XmlExtendedWriter aWriter = writer as XmlExtendedWriter;
            aWriter.WriteValue("GUID", this._GUID);
            aWriter.WriteValue("ID", _ID);
            aWriter.WriteValue("PPVAlertOn", _PPVAlertOn);
            aWriter.WriteValue("ABAlertOn", _ABAlertOn);
            aWriter.WriteValue("PPVAlert", _PPVAlert);
            aWriter.WriteValue("ABAlert", _ABAlert);
            aWriter.WriteValue("PPVLimit", _PPVLimit);
            aWriter.WriteValue("ABLimit", _ABLimit);
            aWriter.WriteValue("PPV", _PPV);
            aWriter.WriteValue("AirBlast", _AirBlast);
            aWriter.WriteValue("Notes", _Notes);
            aWriter.WriteValue("VibModelData", _VibModelData);
            aWriter.WriteValue("ABSeedData", _ABSeedData);
            aWriter.WriteValue("VibSeedData", _VibSeedData);
            aWriter.WriteValue("ABSeedFileName", _ABSeedFileName);
            aWriter.WriteValue("SeedFileName", _VibSeedFileName);

            aWriter.WriteValue("SeedType", _SeedType);
            aWriter.WriteValue("PredictedVibration", _PredictedVibration);
            aWriter.WriteValue("PredictedAirblast", _PredictedAirblast);

        }

        /// <summary>
        /// The source is type-checked before base.AssignData runs, so a wrong type throws
        /// ArgumentException without changing this object. Scalars are copied by assignment; the
        /// three modelling objects are copied through their own AssignData into the instances this
        /// point already owns.
        /// </summary>
        public override void AssignData(object anObj, QuateLio.UndoManager.AssignDataType assignType)
        {
            SPMonitorPointClass aData = anObj as SPMonitorPointClass;
            if (aData == null)
            {
                throw new ArgumentException("Attempted AssignData from non MonitorPointClass object");
            }

            base.AssignData(anObj, assignType);
            this._GUID = aData._GUID;
            _ID = aData._ID;
            _PPVAlertOn = aData._PPVAlertOn;
            _ABAlertOn = aData._ABAlertOn;
            _PPVAlert = aData._PPVAlert;
            _ABAlert = aData._ABAlert;
            _PPVLimit = aData._PPVLimit;
            _ABLimit = aData._ABLimit;
            _PPV = aData._PPV;
            _AirBlast = aData._AirBlast;
            _Notes = aData._Notes;
            _VibModelData.AssignData(aData._VibModelData);
            _ABSeedData.AssignData(aData._ABSeedData);
            _VibSeedData.AssignData(aData._VibSeedData);
            _ABSeedFileName = aData._ABSeedFileName;
            _VibSeedFileName = aData._VibSeedFileName;
            _SeedType = aData._SeedType;
            _PredictedVibration = aData._PredictedVibration;
            _PredictedAirblast = aData._PredictedAirblast;
        }

        /// <summary>
        /// Gives the list that holds this point: the owning blast's MonitorPoints, or null when the
        /// owner is not an SPBlast.
        /// </summary>
        protected override IList GetCollection()
        {
            if (Owner != null && Owner is SPBlast)
            {
                return ((SPBlast)Owner).MonitorPoints;
            }
            return null;
        }

        // gets a view object for this shape  
        public override IViewObject GetViewObject(IDataView viewer)
        {
            // Only the OpenGL view gets a drawable object; any other viewer gets null, so the
            // point is not drawn there.
            if (viewer is EVOpenGLControl)
            {
                return new SPMonitorPointViewObj(this, viewer);
            }
            return null;
        }

        public override string GetStatusString()
        {
            return StrResources.stMonitorPoint;
        }

        /// <summary>
        /// Builds the info panel text in this order: a header with coordinates, the ID, any
        /// predicted vibration and airblast lines, the base information, and then, if any shown
        /// prediction is flagged, a blank line and a warning. For example, with a valid vibration
        /// prediction and an invalid airblast prediction, only the airblast line uses the asterisk
        /// format, and the warning is added at the end.
        /// </summary>
        public override void AddInformation(List<string> info, int grip)
        {
            info.Add(StrResources.stMonitorPoint + " " + UIEditControlsMgr.ShowCoords(null, Coords.X, Coords.Y, Coords.Z));
            info.Add(_ID);
            var blast = Owner as SPBlast;
            var includesInvalidPredictionWarning = false;
            if (_PredictedVibration.HasValue)
            {
                string formattedVibration = UnitsMgr.DisplayStrWithUnits(_PredictedVibration.Value, UnitType.PPV, "f1");
                // With no SPBlast owner, the prediction is treated as valid, so no asterisk or
                // warning appears.
                var vibrationPredictionIsValid = blast?.VibrationPredictionIsValid() ?? true;
                var labelFormat = vibrationPredictionIsValid ? StrResources.stPredictedVibration : StrResources.stPredictedVibrationWithAsterisk;
                info.Add(string.Format(labelFormat, formattedVibration));
                includesInvalidPredictionWarning = !vibrationPredictionIsValid;
            }

            if (_PredictedAirblast.HasValue)
            {
                string formattedVibration = UnitsMgr.DisplayStrWithUnits(_PredictedAirblast.Value, UnitType.Airblast, "f1");
                var airBlastPredictionIsValid = blast?.AirblastPredictionIsValid() ?? true;
                var labelFormat = airBlastPredictionIsValid ? StrResources.stPredictedAirblast : StrResources.stPredictedAirblastWithAsterisk;
                info.Add(string.Format(labelFormat, formattedVibration));
                // OR-ing keeps a warning already raised by the vibration check.
                includesInvalidPredictionWarning = includesInvalidPredictionWarning || !airBlastPredictionIsValid;
            }

            base.AddInformation(info, grip);

            // Added after the base information, so the warning appears last.
            if (includesInvalidPredictionWarning)
            {
                info.Add(String.Empty);
                info.Add(StrResources.stPredictedAirblastOrVibrationMayBeInvalidWarning);
            }
        }
        // copy text for the clip board
        public override string CopyText()
        {
            // Tab-separated clipboard row: quoted ID, X, Y and Z to three decimals, the monitor
            // point label, and the layer name.
            return string.Format(string.Format("\"{0}\"\t{1:f3}\t{2:f3}\t{3:f3}\t{4}\t{5}",
                _ID, _Coords.X, _Coords.Y, _Coords.Z, StrResources.stMonitorPoint, Layer.Name));
        }

        // edit the monitor point
        public override bool Edit(ToolManager manager, List<BaseEntity> group, IViewObject editViewObj, int grip)
        {
            // Opens the edit dialog for the owner and the selected group. It is read-only only
            // when the owner is an IBlastContext whose Readonly flag is set; any other owner
            // allows editing.
            return frmEditMonitorPoint.Execute(AppUtils.ActiveForm, Owner, group, Owner is Galmevo.CommonDesign.IBlastContext bc && bc.Readonly);
        }

        // renders stuff for printing or bitmaps
        public override void PrintRender(Graphics gr, Rectangle rect, IScalePrintViewport viewport, float screenPrint)
        {
            // Half-length in pixels of each arm of the cross drawn at the point, so each arm spans
            // 4 pixels.
            int zSize = 2; // size of point marker
            // fix up colors
            Color aColor = viewport.BlackAndWhite ? Color.Black : _Layer.LayerColor;
            // In black-and-white output everything is drawn in black; otherwise the layer colour
            // is used for both the cross and the label text.
            using (Pen aPen = new Pen(aColor))
            {
                Point aPoint = viewport.WorldToRect(_Coords, rect);
                // draws coordinates lines
                gr.DrawLine(aPen, aPoint.X - zSize, aPoint.Y, aPoint.X + zSize, aPoint.Y);
                gr.DrawLine(aPen, aPoint.X, aPoint.Y - zSize, aPoint.X, aPoint.Y + zSize);
                if (_Layer.ShowLabels)
                {
                    TextBlock aBlock = TextBlock.CreateLeftBlock();
                    aBlock.Add(ID, aColor, Color.White);
                    aBlock.PrintRender(gr, viewport, aPoint, 0, 0, 0, screenPrint);
                }

                // Drawing at Y minus the image height puts the icon's bottom-left corner on the
                // point, so the icon sits above and to the right of it.
                float imgHeight = Resources.MonitorPoint.Height;
                gr.DrawImage(Resources.MonitorPoint, aPoint.X, aPoint.Y - imgHeight);
            }
        }
        public override void BeforePaste()
        {
            base.BeforePaste();
            // Clearing the GUID here makes AfterPaste issue a new one, so a pasted copy does not
            // share the source point's identity.
            this._GUID = Guid.Empty;
        }
        public override void AfterPaste()
        {
            base.AfterPaste();
            if (this._GUID == Guid.Empty)
            {
                this._GUID = System.Guid.NewGuid();
            }
        }
        /// <summary>
        /// Takes the GUID and name from the AVM location and passes the location on to the
        /// vibration model data. Thresholds, seed data and file names are not changed.
        /// </summary>
        internal void SetFromAvmModellingLocation(AvmModellingLocation poi)
        {

            _GUID = poi.PoiId.Value;
            _ID = poi.Name;
            _VibModelData.SetFromAvmModellingLocation(poi);
        }
    }
}
