/*
 * A named stratum interval and where it starts, by number and name.
 */
namespace Cosmos.Holes.Contracts.Events
{
    public class StrataIntervalDefinition
    {
        public string Name { get; set; }
        public int StartIntercept { get; set; }
        public string StartInterceptName { get; set; }
    }
}
