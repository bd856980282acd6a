/*
 * Declares asynchronous backup and restore operations, each returning a success flag.
 */
using System.Threading.Tasks;

namespace Cosmos.Services.Backup
{
    public interface IBackupService
    {
        Task<bool> DoBackupAsync();
        Task<bool> DoRestoreAsync(bool? safeMode);
    }
}
