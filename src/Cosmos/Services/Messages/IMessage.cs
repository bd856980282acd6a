/*
 * Every message is identified by a settable Guid Id.
 */
using System;

namespace Cosmos.Services.Messages
{
    public interface IMessage
    {
        Guid Id { get; set; }
    }
}
