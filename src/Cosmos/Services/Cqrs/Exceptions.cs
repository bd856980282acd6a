/*
 * Defines exceptions for a missing aggregate, a version conflict, and a deleted or missing stream.
 * Only AggregateNotFoundException accepts a message.
 */
using System;

namespace Cosmos.Services.Cqrs
{
    public class AggregateNotFoundException : Exception
    {
        public AggregateNotFoundException() { }
        public AggregateNotFoundException(string ex) : base(ex) { }

    }

    /// <summary>
    /// The only constructor takes no arguments, so Version and ExpectedVersion have to be set after
    /// construction.
    /// </summary>
    public class ConcurrencyException : Exception
    {
        public long Version { get; set; }
        public long ExpectedVersion { get; set; }

        public ConcurrencyException() { }
    }

    public class StreamDeletedException : Exception
    {
        public StreamDeletedException() { }
    }

    public class StreamNotFoundException : Exception
    {
        public StreamNotFoundException() { }
    }
}
