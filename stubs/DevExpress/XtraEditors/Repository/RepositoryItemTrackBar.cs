// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraEditors.Repository
{
  /// <summary>Settings of a TrackBarControl: the range of its value.</summary>
  public class RepositoryItemTrackBar : RepositoryItem
  {
    private int _Minimum;
    private int _Maximum = 10;

    public int Minimum
    {
      get { return _Minimum; }
      set { _Minimum = value; OnPropertiesChanged(); }
    }

    public int Maximum
    {
      get { return _Maximum; }
      set { _Maximum = value; OnPropertiesChanged(); }
    }
  }
}
