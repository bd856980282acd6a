/*
 * Read-side document definition. Unlike DocumentDefinitionPost, its Id is a non-nullable Guid, so
 * the Id here can never be null.
 */
using System;

namespace Cosmos.SiteConfig.Contracts.Get
{
    public class DocumentDefinition
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool IsMandatory { get; set; }
        public string Template { get; set; }
        public bool IsDeleted { get; set; }
        public bool EnableFieldDeviceSync { get; set; }
    }
}
