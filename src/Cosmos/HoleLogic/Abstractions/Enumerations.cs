using System.Collections.Generic;

namespace Cosmos.HoleLogic.Abstractions
{
    /// <summary>
    /// Represents the mode used while consuming deck/initiator design.
    /// </summary>
    public enum ConsumptionMode
    {
        /// <summary>
        /// Represents that no consumption mode is specified.
        /// </summary>
        None = 0,

        /// <summary>
        /// Represents a consumption mode where the design is consumed by a fixed unit.
        /// </summary>
        Unit = 1,
    }

    /// <summary>
    /// Represents the density mode enumeration.
    /// </summary>
    public enum DensityMode
    {
        /// <summary>
        /// Represents a default value when no other supported mode is specified incorrectly.
        /// </summary>
        Unknown = -1,

        /// <summary>
        /// Represents a density mode where the nominal density of the product should be used.
        /// </summary>
        Nominal = 0,

        /// <summary>
        /// Represents a density mode where the density of the product should be calculated as
        /// a function of the length of the deck which will be sung to load the product.
        /// </summary>
        Calculated = 1,

        /// <summary>
        /// Represents a density mode where the density of the product should be calculated as
        /// by a density mapping strategy where the inputs to the function are the length and
        /// diameter of the deck which will be used to load the product.
        /// </summary>
        CalculatedUsingTable = 2,
    }

    /// <summary>
    /// No explicit values, so Bulk is 0 and is the default. Reordering the members changes any
    /// stored numeric values.
    /// </summary>
    public enum DeckProductType
    {
        Bulk,
        Stemming,
        Air,
        Packaged
    }

    /// <summary>
    /// Length is read-only, so implementers derive it from the horizons rather than storing it
    /// separately.
    /// </summary>
    public interface IInitiatorHoleSection
    {
        decimal BottomHorizon { get; set; }
        decimal TopHorizon { get; set; }
        decimal Length { get; }
        decimal PositionTopDepth { get; set; }
        decimal PositionMiddleDepth { get; set; }
        decimal PositionBottomDepth { get; set; }
        List<InitiatorDesign> Initiators { get; set; }
    }

    /// <summary>
    /// Represents the predefined position values for initiator hole section slices.
    /// </summary>
    public enum InitiatorPosition
    {
        /// <summary>
        /// Position was not set or is some otherwise undefined value.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Position is 100% top (calculated depth is same as slice top depth).
        /// </summary>
        Top = 1,

        /// <summary>
        /// Position is 50% (calculated depth is the center of the top and bottom depths).
        /// </summary>
        Middle = 2,

        /// <summary>
        /// Position is 100% bottom (calculated depth is same as slice bottom depth).
        /// </summary>
        Bottom = 3,

        /// <summary>
        /// [Reserved] Position is set to the closest grade below the initiator's.
        /// </summary>
        Grade = 4,

        /// <summary>
        /// [Reserved] Position is set to a percentage depth (as entered by the user).
        /// </summary>
        PercentageDepth = 5,
    }

    /// <summary>
    /// A helpful definition of constants that can be used across various processes to import and export hole tags.
    /// </summary>
    public static class Tags
    {
        public const string actual_decks_deviate_from_design = "actual_decks_deviate_from_design";

        public const string actuals_only = "actuals_only";

        public const string backfill = "backfill";

        public const string backfill_loaded = "backfill_loaded";

        public const string conflicting_measurements = "conflicting_measurements";

        public const string conflict_not_drilled_actuals = "conflict_not_drilled_actuals";

        public const string conflict_final_stemming_hole_length = "conflict_final_stemming_hole_length";

        public const string conflict_final_stemming_horizon = "conflict_final_stemming_horizon";

        public const string conflict_deck_num_horizon = "conflict_deck_num_horizon";

        public const string conflict_depth_water_hole_length = "conflict_depth_water_hole_length";

        public const string conflict_depth_wet_sides_hole_length = "conflict_depth_wet_sides_hole_length";

        public const string conflict_water_after_deck_no_deck = "conflict_water_after_deck_no_deck";

        public const string conflict_water_after_deck_no_horizon = "conflict_water_after_deck_no_horizon";

        public const string conflict_water_after_deck_horizon_above_water = "conflict_water_after_deck_horizon_above_water";

        public const string conflict_deck_above_zero_horizon_deck = "conflict_deck_above_zero_horizon_deck";

        public const string conflict_deck_horizon_hole_length = "conflict_deck_horizon_hole_length";

        public const string conflict_no_product_weight = "conflict_no_product_weight";

        public const string conflict_no_product_item_count = "conflict_no_product_item_count";

        public const string conflict_bulk_inert_product_item_count = "conflict_bulk_inert_product_item_count";

        public const string conflict_package_product_weight = "conflict_package_product_weight";

        public const string dipped = "dipped";

        public const string drill_actual = "drill_actual";

        public const string drilling_designed = "drilling_designed";

        public const string explosives_loading_complete = "explosives_loading_complete";

        public const string explosives_loading_partial = "explosives_loading_partial";

        public const string invalid_hole = "invalid_hole";

        public const string invalid_hole_no_diameter = "invalid_hole_no_diameter";

        public const string invalid_hole_no_length = "invalid_hole_no_length";

        public const string invalid_design = "invalid_design";

        public const string invalid_design_decks_too_long = "invalid_design_decks_too_long";

        public const string invalid_design_decks_too_short = "invalid_design_decks_too_short";

        public const string invalid_design_no_range_found_for_hole_length = "invalid_design_no_range_found_for_hole_length";

        public const string invalid_design_product_exceeds_critical_density = "invalid_design_product_exceeds_critical_density";

        public const string invalid_design_product_diameter_out_of_range = "invalid_design_product_diameter_out_of_range";

        public const string invalid_design_density_unknown = "invalid_design_density_unknown";

        public const string invalid_initiator_design = "invalid_initiator_design";

        public const string invalid_initiator_design_no_range_found_for_charge = "invalid_initiator_design_no_range_found_for_charge";

        public const string invalid_initiator_design_product_unavailable = "invalid_initiator_design_product_unavailable";

        public const string invalid_initiator_design_grade_incalculable = "invalid_initiator_design_grade_incalculable";

        public const string invalid_initiator_design_unknown_position = "invalid_initiator_design_unknown_position";

        public const string invalid_min_deck_length_wet_sides_rules = "invalid_min_deck_length_wet_sides_rules";

        public const string invalid_design_deck_height_out_of_density_table = "invalid_design_deck_height_out_of_density_table";

        public const string invalid_design_hole_diameter_below_min_diameter = "invalid_design_hole_diameter_below_min_diameter";

        public const string invalid_rule_action = "invalid_rule_action";

        public const string is_redrill = "is_redrill";

        public const string not_drilled = "not_drilled";

        public const string abandoned = "abandoned";

        public const string product_unavailable = "product_unavailable";

        public const string redrill = "redrill";

        public const string stemmed = "stemmed";

        public const string truncated_design = "truncated_design";

        public const string wet = "wet";

        public const string wet_explicit = "wet_explicit";

        public const string wet_sides = "wet_sides";

        public const string wet_tolerance = "wet_tolerance";

        public const string zero_diameter = "zero_diameter";

        public const string no_sdb_due_to_invalid_density = "no_sdb_due_to_invalid_density";

        public const string no_sdb_due_to_unknown_density_mode = "no_sdb_due_to_unknown_density_mode";

        public const string no_sdb_due_to_deck_length_unavailable = "no_sdb_due_to_deck_length_unavailable";
    }
}
