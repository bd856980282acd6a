// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Drawing;
using DevExpress.Drawing;
using DevExpress.Utils;

namespace DevExpress.XtraCharts
{
  /// <summary>A text drawn on the chart (chart or axis title).</summary>
  [Serializable]
  public class Title : ChartElement
  {
    private string _Text = "";
    private DefaultBoolean _Visibility = DefaultBoolean.Default;
    private Font _Font;
    private Color _TextColor = Color.Empty;

    protected Title( Font font ) { _Font = font; }

    public string Text { get { return _Text; } set { _Text = value ?? ""; Changed(); } }

    public DefaultBoolean Visibility { get { return _Visibility; } set { _Visibility = value; Changed(); } }

    public Font Font { get { return _Font; } set { _Font = value; Changed(); } }

    public DXFont DXFont { get { return _Font; } set { _Font = value; Changed(); } }

    public Color TextColor { get { return _TextColor; } set { _TextColor = value; Changed(); } }

    public bool WordWrap { get; set; }

    /// <summary>Whether the title is drawn: chart titles unless hidden, axis titles only when shown.</summary>
    internal virtual bool Shown { get { return Visibility != DefaultBoolean.False && Text.Length > 0; } }
  }
}
