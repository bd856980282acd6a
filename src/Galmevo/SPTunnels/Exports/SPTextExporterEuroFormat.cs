/*
 * Declares the field quoting choices for a text exporter: none, or all fields.
 */
namespace Galmevo.SPTunnels.Exports
{
    public enum SPTextExporterEuroFormat { None, QuoteAllFields }
}
