/*
 * Export formatting options; None is zero, so it is the default value.
 */
namespace Galmevo.SPCommon.Exports.Text
{
	public enum SPTextExporterEuroFormat
	{
		None = 0,
		QuoteAllFields
	}
}
