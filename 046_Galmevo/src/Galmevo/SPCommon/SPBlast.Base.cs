using System.Collections.Generic;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;

namespace Galmevo.SPCommon
{
	/// <summary>
	/// The members of the open-pit blast that its base and the vibration model ask for: the new
	/// harness of the blast, the hole nearest a point of the view, the blast's monitor points.
	/// </summary>
	public partial class SPBlast
	{
		public override SPHarness NewHarness()
		{
			return new SPHarness();
		}

		/// <summary>The hole whose collar is nearest the view point (x, y); the blast is seen in plan, so toes are not tried.</summary>
		public override BaseHole FindNearestHole(IEditView EditView, int x, int y)
		{
			return SPLeadinTool.FindNearestHole(this, EditView, x, y, false);
		}

		/// <summary>The monitor points of the blast, for the vibration model.</summary>
		public IEnumerable<SPMonitorPointClass> MonitorPointsEnum => _MonitorPoints;
	}
}
