/*
 * Members that application create and update bodies share, so code written against this interface
 * accepts either kind. Versions are plain strings, and add-ons are a list of names.
 */
using System.Collections.Generic;

namespace Cosmos.Security.Contracts.Post
{
    public interface IApplicationPutPost
    {
        string Name { get; set; }
        string Code { get; set; }
        List<string> Addons { get; set; }
        string LatestVersion { get; set; }
        string MinimumSupportedVersion { get; set; }
        bool AllowAutoExtendLicense { get; set; }
        string PermissionSystemCode { get; set; }
    }
}
