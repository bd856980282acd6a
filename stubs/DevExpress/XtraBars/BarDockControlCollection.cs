// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Collections.Generic;

namespace DevExpress.XtraBars
{
  /// <summary>The dock controls of a BarManager; a bar added later is placed in the one of its side.</summary>
  public class BarDockControlCollection : List<BarDockControl>
  {
    private readonly BarManager _Manager;

    public BarDockControlCollection( BarManager manager )
    {
      _Manager = manager;
    }

    public new void Add( BarDockControl control )
    {
      base.Add( control );
      control.Manager = _Manager;
    }
  }
}
