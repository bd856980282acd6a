using System;
using System.Runtime.InteropServices;

namespace Galmevo.Common.Net
{
    /// <summary>
    /// A mail message sent through Simple MAPI: the recipient types and the native recipient
    /// record that Recipient and RecipientCollection hand to MAPI.
    /// </summary>
    public class MapiMailMessage
    {
        /// <summary>
        /// Recipient classes of Simple MAPI (MAPI_TO, MAPI_CC, MAPI_BCC).
        /// </summary>
        public enum RecipientType : int
        {
            To = 1,
            CC = 2,
            BCC = 3
        }

        internal class MAPIHelperInterop
        {
            /// <summary>
            /// MapiRecipDesc of Simple MAPI.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
            public struct MapiRecipDesc
            {
                public int Reserved;
                public int RecipientClass;
                public string Name;
                public string Address;
                public int eIDSize;
                public IntPtr EntryID;
            }
        }
    }
}
