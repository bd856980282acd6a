using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Calnoza.Utils.IO;
using Galmevo.RMLibrary;
using QuateLio;
using DevExpress.XtraEditors;

namespace Galmevo.CommonDesign
    {
    /// <summary>
    /// Represents an initiation device and explosive.
    /// </summary>
    [XSerializable]
    public class InitiationPoint : IXmlSerializable, ICloneable, IComparable
        {
        #region Fields

        /// <summary>
        /// Whether each initiation point uses its own cord
        /// </summary>
        bool MultipleCoords;
        /// <summary>
        /// Hole loading
        /// </summary>
        HoleLoading	_Loading;
        /// <summary>
        /// Selector resource
        /// </summary>
        RMISSelector _Selector;
        /// <summary>
        /// Primer
        /// </summary>
        ExplResource _Primer;
        /// <summary>
        /// Decline line extension for this hole
        /// </summary>
        BaseTie _DLineExt;
        /// <summary>
        /// Depth in metres
        /// </summary>
        double _Depth;
        /// <summary>
        /// Deck start for checking
        /// </summary>
        double _OldDeckStart;
        /// <summary>
        /// Deck end for checking
        /// </summary>
        double _OldDeckLength;
        /// <summary>
        /// Programmed delay time
        /// </summary>
        double _ProgramTime;
        /// <summary>
        /// Blasthole's horizon ID
        /// </summary>
        int	_Horizon;
        /// <summary>
        /// Index into the selector for the chosen length
        /// </summary>
        int _ISLengthInx;
        /// <summary>
        /// Number of boosters to use
        /// </summary>
        int	_PrimerCount;
        /// <summary>
        /// Index of deck in the loading
        /// </summary>
        int	_DeckInx;
        /// <summary>
        /// Unique ID
        /// </summary>
        uint _IkonID;
        /// <summary>
        /// Offset applied after last time
        /// </summary>
        double _DesignOffset;
        /// <summary>
        /// Initiation position in the deck
        /// </summary>
        InitPointPosition _Position;
        /// <summary>
        /// Auto programmed
        /// </summary>
        bool _AutoTime;
        /// <summary>
        /// Information from an IKON
        /// </summary>
        bool _Editted; 
		/// <summary>
		/// Value returned from Ikon
		/// </summary>
		int [] _DetData;

        /// <summary>
        /// Variable to linked the fire information to the InitiationPoint
        /// </summary>
        int _IkonFlag;

        /// <summary>
		/// The corresponding Drx IS
		/// </summary>
        ISResource _Drx;

        /// <summary>
		/// The corresponding DrxID
		/// </summary>
        string _DrxID;

        /// <summary>
		/// If the holes exists only because of the operator ordering extra holes
		/// </summary>
        bool _IsExtraDet;

        /// <summary>
		/// If the holes exists in the first or the second hole of the extra hole include the det and drx
		/// </summary>
        bool _isPartOfExtraHole;

        /// <summary>
		/// The corresponding BoosterID
		/// </summary>
        string _BoosterID;

        /// <summary>        
        /// Logger type - loggerI or LoggerII
        /// </summary>
        CDDefinitions.EBSLoggerType _loggerType;

        /// <summary>
		/// Logger II det flags
		/// </summary>
        Galmevo.CommonDesign.Classes.rootPatternBlasterLoggerHoleDetFlags _loggerIIDetFlags;

        /// <summary>
		/// Logger II det test result
		/// </summary>
        Galmevo.CommonDesign.Classes.rootPatternBlasterLoggerHoleDetTestResult _loggerIIDetTestResult;

        /// <summary>
		/// Logger II det status
		/// </summary>
        string _loggerIIDetStatus;

        /// <summary>
		/// Logger II det extra hole
		/// </summary>
        bool _loggerIIDetExtraHole;

        /// <summary>
		/// Logger II det deleted hole
		/// </summary>
        bool _loggerIIDetDeletedHole;

        /// <summary>
        /// Percentage depth of the priming point
        /// </summary>
        double _PercentageDepth = 90;
        #endregion

        #region Properties

        /// <summary>
        /// Hole loading to which the prime belongs
        /// Should only ever be set by CHoleLoading
        /// </summary>
        public HoleLoading Loading
            {
            get { return _Loading; }

            internal set { _Loading = value; }
            }

        /// <summary>
        /// Initiation system resource
        /// </summary>
        public RMISSelector Selector
            {
            get { return _Selector; }
            set { SetSelector (value); }
            }

        /// <summary>
        /// Explosive resource being primed
        /// </summary>
        public ExplResource Primer
            {
            get { return _Primer; }
            set { SetPrimer (value); }
            }

        /// <summary>
        /// If the hole has a decline existing (@UPLINES)
        /// </summary>
        public BaseTie DLineExt
            {
            get { return _DLineExt; }
            set { _DLineExt = value; }
            }

        /// <summary>
        /// Depth in the hole in metres
        /// </summary>
        public double	Depth
            {
            get { return _Depth; }
            set { SetDepth (value); }
            }

        /// <summary>
        /// Delay time entered by the user
        /// </summary>
        public double ProgramTime
            {
            get { return _ProgramTime; }
            set { SetProgTime (value); }
            }

        /// <summary>
        /// Which horizon it is in
        /// </summary>
        public int	Horizon
            {
            get { return _Horizon; }
            set { _Horizon = value; }
            }

        /// <summary>
        /// Length of initiation system to use
        /// </summary>
        public int  ISLengthInx
            {
            get { return _ISLengthInx; }
            }

        /// <summary>
        /// Number of boosters to use
        /// </summary>
        public int PrimerCount
            {
            get { return _PrimerCount; }
            set { _PrimerCount = value; }
            }

        /// <summary>
        /// Deck INX
        /// </summary>
        public int	DeckInx
            {
            get { return _DeckInx; }

            internal set { _DeckInx = value; }
            }

        /// <summary>
        /// Coordinates ID
        /// </summary>
        public uint IkonID
            {
            get { return _IkonID; }
            set { _IkonID = value; }
            }

        /// <summary>
        /// Gets or sets the direction of the charge.
        /// </summary>
        /// <value>
        /// 0 - Top charge
        /// 1 - Bottom charge.
        /// </value>
        public int ChargeIndex
            {
            get;
            set;
            }

        /// <summary>
        /// Gets or sets the number of charges to perform on this init.
        /// </summary>
        /// <value>
        /// The number of charges to perform on this.
        /// </value>
        public int ChargeNum
            {
            get;
            set;
            }

        /// <summary>
        /// Determines the order items should be displayed in
        /// </summary>
        public int DisplayIndex
            {
            get;
            set;
            }

        /// <summary>
        /// Horizon Index
        /// </summary>
        public int HorizonIndex
            {
            get;
            set;
            }

        /// <summary>
        /// Some fire information
        /// </summary>
        public int[] DetData
            {
            get { return _DetData; }
            set { _DetData = value; }
            }

        /// <summary>
        /// Design offset applied when auto calculating prog time
        /// </summary>
        public double DesignOffset
            {
            get { return _DesignOffset; }
            set { SetDesignOffset (value); }
            }

        /// <summary>
        /// Initiation position
        /// </summary>
        public InitPointPosition Position
            {
            get { return _Position; }
            set { SetPosition (value); }
            }

        /// <summary>
        /// Whether the time is automatically determined.
        /// </summary>
        public bool	AutoTime
            {
            get { return _AutoTime; }
            set { _AutoTime = value; }
            }

        /// <summary>
        /// Some fire information
        /// </summary>
        public int IkonFlag
            {
			get { return _IkonFlag; }
			set { _IkonFlag = value; }
			}

        /// <summary>
		/// The corresponding Drx IS
		/// </summary>
        public ISResource Drx
            {
			get { return _Drx; }
			set { _Drx = value; }
			}

        /// <summary>
		/// The corresponding DrxID
		/// </summary>
        public string DrxID
            {
			get { return _DrxID; }
			set { _DrxID = value; }
			}

        /// <summary>
		/// The corresponding BoosterID
		/// </summary>
        public string BoosterID
            {
			get { return _BoosterID; }
			set { _BoosterID = value; }
			}

        /// <summary>
        /// Percentage depth of the priming point
        /// </summary>
        public double PercentageDepth
            {
            get { return _PercentageDepth; }
            set { _PercentageDepth = value; }
            }

        /// <summary>
		/// If the holes exists in the first or the second hole of the extra hole include the det and drx
		/// </summary>
        public bool IsPartOfExtraHole
            {
			get { return _isPartOfExtraHole; }
			set { _isPartOfExtraHole = value; }
			}

        /// <summary>
		/// If the holes exists only because of the operator ordering extra holes
		/// </summary>
        public bool IsExtraDet
            {
            get { return _IsExtraDet; }
            set { _IsExtraDet = value; }
            }

        /// <summary>
        /// Used to ease the configuring of the UI elements
        /// </summary>
        public string DisplayInitiator
            {
            get { return _Selector?.XRID; }

            set { SetSelector (value); }
            }

        /// <summary>
        /// Used to ease the configuring of the UI elements
        /// </summary>
        public string DisplayDrx
            {
            get { return _Drx?.GetGRID () ?? string.Empty; }

            set { SetDrx (value); }
            }

        /// <summary>
        /// Used to ease the configuring of the UI elements
        /// </summary>
        public string DisplayPrimer
            {
            get { return _Primer?.GetGRID () ?? ""; }

            set { SetPrimer (value); }
            }

        /// <summary>
        /// Display string for the depth
        /// </summary>
        public double DisplayDepth
            {
            get { return UnitsMgr.Convert (_Depth, UnitType.Depth); }

            set { Depth = UnitsMgr.ConvertExternal (value, UnitType.Depth); }
            }

        /// <summary>
        /// Display nice format
        /// </summary>
        public string DisplayInitiator2
            {
            get
                {
                // From the old version - the ISLengthInx is not in agreement with the
                // resource, because ISLengthInx refers to an Initiation System in selector
                string name = Selector?.Resources[0].Name;
                if (Selector != null)
                    {
                    if (Selector.ItemType == SelectorType.ISPAL_EBS
                        || Selector.ItemType == SelectorType.ISPAL_WIRELESS)
                        {
                        // EBS4 and Logger2 selectors show the programmed time, or (?) when it is
                        // undefined. Other types show the nominal delay.
                        if (ProgramTime == ISResource.EBS_UNDEF_TIME)
                            {
                            name += " (?)ms ";
                            }
                        else
                            {
                            name += " " + ProgramTime.ToString ("F0") + "ms ";
                            }
                        }
                    else
                        {
                        name += " " + Selector.NomDelay.ToString ("F0") + "ms ";
                        }
                    // Length
                    if (ISLengthInx > -1 && ISLengthInx < Selector.Resources.Count)
                        {
                        name += UnitsMgr.DisplayStrWithUnits (Selector [ISLengthInx].UnitLength,
                                                             UnitType.Length, "F1");
                        }
                    else
                        {
                        name += UnitsMgr.DisplayStrWithUnits (Selector [Selector.Resources.Count - 1].UnitLength,
                                                             UnitType.Length, "F1");
                        }
                    }
                else
                    {
                    name = "";
                    }
                return name;
                }
            }

        /// <summary>
        /// Nice format
        /// </summary>
        public string DisplayPrimer2
            {
            get
                {
                string name = _Primer?.PackName;

                if (PrimerCount > 1 && name != null)
                    {
                    name += " X" + PrimerCount.ToString ();
                    }

                return name;
                }
            }

        /// <summary>
        /// Display IkonID
        /// </summary>
        public string DisplayIkonID
            {
            get
                {
                if (IkonID != 0)
                    {
                    // The ID is shown as 8 hex digits. Zero gives null.
                    return IkonID.ToString ("X8");
                    }

                return null;
                }
            }

        /// <summary>
        /// Is it an IKON
        /// </summary>
        public bool Editted
            {
            get { return _Editted; }
            set { _Editted = value; }
            }

        /// <summary>
        /// Logger type for Ikon fires. Logger(i) or Logger II
        /// </summary>
        public CDDefinitions.EBSLoggerType LoggerType
            {
            get { return _loggerType; }

            set { _loggerType = value; }
            }

        /// <summary>
		/// Logger II det status
		/// </summary>
        public string LoggerIIDetStatus
            {
            get { return _loggerIIDetStatus; }
            set { _loggerIIDetStatus = value; }
            }

        /// <summary>
        /// Logger II det flags
        /// </summary>
        public Galmevo.CommonDesign.Classes.rootPatternBlasterLoggerHoleDetFlags LoggerIIDetFlags
            {
            get { return _loggerIIDetFlags; }
            set { _loggerIIDetFlags = value; }
            }

        /// <summary>
        /// Logger II det test result
        /// </summary>
        public Galmevo.CommonDesign.Classes.rootPatternBlasterLoggerHoleDetTestResult LoggerIIDetTestResult
            {
            get { return _loggerIIDetTestResult; }
            set { _loggerIIDetTestResult = value; }
            }

        /// <summary>
        /// Logger II det extra hole
        /// </summary>
        public bool LoggerIIDetExtraHole
            {
            get { return _loggerIIDetExtraHole; }
            set { _loggerIIDetExtraHole = value; }
            }

        /// <summary>
        /// Logger II det deleted hole
        /// </summary>
        public bool LoggerIIDetDeletedHole
            {
            get { return _loggerIIDetDeletedHole; }
            set { _loggerIIDetDeletedHole = value; }
            }

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor for IXmlSerialize
        /// </summary>
        public InitiationPoint ()
            {
            _Loading = null;
            _Selector = null;
            _Primer = null;
            _DLineExt = null;
            _Depth = 0;
            _OldDeckStart = 0;
            _OldDeckLength = 0;
            // New points start with an undefined time and ID, bottom priming, and one booster.
            _ProgramTime = ISResource.EBS_UNDEF_TIME;
            _Horizon = 0;
            _ISLengthInx = 0;
            _PrimerCount = 1;
            _DeckInx = 0;
            _IkonID = ISResource.EBS_UNDEF_ID;
            _DesignOffset = 0;
            _Position = InitPointPosition.Bottom;
            _AutoTime = false;
            _DetData = new int [4];
            // DetData always has four slots: status1, status2, program and format.
            _DetData [0] = 0;		// status1 = 0 no det
            _DetData [1] = 0;		// status2 is zero on seperate CFs, we can just call it 0
            _DetData [2] = 0;		// program = 0;
            _DetData [3] = 1;		// format bit 0 = 1 => short format;
            _IkonFlag = 0xff;       // flag to ikon data
            _loggerIIDetTestResult = Classes.rootPatternBlasterLoggerHoleDetTestResult.NotTested;
            }

        /// <summary>
        /// Constructor for adding priming device by user
        /// </summary>
        /// <param name="loading">Hole loading reference</param>
        /// <param name="selector">Selector to be primed</param>
        public InitiationPoint (HoleLoading loading, RMISSelector selector) : this ()
            {
            _Loading = loading;
            _Selector = selector;
            }

        /// <summary>
        /// Constructor for auto Top primer
        /// </summary>
        /// <param name="selector">Selector to be primed</param>
        public InitiationPoint (RMISSelector selector, InitPointPosition position) : this ()
            {
            _Selector = selector;
            _Position = position;
            }

        /// <summary>
        /// Constructor for custom position
        /// </summary>
        /// <param name="selector">Selector to be primed</param>
        public InitiationPoint (RMISSelector selector, double depth) : this ()
            {
            _Selector = selector;
            _Depth = depth;
            _Position = InitPointPosition.Custom;
            }

        /// <summary>
        /// Constructor for custom position and custom delay
        /// </summary>
        /// <param name="selector">Selector to be primed</param>
        /// <param name="depth">Depth of initiation system to be placed at.</param>
        /// <param name="programTime">Delay number.</param>
        public InitiationPoint (RMISSelector selector, double depth, double programTime)
            : this (selector, depth)
            {
            // The time goes through the setter, so it is rounded again and marks the point as
            // edited.
            ProgramTime = Math.Round (programTime);
            }

        #endregion

        #region Method

        /// <summary>
        /// Set length index based on the cosmos variant and the initiation
        /// </summary>
        /// <param name="variantId">cosmos variant Id</param>
        public void SetLengthIndexForVariant (Guid? variantId)
            {
            if (variantId.HasValue)
                {
                // The first resource whose variant matches sets the index, and the method returns
                // without re-selecting the length. If nothing matches, or there is no variant, the
                // length is chosen by depth.
                for (int i = 0; i < Selector.Resources.Count; i++)
                    {
                    if (Selector.Resources[i].CosmosVariantID == variantId)
                        {
                        _ISLengthInx = i;
                        return;
                        }
                    }
                }

            UpdateProductLength ();
            }

        /// <summary>
        /// Method to update the position of the prime in the hole and making sure
        /// it's within the regulations.
        /// </summary>
        public void UpdatePosition ()
            {
            double offset;
            double primeOffset = BlastContext.Context.BaseDesignData.MaxPrimerOffset;

            // A point with no loading, or with a deck index outside the decks, is marked as
            // unplaced (-1). The stored deck length is reset so that custom rescaling cannot use
            // stale values later.
            if (_Loading == null || _DeckInx < 0 || _DeckInx > _Loading.Decks.Count - 1)
                {
                _OldDeckLength = 0;
                _DeckInx = -1;
                return;
                }

            HoleLoadingDeck primeDeck = _Loading.Decks[_DeckInx];

            // find uppermost explosive deck
            int startDeckInx = _DeckInx;
            // This walks upward while the deck above is explosive, so startDeckInx ends at the
            // first deck of the contiguous explosive run that holds the primed deck.
            while (startDeckInx > 0 && _Loading.Decks[startDeckInx - 1].IsNonExplosive == false)
                {
                startDeckInx--;
                }

            // find lowermost explosive deck
            int endDeckInx = _DeckInx;
            // This walks downward through the contiguous explosive decks. When pillow decks are
            // enabled, a pillow deck also stops the run, so priming never spans a pillow.
            while (endDeckInx < _Loading.Decks.Count - 1 && 
                _Loading.Decks[endDeckInx].IsNonExplosive == false &&
                _Loading.Decks[endDeckInx + 1].IsNonExplosive == false &&
                (BlastContext.Context.BaseDesignData.UsePillowDecks == false || _Loading.Decks[endDeckInx + 1].IsPillow == false))
                {
                endDeckInx++;
                }

            HoleLoadingDeck deck = null;

            switch (_Position)
                {
                case InitPointPosition.Top:
                    deck = _Loading.Decks[startDeckInx];
                    offset = primeOffset;

                    // Top priming sits MaxPrimerOffset below the start of the uppermost explosive
                    // deck in the run, but never below that deck's centre. For example, with
                    // DeckStart 4, DeckCentre 5 and an offset of 1.5, the depth is 5.5, which is
                    // clamped to 5.
                    _Depth = deck.DeckStart + offset;
                    if (_Depth > deck.DeckCentre)
                        _Depth = deck.DeckCentre;

                    break;
                case InitPointPosition.Middle:
                    // Middle priming is the midpoint of the whole contiguous explosive run, from
                    // the start of the first deck to the end of the last, not the centre of the
                    // primed deck.
                    _Depth = (_Loading.Decks[endDeckInx].DeckEnd + _Loading.Decks[startDeckInx].DeckStart) / 2;
                    break;

                case InitPointPosition.Bottom:
                    offset = primeOffset;
                    deck = _Loading.Decks[endDeckInx];

                    // Bottom priming sits MaxPrimerOffset above the end of the lowermost explosive
                    // deck in the run, but never above that deck's centre. For example, with
                    // DeckEnd 10, DeckCentre 8 and an offset of 3, the depth is 7, which is raised
                    // to 8.
                    _Depth = deck.DeckEnd - offset;
                    if (_Depth < deck.DeckCentre)
                        _Depth = deck.DeckCentre;

                    break;

                case InitPointPosition.Grade:
                    if (_Loading.Grade < _Loading.Decks[startDeckInx].DeckStart)
                        {
                        offset = primeOffset;
                        if (_Loading.Decks[startDeckInx].DeckStart + offset > _Loading.Decks[startDeckInx].DeckCentre)
                            {
                            _Depth = _Loading.Decks[startDeckInx].DeckCentre;
                            }
                        else
                            {
                            _Depth = _Loading.Decks[startDeckInx].DeckStart + offset;
                            }
                        }
                    else if (_Loading.Grade > _Loading.Decks[endDeckInx].DeckEnd)
                        {
                        offset = primeOffset;
                        if (_Loading.Decks[endDeckInx].DeckEnd - offset < _Loading.Decks[endDeckInx].DeckCentre)
                            {
                            _Depth = _Loading.Decks[endDeckInx].DeckCentre;
                            }
                        else
                            {
                            _Depth = _Loading.Decks[endDeckInx].DeckEnd - offset;
                            }                        
                        }
                    else
                        {
                        _Depth = _Loading.Grade;
                        }

                    break;

                case InitPointPosition.Custom:
                    // The depth is rescaled only when the primed deck has moved or changed length
                    // since it was last stored. The comparison uses SMALL_DIFF to avoid reacting
                    // to floating-point noise.
                    if (Math.Abs (_OldDeckStart - primeDeck.DeckStart) > CDDefinitions.SMALL_DIFF
                        || Math.Abs (_OldDeckLength - primeDeck.Length) > CDDefinitions.SMALL_DIFF)
                        {
                        // A stored length of zero means the depth is pinned (see FixedCustomDepth
                        // and SetDepth), so the depth is not rescaled. The check also avoids a
                        // division by zero.
                        if (_OldDeckLength != 0)
                            {
                            // The relative position within the old deck is mapped onto the current
                            // explosive run. For example, depth 6 in an old deck starting at 5
                            // with length 4 gives 0.25. On a new run from 10 to 18, that becomes
                            // 10 + 0.25 × 8 = 12.
                            double depth = (_Depth - _OldDeckStart) / _OldDeckLength;
                            _Depth = _Loading.Decks[startDeckInx].DeckStart + depth *
                                (_Loading.Decks[endDeckInx].DeckEnd - _Loading.Decks[startDeckInx].DeckStart);

                            // The stored start and length are taken from the primed deck alone,
                            // but the rescale above spans the whole run. When the run has more
                            // than one deck, the next call will see a difference again.
                            _OldDeckLength = primeDeck.Length;
                            _OldDeckStart = primeDeck.DeckStart;
                            }
                        }
                    // A custom depth is kept at least MaxPrimerOffset inside both ends of the
                    // explosive run. If the run is shorter than twice the offset, the point goes
                    // to the run's midpoint instead.
                    if (_Depth < _Loading.Decks[startDeckInx].DeckStart + primeOffset)
                        {
                        offset = primeOffset;
                        if (_Loading.Decks[startDeckInx].DeckStart + offset
                                > _Loading.Decks[endDeckInx].DeckEnd - primeOffset)
                            {
                            _Depth = (_Loading.Decks[endDeckInx].DeckEnd + _Loading.Decks[startDeckInx].DeckStart) / 2;
                            }
                        else
                            {
                            _Depth = _Loading.Decks[startDeckInx].DeckStart + offset;
                            }
                        }
                    else if (_Depth > _Loading.Decks[endDeckInx].DeckEnd - primeOffset)
                        {
                        offset = primeOffset;
                        if (_Loading.Decks[endDeckInx].DeckEnd - offset
                                < _Loading.Decks[startDeckInx].DeckStart + primeOffset)
                            {
                            _Depth = (_Loading.Decks[endDeckInx].DeckEnd + _Loading.Decks[startDeckInx].DeckStart) / 2;
                            }
                        else
                            {
                            _Depth = _Loading.Decks[endDeckInx].DeckEnd - offset;
                            }
                        }
                    break;
                }

            // The depth is clamped to just inside the hole. This keeps it strictly less than
            // Length, so the deck search below finds a deck whose end lies beyond it.
            if (_Depth >= _Loading.Length)
                _Depth = _Loading.Length - 0.0001;

            if (_Depth < 0)
                _Depth = 0;

            // The deck index is recomputed as the first deck whose end lies below the depth. If
            // none qualifies, the index is clamped to the last deck.
            _DeckInx = 0;
            while (_DeckInx < _Loading.Decks.Count)
                {
                if (_Depth < _Loading.Decks[_DeckInx].DeckEnd)
                    break;
                _DeckInx++;
                }
            if (_DeckInx > _Loading.NumDecks - 1)
                _DeckInx = _Loading.NumDecks - 1;

            // The depth may have changed, so the initiation-system length is re-selected to match.
            UpdateProductLength ();
            }

        /// <summary>
        /// Static method for returning a depth given length and priming position
        /// </summary>
        /// <param name="deckLength">Length of the deck</param>
        /// <param name="position">Position of the priming point</param>
        /// <param name="percentageDepth">If the deck is position Custom, we use the
        /// percentage to tell us where the priming point should be from the Top and Bottom of the deck</param>
        /// <returns>The new depth</returns>
        public static double GetDepth (double deckLength, InitPointPosition position, double percentageDepth)
            {
            double primeOffset = BlastContext.Context.BaseDesignData.MaxPrimerOffset;
            // The starting value is replaced by every case in the switch. It only matters as the
            // result for an unrecognised position, which falls to the default case anyway.
            double depth = deckLength - primeOffset;

            switch (position)
                {
                case InitPointPosition.Top:
                    depth = primeOffset;
                    break;
                case InitPointPosition.Middle:
                    depth = deckLength / 2;
                    break;
                default:
                case InitPointPosition.Bottom:
                    depth = deckLength - primeOffset;
                    break;
                case InitPointPosition.Custom:
                    // A custom position is a percentage of the deck length measured from the top.
                    // For example, 90% of a 10 m deck gives 9.
                    depth = (percentageDepth * deckLength) / 100;
                    break;
                }

            // Any depth within MaxPrimerOffset of either end falls back to the middle of the deck.
            // This includes every position on a deck shorter than twice the offset.
            if (depth < primeOffset || depth > deckLength - primeOffset)
                {
                depth = deckLength / 2;
                }

            // A negative deck length would otherwise produce a negative depth.
            depth = Math.Max (depth, 0);

            return depth;
            }

        /// <summary>
        /// Fix the depth on the current deck for future changes
        /// Used in Ratios and fix co-ordinates
        /// </summary>
        public void FixedCustomDepth ()
            {
            // Zeroing the stored deck length stops UpdatePosition from rescaling the custom depth
            // when the deck changes.
            _OldDeckLength = 0;
            }

        /// <summary>
        /// Position is of type Top
        /// </summary>
        /// <remarks> We now also need to update the percent depth.</remarks>
        public void TopPrime ()
            {
            _Position = InitPointPosition.Top;
            // The percentages set in TopPrime, BottomPrime, MidPrime and CustomPrime are the
            // values that GetDepth uses when the position is Custom.
            _PercentageDepth = 10;
            UpdatePosition ();
            if (_Loading != null)
                _Loading.ClearTemplate ();
            }

        /// <summary>
        /// Position is of type Bottom
        /// </summary>
        /// <remarks> We now also need to update the percent depth.</remarks>
        public void BottomPrime ()
            {
            _Position = InitPointPosition.Bottom;
            _PercentageDepth = 90;
            UpdatePosition ();
            if (_Loading != null)
                _Loading.ClearTemplate ();
            }

        /// <summary>
        /// Position is of type Middle
        /// </summary>
        /// <remarks> We now also need to update the percent depth.</remarks>
        public void MidPrime ()
            {
            _Position = InitPointPosition.Middle;
            _PercentageDepth = 50;
            UpdatePosition ();
            if (_Loading != null)
                _Loading.ClearTemplate ();
            }

        /// <summary>
        /// Position is of type Grade
        /// </summary>
        public void GradePrime ()
            {
            _Position = InitPointPosition.Grade;
            UpdatePosition ();
            if (_Loading != null)
                _Loading.ClearTemplate ();
            }

        /// <summary>
        /// Position is of type Custom
        /// </summary>
        public void CustomPrime ()
            {
            _Position = InitPointPosition.Custom;
            _PercentageDepth = 50;
            UpdatePosition ();
            if (_Loading != null)
                _Loading.ClearTemplate ();
            }
                
        /// <summary>
        /// To string.
        /// </summary>
        /// <returns></returns>
        public override string ToString ()
            {
            string desc = "Unknown";

            if (_Selector != null)
                {
                desc = _Selector.XRID;
                }

            return string.Format ("{0} depth {1:F1} deck {2}, position {3}, ISlength {4}, horizon {5}, prog Time {6:F0} ",
                desc,
                _Depth, _DeckInx, _Position, _ISLengthInx, _Horizon, _ProgramTime);
            }

        public string ToStringRule ()
            {
            string ISResource = "Unknown";
            var ISResource2 = Selector?.Manager?.GetResource (Selector?.XRID) as ISResource;

            if (ISResource2 != null)
                {
                ISResource = ISResource2.GetUsefulDisplayString ();
                }

            string pos = Position.ToString ();
            if (Position == InitPointPosition.Custom)
                {
                pos += string.Format (" {0:F0}%", PercentageDepth);
                }

            return string.Concat (ISResource, " position ", pos);
            }

        /// <summary>
        /// Nice version
        /// </summary>
        /// <returns></returns>
        public string ToStringX ()
            {
            string res = "";

            if (Selector != null)
                {
                if (Selector.IsEBS ())
                    {
                    if (ProgramTime != ISResource.EBS_UNDEF_TIME)
                        {
                        res = string.Format ("{0} {1:F1}ms", Selector.DeviceResource.Abbrev, ProgramTime);
                        }
                    else
                        {
                        res = string.Format ("{0} (?)ms", Selector.DeviceResource.Abbrev);
                        }
                    }
                else if (Selector.IsGoldDet ())
                    {
                    res = string.Format ("{0} {1:F0}ms", Selector.DeviceResource.Abbrev, 
                                         Selector.DeviceResource.Nom2);
                    }
                else if (Selector.HasDelay ())
                    {
                    res = string.Format ("{0} {1:F0}ms", Selector.DeviceResource.Abbrev,
                                         Selector.DeviceResource.Nom1);
                    }
                else
                    {
                    res = string.Format ("{0}", Selector.Abbreviation);
                    }
                    
                // If length, add it.
                if (Selector.HasLengths ())
                    {
                    res += string.Format (" {0:F0}{1}", 
                                         UnitsMgr.Convert (Selector.GetLengthUsed (_ISLengthInx),
                                                          UnitType.Length),
                                         UnitsMgr.UnitStr (UnitType.Length));
                    }

                res += Environment.NewLine +
                    string.Format ("Positioned at {0:f1}{1} in horizon {2}", 
                                   UnitsMgr.Convert (_Depth, UnitType.Length), 
                                   UnitsMgr.UnitStr (UnitType.Length), _Horizon);
                }
            if (Primer != null)
                {
                res += Environment.NewLine +
                    string.Format ("{0} {1:F1}{2}", Primer.Abbrev, 
                                   UnitsMgr.Convert (Primer.PackWght * PrimerCount, 
                                                    UnitType.ProductWeight),
                                   UnitsMgr.UnitStr (UnitType.ProductWeight));
                }

            return res;
            }

        /// <summary>
        /// Rounds off the time depending on the settings of sub-millisecond and format.
        /// </summary>
        /// <param name="delay"></param>
        /// <returns></returns>
        public static double RoundDelayTime (double delay)
            {
            if (BlastContext.Context?.SPDesignData.AllowSubMSTiming == true)
                {
                // With sub-millisecond timing enabled, times are rounded to 0.1 ms. For example,
                // 12.34 becomes 12.3. Otherwise they are rounded to whole milliseconds.
                return Math.Round (delay * 10) / 10;
                }
            else
                {
                return Math.Round (delay);
                }
            }

        /// <summary>
        /// Sets the automatic calculated time with the design offset
        /// </summary>
        /// <param name="time">Time calculated by the logic</param>
        /// <returns>Whether the time does not result in a negative delay number</returns>
        public bool SetAutoTime (double time)
            {
            // The time plus the design offset must be non-negative. Otherwise the time is left
            // unchanged and auto timing is switched off, so the caller can report the failure.
            if (time + _DesignOffset >= 0)
                {
                _ProgramTime = RoundDelayTime (time + _DesignOffset);
                _AutoTime = true;
                return true;
                }
            else
                {
                _AutoTime = false;
                return false;
                }
            }

        /// <summary>
        /// Sets the ikon data with the extra flags variable
        /// </summary>
        /// <param name="id">Ikon id</param>
        /// <param name="status1">Status1</param>
        /// <param name="status2">Status2</param>
        /// <param name="program">Program</param>
        /// <param name="format">Format</param>
        /// <param name="ikonFlag">Extra info to what the ikon flag should do</param>
        /// <param name="isPartOfExtraHole">Is this hole part of an extra hole</param>
		public void SetIkonData (uint id, byte status1, byte status2, int program, 
                                int format, int ikonFlag, CDDefinitions.EBSLoggerType loggerType, bool isPartOfExtraHole = false,
                                string loggerIIDetStatus = null, Galmevo.CommonDesign.Classes.rootPatternBlasterLoggerHoleDetFlags loggerIIDetFlags = null, 
                                Galmevo.CommonDesign.Classes.rootPatternBlasterLoggerHoleDetTestResult? loggerIIDetTestResult = null, 
                                bool? loggerIIDetExtraHole = null, bool? loggerIIDetDeletedHole = null, 
                                string wgBoosterId = null, string wgDrxId = null)
            {
            IkonID = id;
            DetData = new int [4];
            // A zero status1 means the status bytes were not supplied, so both keep the zero they
            // start with in the new array.
            if (status1 != 0)		// donth have this data, so don't passit.
                {
                DetData [0] = status1;
                DetData [1] = status2;
                }
            DetData [2] = program;
            DetData [3] = format;

            _IkonFlag = ikonFlag;
            _isPartOfExtraHole = isPartOfExtraHole;

            _loggerType = loggerType;
            _loggerIIDetStatus = loggerIIDetStatus;
            _loggerIIDetFlags = loggerIIDetFlags;
            _loggerIIDetTestResult = loggerIIDetTestResult ?? Classes.rootPatternBlasterLoggerHoleDetTestResult.NotTested;
            _loggerIIDetExtraHole = loggerIIDetExtraHole ?? false;
            _loggerIIDetDeletedHole = loggerIIDetDeletedHole ?? false;
            // When no Logger II flags are supplied but an ikon flag is, the flags are built from
            // the ikon flag. Bit 0x20 marks an extra detonator.
            if (_loggerIIDetFlags == null && _IkonFlag != 0)
                {
                _loggerIIDetFlags = new Classes.rootPatternBlasterLoggerHoleDetFlags ();
                _loggerIIDetFlags.Missing = Classes.SPEBSLogger2Mapping.LoggerIIMissingFlag (((byte) _IkonFlag));
                if ((_IkonFlag & 0x20) == 0x20)
                    {
                    _loggerIIDetFlags.Extra = true;
                    }
                }

            _BoosterID = wgBoosterId;
            _DrxID = wgDrxId;
            }
        #endregion

        #region Queries

        /// <summary>
        /// Weight of explosives consumed
        /// </summary>
        public double ExplWeight ()
            {
            if (_Selector == null)
                return 0;

            if (_Selector.SoldInLengths ())
                return _Selector.ExplWieght ();

            // when priming something where there is deck to be consumed.
            return _Selector.CordResource.Cordwt / 1000 * (1 + BlastContext.Context.BaseDesignData.InholeWastePC / 100) * _Depth;
            }

        /// <summary>
        /// Cord cost
        /// </summary>
        public double CordCost ()
            {
            double cost = 0;

            if (_Selector != null)
                {
                cost += _Selector.CordCost * (1 + BlastContext.Context.BaseDesignData.InholeWastePC / 100) * _Depth;
                }
            return cost;
            }

        /// <summary>
        /// Device cost
        /// </summary>
        public double DeviceCost ()
            {
            double cost = 0;

            if (_Selector != null)
                {
                cost += _Selector.DeviceCost (_ISLengthInx);
                }
            if (_Primer != null)
                {
                cost += _Primer.Cost * _PrimerCount;
                }

            return cost;
            }

        /// <summary>
        /// Primer weight
        /// </summary>
        public double PrimerWeight ()
            {
            if (_Primer == null)
                return 0;

            return _Primer.PackWght * _PrimerCount;
            }
        /// <summary>
        /// Set a new resource manager for any resource field. To be used when a resource is shared with 
        /// different managers.
        /// </summary>
        /// <param name="mgr"></param>
        public void SetNewManager (RMSelectorMgr mgr)
            {
            if (_Selector != null)
                {
                _Selector = mgr.GetSelector (_Selector.XRID, true);
                }

            _Primer = (ExplResource)mgr.GetResource (_Primer);
            _Drx = (ISResource)mgr.GetResource (_Drx);
            }

        /// <summary>
        /// Gets the depth of the closest deck in the hole with an upline
        /// </summary>
        /// <returns></returns>
        public double GetNearestUpline ()
            {
            // This returns -1 when cord tracing is off or the primed deck has its own upline.
            // Otherwise the deck on the nearer side of the centre is checked first.
            if (_Loading.CordTracing == null || _Loading.Decks [_DeckInx].Upline)
                return -1;

            if (Depth < _Loading.Decks [_DeckInx].DeckCentre)		// before centre
                {
                if (_DeckInx > 0 && _Loading.Decks [_DeckInx - 1].Upline)
                    return _Loading.Decks [_DeckInx - 1].DeckEnd;
                else if (_DeckInx < _Loading.NumDecks - 1 && _Loading.Decks [_DeckInx + 1].Upline)
                    return _Loading.Decks [_DeckInx + 1].DeckStart;
                }
            else													// after centre
                {
                if (_DeckInx < _Loading.NumDecks - 1 && _Loading.Decks [_DeckInx + 1].Upline)
                    return _Loading.Decks [_DeckInx + 1].DeckStart;
                else if (_DeckInx > 0 && _Loading.Decks [_DeckInx - 1].Upline)
                    return _Loading.Decks [_DeckInx - 1].DeckEnd;
                }

            // No upline adjacent
            return -1;
            }

        /// <summary>
        /// Update the consumption of products
        /// </summary>
        /// <param name="consumption">Consumption</param>
        public void UpdateConsumption (RMConsumption consumption, int numHoles)
            {
            if (_Selector != null)
                {
                switch (_Selector.ItemType)
                    {
                    case SelectorType.ISPAL_GOLDDET:
                    case SelectorType.ISPAL_EBS:
                    case SelectorType.ISPAL_SIGTUBE:
                    case SelectorType.ISPAL_ELECTRIC:
                    case SelectorType.ISPAL_WIRELESS:
                        // An index outside the selector's range consumes the longest available
                        // product instead, and the fourth argument is passed as true.
                        if (_ISLengthInx < 0 || _ISLengthInx >= _Selector.Count)
                            {
                            consumption.Add (_Selector [_Selector.LongestAvailable ()], 1, RMConsumptionType.ISItems, true,
                                            numHoles, _Selector);
                            }
                        else
                            {
                            // Use ByDeck consumption.
                            consumption.Add (_Selector [_ISLengthInx], 1, RMConsumptionType.ISItems, false, 
                                            numHoles, _Selector);
                            }
                        break;
                    case SelectorType.ISPAL_CORD:
                    case SelectorType.ISPAL_CORDINIT:
                        // Cord consumption is the depth with in-hole waste plus the surface tail,
                        // counted as surface use.
                        consumption.Add (_Selector [0],
                                        _Depth * (1 + BlastContext.Context.BaseDesignData.InholeWastePC / 100) + 
                                        BlastContext.Context.BaseDesignData.SurfaceTail, RMConsumptionType.ISLength,
                                        false, numHoles, _Selector);
                        break;
                    case SelectorType.ISPAL_CORDDEL:
                        consumption.Add (_Selector.CordDelayResource, 1, RMConsumptionType.ISItems, false, numHoles,
                                        _Selector);
                        // InitPointsByDepthIndexOf gives a position in depth order. The non-upline
                        // branch below uses the same value to index InitPoints.
                        int inx = _Loading.InitPointsByDepthIndexOf (this);
                        if (_Loading.UseUplines)
                            {
                            // With uplines, this point is charged cord reaching down to the next
                            // deeper initiation point. The deepest point is charged none.
                            if (inx > -1 && inx < _Loading.NumInitPoints - 1)
                                {
                                consumption.Add (_Selector.CordResource, _Loading.InitPointsByDepth (inx + 1)._Depth *
                                                (1 + BlastContext.Context.BaseDesignData.InholeWastePC / 100) +
                                                BlastContext.Context.BaseDesignData.SurfaceTail, RMConsumptionType.ISLength,
                                                false, numHoles, _Selector);
                                }
                            }
                        else
                            {
                            if (MultipleCoords)
                                {
                                consumption.Add (_Selector.CordResource, _Depth * 
                                                (1 + BlastContext.Context.BaseDesignData.InholeWastePC / 100) +
                                                BlastContext.Context.BaseDesignData.SurfaceTail, RMConsumptionType.ISLength,
                                                false, numHoles, _Selector);
                                }
                            else
                                {
                                // With shared cord, only the deepest point that uses the same
                                // selector is charged. This stops the cord from being counted once
                                // for every point on it.
                                double deepest = 0;
                                int deepestInx = inx;
                                for (int i = 0; i < _Loading.NumInitPoints; i++)
                                    {
                                    if (_Loading.InitPoints [i].Selector == _Loading.InitPoints [inx].Selector &&
                                       _Loading.InitPoints [i].Depth > deepest)
                                        {
                                        deepest = _Loading.InitPoints [i].Depth;
                                        deepestInx = i;
                                        }
                                    }
                                if (inx == deepestInx)
                                    {
                                    consumption.Add (_Selector.CordResource, _Depth *
                                                    (1 + BlastContext.Context.BaseDesignData.InholeWastePC / 100) +
                                                    BlastContext.Context.BaseDesignData.SurfaceTail, RMConsumptionType.ISLength,
                                                    false, numHoles, _Selector);
                                    }
                                }
                            }

                        break;
                    }
                }
            }

        /// <summary>
        /// Update consumption of Booster
        /// </summary>
        /// <param name="consumption">Consumption</param>
        public void UpdateBoosterConsumption (RMConsumption consumption, int numHoles)
            {
            if (_Primer != null)
                {
                consumption.Add (_Primer, _PrimerCount, RMConsumptionType.ExplItems,
                                false, _Primer.PackWght, numHoles);
                }
            }

        /// <summary>
		/// Update consumption of Waterguard Drx only
        /// </summary>
        /// <param name="consumption">Consumption</param>
		public void UpdateDrxConsumption (RMConsumption consumption, int numHoles)
			{
            if (_Drx != null)
                {
                consumption.Add (_Drx, 1, RMConsumptionType.ISItems,
                                false, numHoles);
                }
			}

        /// <summary>
        /// Make sure that the ISLengthInx is the correct length of product.
        /// </summary>
        public void UpdateProductLength ()
            {
            if (_Selector == null)
                {
                return;
                }

            double length;
            if (_DLineExt != null)
                {
                // The required length is the in-hole depth plus waste. Added to that is either the
                // downline extension with surface waste, or the fixed surface tail. For example, a
                // depth of 10 with 5% in-hole waste and a tail of 2 gives 12.5.
                length = _Depth * (1 + BlastContext.Context.BaseDesignData.InholeWastePC / 100) +
                    _DLineExt.Length * (1 + BlastContext.Context.BaseDesignData.SurfaceWastePC / 100);
                }
            else
                {
                length = _Depth * (1 + BlastContext.Context.BaseDesignData.InholeWastePC / 100) + 
                    BlastContext.Context.BaseDesignData.SurfaceTail;
                }

            // The selector picks the length index that suits the required length. Other code
            // treats a negative index as "use the longest available".
            _ISLengthInx = _Selector.GetBestLength (length);
            }

        /// <summary>
        /// Returns a particular resource used in the holeloading
        /// </summary>
        /// <returns>For products that are sold in lengths, will give the resource
        /// used at this location. For cord or something, will give the default resource.</returns>
        public ISResource GetResourceUsed ()
            {
            // This assumes a selector is set. For products sold in lengths, a negative index falls
            // back to the longest available.
            if (_Selector.SoldInLengths ())
                {
                if (_ISLengthInx < 0)
                    {
                    return _Selector[_Selector.LongestAvailable ()];
                    }
                else
                    {
                    return _Selector [_ISLengthInx];
                    }
                }
            else
                {
                return Selector.GetFirstResource ();
                }
            }

        /// <summary>
        /// Cloning an InitiationPoint
        /// </summary>
        /// <returns>A clone of this InitiationPoint</returns>
        public object Clone ()
            {           
            // This is a shallow copy. The loading, resources and the DetData array are shared with
            // the original.
            InitiationPoint clone = (InitiationPoint)this.MemberwiseClone ();
            return clone;
            }
        #endregion

        #region IXMLSerialize Members

        /// <summary>
        /// XmlSerializer.GetSchema - should not be called
        /// </summary>
        /// <returns></returns>
        public XmlSchema GetSchema ()
            {
            return null;
            }

        /// <summary>
        /// XmlSerializable Read Object
        /// </summary>
        /// <param name="reader">XmlReader</param>
        public void ReadXml (XmlReader reader)
            {
            XmlExtendedReader r = reader as XmlExtendedReader;

            // ReadXml expects an XmlExtendedReader; any other reader leaves r null.
            _Loading = (HoleLoading)r.ReadObjectValue ("Loading");
            // add RMSelector reference
            _Selector = (RMISSelector)r.ReadObjectValue ("Selector");
            // The selector and resources are re-resolved and reference-counted on load, so that
            // shared resources stay linked to the context's resource set.
            RMISSelector.AddRef (_Selector);

            _Primer = (ExplResource)r.ReadObjectValue ("Primer");
            // update explosive so we don't lose references
            _Primer = (ExplResource) BlastContext.Context.Resources.EnsureFromResources (_Primer);
            BaseResource.AddRef (_Primer);

            _Depth = r.ReadDouble ("Depth");
            _OldDeckStart = r.ReadDouble ("DeckS");
            _OldDeckLength = r.ReadDouble ("DeckE");
            // The loaded time is re-rounded to the current sub-millisecond setting.
            _ProgramTime = RoundDelayTime (r.ReadDouble ("Time"));
            _Horizon = r.ReadInt ("Horiz");
            _ISLengthInx = r.ReadInt ("LengInx");
            _PrimerCount = r.ReadInt ("NumPrim");
            _DeckInx = r.ReadInt ("Deck");
            _IkonID = r.ReadUInt32 ("IkonID");
            _DesignOffset = r.ReadDouble ("Offset");
            _Position = (InitPointPosition)r.ReadEnum ("Position", typeof (InitPointPosition));
            _AutoTime = r.ReadBool ("AutoTime");
            // The DetData defaults mirror the constructor. For example, Format defaults to 1 when
            // it is absent.
            _DetData [0] = r.ReadInt ("Status1", 0);
            _DetData [1] = r.ReadInt ("Status2", 0);
            _DetData [2] = r.ReadInt ("Program", 0);
            _DetData [3] = r.ReadInt ("Format", 1);
            _IkonFlag = r.ReadInt ("IkonFlag", 0xff);
            _isPartOfExtraHole = r.ReadBool ("IsPartOfExtraHole");

            int  int_loggerType = r.ReadInt("LoggerType", 4);
            // The logger type is stored as an integer and parsed back from its numeric string. A
            // missing value reads as 4.
            _loggerType = (CDDefinitions.EBSLoggerType) Enum.Parse(typeof (CDDefinitions.EBSLoggerType), int_loggerType.ToString(), true);

            _loggerIIDetStatus = r.ReadString ("LoggerIIDetStatus", string.Empty); 

            string string_loggerIIDetFlags = r.ReadString ("LoggerIIDetFlags", string.Empty); 
            if (!string.IsNullOrEmpty(string_loggerIIDetFlags))
                {
                _loggerIIDetFlags = string_loggerIIDetFlags.Deserialise<Classes.rootPatternBlasterLoggerHoleDetFlags> ();
                }
            
            // A missing test result reads as 3.
            int int_loggerIIDetTestResult = r.ReadInt("LoggerIIDetTestResult", 3);
            _loggerIIDetTestResult = (Classes.rootPatternBlasterLoggerHoleDetTestResult) 
                Enum.Parse (typeof (Classes.rootPatternBlasterLoggerHoleDetTestResult), int_loggerIIDetTestResult.ToString(), true);

            _loggerIIDetExtraHole = r.ReadBool ("LoggerIIDetExtraHole", false);

            _Drx = (ISResource)r.ReadObjectValue ("Drx");
            // update Drx so we don't lose references
            _Drx = (ISResource) BlastContext.Context.Resources.EnsureFromResources (_Drx);
            BaseResource.AddRef (_Drx);
            _DrxID = r.ReadString ("DrxID", null);
            _BoosterID = r.ReadString ("BoosterID", null);
            // Attributes missing from older files keep the field defaults, for example a
            // PercentageDepth of 90.
            _PercentageDepth = r.ReadDouble ("PercentageDepth", _PercentageDepth);
            _IsExtraDet = r.ReadBool ("IsExtraDet", _IsExtraDet);
            }

        /// <summary>
        /// XmlSerializable Write Object
        /// </summary>
        /// <param name="writer">XmlWriter</param>
        public void WriteXml (XmlWriter writer)
            {
            XmlExtendedWriter w = writer as XmlExtendedWriter;

            w.WriteObjectRef ("Loading", _Loading);
            w.WriteObjectRef ("Selector", _Selector);
            w.WriteObjectRef ("Primer", _Primer);
            w.WriteValue ("Depth", _Depth);
            w.WriteValue ("DeckS", _OldDeckStart);
            w.WriteValue ("DeckE", _OldDeckLength);
            w.WriteValue ("Time", _ProgramTime);
            w.WriteValue ("Horiz", _Horizon);
            w.WriteValue ("LengInx", _ISLengthInx);
            w.WriteValue ("NumPrim", _PrimerCount);
            w.WriteValue ("Deck", _DeckInx);
            w.WriteValue ("IkonID", _IkonID);
            w.WriteValue ("Offset", _DesignOffset);
            w.WriteValue ("Position", _Position);
            w.WriteValue ("AutoTime", _AutoTime);
            w.WriteValue ("Status1", _DetData [0]);
            w.WriteValue ("Status2", _DetData [1]);
            w.WriteValue ("Program", _DetData [2]);
            w.WriteValue ("Format", _DetData [3]);
            w.WriteValue ("IkonFlag", _IkonFlag);
            w.WriteValue ("IsPartOfExtraHole", _isPartOfExtraHole);
            w.WriteValue ("LoggerType", (int) _loggerType);
            w.WriteValue ("LoggerIIDetStatus", _loggerIIDetStatus);
            w.WriteValue ("LoggerIIDetFlags", _loggerIIDetFlags != null ? _loggerIIDetFlags.Serialise<Classes.rootPatternBlasterLoggerHoleDetFlags> () : string.Empty); 
            w.WriteValue("LoggerIIDetTestResult", (int) _loggerIIDetTestResult);
            w.WriteValue ("LoggerIIDetExtraHole", _loggerIIDetExtraHole);
            w.WriteObjectRef ("Drx", _Drx);
            w.WriteValue ("DrxID", _DrxID);
            w.WriteValue ("BoosterID", _BoosterID);
            w.WriteValue ("PercentageDepth", _PercentageDepth);
            w.WriteValue ("IsExtraDet", _IsExtraDet);
            }
        #endregion

        #region IComparable Members

        /// <summary>
        /// Compare InitiationPoint.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public int CompareTo (object obj)
            {
            // Points are ordered by depth. This assumes the argument is another InitiationPoint.
            return this.Depth.CompareTo ((obj as InitiationPoint).Depth);
            }

        #endregion

        #region Private

        /// <summary>
        /// Calls the display name modifier of field.
        /// </summary>
        /// <param name="value"></param>
        void SetSelector (RMISSelector selector)
            {
            // The template is cleared only when the selector actually changes. The downline
            // extension is always dropped, and the length is re-selected.
            if (_Loading != null && _Selector != selector)
                _Loading.ClearTemplate ();

            _Selector = selector;
            _DLineExt = null;
            UpdateProductLength ();
            }

        /// <summary>
        /// Places the initiation and offsets it to the right place depending on parameters
        /// and restrictions.
        /// </summary>
        void SetDepth (double depth)
            {
            // ensure prime position is to be custom    
            _Position = InitPointPosition.Custom;
            // set new depth
            _Depth = depth;
            // allow custom prime to move with changing decks by storing original deck start and length
            _OldDeckLength = 0;

            // update deck index as well as prime position
            if (_Loading != null)
                {
                // The depth is clamped into the nearest deck, and that deck's start and length are
                // stored so that a later UpdatePosition can move the custom point with the deck.
                HoleLoadingDeck deck = _Loading.GetNearestDeckAtDepth (_Depth);

                _DeckInx = deck.DeckInx;

                if (_Depth < deck.DeckStart)
                    _Depth = deck.DeckStart;
                if (_Depth > deck.DeckEnd)
                    _Depth = deck.DeckEnd;

                // store original deck start and length to allow custom prime to move 
                _OldDeckStart = deck.DeckStart;
                _OldDeckLength = deck.Length;

                _Loading.ClearTemplate ();
                }
            else
                {
                _DeckInx = -1;
                }

            // fix length for TL3000
            UpdateProductLength ();
            }

        /// <summary>
        /// Update
        /// </summary>
        void SetPrimer (ExplResource primer)
            {
            _Primer = primer;
            if (_Loading != null)
                _Loading.ClearTemplate ();
            }

        /// <summary>
        /// Update
        /// </summary>
        void SetPosition (InitPointPosition position)
            {
            _Position = position;
            UpdatePosition ();
            if (_Loading != null)
                _Loading.ClearTemplate ();
            }

        /// <summary>
        /// Updates
        /// </summary>
        void SetDesignOffset (double offset)
            {
            // An auto-timed point shifts its time by the change in offset. If the shift would make
            // the time negative, the time is kept as it is and the point stops being auto-timed.
            if (_AutoTime && _ProgramTime != ISResource.EBS_UNDEF_TIME)
                {
                // For example, a time of 100 with the offset changed from 5 to 2 gives a diff of
                // -3 and a new time of 97.
                double diff = offset - _DesignOffset;
                if (_ProgramTime + diff >= 0)
                    {
                    _ProgramTime = RoundDelayTime (_ProgramTime + diff);
                    }
                else
                    {
                    _AutoTime = false;
                    }
                }

            _DesignOffset = offset;
            }

        /// <summary>
        /// Sets programmme time
        /// </summary>
        /// <param name="time">Could be undef time.</param>
        void SetProgTime (double time)
            {
            _ProgramTime = RoundDelayTime (time);
            // Setting the undefined time clears the time without marking it as user-edited. Any
            // real time disables auto timing and flags the point as edited.
            if (time != ISResource.EBS_UNDEF_TIME)
                {
                _AutoTime = false;
                _Editted = true;
                }
            }

        /// <summary>
        /// Setting Primer
        /// </summary>
        void SetPrimer (string xrid)
            {
            // Only an exact empty string clears the primer, and it does so without clearing the
            // template. Any other value goes through the Primer setter.
            if (xrid == "")
                {
                _Primer = null;
                return;
                }

            Primer = (ExplResource)BlastContext.Context.Resources.GetResource (xrid);
            }

        /// <summary>
        /// Setting selector
        /// </summary>
        void SetSelector (string selectorxrid)
            {
            try
                {
                Selector = BlastContext.Context.Resources.GetSelector (selectorxrid, true);
                }
            catch
                {
                // An unknown selector ID shows a message and leaves the current selector
                // unchanged.
                XtraMessageBox.Show (Properties.StrResources.stBadSelector);
                }
            }


        /// <summary>
        /// Sets Drx if any
        /// </summary>
        void SetDrx (string drxxrid)
            {
            _Drx = (string.IsNullOrEmpty(drxxrid)) ? null : (ISResource)BlastContext.Context.Resources.GetResource (drxxrid);
            }
            #endregion
        }
    }
