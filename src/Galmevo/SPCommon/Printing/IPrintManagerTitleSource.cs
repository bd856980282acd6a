/*
 * Declares six read-only string properties through which a source supplies the title and document
 * details for printing.
 */
namespace Galmevo.SPCommon.Printing
{
    public interface IPrintManagerTitleSource
    {
        string Print_Title { get; }
        string Print_Author { get; }
        string Print_Description { get; }
        string Print_Mine { get; }
        string Print_Location { get; }
        string Print_Filename { get; }
    }
}
