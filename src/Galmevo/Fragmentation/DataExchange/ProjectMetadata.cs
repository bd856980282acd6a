using System;

namespace Galmevo.Fragmentation.DataExchange
{
    /// <summary>
    /// Represents the project metadata.
    /// </summary>
    public sealed class ProjectMetadata
    {
        /// <summary>Project name.</summary>
        private readonly string name;

        /// <summary>The author.</summary>
        private readonly string author;

        /// <summary>The project notes.</summary>
        private readonly string notes;

        /// <summary>The group to which the project is allocated.</summary>
        private readonly string group;

        /// <summary>The name of the fragmentation analysis tool.</summary>
        private readonly string processor;

        /// <summary>The version of the fragmentation analysis tool.</summary>
        private readonly string processorVersion;

        /// <summary>The number of photographs analysed.</summary>
        private readonly int numberOfPhotos;

        /// <summary>The area analysed in metres squared.</summary>
        private readonly double totalAreaAnalysed;

        /// <summary>Size (in metres) of the rectangular bins.</summary>
        private readonly double? binSize;

        /// <summary>
        /// Initialises a new instance of the <see cref="ProjectMetadata"/> class.
        /// </summary>
        /// <param name="name">The project name.</param>
        /// <param name="author">The author.</param>
        /// <param name="notes">The project notes.</param>
        /// <param name="group">The group to which the project is allocated.</param>
        /// <param name="processor">The name of the fragmentation analysis tool.</param>
        /// <param name="processorVersion">The version of the fragmentation analysis tool.</param>
        /// <param name="numberOfPhotos">The number of photographs analysed.</param>
        /// <param name="totalAreaAnalysed">The area analysed (in metres squared).</param>
        /// <param name="binSize">Size (in metres) of the rectangular bins.</param>
        /// <exception cref="System.ArgumentNullException">name</exception>
        public ProjectMetadata(
            string name,
            string author,
            string notes,
            string group,
            string processor,
            string processorVersion,
            int numberOfPhotos,
            double totalAreaAnalysed,
            double? binSize)
        {
            // These three strings must be non-null because the serializer always writes them and
            // the deserializer reads them as required elements; author, notes and group may be
            // null and are then left out of the XML.
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }

            if (processor == null)
            {
                throw new ArgumentNullException("processor");
            }

            if (processorVersion == null)
            {
                throw new ArgumentNullException("processorVersion");
            }

            this.name = name;
            this.author = author;
            this.notes = notes;
            this.group = group;
            this.processor = processor;
            this.processorVersion = processorVersion;
            // Neither the count nor the area is range-checked, so zero or negative values are
            // stored and round-trip unchanged.
            this.numberOfPhotos = numberOfPhotos;
            this.totalAreaAnalysed = totalAreaAnalysed;
            // Null means no bin size was recorded, and it is kept distinct from zero; the
            // serializer writes the BinSize element only when a value is present.
            this.binSize = binSize;
        }

        /// <summary>
        /// Gets the project name.
        /// </summary>
        /// <value>The project name.</value>
        public string Name
        {
            get { return name; }
        }

        /// <summary>
        /// Gets the author.
        /// </summary>
        /// <value>The author.</value>
        public string Author
        {
            get { return author; }
        }

        /// <summary>
        /// Gets the project notes.
        /// </summary>
        /// <value>The project notes.</value>
        public string Notes
        {
            get { return notes; }
        }

        /// <summary>
        /// Gets the group to which the project is allocated.
        /// </summary>
        /// <value>The group.</value>
        public string Group
        {
            get { return group; }
        }

        /// <summary>
        /// Gets the name of the fragmentation analysis tool.
        /// </summary>
        /// <value>The processor.</value>
        public string Processor
        {
            get { return processor; }
        }

        /// <summary>
        /// Gets the version of the fragmentation analysis tool.
        /// </summary>
        /// <value>The processor version.</value>
        public string ProcessorVersion
        {
            get { return processorVersion; }
        }

        /// <summary>
        /// Gets the number of photographs analysed.
        /// </summary>
        /// <value>The number of photographs analysed.</value>
        public int NumberOfPhotos 
        { 
            get { return numberOfPhotos; } 
        }

        /// <summary>
        /// Gets the area analysed in metres squared.
        /// </summary>
        /// <value>The area analysed in metres squared.</value>
        public double TotalAreaAnalysed 
        { 
            get { return totalAreaAnalysed; }
        }

        /// <summary>
        /// Gets Size (in metres) of the rectangular bins.
        /// </summary>
        /// <value>Size (in metres) of the rectangular bins.</value>
        public double? BinSize 
        { 
            get { return binSize; } 
        }
    }
}
