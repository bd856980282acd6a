/*
 * Contract for showing progress, status text and X/Y/Z coordinates, plus a progress-value callback
 * delegate.
 */
namespace Calnoza.WinForms {
	public delegate int GetProgressValue();
	public interface IProgressStatusControl {
		void SetProgress(double progress);
		void SetStatus(string status);
		void SetCoordinates(double x, double y, double z);
		string GetStatus();
	}
}
