using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;
using Galmevo.Common.IO;

namespace Galmevo.Fragmentation.DataExchange
{
    /// <summary>
    /// Deserialises fragmentation data from an XML file.
    /// </summary>
    public static class XmlDeserializer
    {
        /// <summary>The current version supported by this deserialiser.</summary>
        private const int CurrentVersion = 1;

        /// <summary>
        /// Deserializes the specified root element.
        /// </summary>
        /// <param name="rootElement">The root element of the XML file.</param>
        /// <returns>The deserialised representation of the file.</returns>
        public static FragmentationData Deserialize(XElement rootElement)
        {
            if (rootElement == null)
            {
                throw new ArgumentNullException("rootElement");
            }

            // The match ignores case and namespace, so a root named "fragmentationdata" in any XML
            // namespace is accepted.
            if (!rootElement.Name.LocalName.Equals("FragmentationData", StringComparison.InvariantCultureIgnoreCase))
            {
                throw new InvalidFileFormatException("Expected root element(FragmentationData) not found. Instead found: " + 
                                                     rootElement.Name.LocalName);
            }

            // Only newer versions are refused; older or equal versions are read with the current
            // rules, so a version 1 reader must stay able to read every earlier layout.
            var version = rootElement.IntAttribute("version");
            if (version > CurrentVersion)
            {
                throw new UnsupportedFileVersionException(string.Format("Version found: {0}, Supported: {1}", version, CurrentVersion));
            }

            var fragmentationData = new FragmentationData();

            // Every section is optional; a missing element leaves the matching property null
            // rather than failing, mirroring the serializer, which omits null sections.
            if (rootElement.Element("SieveResults") != null)
            {
                fragmentationData.SieveResults = DeserializeSieveResults(rootElement.Element("SieveResults"));  
            }

            if (rootElement.Element("Measures") != null)
            {
                fragmentationData.Measures = DeserializeMeasures(rootElement.Element("Measures"));  
            }

            if (rootElement.Element("RosinRammlerFit") != null)
            {
                fragmentationData.RosinRammlerFit = DeserializeRosinRammlerFit(rootElement.Element("RosinRammlerFit"));  
            }

            if (rootElement.Element("SwebrecFit") != null)
            {
                fragmentationData.SwebrecFit = DeserializeSwebrecFit(rootElement.Element("SwebrecFit"));  
            }

             if (rootElement.Element("ProjectMetadata") != null)
            {
                fragmentationData.ProjectMetadata = DeserializeProjectMetadata(rootElement.Element("ProjectMetadata"));  
            }

            return fragmentationData;
        }

        /// <summary>
        /// Deserializes the sieve results.
        /// </summary>
        /// <param name="sieveResultsElement">The sieve results element.</param>
        /// <returns>The deserialised representation of the sieve results.</returns>
        private static Bin[] DeserializeSieveResults(XElement sieveResultsElement)
        {
            var sieveResults = new List<Bin>();
            // Bins are kept in document order; no sorting by size is applied, so the order written
            // by the serializer is the order read back.
            foreach (var binElement in sieveResultsElement.Elements("Bin"))
            {
                var size = binElement.DoubleElement("Size");
                var percentPassing = binElement.DoubleElement("PercentPassing");
                sieveResults.Add(new Bin(size, percentPassing));
            }

            return sieveResults.ToArray();
        }

        /// <summary>
        /// Deserializes the measures.
        /// </summary>
        /// <param name="measuresElement">The measures element.</param>
        /// <returns>The deserialised representation of the measures.</returns>
        private static Measure[] DeserializeMeasures(XElement measuresElement)
        {
            var measures = new List<Measure>();
            foreach (var measureElement in measuresElement.Elements("Measure"))
            {
                // The measure name comes from an attribute while its value is the element text,
                // matching how the serializer writes each measure.
                var name = measureElement.StringAttribute("name");
                double value;
                // The invariant culture is required because the serializer writes numbers through
                // LINQ to XML, which always uses a '.' decimal separator; a culture such as German
                // would otherwise misread "1.5".
                var success = double.TryParse(measureElement.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out value);

                if (!success)
                {
                    // A malformed value aborts the whole document rather than skipping one
                    // measure, so callers never see a partial measure list.
                    throw new InvalidFileFormatException(string.Format("The measure '{0}' has an invalid value: '{1}'", name, measureElement.Value));
                }

                measures.Add(new Measure(name, value));
            }
                
            return measures.ToArray();
        }

        /// <summary>
        /// Deserializes the rosin rammler element.
        /// </summary>
        /// <param name="rosinRammlerElement">The rosin rammler element.</param>
        /// <returns>The deserialised representation of the rosin rammler element.</returns>
        private static RosinRammlerFit DeserializeRosinRammlerFit(XElement rosinRammlerElement)
        {
            var xc = rosinRammlerElement.DoubleElement("Xc");
            // Element names are case sensitive here: the uniformity index is stored as lower-case
            // "n", unlike "Xc".
            var n = rosinRammlerElement.DoubleElement("n");
            return new RosinRammlerFit(xc, n);
        }

        /// <summary>
        /// Deserializes the swebrec element.
        /// </summary>
        /// <param name="swebrecElement">The swebrec element.</param>
        /// <returns>The deserialised representation of the swebrec element.</returns>
        private static SwebrecFit DeserializeSwebrecFit(XElement swebrecElement)
        {
            var xmax = swebrecElement.DoubleElement("Xmax");
            var x50 = swebrecElement.DoubleElement("X50");
            // As with "n", the Swebrec uniformity index is the lower-case element "b", while
            // "Xmax" differs in case from the XMax property.
            var b = swebrecElement.DoubleElement("b");
            return new SwebrecFit(xmax, x50, b);
        }

        /// <summary>
        /// Deserializes the project metadata element.
        /// </summary>
        /// <param name="projectMetadataElement">The project metadata element.</param>
        /// <returns>The deserialised representation of the project metadata element.</returns>
        private static ProjectMetadata DeserializeProjectMetadata(XElement projectMetadataElement)
        {
            // Name, Processor and ProcessorVersion are read as required, matching the null checks
            // in the ProjectMetadata constructor; the other three strings may be absent.
            var name = projectMetadataElement.StringElement("Name", false);
            var author = projectMetadataElement.StringElement("Author", true);
            var notes = projectMetadataElement.StringElement("Notes", true);
            var group = projectMetadataElement.StringElement("Group", true);
            var processor = projectMetadataElement.StringElement("Processor", false);
            var processorVersion = projectMetadataElement.StringElement("ProcessorVersion", false);
            var numberOfPhotos = projectMetadataElement.IntElement("NumberOfPhotos");
            var totalAreaAnalysed = projectMetadataElement.DoubleElement("TotalAreaAnalysed");
            // BinSize is optional; when the element is missing the value stays null instead of
            // defaulting to zero.
            var binSize = projectMetadataElement.DoubleElement("BinSize", default(double?));
            return new ProjectMetadata(name, author, notes, group, processor, processorVersion, numberOfPhotos, totalAreaAnalysed, binSize);
        }
    }
}
