namespace Galmevo.SPCommon.MSW
{
    /// <summary>
    /// The MSW vibration calculation the blast keeps for its model: the auto calculation's form,
    /// shown for any blast, so without an opening point to start the delay ranges from.
    /// </summary>
    public class frmMSWCalc : frmMSWAutoCalc
    {
    }
}
