namespace Galmevo.SPTunnels.Classes
{
    /// <summary>
    /// Help topic ids of the plane generator windows.
    /// </summary>
    public enum HelpMethods
    {
        END_PLANE_GENERATOR = 1110,
        FACE_PLANE_GENERATOR = 1111,
    }
}
