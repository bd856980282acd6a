// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraEditors.Controls
{
  /// <summary>One choice of a RadioGroup: the value it stands for and the text shown.</summary>
  public class RadioGroupItem
  {
    public RadioGroupItem() { }

    public RadioGroupItem( object value, string description )
    {
      Value = value;
      Description = description;
    }

    public object Value { get; set; }
    public string Description { get; set; }
  }
}
