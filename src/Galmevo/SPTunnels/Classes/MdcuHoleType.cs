/*
 * Extends the base hole-type output with a one-based hole type number, its name and a nested
 * loading block built from the hole's decks and initiators. All three values are captured once in
 * the constructor and written by Generate after the base elements.
 */
#region Using directives

using System.Xml;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.IREDES;
using Galmevo.SPCommon;
using Galmevo.SPTunnels.Entities;
using Calnoza.WinForms;

#endregion

namespace Galmevo.SPTunnels.Classes
{
	public class MdcuHoleType : DRHoleType
	{
		readonly int _HoleType;
        readonly string _HoleTypeName;
        readonly MdcuLoading _Loading;
        public MdcuHoleType(SPTHole hole)
        {

            // Stored one-based, so a hole with HoleType 0 is written as 1.
            _HoleType = hole.HoleType + 1;
            // The name is looked up with the zero-based index, so the hole's owner must be an
            // SPBaseBlast.
            _HoleTypeName = (hole.Owner as SPBaseBlast).HoleTypeNames[hole.HoleType];
            _Loading = MdcuLoading.FromLoading(hole);
        }

        /// <summary>
        /// Generate method
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="me"></param>
        /// <param name="version"></param>
        public override void Generate(XmlDocument doc, XmlNode me, DocumentVersion version)
        {
            base.Generate(doc, me, version);
            // bypass the DR as don't agree with the inheritance for hole_type
            me.AppendChild(IredesHelpers.CreateElementWithText(doc, "HoleType", Namespaces.NONE,
                _HoleType.ToString()));
            me.AppendChild(IredesHelpers.CreateElementWithText(doc, "HoleTypeName", Namespaces.NONE,
                _HoleTypeName));
            // The loading element is filled before it is appended under this hole's element.
            XmlElement loadElement = IredesHelpers.CreateElement(doc, "MdcuLoading", Namespaces.NONE);
            _Loading.Generate(doc, loadElement, version);
            me.AppendChild(loadElement);
            

        }
    }
}
