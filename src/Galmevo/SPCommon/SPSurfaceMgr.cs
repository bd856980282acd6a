/*
 * Keeps the blast's surfaces in one list keyed by SPSurfaceType and answers lookups, draping and
 * line projection against them. Lookups scan the list and take the first surface with a matching
 * ID, so RegisterSurface keeps IDs unique by clearing and removing any surface that already holds
 * the requested ID. RegisterSurfaces rebuilds the whole list from a blast. Bench and floor queries
 * map a floor index to an ID with DrillSurfIndexToID and hand the work to that surface, and both
 * projection methods share _LastTriFloor across calls. Static helpers map IDs and indices to
 * names, and the list and tracked ID are copied for undo and cloning and written to XML.
 */
using System;
using System.Collections.Generic;

namespace Galmevo.SPCommon
{
    using ADTYPES = Galmevo.EVLibrary.ISurface;
    using QuateLio;
    using Calnoza.Utils.IO;
    using Galmevo.EVLibrary;
    using CommonDesign;
    using Properties;
    using System.Xml.Serialization;
    using System.Xml;
    using System.Xml.Schema;
    using System.Linq;
    using Calnoza.Utils;

    /// <summary>
    /// Surface Manager class. Keeps track of surfaces as CSP surface function calls are made on various kinds of substrata
    /// </summary>
    [XSerializable]
    public class SPSurfaceMgr : ISurfaceMgr, IXmlSerializable, ICloneable, IUndoDataObject
    {

        #region Data
        // Note: This was a linked list in Symphony F4 to gain speed with uncommitted type substitutions. As blast evolves we dropped
        // the need for this. List<> is an array with extension capacity. I think it's a better solution.
        private readonly List<ADTYPES> _Surfaces = new List<ADTYPES>();

        /// <summary>
        /// Only copied by AssignData and read or written in XML; no other member here uses it.
        /// </summary>
        private SPSurfaceType _TrackSurface = SPSurfaceType.None; // SRLTS 1983 tracking
        /// <summary>
        /// Passed by reference to every FindLineIntercept call from the bench and floor
        /// projections, so whatever the surface leaves in it carries into the next call; it starts
        /// at -1.
        /// </summary>
        private int _LastTriFloor = -1; // track what surface a line is projected onto
        #endregion Data

        #region Constructor - Destructor
        /// <summary>
        /// Default Constructor
        /// </summary>
        public SPSurfaceMgr()
        {
        }

        #endregion Constructor - Destructor

        /// <summary>
        /// add Surface method.
        /// </summary>
        /// <param name="surface">Surface object to add (.NET )</param>
        public void AddSurface(ISurface surface)
        {
            // Appends without checking IDs, so a second surface with an ID already present is kept
            // but never found by SurfaceByID, which returns the first match.
            _Surfaces.Add(surface);
        }

        /// <summary>
        /// Checks every surface without stopping at the first failure and adds one message per
        /// surface whose entity is no longer in the blast; surfaces that are not BaseEntity always
        /// pass.
        /// </summary>
        public bool Verify(List<string> messages, SPBlast blast)
        {
            bool result = true;
            // Verify Sufaces
            foreach (var surface in _Surfaces)
            {
                var mybe = surface as BaseEntity;
                if (mybe != null && blast.Contains(mybe) == false)
                {
                    messages.Add($"Surface {SurfaceName(surface.SurfaceID)} registration no longer present in blast");
                    result = false;
                }
            }
            return result;
        }

        #region ISurfaceMgr Members

        /// <summary>
        /// Implementation of the IUndoDataObject method
        /// </summary>
        /// <param name="anObj">An object to copy from</param>
        public void AssignData(object anObj, UndoManager.AssignDataType assignType)
        {
            // Any source that is not an SPSurfaceMgr, including null, throws ArgumentException.
            var mgr = (anObj as SPSurfaceMgr) ?? throw new ArgumentException("Attempted AssignData from non SPSurfaceMgr object");

            // _LastTriFloor is not copied, so the target keeps its own projection state.
            CalnozaUtils.CopyList(_Surfaces, (anObj as SPSurfaceMgr)._Surfaces);

            _TrackSurface =  mgr._TrackSurface;
        }

        /// <summary>
        /// Enumerate surfaces in manager.
        /// </summary>
        /// <returns>An enumerator object to iterate over all surfaces</returns>
        public IEnumerable<ISurface> Surfaces()
        {
            // Returns the live list, not a copy: registering or removing surfaces while a caller
            // enumerates makes the enumerator throw InvalidOperationException.
            return _Surfaces;
        }

        public ADTYPES SurfaceByID(SPSurfaceType id)
        {
            // Linear scan that returns the first surface with the ID, or null when none has it.
            return _Surfaces.FirstOrDefault(x => x.SurfaceID == id);
        }

        public bool FaceSurfaceAvailable => SurfaceByID(SPSurfaceType.BlastFace) != null;

        public bool BenchSurfaceAvailable => SurfaceByID(SPSurfaceType.DrillBench) != null;

        public bool FloorSurfaceAvailable(int floor)
        {
            // Indices that have no case of their own, such as 0 or 1, map to DrillFloor1, so for
            // them this reports whether floor 1 exists.
            return SurfaceByID(DrillSurfIndexToID(floor)) != null;
        }

        /// <summary>
        /// Strata surface id: 0 - 11 -> skip floors 1 - 4 (draped only) -> 12 - 23
        /// </summary>
        /// <param name="istrata"></param>
        /// <returns></returns>
        public SPSurfaceType GetStrataSurfaceID(int istrata)
        {
            // There is no range check, so the caller must keep istrata within 0–23; 12 is the
            // first value that uses the PostStrataM range.
            if (istrata < 12)
                return (SPSurfaceType)((int)SPSurfaceType.SurfaceA + istrata); // 0 - 11 -> 7 - 18
            else
                return (SPSurfaceType)((int)SPSurfaceType.PostStrataM + (istrata - 12)); // 12 - 23 -> 22 - 33
        }

        public bool DrapePointOnBench(T3DVector point)
        { // Here we adjust the point of the overall hole exit passed in into the exit z value
            var s = SurfaceByID(SPSurfaceType.DrillBench);
            if (s != null)
            {
                // The point is changed in place; without a bench it is left untouched and false is
                // returned.
                s.DrapePointOnSurface(point);
                return true;
            }
            else return false;
        }

        /// <summary>
        /// Projecting line from exit with dip/bearing - return point of intersection 
        /// </summary>
        /// <param name="point"></param>
        /// <param name="angle"></param>
        /// <param name="bearing"></param>
        /// <param name="result"></param>
        /// <returns>True = valid retuns, false if surface does not exist</returns>
        public bool ProjectPointOnBench(T3DVector point, double angle, double bearing, out T3DVector result)
        {
            var s = SurfaceByID(SPSurfaceType.DrillBench);
            result = null;
            if (s != null)
            {
                // A unit-length direction from the point; the vertical argument is π − angle, so
                // an angle of π/2 stays π/2 and an angle of 0 becomes π.
                PolarVector plnr = new PolarVector(point, bearing, Math.PI - angle, 1.0);
                // True only when FindLineIntercept returns 0; result stays null when there is no
                // bench.
                return s.FindLineIntercept(plnr, false, out result, ref _LastTriFloor) == 0;
            }
            else return false;
        }

        /// <summary>
        /// The idea was to project some point to a surface of fracture to reckon where it's going when it gets there. Legacy description
        /// </summary>
        /// <param name="point"></param>
        /// <param name="angle"></param>
        /// <param name="bearing"></param>
        /// <param name="result"></param>
        /// <param name="floor"></param>
        /// <returns></returns>
        public bool DrapePointOnFloor(T3DVector point, double angle, double bearing, out T3DVector result, int floor)
        {
            // The floor index goes through DrillSurfIndexToID, so 5 selects SurfaceA and unknown
            // indices select DrillFloor1.
            var s = SurfaceByID(DrillSurfIndexToID(floor));
            result = null;
            if (s != null)
            {
                PolarVector plnr = new PolarVector(point, bearing, Math.PI - angle, 1.0);
                // Same projection as ProjectPointOnBench, and it updates the same _LastTriFloor
                // value.
                return s.FindLineIntercept(plnr, false, out result, ref _LastTriFloor) == 0;
            }
            else return false;
        }

        public bool BenchIsActual()
        {
            var s = SurfaceByID(SPSurfaceType.DrillBench);
            return s != null && s.IsActual();
        }

        public bool FloorIsActual(int floor)
        {
            var s = SurfaceByID(DrillSurfIndexToID(floor));
            // A missing surface counts as not actual.
            return s != null ? s.IsActual() : false;
        }

        public bool FindCollarZ(double x, double y, out double z)
        {
            // Legacy Code for collar Z may retreive the original point data for the hole that goes through stratigraphy
            // really for the selected strata only. Whether this is surface point or an interpolated point
            z = 100;
            return true;
        }
        #endregion ISurfaceMgr Members

        #region More than ISurfaceMgr

        private int IndexOf(SPSurfaceType surfID)
        {
            // Stays -1 when no surface has the ID; otherwise the loop returns the first matching
            // index.
            int cinx = -1;

            for (int inx = 0; inx < _Surfaces.Count; inx++)
            {
                if (_Surfaces[inx].SurfaceID == surfID)
                    return inx;
            }
            return cinx;
        }

        public void RegisterSurface(SPSurfaceType itype, ISurface surface, IUndoManager undoMgr)
        {
            if (itype == SPSurfaceType.None)
            {
                // Passing None unregisters: the surface is removed if present, nothing is removed
                // if it is absent, and its ID becomes None either way.
                _Surfaces.Remove(surface);
                if (undoMgr != null && surface is BaseEntity) undoMgr.MarkForEditUndo((surface as BaseEntity));
                surface.SurfaceID = SPSurfaceType.None;
                return;
            }

            int inxr = IndexOf(itype);
            if (inxr > -1)
            {
                // The current holder of the ID is marked for undo while it still has that ID, then
                // cleared and dropped, which keeps one surface per ID.
                if (undoMgr != null && _Surfaces[inxr] is BaseEntity) undoMgr.MarkForEditUndo((_Surfaces[inxr] as BaseEntity));
                _Surfaces[inxr].SurfaceID = SPSurfaceType.None;
                _Surfaces.RemoveAt(inxr);
            }

            // The incoming surface is marked before its ID is overwritten.
            if (undoMgr != null && surface is BaseEntity) undoMgr.MarkForEditUndo((surface as BaseEntity));

            surface.SurfaceID = itype;
            // Re-registering a surface that is already in the list under a new ID only changes its
            // ID, so it is never listed twice.
            inxr = _Surfaces.IndexOf(surface);
            if (inxr < 0)
            {
                _Surfaces.Add(surface);
            }
        }

        public void RegisterSurfaces(SPBlast blast)
        {
            // Starts from empty and re-registers every ID from the blast; where two entities carry
            // the same ID, the later one wins and the earlier one gets None.
            _Surfaces.Clear();

            List<BaseEntity> removals = new List<BaseEntity>();

            // First we need to detach from Blast entites any surfaces -> move them to blast last known serislization 
            foreach (var ent in blast.SurveyEntities)
            {
                // BaseSurface entries are only collected here and moved to blast.Surfaces after
                // the loop, because the loop is enumerating SurveyEntities; the final loop
                // registers them. The BaseSurface test comes first, so such an entity is not
                // registered here even if it is also an ISurface.
                if (ent is BaseSurface) removals.Add(ent);
                else if (ent is ADTYPES)
                {
                    var stmp = ent as ADTYPES;
                    // No undo manager is passed, so nothing is marked; an entity whose SurfaceID
                    // is None is dropped rather than added.
                    RegisterSurface(stmp.SurfaceID, stmp, null);
                }
            }

            // Bounce them out of the enumeration
            for (int inx = removals.Count - 1; inx >= 0; inx--)
            {
                var bent = removals[inx];
                if (bent is BaseSurface bs)
                {
                    blast.Surfaces.Add(bs);
                    blast.SurveyEntities.Remove(bent);
                }
            }

            foreach (var ent in blast.Surfaces)
            {
                if (ent is ADTYPES stmp)
                {
                    // Covers both the surfaces already in blast.Surfaces and the ones just moved
                    // there.
                    RegisterSurface(stmp.SurfaceID, stmp, null);
                }
            }
        }

        public void SetRecalcFlags(double[] intercepts, double[] oldIntercepts)
        {
            // oldIntercepts must be at least as long as intercepts, or the indexing throws
            // IndexOutOfRangeException.
            for (int inx = 0; inx < intercepts.Length; inx++)
            {
                // Entry inx maps to the ID that is inx above SurfaceA; when no such surface is
                // registered, both flag updates are skipped.
                int si = IndexOf((SPSurfaceType)((int)SPSurfaceType.SurfaceA + inx)); // I am ashamed
                if (si > -1)
                    _Surfaces[si].SkipCalculation = true;

                // A surface stays skipped unless its depth moved by 0.01 or more: 5.000 against
                // 5.004 stays skipped, while 5.00 against 5.02 is recalculated.
                var isSameDepth = Math.Abs(intercepts[inx] - oldIntercepts[inx]) < 0.01; // 10mm tolerance
                if (!isSameDepth && si > -1)
                {
                    _Surfaces[si].SkipCalculation = false;
                }
            }
        }


        /// <summary>
        /// Index-to-name table that matches DrillSurfIndexToID case for case, so DrillFloorName(i)
        /// equals SurfaceName(DrillSurfIndexToID(i)). For example, 17 gives the M name, and any
        /// index without a case, such as 1, gives the floor 1 name; change both tables together.
        /// </summary>
        public static string DrillFloorName(int ifloor)
        {
            switch (ifloor)
            {
                case 2:
                    return StrResources.stSurfaceDrillFloor2;
                case 3:
                    return StrResources.stSurfaceDrillFloor3;
                case 4:
                    return StrResources.stSurfaceDrillFloor4;
                case 5:
                    return StrResources.stSurfaceA;
                case 6:
                    return StrResources.stSurfaceB;
                case 7:
                    return StrResources.stSurfaceC;
                case 8:
                    return StrResources.stSurfaceD;
                case 9:
                    return StrResources.stSurfaceE;
                case 10:
                    return StrResources.stSurfaceF;
                case 11:
                    return StrResources.stSurfaceG;
                case 12:
                    return StrResources.stSurfaceH;
                case 13:
                    return StrResources.stSurfaceI;
                case 14:
                    return StrResources.stSurfaceJ;
                case 15:
                    return StrResources.stSurfaceK;
                case 16:
                    return StrResources.stSurfaceL;
                case 17:
                    return StrResources.stSurfaceM;
                case 18:
                    return StrResources.stSurfaceN;
                case 19:
                    return StrResources.stSurfaceO;
                case 20:
                    return StrResources.stSurfaceP;
                case 21:
                    return StrResources.stSurfaceQ;
                case 22:
                    return StrResources.stSurfaceR;
                case 23:
                    return StrResources.stSurfaceS;
                case 24:
                    return StrResources.stSurfaceT;
                case 25:
                    return StrResources.stSurfaceU;
                case 26:
                    return StrResources.stSurfaceV;
                case 27:
                    return StrResources.stSurfaceW;
                case 28:
                    return StrResources.stSurfaceX;
                default:
                    return StrResources.stSurfaceDrillFloor1;
            }
        }

        /// <summary>
        /// Return the unique string name for a surface ID. This method related to SurfaceList manager concept.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string SurfaceName(SPSurfaceType id)
        {
            // None and any ID without a case give an empty string; strata A–L and M–X use the same
            // name resources as DrillFloorName.
            switch ((int)id)
            {
                case (int)SPSurfaceType.None:
                    return "";
                case (int)SPSurfaceType.DrillBench:
                    return StrResources.stSurfaceDrillBench;
                case (int)SPSurfaceType.DrillFloor1:
                    return StrResources.stSurfaceDrillFloor1;
                case (int)SPSurfaceType.BlastFace:
                    return StrResources.stSurfaceFace;
                case (int)SPSurfaceType.PreVolume:
                    return StrResources.stSurfaceVolume;
                case (int)SPSurfaceType.PostVolume:
                    return StrResources.stSurfacePostVolume;
                case (int)SPSurfaceType.MuckPile:
                    return StrResources.stSurfacePostMuck;
                case (int)SPSurfaceType.PostBlastFloor:
                    return StrResources.stSurfacePostFloor;
                case (int)SPSurfaceType.SurfaceA:
                    return StrResources.stSurfaceA;
                case (int)SPSurfaceType.SurfaceB:
                    return StrResources.stSurfaceB;
                case (int)SPSurfaceType.SurfaceC:
                    return StrResources.stSurfaceC;
                case (int)SPSurfaceType.SurfaceD:
                    return StrResources.stSurfaceD;
                case (int)SPSurfaceType.SurfaceE:
                    return StrResources.stSurfaceE;
                case (int)SPSurfaceType.SurfaceF:
                    return StrResources.stSurfaceF;
                case (int)SPSurfaceType.SurfaceG:
                    return StrResources.stSurfaceG;
                case (int)SPSurfaceType.SurfaceH:
                    return StrResources.stSurfaceH;
                case (int)SPSurfaceType.SurfaceI:
                    return StrResources.stSurfaceI;
                case (int)SPSurfaceType.SurfaceJ:
                    return StrResources.stSurfaceJ;
                case (int)SPSurfaceType.SurfaceK:
                    return StrResources.stSurfaceK;
                case (int)SPSurfaceType.SurfaceL:
                    return StrResources.stSurfaceL;
                case (int)SPSurfaceType.DrillFloor2:
                    return StrResources.stSurfaceDrillFloor2;
                case (int)SPSurfaceType.DrillFloor3:
                    return StrResources.stSurfaceDrillFloor3;
                case (int)SPSurfaceType.DrillFloor4:
                    return StrResources.stSurfaceDrillFloor4;
                case (int)SPSurfaceType.PostStrataM:
                    return StrResources.stSurfaceM;
                case (int)SPSurfaceType.PostStrataN:
                    return StrResources.stSurfaceN;
                case (int)SPSurfaceType.PostStrataO:
                    return StrResources.stSurfaceO;
                case (int)SPSurfaceType.PostStrataP:
                    return StrResources.stSurfaceP;
                case (int)SPSurfaceType.PostStrataQ:
                    return StrResources.stSurfaceQ;
                case (int)SPSurfaceType.PostStrataR:
                    return StrResources.stSurfaceR;
                case (int)SPSurfaceType.PostStrataS:
                    return StrResources.stSurfaceS;
                case (int)SPSurfaceType.PostStrataT:
                    return StrResources.stSurfaceT;
                case (int)SPSurfaceType.PostStrataU:
                    return StrResources.stSurfaceU;
                case (int)SPSurfaceType.PostStrataV:
                    return StrResources.stSurfaceV;
                case (int)SPSurfaceType.PostStrataW:
                    return StrResources.stSurfaceW;
                case (int)SPSurfaceType.PostStrataX:
                    return StrResources.stSurfaceX;
                case (int)SPSurfaceType.Topography:
                    return StrResources.stSurfaceTopography;
                default:
                    return "";
            }
        }

        public static string SurfaceNameShort(SPSurfaceType id)
        {
            // Only drill floors and strata have short names: DrillFloor1–4 give A–D, and strata
            // give "St " plus their letter, so PostStrataQ gives "St Q"; every other ID falls
            // through to an empty string.
            switch ((int)id)
            {
                case (int)SPSurfaceType.None:
                    break;
                case (int)SPSurfaceType.DrillBench:
                    break;
                case (int)SPSurfaceType.DrillFloor1:
                    return "A";
                case (int)SPSurfaceType.BlastFace:
                    break;
                case (int)SPSurfaceType.PreVolume:
                    break;
                case (int)SPSurfaceType.PostVolume:
                    break;
                case (int)SPSurfaceType.MuckPile:
                    break;
                case (int)SPSurfaceType.PostBlastFloor:
                    break;
                case (int)SPSurfaceType.SurfaceA:
                    return "St A";
                case (int)SPSurfaceType.SurfaceB:
                    return "St B";
                case (int)SPSurfaceType.SurfaceC:
                    return "St C";
                case (int)SPSurfaceType.SurfaceD:
                    return "St D";
                case (int)SPSurfaceType.SurfaceE:
                    return "St E";
                case (int)SPSurfaceType.SurfaceF:
                    return "St F";
                case (int)SPSurfaceType.SurfaceG:
                    return "St G";
                case (int)SPSurfaceType.SurfaceH:
                    return "St H";
                case (int)SPSurfaceType.SurfaceI:
                    return "St I";
                case (int)SPSurfaceType.SurfaceJ:
                    return "St J";
                case (int)SPSurfaceType.SurfaceK:
                    return "St K";
                case (int)SPSurfaceType.SurfaceL:
                    return "St L";
                case (int)SPSurfaceType.DrillFloor2:
                    return "B";
                case (int)SPSurfaceType.DrillFloor3:
                    return "C";
                case (int)SPSurfaceType.DrillFloor4:
                    return "D";
                case (int)SPSurfaceType.PostStrataM:
                    return "St M";
                case (int)SPSurfaceType.PostStrataN:
                    return "St N";
                case (int)SPSurfaceType.PostStrataO:
                    return "St O";
                case (int)SPSurfaceType.PostStrataP:
                    return "St P";
                case (int)SPSurfaceType.PostStrataQ:
                    return "St Q";
                case (int)SPSurfaceType.PostStrataR:
                    return "St R";
                case (int)SPSurfaceType.PostStrataS:
                    return "St S";
                case (int)SPSurfaceType.PostStrataT:
                    return "St T";
                case (int)SPSurfaceType.PostStrataU:
                    return "St U";
                case (int)SPSurfaceType.PostStrataV:
                    return "St V";
                case (int)SPSurfaceType.PostStrataW:
                    return "St W";
                case (int)SPSurfaceType.PostStrataX:
                    return "St X";
                default:
                    break;
            }
            return "";
        }

        public static SPSurfaceType DrillSurfIndexToID(int inx)
        {
            // Indices 2–4 are drill floors 2–4, 5–16 are SurfaceA–L and 17–28 are PostStrataM–X;
            // anything else, including 0, 1 and 29, falls back to DrillFloor1.
            switch (inx)
            {
                case 2:
                    return SPSurfaceType.DrillFloor2;
                case 3:
                    return SPSurfaceType.DrillFloor3;
                case 4:
                    return SPSurfaceType.DrillFloor4;
                case 5:
                    return SPSurfaceType.SurfaceA;
                case 6:
                    return SPSurfaceType.SurfaceB;
                case 7:
                    return SPSurfaceType.SurfaceC;
                case 8:
                    return SPSurfaceType.SurfaceD;
                case 9:
                    return SPSurfaceType.SurfaceE;
                case 10:
                    return SPSurfaceType.SurfaceF;
                case 11:
                    return SPSurfaceType.SurfaceG;
                case 12:
                    return SPSurfaceType.SurfaceH;
                case 13:
                    return SPSurfaceType.SurfaceI;
                case 14:
                    return SPSurfaceType.SurfaceJ;
                case 15:
                    return SPSurfaceType.SurfaceK;
                case 16:
                    return SPSurfaceType.SurfaceL;
                case 17:
                    return SPSurfaceType.PostStrataM;
                case 18:
                    return SPSurfaceType.PostStrataN;
                case 19:
                    return SPSurfaceType.PostStrataO;
                case 20:
                    return SPSurfaceType.PostStrataP;
                case 21:
                    return SPSurfaceType.PostStrataQ;
                case 22:
                    return SPSurfaceType.PostStrataR;
                case 23:
                    return SPSurfaceType.PostStrataS;
                case 24:
                    return SPSurfaceType.PostStrataT;
                case 25:
                    return SPSurfaceType.PostStrataU;
                case 26:
                    return SPSurfaceType.PostStrataV;
                case 27:
                    return SPSurfaceType.PostStrataW;
                case 28:
                    return SPSurfaceType.PostStrataX;
                default:
                    return SPSurfaceType.DrillFloor1;
            }
        }

        public static bool IsStrataSurface(SPSurfaceType surfType)
        {
            // The range tests rely on SurfaceA–SurfaceL and PostStrataM–PostStrataX each being
            // contiguous in the enum, so reordering it changes which IDs count as strata.
            return ((surfType >= SPSurfaceType.SurfaceA && surfType <= SPSurfaceType.SurfaceL) ||
               ((surfType >= SPSurfaceType.PostStrataM && surfType <= SPSurfaceType.PostStrataX)));
        }

        public static bool IsDrillSurface(SPSurfaceType surfType)
        {
            // Drill surfaces are the strata plus the bench and drill floors 1–4; face, volume,
            // muck pile and every other ID return false.
            return (IsStrataSurface(surfType) ||
               (surfType == SPSurfaceType.DrillBench ||
               surfType == SPSurfaceType.DrillFloor1 || // A
               surfType == SPSurfaceType.DrillFloor2 || // B
               surfType == SPSurfaceType.DrillFloor3 || // C
               surfType == SPSurfaceType.DrillFloor4)); // D
        }
        #endregion (More member functions not in interface)

        #region IXmlSerializable Members

        /// <summary>
        /// Null is the value IXmlSerializable expects from this method.
        /// </summary>
        public XmlSchema GetSchema()
        { return null; }

        public void ReadXml(XmlReader reader)
        {
            // Requires an XmlExtendedReader: any other reader makes xreader null, and the next
            // line then throws NullReferenceException.
            XmlExtendedReader xreader = reader as XmlExtendedReader;
            xreader.ReadList("Surfaces", _Surfaces);

            // Elements are read in the order WriteXml writes them, surfaces first and then
            // TrackSurface.
            _TrackSurface = (SPSurfaceType)xreader.ReadEnum("TrackSurface", typeof(SPSurfaceType));
        }

        public void WriteXml(XmlWriter writer)
        {
            // Requires an XmlExtendedWriter in the same way; the write order must stay in step
            // with ReadXml.
            XmlExtendedWriter xwriter = writer as XmlExtendedWriter;
            xwriter.WriteList("Surfaces", _Surfaces);
            xwriter.WriteValue("TrackSurface", _TrackSurface);
        }
        #endregion IXmlSerializable Members
        public object Clone()
        {
            var result = new SPSurfaceMgr();
            // The copy is filled through AssignData, so it gets the same surfaces and tracked ID
            // but keeps its own _LastTriFloor of -1.
            result.AssignData(this, UndoManager.AssignDataType.Clone);
            return result;
        }
        #region IUndoDataObject Members

        /// <summary>
        /// The undo hooks do nothing here; the manager exposes no collection and counts as a single
        /// undo unit.
        /// </summary>
        public System.Collections.IList Collection => null;

        public void Link()
        { }

        public void Unlink()
        { }

        public void MarkEdit()
        { }

        public void Invalidate(UndoOperation.UndoOperationType utype)
        { }

        public int UndoSize()
        {
            return 1;
        }
        #endregion IUndoDataObject Members
    }
}
