/*
 * Reads the Windows user identity behind a process token and turns it into text, either a bare SID
 * string or a "domain, account and SID" dump printed to the console. Each path opens the process
 * token with query access and reads its TokenUser information into a fixed 256-byte unmanaged
 * buffer. It maps the start of that buffer onto TOKEN_USER to reach the SID pointer, then converts
 * the SID to its string form and optionally resolves it to account and domain names. Every token
 * handle opened is closed and every buffer allocated is freed before returning.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace Calnoza.Utils
{
    public class WinSID
    {
        // Used when retrieving a SID for a process
        public const int TOKEN_QUERY = 0x00000008;

        /// <summary>
        /// Win32 error code compared against the last error after the size-probing LookupAccountSid
        /// call.
        /// </summary>
        private const int ERROR_NO_MORE_ITEMS = 259;

        /// <summary>
        /// Fills TokenHandle with a token handle for the given process handle when it returns true;
        /// the caller must close it with CloseHandle.
        /// </summary>
        [DllImport("advapi32")]
        private static extern bool OpenProcessToken(IntPtr ProcessHandle, int DesiredAccess, ref IntPtr TokenHandle);

        [DllImport("kernel32")]
        private static extern IntPtr GetCurrentProcess();

        /// <summary>
        /// reqLength goes in as the buffer size and may be overwritten with the size the call
        /// needs.
        /// </summary>
        [DllImport("advapi32", CharSet = CharSet.Auto)]
        private static extern bool GetTokenInformation(IntPtr hToken, TOKEN_INFORMATION_CLASS tokenInfoClass, IntPtr TokenInformation, int tokeInfoLength, ref int reqLength);

        [DllImport("kernel32")]
        private static extern bool CloseHandle(IntPtr handle);

        /// <summary>
        /// Passing null buffers with zero counts lets a first call report the required name and
        /// domain lengths through cbName and cbDomainName.
        /// </summary>
        [DllImport("advapi32", CharSet = CharSet.Auto)]
        private static extern bool LookupAccountSid([MarshalAs(UnmanagedType.LPTStr)][In]string lpSystemName, IntPtr pSid, StringBuilder Account, ref int cbName, StringBuilder DomainName, ref int cbDomainName, ref int peUse);

        [DllImport("advapi32", CharSet = CharSet.Auto)]
        private static extern bool ConvertSidToStringSid(
                IntPtr pSID,
                [In, Out, MarshalAs(UnmanagedType.LPTStr)] ref String pStringSid
        );

        /// <summary>
        /// TokenUser starts at 1 and the following members count up from it, so their values follow
        /// the Windows token information class numbering.
        /// </summary>
        private enum TOKEN_INFORMATION_CLASS
        {
            TokenUser = 1,
            TokenGroups,
            TokenPrivileges,
            TokenOwner,
            TokenPrimaryGroup,
            TokenDefaultDacl,
            TokenSource,
            TokenType,
            TokenImpersonationLevel,
            TokenStatistics,
            TokenRestrictedSids,
            TokenSessionId
        }

        /// <summary>
        /// Mirrors the head of the buffer returned for TokenUser; only its first field is read
        /// here.
        /// </summary>
        private struct TOKEN_USER
        {
            public _SID_AND_ATTRIBUTES User;
        }

        /// <summary>
        /// Sid points into the unmanaged buffer it was read from, not into managed memory.
        /// </summary>
        public struct _SID_AND_ATTRIBUTES
        {
            public IntPtr Sid;
            public int Attributes;
        }

        /// <summary>
        /// Retrieves a string containing the SID for a given process
        /// </summary>
        /// <param name="pToken">Handle for a process</param>
        /// <returns>string containing a SID</returns>
        public static string GetProcessSIDString(IntPtr pToken)
        {
            // Stays empty when the token cannot be opened, so callers get an empty string rather
            // than null in that case.
            string sidString = "";
            int TOKEN_QUERY = 0x00000008;
            IntPtr hToken = IntPtr.Zero;

            if (OpenProcessToken(pToken, TOKEN_QUERY, ref hToken))
            {
                sidString = UserSidString(hToken);
                CloseHandle(hToken);
            }

            return sidString;
        }

        /// <summary>
        /// Gets the user SID string from a token handle
        /// </summary>
        /// <param name="token">handle</param>
        /// <returns>String containing the SID</returns>
        static string UserSidString(IntPtr token)
        {
            TOKEN_INFORMATION_CLASS tokenInfoClass;
            IntPtr TokenInformation;

            tokenInfoClass = TOKEN_INFORMATION_CLASS.TokenUser;
            // 256 bytes is used as the whole buffer size for the TokenUser query.
            TokenInformation = Marshal.AllocHGlobal(256);
            int RequiredLength = 256;
            GetTokenInformation(token, tokenInfoClass, TokenInformation, RequiredLength, ref RequiredLength);
            // Copies only the fixed-size header; the SID bytes it points to remain inside
            // TokenInformation.
            TOKEN_USER TokenUser = (TOKEN_USER)Marshal.PtrToStructure(TokenInformation, typeof(TOKEN_USER));
            string StringSid = null;
            ConvertSidToStringSid(TokenUser.User.Sid, ref StringSid);

            // Freed only after the conversion, because TokenUser.User.Sid points into this buffer.
            Marshal.FreeHGlobal(TokenInformation);
            return StringSid;
        }


        static string DumpAccountSid(IntPtr SID)
        {
            // Zero lengths and null builders make the first lookup a size probe that fills cchName
            // and cchReferencedDomainName.
            int cchName = 0;
            int cchReferencedDomainName = 0;
            int peUse = 0;
            StringBuilder sb = new StringBuilder();

            StringBuilder Account = null;
            StringBuilder Domain = null;

            if (LookupAccountSid(null, SID, Account,
                ref cchName, Domain, ref  cchReferencedDomainName, ref peUse))
            {
                if (Marshal.GetLastWin32Error() == ERROR_NO_MORE_ITEMS)
                {
                    return "Error";
                }
            }

            try
            {
                // Builders are sized from the counts the probe call reported, then the lookup is
                // repeated to fill them.
                Account = new StringBuilder(cchName);
                Domain = new StringBuilder(cchReferencedDomainName);

                if (LookupAccountSid(null, SID, Account,
                    ref cchName, Domain, ref  cchReferencedDomainName, ref peUse))
                {
                    sb.Append(Domain);
                    sb.Append(@"\\");
                    sb.Append(Account);
                }
                else
                    Console.WriteLine("logon account (no name) ");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }

            // The SID string is appended whether or not the name lookup succeeded, so the result
            // always ends with a "SID:" line.
            string sidString = null;
            ConvertSidToStringSid(SID, ref sidString);
            sb.Append("\nSID: ");
            sb.Append(sidString);

            return sb.ToString();
        }

        /// <summary>
        /// Prints out SID information for all processes sharing the current process name
        /// </summary>
        public static void DumpAllProcessInformation()
        {
            // Only processes whose name matches the current process are listed, which includes
            // this process itself.
            string procName = Process.GetCurrentProcess().ProcessName;
            Process[] allSPP = Process.GetProcessesByName(procName);
            if (allSPP.Length == 0)
            {
                Console.WriteLine("Could not find notepad processes on remote machine");
            }
            foreach (Process process in allSPP)
            {
                Console.Write("Process Name : " + process.ProcessName +
                    " Process ID : " + process.Id.ToString()
                    + " MachineName : " + process.MachineName + "\n");
                // Process.Handle is a process handle; DumpFullUserInfo opens that process's token
                // from it.
                DumpFullUserInfo(process.Handle);
            }
        }

        private static void DumpFullUserInfo(IntPtr pToken)
        {
            int TOKEN_QUERY = 0x00000008;

            StringBuilder sb = new StringBuilder();

            // Each dump is prefixed with the local time it was taken.
            sb.AppendFormat("\nToken dump performed on {0}\n\n", DateTime.Now);

            IntPtr hToken = IntPtr.Zero;

            // When the token cannot be opened, only the timestamp header is printed.
            if (OpenProcessToken(pToken, TOKEN_QUERY, ref hToken))
            {
                sb.Append("Process Token:\n");
                sb.Append(PerformDump(hToken));
                CloseHandle(hToken);
            }

            Console.WriteLine(sb.ToString());
        }

        private static StringBuilder PerformDump(IntPtr token)
        {
            StringBuilder sb = new StringBuilder();
            TOKEN_INFORMATION_CLASS tokenInfoClass;
            IntPtr TokenInformation;

            tokenInfoClass = TOKEN_INFORMATION_CLASS.TokenUser;
            TokenInformation = Marshal.AllocHGlobal(256);
            int RequiredLength = 256;

            // Same fixed 256-byte TokenUser read as UserSidString, but the SID is passed on for
            // name lookup instead of plain conversion.
            GetTokenInformation(token, tokenInfoClass, TokenInformation, RequiredLength, ref RequiredLength);
            TOKEN_USER TokenUser = (TOKEN_USER)Marshal.PtrToStructure(TokenInformation, typeof(TOKEN_USER));

            sb.Append(DumpFullAccountSid(TokenUser.User.Sid));

            // Safe to free here because DumpFullAccountSid has already built its string from the
            // SID before returning.
            Marshal.FreeHGlobal(TokenInformation);

            return sb;
        }

        static string DumpFullAccountSid(IntPtr SID)
        {
            int cchName = 0;
            int cchReferencedDomainName = 0;
            int peUse = 0;
            StringBuilder sb = new StringBuilder();

            StringBuilder Account = null;
            StringBuilder Domain = null;

            // First call probes the required buffer lengths; a true result with the no-more-items
            // error ends the lookup early with "Error".
            if (LookupAccountSid(null, SID, Account,
                ref cchName, Domain, ref  cchReferencedDomainName, ref peUse))
            {
                if (Marshal.GetLastWin32Error() == ERROR_NO_MORE_ITEMS)
                {
                    return "Error";
                }
            }

            try
            {
                Account = new StringBuilder(cchName);
                Domain = new StringBuilder(cchReferencedDomainName);

                // Second call fills the builders; on failure only a console note is written and sb
                // stays empty before the SID is appended.
                if (LookupAccountSid(null, SID, Account,
                    ref cchName, Domain, ref  cchReferencedDomainName, ref peUse))
                {
                    sb.Append(Domain);
                    sb.Append(@"\\");
                    sb.Append(Account);
                }
                else
                    Console.WriteLine("logon account (no name) ");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }

            // ConvertSidToStringSid writes the textual SID back through the ref string.
            string sidString = null;
            ConvertSidToStringSid(SID, ref sidString);
            sb.Append("\nSID: ");
            sb.Append(sidString);

            return sb.ToString();
        }
    }
}
