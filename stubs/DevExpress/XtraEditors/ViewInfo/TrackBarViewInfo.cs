// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Drawing;

namespace DevExpress.XtraEditors.ViewInfo
{
  /// <summary>Where a track bar's parts lie: the track line spans the bar's width, less the thumb's half at each end, at mid height.</summary>
  public class TrackBarViewInfo
  {
    private readonly TrackBarControl _Owner;

    public TrackBarViewInfo( TrackBarControl owner )
    {
      _Owner = owner;
    }

    public Rectangle TrackLineRect
    {
      get
      {
        const int ThumbHalf = 12;
        return new Rectangle( ThumbHalf, _Owner.Height / 2 - 2, System.Math.Max( 1, _Owner.Width - 2 * ThumbHalf ), 4 );
      }
    }
  }
}
