/*
 * Holds two sorted lists of hole loading rules, ordinary and strata, and builds a HoleLoading for
 * a hole from the first rule that fits it. ApplyLoadingRules tries strata rules first, which load
 * the hole segment by segment between its intercepts. It then falls back to ordinary rules matched
 * on diameter, temperature, hole type, material, water and height, and last of all to an empty
 * hole with backfill. Both matched paths end in ApplyFinishingRules for the profile, SDOB,
 * short-deck and limit passes. Each rule keeps a back-reference to the list that owns it, so every
 * add, read, clone or assign resets that reference.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Calnoza.Utils;
using Calnoza.Utils.IO;
using Calnoza.WinForms;
using Galmevo.CommonDesign.Properties;
using Galmevo.RMLibrary;
using Galmevo.RMLibrary.Classes;
using QuateLio;
using static QuateLio.UndoManager;
using Galmevo.CommonDesign.Interfaces;


namespace Galmevo.CommonDesign.Classes
{
    [XSerializable]
    public class LoadingRules : IXmlSerializable, ICloneable, IUndoDataObject
    {
        private List<HoleLoadingRule2> _Rules = new List<HoleLoadingRule2>();
        /// <summary>
        /// Carried through XML as StrataMode and copied by AssignData alongside the two lists.
        /// </summary>
        private bool _EnableStrataLoading;
        private List<HoleLoadingRule2> _StrataRules = new List<HoleLoadingRule2>();

        public List<HoleLoadingRule2> Rules
        {
            get { return _Rules; }
        }

        public List<HoleLoadingRule2> StrataRules
        {
            get { return _StrataRules; }
        }

        /// <summary>
        /// Always reads as null, and the setter discards whatever it is given.
        /// </summary>
        public IList Collection
        {
            get { return null; }
            set { }
        }

        public LoadingRules()
        {
            _Rules = new List<HoleLoadingRule2>();
            _StrataRules = new List<HoleLoadingRule2>();
        }

        public void Clear(bool strata)
        {
            if (strata)
            {
                _StrataRules.Clear();
            }
            else
            {
                _Rules.Clear();
            }
        }

        /// <summary>
        /// Returns false and leaves the list unchanged when List.Contains already finds the rule.
        /// Otherwise the rule gets its back-reference to Rules and the list is re-sorted.
        /// HoleLoadingRule2's ordering therefore decides where the rule sits and which rule
        /// ApplyLoadingRules tries first.
        /// </summary>
        public bool AddRule(HoleLoadingRule2 newRule)
        {
            if (_Rules.Contains(newRule))
            {
                return false;
            }
            _Rules.Add(newRule);
            newRule.Rules = Rules;
            _Rules.Sort();
            return true;
        }

        /// <summary>
        /// Works like AddRule but on the strata list, so the back-reference points at StrataRules.
        /// </summary>
        public bool AddStrataRule(HoleLoadingRule2 newRule)
        {
            if (_StrataRules.Contains(newRule))
            {
                return false;
            }
            _StrataRules.Add(newRule);
            newRule.Rules = StrataRules;
            _StrataRules.Sort();
            return true;
        }

        /// <summary>
        /// Valid indexes are 0 to Count-1; anything else, including any index on an empty list,
        /// returns false. RemoveAt keeps the remaining order, so no re-sort follows.
        /// </summary>
        public bool DeleteRule(int iRule)
        {
            if (iRule < 0 || iRule > Rules.Count - 1)
            {
                return false;
            }
            _Rules.RemoveAt(iRule);
            return true;
        }

        /// <summary>
        /// Uses the same bounds rule as DeleteRule, applied to the strata list.
        /// </summary>
        public bool DeleteStrataRule(int iRule)
        {
            if (iRule < 0 || iRule > StrataRules.Count - 1)
            {
                return false;
            }
            _StrataRules.RemoveAt(iRule);
            return true;
        }

        public void Sort()
        {
            _Rules.Sort();
            _StrataRules.Sort();
        }

        /// <summary>
        /// Passes the manager to every rule in both lists, ordinary first and then strata.
        /// </summary>
        public void FindProductSubstitutions(RMProductSubstitutions substitutionMgr)
        {
            //Clear removals and find first substitute for any products with no material rid
            foreach (HoleLoadingRule2 rule in _Rules)
            {
                rule.FindProductSubstitutions(substitutionMgr);
            }
            foreach (HoleLoadingRule2 rule in _StrataRules)
            {
                rule.FindProductSubstitutions(substitutionMgr);
            }
        }

        public void SwapProducts(string fromRID, string toRID, int irule, bool strata)
        {
            //Only one Substitution per product can be swapped
            var RID = toRID;
            // The literal "\\\\" is two backslashes; only the part before them names the resource,
            // so for example "P12\\3" is looked up as "P12".
            if (RID.Contains("\\\\"))
            {
                //remove sub number (on primed details)
                RID = toRID.Substring(0, RID.IndexOf("\\\\"));
            }
            var resource = BlastContext.Context.Resources.GetResource(RID);
            RMISSelector selector = null;
            if (resource is ISResource)
            {
                // The selector is looked up with the full toRID, suffix included, and only for
                // ISResource results; any other resource is swapped with a null selector.
                selector = BlastContext.Context.Resources.GetSelector(toRID, true);
            }
            // An index inside the chosen list swaps in that one rule only. An irule of -1 swaps in
            // every rule of both lists regardless of strata, and any other value does nothing.
            if (irule > -1 && irule < (strata ? _StrataRules.Count : _Rules.Count))
            {
                if (strata)
                {
                    _StrataRules[irule].SwapProducts(fromRID, resource, selector);
                }
                else
                {
                    _Rules[irule].SwapProducts(fromRID, resource, selector);
                }
            }
            else if (irule == -1)
            {
                foreach (HoleLoadingRule2 rule in _Rules)
                {
                    rule.SwapProducts(fromRID, resource, selector);
                }
                foreach (HoleLoadingRule2 rule in _StrataRules)
                {
                    rule.SwapProducts(fromRID, resource, selector);
                }
            }
        }

        /// <summary>
        /// Passes the depth to every rule in both lists.
        /// </summary>
        public void SetMaxDepth(double depth)
        {
            foreach (HoleLoadingRule2 rule in _Rules)
            {
                rule.SetMaxDepth(depth);
            }
            foreach (HoleLoadingRule2 rule in _StrataRules)
            {
                rule.SetMaxDepth(depth);
            }
        }

        /// <summary>
        /// FileMode.Create overwrites an existing file. Any exception is handed to IOExceptionCheck
        /// with the file name rather than escaping directly from here.
        /// </summary>
        public void SaveToFile(string fileName, RMSelectorMgr mgr)
        {
            try
            {
                using (Stream s = new FileStream(fileName, FileMode.Create))
                {
                    SaveToStream(s, mgr);
                    s.Close();
                }
            }
            catch (Exception e)
            {
                IOExceptionCheck.CheckWritingException(e, fileName);
            }
        }

        /// <summary>
        /// The file must already exist (FileMode.Open). Read failures go to IOExceptionCheck the
        /// same way as in SaveToFile.
        /// </summary>
        public void LoadFromFile(string fileName, RMSelectorMgr mgr)
        {
            try
            {
                using (Stream s = new FileStream(fileName, FileMode.Open))
                {
                    LoadFromStream(s, mgr);
                    s.Close();
                }
            }
            catch (Exception e)
            {
                IOExceptionCheck.CheckReadingException(e, fileName);
            }
        }

        /// <summary>
        /// True when any ordinary rule has WaterState 0; strata rules are not inspected, and an
        /// empty list gives false.
        /// </summary>
        public bool HasWaterCondition()
        {
            return Rules.Any(x => x.WaterState == 0);
        }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // The reader is cast to XmlExtendedReader, whose ReadList and ReadBool calls follow.
            // The read order Rules, StrataMode, StrataRules mirrors WriteXml.
            var XmlReader = reader as XmlExtendedReader;

            XmlReader.ReadList("Rules", _Rules);
            // Deserialized rules have no owner yet, so each one is pointed back at the list that
            // now holds it.
            _Rules.ForEach(x => x.Rules = Rules);

            // A missing StrataMode element reads as false.
            _EnableStrataLoading = XmlReader.ReadBool("StrataMode", false);

            XmlReader.ReadList("StrataRules", _StrataRules);
            _StrataRules.ForEach(x => x.Rules = StrataRules);
        }

        public void WriteXml(XmlWriter writer)
        {
            var xmlWriter = writer as XmlExtendedWriter;

            xmlWriter.WriteList("Rules", _Rules);
            xmlWriter.WriteValue("StrataMode", _EnableStrataLoading);
            xmlWriter.WriteList("StrataRules", _StrataRules);
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Builds the copy through AssignData, so the new object gets freshly cloned lists with its
        /// own back-references.
        /// </summary>
        public object Clone()
        {
            var newObject = new LoadingRules();
            newObject.AssignData(this, AssignDataType.Undo);
            return newObject;
        }

        #endregion

        #region IUndoDataObject Members

        /// <summary>
        /// Throws for anything that is not a LoadingRules, and assignType is not consulted. Both
        /// lists are replaced by DeepCloneList results, and each rule is then re-pointed at this
        /// instance's lists.
        /// </summary>
        public void AssignData(object anObj, AssignDataType assignType)
        {
            var item = anObj as LoadingRules;

            if (item == null)
            {
                throw new ArgumentException("Attempted AssignData from non InitiationRules object");
            }

            _Rules = item._Rules.DeepCloneList();
            _Rules.ForEach(x => x.Rules = Rules);

            _EnableStrataLoading = item._EnableStrataLoading;

            _StrataRules = item._StrataRules.DeepCloneList();
            _StrataRules.ForEach(x => x.Rules = StrataRules);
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

        public void Invalidate(UndoOperation.UndoOperationType utype)
        {
        }

        public int UndoSize()
        {
            return 1;
        }

        #endregion

        /// <summary>
        /// Writes the selector manager under Resources before the rules under Rules, inside an
        /// InitiationRules root; LoadFromStream reads them in that order. The writer is flushed but
        /// the stream is not closed here, so the caller keeps ownership of it.
        /// </summary>
        public void SaveToStream(Stream s, RMSelectorMgr mgr)
        {
            var writer = new XmlExtendedWriter(s, Encoding.UTF8)
            {
                XmlRootName = "InitiationRules",
                Description = "Initiation rules"
            };

            writer.BeginDoc();

            writer.WriteValue("Resources", mgr);
            writer.WriteValue("Rules", this);

            writer.EndDoc();
            writer.Flush();
        }

        public void LoadFromStream(Stream s, RMSelectorMgr mgr)
        {
            var reader = new XmlExtendedReader(s);
            // The default classes from this assembly and from the resource library are registered
            // so the reader can create the rule and manager types it meets.
            reader.AddDefaultClasses(GetType().Assembly);
            reader.AddDefaultClasses(typeof(RMResourceMgr).Assembly);
            // The reader root name matches the "InitiationRules" root that SaveToStream writes.
            reader.XmlRootName = "InitiationRules";

            reader.BeginDoc();

            var mana = (RMSelectorMgr)reader.ReadObjectValue("Resources");
            var rules = (LoadingRules)reader.ReadObjectValue("Rules");

            reader.EndDoc();

            // The loaded manager is packed and then merged into the caller's mgr, so the rules can
            // then be re-pointed at mgr instead of the temporary manager.
            mana.Pack();

            mgr.MergeSelectorsAndResources(mana);

            rules.SetNewManager(mgr);

            // The caller keeps this same LoadingRules instance; only its contents are replaced by
            // copies of the loaded rules.
            AssignData(rules, AssignDataType.Undo);
        }

        private void SetNewManager(RMSelectorMgr mgr)
        {
            // Both ordinary and strata rules are re-pointed at the new manager.
            foreach (var rule in _Rules)
            {
                rule.SetNewManager(mgr);
            }
            foreach (var rule in _StrataRules)
            {
                rule.SetNewManager(mgr);
            }
        }

        #region ProductLoading
        /// <summary>
        /// Returns true when a strata or ordinary rule was applied, or when no rule matched but the
        /// hole has backfill to add. It returns false only when nothing matched and Backfill is not
        /// positive. backFillRID names the backfill product added on the strata and empty paths and
        /// passed to SetLoading on the ordinary path.
        /// </summary>
        public bool ApplyLoadingRules(ILoadingRulesHoleData hole, HoleLoading loading, string backFillRID)
        {
            var firstIntercept = 0;
            var lastIntercept = 0;
            var firstTrim = 0;
            MwdProfileAlternative profileRule = null;

            // Intercept numbers are 1-based. For example, with intercepts at 5, 12 and 30 in a
            // hole 20 long, firstIntercept is 1, lastIntercept is 2 and firstTrim is 3.
            for (var i = 0; i < CDDefinitions.MAX_INTERCEPTS; i++)
            {
                var d = hole.GetIntercept(i + 1);
                if (d > 0 && d <= hole.Length)
                {
                    if (firstIntercept == 0) firstIntercept = i + 1;
                    lastIntercept = i + 1;
                }

                if (d > hole.Length && firstTrim == 0) firstTrim = i + 1;
            }

            // When no intercept lies inside the hole but one lies beyond it, that stratum becomes
            // both first and last, so a strata rule for it can still match.
            if ((firstIntercept == 0) && (firstTrim > 0))
            {
                firstIntercept = firstTrim;
                lastIntercept = firstTrim;
            }

            // Water tolerance from the design data, used only by the ordinary-rule water test
            // below.
            var wetsides = hole.GetDesignData().WetStateTolerance;

            // Strata rules are considered only when the scan found an intercept inside or beyond
            // the hole.
            if (firstIntercept > 0)
            {
                foreach (var rule in _StrataRules)
                {
                    //First check for diameter restrictions
                    if (rule.MaxDiameter != null && rule.MaxDiameter.Value < hole.Diameter)
                        continue; //no good for this diameter hole
                    // A minimum diameter with no maximum must match within 0.1: a minimum of 89
                    // accepts 89.05 and rejects 89.2.
                    if (rule.MinDiameter != null && rule.MaxDiameter == null &&
                        Math.Abs(rule.MinDiameter.Value - hole.Diameter) > 0.1)
                        continue; //no good for this diameter hole
                    // With both bounds the accepted range is Min < diameter <= Max, so 89 to 115
                    // rejects 89 and accepts 115; the temperature tests use the same half-open
                    // window.
                    if (rule.MinDiameter != null && rule.MaxDiameter != null && rule.MinDiameter.Value >= hole.Diameter)
                        continue; //no good for this diameter hole
                    if (rule.MaxTemperature != null && rule.MaxTemperature.Value < hole.Temperature)
                        continue; //no good for this temperature diameter
                    if (rule.MinTemperature != null && rule.MinTemperature.Value >= hole.Temperature)
                        continue; //no good for this temperature diameter

                    if (rule.HoleType != CDDefinitions.HOLETYPE_ANY && rule.HoleType != hole.HoleType)
                        continue; //no good for this hole type

                    if (rule.MaterialType != CDDefinitions.MATERIALTYPE_ANY &&
                        rule.MaterialType != hole.MaterialType)
                        continue; //no good for this material type

                    // For strata rules, WaterState 1 keeps only dry holes and 0 keeps only wet
                    // holes.
                    if (rule.WaterState != CDDefinitions.HOLEWATER_ANY &&
                        ((rule.WaterState == 1 && hole.IsWet) ||
                         (rule.WaterState == 0 && !hole.IsWet)))
                        continue; //no good for this water state

                    // The start stratum must match exactly. The end must match too, unless the
                    // hole has a single intercept.
                    if (rule.FirstIntercept != firstIntercept)
                        continue; //not the right start strata

                    if (!(rule.LastIntercept == lastIntercept ||
                          firstIntercept == lastIntercept))
                        continue; //not the right end strata
                    //Check for last intercept - want to load down to the interface up to the bottom of the hole
                    if (firstIntercept != firstTrim && lastIntercept < 23 &&
                        hole.GetIntercept(lastIntercept + 1) < 999.9)
                    {
                        // This is skipped when the only intercept is the one beyond the hole. The
                        // added stratum becomes the final segment of the loop below, which runs to
                        // the hole length.
                        lastIntercept++; //Bring in the next strata so that it all gets loaded
                    }

                    // The loading is emptied before the segments are laid in from the collar down.
                    loading.Length = 0;
                    loading.Clear();

                    double currentHoleDepth = 0;
                    var alternates = new List<string>();
                    // Segment istrata runs from intercept istrata (or 0 at the collar) to
                    // intercept istrata+1, and the final one runs to the hole length. For example,
                    // with first 2 and last 3, istrata 1, 2 and 3 use schemes 0, 1 and the last
                    // scheme.
                    for (var istrata = firstIntercept - 1; istrata <= lastIntercept; istrata++)
                    {
                        double topIntercept = 0;
                        var bottomIntercept = hole.Length;
                        if (istrata > 0)
                            topIntercept = hole.GetIntercept(istrata);
                        if (istrata < lastIntercept)
                            bottomIntercept = hole.GetIntercept(istrata + 1);

                        //For first and middle segments, check for min above/below and use alternate if necessary
                        var useSchemeIndex = istrata - firstIntercept + 1;
                        if (istrata == lastIntercept)
                            useSchemeIndex = rule.Schemes.Count - 1;

                        // Defaults to the last alternate, the ELSE case. An earlier alternate wins
                        // when its MinAbove test (skipped for the first segment) and MinBelow test
                        // (skipped for the last) both pass.
                        var useAlternate = rule.Schemes[useSchemeIndex].Alternates.Count - 1;
                        //If we've got more than one alternate they apply in order, last one being an ELSE
                        for (var j = 0; j < rule.Schemes[useSchemeIndex].Alternates.Count - 1; j++)
                        {
                            //Check above
                            if (istrata != firstIntercept - 1 && rule.Schemes[useSchemeIndex].Alternates[j].MinAbove !=
                                null &&
                                topIntercept > rule.Schemes[useSchemeIndex].Alternates[j].MinAbove)
                                continue;
                            //Check below
                            if (istrata != lastIntercept && rule.Schemes[useSchemeIndex].Alternates[j].MinBelow != null &&
                                hole.Length - bottomIntercept >
                                rule.Schemes[useSchemeIndex].Alternates[j].MinBelow)
                                continue;
                            //We're good, put these in alternates and use this one
                            useAlternate = j;
                            alternates.Add(rule.Schemes[useSchemeIndex].Alternates[j].AlternateName);
                            break;
                        }

                        // The collar segment passes 0 as its stratum while the others pass
                        // istrata, so the first scheme is loaded as non-strata.
                        if (useSchemeIndex == 0)
                            rule.Schemes[useSchemeIndex].Alternates[useAlternate].SetLoading(loading,
                                currentHoleDepth,
                                bottomIntercept, 0);
                        else if (istrata == lastIntercept && bottomIntercept <= hole.Length - hole.Backfill)
                            rule.Schemes[useSchemeIndex].Alternates[useAlternate].SetLoading(loading,
                                currentHoleDepth,
                                hole.Length - hole.Backfill, istrata);
                        else
                            rule.Schemes[useSchemeIndex].Alternates[useAlternate].SetLoading(loading,
                                currentHoleDepth,
                                bottomIntercept, istrata);

                        // The next segment starts where this one ended.
                        currentHoleDepth = bottomIntercept;
                        profileRule = rule.ProfileAlternative;
                    }

                    if (loading.Length > hole.Length - hole.Backfill)
                        //safety check, for some reason last strata allows explosives to go too
                        //far up the hole, or design stemming in strata has gone too long, Cut loading off at 
                        //collar - NOTE that backfill will be added again so small risk of overload there
                    {
                        loading.Truncate(hole.Length - hole.Backfill);
                    }

                    // Backfill is added after any truncation, on top of the explosive column.
                    loading.AddBackfill(hole.Backfill, backFillRID);

                    //Get the first strata that the hole needs to be loaded for (for prod rec.)
                    var decktemp = loading.Decks.FirstOrDefault(x => x.Strata > 0);
                    // Falls back to stratum 1 when no deck carries a stratum.
                    if (decktemp != null)
                        loading.FirstIntercept = decktemp.Strata;
                    else
                        loading.FirstIntercept = 1;

                    loading.LoadingType = HoleLoadingType.Design;
                    loading.MwdRulesApplied = false;
                    loading.SdobRulesApplied = false;
                    loading.TemplateName = rule.RuleName;
                    loading.RuleGuid = rule.RuleID;
                    loading.AltTemplateName = "";

                    // Each chosen alternate name is appended with a trailing separator, so
                    // choosing A and then B gives "A|B|".
                    alternates.ForEach(a => loading.AltTemplateName = loading.AltTemplateName + a + "|");

                    loading.NonCosmosRuleApplied = true;
                    hole.RuleApplied();

                    ApplyFinishingRules(loading, hole, profileRule);


                    // The first strata rule that passes all the checks is the only one applied.
                    return true;
                }
            }

            // Ordinary rules are tried in list order and the first one that passes every check is
            // applied.
            foreach (var rule in _Rules)
            {
                //First check for some restrictions
                //no empty rule or leave blank for backfill in the hole
                if (hole.Backfill > 0)
                {
                    // With backfill, DesignLength must exist and exceed scheme 0's MinHeight;
                    // without backfill, the hole length must exceed it.
                    if (hole.DesignLength == null ||
                        hole.DesignLength <= rule.Schemes[0].MinHeight) continue;
                }
                //don't allow empty rule for holes that have a valid length to bottom
                else if (hole.Length <= rule.Schemes[0].MinHeight) continue;
                if (rule.MaxDiameter != null && rule.MaxDiameter.Value < hole.Diameter)
                    continue; //no good for this diameter hole
                if (rule.MinDiameter != null && rule.MaxDiameter == null &&
                    Math.Abs(rule.MinDiameter.Value - hole.Diameter) > 0.1)
                    continue; //no good for this diameter hole
                if (rule.MinDiameter != null && rule.MaxDiameter != null && rule.MinDiameter.Value >= hole.Diameter)
                    continue; //no good for this diameter hole
                if (rule.MaxTemperature != null && rule.MaxTemperature.Value < hole.Temperature)
                    continue; //no good for this temperature diameter
                if (rule.MinTemperature != null && rule.MinTemperature.Value >= hole.Temperature)
                    continue; //no good for this temperature diameter

                if (rule.HoleType != CDDefinitions.HOLETYPE_ANY && rule.HoleType != hole.HoleType)
                    continue; //no good for this hole type

                if (rule.MaterialType != CDDefinitions.MATERIALTYPE_ANY && rule.MaterialType != hole.MaterialType)
                    continue; //no good for this material type

                var wetsideslength = hole.WetSides ?? 0;
                // The rule is kept when WaterState is HOLEWATER_ANY, or 1 on a dry hole, or 0 on a
                // wet hole whose AmtWater exceeds the tolerance. It is also kept for 1 with
                // UseWetSideLoading when WetSides exceeds the tolerance but the water does not. A
                // null AmtWater never satisfies the wet case.
                var waterInHole = hole.AmtWater ?? 0;
                //Check for compliance for wetness
                if (rule.WaterState != CDDefinitions.HOLEWATER_ANY &&
                    !((rule.WaterState == 1 && !hole.IsWet) ||
                      (rule.WaterState == 0 && hole.IsWet && hole.AmtWater > wetsides) ||
                      (rule.WaterState == 1 && wetsideslength > wetsides &&
                                               waterInHole <= wetsides &&
                                               rule.UseWetSideLoading)))
                {
                    continue; //no good for this water state
                }


                // The first scheme must reach the hole length within 0.05: a height of 10 accepts
                // a hole 10.04 long and rejects one 10.06 long.
                if (rule.Schemes[0].Height + 0.05 < hole.Length) continue;

                profileRule = rule.ProfileAlternative;

                //OK here's the perfect one !
                rule.Schemes[0].Alternates[0].SetLoading(loading, hole.Length, hole.Backfill, backFillRID);
                loading.LoadingType = HoleLoadingType.Design;
                var template = rule.RuleName;


                //Check to see if wet bottom also needs to have wet sides.
                if (rule.WaterState == 1 &&
                    wetsideslength > wetsides &&
                    waterInHole <= wetsides &&
                    rule.UseWetSideLoading)
                {
                    // The wet zone starts WetSides plus the dry buffer below the loaded length.
                    // For example, a length of 12, WetSides of 4 and a buffer of 1 give a start of
                    // 7.
                    var start = (hole.WetSides ?? 0);
                    start = loading.Length - start - rule.DryBufferDistance;

                    if (start < loading.Length)
                    {
                        // Walks from the top deck down to index 1, so deck 0 is never changed.
                        // Inserting at i+1 leaves the lower indexes still to be visited unshifted.
                        for (var i = loading.NumDecks - 1; i > 0; i--)
                        {
                            if (loading.Decks[i].IsNonExplosive) continue;

                            if (loading.Decks[i].DeckEnd < start) continue;

                            // A deck that straddles start is split there. Its part above start
                            // becomes a new WetProduct deck, so a deck from 5 to 9 with a start of
                            // 7 keeps 5 to 7 and gains a wet deck 2 long.
                            if (loading.Decks[i].DeckEnd > start && loading.Decks[i].DeckStart < start)
                            {
                                // A split that would leave a wet piece shorter than 0.01 is
                                // skipped.
                                if (!(loading.Decks[i].DeckEnd - start >= 0.01)) continue;

                                double otl = loading.Decks[i].DeckStart;
                                var wet = loading.AddDeck(i + 1, HoleDeckType.Standard);
                                wet.LengthSetter = loading.Decks[i].DeckEnd - start;
                                wet.Explosive = rule.WetProduct;
                                loading.Decks[i].LengthSetter = start - otl;
                                wet.UpdateDeckWeightNitems();
                                loading.Decks[i].UpdateDeckWeightNitems();
                            }
                            else
                            {
                                // Decks lying at or beyond start are switched to WetProduct whole.
                                loading.Decks[i].Explosive = rule.WetProduct;
                            }
                        }
                    }

                    // Deck lengths changed above, so positions are recomputed before the decks are
                    // concatenated.
                    loading.UpdatePositions();
                    template = template + "(" + StrResources.stWetSides2 + ")";
                    if (!BlastContext.Context.SPDefaultValues.EnableWetSidesLoading)
                    {
                        loading.NonCosmosRuleApplied = true;
                    }
                }

                loading.ConcatenateDecks(true); //if the load has resulted in any of the same product next to each other

                if (rule.MinTemperature != null || rule.MaxTemperature != null)
                {
                    //Warn user later if the risk reaches the upper limit of the temperature configured.
                    loading.NonCosmosRuleApplied = true;
                }

                //Get the first strata that the hole needs to be loaded for (for prod rec.)
                var deck = loading.Decks.FirstOrDefault(x => x.Strata > 0);
                if (deck != null)
                    loading.FirstIntercept = deck.Strata;
                else
                    loading.FirstIntercept = 1;

                loading.MwdRulesApplied = false;
                loading.SdobRulesApplied = false;
                loading.TemplateName = template;
                loading.RuleGuid = rule.RuleID;

                //Remove short decks - applies here too (only after wet sides are loaded)
                //unless min design a already set
                if (BlastContext.Context.SPDesignData.MinWetSidesDeckLength > 0 &&
                    BlastContext.Context.SPDesignData.MinDeckLength < 0.001)
                    loading.RemoveShortDecks(BlastContext.Context.SPDesignData.MinWetSidesDeckLength);

                hole.RuleApplied();
                ApplyFinishingRules(loading, hole, profileRule);


                return true;
            }

            loading.EmptyHole(); //Empty the hole - no rule matched
            if (hole.Backfill > 0)
            {
                //make sure there is no overlap of backfill with last decks - removing top IE designed gel if neccessary
                if (loading.Length > hole.Length - hole.Backfill) loading.Truncate(hole.Length - hole.Backfill);
                loading.AddBackfill(hole.Backfill, backFillRID);
                hole.RuleApplied();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Runs after either rule path has built the loading. While UseMWD is on, it may reshape
        /// decks from the profile data and reset stemming for an SDOB target. It then always
        /// concatenates decks, removes short ones, clears the first deck's stratum and confirms
        /// limits.
        /// </summary>
        void ApplyFinishingRules(HoleLoading loading, ILoadingRulesHoleData dataSource, MwdProfileAlternative profileRule)
        {
            if (SPFeatures.UseMWD)
            {
                if (profileRule != null && profileRule.InUse && dataSource.ProfileAvailable)
                {
                    // The MWD pass may change TemplateName, so it is saved here and restored
                    // afterwards.
                    var template = loading.TemplateName;
                    //Apply the profile rules to the decks that are applicable
                    var decks = new List<HoleLoadingDeck>(loading.Decks);
                    foreach (var deck in decks)
                    {
                        if (!deck.IsStemming)
                            loading.ApplyMWDRules(profileRule, dataSource, deck,
                                BlastContext.Context.SPDesignData.MinProfileDeckLength);
                    }

                    loading.TemplateName = template;
                    loading.MwdRulesApplied = true;
                }

                // Applies only when deck 0 is stemming and deck 1 exists and is not stemming,
                // because the pair's combined length is redistributed between them.
                if ((profileRule != null) &&
                    (profileRule.SetStemmingFromSdob && dataSource.ProfileAvailable) &&
                    (loading.Decks[0].IsStemming && (loading.Decks.Count > 1) && !loading.Decks[1].IsStemming))
                {
                    //Override the regular stemming with correct SDOB
                    var template = loading.TemplateName;
                    // For example, a combined length of 8 and a solved stemming of 5 leave 3 for
                    // the explosive deck. The density comes from the first explosive deck in the
                    // hole.
                    var totalStemLength = loading.Decks[0].Length + loading.Decks[1].Length;
                    double totalStemNeeded;
                    // When the solver fails, both lengths stay as they were, but UpdateLoading
                    // still runs.
                    if (HoleLoading.SolveScaledDepth(totalStemLength,
                        profileRule.SdobTarget, loading.Diameter,
                        loading.Decks.First(x => !x.IsNonExplosive)
                            .Density,
                        out totalStemNeeded))
                    {
                        loading.Decks[0].LengthSetter = totalStemNeeded;
                        loading.Decks[1].LengthSetter = totalStemLength - totalStemNeeded;
                    }

                    loading.UpdateLoading();

                    loading.TemplateName = template;
                    loading.SdobRulesApplied = true;
                }
            }

            loading.SetIsStrataLoading();

            loading.ConcatenateDecks(false); //Lets just see if they should be

            //Remove short decks - helps to get the truncation right
            if (BlastContext.Context.SPDesignData.MinDeckLength > 0)
                loading.RemoveShortDecks(BlastContext.Context.SPDesignData.MinDeckLength);

            // Assumes at least one deck remains after the passes above.
            loading.Decks[0].Strata = 0; //Always make the first deck in the hole the non-strata

            loading.ConfirmLimits(); //lets do a final chech on length and weight limits

            // Removing short decks and confirming limits can leave equal neighbours, so a second
            // concatenation follows.
            loading.ConcatenateDecks(false); //Lets just see if they should be
        }

        #endregion ProductLoading
    }
}
