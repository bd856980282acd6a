/*
 * Splits delimited text from one or more sources into header lines and data rows, then answers
 * lookups on those rows. A constructor loads raw lines per source, and Parse must run before any
 * row query because it fills _Header, _Rows, _MaxColumns and _Format. Parse sends each non-header
 * line through ParseLine, and the Cell overloads and checks use the stored format's FindField to
 * turn a field type into a column index. Rows may have different lengths, so every lookup checks
 * the index against the row length first.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Galmevo.SPCommon.Imports.Text
{
    public class SPTextImporterParser
    {
        private readonly List<string>[] _Lines;
        private readonly int _NumFiles;
        private string[] _Header;
        private List<string[]> _Rows;
        private int _MaxColumns;
        private SPTextImporterFormat _Format;

        /// <summary>
        /// Keeps every line as given, including blank ones, unlike the stream constructors, which
        /// drop whitespace-only lines.
        /// </summary>
        public SPTextImporterParser(string[] lines)
        {
            _NumFiles = 1;
            _Lines = new[] {new List<string>()};
            foreach (string line in lines)
            {
                _Lines[0].Add(line);
            }
        }

        public SPTextImporterParser(Stream src)
        {
            _NumFiles = 1;
            StreamReader reader = new StreamReader(src);
            _Lines = new[] { new List<string>() };

            while (!reader.EndOfStream)
            {
                string line = reader.ReadLine();
                if (line.Trim() != "")
                {
                    _Lines[0].Add(line);
                }
            }
        }

        public SPTextImporterParser(List<Stream> srcs)
        {
            // Each stream gets its own line list, so Parse can treat the first lines of every
            // source as header lines.
            _NumFiles = srcs.Count;
            _Lines = new List<string>[_NumFiles];
            for (int i = 0; i < srcs.Count; i++)
            {
                _Lines[i] = new List<string>();
                StreamReader reader = new StreamReader(srcs[i]);

                while (!reader.EndOfStream)
                {
                    string line = reader.ReadLine();
                    // ReSharper disable once PossibleNullReferenceException
                    if (line.Trim() != "")
                    {
                        _Lines[i].Add(line);
                    }
                }

            }
        }

        public void Parse(SPTextImporterFormat format)
        {
            int i = 0;

            // An empty delimiter returns at once, leaving results from any earlier Parse in place.
            if (format.Delimiter == "")
            {
                return;
            }

            _Format = format;
            _Header = new string[format.HeaderLines];
            _Rows = new List<string[]>();
            _MaxColumns = 0;

            foreach (List<string> lines in _Lines)
            {
                // The counter restarts for each source, so every file skips its own header lines;
                // a later file's header overwrites the earlier ones in _Header, while rows from
                // all files are appended to one list.
                i = 0;

                // ReSharper disable once LoopCanBeConvertedToQuery
                foreach (string line in lines)
                {
                    if (i < format.HeaderLines)
                    {
                        _Header[i] = line;
                    }
                    else
                    {
                        string[] columns = ParseLine(line, format);
                        if (columns.Length > _MaxColumns)
                        {
                            // Tracks the widest row, e.g. rows of 3, 5 and 4 cells give 5.
                            _MaxColumns = columns.Length;
                        }
                        _Rows.Add(columns);
                    }
                    i++;
                }
            }
        }

        public string[] Header
        {
            get
            {
                return _Header;
            }
        }

        public List<string[]> Rows
        {
            get
            {
                return _Rows;
            }
        }

        public int MaxColumns
        {
            get
            {
                return _MaxColumns;
            }
        }

        public int MaxRows
        {
            get
            {
                return _Rows.Count;
            }
        }

        public SPTextImporterFormat Format
        {
            get
            {
                return _Format;
            }
        }

        /// <summary>
        /// Cells that are missing count as "", so two rows shorter than colNum count as a
        /// duplicate; comparison is case-sensitive and untrimmed.
        /// </summary>
        public bool HasDuplicates(int colNum)
        {
            return _Rows.Select(x => colNum < x.Length ? x[colNum] : "")
                         .GroupBy(n => n)
                         .Any(c => c.Count() > 1);
        }
        /// <summary>
        /// Unlike HasDuplicates, missing or empty cells are dropped before grouping, so only
        /// repeated non-empty values count.
        /// </summary>
        public bool HasDuplicateIDs(int colNum)
        {
            return _Rows.Select(x => colNum < x.Length ? x[colNum] : "")
                        .Where(x => x != "")
                        .GroupBy(n => n)
                        .Any(c => c.Count() > 1);
        }

        public List<string> GetIds(int idCol)
        {
            return _Rows.Select(x => idCol < x.Length ? x[idCol] : "")
                        .Where(x => x != "")
                        .ToList();
        }

        /// <summary>
        /// Returns the trimmed, upper-cased IDs of rows whose RedrillOf cell has text; the list is
        /// empty if the format lacks either field.
        /// </summary>
        public List<string> IDsForRedrills()
        {
            List<string> redrills = new List<string>();
            int idCol = Format.FindField(SPTextImporterFieldType.ID);
            int refCol = Format.FindField(SPTextImporterFieldType.RedrillOf);
            foreach (var x in _Rows)
            {
                if (idCol >= 0 && refCol >= 0 && idCol < x.Length && refCol < x.Length && !string.IsNullOrWhiteSpace(x[refCol]))
                {
                    redrills.Add(x[idCol].Trim().ToUpper());
                }
            }
            return redrills;
        }

        public List<string> HasSelfReference(int idCol, int refCol)
        {
            // Compares ID and reference ignoring case and surrounding spaces, so " h1" referring
            // to "H1 " matches and "H1" is returned.
            return _Rows.Where(x => idCol < x.Length && refCol < x.Length && x[idCol].Trim().ToUpper() == x[refCol].Trim().ToUpper() && x[refCol].Trim() != "")
                        .Select(x => x[idCol].Trim().ToUpper())
                        .ToList();
        }

        /// <summary>
        /// Returns the cell as stored, including whitespace, or null past the row's end.
        /// </summary>
        public string Cell(int irow, int icol)
        {
            string[] dataRow = _Rows[irow];
            if (icol < dataRow.Length)
            {
                return dataRow[icol];
            }
            else
            {
                return null;
            }
        }

        public string Cell(int irow, SPTextImporterFieldType colname)
        {
            string[] dataRow = _Rows[irow];
            int icol = _Format.FindField(colname);
            if (icol == -1 || icol >= dataRow.Length)
            {
                return null;
            }
            else
            {
                return dataRow[icol];
            }
        }

        public bool HasAnyValues(string[] dataRow, SPTextImporterFieldType[] fields)
        {
            foreach (SPTextImporterFieldType col in fields)
            {
                // Cell(string[], field) returns null for whitespace, so whitespace-only cells do
                // not count as values.
                if (!string.IsNullOrWhiteSpace(Cell(dataRow, col)))
                {
                    return true;
                }
            }
            return false;
        }

        public string Cell(string[] dataRow, SPTextImporterFieldType colname)
        {
            int icol = _Format.FindField(colname);
            if (icol == -1 || icol >= dataRow.Length)
            {
                return null;
            }
            else
            {
                // Unlike Cell(int, int), a whitespace-only cell becomes null here.
                if (string.IsNullOrWhiteSpace(dataRow[icol]))
                {
                    return null;
                }
                return dataRow[icol];
            }
        }

        public string Cell(string[] dataRow, int col)
        {
            if (col == -1 || col >= dataRow.Length)
            {
                return null;
            }
            else
            {
                if (string.IsNullOrWhiteSpace(dataRow[col]))
                {
                    return null;
                }
                return dataRow[col];
            }
        }

        public string[] RemainingCells(string[] dataRow, SPTextImporterFieldType colname)
        {
            int icol = _Format.FindField(colname);
            if (icol == -1 || icol >= dataRow.Length)
            {
                return null;
            }
            else
            {
                // Copies from the field's column to the end, e.g. a field at index 2 in a 5-cell
                // row gives 3 cells.
                string[] remainingCells = new string[dataRow.Length - icol];
                for (int i = icol; i < dataRow.Length; i++)
                {
                    remainingCells[i - icol] = dataRow[i];
                }
                return remainingCells;
            }
        }

        public string[] ParseLine(string line, SPTextImporterFormat format)
        {
            if (format.Delimiter == " " && line.Length > 0)
            {
                //This method does not support multiple delimiters, such as "  "
                //  So copy the line but streamline extra whitespace into single whitespace
                string newLine = "";
                for (int i = 0; i < line.Length - 1; i++)
                {
                    // A character is dropped only when it and the next one are both spaces, so
                    // each run keeps its last space: "a  b" becomes "a b". A leading run still
                    // leaves one space, which yields an empty first column.
                    if (line[i] != ' ' || line[i + 1] != ' ')
                    {
                        newLine += line[i].ToString();
                    }
                }
                // The loop stops before the last character, so it is added here unconditionally;
                // empty lines never reach this block.
                newLine += line[line.Length - 1];
                line = newLine;
            }

            System.Collections.ArrayList cols = new System.Collections.ArrayList(); //columns
            int i0 = 0;   //first character of interest

            // When a column ends exactly at the line's end, as in "a,b,", i0 reaches the length
            // and the loop stops, so no empty trailing column is added.
            while (i0 != -1 && i0 < line.Length)
            {
                if (line[i0] == '\"')
                {
                    //Handle legal CSV strings
                    int cendquote = line.IndexOf("\"" + format.Delimiter, i0 + 1);
                    if (cendquote == -1)
                    {
                        // With no closing quote before a delimiter, the rest of the line is one
                        // field, and a final quote is removed if present.
                        if (line.LastIndexOf("\"") == line.Length - 1)
                        {
                            // Doubled quotes inside a quoted field become single quotes.
                            cols.Add(line.Substring(i0 + 1, line.Length - i0 - 1 - 1).Replace("\"\"", "\""));
                            break;
                        }
                        else
                        {
                            cols.Add(line.Substring(i0 + 1).Replace("\"\"", "\""));
                            break;
                        }
                    }
                    else
                    {
                        cols.Add(line.Substring(i0 + 1, cendquote - i0 - 1).Replace("\"\"", "\""));
                        i0 = cendquote + 1 + format.Delimiter.Length;
                    }
                }
                else
                {
                    //Standard non-quoted strings
                    int i = line.IndexOf(format.Delimiter, i0);
                    if (i == -1)
                    {
                        cols.Add(line.Substring(i0));
                        break;
                    }
                    else
                    {
                        cols.Add(line.Substring(i0, i - i0));
                        i0 = i + format.Delimiter.Length;
                    }
                }
            }

            return (string[])cols.ToArray(typeof(string));
        }

        private class RowComparer : System.Collections.IComparer
        {
            private readonly int _Col;

            public RowComparer(int col)
            {
                _Col = col;
            }

            int System.Collections.IComparer.Compare(object a, object b)
            {
                // Rows whose cell in _Col is null or empty sort before rows with text, since false
                // compares below true; rows with text in that cell compare equal to each other.
                bool aBlank = !string.IsNullOrEmpty(((string[])a)[_Col]);
                bool bBlank = !string.IsNullOrEmpty(((string[])b)[_Col]);

                return aBlank.CompareTo(bBlank);
            }
        }
    }
}
