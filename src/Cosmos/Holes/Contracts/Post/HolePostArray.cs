/*
 * Body carrying an array of HolePost; null when the property is omitted.
 */
namespace Cosmos.Holes.Contracts.Post
{
    public class HolePostArray
    {
        public HolePost[] Holes { get; set; }
    }
}
