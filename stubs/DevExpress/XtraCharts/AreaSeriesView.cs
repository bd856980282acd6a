// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using DevExpress.Utils;

namespace DevExpress.XtraCharts
{
  /// <summary>Fills the area between the line through the points and the zero level; markers when MarkerVisibility is True.</summary>
  [Serializable]
  public class AreaSeriesView : PointSeriesView
  {
    private byte _Transparency = 135;
    private DefaultBoolean _MarkerVisibility = DefaultBoolean.Default;

    public byte Transparency { get { return _Transparency; } set { _Transparency = value; Changed(); } }

    public DefaultBoolean MarkerVisibility { get { return _MarkerVisibility; } set { _MarkerVisibility = value; Changed(); } }

    public BorderOptions Border { get; } = new BorderOptions();
  }
}
