/*
 * Keeps preferences as a tree of named nodes, each holding either one value or child nodes,
 * addressed by '/'-separated paths from a root. The Value setter stores a value either as it is or
 * as an XML-invariant string, an int or XML-serialized bytes, and the typed asX getters parse
 * those forms back. The asX overloads that take a default create any missing entry holding that
 * default. Deleting and changing only set the _IsDeleted and _HasNewValue flags, and nodes are
 * never removed from _Children. A backing store can therefore write changed entries and drop
 * deleted ones, then call NodeUpdated; AddNew and path creation revive deleted nodes.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

// Implements a node in a user preferences database in a similar method to Java Preferences

namespace Calnoza.Utils.IO
{
	/// <summary>
	/// Implements a preference node
	/// </summary>
	public class PreferenceNode : IPreferenceNode
	{
		/// <summary>
		/// SplitPath uses only the first character of this string, so the separator must stay a
		/// single character.
		/// </summary>
		public static readonly string PATH_SEPARATOR = "/";

		#region Constructor

		/// <summary>
		/// Registers itself in the parent's _Children under its name, replacing any earlier entry
		/// with that name. A root (null parent) must have a null or empty name and gets the path
		/// "/".
		/// </summary>
		public PreferenceNode(PreferenceNode aparent, string aname)
		{
			// Nodes must have a name (except for the root preference)
			_Name = aname;

			_Value = null;
			_Children = new Hashtable();
			_IsDeleted = false;
			_HasNewValue = false;

			// Add a root option controller if this is the root node
			if (aparent == null)
			{
				if (!String.IsNullOrEmpty(_Name))
					throw new ArgumentException("Root nodes must not have a name.", "aname");
				else
					_Root = this;

				_Path = PATH_SEPARATOR;
			}
			else
			{
				if (String.IsNullOrEmpty(_Name))
					throw new ArgumentException("Nodes must have a name.", "aname");
				else if (this._Name.Contains(PATH_SEPARATOR))
					throw new ArgumentException("Node name must not contain a " + PATH_SEPARATOR, "aname");

				// Get the root from the parent
				_Root = aparent._Root;

				// Add to parents child list
				aparent._Children[_Name] = this;

				// Children of the root are not given a doubled separator: child "a" of the root
				// gets "/a", and its child "b" gets "/a" + "/" + "b" = "/a/b".
				if (aparent == _Root)
				{
					_Path = aparent._Path + _Name;
				}
				else
				{
					_Path = aparent._Path + PATH_SEPARATOR + _Name;
				}
			}

			// Now set the parent
			_Parent = aparent;
		}

		#endregion

		#region Fields

		/// <summary>
		/// Holds null, a string, string[], int or byte[] once assigned through Value; AddNew(name,
		/// value) can store any object.
		/// </summary>
		protected object _Value;
		/// <summary>
		/// Soft-delete flag; the node stays in its parent's _Children until it is revived.
		/// </summary>
		protected bool _IsDeleted;
		/// <summary>
		/// Set by every change, deletion or revival and cleared only by NodeUpdated, so a store can
		/// tell which entries to write.
		/// </summary>
		protected bool _HasNewValue;

		protected readonly string _Name;
		/// <summary>
		/// Keyed by node name and includes deleted children; Count and the enumerator filter those
		/// out.
		/// </summary>
		protected readonly Hashtable _Children;

		/// <summary>
		/// Every node of one tree shares the same root reference, copied from the parent at
		/// construction.
		/// </summary>
		protected readonly PreferenceNode _Root;
		protected readonly PreferenceNode _Parent;

		protected readonly string _Path;
		#endregion

		#region IPreferenceNode Members

		/// <summary>
		/// Resolves a path that may contain "..". It throws when a step is missing or deleted,
		/// because GetChildFromPath returns null in both cases when it is not creating nodes.
		/// </summary>
		public IPreferenceNode this[string aname]
		{
			get
			{
				IPreferenceNode result = GetChildFromPath(aname, false);
				if (result == null)
					throw new ArgumentException("Node name not found");
				else
					return result;
			}
		}

		public IPreferenceNode Root
		{
			get { return _Root; }
		}

		public IPreferenceNode Parent
		{
			get { return _Parent; }
		}

		public object Value
		{
			get
			{
				CheckNotDeleted();
				return _Value;
			}
			set
			{
				CheckNotDeleted();
				// Count ignores deleted children, so a node whose children are all deleted can
				// still take a value.
				if (this.Count > 0)
					throw new InvalidOperationException("Values may not be assigned to preference nodes with child nodes");

				// These types are stored as they are. Other simple types become XML-invariant
				// strings, for example true becomes "true" and 1.5 becomes "1.5". An enum value
				// becomes its underlying int, so a member equal to 2 is stored as 2.
				if (value == null || value is string || value is string[] || value is int || value is byte[])
				{
					_Value = value;
				}
				else if (value is bool)
				{
					_Value = XmlConvert.ToString((bool)value);
				}
				else if (value is DateTime)
				{
					_Value = XmlConvert.ToString((DateTime)value, XmlDateTimeSerializationMode.Local);
				}
				else if (value is Double)
				{
					_Value = XmlConvert.ToString((Double)value);
				}
				else if (value is Single)
				{
					_Value = XmlConvert.ToString((Single)value);
				}
				else if (value is Decimal)
				{
					_Value = XmlConvert.ToString((decimal)value);
				}
				else if (value.GetType().IsEnum)
				{
					// Assign enums as an integer value
					_Value = Convert.ToInt32(value);
				}
				else
				{
					// Any other type is XML-serialized into a byte array; asObject with the same
					// Type reverses this.
					MemoryStream stream = new MemoryStream();
					XmlSerializer serializer = new XmlSerializer(value.GetType());
					serializer.Serialize(stream, value);
					stream.Close();
					// ToArray returns only the data written, not the whole internal buffer.
					byte[] buffer = stream.ToArray();
					_Value = buffer;
				}

				NotifyChange();
			}
		}

		public string Name
		{
			get
			{
				return _Name;
			}
		}

		public bool IsChanged
		{
			get { return _HasNewValue; }
		}

		public bool IsDeleted
		{
			get { return _IsDeleted; }
		}

		/// <summary>
		/// Counts only non-deleted children; GetValueNames and GetChildrenNames use this to tell
		/// leaves from branches.
		/// </summary>
		public int Count
		{
			get
			{
				int lResult = 0;
				foreach (DictionaryEntry p in _Children)
				{
					if (!(p.Value as PreferenceNode).IsDeleted)
						lResult++;
				}
				return lResult;
			}
		}

		#region IEnumerable Members

		public IEnumerator GetEnumerator()
		{
			foreach (DictionaryEntry p in _Children)
			{
				var node = p.Value as PreferenceNode;
				if (!node.IsDeleted)
					yield return node as IPreferenceNode;
			}
		}

		#endregion

		public string PathString
		{
			get { return _Path; }
		}

		/// <summary>
		/// Gives, for example, "/a/b=5", or "/a/b=" when no value is set.
		/// </summary>
		public override string ToString()
		{
			return PathString + "=" + (_Value == null ? String.Empty : _Value.ToString());
		}

		#region Methods

		/// <summary>
		/// Looks up a single name with no path parsing, and returns deleted children as well; an
		/// absent name yields null.
		/// </summary>
		public IPreferenceNode Child(string aname)
		{
			if (String.IsNullOrEmpty(aname))
				throw new ArgumentException("Preference name cannot be null or empty", "aname");

			return (_Children[aname] as IPreferenceNode);
		}

		/// <summary>
		/// Does not create nodes, so a missing or deleted step yields null instead of an exception.
		/// </summary>
		public IPreferenceNode Path(string apath)
		{
			if (String.IsNullOrEmpty(apath))
				throw new ArgumentException("Preference name cannot be null or empty", "aname");

			return GetChildFromPath(apath, false);
		}

		/// <summary>
		/// Marks all descendants deleted while this node itself stays live and its change flag is
		/// left unchanged.
		/// </summary>
		public void Clear()
		{
			foreach (DictionaryEntry p in _Children)
			{
				(p.Value as IPreferenceNode).Delete();
			}
		}

		/// <summary>
		/// Marks this node and, recursively, its whole subtree as deleted and changed.
		/// </summary>
		public void Delete()
		{
			_IsDeleted = true;
			NotifyChange();

			foreach (DictionaryEntry p in _Children)
			{
				(p.Value as IPreferenceNode).Delete();
			}
		}

		/// <summary>
		/// Adds a new named preference from the directory name based on PATH_SEPARATOR used as a delimiter
		/// </summary>
		/// <param name="aname">Path name of the preference</param>
		/// <returns>Reference to the requested preference</returns>
		public virtual IPreferenceNode AddNew(string aname)
		{
			// Walks the split path from this node. Each existing part is stepped into, and revived
			// and flagged if it was deleted; each missing part is created and flagged. For "a/b"
			// with "a" deleted and "b" absent, "a" is revived and "b" is created. The call throws
			// only if the last part already exists and is not deleted. An empty path or an empty
			// part, such as the trailing part of "a/", makes Child throw ArgumentException.
			string lname = aname;
			PreferenceNode current, check;
			String[] pathparts;

			// Split the path into a list
			pathparts = SplitPath(lname);

			// Back track the path
			current = this;
			for (int i = 0; i < pathparts.Length; i++)
			{
				if (current.Child(pathparts[i]) != null)
				{
					current = (PreferenceNode)current.Child(pathparts[i]);

					// Already exists and is not deleted
					if (i == pathparts.Length - 1 && !current.IsDeleted)
					{
						throw new InvalidOperationException("A node by that name already exists");
					}
					else if (current.IsDeleted)
					{
						current._IsDeleted = false;
						current._HasNewValue = true;
					}
				}
				else
				{
					current = new PreferenceNode(current, pathparts[i]);
					current.NotifyChange();
				}
			}

			// Mark out as changed since any delete parents must be marked as
			// as new entries.
			check = (PreferenceNode)current.Parent;
			// Climbs from the result's parent up to the root, so this node and its ancestors,
			// which the loop above never visits, are revived if deleted.
			while (check != null)
			{
				if (check.IsDeleted)
				{
					check._HasNewValue = true;
					check._IsDeleted = false;
				}

				check = (PreferenceNode)check.Parent;
			}

			return current;
		}

		/// <summary>
		/// Assigns _Value directly, so the object is stored without the Value setter's type
		/// conversion or its check for child nodes.
		/// </summary>
		public virtual IPreferenceNode AddNew(string aname, object avalue)
		{
			PreferenceNode child = (PreferenceNode)this.AddNew(aname);
			child._Value = avalue;
			child.NotifyChange();

			return child;
		}

		/// <summary>
		/// Accepts only a single name, and reports false for children that are absent or deleted.
		/// </summary>
		public bool DoesChildExist(string aname)
		{
			if (String.IsNullOrEmpty(aname))
				throw new ArgumentException("Child name may not be null or empty.", "aname");
			else if (aname.Contains(PATH_SEPARATOR))
				throw new ArgumentException("Child name may not contain a path separator", "aname");

			PreferenceNode lchild = (PreferenceNode)_Children[aname];

			if (lchild == null || lchild.IsDeleted)
				return false;

			return true;
		}

		/// <summary>
		/// Checks each part in turn and stops at the first missing or deleted one. ".." is looked
		/// up as an ordinary name here, so it does not mean the parent.
		/// </summary>
		public bool DoesPathExist(string aname)
		{
			if (String.IsNullOrEmpty(aname))
				throw new ArgumentException("Child name may not be null or empty.", "aname");

			String[] path = SplitPath(aname);
			IPreferenceNode lchild = this;
			foreach (string p in path)
			{
				if (!lchild.DoesChildExist(p))
					return false;

				lchild = lchild.Child(p);
			}

			return true;
		}

		/// <summary>
		/// Throws when the path is missing. A deleted target never reaches Path, because
		/// DoesPathExist already reports it as missing.
		/// </summary>
		public string asString(string aname)
		{
			string lname = aname;

			if (DoesPathExist(lname))
			{
				CheckNotDeleted();
				return Path(lname).Value.ToString();
			}
			else
				throw new ArgumentException("Preference value not found.", aname);
		}

		/// <summary>
		/// Creates a missing entry holding the default and returns it; an existing entry whose
		/// value is null yields an empty string.
		/// </summary>
		public string asString(string aname, string adefault)
		{
			string lname = aname;

			if (DoesPathExist(lname))
			{
				CheckNotDeleted();
				return Path(lname).Value?.ToString() ?? string.Empty;
			}
			else
			{
				AddNew(aname).Value = adefault;
				return adefault;
			}
		}

		/// <summary>
		/// Unboxes the stored value as an int, which is the form the Value setter uses for enums.
		/// </summary>
		public object asEnum(string aname, Type enumType)
		{
			string lname = aname;

			if (DoesPathExist(lname))
			{
				CheckNotDeleted();
				return Enum.ToObject(enumType, (int)(Path(lname).Value));
			}
			else
				throw new ArgumentException("Preference value not found.", "aname");
		}

		public object asEnum(string aname, Type enumType, Enum adefault)
		{
			string lname = aname;

			if (DoesPathExist(lname))
			{
				CheckNotDeleted();
				return Enum.ToObject(enumType, (int)(Path(lname).Value));
			}
			else
			{
				// The default passes through the Value setter, so it is stored as its underlying
				// int.
				AddNew(aname).Value = adefault;
				return adefault;
			}
		}

		public bool asBool(string aname)
		{
			string lname = aname;

			if (DoesPathExist(lname))
			{
				CheckNotDeleted();
				return XmlConvert.ToBoolean(Path(lname).Value.ToString());
			}
			else
				throw new ArgumentException("Preference value not found.", aname);
		}

		public bool asBool(string aname, bool adefault)
		{
			string lname = aname;

			if (DoesPathExist(lname))
			{
				CheckNotDeleted();
				// Lower-casing lets text such as "True" parse, since XmlConvert.ToBoolean accepts
				// only lower-case "true"/"false" or "1"/"0". The overload without a default does
				// not lower-case.
				return XmlConvert.ToBoolean(Path(lname).Value.ToString().ToLower());
			}
			else
			{
				// Stored through the setter as the string "true" or "false".
				AddNew(aname).Value = adefault;
				return adefault;
			}
		}

		public DateTime asDateTime(string aname)
		{
			return XmlConvert.ToDateTime(this.asString(aname), XmlDateTimeSerializationMode.Local);
		}

		public DateTime asDateTime(string aname, DateTime adefault)
		{
			// Formats the default the same way the parse below reads it, so an entry created for
			// the default holds text that round-trips.
			string defStr = XmlConvert.ToString(adefault, XmlDateTimeSerializationMode.Local);
			return XmlConvert.ToDateTime(this.asString(aname, defStr), XmlDateTimeSerializationMode.Local);
		}

		public int asInteger(string aname)
		{
			string lname = aname;

			if (DoesPathExist(lname))
			{
				CheckNotDeleted();
                // Text that does not parse as an int, including a stored double string such as
                // "1.5", yields 0 instead of throwing.
                if (int.TryParse(Path(lname).Value.ToString(), out var val))
                        return val;
                return 0;
			}
			else
				throw new ArgumentException("Preference value not found.", aname);
		}

		public int asInteger(string aname, int adefault)
		{
			string lname = aname;

			if (DoesPathExist(lname))
			{
				CheckNotDeleted();
                if (int.TryParse(Path(lname).Value.ToString(), out var val))
                    return val;
                else return 0;
			}
			else
			{
				// Stored as an invariant string, which the TryParse above reads back.
				AddNew(aname).Value = XmlConvert.ToString(adefault);
				return adefault;
			}
		}

		public Double asDouble(string aname)
		{
			string lname = aname;
			Double result;

			if (DoesPathExist(lname))
			{
				CheckNotDeleted();
				// Parses as invariant text first. On failure it retries with commas turned into
				// dots, so "1,5" becomes "1.5" and gives 1.5; if the retry also fails, its
				// exception propagates.
				try
				{
					result = XmlConvert.ToDouble(Path(lname).Value.ToString());
				}
				catch
				{
					result = XmlConvert.ToDouble(Path(lname).Value.ToString().Replace(",", "."));
				}
				return result;
			}
			else
				throw new ArgumentException("Preference value not found.", aname);
		}

		public Double asDouble(string aname, Double adefault)
		{
			string lname = aname;
			Double result;

			if (DoesPathExist(lname))
			{
				CheckNotDeleted();
				try
				{
					result = XmlConvert.ToDouble(Path(lname).Value.ToString());
				}
				catch
				{
					result = XmlConvert.ToDouble(Path(lname).Value.ToString().Replace(",", "."));
				}
				return result;
			}
			else
			{
				AddNew(aname).Value = XmlConvert.ToString(adefault);
				return adefault;
			}
		}

		public Decimal asDecimal(string aname)
		{
			string lname = aname;
			Decimal result;

			if (DoesPathExist(lname))
			{
				CheckNotDeleted();
				try
				{
					result = XmlConvert.ToDecimal(Path(lname).Value.ToString());
				}
				catch
				{
					result = XmlConvert.ToDecimal(Path(lname).Value.ToString().Replace(",", "."));
				}
				return result;
			}
			else
				throw new ArgumentException("Preference value not found.", aname);
		}

		public Decimal asDecimal(string aname, Decimal adefault)
		{
			string lname = aname;
			Decimal result;

			if (DoesPathExist(lname))
			{
				CheckNotDeleted();
				try
				{
					result = XmlConvert.ToDecimal(Path(lname).Value.ToString());
				}
				catch
				{
					result = XmlConvert.ToDecimal(Path(lname).Value.ToString().Replace(",", "."));
				}
				return result;
			}
			else
			{
				AddNew(aname).Value = XmlConvert.ToString(adefault);
				return adefault;
			}
		}

		/// <summary>
		/// Reverses the setter's XML serialization using the given Type; a missing entry gives an
		/// empty array and therefore null.
		/// </summary>
		public object asObject(string aname, Type objType)
		{
			byte[] lbytes;
			lbytes = asByteArray(aname);
			if (lbytes.Length > 0)
			{
				Stream stream = new MemoryStream(lbytes);

                XmlSerializer serializer = new XmlSerializer(objType);
                object obj = serializer.Deserialize(stream);

                stream.Close();

                return obj;
			}

			return null;
		}

		/// <summary>
		/// A missing path gives an empty array, while an existing value that is not a byte[] gives
		/// null through the as cast.
		/// </summary>
		public byte[] asByteArray(string aname)
		{
			string lname = aname;
			byte[] result;

			if (DoesPathExist(lname))
			{
				CheckNotDeleted();
				result = Path(lname).Value as byte[];
				return result;
			}

			return new byte[0];
		}

		public string[] asStringArray(string aname)
		{
			string lname = aname;
			string[] result;

			if (DoesPathExist(lname))
			{
				CheckNotDeleted();
				result = Path(lname).Value as string[];
				return result;
			}

			return new string[0];
		}

		/// <summary>
		/// Both branches go through the Value setter, so the same type conversion applies whether
		/// the entry exists or is created first.
		/// </summary>
		public void SetValue(string aname, object avalue)
		{
			string lname = aname;

			// Check if the pref has changed before updating
			if (DoesPathExist(lname))
			{
				CheckNotDeleted();
				Path(lname).Value = avalue;
			}
			else
				this.AddNew(lname).Value = avalue;
		}

		/// <summary>
		/// Stores the int as an invariant string instead of a boxed int; asInteger parses either
		/// form.
		/// </summary>
		public void SetInteger(string aname, int avalue)
		{
            SetValue(aname, XmlConvert.ToString(avalue));
        }

        public void SetDouble(string aname, double avalue)
		{
            SetValue(aname, XmlConvert.ToString(avalue));
        }

        public void SetDateTime(string aname, DateTime avalue)
        {
            SetValue(aname, XmlConvert.ToString(avalue, XmlDateTimeSerializationMode.Local));
        }

		/// <summary>
		/// Acts only when the path is missing. Int16, Int64, Single, Decimal and Boolean are turned
		/// into invariant strings here; int, double and DateTime are passed on, and the Value
		/// setter keeps the int boxed and converts the other two.
		/// </summary>
		public void SetDefault(string aname, object avalue)
		{
			if (!DoesPathExist(aname))
			{
				if (avalue is Int32)
				{
					SetValue(aname, (int)avalue);
				}
				else if (avalue is Double)
				{
					SetValue(aname, (Double)avalue);
				}
				else if (avalue is DateTime)
				{
					SetValue(aname, (DateTime)avalue);
				}
				else if (avalue is Int16)
				{
					SetValue(aname, XmlConvert.ToString((Int16)avalue));
				}
				else if (avalue is Int64)
				{
					SetValue(aname, XmlConvert.ToString((Int64)avalue));
				}
				else if (avalue is Single)
				{
					SetValue(aname, XmlConvert.ToString((Single)avalue));
				}
				else if (avalue is Decimal)
				{
					SetValue(aname, XmlConvert.ToString((Decimal)avalue));
				}
                else if (avalue is Boolean)
                {
                    SetValue(aname, XmlConvert.ToString((Boolean)avalue));
                }
				else
				{
					SetValue(aname, avalue);
				}
			}
		}

		/// <summary>
		/// Creates missing nodes and revives deleted ones along the path. Unlike AddNew, it leaves
		/// their change flags unset, so nodes built by a read are not seen as new.
		/// </summary>
		public IPreferenceNode NavigatePath(string aname)
		{
			CheckNotDeleted();
			return GetChildFromPath(aname, true);
		}

		/// <summary>
		/// Counts matches in a first pass to size the array, then fills it in a second. A leaf is
		/// any child with no live children, deleted children included.
		/// </summary>
		public string[] GetValueNames()
		{
			int count = 0;

			// Count the number of leaf entries
			foreach (DictionaryEntry p in _Children)
			{
				if ((p.Value as PreferenceNode).Count == 0)
					count++;
			}

			string[] result = new string[count];
			count = 0;
			foreach (DictionaryEntry p in _Children)
			{
				if ((p.Value as PreferenceNode).Count == 0)
				{
					result[count] = (p.Value as PreferenceNode).Name;
					count++;
				}
			}

			return result;
		}

		/// <summary>
		/// The branch counterpart of GetValueNames: children with at least one live child.
		/// </summary>
		public string[] GetChildrenNames()
		{
			int count = 0;

			// Count the number of children entries
			foreach (DictionaryEntry p in _Children)
			{
				if ((p.Value as PreferenceNode).Count > 0)
					count++;
			}

			string[] result = new string[count];
			count = 0;
			foreach (DictionaryEntry p in _Children)
			{
				if ((p.Value as PreferenceNode).Count > 0)
				{
					result[count] = (p.Value as PreferenceNode).Name;
					count++;
				}
			}

			return result;
		}

		/// <summary>
		/// Clears only this node's flag; stores call it after writing or reading a value.
		/// </summary>
		public void NodeUpdated()
		{
			_HasNewValue = false;
		}

		/// <summary>
		/// Copies live leaf values by reference through AddNew, then recreates each branch and
		/// copies into it recursively. AddNew throws if this node already has a live entry with one
		/// of those names.
		/// </summary>
		public void CopyFrom(IPreferenceNode node)
		{
			string[] names = node.GetValueNames();
			foreach (string s in names)
			{
				if (!node.Child(s).IsDeleted)
				{
					this.AddNew(s, node.Child(s).Value);
				}
			}

			string[] children = node.GetChildrenNames();
			foreach (string s in children)
			{
				PreferenceNode child = (PreferenceNode)this.AddNew(s);
				child.CopyFrom(node.Child(s));
			}
		}

		#endregion Methods

		/// <summary>
		/// Flags this node and every descendant, deleted ones included, so a later store update
		/// visits all of them.
		/// </summary>
		public void SetChanged()
		{
			_HasNewValue = true;
			foreach (DictionaryEntry p in _Children)
			{
				(p.Value as IPreferenceNode).SetChanged();
			}
		}

		#endregion

		#region Private Implementation

		/// <summary>
		/// Obtains the child element based on path. A path is delimited by PATH_SEPARATOR
		/// </summary>
		/// <param name="aname">Path name of the prefernece</param>
		/// <param name="createmissing">Creates the path if it doesn't already exist</param>
		/// <returns>Preference if it exists</returns>
		private IPreferenceNode GetChildFromPath(string aname, Boolean createmissing)
		{
			// Consumes the path one part at a time. Leading or repeated separators are skipped,
			// and ".." moves to the parent: "/a/../b" resolves as this → a → this → b. Going above
			// the root reaches a null parent and ends the walk with null.
			PreferenceNode lchild;
			string lvalue;
			string lnextname;
			int position;

			CheckNotDeleted();
			if (aname == null)
				throw new ArgumentNullException("aname", "Preference name cannot be null");

			lchild = this;
			lvalue = aname;
			lnextname = "";
			while (lvalue != String.Empty && lchild != null)
			{
				// Obtain the next name in the path
				position = lvalue.IndexOf(PATH_SEPARATOR);
				if (position == 0)
				{
					// Remove preceding separator
					lvalue = lvalue.Substring(position + 1);
				}
				else
				{
					if (position == -1)
					{
						lnextname = lvalue;
						lvalue = String.Empty;
					}
					else
					{
						lnextname = lvalue.Substring(0, position);
						lvalue = lvalue.Substring(position + 1);
					}

					// Check for the parent directory
					if (lnextname == "..")
					{
						lchild = lchild.Parent as PreferenceNode;
					}
					else if (lchild.Child(lnextname) == null)
					{
						if (createmissing)
						{
							lchild = new PreferenceNode(lchild, lnextname);
						}
						else
						{
							lchild = null;
						}
					}
					else
					{
						lchild = lchild.Child(lnextname) as PreferenceNode;
						// A deleted node counts as missing unless nodes are being created; in that
						// case it is revived without setting its change flag.
						if (lchild.IsDeleted)
						{
							if (!createmissing)
								lchild = null;
							else
								lchild._IsDeleted = false;
						}
					}
				}
			}
			return lchild;
		}

		private void CheckNotDeleted()
		{
			if (_IsDeleted)
				throw new InvalidOperationException("This node has been removed.");
		}

		private void NotifyChange()
		{
			_HasNewValue = true;
		}

		/// <summary>
		/// Drops one leading separator, trims, then splits, so "/a/b" gives ["a","b"] and "a//b"
		/// gives an empty middle part.
		/// </summary>
		private String[] SplitPath(string apath)
		{
			if (apath.Length > 0 && apath[0] == PATH_SEPARATOR[0])
				apath = apath.Substring(1);

			return apath.Trim().Split(PATH_SEPARATOR[0]);
		}
		#endregion
	}
}
