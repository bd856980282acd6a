using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Text;

namespace Calnoza.WinForms
{
    /// <summary>
    /// TextWriter that sends console-style output to a TextBox from any thread, marshalling through
    /// Invoke when required.
    /// </summary>
    public class TextBoxStreamWriter : TextWriter
    {
        private TextBox _output = null;
        private string _indent = "";

        #region Constructors
        public TextBoxStreamWriter( TextBox output )
        {
            this._output = output;
        }

        /// <summary>
        /// Uses the first TextBox directly inside the control. If there is none, writes are dropped.
        /// </summary>
        public TextBoxStreamWriter( Control memoEdit )
        {
            _output = InternalTextBox( memoEdit );
        }
        #endregion

        #region Properties
        public string Indent
        {
            get
            {
                return _indent;
            }
            set
            {
                _indent = value;
            }
        }
        #endregion

        #region Public Helper Methods
        /// <summary>
        /// Find the first text box directly contained in a control.
        /// </summary>
        /// <returns>The internal text box or null if not found.</returns>
        static public TextBox InternalTextBox( Control control )
        {
            if ( control == null ) return null;

            return control.Controls.OfType<TextBox>().FirstOrDefault();
        }
        #endregion

        public override void WriteLine( string value )
        {
            // A null or empty value writes nothing, not even a line break.
            if ( _output != null && !string.IsNullOrEmpty( value ) )
            {
                string nl = '\n'.ToString();
                // Each newline inside the value is followed by the indent, and the line ends with
                // NewLine plus indent so the next write starts indented. "a\nb" with indent "  "
                // becomes "a\n  b\r\n  ".
                string output = value.ToString().Replace( nl, nl + _indent ) + Environment.NewLine + _indent;

                Action appendTextDelegate = () =>
                {
                    _output.AppendText( output );
                };

                if ( _output.InvokeRequired )
                {
                    _output.Invoke( appendTextDelegate );
                }
                else
                {
                    appendTextDelegate();
                }
            }
            // Repaints the box during long synchronous output.
            if ( _output != null && !_output.InvokeRequired ) _output.Update();
        }

        /// <summary>
        /// Inherited Write(string) and Write(char[]) overloads arrive here one character at a time,
        /// so each character is marshalled and repainted separately.
        /// </summary>
        public override void Write( char value )
        {
            base.Write( value );
            if ( _output != null )
            {
                string output = value.ToString();
                // Only '\n' adds the indent, so "\r\n" puts the indent after the full line break.
                if ( value == '\n' ) output = output + _indent;

                Action appendTextDelegate = () =>
                {
                    _output.AppendText( output );
                };

                if ( _output.InvokeRequired )
                {
                    _output.Invoke( appendTextDelegate );
                }
                else
                {
                    appendTextDelegate();
                }
            }
            if ( _output != null && !_output.InvokeRequired ) _output.Update();
        }

        public override Encoding Encoding
        {
            get { return Encoding.UTF8; }
        }
    }
}
