using System;
using System.ComponentModel;
using System.Security.Principal;      // for WindowsImpersonationContext

using Galmevo.Common.Utilities;

namespace Galmevo.Common.Security
{
    /// <summary>
    /// Impersonates another use whilst within a using block.
    /// </summary>
    public class Impersonation : IDisposable
    {

        // reference to the impersonation context
        WindowsImpersonationContext impersonationContext; 
        
        /// <summary>
        /// Impersonates the specified user.
        /// </summary>
        /// <param name="userName">The user name to authenticate with.</param>
        /// <param name="domain">The user domain.</param>
        /// <param name="password">The user password.</param>
        public Impersonation(string userName, string domain, string password)
            : this(userName, domain, password, LogonType.Interactive)
        {
        }

        /// <summary>
        /// Impersonates the service account identified by <paramref name="userName"/>.
        /// </summary>
        /// <param name="userName">The service account username.</param>
        public Impersonation(string userName)
            : this(userName, "NT AUTHORITY",  string.Empty, LogonType.Service)
        {
        }


        /// <summary>
        /// Impersonates the specified user.
        /// </summary>
        /// <param name="userName">The user name to authenticate with.</param>
        /// <param name="domain">The user domain.</param>
        /// <param name="password">The user password.</param>
        /// <param name="logonType">The Windows LogonType to perform (eg. service or interactive).</param>
        public Impersonation(string userName, string domain, string password, LogonType logonType)
        {
            // initialise tokens
            IntPtr primaryToken = IntPtr.Zero;
            // Both tokens start at zero so that the finally block closes only the handles that
            // were actually obtained.
            IntPtr dupeToken = IntPtr.Zero;

            // RevertToSelf drops any impersonation already on the thread, so LogonUser runs as the
            // process identity. Each failed step throws a Win32Exception, which carries the last
            // Win32 error code.
            try
            {
                // revert to the self process
                if (WinAPI.RevertToSelf())
                {
                    // ask windows if our credentials are okay
                    if (WinAPI.LogonUser(
                        userName,
                        domain,
                        password,
                        logonType,
                        LogonProvider.Default,
                        ref primaryToken))
                    {
                        // duplicate the token to allow WindowsIdentity to work
                        if (WinAPI.DuplicateToken(primaryToken, ImpersonationLevel.Impersonation, ref dupeToken))
                        {
                            // create a Windows identity from the token and impersonate
                            WindowsIdentity wind = new WindowsIdentity(dupeToken);
                            // The context is stored only on this path. If the constructor throws,
                            // no object is returned, so there is nothing to dispose.
                            impersonationContext = wind.Impersonate();
                            // The finally block still runs after this return and closes both
                            // tokens.
                            return;
                        }
                        else
                        {
                            // couldn't create a duplicate key
                            throw new Win32Exception();
                        }
                    }
                    else
                    {
                        // invalid credentials/something bad happened with LogonUser call
                        throw new Win32Exception();
                    }
                }
                else
                {
                    // couldn't revert to the self process
                    throw new Win32Exception();
                }
            }
            finally
            {
                if (primaryToken != IntPtr.Zero)
                {
                    // close the token
                    WinAPI.CloseHandle(primaryToken);
                }

                if (dupeToken != IntPtr.Zero)
                {
                    // close the token
                    WinAPI.CloseHandle(dupeToken);
                }
            }
        }

        /// <summary>
        /// Undo returns the thread to the identity that was active at Impersonate. Because of
        /// RevertToSelf, that is the process identity, not any impersonation that was active
        /// before.
        /// </summary>
        public void Dispose()
        {
            if (impersonationContext != null)
            {
                impersonationContext.Undo();
            }
        }
    }
}
