// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.ComponentModel;

namespace DevExpress.Utils.Behaviors
{
  /// <summary>Holds the behaviors attached to a form's controls (the forms here attach none).</summary>
  public class BehaviorManager : Component, System.ComponentModel.ISupportInitialize
  {
    /// <summary>Nothing to defer: the designer's initialisation brackets do nothing here.</summary>
    public void BeginInit() { }

    public void EndInit() { }

    public BehaviorManager() { }

    public BehaviorManager( IContainer container )
    {
      container?.Add( this );
    }
  }
}
