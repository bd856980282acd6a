/*
 * Event payload listing the document definitions a site requires for plans; the list starts empty.
 */
using System.Collections.Generic;

namespace Cosmos.SiteConfig.Contracts.Events
{
    public class RequiredPlanDocumentationConfigSaved : ConfigSaved
    {
        public override SiteConfigType Type => SiteConfigType.RequiredPlanDocumentation;

        public List<DocumentDefinition> Documents { get; set; } = new List<DocumentDefinition>();
    }
}
