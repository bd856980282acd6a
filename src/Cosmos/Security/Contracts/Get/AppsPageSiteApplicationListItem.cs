/*
 * One site's Guid and name with its application codes; that array has no default, so it starts
 * null.
 */
using System;

namespace Cosmos.Security.Contracts.Get
{
    public class AppsPageSiteApplicationListItem
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string[] ApplicationCodes { get; set; }
    }
}
