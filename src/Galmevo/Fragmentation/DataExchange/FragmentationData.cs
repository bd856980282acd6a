namespace Galmevo.Fragmentation.DataExchange
{
    /// <summary>
    /// Represents the results of running SipFrag.
    /// </summary>
    public sealed class FragmentationData
    {
        /// <summary>
        /// To be used for deserialising a SipFrag report if the project metadata is unavailable.
        /// </summary>
        /// <param name="sieveResults">The sieve results.</param>
        /// <param name="measures">The measures.</param>
        /// <param name="rosinRammlerFit">The Rosin Rammler Fit.</param>
        /// <param name="swebrecFit">The Swebrec Fit.</param>
        /// <param name="projectMetadata">The project metadata.</param>
        public FragmentationData(Bin[] sieveResults = null, Measure[] measures = null, RosinRammlerFit rosinRammlerFit = null, SwebrecFit swebrecFit = null, ProjectMetadata projectMetadata = null)
        {
            // Every section may be null, and each null section is omitted from the XML. The arrays
            // are stored by reference rather than copied, so changes the caller later makes to
            // them show through.
            SieveResults = sieveResults;
            Measures = measures;
            RosinRammlerFit = rosinRammlerFit;
            SwebrecFit = swebrecFit;
            // Null here means the project details are unavailable, as when a report carries only
            // results.
            ProjectMetadata = projectMetadata;
        }

        /// <summary>
        /// Gets or sets the sieve results.
        /// </summary>
        /// <value>The sieve results.</value>
        public Bin[] SieveResults { get; set; }

        /// <summary>
        /// Gets or sets the measures.
        /// </summary>
        /// <value>The measures.</value>
        public Measure[] Measures { get; set; }

        /// <summary>
        /// Gets or sets the Rosin Rammler Fit.
        /// </summary>
        /// <value>The Rosin Rammler Fit.</value>
        public RosinRammlerFit RosinRammlerFit { get; set; }

        /// <summary>
        /// Gets or sets the Swebrec Fit.
        /// </summary>
        /// <value>The Swebrec Fit.</value>
        public SwebrecFit SwebrecFit { get; set; }

        /// <summary>
        /// Gets or sets the project metadata.
        /// </summary>
        /// <value>The project metadata.</value>
        public ProjectMetadata ProjectMetadata { get; set; }
    }
}
