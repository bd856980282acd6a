// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Collections.ObjectModel;
using System.Linq;

namespace DevExpress.XtraEditors.Controls
{
  /// <summary>The items of an image combo box.</summary>
  public class ImageComboBoxItemCollection : Collection<ImageComboBoxItem>
  {
    public void AddRange( ImageComboBoxItem[] items )
    {
      foreach( ImageComboBoxItem i in items ) Add( i );
    }

    /// <summary>The item holding a value, or null.</summary>
    public ImageComboBoxItem GetItem( object value )
    {
      return this.FirstOrDefault( i => Equals( i.Value, value ) );
    }
  }
}
