// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.ComponentModel;
using DevExpress.LookAndFeel;

namespace DevExpress.XtraBars
{
  /// <summary>Look settings shared by bar and dock managers; only stored (looks).</summary>
  public class BarAndDockingController : Component, System.ComponentModel.ISupportInitialize
  {
    /// <summary>Nothing to defer: the designer's initialisation brackets do nothing here.</summary>
    public void BeginInit() { }

    public void EndInit() { }

    public BarAndDockingController() { }

    public BarAndDockingController( IContainer container )
    {
      container?.Add( this );
    }

    public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

    public BarManagerProperties PropertiesBar { get; } = new BarManagerProperties();
  }
}
