namespace Galmevo.SPTunnels.Forms
{
    /// <summary>The window the editor was opened from; the profile editor has one.</summary>
    public enum FormHistory
    {
        HORIZON_MANAGEMENT
    }

    /// <summary>What changed when the application notifies its open windows.</summary>
    public enum NotifyAction
    {
        LOGIN_CHANGE,
        UNITS_CHANGE,
        LANGUAGE_CHANGE
    }

    /// <summary>The reports the print command can produce.</summary>
    public enum EVReportType
    {
        Ack,
        Totals,
        Section,
        SectionDetail,
        Detonator,
        Decoupling,
        EBSANdDevCap
    }

    /// <summary>The print buttons; a report configuration is named after the button that asks for it.</summary>
    public enum PrintReportButton
    {
        Ack,
        Totals,
        Section,
        SectionDetail,
        Detonator,
        Decoupling,
        EBSAndDevCap
    }

    /// <summary>A report configuration picked for printing, named after its print button.</summary>
    public class FRXReportConfiguration
    {
        public string Name { get; set; }
    }

    /// <summary>A filter a window can be asked to apply to the entities it lists.</summary>
    public interface IFilter
    {
    }

    /// <summary>The file type of the editor's documents.</summary>
    public static class EVFileManager
    {
        public const string FilenameExtension = "sptr";
    }
}
