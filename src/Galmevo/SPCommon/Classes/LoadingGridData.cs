/*
 * Moves deck loading actuals between the loading grid's hole records and the Cosmos service.
 * DoGetMeasurements downloads and sorts a plan's deck measurements, DoFilterMeasurements keeps the
 * newest entry per hole, deck and property, and ReadMeasurements writes them into the matching
 * records by Cosmos hole Guid. DoSendMeasurements goes the other way: it collects decks from
 * records with updated data and posts them in batches, and each batch waits for the plan to report
 * ready. Every API client is built from the configured external URI and the active login's access
 * token.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Calnoza.WinForms;
using Cosmos.Authentication;
using Cosmos.Holes.Contracts;
using Cosmos.Holes.Contracts.Get;
using Cosmos.Holes.Contracts.Post;
using Cosmos.XApi;
using DevExpress.XtraEditors;
using Newtonsoft.Json;
using Galmevo.CommonDesign;
using Galmevo.RMLibrary;
using Galmevo.SPCommon.Properties;
using Galmevo.SPCosmos.Api;
using Galmevo.SPCosmos.Client;
using SPCosmos.Classes;

namespace Galmevo.SPCommon.Classes
{
    public class LoadingGridData
    {
        /// <summary>
        /// One record per grid row. ReadMeasurements keys these by their hole's CosmosGuid, so each
        /// record's Hole needs a Guid value or reading its Value throws.
        /// </summary>
        private List<LoadingGridRecord> _Records;
        /// <summary>
        /// Returns the list instance itself, not a copy, so callers fill and edit the grid's
        /// records through it.
        /// </summary>
        public List<LoadingGridRecord> Records
        {
            get => _Records;
        }

        public LoadingGridData()
        {
            _Records = new List<LoadingGridRecord>();
        }

        /// <summary>
        /// Fetches every deck measurement for the blast's Cosmos site and plan and returns them
        /// sorted for DoFilterMeasurements and ReadMeasurements.
        /// </summary>
        public async Task<DeckMeasurementArray> DoGetMeasurements(SPBlast blast)
        {
            var api = new DeckMeasurementApi(CosmosConfiguration.ExternalApiUri().AbsoluteUri);
            api.Configuration.AccessToken = CosmosAuthenticator.Instance.ActiveLogin.AccessToken;

            var measurements = await api.GetDeckMeasurementsForPlanAsync(blast.BlastHeader.CosmosSettings.SiteID, blast.BlastHeader.CosmosSettings.PlanID);

            // In the production configuration only, the raw response is also saved as
            // export_deckactuals.json beside the blast file. Any write failure is ignored, so the
            // download still returns.
            if (AppUtils.AppTestConfiguration == AppUtils.TestConfiguration.Production)
            {
                if (!string.IsNullOrEmpty(blast.FileName) && Directory.Exists(Path.GetDirectoryName(blast.FileName)))
                {
                    try
                    {
                        var fileName = Path.Combine(Path.GetDirectoryName(blast.FileName), "export_deckactuals.json");

                        File.WriteAllText(fileName, ApiHelperClasses.ToJson(measurements));
                    }
                    catch
                    {
                        //suppress any errors
                    }
                }
            }

            // Sorting by hole, deck and property, with newest time first, puts each property's
            // latest measurement at the head of its run. DoFilterMeasurements and ReadMeasurements
            // both depend on this order.
            measurements.Measurements.Sort(new Calnoza.Utils.DynamicComparer<DeckMeasurement>("HoleId ASC,DeckNumber ASC,Property ASC,TimeOccurred DESC"));

            return measurements;
        }

        public void UpdateActualLoadings()
        {
            foreach (LoadingGridRecord rec in Records)
            {
                rec.UpdateActualLoading();
            }
        }

        /// <summary>
        /// Returns the number of decks uploaded for records with updated data. The result is 0 when
        /// there was nothing to send, or -1 after a 503 or 400 API error has been shown.
        /// </summary>
        public async Task<int> DoSendMeasurements(SPBlast blast)
        {
            ActualDeckArrayPost deckActuals = new ActualDeckArrayPost() { ActualDecks = new List<ActualDeckPost>() };

            foreach (LoadingGridRecord rec in Records)
            {
                if (rec.HasUpdatedData())
                {
                    string product1abbrev = null;
                    double? product1weight = null, horizon1weight = null, product1qty = null;
                    ExplResource product1 = null;

                    // Deck 0 is handled apart because the numbered loop below starts at 1.
                    if (rec.HasDeck(0))
                    {
                        rec.GetDeckValues(0, out product1abbrev, out product1weight, out horizon1weight, out product1qty, out product1);
                        fill(rec.HoleId, 0, product1, product1weight, horizon1weight, product1qty, ref deckActuals);
                    }

                    // Decks from 1 upward are read until the first missing deck, so a gap ends the
                    // scan. For example, decks 1, 2 and 4 send only 1 and 2.
                    for (int i = 1; i <= LoadingGridRecord.MAX_DECKS; i++)
                    {
                        if (!rec.HasDeck(i))
                        {
                            break;
                        }

                        rec.GetDeckValues(i, out product1abbrev, out product1weight, out horizon1weight, out product1qty, out product1);
                        fill(rec.HoleId, i, product1, product1weight, horizon1weight, product1qty, ref deckActuals);
                    }
                }
            }

            // Production builds also save the outgoing payload as import_deckactuals.json,
            // ignoring write errors. This runs before the empty check, so an empty payload is
            // written too.
            if (AppUtils.AppTestConfiguration == AppUtils.TestConfiguration.Production)
            {
                if (!string.IsNullOrEmpty(blast.FileName) && Directory.Exists(Path.GetDirectoryName(blast.FileName)))
                {
                    try
                    {
                        var fileName = Path.Combine(Path.GetDirectoryName(blast.FileName), "import_deckactuals.json");

                        File.WriteAllText(fileName, ApiHelperClasses.ToJson(deckActuals));
                    }
                    catch
                    {
                        //suppress any errors
                    }
                }
            }

            // With nothing to send, the method returns before creating API clients or waiting on
            // the plan.
            if (deckActuals.ActualDecks.Count == 0) return 0;

            var plansApi = new PlanApi(CosmosConfiguration.ExternalApiUri().AbsoluteUri);
            plansApi.Configuration.AccessToken = CosmosAuthenticator.Instance.ActiveLogin.AccessToken;

            //ensure plan is not in an invalid state i.e. still being recalculated, else wait.
            var deckActualsApi = new DeckActualsApi(CosmosConfiguration.ExternalApiUri().AbsoluteUri);
            deckActualsApi.Configuration.AccessToken = CosmosAuthenticator.Instance.ActiveLogin.AccessToken;

            try
            {
                //iterate the records in batches
                int skip = 0;
                // Decks are posted in slices of 500. With 1,200 decks the loop posts 500, 500 and
                // 200, then waits once more before the empty slice breaks out.
                int batchSize = 500;

                while (true)
                {
                    //wait until plan is ready

                    var planReady = await WaitForPlanIsReady(plansApi, blast);

                    // If the wait times out, skip is not advanced and the wait is repeated for the
                    // same slice.
                    if (planReady)
                    {
                        var batchRecords = deckActuals.ActualDecks.Skip(skip).Take(batchSize);

                        //stop when there are no records available
                        if (!batchRecords.Any()) break;

                        await deckActualsApi.ImportActualDecksAsync(blast.BlastHeader.CosmosSettings.SiteID, blast.BlastHeader.CosmosSettings.PlanID, ActualDeckArrayPostDto.FromRecords(batchRecords.ToList()));

                        //prepare for next batch
                        skip += batchSize;
                    }
                }
            }
            catch (Exception ex)
            {
                while (ex is AggregateException && ex.InnerException != null) ex = ex.InnerException;

                // AggregateException wrappers were peeled off above, so an ApiException nested
                // inside a task failure is still recognised.
                if (ex is ApiException apiEx)
                {
                    // For 503 and 400, the error body is read as JSON holding a code, a message
                    // and an errors object whose entries each carry a message. All of these lines
                    // are logged as a warning, shown to the user and reported as -1.
                    if (apiEx.ErrorCode == 503 || apiEx.ErrorCode == 400)
                    {
                        var errorInfo = new StringBuilder();

                        dynamic errorResult = JsonConvert.DeserializeObject(apiEx.ErrorContent);

                        errorInfo.AppendLine(string.Format("Error code: {0}", errorResult.code));
                        errorInfo.AppendLine(string.Format("Error message: {0}", errorResult.message));

                        foreach (var error in errorResult.errors)
                        {
                            errorInfo.AppendLine(error.Value.message);
                        }

                        AppUtils.LogWarning(errorInfo.ToString());

                        XtraMessageBox.Show(errorInfo.ToString(), StrResources.stBlastIQEditLoading, MessageBoxButtons.OK, MessageBoxIcon.Error);

                        return -1;
                    }
                }

                // Every other error rethrows the originally caught exception, including any
                // AggregateException wrapper.
                throw;
            }

            // On success, the result is the total number of decks posted across all batches.
            return deckActuals.ActualDecks.Count;
        }

        /// <summary>
        /// Waits up to 150 seconds for the blast's plan to report ready, using a fresh PlanApi
        /// client, and returns whether it did.
        /// </summary>
        public async Task<bool> DoWaitForReady(SPBlast blast)
        {
            var plansApi = new PlanApi(CosmosConfiguration.ExternalApiUri().AbsoluteUri);
            plansApi.Configuration.AccessToken = CosmosAuthenticator.Instance.ActiveLogin.AccessToken;

            var result = await WaitForPlanIsReady(plansApi, blast);

            return result;
        }

        /// <summary>
        /// Polls IsReadyAsync about once a second until it reports ready or 150 seconds have
        /// passed, and returns false on timeout. A null response or a 404 counts as not ready and
        /// polling goes on, while any other ApiException propagates. The time is checked before
        /// each poll, so a poll begun just under the limit still completes.
        /// </summary>
        private async Task<bool> WaitForPlanIsReady(PlanApi plansApi, SPBlast blast)
        {
            bool isReady = false;
            DateTime startTime = DateTime.Now;

            while (!isReady && DateTime.Now.Subtract(startTime).TotalSeconds < 150)
            {
                try
                {
                    //check if plan is ready via cosmos service
                    var response = await plansApi.IsReadyAsync(blast.BlastHeader.CosmosSettings.SiteID, blast.BlastHeader.CosmosSettings.PlanID);

                    isReady = response?.IsReady ?? false;

                    Console.WriteLine($"PlanReadyStatus: {isReady}");

                }
                catch (Galmevo.SPCosmos.Client.ApiException http)
                {
                    if (http.ErrorCode != 404) throw;
                }

                if (!isReady)
                {
                    await Task.Delay(1000);
                }
            }

            return isReady;
        }

        /// <summary>
        /// Appends one posted deck from a record's deck values. Packaged and stemming products send
        /// no weight. Only packaged products send an item count, rounded by ItemCountBIQRound, and
        /// only when a quantity is present. The product's CosmosID must hold a value, because its
        /// Value is read directly.
        /// </summary>
        private static void fill(string holeId, int deck, ExplResource expl, double? weight, double? horizon, double? qty, ref ActualDeckArrayPost deckActuals)
        {
            var items = deckActuals.ActualDecks;

            items.Add(new ActualDeckPost()
            {
                HoleName = holeId,
                Horizon = (decimal?)horizon,
                Weight = (expl.Packaged || expl.Stemming) ? null : (decimal?)weight,
                Number = deck,
                ItemCount = expl.Packaged && qty.HasValue ? HoleLoading.ItemCountBIQRound(qty.Value) : (int?)null,
                ProductId = expl.CosmosID.Value,
                VariantId = expl.CosmosVariantID,
            });
        }

        /// <summary>
        /// Returns the newest Horizon, ItemCount, Product and Weight entry for each hole, deck and
        /// property. It relies on the newest-first order from DoGetMeasurements.
        /// </summary>
        public List<DeckMeasurement> DoFilterMeasurements(DeckMeasurementArray measurements)
        {
            var moreRecentActuals = new List<DeckMeasurement>();
            foreach (var actual in measurements.Measurements)
            {
                // Only these four properties pass the filter. VariantProduct entries are dropped
                // here, so ReadMeasurements only sees a variant if it is given an unfiltered list.
                if (actual.Property == DeckMeasurementProperty.Horizon
                 || actual.Property == DeckMeasurementProperty.ItemCount
                 || actual.Property == DeckMeasurementProperty.Product
                 || actual.Property == DeckMeasurementProperty.Weight)
                {
                    moreRecentActuals.Add(actual);
                }
            }

            // Walking backwards, any entry matching the one before it on hole, deck and property
            // is dropped, leaving only the first, newest entry of each run. For example, weights
            // at times 10, 7 and 3 for one deck leave only time 10. Going backwards keeps the
            // indices below i valid after each RemoveAt.
            for (var i = moreRecentActuals.Count - 1; i > 0; i--)
            {
                var before = moreRecentActuals[i - 1];
                var after = moreRecentActuals[i];

                if (before.HoleId == after.HoleId
                 && before.DeckNumber == after.DeckNumber
                 && before.Property == after.Property)
                {
                    moreRecentActuals.RemoveAt(i);
                }
            }

            return moreRecentActuals;
        }

        /// <summary>
        /// Clears the actual values held by every record before a fresh read.
        /// </summary>
        public void ClearMeasurements()
        {
            foreach (LoadingGridRecord r in _Records)
            {
                r.ClearActuals();
            }
        }

        public int CosmosCount()
        {
            return Records.Where(x => x.HasCosmosData()).Count();
        }

        /// <summary>
        /// Writes measurements into matching records. It returns false, after showing the
        /// duplicates, when two records share a Cosmos hole Guid. Actuals are cleared first, so a
        /// false result still leaves every record cleared. The list must be grouped by hole and
        /// then deck.
        /// </summary>
        public bool ReadMeasurements(List<DeckMeasurement> measurements)
        {
            ClearMeasurements();

            var recordMap = new Dictionary<Guid, LoadingGridRecord>();
            var duplicateHoles = new Dictionary<Guid, List<SPHole>>();

            foreach (LoadingGridRecord r in _Records)
            {
                if (!recordMap.ContainsKey(r.Hole.CosmosGuid.Value))
                {
                    recordMap.Add(r.Hole.CosmosGuid.Value, r);
                }
                else
                {
                    if (!duplicateHoles.ContainsKey(r.Hole.CosmosGuid.Value))
                        duplicateHoles.Add(r.Hole.CosmosGuid.Value, new List<SPHole>());

                    duplicateHoles[r.Hole.CosmosGuid.Value].Add(r.Hole);
                }
            }

            // Formats a duplicate as the mapped record's HoleId followed by the HoleID of each
            // later hole sharing the Guid. Records H1, H2 and H3 give "H1: H2, H3".
            string describeDuplicate(Guid guid, List<SPHole> holes)
            {
                return recordMap[guid].HoleId + ": " + string.Join(", ", holes.Select(x => x.HoleID));
            }

            if (duplicateHoles.Count > 0)
            {
                // Above 20 duplicates, only the first 20 are listed, under a different heading.
                if (duplicateHoles.Count > 20)
                {
                    XtraMessageBox.Show(StrResources.stDuplicateCosmosGuidsTop20 + Environment.NewLine + string.Join(Environment.NewLine, duplicateHoles.Select(x => describeDuplicate(x.Key, x.Value)).Take(20)), StrResources.stError);
                }
                else
                {
                    XtraMessageBox.Show(StrResources.stDuplicateCosmosGuids + Environment.NewLine + string.Join(Environment.NewLine, duplicateHoles.Select(x => describeDuplicate(x.Key, x.Value))), StrResources.stError);
                }

                return false;
            }

            // Each pass handles one run of entries sharing hole and deck, from i to j. Setting i
            // to j lets the loop's increment move on to the next run.
            for (int i = 0; i < measurements.Count; i++)
            {
                int j = i;

                // j advances while the next entry has the same hole and deck, so runs only form
                // correctly in a grouped list.
                while (j < measurements.Count - 1 &&
                       measurements[j + 1].HoleId == measurements[i].HoleId &&
                       measurements[j + 1].DeckNumber == measurements[i].DeckNumber)
                {
                    j++;
                }
                
                // Runs for holes with no record, or with a deck number above MAX_DECKS, are
                // skipped whole.
                if (!recordMap.ContainsKey(measurements[i].HoleId))
                {
                    i = j;//resume next

                    continue;
                }
                if (measurements[i].DeckNumber > LoadingGridRecord.MAX_DECKS)
                {
                    i = j;//resume next

                    continue;
                }

                Guid? productId = null;
                Guid? variantId = null;
                double? actualWeight = null, actualHorizon = null, actualNoItems = null;
                double? value = null;

                // Combines the run into one deck. Product and VariantProduct values are read as
                // Guids, and each numeric property takes value, the latest number parsed in the
                // run up to that entry.
                for (int k = i; k <= j; k++)
                {
                    if (double.TryParse(measurements[k].Value, out var parsed))
                    {
                        value = parsed;
                    }

                    switch (measurements[k].Property)
                    {
                        case DeckMeasurementProperty.Product:
                            if (Guid.TryParse(measurements[k].Value, out var pid))
                                productId = pid;
                            break;

                        case DeckMeasurementProperty.VariantProduct:
                            if (Guid.TryParse(measurements[k].Value, out var vid))
                                variantId = vid;
                            break;

                        case DeckMeasurementProperty.Weight:
                            actualWeight = value;
                            break;

                        case DeckMeasurementProperty.Horizon:
                            actualHorizon = value;
                            break;

                        case DeckMeasurementProperty.ItemCount:
                            actualNoItems = value;
                            break;
                    }
                }

                int deck = measurements[i].DeckNumber;

                // productId.Value throws when no Product measurement in the run held a Guid. GetProduct
                // returns null for a product not found among the resources, and then the deck is
                // skipped. Deck 0 only accepts stemming products; any other product throws
                // InvalidOperationException.
                if (GetProduct(productId.Value, variantId, deck == 0) is ExplResource prod)
                {
                    // A deck is set only when at least one numeric actual is present, so a run
                    // holding just a product changes nothing.
                    if (actualWeight.HasValue || actualHorizon.HasValue || actualNoItems.HasValue)
                        recordMap[measurements[i].HoleId].SetDeckCosmosValues(deck, prod.GetGRID(), actualWeight, actualHorizon, actualNoItems);
                }

                i = j;//resume next
            }

            return true;
        }

        /// <summary>
        /// Looks up a product and optional variant in the blast's resource manager and returns null
        /// when it is absent. With stemmingOnly set, an ExplResource that is not stemming raises
        /// InvalidOperationException, and other resource types are returned unchecked.
        /// </summary>
        private BaseResource GetProduct(Guid productId, Guid? variantId, bool stemmingOnly)
        {
            //Get product and initialise BaseResource fields
            BaseResource product;

            if (!((RMResourceMgr)BlastContext.Context.Resources).TryGetValue(productId, variantId, out product))
            {
                var missingProduct = new MissingProduct(productId, variantId, "unknown");

                return null;
            }

            // Check if product valid for backfill
            if (stemmingOnly && product is ExplResource expl)
            {
                if (!expl.Stemming)
                {
                    throw new InvalidOperationException(string.Format(StrResources.stTheSpecifiedProductIsNotValidToUseAsBackfill, product.Abbrev));
                }
            }

            return product;
        }
    }
}
