/*
 * Site group id, name and deletion flag, with no role field.
 */
using System;

namespace Cosmos.Security.Contracts.Get
{
    public class SiteGroupListItemV4
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public bool IsDeleted { get; set; }
    }
}
