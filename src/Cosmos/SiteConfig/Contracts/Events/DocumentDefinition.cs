/*
 * Describes one plan document definition, with its template and flags for mandatory, deleted and
 * field-device sync.
 */
using System;

namespace Cosmos.SiteConfig.Contracts.Events
{
    public class DocumentDefinition
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public bool IsMandatory { get; set; }

        public string Template { get; set; }

        public bool IsDeleted { get; set; }

        public bool EnableFieldDeviceSync { get; set; }
    }
}
