/*
 * Declares a manager that starts and stops hosted services and reports whether all are running, a
 * hosted component that adds chained sync, and the lifecycle states of a hosted service.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Cosmos.Services
{
    public interface IHostedServiceManager
    {
        bool AreAllRunning();
        void StartAll();
        Task StartAllAsync(CancellationToken cancellationToken = default(CancellationToken));
        Task StartAsync(string name, CancellationToken cancellationToken = default(CancellationToken));
        void StopAll();
        Task StopAllAsync(CancellationToken cancellationToken = default(CancellationToken));
    }

    public interface ICommsHostedComponent : IHostedService
    {
        Task SynchDownAllChained(CancellationToken cancellationToken);
        void SetupSync();
    }

    /// <summary>
    /// Unknown is the first member, so it is the enum's default value.
    /// </summary>
    public enum HostedserviceStatus
    {
        Unknown,
        NotRunning,
        Starting,
        Running,
        Stopping
    }
}
