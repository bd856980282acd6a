// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.XtraEditors
{
  /// <summary>Asks for the text a list item is shown with; the handler sets DisplayText.</summary>
  public class CustomItemDisplayTextEventArgs : EventArgs
  {
    public CustomItemDisplayTextEventArgs( object item, string displayText )
    {
      Item = item;
      Value = item;
      DisplayText = displayText;
    }

    public object Item { get; }

    public object Value { get; }

    public string DisplayText { get; set; }
  }
}
