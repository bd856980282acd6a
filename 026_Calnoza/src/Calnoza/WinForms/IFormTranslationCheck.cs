/*
 * Forms and controls exposing numbered translation views; the form variant can also hide, close
 * and be positioned.
 */
using System.Drawing;

namespace Calnoza.WinForms {
	public interface IFormTranslationCheck {
		int GetNumTranslationViews();
		void ShowTranslationView(int view);
		void Hide();
		void Close();
		Point Location { get; set; }
	}

	public interface IucTranslationCheck {
		int GetNumTranslationViews();
		void ShowTranslationView(int view);
	}
}
