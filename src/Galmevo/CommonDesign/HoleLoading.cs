/*
 * Models one blast hole's charge column as a list of decks, ordered from the top of the hole
 * (index 0, depth 0) downward, plus initiation points that refer to decks by DeckInx and one
 * loading table per segment. Decks with a nonzero Strata start a new segment. Except in Actual
 * loadings, every segment must hold a variable deck that absorbs length changes, and
 * GetSegmentFromIndex and GetVaryingFromIndex throw when it is missing. Most mutators change deck
 * lengths or order, then call UpdatePositions to restack DeckStart, DeckEnd and DeckInx and
 * re-place the initiation points, then call DesignHasChanged, which moves the design time so
 * DesignVersion bumps on its next read. AssignTemplate lays a template onto a hole through
 * AddSegment, SetLengthNoDelete, ApplyLoadingTables and Truncate; ReadXml/WriteXml persist the
 * loading, and Clone/AssignData copy it, pointing every copied deck and point back at its new
 * owner.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml;
using QuateLio;
using Galmevo.RMLibrary;
using Galmevo.RMLibrary.Classes;
using Galmevo.CommonDesign.Initiation;
using Galmevo.CommonDesign.Interfaces;
using Galmevo.CommonDesign.Classes;
using Calnoza.Utils;
using Calnoza.Utils.IO;
using Calnoza.WinForms;
using Galmevo.CommonDesign.Properties;

namespace Galmevo.CommonDesign
{
    [XSerializable]
    public partial class HoleLoading : IXmlSerializable, ICloneable, IComparable, IUndoDataObject
    {
        // constants
        private const double BUFFER_DIST = 10.0;
        /// <summary>
        /// Decks are ordered top to bottom. After UpdatePositions each deck's DeckInx equals its
        /// list index, and DeckStart and DeckEnd are running sums of the lengths above it.
        /// </summary>
        private List<HoleLoadingDeck> _Decks;
        /// <summary>
        /// Kept in insertion order, not depth order; GetSortedInitPoints produces the ordered view.
        /// Each point's DeckInx must be moved whenever decks are inserted or removed, as AddDeck,
        /// SplitDecksAt and DeleteDeck do.
        /// </summary>
        private List<InitiationPoint> _InitPoints;
        private double _LoadingFactor;
        private double _Diameter;
        private double _Angle;
        private double _Grade;
        private double _Length;
        /// <summary>
        /// Strata number given to the first strata deck by RenumberStrata. A loading table is found
        /// at index Strata - FirstIntercept + 1, so table 0 belongs to the segment above the first
        /// strata deck.
        /// </summary>
        private int _FirstIntercept;
        private HoleLoadingType _LoadingType;
        private string _TemplateName;
        private string _AltTemplateName;
        private Guid? _RuleGuid;
        private CollarTieMethod _CollarTieUp;
        private bool _UseUplines;
        /// <summary>
        /// One table per segment. CheckTableDecks resizes the list to StrataCount + 1 and sets each
        /// table's deck count to its segment's deck count.
        /// </summary>
        private List<HoleLoadingTable> _LoadingTables;
        /// <summary>
        /// When non-null, upline lengths from GetUplineLength are charged as cord in
        /// ExplosiveWeight and UpdateConsumption.
        /// </summary>
        private ISResource _CordTracing;
        private double? _DippedLength;
        private bool _ManualEdit;
        /// <summary>
        /// _DesignTime moves forward on DesignHasChanged. _DesignVersionLastUpdated records the
        /// time last folded into _Version, so the gap between the two marks a pending version bump.
        /// </summary>
        private DateTime _DesignTime;
        private DateTime _DesignVersionLastUpdated;
        private int _Version;
        private bool _IsStrataLoading = false;
        private bool _MwdRulesApplied;
        private bool _SdobRulesApplied;
        private bool _NonCosmosRuleApplied;
        private bool _NonCosmosInitiatorRuleApplied;
        private bool _Inconsistent;
        /// <summary>
        /// Defaults to mixed. ReadXml falls back to CompatibleRuleType when the stored file lacks
        /// the element.
        /// </summary>
        private int _InitRuleType = InitiationRules.RULE_TYPE_MIXED;

        // Public properties
        /// <summary>
        /// This collection of decks make up the charge
        /// </summary>
        public List<HoleLoadingDeck> Decks => _Decks;

        /// <summary>
        /// Returns the live list, so adding or removing points here skips the DeckInx and template
        /// bookkeeping of AddInitPt and DeleteInitPt.
        /// </summary>
        public List<InitiationPoint> InitPoints => _InitPoints;

        /// <summary>
        /// The setter copies the factor onto every deck, replacing any per-deck factor.
        /// </summary>
        public double LoadingFactor
        {
            get => _LoadingFactor;

            set => SetLoadingFactor(value);

        }

        /// <summary>
        /// The setter pushes the new diameter into every deck through DeckVolumeUpdate.
        /// </summary>
        public double Diameter
        {
            get => _Diameter;

            set => SetDiameter(value);

        }

        /// <summary>
        /// The setter stores the angle and then recomputes each deck's weight and item count.
        /// </summary>
        public double Angle
        {
            get => _Angle;

            set => SetAngle(value);

        }

        /// <summary>
        /// Only points positioned at Grade are moved when the grade changes; other points keep
        /// their depth.
        /// </summary>
        public double Grade
        {
            get => _Grade;

            set => SetGrade(value);

        }

        public double? GradeRL { get; set; }

        /// <summary>
        /// The setter goes through SetLength, which makes the variable deck absorb the difference
        /// instead of scaling every deck.
        /// </summary>
        public double Length
        {
            get => _Length;

            set => SetLength(value);

        }

        /// <summary>
        /// The number of the of the first intercept to be plotted
        /// </summary>
        public int FirstIntercept
        {
            get => _FirstIntercept;

            // Setting this renumbers strata decks from the new value; RenumberStrata only does so
            // for Template loadings.
            set => SetFirstIntercept(value);

        }

        public HoleLoadingType LoadingType { get => _LoadingType; set => _LoadingType = value; }

        public string TemplateName { get => _TemplateName; set => _TemplateName = value; }

        public string AltTemplateName { get => _AltTemplateName; set => _AltTemplateName = value; }

        public Guid? RuleGuid { get => _RuleGuid; set => _RuleGuid = value; }

        /// <summary>
        /// Changing the tie-up method clears the template name, so the hole no longer counts as
        /// generated from a template.
        /// </summary>
        public CollarTieMethod CollarTieUp { get => _CollarTieUp; set => SetCollarTieUp(value); }

        public bool UseUplines { get => _UseUplines; set => _UseUplines = value; }

        public List<HoleLoadingTable> LoadingTables => _LoadingTables;

        public int NumDecks => _Decks.Count;
        public int NumInitPoints => _InitPoints.Count;

        /// <summary>
        /// Computed on every read: true only for a single deck whose explosive is air.
        /// </summary>
        public bool IsEmpty => IsHoleEmpty();

        public int StrataCount => GetStrataCount();

        /// <summary>
        /// Counts strata decks below index 0 plus one, so a strata value left on the top deck does
        /// not create a segment.
        /// </summary>
        public int SegmentCount => GetSegmentCount();

        /// <summary>
        /// Swapping to a different cord resource clears the template name; assigning the same
        /// object does not.
        /// </summary>
        public ISResource CordTracing { get => _CordTracing; set => SetCordTracing(value); }

        public double? DippedLength { get => _DippedLength; set => _DippedLength = value; }
        /// <summary>
        /// Read-only here; set by ForceManualEditted and SetManualLoading, cleared by template and
        /// clear operations.
        /// </summary>
        public bool ManuallyEditted => _ManualEdit;
        public Guid DesignID { get; set; }
        public bool IsStrataLoading { get => _IsStrataLoading; set => _IsStrataLoading = value; }
        public bool MwdRulesApplied { get => _MwdRulesApplied; set => _MwdRulesApplied = value; }
        public bool SdobRulesApplied { get => _SdobRulesApplied; set => _SdobRulesApplied = value; }
        public bool NonCosmosRuleApplied { get => _NonCosmosRuleApplied; set => _NonCosmosRuleApplied = value; }
        public bool NonCosmosInitiatorRuleApplied { get => _NonCosmosInitiatorRuleApplied; set => _NonCosmosInitiatorRuleApplied = value; }
        public bool Inconsistent { get => _Inconsistent; set => _Inconsistent = value; }
        public int InitRuleType { get => _InitRuleType; set => _InitRuleType = value; }
        public int Version { get => _Version; set => _Version = value; }
        public bool HasTablePresent => _Decks.Any(x => x.InTable());

        // The variables controlling the cpntents of the loading
        public DateTime DesignTime
        {
            get => _DesignTime;
            // Setting both fields together means an assigned time never leaves a pending version
            // bump.
            set
            {
                _DesignTime = value;
                _DesignVersionLastUpdated = value;
            }

        }

        /// <summary>
        /// The getter has a side effect. Example: DesignTime is set at t0 (both fields t0, version
        /// 1); DesignHasChanged sets _DesignTime to t1; the next read sees t1 &gt; t0, records t1
        /// and returns 2; later reads keep returning 2 until another change. WriteXml writes this
        /// property, so saving folds in a pending change.
        /// </summary>
        public int DesignVersion
        {
            get
            {
                if (_DesignTime > _DesignVersionLastUpdated)
                {
                    _DesignVersionLastUpdated = _DesignTime;
                    _Version++;
                }

                return _Version;
            }

        }

        /// <summary>
        /// Incomplete when any explosive deck has no entered actual weight or no initiation point
        /// in its charge column, when a point refers to a missing or non-explosive deck, or when an
        /// EBS point has no programmed time. i tracks the deck index because the loop is a foreach.
        /// </summary>
        public bool IncompleteLoading
        {
            get
            {
                int i = 0;
                foreach (HoleLoadingDeck d in _Decks)
                {
                    if (!d.IsNonExplosive)
                    {
                        if (!d.ActualsEnteredForProperties.HasFlag(DeckProperties.Weight))
                        { return true; }

                        // GetDeckInitPt returns -1 when no point lies between the stemming decks
                        // that bound this charge.
                        if (GetDeckInitPt(i) == -1)
                        { return true; }
                    }

                    i++;
                }

                foreach (InitiationPoint p in _InitPoints)
                {
                    if (p.DeckInx < 0 || p.DeckInx > _Decks.Count - 1 || _Decks[p.DeckInx].IsNonExplosive)
                    { return true; }

                    if (p.Selector.IsEBS())
                        if (p.ProgramTime == ISResource.EBS_UNDEF_TIME)
                            return true;
                }

                return false;
            }

        }

        /// <summary>
        /// Largest DesignOffset among EBS points, never below 0.
        /// </summary>
        public double MaxOffset => GetMaxOffset();



        /// <summary>
        /// Step along the deck at which ApplyMWDRules samples the profile; a 5 long deck is sampled
        /// about 500 times.
        /// </summary>
        double PROFILE_INC = 0.01;

        /// <summary>
        /// Hole Constructor
        /// </summary>
        public HoleLoading()
        {
            // Default hole geometry. With no BlastContext the loading starts with no decks at all,
            // and methods that read Decks[0] need decks added first.
            _LoadingFactor = 1.0;
            _Diameter = 127.0;
            _Angle = 0.0;
            _Grade = -1.0;
            _Length = 20.0;
            _FirstIntercept = 1;
            _LoadingType = HoleLoadingType.Design;
            _TemplateName = "";
            _AltTemplateName = "";
            _ManualEdit = false;
            _CollarTieUp = CollarTieMethod.BottomUp;
            _UseUplines = false;

            _Decks = new List<HoleLoadingDeck>();
            _InitPoints = new List<InitiationPoint>();
            _LoadingTables = new List<HoleLoadingTable>();
            _CordTracing = null;
            DesignID = Guid.NewGuid();
            // Assigning through the DesignTime property sets both time fields, so a new loading
            // starts at version 1 with no pending bump.
            DesignTime = DateTime.Now;
            _Version = 1;
            _RuleGuid = null;

            // The default single air deck spans the full length, giving one segment with one
            // variable deck and one loading table, which the segment rules require.
            if (BlastContext.Context != null)
            {
                // Add default hole deck
                _Decks.Add(new HoleLoadingDeck(this, (ExplResource)BlastContext.Context.Resources.GetResource(ExplResource.GRID_AIR), _Length, HoleDeckType.Standard, true));

                // Computes the weight and item count of the new deck before positions are stacked.
                _Decks[0].UpdateDeckWeightNitems();

                AddLoadingTable(0);
                UpdatePositions();
            }

        }//HoleLoading

        /// <summary>
        /// For each deck explosive, primer and DRx whose GRID has an entry in substitutions, the
        /// resource named by the mapped value replaces it. Every point's product length is
        /// refreshed afterwards whether or not it was substituted.
        /// </summary>
        public void ApplyProductSubstitutions(RMProductSubstitutions substitutions)
        {
            string value;

            foreach (HoleLoadingDeck d in _Decks)
            {
                if (substitutions.ContainsKey(d.Explosive.GetGRID(), out value))
                {
                    d.Explosive = (ExplResource)BlastContext.Context.Resources.GetResource(value);
                }
            }

            foreach (InitiationPoint p in _InitPoints)
            {
                if (p.Primer != null && substitutions.ContainsKey(p.Primer.GetGRID(), out value))
                {
                    p.Primer = (ExplResource)BlastContext.Context.Resources.GetResource(value);
                }

                if (p.Drx != null && substitutions.ContainsKey(p.Drx.GetGRID(), out value))
                {
                    p.Drx = (ISResource)BlastContext.Context.Resources.GetResource(value);
                }

                // Primer or DRx may have changed size, so the point's product length is
                // recomputed.
                p.UpdateProductLength();
            }


        }//ApplyProductSubstitutions

        /// <summary>
        /// Collects every deck explosive, primer and DRx whose IsValidCosmos is false into
        /// substitutions, so ApplyProductSubstitutions can later replace them once mappings are
        /// filled in.
        /// </summary>
        public void FindProductSubstitutions(RMProductSubstitutions substitutions)
        {
            foreach (HoleLoadingDeck d in _Decks)
            {
                if (!d.Explosive.IsValidCosmos)
                {
                    substitutions.AddResource(d.Explosive);
                }
            }

            foreach (InitiationPoint p in _InitPoints)
            {
                if (p.Primer != null && !p.Primer.IsValidCosmos)
                {
                    substitutions.AddResource(p.Primer);
                }

                if (p.Drx != null && !p.Drx.IsValidCosmos)
                {
                    substitutions.AddResource(p.Drx);
                }
            }

        } //FindProductSubstitutions

        /// <summary>
        /// Returns the flyrock charge deck at deckInx together with the non-charge decks on either
        /// side of it, stopping before the next flyrock charge deck each way. Example: [stem, A
        /// charge, air, B charge] with deckInx 1 gives [stem, A, air]. Returns an empty list for an
        /// invalid index or a deck that is not a flyrock charge.
        /// </summary>
        public List<HoleLoadingDeck> GetChargeDecksAroundIndex(int deckInx)
        {
            var coll = new List<HoleLoadingDeck>();
            if (deckInx < 0 || deckInx > _Decks.Count - 1 || !_Decks[deckInx].IncludeInFlyrockCharge())
            { return coll; }

            coll.Add(_Decks[deckInx]);

            int i = deckInx;
            while (i > 0)
            {
                i--;
                if (_Decks[i].IncludeInFlyrockCharge()) { break; }
                coll.Insert(0, _Decks[i]);
            }

            i = deckInx;
            while (i < _Decks.Count - 1)
            {
                i++;
                if (_Decks[i].IncludeInFlyrockCharge()) { break; }
                coll.Add(_Decks[i]);
            }

            return coll;

        } //GetChargeDecksAroundIndex

        /// <summary>
        /// Returns a list of decks fom the top of the loading excluding the top backfill
        /// </summary>
        /// <returns></returns>
        private IEnumerable<HoleLoadingDeck> GetTopChargeDecks()
        {
            // Lazy iterator: skips leading stemming, yields consecutive non-stemming decks, and
            // ends at the next stemming deck. Example: [stem, A, B, stem, C] yields A and B. Each
            // call enumerates again, so callers that use it twice walk the list twice.
            var stopFlag = false;
            foreach (var deck in _Decks)
            {
                if (deck.IsStemming)
                {
                    if (!stopFlag) continue;
                    yield break;
                }

                yield return deck;
                stopFlag = true;
            }
        }

        /// <summary>
        /// An empty sequence would make All return true, so the explicit Any check reports false
        /// when there is no top charge.
        /// </summary>
        public bool IsTopChargePackaged()
        {
            if (!GetTopChargeDecks().Any())
                return false;

            return GetTopChargeDecks().All(x => x.Explosive?.Packaged == true);
        }

        /// <summary>
        /// Sums the packaged weight per deck and divides by the total deck length. Example:
        /// PackWght 2, PackLen 500 and a 3 long deck give 2*3*1000/500 = 12, so 12 / 3 = 4 per unit
        /// length. Returns 0 when there are no top decks.
        /// </summary>
        public double TopChargeWeightPerMetre()
        {
            var totalWeightPerDeck = 0.0d;
            var totalLengthPerDeck = 0.0d;

            foreach (var deck in GetTopChargeDecks())
            {
                // Weight per deck is the number of packs in the deck times the pack weight, with
                // deck length multiplied by 1000 before dividing by PackLen.
                totalWeightPerDeck += (deck.Explosive.PackWght * deck.Length * 1000) / deck.Explosive.PackLen;
                totalLengthPerDeck += deck.Length;
            }

            return totalLengthPerDeck != 0 ? totalWeightPerDeck / totalLengthPerDeck : 0;
        }

        /// <summary>
        /// Span from the start of the first top charge deck to the end of the last, including any
        /// air between them; 0 when there is no top charge.
        /// </summary>
        public double LengthTopCharge()
        {
            var topDepthOfTopDeck = GetTopChargeDecks().FirstOrDefault()?.DeckStart ?? 0;
            var bottomDepthOfBottomDeck = GetTopChargeDecks().LastOrDefault()?.DeckEnd ?? 0;

            return bottomDepthOfBottomDeck - topDepthOfTopDeck;
        }

        /// <summary>
        /// Sum of deck Weight over the top charge decks; 0 when there are none.
        /// </summary>
        public double WeightTopCharge()
        {
            return !GetTopChargeDecks().Any() ? 0 : GetTopChargeDecks().Sum(x => x.Weight);
        }
        /// <summary>
        /// Depth to the first deck counted as flyrock charge, summed from the top. Returns the full
        /// hole length when no deck counts, and 0 for an empty hole.
        /// </summary>
        public double FlyrockStemmingDepth()
        {
            if (IsEmpty)
                return 0;

            // For Actual loadings with air on top, only that first deck counts as stemming depth.
            if (LoadingType == HoleLoadingType.Actual && _Decks[0].Explosive.IsAir())
                return _Decks[0].Length;

            double result = 0;
            foreach (var deck in _Decks)
            {
                if (deck.IncludeInFlyrockCharge())
                    return result;

                result += deck.Length;
            }

            return result;
        }
        /// <summary>
        /// Depth to the bottom of the top deck when it is non-empty stemming above at least one
        /// more deck; null otherwise.
        /// </summary>
        public double? GetAmountStemming()
        {
            if (Decks.Count > 1 && Decks[0].IsStemming && !Decks[0].IsEmpty)
            {
                return Decks[0].DeckEnd;
            }

            return null;

        } //GetAmountStemming

        /// <summary>
        /// Measured values are only reported for Actual loadings and only when the matching
        /// DeckProperties flag marks the value as entered; every other case returns null. Horizon
        /// also returns null for decks flagged CosmosLoadedNotMeasured.
        /// </summary>
        public double? GetActualHorizon(int ideck)
        {
            if (LoadingType != HoleLoadingType.Actual) { return null; }

            if (ideck < 0 || ideck > NumDecks - 1) { return null; }

            if (Decks[ideck].CosmosLoadedNotMeasured == true) return null;

            if (Decks[ideck].ActualsEnteredForProperties.HasFlag(DeckProperties.Horizon)) { return Decks[ideck].DeckStart; }

            return null;

        } //GetActualHorizon

        /// <summary>
        /// Reports the deck's Weight only when an entered weight is flagged on an Actual loading;
        /// null otherwise.
        /// </summary>
        public double? GetActualWeight(int ideck)
        {
            if (LoadingType != HoleLoadingType.Actual) { return null; }

            if (ideck < 0 || ideck > NumDecks - 1) { return null; }

            if (Decks[ideck].ActualsEnteredForProperties.HasFlag(DeckProperties.Weight)) { return Decks[ideck].Weight; }

            return null;

        } //GetActualWeight

        /// <summary>
        /// Reports the explosive name only when an entered product is flagged on an Actual loading;
        /// null otherwise.
        /// </summary>
        public string GetActualProduct(int ideck)
        {
            if (LoadingType != HoleLoadingType.Actual) { return null; }

            if (ideck < 0 || ideck > NumDecks - 1) { return null; }

            if (Decks[ideck].ActualsEnteredForProperties.HasFlag(DeckProperties.NameExpl)) { return Decks[ideck].Explosive.Name; }

            return null;

        } //GetActualProduct

        /// <summary>
        /// Reports NItems only when an entered item count is flagged on an Actual loading; null
        /// otherwise.
        /// </summary>
        public double? GetActualCartridgeCount(int ideck)
        {
            if (LoadingType != HoleLoadingType.Actual) { return null; }

            if (ideck < 0 || ideck > NumDecks - 1) { return null; }

            if (Decks[ideck].ActualsEnteredForProperties.HasFlag(DeckProperties.NItems)) { return Decks[ideck].NItems; }

            return null;

        } //GetActualCartridgeCount

        /// <summary>
        /// Compares decks and points position by position in list order: GRIDs, selector XRID and
        /// primer count must match exactly, lengths, weights and depths within 0.1. The same points
        /// stored in a different order compare unequal.
        /// </summary>
        public bool IsSame(HoleLoading testLoading)
        {
            if (NumDecks != testLoading.NumDecks) { return false; }

            for (int i = 0; i < NumDecks; i++)
            {
                // Null explosives compare equal to each other through the null-conditional
                // operator.
                if (Decks[i].Explosive?.GetGRID() != testLoading.Decks[i].Explosive?.GetGRID()) { return false; }
                if (Math.Abs(Decks[i].Length - testLoading.Decks[i].Length) > 0.1) { return false; }
                if (Math.Abs(Decks[i].Weight - testLoading.Decks[i].Weight) > 0.1) { return false; }
            }

            if (NumInitPoints != testLoading.NumInitPoints) { return false; }

            for (int i = 0; i < NumInitPoints; i++)
            {
                if (InitPoints[i].Selector?.XRID != testLoading.InitPoints[i].Selector?.XRID) { return false; }
                if (InitPoints[i].Primer?.GetGRID() != testLoading.InitPoints[i].Primer?.GetGRID()) { return false; }
                if (InitPoints[i].PrimerCount != testLoading.InitPoints[i].PrimerCount) { return false; }
                if (Math.Abs(InitPoints[i].Depth - testLoading.InitPoints[i].Depth) > 0.1) { return false; }
            }

            return true;

        } //IsSame

        /// <summary>
        /// This is so Evolution can block Caution Wet holes
        /// </summary>
        /// <returns></returns>
        public bool CheckAllWetProducts()
        {
            // True when every explosive deck with an explosive uses a wet product. Non-explosive
            // decks and decks with no explosive are skipped, so an all-air hole returns true.
            foreach (HoleLoadingDeck deck in Decks)
            {
                if (!deck.IsNonExplosive && deck.Explosive != null && !deck.Explosive.WetProduct)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// To be called whenever the design is changed
        /// Updates the design time
        /// </summary>
        public void DesignHasChanged()
        {
            // Only Design loadings record the change; Template and Actual loadings never move
            // their design time here.
            if (LoadingType == HoleLoadingType.Design)
            {
                //DATAVISTA/EVOLUTION design version not being incremented unless actual record changes.
                //Removed the check for actual data change as this is now handled by an interface through 
                //Blackbook's UpdateHoleLoading method where the design version is incremented told by the caller.
                //Datavista Edits are carried out on a different version of the design and reverted back to the original design
                //after web service call. The original design version should not be incremented. The design versions for these would
                //be incremented from the view model before sending to DataVista.

                _DesignTime = DateTime.Now;
            }

        } //DesignHasChanged

        /// <summary>
        /// Rolls _DesignTime back to the last recorded time, cancelling the bump that DesignVersion
        /// would otherwise make on its next read.
        /// </summary>
        public void IgnoreDesignChanges()
        {
            if (LoadingType == HoleLoadingType.Design)
            {
                _DesignTime = _DesignVersionLastUpdated;
            }

        } //IgnoreDesignChanges

        /// <summary>
        /// Adds an (initiation point) to hole loading during autodesign
        /// </summary>
        /// <param name="aInitPt"></param>
        public void AddInitPt(InitiationPoint aInitPt, int aDeck)
        {
            // The owner and deck index are set before UpdatePosition, so the point is placed
            // against this loading's decks.
            aInitPt.Loading = this;
            _InitPoints.Add(aInitPt);

            aInitPt.DeckInx = aDeck;

            aInitPt.UpdatePosition();

            // if manual editted don't change template- this is where the 
            // Add button is clicked to add a custom det before editting it
            if (ManuallyEditted == false)
            {
                ClearTemplate();
            }

            DesignHasChanged();

        } //AddInitPt

        /// <summary>
        /// Inserts a blank deck and restacks positions inline rather than through UpdatePositions,
        /// so _Length is unchanged and points are not re-placed. Points on or below insertAt shift
        /// down one, keeping them on their original deck. Example: insertAt 2 moves a point on deck
        /// 2 to deck 3.
        /// </summary>
        public HoleLoadingDeck AddDeck(int insertAt, HoleDeckType deckType)
        {
            var aDeck = new HoleLoadingDeck(this);
            aDeck.DeckType = deckType;
            _Decks.Insert(insertAt, aDeck);

            double last = 0;
            int i = 0;
            foreach (HoleLoadingDeck d in _Decks)
            {
                d.DeckStart = last;
                d.DeckEnd = last + d.Length;
                d.DeckInx = i;
                last = d.DeckEnd;
                i++;
            }

            // A point at exactly insertAt belonged to the deck now pushed to insertAt + 1, so >=
            // is needed to follow it.
            foreach (InitiationPoint p in _InitPoints)
            {
                if (p.DeckInx >= insertAt) { p.DeckInx++; }
            }

            ClearTemplate();

            DesignHasChanged();

            return aDeck;

        } // AddDeck

        /// <summary>
        /// Renumbers decks, then reassigns each point to a deck by its depth. Because
        /// GetNearestDeckAtDepth takes the first deck whose end is at or below the depth, a point
        /// exactly on a boundary goes to the upper deck.
        /// </summary>
        public void UpdateDeckInx()
        {
            for (int i = 0; i < Decks.Count; i++)
            {
                Decks[i].DeckInx = i;
            }


            foreach (InitiationPoint p in InitPoints)
            {
                HoleLoadingDeck d = GetNearestDeckAtDepth(p.Depth);
                if (d != null)
                {
                    p.DeckInx = d.DeckInx;
                }

            }

        } //UpdateDeckInx


        /// <summary>
        /// Template-only bulk length set; ignored when the array length differs from the deck
        /// count. noDelete keeps zero-length decks in place, so deck indices stay aligned with the
        /// array.
        /// </summary>
        public void SetLengths(double[] data)
        {
            if (NumDecks != data.Length || LoadingType != HoleLoadingType.Template) { return; }

            for (int i = 0; i < NumDecks; i++)
            {
                SetDeckLength(Decks[i], data[i], true);
            }

            UpdatePositions();

        } //SetLengths

        /// <summary>
        /// Splits the deck containing depth into two: the original keeps the upper part and a copy
        /// with the same product and tolerances is inserted below it. Example: a deck from 5 to 15
        /// split at 9 becomes 5 to 9 plus a 6 long copy. Returns null when depth is negative or
        /// below every deck.
        /// </summary>
        public HoleLoadingDeck SplitDecksAt(double depth)
        {
            HoleLoadingDeck deck = GetDeckAtDepth(depth);
            if (deck == null)
            {
                return null;
            }

            //Save initiator locations so that we can verify them afterwards. We should treat the split as if we're resizing
            //the deck by growing below it. Otherwise, if we split a 21.5m deck in two at 9.9m, the initiation will jump
            //to the nearest multiple of DetSpacing; it's driven by its _depth and won't move if its depth hasn't changed.
            var initiatorDepths = new List<double>();
            foreach (InitiationPoint initPoint in _InitPoints)
            {
                initiatorDepths.Add(initPoint.Depth);
            }

            // The copy's length is only set when it is not variable.
            var newdeck = new HoleLoadingDeck(this);
            newdeck.DeckType = deck.DeckType;
            _Decks.Insert(deck.DeckInx + 1, newdeck);

            newdeck.ExplosiveGRID = deck.ExplosiveGRID;
            newdeck.Decoupled = deck.Decoupled;
            // The pillow flag moves to the lower half, so only one of the two decks is marked as
            // the pillow.
            newdeck.IsPillow = deck.IsPillow;
            deck.IsPillow = false;
            newdeck.LoadingFactor = deck.LoadingFactor;
            newdeck.Tolerance = deck.Tolerance;
            newdeck.WeightTolerance = deck.WeightTolerance;
            newdeck.MaxWeight = deck.MaxWeight;
            newdeck.Upline = deck.Upline;

            double last = 0;
            int i = 0;
            foreach (HoleLoadingDeck d in _Decks)
            {
                d.DeckStart = last;
                d.DeckEnd = last + d.Length;
                d.DeckInx = i;
                last = d.DeckEnd;
                i++;
            }

            foreach (InitiationPoint p in _InitPoints)
            {
                if (p.DeckInx >= deck.DeckInx + 1) { p.DeckInx++; }
            }

            newdeck.Variable = deck.Variable;

            ClearTemplate();

            // The bottom depth is read before the original is shortened, because DeckEnd still
            // holds the pre-split value.
            double bottomDepth = deck.DeckEnd;
            deck.Length = depth - deck.DeckStart;
            if (!newdeck.Variable)
            {
                newdeck.Length = bottomDepth - depth;
            }

            //If we split a 21.5m deck at 9.9m, the DetSpacing multiple calculation will change unless we
            //preserve the initiator depths. This forces them to remain unchanged.
            for (int j = 0; j < _InitPoints.Count; j++)
            {
                _InitPoints[j].Depth = initiatorDepths[j];
            }

            DesignHasChanged();

            return newdeck;

        }//SplitDecksAt

        /// <summary>
        /// Numbers decks from the bottom up. Trailing backfill stemming decks at the bottom get 0
        /// until the first other deck is met. Example: [stem, A, B, backfill] gives backfill 0, B
        /// 1, A 2, stem 3.
        /// </summary>
        public void SetDeckNums()
        {
            int numExpl = 0;
            for (int i = Decks.Count - 1; i >= 0; i--)
            {
                // && binds tighter than ||, so the count starts at the first deck that is
                // explosive or not one of the two backfill types, and every deck above it then
                // counts.
                if (numExpl != 0 || !Decks[i].IsStemming ||
                    Decks[i].DeckType != HoleDeckType.BackFill && Decks[i].DeckType != HoleDeckType.CoalBackFill)
                {
                    numExpl++;
                }

                Decks[i].DeckNum = numExpl;
            }

        } //SetDeckNums

        /// <summary>
        /// Removes a deck and gives its length to the segment's variable deck. It returns the deck
        /// that absorbed the length; for Actual loadings with two or more decks this is null. The
        /// only remaining deck is never removed and is returned instead.
        /// </summary>
        public HoleLoadingDeck DeleteDeck(HoleLoadingDeck deck)
        {
            int iseg, itop, ibot;
            int idx = deck.DeckInx;
            // A negative DeckInx means the deck is not positioned in this loading.
            if (idx < 0) { throw new InternalError("Delete deck index not valid"); }
            if (NumDecks < 2) { return Decks[0]; } // don't delete last deck

            // Segment bounds are taken before removal, so itop and ibot still use the old indices
            // in the branches below.
            GetSegmentFromIndex(idx, out itop, out ibot, out iseg);
            HoleLoadingDeck aVaryingDeck = null;

            if (_LoadingType != HoleLoadingType.Actual)
            {
                aVaryingDeck = Decks[iseg]; // default varying deck if not changed
            }


            // Delete any intiation points at this deck
            for (int i = NumInitPoints - 1; i >= 0; i--)
            {
                // Unlogged points on the deleted deck are removed. Logged EBS points move to the
                // deck above (deck 0 at the top), so their identity is kept.
                if (InitPoints[i].DeckInx == idx)
                {
                    if (InitPoints[i].IkonID == ISResource.EBS_UNDEF_ID)
                    {
                        InitPoints.RemoveAt(i);
                    }
                    else
                    {
                        InitPoints[i].DeckInx--;
                        if (InitPoints[i].DeckInx < 0)
                        {
                            InitPoints[i].DeckInx = 0;
                        }
                    }
                }
                // patch up ones further down bottom
                else if (InitPoints[i].DeckInx > idx)
                {
                    // Points below the removed deck shift up by one to keep pointing at the same
                    // physical deck.
                    InitPoints[i].DeckInx--;
                }
            }

            // From here on, indices at or after idx refer to the deck that followed the removed
            // one.
            Decks.RemoveAt(idx);

            // Design loadings re-pick the variable deck and hand on the strata number, so each
            // segment keeps one variable deck and the deleted deck's segment boundary is not lost.
            if (_LoadingType == HoleLoadingType.Design)
            {
                // set a new varying deck on the segment

                if (deck.Variable && itop != ibot) // check for one deck segment
                {
                    // After removal the segment's bottom deck sits at ibot - 1, which is the deck
                    // above when the removed deck was the bottom one.
                    if (ibot > 0)
                    {
                        ibot--; // wrap up to deck above
                    }

                    // The new variable deck is re-flagged and its PF adjustment reset, so a target
                    // PF can be reapplied to it.
                    aVaryingDeck = Decks[ibot];
                    aVaryingDeck._Variable = true;
                    aVaryingDeck.PFAdjusted = false;

                    // The strata number moves to the new variable deck when it has none, otherwise
                    // to the deck that took the deleted deck's index, so the segment boundary
                    // survives.
                    if (aVaryingDeck.Strata == 0)
                    {
                        aVaryingDeck.Strata = deck.Strata;
                    }
                    else if (idx < Decks.Count && Decks[idx].Strata == 0)
                    {
                        Decks[idx].Strata = deck.Strata;
                    }
                }
                else if (deck.Strata != 0 && idx < NumDecks)
                {
                    // A strata deck that was not variable was a segment head; the deck now at idx
                    // takes over its strata when free. Otherwise the deck at idx already starts a
                    // segment and the variable is looked up again for it.
                    if (Decks[idx].Strata == 0)
                    {
                        Decks[idx].Strata = deck.Strata;
                    }
                    else
                    {
                        // Default variable flag is cleared before re-reading it, because
                        // Decks[iseg] now holds a different deck after the removal.
                        aVaryingDeck._Variable = false;
                        aVaryingDeck = GetVaryingFromIndex(idx);
                    }
                }
                else
                {
                    // remove last stemming deck in segment - the current deck is variable
                    if (idx > NumDecks - 1)
                    {
                        // Deleting the bottom deck leaves idx past the end, so it is pulled back
                        // to the new last deck.
                        idx = NumDecks - 1;
                    }

                    // Takes the segment's existing variable deck, which the deleted non-variable
                    // deck did not affect.
                    aVaryingDeck = GetVaryingFromIndex(idx); // get variable top of segment

                }

                // Deck 0 may never start a segment, so any strata it inherited is cleared.
                if (Decks[0].Strata != 0)
                {
                    Decks[0].Strata = 0;
                }
            }
            else if (_LoadingType == HoleLoadingType.Template)
            {
                // template loading
                if (deck.Strata != 0)
                {
                    // The table for the deleted strata deck is removed using the same Strata -
                    // FirstIntercept + 1 mapping.
                    DeleteLoadingTable(deck.Strata - FirstIntercept + 1);
                    // Deleting the first intercept's deck makes the next intercept the first, so
                    // FirstIntercept advances before renumbering, capped at MAX_STRATA.
                    if (deck.Strata == FirstIntercept && FirstIntercept < CDDefinitions.MAX_STRATA)
                    {
                        _FirstIntercept++;
                    }

                    // The old default variable is cleared and the variable deck re-read from the
                    // merged segment after the boundary vanished.
                    aVaryingDeck._Variable = false;
                    // get variable bottom of segment
                    if (idx > NumDecks - 1)
                    {
                        idx = NumDecks - 1; // last deck in segment - get varying one
                    }

                    aVaryingDeck = GetVaryingFromIndex(idx);

                    // Remaining strata decks are numbered consecutively again from FirstIntercept.
                    RenumberStrata();
                }
                else if (deck.Variable) // check for one deck segment
                {
                    if (ibot > 0)
                    {
                        ibot--; // wrap up to deck above
                    }

                    // Same re-pick as the Design case: the segment's new bottom deck becomes
                    // variable.
                    aVaryingDeck = Decks[ibot];
                    aVaryingDeck._Variable = true;
                }

                // In templates a strata number pushed onto deck 0 is cleared and counted as
                // consumed by advancing FirstIntercept.
                if (Decks[0].Strata != 0)
                {
                    Decks[0].Strata = 0;
                    if (FirstIntercept < CDDefinitions.MAX_STRATA)
                    {
                        _FirstIntercept++;
                    }
                }
            }

            // Only Design loadings keep a fixed hole length, so only they give the removed length
            // back to the variable deck; Template and Actual lengths shrink through
            // UpdatePositions.
            if (_LoadingType == HoleLoadingType.Design)
            {
                // add hole string to deck to be deleted
                // These are allowed to be bigger than total hole length
                aVaryingDeck._Length = aVaryingDeck._Length + deck.Length;

                // adjust varying deck to ensure tolerances maintained
                aVaryingDeck.UpdateDeckWeightNitems();
            }

            // Restacks positions and re-places points, then records the change.
            UpdatePositions();
            DesignHasChanged();

            // Callers such as SetDeckLength and MakeSlack continue from this deck, so it must be
            // the segment's current variable deck.
            return aVaryingDeck;

        }//DeleteDeck

        /// <summary>
        /// Delete all decks with length < toleraqnce
        /// </summary>
        /// <param name="tol"></param>
        public void DeleteZeroDecks(double tol)
        {
            // Walks bottom-up so indices of decks not yet visited stay valid after each removal;
            // DeleteDeck leaves a final remaining deck in place.
            for (int i = Decks.Count - 1; i >= 0; i--)
            {
                if (Decks[i].Length < tol)
                {
                    DeleteDeck(Decks[i]);
                }
            }

            UpdatePositions();

        } //DeleteZeroDecks

        /// <summary>
        /// Delete all decks shorter than the design tolerance CDDefinitions.SMALL_DIFF.
        /// </summary>
        public void DeleteZeroDecks()
        {
            // Default tolerance overload.
            DeleteZeroDecks(CDDefinitions.SMALL_DIFF);
        }

        /// <summary>
        /// Zeros a deck rather than deleting it. Should only be used for
        /// actual loadings
        /// </summary>
        /// <param name="deck"></param>
        /// <returns></returns>
        public HoleLoadingDeck ZeroDeck(HoleLoadingDeck deck)
        {
            // Moves the deck's length into the segment's variable deck but keeps the deck, so
            // indices and initiation points stay put. Returns the deck that gained the length, or
            // the deck itself when its segment has only that one deck.
            int idx = deck.DeckInx;
            int itop, ibot, iseg;

            if (idx < 0) { throw new InternalError("Delete deck index not valid"); }
            if (NumDecks < 2) { return Decks[0]; } // don't delete last deck

            GetSegmentFromIndex(idx, out itop, out ibot, out iseg);
            // A one-deck segment has nowhere to move the length, so nothing changes.
            if (itop == ibot) return Decks[itop];

            HoleLoadingDeck aVaryingDeck = null;

            if (_LoadingType != HoleLoadingType.Actual)
            {
                aVaryingDeck = Decks[iseg]; // default varying deck if not changed
            }


            // Actual loadings have no variable deck, so they only get the position update below
            // and null is returned.
            if (_LoadingType != HoleLoadingType.Actual)
            {
                if (aVaryingDeck == deck)
                {
                    // move variable to deck above( that has length)
                    for (int i = ibot; i >= itop; i--)
                    {
                        // The search starts at the bottom of the segment, so the lowest other deck
                        // that still has length takes the variable flag.
                        if (i == idx) continue;

                        if (Decks[i].Length > 0)
                        {
                            deck._Variable = false;
                            Decks[i]._Variable = true;
                            aVaryingDeck = Decks[i];
                            deck.PFAdjusted = false;
                            aVaryingDeck.PFAdjusted = false;
                            break;
                        }
                    }
                }

                // add hole string to deck to be deleted
                aVaryingDeck._Length += deck._Length;
                // The zeroed deck keeps its place and product; only its length moves, then both
                // decks recompute weight and item count.
                deck._Length = 0;
                // adjust varying deck to ensure tolerances maintained
                deck.UpdateDeckWeightNitems();
                aVaryingDeck.UpdateDeckWeightNitems();
            }

            // Restacks positions so later decks move up by the zeroed length.
            UpdatePositions();
            return aVaryingDeck;

        } //ZeroDeck

        /// <summary>
        /// Removes by reference; the change is only recorded and the template cleared when the
        /// point was actually in the list.
        /// </summary>
        public void DeleteInitPt(InitiationPoint point)
        {
            if (_InitPoints.Remove(point))
            {
                DesignHasChanged();
                ClearTemplate();
            }

        } //DeleteInitPt

        // sets a strata deck as a charge deck
        public void SetVariableDeck(HoleLoadingDeck deck)
        {

            // Moves the variable flag within the deck's segment: the current variable deck is
            // cleared and the given deck set. Both reset PFAdjusted so target powder factor
            // handling runs again on them.
            HoleLoadingDeck aVaryingDeck = GetVaryingFromIndex(deck.DeckInx);
            aVaryingDeck._Variable = false;
            aVaryingDeck.PFAdjusted = false;
            deck._Variable = true;
            deck.PFAdjusted = false;

        } //SetVariableDeck

        // sets a charge deck as a strata deck (if there are other charge decks in the segment)
        public void SetNotVariableDeck(HoleLoadingDeck deck)
        {
            // Hands the variable flag to the bottom-most other deck of the segment. Nothing
            // happens when the deck is not variable or is alone in its segment.
            int idx = deck.DeckInx;
            int itop, ibot, iseg;
            int i;
            HoleLoadingDeck aDeck;

            if (!deck.Variable) return;

            GetSegmentFromIndex(idx, out itop, out ibot, out iseg);
            if (itop == ibot) return;

            // The loop exits on the first deck that is not the given one, so only ibot, or ibot -
            // 1 when the given deck is at the bottom, is ever chosen.
            for (i = ibot; i >= itop; i--)
            {
                if (i == idx) continue;
                aDeck = _Decks[i];

                // SetVariableDeck clears the first variable deck it finds in the segment, which is
                // the given deck when it is the only one.
                SetVariableDeck(aDeck);

                return;
            }


        } //SetNotVariableDeck

        /// <summary>
        /// Sets the length of the aDeck adjusting the varying deck in the segment to make the 
        /// change.  Does not alter lengths of strata decks
        /// </summary>
        /// <param name="deck">The deck being set</param>
        /// <param name="alen">the new length</param>
        /// <param name="noDelete">if true, decks will not be deleted, just have their length set to 0</param>
        public void SetDeckLength(HoleLoadingDeck deck, double alen, bool noDelete = false)
        {
            // Actual loadings hold measured lengths, so they are never reshaped here.
            if (LoadingType == HoleLoadingType.Actual) { return; }

            HoleLoadingDeck aVaryingDeck;
            int idx, itop, ibot, iseg, itop2;
            double adj;
            double newlength = alen;

            // Negative lengths become zero, which the next branch treats as a deletion.
            if (newlength < 0)
            {
                newlength = 0;
            }

            // Design decks cannot exceed the hole length; Template decks have no such bound.
            if (newlength > Length && LoadingType == HoleLoadingType.Design)
            {
                newlength = Length; // new charge must stay within hole bounds
            }

            adj = newlength - deck.Length;

            // A length below SMALL_DIFF removes the deck, or zeroes it when noDelete is true.
            if (newlength < CDDefinitions.SMALL_DIFF)
            { // User is trying to delete a deck so lets do it

                if (noDelete)
                {
                    // noDelete path: the deck's length moves to the segment's variable deck and
                    // the deck is kept at length 0.
                    GetSegmentFromIndex(deck.DeckInx, out itop, out ibot, out iseg);

                    // A variable deck being zeroed passes its flag on first: to the deck above
                    // when it is the segment's bottom, otherwise to the bottom deck. Example:
                    // segment 3..6 with deck 6 variable set to 0 makes deck 5 variable and gives
                    // it deck 6's length.
                    if (deck.Variable)
                    {
                        if (deck.DeckInx == ibot)
                        {
                            iseg = ibot - 1;
                        }
                        else
                        {
                            iseg = ibot;
                        }

                        _Decks[iseg].Variable = true;
                    }

                    // LengthSetter is used here instead of _Length, so the deck's own length
                    // handling runs on both decks.
                    _Decks[iseg].LengthSetter = _Decks[iseg].Length + deck.Length;
                    deck.LengthSetter = 0;

                    return;
                }

                DeleteDeck(deck);

                return;
            }

            // A variable deck in a Design loading can only grow, taking the extra from the other
            // decks of its segment starting at the bottom.
            if (LoadingType == HoleLoadingType.Design && deck.Variable)
            {
                // check that the hole can sustain the change in length
                if (NumDecks == 1 || adj < 0)
                { return; } // can't adjust length to increase when variable decks

                // Example: segment [2, 3, variable 4] and the variable set to 6 gives adj 2; the
                // deck of length 3 is the first other deck visited and can give 2, leaving [2, 1,
                // 6].
                aVaryingDeck = deck;
                idx = aVaryingDeck.DeckInx;

                GetSegmentFromIndex(idx, out itop, out ibot, out iseg);
                itop2 = ibot;
                aVaryingDeck = Decks[iseg];

                // itop2 walks upward from the bottom of the segment, skipping the deck being
                // grown, until a deck can give the whole amount.
                while (ibot > itop && itop2 >= itop)
                {
                    if (itop2 != idx)
                    {
                        // Only a deck strictly longer than adj gives length, so no deck is left at
                        // exactly zero here.
                        if (Decks[itop2]._Length > adj) // deck to the top can sustain the change
                        {
                            Decks[itop2]._Length = Decks[itop2]._Length - adj;
                            Decks[itop2].UpdateDeckWeightNitems();
                            Decks[itop2].PFAdjusted = false;

                            Decks[idx]._Length = Decks[idx]._Length + adj;
                            Decks[idx].UpdateDeckWeightNitems();
                            Decks[idx].PFAdjusted = false;

                            UpdatePositions();
                            return;
                        }
                        else // delete the top deck and check the remaining length to the one above
                        {
                            // A deck too short to give the whole amount is zeroed or deleted;
                            // either call adds its length to the segment's variable deck, which is
                            // the deck being grown.
                            if (noDelete)
                            {
                                aVaryingDeck = ZeroDeck(Decks[itop2]);
                            }
                            else
                            {
                                aVaryingDeck = DeleteDeck(Decks[itop2]);
                            }

                            // Indices may have shifted after a deletion, so the segment is looked
                            // up again.
                            idx = aVaryingDeck.DeckInx;
                            GetSegmentFromIndex(idx, out itop, out ibot, out iseg);
                            // The deck has already gained the removed deck's length, so adj is
                            // recomputed from its new length.
                            adj = newlength - deck.Length;
                            itop2--;
                        }
                    }
                    else
                    {
                        itop2--; // reduce the length from segments above by one
                    }
                }

                return;
            }


            // Template loadings
            if (LoadingType == HoleLoadingType.Template)
            {
                // Template decks are set directly and the loading's length follows the deck sum
                // through UpdatePositions.
                deck._Length = alen;
                deck.UpdateDeckWeightNitems();
                UpdatePositions();
                deck.PFAdjusted = false;
                return;
            }
            else // Adjust the varying deck of the segment
            {
                // Non-variable decks in Design loadings: the segment's variable deck pays for the
                // change. Example: variable deck 5 and a strata deck raised from 2 to 4 gives adj
                // 2 and leaves the variable deck at 3.
                idx = deck.DeckInx;
                if (idx < 0 || idx > NumDecks - 1)
                {
                    throw new InternalError("Invalid deck index in SetDeckLength()");
                }

                // itop2 starts at the segment bottom and skips the edited deck.
                GetSegmentFromIndex(idx, out itop, out ibot, out iseg);
                aVaryingDeck = Decks[iseg];
                itop2 = ibot;

                if (itop2 == idx)
                {
                    itop2--;
                }

                // While the variable deck cannot cover the growth, it is deleted or zeroed; its
                // length then flows to the next variable deck of the segment and the loop checks
                // again.
                while (aVaryingDeck.Length - CDDefinitions.SMALL_DIFF < adj && ibot > itop)
                {
                    if (noDelete)
                    {
                        aVaryingDeck = ZeroDeck(aVaryingDeck);
                    }
                    else
                    {
                        aVaryingDeck = DeleteDeck(aVaryingDeck); // delete the bottom deck
                    }

                    idx = aVaryingDeck.DeckInx;
                    GetSegmentFromIndex(idx, out itop, out ibot, out iseg);

                    // When the edited deck itself became the variable deck, another deck must take
                    // the variable role, or the edit would be paid for by its own length.
                    if (aVaryingDeck == deck && ibot > itop && idx > -1)
                    {
                        // lets find deck with length
                        adj = newlength - deck.Length;
                        // With noDelete, the search walks up from the bottom for a deck with
                        // length that is neither the edited deck nor already variable.
                        if (noDelete)
                        {
                            idx = ibot;

                            // idx can reach -1 when no such deck exists, which the check below
                            // guards.
                            while (idx >= 0 &&
                                   (!(_Decks[idx].Length > CDDefinitions.SMALL_DIFF) ||
                                    _Decks[idx] == deck || _Decks[idx].Variable))
                            {
                                idx--;
                            }
                        }
                        // Pick top deck as varying
                        else if (idx == ibot)
                        {
                            idx = ibot - 1;
                        }
                        else
                        {
                            idx = ibot;
                        }

                        // The variable flag moves from the edited deck to the chosen deck.
                        if (idx >= 0)
                        {
                            aVaryingDeck = Decks[idx];
                            deck.Variable = false;
                            aVaryingDeck.Variable = true;
                            aVaryingDeck.PFAdjusted = false;
                        }
                    }
                }

                // The edited deck gets its new length before the variable deck is reduced.
                deck._Length = newlength;
                if (LoadingType == HoleLoadingType.Design)
                {
                    // The variable deck is only reduced when it can cover adj; otherwise it keeps
                    // its length and the hole grows.
                    if (aVaryingDeck.Length >= adj && aVaryingDeck != deck)
                    {
                        aVaryingDeck._Length -= adj;

                        aVaryingDeck.UpdateDeckWeightNitems();
                    }
                }

                deck.UpdateDeckWeightNitems();
                UpdatePositions();
                deck.PFAdjusted = false;
            }

        } //SetDeckLength

        // Calculates the total length of the decks that are set as uplines
        public double GetUplineLength()
        {
            // Total cord-tracing length, 0 when there is no cord tracing. Example: upline decks of
            // 4 and 3, plus one cord point at depth 12 on a non-upline deck whose nearest upline
            // is at 9, give 4 + 3 + 3 = 10, then the surface tail is added when every point is a
            // cord point.
            double len = 0.0;

            if (_CordTracing == null) { return len; }

            foreach (HoleLoadingDeck deck in Decks)
            {
                if (deck.Upline)
                {
                    len += deck.Length;
                }
            }

            // Stays false when there are no points at all, so an uninitiated hole with tracing
            // also gets the surface tail.
            bool hasNonDLine = false;
            foreach (InitiationPoint pt in InitPoints)
            {
                // Cord points on non-upline decks add the vertical run to the nearest upline; a
                // non-positive result from GetNearestUpline adds nothing.
                if (pt.Selector.ItemType == SelectorType.ISPAL_CORD && !Decks[pt.DeckInx].Upline)
                {
                    double del = pt.GetNearestUpline();
                    if (del > 0.0)
                    {
                        len += Math.Abs(del - pt.Depth);
                    }
                }

                if (pt.Selector.ItemType != SelectorType.ISPAL_CORD)
                {
                    hasNonDLine = true;
                }
            }

            // The surface tail is only added when a design-data source exists.
            if (!hasNonDLine && BlastContext.Context.SPDesignData != null)
            {
                len += BlastContext.Context.SPDesignData.SurfaceTail;
            }

            return len;

        } //GetUplineLength

        public override string ToString()
        {
            return base.ToString();
        }

        /// <summary>
        /// Lists decks from the bottom up while labelling each with its index + 1 counted from the
        /// top. Example: three decks print Deck [3] first.
        /// </summary>
        public void AddInformation(List<string> info)
        {
            info.Add("Loading-->");
            for (int i = _Decks.Count - 1; i >= 0; i--)
            {
                info.Add(string.Format(
                    "Deck [{0:d}]: {1}, {2}", i + 1, _Decks[i].Explosive.Name,
                    UnitsMgr.DisplayStrWithUnits(_Decks[i].Length, UnitType.Length, "f1")));
            }

            // should add init points but this may be covered in the cord prepare
        }

        /// <summary>
        /// Rebinds every deck, point and the cord resource to mgr's equivalent objects, after mgr
        /// has merged in the resources read from a file.
        /// </summary>
        public void SetNewManager(RMSelectorMgr mgr)
        {
            foreach (HoleLoadingDeck deck in _Decks)
            {
                deck.SetNewManager(mgr);
            }

            foreach (InitiationPoint pt in _InitPoints)
            {
                pt.SetNewManager(mgr);
            }

            // The cord resource is replaced by mgr's equivalent object.
            _CordTracing = (ISResource)mgr.GetResource(_CordTracing);

        } //SetNewManager

        /// <summary>
        /// Any exception from creating or writing the file goes to
        /// IOExceptionCheck.CheckWritingException with the file name instead of leaving this method
        /// unhandled.
        /// </summary>
        public void SaveToFile(string fileName, RMSelectorMgr mgr)
        {
            try
            {
                using (Stream s = new FileStream(fileName, FileMode.Create))
                {
                    SaveToStream(s, mgr);
                    s.Close();
                }
            }
            catch (Exception ex)
            {
                IOExceptionCheck.CheckWritingException(ex, fileName);
            }
        }//SaveToFile

        /// <summary>
        /// Writes the resource manager before the loading, matching the order LoadFromStream reads
        /// them in, so resources exist when the loading refers to them.
        /// </summary>
        public void SaveToStream(Stream s, RMSelectorMgr mgr)
        {
            var w = new XmlExtendedWriter(s, Encoding.UTF8);
            w.XmlRootName = "HoleLoading";
            w.Description = "Hole loading template";
            w.BeginDoc();
            w.WriteValue("Resources", mgr);
            w.WriteValue("Loading", this);
            w.EndDoc();
            w.Flush();

        }//SaveToStream

        /// <summary>
        /// Reads into a separate loading, merges its resources into mgr and rebinds the loading to
        /// them, then copies it into this object through AssignLoading, which keeps this hole's
        /// factor, diameter, grade and Design/Actual length.
        /// </summary>
        public void LoadFromStream(Stream s, RMSelectorMgr mgr)
        {
            XmlExtendedReader r = new XmlExtendedReader(s);
            r.AddDefaultClasses(GetType().Assembly);
            r.AddDefaultClasses(typeof(RMResourceMgr).Assembly);
            r.XmlRootName = "HoleLoading";
            r.BeginDoc();
            // Reads the elements written by SaveToStream under the same names and root.
            var resMgr = (RMSelectorMgr)r.ReadObjectValue("Resources");
            var loading = (HoleLoading)r.ReadObjectValue("Loading");
            r.EndDoc();

            // Packs the read manager before merging its selectors and resources into mgr.
            resMgr.Pack();
            mgr.MergeSelectorsAndResources(resMgr);
            loading.SetNewManager(mgr);
            loading.ClearTemplate();
            // The template name was cleared on the read loading, and AssignLoading clears it again
            // on this one.
            AssignLoading(loading);

        } //LoadFromStream

        /// <summary>
        /// Opens read-only with shared read access; failures go to
        /// IOExceptionCheck.CheckReadingException.
        /// </summary>
        public void LoadFromFile(string fileName, RMSelectorMgr mgr)
        {
            try
            {
                using (Stream s = new FileStream(fileName,
                    FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    LoadFromStream(s, mgr);
                    s.Close();
                }
            }
            catch (Exception ex)
            {
                IOExceptionCheck.CheckReadingException(ex, fileName);
            }

        } // LoadFromFile

        /// <summary>
        /// Leaves no decks and no points, and keeps the loading tables. AssignTemplate calls this
        /// and then rebuilds the decks with AddSegment.
        /// </summary>
        public void Clear()
        {
            // After this, members that read Decks[0] need decks added first.
            _Decks.Clear();
            _InitPoints.Clear();
            ClearTemplate();

            DesignHasChanged();
            _ManualEdit = false;
            _Inconsistent = false;
            _RuleGuid = null;

        } //Clear

        /// <summary>
        /// True when any EBS point has an assigned IkonID, meaning a detonator has been logged
        /// against it.
        /// </summary>
        public bool ContainsLoggedDets()
        {
            foreach (InitiationPoint p in InitPoints)
            {
                if (p.Selector.IsEBS() && p.IkonID != ISResource.EBS_UNDEF_ID)
                {
                    return true;
                }
            }

            return false;
        } //ContainsLoggedDets

        /// <summary>
        /// True when any EBS point's times were edited.
        /// </summary>
        public bool ContainsManualTimes()
        {
            foreach (InitiationPoint p in InitPoints)
            {
                if (p.Selector.IsEBS() && p.Editted)
                {
                    return true;
                }
            }

            return false;

        } //ContainsManualTimes

        /// <summary>
        /// Clear the template name to indicate that the hole is not generated from
        /// a template.  To be called every time the hole design is manually changed
        /// </summary>
        public void ClearTemplate()
        {
            // Both names are cleared, marking the loading as no longer generated from a template.
            _TemplateName = "";
            _AltTemplateName = "";

        } //ClearTemplate

        /// <summary>
        /// get custom dets sorted by depth 
        /// </summary>
        /// <param name="depthSort"></param>
        /// <returns></returns>
        public IList<InitiationPoint> GetSortedInitPoints(bool depthsort = true)
        {
            // Sorts a copy, so the stored order of _InitPoints is untouched. depthsort true uses
            // the points' own comparison; false sorts by Depth descending.
            var sorted = new List<InitiationPoint>(_InitPoints);
            if (depthsort)
            {
                sorted.Sort();
            }
            else
            {
                // DynamicComparer takes the sort expression as a string naming the property and
                // direction.
                sorted.Sort(new DynamicComparer<InitiationPoint>("Depth desc"));
            }

            // Side effect: DisplayIndex counts down in sorted order, so the first point gets Count
            // and the last gets 1.
            int i = sorted.Count;
            foreach (var d in sorted)
            {
                d.DisplayIndex = i;
                i--;
            }

            return sorted;

        } //GetSortedInitPoints

        /// <summary>
        /// Each enumeration re-sorts the points and rewrites every DisplayIndex.
        /// </summary>
        public IEnumerable<InitiationPoint> InitPointsByDepth()
        {
            foreach (var pt in GetSortedInitPoints())
            {
                yield return pt;
            }
        }

        /// <summary>
        /// Sorts on every call, so the index matches InitPointsByDepth(int) only while no depth
        /// changes in between.
        /// </summary>
        public int InitPointsByDepthIndexOf(InitiationPoint pt)
        {
            IList<InitiationPoint> g = GetSortedInitPoints();
            return g.IndexOf(pt);
        }

        /// <summary>
        /// Sorts on every call; loops that call this once per index sort once per iteration.
        /// </summary>
        public InitiationPoint InitPointsByDepth(int i)
        {
            IList<InitiationPoint> g = GetSortedInitPoints();
            return g[i];
        }

        /// <summary>
        /// Actual loadings keep their measured weights and positions; all other types recompute
        /// each deck and restack.
        /// </summary>
        public void UpdateLoading()
        {
            if (_LoadingType == HoleLoadingType.Actual)
            {
                return;
            }

            foreach (HoleLoadingDeck deck in Decks)
            {
                deck.UpdateDeckWeightNitems();
            }

            UpdatePositions();

        } // UpdateLoading

        /// <summary>
        /// Reads Decks[0], so the loading must have at least one deck.
        /// </summary>
        public bool IsHoleEmpty()
        {
            return (NumDecks == 1 && Decks[0].Explosive.IsAir());

        }//IsHoleEmpty

        /// <summary>
        /// Vibration models need a charge and at least one initiation point.
        /// </summary>
        public bool IsAvailableForVibModels()
        {
            return (!IsEmpty && NumInitPoints > 0);

        }//IsAvailableForVibModels

        /// <summary>
        /// Any point whose selector is not EBS counts as pyrotechnic.
        /// </summary>
        public bool HasPyroDet()
        {
            return InitPoints.Any(x => !x.Selector.IsEBS());
        }

        /// <summary>
        /// An air-only single deck with no points at all.
        /// </summary>
        public bool IsHoleEmptyNoInit()
        {
            return (NumDecks == 1 && Decks[0].Explosive.IsAir()
                && _InitPoints.Count == 0);

        }

        /// <summary>
        /// ExplosiveWeight can include cord-tracing weight, so it is non-zero for any non-empty
        /// hole with cord tracing and uplines.
        /// </summary>
        public bool IsHoleLoaded()
        {
            return (!IsHoleEmpty() && ExplosiveWeight != 0);

        }//IsHoleLoaded

        /// <summary>
        /// Reduces the hole to a single air deck spanning _Length. Initiation points stay, apart
        /// from unlogged points on deleted decks, which DeleteDeck removes.
        /// </summary>
        public void ClearDecks()
        {
            // Deleting the top deck repeatedly lets DeleteDeck push lengths into variable decks
            // until one deck remains.
            while (NumDecks > 1) { DeleteDeck(Decks[0]); }

            if (BlastContext.Context != null)
            {
                if (Decks.Count == 0)
                {
                    _Decks.Add(new HoleLoadingDeck(this,
                        (ExplResource)BlastContext.Context.Resources.GetResource(ExplResource.GRID_AIR),
                        _Length, HoleDeckType.Standard, true));

                    _Decks[0].UpdateDeckWeightNitems();
                    if (LoadingType == HoleLoadingType.Actual)
                    {
                        _Decks[0]._Variable = false;
                    }

                    AddLoadingTable(0);
                    UpdatePositions();
                }
                else
                {
                    // The surviving deck is reset to air, full length, no strata, with PF
                    // adjustment cleared; Actual loadings also clear its variable flag.
                    Decks[0].Explosive = (ExplResource)BlastContext.Context.Resources.GetResource(ExplResource.GRID_AIR);
                    Decks[0].DeckType = HoleDeckType.Standard;
                    Decks[0].Strata = 0;
                    Decks[0].PFAdjusted = false;
                    Decks[0]._Length = _Length;
                    if (LoadingType == HoleLoadingType.Actual)
                    {
                        _Decks[0]._Variable = false;
                    }
                }
            }

            ClearTemplate();
            DesignHasChanged();
            _ManualEdit = false;
            _Inconsistent = false;
            _RuleGuid = null;
            UpdatePositions();

        } //ClearDecks

        /// <summary>
        /// Clears every point without recording a design change or clearing the template, unlike
        /// DeleteInitPt.
        /// </summary>
        public void ClearIS()
        {

            InitPoints.Clear();

        } //ClearIS

        /// <summary>
        /// Like ClearDecks, but also removes every point, drops cord tracing and resets the upline
        /// flag and every rule-applied flag.
        /// </summary>
        public void EmptyHole()
        {
            while (NumDecks > 1)
            {
                DeleteDeck(Decks[0]);
            }

            // Each DeleteInitPt call also records a change and clears the template.
            while (NumInitPoints > 0)
            {
                DeleteInitPt(InitPoints[0]);
            }
            // Dropping cord tracing here also removes its weight from ExplosiveWeight.
            _CordTracing = null;

            if (BlastContext.Context != null)
            {
                if (Decks.Count == 0)
                {
                    _Decks.Add(new HoleLoadingDeck(this,
                        (ExplResource)BlastContext.Context.Resources.GetResource(ExplResource.GRID_AIR),
                        _Length, HoleDeckType.Standard, true));
                    _Decks[0].UpdateDeckWeightNitems();
                    if (LoadingType == HoleLoadingType.Actual)
                    {
                        _Decks[0]._Variable = false;
                    }
                    AddLoadingTable(0);
                    UpdatePositions();
                }
                else
                {
                    Decks[0].Explosive = (ExplResource)BlastContext.Context.Resources.GetResource(ExplResource.GRID_AIR);
                    Decks[0].DeckType = HoleDeckType.Standard;
                    Decks[0].Strata = 0;
                    Decks[0].PFAdjusted = false;
                    Decks[0]._Length = _Length;
                    Decks[0].Upline = false;
                    if (LoadingType == HoleLoadingType.Actual)
                    {
                        _Decks[0]._Variable = false;
                    }
                }
            }

            ClearTemplate();
            DesignHasChanged();
            _MwdRulesApplied = false;
            _SdobRulesApplied = false;
            _NonCosmosRuleApplied = false;
            _NonCosmosInitiatorRuleApplied = false;
            _IsStrataLoading = false;
            _ManualEdit = false;
            _Inconsistent = false;
            _RuleGuid = null;
        }

        /// <summary>
        /// Sum of deck explosive weights, plus cord weight when cord tracing is set and the design
        /// data includes primer weight. Example: upline length 30 and Cordwt 10 add 30 * 10 / 1000
        /// = 0.3.
        /// </summary>
        public double ExplosiveWeight
        {
            get
            {
                double res = 0.0;
                foreach (HoleLoadingDeck deck in Decks)
                {
                    res += deck.ExplWeight();
                }

                if (BlastContext.Context == null) { return res; }

                // Without a BlastContext only the deck sum is returned.
                if (_CordTracing != null && BlastContext.Context.BaseDesignData.InclPrimerWeight)
                {
                    res += GetUplineLength() * _CordTracing.Cordwt / 1000;
                }

                return res;
            }

        } //ExplosiveWeight

        /// <summary>
        /// Explosive weight between depths start and stop. The end decks are prorated by the share
        /// of their length inside the range; decks fully inside are added whole, and stemming decks
        /// add nothing.
        /// </summary>
        public double HorizonWeight(double start, double stop)
        {
            int iStart = 0;

            // iStart is the deepest deck starting at or above start, with 0.001 tolerance.
            for (int i = _Decks.Count - 1; i > -1; i--)
            {
                if (_Decks[i].DeckStart - 0.001 < start)
                {
                    iStart = i;
                    break;
                }
            }

            // iStop is the first deck ending at or below stop, defaulting to the bottom deck.
            int iStop = _Decks.Count - 1;

            for (int i = 0; i < _Decks.Count; i++)
            {
                if (_Decks[i].DeckEnd + 0.001 > stop)
                {
                    iStop = i;
                    break;
                }
            }

            // Example: decks [stemming 0–5, 100 weight 5–15] with start 10 and stop 20: iStart and
            // iStop are both 1, and only 100 * (15 - 10) / 10 = 50 is counted.
            double holeLength = 0.0;

            if (!_Decks[iStart].Explosive.Stemming && _Decks[iStart].Length > 0)
            {

                // The partial start deck counts only the part from start down to its end.
                if (start > _Decks[iStart].DeckStart)
                {
                    holeLength = (((_Decks[iStart].ExplWeight()) * (_Decks[iStart].DeckEnd - start)) / _Decks[iStart].Length);
                }
                else
                {
                    holeLength = Decks[iStart].ExplWeight();
                }
            }

            if (iStart != iStop && !_Decks[iStop].Explosive.Stemming && _Decks[iStop].Length > 0.0)
            {
                if (stop < _Decks[iStop].DeckEnd)
                {
                    holeLength += (((_Decks[iStop].ExplWeight()) * (stop - _Decks[iStop].DeckStart) / _Decks[iStop].Length));
                }
                else
                {
                    holeLength += _Decks[iStop].ExplWeight();
                }
            }

            // Decks strictly between the two end decks are added whole unless they are stemming.
            for (int i = iStart + 1; i < iStop; i++)
            {

                if (!_Decks[i].Explosive.Stemming)
                {
                    holeLength += _Decks[i].ExplWeight();
                }
            }

            return holeLength;

        } //HorizonWeight

        /// <summary>
        /// Sums deck Energy over decks that have an explosive which is not stemming.
        /// </summary>
        public double ExplosiveEnergy => Decks.Where(x => x.Explosive != null && !x.Explosive.Stemming).Sum(x => x.Energy);

        /// <summary>
        /// Calculates Scaled Depth of Burial (SDOB)
        /// </summary>
        /// <returns>
        /// The Scaled Depth of Burial. If the hole is unloaded, doesn't have stemming
        /// or the calculated SDOB is 0.0, 0 is returned
        /// </returns>
        public double ScaledDepthOfBurial
        {
            // Needs stemming on top and explosive in the second deck; any other layout returns 0.
            get
            {
                // Exit if there are not enough decks - stemming, charge etc.
                if (_Decks.Count < 2)
                    return 0;

                // Exit if the first deck is not stemming
                if (!_Decks[0].Explosive.Stemming)
                    return 0;

                // Exit if the second deck is not explosives
                if (_Decks[1].Explosive.Stemming)
                    return 0;

                // The buffer is BUFFER_DIST diameters (diameter / 1000) of the first charge deck,
                // limited to that deck's length.
                var bufferdist = Math.Min(_Diameter * BUFFER_DIST / 1000.0, _Decks[1].Length);
                // Charge in the buffer is pi * buffer length * radius squared * density * 1000,
                // with radius = diameter / 2000. Example: diameter 127, density 1.2 and a 5 long
                // second deck give buffer 1.27 and charge about 19.31.
                var charge = Math.PI * bufferdist * Math.Pow(_Diameter / 2000.0, 2) * _Decks[1].Explosive.Density * 1000.0;
                // Depth to the buffer centre. Continuing the example with stemming 3: len = 3.635,
                // and 3.635 / 19.31^(1/3) ≈ 1.35.
                var len = _Decks[0].Length + (bufferdist / 2.0);

                if (charge == 0)
                    return 0;

                return len / Math.Pow(charge, 1.0 / 3.0);

            }

        } //ScaledDepthOfBurial

        /// <summary>
        /// Same formula as ScaledDepthOfBurial from explicit values, so it can be evaluated for a
        /// trial stemming length.
        /// </summary>
        public static double CalcScaledDepthOfBurial(double stemLength, double explLength, double diameter, double density)
        {
            var bufferdist = Math.Min(diameter * BUFFER_DIST / 1000.0, explLength);
            var charge = Math.PI * bufferdist * Math.Pow(diameter / 2000.0, 2) * density * 1000.0;
            var len = stemLength + (bufferdist / 2.0);

            if (charge == 0)
                return 0;

            return len / Math.Pow(charge, 1.0 / 3.0);
        }

        /// <summary>
        /// Finds a stemming length whose scaled depth of burial is close to target by bisection on
        /// [0.1, totalLength - 0.1]. Returns false with stemLength -1 when target is outside the
        /// range reached at the two ends.
        /// </summary>
        public static bool SolveScaledDepth(double totalLength, double target, double diameter, double density, out double stemLength)
        {
            // The charge length is what remains below the trial stemming.
            double CalcScaledDepth(double x)
            {
                return CalcScaledDepthOfBurial(x, totalLength - x, diameter, density);
            }

            // Start with a searheight of 10cm + 10cm charge and zero stemming
            // Stemming length must be less than the total length
            var bottom = 0.1;
            var top = totalLength - 0.1;
            const double eps = 0.01; // Default Excel epsilon

            var bottomSDOB = CalcScaledDepth(bottom);
            var topSDOB = CalcScaledDepth(top);

            // A longer stemming gives a larger len and the same or a smaller buffer charge, so
            // SDOB rises with stemming and the two ends bracket every reachable target.
            if (bottomSDOB > target || topSDOB < target)
            {
                stemLength = -1;
                return false;
            }

            // Halving stops once the bracket is at most 0.01 wide.
            while (Math.Abs(bottom - top) > eps)
            {
                var middle = (bottom + top) / 2;
                // A midpoint above target means the answer lies in the lower half.
                var middleSDOB = CalcScaledDepth(middle);

                if (middleSDOB > target)
                    top = middle;
                else
                    bottom = middle;
            }

            // The lower bracket end is returned, so the result's SDOB is at or just below target.
            stemLength = bottom;
            return true;
        }

        /// <summary>
        /// Counts every deck with a nonzero Strata, deck 0 included, unlike GetSegmentCount.
        /// </summary>
        public int GetStrataCount()
        {
            int res = 0;
            foreach (HoleLoadingDeck deck in Decks)
            {
                if (deck.Strata != 0) { res++; }
            }

            return res;

        } //GetStrataCount

        /// <summary>
        /// whether strata decking is present
        /// </summary>
        /// <returns></returns>
        public bool ContainsStrata()
        {
            // Uses the same count as GetStrataCount, so a strata value on deck 0 also counts.
            return (GetStrataCount() > 0);

        } //ContainsStrata

        /// <summary>
        /// True as soon as any deck's explosive is packaged; reads Explosive on every deck.
        /// </summary>
        public bool ContainsPackaged()
        {
            foreach (HoleLoadingDeck deck in Decks)
            {
                if (deck.Explosive.Packaged) { return true; }
            }

            return false;

        } //ContainsPackaged

        /// <summary>
        /// Deck 0 is skipped, so one segment always exists even with no strata.
        /// </summary>
        public int GetSegmentCount()
        {
            int res = 1;
            for (int i = 1; i < Decks.Count; i++)
            {
                if (Decks[i].Strata != 0) { res++; }
            }

            return res;

        } //GetSegmentCount

        /// <summary>
        /// Turning strata on splits the deck's segment, and each half must keep a variable deck.
        /// Turning it off merges the deck's segment into the one above and drops the table.
        /// </summary>
        public void SetStrata(HoleLoadingDeck deck, bool value)
        {
            if (value) // Want to set strata
            {
                HoleLoadingDeck deck1 = Decks[0];
                if (deck1 != deck && deck.Strata == 0)
                {
                    // Get varying deck
                    int idx = deck.DeckInx;
                    // The variable deck of the segment being split.
                    HoleLoadingDeck deck2 = GetVaryingFromIndex(idx);

                    // Store varying setting on another deck if cannot delete
                    if (idx <= deck2.DeckInx)
                    {
                        // When the variable deck is at or below the new head, the upper half lost
                        // it, so the deck just above becomes variable there.
                        Decks[idx - 1]._Variable = true;
                        Decks[idx - 1].PFAdjusted = false;
                    }
                    else
                    {
                        // Otherwise the variable deck stays above, and the new head becomes the
                        // lower half's variable deck.
                        deck._Variable = true;
                        deck.PFAdjusted = false;
                    }

                    // 1 is a placeholder; RenumberStrata replaces it in Template loadings and
                    // leaves it in others.
                    deck.Strata = 1;
                }

                // After renumbering, the new table goes at Strata - FirstIntercept + 1. Example:
                // FirstIntercept 3 with strata decks numbered 3 and 4 puts their tables at 1 and
                // 2, leaving table 0 for the top segment.
                RenumberStrata();
                AddLoadingTable(deck.Strata - FirstIntercept + 1);
            }
            else  // Want to clear strata
            {
                if (deck.Strata != 0)
                {
                    // Get varying deck - re-instate it
                    HoleLoadingDeck deck1 = GetVaryingFromIndex(deck.DeckInx);
                    // The merged segment already has the upper segment's variable deck, so this
                    // segment's variable flag is cleared.
                    deck1._Variable = false;
                    DeleteLoadingTable(deck.Strata-FirstIntercept + 1);
                    deck.Strata = 0;
                    RenumberStrata();
                }
            }
        }//SetStrata

        /// <summary>
        /// Renumbers strata, then repairs variable flags: Actual loadings lose every flag and
        /// strata, and other types get at least one variable deck per segment. Extra variable decks
        /// are left; FixupExtraVariableDecks removes those.
        /// </summary>
        public void VerifyDecking()
        {
            RenumberStrata();

            // Actual loadings have neither segments nor variable decks.
            if (_LoadingType == HoleLoadingType.Actual)
            {
                foreach (HoleLoadingDeck d in _Decks)
                {
                    d._Variable = false;
                    d.Strata = 0;
                }

                return;
            }

            // Counts variable decks seen since the last segment head.
            int variableCount = 0;

            for (int i = 0; i < _Decks.Count; i++)
            {
                HoleLoadingDeck d = _Decks[i];

                // First check if have a horizon as first deck
                if (d.Strata > 0)
                {
                    // The segment that ends here had no variable deck: the deck above becomes
                    // variable, or strata on the top deck is cleared because deck 0 cannot start a
                    // segment.
                    if (variableCount == 0)
                    {
                        // Either set the Zero horizon or previous charge deck to variable
                        if (i == 0)  // No decking at all
                        {
                            d.Strata = 0;  // Clear this horizon
                        }
                        else
                        {
                            _Decks[i - 1]._Variable = true;  // Pick deck above
                        }
                    }

                    variableCount = 0;
                }

                // Add up any variable counts
                if (d.Variable)
                {
                    variableCount++;
                }
            }

            // If ended up no variable decks then last charge deck should be variable
            if (variableCount == 0)
            {
                // The final segment had no variable deck, so the bottom deck gets the flag.
                _Decks[_Decks.Count - 1]._Variable = true;
            }
        } //VerifyDecking

        /// <summary>
        /// Stops at the first deck that fails, and errorMsg holds that deck's message.
        /// </summary>
        public bool VerifyLoading(out string errorMsg)
        {
            errorMsg = "";
            foreach (HoleLoadingDeck deck in Decks)
            {
                if (!deck.VerifyLoading(out errorMsg)) { return false; }
            }

            return true;

        } //VerifyLoading

        /// <summary>
        /// Gives each deck a Horizon (1 + number of intercepts at or above its end) and a ChargeInx
        /// numbering explosive runs within a horizon. Example: intercepts [8] with [stem 0–3, A
        /// 3–6, air 6–7, B 7–10] gives stem 1/0, A 1/1, air 1/0, B 2/1.
        /// </summary>
        public void SetDeckCharges(double[] intercepts)
        {
            int charge = 1;

            int j = 0;

            for (int i = 0; i < Decks.Count; i++)
            {
                // Intercepts must be in ascending depth; j only moves forward, and crossing an
                // intercept restarts the charge count at 1.
                while (j < intercepts.Length)
                {
                    if (Decks[i].DeckEnd < intercepts[j])
                    {
                        break; // this is the correct horizon
                    }

                    j++;
                    charge = 1;
                }

                // A non-explosive deck right after an explosive one ends a charge, so the next
                // explosive run gets the next number.
                if (i > 0 && Decks[i].IsNonExplosive && !Decks[i - 1].IsNonExplosive)
                {
                    // we are starting a new one
                    charge++;
                }

                // Non-explosive decks are given ChargeInx 0.
                Decks[i].Horizon = j + 1;
                if (Decks[i].IsNonExplosive)
                {
                    Decks[i].ChargeInx = 0;
                }
                else
                {
                    Decks[i].ChargeInx = charge;
                }
            }

        } //SetDeckCharges

        /// <summary>
        /// Sets deck horizons and charges, then each point's horizon from its depth, then ChargeNum
        /// and ChargeIndex, which together number the points within each charge.
        /// </summary>
        public void SetInitPointHorizons(double[] intercepts)
        {
            int ihorizon;
            int maxHorizon;

            SetDeckCharges(intercepts);

            foreach (InitiationPoint p in _InitPoints)
            {
                double depth = p.Depth;
                ihorizon = 0;

                // Intercepts beyond 8, 12 or 24 are ignored depending on the enabled features, and
                // never more than the array holds.
                maxHorizon = 8;
                if (SPFeatures.Allow12Intercepts) { maxHorizon = 12; }

                if (SPFeatures.Allow24Intercepts) { maxHorizon = 24; }

                // Limits the search to the array so a point below every intercept gets Horizon
                // maxHorizon + 1.
                if (intercepts.Length < maxHorizon) { maxHorizon = intercepts.Length; } // correct up for points above highest

                // Horizon is one more than the number of intercepts at or above the point.
                while (ihorizon < maxHorizon)
                {
                    if (depth < intercepts[ihorizon]) { break; }

                    ihorizon++;
                }

                p.Horizon = ihorizon + 1;
                // When every intercept was passed and the last one equals -1000.0, the point is
                // put in horizon 1.
                if (ihorizon == maxHorizon && intercepts[maxHorizon - 1] == -1000.0)
                {
                    p.Horizon = 1; // for unloaded holes
                }

                DesignHasChanged();
            }

            // Walks the sorted points from the last entry backward.
            int igroup = 0;
            int ihor = -1;
            int chargeIndex = 0;
            var sorted = GetSortedInitPoints();

            // igroup remembers the DeckInx of the first point met in each horizon, and
            // HorizonIndex is each point's deck offset from it.
            for (int i = sorted.Count - 1; i >= 0; i--)
            {
                if (ihor != sorted[i].Horizon)
                {
                    ihor = sorted[i].Horizon;
                    igroup = sorted[i].DeckInx;
                }

                // HorizonIndex depends on the order GetSortedInitPoints returns.
                sorted[i].HorizonIndex = igroup - sorted[i].DeckInx;

                // ChargeNum encodes the deck's horizon and charge as Horizon * 10000 + ChargeInx *
                // 100. Example: horizon 1, charge 1 gives 10100.
                sorted[i].ChargeNum = (Decks[sorted[i].DeckInx].ChargeInx * 100) +
                                      (Decks[sorted[i].DeckInx].Horizon * 10000);

                // ChargeIndex restarts whenever the next point in the walk belongs to a different
                // charge, so it counts points within one charge.
                if (i < sorted.Count - 1 && sorted[i].ChargeNum != sorted[i + 1].ChargeNum) { chargeIndex = 0; }

                chargeIndex++;

                sorted[i].ChargeIndex = chargeIndex;
                DesignHasChanged();
            }

            // The index is folded in last. Example: two points in charge 10100 become 10101 for
            // the last in sorted order and 10102 for the one before it.
            for (int i = 0; i < InitPoints.Count; i++)
            {
                InitPoints[i].ChargeNum += InitPoints[i].ChargeIndex;
            }

        } //SetInitPointHorizons

        /// <summary>
        /// Plain assignment uses the Clone mode, so DLineExt links are not re-attached as they are
        /// for Undo.
        /// </summary>
        public void AssignData(object anObj)
        {
            AssignData(anObj, UndoManager.AssignDataType.Clone);
        }

        /// <summary>
        /// Copies another loading into this one but keeps this hole's loading factor, diameter and
        /// grade, and for Design or Actual loadings its length. Also clears the manual-edit and
        /// inconsistent flags.
        /// </summary>
        public void AssignLoading(HoleLoading loading)
        {
            double loadF = _LoadingFactor;
            double dia = _Diameter;
            double grade = _Grade;
            double leng = _Length;
            HoleLoadingType type = _LoadingType;

            AssignData(loading);
            _ManualEdit = false;
            _Inconsistent = false;

            // The saved type decides, and Length goes through SetLength, which reshapes the copied
            // decks to fit the kept hole length.
            if (type == HoleLoadingType.Design || type == HoleLoadingType.Actual)
            {
                Length = leng;
            }

            // Fields are restored directly, so the LoadingFactor setter's per-deck copy does not
            // run; DeckVolumeUpdate then pushes the kept diameter into the copied decks.
            _LoadingFactor = loadF;
            _Diameter = dia;
            _Grade = grade;
            // Decks copied from the other loading still carry its diameter until this runs.
            DeckVolumeUpdate();

            // Grade-positioned points move to match the restored grade.
            foreach (InitiationPoint p in _InitPoints)
            {
                if (p.Position == InitPointPosition.Grade) { p.UpdatePosition(); }
            }

            // but we do want to disregaed a loaded template
            ClearTemplate();

        }//AssignLoading

        /// <summary>
        /// Finds the furthest fording time suvbtracting the fixed offset
        /// works by reverse bubble sort
        /// </summary>
        /// <returns></returns>
        public double FirstFiringTimeLessOffset()
        {
            // Linear scan for the smallest programmed EBS time, ignoring non-EBS points and
            // undefined times. Returns EBS_UNDEF_TIME when none is programmed.
            InitiationPoint apoint = null;
            double firingTime = BaseNode.MAX_FIRING_TIME;
            InitPoints.ForEach(x =>
            {
                if (x.ProgramTime < firingTime && x.ProgramTime != ISResource.EBS_UNDEF_TIME && x.Selector.IsEBS())
                {
                    apoint = x;
                    firingTime = x.ProgramTime;
                }
            });

            if (apoint == null)
            {
                return ISResource.EBS_UNDEF_TIME;
            }

            // With offsets enabled, the point's DesignOffset is subtracted and the result rounded.
            if (BlastContext.Context.SPDesignData.EBSUseOffsets)
                return (Math.Round(apoint.ProgramTime - apoint.DesignOffset));
            return (apoint.ProgramTime);
        }

        /// <summary>
        /// Clears the EBS firing times and sets them to UNDEF
        /// </summary>
        public void UnProgramEBS()
        {
            // Sets every point's time to EBS_UNDEF_TIME, whatever its selector type.
            foreach (InitiationPoint p in InitPoints)
            {
                p.ProgramTime = ISResource.EBS_UNDEF_TIME;
            }

        } //UnProgamEBS

        /// <summary>
        /// A horizon below 1 means every horizon.
        /// </summary>
        public void UnProgramEBSHorizon(int ihorizon)
        {
            if (ihorizon < 1)
            {
                UnProgramEBS();
                return;
            }

            foreach (InitiationPoint p in InitPoints)
            {
                if (p.Horizon == ihorizon)
                    p.ProgramTime = ISResource.EBS_UNDEF_TIME;
            }

        } //UnProgramEBSHorizon

        /// <summary>
        /// Points with a null selector are skipped rather than read.
        /// </summary>
        public bool ContainsEBS()
        {
            foreach (InitiationPoint p in InitPoints)
            {
                if (p.Selector != null && p.Selector.IsEBS())
                    return true;
            }

            return false;

        } //ContainsEBS

        /// <summary>
        /// Looks up a logged EBS detonator by ID, ignoring points flagged MissingFromBlast.
        /// </summary>
        public InitiationPoint ContainsDetId(uint detid)
        {
            foreach (InitiationPoint p in InitPoints)
            {
                if (p.Selector.IsEBS() && p.IkonID == detid
                    && p.IkonFlag != (int)EBSChannelStatus.MissingFromBlast)
                {
                    return p;
                }
            }

            return null;

        } //ContainsDetId

        /// <summary>
        /// Positions count every point from the end of the sorted list, EBS or not, and only an EBS
        /// point at position detPos is returned. Example: sorted [pyro, ebs, ebs] with detPos 1
        /// returns the last ebs; detPos 3 lands on pyro and returns null.
        /// </summary>
        public InitiationPoint ContainsIkonDet(int detPos)
        {
            int i = 1;
            for (int ic = NumInitPoints - 1; ic >= 0; ic--)
            {
                InitiationPoint p = InitPointsByDepth(ic);

                if (p.Selector.IsEBS() && i == detPos)
                {
                    return p;
                }

                i++;
            }

            return null;

        } //ContainsIkonDet

        /// <summary>
        /// Points with a null selector are skipped.
        /// </summary>
        public bool ContainsGoldDet()
        {
            foreach (InitiationPoint p in InitPoints)
            {
                if (p.Selector != null && p.Selector.IsGoldDet())
                    return true;
            }

            return false;

        } //ContainsGoldDet

        /// <summary>
        /// True when there are no points, because no point is found that is not EBS.
        /// </summary>
        public bool ContainsOnlyEBS()
        {
            var mixedInitiator = InitPoints.Any(x => !x.Selector.IsEBS());

            return !mixedInitiator;
        }

        /// <summary>
        /// Every point must be EBS or cord-initiated; points with a null selector are ignored.
        /// </summary>
        public bool ContainsCompatEBS()
        {
            foreach (InitiationPoint pt in InitPoints)
            {
                if (pt.Selector != null && !pt.Selector.IsEBS()
                    && !pt.Selector.IsCordInit())
                {
                    return false;
                }
            }

            return true;

        } //ContainsCompatEBS

        /// <summary>
        /// Any EBS point with a defined time.
        /// </summary>
        public bool ContainsProgrammedEBS()
        {
            foreach (InitiationPoint pt in _InitPoints)
            {
                if (pt.Selector != null && pt.Selector.IsEBS() && pt.ProgramTime != ISResource.EBS_UNDEF_TIME)
                {
                    return true;
                }
            }

            return false;

        } //ContainsProgrammedEBS

        /// <summary>
        /// Any EBS point still at EBS_UNDEF_TIME.
        /// </summary>
        public bool ContainsUnProgrammedEBS()
        {
            foreach (InitiationPoint pt in _InitPoints)
            {
                if (pt.Selector != null && pt.Selector.IsEBS() && pt.ProgramTime == ISResource.EBS_UNDEF_TIME)
                {
                    return true;
                }
            }

            return false;

        } //ContainsUnProgrammedEBS

        /// <summary>
        /// Sorts points into cord, wireless and all other selectors.
        /// </summary>
        public bool ContainsMixedInitModes()
        {
            int numCord = 0;
            int numIs = 0;
            int numWireless = 0;
            //Check for MixedInitModes
            foreach (InitiationPoint p in _InitPoints)
            {
                if (p.Selector.ItemType == SelectorType.ISPAL_CORD)
                {
                    numCord++;
                }
                else if (p.Selector.ItemType == SelectorType.ISPAL_WIRELESS)
                {
                    numWireless++;
                }
                else if (p.Selector.ItemType != SelectorType.ISPAL_CORD)
                {
                    numIs++;
                }
            }

            // Mixed means at least two of the three groups are present.
            return (numCord > 0 && numIs > 0) || (numCord > 0 && numWireless > 0) || (numIs > 0 && numWireless > 0);
        }

        /// <summary>
        /// Mixed when more than one distinct non-empty DisplayDrx value exists.
        /// </summary>
        public bool ContainsMixedDrx()
        {
            var drxPts = _InitPoints.Select(x => x.DisplayDrx).Where(x => !string.IsNullOrEmpty(x)).Select(x => x).GroupBy(x => x);
            var tot = drxPts.Count();

            bool hasMixedDrx = tot > 1;
            return hasMixedDrx;
        }

        /// <summary>
        /// Marks every deck reached by a point: its own deck plus adjacent explosive decks above
        /// and below, up to the first non-explosive deck. Reports a misfire for an unprogrammed EBS
        /// point, a point on stemming with no primer, an explosive deck no point reaches, or a
        /// non-empty non-explosive deck holding a point.
        /// </summary>
        public bool ContainsMisfire()
        {
            var useDecks = new bool[_Decks.Count];
            Array.Clear(useDecks, 0, _Decks.Count);

            // Each point's own deck is marked even when it is non-explosive; spreading only runs
            // through explosive decks.
            foreach (InitiationPoint p in _InitPoints)
            {
                int i = p.DeckInx;
                useDecks[i] = true;

                // Find explosive decks beneath - charges
                while (i > 0)
                {
                    // A non-explosive deck ends the column, so charges separated by air or
                    // stemming need their own point.
                    if (_Decks[i - 1].IsNonExplosive)
                    {
                        break;
                    }
                    else
                    {
                        i--;
                        useDecks[i] = true;
                    }
                }

                i = p.DeckInx;
                while (i < _Decks.Count - 1)
                {
                    if (_Decks[i + 1].IsNonExplosive)
                    {
                        break;
                    }
                    else
                    {
                        i++;
                        useDecks[i] = true;
                    }
                }

                //Check if EBS but not ProgrammedTime
                if (p.Selector.IsEBS() && p.ProgramTime == ISResource.EBS_UNDEF_TIME)
                {
                    // Returns on the first unprogrammed EBS point without checking further.
                    return true;
                }

                //Check if IsStemming and primer == null
                if (Decks[p.DeckInx].IsStemming && p.Primer == null)
                {
                    // A point placed in stemming without a primer counts as a misfire.
                    return true;
                }
            }

            //If there are charged decks not that are not being used then we have a misfire
            for (int i = 0; i < _Decks.Count; i++)
            {
                // An explosive deck that no point's column reaches cannot fire.
                if (!_Decks[i].IsNonExplosive && useDecks[i] == false)
                {
                    return true;
                }

                //Check is nonExplosives that are not empty and have no detonator on top
                //This does not detect DELAYS which start as an inhole delay as there is a primer and DRx so we need to compare with 
                //the missfire result in the blackbook logs
                if (!_Decks[i].IsEmpty && _Decks[i].IsNonExplosive && useDecks[i] == true && !ManuallyEditted)
                {
                    // Only applies when the loading is not manually edited.
                    return true;
                }
            }

            return false;

        }//ContainsMisfire

        /// <summary>
        /// The given point is excluded, so the question is whether all other points are
        /// cord-initiated; true when it is the only point.
        /// </summary>
        public bool ContainsOnlyCordInit(InitiationPoint initPt)
        {
            foreach (InitiationPoint p in InitPoints)
            {
                if (initPt != p && !p.Selector.IsCordInit())
                {
                    return false;
                }
            }

            return true;

        } //ContainsOnlyCordInit

        /// <summary>
        /// Starts from EBS_UNDEF_TIME, so it returns that value when no EBS time is larger than it.
        /// </summary>
        public double GetLastEBSTime()
        {
            double res = ISResource.EBS_UNDEF_TIME;
            foreach (InitiationPoint pt in InitPoints)
            {
                if (pt.Selector.IsEBS() && pt.ProgramTime > res)
                {
                    res = pt.ProgramTime;
                }
            }

            return res;

        } //GetLastEBSTime

        /// <summary>
        /// Earliest defined time among points in the given horizon, any selector type;
        /// EBS_UNDEF_TIME when none has one.
        /// </summary>
        public double GetHorizonEBSFirstTime(int ihorizon)
        {
            double firstTime = BaseNode.MAX_FIRING_TIME;
            foreach (InitiationPoint pt in _InitPoints)
            {
                if (pt.Horizon == ihorizon && pt.ProgramTime != ISResource.EBS_UNDEF_TIME && pt.ProgramTime < firstTime)
                {
                    firstTime = pt.ProgramTime;
                }
            }

            if (firstTime == BaseNode.MAX_FIRING_TIME)
            {
                firstTime = ISResource.EBS_UNDEF_TIME;
            }

            return firstTime;

        } //GetHorizonEBSFirstTime

        /// <summary>
        /// With ihorizon below 1 all points count. Returns the earliest defined time and its
        /// DesignOffset, and false when none is defined.
        /// </summary>
        public bool GetEBSFirstTime(int ihorizon, out double time, out double offset)
        {
            time = BaseNode.MAX_FIRING_TIME;
            offset = 0;

            foreach (InitiationPoint pt in _InitPoints)
            {
                if (ihorizon >= 1)
                {
                    if (pt.Horizon != ihorizon) { continue; }
                }

                if (pt.ProgramTime != ISResource.EBS_UNDEF_TIME && pt.ProgramTime < time)
                {
                    time = pt.ProgramTime;
                    offset = pt.DesignOffset;
                }
            }

            if (time == BaseNode.MAX_FIRING_TIME) { time = ISResource.EBS_UNDEF_TIME; }

            return (time != ISResource.EBS_UNDEF_TIME);

        } //GetEBSFirstTime

        /// <summary>
        /// Adds consumption per product. The first time a GRID is seen its item gets 1 and later
        /// items get 0. The set is shared across selectors, primers, DRx and deck explosives, so a
        /// GRID already met as one kind is passed 0 as another.
        /// </summary>
        public void UpdateConsumption(RMConsumption consumption)
        {
            // Tracks which GRIDs have been seen so far.
            var gridToConsumptionCount = new HashSet<string>();

            foreach (InitiationPoint p in _InitPoints)
            {
                string grid;
                if (p.Selector != null)
                {
                    grid = p.Selector.XRID;

                    if (gridToConsumptionCount.Contains(grid))
                    {
                        p.UpdateConsumption(consumption, 0);
                    }
                    else
                    {
                        p.UpdateConsumption(consumption, 1);
                        gridToConsumptionCount.Add(grid);
                    }
                }

                if (p.Primer != null)
                {
                    grid = p.Primer.GetGRID();
                    if (gridToConsumptionCount.Contains(grid))
                    {
                        p.UpdateBoosterConsumption(consumption, 0);
                    }
                    else
                    {
                        p.UpdateBoosterConsumption(consumption, 1);
                        gridToConsumptionCount.Add(grid);
                    }
                }

                if (p.Drx != null)
                {
                    grid = p.Drx.GetGRID();
                    if (gridToConsumptionCount.Contains(grid))
                    {
                        p.UpdateDrxConsumption(consumption, 0);
                    }
                    else
                    {
                        p.UpdateDrxConsumption(consumption, 1);
                        gridToConsumptionCount.Add(grid);
                    }
                }
            }

            // Decks are keyed by ExplosiveRID in the same shared set.
            foreach (HoleLoadingDeck deck in _Decks)
            {
                string grid = deck.ExplosiveRID;
                if (gridToConsumptionCount.Contains(grid))
                {
                    deck.UpdateConsumption(consumption, 0);
                }
                else
                {
                    deck.UpdateConsumption(consumption, 1);
                    gridToConsumptionCount.Add(grid);
                }
            }

            // Cord tracing is added by upline length.
            if (_CordTracing != null)
            {
                consumption.Add(_CordTracing, GetUplineLength(), RMConsumptionType.ISLength, false, 1, null, 0);
            }

        } //UpdateComsumption

        /// <summary>
        /// For each segment with an active table, sets its deck lengths from row 0 of the table.
        /// Segments with no table or an inactive one keep their lengths.
        /// </summary>
        public void MinimiseTableDeckLengths()
        {
            // SegmentCount is re-read on each pass.
            for (int i = 0; i < SegmentCount; i++)
            {
                GetSegment(i, out int itop, out int ibottom, out int ivar);

                if (i >= _LoadingTables.Count) { continue; }

                if (!_LoadingTables[i].IsActive) { continue; }

                for (int j = itop; j <= ibottom; j++)
                {
                    // Deck j of the segment takes column j - itop of row 0.
                    _Decks[j].Length = _LoadingTables[i][0][j - itop];
                }
            }

        } //MinimiseTableDecks

        public void UpdateProductLength()
        {
            foreach (InitiationPoint p in _InitPoints)
            {
                p.UpdateProductLength();
            }

        } //UpdateProductLength

        /// <summary>
        /// Removes segments and flags all decks as to be used for one continuous table
        /// </summary>
        public void RemoveSegments()
        {
            // Clears every strata value and keeps only the bottom-most variable flag, found by
            // scanning from the bottom, giving one segment with one table.
            bool foundVar = false;
            for (int i = _Decks.Count - 1; i >= 0; i--)
            {
                _Decks[i].Strata = 0;

                if (_Decks[i].Variable)
                {
                    if (foundVar)
                    {
                        _Decks[i]._Variable = false;
                    }
                    else
                    {
                        foundVar = true;
                    }
                }
            }

            // The tables collapse to a single blank table for the single segment.
            _LoadingTables.Clear();
            AddLoadingTable(0);

        } //RemoveSegments

        /// <summary>
        /// Searches the loading for explosive decks of a length less than "minLength"
        /// these are then deleted.
        /// </summary>
        /// <param name="minLength"></param>
        public void RemoveShortDecks(double minLength)
        {
            // Walks bottom-up; deck 0 is never removed. Decks are removed directly rather than
            // through DeleteDeck, and the removed length goes to a neighbour.
            for (int i = NumDecks - 1; i > 0; i--)
            {
                if (Decks[i].Length < minLength)
                {
                    HoleLoadingDeck deck = Decks[i];
                    int itop, ibottom, iseg;
                    GetSegmentFromIndex(i, out itop, out ibottom, out iseg);

                    // A removed variable deck passes its flag to the segment's bottom deck, or to
                    // the deck above when it was the bottom deck itself.
                    if (itop != ibottom) // check for one deck segment
                    {
                        if (deck.Variable)
                        {
                            if (i < ibottom)
                            {
                                Decks[ibottom]._Variable = true;
                            }
                            else
                            {
                                Decks[i - 1]._Variable = true;
                            }
                        }
                    }

                    // A removed segment head passes its strata number to the next deck down, so
                    // the boundary survives.
                    if (i < ibottom)
                    {
                        if (deck.Strata > 0)
                        {
                            Decks[i + 1].Strata = deck.Strata;
                        }
                    }

                    // After removal, index i holds the deck that was below.
                    Decks.RemoveAt(i);

                    // The length goes to the deck above, unless that deck is non-explosive and the
                    // removed deck was not the segment bottom, in which case it goes to the deck
                    // now at i. Example: [A, air, short, B] in one segment gives the short deck's
                    // length to B.
                    int iabove = i - 1;
                    if (iabove != ibottom - 1)
                    {
                        if (Decks[iabove].IsNonExplosive)
                            iabove = i;
                    }

                    // LengthSetter runs the deck's own length handling before its weight is
                    // recomputed.
                    Decks[iabove].LengthSetter = Decks[iabove].Length + deck.Length;
                    Decks[iabove].UpdateDeckWeightNitems();

                }
            }

            UpdatePositions();

        }//RemoveShortDecks

        /// <summary>
        /// True when any deck, deck 0 included, carries a positive strata number.
        /// </summary>
        public void SetIsStrataLoading()
        {
            _IsStrataLoading = _Decks.Any(d => d.Strata > 0);

        } //SetIsStrataLoading

        /// <summary>
        /// Always flattens to one segment first, then, when forced or enabled in the design data,
        /// merges each Standard deck into the next deck when both hold the same explosive object
        /// with loading factors within 0.1.
        /// </summary>
        public void ConcatenateDecks(bool force)
        {
            // Read from UsePillowDecks, defaulting to true without a context, and used below to
            // decide whether pillow decks are skipped.
            var mergeLikeDecks = BlastContext.Context?.BaseDesignData?.UsePillowDecks ?? true;

            // RemoveSegments runs even when merging is then skipped.
            RemoveSegments();
            if (!force && BlastContext.Context?.BaseDesignData?.MergeLikeDecks != true)
            {
                return;
            }

            // i only advances when no merge happens, so a merged deck can merge again with the one
            // below it.
            for (int i = 0; i < _Decks.Count - 1;)
            {
                HoleLoadingDeck deck1 = _Decks[i];
                // The deck below must not be BackFill.
                if (deck1.Explosive == _Decks[i + 1].Explosive
                    && Math.Abs(deck1.LoadingFactor - _Decks[i + 1].LoadingFactor) < 0.1
                    && deck1.DeckType == HoleDeckType.Standard
                    && _Decks[i + 1].DeckType != HoleDeckType.BackFill)
                {
                    if (_Decks[i + 1].DeckType == HoleDeckType.Pillow && mergeLikeDecks)
                    {
                        i++;
                        continue;  // Skip pillow decks - don't merge
                    }

                    if (_CordTracing != null && deck1.Upline != _Decks[i + 1].Upline)
                    {
                        // don't merge cord tracing with non tracing
                        i++;
                        continue;
                    }

                    // Length of the deck about to be removed.
                    double len = deck1.Length;

                    // check for InitPts to change deckInx
                    for (int j = 0; j < NumInitPoints; j++)
                    {
                        // Points on the removed deck move to the deck below; DeleteDeck then
                        // shifts every point below idx up one, so they land on the merged deck at
                        // index i.
                        if (_InitPoints[j].DeckInx == i)
                        {
                            if (_InitPoints[j].DeckInx < _Decks.Count - 1)
                            {
                                _InitPoints[j].DeckInx = _InitPoints[j].DeckInx + 1;
                            }
                            else if (_InitPoints[j].DeckInx > 0)
                            {
                                _InitPoints[j].DeckInx = _InitPoints[j].DeckInx - 1;
                            }
                        }
                    }

                    // DeleteDeck gives the removed length to the segment's variable deck; the
                    // lines below give it to the merged deck instead.
                    HoleLoadingDeck varyDeck = DeleteDeck(deck1);

                    // The removed deck's limits are read from the detached object, which still
                    // holds them.
                    double deckMinLimit = deck1.MinLimit, deckMaxLimit = deck1.MaxLimit;
                    bool deckAutoLimit = deck1.AutoLimit;

                    // Ensure that the one we merge onto is variable
                    // can't use SetNotVariable as it can raise an exception
                    if (deck1.Variable && !_Decks[i].Variable)
                    {
                        // Keeps a variable flag in the single segment when the removed deck held
                        // it.
                        _Decks[i].Variable = true;
                    }

                    // varyDeck is null for Actual loadings, so the length transfer and limit merge
                    // are skipped there.
                    if (varyDeck != null)
                    {
                        deck1 = _Decks[i]; // to make sure we work with correct factors etc
                        double deck1Length = deck1.Length;
                        // The merged deck gains the removed length and the variable deck gives it
                        // back, undoing DeleteDeck's transfer.
                        deck1._Length = deck1._Length + len;
                        deck1.UpdateDeckWeightNitems();
                        // When the merged deck is itself the variable deck, the two steps cancel
                        // out.
                        varyDeck._Length = varyDeck._Length - len;
                        varyDeck.UpdateDeckWeightNitems();

                        // Configure limits
                        if (deck1.MinLimit >= 0 && deckMinLimit >= 0 && !deckAutoLimit && !deck1.AutoLimit)
                        {
                            // Negative limits mean unset. Both manual: limits add. Example:
                            // minimums 2 and 1.5 give 3.5.
                            deck1.MinLimit = deck1.MinLimit + deckMinLimit;
                        }
                        else if (deck1.MinLimit >= 0 && !deck1.AutoLimit && (deckMinLimit < 0 || deckAutoLimit))
                        {
                            // Only the surviving deck has a manual minimum: it grows by the
                            // absorbed length.
                            deck1.MinLimit = deck1.MinLimit + len;
                        }
                        else if (deck1.MinLimit < 0 || deck1.AutoLimit)
                        {
                            // Only the removed deck had a manual minimum: the surviving deck's
                            // original length plus that minimum.
                            if (deckMinLimit >= 0 && !deckAutoLimit)
                            {
                                deck1.MinLimit = deck1Length + deckMinLimit;
                            }
                        }

                        if (deck1.MaxLimit >= 0 && deckMaxLimit >= 0 && !deckAutoLimit && !deck1.AutoLimit)
                        {
                            deck1.MaxLimit = deck1.MaxLimit + deckMaxLimit;
                        }
                        else if (deck1.MaxLimit >= 0 && !deck1.AutoLimit && (deckMaxLimit < 0 || deckAutoLimit))
                        {
                            deck1.MaxLimit = deck1.MaxLimit + len;
                        }
                        else if (deck1.MaxLimit < 0 || deck1.AutoLimit)
                        {
                            if (deckMaxLimit >= 0 && !deckAutoLimit)
                            {
                                deck1.MaxLimit = deck1Length + deckMaxLimit;
                            }
                        }

                        // The result is auto-limited only when both decks were.
                        deck1.AutoLimit = (deck1.AutoLimit && deckAutoLimit);
                    }
                }
                else
                {
                    i++;
                }
            }

            // Restacks positions, then recomputes the auto-limits for the new deck layout.
            UpdatePositions();
            ConfirmLimits();

        } // ConcatenateDecks

        /// <summary>
        /// 0 is the bottom deck; out-of-range values throw from the list indexer.
        /// </summary>
        public HoleLoadingDeck DecksFromBottom(int ideck)
        {
            return (Decks[Decks.Count - ideck - 1]);

        } //DecksFromBottom

        /// <summary>
        /// Skips a single backfill deck at the bottom only.
        /// </summary>
        public HoleLoadingDeck GetDeckFromBottomSkipBackfill(int ideck)
        {
            if (Decks[Decks.Count - 1].IsBackFill)
                return DecksFromBottom(ideck + 1);

            return DecksFromBottom(ideck);
        }

        /// <summary>
        /// Counts non-stemming decks from the bottom, 1-based, and returns the matching deck.
        /// Example: [stem, A, air, B] with air counted as stemming gives 1 = B and 2 = A. Returns
        /// null for 0 or when fewer decks exist.
        /// </summary>
        public HoleLoadingDeck GetExplosiveDeck(int deck)
        {
            int i = _Decks.Count - 1;
            int explosiveCount = 0;

            // Finds the bottom-most non-stemming deck as number 1.
            while (i >= 0 && _Decks[i].Explosive.Stemming)
            {
                i--;
            }

            if (i < 0) { return null; }

            explosiveCount++;

            if (explosiveCount == deck)
            {
                return Decks[i];
            }

            i--;

            // Each pass skips stemming upward and counts the next non-stemming deck.
            while (explosiveCount < deck)
            {
                while (i >= 0 && _Decks[i].Explosive.Stemming)
                {
                    i--;
                }

                if (i < 0) { return null; }

                explosiveCount++;
                if (explosiveCount == deck)
                {
                    return Decks[i];
                }

                i--;
            }

            return null;

        } //GetExplosiveDeck

        /// <summary>
        /// Finds the first point, in list order, inside the charge column around ideck, bounded by
        /// the stemming decks above and below it. Example: [stem 0–3, A 3–10, stem 10–12, B 12–20]
        /// with ideck 1 accepts depths 0 to 12. Returns -1 when none is found.
        /// </summary>
        public int GetDeckInitPt(int ideck)
        {
            int i = ideck;
            // The walk stops on the bounding stemming deck, whose start becomes the top of the
            // range.
            while (i > 0 && Decks[i].Explosive != null && !Decks[i].Explosive.Stemming)
            {
                i--;
            }

            // When ideck is itself stemming the range is just that deck.
            double secstart = _Decks[i].DeckStart;

            i = ideck;
            // The bottom of the range is likewise the end of the stemming deck below.
            while (i < _Decks.Count - 1 && Decks[i].Explosive != null && !Decks[i].Explosive.Stemming)
            {
                i++;
            }

            double secend = Decks[i].DeckEnd;

            // Returns the index in _InitPoints, not in sorted order.
            for (int j = 0; j < NumInitPoints; j++)
            {
                if (_InitPoints[j].Depth >= secstart && _InitPoints[j].Depth <= secend)
                {
                    return j;
                }
            }

            return -1;

        } //GetDeckInitPt

        /// <summary>
        /// In the order GetSortedInitPoints returns, clamps the first depth to 0 or more and makes
        /// each following depth at least 0.01 beyond the previous one. Example: 5, 5, 5.005 become
        /// 5, 5.01, 5.02.
        /// </summary>
        public void EnforceDepthOrdering()
        {
            IList<InitiationPoint> sorted = GetSortedInitPoints();
            if (sorted.Count > 0)
            {
                if (sorted[0].Depth < 0)
                {
                    sorted[0].Depth = 0;
                }
            }

            // Uses the already adjusted previous depth, so a run of equal depths spreads out in
            // 0.01 steps.
            for (int i = 1; i < sorted.Count; i++)
            {
                if (sorted[i].Depth <= sorted[i - 1].Depth)
                {
                    sorted[i].Depth = sorted[i - 1].Depth + 0.01;
                }
            }
        }

        /// <summary>
        /// Same counting as ContainsIkonDet but sorts only once: positions count every point from
        /// the end, and only an EBS point at position detNum is returned.
        /// </summary>
        public InitiationPoint GetIkonDetByNum(int detNum)
        {
            int i = 1;
            IList<InitiationPoint> sorted = GetSortedInitPoints();
            for (int ic = sorted.Count - 1; ic >= 0; ic--)
            {
                if (sorted[ic].Selector.IsEBS() && detNum == i)
                {
                    return sorted[ic];
                }

                i++;
            }

            return null;

        } //GetIkonDetByNum

        /// <summary>
        /// ID 0 never matches.
        /// </summary>
        public InitiationPoint GetIkonDetById(uint id)
        {
            foreach (InitiationPoint pt in _InitPoints)
            {
                if (pt.IkonID == id && id != 0) { return pt; }
            }

            return null;
        } //GetIkonDetById

        /// <summary>
        /// Counts EBS points, sorting once per iteration through InitPointsByDepth(int).
        /// </summary>
        public int GetNumberIkon()
        {
            int ebsCount = 0;
            for (int i = NumInitPoints - 1; i >= 0; i--)
            {
                if (InitPointsByDepth(i).Selector.IsEBS())
                {
                    ebsCount++;
                }
            }

            return ebsCount;

        } //GetNumberIkon

        // Checks if all decks are the same including non-explosive decks
        private bool SameExplColumn(IList<InitiationPoint> initPts, int FirstDet, int LastDet)
        {
            // Takes the two points' decks in top-to-bottom order. True when both sit on the same
            // explosive deck, or when every deck from one to the other is non-explosive.
            if (initPts == null) { initPts = GetSortedInitPoints(); }
            int firstDeck;
            int secondDeck;

            if (initPts[FirstDet].DeckInx > initPts[LastDet].DeckInx)
            {
                firstDeck = initPts[LastDet].DeckInx;
                secondDeck = initPts[FirstDet].DeckInx;
            }
            else
            {
                firstDeck = initPts[FirstDet].DeckInx;
                secondDeck = initPts[LastDet].DeckInx;
            }

            // Two points on one explosive deck are always in the same column.
            if (firstDeck == secondDeck && !Decks[firstDeck].IsNonExplosive)
            {
                return true;
            }

            // Any explosive deck in the span breaks the column, so two points in different
            // explosive decks are always separate.
            bool sameDecks = true;
            for (int i = firstDeck; i <= secondDeck; i++)
            {
                if (!Decks[i].IsNonExplosive)
                {
                    sameDecks = false;
                }
            }

            return sameDecks;

        } //SameExplColumn

        /// <summary>
        /// Turns off automatic timing for the horizon's points, or all points when ihorizon is
        /// below 1.
        /// </summary>
        public void SetManualFlags(int ihorizon)
        {
            foreach (InitiationPoint pt in _InitPoints)
            {
                if (ihorizon >= 1)
                {
                    if (pt.Horizon != ihorizon) { continue; }
                }

                pt.AutoTime = false;
            }

        } //SetManualFlags

        /// <summary>
        /// Resets decking layout tracker for decks limits.
        /// Should only be used when a structural change is made.
        /// </summary>
        public void ClearLimits()
        {
            // -1 marks a limit as unset, and auto-limiting is switched off for every deck.
            for (int i = Decks.Count - 1; i >= 0; i--)
            {
                Decks[i].AutoLimit = false;
                Decks[i].MinLimit = -1;
                Decks[i].MaxLimit = -1;
            }

        } //ClearLimits

        /// <summary>
        /// Deck limits are confirmed after a verification of the variable and
        /// limit length specs of the decks in a hole.  The tracking of decks
        /// which are limited, auto-limited or limited to product length are
        /// reset according to this verification
        /// </summary>
        public void ConfirmLimits()
        {
            // Tracks, walking up from the bottom, whether a limited deck has been seen since the
            // last unlimited variable deck. Decks with no limits in that zone get auto limits
            // fixed at their current length. Example: top-down [A, V variable, D, B with min 2, C]
            // gives D auto limits equal to its length.
            bool varTop = false;

            // Deck limits are 'confirmed' after a verification of the variable and
            // limit length specs of the decks in a hole.  The tracking of decks
            // which are limited, auto-limited or limited to product length are
            // reset according to this verification.

            for (int i = Decks.Count - 1; i >= 0; i--)
            {
                // Decks auto-limited earlier are reset to unset so they are evaluated again.
                if (Decks[i].AutoLimit)
                {
                    Decks[i].MinLimit = -1;
                    Decks[i].MaxLimit = -1;
                }

                // A set limit, or any value below -1, opens the zone; an unlimited variable deck
                // closes it.
                if (Decks[i].MinLimit >= 0 || Decks[i].MaxLimit >= 0 || Decks[i].MinLimit < -1 || Decks[i].MaxLimit < -1)
                {
                    varTop = true;
                }
                else if (Decks[i].Variable)
                {
                    varTop = false;
                }

                Decks[i].AutoLimit = false;
                // Auto limits freeze the deck at its current length.
                if (Decks[i].MinLimit == -1 && Decks[i].MaxLimit == -1 && varTop)
                {
                    Decks[i].AutoLimit = true;
                    Decks[i].MinLimit = Decks[i].Length;
                    Decks[i].MaxLimit = Decks[i].Length;
                }
            }

            // now turn off any auto limits above the variable decking
            for (int i = 0; i < Decks.Count; i++)
            {
                // From the top, auto limits are removed from decks above the first variable deck.
                if (Decks[i].Variable) { break; }

                if (Decks[i].AutoLimit)
                {
                    Decks[i].AutoLimit = false;
                    Decks[i].MinLimit = -1;
                    Decks[i].MaxLimit = -1;
                }
            }

        } //ConfirmLimits

        /// <summary>
        /// With offsets, each point in the horizon (all when below 1) gets value as an automatic
        /// time, or is unprogrammed. Without offsets, sorted points are grouped into columns by
        /// SameExplColumn: each column starts at the current time, its EBS points step by
        /// |intraDeckInc|, and the next column starts |interDeckInc| later. Example: value 100,
        /// inter -25, intra 5 with two two-point columns gives 100, 105 then 125, 130.
        /// </summary>
        public void SetEBSTimes(double value, bool useOffsets, double interDeckInc, double intraDeckInc,
            int horizon)
        {
            double time;

            // The offset path applies to every point in the horizon, not only EBS ones.
            if (useOffsets == true)
            {
                foreach (InitiationPoint p in _InitPoints)
                {
                    if (horizon >= 1 && horizon != p.Horizon) { continue; }

                    if (value == ISResource.EBS_UNDEF_TIME)
                    {
                        p.ProgramTime = value;
                    }
                    else
                    {
                        p.SetAutoTime(value);
                    }
                }
                return;
            }

            // Without offsets, an undefined value unprograms every point in every horizon.
            if (value == ISResource.EBS_UNDEF_TIME) // un program the delays
            {
                UnProgramEBS();
                return;
            }

            time = value;

            // Column grouping below relies on this sorted order.
            IList<InitiationPoint> fp = GetSortedInitPoints();


            // A negative inter-deck increment walks the sorted list from its start; otherwise from
            // its end.
            if (interDeckInc < 0)
            {
                int colstart = 0;
                int colend;

                // A column starts at an EBS point; non-EBS points before it are skipped.
                while (colstart < fp.Count)
                {
                    colend = colstart;
                    colend++;

                    // Points at non-EBS starts are skipped and the search moves to the next point.
                    if (!fp[colstart].Selector.IsEBS())
                    {
                        colstart = colend;
                        continue;
                    }

                    int fin = colstart;

                    // The column extends while each candidate is in the same column as its first
                    // point; fin records the last EBS point in it.
                    while (colend < fp.Count && SameExplColumn(fp, colstart, colend))
                    {
                        if (fp[colend].Selector.IsEBS())
                            fin = colend;

                        colend++;
                    }

                    // program this column
                    double thistime = time;
                    // The sign of the intra-deck increment picks the direction through the column;
                    // the step is always its magnitude.
                    if (intraDeckInc < 0)
                    {
                        // go from top to bottom
                        for (int i = colstart; i <= fin; i++)
                        {
                            if (!fp[i].Selector.IsEBS())
                                continue;

                            fp[i].ProgramTime = thistime;
                            thistime += Math.Abs(intraDeckInc);
                        }
                    }
                    else // go from bottom to top
                    {
                        for (int i = fin; i >= colstart; i--)
                        {
                            if (!fp[i].Selector.IsEBS())
                                continue;

                            fp[i].ProgramTime = thistime;
                            thistime += Math.Abs(intraDeckInc);
                        }
                    }

                    // Only the magnitude of interDeckInc is used, so times always increase from
                    // column to column.
                    time += Math.Abs(interDeckInc);

                    colstart = colend;
                }
            }
            else //interDeckInc is not negative... go from bottom to top
            {
                // Mirror of the loop above, walking the sorted list from the last point backward.
                var colend = fp.Count - 1;
                while (colend > -1)
                {
                    int colstart = colend;
                    colstart--;

                    // find extent of this column
                    if (!fp[colend].Selector.IsEBS())
                    {
                        colend = colstart;
                        continue;
                    }

                    int fin = colend;
                    // Extends the column toward the start of the list while it matches the
                    // column's first point.
                    while (colstart >= 0 && SameExplColumn(fp, colend, colstart))
                    {
                        if (fp[colstart].Selector.IsEBS())
                            fin = colstart;

                        colstart--;
                    }

                    // program this column

                    double thistime = time;
                    if (intraDeckInc < 0)
                    {
                        //go from top to bottom
                        for (int i = fin; i <= colend; i++)
                        {
                            if (!fp[i].Selector.IsEBS())
                                continue;

                            fp[i].ProgramTime = thistime;
                            thistime += Math.Abs(intraDeckInc);
                        }
                    }
                    else // go from bottom to top
                    {
                        for (int i = colend; i >= fin; i--)
                        {
                            if (!fp[i].Selector.IsEBS())
                                continue;

                            fp[i].ProgramTime = thistime;
                            thistime += Math.Abs(intraDeckInc);
                        }
                    }

                    time += Math.Abs(interDeckInc);

                    colend = colstart;
                }
            }

        } //SetEBSTimes

        /// <summary>
        /// Shifts every programmed time in the horizon (0 for all) by value and clamps at 0;
        /// unprogrammed points stay unprogrammed.
        /// </summary>
        public void AddEBSTimes(double value, int ihorizon)
        {
            foreach (InitiationPoint pt in InitPoints)
            {
                if (ihorizon == 0 || ihorizon == pt.Horizon)
                {
                    if (pt.ProgramTime != ISResource.EBS_UNDEF_TIME)
                    {
                        pt.ProgramTime = pt.ProgramTime + value;
                        if (pt.ProgramTime < 0)
                        {
                            pt.ProgramTime = 0;   // can't be negative time
                        }
                    }
                }
            }

        } //AddEBSTimes

        /// <summary>
        /// Add a horizon segment to the current loading
        /// </summary>
        /// <param name="loading"></param>
        /// <param name="iseg"></param>
        private void AddSegment(HoleLoading loading, int iseg)
        {
            // Appends clones of template segment iseg to this loading and extends _Length by their
            // total. The previous bottom deck's DeckEnd must be current, because the new length is
            // computed from it.
            int itop, ibot, ivar;
            loading.GetSegment(iseg, out itop, out ibot, out ivar);

            int lastDeck = Decks.Count - 1;
            int start = NumDecks;
            var len = 0.0d;

            // Cloned decks keep their template strata and variable flags, but take this loading as
            // owner and this hole's diameter.
            for (int i = itop; i <= ibot; i++)
            {
                var deck = (HoleLoadingDeck)loading.Decks[i].Clone();
                deck.Loading = this;
                deck.Diameter = Diameter;
                Decks.Add(deck);
                len += deck.Length;
            }

            // With no decks yet, the length is just the segment's.
            if (lastDeck >= 0)
            {
                _Length = Decks[lastDeck].DeckEnd + len;
            }
            else
            {
                _Length = len;
            }

            // add in the init points
            for (int i = 0; i < loading.NumInitPoints; i++)
            {
                // Only the template's points on this segment's decks are copied.
                InitiationPoint ptnew = (InitiationPoint)loading.InitPoints[i].Clone();
                // DeckInx is remapped from template index to new index. Example: template segment
                // 4..6 appended after 3 existing decks maps template deck 5 to deck 4.
                if (ptnew.DeckInx >= itop && ptnew.DeckInx <= ibot)
                {
                    AddInitPt(ptnew, ptnew.DeckInx - itop + start);
                }
            }

            // fix up deckInx after additions
            for (int i = 0; i < Decks.Count; i++)
            {
                // Cloned decks carried their template indices, so all indices are rewritten to
                // list positions.
                Decks[i].DeckInx = i;
            }

        } //AddSegment

        /// <summary>
        /// Interpolates template table itemplate at the depth from this segment's top down to
        /// holeDepth, then sums the trailing stemming lengths of the result into specialOffset.
        /// Returns false, with offset 0, when the table is missing or inactive.
        /// </summary>
        private bool GetSpecialCase2(HoleLoading loading, int iseg, int itemplate, int ivar, int nDecks, double holeDepth, out double specialOffset)
        {
            int itop2, ibot2, ivar2;
            specialOffset = 0;
            double topDepth = 0;

            // Out-of-range or inactive tables leave the layout to the caller's normal path.
            if (itemplate < 0 || itemplate > loading.LoadingTables.Count - 1) { return false; }

            if (!loading.LoadingTables[itemplate].IsActive) { return false; }

            // The template's tables are resized to its segments before interpolating.
            loading.CheckTableDecks();
            GetSegment(iseg, out int itop, out int ibot, out int vardeck);
            // Depth is measured from the start of this segment.
            if (itop > 0) { topDepth = Decks[itop - 1].DeckEnd; }
            double depth = holeDepth - topDepth;

            loading.GetSegment(itemplate, out itop2, out ibot2, out ivar2);

            // The interpolated lengths come back in result, one per deck up to nDecks.
            loading.LoadingTables[itemplate].Interpolate(depth, ivar - itop, nDecks, out double[] result);

            // Walks result from its last entry, pairing result[i] with template deck ibot2 - i.
            // Lengths of stemming decks are summed until the first non-stemming deck with length
            // 0.001 or more; entries below 0.001 are skipped.
            for (int i = result.Length - 1; i >= 0; i--)
            {
                if (result[i] >= 0.001)
                {
                    if (loading.Decks[ibot2 - i].IsStemming)
                    {
                        specialOffset += result[i];
                    }
                    else
                    {
                        break;
                    }
                }
            }

            // Returns true even when no stemming was found, leaving offset 0.
            return true;
        }

        /// <summary>
        /// Sets this loading's segment iseg deck lengths from template table itemplate,
        /// interpolated at the segment's current length. Decks past nDecks become 0, and variable
        /// flags are copied deck by deck from the template segment. Returns false when the table is
        /// missing or inactive.
        /// </summary>
        private bool ApplyLoadingTables(HoleLoading loading, int iseg, int itemplate, int ivar, int nDecks)
        {
            int itop, ibot, ivar2, itop2, ibot2;
            if (itemplate < 0 || itemplate > loading.LoadingTables.Count - 1) { return false; }

            if (!loading.LoadingTables[itemplate].IsActive) { return false; }

            loading.CheckTableDecks();

            // The interpolation key is the summed length of the segment's first nDecks decks.
            double segmentLength = GetSegmentLength(iseg, nDecks);

            // The ivar argument is replaced by this loading's own variable deck index here, and
            // that index is what Interpolate receives.
            GetSegment(iseg, out itop, out ibot, out ivar);
            loading.GetSegment(itemplate, out itop2, out ibot2, out ivar2);

            // Example: a 4-deck segment with nDecks 3 and a table result of [2, 5, 3] gives
            // lengths 2, 5, 3, 0.
            loading.LoadingTables[itemplate].Interpolate(segmentLength, ivar - itop, nDecks, out double[] result);

            // Pads a short result with zeros so every deck in the segment has an entry.
            if (ibot - itop + 1 > result.Length)
            {
                double[] shortResult = result;
                result = new double[ibot - itop + 1];
                shortResult.CopyTo(result, 0);
                for (int i = shortResult.Length; i < result.Length; i++)
                {
                    result[i] = 0;
                }
            }

            // Positions are restacked only within this segment, starting at the end of the deck
            // above.
            var topDepth = 0.0d;
            if (itop > 0) { topDepth = Decks[itop - 1].DeckEnd; }

            // Lengths are written to _Length directly, bypassing length rules, since the table
            // values are final.
            for (int i = itop; i <= ibot; i++)
            {
                if (i < NumDecks)
                {
                    if (i - itop < nDecks)
                    {
                        Decks[i]._Length = result[i - itop];
                    }
                    else
                    {
                        Decks[i]._Length = 0;
                    }
                    Decks[i].DeckStart = topDepth;
                    Decks[i].DeckEnd = topDepth + Decks[i].Length;
                    topDepth = Decks[i].DeckEnd;
                }

                // Variable flags come from the matching template deck, keeping the template's
                // choice of variable deck.
                Decks[i]._Variable = loading.Decks[i - itop + itop2].Variable;
            }

            return true;

        } //ApplyLoadingTables

        /// <summary>
        /// Removes excess length of hole greater than length level aLevel, reduces bottom 
        /// deck length appropriately
        /// </summary>
        /// <param name="aLevel"></param>
        public void Truncate(double aLevel)
        {
            // A level below the current length just extends the hole through the Length setter.
            if (aLevel > _Length)
            {
                Length = aLevel;
                return;
            }

            // Non-positive levels are ignored.
            if (aLevel <= 0)
            {
                return;
            }

            double endDepth;
            int idx = -1;
            endDepth = 0;
            // Finds the first deck extending below aLevel; when none does, the hole already ends
            // at or above it.
            for (int i = 0; i < Decks.Count; i++)
            {
                endDepth = Decks[i].DeckEnd;
                if (Decks[i].DeckEnd > aLevel)
                {
                    idx = i;
                    break;
                }
            }

            // Nothing extends past the level, so there is nothing to cut.
            if (idx == -1) { return; } // at or below trunc length

            // pillow deck - simplify to reduce retainment of tail piece
            if (!Decks[idx].IsStemming && Decks[idx].Variable &&
                 idx < Decks.Count - 1 && Decks[idx + 1].IsPillow && !Decks[idx + 1].IsStemming)
            {
                // pillowed deck - work with it to tidy it up
                double bottomDepthOfVarDeck = aLevel - Decks[idx].DeckStart;
                // A variable deck followed by a pillow shares the remaining depth. Example:
                // variable starting at 10, level 16, pillow 4: 4 > 3, so both become 3. A shorter
                // pillow keeps its length and the variable deck shrinks by the overshoot.
                if (Decks[idx + 1].Length > bottomDepthOfVarDeck / 2.0d)
                {
                    _Decks[idx]._Length = bottomDepthOfVarDeck / 2.0d;
                    _Decks[idx + 1]._Length = bottomDepthOfVarDeck / 2.0d;
                }
                else
                {
                    Decks[idx]._Length -= Decks[idx + 1].DeckEnd - aLevel;
                }

                // Moves idx to the pillow so the trim and removal below act on the pair's lower
                // deck.
                idx++; // sets up for variable decking removal below
                UpdatePositions();
            }
            else if (!Decks[idx].IsStemming && Decks[idx].IsPillow &&
                     idx > 0 && Decks[idx - 1].Variable && !Decks[idx - 1].IsStemming)
            {
                // pillowed deck - work with it to tidy it up
                var bottomDepthOfVarDeck = aLevel - Decks[idx - 1].DeckStart;
                // Same split when the cut lands in the pillow under a variable deck.
                if (Decks[idx].Length > bottomDepthOfVarDeck / 2.0d)
                {
                    _Decks[idx - 1]._Length = bottomDepthOfVarDeck / 2.0d;
                    _Decks[idx]._Length = bottomDepthOfVarDeck / 2.0d;
                }
                else
                {
                    Decks[idx - 1]._Length -= Decks[idx].DeckEnd - aLevel;
                }

                idx++; // sets up for variable decking removal below
                UpdatePositions();
            }

            // only bottom trim required
            if (idx > _Decks.Count - 1)
            {
                // The cut fell below the last deck, so only the hole length changes.
                _Length = aLevel;
                return;
            }

            // reduce length of deck containing maximum
            Decks[idx]._Length = aLevel - Decks[idx].DeckStart;
            // The cut deck now ends exactly at aLevel.
            Decks[idx].UpdateDeckWeightNitems();

            // now remove all decks below, including a variable one
            var carry = true;
            // Every deck below the cut is removed.
            while (Decks.Count > idx + 1)
            {
                // A strata deck below ends the search, since variable decks past it belong to
                // other segments.
                if (carry && Decks[idx + 1].Strata > 0)
                {
                    carry = false;
                }

                // add the length of this deck to the varying deck above if settingup as variable
                if (carry && Decks[idx + 1].Variable)
                {
                    // When the segment's variable deck is among the removed decks, the cut deck
                    // takes the flag so its segment keeps one.
                    Decks[idx]._Variable = true;
                    carry = false;
                }

                _Decks.RemoveAt(idx + 1); //remove  all decks below the level of aLevel
            }

            // remove all inits below Decks[_Decks.Count-1]
            for (int i = InitPoints.Count - 1; i >= 0; i--)
            {
                // Points on removed decks are dropped.
                if (_InitPoints[i].DeckInx > idx)
                {
                    _InitPoints.RemoveAt(i);
                }
            }

            // The hole length is set to the level, then positions are restacked.
            _Length = aLevel;
            UpdatePositions();
            DesignHasChanged();

        } //Truncate

        /// <summary>
        /// Same cut as Truncate, but decks below the level stay in the list at length 0 with air as
        /// their explosive, so deck indices are kept. Reads resources from BlastContext, so a
        /// context must exist.
        /// </summary>
        public void TruncateWithoutDelete(double aLevel)
        {
            if (aLevel > _Length)
            {
                Length = aLevel;
                return;
            }

            if (aLevel <= 0)
            {
                return;
            }

            double endDepth;
            int idx = -1;
            endDepth = 0;
            // Finds the first deck extending past the level, exactly as Truncate does.
            for (int i = 0; i < Decks.Count; i++)
            {
                endDepth = Decks[i].DeckEnd;
                if (Decks[i].DeckEnd > aLevel)
                {
                    idx = i;
                    break;
                }
            }

            if (idx == -1) { return; } // at or below trunc length

            // pillow deck - simplify to reduce retainment of tail piece
            if (!Decks[idx].IsStemming && Decks[idx].Variable &&
                 idx < Decks.Count - 1 && Decks[idx + 1].IsPillow && !Decks[idx + 1].IsStemming)
            {
                // pillowed deck - work with it to tidy it up
                double bottomDepthOfVarDeck = aLevel - Decks[idx].DeckStart;
                if (Decks[idx + 1].Length > bottomDepthOfVarDeck / 2.0d)
                {
                    _Decks[idx]._Length = bottomDepthOfVarDeck / 2.0d;
                    _Decks[idx + 1]._Length = bottomDepthOfVarDeck / 2.0d;
                }
                else
                {
                    Decks[idx]._Length -= Decks[idx + 1].DeckEnd - aLevel;
                }

                idx++; // sets up for variable decking removal below
                UpdatePositions();
            }
            else if (!Decks[idx].IsStemming && Decks[idx].IsPillow &&
                     idx > 0 && Decks[idx - 1].Variable && !Decks[idx - 1].IsStemming)
            {
                // pillowed deck - work with it to tidy it up
                var bottomDepthOfVarDeck = aLevel - Decks[idx - 1].DeckStart;
                if (Decks[idx].Length > bottomDepthOfVarDeck / 2.0d)
                {
                    _Decks[idx - 1]._Length = bottomDepthOfVarDeck / 2.0d;
                    _Decks[idx]._Length = bottomDepthOfVarDeck / 2.0d;
                }
                else
                {
                    Decks[idx - 1]._Length -= Decks[idx].DeckEnd - aLevel;
                }

                idx++; // sets up for variable decking removal below
                UpdatePositions();
            }

            // only bottom trim required
            if (idx > _Decks.Count - 1)
            {
                _Length = aLevel;
                return;
            }

            // reduce length of deck containing maximum
            Decks[idx]._Length = aLevel - Decks[idx].DeckStart;
            // The cut deck now ends at aLevel.
            Decks[idx].UpdateDeckWeightNitems();

            // Zero explosive weight for remaining wet decks
            var carry = true;
            // Decks below are zeroed instead of removed, with the same variable-flag carry as
            // Truncate.
            for (int i = idx + 1; i < Decks.Count; i++)
            {
                if (carry && Decks[i].Strata > 0)
                {
                    carry = false;
                }

                // add the length of this deck to the varying deck above if settingup as variable
                if (carry && Decks[i].Variable)
                {
                    Decks[idx]._Variable = true;
                    carry = false;
                }

                // Zero length plus air keeps the decks as placeholders.
                _Decks[i]._Length = 0.0d;
                _Decks[i].Explosive = (ExplResource)BlastContext.Context.Resources.GetResource(ExplResource.GRID_AIR);
            }

            // Delete all inits below the new bottom of table dive hole
            for (int i = InitPoints.Count - 1; i >= 0; i--)
            {
                // Points below the cut deck are still dropped even though their decks remain.
                if (_InitPoints[i].DeckInx > idx)
                {
                    _InitPoints.RemoveAt(i);
                }
            }

            _Length = aLevel;
            UpdatePositions();
            DesignHasChanged();

        } //TruncateWithoutDelete

        /// <summary>
        /// Merges two loadings together - loading truncated to length aLevel
        /// </summary>
        /// <param name="downToLevel"></param>
        /// <param name="mergeLoading"></param>
        public void MergeLoadings(double downToLevel, HoleLoading mergeLoading)
        {
            // Combines mergeLoading down to downToLevel with this loading's decks below it. A
            // level beyond this hole's length just takes mergeLoading whole.
            if (downToLevel > _Length)
            {
                AssignLoading(mergeLoading);
                ClearTemplate();
                return;
            }

            // Non-positive levels are ignored.
            if (downToLevel <= 0)
            {
                return;
            }

            // Works on a clone so mergeLoading itself is unchanged.
            var merge = (HoleLoading)mergeLoading.Clone();

            // allow inits below depth to be removed
            for (int i = merge.InitPoints.Count - 1; i >= 0; i--)
            {
                // Each template point is passed through FixedCustomDepth before the depth test;
                // points below the level are dropped.
                merge.InitPoints[i].Depth = merge.InitPoints[i].Depth;
                merge.InitPoints[i].FixedCustomDepth();
                if (merge.InitPoints[i].Depth > downToLevel)
                {
                    merge.InitPoints.RemoveAt(i);
                }
            }

            // Cuts the template copy at the level.
            merge.Truncate(downToLevel); // truncate the template

            int idx = -1;
            double endDepth = 0;
            // Finds this loading's deck crossing the level; when none does, the hole ends above it
            // and nothing is appended.
            for (int i = 0; i < Decks.Count; i++)
            {
                endDepth = Decks[i].DeckEnd;
                if (Decks[i].DeckEnd > downToLevel)
                {
                    idx = i;
                    break;
                }
            }

            if (idx == -1) { return; } // at or below append length

            // The crossing deck is cloned and keeps only its part below the level. Example: this
            // deck spans 4–20 and the level is 6, so a piece of length 14 is appended.
            var extremDeck = (HoleLoadingDeck)Decks[idx].Clone();
            // DeckEnd on the clone still holds this loading's position for the deck.
            extremDeck._Length = extremDeck.DeckEnd - downToLevel;
            extremDeck.Loading = merge;
            merge.Decks.Add(extremDeck);

            // Add the remaining decks to the template
            for (int i = idx + 1; i < Decks.Count; i++)
            {
                // AssignLoading later re-clones every deck and sets its owner, so these temporary
                // clones can keep their old owner until then.
                var deck = (HoleLoadingDeck)Decks[i].Clone();
                merge.Decks.Add(deck);
            }

            // The merged loading takes this hole's full length, not the template's.
            merge._Length = _Length; // so truncated template length the design length
            merge.UpdatePositions();

            // Points of this loading below the level are carried over.
            for (int i = 0; i < InitPoints.Count; i++)
            {
                if (InitPoints[i].Depth > downToLevel)
                {
                    var pt = (InitiationPoint)InitPoints[i].Clone();
                    pt.Loading = merge;
                    pt.Depth = pt.Depth;
                    pt.FixedCustomDepth();
                    merge.InitPoints.Add(pt);
                }
            }

            // Truncating and appending can leave two variable decks in one segment; only the
            // bottom one is kept.
            merge.FixupExtraVariableDecks();
            AssignLoading(merge);
            UpdatePositions();

            ClearTemplate();
            DesignHasChanged();

        } //MergeLoadings

        /// <summary>
        /// Number of sorted thresholds at or below f. Example: thresholds [1, 3] give 0 for 0.5, 1
        /// for 2 and 2 for 3.
        /// </summary>
        private int GetSection(List<double> values, double f)
        {
            int res = 0;
            while (res < values.Count && f >= values[res])
            {
                res++;
            }

            return res;

        } //GetSection

        /// <summary>
        /// Returns the first alternate whose rule matches: rcEqual matches values at or below
        /// ProfileValue, rcGreaterThan values above it. Falls back to defaultExpl.
        /// </summary>
        private ExplResource GetAltResource(HoleLoadingDeck deck, double value, ExplResource defaultExpl)
        {
            foreach (ProfileAlternate alt in deck.AlternateRuleLoadings)
            {
                if (alt.Condition == RuleCondition.rcEqual && value <= alt.ProfileValue)
                {
                    return alt.Explosive;
                }
                else if (alt.Condition == RuleCondition.rcGreaterThan && value > alt.ProfileValue)
                {
                    return alt.Explosive;
                }
            }

            return defaultExpl;
        } //GetAltResource

        /// <summary>
        /// value is a 1-based index into the alternates; 0 or out of range returns defaultExpl.
        /// </summary>
        private ExplResource GetAltResource(MwdProfileAlternative alternatives, int value, ExplResource defaultExpl)
        {
            if (value < 1 || value > alternatives.AlternateRuleLoadings.Count)
            {
                return defaultExpl;
            }

            return alternatives.AlternateRuleLoadings[value - 1].Explosive;
        }

        /// <summary>
        /// Splits a deck into sub-decks by a measured profile sampled along it, then chooses each
        /// sub-deck's explosive from the alternatives by profile range. Short sections are merged
        /// away, first below TriggerDist, then below minDeckLength.
        /// </summary>
        public void ApplyMWDRules(MwdProfileAlternative alternative, ILoadingRulesHoleData dataSource, HoleLoadingDeck deck,
            double minDeckLength)
        {
            // 1 determine the break points:
            List<double> checkValues = new List<double>();
            // Distinct profile values become the range break points.
            foreach (ProfileAlternate alt in alternative.AlternateRuleLoadings)
            {
                if (!checkValues.Contains(alt.ProfileValue))
                {
                    checkValues.Add(alt.ProfileValue);
                }
            }

            // GetSection needs ascending break points.
            checkValues.Sort();

            // 2 divide up the initial deck into 'sections'
            const double delturb = 0.01;
            // Sections are runs along the deck, positions measured from the deck start, each with
            // one range index.
            var sections = new List<DeckSection>();

            // Merges neighbouring sections that share the same range
            void MergeHighestRanges()
            {
                // Walks from the last section up, joining each run of neighbours with the same
                // range into one section.
                int range = sections[sections.Count - 1].range;
                int last = sections.Count - 1;
                for (int i = sections.Count - 2; i >= 0; i--)
                {
                    if (sections[i].range == range)
                    {
                        sections[i].endpos = sections[last].endpos;
                        for (int j = last; j > i; j--)
                        {
                            sections.RemoveAt(j);
                        }
                    }

                    range = sections[i].range;
                    last = i;
                }
            }

            // The first section starts as the whole deck, with its range taken just below the deck
            // top.
            var aSection = new DeckSection
            {
                startpos = 0,
                endpos = deck._Length,
                range = GetSection(checkValues, dataSource.GetProfile((deck.DeckStart + delturb)))
            };

            sections.Add(aSection);

            // Sampling starts delturb into the deck, so the first sample is not read exactly on
            // the deck boundary.
            double delta = delturb;
            while (delta < deck.Length)
            {
                // Profile is read at absolute depth: deck start plus offset.
                double val = dataSource.GetProfile(deck.DeckStart + delta);
                int sec = GetSection(checkValues, val);
                // A change of range closes the current section at delta and opens a new one to the
                // deck end.
                if (sec != aSection.range)
                {
                    DeckSection nextSection = new DeckSection
                    {
                        startpos = delta,
                        endpos = aSection.endpos,
                        range = sec
                    };

                    // DeckSection is a class, so changing aSection changes the entry already in
                    // the list.
                    aSection.endpos = delta;
                    aSection = nextSection;
                    sections.Add(nextSection);
                }

                // Steps by PROFILE_INC until the deck length is reached.
                delta += PROFILE_INC;
            }

            // Each pass fixes one short section, then starts again from a fresh sort.
            bool keepMerging = false;

            // 3 sort sections by thickness, order smallest to largest
            do
            {
                // Sections are visited smallest first, by thickness.
                int[] sort = Enumerable.Range(0, sections.Count).ToArray();
                Array.Sort(sort, (a, b) => sections[a].thickness.CompareTo(sections[b].thickness));

                keepMerging = false;

                for (int c = 0; c < sort.Length; c++)
                {
                    int i = sort[c];
                    var section = sections[i];
                    // A section thinner than TriggerDist is absorbed; one section alone is kept.
                    if (section.endpos - section.startpos < alternative.TriggerDist && sections.Count > 1)
                    {
                        // The top section takes the range below it, and the bottom section takes
                        // the range above it.
                        if (i == 0)
                        {
                            sections[i].range = sections[i + 1].range;
                        }
                        else if (i == sort.Length - 1)
                        {
                            // sort.Length equals sections.Count, so this is the bottom section.
                            sections[i].range = sections[i - 1].range;
                        }
                        else
                        {
                            // add overage to the one above - bust in two approx
                            double newsectionheight = (sections[i].endpos + sections[i].startpos) / 2d;
                            // An interior short section is halved: the upper half takes the range
                            // above and the lower half the range below. Example: sections [0–2 r0,
                            // 2–2.3 r1, 2.3–6 r0] with TriggerDist 0.5 split at 2.15, both halves
                            // become r0, and merging leaves one section 0–6 r0.
                            sections[i].range = sections[i - 1].range;
                            sections.Insert(i + 1, new DeckSection
                            {
                                range = sections[i + 1].range,
                                startpos = newsectionheight,
                                endpos = sections[i].endpos,
                            });
                            sections[i].endpos = newsectionheight;
                        }

                        // Joins neighbours that now share a range, so the list shrinks.
                        MergeHighestRanges();
                        keepMerging = true;
                        break;
                    }
                }
            } while (sections.Count > 1 & keepMerging);

            // we only want one pass here, sorted highest to lowest
            do
            {
                // Same absorption for sections shorter than minDeckLength, visiting the highest
                // ranges first.
                int[] sort = Enumerable.Range(0, sections.Count).ToArray();
                Array.Sort(sort, (a, b) => sections[b].range.CompareTo(sections[a].range));

                keepMerging = false;

                for (int c = 0; c < sort.Length; c++)
                {
                    int i = sort[c];
                    var section = sections[i];
                    // Ranges are compared descending, so high-range short sections are absorbed
                    // first.
                    if (section.endpos - section.startpos < minDeckLength && sections.Count > 1)
                    {
                        if (i == 0)
                        {
                            sections[i].range = sections[i + 1].range;
                        }
                        else if (i == sort.Length - 1)
                        {
                            sections[i].range = sections[i - 1].range;
                        }
                        else
                        {
                            double newsectionheight = (sections[i].endpos + sections[i].startpos) / 2d;
                            sections[i].range = sections[i - 1].range;
                            sections.Insert(i + 1, new DeckSection
                            {
                                range = sections[i + 1].range,
                                startpos = newsectionheight,
                                endpos = sections[i].endpos,
                            });
                            sections[i].endpos = newsectionheight;
                        }

                        MergeHighestRanges();
                        keepMerging = true;
                        break;
                    }
                }
            } while (sections.Count > 1 & keepMerging);

            // 5 set the explosives:
            ExplResource defaultExpl = deck.Explosive;  // remember the old one

            // One section left means no depth split, but the range still chooses the product.
            if (sections.Count == 1) // no depth chnages - we can still driller changes in equal range
            {
                deck.Explosive = GetAltResource(alternative, sections[0].range, defaultExpl);
            }
            else
            {
                // change for depth profile

                // adjust depth profile
                deck._Length = sections[0].endpos;
                // The original deck becomes the first section with its product.
                deck.Explosive = GetAltResource(alternative, sections[0].range, defaultExpl);

                // Sections are inserted in reverse right below the original deck, so they end up
                // in depth order.
                for (int i = sections.Count - 1; i > 0; i--)
                {
                    var deck2 = new HoleLoadingDeck(this);
                    deck2._Length = sections[i].endpos - sections[i].startpos;
                    deck2.Explosive = GetAltResource(alternative, sections[i].range, defaultExpl);
                    deck2.DeckType = HoleDeckType.Standard;
                    // Insert relies on deck.DeckInx being current.
                    Decks.Insert(deck.DeckInx + 1, deck2);
                }

                // Restacks positions once all new decks are in.
                UpdatePositions();
            }
        } //ApplyMWDRules

        /// <summary>
        /// A value that falls inside range irange: below the first threshold, above the last, or
        /// the midpoint between neighbours. Example: thresholds [10, 20, 40] with irange 2 give 30.
        /// </summary>
        private double GetTestValue(List<double> checkValues, int irange)
        {
            if (irange == 0)
            {
                return checkValues[0] - 1;
            }

            if (irange >= checkValues.Count)
            {
                return checkValues[checkValues.Count - 1] + 1;
            }

            return (checkValues[irange - 1] + checkValues[irange]) / 2;

        } //GetTestValue

        /// <summary>
        /// Keeps only the bottom-most variable deck in each segment.
        /// </summary>
        private void FixupExtraVariableDecks()
        {
            // Added in version 0.4.4r5.  Following the mergeloading method, there could be two varying
            // decks in a segment.
            int idx = 0;

            // Moves segment by segment, jumping past each segment's bottom deck.
            while (idx < NumDecks)
            {
                GetSegmentFromIndex(idx, out int itop, out int ibottom, out int ivar);

                // Records the first variable deck met walking up, which is the bottom-most one;
                // later ones are cleared.
                int vcount = -1;
                for (int i = ibottom; i >= itop; i--)
                {
                    if (Decks[i].Variable)
                    {
                        if (vcount == -1)
                        {
                            vcount = i;
                        }
                        else
                        {
                            Decks[i]._Variable = false;
                        }
                    }
                }

                idx = ibottom + 1;
            }

        } //FixupExtraVariableDecks

        /// <summary>
        /// When the segment's variable deck has a target powder factor, works out the charge length
        /// that factor needs over the segment's rock volume. The extra length is handed to
        /// neighbouring non-explosive decks and the deck is marked PFAdjusted.
        /// </summary>
        private void CheckTargetPF(int iseg, ILoadingRulesHoleData dataSource)
        {

            // Only the segment's variable deck is checked.
            GetSegment(iseg, out int itop, out int ibottom, out int vardeck);
            HoleLoadingDeck decktoUse = _Decks[vardeck];
            // A target below 0.001 means no target is set.
            if (decktoUse.TargetPF < 0.001 || decktoUse.IsNonExplosive) { return; }

            if (dataSource == null) { return; }

            // Without a weight per unit length, no charge length can be derived.
            double kgspmetre = decktoUse.KGSperMetre;
            if (kgspmetre == 0) { return; }

            // Volume spans the whole segment, from its top deck's start to its bottom deck's end.
            double depthTop = _Decks[itop].DeckStart;
            double depthBottom = _Decks[ibottom].DeckEnd;

            double burden = dataSource.Burden;
            double spacing = dataSource.Spacing;

            // Horizon areas at both ends feed a trapezoidal volume estimate.
            double areaTop = dataSource.HorizonArea(depthTop);       // m2
            double areaBottom = dataSource.HorizonArea(depthBottom); // m2

            double angle = dataSource.Angle;

            // Average of the two areas times the segment height times cos(angle); Math.Cos takes
            // radians.
            double volume = Math.Cos(angle) * (depthBottom - depthTop) * (areaTop + areaBottom) / 2;

            // pfMass is a length: TargetPF * volume / KGSperMetre. Example: 0.8 * 100 / 20 = 4.
            double pfMass = (decktoUse.TargetPF * volume) / kgspmetre;
            if (pfMass > decktoUse.Length) { return; }

            // Continuing the example, a 6 long deck leaves a reduction of 2.
            double reduction = decktoUse.Length - pfMass;

            // Non-explosive decks on both sides share the reduction equally, 1 each in the
            // example.
            if (vardeck > itop && vardeck < ibottom && _Decks[vardeck - 1].IsNonExplosive && _Decks[vardeck + 1].IsNonExplosive)
            {
                _Decks[vardeck + 1].Length += reduction / 2;
                _Decks[vardeck - 1].Length += reduction / 2;
                _Decks[vardeck].PFAdjusted = true;  // Note charge has been modified so should not recalc
            }
            else if (vardeck == itop && _Decks[vardeck + 1].IsNonExplosive)
            {
                // At the segment top only the deck below can take the reduction.
                _Decks[vardeck + 1].Length += reduction;
                _Decks[vardeck].PFAdjusted = true;  // Note charge has been modified so should not recalc
            }
            else if (vardeck == ibottom && _Decks[vardeck - 1].IsNonExplosive)
            {
                // At the segment bottom only the deck above can take it.
                _Decks[vardeck - 1].Length += reduction;
                _Decks[vardeck].PFAdjusted = true;  // Note charge has been modified so should not recalc
            }
        } //CheckTargetPF

        /// <summary>
        /// Carries out loading as set by charging rules. Template must be given with
        /// length as modal loading.  Modifies Hole taking modal length, splitting charge etc
        /// </summary>
        /// <param name="loading"></param>
        /// <param name="dataSource"></param>
        /// <param name="zeroTolerance"></param>
        public void AssignTemplate(HoleLoading loading,
            ILoadingRulesHoleData dataSource, double zeroTolerance, bool noEBSClear = false)
        {
            // With no hole data the template is copied as it stands, with no intercepts, lengths
            // or backfill applied.
            if (dataSource == null) // just assign template
            {
                AssignData(loading);
                ClearTemplate();
                _ManualEdit = false;
                _Inconsistent = false;
                return;
            }

            // The hole's current length is the target the template is fitted to.
            double holeLength = Length;
            double modelLength = Length;
            // Backfill is cut off the target here and added back as decks at the end.
            double backFill = dataSource.Backfill;
            double last = 0.0;
            double next = -1;
            bool hasIntercept = false;
            var intercepts = new double[CDDefinitions.MAX_STRATA];

            // Backfill is capped at the hole length.
            if (backFill > holeLength)
            {
                backFill = holeLength;
            }

            // Decks are fitted to the hole without the backfill.
            holeLength -= backFill;  // We will add the backfill on later

            // Clear leaves no decks; AddSegment below refills them.
            Clear();
            Length = 0;
            FirstIntercept = loading.FirstIntercept;
            CollarTieUp = loading.CollarTieUp;
            UseUplines = loading.UseUplines;
            CordTracing = loading.CordTracing;

            // Intercepts are read 1-based from the data source.
            double intVal = 0.0;
            for (int i = 0; i < CDDefinitions.MAX_STRATA; i++)
            {
                intVal = dataSource.GetIntercept(i + 1);

                // A zero or negative intercept after a positive one becomes 1000.0. Example: [3,
                // 8, 0, 0] becomes [3, 8, 1000, 1000].
                if (i > 0 && intVal <= 0.0 && intercepts[i - 1] > 0.0) // set intercets after firstblast intercetps >= 1
                {
                    intercepts[i] = 1000.0;
                }
                else
                {
                    intercepts[i] = intVal;
                }
            }

            // Backward pass making intercepts non-decreasing by pulling earlier values down.
            // Example: [5, 2] becomes [2, 2].
            for (int i = CDDefinitions.MAX_STRATA - 1; i >= 0; i--)
            {
                if (i > 0 && intercepts[i - 1] > intercepts[i])
                {
                    intercepts[i - 1] = intercepts[i];  // strata must be increasing order
                }

                // The hole has an intercept when any value lies between 0 and the hole length.
                if (intercepts[i] <= modelLength && intercepts[i] >= 0)
                {
                    hasIntercept = true;
                }
            }

            // A template with no strata fills the whole hole with its segment 0.
            if (loading.StrataCount == 0) // apply directly to fist interceot depending on loadingtable
            {
                AddSegment(loading, 0);
                GetSegment(0, out int itop2, out int ibot2, out int ivar2);
                // Stretches the appended segment to the hole length before applying the table.
                SetLengthNoDelete(holeLength);
                // The table lays out the lengths for the new length.
                ApplyLoadingTables(loading, 0, 0, ivar2, ibot2 - itop2 + 1);
                // Decks below the tolerance are removed.
                DeleteZeroDecks(zeroTolerance);
            }
            else
            {
                int ihor;
                // The first non-negative intercept is where segment work can start.
                for (ihor = 0; ihor < CDDefinitions.MAX_STRATA; ihor++)
                {
                    if (intercepts[ihor] >= 0) { break; }
                }

                // Horizons before the template's first intercept are skipped.
                while (ihor < CDDefinitions.MAX_STRATA - 1 && ihor < loading.FirstIntercept - 1)
                {
                    ihor++;
                }

                // Template segment matching horizon ihor; FirstIntercept at ihor + 1 gives segment
                // 0.
                int segTo = ihor - loading.FirstIntercept + 1;

                // A valid horizon and template segment are needed; otherwise the else branch uses
                // the last template segment.
                if (!(ihor > CDDefinitions.MAX_STRATA - 1 || segTo > loading.SegmentCount - 1))
                {
                    do
                    {
                        // last keeps the previous boundary; it is not used further in this method.
                        if (next > 0) { last = next; }

                        // The next boundary is the intercept while more template segments remain
                        // and the value is below 999, so the 1000.0 markers are not used as
                        // boundaries.
                        if (ihor < CDDefinitions.MAX_STRATA && segTo < loading.SegmentCount - 1
                            && intercepts[ihor] < 999)
                        {
                            next = intercepts[ihor];
                        }
                        else if (segTo < loading.SegmentCount - 1)
                        {
                            // More template segments remain but there is no usable intercept, so
                            // the boundary is pushed BUFFER_DIST past the hole length and the
                            // Truncate below cuts it back.
                            next = holeLength + BUFFER_DIST;   // not enough loading tables continue at bottomdeck
                        }
                        else
                        {
                            // The last template segment ends at the hole length.
                            next = holeLength;
                        }

                        // Each pass appends one template segment and stretches it to the next
                        // boundary.
                        AddSegment(loading, segTo);
                        // The segment just appended is the last one.
                        GetSegment(SegmentCount - 1, out int itop, out int ibottom, out int ivar);
                        // Starts from the bottom deck's length.
                        var segmentDepth = Decks[ibottom].Length;

                        // Special case if the hole depth is too deep for table - affected profiles or segments
                        bool loadingTablePresent = (segTo >= 0 && segTo <= loading.LoadingTables.Count - 1
                            && loading.LoadingTables[segTo].IsActive);

                        // With more than two decks in the segment and stemming at its bottom, the
                        // length of the bottom stemming run is worked out, either by summing the
                        // decks or from the table through GetSpecialCase2.
                        if ((ibottom - itop > 1) && (!Decks[ibottom].Variable | loadingTablePresent)
                            && Decks[ibottom].IsStemming)
                        {
                            // Walks up while the decks are stemming, summing their lengths into
                            // segmentDepth.
                            int itop2 = ibottom;
                            while (itop2 > itop && (!Decks[itop2 - 1].Variable | loadingTablePresent)
                                               && Decks[itop2 - 1].IsStemming)
                            {
                                itop2--;
                                segmentDepth += Decks[itop2].Length;
                            }

                            // When the table applies, its interpolated bottom stemming replaces
                            // the summed length.
                            if (GetSpecialCase2(loading, SegmentCount - 1, segTo, ivar, itop2 - itop, next, out double specialbottomStemming))
                            {
                                segmentDepth = specialbottomStemming;
                            }
                        }

                        // When the boundary lies deeper than the hole plus the bottom stemming,
                        // the segment is only stretched that far.
                        if ((ibottom - itop > 1) && (!Decks[ibottom].Variable | loadingTablePresent)
                           && Decks[ibottom].IsStemming && next > holeLength + segmentDepth)
                        {
                            // Example: hole 15, bottom stemming 2 and boundary 30 stretch the
                            // segment to 17, then _Length is set back to 15.
                            SetLengthNoDelete(holeLength + segmentDepth);
                            ApplyLoadingTables(loading, SegmentCount - 1, segTo, ivar, ibottom - itop + 1);
                            // _Length is set back directly, leaving the deck lengths from the
                            // table.
                            _Length = holeLength;
                        }
                        else
                        {
                            // Otherwise the segment is stretched to the boundary.
                            SetLengthNoDelete(next);
                            ApplyLoadingTables(loading, SegmentCount - 1, segTo, ivar, ibottom - itop + 1);
                        }

                        // Deal with problem of last interecept at modellength vs base profile on depth
                        if (next > holeLength + 1e-5)
                        {
                            // A boundary past the hole bottom is cut back to the hole length.
                            Truncate(holeLength);
                        }

                        // Moves on to the next template segment and horizon together.
                        segTo++;
                        ihor++;

                    } while (next < holeLength - 1e-5 && segTo <= loading.SegmentCount - 1);
                }
                else
                {
                    // no matching intercept - use the last segment of the template
                    AddSegment(loading, loading.SegmentCount - 1);
                    // The last template segment's table is applied to the whole hole.
                    GetSegment(0, out int itop3, out int ibot3, out int ivar3);
                    SetLengthNoDelete(holeLength);
                    ApplyLoadingTables(loading, 0, loading.SegmentCount - 1, ivar3, ibot3 - itop3 + 1);
                }

                // Decks below the tolerance are removed.
                DeleteZeroDecks(zeroTolerance);
            }

            // Restores the hole length, still without backfill.
            Length = holeLength;

            // Add backfill
            if (backFill > 0)
            {
                // Backfill IDs not found among the resources are blanked, so the single-deck path
                // is used.
                if (BlastContext.Context != null)
                {
                    // CheckResource confirms the backfill ID before it is used.
                    if (!BlastContext.Context.Resources.CheckResource(BlastContext.Context.BaseDesignData.BackfillRID))
                    {
                        BlastContext.Context.BaseDesignData.BackfillRID = "";
                    }

                    if (!BlastContext.Context.Resources.CheckResource(BlastContext.Context.BaseDesignData.AltBackfillRID))
                    {
                        BlastContext.Context.BaseDesignData.AltBackfillRID = "";
                    }
                }

                // A single backfill deck is used unless the hole has an intercept, alternate
                // backfill is on and both IDs are set.
                if (!hasIntercept || BlastContext.Context.BaseDesignData.UseAltBackfill == false ||
                    BlastContext.Context.BaseDesignData.BackfillRID == "" ||
                    BlastContext.Context.BaseDesignData.AltBackfillRID == "")
                {
                    // Add a single deck for backfill
                    AddDeck(NumDecks, HoleDeckType.BackFill);
                    // With a blank backfill ID the deck keeps the product AddDeck gave it.
                    if (BlastContext.Context.BaseDesignData.BackfillRID != "")
                    {
                        Decks[NumDecks - 1].Explosive = BlastContext.Context.Resources.GetResource(BlastContext.Context.BaseDesignData.BackfillRID) as ExplResource;
                    }

                    // The hole is lengthened first, then the backfill deck takes the backfill
                    // length.
                    Length = holeLength + backFill;
                    Decks[NumDecks - 1].Length = backFill;
                }
                else
                {
                    // Add alot more computation as in alternate backfill

                    // Fast forward to the next relevant intercept
                    int inter = 0;
                    // Skips intercepts above the hole bottom.
                    while (inter < CDDefinitions.MAX_STRATA && intercepts[inter] < holeLength && intercepts[inter] > 0)
                    {
                        inter++;
                    }

                    // secStart tracks the top of the next backfill piece.
                    double secStart = holeLength;

                    // Add in the backfill decks
                    while (inter < CDDefinitions.MAX_STRATA && intercepts[inter] < holeLength + backFill &&
                           intercepts[inter] > 0)
                    {
                        // A new backfill deck starts at each intercept inside the backfill zone.
                        AddDeck(NumDecks, HoleDeckType.BackFill);
                        // Pieces alternate by intercept index: even uses BackfillRID, odd uses
                        // AltBackfillRID with deck type CoalBackFill. Example: hole 15, backfill
                        // 5, intercepts [4, 12, 17, 1000]: index 2 gives backfill 15–17, then
                        // index 3 gives alternate 17–20.
                        if (inter % 2 == 0)
                        {
                            Decks[NumDecks - 1].Explosive = BlastContext.Context.Resources.GetResource(BlastContext.Context.BaseDesignData.BackfillRID) as ExplResource;
                        }
                        else
                        {
                            Decks[NumDecks - 1].Explosive = BlastContext.Context.Resources.GetResource(BlastContext.Context.BaseDesignData.AltBackfillRID) as ExplResource;
                            Decks[NumDecks - 1].DeckType = HoleDeckType.CoalBackFill;
                        }

                        // Hole length grows by each piece as it is added.
                        Length += intercepts[inter] - secStart;
                        Decks[NumDecks - 1].Length = intercepts[inter] - secStart;
                        secStart = intercepts[inter];
                        inter++;
                    }

                    // add in the last deck
                    AddDeck(NumDecks, HoleDeckType.BackFill);
                    // The final piece runs to the bottom of the backfill, with its product set by
                    // the same parity rule.
                    if (inter % 2 == 0)
                    {
                        Decks[NumDecks - 1].Explosive = BlastContext.Context.Resources.GetResource(BlastContext.Context.BaseDesignData.BackfillRID) as ExplResource;
                    }
                    else
                    {
                        Decks[NumDecks - 1].Explosive = BlastContext.Context.Resources.GetResource(BlastContext.Context.BaseDesignData.AltBackfillRID) as ExplResource;
                        Decks[NumDecks - 1].DeckType = HoleDeckType.CoalBackFill;
                    }

                    // The final piece is whatever backfill remains after the last intercept.
                    Length += holeLength + backFill - secStart;
                    Decks[NumDecks - 1].Length = holeLength + backFill - secStart;
                }
            }

            // Recomputes weights and positions for the new decks.
            UpdateLoading();

            // EBS times are cleared unless the caller asks to keep them.
            if (!noEBSClear)
            {
                UnProgramEBS();
            }

            DesignHasChanged();

            ClearTemplate();
            _ManualEdit = false;

        } //AssignTemplate

        /// <summary>
        /// Snapshot of deck lengths in top-to-bottom order.
        /// </summary>
        public double[] GetDeckLengths()
        {
            double[] res = new double[Decks.Count];
            for (int i = 0; i < Decks.Count; i++)
            {
                res[i] = Decks[i].Length;
            }

            return res;

        } //GetDeckLengths

        /// <summary>
        /// Clears the template name and manual flag together.
        /// </summary>
        public void ClearManualLoadingFlag()
        {
            ClearTemplate();
            _ManualEdit = false;

        } //ClearManualLoadingFlag

        /// <summary>
        /// Use to force loading into manual state
        /// </summary>
        public void ForceManualEditted()
        {
            // Applies to any loading type, unlike SetManualLoading.
            _ManualEdit = true;
            _TemplateName = StrResources.stManualLoading;

        } //ForceManualEditted

        /// <summary>
        /// Ensures that the loading mode is manually editted (TemplateName = "Manual Loading")
        /// Blackbook tolerates templates to be changed (only strata loadings have templates in
        /// Blackbook); the Blackbook parameter BBLoadingFixed should be set to false, if templates are allowed to
        /// be changed. This forces the hole into manual mode regardless.
        /// </summary>
        /// <param name="force">bool if force </param>
        public void SetManualLoading(bool force = false)
        {
            // An empty hole is not marked manual unless forced; it is just marked as non-template.
            if (IsEmpty && !force)
            {
                // We do NOT want to change the loading if nothing is there
                ClearTemplate();
                _ManualEdit = false;
                return;
            }

            // Only Design loadings are switched to manual loading.
            if (LoadingType == HoleLoadingType.Design)
            {
                _TemplateName = StrResources.stManualLoading;
                _AltTemplateName = "";
                _ManualEdit = true;
                // For strata loadings the bottom deck becomes its segment's variable deck.
                if (_IsStrataLoading)
                {
                    SetVariableDeck(Decks[Decks.Count - 1]);
                }
            }

        }//SetManualLoading

        /// <summary>
        /// Removes the backfill decks at the bottom when their combined length is below tol.
        /// Example: ..., A, BF 0.3, BF 0.1 with tol 0.5 deletes both.
        /// </summary>
        public void RemoveExcessBackfill(double tol)
        {
            // Only runs when the bottom deck is stemming backfill.
            var i = NumDecks - 1;
            if (Decks[i].IsStemming && Decks[i].DeckType == HoleDeckType.BackFill)
            {
                var foundNonBFStemming = false;
                // Walks up through the stemming decks directly above the bottom one; a stemming
                // deck of any other type stops the method.
                while (i > 0 && Decks[i - 1].IsStemming)
                {
                    if (Decks[i - 1].DeckType != HoleDeckType.BackFill)
                    {
                        foundNonBFStemming = true;
                        break;
                    }

                    i--;
                }

                // As soon as we reach non-BF stemming (BOC) we exit the loop and refuse to delete the BF decks
                if (foundNonBFStemming)
                {
                    return;
                }

                // Length from the top of the backfill run to the hole bottom.
                if ((Decks[NumDecks - 1].DeckEnd - Decks[i].DeckStart) < tol)
                {
                    // Deletes bottom-up so each index is still valid when reached.
                    for (int j = NumDecks - 1; j >= i; j--)
                    {
                        DeleteDeck(Decks[j]);
                    }
                }
            }
        }

        /// <summary>
        /// A charge is a run of consecutive explosive decks, or a single empty non-explosive deck
        /// that has an initiator. Example: [stem, A, B, empty deck with initiator, C] gives 3. The
        /// walk matches GetCharges, so its array size fits.
        /// </summary>
        public int NumberOfCharges()
        {
            int idx = 0;
            int count = 0;

            while (idx < _Decks.Count)
            {
                //If deck is explosive or no explosive but have an initiator and are empty then its a charge
                if (!_Decks[idx].IsNonExplosive || (_Decks[idx].HasInitiator() && _Decks[idx].IsEmpty))
                {
                    // idx already points past the charge's first deck.
                    idx++;  // start of charge
                    count++;

                    // Explosive charges swallow the following explosive decks; an initiator-only
                    // deck counts alone.
                    if (!_Decks[idx - 1].IsNonExplosive)
                    {
                        // is a charge
                        while (idx < _Decks.Count && !_Decks[idx].IsNonExplosive) { idx++; }
                    }
                }
                else
                {
                    idx++;
                }
            }

            return count;
        }

        /// <summary>
        /// Builds one ChargeInfo per charge as NumberOfCharges defines it, with deck range, depths,
        /// weight and horizon; the timing fields are reset for later filling.
        /// </summary>
        public ChargeInfo[] GetCharges(double[] intercepts)
        {
            // Horizon for a depth. The number of intercepts examined is 12 or 8 when the
            // 24-intercept feature is off, and the whole array otherwise.
            int GetHorizon(double pt)
            {
                int iInt = intercepts.Length;

                // With only 12 intercepts enabled, 12 are examined.
                if (SPFeatures.Allow12Intercepts && !SPFeatures.Allow24Intercepts)
                {
                    iInt = 12;
                }

                if (!SPFeatures.Allow12Intercepts && !SPFeatures.Allow24Intercepts)
                {
                    iInt = 8;
                }

                // Stays true only when every examined intercept is -1000 or less.
                bool missingInter = true;
                for (int i = 0; i < iInt; i++)
                {
                    if (intercepts[i] > -1000.0d) missingInter = false;

                    // Returns the 1-based index of the first intercept at or below the point
                    // (0.001 tolerance), or of the first one equal to 1000.0.
                    if (pt - 0.001 < intercepts[i] || intercepts[i] == 1000.0)
                    {
                        return i + 1;
                    }
                }

                // Past all intercepts gives iInt + 1; when every intercept is -1000 or less the
                // result is 0.
                if (!missingInter) { return iInt + 1; }

                return 0;
            }

            // Sized by NumberOfCharges, which uses the same charge rule as the walk below.
            ChargeInfo[] charges = new ChargeInfo[NumberOfCharges()];
            for (int i = 0; i < charges.Length; i++)
            {
                charges[i] = new ChargeInfo();
            }

            int station = 0;
            int firstDeck;
            int lastDeck;
            int charge = 0;

            // Walks the decks once, building a charge at each charge start.
            while (station < Decks.Count)
            {
                if (Decks[station].IsNonExplosive)
                {
                    // Non-explosive decks are skipped unless they are empty and carry an
                    // initiator.
                    if (!(Decks[station].HasInitiator() && Decks[station].IsEmpty))
                    {
                        // empty section to be skipped as non explosive
                        station++;
                        continue;
                    }
                }

                // An initiator-only deck is a charge on its own; an explosive deck extends over
                // the explosive decks below it.
                firstDeck = station;
                lastDeck = firstDeck;
                // Only explosive decks extend the charge.
                if (!Decks[station].IsNonExplosive)
                {
                    // include all non explosive sections below charged deck
                    while (lastDeck < Decks.Count - 1 && !Decks[lastDeck + 1].IsNonExplosive) { lastDeck++; }
                }

                charges[charge].FirstDeck = station;
                charges[charge].LastDeck = lastDeck;
                charges[charge].StartDepth = Decks[station].DeckStart;
                charges[charge].EndDepth = Decks[lastDeck].DeckEnd;
                // The horizon comes from the centre of the charge's bottom deck, and only when
                // intercepts are given.
                if (intercepts != null && intercepts.Length != 0)
                {
                    charges[charge].Horizon = GetHorizon(Decks[lastDeck].DeckCentre);
                }

                charges[charge].MidDepth = (charges[charge].EndDepth + charges[charge].StartDepth) / 2.0;

                // Locations are fractions of the hole length, or 0 for a zero-length hole.
                if (Length > 0)
                {
                    charges[charge].MidLocation = charges[charge].MidDepth / Length;
                    charges[charge].TopLocation = charges[charge].StartDepth / Length;
                    charges[charge].BottomLocation = charges[charge].EndDepth / Length;
                }
                else
                {
                    charges[charge].MidLocation = 0;
                    charges[charge].TopLocation = 0;
                    charges[charge].BottomLocation = 0;
                }

                charges[charge].ExplWeight = 0;
                for (int i = station; i <= lastDeck; i++)
                {
                    charges[charge].ExplWeight += Decks[i].ExplWeight();
                }

                // -1 and MAX_FIRING_TIME mark timing fields not yet filled.
                charges[charge].FirstInitPt = -1;
                charges[charge].LastInitPt = -1;
                charges[charge].NomInholeTime = BaseNode.MAX_FIRING_TIME;
                charges[charge].MeanInholeTime = BaseNode.MAX_FIRING_TIME;
                charges[charge].VarianceInholeTime = 0.0;
                charges[charge].Sequence = -1;
                charges[charge].DelayNum = "";

                // Continues after the charge's last deck.
                station = lastDeck + 1;
                charge++;
            }

            return charges;

        } //GetCharges

        /// <summary>
        /// Copies loading, keeping this hole's diameter, grade and GradeRL, then sets each deck's
        /// length from decks. The hole length becomes their sum. Returns silently when the counts
        /// differ.
        /// </summary>
        public void SetLoading(HoleLoading loading, double[] decks)
        {
            // to be called before update loading to get a loading length correct by using resource lengths
            if (loading.NumDecks != decks.Length) { return; }

            // Read before AssignData overwrites them.
            double dia = Diameter, grade = Grade;

            // for the decks.
            // also to keep css trail correct
            // append this with the gradeSetter as well
            var bottomRl = GradeRL;

            // Copies the template's decks, points and settings into this loading.
            AssignData(loading);

            Diameter = dia;
            Grade = grade;
            GradeRL = bottomRl;

            double total = 0;
            // Each deck's length goes through LengthSetter in list order.
            for (int i = 0; i < decks.Length; i++)
            {
                Decks[i].LengthSetter = decks[i];
                total += decks[i];
            }

            // The hole length becomes the sum of the given lengths.
            _Length = total;
            _ManualEdit = false;
            _Inconsistent = false;
            UpdateLoading();

        } //SetLoading

        /// <summary>
        /// True when the bottom deck is stemming and of type BackFill or CoalBackFill.
        /// </summary>
        public bool HasBackFill()
        {
            // check for no decks and empty hole
            if (NumDecks == 0) { return false; }

            // must have stemming
            if (!Decks[NumDecks - 1].IsStemming)
                return false;

            // can't find Air deck
            return (Decks[NumDecks - 1].DeckType == HoleDeckType.BackFill ||
                    Decks[NumDecks - 1].DeckType == HoleDeckType.CoalBackFill);

        } //HasBackFill

        /// <summary>
        /// Deletes stemming backfill decks from the bottom up; deck 0 is never removed.
        /// </summary>
        public void DeleteBackFill()
        {
            // check for no decks and empty hole
            if (NumDecks == 0) { return; }

            // Stops at the first deck that is not stemming backfill.
            for (int i = NumDecks - 1; i > 0 && Decks[i].IsStemming &&
                (Decks[i].DeckType == HoleDeckType.CoalBackFill || Decks[i].DeckType == HoleDeckType.BackFill); i--)
            {
                DeleteDeck(Decks[i]);
            }

        } //DeleteBackFill

        /// <summary>
        /// Adds a backfill deck with explosive determined by the project data setup
        /// Only call with a blast context
        /// </summary>
        /// <param name="backfill"></param>
        /// <param name="backfillRID"></param>
        public void AddBackfill(double backfill, string backfillRID)
        {
            // An empty ID means air.
            if (string.IsNullOrEmpty(backfillRID))
            {
                backfillRID = ExplResource.GRID_AIR;
            }

            ExplResource res = null;
            // Fallback order: the given ID when the resources contain it, then GRID_BACKFILL, then
            // the air resource.
            if (BlastContext.Context.Resources.ContainsGRID(backfillRID))
            {
                res = (ExplResource)BlastContext.Context.Resources.GetResource(backfillRID);
            }
            else
            {
                res = (ExplResource)BlastContext.Context.Resources.GetResource(ExplResource.GRID_BACKFILL);
            }

            // Air is the last fallback when no backfill resource is found.
            if (res == null)
            {
                res = BlastContext.Context.Resources.GetAirResource();
            }

            // Non-positive backfill adds nothing, after the lookups have run.
            if (backfill <= 0) { return; }

            // Appended directly and the hole length extended; UpdateLoading then restacks.
            Decks.Add(new HoleLoadingDeck(this, res, backfill, HoleDeckType.BackFill));
            _Length += backfill;
            UpdateLoading();

        } //AddBackfill

        /// <summary>
        /// Adds a loading (master strata style)
        /// </summary>
        /// <param name="loading"></param>
        /// <param name="decks"></param>
        /// <param name="strata"></param>
        public void AddLoading(HoleLoading loading, double[] decks, int strata)
        {
            // Appends clones of loading's decks with lengths taken from decks by position. The
            // first clone carries strata, so the appended block starts a new segment. decks must
            // have at least as many entries as loading has decks.
            int i = 0;
            foreach (HoleLoadingDeck deck in loading.Decks)
            {
                HoleLoadingDeck d = (HoleLoadingDeck)deck.Clone();
                d.Loading = this;
                d._Length = decks[i];
                // Only the first appended deck carries strata; the rest have 0.
                if (i == 0)
                {
                    d.Strata = strata;
                }
                else
                {
                    d.Strata = 0;
                }

                Decks.Add(d);
                i++;
            }

            // Hole length becomes the sum of all decks, old and new.
            double len = 0.0d;
            foreach (HoleLoadingDeck deck in Decks)
            {
                len += deck.Length;
            }

            _Length = len;

            UpdateLoading();

        } //AddLoading

        /// <summary>
        /// Appends a Standard deck through AddDeck, sets its length, and resets the hole length to
        /// the deck sum.
        /// </summary>
        public void AddAirDeck(double airlength)
        {
            var deck = AddDeck(Decks.Count, HoleDeckType.Standard);
            deck._Length = airlength;

            var len = 0.0d;
            foreach (HoleLoadingDeck aDeck in Decks)
            {
                len += aDeck.Length;
            }

            _Length = len;

            UpdateLoading();

        }//AddAirDeck

        /// <summary>
        /// Sets TargetPF to 0 on variable decks whose segment has an active table, so CheckTargetPF
        /// skips them because its threshold is 0.001.
        /// </summary>
        public void DisablePFOnTables()
        {
            for (int i = 0; i < NumDecks; i++)
            {
                if (_Decks[i].Variable)
                {
                    // Segment index doubles as the table index.
                    int ntable = GetSegment(i);
                    if (ntable > -1 && ntable < LoadingTables.Count)
                    {
                        if (LoadingTables[ntable].IsActive)
                        {
                            _Decks[i].TargetPF = 0;
                        }
                    }
                }
            }

        } //DisablePFOnTables

        /// <summary>
        /// Checks the loading and adds a message for each problem found instead of stopping at the
        /// first; returns false when any message was added. Deck numbers in messages start at 1,
        /// point numbers at 0.
        /// </summary>
        public bool Verify(List<string> messages, string id)
        {
            // 1-based deck counter used in messages.
            int i = 1;
            int numVary = 0;
            int numHor = 0;
            int lastHor = -1;

            bool res = true;
            // Checks each deck's owner, explosive, values, positions and strata.
            foreach (HoleLoadingDeck deck in _Decks)
            {
                if (deck.Loading != this)
                {
                    messages.Add(string.Format("Loading for {0} has invalid deck link {1}", id, i));
                    res = false;
                }

                if (deck.Explosive == null)
                {
                    messages.Add(string.Format("Loading for {0} has null explosive in deck {1}", id, i));
                    res = false;
                }

                if (deck.Weight < 0)
                {
                    messages.Add(string.Format("Loading for {0} has invalid explosive weight in deck {1}", id, i));
                    res = false;
                }

                if (deck.Length < 0)
                {
                    messages.Add(string.Format("Loading for {0} has invalid deck length in deck {1}", id, i));
                    res = false;
                }

                if (deck.NItems < 0)
                {
                    messages.Add(string.Format("Loading for {0} has invalid Nitems in deck {1}", id, i));
                    res = false;
                }

                if (deck.Tolerance <= 0)
                {
                    messages.Add(string.Format("Loading for {0} has invalid tolerance in deck {1}", id, i));
                    res = false;
                }

                if (deck.WeightTolerance <= 0)
                {
                    messages.Add(string.Format("Loading for {0} has invalid weight tolerance in deck {1}", id, i));
                    res = false;
                }

                if (deck.MaxWeight <= 0)
                {
                    messages.Add(string.Format("Loading for {0} has invalid max weight tolerance in deck {1}", id, i));
                    res = false;
                }

                if (deck.LoadingFactor < CDDefinitions.MIN_LOADING_FACTOR &&
                    deck.LoadingFactor > CDDefinitions.MAX_LOADING_FACTOR)
                {
                    messages.Add(string.Format("Loading for {0} has invalid loading factor in deck {1}", id, i));
                    res = false;
                }

                if (deck.Diameter < CDDefinitions.MIN_DIAMETER && deck.Diameter > CDDefinitions.MAX_DIAMETER)
                {
                    messages.Add(string.Format("Loading for {0} has invalid diameter in deck {1}", id, i));
                    res = false;
                }

                if (deck.TargetPF < 0)
                {
                    messages.Add(string.Format("Loading for {0} has invalid target PF in deck {1}", id, i));
                    res = false;
                }

                if (deck.DeckStart < 0 && deck.DeckStart > _Length)
                {
                    messages.Add(string.Format("Loading for {0} has invalid deck start in deck {1}", id, i));
                    res = false;
                }

                if (deck.DeckEnd < deck.DeckStart && deck.DeckEnd > Length)
                {
                    messages.Add(string.Format("Loading for {0} has invalid deck end in deck {1}", id, i));
                    res = false;
                }

                if (deck.DeckInx < 0 && deck.DeckInx >= _Decks.Count)
                {
                    messages.Add(string.Format("Loading for {0} has invalid deck index in deck {1}", id, i));
                    res = false;
                }

                // any strata interscets???
                if (deck.Strata < 0 && deck.Strata > CDDefinitions.MAX_STRATA)
                {
                    messages.Add(string.Format("Loading for {0} has invalid strata id in deck {1}", id, i));
                    res = false;
                }

                // Strata numbers must increase down the hole, and in templates the first must
                // equal FirstIntercept.
                if (deck.Strata > 0)
                {
                    // -1 means no strata deck has been seen yet.
                    if (lastHor == -1)
                    {
                        // must be first intercet in segment 0 - special rule check
                        if (deck.Strata != _FirstIntercept && _LoadingType == HoleLoadingType.Template)
                        {
                            messages.Add(string.Format("Loading for {0} has invalid first strata id in deck {1}", id, i));
                            res = false;
                        }
                    }
                    else if (lastHor > 0 && deck.Strata <= lastHor)
                    {
                        messages.Add(string.Format("Loading for {0} has invalid strata order in deck {1}", id, i));
                        res = false;
                    }

                    lastHor = deck.Strata;
                }

                i++;
                if (deck.Variable) { numVary++; }

                if (deck.Strata > 0) { numHor++; }
            }

            // Actual loadings must have no variable or strata decks. Other types need one variable
            // deck per segment, which is the strata count plus one.
            if (_LoadingType == HoleLoadingType.Actual) // no varying decks or strata intersts
            {
                if (numVary + numHor != 0)
                {
                    messages.Add(string.Format("Loading for {0} has invalid num strata and variable decks for actual loading", id));
                    res = false;
                }
            }
            else
            {
                // Counts every strata deck, deck 0 included.
                if (numVary != numHor + 1)
                {
                    messages.Add(string.Format("Loading for {0} has invalid num strata and variable decks for loading", id));
                    res = false;
                }
            }

            // 0-based point counter used in messages.
            int idx = 0;
            foreach (InitiationPoint pt in _InitPoints)
            {
                if (pt.Loading != this)
                {
                    messages.Add(string.Format("Loading for {0} has invalid deck link {1}", id, idx));
                    res = false;
                }

                if (pt.Selector == null)
                {
                    messages.Add(string.Format("Loading for {0} has null selector in init point {1}", id, idx));
                    res = false;
                }

                if (pt.DLineExt != null && pt.DLineExt.InitiationPt != pt)
                {
                    messages.Add(string.Format("Loading for {0} has invalid extension link in init point {1}", id, idx));
                    res = false;
                }

                // Depths must lie in [0, Length + 0.01).
                if (pt.Depth < 0 || pt.Depth >= Length + 0.01)
                {
                    messages.Add(string.Format("Loading for {0} has invalid depth in init point {1}", id, idx));
                    res = false;
                }

                if (pt.ProgramTime != ISResource.EBS_UNDEF_TIME && !(pt.ProgramTime >= 0))
                {
                    messages.Add(string.Format("Loading for {0} has invalid program time in init point {1}", id, idx));
                    res = false;
                }

                if (pt.Horizon < 0 || pt.Horizon > CDDefinitions.MAX_HORIZONS)
                {
                    messages.Add(string.Format("Loading for {0} has invalid horizon in init point {1}", id, idx));
                    res = false;
                }

                if (pt.Selector != null && pt.ISLengthInx > pt.Selector.Resources.Count - 1)
                {
                    messages.Add(string.Format("Loading for {0} has invalid IS length index in init point {1}", id, idx));
                    res = false;
                }

                if (pt.PrimerCount < 0 || pt.PrimerCount > CDDefinitions.MAX_PRIMERS)
                {
                    messages.Add(string.Format("Loading for {0} has invalid num primers in init point {1}", id, idx));
                    res = false;
                }

                if (pt.DeckInx < 0 && pt.DeckInx >= _Decks.Count)
                {
                    messages.Add(string.Format("Loading for {0} has invalid deck index in init point {1}", id, idx));
                    res = false;
                }

                if (pt.DesignOffset < CDDefinitions.MIN_DESIGN_OFFSET && pt.DesignOffset >= CDDefinitions.MAX_DESIGN_OFFSET)
                {
                    messages.Add(string.Format("Loading for {0} has invalid design offset in init point {1}", id, idx));
                    res = false;
                }
            }

            if (_LoadingFactor < CDDefinitions.MIN_LOADING_FACTOR ||
                _LoadingFactor > CDDefinitions.MAX_LOADING_FACTOR)
            {
                messages.Add(string.Format("Loading for {0} has invalid loading factor {1}", id, _LoadingFactor));
                res = false;
            }

            if (_Diameter < CDDefinitions.MIN_DIAMETER ||
                _Diameter > CDDefinitions.MAX_DIAMETER)
            {
                messages.Add(string.Format("Loading for {0} has invalid diameter {1}", id, _Diameter));
                res = false;
            }

            if (_Grade < -CDDefinitions.MAX_HOLE_LENGTH ||
                _Grade > CDDefinitions.MAX_HOLE_LENGTH)
            {
                messages.Add(string.Format("Loading for {0} has invalid grade {1}", id, _Grade));
                res = false;
            }

            if (_Length < 0 ||
                _Length > CDDefinitions.MAX_HOLE_LENGTH)
            {
                messages.Add(string.Format("Loading for {0} has invalid length {1}", id, _Length));
                res = false;
            }

            if (_FirstIntercept < 1 ||
                _FirstIntercept > CDDefinitions.MAX_INTERCEPTS)
            {
                messages.Add(string.Format("Loading for {0} has invalid first intercept {1}", id, _FirstIntercept));
                res = false;
            }

            // loading checks
            if (_LoadingType == HoleLoadingType.Template)
            {
                // Templates need one table per segment, each sized to its segment's deck count.
                int numSecs = GetSegmentCount();
                if (numSecs != _LoadingTables.Count)
                {
                    messages.Add(string.Format("Loading for {0} has invalid num of loading tables {1}", id, _LoadingTables.Count));
                    res = false;
                }
                else
                {
                    int itab = 0;
                    foreach (HoleLoadingTable table in _LoadingTables)
                    {
                        GetSegment(itab, out int itop, out int ibottom, out int ivar);
                        if (table.NumDecks != ibottom - itop + 1)
                        {
                            messages.Add(string.Format("Loading for {0} has invalid num decks in loading table {1}", id, itab));
                            res = false;
                        }

                        itab++;
                    }
                }
            }

            return res;

        } //Verify

        /// <summary>
        /// Replaces every use of product fromRID: deck explosives when toResource is an
        /// ExplResource, selectors by XRID, and primers by GRID.
        /// </summary>
        public void SwapProducts(string fromRID, BaseResource toResource, RMISSelector selector)
        {
            // Deck swaps only happen when the new resource is an explosive.
            var expl = toResource as ExplResource;
            if (expl != null)
            {
                foreach (var deck in Decks)
                {
                    if (deck.ExplosiveGRID == fromRID)
                    {
                        deck.Explosive = expl;
                    }
                }
            }

            // Each swapped point records a design change.
            foreach (var p in InitPoints)
            {
                if (p.Selector.XRID == fromRID)
                {
                    p.Selector = selector;
                    DesignHasChanged();
                }

                if (p.Primer?.GetGRID() == fromRID)
                {
                    p.Primer = expl;
                    DesignHasChanged();
                }
            }

        } //SwapProducts

        /// <summary>
        /// Slack (hard ground fill) is added or removed from the hole to force the decks and charge to start at
        /// a particular depth
        /// </summary>
        /// <param name="ideck"></param>
        /// <param name="horizon"></param>
        public void ForceHorizon(int ideck, double horizon)
        {
            // Lines up the start of deck ideck with horizon by changing the deck's length. Within
            // 0.01 nothing changes; deck 0 cannot be forced.
            if (ideck < 1) { return; }   // hole cannot be forced to 0

            // Positive when the deck starts below the horizon.
            double hordiff = Decks[ideck].DeckStart - horizon;

            if (Math.Abs(hordiff) < 0.01) return; // it's close enough

            // The deck starts above the horizon: it is shortened by the gap, passing its variable
            // flag up first.
            if (hordiff < 0)
            {
                hordiff = -hordiff;

                // need to remove stemming
                if (Decks[ideck].Variable) { Decks[ideck - 1].Variable = true; } // wind the varying up

                // A deck shorter than the gap is deleted, and the call repeats on whatever deck
                // now sits at ideck.
                if (hordiff > Decks[ideck].Length)
                {
                    DeleteDeck(Decks[ideck]);
                    // After the deletion the next deck down is at index ideck.
                    ForceHorizon(ideck, horizon);      // Re-recurse
                }
                else
                {
                    Decks[ideck].Length -= hordiff;
                }
            }
            else
            {
                // Add stemming by extending varying deck
                Decks[ideck - 1].Variable = true;
                // The deck starts below the horizon: the deck above becomes variable and this deck
                // grows by the gap.
                Decks[ideck].Length += hordiff;
            }

        } //ForceHorizon

        /// <summary>
        /// True when the loading has strata, any of the three rule-applied flags is set, or any
        /// deck uses a packaged explosive.
        /// </summary>
        public bool IsInvalidCosmosRule()
        {
            return !(StrataCount <= 0 && !NonCosmosRuleApplied && !MwdRulesApplied && !SdobRulesApplied) || Decks.Any(y => y.Explosive?.Packaged == true);
        }

        /// <summary>
        /// MemberwiseClone copies scalars and references; the three lists are then deep-cloned and
        /// re-owned so the copy does not share them.
        /// </summary>
        public object Clone()
        {
            // Reference fields other than the lists, such as CordTracing, stay shared with the
            // original.
            HoleLoading aloading = (HoleLoading)MemberwiseClone();

            // Decks are deep-cloned and pointed at the copy.
            aloading._Decks = Decks.DeepCloneList();
            foreach (HoleLoadingDeck deck in aloading._Decks)
            {
                deck.Loading = aloading;
            }

            aloading._InitPoints = _InitPoints.DeepCloneList();
            foreach (InitiationPoint deck in aloading._InitPoints)
            {
                deck.Loading = aloading;
            }

            // Tables are deep-cloned; _RuleGuid is already copied by value by MemberwiseClone.
            aloading._LoadingTables = _LoadingTables.DeepCloneList();
            aloading._RuleGuid = _RuleGuid;

            return aloading;
        }

        /// <summary>
        /// No schema is supplied.
        /// </summary>
        public XmlSchema GetSchema() { return null; }

        /// <summary>
        /// Required for Deserialisation
        /// </summary>
        /// <param name="reader"></param>
        public void ReadXml(XmlReader reader)
        {
            // The reader must be an XmlExtendedReader; element names match WriteXml.
            XmlExtendedReader r = (XmlExtendedReader)reader;

            // Core fields are read without defaults.
            _LoadingFactor = r.ReadDouble("LoadF");
            _Diameter = r.ReadDouble("Dia");
            _Grade = r.ReadDouble("Grade");
            _Length = r.ReadDouble("Leng");
            _FirstIntercept = r.ReadInt("FirstInc");
            _LoadingType = (HoleLoadingType)r.ReadEnum("Type", typeof(HoleLoadingType));
            _TemplateName = r.ReadString("Template");
            _CollarTieUp = (CollarTieMethod)r.ReadEnum("TieUp", typeof(CollarTieMethod));
            _UseUplines = r.ReadBool("Upline");
            // Tables, decks and points are read into the existing lists.
            r.ReadList("Tables", _LoadingTables);
            r.ReadList("Decks", _Decks);
            r.ReadList("InitPts", _InitPoints);
            _CordTracing = (ISResource)r.ReadObjectValue("CordTracing");

            // The cord resource is swapped for the context's matching resource and its reference
            // count increased, so BlastContext must be set.
            _CordTracing = (ISResource)BlastContext.Context.Resources.EnsureFromResources(_CordTracing);
            BaseResource.AddRef(_CordTracing);

            _DippedLength = r.ReadNullableDouble("DipLength");
            // From here on, fields are read with defaults, so files without those elements still
            // load.
            _Angle = r.ReadDouble("Angle", _Angle);
            _ManualEdit = r.ReadBool("ManualEdit", false);
            _Version = r.ReadInt("Version", 1);
            DesignID = r.ReadGuid("DesignID");
            // Assigning through DesignTime sets both time fields, so a loaded design has no
            // pending version bump.
            DesignTime = r.ReadDateTime("DesignTime", DateTime.MinValue);
            _MwdRulesApplied = r.ReadBool("MwdRulesApplied", _MwdRulesApplied);
            _SdobRulesApplied = r.ReadBool("SdobRulesApplied", _SdobRulesApplied);
            _NonCosmosRuleApplied = r.ReadBool("NonCosmosRuleApplied", _NonCosmosRuleApplied);
            _AltTemplateName = r.ReadString("AltTemplate");
            _NonCosmosInitiatorRuleApplied = r.ReadBool("NonCosmosInitiatorRuleApplied", _NonCosmosInitiatorRuleApplied);
            _Inconsistent = r.ReadBool("Inconsistent", false);
            _IsStrataLoading = r.ReadBool("StrataLoading", false);
            // Defaults to a type computed from the points already read above.
            _InitRuleType = r.ReadInt("InitRuleType", CompatibleRuleType());
            _RuleGuid = r.ReadNullableGuid("RuleID");
            // Repairs variable flags and strata after loading.
            VerifyDecking();

        } //ReadXml

        /// <summary>
        /// Required for Serialisation
        /// </summary>
        /// <param name="writer"></param>
        public void WriteXml(XmlWriter writer)
        {
            // The writer must be an XmlExtendedWriter.
            XmlExtendedWriter w = (XmlExtendedWriter)writer;

            w.WriteValue("LoadF", _LoadingFactor);
            w.WriteValue("Dia", _Diameter);
            w.WriteValue("Grade", _Grade);
            w.WriteValue("Leng", _Length);
            w.WriteValue("FirstInc", _FirstIntercept);
            w.WriteValue("Type", _LoadingType);
            w.WriteValue("Template", _TemplateName);
            w.WriteValue("TieUp", _CollarTieUp);
            w.WriteValue("Upline", _UseUplines);
            w.WriteList("Tables", _LoadingTables);
            w.WriteList("Decks", _Decks);
            w.WriteList("InitPts", _InitPoints);
            // Cord tracing is written as a reference; SaveToStream writes the resources beside it.
            w.WriteObjectRef("CordTracing", _CordTracing);
            w.WriteValue("DipLength", _DippedLength);
            w.WriteValue("Angle", _Angle);
            w.WriteValue("ManualEdit", _ManualEdit);
            // Reading DesignVersion folds in a pending change, so the saved version counts it and
            // _Version is bumped in memory too.
            w.WriteValue("Version", DesignVersion);
            w.WriteValue("DesignID", DesignID);
            w.WriteValue("DesignTime", DesignTime);
            w.WriteValue("MwdRulesApplied", _MwdRulesApplied);
            w.WriteValue("SdobRulesApplied", _SdobRulesApplied);
            w.WriteValue("NonCosmosRuleApplied", _NonCosmosRuleApplied);
            w.WriteValue("AltTemplate", _AltTemplateName);
            w.WriteValue("NonCosmosInitiatorRuleApplied", _NonCosmosInitiatorRuleApplied);
            w.WriteValue("Inconsistent", _Inconsistent);
            w.WriteValue("StrataLoading", _IsStrataLoading);
            w.WriteValue("InitRuleType", _InitRuleType);
            w.WriteValue("RuleID", _RuleGuid);

        } //WriteXml

        /// <summary>
        /// Ordering loadings is not supported and always throws.
        /// </summary>
        public int CompareTo(object obj)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Largest DesignOffset among EBS points, with 0 as the floor.
        /// </summary>
        private double GetMaxOffset()
        {
            double retval = 0.0;
            foreach (InitiationPoint p in _InitPoints)
            {
                if (p.Selector.IsEBS() && p.DesignOffset > retval)
                {
                    retval = p.DesignOffset;
                }
            }

            return retval;

        } //GetMaxOffset

        /// <summary>
        /// Deck index of the n-th non-stemming deck counted from the bottom, or -1.
        /// </summary>
        public int SpIndexExplDeck(int explDeckIndex)
        {
            HoleLoadingDeck deck = GetExplosiveDeck(explDeckIndex);
            if (deck == null) { return -1; }

            return deck.DeckInx;
        }

        /// <summary>
        /// Converts to a bottom-up index where the bottom deck is 1. Example: 5 decks with index 4
        /// gives 1.
        /// </summary>
        public int BmlIndexExplDeck(int explDeckIndex)
        {
            int index = SpIndexExplDeck(explDeckIndex);
            if (index == -1)
            {
                return index;
            }

            // Bottom-up numbering starting at 1.
            return NumDecks - index;
        }

        /// <summary>
        /// Counts explosive decks from the bottom, so 1 is the bottom-most explosive deck; each
        /// deck counts separately, not each charge run. Non-explosive decks return -1.
        /// </summary>
        public int GetChargeNumber(int deckInx)
        {
            if (_Decks[deckInx].IsNonExplosive) { return -1; }

            int chargeNumber = 0;
            // The count only advances on explosive decks, so non-explosive decks between them do
            // not change it.
            for (int i = _Decks.Count - 1; i >= 0; i--)
            {
                if (!_Decks[i].IsNonExplosive)
                {
                    chargeNumber++;
                    if (deckInx == i)
                    {
                        return chargeNumber;
                    }
                }
            }

            return -1;

        } //GetChargeNumber

        /// <summary>
        /// Clears the template name only when the resource actually changes.
        /// </summary>
        private void SetCordTracing(ISResource cord)
        {
            if (_CordTracing != cord) { ClearTemplate(); }
            _CordTracing = cord;
        }

        /// <summary>
        /// First deck whose end is at or below depth, so a boundary depth belongs to the upper
        /// deck. Null for negative depths or depths below the bottom.
        /// </summary>
        internal HoleLoadingDeck GetDeckAtDepth(double depth)
        {
            if (depth < 0)
            {
                return null;
            }

            foreach (HoleLoadingDeck deck in Decks)
            {
                // Deck ends increase down the list, so the first match is the containing deck.
                if (depth <= deck.DeckEnd)
                {
                    return deck;
                }
            }

            return null;
        } //GetDeckAtDepth

        /// <summary>
        /// Like GetDeckAtDepth, but clamps to the top or bottom deck instead of returning null;
        /// needs at least one deck.
        /// </summary>
        public HoleLoadingDeck GetNearestDeckAtDepth(double depth)
        {
            if (depth < 0)
            {
                return Decks[0];
            }

            foreach (HoleLoadingDeck deck in Decks)
            {
                if (depth <= deck.DeckEnd)
                {
                    return deck;
                }
            }

            return Decks[Decks.Count - 1];
        }

        /// <summary>
        /// Restacks DeckStart, DeckEnd and DeckInx from deck lengths, then re-places every point
        /// and drops points left with no deck.
        /// </summary>
        public void UpdatePositions()
        {
            double start = 0;
            int i = 0;

            // Counts zero or negative lengths before and after restacking, so a change between
            // them records a design change.
            var countLength = Decks.Select(x => x.Length).Count(x => x <= 0);

            // Running sum from depth 0 down the list.
            foreach (HoleLoadingDeck deck in _Decks)
            {
                deck.DeckStart = start;
                deck.DeckEnd = start + deck.Length;
                deck.DeckInx = i;
                start = deck.DeckEnd;
                i++;
            }

            var countLengthAfter = Decks.Select(x => x.Length).Count(x => x <= 0);

            // Data changed so we need to reliquidate design data - so see if we have 0 length/empty deck was deleted or set to 0
            if (countLength != countLengthAfter)
                DesignHasChanged();

            // Template and Actual lengths follow the deck sum; Design keeps its fixed hole length.
            if (LoadingType == HoleLoadingType.Template || LoadingType == HoleLoadingType.Actual)
            {
                _Length = start;   // truncates
            }

            // Points recompute their position against the restacked decks.
            foreach (InitiationPoint p in _InitPoints)
            {
                p.UpdatePosition();
            }

            // remove unused init points
            for (int j = _InitPoints.Count - 1; j >= 0; j--)
            {
                // A point whose UpdatePosition left DeckInx at -1 no longer sits on any deck and
                // is removed.
                if (_InitPoints[j].DeckInx == -1)
                {
                    _InitPoints.RemoveAt(j);
                }
            }

        } //UpdatePositions

        /// <summary>
        /// Values below -SMALL_DIFF are ignored.
        /// </summary>
        private void SetLength(double length)
        {
            if (length < -CDDefinitions.SMALL_DIFF) { return; }

            // An empty hole's single air deck is set directly.
            if (IsEmpty)
            {
                _Decks[0].Length = length;
            }

            // Actual loadings absorb the change in the top deck.
            if (_LoadingType == HoleLoadingType.Actual)
            {
                double adj = length - Length;
                Decks[0]._Length = Decks[0].Length + adj;
            }
            else if (NumDecks > 0)
            {
                // Other types absorb it in the bottom segment's variable deck. Example: a Design
                // hole going from 20 to 18 with a variable deck of 6 leaves it at 4.
                double adj = length - Length;
                int idx = NumDecks - 1;

                // delete decks below
                if (adj < 0) { MakeSlack(Decks[idx], -adj); }  // get new idx after deck deletion..

                // When shrinking, MakeSlack has first deleted decks until the variable deck can
                // give up the length.
                HoleLoadingDeck aVaryingDeck = GetVaryingFromIndex(NumDecks - 1);
                aVaryingDeck._Length = aVaryingDeck.Length + adj;
                aVaryingDeck.UpdateDeckWeightNitems();
            }

            // _Length is set last, then positions are restacked.
            _Length = length;   // truncates..

            UpdatePositions();

        } //SetLength

        /// <summary>
        /// Like SetLength, but decks that run out of length are zeroed instead of deleted, keeping
        /// indices and deck count.
        /// </summary>
        public void SetLengthNoDelete(double length)
        {
            if (length < -CDDefinitions.SMALL_DIFF) { return; }

            // Only an empty Actual hole has its single deck set directly.
            if (IsEmpty && _LoadingType == HoleLoadingType.Actual)
            {
                _Decks[0].Length = length;
            }

            // Actual loadings are not reshaped here apart from that case.
            if (NumDecks > 0 && _LoadingType != HoleLoadingType.Actual)
            {
                double adj = length - Length;
                int idx = NumDecks - 1;

                // When shrinking, the bottom deck becomes variable if no variable deck exists or
                // the first one cannot give up the length with 0.1 to spare.
                if (adj < 0)
                {
                    // delete decks below
                    int firstStemming = Decks.FindIndex(x => x.Variable);
                    // Decks.FindIndex returns the first variable deck from the top.
                    if (firstStemming == -1 || Math.Abs(adj) > _Decks[firstStemming].Length - 0.1d)
                        // Cannot pull Packaged product down as a variable deck if length is < Short stem
                        Decks[idx].Variable = true;

                    // get new idx after deck deletion..
                    idx = MakeSlackNoDelete(Decks[idx], -adj);
                }

                // idx is the variable deck index MakeSlackNoDelete settled on.
                HoleLoadingDeck aVaryingDeck = GetVaryingFromIndex(idx);
                aVaryingDeck._Length = aVaryingDeck.Length + adj;
                aVaryingDeck.UpdateDeckWeightNitems();
            }

            _Length = length;   // truncates..

            UpdatePositions();

        } //SetLengthNoDelete

        /// <summary>
        /// Slack is the length of the variable deck in the deck's segment.
        /// </summary>
        private double GetSlack(HoleLoadingDeck deck)
        {
            return GetVaryingFromIndex(deck.DeckInx).Length;

        } //GetSlack

        /// <summary>
        /// Deletes variable decks until the segment's variable deck can give up alen. The amount is
        /// capped at the hole length.
        /// </summary>
        private void MakeSlack(HoleLoadingDeck deck, double alen)
        {
            if (NumDecks == 0) { return; }

            double abound = alen;
            // Caps the amount at the hole length.
            if (abound > Length) { abound = Length; }

            // Enough slack already exists, so nothing is deleted.
            if (GetSlack(deck) - CDDefinitions.SMALL_DIFF > abound)
            {
                return; // enough slack  to satisfy lengthening
            }

            // Lengthening so delete stemming decks until enough slack
            HoleLoadingDeck varyDeck = GetVaryingFromIndex(deck.DeckInx); // cope with loading table decks

            // Each DeleteDeck returns the next variable deck; the loop stops when it is long
            // enough or one deck is left.
            while (NumDecks > 1)
            {
                varyDeck = DeleteDeck(varyDeck);

                if (GetSlack(varyDeck) - CDDefinitions.SMALL_DIFF > abound) { break; }
            }

        } //MakeSlack

        /// <summary>
        /// Non-deleting version of MakeSlack. A whole segment shorter than alen is zeroed, its
        /// points dropped and its length handed to the variable deck of the segment above,
        /// repeating upward. Then decks in the final segment are zeroed until the variable deck
        /// suffices. Returns that segment's variable deck index.
        /// </summary>
        private int MakeSlackNoDelete(HoleLoadingDeck deck, double alen)
        {
            if (NumDecks == 0) { return deck.DeckInx; }

            double abound = alen;

            // Starts from the segment containing deck.
            GetSegment(GetSegment(deck.DeckInx), out int itop, out int ibottom, out int varinx);
            // The whole segment's length is what can be given up here.
            double slack = GetSegmentLength(GetSegment(deck.DeckInx));

            // The top segment has no segment above to take its length, so the climb stops there.
            while (slack < abound && itop > 0)
            {
                double nuadj = 0;
                // Every deck of the segment is zeroed.
                for (int i = ibottom; i >= itop; i--)
                {
                    nuadj += Decks[i].Length;
                    Decks[i].LengthSetter = 0;
                    Decks[i].UpdateDeckWeightNitems();
                    // Points on each zeroed deck are removed as it is emptied.
                    for (int j = NumInitPoints - 1; j >= 0; j--)
                    {
                        if (InitPoints[j].DeckInx == i)
                        {
                            InitPoints.RemoveAt(j);
                        }
                    }
                }

                // The removed length moves to the variable deck of the segment above, which
                // becomes the one examined next. Example: bottom segment total 2 with alen 3: the
                // segment is zeroed and its 2 added to the upper variable deck.
                if (itop > 0)
                {
                    deck = Decks[itop - 1];
                    GetSegment(GetSegment(deck.DeckInx), out itop, out ibottom, out varinx);
                    Decks[varinx].LengthSetter = Decks[varinx].Length + nuadj;
                    Decks[varinx].UpdateDeckWeightNitems();
                    slack = GetSegmentLength(GetSegment(deck.DeckInx));
                    nuadj = 0;
                }
            }

            // The amount is capped at the available slack.
            if (alen > slack) { abound = slack; }  // limit so length is legal;

            // Returns the variable index of the segment examined last, which SetLengthNoDelete
            // then shrinks.
            if (GetSlack(deck) - CDDefinitions.SMALL_DIFF > abound)
            {
                return varinx; // enough slack  to satisfy lengthening
            }

            // The variable deck of deck's segment.
            HoleLoadingDeck varyDeck = GetVaryingFromIndex(deck.DeckInx); // cope with loading table decks

            // Zeroes variable decks in turn until the slack suffices or one deck still has length.
            while (NumNonZeroDecks(itop, ibottom) > 0)
            {
                varyDeck = ZeroDeck(varyDeck);

                // Stops once the variable deck can give up the amount or a single deck with length
                // is left.
                if (GetSlack(varyDeck) - CDDefinitions.SMALL_DIFF > abound || NumNonZeroDecks(itop, ibottom) == 1)
                {
                    break;
                }
            }

            // varinx was last set for the segment examined above.
            return varinx;

        } //MakeSlackNoDelete

        /// <summary>
        /// Exact comparison with 0, so very small lengths still count.
        /// </summary>
        private int NumNonZeroDecks(int itop, int ibot)
        {
            int res = 0;
            for (int i = itop; i <= ibot; i++)
            {
                if (_Decks[i].Length != 0)
                {
                    res++;
                }
            }

            return res;

        } //NumNonZeroDecks

        /// <summary>
        /// Only Grade-positioned points move.
        /// </summary>
        private void SetGrade(double grade)
        {
            _Grade = grade;
            foreach (InitiationPoint p in _InitPoints)
            {
                if (p.Position == InitPointPosition.Grade) { p.UpdatePosition(); }
            }

        } //SetGrade

        /// <summary>
        /// Clears the template name only on a real change.
        /// </summary>
        private void SetCollarTieUp(CollarTieMethod method)
        {
            if (_CollarTieUp != method) { ClearTemplate(); }

            _CollarTieUp = method;

        } //SetCollarTieUp

        /// <summary>
        /// Every deck takes the new diameter.
        /// </summary>
        private void SetDiameter(double diameter)
        {
            _Diameter = diameter;
            DeckVolumeUpdate();

        } //SetDiameter

        /// <summary>
        /// Angle changes alter deck weights, so every deck is recomputed.
        /// </summary>
        private void SetAngle(double angle)
        {
            _Angle = angle;
            DeckAngleUpdate();

        } //SetAngle

        /// <summary>
        /// Overwrites every deck's own factor.
        /// </summary>
        private void SetLoadingFactor(double loadingFactor)
        {
            _LoadingFactor = loadingFactor;
            foreach (HoleLoadingDeck deck in _Decks)
            {
                deck.LoadingFactor = _LoadingFactor;
            }

        } //SetLoadingFactor

        /// <summary>
        /// Strata are renumbered from the new first intercept.
        /// </summary>
        private void SetFirstIntercept(int value)
        {
            _FirstIntercept = value;
            RenumberStrata();

        } //SetFirstIntercept

        /// <summary>
        /// Each deck gets the hole diameter, and its own LoadingFactor is assigned back through the
        /// property.
        /// </summary>
        private void DeckVolumeUpdate()
        {
            foreach (HoleLoadingDeck deck in _Decks)
            {
                deck.Diameter = _Diameter;
                deck.LoadingFactor = deck.LoadingFactor;
            }

        } //DeckVolumeUpdate

        /// <summary>
        /// Recomputes every deck's weight and item count.
        /// </summary>
        private void DeckAngleUpdate()
        {
            foreach (HoleLoadingDeck deck in _Decks)
            {
                deck.UpdateDeckWeightNitems();
            }

        } //DeckAngleUpdate

        /// <summary>
        /// Sums every deck of the segment.
        /// </summary>
        private double GetSegmentLength(int iseg)
        {
            double result = 0;
            GetSegment(iseg, out int itop, out int ibottom, out int ivar);
            for (int i = itop; i <= ibottom; i++)
            {
                result += Decks[i].Length;
            }

            return result;

        } //GetSegmentLength

        /// <summary>
        /// Sums only the segment's first nDecks decks, starting at its top.
        /// </summary>
        private double GetSegmentLength(int iseg, int nDecks)
        {
            double result = 0;
            GetSegment(iseg, out int itop, out int ibottom, out int ivar);
            for (int i = itop; i < itop + nDecks; i++)
            {
                result += Decks[i].Length;
            }

            return result;

        } //GetSegmentLength

        /// <summary>
        /// Throws InternalError when the segment does not exist.
        /// </summary>
        private void GetSegment(int iseg, out int itop, out int ibottom, out int ivar)
        {
            if (iseg > SegmentCount - 1)
            {
                throw new InternalError("HoleLoading.GetSegment The segment doesnt exist");
            }

            // Walks segments from the top; each next segment starts just below the previous one's
            // bottom. Example: strata at decks 3 and 6 make segment 1 span decks 3 to 5.
            int idx = 0;
            int j = 0;
            GetSegmentFromIndex(idx, out itop, out ibottom, out ivar);

            // Advances past one segment per step until iseg is reached.
            while (j < iseg)
            {
                idx = ibottom + 1;
                j++;
                GetSegmentFromIndex(idx, out itop, out ibottom, out ivar);
            }

        } //GetSegment

        /// <summary>
        /// Counts strata decks from index 1 to ideck, so deck 0's strata is ignored, matching
        /// GetSegmentCount.
        /// </summary>
        public int GetSegment(int ideck)
        {
            // Returns the index of the segment containing deck ideck
            int res = 0;
            // Starts at 1 because deck 0 always belongs to segment 0.
            for (int i = 1; i <= ideck; i++)
            {
                if (Decks[i].Strata != 0) { res++; }
            }

            return res;

        }//GetSegment

        /// <summary>
        /// The segment top is the nearest strata deck at or above ideck (or deck 0); the bottom is
        /// the deck before the next strata deck. Throws ArgumentException for an out-of-range
        /// index.
        /// </summary>
        private void GetSegmentFromIndex(int ideck, out int itop, out int ibottom, out int ivar)
        {
            // get the top and bottom parts of a segmet from deck index

            if (ideck < 0 || ideck > NumDecks - 1)
            {
                throw new ArgumentException("Invalid deck index in GetSegmentByIndex()");
            }

            // Start at indicated deck
            itop = ideck;

            // Extend to top deck which is a 'strata deck'
            while (itop > 0 && Decks[itop].Strata == 0)
            {
                itop = itop - 1;
            }

            // Extend to bottom deck which is a 'strata deck'
            ibottom = ideck;
            // Stops before the next strata deck, which starts a new segment.
            while (ibottom < NumDecks - 1 && Decks[ibottom + 1].Strata == 0)
            {
                ibottom = ibottom + 1;
            }

            // Find variable deck
            ivar = -1;
            // ivar keeps the last match, so with several variable decks it is the bottom-most one.
            for (int i = itop; i <= ibottom; i++)
            {
                if (Decks[i].Variable)
                {
                    ivar = i;
                }
            }

            // Only Actual loadings may have a segment without a variable deck.
            if (ivar == -1 && _LoadingType != HoleLoadingType.Actual)
            {
                throw new InternalError("Variable deck missing from segment");
            }

        } //GetSegmentFromIndex

        /// <summary>
        /// Returns the first variable deck found from the segment top, which differs from
        /// GetSegmentFromIndex's bottom-most ivar when a segment has two. Actual loadings may
        /// return null.
        /// </summary>
        private HoleLoadingDeck GetVaryingFromIndex(int ideck)
        {
            if (ideck < 0 || ideck > NumDecks - 1)
            {
                throw new ArgumentException("Invalid deck index in GetVaryingByIndex");
            }

            // Bounds first; the variable-deck search follows.
            GetSegmentFromIndex(ideck, out int itop, out int ibottom, out int ivar);
            // Searches from the segment top downward.
            for (int i = itop; i <= ibottom; i++)
            {
                if (Decks[i].Variable)
                {
                    return Decks[i];
                }
            }

            // Other loading types throw InternalError when the segment has no variable deck.
            if (_LoadingType != HoleLoadingType.Actual)
            {
                throw new InternalError("Variable deck missing from segment");
            }

            return null;

        } //GetVaryingFromIndex

        /// <summary>
        /// Add a blank loading table for segment iseg
        /// </summary>
        /// <param name="iseg"></param>
        private void AddLoadingTable(int iseg)
        {
            // Pads with blank tables up to iseg, then inserts one at iseg. Example: one table and
            // iseg 3 pad to three, then insert, giving four.
            while (_LoadingTables.Count < iseg)
            {
                _LoadingTables.Add(new HoleLoadingTable());
            }

            // Inserting shifts later tables down, keeping them matched to their segments.
            _LoadingTables.Insert(iseg, new HoleLoadingTable());

        } //AddLoadingTable

        /// <summary>
        /// Out-of-range indices are ignored.
        /// </summary>
        private void DeleteLoadingTable(int itable)
        {
            if (itable > -1 && itable < _LoadingTables.Count)
            {
                _LoadingTables.RemoveAt(itable);
            }

        } //DeleteLoadingTable

        /// <summary>
        /// Template loadings only; other types keep whatever strata values they hold.
        /// </summary>
        private void RenumberStrata()
        {
            if (_LoadingType != HoleLoadingType.Template) { return; }

            // Numbering starts at FirstIntercept.
            int count = FirstIntercept;
            if (NumDecks > 0)
            {
                // Deck 0 can never head a segment.
                Decks[0].Strata = 0;
                foreach (HoleLoadingDeck deck in Decks)
                {
                    if (deck.Strata != 0)
                    {
                        deck.Strata = count;
                        count++;
                    }
                }
            }
        } //RenumberStrata

        /// <summary>
        /// Makes the table count equal to the strata count plus one, then sets each table's deck
        /// count to its segment's size.
        /// </summary>
        public void CheckTableDecks()
        {
            // add in any missing tables
            while (_LoadingTables.Count < GetStrataCount() + 1)
            {
                _LoadingTables.Add(new HoleLoadingTable());
            }

            // remove excess tables
            while (_LoadingTables.Count > GetStrataCount() + 1)
            {
                _LoadingTables.RemoveAt(_LoadingTables.Count - 1);
            }

            // Visits segments in order, jumping past each segment's bottom deck.
            int idx = 0;
            int iseg = 0;

            while (idx < Decks.Count)
            {
                GetSegmentFromIndex(idx, out int itop, out int ibottom, out int ivar);

                int deckCount = ibottom - itop + 1;

                // Rebalance tables to actual values
                _LoadingTables[iseg].SetNDecks(deckCount);
                idx = ibottom + 1;
                iseg++;
            }

        } //CheckTableDecks

        /// <summary>
        /// No child collection.
        /// </summary>
        public IList Collection => null;

        /// <summary>
        /// Copies every field from anObj and deep-clones its lists, giving each copy this loading
        /// as owner. Throws ArgumentException when anObj is not a HoleLoading.
        /// </summary>
        public void AssignData(object anObj, UndoManager.AssignDataType assignType)
        {
            HoleLoading aLoading = anObj as HoleLoading;
            if (aLoading == null)
            {
                throw new ArgumentException("Attempted AssignData from non HoleLoading object");
            }

            // Scalars are copied directly, bypassing setters, so decks are not updated from them.
            _LoadingFactor = aLoading._LoadingFactor;
            _Diameter = aLoading._Diameter;
            _Angle = aLoading._Angle;
            _Grade = aLoading._Grade;
            _Length = aLoading._Length;
            _FirstIntercept = aLoading._FirstIntercept;
            _LoadingType = aLoading._LoadingType;
            _TemplateName = aLoading._TemplateName;
            _AltTemplateName = aLoading._AltTemplateName;
            _CollarTieUp = aLoading._CollarTieUp;
            _UseUplines = aLoading._UseUplines;
            _CordTracing = aLoading._CordTracing;
            _DippedLength = aLoading._DippedLength;
            _ManualEdit = aLoading._ManualEdit;
            _Inconsistent = aLoading.Inconsistent;
            _InitRuleType = aLoading._InitRuleType;


            DesignID = aLoading.DesignID;

            // When the source's recorded time is newer than its design time, the copy takes that
            // time and the next version; otherwise it takes both as they are. Either way
            // DesignTime sets both fields, so the copy has no pending bump.
            if (aLoading._DesignVersionLastUpdated > aLoading.DesignTime)
            {
                DesignTime = aLoading._DesignVersionLastUpdated;
                _Version = aLoading._Version + 1;
            }
            else
            {
                DesignTime = aLoading.DesignTime;
                _Version = aLoading._Version;
            }

            // Decks are deep-cloned and re-owned.
            _Decks = aLoading._Decks.DeepCloneList();
            foreach (HoleLoadingDeck deck in _Decks)
            {
                deck.Loading = this;
            }

            // init points
            _InitPoints = aLoading._InitPoints.DeepCloneList();
            // Points are deep-cloned and re-owned.
            foreach (InitiationPoint pt in _InitPoints)
            {
                pt.Loading = this;
                // For Undo, the extension's back-link is pointed at the new point.
                if (assignType == UndoManager.AssignDataType.Undo && pt.DLineExt != null)
                {
                    pt.DLineExt.InitiationPt = pt; // attached links required for Undo 
                }
            }

            // intercepts
            _LoadingTables = aLoading._LoadingTables.DeepCloneList();

            // The rule and strata flags are copied after the lists.
            _IsStrataLoading = aLoading._IsStrataLoading;
            _MwdRulesApplied = aLoading._MwdRulesApplied;
            _SdobRulesApplied = aLoading._SdobRulesApplied;
            _NonCosmosRuleApplied = aLoading._NonCosmosRuleApplied;
            _NonCosmosInitiatorRuleApplied = aLoading._NonCosmosInitiatorRuleApplied;
            _RuleGuid = aLoading._RuleGuid;

        } //AssignData

        /// <summary>
        /// Picks a rule type from the first point: none or a null selector gives mixed, wireless
        /// gives DRX, mixed modes give mixed, EBS gives EBS, anything else pyro.
        /// </summary>
        public int CompatibleRuleType()
        {
            // The first point drives the result.
            if (InitPoints.Count == 0 || InitPoints[0].Selector == null)
            {
                return InitiationRules.RULE_TYPE_MIXED;
            }

            // Wireless is checked before mixed modes, so a wireless first point gives DRX even
            // when the loading is mixed.
            if (InitPoints[0].Selector.IsWireless()) { return InitiationRules.RULE_TYPE_DRX; }

            // Only then does mixed take precedence over EBS and pyro.
            if (ContainsMixedInitModes()) { return InitiationRules.RULE_TYPE_MIXED; }

            if (InitPoints[0].Selector.IsEBS()) { return InitiationRules.RULE_TYPE_EBS; }

            return InitiationRules.RULE_TYPE_PYRO;

        } //CompatibleRuleType

        #region IUndoDataObject Members NOT USED - See UndoManager

        public void Link() { }

        public void Unlink() { }

        public void MarkEdit() { }

        public void Invalidate(UndoOperation.UndoOperationType utype) { }

        #endregion IUndoDataObject Members

        /// <summary>
        /// One undo unit per loading.
        /// </summary>
        public int UndoSize()
        {
            return 1;

        }//UndoSize

        /// <summary>
        /// Used to return a itemCount depending on the BBParameter value
        /// </summary>
        /// <param name="itemCount"></param>
        /// <returns></returns>
        public static double ItemCountRound(double itemCount)
        {
            // Uses the rounding set in the context's design data.
            return ItemCountRound(itemCount, BlastContext.Context.BaseDesignData.ItemCountRounding);
        }

        /// <summary>
        /// Used to return itemCount depending on the BBParameter value
        /// </summary>
        /// <param name="itemCount"></param>
        /// <param name="rounding"></param>
        /// <returns></returns>
        public static double ItemCountRound(double itemCount, ItemCountRounding rounding)
        {
            // Truncate adds 0.001 first, so 2.9995 becomes 3 instead of 2. RoundToHalf doubles,
            // rounds and halves: 2.3 gives 2.5.
            switch (rounding)
            {
                case ItemCountRounding.Truncate:
                    // The small bias absorbs floating error just below an integer.
                    return Math.Truncate(itemCount + 0.001d);

                case ItemCountRounding.RoundNearest:
                    // Math.Round rounds midpoints to even, so 2.5 gives 2.
                    return Math.Round(itemCount);

                case ItemCountRounding.RoundToHalf:
                    // Also rounds midpoints to even after doubling: 1.25 gives 2.5, then 1.
                    return Math.Round(itemCount * 2) / 2;
                default:
                    return itemCount;
            }
        }


        /// <summary>
        /// Used to return a itemCount depending on the BBParameter value
        /// </summary>
        /// <param name="itemCount"></param>
        /// <returns></returns>
        public static int ItemCountBIQRound(double itemCount)
        {
            // Uses the rounding set in the context's design data.
            return ItemCountBIQRound(itemCount, BlastContext.Context.BaseDesignData.ItemCountRounding);
        }

        /// <summary>
        /// Used to return itemCount depending on the BBParameter value
        /// </summary>
        /// <param name="itemCount"></param>
        /// <param name="rounding"></param>
        /// <returns></returns>
        public static int ItemCountBIQRound(double itemCount, ItemCountRounding rounding)
        {
            // Integer version: RoundToHalf falls back to whole-number rounding because the result
            // is an int.
            switch (rounding)
            {
                case ItemCountRounding.Truncate:
                    return (int)Math.Truncate(itemCount + 0.001d);

                case ItemCountRounding.RoundNearest:
                // Both modes round to the nearest integer, midpoints to even.
                case ItemCountRounding.RoundToHalf:
                    return (int)Math.Round(itemCount);

                default:
                    return (int)itemCount;
            }
        }
        /// <summary>
        /// Gets the String format to suit itemcount rounding
        /// </summary>
        /// <returns></returns>
        public static string ItemCountFormat()
        {
            // Uses the rounding set in the context's design data.
            return ItemCountFormat(BlastContext.Context.BaseDesignData.ItemCountRounding);
        }
        /// <summary>
        /// Gets the String format to suit itemcount rounding based on rounding
        /// </summary>
        /// <param name="rounding"></param>
        /// <returns></returns>
        public static string ItemCountFormat(ItemCountRounding rounding)
        {
            // One decimal place only for half rounding; every other mode shows whole numbers.
            switch (rounding)
            {
                case ItemCountRounding.Truncate:
                case ItemCountRounding.RoundNearest:
                    return "{0:f0}";

                case ItemCountRounding.RoundToHalf:
                    return "{0:f1}";
                default:
                    return "{0:f0}";
            }
        }

        /// <summary>
        /// Gets a formatted string depending on rounding
        /// </summary>
        /// <param name="itemCount"></param>
        /// <returns></returns>
        public static string ItemCountString(double itemCount)
        {
            // Formats with the context's rounding format; the value is not rounded here.
            return String.Format(ItemCountFormat(), itemCount);
        }

        /// <summary>
        /// A run along the deck in ApplyMWDRules with one profile range. It is a class, so list
        /// entries are changed in place through any reference to them.
        /// </summary>
        private class DeckSection
        {
            /// <summary>
            /// Offset from the deck start.
            /// </summary>
            public double startpos { get; set; }

            public double endpos { get; set; }

            /// <summary>
            /// Range index from GetSection.
            /// </summary>
            public int range { get; set; }

            /// <summary>
            /// Derived from the two positions, so changing either one updates it.
            /// </summary>
            public double thickness
            {
                get { return endpos - startpos; }
            }

            public override string ToString()
            {
                return String.Format("Section {0:f1} to {1:f1} value {2}", startpos, endpos, range);

            }
        }
    }
}
