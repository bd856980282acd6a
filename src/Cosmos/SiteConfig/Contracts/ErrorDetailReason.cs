/*
 * Defines the reason codes that site-configuration errors report. Every member's value is its own
 * identifier, produced by nameof, so InvalidModel holds the string "InvalidModel", and renaming a
 * member changes the code callers receive. A reason reaches a response through
 * InvalidSiteConfigException, which places it in the single ErrorDetail of a 400 Error beside the
 * ErrorDomain name. The class holds no logic. Its members are grouped by the part of a
 * configuration they describe, from definition lists through tolerances, coordinates, Tadpole
 * names, temperatures and plan groups.
 */
namespace Cosmos.SiteConfig.Contracts
{
    /// <summary>
    /// Most members are const, which lets them appear in switch case labels and attribute
    /// arguments. The members declared static string are ordinary fields set when the type is
    /// initialised, and they cannot be used in those places.
    /// </summary>
    public class ErrorDetailReason
    {
        /// <summary>
        /// Both JSON converters use this code when the body cannot be loaded as an object, and so
        /// does the parameterless InvalidSiteConfigException constructor, which makes it the
        /// fallback reason for a malformed body.
        /// </summary>
        public const string InvalidModel = nameof(InvalidModel);
        public const string ResourceAlreadyExists = nameof(ResourceAlreadyExists);
        public const string InvalidSiteId = nameof(InvalidSiteId);
        /// <summary>
        /// Set by MissingSiteConfigTypeException, which is thrown when the JSON object has neither
        /// a "type" key nor a "Type" key.
        /// </summary>
        public const string MissingSiteConfigType = nameof(MissingSiteConfigType);
        /// <summary>
        /// Set by UnsupportedSiteConfigTypeException, which is thrown when the type text fails
        /// Enum.TryParse or PostTypeConverter has no case for the parsed value.
        /// </summary>
        public const string UnsupportedSiteConfigType = nameof(UnsupportedSiteConfigType);
        public const string ModifiedSinceTooSoon = nameof(ModifiedSinceTooSoon);
        public const string SiteConfigurationNotFound = nameof(SiteConfigurationNotFound);
        public const string InvalidUseMaxVerticalChargeLengthInsteadOfCriticalDensity = nameof(InvalidUseMaxVerticalChargeLengthInsteadOfCriticalDensity);

        /// <summary>
        /// Codes for conflicts over a whole configuration and for definitions sent as new that
        /// already carry Ids. The Post definition classes make Id nullable so that a definition can
        /// arrive without one.
        /// </summary>
        public const string SiteConfigurationAlreadyExists = nameof(SiteConfigurationAlreadyExists);
        public const string MismatchedSiteConfigurationType = nameof(MismatchedSiteConfigurationType);
        public const string NewKpiDefinitionsHaveIds = nameof(NewKpiDefinitionsHaveIds);
        public const string NewPointOfInterestDefinitionsHaveIds = nameof(NewPointOfInterestDefinitionsHaveIds);
        public const string NewCategoryDefinitionsHaveIds = nameof(NewCategoryDefinitionsHaveIds);
        public const string NewDocumentDefinitionsHaveIds = nameof(NewDocumentDefinitionsHaveIds);

        /// <summary>
        /// From here, the Missing, Null, TooMany, Duplicate, Invalid and TooLong families repeat
        /// one check for each definition kind: Kpi, PointOfInterest, Category, Tag and Document.
        /// Not every family covers every kind.
        /// </summary>
        public const string MissingKpiDefinitions = nameof(MissingKpiDefinitions);
        public const string MissingPointOfInterestDefinitions = nameof(MissingPointOfInterestDefinitions);
        public const string MissingCategoryDefinitions = nameof(MissingCategoryDefinitions);
        public const string MissingTagDefinitions = nameof(MissingTagDefinitions);
        public const string MissingDocumentDefinitions = nameof(MissingDocumentDefinitions);

        /// <summary>
        /// The Post list properties start as empty lists. Under Newtonsoft's default null handling,
        /// a null list therefore arises only when the body explicitly sends the property as null.
        /// </summary>
        public const string NullKpiDefinitions = nameof(NullKpiDefinitions);
        public const string NullPointOfInterestDefinitions = nameof(NullPointOfInterestDefinitions);
        public const string NullCategoryDefinitions = nameof(NullCategoryDefinitions);
        public const string NullTagDefinitions = nameof(NullTagDefinitions);
        public const string NullDocumentDefinitions = nameof(NullDocumentDefinitions);

        public const string TooManyKpiDefinitions = nameof(TooManyKpiDefinitions);
        public const string TooManyPointOfInterestDefinitions = nameof(TooManyPointOfInterestDefinitions);
        public const string TooManyCategoryDefinitions = nameof(TooManyCategoryDefinitions);
        public const string TooManyTagDefinitions = nameof(TooManyTagDefinitions);
        public const string TooManyDocumentDefinitions = nameof(TooManyDocumentDefinitions);

        /// <summary>
        /// There is no Ids code for tags, which matches PlanTagDefinitionPost having no Id
        /// property.
        /// </summary>
        public const string DuplicateKpiDefinitionIds = nameof(DuplicateKpiDefinitionIds);
        public const string DuplicatePointOfInterestDefinitionIds = nameof(DuplicatePointOfInterestDefinitionIds);
        public const string DuplicateCategoryDefinitionIds = nameof(DuplicateCategoryDefinitionIds);
        public const string DuplicateDocumentDefinitionIds = nameof(DuplicateDocumentDefinitionIds);

        public const string DuplicateKpiDefinitionNames = nameof(DuplicateKpiDefinitionNames);
        public const string DuplicatePointOfInterestDefinitionNames = nameof(DuplicatePointOfInterestDefinitionNames);
        public const string DuplicateCategoryDefinitionNames = nameof(DuplicateCategoryDefinitionNames);
        /// <summary>
        /// Tags get both DuplicateTagDefinitions and DuplicateTagDefinitionNames, matching the
        /// separate Tag and Name strings on PlanTagDefinitionPost.
        /// </summary>
        public const string DuplicateTagDefinitions = nameof(DuplicateTagDefinitions);
        public const string DuplicateTagDefinitionNames = nameof(DuplicateTagDefinitionNames);
        public const string DuplicateDocumentDefinitionNames = nameof(DuplicateDocumentDefinitionNames);

        public const string InvalidKpiDefinitionName = nameof(InvalidKpiDefinitionName);
        public const string InvalidPointOfInterestDefinitionName = nameof(InvalidPointOfInterestDefinitionName);
        public const string InvalidCategoryDefinitionName = nameof(InvalidCategoryDefinitionName);
        public const string InvalidDocumentDefinitionName = nameof(InvalidDocumentDefinitionName);
        /// <summary>
        /// A tag's text has three failure codes: invalid, containing invalid characters, and too
        /// long (TagDefinitionTagTooLong below).
        /// </summary>
        public const string InvalidTagDefinitionTag = nameof(InvalidTagDefinitionTag);
        public const string TagDefinitionTagContainsInvalidCharacters = nameof(TagDefinitionTagContainsInvalidCharacters);
        public const string InvalidTagDefinitionName = nameof(InvalidTagDefinitionName);

        /// <summary>
        /// These checks are specific to KpiDefinitionPost: its Units string, its KpiPalette value
        /// and its IntervalEndpoints list of decimals.
        /// </summary>
        public const string InvalidKpiDefinitionUnits = nameof(InvalidKpiDefinitionUnits);
        public const string InvalidKpiDefinitionPalette = nameof(InvalidKpiDefinitionPalette);
        public const string InvalidKpiDefinitionIntervalEndpoints = nameof(InvalidKpiDefinitionIntervalEndpoints);

        /// <summary>
        /// Each definition name has a length limit. Documents also have a description limit and an
        /// invalid-description code, because DocumentDefinitionPost is the only definition kind
        /// with a Description.
        /// </summary>
        public const string KpiDefinitionNameTooLong = nameof(KpiDefinitionNameTooLong);
        public const string PointOfInterestDefinitionNameTooLong = nameof(PointOfInterestDefinitionNameTooLong);
        public const string CategoryDefinitionNameTooLong = nameof(CategoryDefinitionNameTooLong);
        public const string TagDefinitionTagTooLong = nameof(TagDefinitionTagTooLong);
        public const string TagDefinitionNameTooLong = nameof(TagDefinitionNameTooLong);
        public const string DocumentDefinitionNameTooLong = nameof(DocumentDefinitionNameTooLong);
        public const string DocumentDefinitionDescriptionTooLong = nameof(DocumentDefinitionDescriptionTooLong);
        public const string InvalidDocumentDefinitionDescription = nameof(InvalidDocumentDefinitionDescription);

        /// <summary>
        /// Bounds for the numeric fields of KpiDefinitionPost. The MaximumNotGreaterThanMinimum
        /// code covers equality as well: Min 10 with Max 10 falls under it, just as Min 10 with Max
        /// 5 does.
        /// </summary>
        public const string KpiDefinitionUnitsTooLong = nameof(KpiDefinitionUnitsTooLong);
        public const string KpiDefinitionMinimumTooSmall = nameof(KpiDefinitionMinimumTooSmall);
        public const string KpiDefinitionMaximumTooLarge = nameof(KpiDefinitionMaximumTooLarge);
        public const string KpiDefinitionMaximumNotGreaterThanMinimum = nameof(KpiDefinitionMaximumNotGreaterThanMinimum);
        public const string KpiDefinitionDecimalPlacesTooSmall = nameof(KpiDefinitionDecimalPlacesTooSmall);
        public const string KpiDefinitionDecimalPlacesTooLarge = nameof(KpiDefinitionDecimalPlacesTooLarge);

        /// <summary>
        /// Tolerance bounds come in TooSmall/TooLarge pairs, giving each value a lower and an upper
        /// failure code. Deck loading weight and deck horizon each have absolute and percentage
        /// variants.
        /// </summary>
        public static string DrillingLengthOverToleranceTooSmall = nameof(DrillingLengthOverToleranceTooSmall);
        public static string DrillingLengthOverToleranceTooLarge = nameof(DrillingLengthOverToleranceTooLarge);
        public static string DrillingLengthUnderToleranceTooSmall = nameof(DrillingLengthUnderToleranceTooSmall);
        public static string DrillingLengthUnderToleranceTooLarge = nameof(DrillingLengthUnderToleranceTooLarge);
        public static string CollarPositionXyDeviationToleranceTooSmall = nameof(CollarPositionXyDeviationToleranceTooSmall);
        public static string CollarPositionXyDeviationToleranceTooLarge = nameof(CollarPositionXyDeviationToleranceTooLarge);
        public static string DeckLoadingWeightAbsoluteToleranceTooSmall = nameof(DeckLoadingWeightAbsoluteToleranceTooSmall);
        public static string DeckLoadingWeightAbsoluteToleranceTooLarge = nameof(DeckLoadingWeightAbsoluteToleranceTooLarge);
        public static string DeckLoadingWeightPercentageToleranceTooSmall = nameof(DeckLoadingWeightPercentageToleranceTooSmall);
        public static string DeckLoadingWeightPercentageToleranceTooLarge = nameof(DeckLoadingWeightPercentageToleranceTooLarge);
        /// <summary>
        /// Code for the enum-valued preferred tolerance type that ToleranceSiteConfigPost holds for
        /// deck loading weight.
        /// </summary>
        public const string InvalidDeckLoadingWeightPreferredToleranceType = nameof(InvalidDeckLoadingWeightPreferredToleranceType);
        public static string DeckHorizonAbsoluteToleranceTooSmall = nameof(DeckHorizonAbsoluteToleranceTooSmall);
        public static string DeckHorizonAbsoluteToleranceTooLarge = nameof(DeckHorizonAbsoluteToleranceTooLarge);
        public static string DeckHorizonPercentageToleranceTooSmall = nameof(DeckHorizonPercentageToleranceTooSmall);
        public static string DeckHorizonPercentageToleranceTooLarge = nameof(DeckHorizonPercentageToleranceTooLarge);
        public const string InvalidDeckHorizonPreferredToleranceType = nameof(InvalidDeckHorizonPreferredToleranceType);


        /// <summary>
        /// Coordinate codes. KnownPointPost carries Latitude, Longitude, Easting and Northing;
        /// elevation appears on PointOfInterestDefinitionPost and, as ElevationOffset, on
        /// ThreePointTransformationPost.
        /// </summary>
        public static string KnownPointNotSpecified = nameof(KnownPointNotSpecified);
        public static string InvalidEasting = nameof(InvalidEasting);
        public static string InvalidNorthing = nameof(InvalidNorthing);
        public static string InvalidElevation = nameof(InvalidElevation);
        public static string InvalidLatitude = nameof(InvalidLatitude);
        public static string InvalidLongitude = nameof(InvalidLongitude);

        /// <summary>
        /// The uniqueness codes concern known points, each given both as latitude/longitude and as
        /// easting/northing. WktInvalid pairs with the WktTransform string of
        /// SpatialSiteConfigPost.
        /// </summary>
        public static string LatitudeAndLongitudeAreNotUnique = nameof(LatitudeAndLongitudeAreNotUnique);
        public static string EastingAndNorthingAreNotUnique = nameof(EastingAndNorthingAreNotUnique);
        public static string WktInvalid = nameof(WktInvalid);
        

        /// <summary>
        /// Codes for the UserNames and EquipmentNames lists on TadpoleSiteConfigPost: a null list,
        /// a bad or overlong entry, a repeated entry, and list size.
        /// </summary>
        public const string NullUserNames = nameof(NullUserNames);
        public const string NullEquipmentNames = nameof(NullEquipmentNames);
        public const string InvalidUserName = nameof(InvalidUserName);
        public const string InvalidEquipmentName = nameof(InvalidEquipmentName);
        public const string UserNameTooLong = nameof(UserNameTooLong);
        public const string EquipmentNameTooLong = nameof(EquipmentNameTooLong);
        public const string DuplicateUserNames = nameof(DuplicateUserNames);
        public const string DuplicateEquipmentNames = nameof(DuplicateEquipmentNames);
        public const string TooManyUserNames = nameof(TooManyUserNames);
        public const string TooManyEquipmentNames = nameof(TooManyEquipmentNames);

        /// <summary>
        /// Relates to the EnableGuestUser and RequirePin flags on TadpoleSiteConfigPost.
        /// </summary>
        public const string GuestUserRequiresPin = nameof(GuestUserRequiresPin);

        /// <summary>
        /// Codes for TadpoleSiteConfigPost.SiteTaskComments, a dictionary from HoleCommentTask to
        /// arrays of comment strings.
        /// </summary>
        public const string NullSiteTaskComments = nameof(NullSiteTaskComments);
        public const string UnknownTaskInSiteTaskComments = nameof(UnknownTaskInSiteTaskComments);
        public const string InvalidSiteTaskComment = nameof(InvalidSiteTaskComment);

        /// <summary>
        /// Codes for TadpoleSiteConfigPost.DefinedDiameters, a list of ushort values.
        /// </summary>
        public const string NullDefinedDiameters = nameof(NullDefinedDiameters);
        public const string TooManyDefinedDiameters = nameof(TooManyDefinedDiameters);
        public const string InvalidDefinedDiameter = nameof(InvalidDefinedDiameter);

        /// <summary>
        /// HotGroundSiteConfigPost has five colours but only four thresholds, because the cold band
        /// has no threshold. Each threshold gets TooLow and TooHigh codes, which gives eight
        /// threshold codes beside five colour codes.
        /// </summary>
        public const string InvalidColdTemperatureColor = nameof(InvalidColdTemperatureColor);
        public const string InvalidWarmTemperatureColor = nameof(InvalidWarmTemperatureColor);
        public const string InvalidHotTemperatureColor = nameof(InvalidHotTemperatureColor);
        public const string InvalidVeryHotTemperatureColor = nameof(InvalidVeryHotTemperatureColor);
        public const string InvalidExtremeTemperatureColor = nameof(InvalidExtremeTemperatureColor);
        public const string WarmTemperatureThresholdTooLow = nameof(WarmTemperatureThresholdTooLow);
        public const string WarmTemperatureThresholdTooHigh = nameof(WarmTemperatureThresholdTooHigh);
        public const string HotTemperatureThresholdTooLow = nameof(HotTemperatureThresholdTooLow);
        public const string HotTemperatureThresholdTooHigh = nameof(HotTemperatureThresholdTooHigh);
        public const string VeryHotTemperatureThresholdTooLow = nameof(VeryHotTemperatureThresholdTooLow);
        public const string VeryHotTemperatureThresholdTooHigh = nameof(VeryHotTemperatureThresholdTooHigh);
        public const string ExtremeTemperatureThresholdTooLow = nameof(ExtremeTemperatureThresholdTooLow);
        public const string ExtremeTemperatureThresholdTooHigh = nameof(ExtremeTemperatureThresholdTooHigh);
        /// <summary>
        /// Bounds for InitialTemperature and FinalTemperature on ProductSiteConfigPost.
        /// </summary>
        public const string InitialTemperatureTooLow = nameof(InitialTemperatureTooLow);
        public const string InitialTemperatureTooHigh = nameof(InitialTemperatureTooHigh);
        public const string FinalTemperatureTooLow = nameof(FinalTemperatureTooLow);
        public const string FinalTemperatureTooHigh = nameof(FinalTemperatureTooHigh);

        /// <summary>
        /// Codes for PlanGroup1Name on BlastControlSiteConfigPost.
        /// </summary>
        public const string InvalidPlanGroup1Name = nameof(InvalidPlanGroup1Name);
        public const string PlanGroup1NameTooLong = nameof(PlanGroup1NameTooLong);

        /// <summary>
        /// Code for LocationTrackingRadius, an int on DeviceSiteConfigPost.
        /// </summary>
        public const string InvalidLocationTrackingRadius = nameof(InvalidLocationTrackingRadius);

        /// <summary>
        /// Bounds for SignificantCavityLengthTolerance on ToleranceSiteConfigPost. Unlike the
        /// tolerance codes above, these are const.
        /// </summary>
        public const string SignificantCavityLengthToleranceTooSmall = nameof(SignificantCavityLengthToleranceTooSmall);
        public const string SignificantCavityLengthToleranceTooLarge = nameof(SignificantCavityLengthToleranceTooLarge);
    }
}
