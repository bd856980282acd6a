// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraEditors.Controls
{
  /// <summary>An item of an image combo box: the value, the text shown for it, and the index of its image.</summary>
  public class ImageComboBoxItem
  {
    public ImageComboBoxItem() : this( "", null, -1 ) { }

    public ImageComboBoxItem( string description, object value, int imageIndex )
    {
      Description = description ?? "";
      Value = value;
      ImageIndex = imageIndex;
    }

    public ImageComboBoxItem( string description, object value ) : this( description, value, -1 ) { }

    public string Description { get; set; }

    public object Value { get; set; }

    public int ImageIndex { get; set; }

    public override string ToString() { return Description; }
  }
}
