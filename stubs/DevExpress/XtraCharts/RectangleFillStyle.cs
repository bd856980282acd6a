// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraCharts
{
  /// <summary>The fill of a bar; choosing the hatch mode gives hatch options to set.</summary>
  public class RectangleFillStyle
  {
    private FillMode _FillMode = FillMode.Solid;

    public FillMode FillMode
    {
      get { return _FillMode; }
      set
      {
        _FillMode = value;
        if (value == FillMode.Hatch && !(Options is HatchFillOptions))
          Options = new HatchFillOptions();
      }
    }

    public FillOptionsBase Options { get; set; }
  }
}
