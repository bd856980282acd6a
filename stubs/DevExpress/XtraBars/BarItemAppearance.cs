// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using DevExpress.Utils;

namespace DevExpress.XtraBars
{
  /// <summary>The appearances of a bar item in its states; Changed tells the item to show them.</summary>
  public class BarItemAppearance
  {
    public event EventHandler Changed;

    public BarItemAppearance()
    {
      Normal.Changed += ( s, e ) => Changed?.Invoke( this, EventArgs.Empty );
      Disabled.Changed += ( s, e ) => Changed?.Invoke( this, EventArgs.Empty );
    }

    public AppearanceObject Normal { get; } = new AppearanceObject();

    public AppearanceObject Disabled { get; } = new AppearanceObject();
  }
}
