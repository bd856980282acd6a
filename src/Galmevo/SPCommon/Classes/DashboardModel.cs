/*
 * Computes drill-hole counts and metre totals for one blast, and defines the identity used to
 * group summary rows. DashboardProvider reads the SPHole nodes of Blast on every call and caches
 * nothing, so Blast must be set before either getter runs. DashboardSummaryRecord and
 * DashboardSummaryKey share one equality rule: the hole type matches and the diameters round to
 * the same whole number. Because of this, they group the same way in hash-based collections.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galmevo.SPCommon.Classes
{   public class DashboardProvider
    {
        public enum ProviderType
        {
            numDrilled, numDipped,
            numNotDrilled, numPartiallyLoaded,
            numFullyLoaded, numStemmed, numBackfilled,
            numBackfillRequired,
            numRedrilled, numRedrillRequired,
            numWet,
            numDesignHoles,
            drillDesignMetres, drillActualMetres
        }
        SPBlast _Blast;
        public SPBlast Blast
        {
            get { return _Blast; }
            set { _Blast = value; }
        }

        /// <summary>
        /// Counts only holes whose CosmosMeasurements is not null and whose matching status flag is
        /// set. For example, with 10 holes, 3 of them unmeasured and 5 of the other 7 drilled,
        /// numDrilled gives 5. numDesignHoles and the two metre members are not handled here, so
        /// they fall to the default and return 0.
        /// </summary>
        public int GetProperty(ProviderType type)
        {
            switch (type)
            {
                case ProviderType.numDrilled:
                    return Blast.Nodes.OfType<SPHole>().Where(x => x.CosmosMeasurements != null).Count(x => x.CosmosIsDrilled);
                case ProviderType.numDipped:
                    return Blast.Nodes.OfType<SPHole>().Where(x => x.CosmosMeasurements != null).Count(x => x.CosmosIsDipped);
                case ProviderType.numNotDrilled:
                    return Blast.Nodes.OfType<SPHole>().Where(x => x.CosmosMeasurements != null).Count(x => x.CosmosIsNotDrilled);
                case ProviderType.numPartiallyLoaded:
                    return Blast.Nodes.OfType<SPHole>().Where(x => x.CosmosMeasurements != null).Count(x => x.CosmosIsPartiallyLoaded);
                case ProviderType.numFullyLoaded:
                    return Blast.Nodes.OfType<SPHole>().Where(x => x.CosmosMeasurements != null).Count(x => x.CosmosIsFullyLoaded);
                case ProviderType.numStemmed:
                    return Blast.Nodes.OfType<SPHole>().Where(x => x.CosmosMeasurements != null).Count(x => x.CosmosIsStemmed);
                case ProviderType.numBackfilled:
                    return Blast.Nodes.OfType<SPHole>().Where(x => x.CosmosMeasurements != null).Count(x => x.CosmosIsBackfilled);
                case ProviderType.numBackfillRequired:
                    return Blast.Nodes.OfType<SPHole>().Where(x => x.CosmosMeasurements != null).Count(x => x.CosmosIsBackfillRequired);
                case ProviderType.numRedrilled:
                    return Blast.Nodes.OfType<SPHole>().Where(x => x.CosmosMeasurements != null).Count(x => x.CosmosIsRedrilled);
                case ProviderType.numRedrillRequired:
                    return Blast.Nodes.OfType<SPHole>().Where(x => x.CosmosMeasurements != null).Count(x => x.CosmosIsRedrillRequired);
                case ProviderType.numWet:
                    return Blast.Nodes.OfType<SPHole>().Where(x => x.CosmosMeasurements != null).Count(x => x.CosmosIsWet);

                default:
                    return 0;
            }
        }

        /// <summary>
        /// Counts every hole, measured or not, unlike the counts in GetProperty.
        /// </summary>
        public int GetNumDesignHoles()
        {
            return Blast.Nodes.OfType<SPHole>().Count();
        }

        /// <summary>
        /// The metre totals treat a missing DesignLength as 0 and are formatted with F1, so a total
        /// of 123.456 gives "123.5" with the current culture's decimal separator. Members not
        /// handled here give an empty string.
        /// </summary>
        public string GetStringProperty(ProviderType type)
        {
            switch (type)
            {
                case ProviderType.numDesignHoles:
                    return GetNumDesignHoles().ToString();
                case ProviderType.numDrilled:
                    return Blast.Nodes.OfType<SPHole>().Where(x => x.CosmosMeasurements != null).Count(x => x.CosmosIsDrilled).ToString();
                case ProviderType.drillDesignMetres:
                    return Blast.Nodes.OfType<SPHole>().Sum(x => x.DesignLength.GetValueOrDefault()).ToString("F1");
                case ProviderType.drillActualMetres:
                    return Blast.Nodes.OfType<SPHole>().Sum(x => x.Length).ToString("F1");

                default:
                    return "";
            }
        }
    }

    public class DashboardSummaryRecord : IEquatable<DashboardSummaryRecord>
    {
        public bool ToHide { get; set; }
        public string HoleTypeName { get; set; }
        public int HoleTypeId { get; set; }
        public int NumHoles { get; set; }
        public int NumDrilled { get; set; }
        public int NumOverdrilled { get; set; }
        public int NumUnderdrilled { get; set; }
        public double Diameter { get; set; }

        public double DesignMetres { get; set; }
        public double ActualMetres { get; set; }
        public double OverdrilledMetres { get; set; }
        public double UnderdrilledMetres { get; set; }

        /// <summary>
        /// Percent drilled: 8 holes with 6 drilled gives 75. Zero holes gives 0 instead of dividing
        /// by zero.
        /// </summary>
        public double PercentComplete {
            get
            {
                if (NumHoles != 0) return 100.0 * NumDrilled / NumHoles;
                return 0;
            }
        }

        /// <summary>
        /// 8 holes with 6 drilled gives 25. Nothing is clamped, so NumDrilled above NumHoles gives
        /// a negative value.
        /// </summary>
        public double PercentRemaining {
            get
            {
                if (NumHoles != 0) return 100.0 * (NumHoles - NumDrilled) / NumHoles;
                return 0;
            }
        }

        /// <summary>
        /// Equal when HoleTypeId matches and the diameters round to the same integer, so 100.6 and
        /// 101.4 both give 101. Math.Round rounds halves to even, so 100.5 gives 100 and 101.5
        /// gives 102. Equals(object) is not overridden, so only comparers that use IEquatable apply
        /// this rule.
        /// </summary>
        public bool Equals(DashboardSummaryRecord other)
        {
            int diameter = (int)Math.Round(this.Diameter,0);
            return this.HoleTypeId != other.HoleTypeId ? false : diameter.Equals((int)Math.Round(other.Diameter, 0));
        }

        /// <summary>
        /// Built from the same rounded diameter as Equals, so equal records hash alike: diameter
        /// 101 and type 3 give 101 * 59 + 3 = 5962.
        /// </summary>
        public override int GetHashCode()
        {
            return ((int)Math.Round(this.Diameter,0)) * 59 + this.HoleTypeId;
        }
    }

    /// <summary>
    /// Same identity rule and hash as DashboardSummaryRecord, without the drilling figures.
    /// </summary>
    public class DashboardSummaryKey : IEquatable<DashboardSummaryKey>
    {
        public int HoleTypeId { get; set; }
        public double Diameter { get; set; }

        public bool Equals(DashboardSummaryKey other)
        {
            int diameter = (int)Math.Round(this.Diameter, 0);
            return this.HoleTypeId != other.HoleTypeId ? false : diameter.Equals((int)Math.Round(other.Diameter, 0));
        }

        public override int GetHashCode()
        {
            return ((int)Math.Round(this.Diameter, 0)) * 59 + this.HoleTypeId;
        }
    }
}
