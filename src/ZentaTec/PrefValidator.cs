/*
 * Turns text into Base64 ciphertext and back with Rijndael in CBC mode, using a key derived from
 * SERVICE_ID together with a fixed salt and IV. Confige and Configd each build a fresh Actions
 * instance, so both directions always use the same constants and the output of Confige round-trips
 * through Configd.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

namespace ZentaTec
{
    public class PrefValidator
    {
        private class Actions
        {
            private string SALT = "SALT_PLACEHOLDER";
            /// <summary>
            /// Must produce exactly 16 ASCII bytes to match Rijndael's default 128-bit block size,
            /// or creating the encryptor or decryptor will throw.
            /// </summary>
            private string IV = "IV_PLACEHOLDER16";

            internal string SERVICE_ID = "SERVICE_ID_PLACEHOLDER";
            internal string Pref_key = "PREF_KEY_PLACEHOLDER";

            internal string Encrypt(string plainText, string passkey)
            {
                byte[] iv = ASCIIEncoding.ASCII.GetBytes(IV);
                byte[] salt = ASCIIEncoding.ASCII.GetBytes(SALT);
                byte[] plainContent = UTF8Encoding.UTF8.GetBytes(plainText);
                // Derives a 32-byte key, selecting 256-bit Rijndael, from the passkey and salt
                // using SHA1 with two iterations. Decrypt repeats the same derivation, so both
                // sides arrive at the same key.
                PasswordDeriveBytes pkBytes = new PasswordDeriveBytes(passkey, salt, "SHA1", 2);
                byte[] password = pkBytes.GetBytes(32);
                RijndaelManaged rm = new RijndaelManaged();
                rm.Mode = CipherMode.CBC;
                ICryptoTransform ct = rm.CreateEncryptor(password, iv);
                MemoryStream ms = new MemoryStream();
                CryptoStream cs = new CryptoStream(ms, ct, CryptoStreamMode.Write);
                cs.Write(plainContent, 0, plainContent.Length);
                cs.FlushFinalBlock();
                // The ciphertext includes the default PKCS7 padding, so its length is rounded up
                // to a multiple of 16 bytes. For example, 5 plaintext bytes become 16.
                byte[] encryptContent = ms.ToArray();
                ms.Close();
                cs.Close();
                // Convert to Base64 string
                return Convert.ToBase64String(encryptContent);
            }

            internal string Decrypt(string codeText, string passkey)
            {
                byte[] iv = ASCIIEncoding.ASCII.GetBytes(IV);
                byte[] salt = ASCIIEncoding.ASCII.GetBytes(SALT);
                byte[] encryContent = Convert.FromBase64String(codeText);
                PasswordDeriveBytes pkBytes = new PasswordDeriveBytes(passkey, salt, "SHA1", 2);
                byte[] password = pkBytes.GetBytes(32);
                RijndaelManaged rm = new RijndaelManaged();
                rm.Mode = CipherMode.CBC;
                ICryptoTransform ct = rm.CreateDecryptor(password, iv);
                MemoryStream ms = new MemoryStream(encryContent);
                CryptoStream cs = new CryptoStream(ms, ct, CryptoStreamMode.Read);
                // Plaintext is never longer than the ciphertext, so a buffer of that length is
                // large enough. Input that is not valid Base64 throws earlier, at
                // FromBase64String, and a wrong key or corrupted input typically fails the padding
                // check.
                byte[] plainContent = new byte[encryContent.Length];
                int decryptCount = cs.Read(plainContent, 0, plainContent.Length);
                ms.Close();
                cs.Close();
                return UTF8Encoding.UTF8.GetString(plainContent, 0, decryptCount);
            }
        }

        public static string Confige(string plainText)
        {
            var actions = new Actions();
            return actions.Encrypt(plainText, actions.SERVICE_ID);
        }

        public static string Configd(string plainText)
        {
            var actions = new Actions();
            return actions.Decrypt(plainText, actions.SERVICE_ID);
        }
    }
}
