/*
 * Provides a blast context that a single object exposes through many interfaces: header, base
 * design, design settings, defaults, attachments and file header. The constructor seeds most
 * settings from PreferenceMgr.UserData, with a fallback value for each key that is missing, and
 * then sets fixed placeholder strings such as the title and author. Each sub-context property
 * returns this same instance, so a value set through one view is seen through all of them.
 * Hardware limits and several queries return fixed numbers or fixed flags, and several methods do
 * nothing. Per-hole-type values are held in arrays of length MAX_HOLE_TYPES; an index outside
 * 0..MAX_HOLE_TYPES-1 reads as 0.0 or false.
 */
namespace Galmevo.CommonDesign
{
    using Calnoza.Utils.IO;
    using Galmevo.CommonDesign.Classes;
    using Galmevo.EVLibrary;
    using Galmevo.EVLibrary.Classes;
    using Galmevo.RMLibrary;
    using QuateLio;

    using System;
    using System.Collections.Generic;
    using System.Linq;

    using static CommonDesign.CDDefinitions;

    public class TestBlastContext : IBlastContext, Galmevo.RMLibrary.IBaseBlastContext, IBlastHeaderContext, IBaseDesignContext, ISPDesignContext, IDefaultsContext, IAttachmentsContext, IFileHeader
    {
        /// <summary>
        /// Holds one name per hole type, built from the numbers 1..MAX_HOLE_TYPES but stored from
        /// index 0. For example, index 0 holds "Hole type 1". HoleTypeNames returns this array
        /// itself rather than a copy.
        /// </summary>
        string[] _HoleTypeNames = Enumerable.Range(1, MAX_HOLE_TYPES).Select(x => string.Format("Hole type {0}", x)).ToArray();       // 0 based
        bool _HolesAreVertical = true;

        string _Mine;
        public string Mine
        {
            get { return _Mine; }
            set { _Mine = value; }
        }
        string _Location;
        public string Location
        {
            get { return _Location; }
            set { _Location = value; }
        }
        string _Customer;
        public string Customer
        {
            get { return _Customer; }
            set { _Customer = value; }
        }
        string _Comment;
        public string Comment
        {
            get { return _Comment; }
            set { _Comment = value; }
        }
        string _ProfileComment;
        public string ProfileComment
        {
            get { return _ProfileComment; }
            set { _ProfileComment = value; }
        }
        string _ShotFirer;
        DateTime? _FiringTime;
        string _BlastType;
        string _RockType;
        string _OrderNo;
        Guid _VibTemplateGuid;
        string _FileName;
        double _RequiredAdvance;
        double _MaxDrillLength;
        double _HoleTargetRadius;
        double _AutoConnectDist;
        ISurfaceMgr _SurfaceMgr;
        string _DrillRID;
        RMSelectorMgr _SelMgr;
        Galmevo.RMLibrary.RMPickListMgr _PickMgr;
        IUndoManager _Undos;
        HoleDesignDefaults _HoleDefaults = new HoleDesignDefaults();
        OldHoleLoadingRules _LoadingRules = new OldHoleLoadingRules();
        List<string> _MaterialTypes = new List<string>();
        List<string> _InterceptNames = new List<string>();
        List<string> _HorizonNames = new List<string>();
        List<string> _LogDataNames = new List<string>();

        double _InholeWastePC;
        double _SurfaceWastePC;
        double _SurfaceTail;
        double _MaxPrimerOffset;
        double _NewDeckTolerance;
        bool _UseBackfillTolerance;
        bool _UsePillowDecks;
        /// <summary>
        /// These three tolerance arrays each have one slot per hole type. The constructor fills
        /// every slot with the same preference value, and the Get...Tolerance methods read them.
        /// </summary>
        double[] _BackfillTolerance = new double[MAX_HOLE_TYPES];
        double[] _RedrillTolerance = new double[MAX_HOLE_TYPES];
        double[] _WetHoleTolerance = new double[MAX_HOLE_TYPES];

        /// <summary>
        /// The selector manager must be created before the pick list manager, because the pick list
        /// manager is built from it.
        /// </summary>
        public TestBlastContext()
        {
            _SelMgr = new RMSelectorMgr();
            _PickMgr = new Galmevo.RMLibrary.RMPickListMgr(_SelMgr);
            _Undos = new UndoManager();

            // Each preference key is the resource node name, a "/" and the selector key. When the
            // key is absent, the matching RMSelectorMgr default is used.
            _InholeWastePC = PreferenceMgr.UserData.asDouble(RMResourceMgr.PREF_NODENAME + "/" + RMSelectorMgr.PREF_INHOLEWASTE, RMSelectorMgr.DEF_INHOLE_WASTE);
            _SurfaceWastePC = PreferenceMgr.UserData.asDouble(RMResourceMgr.PREF_NODENAME + "/" + RMSelectorMgr.PREF_SURFACEWASTE, RMSelectorMgr.DEF_SURFACE_WASTE);
            _SurfaceTail = PreferenceMgr.UserData.asDouble(RMResourceMgr.PREF_NODENAME + "/" + RMSelectorMgr.PREF_SURFACEMINTAIL, RMSelectorMgr.DEF_MIN_TAIL);
            _MaxPrimerOffset = PreferenceMgr.UserData.asDouble(RMResourceMgr.PREF_NODENAME + "/" + RMSelectorMgr.PREF_MAXPRIMERSTANDOFF, RMSelectorMgr.DEF_MIN_PRIMER_STANDOFF);
            // The 0.1 fallback lands in the field that both NewDeckTolerance and
            // NewDeckWgtTolerance read.
            _NewDeckTolerance = PreferenceMgr.UserData.asDouble(RMResourceMgr.PREF_NODENAME + "/" + RMSelectorMgr.PREF_DECKTOLERANCE, 0.1);
            _UsePillowDecks = PreferenceMgr.UserData.asBool(RMResourceMgr.PREF_NODENAME + "/" + RMSelectorMgr.PREF_USEPILLOWDECKS, RMSelectorMgr.DEF_USE_PILLOWDECKS);

            // These keys live under "SPDesignData/" rather than the resource node. Each tolerance
            // is read once and then copied into every hole type's slot.
            _UseBackfillTolerance = PreferenceMgr.UserData.asBool("SPDesignData/UseBackfillTolerance", RMSelectorMgr.DEF_USE_BACKFILLTOL);
            double backfillTolerance = PreferenceMgr.UserData.asDouble("SPDesignData/BackfillTolerance", 0.2);
            // Copies the single backfill value into every hole type, for example 0.2 in all
            // MAX_HOLE_TYPES slots when no preference is stored.
            for (int i = 0; i < MAX_HOLE_TYPES; i++)
                _BackfillTolerance[i] = backfillTolerance;

            double redrillTolerance = PreferenceMgr.UserData.asDouble("SPDesignData/RedrillTolerance", 1.0);
            for (int i = 0; i < MAX_HOLE_TYPES; i++)
                _RedrillTolerance[i] = redrillTolerance;

            double wetHoleTolerance = PreferenceMgr.UserData.asDouble("SPDesignData/WetstateTolerance", 1.0);
            for (int i = 0; i < MAX_HOLE_TYPES; i++)
                _WetHoleTolerance[i] = wetHoleTolerance;

            EBSInterDeckDelay = PreferenceMgr.UserData.asDouble("SPDesignData/EBSInterDeckDelay", 25);
            EBSIntraDeckDelay = PreferenceMgr.UserData.asDouble("SPDesignData/EBSIntraDeckDelay", 25);

            UseNomTimesOnly = PreferenceMgr.UserData.asBool("SPDesignData/UseNomTimesOnly", false);
            ShowFirstTimeOnly = PreferenceMgr.UserData.asBool("SPDesignData/ShowFirstTimeOnly", false);

            ActiveHorizon = -1;
            UseNomTimesOnly = false;
            AutoFlipTies = PreferenceMgr.UserData.asBool("DefaultValues/AutoFlipTies", true);
            AllowMultiTieConnect = PreferenceMgr.UserData.asBool("DefaultValues/AllowMultiTieConnect", true);
            AutoTieConnect = PreferenceMgr.UserData.asBool("DefaultValues/AutoTieConnect", true);
            VisualizeAtCollar = PreferenceMgr.UserData.asBool("DefaultValues/VisualizeAtCollar", true);
            UseColorTies = PreferenceMgr.UserData.asBool("DefaultValues/UseColorTies", true);
            HorizonCalculationMask = 0xFF;

            EBSUseOffsets = PreferenceMgr.UserData.asBool("SPDesignData/EBSUseOffsets", true);
            EBSUseOffsets = true;
            EBSDelayInc1 = PreferenceMgr.UserData.asDouble("SPDesignData/EBSInc1", 25);
            EBSDelayInc2 = PreferenceMgr.UserData.asDouble("SPDesignData/EBSInc2", 50);
            EBSDelayInc3 = PreferenceMgr.UserData.asDouble("SPDesignData/EBSInc3", 150);

            EBSSubMSDelayInc1 = PreferenceMgr.UserData.asDouble("SPDesignData/EBSSubMSInc1", 0.1);
            EBSSubMSDelayInc2 = PreferenceMgr.UserData.asDouble("SPDesignData/EBSSubMSInc2", 0.2);
            EBSSubMSDelayInc3 = PreferenceMgr.UserData.asDouble("SPDesignData/EBSSubMSInc3", 0.5);
            EBSMaxFiringTime = PreferenceMgr.UserData.asDouble("SPDesignData/EBSMaxFiringTime", 15000);

            // The stored integer is cast straight to DelayFiringMethod; the fallback 0 becomes the
            // enum member whose value is 0.
            EBSInterDeckMethod = (DelayFiringMethod)PreferenceMgr.UserData.asInteger("SPDesignData/EBSInterDeckMethod", 0);
            EBSIntraDeckMethod = (DelayFiringMethod)PreferenceMgr.UserData.asInteger("SPDesignData/EBSIntraDeckMethod", 0);
            EBSHoleSpacing = PreferenceMgr.UserData.asDouble("SPDesignData/EBSHoleSpacing", 5);
            EBSHoleBurden = PreferenceMgr.UserData.asDouble("SPDesignData/EBSHoleBurden", 6);
            EBSSpacingDelay = PreferenceMgr.UserData.asDouble("SPDesignData/EBSHoleSpacingDelay", 17);
            EBSBurdenDelay = PreferenceMgr.UserData.asDouble("SPDesignData/EBSHoleBurdenDelay", 42);
            EBSToolStartOffset = PreferenceMgr.UserData.asDouble("SPDesignData/EBSStartOfs", 0);
            EBSToolProgress = PreferenceMgr.UserData.asDouble("SPDesignData/EBSProgress", 10);
            EBSToolRelief = PreferenceMgr.UserData.asDouble("SPDesignData/EBSRelief", 10);
            EBSToolBurnRate = PreferenceMgr.UserData.asDouble("SPDesignData/EBSBurnRate", 10);
            EBSUseNotionalCoords = PreferenceMgr.UserData.asBool("DefaultValues/EBSUseNotionalCoords", false);  
            RedrillOnSurfaceUpdate = false;

            // Marker IDs fall back to "LM" and "RM", and the collar RL falls back to 20, when no
            // preference exists.
            LeftMarkerID = PreferenceMgr.UserData.asString("DefaultValues/LeftMarkerID", "LM");
            RightMarkerID = PreferenceMgr.UserData.asString("DefaultValues/RightMarkerID", "RM");
            DefaultCollarRL = PreferenceMgr.UserData.asDouble("DefaultValues/DefaultCollarRL", 20);
            HoleLogDataSource = 0;

            LockDesign = true;
            InclPrimerWeight = PreferenceMgr.UserData.asBool(RMResourceMgr.PREF_NODENAME + "/UsePrimerWeight", RMSelectorMgr.DEF_USEPRIMER_WEIGHT);
            PackagedPrimers = PreferenceMgr.UserData.asBool(RMResourceMgr.PREF_NODENAME + "/PackagedPrimers", RMSelectorMgr.DEF_PACKAGEDPRIMERS);
            // The preference is read as an enum of type ItemCountRounding and falls back to
            // RoundNearest.
            ItemCountRounding = (ItemCountRounding)PreferenceMgr.UserData.asEnum("ItemRounding/ItemRounding", typeof(ItemCountRounding), ItemCountRounding.RoundNearest);

            // Fixed placeholder header values are set last, after all preference reads. Customer,
            // Mine and Location go through their properties into the backing fields.
            Descriptor1 = "";
            Descriptor2 = "";
            Title = "Blast title";
            Description = "Blast description";
            Author = "Test author";
            Customer = "Test customer";
            Mine = "Test mine";
            Location = "Test location";
            Comment = "";
            MergeLikeDecks = true;
            EnableWetSidesLoading = false;
        }
        /// <summary>
        /// Gives the maximum delay time for a blaster model. Both Unitronic models return 10000,
        /// both WebGen models return 16000, and any other model, including values outside the
        /// listed cases, returns 30000.
        /// </summary>
        public double EBSMaxDelayTime(EBSBlasterType blaster)
        {
            switch (blaster)
            {
                case EBSBlasterType.BLASTER_UNITRONIC:
                case EBSBlasterType.BLASTER_UNITRONIC2:
                    return 10000;

                case EBSBlasterType.WEBGEN_100:
                case EBSBlasterType.WEBGEN_200:
                    return 16000;

                default:
                    return 30000;
            }
        }
        /// <summary>
        /// Returns 9 whatever logger type is passed.
        /// </summary>
        public int EBSMaxDetsInHole(EBSLoggerType logger)
        {
            return 9;
        }
        /// <summary>
        /// IKON_LOGGER_NEWGEN shares its branch with default, so NEWGEN and any unlisted logger get
        /// 200. Both IKON_LOGGER_II variants get 500, and UNI_SCANNER gets 800.
        /// </summary>
        public int EBSMaxDetsPerLogger(EBSLoggerType logger)
        {
            switch (logger)
            {
                case EBSLoggerType.IKON_LOGGER_NEWGEN:
                default:
                    return 200;

                case EBSLoggerType.IKON_LOGGER_II:
                case EBSLoggerType.IKON_LOGGER_II_NS:
                    return 500;

                case EBSLoggerType.UNI_SCANNER:
                    return 800;
            }
        }

        /// <summary>
        /// Returns a fixed 8. The overload that takes a blaster model returns 24 instead.
        /// </summary>
        public int MaxEBSHardwareLoggers()
        {
            return 8;
        }

        /// <summary>
        /// Returns a fixed 8 for every blaster.
        /// </summary>
        public int EBSLoggersPerBlaster()
        {
            return 8;
        }

        /// <summary>
        /// Forwards the shared baseline label offset from DefaultValues.
        /// </summary>
        public int BaselineOffset => DefaultValues.BASELINE_LABEL_OFFSET;

        /// <summary>
        /// Uses the same branches as EBSMaxDetsPerLogger, except that NEWGEN and unlisted loggers
        /// get 210 rather than 200. The two Ikon II variants stay at 500 and UNI_SCANNER at 800.
        /// </summary>
        public int EBSMaxDetsPerLoggerWithMissing(EBSLoggerType logger)
        {
            switch (logger)
            {
                case EBSLoggerType.IKON_LOGGER_NEWGEN:
                default:
                    return 210;

                case EBSLoggerType.IKON_LOGGER_II:
                case EBSLoggerType.IKON_LOGGER_II_NS:
                    return 500;

                case EBSLoggerType.UNI_SCANNER:
                    return 800;
            }
        }
        #region IBlastHeaderContext Members
        /// <summary>
        /// These header properties are plain auto-properties. Title and Author get placeholder text
        /// in the constructor, and the rest start at their type defaults.
        /// </summary>
        public string Title { get; set; }
        public string Author { get; set; }
        public string Description { get; set; }
        public string BlastId { get; set; }
        public string SiteId { get; set; }
        public Guid? SiteCosmosId { get; set; }
        public CheckForSiteResourceHandler CheckForSiteResources { get; set; }
        /// <summary>
        /// GUID identifier of the blast
        /// </summary>
        public Guid Guid { get; set; }
        public string ShotFirer
        {
            get { return _ShotFirer; }
            set { _ShotFirer = value; }
        }
        public DateTime? FiringTime
        {
            get { return _FiringTime; }
            set { _FiringTime = value; }
        }
        /// <summary>
        /// Blast type.
        /// </summary>
        public string BlastType
        {
            get { return _BlastType; }
            set { _BlastType = value; }
        }
        /// <summary>
        /// Rock type  we are blasting in.
        /// </summary>
        public string RockType
        {
            get { return _RockType; }
            set { _RockType = value; }
        }
        /// <summary>
        /// Job order number.
        /// </summary>
        public string OrderNo
        {
            get { return _OrderNo; }
            set { _OrderNo = value; }
        }
        /// <summary>
        /// VibTemplateGuid
        /// </summary>
        public Guid VibTemplateGuid
        {
            get { return _VibTemplateGuid; }
            set { _VibTemplateGuid = value; }
        }
        /// <summary>
        /// FileVersion
        /// </summary>
        public string FileVersion { get; set; }
        /// <summary>
        ///  application identity
        /// </summary>
        public string ApplicationName { get; set; }
        /// <summary>
        ///  application version
        /// </summary>
        public string ApplicationVersion { get; set; }
        /// <summary>
        ///  file revision (top byte reserved for custom revision flags)
        /// </summary>
        public int Revision { get; set; }
        public byte[] Thumbnail { get; set; }
        #endregion

        #region IBaseDesignContext
        public string FileName
        {
            get { return _FileName; }
            set { _FileName = value; }
        }

        public double RequiredAdvance
        {
            get { return _RequiredAdvance; }
            set { _RequiredAdvance = value; }
        }

        public double MaxDrillLength
        {
            get { return _MaxDrillLength; }
            set { _MaxDrillLength = value; }
        }

        /// <summary>
        /// Has no setter, so the set of names is fixed at construction, but individual entries can
        /// still be replaced through the returned array.
        /// </summary>
        public string[] HoleTypeNames
        {
            get { return _HoleTypeNames; }
        }

        public bool HolesAreVertical
        {
            get { return _HolesAreVertical; }
            set { _HolesAreVertical = value; }
        }
        #endregion

        #region IBlastHeaderContext
        public string Surveyer { get; set; }
        public string Boretracker { get; set; }
        public string Engineer { get; set; }
        public DateTime? SurveyTime { get; set; }
        public DateTime? BoretrackTime { get; set; }
        public DateTime? StartLoadingTime { get; set; }
        public DateTime? FinishLoadingTime { get; set; }
        public string Descriptor1 { get; set; }
        public string Descriptor2 { get; set; }
        public BlastCosmosSettings CosmosSettings { get; set; }
        #endregion

        #region BaseBlastContext Members
        /// <summary>
        /// The defaults and rules objects are created with the instance. HoleDefaults can be
        /// replaced, while LoadingRules has only a getter.
        /// </summary>
        public HoleDesignDefaults HoleDefaults
        {
            get { return _HoleDefaults; }
            set { _HoleDefaults = value; }
        }
        public ILoadingRules LoadingRules
        {
            get { return _LoadingRules; }
        }
        public ISurfaceMgr SurfaceMgr
        {
            get { return _SurfaceMgr; }
        }

        /// <summary>
        /// The name lists start empty, and each setter replaces the whole list object.
        /// </summary>
        public List<string> MaterialTypes  
        {
            get { return _MaterialTypes; }
            set { _MaterialTypes = value; }
        }

        public List<string> InterceptNames 
        {
            get { return _InterceptNames; }
            set { _InterceptNames = value; }
        }

        public List<string> HorizonNames
        {
            get { return _HorizonNames; }
            set { _HorizonNames = value; }
        }

        public List<string> LogDataNames
        {
            get { return _LogDataNames; }
            set { _LogDataNames = value; }
        }

        public string DrillRID
        {
            get { return _DrillRID; }
            set { _DrillRID = value; }
        }
        #endregion

        #region IBlastInfo Members
        public EBSBlasterType EBSBlasterModel { get; set; }
        public string NextHoleID { get; set; }
        /// <summary>
        /// Replacing Resources does not rebuild PickLists, which keeps the manager it was created
        /// with.
        /// </summary>
        public RMSelectorMgr Resources
        {
            get { return _SelMgr; }
            set { _SelMgr = value; }
        }
        public RMPickListMgr PickLists 
        { 
            get { return _PickMgr; } 
            set { _PickMgr = value; } 
        }
        public IUndoManager UndoManager
        {
            get { return _Undos; }
        }
        /// <summary>
        /// This and the five views below all return this, so for example BlastHeader.Title and
        /// Title are the same property.
        /// </summary>
        public IBlastHeaderContext BlastHeader
        {
            get { return this; }
        }
        public IBaseDesignContext BaseDesignData
        {
            get { return this; }
        }
        public ISPDesignContext SPDesignData
        {
            get { return this; }
        }
        public IDefaultsContext SPDefaultValues
        {
            get { return this; }
        }
        public IAttachmentsContext FileAttachments
        {
            get { return this; }
        }
        public IFileHeader FileHeader
        {
            get { return this; }
        }
        #endregion

        #region ISPDesignContext Members
        public double InholeWastePC
        {
            get { return _InholeWastePC; }
            set { _InholeWastePC = value; }
        }
        public double SurfaceWastePC
        {
            get { return _SurfaceWastePC; }
            set { _SurfaceWastePC = value; }
        }
        public double SurfaceTail
        {
            get { return _SurfaceTail; }
            set { _SurfaceTail = value; }
        }
        public double MaxPrimerOffset
        {
            get { return _MaxPrimerOffset; }
            set { _MaxPrimerOffset = value; }
        }
        public double NewDeckTolerance
        {
            get { return _NewDeckTolerance; }
            set { _NewDeckTolerance = value; }
        }
        /// <summary>
        /// Shares _NewDeckTolerance with NewDeckTolerance. Setting either one changes what both
        /// return.
        /// </summary>
        public double NewDeckWgtTolerance
        {
            get { return _NewDeckTolerance; }
            set { _NewDeckTolerance = value; }
        }
        /// <summary>
        /// Properties without constructor assignments start at false, 0 or null.
        /// </summary>
        public double DryBufferDistance { get; set; }
        public bool UseBackfillTolerance
        {
            get { return _UseBackfillTolerance; }
            set { _UseBackfillTolerance = value; }
        }
        public string BackfillRID { get; set; }
        public string AltBackfillRID { get; set; }
        public bool UseAltBackfill { get; set; }
        public bool MergeDryLoading { get; set; }
        public double MinWetSidesDeckLength { get; set; }
        public double MinDeckLength { get; set; }
        public double MinProfileDeckLength { get; set; }
        public bool MergeLikeDecks { get; set; }
        public bool PrependRedrillID { get; set; }
        public bool LockDesign { get; set; }
        public bool ReapplyRule { get; set; }      
        public bool UseGUIRules { get; set; }
        public bool PackagedPrimers { get; set; }
        public bool InclPrimerWeight { get; set; }
        public ItemCountRounding ItemCountRounding { get; set; }
        public bool UsePillowDecks
        {
            get { return _UsePillowDecks; }
            set { _UsePillowDecks = value; }
        }
        public double EBSInterDeckDelay { get; set; }
        public double EBSIntraDeckDelay { get; set; }
        public int ActiveHorizon { get; set; }
        public int HorizonCalculationMask { get; set; }
        public bool UseNomTimesOnly { get; set; }
        public bool ShowFirstTimeOnly { get; set; }
        public bool EnableHybridIS { get; set; }
        public bool AutoFlipTies { get; set; }
        public bool EBSUseOffsets { get; set; }
        public double EBSDelayInc1 { get; set; }
        public double EBSDelayInc2 { get; set; }
        public double EBSDelayInc3 { get; set; }
        public double EBSSubMSDelayInc1 { get; set; }
        public double EBSSubMSDelayInc2 { get; set; }
        public double EBSSubMSDelayInc3 { get; set; }
        public double EBSMaxFiringTime { get; set; }
        public bool AllowMultiTieConnect { get; set; }
        public bool AutoTieConnect { get; set; }
        public bool VisualizeAtCollar { get; set; }
        public bool UseColorTies { get; set; }
        public double HoleTargetRadius
        {
            get { return _HoleTargetRadius; }
            set { _HoleTargetRadius = value; }
        }
        /// <summary>
        /// Always reads 0, and the setter discards any value passed to it.
        /// </summary>
        public double VisualiseToTime { get { return 0; } set { } }
        public double AutoConnectDist
        {
            get { return _AutoConnectDist; }
            set { _AutoConnectDist = value; }
        }
        public DelayFiringMethod EBSInterDeckMethod { get; set; }
        public DelayFiringMethod EBSIntraDeckMethod { get; set; }
        public double EBSHoleSpacing { get; set; }
        public double EBSSpacingDelay { get; set; }
        public double EBSHoleBurden { get; set; }
        public double EBSBurdenDelay { get; set; }
        public double EBSToolStartOffset { get; set; }
        public double EBSToolProgress { get; set; }
        public double EBSToolRelief { get; set; }
        public double EBSToolBurnRate { get; set; }
        public bool EBSUseNotionalCoords { get; set; }
        public bool LabelFromRight { get; set; }
        public int LabelStep { get; set; }
        public string LeftMarkerID { get; set; }
        public string RightMarkerID { get; set; }
        public bool EBSStrataTiming { get; set; }
        public bool EBSApplyIDsAndDelaysFromUploads { get; set; }
        public double DefaultCollarRL { get; set; }
        public int HoleLogDataSource { get; set; }
        public bool RedrillOnSurfaceUpdate { get; set; }
        public bool SupportIkon2dets { get; set; }
        public bool SupportIkonReload { get; set; }
        public bool MarkManualTimes { get; set; }
        public bool AllowSubMSTiming { get; set; }
        /// <summary>
        /// HorizonDefinedColours and HorizonIsCoal return null, so callers reading them get no
        /// colours and no coal flags.
        /// </summary>
        public UserDefinedColours HorizonDefinedColours { get { return null; } }
        public List<bool> HorizonIsCoal { get { return null; } }
        /// <summary>
        /// Always reports the context as read-only.
        /// </summary>
        public bool Readonly { get { return true; } }
        /// <summary>
        /// Builds a new prefs object on every read, so changes made to a returned object are not
        /// seen on the next read.
        /// </summary>
        public LoadingChartPrefs LoadingChartPrefs { get { return new LoadingChartPrefs(); } }
        public LoadingVisualisationPrefs LoadingVisualisationPrefs { get { return new LoadingVisualisationPrefs(); } }
        public bool EBSEnableAllCharges { get; set; }
        public double GammaChartMaxScaleValue { get; set; }
        public double? MinMWDValue { get; set; }
        public double? MaxMWDValue { get; set; }
        #endregion

        /// <summary>
        /// Is true only for the two Unitronic blaster models held in EBSBlasterModel.
        /// </summary>
        public bool IsUnitronic()
        {
            switch (EBSBlasterModel)
            {
                case EBSBlasterType.BLASTER_UNITRONIC:
                case EBSBlasterType.BLASTER_UNITRONIC2:
                    return true; ;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Is true only for WEBGEN_100 and WEBGEN_200. These are the same models for which
        /// EBSMaxDelayTime returns 16000.
        /// </summary>
        public bool IsWireless()
        {
            switch (EBSBlasterModel)
            {
                case EBSBlasterType.WEBGEN_100:
                case EBSBlasterType.WEBGEN_200:
                    return true; ;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Is true only for BLASTER_EB400 and BLASTER_EB400S.
        /// </summary>
        public bool IsDragonDet()
        {
            switch (EBSBlasterModel)
            {
                case EBSBlasterType.BLASTER_EB400:
                case EBSBlasterType.BLASTER_EB400S:
                    return true; ;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Is true only for BLASTER_3000_RDI.
        /// </summary>
        public bool IsIkonDigital()
        {
            switch (EBSBlasterModel)
            {
                case EBSBlasterType.BLASTER_3000_RDI:
                    return true; ;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Uses the logger number itself as both abbreviation and name; for example, logger 3 gives
        /// "3".
        /// </summary>
        public string EBSLoggerAbbrev(int logger)
        {
            return logger.ToString();
        }
        public string EBSLoggerName(int logger)
        {
            return logger.ToString();
        }
        /// <summary>
        /// Returns the same text for every model.
        /// </summary>
        public string EBSBlasterModelNames(EBSBlasterType model)
        {
            return "Test blaster";
        }
        /// <summary>
        /// Indexes by hole type, so -1 or MAX_HOLE_TYPES returns 0.0 instead of throwing. The
        /// redrill and wet-hole getters below use the same bounds.
        /// </summary>
        public double GetBackfillTolerance(int holeType)
        {
            if (holeType > -1 && holeType < MAX_HOLE_TYPES)
            {
                return _BackfillTolerance[holeType];
            }
            else
                return 0.0;
        }
        public double GetRedrillTolerance(int holeType)
        {
            if (holeType > -1 && holeType < MAX_HOLE_TYPES)
                return _RedrillTolerance[holeType];
            else
                return 0.0;
        }
        public double GetWetHoleTolerance(int holeType)
        {
            if (holeType > -1 && holeType < MAX_HOLE_TYPES)
                return _WetHoleTolerance[holeType];
            else
                return 0.0;
        }
        /// <summary>
        /// Does nothing, so marking the context modified has no effect here.
        /// </summary>
        public void SetModified()
        {
        }
        /// <summary>
        /// Returns 16000 for every model, whereas EBSMaxDelayTime varies by model.
        /// </summary>
        public double MaxEBSHardwareTime(EBSBlasterType ebsBlasterModel)
        {
            return 16000;
        }
        /// <summary>
        /// Fixed limits: 24 loggers and 1 blaster.
        /// </summary>
        public int MaxEBSSupportedLoggers()
        {
            return 24;
        }
        public int MaxEBSSupportedBlasters()
        {
            return 1;
        }
        /// <summary>
        /// Reports every lead-in ID as in use, while the checks for LII and non-LII lead-ins both
        /// report false.
        /// </summary>
        public bool IsEBSLeadinInUse(int id)
        {
            return true;
        }
        public bool IsEBSLIILeadinInUse()
        {
            return false;
        }
        public bool IsEBSNoneLIILeadinInUse()
        {
            return false;
        }
        public bool DoSubMSLIILoggersExist()
        {
            return false;
        }
        /// <summary>
        /// The remove operations do nothing, and both in-use checks report false, so there is never
        /// anything to remove.
        /// </summary>
        public void RemoveSubMSModeForAllLIILoggers()
        {
        }
        public bool IsNonWirelessInUse()
        {
            return false;
        }
        public bool IsWirelessInUse()
        {
            return false;
        }
        public void RemoveNonWireless()
        {
        }
        public void RemoveWireless()
        {
        }
        /// <summary>
        /// Is created once with the instance and has only a getter.
        /// </summary>
        public MwdRockStrataDefinition RockStrataDefinition { get; } = new MwdRockStrataDefinition();
        /// <summary>
        /// Starts all false, one flag per hole type.
        /// </summary>
        bool[] _QuantitiesIncludeBlastLevel = new bool[MAX_HOLE_TYPES];
        /// <summary>
        /// An index that is negative or past the array end reads as false rather than throwing.
        /// </summary>
        public bool GetQuantitiesIncludeBlastLevel(int index)
        {
            return index > -1 && index < _QuantitiesIncludeBlastLevel.Length && _QuantitiesIncludeBlastLevel[index];
        }
        /// <summary>
        /// Writes to an out-of-range index are ignored without an error.
        /// </summary>
        public void SetQuantitiesIncludeBlastLevel(int index, bool value)
        {
            if (index > -1 && index < _QuantitiesIncludeBlastLevel.Length)
                _QuantitiesIncludeBlastLevel[index] = value;
        }
        /// <summary>
        /// Returns 24 for any model, while the parameterless MaxEBSHardwareLoggers returns 8.
        /// </summary>
        public int MaxEBSHardwareLoggers(EBSBlasterType ebsBlasterModel)
        {
            return 24;
        }
        /// <summary>
        /// Always returns 2 as the last lead-in ID.
        /// </summary>
        public int GetLastEBSLeadinID()
        {
            return 2;
        }
        /// <summary>
        /// View refresh and invalidation are no-ops.
        /// </summary>
        public void RefreshViews(bool inUndo = false)
        {
        }
        public void Invalidate(IInvalidationSet mask)
        {
        }
        /// <summary>
        /// Returns 25 whether or not subdrill is included.
        /// </summary>
        public double CalculateBlastVolume(bool inclSubdrill)
        {
            return 25;
        }
        public void RefreshHeader()
        {
        }
        /// <summary>
        /// Reports one charge for every horizon. Encoder filtering does nothing, and the last
        /// intercept is 0.
        /// </summary>
        public int MaxChargesInHorizon(int horizon)
        {
            return 1;
        }
        public void SetEncoderDisplayFilter(int encoder, int horizon, int charge)
        {
        }
        public int LastInterceptInBlast()
        {
            return 0;
        }

        /// <summary>
        /// Fixed identifier label.
        /// </summary>
        public string GIDName { get { return "BID"; } }

        /// <summary>
        /// Ends the iterator at once, so callers get an empty sequence of attachments.
        /// </summary>
        public IEnumerable<FileAttachmentStream> GetFileStreams()
        {
            yield break;
        }

        /// <summary>
        /// Always reads true, and the setter discards any value passed to it.
        /// </summary>
        public bool CalcTolerancesUsingAdjDesignLength { get { return true; } set { } }
        public bool EnableWetSidesLoading { get; set; }
        public bool UseCountryProducts { get; set; }

    }
}
