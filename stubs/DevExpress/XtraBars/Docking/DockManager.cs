// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils.Menu;

namespace DevExpress.XtraBars.Docking
{
  /// <summary>Owns the dock panels of a form; raises Sizing when one of them is resized.</summary>
  public class DockManager : Component, ISupportInitialize
  {
    public event SizingEventHandler Sizing;

    public DockManager()
    {
      RootPanels = new DockPanelCollection( this );
    }

    public DockManager( IContainer container ) : this()
    {
      container?.Add( this );
    }

    public ContainerControl Form { get; set; }

    public BarAndDockingController Controller { get; set; }

    public IDXMenuManager MenuManager { get; set; }

    public AutoHideContainerCollection AutoHideContainers { get; } = new AutoHideContainerCollection();

    public DockPanelCollection RootPanels { get; }

    /// <summary>All the panels of the manager.</summary>
    public DockPanelCollection Panels { get { return RootPanels; } }

    /// <summary>Docks a panel at a side of the manager's form and takes it into the manager.</summary>
    public DockPanel AddPanel( DockingStyle dock, DockPanel panel )
    {
      RootPanels.Add( panel );
      panel.Dock = dock;
      if( Form != null && panel.Parent != Form ) Form.Controls.Add( panel );
      return panel;
    }

    /// <summary>Ends initialization now: puts each panel not yet on the form there.</summary>
    public void ForceInitialize()
    {
      if( Form == null ) return;
      foreach( DockPanel panel in RootPanels ) if( panel.Parent == null ) Form.Controls.Add( panel );
    }

    internal void RaiseSizing( DockPanel panel )
    {
      Sizing?.Invoke( this, new SizingEventArgs( panel, panel.Size ) );
    }

    public void BeginInit() { }

    public void EndInit() { }
  }
}
