/*
 * Writes delimited text rows one field at a time to a TextWriter opened on a file or a stream.
 * Each WriteItem call puts the delimiter before every field except the first on a line, and
 * NewLine ends the row and resets that state. With quoting on, quote characters inside a field
 * become ReplaceChar and, if the no-CR option was given, line breaks are flattened; with quoting
 * off, delimiters inside a field become ReplaceChar. Close or Dispose flushes and closes the
 * writer and makes later Close calls do nothing.
 */
using System;
using System.IO;
using System.Text;

namespace Calnoza.Utils.IO
{
	/// <summary>
  /// Summary description for CSV.
	/// </summary>
	public class CSVWriter : IDisposable
  {
    private TextWriter _TW;
    /// <summary>
    /// Only the five-argument constructor sets this; the other constructors leave it false.
    /// </summary>
    private bool _NoCRInQuotes;
    private bool _UseQuotes = true;
    private char _QuoteChar = '"';
    private char _Delimitor = ',';
    private char _ReplaceChar = '~';
    /// <summary>
    /// True until the first field of a line is written, so no delimiter precedes it; NewLine sets
    /// it back.
    /// </summary>
    private bool _StartLine = true;

    public char QuoteChar
    {
      get { return _QuoteChar; }
      set { _QuoteChar = value; }
    }

    public char Delimitor
    {
      get { return _Delimitor; }
      set { _Delimitor = value; }
    }

    public char ReplaceChar
    {
      get { return _ReplaceChar; }
      set { _ReplaceChar = value; }
    }

    public CSVWriter(string filename, bool useQuotes)
    {
      // Append is false, so an existing file is overwritten.
      _TW = new StreamWriter(filename, false, System.Text.Encoding.Default);
      _UseQuotes = useQuotes;
    }

    public CSVWriter(Stream stream, bool useQuotes, bool noclose)
    {
      // NoCloseStreamWriter flushes on dispose and then calls the base dispose with disposing set
      // to false.
      if (noclose)
        _TW = new NoCloseStreamWriter(stream, UTF8Encoding.UTF8);
      else
        _TW = new StreamWriter(stream, UTF8Encoding.UTF8);
      _UseQuotes = useQuotes;
    }

    public CSVWriter(Stream stream, bool useQuotes, bool noclose, bool noCR, System.Text.Encoding encoding)
    {
      if (noclose)
        _TW = new NoCloseStreamWriter(stream, encoding);
      else
        _TW = new StreamWriter(stream, encoding);
      _UseQuotes = useQuotes;
      _NoCRInQuotes = noCR;
    }

    public void NewLine()
    {
      _TW.WriteLine();
      _StartLine = true;
    }

    public void WriteItem(object item)
    {
      if (item == null)
      {
        WriteItem("");
        return;
      }
      WriteItem(item.ToString());
    }

    public void WriteItem(object item, string fmtString)
    {
      if (item == null)
      {
        WriteItem("");
        return;
      }
      // The item fills placeholder {0}; for example "{0:F2}" with 3.14159 gives "3.14".
      WriteItem(string.Format(fmtString, item));
    }

    public void WriteItem(string item)
    {
      if (!_StartLine)
        _TW.Write(_Delimitor);
      _StartLine = false;
      // A null field is written as an empty field, still wrapped in quotes when quoting is on.
      if (item == null) item = "";
      if (_UseQuotes)
      {
        // With the defaults, a"b followed by CR LF and c becomes "a~b c": the quote turns into ~,
        // LF into a space, and CR is dropped.
        if (_NoCRInQuotes)
          _TW.Write(_QuoteChar.ToString() + item.Replace(_QuoteChar, _ReplaceChar).Replace("\n", " ").Replace("\r", "") + _QuoteChar.ToString());
        else
          _TW.Write(_QuoteChar.ToString() + item.Replace(_QuoteChar, _ReplaceChar) + _QuoteChar.ToString());
      }
      else
        _TW.Write(item.Replace(_Delimitor, _ReplaceChar));
    }

    public void Close()
    {
      // Nulling the writer makes repeated Close or Dispose harmless; WriteItem and NewLine must
      // not be called afterwards.
      if (_TW != null)
      {
        _TW.Flush();
        _TW.Close();
        _TW = null;
      }
    }

    #region IDisposable Members

    public void Dispose()
    {
      Close();
    }

    #endregion
  }
}
