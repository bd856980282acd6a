// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Collections.Generic;

namespace DevExpress.XtraBars.Docking
{
  /// <summary>Dock panels of a manager; a panel added is given the manager.</summary>
  public class DockPanelCollection : List<DockPanel>
  {
    private readonly DockManager _Manager;

    public DockPanelCollection( DockManager manager )
    {
      _Manager = manager;
    }

    public new void Add( DockPanel panel )
    {
      if( Contains( panel ) ) return;
      base.Add( panel );
      if( _Manager != null ) panel.DockManager = _Manager;
    }

    public new void AddRange( IEnumerable<DockPanel> panels )
    {
      foreach( DockPanel panel in panels ) Add( panel );
    }
  }
}
