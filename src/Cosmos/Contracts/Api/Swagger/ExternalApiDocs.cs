namespace Cosmos.Contracts.Api.Swagger
{
    /// <summary>
    /// A list of API documents that will be generated, which are used for documentation.
    /// </summary>
    public static class ExternalApiDocs
    {
        /// <summary>
        /// These values are compared with exact string equality in ExcludeFromApiDocumentAttribute,
        /// so renaming one changes exclusion.
        /// </summary>
        public const string customer = "customer";
        public const string design = "design";
        public const string complete = "complete";
    }
}
