using System.Xml.Linq;

namespace Galmevo.Fragmentation.DataExchange
{
    /// <summary>
    /// Serialises fragmentation data to an XML file.
    /// </summary>
    public static class XmlSerializer
    {
        /// <summary>The current version supported by this serialiser.</summary>
        private const int CurrentVersion = 1;

        /// <summary>
        /// Serializes the specified fragmentation data.
        /// </summary>
        /// <param name="fragmentationData">The fragmentation data to serialise.</param>
        /// <returns>The XML data.</returns>
        public static XElement Serialize(FragmentationData fragmentationData)
        {
            // The actual data in the XML file. This is a descendant of the XML file header.
            var sipFragRoot = new XElement("FragmentationData");

            // Set the version of the data file to version 1.
            sipFragRoot.Add(new XAttribute("version", CurrentVersion));

            if (fragmentationData.SieveResults != null)
            {
                // Sections are written in a fixed order, but the reader looks each one up by name,
                // so the order does not affect round-tripping.
                sipFragRoot.Add(Serialize(fragmentationData.SieveResults));
            }

            if (fragmentationData.Measures != null)
            {
                sipFragRoot.Add(Serialize(fragmentationData.Measures));
            }

            if (fragmentationData.RosinRammlerFit != null)
            {
                sipFragRoot.Add(Serialize(fragmentationData.RosinRammlerFit));
            }

            if (fragmentationData.SwebrecFit != null)
            {
                sipFragRoot.Add(Serialize(fragmentationData.SwebrecFit));
            }

            if (fragmentationData.ProjectMetadata != null)
            {
                sipFragRoot.Add(Serialize(fragmentationData.ProjectMetadata));
            }

            return sipFragRoot;
        }

        /// <summary>
        /// Serialises the sieve results.
        /// </summary>
        /// <param name="sieveResults">The sieve results.</param>
        /// <returns>XML element data for the sieve results.</returns>
        private static XElement Serialize(Bin[] sieveResults)
        {
            var sieveResultsXml = new XElement("SieveResults");

            foreach (var bin in sieveResults)
            {
                var binXml = new XElement("Bin");
                binXml.Add(new XElement("Size", bin.Size));
                binXml.Add(new XElement("PercentPassing", bin.PercentPassing));
                sieveResultsXml.Add(binXml);
            }

            return sieveResultsXml;
        }

        /// <summary>
        /// Serializes the specified measures.
        /// </summary>
        /// <param name="measures">The measures.</param>
        /// <returns>XML element data for the measures.</returns>
        private static XElement Serialize(Measure[] measures)
        {
            var measuresXml = new XElement("Measures");

            foreach (var measure in measures)
            {
                var measureXml = new XElement("Measure");
                measureXml.Add(new XAttribute("name", measure.Name));
                // SetValue writes the double in invariant form, which the deserializer parses back
                // with the invariant culture.
                measureXml.SetValue(measure.Value);
                measuresXml.Add(measureXml);
            }

            return measuresXml;
        }

        /// <summary>
        /// Serializes the specified Rosin Rammler values.
        /// </summary>
        /// <param name="rosinRammlerFit">The Rosin Rammler output.</param>
        /// <returns>XML element data for the Rosin Rammler values.</returns>
        private static XElement Serialize(RosinRammlerFit rosinRammlerFit)
        {
            var rosinRammlerSerializable = new XElement("RosinRammlerFit");
            rosinRammlerSerializable.Add(new XElement("Xc", rosinRammlerFit.Xc));
            rosinRammlerSerializable.Add(new XElement("n", rosinRammlerFit.N));
            return rosinRammlerSerializable;
        }

        /// <summary>
        /// Serializes the specified swebrec.
        /// </summary>
        /// <param name="swebrecFit">The swebrec.</param>
        /// <returns>XML element data for the swebrec.</returns>
        private static XElement Serialize(SwebrecFit swebrecFit)
        {
            var swebrecSerializable = new XElement("SwebrecFit");
            swebrecSerializable.Add(new XElement("Xmax", swebrecFit.XMax));
            swebrecSerializable.Add(new XElement("X50", swebrecFit.X50));
            swebrecSerializable.Add(new XElement("b", swebrecFit.B));
            return swebrecSerializable;
        }

        /// <summary>
        /// Serializes the specified project metadata.
        /// </summary>
        /// <param name="projectMetadata">The project metadata.</param>
        /// <returns>XML element data for the project metadata.</returns>
        private static XElement Serialize(ProjectMetadata projectMetadata)
        {
            var projectMetadataXml = new XElement("ProjectMetadata");
            // Name, Processor and ProcessorVersion are always written because the ProjectMetadata
            // constructor guarantees they are non-null and the reader treats them as required.
            projectMetadataXml.Add(new XElement("Name", projectMetadata.Name));

            // Null optional strings are omitted rather than written empty, so that reading back
            // yields null instead of an empty string.
            if (projectMetadata.Author != null)
            {
                projectMetadataXml.Add(new XElement("Author", projectMetadata.Author));
            }

            if (projectMetadata.Notes != null)
            {
                projectMetadataXml.Add(new XElement("Notes", projectMetadata.Notes));
            }

            if (projectMetadata.Group != null)
            {
                projectMetadataXml.Add(new XElement("Group", projectMetadata.Group));
            }

            projectMetadataXml.Add(new XElement("Processor", projectMetadata.Processor));
            projectMetadataXml.Add(new XElement("ProcessorVersion", projectMetadata.ProcessorVersion));
            // NumberOfPhotos and TotalAreaAnalysed are always written, since the reader requires
            // both.
            projectMetadataXml.Add(new XElement("NumberOfPhotos", projectMetadata.NumberOfPhotos));
            projectMetadataXml.Add(new XElement("TotalAreaAnalysed", projectMetadata.TotalAreaAnalysed));

            // BinSize is written only when set; an absent element reads back as null, keeping null
            // distinct from zero.
            if (projectMetadata.BinSize.HasValue)
            {
                projectMetadataXml.Add(new XElement("BinSize", projectMetadata.BinSize));
            }

            return projectMetadataXml;
        }
    }
}
