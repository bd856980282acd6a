using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Calnoza.Utils.IO
{
  /// <summary>
  /// Reads delimited text a line at a time. Fields may be enclosed in double quotes; a quoted
  /// field may hold delimiters and line breaks, and a doubled quote inside it stands for one quote.
  /// </summary>
  public class CSVReader : IDisposable
  {
    private TextReader _TR;
    private char _Delimiter = ',';
    private const char QuoteChar = '"';

    public CSVReader(string filename)
    {
      _TR = new StreamReader(filename, true);
    }

    public CSVReader(string filename, Encoding encoding)
    {
      _TR = new StreamReader(filename, encoding, true);
    }

    public char Delimiter
    {
      get { return _Delimiter; }
      set { _Delimiter = value; }
    }

    /// <summary>
    /// True when no more lines can be read.
    /// </summary>
    public bool EOF
    {
      get { return _TR.Peek() < 0; }
    }

    /// <summary>
    /// Returns the next raw line, or null at the end of the file.
    /// </summary>
    public string GetLine()
    {
      return _TR.ReadLine();
    }

    public void SkipLines(int count)
    {
      for (int i = 0; i < count; i++)
      {
        if (_TR.ReadLine() == null)
          break;
      }
    }

    /// <summary>
    /// Returns the fields of the next line (none for a blank line), or null at the end of the file.
    /// </summary>
    public string[] GetCSVLine()
    {
      string line = _TR.ReadLine();
      if (line == null)
        return null;
      if (line.Length == 0)
        return new string[0];

      var fields = new List<string>();
      var field = new StringBuilder();
      bool inQuotes = false;
      bool wasQuoted = false;
      int i = 0;
      while (true)
      {
        if (i >= line.Length)
        {
          if (!inQuotes)
            break;
          // A quoted field goes on over the line break.
          string next = _TR.ReadLine();
          if (next == null)
            throw new CSVReaderException("Unterminated quoted field at the end of the file.");
          field.Append(Environment.NewLine);
          line = next;
          i = 0;
          continue;
        }
        char c = line[i];
        if (inQuotes)
        {
          if (c == QuoteChar)
          {
            if (i + 1 < line.Length && line[i + 1] == QuoteChar)
            {
              field.Append(QuoteChar);
              i++;
            }
            else
              inQuotes = false;
          }
          else
            field.Append(c);
        }
        else if (c == _Delimiter)
        {
          fields.Add(wasQuoted ? field.ToString() : field.ToString().Trim());
          field.Length = 0;
          wasQuoted = false;
        }
        else if (c == QuoteChar && field.ToString().Trim().Length == 0 && !wasQuoted)
        {
          field.Length = 0;
          inQuotes = true;
          wasQuoted = true;
        }
        else if (!wasQuoted)
          field.Append(c);
        i++;
      }
      fields.Add(wasQuoted ? field.ToString() : field.ToString().Trim());
      return fields.ToArray();
    }

    public void Close()
    {
      if (_TR != null)
      {
        _TR.Close();
        _TR = null;
      }
    }

    public void Dispose()
    {
      Close();
    }
  }
}
