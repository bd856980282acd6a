using Galmevo.EVLibrary;

namespace Galmevo.SPCommon.Printing
{
    /// <summary>
    /// The print viewport of a hole profile view: world points go through the view's transform
    /// (hole centred, turned to the profile, face or plan orientation) and are scaled to the page.
    /// </summary>
    public class ProfilePrintScaleViewport : DefaultReportViewport
    {
        public ProfilePrintScaleViewport(int width, int height, T3DTransform transform, double printScale, double textSize, bool blackAndWhite)
            : base(width, height, transform, printScale, textSize, blackAndWhite)
        {
        }
    }
}
