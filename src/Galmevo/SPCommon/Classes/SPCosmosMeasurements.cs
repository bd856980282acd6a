/*
 * Holds one hole's measurement data from an external feed: hole measurements, deck measurements,
 * initiators, hole tags, and a set of state flags derived from those tags. The merge methods add
 * incoming entries by Id and report whether anything changed. AddInitiators rebuilds the initiator
 * list through MakeInitiators, which resolves each product through the resource manager on
 * BlastContext. Setting HoleTags, directly or from ReadXml, recomputes _HoleState, which the
 * nullable Is* properties read only when tags exist. Clone, AssignData and the XML methods copy or
 * persist the same fields, and reading rebuilds the state from the tags instead of storing it.
 */
using Calnoza.Utils;
using Calnoza.Utils.IO;
using Cosmos.Holes.Contracts;
using Cosmos.XApi;
using Galmevo.CommonDesign;
using Galmevo.RMLibrary;
using QuateLio;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using CosmosHoleTags = Cosmos.XApi.HoleTags;
using static Galmevo.SPCommon.SPHole;

namespace Galmevo.SPCommon.Classes
{
    /// <summary>
    /// Persisted through IXmlSerializable with the extended reader and writer, and copied through
    /// AssignData, so a new field must be added to ReadXml, WriteXml and AssignData together.
    /// </summary>
    [XSerializable]
    public class SPCosmosMeasurements : IXmlSerializable, ICloneable
    {
        /// <summary>
        /// Kept unique by Id through MergeMeasurements; the readonly list instance is never
        /// replaced, so the public property below always hands out this same live list.
        /// </summary>
        private readonly List<SPCosmosHoleMeasurement> _HoleMeasurements =
            new List<SPCosmosHoleMeasurement>();

        /// <summary>
        /// Each entry carries an AugmentedValue: a resolved product name for toe product and
        /// variant entries, otherwise the raw measurement value.
        /// </summary>
        private readonly List<SPCosmosDeckMeasurement> _DeckMeasurements =
            new List<SPCosmosDeckMeasurement>();

        /// <summary>
        /// Replaced as a whole by AddInitiators when the incoming set differs; GetInitiators and
        /// GetBoosters filter it by InitiatorType.
        /// </summary>
        private readonly List<SPCosmosInitiator> _Initiators = new List<SPCosmosInitiator>();

        /// <summary>
        /// Returns the backing list itself, so callers that add or remove entries skip the Id
        /// checks done by the merge methods.
        /// </summary>
        public List<SPCosmosHoleMeasurement> HoleMeasurements => _HoleMeasurements;
        public List<SPCosmosDeckMeasurement> DeckMeasurements => _DeckMeasurements;

        public List<SPCosmosInitiator> Initiators => _Initiators;

        /// <summary>
        /// The setter goes through SetHoleTags so that _HoleState always matches the stored tags.
        /// </summary>
        public string[] HoleTags
        {
            get { return _HoleTags; }
            set => SetHoleTags(value);
        }

        /// <summary>
        /// Read-only; only SetHoleTags, AssignData and ReadXml, through SetHoleTags, change the
        /// value behind it.
        /// </summary>
        public CosmosHoleStateFlags HoleState
        {
            get { return _HoleState; }
        }

        public bool AddedByCosmos
        {
            get { return _AddedByCosmos; }
            set { _AddedByCosmos = value; }
        }

        public double? AveragePenetrationRate
        {
            get { return _AveragePenetrationRate; }
            set { _AveragePenetrationRate = value; }
        }

        private string[] _HoleTags = null;
        /// <summary>
        /// Starts as All, the same state SetHoleTags gives when there are no tags.
        /// </summary>
        private CosmosHoleStateFlags _HoleState = CosmosHoleStateFlags.All;
        private bool _AddedByCosmos = false;
        private double? _AveragePenetrationRate = null;

        /// <summary>
        /// True only for a non-null, non-empty tag array. Without tags the state is All, so every
        /// Is* property would report true; this guard makes them return null instead.
        /// </summary>
        public bool HasStates
        {
            get { return (_HoleTags != null && (_HoleTags.Length != 0)); }
        }

        /// <summary>
        /// Example: tags { drilling_designed } give Designed | Drilled, so this returns true and
        /// IsDrilled is true as well; with no tags it returns null.
        /// </summary>
        public bool? IsDesigned
        {
            get { return HasStates ? _HoleState.HasFlag(CosmosHoleStateFlags.Designed) : (bool?)null; }
        }

        /// <summary>
        /// Drilled is inferred from the absence of the not_drilled tag, so any non-empty tag set
        /// without it makes this true.
        /// </summary>
        public bool? IsDrilled
        {
            get { return HasStates ? _HoleState.HasFlag(CosmosHoleStateFlags.Drilled) : (bool?)null; }
        }

        public bool? IsNotDrilled
        {
            get { return HasStates ? _HoleState.HasFlag(CosmosHoleStateFlags.NotDrilled) : (bool?)null; }
        }

        public bool? IsAbandoned
        {
            get { return HasStates ? _HoleState.HasFlag(CosmosHoleStateFlags.Abandoned) : (bool?)null; }
        }

        public bool? IsDipped
        {
            get { return HasStates ? _HoleState.HasFlag(CosmosHoleStateFlags.Dipped) : (bool?)null; }
        }

        public bool? IsPartiallyLoaded
        {
            get { return HasStates ? _HoleState.HasFlag(CosmosHoleStateFlags.PartiallyLoaded) : (bool?)null; }
        }

        public bool? IsFullyLoaded
        {
            get { return HasStates ? _HoleState.HasFlag(CosmosHoleStateFlags.FullyLoaded) : (bool?)null; }
        }

        public bool? IsRedrilled
        {
            get { return HasStates ? _HoleState.HasFlag(CosmosHoleStateFlags.Redrilled) : (bool?)null; }
        }

        public bool? IsRedrillRequired
        {
            get { return HasStates ? _HoleState.HasFlag(CosmosHoleStateFlags.RedrillRequired) : (bool?)null; }
        }

        public bool? IsBackfillRequired
        {
            get { return HasStates ? _HoleState.HasFlag(CosmosHoleStateFlags.BackfillRequired) : (bool?)null; }
        }

        public bool? IsBackfilled
        {
            get { return HasStates ? _HoleState.HasFlag(CosmosHoleStateFlags.Backfilled) : (bool?)null; }
        }

        public bool? IsStemmed
        {
            get { return HasStates ? _HoleState.HasFlag(CosmosHoleStateFlags.Stemmed) : (bool?)null; }
        }

        public bool? IsWet
        {
            get { return HasStates ? _HoleState.HasFlag(CosmosHoleStateFlags.Wet) : (bool?)null; }
        }

        /// <summary>
        /// Empty because all fields have initializers; ReadXml and AssignData fill the instance
        /// afterwards.
        /// </summary>
        public SPCosmosMeasurements()
        {
        }

        /// <summary>
        /// Stores the array reference as given. Null or empty gives All; otherwise the state is
        /// rebuilt from None, with one flag ORed in for each recognised tag.
        /// </summary>
        private void SetHoleTags(string[] holeTags)
        {
            _HoleTags = holeTags;
            if ((_HoleTags?.Length ?? 0) == 0)
            {
                _HoleState = CosmosHoleStateFlags.All;
                return;
            }

            // Starting again from None stops flags from a previous tag set carrying over to the
            // new one.
            _HoleState = CosmosHoleStateFlags.None;
            if (CosmosHoleTags.Contains(_HoleTags, HoleTagsEnum.not_drilled))
            {
                _HoleState |= CosmosHoleStateFlags.NotDrilled;
            }

            if (CosmosHoleTags.Contains(_HoleTags, HoleTagsEnum.stemmed))
            {
                _HoleState |= CosmosHoleStateFlags.Stemmed;
            }

            // The tag names and flag names differ in several places: explosives_loading_complete
            // sets FullyLoaded, backfill_loaded sets Backfilled, backfill sets BackfillRequired
            // and redrill sets RedrillRequired.
            if (CosmosHoleTags.Contains(_HoleTags, HoleTagsEnum.explosives_loading_complete))
            {
                _HoleState |= CosmosHoleStateFlags.FullyLoaded;
            }

            if (CosmosHoleTags.Contains(_HoleTags, HoleTagsEnum.explosives_loading_partial))
            {
                _HoleState |= CosmosHoleStateFlags.PartiallyLoaded;
            }

            if (CosmosHoleTags.Contains(_HoleTags, HoleTagsEnum.redrill))
            {
                _HoleState |= CosmosHoleStateFlags.RedrillRequired;
            }

            if (CosmosHoleTags.Contains(_HoleTags, HoleTagsEnum.backfill_loaded))
            {
                _HoleState |= CosmosHoleStateFlags.Backfilled;
            }

            if (CosmosHoleTags.Contains(_HoleTags, HoleTagsEnum.backfill))
            {
                _HoleState |= CosmosHoleStateFlags.BackfillRequired;
            }

            if (CosmosHoleTags.Contains(_HoleTags, HoleTagsEnum.dipped))
            {
                _HoleState |= CosmosHoleStateFlags.Dipped;
            }

            if (CosmosHoleTags.Contains(_HoleTags, HoleTagsEnum.drilling_designed))
            {
                _HoleState |= CosmosHoleStateFlags.Designed;
            }

            // Whenever tags exist, exactly one of Drilled and NotDrilled is set. Example: tags {
            // wet } give Drilled | Wet.
            if (!CosmosHoleTags.Contains(_HoleTags, HoleTagsEnum.not_drilled))
            {
                _HoleState |= CosmosHoleStateFlags.Drilled;
            }

            if (CosmosHoleTags.Contains(_HoleTags, HoleTagsEnum.wet))
            {
                _HoleState |= CosmosHoleStateFlags.Wet;
            }

            if (CosmosHoleTags.Contains(_HoleTags, HoleTagsEnum.abandoned))
            {
                _HoleState |= CosmosHoleStateFlags.Abandoned;
            }
        }

        //Add one unit of consumption for each initiator that resolves to an accessory resource
        public void UpdateConsumption(RMConsumption consumption)
        {
            // Builds the lookup key as "product,variant": ProductId p and VariantId v give "p,v",
            // only a variant gives ",v", and both null give an empty key, which is skipped.
            foreach (SPCosmosInitiator init in _Initiators)
            {
                string productIdvariantId = "";
                if (init.ProductId.HasValue)
                {
                    productIdvariantId += init.ProductId.Value;
                }

                if (init.VariantId.HasValue)
                {
                    productIdvariantId += "," + init.VariantId.Value;
                }

                if (productIdvariantId != "")
                {
                    // The cast gives access to the string-key GetResource overload. Resources that
                    // are not accessories are ignored.
                    BaseResource isRes = ((RMResourceMgr)BlastContext.Context.Resources).GetResource(productIdvariantId);
                    if (isRes != null)
                    {
                        if (isRes is AccessoryResource accRes)
                        {
                            // Adds one Items unit for each matching initiator, so two initiators
                            // with the same product count as two.
                            consumption.Add(accRes, 1,
                                Galmevo.RMLibrary.RMConsumptionType.Items, false, 1);
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Adds only measurements whose Id is not already held and skips HoleProperty entries.
        /// Existing entries are never updated, even if their value changed. Returns true if
        /// anything was added, and false for empty input.
        /// </summary>
        public bool MergeMeasurements(IEnumerable<global::Cosmos.Holes.Contracts.Get.HoleMeasurement> measurements)
        {
            bool holeChanged = false;

            foreach (var meas in measurements)
            {
                if (meas.Property != HoleMeasurementProperty.HoleProperty)
                {
                    if (!_HoleMeasurements.Where(x => x.Id == meas.Id).Any())
                    {
                        _HoleMeasurements.Add(new SPCosmosHoleMeasurement(meas));
                        holeChanged = true;
                    }
                }
            }

            return holeChanged;
        }

        /// <summary>
        /// Has two paths. Toe product and variant entries that have a value resolve a product name
        /// into AugmentedValue and are inserted or updated. All other non-HoleProperty entries are
        /// insert-only, with the raw value as AugmentedValue.
        /// </summary>
        public bool MergeDeckMeasurements(IEnumerable<global::Cosmos.Holes.Contracts.Get.DeckMeasurement> measurements)
        {
            bool holeChanged = false;

            foreach (var meas in measurements)
            {
                if (meas.Property != DeckMeasurementProperty.HoleProperty)
                {
                    if (meas.Property == DeckMeasurementProperty.ToeProductId ||
                        meas.Property == DeckMeasurementProperty.ToeVariantId)
                    {
                        if (meas?.Value != null)
                        {
                            BaseResource res = null;
                            if (meas.Property == DeckMeasurementProperty.ToeProductId)
                            {
                                // The value must be GUID text; otherwise the Guid constructor
                                // throws and the rest of the merge does not run.
                                res = BlastContext.Context.Resources.GetResourceFromId(new System.Guid(meas.Value));
                            }
                            else if (meas.Property == DeckMeasurementProperty.ToeVariantId)
                            {
                                // Splits on brackets and commas and takes the second piece as the
                                // variant GUID. Example: "[a,b]" gives ["a","b"] and b is looked
                                // up; with one piece, res stays null.
                                var vals = meas.Value.Split(new[] { '[', ',', ']' }, StringSplitOptions.RemoveEmptyEntries);
                                if (vals.Length > 1)
                                {
                                    res = BlastContext.Context.Resources.GetResourceFromVariantId(new System.Guid(vals[1]));
                                }
                            }

                            // Falls back to the raw value when no resource was found, so
                            // AugmentedValue is never null on this path.
                            string augRes = res?.Name ?? meas.Value;
                            var dMeasurement = _DeckMeasurements.Where(x => x.Id == meas.Id).FirstOrDefault();
                            if (dMeasurement == null)
                            {
                                var newMeasurement = new SPCosmosDeckMeasurement(meas);
                                newMeasurement.AugmentedValue = augRes;
                                _DeckMeasurements.Add(newMeasurement);
                                holeChanged = true;
                                continue;
                            }
                            else
                            {
                                // Updates only when the resolved name differs, so merging the same
                                // data again returns false.
                                if (dMeasurement.AugmentedValue != augRes)
                                {
                                    dMeasurement.AugmentedValue = augRes;
                                    holeChanged = true;
                                    continue;
                                }
                            }

                            // Toe entries with a value never reach the generic insert below; a toe
                            // entry with a null value falls through to it.
                            continue;
                        }
                    }

                    if (!_DeckMeasurements.Any(x => x.Id == meas.Id))
                    {
                        var newMeasurement = new SPCosmosDeckMeasurement(meas);
                        newMeasurement.AugmentedValue = meas.Value;
                        _DeckMeasurements.Add(newMeasurement);
                        holeChanged = true;
                    }
                }
            }

            return holeChanged;
        }

        /// <summary>
        /// The list changes when the counts differ or when some new initiator has no Equals match
        /// among the current ones, so a reordering of the same items counts as unchanged. failedIds
        /// is passed out whether or not anything changed.
        /// </summary>
        public bool AddInitiators(List<global::Cosmos.Holes.Contracts.Get.HoleAccessory> initiators,
            out List<MissingProduct> failedIds)
        {
            bool holeChanged = false;
            List<SPCosmosInitiator> newInit = MakeInitiators(initiators, out failedIds);

            if (newInit.Count != _Initiators.Count)
            {
                holeChanged = true;
            }
            else
            {
                holeChanged = newInit.Any(x => _Initiators.Any(y => y.Equals(x)) == false);
            }

            if (holeChanged)
            {
                _Initiators.Clear();
                _Initiators.AddRange(newInit);
            }

            return holeChanged;
        }


        /// <summary>
        /// Primers map to Booster and every other explosive maps to Supplementary.
        /// </summary>
        private ActualInitiatorType GetInitiatorType(ExplResource expl)
        {
            if (expl.Primer)
            {
                return ActualInitiatorType.Booster;
            }
            else
            {
                return ActualInitiatorType.Supplementary;
            }
        }


        /// <summary>
        /// Resolves each accessory by ProductId and VariantId. A failed lookup is recorded as a
        /// MissingProduct with reason "unknown". The type of the resolved product decides how the
        /// initiator is filled; the checks run in order, the first match wins, and a product of any
        /// other type adds no initiator.
        /// </summary>
        public List<SPCosmosInitiator> MakeInitiators(List<global::Cosmos.Holes.Contracts.Get.HoleAccessory> initiators,
            out List<MissingProduct> failedIds)
        {
            List<SPCosmosInitiator> newInitiator = new List<SPCosmosInitiator>();
            failedIds = new List<MissingProduct>();

            foreach (var init in initiators)
            {
                if (!((RMResourceMgr)BlastContext.Context.Resources).TryGetValue(init.ProductId, init.VariantId, out var prod))
                {
                    failedIds.Add(new MissingProduct(init.ProductId, init.VariantId, "unknown"));
                }

                if (prod is ISResource isRes)
                {
                    // For these products the type comes from TieType and the pack name from
                    // GetPackName.
                    newInitiator.Add(new SPCosmosInitiator(init)
                    {
                        InitiatorType = GetActualInitiatorType(isRes),
                        ProductName = isRes?.Name,
                        PackName = GetPackName(isRes),
                        Abbreviation = isRes.Abbrev
                    });

                    continue;
                }

                if (prod is ExplResource expl)
                {
                    // Explosive products take their own PackName; the type is Booster for primers
                    // and Supplementary otherwise.
                    newInitiator.Add(new SPCosmosInitiator(init)
                    {
                        InitiatorType = GetActualInitiatorType(expl),
                        ProductName = expl?.Name,
                        PackName = expl?.PackName,
                        Abbreviation = expl.Abbrev
                    });

                    continue;
                }

                if (prod is AccessoryResource cust)
                {
                    // Plain accessories use the product name as the pack name and are always
                    // Supplementary.
                    newInitiator.Add(new SPCosmosInitiator(init)
                    {
                        InitiatorType = GetActualInitiatorType(cust),
                        ProductName = cust.Name,
                        PackName = cust.Name,
                        Abbreviation = cust.Abbrev
                    });
                }
            }

            return newInitiator;
        }


        #region Measurement history and initiator shortcuts

        /// <summary>
        /// Skips entries with no local timestamp or with a value that Double.TryParse rejects under
        /// the current culture. Example: "12.5" at time t gives an item (t, 12.5). Output follows
        /// list order, not time order.
        /// </summary>
        public List<ExceptionHistoryItem> GetTemperatureHistory()
        {
            List<ExceptionHistoryItem> result = new List<ExceptionHistoryItem>();

            _HoleMeasurements
                .Where(x => x.Property == SPCosmosHoleMeasurement.PropertyEnum.Temperature)
                .ToList()
                .ForEach(x =>
                {
                    if (x.TimeOccurredLocal.HasValue && !string.IsNullOrWhiteSpace(x.Value) &&
                        Double.TryParse(x.Value, out double temperature))
                    {
                        result.Add(new ExceptionHistoryItem()
                        {
                            _Timestamp = x.TimeOccurredLocal.Value,
                            _Value = temperature
                        });
                    }
                });

            return result;
        }

        /// <summary>
        /// Same filtering and parsing as the temperature history, applied to Length measurements.
        /// </summary>
        public List<ExceptionHistoryItem> GetLengthHistory()
        {
            List<ExceptionHistoryItem> result = new List<ExceptionHistoryItem>();

            _HoleMeasurements
                .Where(x => x.Property == SPCosmosHoleMeasurement.PropertyEnum.Length)
                .ToList()
                .ForEach(x =>
                {
                    if (x.TimeOccurredLocal.HasValue && !string.IsNullOrWhiteSpace(x.Value) &&
                        Double.TryParse(x.Value, out double length))
                    {
                        result.Add(new ExceptionHistoryItem()
                        {
                            _Timestamp = x.TimeOccurredLocal.Value,
                            _Value = length
                        });
                    }
                });

            return result;
        }

        /// <summary>
        /// Same filtering and parsing as the temperature history, applied to DepthToWater
        /// measurements.
        /// </summary>
        public List<ExceptionHistoryItem> GetDepthToWaterHistory()
        {
            List<ExceptionHistoryItem> result = new List<ExceptionHistoryItem>();

            _HoleMeasurements
                .Where(x => x.Property == SPCosmosHoleMeasurement.PropertyEnum.DepthToWater)
                .ToList()
                .ForEach(x =>
                {
                    if (x.TimeOccurredLocal.HasValue && !string.IsNullOrWhiteSpace(x.Value) &&
                        Double.TryParse(x.Value, out double depthToWater))
                    {
                        result.Add(new ExceptionHistoryItem()
                        {
                            _Timestamp = x.TimeOccurredLocal.Value,
                            _Value = depthToWater
                        });
                    }
                });

            return result;
        }


        /// <summary>
        /// Keeps the Detonator, WeakenerHole, WeakenerTrim and Distributor types and drops Booster,
        /// SurfaceConnector, Supplementary and Unknown. Results are ordered by Depth, largest
        /// first.
        /// </summary>
        public IEnumerable<SPCosmosInitiator> GetInitiators()
        {
            return _Initiators.Where(x => (x.InitiatorType == ActualInitiatorType.Detonator) || 
                                          (x.InitiatorType == ActualInitiatorType.WeakenerHole) || 
                                          (x.InitiatorType == ActualInitiatorType.WeakenerTrim) || 
                                          (x.InitiatorType == ActualInitiatorType.Distributor)).OrderByDescending(x => x.Depth);
        }

        /// <summary>
        /// Boosters only, ordered by Depth, largest first.
        /// </summary>
        public IEnumerable<SPCosmosInitiator> GetBoosters()
        {
            return _Initiators.Where(x => x.InitiatorType == ActualInitiatorType.Booster).OrderByDescending(x => x.Depth);
        }

        /// <summary>
        /// Runs the filter again on every call, so the count follows later changes to the list.
        /// </summary>
        public int GetNumInitiators()
        {
            return GetInitiators().Count();
        }

        public int GetNumBoosters()
        {
            return GetBoosters().Count();
        }
        #endregion

        /// <summary>
        /// Builds a display name from the product name plus a suffix chosen by TieType, then adds
        /// the unit length when the product is sold in lengths. Example: name "X", TieType 2 and
        /// Nom2 25 give "X 25.0". A null resource gives an empty string.
        /// </summary>
        private string GetPackName(ISResource isRes)
        {
            if (isRes == null)
            {
                return ("");
            }


            string prodName = isRes.Name;

            switch (isRes.TieType)
            {
                case 1:
                case 3:
                case 4:
                case 9:
                case 11:
                    prodName = (prodName + " " + isRes.Nom1.ToString(@"F1"));
                    break;
                case 13:
                    // Appends this literal text; no timing value is formatted here.
                    prodName += " (?) ms";
                    break;
                case 2:
                    prodName = (prodName + " " + isRes.Nom2.ToString(@"F1"));
                    break;
            }

            if (isRes.SoldInLengths())
            {
                prodName = (prodName + " " + UnitsMgr.DisplayStrWithUnits(isRes.UnitLength, UnitType.Length, "F1"));
            }

            return prodName;
        }

        /// <summary>
        /// Always Supplementary; the resource's data is not consulted.
        /// </summary>
        private ActualInitiatorType GetActualInitiatorType(AccessoryResource cust)
        {
            return ActualInitiatorType.Supplementary;
        }

        private ActualInitiatorType GetActualInitiatorType(ExplResource expl)
        {
            if (expl.Primer)
            {
                return ActualInitiatorType.Booster;
            }
            else
            {
                return ActualInitiatorType.Supplementary;
            }
        }

        /// <summary>
        /// TieType values not listed here give Unknown, which both GetInitiators and GetBoosters
        /// exclude.
        /// </summary>
        private ActualInitiatorType GetActualInitiatorType(ISResource isRes)
        {
            switch (isRes.TieType)
            {
                case 3:
                case 4:
                case 13: 
                    return ActualInitiatorType.Detonator;
                case 1:
                    return ActualInitiatorType.SurfaceConnector;
                case 2:
                    return ActualInitiatorType.WeakenerHole;
                case 15:
                    return ActualInitiatorType.Distributor;
                case 8:
                case 9:
                case 11:
                    return ActualInitiatorType.WeakenerTrim;
                case 5:
                case 10:
                    return ActualInitiatorType.Supplementary;
                default:
                    return ActualInitiatorType.Unknown;
            }
        }


        /// <summary>
        /// Builds an empty instance and fills it through AssignData with the Clone assign type.
        /// </summary>
        public object Clone()
        {
            SPCosmosMeasurements spCosmosMeasurements = new SPCosmosMeasurements();
            spCosmosMeasurements.AssignData(this);
            return (spCosmosMeasurements);
        }

        public void AssignData(object anObj)
        {
            AssignData(anObj, UndoManager.AssignDataType.Clone);
        }

        /// <summary>
        /// Throws ArgumentException when anObj is null or not this type. The lists are filled
        /// through DeepCopyList. The tag array reference is shared with the source, and HoleState
        /// is copied as it is rather than recomputed.
        /// </summary>
        public void AssignData(object anObj, UndoManager.AssignDataType assignType)
        {
            var src = anObj as SPCosmosMeasurements;
            if (src == null)
            {
                throw new ArgumentException("AssignData anObj is not a SPCosmosMeasurements");
            }

            CalnozaUtils.DeepCopyList(_HoleMeasurements, src._HoleMeasurements);
            CalnozaUtils.DeepCopyList(_DeckMeasurements, src._DeckMeasurements);
            CalnozaUtils.DeepCopyList(_Initiators, src._Initiators);
            _HoleTags = src._HoleTags;
            _HoleState = src._HoleState;
            _AddedByCosmos = src._AddedByCosmos;
            _AveragePenetrationRate = src._AveragePenetrationRate;
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Expects an extended reader and reads elements in the order WriteXml writes them.
        /// HoleState is not stored, so SetHoleTags rebuilds it once the tags have been read.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            XmlExtendedReader rdr = reader as XmlExtendedReader;
            rdr.ReadList("Measurements", _HoleMeasurements);
            rdr.ReadList("DeckMeasurements", _DeckMeasurements);
            rdr.ReadArray<string>("HoleTags", ref _HoleTags);
            _AddedByCosmos = rdr.ReadBool("AddedByCosmos", _AddedByCosmos);
            SetHoleTags(_HoleTags);
            rdr.ReadList("Initiators", _Initiators);
            _AveragePenetrationRate = rdr.ReadNullableDouble("AveragePenetrationRate");
        }

        /// <summary>
        /// Uses the same element names and order as ReadXml; HoleState is left out because it is
        /// derived from the tags.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter wtr = writer as XmlExtendedWriter;
            wtr.WriteList("Measurements", _HoleMeasurements);
            wtr.WriteList("DeckMeasurements", _DeckMeasurements);
            wtr.WriteArray("HoleTags", _HoleTags);
            wtr.WriteValue("AddedByCosmos", _AddedByCosmos);
            wtr.WriteList("Initiators", _Initiators);
            wtr.WriteValue("AveragePenetrationRate", _AveragePenetrationRate);
        }
    }
}
