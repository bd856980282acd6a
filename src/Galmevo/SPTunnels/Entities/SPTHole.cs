/*
 * Models one borehole in a tunnel blast: its collar and toe geometry, an optional as-drilled
 * (boretrack) track, explosive loading and initiation, and how the hole is labelled, drawn,
 * reported and exported. Geometry comes in through the constructors or the static AddHole
 * factories. These set length, angle and bearing and then call DrillHole, which settles the final
 * length against the floor, the end plane or the bench and recomputes the toe. Most display,
 * report and timing methods reach the owning blast by casting Owner to SPTBlast, IBaseTunnelOwner,
 * IEdevOwner or IHoleVisibilityOwner, so the hole must be attached to a suitable owner before they
 * run. The Edev fields are state shared between methods: SaveInitiators copies them into the old*
 * fields and RestoreInitiators puts them back after the loading is rebuilt. XML read and write
 * handle the same fields in the same order after the base class data.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Xml.Serialization;
using System.Xml;
using System.Drawing;
using System.Windows.Forms;
using Galmevo.EVLibrary;
using Galmevo.SPCommon;
using QuateLio;
using Galmevo.RMLibrary;
using Calnoza.Utils.IO;
using Galmevo.IREDES;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Classes;
using Galmevo.SPReporting;
using Galmevo.SPReporting.Classes;
using Galmevo.SPTunnels.Forms;
using Calnoza.Utils;
using Calnoza.WinForms;
using Galmevo.SPTunnels.ViewObjects;
using Galmevo.WinForms;
using System.Drawing.Drawing2D;
using DevExpress.XtraPrinting;
using System.Text;
using Galmevo.SPTunnels.Classes;
using Galmevo.EVLibrary.Classes;
using Galmevo.SPTunnels.Properties;
using C5;
using System.Linq;
using Galmevo.SPCommon.Classes;
using System.Xml.Schema;
using Galmevo.CommonDesign.Interfaces;

// Holes represent all aspects of a borehole in the 3D world

namespace Galmevo.SPTunnels.Entities
    {
    [XSerializable]

    public partial class SPTHole : BaseHole, IXmlSerializable, ILoadingRulesHoleData, IBlastHoleData, IHoleLoading, IAsDrilled
        {
        /// <summary>
        /// Text used where a value is unknown; it is also the starting value of the text
        /// accumulators and the default of the EdevID and IredesID fields.
        /// </summary>
        private const string UNKNOWN_VALUE = "";
        /// <summary>
        /// Shown in place of a firing time that is unassigned or at or above MAX_FIRING_TIME, and
        /// returned by HoleDelayNumStr when no delay can be given.
        /// </summary>
        private const string UNASSIGNED_TIME = "-";
        /// <summary>
        /// Shown for an electronic detonator whose time is EBS_UNDEF_TIME, that is, one that exists
        /// but has no program time.
        /// </summary>
        private const string UNPROGRAMMED_DET = "";
        /// <summary>
        /// Joins per-charge values such as deck weights and sequences, e.g. weights 1.50 and 2.25
        /// become 1.50,2.25.
        /// </summary>
        private const string TEXT_SEPARATOR = ",";
        /// <summary>
        /// Joins per-initiation-point delay strings in HoleDelayNumStr, e.g. delay numbers 3 and 5
        /// become 3/5.
        /// </summary>
        private const string TEXT_SEPARATOR2 = "/";

        /// <summary>
        /// Edev numbers use -1 for unassigned; HoleDelayNumStr shows an Edev string only when both
        /// major and minor are above -1. ClearEdev, RemoveEbsTiming and RemoveInholeInitiation
        /// reset them to -1.
        /// </summary>
        private int _EdevMajor = -1;
        private int _EdevMinor = -1;
        private string _EdevID = UNKNOWN_VALUE;
        private string _IredesID = UNKNOWN_VALUE;

        /// <summary>
        /// When set, HoleDelayNumStr renders delay numbers that parse as integers in Roman
        /// numerals.
        /// </summary>
        private bool _UseRomanNumerals;

        /// <summary>
        /// Snapshot written by SaveInitiators and read by RestoreInitiators; a null oldDet means
        /// the hole had no initiation point when the snapshot was taken.
        /// </summary>
        private int oldEdevMajor = -1;
        private int oldEdevMinor = -1;
        private string oldEdevID;
        private RMISSelector oldDet;
        /// <summary>
        /// Optional as-drilled track; null means only the design geometry is known, and
        /// AsDrilledCoords and AsDrilledToePt then fall back to the design values.
        /// </summary>
        private SPTAsDrilledClass _AsDrilled = null;

        public bool UseRomanNumerals
            {
            get { return _UseRomanNumerals; }
            set { _UseRomanNumerals = value; }
            }

        public int EdevMajor
            {
            get { return _EdevMajor; }
            set { _EdevMajor = value; }
            }

        public int EdevMinor
            {
            get { return _EdevMinor; }
            set { _EdevMinor = value; }
            }

        public string EdevID
            {
            get { return _EdevID; }
            set { _EdevID = value; }
            }

        public string IredesID
            {
            get
                {
                return _IredesID;
                }
            set
                {
                _IredesID = value;
                }
            }

        /// <summary>
        /// Read-only here; the track is set through AddHoleDeviationData or ReadXml and cleared by
        /// ClearInstanceData or ClearHoleDeviationData.
        /// </summary>
        public SPTAsDrilledClass AsDrilled
            {
            get { return _AsDrilled; }
            }

        /// <summary>
        /// Used by Clone, where only the drill method is set; geometry comes later from AssignData
        /// or ReadXml.
        /// </summary>
        public SPTHole()
            {
            DrillMethod = DrillingMethodType.DrillToFloor;
            }

        /// <summary>
        /// Builds the hole from design data at the given collar; the hole ID, layer and owner are
        /// not set here.
        /// </summary>
        public SPTHole(T3DVector coords, SPTHoleDesignData data)
            {
            InternalCreate(coords, data);
            }

        /// <summary>
        /// The guid is applied after InternalCreate runs, so a caller can give the hole a known
        /// identity instead of the default one.
        /// </summary>
        public SPTHole(T3DVector coords, SPTHoleDesignData data, Guid guid)
            : this(coords, data)
            {
            _Guid = guid;
            }

        /// <summary>
        /// Length, Angle and Diameter are assigned before the loading template is applied through
        /// this hole's ILoadingRulesHoleData view, while Bearing and HoleType are set afterwards,
        /// so reordering these steps changes what the template can see. SliceDir starts equal to
        /// Bearing.
        /// </summary>
        private void InternalCreate(T3DVector coords, SPTHoleDesignData data)
            {
            _Coords.AssignData(coords);
            Length = data.Length;
            Angle = data.Angle;
            Diameter = data.Diameter;
            Loading.AssignTemplate(data.Loading, (ILoadingRulesHoleData)this, 0.001);
            Loading.LoadingFactor = data.LoadingFactor;
            Bearing = data.Bearing;
            SliceDir = data.Bearing;
            HoleType = data.HoleType;
            DrillMethod = data.DrillMethod;
            }

        #region ToString

        /// <summary>
        /// Holds the message from the most recent rejection in IsValidElevation; a successful query
        /// does not clear it.
        /// </summary>
        public string LastError
            {
            get { return _LastError; }
            }

        private string _LastError;

        // Useful for debugging
        public override string ToString()
            {
            // Falls back to the base implementation when the hole has no ID yet.
            if (!string.IsNullOrEmpty(HoleID))
                return HoleID;
            else
                return base.ToString();
            }

        #endregion // ToString

        #region Hole Area

        public double GetIntercept(int intercept)
            {
            return -1000;
            }

        #endregion // Hole Area

        #region Properties

        /// <summary>
        /// Gives the as-drilled collar when boretrack data is present and the design collar
        /// otherwise; AsDrilledToePt applies the same rule to the toe.
        /// </summary>
        public T3DVector AsDrilledCoords
            {
            get
                {
                if (_AsDrilled != null)
                    return _AsDrilled.Coords;
                else
                    return Coords;
                }
            }

        public T3DVector AsDrilledToePt
            {
            get
                {
                if (_AsDrilled != null)
                    return _AsDrilled.ToePt;
                else
                    return ToePt;
                }
            }

        /// <summary>
        /// Collar in project coordinates: the local collar is passed through the project's tunnel
        /// coordinate transform. If the owner is not an SPTBlast or the blast has no project, the
        /// local Coords are returned unchanged.
        /// </summary>
        public T3DVector WorldPt
            {
            get
                {
                SPTBlast blast = Owner as SPTBlast;
                if (blast != null)
                    {
                    SPTProject proj = blast.Project;
                    if (proj != null)
                        {
                        return proj.TunnelCoordinates.TransformPoint(this.Coords);
                        }
                    }


                return Coords;
                }
            }

        #endregion // Properties

        #region Serialization

        /// <summary>
        /// No schema is supplied; reading and writing are done entirely in ReadXml and WriteXml.
        /// </summary>
        XmlSchema IXmlSerializable.GetSchema()
            {
            return null;
            }

        void IXmlSerializable.ReadXml(XmlReader reader)
            {
            // Long hand to avoid deadlock with Hole initiation parsing hole loading
            base.ReadXml(reader);
            // The cast expects the serializer to pass an XmlExtendedReader; with any other reader
            // r is null and the first ReadInt throws.
            XmlExtendedReader r = reader as XmlExtendedReader;

            // Each read falls back to the current field value when the element is absent, so data
            // without these elements keeps the constructor defaults (-1, UNKNOWN_VALUE, false).
            // The order matches WriteXml.
            _EdevMajor = r.ReadInt("EdevMajor", _EdevMajor);
            _EdevMinor = r.ReadInt("EdevMinor", _EdevMinor);
            _EdevID = r.ReadString("EdevID", _EdevID);
            _UseRomanNumerals = r.ReadBool("UseRomanNumeralsIndicator", _UseRomanNumerals);
            _IredesID = r.ReadString("IredesID", _IredesID);
            // A short-format write stores null here, so a hole read back from such data has no
            // boretrack track.
            _AsDrilled = (SPTAsDrilledClass)r.ReadObjectValue("AsDrilled");
            _CollarKnown = r.ReadBool("CollarKnown", _CollarKnown);

            // workaround for bad circle coords, occurred in some projects edited in v1.60 (with digitizer) => v1.61
            if (Double.IsNaN(_Coords.X)) _Coords.X = 0;
            // NaN coordinates are replaced by 0 so that later distance and angle calculations on
            // the collar give numbers instead of propagating NaN.
            if (Double.IsNaN(_Coords.Y)) _Coords.Y = 0;
            if (Double.IsNaN(_Coords.Z)) _Coords.Z = 0;
            }

        void IXmlSerializable.WriteXml(XmlWriter writer)
            {
            // Long hand to avoid deadlock with Hole initiation parsing hole loading
            base.WriteXml(writer);
            // As in ReadXml, the writer must be an XmlExtendedWriter; the values follow the same
            // order that ReadXml reads them in.
            XmlExtendedWriter r = writer as XmlExtendedWriter;

            r.WriteValue("EdevMajor", _EdevMajor);
            r.WriteValue("EdevMinor", _EdevMinor);
            r.WriteValue("EdevID", _EdevID);
            r.WriteValue("UseRomanNumeralsIndicator", _UseRomanNumerals);
            r.WriteValue("IredesID", _IredesID);
            // Short-format output writes null in place of the as-drilled track, so the track is
            // dropped while the other fields are kept.
            if (r.ShortFormat)
                r.WriteValue("AsDrilled", null);
            else
                r.WriteValue("AsDrilled", _AsDrilled);
            r.WriteValue("CollarKnown", _CollarKnown);
            }

        /// <summary>
        /// Drops the per-instance as-drilled data and leaves the design geometry and loading in
        /// place.
        /// </summary>
        public void ClearInstanceData()
            {
            _AsDrilled = null;
            }

        #endregion // Serialization

        #region Copy and Paste

        public override void BeforePaste()
            {
            base.BeforePaste();
            // The identity is cleared before a paste so that, unless something assigns one in
            // between, AfterPaste gives the pasted copy a fresh Guid instead of reusing the
            // source's.
            _Guid = Guid.Empty;
            }

        public override void AfterPaste()
            {
            base.AfterPaste();
            // Not sure how this can happen. ToXml should have saved a valid Guid even if we would have assigned it here.
            // There are cases where this is false, so at least ammend this inconsistency
            if (_Guid == Guid.Empty)
                _Guid = Guid.NewGuid();
            }

        #endregion // Copy and Paste

        #region Locations

        public override T3DVector GetGrip(int grip)
            {
            // The grip index is ignored. The single grip is the toe when the owning blast shows
            // holes reversed and the collar otherwise.
            if (Owner is SPTBlast && (Owner as SPTBlast).ViewHolesReversed)
                return this.ToePt;
            else
                return _Coords;
            }

        public override T3DVector GetPointDownHole(double depth, bool useBoretrack)
            {
            // When boretrack use is requested and data is present, the point is found by stepping
            // the given depth along the straight as-drilled collar-to-toe segment; otherwise the
            // base class computes it from the design path.
            if (useBoretrack && _AsDrilled != null)
                return T3DVector.FindIntermediateAtStep(_AsDrilled.Coords, _AsDrilled.ToePt, (depth));
            else
                return base.GetPointDownHole(depth, useBoretrack);
            }

        #endregion // Locations

        #region Loading

        protected override bool GetUseBackfill()
            {
            // Reports backfill as not used for these holes.
            return false;
            }

        #endregion // Loading

        #region Equality

        public override bool IsExact(IEntity testEntity)
            {
            // Two holes match exactly when the other entity is also an SPTHole with the same
            // HoleType; geometry and loading are not compared.
            if (!(testEntity is SPTHole))
                return false;

            return this.HoleType == (testEntity as SPTHole).HoleType;
            }

        #endregion // Equality

        #region DrillHole

        public override bool DrillHole()
            {
            // An unknown collar is first draped onto the bench surface when one is available, so
            // the depth calculations below start from the draped collar. A known collar stays
            // where it is.
            if ((!_CollarKnown) && BlastContext.Context.SurfaceMgr.BenchSurfaceAvailable)
                {
                BlastContext.Context.SurfaceMgr.DrapePointOnBench(_Coords);
                }

            double endDepth;

            if (DrillMethod == DrillingMethodType.dmAntiAngle)
                {
                // antiangle hole is drilled squarely to end plane

                // In the case where the hole is horizontal or facing away from the
                // profile line, then this calc will give a meaningless (but negative)
                // result
                double costheta = Math.Cos(Angle);

                // Worked example: EndPlane.ZOffset 4 with Angle 0 gives depth 4, and Angle 60
                // degrees (cos 0.5) gives 8. When cos is below 1e-5, meaning horizontal or tilted
                // past horizontal, -1 is used and the clamp below turns it into 0.001.
                if (costheta < 1.0E-05)
                    {
                    endDepth = -1.0;
                    }
                else
                    {
                    // Requires an SPTBlast owner with an EndPlane; dividing by cos(Angle) turns
                    // the plane's offset along the tunnel axis into a slant length along the hole.
                    endDepth = (Owner as SPTBlast).EndPlane.ZOffset / Math.Cos(Angle);
                    }
                }
            else if (DrillMethod == DrillingMethodType.DrillToFloor)
                {
                // default hole is drilled to floor
                // let's do an intersection check with the floor
                T3DVector pt;

                // A floor hit wins: the ray from the collar along Angle and Bearing is tested
                // against the floor, and the depth is the straight distance from the collar to the
                // hit point.
                if (BlastContext.Context.SurfaceMgr.DrapePointOnFloor(_Coords, Angle, Bearing, out pt, 0))
                    {
                    endDepth = T3DVector.Distance3D(_Coords, pt);
                    }
                else
                    {
                    // Without a floor hit the blast sets the depth: its maximum drill length when
                    // it has no end plane, and otherwise the end-plane slant length as in the
                    // anti-angle case.
                    if ((Owner as SPTBlast).EndPlane == null)
                        {
                        endDepth = (Owner as SPTBlast).BlastHeader.MaxDrillLength;
                        }
                    else
                        {
                        endDepth = (Owner as SPTBlast).EndPlane.ZOffset / Math.Cos(Angle);                        
                        }
                    }
                }
            else
                {
                // Any other method keeps its current length
                endDepth = Length;
                }

            // Non-positive depths are clamped to 0.001 so Length stays positive; DesignLength then
            // copies the final Length.
            if (endDepth > 0)
                Length = endDepth;
            else
                Length = 0.001;

            DesignLength = Length;
            Loading.Length = endDepth;

            // The toe is recomputed only after Length is final, so it reflects the new depth.
            CalcToePoints();
            return true;
            }

        protected override IList GetCollection()
            {
            // For s/l zones the collection is owned by the parent blast, but has owner SPTCutOwner
            if (Owner != null && Owner is BaseEntityOwner)
                {
                // An owner that is a BaseEntityOwner is asked first. If it returns null, a blast
                // owner's Nodes list is used, and any other case yields null.
                var ret = (Owner as BaseEntityOwner).GetCollection(this);
                if (ret != null)
                    return ret;
                }

            if (Owner != null && Owner is SPBaseBlast)
                {
                return (Owner as SPBaseBlast).Nodes;
                }
            return null;
            }

        public override void SetNewManager(IEntityOwner newOwner)
            {
            base.SetNewManager(newOwner);
            // Both the design loading and the actual loading are rebound to the resource set of
            // the new owner, whether a blast or a cut owner; other owner types leave both
            // loadings' managers untouched here.
            if (newOwner is SPTBlast)
                {
                SPTBlast blast = newOwner as SPTBlast;
                Loading.SetNewManager(blast.Resources);
                ActualLoading.SetNewManager(blast.Resources);
                }
            else if (newOwner is SPTCutOwner)
            {
                SPTCutOwner cutOwner = newOwner as SPTCutOwner;
                Loading.SetNewManager(cutOwner.Resources);
                ActualLoading.SetNewManager(cutOwner.Resources);
            }
            }

        public override bool CanGroup()
            {
            return true;
            }

        #endregion // DrillHole

        #region Drawing - 3D

        public override IViewObject GetViewObject(IDataView viewer)
            {
            // Only the OpenGL viewer gets a 3D view object for a hole; other viewers get null.
            if (viewer is EVOpenGLControl)
                return new SPTHoleViewObj(this, viewer);
            return null;
            }

        #endregion // Drawing - 3D

        #region Geometry

        public void SetHoleCoordinates(T3DVector coords, T3DVector toeLocation)
            {
            // Calculate drill angle - this can be where the loading is wrong before drill
            _Coords.AssignData(coords);

            // Worked example: collar (0,0,10) and toe (3,0,6) give Length 5, Angle acos(4/5) ≈
            // 0.6435 rad (about 36.9 degrees from vertical), and Bearing π/2 − atan2(0,3) = π/2,
            // so the bearing runs clockwise from +Y. The toe must differ from the collar, since a
            // Length of 0 makes the Acos argument NaN.
            Length = T3DVector.Distance3D(coords, toeLocation);

            Angle = Math.Acos((coords.Z - toeLocation.Z) / Length);

            // It is defaulted to vertical in the -Y direction, i.e. a plan angle of 0, but can still be grid north
            Bearing = (Math.PI / 2) - Math.Atan2((toeLocation.Y - coords.Y), (toeLocation.X - coords.X));
            
            SliceDir = Bearing;

            // DrillHole runs last, so the drill method can replace the length just derived from
            // the toe and recompute the toe. With DrillToFloor or anti-angle methods the given toe
            // position need not survive.
            DrillHole();
            }

        #endregion // Geometry

        #region Text blocks

        public TextBlock GetLeftTextBlock(Color foreColor, Color backColor)
            {
            // The owner must implement both IBaseTunnelOwner and IEdevOwner. A current deck of -1
            // means no deck is selected; otherwise only that index feeds the time columns below.
            var tunnelInterface = Owner as IBaseTunnelOwner;
            var isdeck = ((Owner as IEdevOwner).EdevManager.CurrentDeck != -1);
            var curdeck = (Owner as IEdevOwner).EdevManager.CurrentDeck;

            TextBlock lstr = new TextBlock();
            lstr.LeftBox = true;
            // The format string comes from the user setting, e.g. 2 decimal places gives "F2",
            // which prints 1.5 as 1.50.
            string weightFormatString = "F" + SPTUserSettings.User_ChargeWeightDecimalPlaces;

            if (tunnelInterface.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.ExplosivesPerHole))
                {
                lstr.Add(UnitsMgr.DisplayStr(ExplWeight, UnitType.DeckWeight, weightFormatString), foreColor, backColor);
                }

            // A HoleFiringSequence below 1 counts as not assigned and is shown as UNKNOWN_VALUE.
            if (tunnelInterface.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.hvHoleLoadNumber))
                {
                if (HoleFiringSequence < 1)
                    lstr.Add(UNKNOWN_VALUE, foreColor, backColor);
                else
                    lstr.Add(HoleFiringSequence.ToString(), foreColor, backColor);
                }

            string sstr = UNKNOWN_VALUE;
            string seqstr = UNKNOWN_VALUE;

            // Builds two comma-joined columns with one entry per charge: converted weight and deck
            // sequence. Charges of 1.5 and 2.25 with F2 give "1.50,2.25", and sequences 1 and 2
            // give "1,2"; a negative sequence adds nothing after its separator.
            for (int i = 0; i < Charges.Length; i++)
                {
                if (i != 0) sstr += TEXT_SEPARATOR;
                sstr += UnitsMgr.Convert(Charges[i].ExplWeight, UnitType.DeckWeight).ToString(weightFormatString);

                if (i != 0) seqstr += TEXT_SEPARATOR;
                if (Charges[i].Sequence < 0)
                    seqstr = seqstr ?? ""; //not sure why this hits on occasions but as sequence does not impact tunnel design then wont worry about team tasking to find out at this time.
                else
                    seqstr += Charges[i].Sequence.ToString();
                }


            string istr = HoleDelayNumStr();

            // With no charges, the per-deck weight, sequence and in-hole delay columns are
            // blanked, whatever HoleDelayNumStr returned.
            if (Charges.Length == 0)
                {
                sstr = "";
                seqstr = "";
                istr = "";
                }

            if (tunnelInterface.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.ExplosivesPerDeck))
                lstr.Add(sstr, foreColor, backColor);

            if (tunnelInterface.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.hvDeckNumber))
                lstr.Add(seqstr, foreColor, backColor);

            if (tunnelInterface.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.InholeDelayNumbers))
                lstr.Add(istr, foreColor, backColor);

            // Column 4 = Hole Time(s)
            if (tunnelInterface.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.hvTime))
                if (NominalTime < MAX_FIRING_TIME)
                    lstr.Add(NominalTime.ToString("F0"), Color.Red, backColor);
                else
                    lstr.Add(UNASSIGNED_TIME, Color.Red, backColor);


            // The load-time column shows either the earliest charge time or one entry per
            // initiation point, depending on the ShowFirstTimeOnly design setting.
            if (tunnelInterface.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.hvHoleLoadTime))
                {
                if (BlastContext.Context.SPDesignData.ShowFirstTimeOnly)
                    {
                    // Add minimum time in hole
                    double time = MAX_FIRING_TIME;
                    // Scans for the smallest non-negative NomTime below MAX_FIRING_TIME, limited
                    // to the current deck when one is selected. InitPoints is read with the charge
                    // index, so the two arrays are read in step. Slope becomes "*" when the
                    // winning point is EBS with AutoTime: times 25 and 10, with the second on an
                    // auto-timed EBS point, show "10*".
                    string slope = UNKNOWN_VALUE;
                    for (int i = 0; i < Charges.Length; i++)
                        {
                        if (!isdeck || curdeck==i)
                            { 
                            if (Charges[i].NomTime >= 0 && Charges[i].NomTime < time)
                                {
                                time = Charges[i].NomTime;
                                if (InitPoints[i].EBS)
                                    {
                                    if (InitPoints[i].AutoTime)
                                        slope = "*";
                                    else
                                        slope = "";
                                    }
                                }
                            }
                        }
                    // With no valid time, a loading that contains EBS shows UNPROGRAMMED_DET and
                    // any other loading shows UNASSIGNED_TIME.
                    if (time < MAX_FIRING_TIME)
                        lstr.Add(time.ToString("F0")+slope, foreColor, backColor);
                    else if (Loading.ContainsEBS())
                        lstr.Add(UNPROGRAMMED_DET, foreColor, backColor);
                        else
                            lstr.Add(UNASSIGNED_TIME, foreColor, backColor);
                    }
                else
                    {
                    // Add all delay times
                    for (int i = 0; i < InitPoints.Length; i++)
                        {
                        if (!isdeck || curdeck == i)
                            { 
                            // One entry per initiation point, subject to the same current-deck
                            // filter, using the index of the point.
                            InitPointInfo ip = InitPoints[i];

                            double time;
                            Color clr;
                            string slope = "";
                            // EBS points show their programmed time, with "*" when auto-timed.
                            // Cord-initiated points stay undefined when their mean time is
                            // undefined. Otherwise the point's NomTime is added to the hole's
                            // NominalTime, e.g. 25 + 100 shows 125.
                            if (ip.EBS)
                                {
                                time = ip.InitPt.ProgramTime;
                                if (ip.AutoTime) slope = "*";
                                }
                            else if (ip.CordInit)
                                {
                                if (ip.MeanTime == ISResource.EBS_UNDEF_TIME)
                                    time = ISResource.EBS_UNDEF_TIME;
                                else
                                    time = ip.NomTime + NominalTime;
                                }
                            else
                                {
                                time = ip.NomTime + NominalTime;
                                }

                            // Safety initiation points are drawn in purple and the others in blue.
                            if (ip.Safety)
                                clr = Color.Purple;
                            else
                                clr = Color.Blue;

                            // Undefined times show UNPROGRAMMED_DET, times at or above
                            // MAX_FIRING_TIME show UNASSIGNED_TIME, and the rest show whole
                            // milliseconds plus the slope mark.
                            if (time == ISResource.EBS_UNDEF_TIME)
                                lstr.Add(UNPROGRAMMED_DET, clr, backColor);
                            else if (time >= MAX_FIRING_TIME)
                                lstr.Add(UNASSIGNED_TIME, clr, backColor);
                            else
                                lstr.Add(time.ToString("F0") + slope, clr, backColor);
                            }
                        }
                    }
                }
            // Detonator-count column: only decks with Nonel or Electric explosive contribute, each
            // formatted by HoleLoading.ItemCountString and joined with commas in deck order.
            if (tunnelInterface.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.hvDeckType))
                {
                string tstr = UNKNOWN_VALUE;

                foreach (HoleLoadingDeck deck in Loading.Decks)
                    {
                    if (deck.Explosive != null)
                        {
                        // for electric types sum all the detonators
                        DeckExplosiveType detonatorType = deck.ExplosiveType();
                        if (detonatorType == DeckExplosiveType.Nonel || detonatorType == DeckExplosiveType.Electric)
                            {
                            if (tstr == UNKNOWN_VALUE)
                                tstr = HoleLoading.ItemCountString(deck.NItems);
                            else
                                tstr += TEXT_SEPARATOR + HoleLoading.ItemCountString(deck.NItems);
                            }
                        }
                    }
                lstr.Add(tstr, foreColor, backColor);
                }

            #region Custom Hole Icon Tags
            // The wireless columns need an SPTBlast owner whose default values report wireless.
            // Each list skips initiation points with no Drx or an empty ID and joins the rest with
            // ";".
            var theBlast = Owner as SPTBlast;
            if (tunnelInterface.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.WirelessDrxId))
                if (theBlast.SPDefaultValues.IsWireless())
                    {
                    lstr.Add(string.Join(";", Loading.InitPoints.Where(x => x.Drx != null).Select(x => x.Drx.Abbrev)), foreColor, backColor);
                    }
            if (tunnelInterface.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.WirelessBoosterId))
                if (theBlast.SPDefaultValues.IsWireless())
                    {
                    lstr.Add(string.Join(";", Loading.InitPoints.Where(x => !string.IsNullOrEmpty(x.BoosterID)).Select(x => x.BoosterID)), foreColor, backColor);
                    }
            if (tunnelInterface.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.WirelessDrxId))
                if (theBlast.SPDefaultValues.IsWireless())
                    {
                    lstr.Add(string.Join(";", Loading.InitPoints.Where(x => !string.IsNullOrEmpty(x.DrxID)).Select(x => x.DrxID)), foreColor, backColor);
                    }

            #endregion 

            return lstr;
            }

        /// <summary>
        /// Asks the loading to recompute itself; the hole geometry is not changed here.
        /// </summary>
        public void UpdateLoading()
            {
            Loading.UpdateLoading();
            }

        public TextBlock GetRightTextBlock(Color foreColor, Color backColor)
            {
            // Requires an IBaseTunnelOwner owner. Entries appear in a fixed order (angle, label,
            // diameter, length, bearing), and each appears only when its visibility flag is on.
            var astui = Owner as IBaseTunnelOwner;

            TextBlock rstr = new TextBlock();
            if (astui.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Bearing))
                {
                // The user setting chooses between the horizontal/vertical angle pair and the
                // drill angle/bearing pair. The same switch is used in the bearing entry below, in
                // AddInformation and in GetStatusString.
                if (SPTUserSettings.User_DisplayAnglesHorizontalVertical)
                    rstr.Add(UIEditControlsMgr.DecimalFormatStr("BEARING", HorizontalAngle, UnitType.DrillAngle), foreColor, backColor);
                else
                    rstr.Add(UIEditControlsMgr.DecimalFormatStr("HOLE_ANGLE", Angle, UnitType.DrillAngle), foreColor, backColor);
                }
            
            if (astui.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleLabels))
                rstr.Add(HoleID, foreColor, backColor);

            if (astui.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Diameter))
                rstr.Add(UIEditControlsMgr.DecimalFormatStr("DIAMETER", Diameter, UnitType.Diameter), foreColor, backColor);

            if (astui.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Depth))
                rstr.Add(UIEditControlsMgr.DecimalFormatStr("TUN_HOLE_LENGTH", Length, UnitType.Length), foreColor, backColor);

            if (astui.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Angle))
                {
                if (SPTUserSettings.User_DisplayAnglesHorizontalVertical)
                    rstr.Add(UIEditControlsMgr.DecimalFormatStr("BEARING", VerticalAngle, UnitType.Bearing), foreColor, backColor);
                else
                    rstr.Add(UIEditControlsMgr.DecimalFormatStr("BEARING", Bearing, UnitType.Bearing), foreColor, backColor);
                }

            return rstr;
            }


        #region Hole Delay Display

        // some comparison functions to help out
        public static System.Comparison<SPTHole> HoleDelayComparison = delegate(SPTHole p1, SPTHole p2) { return p1.FirstFiringTime.CompareTo(p2.FirstFiringTime); };

        #endregion

        #endregion // Text blocks

        #region Clone

        public override Object Clone()
            {
            // The copy is made with the parameterless constructor and filled by AssignData, so it
            // holds only what AssignData copies; the private as-drilled track is not among those
            // fields.
            SPTHole hole = new SPTHole();
            hole.AssignData(this);
            return hole;
            }

        public override void AssignData(Object anObj, UndoManager.AssignDataType assignType)
            {
            // Base data is copied before the type check, so a non-SPTHole argument is rejected
            // only after the base class has processed it.
            base.AssignData(anObj, assignType);

            SPTHole hole = anObj as SPTHole;
            if (hole == null)
                throw new ArgumentException("AssignData anObj is not a SPTHole");

            // Only these SPT-specific fields are copied; the old* snapshot and _AsDrilled on the
            // target keep their values.
            _UseRomanNumerals = hole._UseRomanNumerals;
            _EdevMajor = hole._EdevMajor;
            _EdevMinor = hole._EdevMinor;
            _EdevID = hole._EdevID;
            _IredesID = hole._IredesID;
            _CollarKnown = hole._CollarKnown;
            }

        // Note: Edit command now handled by frmEditHoleDlg
        public override bool Edit(ToolManager manager, List<BaseEntity> group, IViewObject editViewObj, int grip)
            {
            // Editing goes through the hole edit dialog for the whole selected group; the tool
            // manager, view object and grip are not used.
            return frmEditHoleDlg.Execute(AppUtils.MainForm, Owner, group);
            }

        public void SaveInitiators()
            {
            // Only the first initiation point's selector is saved, together with the Edev numbers.
            // With no initiation points the snapshot is cleared, so a later RestoreInitiators
            // resets the Edev values instead of restoring them.
            if (Loading.NumInitPoints > 0)
                {
                oldDet = Loading.InitPoints[0].Selector;
                oldEdevMajor = _EdevMajor;
                oldEdevMinor = _EdevMinor;
                oldEdevID = _EdevID;
                }
            else
                oldDet = null;
            }

        public void RestoreInitiators(bool multipleInitPoints = false)
            {
            // Call after SaveInitiators, once the loading has been rebuilt. With no initiation
            // points left, new points are made from the saved selector and Length: one point, or
            // _SaveInitTimes.Length points when multipleInitPoints is set. They go on the last
            // deck when there are several decks and on deck 0 otherwise. If points exist, only the
            // first gets the saved selector back.
            if (oldDet != null)
                {
                int nInit = 1;
                if (Loading.NumInitPoints == 0)
                    {
                    if(multipleInitPoints)
                        nInit = _SaveInitTimes.Length;

                    for (int i = 0; i < nInit; i++)
                        {
                        InitiationPoint newime = new InitiationPoint(oldDet, Length);
                        if (Loading.NumDecks > 1)
                            Loading.AddInitPt(newime, Loading.NumDecks-1);
                        else
                            Loading.AddInitPt(newime, 0);
                        }
                    }
                else
                    InitPoints[0].InitPt.Selector = oldDet;

                _EdevMajor = oldEdevMajor;
                _EdevMinor = oldEdevMinor;
                _EdevID = oldEdevID;
                }
            else
                {
                // Nothing was saved, so the Edev numbers go back to unassigned and ProgramTime to
                // -1.
                _EdevMajor = -1;
                _EdevMinor = -1;
                _EdevID = UNKNOWN_VALUE;
                ProgramTime = -1;
                }
            }

        #endregion // Clone

        #region Query

        public override bool HasInHoleFiringEvent()
            {
            // && binds tighter than ||, so this is true when there are charges and a firing event,
            // or when the loading has any initiation point at all.
            return Charges.Length > 0 && this.HasFiringEvent()
                   || (Loading != null && Loading.NumInitPoints > 0);
            }

        public void RemoveEbsTiming()
            {
            // Every point's program time becomes undefined and the Edev numbers are cleared.
            // In-hole timing is then recomputed before the redraw, so the display shows the new
            // times.
            foreach (var initPt in Loading.InitPoints)
                initPt.ProgramTime = ISResource.EBS_UNDEF_TIME;

            _EdevMajor = -1;
            _EdevMinor = -1;
            _EdevID = UNKNOWN_VALUE;

            CalcInholeTiming();
            InvalidateDisplay();
            }

        public void RemoveInholeInitiation()
            {
            // Points are removed by repeatedly deleting index 0 until none remain, so no loop
            // walks a list that shrinks under it. Timing and display are refreshed afterwards, as
            // in RemoveEbsTiming.
            while (Loading.NumInitPoints > 0) 
                Loading.DeleteInitPt(Loading.InitPoints[0]);

            _EdevMajor = -1;
            _EdevMinor = -1;
            _EdevID = UNKNOWN_VALUE;

            CalcInholeTiming();
            InvalidateDisplay();
            }
        #endregion // Query

        #region Profile utilities

        // IHole interface for profile dialog
        public double CollarRL
            {
            get
                {
                // Elevation of the design collar in local coordinates, not of the as-drilled
                // collar.
                return _Coords.Z;
                }
            }

        public int NumIntercepts
            {
            get { return 0; }
            }

        public void GetProfileData(ProfileDataType aType, out List<XYPoint> series, out double minLimit, out double maxLimit)
            {
            series = new List<XYPoint>();
            minLimit = 0;
            maxLimit = 0;
            }

        #endregion // Profile utilities

        #region Helper methods

        public bool ContainsEdev()
            {
            // A hole counts as Edev when any initiation point's first selector resource has a name
            // containing "edev" in any letter case; points whose selector has no resources are
            // skipped.
            foreach (var ip in Loading.InitPoints)
                {
                if (ip.Selector.Resources.Count > 0 && ip.Selector.Resources[0].Name.ToLower().IndexOf("edev") > -1)
                    return true;
                }
            return false;
            }

        public void ClearEdev()
            {
            // Puts all three Edev fields back into the unassigned state used by RemoveEbsTiming
            // and RemoveInholeInitiation.
            _EdevMajor = -1;
            _EdevMinor = -1;
            _EdevID = UNKNOWN_VALUE;
            }


        public bool IsVoidHole()
        {
          // Requires an IBaseTunnelOwner owner, which decides whether the hole is void.
          return (Owner as IBaseTunnelOwner).IsVoidHole(this);
        }
        private string EdevString()
            {
            // With the major/minor display flag the result is EdevID, a dot and the minor number,
            // e.g. ID "12" with minor 3 gives "12.3"; otherwise the result is just EdevID.
            if ((Owner as IHoleVisibilityOwner).HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.dvBlastTimeMajMin))
                return String.Format("{0}.{1:d}", _EdevID, _EdevMinor);
            else
                return _EdevID;
            }

        public string HoleDelayNumStr()
            {
            // No initiation points gives UNASSIGNED_TIME. An Edev hole shows its Edev string only
            // when both numbers are assigned, and UNASSIGNED_TIME otherwise.
            if (Loading.NumInitPoints == 0)
                return UNASSIGNED_TIME;

            if (ContainsEdev())
                {
                if (_EdevMajor > -1 && _EdevMinor > -1)
                    return EdevString();
                else
                    return UNASSIGNED_TIME;
                }

            // Each point adds its package abbreviation when package codes are visible, and
            // otherwise its delay number, converted by DecimalToRoman when Roman numerals are
            // enabled and the number parses as an integer. Non-numeric delay numbers are kept as
            // written.
            string istr = UNKNOWN_VALUE;
            for (int i = 0; i < Loading.NumInitPoints; i++)
                {
                InitiationPoint initpt = Loading.InitPoints[i];
                if (istr != UNKNOWN_VALUE)
                    istr += TEXT_SEPARATOR2;

                if ((Owner as IBaseTunnelOwner).HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.dvPackageCodes))
                    {
                    istr += initpt.Selector.Abbreviation;
                    }
                else
                    {
                    int delayNum;

                    if (_UseRomanNumerals && Int32.TryParse(initpt.Selector.DelayNumber, out delayNum))
                        istr += CalnozaUtils.DecimalToRoman(delayNum);
                    else
                        istr += initpt.Selector.DelayNumber;
                    }
                }
            return istr;
            }

        #endregion // Helper methods


		#region Information

		// Used in many toolbar tips for holes 
		public override void AddInformation(List<string> info, int grip)
		{
            // Lines are appended in order: ID and type name, collar, geometry, collar/toe pair,
            // loading summary, then per-charge weight, time and absolute-time lines, with empty
            // strings as spacers. HoleTypeNames is indexed directly by HoleType.
            info.Add(string.Format(strResources.stHoleInfo0, HoleID, BlastContext.Context.HoleTypeNames[HoleType]));

            info.Add(UIEditControlsMgr.ShowCoords(null, Coords.X, Coords.Y, Coords.Z));
            info.Add("");

            if (SPTUserSettings.User_DisplayAnglesHorizontalVertical)
                info.Add(string.Format(strResources.stHoleInfo112, 
                    UIEditControlsMgr.DecimalFormatStr("HOLE_LENGTH", Length, UnitType.Length), 
                    UIEditControlsMgr.DecimalFormatStr("BEARING", HorizontalAngle, UnitType.DrillAngle),
                    UIEditControlsMgr.DecimalFormatStr("BEARING", VerticalAngle, UnitType.Bearing),
                    UIEditControlsMgr.DecimalFormatStr("DIAMETER", Diameter, UnitType.Diameter)));
            else
                info.Add(string.Format(strResources.stHoleInfo11,
                    UIEditControlsMgr.DecimalFormatStr("HOLE_LENGTH", Length, UnitType.Length),
                    UIEditControlsMgr.DecimalFormatStr("HOLE_ANGLE", Angle, UnitType.DrillAngle),
                    UIEditControlsMgr.DecimalFormatStr("BEARING", Bearing, UnitType.Bearing),
                    UIEditControlsMgr.DecimalFormatStr("DIAMETER", Diameter, UnitType.Diameter)));
            info.Add("");

            info.Add(string.Format(strResources.stHoleInfo2,
			    	UIEditControlsMgr.ShowCoords(null, _Coords.X, _Coords.Y, _Coords.Z),
			    	UIEditControlsMgr.ShowCoords(null, ToePt.X, ToePt.Y, ToePt.Z)));
            info.Add("");
			
            if (Loading.IsEmpty)
                info.Add(strResources.stHoleInfo10);
            else 
				{
                // An empty template name selects the summary format without a template; both
                // formats show deck, initiation point and charge counts.
                if (Loading.TemplateName == "")
                    info.Add(string.Format(strResources.stHoleInfo111, Loading.NumDecks, Loading.NumInitPoints, Loading.NumberOfCharges()));
				else
                    info.Add(string.Format(strResources.stHoleInfo12,
				                    Loading.TemplateName, Loading.NumDecks, Loading.NumInitPoints, Loading.NumberOfCharges()));

                string deckstr = strResources.stHoleInfo13 + Environment.NewLine;
                string tstr = strResources.stHoleInfo14 + Environment.NewLine;
                string absolutestr = strResources.stHoleInfo17 + Environment.NewLine;
                // For each charge: weight with its sequence in brackets ("?" for -1), nominal
                // time, and mean time with the standard deviation √variance in brackets, e.g. mean
                // 120 with variance 4 gives " 120(2.0)ms". Charges at or above MAX_FIRING_TIME
                // show " - " and " -(-)".
                for (int i = 0; i < Charges.Length; i++)
                    {
                    if (i != 0) deckstr += TEXT_SEPARATOR;
                    deckstr = deckstr + " " +
                            UIEditControlsMgr.DecimalFormatStr("DECK_WEIGHT", Charges[i].ExplWeight, UnitType.DeckWeight) +
                            "[" +
                            (Charges[i].Sequence == -1 ? "?" : Charges[i].Sequence.ToString()) +
                            "]";

                    if (i != 0) tstr += TEXT_SEPARATOR;
                    if (Charges[i].NomTime < MAX_FIRING_TIME) // Check if not QEI
                        tstr += string.Format(" {0:F0}", Charges[i].NomTime, Charges[i].MeanTime);
                    else
                        tstr += " - ";

                    if (i != 0) absolutestr += TEXT_SEPARATOR; 
                    if (Charges[i].NomTime < MAX_FIRING_TIME) // Check if not QEI
                        absolutestr += string.Format(" {0:F0}({1:F1})ms", Charges[i].MeanTime, Math.Sqrt(Charges[i].VarianceTime));
                    else
                         absolutestr += " -(-)";
                    }

                info.Add(deckstr);
                info.Add(tstr);
                info.Add(absolutestr);
                }

            info.Add("");
            }

		// Used for Status Bar
		public override string GetStatusString()
			{
            // HoleType is shown 1-based, so type 0 prints as 1. The angle pair follows the same
            // user setting as the text blocks.
            if (SPTUserSettings.User_DisplayAnglesHorizontalVertical)
                return string.Format(strResources.stHoleStatus1, HoleID, HoleType + 1,
                    UnitsMgr.Convert(Length, UnitType.Length), UnitsMgr.UnitStr(UnitType.Length),
                    UnitsMgr.Convert(Diameter, UnitType.Diameter),
                    UnitsMgr.Convert(HorizontalAngle, UnitType.DrillAngle),
                    UnitsMgr.Convert(VerticalAngle, UnitType.Bearing)
                );

            return string.Format(strResources.stHoleStatus, HoleID, HoleType + 1,
				    UnitsMgr.Convert(Length, UnitType.Length), UnitsMgr.UnitStr(UnitType.Length),
				    UnitsMgr.Convert(Diameter, UnitType.Diameter),
				    UnitsMgr.Convert(Angle, UnitType.DrillAngle),
				    UnitsMgr.Convert(Bearing, UnitType.Bearing));
			}

		#endregion // Information

		#region Drawing

        public override IViewObject GetTimingViewObject(IDataView viewer, object data)
            {
            // data must be a Set<SPHoleVisibilityType>, or the cast throws; only the OpenGL viewer
            // gets a timing view object.
            if (viewer is EVOpenGLControl)
                return new SPTTimingHoleViewObj(this, viewer, (Set<SPHoleVisibilityType>)data);
            return null;
            }



        // Use EDEV deck information for decoupled explosive using EDEV system
        // There may be more than one explosive decoupled, only want to show decks of current selected edev
        public override bool ShowEdevDeck(ChargeInfo charge)
        {
          // Non-EBS charges are shown, and so is every charge when decking mode is off, no deck is
          // selected, or the charge has no initiation point. Otherwise only the charge whose first
          // initiation point index equals the current deck is shown.
          if (!charge.EBS)
            return true;
          if (!(Owner as IEdevOwner).EdevManager.DeckingMode || (Owner as IEdevOwner).EdevManager.CurrentDeck == -1)
            return true;

          if (charge.FirstInitPt == -1)
            return true;

          return (Owner as IEdevOwner).EdevManager.CurrentDeck == charge.FirstInitPt;

        }

        public override bool GetFiringCharge(out T3DVector location, out ChargeInfo charge)
            {
            location = null;
            charge = null;
            // Choosing the charge: the current deck when decking mode has one selected, otherwise
            // FirstFiringCharge, with -1 mapped to 0. An index past the last charge returns false.
            int initCharge = FirstFiringCharge;

            if ((Owner as IEdevOwner).EdevManager.DeckingMode && (Owner as IEdevOwner).EdevManager.CurrentDeck != -1)
              {
              initCharge = (Owner as IEdevOwner).EdevManager.CurrentDeck;
              }

            if (initCharge == -1)
                initCharge = 0;

            if (initCharge >= Charges.Length)
                return false;

            // With no surface ties on the owning blast, a copy of the charge is timed as hole time
            // plus in-hole time for nominal, mean and variance; with UseNomTimesOnly the mean
            // equals the nominal. A hole whose NominalTime is within 1 of MAX_FIRING_TIME returns
            // false.
            if (Owner is SPTBlast && (Owner as SPTBlast).Ties.Count == 0 && Charges.Length > 0)
                {
                // If there are no surface connectors, then assume that all holes return at time zero
                // and calculate firing time of charge directly
                if (NominalTime > BaseNode.MAX_FIRING_TIME - 1) return false;

                charge = new ChargeInfo(Charges[initCharge]);
                charge.NomTime = _NominalTime + charge.NomInholeTime;
                charge.MeanTime = _MeanTime + charge.MeanInholeTime;
                charge.VarianceTime = _Variance + charge.VarianceInholeTime;
                if (BlastContext.Context.SPDesignData.UseNomTimesOnly)
                    charge.MeanTime = charge.NomTime;
                }
            else
                {
                // With ties present, the stored charge is used as it is. It is rejected when the
                // hole has no in-hole firing event or the charge's mean time is within 1 of
                // MAX_FIRING_TIME.
                if (!HasInHoleFiringEvent()) return false;

                charge = Charges[initCharge];
                if (charge.MeanTime > MAX_FIRING_TIME - 1) return false;
                }
            // find midpoint of charge
            double midpt = charge.MidLocation;
            // MidLocation is used as a fraction from collar (0) to toe (1): 0.25 with collar Z 10
            // and toe Z 2 gives Z = 10·0.75 + 2·0.25 = 8. The design collar and toe are used, not
            // the as-drilled track.
            double oneminptmidpt = 1 - midpt;
            location = new T3DVector(Coords.X * oneminptmidpt + ToePt.X * midpt,
                         Coords.Y * oneminptmidpt + ToePt.Y * midpt,
                        Coords.Z * oneminptmidpt + ToePt.Z * midpt);

            return true;
            }

        public int ActiveDeckIndex(int ith)
            {
            // Maps the ith explosive deck to its index in Loading.Decks, skipping empty and
            // stemming decks: for decks [stemming, A, empty, B], ith 0 gives 1, ith 1 gives 3 and
            // ith 2 gives -1.
            int ctr = 0;
            for (int i = 0; i < Loading.NumDecks; i++)
                {
                if (Loading.Decks[i].Explosive != null && !Loading.Decks[i].Explosive.Stemming)
                    {
                    if (ctr == ith)
                        return i;
                    ctr++;
                    }
                }
            return -1;
            }

        public int NumberActiveDecks()
            {
            // Counts the same decks that ActiveDeckIndex walks, so valid ith values run from 0 to
            // this count minus 1.
            return Loading.Decks.Count(deck => deck.Explosive != null && !deck.Explosive.Stemming);
            }

        // Return the InitPoint performed first (in time) on a non-stemming deck that is contiguous to the deck parameter
        public InitiationPoint FirstAdjacentInitiationPoint(HoleLoadingDeck deck)
        {
            // A stemming or empty deck, or a deck that is not in this loading, has no adjacent
            // initiation point.
            if (deck.Explosive == null || deck.IsStemming)
                return null;
            int ix = Loading.Decks.IndexOf(deck);
            if (ix == -1)
                return null;

            // Collects initiation points from the unbroken run of explosive decks that contains
            // the deck: first from the deck downwards, then from the deck above it upwards, each
            // walk stopping at the first empty or stemming deck.
            var deckInitPts = new List<InitiationPoint>();

            // Search downhole of the deck from the collar
            for (int i = ix; i < Loading.NumDecks; i++)
            {
                var downHoleDeck = Loading.Decks[i];

                if (downHoleDeck.Explosive == null || downHoleDeck.IsStemming)
                    break;

                deckInitPts.AddRange(Loading.InitPoints.Where(x => x.DeckInx == i));
            }

            // Search uphole of the deck from the collar
            for (int i = ix - 1; i >= 0; i--)
            {
                var upHoleDeck = Loading.Decks[i];

                if (upHoleDeck.Explosive == null || upHoleDeck.IsStemming)
                    break;

                deckInitPts.AddRange(Loading.InitPoints.Where(x => x.DeckInx == i));
            }

            // The earliest point wins: EBS points are ranked by ProgramTime and the others by the
            // hole's NominalTime plus the selector's NomDelay. OrderBy is stable, so ties keep
            // collection order, and an empty run gives null.
            return deckInitPts.OrderBy(ip => ip.Selector.IsEBS() ? ip.ProgramTime : NominalTime + ip.Selector.NomDelay)
                                .FirstOrDefault();
        }

		// Draw the hole in Data viewer
		public override void PrintRender(Graphics gr, Rectangle rect, IScalePrintViewport viewport, float screenPrint)
			{
            // Nothing is drawn when there is no owner or when the owner's visibility filter hides
            // this hole type and material.
            if (Owner == null || !((Owner as IHoleVisibilityOwner).HoleVisibilityMgr.IsHoleVisible(HoleType, MaterialType, false, 0, CosmosHoleStateFlags.All)))
                return;

            // The base marker size is 1 mm in display units, enlarged 2.5 times when screenPrint
            // is 0.
            float pixSizeDef = GraphicsUnitConverter.Convert(1f, GraphicsUnit.Millimeter, GraphicsUnit.Display);

            if (screenPrint == 0)
                pixSizeDef = pixSizeDef * 2.5F;

            var astui = Owner as IHoleVisibilityOwner;

            // If holecollar is true, then the user wants to see a dot where the hole collar is located
            if (astui.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleCollar))
            {
                // Collar dot fill: the hole type colour when collar colour coding is on, otherwise
                // aqua for a loaded hole, otherwise white. Both outline and fill pass through the
                // viewport's print colour check.
                Color clr = viewport.CheckPrintColor(Layer.LayerColor);
                Color fillColour = Color.White;

				if (SPTUserSettings.User_ColourCodeCollars) 
					fillColour = (Owner as IBaseTunnelOwner).HoleTypeColor[HoleType];
				else if (Loading.IsHoleLoaded())
					fillColour = Color.Aqua;

				fillColour = viewport.CheckPrintColor(fillColour);

                using (Pen pencircle = new Pen(clr))
				using (Brush circlebrush = new SolidBrush(fillColour))
					{
					Point ptCollar = viewport.WorldToRect(_Coords, rect);

					// The dot's bounding box is 2·pixSizeDef+1 wide and high, centred on the
					// projected collar.
					RectangleF rct = new RectangleF(ptCollar.X - pixSizeDef, ptCollar.Y - pixSizeDef, 2*pixSizeDef+1, 2*pixSizeDef+1);
					gr.FillEllipse(circlebrush, rct);
					gr.DrawEllipse(pencircle, rct);
					}
				}

            if (astui.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.hvHoleToe))
            {
                using (Pen pencirclered = EVOpenGLControl.CustomDashPen(Color.Black, (float)Layer.LineWeight, BaseLayer.LayerLineStyle.Dashed))
                {
                    Point ptCollar = viewport.WorldToRect(Coords, rect);
                    Point ptToe = viewport.WorldToRect(ToePt, rect);
                    // Draws NUM_CIRCLE_SEGMENTS+1 dashed lines joining matching points on circles
                    // around the projected collar and toe, which outlines a tube between them; the
                    // <= makes the last line repeat angle 0 at 2π and close the ring.
                    for (int i = 0; i <= EVOpenGLControl.NUM_CIRCLE_SEGMENTS; i++)
                    {
                        double theta = (i * 2 * Math.PI / EVOpenGLControl.NUM_CIRCLE_SEGMENTS);
                        gr.DrawLine(pencirclered, new PointF((ptCollar.X) + pixSizeDef * (float)Math.Cos(theta), (ptCollar.Y) + pixSizeDef * (float)Math.Sin(theta)),
                              new PointF((ptToe.X) + pixSizeDef * (float)Math.Cos(theta), (ptToe.Y) + pixSizeDef * (float)Math.Sin(theta)));
                    }
                }

                // If hvInitiationPoints is true, then the user wants to see a red line where the initiation points are
                if (Charges.Length > 0 && astui.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.hvInitiationPoints))
                    {
                    using (Pen pencirclered = EVOpenGLControl.CustomDashPen(viewport.CheckPrintColor(Color.Red), 2, BaseLayer.LayerLineStyle.Dashed))
                        {
                        T3DVector gp1, gp2;

                        // Each charge is drawn between its start and end depth through
                        // GetPointDownHole with boretrack on, so charges follow the as-drilled
                        // track when one exists and the design line otherwise.
                        for (int i = 0; i < Charges.Length; i++)
                            {
                            gp1 = GetPointDownHole(Charges[i].StartDepth, true);
                            gp2 = GetPointDownHole(Charges[i].EndDepth, true);
                            gr.DrawLine(pencirclered, viewport.WorldToRect(gp1, rect), viewport.WorldToRect(gp2, rect));
                            }
                        }
                    }
            }

            if (astui.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleDrilledTrack))
                {
                // The as-drilled track is drawn as a single straight blue line from its collar to
                // its toe.
                if (_AsDrilled != null)
                    gr.DrawLine(Pens.Blue, viewport.WorldToRect(_AsDrilled.Coords, rect), viewport.WorldToRect(_AsDrilled.ToePt, rect));
                }

            if (Layer.ShowLabels)
                {
                Color labelColour = viewport.CheckPrintColor(Color.Blue);
                // Both label blocks use blue on white and are anchored at the grade point when the
                // collar dot is hidden and grade points are shown, and at the collar otherwise.
                TextBlock tlstr = GetLeftTextBlock(labelColour, Color.White);
                TextBlock trstr = GetRightTextBlock(labelColour, Color.White);

                Point pt;

                if ((!astui.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleCollar))
                        && astui.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.GradePoint))
                    {
                    pt = viewport.WorldToRect(GradePt, rect);
                    }
                else
                    {
                    pt = viewport.WorldToRect(Coords, rect);
                    }

                tlstr.PrintRender(gr, viewport, pt, 0, 0, 0);
                trstr.PrintRender(gr, viewport, pt, 0, 0, 0);
                }
			}

		#endregion // Drawing

        #region DXF Export

        public override bool WriteDXF(StringBuilder sb, int bestColor)
			{
            // DXF File standard stuff
            // point
            // top point has center point coords
            // bottom coord has outer point coords

            // a simple point
            EVDxfHelper.WriteGroup(sb, 0, "POINT");
			// DXF group 8 carries the layer name and groups 10, 20 and 30 carry X, Y and Z,
			// converted to display length units with three decimals.
			EVDxfHelper.WriteGroup(sb, 8, EVDxfHelper.ValidDxfLayerName(Layer.Name));
			EVDxfHelper.WriteGroup(sb, 10, UnitsMgr.Convert(Coords.X, UnitType.Length).ToString("f3"));
			EVDxfHelper.WriteGroup(sb, 20, UnitsMgr.Convert(Coords.Y, UnitType.Length).ToString("f3"));
			EVDxfHelper.WriteGroup(sb, 30, UnitsMgr.Convert(Coords.Z, UnitType.Length).ToString("f3"));
			
            // a blasthole
            EVDxfHelper.WriteGroup(sb, 0, "POLYLINE");
			EVDxfHelper.WriteGroup(sb, 8, EVDxfHelper.ValidDxfLayerName(Layer.Name));
			// 3d polyline
			EVDxfHelper.WriteGroup(sb, 70, "8");
			// Polyline flag 8 marks a 3D polyline, and group 66 set to 1 says vertex entities
			// follow.
			EVDxfHelper.WriteGroup(sb, 66, "1");

            //-------------------------
            // Drill hole
            EVDxfHelper.WriteGroup(sb, 0, "VERTEX");
			EVDxfHelper.WriteGroup(sb, 8, EVDxfHelper.ValidDxfLayerName(Layer.Name));
			EVDxfHelper.WriteGroup(sb, 10, UnitsMgr.Convert(Coords.X, UnitType.Length).ToString("f3"));
			EVDxfHelper.WriteGroup(sb, 20, UnitsMgr.Convert(Coords.Y, UnitType.Length).ToString("f3"));
			EVDxfHelper.WriteGroup(sb, 30, UnitsMgr.Convert(Coords.Z, UnitType.Length).ToString("f3"));
			// Vertex flag 32 marks a 3D polyline vertex; the two vertices are the collar and then
			// the toe, and SEQEND closes the sequence.
			EVDxfHelper.WriteGroup(sb, 70, "32");

            //-------------------------
            // Toe point: Drill position
            EVDxfHelper.WriteGroup(sb, 0, "VERTEX");
			EVDxfHelper.WriteGroup(sb, 8, EVDxfHelper.ValidDxfLayerName(Layer.Name));
			EVDxfHelper.WriteGroup(sb, 10, UnitsMgr.Convert(ToePt.X, UnitType.Length).ToString("f3"));
			EVDxfHelper.WriteGroup(sb, 20, UnitsMgr.Convert(ToePt.Y, UnitType.Length).ToString("f3"));
			EVDxfHelper.WriteGroup(sb, 30, UnitsMgr.Convert(ToePt.Z, UnitType.Length).ToString("f3"));
			EVDxfHelper.WriteGroup(sb, 70, "32");

            //-------------------------
            // the closer;
            EVDxfHelper.WriteGroup(sb, 0, "SEQEND");
			
            return true;
			}

		#endregion // DXF Export

        #region MisfireReports

        public override bool ContainsMisfire()
            {
            // EBS holes count as misfires when any detonator is unprogrammed or the origin node
            // lacks an SPEBSLeadin. Non-EBS holes with more than 0.01 of explosive count as
            // misfires without a pyrotechnic surface lead-in. All other cases fall through to the
            // loading's own check.
            if (ContainsEBS())
                {
                if (ContainsUnProgrammedEBS())
                    return true;

                if (OriginNode == null)
                    return true;

                if (OriginNode.Leadin == null)
                    return true;

                if (! (OriginNode.Leadin is SPEBSLeadin))
                    return true;
                }

            if (!ContainsEBS() && Loading.ExplosiveWeight > 0.01)
                {
                if (!HasPyroSurface())
                    return true;
                }
			return Loading.ContainsMisfire();
            }

        public override bool HasPyroSurface()
            {
            // A pyrotechnic surface exists only when the origin node has a lead-in and that
            // lead-in is an SPLeadin.
            if (OriginNode == null)
                return false;

            if (OriginNode.Leadin == null)
                return false;

            return (OriginNode.Leadin is SPLeadin);
            }

        public override bool IsInstantaneous()
            {
            // Instantaneous requires no loading misfire, a mean time in [0, 9E+06), and a non-EBS
            // charge with zero in-hole time found before any EBS charge. The scan stops at the
            // first charge that decides the result.
            if (Loading.ContainsMisfire())
                return false;

            if (_MeanTime < 9E+06 && _MeanTime >= 0)   // Holes with timers delays so large that are impossible to go off return here
                {
                foreach (ChargeInfo chg in Charges)
                    {
                    if (chg.EBS)
                        return false;

                    if (chg.NomInholeTime == 0) return true;
                    }
                }
            return false;
            }
        #endregion // MisfireReports

        #region Report Item

        protected override void MakeReportItem()
            {
            RPTTunHole repitem = new RPTTunHole();

            repitem.HoleID = HoleID;
            repitem.HoleNumber = HoleInRowID;
            repitem.RowID = RowID;
            // Lengths, diameter, coordinates and angles are stored in display units. The stemming
            // value set next may be replaced in the deck loop below when deck 0 of FinalLoading is
            // a non-pillow stemming deck.
            repitem.Depth = UnitsMgr.Convert(Length, UnitType.Length);
            repitem.Diameter = UnitsMgr.Convert(Diameter, UnitType.Diameter);

            if (Loading.Decks[0].Explosive.Stemming)
                repitem.Stemming = UnitsMgr.Convert(Loading.Decks[0].Length, UnitType.Length);
            else
                repitem.Stemming = 0;

            repitem.Water = UnitsMgr.Convert(AmtWater, UnitType.Length) ?? 0;

            repitem.WetSides = UnitsMgr.Convert(WetSides, UnitType.Length) ?? 0;

            repitem.DesignDepth = UnitsMgr.Convert(DesignLength, UnitType.Length) ?? 0;

            // Calculate the hole's powder factor
            SPTBlast blast = Owner as SPTBlast;
            // Worked example: HoleArea 1.5 and Length 4 give a volume of 6, so an explosive weight
            // of 20 gives a powder factor of about 3.33; a zero volume gives 0 instead of dividing
            // by zero.
            double volume = blast.PowderFactorCalculation.HoleArea(this) * Length;

            double powderfactor = volume == 0 ? 0 : Loading.ExplosiveWeight / volume;
            repitem.PowderFactor = UnitsMgr.Convert(powderfactor, UnitType.PF);
            repitem.BlastedVolume = UnitsMgr.Convert(volume, UnitType.Volume);

            repitem.HoleType = (Owner as SPTBlast).HoleTypeNames[HoleType];

            repitem.Comments = Comment;

            repitem.XCoord = UnitsMgr.Convert(Coords.X, UnitType.Length);
            repitem.YCoord = UnitsMgr.Convert(Coords.Y, UnitType.Length);
            repitem.ZCoord = UnitsMgr.Convert(Coords.Z, UnitType.Length);

            repitem.DrillAngle = UnitsMgr.Convert(Angle, UnitType.DrillAngle);
            repitem.DrillBearing = UnitsMgr.Convert(Bearing, UnitType.Bearing);

            // A hole diagram image is made only when the report's NumHoles value is set and below
            // 1000.
            if (Reporting.Instance["NumHoles"] != null && (int)Reporting.Instance["NumHoles"] < 1000)
                repitem.HoleDiagram = GetHoleDiaJpegStream(100, 600, new Galmevo.CommonDesign.Classes.LoadingChartPrefs());

            repitem.ExplosiveEnergy = Loading.ExplosiveEnergy;

            // Collect max 7 decks and one stemmer
            HoleLoading loading = FinalLoading;
            int ndx = 0;

            // Fills eight fixed slots from FinalLoading, walking decks from the last index to the
            // first. Reaching deck 0 as non-pillow stemming sets Stemming and continues without
            // using a slot, because continue skips ndx++. Slots beyond the deck count get empty
            // values.
            for (int i = 0; i < 8; i++)
                {
                string product = "";
                string unitName = "";
                string unitName1 = "";
                double quantity = 0;
                double quantity1 = 0;
                double tolerance = 0;
                double deckLength = 0;
                double deckStart = 0;
                string abbrv = "";
                bool isPillow = false;
                bool isPackaged = false;
                bool isStemming = false;
                if (i < loading.NumDecks)
                    {
                    HoleLoadingDeck deck = loading.Decks[loading.NumDecks - i - 1];

                    if (i == loading.NumDecks - 1 && deck.IsStemming && deck.DeckType != HoleDeckType.Pillow)
                        {
                        repitem.Stemming = (double)deck.Length;
                        continue;
                        }

                    // Product shows the pack name for packaged explosives and the abbreviation
                    // otherwise. Amounts are length plus weight for stemming, item count plus
                    // weight for packaged, and weight in both columns for bulk.
                    product = deck.Explosive.Packaged ? deck.Explosive.PackName : deck.Explosive.Abbrev;
                    abbrv = deck.Explosive.Abbrev;
                    if (deck.Explosive.Stemming)
                        {
                        unitName = UnitsMgr.UnitStr(UnitType.Length);
                        quantity = UnitsMgr.Convert(deck.Length, UnitType.Length);

                        quantity1 = UnitsMgr.Convert(deck.Weight, UnitType.DeckWeight);
                        unitName1 = UnitsMgr.UnitStr(UnitType.DeckWeight);
                        }
                    else if (deck.Explosive.Packaged)
                        {
                        unitName = UnitsMgr.UnitStr(UnitType.Item);
                        quantity = deck.NItems;

                        unitName1 = UnitsMgr.UnitStr(UnitType.DeckWeight);
                        quantity1 = UnitsMgr.Convert(deck.Weight, UnitType.DeckWeight);
                        }
                    else
                        {
                        unitName = UnitsMgr.UnitStr(UnitType.DeckWeight);
                        quantity = UnitsMgr.Convert(deck.Weight, UnitType.DeckWeight);

                        unitName1 = UnitsMgr.UnitStr(UnitType.DeckWeight);
                        quantity1 = UnitsMgr.Convert(deck.Weight, UnitType.DeckWeight);
                        }

                    tolerance = UnitsMgr.Convert(deck.Tolerance, UnitType.Length);
                    deckLength = UnitsMgr.Convert(deck.Length, UnitType.Length);
                    deckStart = UnitsMgr.Convert(deck.DeckStart, UnitType.Length);
                    isPillow = deck.IsPillow;
                    isPackaged = deck.Explosive.Packaged;
                    isStemming = deck.Explosive.Stemming;


                    }
                switch (ndx)
                    {
                    case 0:
                        repitem.Deck1Product = product;
                        repitem.Deck1Amount = quantity;
                        repitem.Deck1AmountUnit = unitName;
                        repitem.Deck1Abbrv = abbrv;
                        repitem.Deck1AltAmount = quantity1;
                        repitem.Deck1AltAmountUnit = unitName1;
                        repitem.Deck1IsPackage = isPackaged;
                        repitem.Deck1IsPillow = isPillow;
                        repitem.Deck1IsStemming = isStemming;
                        repitem.Deck1Length = deckLength;
                        repitem.Deck1Horizon = deckStart;
                        break;

                    case 1:
                        repitem.Deck2Product = product;
                        repitem.Deck2Amount = quantity;
                        repitem.Deck2AmountUnit = unitName;
                        repitem.Deck2Abbrv = abbrv;
                        repitem.Deck2AltAmount = quantity1;
                        repitem.Deck2AltAmountUnit = unitName1;
                        repitem.Deck2IsPackage = isPackaged;
                        repitem.Deck2IsPillow = isPillow;
                        repitem.Deck2IsStemming = isStemming;
                        repitem.Deck2Length = deckLength;
                        repitem.Deck2Horizon = deckStart;
                        break;

                    case 2:
                        repitem.Deck3Product = product;
                        repitem.Deck3Amount = quantity;
                        repitem.Deck3AmountUnit = unitName;
                        repitem.Deck3Abbrv = abbrv;
                        repitem.Deck3AltAmount = quantity1;
                        repitem.Deck3AltAmountUnit = unitName1;
                        repitem.Deck3IsPackage = isPackaged;
                        repitem.Deck3IsPillow = isPillow;
                        repitem.Deck3IsStemming = isStemming;
                        repitem.Deck3Length = deckLength;
                        repitem.Deck3Horizon = deckStart;
                        break;

                    case 3:
                        repitem.Deck4Product = product;
                        repitem.Deck4Amount = quantity;
                        repitem.Deck4AmountUnit = unitName;
                        repitem.Deck4Abbrv = abbrv;
                        repitem.Deck4AltAmount = quantity1;
                        repitem.Deck4AltAmountUnit = unitName1;
                        repitem.Deck4IsPackage = isPackaged;
                        repitem.Deck4IsPillow = isPillow;
                        repitem.Deck4IsStemming = isStemming;
                        repitem.Deck4Length = deckLength;
                        repitem.Deck4Horizon = deckStart;
                        break;

                    case 4:
                        repitem.Deck5Product = product;
                        repitem.Deck5Amount = quantity;
                        repitem.Deck5AmountUnit = unitName;
                        repitem.Deck5Abbrv = abbrv;
                        repitem.Deck5AltAmount = quantity1;
                        repitem.Deck5AltAmountUnit = unitName1;
                        repitem.Deck5IsPackage = isPackaged;
                        repitem.Deck5IsPillow = isPillow;
                        repitem.Deck5IsStemming = isStemming;
                        repitem.Deck5Length = deckLength;
                        repitem.Deck5Horizon = deckStart;
                        break;

                    case 5:
                        repitem.Deck6Product = product;
                        repitem.Deck6Amount = quantity;
                        repitem.Deck6AmountUnit = unitName;
                        repitem.Deck6Abbrv = abbrv;
                        repitem.Deck6AltAmount = quantity1;
                        repitem.Deck6AltAmountUnit = unitName1;
                        repitem.Deck6IsPackage = isPackaged;
                        repitem.Deck6IsPillow = isPillow;
                        repitem.Deck6IsStemming = isStemming;
                        repitem.Deck6Length = deckLength;
                        repitem.Deck6Horizon = deckStart;
                        break;

                    case 6:
                        repitem.Deck7Product = product;
                        repitem.Deck7Amount = quantity;
                        repitem.Deck7AmountUnit = unitName;
                        repitem.Deck7Abbrv = abbrv;
                        repitem.Deck7AltAmount = quantity1;
                        repitem.Deck7AltAmountUnit = unitName1;
                        repitem.Deck7IsPackage = isPackaged;
                        repitem.Deck7IsPillow = isPillow;
                        repitem.Deck7IsStemming = isStemming;
                        repitem.Deck7Length = deckLength;
                        repitem.Deck7Horizon = deckStart;
                        break;

                    case 7:
                        repitem.Deck8Product = product;
                        repitem.Deck8Amount = quantity;
                        repitem.Deck8AmountUnit = unitName;
                        repitem.Deck8Abbrv = abbrv;
                        repitem.Deck8AltAmount = quantity1;
                        repitem.Deck8AltAmountUnit = unitName1;
                        repitem.Deck8IsPackage = isPackaged;
                        repitem.Deck8IsPillow = isPillow;
                        repitem.Deck8IsStemming = isStemming;
                        repitem.Deck8Length = deckLength;
                        break;

                    }
                ndx++;
                }
            
                 // Report section to deck table 
                for (int i = 0; i < FinalLoading.NumDecks; i++)
                {
                    // The deck table has one row per FinalLoading deck, with DeckNumber counting
                    // down: index 0 gets NumDecks and the last index gets 1.
                    HoleLoadingDeck deck = FinalLoading.Decks[i];
                    RPTHoleDeck dck = new RPTHoleDeck();
                    dck.DeckNumber = FinalLoading.NumDecks - i;                    
                    dck.ProductName = deck.Explosive.Packaged ? deck.Explosive.PackName : deck.Explosive.Abbrev;

                    if (deck.Explosive.Stemming)
                    {
                        dck.Amount = UnitsMgr.Convert(deck.Length, UnitType.Length);
                        dck.AmountUnit = UnitsMgr.UnitStr(UnitType.Length);
                        dck.AltAmount = UnitsMgr.Convert(deck.Weight, UnitType.DeckWeight);
                        dck.AltAmountUnit = UnitsMgr.UnitStr(UnitType.DeckWeight);
                    }
                    else if (deck.Explosive.Packaged)
                    {
                        dck.Amount = deck.NItems;
                        dck.AmountUnit = UnitsMgr.UnitStr(UnitType.Item);
                        dck.AltAmount = UnitsMgr.Convert(deck.Weight, UnitType.DeckWeight);
                        dck.AltAmountUnit = UnitsMgr.UnitStr(UnitType.DeckWeight);
                    }
                    else
                    {
                        dck.Amount = UnitsMgr.Convert(deck.Weight, UnitType.DeckWeight);
                        dck.AmountUnit = UnitsMgr.UnitStr(UnitType.DeckWeight);
                        dck.AltAmount = UnitsMgr.Convert(deck.Weight, UnitType.DeckWeight);
                        dck.AltAmountUnit = UnitsMgr.UnitStr(UnitType.DeckWeight);
                    }

                    dck.IsPackaged = deck.Explosive.Packaged;
                    dck.IsStemming = deck.Explosive.Stemming;
                    dck.IsPillow = deck.DeckType == HoleDeckType.Pillow;
                    dck.Length = UnitsMgr.Convert(deck.Length, UnitType.Length);
                    dck.Horizon = UnitsMgr.Convert(deck.DeckStart, UnitType.Length); //DeckStart
                    dck.Tamping = deck.LoadingFactor;
                    dck.Tolerance = deck.Tolerance;
                    repitem.Decks.Add(dck);
                }

            // Initiators
            for (int i = 0; i < Loading.NumInitPoints; i++)
            {
                RPTInitiator initi = new RPTInitiator();
                // LoadOrder counts down the same way. The primer text is count x abbreviation,
                // e.g. 2 primers of "PB" give "2xPB", and it is empty when there is no primer.
                initi.LoadOrder = (double)(Loading.NumInitPoints - i);
                initi.ProductName = Loading.InitPoints[i].Selector.Abbreviation;
                if (Loading.InitPoints[i].Primer != null)
                {
                    initi.Primer = String.Format("{0}x{1}", Loading.InitPoints[i].PrimerCount, Loading.InitPoints[i].Primer.Abbrev);
                }
                else
                {
                    initi.Primer = "";
                }
                initi.Depth = Loading.InitPoints[i].Depth;
                repitem.Initiators.Add(initi);
            }

            // The finished item replaces the hole's ReportData.
            ReportData = repitem;
        }

        #endregion //ReportItem

        #region Hole diagram

        public Bitmap GetHoleDiagramBitmapStream(int aheight, int awidth, float aFontSize, LoadingChartPrefs chartPrefs)
            {
            // The bitmap is returned undisposed, so the caller owns it.
            Bitmap image = new Bitmap(awidth, aheight);
            
            using (Graphics gr = Graphics.FromImage(image))
                {
				gr.FillRectangle(Brushes.White, new Rectangle(0, 0, awidth, aheight));
				
                Font font = new Font("Arial", aFontSize, FontStyle.Bold);

                SizeF size = gr.MeasureString("0", font);
                int wdth = System.Convert.ToInt16(size.Width);        // get 0 width to align the scale
                int hght = System.Convert.ToInt16(size.Height);       // and its standard height

                // Vertical bands come from the height: aheight 100 gives i = 10 and tabs {0, 20,
                // 50, 50+digit width, 70, 100}. The deck bar lies between tabs[1] and tabs[2].
                // vtabs leave one text height of margin at each side, so depth runs from left to
                // right.
                int i = aheight / 10;
                int[] tabs = { 0, 2 * i, 5 * i, (5 * i) + wdth, (7 * i), aheight };
                int[] vtabs = { hght, awidth - hght };
                // Draw header rails
                gr.DrawLine(Pens.Black, vtabs[0], tabs[0], vtabs[0], tabs[1]);
                gr.DrawLine(Pens.Black, vtabs[0], tabs[1], vtabs[1], tabs[1]);
                gr.DrawLine(Pens.Black, vtabs[1], tabs[1], vtabs[1], tabs[2]);
                gr.DrawLine(Pens.Black, vtabs[1], tabs[2], vtabs[0], tabs[2]);
                gr.DrawLine(Pens.Black, vtabs[0], tabs[2], vtabs[0], tabs[4]);

                // Calculate scale
                if (Length > 0)
                    {
                    // Pixels per length unit, rounded: 572 drawable pixels over a hole of length 4
                    // give 143. The Length > 0 guard keeps this division defined.
                    double lengthScale = Math.Round((vtabs[1] - vtabs[0]) / Length);

                    for (i = 0; i < Loading.NumDecks; i++)
                        {
                        HoleLoadingDeck deck = Loading.Decks[i];
                        if (deck.Explosive != null )
                            {
							// Liquid decks, and block decks that are tamped (LoadingFactor below
							// 0.99) or use string weight, are drawn at partial height: 0.5 for
							// liquid or string weight, otherwise LoadingFactor capped at 1.
							// tabs[1] is lowered for the draw, e.g. tabs 20 and 50 with 0.5 give
							// height 15 and tabs[1] 35. It is then restored because the same array
							// serves the next deck.
							if (deck.ExplosiveType() == DeckExplosiveType.Liquid ||
									(deck.ExplosiveType() == DeckExplosiveType.Block &&
										(deck.LoadingFactor < 0.99 || deck.UseStringWeight)))
									{
									// Only draw 50% for block explosives that are tamped or bucket dynamite
									double loadingFactor = Math.Min(deck.LoadingFactor, 1);
									if (deck.ExplosiveType() == DeckExplosiveType.Liquid || deck.UseStringWeight)
										loadingFactor = 0.5;

									int height = Convert.ToInt32(loadingFactor * (tabs[2] - tabs[1]));
									int top = tabs[1];
									tabs[1] = tabs[2] - height;
									DrawDeck(gr, tabs, vtabs, font, lengthScale, deck);
									tabs[1] = top;
									}
							else
									{
									DrawDeck(gr, tabs, vtabs, font, lengthScale, deck);
									}
							}
						else
							{
							DrawDeck(gr, tabs, vtabs, font, lengthScale, deck);
							}
                        }
                    }
                }

            return image;
            }

		protected override void DrawDeck(Graphics gr, int[] tabs, int[] vtabs, Font font, double lengthScale, HoleLoadingDeck deck)
			{
			// given the row number , the bench heights and the label sizes 
			// in graph space, calculate the graph coordinates ,
			// draw 'em then convert back to real space
			
			int LabelsStart = tabs[1];					// Plot Y coord of column labels
			int LabelsHeight = tabs[2] - tabs[1];		// Plot Height of column labels

			// Depth maps to x as vtabs[0] + depth·lengthScale: a margin of 14, scale 143 and
			// DeckStart 1 give 157.
			int OffsetYStart = vtabs[0] + Convert.ToInt32(deck.DeckStart * lengthScale);
			int OffsetYEnd = vtabs[0] + Convert.ToInt32(deck.DeckEnd * lengthScale);

			// The branches are exclusive and the first match picks the fill; air stemming
			// (RID_AIR) gets no fill. The outline and labels below are drawn for every deck.
			if (deck.Explosive == null)
				{
				// A deck with no explosive gets no fill; its outline and labels are drawn below.
				}
			// Draw Stemming separtion
			else if (deck.Explosive.Stemming && !deck.Explosive.Packaged &&
					deck.Explosive.GetRID() != ExplResource.RID_AIR)
					gr.FillRectangle(Brushes.Gray, OffsetYStart + 1, LabelsStart + 1, OffsetYEnd - OffsetYStart - 1, LabelsHeight - 2);

			// Draw Decoupling support leader rope if coupled
			else if (deck.Explosive.Stemming && deck.Explosive.Packaged && deck.Explosive.Decoupled)
					gr.DrawEllipse(Pens.Black, OffsetYStart + 1, LabelsStart + 1, 8, LabelsHeight - 3);

			// Draw Primers or packaged explosive
			else if (!deck.Explosive.Stemming && deck.Explosive.Packaged)
				{
				if (deck.Explosive.Decoupled || deck.Decoupled)
						{
						gr.FillRectangle(Brushes.Firebrick, OffsetYStart + 1, LabelsStart + 4, OffsetYEnd - OffsetYStart - 1, LabelsHeight - 8);
					
					// add in lines to show packaged explosive
					for (int i = OffsetYStart + 10; i < OffsetYEnd; i = i + 10)
						gr.DrawLine(Pens.White, i, LabelsStart + 4, i, tabs[1] + LabelsHeight - 5);
						}
					else
						{
						gr.FillRectangle(Brushes.Firebrick, OffsetYStart + 1, LabelsStart + 1, OffsetYEnd - OffsetYStart - 1, LabelsHeight - 2);
						}
				}
				
			// Draw Coupled explosive
			else if (!deck.Explosive.Stemming && !deck.Explosive.Packaged && deck.Explosive.Decoupled)
				{
				using (Brush hbrush = new HatchBrush(HatchStyle.ForwardDiagonal, Color.Firebrick, Color.Transparent))
					gr.FillRectangle(hbrush, OffsetYStart + 1, LabelsStart + 4, OffsetYEnd - OffsetYStart - 1, LabelsHeight - 9);
				gr.DrawRectangle(Pens.Black, OffsetYStart , LabelsStart + 4, OffsetYEnd - OffsetYStart , LabelsHeight - 9);	
				}
				
			// Draw deck in diagram
			else if (!deck.Explosive.Stemming && !deck.Explosive.Packaged && !deck.Explosive.Decoupled)
				{
				using (Brush hbrush = new HatchBrush(HatchStyle.ForwardDiagonal, Color.Firebrick, Color.Transparent))
					gr.FillRectangle(hbrush, OffsetYStart+1, LabelsStart + 1, OffsetYEnd - OffsetYStart-1, LabelsHeight - 2);
				}
			
			
			// Every deck, filled or not, gets a black outline spanning the full bar height.
			gr.DrawRectangle(Pens.Black, OffsetYStart, LabelsStart, OffsetYEnd - OffsetYStart, tabs[2] - tabs[1]);

			// Draw lines marking deck start and end
			string typeName = deck.Explosive == null ? strResources.stAir : deck.Explosive.Abbrev;
			bool hatch = deck.Explosive != null && !deck.Explosive.Stemming;
			double deckstart = deck.DeckStart;
			double deckend = deck.DeckEnd;
			
			Brush typebrush;
			if (hatch)
				typebrush = new HatchBrush(HatchStyle.ForwardDiagonal, Color.Red, Color.White);
			else
				typebrush = new SolidBrush(Color.Gray);

			SizeF size = gr.MeasureString("0", font);			
			int ht = System.Convert.ToInt16(size.Height);		// use zero height as standard height
			// Calculate graph space
			float inflection = (float)(Math.Round(deckstart * lengthScale));
			// The end marker is clamped to the drawable width, so a deck that ends past the scaled
			// length stays inside the frame.
			float endpt = (float) Math.Min(Math.Round(deckend * lengthScale), (float) (vtabs[1] - vtabs[0]));
			float midpointofdeck = (float)Math.Round((deckstart + deckend) / 2 * lengthScale);

			// Draw the deck name and length
			gr.DrawString(typeName, font, Brushes.Black, vtabs[0] + midpointofdeck - (float)gr.MeasureString(typeName, font).Width / 2, tabs[5] - 2 * ht);
			// The name and length labels are centred on the deck midpoint in the two text rows
			// above the bottom edge; the length is deckend minus deckstart with one decimal.
			string wakGetDrawString = UnitsMgr.DisplayStrWithUnits(deckend - deckstart, UnitType.Length, "f1");
			gr.DrawString(wakGetDrawString, font, Brushes.Black, vtabs[0] + midpointofdeck - (float)gr.MeasureString(wakGetDrawString, font).Width / 2, tabs[5] - ht);

			// Save Transform
			Matrix orig = gr.Transform;

			// The depth label is drawn rotated by -90 degrees at a translated origin. The finally
			// block restores the saved transform, so later decks draw unrotated even if drawing
			// throws.
			try
				{
				// Draw Line down to Scale
				gr.DrawLine(Pens.Black, vtabs[0] + endpt, tabs[2], vtabs[0] + endpt, tabs[4]);

				// Move Origin to Scale and  flip text so it reads from botttom up	
				wakGetDrawString = UnitsMgr.DisplayStrWithUnits(deckend, UnitType.Length, "f1");

				gr.ResetTransform();
				gr.TranslateTransform(vtabs[0] + (float)Math.Round(deckend * lengthScale) - (float)gr.MeasureString("0", font).Height, tabs[2] + (float)gr.MeasureString(wakGetDrawString, font).Width);
				gr.RotateTransform(-90);
				gr.DrawString(wakGetDrawString, font, Brushes.Black, new PointF(0, 0));
				}
			finally
				{
				gr.Transform = orig;
				}
			}
        #endregion // Hole diagram

        #region Powderfactor Utility

        public void CalcVolume(out double blastedVol)
            {
            SPTBlast blast = Owner as SPTBlast;

            // Volume uses DesignLength, with a null value treated as 0.
            blastedVol = blast.PowderFactorCalculation.HoleArea(this) * (DesignLength ?? 0);
            }

        public bool CalcPowderFactor(out double PF, out double excPF)
            {
            SPTBlast blast = Owner as SPTBlast;

            // A non-positive volume returns false with 9999 in both outputs, the value callers
            // compare against. Otherwise both outputs carry explosive weight over volume.
            double blastvol = blast.PowderFactorCalculation.HoleArea(this) * (DesignLength ?? 0);
            if (blastvol <= 0)
                {
                PF = 9999; excPF = 9999;
                return false;
                }
            PF = (blastvol == 0) ? 0 : Loading.ExplosiveWeight / blastvol;
            excPF = PF;
            return true;
            }
        #endregion // Powderfactor Utility

        #region Exceptions

		public override Color ExceptionColour(int exceptionMode)
			{
			// Requires an SPTBlast owner for the user settings. Powder factor and toe burden are
			// mapped onto a blue-to-red scale between the configured minimum and maximum; unknown
			// modes give black.
			SPTUserSettings settings = (Owner as SPTBlast).UserSettings;
			switch ((SPHoleException)exceptionMode)
				{
				case SPHoleException.HoleType:
					return (Owner as IBaseTunnelOwner).HoleTypeColor[HoleType];

				case SPHoleException.PowderFactor:
					{
					double PF, excPF;
					CalcPowderFactor(out PF, out excPF);

					return Utilities.GetColorInRange(PF, settings.ExceptionPowderFactorMin, settings.ExceptionPowderFactorMax, Color.Blue, Color.Red);
				}

				case SPHoleException.ToeBurden:
					{
					double minBurden = (Owner as SPTBlast).BurdenCalculation.MinimumBurden(this);
					return Utilities.GetColorInRange(minBurden, settings.ExceptionToeBurdenMin, settings.ExceptionToeBurdenMax, Color.Blue, Color.Red);
					}
				default:
					return Color.Black;
				}
			}

		public override TextBlock GetExceptionLegendText(Color foreColor, Color backColor, int mode, int submode)
			{
			TextBlock textBlock = new TextBlock();

			// The legend starts with the hole ID. The powder factor is left out when the 9999
			// marker comes back, and the toe burden is shown with one decimal.
			textBlock.Add(HoleID, foreColor, backColor);
			switch ((SPHoleException)mode)
				{
				case SPHoleException.PowderFactor:
					{
					double PF, excPF;
					CalcPowderFactor(out PF, out excPF);
					if (PF != 9999)
						textBlock.Add(UnitsMgr.DisplayStrWithUnits(PF, UnitType.PF, "f2"), foreColor, backColor);
					}
					break;

				case SPHoleException.ToeBurden:
					{
					double minBurden = (Owner as SPTBlast).BurdenCalculation.MinimumBurden(this);
					textBlock.Add(UnitsMgr.DisplayStrWithUnits(minBurden, UnitType.Length, "f1"), foreColor, backColor);
					}
					break;
				}

			return textBlock;
			}

		public IViewObject GetExceptionViewObject(IDataView viewer, int exceptionType, bool showLabels)
			{
			// Only the OpenGL viewer gets an exception view object; the integer type is cast to
			// SPHoleException.
			if (viewer is EVOpenGLControl)
				return new SPTExceptionViewObj(this, viewer, (SPHoleException)exceptionType, showLabels);
			return null;
			}

		// Return the hole as an integer for use in sorting, where a higher value means the hole is more exceptional
		public override void SetHoleException(int exceptionType, int submode)
			{
			// The score is cleared first, so every early return leaves 0.
			_HoleException = 0;

			// Deleted or missing holes are never exceptions
			if (IsVoidHole() && exceptionType != (int)SPHoleException.HoleType)
				return;

			// Hole type scores HoleType + 1, so type 0 still scores above zero. Powder factor
			// scores 1 when it can be computed, and toe burden scores 1 when it is non-zero; the
			// wireless modes keep 0.
			switch ((SPHoleException)exceptionType)
				{
				case SPHoleException.HoleType:
					_HoleException = HoleType + 1; // Compensate for zero hole value
					break;

				case SPHoleException.PowderFactor:
					double blastedVolume, powderFactor;
					CalcPowderFactor(out powderFactor, out blastedVolume);
					_HoleException = (powderFactor == 9999 ? 0 : 1);
					break;

				case SPHoleException.ToeBurden:
					{
					SPTBlast blast = Owner as SPTBlast;
					double burden = blast.BurdenCalculation.MinimumBurden(this);
					_HoleException = (burden == 0 ? 0 : 1);
					break;
					}
				case SPHoleException.heWirelessBooster:
					break;
				case SPHoleException.heWirelessDrx:
					break;
				default:
					return;
				}
			}

		#endregion // Exceptions

        #region Boretrack 
        public void AddHoleDeviationData(SPTAsDrilledClass asDrilled)
            {
            // The track is stored first. When it is drilled to surface, its toe is replaced by the
            // floor hit along the track's direction; without a hit, the toe is recomputed by
            // FindIntermediateFull from designLen + len.
            _AsDrilled = asDrilled;

            if (asDrilled != null && asDrilled.DrillToSurface)
                {
                PolarVector pv = new PolarVector(_AsDrilled.Coords, _AsDrilled.ToePt);
                T3DVector pt;

                // The floor test runs only when the surface manager is itself an SPTBlast;
                // otherwise the fallback branch is taken.
                if (BlastContext.Context.SurfaceMgr is SPTBlast tunnel && tunnel.DrapePointOnFloor(pv, out pt, 0))
                    {
                    _AsDrilled.ToePt = pt;
                    }
                else
                    {
                    // Requires an SPTBlast owner with an EndPlane; designLen uses the design
                    // Angle, not the angle of the track.
                    double designLen = (Owner as SPTBlast).EndPlane.ZOffset / Math.Cos(Angle);
                    double len = T3DVector.Distance3D(asDrilled.Coords, asDrilled.ToePt);

                    _AsDrilled.ToePt = T3DVector.FindIntermediateFull(asDrilled.Coords, asDrilled.ToePt, designLen + len);
                    }
                }
            }

        public void ClearHoleDeviationData()
            {
            _AsDrilled = null;
            }

        #endregion

        #region Static Interface

        public static SPTHole AddHole(IEntityOwner owner, T3DVector location, T3DVector toeLocation, SPTHoleDesignData holeData, Guid guid)
            {
            // Order of steps: build from the design data, take layer 2 and the next hole ID
            // (advancing the counter by one), set DrillToLength with geometry derived from the
            // toe, add the hole to the owner so DrillHole can reach the blast, then mark it for
            // undo.
            SPTHole addHole = new SPTHole(location, holeData, guid);

            addHole.Layer = owner.LayerManager.LayerByID(2);

            addHole.HoleID = BlastContext.Context.SPDesignData.NextHoleID;
            BlastContext.Context.SPDesignData.NextHoleID = BaseHole.ChangeHoleIDHole(BlastContext.Context.SPDesignData.NextHoleID, 1);

            addHole.DrillMethod = DrillingMethodType.DrillToLength;
            addHole.Length = T3DVector.Distance3D(location, toeLocation);

            // Same derivation as SetHoleCoordinates: Angle from vertical is the Acos of the height
            // drop over the length, and Bearing runs clockwise from +Y. location and toeLocation
            // must differ.
            addHole.Angle = Math.Acos((location.Z - toeLocation.Z) / addHole.Length);

            // It is defaulted to vertical in the -Y direction, i.e. a plan angle of 0, but can still be grid north
            addHole.Bearing = (Math.PI / 2) - Math.Atan2((toeLocation.Y - location.Y), (toeLocation.X - location.X));
            
            addHole.SliceDir = addHole.Bearing;

            owner.AddEntity(addHole, false);
            addHole.DrillHole();

            addHole.Invalidate(UndoOperation.UndoOperationType.Add);
            BlastContext.Context.UndoManager.MarkForAddUndo(addHole);

            return addHole;
            }


        public static SPTHole AddHoleCollarKnown(IEntityOwner owner, T3DVector location, T3DVector toeLocation, SPTHoleDesignData holeData, Guid guid)
            {
            SPTHole addHole = new SPTHole(location, holeData, guid);

            addHole.Layer = owner.LayerManager.LayerByID(2);

            // Identical to AddHole except that CollarKnown is set, which stops DrillHole from
            // draping the collar onto the bench.
            addHole.CollarKnown = true;

            addHole.HoleID = BlastContext.Context.SPDesignData.NextHoleID;
            BlastContext.Context.SPDesignData.NextHoleID = BaseHole.ChangeHoleIDHole(BlastContext.Context.SPDesignData.NextHoleID, 1);

            addHole.DrillMethod = DrillingMethodType.DrillToLength;
            addHole.Length = T3DVector.Distance3D(location, toeLocation);

            addHole.Angle = Math.Acos((location.Z - toeLocation.Z) / addHole.Length);

            // It is defaulted to vertical in the -Y direction, i.e. a plan angle of 0, but can still be grid north
            addHole.Bearing = (Math.PI / 2) - Math.Atan2((toeLocation.Y - location.Y), (toeLocation.X - location.X));
            
            addHole.SliceDir = addHole.Bearing;

            owner.AddEntity(addHole, false);
            addHole.DrillHole();

            addHole.Invalidate(UndoOperation.UndoOperationType.Add);
            BlastContext.Context.UndoManager.MarkForAddUndo(addHole);

            return addHole;
            }


        public static SPTHole AddHole(IEntityOwner owner, T3DVector location, SPTHoleDesignData holeData, Guid guid)
            {
            // Without a toe, length, angle, bearing and drill method stay as the design data set
            // them, so DrillHole's method decides the final length. The undo mark here goes
            // through the owner's undo manager.
            SPTHole addHole = new SPTHole(location, holeData, guid);

            addHole.Layer = owner.LayerManager.LayerByID(2);

            addHole.HoleID = BlastContext.Context.SPDesignData.NextHoleID;
            BlastContext.Context.SPDesignData.NextHoleID = BaseHole.ChangeHoleIDHole(BlastContext.Context.SPDesignData.NextHoleID, 1);

            owner.AddEntity(addHole, false);
            addHole.DrillHole();

            addHole.Invalidate(UndoOperation.UndoOperationType.Add);
            owner.UndoManager.MarkForAddUndo(addHole);

            return addHole;
            }

        public PolylineClass ToWorldPolyline(ILayer layer, T3DTransform transform)
            {
            PolylineClass polyline = new PolylineClass(PolylineClassType.Polyline, layer);
            // A two-point polyline from collar to toe with each point mapped through the given
            // transform; ToLocalPolyline keeps local coordinates.
            polyline.CoordsList.Add(transform.Transform(Coords));
            polyline.CoordsList.Add(transform.Transform(ToePt));
            return polyline;
            }

        public PolylineClass ToLocalPolyline(ILayer layer)
            {
            PolylineClass polyline = new PolylineClass(PolylineClassType.Polyline, layer);
            polyline.CoordsList.Add(Coords);
            polyline.CoordsList.Add(ToePt);
            return polyline;
            }

        #endregion // Static Interface

        #region IBlastHole

        /// <summary>
        /// These explicit interface members forward to the hole's own properties, so loading and
        /// initiation rules read the current geometry and state.
        /// </summary>
        double ILoadingRulesHoleData.Length { get { return Length; } }

        double Galmevo.CommonDesign.Initiation.IInitiationRulesHoleData.Diameter { get { return Diameter; } }

        double ILoadingRulesHoleData.Angle { get { return Angle; } }

        double ILoadingRulesHoleData.Grade { get { return Grade; } }

        double? ILoadingRulesHoleData.AmtWater { get { return AmtWater; } }

        double? ILoadingRulesHoleData.WetSides { get { return WetSides; } }

        double ILoadingRulesHoleData.Backfill { get { return Backfill; } }

        int Galmevo.CommonDesign.Initiation.IInitiationRulesHoleData.HoleType { get { return HoleType; } }

        int ILoadingRulesHoleData.MaterialType { get { return MaterialType; } }

        string ILoadingRulesHoleData.HoleID { get { return HoleID; } }

        double? Galmevo.CommonDesign.Initiation.IInitiationRulesHoleData.Temperature { get { return Temperature; } }

        double? ILoadingRulesHoleData.SpecificEnergy { get { return SpecificEnergy; } }

        string IBlastHoleData.HoleID { get { return HoleID; } }

        double IBlastHoleData.Length { get { return Length; } }

        double IBlastHoleData.Angle { get { return Angle; } }

        double IBlastHoleData.Bearing { get { return Bearing; } }

        double IBlastHoleData.Grade { get { return Grade; } }

        double? IBlastHoleData.AmtWater { get { return AmtWater; } }

        double? IBlastHoleData.WetSides { get { return WetSides; } }

        double? IBlastHoleData.Temperature { get { return Temperature; } }

        public override T3DVector CalculatePointAtElevation(double elevation, bool useActual)
            {
            // A rejected elevation returns null, with the message in LastError. When actual data
            // is requested and present, the point comes from the straight as-drilled segment; an
            // elevation above the design collar returns null.
            if (!IsValidElevation(elevation))
                return null;

            if (useActual && HasBoretrakData())
                {            
                if (elevation > _Coords.Z) return null;

                T3DVector start = _AsDrilled.Coords;
                T3DVector end = _AsDrilled.ToePt;

                // Fraction along the track: start Z 10, end Z 0 and elevation 7.5 give (10 − 7.5)
                // / 10 = 0.25.
                return T3DVector.FindIntermediate(start, end, (start.Z - elevation) / (start.Z - end.Z));
                }
            else 
                {
				return base.CalculatePointAtElevation(elevation, useActual);
                }
            }

        private bool IsValidElevation(double elevation)
            {
            // Holes within 1e-5 rad of horizontal are rejected before any other check.
            if (Math.Abs(Angle - Math.PI / 2) < 1e-5)
                {
                _LastError = String.Format(strResources.stHoleAngleIs90degrees, HoleID);
                return false;
                }

            T3DVector toePoint;

            // With boretrack data the lower bound comes from the design point at the actual hole
            // depth; otherwise it is the design toe.
            if (HasBoretrakData())
                toePoint = GetDesignPointDownHole(GetHoleDepth(true), true);
            else 
                toePoint = new T3DVector(ToePt);

            // Only angles in [0, π/2) are accepted, and the elevation must lie between the toe Z
            // and the collar Z inclusive: collar 10, toe 2 and elevation 1 fail as 1 below the
            // hole.
            if (Angle >= 0 && Angle < Math.PI / 2)
                {
                if (elevation < toePoint.Z)
                    {
                    _LastError = String.Format(strResources.stHoleInvalidElevationBelowHole, UnitsMgr.Convert(toePoint.Z - elevation, UnitType.Length), UnitsMgr.UnitStr(UnitType.Length), HoleID);
                    return false;
                    }
                else if (elevation > Coords.Z)
                    {
                    _LastError = String.Format(strResources.stHoleInvalidElevationAboveHole, UnitsMgr.Convert(elevation - Coords.Z, UnitType.Length), UnitsMgr.UnitStr(UnitType.Length), HoleID);
                    return false;
                    }

                return true;
                }
            else 
                {
                _LastError = String.Format(strResources.stHoleInvalidAngle, HoleID);
                return false;
                }
            }

        public bool HasBoretrakData()
            {
            // True whenever an as-drilled track is attached, whatever its contents.
            return _AsDrilled !=  null;
            }

    #endregion

        public DRHoleType HoleToIredesHole(DocumentVersion version, bool isMdcu, bool useHoleId)
            {
            // MDCU exports get an MdcuHoleType built from this hole, and other exports a plain
            // DRHoleType.
            DRHoleType holeType = isMdcu ? new MdcuHoleType(this) : new DRHoleType();

            // The hole number is the 1-based position in the blast's Nodes. Points are written as
            // X, negated Z, Y. Drill bit type and diameter are written for every version except
            // Version_11.
            int ith = ((Owner as SPTBlast).Nodes.IndexOf(this) + 1);
            holeType._HoleName = useHoleId ? new IRTextShort(HoleID) : new IRTextShort(ith.ToString());
            holeType._HoleID = new DRHoleID(ith.ToString());
            holeType._StartPoint.AssignValues(Coords.X, -Coords.Z, Coords.Y);
            holeType._EndPoint.AssignValues(ToePt.X, -ToePt.Z, ToePt.Y);
            holeType._TypeOfHole = (Owner as SPTBlast).IredesHoleTypeNames[HoleType];

            // not for v1.1
            if (version != Versions.Version_11)
		            {
                // a valid drill bit type must be written for readers of the file
                holeType._DrillBitType = DrBitType.eDTT_ConcentricCasing;
                holeType._DrillBitDia = new DrillBitDia(Diameter);
                }

            return holeType;
            }

        public bool IsValidMdcuExport
            {
            get 
            {
            // MDCU export needs a loading that is valid for MDCU and at least one initiation point
            // with a Drx assigned.
            return Loading.IsValidMdcuLoading && Loading.InitPoints.Any(x => x.Drx != null);
            }
            }


    }
}
