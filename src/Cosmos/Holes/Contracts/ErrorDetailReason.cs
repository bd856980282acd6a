/*
 * Defines the fixed string codes used as error detail reasons. Each member holds a string equal to
 * its own name, so the text matches the identifier. Most members are const, which the compiler
 * copies into any calling assembly at build time; a small block of collar and WKT codes are static
 * fields read at run time. The class holds only these values and no methods, so there is no shared
 * state and no call order.
 */
namespace Cosmos.Holes.Contracts
{
    /// <summary>
    /// The class is not static, so it can be instantiated, but every member is reached through the
    /// type name. A const value changed here reaches other assemblies only after they are
    /// recompiled.
    /// </summary>
    public class ErrorDetailReason
    {
        /// <summary>
        /// Plan codes open the list: lookups and failed creates for a plan and its details, then
        /// checks on a plan's age, readiness and refresh. The 48 hours and 14 days in two of the
        /// names are only text; nothing in this class holds or enforces those periods.
        /// </summary>
        public const string PlanNotFound = "PlanNotFound";
        public const string PlanCreateFailed = "PlanCreateFailed";
        public const string PlanDetailsNotFound = "PlanDetailsNotFound";
        public const string PlanDetailsCreateFailed = "PlanDetailsCreateFailed";
        public const string PlanDeletedTooLongAgo = "PlanDeletedTooLongAgo";
        public const string PlanModifiedInLast48Hours = "PlanModifiedInLast48Hours";
        public const string PlanNotInReadyState = "PlanNotInReadyState";
        public const string PlanRefreshedInLast14Days = "PlanRefreshedInLast14Days";
        /// <summary>
        /// No minimum version is defined here; the code only names the failure.
        /// </summary>
        public const string ApplicationVersionBelowMinimum = "ApplicationVersionBelowMinimum";
        /// <summary>
        /// Hole-level codes cover a missing hole, its design, required data, strata intercepts and
        /// definitions, the toe and drill data with its type and schema type.
        /// </summary>
        public const string HoleNotFound = "HoleNotFound";
        public const string InvalidHoleDesign = "InvalidHoleDesign";
        public const string HoleDesignCannotBeCleared = "HoleDesignCannotBeCleared";
        public const string HoleDoesNotHaveRequiredData = "HoleDoesNotHaveRequiredData";
        public const string InvalidHoleStrataIntercepts = "InvalidHoleStrataIntercepts";
        public const string InvalidStrataIntervalDefinitions = "InvalidStrataIntervalDefinitions";
        public const string ToeIsNull = "ToeIsNull";
        public const string InvalidDrillData = "InvalidDrillData";
        public const string InvalidDrillDataType = "InvalidDrillDataType";
        public const string InvalidDrillDataSchemaType = "InvalidDrillDataSchemaType";
        /// <summary>
        /// Identity and naming checks for holes. The TooLong and TooLarge codes in this class carry
        /// no limit values, so any bound they refer to is not set here.
        /// </summary>
        public const string InvalidPlanHoles = "InvalidPlanHoles";
        public const string InvalidHole = "InvalidHole";
        public const string InvalidHoleId = "InvalidHoleId";
        public const string InvalidHoleName = "InvalidHoleName";
        public const string HoleNameTooLong = "HoleNameTooLong";
        /// <summary>
        /// HoleRulesTooLarge is separate from InvalidHoleRules, so a size failure gets its own
        /// reason, apart from a rule set that is malformed.
        /// </summary>
        public const string InvalidHoleRules = "InvalidHoleRules";
        public const string HoleRulesTooLarge = "HoleRulesTooLarge";
        public const string InvalidHoleRule = "InvalidHoleRule";
        /// <summary>
        /// Tolerance codes sit alongside the HoleTypeTolerances contract. One code is for a hole
        /// type repeated among the tolerances, one for absent tolerances, and one for a hole type
        /// that no tolerance entry covers.
        /// </summary>
        public const string InvalidHoleTolerances = "InvalidHoleTolerances";
        public const string DuplicateHoleTypeInTolerances = "DuplicateHoleTypeInTolerances";
        public const string TolerancesMissing = "TolerancesMissing";
        public const string InvalidHoleType = "InvalidHoleType";
        public const string HoleTypeTooLong = "HoleTypeTooLong";
        public const string HoleTypeNotInTolerances = "HoleTypeNotInTolerances";
        public const string MaterialTypeTooLong = "MaterialTypeTooLong";
        public const string InvalidMetaData = "InvalidMetaData";
        public const string InvalidModel = "InvalidModel";
        /// <summary>
        /// A single general code for a create that clashes with an existing resource. More specific
        /// ones follow for rings, holes and actual decks.
        /// </summary>
        public const string ResourceAlreadyExists = "ResourceAlreadyExists";
        public const string InvalidPlan = "InvalidPlan";
        public const string InvalidPlanId = "InvalidPlanId";
        public const string InvalidPlanName = "InvalidPlanName";
        /// <summary>
        /// These two codes mirror each other for the two site kinds. The surface and underground
        /// split also appears in the MiningMethodSpecific attributes on Ring and
        /// StrataIntervalDefinition.
        /// </summary>
        public const string AboveGroundPlanForUndergroundSite = "AboveGroundPlanForUndergroundSite";
        public const string UndergroundPlanForAboveGroundSite = "UndergroundPlanForAboveGroundSite";
        /// <summary>
        /// Product and variant codes: bad ids, a product that doesn't match the site, a bad weight,
        /// and packaged-product rules where a variant on a non-packaged product is its own reason.
        /// </summary>
        public const string InvalidProductId = "InvalidProductId";
        public const string InvalidVariantId = "InvalidVariantId";
        public const string InvalidProductForSite = "InvalidProductForSite";
        public const string InvalidWeight = "InvalidWeight";
        /// <summary>
        /// Horizon codes split size bounds from consistency. They also compare horizons and lengths
        /// against the hole's actual length, which gives two separate reasons.
        /// </summary>
        public const string HorizonTooSmall = "HorizonTooSmall";
        public const string HorizonTooLarge = "HorizonTooLarge";
        public const string HorizonInconsistent = "HorizonInconsistent";
        public const string HorizonDeeperThanHoleActualLength = "HorizonDeeperThanHoleActualLength";
        public const string LengthGreaterThanHoleActualLength = "LengthGreaterThanHoleActualLength";
        public const string VariantSpecifiedForNonPackagedProduct = "VariantSpecifiedForNonPackagedProduct";
        public const string PackagedProductNotAllowed = "PackagedProductNotAllowed";
        /// <summary>
        /// Item count has a general invalid code plus separate low and high bound codes. The same
        /// three-way pattern of invalid, too small and too large recurs through the class.
        /// </summary>
        public const string InvalidItemCount = "InvalidItemCount";
        public const string ItemCountTooSmall = "ItemCountTooSmall";
        public const string ItemCountTooLarge = "ItemCountTooLarge";
        public const string InvalidSiteId = "InvalidSiteId";
        public const string SiteNotFound = "SiteNotFound";

        /// <summary>
        /// Strata interval definition naming codes sit next to general value and user-name codes.
        /// They are followed by rules about what a design may contain, such as an initiator in an
        /// explosive deck and which design parts are allowed.
        /// </summary>
        public const string InvalidStrataIntervalDefinitionName = "InvalidStrataIntervalDefinitionName";
        public const string InvalidStrataIntervalDefinitionStartInterceptName = "InvalidStrataIntervalDefinitionStartInterceptName";
        public const string InvalidUserName = "InvalidUserName";
        public const string InvalidValue = "InvalidValue";
        public const string InvalidValueType = "InvalidValueType";
        public const string InvalidCollar = "InvalidCollar";
        public const string InitiatorMustBeInExplosiveDeck = "InitiatorMustBeInExplosiveDeck";
        public const string LoadingDesignNotAllowed = "LoadingDesignNotAllowed";
        public const string InitiatorDesignNotAllowed = "InitiatorDesignNotAllowed";
        public const string StrataIntervalDefinitionsNotAllowed = "StrataIntervalDefinitionsNotAllowed";
        public const string StrataInterceptsNotAllowed = "StrataInterceptsNotAllowed";

        /// <summary>
        /// Paired bound codes for angle, bearing, deck length and weight, and loading factor. Each
        /// pair tells the two ends apart only by its TooSmall or TooLarge, TooLow or TooHigh, or
        /// TooShort or TooLong suffix.
        /// </summary>
        public const string AngleTooLarge = "AngleTooLarge";
        public const string AngleTooSmall = "AngleTooSmall";
        public const string BearingTooLarge = "BearingTooLarge";
        public const string BearingTooSmall = "BearingTooSmall";
        public const string DeckTooShort = "DeckTooShort";
        public const string DeckTooLong = "DeckTooLong";
        public const string DeckWeightTooLow = "DeckWeightTooLow";
        public const string DeckWeightTooHigh = "DeckWeightTooHigh";
        public const string LoadingFactorTooSmall = "LoadingFactorTooSmall";
        public const string LoadingFactorTooLarge = "LoadingFactorTooLarge";

        /// <summary>
        /// Diameter and hole length bounds, plus a cross-check. A hole's length compared with the
        /// total of its deck lengths gets its own reason, separate from length bounds.
        /// </summary>
        public const string DiameterTooLarge = "DiameterTooLarge";
        public const string DiameterTooSmall = "DiameterTooSmall";
        public const string HoleTooLong = "HoleTooLong";
        public const string HoleLengthNotSameAsSumOfDeckLength = "HoleLengthNotSameAsSumOfDeckLength";
        public const string HoleTooShort = "HoleTooShort";
        /// <summary>
        /// Query parameter codes for a modified-since time, a created-before date and a result
        /// limit. ReceivedSinceTooSoon follows under its own heading.
        /// </summary>
        public const string ModifiedSinceTooSoon = "ModifiedSinceTooSoon";
        public const string InvalidDateCreatedBefore = "InvalidDateCreatedBefore";
        public const string InvalidLimit = "InvalidLimit";

        //Date ranges
        public const string ReceivedSinceTooSoon = "ReceivedSinceTooSoon";

        //Drill Data
        public const string TemperatureTooHigh = "TemperatureTooHigh";
        /// <summary>
        /// The upper bound of this pair is the line above under the Drill Data heading. The section
        /// goes on with toe depth, strata definition counts and hole and item counts.
        /// </summary>
        public const string TemperatureTooLow = "TemperatureTooLow";
        public const string ToeTooDeep = "ToeTooDeep";
        public const string ToeTooShallow = "ToeTooShallow";
        public const string TooFewStrataIntervalDefinitions = "TooFewStrataIntervalDefinitions";
        public const string TooManyHoles = "TooManyHoles";
        public const string TooManyItems = "TooManyItems";
        public const string TooManyStrataIntervalDefinitions = "TooManyStrataIntervalDefinitions";
        public const string StrataIntervalDefinitionsNotSupported = "StrataIntervalDefinitionsNotSupported";

        /// <summary>
        /// Depth bound pairs for water, wet sides and the first intercept, each with a TooDeep and
        /// TooShallow variant rather than small and large.
        /// </summary>
        public const string WaterDepthTooDeep = "WaterDepthTooDeep";
        public const string WaterDepthTooShallow = "WaterDepthTooShallow";

        public const string DepthToWetSidesTooDeep = "DepthToWetSidesTooDeep";
        public const string DepthToWetSidesTooShallow = "DepthToWetSidesTooShallow";
        public const string DepthToFirstInterceptTooDeep = "DepthToFirstInterceptTooDeep";
        public const string DepthToFirstInterceptTooShallow = "DepthToFirstInterceptTooShallow";

        /// <summary>
        /// More drill-data bounds, then codes for a field that doesn't fit the drill data type and
        /// for duplicates. Both DuplicateHoleMeasurement and DuplicateHolePatch are separate from
        /// SameDrillDataAlreadyExists.
        /// </summary>
        public const string WaterAfterDeckTooLarge = "WaterAfterDeckTooLarge";
        public const string WaterAfterDeckTooSmall = "WaterAfterDeckTooSmall";
        public const string AveragePenetrationRateTooSmall = "AveragePenetrationRateTooSmall";
        public const string AveragePenetrationRateTooLarge = "AveragePenetrationRateTooLarge";
        public const string FieldNotValidForDrillDataType = "FieldNotValidForDrillDataType";
        public const string SameDrillDataAlreadyExists = "SameDrillDataAlreadyExists";
        public const string DataFetchFailed = "DataFetchFailed";
        public const string DuplicateHoleMeasurement = "DuplicateHoleMeasurement";
        public const string DuplicateHolePatch = "DuplicateHolePatch";

        //TimeOccurred
        public const string TimeOccurredIsInvalid = "TimeOccurredIsInvalid";
        /// <summary>
        /// TimeOccurred codes separate a malformed value from one in the future and from the early
        /// and late bounds.
        /// </summary>
        public const string TimeOccurredIsInTheFuture = "TimeOccurredIsInTheFuture";
        public const string TimeOccurredIsTooEarly = "TimeOccurredIsTooEarly";
        public const string TimeOccurredIsTooLate = "TimeOccurredIsTooLate";

        //StartTime, EndTime
        public const string StartTimeIsTooEarly = "StartTimeIsTooEarly";
        /// <summary>
        /// Start and end time codes: an early bound for each, an end not after the start, and
        /// either time being later than TimeOccurred. Equal start and end times fall under
        /// EndTimeLessThanOrEqualToStartTime.
        /// </summary>
        public const string EndTimeIsTooEarly = "EndTimeIsTooEarly";
        public const string EndTimeLessThanOrEqualToStartTime = "EndTimeLessThanOrEqualToStartTime";
        public const string StartTimeLaterThanTimeOccurred = "StartTimeLaterThanTimeOccurred";
        public const string EndTimeLaterThanTimeOccurred = "EndTimeLaterThanTimeOccurred";

        /// <summary>
        /// Plan naming and plan write-state codes: invalid characters, uniqueness, length, rename
        /// support, and an update that is running or behind.
        /// </summary>
        public const string PlanNameContainsInvalidCharacter = "PlanNameContainsInvalidCharacter";
        public const string PlanNameNotUnique = "PlanNameNotUnique";
        public const string PlanNameTooLong = "PlanNameTooLong";
        public const string PlanRenameNotSupported = "PlanRenameNotSupported";
        public const string UseOriginalPlanNotSupported = "UseOriginalPlanNotSupported";
        public const string PlanUpdateInProgress = "PlanUpdateInProgress";
        public const string PlanProcessingBehind = "PlanProcessingBehind";
        public const string WritesNotAllowed = "WritesNotAllowed";
        /// <summary>
        /// Unlike their neighbours these are static fields, not const. They are read at run time
        /// rather than copied into callers, and can't be used where C# needs a constant expression,
        /// such as a switch case label or an attribute argument.
        /// </summary>
        public static string WktInvalid = "WktInvalid";
        public static string CollarXIsTooSmall = "CollarXIsTooSmall";
        public static string CollarXIsTooLarge = "CollarXIsTooLarge";
        public static string CollarYIsTooSmall = "CollarYIsTooSmall";
        public static string CollarYIsTooLarge = "CollarYIsTooLarge";
        public static string CollarZIsTooSmall = "CollarZIsTooSmall";
        public static string CollarZIsTooLarge = "CollarZIsTooLarge";
        /// <summary>
        /// Fired-plan and versioning codes. PlanFired and PlanAlreadyFired are two separate
        /// reasons, and a plan posted twice has its own code.
        /// </summary>
        public const string PlanFired = "PlanFired";
        public const string PlanCreatedOrUpdatedByDifferentApiVersion = "PlanCreatedOrUpdatedByDifferentApiVersion";
        public const string PlanAlreadyFired = "PlanAlreadyFired";
        public const string PlanMustNotBeDeleted = "PlanMustNotBeDeleted";
        public const string InvalidDateFired = "InvalidDateFired";
        public const string PlanPostIsDuplicate = "PlanPostIsDuplicate";

        //Rings
        public const string RingsNotSupported = "RingsNotSupported";
        /// <summary>
        /// Ring codes cover support, counts, uniqueness, renaming to the same name, naming and
        /// holes per ring. BackfillProductNotInert sits at the end of this group.
        /// </summary>
        public const string InvalidRings = "InvalidRings";
        public const string TooManyRings = "TooManyRings";
        public const string RingNameNotUnique = "RingNameNotUnique";
        public const string NewRingNameSameAsOldName = "NewRingNameSameAsOldName";
        public const string InvalidRingName = "InvalidRingName";
        public const string RingNameTooLong = "RingNameTooLong";
        public const string TooManyHolesPerRing = "TooManyHolesPerRing";
        public const string BackfillProductNotInert = "BackfillProductNotInert";

        //Drilled Abandoned
        public const string HoleIsDrilled = "HoleIsDrilled";
        /// <summary>
        /// The drilled and abandoned codes come in Is and IsNot pairs, so a request can be refused
        /// for either state. Hole and ring existence and uniqueness codes follow.
        /// </summary>
        public const string HoleIsNotDrilled = "HoleIsNotDrilled";
        public const string HoleIsAbandoned = "HoleIsAbandoned";
        public const string HoleIsNotAbandoned = "HoleIsNotAbandoned";
        public const string HoleNameNotUniqueInRing = "HoleNameNotUniqueInRing";
        public const string RingDoesNotExist = "RingDoesNotExist";
        public const string RingAlreadyExists = "RingAlreadyExists";
        public const string HoleNameNotUnique = "HoleNameNotUnique";
        public const string HolePositionNotUnique = "HolePositionNotUnique";

        //Decks
        public const string InvalidDeck = "InvalidDeck";
        /// <summary>
        /// Deck codes: variable decks must be neither repeated nor absent, backfill is limited to
        /// the bottom deck, and design decks must be present while adjusted design decks must be
        /// empty.
        /// </summary>
        public const string MultipleVariableDecksForHole = "MultipleVariableDecksForHole";
        public const string NoVariableDecksForHole = "NoVariableDecksForHole";
        public const string OnlyBottomDeckCanBeBackfill = "OnlyBottomDeckCanBeBackfill";
        public const string DesignDecksMissing = "DesignDecksMissing";
        public const string AdjustedDesignDecksNotEmpty = "AdjustedDesignDecksNotEmpty";

        //Initiator
        public const string DesignInitiatorsMissing = "DesignInitiatorsMissing";
        /// <summary>
        /// Initiator codes: null product and variant checks for the initiator and its booster, then
        /// bound pairs for percentage depth, EBS offset, depth and booster count.
        /// </summary>
        public const string InvalidInitiator = "InvalidInitiator";
        public const string InitiatorProductIsNull = "InitiatorProductIsNull";
        public const string InitiatorVariantIsNull = "InitiatorVariantIsNull";
        public const string InitiatorPercentageDepthTooSmall = "InitiatorPercentageDepthTooSmall";
        public const string InitiatorPercentageDepthTooLarge = "InitiatorPercentageDepthTooLarge";
        public const string EbsOffsetTooSmall = "EbsOffsetTooSmall";
        public const string EbsOffsetTooLarge = "EbsOffsetTooLarge";
        public const string InitiatorDepthTooSmall = "InitiatorDepthTooSmall";
        public const string InitiatorDepthTooLarge = "InitiatorDepthTooLarge";
        public const string InitiatorBoosterCountTooSmall = "InitiatorBoosterCountTooSmall";
        public const string InitiatorBoosterCountTooLarge = "InitiatorBoosterCountTooLarge";
        public const string InitiatorBoosterProductIsNull = "InitiatorBoosterProductIsNull";
        public const string InitiatorBoosterVariantIsNull = "InitiatorBoosterVariantIsNull";
        public const string InvalidInitiatorPosition = "InvalidInitiatorPosition";

        //Measurement
        public const string HoleMeasurementListIsNull = "HoleMeasurementListIsNull";
        /// <summary>
        /// Measurement codes separate a null list from a null item and a bad property.
        /// ItemsAreNotInChronologicalOrder names an ordering rule on items.
        /// </summary>
        public const string HoleMeasurementIsNull = "HoleMeasurementIsNull";
        public const string InvalidHoleMeasurementProperty = "InvalidHoleMeasurementProperty";
        public const string ItemsAreNotInChronologicalOrder = "ItemsAreNotInChronologicalOrder";

        //Move Holes
        public const string HoleRenamesIsNull = "HoleRenamesIsNull";
        /// <summary>
        /// Move-hole request codes treat null, empty and null-containing inputs as separate
        /// reasons. DestinationPlanIsSourcePlan covers a move into the same plan.
        /// </summary>
        public const string HoleRenamesIsEmpty = "HoleRenamesIsEmpty";
        public const string HoleToRenameIsNotBeingMoved = "HoleToRenameIsNotBeingMoved";
        public const string HoleArrayIsEmpty = "HoleArrayIsEmpty";
        public const string HoleArrayContainsNulls = "HoleArrayContainsNulls";
        public const string DestinationPlanIsSourcePlan = "DestinationPlanIsSourcePlan";
        public const string HoleNameListIsEmpty = "HoleNameListIsEmpty";
        public const string HoleIdListIsEmpty = "HoleIdListIsEmpty";
        public const string RingMoveListIsEmpty = "RingMoveListIsEmpty";
        public const string RingMoveListContainsNulls = "RingMoveListContainsNulls";

        //StrataIntervalDefinitions
        public const string StrataIntervalDefinitionHasDuplicateStartIntercept = "StrataIntervalDefinitionHasDuplicateStartIntercept";
        /// <summary>
        /// Start-intercept rules for strata interval definitions: no duplicates, within zero and a
        /// maximum, in order, and no start intercept name on the zero definition. Intercepts need
        /// definitions and support to exist.
        /// </summary>
        public const string StrataIntervalDefinitionHasStartInterceptGreaterThanMaximum = "StrataIntervalDefinitionHasStartInterceptGreaterThanMaximum";
        public const string StrataIntervalDefinitionHasStartInterceptLessThanZero = "StrataIntervalDefinitionHasStartInterceptLessThanZero";
        public const string StrataIntervalDefinitionStartInterceptsAreNotOrdered = "StrataIntervalDefinitionStartInterceptsAreNotOrdered";
        public const string StrataIntervalDefinitionZeroCannotHaveStartInterceptName = "StrataIntervalDefinitionZeroCannotHaveStartInterceptName";
        public const string StrataInterceptsSpecifiedWithoutStrataIntervalDefinitions = "StrataInterceptsSpecifiedWithoutStrataIntervalDefinitions";
        public const string StrataInterceptsNotSupported = "StrataInterceptsNotSupported";

        //StrataIntercepts
        public const string StrataInterceptKeyGreaterThanMaximum = "StrataInterceptKeyGreaterThanMaximum";
        /// <summary>
        /// Strata intercept codes: keys must be at least one, not above a maximum and contiguous,
        /// and values must lie between zero and one hundred and be in order. The maximum itself is
        /// not held in this class.
        /// </summary>
        public const string StrataInterceptKeyLessThanOne = "StrataInterceptKeyLessThanOne";
        public const string StrataInterceptKeysNotContiguous = "StrataInterceptKeysNotContiguous";
        public const string StrataInterceptValueGreaterThanOneHundred = "StrataInterceptValueGreaterThanOneHundred";
        public const string StrataInterceptValueLessThanZero = "StrataInterceptValueLessThanZero";
        public const string StrataInterceptValuesNotOrdered = "StrataInterceptValuesNotOrdered";

        /// <summary>
        /// Bound pairs for tube wastage, surface tail length and primer standoff, each with a
        /// TooSmall and TooLarge variant using the ValueToo naming.
        /// </summary>
        public const string InHoleTubeWastageValueTooSmall = "InHoleTubeWastageValueTooSmall";
        public const string InHoleTubeWastageValueTooLarge = "InHoleTubeWastageValueTooLarge";
        public const string SurfaceTubeWastageValueTooSmall = "SurfaceTubeWastageValueTooSmall";
        public const string SurfaceTubeWastageValueTooLarge = "SurfaceTubeWastageValueTooLarge";
        public const string SurfaceTailLengthValueTooSmall = "SurfaceTailLengthValueTooSmall";
        public const string SurfaceTailLengthValueTooLarge = "SurfaceTailLengthValueTooLarge";
        public const string PrimerStandoffValueTooSmall = "PrimerStandoffValueTooSmall";
        public const string PrimerStandoffValueTooLarge = "PrimerStandoffValueTooLarge";

        /// <summary>
        /// A bound pair for a minimum deck length wet-sides rule, separate from the hole rules
        /// codes above.
        /// </summary>
        public const string MinimumDeckLengthWetSidesRulesTooSmall = "MinimumDeckLengthWetSidesRulesTooSmall";
        public const string MinimumDeckLengthWetSidesRulesTooLarge = "MinimumDeckLengthWetSidesRulesTooLarge";


        //Hole property values
        public const string GradeZNotSupported = "GradeZNotSupported";
        /// <summary>
        /// Grade and collar Z codes: support for grade Z, a missing collar Z, and grade Z relative
        /// to the design collar Z, both below it and within range of it. HolePropertyNotSupported
        /// covers other properties.
        /// </summary>
        public const string CollarZMissing = "CollarZMissing";
        public const string GradeZMustBeBelowDesignCollarZ = "GradeZMustBeBelowDesignCollarZ";
        public const string GradeZMustBeWithinRangeOfCollarZ = "GradeZMustBeWithinRangeOfCollarZ";
        public const string HolePropertyNotSupported = "HolePropertyNotSupported";


        //Plan Notes validation
        public const string PlanNoteInvalid = "PlanNoteInvalid";
        /// <summary>
        /// Plan note validation codes come before the plan note CRUD codes under the next heading.
        /// </summary>
        public const string PlanNoteTooLong = "PlanNoteTooLong";
        public const string TooManyPlanNotes = "TooManyPlanNotes";

        //Plan notes CRUD errors
        public const string PlanNoteCreateFailed = "PlanNoteCreateFailed";
        public const string PlanNoteNotFound = "PlanNoteNotFound";
        public const string InvalidPlanNoteId = "InvalidPlanNoteId";

        //Plan actual decks
        public const string ActualDeckNumberInvalid = "ActualDeckNumberInvalid";
        /// <summary>
        /// Actual deck codes: number, presence, uniqueness and existing decks, then rules on
        /// loaded-not-measured decks. There must be a single final stemming deck at horizon zero
        /// with an inert product and no loaded decks above it.
        /// </summary>
        public const string ActualDecksMissing = "ActualDecksMissing";
        public const string ActualDecksNotUnique = "ActualDecksNotUnique";
        public const string ActualDecksAlreadyExist = "ActualDecksAlreadyExist";
        public const string ActualDeckMarkedNotLoadedHasLoadData = "ActualDeckMarkedNotLoadedHasLoadData";
        public const string LoadedNotMeasuredHorizonInvalid = "LoadedNotMeasuredHorizonInvalid";
        public const string LoadedNotMeasuredProductNotInert = "LoadedNotMeasuredProductNotInert";
        public const string LoadedNotMeasuredLengthMissing = "LoadedNotMeasuredLengthMissing";
        public const string FinalStemmingHorizonNotZero = "FinalStemmingHorizonNotZero";
        public const string FinalStemmingProductNotInert = "FinalStemmingProductNotInert";
        public const string LoadedDecksAboveFinalStemmingDeck = "LoadedDecksAboveFinalStemmingDeck";
        public const string MoreThanOneFinalStemmingDeck = "MoreThanOneFinalStemmingDeck";

        //Non-coupled det cord look ups.
        public const string DetonatingCordInvalidConsumptionMode = "DetonatingCordInvalidConsumptionMode";

        /// <summary>
        /// A capacity code with no heading, placed between the detonating cord and deck measurement
        /// sections.
        /// </summary>
        public const string ServerTooBusy = "ServerTooBusy";

        //DeckMeasurement
        public const string InvalidDeckMeasurementProperty = "InvalidDeckMeasurementProperty";

        //Comments
        public const string InsertHoleCommentsFailed = "InsertHoleCommentsFailed";

        /// <summary>
        /// Hole comment codes cover an empty array, duplicate times, length, content, task, lookup
        /// by id and a deleted comment.
        /// </summary>
        public const string HoleCommentArrayIsEmpty = "HoleCommentArrayIsEmpty";
        public const string HoleCommentsContainDuplicateTimes = "HoleCommentsContainDuplicateTimes";
        public const string HoleCommentTooLong = "HoleCommentTooLong";
        public const string HoleCommentInvalid = "HoleCommentInvalid";
        public const string HoleCommentTaskInvalid = "HoleCommentTaskInvalid";
        public const string HoleCommentNotFound = "HoleCommentNotFound";
        public const string InvalidHoleCommentId = "InvalidHoleCommentId";        
        public const string HoleCommentDeleted = "HoleCommentDeleted";
        // Plan Group
        public const string InvalidPlanGroup1 = "InvalidPlanGroup1";
        /// <summary>
        /// PlanGroup1 codes cover validity, length, characters and case; PlanGroup1NotUppercase is
        /// its own reason. The keep-on-field-device setting tied to PlanGroup1 has a separate code.
        /// </summary>
        public const string PlanGroup1TooLong = "PlanGroup1TooLong";
        public const string PlanGroup1ContainsInvalidCharacter = "PlanGroup1ContainsInvalidCharacter";
        public const string PlanGroup1NotUppercase = "PlanGroup1NotUppercase";
        public const string InvalidKeepOnFieldDeviceUntilPlanGroup1Complete = "InvalidKeepOnFieldDeviceUntilPlanGroup1Complete";

        // Hole Reuse
        public const string InvalidReuseOfHoleId = "InvalidReuseOfHoleId";
        /// <summary>
        /// Hole reuse codes separate a bad reused id, a deleted reused hole, and holes that are
        /// reused or reusing. They also cover a renamed hole and an existing hole.
        /// </summary>
        public const string ReusedHoleDeleted = "ReusedHoleDeleted";
        public const string HoleReused = "HoleReused";
        public const string HoleIsReusingHole = "HoleIsReusingHole";
        public const string RenamedHoleIsNotConsidered = "RenamedHoleIsNotConsidered";
        public const string HoleAlreadyExists = "HoleAlreadyExists";

        //Hole checks
        public const string HoleIsNotChecked = "HoleIsNotChecked";
        /// <summary>
        /// The checked state mirrors the drilled and abandoned codes with an Is and IsNot pair.
        /// </summary>
        public const string HoleIsChecked = "HoleIsChecked";
    }
}
