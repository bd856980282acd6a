/*
 * Holds four tunnel scan measures and a list of RPTTunnelScanProfile items for a report data set.
 * SamplePopulate fills random measures and five profiles, and SampleSize reports 1.
 */
using System;
using System.Collections.Generic;


using Calnoza.Utils;

namespace Galmevo.SPReporting.Classes
{
  [ReportDataSet()]
  public class RPTTunnelScan : BaseReportItem
  {
    #region Public Properties

    public double Underbreak { get; set; }

    public double Overbreak { get; set; }

    public double Smoothness { get; set; }

    public double Longitudinal { get; set; }
    #endregion Public Properties

    public List<RPTTunnelScanProfile> Profiles
    {
      get { return _Profiles; }
    }

    private List<RPTTunnelScanProfile> _Profiles = new List<RPTTunnelScanProfile>();

    public RPTTunnelScan()
    {

    }
    /// <summary>
    /// NextDouble returns values in [0, 1), so Underbreak falls in (-0.1, 0] and the other three in
    /// [0, 0.1). Profiles receive indexes 0 to 4 and are appended to any profiles already in the
    /// list.
    /// </summary>
    public override void SamplePopulate( int seq )
    {
      Random random = new Random();
      Underbreak = -random.NextDouble() * 0.1;
      Overbreak  = random.NextDouble() * 0.1;
      Smoothness = random.NextDouble() * 0.1;
      Longitudinal = random.NextDouble() * 0.1;

      for ( int i = 0; i < 5; i++ )
      {
        RPTTunnelScanProfile item = new RPTTunnelScanProfile();

        item.SamplePopulate( i );

        _Profiles.Add( item );
      }
    }
    public override int SampleSize()
    {
      return 1;
    }
  }
}
