using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Text;
using System.Xml;
using Calnoza.Utils.IO;

namespace Calnoza.Utils
{
	/// <summary>
	/// StringListExt provides a string key/value pair which acts like a regular Dictionary. However
	/// Besides having the facility to treat values as the string list, by setting the Text property this
	/// has the ability to be serialized as a string list or treated like a regular list where the value can
	/// be indexed by the key.
	/// </summary>
	[XSerializable]
	[XmlRoot("StringKeyList")]
	public class StringKeyList : Dictionary<string, string>, IXmlSerializable, IEnumerable<string>, IEnumerable, IEnumerable<KeyValuePair<string, string>>
	{
		/// <summary>
		/// Provide the text containing the list. Use the Clear method and the text property
		/// to perform full set of StringList functions but commit lazy programming.
		/// The regular AddString will add if list already contained.
		/// </summary>
		public string Text
		{
			get
			{
				return ToString();
			}

			set
			{
				// Clear must come first, because AddString uses Dictionary.Add, which throws
				// ArgumentException on a duplicate key.
				Clear();
				AddString(value);
			}
		}

		private char _PairDelimit = ';';
		private char _ValueDelimit = '=';


		public StringKeyList() { }

		public StringKeyList(char valueSeperator, char pairDelimitor)
		{
			_PairDelimit = pairDelimitor;
			_ValueDelimit = valueSeperator;
		}

		public StringKeyList(string data)
		{
			AddString(data);
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();

			bool first = true;
			foreach (KeyValuePair<string, string> kvp in (Dictionary<string, string>)this)
			{
				if (!first)
					sb.Append(_PairDelimit);
				// Delimiters inside a key or value become spaces, so the text parses back into the
				// same number of pairs. For example, key "a=b" with value "c;d" is written as "a
				// b=c d".
				string nm = kvp.Key.Replace(_PairDelimit, ' ').Replace(_ValueDelimit, ' ');
				string vl = kvp.Value.Replace(_PairDelimit, ' ').Replace(_ValueDelimit, ' ');

				sb.Append(nm);
				sb.Append(_ValueDelimit);
				sb.Append(vl);

				first = false;
			}

			return sb.ToString();
		}

		public void AddString(string astr)
		{
			// Null input throws. Blank or whitespace-only input adds nothing.
			if (astr.Trim().Length == 0)
				return;

			string[] pairs = astr.Split(_PairDelimit);
			foreach (string s in pairs)
			{
				string[] fields;
				fields = s.Split(_ValueDelimit);
				// A segment without exactly one value delimiter keeps only its key, with an empty
				// value, so "a=b=c" stores key "a" with value "". An empty segment adds key "", so
				// two empty segments throw on the duplicate key.
				if (fields.Length == 2)
					Add(fields[0].Trim(), fields[1].Trim());
				else
					Add(fields[0].Trim(), "");
			}

		}

		#region IXmlSerializable Members

		/// <summary>
		/// This is used by xml deserialization which requires a default constructor
		/// but not needed here because string list is constructed beforehand.
		/// </summary>
		/// <returns></returns>
		public System.Xml.Schema.XmlSchema GetSchema()
		{
			return null;
		}

		public void ReadXml(System.Xml.XmlReader reader)
		{
			// The reader must be an XmlExtendedReader. The cast gives null for any other reader,
			// and the next line then throws.
			XmlExtendedReader xr = reader as XmlExtendedReader;

			xr.MoveToContent();

			while (xr.NodeType != XmlNodeType.EndElement || xr.LocalName != "StringKeyList")
			{
				if (xr.NodeType == XmlNodeType.Element && xr.LocalName == "KVP")
				{
					// Pairs are added with Add, so a repeated Key attribute throws.
					this.Add(xr.GetAttribute("Key"), xr.GetAttribute("Val"));

					xr.Read();
					xr.MoveToContent();
				}
				else
					xr.Read();
			}
		}

		public void WriteXml(System.Xml.XmlWriter writer)
		{
			// The writer must be an XmlExtendedWriter. The cast gives null otherwise.
			XmlExtendedWriter xw = writer as XmlExtendedWriter;

			foreach (KeyValuePair<string, string> kvp in (Dictionary<string, string>)this)
			{
				xw.WriteStartElement("KVP");
				xw.WriteAttributeString("Key", kvp.Key);
				xw.WriteAttributeString("Val", kvp.Value);
				xw.WriteEndElement();
			}
		}

		#endregion

		#region IEnumerable<string> Members

		/// <summary>
		/// Hides Dictionary's enumerator, so foreach over a StringKeyList yields "key=value"
		/// strings rather than pairs. Only the value delimiter is replaced here.
		/// </summary>
		public new IEnumerator<string> GetEnumerator()
		{
			foreach (KeyValuePair<string, string> kvp in (Dictionary<string, string>)this)
			{
				yield return kvp.Key.Replace(_ValueDelimit, ' ') + _ValueDelimit.ToString() + kvp.Value.Replace(_ValueDelimit, ' ');
			}
		}

		#endregion

		#region IEnumerable<KeyValuePair<string,string>> Members

		IEnumerator<KeyValuePair<string, string>> IEnumerable<KeyValuePair<string, string>>.GetEnumerator()
		{
			// Boxes the base dictionary's enumerator so that code typed as a pair sequence still
			// receives KeyValuePair items.
			return base.GetEnumerator() as IEnumerator<KeyValuePair<string, string>>;
		}

		#endregion

		#region IEnumerable Members

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		#endregion
	}
}
