// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.Utils
{
  /// <summary>A format for showing a value: its kind and its .NET format string.</summary>
  public class FormatInfo
  {
    public FormatType FormatType { get; set; }

    public string FormatString { get; set; } = "";

    /// <summary>The value as text in this format.</summary>
    public string GetDisplayText( object value )
    {
      if( value == null ) return "";
      if( FormatType != FormatType.None && !string.IsNullOrEmpty( FormatString ) && value is IFormattable )
        return ( (IFormattable)value ).ToString( FormatString, null );
      return value.ToString();
    }
  }
}
