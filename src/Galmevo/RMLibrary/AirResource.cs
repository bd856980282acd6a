/*
 * Marks an explosive resource as air by giving RID_AIR as its resource ID.
 */
namespace Galmevo.RMLibrary
{
    public class AirResource : ExplResource
    {
        public override string GetRID()
        {
            return RID_AIR;
        }
    }
}
