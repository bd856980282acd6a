using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Galmevo.SPCommon.Vibration
{
	/// <summary>
	/// Provides the data used to write vibration output files that drive MSW.
	/// </summary>
	public interface IMSWVibrationProvider
	{
		/// <summary>
		/// Name of the file the vibration output belongs to.
		/// </summary>
		string FileName {get;}

		/// <summary>
		/// Marks the provider's data as changed.
		/// </summary>
		void SetModified();

		/// <summary>
		/// The sites monitor points
		/// </summary>
		IEnumerable<SPMonitorPointClass> MonitorPointsEnum {get;}

		/// <summary>
		/// The settings for the MSW.
		/// </summary>
		SPMSWModel MSWModel {get; set;}

		/// <summary>
		/// Get the timing linked list with a total of all nodes and total of all charges
		/// </summary>
		void WriteMSWTimingLinkedList(out MemoryStream aStream, out int totalNodes, out int totalCharges, double lscale,double wscale, int aFormat, bool useActuals, bool errorIfMissingAFiringEvent = true);

		/// <summary>
		/// Calculate the MSD
		/// </summary>
		bool CalculateMSD(T3DVector coords, bool useActuals, out int holesMissingData, out string holeID, out double msd, out double dist, out double charge);

		///<summary>Check if the calculation/drill state has ignored holes and show a relevant warning message.</summary>
		///<remarks>Relevant here means that IncludeDrilledHoles and/or HoleCalcReqCompleted is set to false in the SPMSWModel.</remarks>
		///<returns>A boolean value indicating whether the user has opted to continue to MSW, true if he wants MSW or MSW Report to run for all holes regardless of them being drilled.</returns>
		bool CheckForIgnoredHoles(Form form, DesignStateType? designState);
	}
}
