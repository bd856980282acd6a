// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
  /// <summary>Asks which object is under the mouse in SelectedControl; a handler sets Info to show its hint.</summary>
  public class ToolTipControllerGetActiveObjectInfoEventArgs : EventArgs
  {
    public ToolTipControllerGetActiveObjectInfoEventArgs( Control control, Point mousePosition )
    {
      SelectedControl = control;
      ControlMousePosition = mousePosition;
    }

    public Control SelectedControl { get; }
    public Point ControlMousePosition { get; }
    public ToolTipControlInfo Info { get; set; }
  }

  public delegate void ToolTipControllerGetActiveObjectInfoEventHandler( object sender, ToolTipControllerGetActiveObjectInfoEventArgs e );
}
