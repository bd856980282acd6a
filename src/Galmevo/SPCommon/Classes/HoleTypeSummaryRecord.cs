/*
 * Carries one summary row per hole type: name, hole count, item, section and quantity. The
 * quantity's display text comes from UnitsMgr using the format "0.#", in either the record's own
 * unitType or a unit the caller supplies.
 */
using QuateLio;

namespace Galmevo.SPCommon.Classes
{
    public class HoleTypeSummaryRecord
    {
        public string holeTypeName { get; set; }
        public int numHoles { get; set; }
        public string itemName;
        public string section;
        public int holeTypeId;
        public double quantity;
        public string DisplayQuantity { get { return UnitsMgr.DisplayStrWithUnits(quantity, unitType, "0.#"); } }
        public string DisplayQuantityX(UnitType unitTypeX) { return UnitsMgr.DisplayStrWithUnits(quantity, unitTypeX, "0.#"); }
        public UnitType unitType;
        public double sortable;
        public bool isInertExplosive;
    }
}
