using Galmevo.SPCosmos.Client;

namespace Galmevo.SPCosmos.Api
{
    /// <summary>
    /// The hole measurement calls; callers reach them through HoleMeasurementApi itself.
    /// </summary>
    public interface IHoleMeasurementApi : IApiAccessor
    {
    }
}
