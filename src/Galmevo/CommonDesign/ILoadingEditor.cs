namespace Galmevo.CommonDesign
{
    /// <summary>
    /// Different view classes can each implement this interface to provide common code access
    /// across the windows.
    /// </summary>
    public interface ILoadingEditor
    {

        /// <summary>
        /// Lets the shared editing code ask any view for the cursor it shows while moving a point.
        /// </summary>
        System.Windows.Forms.Cursor MovePtCur { get; }
    }
}
