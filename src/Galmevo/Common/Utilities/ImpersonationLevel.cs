/*
 * Values run from 0 to 3 in order of increasing access, matching the native numbering.
 */
namespace Galmevo.Common.Utilities
{
    /// <summary>
    /// SECURITY_IMPERSONATION_LEVEL of DuplicateToken.
    /// </summary>
    public enum ImpersonationLevel
    {
        Anonymous = 0,
        Identification = 1,
        Impersonation = 2,
        Delegation = 3,
    }
}
