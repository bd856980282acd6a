using Galmevo.EVLibrary;

namespace Galmevo.SPTunnels.Entities
{
    /// <summary>
    /// Implemented to quickly determine if entities have an as-drilled
    /// version of themselves stored as an additional data layer.
    /// </summary>
    public interface IAsDrilled
    {
        /// <summary>
        /// The as-drilled collar, stored alongside the designed one.
        /// </summary>
        T3DVector AsDrilledCoords { get; }
        /// <summary>
        /// The as-drilled toe, stored alongside the designed one.
        /// </summary>
        T3DVector AsDrilledToePt { get; }
    }
}
