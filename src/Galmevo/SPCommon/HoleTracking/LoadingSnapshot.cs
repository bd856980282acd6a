using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Interfaces;

using Galmevo.EVLibrary;

namespace Galmevo.SPCommon.HoleTracking
{
    /// <summary>
    /// LoadingSnapShot is our encapsulation of State information we take.
    /// </summary>
    public class LoadingSnapshot:ISnapshot, IHoleParameters
    {
        #region Properties

        /// <summary>
        /// Loading
        /// </summary>
        public HoleLoading Loading { get; set; }

        /// <summary>
        /// Loading
        /// </summary>
        public HoleLoading ActualLoading { get; set; }

        /// <summary>
        /// Tiemstamp
        /// </summary>
        public System.DateTime Timestamp { get; set; }

        /// <summary>
        /// Hole Coordinates
        /// </summary>
        public T3DVector Coords { get; set; }

        /// <summary>
        /// Toe Location
        /// </summary>
        public T3DVector ToePt { get; set; }

        /// <summary>
        /// Hole length
        /// </summary>
        public double Length { get; set; }

        /// <summary>
        /// Design length
        /// </summary>
        public double? DesignLength { get; set; }

        /// <summary>
        /// Design Length plus any adjustment
        /// </summary>
        public double? AdjustedDesignLength { get; set; }

        /// <summary>
        /// Measured Length
        /// </summary>
        public double? MeasuredLength { get; set; }

        /// <summary>
        /// Drilled Length
        /// </summary>
        public double? DrilledLength { get; set; }

        /// <summary>
        /// Drilled into the ground
        /// </summary>
        public double? FirstLength { get; set; }

        /// <summary>
        /// Design dia
        /// </summary>
        public double Diameter { get; set; }

        /// <summary>
        /// Design Subdrill
        /// </summary>
        public double? DesignSubDrill { get; set; }

        /// <summary>
        /// Design grade after subdrilling
        /// </summary>
        public double? DesignGradeRL { get; set; }

        /// <summary>
        /// Vertical Angle
        /// </summary>
        public double Angle { get; set; }

        /// <summary>
        /// Horizontal Angle
        /// </summary>
        public double Bearing { get; set; }

        /// <summary>
        /// Surface/UG
        /// </summary>
        public int HoleType { get; set; }

        /// <summary>
        /// Rock/Coal
        /// </summary>
        public int MaterialType { get; set; }

        /// <summary>
        /// Amount of water
        /// </summary>
        public double? AmtWater { get; set; }

        /// <summary>
        /// Start of the water
        /// </summary>
        public double WaterStart { get; set; }

        /// <summary>
        /// Install water after...
        /// </summary>
        public int? WaterAfter { get; set; }

        /// <summary>
        /// Was a water conflict detected
        /// </summary>
        public bool WaterConflict { get; set; }

        /// <summary>
        /// The amount of wetted sides. 
        /// Can be set to get free surface volumes to display in the top
        /// </summary>
        public double? WetSides { get; set; }
        /// <summary>
        /// Temperature at time of shotting
        /// </summary>
        public double? Temperature { get; set; }

        /// <summary>
        /// Specific energy
        /// </summary>
        public double? SpecificEnergy {get; set;}


        /// <summary>
        /// Intercepts
        /// </summary>
        public double[] Intercepts { get; set; }

        /// <summary>
        /// Cosmos intercept flags
        /// </summary>
        public bool[] CosmosIntercepts { get; set; }

        /// <summary>
        /// Description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Dry, Damp or Wet
        /// </summary>
        public WetStateType WetState { get; set; }
        /// <summary>
        ///Comment field
        /// </summary>
        public string Comment { get; set; }

        #region Hole State

        /// <summary>
        /// Flags a hole whose collar is locked
        /// </summary>
        public bool CollarLocked { get; set; }

        /// <summary>
        /// Flags a hole that is not drilled at present
        /// </summary>
        public bool NotDrilled { get; set; }

        /// <summary>
        /// Flags a hole as abandoned
        /// </summary>
        public bool IsAbandoned { get; set; }

        /// <summary>
        /// Flags a hole as potentially misfired
        /// </summary>
        public bool IsPotentialMisfire { get; set; }

        /// <summary>
        /// The hash code for the gamma log
        /// </summary>
        public int GammaLogHash
        {
            // Get-only with no setter and no assignment in either constructor, so this stays at
            // the default zero for every snapshot.
            get;
        }

        #endregion

        #endregion
        /// <summary>
        /// Default constructor constructs an empty state that can be assigned
        /// </summary>
        public LoadingSnapshot()
        {
            // A new snapshot starts with empty planned and actual loadings rather than null, so
            // readers can use Loading and ActualLoading without a null check.
            Loading = new HoleLoading();
            ActualLoading = new HoleLoading();
            // Local wall-clock time, not UTC, so snapshots taken on machines set to different time
            // zones do not compare directly.
            Timestamp = System.DateTime.Now;
        }

        /// <summary>
        /// State constructor constructs its current state for later restoration
        /// </summary>
        /// <param name="loading"></param>
        /// <param name="actualLoading"></param>
        public LoadingSnapshot(HoleLoading loading, HoleLoading actualLoading)
        {
            // Both loadings are always fresh objects that copy the data passed in, so later edits
            // to the hole's own loading do not reach this snapshot.
            Loading = new HoleLoading();
            Loading.AssignData(loading);
            ActualLoading = new HoleLoading();
            // The actual loading is optional; when it is null the snapshot keeps an empty actual
            // loading instead of null.
            if (actualLoading != null)
                ActualLoading.AssignData(actualLoading);
            // The timestamp marks when the snapshot was taken, not when the loading was designed
            // or charged.
            Timestamp = System.DateTime.Now;
        }
    }
}
