/*
 * Swaps a cursor for the life of a using block and puts the saved one back on Dispose: either the
 * global Cursor.Current or, when a control is given, that control's own Cursor property.
 */
using System;
using System.Windows.Forms;

namespace Calnoza.WinForms
{
    /// <summary>
    /// Changes the cursor to the hourglass and back.
    /// </summary>
    public class Hourglass : IDisposable
    {
        private Cursor _oldCursor;
        private Control _Control;

        public Hourglass()
            : this(Cursors.WaitCursor)
        {
        }

        public Hourglass(Control acontrol)
            : this(acontrol, Cursors.WaitCursor)
        {
        }

        /// <summary>
        /// The chained constructor runs first, so Cursor.Current is also set to the wait cursor.
        /// _oldCursor is then overwritten with the control's cursor, and that is the only cursor
        /// Dispose restores.
        /// </summary>
        public Hourglass(Control acontrol, Cursor acursor) : this(Cursors.WaitCursor)
        {
            _Control = acontrol;
            _oldCursor = acontrol.Cursor;
            acontrol.Cursor = acursor;
        }

        public Hourglass(Cursor cursor)
        {
            this._oldCursor = Cursor.Current;
            Cursor.Current = cursor;
        }

        #region Dispose

        public void Dispose()
        {
            if (_Control == null)
            {
                if (_oldCursor != null)
                {
                    Cursor.Current = _oldCursor;
                    _oldCursor = null;
                }
            }
            else if (_oldCursor != null)
            {
                _Control.Cursor = _oldCursor;
                _oldCursor = null;
            }
        }

        #endregion Dispose
    }
}
