// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.XtraEditors.Controls
{
  /// <summary>Raised when an editor's value was refused: the handler sets the error text shown and what the editor does.</summary>
  public class InvalidValueExceptionEventArgs : EventArgs
  {
    public InvalidValueExceptionEventArgs( string errorText, Exception exception, object value )
    {
      ErrorText = errorText;
      Exception = exception;
      Value = value;
    }

    public string ErrorText { get; set; }

    public Exception Exception { get; }

    public object Value { get; }

    public ExceptionMode ExceptionMode { get; set; } = ExceptionMode.DisplayError;

    public string WindowCaption { get; set; } = "Error";
  }
}
