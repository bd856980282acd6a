/*
 * Encrypts and decrypts text with a Rijndael cipher in CBC mode with PKCS7 padding, using a fixed
 * key and IV built from the ASCII strings below. Text is encoded as UTF-8 and ciphertext is
 * exchanged as Base64 text; the stream overloads read the whole input as text, run the string
 * version and return a new in-memory stream.
 */
using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;

namespace Galmevo.SPCommon.WebGen
{
	public static class WebGenCrypto
	{
		static readonly string keyString = "REPLACE_WITH_32_CHAR_AES_KEY____";
		static readonly string ivString = "REPLACE_16CH_IV_";
		static readonly int blockSize = 128;
		static readonly int keySize = 256;

		/// <summary>
		/// The key and IV lengths are the ASCII byte counts of these strings and must match keySize
		/// and blockSize, 32 bytes and 16 bytes.
		/// </summary>
		static readonly byte[] Key = ASCIIEncoding.ASCII.GetBytes(keyString);
		static readonly byte[] Iv = ASCIIEncoding.ASCII.GetBytes(ivString);

		public static Stream Encrypt(Stream plainStream)
		{
			string s = Encrypt(StreamToString(plainStream));
			return StringToStream(s);
		}

		public static string Encrypt(string plainString)
		{
			// Key and Iv are also passed straight to CreateEncryptor and CreateDecryptor, so the
			// transform uses these arrays whatever the later BlockSize and KeySize assignments do
			// to the cipher object's properties.
			using (RijndaelManaged rijndaelCipher = new RijndaelManaged {Key = Key, IV = Iv, Mode = CipherMode.CBC})
			{
				rijndaelCipher.BlockSize = blockSize;
				rijndaelCipher.KeySize = keySize;
				rijndaelCipher.Padding = PaddingMode.PKCS7;

				using (var memoryStream = new MemoryStream())
				{
					using (var cryptoStream = new CryptoStream(memoryStream, rijndaelCipher.CreateEncryptor(Key, Iv), CryptoStreamMode.Write))
					{
						byte[] bytes = Encoding.UTF8.GetBytes(plainString);
						cryptoStream.Write(bytes, 0, bytes.Length);
						// FlushFinalBlock writes the padded last block into memoryStream; reading
						// the array before it would drop the final block.
						cryptoStream.FlushFinalBlock();

						return Convert.ToBase64String(memoryStream.ToArray());
					}
				}
			}
		}

		public static Stream Decrypt(Stream encryptedStream)
		{
			string s = Decrypt(StreamToString(encryptedStream));
			return StringToStream(s);
		}

		public static string Decrypt(string encryptedString)
		{
			using (RijndaelManaged rijndaelCipher = new RijndaelManaged{Key = Key, IV = Iv, Mode = CipherMode.CBC})
			{
				rijndaelCipher.BlockSize = blockSize;
				rijndaelCipher.KeySize = keySize;
				rijndaelCipher.Padding = PaddingMode.PKCS7;

				using (var memoryStream = new MemoryStream(Convert.FromBase64String(encryptedString)))
				{
					using (var cryptoStream = new CryptoStream(memoryStream, rijndaelCipher.CreateDecryptor(Key, Iv), CryptoStreamMode.Read))
					{
						// Input that is not valid Base64 fails in Convert.FromBase64String, and a
						// wrong key or damaged data fails during padding removal while reading.
						return new StreamReader(cryptoStream).ReadToEnd();
					}
				}
			}
		}

		/// <summary>
		/// The writer is left undisposed so the MemoryStream stays open; it writes UTF-8 without a
		/// byte-order mark, and the position is rewound so callers read from the start.
		/// </summary>
		private static Stream StringToStream(string inputString)
		{
			MemoryStream memoryStream = new MemoryStream();
			StreamWriter sw = new StreamWriter(memoryStream);
			sw.Write(inputString);
			sw.Flush();
			memoryStream.Position = 0;

			return memoryStream;
		}

		/// <summary>
		/// Disposing the reader also disposes the stream passed in, so callers cannot use that
		/// stream afterwards.
		/// </summary>
		private static string StreamToString(Stream stream)
		{
			using (StreamReader reader = new StreamReader(stream))
			{
				return reader.ReadToEnd();
			}
		}

	}
}
