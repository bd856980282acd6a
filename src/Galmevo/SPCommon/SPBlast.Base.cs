using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraPrinting;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.IREDES;
using Galmevo.SPCommon.Classes;
using Galmevo.SPReporting;
using Galmevo.SPReporting.Classes;

namespace Galmevo.SPCommon
{
	/// <summary>
	/// The members of the open-pit blast that its base and the vibration model ask for: the new
	/// harness of the blast, the hole nearest a point of the view, the blast's monitor points,
	/// its print manager, its holes for the drill plan exchange file, and its report data.
	/// </summary>
	public partial class SPBlast
	{
		public override SPHarness NewHarness()
		{
			return new SPHarness();
		}

		/// <summary>The hole whose collar is nearest the view point (x, y); the blast is seen in plan, so toes are not tried.</summary>
		public override BaseHole FindNearestHole(IEditView EditView, int x, int y)
		{
			return SPLeadinTool.FindNearestHole(this, EditView, x, y, false);
		}

		/// <summary>The monitor points of the blast, for the vibration model.</summary>
		public IEnumerable<SPMonitorPointClass> MonitorPointsEnum => _MonitorPoints;

		/// <summary>
		/// Applies the rules to all holes or to the selected ones. The rules keep the times of the
		/// holes' initiators (each hole restores them), so the timing is kept either way.
		/// </summary>
		public override void ApplyRules(bool allHoles, out int holeCount, out int successCount, out int unprogrammedEBSInitCount, bool provUndo, bool retainTiming)
		{
			ApplyRules(allHoles ? ItemSelection.All : ItemSelection.Selected, out holeCount, out successCount, out _, out unprogrammedEBSInitCount, provUndo);
		}

		public override BaseScalePrintManager GetPrintManager(PrintingSystem ps, IScalePrint dataOwner, IScalePrintViewport viewport, AfterBrickPaint beforeBrickPaint, AfterBrickPaint afterBrickPaint, string reportTitle)
		{
			return new BlastPrintManager(ps, this, dataOwner, viewport, beforeBrickPaint, afterBrickPaint, reportTitle);
		}

		/// <summary>
		/// The hole as a hole of the drill plan exchange file: its id is its 1-based place among the
		/// blast's holes, its name its hole ID, its collar and toe written in the axis order asked.
		/// </summary>
		public override DRHoleType HoleToIredesHole(BaseHole aHole, DocumentVersion version, SPIredesInterface.ExportCoordinateSystem exportCoordinateSystem = SPIredesInterface.ExportCoordinateSystem.YXZ)
		{
			DRHoleType holeType = new DRHoleType();
			int ith = Nodes.OfType<BaseHole>().ToList().IndexOf(aHole) + 1;
			holeType._HoleID = new DRHoleID(ith.ToString());
			holeType._HoleName = new IRTextShort(aHole.HoleID == "" ? ith.ToString() : aHole.HoleID);
			T3DVector collar = aHole.Coords;
			T3DVector toe = aHole.ToePt;
			if (exportCoordinateSystem == SPIredesInterface.ExportCoordinateSystem.YXZ)
			{
				holeType._StartPoint.AssignValues(collar.Y, collar.X, collar.Z);
				holeType._EndPoint.AssignValues(toe.Y, toe.X, toe.Z);
			}
			else
			{
				holeType._StartPoint.AssignValues(collar.X, collar.Y, collar.Z);
				holeType._EndPoint.AssignValues(toe.X, toe.Y, toe.Z);
			}
			// Version 1.1 files have no drill bit.
			if (version != Versions.Version_11)
				holeType._DrillBitDia = new DrillBitDia(aHole.Diameter);
			return holeType;
		}

		/// <summary>
		/// Adds the report data source named by <paramref name="sourceReq"/> (one of
		/// REPORT_SOURCE_NAMES) to <paramref name="dataList"/>; a null name adds them all. The blast
		/// wide sources are kept until ClearCachedData; an unknown name gets sample data.
		/// </summary>
		public void GetReportDataSources(string sourceReq, List<ReportDataCollection> dataList, bool selectedOnly = false, object extraData = null)
		{
			if (sourceReq == null)
			{
				foreach (var sourceName in REPORT_SOURCE_NAMES)
					GetReportDataSources(sourceName, dataList, selectedOnly, extraData);
				return;
			}

			ReportDataCollection dataCollection = null;
			switch (sourceReq)
			{
				case "RPTHeader":
					dataCollection = new ReportDataCollection(sourceReq, new List<RPTHeader> { ReportData });
					break;
				case "RPTBaseline":
				{
					var items = new List<RPTBaseline>();
					foreach (SPBaseline baseline in Baselines.OfType<SPBaseline>())
					{
						baseline.MakeReportItem(selectedOnly);
						items.Add(baseline.ReportData as RPTBaseline);
					}
					dataCollection = new ReportDataCollection(sourceReq, items);
					break;
				}
				case "RPTRow":
				{
					var items = new List<RPTRow>();
					foreach (SPRow row in Rows)
					{
						row.MakeReportItem(selectedOnly);
						items.Add(row.ReportData as RPTRow);
					}
					dataCollection = new ReportDataCollection(sourceReq, items);
					break;
				}
				case "RPTHole":
					dataCollection = new ReportDataCollection(sourceReq, GetHoleList(selectedOnly).Select(h => (h as BaseEntity).ReportData as RPTHole).ToList());
					break;
				case "RPTDeckLoading":
					dataCollection = _DeckLoadingData ?? (_DeckLoadingData = MakeSource(sourceReq, new List<RPTDeckLoading>(), MakeDataDeckLoading, selectedOnly));
					break;
				case "RPTConsumption":
					dataCollection = _ConsumptionData ?? (_ConsumptionData = MakeSource(sourceReq, new List<RPTConsumption>(), MakeDataConsumption, selectedOnly));
					break;
				case "RPTDesignData":
					dataCollection = _DesignDataData ?? (_DesignDataData = MakeSource(sourceReq, new List<RPTDesignData>(), MakeDataDesignData, selectedOnly));
					break;
				case "RPTEnvSummary":
					dataCollection = _EnvSummaryData ?? (_EnvSummaryData = MakeSource(sourceReq, new List<RPTEnvSummary>(), MakeEnvSummaryData, selectedOnly));
					break;
				case "RPTBlastSummary":
					dataCollection = _BlastSummaryData ?? (_BlastSummaryData = MakeSource(sourceReq, new List<RPTBlastSummary>(), MakeBlastSummaryData, selectedOnly));
					break;
				case "RPTIntercept":
					dataCollection = _InterceptData ?? (_InterceptData = MakeSource(sourceReq, new List<RPTIntercept>(), MakeInterceptData, selectedOnly));
					break;
				case "RPTBoreTrack":
					dataCollection = _BoretrackData ?? (_BoretrackData = MakeSource(sourceReq, new List<RPTBoreTrack>(), MakeBoreTrackData, selectedOnly));
					break;
				case "RPTBoreTrackSummary":
					dataCollection = _BoretrackSummaryData ?? (_BoretrackSummaryData = MakeSource(sourceReq, new List<RPTBoreTrackSummary>(), MakeBoreTrackDataSummary, selectedOnly));
					break;
				case "RPTSurveyStation":
					dataCollection = _SurveySummaryData ?? (_SurveySummaryData = MakeSource(sourceReq, new List<RPTSurveyStation>(), MakeSurveyData, selectedOnly));
					break;
				case "RPTDipHistory":
					dataCollection = _DipHistoryData ?? (_DipHistoryData = MakeSource(sourceReq, new List<RPTDipHistory>(), MakeDipHistoryData, selectedOnly));
					break;
				case "RPTDipHistogram":
					dataCollection = _DipHistogramData ?? (_DipHistogramData = MakeSource(sourceReq, new List<RPTDipHistogram>(), MakeDipHistogramData, selectedOnly));
					break;
				case "RPTAsLoaded":
					dataCollection = _AsLoadedData ?? (_AsLoadedData = new ReportDataCollection(sourceReq, MakeAsLoadedData(selectedOnly)));
					break;
				case "RPTImages":
					dataCollection = _ReportImages ?? (_ReportImages = MakeSource(sourceReq, new List<RPTImages>(), MakeReportImages, selectedOnly));
					break;
				case "RPTHoleProximity":
					dataCollection = _HoleProximity ?? (_HoleProximity = MakeSource(sourceReq, new List<RPTHoleProximity>(), MakeHoleProximity, selectedOnly));
					break;
				case "RPTHoleMeasurements":
					dataCollection = _HoleMeasurementsData ?? (_HoleMeasurementsData = MakeSource(sourceReq, new List<RPTHoleMeasurements>(), MakeHoleMeasurementsHistory, selectedOnly));
					break;
				case "RPTActualInitiator":
					dataCollection = _ActualInitiatorsData ?? (_ActualInitiatorsData = MakeSource(sourceReq, new List<RPTActualInitiator>(), MakeActualInitiatorsData, selectedOnly));
					break;
				case "RPTBlastFragmentation":
					dataCollection = _BlastFragmentation ?? (_BlastFragmentation = MakeSource(sourceReq, new List<RPTBlastFragmentation>(), MakeBlastFragmentationData, selectedOnly));
					break;
				default:
					new ReportSampleDataGenerator().GetReportDataSources(sourceReq, dataList, selectedOnly, extraData);
					break;
			}

			if (dataCollection != null)
				dataList.Add(dataCollection);
		}

		/// <summary>Fills <paramref name="items"/> with the maker and names it as a report source.</summary>
		private static ReportDataCollection MakeSource(string name, object items, System.Action<object, bool> make, bool selectedOnly)
		{
			make(items, selectedOnly);
			return new ReportDataCollection(name, items);
		}
	}
}
