/*
 * Holds one process-wide set of feature flags that the rest of the program reads through static
 * properties, each of which returns a field of the lazily created singleton. The flags come from
 * one of two sources, and the private SetFeatures chooses between them. When a feature string has
 * been supplied, it switches on a few flags by looking for substrings in that string. Otherwise
 * every flag is recomputed from the selected SPVariant. Initialize, the Variant setter and the
 * CosmosFeatures setter all store their input and then rerun SetFeatures, so a flag is only
 * correct after one of them has been called.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuateLio
{
    public class SPFeatures
    {
        /// <summary>
        /// Defaults to SPVariant.Shotplus (value 0) until Initialize or the Variant setter assigns
        /// it. The IsTunnels, IsUnderground and AppDisplayName results are derived from it on every
        /// read.
        /// </summary>
        private SPVariant _SPVariant;
        /// <summary>
        /// Decides which branch SetFeatures takes. When it is null, the variant drives every flag.
        /// When it is non-null, only the substring checks in SetFeatures run.
        /// </summary>
        private string _CosmosFeatures = null;

        /// <summary>
        /// Every flag keeps these initial values until SetFeatures runs. The feature-string branch
        /// assigns only a handful of them, so the rest keep either these defaults or whatever an
        /// earlier variant pass set.
        /// </summary>
        private bool _PyrotechnicsOnly = false;
        private bool _UseHorizons = false;
        private bool _UseDomains = false;
        private bool _UseMaterialType = false;
        private bool _UseHoleStates = false;
        private bool _VibrationModel = false;
        private bool _OnlineVibration = false;
        private bool _EditVibTemplates = false;
        private bool _Segregate = false;
        private bool _Viewer = false;
        private bool _AdvDrilling = false;
        private bool _AdvHoleLayout = false;
        private bool _AdvLoadingRules = false;
        private bool _ProjectCosts = false;
        private bool _UseBML = false;
        private bool _BlastSurvey = false;
        private bool _AdvBlastSurvey = false;
        private bool _ReportMgr = false;
        private bool _UseProtection = true;
        private bool _AllowTrial = false;
        private bool _UseResourceUpdate = true;
        private bool _DesignReports = false;
        private bool _StrataBlasting = false;
        private bool _LaserSurvey = false;
        private bool _UseMSW = false;
        private bool _UseMWD = false;
        private bool _Exceptions = false;
        private bool _Allow12Intercepts = false;
        private bool _Allow24Intercepts = false;
        private bool _AllowLoggerII = false;
        private bool _AllowWebGen100_SP5 = false;
        private bool _AllowWebGen200_SP5 = false;
        private bool _AllowWebGen100_SPU = false;
        private bool _AllowWebGen200_SPU = false;
        private bool _AllowWebGen100_SPT = false;
        private bool _AllowWebGen200_SPT = false;
        private bool _AllowMonteCarlo = false;
        private bool _AllowAvmOnline = false;
        private bool _UseBlastIQLicence = false;
        private bool _T2AdvancedDesign = false;

        /// <summary>
        /// The members fall into three families that the code tests by group. Shotplus and
        /// ShotplusI form the plain family, the T members are the tunnel family used by IsTunnels,
        /// and the UG members are the underground family used by IsUnderground. Each family has
        /// Prem and Pro tiers.
        /// </summary>
        public enum SPVariant
        {
            Shotplus = 0,
            ShotplusI,
            ShotplusPrem,
            ShotplusPro,
            ShotplusT,
            ShotplusTPrem,
            ShotplusTPro,
            ShotplusUG,
            ShotplusUGPrem,
            ShotplusUGPro
        }

        /// <summary>
        /// The static constructor runs on first access to Nested, so the single SPFeatures instance
        /// is created lazily by the runtime's type initialisation, at most once.
        /// </summary>
        private class Nested
        {
            internal static readonly SPFeatures SPFeatures;
            static Nested()
            {
                SPFeatures = new SPFeatures();
					}
        }

        public static SPFeatures Instance
        {
            get
            {
                return Nested.SPFeatures;
            }
        }

        private SPFeatures()
        {
        }

        /// <summary>
        /// Passes false to SetFeatures so that the supplied licence flag survives even when
        /// cosmosFeatures is null and the variant branch runs. For example, Initialize(ShotplusPro,
        /// null, true) leaves UseBlastIQLicence true.
        /// </summary>
        public static void Initialize(SPVariant variant, string cosmosFeatures, bool useBlastIQLicence)
        {
            Instance._SPVariant = variant;
            Instance._CosmosFeatures = cosmosFeatures;
            Instance._UseBlastIQLicence = useBlastIQLicence;

            Instance.SetFeatures(false);
        }

        /// <summary>
        /// Keeps the current variant and feature string and only replaces the licence flag, then
        /// recomputes the flags without clearing that licence flag.
        /// </summary>
        public static void Initialize(bool useBlastIQLicence)
        {
            Instance._UseBlastIQLicence = useBlastIQLicence;

            Instance.SetFeatures(false);
        }

        /// <summary>
        /// Reached through the Variant setter. It uses the default override of true, so with no
        /// feature string set, changing the variant also clears _UseBlastIQLicence.
        /// </summary>
        private static void SetVariant(SPVariant variant)
        {
            Instance._SPVariant = variant;

            Instance.SetFeatures();
        }

        /// <summary>
        /// Can only switch these two flags on. Once either is true, passing false leaves it true.
        /// For example, SetFeatures(true, false) followed by SetFeatures(false, false) still leaves
        /// Allow12Intercepts true.
        /// </summary>
        public static void SetFeatures(bool allow12Intercepts, bool strataBlasting)
        {
            if (!Instance._Allow12Intercepts)
            { Instance._Allow12Intercepts = allow12Intercepts; }

            if (!Instance._StrataBlasting)
            { Instance._StrataBlasting = strataBlasting; }
        }

        /// <summary>
        /// The parameter matters only in the variant branch, where true forces _UseBlastIQLicence
        /// to false. In the feature-string branch the parameter is ignored and flags are only ever
        /// raised, never lowered.
        /// </summary>
        private void SetFeatures(bool overrideUseBlastiqLicence = true)
        {
            // use cosmos over SP5/6 variants
            if (_CosmosFeatures != null)
            {
                // set only if false (do not overwrite a true)
                if (!_Allow24Intercepts)
                { _Allow24Intercepts = _CosmosFeatures.Contains("SP6XI24") || _CosmosFeatures.Contains("SP6ORI") || _CosmosFeatures.Contains("SP6ORIA"); }

                // The test is a plain substring match with no splitting into tokens, so separators
                // don't matter. A string containing "SP6ORI" turns on both the 12- and
                // 24-intercept flags, while "SP6XI24" alone turns on only the 24-intercept flag.
                if (!_Allow12Intercepts)
                { _Allow12Intercepts = _CosmosFeatures.Contains("SP6XI12") || _CosmosFeatures.Contains("SP6ORI") || _CosmosFeatures.Contains("SP6ORIA"); }

                if (!_StrataBlasting)
                { _StrataBlasting = _CosmosFeatures.Contains("SP6XSTIM"); }

                // _PyrotechnicsOnly is assigned only in the variant branch. If an earlier pass
                // with variant Shotplus set it, the web generator flags are never raised from the
                // feature string.
                if (!_PyrotechnicsOnly)
                {
                    if (!_AllowWebGen100_SPT)
                    { _AllowWebGen100_SPT = _CosmosFeatures.Contains("SPTEXWEB"); }

                    if (!_AllowWebGen200_SPT)
                    { _AllowWebGen200_SPT = _CosmosFeatures.Contains("SPTXWEB2"); }

                    if (!_AllowWebGen100_SPU)
                    { _AllowWebGen100_SPU = _CosmosFeatures.Contains("SPUEXWEB"); }

                    if (!_AllowWebGen200_SPU)
                    { _AllowWebGen200_SPU = _CosmosFeatures.Contains("SPUXWEB2"); }
                }

                if (!_AllowMonteCarlo)
                { _AllowMonteCarlo = _CosmosFeatures.Contains("SP6XMC"); }

                if (!_AllowAvmOnline)
                { _AllowAvmOnline = _CosmosFeatures.Contains("SP6XAVM"); }
            }
            // otherwise set from the variant
            else
            {
                // Unlike the feature-string branch, this branch overwrites every flag it names, so
                // moving to a lower variant also turns features off. For example, ShotplusPro
                // enables horizons, 12 intercepts, strata blasting and MSW, while ShotplusT leaves
                // them all false.
                _PyrotechnicsOnly = (_SPVariant == SPVariant.Shotplus);
                _UseHorizons = (_SPVariant == SPVariant.ShotplusPrem || _SPVariant == SPVariant.ShotplusPro);
                // These flags are copies of _UseHorizons, so they are true only for ShotplusPrem
                // and ShotplusPro.
                _UseDomains = _UseHorizons;
                _UseMaterialType = _UseHorizons;
                _UseHoleStates = _UseHorizons;
                _VibrationModel = _UseHorizons || _SPVariant == SPVariant.ShotplusUGPrem || _SPVariant == SPVariant.ShotplusUGPro;
                // Has the widest reach. ShotplusI gets online vibration even though it gets no
                // vibration model, because _VibrationModel does not include ShotplusI.
                _OnlineVibration = _UseHorizons || _SPVariant == SPVariant.ShotplusI || _SPVariant == SPVariant.ShotplusUGPrem || _SPVariant == SPVariant.ShotplusUGPro;
                _EditVibTemplates = (_SPVariant == SPVariant.ShotplusPro);
                _Segregate = _UseHorizons;
                _Viewer = false;
                _AdvDrilling = _UseHorizons;
                _AdvHoleLayout = _UseHorizons;
                _AdvLoadingRules = _UseHorizons;
                _ProjectCosts = _UseHorizons || _SPVariant == SPVariant.ShotplusUGPrem || _SPVariant == SPVariant.ShotplusUGPro;
                _UseBML = _UseHorizons;
                // Reassigned here without the only-if-false guard, so a true value raised earlier
                // by the public SetFeatures is lost whenever the variant changes to anything but
                // ShotplusPro.
                _Allow12Intercepts = _SPVariant == SPVariant.ShotplusPro;
                _BlastSurvey = _UseHorizons;
                _AdvBlastSurvey = _UseHorizons;
                // Uses the same five variants as _DesignReports further down: the Prem and Pro
                // tiers of the plain and UG families, plus ShotplusTPro only.
                _ReportMgr = (_SPVariant == SPVariant.ShotplusPrem || _SPVariant == SPVariant.ShotplusPro || _SPVariant == SPVariant.ShotplusTPro || _SPVariant == SPVariant.ShotplusUGPrem || _SPVariant == SPVariant.ShotplusUGPro);
                _UseProtection = true;
                _AllowTrial = (_SPVariant == SPVariant.Shotplus || _SPVariant == SPVariant.ShotplusI);
                _UseResourceUpdate = true;
                _StrataBlasting = (_SPVariant == SPVariant.ShotplusPro);
                _LaserSurvey = (_SPVariant == SPVariant.ShotplusPrem || _SPVariant == SPVariant.ShotplusPro);
                _DesignReports = (_SPVariant == SPVariant.ShotplusPrem || _SPVariant == SPVariant.ShotplusPro || _SPVariant == SPVariant.ShotplusTPro || _SPVariant == SPVariant.ShotplusUGPrem || _SPVariant == SPVariant.ShotplusUGPro);
                _UseMSW = (_SPVariant == SPVariant.ShotplusPro || _SPVariant == SPVariant.ShotplusTPro);
                _UseMWD = (_SPVariant == SPVariant.ShotplusPro || _SPVariant == SPVariant.ShotplusPrem);
                _Exceptions = (_SPVariant == SPVariant.ShotplusPrem || _SPVariant == SPVariant.ShotplusPro || _SPVariant == SPVariant.ShotplusTPro);
                _T2AdvancedDesign = (_SPVariant == SPVariant.ShotplusTPrem || _SPVariant == SPVariant.ShotplusTPro);
                _AllowLoggerII = true;

                // don't use blastIQ with OLD cosmos version. so, override blastIQ feature if Shotplus license info is used.
                if (overrideUseBlastiqLicence)
                { _UseBlastIQLicence = false; }
            }
        }

        /// <summary>
        /// Maps the current variant to its user-facing title. Shotplus and ShotplusI share one
        /// title. The default case returns the Premier title for any value outside the enum.
        /// </summary>
        private string GetDisplayName()
        {
            string retVal;

				switch (Variant)
				{
					case SPVariant.Shotplus:
					case SPVariant.ShotplusI:
						retVal = "SHOTPlus™";
						break;
					case SPVariant.ShotplusPrem:
						retVal = "SHOTPlus™ Premier";
						break;
					case SPVariant.ShotplusPro:
						retVal = "SHOTPlus™ Professional";
						break;
					case SPVariant.ShotplusT:
						retVal = "SHOTPlus™ T Standard";
						break;
					case SPVariant.ShotplusTPrem:
						retVal = "SHOTPlus™ T Premier";
						break;
					case SPVariant.ShotplusTPro:
						retVal = "SHOTPlus™ T Professional";
						break;
					case SPVariant.ShotplusUG:
						retVal = "SHOTPlus™ UG";
						break;
					case SPVariant.ShotplusUGPrem:
						retVal = "SHOTPlus™ UG Premier";
						break;
					case SPVariant.ShotplusUGPro:
						retVal = "SHOTPlus™ UG Professional";
						break;
					default:
						retVal = "SHOTPlus™ Premier";
						break;
				}

				return retVal;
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

        public static bool OnlineVibration
        {
            get { return Instance._OnlineVibration; }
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

        /// <summary>
        /// Setting the value recomputes the flags immediately through SetVariant. With no feature
        /// string set, this resets every variant-driven flag.
        /// </summary>
        public static SPVariant Variant
        {
            get { return Instance._SPVariant; }
            set { SetVariant(value); }
        }

        public static string AppDisplayName
        {
            get { return Instance.GetDisplayName(); }
        }

        /// <summary>
        /// Picks the flag that matches the product family. For example, variant ShotplusUGPro
        /// returns _AllowWebGen100_SPU, a T variant returns the SPT flag, and every other variant
        /// returns the SP5 flag.
        /// </summary>
        public static bool AllowWebGen100
        {
            get
            {
                if (IsUnderground)
                    return Instance._AllowWebGen100_SPU;
                else if (IsTunnels)
                    return Instance._AllowWebGen100_SPT;
                else
                    return Instance._AllowWebGen100_SP5;
            }
        }

        public static bool AllowWebGen200
        {
            get
            {
                if (IsUnderground)
                    return Instance._AllowWebGen200_SPU;
                else if (IsTunnels)
                    return Instance._AllowWebGen200_SPT;
                else
                    return Instance._AllowWebGen200_SP5;
            }
        }

        /// <summary>
        /// Computed from the variant on each read rather than stored, so it never goes stale when
        /// the variant changes.
        /// </summary>
        public static bool IsTunnels
        {
            get { return (Instance._SPVariant == SPVariant.ShotplusT || Instance._SPVariant == SPVariant.ShotplusTPrem || Instance._SPVariant == SPVariant.ShotplusTPro); }
        }

        public static bool T2AdvancedDesign
        {
            get { return (Instance._T2AdvancedDesign); }
        }

        public static bool IsUnderground
        {
            get { return (Instance._SPVariant == SPVariant.ShotplusUG || Instance._SPVariant == SPVariant.ShotplusUGPrem || Instance._SPVariant == SPVariant.ShotplusUGPro); }
        }

        public static bool UseBlastIQLicence
        {
            get { return Instance._UseBlastIQLicence; }
        }
        /// <summary>
        /// Setting the string reruns SetFeatures with the override on. Setting it back to null
        /// switches to the variant branch and so clears the licence flag, whereas a non-null value
        /// only adds flags.
        /// </summary>
        public static string CosmosFeatures {
            get {
                return Instance._CosmosFeatures;
            } set {
                Instance._CosmosFeatures = value;
                Instance.SetFeatures();
            }
        }

        /// <summary>
        /// Returns a new dictionary on each call, so callers may modify it freely. The keys are
        /// lower-case identifiers and the values are their display labels.
        /// </summary>
        public static System.Collections.Generic.Dictionary<string, string> GetAaronToDanLookup()
        {
            var lookup = new System.Collections.Generic.Dictionary<string, string>();
            lookup.Add("24_intercepts", "24 Intercepts");
            lookup.Add("12_intercepts", "12 Intercepts");
            lookup.Add("strata_timing", "Strata Timing");
            lookup.Add("webgen_100", "WebGen™ 100");
            lookup.Add("webgen_200", "WebGen™ 200");
            lookup.Add("vibration", "Local Vibration");
            lookup.Add("avm", "AVM™");

            return lookup;
        }
    }
}
