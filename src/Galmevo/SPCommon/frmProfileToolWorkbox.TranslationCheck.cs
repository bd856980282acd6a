/*
 * Explicitly implements IFormTranslationCheck on the form, forwarding Hide, Close and Location to
 * the form's own members, and declares an orientation enum and a private struct.
 */
using Calnoza.WinForms;
using DevExpress.XtraEditors;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Galmevo.SPCommon {
	public partial class frmProfileToolWorkbox : XtraForm, IFormTranslationCheck, INotifyObserver {
		#region IFormTranslationCheck Members

		void IFormTranslationCheck.Hide() {
			Hide();
		}

		void IFormTranslationCheck.Close() {
			Close();
		}

		Point IFormTranslationCheck.Location {
			get {
				return Location;
			}
			set {
				Location = value;
			}
		}

		#endregion

		/// <summary>
		/// Horizontal has no explicit value, so it takes 2, one past Face.
		/// </summary>
		public enum ProfileViewOrientation { Profile = 0, Face = 1, Horizontal }
		[StructLayout(LayoutKind.Auto)]
		private struct ss {
			public SPHole selected;
		}
	}
}
