// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.XtraCharts
{
  /// <summary>The range an axis can show: from the data, with side margins, or as set.</summary>
  [Serializable]
  public class WholeAxisRange : AxisRange
  {
    private bool _AutoSideMargins = true;
    private double _StartSideMargin, _EndSideMargin;

    public bool AutoSideMargins { get { return _AutoSideMargins; } set { _AutoSideMargins = value; Changed(); } }

    /// <summary>Both side margins at once, in axis units; turns the automatic margins off.</summary>
    public double SideMarginsValue
    {
      get { return _StartSideMargin; }
      set { _StartSideMargin = _EndSideMargin = value; _AutoSideMargins = false; Changed(); }
    }

    public double StartSideMargin { get { return _StartSideMargin; } set { _StartSideMargin = value; _AutoSideMargins = false; Changed(); } }

    public double EndSideMargin { get { return _EndSideMargin; } set { _EndSideMargin = value; _AutoSideMargins = false; Changed(); } }

    public bool AlwaysShowZeroLevel { get; set; }
  }
}
