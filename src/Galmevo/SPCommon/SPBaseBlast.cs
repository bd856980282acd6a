/*
 * Abstract partial base for a blast design. It holds the file and blast headers, defaults and
 * design data, the node, tie and leadin collections, and a set of calculator and manager objects,
 * exposing most of them through properties. Holes are not kept in their own list: each hole query
 * filters _Nodes by type, so counts and sequences follow the live node collection. Tie queries
 * classify ties by their selector, and leadin queries look at EBS logger IDs, types and modes. The
 * headers, defaults, design data and file manager are null after construction and must be assigned
 * before members that read them, such as FileName, LoadingRules, HoleTypeNames and IsWireless.
 */
using C5;
using DevExpress.XtraPrinting;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Interfaces;
using Galmevo.EVLibrary;
using Galmevo.IREDES;
using Galmevo.RMLibrary;
using Galmevo.SPCommon.Classes;
using QuateLio;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Galmevo.SPCommon
{
    public abstract partial class SPBaseBlast : BaseEntityOwner, INodeOwner, IHoleOwner, IScalePrint, IResourceOwner, IHoleVisibilityOwner
    {
        // Constants
        public const int ALL_HORIZONS_MASK = 33554431;

        /// <summary>
        /// _DesignData backs both BaseDesignData and SPDesignData below, so those two properties
        /// are two interface views of the same object.
        /// </summary>
        protected Attachments _FileAttachments;
        protected FileHeader _FileHeader; // File header msg pack blob
        protected BlastHeader _BlastHeader; // Blast header msg pack blob
        protected UIDefaultValues _UIDefaults;
        protected DataFileMgr _DataFileMgr;
        protected DefaultValues _Defaults; // Default values msg pack blob
        protected DesignData _DesignData; // Design Data msg pack blob

        /// <summary>
        /// Nodes, ties and leadins live in C5 hashed lists, which reject duplicate items and allow
        /// indexed access; the delete loops further down rely on that indexing.
        /// </summary>
        protected C5.HashedArrayList<BaseNode> _Nodes = new C5.HashedArrayList<BaseNode>();
        protected C5.HashedArrayList<BaseTie> _Ties = new C5.HashedArrayList<BaseTie>();
        protected C5.HashedArrayList<BaseLeadin> _Leadins = new C5.HashedArrayList<BaseLeadin>();

        protected double _HoleTargetRadius;
        protected double _VisualiseToTime;
        /// <summary>
        /// Starts as ALL_HORIZONS_MASK; HorizonCalculationMask replaces the whole value with no
        /// range check.
        /// </summary>
        protected int _HorizonCalculationMask = ALL_HORIZONS_MASK;
        protected SPHoleVisibility _HoleVisibilityMgr = new SPHoleVisibility();
        protected RMSelectorMgr _RMSelectorMgr; // Resource Management
        protected RMPickListMgr _PickListMgr; // Pick List Management

        protected SPEBSUtils _EBSUtils;
        protected SPEBSFieldReport _EBSFieldReport = new SPEBSFieldReport();
        protected SPISTimingCalc _TimingCalc = new SPISTimingCalc();
        protected SPISDelaunayCalc _ISDelaunayCalc = new SPISDelaunayCalc();
        protected SPEBSTimingObjectCalc _EBSTimingCalc = new SPEBSTimingObjectCalc();
        protected SPConsumptionCalc _ConsumptionCalc = new SPConsumptionCalc();
        protected SPAttachmentMgr _AttachmentMgr = new SPAttachmentMgr();
        protected SPHoleProximityCalc _ProximityCalc = new SPHoleProximityCalc();

        protected double _DefaultBearing;
        /// <summary>
        /// Starts at 8 and can be replaced through OverlapWindow.
        /// </summary>
        protected double _OverlapWindow = 8;
        protected double _VibrationDataOffset;
        protected SPTVibrationDataArray _VibrationData = new SPTVibrationDataArray();
        protected EncoderDataMgr _EncoderDataMgr;

        protected int NewHoleType;

        public abstract double AverageDiameter { get; }

        public abstract BaseScalePrintManager GetPrintManager(PrintingSystem ps, IScalePrint dataOwner, IScalePrintViewport viewport, AfterBrickPaint beforeBrickPaint, AfterBrickPaint afterBrickPaint, string reportTitle);

        /// <summary>
        /// Subclasses implement the rule overloads, and each one reports its outcome through out
        /// counters instead of a return value.
        /// </summary>
        public abstract void ApplyRules(ItemSelection itemSelection, out int holeCount, out int successLoading, out int successInitiating, out int unprogrammedEBSInitCount, bool provUndo);

        public abstract void ApplyInitRules(ItemSelection itemSelection, out int holeCount, out int successCount, out int unprogrammedEBSInitCount, bool provUndo);

        public abstract void ApplyRules(bool allHoles, out int holeCount, out int successCount, out int unprogrammedEBSInitCount, bool provUndo, bool retainTiming);

        public abstract void ApplyLoadingRules(IEnumerable<BaseHole> holes, out int holeCount, out int successCount, out int unprogrammedEBSInitCount, bool provUndo);

        public abstract int ConvertToHole();

        public abstract BaseHole FindNearestHole(IEditView EditView, int x, int y);

        protected abstract BaseHole MakeHoleAtPoint(T3DVector p, object holeData);

        public abstract bool GetHoleDesignData(out IHoleDesignData holeDataObject, bool useRules);

        public abstract BaseHole CreateHole(T3DVector p, IHoleDesignData holeData);

        public abstract BaseHole AddHole(T3DVector location, T3DVector toeLocation, object holeData, Guid guid);

        public abstract void AddHolesAlongSelectedLines();

        public abstract DRHoleType HoleToIredesHole(BaseHole aHole, DocumentVersion version, SPIredesInterface.ExportCoordinateSystem exportCoordinateSystem = SPIredesInterface.ExportCoordinateSystem.YXZ);

        public abstract SPHarness NewHarness();

        public abstract void PrintRender(Graphics gr, Rectangle rect, IScalePrintViewport viewport, float screenPrint);

        protected List<HoleExceptionCount> _HoleExceptionHoleCount = new List<HoleExceptionCount>();

        protected List<TimingOverlapSettings> _TimingOverlapSettings = new List<TimingOverlapSettings>();


        /// <summary>
        /// Only the encoder manager is built here, and it is given this blast. The other
        /// collections and calculators come from field initializers.
        /// </summary>
        public SPBaseBlast()
        {
            _EncoderDataMgr = new EncoderDataMgr(this);
        }

        public IBaseDesignContext BaseDesignData => this._DesignData;

        public IAttachmentsContext FileAttachments => this._FileAttachments;

        public IBlastHeaderContext BlastHeader => this._BlastHeader;

        public IFileHeader FileHeader => this._FileHeader;

        public UIDefaultValues UIDefaults => this._UIDefaults;

        public IDefaultsContext SPDefaultValues => this._Defaults;

        public ISPDesignContext SPDesignData => this._DesignData;

        public DataFileMgr DataFileMgr => this._DataFileMgr;

        /// <summary>
        /// The as cast makes this null when the design data's LoadingRules is not an
        /// OldHoleLoadingRules. It throws if _DesignData itself is null.
        /// </summary>
        public OldHoleLoadingRules LoadingRules => this._DesignData.LoadingRules as OldHoleLoadingRules;

        /// <summary>
        /// Unlike LoadingRules, this reads InitiationRules straight from the cast result, so a
        /// LoadingRules of another type throws NullReferenceException instead of yielding null.
        /// </summary>
        public Galmevo.CommonDesign.Initiation.InitiationRules InitiationRules => (this._DesignData.LoadingRules as OldHoleLoadingRules).InitiationRules;

        /// <summary>
        /// These return the live collections rather than copies, so changes made through them
        /// change the blast directly.
        /// </summary>
        public C5.HashedArrayList<BaseNode> Nodes => this._Nodes;

        public C5.HashedArrayList<BaseTie> Ties => this._Ties;

        public C5.HashedArrayList<BaseLeadin> Leadins => this._Leadins;

        public EncoderDataMgr EncoderDataMgr => this._EncoderDataMgr;

        /// <summary>
        /// Used to determine which horizons need to update when movements occur
        /// </summary>
        public int HorizonCalculationMask
        {
            get => this._HorizonCalculationMask;
            set => this._HorizonCalculationMask = value;
        }

        public SPHoleVisibility HoleVisibilityMgr => this._HoleVisibilityMgr;

        public double HoleTargetRadius
        {
            get => this._HoleTargetRadius;
            set => this._HoleTargetRadius = value;
        }

        public double VisualiseToTime
        {
            get => this._VisualiseToTime;
            set => this._VisualiseToTime = value;
        }

        public SPEBSUtils EBSUtils => this._EBSUtils;

        public SPEBSFieldReport EBSFieldReport => this._EBSFieldReport;

        public SPISDelaunayCalc DelaunayCalc => this._ISDelaunayCalc;

        public SPEBSTimingObjectCalc EBSTimingCalc => this._EBSTimingCalc;

        /// <summary>
        /// Passes through the consumption calculator's Result object.
        /// </summary>
        public RMConsumption Consumption => this._ConsumptionCalc.Result;

        public SPAttachmentMgr AttachmentMgr => this._AttachmentMgr;

        /// <summary>
        /// Default bearing for the south pole
        /// </summary>
        public double DefaultBearing
        {
            get => this._DefaultBearing;
            set => this._DefaultBearing = value;
        }

        /// <summary>
        /// Used with the timing calculation to determine minimum spacing
        /// </summary>
        public double OverlapWindow
        {
            get => this._OverlapWindow;
            set => this._OverlapWindow = value;
        }

        // This is added/subtracted
        public double VibrationDataOffset
        {
            get => this._VibrationDataOffset;
            set => this._VibrationDataOffset = value;
        }

        /// <summary>
        /// Can also be used externally (eg from EPML Imports)
        /// </summary>
        public SPTVibrationDataArray VibrationData => this._VibrationData;
        public List<HoleExceptionCount> HoleExceptionHoleCount => this._HoleExceptionHoleCount;

        public List<TimingOverlapSettings> TimingOverlapSettings => this._TimingOverlapSettings;

        public virtual string[] HoleTypeNames
        {
            get
            {
                // Builds a new array on each call, with one name per entry of
                // HoleDefaults.HoleTypes in that order; duplicate names are kept.
                List<string> lHoleTypes = new List<string>();
                foreach (HoleDesignData holeData in this._DesignData.HoleDefaults.HoleTypes)
                {
                    lHoleTypes.Add(holeData.Name);
                }

                return lHoleTypes.ToArray();
            }
        }

        public bool HasFirstLengths
        {
            // True when at least one SPHole node has a FirstLength value. It is false for an empty
            // blast or one with no SPHole nodes.
            get => this.Nodes.OfType<SPHole>().Any(x => x.FirstLength.HasValue);
        }

        public RMSelectorMgr Resources
        {
            get => this._RMSelectorMgr;
            set => this._RMSelectorMgr = value;
        }

        public RMPickListMgr PickLists
        {
            get => _PickListMgr;
            set => _PickListMgr = value;

        }

        /// <summary>
        /// The base version returns null, so callers must handle null unless a subclass overrides
        /// it.
        /// </summary>
        public virtual ISurfaceMgr SurfaceMgr => null;

        /// <summary>
        /// Throws if _DataFileMgr has not been assigned.
        /// </summary>
        public string FileName => this._DataFileMgr.Filename;

        /// <summary>
        /// Counts every node, holes and non-holes alike; HoleCount gives the hole-only figure.
        /// </summary>
        public int NodeCount => this._Nodes.Count;

        /// <summary>
        /// The yield makes enumeration deferred, so callers see _Nodes as it is when they iterate,
        /// not when they call.
        /// </summary>
        IEnumerable<BaseNode> INodeOwner.Nodes()
        {
            foreach (BaseNode n in this._Nodes)
            {
                yield return n;
            }
        }

        public int HoleCount
        {
            get
            {
                // Walks all nodes on each call. For example, 3 holes plus 2 other nodes give 3
                // here, while NodeCount gives 5.
                int count = 0;

                foreach (var node in this._Nodes)
                {
                    if (node is BaseHole)
                    {
                        ++count;
                    }
                }

                return count;
            }
        }

        public IEnumerable<BaseHole> Holes()
        {
            foreach (var node in this._Nodes)
            {
                if (node is BaseHole)
                {
                    yield return node as BaseHole;
                }
            }
        }

        public IEnumerable<BaseHole> HolesOfSelection(ItemSelection itemSelection, bool loadedHolesOnly = true)
        {
            // Builds a deferred LINQ query, so loading, visibility and selection are read when the
            // result is enumerated, not when this method is called.
            IEnumerable<BaseHole> holes = this._Nodes.OfType<BaseHole>();
            if (loadedHolesOnly)
            {
                // With the default loadedHolesOnly of true, holes whose Loading.IsEmpty is true
                // are dropped before the selection filter is applied.
                holes = holes.Where(x => !x.Loading.IsEmpty);
            }

            switch (itemSelection)
            {
                case ItemSelection.Visible:
                    holes = holes.Where(n => n.IsVisible());
                    break;
                case ItemSelection.Selected:
                    holes = holes.Where(n => n.Selected);
                    break;
                // Any other ItemSelection value adds no filter, leaving every hole (or every
                // loaded hole) in the result.
                default:
                    break;
            }

            return holes;
        }


        /// <summary>
        /// Virtual. The base version defers to the file manager's ReadOnly flag and throws if no
        /// file manager is set.
        /// </summary>
        protected virtual bool GetReadonly()
        {
            return this._DataFileMgr.ReadOnly;
        }

        /// <summary>
        /// Sum of Collar to Toe length for all holes
        /// </summary>
        /// <returns></returns>
        public double DrilledLength()
        {
            // Returns 0 for a null node list; the field starts as an empty list, which also sums
            // to 0.
            if (this._Nodes == null)
            {
                return 0.0;
            }

            double sum = 0;

            foreach (var node in this._Nodes)
            {
                if (node is BaseHole)
                {
                    // Only holes contribute. For example, holes of length 12.5 and 10 among other
                    // nodes give 22.5.
                    sum = sum + (node as BaseHole).Length;
                }
            }

            return sum;
        }

        /// <summary>
        /// Check if there are any EBS holes
        /// </summary>
        /// <returns></returns>
        public bool IsEBS()
        {
            // Check if any egg timers present in any holes 
            return this._Nodes.OfType<BaseHole>().Any(x => x.ContainsEBS());
        }

        public bool IsDetonatingCord()
        {
            // All is true for an empty tie list, so a blast with no ties counts as detonating
            // cord. A tie whose GetSelector() is null counts as not cord and makes the result
            // false.
            return this._Ties.All(x => x.GetSelector()?.IsAnyCord() ?? false);
        }

        public bool IsMixedEbsPyroCord()
        {
            // Returns true only when all three kinds appear somewhere among the ties, possibly on
            // different ties: a pyrotechnic selector, a wire or EBS selector, and a cord selector.
            // Ties with null selectors match none of the three.
            if (this._Ties.Any(x => x.GetSelector()?.IsPyrotechnic() ?? false))
            {
                if (this._Ties.Any(x => (x.GetSelector()?.IsWire() ?? false) || (x.GetSelector()?.IsEBS() ?? false)))
                {
                    if(this._Ties.Any(x => x.GetSelector()?.IsAnyCord() ?? false ))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        public bool IsMixedEbsPyro()
        {
            // Check if any plain detonators are present as well as electrical ones
            if (this._Ties.Any(x => x.GetSelector()?.IsPyrotechnic() ?? false))
            {
                return this._Ties.Any(x => (x.GetSelector()?.IsWire() ?? false) || (x.GetSelector()?.IsEBS() ?? false));
            }
            return false;
        }

        public bool IsMixedPyroDetCord()
        {
            // Needs at least one pyrotechnic tie and at least one cord tie; wire and EBS ties do
            // not affect the result.
            if (this._Ties.Any(x => x.GetSelector()?.IsPyrotechnic() ?? false))
            {
                return this._Ties.Any(x => x.GetSelector()?.IsAnyCord() ?? false);
            }
            return false;
        }

        public bool IsMixedEBSDetCord()
        {
            // Needs at least one wire or EBS tie together with at least one cord tie; pyrotechnic
            // ties are ignored.
            if (this._Ties.Any(x => (x.GetSelector()?.IsWire() ?? false) || (x.GetSelector()?.IsEBS() ?? false)))
            {
                return this._Ties.Any(x => x.GetSelector()?.IsAnyCord() ?? false);
            }
            return false;
        }

        public bool HasOpeningPoint()
        {
            // Counts every SPEBSOpeningPoint among Entities() and returns true only for exactly
            // one. Zero, or two or more, give false, whereas GetOpeningPoint returns the first one
            // found whenever at least one exists.
            int nopi = 0;
            foreach (BaseEntity pi in Entities())
            {
                if (pi is SPEBSOpeningPoint)
                {
                    nopi += 1;
                }
            }
            return (nopi == 1);
        }


        public SPEBSOpeningPoint GetOpeningPoint()
        {
            foreach (BaseEntity pi in Entities())
            {
                if (pi is SPEBSOpeningPoint)
                {
                    return pi as SPEBSOpeningPoint;
                }
            }
            return null;
        }


        public bool HasActualChargingData(string createdBy = null)
        {
            // Each hole receives the same createdBy filter, and the result is false when there are
            // no holes.
            return Holes().Any(x => x.HasActualChargingData(createdBy));
        }

        public bool HasActualLoadingData(string createdBy = null)
        {
            return Holes().Any(x => x.IsLoaded());
        }

        /// <summary>
        /// Get the extents of every emitter object (holes, decks) associated with this blast
        /// </summary>
        /// <returns></returns>
        public T3DRectPrism BlastExtents()
        {
            // Starts from a newly constructed prism and includes both Coords and ToePt of each
            // hole, so the box covers both ends of every hole. Non-hole nodes are skipped, and
            // with no holes the prism is returned as constructed.
            T3DRectPrism rp = new T3DRectPrism();

            foreach (var node in this._Nodes)
            {
                if (node is BaseHole)
                {
                    rp.Include((node as BaseHole).Coords);
                    rp.Include((node as BaseHole).ToePt);
                }
            }

            return rp;
        }

        /// <summary>
        /// Clear the horizon targets.
        /// Use when swapping new files in and out of SPDesigner
        /// </summary>
        public void ClearFiringNodes()
        {
            // Only hole nodes are reset, and their overlap flag is not touched; ClearFiringOverlap
            // resets that separately.
            foreach (var node in this._Nodes)
            {
                if (node is BaseHole)
                {
                    (node as BaseHole).HoleFiringState = HoleFiringType.None;
                }
            }
        }

        public void ClearFiringOverlap()
        {
            // Resets only HoleFiringOverlap on each hole and leaves HoleFiringState as it is.
            foreach (var node in this._Nodes)
            {
                if (node is BaseHole)
                {
                    (node as BaseHole).HoleFiringOverlap = false;
                }
            }
        }

        /// <summary>
        /// Delete all ties in this blast
        /// </summary>
        /// <param name="performUndo"></param>
        public void DeleteAllTies(bool performUndo)
        {
            // Runs from the last index down, so that if Delete removes the tie from _Ties, the
            // indices still to be visited do not shift and no tie is skipped.
            for (int i = this._Ties.Count - 1; i >= 0; i--)
            {
                this._Ties[i].Delete(performUndo, false);
            }
        }

        /// <summary>
        /// Delete Pyro Leadins only
        /// </summary>
        /// <param name="performUndo"></param>
        public void DeleteAllPyroLeadins(bool performUndo)
        {
            for (int i = this._Leadins.Count - 1; i >= 0; i--)
            {
                // Only SPLeadin instances are deleted, so leadins of other types, EBS ones among
                // them, stay in the list.
                if (this._Leadins[i] is SPLeadin)
                {
                    this._Leadins[i].Delete(performUndo, false);
                }
            }
        }


        /// <summary>
        /// Get the highest ID of the EBS loggers in use, or -1 if there are none
        /// </summary>
        /// <returns></returns>
        public int GetLastEBSLeadinID()
        {
            // Starting at -1 means an empty list, or one with no SPEBSLeadin, returns -1. For
            // example, EBS IDs 2, 7 and 4 return 7.
            int idToCheck = -1;
            foreach (BaseLeadin leadin in this._Leadins)
            {
                if (leadin is SPEBSLeadin && (leadin as SPEBSLeadin).ID > idToCheck)
                {
                    idToCheck = (leadin as SPEBSLeadin).ID;
                }
            }

            return idToCheck;
        }


        public int GetUnusedEBSLeadinID(int? lastID = null)
        {
            int maxID = this.SPDefaultValues.MaxEBSSupportedLoggers();

            // Find an ID not in use
            for (int i = Math.Min(Math.Max(1, lastID ?? 0), maxID); i <= maxID; i++)
            {
                // Each check scans every leadin, so the search costs one full pass over the
                // leadins for each ID tried.
                if (!this.IsEBSLeadinInUse(i))
                {
                    return i;
                }
            }
            return -1;
        }

        public bool IsEBSLeadinInUse(int id)
        {
            foreach (BaseLeadin leadin in this._Leadins)
            {
                if (leadin is SPEBSLeadin && (leadin as SPEBSLeadin).ID == id)
                {
                    return true;
                }
            }
            return false;
        }

        public bool IsEBSLIILeadinInUse()
        {
            // True when any SPEBSLeadin has LoggerType LogIIs.
            foreach (BaseLeadin leadin in this._Leadins)
            {
                if (leadin is SPEBSLeadin && (leadin as SPEBSLeadin).LoggerType == CDDefinitions.EBSLoggerType.LogIIs)
                {
                    return true;
                }
            }
            return false;
        }


        public bool IsEBSNoneLIILeadinInUse()
        {
            // True when any SPEBSLeadin has a logger type other than LogIIs; this and
            // IsEBSLIILeadinInUse can both be true for the same blast.
            foreach (BaseLeadin leadin in this._Leadins)
            {
                if (leadin is SPEBSLeadin && (leadin as SPEBSLeadin).LoggerType != CDDefinitions.EBSLoggerType.LogIIs)
                {
                    return true;
                }
            }
            return false;
        }

        public bool DoSubMSLIILoggersExist()
        {
            foreach (BaseLeadin leadin in this._Leadins)
            {
                // Both conditions must hold on the same leadin: LogIIs type and sub-ms mode set.
                if (leadin is SPEBSLeadin && (leadin as SPEBSLeadin).LoggerType == CDDefinitions.EBSLoggerType.LogIIs &&
                   (leadin as SPEBSLeadin).IsSubMSMode)
                {
                    return true;
                }
            }
            return false;
        }

        public void RemoveSubMSModeForAllLIILoggers()
        {
            foreach (BaseLeadin leadin in this._Leadins)
            {
                // The loop does not check LoggerType, so sub-ms mode is cleared on every
                // SPEBSLeadin that has it set.
                if (leadin is SPEBSLeadin && (leadin as SPEBSLeadin).IsSubMSMode)
                {
                    (leadin as SPEBSLeadin).IsSubMSMode = false;
                }
            }
        }

        public bool IsWireless()
        {
            // Depends only on the default blaster model, EX7 or EX7Plus, not on what the blast
            // contains; IsWirelessInUse looks at the actual leadins and ties.
            return SPDefaultValues.EBSBlasterModel == CDDefinitions.EBSBlasterType.EX7 || SPDefaultValues.EBSBlasterModel == CDDefinitions.EBSBlasterType.EX7Plus;
        }

        public bool IsNonWirelessInUse()
        {
            // Leadins are checked first, and ties are scanned only when no non-wireless
            // SPEBSLeadin is found.
            bool inUse = this._Leadins.OfType<SPEBSLeadin>().Any(x => !x.IsWireless);
            if (!inUse)
            {
                // Every SPTie whose selector type is not ISPAL_EBS counts. Unlike the
                // GetSelector() queries above, this reads Selector.ItemType with no null guard.
                inUse = this._Ties.OfType<SPTie>().Any(x => x.Selector.ItemType != SelectorType.ISPAL_EBS);
            }

            return inUse;
        }


        public bool IsWirelessInUse()
        {
            // The mirror of IsNonWirelessInUse: it is true for a wireless SPEBSLeadin, or failing
            // that, for an SPTie whose selector type is ISPAL_EBS.
            bool inUse = this._Leadins.OfType<SPEBSLeadin>().Any(x => x.IsWireless);
            if (!inUse)
            {
                inUse = this._Ties.OfType<SPTie>().Any(x => x.Selector.ItemType == SelectorType.ISPAL_EBS);
            }

            return inUse;
        }

        public void RemoveNonWireless()
        {
            // Build a list of non-wireless and remove them all
            var logs = this._Leadins.OfType<SPEBSLeadin>().Where(x => !x.IsWireless).ToList();
            // Both lists are built with ToList before anything is deleted, so the deletion does
            // not change the collections while they are being filtered.
            var ties = this._Ties.OfType<SPTie>().Where(x => x.Selector.ItemType != SelectorType.ISPAL_EBS).ToList();

            // The Cast gives the combined sequence the element type BaseEntity, so the leadins and
            // ties can be handed to DeleteRange in a single call.
            var entities = logs.Cast<BaseEntity>().Concat(ties);
            this.DeleteRange(entities, false);

            // If there are any primers, these would normally be deleted in the init code
            // but as that logic will not be run, we need to manually remove the primer
            // from the hole when a non-wireless logger is removed.
            var result = this.Holes().SelectMany(x => x.InitPoints.Select(y => y.InitPt)).Where(x => x.PrimerCount > 0).ToList();
            foreach (var point in result)
            {
                // Zeroes the primer count on every init point of every hole that has primers, not
                // only on points linked to the removed loggers.
                point.PrimerCount = 0;
            }
        }
    }
}
