/*
 * Builds a KML document in memory from the chosen holes of a blast, then saves it as plain XML or
 * zipped, depending on the file extension.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Coordinates;
using Ionic.Zip;

namespace Galmevo.SPCommon.Exports.KML
{
    /// <summary>
    /// Writes the holes of a blast as KML placemarks at their collars' latitude and longitude (by
    /// the blast's site transform); a file named .kmz gets the KML zipped as doc.kml.
    /// </summary>
    public static class KmlFiles
    {
        /// <summary>
        /// Every element is created in this namespace, so readers find them under the KML 2.2
        /// namespace rather than as unqualified XML.
        /// </summary>
        private static readonly XNamespace Kml = "http://www.opengis.net/kml/2.2";

        public static void Export(string fileName, SPBlast blast, ItemSelection selection)
        {
            var document = new XElement(Kml + "Document", new XElement(Kml + "name", Path.GetFileNameWithoutExtension(fileName)));
            // A selection value other than All, Selected or Visible matches no hole, leaving a
            // document that holds only its name.
            var holes = blast.Nodes.OfType<SPHole>().Where(h =>
                selection == ItemSelection.All ||
                (selection == ItemSelection.Selected && h.Selected) ||
                (selection == ItemSelection.Visible && h.IsVisible()));
            foreach (var hole in holes)
            {
                EVGeoCoordinate geo = blast.SpatialTransform.Inverse(hole.Coords);
                // KML lists longitude before latitude. The invariant culture keeps the decimal
                // point fixed whatever the system locale, so it never clashes with the comma
                // separators.
                document.Add(new XElement(Kml + "Placemark",
                    new XElement(Kml + "name", hole.HoleID),
                    new XElement(Kml + "Point",
                        new XElement(Kml + "coordinates", string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", geo.Longitude, geo.Latitude, geo.Altitude)))));
            }
            var kml = new XDocument(new XDeclaration("1.0", "utf-8", null), new XElement(Kml + "kml", document));

            // The extension check ignores case, so .KMZ is zipped too; anything else, including
            // .kml, is saved as plain XML.
            if (string.Equals(Path.GetExtension(fileName), ".kmz", StringComparison.OrdinalIgnoreCase))
            {
                using (var zip = new ZipFile())
                using (var stream = new MemoryStream())
                {
                    // The document is serialized to memory first, so its bytes can be added as the
                    // doc.kml entry without a temporary file.
                    kml.Save(stream);
                    zip.AddEntry("doc.kml", stream.ToArray());
                    zip.Save(fileName);
                }
            }
            else
            {
                kml.Save(fileName);
            }
        }
    }
}
