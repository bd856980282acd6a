/*
 * Holds a named profile of alternative explosive loadings, each applying from a profile-value
 * threshold, together with a trigger distance, a minimum deck length and SDOB stemming settings.
 * Reorder sorts the loadings by ProfileValue and sets each one's RangeStr from its own value up to
 * the next one's. ReadXml and AssignData both call Reorder, so the list is sorted after a load or
 * a copy. ReadXml gives a new Guid to a profile stored without an Id, and IsValid reports the
 * first problem found as a resource string, or null if there is none.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using static QuateLio.UndoManager;
using System.Xml;
using Galmevo.RMLibrary;
using Calnoza.Utils.IO;
using Calnoza.Utils;

namespace Galmevo.CommonDesign.Classes
{
    [XSerializable]
    public class MwdProfileAlternative : IXmlSerializable, ICloneable
    {
        /// <summary>
        /// The property exposes this list without a setter, but items can still be added or changed
        /// through it. After such a change, call Reorder to refresh the order and each RangeStr.
        /// </summary>
        private List<ProfileAlternate> _AlternateRuleLoadings = new List<ProfileAlternate>();
        private double _TriggerDist = 1.0;
        private double _MinDeckLength = 1.0;
        private bool _SetStemmingFromSdob;
        private double _SdobTarget = 1.0;
        /// <summary>
        /// A new instance is not the default, but ReadXml treats a missing "Default" element as
        /// true.
        /// </summary>
        private bool _IsDefault = false;
        private string _Name;
        private Guid _Id;

        public MwdProfileAlternative()
        {
        }

        #region ICloneable Members

        public object Clone()
        {
            // Clone goes through AssignData, so the clone also receives the same Id as its source.
            MwdProfileAlternative newProfile = new MwdProfileAlternative();
            newProfile.AssignData(this);
            return newProfile;
        }

        #endregion

        #region IObjectAssignSupport Members

        public void AssignData(object anObj)
        {
            AssignData(anObj, AssignDataType.Clone);
        }

        public void AssignData(object anObj, AssignDataType assignType)
        {
            MwdProfileAlternative profile;

            profile = anObj as MwdProfileAlternative;

            if (profile == null)
            {
                throw new ArgumentException("Attempted AssignData from non MwdProfileAlternative object");
            }

            // The copy gets its own list, so adding to or removing from one profile's loadings
            // does not affect the other.
            _AlternateRuleLoadings = profile._AlternateRuleLoadings.DeepCloneList();

            _TriggerDist = profile.TriggerDist;
            _MinDeckLength = profile.MinDeckLength;
            _SetStemmingFromSdob = profile.SetStemmingFromSdob;
            _SdobTarget = profile.SdobTarget;
            _Name = profile.Name;
            _IsDefault = profile.IsDefault;
            _Id = profile.Id;

            // The copied loadings are re-sorted and their RangeStr text rebuilt, whatever state
            // the source list was in.
            Reorder();
        }
        #endregion

        public List<ProfileAlternate> AlternateRuleLoadings
        {
            get { return _AlternateRuleLoadings; }
        }

        public double TriggerDist
        {
            get { return _TriggerDist; }
            set { _TriggerDist = value; }
        }

        public double MinDeckLength
        {
            get { return _MinDeckLength; }
            set { _MinDeckLength = value; }
        }

        public bool SetStemmingFromSdob
        {
            get { return _SetStemmingFromSdob; }
            set { _SetStemmingFromSdob = value; }
        }

        public double SdobTarget
        {
            get { return _SdobTarget; }
            set { _SdobTarget = value; }
        }

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public bool IsDefault
        {
            get { return _IsDefault; }
            set { _IsDefault = value; }
        }

        public bool InUse
        {
            // True as soon as at least one alternative loading exists, whatever its values.
            get{ return _AlternateRuleLoadings.Count != 0; }
        }

        public Guid Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        /// <summary>
        /// Each loading's explosive is replaced with the instance the given manager returns for it.
        /// Only the items change; the list keeps its length and order.
        /// </summary>
        public void SetNewManager(RMSelectorMgr mgr)
        {
            foreach (ProfileAlternate prof in AlternateRuleLoadings)
            {
                prof.Explosive = (ExplResource)mgr.GetResource(prof.Explosive);
            }
        }

        #region IXmlSerializable Members

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Read the class from Xml
        /// </summary>
        /// <param name="reader">The reader</param>
        public void ReadXml(System.Xml.XmlReader reader)
        {
            XmlExtendedReader xmlReader = reader as XmlExtendedReader;

            xmlReader.ReadList("ProfileLoading", _AlternateRuleLoadings);
            _TriggerDist = xmlReader.ReadDouble("TriggerDist", _TriggerDist);
            _MinDeckLength = xmlReader.ReadDouble("MinDeckLen", _MinDeckLength);
            _SetStemmingFromSdob = xmlReader.ReadBool("SetStemmingFromSdob", _SetStemmingFromSdob);
            _SdobTarget = xmlReader.ReadDouble("SdobTarget", _SdobTarget);
            // A missing name is read as "", which IsValid then rejects.
            _Name = xmlReader.ReadString("Name", "");
            _IsDefault = xmlReader.ReadBool("Default", true);
            // When no Id is stored, a fresh Guid is made, so every loaded profile has a non-empty
            // Id. A file without Ids gives different Ids on each load.
            _Id = xmlReader.ReadGuid("Id");
            if(_Id == Guid.Empty)
                _Id = Guid.NewGuid();
            Reorder();
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            XmlExtendedWriter xmlWriter = writer as XmlExtendedWriter;

            xmlWriter.WriteList("ProfileLoading", _AlternateRuleLoadings);
            xmlWriter.WriteValue("TriggerDist", _TriggerDist);
            xmlWriter.WriteValue("MinDeckLen", _MinDeckLength);
            xmlWriter.WriteValue("SetStemmingFromSdob", _SetStemmingFromSdob);
            xmlWriter.WriteValue("SdobTarget", _SdobTarget);
            xmlWriter.WriteValue("Name", _Name);
            xmlWriter.WriteValue("Default", _IsDefault);
            xmlWriter.WriteValue("Id", _Id);
        }

        /// <summary>
        /// Example: values 8.0, 2.0 and 5.0 sort to 2.0, 5.0, 8.0 and get "&gt;=2.0 - &lt;5.0",
        /// "&gt;=5.0 - &lt;8.0" and "&gt;= 8.0". The last entry is open-ended. An empty list is
        /// left as it is.
        /// </summary>
        public void Reorder()
        {
            _AlternateRuleLoadings.Sort(new DynamicComparer<ProfileAlternate>("ProfileValue ASC"));
            for (int i = 0; i < _AlternateRuleLoadings.Count; i++)
            {
                if (i < _AlternateRuleLoadings.Count - 1)
                {
                    _AlternateRuleLoadings[i].RangeStr = string.Format(">={0:F1} - <{1:F1}",
                        _AlternateRuleLoadings[i].ProfileValue,
                        _AlternateRuleLoadings[i + 1].ProfileValue);
                }
                else
                {
                    _AlternateRuleLoadings[i].RangeStr = string.Format(">= {0:F1}", _AlternateRuleLoadings[i].ProfileValue);
                }
            }
        }

        /// <summary>
        /// Returns the first failure only. The name is checked before any loading, and null means
        /// that both checks passed.
        /// </summary>
        public string IsValid()
        {
            if (string.IsNullOrWhiteSpace(Name))
            {
                return Properties.StrResources.stInvalidName;
            }

            foreach(ProfileAlternate alt in _AlternateRuleLoadings)
            {
                if(alt.Explosive == null)
                {
                    return Properties.StrResources.stMustPickExpl;
                }
            }

            return null;
        }

        #endregion
    }
}
