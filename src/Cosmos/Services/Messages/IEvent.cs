/*
 * An event is a message that also carries a version and a time.
 */
using System;

namespace Cosmos.Services.Messages
{
    public interface IEvent : IMessage
    {
        int Ver { get; set; }

        DateTime Time { get; set; }
    }
}
