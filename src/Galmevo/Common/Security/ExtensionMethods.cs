using System;
using System.Security;
using System.Runtime.InteropServices;

namespace Galmevo.Common.Security
{
    /// <summary>
    /// A series of extension methods to facilitate SecureString marshelling.
    /// </summary>
    public static class ExtensionMethods
    {
        /// <summary>
        /// Converts a char array to a secure string.
        /// </summary>
        /// <param name="chars">The char array to convert.</param>
        /// <returns></returns>
        public static SecureString ToSecureString(this char[] chars)
        {
            // A null array gives back null rather than an empty SecureString; an empty array gives
            // an empty one.
            SecureString secure = null;

            if (chars != null)
            {
                secure = new SecureString();
                foreach (char c in chars) secure.AppendChar(c);
            }

            return secure;
        }

        /// <summary>
        /// Converts a string to a secure string.
        /// </summary>
        /// <param name="str">The string to convert.</param>
        /// <returns></returns>
        public static SecureString ToSecureString(this string str)
        {
            // A null string gives back null rather than an empty SecureString; an empty string
            // gives an empty one.
            SecureString secure = null;

            if (str != null)
            {
                secure = new SecureString();
                foreach (char c in str) secure.AppendChar(c);
            }

            return secure;
        }

        /// <summary>
        /// Converts a secure string to a char array.
        /// </summary>
        /// <param name="secure">The secure string to convert.</param>
        /// <returns></returns>
        public static char[] ToCharArray(this SecureString secure)
        {
            char[] chars = null;

            if (secure != null)
            {
                IntPtr bstr = IntPtr.Zero;
            
                try
                {
                    // The array is sized from Length, and exactly that many chars are copied out
                    // of the unmanaged Unicode buffer.
                    chars = new char[secure.Length];
                    bstr = Marshal.SecureStringToCoTaskMemUnicode(secure);
                    Marshal.Copy(bstr, chars, 0, secure.Length);
                }
            
                finally
                {
                    // The unmanaged copy is zeroed before it is freed. Errors are swallowed so
                    // that a failure here cannot hide an exception thrown in the try block.
                    if (bstr != IntPtr.Zero)
                    {
                        try
                        {
                            Marshal.ZeroFreeCoTaskMemUnicode(bstr);
                        }
                        catch (Exception)
                        { }
                    }
                }
            }
            
            return chars;
        }

        /// <summary>
        /// Converts a secure string to a plain, unsecure, string.
        /// </summary>
        /// <param name="secure">The secure string to convert.</param>
        /// <returns></returns>
        public static string ToUnsecureString(this SecureString secure)
        {
            // A null SecureString gives back null.
            string plainString = null;
            if (secure != null)
            {
                IntPtr ptr = IntPtr.Zero;

                try
                {
                    ptr = Marshal.SecureStringToBSTR(secure);
                    // The result is an ordinary immutable managed string, and it cannot be wiped.
                    // Only the BSTR copy is zeroed below.
                    plainString = Marshal.PtrToStringBSTR(ptr);
                }

                finally
                {
                    if (ptr != IntPtr.Zero)
                    {
                        try
                        {
                            Marshal.ZeroFreeBSTR(ptr);
                        }
                        catch (Exception)
                        { }
                    }
                }
            }

            return plainString;
        }
    }
}
