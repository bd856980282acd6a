// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraBars
{
  /// <summary>
  /// A text shown on a bar (status text): AutoSize None keeps Width, Spring takes the room left on a status
  /// bar; TextAlignment and ItemAppearance (font, colour) are shown on the label.
  /// </summary>
  public class BarStaticItem : BarItem
  {
    private int _Width = 32;
    private BarStaticItemSize _AutoSize = BarStaticItemSize.Content;
    private StringAlignment _TextAlignment = StringAlignment.Near;

    public BarStaticItem()
    {
      ItemAppearance.Changed += ( s, e ) => ShowAll();
    }

    public int Width
    {
      get { return _Width; }
      set { _Width = value; ShowAll(); }
    }

    public BarStaticItemSize AutoSize
    {
      get { return _AutoSize; }
      set { _AutoSize = value; ShowAll(); }
    }

    public StringAlignment TextAlignment
    {
      get { return _TextAlignment; }
      set { _TextAlignment = value; ShowAll(); }
    }

    public BarItemAppearance ItemAppearance { get; } = new BarItemAppearance();

    /// <summary>The border drawn round the text; only stored.</summary>
    public BorderStyles Border { get; set; }

    protected override ToolStripItem CreateToolStripItem( BarItemLink link, bool inMenu )
    {
      ToolStripLabel label = inMenu ? new ToolStripLabel() : new ToolStripStatusLabel();
      Show( label );
      return label;
    }

    private void ShowAll()
    {
      foreach( ToolStripItem t in Shown ) Show( t );
    }

    private void Show( ToolStripItem t )
    {
      t.AutoSize = _AutoSize != BarStaticItemSize.None;
      if( _AutoSize == BarStaticItemSize.None ) t.Width = _Width;
      if( t is ToolStripStatusLabel status ) status.Spring = _AutoSize == BarStaticItemSize.Spring;
      t.TextAlign = _TextAlignment == StringAlignment.Center ? ContentAlignment.MiddleCenter
        : _TextAlignment == StringAlignment.Far ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft;
      if( ItemAppearance.Normal.Font != null ) t.Font = ItemAppearance.Normal.Font;
      if( !ItemAppearance.Normal.ForeColor.IsEmpty ) t.ForeColor = ItemAppearance.Normal.ForeColor;
    }
  }
}
