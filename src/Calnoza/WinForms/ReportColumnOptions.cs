/*
 * Report column choices: sort order, grouping, and plain or group summaries (count, sum, min, max,
 * average).
 */
namespace Calnoza.WinForms
{
	public enum ReportColumnOptions
	{
		SortAscending,
		SortDescending,
		Group,
		SummaryCount,
		SummarySum,
		SummaryMin,
		SummaryMax,
		SummaryAve,
		GroupSummaryCount,
		GroupSummarySum,
		GroupSummaryMin,
		GroupSummaryMax,
		GroupSummaryAve
	}
}
