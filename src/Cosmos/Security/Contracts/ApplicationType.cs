namespace Cosmos.Security.Contracts
{
    public enum ApplicationType
    {
        /// <summary>
        /// Lower-case names; a default zero value means cloud, not unknown.
        /// </summary>
        unknown = -1,

        /// <summary>
        /// Web apps hosted in Service Fabric.
        /// </summary>
        cloud = 0,

        /// <summary>
        /// Windows desktop supported app, typically for end users.
        /// </summary>
        desktop = 1,

        /// <summary>
        /// A device application running on a rugged handheld device.
        /// </summary>
        device = 2
    }
}
