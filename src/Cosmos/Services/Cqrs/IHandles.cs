/*
 * Declares handler registration on a message bus, and adds an extension that registers an
 * asynchronous handler through the synchronous Action-based method.
 */
using System;
using Cosmos.Services.Messages;

namespace Cosmos.Services.Cqrs
{
    public static class IHandlesExtentions
    {
        public static void RegisterAsyncHandler<T>(this IHandles bus, Func<T, System.Threading.Tasks.Task> handler)
            where T : IMessage
        {
            var callback = new Action<T>(msg =>
            {
                // Runs the handler on the thread pool and blocks until its task ends, so the bus
                // sees a plain Action. An exception from the handler surfaces wrapped in an
                // AggregateException from Wait.
                System.Threading.Tasks.Task.Run(() => handler(msg)).Wait();
            });

            bus.RegisterHandler(callback);
        }
    }

    public interface IHandles
    {
        void RegisterHandler<T>(Action<T> handler) where T : IMessage;
        void RegisterHandler(Action<IMessage> handler);
    }
}
