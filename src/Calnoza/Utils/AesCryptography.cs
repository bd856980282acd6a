/*
 * Encrypts and decrypts strings with RSA, not AES, using keys stored as XML files on disk. Every
 * public method first rebuilds the shared static provider on a machine-level key container, then
 * imports the key it needs. AssignNewKey must run before the other methods, because it creates
 * both key files.
 */
using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;

namespace Calnoza.Utils
{
  public class AesCryptography
  {
    /// <summary>
    /// Replaced on each AssignParameter call, so it holds whichever key the latest method imported.
    /// </summary>
    public static RSACryptoServiceProvider rsa;

    public static void AssignParameter()
    {
      //Create container parameter 
      var cp = new CspParameters(1);
      cp.KeyContainerName = "SpiderContainer";
      // The key container sits in the machine store, which every user account on the machine
      // shares.
      cp.Flags = CspProviderFlags.UseMachineKeyStore;
      cp.ProviderName = "Microsoft Strong Cryptographic Provider";

      rsa = new RSACryptoServiceProvider(cp);
    }

    public static string EncryptData(string data2Encrypt)
    {
      AssignParameter();

      var objstreamreader = new StreamReader("C:\\galmevo\\baseapp\\oricabaseapp\\publickey.xml");
      string key = objstreamreader.ReadToEnd();
      rsa.FromXmlString(key);
      objstreamreader.Close();
      var encodedData = Encoding.UTF8.GetBytes(data2Encrypt);
      // Passing false selects PKCS#1 v1.5 padding, so the input may be at most the key size in
      // bytes minus 11; for example, a 1024-bit key allows 117 UTF-8 bytes.
      byte[] encryptedData = rsa.Encrypt(encodedData, false);

      return Convert.ToBase64String(encryptedData); 
    }

    public static void AssignNewKey()
    {
      AssignParameter();
      // Turning off persistence before Clear deletes the stored key, so the next AssignParameter
      // generates a fresh pair.
      rsa.PersistKeyInCsp = false;
      rsa.Clear();
      AssignParameter();

      var objstreamreader = new StreamWriter("C:\\galmevo\\baseapp\\oricabaseapp\\privatekey.xml");
      // Passing true exports the private parameters; the false export below writes only the public
      // key.
      string key = rsa.ToXmlString(true);
      objstreamreader.Write(key);
      objstreamreader.Close();

      objstreamreader = new StreamWriter("C:\\galmevo\\baseapp\\oricabaseapp\\publickey.xml");
      string key1 = rsa.ToXmlString(false);
      objstreamreader.Write(key1);
      objstreamreader.Close();
    }

    public static string DecryptData(string data2Decrypt)
    {
      AssignParameter();
      var encryptedData = Convert.FromBase64String(data2Decrypt);
      var objstreamreader = new StreamReader("C:\\galmevo\\baseapp\\oricabaseapp\\privatekey.xml");
      string key = objstreamreader.ReadToEnd();
      rsa.FromXmlString(key);
      objstreamreader.Close();
      // The padding flag must match EncryptData's, and this private key must pair with the public
      // key used to encrypt.
      byte[] decryptedData = rsa.Decrypt(encryptedData, false);
      string StringData = Encoding.UTF8.GetString(decryptedData);
      return StringData;
    }


  }
}
