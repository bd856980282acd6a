/*
 * Maps the Info header of a pattern file to and from XML through XmlSerializer, with each string
 * property as one child element in declaration order.
 */
namespace Galmevo.CommonDesign.Classes
{
    /// <summary>
    /// The header of a Logger II pattern file: the blast's title, author and site, written as
    /// elements of the pattern's Info node.
    /// </summary>
    [System.Serializable]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class rootPatternInfo
    {
        /// <summary>
        /// Unqualified form writes these elements without a namespace prefix. A null property is
        /// left out of the output, and a missing element reads back as null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Title { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Description { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Author { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Customer { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Mine { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Location { get; set; }

        /// <summary>
        /// Comment is declared last, so it is written after Location.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Comment { get; set; }
    }
}
