/*
 * DateFired defaults to the UTC time the object is constructed, so a body without it gets the time
 * it was read.
 */
using System;

namespace Cosmos.Holes.Contracts.Post
{
    public class PlanFiredPost
    {
        public DateTime DateFired { get; set; } = DateTime.UtcNow;
    }
}
