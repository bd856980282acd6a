// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Drawing;

namespace DevExpress.XtraPrinting
{
  /// <summary>How a text brick places its text; wraps a StringFormat.</summary>
  public class BrickStringFormat
  {
    public BrickStringFormat() : this( StringAlignment.Near, StringAlignment.Near ) { }

    public BrickStringFormat( StringAlignment alignment, StringAlignment lineAlignment )
    {
      Value = new StringFormat();
      Value.Alignment = alignment;
      Value.LineAlignment = lineAlignment;
    }

    public BrickStringFormat( StringFormat format )
    {
      Value = (StringFormat)format.Clone();
    }

    public BrickStringFormat( StringFormatFlags flags ) : this()
    {
      Value.FormatFlags = flags;
    }

    public BrickStringFormat( StringFormatFlags flags, StringAlignment alignment, StringAlignment lineAlignment ) : this( alignment, lineAlignment )
    {
      Value.FormatFlags = flags;
    }

    public StringFormat Value { get; }

    public BrickStringFormat ChangeFormatFlags( StringFormatFlags flags )
    {
      BrickStringFormat f = new BrickStringFormat( Value );
      f.Value.FormatFlags = flags;
      return f;
    }

    public StringAlignment Alignment { get { return Value.Alignment; } }

    public StringAlignment LineAlignment { get { return Value.LineAlignment; } }

    public BrickStringFormat ChangeAlignment( StringAlignment alignment )
    {
      BrickStringFormat f = new BrickStringFormat( Value );
      f.Value.Alignment = alignment;
      return f;
    }

    public BrickStringFormat ChangeLineAlignment( StringAlignment lineAlignment )
    {
      BrickStringFormat f = new BrickStringFormat( Value );
      f.Value.LineAlignment = lineAlignment;
      return f;
    }
  }
}
