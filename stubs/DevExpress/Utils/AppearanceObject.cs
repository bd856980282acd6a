// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Drawing;

namespace DevExpress.Utils
{
  /// <summary>Colours and font of a control; Changed tells the owner to apply them.</summary>
  public class AppearanceObject
  {
    private Color _BackColor = Color.Empty;
    private Color _ForeColor = Color.Empty;
    private Font _Font;

    public event EventHandler Changed;

    public AppearanceOptions Options { get; } = new AppearanceOptions();

    public TextOptions TextOptions { get; } = new TextOptions();

    public Color BackColor
    {
      get { return _BackColor; }
      set { _BackColor = value; Options.UseBackColor = !value.IsEmpty; OnChanged(); }
    }

    public Color BackColor2 { get; set; } = Color.Empty;

    public Image Image { get; set; }

    /// <summary>Points added to the font size where the appearance is drawn.</summary>
    public int FontSizeDelta { get; set; }

    /// <summary>Styles added to the font where the appearance is drawn.</summary>
    public FontStyle FontStyleDelta { get; set; }

    public Color BorderColor { get; set; } = Color.Empty;

    /// <summary>The direction of the blend from BackColor to BackColor2; only stored.</summary>
    public System.Drawing.Drawing2D.LinearGradientMode GradientMode { get; set; }

    public Color ForeColor
    {
      get { return _ForeColor; }
      set { _ForeColor = value; Options.UseForeColor = !value.IsEmpty; OnChanged(); }
    }

    public Font Font
    {
      get { return _Font; }
      set { _Font = value; Options.UseFont = value != null; OnChanged(); }
    }

    protected void OnChanged()
    {
      Changed?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>Puts the colours and font in use on a Windows Forms control.</summary>
    public void ApplyTo(System.Windows.Forms.Control control)
    {
      control.ForeColor = _ForeColor;
      if (Options.UseBackColor) control.BackColor = _BackColor;
      if (_Font != null) control.Font = _Font;
    }
  }
}
