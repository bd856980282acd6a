// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.XtraPrinting
{
  /// <summary>An area of a link's document is being made; the handler draws its bricks with Graph.</summary>
  public class CreateAreaEventArgs : EventArgs
  {
    public CreateAreaEventArgs( BrickGraphics graph )
    {
      Graph = graph;
    }

    public BrickGraphics Graph { get; }
  }
}
