/*
 * Parses the binary layout of a LAS lidar file: the public header, extended variable length
 * records and point data records of formats 0 to 10. LASHeader reads the fixed header fields in
 * file order, then reads the extra blocks that its version bytes call for. It exposes the offsets,
 * counts and record format a caller needs to seek to and size the point records. Each point format
 * class extends another, and its ReadRecord and RecordLength defer to the base first, so fields
 * are read and byte counts summed in the order the chain lays them out. The header and extended
 * record constructors and the format 0 reads catch exceptions and report them through IsValid and
 * ErrorMesage instead of throwing.
 */
using System;
using System.Drawing;
using System.IO;

namespace Galmevo.EVLibrary.FileImport3D
{
    /// <summary>
    /// Reads one extended variable length record header of 2 + 16 + 2 + 8 + 32 = 60 bytes and then
    /// skips its payload, so after construction the reader sits at the start of the next record.
    /// The parsed fields are private; callers see only IsValid and ErrorMesage.
    /// </summary>
    internal class LASExtendVarLengthRecord
    {
        readonly private ushort Reserved;
        readonly private string User_ID;
        readonly private ushort Record_ID;
        readonly private ulong Record_Length_After_Header;
        readonly private string Description;

        /// <summary>
        /// Starts true and only the constructor's catch clears it; being readonly, it cannot change
        /// after construction.
        /// </summary>
        readonly private bool _IsValid = true;
        readonly private string _ErrorMesage = "";

        public bool IsValid
        {
            get { return _IsValid; }
        }

        public string ErrorMesage
        {
            get { return _ErrorMesage; }
        }

        /// <summary>
        /// Create a default empty header.
        /// </summary>
        public LASExtendVarLengthRecord()
        {
        }

        /// <summary>
        /// Expects the reader to be positioned at the first byte of a record. Any exception from
        /// the reads or the seek, such as the stream ending early, leaves IsValid false and keeps
        /// the fields read before the failure.
        /// </summary>
        public LASExtendVarLengthRecord(BinaryReader reader)
        {
            try
            {
                Reserved = reader.ReadUInt16();
                // Trailing null padding from the fixed-width field stays in the string; nothing
                // trims it.
                User_ID = new string(reader.ReadChars(16));
                Record_ID = reader.ReadUInt16();
                Record_Length_After_Header = reader.ReadUInt64();
                Description = new string(reader.ReadChars(32));


                // Seeks relative to the current position, which is just past the 60-byte header,
                // so the stored length counts only payload bytes. A length of 100 leaves the
                // reader 160 bytes past where the record began.
                reader.BaseStream.Seek((long)Record_Length_After_Header, SeekOrigin.Current);
            }
            catch (Exception exc)
            {
                _IsValid = false;
                _ErrorMesage = "Variable Length Record exception: " + exc.Message;
            }
        }
    }

    /// <summary>
    /// Holds the LAS public header. ReadV1_0 fills the fields in file order, and ReadV1_3 and
    /// ReadV1_4 follow when the version allows, so later-block fields stay zero or null for older
    /// files. Scale factors and offsets turn stored integer coordinates into real ones through
    /// ScaleX, ScaleY and ScaleZ.
    /// </summary>
    public class LASHeader
    {
        ushort _File_Source_ID;
        ushort _Global_Encoding;
        Guid _Project_ID;
        byte _Version_Major;
        byte _Version_Minor;
        String _System_Identifier;
        String _Generating_Software;
        ushort _File_Creation_Day_of_Year;
        ushort _File_Creation_Year;
        ushort _Header_Size;
        uint _Offset_to_point_data;
        uint _Number_of_Variable_Length_Records;
        byte _Point_Data_Record_Format;
        ushort _Point_Data_Record_Length;
        uint _Legacy_Number_of_point_records;
        uint[] _Legacy_Number_of_points_by_return;
        /// <summary>
        /// The scale factors are private and are read only by the Scale methods, while the offsets
        /// and bounds are public fields that callers can read or overwrite.
        /// </summary>
        private double X_scale_factor;
        private double Y_scale_factor;
        private double Z_scale_factor;
        public double X_offset;
        public double Y_offset;
        public double Z_offset;
        public double Max_X;
        public double Min_X;
        public double Max_Y;
        public double Min_Y;
        public double Max_Z;
        public double Min_Z;
        /// <summary>
        /// Set only by ReadV1_3 and ReadV1_4; for versions below 1.3 or 1.4 these keep their
        /// default zero, and _Number_of_points_by_return stays null.
        /// </summary>
        ulong _Start_of_Waveform_Data_Packet_Record;
        ulong _Start_of_first_Extended_Variable_Length_Record;
        uint _Number_of_Extended_Variable_Length_Records;
        ulong _Number_of_point_records;
        ulong[] _Number_of_points_by_return;

        /// <summary>
        /// Not readonly, unlike the record class, because ReadV1_0 also clears it when the
        /// signature is wrong.
        /// </summary>
        private bool _IsValid = true;
        private string _ErrorMesage = "";

        public bool IsValid
        {
            get { return _IsValid; }
        }

        public string ErrorMesage
        {
            get { return _ErrorMesage; }
        }

        /// <summary>
        /// Builds a new Version from the stored bytes on each call; a header whose signature check
        /// failed reports 0.0.
        /// </summary>
        public Version Version
        {
            get { return new Version(_Version_Major, _Version_Minor); }
        }


        public uint Offset_to_point_data
        {
            get { return _Offset_to_point_data; }
        }

        /// <summary>
        /// Chooses the 64-bit count for version 1.4 and later and the 32-bit legacy count
        /// otherwise, widened to ulong. A 1.2 file with a legacy count of 500 returns 500, while a
        /// 1.4 file returns what ReadV1_4 read, whatever the legacy field holds.
        /// </summary>
        public ulong Number_of_Points
        {
            get
            {
                if (Version.CompareTo(new Version(1, 4)) >= 0)
                {
                    return _Number_of_point_records;
                }
                return _Legacy_Number_of_point_records;
            }
        }

        /// <summary>
        /// Variable length records begin right after the header, so the header size is their
        /// starting offset; a header size of 375 means the first record starts at byte 375.
        /// </summary>
        public ulong Start_of_first_Variable_Length_Record
        {
            get
            {
                return _Header_Size;
            }
        }

        public uint Number_of_Variable_Length_Records
        {
            get
            {
                return _Number_of_Variable_Length_Records;
            }
        }

        public ulong Start_of_first_Extended_Variable_Length_Record
        {
            get
            {
                return _Start_of_first_Extended_Variable_Length_Record;
            }
        }

        public uint Number_of_Extended_Variable_Length_Records
        {
            get
            {
                return _Number_of_Extended_Variable_Length_Records;
            }
        }


        public byte Point_Data_Record_Format
        {
            get
            {
                return _Point_Data_Record_Format;
            }
        }
        public int Point_Data_Record_Length
        {
            get
            {
                return _Point_Data_Record_Length;
            }
        }

        /// <summary>
        /// Create a default empty header.
        /// </summary>
        public LASHeader()
        {
        }

        /// <summary>
        /// Expects the reader at the start of the file. The 1.0 block is read first because it
        /// holds the version bytes that decide whether the 1.3 and 1.4 blocks follow, and each
        /// block continues where the last one stopped, so the order cannot change. Any exception,
        /// such as the stream ending early, sets IsValid false and prefixes the message.
        /// </summary>
        public LASHeader(BinaryReader reader)
        {
            try
            {
                ReadV1_0(reader);
                // A 1.4 file passes both checks and reads the 1.3 block before the 1.4 block, and
                // a 1.2 file reads neither. After a failed signature check the version is 0.0, so
                // both blocks are skipped.
                Version version = new Version(_Version_Major, _Version_Minor);
                if (version.CompareTo(new Version(1, 3)) >= 0)
                {
                    ReadV1_3(reader);
                }
                if (version.CompareTo(new Version(1, 4)) >= 0)
                {
                    ReadV1_4(reader);
                }
            }
            catch (Exception exc)
            {
                _IsValid = false;
                _ErrorMesage = "File header exception: " + exc.Message;
            }
        }

        /// <summary>
        /// Reads the 4-byte signature and then 223 bytes of fields common to all versions, ending
        /// 227 bytes into the header.
        /// </summary>
        private void ReadV1_0(BinaryReader reader)
        {
            string LASF = new string(reader.ReadChars(4));
            // On a bad signature it returns before reading anything else, which leaves the version
            // bytes zero and the stream 4 bytes in.
            if (LASF != "LASF")
            {
                _IsValid = false;
                _ErrorMesage = "File format error in Header";
                return;
            }
            _File_Source_ID = reader.ReadUInt16();
            _Global_Encoding = reader.ReadUInt16();
            _Project_ID = new Guid(reader.ReadBytes(16));
            _Version_Major = reader.ReadByte();
            _Version_Minor = reader.ReadByte();
            _System_Identifier = new string(reader.ReadChars(32));
            _Generating_Software = new string(reader.ReadChars(32));
            _File_Creation_Day_of_Year = reader.ReadUInt16();
            _File_Creation_Year = reader.ReadUInt16();
            _Header_Size = reader.ReadUInt16();
            _Offset_to_point_data = reader.ReadUInt32();
            _Number_of_Variable_Length_Records = reader.ReadUInt32();
            _Point_Data_Record_Format = reader.ReadByte();
            _Point_Data_Record_Length = reader.ReadUInt16();
            _Legacy_Number_of_point_records = reader.ReadUInt32();
            _Legacy_Number_of_points_by_return = new uint[5];
            for (int i = 0; i < 5; i++)
            {
                _Legacy_Number_of_points_by_return[i] = reader.ReadUInt32();
            }
            X_scale_factor = reader.ReadDouble();
            Y_scale_factor = reader.ReadDouble();
            Z_scale_factor = reader.ReadDouble();
            // The bounds are stored max-then-min for each axis, so the reads must alternate Max
            // and Min in this order.
            X_offset = reader.ReadDouble();
            Y_offset = reader.ReadDouble();
            Z_offset = reader.ReadDouble();
            Max_X = reader.ReadDouble();
            Min_X = reader.ReadDouble();
            Max_Y = reader.ReadDouble();
            Min_Y = reader.ReadDouble();
            Max_Z = reader.ReadDouble();
            Min_Z = reader.ReadDouble();
        }

        /// <summary>
        /// Reads the 8-byte field that follows the 1.0 block, bringing the header to 235 bytes.
        /// </summary>
        private void ReadV1_3(BinaryReader reader)
        {
            _Start_of_Waveform_Data_Packet_Record = reader.ReadUInt64();
        }


        /// <summary>
        /// Reads the 8 + 4 + 8 + 15 × 8 = 140 bytes that follow the 1.3 field, bringing the header
        /// to 375 bytes. It relies on ReadV1_3 having run first, which the constructor ensures
        /// because any version at or above 1.4 is also at or above 1.3.
        /// </summary>
        private void ReadV1_4(BinaryReader reader)
        {
            _Start_of_first_Extended_Variable_Length_Record = reader.ReadUInt64();
            _Number_of_Extended_Variable_Length_Records = reader.ReadUInt32();
            _Number_of_point_records = reader.ReadUInt64();
            _Number_of_points_by_return = new ulong[15];
            for (int i = 0; i < 15; i++)
            {
                _Number_of_points_by_return[i] = reader.ReadUInt64();
            }
        }


        /// <summary>
        /// Converts a stored integer coordinate to a real one. With a scale of 0.01 and an offset
        /// of 500000, x = 12345 gives 500123.45. ScaleY and ScaleZ work the same way with their own
        /// axis values.
        /// </summary>
        public double ScaleX(int x)
        {
            return x * X_scale_factor + X_offset;
        }

        public double ScaleY(int y)
        {
            return y * Y_scale_factor + Y_offset;
        }

        public double ScaleZ(int z)
        {
            return z * Z_scale_factor + Z_offset;
        }
    }

    #region Lidar point cloud records

    /// <summary>
    /// Base of the point format classes. It reads nothing itself, so each format's ReadRecord reads
    /// X, Y and Z along with its other fields. RecordLength starts at 12 for the three 4-byte
    /// coordinates, and each subclass adds the bytes of its own fields.
    /// </summary>
    internal class LASPointDataRecord
    {
        public int X;
        public int Y;
        public int Z;

        protected bool _IsValid = true;
        protected string _ErrorMesage = "";

        /// <summary>
        /// Create a default empty point.
        /// </summary>
        public LASPointDataRecord()
        {
        }

        public bool IsValid
        {
            get { return _IsValid; }
        }

        public string ErrorMesage
        {
            get { return _ErrorMesage; }
        }

        public virtual void ReadRecord(BinaryReader reader)
        {
        }

        public virtual int RecordLength
        {
            get { return 12; }
        }
    }


    /// <summary>
    /// The 20-byte format: coordinates, then intensity, one flag byte, classification, scan angle
    /// rank, user data and point source ID, which make up the 8 bytes summed as 4 + 4.
    /// </summary>
    internal class LASPointDataRecord_0 : LASPointDataRecord
    {
        public ushort Intensity;
        protected byte Return_Number,
        Number_of_Returns,
        Scan_Direction_Flag,
        Edge_of_Flight_Line,
        Classification,
        Scan_Angle_Rank,
        User_Data;
        protected ushort Point_Source_ID;

        public LASPointDataRecord_0()
        {
        }

        /// <summary>
        /// Only these reads are inside the try block. A failure sets IsValid false and returns
        /// normally, and the subclass overrides that call this first then go on with their own
        /// reads.
        /// </summary>
        public override void ReadRecord(BinaryReader reader)
        {
            base.ReadRecord(reader);
            try
            {
                X = reader.ReadInt32();
                Y = reader.ReadInt32();
                Z = reader.ReadInt32();
                Intensity = reader.ReadUInt16(); // 16-bit unsigned integer, The pulse return magnitude.
                byte byte_1 = reader.ReadByte();
                // The masks split the flag byte from the low bit up: 3 bits, then 3 bits, then
                // 1 bit, then 1 bit. For example, 0x49 gives 1, 1, 1 and 0.
                Return_Number = (byte)(byte_1 & 0x07); // Return Number:  3 bits (bits 0, 1, 2)
                Number_of_Returns = (byte)((byte_1 & 0x38) >> 3);  // 3 bits (bits 3, 4, 5)
                Scan_Direction_Flag = (byte)((byte_1 & 0x40) >> 6);  // 1 bit (bit 6)
                Edge_of_Flight_Line = (byte)((byte_1 & 0x80) >> 7);  // 1 bit (bit 7)
                Classification = reader.ReadByte();  // uint8_t
                Scan_Angle_Rank = reader.ReadByte();
                User_Data = reader.ReadByte();  // uint8_t
                Point_Source_ID = reader.ReadUInt16();  // uint16_t
            }
            catch (Exception exc)
            {
                _IsValid = false;
                _ErrorMesage = "Point Data Record exception: " + exc.Message;
            }
        }

        public override int RecordLength
        {
            get { return base.RecordLength + 4 + 4; }
        }
    }

    /// <summary>
    /// Format 0 plus an 8-byte GPS time read after the format 0 fields, 28 bytes in all.
    /// </summary>
    internal class LASPointDataRecord_1 : LASPointDataRecord_0
    {
        protected double GPS_Time;

        public LASPointDataRecord_1()
        {
        }

        public override void ReadRecord(BinaryReader reader)
        {
            base.ReadRecord(reader);
            GPS_Time = reader.ReadDouble();
        }

        public override int RecordLength
        {
            get { return base.RecordLength + 8; }
        }
    }

    /// <summary>
    /// Format 0 plus three 16-bit colour channels after its fields, 26 bytes in all.
    /// </summary>
    internal class LASPointDataRecord_2 : LASPointDataRecord_0, IRecordHasColour
    {
        // If the point has associated RGB values, there will be three additional fields
        protected ushort Red;
        protected ushort Green;
        protected ushort Blue;

        public LASPointDataRecord_2()
        {
        }

        /// <summary>
        /// Reduces the colour to 8 bits per channel. If no channel uses its high byte, the values
        /// are taken as already 8-bit; otherwise every channel is shifted right 8 to keep its high
        /// byte. Red 0xFF00, Green 0x8000 and Blue 0 give 255, 128, 0, while 200, 100, 0 is kept as
        /// it is. Because the test covers all three channels together, Red 0x0100 with Green 0x00FF
        /// gives 1 and 0.
        /// </summary>
        public Color GetColor()
        {
            int shift = 8;
            if (((Red | Green | Blue) & 0xFF00) == 0)
            {
                shift = 0;
            }
            return Color.FromArgb(Red >> shift, Green >> shift, Blue >> shift);
        }

        public override void ReadRecord(BinaryReader reader)
        {
            base.ReadRecord(reader);
            // If the point has associated RGB values, there will be three additional fields
            Red = reader.ReadUInt16();
            Green = reader.ReadUInt16();
            Blue = reader.ReadUInt16();
        }

        public override int RecordLength
        {
            get { return base.RecordLength + 6; }
        }
    }


    /// <summary>
    /// Format 1 plus colour, so the channels follow the GPS time; 34 bytes in all. The colour
    /// fields are declared here because this class extends format 1 rather than format 2.
    /// </summary>
    internal class LASPointDataRecord_3 : LASPointDataRecord_1, IRecordHasColour
    {
        // If the point has associated RGB values, there will be three additional fields
        protected ushort Red;
        protected ushort Green;
        protected ushort Blue;

        public LASPointDataRecord_3()
        {
        }

        /// <summary>
        /// Same 8-bit reduction as in format 2.
        /// </summary>
        public Color GetColor()
        {
            int shift = 8;
            if (((Red | Green | Blue) & 0xFF00) == 0)
            {
                shift = 0;
            }
            return Color.FromArgb(Red >> shift, Green >> shift, Blue >> shift);
        }

        public override void ReadRecord(BinaryReader reader)
        {
            base.ReadRecord(reader);
            // If the point has associated RGB values, there will be three additional fields
            Red = reader.ReadUInt16();
            Green = reader.ReadUInt16();
            Blue = reader.ReadUInt16();
        }

        public override int RecordLength
        {
            get { return base.RecordLength + 6; }
        }
    }

    /// <summary>
    /// Format 1 plus 29 bytes of waveform packet data, 57 bytes in all.
    /// </summary>
    internal class LASPointDataRecord_4 : LASPointDataRecord_1
    {
        protected byte Wave_Packet_Descriptor_Index;  //  8-bit unsigned character
        protected ulong Byte_offset_to_waveform_data; //  64-bit unsigned integer
        protected uint Waveform_packet_size_in_bytes; //  32-bit unsigned integer 
        protected float Return_Point_Waveform_Location; //  32-bit floating point
        protected float Xt, Yt, Zt;                   //  32-bit floating point - x(t)

        public LASPointDataRecord_4()
        {
        }

        public override void ReadRecord(BinaryReader reader)
        {
            base.ReadRecord(reader);
            Wave_Packet_Descriptor_Index = reader.ReadByte();
            Byte_offset_to_waveform_data = reader.ReadUInt64();
            Waveform_packet_size_in_bytes = reader.ReadUInt32();
            Return_Point_Waveform_Location = reader.ReadSingle();
            Xt = reader.ReadSingle();
            Yt = reader.ReadSingle();
            Zt = reader.ReadSingle();
        }

        public override int RecordLength
        {
            get { return base.RecordLength + 1 + 8 + 4 + 4 + 4 + 4 + 4; }
        }
    }

    /// <summary>
    /// Format 3 plus the same 29 waveform bytes as format 4, placed after the colour; 63 bytes in
    /// all.
    /// </summary>
    internal class LASPointDataRecord_5 : LASPointDataRecord_3
    {
        protected byte Wave_Packet_Descriptor_Index;  //  8-bit unsigned character
        protected ulong Byte_offset_to_waveform_data; //  64-bit unsigned integer
        protected uint Waveform_packet_size_in_bytes; //  32-bit unsigned integer 
        protected float Return_Point_Waveform_Location; //  32-bit floating point
        protected float Xt, Yt, Zt;                   //  32-bit floating point - x(t)

        public LASPointDataRecord_5()
        {
        }

        public override void ReadRecord(BinaryReader reader)
        {
            base.ReadRecord(reader);
            Wave_Packet_Descriptor_Index = reader.ReadByte();
            Byte_offset_to_waveform_data = reader.ReadUInt64();
            Waveform_packet_size_in_bytes = reader.ReadUInt32();
            Return_Point_Waveform_Location = reader.ReadSingle();
            Xt = reader.ReadSingle();
            Yt = reader.ReadSingle();
            Zt = reader.ReadSingle();
        }

        public override int RecordLength
        {
            get { return base.RecordLength + 1 + 8 + 4 + 4 + 4 + 4 + 4; }
        }
    }

    /// <summary>
    /// Starts a layout that does not build on format 0. It has 4-bit return fields, a second flag
    /// byte, a 16-bit scan angle and a GPS time that is always present, 30 bytes in all. Its
    /// ReadRecord has no try block, so a read past the end of the stream throws to the caller.
    /// </summary>
    internal class LASPointDataRecord_6 : LASPointDataRecord
    {
        protected ushort Intensity;
        protected byte Return_Number,
                       Number_of_Returns,
                       Classification_Flags,
                       Scanner_Channel,
                       Scan_Direction_Flag,
                       Edge_of_Flight_Line,
                       Classification,
                       User_Data;
        protected short Scan_Angle;
        protected ushort Point_Source_ID;
        protected double GPS_Time;

        public LASPointDataRecord_6()
        {
        }

        public override void ReadRecord(BinaryReader reader)
        {
            base.ReadRecord(reader);
            X = reader.ReadInt32();
            Y = reader.ReadInt32();
            Z = reader.ReadInt32();
            Intensity = reader.ReadUInt16(); // 16-bit unsigned integer, The pulse return magnitude.

            byte byte_1 = reader.ReadByte();
            // The low nibble is the return number and the high nibble is the return count. For
            // example, 0x23 gives 3 and 2.
            Return_Number = (byte)(byte_1 & 0x0F); // Return Number: 4 bits (bits 0, 1, 2, 3)
            Number_of_Returns = (byte)((byte_1 & 0xF0) >> 4); // 4 bits (bits 4, 5, 6, 7)

            // The second flag byte exists only in formats 6 and up. For example, 0x95 gives flags
            // 5, channel 1, direction 0 and edge 1.
            byte byte_2 = reader.ReadByte();
            // The masks split the byte into 4 bits, 2 bits, 1 bit and 1 bit from the low end.
            Classification_Flags = (byte)(byte_2 & 0x0F);  // (bits 0, 1, 2, 3)
            Scanner_Channel = (byte)((byte_2 & 0x30) >> 4);  // (bits 4, 5)
            Scan_Direction_Flag = (byte)((byte_2 & 0x40) >> 6);  // (bit 6)
            Edge_of_Flight_Line = (byte)((byte_2 & 0x80) >> 7);  // (bit 7)

            Classification = reader.ReadByte(); // uint8_t
            User_Data = reader.ReadByte(); // uint8_t
            // Signed and 2 bytes wide here, unlike the single byte rank of format 0.
            Scan_Angle = reader.ReadInt16(); // int16_t
            Point_Source_ID = reader.ReadUInt16(); // uint16_t

            GPS_Time = reader.ReadDouble();
        }

        public override int RecordLength
        {
            // The 18 bytes after the coordinates cover intensity, both flag bytes, classification,
            // user data, scan angle, point source ID and GPS time.
            get { return base.RecordLength + 4 + 4 + 2 + 8; }

        }
    }

    /// <summary>
    /// Format 6 plus colour, 36 bytes in all.
    /// </summary>
    internal class LASPointDataRecord_7 : LASPointDataRecord_6, IRecordHasColour
    {
        // If the point has associated RGB values, there will be three additional fields
        protected ushort Red;
        protected ushort Green;
        protected ushort Blue;

        public LASPointDataRecord_7()
        {
        }

        /// <summary>
        /// Same 8-bit reduction as in format 2.
        /// </summary>
        public Color GetColor()
        {
            int shift = 8;
            if (((Red | Green | Blue) & 0xFF00) == 0)
            {
                shift = 0;
            }
            return Color.FromArgb(Red >> shift, Green >> shift, Blue >> shift);
        }

        public override void ReadRecord(BinaryReader reader)
        {
            base.ReadRecord(reader);
            // If the point has associated RGB values, there will be three additional fields
            Red = reader.ReadUInt16();
            Green = reader.ReadUInt16();
            Blue = reader.ReadUInt16();
        }

        public override int RecordLength
        {
            get { return base.RecordLength + 6; }
        }

    }


    /// <summary>
    /// Format 7 plus a 16-bit NIR value read after the colour, 38 bytes in all.
    /// </summary>
    internal class LASPointDataRecord_8 : LASPointDataRecord_7
    {
        protected ushort NIR;

        public LASPointDataRecord_8()
        {
        }

        public override void ReadRecord(BinaryReader reader)
        {
            base.ReadRecord(reader);
            NIR = reader.ReadUInt16();
        }

        public override int RecordLength
        {
            get { return base.RecordLength + 2; }
        }
    }

    /// <summary>
    /// Format 6 plus the 29 waveform bytes, 59 bytes in all.
    /// </summary>
    internal class LASPointDataRecord_9 : LASPointDataRecord_6
    {
        protected byte Wave_Packet_Descriptor_Index;  //  8-bit unsigned character
        protected ulong Byte_offset_to_waveform_data; //  64-bit unsigned integer
        protected uint Waveform_packet_size_in_bytes; //  32-bit unsigned integer 
        protected float Return_Point_Waveform_Location; //  32-bit floating point
        protected float Xt, Yt, Zt;                   //  32-bit floating point - x(t)

        public LASPointDataRecord_9()
        {
        }

        public override void ReadRecord(BinaryReader reader)
        {
            base.ReadRecord(reader);
            Wave_Packet_Descriptor_Index = reader.ReadByte();
            Byte_offset_to_waveform_data = reader.ReadUInt64();
            Waveform_packet_size_in_bytes = reader.ReadUInt32();
            Return_Point_Waveform_Location = reader.ReadSingle();
            Xt = reader.ReadSingle();
            Yt = reader.ReadSingle();
            Zt = reader.ReadSingle();
        }

        public override int RecordLength
        {
            get { return base.RecordLength + 1 + 8 + 4 + 4 + 4 + 4 + 4; }
        }
    }

    /// <summary>
    /// Format 8 plus the 29 waveform bytes read after NIR, 67 bytes in all.
    /// </summary>
    internal class LASPointDataRecord_10 : LASPointDataRecord_8
    {
        protected byte Wave_Packet_Descriptor_Index;  //  8-bit unsigned character
        protected ulong Byte_offset_to_waveform_data; //  64-bit unsigned integer
        protected uint Waveform_packet_size_in_bytes; //  32-bit unsigned integer 
        protected float Return_Point_Waveform_Location; //  32-bit floating point
        protected float Xt, Yt, Zt;                   //  32-bit floating point - x(t)

        public LASPointDataRecord_10()
        {
        }

        public override void ReadRecord(BinaryReader reader)
        {
            base.ReadRecord(reader);
            Wave_Packet_Descriptor_Index = reader.ReadByte();
            Byte_offset_to_waveform_data = reader.ReadUInt64();
            Waveform_packet_size_in_bytes = reader.ReadUInt32();
            Return_Point_Waveform_Location = reader.ReadSingle();
            Xt = reader.ReadSingle();
            Yt = reader.ReadSingle();
            Zt = reader.ReadSingle();
        }

        public override int RecordLength
        {
            get { return base.RecordLength + 1 + 8 + 4 + 4 + 4 + 4 + 4; }
        }
    }

    #endregion
}
