/*
 * xUnit tests for utility code that run each unit on small fixed inputs and assert on the results.
 * The units are: XML object round trips, per-user XML preference stores, INI parsing, length and
 * mass conversions, OID naming and ordering, BLIS zip loading, StringKeyList XML reading, Word
 * style export, matrix solving, and reading numbers from a stream. Tests that touch disk build
 * unique names from a Guid and delete what they made in a finally block. No state is shared
 * between tests.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Calnoza.Utils;
using Calnoza.Utils.IO;
using Galmevo.Common.IO.INI;
using Galmevo.Common.Units;
using Galmevo.Services.OIDs;
using Galmevo.Shotplus.BlisData;
using System.IO.Compression;
using Xunit;

namespace Galmevo.Tests
{
    public class UtilsTests
    {
        /// <summary>
        /// Gives OIDComparer&lt;Item&gt; a concrete OIDContainer to compare, with its OID built
        /// from the given name.
        /// </summary>
        private class Item : OIDContainer
        {
            public Item(string name) { OID = new OID(name); }
        }

        [Fact]
        public void ObjectWrittenWithXmlExtendedWriterIsReadBack()
        {
            var date = new HolidayDate(new DateTime(2024, 12, 25), "Christmas");
            var stream = new MemoryStream();
            var writer = new XmlExtendedWriter(stream, Encoding.UTF8) { XmlRootName = "Holidays" };
            // The root name set on the writer is matched on the reader below; BeginDoc and EndDoc
            // bracket the single WriteValue.
            writer.BeginDoc();
            writer.WriteValue("Day", date);
            writer.EndDoc();
            // Flush pushes buffered output into the MemoryStream before it is rewound and read.
            writer.Flush();

            stream.Position = 0;
            var reader = new XmlExtendedReader(stream);
            // Registers the types from HolidayDate's assembly on the reader before BeginDoc, ahead
            // of ReadObjectValue, whose result is cast to HolidayDate.
            reader.AddDefaultClasses(typeof(HolidayDate).Assembly);
            reader.XmlRootName = "Holidays";
            reader.BeginDoc();
            var read = (HolidayDate)reader.ReadObjectValue("Day");
            reader.EndDoc();

            Assert.Equal(new DateTime(2024, 12, 25), read.Date);
            Assert.Equal("Christmas", read.Description);
        }

        [Fact]
        public void PreferencesAreStoredAndReadBack()
        {
            // A fresh application name per run keeps this store apart from other runs and from the
            // next test.
            string app = "UtilsTests" + Guid.NewGuid().ToString("N");
            var mgr = new XmlUserPreferenceMgr("GalmevoTests", app, "");
            mgr.InternalRootNode["User"].AddNew("Grid").SetValue("Spacing", 2.5);
            mgr.InternalUpdateStore();

            try
            {
                // A second manager reads the store, so the assert checks what was written out
                // rather than the first manager's in-memory tree.
                var again = new XmlUserPreferenceMgr("GalmevoTests", app, "");
                again.InternalReadStore();
                Assert.Equal(2.5, again.InternalRootNode["User"]["Grid"].asDouble("Spacing"));
            }
            finally
            {
                // Removes the per-application folder under LocalApplicationData if it exists; it
                // is not an error if it is absent.
                string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GalmevoTests", app);
                if (Directory.Exists(folder))
                    Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void PreferencesUpdatedThroughTheRootPathAreStored()
        {
            string app = "UtilsTests" + Guid.NewGuid().ToString("N");
            var mgr = new XmlUserPreferenceMgr("GalmevoTests", app, "");
            // The store is read before the node is added, and the update is then given the root
            // path "/" rather than the no-argument overload.
            mgr.InternalReadStore();
            mgr.InternalRootNode["User"].AddNew("Grid").SetValue("Spacing", 2.5);
            mgr.InternalUpdateStore("/");

            try
            {
                var again = new XmlUserPreferenceMgr("GalmevoTests", app, "");
                again.InternalReadStore();
                Assert.Equal(2.5, again.InternalRootNode["User"]["Grid"].asDouble("Spacing"));
            }
            finally
            {
                // Both LocalApplicationData and CommonApplicationData are checked, and each folder
                // is deleted only if it exists.
                foreach (var special in new[] { Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolder.CommonApplicationData })
                {
                    string folder = Path.Combine(Environment.GetFolderPath(special), "GalmevoTests", app);
                    if (Directory.Exists(folder))
                        Directory.Delete(folder, true);
                }
            }
        }

        [Fact]
        public void IniFileIsParsedIntoSectionsAndTypedSettings()
        {
            // The input mixes a ';' comment line, spaces around '=' ("Holes = 42") and a blank
            // line between sections; only the two bracketed headers count as sections.
            var ini = IniFile.FromString("; comment\r\n[Blast]\r\nHoles = 42\r\nEBS=true\r\n\r\n[Site]\r\nName=North Pit\r\n");

            Assert.Equal(2, ini.Sections.Count);
            Assert.Equal(42, ini["Blast"].GetSetting("Holes", 0));
            Assert.True(ini["Blast"].GetSetting("EBS", false));
            // A key absent from the section yields the supplied default, 7 here.
            Assert.Equal(7, ini["Blast"].GetSetting("Missing", 7));
            Assert.Equal("North Pit", ini.GetSection("Site")["Name"]);
            // A key=value line with no section header before it is rejected with IniFileException.
            Assert.Throws<IniFileException>(() => IniFile.FromString("Key=Value"));
        }

        [Fact]
        public void LengthAndMassConvertThroughSiUnits()
        {
            // The third argument is the number of decimal places compared: 1500 mm × 0.001 = 1.5
            // m, and 10 ft × 0.3048 = 3.048 m.
            Assert.Equal(1.5, Length.ToSiUnit(LengthUnit.Millimeters, 1500.0), 12);
            Assert.Equal(3.048, Length.ToSiUnit(LengthUnit.Feet, 10.0), 12);
            // The decimal overload is compared exactly, with no precision argument: 100 in ×
            // 0.0254 = 2.54 m.
            Assert.Equal(2.54m, Length.ToSiUnit(LengthUnit.Inches, 100m));
            Assert.Equal(1000.0, Length.FromSiUnit(LengthUnit.Millimeters, 1.0), 9);
            // 10 lb × 0.45359237 = 4.5359237 kg, and the next line converts that back to 10 lb.
            Assert.Equal(4.5359237, Mass.ToSiUnit(MassUnit.Pounds, 10.0), 12);
            Assert.Equal(10.0, Mass.FromSiUnit(MassUnit.Pounds, 4.5359237), 12);
        }

        [Fact]
        public void OidIncrementsItsLastPartAndComparesByParts()
        {
            // The trailing digit run is incremented by value, so 9 carries to 10; where the name
            // ends in a letter, as in ROW1A, that letter advances instead.
            Assert.Equal("A10", new OID("A9").Increment().Name);
            Assert.Equal("ROW1B", new OID("ROW1A").Increment().Name);
            // Ordinal string order would put "A10" before "A9"; the comparer orders the numeric
            // parts by value, so A9 comes first.
            Assert.True(new OIDComparer<Item>().Compare(new Item("A9"), new Item("A10")) < 0);
            Assert.True(new OID("9").CompareTo(new OID("10")) < 0);
            var oid = new OID("B1");
            // A clone equals its source, but an OID newly built from the same name does not, so
            // equality here is not by name alone.
            Assert.Equal(oid, (OID)oid.Clone());
            Assert.NotEqual(oid, new OID("B1"));
        }

        [Fact]
        public void IniFileKeepsEqualsSignsInAValue()
        {
            // The value itself contains '=' characters, so only the first '=' on the line
            // separates key from value.
            var ini = IniFile.FromString("[Cloud]\r\nToken=YWJj==\r\n");

            Assert.Equal("YWJj==", ini["Cloud"]["Token"]);
            // ToString writes the pair back with the value unchanged.
            Assert.Contains("Token=YWJj==", ini.ToString());
        }

        [Fact]
        public void OidsWithLongDigitRunsSortByValue()
        {
            var comparer = new OIDComparer<Item>();
            // 12345678901 is above the int range (2,147,483,647), yet the run still compares by
            // value, above 2.
            Assert.True(comparer.Compare(new Item("A12345678901"), new Item("A2")) > 0);
            // The leading zero makes the second run longer, but 12345678901 < 12345678902 by
            // value.
            Assert.True(new OID("12345678901").CompareTo(new OID("012345678902")) < 0);
            // A5 followed by A3 runs backwards, so the pair is not reported as in sequence; the
            // third argument is null.
            Assert.False(comparer.AreInSequence(new Item("A5"), new Item("A3"), null));
        }

        [Fact]
        public void OidWithoutGuidIsFoundBySameNamedOidInASet()
        {
            // HashSet lookup needs equal hash codes as well as Equals, so this checks both for an
            // OID built with Guid.Empty against one built from the name alone.
            var set = new System.Collections.Generic.HashSet<OID> { new OID("B1", Guid.Empty) };
            Assert.True(set.Contains(new OID("B1")));
        }

        [Fact]
        public void BlisFileIsLoadedFromItsZip()
        {
            const string xml =
                "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                "<BlisBlastData xmlns=\"http://www.galmevo.com/namespaces/blis\">" +
                "<BlastIdentification><BlastTitle>Bench 12</BlastTitle></BlastIdentification>" +
                "<BlastBounds IsClosed=\"true\">" +
                "<Coordinate><X>0</X><Y>0</Y><Z>100</Z></Coordinate>" +
                "<Coordinate><X>20</X><Y>0</Y><Z>100</Z></Coordinate>" +
                "<Coordinate><X>20</X><Y>10</Y><Z>100</Z></Coordinate>" +
                "</BlastBounds>" +
                "<Holes><Hole><HoleId>A1</HoleId><DesignLength>12.5</DesignLength></Hole></Holes>" +
                "</BlisBlastData>";
            // A Guid in the temp file name keeps parallel or repeated runs from colliding.
            string file = Path.Combine(Path.GetTempPath(), "blis" + Guid.NewGuid().ToString("N") + ".zip");
            try
            {
                // The nested usings dispose the writer before the archive, so the entry's text is
                // flushed before the zip is finalised; UTF8Encoding(false) writes no byte-order
                // mark.
                using (var zip = ZipFile.Open(file, ZipArchiveMode.Create))
                using (var writer = new StreamWriter(zip.CreateEntry("BlisData.Xml").Open(), new UTF8Encoding(false)))
                    writer.Write(xml);

                // LoadBlisData is given the zip path and reads the BlisData.Xml entry created
                // above.
                BlisBlastData data = BlisDataHelpers.LoadBlisData(file);

                Assert.Equal("Bench 12", data.BlastIdentification.BlastTitle);
                Assert.True(data.BlastBounds.IsClosed);
                Assert.Equal(3, data.BlastBounds.Coordinate.Length);
                // Coordinate[2] is the third corner, (20, 10, 100).
                Assert.Equal(20.0, data.BlastBounds.Coordinate[2].X);
                Assert.Equal("A1", data.Holes.Hole[0].HoleId);
                Assert.Equal(12.5, data.Holes.Hole[0].DesignLength);
                // The polygon streams as X, Y, Z doubles per coordinate.
                Assert.Equal(3 * 3 * sizeof(double), BlisDataHelpers.BlisPolygonToStream(data.BlastBounds).Length);
            }
            finally
            {
                // File.Delete does not throw when the file does not exist, so this also runs if
                // creating the zip failed.
                File.Delete(file);
            }
        }

        // ReadXml begins on the list's wrapper element, as an IXmlSerializable read does.
        [Fact]
        public void StringKeyListReadsItsPairsFromTheWrapperElement()
        {
            string xml = "<StringKeyList><KVP Key=\"a\" Val=\"1\" /><KVP Key=\"b\" Val=\"2\" /></StringKeyList>";
            var reader = new XmlExtendedReader(new MemoryStream(Encoding.UTF8.GetBytes(xml)));
            var list = new StringKeyList();

            // Running ReadXml on a task with a 5-second Wait makes the test fail, rather than
            // hang, if the read never returns.
            Assert.True(System.Threading.Tasks.Task.Run(() => list.ReadXml(reader)).Wait(5000), "ReadXml returns");
            // Text joins the pairs as key=value, separated by ';', in document order.
            Assert.Equal("a=1;b=2", list.Text);
        }

        // The built-in "para" style is 10 pt (size 20) Arial: its run properties stand beside its
        // paragraph properties, where text takes them from.
        [Fact]
        public void WordStyleFontAndSizeStandBesideTheParagraphProperties()
        {
            // GetTempFileName creates an empty file, which the exporter then writes to.
            string file = Path.GetTempFileName();
            try
            {
                var exporter = new WordExporter(file);
                exporter.BeginFile("Title", "Subject", "Author");
                exporter.EndFile();

                XNamespace w = "http://schemas.microsoft.com/office/word/2003/wordml";
                // Single fails the test if the file has no style with styleId "para", or more than
                // one.
                XElement para = XDocument.Load(file).Descendants(w + "style").Single(s => (string)s.Attribute(w + "styleId") == "para");
                XElement rPr = para.Element(w + "rPr");
                Assert.NotNull(rPr);
                Assert.Equal("Arial", (string)rPr.Element(w + "rFonts").Attribute(w + "ascii"));
                Assert.Equal("20", (string)rPr.Element(w + "sz").Attribute(w + "val"));
            }
            finally
            {
                File.Delete(file);
            }
        }

        // x + 3y = 4, 2x + y = 3 has x = y = 1 and determinant -5; with the second row changed to
        // 4x + y = 5 it still has x = y = 1, and the determinant becomes -11.
        [Fact]
        public void MatrixSolvesAgainAfterAnElementChanges()
        {
            var a = new MatrixOfDouble(2, 2);
            a.SetRow(0, new double[] { 1, 3 });
            a.SetRow(1, new double[] { 2, 1 });
            // Determinant is taken before the element changes, so the later asserts would catch
            // any result left over from the old values.
            Assert.Equal(-5, a.Determinant(), 9);

            a[1, 0] = 4;
            double[] x = a.SolveWith(new double[] { 4, 5 });

            Assert.Equal(1, x[0], 9);
            Assert.Equal(1, x[1], 9);
            Assert.Equal(-11, a.Determinant(), 9);
        }

        // "12 -5A": the next number is 12, read up to the letter, which is left in c.
        [Fact]
        public void NextNumberBeforeASecondSignedNumberIsTheFirst()
        {
            char c = ' ';
            using (var sr = new StreamReader(new MemoryStream(Encoding.ASCII.GetBytes("12 -5A"))))
            {
                // GetNextNum returns true when it has read a number; c is passed by ref and
                // carries the character it stopped on.
                Assert.True(StreamReaderUtils.GetNextNum(sr, out int num, ref c));
                Assert.Equal(12, num);
                Assert.Equal('A', c);
            }
        }

        // A matrix whose first column is all zero is singular, so its determinant is 0.
        [Fact]
        public void DeterminantOfASingularMatrixIsZero()
        {
            var a = new MatrixOfDouble(2, 2);
            a.SetRow(0, new double[] { 0, 1 });
            a.SetRow(1, new double[] { 0, 2 });
            Assert.Equal(0, a.Determinant(), 9);
        }

        // A string array is no IXmlSerializable class, so writing it as a value fails with the
        // writer's own error, which names its type.
        [Fact]
        public void WritingAStringArrayValueFailsWithTheWritersErrorNamingItsType()
        {
            // Only BeginDoc is called, with no root name set; the exception comes from WriteValue.
            var writer = new XmlExtendedWriter(new MemoryStream(), Encoding.UTF8);
            writer.BeginDoc();
            var ex = Assert.Throws<InvldXSerialXmlException>(() => writer.WriteValue("Names", new[] { "a", "b" }));
            Assert.Contains("System.String[]", ex.Message);
        }
    }
}
