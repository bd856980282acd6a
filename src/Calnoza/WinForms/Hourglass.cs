/*
 * Shows a different cursor, the wait cursor by default, until Dispose puts back the cursor saved
 * at construction. Given a control, that control's Cursor property is changed; otherwise the
 * global Cursor.Current is.
 */
using System;
using System.Windows.Forms;

namespace Calnoza.WinForms
	{
	public class Hourglass : IDisposable
		{
		private System.Windows.Forms.Cursor _oldCursor = null;
		private System.Windows.Forms.Control _Control = null;

		public Hourglass() : this(Cursors.WaitCursor)
			{
			}

		public Hourglass(System.Windows.Forms.Control acontrol) : this(acontrol, Cursors.WaitCursor)
			{
			}

		/// <summary>
		/// Chains to the wait-cursor constructor, which also sets Cursor.Current; _oldCursor is
		/// then overwritten with the control's cursor, which is what Dispose restores.
		/// </summary>
		public Hourglass(System.Windows.Forms.Control acontrol, System.Windows.Forms.Cursor acursor) : this(Cursors.WaitCursor)
			{
			_Control = acontrol;
			_oldCursor = acontrol.Cursor;
			acontrol.Cursor = acursor;
			}

		public Hourglass(Cursor cursor) : base()
			{
			_oldCursor = System.Windows.Forms.Cursor.Current;
			System.Windows.Forms.Cursor.Current = cursor;
			}

		public void Dispose()
			{
			if (_Control == null)
				{
				if (_oldCursor != null)
					{
					System.Windows.Forms.Cursor.Current = _oldCursor;
					_oldCursor = null;
					}
				}
			else
				{
				if (_oldCursor != null)
					{
					_Control.Cursor = _oldCursor;
					_oldCursor = null;
					}
				}
			}
		}
	}
