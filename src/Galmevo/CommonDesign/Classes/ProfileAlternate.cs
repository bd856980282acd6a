/*
 * Holds one alternative loading rule: an explosive, a profile-value threshold and a comparison
 * condition, plus a RangeStr that MwdProfileAlternative.Reorder fills in. On read, the explosive
 * from the XML is swapped for the resource-managed instance, and a reference is added to it.
 */
using System;
using System.Xml.Serialization;
using static QuateLio.UndoManager;
using System.Xml;
using Galmevo.RMLibrary;
using Calnoza.Utils.IO;

namespace Galmevo.CommonDesign.Classes
{
    [XSerializable]
    public class ProfileAlternate : IXmlSerializable, ICloneable
    {
        public ExplResource Explosive { get; set; }
        public Double ProfileValue { get; set; }
        public RuleCondition Condition { get; set; }
        /// <summary>
        /// RangeStr is not written to or read from XML; it is rebuilt by Reorder on the owning
        /// profile.
        /// </summary>
        public string RangeStr { get; set; }

        public string ConditionStr
        {
            get { return GetConditionStr(); }
        }

        public string ExplosiveName
        {
            get { return GetExplosiveName(); }
        }

        public ProfileAlternate()
        {
        }

        private string GetConditionStr()
        {
            // Any condition other than rcGreaterThan is shown with the less-than-or-equal text.
            if (this.Condition == RuleCondition.rcGreaterThan)
            {
                return Properties.StrResources.stGreaterThan;
            }
            else
                return Properties.StrResources.stLessThanOrEqual;
        }

        private string GetExplosiveName()
        {
            // A missing explosive shows as an empty string rather than null.
            return Explosive?.GetEditStr() ?? "";
        }

        /// <summary>
        /// A new rule starts at a threshold of 5.0 with rcLessThan.
        /// </summary>
        public ProfileAlternate(ExplResource expl)
        {
            Explosive = expl;
            ProfileValue = 5.0;
            Condition = RuleCondition.rcLessThan;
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

            Explosive = (ExplResource)xmlReader.ReadObjectValue("Expl");
            // The managed instance is fetched first, so the AddRef on the next line applies to the
            // resource held from then on.
            Explosive = (ExplResource)BlastContext.Context.Resources.EnsureFromResources(Explosive); //Replace with a RM managed one (should request and inc the ref-count)
            BaseResource.AddRef(Explosive);

            ProfileValue = xmlReader.ReadDouble("Value", ProfileValue);
            // No fallback value is passed for Condition.
            Condition = (RuleCondition)xmlReader.ReadEnum("Condition", typeof(RuleCondition));
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            XmlExtendedWriter xmlWriter = writer as XmlExtendedWriter;

            xmlWriter.WriteValue("Expl", Explosive);
            xmlWriter.WriteValue("Value", ProfileValue);
            xmlWriter.WriteValue("Condition", Condition);
        }
        #endregion

        #region ICloneable Members

        public object Clone()
        {
            // The memberwise copy shares the same ExplResource object, and no AddRef is made for
            // the clone.
            ProfileAlternate newProfile = (ProfileAlternate)MemberwiseClone();
            return newProfile;
        }

        #endregion
    }
}
