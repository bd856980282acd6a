/*
 * Holds decimal planning parameters with preset defaults and can copy itself.
 */
namespace Cosmos.HoleLogic.Abstractions
{
    public class PlanSettings
    {
        /// <summary>
        /// Creates a new instance on each access, so a caller that changes the returned settings
        /// does not change the defaults seen by other callers.
        /// </summary>
        public static PlanSettings Default => new PlanSettings();

        public decimal InholeTubeWastage { get; set; } = 0.05m;
        public decimal SurfaceTubeWastage { get; set; } = 0.05m;
        public decimal SurfaceTailLength { get; set; } = 2m;
        public decimal PrimerStandoff { get; set; } = 1m;
        public decimal MinimumDeckLengthWetSidesRules { get; set; } = 0.2m;

        /// <summary>
        /// Copies all five properties into a new object; any new property must be added here, or
        /// the copy will keep its default value.
        /// </summary>
        public PlanSettings DeepCopy()
        {
            return new PlanSettings
            {
                InholeTubeWastage = InholeTubeWastage,
                PrimerStandoff = PrimerStandoff,
                SurfaceTailLength = SurfaceTailLength,
                SurfaceTubeWastage = SurfaceTubeWastage,
                MinimumDeckLengthWetSidesRules = MinimumDeckLengthWetSidesRules
            };
        }
    }
}
