namespace Galmevo.Common.Utilities
{
    /// <summary>
    /// The logon providers of LogonUser (LOGON32_PROVIDER_*).
    /// </summary>
    public enum LogonProvider
    {
        Default = 0,
    }
}
