namespace Galmevo.SPTunnels
{
    /// <summary>
    /// Help topic ids of the tunnel windows that look their topic up by name.
    /// </summary>
    public enum SPHelpIndexes
    {
        ProjectCosts = 1112,
    }
}
