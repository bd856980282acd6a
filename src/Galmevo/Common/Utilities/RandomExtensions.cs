using System;

namespace Galmevo.Common.Utilities
{
    public static class RandomExtensions
    {
        private const string Alphanumerics = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";

        /// <summary>
        /// A string of the given length of random letters and digits.
        /// </summary>
        public static string NextAlphanumericString(this Random random, int length)
        {
            var chars = new char[length];
            for (int i = 0; i < length; i++)
                chars[i] = Alphanumerics[random.Next(Alphanumerics.Length)];
            return new string(chars);
        }
    }
}
