/*
 * Reads and writes a coordinate system: a name, a 4x4 transform matrix, a handedness flag and an
 * optional nested child system. The element name depends on the version: "CoordSystem" when the
 * 1.3 test passes, otherwise "Coordsystem". Create and Generate both apply this rule, so a
 * document only round-trips under the same version. Child systems are handled by recursion through
 * ChildCSys wrappers.
 */
using System.Xml;

namespace Galmevo.IREDES
{
    /// <summary>
    /// IRCoordSysType --- page 49 of the IRIFD Documentationv 1.0.3
    /// </summary>
    public class IRCoordSysType
    {
        /// <summary>
        /// "LOCAL" is the name used when the object is built with the constructor rather than by
        /// Create.
        /// </summary>
        private IRTextShort _CoordSysName = new IRTextShort("LOCAL");
        public IR4x4Matrix _TMatrix = new IR4x4Matrix();
        public CSysType _CSysType = CSysType.Right;

        public IRCoordSysType _ChildSys = null;

        public IRCoordSysType()
        {
        }

        public static IRCoordSysType Create(XmlElement parent,DocumentVersion version)
        {
            string opt = Versions.IsVersion1_3().OK(version) ? "CoordSystem" : "Coordsystem";
            XmlElement me = IredesHelpers.Get(parent,opt);
            IRCoordSysType p = new IRCoordSysType();
            p._CoordSysName = new IRTextShort(IredesHelpers.GetValue(me, "CoordSysName", IredesStringFormat.SHORT_STRING));
            p._TMatrix = IR4x4Matrix.Create(me);
            // Only the exact text "L" selects Left; any other value, including a missing element,
            // gives Right.
            p._CSysType = IredesHelpers.GetValue(me, "CsysType") == "L" ? CSysType.Left : CSysType.Right;
            XmlElement c = IredesHelpers.Get(me, "ChildCSys");
            if (c != null)
            {
                // The recursive call looks for the versioned system element inside ChildCSys,
                // which mirrors Generate placing it there; nesting depth is limited only by the
                // input.
                p._ChildSys = IRCoordSysType.Create(c,version);
            }
            return p;
        }

        public void Generate(XmlDocument doc, XmlNode target, DocumentVersion version)
        {
            string opt = Versions.IsVersion1_3().OK(version) ? "CoordSystem" : "Coordsystem";
            XmlElement me = IredesHelpers.CreateElement(doc, opt, Namespaces.NONE);
            // The child values go in the IR namespace, while the wrapper element and ChildCSys use
            // no namespace.
            me.AppendChild(IredesHelpers.CreateElementWithText(doc, "CoordSysName", Namespaces.IR, _CoordSysName.Value));
            this._TMatrix.Generate(doc, me, version);
            me.AppendChild(IredesHelpers.CreateElementWithText(doc, "CsysType", Namespaces.IR, IredesConversions.CSysTypeStr(_CSysType)));
            if(_ChildSys != null)
            {
                XmlElement child = IredesHelpers.CreateElement(doc, "ChildCSys",Namespaces.NONE);
                this._ChildSys.Generate(doc,child,version);
                me.AppendChild(child);
            }
            target.AppendChild(me);
        }
    }
}
