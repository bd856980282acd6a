/*
 * Builds sample data for one tunnel scan profile row: SamplePopulate sets an offset derived from
 * seq plus random break and smoothness figures, and SampleSize asks for five such rows.
 */
using System;


using Calnoza.Utils;

namespace Galmevo.SPReporting.Classes
{
  [ReportDataSet()]
  public class RPTTunnelScanProfile : BaseReportItem
  {
    #region Public Properties

    public double Offset { get; set; }
    
    public double Underbreak { get; set; }

    public double Overbreak { get; set; }

    public double Smoothness { get; set; }
    #endregion Public Properties

    public RPTTunnelScanProfile()
    {

    }
    public override void SamplePopulate( int seq )
    {
        // Offset grows by 0.5 per index, so seq 4 gives 2.0. Underbreak is negative, and the
        // others fall in [0, 0.1).
        Offset = seq * 0.5d;
      Random random = new Random();
      Underbreak = -random.NextDouble() * 0.1;
      Overbreak  = random.NextDouble() * 0.1;
      Smoothness = random.NextDouble() * 0.1;
    }
    public override int SampleSize()
    {
      // Five matches the five profiles RPTTunnelScan appends, giving offsets 0.0 to 2.0.
      return 5;
    }
  }
}
