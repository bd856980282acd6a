// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
  /// <summary>One side of a form where its manager's bars of that side are placed; as tall (or wide) as the bars in it.</summary>
  public class BarDockControl : Panel
  {
    public BarDockControl()
    {
      Size = new System.Drawing.Size( 0, 0 );
    }

    public BarManager Manager { get; set; }

    protected override void OnLayout( LayoutEventArgs levent )
    {
      base.OnLayout( levent );
      int sum = 0;
      bool across = Dock == DockStyle.Top || Dock == DockStyle.Bottom;
      foreach( Control c in Controls ) if( c.Visible ) sum += across ? c.Height : c.Width;
      if( across && Height != sum ) Height = sum;
      else if( !across && Width != sum ) Width = sum;
    }

    protected override void OnControlAdded( ControlEventArgs e )
    {
      base.OnControlAdded( e );
      e.Control.VisibleChanged += ( s, a ) => PerformLayout();
      e.Control.SizeChanged += ( s, a ) => PerformLayout();
    }
  }
}
