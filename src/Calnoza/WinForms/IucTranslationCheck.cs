/*
 * Control-level contract for counting translation views and showing one by index.
 */
namespace Calnoza.WinForms
{
	public interface IucTranslationCheck
	{
		int GetNumTranslationViews();
		void ShowTranslationView(int view);
	}
}
