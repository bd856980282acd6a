namespace Galmevo.EVLibrary
{
    public partial class EVOpenGLControl
    {
        /// <summary>The size of the print font a new control starts with; print sizes are scaled against it.</summary>
        public const float DEFAULT_TEXT_PRINT_FONT_SIZE = 8f;

        /// <summary>A name telling which window this view is (e.g. "MAIN_WINDOW"), so that other views can follow it.</summary>
        public string UniqueID { get; set; } = "";
    }
}
