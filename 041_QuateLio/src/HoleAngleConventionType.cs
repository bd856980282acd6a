namespace QuateLio
{
    /// <summary>
    /// Defines the convention used for reporting hole angle/dip.
    /// </summary>
    public enum HoleAngleConventionType
    {
        /// <summary>
        /// Returns the drillhole collar's true angle in degrees from vertical - old convention (177 on SHOT 4).
        /// </summary>
        Default = 0,
        /// <summary>
        /// North West for northerly grids and North East for Southerly grids.
        /// Along grid North in holes going up.
        /// Positive/negative up/down, with zero up (177 on SHOT 5).
        /// </summary>
        ZeroUp = 1,
        /// <summary>
        /// North West for northerly grids and North East for Southerly grids.
        /// Along horizontal grid positive in holes going up.
        /// Positive/negative up/down, with zero horizontal (92 on SHOT 5).
        /// </summary>
        ZeroHorizPosUp = 2,
        /// <summary>
        /// North West for northerly grids and North East for Southerly grids.
        /// Along horizontal grid positive in holes going down.
        /// Positive/negative up/down, with zero horizontal (2 on SHOT 5).
        /// </summary>
        ZeroHorizPosDown = 3,
        /// <summary>
        /// North West for northerly grids and North East for Southerly grids.
        /// Along grid South in holes going down.
        /// Positive/negative up/down, with zero down (-2 on SHOT 5).
        /// </summary>
        ZeroDown = 4
    }
}
