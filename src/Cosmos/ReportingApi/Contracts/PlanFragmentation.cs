/*
 * Holds a plan's fragmentation result: dates, an area stored as double, a sample count, the Bins
 * list, and Swebrec and RosinRammler objects. All reference members are null until set.
 */
using System;
using System.Collections.Generic;

namespace Cosmos.ReportingApi.Contracts
{
    public class PlanFragmentation
    {
        public Guid PlanId { get; set; }
        public DateTime DateCreated { get; set; }
        public DateTime? DateModified { get; set; }
        public DateTime? EndOfExcavationDate { get; set; }
        public double Area { get; set; }
        public int SampleCount { get; set; }
        public List<Bin> Bins { get; set; }
        public Swebrec Swebrec { get; set; }
        public RosinRammler RosinRammler { get; set; }
    }
}
