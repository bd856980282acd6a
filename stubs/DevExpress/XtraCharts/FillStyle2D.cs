// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.XtraCharts
{
  /// <summary>How a bar is filled; setting FillMode gives Options of that mode.</summary>
  [Serializable]
  public class FillStyle2D : ChartElement
  {
    private FillMode _FillMode = FillMode.Solid;
    private FillOptionsBase _Options = new SolidFillOptions();

    public FillMode FillMode
    {
      get { return _FillMode; }
      set
      {
        _FillMode = value;
        if( value == FillMode.Hatch && !( _Options is HatchFillOptions ) ) _Options = Own( new HatchFillOptions() );
        else if( value == FillMode.Solid && !( _Options is SolidFillOptions ) ) _Options = Own( new SolidFillOptions() );
        Changed();
      }
    }

    public FillOptionsBase Options { get { return _Options; } set { _Options = Own( value ); } }
  }
}
