/*
 * Declares a single call that broadcasts an event message.
 */
using Cosmos.Services.Messages;

namespace Cosmos.Services.Communications
{
    public interface IOnBench
    {
        void BroadCastEvent(IEvent message);
    }
}
