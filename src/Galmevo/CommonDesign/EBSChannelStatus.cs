namespace Galmevo.CommonDesign
{
    /// <summary>
    /// Logging states of an electronic detonator as kept in InitiationPoint.IkonFlag (the same
    /// values as BaseHole's FLAG_ constants).
    /// </summary>
    public enum EBSChannelStatus
    {
        MissingFromBlast = 18
    }
}
