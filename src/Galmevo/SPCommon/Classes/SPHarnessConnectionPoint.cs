/*
 * Connection point variant that names itself as a harness point in ToString and always reports
 * itself visible.
 */
namespace Galmevo.SPCommon.Classes
{
	public class SPHarnessConnectionPoint : SPConnectionPoint
	{
		public SPHarnessConnectionPoint():base()
		{
		}

		public SPHarnessConnectionPoint(EVLibrary.T3DVector coords, EVLibrary.ILayer layer) :
			base(coords, layer)
		{
		}

        public override string ToString()
        {
            return "SPHarnessConnectionPoint";
        }

        public override bool IsVisible()
        {
            return true;
        }
	}
}
