/*
 * Declares the get/set contract for design settings: waste percentages, surface tail, primer
 * offset, deck length and weight tolerances, backfill resource ids, and boolean switches for
 * backfill, deck merging, pillow decks, locking, rule reapplication, primers and GUI rules.
 * Implementers supply all storage and behaviour.
 */
namespace Galmevo.CommonDesign
{

    public interface IBaseDesignContext
    {
        double InholeWastePC { get; set; }

        double SurfaceWastePC { get; set; }

        double SurfaceTail { get; set; }

        double MaxPrimerOffset { get; set; }

        double NewDeckTolerance { get; set; }

        double NewDeckWgtTolerance { get; set; }

        string BackfillRID { get; set; }

        string AltBackfillRID { get; set; }

        double DryBufferDistance { get; set; }

        double MinDeckLength { get; set; }

        double MinProfileDeckLength { get; set; }

        double MinWetSidesDeckLength { get; set; }

        bool UseAltBackfill { get; set; }

        bool MergeDryLoading { get; set; }

        bool MergeLikeDecks { get; set; }

        bool UsePillowDecks { get; set; }

        bool LockDesign { get; set; }

        bool ReapplyRule { get; set; }

        bool PackagedPrimers { get; set; }

        bool InclPrimerWeight { get; set; }

        /// <summary>
        /// The only member typed by the ItemCountRounding enum rather than a number, string or
        /// bool.
        /// </summary>
        ItemCountRounding ItemCountRounding { get; set; }

        bool UseGUIRules { get; set; }

        bool PrependRedrillID { get; set; }
    }

}
