// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
  /// <summary>A captioned group of controls (its Text is the caption).</summary>
  public class GroupControl : GroupBox, ISupportInitialize
  {
    private bool _ShowCaption = true;
    private string _Caption = "";

    /// <summary>False hides the caption (the text is kept).</summary>
    public bool ShowCaption
    {
      get { return _ShowCaption; }
      set { _ShowCaption = value; base.Text = value ? _Caption : ""; }
    }

    public override string Text
    {
      get { return _Caption; }
      set { _Caption = value ?? ""; base.Text = _ShowCaption ? _Caption : ""; }
    }

    private DevExpress.Utils.AppearanceObject _Appearance;

    public DevExpress.Utils.AppearanceObject Appearance
    {
      get
      {
        if( _Appearance == null )
        {
          _Appearance = new DevExpress.Utils.AppearanceObject();
          _Appearance.Changed += ( s, e ) => _Appearance.ApplyTo( this );
        }
        return _Appearance;
      }
    }

    public void BeginInit() { }
    public void EndInit() { }
  }
}
