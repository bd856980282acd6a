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

    public ButtonPredefines Kind { get; set; }
  }
}
