// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.XtraCharts
{
  /// <summary>A chart element with a name.</summary>
  [Serializable]
  public abstract class ChartElementNamed : ChartElement
  {
    private string _Name = "";

    public string Name { get { return _Name; } set { _Name = value ?? ""; Changed(); } }

    public override string ToString() { return Name; }
  }
}
