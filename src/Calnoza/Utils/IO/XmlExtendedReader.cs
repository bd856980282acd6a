/*
 * Rebuilds an object graph from XML by walking forward through an XmlTextReader base one element
 * at a time. Callers start with BeginDoc or ReadRoot, then call the named Read methods in the
 * order the elements appear. Each of those methods finds its element at the current depth through
 * FindNextElement, consumes it and leaves the reader on the next sibling. Elements with an id or
 * idref attribute are classes: ReadObject creates them from the class table filled by
 * AddDefaultClasses or AddAssemblyClasses, then hands the reader to the object's
 * IXmlSerializable.ReadXml. Every instance is recorded by id, so a later idref returns the same
 * object. Found records whether the last read located its element.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Serialization;

namespace Calnoza.Utils.IO
{
    /// <summary>
    /// For reading XML ouput from XmlExtendedWriter.  Because not a full XMl implementation is provided, some rules should be followed.<br/>
    /// 1) Reading a value first involves advancing to the next eligible Xml node corresponding to the value you wish to read.<br/>
    /// 2) It will then extract all child nodes to build the value and set the reader so that a read will access the next node outside of the value.<br/>
    /// 3) Therefore the caller should never attempt to avance the reader past the element it has read.<br/>
    /// 4) If not setting default values, style of coding should be to perform read immediately after setting a class fields so you know what you've read and set.<br/>
    /// 5) Use BeginDoc and EndDoc to read doc root node.  ReadRoot calls these internally.<br/>
    /// 6) Use either BeginDoc or ReadRoot to start reading, either method will locate to the appropriate root node of the document.<br/>
    /// </summary>
    /// <remarks>
    /// I used MS .Net XML serializer as a "reference manual"
    /// </remarks>
    public class XmlExtendedReader : XmlTextReader
    {
        /// <summary>
        /// When the .Read mehtod returns true a value was ready successfully.
        /// </summary>
        bool _Found = false;

        /// <summary>
        /// Contains any comments appearing at the head of the doc.  Usually contains doc file description.
        /// </summary>
        string _Description;

        /// <summary>
        /// When reading an object node this dictionary is used when an object is referenced
        /// more than once (i.e. to enable a common binary tree structure.)  For the second
        /// and any subsequent read of a node, rather than reading the node, it merely gets the instance
        /// from this dictionary.
        /// </summary>
        Dictionary<string, object> _ObjectInstances = new Dictionary<string, object>();

        /// <summary>
        /// Contains a dictionary of class names and their full type names - enabling the reader to create
        /// objects for inclusing of xserialized classes spread accross multiple assemblies.
        /// </summary>
        XSerialClassTable _ClassTable;

        /// <summary>
        /// The root name of the Xml doc.  For reading the 'DoRead' entry point will use this name to
        /// locate the first node to be read.
        /// </summary>
        string _XmlRootName = "root";

        /// <summary>
        /// Utilised by ReadWrapper and EndWrapper to track processing when using wrapper elements.
        /// </summary>
        Stack<string> _WrapStack = new Stack<string>();

        /// <summary>
        /// Assembly filter used when assemblies are loaded when adding default classes
        /// </summary>
        private OnCheckAssemblyDelegate _CheckAssemblyForLoad;

        /// <summary>
        /// The name of the root document element, under which is stored the primary class.
        /// </summary>
        public string XmlRootName { get => _XmlRootName; set => _XmlRootName = value; }

        /// <summary>
        /// When the .Read mehtod returns true a value was ready successfully.
        /// </summary>
        public bool Found { get => _Found; }

        /// <summary>
        /// Contains any comments appearing at the head of the doc.  Usually contains doc file description.
        /// </summary>
        public string Description { get => _Description; }

        /// <summary>
        /// Contains a dictionary of class names and their full type names - enabling the reader to create
        /// objects for inclusing of xserialized classes spread accross multiple assemblies.
        /// </summary>
        public XSerialClassTable ClassTable { get => _ClassTable; set => _ClassTable = value; }

        /// <summary>
        /// If assigned, called for every assembly that is added by the default loader.
        /// </summary>
        public OnCheckAssemblyDelegate DoCheckAssemblyLoad { get => _CheckAssemblyForLoad; set => _CheckAssemblyForLoad = value; }

        /// <summary>
        /// Each reader starts with an empty class table, so classes must be registered before any
        /// class element is read, or CreateObject throws.
        /// </summary>
        public XmlExtendedReader(string filename) : base(filename)
        {
            _ClassTable = new XSerialClassTable();
        }
        /// <summary>
        /// Same as the filename constructor, but parses from an already open stream.
        /// </summary>
        public XmlExtendedReader(Stream input) : base(input)
        {
            _ClassTable = new XSerialClassTable();
        }

        /// <summary>
        /// Reads header comments (first to be assumed to be doc description) and positions
        /// to the doc root node.
        /// 
        /// Must be paired with a call to EndDoc.
        /// </summary>
        public void BeginDoc()
        {
            // Reset so that a document with no leading comment reports an empty description.
            _Description = "";
            // Moves onto the first node, since NodeType is None until Read has been called once.
            Read();

            // Walks the prolog up to the first element. Each comment seen overwrites _Description,
            // so only the last one is kept. A comment that is the very first node is passed by the
            // initial Read before any check runs, so it is not captured.
            while (this.NodeType != XmlNodeType.Element)
            {
                Read();
                if (this.NodeType == XmlNodeType.Comment)
                {
                    _Description = this.Value;
                }
            }

            //Find required root node.  There can be leading comments etc
            FindNextElement(_XmlRootName);
            // Reaching EOF means no element with the root name exists at the first element's
            // level, so the document cannot be read.
            if (EOF)
            {
                throw new DocRootNotFoundException($"Specified document root node ({_XmlRootName}) not found. File description {_Description}");
            }
            // Steps inside the root so that the next read starts on its first child, which for
            // ReadRoot is the primary class element. MoveToContent skips whitespace and comments.
            Read();
            MoveToContent();
            // Lets callers that check Found after BeginDoc see success.
            _Found = true;
        }

        /// <summary>
        /// Populates default class look-up table with all classes loaded in the current .net domain.
        /// Functionality is also provided to restrict the assemblies that are loaded (via delegate)
        /// and also to modify the class names added (via delegate).
        /// </summary>
        public void AddDefaultClasses()
        {
            // Registers every loaded assembly that passes the filter delegate, or every loaded
            // assembly when no delegate is set. Only assemblies already loaded into the AppDomain
            // are scanned, so one that has not been loaded yet adds no classes.
            LogFile.Add(LogLevel.Debug, $"AddDefaultClasses");
            //List the assemblies and classes in them that can be serialised and matching where requested
            Assembly[] asms = AppDomain.CurrentDomain.GetAssemblies();
            foreach (Assembly asm in asms)
            {
                // A null delegate accepts every assembly. Otherwise the delegate's return value
                // decides.
                if (_CheckAssemblyForLoad == null || _CheckAssemblyForLoad(asm))
                {
                    AddAssemblyClasses(asm);
                }
            }
        }

        /// <summary>
        /// The filter is stored in the shared field, so it stays in effect for later parameterless
        /// calls and is visible through DoCheckAssemblyLoad.
        /// </summary>
        public void AddDefaultClasses(OnCheckAssemblyDelegate CheckAssembly)
        {
            _CheckAssemblyForLoad = CheckAssembly;
            AddDefaultClasses();
        }

        /// <summary>
        /// Adds all classes in the app domain matching the wildcard filter name.
        /// </summary>
        /// <param name="matchingNames">Comma seperated list of filter names and wildcards to allow include of assemblies matching name.
        /// For example "Calnoza.MRSys.*"" will provide all classes in all Calnoza MR system applications, but nothing else.</param>
        public void AddDefaultClasses(string matchingNames)
        {
            // Each comma-separated filter is used as a prefix of the assembly full name, after
            // surrounding spaces and trailing '*' characters are stripped. For example
            // "Sample.App.*, Sample.Core" gives the prefixes "Sample.App." and "Sample.Core", and
            // an assembly whose full name starts with either one is added. An empty entry between
            // commas strips to an empty prefix, which matches every assembly.
            LogFile.Add(LogLevel.Debug, $"AddDefaultClasses");
            //List the assemblies and classes in them that can be serialised and matching where requested
            string[] filters = matchingNames.Split(new char[] { ',' });
            Assembly[] asms = AppDomain.CurrentDomain.GetAssemblies();
            foreach (Assembly asm in asms)
            {
                foreach (string filter in filters)
                {
                    //Match on start of name filter - maybe acceptable do't need wildcard filtering
                    if (asm.FullName.StartsWith(filter.Trim().TrimEnd('*')))
                    {
                        AddAssemblyClasses(asm);
                        // Stops at the first matching filter, so an assembly is registered only
                        // once per call even when several filters match it.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Registers this one assembly whatever the filter delegate would say.
        /// </summary>
        public void AddDefaultClasses(Assembly asm)
        {
            AddAssemblyClasses(asm);
        }


        /// <summary>
        /// Adds all classes in the specified assembly to the class lookup used when reading the Xml
        /// </summary>
        /// <param name="asm">The assembly from which to extract classes.</param>
        public void AddAssemblyClasses(Assembly asm)
        {
            // Only types carrying XSerializableAttribute are registered, and an inherited
            // attribute counts because the lookup passes true. The key is the element name the
            // class appears under. That is the type's short Name, or the ElementName of an
            // XmlRootAttribute declared on the class itself. A generic type keeps its backtick
            // arity in Name, for example "Pair`2", which is the form CreateObject looks up.
            LogFile.Add(LogLevel.Debug, $"{asm.FullName}");

            // GetTypes returns non-public and nested types as well, so any of those carrying the
            // attribute is registered too.
            Type[] classes = asm.GetTypes();
            foreach (Type classType in classes)
            {
                if (classType.GetCustomAttributes(typeof(XSerializableAttribute), true).Length > 0)
                {
                    string qn = classType.Name;
                    //Look for qn root name override, if found then it is the serialized tag name
                    object[] attrs = classType.GetCustomAttributes(typeof(XmlRootAttribute), false);
                    // inherit is false in this lookup, so an XmlRoot on a base class does not
                    // rename a derived class.
                    if (attrs.Length > 0)
                    {
                        qn = (attrs[0] as XmlRootAttribute).ElementName;
                    }
                    // Stores the assembly full name and the type full name under the element name.
                    // CreateObject later loads the assembly by that name and resolves the type
                    // from it.
                    _ClassTable.Add(asm.FullName, classType.FullName, qn);
                }
            }
        }

        /// <summary>
        /// Marks the end of document reading.
        /// </summary>
        public void EndDoc()
        {
        }

        /// <summary>
        /// Shorthand with no owner and with unknown classes rejected.
        /// </summary>
        public void ReadList(string aname, System.Collections.IList aList)
        {
            ReadList(aname, aList, null);
        }

        /// <summary>
        /// Replaces the list's contents with the children of the named element. Each child is read
        /// through ReadObject under its own element name, so items may be of mixed types. With
        /// allowUnknown, children of unregistered classes come back null, are stepped over and
        /// dropped. Without it, a null item such as an xsi:nil child is still added.
        /// </summary>
        public void ReadList(string aname, System.Collections.IList aList, object owner, bool allowUnknown = false)
        {
            // Found is reset before the search so that it reads false when the element is absent.
            // Every Read method opens with this pattern.
            _Found = false;
            if (!FindNextElement(aname)) return;
            _Found = true;
            // Clearing happens only after the element is located, so an absent list keeps its
            // existing items.
            aList.Clear();

            //No contents
            if (IsNull())
            {
                // A nil list ends up empty rather than null, because the caller owns the list
                // instance.
                return;
            }

            //Else process content
            if (!IsEmptyElement)
            {
                // Steps onto the first child. The loop then runs until this list's own end tag.
                // Each ReadObject call consumes one whole child and leaves the reader on the next
                // sibling or on the end tag, and that is what moves the loop forward.
                Read(); MoveToContent();
                while (NodeType != XmlNodeType.EndElement || LocalName != aname)
                {
                    // LocalName is the child under the reader, so ReadObject's search for that
                    // name matches at once.
                    object item = ReadObject(LocalName, null, allowUnknown);
                    if (item != null || !allowUnknown)
                    {
                        aList.Add(item);
                        // Owner linking applies only when an owner was passed and the item
                        // implements IParentLinked. Other items are added unchanged.
                        if (item is IParentLinked && owner != null)
                        {
                            (item as IParentLinked).Owner = owner;
                        }
                    }
                }
            }
            // Moves past the list's end tag, or past a self-closing element, so the next read
            // starts at the following sibling.
            Read(); MoveToContent();
        }

        /// <summary>
        /// Reads an array generating a new instance and populating it.
        /// </summary>
        /// <typeparam name="T">Array type conforming to Xml read capability.</typeparam>
        /// <param name="aname">Name of array to be read.</param>
        /// <param name="aList">The list initialised and populated via this reference.</param>
        public void ReadArray<T>(string aname, ref T[] aList)
        {
            _Found = false;
            if (!FindNextElement(aname)) return;
            _Found = true;
            //No contents
            if (IsNull())
            {
                // A nil array sets the caller's reference to null, whereas ReadList keeps an empty
                // instance.
                aList = null;
                return;
            }
            // Items are collected in a list first because the count is not known until the end tag
            // is reached.
            List<T> wArray = new List<T>();

            //Else process content
            if (!IsEmptyElement)
            {
                Read(); MoveToContent();
                while (NodeType != XmlNodeType.EndElement || LocalName != aname)
                {
                    object item;
                    // Enum and UInt16 items are integer elements named after the element type. For
                    // example, an array of a Color enum holds <Color>2</Color> children, each read
                    // as Int32 and then converted. Every other element type goes through
                    // ReadObject under the child's name.
                    if (typeof(T).IsEnum)
                    {
                        int en = ReadInt(typeof(T).Name);
                        item = Enum.ToObject(typeof(T), en);
                    }
                    else if (typeof(T) == typeof(System.UInt16))
                    {
                        int st = ReadInt(typeof(T).Name);
                        // Convert.ToUInt16 throws OverflowException for values outside 0 to 65535.
                        item = Convert.ToUInt16(st);
                    }
                    else
                    {
                        item = ReadObject(LocalName, null);
                    }
                    // The cast throws InvalidCastException when a child's runtime type is not T,
                    // for example a boxed Int32 element inside a double array.
                    wArray.Add((T)item);
                    // Skips whitespace or comments between children so that the loop test sees the
                    // next child or the end tag.
                    MoveToContent();
                }
                // An empty but non-self-closing element gives a zero-length array. A self-closing
                // one skips this block and leaves the caller's reference unchanged.
                aList = new T[wArray.Count];
                int i = 0;
                foreach (T item in wArray)
                {
                    aList[i] = item;
                    i++;
                }
            }
            Read(); MoveToContent();
        }

        /// <summary>
        /// Reads an array generating a new instance and populating it.  NOTE ReadArray2 ignores the sizing in
        /// the first two integer values and detemines the bound by walking the data held.  This means that we can save
        /// time writing code when sized arrays are in use, but lose accuracy in the array bounds (not significant).
        /// </summary>
        /// <typeparam name="T">Array type conforming to Xml read capability.</typeparam>
        /// <param name="aname">Name of array to be read.</param>
        /// <param name="aList">The list initialised and populated via this reference.</param>
        public void ReadArray2<T>(string aname, ref T[,] aList)
        {
            _Found = false;
            if (!FindNextElement(aname)) return;
            _Found = true;
            List<T> wArray = new List<T>();

            //Else process content
            if (!IsEmptyElement)
            {
                Read(); MoveToContent();
                // The first two Int32 children met are taken as the upper bounds of the two
                // dimensions, not their lengths. Every later child, including further Int32
                // elements, is a cell value.
                int[] size = new int[2];
                int i = 0;
                while (NodeType != XmlNodeType.EndElement || LocalName != aname)
                {
                    string ttype = LocalName;
                    // The name is captured before ReadObject because the read moves the reader to
                    // the next child and changes LocalName.
                    object item = ReadObject(LocalName, null, false);
                    //Don't read array sizes.  Read as 'length' - not significant
                    if (ttype == "Int32" && i < 2)
                    {
                        size[i] = (int)item;
                        i++;
                    }
                    else
                    {
                        wArray.Add((T)item);
                    }
                }
                // Adds one to each bound to get the dimension lengths. For example, bounds 1 and 2
                // give a 2 by 3 array.
                aList = new T[size[0] + 1, size[1] + 1];
                int j = 0;
                i = 0;
                // Cells are filled row by row: j walks the second dimension and wraps to the next
                // row after index size[1]. For a 2 by 3 array, six values land at [0,0], [0,1],
                // [0,2], [1,0], [1,1] and [1,2]. Fewer values leave the trailing cells at
                // default(T), and more values throw IndexOutOfRangeException.
                foreach (T item in wArray)
                {
                    aList[i, j] = item;
                    j++;
                    if (j > size[1])
                    {
                        i++;
                        j = 0;
                    }
                }
            }
            Read(); MoveToContent();
        }

        /// <summary>
        /// Processes a dictionary.  Accepts primitive types and objects for key and values in the dictionary.
        /// </summary>
        /// <typeparam name="TKey"></typeparam>
        /// <typeparam name="TVal"></typeparam>
        /// <param name="aname"></param>
        /// <param name="aDict"></param>
        public void ReadDictionary<TKey, TVal>(string aname, Dictionary<TKey, TVal> aDict)
        {
            _Found = false;
            if (!FindNextElement(aname)) return;
            _Found = true;
            // Clearing only after the element is found leaves an absent dictionary's contents as
            // they were.
            aDict.Clear();
            if (!IsEmptyElement)
            {
                // lvl is the dictionary element's depth. The outer loop ends once the reader
                // stands on an end tag with the dictionary's name at that depth or deeper.
                int lvl = Depth;
                //Read dictionary
                while (this.NodeType != XmlNodeType.EndElement || this.LocalName != aname || this.Depth < lvl)
                {
                    Read();
                    MoveToContent();
                    // Each KVP holds a Key child and then a Val child. FindNextElement returns
                    // false on the dictionary's end tag, which ends this loop and lets the outer
                    // test see that tag.
                    while (FindNextElement("KVP"))
                    {
                        // Steps inside the KVP so that Key is searched for at the child depth.
                        Read(); MoveToContent();
                        object key;
                        // When the declared key or value type is object, the child is read as an
                        // object slot. Otherwise GetValue picks the typed reader from the generic
                        // argument.
                        if (typeof(TKey) == typeof(object))
                        {
                            key = ReadObjectValue("Key");
                        }
                        else
                        {
                            key = GetValue<TKey>("Key");
                        }
                        object val;
                        if (typeof(TVal) == typeof(object))
                        {
                            val = ReadObjectValue("Val");
                        }
                        else
                        {
                            val = GetValue<TVal>("Val");
                        }
                        // Dictionary.Add throws ArgumentException on a duplicate key, so a
                        // document with repeated keys fails to load.
                        aDict.Add((TKey)key, (TVal)val);
                        // Skips anything left in the KVP after Val and stops on its end tag. The
                        // next Read moves on to the following KVP or to the dictionary's end tag.
                        FindEndElement("KVP");
                        Read(); MoveToContent();
                    }
                }
            }
            // Moves past the dictionary's end tag, or past a self-closing element.
            Read(); MoveToContent();
        }

        /// <summary>
        /// Reads an object where that object is a "slot" - i.e. it can be any class.
        /// </summary>
        /// <param name="aname"></param>
        /// <param name="value"></param>
        public bool ReadObjectValue(string aname, ref object value)
        {
            _Found = false;
            if (!FindNextElement(aname))
            {
                //Read and return false
                return false;
            }

            if (IsNull())
            {
                value = null;
                return true;
            }

            // An idref means the object was already read earlier in the document, so the shared
            // instance is returned from _ObjectInstances instead of being read again. An idref
            // that was never registered throws KeyNotFoundException.
            string rf = GetAttribute("idref");
            if (rf != null)
            {
                Read();
                MoveToContent();
                value = _ObjectInstances[rf];
                return true;
            }

            // A slot wraps one typed element, so this steps inside onto it. For example,
            // <Item><Double>2.5</Double></Item> lands on Double.
            Read(); MoveToContent();
            //Should be a class
            if (!IsClass() &&
                LocalName != "Boolean" &&
                LocalName != "Int32" &&
                LocalName != "Double" &&
                LocalName != "DateTime" &&
                LocalName != "Guid" &&
                LocalName != "String")
            {
                // Only class elements and the listed primitive names may fill a slot. Anything
                // else is reported with its line and column.
                throw new InvldXSerialXmlException($"Xml element does not represent a class. Element name {LocalName} at line {LineNumber}:{LinePosition}");
            }

            // ReadObject consumes the inner element, and the following Read then moves past the
            // slot's own end tag.
            value = ReadObject(LocalName, null);
            Read(); MoveToContent();
            return true;
        }

        /// <summary>
        /// Reads an object where that object is a "slot" - i.e. it can be any class.
        /// </summary>
        /// <param name="aname"></param>
        /// <returns></returns>
        public object ReadObjectValue(string aname)
        {
            _Found = false;
            if (!FindNextElement(aname))
            {
                //Read and return false
                return null;
            }

            _Found = true;
            if (IsNull())
            {
                // A nil slot is stepped over so that the next read starts after it.
                Read(); MoveToContent();
                return null;
            }

            object value = null;

            string rf = GetAttribute("idref");
            if (rf != null)
            {
                Read();
                MoveToContent();
                return _ObjectInstances[rf];
            }

            // Same two-level layout as the ref overload: step into the slot, read the inner typed
            // element, then step past the slot's end tag.
            Read(); MoveToContent();
            //Should be a class
            if (!IsClass() &&
                LocalName != "Boolean" &&
                LocalName != "Int32" &&
                LocalName != "Double" &&
                LocalName != "DateTime" &&
                LocalName != "Guid" &&
                LocalName != "String")
            {
                throw new InvldXSerialXmlException($"Xml element does not represent a class. Element name {LocalName} at line {LineNumber}:{LinePosition}");
            }

            value = ReadObject(LocalName, null);
            Read(); MoveToContent();
            return value;
        }

        /// <summary>
        /// Used to find elements whose node content should be skipped
        /// </summary>
        /// <param name="aname"></param>
        public bool SkipValue(string aname)
        {
            _Found = false;
            if (!FindNextElement(aname)) return false;  //For skipping optional values not found
            _Found = true;
            // Jumps to this element's own end tag at the same depth, ignoring everything nested
            // inside it. The following Read leaves the reader on the next sibling.
            FindEndElement(aname);
            Read(); MoveToContent();
            return true;
        }

        /// <summary>
        /// Returns 0 when the element is absent, so Found is the way to tell a stored zero from a
        /// missing element.
        /// </summary>
        public int ReadInt(string aname)
        {
            _Found = false;
            if (!FindNextElement(aname)) return 0;
            _Found = true;
            // A class element, meaning one with an id or idref, is rejected where a number is
            // expected rather than parsed.
            if (IsClass())
            {
                throw new InvldXSerialXmlException($"Xml element is not a simple value. Element name {LocalName} at line {LineNumber}:{LinePosition}");
            }
            // ReadElementContentAsInt reads the text and moves past the end tag, which keeps the
            // one-element-per-call rule. It throws when the text is not an integer.
            return ReadElementContentAsInt();
        }

        /// <summary>
        /// Provides default int reading for element names that may not have been written by the XmlExtendedWriter
        /// </summary>
        /// <param name="aname"></param>
        /// <param name="defInt"></param>
        /// <returns></returns>
        public int ReadInt(string aname, int defInt)
        {
            _Found = false;
            if (!FindNextElement(aname)) return defInt;
            _Found = true;
            if (IsClass())
            {
                throw new InvldXSerialXmlException($"Xml element is not a simple value. Element name {LocalName} at line {LineNumber}:{LinePosition}");
            }
            return ReadElementContentAsInt();
        }

        public byte ReadByte(string aname)
        {
            _Found = false;
            if (!FindNextElement(aname)) return 0;
            _Found = true;
            if (IsClass())
            {
                throw new InvldXSerialXmlException($"Xml element is not a simple value. Element name {LocalName} at line {LineNumber}:{LinePosition}");
            }
            // Convert.ToByte throws OverflowException for values outside 0 to 255, for example
            // 300.
            return Convert.ToByte(ReadElementContentAsInt());
        }

        /// <summary>
        /// Provides default int reading for element names that may not have been written by the XmlExtendedWriter
        /// </summary>
        /// <param name="aname"></param>
        /// <param name="defInt"></param>
        /// <returns></returns>
        public byte ReadByte(string aname, byte defInt)
        {
            _Found = false;
            if (!FindNextElement(aname)) return defInt;
            _Found = true;
            if (IsClass())
            {
                throw new InvldXSerialXmlException($"Xml element is not a simple value. Element name {LocalName} at line {LineNumber}:{LinePosition}");
            }
            return Convert.ToByte(ReadElementContentAsInt());
        }

        public UInt32 ReadUInt32(string aname)
        {
            _Found = false;
            if (!FindNextElement(aname)) return 0;
            _Found = true;
            if (IsClass())
            {
                throw new InvldXSerialXmlException($"Xml element is not a simple value. Element name {LocalName} at line {LineNumber}:{LinePosition}");
            }
            // Read as a 64-bit long first, because a value above Int32.MaxValue such as 4000000000
            // would not parse as int. Convert.ToUInt32 then throws for negative values or values
            // above 4294967295.
            return Convert.ToUInt32(ReadElementContentAsLong());
        }

        public int? ReadNullableInt(string aname)
        {
            _Found = false;
            if (!FindNextElement(aname)) return null;
            _Found = true;
            if (IsNull())
            {
                return null;
            }
            else
            {
                // ReadInt locates the element again and matches immediately, since the reader is
                // already on it; it then parses and consumes it.
                return ReadInt(aname);
            }
        }

        public double ReadDouble(string aname)
        {
            _Found = false;
            if (!FindNextElement(aname)) return 0.0;
            _Found = true;
            if (IsClass())
            {
                throw new InvldXSerialXmlException($"Xml element is not a simple value. Element name {LocalName} at line {LineNumber}:{LinePosition}");
            }
            // Parsed by XML rules, so the decimal separator is always '.' and INF and NaN are
            // accepted, whatever the current culture.
            return ReadElementContentAsDouble();
        }

        /// <summary>
        /// Provides default double reading for element names that may not have been written by the XmlExtendedWriter
        /// </summary>
        /// <param name="aname"></param>
        /// <param name="defDouble"></param>
        /// <returns></returns>
        public double ReadDouble(string aname, double defDouble)
        {
            _Found = false;
            if (!FindNextElement(aname)) return defDouble;
            _Found = true;
            if (IsClass())
            {
                throw new InvldXSerialXmlException($"Xml element is not a simple value. Element name {LocalName} at line {LineNumber}:{LinePosition}");
            }
            return ReadElementContentAsDouble();
        }

        public double? ReadNullableDouble(string aname)
        {
            _Found = false;
            if (!FindNextElement(aname)) return null;
            _Found = true;
            if (IsNull())
            {
                return null;
            }
            else
            {
                return ReadDouble(aname);
            }
        }

        public bool ReadBool(string aname)
        {
            _Found = false;
            if (!FindNextElement(aname)) return false;
            _Found = true;
            if (IsClass())
            {
                throw new InvldXSerialXmlException($"Xml element is not a simple value. Element name {LocalName} at line {LineNumber}:{LinePosition}");
            }
            // XML boolean text accepts true, false, 1 and 0.
            return ReadElementContentAsBoolean();
        }

        /// <summary>
        /// Provides default bool reading for element names that may not have been written by the XmlExtendedWriter
        /// </summary>
        /// <param name="aname"></param>
        /// <param name="defBool"></param>
        /// <returns></returns>
        public bool ReadBool(string aname, bool defBool)
        {
            _Found = false;
            if (!FindNextElement(aname)) return defBool;
            _Found = true;
            if (IsClass())
            {
                throw new InvldXSerialXmlException($"Xml element is not a simple value. Element name {LocalName} at line {LineNumber}:{LinePosition}");
            }
            return ReadElementContentAsBoolean();
        }

        public bool? ReadNullableBool(string aname)
        {
            _Found = false;
            if (!FindNextElement(aname)) return null;
            _Found = true;
            if (IsNull())
            {
                return null;
            }
            else
            {
                return ReadBool(aname);
            }
        }

        public DateTime ReadDateTime(string aname)
        {
            _Found = false;
            if (!FindNextElement(aname)) return DateTime.MinValue;
            _Found = true;
            if (IsClass())
            {
                throw new InvldXSerialXmlException($"Xml element is not a simple value. Element name {LocalName} at line {LineNumber}:{LinePosition}");
            }
            // Parsed by XML date rules, so the text is expected in the xsd:dateTime form.
            return ReadElementContentAsDateTime();
        }

        /// <summary>
        /// Provides default dateTime reading for element names that may not have been written by the XmlExtendedWriter
        /// </summary>
        /// <param name="aname"></param>
        /// <param name="defDateTime"></param>
        /// <returns></returns>
        public DateTime ReadDateTime(string aname, DateTime defDateTime)
        {
            _Found = false;
            if (!FindNextElement(aname)) return defDateTime;
            _Found = true;
            if (IsClass())
            {
                throw new InvldXSerialXmlException($"Xml element is not a simple value. Element name {LocalName} at line {LineNumber}:{LinePosition}");
            }
            return ReadElementContentAsDateTime();
        }

        public DateTime? ReadNullableDateTime(string aname)
        {
            _Found = false;
            if (!FindNextElement(aname)) return null;
            _Found = true;
            if (IsNull())
            {
                return null;
            }
            else
            {
                return ReadDateTime(aname);
            }
        }

        public string ReadString(string aname)
        {
            _Found = false;
            // An absent element returns an empty string, while a nil one returns null, so callers
            // can tell the two apart.
            if (!FindNextElement(aname)) return "";
            _Found = true;
            if (IsNull()) return null;
            return ReadElementContentAsString();
        }

        /// <summary>
        /// Provides default string reading for element names that may not have been written by the XmlExtendedWriter
        /// </summary>
        /// <param name="aname"></param>
        /// <param name="defString"></param>
        /// <returns></returns>
        public string ReadString(string aname, string defString)
        {
            _Found = false;
            if (!FindNextElement(aname)) return defString;
            _Found = true;
            // Nil takes precedence over the default and yields null.
            if (IsNull()) return null;
            return ReadElementContentAsString();
        }

        public Guid ReadGuid(string aname)
        {
            _Found = false;
            if (!FindNextElement(aname)) return Guid.Empty;
            _Found = true;
            // XmlConvert.ToGuid throws FormatException when the text is not a GUID.
            return XmlConvert.ToGuid(ReadElementContentAsString());
        }

        public Guid? ReadNullableGuid(string aname)
        {
            _Found = false;
            if (!FindNextElement(aname)) return null;
            _Found = true;
            if (IsNull()) return null;
            return XmlConvert.ToGuid(ReadElementContentAsString());
        }

        /// <summary>
        /// Reads a binary encoded array of structures of T type.  Expects the array to be written as Xml element string.
        /// Int elements are read as 64 bit numbers, double deserisalised, etc
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="aname"></param>
        /// <returns></returns>
        public T[] ReadBinaryArray<T>(string aname)
        {
            _Found = false;
            if (!FindNextElement(aname)) return null;
            _Found = true;
            if (IsNull()) return null;

            // The element text is Base64 of the raw memory image of the structures, stored back to
            // back.
            string encstr = ReadElementContentAsString();
            if (string.IsNullOrWhiteSpace(encstr)) return null;
            byte[] binData;
            binData = Convert.FromBase64String(encstr);
            // Marshal.SizeOf gives the unmanaged size of T. For a struct of two ints that is 8
            // bytes, so 20 decoded bytes give 2 items and the last 4 bytes are not copied.
            int oSize = Marshal.SizeOf(typeof(T));
            int objCount = binData.Length / oSize;
            T[] buffer = new T[objCount];
            // Zero items skip pinning and return an empty array.
            if (objCount > 0)
            {
                // Pinning keeps the array's address fixed while Marshal.Copy writes the bytes
                // straight into the elements. This requires T to be blittable, otherwise Alloc
                // throws ArgumentException. The finally block releases the pin even if the copy
                // throws.
                GCHandle handle = GCHandle.Alloc(buffer, GCHandleType.Pinned);
                try
                {
                    Marshal.Copy(binData, 0, handle.AddrOfPinnedObject(), objCount * oSize);
                }
                finally
                {
                    handle.Free();
                }
            }
            return buffer;
        }

        /// <summary>
        /// Reads a an element or skips if not found.  If skip class default contructor is called and returned
        /// to the caller.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="aname"></param>
        /// <returns>Class created or read.</returns>
        public T ReadValue<T>(string aname)
        {
            // GetValue chooses the reader from T, and the boxed result is then unboxed or cast to
            // T.
            return (T)GetValue<T>(aname);
        }

        public object ReadEnum(string aname, Type enumType)
        {
            _Found = false;
            if (!FindNextElement(aname))
            {
                //Create a default constructed object
                return Enum.ToObject(enumType, 0);
            }
            _Found = true;
            // Enum.ToObject does not check for a defined member, so 7 for an enum with members 0
            // to 2 comes back as 7. The catch turns a failure, such as a type that is not an enum,
            // into the zero value.
            int enumVal = ReadElementContentAsInt();
            try
            {
                return Enum.ToObject(enumType, enumVal);
            }
            catch
            {
                return Enum.ToObject(enumType, 0);
            }
        }

        /// <summary>
        /// Internal function that re-creates an object for that node name if found.
        /// </summary>
        /// <param name="aname">The name of the node to read.</param>
        /// <param name="reference"></param>
        /// <returns>An object with the exact type read from the xml document.</returns>
        private object ReadObject(string aname, object reference, bool allowUnknown = false)
        {
            _Found = false;
            // Callers pass the current element's name, so this search normally succeeds at once.
            if (!FindNextElement(aname))
            {
                return null;
            }

            _Found = true;
            if (IsNull())
            {
                // A nil element is stepped over and yields null.
                Read(); MoveToContent();
                return null;
            }

            //Should be a class
            object value = null;
            // Without an id or idref the element is a primitive, chosen purely by its element
            // name. For example, <Int32>5</Int32> goes to ReadInt and returns a boxed 5. Each
            // typed reader consumes its element.
            if (!IsClass())
            {
                //Deserialise a primitive value
                value = null;
                if (aname == "Boolean") value = ReadBool(aname);
                else if (aname == "Int32")
                {
                    value = this.ReadInt(aname);
                }
                else if (aname == "UInt32") value = ReadUInt32(aname);
                else if (aname == "Int16") value = Convert.ToInt16(this.ReadInt(aname));
                else if (aname == "UInt16") value = Convert.ToUInt16(this.ReadInt(aname));
                else if (aname == "Double") value = ReadDouble(aname);
                else if (aname == "DateTime") value = ReadDateTime(aname);
                else if (aname == "Guid") value = ReadGuid(aname);
                else if (aname == "String") value = ReadString(aname);
                else if (IsEmptyElement)
                {
                    // A self-closing element with any other name is a class written without an id.
                    // The caller's reference is used when one is given; otherwise a new instance
                    // is created from the class table with unknown classes rejected. No fields are
                    // read into it.
                    value = reference;  //Could be "field" based unserialisation
                    if (value == null)
                        value = CreateObject(aname, null, false);
                    Read();
                }
                else
                {
                    // A non-empty element with an unrecognised name and no id cannot be
                    // interpreted, so it stops the read.
                    throw new InvldXSerialXmlException($"Xml element does not represent a class. Element name {LocalName} at line {LineNumber}:{LinePosition}");
                }
                MoveToContent();
                return value;
            }

            // The idref check comes before creation, so a repeated reference reuses the first
            // instance and never builds a second one.
            string rf = GetAttribute("idref");
            if (rf != null)
            {
                Read();
                MoveToContent();
                return _ObjectInstances[rf];
            }

            //Process a class object
            string subType = GetAttribute("subtype");
            // A caller-supplied reference, as passed by ReadRoot's overload, is filled in place.
            // Only when there is none is an instance created from the element name, with subtype
            // listing any generic arguments.
            value = reference;
            if (value == null)
                value = CreateObject(aname, subType, allowUnknown);

            //Allows object tracking provided user supplier arrays/lists also 
            //use these functions.
            string id = GetAttribute("id");
            // Registering the instance before ReadXml runs lets elements nested inside it refer
            // back to it by idref, as with parent links or cycles. IsClass and the idref return
            // above guarantee that id is present here. A repeated id overwrites the earlier entry.
            _ObjectInstances[id] = value;

            if (!IsEmptyElement)
            {
                // Steps inside so that the object's ReadXml starts on its first field element.
                // ReadXml reads its fields with the Read methods of this reader.
                Read(); MoveToContent();
                // A null instance, which comes from an unknown class under allowUnknown, has its
                // content skipped instead of read.
                if (value != null)
                    (value as IXmlSerializable).ReadXml(this);
                // Skips whatever ReadXml left unread, up to this element's end tag. A class that
                // reads fewer fields than were written therefore still leaves the reader aligned.
                FindEndElement(aname);
            }

            // Moves past the end tag, or past a self-closing element, onto the next sibling.
            Read(); MoveToContent();

            return value;
        }

        /// <summary>
        /// Maps the generic argument to a typed reader and returns the result boxed. Enums are read
        /// as integers. Any other type, such as long or float, is read as an object slot.
        /// </summary>
        private object GetValue<TVal>(string name)
        {
            if (typeof(TVal) == typeof(string))
                return ReadString(name);
            if (typeof(TVal) == typeof(double))
                return ReadDouble(name);
            if (typeof(TVal) == typeof(int))
                return ReadInt(name);
            if (typeof(TVal) == typeof(Guid))
                return ReadGuid(name);
            if (typeof(TVal) == typeof(bool))
                return ReadBool(name);
            if (typeof(TVal) == typeof(DateTime))
                return ReadDateTime(name);
            if (typeof(TVal).IsEnum)
            {
                return Enum.ToObject(typeof(TVal), ReadInt(name));
            }
            return ReadObjectValue(name);  //Object slot
        }

        /// <summary>
        /// Incremental reader function.  Moves to the first matching XmlNode of the requested name.
        /// </summary>
        /// <param name="aname"></param>
        private bool FindElement(string aname)
        {
            // Searches forward for a start tag named aname at the depth the reader started at. It
            // passes over siblings and their descendants, and stops once the reader climbs above
            // that depth or reaches EOF. Example: starting at depth 2 on <A/><C><B/></C><B/> and
            // looking for B, the nested B at depth 3 is passed over and the sibling B is found.
            // Elements passed over are lost to later reads, so fields must be read in document
            // order.
            int lvl = Depth;
            while (!(IsStartElement() && LocalName == aname && (Depth == lvl)) && Depth >= lvl && !EOF)
            {
                Read();
                MoveToContent();
            }
            // The final test tells a real match apart from stopping at the parent's end tag or at
            // EOF.
            return LocalName == aname && IsStartElement() && Depth == lvl;
        }

        /// <summary>
        /// Returns false if there are no nodes left to read, or the end element is currently under examination.
        /// Wraps internal find function in a slightly more intelligent way.
        /// </summary>
        /// <param name="aname"></param>
        /// <returns></returns>
        private bool FindNextElement(string aname)
        {
            // Skips whitespace and comments first. Standing on an end tag means the enclosing
            // element has no more children. Without this refusal, FindElement would take the end
            // tag's depth as its level and could match an element that lies after the parent.
            MoveToContent();
            if (NodeType == XmlNodeType.EndElement) //Can't progress to find element
            {
                return false;
            }
            return FindElement(aname);
        }

        /// <summary>
        /// Intended as a read skipper function.  It reads thru the currently under scrutiny node until the corresponding end node is located.
        /// The read buffer is left ready to examine the node after the named subject node - i.e. the subject node is jumped over.
        /// </summary>
        /// <param name="aname"></param>
        public void FindEndElement(string aname)
        {
            // A self-closing element has no end tag, so it is already complete.
            if (IsEmptyElement && LocalName == aname)
            {
                return;   //Already found
            }
            // Stops at the first end tag with this name at the starting depth or shallower.
            // Same-named elements nested deeper are passed over, and the search also works when
            // started from inside the element's content, as ReadObject does after ReadXml. The
            // reader is left on the end tag itself, so callers follow with Read.
            int lvl = Depth;
            while ((NodeType != XmlNodeType.EndElement || Depth > lvl || LocalName != aname))
            {
                Read();
                MoveToContent();
            }
        }

        /// <summary>
        /// Reads a wrapper without the expectation that one will be read in future.
        /// If a wrappper is expected use the TryReadWrapper
        /// </summary>
        public void ReadWrapper()
        {
            // Every call pushes exactly one entry, a name or null. It must therefore be paired
            // with one EndWrapper or SkipWrapper call to keep the stack balanced.
            MoveToContent();
            if (IsStartElement())
            {
                // Enters the current start element, whatever its name, and keeps the name so that
                // SkipWrapper can find its end tag.
                _WrapStack.Push(LocalName);
                Read();
            }
            else
            {
                // Null records that no wrapper was entered, so the paired SkipWrapper pops it
                // without moving the reader.
                _WrapStack.Push(null);
            }
        }

        /// <summary>
        /// Reads a wrapper then calls end wrapper after success, use multiple pairings to increase the wrapper depth.
        /// </summary>
        /// <param name="name"></param>
        /// <returns>True if the name named wrapper was located.</returns>
        public bool TryReadWrapper(string name)
        {
            MoveToContent();
            if (IsStartElement())
            {
                // The current element is entered and pushed even when its name differs. The caller
                // must therefore still call EndWrapper after a false result to step back out.
                bool match = LocalName == name;
                _WrapStack.Push(LocalName);
                Read();
                return match;
            }
            else
            {
                // With no start element under the reader, for example on an end tag, null is
                // pushed and the result is false.
                _WrapStack.Push(null);
            }
            return false;
        }

        /// <summary>
        /// Skips past a wrapper if one exists.
        /// </summary>
        public void EndWrapper()
        {
            // Identical to SkipWrapper. The separate name is the one to pair with ReadWrapper and
            // TryReadWrapper.
            SkipWrapper();
        }

        /// <summary>
        /// Skips past a wrapper if one exists.
        /// </summary>
        public void SkipWrapper()
        {
            // An empty stack makes this a no-op. Otherwise the latest wrapper is closed: the
            // reader jumps to its end tag, skipping any unread content, and moves past it. A null
            // entry leaves the reader where it is. Wrappers therefore close in the reverse order
            // they were opened.
            if (_WrapStack.Count > 0)
            {
                string en = _WrapStack.Pop();
                if (en != null)
                {
                    FindEndElement(en);
                    Read();
                }
            }
        }

        /// <summary>
        /// Finds the root node in the doc and creates an object of the node name.  Then reads
        /// the data contained in the root node into the instance of the object and retruns it to the caller.
        /// </summary>
        /// <returns></returns>
        public object ReadRoot()
        {
            // After BeginDoc the reader sits on the root's first child. That element's name
            // selects the class to create, and ReadObject consumes it.
            BeginDoc();
            object rval = ReadObject(LocalName, null);
            EndDoc();
            return rval;
        }

        public object ReadRoot(object reference)
        {
            BeginDoc();
            // The caller's object is filled in place, so no class table lookup is made for a class
            // element in this case.
            object rval = ReadObject(LocalName, reference);
            EndDoc();
            return rval;
        }

        /// <summary>
        /// Looks up node name in XSerial class table
        /// </summary>
        /// <param name="aname"></param>
        /// <returns></returns>
        private object CreateObject(string aname, string subType, bool allowUnknown = false)
        {
            // Resolves an element name to a type through the class table, loads the recorded
            // assembly by its full name and creates the type with its parameterless constructor.
            // Activator.CreateInstance throws MissingMethodException when the class has no such
            // constructor.
            object ret = null;
            if (subType != null)   //Generic 
            {
                // subtype lists the generic arguments separated by commas, for example
                // "System.Int32,Widget" for a two-argument generic. Each name is tried first as a
                // CLR type name and then as a class table element name.
                string[] subTypes = subType.Split(new char[] { ',' });
                Type[] typeList = new Type[subTypes.Length];
                for (int i = 0; i < subTypes.Length; i++)
                {
                    typeList[i] = Type.GetType(subTypes[i]);
                    // A type found by its CLR name is kept only if IsGenericArgumentType accepts
                    // it. Otherwise it is discarded and must resolve through the class table
                    // instead.
                    if (typeList[i] != null && !IsGenericArgumentType(typeList[i]))
                    {
                        typeList[i] = null;
                    }
                    if (typeList[i] == null)
                    {
                        XSerialClassTable.ClassTableEntry cte = ClassTable.GetClassInfo(subTypes[i]);
                        if (cte != null)
                        {
                            typeList[i] = Assembly.Load(cte.AssemblyName).GetType(cte.ClassFullName);
                        }
                    }
                    if (typeList[i] == null)
                    {
                        // An argument that resolves neither way stops the read.
                        throw new InvldXSerialXmlException($"Can not find object class {subTypes[i]} in the Xserialize class table. Have all assemblies been registered? Line {LineNumber}:{LinePosition}");
                    }
                }
                // The generic definition is registered under its CLR name with the backtick arity.
                // An element Pair with two arguments therefore looks up "Pair`2".
                XSerialClassTable.ClassTableEntry te = ClassTable.GetClassInfo(aname + "`" + typeList.Length.ToString());
                if (te == null)
                {
                    // allowUnknown lets ReadList drop elements of unregistered classes instead of
                    // failing the whole read.
                    if (allowUnknown)
                    {
                        return null;
                    }
                    throw new InvldXSerialXmlException($"Can not find object class {aname} in the Xserialize class table. Have all assemblies been registered? Line {LineNumber}:{LinePosition}");
                }
                Type wType = Assembly.Load(te.AssemblyName).GetType(te.ClassFullName);
                // MakeGenericType closes the definition over the resolved arguments, so Pair`2
                // with Int32 and Widget becomes Pair<int, Widget>. It throws if the argument count
                // or constraints do not fit.
                wType = wType.MakeGenericType(typeList);
                ret = Activator.CreateInstance(wType);
            }
            else
            {
                XSerialClassTable.ClassTableEntry te = _ClassTable.GetClassInfo(aname);
                if (te == null)
                {
                    if (allowUnknown)
                    {
                        return null;
                    }
                    throw new InvldXSerialXmlException($"Can not find object class {aname} in the Xserialize class table. Have all assemblies been registered? Line {LineNumber}:{LinePosition}");
                }
                // Assembly.Load takes the full name recorded by AddAssemblyClasses. If GetType
                // finds no such type, it returns null and CreateInstance throws
                // ArgumentNullException.
                Type wType = Assembly.Load(te.AssemblyName).GetType(te.ClassFullName);
                ret = Activator.CreateInstance(wType);
            }
            // Reports a null instance with the element name and its position.
            if (ret == null)
            {
                throw new InvldXSerialXmlException($"Unable to create object instance of class {aname} from class table. Line {LineNumber}:{LinePosition}");
            }
            return ret;
        }

        /// <summary>
        /// Generic arguments named directly by type name are limited to value types, strings, object slots
        /// and XSerializable classes.
        /// </summary>
        private static bool IsGenericArgumentType(Type t)
        {
            // The attribute lookup includes inherited attributes, so a subclass of an
            // XSerializable class also qualifies.
            return t.IsValueType || t == typeof(string) || t == typeof(object) ||
                t.GetCustomAttributes(typeof(XSerializableAttribute), true).Length > 0;
        }

        private bool IsNull()
        {
            // Matches the literal attribute name xsi:nil with the exact value "true", so a value
            // of "1" is not treated as nil. A missing attribute counts as not nil.
            return (GetAttribute("xsi:nil") ?? "") == "true";
        }

        private bool IsClass()
        {
            // An id or idref attribute is what marks a class element, since primitives are written
            // without one. Only start tags qualify, so an end tag is never a class.
            return (IsStartElement() && ((GetAttribute("id") != null) || (GetAttribute("idref") != null)));
        }
    }
}
