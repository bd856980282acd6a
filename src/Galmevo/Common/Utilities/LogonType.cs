namespace Galmevo.Common.Utilities
{
    /// <summary>
    /// The logon types of LogonUser (LOGON32_LOGON_*).
    /// </summary>
    public enum LogonType
    {
        Interactive = 2,
        Network = 3,
        Batch = 4,
        Service = 5,
    }
}
