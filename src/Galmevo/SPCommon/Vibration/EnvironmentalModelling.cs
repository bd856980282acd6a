/*
 * Pairs one vibration model with one airblast model and saves, loads and copies them together.
 * ReadXml and AssignData replace both instances rather than updating them in place. A reference
 * taken earlier from Vibration or Airblast therefore stops tracking this object after either call.
 */
using Calnoza.Utils.IO;
using QuateLio;
using static QuateLio.UndoManager;
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Galmevo.SPCommon.Vibration
{
    [XSerializable]
    public class EnvironmentalModelling : IXmlSerializable, ICloneable
    {
        protected VibrationModelling _VibrationModelling = new VibrationModelling();
        protected AirblastModelling _AirblastModelling = new AirblastModelling();

        /// <summary>
        /// Returns whichever instance the field holds at the time of the call.
        /// </summary>
        public VibrationModelling Vibration => _VibrationModelling;

        public AirblastModelling Airblast => _AirblastModelling;
        
        public EnvironmentalModelling()
        {
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            var xmlReader = reader as XmlExtendedReader;
            // Each cast requires the stored object to be of the matching model type, and the read
            // order matches WriteXml.
            _VibrationModelling = (VibrationModelling)xmlReader.ReadObjectValue("VibrationModelling");
            _AirblastModelling = (AirblastModelling)xmlReader.ReadObjectValue("AirblastModelling");
        }

        public void WriteXml(XmlWriter writer)
        {
            var xmlWriter = writer as XmlExtendedWriter;
            xmlWriter.WriteValue("VibrationModelling", _VibrationModelling);
            xmlWriter.WriteValue("AirblastModelling", _AirblastModelling);
        }
        #region ICloneable Members

        public object Clone()
        {
            var aReturn = new EnvironmentalModelling();
            aReturn.AssignData(this, AssignDataType.Clone);
            return aReturn;
        }
        #endregion
        #region IAssignData Members

        /// <summary>
        /// Throws for any object that is not an EnvironmentalModelling, before either model is
        /// replaced.
        /// </summary>
        public void AssignData(object anObj, AssignDataType assignType)
        {
            if (!(anObj is EnvironmentalModelling))
            {
                throw new System.ArgumentException("EnvironmentalModelling.AssignData() argument is not a EnvironmentalModelling object");
            }
            var a = anObj as EnvironmentalModelling;

            _VibrationModelling = (VibrationModelling)a._VibrationModelling.Clone();
            _AirblastModelling = (AirblastModelling)a._AirblastModelling.Clone();
        }
        #endregion
    }
}
