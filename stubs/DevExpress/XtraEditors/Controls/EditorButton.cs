// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraEditors.Controls
{
  /// <summary>A button of a button editor (the drop down arrow, the spin buttons...); its kind is stored.</summary>
  public class EditorButton
  {
    public EditorButton() { }

    public EditorButton( ButtonPredefines kind )
    {
      Kind = kind;
    }

    /// <summary>A button as the designer writes it: its kind, caption, width, state, image, shortcut, looks and tool tip.</summary>
    public EditorButton( ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft,
      EditorButtonImageOptions imageOptions, DevExpress.Utils.KeyShortcut shortcut,
      DevExpress.Utils.AppearanceObject appearance, DevExpress.Utils.AppearanceObject appearanceHovered,
      DevExpress.Utils.AppearanceObject appearancePressed, DevExpress.Utils.AppearanceObject appearanceDisabled,
      string toolTip, object tag, DevExpress.Utils.SuperToolTip superTip, DevExpress.Utils.ToolTipAnchor toolTipAnchor )
    {
      Kind = kind;
      Caption = caption;
      Width = width;
      Enabled = enabled;
      Visible = visible;
      IsLeft = isLeft;
      ImageOptions = imageOptions ?? new EditorButtonImageOptions();
      Shortcut = shortcut;
      ToolTip = toolTip;
      Tag = tag;
    }

    public ButtonPredefines Kind { get; set; }

    public string Caption { get; set; } = "";

    /// <summary>The width in pixels; -1 for the default.</summary>
    public int Width { get; set; } = -1;

    public bool Enabled { get; set; } = true;

    public bool Visible { get; set; } = true;

    public bool IsLeft { get; set; }

    public EditorButtonImageOptions ImageOptions { get; private set; } = new EditorButtonImageOptions();

    public DevExpress.Utils.KeyShortcut Shortcut { get; set; }

    public string ToolTip { get; set; } = "";

    public object Tag { get; set; }
  }
}
