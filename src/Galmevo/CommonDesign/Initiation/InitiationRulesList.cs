/*
 * Holds an ordered list of hole initiation rules and uses it to prime a hole's loading.
 * ApplyInitiationRules splits the loading into charges at the hole's intercepts and tries the
 * rules in list order through RuleFits. The first rule that fits gets one design range per charge,
 * then the loading's initiation points are cleared and one is added for each design point, in the
 * deck ChargeDeck finds. Every rule keeps a back-reference to the list in its Rules property, and
 * AddRule, ReadXml and AssignData each reset it when they fill or replace the list. Rules and the
 * resources they use are saved to one XML file, resources first, and a load replaces the list
 * through AssignData with the undo assign type.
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
using Galmevo.CommonDesign.Classes;
using Galmevo.RMLibrary;
using Galmevo.RMLibrary.Classes;
using QuateLio;
using static QuateLio.UndoManager;

namespace Galmevo.CommonDesign.Initiation
{
    /// <summary>
    /// The initiation rules of a blast: an ordered list of rules, each saying for a hole type,
    /// diameter, temperature, horizon and number of charges which initiation points go in each
    /// charge. The first rule that fits a hole primes it.
    /// </summary>
    [XSerializable]
    public class InitiationRules : IXmlSerializable, ICloneable, IUndoDataObject
    {
        // Rule types, as stored with each rule and chosen in the rules type dialog
        public const int RULE_TYPE_PYRO = 1;
        public const int RULE_TYPE_EBS = 2;
        public const int RULE_TYPE_DRX = 3;
        public const int RULE_TYPE_MIXED = 4;

        // Horizon values of a rule that do not restrict the horizon
        const int HORIZON_NONE = 99;
        const int HORIZON_ALL = 999;

        /// <summary>
        /// Kept sorted by AddRule; this order is the order in which ApplyInitiationRules tries the
        /// rules, so the first match in sort order wins.
        /// </summary>
        private List<HoleInitiationRule> _InitRules = new List<HoleInitiationRule>();

        /// <summary>
        /// Returns the live list, so changes made through it skip AddRule's duplicate check,
        /// back-reference and sort.
        /// </summary>
        public List<HoleInitiationRule> InitRules
        {
            get { return _InitRules; }
        }

        public IList Collection
        {
            get { return null; }
            set { }
        }

        public void ClearInitiationRules()
        {
            _InitRules.Clear();
        }

        /// <summary>
        /// Refuses a rule the list already Contains, judged by the rule's own equality. It then
        /// gives the new rule the list as its Rules and re-sorts, so the rule's place comes from
        /// the rules' comparison, not from when it was added. Returns false only for a duplicate.
        /// </summary>
        public bool AddRule(HoleInitiationRule newRule)
        {
            if (_InitRules.Contains(newRule))
            {
                return false;
            }
            _InitRules.Add(newRule);
            newRule.Rules = _InitRules;
            _InitRules.Sort();
            return true;
        }

        /// <summary>
        /// Returns false for an index outside 0..Count-1, for example 3 in a list of 3 rules.
        /// RuleNumber values are left as they were until SetRuleNumbers is called.
        /// </summary>
        public bool DeleteRule(int iRule)
        {
            if (iRule < 0 || iRule > _InitRules.Count - 1)
            {
                return false;
            }
            _InitRules.RemoveAt(iRule);
            return true;
        }

        /// <summary>
        /// Numbers the rules from 1 in list order.
        /// </summary>
        public void SetRuleNumbers()
        {
            for (int i = 0; i < _InitRules.Count; i++)
            {
                _InitRules[i].RuleNumber = i + 1;
            }
        }

        /// <summary>
        /// Passes the same substitution manager to each rule in list order; with no rules nothing
        /// is called.
        /// </summary>
        public void FindProductSubstitutions(RMProductSubstitutions substitutionMgr)
        {
            foreach (HoleInitiationRule rule in _InitRules)
            {
                rule.FindProductSubstitutions(substitutionMgr);
            }
        }

        /// <summary>
        /// Swaps a product in one rule (irule) or, with irule -1, in every rule.
        /// </summary>
        public void SwapProducts(string fromRID, string toRID, int irule)
        {
            var RID = toRID;
            // A resource id with a "\\" suffix carries a sub number; the resource is found by
            // the part before it.
            if (RID.Contains("\\\\"))
            {
                RID = toRID.Substring(0, RID.IndexOf("\\\\"));
            }
            // The resource is found by the id without its sub number, while the selector below is
            // looked up by the full toRID. For a resource that is not an ISResource, the rules get
            // a null selector.
            var resource = BlastContext.Context.Resources.GetResource(RID);
            RMISSelector selector = null;
            if (resource is ISResource)
            {
                selector = BlastContext.Context.Resources.GetSelector(toRID, true);
            }
            // Any irule other than -1 that is outside 0..Count-1, for example -2 or Count, swaps
            // nothing, though the lookups above have already run.
            if (irule > -1 && irule < _InitRules.Count)
            {
                _InitRules[irule].SwapProducts(fromRID, resource, selector);
            }
            else if (irule == -1)
            {
                foreach (HoleInitiationRule rule in _InitRules)
                {
                    rule.SwapProducts(fromRID, resource, selector);
                }
            }
        }

        /// <summary>
        /// Primes the loading by the first rule that fits the hole and its charges. Returns
        /// false, leaving the loading as it was, when no rule fits.
        /// </summary>
        public bool ApplyInitiationRules(IInitiationRulesHoleData hole, HoleLoading loading)
        {
            // Intercepts are numbered from 1 on the hole, so slot 0 holds intercept 1 and slot
            // MAX_INTERCEPTS-1 holds the last one.
            var intercepts = new double[CDDefinitions.MAX_INTERCEPTS];
            for (int i = 0; i < intercepts.Length; i++)
            {
                intercepts[i] = hole.GetIntercept(i + 1);
            }
            ChargeInfo[] charges = loading.GetCharges(intercepts);
            // With no charges no rule can fit, and the loading is left untouched.
            if (charges.Length == 0)
            {
                return false;
            }

            foreach (HoleInitiationRule rule in _InitRules)
            {
                if (!RuleFits(rule, hole, charges))
                {
                    continue;
                }

                // Each charge (counted from the collar) takes the range for its index and length.
                var ranges = new DesignInitiationRange[charges.Length];
                for (int i = 0; i < charges.Length; i++)
                {
                    double chargeLength = charges[i].EndDepth - charges[i].StartDepth;
                    // A range fits when its ChargeInx equals the charge's index and the length
                    // lies in [MinLength, MaxLength). A charge from 2.0 to 6.5 is 4.5 long: it
                    // takes a range of 4 to 5, but not one of 3 to 4.5, because MaxLength itself
                    // is excluded. The first such range in the rule's order wins.
                    ranges[i] = rule.Ranges.FirstOrDefault(r => r.ChargeInx == i &&
                                                                chargeLength >= r.MinLength && chargeLength < r.MaxLength);
                }
                // One charge without a range makes the whole rule fail, and the next rule is
                // tried. This is checked before anything is cleared, so a rule that fails leaves
                // the existing points in place.
                if (ranges.Any(r => r == null))
                {
                    continue;
                }

                // Only the fitting rule's points remain: the old initiation points are cleared
                // once, then each charge's design points are added in range order.
                loading.ClearIS();
                for (int i = 0; i < charges.Length; i++)
                {
                    foreach (DesignInitiationPt designPt in ranges[i].Points)
                    {
                        // Each design point becomes an initiation point carrying its selector,
                        // position and primer settings.
                        var initPt = new InitiationPoint(designPt.Selector, designPt.Position)
                        {
                            Primer = designPt.Primer,
                            PrimerCount = designPt.PrimerCount,
                            DesignOffset = designPt.DesignOffset,
                            PercentageDepth = designPt.PercentageDepth,
                            Drx = designPt.Drx
                        };
                        loading.AddInitPt(initPt, ChargeDeck(loading, charges[i], designPt));
                    }
                }
                return true;
            }
            // Reached when no rule fits, including when the list is empty.
            return false;
        }

        private static bool RuleFits(HoleInitiationRule rule, IInitiationRulesHoleData hole, ChargeInfo[] charges)
        {
            // The checks run from hole type to horizon and stop at the first that fails;
            // HOLETYPE_ANY matches every hole type.
            if (rule.HoleType != CDDefinitions.HOLETYPE_ANY && rule.HoleType != hole.HoleType)
                return false;
            // Both diameter limits are inclusive, and each is skipped when null. With MinDiameter
            // 89 and no maximum, a hole of 89 fits and one of 88 does not.
            if (rule.MinDiameter.HasValue && hole.Diameter < rule.MinDiameter.Value)
                return false;
            if (rule.MaxDiameter.HasValue && hole.Diameter > rule.MaxDiameter.Value)
                return false;
            // A rule with a temperature is for holes hotter than it.
            if (rule.Temperature.HasValue && !(hole.Temperature.HasValue && hole.Temperature.Value > rule.Temperature.Value))
                return false;
            // The number of charges must match exactly; a rule for 2 charges never fits a hole
            // with 3.
            if (rule.NumberCharges != charges.Length)
                return false;
            // A rule for one horizon fits when all the charges lie in it (charge horizons count from 1).
            if (rule.Horizon != HORIZON_ALL && rule.Horizon != HORIZON_NONE &&
                charges.Any(c => c.Horizon - 1 != rule.Horizon))
                return false;
            return true;
        }

        /// <summary>
        /// The deck of the charge that holds a point at the design position.
        /// </summary>
        private static int ChargeDeck(HoleLoading loading, ChargeInfo charge, DesignInitiationPt designPt)
        {
            // Top and bottom points go straight to the charge's first and last deck without
            // looking at depths.
            switch (designPt.Position)
            {
                case InitPointPosition.Top:
                    return charge.FirstDeck;
                case InitPointPosition.Bottom:
                    return charge.LastDeck;
            }
            // Any other position is turned into a depth below the charge's start by
            // DesignInitiationPt.GetDepth, from the charge length, the position and the
            // percentage.
            double depth = charge.StartDepth + DesignInitiationPt.GetDepth(charge.EndDepth - charge.StartDepth,
                                                                           designPt.Position, designPt.PercentageDepth);
            // Scans the charge's decks from FirstDeck and takes the first whose DeckEnd is at or
            // past the depth. With decks ending at 3.0 and 6.0, a depth of 4.2 gives the second
            // deck and a depth of 3.0 the first.
            for (int i = charge.FirstDeck; i <= charge.LastDeck; i++)
            {
                if (depth <= loading.Decks[i].DeckEnd)
                {
                    return i;
                }
            }
            // A depth past every deck end of the charge falls back to its last deck.
            return charge.LastDeck;
        }

        public void SaveToFile(string fileName, RMSelectorMgr mgr)
        {
            try
            {
                // FileMode.Create replaces an existing file. Resources are written before the
                // rules, which is the order LoadFromFile reads them in.
                using (Stream s = new FileStream(fileName, FileMode.Create))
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
            }
            catch (Exception e)
            {
                // Any failure while writing, including one from opening the stream, goes to
                // IOExceptionCheck with the file name.
                IOExceptionCheck.CheckWritingException(e, fileName);
            }
        }

        public void LoadFromFile(string fileName, RMSelectorMgr mgr)
        {
            try
            {
                using (Stream s = new FileStream(fileName, FileMode.Open))
                {
                    var reader = new XmlExtendedReader(s);
                    // Both assemblies are registered so the reader can build this project's rule
                    // types and the resource library's types named in the file.
                    reader.AddDefaultClasses(GetType().Assembly);
                    reader.AddDefaultClasses(typeof(RMResourceMgr).Assembly);
                    reader.XmlRootName = "InitiationRules";
                    reader.BeginDoc();
                    // The file is read into new objects, and this list is only changed by
                    // AssignData at the end. A failure while reading therefore leaves the current
                    // rules in place.
                    var mana = (RMSelectorMgr)reader.ReadObjectValue("Resources");
                    var rules = (InitiationRules)reader.ReadObjectValue("Rules");
                    reader.EndDoc();

                    // The file's resources join the live manager before the rules are pointed at it.
                    mana.Pack();
                    mgr.MergeSelectorsAndResources(mana);
                    foreach (var rule in rules._InitRules)
                    {
                        rule.SetNewManager(mgr);
                    }
                    // The loaded rules are deep-cloned into this list, which also points their
                    // back-references at it.
                    AssignData(rules, AssignDataType.Undo);
                }
            }
            catch (Exception e)
            {
                IOExceptionCheck.CheckReadingException(e, fileName);
            }
        }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            var xreader = reader as XmlExtendedReader;
            xreader.ReadList("InitRules", _InitRules);
            // Rules read from XML get this list as their Rules, as AddRule gives them.
            _InitRules.ForEach(x => x.Rules = _InitRules);
        }

        public void WriteXml(XmlWriter writer)
        {
            var xwriter = writer as XmlExtendedWriter;
            // Only the rules are written here; SaveToFile writes the resources separately.
            xwriter.WriteList("InitRules", _InitRules);
        }

        #endregion

        #region ICloneable Members

        public object Clone()
        {
            var newObject = new InitiationRules();
            newObject.AssignData(this, AssignDataType.Clone);
            return newObject;
        }

        #endregion

        #region IUndoDataObject Members

        public void AssignData(object anObj, AssignDataType assignType)
        {
            var item = anObj as InitiationRules;
            if (item == null)
            {
                throw new ArgumentException("Attempted AssignData from non InitiationRules object");
            }
            // Deep-cloning means this object and the source never share rule objects, so editing
            // one after a clone or undo leaves the other unchanged. The back-references are then
            // pointed at the new list.
            _InitRules = item._InitRules.DeepCloneList();
            _InitRules.ForEach(x => x.Rules = _InitRules);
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
    }
}
