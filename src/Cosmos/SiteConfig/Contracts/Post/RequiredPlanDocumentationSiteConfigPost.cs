/*
 * Required-documentation request body. Documents starts empty, so an omitted list deserializes as
 * an empty list rather than null.
 */
using System.Collections.Generic;

namespace Cosmos.SiteConfig.Contracts.Post
{
    public class RequiredPlanDocumentationSiteConfigPost : SiteConfigPost
    {
        public override SiteConfigType Type { get; } = SiteConfigType.RequiredPlanDocumentation;
        public List<DocumentDefinitionPost> Documents { get; set; } = new List<DocumentDefinitionPost>();
    }
}
