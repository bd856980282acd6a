namespace Cosmos.Holes.Contracts.Get
{
    public enum PlanRefreshFailureReason
    {
        /// <summary>
        /// Newtonsoft writes enums as numbers by default, so these values must not change.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// The hardware of the device doesn't support caching of plans for
        /// offline viewing.
        /// </summary>
        UnsupportedDevice = 1,

        RefreshedTooRecently = 2,

        ModifiedTooRecently = 3
    }
}
