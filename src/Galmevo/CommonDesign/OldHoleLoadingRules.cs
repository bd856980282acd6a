/*
 * Holds a set of hole loading rules and applies them to one hole's loading at a time, using either
 * an ordered list of condition-tested template rules or a separate GUI rule set, and then, if
 * asked, initiation rules. For a hole, ApplyRules takes the first rule whose conditions all pass
 * against the hole data and stamps its template onto the loading. It may then merge in a dry
 * loading above the wet sides, and it finishes with profile, scaled-depth and deck clean-up steps.
 * Initiation points present before the call are cloned and put back when initiation rules are
 * skipped or fail. The object also reads and writes itself as XML next to a resource manager,
 * deep-copies itself for undo and cloning, and repoints product references when resources are
 * substituted or merged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Reflection;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using Calnoza.Utils;
using Calnoza.Utils.IO;
using Galmevo.RMLibrary;
using Galmevo.RMLibrary.Classes;
using QuateLio;
using Galmevo.CommonDesign.Classes;
using Galmevo.CommonDesign.Initiation;
using Galmevo.CommonDesign.Forms;
using Galmevo.CommonDesign.Properties;
using Galmevo.CommonDesign.Interfaces;
using Calnoza.WinForms;

namespace Galmevo.CommonDesign
{
    /// <summary>
    /// Top level class to manage hole loading rules
    /// Proxies the 3 different sub-rule sets
    /// Including legacy PM2 rules,
    /// Upgraded Zenith PM2
    /// Initiation Rules
    /// </summary>
    [XSerializable]
    public class OldHoleLoadingRules: IXmlSerializable, ICloneable, IUndoDataObject, IModuleAppSettings,ILoadingRules
    {
        /// <summary>
        /// Preference keys; the constructor and WriteXml join them with PREF_NODENAME as
        /// PREF_NODENAME + "/" + key, so the dry buffer is stored under
        /// "HoleLoadingRules/DryBufferDist".
        /// </summary>
        public static string PREF_NODENAME = "HoleLoadingRules";
        public static string PREF_BACKFILL_RID = "BackfillRid";
        public static string PREF_ALTBACKFILL_RID = "AltBackfillRid";
        public static string PREF_BACKFILLDB_RID = "BackfillRidDB";
        public static string PREF_ALTBACKFILLDB_RID = "AltBackfillRidDB";
        public static string PREF_DRYBUFFER = "DryBufferDist";
        public static string PREF_MINDECKLENGTH = "MinDeckLength";
        public static string PREF_MINPRODECKLENGTH = "MinProfileDeckLength";
        public static string PREF_MINWSDECKLENGTH = "MinWSDeckLength";

        public static string PREF_USEALTBACKFILL = "UseAltBackfill";
        public static string PREF_MERGELOADING = "MergeLoadings";
        public static string PREF_MERGELIKEDECKS = "MergeLikeDecks";
        public static string PREF_PROFILE_USE = "UseProfileRules";
        public static string PREF_INIT_USE = "UseInitRules";
        public static string PREF_PROFILE_MINVALID = "UseProfileMinVal";
        public static string PREF_PROFILE_MAXVALID = "UseProfileMaxVal";
        public static string PREF_PROFILE_AVLEN = "UseProfileAvLen";
        public static string PREF_USEGUIRULES = "UseGUILoadingRules";

        public static string PREF_LB_DECKRID = "LowBurdenDeckRID";
        public static string PREF_LB_MINLENGTH = "LowBurdenDeckMinLength";
        public static string PREF_LB_LIMIT = "LowBurdenLimit";
        public static string PREF_LB_COPYIS = "LowBurdenCopyIS";
        public static double DRY_TOLERANCE = 0.1001;
        public static string OPTION_PAGE_OLR = "HoleLoadingRules";

        public const double LOW_BURDEN_STEP = 0.1;
        /// <summary>
        /// Handed to every AssignTemplate call in ApplyRules, covering the forced-rule path, the
        /// rule search and the dry-loading pass, so changing it affects all three.
        /// </summary>
        private double _ZeroDeckTol = CDDefinitions.MIN_RULE_DECK_LEN;//tolerance of zero lavel to create zero length deck//to stop setting level close to zero creating a bunch of tiny decks
        string _BackfillRID;
        string _AltBackfillRID;
        string _LowBurdenRID;
        /// <summary>
        /// Subtracted from the hole length together with the wet-side length to get the length
        /// passed to MergeLoadings when a dry loading is merged in ApplyRules.
        /// </summary>
        double _DryBuffer;
        double _MinDeckLength;
        double _MinProfileDeckLength;
        double _MinWetSidesDeckLength;
        bool _UseAltBackfill;
        bool _MergeDryLoading;
        bool _UseGUIRules;
        /// <summary>
        /// Order is precedence: the rule search in ApplyRules stops at the first rule whose
        /// conditions all pass, so MoveUp, MoveDown and AddRule change which rule a hole receives.
        /// </summary>
        List<HoleLoadingRule> _Rules;
        bool _UseProfileRules;
        bool _MergeLikeDecks;
        bool _UseInitRules;
        /// <summary>
        /// Rules refer into this list through ProfileLoading, and GUI rules through
        /// ProfileAlternative; AssignData remaps those references to its cloned entries, so a
        /// rule's alternative should be one of the list's own instances.
        /// </summary>
        List<MwdProfileAlternative> _ProfileAlternatives;
        InitiationRules _InitiationRules;//interface to Initiation rules
        /// <summary>
        /// Used in place of _Rules when _UseGUIRules is set; the public ApplyRules then calls its
        /// ApplyLoadingRules with the backfill ID.
        /// </summary>
        LoadingRules _LoadingRules;

        /// <summary>
        /// Starts both backfill IDs at the standard backfill product and reads the remaining
        /// settings from user preferences, with fallbacks of 2.0 for the dry buffer, 0.2 for each
        /// minimum deck length and true for merging like decks. It also creates one default profile
        /// alternative named "1", so the list is never empty after construction.
        /// </summary>
        public OldHoleLoadingRules()
        {
            this._BackfillRID = ExplResource.GRID_BACKFILL;
            this._AltBackfillRID = ExplResource.GRID_BACKFILL;
            this._LowBurdenRID = PreferenceMgr.UserData.asString(PREF_NODENAME + "/" + PREF_LB_DECKRID, "");
            this._UseAltBackfill = PreferenceMgr.UserData.asBool(PREF_NODENAME + "/" + PREF_USEALTBACKFILL, false);
            this._MergeDryLoading = PreferenceMgr.UserData.asBool(PREF_NODENAME + "/" + PREF_MERGELOADING, false);
            this._MergeLikeDecks = PreferenceMgr.UserData.asBool(PREF_NODENAME + "/" + PREF_MERGELIKEDECKS, true);
            this._UseGUIRules = PreferenceMgr.UserData.asBool(PREF_NODENAME + "/" + PREF_USEGUIRULES, false);
            this._DryBuffer = PreferenceMgr.UserData.asDouble(PREF_NODENAME + "/" + PREF_DRYBUFFER, 2.0);
            this._MinDeckLength = PreferenceMgr.UserData.asDouble(PREF_NODENAME + "/" + PREF_MINDECKLENGTH, 0.2);
            this._MinProfileDeckLength = PreferenceMgr.UserData.asDouble(PREF_NODENAME + "/" + PREF_MINPRODECKLENGTH, 0.2);
            this._MinWetSidesDeckLength = PreferenceMgr.UserData.asDouble(PREF_NODENAME + "/" + PREF_MINWSDECKLENGTH, 0.2);
            this._UseProfileRules = PreferenceMgr.UserData.asBool(PREF_NODENAME + "/" + PREF_PROFILE_USE, false);
            this._UseInitRules = PreferenceMgr.UserData.asBool(PREF_NODENAME + "/" + PREF_INIT_USE, false);
            this._Rules = new List<HoleLoadingRule>();
            this._InitiationRules = new InitiationRules();
            this._LoadingRules = new LoadingRules();
            this._ProfileAlternatives = new List<MwdProfileAlternative>() { new MwdProfileAlternative() { Name = "1", IsDefault = true } };
        }

        
        public double ZeroDeckTol
        {
            get { return _ZeroDeckTol; }
            set { _ZeroDeckTol = value; }
        }
        public string BackfillRID
        {
            get { return _BackfillRID; }
            set { _BackfillRID = value; }
        }
        public string AltBackfillRID
        {
            get { return _AltBackfillRID; }
            set { _AltBackfillRID = value; }
        }
        public double DryBuffer
        {
            get { return _DryBuffer; }
            set { _DryBuffer = value; }
        }
        public double MinDeckLength
        {
            get { return _MinDeckLength; }
            set { _MinDeckLength = value; }
        }
        public double MinProfileDeckLength
        {
            get { return _MinProfileDeckLength; }
            set { _MinProfileDeckLength = value; }
        }
        public double MinWetSidesDeckLength
        {
            get { return _MinWetSidesDeckLength; }
            set { _MinWetSidesDeckLength = value; }
        }

        public bool UseAltBackfill
        {
            get { return _UseAltBackfill; }
            set { _UseAltBackfill = value; }
        }
        public bool MergeDryLoading
        {
            get { return _MergeDryLoading; }
            set { _MergeDryLoading = value; }
        }
        public bool MergeLikeDecks
        {
            get { return _MergeLikeDecks; }
            set { _MergeLikeDecks = value; }
        }
        /// <summary>
        /// Flag whether to apply the GUI rules
        /// </summary>
        public bool UseGUIRules
        {
            get { return _UseGUIRules; }
            set { _UseGUIRules = value; }
        }
        /// <summary>
        /// Returns the live list, not a copy, so callers that edit it change what ApplyRules will
        /// test.
        /// </summary>
        public List<HoleLoadingRule> Rules
        {
            get { return _Rules; }
        }
        public int Count
        {
            get { return _Rules.Count; }
        }

        /// <summary>
        /// Mwd Profile Alternative rules
        /// </summary>
        public List<MwdProfileAlternative> ProfileAlternatives
        {
            get { return _ProfileAlternatives; }
        }
        /// <summary>
        /// The Initiation Rules
        /// </summary>
        public InitiationRules InitiationRules
        {
            get { return _InitiationRules; }
        }
        /// <summary>
        /// Get the GUI loading rules
        /// </summary>
        public LoadingRules LoadingRules
        {
            get { return _LoadingRules; }
        }
    
        /// <summary>
        /// Create a loading for a hole based on the rules
        /// </summary>
        /// <param name="loading"></param>
        /// <param name="dataSource"></param>
        /// <returns></returns>
        public bool ApplyRules(HoleLoading loading, ILoadingRulesHoleData dataSource, bool applyLoadingRules, bool applyInitRules, out bool loaded, out bool initiated)
        {
            // A hole with logged detonators is left untouched: the method returns false before
            // cloning anything, and both out flags stay false.
            bool recordedIS = loading.ContainsLoggedDets();
            loaded = false;
            initiated = false;
            //Don't apply rules to preserve logged dets
            if (recordedIS)
            {
                return false;
            }
            // Clones are taken before either rule pass can rebuild the loading, because both
            // passes may replace the hole's initiation points and RestoreIS needs the originals.
            List<InitiationPoint> savePts = loading.InitPoints.Select(x => (InitiationPoint)x.Clone()).ToList();
            if (applyLoadingRules)
            {
                // The GUI rule set and the legacy rule list are alternatives; only one of them
                // loads the hole.
                if (_UseGUIRules)
                {
                    loaded = LoadingRules.ApplyLoadingRules(dataSource, loading, BackfillRID);
                }
                else
                {
                    // An index of -1 selects no rule, so the overload searches _Rules for the
                    // first rule whose conditions pass.
                    loaded = ApplyRules(loading, dataSource, this, -1);
                }
            }
            //preserve initiation points
            if (!applyInitRules || _InitiationRules.InitRules.Count == 0)
            {
                RestoreIS(loading, savePts);
                return loaded;//Stop applying initiation Rules
            }
            // When the loading is empty, neither branch below runs, so the saved points are not
            // restored and only the load result is reported.
            if (!loading.IsEmpty && applyInitRules && _InitiationRules.InitRules.Count > 0)
            {
                //Skip this hole if IS are logged as EBS points
                if (!(savePts.Exists(x => (x.Selector.IsEBS() && (x.IkonID != ISResource.EBS_UNDEF_ID)))))
                {
                    initiated = this._InitiationRules.ApplyInitiationRules(dataSource, loading);
                    // A failed initiation pass restores the saved points, so the hole does not
                    // lose its initiation because the rules did not fit.
                    if (!initiated)
                    {
                        RestoreIS(loading, savePts);
                    }
                }
                else
                {
                    RestoreIS(loading, savePts);
                }
            }
            // Both flags are already computed, so the non-short-circuit OR only combines them:
            // true if either pass changed the hole.
            return loaded | initiated;
        }

        //preserve initiation points
        public static void RestoreIS(HoleLoading loading, List<InitiationPoint> savePts)
        {
            // Does nothing when the loading already has initiation points, so rules that produced
            // their own points win over the saved ones.
            if (loading.NumInitPoints == 0)
            {
                // Each point is placed in the deck found at its depth, or in the last deck if no
                // deck covers that depth, then moved up to the nearest explosive deck. For decks
                // [stemming, explosive, stemming] and a point in deck 2, the index steps from 2 to
                // 1.
                savePts.ForEach(x => {
                    loading.InitPoints.Add(x);
                    var deck = loading.GetDeckAtDepth(x.Depth);
                    int deckInd = loading.Decks.Count - 1;
                    if (deck != null)
                    {
                        deckInd = deck.DeckInx;
                    }
                    // The walk stops at index 0 even if deck 0 is non-explosive, so a point with
                    // no explosive deck above it ends up in the top deck.
                    while (loading.Decks[deckInd].IsNonExplosive && deckInd > 0)
                    {
                        deckInd--;
                    }
                    x.DeckInx = deckInd;
                });
                // Called after every DeckInx is set, so positions are recomputed from the final
                // deck assignments.
                loading.UpdatePositions();
            }
        }

        /// <summary>
        /// Create a loading for a hole based on the rules
        /// </summary>
        /// <param name="loading"></param>
        /// <param name="dataSource"></param>
        /// <returns></returns>
        public bool ApplyRules(HoleLoading loading, ILoadingRulesHoleData dataSource, OldHoleLoadingRules prefs, int applyRule)
        {
            // Applies the rule at applyRule directly, without testing its conditions, when the
            // index is within range; otherwise it searches for the first matching rule. It returns
            // true only when a non-empty loading or a default backfill was produced. The merge
            // flag and dry buffer come from prefs, while the rule list and ZeroDeckTol come from
            // this instance. The four status flags on the loading are cleared first, so flags from
            // an earlier pass do not carry over.
            bool Applied = false;
            bool Applied2 = false;
            loading.MwdRulesApplied = false;
            loading.SdobRulesApplied = false;
            loading.NonCosmosRuleApplied = false;
            loading.NonCosmosInitiatorRuleApplied = false;
            bool ruleFound = false;

            //preserve material/rowtype
            MwdProfileAlternative profileRule = null;
            // Loading factors are captured before AssignTemplate replaces the decks, so the search
            // branch can copy them back.
            double[] LoadingFactors = loading.Decks.Select(x => x.LoadingFactor).ToArray();
            // The forced-rule branch leaves ruleFound false, so the dry-loading merge below never
            // runs for a forced rule.
            if (applyRule >= 0 && applyRule < _Rules.Count)
            {
                loading.AssignTemplate(_Rules[applyRule].Loading, dataSource, ZeroDeckTol);
                loading.TemplateName = _Rules[applyRule].Description;

                //Apply to this hole even if it did not result in a loading
                //ie. could be applying default rule where air gap below cut off for insertion depth
                if (!loading.IsEmpty)
                {
                    //Tell DB that we applied a rule to this file
                    dataSource.RuleApplied();
                    Applied = true;
                    // The profile rule is taken only when the template produced decks, so an empty
                    // result skips the MWD and scaled-depth steps in ApplyFinishingRules.
                    profileRule = _Rules[applyRule].ProfileLoading;
                }

                // A rule counts as NonCosmos if its template has strata or packaged product, or if
                // any condition tests a value that is not a valid hole property.
                if (_Rules[applyRule].Loading.ContainsStrata() || _Rules[applyRule].Loading.ContainsPackaged()
                    || _Rules[applyRule].Conditions.Any(x => !x.DataValueType.IsValidHoleProperty()))
                {
                    loading.NonCosmosRuleApplied = true;
                }
            }
            else
            {
                // Rules are tried in list order and the loop breaks on the first match; later
                // rules are never tested for this hole.
                foreach (HoleLoadingRule aRule in _Rules)
                {
                    if (TestRule(dataSource, aRule, false))
                    {
                        loading.AssignTemplate(aRule.Loading, dataSource, ZeroDeckTol);
                        loading.TemplateName = aRule.Description;
                        ruleFound = true;

                        //Apply to this hole even if it did not result in a loading
                        //ie. could be applying default rule where air gap below cut off for insertion depth
                        if (!loading.IsEmpty)
                        {
                            //Tell DB that we applied a rule to this file
                            dataSource.RuleApplied();
                            Applied = true;
                            profileRule = aRule.ProfileLoading;
                        }

                        if (aRule.Loading.ContainsStrata() || aRule.Loading.ContainsPackaged()
                            || aRule.Conditions.Any(x => !x.DataValueType.IsValidHoleProperty()))
                        {
                            loading.NonCosmosRuleApplied = true;
                        }
                        break;
                    }
                }
                if (!ruleFound)
                {
                    // With no matching rule, the hole is emptied and, if it has backfill, gets
                    // only a backfill deck. For a 15 m hole with 3 m of backfill, the length
                    // becomes 12 before AddBackfill adds the backfill deck.
                    loading.EmptyHole();
                    //Apply DefaultBackfill
                    if (dataSource.Backfill > 0)
                    {
                        loading.Length = loading.Length - dataSource.Backfill;
                        //Add backfill as a deck with BackfillRID as material
                        //empty deck if there's no backfill
                        loading.AddBackfill(dataSource.Backfill, BackfillRID);
                        //Tell DB that we applied a rule to this file
                        dataSource.RuleApplied();
                        Applied = true;
                    }
                }
                //resotre loading factors if number of decks has not changed
                if (loading.Decks.Count == LoadingFactors.Length)
                {
                    for (int i = 0; i < LoadingFactors.Length; i++)
                    {
                        loading.Decks[i].LoadingFactor = LoadingFactors[i];
                    }
                }
            }
            // The dry merge needs a rule found by search, the advanced rules feature, a loading
            // that was applied, the merge setting on prefs, and a hole that has wet sides but
            // water no deeper than the hole type's tolerance.
            if (ruleFound && SPFeatures.AdvLoadingRules && Applied && prefs._MergeDryLoading && IsWetSideLoading(dataSource))
            {
                //Apply dry loading for the next rule 
                string AppliedRuleName = loading.TemplateName;
                // The dry copy receives only the hole data. The search is then repeated with
                // dryLoading set, so IsDry conditions pass, IsWet conditions fail, and
                // water-column and wet-side values read as 0.
                HoleLoading DryLoading = new HoleLoading();
                DryLoading.AssignData(loading); //hole data
                foreach (HoleLoadingRule aRule in this._Rules)
                {
                    if (TestRule(dataSource, aRule, true))
                    {
                        DryLoading.AssignTemplate(aRule.Loading, dataSource, ZeroDeckTol);
                        DryLoading.TemplateName = aRule.Description;

                        //!Apply to this hole even if it did not result in a loading
                        //ie. could be applying default rule where air gap below cut off for insertion depth
                        if (!DryLoading.IsEmpty)
                        {
                            Applied2 = true;
                        }
                        break;
                    }
                }
                if (Applied2)
                {
                    // Example: hole length 12, wet sides 4, dry buffer 2 gives 12 - 4 - 2 = 6,
                    // which is passed to MergeLoadings. With wet sides of 11 the result is -1 and
                    // the wet loading is kept as it is.
                    double WetSideLen = GetNumericData(dataSource, RuleDataValue.WetSideLen, false).GetValueOrDefault();
                    //Merge the dry loading with the existing Wet loading.
                    WetSideLen = loading.Length - WetSideLen - prefs._DryBuffer;
                    if (WetSideLen > 0)
                    {
                        loading.MergeLoadings(WetSideLen, DryLoading);
                        // The template name combines stMerged, the wet rule's name and the dry
                        // rule's name, separated by a slash.
                        loading.TemplateName = StrResources.stMerged + ": " + AppliedRuleName + "/" + DryLoading.TemplateName;
                    }
                }
            }
            // Finishing runs on every path, including when no rule applied, so deck clean-up
            // always happens before returning.
            ApplyFinishingRules(loading, dataSource, profileRule);
            return Applied;
        }

        private void ApplyFinishingRules(HoleLoading loading, ILoadingRulesHoleData dataSource, MwdProfileAlternative profileRule)
        {
            // Profile (MWD) adjustment and scaled-depth stemming need the MWD feature and the
            // profile rule chosen in ApplyRules. The deck clean-up that follows runs in every
            // case.
            if (SPFeatures.UseMWD)
            {
                if (profileRule != null)
                {
                    // Alternate loadings are applied only when the profile alternative defines
                    // some and the hole has profile data; afterwards the template name captured
                    // here is reinstated.
                    if (profileRule.AlternateRuleLoadings.Count > 0 && dataSource.ProfileAvailable)
                    {
                        //preserve the material from wetsides
                        string AppliedRuleName = loading.TemplateName;

                        // The loop runs over a snapshot of the deck list. A foreach over
                        // loading.Decks itself would throw InvalidOperationException if
                        // ApplyMWDRules added or removed decks.
                        List<HoleLoadingDeck> decks = new List<HoleLoadingDeck>(loading.Decks);
                        //Apply to decks individually if custom rules are to be Ignored
                        foreach (var aDeck in decks)
                        {
                            //don't apply custom rules to stemming
                            if (!aDeck.IsStemming)
                            {
                                loading.ApplyMWDRules(profileRule, dataSource, aDeck, _MinProfileDeckLength);
                            }
                        }
                        loading.TemplateName = AppliedRuleName;
                        loading.MwdRulesApplied = true;
                    }

                    // The stemming split is adjusted only when the first deck is stemming, a
                    // second deck exists and the second deck is not stemming.
                    if (profileRule.SetStemmingFromSdob && dataSource.ProfileAvailable)
                    {
                        if (loading.Decks[0].IsStemming && loading.Decks.Count > 1 && !loading.Decks[1].IsStemming)
                        {
                            string AppliedRuleName = loading.TemplateName;
                            // The combined length of the first two decks is split again so that
                            // the stemming meets the scaled-depth target for the hole diameter and
                            // the density of the first explosive deck. Example: 3 + 7 = 10; if the
                            // solve returns 4, the decks become 4 and 6, keeping the total at 10.
                            // If the solve fails, the lengths are left as they were.
                            double stemLen = loading.Decks[0].Length + loading.Decks[1].Length;
                            double stemLenAdjusted;
                            if (HoleLoading.SolveScaledDepth(stemLen, profileRule.SdobTarget, loading.Diameter, loading.Decks.First(x => !x.IsNonExplosive).Density, out stemLenAdjusted))
                            {
                                loading.Decks[0].LengthSetter = stemLenAdjusted;
                                loading.Decks[1].LengthSetter = stemLen - stemLenAdjusted;
                            }
                            // UpdateLoading runs whether or not the solve succeeded, and
                            // SdobRulesApplied is set in both cases.
                            loading.UpdateLoading();

                            loading.TemplateName = AppliedRuleName;
                            loading.SdobRulesApplied = true;
                        }
                    }
                }
            }
            // Clean-up order: strata flag, concatenation, removal of short decks, reset of the top
            // deck's strata, limit check, then a second concatenation, because ConfirmLimits can
            // leave adjacent decks that can be joined.
            loading.SetIsStrataLoading();

            // set default dfv each time a new decks are made as it was not recalculated correctly when remerging
            loading.ConcatenateDecks(false);
            // The threshold comes from the blast's design data, not from this object's
            // MinDeckLength; a value of 0 or less skips removal.
            if (BlastContext.Context.SPDesignData.MinDeckLength > 0)
            {
                loading.RemoveShortDecks(BlastContext.Context.SPDesignData.MinDeckLength);
            }
            loading.Decks[0].Strata = 0;//revert for loadings that are an exact multiple of NGUI cartidge lengths
            loading.ConfirmLimits();
            loading.ConcatenateDecks(false);//double check after confirm limits but don't recalc dfv
        }


        /// <summary>
        /// Check if a rule with specified name is present
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool HasRule(string name)
        {
            // Null-tolerant: a null rule list gives false. Descriptions are compared ordinally and
            // with case, so "Wet" does not match "wet".
            return _Rules?.Any(r => string.Equals(r.Description, name)) == true;
        }

        /// <summary>
        /// Check for rules that use strata loading
        /// </summary>
        /// <returns></returns>
        public bool RulesUseStrata()
        {
            // True as soon as any deck of any rule template has a non-zero Strata value; false for
            // an empty rule list.
            foreach (HoleLoadingRule aRule in Rules)
            {
                foreach (HoleLoadingDeck aDeck in aRule.Loading.Decks)
                {
                    if (aDeck.Strata != 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public void SwapProducts(string fromRID, string toRID, int irule)
        {
            // The resource lookup uses the text before the first pair of backslash characters in
            // toRID, while the selector lookup below receives the full toRID.
            var toRIDTest = toRID;
            if (toRIDTest.Contains("\\\\"))
            {
                toRIDTest = toRID.Substring(0, toRIDTest.IndexOf("\\\\"));
            }
            BaseResource toResource = BlastContext.Context.Resources.GetResource(toRIDTest);
            RMISSelector newSelector = null;
            // A selector is looked up only when the target is an initiation-system resource; for
            // other resources null is passed to each loading's SwapProducts.
            if (toResource is ISResource)
            {
                newSelector = (RMISSelector)BlastContext.Context.Resources.GetSelector(toRID, true);
            }
            // An index of -1 swaps in every rule and an in-range index in that one rule; any other
            // value touches no rule, but the profile alternatives below are still updated.
            if (irule > -1 && irule < _Rules.Count)
            {
                _Rules[irule].Loading.SwapProducts(fromRID, toResource, newSelector);

            }
            else if (irule == -1)
            {
                foreach (HoleLoadingRule aRule in _Rules)
                {
                    aRule.Loading.SwapProducts(fromRID, toResource, newSelector);
                }
            }

            // Profile alternate loadings are switched only when the new product is an explosive.
            // They are matched by GRID equal to fromRID, and the whole list is updated whatever
            // irule is.
            ExplResource newExpl = toResource as ExplResource;
            if (newExpl != null)
            {
                foreach (var aAlt in this.ProfileAlternatives)
                {
                    foreach (var aRem in aAlt.AlternateRuleLoadings)
                    {
                        if (aRem.Explosive.GetGRID() == fromRID)
                        {
                            aRem.Explosive = newExpl;
                        }
                    }
                }
            }
        }
        public virtual void ApplyProductSubstitutions(RMProductSubstitutions substitutionMgr)
        {
            // Each completed substitution is pushed into every rule store: the legacy rules, both
            // GUI rule lists (the true and false calls), the initiation rules, and the three
            // stored resource IDs.
            var subs = substitutionMgr.GetCompletedSubstitutions();
            foreach (var sub in subs)
            {
                this.SwapProducts(sub.OldProductGRID, sub.NewProductGRID, -1);
                this._LoadingRules.SwapProducts(sub.OldProductGRID, sub.NewProductGRID, -1, true);
                this._LoadingRules.SwapProducts(sub.OldProductGRID, sub.NewProductGRID, -1, false);
                this._InitiationRules.SwapProducts(sub.OldProductGRID, sub.NewProductGRID, -1);

                // The IDs are passed by ref so SwapGRID can replace a field in place when it names
                // the old product.
                sub.SwapGRID(ref this._BackfillRID);
                sub.SwapGRID(ref this._AltBackfillRID);
                sub.SwapGRID(ref this._LowBurdenRID);
            }
        }
        /// <summary>
        /// Adds the products of the rule loadings to the blast's resources where missing.
        /// </summary>
        public virtual void EnsureResourcesFromBlast(RMSelectorMgr resources)
        {
            // Only legacy rule templates are checked here; GUI rules, initiation rules and profile
            // alternatives are not visited by this method.
            foreach (HoleLoadingRule aRule in _Rules)
            {
                BaseHole.EnsureLoadingResources(aRule.Loading, resources);
            }
        }
        public virtual void FindProductSubstitutions(RMProductSubstitutions substitutionMgr)
        {
            // Collects every product that fails IsValidCosmos, from legacy templates, GUI rules,
            // profile alternate loadings, initiation rules and the three stored resource IDs, so
            // the substitution manager can offer replacements.
            foreach (HoleLoadingRule aRule in _Rules)
            {
                aRule.Loading.FindProductSubstitutions(substitutionMgr);
            }
            this._LoadingRules.FindProductSubstitutions(substitutionMgr);

            foreach (var aAlt in this.ProfileAlternatives)
            {
                foreach (var aRem in aAlt.AlternateRuleLoadings)
                {
                    if (!aRem.Explosive.IsValidCosmos)
                    {
                        substitutionMgr.AddResource(aRem.Explosive);
                    }
                }
            }
            this._InitiationRules.FindProductSubstitutions(substitutionMgr);

            // An empty ID is skipped and a missing resource is passed over as null. Because of the
            // direct cast, a resource under this ID that is not an ExplResource raises
            // InvalidCastException.
            if (!string.IsNullOrEmpty(this._BackfillRID))
            {
                var backfill = (ExplResource)BlastContext.Context.Resources.GetResource(this._BackfillRID);
                if (backfill != null && !backfill.IsValidCosmos)
                {
                    substitutionMgr.AddResource(backfill);
                }
            }
            if (!string.IsNullOrEmpty(this._AltBackfillRID))
            {
                var backfill = (ExplResource)BlastContext.Context.Resources.GetResource(this._AltBackfillRID);
                if (backfill != null && !backfill.IsValidCosmos)
                {
                    substitutionMgr.AddResource(backfill);
                }
            }
            if (!string.IsNullOrEmpty(this._LowBurdenRID))
            {
                var backfill = (ExplResource)BlastContext.Context.Resources.GetResource(this._LowBurdenRID);
                if (backfill != null && !backfill.IsValidCosmos)
                {
                    substitutionMgr.AddResource(backfill);
                }
            }
        }

        /// <summary>
        /// Move the specified rule up the list
        /// </summary>
        /// <param name="iRule"></param>
        /// <returns></returns>
        public bool MoveUp(int iRule)
        {
            // Index 0 cannot move up and indexes past the end are refused. With 3 rules, MoveUp(2)
            // moves the last rule to index 1.
            if ((iRule < 1) || (iRule > this.Count - 1))
            {
                return false;
            }
            HoleLoadingRule tmpRule = _Rules[iRule];
            _Rules.RemoveAt(iRule);
            _Rules.Insert(iRule - 1, tmpRule);

            return true;
        }
        /// <summary>
        /// Move the specified rule down the list
        /// </summary>
        /// <param name="iRule"></param>
        /// <returns></returns>
        public bool MoveDown(int iRule)
        {
            // The last index cannot move down. With 3 rules, MoveDown(1) gives the rule index 2,
            // and MoveDown(2) returns false.
            if ((iRule < 0) || (iRule > this.Count - 2))
            {
                return false;
            }
            HoleLoadingRule tmpRule = _Rules[iRule];
            _Rules.RemoveAt(iRule);
            _Rules.Insert(iRule + 1, tmpRule);

            return true;
        }
        /// <summary>
        /// Remove specified rule from the list
        /// </summary>
        /// <param name="iRule"></param>
        /// <returns></returns>
        public bool DeleteRule(int iRule)
        {
            // Returns false for an index outside the list instead of throwing.
            if ((iRule < 0) || (iRule > this.Count - 1))
            {
                return false;
            }
            _Rules.RemoveAt(iRule);

            return true;
        }

        /// <summary>
        /// Clears all rules
        /// </summary>
        public void Clear()
        {
            _Rules.Clear();
        }
        /// <summary>
        /// Create a blank HoleLoadingRule and add it to the rules
        /// </summary>
        /// <returns></returns>
        public HoleLoadingRule AddRule()
        {
            // The blank rule goes to the end of the list, so it has the lowest precedence until it
            // is moved.
            HoleLoadingRule newRule = new HoleLoadingRule();
            _Rules.Add(newRule);
            return newRule;
        }

        /// <summary>
        /// Used to convert a wild card expression to a Regex string
        /// </summary>
        /// <param name="sWildCard"></param>
        public static string WildCardConversion(string sWildCard)
        {
            //Microsoft's conversion of DOS wildcards
            string sRegEx = Regex.Escape(sWildCard);
            // Example: "A?1*" escapes to A\?1\*, becomes "A.1.*" and then "A.1.*$". Only the end
            // is anchored, so "XA21" also matches, because the match may start anywhere in the ID.
            sRegEx = sRegEx.Replace("\\?", ".");
            sRegEx = sRegEx.Replace("\\*", ".*");
            sRegEx = sRegEx + "$";//All wildcard matches from end of word.
            return sRegEx;
        }
        /// <summary>
        /// Perform wildcard matching
        /// </summary>
        /// <param name="sStr"></param>
        /// <param name="sWildCard"></param>
        /// <returns></returns>
        private bool WildCardMatch(string sStr, string sWildCard)
        {
            // A new Regex is built on every call. ApplyCondition upper-cases both the hole ID and
            // the pattern first, so matching through it ignores case.
            string sRegEx = WildCardConversion(sWildCard);
            Regex oTest = new Regex(sRegEx);
            return oTest.IsMatch(sStr);
        }

        /// <summary>
        /// Sets this manger as the new manager for each rule
        /// </summary>
        /// <param name="mgr"></param>
        public void SetNewManager(RMSelectorMgr mgr)
        {
            // Every part that holds resource references is repointed at mgr: legacy templates,
            // initiation rules, GUI rules, strata rules and profile alternatives. LoadFromStream
            // depends on this after merging resources.
            foreach (HoleLoadingRule aRule in _Rules)
            {
                aRule.Loading.SetNewManager(mgr);
            }
            foreach (HoleInitiationRule aRule in this._InitiationRules.InitRules)
            {
                aRule.SetNewManager(mgr);
            }
            foreach (var aRule in this._LoadingRules.Rules)
            {
                aRule.SetNewManager(mgr);
            }
            foreach (var aRule in this._LoadingRules.StrataRules)
            {
                aRule.SetNewManager(mgr);
            }
            foreach (var aAlt in this._ProfileAlternatives)
            {
                aAlt.SetNewManager(mgr);
            }
        }

        public override string ToString()
        {
            // For example, "OldHoleLoadingRules 3 rules" for three legacy rules; GUI and
            // initiation rules are not counted.
            return string.Format("{0} {1} rules", GetType().Name, _Rules.Count);
        }

        /// <summary>
        /// Save loading rules and resources (ie. custom products) to an XML file
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="mgr"></param>
        public void SaveToFile(string fileName, RMSelectorMgr mgr)
        {
            try
            {
                // FileMode.Create overwrites an existing file. Any exception is passed to
                // CheckWritingException with the file name instead of propagating directly.
                using (Stream fs = new FileStream(fileName, FileMode.Create))
                {
                    SaveToStream(fs, mgr);
                    fs.Close();
                }
            }
            catch (Exception ex)
            {
                IOExceptionCheck.CheckWritingException(ex, fileName);
            }

        }
        /// <summary>
        /// Save loading rules and resources (ie. custom products) to a stream
        /// </summary>
        /// <param name="s"></param>
        /// <param name="mgr"></param>
        public void SaveToStream(Stream s, RMSelectorMgr mgr)
        {
            // The resources are written before the rules, under the root "LoadingRules";
            // LoadFromStream reads the same names in the same order.
            XmlExtendedWriter writer = new XmlExtendedWriter(s, Encoding.UTF8);
            writer.XmlRootName = "LoadingRules";
            writer.Description = "Hole loading rules";
            writer.BeginDoc();
            writer.WriteValue("Resources", mgr);
            writer.WriteValue("Rules", this);
            writer.EndDoc();
            writer.Flush();
        }
        /// <summary>
        /// Load loading rules and resources (ie. custom products) from a stream
        /// </summary>
        /// <param name="s"></param>
        /// <param name="mgr">Will be merged with the resources in the defintions file</param>
        public void LoadFromStream(Stream s, RMSelectorMgr mgr)
        {
            //Has to use custom stream reader to create HoleLoadingRuleTest objects
            XmlExtendedReader reader = new XmlExtendedReader(s);
            // Types from this assembly and the resource manager's assembly are registered so the
            // reader can create rule, test and resource objects from the file.
            reader.AddDefaultClasses(this.GetType().Assembly);
            reader.AddDefaultClasses(typeof(RMResourceMgr).Assembly);
            reader.XmlRootName = "LoadingRules";
            reader.BeginDoc();
            RMSelectorMgr mgr2 = (RMSelectorMgr)reader.ReadObjectValue("Resources");
            OldHoleLoadingRules rules2 = (OldHoleLoadingRules)reader.ReadObjectValue("Rules");
            reader.EndDoc();
            //cannot save resource manager so need to add it to existing one
            mgr2.Pack();
            // Loaded products are merged into the caller's manager, and SetNewManager then
            // repoints the loaded rules at that merged manager instead of the temporary one.
            mgr.MergeSelectorsAndResources(mgr2);
            //assign the new manager
            rules2.SetNewManager(mgr);

            //Create ProfileAlternative collection introduced in v6.2.4.5
            if (rules2.ProfileAlternatives == null)
            {
                rules2.CreateProfileAlternatives();
            }
            //Create at least one profile alt set
            if (rules2.ProfileAlternatives.Count == 0)
            {
                // The loaded copy is given at least one default alternative before AssignData
                // deep-copies it into this instance, so callers holding this object see the loaded
                // rules.
                rules2.ProfileAlternatives.Add(new MwdProfileAlternative() { Name = "1", IsDefault = true });
            }

            //Use the assign data function to load the current rules
            //this way the list object doesn't change location
            this.AssignData(rules2, UndoManager.AssignDataType.Undo);
        }

        private void CreateProfileAlternatives()
        {
            // Creates the same single default alternative named "1" that the constructor sets up.
            this._ProfileAlternatives = new List<MwdProfileAlternative>() { new MwdProfileAlternative() { Name = "1", IsDefault = true } };
        }

        /// <summary>
        /// Load loading rules and resources (ie. custom products) from an XML file
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="mgr"></param>
        public void LoadFromFile(string fileName, RMSelectorMgr mgr)
        {
            try
            {
                // FileMode.Open requires the file to exist. Failures, including a missing file, go
                // to CheckReadingException with the file name.
                using (Stream fs = new FileStream(fileName, FileMode.Open))
                {
                    LoadFromStream(fs, mgr);
                    fs.Close();
                }
            }
            catch (Exception ex)
            {
                IOExceptionCheck.CheckReadingException(ex, fileName);
            }
        }

        /// <summary>
        /// Renumber the Domain numbers specified in the rules to count
        /// down from the specified maximum.  This is required to handle
        /// legacy PM2 rule files where Domain 1 is the last domain.
        /// </summary>
        /// <param name="nDomains"></param>
        public void RelabelDomains(int nDomains)
        {
            // Only HoleType conditions with values from 1 to nDomains are changed. With 5 domains,
            // 1 becomes 4 and 5 becomes 0, while 0 and 6 are left as they are.
            foreach (HoleLoadingRule aRule in _Rules)
            {
                foreach (HoleLoadingRuleTest aTest in aRule.Conditions)
                {
                    if (aTest.DataValueType == RuleDataValue.HoleType)
                    {
                        int aValue = Convert.ToInt32(aTest.Value);
                        if ((aValue > 0) && (aValue <= nDomains))
                        {
                            aTest.Value = Convert.ToString(nDomains - aValue);
                        }
                    }
                }
            }
        }

        #region ILoadingRules

        /// <summary>
        /// Return default rule type saved in a hole
        /// </summary>
        /// <returns></returns>
        public int RulesAjusted()
        {
            // Returns the first non-zero RuleAdjusted value, checking GUI rules before strata
            // rules, or 0 if none is non-zero.
            foreach (var aRule in this.LoadingRules.Rules)
            {
                if (aRule.RuleAdjusted() != 0)
                {
                    return aRule.RuleAdjusted();
                }
            }
            foreach (var aRule in this.LoadingRules.StrataRules)
            {
                if (aRule.RuleAdjusted() != 0)
                {
                    return aRule.RuleAdjusted();
                }
            }
            return 0;
        }

        #endregion

        #region Private Methods

        private bool IsWetSideLoading(ILoadingRulesHoleData dataSource)
        {
            // Wet-side loading means wet sides above the hole type's wet tolerance while the water
            // column is at or below it. With a tolerance of 0.1, wet sides of 3 and water of 0
            // qualify; water of 0.5 does not.
            double wetTol = BlastContext.Context.SPDesignData.HoleDefaults.HoleTypes[dataSource.HoleType].WetStateTolerance;
            //use only for wet holes ( is wet side length >0 or amt water > tol
            return ((GetNumericData(dataSource, RuleDataValue.WetSideLen, false) > wetTol) && (GetNumericData(dataSource, RuleDataValue.WaterColLength, false) <= wetTol));
        }

        /// <summary>
        /// Carry out a condition test on a rule in the collection
        /// </summary>
        /// <param name="rule"></param>
        /// <returns></returns>
        private bool TestRule(ILoadingRulesHoleData dataSource, HoleLoadingRule rule, bool dryLoading)
        {
            // All conditions must pass and testing stops at the first failure. A rule with no
            // conditions always matches, so it hides every rule after it in the list.
            bool Result = true;//return final result of test in this

            //Go through every condition and set result to failed at the first condition that fails
            foreach (HoleLoadingRuleTest condition in rule.Conditions)
            {
                if (!ApplyCondition(dataSource, condition, dryLoading))
                {
                    Result = false;
                    break;
                }
            }
            return Result;
        }

        /// <summary>
        /// Carry out the require condition test
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        private bool ApplyCondition(ILoadingRulesHoleData dataSource, HoleLoadingRuleTest condition, bool dryLoading)
        {

            // Missing water and wet-side values count as 0. Hole IDs are compared as text, IsDry
            // and IsWet use the hole type's wet tolerance, and every other data type goes through
            // the numeric comparison. Unhandled combinations return false.
            bool Applies = false;
            //Value of amt water and wet sides
            double Water = dataSource.AmtWater ?? 0;
            double WetSide = dataSource.WetSides ?? 0;
            //Use for string values
            if (condition.DataValueType == RuleDataValue.HoleID)
            {
                //case insensitive matching
                string HoleID = GetStringData(dataSource, condition.DataValueType).ToUpper();
                //less than works on alphabetical sort
                if (condition.ConditionType == RuleCondition.rcLessThan)
                {
                    // Comparison is on upper-cased text, not numbers, so "A10" sorts before "A9"
                    // and matches less-than "A9".
                    Applies = HoleID.CompareTo(condition.Value.ToUpper()) == -1;
                }
                else if (condition.ConditionType == RuleCondition.rcGreaterThan)
                {
                    Applies = HoleID.CompareTo(condition.Value.ToUpper()) == 1;
                }
                else if (condition.ConditionType == RuleCondition.rcEqual)
                {
                    Applies = HoleID.CompareTo(condition.Value.ToUpper()) == 0;
                }
                else if (condition.ConditionType == RuleCondition.rcIncludes)
                {
                    // Includes is a substring test on the upper-cased strings, so "b12" matches a
                    // hole ID "AB123".
                    Applies = HoleID.Contains(condition.Value.ToUpper());
                }
                else if (condition.ConditionType == RuleCondition.rcMatches)
                {
                    Applies = WildCardMatch(HoleID, condition.Value.ToUpper());
                }
            }
            //Check for wet or dry status.
            //Do not rely on wet loading status to avoid confusion when Apply Dry Loadings is checked
            else if (condition.DataValueType == RuleDataValue.IsDry)
            {
                // Dry means water at or below the tolerance and no wet sides, or any condition
                // tested during the dry-loading pass.
                double wetTolerance = BlastContext.Context.SPDesignData.HoleDefaults.HoleTypes[dataSource.HoleType].WetStateTolerance;

                //Dry if no Amt water and no wet sides OR Applying Dry Loadings
                Applies = ((Water <= wetTolerance) && (WetSide == 0)) || dryLoading;
            }
            else if (condition.DataValueType == RuleDataValue.IsWet)
            {
                // Wet is the opposite of the dry test, except that during the dry-loading pass it
                // always fails.
                double wetTolerance = BlastContext.Context.SPDesignData.HoleDefaults.HoleTypes[dataSource.HoleType].WetStateTolerance;

                //Wet if Amt water or wet sides (and not applying Dry Loadings)
                Applies = ((Water > wetTolerance) || (WetSide > 0)) && !dryLoading;
            }
            else
            {
                double? DataValue = GetNumericData(dataSource, condition.DataValueType, dryLoading);
                // A null value makes the condition fail. Hole angles arrive in radians and are
                // compared in degrees, so 0.5236 becomes about 30.
                if (DataValue.HasValue)
                {
                    //
                    //Special cases
                    //
                    if (condition.DataValueType == RuleDataValue.HoleAngle)
                    {
                        //convert radians to degrees
                        DataValue = DataValue / Math.PI * 180d;
                    }

                    double ConditionValue = 0.0;//the condition value is a string so needs to be converted
                    // The condition value is stored as text and parsed here as a double for every
                    // numeric comparison.
                    CalnozaUtils.TryParseDoubleAU(condition.Value, out ConditionValue);

                    if (condition.DataValueType == RuleDataValue.AverageProfile
                        || condition.DataValueType == RuleDataValue.MinProfile
                        || condition.DataValueType == RuleDataValue.MaxProfile)
                    {
                        // Profile statistics below zero make the condition fail, whatever
                        // comparison it uses.
                        if (DataValue < 0)
                        {
                            return false;//dont' test
                        }
                    }

                    if (condition.ConditionType == RuleCondition.rcEqual)
                    {
                        // Equality allows an absolute difference under 0.001, so 2.0005 equals 2.
                        Applies = Math.Abs(DataValue.Value - ConditionValue) < 0.001;
                    }
                    else if (condition.ConditionType == RuleCondition.rcLessThan)
                    {
                        // Less-than also admits values up to 0.001 above the limit, so a limit of
                        // 5 accepts 5.0005, while greater-than stays strict and rejects 5.
                        Applies = DataValue < ConditionValue + 0.001;
                    }
                    else
                    {
                        //Use strictly greater than but need to get above 
                        // upper depth than start depth
                        Applies = DataValue > ConditionValue;
                    }
                }
            }

            return Applies;

        }

        /// <summary>
        /// Returns the length of the segment between two intercepts, clipped to the hole. Negative
        /// starts count as 0 and an end above the start collapses the segment to 0. Example: 3, 8,
        /// length 6 gives 6 - 3 = 3; 5, 2, length 10 gives 0.
        /// </summary>
        private double GetAB(double inter1, double inter2, double length)
        {
            double A = 0;
            if (inter1 > 0)
            {
                A = inter1;
            }
            if (A > length)
            {
                A = length;
            }
            double B = A;
            if (inter2 > A)
            {
                B = inter2;
            }
            if (B > length)
            {
                B = length;
            }
            return B - A;
        }
        /// <summary>
        /// Get the numeric data specified by the data type
        /// </summary>
        /// <param name="dataSource">source of the hold data</param>
        /// <param name="dataType">Data value function to execute to get result</param>
        /// <returns>numeric value of the required data</returns>
        private double? GetNumericData(ILoadingRulesHoleData dataSource, RuleDataValue dataType, bool dryLoading)
        {
            // Maps each data type to a value from the hole. Intercepts are numbered 1 to 24, the
            // "Toe" variants subtract the hole length, and segment lengths come from GetAB. A data
            // type not listed returns 0.0 rather than null.
            switch (dataType)
            {
                case RuleDataValue.AvHoleBurden:
                    return dataSource.Burden;
                case RuleDataValue.AvHoleSpacing:
                    return dataSource.Spacing;
                case RuleDataValue.BackFill:
                    return dataSource.Backfill;
                case RuleDataValue.BenchHeight:
                    return dataSource.Grade;
                case RuleDataValue.HoleAngle:
                    return dataSource.Angle;
                case RuleDataValue.HoleArea:
                    return dataSource.HoleArea;
                case RuleDataValue.HoleDiameter:
                    return dataSource.Diameter;
                case RuleDataValue.Temperature:
                    return dataSource.Temperature;
                case RuleDataValue.SpecificEnergy:
                    return dataSource.SpecificEnergy;
                case RuleDataValue.HoleLength:
                    // Backfill is excluded, so a 12 m hole with 2 m of backfill tests as 10.
                    return dataSource.Length - dataSource.Backfill;
                case RuleDataValue.HoleType:
                    return (double)dataSource.HoleType;
                case RuleDataValue.InterceptA:
                    return dataSource.GetIntercept(1);
                case RuleDataValue.InterceptAToe:
                    // A toe value is the intercept minus the hole length: an intercept at 8 in a
                    // 10 m hole gives -2.
                    return dataSource.GetIntercept(1) - dataSource.Length;
                case RuleDataValue.InterceptB:
                    return dataSource.GetIntercept(2);
                case RuleDataValue.InterceptBToe:
                    return dataSource.GetIntercept(2) - dataSource.Length;
                case RuleDataValue.InterceptC:
                    return dataSource.GetIntercept(3);
                case RuleDataValue.InterceptCToe:
                    return dataSource.GetIntercept(3) - dataSource.Length;
                case RuleDataValue.InterceptD:
                    return dataSource.GetIntercept(4);
                case RuleDataValue.InterceptDToe:
                    return dataSource.GetIntercept(4) - dataSource.Length;
                case RuleDataValue.InterceptE:
                    return dataSource.GetIntercept(5);
                case RuleDataValue.InterceptEToe:
                    return dataSource.GetIntercept(5) - dataSource.Length;
                case RuleDataValue.InterceptF:
                    return dataSource.GetIntercept(6);
                case RuleDataValue.InterceptFToe:
                    return dataSource.GetIntercept(6) - dataSource.Length;
                case RuleDataValue.InterceptG:
                    return dataSource.GetIntercept(7);
                case RuleDataValue.InterceptGToe:
                    return dataSource.GetIntercept(7) - dataSource.Length;
                case RuleDataValue.InterceptH:
                    return dataSource.GetIntercept(8);
                case RuleDataValue.InterceptHToe:
                    return dataSource.GetIntercept(8) - dataSource.Length;
                case RuleDataValue.InterceptI:
                    return dataSource.GetIntercept(9);
                case RuleDataValue.InterceptIToe:
                    return dataSource.GetIntercept(9) - dataSource.Length;
                case RuleDataValue.InterceptJ:
                    return dataSource.GetIntercept(10);
                case RuleDataValue.InterceptJToe:
                    return dataSource.GetIntercept(10) - dataSource.Length;
                case RuleDataValue.InterceptK:
                    return dataSource.GetIntercept(11);
                case RuleDataValue.InterceptKToe:
                    return dataSource.GetIntercept(11) - dataSource.Length;
                case RuleDataValue.InterceptL:
                    return dataSource.GetIntercept(12);
                case RuleDataValue.InterceptLToe:
                    return dataSource.GetIntercept(12) - dataSource.Length;
                case RuleDataValue.InterceptM:
                    return dataSource.GetIntercept(13);
                case RuleDataValue.InterceptN:
                    return dataSource.GetIntercept(14);
                case RuleDataValue.InterceptO:
                    return dataSource.GetIntercept(15);
                case RuleDataValue.InterceptP:
                    return dataSource.GetIntercept(16);
                case RuleDataValue.InterceptQ:
                    return dataSource.GetIntercept(17);
                case RuleDataValue.InterceptR:
                    return dataSource.GetIntercept(18);
                case RuleDataValue.InterceptS:
                    return dataSource.GetIntercept(19);
                case RuleDataValue.InterceptT:
                    return dataSource.GetIntercept(20);
                case RuleDataValue.InterceptU:
                    return dataSource.GetIntercept(21);
                case RuleDataValue.InterceptV:
                    return dataSource.GetIntercept(22);
                case RuleDataValue.InterceptW:
                    return dataSource.GetIntercept(23);
                case RuleDataValue.InterceptX:
                    return dataSource.GetIntercept(24);
                case RuleDataValue.InterceptMToe:
                    return dataSource.GetIntercept(13) - dataSource.Length;
                case RuleDataValue.InterceptNToe:
                    return dataSource.GetIntercept(14) - dataSource.Length;
                case RuleDataValue.InterceptOToe:
                    return dataSource.GetIntercept(15) - dataSource.Length;
                case RuleDataValue.InterceptPToe:
                    return dataSource.GetIntercept(16) - dataSource.Length;
                case RuleDataValue.InterceptQToe:
                    return dataSource.GetIntercept(17) - dataSource.Length;
                case RuleDataValue.InterceptRToe:
                    return dataSource.GetIntercept(18) - dataSource.Length;
                case RuleDataValue.InterceptSToe:
                    return dataSource.GetIntercept(19) - dataSource.Length;
                case RuleDataValue.InterceptTToe:
                    return dataSource.GetIntercept(20) - dataSource.Length;
                case RuleDataValue.InterceptUToe:
                    return dataSource.GetIntercept(21) - dataSource.Length;
                case RuleDataValue.InterceptVToe:
                    return dataSource.GetIntercept(22) - dataSource.Length;
                case RuleDataValue.InterceptWToe:
                    return dataSource.GetIntercept(23) - dataSource.Length;
                case RuleDataValue.InterceptXToe:
                    return dataSource.GetIntercept(24) - dataSource.Length;
                case RuleDataValue.FirstIntercept:
                    return dataSource.GetFirstInterceptBelowCollar();
                case RuleDataValue.MaterialType:
                    return dataSource.MaterialType;
                case RuleDataValue.RevRowNumber:
                    return dataSource.RevRowNum;
                case RuleDataValue.RowNumber:
                    return dataSource.RowNum;
                // Segment n runs from intercept n-1 to intercept n, with the first segment
                // starting at the collar (0).
                case RuleDataValue.SegLength1: return GetAB(0, dataSource.GetIntercept(1), dataSource.Length);
                case RuleDataValue.SegLength2: return GetAB(dataSource.GetIntercept(1), dataSource.GetIntercept(2), dataSource.Length);
                case RuleDataValue.SegLength3: return GetAB(dataSource.GetIntercept(2), dataSource.GetIntercept(3), dataSource.Length);
                case RuleDataValue.SegLength4: return GetAB(dataSource.GetIntercept(3), dataSource.GetIntercept(4), dataSource.Length);
                case RuleDataValue.SegLength5: return GetAB(dataSource.GetIntercept(4), dataSource.GetIntercept(5), dataSource.Length);
                case RuleDataValue.SegLength6: return GetAB(dataSource.GetIntercept(5), dataSource.GetIntercept(6), dataSource.Length);
                case RuleDataValue.SegLength7: return GetAB(dataSource.GetIntercept(6), dataSource.GetIntercept(7), dataSource.Length);
                case RuleDataValue.SegLength8: return GetAB(dataSource.GetIntercept(7), dataSource.GetIntercept(8), dataSource.Length);
                case RuleDataValue.SegLength9:
                    // Without the 12- or 24-intercept features, segment 9 runs from intercept 8 to
                    // the end of the hole; segment 13 is handled the same way from intercept 12.
                    if (SPFeatures.Allow12Intercepts || SPFeatures.Allow24Intercepts)
                    {
                        return GetAB(dataSource.GetIntercept(8), dataSource.GetIntercept(9), dataSource.Length);
                    }
                    else
                    {
                        return GetAB(dataSource.GetIntercept(8), dataSource.Length, dataSource.Length);
                    }
                case RuleDataValue.SegLength10: return GetAB(dataSource.GetIntercept(9), dataSource.GetIntercept(10), dataSource.Length);
                case RuleDataValue.SegLength11: return GetAB(dataSource.GetIntercept(10), dataSource.GetIntercept(11), dataSource.Length);
                case RuleDataValue.SegLength12: return GetAB(dataSource.GetIntercept(11), dataSource.GetIntercept(12), dataSource.Length);
                case RuleDataValue.SegLength13:
                    if (SPFeatures.Allow12Intercepts || SPFeatures.Allow24Intercepts)
                    {
                        return GetAB(dataSource.GetIntercept(12), dataSource.GetIntercept(13), dataSource.Length);
                    }
                    else
                    {
                        return GetAB(dataSource.GetIntercept(12), dataSource.Length, dataSource.Length);
                    }
                case RuleDataValue.SegLength14: return GetAB(dataSource.GetIntercept(13), dataSource.GetIntercept(14), dataSource.Length);
                case RuleDataValue.SegLength15: return GetAB(dataSource.GetIntercept(14), dataSource.GetIntercept(15), dataSource.Length);
                case RuleDataValue.SegLength16: return GetAB(dataSource.GetIntercept(15), dataSource.GetIntercept(16), dataSource.Length);
                case RuleDataValue.SegLength17: return GetAB(dataSource.GetIntercept(16), dataSource.GetIntercept(17), dataSource.Length);
                case RuleDataValue.SegLength18: return GetAB(dataSource.GetIntercept(17), dataSource.GetIntercept(18), dataSource.Length);
                case RuleDataValue.SegLength19: return GetAB(dataSource.GetIntercept(18), dataSource.GetIntercept(19), dataSource.Length);
                case RuleDataValue.SegLength20: return GetAB(dataSource.GetIntercept(19), dataSource.GetIntercept(20), dataSource.Length);
                case RuleDataValue.SegLength21: return GetAB(dataSource.GetIntercept(20), dataSource.GetIntercept(21), dataSource.Length);
                case RuleDataValue.SegLength22: return GetAB(dataSource.GetIntercept(21), dataSource.GetIntercept(22), dataSource.Length);
                case RuleDataValue.SegLength23: return GetAB(dataSource.GetIntercept(22), dataSource.GetIntercept(23), dataSource.Length);
                case RuleDataValue.SegLength24: return GetAB(dataSource.GetIntercept(23), dataSource.GetIntercept(24), dataSource.Length);
                case RuleDataValue.SegLength25: return GetAB(dataSource.GetIntercept(24), dataSource.Length, dataSource.Length);
                // Both wet measures read 0 during the dry-loading pass, which is how dry rules see
                // a hole as dry.
                case RuleDataValue.WaterColLength: return dryLoading ? 0 : dataSource.AmtWater ?? 0;
                case RuleDataValue.WetSideLen: return dryLoading ? 0 : dataSource.WetSides ?? 0;
                case RuleDataValue.MaxProfile:
                    // All three statistics are fetched on each call and only the requested one is
                    // returned.
                    double max; double min; double avg;
                    dataSource.GetProfileStats(out max, out min, out avg);
                    return max;
                case RuleDataValue.MinProfile:
                    dataSource.GetProfileStats(out max, out min, out avg);
                    return min;
                case RuleDataValue.AverageProfile:
                    dataSource.GetProfileStats(out max, out min, out avg);
                    return avg;
                default:  // Should never happen
                    return 0.0;
            }
        }
        /// <summary>
        /// Get the numeric data specified by the data type
        /// </summary>
        /// <param name="dataSource">source of the hold data</param>
        /// <param name="dataType">Data value function to execute to get result</param>
        /// <returns>numeric value of the required data</returns>
        private string GetStringData(ILoadingRulesHoleData dataSource, RuleDataValue dataType)
        {
            // Only HoleID has text data; any other type returns an empty string.
            if (dataType == RuleDataValue.HoleID)
            {
                return dataSource.HoleID;
            }
            else
            {
                return "";
            }
        }


        #endregion

        #region IXmlSerializable Members

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            // No schema is provided.
            return null;
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            // The reader must be an XmlExtendedReader; with any other reader the cast gives null
            // and the first read throws.
            XmlExtendedReader xreader = reader as XmlExtendedReader;
            this._DryBuffer = xreader.ReadDouble("DryBuffer");
            this._UseAltBackfill = xreader.ReadBool("UseAltBackfill");
            this._MergeDryLoading = xreader.ReadBool("MergeDryLoading");
            xreader.ReadList("Rules", _Rules);
            this._BackfillRID = xreader.ReadString("BackfillRID");
            // A backfill ID that is missing or starts with "EXPL" is replaced with the standard
            // backfill product ID; the alternate ID below gets the same treatment.
            if (string.IsNullOrEmpty(this._BackfillRID) || this._BackfillRID.StartsWith("EXPL"))
            {
                this._BackfillRID = ExplResource.GRID_BACKFILL; //old value @"EXPL\\SEGREGANT"
            }
            this._AltBackfillRID = xreader.ReadString("AltBackfillRID");
            if (string.IsNullOrEmpty(this._AltBackfillRID) || this._AltBackfillRID.StartsWith("EXPL"))
            {
                this._AltBackfillRID = ExplResource.GRID_BACKFILL; //old value @"EXPL\\SEGREGANT"
            }
            // A missing MergeLikeDecks entry defaults to true, the same fallback the constructor
            // uses.
            this._MergeLikeDecks = xreader.ReadBool("MergeLikeDecks", true);
            // Reads the single legacy profile slot, which WriteXml always writes as null; it
            // matters only for files that hold a real object there.
            MwdProfileAlternative ProfileLegacy = (MwdProfileAlternative)xreader.ReadObjectValue("ProfileAlternative");

            this._InitiationRules = (InitiationRules)xreader.ReadObjectValue("InitiationRules");
            // Files without initiation rules or GUI rules get empty sets, so later code can use
            // both without null checks.
            if (this._InitiationRules == null)//back back compatibility
            {
                this._InitiationRules = new InitiationRules();
            }
            this._UseGUIRules = xreader.ReadBool("UseGUIRules", false);
            this._LoadingRules = (LoadingRules)xreader.ReadObjectValue("GUILoadingRules");
            if (this._LoadingRules == null)//back back compatibility
            {
                this._LoadingRules = new LoadingRules();
            }
            this._MinDeckLength = xreader.ReadDouble("MinDeckLength");
            this._MinWetSidesDeckLength = xreader.ReadDouble("MinWSDeckLength");

            // The constructor's default alternative is cleared first, so a file that holds no list
            // leaves the list empty unless the legacy slot fills it.
            _ProfileAlternatives.Clear();
            xreader.ReadList("ProfileAlternatives", _ProfileAlternatives);

            //for versions prior to 6.2.4.5 create a profile from the single legacy profile rule
            if ((_ProfileAlternatives.Count == 0) && (ProfileLegacy != null))
            {
                // The legacy profile becomes the sole default alternative "1". If it was in use,
                // every legacy and GUI rule is pointed at it.
                ProfileLegacy.Name = "1";
                ProfileLegacy.IsDefault = true;
                _ProfileAlternatives.Add(ProfileLegacy);
                if (ProfileLegacy.InUse)//previous rules were applicable
                {
                    foreach (HoleLoadingRule aRule in _Rules)
                    {
                        aRule.ProfileLoading = ProfileLegacy;
                    }
                    foreach (HoleLoadingRule2 aRule in _LoadingRules.Rules)
                    {
                        aRule.ProfileAlternative = ProfileLegacy;
                    }
                }
            }
            //ProfileLoading only correctly set for versions prior to 6.6.9
            if (_ProfileAlternatives.Count > 0)
            {
                // If an alternative is in use but no legacy rule refers to one, each rule without
                // a valid profile loading is given the first alternative.
                if (_ProfileAlternatives.Any(p => p.InUse))
                {
                    if (!_Rules.Any(x => x.ProfileLoading != null))
                    {
                        foreach (HoleLoadingRule aRule in _Rules)
                        {
                            if (!aRule.ValidProfileLoading)
                            {
                                aRule.ProfileLoading = _ProfileAlternatives[0];
                            }
                        }
                    }
                }
            }
            this._MinProfileDeckLength = xreader.ReadDouble("MinProfileDeckLength");
            // A NewVersion of 1 means GUILoadingRules2 follows, and the GUI rules read from it
            // replace those read earlier.
            int version = xreader.ReadInt("NewVersion", 0);
            if (version == 1)
            {
                this._LoadingRules = (LoadingRules)xreader.ReadObjectValue("GUILoadingRules2");
            }
        }



        public void WriteXml(System.Xml.XmlWriter writer)
        {
            // The writer must be an XmlExtendedWriter; fields are written in the order ReadXml
            // reads them.
            XmlExtendedWriter xwriter = writer as XmlExtendedWriter;
            xwriter.WriteValue("DryBuffer", _DryBuffer);
            xwriter.WriteValue("UseAltBackfill", _UseAltBackfill);
            xwriter.WriteValue("MergeDryLoading", _MergeDryLoading);
            xwriter.WriteList("Rules", this._Rules);
            xwriter.WriteValue("BackfillRID", _BackfillRID);
            xwriter.WriteValue("AltBackfillRID", _AltBackfillRID);
            xwriter.WriteValue("MergeLikeDecks", _MergeLikeDecks);
            // A null is written in the legacy slot so ReadXml's read sequence stays aligned.
            xwriter.WriteValue("ProfileAlternative", null); //prior to 6.2.4.5 only one profile available
            xwriter.WriteValue("InitiationRules", this._InitiationRules);
            // Writing also seeds the backfill preferences when none are stored and this instance
            // has a non-empty ID.
            if (PreferenceMgr.UserData.asString(PREF_NODENAME + "/" + PREF_BACKFILL_RID, "") == "" && _BackfillRID != "")
            {
                PreferenceMgr.UserData.SetValue(PREF_NODENAME + "/" + PREF_BACKFILL_RID, this._BackfillRID);
            }
            if (PreferenceMgr.UserData.asString(PREF_NODENAME + "/" + PREF_ALTBACKFILL_RID, "") == "" && _AltBackfillRID != "")
            {
                PreferenceMgr.UserData.SetValue(PREF_NODENAME + "/" + PREF_ALTBACKFILL_RID, this._AltBackfillRID);
            }
            xwriter.WriteValue("UseGUIRules", _UseGUIRules);
            xwriter.WriteValue("GUILoadingRules", this._LoadingRules);
            xwriter.WriteValue("MinDeckLength", this._MinDeckLength);
            xwriter.WriteValue("MinWSDeckLength", this._MinWetSidesDeckLength);
            xwriter.WriteList("ProfileAlternatives", this._ProfileAlternatives);
            xwriter.WriteValue("MinProfileDeckLength", this._MinProfileDeckLength);
            // The GUI rules are written twice, once under the original name and once after
            // NewVersion 1, so files can be read by both the older and the newer read sequence.
            xwriter.WriteValue("NewVersion", 1);

            xwriter.WriteValue("GUILoadingRules2", this._LoadingRules);
        }

        #endregion

        #region ICloneable Members

        public object Clone()
        {
            // The clone starts from constructor defaults and AssignData then deep-copies the rules
            // into it.
            OldHoleLoadingRules clone = new OldHoleLoadingRules();
            clone.AssignData(this, UndoManager.AssignDataType.Undo);

            return clone;
        }

        #endregion

        #region IUndoDataObject Members

        public System.Collections.IList Collection
        {
            // There is no collection to expose; the setter ignores assignments.
            get { return null; }
            set { /* do nothing */ }
        }

        /// <summary>
        /// Makes a deep copy of all the important fields
        /// </summary>
        public void AssignData(object anObj, UndoManager.AssignDataType assignType)
        {
            // Throws ArgumentException for anything other than this type, including null.
            OldHoleLoadingRules assignFrom = anObj as OldHoleLoadingRules;
            if (assignFrom == null)
            {
                throw new ArgumentException("Attempted AssignData from non HoleLoadingRules object");
            }


            //
            // And now do a deep copy of this list of HoleLoadingRule objects

            this._BackfillRID = assignFrom._BackfillRID;
            this._AltBackfillRID = assignFrom._AltBackfillRID;
            this._DryBuffer = assignFrom._DryBuffer;
            this._UseAltBackfill = assignFrom._UseAltBackfill;
            this._MergeDryLoading = assignFrom._MergeDryLoading;
            this._MergeLikeDecks = assignFrom._MergeLikeDecks;
            // The rule lists, initiation rules and GUI rules are replaced with copies, so the
            // source and this instance share no rule objects afterwards.
            this._Rules = assignFrom._Rules.DeepCloneList();
            this._InitiationRules = (InitiationRules)assignFrom._InitiationRules.Clone();
            this._UseGUIRules = assignFrom._UseGUIRules;
            this._LoadingRules = (LoadingRules)assignFrom._LoadingRules.Clone();
            this._MinDeckLength = assignFrom._MinDeckLength;
            this._MinWetSidesDeckLength = assignFrom._MinWetSidesDeckLength;

            this._ProfileAlternatives = assignFrom._ProfileAlternatives.DeepCloneList();
            // Source alternatives are paired with their clones by index, and rule references are
            // then repointed. A rule pointing at alternative 2 of the source ends up pointing at
            // clone 2; a reference not in the map is kept. The same instance appearing twice in
            // the source list makes Add throw.
            Dictionary<MwdProfileAlternative, MwdProfileAlternative> dict = new Dictionary<MwdProfileAlternative, MwdProfileAlternative>();
            for (int i = 0; i < this._ProfileAlternatives.Count; i++)
            {
                dict.Add(assignFrom._ProfileAlternatives[i], this._ProfileAlternatives[i]);
            }
            //profile alternative references in new _LoadingRules need to be replaced
            foreach (HoleLoadingRule2 aRule in this._LoadingRules.Rules)
            {
                if ((aRule.ProfileAlternative != null) && dict.ContainsKey(aRule.ProfileAlternative))
                {
                    aRule.ProfileAlternative = dict[aRule.ProfileAlternative];
                }
            }
            foreach (HoleLoadingRule aRule in this._Rules)
            {
                if ((aRule.ProfileLoading != null) && dict.ContainsKey(aRule.ProfileLoading))
                {
                    aRule.ProfileLoading = dict[aRule.ProfileLoading];
                }
            }
            this._MinProfileDeckLength = assignFrom._MinProfileDeckLength;

        }

        public void Link()
        {
        }

        public void Unlink()
        {
        }

        public void MarkEdit()
        {
        }

        public void Invalidate(UndoOperation.UndoOperationType uType)
        {
        }

        public int UndoSize()
        {
            // Reports a fixed undo size of 1.
            return 1;
        }

        #endregion

        #region IModuleAppSettings Members

        public IModuleAppSettingsPage CreateSettingsPage(string name)
        {
            // Returns the preferences page whatever name is passed.
            return new ucLoadingRulesPrefs();
        }

        public ModuleAppSettingsItem[] GetSettingPageNames()
        {
            // The settings page is offered only with the advanced loading rules feature; otherwise
            // an empty array is returned.
            if (SPFeatures.AdvLoadingRules)
            {
                ModuleAppSettingsItem[] pages = new ModuleAppSettingsItem[1];
                pages[0].PageName = OPTION_PAGE_OLR;
                pages[0].DataContainer = this;
                return pages;
            }
            else
            {
                return new ModuleAppSettingsItem[] { };
            }
            
        }
        #endregion

        /// <summary>
        /// Update consumption when a hole data is merged.
        /// </summary>
        /// <param name="consumption"></param>
        public void UpdateConsumption(RMConsumption consumption)
        {
            // Passes the consumption object to every legacy rule template; GUI and initiation
            // rules are not visited here.
            foreach (HoleLoadingRule aRule in _Rules)
            {
                aRule.Loading.UpdateConsumption(consumption);
            }
        }

        public void EnsureOnlyOneDefaultProfileRule()
        {
            // Keeps the first default alternative and clears later ones, and sets the first entry
            // if none is default. For example [no, yes, yes] becomes [no, yes, no] and [no, no]
            // becomes [yes, no]. An empty list gets the single default "1".
            bool defaultExists = false;
            if (_ProfileAlternatives.Count == 0)
            {
                _ProfileAlternatives.Add(new MwdProfileAlternative() { Name = "1", IsDefault = true });
                return;
            }
            foreach (var x in _ProfileAlternatives)
            {
                if (defaultExists)
                {
                    x.IsDefault = false;
                }
                else if (x.IsDefault)
                {
                    defaultExists = true;
                }
            }
            if (!defaultExists)
            {
                _ProfileAlternatives[0].IsDefault = true;
            }
        }
    }
}
