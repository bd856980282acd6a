namespace Cosmos.SiteConfig.Contracts
{
    /// <summary>
    /// An identification of the site task that a hole comment is associated with.
    /// </summary>
    public enum HoleCommentTask
    {
        /// <summary>
        /// An unknown hole comment task type.
        /// </summary>
        Unknown,

        /// <summary>
        /// A comment associated with a hole design.
        /// </summary>
        Design,

        /// <summary>
        /// A comment associated with a drilling event.
        /// </summary>
        Drill,

        /// <summary>
        /// A comment associated with a drill measure event.
        /// </summary>
        Measure,

        /// <summary>
        /// A comment associated with a load event.
        /// </summary>
        Load
    }
}
