namespace Galmevo.SPCommon
{
    /// <summary>How an electronic timing line times its holes.</summary>
    public enum EBSTimingLineStyle
    {
        EBS_TimingLine,
        EBS_BurnLine,
        EBS_AdvBurn
    }
}
