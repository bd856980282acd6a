namespace Galmevo.SPCommon
{
    /// <summary>The checksum a Logger II pattern carries as its fingerprint: the standard CRC-32.</summary>
    public static class Logger2Crc
    {
        public static uint Crc32(byte[] data)
        {
            return QuateLio.Crc32.Compute(data);
        }
    }
}
