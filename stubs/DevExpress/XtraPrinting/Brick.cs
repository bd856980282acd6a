// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Collections;
using System.Drawing;

namespace DevExpress.XtraPrinting
{
  /// <summary>
  /// A brick of a document: Rect is its place in the area it was drawn in, in document units (1/300 inch);
  /// Draw paints it on a page's Graphics whose unit is the document unit.
  /// </summary>
  public class Brick : IBrick
  {
    public RectangleF Rect { get; set; }

    public object Value { get; set; }

    public virtual Hashtable GetProperties() { return new Hashtable(); }

    /// <summary>Sets properties by name from rows of (name, value).</summary>
    public void SetProperties( object[,] properties )
    {
      for( int i = 0; i < properties.GetLength( 0 ); i++ ) SetProperty( (string)properties[i, 0], properties[i, 1] );
    }

    public void SetProperties( Hashtable properties )
    {
      foreach( DictionaryEntry e in properties ) SetProperty( (string)e.Key, e.Value );
    }

    private void SetProperty( string name, object value )
    {
      System.Reflection.PropertyInfo p = GetType().GetProperty( name );
      if( p != null && p.CanWrite ) p.SetValue( this, value, null );
    }

    public virtual void Draw( Graphics gr, RectangleF rect ) { }
  }
}
