/*
 * Keeps one hole's loading as a grid row, with design values read from the hole's final loading
 * when the record is built and actual values that each carry a PropertyState. Actuals come in
 * through SetDeckValues, which marks them Updated, or through SetDeckCosmosValues, which marks
 * them Measured. CopyTempValues puts design values into Unknown fields so they can be shown, and
 * ResetTempValues removes them again and reconciles states with values. GetDeckValues returns only
 * values whose state is not Unknown, and HasDeck, UpdatePackagedFlag, GetDeck and WriteCSV read
 * decks through it. BuildLoading stacks the known decks upward from the hole length into a new
 * HoleLoading, and UpdateActualLoading stores that loading on the hole. The per-deck arrays and
 * the Deck1 to Deck12 properties share one numbering, with 0 for the backfill and 1 upward from
 * the bottom.
 */
using System;
using System.Text;


using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Classes;
using QuateLio;
using Galmevo.RMLibrary;

namespace Galmevo.SPCommon.Classes
{
    /// <summary>
    /// A grid record for a hole.
    /// </summary>
    public class LoadingGridRecord
    {

        /// <summary>
        /// Where an actual value came from. Unknown means nothing was entered, and any value in the
        /// field is only a design fill-in. Measured means it was read from a hole deck or set
        /// through SetDeckCosmosValues. Updated means it was entered through SetDeckValues, and
        /// only Updated values count as changes for HasUpdatedData and WriteCSV.
        /// </summary>
        public enum PropertyState
        {
            /// <summary>
            /// Unknown is the first member and so the enum's default value, which is why the
            /// freshly allocated state arrays in the constructor start with every slot Unknown
            /// without an explicit loop.
            /// </summary>
            Unknown,
            /// <summary>
            /// GetDeckValues, HasDeck and BuildLoading treat Measured exactly like Updated, so the
            /// difference between the two states only matters to HasUpdatedData, HasCosmosData and
            /// WriteCSV.
            /// </summary>
            Measured,
            /// <summary>
            /// Only SetDeckValues assigns this state. SetDeckCosmosValues overwrites it with
            /// Measured for any property it sets, so a later cosmos value takes an entry out of
            /// WriteCSV.
            /// </summary>
            Updated
        }


        /// <summary>
        /// Highest deck number the grid holds. Slot 0 of every per-deck array is the backfill, so
        /// arrays are sized MAX_DECKS + 1. Only Deck1 to Deck12 properties exist, so raising this
        /// value also needs matching properties and switch cases.
        /// </summary>
        public static int MAX_DECKS = 12;

        /// <summary>
        /// Assigned only in the constructor. Length, Hole, CopyTempValues, BuildLoading and
        /// UpdateActualLoading all read this same hole, so design fill-ins and the built loading
        /// both come from and go to the hole given at construction.
        /// </summary>
        private SPHole _Hole;

        /// <summary>
        ///  Hole ID
        /// </summary>
        public string HoleId { get; set; }

        /// <summary>
        /// Set true only in the constructor, when the last entry of the final loading is a
        /// backfill. CopyTempValues reads it to shift design deck positions up by one, while
        /// BuildLoading ignores it and relies on HasBackfill, so a design backfill does not by
        /// itself produce a backfill in the built loading.
        /// </summary>
        public bool DesignHasBackFill { get; set; }
        public bool ActualHasBackFill { get; set; }

        /// <summary>
        /// Per-property state, indexed by deck number: 0 is the backfill and 1 to MAX_DECKS are the
        /// decks counted from the bottom. The backfill only uses the product and horizon slots.
        /// </summary>
        public PropertyState[] ProductState { get; set; }
        /// <summary>
        /// Uses the same deck numbering as ProductState. The backfill has no weight or quantity,
        /// and no method here moves slot 0 of WeightState or QtyState away from Unknown, so
        /// HasUpdatedData and HasCosmosData see only product and horizon states for the backfill.
        /// </summary>
        public PropertyState[] WeightState { get; set; }
        public PropertyState[] HorizonState { get; set; }
        public PropertyState[] QtyState { get; set; }


        /// <summary>
        /// Design flags come from the design explosive. The actual flags follow the chosen actual
        /// product, and fall back to the design flags when no product is set.
        /// </summary>
        public bool[] IsDesignPackaged { get; set; }
        /// <summary>
        /// Filled from the design explosive's Stemming alone. The actual flag also counts air as
        /// stemming, so the two can differ for the same product.
        /// </summary>
        public bool[] IsDesignStemming { get; set; }
        /// <summary>
        /// Written by SetActualDeck from the hole deck's explosive, by UpdatePackagedFlag from the
        /// looked-up product, and copied from the design flags in CopyTempValues and
        /// ResetTempValues. ClearActuals sets every slot to false before its reset copies the
        /// design flags back into decks 1 to 12.
        /// </summary>
        public bool[] IsPackaged { get; set; }
        /// <summary>
        /// SetActualDeck and UpdatePackagedFlag set this true for a stemming product or for an air
        /// product, so an air deck shows as stemming even when its explosive's Stemming is false.
        /// </summary>
        public bool[] IsStemming { get; set; }



        // BackFill
        public string BackfillDesignProduct { get; set; }
        /// <summary>
        /// Nullable because the design may have no backfill.
        /// </summary>
        public double? BackfillDesignHorizon { get; set; }


        /// <summary>
        /// Holds a resource id, from GetGRID, from ExplosiveGRID or from the caller of
        /// SetDeckValues, not a PackName like BackfillDesignProduct. GetDeck passes it to
        /// GetResource when the backfill is built.
        /// </summary>
        public string BackfillActualProduct { get; set; }
        /// <summary>
        /// Stored in the units from Convert(UnitType.Length), the same units as the design horizon.
        /// GetDeck turns it into a layout value with ConvertExternal before BuildLoading uses it
        /// against the hole length.
        /// </summary>
        public double? BackfillActualHorizon { get; set; }


        // Deck 1 data
        public string Deck1DesignProduct { get; set; }
        /// <summary>
        /// Design numbers are plain doubles, so a deck the design does not have keeps 0 here.
        /// CopyTempValues copies that 0 into the actual field, where it stays a fill-in because its
        /// state remains Unknown.
        /// </summary>
        public double Deck1DesignWeight { get; set; }
        public double Deck1DesignHorizon { get; set; }
        public double Deck1DesignQty { get; set; }

        /// <summary>
        /// Holds a resource id that GetDeckValues resolves. When it is null, ResetTempValues resets
        /// the whole deck, clearing weight, horizon and quantity even if they were known.
        /// </summary>
        public string Deck1ActualProduct { get; set; }
        /// <summary>
        /// Actual values are null when nothing is known. CopyTempValues may fill them from the
        /// design without changing their state, and ResetTempValues nulls them again.
        /// </summary>
        public double? Deck1ActualWeight { get; set; }
        public double? Deck1ActualHorizon { get; set; }
        public double? Deck1ActualQty { get; set; }
        

        // Deck 2 data
        public string Deck2DesignProduct { get; set; }
        public double Deck2DesignWeight { get; set; }
        public double Deck2DesignHorizon { get; set; }
        public double Deck2DesignQty { get; set; }

        public string Deck2ActualProduct { get; set; }
        public double? Deck2ActualWeight { get; set; }
        public double? Deck2ActualHorizon { get; set; }
        public double? Deck2ActualQty { get; set; }

        // Deck 3 data
        public string Deck3DesignProduct { get; set; }
        public double Deck3DesignWeight { get; set; }
        public double Deck3DesignHorizon { get; set; }
        public double Deck3DesignQty { get; set; }

        public string Deck3ActualProduct { get; set; }
        public double? Deck3ActualWeight { get; set; }
        public double? Deck3ActualHorizon { get; set; }
        public double? Deck3ActualQty { get; set; }

        // Deck 4 data
        public string Deck4DesignProduct { get; set; }
        public double Deck4DesignWeight { get; set; }
        public double Deck4DesignHorizon { get; set; }
        public double Deck4DesignQty { get; set; }

        public string Deck4ActualProduct { get; set; }
        public double? Deck4ActualWeight { get; set; }
        public double? Deck4ActualHorizon { get; set; }
        public double? Deck4ActualQty { get; set; }

        // Deck 5 data
        public string Deck5DesignProduct { get; set; }
        public double Deck5DesignWeight { get; set; }
        public double Deck5DesignHorizon { get; set; }
        public double Deck5DesignQty { get; set; }

        public string Deck5ActualProduct { get; set; }
        public double? Deck5ActualWeight { get; set; }
        public double? Deck5ActualHorizon { get; set; }
        public double? Deck5ActualQty { get; set; }

        // Deck 6 data
        public string Deck6DesignProduct { get; set; }
        public double Deck6DesignWeight { get; set; }
        public double Deck6DesignHorizon { get; set; }
        public double Deck6DesignQty { get; set; }

        public string Deck6ActualProduct { get; set; }
        public double? Deck6ActualWeight { get; set; }
        public double? Deck6ActualHorizon { get; set; }
        public double? Deck6ActualQty { get; set; }

        // Deck 7 data
        public string Deck7DesignProduct { get; set; }
        public double Deck7DesignWeight { get; set; }
        public double Deck7DesignHorizon { get; set; }
        public double Deck7DesignQty { get; set; }

        public string Deck7ActualProduct { get; set; }
        public double? Deck7ActualWeight { get; set; }
        public double? Deck7ActualHorizon { get; set; }
        public double? Deck7ActualQty { get; set; }

        // Deck 8 data
        public string Deck8DesignProduct { get; set; }
        public double Deck8DesignWeight { get; set; }
        public double Deck8DesignHorizon { get; set; }
        public double Deck8DesignQty { get; set; }

        public string Deck8ActualProduct { get; set; }
        public double? Deck8ActualWeight { get; set; }
        public double? Deck8ActualHorizon { get; set; }
        public double? Deck8ActualQty { get; set; }

        // Deck 9 data
        public string Deck9DesignProduct { get; set; }
        public double Deck9DesignWeight { get; set; }
        public double Deck9DesignHorizon { get; set; }
        public double Deck9DesignQty { get; set; }

        public string Deck9ActualProduct { get; set; }
        public double? Deck9ActualWeight { get; set; }
        public double? Deck9ActualHorizon { get; set; }
        public double? Deck9ActualQty { get; set; }

        // Deck 10 data
        public string Deck10DesignProduct { get; set; }
        public double Deck10DesignWeight { get; set; }
        public double Deck10DesignHorizon { get; set; }
        public double Deck10DesignQty { get; set; }

        public string Deck10ActualProduct { get; set; }
        public double? Deck10ActualWeight { get; set; }
        public double? Deck10ActualHorizon { get; set; }
        public double? Deck10ActualQty { get; set; }

        // Deck 11 data
        public string Deck11DesignProduct { get; set; }
        public double Deck11DesignWeight { get; set; }
        public double Deck11DesignHorizon { get; set; }
        public double Deck11DesignQty { get; set; }

        public string Deck11ActualProduct { get; set; }
        public double? Deck11ActualWeight { get; set; }
        public double? Deck11ActualHorizon { get; set; }
        public double? Deck11ActualQty { get; set; }

        // Deck 12 data
        public string Deck12DesignProduct { get; set; }
        public double Deck12DesignWeight { get; set; }
        /// <summary>
        /// Deck 12 is the highest deck the grid holds. A final loading with more entries reaches
        /// SetDeck with numbers above 12, and those entries are left out of the design without any
        /// error.
        /// </summary>
        public double Deck12DesignHorizon { get; set; }
        public double Deck12DesignQty { get; set; }

        public string Deck12ActualProduct { get; set; }
        public double? Deck12ActualWeight { get; set; }
        public double? Deck12ActualHorizon { get; set; }
        public double? Deck12ActualQty { get; set; }


        /// <summary>
        /// Hole length. BuildLoading uses it as the starting horizon for stacking decks from the
        /// bottom up.
        /// </summary>
        public double Length => _Hole.Length;

        /// <summary>
        /// The same hole instance the record reads from; WriteCSV takes the hole's Guid from it for
        /// the first column, rather than HoleId.
        /// </summary>
        public SPHole Hole => _Hole;



        #region On Create.

        /// <summary>
        /// Reads the design from the hole's final loading. In that loading the last entry is the
        /// bottom deck, so the loop walks the entries backwards and design deck 1 is the lowest
        /// non-backfill deck. For example, with 4 entries where the last is backfill, entries 2, 1
        /// and 0 become design decks 1, 2 and 3. The actual values all start null and Unknown.
        /// </summary>
        public LoadingGridRecord(SPHole hole)
        {
            // Kept for the lifetime of the record because CopyTempValues goes back to the hole's
            // final loading for product ids, and BuildLoading and UpdateActualLoading read and
            // replace its loading later.
            _Hole = hole;
            HoleId = hole.HoleID;

            // One extra slot so index 0 can hold the backfill.
            ProductState = new PropertyState[LoadingGridRecord.MAX_DECKS + 1];
            WeightState = new PropertyState[LoadingGridRecord.MAX_DECKS + 1];
            HorizonState = new PropertyState[LoadingGridRecord.MAX_DECKS + 1];
            QtyState = new PropertyState[LoadingGridRecord.MAX_DECKS + 1];

            // The constructor fills only the design flags. The actual flags stay false until
            // CopyTempValues, ResetTempValues, SetActualDeck or UpdatePackagedFlag sets them.
            IsDesignPackaged = new bool[LoadingGridRecord.MAX_DECKS + 1];
            IsPackaged = new bool[LoadingGridRecord.MAX_DECKS + 1];
            IsDesignStemming = new bool[LoadingGridRecord.MAX_DECKS + 1];
            IsStemming = new bool[LoadingGridRecord.MAX_DECKS + 1];

            // Set the design
            int bfdeck = 0;
            // A backfill can only be the bottom entry, so only the last entry is checked. When it
            // is present, the deck loop starts one entry higher.
            if (hole.FinalLoading.Decks[hole.FinalLoading.NumDecks - 1].IsBackFill != false)
            {
                // Reads the bottom entry, which for a loading of 4 entries is Decks[3].
                // SetBackFill stores only design values: the product name, the converted start as
                // horizon, and the two design flags in slot 0.
                SetBackFill(hole.FinalLoading.Decks[hole.FinalLoading.NumDecks - 1]);
                // With bfdeck 1 the loop below starts at NumDecks - 2, so the backfill entry is
                // not read a second time as design deck 1.
                bfdeck = 1;
                // CopyTempValues relies on this flag to know that DecksFromBottom(0) is the
                // backfill and that deck positions start one higher.
                DesignHasBackFill = true;
            }
            // Starts at 1 because slot 0 of every per-deck array belongs to the backfill, whether
            // or not the design has one.
            int ideckdesign = 1;
            // Walks from the bottom non-backfill entry up to the top entry (index 0).
            for (int k = hole.FinalLoading.NumDecks - 1 - bfdeck; k >= 0; k--)
            {
                // The number keeps growing past 12 for long loadings. For example, 14 entries with
                // no backfill give numbers 1 to 14, and SetDeck ignores 13 and 14, keeping only
                // the bottom 12 decks.
                SetDeck(ideckdesign, hole.FinalLoading.Decks[k]);
                ideckdesign++;
            }

        }

        #endregion On Create.


        /// <summary>
        /// True when any property of any deck, including the backfill, was entered through
        /// SetDeckValues.
        /// </summary>
        public bool HasUpdatedData()
        {

            // Covers all 13 slots, backfill included, and returns at the first Updated state
            // found; a record with no Updated state scans every slot and returns false.
            for (int icute = 0; icute <= LoadingGridRecord.MAX_DECKS; icute++)
            {
                if (ProductState[icute] == PropertyState.Updated ||
                    WeightState[icute] == PropertyState.Updated ||
                    HorizonState[icute] == PropertyState.Updated ||
                    QtyState[icute] == PropertyState.Updated)
                    return true;
            }

            return false;

        }



        /// <summary>
        /// True when any property came from a hole deck or from SetDeckCosmosValues.
        /// </summary>
        public bool HasCosmosData()
        {

            // Same scan as HasUpdatedData but for Measured. Both can be true at once, for example
            // with a measured deck 2 and an updated deck 5.
            for (int icute = 0; icute <= LoadingGridRecord.MAX_DECKS; icute++)
            {
                if (ProductState[icute] == PropertyState.Measured ||
                    WeightState[icute] == PropertyState.Measured ||
                    HorizonState[icute] == PropertyState.Measured ||
                    QtyState[icute] == PropertyState.Measured)
                    return true;
            }

            return false;

        }




        /// <summary>
        /// Drops every actual. States go to Unknown first, so that ResetTempValues then nulls every
        /// actual value and restores the design packaged and stemming flags.
        /// </summary>
        public void ClearActuals()
        {
            // Covers slot 0 as well. Slot 0's actual flags stay false afterwards, because
            // ResetTempValues copies design flags back only for decks 1 to 12 and leaves the
            // backfill flags alone.
            for (int ideck = 0; ideck <= LoadingGridRecord.MAX_DECKS; ideck++)
            {
                IsPackaged[ideck] = false;
                IsStemming[ideck] = false;
                // Setting every state to Unknown before the reset is what makes ResetTempValues
                // null the values: it resets a deck whenever its product state is Unknown and
                // nulls each field whose state is Unknown.
                ProductState[ideck] = PropertyState.Unknown;
                HorizonState[ideck] = PropertyState.Unknown;
                QtyState[ideck] = PropertyState.Unknown;
                WeightState[ideck] = PropertyState.Unknown;
            }

            ResetTempValues();

        }




        /// <summary>
        /// Fills the fields of Unknown properties with design values so the grid can show them.
        /// States stay Unknown, so GetDeckValues, BuildLoading and WriteCSV still ignore these
        /// values until ResetTempValues clears them.
        /// </summary>
        public void CopyTempValues()
        {


            // With a design backfill, DecksFromBottom(0) is the backfill and design deck n is
            // DecksFromBottom(n), one step further up. Without a backfill, design deck n is
            // DecksFromBottom(n - 1).
            int bfdeck = 0;
            if (DesignHasBackFill == true)
            {
                bfdeck = 1;
            }



            // The backfill is only filled in when the design has one.
            if (bfdeck == 1 && ProductState[0] == PropertyState.Unknown)
            {

                // Uses the loading's ExplosiveGRID, not the design PackName, because actual
                // product fields hold resource ids that GetResource resolves.
                BackfillActualProduct = _Hole.FinalLoading.DecksFromBottom(0).ExplosiveGRID;
            }

            // A Measured or Updated backfill horizon is kept; only an Unknown one takes the design
            // start. The product and horizon are checked apart, so one can be filled in while the
            // other stays entered.
            if (bfdeck == 1 && HorizonState[0] == PropertyState.Unknown)
            {

                // bfdeck is 1 here, so DecksFromBottom(0) is the backfill entry. Its start is
                // converted with the same UnitType.Length conversion used for design horizons.
                BackfillActualHorizon = _Hole.FinalLoading.DecksFromBottom(0).DeckStart.Convert(UnitType.Length);
            }

            // The product is filled only when the design has a deck at this height. The flags are
            // copied with it so they match the product shown.
            if (ProductState[1] == PropertyState.Unknown)
            {
                // Example: with a backfill and 3 entries, 3 > 1 holds and deck 1 reads
                // DecksFromBottom(1). With a single entry that is the backfill, 1 > 1 fails and
                // the product field is left as it was.
                if (_Hole.FinalLoading.NumDecks > bfdeck)
                {
                    // bfdeck is deck 1's position counted from the bottom of the loading: 0
                    // without a backfill, 1 with one.
                    Deck1ActualProduct = _Hole.FinalLoading.DecksFromBottom(bfdeck).ExplosiveGRID;
                    // Flags are copied only together with a product. A deck above the top of the
                    // design keeps whatever flags it had, which after a reset are its design
                    // flags.
                    IsPackaged[1] = IsDesignPackaged[1];
                    IsStemming[1] = IsDesignStemming[1];
                }
            }

            // Weight, horizon and quantity are filled even when the design has no such deck. In
            // that case they take the design fields' default of 0.
            if (WeightState[1] == PropertyState.Unknown)
            {

                // Only this property's state is checked. A deck with a measured product and an
                // unknown weight therefore shows the design weight beside the measured product.
                Deck1ActualWeight = Deck1DesignWeight;
            }

            if (HorizonState[1] == PropertyState.Unknown)
            {

                // Design horizons came from DeckStart through Convert(UnitType.Length), so the
                // fill-in is in the same units as horizons entered through SetDeckValues or read
                // from a hole deck.
                Deck1ActualHorizon = Deck1DesignHorizon;
            }

            if (QtyState[1] == PropertyState.Unknown)
            {

                // These fill-ins never make a deck buildable: HasDeck reads through GetDeckValues,
                // which ignores Unknown states, so a deck made only of fill-ins is skipped by
                // BuildLoading.
                Deck1ActualQty = Deck1DesignQty;
            }



            if (ProductState[2] == PropertyState.Unknown)
            {
                // Deck 2 needs more than bfdeck + 1 entries: at least 2 without a backfill, at
                // least 3 with one.
                if (_Hole.FinalLoading.NumDecks > bfdeck + 1)
                {
                    // DecksFromBottom(bfdeck + 1) is one entry above deck 1's source, matching the
                    // constructor's numbering of design deck 2.
                    Deck2ActualProduct = _Hole.FinalLoading.DecksFromBottom(bfdeck + 1).ExplosiveGRID;
                    IsPackaged[2] = IsDesignPackaged[2];
                    IsStemming[2] = IsDesignStemming[2];
                }
            }

            if (WeightState[2] == PropertyState.Unknown)
            {

                // Copied even for a deck 2 the design does not have, in which case the value is 0
                // from the unfilled design field.
                Deck2ActualWeight = Deck2DesignWeight;
            }

            if (HorizonState[2] == PropertyState.Unknown)
            {

                Deck2ActualHorizon = Deck2DesignHorizon;
            }

            if (QtyState[2] == PropertyState.Unknown)
            {

                Deck2ActualQty = Deck2DesignQty;
            }




            if (ProductState[3] == PropertyState.Unknown)
            {
                // Deck 3 needs bfdeck + 3 entries. A 3-entry loading with a backfill has only
                // design decks 1 and 2, so 3 > 3 fails and this product is not filled.
                if (_Hole.FinalLoading.NumDecks > bfdeck + 2)
                {
                    Deck3ActualProduct = _Hole.FinalLoading.DecksFromBottom(bfdeck + 2).ExplosiveGRID;
                    IsPackaged[3] = IsDesignPackaged[3];
                    IsStemming[3] = IsDesignStemming[3];
                }
            }

            if (WeightState[3] == PropertyState.Unknown)
            {

                Deck3ActualWeight = Deck3DesignWeight;
            }

            if (HorizonState[3] == PropertyState.Unknown)
            {

                Deck3ActualHorizon = Deck3DesignHorizon;
            }

            if (QtyState[3] == PropertyState.Unknown)
            {

                Deck3ActualQty = Deck3DesignQty;
            }

            if (ProductState[4] == PropertyState.Unknown)
            {
                // Example: 5 entries with a backfill give 5 > 4, so deck 4 reads
                // DecksFromBottom(4), the top entry of that loading.
                if (_Hole.FinalLoading.NumDecks > bfdeck + 3)
                {
                    Deck4ActualProduct = _Hole.FinalLoading.DecksFromBottom(bfdeck + 3).ExplosiveGRID;
                    IsPackaged[4] = IsDesignPackaged[4];
                    IsStemming[4] = IsDesignStemming[4];
                }
            }

            if (WeightState[4] == PropertyState.Unknown)
            {

                Deck4ActualWeight = Deck4DesignWeight;
            }

            if (HorizonState[4] == PropertyState.Unknown)
            {

                Deck4ActualHorizon = Deck4DesignHorizon;
            }

            if (QtyState[4] == PropertyState.Unknown)
            {

                Deck4ActualQty = Deck4DesignQty;
            }





            if (ProductState[5] == PropertyState.Unknown)
            {
                // Deck 5 reads position 4 from the bottom without a backfill and position 5 with
                // one.
                if (_Hole.FinalLoading.NumDecks > bfdeck + 4)
                {
                    Deck5ActualProduct = _Hole.FinalLoading.DecksFromBottom(bfdeck + 4).ExplosiveGRID;
                    IsPackaged[5] = IsDesignPackaged[5];
                    IsStemming[5] = IsDesignStemming[5];
                }
            }

            if (WeightState[5] == PropertyState.Unknown)
            {

                Deck5ActualWeight = Deck5DesignWeight;
            }

            if (HorizonState[5] == PropertyState.Unknown)
            {

                Deck5ActualHorizon = Deck5DesignHorizon;
            }

            if (QtyState[5] == PropertyState.Unknown)
            {

                Deck5ActualQty = Deck5DesignQty;
            }







            if (ProductState[6] == PropertyState.Unknown)
            {
                // Without a backfill, deck 6 needs at least 6 entries; with exactly 6 it reads
                // DecksFromBottom(5), the top entry.
                if (_Hole.FinalLoading.NumDecks > bfdeck + 5)
                {
                    Deck6ActualProduct = _Hole.FinalLoading.DecksFromBottom(bfdeck + 5).ExplosiveGRID;
                    IsPackaged[6] = IsDesignPackaged[6];
                    IsStemming[6] = IsDesignStemming[6];
                }
            }

            if (WeightState[6] == PropertyState.Unknown)
            {

                Deck6ActualWeight = Deck6DesignWeight;
            }

            if (HorizonState[6] == PropertyState.Unknown)
            {

                Deck6ActualHorizon = Deck6DesignHorizon;
            }

            if (QtyState[6] == PropertyState.Unknown)
            {

                Deck6ActualQty = Deck6DesignQty;
            }






            if (ProductState[7] == PropertyState.Unknown)
            {
                // With a backfill, deck 7 needs at least 8 entries, since the backfill takes
                // position 0 and deck 7 sits at position 7.
                if (_Hole.FinalLoading.NumDecks > bfdeck + 6)
                {
                    Deck7ActualProduct = _Hole.FinalLoading.DecksFromBottom(bfdeck + 6).ExplosiveGRID;
                    IsPackaged[7] = IsDesignPackaged[7];
                    IsStemming[7] = IsDesignStemming[7];
                }
            }

            if (WeightState[7] == PropertyState.Unknown)
            {

                Deck7ActualWeight = Deck7DesignWeight;
            }

            if (HorizonState[7] == PropertyState.Unknown)
            {

                Deck7ActualHorizon = Deck7DesignHorizon;
            }

            if (QtyState[7] == PropertyState.Unknown)
            {

                Deck7ActualQty = Deck7DesignQty;
            }







            if (ProductState[8] == PropertyState.Unknown)
            {
                // Example: 8 entries and no backfill give 8 > 7, so deck 8 reads
                // DecksFromBottom(7), the top entry.
                if (_Hole.FinalLoading.NumDecks > bfdeck + 7)
                {
                    Deck8ActualProduct = _Hole.FinalLoading.DecksFromBottom(bfdeck + 7).ExplosiveGRID;
                    IsPackaged[8] = IsDesignPackaged[8];
                    IsStemming[8] = IsDesignStemming[8];
                }
            }

            if (WeightState[8] == PropertyState.Unknown)
            {

                Deck8ActualWeight = Deck8DesignWeight;
            }

            if (HorizonState[8] == PropertyState.Unknown)
            {

                Deck8ActualHorizon = Deck8DesignHorizon;
            }

            if (QtyState[8] == PropertyState.Unknown)
            {

                Deck8ActualQty = Deck8DesignQty;
            }




            if (ProductState[9] == PropertyState.Unknown)
            {
                // With a backfill, deck 9 needs at least 10 entries and reads DecksFromBottom(9).
                if (_Hole.FinalLoading.NumDecks > bfdeck + 8)
                {
                    Deck9ActualProduct = _Hole.FinalLoading.DecksFromBottom(bfdeck + 8).ExplosiveGRID;
                    IsPackaged[9] = IsDesignPackaged[9];
                    IsStemming[9] = IsDesignStemming[9];
                }
            }

            if (WeightState[9] == PropertyState.Unknown)
            {

                Deck9ActualWeight = Deck9DesignWeight;
            }

            if (HorizonState[9] == PropertyState.Unknown)
            {

                Deck9ActualHorizon = Deck9DesignHorizon;
            }

            if (QtyState[9] == PropertyState.Unknown)
            {

                Deck9ActualQty = Deck9DesignQty;
            }






            if (ProductState[10] == PropertyState.Unknown)
            {
                // Example: 10 entries and no backfill give 10 > 9, so deck 10 reads
                // DecksFromBottom(9).
                if (_Hole.FinalLoading.NumDecks > bfdeck + 9)
                {
                    Deck10ActualProduct = _Hole.FinalLoading.DecksFromBottom(bfdeck + 9).ExplosiveGRID;
                    IsPackaged[10] = IsDesignPackaged[10];
                    IsStemming[10] = IsDesignStemming[10];
                }
            }

            if (WeightState[10] == PropertyState.Unknown)
            {

                Deck10ActualWeight = Deck10DesignWeight;
            }

            if (HorizonState[10] == PropertyState.Unknown)
            {

                Deck10ActualHorizon = Deck10DesignHorizon;
            }

            if (QtyState[10] == PropertyState.Unknown)
            {

                Deck10ActualQty = Deck10DesignQty;
            }






            if (ProductState[11] == PropertyState.Unknown)
            {
                // With a backfill, deck 11 needs at least 12 entries and reads
                // DecksFromBottom(11).
                if (_Hole.FinalLoading.NumDecks > bfdeck + 10)
                {
                    Deck11ActualProduct = _Hole.FinalLoading.DecksFromBottom(bfdeck + 10).ExplosiveGRID;
                    IsPackaged[11] = IsDesignPackaged[11];
                    IsStemming[11] = IsDesignStemming[11];
                }
            }

            if (WeightState[11] == PropertyState.Unknown)
            {

                Deck11ActualWeight = Deck11DesignWeight;
            }

            if (HorizonState[11] == PropertyState.Unknown)
            {

                Deck11ActualHorizon = Deck11DesignHorizon;
            }

            if (QtyState[11] == PropertyState.Unknown)
            {

                Deck11ActualQty = Deck11DesignQty;
            }






            if (ProductState[12] == PropertyState.Unknown)
            {
                // Deck 12 is the last slot. A 13-entry loading without a backfill passes 13 > 11
                // here, but its 13th entry has no slot and is never copied.
                if (_Hole.FinalLoading.NumDecks > bfdeck + 11)
                {
                    Deck12ActualProduct = _Hole.FinalLoading.DecksFromBottom(bfdeck + 11).ExplosiveGRID;
                    IsPackaged[12] = IsDesignPackaged[12];
                    IsStemming[12] = IsDesignStemming[12];
                }
            }

            if (WeightState[12] == PropertyState.Unknown)
            {

                Deck12ActualWeight = Deck12DesignWeight;
            }

            if (HorizonState[12] == PropertyState.Unknown)
            {

                Deck12ActualHorizon = Deck12DesignHorizon;
            }

            if (QtyState[12] == PropertyState.Unknown)
            {

                Deck12ActualQty = Deck12DesignQty;
            }


        }


        /// <summary>
        /// Brings each deck back to a consistent state. A null value makes its property Unknown. A
        /// deck with no product, or with a product but no other known value, is reset as a whole.
        /// Every Unknown field is then nulled, which undoes CopyTempValues. The order matters:
        /// property states must settle before the product check, and the product check must come
        /// before the fields are nulled.
        /// </summary>
        public void ResetTempValues()
        {


            // The backfill needs both product and horizon. With no horizon, the product is dropped
            // too.
            if (BackfillActualHorizon == null)
                HorizonState[0] = PropertyState.Unknown;

            // Example: a product with a null horizon first gets HorizonState[0] set to Unknown
            // above, and this line then sets the product state to Unknown too, so both fields end
            // null.
            if (BackfillActualProduct == null || HorizonState[0] == PropertyState.Unknown)
                ProductState[0] = PropertyState.Unknown;

            if (ProductState[0] == PropertyState.Unknown)
            {

                BackfillActualProduct = null;

            }

            if (HorizonState[0] == PropertyState.Unknown)
            {
                BackfillActualHorizon = null;

            }



            // A state can be Measured or Updated while its value is null, for example after the
            // public property is set to null directly. These three checks bring the states back in
            // line with the values before the product rule runs.
            if (Deck1ActualWeight == null)
                WeightState[1] = PropertyState.Unknown;
            if (Deck1ActualHorizon == null)
                HorizonState[1] = PropertyState.Unknown;
            if (Deck1ActualQty == null)
                QtyState[1] = PropertyState.Unknown;

            // A product on its own does not make a deck. At least one of weight, horizon or
            // quantity must be known.
            if (Deck1ActualProduct == null || (WeightState[1] == PropertyState.Unknown && HorizonState[1] == PropertyState.Unknown && QtyState[1] == PropertyState.Unknown))
                ProductState[1] = PropertyState.Unknown;

            // Resetting the product resets the whole deck, and the flags return to the design
            // flags.
            if (ProductState[1] == PropertyState.Unknown)
            {

                Deck1ActualProduct = null;
                // Resetting these states here is what makes the three checks below null weight,
                // horizon and quantity together with the product.
                WeightState[1] = PropertyState.Unknown;
                HorizonState[1] = PropertyState.Unknown;
                QtyState[1] = PropertyState.Unknown;

                IsStemming[1] = IsDesignStemming[1];
                IsPackaged[1] = IsDesignPackaged[1];

            }

            // Also reached when the product stays known: then only the unknown properties are
            // nulled, which removes design fill-ins left beside real entries.
            if (WeightState[1] == PropertyState.Unknown)
            {
                Deck1ActualWeight = null;

            }
            if (HorizonState[1] == PropertyState.Unknown)
            {
                Deck1ActualHorizon = null;

            }
            if (QtyState[1] == PropertyState.Unknown)
            {

                Deck1ActualQty = null;
            }



            if (Deck2ActualWeight == null)
                WeightState[2] = PropertyState.Unknown;
            if (Deck2ActualHorizon == null)
                HorizonState[2] = PropertyState.Unknown;
            if (Deck2ActualQty == null)
                QtyState[2] = PropertyState.Unknown;

            // Example: deck 2 with a product and weight 40 Measured keeps its product. With
            // weight, horizon and quantity all Unknown, the product state is reset even if it was
            // Updated.
            if (Deck2ActualProduct == null || (WeightState[2] == PropertyState.Unknown && HorizonState[2] == PropertyState.Unknown && QtyState[2] == PropertyState.Unknown))
                ProductState[2] = PropertyState.Unknown;

            if (ProductState[2] == PropertyState.Unknown)
            {

                Deck2ActualProduct = null;
                WeightState[2] = PropertyState.Unknown;
                HorizonState[2] = PropertyState.Unknown;
                QtyState[2] = PropertyState.Unknown;

                IsStemming[2] = IsDesignStemming[2];
                IsPackaged[2] = IsDesignPackaged[2];

            }

            if (WeightState[2] == PropertyState.Unknown)
            {
                Deck2ActualWeight = null;

            }
            if (HorizonState[2] == PropertyState.Unknown)
            {
                Deck2ActualHorizon = null;

            }
            if (QtyState[2] == PropertyState.Unknown)
            {

                Deck2ActualQty = null;
            }





            if (Deck3ActualWeight == null)
                WeightState[3] = PropertyState.Unknown;
            if (Deck3ActualHorizon == null)
                HorizonState[3] = PropertyState.Unknown;
            if (Deck3ActualQty == null)
                QtyState[3] = PropertyState.Unknown;

            // A deck filled only by CopyTempValues has every state Unknown. Its product state
            // becomes Unknown here and every field of deck 3 is then cleared.
            if (Deck3ActualProduct == null || (WeightState[3] == PropertyState.Unknown && HorizonState[3] == PropertyState.Unknown && QtyState[3] == PropertyState.Unknown))
                ProductState[3] = PropertyState.Unknown;

            if (ProductState[3] == PropertyState.Unknown)
            {

                Deck3ActualProduct = null;
                WeightState[3] = PropertyState.Unknown;
                HorizonState[3] = PropertyState.Unknown;
                QtyState[3] = PropertyState.Unknown;

                IsStemming[3] = IsDesignStemming[3];
                IsPackaged[3] = IsDesignPackaged[3];

            }

            if (WeightState[3] == PropertyState.Unknown)
            {
                Deck3ActualWeight = null;

            }
            if (HorizonState[3] == PropertyState.Unknown)
            {
                Deck3ActualHorizon = null;

            }
            if (QtyState[3] == PropertyState.Unknown)
            {

                Deck3ActualQty = null;
            }




            if (Deck4ActualWeight == null)
                WeightState[4] = PropertyState.Unknown;
            if (Deck4ActualHorizon == null)
                HorizonState[4] = PropertyState.Unknown;
            if (Deck4ActualQty == null)
                QtyState[4] = PropertyState.Unknown;

            // A Measured weight beside an Unknown product state is not protected: the product
            // state stays Unknown, and the reset below clears deck 4's weight as well.
            if (Deck4ActualProduct == null || (WeightState[4] == PropertyState.Unknown && HorizonState[4] == PropertyState.Unknown && QtyState[4] == PropertyState.Unknown))
                ProductState[4] = PropertyState.Unknown;

            if (ProductState[4] == PropertyState.Unknown)
            {

                Deck4ActualProduct = null;
                WeightState[4] = PropertyState.Unknown;
                HorizonState[4] = PropertyState.Unknown;
                QtyState[4] = PropertyState.Unknown;

                IsStemming[4] = IsDesignStemming[4];
                IsPackaged[4] = IsDesignPackaged[4];
            }

            if (WeightState[4] == PropertyState.Unknown)
            {
                Deck4ActualWeight = null;

            }
            if (HorizonState[4] == PropertyState.Unknown)
            {
                Deck4ActualHorizon = null;

            }
            if (QtyState[4] == PropertyState.Unknown)
            {

                Deck4ActualQty = null;
            }





            if (Deck5ActualWeight == null)
                WeightState[5] = PropertyState.Unknown;
            if (Deck5ActualHorizon == null)
                HorizonState[5] = PropertyState.Unknown;
            if (Deck5ActualQty == null)
                QtyState[5] = PropertyState.Unknown;

            // Both the null test and the all-unknown test feed the same reset, so a deck 5 with a
            // product and only a null quantity entry is cleared completely.
            if (Deck5ActualProduct == null || (WeightState[5] == PropertyState.Unknown && HorizonState[5] == PropertyState.Unknown && QtyState[5] == PropertyState.Unknown))
                ProductState[5] = PropertyState.Unknown;

            if (ProductState[5] == PropertyState.Unknown)
            {

                Deck5ActualProduct = null;
                WeightState[5] = PropertyState.Unknown;
                HorizonState[5] = PropertyState.Unknown;
                QtyState[5] = PropertyState.Unknown;

                IsStemming[5] = IsDesignStemming[5];
                IsPackaged[5] = IsDesignPackaged[5];
            }

            if (WeightState[5] == PropertyState.Unknown)
            {
                Deck5ActualWeight = null;

            }
            if (HorizonState[5] == PropertyState.Unknown)
            {
                Deck5ActualHorizon = null;

            }
            if (QtyState[5] == PropertyState.Unknown)
            {

                Deck5ActualQty = null;
            }



            if (Deck6ActualWeight == null)
                WeightState[6] = PropertyState.Unknown;
            if (Deck6ActualHorizon == null)
                HorizonState[6] = PropertyState.Unknown;
            if (Deck6ActualQty == null)
                QtyState[6] = PropertyState.Unknown;

            // The property nulls just above run first, so a horizon assigned null directly already
            // counts as Unknown when deck 6 is tested here.
            if (Deck6ActualProduct == null || (WeightState[6] == PropertyState.Unknown && HorizonState[6] == PropertyState.Unknown && QtyState[6] == PropertyState.Unknown))
                ProductState[6] = PropertyState.Unknown;

            if (ProductState[6] == PropertyState.Unknown)
            {

                Deck6ActualProduct = null;
                WeightState[6] = PropertyState.Unknown;
                HorizonState[6] = PropertyState.Unknown;
                QtyState[6] = PropertyState.Unknown;

                IsStemming[6] = IsDesignStemming[6];
                IsPackaged[6] = IsDesignPackaged[6];
            }

            if (WeightState[6] == PropertyState.Unknown)
            {
                Deck6ActualWeight = null;

            }
            if (HorizonState[6] == PropertyState.Unknown)
            {
                Deck6ActualHorizon = null;

            }
            if (QtyState[6] == PropertyState.Unknown)
            {

                Deck6ActualQty = null;
            }





            if (Deck7ActualWeight == null)
                WeightState[7] = PropertyState.Unknown;
            if (Deck7ActualHorizon == null)
                HorizonState[7] = PropertyState.Unknown;
            if (Deck7ActualQty == null)
                QtyState[7] = PropertyState.Unknown;

            // Example: deck 7 with an Updated product and a Measured horizon of 5 keeps both; the
            // unknown weight and quantity are still nulled below.
            if (Deck7ActualProduct == null || (WeightState[7] == PropertyState.Unknown && HorizonState[7] == PropertyState.Unknown && QtyState[7] == PropertyState.Unknown))
                ProductState[7] = PropertyState.Unknown;

            if (ProductState[7] == PropertyState.Unknown)
            {

                Deck7ActualProduct = null;
                WeightState[7] = PropertyState.Unknown;
                HorizonState[7] = PropertyState.Unknown;
                QtyState[7] = PropertyState.Unknown;

                IsStemming[7] = IsDesignStemming[7];
                IsPackaged[7] = IsDesignPackaged[7];
            }

            if (WeightState[7] == PropertyState.Unknown)
            {
                Deck7ActualWeight = null;

            }
            if (HorizonState[7] == PropertyState.Unknown)
            {
                Deck7ActualHorizon = null;

            }
            if (QtyState[7] == PropertyState.Unknown)
            {

                Deck7ActualQty = null;
            }




            if (Deck8ActualWeight == null)
                WeightState[8] = PropertyState.Unknown;
            if (Deck8ActualHorizon == null)
                HorizonState[8] = PropertyState.Unknown;
            if (Deck8ActualQty == null)
                QtyState[8] = PropertyState.Unknown;

            // The same rule as the lower decks applies to deck 8, independently of decks below it;
            // an empty deck 7 does not reset deck 8.
            if (Deck8ActualProduct == null || (WeightState[8] == PropertyState.Unknown && HorizonState[8] == PropertyState.Unknown && QtyState[8] == PropertyState.Unknown))
                ProductState[8] = PropertyState.Unknown;

            if (ProductState[8] == PropertyState.Unknown)
            {

                Deck8ActualProduct = null;
                WeightState[8] = PropertyState.Unknown;
                HorizonState[8] = PropertyState.Unknown;
                QtyState[8] = PropertyState.Unknown;

                IsStemming[8] = IsDesignStemming[8];
                IsPackaged[8] = IsDesignPackaged[8];
            }

            if (WeightState[8] == PropertyState.Unknown)
            {
                Deck8ActualWeight = null;

            }
            if (HorizonState[8] == PropertyState.Unknown)
            {
                Deck8ActualHorizon = null;

            }
            if (QtyState[8] == PropertyState.Unknown)
            {

                Deck8ActualQty = null;
            }




            if (Deck9ActualWeight == null)
                WeightState[9] = PropertyState.Unknown;
            if (Deck9ActualHorizon == null)
                HorizonState[9] = PropertyState.Unknown;
            if (Deck9ActualQty == null)
                QtyState[9] = PropertyState.Unknown;

            // Deck 9 follows the same rule, so a gap lower down leaves deck 9's values in place
            // even though BuildLoading stops at the first deck without data.
            if (Deck9ActualProduct == null || (WeightState[9] == PropertyState.Unknown && HorizonState[9] == PropertyState.Unknown && QtyState[9] == PropertyState.Unknown))
                ProductState[9] = PropertyState.Unknown;

            if (ProductState[9] == PropertyState.Unknown)
            {

                Deck9ActualProduct = null;
                WeightState[9] = PropertyState.Unknown;
                HorizonState[9] = PropertyState.Unknown;
                QtyState[9] = PropertyState.Unknown;

                IsStemming[9] = IsDesignStemming[9];
                IsPackaged[9] = IsDesignPackaged[9];
            }

            if (WeightState[9] == PropertyState.Unknown)
            {
                Deck9ActualWeight = null;

            }
            if (HorizonState[9] == PropertyState.Unknown)
            {
                Deck9ActualHorizon = null;

            }
            if (QtyState[9] == PropertyState.Unknown)
            {

                Deck9ActualQty = null;
            }





            if (Deck10ActualWeight == null)
                WeightState[10] = PropertyState.Unknown;
            if (Deck10ActualHorizon == null)
                HorizonState[10] = PropertyState.Unknown;
            if (Deck10ActualQty == null)
                QtyState[10] = PropertyState.Unknown;

            // Deck 10 is reset as a whole only when its product is null or none of weight, horizon
            // or quantity is known.
            if (Deck10ActualProduct == null || (WeightState[10] == PropertyState.Unknown && HorizonState[10] == PropertyState.Unknown && QtyState[10] == PropertyState.Unknown))
                ProductState[10] = PropertyState.Unknown;

            if (ProductState[10] == PropertyState.Unknown)
            {

                Deck10ActualProduct = null;
                WeightState[10] = PropertyState.Unknown;
                HorizonState[10] = PropertyState.Unknown;
                QtyState[10] = PropertyState.Unknown;

                IsStemming[10] = IsDesignStemming[10];
                IsPackaged[10] = IsDesignPackaged[10];
            }

            if (WeightState[10] == PropertyState.Unknown)
            {
                Deck10ActualWeight = null;

            }
            if (HorizonState[10] == PropertyState.Unknown)
            {
                Deck10ActualHorizon = null;

            }
            if (QtyState[10] == PropertyState.Unknown)
            {

                Deck10ActualQty = null;
            }





            if (Deck11ActualWeight == null)
                WeightState[11] = PropertyState.Unknown;
            if (Deck11ActualHorizon == null)
                HorizonState[11] = PropertyState.Unknown;
            if (Deck11ActualQty == null)
                QtyState[11] = PropertyState.Unknown;

            // Deck 11 follows the same order: property states settle first, then the product rule,
            // then the fields are nulled.
            if (Deck11ActualProduct == null || (WeightState[11] == PropertyState.Unknown && HorizonState[11] == PropertyState.Unknown && QtyState[11] == PropertyState.Unknown))
                ProductState[11] = PropertyState.Unknown;

            if (ProductState[11] == PropertyState.Unknown)
            {

                Deck11ActualProduct = null;
                WeightState[11] = PropertyState.Unknown;
                HorizonState[11] = PropertyState.Unknown;
                QtyState[11] = PropertyState.Unknown;

                IsStemming[11] = IsDesignStemming[11];
                IsPackaged[11] = IsDesignPackaged[11];
            }

            if (WeightState[11] == PropertyState.Unknown)
            {
                Deck11ActualWeight = null;

            }
            if (HorizonState[11] == PropertyState.Unknown)
            {
                Deck11ActualHorizon = null;

            }
            if (QtyState[11] == PropertyState.Unknown)
            {

                Deck11ActualQty = null;
            }







            if (Deck12ActualWeight == null)
                WeightState[12] = PropertyState.Unknown;
            if (Deck12ActualHorizon == null)
                HorizonState[12] = PropertyState.Unknown;
            if (Deck12ActualQty == null)
                QtyState[12] = PropertyState.Unknown;

            // Deck 12 is the last block; no deck above it is ever reset or nulled by this method.
            if (Deck12ActualProduct == null || (WeightState[12] == PropertyState.Unknown && HorizonState[12] == PropertyState.Unknown && QtyState[12] == PropertyState.Unknown))
                ProductState[12] = PropertyState.Unknown;

            if (ProductState[12] == PropertyState.Unknown)
            {

                Deck12ActualProduct = null;
                WeightState[12] = PropertyState.Unknown;
                HorizonState[12] = PropertyState.Unknown;
                QtyState[12] = PropertyState.Unknown;

                IsStemming[12] = IsDesignStemming[12];
                IsPackaged[12] = IsDesignPackaged[12];
            }

            if (WeightState[12] == PropertyState.Unknown)
            {
                Deck12ActualWeight = null;

            }
            if (HorizonState[12] == PropertyState.Unknown)
            {
                Deck12ActualHorizon = null;

            }
            if (QtyState[12] == PropertyState.Unknown)
            {

                Deck12ActualQty = null;
            }


        }







        /// <summary>
        /// Returns the actual horizon without checking its state, so it may be a design fill-in.
        /// Deck numbers outside 0 to 12 give null.
        /// </summary>
        public double? GetActualHorizon(int ideck)
        {
            // No state check is made, so a fill-in from CopyTempValues is returned as though
            // entered, while GetDeckValues would report null for the same deck.
            switch (ideck)
            {
                case 0:
                    return BackfillActualHorizon;
                case 1:
                    return Deck1ActualHorizon;
                case 2:
                    return Deck2ActualHorizon;
                case 3:
                    return Deck3ActualHorizon;
                case 4:
                    return Deck4ActualHorizon;
                case 5:
                    return Deck5ActualHorizon;
                case 6:
                    return Deck6ActualHorizon;
                case 7:
                    return Deck7ActualHorizon;
                case 8:
                    return Deck8ActualHorizon;
                case 9:
                    return Deck9ActualHorizon;
                case 10:
                    return Deck10ActualHorizon;
                case 11:
                    return Deck11ActualHorizon;
                case 12:
                    return Deck12ActualHorizon;
                default:
                    // Covers negative numbers and any number above 12.
                    return null;

            }
        }



        /// <summary>
        /// Sets the design value of the back fill deck.
        /// </summary>
        /// <param name="deck"></param>
        private void SetBackFill(HoleLoadingDeck deck)
        {
            // Design products store PackName while actual products store ids from GetGRID or
            // ExplosiveGRID, so the design and actual product fields hold different kinds of text.
            BackfillDesignProduct = deck.Explosive.PackName;
            // The same conversion as the design deck horizons in SetDeck, so backfill and deck
            // horizons share units.
            BackfillDesignHorizon = deck.DeckStart.Convert(UnitType.Length);
            // These design flags fill slot 0 only; ResetTempValues never copies them into the
            // actual slot 0.
            IsDesignPackaged[0] = deck.Explosive.Packaged;
            IsDesignStemming[0] = deck.Explosive.Stemming;
        }


        /// <summary>
        /// Reads only the backfill properties the hole deck marks as entered, and sets them to
        /// Measured. Whatever the product, the backfill is always flagged as not packaged and as
        /// stemming.
        /// </summary>
        private void SetActualBackFill(HoleLoadingDeck deck)
        {
            // Each property tests its own flag, so a hole deck marked only for Horizon keeps the
            // previous backfill product and product state.
            if (deck.ActualsEnteredForProperties.HasFlag(Galmevo.CommonDesign.DeckProperties.NameExpl))
            {
                BackfillActualProduct = deck.Explosive.GetGRID();
                ProductState[0] = PropertyState.Measured;
            }

            if (deck.ActualsEnteredForProperties.HasFlag(Galmevo.CommonDesign.DeckProperties.Horizon))
            {
                BackfillActualHorizon = deck.DeckStart.Convert(UnitType.Length);
                HorizonState[0] = PropertyState.Measured;
            }


            IsPackaged[0] = false;
            IsStemming[0] = true;

        }





        /// <summary>
        /// Set one deck of values for the grid (Design)
        /// </summary>
        /// <param name="ideck">Deck number to set 1 - include bf as a deck </param>
        /// <param name="deck"></param>
        private void SetDeck(int ideck, HoleLoadingDeck deck)
        {

            // Numbers above 12 match no case and set no design values.
            switch (ideck)
            {
                case 1:
                    Deck1DesignProduct = deck.Explosive.PackName;
                    Deck1DesignHorizon = deck.DeckStart.Convert(UnitType.Length);
                    // Weight converts with UnitType.DeckWeight while horizons use UnitType.Length,
                    // so design weights and horizons are in different units from each other.
                    Deck1DesignWeight = deck.Weight.Convert(UnitType.DeckWeight);
                    // RoundedNItems is stored, not a raw item count, and CopyTempValues later
                    // copies it into the actual quantity.
                    Deck1DesignQty = deck.RoundedNItems;

                    break;
                case 2:
                    Deck2DesignProduct = deck.Explosive.PackName;
                    Deck2DesignHorizon = deck.DeckStart.Convert(UnitType.Length);
                    Deck2DesignWeight = deck.Weight.Convert(UnitType.DeckWeight);
                    Deck2DesignQty = deck.RoundedNItems;

                    break;
                case 3:
                    Deck3DesignProduct = deck.Explosive.PackName;
                    Deck3DesignHorizon = deck.DeckStart.Convert(UnitType.Length);
                    Deck3DesignWeight = deck.Weight.Convert(UnitType.DeckWeight);
                    Deck3DesignQty = deck.RoundedNItems;

                    break;
                case 4:
                    Deck4DesignProduct = deck.Explosive.PackName;
                    Deck4DesignHorizon = deck.DeckStart.Convert(UnitType.Length);
                    Deck4DesignWeight = deck.Weight.Convert(UnitType.DeckWeight);
                    Deck4DesignQty = deck.RoundedNItems;

                    break;
                case 5:
                    Deck5DesignProduct = deck.Explosive.PackName;
                    Deck5DesignHorizon = deck.DeckStart.Convert(UnitType.Length);
                    Deck5DesignWeight = deck.Weight.Convert(UnitType.DeckWeight);
                    Deck5DesignQty = deck.RoundedNItems;

                    break;
                case 6:
                    Deck6DesignProduct = deck.Explosive.PackName;
                    Deck6DesignHorizon = deck.DeckStart.Convert(UnitType.Length);
                    Deck6DesignWeight = deck.Weight.Convert(UnitType.DeckWeight);
                    Deck6DesignQty = deck.RoundedNItems;

                    break;
                case 7:
                    Deck7DesignProduct = deck.Explosive.PackName;
                    Deck7DesignHorizon = deck.DeckStart.Convert(UnitType.Length);
                    Deck7DesignWeight = deck.Weight.Convert(UnitType.DeckWeight);
                    Deck7DesignQty = deck.RoundedNItems;

                    break;
                case 8:
                    Deck8DesignProduct = deck.Explosive.PackName;
                    Deck8DesignHorizon = deck.DeckStart.Convert(UnitType.Length);
                    Deck8DesignWeight = deck.Weight.Convert(UnitType.DeckWeight);
                    Deck8DesignQty = deck.RoundedNItems;

                    break;
                case 9:
                    Deck9DesignProduct = deck.Explosive.PackName;
                    Deck9DesignHorizon = deck.DeckStart.Convert(UnitType.Length);
                    Deck9DesignWeight = deck.Weight.Convert(UnitType.DeckWeight);
                    Deck9DesignQty = deck.RoundedNItems;

                    break;
                case 10:
                    Deck10DesignProduct = deck.Explosive.PackName;
                    Deck10DesignHorizon = deck.DeckStart.Convert(UnitType.Length);
                    Deck10DesignWeight = deck.Weight.Convert(UnitType.DeckWeight);
                    Deck10DesignQty = deck.RoundedNItems;

                    break;
                case 11:
                    Deck11DesignProduct = deck.Explosive.PackName;
                    Deck11DesignHorizon = deck.DeckStart.Convert(UnitType.Length);
                    Deck11DesignWeight = deck.Weight.Convert(UnitType.DeckWeight);
                    Deck11DesignQty = deck.RoundedNItems;

                    break;
                case 12:
                    Deck12DesignProduct = deck.Explosive.PackName;
                    Deck12DesignHorizon = deck.DeckStart.Convert(UnitType.Length);
                    Deck12DesignWeight = deck.Weight.Convert(UnitType.DeckWeight);
                    Deck12DesignQty = deck.RoundedNItems;
                    break;
            }


            // Indexed by deck number, so numbers above MAX_DECKS set no flags.
            if (ideck <= LoadingGridRecord.MAX_DECKS)
            {
                // Indexed by deck number, so ideck 0 would overwrite the backfill's design flags;
                // the constructor passes only numbers from 1 upward.
                IsDesignPackaged[ideck] = deck.Explosive.Packaged;
                IsDesignStemming[ideck] = deck.Explosive.Stemming;
            }
        }




        /// <summary>
        /// Set one deck of values for the grid (Actual)
        /// </summary>
        /// <param name="ideck">Deck number to set 1 - include bf as a deck </param>
        /// <param name="deck"></param>
        private void SetActualDeck(int ideck, HoleLoadingDeck deck)
        {

            // Copies only the properties the hole deck marks as entered, and sets each to
            // Measured. Properties that are not flagged keep their current value and state.
            switch (ideck)
            {
                case 1:
                    // Each property tests its own flag, so a hole deck that entered only weight
                    // leaves deck 1's product, horizon and quantity as they were.
                    if (deck.ActualsEnteredForProperties.HasFlag(Galmevo.CommonDesign.DeckProperties.NameExpl))
                    {

                        // GetGRID gives the id form that GetDeckValues later passes to
                        // GetResource, unlike the PackName kept for the design.
                        Deck1ActualProduct = deck.Explosive.GetGRID();
                        ProductState[1] = PropertyState.Measured;
                    }
                    if (deck.ActualsEnteredForProperties.HasFlag(Galmevo.CommonDesign.DeckProperties.Horizon))
                    {

                        Deck1ActualHorizon = deck.DeckStart.Convert(UnitType.Length);
                        HorizonState[1] = PropertyState.Measured;
                    }
                    if (deck.ActualsEnteredForProperties.HasFlag(Galmevo.CommonDesign.DeckProperties.Weight))
                    {

                        Deck1ActualWeight = deck.Weight.Convert(UnitType.DeckWeight);
                        WeightState[1] = PropertyState.Measured;
                    }
                    if (deck.ActualsEnteredForProperties.HasFlag(Galmevo.CommonDesign.DeckProperties.NItems))
                    {

                        Deck1ActualQty = deck.RoundedNItems;
                        QtyState[1] = PropertyState.Measured;
                    }


                    break;
                case 2:
                    // Deck 2 follows the same per-flag rule as deck 1; only flagged properties
                    // change value and become Measured.
                    if (deck.ActualsEnteredForProperties.HasFlag(Galmevo.CommonDesign.DeckProperties.NameExpl))
                    {

                        Deck2ActualProduct = deck.Explosive.GetGRID();
                        ProductState[2] = PropertyState.Measured;
                    }
                    if (deck.ActualsEnteredForProperties.HasFlag(Galmevo.CommonDesign.DeckProperties.Horizon))
                    {

                        Deck2ActualHorizon = deck.DeckStart.Convert(UnitType.Length);
                        HorizonState[2] = PropertyState.Measured;
                    }
                    if (deck.ActualsEnteredForProperties.HasFlag(Galmevo.CommonDesign.DeckProperties.Weight))
                    {

                        Deck2ActualWeight = deck.Weight.Convert(UnitType.DeckWeight);
                        WeightState[2] = PropertyState.Measured;
                    }
                    if (deck.ActualsEnteredForProperties.HasFlag(Galmevo.CommonDesign.DeckProperties.NItems))
                    {

                        Deck2ActualQty = deck.RoundedNItems;
                        QtyState[2] = PropertyState.Measured;
                    }

                    break;
                case 3:
                    if (deck.ActualsEnteredForProperties.HasFlag(Galmevo.CommonDesign.DeckProperties.NameExpl))
                    {

                        Deck3ActualProduct = deck.Explosive.GetGRID();
                        ProductState[3] = PropertyState.Measured;
                    }
                    if (deck.ActualsEnteredForProperties.HasFlag(Galmevo.CommonDesign.DeckProperties.Horizon))
                    {

                        Deck3ActualHorizon = deck.DeckStart.Convert(UnitType.Length);
                        HorizonState[3] = PropertyState.Measured;
                    }
                    if (deck.ActualsEnteredForProperties.HasFlag(Galmevo.CommonDesign.DeckProperties.Weight))
                    {

                        Deck3ActualWeight = deck.Weight.Convert(UnitType.DeckWeight);
                        WeightState[3] = PropertyState.Measured;
                    }
                    if (deck.ActualsEnteredForProperties.HasFlag(Galmevo.CommonDesign.DeckProperties.NItems))
                    {

                        Deck3ActualQty = deck.RoundedNItems;
                        QtyState[3] = PropertyState.Measured;
                    }

                    break;
                case 4:
                    if (deck.ActualsEnteredForProperties.HasFlag(Galmevo.CommonDesign.DeckProperties.NameExpl))
                    {

                        Deck4ActualProduct = deck.Explosive.GetGRID();
                        ProductState[4] = PropertyState.Measured;
                    }
                    if (deck.ActualsEnteredForProperties.HasFlag(Galmevo.CommonDesign.DeckProperties.Horizon))
                    {

                        Deck4ActualHorizon = deck.DeckStart.Convert(UnitType.Length);
                        HorizonState[4] = PropertyState.Measured;
                    }
                    if (deck.ActualsEnteredForProperties.HasFlag(Galmevo.CommonDesign.DeckProperties.Weight))
                    {

                        Deck4ActualWeight = deck.Weight.Convert(UnitType.DeckWeight);
                        WeightState[4] = PropertyState.Measured;
                    }
                    if (deck.ActualsEnteredForProperties.HasFlag(Galmevo.CommonDesign.DeckProperties.NItems))
                    {

                        Deck4ActualQty = deck.RoundedNItems;
                        QtyState[4] = PropertyState.Measured;
                    }

                    break;
                case 5:
                    if (deck.ActualsEnteredForProperties.HasFlag(Galmevo.CommonDesign.DeckProperties.NameExpl))
                    {

                        Deck5ActualProduct = deck.Explosive.GetGRID();
                        ProductState[5] = PropertyState.Measured;
                    }
                    if (deck.ActualsEnteredForProperties.HasFlag(Galmevo.CommonDesign.DeckProperties.Horizon))
                    {

                        Deck5ActualHorizon = deck.DeckStart.Convert(UnitType.Length);
                        HorizonState[5] = PropertyState.Measured;
                    }
                    if (deck.ActualsEnteredForProperties.HasFlag(Galmevo.CommonDesign.DeckProperties.Weight))
                    {

                        Deck5ActualWeight = deck.Weight.Convert(UnitType.DeckWeight);
                        WeightState[5] = PropertyState.Measured;
                    }
                    if (deck.ActualsEnteredForProperties.HasFlag(Galmevo.CommonDesign.DeckProperties.NItems))
                    {

                        Deck5ActualQty = deck.RoundedNItems;
                        QtyState[5] = PropertyState.Measured;
                    }

                    break;
                case 6:
                    if (deck.ActualsEnteredForProperties.HasFlag(Galmevo.CommonDesign.DeckProperties.NameExpl))
                    {

                        Deck6ActualProduct = deck.Explosive.GetGRID();
                        ProductState[6] = PropertyState.Measured;
                    }
                    if (deck.ActualsEnteredForProperties.HasFlag(Galmevo.CommonDesign.DeckProperties.Horizon))
                    {

                        Deck6ActualHorizon = deck.DeckStart.Convert(UnitType.Length);
                        HorizonState[6] = PropertyState.Measured;
                    }
                    if (deck.ActualsEnteredForProperties.HasFlag(Galmevo.CommonDesign.DeckProperties.Weight))
                    {

                        Deck6ActualWeight = deck.Weight.Convert(UnitType.DeckWeight);
                        WeightState[6] = PropertyState.Measured;
                    }
                    if (deck.ActualsEnteredForProperties.HasFlag(Galmevo.CommonDesign.DeckProperties.NItems))
                    {

                        Deck6ActualQty = deck.RoundedNItems;
                        QtyState[6] = PropertyState.Measured;
                    }

                    break;
                case 7:
                    if (deck.ActualsEnteredForProperties.HasFlag(Galmevo.CommonDesign.DeckProperties.NameExpl))
                    {

                        Deck7ActualProduct = deck.Explosive.GetGRID();
                        ProductState[7] = PropertyState.Measured;
                    }
                    if (deck.ActualsEnteredForProperties.HasFlag(Galmevo.CommonDesign.DeckProperties.Horizon))
                    {

                        Deck7ActualHorizon = deck.DeckStart.Convert(UnitType.Length);
                        HorizonState[7] = PropertyState.Measured;
                    }
                    if (deck.ActualsEnteredForProperties.HasFlag(Galmevo.CommonDesign.DeckProperties.Weight))
                    {

                        Deck7ActualWeight = deck.Weight.Convert(UnitType.DeckWeight);
                        WeightState[7] = PropertyState.Measured;
                    }
                    if (deck.ActualsEnteredForProperties.HasFlag(Galmevo.CommonDesign.DeckProperties.NItems))
                    {

                        Deck7ActualQty = deck.RoundedNItems;
                        QtyState[7] = PropertyState.Measured;
                    }

                    break;
                case 8:
                    if (deck.ActualsEnteredForProperties.HasFlag(Galmevo.CommonDesign.DeckProperties.NameExpl))
                    {

                        Deck8ActualProduct = deck.Explosive.GetGRID();
                        ProductState[8] = PropertyState.Measured;
                    }
                    if (deck.ActualsEnteredForProperties.HasFlag(Galmevo.CommonDesign.DeckProperties.Horizon))
                    {

                        Deck8ActualHorizon = deck.DeckStart.Convert(UnitType.Length);
                        HorizonState[8] = PropertyState.Measured;
                    }
                    if (deck.ActualsEnteredForProperties.HasFlag(Galmevo.CommonDesign.DeckProperties.Weight))
                    {

                        Deck8ActualWeight = deck.Weight.Convert(UnitType.DeckWeight);
                        WeightState[8] = PropertyState.Measured;
                    }
                    if (deck.ActualsEnteredForProperties.HasFlag(Galmevo.CommonDesign.DeckProperties.NItems))
                    {

                        Deck8ActualQty = deck.RoundedNItems;
                        QtyState[8] = PropertyState.Measured;
                    }

                    break;
                case 9:
                    if (deck.ActualsEnteredForProperties.HasFlag(Galmevo.CommonDesign.DeckProperties.NameExpl))
                    {

                        Deck9ActualProduct = deck.Explosive.GetGRID();
                        ProductState[9] = PropertyState.Measured;
                    }
                    if (deck.ActualsEnteredForProperties.HasFlag(Galmevo.CommonDesign.DeckProperties.Horizon))
                    {

                        Deck9ActualHorizon = deck.DeckStart.Convert(UnitType.Length);
                        HorizonState[9] = PropertyState.Measured;
                    }
                    if (deck.ActualsEnteredForProperties.HasFlag(Galmevo.CommonDesign.DeckProperties.Weight))
                    {

                        Deck9ActualWeight = deck.Weight.Convert(UnitType.DeckWeight);
                        WeightState[9] = PropertyState.Measured;
                    }
                    if (deck.ActualsEnteredForProperties.HasFlag(Galmevo.CommonDesign.DeckProperties.NItems))
                    {

                        Deck9ActualQty = deck.RoundedNItems;
                        QtyState[9] = PropertyState.Measured;
                    }

                    break;
                case 10:
                    if (deck.ActualsEnteredForProperties.HasFlag(Galmevo.CommonDesign.DeckProperties.NameExpl))
                    {

                        Deck10ActualProduct = deck.Explosive.GetGRID();
                        ProductState[10] = PropertyState.Measured;
                    }
                    if (deck.ActualsEnteredForProperties.HasFlag(Galmevo.CommonDesign.DeckProperties.Horizon))
                    {

                        Deck10ActualHorizon = deck.DeckStart.Convert(UnitType.Length);
                        HorizonState[10] = PropertyState.Measured;
                    }
                    if (deck.ActualsEnteredForProperties.HasFlag(Galmevo.CommonDesign.DeckProperties.Weight))
                    {

                        Deck10ActualWeight = deck.Weight.Convert(UnitType.DeckWeight);
                        WeightState[10] = PropertyState.Measured;
                    }
                    if (deck.ActualsEnteredForProperties.HasFlag(Galmevo.CommonDesign.DeckProperties.NItems))
                    {

                        Deck10ActualQty = deck.RoundedNItems;
                        QtyState[10] = PropertyState.Measured;
                    }

                    break;
                case 11:
                    if (deck.ActualsEnteredForProperties.HasFlag(Galmevo.CommonDesign.DeckProperties.NameExpl))
                    {

                        Deck11ActualProduct = deck.Explosive.GetGRID();
                        ProductState[11] = PropertyState.Measured;
                    }
                    if (deck.ActualsEnteredForProperties.HasFlag(Galmevo.CommonDesign.DeckProperties.Horizon))
                    {

                        Deck11ActualHorizon = deck.DeckStart.Convert(UnitType.Length);
                        HorizonState[11] = PropertyState.Measured;
                    }
                    if (deck.ActualsEnteredForProperties.HasFlag(Galmevo.CommonDesign.DeckProperties.Weight))
                    {

                        Deck11ActualWeight = deck.Weight.Convert(UnitType.DeckWeight);
                        WeightState[11] = PropertyState.Measured;
                    }
                    if (deck.ActualsEnteredForProperties.HasFlag(Galmevo.CommonDesign.DeckProperties.NItems))
                    {

                        Deck11ActualQty = deck.RoundedNItems;
                        QtyState[11] = PropertyState.Measured;
                    }

                    break;
                case 12:
                    if (deck.ActualsEnteredForProperties.HasFlag(Galmevo.CommonDesign.DeckProperties.NameExpl))
                    {

                        Deck12ActualProduct = deck.Explosive.GetGRID();
                        ProductState[12] = PropertyState.Measured;
                    }
                    if (deck.ActualsEnteredForProperties.HasFlag(Galmevo.CommonDesign.DeckProperties.Horizon))
                    {

                        Deck12ActualHorizon = deck.DeckStart.Convert(UnitType.Length);
                        HorizonState[12] = PropertyState.Measured;
                    }
                    if (deck.ActualsEnteredForProperties.HasFlag(Galmevo.CommonDesign.DeckProperties.Weight))
                    {

                        Deck12ActualWeight = deck.Weight.Convert(UnitType.DeckWeight);
                        WeightState[12] = PropertyState.Measured;
                    }
                    if (deck.ActualsEnteredForProperties.HasFlag(Galmevo.CommonDesign.DeckProperties.NItems))
                    {

                        Deck12ActualQty = deck.RoundedNItems;
                        QtyState[12] = PropertyState.Measured;
                    }

                    break;
            }


            // Set from the hole deck's explosive whatever its entered flags, so a deck whose
            // product was not entered still takes that explosive's packaged and stemming flags.
            IsPackaged[ideck] = deck.Explosive.Packaged;
            // An air product is treated as stemming.
            IsStemming[ideck] = deck.Explosive.Stemming || deck.Explosive.IsAir();

        }


        /// <summary>
        /// Backfill slot 0 is not included.
        /// </summary>
        public void UpdatePackagedFlags()
        {

            // Each call does its own GetDeckValues and, for a known non-empty product id, a
            // resource lookup, so this runs up to 12 lookups.
            for (int ideck = 1; ideck <= LoadingGridRecord.MAX_DECKS; ideck++)
            {
                UpdatePackagedFlag(ideck);
            }
        }





        /// <summary>
        /// Sets the actual flags from the product that GetDeckValues reports. When no product is
        /// reported (state Unknown or an empty id), the design flags are used instead.
        /// </summary>
        public void UpdatePackagedFlag(int ideck)
        {

            // expl comes back only for a product whose state is not Unknown and whose id is
            // non-empty, so a product filled in by CopyTempValues never drives the flags.
            GetDeckValues(ideck, out string xrid, out double? weight, out double? horizon, out double? qty, out ExplResource expl);

            if (expl != null)
            {
                IsPackaged[ideck] = expl.Packaged;
                // Matches SetActualDeck: an air product counts as stemming here too.
                IsStemming[ideck] = expl.Stemming || expl.IsAir();

            }
            else
            {
                IsPackaged[ideck] = IsDesignPackaged[ideck];
                IsStemming[ideck] = IsDesignStemming[ideck];
            }

        }











        /// <summary>
        /// Stores entered values for one deck and marks them Updated. The backfill (0) needs both a
        /// product and a horizon. Other decks need a product and at least one of weight, horizon or
        /// quantity. If these are not met, nothing is stored and false is returned. Null arguments
        /// leave the existing value and state unchanged. ideck must be 0 to MAX_DECKS, because
        /// UpdatePackagedFlag runs for any ideck, even when nothing was stored.
        /// </summary>
        public bool SetDeckValues(int ideck, string productRid, double? weight, double? horizon, double? qty)
        {
            // Stays false when the entry is rejected or when ideck matches no case.
            bool updated = false;

            switch (ideck)
            {
                case 0:
                    // Example: a non-empty id with horizon 8 stores both and marks them Updated.
                    // The same id with a null horizon stores nothing, because the backfill has no
                    // weight or quantity that could stand in.
                    if (!string.IsNullOrEmpty(productRid) && horizon != null)
                    {
                        BackfillActualProduct = productRid;
                        BackfillActualHorizon = horizon;
                        ProductState[ideck] = PropertyState.Updated;
                        HorizonState[ideck] = PropertyState.Updated;
                        updated = true;
                    }
                    break;
                case 1:
                    // Example: a product with only qty 4 is accepted, stores qty 4 and leaves
                    // weight and horizon as they were. A product with all three values null is
                    // rejected and nothing changes.
                    if (!string.IsNullOrEmpty(productRid) &&
                        (horizon != null || weight != null || qty != null))
                    {
                        updated = true;
                        Deck1ActualProduct = productRid;
                        ProductState[ideck] = PropertyState.Updated;

                        // Only non-null values overwrite, so a partial entry keeps earlier
                        // measured or updated values.
                        if (weight != null)
                        {
                            WeightState[ideck] = PropertyState.Updated;
                            Deck1ActualWeight = weight;
                        }
                        if (horizon != null)
                        {
                            HorizonState[ideck] = PropertyState.Updated;
                            Deck1ActualHorizon = horizon;
                        }
                        if (qty != null)
                        {
                            QtyState[ideck] = PropertyState.Updated;
                            Deck1ActualQty = qty;
                        }


                    }
                    break;
                case 2:
                    // Deck 2 uses the same acceptance rule as deck 1; an accepted entry always
                    // replaces the product, even when only one value comes with it.
                    if (!string.IsNullOrEmpty(productRid) &&
                        (horizon != null || weight != null || qty != null))
                    {
                        updated = true;
                        Deck2ActualProduct = productRid;
                        ProductState[ideck] = PropertyState.Updated;

                        // Only null is skipped, so a weight of 0 is stored as an Updated 0.
                        if (weight != null)
                        {
                            WeightState[ideck] = PropertyState.Updated;
                            Deck2ActualWeight = weight;
                        }
                        if (horizon != null)
                        {
                            HorizonState[ideck] = PropertyState.Updated;
                            Deck2ActualHorizon = horizon;
                        }
                        if (qty != null)
                        {
                            QtyState[ideck] = PropertyState.Updated;
                            Deck2ActualQty = qty;
                        }


                    }
                    break;
                case 3:
                    if (!string.IsNullOrEmpty(productRid) &&
                        (horizon != null || weight != null || qty != null))
                    {
                        updated = true;
                        Deck3ActualProduct = productRid;
                        ProductState[ideck] = PropertyState.Updated;

                        if (weight != null)
                        {
                            WeightState[ideck] = PropertyState.Updated;
                            Deck3ActualWeight = weight;
                        }
                        if (horizon != null)
                        {
                            HorizonState[ideck] = PropertyState.Updated;
                            Deck3ActualHorizon = horizon;
                        }
                        if (qty != null)
                        {
                            QtyState[ideck] = PropertyState.Updated;
                            Deck3ActualQty = qty;
                        }


                    }
                    break;
                case 4:
                    // Deck 4: for example, weight 30 with a null horizon stores the weight and
                    // keeps any horizon entered earlier.
                    if (!string.IsNullOrEmpty(productRid) &&
                        (horizon != null || weight != null || qty != null))
                    {
                        updated = true;
                        Deck4ActualProduct = productRid;
                        ProductState[ideck] = PropertyState.Updated;

                        if (weight != null)
                        {
                            WeightState[ideck] = PropertyState.Updated;
                            Deck4ActualWeight = weight;
                        }
                        if (horizon != null)
                        {
                            HorizonState[ideck] = PropertyState.Updated;
                            Deck4ActualHorizon = horizon;
                        }
                        if (qty != null)
                        {
                            QtyState[ideck] = PropertyState.Updated;
                            Deck4ActualQty = qty;
                        }


                    }
                    break;
                case 5:
                    if (!string.IsNullOrEmpty(productRid) &&
                        (horizon != null || weight != null || qty != null))
                    {
                        updated = true;
                        Deck5ActualProduct = productRid;
                        ProductState[ideck] = PropertyState.Updated;

                        if (weight != null)
                        {
                            WeightState[ideck] = PropertyState.Updated;
                            Deck5ActualWeight = weight;
                        }
                        if (horizon != null)
                        {
                            HorizonState[ideck] = PropertyState.Updated;
                            Deck5ActualHorizon = horizon;
                        }
                        if (qty != null)
                        {
                            QtyState[ideck] = PropertyState.Updated;
                            Deck5ActualQty = qty;
                        }


                    }
                    break;
                case 6:
                    if (!string.IsNullOrEmpty(productRid) &&
                        (horizon != null || weight != null || qty != null))
                    {
                        updated = true;
                        Deck6ActualProduct = productRid;
                        ProductState[ideck] = PropertyState.Updated;

                        if (weight != null)
                        {
                            WeightState[ideck] = PropertyState.Updated;
                            Deck6ActualWeight = weight;
                        }
                        if (horizon != null)
                        {
                            HorizonState[ideck] = PropertyState.Updated;
                            Deck6ActualHorizon = horizon;
                        }
                        if (qty != null)
                        {
                            QtyState[ideck] = PropertyState.Updated;
                            Deck6ActualQty = qty;
                        }


                    }
                    break;
                case 7:
                    if (!string.IsNullOrEmpty(productRid) &&
                        (horizon != null || weight != null || qty != null))
                    {
                        updated = true;
                        Deck7ActualProduct = productRid;
                        ProductState[ideck] = PropertyState.Updated;

                        if (weight != null)
                        {
                            WeightState[ideck] = PropertyState.Updated;
                            Deck7ActualWeight = weight;
                        }
                        if (horizon != null)
                        {
                            HorizonState[ideck] = PropertyState.Updated;
                            Deck7ActualHorizon = horizon;
                        }
                        if (qty != null)
                        {
                            QtyState[ideck] = PropertyState.Updated;
                            Deck7ActualQty = qty;
                        }


                    }
                    break;
                case 8:
                    // Deck 8 uses the same rule; a rejected call leaves the earlier product and
                    // values untouched but still refreshes the flags below.
                    if (!string.IsNullOrEmpty(productRid) &&
                        (horizon != null || weight != null || qty != null))
                    {
                        updated = true;
                        Deck8ActualProduct = productRid;
                        ProductState[ideck] = PropertyState.Updated;

                        if (weight != null)
                        {
                            WeightState[ideck] = PropertyState.Updated;
                            Deck8ActualWeight = weight;
                        }
                        if (horizon != null)
                        {
                            HorizonState[ideck] = PropertyState.Updated;
                            Deck8ActualHorizon = horizon;
                        }
                        if (qty != null)
                        {
                            QtyState[ideck] = PropertyState.Updated;
                            Deck8ActualQty = qty;
                        }


                    }
                    break;
                case 9:
                    if (!string.IsNullOrEmpty(productRid) &&
                        (horizon != null || weight != null || qty != null))
                    {
                        updated = true;
                        Deck9ActualProduct = productRid;
                        ProductState[ideck] = PropertyState.Updated;

                        if (weight != null)
                        {
                            WeightState[ideck] = PropertyState.Updated;
                            Deck9ActualWeight = weight;
                        }
                        if (horizon != null)
                        {
                            HorizonState[ideck] = PropertyState.Updated;
                            Deck9ActualHorizon = horizon;
                        }
                        if (qty != null)
                        {
                            QtyState[ideck] = PropertyState.Updated;
                            Deck9ActualQty = qty;
                        }


                    }
                    break;
                case 10:
                    if (!string.IsNullOrEmpty(productRid) &&
                        (horizon != null || weight != null || qty != null))
                    {
                        updated = true;
                        Deck10ActualProduct = productRid;
                        ProductState[ideck] = PropertyState.Updated;

                        if (weight != null)
                        {
                            WeightState[ideck] = PropertyState.Updated;
                            Deck10ActualWeight = weight;
                        }
                        if (horizon != null)
                        {
                            HorizonState[ideck] = PropertyState.Updated;
                            Deck10ActualHorizon = horizon;
                        }
                        if (qty != null)
                        {
                            QtyState[ideck] = PropertyState.Updated;
                            Deck10ActualQty = qty;
                        }


                    }
                    break;
                case 11:
                    if (!string.IsNullOrEmpty(productRid) &&
                        (horizon != null || weight != null || qty != null))
                    {
                        updated = true;
                        Deck11ActualProduct = productRid;
                        ProductState[ideck] = PropertyState.Updated;

                        if (weight != null)
                        {
                            WeightState[ideck] = PropertyState.Updated;
                            Deck11ActualWeight = weight;
                        }
                        if (horizon != null)
                        {
                            HorizonState[ideck] = PropertyState.Updated;
                            Deck11ActualHorizon = horizon;
                        }
                        if (qty != null)
                        {
                            QtyState[ideck] = PropertyState.Updated;
                            Deck11ActualQty = qty;
                        }


                    }
                    break;
                case 12:
                    // Deck 12 is the last deck that can take entries; ideck 13 or above matches no
                    // case and returns false.
                    if (!string.IsNullOrEmpty(productRid) &&
                        (horizon != null || weight != null || qty != null))
                    {
                        updated = true;
                        Deck12ActualProduct = productRid;
                        ProductState[ideck] = PropertyState.Updated;

                        if (weight != null)
                        {
                            WeightState[ideck] = PropertyState.Updated;
                            Deck12ActualWeight = weight;
                        }
                        if (horizon != null)
                        {
                            HorizonState[ideck] = PropertyState.Updated;
                            Deck12ActualHorizon = horizon;
                        }
                        if (qty != null)
                        {
                            QtyState[ideck] = PropertyState.Updated;
                            Deck12ActualQty = qty;
                        }


                    }
                    break;
            }


            // Runs even when nothing was stored, so the flags always match the current product.
            UpdatePackagedFlag(ideck);

            // true means values were stored, not that any of them differ from what was there
            // before.
            return updated;
        }







        /// <summary>
        /// Same rules as SetDeckValues, but values are marked Measured. They therefore count for
        /// HasCosmosData and are not written by WriteCSV.
        /// </summary>
        public bool SetDeckCosmosValues(int ideck, string productRid, double? weight, double? horizon, double? qty)
        {
            // Stays false when the entry is rejected or ideck matches no case, as in
            // SetDeckValues.
            bool updated = false;

            switch (ideck)
            {
                case 0:
                    // The backfill still needs both an id and a horizon; the pair is then marked
                    // Measured.
                    if (!string.IsNullOrEmpty(productRid) && horizon != null)
                    {
                        BackfillActualProduct = productRid;
                        BackfillActualHorizon = horizon;
                        ProductState[ideck] = PropertyState.Measured;
                        HorizonState[ideck] = PropertyState.Measured;
                        updated = true;
                    }
                    break;
                case 1:
                    if (!string.IsNullOrEmpty(productRid) &&
                        (horizon != null || weight != null || qty != null))
                    {
                        updated = true;
                        Deck1ActualProduct = productRid;
                        // Measured replaces an earlier Updated state as well, so after this call
                        // the product no longer counts for HasUpdatedData or WriteCSV.
                        ProductState[ideck] = PropertyState.Measured;

                        if (weight != null)
                        {
                            WeightState[ideck] = PropertyState.Measured;
                            Deck1ActualWeight = weight;
                        }
                        if (horizon != null)
                        {
                            HorizonState[ideck] = PropertyState.Measured;
                            Deck1ActualHorizon = horizon;
                        }
                        if (qty != null)
                        {
                            QtyState[ideck] = PropertyState.Measured;
                            Deck1ActualQty = qty;
                        }


                    }
                    break;
                case 2:
                    if (!string.IsNullOrEmpty(productRid) &&
                        (horizon != null || weight != null || qty != null))
                    {
                        updated = true;
                        Deck2ActualProduct = productRid;
                        ProductState[ideck] = PropertyState.Measured;

                        if (weight != null)
                        {
                            WeightState[ideck] = PropertyState.Measured;
                            Deck2ActualWeight = weight;
                        }
                        if (horizon != null)
                        {
                            HorizonState[ideck] = PropertyState.Measured;
                            Deck2ActualHorizon = horizon;
                        }
                        if (qty != null)
                        {
                            QtyState[ideck] = PropertyState.Measured;
                            Deck2ActualQty = qty;
                        }


                    }
                    break;
                case 3:
                    if (!string.IsNullOrEmpty(productRid) &&
                        (horizon != null || weight != null || qty != null))
                    {
                        updated = true;
                        Deck3ActualProduct = productRid;
                        ProductState[ideck] = PropertyState.Measured;

                        if (weight != null)
                        {
                            WeightState[ideck] = PropertyState.Measured;
                            Deck3ActualWeight = weight;
                        }
                        if (horizon != null)
                        {
                            HorizonState[ideck] = PropertyState.Measured;
                            Deck3ActualHorizon = horizon;
                        }
                        if (qty != null)
                        {
                            QtyState[ideck] = PropertyState.Measured;
                            Deck3ActualQty = qty;
                        }


                    }
                    break;
                case 4:
                    if (!string.IsNullOrEmpty(productRid) &&
                        (horizon != null || weight != null || qty != null))
                    {
                        updated = true;
                        Deck4ActualProduct = productRid;
                        ProductState[ideck] = PropertyState.Measured;

                        if (weight != null)
                        {
                            WeightState[ideck] = PropertyState.Measured;
                            Deck4ActualWeight = weight;
                        }
                        if (horizon != null)
                        {
                            HorizonState[ideck] = PropertyState.Measured;
                            Deck4ActualHorizon = horizon;
                        }
                        if (qty != null)
                        {
                            QtyState[ideck] = PropertyState.Measured;
                            Deck4ActualQty = qty;
                        }


                    }
                    break;
                case 5:
                    if (!string.IsNullOrEmpty(productRid) &&
                        (horizon != null || weight != null || qty != null))
                    {
                        updated = true;
                        Deck5ActualProduct = productRid;
                        ProductState[ideck] = PropertyState.Measured;

                        if (weight != null)
                        {
                            WeightState[ideck] = PropertyState.Measured;
                            Deck5ActualWeight = weight;
                        }
                        if (horizon != null)
                        {
                            HorizonState[ideck] = PropertyState.Measured;
                            Deck5ActualHorizon = horizon;
                        }
                        if (qty != null)
                        {
                            QtyState[ideck] = PropertyState.Measured;
                            Deck5ActualQty = qty;
                        }


                    }
                    break;
                case 6:
                    if (!string.IsNullOrEmpty(productRid) &&
                        (horizon != null || weight != null || qty != null))
                    {
                        updated = true;
                        Deck6ActualProduct = productRid;
                        ProductState[ideck] = PropertyState.Measured;

                        if (weight != null)
                        {
                            WeightState[ideck] = PropertyState.Measured;
                            Deck6ActualWeight = weight;
                        }
                        if (horizon != null)
                        {
                            HorizonState[ideck] = PropertyState.Measured;
                            Deck6ActualHorizon = horizon;
                        }
                        if (qty != null)
                        {
                            QtyState[ideck] = PropertyState.Measured;
                            Deck6ActualQty = qty;
                        }


                    }
                    break;
                case 7:
                    if (!string.IsNullOrEmpty(productRid) &&
                        (horizon != null || weight != null || qty != null))
                    {
                        updated = true;
                        Deck7ActualProduct = productRid;
                        ProductState[ideck] = PropertyState.Measured;

                        if (weight != null)
                        {
                            WeightState[ideck] = PropertyState.Measured;
                            Deck7ActualWeight = weight;
                        }
                        if (horizon != null)
                        {
                            HorizonState[ideck] = PropertyState.Measured;
                            Deck7ActualHorizon = horizon;
                        }
                        if (qty != null)
                        {
                            QtyState[ideck] = PropertyState.Measured;
                            Deck7ActualQty = qty;
                        }


                    }
                    break;
                case 8:
                    if (!string.IsNullOrEmpty(productRid) &&
                        (horizon != null || weight != null || qty != null))
                    {
                        updated = true;
                        Deck8ActualProduct = productRid;
                        ProductState[ideck] = PropertyState.Measured;

                        if (weight != null)
                        {
                            WeightState[ideck] = PropertyState.Measured;
                            Deck8ActualWeight = weight;
                        }
                        if (horizon != null)
                        {
                            HorizonState[ideck] = PropertyState.Measured;
                            Deck8ActualHorizon = horizon;
                        }
                        if (qty != null)
                        {
                            QtyState[ideck] = PropertyState.Measured;
                            Deck8ActualQty = qty;
                        }


                    }
                    break;
                case 9:
                    if (!string.IsNullOrEmpty(productRid) &&
                        (horizon != null || weight != null || qty != null))
                    {
                        updated = true;
                        Deck9ActualProduct = productRid;
                        ProductState[ideck] = PropertyState.Measured;

                        if (weight != null)
                        {
                            WeightState[ideck] = PropertyState.Measured;
                            Deck9ActualWeight = weight;
                        }
                        if (horizon != null)
                        {
                            HorizonState[ideck] = PropertyState.Measured;
                            Deck9ActualHorizon = horizon;
                        }
                        if (qty != null)
                        {
                            QtyState[ideck] = PropertyState.Measured;
                            Deck9ActualQty = qty;
                        }


                    }
                    break;
                case 10:
                    if (!string.IsNullOrEmpty(productRid) &&
                        (horizon != null || weight != null || qty != null))
                    {
                        updated = true;
                        Deck10ActualProduct = productRid;
                        ProductState[ideck] = PropertyState.Measured;

                        if (weight != null)
                        {
                            WeightState[ideck] = PropertyState.Measured;
                            Deck10ActualWeight = weight;
                        }
                        if (horizon != null)
                        {
                            HorizonState[ideck] = PropertyState.Measured;
                            Deck10ActualHorizon = horizon;
                        }
                        if (qty != null)
                        {
                            QtyState[ideck] = PropertyState.Measured;
                            Deck10ActualQty = qty;
                        }


                    }
                    break;
                case 11:
                    if (!string.IsNullOrEmpty(productRid) &&
                        (horizon != null || weight != null || qty != null))
                    {
                        updated = true;
                        Deck11ActualProduct = productRid;
                        ProductState[ideck] = PropertyState.Measured;

                        if (weight != null)
                        {
                            WeightState[ideck] = PropertyState.Measured;
                            Deck11ActualWeight = weight;
                        }
                        if (horizon != null)
                        {
                            HorizonState[ideck] = PropertyState.Measured;
                            Deck11ActualHorizon = horizon;
                        }
                        if (qty != null)
                        {
                            QtyState[ideck] = PropertyState.Measured;
                            Deck11ActualQty = qty;
                        }


                    }
                    break;
                case 12:
                    if (!string.IsNullOrEmpty(productRid) &&
                        (horizon != null || weight != null || qty != null))
                    {
                        updated = true;
                        Deck12ActualProduct = productRid;
                        ProductState[ideck] = PropertyState.Measured;

                        if (weight != null)
                        {
                            WeightState[ideck] = PropertyState.Measured;
                            Deck12ActualWeight = weight;
                        }
                        if (horizon != null)
                        {
                            HorizonState[ideck] = PropertyState.Measured;
                            Deck12ActualHorizon = horizon;
                        }
                        if (qty != null)
                        {
                            QtyState[ideck] = PropertyState.Measured;
                            Deck12ActualQty = qty;
                        }


                    }
                    break;
            }
            // Flags follow the new product exactly as in SetDeckValues, and also run when nothing
            // was stored.
            UpdatePackagedFlag(ideck);

            return updated;
        }




        /// <summary>
        /// A backfill exists only when both product and horizon are known and set. A design fill-in
        /// alone does not count.
        /// </summary>
        public bool HasBackfill()
        {
            // Values are checked as well as states, because a property can be set to null directly
            // without its state changing.
            if (ProductState[0] != PropertyState.Unknown &&
                  HorizonState[0] != PropertyState.Unknown &&
                  BackfillActualHorizon != null &&
                  BackfillActualProduct != null)
                return true;

            return false;
        }







        /// <summary>
        /// Returns only values whose state is not Unknown, so design fill-ins from CopyTempValues
        /// are never reported. Outputs stay null for deck numbers outside 0 to 12. For the
        /// backfill, weight and quantity are always null. expl is looked up only for a non-empty
        /// product id.
        /// </summary>
        public void GetDeckValues(int ideck, out string xrid, out double? weight, out double? horizon, out double? qty, out ExplResource expl)
        {

            // Every output starts null, so a deck number that matches no case, and every Unknown
            // property, reports null.
            xrid = null;
            weight = null;
            horizon = null;
            qty = null;
            expl = null;

            switch (ideck)
            {
                case 0:
                    if (ProductState[0] != PropertyState.Unknown)
                    {
                        xrid = BackfillActualProduct;

                    }
                    if (HorizonState[0] != PropertyState.Unknown)
                    {
                        horizon = BackfillActualHorizon;

                    }
                    break;
                case 1:
                    // A Measured or Updated state with a null value still gives null, because the
                    // value is passed on as it is.
                    if (ProductState[1] != PropertyState.Unknown)
                    {
                        xrid = Deck1ActualProduct;

                    }
                    if (WeightState[1] != PropertyState.Unknown)
                    {
                        weight = Deck1ActualWeight;

                    }
                    if (HorizonState[1] != PropertyState.Unknown)
                    {
                        horizon = Deck1ActualHorizon;

                    }
                    if (QtyState[1] != PropertyState.Unknown)
                    {
                        qty = Deck1ActualQty;

                    }
                    break;
                case 2:
                    if (ProductState[2] != PropertyState.Unknown)
                    {
                        xrid = Deck2ActualProduct;

                    }
                    if (WeightState[2] != PropertyState.Unknown)
                    {
                        weight = Deck2ActualWeight;

                    }
                    if (HorizonState[2] != PropertyState.Unknown)
                    {
                        horizon = Deck2ActualHorizon;

                    }
                    if (QtyState[2] != PropertyState.Unknown)
                    {
                        qty = Deck2ActualQty;

                    }
                    break;
                case 3:
                    if (ProductState[3] != PropertyState.Unknown)
                    {
                        xrid = Deck3ActualProduct;

                    }
                    if (WeightState[3] != PropertyState.Unknown)
                    {
                        weight = Deck3ActualWeight;

                    }
                    if (HorizonState[3] != PropertyState.Unknown)
                    {
                        horizon = Deck3ActualHorizon;

                    }
                    if (QtyState[3] != PropertyState.Unknown)
                    {
                        qty = Deck3ActualQty;

                    }
                    break;
                case 4:
                    if (ProductState[4] != PropertyState.Unknown)
                    {
                        xrid = Deck4ActualProduct;

                    }
                    if (WeightState[4] != PropertyState.Unknown)
                    {
                        weight = Deck4ActualWeight;

                    }
                    if (HorizonState[4] != PropertyState.Unknown)
                    {
                        horizon = Deck4ActualHorizon;

                    }
                    if (QtyState[4] != PropertyState.Unknown)
                    {
                        qty = Deck4ActualQty;

                    }
                    break;
                case 5:
                    if (ProductState[5] != PropertyState.Unknown)
                    {
                        xrid = Deck5ActualProduct;

                    }
                    if (WeightState[5] != PropertyState.Unknown)
                    {
                        weight = Deck5ActualWeight;

                    }
                    if (HorizonState[5] != PropertyState.Unknown)
                    {
                        horizon = Deck5ActualHorizon;

                    }
                    if (QtyState[5] != PropertyState.Unknown)
                    {
                        qty = Deck5ActualQty;

                    }
                    break;
                case 6:
                    if (ProductState[6] != PropertyState.Unknown)
                    {
                        xrid = Deck6ActualProduct;

                    }
                    if (WeightState[6] != PropertyState.Unknown)
                    {
                        weight = Deck6ActualWeight;

                    }
                    if (HorizonState[6] != PropertyState.Unknown)
                    {
                        horizon = Deck6ActualHorizon;

                    }
                    if (QtyState[6] != PropertyState.Unknown)
                    {
                        qty = Deck6ActualQty;

                    }
                    break;
                case 7:
                    if (ProductState[7] != PropertyState.Unknown)
                    {
                        xrid = Deck7ActualProduct;

                    }
                    if (WeightState[7] != PropertyState.Unknown)
                    {
                        weight = Deck7ActualWeight;

                    }
                    if (HorizonState[7] != PropertyState.Unknown)
                    {
                        horizon = Deck7ActualHorizon;

                    }
                    if (QtyState[7] != PropertyState.Unknown)
                    {
                        qty = Deck7ActualQty;

                    }
                    break;
                case 8:
                    if (ProductState[8] != PropertyState.Unknown)
                    {
                        xrid = Deck8ActualProduct;

                    }
                    if (WeightState[8] != PropertyState.Unknown)
                    {
                        weight = Deck8ActualWeight;

                    }
                    if (HorizonState[8] != PropertyState.Unknown)
                    {
                        horizon = Deck8ActualHorizon;

                    }
                    if (QtyState[8] != PropertyState.Unknown)
                    {
                        qty = Deck8ActualQty;

                    }
                    break;
                case 9:
                    if (ProductState[9] != PropertyState.Unknown)
                    {
                        xrid = Deck9ActualProduct;

                    }
                    if (WeightState[9] != PropertyState.Unknown)
                    {
                        weight = Deck9ActualWeight;

                    }
                    if (HorizonState[9] != PropertyState.Unknown)
                    {
                        horizon = Deck9ActualHorizon;

                    }
                    if (QtyState[9] != PropertyState.Unknown)
                    {
                        qty = Deck9ActualQty;

                    }
                    break;
                case 10:
                    if (ProductState[10] != PropertyState.Unknown)
                    {
                        xrid = Deck10ActualProduct;

                    }
                    if (WeightState[10] != PropertyState.Unknown)
                    {
                        weight = Deck10ActualWeight;

                    }
                    if (HorizonState[10] != PropertyState.Unknown)
                    {
                        horizon = Deck10ActualHorizon;

                    }
                    if (QtyState[10] != PropertyState.Unknown)
                    {
                        qty = Deck10ActualQty;

                    }
                    break;
                case 11:
                    if (ProductState[11] != PropertyState.Unknown)
                    {
                        xrid = Deck11ActualProduct;

                    }
                    if (WeightState[11] != PropertyState.Unknown)
                    {
                        weight = Deck11ActualWeight;

                    }
                    if (HorizonState[11] != PropertyState.Unknown)
                    {
                        horizon = Deck11ActualHorizon;

                    }
                    if (QtyState[11] != PropertyState.Unknown)
                    {
                        qty = Deck11ActualQty;

                    }
                    break;
                case 12:
                    if (ProductState[12] != PropertyState.Unknown)
                    {
                        xrid = Deck12ActualProduct;

                    }
                    if (WeightState[12] != PropertyState.Unknown)
                    {
                        weight = Deck12ActualWeight;

                    }
                    if (HorizonState[12] != PropertyState.Unknown)
                    {
                        horizon = Deck12ActualHorizon;

                    }
                    if (QtyState[12] != PropertyState.Unknown)
                    {
                        qty = Deck12ActualQty;

                    }
                    break;
            }

            // An empty id is treated like null and gets no lookup, so expl stays null for it.
            if (!string.IsNullOrEmpty(xrid))
            {
                // Looks the id up in the shared BlastContext resources, so the result depends on
                // what that context holds when this runs.
                expl = (ExplResource)BlastContext.Context.Resources.GetResource(xrid);

            }

        }




        /// <summary>
        /// Tells whether a deck has enough actual data to build. A packaged product counts a
        /// quantity, while a bulk product needs a weight or a horizon. There is no deck without a
        /// known product id.
        /// </summary>
        public bool HasDeck(int ideck)
        {
            GetDeckValues(ideck, out string xrid, out double? weight, out double? horizon, out double? qty, out ExplResource expl);

            if (xrid == null)
                return false;
            else
            {
                // Example: a packaged product with only qty 10 counts as a deck. A bulk product
                // with only qty 10 does not, because GetDeck sets quantity only for packaged
                // products.
                if (expl.Packaged)
                {
                    if (weight != null || horizon != null || qty != null)
                        return true;
                }
                else
                {
                    if (weight != null || horizon != null)
                        return true;
                }

            }

            // Also reached for a known product that has none of the values it needs.
            return false;
        }




        /// <summary>
        /// The hole is marked before its loading is replaced. A snapshot is taken and actuals mode
        /// entered only when the built loading has decks.
        /// </summary>
        public void UpdateActualLoading()
        {
            _Hole.MarkForSnapshot();

            // BuildLoading reads only values whose state is not Unknown, so fill-ins from
            // CopyTempValues never reach the hole's actual loading.
            _Hole.ActualLoading = BuildLoading();
            if (!_Hole.ActualLoading.IsEmpty)
            {
                _Hole.EnterActualsMode();

                _Hole.MakeSnapshot(HoleUpdateSource.User, null, null, null);
            }

        }


        /// <summary>
        /// Build a hole loading.
        /// </summary>
        /// <returns></returns>
        public HoleLoading BuildLoading()
        {
            // Decks are inserted at index 0, so the list ends ordered from top to bottom, the same
            // order the constructor reads with the last entry as the bottom.
            var loading = new HoleLoading();
            // Quantity-based loading. GetDeck switches to Mass only for the moment it sets NItems
            // or Weight.
            loading.LoadingType = HoleLoadingType.NumItems;
            loading.Length = _Hole.Length;
            loading.Diameter = _Hole.Diameter;


            // Tracks the top of the deck just placed, starting from the hole length as the bottom
            // of the hole.
            double prevHoriz = _Hole.Length;

            bool bfdeck = false;
            // Uses HasBackfill, not DesignHasBackFill, so a design backfill with no known actual
            // product and horizon is left out of the built loading.
            if (HasBackfill())
            {
                // lasthorizon 0 is passed, but GetDeck does not use it for deck 0.
                var deck = GetDeck(0, out double? horizon, 0, loading);
                deck.DeckType = HoleDeckType.BackFill;
                // The backfill runs from the hole length up to its horizon. For example, length 10
                // and horizon 8 give a backfill 2 long, and the next deck then starts at 8.
                deck.LengthSetter = prevHoriz - horizon.Value;
                // Marks product and horizon as entered, the two values the grid holds for a
                // backfill.
                deck.ActualsEnteredForProperties = deck.ActualsEnteredForProperties | Galmevo.CommonDesign.DeckProperties.NameExpl | Galmevo.CommonDesign.DeckProperties.Horizon;

                // Empties any decks a new loading holds before the first real deck is added.
                loading.Decks.Clear();
                loading.Decks.Insert(0, deck);
                // HasBackfill required BackfillActualHorizon, so horizon has a value here and
                // becomes the bottom for deck 1.
                prevHoriz = horizon.Value;
                bfdeck = true;
            }

            int ideck;
            // Decks are taken in order from 1 and stop at the first deck without enough data. A
            // higher deck after a gap is not included.
            for (ideck = 1; HasDeck(ideck); ideck++)
            {

                // Each deck's length is measured from prevHoriz, the top of the deck below.
                // HasDeck(13) is always false, as GetDeckValues has no case 13, so the loop ends
                // by deck 13.
                var deck = GetDeck(ideck, out double? horizon, prevHoriz, loading);
                deck.DeckType = HoleDeckType.Standard;
                // Without a backfill, deck 1 is the first deck added, so the list is cleared here
                // instead.
                if (!bfdeck && ideck == 1)
                    loading.Decks.Clear();

                // With no horizon given, the deck's top is found from its own length. For example,
                // prevHoriz 8 and length 2.5 give 5.5.
                if (horizon.HasValue)
                {

                    prevHoriz = horizon.Value;

                }
                else
                {
                    // deck.Length is what the deck reports after GetDeck set its weight or
                    // quantity.
                    prevHoriz -= deck.Length;


                }
                // Inserting at 0 keeps the newest deck at the top of the list.
                loading.Decks.Insert(0, deck);

            }



            // Space left above the top deck is filled with an air deck of length prevHoriz.
            // Leftovers of 0.09 or less are ignored, and so is an empty loading. For example, a
            // top deck horizon of 3 adds an air deck 3 long.
            if (prevHoriz > 0.09 && !loading.IsEmpty)
            {
                // The air deck takes the GRID_AIR resource with length prevHoriz, reaching from
                // the top deck up to 0.
                loading.Decks.Insert(0, new HoleLoadingDeck(loading, (ExplResource)BlastContext.Context.Resources.GetResource(ExplResource.GRID_AIR), prevHoriz, HoleDeckType.Standard, true));

            }
            // Positions are recomputed after all inserts, because decks were added out of order.
            loading.UpdatePositions();
            return loading;

        }


        /// <summary>
        /// Builds one deck from the actual values. horizon returns the deck's top, or null when
        /// none is known, and lasthorizon is the top of the deck below it. For deck 0 only the
        /// product and the converted horizon are set; BuildLoading sets the type, length and flags.
        /// </summary>
        public HoleLoadingDeck GetDeck(int ideck, out double? horizon, double lasthorizon, HoleLoading loading)
        {
            //Deck
            HoleLoadingDeck deck = new HoleLoadingDeck(loading);
            // Stays null unless a horizon is known, which tells BuildLoading to use the deck's own
            // length instead.
            horizon = null;

            if (ideck == 0)
            {

                // Only the product id is resolved here, and the horizon is turned into a layout
                // value; BuildLoading works out the length from it.
                deck.Explosive = (ExplResource)BlastContext.Context.Resources.GetResource(BackfillActualProduct);

                if (!BackfillActualHorizon.HasValue)
                {
                    horizon = null;

                }
                else
                {
                    //convert to layt coords
                    horizon = BackfillActualHorizon.Value.ConvertExternal(UnitType.Length);
                }

            }
            else
            {
                GetDeckValues(ideck, out string xrid, out double? weight, out double? horiz, out double? qty, out ExplResource expl);
                // xrid comes from GetDeckValues and is null for an Unknown product; BuildLoading
                // calls this only for decks HasDeck accepted.
                deck.Explosive = (ExplResource)BlastContext.Context.Resources.GetResource(xrid);

                // A built deck always carries its product as entered.
                deck.ActualsEnteredForProperties |= Galmevo.CommonDesign.DeckProperties.NameExpl;

                // NItems and Weight are set under a temporary Mass loading type and switched back
                // right away. Quantity is used only for packaged products.
                if (deck.Explosive.Packaged && qty != null)
                {
                    loading.LoadingType = HoleLoadingType.Mass; // Set temp loading type to support mass

                    // Example: a packaged deck with qty 4 and weight 20 gets NItems 4 and then
                    // Weight 20, in that order.
                    deck.NItems = qty.Value;
                    loading.LoadingType = HoleLoadingType.NumItems; // Re-set temp loading type to support mass

                    deck.ActualsEnteredForProperties |= Galmevo.CommonDesign.DeckProperties.NItems;
                }

                // Weight is applied for packaged and bulk products alike.
                if (weight != null)
                {
                    loading.LoadingType = HoleLoadingType.Mass; // Set temp loading type to support mass

                    deck.Weight = weight.Value;
                    loading.LoadingType = HoleLoadingType.NumItems; // Re-set temp loading type to support mass

                    deck.ActualsEnteredForProperties |= Galmevo.CommonDesign.DeckProperties.Weight;
                }

                if (horiz != null)
                {

                    horizon = horiz;
                    // The length is the distance from the deck below up to this horizon, and it is
                    // clamped to 0 when the horizon lies below that deck. For example, lasthorizon
                    // 8 and horiz 5 give a length of 3, while horiz 9 gives 0.
                    if (lasthorizon >= horiz.Value)
                    {
                        deck.LengthSetter = lasthorizon - horiz.Value;

                    }
                    else
                    {
                        deck.LengthSetter = 0;

                    }
                    deck.ActualsEnteredForProperties |= Galmevo.CommonDesign.DeckProperties.Horizon;
                }

            }



            return deck;

        }


        /// <summary>
        /// Writes one CSV row with a fixed column count: hole Guid, a blank, backfill product,
        /// backfill horizon, a blank, then product, weight, horizon and quantity for decks 1 to 12,
        /// for 53 columns in all. Only Updated values are written, and every other cell is left
        /// empty so columns stay aligned.
        /// </summary>
        public void WriteCSV(Calnoza.Utils.IO.CSVWriter writer)
        {
            // Column 1 identifies the hole by its Guid, not by HoleId.
            writer.WriteItem(Hole.Guid);
            // Column 2 is always blank.
            writer.WriteItem("");
            // Columns 3 and 4 hold the backfill. A Measured backfill writes blanks, the same as an
            // Unknown one.
            if (ProductState[0] == PropertyState.Updated)
            {
                writer.WriteItem(BackfillActualProduct);
            }
            else
            {
                writer.WriteItem("");
            }

            if (HorizonState[0] == PropertyState.Updated)
            {
                // The horizon is passed as a double? directly, unlike the deck values below, which
                // go through XmlConvert.
                writer.WriteItem(BackfillActualHorizon);
            }
            else
            {
                writer.WriteItem("");
            }

            // Column 5 is blank. Deck columns start at 6, four per deck, so deck n's product is
            // column 4n + 2 and deck 12's quantity is column 53.
            writer.WriteItem("");

            for (int ideck = 1; ideck <= LoadingGridRecord.MAX_DECKS; ideck++)
            {

                // GetDeckValues also returns Measured values, so the state checks below are what
                // keep them out of the row.
                GetDeckValues(ideck, out string xrid, out double? weight, out double? horizon, out double? qty, out ExplResource expl);

                if (ProductState[ideck] == PropertyState.Updated)
                {
                    writer.WriteItem(xrid);
                }
                else
                {
                    writer.WriteItem("");
                }

                // Numbers are written with XmlConvert so the text does not depend on the current
                // culture's decimal separator.
                if (WeightState[ideck] == PropertyState.Updated && weight != null)
                {
                    writer.WriteItem(System.Xml.XmlConvert.ToString(weight.Value));
                }
                else
                {
                    writer.WriteItem("");
                }

                if (HorizonState[ideck] == PropertyState.Updated && horizon != null)
                {
                    writer.WriteItem(System.Xml.XmlConvert.ToString(horizon.Value));
                }
                else
                {
                    writer.WriteItem("");
                }

                if (QtyState[ideck] == PropertyState.Updated && qty != null)
                {
                    writer.WriteItem(System.Xml.XmlConvert.ToString(qty.Value));
                }
                else
                {
                    writer.WriteItem("");
                }

            }

            // Ends the row after exactly 53 items, whatever the states hold.
            writer.NewLine();
        }
    }




}
