using Galmevo.SPTunnels.Entities;
using Galmevo.EVLibrary;

namespace Galmevo.SPTunnels.Classes
{
    /// <summary>
    /// Interface to standardise how drawing is carried out. One implementation can be GDI
    /// drwaing, the other using the new GlDiagnostics interface.
    /// </summary>
    interface IDrawHandler
    {
        /// <summary>
        /// Draws a border representing the sectioning of each measurement onto the screen
        /// </summary>
        void DrawBorder();

        /// <summary>
        /// Draws a numeric string horizontally at the given row and column
        /// </summary>
        /// <param name="column"></param>
        /// <param name="row"></param>
        /// <param name="s"></param>
        void DrawString(int column, int row, string s);

        /// <summary>
        /// Draws a string in the right-hand column (i.e. no number first).
        /// </summary>
        /// <param name="row"></param>
        /// <param name="s"></param>
        void DrawCentredString(int row, string s);

        /// <summary>
        /// Sets the font for the drawing. Resets the text height as well.
        /// </summary>
        void SetFont();
        /// <summary>
        /// Restores the default font and height.
        /// </summary>
        void RestoreFont();
    }
}
