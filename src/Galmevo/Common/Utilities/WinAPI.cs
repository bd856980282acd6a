/*
 * Declares Windows API entry points by platform invoke: logging on, duplicating and releasing
 * tokens, ending impersonation, and shortening paths for display.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Galmevo.Common.Utilities
{
    /// <summary>
    /// Windows API functions the common code calls.
    /// </summary>
    public static class WinAPI
    {
        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool RevertToSelf();

        /// <summary>
        /// On success the new token lands in phToken. The caller owns that handle and must release
        /// it with CloseHandle.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern bool LogonUser(string lpszUsername, string lpszDomain, string lpszPassword,
            LogonType dwLogonType, LogonProvider dwLogonProvider, ref IntPtr phToken);

        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool DuplicateToken(IntPtr existingTokenHandle,
            ImpersonationLevel impersonationLevel, ref IntPtr duplicateTokenHandle);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool CloseHandle(IntPtr handle);

        /// <summary>
        /// pszOut needs room for cchMax characters, the terminator included. SetLastError is not
        /// set here, so a failure leaves no error code to read.
        /// </summary>
        [DllImport("shlwapi.dll", CharSet = CharSet.Auto)]
        public static extern bool PathCompactPathEx([Out] StringBuilder pszOut, string szPath, int cchMax, int dwFlags);
    }
}
