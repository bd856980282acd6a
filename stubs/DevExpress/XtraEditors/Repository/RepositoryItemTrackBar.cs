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

    /// <summary>Steps of the arrow keys, of PageUp/PageDown, and the spacing of the ticks.</summary>
    public int SmallChange { get; set; } = 1;
    public int LargeChange { get; set; } = 5;
    public int TickFrequency { get; set; } = 1;

    /// <summary>Appearance of the tick labels.</summary>
    public DevExpress.Utils.AppearanceObject LabelAppearance { get; } = new DevExpress.Utils.AppearanceObject();
  }
}
