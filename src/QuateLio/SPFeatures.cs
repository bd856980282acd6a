/*
 * Holds the application's licensed feature switches in one process-wide object and works them out
 * from a product variant plus a string of licence feature codes. Initialize, the Variant setter
 * and the CosmosFeatures setter each store their input and then rerun the private SetFeatures.
 * SetFeatures recomputes the flags from the variant, then turns on extra flags whose code appears
 * in the feature string. The static properties only read the results. UserProfile is a similar
 * shared object that hands name and email storage to UserProfileData, which reads and writes them
 * as user preferences.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace QuateLio
{
    public partial class SPFeatures
    {
		/// <summary>
		/// In SetFeatures, only ShotplusPrem and ShotplusGalmevo turn on the premium flags, and
		/// only Shotplus allows trials. Only these three members have a product ID; GetProductID
		/// throws for every other member, and GetDisplayName gives them the default name.
		/// </summary>
		public enum SPVariant
		{
			Shotplus,
			ShotplusPrem, // SP5 equiv
			ShotplusGalmevo,
			Professional,
			TPremier,
			TProfessional,
			T,
			SP6BO,
			SP6BD,
			Relief
		}

        private SPFeatures()
        {
        }

        /// <summary>
        /// Returns the one shared object. Its field lives in Nested, so it is created the first
        /// time Nested is touched.
        /// </summary>
        public static SPFeatures Instance
        {
            get { return Nested.SPFeatures; }
        }
        private class Nested
        {
            /// <summary>
            /// An explicit static constructor, even an empty one, stops the runtime from running
            /// the field initializer before Nested is first used.
            /// </summary>
            static Nested()
            {
            }

            internal static readonly SPFeatures SPFeatures = new SPFeatures();
        }

		/// <summary>
		/// Defaults to Shotplus, the enum's zero member, until Initialize or the Variant setter
		/// runs. Before that, every flag is false except the two initialized to true below.
		/// </summary>
		SPVariant _SPVariant;
		/// <summary>
		/// While this is null, SetFeatures skips the licence-code step entirely.
		/// </summary>
		string _CosmosFeatures;

		/// <summary>
		/// When true, SetFeatures ignores the web generator codes in the feature string.
		/// SetFeatures itself does not assign this field.
		/// </summary>
		bool _PyrotechnicsOnly;


		// BASE: The following is active for everyone for Shotplus and Shotplus Premium.
		bool _UseProtection = true;         // Every client wants to keep their licence up to date :-)
		bool _UseResourceUpdate = true;
		//

		// LEVEL 1: What is -EXTRA- in Shotplus Premium.
		bool _UseHorizons;
		bool _UseDomains; // or geological strata as they're known commonly.
		bool _UseMaterialType;
		bool _UseHoleStates;
		bool _VibrationModel;
		bool _EditVibTemplates;
		bool _Segregate;
		bool _Viewer;
		bool _AdvDrilling;
		bool _AdvHoleLayout;
		bool _AdvLoadingRules;
		bool _ProjectCosts;
		bool _UseBML;

		bool _BlastSurvey;
		bool _AdvBlastSurvey;
		bool _ReportMgr;
		//

		// LEVEL 2: What is -EXTRA- in Shotplus Galmevo
		//   NOTE: this level has to include
		//       all the features from LEVEL 1 (Premium).
		bool _UseBlastIQLicence;
		bool _AllowTrial;
		bool _DesignReports;
		bool _StrataBlasting;
		bool _LaserSurvey;
		bool _UseMSW;
		bool _UseMWD;
		bool _Exceptions;
		//

		// LICENCE_BOOLS: Additional features on licence
		bool _Allow12Intercepts;
		bool _Allow24Intercepts;
		bool _AllowLoggerII;
		bool _AllowWebGen100;
		bool _AllowWebGen200;
		bool _AllowGalmevoInternal;
		bool _AllowMonteCarlo;
		bool _AllowAvmOnline;
		bool _AllowDragonDet;
		bool _IsBetaUser;


		/// <summary>
		/// Provide a variant for locked/known features of the SHOTPlus 6
		/// together with the cosmos feature codes, and set the features from them.
		/// </summary>
		/// <param name="variant"></param>
		/// <param name="cosmosFeatures"></param>
		public static void Initialize( SPVariant variant, string cosmosFeatures )
        {
			// Both fields are stored before the recompute because SetFeatures reads both. A repeat
			// call replaces earlier results, including flags turned on through the three-argument
			// SetFeatures.
			Instance._SPVariant = variant;
			Instance._CosmosFeatures = cosmosFeatures;
            Instance.SetFeatures();
        }
        /// <summary>
        /// For the purposes of locking features per-variant.
        /// </summary>
        /// <param name="variant"></param>
		private static void SetVariant( SPVariant variant)
        {
            // Keeps the current feature string, so the licence codes are applied again on top of
            // the new variant's flags.
            Instance._SPVariant = variant;
            Instance.SetFeatures();
        }

		/// <summary>
		/// Each flag can only be switched on here, never off. For example, under ShotplusGalmevo
		/// _StrataBlasting is already true, so passing false leaves it true. A later recompute
		/// through Initialize, Variant or CosmosFeatures overwrites these values again.
		/// </summary>
		public static void SetFeatures( bool allow12Intercepts, bool strataBlasting, bool allow24Intercepts )
		{
			// We need the "or" option or "&&" because galmevo is hardcoded.
			if(!Instance._Allow12Intercepts)
			{
				Instance._Allow12Intercepts = allow12Intercepts;
			}
			if(!Instance._Allow24Intercepts)
			{
				Instance._Allow24Intercepts = allow24Intercepts;
			}
			if(!Instance._StrataBlasting)
			{
				Instance._StrataBlasting = strataBlasting;
			}
		}

		private void SetFeatures()
		{
			_UseBlastIQLicence = true;
			_AllowGalmevoInternal = (_SPVariant == SPVariant.ShotplusGalmevo);

			// The process name is checked further down so that licence codes are not applied when
			// running under a test host.
			string processName = Process.GetCurrentProcess().ProcessName;

			// Each premium flag in this block is true for ShotplusPrem and ShotplusGalmevo and
			// false for every other variant, such as T or Relief.
			_UseHorizons = (_SPVariant == SPVariant.ShotplusPrem || _SPVariant == SPVariant.ShotplusGalmevo);
			_UseDomains = (_SPVariant == SPVariant.ShotplusPrem || _SPVariant == SPVariant.ShotplusGalmevo);
			_UseMaterialType = (_SPVariant == SPVariant.ShotplusPrem || _SPVariant == SPVariant.ShotplusGalmevo);
			_UseHoleStates = (_SPVariant == SPVariant.ShotplusPrem || _SPVariant == SPVariant.ShotplusGalmevo);
			_VibrationModel = (_SPVariant == SPVariant.ShotplusPrem || _SPVariant == SPVariant.ShotplusGalmevo);
			_EditVibTemplates = (_SPVariant == SPVariant.ShotplusPrem || _SPVariant == SPVariant.ShotplusGalmevo);
			_Segregate = (_SPVariant == SPVariant.ShotplusPrem || _SPVariant == SPVariant.ShotplusGalmevo);
			_Viewer = false;
			_AdvDrilling = (_SPVariant == SPVariant.ShotplusPrem || _SPVariant == SPVariant.ShotplusGalmevo);
			_AdvHoleLayout = (_SPVariant == SPVariant.ShotplusPrem || _SPVariant == SPVariant.ShotplusGalmevo);
			_AdvLoadingRules = (_SPVariant == SPVariant.ShotplusPrem || _SPVariant == SPVariant.ShotplusGalmevo);
			_ProjectCosts = (_SPVariant == SPVariant.ShotplusPrem || _SPVariant == SPVariant.ShotplusGalmevo);
			_UseBML = (_SPVariant == SPVariant.ShotplusPrem || _SPVariant == SPVariant.ShotplusGalmevo);
			// The intercept flags start from the variant, but _Allow12Intercepts is forced to true
			// at the end of this method.
			_Allow12Intercepts = (_SPVariant == SPVariant.ShotplusPrem || _SPVariant == SPVariant.ShotplusGalmevo);
			_Allow24Intercepts = (_SPVariant == SPVariant.ShotplusPrem || _SPVariant == SPVariant.ShotplusGalmevo);

			_BlastSurvey = (_SPVariant == SPVariant.ShotplusPrem || _SPVariant == SPVariant.ShotplusGalmevo);
			_AdvBlastSurvey = (_SPVariant == SPVariant.ShotplusPrem || _SPVariant == SPVariant.ShotplusGalmevo);
			_ReportMgr = (_SPVariant == SPVariant.ShotplusPrem || _SPVariant == SPVariant.ShotplusGalmevo);

			// These two are reset to true on every recompute, whatever the variant.
			_UseProtection = true;
            _UseResourceUpdate = true;
			// Trials are allowed only for the plain Shotplus variant.
			_AllowTrial = (_SPVariant == SPVariant.Shotplus);
			// Strata blasting defaults on only for Galmevo; the other variants can gain it from
			// the SP6XSTIM licence code below.
			_StrataBlasting = _AllowGalmevoInternal;

			_LaserSurvey = (_SPVariant == SPVariant.ShotplusPrem || _SPVariant == SPVariant.ShotplusGalmevo);
			_DesignReports = (_SPVariant == SPVariant.ShotplusPrem || _SPVariant == SPVariant.ShotplusGalmevo);
			_UseMSW = (_SPVariant == SPVariant.ShotplusPrem || _SPVariant == SPVariant.ShotplusGalmevo);
			_UseMWD = (_SPVariant == SPVariant.ShotplusPrem || _SPVariant == SPVariant.ShotplusGalmevo);
			_Exceptions = (_SPVariant == SPVariant.ShotplusPrem || _SPVariant == SPVariant.ShotplusGalmevo);

			// These four start on only for Galmevo. Other variants can gain each of them from its
			// licence code below.
			_AllowMonteCarlo = (_AllowGalmevoInternal);
			_AllowAvmOnline = (_AllowGalmevoInternal);
			_AllowWebGen100 = (_AllowGalmevoInternal);
			_AllowWebGen200 = (_AllowGalmevoInternal);
			// Without an attached debugger, this field is not reset here and keeps its previous
			// value. Once a licence code has set it, it therefore stays true across later
			// recomputes.
			if( Debugger.IsAttached )
            {
				_AllowDragonDet = _AllowGalmevoInternal;
			}
			// Reset to false on every recompute; after this, only the SP6BETA code can set it.
			_IsBetaUser = (false);

            // Each code is matched by ordinal, case-sensitive substring search, and only while its
            // flag is still false, so codes can add features but never remove them. For example,
            // with variant Shotplus and the string "SP6XSTIM;SP6XMC", strata blasting and Monte
            // Carlo become true. The lowercase "sp6xmc" would match nothing.
            if (!processName.StartsWith("testhost") && _CosmosFeatures != null)
            {
                if (!_StrataBlasting)
                {
                    _StrataBlasting = _CosmosFeatures.Contains("SP6XSTIM");
                }
                // Under Galmevo both web generator flags are already true, so the codes only
                // matter for the other variants.
                if (!_PyrotechnicsOnly)
                {
                    if (!_AllowWebGen100)
                    {
                        _AllowWebGen100 = _CosmosFeatures.Contains("SP6EXWEB");
                    }
                    if (!_AllowWebGen200)
                    {
                        _AllowWebGen200 = _CosmosFeatures.Contains("SP6XWEB2");
                    }
                }
                if (!_AllowMonteCarlo)
                {
                    _AllowMonteCarlo = _CosmosFeatures.Contains("SP6XMC");
                }
                if (!_AllowAvmOnline)
                {
                    _AllowAvmOnline = _CosmosFeatures.Contains("SP6XAVM");
                }
                if (!_AllowDragonDet)
                {
                    _AllowDragonDet = _CosmosFeatures.Contains("SP6DRAGN");
                }
                if (!_IsBetaUser)
                {
                    _IsBetaUser = _CosmosFeatures.Contains("SP6BETA");
                }
			}
			// These run after everything else, so 12 intercepts and LoggerII end up true for every
			// variant and feature string.
			_Allow12Intercepts = true;
			_AllowLoggerII = true;
		}

		string GetDisplayName()
		{
			// ShotplusPrem and every variant other than Galmevo and Shotplus fall through to the
			// default name. With no initialization the variant is Shotplus, so the Standard name
			// is returned.
			switch( Variant)
            {
				case SPVariant.ShotplusGalmevo:
					return "SHOTPlus™ 6 Galmevo";
				case SPVariant.Shotplus:
					return "SHOTPlus™ 6 Standard";
				case SPVariant.ShotplusPrem:
				default:
					return "SHOTPlus™ 6";
			}
		}

        /// <summary>
        /// NOTE: The following string cannot be changed for each variant.
        /// If it is changed, the installed product on the target machine
        /// will be overwritten instead of a new instance being created.
        /// 
        /// This is used to set the app ID.
        /// </summary>
        string GetProductID()
		{
			// In both configurations only the three Shotplus variants map to an ID. Any other
			// variant, such as Professional, throws.
			if( Calnoza.WinForms.AppUtils.AppTestConfiguration != Calnoza.WinForms.AppUtils.TestConfiguration.Production)
			{
				switch(Variant)
				{
					case SPVariant.ShotplusGalmevo:
						return "SP6ORI";
					case SPVariant.Shotplus:
						return "SP6STD";
					case SPVariant.ShotplusPrem:
						return "SP6PRM";
					default:
						throw new System.Exception( "SPFeatures.ProductID: Do not use this call again. " + Variant.ToString());
				}
			}
			switch( Variant)
			{
				case SPVariant.ShotplusGalmevo:
					return "SP6ORI";
				case SPVariant.Shotplus:
					return "SP6STD";
				case SPVariant.ShotplusPrem:
					return "SP6PRM";
				default:
					throw new System.Exception( "SPFeatures.ProductID: Do not use this call again. " + Variant.ToString());
			}
        }

		public static bool PyrotechnicsOnly
        {
			get { return Instance._PyrotechnicsOnly; }
        }

        public static bool LaserSurvey
		{
			get { return Instance._LaserSurvey; }
		}

		public static bool UseHorizons
		{
			get { return Instance._UseHorizons; }	
		}

		public static bool UseDomains
		{
			get { return Instance._UseDomains; }
		}

		public static bool UseMaterialType
		{
			get { return Instance._UseMaterialType; }
		}

		public static bool UseHoleStates
		{
			get { return Instance._UseHoleStates; }
		}

		public static bool VibrationModel
		{
			get { return Instance._VibrationModel; }
		}

		public static bool EditVibTemplates
		{
			get { return Instance._EditVibTemplates; }
		}

		public static bool Segregate
		{
			get { return Instance._Segregate; }
		}

		public static bool Viewer 
		{
			get { return Instance._Viewer; }
		}

		public static bool AdvDrilling
		{
			get { return Instance._AdvDrilling; }
		}

		public static bool AdvHoleLayout
		{
			get { return Instance._AdvHoleLayout; }
		}

		public static bool AdvLoadingRules
		{
			get { return Instance._AdvLoadingRules; }
		}

		public static bool ProjectCosts
		{
			get { return Instance._ProjectCosts; }
		}

		public static bool UseBML
		{
			get { return Instance._UseBML; }
		}

		public static bool Allow12Intercepts
		{
			get { return Instance._Allow12Intercepts; }
		}

		public static bool Allow24Intercepts
		{
			get { return Instance._Allow24Intercepts; }
		}

		public static bool BlastSurvey
		{
			get { return Instance._BlastSurvey; }
		}

		public static bool AdvBlastSurvey
		{
			get { return Instance._AdvBlastSurvey; }
		}

		public static bool StrataBlasting
		{
			get { return Instance._StrataBlasting; }
		}

		public static bool ReportMgr
		{
			get { return Instance._ReportMgr; }
		}

		public static bool UseProtection
		{
			get { return Instance._UseProtection; }
		}

		public static bool ResourceUpdate
		{
            get { return Instance._UseResourceUpdate; }
		}

		public static bool UseMSW
		{
			get { return Instance._UseMSW; }
		}

		public static bool UseMWD
		{
			get { return Instance._UseMWD; }
		}

		public static bool Exceptions
		{
			get { return Instance._Exceptions; }
		}

		public static bool AllowTrials
		{
			get { return Instance._AllowTrial; }
		}

		public static bool DesignReports
		{
			get { return Instance._DesignReports; }
		}

		public static bool AllowLoggerII
		{
			get { return Instance._AllowLoggerII; }
		}

		public static bool AllowWebGen100
		{
			get { return Instance._AllowWebGen100; }
		}

		public static bool AllowWebGen200
		{
			get { return Instance._AllowWebGen200; }
		}

        public static bool AllowGalmevoInternal
		{
			get { return Instance._AllowGalmevoInternal; }
        }

        public static bool AllowMonteCarlo
		{
			get { return Instance._AllowMonteCarlo; }
        }

        public static bool AllowAvmOnline
		{
			get { return Instance._AllowAvmOnline; }
        }

        public static bool AllowDragonDet
		{
			get { return Instance._AllowDragonDet; }
        }

		/// <summary>
		/// Access the current variant.
		/// </summary>
		public static SPVariant Variant
        {
			get { return Instance._SPVariant; }
			// Assigning a variant also recomputes every flag that SetFeatures resets.
			set { SetVariant(value); }
        }

		/// <summary>
		/// Access the display name for the current variant.
		/// Does not need to be initialized first and does not set anything, useful for accessing from everywhere.
		/// </summary>
		public static string AppDisplayName
        {
			get { return Instance.GetDisplayName(); }
        }

		/// <summary>
		/// Access the app ID.
		/// </summary>
		public static string ProductID
        {
			get { return Instance.GetProductID(); }
        }

		/// <summary>
		/// Check BlastIQ licence on load?
		/// </summary>
		public static bool UseBlastIQLicence
        {
			get { return Instance._UseBlastIQLicence; }
		}

		/// <summary>
		/// Access or set the cosmos features codes.
		/// If these are set, it will call the features up again to re-set.
		/// </summary>
		public static string CosmosFeatures
        {
			get { return Instance._CosmosFeatures; }
			set 
			{ 
				Instance._CosmosFeatures = value;
				// Setting reruns SetFeatures, so the flags that it resets are recomputed against
				// the new string. Assigning null skips the licence-code step.
				Instance.SetFeatures();
			}
        }

		/// <summary>
		/// Read a persistent bool for whether the user is marked as a beta user.
		/// </summary>
		public static bool IsBetaUser
        {
			get { return Instance._IsBetaUser; }
        }

		/// <summary>
		/// Builds a new dictionary on each call. Add throws on a repeated key, so the keys must
		/// stay distinct. Seven of the codes are the ones SetFeatures searches for; the two
		/// intercept codes are not searched there.
		/// </summary>
		public static Dictionary<string, string> GetCosmosExtensionLookup()
        {
			Dictionary<string, string> theLookup = new Dictionary<string, string>();

			theLookup.Add("24_intercepts", "SP6XI24");
            theLookup.Add("12_intercepts", "SP6XI12");
            theLookup.Add("strata_timing", "SP6XSTIM");
            theLookup.Add("webgen_100", "SP6EXWEB");
            theLookup.Add("webgen_200", "SP6XWEB2");
            theLookup.Add("vibration", "SP6XMC");
            theLookup.Add("avm", "SP6XAVM");
            theLookup.Add("dragon_det", "SP6DRAGN");
			theLookup.Add("sp_beta", "SP6BETA");

			return theLookup;
        }

		/// <summary>
		/// Uses the same keys as the extension lookup but maps them to display labels. It has eight
		/// entries and no sp_beta key, which the extension lookup has.
		/// </summary>
		public static Dictionary<string, string> GetAaronToDanLookup()
        {
            Dictionary<string, string> theLookup = new Dictionary<string, string>();

			theLookup.Add("24_intercepts", "24 Intercepts");
			theLookup.Add("12_intercepts", "12 Intercepts");
			theLookup.Add("strata_timing", "Strata Timing");
			theLookup.Add("webgen_100", "WebGen™ 100");
			theLookup.Add("webgen_200", "WebGen™ 200");
			theLookup.Add("vibration", "Local Vibration");
			theLookup.Add("avm", "AVM™");
			theLookup.Add("dragon_det", "Dragon Det™");

            return theLookup;
		}
	}

    /// <summary>
    /// A static front over one UserProfileData for the whole process. Nothing loads automatically,
    /// so FullName and Email are empty strings until Load is called.
    /// </summary>
    public class UserProfile
    {
#region Properties
        public static string FullName
        {
            get { return Instance._Data.FullName;}
            set { Instance._Data.FullName = value;}
        }

        public static string Email
        {
            get { return Instance._Data.Email;}
            set { Instance._Data.Email = value;}
        }
#endregion

#region Methods
		public static void Save()
		{
			Instance._Data.Save();
		}

		public static void Load()
		{
			Instance._Data.Load();
		}

		public static bool IsEmpty()
		{
			return Instance._Data.IsEmpty();
		}

        /// <summary>
        /// The same lazy single-instance pattern as SPFeatures: the instance is created on first
        /// access through Nested.
        /// </summary>
        public static UserProfile Instance
        {
            get { return Nested.UserProfile; }
        }
        private class Nested
        {
            static Nested()
            {
            }

            internal static readonly UserProfile UserProfile = new UserProfile();
        }
        #endregion

        #region Private
        private UserProfile()
        {
        }

        /// <summary>
        /// Never replaced; Load and Save read and change this one object.
        /// </summary>
        private readonly UserProfileData _Data = new UserProfileData();

        #endregion
    }

    public class UserProfileData
    {
        /// <summary>
        /// Each preference key joins the node and the name with "/", for example
        /// "Protection/UserFullName".
        /// </summary>
        public const string PREF_NODENAME = "Protection";
        public const string PREF_FULLNAME = "UserFullName";
        public const string PREF_EMAIL = "UserEmail";

        public string FullName
        {
            get { return _FullName;}
            set { _FullName = value;}
        }

        public string Email
        {
            get { return _Email;}
            set { _Email = value;}
        }

        /// <summary>
        /// Starting as empty strings makes IsEmpty true before any Load or assignment.
        /// </summary>
        private string _FullName = "";
        private string _Email = "";

        public void Load()
        {
            // A missing preference comes back as an empty string, so loading without saved data
            // keeps IsEmpty true.
            _FullName = Calnoza.WinForms.AppUtils.UserData.asString(PREF_NODENAME + "/" + PREF_FULLNAME, "");
            _Email = Calnoza.WinForms.AppUtils.UserData.asString(PREF_NODENAME + "/" + PREF_EMAIL, "");
        }

        public void Save()
        {
            // Both values are written before SavePreferences, so a single persist call covers
            // them.
            Calnoza.WinForms.AppUtils.UserData.SetValue(PREF_NODENAME + "/" + PREF_FULLNAME, _FullName);
            Calnoza.WinForms.AppUtils.UserData.SetValue(PREF_NODENAME + "/" + PREF_EMAIL, _Email);
            Calnoza.WinForms.AppUtils.SavePreferences();
        }

        public bool IsEmpty()
        {
            // Compares against string.Empty, so null does not count as empty. For example,
            // FullName "" with Email null returns false.
            return ( _FullName == string.Empty && _Email == string.Empty );
        }
    }
}
