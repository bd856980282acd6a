/*
 * Incoming document definition. Id is nullable, so a new definition can be sent without one, in
 * line with the NewDocumentDefinitionsHaveIds code.
 */
using System;

namespace Cosmos.SiteConfig.Contracts.Post
{
    public class DocumentDefinitionPost
    {
        public Guid? Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool IsMandatory { get; set; }
        public string Template { get; set; }
        public bool IsDeleted { get; set; }
        public bool EnableFieldDeviceSync { get; set; }
    }
}
