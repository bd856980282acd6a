// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
  /// <summary>A push button; Appearance colours are put on the button when set, ToolTip is shown by its ToolTipController.</summary>
  public class SimpleButton : Button
  {
    private readonly AppearanceObject _Appearance = new AppearanceObject();
    private readonly SimpleButtonImageOptions _ImageOptions = new SimpleButtonImageOptions();
    private ToolTipController _ToolTipController;
    private string _ToolTip = "";

    public SimpleButton()
    {
      _Appearance.Changed += ( s, e ) => _Appearance.ApplyTo( this );
      _ImageOptions.Changed += ( s, e ) => _ImageOptions.ApplyTo( this );
    }

    public SimpleButtonImageOptions ImageOptions { get { return _ImageOptions; } }

    /// <summary>The images ImageIndex points into (as ImageOptions.ImageList).</summary>
    public new object ImageList
    {
      get { return _ImageOptions.ImageList; }
      set { _ImageOptions.ImageList = value; }
    }

    public new int ImageIndex
    {
      get { return _ImageOptions.ImageIndex; }
      set { _ImageOptions.ImageIndex = value; }
    }

    public AppearanceObject Appearance { get { return _Appearance; } }

    public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

    public ToolTipController ToolTipController
    {
      get { return _ToolTipController; }
      set { _ToolTipController = value; _ToolTipController?.SetToolTip( this, _ToolTip ); }
    }

    public string ToolTip
    {
      get { return _ToolTip; }
      set { _ToolTip = value; _ToolTipController?.SetToolTip( this, value ); }
    }
  }
}
