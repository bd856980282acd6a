/*
 * Declares publishing a message either by its static type or as a plain IMessage.
 */
using Cosmos.Services.Messages;

namespace Cosmos.Services.Cqrs
{
    public interface IMessagePublisher
    {
        void Publish<T>(T msg) where T : IMessage;
        void Publish(IMessage msg);
    }
}
