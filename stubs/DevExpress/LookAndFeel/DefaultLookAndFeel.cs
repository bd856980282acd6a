// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.ComponentModel;

namespace DevExpress.LookAndFeel
{
  /// <summary>A component whose LookAndFeel is the application's default one.</summary>
  public class DefaultLookAndFeel : Component
  {
    public DefaultLookAndFeel() { }

    public DefaultLookAndFeel( IContainer container )
    {
      container?.Add( this );
    }

    public UserLookAndFeel LookAndFeel { get { return UserLookAndFeel.Default; } }
  }
}
