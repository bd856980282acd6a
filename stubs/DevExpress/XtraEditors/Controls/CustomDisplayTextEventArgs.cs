// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.XtraEditors.Controls
{
  /// <summary>Asks for the text an editor shows for its value; the handler sets DisplayText.</summary>
  public class CustomDisplayTextEventArgs : EventArgs
  {
    public CustomDisplayTextEventArgs( object value, string displayText )
    {
      Value = value;
      DisplayText = displayText;
    }

    public object Value { get; }

    public string DisplayText { get; set; }
  }
}
