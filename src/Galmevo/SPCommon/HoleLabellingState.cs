namespace Galmevo.SPCommon
{
    /// <summary>The steps of the hole labelling tool (<see cref="SPHoleLabellingTool"/>).</summary>
    public enum HoleLabellingState
    {
        EmptyState,
        Hole1Defined,
        LabellingRow,
        Hole2Defined
    }
}
