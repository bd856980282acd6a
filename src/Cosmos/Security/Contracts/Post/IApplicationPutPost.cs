namespace Cosmos.Security.Contracts.Post
{
    using System.Collections.Generic;

    /// <summary>
    /// Shared by create and update requests for applications.
    /// </summary>
    public interface IApplicationPutPost
    {
        /// <summary>
        /// Versions are plain strings, so the contract itself does not check or compare their
        /// order.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// A short unique code that identifies an application. Can be used by test pipelines to map to apps eg
        /// helix-web.
        /// </summary>
        string Code { get; set; }

        /// <summary>
        /// All other applications that are required to be licensed with this application.  There is a many to many relationship between Applications.
        /// </summary>
        List<string> Addons { get; set; }

        /// <summary>
        /// Gets the latest version for this application.
        /// </summary>
        string LatestVersion { get; set; }

        /// <summary>
        /// Gets the minimum supported version for this application.
        /// </summary>
        string MinimumSupportedVersion { get; set; }

        /// <summary>
        /// Whether to allow this application to be automatically extended when a license is expiring.
        /// </summary>
        bool AllowAutoExtendLicense { get; set; }

        /// <summary>
        /// The permission system code to use in the tokens tdSys when a user belonging.
        /// to this application is using this application. Normally this is the same as the Application Name. 
        /// In some cases the PermissionSystemCode is called phoenix since things like Helix/Grasshopper
        /// are subsystems of Phoenix
        /// </summary>
        string PermissionSystemCode { get; set; }
    }
}
