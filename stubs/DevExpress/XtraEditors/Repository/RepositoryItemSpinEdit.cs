// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraEditors.Repository
{
  /// <summary>Settings of a SpinEdit: the range and step of its value.</summary>
  public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
  {
    private decimal _MinValue;
    private decimal _MaxValue;
    private decimal _Increment = 1;
    private bool _IsFloatValue = true;

    public decimal MinValue
    {
      get { return _MinValue; }
      set { _MinValue = value; OnPropertiesChanged(); }
    }

    public decimal MaxValue
    {
      get { return _MaxValue; }
      set { _MaxValue = value; OnPropertiesChanged(); }
    }

    public decimal Increment
    {
      get { return _Increment; }
      set { _Increment = value; OnPropertiesChanged(); }
    }

    public bool IsFloatValue
    {
      get { return _IsFloatValue; }
      set { _IsFloatValue = value; OnPropertiesChanged(); }
    }
  }
}
