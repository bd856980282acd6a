// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.ComponentModel;

namespace DevExpress.Data
{
  /// <summary>The selection of a view changed: Action tells how, ControllerRow which row (or -1 for many).</summary>
  public class SelectionChangedEventArgs : EventArgs
  {
    public SelectionChangedEventArgs() : this( CollectionChangeAction.Refresh, -1 ) { }

    public SelectionChangedEventArgs( CollectionChangeAction action, int controllerRow )
    {
      Action = action;
      ControllerRow = controllerRow;
    }

    public CollectionChangeAction Action { get; }

    public int ControllerRow { get; }
  }
}
