using System;
using System.Collections;

namespace Calnoza.Utils
{
	public class StringListException : ApplicationException
	{
		public StringListException(string message)
			: base(message)
		{
		}
	}


	/// <summary>
	/// StringList is a binary array of UTF chars used for marshalled string data.
	/// The structure is
	///		item (0x0D 0x0A) item
	///		where item is either name=value or a name itself
	/// 
	/// If this list is initialsed as a single string then it is read only.
	/// It can be written and read as one string. The parser will build an internal
	/// string that is a list of the names and values.
	/// </summary>
	public class StringList : IEnumerable
	{
		/// <summary>
		/// Items are separated by CRLF. Each item is either "name=value" or a bare name.
		/// </summary>
		private const string ELEMENTSEPARATOR = "\r\n";
		private const char NAMEVALUESEPARATOR = '=';

		/// <summary>
		/// The text representing the list. Setting the text to a real value
		/// forces the list into read-only mode.
		/// </summary>
		public string Text
		{
			get
			{
				if (_Text == null)
					return "";

				string ret = "";
				foreach (string s in _Text)
					ret += s + ELEMENTSEPARATOR;	// Put CRLF on each string

				// Drops the final separator so the text parses back unchanged, for example
				// ["a","b"] gives "a\r\nb".
				if (ret.EndsWith(ELEMENTSEPARATOR))
					ret = ret.Remove(ret.Length - ELEMENTSEPARATOR.Length);

				return ret;
			}
			set
			{
				// Splitting removes empty entries, so "a\r\n\r\nb" gives two items. A null value
				// throws.
				if (value == "")
					_Text = new string[] { };
				else
					_Text = value.Split(new string[] { ELEMENTSEPARATOR },
										StringSplitOptions.RemoveEmptyEntries);
			}
		}

		public StringList(string s)
		{
			this.Text = s;
		}

		#region IEnumerable Members

		public IEnumerator GetEnumerator()
		{
			CheckInitialised();
			foreach (string s in _Text)
				yield return s;
		}

		#endregion

		public int Length
		{
			get
			{
				return _Text.Length;
			}
		}

		public string ByIndex(int i)
		{
			return _Text[i];
		}

		public void ReplaceString(int i, string s)
		{
			_Text[i] = s;
		}

		public IEnumerator Names()
		{
			CheckInitialised();
			foreach (string s in _Text)
			{
				// An item that starts with '=' or has no '=' yields an empty name.
				int idx = s.IndexOf(NAMEVALUESEPARATOR);
				if (idx <= 0)
					yield return "";
				else
				{
					string sretnm = s.Substring(0, idx);
					yield return sretnm;
				}
			}
		}

		public int IndexOfName(string aname)
		{
			CheckInitialised();
			int pos = 0;

			foreach (string s in _Text)
			{
				int idx = s.IndexOf(NAMEVALUESEPARATOR);
				// Items without '=' are skipped but still counted, so the result matches ByIndex.
				// The first case-sensitive match wins.
				if (idx != -1)
				{
					string sname = s.Substring(0, idx);
					if (sname == aname)
						return pos;
				}

				pos++;
			}
			return -1;
		}

		public void AddString(string astring)
		{
			CheckInitialised();
			// Each add copies the whole array.
			Array.Resize(ref _Text, _Text.Length + 1);
			_Text[_Text.GetUpperBound(0)] = astring;
		}

		public void AddString(string aname, string avalue)
		{
			// Nothing is escaped. AddString("a=b","c") stores "a=b=c", which later reads back as
			// name "a" and value "b=c".
			AddString(aname + NAMEVALUESEPARATOR + avalue);
		}

		public string NameByIndex(int i)
		{
			string s = _Text[i];
			// An item with no '=' has no name.
			int pos = s.IndexOf(NAMEVALUESEPARATOR);
			if (pos == -1)
				return "";
			return s.Substring(0, pos);
		}

		public string ValueByIndex(int i)
		{
			string s = _Text[i];
			// With no '=', pos is -1 and the whole item is returned.
			int pos = s.IndexOf(NAMEVALUESEPARATOR);
			return s.Substring(pos + 1);
		}

		public string Values(string aname)
		{
			CheckInitialised();

			// Returns the first match. It also returns "" for both a missing name and an empty
			// value.
			foreach (string s in _Text)
			{
				int idx = s.IndexOf(NAMEVALUESEPARATOR);
				if (idx != -1)
				{
					string sname = s.Substring(0, idx);
					if (sname.Equals(aname))
						return s.Substring(idx + 1);
				}
			}
			return "";
		}

		public static string NameFromString(string s)
		{
			int idx = s.IndexOf(NAMEVALUESEPARATOR);
			// An item with no '=' counts as having no name.
			if (idx == -1)
				return "";
			return s.Substring(0, idx);
		}

		public static string ValueFromString(string s)
		{
			int idx = s.IndexOf(NAMEVALUESEPARATOR);
			if (idx == -1)
				return "";
			return s.Substring(idx + 1);
		}

		public void Clear()
		{
			_Text = new string[] { };
		}

		private void CheckInitialised()
		{
			if (_Text == null)
				throw new StringListException("StringList text not initialised");
		}

		private string[] _Text;

	}
}
