using System;
using System.Globalization;
using System.Text;

namespace Calnoza.Utils
{
  /// <summary>
  /// Non-negative big integer for the modular arithmetic of keys: read from a string in a radix,
  /// raised to a power modulo another, and read or written as a base-256 string (one char a byte,
  /// most significant first).
  /// </summary>
  public class BigInteger
  {
    private System.Numerics.BigInteger value;

    public BigInteger()
    {
      value = System.Numerics.BigInteger.Zero;
    }

    private BigInteger(System.Numerics.BigInteger v)
    {
      value = v;
    }

    public BigInteger(string digits, int radix)
    {
      value = System.Numerics.BigInteger.Zero;
      foreach (char c in digits.Trim().ToUpper(CultureInfo.InvariantCulture))
      {
        int d = c >= '0' && c <= '9' ? c - '0' : c >= 'A' && c <= 'Z' ? c - 'A' + 10 : -1;
        if (d < 0 || d >= radix)
          throw new ArgumentException("Invalid string in constructor.");
        value = value * radix + d;
      }
    }

    public BigInteger modPow(BigInteger exp, BigInteger n)
    {
      return new BigInteger(System.Numerics.BigInteger.ModPow(value, exp.value, n.value));
    }

    public string AsBase256String
    {
      get
      {
        // System.Numerics gives little-endian two's complement bytes; drop the sign byte.
        byte[] bytes = value.ToByteArray();
        var sb = new StringBuilder();
        for (int i = bytes.Length - 1; i >= 0; i--)
        {
          if (sb.Length == 0 && bytes[i] == 0)
            continue;
          sb.Append((char)bytes[i]);
        }
        return sb.ToString();
      }
      set
      {
        byte[] bytes = new byte[value.Length + 1];
        for (int i = 0; i < value.Length; i++)
          bytes[value.Length - 1 - i] = (byte)value[i];
        this.value = new System.Numerics.BigInteger(bytes);
      }
    }
  }
}
