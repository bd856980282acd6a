// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;

namespace DevExpress.Drawing
{
  /// <summary>Reads and writes a DXFont as the text FontConverter uses ("Tahoma, 8.25pt, style=Bold"), as a form's resources store it.</summary>
  public class DXFontConverter : TypeConverter
  {
    public override bool CanConvertFrom( ITypeDescriptorContext context, Type sourceType )
    {
      return sourceType == typeof( string ) || base.CanConvertFrom( context, sourceType );
    }

    public override bool CanConvertTo( ITypeDescriptorContext context, Type destinationType )
    {
      return destinationType == typeof( string ) || base.CanConvertTo( context, destinationType );
    }

    public override object ConvertFrom( ITypeDescriptorContext context, CultureInfo culture, object value )
    {
      if( value is string s ) return new DXFont( (Font)new FontConverter().ConvertFrom( context, culture, s ) );
      return base.ConvertFrom( context, culture, value );
    }

    public override object ConvertTo( ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType )
    {
      if( destinationType == typeof( string ) && value is DXFont f ) return new FontConverter().ConvertTo( context, culture, f.Font, typeof( string ) );
      return base.ConvertTo( context, culture, value, destinationType );
    }
  }
}
