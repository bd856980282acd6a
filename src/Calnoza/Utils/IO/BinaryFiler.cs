/*
 * Writes an object graph to a stream as tagged binary values and rebuilds it later through
 * reflection. Every value is preceded by a one-byte type tag. Objects that implement IBinaryFiler
 * write and read their own fields by calling back into Write, Read, WriteList, ReadList and
 * ReadEnum. A header comes first (signature, version, format and reference ID), then the root
 * object. Classes and objects get sequential IDs in the order they are met, so later occurrences
 * are written as short back-references. The reader must assign IDs in exactly the same order,
 * which holds as long as each Load mirrors its Save.
 */
namespace Calnoza.Utils.IO
{
    using System;
    using System.Collections;
    using System.IO;

    /// <summary>
    /// Thrown by getClassFullname when a stream refers to a class ID that no earlier entry
    /// introduced.
    /// </summary>
    public class UnRecognisedClassIDException : Exception
    {
        public UnRecognisedClassIDException(string errorMessage)
        : base(errorMessage)
        {
        }

        public UnRecognisedClassIDException(string errorMessage, Exception innerEx)
        : base(errorMessage, innerEx)
        {
        }
    }

    /// <summary>
    /// Thrown by getClassFullname when the stream gives a class name for an ID that is already
    /// registered.
    /// </summary>
    public class DuplicateClassIDException : Exception
    {
        public DuplicateClassIDException(string errorMessage)
        : base(errorMessage)
        {
        }

        public DuplicateClassIDException(string errorMessage, Exception innerEx)
        : base(errorMessage, innerEx)
        {
        }
    }

    /// <summary>
    /// Thrown for a bad signature, an unknown type tag or list marker, or reading before a reader
    /// exists.
    /// </summary>
    public class StreamFormatErrorException : Exception
    {
        public StreamFormatErrorException(string errorMessage)
        : base(errorMessage)
        {
        }

        public StreamFormatErrorException(string errorMessage, Exception innerEx)
        : base(errorMessage, innerEx)
        {
        }
    }

    /// <summary>
    /// Thrown on both the writing and the reading side when an object's type does not implement
    /// IBinaryFiler.
    /// </summary>
    public class IBinFilerNotSupportedException : Exception
    {
        public IBinFilerNotSupportedException(string errorMessage)
        : base(errorMessage)
        {
        }

        public IBinFilerNotSupportedException(string errorMessage, Exception innerEx)
        : base(errorMessage, innerEx)
        {
        }
    }

    public class BinaryFiler
    {
        private Stream _stream;
        private BinaryWriter _writer;
        private BinaryReader _reader;
        /// <summary>
        /// _lastObjID and _lastClassID hold the last ID handed out; IDs start at 1 because they are
        /// incremented before use.
        /// </summary>
        private int _lastObjID;
        private int _lastClassID;
        private int _versionID;
        private int _formatID;
        private string _referenceID;
        /// <summary>
        /// Written as a tagged Int32 at the start of every stream and compared on every header
        /// read.
        /// </summary>
        private const int SIGNATURE = 0x0B81;

        public int VersionID { get { return _versionID; } set { _versionID = value; } }
        public int FormatID { get { return _formatID; } set { _formatID = value; } }
        public string ReferenceID { get { return _referenceID; } set { _referenceID = value; } }

        /// <summary>
        /// _ObjectRegistry and _ClassRegistry change key type with direction: while writing they
        /// map object or class name to ID, while reading they map ID to object or class name.
        /// </summary>
        private Hashtable _ObjectRegistry = new Hashtable();
        private Hashtable _ClassRegistry = new Hashtable();
        /// <summary>
        /// _AssemblyLookup and _ClassLookup are consulted only while reading, so streams written
        /// under old assembly or class names can load into renamed types.
        /// </summary>
        private Hashtable _AssemblyLookup = new Hashtable();
        private Hashtable _ClassLookup = new Hashtable();

        public BinaryFiler(Stream aStream)
        {
            if (aStream == null)
            {
                throw new ArgumentException("Stream must be defined to create a BinaryFiler.");
            }
            _stream = aStream;
        }

        /// <summary>
        /// Keys are the simple assembly names cut out in GetObject; Hashtable.Add throws
        /// ArgumentException if the same old name is added twice.
        /// </summary>
        public void AddAssemblyEquivalent(string OldName, string NewName)
        {
            _AssemblyLookup.Add(OldName, NewName);
        }

        /// <summary>
        /// Keys are namespace-qualified class names as stored in the stream; a duplicate old name
        /// throws ArgumentException.
        /// </summary>
        public void AddClassEquivalent(string OldName, string NewName)
        {
            _ClassLookup.Add(OldName, NewName);
        }

        /// <summary>
        /// Rewinds the stream and forgets all IDs; the current reader or writer is kept.
        /// </summary>
        public void Clear()
        {
            _stream.Position = 0;
            ClearCaches();
        }

        /// <summary>
        /// Resetting to zero matters because both directions must number classes and objects from 1
        /// in the same order.
        /// </summary>
        public void ClearCaches()
        {
            _ClassRegistry.Clear();
            _ObjectRegistry.Clear();
            _lastClassID = 0;
            _lastObjID = 0;
        }

        /// <summary>
        /// Each call wraps the stream in a new writer at its current position and restarts ID
        /// numbering.
        /// </summary>
        public void Serialize(Object anObject)
        {
            _writer = new BinaryWriter(_stream);
            ClearCaches();

            //Write out a signature to ensure valid BinaryFiler content
            Write(SIGNATURE);
            Write(_versionID);
            Write(_formatID);
            // A null _referenceID is written as the null tag and read back as null.
            Write(_referenceID);
            // The root is registered as object 1 before Save, so fields pointing back at it become
            // references.
            RegisterObject(anObject);
            if (!(anObject is IBinaryFiler))
            {
                throw new IBinFilerNotSupportedException("Streamed object does not support IBinaryFiler");
            }
            ((IBinaryFiler)anObject).Save(this);
        }

        /// <summary>
        /// Reads the header and then the root object, starting at the stream's current position.
        /// </summary>
        public Object Deserialize()
        {
            _reader = new BinaryReader(_stream);
            ClearCaches();

            //Read the signature to ensure valid BinaryFiler content
            int signature = (int)Read();
            if (signature != SIGNATURE)
            {
                throw new StreamFormatErrorException("Stream signature invalid");
            }
            _versionID = (Int32)Read();
            _formatID = (Int32)Read();
            _referenceID = (String)Read();
            return GetObject();
        }

        /// <summary>
        /// Lets a caller inspect VersionID, FormatID and ReferenceID before deciding to load;
        /// DeserializeObject then continues with the same reader and position.
        /// </summary>
        public void DeserializeHeader()
        {
            _reader = new BinaryReader(_stream);
            ClearCaches();

            //Read the signature to ensure valid BinaryFiler content
            int signature = (int)Read();
            if (signature != SIGNATURE)
            {
                throw new StreamFormatErrorException("Stream signature invalid");
            }
            _versionID = (Int32)Read();
            _formatID = (Int32)Read();
            _referenceID = (String)Read();
        }

        /// <summary>
        /// Valid only after Deserialize or DeserializeHeader has created the reader; caches are not
        /// cleared here, so numbering continues from the header read.
        /// </summary>
        public Object DeserializeObject()
        {
            if (_reader == null)
            {
                throw new StreamFormatErrorException("Stream reader not ready");
            }
            return GetObject();
        }

        /// <summary>
        /// Expects the raw 0x17 marker byte written by WriteList, then a tagged count and that many
        /// tagged values. The list is emptied first, so a written empty list leaves it empty.
        /// </summary>
        public void ReadList(IList aList)
        {
            Byte aByte = _reader.ReadByte();
            const int LIST_PROP_TYPE = 0x17;
            if ((Int32)aByte != LIST_PROP_TYPE)
            {
                throw new StreamFormatErrorException("Unrecognised property type during read of stream");
            }
            // The count is read as a tagged value; any tag other than an Int32 makes the cast
            // throw InvalidCastException.
            Int32 count = (Int32)Read();
            aList.Clear();
            for (Int32 i = 0; i < count; i++)
            {
                aList.Add(Read());
            }
        }

        /// <summary>
        /// Elements go through Write, so a list may mix primitives, nulls and IBinaryFiler objects,
        /// and repeated objects become references.
        /// </summary>
        public void WriteList(IList aList)
        {
            const Byte LIST_PROP_TYPE = 0x17;
            // The marker byte is written raw, not through Write; only ReadList expects it.
            _writer.Write(LIST_PROP_TYPE);
            Write(aList.Count);
            foreach (Object aValue in aList)
            {
                Write(aValue);
            }
        }

        /// <summary>
        /// Enums are written as tag 0x17 plus an Int32, which Read returns as a boxed Int32 before
        /// Enum.ToObject turns it back into enumType.
        /// </summary>
        public Object ReadEnum(Type enumType)
        {
            Int32 enumValue = (Int32)Read();
            return Enum.ToObject(enumType, enumValue);
        }

        /// <summary>
        /// Dispatches on the tag byte produced by Write; each case reads the same width the
        /// matching branch in Write wrote, so tags and widths must change together.
        /// </summary>
        public Object Read()
        {
            int refNum;
            Byte aByte;

            aByte = _reader.ReadByte();
            switch ((Int32)aByte)
            {
                case 0x01: return _reader.ReadString();
                case 0x02: return _reader.ReadInt32();
                case 0x03: return _reader.ReadBoolean();
                // Only ticks are stored, so the DateTime read back has Kind Unspecified.
                case 0x04: return new DateTime(_reader.ReadInt64());
                // The four Int32 parts from Decimal.GetBits rebuild the exact value, including
                // scale and sign.
                case 0x05: int[] bits = new int[4]; for (int i = 0; i < 4; i++) { bits[i] = _reader.ReadInt32(); } return new decimal(bits);
                case 0x06: return _reader.ReadByte();
                case 0x07: return _reader.ReadChar();
                case 0x08: return _reader.ReadSingle();
                case 0x09: return _reader.ReadDouble();
                case 0x0A: return _reader.ReadSByte();
                case 0x0B: return _reader.ReadInt16();
                case 0x0C: return _reader.ReadInt64();
                case 0x0D: return _reader.ReadUInt16();
                case 0x0E: return _reader.ReadUInt32();
                case 0x0F: return _reader.ReadUInt64();
                case 0x10: return new TimeSpan(_reader.ReadInt64());
                case 0x11: return new System.Guid(_reader.ReadBytes(16));
                // Pointer width follows the running process, on both the write and the read side.
                case 0x12: return IntPtr.Size == 4 ? (IntPtr)_reader.ReadInt32() : (IntPtr)_reader.ReadInt64();
                case 0x13: return UIntPtr.Size == 4 ? (UIntPtr)_reader.ReadUInt32() : (UIntPtr)_reader.ReadUInt64();
                // A nested object is read in full and takes the next object ID.
                case 0x14: return GetObject();
                case 0x15: return null;
                // A back-reference returns an object already built; an ID not in the registry
                // yields null, since the Hashtable indexer returns null for missing keys.
                case 0x16: refNum = _reader.ReadInt32(); return _ObjectRegistry[refNum];
                // Enum values come back as plain Int32; ReadEnum converts them.
                case 0x17: return (Int32)_reader.ReadInt32();
                default: throw new StreamFormatErrorException("Unrecognised property type during read of stream");
            }
        }

        /// <summary>
        /// The order of checks matters. Null is tested first because later checks call
        /// value.GetType(), and primitives and enums are handled before the registry lookup, so
        /// they are never registered as objects.
        /// </summary>
        public void Write(Object value)
        {
            const Byte STRING_PROP_TYPE = 0x01;
            const Byte INT_PROP_TYPE = 0x02;
            const Byte BOOL_PROP_TYPE = 0x03;
            const Byte DATETIME_PROP_TYPE = 0x04;
            const Byte DECIMAL_PROP_TYPE = 0x05;
            const Byte BYTE_PROP_TYPE = 0x06;
            const Byte CHAR_PROP_TYPE = 0x07;
            const Byte FLOAT_PROP_TYPE = 0x08;
            const Byte DOUBLE_PROP_TYPE = 0x09;
            const Byte SBYTE_PROP_TYPE = 0x0A;
            const Byte SHORT_PROP_TYPE = 0x0B;
            const Byte LONG_PROP_TYPE = 0x0C;
            const Byte USHORT_PROP_TYPE = 0x0D;
            const Byte UINT_PROP_TYPE = 0x0E;
            const Byte ULONG_PROP_TYPE = 0x0F;
            const Byte TIMESPAN_PROP_TYPE = 0x10;
            const Byte GUID_PROP_TYPE = 0x11;
            const Byte INTPTR_PROP_TYPE = 0x12;
            const Byte UINTPTR_PROP_TYPE = 0x13;
            const Byte CHILD_PROP_TYPE = 0x14;
            const Byte NULL_PROP_TYPE = 0x15;
            const Byte REF_PROP_TYPE = 0x16;
            const Byte ENUM_PROP_TYPE = 0x17;

            if (value == null)
            {
                _writer.Write(NULL_PROP_TYPE);
                return;
            }
            if (value is String)
            {
                _writer.Write(STRING_PROP_TYPE);
                _writer.Write((String)value);
                return;
            }
            if (value is Int32)
            {
                _writer.Write(INT_PROP_TYPE);
                _writer.Write((Int32)value);
                return;
            }
            if (value is Boolean)
            {
                _writer.Write(BOOL_PROP_TYPE);
                _writer.Write((Boolean)value);
                return;
            }
            if (value is DateTime)
            {
                _writer.Write(DATETIME_PROP_TYPE);
                DateTime dt = (DateTime)value;
                _writer.Write(dt.Ticks);
                return;
            }
            if (value is decimal)
            {
                _writer.Write(DECIMAL_PROP_TYPE);
                int[] bits = Decimal.GetBits((decimal)value);
                for (int i = 0; i < 4; i++)
                {
                    _writer.Write(bits[i]);
                }
                return;
            }
            if (value is Byte)
            {
                _writer.Write(BYTE_PROP_TYPE);
                _writer.Write((Byte)value);
                return;
            }
            if (value is Char)
            {
                _writer.Write(CHAR_PROP_TYPE);
                _writer.Write((Char)value);
                return;
            }
            if (value is Single)
            {
                _writer.Write(FLOAT_PROP_TYPE);
                _writer.Write((Single)value);
                return;
            }
            if (value is Double)
            {
                _writer.Write(DOUBLE_PROP_TYPE);
                _writer.Write((Double)value);
                return;
            }
            if (value is SByte)
            {
                _writer.Write(SBYTE_PROP_TYPE);
                _writer.Write((SByte)value);
                return;
            }
            if (value is Int16)
            {
                _writer.Write(SHORT_PROP_TYPE);
                _writer.Write((Int16)value);
                return;
            }
            if (value is Int64)
            {
                _writer.Write(LONG_PROP_TYPE);
                _writer.Write((Int64)value);
                return;
            }
            if (value is UInt16)
            {
                _writer.Write(USHORT_PROP_TYPE);
                _writer.Write((UInt16)value);
                return;
            }
            if (value is UInt32)
            {
                _writer.Write(UINT_PROP_TYPE);
                _writer.Write((UInt32)value);
                return;
            }
            if (value is UInt64)
            {
                _writer.Write(ULONG_PROP_TYPE);
                _writer.Write((UInt64)value);
                return;
            }
            if (value is TimeSpan)
            {
                _writer.Write(TIMESPAN_PROP_TYPE);
                TimeSpan ts = (TimeSpan)value;
                _writer.Write(ts.Ticks);
                return;
            }
            if (value is System.Guid)
            {
                _writer.Write(GUID_PROP_TYPE);
                byte[] bytes = ((System.Guid)value).ToByteArray();
                _writer.Write(bytes);
                return;
            }
            if (value is IntPtr)
            {
                _writer.Write(INTPTR_PROP_TYPE);
                IntPtr ptr = (IntPtr)value;
                if (IntPtr.Size == 4)
                {
                    _writer.Write(ptr.ToInt32());
                }
                else
                {
                    _writer.Write(ptr.ToInt64());
                }
                return;
            }
            if (value is UIntPtr)
            {
                _writer.Write(UINTPTR_PROP_TYPE);
                UIntPtr ptr = (UIntPtr)value;
                if (UIntPtr.Size == 4)
                {
                    _writer.Write(ptr.ToUInt32());
                }
                else
                {
                    _writer.Write(ptr.ToUInt64());
                }
                return;
            }
            // Any enum is narrowed to Int32; Convert.ToInt32 throws OverflowException when the
            // underlying value lies outside Int32.
            if (value.GetType().IsEnum)
            {
                Int32 enumValue = Convert.ToInt32(value);
                _writer.Write(ENUM_PROP_TYPE);
                _writer.Write(enumValue);
                return;
            }
            // Hashtable lookup uses the object's Equals and GetHashCode, so two distinct objects
            // that compare equal are written as one object.
            if (_ObjectRegistry.Contains(value))
            {
                _writer.Write(REF_PROP_TYPE);
                _writer.Write((Int32)_ObjectRegistry[value]);
                return;
            }
            // Writes the tag, then the class name and ID through RegisterObject, then the object's
            // own fields from Save; GetObject reads them back in this order.
            _writer.Write(CHILD_PROP_TYPE);
            RegisterObject(value);
            if (!(value is IBinaryFiler))
            {
                throw new IBinFilerNotSupportedException("Streamed object does not support IBinaryFiler");
            }
            ((IBinaryFiler)value).Save(this);
        }

        /// <summary>
        /// Reads a class name and ID pair, resolves the type, creates it with its parameterless
        /// constructor and lets it load its fields.
        /// </summary>
        private Object GetObject()
        {
            string fullName = getClassFullname();
            int p = fullName.IndexOf(',');
            string ClassName = fullName.Substring(0, p);
            string AssemName = fullName.Substring(p + 1);

            p = AssemName.IndexOf(',');
            AssemName = AssemName.Substring(0, p);

            // Renames are applied to the simple names before loading; if the assembly or type
            // cannot be found, Assembly.Load or GetType throws.
            if (_AssemblyLookup.ContainsKey(AssemName))
            {
                AssemName = (string)_AssemblyLookup[AssemName];
            }

            if (_ClassLookup.ContainsKey(ClassName))
            {
                ClassName = (string)_ClassLookup[ClassName];
            }

            Type classType = System.Reflection.Assembly.Load(AssemName).GetType(ClassName, true);
            if (!typeof(IBinaryFiler).IsAssignableFrom(classType))
            {
                throw new IBinFilerNotSupportedException("Streamed object does not support IBinaryFiler");
            }
            Object Iclass = System.Activator.CreateInstance(classType);
            // The object is registered before Load, so back-references to it met while loading its
            // own fields resolve; this numbering matches RegisterObject on the writing side.
            _lastObjID++;
            _ObjectRegistry[_lastObjID] = Iclass;
            ((IBinaryFiler)Iclass).Load(this);
            return Iclass;
        }

        /// <summary>
        /// Writes the class entry and assigns the object ID. The first time a class is met, its
        /// full name and a new ID are written; after that, an empty string and the existing ID.
        /// </summary>
        private void RegisterObject(Object anObject)
        {
            Int32 index;
            string FullName = anObject.GetType().FullName + ',' + anObject.GetType().Assembly.FullName;
            if (_ClassRegistry.Contains(FullName))
            {
                index = (Int32)_ClassRegistry[FullName];
                Write(string.Empty);
                Write(index);
            }
            else
            {
                _lastClassID++;
                index = _lastClassID;
                _ClassRegistry[FullName] = index;
                Write(FullName);
                Write(index);
            }
            // An object keeps the first ID it was given.
            if (!_ObjectRegistry.Contains(anObject))
            {
                _lastObjID++;
                _ObjectRegistry[anObject] = _lastObjID;
            }
        }

        /// <summary>
        /// The inverse of RegisterObject: an empty name means a class already seen, looked up by
        /// its ID, while a non-empty name introduces a new ID that must not already exist.
        /// </summary>
        private string getClassFullname()
        {
            String FullName = "";
            Int32 index = 0;
            FullName = (String)Read();
            index = (Int32)Read();
            if (FullName == string.Empty)
            {
                if (_ClassRegistry.Contains(index))
                {
                    FullName = (string)_ClassRegistry[index];
                }
                else
                {
                    throw new UnRecognisedClassIDException("An unrecognised class has been encountered while reading the stream");
                }
            }
            else
            {
                if (!_ClassRegistry.Contains(index))
                {
                    _ClassRegistry[index] = FullName;
                }
                else
                {
                    throw new DuplicateClassIDException("A duplicate class registration has been encountered while reading the stream");
                }
            }
            return FullName;
        }
    }
}
