using System;
using System.Text;
using System.IO;
using System.Windows.Forms;

namespace Calnoza.WinForms
{
  /// <summary>
  /// Writes to a TextBox and updates it to ensure visibility. Stream is UTF-8 confirming.
  /// </summary>
  public class TextBoxStreamWriter : TextWriter
  {
    // Declarations
    private TextBox _output = null;
    private string _indent = "";

    /// <summary>
    /// Ctor. The memo edit should be an actual TextBox on a DevExpress.XtraEditors.MemoEdit or other special
    /// DevExpress control with an embedded text box.
    /// </summary>
    /// <param name="memoEdit">Type should be some DevExpress GroupControl, etc.</param>
    public TextBoxStreamWriter(Control memoEdit)
    {
      _output = InternalTextBox(memoEdit);
    }

    /// <summary>
    /// Returns the TextBox from a container control like a DevExpress MemoEdit
    /// </summary>
    public static TextBox InternalTextBox(Control control)
    {
      // Looks only at direct children and takes the first TextBox. With none, or with a null
      // control, the writer ignores all output.
      return control != null ? System.Linq.Enumerable.FirstOrDefault<TextBox>(System.Linq.Enumerable.OfType<TextBox>(control.Controls)) : null;
    }

    /// <summary>
    /// Ctor. TextBox is where text gets written
    /// </summary>
    public TextBoxStreamWriter(TextBox output)
    {
      _output = output;
    }

    /// <summary>
    /// Sets or gets the string used as the indent when text written to the stream.
    /// </summary>
    public string Indent
    {
      get { return _indent; }
      set { _indent = value; }
    }

    /// <summary>
    /// Write a string to the stream and ensure that the added text is visible in the 
    /// text box used as the output destination.
    /// </summary>
    /// <param name="value">String object to write.</param>
    public override void WriteLine(string value)
    {
      // Null or empty text writes nothing, not even the line break.
      if (_output != null && !string.IsNullOrEmpty(value))
      {
        string t = '\n'.ToString();
        // Each '\n' in the text is followed by the indent, and the line ends with a newline plus
        // the indent so the next write starts indented. With indent "  ", "a\nb" becomes "a\n  b",
        // then a newline, then "  ".
        string output = value.ToString().Replace(t, t + _indent) + Environment.NewLine + _indent;
        Action action = () => { _output.AppendText(output); };

        if (_output.InvokeRequired)
        {
          // Invoke blocks the writing thread until the UI thread has appended the text.
          _output.Invoke(action);
        }
        else
        {
          action();
        }
      }

      // Attempt to make it more responsive during heavy tasks
      if (_output != null && !_output.InvokeRequired) _output.Update();
    }

    /// <summary>
    /// Write a char to the stream and ensure that the added text is visible in the 
    /// text box used as the output destination.
    /// </summary>
    /// <param name="value">Char object to write.</param>
    public override void Write(char value)
    {
      base.Write(value);
      if (_output != null)
      {
        string output = value.ToString();
        // TextWriter sends Write(string) and its other inherited overloads through here one
        // character at a time, so each character costs its own Invoke and repaint.
        if (value == '\n')
        {
          output += _indent;
        }
        Action action = () => { _output.AppendText(output); };

        if (_output.InvokeRequired)
        {
          _output.Invoke(action);
        }
        else
        {
          action();
        }
      }

      // Attempt to make it more responsive during heavy tasks
      if (_output != null && !_output.InvokeRequired) _output.Update();
    }

    /// <summary>
    /// Used to define the encoding format for the stream. UTF-8
    /// </summary>
    public override Encoding Encoding
    {
      // The encoding is only reported to callers; text reaches the TextBox as strings and is never
      // encoded.
      get { return Encoding.UTF8; }
    }
  }
}
