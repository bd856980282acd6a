/*
 * Carries a transform for XML serialization: three IkonDigitalKnownPoint values, an elevation
 * offset, WKT text and the Use3Known flag. Each property is written as an unqualified element, so
 * its name carries no namespace even when the enclosing document has a default one.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Galmevo.SPCommon.IkonDigital {
    public class IkonDigitalTransform_Unused {
        /// <remarks/>
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public IkonDigitalKnownPoint KnownPoint1 { get; set; }

        /// <remarks/>
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public IkonDigitalKnownPoint KnownPoint2 { get; set; }

        /// <remarks/>
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public IkonDigitalKnownPoint KnownPoint3 { get; set; }

        /// <remarks/>
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public Double ElevationOffset { get; set; }

        /// <remarks/>
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public String WktTransform { get; set; }

        /// <remarks/>
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public Boolean Use3Known { get; set; }
    }
}
