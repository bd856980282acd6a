/*
 * Plain data holder for one borehole: collar and toe points, diameter and name.
 */
using Galmevo.EVLibrary;

namespace Galmevo.SPCommon.Classes
{
	public class BlastMetrixBorehole
	{
		public T3DVector _Collar;
		public T3DVector _Toe;
		public double _Diameter;
		public string _Name = "";
	}
}
