using System.IO;
using System.Security.Cryptography;

namespace Calnoza.Utils
{
  /// <summary>
  /// AES block cipher with a key of 128, 192 or 256 bits. The stream calls run the cipher block by
  /// block (16 bytes) over the input; a last short block is filled with zeros when ciphering.
  /// </summary>
  public class Aes
  {
    public enum KeySize { s128, s192, s256 }

    private const int BlockSize = 16;
    private readonly byte[] key;

    public Aes(KeySize keySize, byte[] keyBytes)
    {
      int len = keySize == KeySize.s128 ? 16 : keySize == KeySize.s192 ? 24 : 32;
      key = new byte[len];
      System.Buffer.BlockCopy(keyBytes, 0, key, 0, System.Math.Min(len, keyBytes.Length));
    }

    /// <summary>Ciphers the input stream from its position into the output stream</summary>
    public void CipherStream(Stream input, Stream output)
    {
      using (var alg = CreateAlgorithm())
      using (ICryptoTransform t = alg.CreateEncryptor())
        Transform(t, input, output, true);
    }

    /// <summary>Deciphers the input stream from its position into the output stream</summary>
    public void InvCipherStream(Stream input, Stream output)
    {
      using (var alg = CreateAlgorithm())
      using (ICryptoTransform t = alg.CreateDecryptor())
        Transform(t, input, output, false);
    }

    private System.Security.Cryptography.Aes CreateAlgorithm()
    {
      var alg = System.Security.Cryptography.Aes.Create();
      alg.Mode = CipherMode.ECB;
      alg.Padding = PaddingMode.None;
      alg.Key = key;
      return alg;
    }

    private static void Transform(ICryptoTransform t, Stream input, Stream output, bool padLast)
    {
      byte[] inBlock = new byte[BlockSize];
      byte[] outBlock = new byte[BlockSize];
      while (true)
      {
        int read = 0;
        int n;
        while (read < BlockSize && (n = input.Read(inBlock, read, BlockSize - read)) > 0)
          read += n;
        if (read == 0 || (read < BlockSize && !padLast))
          break;
        for (int i = read; i < BlockSize; i++)
          inBlock[i] = 0;
        t.TransformBlock(inBlock, 0, BlockSize, outBlock, 0);
        output.Write(outBlock, 0, BlockSize);
        if (read < BlockSize)
          break;
      }
    }
  }
}
