/*
 * Loads and saves the tunnel blast as XML, and lays out new holes from the tunnel profile. ReadXml
 * reads the same keys in the same order WriteXml writes them. It replaces missing parts with newly
 * made defaults, then ties the loaded managers, planes and entities back to this blast. The
 * view-model overloads unpack a hole tool's values into the Add…Holes generators. Each generator
 * asks the profile for hole positions and skips any collar too close to an existing hole. It adds
 * each remaining hole through the private AddHole, with a row-letter ID numbered on from
 * FindLastHoleIDNum, and records it for undo.
 */
using Calnoza.Utils.IO;
using Calnoza.WinForms;
using C5;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.IREDES;
using Galmevo.RMLibrary;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Classes;
using Galmevo.SPCommon.Printing;
using Galmevo.SPCommon.Vibration;
using Galmevo.SPReporting;
using Galmevo.SPTunnels.Classes;
using Galmevo.SPTunnels.Entities;
using Galmevo.SPTunnels.Forms;
using Galmevo.SPTunnels.ViewModels;
using QuateLio;
using static QuateLio.UndoOperation;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml;

namespace Galmevo.SPTunnels
{
    public partial class SPTBlast : SPBaseBlast, IBlastContext, QuateLio.IBaseBlastContext, IModuleAppSettings, IScalePrint, IReportDataGenerator, ITimingCalculation, IBaseTunnelOwner, IHoleVisibilityOwner, IEdevOwner, ITieOwner, IVoidCalculatorOwner, IPowderFactorOwner, ISurfaceMgr, IPrintManagerTitleSource, IMonitorPointOwner
    {
        #region XML -----------------------------------------------------------

        public override void ReadXml(XmlReader reader)
        {
            // The reader must be an XmlExtendedReader; every read below goes through this
            // unchecked cast.
            var xml = reader as XmlExtendedReader;
            _FileHeader = xml.ReadObjectValue("FileHeader") as FileHeader;
            _FileAttachments = xml.ReadObjectValue("Attachments") as Attachments;
            _BlastHeader = xml.ReadObjectValue("BlastHeader") as BlastHeader;
            _RMSelectorMgr = xml.ReadObjectValue("ResourceMgr") as RMSelectorMgr;
            // The pick list manager is built from the resource manager just read, so it has to
            // follow that read.
            _PickListMgr = new RMPickListMgr(_RMSelectorMgr);
            _Defaults = xml.ReadObjectValue("Defaults") as DefaultValues;
            _DesignData = xml.ReadObjectValue("Design") as DesignData;
            // Both design flags are set to true after loading, whatever the file holds.
            _DesignData.PackagedPrimers = true;
            _DesignData.InclPrimerWeight = true;
            // The base part is read between Design and Nodes, the same place base.WriteXml is
            // called in WriteXml.
            base.ReadXml(reader);
            // When the base read leaves no default layer, layer 1 becomes the default.
            if (LayerManager.DefaultLayer == null)
                LayerManager.DefaultLayer = LayerManager.LayerByID(1);
            xml.ReadList("Nodes", _Nodes);
            xml.ReadList("Ties", _Ties);
            xml.ReadList("Leadins", _Leadins);
            _Profile = xml.ReadObjectValue("Profile") as TunnelProfileObject;
            xml.ReadList("Baselines", _Baselines);
            xml.ReadList("Harnesses", _Harnesses);
            xml.ReadList("AsDrilled", _AsDrilled);
            xml.ReadList("HoleTypeNames", _SPTHoleTypeNames);
            // Pads the names list up to NUM_HOLE_TYPES from preferences. A file with 3 names, for
            // example, gets entries 3 onward from PreferenceHoleTypeName. The loop below indexes
            // up to NUM_HOLE_TYPES and relies on this length.
            while (_SPTHoleTypeNames.Count < ucSPTHoleTypesPrefs.NUM_HOLE_TYPES)
                _SPTHoleTypeNames.Add(ucSPTHoleTypesPrefs.PreferenceHoleTypeName(_SPTHoleTypeNames.Count));

            // Any empty name, loaded or padded, is replaced by the default name for that index.
            for (int i = 0; i < ucSPTHoleTypesPrefs.NUM_HOLE_TYPES; i++)
                if (_SPTHoleTypeNames[i] == "")
                    _SPTHoleTypeNames[i] = ucSPTHoleTypesPrefs.DefaultHoleTypeName(i);

            // Here and below, a part that is absent, or not of the expected type (so the as cast
            // gives null), is replaced by a newly constructed default.
            _HoleVisibilityMgr = xml.ReadObjectValue("HoleVisibilityMgr") as SPHoleVisibility;
            if (_HoleVisibilityMgr == null)
                _HoleVisibilityMgr = new SPHoleVisibility();
            // The DefaultDrillRID entry is still written by WriteXml, so it is stepped over here
            // to keep the read sequence in line.
            xml.SkipValue("DefaultDrillRID");

            // Each scalar read passes the field's current value as the default, so a missing key
            // leaves the field unchanged.
            _TunnelDirection = xml.ReadDouble("TunnelDirection", _TunnelDirection);
            _HoleInfoFontSizeRight = xml.ReadInt("HoleInfoFontSizeRight", _HoleInfoFontSizeRight);
            _PercentAdvance = xml.ReadDouble("PercentAdvance", _PercentAdvance);
            _TotalProjectMetres = xml.ReadDouble("TotalProjectMetres", _TotalProjectMetres);
            _RoundsPerDay = xml.ReadDouble("RoundsPerDay", _RoundsPerDay);
            _WorldCoordinates = xml.ReadObjectValue("WorldCoordinates") as SPTWorldCoordinates;
            if (_WorldCoordinates == null)
                _WorldCoordinates = new SPTWorldCoordinates();
            // The list is cleared first so that loading again does not append to an earlier list.
            // The file stores the IREDES types as ints, which are cast back to TypeOfHole.
            _IredesHoleTypeNames.Clear();
            var iredesHoleTypeNames = new List<int>();
            xml.ReadList("IredesHoleTypeNames", iredesHoleTypeNames);
            foreach (int aType in iredesHoleTypeNames)
                _IredesHoleTypeNames.Add((TypeOfHole)aType);
            // Padded to NUM_HOLE_TYPES like the hole type names, using values from the IREDES
            // preferences.
            while (_IredesHoleTypeNames.Count < ucSPTHoleTypesPrefs.NUM_HOLE_TYPES)
                _IredesHoleTypeNames.Add(ucSPTIREDESHoleTypesPrefs.PreferenceIredesHoleTypeName(_IredesHoleTypeNames.Count));
            // load vibration data
            _VibrationData = xml.ReadObjectValue("VibrationData") as SPTVibrationDataArray;
            _VibrationDataOffset = xml.ReadDouble("VibrationDataOffset", _VibrationDataOffset);
            if (_VibrationData == null)
                _VibrationData = new SPTVibrationDataArray();
            _EBSFieldReport = xml.ReadObjectValue("EBSFieldReport") as SPEBSFieldReport;
            if (_EBSFieldReport == null)
                _EBSFieldReport = new SPEBSFieldReport();

            // A file without HorizonMask gets 8191 as the mask.
            _HorizonCalculationMask = xml.ReadInt("HorizonMask", 8191);
            _UserSettings = xml.ReadObjectValue("UserSettings") as SPTUserSettings;
            if (_UserSettings == null)
                _UserSettings = new SPTUserSettings();
            // A zero ScanCalcEnd, as in newly made settings, takes the RequiredAdvance value.
            if (_UserSettings.ScanCalcEnd == 0.0)
                _UserSettings.ScanCalcEnd = RequiredAdvance;
            _EdevManager = xml.ReadObjectValue("EdevManager") as SPTEdevManager;
            if (_EdevManager == null)
                _EdevManager = new SPTEdevManager();
            // The back pointer to this blast is set whether the manager was loaded or newly made.
            _EdevManager.BlastPtr = this;
            _HoleInfoFontSizeLeft = xml.ReadInt("HoleInfoFontSizeLeft", _HoleInfoFontSizeLeft);

            _HoleInfoFontSizeRight = Math.Max(_HoleInfoFontSizeRight, 8); // this is a fix for the font size not being read correctly in earlier versions of the SPT software.  It sets font size to 8pt unless the value read is greater

            // Without stored blast coordinates, new ones are taken from the world coordinates,
            // which is why WorldCoordinates is read earlier.
            _BlastCoordinates = xml.ReadObjectValue("BlastCoordinates") as SPTBlastCoordinates;
            if (_BlastCoordinates == null)
            {
                _BlastCoordinates = new SPTBlastCoordinates();
                _BlastCoordinates.AssignFromWorld(_WorldCoordinates);
            }
            xml.ReadArray("HoleTypeVoid", ref _SPTHoleTypeVoid);
            _RoundType = xml.ReadString("RoundType", "");
            _RoundNotes = xml.ReadString("RoundNotes", "");
            _EndPlane = xml.ReadObjectValue("EndPlane") as SPTEndPlane;
            if (_EndPlane == null)
            {
                _EndPlane = new SPTEndPlane(false);
                // A new end plane takes the machine's RequiredAdvance setting as its ZOffset, with
                // DEFAULT_REQUIRED_ADVANCE as the fallback.
                _EndPlane.ZOffset = PreferenceMgr.MachineData.asDouble("RequiredAdvance", DEFAULT_REQUIRED_ADVANCE);
            }
            // IsFace and Owner are forced after loading, so the end plane and face plane keep
            // their roles whatever the file says.
            _EndPlane.IsFace = false;
            _EndPlane.Owner = this;
            // If layer 44 holds no entities, the plane is put on that layer and added. The
            // Contains check below adds the plane, without changing its layer, when layer 44 is
            // already occupied but the plane is not in the blast.
            if (LayerManager.LayerByID(44).Count == 0)
            {
                _EndPlane.Layer = LayerManager.LayerByID(44);
                AddEntity(_EndPlane, false);
            }
            if (!Contains(_EndPlane))
                AddEntity(_EndPlane, false);

            _FacePlane = xml.ReadObjectValue("FacePlane") as SPTEndPlane;
            if (_FacePlane == null)
            {
                _FacePlane = new SPTEndPlane(true);
                _FacePlane.ZOffset = 0.0;
            }
            // The face plane follows the end plane's pattern: a new one sits at ZOffset 0, it is
            // forced to IsFace, and it goes on layer 45 when that layer is empty.
            _FacePlane.IsFace = true;
            _FacePlane.Owner = this;
            if (LayerManager.LayerByID(45).Count == 0)
            {
                _FacePlane.Layer = LayerManager.LayerByID(45);
                AddEntity(_FacePlane, false);
            }
            if (!Contains(_FacePlane))
                AddEntity(_FacePlane, false);
            // Runs only after both planes exist and the profile has been read, since it gives both
            // planes the current profile.
            SetEndPlaneProfile();

            _TunnelScan = xml.ReadObjectValue("TunnelScan") as SPTTunnelScan;
            // The scan takes the Guid of the blast header read at the start.
            if (_TunnelScan != null)
                _TunnelScan.BlastGuid = BlastHeader.Guid;
            _MSWModel = xml.ReadObjectValue("MSWModel") as SPMSWModel;

            _CommonDelayMgr = xml.ReadObjectValue("CommonDelayMgr") as SPTCommonDelayMgr;
            if (_CommonDelayMgr == null)
                _CommonDelayMgr = new SPTCommonDelayMgr();
            _CommonDelayMgr.BlastPtr = this;

            int[] aLongData = null;
            // Colours are stored as ARGB ints. When nothing is read into the array,
            // _SPTHoleTypeColor keeps its current value.
            xml.ReadArray("HoleTypeColor", ref aLongData);
            if (aLongData != null)
                _SPTHoleTypeColor = aLongData.Select(x => Color.FromArgb(x)).ToArray();

            _CutGuid = xml.ReadGuid("CutGuid");

            _LastSpuTransform = xml.ReadObjectValue("LastSpuTransform") as T3DTransform;


            // Every entity, whether loaded or added above, gets this blast as owner.
            foreach (var anItem in Entities())
            {
                anItem.Owner = this;
            }

            _DefaultDrillDiameter = xml.ReadDouble("DefaultDiameter", DEFAULT_DRILL_DIAMETER);
        }

        public override void WriteXml(XmlWriter writer)
        {
            // The writer must be an XmlExtendedWriter; its ShortFormat flag decides below whether
            // bulky parts are written.
            var xml = writer as XmlExtendedWriter;
            xml.WriteValue("FileHeader", _FileHeader);
            xml.WriteValue("Attachments", _FileAttachments);
            xml.WriteValue("BlastHeader", _BlastHeader);
            xml.WriteValue("ResourceMgr", _RMSelectorMgr);
            xml.WriteValue("Defaults", _Defaults);
            xml.WriteValue("Design", _DesignData);
            base.WriteXml(writer);
            xml.WriteList("Nodes", _Nodes);
            xml.WriteList("Ties", _Ties);
            xml.WriteList("Leadins", _Leadins);
            xml.WriteValue("Profile", _Profile);
            xml.WriteList("Baselines", _Baselines);
            xml.WriteList("Harnesses", _Harnesses);
            // In short format, the as-drilled data, vibration data and MSW model go out as empty
            // or null values under their usual keys. The key sequence therefore stays the one
            // ReadXml walks through.
            if (xml.ShortFormat)
                xml.WriteList("AsDrilled", new HashedArrayList<SPTAsDrilled>());
            else
                xml.WriteList("AsDrilled", _AsDrilled);
            xml.WriteList("HoleTypeNames", _SPTHoleTypeNames);
            xml.WriteValue("HoleVisibilityMgr", _HoleVisibilityMgr);
            xml.WriteValue("DefaultDrillRID", null); // temporarily keep writing for backward-compatibility
            xml.WriteValue("TunnelDirection", _TunnelDirection);
            xml.WriteValue("HoleInfoFontSizeRight", _HoleInfoFontSizeRight);
            xml.WriteValue("PercentAdvance", _PercentAdvance);
            xml.WriteValue("TotalProjectMetres", _TotalProjectMetres);
            xml.WriteValue("RoundsPerDay", _RoundsPerDay);
            xml.WriteValue("WorldCoordinates", _WorldCoordinates);

            var iredesHoleTypeNames = new List<int>();
            foreach (TypeOfHole aTypeOfHole in _IredesHoleTypeNames)
                iredesHoleTypeNames.Add((int)aTypeOfHole);
            xml.WriteList("IredesHoleTypeNames", iredesHoleTypeNames);

            if (xml.ShortFormat)
                xml.WriteValue("VibrationData", new SPTVibrationDataArray());
            else
                xml.WriteValue("VibrationData", _VibrationData);
            xml.WriteValue("VibrationDataOffset", _VibrationDataOffset);
            xml.WriteValue("EBSFieldReport", _EBSFieldReport);

            xml.WriteValue("HorizonMask", _HorizonCalculationMask);

            xml.WriteValue("UserSettings", _UserSettings);

            xml.WriteValue("EdevManager", _EdevManager);
            xml.WriteValue("HoleInfoFontSizeLeft", _HoleInfoFontSizeLeft);
            xml.WriteValue("BlastCoordinates", _BlastCoordinates);
            xml.WriteArray("HoleTypeVoid", _SPTHoleTypeVoid);
            xml.WriteValue("RoundType", _RoundType);
            xml.WriteValue("RoundNotes", _RoundNotes);
            xml.WriteValue("EndPlane", _EndPlane);
            xml.WriteValue("FacePlane", _FacePlane);
            // TunnelScan is always written as null, so a file saved here reads back with
            // _TunnelScan null.
            xml.WriteValue("TunnelScan", null);
            if (xml.ShortFormat)
                xml.WriteValue("MSWModel", null);
            else
                xml.WriteValue("MSWModel", _MSWModel);
            xml.WriteValue("CommonDelayMgr", _CommonDelayMgr);

            // Colours go out as ARGB ints, the form ReadXml turns back into Color;
            // _SPTHoleTypeColor must not be null here.
            xml.WriteArray("HoleTypeColor", _SPTHoleTypeColor.Select(x => x.ToArgb()).ToArray());

            xml.WriteValue("CutGuid", _CutGuid);
            xml.WriteValue("LastSpuTransform", _LastSpuTransform);
            xml.WriteValue("DefaultDiameter", _DefaultDrillDiameter);
        }

        public override void CopyXml(XmlWriter writer)
        {
            // After the base data, the resource manager is written under Resources so that
            // PasteXml can read it after its own base paste.
            base.CopyXml(writer);
            var xml = writer as XmlExtendedWriter;
            xml.WriteValue("Resources", _RMSelectorMgr);
        }

        public override void PasteXml(XmlReader reader)
        {
            base.PasteXml(reader);
            var xml = reader as XmlExtendedReader;
            var toCopyInResources = xml.ReadObjectValue("Resources") as RMSelectorMgr;
            // Pasted resources are merged into the existing manager rather than replacing it.
            _RMSelectorMgr.MergeResources(toCopyInResources);
        }

        #endregion // XML

        #region ScanTie trial calcs -------------------------------------------
        /// <summary>
        /// Sets the profile of both EndPlane and FacePlane to the current profile
        /// </summary>
        private void SetEndPlaneProfile()
        {
            _EndPlane.SetProfile(Profile);
            _FacePlane.SetProfile(Profile);
        }
        #endregion // ScanTie trial calcs

        #region TunnelProject Inherited ---------------------------------------

        /// <summary>
        /// Returns the largest numeric suffix among hole IDs whose row part equals rowbase, or 0
        /// when none match. Suffixes that do not parse as an int are ignored. For example, if two
        /// holes split to row F with suffixes 1 and 3, the result is 3, and AddFloorHoles numbers
        /// its first new hole F4.
        /// </summary>
        private int FindLastHoleIDNum(string rowbase)
        {
            int aPos;
            string aSuf = null, aRow = null, aPre = null;
            int thisBasePos = 0;
            foreach (BaseNode aNode in _Nodes)
                if (aNode is BaseHole)
                {
                    BaseHole.SplitHoleID((aNode as BaseHole).HoleID, out aRow, out aPre, out aSuf);
                    if (int.TryParse(aSuf, out aPos) && aRow == rowbase)
                        if (aPos > thisBasePos)
                            thisBasePos = aPos;
                }
            return thisBasePos;
        }


        private bool CheckHoleLocation(T3DVector apt)
        {
            // No hole is excluded, and selected holes count.
            return CheckHoleLocation(apt, null, false);
        }


        /// <summary>
        /// Returns false as soon as any SPTHole other than origpt lies closer to apt than the
        /// TunnelHoleMinCloseness setting (or its default). When ignoreSelected is set, selected
        /// holes are left out. Each failure adds one to _HolesFailedToMove, including failures from
        /// the hole generators. With a minimum of 0.2, a hole 0.15 away refuses the point.
        /// </summary>
        private bool CheckHoleLocation(T3DVector apt, BaseEntity origpt, bool ignoreSelected)
        {
            var MinCloseness = AppUtils.MachineData.asDouble("TunnelHoleMinCloseness", SPTUserSettings.DEF_TunnelHoleMinCloseness);
            foreach (var aNode in _Nodes.OfType<SPTHole>().Where(x => !ignoreSelected || !x.Selected))
            {
                if (origpt == null || aNode != origpt)
                {
                    var dist = EVGeometricAlgor.Distance3D(apt, aNode.Coords);
                    if (dist < MinCloseness)
                    {
                        _HolesFailedToMove++;
                        return false;
                    }
                }
            }
            return true;
        }

        private SPTHole AddHole(PolarVector aPt, double diameter, double alength, string anID, int holeType)
        {
            // Builds design data from the polar vector's angles and the given length and makes the
            // hole at the vector's start with collarKnown false. It then sets diameter and ID,
            // adds the hole to the blast and records it for undo.
            var drill = new SPTHoleDesignData();
            drill.Angle = aPt.VertAngle();
            drill.Bearing = aPt.HorzAngle();
            drill.Length = alength;
            drill.HoleType = holeType;
            var aHole = MakeHoleAtPoint(aPt.StartPt, drill, false);
            aHole.Diameter = diameter;
            aHole.HoleID = anID;
            this.AddEntity(aHole, false);
            this.UndoManager.MarkForAddUndo(aHole);
            aHole.Invalidate(UndoOperationType.Add);
            return aHole;
        }

        private SPTHole AddHole(T3DVector aPt, T3DVector bPt, double aDiam, String anID, int holeType, bool collarKnown = false)
        {
            // Derives design data from a collar point aPt and a toe point bPt. The vertical
            // difference is taken as absolute, so Acos gives an angle from 0 to π/2. Example: aPt
            // (0,0,0) and bPt (3,0,4) give length 5 and unit (0.6,0,0.8). The angle is acos 0.8 ≈
            // 0.6435 rad and the bearing is π/2 − atan2(0,0.6) = π/2.
            var adx = bPt.X - aPt.X;
            var ady = bPt.Y - aPt.Y;
            var adz = Math.Abs(bPt.Z - aPt.Z);
            var alen = Math.Sqrt(adx * adx + ady * ady + adz * adz);
            // Points less than 0.1 apart give no hole, and the caller gets null.
            if (alen < 0.1)
                return null;
            adx /= alen;
            ady /= alen;
            adz /= alen;
            var drill = new SPTHoleDesignData();
            drill.Angle = Math.Acos(adz);
            // Within 0.1 degree of the Z axis the horizontal part is too small to give a
            // direction, so the bearing is set to 0.
            if (drill.Angle < 0.1 * Math.PI / 180)
                drill.Bearing = 0;
            else
                drill.Bearing = (Math.PI / 2) - Math.Atan2(ady, adx);

            drill.Length = alen;
            drill.HoleType = holeType;
            drill.DrillMethod = DrillingMethodType.Normal;
            var aHole = MakeHoleAtPoint(aPt, drill, collarKnown);
            aHole.Diameter = aDiam;
            aHole.HoleID = anID;
            this.AddEntity(aHole, false);
            this.UndoManager.MarkForAddUndo(aHole);
            aHole.Invalidate(UndoOperationType.Add);
            return aHole;
        }

        public override BaseHole AddHole(T3DVector location, T3DVector toeLocation, object holeData, Guid guid)
        {
            // holeData must be SPTHoleDesignData; any other type reaches SPTHole.AddHole as null.
            return SPTHole.AddHole(this, location, toeLocation, holeData as SPTHoleDesignData, guid);
        }

        public BaseHole AddHole(T3DVector location, object holeData, Guid guid)
        {
            return SPTHole.AddHole(this, location, holeData as SPTHoleDesignData, guid);
        }

        public void AddFloorHoles(HoleToolFloorViewModel floorViewModel, out double achievedSpacing)
        {
            AddFloorHoles(floorViewModel.HoleTypeNameIndex, floorViewModel.Diameter, floorViewModel.HoleSpacing,
                                         floorViewModel.LookDownAngle, floorViewModel.OffsetFromFloor, floorViewModel.OffsetFromSides,
                                         floorViewModel.SpacingAtToe, out achievedSpacing);
        }

        public void AddCeilingHoles(HoleToolCeilingViewModel ceilingViewModel, bool spacingAtToe, out double achievedSpacing)
        {
            // Unlike the other tools, spacing at toe comes from the caller, not from the view
            // model.
            AddCeilingHoles(ceilingViewModel.HoleTypeNameIndex, ceilingViewModel.Diameter, ceilingViewModel.HoleSpacing,
                                           ceilingViewModel.LookUpAngle, ceilingViewModel.OffsetFromCeiling, ceilingViewModel.OffsetFromSides,
                                           spacingAtToe, out achievedSpacing);
        }

        public void AddSideHoles(HoleToolSidesViewModel sidesViewModel, out double achievedSpacing)
        {
            AddSideHoles(sidesViewModel.HoleTypeNameIndex, sidesViewModel.Diameter, sidesViewModel.HoleSpacing,
                                        sidesViewModel.LookOutAngle, sidesViewModel.LookUpAngle,
                                        sidesViewModel.StartFromHeight, sidesViewModel.StopHeight, sidesViewModel.OffsetFromSides,
                                        sidesViewModel.StopAt, out achievedSpacing);
        }

        public void AddContourHoles(HoleToolContourViewModel contourViewModel, out double achievedSpacing)
        {
            // Contour holes run round the whole profile. The stop height is the profile's maximum
            // height, StopAt is false, the offset angle is 0, and the row offset serves as the
            // side offset.
            AddPerimeterHoles(contourViewModel.HoleTypeNameIndex, contourViewModel.Diameter,
                                             contourViewModel.HoleSpacing, contourViewModel.LookoutAngle, contourViewModel.LookUpAngle,
                                             contourViewModel.StartFromHeight, Profile.ProfileMaxHeight(), contourViewModel.RowOffset,
                                             false, 0, out achievedSpacing);
        }

        public void AddPerimeterHoles(HoleToolPerimeterViewModel perimeterViewModel, out double achievedSpacing)
        {
            AddPerimeterHoles(perimeterViewModel.HoleTypeNameIndex, perimeterViewModel.Diameter,
                                             perimeterViewModel.HoleSpacing, perimeterViewModel.LookDownAngle, perimeterViewModel.LookUpAngle,
                                             perimeterViewModel.StartFromHeight, perimeterViewModel.StopHeight, perimeterViewModel.OffsetFromSides,
                                             perimeterViewModel.StopAt, perimeterViewModel.OffsetAngle, out achievedSpacing);
        }


        public void AddBaselineHoles(HoleToolBaselineViewModel baselineViewModel, out double achievedSpacing)
        {
            // The baseline is picked by index into _Baselines. The view model's look-up angle and
            // row offset fill the LookDownAngle and OffsetFromFloor slots of AddRowHoles.
            AddRowHoles(baselineViewModel.HoleTypeNameIndex, _Baselines[baselineViewModel.BaselineIndex], baselineViewModel.Diameter,
                                       baselineViewModel.HoleSpacing, baselineViewModel.LookUpAngle, baselineViewModel.RowOffset,
                                       baselineViewModel.RowOffsetFromEnd, out achievedSpacing);
        }

        // HOLE GENERATION FUNCTIONS -------------------------------------------

        public void AddFloorHoles(int HoleType, double HoleDiameter, double HoleSpacing,
                                         double LookDownAngle, double OffsetFromFloor, double OffsetFromSides,
                                         bool SpacingAtToe, out double AchievedSpacing)
        {
            // AchievedSpacing stays 0 when there is no profile and nothing is added.
            AchievedSpacing = 0;
            if (_Profile == null)
                return;

            var aLayer = LayerManager.LayerByID(2);
            // Layer 2 is switched on every time, even when no hole ends up added.
            aLayer.Visible = true;
            var holelist = new List<PolarVector>();
            _Profile.GetFloorHoles(HoleSpacing, OffsetFromSides, OffsetFromFloor, LookDownAngle, SpacingAtToe, _EndPlane.ZOffset, holelist, out AchievedSpacing);
            // Numbering continues from the highest existing F number. tick advances only for holes
            // that pass the closeness check, so the new IDs have no gaps.
            var tick = FindLastHoleIDNum("F") + 1;
            foreach (PolarVector aStar in holelist)
            {
                if (CheckHoleLocation(aStar.StartPt))
                {
                    // Each hole gets the end plane's ZOffset as its length, as in every generator
                    // here.
                    AddHole(aStar, HoleDiameter, _EndPlane.ZOffset, "F" + tick.ToString(), HoleType);
                    tick++;
                }
            }
        }

        public void AddCeilingHoles(int HoleType, double HoleDiameter, double HoleSpacing,
                                           double LookDownAngle, double OffsetFromCeiling, double OffsetFromSides,
                                           bool SpacingAtToe, out double AchievedSpacing)
        {
            AchievedSpacing = 0;
            // Ceiling holes need a square profile; any other profile type returns with
            // AchievedSpacing 0.
            if (_Profile == null || !(_Profile is TunnelProfileSquare))
                return;

            var aLayer = LayerManager.LayerByID(2);
            aLayer.Visible = true;
            var holelist = new List<PolarVector>();
            (_Profile as TunnelProfileSquare).GetCeilingHoles(HoleSpacing, OffsetFromSides, OffsetFromCeiling, LookDownAngle, SpacingAtToe, _EndPlane.ZOffset, holelist, out AchievedSpacing);
            var tick = FindLastHoleIDNum("X") + 1;
            foreach (PolarVector aStar in holelist)
            {
                if (CheckHoleLocation(aStar.StartPt))
                {
                    AddHole(aStar, HoleDiameter, _EndPlane.ZOffset, "X" + tick.ToString(), HoleType);
                    tick++;
                }
            }
        }

        public void AddSideHoles(int HoleType, double HoleDiameter, double HoleSpacing,
                                        double LookDownAngle, double LookUpAngle,
                                        double OffsetFromFloor, double StopHeight,
                                        double OffsetFromSides, bool StopAt, out double AchievedSpacing)
        {
            AchievedSpacing = 0;
            if (_Profile == null || !(_Profile is TunnelProfileSquare))
                return;

            var aLayer = LayerManager.LayerByID(2);
            aLayer.Visible = true;
            var holelist = new List<PolarVector>();
            // Side holes also need a square profile, but they are laid out by the profile's
            // perimeter routine with offset angle 0 and take IDs prefixed S.
            _Profile.GetPerimeterHoles(HoleSpacing, OffsetFromSides, OffsetFromFloor, StopHeight, LookDownAngle, LookUpAngle, StopAt, 0, holelist, out AchievedSpacing);
            var tick = FindLastHoleIDNum("S") + 1;
            foreach (PolarVector aStar in holelist)
            {
                if (CheckHoleLocation(aStar.StartPt))
                {
                    AddHole(aStar, HoleDiameter, _EndPlane.ZOffset, "S" + tick.ToString(), HoleType);
                    tick++;
                }
            }
        }

        public void AddRowHoles(int HoleType, SPTBaseline aBaseline, double HoleDiameter, double HoleSpacing,
                                       double LookDownAngle,
                                       double OffsetFromFloor, double OffsetFromEnd, out double AchievedSpacing)
        {
            AchievedSpacing = 0;
            if (_Profile == null)
                return;

            var aLayer = LayerManager.LayerByID(2);
            aLayer.Visible = true;
            var holelist = new List<PolarVector>();
            // Row holes are placed along the baseline from its start to its end coordinates and
            // take IDs prefixed R.
            _Profile.GetRowHoles(aBaseline.StartCoords, aBaseline.EndCoords, HoleSpacing, OffsetFromFloor, OffsetFromEnd, LookDownAngle,
                holelist, out AchievedSpacing);
            var tick = FindLastHoleIDNum("R") + 1;
            foreach (PolarVector aStar in holelist)
            {
                if (CheckHoleLocation(aStar.StartPt))
                {
                    AddHole(aStar, HoleDiameter, _EndPlane.ZOffset, "R" + tick.ToString(), HoleType);
                    tick++;
                }
            }
        }

        public void AddPerimeterHoles(int HoleType, double HoleDiameter, double HoleSpacing,
                                             double LookOutAngle, double LookupAngle,
                                             double OffsetFromFloor, double StopHeight,
                                             double OffsetFromSides, bool StopAt, double offsetAngle, out double AchievedSpacing)
        {
            AchievedSpacing = 0;
            if (_Profile == null)
                return;

            var aLayer = LayerManager.LayerByID(2);
            aLayer.Visible = true;
            var holelist = new List<PolarVector>();
            // Perimeter holes take the offset angle from the caller and IDs prefixed P.
            _Profile.GetPerimeterHoles(HoleSpacing, OffsetFromSides, OffsetFromFloor,
                                                                     StopHeight, LookOutAngle, LookupAngle, StopAt, offsetAngle, holelist, out AchievedSpacing);
            var tick = FindLastHoleIDNum("P") + 1;
            if (holelist.Count > 0)
            {
                foreach (PolarVector aStar in holelist)
                {
                    if (CheckHoleLocation(aStar.StartPt))
                    {
                        AddHole(aStar, HoleDiameter, _EndPlane.ZOffset, "P" + tick.ToString(), HoleType);
                        tick++;
                    }
                }
            }
        }

        public override T3DVector CoordinateOrigin()
        {
            // The origin is always (0,0,0), and a new vector is returned on each call.
            return new T3DVector(0, 0, 0);
        }
        #endregion // TunnelProject Inherited
    }
}
