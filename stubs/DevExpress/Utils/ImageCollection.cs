// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.ComponentModel;
using System.Drawing;

namespace DevExpress.Utils
{
  /// <summary>A list of images (of one size) that buttons and editors take their pictures from.</summary>
  public class ImageCollection : Component, System.ComponentModel.ISupportInitialize
  {
    /// <summary>Nothing to defer: the designer's initialisation brackets do nothing here.</summary>
    public void BeginInit() { }

    public void EndInit() { }

    public ImageCollection() { }

    public ImageCollection( IContainer container )
    {
      container?.Add( this );
    }

    public ImageCollectionImages Images { get; } = new ImageCollectionImages();

    public Size ImageSize { get; set; } = new Size( 16, 16 );

    /// <summary>The image at index of an ImageCollection or ImageList; null when there is none.</summary>
    internal static Image ImageFrom( object images, int index )
    {
      if( index < 0 ) return null;
      if( images is ImageCollection collection ) return index < collection.Images.Count ? collection.Images[index] : null;
      if( images is System.Windows.Forms.ImageList list ) return index < list.Images.Count ? list.Images[index] : null;
      return null;
    }

    /// <summary>Puts the images kept in resources in place of the present ones.</summary>
    public ImageCollectionStreamer ImageStream
    {
      get { return new ImageCollectionStreamer( Images.ToArray() ); }
      set
      {
        Images.Clear();
        if( value != null ) Images.AddRange( value.Images );
      }
    }
  }
}
