/*
 * Holds one hole's fragmentation figures within a plan: area, sample count and density, the Bin
 * list, and the Swebrec and RosinRammler values.
 */
using System;
using System.Collections.Generic;

namespace Cosmos.ReportingApi.Contracts
{
    public class HoleFragmentation
    {
        public Guid PlanId { get; set; }
        public Guid HoleId { get; set; }
        public string HoleName { get; set; }
        public string HoleType { get; set; }
        public string MaterialType { get; set; }
        public DateTime DateCreated { get; set; }
        public DateTime? DateModified { get; set; }
        /// <summary>
        /// Area and SampleDensity are doubles, matching Bin, unlike the decimal measurements in the
        /// other hole contracts.
        /// </summary>
        public double Area { get; set; }
        public int SampleCount { get; set; }
        public double SampleDensity { get; set; }
        public List<Bin> Bins { get; set; }
        public Swebrec Swebrec { get; set; }
        public RosinRammler RosinRammler { get; set; }
        public string Comment { get; set; }
        public bool IsWet { get; set; }
    }
}
