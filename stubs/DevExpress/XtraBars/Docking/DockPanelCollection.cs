// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Collections.Generic;

namespace DevExpress.XtraBars.Docking
{
  /// <summary>Dock panels of a manager; a panel added is given the manager.</summary>
  public class DockPanelCollection : List<DockPanel>
  {
    private readonly DockManager _Manager;

    private readonly bool _Hides;

    public DockPanelCollection( DockManager manager ) : this( manager, false ) { }

    /// <summary>With hides set, the collection of hidden panels: each panel added is hidden and becomes a panel of the manager.</summary>
    internal DockPanelCollection( DockManager manager, bool hides )
    {
      _Manager = manager;
      _Hides = hides;
    }

    public new void Add( DockPanel panel )
    {
      if( Contains( panel ) ) return;
      base.Add( panel );
      if( _Manager != null ) panel.DockManager = _Manager;
      if( !_Hides ) return;
      panel.Visibility = DockVisibility.Hidden;
      _Manager?.RootPanels.Add( panel );
    }

    public new void AddRange( IEnumerable<DockPanel> panels )
    {
      foreach( DockPanel panel in panels ) Add( panel );
    }
  }
}
