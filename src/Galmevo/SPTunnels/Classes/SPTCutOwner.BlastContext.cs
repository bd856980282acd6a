using System;
using System.Collections.Generic;
using System.Linq;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Classes;
using Galmevo.EVLibrary;

namespace Galmevo.SPTunnels.Classes
{
    /// <summary>
    /// Blast-context and surface members of a cut. A cut has its face and end planes as its
    /// only surfaces; they are designed planes, not surveyed ones, and it has no strata or MWD
    /// data.
    /// </summary>
    public partial class SPTCutOwner
    {
        private readonly MwdRockStrataDefinition _RockStrataDefinition = new MwdRockStrataDefinition();
        private int _EncodingFilter = -1;
        private int _HorizonFilter = -1;
        private int _ChargeFilter = -1;

        public Guid? SiteCosmosId => SiteId;

        public string GIDName => "BID";

        public MwdRockStrataDefinition RockStrataDefinition => _RockStrataDefinition;

        public double? MinMWDValue => null;
        public double? MaxMWDValue => null;

        /// <summary>
        /// The rock broken by the round: the hull of the hole collars times the required advance.
        /// </summary>
        public double CalculateBlastVolume(bool includeSubdrill)
        {
            List<T3DVector> hull = new List<T3DVector>();
            PowderFactorCalculator(Holes().Select(h => h.Coords), hull, out double rockVolume, out _);
            return rockVolume;
        }

        /// <summary>
        /// The largest number of charges any hole has in the horizon, at least 1.
        /// </summary>
        public int MaxChargesInHorizon(int horizon)
        {
            int maxcharges = 0;
            foreach (BaseHole hole in Holes())
            {
                int numcharges = hole.Charges.Count(c => c.Horizon == horizon);
                if (numcharges > maxcharges) maxcharges = numcharges;
            }
            return Math.Max(1, maxcharges);
        }

        /// <summary>
        /// Tunnel holes have no strata intercepts.
        /// </summary>
        public int LastInterceptInBlast() => -1;

        public void SetEncoderDisplayFilter(int encoder, int horizon, int charge)
        {
            _EncodingFilter = encoder;
            _HorizonFilter = horizon;
            _ChargeFilter = charge;
        }

        public bool FaceSurfaceAvailable => _FacePlane != null;

        public bool BenchIsActual() => _FacePlane != null && _FacePlane.IsActual();

        public bool FloorIsActual(int floor) => _EndPlane != null && _EndPlane.IsActual();

        public SPSurfaceType GetStrataSurfaceID(int istrata) => (SPSurfaceType)((int)SPSurfaceType.SurfaceA + istrata);

        /// <summary>
        /// A cut has no strata surfaces, so no intercept change needs a surface recalculated.
        /// </summary>
        public void SetRecalcFlags(double[] intercepts, double[] oldIntercepts)
        {
        }
    }
}
