// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraBars
{
  /// <summary>Layout settings of a BarManager; LayoutVersion is the manager's.</summary>
  public class BarManagerOptionsLayout
  {
    private readonly BarManager _Manager;

    public BarManagerOptionsLayout( BarManager manager )
    {
      _Manager = manager;
    }

    /// <summary>The version written with a saved layout (the manager's LayoutVersion).</summary>
    public string LayoutVersion
    {
      get { return _Manager.LayoutVersion; }
      set { _Manager.LayoutVersion = value; }
    }
  }
}
