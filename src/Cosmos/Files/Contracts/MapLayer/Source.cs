/*
 * A layer source: an id together with its URL.
 */
using System;

namespace Cosmos.Files.Contracts.MapLayer
{
    public class Source
    {
        public Guid Id { get; set; }
        public string Url { get; set; }
    }
}
