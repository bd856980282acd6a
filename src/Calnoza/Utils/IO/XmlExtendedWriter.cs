/*
 * Writes object graphs as XML on top of XmlTextWriter, recording every class instance it writes in
 * full so that shared or cyclic references appear once. A document is opened with BeginDoc and
 * closed with EndDoc, or produced in one call by WriteRoot; between those calls, lists, arrays,
 * dictionaries and single values are written as elements. Value types and strings become text
 * through WriteValue. A new class instance gets an id attribute and its own
 * IXmlSerializable.WriteXml, which receives this writer and can call back into it. A later
 * sighting of the same instance becomes an idref attribute. Reference-only writes require the
 * instance to have been written already; otherwise they emit xsi:nil or throw, depending on
 * NullMissingReferences.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace Calnoza.Utils.IO
{
    public delegate bool OnCheckAssemblyDelegate(System.Reflection.Assembly asm);
    /// <summary>
    /// Returns true and sets newName to rename an element; WriteObject calls it with the type's
    /// short name, before any generic backtick suffix is trimmed.
    /// </summary>
    public delegate bool OnCheckClassAliasDelegate(string className, out string newName);
    /// <summary>
    /// ObjectRefs and NextID are only ever added to or incremented, so ids stay unique across
    /// everything one instance writes.
    /// </summary>
    public class XmlExtendedWriter : XmlTextWriter
    {
         
        /// <summary>
        /// Name of the root element that BeginDoc opens; the default is "root".
        /// </summary>
        private string _XmlRootName = "root";
        /// <summary>
        /// When non-empty, BeginDoc writes this as an XML comment before the root element.
        /// </summary>
        private string _Description = null;

        
        public string XmlRootName
        {
            get { return _XmlRootName; }
            set { _XmlRootName = value; }
        }

        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }


        #region PRIVATE_INTERNAL_MEBERS
        /// <summary>
        /// Incremented before use, so the first sequential id is "ID1", the second "ID2", and so
        /// on.
        /// </summary>
        int NextID = 0;
        /// <summary>
        /// When true, a reference-only write of an instance not yet written gives xsi:nil instead
        /// of an exception.
        /// </summary>
        bool _NullMissingReferences = false;
        /// <summary>
        /// When true, ids are fresh Guid strings rather than the sequential "ID" plus counter form.
        /// </summary>
        bool _UseGuidIds = false;
        
        bool _ShortFormat = false;
        OnCheckClassAliasDelegate _OnCheckClassAlias = null;

        public bool NullMissingReferences
        {
            get { return _NullMissingReferences; }
            set { _NullMissingReferences = value; }
        }
        public bool UseGuidIDs
        {
            get { return _UseGuidIds; }
            set { _UseGuidIds = value; }
        }

        public bool ShortFormat
        {
            get { return _ShortFormat; }
            set { _ShortFormat = value; }
        }

        public OnCheckClassAliasDelegate DoCheckClassNameAlias
        {
            get { return _OnCheckClassAlias; }
            set { _OnCheckClassAlias=value;}
        }
        #endregion
        
        /// <summary>
        /// Maps each instance written in full to its id, using the key type's Equals and
        /// GetHashCode, so two equal instances of a type that overrides equality share one id.
        /// </summary>
        Dictionary<Object, String> ObjectRefs = new Dictionary<object, string>();


        #region Constructors
        /// <summary>
        /// Output is indented only while a debugger is attached; with Formatting.None, the tab
        /// indentation settings have no effect.
        /// </summary>
        public XmlExtendedWriter(String filename, System.Text.Encoding encoding)
            :
            base(filename, encoding)
        {
            if (Debugger.IsAttached)
                this.Formatting = System.Xml.Formatting.Indented;
            else
            this.Formatting = System.Xml.Formatting.None;
        
            this.Indentation = 1; this.IndentChar = '\t';
            this.QuoteChar = '\"';
        }

        /// <summary>
        /// Stream output is always unformatted, whether or not a debugger is attached.
        /// </summary>
        public XmlExtendedWriter( System.IO.Stream output, System.Text.Encoding encoding)
            :
            base(output, encoding)
        {
            this.Formatting = System.Xml.Formatting.None;
            this.Indentation = 1; this.IndentChar = '\t';
            this.QuoteChar = '\"';
        }
        #endregion

        

        protected System.Diagnostics.PerformanceCounter ramCounter;

        /// <summary>
        /// Reports ramCounter's next sample with an "Mb" suffix, or "unavailable" while the counter
        /// is null.
        /// </summary>
        public string getAvailableRAM()
        {
            if (ramCounter != null)
            {
                return ramCounter.NextValue().ToString() + "Mb";
            }
            else return "unavailable";
        }


        #region ============ WritingDocument ============
        /// <summary>
        /// Writes the XML declaration, the optional comment, and the open root element with its
        /// xmlns:xsi attribute; it must be matched by EndDoc.
        /// </summary>
        public void BeginDoc()
        {
            this.WriteStartDocument();
           if (!string.IsNullOrEmpty( _Description))  this.WriteComment(_Description);

            WriteStartElement(_XmlRootName);
            this.WriteAttributeString("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
        }

        /// <summary>
        /// Closes the root element opened by BeginDoc, then ends the document.
        /// </summary>
        public void EndDoc()
        {
            WriteEndElement();
            WriteEndDocument();
        }
        #endregion

        
        Stack<string> _WrapStack = new Stack<string>();

        #region ============ WritingList ============
        /// <summary>
        /// A null list becomes one nil element. Otherwise each item becomes a child named after its
        /// type, for example "Int32" for a boxed int or "Object" for a null item.
        /// </summary>
        public void WriteList(string listName, IList aList)
        {
            if (aList == null)
            {
                this.WriteStartElement(listName);
                this.WriteAttributeString("xsi:nil", "true");
                this.WriteEndElement();
            }
            else
            {
                this.WriteStartElement(listName);

                foreach (Object anObj in aList)
                    WriteObject(anObj, true);

                this.WriteEndElement();
            }
        }

        /// <summary>
        /// Items are written reference-only: any class item must already have been written in full,
        /// or NullMissingReferences must be set, or WriteObject throws.
        /// </summary>
        public void WriteListRef(string listName, IList aList)
        {
            this.WriteStartElement(listName);

            foreach (Object anObj in aList)
                WriteObject(anObj, true, true);

            this.WriteEndElement();
        }

        /// <summary>
        /// Only single-dimension arrays are accepted; any other rank throws ArgumentException
        /// before anything is written.
        /// </summary>
        public void WriteArray(string listName, Array aList)
        {
            if (aList == null)
            {
                this.WriteStartElement(listName);
                this.WriteAttributeString("xsi:nil", "true");
                this.WriteEndElement();
            }
            else
            {
                if (aList.Rank != 1)
                    throw new ArgumentException("Write array does not have 1 dimensions");

                this.WriteStartElement(listName);

                foreach (Object anObj in aList)
                    WriteObject(anObj, true);

                this.WriteEndElement();
            }
        }

        /// <summary>
        /// Reference-only counterpart of WriteArray, with the same rank check but no null branch.
        /// </summary>
        public void WriteArrayRef(string listName, Array aList)
        {
            if (aList.Rank != 1)
                throw new ArgumentException("Write array does not have 1 dimensions");

            this.WriteStartElement(listName);

            foreach (Object anObj in aList)
                WriteObject(anObj, true, true);

            this.WriteEndElement();
        }

        /// <summary>
        /// Writes both upper bounds first, then every element in row-major order. For example, a
        /// 2x3 array writes Int32 1, then Int32 2, then its 6 items.
        /// </summary>
        public void WriteArray2(string listName, Array aList)
        {
            if (aList.Rank != 2)
                throw new ArgumentException("Write array does not have 2 dimensions");

            this.WriteStartElement(listName);

            Object a1 = aList.GetUpperBound(0);
            Object a2 = aList.GetUpperBound(1);
            WriteObject(a1, true);
            WriteObject(a2, true);

            foreach (Object anObj in aList)
                WriteObject(anObj, true);

            this.WriteEndElement();
        }

        /// <summary>
        /// Each pair becomes a KVP element holding a Key and a Val child.
        /// </summary>
        public void WriteDictionary<TKey, TVal>(string listName, Dictionary<TKey, TVal> aDict)
        {
            this.WriteStartElement(listName);

            foreach (KeyValuePair<TKey, TVal> kvp in aDict)
            {
                base.WriteStartElement("KVP");

                //write the key
                if (typeof(TKey) == typeof(object))
                {
                    // Only when TKey is exactly object is the key written through WriteObject,
                    // giving it a nested type-named element. Declared types such as string go
                    // straight to WriteValue as a plain Key element.
                    this.WriteStartElement("Key");
                    this.WriteObject(kvp.Key, true);
                    base.WriteEndElement();
                }
                else
                {
                    this.WriteValue("Key", kvp.Key);
                }

                //write the value
                if (typeof(TVal) == typeof(object))
                {
                    // The same rule applies to values: only an object-typed TVal is wrapped and
                    // written through WriteObject.
                    this.WriteStartElement("Val");
                    this.WriteObject(kvp.Value, true);
                    base.WriteEndElement();
                }
                else
                {
                    this.WriteValue("Val", kvp.Value);
                }

                this.WriteEndElement();
            }

            this.WriteEndElement();
        }

        /// <summary>
        /// Like WriteDictionary, except that object-typed keys and values are written
        /// reference-only and so must already have been written in full.
        /// </summary>
        public void WriteDictionaryRef<TKey, TVal>(string listName, Dictionary<TKey, TVal> aDict)
        {
            this.WriteStartElement(listName);

            foreach (KeyValuePair<TKey, TVal> kvp in aDict)
            {
                base.WriteStartElement("KVP");

                //write the key
                if (typeof(TKey) == typeof(object))
                {
                    this.WriteStartElement("Key");
                    this.WriteObject(kvp.Key, true, true);
                    base.WriteEndElement();
                }
                else
                {
                    this.WriteValue("Key", kvp.Key);
                }

                //write the value
                if (typeof(TVal) == typeof(object))
                {
                    this.WriteStartElement("Val");
                    this.WriteObject(kvp.Value, true, true);
                    base.WriteEndElement();
                }
                else
                {
                    this.WriteValue("Val", kvp.Value);
                }

                this.WriteEndElement();
            }

            this.WriteEndElement();
        }
        #endregion

        #region ============ WritingRootValues ============
        /// <summary>
        /// Produces a whole document in one call: the root element contains a single child named
        /// after root's type, and the output is then flushed.
        /// </summary>
        public void WriteRoot(Object root)
        {
            BeginDoc();
            WriteObject(root, true);
            EndDoc();
            this.Flush();
        }
        #endregion

        #region ============ WritingValues ============
        /// <summary>
        /// Falls through a chain of type tests; any class not matched by an earlier branch is
        /// written as a nested element through WriteObject (which throws for one that is not
        /// IXmlSerializable), and a struct with no branch of its own throws.
        /// </summary>
        public void WriteValue(string name, Object value)
        {
            // Order matters: null is tested only after string, double, int, bool and DateTime,
            // whose is tests already fail for null.
            if (value is string)
            {
                WriteElementString(name, (string)value);
            }
            else if (value is double)
            {
                WriteElementString(name, XmlConvert.ToString((double)value));
            }
            else if (value is int)
            {
                WriteElementString(name, XmlConvert.ToString((int)value));
            }
            else if (value is bool)
            {
                WriteElementString(name, XmlConvert.ToString((bool)value));
            }
            else if (value is DateTime)
            {
                 // Local mode writes the value as local time with the machine's UTC offset.
                 WriteElementString(name, XmlConvert.ToString((DateTime)value, XmlDateTimeSerializationMode.Local));
            }
            else if (value == null)
            {
                // Null becomes an empty element marked xsi:nil.
                WriteStartElement(name);
                WriteAttributeString("xsi:nil", "true");
                WriteEndElement();
            }
            else if (value is decimal) // Handle base value types
            {
                WriteElementString(name, XmlConvert.ToString((decimal)value));
            }
            else if (value is byte)
            {
                WriteElementString(name, XmlConvert.ToString((byte)value));
            }
            else if (value.GetType().IsEnum)
            {
                // The enum is written as the number of its underlying integral type.
                object ival = Convert.ChangeType(value, Enum.GetUnderlyingType(value.GetType()));
                WriteElementString(name, Convert.ToString(ival, System.Globalization.CultureInfo.InvariantCulture));
            }
            else if (value is char)
            {
                WriteElementString(name, XmlConvert.ToString((char)value));
            }
            else if (value is float)
            {
                WriteElementString(name, XmlConvert.ToString((float)value));
            }
            else if (value is TimeSpan)
            {
                WriteElementString(name, XmlConvert.ToString((TimeSpan)value));
            }
            else if (value is Guid)
            {
                WriteElementString(name, XmlConvert.ToString((Guid)value));
            }
            else if (value is sbyte)
            {
                WriteElementString(name, XmlConvert.ToString((sbyte)value));
            }
            else if (value is short)
            {
                WriteElementString(name, XmlConvert.ToString((short)value));
            }
            else if (value is Int64)
            {
                WriteElementString(name, XmlConvert.ToString((Int64)value));
            }
            else if (value is ushort)
            {
                WriteElementString(name, XmlConvert.ToString((ushort)value));
            }
            else if (value is uint)
            {
                WriteElementString(name, XmlConvert.ToString((uint)value));
            }
            else if (value is ulong)
            {
                WriteElementString(name, XmlConvert.ToString((ulong)value));
            }
            else if (value is int[])
            {
                // Only int[] and double[] get the compact Base64 form. Other arrays are classes,
                // so they fall to the class branch below.
                WriteBinaryArray<int>(name, value as int[]);
            }
            else if (value is double[])
            {
                WriteBinaryArray<double>(name, value as double[]);
            }
            else if (value.GetType().IsClass)
            {
                // The named element wraps the object. Because writeClass is false, a repeat
                // instance puts its idref on this wrapper, for example <name idref="ID3"/>, while
                // a new one still nests its own type-named element with an id inside.
                WriteStartElement(name);
                WriteObject(value, false);
                WriteEndElement();
            }
            else
            {
                // Reached only by a struct type matched by none of the branches above.
                throw new InvldXSerialXmlException(string.Format("Unable to serialize {0} of type {1}.", name, value.GetType().FullName));
            }
        }

        public void WriteObjectRef(string name, Object value)
        {
            // Writes reference-only under the given name; a value type or string instead goes to
            // WriteValue under that name.
            WriteObject(name, value, true, true);
        }

        #region Wrapped object
        public void WriteWrapper(string wrapperName)
        {
            // Opens a plain grouping element; it must be closed by EndWrapper.
            this.WriteStartElement(wrapperName);
        }


        public void EndWrapper()
        {
            this.WriteEndElement();
        }
        #endregion
        #endregion

        #region ============ WritingCDATA ============
        /// <summary>
        /// Wraps the text in a CDATA section inside an element of the given name.
        /// </summary>
        void WriteCData(string name, string value)
        {
            WriteStartElement(name);
            WriteCData(value);
            WriteEndElement();
        }
        #endregion


        #region ============ WritingObjects ============
        void WriteObject(Object anObject, bool writeClass)
        {
            // The element name is the type's short Name, such as "List`1", or "Object" for null.
            WriteObject(anObject == null ? typeof(Object).Name : anObject.GetType().Name, anObject, writeClass, false);
        }

        #region Binary Array
        public void WriteBinaryArray<T>(string name, T[] array)
        {
            // A null array and an empty array both give the same empty element.
            this.WriteStartElement(name);
            if (array != null)
            {
                // Marshal.SizeOf gives the byte width of T, e.g. 8 for double, so 3 doubles give
                // 24 bytes copied from the pinned array.
                int byteSize=Marshal.SizeOf(typeof(T));
                // The bytes are in the machine's native byte order; a reader needs T to recover
                // the count, for example 24 bytes / 8 = 3 doubles.
                byte[] data = new byte[array.Length * byteSize];
                if (data.Length > 0)
                {
                    // Pinning stops the garbage collector from moving the array during the raw
                    // copy, and the finally block frees the handle even if Copy throws.
                    GCHandle handle = GCHandle.Alloc(array, GCHandleType.Pinned);
                    try
                    {
                        Marshal.Copy(handle.AddrOfPinnedObject(), data, 0, data.Length);
                    }
                    finally
                    {
                        handle.Free();
                    }
                }

                if (data.Length > 0)
                {
                    this.WriteBase64(data, 0, data.Length);
                }
            }

            this.WriteEndElement();
        }
        #endregion
        void WriteObject(Object anObject, bool writeClass, bool refOnly)
        {
            // Forwards with refOnly set to true and the type-derived element name.
            WriteObject(anObject == null ? typeof(Object).Name : anObject.GetType().Name, anObject, writeClass, true);
        }

        /// <summary>
        /// The order is: alias the name, handle null, handle class instances (excluding string) by
        /// idref, reference-only or full write, and send everything else to WriteValue.
        /// </summary>
        void WriteObject(string itemName, Object anObject, bool writeClass, bool refOnly)
        {
            // Replace name with alias of the name
            string alias;
            if (_OnCheckClassAlias != null && _OnCheckClassAlias(itemName, out alias))
                itemName = alias;


            if (anObject == null)
            {
                // When writeClass is false, no element is opened here, so the attribute lands on
                // the element the caller already has open.
                if (writeClass)
                    base.WriteStartElement(itemName);
                this.WriteAttributeString("xsi:nil", "true");
                if (writeClass)
                    WriteEndElement();
            }
            else if (anObject.GetType().IsClass && !(anObject is string))
            {
                // check if this reference has already been added
                if (ObjectRefs.ContainsKey(anObject))
                {
                    if (writeClass)
                        base.WriteStartElement(itemName);
                    // A repeat instance is written only as a pointer to the id from its first full
                    // write.
                    this.WriteAttributeString("idref", ObjectRefs[anObject]);
                    if (writeClass)
                        WriteEndElement();
                }
                else if (refOnly)
                {
                    // Reference-only writes never add a new entry to ObjectRefs.
                    if (this._NullMissingReferences)
                    {
                        if (writeClass)
                            base.WriteStartElement(itemName);
                        this.WriteAttributeString("xsi:nil", "true");
                        if (writeClass)
                            WriteEndElement();
                    }
                    else
                    {
                        throw new InvldXSerialXmlException(string.Format("Object reference {0} is to an unknown instance. {1}", itemName, anObject.ToString()));
                    }
                }
                else
                {
                    //add a reference
                    string refID;
                    if (_UseGuidIds)
                    {
                        refID = Guid.NewGuid().ToString();
                    }
                    else
                    {

                        // With a counter at 4, this produces "ID5".
                        NextID++;
                        refID = "ID" + NextID.ToString();
                    }
                    // The instance is registered before WriteXml runs, so a cycle back to it
                    // writes an idref instead of recursing without end.
                    ObjectRefs.Add(anObject, refID);

                    //write the generic arguments as a subtype, full names only for system types
                    if (anObject.GetType().IsGenericType)
                    {
                        // Example: Dictionary<string, MyItem> yields subtype
                        // "System.String,MyItem", because only argument types whose full name
                        // starts with "System." keep it.
                        string subtypename = "";

                        Type[] argtypes = anObject.GetType().GetGenericArguments();
                        foreach (Type atype in argtypes)
                        {
                            if (subtypename != "") subtypename += ",";
                            if (atype.FullName.StartsWith("System."))
                                subtypename += atype.FullName;
                            else subtypename += atype.Name;
                        }

                        // if it has a '`' character in it, cut the name off there
                        if (itemName.Contains("`"))
                        {
                            // For example, "List`1" becomes the element name "List".
                            itemName = itemName.Substring(0, itemName.IndexOf('`'));
                        }
                        

                        base.WriteStartElement(itemName);
                        this.WriteAttributeString("subtype", subtypename);

                        
                    }
                    else
                    {
                        base.WriteStartElement(itemName);
                    }
                    // The id attribute lets later idref attributes point back to this element.
                    this.WriteAttributeString("id", refID);

                    // At this point the element is already open and the id is already registered,
                    // even if this check throws.
                    if (!(anObject is IXmlSerializable))
                        throw new InvldXSerialXmlException(string.Format("Unable to serialize {0} of type {1}.", itemName, anObject.GetType().FullName));
                    (anObject as IXmlSerializable).WriteXml(this);
                    this.WriteEndElement();
                }
            }
            else
            {
                // Strings and non-null value types are written as text elements under itemName.
                WriteValue(itemName, anObject);
            }
        }
        #endregion
    }


}
