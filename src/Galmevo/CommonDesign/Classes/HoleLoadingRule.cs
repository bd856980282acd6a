/*
 * Holds one loading rule: a description, a list of condition tests and a template HoleLoading,
 * plus an optional MwdProfileAlternative. Conditions are added and removed in place, and the list
 * object itself is exposed through Conditions. ReadXml and WriteXml persist the rule through the
 * extended XML reader and writer, while Clone and AssignData copy it for the undo system. Both
 * constructors and ReadXml set the loading's type to Template.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;


using Calnoza.Utils.IO;
using Calnoza.Utils;

using QuateLio;

using Galmevo.CommonDesign;

namespace Galmevo.CommonDesign.Classes
{
    [XSerializable]
    public class HoleLoadingRule : IXmlSerializable, ICloneable, IUndoDataObject
    {
        #region Private Members

        private string _Description;
        private List<HoleLoadingRuleTest> _Conditions;
        private HoleLoading _Loading;
        private MwdProfileAlternative _ProfileLoading;
        bool _ValidProfileLoading;
        #endregion

        #region Properties

        public string Description
        {
            get { return _Description; }
            // Null becomes an empty string and surrounding whitespace is trimmed; the constructors
            // and ReadXml set the field directly without trimming.
            set { _Description = value == null ? string.Empty : value.Trim(); }
        }

        public HoleLoading Loading
        {
            get { return _Loading; }
        }

        public List<HoleLoadingRuleTest> Conditions
        {
            get { return _Conditions; }
        }

        public bool HasTablePresent
        {
            // Forwards to the loading with no null check, so _Loading must be set, which both
            // constructors ensure.
            get { return _Loading.HasTablePresent; }
        }

        public bool ValidProfileLoading
        {
            get { return _ValidProfileLoading; }
            set { _ValidProfileLoading = value; }
        }

        public MwdProfileAlternative ProfileLoading
        {
            get { return _ProfileLoading; }
            set { _ProfileLoading = value; }
        }
        public string ProfileRuleDescription
        {
            get
            {
                // Null when no profile alternative is attached, otherwise the alternative's name.
                if (_ProfileLoading == null) { return null; }
                return _ProfileLoading.Name;
            }
        }

    

    #endregion

    #region Constructors

    public HoleLoadingRule()
        {
            _Description = "";
            _Loading = new HoleLoading();
            _Loading.LoadingType = HoleLoadingType.Template;
            _Conditions = new List<HoleLoadingRuleTest>();
        }

        /// <summary>
        /// A passed loading is kept by reference and its LoadingType is overwritten to Template;
        /// conditions are copied into a new list, but the test objects themselves are shared. A
        /// call with no arguments binds to the parameterless constructor above, not this one.
        /// </summary>
        public HoleLoadingRule(string description = null, IEnumerable<HoleLoadingRuleTest> conditions = null, HoleLoading loading = null)
        {
            _Description = description == null ? string.Empty : description;
            _Loading = loading == null ? new HoleLoading() : loading;
            _Loading.LoadingType = HoleLoadingType.Template;
            _Conditions = conditions == null ? new List<HoleLoadingRuleTest>() : conditions.ToList();
        }

        #endregion

        #region Public Methods

        public HoleLoadingRuleTest AddCondition(RuleDataValue dataParam, RuleCondition condition, string dataValue)
        {
            var rt = new HoleLoadingRuleTest(dataParam, condition, dataValue);
            _Conditions.Add(rt);

            return rt;
        }

        public bool DeleteCondition(int iCondition)
        {
            // Out-of-range indexes, including any index on an empty list, leave the list unchanged
            // and return false.
            if ((iCondition < 0) || (iCondition >= _Conditions.Count)) { return false; }

            _Conditions.RemoveAt(iCondition);

            return true;
        }

        /// <summary>
        /// Deletes all conditions for the specified type. returns true if any condition is found for the condition type. 
        /// </summary>
        /// <param name="conditionType"></param>
        /// <returns></returns>
        public bool DeleteConditionType(RuleDataValue conditionType)
        {
            bool reval = false;
            // Walks backwards so RemoveAt only shifts entries already visited; e.g. with types [A,
            // B, A] and A requested, indexes 2 then 0 are removed, leaving [B].
            for (int i = _Conditions.Count - 1; i > -1; i--)
            {
                if (_Conditions[i].DataValueType == conditionType)
                {
                    _Conditions.RemoveAt(i);
                    reval = true;
                }
            }
            return reval;
        }

        #endregion

        #region Overrides

        public override string ToString()
        {
            // E.g. "HoleLoadingRule Main 3 conditions" for description Main with three tests.
            return string.Format("{0} {1} {2} conditions", GetType().Name, _Description, _Conditions.Count);
        }

        #endregion

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // The reader must be an XmlExtendedReader; any other reader leaves xReader null and
            // the first read throws.
            var xReader = reader as XmlExtendedReader;

            _Description = xReader.ReadString("Description");
            _Loading = xReader.ReadObjectValue("Loading") as HoleLoading;
            // The loaded object is forced back to a Template loading and its InitPoints are
            // discarded.
            _Loading.LoadingType = HoleLoadingType.Template;
            _Loading.InitPoints.Clear();
            xReader.ReadList("Conditions", _Conditions);

            // Defaults to false when the element is absent.
            _ValidProfileLoading = xReader.ReadBool("ValidProfileLoading", false);
            _ProfileLoading = xReader.ReadObjectValue("ProfileAlternative") as MwdProfileAlternative;
        }

        public void WriteXml(XmlWriter writer)
        {
            // Same requirement as ReadXml: the writer must be an XmlExtendedWriter.
            var xWriter = writer as XmlExtendedWriter;

            xWriter.WriteValue("Description", _Description);
            xWriter.WriteValue("Loading", _Loading);
            xWriter.WriteList("Conditions", _Conditions);
            xWriter.WriteValue("ValidProfileLoading", true);
            xWriter.WriteValue("ProfileAlternative", _ProfileLoading);
        }

        #endregion IXmlSerializable Members

        #region ICloneable Members

        public object Clone()
        {
            var holeRule = new HoleLoadingRule();
            // Builds a fresh rule and copies into it, so the clone gets its own condition list and
            // its own loading filled through HoleLoading.AssignData.
            holeRule.AssignData(this, UndoManager.AssignDataType.Clone);
            return holeRule;
        }

        #endregion ICloneable Members

        #region IUndoDataObject Members

        /// <summary>
        /// Always null; assignments are ignored.
        /// </summary>
        public System.Collections.IList Collection
        {
            get { return null;  }
            set {  }
        }

        public void AssignData(object anObj, UndoManager.AssignDataType assignType)
        {
            var holeRule = anObj as HoleLoadingRule;
            if (holeRule == null)
            {
                throw new ArgumentException("Attempted AssignData from non HoleLoadingRule object");
            }

            _Description = holeRule._Description;
            // Copies into the existing loading object instead of replacing it, so references to
            // this rule's Loading stay valid.
            _Loading.AssignData(holeRule._Loading);
            // Conditions are deep-cloned, while the profile alternative below is shared by
            // reference with the source.
            _Conditions = CalnozaUtils.DeepCloneList<HoleLoadingRuleTest>(holeRule._Conditions);
            _ProfileLoading = holeRule.ProfileLoading;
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

        /// <summary>
        /// Always counts as one unit.
        /// </summary>
        public int UndoSize()
        {
            return 1;
        }

        #endregion IUndoDataObject Members
    }
}
