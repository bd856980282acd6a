namespace Cosmos.HoleLogic.DesignAdjustments
{
    /// <summary>
    /// Unknown is 0, so an unset value reads as Unknown. Member order fixes the numeric values.
    /// </summary>
    public enum RelationalOperator
    {
        Unknown,

        /// <summary>
        /// "lte", "&lt;="
        /// </summary>
        LessThanOrEqualTo,

        /// <summary>
        /// "equalTo", "==", "eq", "="
        /// </summary>
        EqualTo,

        /// <summary>
        /// "gt", "&gt;"
        /// </summary>
        GreaterThan,

        /// <summary>
        /// Regular expression
        /// </summary>
        RegEx,

        NotEqualTo,

        GreaterThanOrEqualTo,

        LessThan,

        Like
    }
}
