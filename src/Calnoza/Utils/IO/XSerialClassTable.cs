using System;
using System.Collections.Generic;

namespace Calnoza.Utils.IO
{
	/// <summary>
	/// Maps class full names to pairs of assembly name and xml tag
	/// </summary>
	public class XSerialClassTable
	{
		/// <summary>
		/// Nested class defining structure of the class table entries
		/// </summary>
		public class ClassTableEntry
		{
			/// <summary>
			/// The assembly containing the class
			/// </summary>
			public string AssemblyName
			{
				get; set;
			}

			/// <summary>
			/// The full name of the class
			/// </summary>
			public string ClassFullName
			{
				get; set;
			}

			/// <summary>
			/// The XML tag for the class
			/// </summary>
			public string XmlRootName
			{
				get; set;
			}

			/// <summary>
			/// Constructor
			/// </summary>
			/// <param name="assemblyName">The assembly containing the class</param>
			/// <param name="classFullName">The full name of the class</param>
			/// <param name="xmlRootname">The XML tag for the class</param>
			public ClassTableEntry(string assemblyName, string classFullName, string xmlRootname)
			{
				AssemblyName = assemblyName;
				ClassFullName = classFullName;
				XmlRootName = xmlRootname;
			}
		}

		/// <summary>
		/// Table of all the classes that are useful to the serdes mechanism
		/// </summary>
		Dictionary<string, ClassTableEntry> _ClassTable = new Dictionary<string, ClassTableEntry>();

		/// <summary>
		/// Map from the XML name back to the class
		/// </summary>
		Dictionary<string, ClassTableEntry> _XmlRootTable = new Dictionary<string, ClassTableEntry>();

		/// <summary>
		/// Add an entry into the abbreviated class table
		/// </summary>
		public void Add(string assemblyName, string classFullName, string xmlRootName)
		{
			ClassTableEntry aClassTableEntry = new ClassTableEntry(assemblyName, classFullName, xmlRootName);
			// A duplicate class name is silently ignored, and the first registration is kept even
			// when its assembly or tag differs.
			if (_ClassTable.ContainsKey(classFullName))
			{
				// Already there - this is normal for partial classes
				return;
			}

			_ClassTable.Add(classFullName, aClassTableEntry);
			// A tag already used by another class throws. By then the class entry has been added,
			// so the first map holds an entry that the reverse map lacks.
			if (_XmlRootTable.ContainsKey(xmlRootName))
			{
				throw new ArgumentException(
					String.Format("Attempt to register duplicate XSerialize classes with" +
                                  " same Xml local names {0}", xmlRootName));
			}
			_XmlRootTable.Add(xmlRootName, aClassTableEntry);
		}

		/// <summary>
		/// Return the XML Tag used for the supplied Class name
		/// </summary>
		public string GetXmlRootName(string aClassName)
		{
			ClassTableEntry aClassTableEntry;
			// Returns null for an unregistered class instead of throwing.
			if (_ClassTable.TryGetValue(aClassName, out aClassTableEntry))
			{
				return aClassTableEntry.XmlRootName;
			}
			return null;
		}

		/// <summary>
		/// Return the entry given the XML Tag
		/// </summary>
		public ClassTableEntry GetClassInfo(string aXmlRootName)
		{
			ClassTableEntry aClassTableEntry;
			if (_XmlRootTable.TryGetValue(aXmlRootName, out aClassTableEntry))
			{
				return aClassTableEntry;
			}
			return null;
		}
	}
}
