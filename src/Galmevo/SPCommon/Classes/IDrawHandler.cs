/*
 * Internal text-drawing contract on a column and row grid, with font set and restore.
 */
namespace Galmevo.SPCommon.Classes {
    interface IDrawHandler {
        void DrawBorder();
        void DrawString(int column, int row, string s);
        void DrawCentredString(int row, string s);
        void SetFont(bool screenPrint);
        void RestoreFont();
    }
}
