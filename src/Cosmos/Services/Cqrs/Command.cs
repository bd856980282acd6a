/*
 * Base command message carrying an id, an optional tracking id and an original version number.
 */
using System;
using Cosmos.Services.Messages;

namespace Cosmos.Services.Cqrs
{
    public class Command : IMessage
    {
        public int OriginalVersion { get; set; }
        public Guid? Track { get; set; }
        public Guid Id { get; set; }
    }
}
