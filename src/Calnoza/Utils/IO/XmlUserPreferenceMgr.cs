using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;

namespace Calnoza.Utils.IO
{
	/// <summary>
	/// Preference manager that stores machine and user preferences in XML files.
	/// </summary>
	public class XmlUserPreferenceMgr : PreferenceMgr
	{
		/// <summary>
		/// Constructor taking information about the app.
		/// </summary>
		/// <param name="company"> The name of the company.</param>
		/// <param name="appname"> The name of the application.</param>
		/// <param name="version"> The version of the application.</param>
		public XmlUserPreferenceMgr(string company, string appname, string version)
		{
			_Company = company;
			_Application = appname;
			_Version = version;
			// A non-empty version adds a subfolder, giving the layout
			// Company\App\Version\config.xml.
			if (!string.IsNullOrEmpty(version))
			{
				_Application = _Application + "\\" + version;
			}

			_MachineDocument = new XmlDocument();
			_UserDocument = new XmlDocument();

			// 260 is the MAX_PATH buffer size this shell call expects. The success result is not
			// checked, so a failed call produces a path starting with "\".
			int buffer_size = 260;
			StringBuilder buffer = new StringBuilder(buffer_size);
			bool is_success = SHGetSpecialFolderPath(
				IntPtr.Zero,
				buffer,
				CSIDL_COMMON_APPDATA,
				true);
			_MachineFilename = buffer.ToString() + "\\" + _Company +
				"\\" + _Application + "\\" + "config.xml";
			// The buffer is cleared so the second call does not append to the first path.
			buffer.Length = 0;

			is_success = SHGetSpecialFolderPath(
				IntPtr.Zero,
				buffer,
				CSIDL_LOCAL_APPDATA,
				true);
			_UserFilename = buffer.ToString() + "\\" + _Company +
				"\\" + _Application + "\\" + "config.xml";

			// The two top-level children, "Machine" and "User", are what the "/Machine" and
			// "/User" path prefixes refer to.
			_RootNode.AddNew("Machine");
			_RootNode.AddNew("User");
		}

		/// <summary>
		/// Constructor taking a source PreferenceMgr that will get copied into this PreferenceMgr,
		/// as well as information about the app.
		/// </summary>
		/// <param name="company"> The name of the company.</param>
		/// <param name="appname"> The name of the application.</param>
		/// <param name="version"> The version of the application.</param>
		/// <param name="source"> The source to copy from.</param>
		public XmlUserPreferenceMgr(IPreferenceMgr source, string company, string appname, string version):
			this(company, appname, version)
		{
			// The documents are created before copying, so any writes during CopyFrom find a root
			// "Preferences" element.
			CreateXmlDocument();
			CopyFrom(source);
		}

		/// <summary>
		/// Utility function to clear out all Preferences.
		/// </summary>
		public override void InternalClearAll()
		{
			base.InternalClearAll();

			// The files are overwritten with empty documents only once a user file name has been
			// set.
			if (!string.IsNullOrEmpty(_UserFilename))
			{
				CreateXmlDocument();
				Directory.CreateDirectory(Path.GetDirectoryName(_UserFilename));
				_UserDocument.Save(_UserFilename);
				Directory.CreateDirectory(Path.GetDirectoryName(_MachineFilename));
				_MachineDocument.Save(_MachineFilename);
			}
		}

		/// <summary>
		/// Read all Preferences from the store
		/// </summary>
		public override void InternalReadStore()
		{
			if (File.Exists(_MachineFilename))
			{
				try
				{
					_MachineDocument.Load(_MachineFilename);
					if (_MachineDocument.DocumentElement != null)
					{
						ReadSubTree(_MachineDocument.DocumentElement, _RootNode);
					}
				}
				catch (Exception)
				{
					// Force an unknown XML schema back into the known XML schema
					_MachineDocument = new XmlDocument();
					_MachineDocument.AppendChild(_MachineDocument.CreateNode(XmlNodeType.XmlDeclaration, "", ""));
					_MachineDocument.AppendChild(_MachineDocument.CreateElement("", "Preferences", ""));
				}
			}
			else
			{
				_MachineDocument = new XmlDocument();
				_MachineDocument.AppendChild(_MachineDocument.CreateNode(XmlNodeType.XmlDeclaration, "", ""));
				_MachineDocument.AppendChild(_MachineDocument.CreateElement("", "Preferences", ""));
			}

			if (File.Exists(_UserFilename))
			{
				try
				{
					_UserDocument.Load(_UserFilename);
					if (_UserDocument.DocumentElement != null)
					{
						ReadSubTree(_UserDocument.DocumentElement, _RootNode);
					}
				}
				catch (Exception)
				{
					// Force an unknown XML schema back into the known XML schema
					_UserDocument = new XmlDocument();
					_UserDocument.AppendChild(_UserDocument.CreateNode(XmlNodeType.XmlDeclaration, "", ""));
					_UserDocument.AppendChild(_UserDocument.CreateElement("", "Preferences", ""));
				}
			}
			else
			{
				_UserDocument = new XmlDocument();
				_UserDocument.AppendChild(_UserDocument.CreateNode(XmlNodeType.XmlDeclaration, "", ""));
				_UserDocument.AppendChild(_UserDocument.CreateElement("", "Preferences", ""));
			} // else
		}

		/// <summary>
		/// Write all Preferences to the store
		/// </summary>
		public override void InternalUpdateStore()
		{
			// Each side is saved only when its in-memory subtree has children. Nulling the
			// document makes GetXmlNode build a fresh empty one, and SetChanged forces every value
			// to be written again, so the file is rebuilt entirely from the tree instead of
			// merging with what was loaded.
			if (_RootNode["User"].Count > 0)
			{
				_UserDocument = null;
				_RootNode["User"].SetChanged();
				InternalUpdateStore("User");
			}

			if (_RootNode["Machine"].Count > 0)
			{
				_MachineDocument = null;
				_RootNode["Machine"].SetChanged();
				InternalUpdateStore("Machine");
			}
		}

		/// <summary>
		/// Implements functionality specific to the store in order to refresh a specific
		/// preference node, denoted by the path argument.
		/// </summary>
		/// <param name="path">The path to read from.</param>
		public override void InternalReadStore(string path)
		{
			IPreferenceNode node = _RootNode.NavigatePath(path);

			if (node != null)
			{
				XmlNode xmlnode = GetXmlNode(path);
				ReadSubTree(xmlnode, node);
			}
		}

		/// <summary>
		/// Implements functionality specific to the store in order to retrieve a specific
		/// preference node, denoted by the path argument, directly from the store.
		/// The node argument is the node retrieved from the store and returned for the calling function.
		/// </summary>
		/// <param name="path">The path to read from.</param>
		/// <param name="node">The node at the path.</param>
		public override void InternalReadStore(string path, out PreferenceNode node)
		{
			// The detached node is filled from the XML alone, and GetXmlNode creates any missing
			// elements along the way.
			node = new PreferenceNode(null, "");

			XmlNode xmlnode = GetXmlNode(path);
			ReadSubTree(xmlnode, node);
		}

		/// <summary>
		/// Implements functionality specific to the store in order to update a specific
		/// preference node, denoted by the path argument.
		/// </summary>
		/// <param name="path">The path to write to.</param>

		public override void InternalUpdateStore(string path)
		{
			IPreferenceNode node = _RootNode.NavigatePath(path);
			// The path is normalized to a leading "/" after NavigatePath has been called but
			// before GetXmlNode and the prefix checks. "User/x" therefore becomes "/User/x", which
			// selects the user document.
			if (!path.StartsWith("/"))
			{
				path = "/" + path;
			}

			if ((node != null) && (node.Count > 0))
			{
				try
				{
					UpdateSubTree(GetXmlNode(path), node);

					string TmpFile;
					// A path of "/" writes both files. "/User..." writes only the user file, and
					// anything else goes to the machine file only when it starts with "/Machine".
					if ((path.StartsWith("/User")) || (path == "/"))
					{
						string Dir = Path.GetDirectoryName(_UserFilename);
						if (!Directory.Exists(Dir))
						{
							Directory.CreateDirectory(Dir);
						}

						// The document is written to a temp file first, and only then is the old
						// file deleted and the temp file moved into place. A failed save therefore
						// leaves the previous config.xml intact, though a failure between the
						// delete and the move leaves no file.
						TmpFile = Path.GetTempFileName();

						_UserDocument.Save(TmpFile);
						if (File.Exists(_UserFilename))
						{
							File.Delete(_UserFilename);
						}

						File.Move(TmpFile, _UserFilename);
					}

					if ((path.StartsWith("/Machine")) || (path == "/"))
					{
						string Dir = Path.GetDirectoryName(_MachineFilename);
						if (!Directory.Exists(Dir))
						{
							Directory.CreateDirectory(Dir);
						}

						TmpFile = Path.GetTempFileName();

						_MachineDocument.Save(TmpFile);
						if (File.Exists(_MachineFilename))
						{
							File.Delete(_MachineFilename);
						}

						File.Move(TmpFile, _MachineFilename);
					}
				}
				catch (Exception ex)
				{
					LogFile.Instance.Log(LogLevel.Exception, "Failed to write preference file: " + ex.Message);
				}
			}
		}

		/// <summary>
		/// This function instantiates the PreferenceMgr singleton with the type of this class.
		/// </summary>
		/// <param name="company">The name of the company for which the application was written.</param>
		/// <param name="application">The name of the application.</param>
		/// <param name="version">The version number of the application.</param>
		public static void Initialize(string company, string application, string version)
		{
			PreferenceMgr.SetInstance(new XmlUserPreferenceMgr(company, application, version));
			// The store is read right away, so preferences are loaded as soon as the instance is
			// set.
			PreferenceMgr.Instance.InternalReadStore();
		}

		#region Private

		// Private member variables
		private XmlDocument _MachineDocument;
		private string _MachineFilename;
		private XmlDocument _UserDocument;
		private string _UserFilename;

		// Private members
		/// <summary>
		/// Reads a subtree of definitions from the supplied XML node into the aNode subtree
		/// </summary>
		/// <param name="xmlNode">The node of the xmlDocument to start reading from</param>
		/// <param name="aNode">The node of our internal tree to start writing to</param>
		private void ReadSubTree(XmlNode xmlNode, IPreferenceNode aNode)
		{
			// Read in all the definitions for aNode
			string[] valuenames = GetNodeNames(xmlNode, "Value");

			foreach (string definitionname in valuenames)
			{
				// Each "Value" element found is stored at the matching path, and NodeUpdated is
				// called on it after the value is set.
				aNode.NavigatePath(definitionname).Value = GetValue(xmlNode, definitionname);
				aNode.NavigatePath(definitionname).NodeUpdated();
			}

			// And now read in subordinate nodes
			string[] nodenames = GetNodeNames(xmlNode, "Node");

			foreach (string childname in nodenames)
			{
				// Child names are trimmed for the tree lookup. The XML element is taken from the
				// current XML node by its stored name.
				if (!aNode.DoesChildExist(childname.Trim()))
				{
					aNode.AddNew(childname.Trim());
				}
				ReadSubTree(FindNamedNode(childname, xmlNode), aNode.Child(childname.Trim()));
			}
		}

		/// <summary>
		/// Update subordinate nodes created and update existing ones.
		/// </summary>
		/// <param name="xmlNode">The node of the xmlDocument to start from.</param>
		/// <param name="aNode">The node of our internal tree to start at.</param>
		private void UpdateSubTree(XmlNode xmlNode, IPreferenceNode aNode)
		{
			XmlDocument xmlDocument;

			// Any path not under "/User" is written into the machine document.
			if (aNode.PathString.StartsWith("/User"))
			{
				xmlDocument = _UserDocument;
			}
			else
			{
				xmlDocument = _MachineDocument;
			}

			string[] valuenames = aNode.GetValueNames();
			foreach (string valuename in valuenames)
			{
				IPreferenceNode value = aNode.Child(valuename);
				if (value.IsChanged)
				{
					//  Delete child nodes that have been deleted.
					if (value.IsDeleted)
					{
						XmlNode nodevalue = FindNamedValue(valuename, xmlNode);
						if (nodevalue != null)
						{
							xmlNode.RemoveChild(nodevalue);
						}
					}
					// update child nodes that have been changed but not deleted
					else
					{
						// otherwise update
						XmlNode nodevalue = FindNamedValue(valuename, xmlNode);
						if (nodevalue == null)
						{
							nodevalue = xmlDocument.CreateNode(XmlNodeType.Element, "Value", "");
							XmlAttribute nodeattr = xmlDocument.CreateAttribute("name");
							nodeattr.Value = valuename;
							nodevalue.Attributes.Append(nodeattr);
							nodeattr = xmlDocument.CreateAttribute("type");
							nodeattr.Value = "string";
							nodevalue.Attributes.Append(nodeattr);
							xmlNode.AppendChild(nodevalue);
						}

						string typename = "string";
						if (value.Value is string)
						{
							nodevalue.InnerText = value.Value.ToString();
						}
						else if (value.Value is int)
						{
							nodevalue.InnerText = XmlConvert.ToString((int)value.Value);
							typename = "int";
						}
						else if (value.Value == null)
						{
							nodevalue.InnerText = "";
							typename = "null";
						}
						else if (value.Value is string[])
						{
							string[] valstrary = value.Value as string[];
							// A string array is encoded as its count followed by each element,
							// each ending with '|'. "&" is doubled and "|" becomes a single "&",
							// and null elements are written as empty. For example {"a|b", null}
							// becomes "2|a&b||".
							StringBuilder sb = new StringBuilder(valstrary.Length.ToString());
							sb.Append('|');
							foreach (string s in valstrary)
							{
								string ns;
								if (s == null)
								{
									ns = "";
								}
								else
								{
									ns = s;
								}
								// The escaping order matters. Doubling "&" before turning "|" into
								// "&" keeps the two cases distinct for ParseAmpersands.
								ns = ns.Replace("&", "&&");
								ns = ns.Replace("|", "&");
								sb.Append(ns);
								sb.Append('|');
							}
							nodevalue.InnerText = sb.ToString();
							typename = "string[]";
						}
						else if (value.Value is byte[])
						{
							nodevalue.InnerText = Convert.ToBase64String(value.Value as byte[]);
							typename = "byte[]";
						}
						else if (value.Value is double)
						{
							// Doubles, decimals and all other types are stored with type
							// "unknown". GetValue reads an unknown type back as its raw text, so
							// these values come back as strings, not their original types.
							nodevalue.InnerText = XmlConvert.ToString((double)value.Value);
							typename = "unknown";
						}
						else if (value.Value is decimal)
						{
							nodevalue.InnerText = XmlConvert.ToString((decimal)value.Value);
							typename = "unknown";
						}
						else
						{
							nodevalue.InnerText = value.Value.ToString();
							typename = "unknown";
						}

						nodevalue.Attributes["type"].Value = typename;
					}
					value.NodeUpdated();
				}
			}

			string[] nodenames = aNode.GetChildrenNames();
			foreach (string nodename in nodenames)
			{
				// A child is removed only when it is both deleted and changed, and only if the
				// XML has an element of that name.
				if (aNode.Child(nodename).IsDeleted && aNode.Child(nodename).IsChanged)
				{
					XmlNode nodedeleted = FindNamedNode(nodename, xmlNode);
					if (nodedeleted != null)
					{
						xmlNode.RemoveChild(nodedeleted);
					}
				}
				else
				{
					XmlNode nodechild = object.ReferenceEquals(aNode, _RootNode) ? GetXmlNode(aNode.Child(nodename).PathString) : FindNamedNode(nodename, xmlNode);
					if (nodechild == null)
					{
						nodechild = xmlDocument.CreateElement("Node");
						XmlAttribute nodeattr = xmlDocument.CreateAttribute("name");
						nodeattr.Value = nodename;
						nodechild.Attributes.Append(nodeattr);
						xmlNode.AppendChild(nodechild);
					}
					UpdateSubTree(nodechild, aNode.Child(nodename));
				}
			}
		}

		/// <summary>
		/// Find the XMLNode representing the path.  Create any missing nodes.
		/// </summary>
		/// <param name="path">The path to search for.</param>
		/// <returns>The node</returns>
		private XmlNode GetXmlNode(string path)
		{
			XmlDocument xmlDoc;

			// Only paths that begin with "/User" select the user document. All other paths,
			// including ones without a leading "/", go to the machine document.
			if (path.StartsWith("/User"))
			{
				if (_UserDocument == null)
				{
					_UserDocument = new XmlDocument();
					_UserDocument.AppendChild(_UserDocument.CreateNode(XmlNodeType.XmlDeclaration, "", ""));
					_UserDocument.AppendChild(_UserDocument.CreateElement("", "Preferences", ""));
				}

				xmlDoc = _UserDocument;
			}
			else
			{
				if (_MachineDocument == null)
				{
					_MachineDocument = new XmlDocument();
					_MachineDocument.AppendChild(_MachineDocument.CreateNode(XmlNodeType.XmlDeclaration, "", ""));
					_MachineDocument.AppendChild(_MachineDocument.CreateElement("", "Preferences", ""));
				}

				xmlDoc = _MachineDocument;
			}

			XmlNode node = xmlDoc.DocumentElement;

			string tmppath = "";
			string tmpnode = "";
			// One leading separator is stripped. Each remaining segment is matched to a "Node"
			// element with that name attribute, and missing segments are created, so this never
			// returns null.
			if ((path.Length > 0) && (path.IndexOf(PreferenceNode.PATH_SEPARATOR) == 0))
			{
				tmppath = path.Substring(PreferenceNode.PATH_SEPARATOR.Length);
			}
			else
			{
				tmppath = path;
			}

			while (tmppath != string.Empty)
			{
				int pathindex = tmppath.IndexOf(PreferenceNode.PATH_SEPARATOR);
				if (pathindex == -1)
				{
					tmpnode = tmppath;
					tmppath = string.Empty;
				}
				else
				{
					tmpnode = tmppath.Substring(0, pathindex);
					tmppath = tmppath.Substring(pathindex + 1);
				}

				XmlNode oldnode = FindNamedNode(tmpnode, node);
				if (oldnode == null)
				{
					oldnode = xmlDoc.CreateElement("Node");
					XmlAttribute nodeattr = xmlDoc.CreateAttribute("name");
					nodeattr.Value = tmpnode;
					oldnode.Attributes.Append(nodeattr);
					node.AppendChild(oldnode);
					node = oldnode;
				}
				else
				{
					node = oldnode;
				}
			}

			return node;
		}

		/// <summary>
		/// Get the names of the named child nodes of the requested type.
		/// </summary>
		/// <param name="node">The node to search.</param>
		/// <param name="nodeName">The name of the node type.</param>
		/// <returns>The names of the matching child nodes.</returns>
		private string[] GetNodeNames(XmlNode node, string nodeName)
		{
			// The first pass only counts elements so the array can be sized. Elements of the right
			// name but with no "name" attribute are skipped in both passes, so the two counts
			// agree.
			int index = 0;
			foreach (XmlNode child in node.ChildNodes)
			{
				if (child.LocalName == nodeName)
				{
					if (child.Attributes["name"] != null)
					{
						index++;
					}
				}
			}

			string[] childnames = new string[index];

			index = 0;
			foreach (XmlNode child in node.ChildNodes)
			{
				if (child.LocalName == nodeName)
				{
					if (child.Attributes["name"] != null)
					{
						childnames[index] = child.Attributes["name"].Value;
						index++;
					}
				}
			}

			return childnames;
		}

		/// <summary>
		/// Find a node by name.
		/// </summary>
		/// <param name="name">The name of the node.</param>
		/// <param name="node">The node to search.</param>
		/// <returns>The node found, or null otherwise.</returns>
		private XmlNode FindNamedNode(string name, XmlNode node)
		{
			XmlNode found = null;
			foreach (XmlNode child in node.ChildNodes)
			{
				// The first matching element wins, so duplicate names in the file are never
				// reached.
				if ((child.LocalName == "Node") && (child.Attributes["name"] != null) && (child.Attributes["name"].Value == name))
				{
					found = child;
					break;
				}
			}
			return found;
		}

		/// <summary>
		/// Find a value node of the same name.
		/// </summary>
		/// <param name="name">The name of the node.</param>
		/// <param name="node">The node to search.</param>
		/// <returns>The node found, or null otherwise.</returns>
		private XmlNode FindNamedValue(string name, XmlNode node)
		{
			XmlNode found = null;
			foreach (XmlNode child in node.ChildNodes)
			{
				if ((child.LocalName == "Value") && (child.Attributes["name"] != null) && (child.Attributes["name"].Value == name))
				{
					found = child;
					break;
				}
			}
			return found;
		}

		/// <summary>
		/// Get the value of a named value node
		/// </summary>
		/// <param name="name">The name of the node.</param>
		/// <param name="node">The node to search.</param>
		/// <returns>The value of the node, or null.</returns>
		private object GetValue(XmlNode node, string name)
		{
			object value = null;

			foreach (XmlNode child in node.ChildNodes)
			{
				if ((child.LocalName == "Value") && (child.Attributes["name"] != null) && (child.Attributes["name"].Value == name))
				{
					// A missing type attribute is treated like an unknown type and returns the
					// inner text as a string.
					string typename = "Unknown";
					if (child.Attributes["type"] != null)
					{
						typename = child.Attributes["type"].Value;
					}

					if (typename == "string")
					{
						value = child.InnerText;
						break;
					}
					else if (typename == "int")
					{
						value = XmlConvert.ToInt32(child.InnerText);
						break;
					}
					else if (typename == "byte[]")
					{
						value = Convert.FromBase64String(child.InnerText);
						break;
					}
					else if (typename == "string[]")
					{
						// Splitting the encoded array on '|' always leaves a trailing empty piece.
						// "2|a|b|" gives 4 pieces, so when the count is 2 the piece count is one
						// more than numstrings + 1.
						string[] values = child.InnerText.Split('|');
						int numstrings = 0;
						// An unparsable count leaves numstrings at 0, which yields an empty array.
						int.TryParse(values[0], out numstrings);
						// The decode branch runs whenever the count is below 1 or differs from the
						// number of pieces minus one. Only when the count equals pieces minus one
						// is an empty array returned.
						if ((numstrings < 1) || (numstrings != (values.Length - 1)))
						{
							// string array should always have too many '|' in it
							value = new string[numstrings];
							for (int i = 0; i < numstrings; i++)
							{
								(value as string[])[i] = ParseAmpersands(values[i + 1]);
							}
							break;
						}
						else
						{
							return new string[0];
						}
					}
					else
					{
						value = child.InnerText;
						break;
					}
				}
			}

			return value;
		}

		/// <summary>
		/// Parse all &amp;&amp; tags into single &amp; tags and
		/// all single ampersands into | tags.
		/// </summary>
		private string ParseAmpersands(string input)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < input.Length; i++)
			{
				// "&&" decodes to "&", and a lone "&" decodes back to "|", reversing the escaping
				// done in UpdateSubTree.
				if ((input[i] == '&') && (i < (input.Length - 1)) && (input[i + 1] == '&'))
				{
					sb.Append('&');
					i++;
				}
				else if (input[i] == '&')
				{
					sb.Append('|');
				}
				else
				{
					sb.Append(input[i]);
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// Create a new document object with the correct schema.
		/// </summary>
		private void CreateXmlDocument()
		{
			_MachineDocument = new XmlDocument();
			_MachineDocument.AppendChild(_MachineDocument.CreateNode(XmlNodeType.XmlDeclaration, "", ""));
			_MachineDocument.AppendChild(_MachineDocument.CreateElement("", "Preferences", ""));
			_UserDocument = new XmlDocument();
			_UserDocument.AppendChild(_UserDocument.CreateNode(XmlNodeType.XmlDeclaration, "", ""));
			_UserDocument.AppendChild(_UserDocument.CreateElement("", "Preferences", ""));

		}

		// Defined in the SHGetSpecialFolderPath function in shlobj.h .
		const int CSIDL_LOCAL_APPDATA = 0x001C;
		const int CSIDL_COMMON_APPDATA = 0x0023;

		/// <summary>
		/// Gets a protected system directory by its CSIDL value (Environment.SpecialFolder carries
		/// the same values), so that it also runs where shell32 is absent.
		/// </summary>
		internal static bool SHGetSpecialFolderPath(IntPtr hwndOwner,
			StringBuilder lpszPath, int nFolder, bool fCreate)
		{
			lpszPath.Append(Environment.GetFolderPath((Environment.SpecialFolder)nFolder,
				fCreate ? Environment.SpecialFolderOption.Create : Environment.SpecialFolderOption.None));
			return lpszPath.Length > 0;
		}
		#endregion
	}
}
