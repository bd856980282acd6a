// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Drawing;

namespace DevExpress.XtraPrinting
{
  /// <summary>The look of a visual brick: setting a colour here sets it on the brick.</summary>
  public class BrickStyle
  {
    private readonly VisualBrick _Brick;

    internal BrickStyle( VisualBrick brick ) { _Brick = brick; }

    public Color BackColor { get { return _Brick.BackColor; } set { _Brick.BackColor = value; } }

    public Color BorderColor { get { return _Brick.BorderColor; } set { _Brick.BorderColor = value; } }

    public float BorderWidth { get { return _Brick.BorderWidth; } set { _Brick.BorderWidth = value; } }

    public BorderSide Sides { get { return _Brick.Sides; } set { _Brick.Sides = value; } }
  }
}
