using System.Linq;

namespace Cosmos.Contracts.Api.Swagger
{
    /// <summary>
    /// The most important part of this attribute is the constructor, which takes a variable amount of strings.
    /// Each one of the strings should be one name of an API document.
    /// The IsExcluded method reports whether the resource is excluded from a given API document.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.All)]
    public class ExcludeFromApiDocumentAttribute : System.Attribute
    {
        private readonly string[] documents;

        /// <summary>
        /// Names should match ExternalApiDocs values; matching is exact and case-sensitive.
        /// </summary>
        public ExcludeFromApiDocumentAttribute(params string[] documents)
        {
            this.documents = documents;
        }

        public bool IsExcluded(string document)
        {
            // With no names given, the resource is excluded from every document.
            if (documents == null || documents.Length == 0)
            {
                // By default, if this attribute is just included without a parameter, it will
                // exclude it from any document processing. This is because if the constructor
                // gets nothing, it can't possibly know which document(s) are being excluded.
                // To get by this, we use this as our default method of exclusion.
                return true;
            }

            // A null document name matches only if null was passed to the constructor.
            return documents.Contains(document);
        }
    }
}
