/*
 * Site config listing the document definitions a site requires for plans; the list starts empty.
 */
using System.Collections.Generic;

namespace Cosmos.SiteConfig.Contracts.Get
{
    public class RequiredPlanDocumentationSiteConfig : SiteConfig
    {
        public override SiteConfigType Type => SiteConfigType.RequiredPlanDocumentation;

        public List<DocumentDefinition> Documents { get; set; } = new List<DocumentDefinition>();
    }
}
