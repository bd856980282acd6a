/*
 * Models one segment of a hole's loading (explosive, stemming or air) and keeps its length, weight
 * and item count consistent with each other using the explosive's density, the hole or pack
 * diameter and the loading factor. Setters for length, weight and item count work differently
 * depending on the owning HoleLoading. When the deck belongs to a non-Actual loading, the change
 * is passed to that loading so it can reposition every deck. Otherwise the value is stored
 * directly. Changes of explosive, decoupling or loading factor end in UpdateDeckWeightNitems,
 * which re-derives weight and item count from length. Most paths read shared settings and
 * resources from the global BlastContext.Context, and XML round-tripping goes through the extended
 * reader and writer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Calnoza.Utils.IO;
using Galmevo.CommonDesign.Classes;
using Galmevo.CommonDesign.Properties;
using QuateLio;
using Galmevo.RMLibrary;

namespace Galmevo.CommonDesign
{
    /// <summary>
	/// Loading profile deck class. Manages a loading deck a a hole.
	/// </summary>
    [XSerializable]
    public partial class HoleLoadingDeck : IXmlSerializable, ICloneable, IComparable
	{
		#region -- Properties & attributes section -----------------------------------------------------------
        /// <summary>
        /// Used as the pi/4 factor in the circular cross-section area pi*d^2/4. For the default 127
        /// mm diameter that area is 0.7854 * 0.127^2, about 0.012668 m^2.
        /// </summary>
        private const double PIdiv4 = 0.7853981633974483; // PI / 4

		#region private_vars
        /// <summary>
        /// Back-reference to the owning loading. When it is null the deck is detached, and setters
        /// then store values directly instead of routing through the loading.
        /// </summary>
        private HoleLoading _Loading;
        /// <summary>
        /// Can be null when the parameterless constructor runs with no BlastContext.Context.
        /// Several members (IsStemming, IsEmpty, ExplosiveRID, VerifyLoading) dereference it
        /// without a check.
        /// </summary>
        protected internal ExplResource _Explosive;
        /// <summary>
        /// Stored weight. For packaged non-stemming explosives, the Weight property ignores this
        /// field and recomputes from item count, so RawWeight and Weight can differ.
        /// </summary>
        private double _Weight;
        /// <summary>
        /// Internal so the owning loading and SetHorizon can change the length without triggering
        /// the repositioning that the Length setter performs.
        /// </summary>
        internal double _Length;
        /// <summary>
        /// Kept as a double because derived counts are fractional, for example 2.5 m of 500 mm
        /// packs gives 5.0 while 2.3 m gives 4.6. Rounding happens only in RoundedNItems and
        /// RoundedBIQNItems.
        /// </summary>
        private double _NItems;
        private double _Tolerance;
        /// <summary>
        /// Stored as a fraction. DisplayWeightTolerance shows it multiplied by 100.
        /// </summary>
        private double _WeightTolerance;
        /// <summary>
        /// Null means no maximum. ReadXml turns a stored 0 into 10.0.
        /// </summary>
        private double? _MaxWeight;
        /// <summary>
        /// A fraction that scales every weight and item-count formula in this class. Divisions by
        /// it are guarded against zero only in the item-count-to-length paths.
        /// </summary>
        private double _LoadingFactor;
        /// <summary>
        /// In millimetres, since each volume and weight formula here divides it by 1000 before
        /// squaring. It defaults to 127 and is copied from the loading by the loading-aware
        /// constructors.
        /// </summary>
        private double _Diameter;
        private double _TargetPF;
        private double _DeckStart;
        private double _DeckEnd;
        /// <summary>
        /// Position of this deck in the loading's Decks list, or -1 until a loading assigns it.
        /// Initiation points are matched to decks by this index.
        /// </summary>
        private int _DeckInx;
        private int _DeckNum;
        internal bool _Variable;
        private bool _PFAdjusted;
        public bool _Decoupled;
        private int _Strata;
        private HoleDeckType _DeckType;
        private bool _Upline;
        private string _Comment;

        private List<ProfileAlternate> _AlternateRuleLoadings;

		/// <summary>
		/// Distance from deck start when alt gas bags start to be used
		/// </summary>
        private double _TriggerDist;

		/// <summary>
		/// Minimum  length of stemming deck where grit can be used.
		/// </summary>
        private double _MinDeckLength;

        /// <summary>
        /// Flags recording which of horizon, weight and item count were entered as actual values.
        /// InferDeckProperties derives whichever are not flagged.
        /// </summary>
        private DeckProperties _ActualsEnteredForProperties;
        /// <summary>
        /// MinLimit and MaxLimit use -1 as their unset value. GetDisplayIndex appends "L" only when
        /// either is above 0 or below -1.
        /// </summary>
        private double _MinLimit;
        private double _MaxLimit;
        /// <summary>
        /// Percentage limits that default to 10.
        /// </summary>
        private double _MinLimitPC; 
        private double _MaxLimitPC;
        private bool _AutoLimit;

        /// <summary>
        /// This property is set during a cosmos holeloading to mark that we cannot find
        /// an exact match to this bulk column in the database table of swell data.
        /// </summary>
        private bool? _CosmosNotLoaded;
        /// <summary>
        /// This property is set during a cosmos holeloading to mark that we cannot find
        /// an exact match to this bulk column in the database table of swell data, but the
        /// holeloading calculation used the bulk diameter rather than actual diameter since
        /// there is no measured load swell data.
        /// </summary>
        private bool? _CosmosLoadedNotMeasured;

		#endregion

		public HoleLoading Loading
		{
			// Assigned by the constructors, by ReadXml, or by the owning code through the internal
			// setter. Assigning a loading here does not copy its diameter or loading factor.
			get { return _Loading; }
            internal set { _Loading = value; }
		}

        public List<ProfileAlternate> AlternateRuleLoadings
        {
            // Returns the live list rather than a copy, so callers that add to it change this
            // deck. Clone shares the same list instance.
            get {  return _AlternateRuleLoadings; }
        }

		/// <summary>Get or set the explosive type</summary>
		public ExplResource Explosive
		{
			get { return _Explosive; }
			// Routes through SetExplosive, which marks the loading's design as changed and
			// re-derives weight and item count.
			set { SetExplosive(value); }
		}

		/// <summary>Weight of this deck. Set for packaged explosives after the properties are determined.</summary>
		public double Weight
		{
			// For packaged non-stemming explosives this is PackWght times the rounded item count,
			// for example 3 items at 2.5 gives 7.5. Otherwise it returns the stored _Weight.
			get { return GetWeight(); }
			set { SetWeight(value); }
		}

        public double RawWeight
        {
            get { return _Weight; }
        }
		/// <summary></summary>
		public double Length
		{
			get { return _Length; }
			// For non-Actual loadings, assignment is delegated to the loading, so the value read
			// back may differ from the value written.
			set { SetLength(value); }
		}
        /// <summary></summary>
        public double LengthNodelete
        {
            get { return _Length; }
			// Differs from Length only for non-Template, non-Actual loadings, where it passes true
			// rather than false to the loading's SetDeckLength.
			set { SetLengthNodelete(value); }
		}
		/// <summary>Do not invoke this except when deserializing</summary>
		public double LengthSetter
		{ set { _Length = value; } }

		/// <summary>Set the number of items in the deck. Used for packaged explosives after the properties are determined.</summary>
		public double NItems
		{
			get { return _NItems; }
			// For non-Actual loadings, the count can be turned into a new length or weight. For
			// bulk explosives it is not stored at all.
			set { SetNItems(value); }
		}

        public double RoundedNItems
        {
            // Rounding is done by HoleLoading.ItemCountRound. The stored fractional count is left
            // untouched.
            get { return HoleLoading.ItemCountRound(_NItems); }
        }

        public int RoundedBIQNItems
        {
            get { return HoleLoading.ItemCountBIQRound(_NItems); }
        }

        /// <summary>Length tolerance to use when varying this deck</summary>
        public double Tolerance
        {
            get { return _Tolerance; }
            set { _Tolerance = value; }
        }

        /// <summary>Tolerance to use for weight deck design</summary>
        public double WeightTolerance
        {
            get { return _WeightTolerance; }
            set { _WeightTolerance = value; }
        }

        public double? MaxWeight
        {
            get { return _MaxWeight; }
            set { _MaxWeight = value; }
        }

		/// <summary>Get/set deck loading factor expressed as a fraction, between (0,1].</summary>
		public double LoadingFactor
		{
			get { return _LoadingFactor; }
			// Assigning this re-derives weight and item count at once.
			set { SetLoadingFactor(value); }
		}

		/// <summary></summary>
		public double Diameter
		{
			get { return _Diameter; }
            internal set { _Diameter = value; }
		}

		/// <summary></summary>
		public double TargetPF
		{
			get { return _TargetPF; }
			set { _TargetPF = value; }
		}

		/// <summary></summary>
		public double DeckStart
		{
			get { return _DeckStart; }
            internal set { _DeckStart = value; }
		}

		/// <summary></summary>
		public double DeckEnd
		{
			get { return _DeckEnd; }
            internal set { _DeckEnd = value; }
		}

		/// <summary></summary>
		public int DeckNum
		{
			get { return _DeckNum; }
            internal set { _DeckNum = value; }
        }
        /// <summary></summary>
        public int DeckInx
        {
            get { return _DeckInx; }
            internal set { _DeckInx = value; }
        }

		/// <summary></summary>
		public bool Variable
		{
			get { return _Variable; }
            // With an attached loading, only true is acted on, through the loading's
            // SetVariableDeck. Clearing goes through NotVariable instead.
            internal set { SetVariable(value); }
		}

        public bool PFAdjusted
        { 
            get { return _PFAdjusted; }
            internal set { _PFAdjusted = value; } 
        }
        public bool Decoupled
        {
            // Reflects only the deck-level flag. Code that decides behaviour usually ORs it with
            // the explosive's own Decoupled flag.
            get { return GetDecoupled(); }
            set { SetDecoupled(value); }
        }
		/// <summary>
		/// Strata of deck (used for the horizon and remark for the deck)
		/// </summary>
		public int Strata
		{
			get { return _Strata; }
            internal set { _Strata = value; }
		}
        /// <summary></summary>
        public int TestStrata
		{
			// Write-only access to _Strata that bypasses the internal setter on Strata.
			set { _Strata = value; }
		}

		/// <summary></summary>
		public HoleDeckType DeckType
		{
            get { return _DeckType; }
            set { _DeckType = value; }
		}

		/// <summary></summary>
		public double DeckCentre
		{
            // Midpoint of the deck. For a start of 2 and an end of 8 this is 5.
            get { return (_DeckEnd + _DeckStart) / 2.0; }
		}

		/// <summary></summary>
		public double KGSperMetre
		{
			get
			{
				// Uses Weight, so packaged decks report rounded item weight per metre. For
				// example, 152 kg over 10 m gives 15.2, and a zero or negative length gives 0.
				if (_Length > 0) return Weight / _Length;
				else return 0;
			}
		}

		/// <summary></summary>
		public double Cost
		{
            get { return GetCost(); }
		}

        /// <summary>
        /// Display index (eg 10L for decoupled deck with strata 10 and deck item 10)
        /// </summary>
        public string DisplayIndex
        {
            // Counts decks from the end of the list, so in a five-deck loading the deck at index 1
            // shows as "4".
            get { return GetDisplayIndex(); }
        }

        /// <summary>
        /// Strata of deck (used for the horizon and remark for the deck)
        /// </summary>
        public int DisplayStrata
        {
            get { return _Strata; }
        }
		/// <summary></summary>
		public string ExplosiveRID
		{
            get { return _Explosive.GetRID(); }
			set { SetExplosiveRID(value); }
		}

		/// <summary></summary>
		public string ExplosiveGRID
		{
            get { return _Explosive.GetGRID(); }
			set { SetExplosiveGRID(value); }
		}
		/// <summary></summary>
		public bool Upline
		{
            get { return _Upline; }
			set { _Upline = value; }
		}
		/// <summary></summary>
		public string Comment
		{
            get { return _Comment; }
			set { _Comment = value; }
		}
        /// <summary></summary>
        public DeckProperties ActualsEnteredForProperties
        {
            get { return _ActualsEnteredForProperties; }
            set { _ActualsEnteredForProperties = value;}
        }

        /// <summary></summary>
        public int Horizon { get; set; }
        /// <summary></summary>
        public int ChargeInx { get; set; }

        /// <summary></summary>
        public double DisplayLength
        {
            // Converts from the internal metric value into the user's selected unit. The setter
            // converts back and then goes through the full Length setter.
            get { return UnitsMgr.Convert(_Length, UnitType.Length); }
            set { Length = UnitsMgr.ConvertExternal(value, UnitType.Length); }
        }
        /// <summary></summary>
        public double DisplayLengthNodelete
        {
            get { return UnitsMgr.Convert(_Length, UnitType.Length); }
            set { LengthNodelete = UnitsMgr.ConvertExternal(value, UnitType.Length); }
        }
        /// <summary></summary>
        public double DisplayTolerance
        {
            get { return UnitsMgr.Convert(_Tolerance, UnitType.Length); }
            set { _Tolerance = UnitsMgr.ConvertExternal(value, UnitType.Length); }
        }

        public double DisplayWeightTolerance
        {
            // Converts between the stored fraction and a percentage, so 0.05 shows as 5 and
            // entering 5 stores 0.05.
            get { return _WeightTolerance * 100.0; }
            set { _WeightTolerance = value / 100.0; }
        }

        public double? DisplayMaxWeight
        {
            get { return UnitsMgr.Convert(_MaxWeight, UnitType.DeckWeight); }
            set { _MaxWeight = UnitsMgr.ConvertExternal(value, UnitType.DeckWeight); }
        }

		/// <summary></summary>
		public double DisplayWeight
		{
			get { return UnitsMgr.Convert(Weight, UnitType.DeckWeight); }
            // Converts from the display unit and then goes through SetWeight, so for non-Actual
            // loadings the deck length is changed rather than the weight stored.
            set { Weight = UnitsMgr.ConvertExternal(value, UnitType.DeckWeight); }
		}

        /// <summary>If true, this is a backfill deck which means its length should remain invariant as the load is altered.</summary>
		public bool IsBackFill
		{
			// Both backfill types count. SetExplosiveRID and SetExplosiveGRID reset either one to
			// Standard when a non-stemming explosive is assigned.
			get { return DeckType == HoleDeckType.BackFill || DeckType == HoleDeckType.CoalBackFill; }
		}

		/// <summary></summary>
		public bool IsPillow
		{
			get { return DeckType == HoleDeckType.Pillow; }
			set
			{
				// Only Standard or the enum's default value is promoted to Pillow. Other deck
				// types are left alone when true is assigned.
				if (value)
					if (DeckType == HoleDeckType.Standard || DeckType == default(HoleDeckType))
						DeckType = HoleDeckType.Pillow;
				// Clearing only demotes an existing Pillow to Standard, so other types keep their
				// value.
				if (!value)
					if (DeckType == HoleDeckType.Pillow)
						DeckType = HoleDeckType.Standard;
			}
		}

		/// <summary>Check if the currently assigned explosive is stemming.
		/// This will also include water so that various spacers will also have zero velocity.
		/// </summary>
		public bool IsStemming
		{
            get { return _Explosive.Stemming; }
		}

		/// <summary></summary>
		public bool IsNonExplosive
		{
            // Stemming materials and the air resource both count, so air gaps and stemming are
            // excluded together.
            get { return _Explosive.Stemming || _Explosive.GetGRID() == ExplResource.GRID_AIR; }
		}

		/// <summary>Check for empty deck</summary>
		public bool IsEmpty
		{
            get { return _Explosive.IsAir(); }
		}

		/// <summary>Check if this deck has any alternate rule loadings.</summary>
		public bool HasAlternateLoading
		{
			// The constructor always creates the list, and ReadXml fills the same instance, so
			// this is not expected to meet null.
			get { return _AlternateRuleLoadings.Count > 0; }
		}

		/// <summary>Distance from the bottom of the hole at which to create an air gap when loading alternative density bags.</summary>
		public double TriggerDist
		{
			get { return _TriggerDist; }
            set { _TriggerDist = value; }
		}
		/// <summary>As most stemming is now airbags, we need minimum deck length to enable grit to be used. </summary>
		public double MinDeckLength
		{
			get { return _MinDeckLength; }
            set { _MinDeckLength = value; }
		}

		/// <summary></summary>
		public double Energy
		{
            get
            {
                // Scales weight by EffEnergy/100 and by the ANFO energy per kilogram constant. For
                // 100 kg at an EffEnergy of 100, this gives 100 times that constant.
                return Weight * _Explosive.EffEnergy * BaseResource.ANFO_MJperKG / 100.0; // kg*KJ/kg
            }
		}

		/// <summary></summary>
		public double Density
		{
            // Density depends on Depth, because AverageDensity is given the deck's vertical
            // extent.
            get { return GetDensity(); }
		}

        public double MinLimit
        {
            get { return _MinLimit; }
            set { _MinLimit = value; }
        }
        public double MaxLimit
        {
            get { return _MaxLimit; }
            set { _MaxLimit = value; }
        }
        public double MinLimitPC
        {
            get { return _MinLimitPC; }
            set { _MinLimitPC = value; }
        }
        public double MaxLimitPC
        {
            get { return _MaxLimitPC; }
            set { _MaxLimitPC = value; }
        }
        public bool AutoLimit
        {
            get { return _AutoLimit; }
            set { _AutoLimit = value; }
        }
        public bool? CosmosNotLoaded
        {
            get { return _CosmosNotLoaded; }
            set { _CosmosNotLoaded = value; }
        }
        public bool? CosmosLoadedNotMeasured
        {
            get { return _CosmosLoadedNotMeasured; }
            set { _CosmosLoadedNotMeasured = value; }
        }
        #endregion

		// constructors
		/// <summary>Construct a new deck with no references to any holeloading or resources.</summary>
		public HoleLoadingDeck()
		{
			// Unknown marks a deck whose type has not been chosen yet. The loading-aware
			// constructors either leave it or overwrite it.
			_DeckType = HoleDeckType.Unknown;
			_Loading = null;
			// Without a context the explosive stays null and both tolerances stay 0. ReadXml later
			// replaces a 0 tolerance with the context default.
			if (BlastContext.Context != null)
			{
                _Explosive = BlastContext.Context.Resources.GetAirResource();
                _Tolerance = BlastContext.Context.BaseDesignData.NewDeckTolerance;
                _WeightTolerance = BlastContext.Context.BaseDesignData.NewDeckWgtTolerance;
            }
			_Weight = 0;
			_Length = 0;
			_NItems = 0;
			_LoadingFactor = 1.0;
			_Diameter = 127;
			_TargetPF = 0;
			_DeckStart = 0;
			_DeckEnd = 0;
			_DeckInx = -1;
			_Variable = false;
            _PFAdjusted = false;
			_Decoupled = false;
			_Strata = 0; // in case the loading has no strata designation
			_Upline = false;
            _Comment = "";
            _AlternateRuleLoadings = new List<ProfileAlternate>();
            _TriggerDist = 0.1;
            _MinDeckLength = 0.1;
            _ActualsEnteredForProperties = DeckProperties.None;
            // -1 is the unset value for both limits, and GetDisplayIndex relies on it.
            _MaxLimit = -1.0;
            _MinLimit = -1.0;
            _MaxLimitPC = 10; 
            _MinLimitPC = 10;
            _AutoLimit = false;
		}

        /// <summary>Construct a new deck that refers to a given loading.</summary>
        /// <param name="loading">Loading to which this deck will be attached.</param>
        public HoleLoadingDeck(HoleLoading loading)
            : this()
        {
            // The loading must not be null here, because its diameter and loading factor are read
            // straight away.
            _Loading = loading;
            _Diameter = _Loading.Diameter;
            _LoadingFactor = _Loading.LoadingFactor;
        }

		// other constructors
		/// <summary>Construct a new deck with references  to a given loading and explosive resource.</summary>
		/// <param name="loading">Loading to which this deck will be attached.</param>
		/// <param name="expl">Explosive resource required on this deck.</param>
		/// <param name="length">Length of this deck.</param>
        /// <param name="deckType">What type of deck this is.</param>
        public HoleLoadingDeck(HoleLoading loading, ExplResource expl, double length, HoleDeckType deckType)
            : this()
		{
			// These fields are set directly, without the property setters. The loading is not
			// notified, and weight and item count stay 0 until something calls
			// UpdateDeckWeightNitems or a setter.
			_Loading = loading;
            _DeckType = deckType;
			_Length = length;
			_Explosive = expl;
			_Diameter = _Loading.Diameter;
			_LoadingFactor = _Loading.LoadingFactor;
		}

		/// <summary>Non-default constructor</summary>
		/// <param name="loading">Loading to which this deck will be attached.</param>
		/// <param name="expl">Explosive resource required on this deck.</param>
		/// <param name="length">Length of this deck.</param>
        /// <param name="deckType">What type of deck this is.</param>
        /// <param name="variable">Variable or not variatle deck</param>
        public HoleLoadingDeck(HoleLoading loading, ExplResource expl, double length, HoleDeckType deckType, bool variable)
            : this()
		{
			// Same as the four-argument constructor, except that _Variable is stored directly
			// rather than registered with the loading through SetVariableDeck.
			_Loading = loading;
            _DeckType = deckType;
			_Length = length;
			_Explosive = expl;
			_Diameter = _Loading.Diameter;
			_LoadingFactor = _Loading.LoadingFactor;
			_Variable = variable;
		}

        /// <summary>Get the type of explosive in this deck.</summary>
        public DeckExplosiveType ExplosiveType()
        {
            // Unlike the static overload, this honours the deck-level Decoupled flag as well as
            // the explosive's flag, and ignores the Primer flag. Stemming is tested first, so a
            // packaged decoupled stemming item is an air bag.
            ExplResource expl = Explosive;
            if (expl == null)
                return DeckExplosiveType.Empty;

            // The air GRID is excluded here, so an air explosive does not classify as bulk
            // stemming.
            if (expl.Stemming && !expl.Packaged && expl.GetGRID() != ExplResource.GRID_AIR)
                return DeckExplosiveType.BulkStemming;
            if (expl.Stemming && expl.Packaged && expl.Decoupled)
                return DeckExplosiveType.AirBagDeck;

            if (!expl.Stemming)
            {
                if (expl.Packaged)
                {
                    // A coupled packaged explosive becomes decoupled when either the explosive or
                    // the deck is flagged.
                    if (expl.Decoupled || Decoupled)
                        return DeckExplosiveType.DecoupledPackaged;
                }
            }
            if (!expl.Stemming && expl.Packaged && !expl.Decoupled && !Decoupled)
                return DeckExplosiveType.CoupledPackaged;

            if (!expl.Stemming && !expl.Packaged && expl.Decoupled)
                return DeckExplosiveType.DecoupledBulk;
            if (!expl.Stemming && !expl.Packaged && !expl.Decoupled)
                return DeckExplosiveType.Bulk;

            return DeckExplosiveType.Empty;
        }

		/// <summary>
		/// Determines the table for the given explosive.
		/// </summary>
		public static DeckExplosiveType ExplosiveType(ExplResource expl)
		{
			// The table is chosen from the explosive's four flags alone. Each return matches one
			// exact combination, and any other combination, such as a decoupled primer, falls
			// through to Empty.
			if (expl == null)
				return DeckExplosiveType.Empty;
			if (expl.GetGRID() == ExplResource.GRID_AIR)
				return DeckExplosiveType.Empty;

			if (!expl.Decoupled && !expl.Packaged && !expl.Primer && !expl.Stemming)
				return DeckExplosiveType.Bulk;
			if (expl.Decoupled && !expl.Packaged && !expl.Primer && !expl.Stemming)
				return DeckExplosiveType.DecoupledBulk;


			if (!expl.Decoupled && expl.Packaged && !expl.Primer && !expl.Stemming)
				return DeckExplosiveType.CoupledPackaged;
			if (expl.Decoupled && expl.Packaged && !expl.Primer && !expl.Stemming)
				return DeckExplosiveType.DecoupledPackaged;


			if (!expl.Decoupled && !expl.Packaged && expl.Primer && !expl.Stemming)
				return DeckExplosiveType.Primer;
			if (!expl.Decoupled && expl.Packaged && expl.Primer && !expl.Stemming)
				return DeckExplosiveType.PackagedPrimer;


			
			if (expl.Decoupled && expl.Packaged && !expl.Primer && expl.Stemming)
				return DeckExplosiveType.AirBagDeck;
			if (!expl.Decoupled && !expl.Packaged && !expl.Primer && expl.Stemming)
				return DeckExplosiveType.BulkStemming;
			if (!expl.Decoupled && expl.Packaged && !expl.Primer && expl.Stemming)
				return DeckExplosiveType.StemmingDevice;

			return DeckExplosiveType.Empty;
		}

		/// <summary></summary>
		public override string ToString()
		{
			// A deck with no explosive falls back to the default object text, so logging a fresh,
			// context-free deck does not throw.
			if (_Explosive == null) return base.ToString();

            return String.Format("{0} length {1:F1} weight {2:F1} items {3} var {4} strata {5}",
                _Explosive.ToString(), _Length, Weight, _NItems, _Variable, _Strata);
		}

		/// <summary></summary>
		public string ToStringX(bool actual)
		{
			// Builds a multi-line label. In actual mode, any value not flagged in
			// ActualsEnteredForProperties shows the inferred-value placeholder instead of a
			// number.
			string s = _Explosive.PackName;
			if (actual)
			{
                // In actual mode the deck start is shown as the horizon.
                string horiz = ActualsEnteredForProperties.HasFlag(DeckProperties.Horizon) ? UnitsMgr.DisplayStr(_DeckStart, UnitType.Length, "F1") : StrResources.stInferredValuePlaceholder;
                string weight = ActualsEnteredForProperties.HasFlag(DeckProperties.Weight) ? UnitsMgr.DisplayStr(Weight, UnitType.DeckWeight, "F1") : StrResources.stInferredValuePlaceholder;
                s += Environment.NewLine + String.Format("Horizon {0}{2} weight {1}{3}", horiz, weight, UnitsMgr.UnitStr(UnitType.Length), UnitsMgr.UnitStr(UnitType.DeckWeight));
                if (Explosive.Packaged)
                {
                    string nitems = ActualsEnteredForProperties.HasFlag(DeckProperties.NItems) ? _NItems.ToString() : StrResources.stInferredValuePlaceholder;                   
                    s += Environment.NewLine + String.Format("Number of items {0}", nitems);
                }
				if (_Comment != "")
					s += Environment.NewLine + _Comment;
			}
			else
			{
				// Planned mode shows converted length and weight to one decimal place, and shows
				// the item count to two decimals because it is fractional.
				s += Environment.NewLine + String.Format("Length {0:F1}{2} weight {1:F1}{3}",
                    UnitsMgr.Convert(_Length, UnitType.Length), UnitsMgr.Convert(Weight, UnitType.DeckWeight), UnitsMgr.UnitStr(UnitType.Length), UnitsMgr.UnitStr(UnitType.DeckWeight));
                if (Explosive.Packaged)
				{
					s += Environment.NewLine + String.Format("Number of items {0:F2}", _NItems);
				}
				if (_Comment != "")
					s += Environment.NewLine + _Comment;
			}

			return s;
		}

		/// <summary>Empty a deck, ie. change the explosive to air and clear out
		/// any initiators loaded on the deck.</summary>
		public void Empty()
		{
			// Needs BlastContext.Context to supply the air resource. Going through the Explosive
			// property clears the template and flags a design change when the explosive actually
			// changes.
			_Decoupled = false;
            Explosive = BlastContext.Context.Resources.GetAirResource();

			// clear out any initiators
			if (_Loading != null)
			{
				_Loading.ClearTemplate();
				// Walks backwards so that RemoveAt does not shift entries that have not been
				// visited yet.
				for (int i = _Loading.NumInitPoints - 1; i>=0 ; i--)
				{
					if (_Loading.InitPoints[i].DeckInx == DeckInx)
					{
						_Loading.InitPoints.RemoveAt(i);
					}
				}
				// Called even when no initiator was removed, because changing to air already
				// altered the design.
				_Loading.DesignHasChanged();
			}
		}

		/// <summary></summary>
		public bool HasInitiator()
		{
            // Initiation points are matched to decks by DeckInx, so an unplaced deck (-1) has no
            // initiators.
            if (_Loading == null)
                return false;
			foreach (InitiationPoint ip in _Loading.InitPoints)
			{
                if (ip.DeckInx == DeckInx)
					return true;
			}

			return false;
		}

		/// <summary></summary>
		public double ExplWeight()
		{
			// Starts from Weight, which is rounded for packaged decks. The initiators' explosive
			// and primer weight is added only when the base design data asks for it.
			double wght = Weight;
            if (_Loading == null || BlastContext.Context == null)
                return wght;
            if (BlastContext.Context.BaseDesignData.InclPrimerWeight)
            {
                foreach (InitiationPoint ip in _Loading.InitPoints)
                {
                    if (ip.DeckInx == DeckInx)
                        wght += ip.ExplWeight() + ip.PrimerWeight();
                }
            }
			return wght;
		}

		/// <summary>We must fix up the current selections after deserializing a profile deck.</summary>
        public void SetNewManager(RMSelectorMgr mgr)
		{
			// Replaces the deserialized resource references, for this deck and for each alternate
			// loading, with the instances held by the given manager.
			_Explosive = (ExplResource)mgr.GetResource(_Explosive);
            foreach (ProfileAlternate deck in _AlternateRuleLoadings)
                deck.Explosive = (ExplResource)mgr.GetResource(deck.Explosive);
		}

		/// <summary>Update the consumption summary</summary>
		public void UpdateConsumption(RMConsumption consumption, int numHoles)
		{
			// Packaged items and primers are counted as rounded items with their total pack
			// weight, stemming as volume, and bulk as weight.
			if (_Explosive == null) return;
            // packaged explosive and primers
            if (_Explosive.Primer || _Explosive.Packaged)
            {
                // Uses RoundedNItems, so 4.6 derived items are reported as whatever
                // HoleLoading.ItemCountRound returns for 4.6.
                consumption.Add(_Explosive, RoundedNItems, RMConsumptionType.ExplItems, false, RoundedNItems * _Explosive.PackWght, numHoles);
            }
            // stemming
            else if (_Explosive.Stemming)
				consumption.Add(_Explosive, DeckVolume(), RMConsumptionType.ExplVolume, false, numHoles);
            // bulk explosives
            else
                consumption.Add(_Explosive, _Weight, RMConsumptionType.ExplWeight, false, numHoles);
        }

		/// <summary></summary>
		public double DeckVolume()
		{
			// Length times loading factor times the cross-section from the millimetre diameter.
			// For 10 m at a factor of 1 and 127 mm, this is about 0.1267 m^3.
			return _Length * _LoadingFactor * PIdiv4 * Math.Pow(_Diameter / 1000.0, 2);
		}

		/// <summary></summary>
		public void NotVariable()
		{
			// Does nothing for detached decks. Clearing the flag itself is left to the loading's
			// SetNotVariableDeck.
			if (Variable)
			{
                if (_Loading != null)
				    _Loading.SetNotVariableDeck(this);
			}
		}
 
		/// <summary>Verify that the currently assigned loading does not violate any design rules set for the explosive.</summary>
		public bool VerifyLoading(out string errorMsg)
		{
			// Only compressible explosives are checked. AverageDensity supplies the smallest
			// allowed diameter through its out parameter.
			errorMsg = "";
			if (_Explosive.IsCompressible())
			{
				double LowerDiameterLimit;

				// The density result is discarded, because only the diameter limit is needed here.
				_Explosive.AverageDensity(Depth, out LowerDiameterLimit);
				if (_Diameter < LowerDiameterLimit)
				{
					errorMsg = String.Format(StrResources.stInvlDiameter, _DeckInx, _Explosive.Name, LowerDiameterLimit);
					return false;
				}
				// Depth here is the deck's own vertical extent, from the Depth property.
				if (Depth > _Explosive.MaxDepth)
				{
					errorMsg = String.Format(StrResources.stInvlDepth, _DeckInx, _Explosive.Name, _Explosive.MaxDepth);
					return false;
				}
			}
			return true;
		}

        /// <summary>Flyrock charge is only based on bulk charge.  Need to check the special case where we have
        /// a non-explosive segment at the bottom (or top?) of the hole and make this part of the bulk charge.</summary>
        public bool IncludeInFlyrockCharge()
        {
            // Explosive decks always count. A non-explosive deck counts only if it is air and a
            // neighbouring deck is explosive. For example, in [stemming, air, bulk] the air at
            // index 1 counts because of index 2.
            if (!IsNonExplosive)
                return true;
            // For an air deck this reads _Loading.Decks, so an attached loading is needed.
            if (Explosive.IsAir() &&
                ((_DeckInx > 0 && !_Loading.Decks[_DeckInx - 1].IsNonExplosive) ||
                 (_DeckInx < _Loading.Decks.Count - 1 && !_Loading.Decks[_DeckInx + 1].IsNonExplosive)))
                return true;
            return false;
        }
        public object Clone()
        {
            // MemberwiseClone is shallow, so the clone shares the loading, the explosive and the
            // alternate-loading list with the original.
            HoleLoadingDeck hld = (HoleLoadingDeck)MemberwiseClone();
            return hld;
        }

        public XmlSchema GetSchema()
        {
            // IXmlSerializable allows null here when no schema is provided.
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // The as-cast gives null for a plain XmlReader, and every later call would then throw,
            // so only XmlExtendedReader is supported. BlastContext.Context must also be set.
            XmlExtendedReader r = reader as XmlExtendedReader;

            _DeckType = (HoleDeckType)r.ReadEnum("Type", typeof(HoleDeckType));

            _Loading = (HoleLoading)r.ReadObjectValue("Loading");

            // N.B. need to get this resource from the BlastContext.Wrapper.Resources
            // in HoleLoading.ReadXml(), HoleLoading sets the wrapper prior to deserializing decks. 
            _Explosive = (ExplResource)r.ReadObjectValue("Expl");
            // A missing explosive reference becomes air, so later members that dereference
            // _Explosive do not meet null.
            if (_Explosive == null)
                _Explosive = BlastContext.Context.Resources.GetAirResource();
            // Swaps the read reference for the matching instance in the context's resources and
            // then adds a reference on that instance.
            _Explosive = (ExplResource)(BlastContext.Context.Resources).EnsureFromResources(_Explosive);
            BaseResource.AddRef(_Explosive);
            _Weight = r.ReadDouble("Wght");
            _Length = r.ReadDouble("Leng");
            _NItems = r.ReadDouble("NItems");
            _Tolerance = r.ReadDouble("Tol");
            // A stored tolerance of 0 is treated as unset and replaced with the context's default
            // deck tolerance.
            if (_Tolerance == 0) _Tolerance = BlastContext.Context.BaseDesignData.NewDeckTolerance;
            _LoadingFactor = r.ReadDouble("LoadF");
            _Diameter = r.ReadDouble("Dia");

            _TargetPF = r.ReadDouble("TarPF");
            _DeckStart = r.ReadDouble("Start");
            _DeckEnd = r.ReadDouble("End");

            _DeckInx = r.ReadInt("Inx");
            _Variable = r.ReadBool("Vary");
            _PFAdjusted = r.ReadBool("PFAdj");
            _Decoupled = r.ReadBool("Decoup");
            _Strata = r.ReadInt("Strata");
            _Upline = r.ReadBool("UseTracing");
            
            _Comment = r.ReadString("Comment");

            r.ReadNullableDouble("ActualHorizon");
            r.ReadNullableDouble("ActualWeight");
            r.ReadNullableDouble("ActualNItems");


            r.ReadList("ProfileLoading", _AlternateRuleLoadings);
            // From here, the second argument is the value used when the element is absent, so
            // older data keeps the constructor defaults.
            _TriggerDist = r.ReadDouble("TriggerDist", _TriggerDist);
            _MinDeckLength = r.ReadDouble("MinDeckLen", _MinDeckLength);
            r.ReadBool("ActualsEntered");
            _MaxLimit = r.ReadDouble("MaxLimit", _MaxLimit);
            _MinLimit = r.ReadDouble("MinLimit", _MinLimit);
            _AutoLimit = r.ReadBool("AutoLimit", _AutoLimit);
            _MaxLimitPC = r.ReadDouble("MaxLimitPC", _MaxLimitPC);
            _MinLimitPC = r.ReadDouble("MinLimitPC", _MinLimitPC);
            _ActualsEnteredForProperties = (DeckProperties) r.ReadInt("ActualsEnteredForProperties", 0);
            // The context's default weight tolerance is both the fallback for a missing value and
            // the replacement for a stored 0.
            _WeightTolerance = r.ReadDouble("WTol", BlastContext.Context.BaseDesignData.NewDeckWgtTolerance);
            if (_WeightTolerance == 0) _WeightTolerance = BlastContext.Context.BaseDesignData.NewDeckWgtTolerance;
            _MaxWeight = r.ReadNullableDouble("MaxWeight");
            // A stored maximum weight of exactly 0 becomes 10.0, while null stays null and means
            // no maximum.
            if (_MaxWeight.HasValue && _MaxWeight == 0) _MaxWeight = 10.0;
            _CosmosNotLoaded = r.ReadNullableBool("CosmosNotLoaded");
            _CosmosLoadedNotMeasured = r.ReadNullableBool("CosmosLoadedNotMeasured");
        }

        public void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter w = writer as XmlExtendedWriter;

            // Only XmlExtendedWriter is supported. The element names written here are the same
            // ones ReadXml looks for.
            w.WriteValue("Type", _DeckType);

            w.WriteObjectRef("Loading", _Loading);
            w.WriteObjectRef("Expl", _Explosive);
            // Writes the raw stored weight, not the rounded packaged weight returned by Weight.
            w.WriteValue("Wght", _Weight);
            w.WriteValue("Leng", _Length);
            w.WriteValue("NItems", _NItems);
            w.WriteValue("Tol", _Tolerance);
            w.WriteValue("LoadF", _LoadingFactor);
            w.WriteValue("Dia", _Diameter);

            w.WriteValue("TarPF", _TargetPF);
            w.WriteValue("Start", _DeckStart);
            w.WriteValue("End", _DeckEnd);

            w.WriteValue("Inx", _DeckInx);
            w.WriteValue("Vary", _Variable);
            w.WriteValue("PFAdj", _PFAdjusted);
            w.WriteValue("Decoup", _Decoupled);
            w.WriteValue("Strata", _Strata);
            w.WriteValue("UseTracing", _Upline);

            w.WriteValue("Comment", _Comment);
            //loose rule fields
            w.WriteValue("ActualHorizon", null);
            w.WriteValue("ActualWeight", null);
            w.WriteValue("ActualNItems", null);
            w.WriteList("ProfileLoading", _AlternateRuleLoadings);
            w.WriteValue("TriggerDist", _TriggerDist);
            w.WriteValue("MinDeckLen", _MinDeckLength);
            w.WriteValue("ActualsEntered", false);
            w.WriteValue("MaxLimit", _MaxLimit);

            w.WriteValue("MinLimit", _MinLimit);
            w.WriteValue("AutoLimit", _AutoLimit);
            w.WriteValue("MaxLimitPC", _MaxLimitPC);
            w.WriteValue("MinLimitPC", _MinLimitPC);
            w.WriteValue("ActualsEnteredForProperties", (int)_ActualsEnteredForProperties);
            w.WriteValue("WTol", _WeightTolerance);
            w.WriteValue("MaxWeight", _MaxWeight);
            w.WriteValue("CosmosNotLoaded", _CosmosNotLoaded);
            w.WriteValue("CosmosLoadedNotMeasured", _CosmosLoadedNotMeasured);
        }


		/// <summary>Compare one deck with another</summary>
		public int CompareTo(Object obj)
		{
			// Orders decks by DeckStart alone. A null or non-deck argument sorts this deck after
			// it.
			HoleLoadingDeck other = obj as HoleLoadingDeck;
			if (other == null)
				return 1;
			return _DeckStart.CompareTo(other._DeckStart);
		}

		/// <summary>Get deck weight including packaged items</summary>
		private double GetWeight()
		{
			// Packaged stemming is excluded, so airbags and spacers report their stored weight,
			// which UpdateDeckWeightNitems sets to 0.
			if (Explosive != null && Explosive.Packaged && !Explosive.Stemming)
			{
				return Explosive.PackWght * RoundedNItems;
			}
			else
			{
				return _Weight;
			}
		}

        /// <summary></summary>
        private string GetDisplayIndex()
        {
            if (_Loading != null)
            {
                // Numbers decks from the end of the list, for example 5 decks and index 1 gives
                // "4".
                string s = (_Loading.Decks.Count - _DeckInx).ToString();
                if (InTable())
                    s += "T";
                // Values of -1 and 0 both count as no limit. So MinLimit 2 with AutoLimit on
                // appends "L*", while MinLimit -1 and MaxLimit 0 append nothing.
                if (MinLimit > 0 || MaxLimit > 0 || MinLimit < -1 || MaxLimit < -1)
                {
                    if (AutoLimit)
                        s += "L*";
                    else
                        s += "L";
                }
                return s;
            }
            return _DeckInx.ToString();
        }

        /// <summary></summary>
        public bool InTable()
        {
            // Asks the loading which segment holds this deck, and reports whether that segment's
            // loading table is active. An out-of-range segment gives false.
            if (_Loading != null)
            {
                int ix = _Loading.GetSegment(_DeckInx);
                if (ix < 0 || ix >= _Loading.LoadingTables.Count)
                    return false;
                return _Loading.LoadingTables[ix].IsActive;
            }
            return false;
        }

        /// <summary>Set explosive by reference and update the deck weight</summary>
        private void SetExplosive(ExplResource expl)
		{
			// Compares by reference, so assigning the same resource again does not clear the
			// template. Weight and items are recomputed in every case.
			if (_Loading != null &&  _Explosive != expl)
			{
				_Loading.ClearTemplate();
				_Loading.DesignHasChanged();
			}
			_Explosive = expl;
            UpdateDeckWeightNitems();

		}

        /// <summary></summary>
        private void SetExplosiveRID(string xrid)
        {
            // An unknown RID falls back to the air resource, so Explosive is never left null by
            // this setter.
            Explosive = (ExplResource)BlastContext.Context.Resources.GetResourceFromRID(xrid) ?? (ExplResource)BlastContext.Context.Resources.GetResource(ExplResource.GRID_AIR); 
            
            if (!Explosive.Stemming)
            {
                // Backfill deck types need a stemming material, so assigning an explosive demotes
                // the deck to Standard.
                if (DeckType == HoleDeckType.BackFill || DeckType == HoleDeckType.CoalBackFill)
                   DeckType = HoleDeckType.Standard;
            }
        }

        /// <summary></summary>
        private void SetExplosiveGRID(string xrid)
        {
            Explosive = (ExplResource)BlastContext.Context.Resources.GetResource(xrid) ?? (ExplResource)BlastContext.Context.Resources.GetResource(ExplResource.GRID_AIR); 

            if (!Explosive.Stemming)
            {
                if (DeckType == HoleDeckType.BackFill || DeckType == HoleDeckType.CoalBackFill)
                    DeckType = HoleDeckType.Standard;
            }
        }

        /// <summary></summary>
        private void SetLength(double length)
        {
            // Template loadings pass true and other non-Actual loadings pass false, which lets the
            // loading resize and reposition decks. Actual loadings and detached decks just store
            // the value.
            if (_Loading != null && Loading.LoadingType != HoleLoadingType.Actual)
            {
                if (Loading.LoadingType == HoleLoadingType.Template)
                    _Loading.SetDeckLength(this, length, true);
                else
                    _Loading.SetDeckLength(this, length, false);
            }
            else
            {
                _Length = length;
                if (_Loading != null)
                    _Loading.UpdatePositions();
            }
        }

        /// <summary></summary>
        private void SetLengthNodelete(double length)
        {
            // Passes true for every non-Actual loading, including those that Length would handle
            // with false.
            if (_Loading != null && Loading.LoadingType != HoleLoadingType.Actual)
                _Loading.SetDeckLength(this, length, true);
            else
            {
                _Length = length;
                if (_Loading != null)
                    _Loading.UpdatePositions();
            }

        }

        /// <summary></summary>
        public void SetHorizon(double horizon)
        {
            // The first deck has nothing above it, so it cannot move its upper boundary. For other
            // decks _Loading must be set.
            if (_DeckInx < 1)
                return;
            double top;
            double bot;
            HoleLoadingDeck above = null;

            above = _Loading.Decks[_DeckInx - 1];
            top = above.DeckStart;
            bot = DeckEnd;
            // Clamps the new boundary between the start of the deck above and the end of this
            // deck. With the above deck starting at 2, this deck ending at 8 and a horizon of 10,
            // the clamp gives 8, so the above deck is 6 long and this one 0.
            if (horizon < top) horizon = top;
            if (horizon > bot) horizon = bot;
            // Writes _Length directly, skipping the Length setter, so the combined length of the
            // two decks is kept. Weights are then re-derived and positions updated once.
            above._Length = horizon - above.DeckStart;
            _Length = DeckEnd - horizon;

            above.UpdateDeckWeightNitems();
            UpdateDeckWeightNitems();
            _Loading.UpdatePositions();
        }

        /// <summary></summary>
        public double Depth
        {
            get
            {
                // The vertical projection of the deck length. Math.Cos takes radians, so an angle
                // of 0 gives the full length and pi/3 gives half.
                if (_Loading == null)
                    return _Length;
                return Math.Abs(Math.Cos(_Loading.Angle)) * _Length;
            }
        }

        // copy actual load settings into non-actual settings, calculating what is not given.
        /// <summary></summary>
        public void InferDeckProperties()
        {
            // HasFlag with combined flags is true only when all three are set, and then there is
            // nothing left to infer.
            if (ActualsEnteredForProperties.HasFlag(DeckProperties.Horizon | DeckProperties.NItems | DeckProperties.Weight))
                return;

            // The out value (the lower diameter limit) is not used here.
            double lower, densit = _Explosive.AverageDensity(Depth, out lower);

            // first case - got nitems but no weight
            if (ActualsEnteredForProperties.HasFlag(DeckProperties.NItems) && !ActualsEnteredForProperties.HasFlag(DeckProperties.Weight))
            {
                // Both packaged branches use the same formula. The weight is rounded items times
                // pack weight, for example 4 items at 2.5 gives 10.
                if (_Explosive.Packaged && (_Explosive.Decoupled || _Decoupled))
                    _Weight = RoundedNItems * Explosive.PackWght;
                else if (_Explosive.Packaged)
                    _Weight = RoundedNItems * Explosive.PackWght;
            }

            if (ActualsEnteredForProperties.HasFlag(DeckProperties.NItems) && !ActualsEnteredForProperties.HasFlag(DeckProperties.Horizon))
            {
                if (_Explosive.Packaged && (_Explosive.Decoupled || _Decoupled))
                    _Length = (_NItems) * (Explosive.PackLen / 1000);
                else if (_Explosive.Packaged)
                    _Length = (_NItems) * (Explosive.PackLen / 1000);
            }

            // Once items are known, weight and length have already been derived from them, so the
            // weight and horizon cases below are skipped.
            if (ActualsEnteredForProperties.HasFlag(DeckProperties.NItems))
                return;
            // Only weight was entered, so the length is inverted from weight. For bulk, 152 at
            // density 1.2 and 127 mm with a factor of 1 gives 152/1.2/1000/0.012668, about 10 m.
            if (!ActualsEnteredForProperties.HasFlag(DeckProperties.Horizon) && ActualsEnteredForProperties.HasFlag(DeckProperties.Weight))
            {
                if (_Explosive.Packaged && (_Explosive.Decoupled || _Decoupled))
                {
                    if (_Explosive.PackWght > 0)
                    {
                        if (!ActualsEnteredForProperties.HasFlag(DeckProperties.NItems))
                            _NItems = _Weight / _Explosive.PackWght;
                        if (_LoadingFactor > 0)
                            _Length = _NItems * (_Explosive.PackLen / 1000) / _LoadingFactor;
                        else
                            _Length = _NItems * (_Explosive.PackLen / 1000);
                    }
                }
                else if (_Explosive.Packaged)
                {
                    if (_Explosive.PackWght > 0 && densit > 0 && _Diameter > 0)
                    {
                        _NItems = _Weight / _Explosive.PackWght;
                        _Length = (_Weight / densit / 1000) / (
                            (PIdiv4) * Math.Pow(_Diameter / 1000, 2)) / _LoadingFactor;
                    }
                }
                else if (_Explosive.Decoupled)
                {
                    if (densit > 0 && _Explosive.PackDiam > 0)
                        _Length = (_Weight / densit / 1000) / (PIdiv4) / Math.Pow(_Explosive.PackDiam / 1000, 2) /
                                  _LoadingFactor;
                }
                else if (densit > 0 && _Diameter > 0)
                    _Length = (_Weight / densit / 1000) / (PIdiv4) / Math.Pow(_Diameter / 1000, 2) / _LoadingFactor;
            }
            else if (ActualsEnteredForProperties.HasFlag(DeckProperties.Horizon) && !ActualsEnteredForProperties.HasFlag(DeckProperties.Weight))
            {
                // Only the horizon, and therefore the length, is known, so the weight is computed
                // forward. For example, 10 m of 127 mm bulk at density 1.2 gives about 152.
                if (_Explosive.Packaged && (_Explosive.Decoupled || _Decoupled))
                {
                    if (_Explosive.PackLen > 0)
                        _NItems = _Length / (Explosive.PackLen / 1000);
                    _Weight = _NItems * Explosive.PackWght;
                }
                else if (_Explosive.Packaged)
                {
                    _NItems = _Length / (Explosive.PackLen / 1000);
                    _Weight = _NItems * Explosive.PackWght;
                }
                else if (_Explosive.Decoupled)
                {
                    _Weight = _Length * densit * 1000 * (PIdiv4) *
                              Math.Pow(_Explosive.PackDiam / 1000, 2) * _LoadingFactor;
                }
                else
                {
                    _Weight = _Length * densit * 1000 * (PIdiv4) * Math.Pow(_Diameter / 1000, 2) *
                              _LoadingFactor;
                }
            }
        }

        /// <summary></summary>
		private void SetWeight(double weight)
		{
            // Depth-dependent density is needed by the bulk and coupled packaged branches that
            // turn weight into length.
            double lower, densit = _Explosive.AverageDensity(Depth, out lower);

            // For non-Actual loadings, the weight is never stored directly. It is turned into a
            // new length, and the weight follows from that length.
            if (_Loading != null && Loading.LoadingType != HoleLoadingType.Actual)
            {
                // Taken together, these nested tests let only non-stemming explosives through, so
                // for stemming materials in a non-Actual loading the assignment does nothing.
                if (!_Explosive.Stemming || !_Explosive.Decoupled || !_Explosive.Packaged)
                {
                    if (!_Explosive.Stemming || !_Explosive.Packaged)
                    {
                        if (!_Explosive.Stemming)
                        {
                            if (_Explosive.Packaged && (_Explosive.Decoupled || _Decoupled))
                            {
                                if (_Explosive.PackWght > 0)
                                {
                                    _NItems = weight / _Explosive.PackWght;
                                    if (_LoadingFactor > 0)
                                        SetLength(_NItems * (_Explosive.PackLen / 1000) / _LoadingFactor);
                                    else
                                        SetLength(_NItems * (_Explosive.PackLen / 1000));
                                }
                            }
                            else if (_Explosive.Packaged)
                            {
                                if (_Explosive.PackWght > 0 && densit > 0 && _Diameter > 0)
                                {
                                    _NItems = weight / _Explosive.PackWght;
                                    SetLength((weight / densit / 1000) /
                                              ((PIdiv4) * Math.Pow(_Diameter / 1000, 2)) / _LoadingFactor);
                                }
                            }
                            else if (_Explosive.Decoupled)
                            {
                                if (densit > 0 && _Explosive.PackDiam > 0)
                                    SetLength((weight / densit / 1000) / (PIdiv4) /
                                              Math.Pow(_Explosive.PackDiam / 1000, 2) / _LoadingFactor);
                            }
                            else if (densit > 0 && _Diameter > 0)
                                SetLength((weight / densit / 1000) / (PIdiv4) / Math.Pow(_Diameter / 1000, 2) /
                                          _LoadingFactor);
                        }
                    }
                }
            }
            else
            {
                // Actual loadings and detached decks keep the entered weight exactly as given.
                _Weight = weight;
            }
		}

		/// <summary></summary>
		private void SetNItems(double nItems)
		{
            // For non-Actual loadings, the item count drives a new length or weight. Otherwise it
            // is stored as entered.
            if (_Loading != null && Loading.LoadingType != HoleLoadingType.Actual)
            {
                // Packaged decoupled stemming (air bags) is excluded here. UpdateDeckWeightNitems
                // fixes their count at 1.
                if (!_Explosive.Stemming || !_Explosive.Decoupled || !_Explosive.Packaged)
                {
                    if (_Explosive.Stemming && _Explosive.Packaged)
                    {
                        _NItems = nItems;
                        if (_LoadingFactor > 0)
                            SetLength(Convert.ToDouble(_NItems) * (_Explosive.PackLen / 1000) / _LoadingFactor);
                        else
                            SetLength(Convert.ToDouble(_NItems) * (_Explosive.PackLen / 1000));
                    }
                    else if (!_Explosive.Stemming)
                    {
                        if (_Explosive.Packaged && (_Explosive.Decoupled || _Decoupled))
                        {
                            _NItems = nItems;
                            if (_LoadingFactor > 0)
                                SetLength(Convert.ToDouble(_NItems) * (_Explosive.PackLen / 1000) / _LoadingFactor);
                            else
                                SetLength(Convert.ToDouble(_NItems) * (_Explosive.PackLen / 1000));
                        }
                        else if (_Explosive.Packaged)
                        {
                            _NItems = nItems;
                            // Coupled packaged items are converted to weight and passed to
                            // SetWeight, which resizes the deck from density and hole diameter.
                            SetWeight(Convert.ToDouble(_NItems) * _Explosive.PackWght);
                        }
                    }
                }
            }
            else
            {
                _NItems = nItems;
            }
		}

		/// <summary></summary>
		private double GetDensity()
		{
            double lower;
			return _Explosive.AverageDensity(Depth, out lower);
		}

        /// <summary></summary>
        private void SetLoadingFactor(double loadingFactor)
        {
            // Weight and item count are recomputed from the current length, which is kept.
            _LoadingFactor = loadingFactor;
            UpdateDeckWeightNitems();
        }

		/// <summary></summary>
		private void SetVariable(bool variable)
		{
            // With a loading, assigning false is ignored here. Only a detached deck stores the
            // value directly.
            if (_Loading != null)
            {
			    if (variable)
				    _Loading.SetVariableDeck(this);
            }
            else _Variable = variable;
		}
        /// <summary></summary>
        public void ForceVariable()
        {
            _Variable = true;
        }

		/// <summary></summary>
		private bool GetDecoupled()
		{
            return _Decoupled;

		}

        /// <summary></summary>
		private void SetDecoupled(bool decoupled)
		{
			// The template is cleared only on a real change, while weight and items are recomputed
			// in every case.
			if (_Loading != null && _Decoupled != decoupled)
				_Loading.ClearTemplate();
			_Decoupled = decoupled;
			UpdateDeckWeightNitems();
		}

        /// <summary></summary>
        private double GetCost()
        {
            if (_Explosive == null)
                return 0;
            return _Explosive.Cost;
        }

        /// <summary></summary>
        public void UpdateDeckWeightNitems()
        {
            // Values in an Actual loading are entered rather than derived, so they are left
            // untouched.
            if (_Loading != null && _Loading.LoadingType == HoleLoadingType.Actual)
                return;
            
            if (_Explosive == null)
            {
                _Weight = 0;
                _NItems = 0;
                return;
            }

            double lower;
            double densit = _Explosive.AverageDensity(Depth, out lower);
            
            // Branch order matters, because stemming is tested before packaging. Air bags get one
            // item and no weight, packaged stemming keeps its count, and loose stemming is zeroed.
            if (_Explosive.Stemming && _Explosive.Decoupled && _Explosive.Packaged)
            {
                _Weight = 0;
                _NItems = 1;
            }
            else if (_Explosive.Stemming && _Explosive.Packaged)
            {
                _Weight = 0;
            }
            else if (_Explosive.Stemming)
            {
                _Weight = 0;
                _NItems = 0;
            }
            else if (_Explosive.Packaged && (_Explosive.Decoupled || _Decoupled))
            {
                // Items are the loaded length divided by pack length in millimetres. For example,
                // 2 m with 500 mm packs at a factor of 1 gives 4 items, and the weight is 4 times
                // the pack weight.
                if (_Explosive.PackLen > 0)
                    _NItems = ((double)(_Length) / _Explosive.PackLen) * 1000 * _LoadingFactor;
                else
                    _NItems = 1;
                _Weight = _NItems * _Explosive.PackWght;
            }
            else if (_Explosive.Packaged)
            {
                // Coupled packaged weight uses the hole's cross-section as if it were bulk, and
                // items are then weight divided by pack weight. A zero pack weight falls back to a
                // count of 1.
                _Weight = PIdiv4 * Math.Pow((double)(_Diameter) / 1000, 2) * densit * (double)(_Length) * 1000 * _LoadingFactor;
                if (_Explosive.PackWght > 0)
                    _NItems = _Weight /_Explosive.PackWght;
                else
                    _NItems = 1;
            }
            else if (_Explosive.Decoupled)
            {
                _NItems = 0;
                // Decoupled bulk uses the pack diameter instead of the hole diameter for the
                // cross-section. Plain bulk below uses the hole diameter, for example 127 mm, 10 m
                // and density 1.2 give about 152.
                _Weight = PIdiv4 * Math.Pow((double)(_Explosive.PackDiam) / 1000, 2) * densit*
                          (double)(_Length) * 1000 * _LoadingFactor;
            }
            else
            {
                _NItems = 0;
                _Weight = PIdiv4 * Math.Pow((double)(_Diameter) / 1000, 2) * densit * (double)(_Length) * 1000 * _LoadingFactor;
            }
        }
    }
}
