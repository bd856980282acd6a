/*
 * Reads and writes one line segment: an id, start and end points, an inverted radius and an
 * optional link number. Create reads from the Line element it is given. Generate builds a new Line
 * element, fills it, and appends it to the target. The link number is left out of the output when
 * its value is empty.
 */
using System.Xml;

namespace Galmevo.IREDES
{
    /// <summary>
    /// IR2PointLine --- page 50 of the IRIFD Documentationv 1.0.3or IRLineType page 110 of Measurment Service
    /// </summary>
    public class IRLineType
    {
        public IRTextShort _LineSegID = new IRTextShort();
        public IRPointType _StartPoint = new IRPointType();
        public IRPointType _EndPoint = new IRPointType();
        public InvertedRadius _InvertedRadius = new InvertedRadius();
        public IRTextShort _LinkNumber = new IRTextShort();

        public IRLineType()
        {
        }

        public static IRLineType Create(XmlElement parent)
        {
            IRLineType p = new IRLineType();
            p._LineSegID = new IRTextShort(IredesHelpers.GetValue(parent, "LineSegId", IredesStringFormat.SHORT_STRING));
            // Points are looked up by child name under the line element.
            p._StartPoint = IRPointType.Create(parent, "StartPoint");
            p._EndPoint = IRPointType.Create(parent, "EndPoint");
            p._InvertedRadius = new InvertedRadius(IredesHelpers.GetDouble(parent, "InvertedRadius", 0));
            p._LinkNumber = new IRTextShort(IredesHelpers.GetValue(parent, "LinkNumber", IredesStringFormat.SHORT_STRING));
            return p;
        }

        public void Generate(XmlDocument doc, XmlNode target, DocumentVersion version)
        {
            XmlElement me = IredesHelpers.CreateElement(doc, "Line", Namespaces.NONE);
            me.AppendChild(IredesHelpers.CreateElementWithText(doc, "LineSegId", Namespaces.IR, _LineSegID.Value));
            // Unlike DRHoleType, no StartPoint or EndPoint wrapper is created here; each point
            // writes directly into the Line element.
            this._StartPoint.Generate(doc, me, version);
            this._EndPoint.Generate(doc, me, version);
            // This overload takes the numeric value and passes "f3" as its format.
            me.AppendChild(IredesHelpers.CreateElementWithText(doc, "InvertedRadius", Namespaces.IR, _InvertedRadius.Value, "f3"));
            if (_LinkNumber.Value != "")
            {
                me.AppendChild(IredesHelpers.CreateElementWithText(doc, "LinkNumber", Namespaces.IR, _LinkNumber.Value));
            }
            target.AppendChild(me);
        }

    }
}
