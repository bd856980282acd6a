namespace Galmevo.SPTunnels.Imports
{
	using System;
	using System.IO;
	using System.Collections;
	using System.Windows.Forms;

	public class SPTextImporterParser
	{
		private ArrayList _Lines;
		/// <summary>
		/// Blank and whitespace-only lines are dropped here, so header counts and row numbers refer
		/// to non-blank lines only.
		/// </summary>
		public SPTextImporterParser(Stream src)
		{
			// load strings from input file
			StreamReader sr = new StreamReader(src);
			_Lines = new ArrayList();


			while (!sr.EndOfStream)
			{
				string line = sr.ReadLine();
				if (line.Trim() != "") _Lines.Add(line);
			}
		}

		private string[] _Header;
		private ArrayList _Rows;
		private int _MaxColumns;
		private SPTextImporterFormat _Format;
		public void Parse(SPTextImporterFormat format)
		{
			int r = 0;
			// read lines from _Lines, and parse into _Rows and _Header

			if (format.Delimiter == "") return;		// crash protection
			_Format = format;
			// Header and data lines are split by position: the first HeaderLines non-blank lines
			// are kept raw, the rest are split into cells.
			_Header = new string[format.HeaderLines];
			_Rows = new ArrayList();
			_MaxColumns = 0;
			foreach (string thisLine in _Lines)
			{
				if (r < format.HeaderLines)
					_Header[r] = thisLine;
				else
				{
					string[] cells = ParseLine(thisLine, format);
					// Rows can be ragged; MaxColumns is the widest, and Cell returns null past a
					// short row's end.
					if (cells.Length > _MaxColumns) _MaxColumns = cells.Length;
					_Rows.Add(cells);
				}
				r = r + 1;
			}
		}

		public string[] Header 
		{
			get{return _Header;}
		}

		public ArrayList Rows
		{
			get{return _Rows;}
		}

		public int MaxColumns
		{
			get{return _MaxColumns;}
		}

		public int MaxRows
		{
			get{return _Rows.Count;}
		}

		public SPTextImporterFormat Format
		{
			get{return _Format;}
		}

		public string Cell(int irow, int icol)
		{
			string[] dataRow = (string[])_Rows[irow];
			if (icol < dataRow.Length)
			{
                return dataRow[icol];
			}
			return null;
		}

		public string Cell(int irow, string colname)
		{
            string[] dataRow = (string[])_Rows[irow];
			int icol = _Format.FindField(colname);
			if (icol == -1)					return null;
			if (icol>=dataRow.Length)		return null;
			return dataRow[icol];
		}

		public string Cell(string[] dataRow, string colname)
		{
			int icol = _Format.FindField(colname);
			if (icol == -1)					return null;
			if (icol>=dataRow.Length)		return null;
			return dataRow[icol];
		}

		/// <summary>
		/// Returns the named cell and every cell after it, e.g. column 3 of a 5-cell row gives 2
		/// cells.
		/// </summary>
		public string[] RemainingCells(string[] dataRow, string colname)
		{
			// returns cells after the first mention of the colname, which includes the colname cell
			int icol = _Format.FindField(colname);
			if (icol == -1)					return null;
			if (icol>=dataRow.Length)		return null;
			string[] rslt = new string[dataRow.Length-icol];
			for(int c=icol; c<dataRow.Length; c++)
				rslt[c-icol] = dataRow[c];
			return rslt;
		}

        // In the case of space delimited, this will deal with consecutive delimiters
        public string[] ParseLine(string line, SPTextImporterFormat format)
        {
            string useDelimiter = format.Delimiter;
            // Runs of spaces collapse to one, e.g. "1   2" becomes "1 2"; leading spaces collapse
            // to one and still make an empty first cell.
            if (useDelimiter == " ")
            {
                string newline = "";
                for (int c = 0; c < line.Length - 1; c++)
                {
                    if (!(line[c] == ' ' && line[c + 1] == ' '))
                        newline = newline + line[c];
                }
                // The loop stops one short so it can look ahead; the last character is added here,
                // and an empty line would throw.
                newline = newline + line[line.Length - 1];
                line = newline;
            }

			ArrayList cells = new ArrayList();
			int i=0;
			while (i != -1 && i < line.Length)
			{
				if (line[i]=='"')
				{
					// quoted string
					int j = line.IndexOf ("\"" + useDelimiter, i+1);
					if (j == -1)
					{     // maybe there is no delimiter after quote, hence -1
						// No closing quote plus delimiter means this is the last cell; strip the
						// final quote only if the line ends with one.
						if (line.LastIndexOf("\"") == line.Length-1)
                        {   // trailing "
							cells.Add(line.Substring(i+1, line.Length-(i+1)-1).Replace("\"\"", "\""));
							break;			// at end of parse
						}
						// quote with no trailing
						cells.Add(line.Substring(i+1).Replace("\"\"", "\""));
						break;
					}
					// quote with delimiter afterwards
					cells.Add(line.Substring(i+1, j-(i+1)).Replace("\"\"", "\""));
					// Skip past the closing quote and the delimiter.
					i = j+1+useDelimiter.Length;
				}
				else
				{
					// unquoted string
					int j = line.IndexOf (useDelimiter, i);
					if (j == -1)
					{
						// one last string, to end of line
						cells.Add(line.Substring(i));
						break;			// at end of parse
					}
					cells.Add(line.Substring(i, j-i));
					i = j+useDelimiter.Length;
				}
            }
            return (string[])cells.ToArray(typeof(string));
        }
    }
}
