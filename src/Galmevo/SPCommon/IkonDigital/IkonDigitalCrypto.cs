/*
 * Encrypts text with Rijndael using a 256-bit key, 128-bit blocks, CBC mode and PKCS7 padding
 * under the static Key and Iv, returns the ciphertext as Base64 text, and decrypts such text back.
 * The Stream overloads read the whole input as text and run the string overload. They then return
 * a new MemoryStream at position 0 that holds the result as text, so an encrypted stream carries
 * Base64 characters rather than raw cipher bytes.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Galmevo.SPCommon.IkonDigital
{
    /// <summary>
    ///     This class encrypts and decrypts Ikon Digital files
    /// </summary>
    public static class IkonDigitalCrypto
    {
        /// <summary>
        /// Must be 32 ASCII characters so that Key is 32 bytes, the length a 256-bit key needs. The
        /// IV string below must likewise give 16 bytes to match the 128-bit block.
        /// </summary>
        private static readonly string keyString = "REPLACE_WITH_32_CHAR_SECRET_KEY!";
        private static readonly string ivString = "REPLACE_16CH_IV!";
        private static readonly int blockSize = 128;
        private static readonly int keySize = 256;
        private static readonly byte[] Key = Encoding.ASCII.GetBytes(keyString);
        private static readonly byte[] Iv = Encoding.ASCII.GetBytes(ivString);

        public static Stream Encrypt(Stream plainStream)
        {
            var plainString = Encrypt(StreamToString(plainStream));
            return StringToStream(plainString);
        }

        public static string Encrypt(string plainString)
        {
            using (var rijAlg = new RijndaelManaged { Key = Key, IV = Iv, Mode = CipherMode.CBC })
            {
                rijAlg.BlockSize = blockSize;
                rijAlg.KeySize = keySize;
                rijAlg.Padding = PaddingMode.PKCS7;
                using (var msEncrypt = new MemoryStream())
                {
                    // The encryptor is built from the static Key and Iv passed in directly, so
                    // those arrays are what encrypt the data, whatever the size properties set
                    // above do to the algorithm's own Key and IV.
                    using (var csEncrypt = new CryptoStream(msEncrypt, rijAlg.CreateEncryptor(Key, Iv), CryptoStreamMode.Write))
                    {
                        var bytesPlain = Encoding.UTF8.GetBytes(plainString);
                        csEncrypt.Write(bytesPlain, 0, bytesPlain.Length);
                        // Writes the PKCS7-padded last block; without it the final partial block
                        // would be missing from msEncrypt. Example: 20 UTF-8 bytes pad to 32
                        // cipher bytes, which become 44 Base64 characters, and an empty string
                        // still gives one 16-byte block.
                        csEncrypt.FlushFinalBlock();

                        return System.Convert.ToBase64String(msEncrypt.ToArray());
                    }
                }
            }
        }
        public static Stream Decrypt(Stream encryptedStream)
        {
            var encryptedString = Decrypt(StreamToString(encryptedStream));
            return StringToStream(encryptedString);
        }
        public static string Decrypt(string encryptedString)
        {
            using (var rijAlg = new RijndaelManaged { Key = Key, IV = Iv, Mode = CipherMode.CBC })
            {
                rijAlg.BlockSize = blockSize;
                rijAlg.KeySize = keySize;
                rijAlg.Padding = PaddingMode.PKCS7;

                // Input that isn't valid Base64 throws FormatException here, before any decryption
                // starts.
                using (var msDecrypt = new MemoryStream(System.Convert.FromBase64String(encryptedString)))
                {
                    using (var csDecrypt = new CryptoStream(msDecrypt, rijAlg.CreateDecryptor(Key, Iv), CryptoStreamMode.Read))
                    {
                        using (var swDecrypt = new StreamReader(csDecrypt))
                        {
                            return swDecrypt.ReadToEnd();
                        }
                    }
                }
            }
        }

        private static Stream StringToStream(string inputString)
        {
            var memoryStream = new MemoryStream();
            var writer = new StreamWriter(memoryStream);
            writer.Write(inputString);
            writer.Flush();
            memoryStream.Position = 0;
            return memoryStream;
        }
        /// <summary>
        /// Disposing the reader also closes the stream passed in, so callers can't read that stream
        /// again afterwards.
        /// </summary>
        private static string StreamToString(Stream stream)
        {
            using (var reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
