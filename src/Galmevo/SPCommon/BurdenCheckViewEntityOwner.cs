namespace Galmevo.SPCommon
{
	/// <summary>
	/// The burden check view's owner: the front-row burden view's plan of holes and face, with
	/// the same layers and hole visibilities.
	/// </summary>
	public class BurdenCheckViewEntityOwner : FrontRowBurdenViewEntityOwner
	{
		public BurdenCheckViewEntityOwner(bool designTrack) : base(designTrack)
		{
		}
	}
}
