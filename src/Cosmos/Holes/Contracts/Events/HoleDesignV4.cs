/*
 * Holds only designed geometry; HoleSavedV4 keeps the design decks and initiators in separate
 * fields.
 */
using Position = Cosmos.Holes.Contracts.Get.Position;
namespace Cosmos.Holes.Contracts.Events
{
    public class HoleDesignV4
    {
        public decimal Diameter { get; set; }
        public decimal Length { get; set; }
        public Position Collar { get; set; }
        public decimal Bearing { get; set; }
        public decimal Angle { get; set; }
        public bool Breakthrough { get; set; }
    }
}
