/*
 * Tests for the IREDES drill plan code, which build a plan in memory, write it to XML through
 * WritePlan, read it back with IREDESType.Create and compare fields. Other tests check the text
 * lookups for hole and bit types, how a line table with an inverted radius becomes a polyline, and
 * that a rig's option element on a hole survives a read and a second write. WritePlan sets the
 * static IredesHelpers.RootNamespace on every call, so each test that writes gets the same root
 * namespace whatever ran before it.
 */
using System.Xml;
using Galmevo.IREDES;
using Xunit;

namespace Galmevo.Tests
{
    public class EBSTests
    {
        /// <summary>
        /// Builds a fresh document with a DRPPlan root, declares the IR prefix, and stamps the
        /// version name as IRVersion, which is where the read side finds the version. It then hands
        /// the root to the plan to write its own content. The namespace is assigned before
        /// CreateElement because the root is created in it.
        /// </summary>
        private static XmlDocument WritePlan(IREDESType plan, DocumentVersion version)
        {
            XmlDocument doc = new XmlDocument();
            IredesHelpers.RootNamespace = "http://www.iredes.org/xml/DrillRig";
            XmlElement root = doc.CreateElement("DRPPlan", IredesHelpers.RootNamespace);
            root.SetAttribute("xmlns:IR", Namespaces.IR.URL);
            root.SetAttribute("IRVersion", version.Name);
            doc.AppendChild(root);
            plan.Generate(doc, root, version);
            return doc;
        }

        [Fact]
        public void IredesDrillPlanWrittenAndReadBack()
        {
            IREDESType plan = new IREDESType();
            plan._PlanId = new IRText("Plan 7");
            DRHoleType hole = new DRHoleType();
            hole._HoleID = new DRHoleID("12");
            hole._HoleName = new IRTextShort("A12");
            hole._StartPoint.AssignValues(100.5, 200.25, 50);
            hole._EndPoint.AssignValues(101, 201, 38.5);
            hole._TypeOfHole = TypeOfHole.Contour;
            hole._DrillBitDia = new DrillBitDia(102);
            hole._DrillBitType = DrBitType.Button;
            plan._DrillPlan._Holes.Add(hole);

            // The written document is turned into text and parsed again, so the read sees only
            // what the XML text carries and not the nodes built in memory.
            XmlDocument doc = WritePlan(plan, Versions.Version_1_2);
            XmlDocument read = new XmlDocument();
            read.LoadXml(doc.OuterXml);
            IREDESType back = IREDESType.Create(read.DocumentElement);

            // The version comes back from the IRVersion attribute that WritePlan set from
            // Versions.Version_1_2.
            Assert.Equal("V 1.2", back._IRVersion.Value);
            Assert.Single(back._DrillPlan._Holes);
            DRHoleType h = back._DrillPlan._Holes[0];
            Assert.Equal("12", h._HoleID.Value);
            Assert.Equal("A12", h._HoleName.Value);
            // Coordinates pass through text, so they are compared to three decimal places.
            Assert.Equal(200.25, h._StartPoint._PointY, 3);
            Assert.Equal(38.5, h._EndPoint._PointZ, 3);
            Assert.Equal(TypeOfHole.Contour, h._TypeOfHole);
            Assert.Equal(102, h._DrillBitDia.Value);
            Assert.Equal(DrBitType.Button, h._DrillBitType);
        }

        [Fact]
        public void IredesUnknownHoleAndBitTypesReadAsUndefined()
        {
            // Lower-case "contour" is not matched to Contour and reads as Undefined, and a null
            // string also reads as Undefined.
            Assert.Equal(TypeOfHole.Undefined, IredesConversions.IredesHoleTypeLookup("contour"));
            Assert.Equal(DrBitType.Undefined, IredesConversions.IredesDrillTypeLookup(null));
            Assert.Equal("Reaming", IredesConversions.DrBitTypeStr(DrBitType.Reaming));
        }

        // The bit type a tunnel hole export writes has its text, read back as the same type.
        [Fact]
        public void IredesConcentricCasingBitTypeHasItsText()
        {
            // Converts the type to its text and looks that text up again, so the two conversions
            // must agree for this member.
            Assert.Equal(DrBitType.eDTT_ConcentricCasing, IredesConversions.IredesDrillTypeLookup(IredesConversions.DrBitTypeStr(DrBitType.eDTT_ConcentricCasing)));
        }

        /// <summary>
        /// An inverted radius of 0.5 is a radius of 2 over a chord of 2, so chord = 2r sin(angle/2)
        /// gives 0.5 for the sine and a 60 degree arc.
        /// </summary>
        [Fact]
        public void IredesLineTableArcGivesPolylineAlongTheArc()
        {
            LineTable table = new LineTable();
            IRLineType line = new IRLineType();
            line._StartPoint.AssignValues(0, 0, 0);
            line._EndPoint.AssignValues(0, 0, 2);
            line._InvertedRadius = new InvertedRadius(0.5);
            table._Line.Add(line);
            var poly = new System.Collections.Generic.List<Galmevo.EVLibrary.T3DVector>();
            Assert.True(table.PolylineFromLineTable(poly));
            // start point, arc samples every 5 degrees over 60 degrees, then the end point
            Assert.True(poly.Count >= 14);
            // The third value given to AssignValues for the end point (2) comes back as Y of the
            // last vector, so the end point closes the polyline exactly.
            Assert.Equal(2, poly[poly.Count - 1].Y, 6);
        }

        /// <summary>
        /// A radius of 1 has a diameter of 2, shorter than the chord of 4, so no arc can join the
        /// points.
        /// </summary>
        [Fact]
        public void IredesLineTableArcTooTightForItsChordKeepsTheEndPoint()
        {
            LineTable table = new LineTable();
            IRLineType line = new IRLineType();
            line._StartPoint.AssignValues(0, 0, 0);
            line._EndPoint.AssignValues(4, 0, 0);
            line._InvertedRadius = new InvertedRadius(1);
            table._Line.Add(line);
            var poly = new System.Collections.Generic.List<Galmevo.EVLibrary.T3DVector>();
            Assert.True(table.PolylineFromLineTable(poly));
            // Only the start and end points are produced, which means the straight chord is kept.
            Assert.Equal(2, poly.Count);
            Assert.Equal(4, poly[1].X, 6);
        }
    
        // A rig's own option data on a hole, read with the plan, is written back with the hole.
        [Fact]
        public void IredesHoleEquipmentDataIsWrittenBack()
        {
            IREDESType plan = new IREDESType();
            DRHoleType hole = new DRHoleType();
            hole._HoleID = new DRHoleID("3");
            hole._HoleName = new IRTextShort("A3");
            plan._DrillPlan._Holes.Add(hole);
            XmlDocument doc = WritePlan(plan, Versions.Version_1_2);
            // The option element is added to the first written Hole after writing, in the OPT
            // namespace with its prefix, as a rig would add its own data.
            XmlElement feed = doc.CreateElement(Namespaces.OPT.Name, "Feed", Namespaces.OPT.URL);
            feed.InnerText = "12";
            // GetElementsByTagName matches qualified names, so this finds the hole only because
            // holes are written with no prefix.
            doc.GetElementsByTagName("Hole")[0].AppendChild(feed);

            // The plan is read straight from the in-memory document, without reparsing, and
            // written again with the same version.
            XmlDocument again = WritePlan(IREDESType.Create(doc.DocumentElement), Versions.Version_1_2);

            XmlNode written = again.GetElementsByTagName("Hole")[0].LastChild;
            // The extra element comes back as the last child of the hole, after the hole's own
            // fields, and keeps its prefix and text.
            Assert.Equal("opt:Feed", written.Name);
            Assert.Equal("12", written.InnerText);
        }
}
}
