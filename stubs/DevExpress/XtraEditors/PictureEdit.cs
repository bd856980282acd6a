// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
  /// <summary>Shows an image on a PictureBox; EditValue and Image are the image.</summary>
  public class PictureEdit : BaseEdit
  {
    private readonly ToolTip _ToolTip = new ToolTip();
    private string _ToolTipText = "";

    private PictureBox Box { get { return (PictureBox)Inner; } }

    public new RepositoryItemPictureEdit Properties { get { return (RepositoryItemPictureEdit)base.Properties; } }

    public Image Image
    {
      get { return EditValue as Image; }
      set { EditValue = value; }
    }

    public string ToolTip
    {
      get { return _ToolTipText; }
      set { _ToolTipText = value ?? ""; _ToolTip.SetToolTip( Box, _ToolTipText ); }
    }

    protected override Control CreateInner() { return new PictureBox(); }

    protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemPictureEdit(); }

    protected override void ShowValue( object value )
    {
      // A byte array EditValue shows nothing here, while DevExpress shows it as an image.
      Box.Image = value as Image;
    }

    protected override void OnPropertiesChanged()
    {
      // One-axis stretch modes stretch both axes here, and Squeeze also enlarges small images,
      // unlike DevExpress.
      switch( Properties.SizeMode )
      {
        case PictureSizeMode.Stretch:
        case PictureSizeMode.StretchHorizontal:
        case PictureSizeMode.StretchVertical: Box.SizeMode = PictureBoxSizeMode.StretchImage; break;
        case PictureSizeMode.Zoom:
        case PictureSizeMode.Squeeze: Box.SizeMode = PictureBoxSizeMode.Zoom; break;
        default: Box.SizeMode = PictureBoxSizeMode.Normal; break;
      }
      base.OnPropertiesChanged();
    }
  }
}
