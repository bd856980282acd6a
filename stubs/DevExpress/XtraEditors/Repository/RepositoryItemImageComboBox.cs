// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Linq;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
  /// <summary>Settings of an image combo box: a value is shown as its item's Description (and image).</summary>
  public class RepositoryItemImageComboBox : RepositoryItemComboBox
  {
    public new ImageComboBoxItemCollection Items { get; } = new ImageComboBoxItemCollection();

    public object SmallImages { get; set; }

    public object LargeImages { get; set; }

    public ShowDropDown ShowDropDown { get; set; } = ShowDropDown.SingleClick;

    internal override bool FormatsValue { get { return true; } }

    internal override string FormatValue( object value, string text )
    {
      ImageComboBoxItem item = Items.GetItem( value );
      return item != null ? item.Description : text;
    }

    internal override System.Collections.IList PickValues()
    {
      return Items.Select( i => i.Value ).ToList();
    }
  }
}
