/*
 * A named ring. Only the name is carried.
 */
namespace Cosmos.Holes.Contracts.Events {
    public class Ring {
        public string Name { get; set; }
    }
}
