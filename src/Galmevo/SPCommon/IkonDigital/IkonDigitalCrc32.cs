using System.Text;

namespace Galmevo.SPCommon.IkonDigital
{
    /// <summary>
    /// The fingerprint of an Ikon digital pattern: the CRC-32 (ITU-T V.42 / CCITT polynomial) of
    /// the pattern text's UTF-8 bytes, as eight upper-case hex digits.
    /// </summary>
    public static class IkonDigitalCrc32
    {
        public static string calculateCrc32Ccitt(string text)
        {
            return QuateLio.Crc32.Compute(Encoding.UTF8.GetBytes(text ?? string.Empty)).ToString("X8");
        }
    }
}
