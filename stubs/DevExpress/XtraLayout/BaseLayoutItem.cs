// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.ComponentModel;
using System.Drawing;
using DevExpress.Utils;

namespace DevExpress.XtraLayout
{
  /// <summary>An item of a layout: placed by Location and Size in its group; shows its Text beside its content when TextVisible.</summary>
  public abstract class BaseLayoutItem : Component, ISupportInitialize
  {
    private string _Text = "";
    private bool _TextVisible = true;
    private Size _Size = new Size( 100, 24 );

    public event EventHandler Showing;
    public event EventHandler Click;

    public string Name { get; set; } = "";

    public string Text { get { return _Text; } set { _Text = value ?? ""; Changed(); } }

    public string CustomizationFormText { get; set; } = "";

    public bool TextVisible { get { return _TextVisible; } set { _TextVisible = value; Changed(); } }

    public Size TextSize { get; set; }

    public int TextToControlDistance { get; set; } = 5;

    public Point Location { get; set; }

    public Size Size { get { return _Size; } set { _Size = value; Changed(); } }

    public Utils.Padding Padding { get; set; } = new Utils.Padding( 5 );

    public bool AllowHotTrack { get; set; } = true;

    public int BestFitWeight { get; set; } = 100;

    public BaseLayoutItemCustomizationOptions OptionsCustomization { get; } = new BaseLayoutItemCustomizationOptions();

    public AppearanceObject AppearanceItemCaption { get; } = new AppearanceObject();

    public LayoutControlGroup Parent { get; internal set; }

    internal LayoutControl Owner { get { return this is LayoutControlGroup g && g.RootOf != null ? g.RootOf : Parent?.Owner; } }

    protected void Changed()
    {
      Owner?.LayoutChanged();
    }

    internal void RaiseShowing() { Showing?.Invoke( this, EventArgs.Empty ); }

    internal void RaiseClick() { Click?.Invoke( this, EventArgs.Empty ); }

    public void BeginInit() { }

    public void EndInit() { Changed(); }

    public override string ToString() { return Name; }
  }
}
