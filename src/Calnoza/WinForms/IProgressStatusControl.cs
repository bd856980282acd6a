namespace Calnoza.WinForms
{
	/// <summary>
	/// Returns the progress as an int with no fixed scale, unlike SetProgress, which takes a
	/// fraction from 0.0 to 1.0.
	/// </summary>
	public delegate int GetProgressValue();

	/// <summary>
	/// This controls can be displayed on the status strip to show and update progress, status information.
	/// </summary>
	public interface IProgressStatusControl
	{
		/// <summary>
		/// Sets the progress bar to level between 0 and 1.
		/// </summary>
		/// <param name="progress">Percentage complete 0.0-1.0</param>
		void SetProgress(double progress);
		/// <summary>
		/// Set active text status information.
		/// </summary>
		/// <param name="status">text</param>
		void SetStatus(string status);
		/// <summary>
		/// Set cursor coordinates.
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <param name="z"></param>
		void SetCoordinates(double x, double y, double z);
		/// <summary>
		/// Get current status message. 
		/// </summary>
		/// <returns>Current message/status.</returns>
		string GetStatus();
	}
}
