/*
 * Lets callers count translation views, show one by index, and hide, move or close the form.
 */
using System.Drawing;

namespace Calnoza.WinForms
{
	public interface IFormTranslationCheck
	{
		int GetNumTranslationViews();
		void ShowTranslationView(int view);
		void Hide();
		Point Location { get; set; }
		void Close();
	}
}
