// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
  /// <summary>
  /// A text label; Appearance colours are put on the label when set. With AllowHtmlString the
  /// tags are taken out of the shown text and a click raises HyperlinkClick with the text's first link.
  /// </summary>
  public class LabelControl : Label
  {
    private static readonly Regex LinkTag = new Regex( @"<href\s*=\s*([^>]*)>", RegexOptions.IgnoreCase );
    private static readonly Regex AnyTag = new Regex( "<[^>]*>" );
    private readonly AppearanceObject _Appearance = new AppearanceObject();
    private string _Html;

    public event HyperlinkClickEventHandler HyperlinkClick;

    public LabelControl()
    {
      _Appearance.Changed += ( s, e ) => _Appearance.ApplyTo( this );
    }

    public AppearanceObject Appearance { get { return _Appearance; } }

    private ToolTipController _ToolTipController;
    private string _ToolTip = "";

    /// <summary>Shows ToolTip (the default controller when none is set).</summary>
    public ToolTipController ToolTipController
    {
      get { return _ToolTipController; }
      set
      {
        ( _ToolTipController ?? ToolTipController.Default ).SetToolTip( this, null );
        _ToolTipController = value;
        ( value ?? ToolTipController.Default ).SetToolTip( this, _ToolTip );
      }
    }

    /// <summary>The hint shown when the mouse rests on the label.</summary>
    public string ToolTip
    {
      get { return _ToolTip; }
      set { _ToolTip = value ?? ""; ( _ToolTipController ?? ToolTipController.Default ).SetToolTip( this, _ToolTip ); }
    }

    public bool AllowHtmlString { get; set; }

    public LabelAutoSizeMode AutoSizeMode { get; set; }

    private DevExpress.XtraEditors.Controls.BorderStyles _BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;

    /// <summary>Default and NoBorder draw no frame (a label's default); any other style a single line.</summary>
    public new DevExpress.XtraEditors.Controls.BorderStyles BorderStyle
    {
      get { return _BorderStyle; }
      set
      {
        _BorderStyle = value;
        base.BorderStyle = value == DevExpress.XtraEditors.Controls.BorderStyles.Default || value == DevExpress.XtraEditors.Controls.BorderStyles.NoBorder
          ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
      }
    }

    public override string Text
    {
      get { return AllowHtmlString && _Html != null ? _Html : base.Text; }
      set
      {
        _Html = value;
        base.Text = AllowHtmlString && value != null ? AnyTag.Replace( value, "" ) : value;
      }
    }

    protected override void OnClick( EventArgs e )
    {
      base.OnClick( e );
      if( !AllowHtmlString || _Html == null ) return;
      Match m = LinkTag.Match( _Html );
      if( m.Success )
        HyperlinkClick?.Invoke( this, new HyperlinkClickEventArgs { Link = m.Groups[1].Value.Trim( '"', '\'', ' ' ), Text = base.Text } );
    }
  }
}
