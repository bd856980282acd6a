using System;
using System.Collections.Generic;
using System.Text;

namespace Calnoza.Utils.IO
{
  /// <summary>
  /// A growable byte buffer with a read position, used to build and parse the binary records
  /// exchanged with loggers and blasters. Multi-byte values are little-endian. Strings are
  /// ASCII in fixed-width fields padded with zeros.
  /// </summary>
  public class ByteArrayStream
  {
    private readonly List<byte> _Data;
    private int _Position;

    public ByteArrayStream()
    {
      _Data = new List<byte>();
    }

    public ByteArrayStream(int capacity)
    {
      _Data = new List<byte>(capacity);
    }

    /// <summary>
    /// Number of bytes held.
    /// </summary>
    public int Count
    {
      get { return _Data.Count; }
    }

    /// <summary>
    /// Number of bytes held.
    /// </summary>
    public int Length
    {
      get { return _Data.Count; }
    }

    public void Clear()
    {
      _Data.Clear();
      _Position = 0;
    }

    public void MoveToStart()
    {
      _Position = 0;
    }

    public void MoveForward(int n)
    {
      if (_Position + n > _Data.Count)
        throw new System.IO.EndOfStreamException();
      _Position += n;
    }

    public byte[] ToArray()
    {
      return _Data.ToArray();
    }

    /// <summary>
    /// Adds bytes at the end of the buffer; the read position stays where it is.
    /// </summary>
    public void AppendBytes(byte[] data)
    {
      _Data.AddRange(data);
    }

    public void WriteByte(byte value)
    {
      _Data.Add(value);
    }

    /// <summary>
    /// Writes the first n bytes of data, padding with zeros where data is shorter.
    /// </summary>
    public void WriteBytes(byte[] data, int n)
    {
      for (int i = 0; i < n; i++)
        _Data.Add(data != null && i < data.Length ? data[i] : (byte)0);
    }

    public void WriteWord(ushort value)
    {
      _Data.Add((byte)value);
      _Data.Add((byte)(value >> 8));
    }

    public void WriteUInt32(uint value)
    {
      _Data.Add((byte)value);
      _Data.Add((byte)(value >> 8));
      _Data.Add((byte)(value >> 16));
      _Data.Add((byte)(value >> 24));
    }

    /// <summary>
    /// Writes s as ASCII in a field of n bytes, cut or padded with zeros.
    /// </summary>
    public void WriteString(string s, int n)
    {
      WriteBytes(Encoding.ASCII.GetBytes(s ?? ""), n);
    }

    public byte ReadByte()
    {
      if (_Position >= _Data.Count)
        throw new System.IO.EndOfStreamException();
      return _Data[_Position++];
    }

    public byte[] ReadBytes(int n)
    {
      if (_Position + n > _Data.Count)
        throw new System.IO.EndOfStreamException();
      byte[] result = _Data.GetRange(_Position, n).ToArray();
      _Position += n;
      return result;
    }

    public ushort ReadWord()
    {
      byte[] b = ReadBytes(2);
      return (ushort)(b[0] | (b[1] << 8));
    }

    public uint ReadUInt32()
    {
      byte[] b = ReadBytes(4);
      return (uint)(b[0] | (b[1] << 8) | (b[2] << 16) | (b[3] << 24));
    }

    /// <summary>
    /// Reads a field of n bytes as ASCII, ending at the first zero byte.
    /// </summary>
    public string ReadString(int n)
    {
      byte[] b = ReadBytes(n);
      int len = Array.IndexOf(b, (byte)0);
      if (len < 0)
        len = b.Length;
      return Encoding.ASCII.GetString(b, 0, len);
    }

    /// <summary>
    /// Appends the CRC-16 of every byte written so far.
    /// </summary>
    public void WriteCRC16()
    {
      WriteWord(Crc16(_Data.Count));
    }

    /// <summary>
    /// Appends the CRC-32 of every byte written so far.
    /// </summary>
    public void WriteCRC32()
    {
      WriteUInt32(Crc32(_Data.Count));
    }

    /// <summary>
    /// Reads the CRC-16 stored at the read position and tells whether it matches the bytes before it.
    /// </summary>
    public bool ReadCRC16()
    {
      ushort expected = Crc16(_Position);
      return ReadWord() == expected;
    }

    /// <summary>
    /// Reads the CRC-32 stored at the read position and tells whether it matches the bytes before it.
    /// </summary>
    public bool ReadCRC32()
    {
      uint expected = Crc32(_Position);
      return ReadUInt32() == expected;
    }

    // CRC-16/CCITT (polynomial 0x1021, start 0) of the first n bytes.
    private ushort Crc16(int n)
    {
      ushort crc = 0;
      for (int i = 0; i < n; i++)
      {
        crc ^= (ushort)(_Data[i] << 8);
        for (int k = 0; k < 8; k++)
          crc = (crc & 0x8000) != 0 ? (ushort)((crc << 1) ^ 0x1021) : (ushort)(crc << 1);
      }
      return crc;
    }

    // Standard CRC-32 (polynomial 0xEDB88320, start and final xor 0xFFFFFFFF) of the first n bytes.
    private uint Crc32(int n)
    {
      uint crc = 0xFFFFFFFFu;
      for (int i = 0; i < n; i++)
      {
        crc ^= _Data[i];
        for (int k = 0; k < 8; k++)
          crc = (crc & 1) != 0 ? 0xEDB88320u ^ (crc >> 1) : crc >> 1;
      }
      return crc ^ 0xFFFFFFFFu;
    }

    /// <summary>
    /// The bytes held, in hex, for the log.
    /// </summary>
    public override string ToString()
    {
      return BitConverter.ToString(_Data.ToArray());
    }
  }
}
