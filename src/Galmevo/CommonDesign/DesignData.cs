/*
 * Keeps one set of design settings for loading, timing, initiation, hole labelling and tolerances,
 * with most values in private fields behind plain get/set properties. The constructor fills every
 * field from user preferences, falling back to the DEF_ constants or literals. ReadXml then
 * overwrites fields from a saved document, and WriteXml writes them back in the same five wrapper
 * sections and the same order. AssignData copies one instance into another field by field, which
 * serves both Clone and the undo manager. A separate AfterLoad call checks the two backfill
 * resource ids against the resource manager. CreateSettingsPage and GetSettingPageNames hand this
 * object to the option pages as their data container.
 */
using System;
using System.Collections;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Calnoza.Utils;
using Calnoza.Utils.IO;
using Calnoza.WinForms;
using Galmevo.RMLibrary;
using QuateLio;
using static QuateLio.UndoManager;

namespace Galmevo.CommonDesign
{
	/// <summary>
	/// Implements several context and settings interfaces at once, so the same instance acts as the
	/// undo data object, the serialized design block and the container behind the option pages.
	/// </summary>
	[XSerializable]
	public class DesignData : IXmlSerializable, ICloneable, IUndoDataObject, IBaseDesignContext, ISPDesignContext, IModuleAppSettings
	{	
		//branch level config
		public const string PREF_NODENAME = "SPDesignData";
		/// <summary>
		/// Preference key names. Each is joined to a node name with "/" to form a path, so
		/// PREF_LOCKDESIGN is read from "SPDesignData/LockDesign". Several of them double as XML
		/// element names in ReadXml and WriteXml, so renaming one changes both the preference path
		/// and the saved document.
		/// </summary>
		public const string PREF_HOLETYPE = "HoleType";
		public const string PREF_HOLETYPEDEFS = "HoleTypeDefs";
		public const string PREF_CalcTolerancesUsingAdjDesignLength = "CalcTolerancesUsingAdjDesignLength";
		public const string PREF_DEFAULTDRILL = "DefaultDrill";
		public const string PREF_DEFAULTDRILLDIAM = "DefaultDrillDiameter";
		public const string PREF_USEBACKFILLTOL = "UseBackfillTolerance";
		public const string PREF_LOCKDESIGN = "LockDesign";
		public const string PREF_REAPPLYRULE = "ReapplyRules";
		public const string PREF_USEPRIMERWEIGHT = "UsePrimerWeight";
		public const string PREF_PACKAGEDPRIMERS = "PackagedPrimers";
		public const string PREF_ITEMROUNDING = "ItemRounding";
		public const string PREF_BACKFILLTOL = "BackfillTolerance";
		public const string PREF_REDRILLTOL = "RedrillTolerance";
		public const string PREF_WETSTATETOL = "WetstateTolerance";
		public const string PREF_COLLARXYTOL = "CollaryXYTolerance";
		public const string PREF_OVERDRILLTOL = "OverdrillTolerance";
		public const string PREF_UNDERDRILLTOL = "UnderdrillTolerance";
		public const string PREF_UNDERWEIGHTKGTOL = "UnderweightKgTolerance";
		public const string PREF_OVERWEIGHTKGTOL = "OverweightKgTolerance";
		public const string PREF_UNDERWEIGHTPCTOL = "UnderweightPcTolerance";
		public const string PREF_OVERWEIGHTPCTOL = "OverweightPcTolerance";
		public const string PREF_UNDERSTEMMEDTOL = "UnderstemmedTolerance";
		public const string PREF_OVERSTEMMEDTOL = "OverstemmedTolerance";
        public const string PREF_EBSINTERDECK = "EBSInterDeckDelay";
        public const string PREF_EBSINTRADECK = "EBSIntraDeckDelay";
        public const string PREF_USENOMSONLY = "UseNomTimesOnly";
        public const string PREF_SHOWFIRSTTIMEONLY = "ShowFirstTimeOnly";
        public const string PREF_ENABLEHYBRIDIS = "EnableHybridIS";
        public const string PREF_AUTOFLIPTIES = "AutoFlipTies";
        public const string PREF_USEOFFSETS = "EBSUseOffsets";
		public const string PREF_INCDELAY1 = "EBSInc1";
		public const string PREF_INCDELAY2 = "EBSInc2";
		public const string PREF_INCDELAY3 = "EBSInc3";
		public const string PREF_INCSUBMSDELAY1 = "EBSSubMSInc1";
		public const string PREF_INCSUBMSDELAY2 = "EBSSubMSInc2";
		public const string PREF_INCSUBMSDELAY3 = "EBSSubMSInc3";
		public const string PREF_EBSMAXTIME = "EBSMaxFiringTime";
		public const string PREF_NEXTID = "NextHoleID";
		public const string PREF_EBSINTERMETH = "EBSInterDeckMethod";
		public const string PREF_EBSINTRAMETH = "EBSIntraDeckMethod";
		public const string PREF_EBSSPACING = "EBSHoleSpacing";
		public const string PREF_EBSBURDEN = "EBSHoleBurden";
		public const string PREF_EBSSPACINGDELAY = "EBSHoleSpacingDelay";
		public const string PREF_EBSBURDENDELAY = "EBSHoleBurdenDelay";
		public const string PREF_EBSBSTARTOFS = "EBSStartOfs";
		public const string PREF_EBSPROGRESS = "EBSProgress";
		public const string PREF_EBSRELIEF = "EBSRelief";
		public const string PREF_EBSBURNRATE = "EBSBurnRate";
		public const string PREF_EBSSTRATATIMING = "EBSStrataTiming";
		public const string PREF_IKONRETIMING = "EBSIkonRetiming";
		public const string PREF_EBSAPPLYIDSANDDELAYSFROMUPLOADS = "EBSApplyIDsAndDelaysFromUploads";
		public const string PREF_REDRILLSURFUPDATE = "RedrillOnSurfUpdates";
		public const string PREF_EBSSUPPORTIKON2DETS = "EBSSupportIkon2Dets";
		public const string PREF_EBSSUPPORTRELOAD = "EBSSupportReload";
		public const string PREF_EBSSTARTIMES = "EBSMarkManualTimes";
		public const string PREF_EBSSUBMSTIMES = "PREF_EBSSUBMSTIMES";
		public const string PREF_LABELFROMRIGHT = "LabelFromRight";
		public const string PREF_LABELSTEP = "LabelStep";
		public const string PREF_EBSENABLEALLCHARGES = "EBSEmableAllCharges";
		public const string PREF_PREPENDREDILLIDS = "PrependRedrillId";
		/// <summary>
		/// Page names shared by CreateSettingsPage and GetSettingPageNames; a name matches a page
		/// only if it is equal to one of these strings.
		/// </summary>
		public const string OPTION_PAGE_INIT = "Initiation";
		public const string OPTION_PAGE_LOADING = "Loading";
		public const string OPTION_PAGE_HOLETYPES = "HoleTypes";
		public const string OPTION_PAGE_HOLE_LOGGING = "HoleLogging";
		public const string OPTION_PAGE_HOLE_TOLERANCES = "Tolerances";
		 //defaults
		public const double DEF_EBS_MAX_TIME = 15000.0;     
        /// <summary>
        /// Fallback values passed to the preference reads in the constructor when a key is absent.
        /// </summary>
        public const double DEF_EBS_DECK_DELAY = 25.0;
        public const double DEF_EBS_INC_1    = 25.0;
		public const double DEF_EBS_INC_2 = 50.0;
		public const double DEF_EBS_INC_3 = 150.0;
		public const double DEF_EBS_SUBMS_INC_1 = 0.100;
		public const double DEF_EBS_SUBMS_INC_2 = 0.200;
		public const double DEF_EBS_SUBMS_INC_3 = 0.5;
		public const bool DEF_USE_OFFSETS = true;
		public const bool DEF_USE_NOTIONAL = false;
		public const bool DEF_EBS_STRATATIMING = false;
		public const bool DEF_EBS_APPLYIDSANDDELAYSFROMUPLOADS = true;
		public const bool DEF_RERILLSURFUPDATE = true;
        /// <summary>
        /// Because this constant is true, the RedrillOnSurfaceUpdate getter returns true whatever
        /// the stored field holds.
        /// </summary>
        public const bool FORCE_RERILLSURFUPDATE = true;
        public const bool DEF_EBS_SUPPORTIKON2DETS = true;
		public const bool DEF_EBS_SUPPORTRELOAD = false;				
		public const ItemCountRounding DEF_ITEMCOUNTROUNDING = ItemCountRounding.RoundNearest;
		public const bool DEF_LABELFROMRIGHT = false;
		public const int DEF_LABELSTEP = 1;
		public const bool DEF_EBS_ENABLEALLCHARGES = true;			
		public const bool DEF_PREPENDREDILLIDS = false;
		public const bool DEF_CalcTolerancesUsingAdjDesignLength = true;
		
		private double _NewDeckTolerance;			//percent of design
		private double	_NewDeckWgtTolerance;           //tolerance in kg/m
		private double	_InholeWastePC;				//percent of declared total inhole weight
		private double	_SurfaceWastePC;			//percent of total dry weight
		private double	_SurfaceTail;
		private double 	_MaxPrimerOffset;
		/// <summary>
		/// Backs LoadingRules and the eleven pass-through properties below it. The constructor and
		/// ReadXml both replace a null with a new instance, so those properties can dereference it
		/// without a check.
		/// </summary>
		private OldHoleLoadingRules	_LoadingRules = null;
		/// <summary>
		/// Per-hole-type defaults that the tolerance getters index by hole type; ReadXml also
		/// replaces a null with a new instance.
		/// </summary>
		private HoleDesignDefaults _HoleDefaults;
		private bool	 _UseBackfillTolerance;
		private bool 	_LockDesign;					
		private bool	_ReapplyRule;
		private bool	_UsePillowDecks;              //obsolte
		private int		_LabelStep = DEF_LABELSTEP;
		private double 	_EBSInterDeckDelay;
		private double 	_EBSIntraDeckDelay;
		private bool	_UseNomTimesOnly;
		private bool	_ShowFirstTimeOnly;
		private bool    _EnableHybridIS;
		private bool 	_EBSUseOffsets;
		private double 	_EBSDelayInc1;	
		private double 	_EBSDelayInc2;	
		private double 	_EBSDelayInc3;
		private double 	_EBSSubMSDelayInc1;
		private double 	_EBSSubMSDelayInc2;
		private double 	_EBSSubMSDelayInc3;
		private double 	_EBSMaxFiringTime;
		private string 	_NextHoleID;
		private DelayFiringMethod _EBSInterDeckMethod;
		private DelayFiringMethod _EBSIntraDeckMethod;
		private double	_EBSHoleSpacing;
		private double	_EBSSpacingDelay;
		private double	_EBSHoleBurden;
		private double	_EBSBurdenDelay;
		private double 	_EBSToolStartOffset;
		private double	_EBSToolProgress;
		private double 	_EBSToolRelief;
		private double 	_EBSToolBurnRate;
		private bool	_LabelFromRight;
		private ItemCountRounding _ItemCountRounding = ItemCountRounding.RoundNearest;
		private bool	_EBSStrataTiming = false;
		private bool	_EBSApplyIDsAndDelaysFromUploads = true;
		private bool    _PackagedPrimers = false;
		private bool	_InclPrimerWeight = false;
		private bool	_RedrillOnSurfaceUpdate = false;
		private bool	_SupportIkon2Dets;
		private bool	_SupportIkonReload;
		private bool    _MarkManualTimes;
		private bool	_AllowSubMSTiming;
		private bool	_EBSEnableAllCharges;
		private bool	_CalcTolerancesUsingAdjDesignLength = DEF_CalcTolerancesUsingAdjDesignLength;
		/// <summary>
		/// Private auto-property holding the flag that the public PrependRedrillID property
		/// exposes; WriteXml writes this member directly.
		/// </summary>
		private bool	_PrependRedrillID {get;set;}
		public double InholeWastePC { get { return _InholeWastePC; } set { _InholeWastePC = value; } }
		public double SurfaceWastePC { get { return _SurfaceWastePC; } set { _SurfaceWastePC = value; } }
		public double SurfaceTail { get { return _SurfaceTail; } set { _SurfaceTail = value; } }
		public double MaxPrimerOffset { get { return _MaxPrimerOffset; } set { _MaxPrimerOffset = value; } }
		public double NewDeckTolerance { get { return _NewDeckTolerance; } set { _NewDeckTolerance = value; } }
		public double NewDeckWgtTolerance { get { return _NewDeckWgtTolerance; } set { _NewDeckWgtTolerance = value; } }
		/// <summary>
		/// Exposes the rules only through the ILoadingRules interface. Callers cannot swap the
		/// object itself; ReadXml is the only place that replaces it.
		/// </summary>
		public ILoadingRules LoadingRules { get { return _LoadingRules; } }
		/// <summary>
		/// This property and those down to MinWetSidesDeckLength store nothing here: each reads and
		/// writes the matching member of _LoadingRules, so they are serialized and copied along
		/// with that object.
		/// </summary>
		public string BackfillRID { get { return _LoadingRules.BackfillRID; } set { _LoadingRules.BackfillRID = value; } }
		public string AltBackfillRID { get { return _LoadingRules.AltBackfillRID; } set { _LoadingRules.AltBackfillRID = value; } }
		public bool UseAltBackfill { get { return _LoadingRules.UseAltBackfill; } set { _LoadingRules.UseAltBackfill = value; } }
		public bool MergeDryLoading { get { return _LoadingRules.MergeDryLoading; } set { _LoadingRules.MergeDryLoading = value; } }
		public bool MergeLikeDecks { get { return _LoadingRules.MergeLikeDecks; } set { _LoadingRules.MergeLikeDecks = value; } }
		public bool UseGUIRules { get { return _LoadingRules.UseGUIRules; } set { _LoadingRules.UseGUIRules = value; } }
		public double DryBufferDistance { get { return _LoadingRules.DryBuffer; } set { _LoadingRules.DryBuffer = value; } }
		public double MinDeckLength { get { return _LoadingRules.MinDeckLength; } set { _LoadingRules.MinDeckLength = value; } }
		public double MinProfileDeckLength { get { return _LoadingRules.MinProfileDeckLength; } set { _LoadingRules.MinProfileDeckLength = value; } }
		public double MinWetSidesDeckLength { get { return _LoadingRules.MinWetSidesDeckLength; } set { _LoadingRules.MinWetSidesDeckLength = value; } }
		public bool UseBackfillTolerance { get { return _UseBackfillTolerance; } set { _UseBackfillTolerance = value; } }
		public bool LockDesign { get { return _LockDesign; } set { _LockDesign = value; } }
		public bool ReapplyRule { get { return _ReapplyRule; } set { _ReapplyRule = value; } }
		public bool UsePillowDecks { get { return _UsePillowDecks; } set { _UsePillowDecks = value; } }
		public bool PackagedPrimers { get { return _PackagedPrimers; } set { _PackagedPrimers = value; } }
		public bool InclPrimerWeight { get { return _InclPrimerWeight; } set { _InclPrimerWeight = value; } }
		public ItemCountRounding ItemCountRounding { get { return _ItemCountRounding; } set { _ItemCountRounding = value; } }


		public double EBSInterDeckDelay { get { return _EBSInterDeckDelay; } set { _EBSInterDeckDelay = value; } }
		public double EBSIntraDeckDelay { get { return _EBSIntraDeckDelay; } set { _EBSIntraDeckDelay = value; } }
		public bool UseNomTimesOnly { get { return _UseNomTimesOnly; } set { _UseNomTimesOnly = value; } }
		public bool ShowFirstTimeOnly { get { return _ShowFirstTimeOnly; } set { _ShowFirstTimeOnly = value; } }
		public bool EnableHybridIS { get { return _EnableHybridIS; } set { _EnableHybridIS = value; } }
		public bool EBSUseOffsets{ get { return _EBSUseOffsets; } set { _EBSUseOffsets = value; } }
		public double EBSDelayInc1{ get { return _EBSDelayInc1; } set { _EBSDelayInc1 = value; } }
		public double EBSDelayInc2{ get { return _EBSDelayInc2; } set { _EBSDelayInc2 = value; } }
		public double EBSDelayInc3{ get { return _EBSDelayInc3; } set { _EBSDelayInc3 = value; } }
		public double EBSSubMSDelayInc1{ get { return _EBSSubMSDelayInc1; } set { _EBSSubMSDelayInc1 = value; } }
		public double EBSSubMSDelayInc2{ get { return _EBSSubMSDelayInc2; } set { _EBSSubMSDelayInc2 = value; } }
		public double EBSSubMSDelayInc3{ get { return _EBSSubMSDelayInc3; } set { _EBSSubMSDelayInc3 = value; } }
		public double EBSMaxFiringTime { get { return _EBSMaxFiringTime; } set { _EBSMaxFiringTime = value; } }
		public HoleDesignDefaults HoleDefaults { get { return _HoleDefaults; } set { _HoleDefaults = value; } }
		public string			NextHoleID { get { return _NextHoleID; } set { _NextHoleID = value; } }
		public DelayFiringMethod EBSInterDeckMethod { get { return _EBSInterDeckMethod; } set { _EBSInterDeckMethod = value; } }
		public DelayFiringMethod EBSIntraDeckMethod { get { return _EBSIntraDeckMethod; } set { _EBSIntraDeckMethod = value; } }
		public double EBSHoleSpacing { get { return _EBSHoleSpacing; } set { _EBSHoleSpacing = value; } }
		public double EBSSpacingDelay { get { return _EBSSpacingDelay; } set { _EBSSpacingDelay = value; } }
		public double EBSHoleBurden { get { return _EBSHoleBurden; } set { _EBSHoleBurden = value; } }
		public double EBSBurdenDelay { get { return _EBSBurdenDelay; } set { _EBSBurdenDelay = value; } }
		public double EBSToolStartOffset { get { return _EBSToolStartOffset; } set { _EBSToolStartOffset = value; } }
		public double EBSToolProgress { get { return _EBSToolProgress; } set { _EBSToolProgress = value; } }
		public double EBSToolRelief { get { return _EBSToolRelief; } set { _EBSToolRelief = value; } }
		public double EBSToolBurnRate { get { return _EBSToolBurnRate; } set { _EBSToolBurnRate = value; } }
		public bool LabelFromRight { get { return _LabelFromRight; } set { _LabelFromRight = value; } }
		
		public bool PrependRedrillID { get { return _PrependRedrillID; } set { _PrependRedrillID = value; } }
		
		public int LabelStep { get { return _LabelStep; } set { _LabelStep = value; } }
		public bool EBSStrataTiming { get { return _EBSStrataTiming; } set { _EBSStrataTiming = value; } }
		public bool EBSApplyIDsAndDelaysFromUploads { get { return _EBSApplyIDsAndDelaysFromUploads; } set { _EBSApplyIDsAndDelaysFromUploads = value; } }
		/// <summary>
		/// The stored value is still set, copied by AssignData and written to XML, but with the
		/// forcing constant true the getter ignores it. For example, setting false and then reading
		/// gives true.
		/// </summary>
		public bool RedrillOnSurfaceUpdate { get { return _RedrillOnSurfaceUpdate || FORCE_RERILLSURFUPDATE; } set { _RedrillOnSurfaceUpdate = value; } }
        public bool SupportIkon2dets { get { return _SupportIkon2Dets; } set { _SupportIkon2Dets = value; } }
		public bool SupportIkonReload { get { return _SupportIkonReload; } set { _SupportIkonReload = value; } }
        public bool MarkManualTimes { get { return _MarkManualTimes; } set { _MarkManualTimes = value; } }
		public bool AllowSubMSTiming { get { return _AllowSubMSTiming; } set { _AllowSubMSTiming = value; } }
		public bool EBSEnableAllCharges { get { return _EBSEnableAllCharges; } set { _EBSEnableAllCharges = value; } }

        public bool CalcTolerancesUsingAdjDesignLength { get { return _CalcTolerancesUsingAdjDesignLength; } set { _CalcTolerancesUsingAdjDesignLength = value; } }
			   
		/// <summary>
		/// Constructor
		/// </summary>
		public DesignData()
		{
			// Starts with fresh rule and hole-default objects so that the pass-through properties
			// and the tolerance getters work before any ReadXml.
			_LoadingRules = new OldHoleLoadingRules();
			// ZeroDeckTol is set from a constant here and again after every ReadXml, so no saved
			// document or preference ever changes it.
			_LoadingRules.ZeroDeckTol = CDDefinitions.MIN_RULE_DECK_LEN;     //hard coded
			_HoleDefaults = new HoleDesignDefaults();
			
			// These six loading values are read under RMResourceMgr's node, not under this class's
			// PREF_NODENAME. The keys come from RMSelectorMgr, so those settings live beside the
			// resource preferences.
			_InholeWastePC = PreferenceMgr.UserData.asDouble(RMResourceMgr.PREF_NODENAME+"/"+RMSelectorMgr.PREF_INHOLEWASTE,RMSelectorMgr.DEF_INHOLE_WASTE);
			_SurfaceWastePC = PreferenceMgr.UserData.asDouble(RMResourceMgr.PREF_NODENAME+"/"+RMSelectorMgr.PREF_SURFACEWASTE,RMSelectorMgr.DEF_SURFACE_WASTE);
			_SurfaceTail = PreferenceMgr.UserData.asDouble(RMResourceMgr.PREF_NODENAME+"/"+RMSelectorMgr.PREF_SURFACEMINTAIL,RMSelectorMgr.DEF_MIN_TAIL);
			_MaxPrimerOffset = PreferenceMgr.UserData.asDouble(RMResourceMgr.PREF_NODENAME+"/"+RMSelectorMgr.PREF_MAXPRIMERSTANDOFF,RMSelectorMgr.DEF_MIN_PRIMER_STANDOFF);
			// The fallback is the DEF_EBS_SUBMS_INC_1 constant, 0.1. ReadXml applies the same
			// number when a loaded tolerance is zero.
			_NewDeckTolerance = PreferenceMgr.UserData.asDouble(RMResourceMgr.PREF_NODENAME+"/"+RMSelectorMgr.PREF_DECKTOLERANCE,DEF_EBS_SUBMS_INC_1);
			_NewDeckWgtTolerance = PreferenceMgr.UserData.asDouble(RMResourceMgr.PREF_NODENAME+"/"+RMSelectorMgr.PREF_DECKWGTTOLERANCE,0.05);
			// From here the keys sit under PREF_NODENAME, for example
			// "SPDesignData/UseBackfillTolerance".
			_UseBackfillTolerance = PreferenceMgr.UserData.asBool(PREF_NODENAME+"/"+PREF_USEBACKFILLTOL,RMSelectorMgr.DEF_USE_BACKFILLTOL);
			_LockDesign = PreferenceMgr.UserData.asBool(PREF_NODENAME+"/"+PREF_LOCKDESIGN,true);
			_ReapplyRule = PreferenceMgr.UserData.asBool(PREF_NODENAME+"/"+PREF_REAPPLYRULE,true);
			_UsePillowDecks = PreferenceMgr.UserData.asBool(PREF_NODENAME+"/"+RMSelectorMgr.PREF_USEPILLOWDECKS,RMSelectorMgr.DEF_USE_PILLOWDECKS);			
			_InclPrimerWeight = PreferenceMgr.UserData.asBool(PREF_NODENAME+"/"+PREF_USEPRIMERWEIGHT,RMSelectorMgr.DEF_USEPRIMER_WEIGHT);
			_PackagedPrimers = PreferenceMgr.UserData.asBool(PREF_NODENAME+"/"+PREF_PACKAGEDPRIMERS,RMSelectorMgr.DEF_PACKAGEDPRIMERS);
			// The enum read passes the enum type and a default and casts the result back to
			// ItemCountRounding.
			_ItemCountRounding = (ItemCountRounding)PreferenceMgr.UserData.asEnum(PREF_NODENAME+"/"+PREF_ITEMROUNDING,typeof(ItemCountRounding),ItemCountRounding.RoundNearest);
						
			
			// Both deck delays share one default, DEF_EBS_DECK_DELAY (25.0), when their keys are
			// missing.
			_EBSInterDeckDelay = PreferenceMgr.UserData.asDouble(PREF_NODENAME+"/"+PREF_EBSINTERDECK,DEF_EBS_DECK_DELAY);
			_EBSIntraDeckDelay = PreferenceMgr.UserData.asDouble(PREF_NODENAME+"/"+PREF_EBSINTRADECK,DEF_EBS_DECK_DELAY);
			_UseNomTimesOnly = PreferenceMgr.UserData.asBool(PREF_NODENAME+"/"+PREF_USENOMSONLY,DEF_USE_NOTIONAL);
			_ShowFirstTimeOnly = PreferenceMgr.UserData.asBool(PREF_NODENAME+"/"+PREF_SHOWFIRSTTIMEONLY,false);
			_EnableHybridIS = PreferenceMgr.UserData.asBool(PREF_NODENAME+"/"+PREF_ENABLEHYBRIDIS,DEF_USE_NOTIONAL);
			_EBSUseOffsets = PreferenceMgr.UserData.asBool(PREF_NODENAME+"/"+PREF_USEOFFSETS,DEF_USE_OFFSETS);
			//EBS Default Offsets
			_EBSUseOffsets              = DEF_USE_OFFSETS;
			_EBSDelayInc1 = PreferenceMgr.UserData.asDouble(PREF_NODENAME+"/"+PREF_INCDELAY1,DEF_EBS_INC_1);
			_EBSDelayInc2 = PreferenceMgr.UserData.asDouble(PREF_NODENAME+"/"+PREF_INCDELAY2,DEF_EBS_INC_2);
			_EBSDelayInc3 = PreferenceMgr.UserData.asDouble(PREF_NODENAME+"/"+PREF_INCDELAY3,DEF_EBS_INC_3);
			
			_EBSSubMSDelayInc1 = PreferenceMgr.UserData.asDouble(PREF_NODENAME+"/"+PREF_INCSUBMSDELAY1,DEF_EBS_SUBMS_INC_1);
			_EBSSubMSDelayInc2 = PreferenceMgr.UserData.asDouble(PREF_NODENAME+"/"+PREF_INCSUBMSDELAY2,DEF_EBS_SUBMS_INC_2);
			_EBSSubMSDelayInc3 = PreferenceMgr.UserData.asDouble(PREF_NODENAME+"/"+PREF_INCSUBMSDELAY3,DEF_EBS_SUBMS_INC_3);
			
			_EBSMaxFiringTime = PreferenceMgr.UserData.asDouble(PREF_NODENAME+"/"+PREF_EBSMAXTIME,DEF_EBS_MAX_TIME);
			// A missing next-hole id starts labelling at "A1".
			_NextHoleID = PreferenceMgr.UserData.asString(PREF_NODENAME+"/"+PREF_NEXTID,"A1");
			// Nothing stores these two keys: a missing key reads as the first method.
			_EBSInterDeckMethod = (DelayFiringMethod)PreferenceMgr.UserData.asInteger(PREF_NODENAME+"/"+PREF_EBSINTERMETH, 0);
			_EBSIntraDeckMethod = (DelayFiringMethod)PreferenceMgr.UserData.asInteger(PREF_NODENAME+"/"+PREF_EBSINTRAMETH, 0);
			// The literal fallbacks here are float constants widened to double; for example 5.0f
			// becomes 5.0.
			_EBSHoleSpacing = PreferenceMgr.UserData.asDouble(PREF_NODENAME+"/"+PREF_EBSSPACING,5.0f);
			_EBSHoleBurden = PreferenceMgr.UserData.asDouble(PREF_NODENAME+"/"+PREF_EBSBURDEN,6.0f);
			_EBSSpacingDelay = PreferenceMgr.UserData.asDouble(PREF_NODENAME+"/"+PREF_EBSSPACINGDELAY,17.0f);
			_EBSBurdenDelay = PreferenceMgr.UserData.asDouble(PREF_NODENAME+"/"+PREF_EBSBURDENDELAY,42.0f);
			_EBSToolStartOffset = PreferenceMgr.UserData.asDouble(PREF_NODENAME+"/"+PREF_EBSBSTARTOFS,0.0f);
			_EBSToolProgress = PreferenceMgr.UserData.asDouble(PREF_NODENAME+"/"+PREF_EBSPROGRESS,10.0f);
			_EBSToolRelief = PreferenceMgr.UserData.asDouble(PREF_NODENAME+"/"+PREF_EBSRELIEF,10.0f);
			_EBSToolBurnRate = PreferenceMgr.UserData.asDouble(PREF_NODENAME+"/"+PREF_EBSBURNRATE,10.0f);
			_EBSStrataTiming = PreferenceMgr.UserData.asBool(PREF_NODENAME+"/"+PREF_EBSSTRATATIMING,false);
			_EBSApplyIDsAndDelaysFromUploads = PreferenceMgr.UserData.asBool(PREF_NODENAME+"/"+PREF_EBSAPPLYIDSANDDELAYSFROMUPLOADS,true);
			_RedrillOnSurfaceUpdate = PreferenceMgr.UserData.asBool(PREF_NODENAME+"/"+PREF_REDRILLSURFUPDATE,true);				
			_SupportIkon2Dets = PreferenceMgr.UserData.asBool(PREF_NODENAME+"/"+PREF_EBSSUPPORTIKON2DETS,true);
			_SupportIkonReload = PreferenceMgr.UserData.asBool(PREF_NODENAME+"/"+PREF_EBSSUPPORTRELOAD,false);			
			_MarkManualTimes = PreferenceMgr.UserData.asBool(PREF_NODENAME+"/"+PREF_EBSSTARTIMES,false);
			_AllowSubMSTiming = PreferenceMgr.UserData.asBool(PREF_NODENAME+"/"+PREF_EBSSUBMSTIMES,false);
			_LabelFromRight = PreferenceMgr.UserData.asBool(PREF_NODENAME+"/"+PREF_LABELFROMRIGHT,false);
			_LabelStep = PreferenceMgr.UserData.asInteger(PREF_NODENAME+"/"+PREF_LABELSTEP,DEF_LABELSTEP);
			_EBSEnableAllCharges = PreferenceMgr.UserData.asBool(PREF_NODENAME+"/"+PREF_EBSENABLEALLCHARGES,DEF_EBS_ENABLEALLCHARGES);			
            // Assigns through the public property rather than the field, which stores into the
            // same private auto-property.
            PrependRedrillID = PreferenceMgr.UserData.asBool(PREF_NODENAME + "/" + PREF_PREPENDREDILLIDS, DEF_PREPENDREDILLIDS);
            _CalcTolerancesUsingAdjDesignLength = PreferenceMgr.UserData.asBool(PREF_NODENAME + "/" + PREF_CalcTolerancesUsingAdjDesignLength, DEF_CalcTolerancesUsingAdjDesignLength);
		}
				
		/// <summary>
		/// Returns 0.0 for a hole type outside 0 to MAX_HOLE_TYPES - 1. Inside that range it
		/// returns the type's own tolerance, or 1000.0 when that entry holds null. For example, -1
		/// gives 0.0, and a valid type whose BackfillTolerance is null gives 1000.0.
		/// </summary>
		public double GetBackfillTolerance(int holeType)
		{
			if((holeType < 0) || (holeType >= CDDefinitions.MAX_HOLE_TYPES))
				return 0.0;
			return HoleDefaults[holeType].BackfillTolerance ?? 1000.0;
		}
		
		/// <summary>
		/// Same range rule as GetBackfillTolerance, but the value is returned as stored with no
		/// null fallback.
		/// </summary>
		public double GetWetHoleTolerance(int holeType)
		{
			if((holeType < 0) || (holeType >= CDDefinitions.MAX_HOLE_TYPES))
				return 0.0;
			
			return HoleDefaults[holeType].WetStateTolerance;
		}
		
		/// <summary>
		/// Same range check and null fallback of 1000.0 as GetBackfillTolerance, applied to the
		/// redrill tolerance.
		/// </summary>
		public double GetRedrillTolerance(int holeType)
		{
			if((holeType < 0) || (holeType >= CDDefinitions.MAX_HOLE_TYPES))
				return 0.0;
			
			return HoleDefaults[holeType].RedrillTolerance ?? 1000.0;
		}
		/// <summary>
		/// Perform any initialisation after loading the defaults
		/// </summary>
		public void AfterLoad()
		{
			// A known id takes a reference on its resource through AddRef. An unknown id is
			// cleared, so later code never sees an id the manager cannot resolve.
			if(((RMResourceMgr)BlastContext.Context.Resources).CheckResource(BackfillRID))
			{
				BaseResource br = ((RMResourceMgr)BlastContext.Context.Resources).GetResource(BackfillRID);
				br.AddRef();
			}
			else
			{
				BackfillRID = "";
			}
			// Repeats the same check, reference and clear steps for the alternate backfill id,
			// independently of the first.
			if(((RMResourceMgr)BlastContext.Context.Resources).CheckResource(AltBackfillRID))
			{
				BaseResource br = ((RMResourceMgr)BlastContext.Context.Resources).GetResource(AltBackfillRID);
				br.AddRef();
			}
			else
			{
				AltBackfillRID = "";
			}
		}
		
		#region IXmlSerializeable methods
		/// <summary>
		/// Returns null, so no schema is offered for this type.
		/// </summary>
		public XmlSchema GetSchema()
		{
			return null;
		}
		
		public void ReadXml(XmlReader reader)
		{
			// The reader must be an XmlExtendedReader. With any other reader the as-cast gives
			// null and the first call on xr throws.
			XmlExtendedReader xr = reader as XmlExtendedReader;
			
			// The wrappers must be read in the order WriteXml writes them: loading, EBS,
			// initiation, holes, reblast. Each read passes the current field, already filled by
			// the constructor, as its second argument.
			xr.ReadWrapper();	//design
			_InholeWastePC = xr.ReadDouble("InholeWastePC",_InholeWastePC);
			_SurfaceWastePC = xr.ReadDouble("SurfaceWastePC",_SurfaceWastePC);
			_SurfaceTail = xr.ReadDouble("MinSurfaceTail",_SurfaceTail);
			_MaxPrimerOffset = xr.ReadDouble("MaxPrimerOffset",_MaxPrimerOffset);
			_NewDeckTolerance = xr.ReadDouble("NewDeckTolerance",_NewDeckTolerance);
			// A stored zero is replaced: 0.0 becomes 0.1, the same value as the constructor's
			// fallback.
			if(_NewDeckTolerance == 0.0)
				_NewDeckTolerance = DEF_EBS_SUBMS_INC_1;
			
			// The outgoing rules object is deregistered from AppSettingsMgr before the field is
			// replaced by the one read from the document.
			AppSettingsMgr.DeRegisterModule(_LoadingRules);
			// If the element does not yield an OldHoleLoadingRules, a fresh default object is
			// used, keeping the field non-null for the pass-through properties.
			_LoadingRules = xr.ReadObjectValue("OldLoadingRules") as OldHoleLoadingRules;
			if(_LoadingRules == null)
				_LoadingRules = new OldHoleLoadingRules();
			_LoadingRules.ZeroDeckTol = CDDefinitions.MIN_RULE_DECK_LEN;     //hard coded
			
			// The same null replacement keeps HoleDefaults indexable by the tolerance getters.
			_HoleDefaults = xr.ReadObjectValue("HoleDefaults") as HoleDesignDefaults;
			if(_HoleDefaults == null)
				_HoleDefaults = new HoleDesignDefaults();
			_UseBackfillTolerance = xr.ReadBool("UseBackfillTol",_UseBackfillTolerance);
			_UsePillowDecks = xr.ReadBool("UsePillowDecks",_UsePillowDecks);
			_LockDesign = xr.ReadBool(PREF_LOCKDESIGN,_LockDesign);
			_InclPrimerWeight = xr.ReadBool("InclPrimerWeight",_InclPrimerWeight);
			_PackagedPrimers = xr.ReadBool(PREF_PACKAGEDPRIMERS,_PackagedPrimers);
			// Unlike most reads, the enum reads here and in the EBS section pass no current value
			// as a fallback.
			_ItemCountRounding = (ItemCountRounding)xr.ReadEnum("ItemCountRounding",typeof(ItemCountRounding));
			//new (4.0) ones read from the loading section
			xr.ReadBool("ReapplyRule",_ReapplyRule);
			_ReapplyRule = xr.ReadBool("ReapplyManualRule",_ReapplyRule);
			// Skips the placeholder that WriteXml writes as null, keeping the reader aligned with
			// the elements after it.
			xr.SkipValue("InitiationRules");		//left deliberately for back compatibility
			_ReapplyRule = xr.ReadBool(PREF_REAPPLYRULE,_ReapplyRule);
			_NewDeckWgtTolerance = xr.ReadDouble("NewDeckWgtTolerance",_NewDeckWgtTolerance);
			// A zero weight tolerance is replaced by 1.0. This differs from the constructor's
			// preference fallback of 0.05.
			if(_NewDeckWgtTolerance == 0.0)
				_NewDeckWgtTolerance = 1.0;
			
			_CalcTolerancesUsingAdjDesignLength = xr.ReadBool(PREF_CalcTolerancesUsingAdjDesignLength, _CalcTolerancesUsingAdjDesignLength);
			
			xr.EndWrapper();
			
			// EBS timing section, matching the "EBS" wrapper in WriteXml.
			xr.ReadWrapper(); //ebs
			_EBSInterDeckDelay = xr.ReadDouble("InterDeckDelay",_EBSInterDeckDelay);
			_EBSIntraDeckDelay = xr.ReadDouble("IntraDeckDelay",_EBSIntraDeckDelay);
			_EBSUseOffsets = xr.ReadBool("UseEBSOffsets",_EBSUseOffsets);
			//Default Offsets is TRUE
			_EBSUseOffsets              = true;
			_EBSDelayInc1 = xr.ReadDouble("EBSIncDelay1",_EBSDelayInc1);
			_EBSDelayInc2 = xr.ReadDouble("EBSIncDelay2",_EBSDelayInc2);
			_EBSDelayInc3 = xr.ReadDouble("EBSIncDelay3",_EBSDelayInc3);
			_EBSMaxFiringTime = xr.ReadDouble(PREF_EBSMAXTIME,_EBSMaxFiringTime);
			// Both firing methods are read by their preference key names, the same names WriteXml
			// uses.
			_EBSInterDeckMethod = (DelayFiringMethod)xr.ReadEnum(PREF_EBSINTERMETH,typeof(DelayFiringMethod));
			_EBSIntraDeckMethod = (DelayFiringMethod)xr.ReadEnum(PREF_EBSINTRAMETH,typeof(DelayFiringMethod));
			_EBSHoleSpacing = xr.ReadDouble(PREF_EBSSPACING,_EBSHoleSpacing);
			_EBSSpacingDelay = xr.ReadDouble("EBSSpacingDelay",_EBSSpacingDelay);
			_EBSHoleBurden = xr.ReadDouble(PREF_EBSBURDEN,_EBSHoleBurden);
			_EBSBurdenDelay = xr.ReadDouble("EBSBurdenDelay",_EBSBurdenDelay);
			_EBSToolStartOffset = xr.ReadDouble("EBSToolStartOffset",_EBSToolStartOffset);
			_EBSToolProgress = xr.ReadDouble("EBSToolProgress",_EBSToolProgress);
			_EBSToolRelief = xr.ReadDouble("EBSToolRelief",_EBSToolRelief);
			_EBSToolBurnRate = xr.ReadDouble("EBSToolBurnRate",_EBSToolBurnRate);
			_EBSStrataTiming = xr.ReadBool(PREF_EBSSTRATATIMING,_EBSStrataTiming);
			// Reads and discards the retiming flag; WriteXml always writes false here, so the
			// element only holds its place in the sequence.
			xr.ReadBool(PREF_IKONRETIMING,false);		
			_SupportIkon2Dets = xr.ReadBool("EBSIkonIkon2Dets", _SupportIkon2Dets);
			_SupportIkonReload = xr.ReadBool("EBSIkonIReload", _SupportIkonReload);

			// Element names here must match WriteXml's spelling exactly, including
			// "EBSMarkMnualTimes" and "EBSIkonIReload".
			_MarkManualTimes = xr.ReadBool("EBSMarkMnualTimes", _MarkManualTimes);
			_AllowSubMSTiming = xr.ReadBool("EBSAllowSubMSTiming", _AllowSubMSTiming);
			_EBSSubMSDelayInc1 = xr.ReadDouble("EBSIncSubMSDelay1",_EBSSubMSDelayInc1);
			_EBSSubMSDelayInc2 = xr.ReadDouble("EBSIncSubMSDelay2",_EBSSubMSDelayInc2);
			_EBSSubMSDelayInc3 = xr.ReadDouble("EBSIncSubMSDelay3",_EBSSubMSDelayInc3);
			_EBSApplyIDsAndDelaysFromUploads = xr.ReadBool(PREF_EBSAPPLYIDSANDDELAYSFROMUPLOADS,_EBSApplyIDsAndDelaysFromUploads);
			_EBSEnableAllCharges = xr.ReadBool("EBSEnableAllCharges", EBSEnableAllCharges);
			
			xr.EndWrapper();

			// Initiation section, written under OPTION_PAGE_INIT.
			xr.ReadWrapper(); //initiation
			_UseNomTimesOnly = xr.ReadBool("UseNominalOnly",_UseNomTimesOnly);
			_ShowFirstTimeOnly = xr.ReadBool(PREF_SHOWFIRSTTIMEONLY,_ShowFirstTimeOnly);
			xr.EndWrapper();

			
			// Hole labelling section, written under the "Holes" wrapper.
			xr.ReadWrapper();  //holes
			_NextHoleID = xr.ReadString(PREF_NEXTID,_NextHoleID);
			_LabelFromRight = xr.ReadBool(PREF_LABELFROMRIGHT,_LabelFromRight);
			_LabelStep = xr.ReadInt(PREF_LABELSTEP,_LabelStep);
            // Uses the element name "PrependRedrill", not the preference key
            // PREF_PREPENDREDILLIDS.
            PrependRedrillID = xr.ReadBool("PrependRedrill", PrependRedrillID);
			_EnableHybridIS = xr.ReadBool(PREF_ENABLEHYBRIDIS,false);
			xr.EndWrapper();
			
			// The last section, written under the wrapper named "Design", holds only the redrill
			// flag. Its element name must match WriteXml's "RedrillObSurfUpdate".
			xr.ReadWrapper(); //reblast
			_RedrillOnSurfaceUpdate = xr.ReadBool("RedrillObSurfUpdate",_RedrillOnSurfaceUpdate);
			xr.EndWrapper();

		}
				
	    public void WriteXml(XmlWriter writer)
	    {
	        // Like ReadXml, this needs the extended writer: any other XmlWriter makes xw null, and
	        // the first write throws.
	        XmlExtendedWriter xw = writer as XmlExtendedWriter;
	        
	        // The first wrapper is named after the loading option page. Its elements must stay in
	        // the order ReadXml consumes them.
	        xw.WriteWrapper(OPTION_PAGE_LOADING);
			xw.WriteValue("InholeWastePC",_InholeWastePC);
			xw.WriteValue("SurfaceWastePC",_SurfaceWastePC);
			xw.WriteValue("MinSurfaceTail",_SurfaceTail);
			xw.WriteValue("MaxPrimerOffset",_MaxPrimerOffset);
			xw.WriteValue("NewDeckTolerance",_NewDeckTolerance);
			// The rules and hole defaults are written as whole objects under the element names
			// that ReadXml passes to ReadObjectValue.
			xw.WriteValue("OldLoadingRules",_LoadingRules);
			xw.WriteValue("HoleDefaults",_HoleDefaults);
			xw.WriteValue("UseBackfillTol",_UseBackfillTolerance);
			xw.WriteValue("UsePillowDecks",_UsePillowDecks);
			xw.WriteValue(PREF_LOCKDESIGN,_LockDesign);
			xw.WriteValue("InclPrimerWeight",_InclPrimerWeight);
			xw.WriteValue(PREF_PACKAGEDPRIMERS,_PackagedPrimers);
			xw.WriteValue("ItemCountRounding",_ItemCountRounding);
			//4.0
			xw.WriteValue("ReapplyRule",_ReapplyRule);
			xw.WriteValue("ReapplyManualRule",_ReapplyRule);
			// Writes an empty placeholder so that ReadXml's SkipValue keeps later elements
			// aligned.
			xw.WriteValue("InitiationRules",null);		//left deliberately for back compatibility
			xw.WriteValue(PREF_REAPPLYRULE,_ReapplyRule);
			xw.WriteValue("NewDeckWgtTolerance",_NewDeckWgtTolerance);	
			xw.WriteValue(PREF_CalcTolerancesUsingAdjDesignLength, _CalcTolerancesUsingAdjDesignLength);

			xw.EndWrapper(); //design
			
			xw.WriteWrapper("EBS"); //ebs

			xw.WriteValue("InterDeckDelay",_EBSInterDeckDelay);
			xw.WriteValue("IntraDeckDelay",_EBSIntraDeckDelay);
			xw.WriteValue("UseEBSOffsets",_EBSUseOffsets);
			xw.WriteValue("EBSIncDelay1",_EBSDelayInc1);
			xw.WriteValue("EBSIncDelay2",_EBSDelayInc2);
			xw.WriteValue("EBSIncDelay3",_EBSDelayInc3);
			xw.WriteValue(PREF_EBSMAXTIME,_EBSMaxFiringTime);
			xw.WriteValue(PREF_EBSINTERMETH,_EBSInterDeckMethod);
			xw.WriteValue(PREF_EBSINTRAMETH,_EBSIntraDeckMethod);
			xw.WriteValue(PREF_EBSSPACING,_EBSHoleSpacing);
			xw.WriteValue("EBSSpacingDelay",_EBSSpacingDelay);
			xw.WriteValue(PREF_EBSBURDEN,_EBSHoleBurden);
			xw.WriteValue("EBSBurdenDelay",_EBSBurdenDelay);
			xw.WriteValue("EBSToolStartOffset",_EBSToolStartOffset);
			xw.WriteValue("EBSToolProgress",_EBSToolProgress);
			xw.WriteValue("EBSToolRelief",_EBSToolRelief);
			xw.WriteValue("EBSToolBurnRate",_EBSToolBurnRate);
			xw.WriteValue(PREF_EBSSTRATATIMING,_EBSStrataTiming);
			// Always writes false, which ReadXml reads and discards.
			xw.WriteValue(PREF_IKONRETIMING,false);
			xw.WriteValue("EBSIkonIkon2Dets", _SupportIkon2Dets);
			xw.WriteValue("EBSIkonIReload", _SupportIkonReload);
			xw.WriteValue("EBSMarkMnualTimes", _MarkManualTimes);
			xw.WriteValue("EBSAllowSubMSTiming", _AllowSubMSTiming);
			xw.WriteValue("EBSIncSubMSDelay1", _EBSSubMSDelayInc1);
			xw.WriteValue("EBSIncSubMSDelay2", _EBSSubMSDelayInc2);
			xw.WriteValue("EBSIncSubMSDelay3", _EBSSubMSDelayInc3);
			xw.WriteValue(PREF_EBSAPPLYIDSANDDELAYSFROMUPLOADS, _EBSApplyIDsAndDelaysFromUploads);
			xw.WriteValue("EBSEnableAllCharges", _EBSEnableAllCharges);
			xw.EndWrapper(); //ebs

			xw.WriteWrapper(OPTION_PAGE_INIT);    // initialisation
			xw.WriteValue("UseNominalOnly",_UseNomTimesOnly);
			xw.WriteValue(PREF_SHOWFIRSTTIMEONLY,_ShowFirstTimeOnly);
			xw.EndWrapper();      //initialisation
			
			xw.WriteWrapper("Holes");     //holes
			xw.WriteValue(PREF_NEXTID,_NextHoleID);
			xw.WriteValue(PREF_LABELFROMRIGHT,_LabelFromRight);
			xw.WriteValue(PREF_LABELSTEP,_LabelStep);
            // Writes the backing member directly under the element name "PrependRedrill".
            xw.WriteValue("PrependRedrill", _PrependRedrillID);
			xw.WriteValue(PREF_ENABLEHYBRIDIS,_EnableHybridIS);
			xw.EndWrapper();
			
			// The reblast section's wrapper is named "Design".
			xw.WriteWrapper("Design"); //reblast
			xw.WriteValue("RedrillObSurfUpdate",_RedrillOnSurfaceUpdate);
			xw.EndWrapper();
	    }
	    #endregion
        
	    #region ICloneable Members
	    public object Clone()
	    {
	        // The new instance first reads preferences in its constructor; AssignData then
	        // overwrites those values with this object's values.
	        DesignData nd = new DesignData();
	        nd.AssignData(this,AssignDataType.Clone);
	        return nd;
	    }
	    #endregion

	    #region IUndoDataObject Members
		/// <summary>
		/// Returns null, so no child collection is reported to the undo manager.
		/// </summary>
		public IList Collection {get { return null; }}
	    /// <summary>
	    /// Copies every setting from another DesignData and throws ArgumentException for any other
	    /// type, including null. The fields are assigned directly, so the RedrillOnSurfaceUpdate
	    /// forcing does not affect the copied value.
	    /// </summary>
	    public void AssignData(object anObj,AssignDataType assignType)
	    {
	        if(!(anObj is DesignData))
	            throw new ArgumentException("DesignData.AssignData() argument is not a DesignData object");
	         DesignData ss = anObj as DesignData;
			_NewDeckTolerance = ss._NewDeckTolerance;
			_NewDeckWgtTolerance = ss._NewDeckWgtTolerance;
			_InholeWastePC = ss._InholeWastePC;
			_SurfaceWastePC = ss._SurfaceWastePC;
			_SurfaceTail = ss._SurfaceTail;
			_MaxPrimerOffset = ss._MaxPrimerOffset;
			// The two nested objects keep their own identity. The source's values are passed to
			// their AssignData together with assignType, rather than the references being copied
			// across.
			_LoadingRules.AssignData(ss._LoadingRules,assignType);
			_HoleDefaults.AssignData(ss._HoleDefaults,assignType);
			_UseBackfillTolerance = ss._UseBackfillTolerance;
			_LockDesign = ss._LockDesign;					
			_ReapplyRule = ss._ReapplyRule;
			_UsePillowDecks = ss._UsePillowDecks;
			_PackagedPrimers = ss._PackagedPrimers;
			_InclPrimerWeight = ss._InclPrimerWeight;
			_ItemCountRounding = ss._ItemCountRounding;
			
			_EBSInterDeckDelay = ss._EBSInterDeckDelay;
			_EBSIntraDeckDelay = ss._EBSIntraDeckDelay;
			_UseNomTimesOnly = ss._UseNomTimesOnly;
			_ShowFirstTimeOnly = ss._ShowFirstTimeOnly;
			_EnableHybridIS = ss._EnableHybridIS;
			_EBSUseOffsets = ss._EBSUseOffsets;
			_EBSDelayInc1 = ss._EBSDelayInc1;
			_EBSDelayInc2 = ss._EBSDelayInc2;
			_EBSDelayInc3 = ss._EBSDelayInc3;
			_EBSMaxFiringTime = ss._EBSMaxFiringTime;
			_NextHoleID = ss._NextHoleID;
			_EBSHoleSpacing = ss._EBSHoleSpacing;
			_EBSSpacingDelay = ss._EBSSpacingDelay;
			_EBSHoleBurden = ss._EBSHoleBurden;
			_EBSBurdenDelay = ss._EBSBurdenDelay;
			_EBSInterDeckMethod = ss._EBSInterDeckMethod;
			_EBSIntraDeckMethod = ss._EBSIntraDeckMethod;
			_EBSToolStartOffset = ss._EBSToolStartOffset;
			_EBSToolProgress = ss._EBSToolProgress;
			_EBSToolRelief = ss._EBSToolRelief;
			_EBSToolBurnRate = ss._EBSToolBurnRate;
			_EBSStrataTiming = ss._EBSStrataTiming;
			_EBSApplyIDsAndDelaysFromUploads = ss._EBSApplyIDsAndDelaysFromUploads;
			_RedrillOnSurfaceUpdate = ss._RedrillOnSurfaceUpdate;
			_SupportIkon2Dets = ss._SupportIkon2Dets;
			_SupportIkonReload = ss._SupportIkonReload;
			_MarkManualTimes = ss._MarkManualTimes;
			_AllowSubMSTiming = ss._AllowSubMSTiming;
			_LabelFromRight = ss._LabelFromRight;
			_LabelStep = ss._LabelStep;
			_EBSEnableAllCharges = ss._EBSEnableAllCharges;
            PrependRedrillID = ss.PrependRedrillID;
            _CalcTolerancesUsingAdjDesignLength = ss._CalcTolerancesUsingAdjDesignLength;
		}
	    /// <summary>
	    /// The undo hooks are empty, and UndoSize reports one unit for the object.
	    /// </summary>
	    public void Link() {}
	    public void Unlink() {}
	    public void MarkEdit() {}
	    public void Invalidate(UndoOperation.UndoOperationType utype) {}
	    public int UndoSize() { return 1; }
	    #endregion
	    
	    #region IModuleSettings Members
	    /// <summary>
	    /// Maps a page name to a new settings control and returns null for any other name. The name
	    /// must match one of the OPTION_PAGE_ constants exactly.
	    /// </summary>
	    public IModuleAppSettingsPage CreateSettingsPage(string name)
		{
			if(name == OPTION_PAGE_INIT)
				return new CommonDesign.Forms.ucInitiationPrefs();
			if(name == OPTION_PAGE_LOADING)
				return new CommonDesign.Forms.ucLoadingPrefs();
			if(name == OPTION_PAGE_HOLETYPES)
				return new CommonDesign.Forms.ucHoleTypesPrefs();
			if(name == OPTION_PAGE_HOLE_LOGGING)
				return new CommonDesign.Forms.ucHoleLoggingPrefs();
			if(name == OPTION_PAGE_HOLE_TOLERANCES)
				return new CommonDesign.Forms.ucTolerancePrefs();
			return null;
		}
		
		/// <summary>
		/// Lists four pages, each with this object as its data container. OPTION_PAGE_HOLE_LOGGING
		/// is not among them, although CreateSettingsPage can build that page by name.
		/// </summary>
		public ModuleAppSettingsItem[] GetSettingPageNames()
		{
			return new ModuleAppSettingsItem[] { 
				new ModuleAppSettingsItem() { PageName = OPTION_PAGE_INIT,DataContainer = this },
				new ModuleAppSettingsItem() { PageName = OPTION_PAGE_LOADING,DataContainer = this },
				new ModuleAppSettingsItem() { PageName = OPTION_PAGE_HOLETYPES,DataContainer = this },
				new ModuleAppSettingsItem() { PageName = OPTION_PAGE_HOLE_TOLERANCES,DataContainer = this },
			};
		}
		#endregion
	}
}
