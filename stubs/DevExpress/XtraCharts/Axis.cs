// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using DevExpress.Utils;

namespace DevExpress.XtraCharts
{
  /// <summary>An axis of an XY diagram: shown or not, reversed, logarithmic, titled, with grid lines.</summary>
  public abstract class Axis
  {
    public DefaultBoolean Visibility { get; set; } = DefaultBoolean.Default;

    public bool Reverse { get; set; }

    public bool Logarithmic { get; set; }

    public int MinorCount { get; set; } = 2;

    public GridLines GridLines { get; } = new GridLines();

    public AxisTitle Title { get; } = new AxisTitle();

    public WholeAxisRange WholeRange { get; } = new WholeAxisRange();

    public string VisibleInPanesSerializable { get; set; } = "";

    internal bool Shown
    {
      get { return Visibility != DefaultBoolean.False; }
    }
  }
}
