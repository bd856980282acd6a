/*
 * Shared reporting and connection types: per-column report options for sorting, grouping and
 * summaries, either overall or per group, plus delegates for reporting exceptions, showing server
 * connection status and showing status messages.
 */
using DevExpress.Export;
using DevExpress.XtraPrinting;
using System;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Calnoza.WinForms {
	public enum ReportColumnOptions {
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
		GroupSummaryAve,
	}

	public delegate void ReportExceptionDelegate(Exception ex);
	public enum ServerConnectionStatus { NoConnection, Connected, Sending, Handshake, Error }
	public delegate void ShowConnectionStatusDelegate(ServerConnectionStatus status);
	public delegate void ShowStatusMessageDelegate(string message);
}
