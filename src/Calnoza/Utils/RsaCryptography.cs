/*
 * Encrypts and decrypts UTF-8 text with RSA, passing ciphertext as Base64 and keeping keys as XML
 * files at fixed paths. Each public method first calls AssignParameter, which replaces the shared
 * static provider with one bound to a named container in the machine key store. AssignNewKey must
 * run before the other two so that both key files exist: EncryptData reads the public key file and
 * DecryptData the private one.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace Calnoza.Utils
{
	public class RsaCryptography
	{
		private const int PROV_RSA_FULL = 1;

		public static RSACryptoServiceProvider rsa;

		public static void AssignParameter()
		{
			CspParameters cspParams = new CspParameters(PROV_RSA_FULL);
			cspParams.KeyContainerName = "SpiderContainer";
			cspParams.Flags = CspProviderFlags.UseMachineKeyStore;
			cspParams.ProviderName = "Microsoft Strong Cryptographic Provider";

			rsa = new RSACryptoServiceProvider(cspParams);
		}

		/// <summary>
		/// Mã hóa bằng khóa công khai.
		/// </summary>
		/// <param name="data2Encrypt">data cần mã hóa.</param>
		/// <returns>chuỗi đã mã hóa.</returns>
		public static string EncryptData(string data2Encrypt)
		{
			AssignParameter();
			StreamReader reader = new StreamReader("C:\\galmevo\\baseapp\\oricabaseapp\\publickey.xml");
			string publicOnlyKeyXML = reader.ReadToEnd();
			rsa.FromXmlString(publicOnlyKeyXML);
			reader.Close();
			byte[] plainBytes = System.Text.Encoding.UTF8.GetBytes(data2Encrypt);
			// Passing false selects PKCS#1 v1.5 padding, which limits the input to the key size in
			// bytes minus 11.
			byte[] encryptBytes = rsa.Encrypt(plainBytes, false);
			return Convert.ToBase64String(encryptBytes);

		}

		/// <summary>
		/// Tạo cặp khóa mới và lưu ra file.
		/// </summary>
		public static void AssignNewKey()
		{
			AssignParameter();
			// Turning off persistence before Clear deletes the stored key from the container, so
			// the next AssignParameter generates a new pair there.
			rsa.PersistKeyInCsp = false;
			rsa.Clear();
			AssignParameter();
			StreamWriter writer = new StreamWriter("C:\\galmevo\\baseapp\\oricabaseapp\\privatekey.xml");
			string publicPrivateKeyXML = rsa.ToXmlString(true);
			writer.Write(publicPrivateKeyXML);
			writer.Close();
			writer = new StreamWriter("C:\\galmevo\\baseapp\\oricabaseapp\\publickey.xml");
			string publicOnlyKeyXML = rsa.ToXmlString(false);
			writer.Write(publicOnlyKeyXML);
			writer.Close();
			
		}

		/// <summary>
		/// Giải mã.
		/// </summary>
		/// <param name="data2Decrypt">data cần giải mã.</param>
		/// <returns>data đã giải mã.</returns>
		public static string DecryptData(string data2Decrypt)
		{
			AssignParameter();
			byte[] encryptedBytes = Convert.FromBase64String(data2Decrypt);
			StreamReader reader = new StreamReader("C:\\galmevo\\baseapp\\oricabaseapp\\privatekey.xml");
			string publicPrivateKeyXML = reader.ReadToEnd();
			rsa.FromXmlString(publicPrivateKeyXML);
			reader.Close();
			byte[] plainBytes = rsa.Decrypt(encryptedBytes, false);
			return System.Text.Encoding.UTF8.GetString(plainBytes);
		}
	}
}
