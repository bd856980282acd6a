/*
 * Holds one hole's values as a flat row of design and actual properties, including twelve numbered
 * deck slots and twelve initiator and booster slots, together with the SPHole it was built from.
 * Most members are plain auto-properties. WaterDepth is the exception: it is computed on each read
 * and write from the stored Water value. The conversion uses a base length (DipLength, else
 * DesignLength, else Hole.Length) and subtracts Hole.WaterStart. Because WaterDepth reads and
 * writes Water, setting either one changes what the other reports.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;
using QuateLio;
using SPCosmos;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Galmevo.SPCommon.Classes
{
    public class HoleTableData
    {
        public string HoleID { get; set; }
        public double? DesignDiameter { get; set; }
        /// <summary>
        /// Unlike DesignDiameter and ActualDiameter, Diameter is not nullable, so it reads 0 rather
        /// than null until it is set.
        /// </summary>
        public double Diameter { get; set; }
        public double? ActualDiameter { get; set; }
        public double? DesignAngle { get; set; }
        /// <summary>
        /// Angle is non-nullable beside the nullable DesignAngle, so an unset angle reads 0.
        /// </summary>
        public double Angle { get; set; }
        /// <summary>
        /// When set, DesignLength replaces Hole.Length as the base length in the WaterDepth
        /// conversion. A non-null DipLength overrides both.
        /// </summary>
        public double? DesignLength { get; set; }
        public double? DrillAdjustedDesign { get; set; }
        public double? FirstLength { get; set; }
        /// <summary>
        /// A non-null DipLength takes precedence over DesignLength and Hole.Length in both
        /// directions of the WaterDepth conversion. Changing it therefore shifts the depth reported
        /// for an unchanged Water.
        /// </summary>
        public double? DipLength { get; set; }
        public double? DrilledLength { get; set; }
        /// <summary>
        /// The Has...History flags are plain stored values; nothing in this class sets or reads
        /// them.
        /// </summary>
        public bool HasDipHistory { get; set; }
        public bool HasDesignHistory { get; set; }
        public int HoleType { get; set; }
        public int MatType { get; set; }
        public string RedrillOf { get; set; }
        public bool HasMaterialTypeHistory { get; set; }
        /// <summary>
        /// When true, WaterDepth reads as null whatever Water holds. The setter does not consult
        /// this flag, so a write still changes Water.
        /// </summary>
        public bool WetFlag { get; set; }
        public bool HasWaterHistory { get; set; }
        /// <summary>
        /// Backing value for WaterDepth. Null and 0 both make WaterDepth read as null, so a write
        /// that lands Water on exactly 0 reads back as null rather than as a depth.
        /// </summary>
        public double? Water { get; set; }
        /// <summary>
        /// Not stored: each get recomputes from Water, and each set rewrites Water. It therefore
        /// follows whatever DesignLength, DipLength and Hole hold at the moment of access.
        /// </summary>
        public double? WaterDepth
        {
            get { return this.GetWaterDepth(); }
            set { this.SetWaterDepth(value); }
        }

        public string WaterStateStr { get; set; }
        public bool HasWetSideHistory { get; set; }
        public double? WetSides { get; set; }
        public double? Grade { get; set; }
        public string WaterAfter { get; set; }
        public double DesignPowderFactor { get; set; }
        public double ActualPowderFactor { get; set; }
        public double DesignEnergyFactor { get; set; }
        public double ActualEnergyFactor { get; set; }
        public double DesignVolume { get; set; }
        public double ActualVolume { get; set; }
        public string BackfillProduct { get; set; }
        public double? Backfill { get; set; }
        public double? BackfillHorizon { get; set; }
        public double? AltBackfill { get; set; }
        public string ActualBackfillProduct { get; set; }
        public double? ActualBackfill { get; set; }
        public double? ActualBackfillHorizon { get; set; }
        public double? ActualAltBackfill { get; set; }
        public double? Redrill { get; set; }
        public bool NotDrilled { get; set; }
        public bool Abandoned { get; set; }
        public string PotentialMisfire { get; set; }
        public double? Temperature { get; set; }
        public bool HasTempHistory { get; set; }
        public double? SpecificEnergy { get; set; }
        public bool HasSpecificHistory { get; set; }
        public string Comment { get; set; }
        public bool HasCommentHistory { get; set; }
        public string ActualComment { get; set; }
        public string CosmosComment { get; set; }
        public bool HasCosmosCommentHistory { get; set; }
        public string TemplateName { get; set; }
        public double? Stemming { get; set; }
        public double? ActualStemming { get; set; }
        /// <summary>
        /// Decks 1 to 12 each repeat a five-field design block (product, length, weight, horizon,
        /// Valid) followed by a four-field ActualN block. The numbering exists only in the names,
        /// so a per-slot change has to be repeated across all twelve blocks.
        /// </summary>
        public string Deck1Product { get; set; }
        public double? Deck1Length { get; set; }
        public double? Deck1Weight { get; set; }
        public double? Deck1Horizon { get; set; }
        /// <summary>
        /// Each deck slot has a nullable Valid flag on the design side only, so null is distinct
        /// from false. The matching ActualN fields have no such flag.
        /// </summary>
        public bool? Deck1Valid { get; set; }
        public string Actual1Product { get; set; }
        public double? Actual1Length { get; set; }
        public double? Actual1Weight { get; set; }
        public double? Actual1Horizon { get; set; }
        public string Deck2Product { get; set; }
        public double? Deck2Length { get; set; }
        public double? Deck2Weight { get; set; }
        public double? Deck2Horizon { get; set; }
        public bool? Deck2Valid { get; set; }
        public string Actual2Product { get; set; }
        public double? Actual2Length { get; set; }
        public double? Actual2Weight { get; set; }
        public double? Actual2Horizon { get; set; }
        public string Deck3Product { get; set; }
        public double? Deck3Length { get; set; }
        public double? Deck3Weight { get; set; }
        public double? Deck3Horizon { get; set; }
        public bool? Deck3Valid { get; set; }
        public string Actual3Product { get; set; }
        public double? Actual3Length { get; set; }
        public double? Actual3Weight { get; set; }
        public double? Actual3Horizon { get; set; }
        public string Deck4Product { get; set; }
        public double? Deck4Length { get; set; }
        public double? Deck4Weight { get; set; }
        public double? Deck4Horizon { get; set; }
        public bool? Deck4Valid { get; set; }
        public string Actual4Product { get; set; }
        public double? Actual4Length { get; set; }
        public double? Actual4Weight { get; set; }
        public double? Actual4Horizon { get; set; }
        public string Deck5Product { get; set; }
        public double? Deck5Length { get; set; }
        public double? Deck5Weight { get; set; }
        public double? Deck5Horizon { get; set; }
        public bool? Deck5Valid { get; set; }
        public string Actual5Product { get; set; }
        public double? Actual5Length { get; set; }
        public double? Actual5Weight { get; set; }
        public double? Actual5Horizon { get; set; }
        public string Deck6Product { get; set; }
        public double? Deck6Length { get; set; }
        public double? Deck6Weight { get; set; }
        public double? Deck6Horizon { get; set; }
        public bool? Deck6Valid { get; set; }
        public string Actual6Product { get; set; }
        public double? Actual6Length { get; set; }
        public double? Actual6Weight { get; set; }
        public double? Actual6Horizon { get; set; }
        public string Deck7Product { get; set; }
        public double? Deck7Length { get; set; }
        public double? Deck7Weight { get; set; }
        public double? Deck7Horizon { get; set; }
        public bool? Deck7Valid { get; set; }
        public string Actual7Product { get; set; }
        public double? Actual7Length { get; set; }
        public double? Actual7Weight { get; set; }
        public double? Actual7Horizon { get; set; }
        public string Deck8Product { get; set; }
        public double? Deck8Length { get; set; }
        public double? Deck8Weight { get; set; }
        public double? Deck8Horizon { get; set; }
        public bool? Deck8Valid { get; set; }
        public string Actual8Product { get; set; }
        public double? Actual8Length { get; set; }
        public double? Actual8Weight { get; set; }
        public double? Actual8Horizon { get; set; }
        public string Deck9Product { get; set; }
        public double? Deck9Length { get; set; }
        public double? Deck9Weight { get; set; }
        public double? Deck9Horizon { get; set; }
        public bool? Deck9Valid { get; set; }
        public string Actual9Product { get; set; }
        public double? Actual9Length { get; set; }
        public double? Actual9Weight { get; set; }
        public double? Actual9Horizon { get; set; }
        public string Deck10Product { get; set; }
        public double? Deck10Length { get; set; }
        public double? Deck10Weight { get; set; }
        public double? Deck10Horizon { get; set; }
        public bool? Deck10Valid { get; set; }
        public string Actual10Product { get; set; }
        public double? Actual10Length { get; set; }
        public double? Actual10Weight { get; set; }
        public double? Actual10Horizon { get; set; }
        public string Deck11Product { get; set; }
        public double? Deck11Length { get; set; }
        public double? Deck11Weight { get; set; }
        public double? Deck11Horizon { get; set; }
        public bool? Deck11Valid { get; set; }
        public string Actual11Product { get; set; }
        public double? Actual11Length { get; set; }
        public double? Actual11Weight { get; set; }
        public double? Actual11Horizon { get; set; }
        public string Deck12Product { get; set; }
        public double? Deck12Length { get; set; }
        public double? Deck12Weight { get; set; }
        public double? Deck12Horizon { get; set; }
        public bool? Deck12Valid { get; set; }
        public string Actual12Product { get; set; }
        public double? Actual12Length { get; set; }
        public double? Actual12Weight { get; set; }
        public double? Actual12Horizon { get; set; }
        /// <summary>
        /// Null when no colour is assigned. Color is a struct, so the nullable wrapper is what
        /// allows an absent value.
        /// </summary>
        public Color? AlertColor { get; set; }
        /// <summary>
        /// Assigned by the constructor. WaterDepth reads Hole.Length whenever DesignLength is null,
        /// and Hole.WaterStart whenever it computes or writes a value, so Hole must be non-null on
        /// those paths.
        /// </summary>
        public SPHole Hole { get; set; }
        public DesignModeType DesignMode { get; set; }
        /// <summary>
        /// An array rather than a numbered property set; it stays null until assigned.
        /// </summary>
        public int[] DeckIns { get; set; }

        /// <summary>
        /// Initiator and booster slots 1 to 12 each have a design product and depth plus an actual
        /// product and depth. Their Valid flags are grouped in a separate block below rather than
        /// beside each slot.
        /// </summary>
        public string Init1Product { get; set; }
        public double? Init1Depth { get; set; }
        public string Booster1Product { get; set; }
        public double? Booster1Depth { get; set; }
        public string Init1ActualProduct { get; set; }
        public double? Init1ActualDepth { get; set; }
        public string Booster1ActualProduct { get; set; }
        public double? Booster1ActualDepth { get; set; }
        public string Init2Product { get; set; }
        public double? Init2Depth { get; set; }
        public string Booster2Product { get; set; }
        public double? Booster2Depth { get; set; }
        public string Init2ActualProduct { get; set; }
        public double? Init2ActualDepth { get; set; }
        public string Booster2ActualProduct { get; set; }
        public double? Booster2ActualDepth { get; set; }
        public string Init3Product { get; set; }
        public double? Init3Depth { get; set; }
        public string Booster3Product { get; set; }
        public double? Booster3Depth { get; set; }
        public string Init3ActualProduct { get; set; }
        public double? Init3ActualDepth { get; set; }
        public string Booster3ActualProduct { get; set; }
        public double? Booster3ActualDepth { get; set; }
        public string Init4Product { get; set; }
        public double? Init4Depth { get; set; }
        public string Booster4Product { get; set; }
        public double? Booster4Depth { get; set; }
        public string Init4ActualProduct { get; set; }
        public double? Init4ActualDepth { get; set; }
        public string Booster4ActualProduct { get; set; }
        public double? Booster4ActualDepth { get; set; }
        public string Init5Product { get; set; }
        public double? Init5Depth { get; set; }
        public string Booster5Product { get; set; }
        public double? Booster5Depth { get; set; }
        public string Init5ActualProduct { get; set; }
        public double? Init5ActualDepth { get; set; }
        public string Booster5ActualProduct { get; set; }
        public double? Booster5ActualDepth { get; set; }
        public string Init6Product { get; set; }
        public double? Init6Depth { get; set; }
        public string Booster6Product { get; set; }
        public double? Booster6Depth { get; set; }
        public string Init6ActualProduct { get; set; }
        public double? Init6ActualDepth { get; set; }
        public string Booster6ActualProduct { get; set; }
        public double? Booster6ActualDepth { get; set; }
        public string Init7Product { get; set; }
        public double? Init7Depth { get; set; }
        public string Booster7Product { get; set; }
        public double? Booster7Depth { get; set; }
        public string Init7ActualProduct { get; set; }
        public double? Init7ActualDepth { get; set; }
        public string Booster7ActualProduct { get; set; }
        public double? Booster7ActualDepth { get; set; }
        public string Init8Product { get; set; }
        public double? Init8Depth { get; set; }
        public string Booster8Product { get; set; }
        public double? Booster8Depth { get; set; }
        public string Init8ActualProduct { get; set; }
        public double? Init8ActualDepth { get; set; }
        public string Booster8ActualProduct { get; set; }
        public double? Booster8ActualDepth { get; set; }
        public string Init9Product { get; set; }
        public double? Init9Depth { get; set; }
        public string Booster9Product { get; set; }
        public double? Booster9Depth { get; set; }
        public string Init9ActualProduct { get; set; }
        public double? Init9ActualDepth { get; set; }
        public string Booster9ActualProduct { get; set; }
        public double? Booster9ActualDepth { get; set; }
        public string Init10Product { get; set; }
        public double? Init10Depth { get; set; }
        public string Booster10Product { get; set; }
        public double? Booster10Depth { get; set; }
        public string Init10ActualProduct { get; set; }
        public double? Init10ActualDepth { get; set; }
        public string Booster10ActualProduct { get; set; }
        public double? Booster10ActualDepth { get; set; }
        public string Init11Product { get; set; }
        public double? Init11Depth { get; set; }
        public string Booster11Product { get; set; }
        public double? Booster11Depth { get; set; }
        public string Init11ActualProduct { get; set; }
        public double? Init11ActualDepth { get; set; }
        public string Booster11ActualProduct { get; set; }
        public double? Booster11ActualDepth { get; set; }
        public string Init12Product { get; set; }
        public double? Init12Depth { get; set; }
        public string Booster12Product { get; set; }
        public double? Booster12Depth { get; set; }
        public string Init12ActualProduct { get; set; }
        public double? Init12ActualDepth { get; set; }
        public string Booster12ActualProduct { get; set; }
        public double? Booster12ActualDepth { get; set; }

        /// <summary>
        /// Valid flags for initiator slots 1 to 12, then booster slots 1 to 12, numbered like the
        /// blocks above. Null leaves the state unset, which is distinct from false.
        /// </summary>
        public bool? Init1Valid { get; set; }
        public bool? Init2Valid { get; set; }
        public bool? Init3Valid { get; set; }
        public bool? Init4Valid { get; set; }
        public bool? Init5Valid { get; set; }
        public bool? Init6Valid { get; set; }
        public bool? Init7Valid { get; set; }
        public bool? Init8Valid { get; set; }
        public bool? Init9Valid { get; set; }
        public bool? Init10Valid { get; set; }
        public bool? Init11Valid { get; set; }
        public bool? Init12Valid { get; set; }
        public bool? Booster1Valid { get; set; }
        public bool? Booster2Valid { get; set; }
        public bool? Booster3Valid { get; set; }
        public bool? Booster4Valid { get; set; }
        public bool? Booster5Valid { get; set; }
        public bool? Booster6Valid { get; set; }
        public bool? Booster7Valid { get; set; }
        public bool? Booster8Valid { get; set; }
        public bool? Booster9Valid { get; set; }
        public bool? Booster10Valid { get; set; }
        public bool? Booster11Valid { get; set; }
        public bool? Booster12Valid { get; set; }
        public bool StemmingIsCosmos { get; set; }

        /// <summary>
        /// Only Hole is assigned here. Every other member keeps its default (null for nullable and
        /// reference types, otherwise 0 or false), so unfilled nullable values read as null rather
        /// than 0.
        /// </summary>
        public HoleTableData(SPHole hole)
        {
            Hole = hole;
        }

        /// <summary>
        /// Converts the stored Water into the WaterDepth value as the base length minus Water minus
        /// Hole.WaterStart. The base length is DesignLength, else Hole.Length, replaced by
        /// DipLength when present. Example: DesignLength 12, no DipLength, Water 3, WaterStart 0
        /// gives 9; adding DipLength 10 gives 7.
        /// </summary>
        private double? GetWaterDepth()
        {
            // This line runs before the null checks, so a null DesignLength dereferences Hole even
            // when the method goes on to return null.
            double holeLength = DesignLength ?? Hole.Length;

            // WetFlag short-circuits to null even when Water holds a number.
            if (Water == null || WetFlag)
            {
                return null;
            }
            else if (Water == 0)
            {
                return null;
            }
            else
            {
                // DipLength, when present, overrides the design or hole length chosen above.
                if (DipLength != null)
                {
                    holeLength = (double)DipLength;
                }

                // Water beyond the base length returns 0 without subtracting WaterStart. For
                // example, a length of 10 with Water 11 gives 0.
                if (Water > holeLength)
                {
                    return 0;
                }
                else
                {
                    // No lower clamp applies here. Length 12, Water 3, WaterStart 1 gives 8, while
                    // Water 11.5 with the same WaterStart gives -0.5.
                    return holeLength - (double)Water - Hole.WaterStart;
                }
            }
        }

        /// <summary>
        /// Inverse of GetWaterDepth: clamps the requested depth into the range 0 to the base
        /// length, then stores Water as length minus depth minus WaterStart. A read right after a
        /// write returns the clamped value, provided WetFlag is false and the stored Water is
        /// neither 0 nor above the length.
        /// </summary>
        private void SetWaterDepth(double? value)
        {
            double holeLength = DesignLength ?? Hole.Length;


            // A null value clears Water here. The comparisons below are false for null, and the
            // lifted arithmetic on the last line produces null again, so the outcome stays null.
            if (value == null)
            {
                Water = null;
            }
            // Uses the same length precedence as the getter, so that the two conversions invert
            // each other.
            if (DipLength != null)
            {
                holeLength = (double)DipLength;
            }

            // Negative depths clamp to 0, which stores Water as the full length minus WaterStart.
            if (value < 0)
            {
                value = 0;
            }

            // Depths past the base length clamp to it. For example, 15 on a length of 12 becomes
            // 12 and stores Water as 0 minus WaterStart. With WaterStart 0 that is Water 0, which
            // the getter reports as null.
            if (value > holeLength)
            {
                value = holeLength;
            }

            // Example: length 12, WaterStart 1, value 9 stores Water 2, and reading it back gives
            // 12 minus 2 minus 1, which is 9.
            Water = (holeLength - value) - Hole.WaterStart;
        }
    }
}
