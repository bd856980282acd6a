// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Collections.Generic;
using System.Drawing;

namespace DevExpress.Utils
{
  /// <summary>The images of an ImageCollection, each with an optional key name.</summary>
  public class ImageCollectionImages : List<Image>
  {
    private readonly Dictionary<int, string> _Keys = new Dictionary<int, string>();

    /// <summary>Names the image at index (a missing image up to there stands as null).</summary>
    public void SetKeyName( int index, string name )
    {
      while( Count <= index ) Add( null );
      _Keys[index] = name;
    }

    public Image this[string key]
    {
      get
      {
        foreach( KeyValuePair<int, string> k in _Keys ) if( k.Value == key ) return this[k.Key];
        return null;
      }
    }
  }
}
