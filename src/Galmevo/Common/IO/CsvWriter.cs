/*
 * Serialises a DataTable as comma-separated text to a file, a string or any TextWriter. Every
 * overload ends in the six-argument WriteToStream and fills missing arguments with the invariant
 * culture and Unix line endings; the file overloads also default to UTF-8. WriteToStream writes an
 * optional caption row, then one line per DataRow. It formats double, DateTime and decimal values
 * with the given culture and quotes a field when quoteAll is set or when the field holds a quote,
 * comma, CR or LF. Every line, the last one included, ends with the chosen terminator.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Data;
using System.Globalization;

namespace Galmevo.Common.IO
{
    public static class CsvWriter
    {
        /// <summary>
        /// Chooses the record terminator that NewLineString returns: "\r\n" for Windows and "\n"
        /// for Unix.
        /// </summary>
        public enum NewLineStyle
        {
            Windows,
            Unix
        }

        public static void WriteToFile(string path, DataTable table, bool writeHeader, bool quoteAll)
        {
            WriteToFile(path, table, writeHeader, quoteAll, Encoding.UTF8, CultureInfo.InvariantCulture, NewLineStyle.Unix);
        }
        
        public static void WriteToFile(string path, DataTable table, bool writeHeader, bool quoteAll, CultureInfo cultureInfo)
        {
            WriteToFile(path, table, writeHeader, quoteAll, Encoding.UTF8, cultureInfo, NewLineStyle.Unix);
        }

        public static void WriteToFile(string path, DataTable table, bool writeHeader, bool quoteAll, Encoding encoding)
        {
            WriteToFile(path, table, writeHeader, quoteAll, encoding, CultureInfo.InvariantCulture, NewLineStyle.Unix);
        }

        public static void WriteToFile(string path, DataTable table, bool writeHeader, bool quoteAll, Encoding encoding, CultureInfo cultureInfo)
        {
            WriteToFile(path, table, writeHeader, quoteAll, encoding, cultureInfo, NewLineStyle.Unix);
        }

        /// <summary>
        /// FileMode.Create overwrites any existing file at path, and disposing the StreamWriter
        /// flushes buffered text before the stream closes. With Encoding.UTF8 the StreamWriter
        /// writes a byte order mark at the start of the file.
        /// </summary>
        public static void WriteToFile(string path, DataTable table, bool writeHeader, bool quoteAll, Encoding encoding, CultureInfo cultureInfo, NewLineStyle newLineStyle)
        {
            using (var fs = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                using (var sw = new StreamWriter(fs, encoding))
                {
                    WriteToStream(sw, table, writeHeader, quoteAll, cultureInfo, newLineStyle);
                }
            }
        }

        public static string WriteToString(DataTable table, bool writeHeader, bool quoteAll)
        {
            return WriteToString(table, writeHeader, quoteAll, CultureInfo.InvariantCulture, NewLineStyle.Unix);
        }

        public static string WriteToString(DataTable table, bool writeHeader, bool quoteAll, CultureInfo cultureInfo)
        {
            return WriteToString(table, writeHeader, quoteAll, cultureInfo, NewLineStyle.Unix);
        }
                
        /// <summary>
        /// Builds the whole CSV in memory. A table with no columns yields an empty string, because
        /// neither the header loop nor the row loop writes anything.
        /// </summary>
        public static string WriteToString(DataTable table, bool writeHeader, bool quoteAll, CultureInfo cultureInfo, NewLineStyle newLineStyle)
        {
            var sw = new StringWriter();
            WriteToStream(sw, table, writeHeader, quoteAll, cultureInfo, newLineStyle);
            return sw.ToString();
        }

        public static void WriteToStream(TextWriter stream, DataTable table, bool writeHeader, bool quoteAll)
        {
            WriteToStream(stream, table, writeHeader, quoteAll, CultureInfo.InvariantCulture, NewLineStyle.Unix);
        }

        public static void WriteToStream(TextWriter stream, DataTable table, bool writeHeader, bool quoteAll, CultureInfo cultureInfo)
        {
            WriteToStream(stream, table, writeHeader, quoteAll, cultureInfo, NewLineStyle.Unix);
        }

        public static void WriteToStream(TextWriter stream, DataTable table, bool writeHeader, bool quoteAll, CultureInfo cultureInfo, NewLineStyle newLineStyle)
        {
            // Write Header
            if (writeHeader)
            {
                for (int dataColumnIndex = 0; dataColumnIndex < table.Columns.Count; dataColumnIndex++)
                {
                    // Uses Caption rather than ColumnName. A DataColumn's caption is its name
                    // unless it has been set separately.
                    WriteHeaderItem(stream, table.Columns[dataColumnIndex].Caption, quoteAll);
                    
                    // Prints out a delimeter if this isn't the last item, otherwise a newline.
                    if (dataColumnIndex < table.Columns.Count - 1)
                        stream.Write(',');
                    else
                        stream.Write(NewLineString(newLineStyle));
                }
            }

            // Write data body
            foreach (var row in table.Rows.Cast<DataRow>())
            {
                for (int dataColumnIndex = 0; dataColumnIndex < table.Columns.Count; dataColumnIndex++)
                {
                    // The column's declared DataType, not the runtime type of the value, decides
                    // which formatting branch runs.
                    var type = table.Columns[dataColumnIndex].DataType;
                    var item = row[dataColumnIndex];

                    // Stays null for null or DBNull. That leaves an empty field between the
                    // commas, unquoted even when quoteAll is set.
                    string asString = null;
                    if (item != null && item != DBNull.Value)
                    {
                        if (type == typeof(double))
                        {
                            // The culture can introduce commas: 1.5 under de-DE becomes 1,5, which
                            // the check below then wraps in quotes.
                            asString = ((double)item).ToString(cultureInfo);
                        }
                        else if (type == typeof(DateTime))
                        {
                            asString = ((DateTime)item).ToString(cultureInfo);
                        }
                        else if (type == typeof(decimal))
                        {
                            asString = ((decimal)item).ToString(cultureInfo);
                        }
                        else
                        {
                            // Any other type, such as int or float, uses its own ToString, and
                            // cultureInfo has no effect on it.
                            asString = item.ToString();
                        }
                    }

                    if (asString != null)
	                {
                        // Embedded quotes are doubled inside the wrapping quotes, so He said "hi"
                        // is written as "He said ""hi""". An empty string is not null, so under
                        // quoteAll it is written as "".
                        if (quoteAll || asString.IndexOfAny("\",\n\r".ToCharArray()) > -1)
                            stream.Write("\"" + asString.Replace("\"", "\"\"") + "\"");
                        else
                            stream.Write(asString);
	                }

                    // Prints out a delimeter if this isn't the last item, otherwise a newline.
                    if (dataColumnIndex < table.Columns.Count - 1)
                        stream.Write(',');
                    else
                        stream.Write(NewLineString(newLineStyle));
                }
            }
        }

        /// <summary>
        /// Applies the same quoting rule as data fields. A null caption writes nothing, which
        /// leaves only the delimiter or line end for that column.
        /// </summary>
        private static void WriteHeaderItem(TextWriter stream, string item, bool quoteAll)
        {
            if (item == null)
                return;
            
            var itemStr = item.ToString();
            if (quoteAll || itemStr.IndexOfAny("\",\n\r".ToCharArray()) > -1)
                stream.Write("\"" + itemStr.Replace("\"", "\"\"") + "\"");
            else
                stream.Write(itemStr);
        }

        /// <summary>
        /// Any value outside the two defined members, such as an integer cast to NewLineStyle,
        /// falls back to "\n".
        /// </summary>
        private static string NewLineString(NewLineStyle newLineStyle)
        {
            switch (newLineStyle)
            {
                case NewLineStyle.Windows:
                    return "\r\n";
                case NewLineStyle.Unix:
                    return "\n";
                default:
                    return "\n";
            }
        }

        
    }
}
