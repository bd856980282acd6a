namespace Galmevo.SPTunnels
{
    /// <summary>
    /// Result codes of the surface line intercepts (FindLineIntercept returns 0 when the line
    /// meets the surface).
    /// </summary>
    public enum SurfaceError
    {
        SURF_NO_ERROR = 0,
    }
}
