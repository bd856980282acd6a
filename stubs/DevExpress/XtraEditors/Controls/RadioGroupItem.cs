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

    private bool _Enabled = true;

    public object Value { get; set; }
    public string Description { get; set; }

    /// <summary>False greys the choice out so that it cannot be chosen.</summary>
    public bool Enabled
    {
      get { return _Enabled; }
      set { _Enabled = value; Changed?.Invoke( this, System.EventArgs.Empty ); }
    }

    internal event System.EventHandler Changed;
  }
}
