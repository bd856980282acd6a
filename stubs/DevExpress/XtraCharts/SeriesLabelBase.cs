// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Drawing;
using DevExpress.Utils;

namespace DevExpress.XtraCharts
{
  /// <summary>The label drawn beside each point when the series shows labels; TextPattern "{V}" / "{A}" as in axis labels.</summary>
  [Serializable]
  public abstract class SeriesLabelBase : ChartElement
  {
    protected SeriesLabelBase()
    {
      Border = Own( new BorderOptions() );
    }

    public DefaultBoolean LineVisibility { get; set; } = DefaultBoolean.Default;

    public int LineLength { get; set; } = 10;

    public BorderOptions Border { get; }

    public string TextPattern { get; set; } = "";

    public Color TextColor { get; set; } = Color.Empty;

    public Font Font { get; set; } = new Font( "Tahoma", 8f );
  }
}
