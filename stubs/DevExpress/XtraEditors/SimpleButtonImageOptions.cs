// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Drawing;

namespace DevExpress.XtraEditors
{
  /// <summary>The image of a button (its own, or the one at ImageIndex of ImageList) and where it stands; Changed tells the button to show them.</summary>
  public class SimpleButtonImageOptions
  {
    private Image _Image;
    private ImageLocation _Location = ImageLocation.Default;

    public event EventHandler Changed;

    public Image Image
    {
      get { return _Image; }
      set { _Image = value; Changed?.Invoke( this, EventArgs.Empty ); }
    }

    private object _ImageList;
    private int _ImageIndex = -1;

    /// <summary>The images (an ImageCollection or ImageList) ImageIndex points into.</summary>
    public object ImageList
    {
      get { return _ImageList; }
      set { _ImageList = value; Changed?.Invoke( this, EventArgs.Empty ); }
    }

    public int ImageIndex
    {
      get { return _ImageIndex; }
      set { _ImageIndex = value; Changed?.Invoke( this, EventArgs.Empty ); }
    }

    public ImageLocation Location
    {
      get { return _Location; }
      set { _Location = value; Changed?.Invoke( this, EventArgs.Empty ); }
    }

    /// <summary>Puts the image on a Windows Forms button, left of the text for MiddleLeft.</summary>
    public void ApplyTo( System.Windows.Forms.ButtonBase button )
    {
      button.Image = _Image ?? DevExpress.Utils.ImageCollection.ImageFrom( _ImageList, _ImageIndex );
      if( _Location == ImageLocation.MiddleLeft )
      {
        button.ImageAlign = ContentAlignment.MiddleLeft;
        button.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
      }
      else
      {
        button.ImageAlign = ContentAlignment.MiddleCenter;
        button.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
      }
    }
  }
}
