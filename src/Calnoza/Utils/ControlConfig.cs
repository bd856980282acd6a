#region using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

#endregion

namespace Calnoza.Utils
{
    /// <summary>
    /// Singleton class keeping control configuration
    /// </summary>
    public class CntrlConfig
    {
        #region Variables

        /// <summary>
        /// Items are held in a tree keyed by "class.property", split at every '.'.
        /// </summary>
        StringTreeNode<PropertyConfigItem>  _ConfigItems = new StringTreeNode<PropertyConfigItem>("", null);

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public CntrlConfig()
        {
        }

        /// <summary>
        /// Instance property sets up an instance variable
        /// if it hasn't already been set up.
        /// </summary>
        public static CntrlConfig Instance
        {
            get
            {
                // Nested's type initializer creates the instance on first access to Instance. The
                // constructor is public, so other separate instances can also exist.
                return Nested.CntrlConfig;
            }
        }

        /// <summary>
        /// Nested is an instance of the singleton
        /// that gets created when the Instance property is called
        /// and Nested isn't initialized.
        /// </summary>
        private class Nested
        {
            // Explicit static constructor to tell C#
            // compiler not to mark type as before
            // field init
            static Nested() { }

            internal static readonly CntrlConfig CntrlConfig = new CntrlConfig();  
        }
        #endregion

        #region Methods

        /// <summary>
        /// Add new item not checking for dublicates
        /// </summary>
        /// <param name="item"></param>
        public void Add(PropertyConfigItem item)
        {
            // Only items whose class and field ReflectUtils.CheckForField accepts are stored;
            // others throw ArgumentException.
            if (ReflectUtils.CheckForField(item.ClassName, item.PropertyName))
            {
                // The tree splits at every '.', so namespace parts become path nodes:
                // "Ns.Form1,Asm.button1" is stored under Ns, then "Form1,Asm", then "button1". A
                // key added twice gets a second node, and FindKey returns the first.
                _ConfigItems.Add(new StringTreeNode<PropertyConfigItem>(item.ClassName + PropertyConfigItem.KEY_SEPARATOR + item.PropertyName, item));
            }
            else
            {
                throw new ArgumentException("Property configuration item referencing unknown class or property  " + item.ClassName + "." + item.PropertyName);
            }
        }


        /// <summary>
        /// Loop through the properties
        /// </summary>
        /// <returns>Item as an object</returns>
        public System.Collections.IEnumerator GetEnumerator()
        {
            // Only nodes with data are returned; path nodes are skipped.
            foreach(PropertyConfigItem p in _ConfigItems)
            {
                yield return p;
            }
        }

        /// <summary>
        /// Loop through the properties of a particular class
        /// </summary>
        /// <param name="className">The name of the class</param>
        /// <returns></returns>
        public IEnumerable<PropertyConfigItem> PropertiesOfClass(String className)
        {
            // Search appends '.', so "Ns.Form1" does not match "Ns.Form10".
            foreach(PropertyConfigItem item in _ConfigItems.Search(className))
            {
                yield return item;
            }
        }


        /// <summary>
        /// Clear all data
        /// </summary>
        public void Clear()
        {
            // The root is replaced, not emptied, so enumerations already running keep seeing the
            // old tree.
            _ConfigItems = new StringTreeNode<PropertyConfigItem>("", null);
        }


        public PropertyConfigItem this[String akey]
        {
            get 
            {
                // An unknown key makes FindKey return null, and reading Data then throws
                // NullReferenceException.
                return _ConfigItems.FindKey(akey).Data; 
            }
        }


        #endregion

        #region Input

        /// <summary>
        /// Load from xml-file
        /// </summary>
        /// <param name="fileName">The filename to use</param>
        public void LoadXmlFile(String fileName)
        {
            // FileShare.ReadWrite lets the file be read while another process has it open for
            // writing.
            using (FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(fileStream);
                // "controls" elements are found at any depth and loaded in document order, so
                // later entries for the same key win.
                XmlNodeList nodeList = xmlDoc.DocumentElement.GetElementsByTagName("controls");
                foreach (XmlNode node in nodeList)
                {
                    LoadFromXml(node);
                }

                fileStream.Close();
            }
        }

        /// <summary>
        /// Load from an Xml document
        /// </summary>
        /// <param name="xmlRoot">The XmlNode to search for attributes in</param>
        public void LoadFromXml(XmlNode xmlRoot)
        {
            // Only element children of xmlRoot are read; text and comment children are skipped.
            foreach (XmlElement elem in xmlRoot.ChildNodes.OfType<XmlElement>())
            {
                if (elem.LocalName == "control")
                {
                    // Get information to create.
                    string className = GetXmlAttributeStr(elem, "class", "");
                    string fieldName = GetXmlAttributeStr(elem, "field", "");
                    // A missing index stays null and is passed through to SetFieldValue.
                    string index = GetXmlAttributeStr(elem, "index", null);
                    string type = GetXmlAttributeStr(elem, "type", "string");

                    object toBeStored = null;

                    int i;
                    if (type == "int")
                    {
                        // A value that does not parse leaves toBeStored null, which throws below.
                        if (Int32.TryParse(elem.InnerText, out i)) toBeStored = i;
                    }
                    else if (type == "bool")
                    {
                        // Any text other than "true", in any case, gives false.
                        toBeStored = elem.InnerText.ToLower() == "true";
                    }
                    else if (type == "System.Drawing.Size")
                    {
                        // Expects "a,b"; unparsable or missing parts become 0, so "640" gives
                        // Size(640, 0).
                        string[] v = elem.InnerText.Split(',');

                        int a = 0;
                        int b = 0;

                        Int32.TryParse(v[0], out a);
                        if (v.Length > 1) Int32.TryParse(v[1], out b);

                        toBeStored = new System.Drawing.Size(a, b);
                    }
                    else if (type == "System.Drawing.Point")
                    {
                        string[] v = elem.InnerText.Split(',');

                        int a = 0;
                        int b = 0;

                        Int32.TryParse(v[0], out a);
                        if (v.Length > 1) Int32.TryParse(v[1], out b);

                        toBeStored = new System.Drawing.Point(a, b);
                    }
                    else
                    {
                        // This should be a string
                        StringBuilder builder = new StringBuilder(elem.InnerText);
                        // Turns the two-character text \r and \n into control characters and \\
                        // into one backslash, so a\nb becomes two lines.
                        builder.Replace(@"\r", "\r");
                        builder.Replace(@"\n", "\n");
                        builder.Replace(@"\\", @"\");
                        toBeStored = builder.ToString();

                    }


                    // A bad element throws, but items loaded from earlier elements stay in the
                    // tree.
                    if (String.IsNullOrEmpty(className) || String.IsNullOrEmpty(fieldName) || toBeStored == null)
                        throw new Exception(String.Format("Invalid xml data for control configuration {0} {1}", className, fieldName));

                    String key = className + PropertyConfigItem.KEY_SEPARATOR + fieldName;

                    // Add or Set value
                    if (_ConfigItems.FindKey(key) == null)
                    {
                        Add(new PropertyConfigItem(className, fieldName, toBeStored, index));
                    }
                    else
                    {
                        _ConfigItems.FindKey(key).Data = new PropertyConfigItem(className, fieldName, toBeStored, index);
                    }
                }
            }
        }

        //
        // Summary:
        //     Retrieves the value of the named attribute from the current node. Returns
        //     the default value if the attribute does not exist.
        //
        // Parameters:
        //   name:
        //     The name of the attribute. Prefixed attributes must be specified in the
        //     form "prefix:LocalName".
        //
        // Returns:
        //     The string value of the attribute or the default value if it
        //     does not exist.
        private string GetXmlAttributeStr(XmlElement node, string attr, string defValue)
        {
            XmlAttribute attrib = node.Attributes[attr];

            if (attrib != null)
            {
                return attrib.Value;
            }
            else
            {
                return defValue;
            }
        }

        #endregion

        #region Out

        #region Set controls


        /// <summary>
        /// Set config for an instance of an object
        /// </summary>
        /// <param name="Instance">The instance</param>
        public void SetControls(Object Instance)
        {
            // Builds "Namespace.Type,Assembly" to match the form PropertyConfigItem gives
            // ClassName, e.g. "Ns.Form1,App".
            string asm = Instance.GetType().Assembly.FullName.Split(',')[0].Trim();
            string cname = Instance.GetType().FullName + "," + asm;

            foreach (PropertyConfigItem p in PropertiesOfClass(cname))
            {
                // Items are applied in tree order; a key added twice is applied once per node.
                ReflectUtils.SetFieldValue(Instance, p.PropertyName, p.Value, p.IndexValue);
            }
        }



        #endregion

        #endregion
    }

    /// <summary>
    /// A configuration item
    /// </summary>
    public class PropertyConfigItem
    {
        #region Static
        /// <summary>
        /// Seperator when using full name as key
        /// </summary>
        public static Char KEY_SEPARATOR = '.';

        #endregion

        #region Variables

        String _ClassName;
        String _PropertyName;
        Object _Value;
        String _IndexValue;

        #endregion

        #region Construction

        public PropertyConfigItem(String className, String propertyName, Object value, String indexValue)
        {
            // Only the first two comma parts are kept, trimmed, so "Ns.Form1, App, Version=…"
            // becomes "Ns.Form1,App".
            if (className.Contains(","))
            {
                String[] split = className.Split(',');

                _ClassName = split[0].Trim() + "," + split[1].Trim();
            }
            else
            {
                _ClassName = className;
            }
            _PropertyName = propertyName;
            _Value = value;
            _IndexValue = indexValue;
        }

        #endregion

        #region Properties

        public String ClassName
        {
            get { return _ClassName; }
            protected set { _ClassName = value; }
        }

        public String PropertyName
        {
            get { return _PropertyName; }
            protected set { _PropertyName = value; }
        }

        public Object Value
        {
            get { return _Value; }
            protected set { _Value = value; }
        }

        public String IndexValue
        {
            get { return _IndexValue; }
            protected set { _IndexValue = value; }
        }
        #endregion

        #region Debug

        public override string ToString()
        {
            return ClassName + "." + PropertyName + "[" + _IndexValue + "]";
        }

        #endregion
    }

    /*************************************************
     * STRING TREE
     * Simplifies caching of data. Implement as a list of nodes.
     *************************************************/
    public class StringTreeNode<Payload> where Payload : class
    {
        #region Static
        /// <summary>
        /// Seperator between key parts
        /// </summary>
        public static Char KEY_SEPARATOR = '.';

        #endregion

        #region Variables

        List<StringTreeNode<Payload>>   _Children = new List<StringTreeNode<Payload>>();
        StringTreeNode<Payload>         _Parent;
        Payload                         _Data;
        String                          _Key;
        /// <summary>
        /// Path from the root with a trailing separator, e.g. "Ns.Form1,App."; the root's is empty,
        /// so its children have no leading separator.
        /// </summary>
        String                          _FullKey;


        #endregion

        #region Constructor

        public StringTreeNode(String key, Payload payload)
        {
            _Key    = key;
            _Data   = payload;
            _Parent = null;
            _FullKey = "";
        }

        #endregion

        #region Properties

        public Payload Data
        {
            get { return _Data; }
            set { _Data = value; }
        }
        #endregion

        #region public functions

        /// <summary>
        /// Add an item by name
        /// </summary>
        /// <param name="newItem"></param>
        public void Add(StringTreeNode<Payload> newItem)
        {
            // Check keys
            Int32 ndx = newItem._Key.IndexOf(KEY_SEPARATOR);

            // No separator left means the item becomes a direct child of this node.
            if (ndx < 0)
            {
                // END REACHED => Simply add to this
                newItem._Parent = this;
                _Children.Add(newItem);
                newItem._FullKey = newItem._Key + KEY_SEPARATOR;
                if (_FullKey != "") newItem._FullKey = _FullKey + newItem._Key + KEY_SEPARATOR;
            }
            else
            {
                // Make sure path to data exists. Change newitem
                String path = newItem._Key.Substring(0, ndx);
                // A missing path node is created with null data and reused by later items.
                StringTreeNode<Payload> existChild = FindChildKey(path);
                if (existChild == null)
                {
                    existChild = new StringTreeNode<Payload>(path, null);
                    existChild._Parent = this;
                    existChild._FullKey = path + KEY_SEPARATOR;
                    if (_FullKey != "") existChild._FullKey = _FullKey + path + KEY_SEPARATOR;

                    _Children.Add(existChild);
                }

                // The passed node's own key is cut to the remainder: "Ns.Form1,App.button1" is
                // stored as "button1".
                newItem._Key = newItem._Key.Substring(ndx + 1);
                existChild.Add(newItem);
            }
        }


        /// <summary>
        /// Find a child exactly matching the key
        /// </summary>
        /// <param name="key">The key string</param>
        public StringTreeNode<Payload> FindChildKey(String key)
        {
            foreach (StringTreeNode<Payload> child in _Children)
            {
                // Returns the first match only.
                if (child._Key == key) return child;
            }

            return null;
        }

        /// <summary>
        /// Find a child searching deep within
        /// </summary>
        /// <param name="key">The key string</param>
        public StringTreeNode<Payload> FindKey(String key)
        {
            String k        = key;
            Int32 ndx       = k.IndexOf(KEY_SEPARATOR);
            StringTreeNode<Payload> curr = this;

            // Walks one segment per step and returns null as soon as a segment is missing.
            while (ndx > -1)
            {
                curr = curr.FindChildKey(k.Substring(0, ndx));
                if (curr == null) return null;

                k = k.Substring(ndx + 1);
                ndx = k.IndexOf(KEY_SEPARATOR);
            }

            curr = curr.FindChildKey(k);

            return curr;
        }
        /// <summary>
        /// Search tree
        /// </summary>
        /// <param name="searchString"></param>
        /// <returns>List of children data that has this as root</returns>
        public IEnumerable<Payload> Search(String searchString)
        {
            // Results are gathered in one pass on the first MoveNext.
            List<Payload> data = new List<Payload>();

            SearchKeys(searchString + KEY_SEPARATOR, data);

            foreach (Payload p in data)
            {
                yield return p;
            }
        }

        /// <summary>
        /// Enumerates the data of the whole tree
        /// </summary>
        /// <returns></returns>
        public System.Collections.IEnumerator GetEnumerator()
        {
            List<Payload> list = new List<Payload>();

            AllData(list);

            foreach (Payload p in list)
            {
                yield return p;
            }
        }





        #endregion

        #region private functions

        private void IterSubKeys(StringTreeNode<Payload> node, List<Payload> output)
        {
            // Nodes with null data, such as path nodes, add nothing.
            if (node.Data != null) output.Add(node.Data);

            foreach (StringTreeNode<Payload> child in node._Children)
            {
                IterSubKeys(child, output);
            }
        }


        private void SearchKeys(String search, List<Payload> output)
        {
            // Once a node's full key starts with the search text, its whole subtree is taken, the
            // node included.
            if (_FullKey.StartsWith(search))
            {
                IterSubKeys(this, output);
                return;
            }

            foreach (StringTreeNode<Payload> child in _Children)
            {
                // Only children whose full key is a prefix of the search are entered: for
                // "Ns.Form1,App." the search enters "Ns." and takes everything under
                // "Ns.Form1,App.".
                if (search.StartsWith(child._FullKey))
                {
                    child.SearchKeys(search, output);
                }
            }

        }

        private void AllData(List<Payload> output)
        {
            if (Data != null) output.Add(Data);

             foreach (StringTreeNode<Payload> child in _Children)
             {
                 child.AllData(output);
             }
        }

        #endregion
    }
}
