/*
 * Error reason codes held as string constants, each set by nameof to exactly its own identifier,
 * so InvalidModel holds "InvalidModel". Because they are const, the strings are copied into any
 * assembly compiled against them; renaming a member changes the text it yields, and callers built
 * earlier keep the old text until rebuilt. The members fall into groups by subject: request and
 * lookup failures, numeric bounds, names and links, variants, product fields, densities and the
 * calculated density table, and enum values.
 */
namespace Cosmos.Products.Contracts
{
    /// <summary>
    /// Static with only const members, so the codes can be used in attribute arguments and switch
    /// case labels.
    /// </summary>
    public static class ErrorDetailReason
    {
        /// <summary>
        /// Request and lookup reasons: model shape, existing or missing resources, failed database
        /// writes, product type, identifiers, and site or variant pairing.
        /// </summary>
        public const string InvalidModel = nameof(InvalidModel);
        public const string ResourceAlreadyExists = nameof(ResourceAlreadyExists);
        public const string DatabaseUpdateFailure = nameof(DatabaseUpdateFailure);
        public const string UnsupportedProductType = nameof(UnsupportedProductType);
        public const string UnknownProductType = nameof(UnknownProductType);
        public const string InvalidProductId = nameof(InvalidProductId);
        public const string ProductNotFound = nameof(ProductNotFound);
        public const string ProductDeleted = nameof(ProductDeleted);
        public const string InvalidSiteId = nameof(InvalidSiteId);
        public const string InvalidCountryCode = nameof(InvalidCountryCode);
        public const string InvalidProductVariantCombination = nameof(InvalidProductVariantCombination);
        public const string ProductVariantPairsNotSpecified = nameof(ProductVariantPairsNotSpecified);
        public const string NoSiteProductRelations = nameof(NoSiteProductRelations);
        public const string ProductVariantsNotUnique = nameof(ProductVariantsNotUnique);
        
        /// <summary>
        /// Numeric bound reasons mostly come in TooSmall and TooLarge pairs, one member per side,
        /// so the string names both the quantity and which limit it crossed.
        /// </summary>
        public const string DiameterTooSmall = nameof(DiameterTooSmall);
        public const string DiameterTooLarge = nameof(DiameterTooLarge);
        public const string LengthTooSmall = nameof(LengthTooSmall);
        public const string LengthTooLarge = nameof(LengthTooLarge);
        public const string WeightTooSmall = nameof(WeightTooSmall);
        public const string WeightTooLarge = nameof(WeightTooLarge);
        public const string DensityTooSmall = nameof(DensityTooSmall);
        public const string DensityTooLarge = nameof(DensityTooLarge);
        public const string RelativeBulkStrengthTooSmall = nameof(RelativeBulkStrengthTooSmall);
        public const string RelativeBulkStrengthTooLarge = nameof(RelativeBulkStrengthTooLarge);
        public const string RelativeWeightStrengthTooSmall = nameof(RelativeWeightStrengthTooSmall);
        public const string RelativeWeightStrengthTooLarge = nameof(RelativeWeightStrengthTooLarge);
        /// <summary>
        /// Delay values appear as in-hole and surface delays, each with Mean and Dev forms, then as
        /// generic DelayMean, DelayStdDev and Delay; every one of them has both bounds.
        /// </summary>
        public const string InHoleDelayTooSmall = nameof(InHoleDelayTooSmall);
        public const string InHoleDelayTooLarge = nameof(InHoleDelayTooLarge);
        public const string SurfaceDelayTooSmall = nameof(SurfaceDelayTooSmall);
        public const string SurfaceDelayTooLarge = nameof(SurfaceDelayTooLarge);
        public const string InHoleDelayMeanTooSmall = nameof(InHoleDelayMeanTooSmall);
        public const string InHoleDelayMeanTooLarge = nameof(InHoleDelayMeanTooLarge);
        public const string SurfaceDelayMeanTooSmall = nameof(SurfaceDelayMeanTooSmall);
        public const string SurfaceDelayMeanTooLarge = nameof(SurfaceDelayMeanTooLarge);
        public const string InHoleDelayDevTooSmall = nameof(InHoleDelayDevTooSmall);
        public const string InHoleDelayDevTooLarge = nameof(InHoleDelayDevTooLarge);
        public const string SurfaceDelayDevTooSmall = nameof(SurfaceDelayDevTooSmall);
        public const string SurfaceDelayDevTooLarge = nameof(SurfaceDelayDevTooLarge);
        public const string DelayMeanTooSmall = nameof(DelayMeanTooSmall);
        public const string DelayMeanTooLarge = nameof(DelayMeanTooLarge);
        public const string DelayStdDevTooSmall = nameof(DelayStdDevTooSmall);
        public const string DelayStdDevTooLarge = nameof(DelayStdDevTooLarge);
        /// <summary>
        /// Core load and roll length each add members with no bound in the name: InvalidCoreLoad,
        /// InvalidRollLength and RollLengthNotZero; InvalidConsumptionMode shares its name with the
        /// ConsumptionMode enum, whose members run from Unknown at -1 to Roll at 2.
        /// </summary>
        public const string CoreLoadTooSmall = nameof(CoreLoadTooSmall);
        public const string CoreLoadTooLarge = nameof(CoreLoadTooLarge);
        public const string InvalidCoreLoad = nameof(InvalidCoreLoad);
        public const string InvalidConsumptionMode = nameof(InvalidConsumptionMode);
        public const string RollLengthTooSmall = nameof(RollLengthTooSmall);
        public const string RollLengthTooLarge = nameof(RollLengthTooLarge);
        public const string InvalidRollLength = nameof(InvalidRollLength);
        public const string RollLengthNotZero = nameof(RollLengthNotZero);
        public const string DelayTooSmall = nameof(DelayTooSmall);
        public const string DelayTooLarge = nameof(DelayTooLarge);
        
        /// <summary>
        /// InvalidName and InvalidUrl name no entity, unlike the Variant and Product prefixed
        /// members that follow.
        /// </summary>
        public const string InvalidName = nameof(InvalidName);
        public const string InvalidUrl = nameof(InvalidUrl);

        /// <summary>
        /// Variant reasons: a null product, a product id that was specified, and the custom name's
        /// content and length.
        /// </summary>
        public const string VariantProductNull = nameof(VariantProductNull);
        public const string VariantProductIdSpecified = nameof(VariantProductIdSpecified);
        public const string InvalidVariantCustomName = nameof(InvalidVariantCustomName);
        public const string VariantCustomNameTooLong = nameof(VariantCustomNameTooLong);

        /// <summary>
        /// Product field reasons: ProductIdSpecified, then an Invalid and a TooLong member for each
        /// of product name, supplier name and ShotPlusReference, three strings that ProductSavedV1
        /// also carries.
        /// </summary>
        public const string ProductIdSpecified = nameof(ProductIdSpecified);
        public const string InvalidProductName = nameof(InvalidProductName);
        public const string ProductNameTooLong = nameof(ProductNameTooLong);
        public const string InvalidSupplierName = nameof(InvalidSupplierName);
        public const string SupplierNameTooLong = nameof(SupplierNameTooLong);
        public const string InvalidShotPlusReference = nameof(InvalidShotPlusReference);
        public const string ShotPlusReferenceTooLong = nameof(ShotPlusReferenceTooLong);

        /// <summary>
        /// Stands alone, with no paired or related member.
        /// </summary>
        public const string SyncedProductCannotBeModified = nameof(SyncedProductCannotBeModified);

        /// <summary>
        /// Duplicate and validity reasons whose names match the DocumentLinks and RestrictedTo
        /// arrays of ProductSavedV1, then density, yield stress and diameter bounds, and members
        /// named after CriticalDensity.
        /// </summary>
        public const string DocumentsLinksContainsDuplicate = nameof(DocumentsLinksContainsDuplicate);
        public const string InvalidDocumentLink = nameof(InvalidDocumentLink);
        public const string RestrictionsContainsDuplicate = nameof(RestrictionsContainsDuplicate);
        public const string InvalidRestriction = nameof(InvalidRestriction);
        public const string CalculatedDensityNull = nameof(CalculatedDensityNull);
        public const string MaxDensityTooSmall = nameof(MaxDensityTooSmall);
        public const string MaxDensityTooLarge = nameof(MaxDensityTooLarge);
        public const string LoadedDensityTooSmall = nameof(LoadedDensityTooSmall);
        public const string LoadedDensityTooLarge = nameof(LoadedDensityTooLarge);
        public const string TargetCupDensityTooSmall = nameof(TargetCupDensityTooSmall);
        public const string TargetCupDensityTooLarge = nameof(TargetCupDensityTooLarge);
        public const string InvalidDensityMode = nameof(InvalidDensityMode);
        public const string YieldStressTooSmall = nameof(YieldStressTooSmall);
        public const string YieldStressTooLarge = nameof(YieldStressTooLarge);
        public const string InvalidCriticalDensities = nameof(InvalidCriticalDensities);
        public const string InvalidCriticalDensity = nameof(InvalidCriticalDensity);
        public const string CriticalDensityTooSmall = nameof(CriticalDensityTooSmall);
        public const string CriticalDensityTooLarge = nameof(CriticalDensityTooLarge);
        public const string MinDiameterTooSmall = nameof(MinDiameterTooSmall);
        public const string MinDiameterTooLarge = nameof(MinDiameterTooLarge);

        public const string MaxDiameterTooSmall = nameof(MaxDiameterTooSmall);
        public const string MaxDiameterTooLarge = nameof(MaxDiameterTooLarge);

        /// <summary>
        /// Cross-field reasons: going by the name, MinDiameter 10 with MaxDiameter 10 falls under
        /// the first, since equal counts along with greater; the second names critical density
        /// lists out of order or with gaps.
        /// </summary>
        public const string MinDiameterGreaterThanOrEqualToMaxDiameter = nameof(MinDiameterGreaterThanOrEqualToMaxDiameter);
        public const string CriticalDensitiesNotOrderedOrContiguous = nameof(CriticalDensitiesNotOrderedOrContiguous);

        /// <summary>
        /// One validity reason per enum: EBSType, DetonatorType and SuitableForWaterState, each of
        /// which reserves -1 for Unknown.
        /// </summary>
        public const string InvalidEBSType = nameof(InvalidEBSType);
        public const string InvalidDetonatorType = nameof(InvalidDetonatorType);
        public const string InvalidSuitableForWaterState = nameof(InvalidSuitableForWaterState);

        /// <summary>
        /// Calculated density table reasons: presence (Empty, NotEmpty, ContainsNull), row count,
        /// row uniqueness and order, then per-row bounds for deck height, density and minimum
        /// diameter, where deck height has only TooSmall.
        /// </summary>
        public const string CalculatedDensityTableEmpty = nameof(CalculatedDensityTableEmpty);
        public const string CalculatedDensityTableNotEmpty = nameof(CalculatedDensityTableNotEmpty);
        public const string CalculatedDensityTableContainsNull = nameof(CalculatedDensityTableContainsNull);
        public const string TooLittleCalculatedDensityTableRow = nameof(TooLittleCalculatedDensityTableRow);
        public const string TooManyCalculatedDensityTableRow = nameof(TooManyCalculatedDensityTableRow);
        public const string DuplicateCalculatedDensityTableRowsNotUnique = nameof(DuplicateCalculatedDensityTableRowsNotUnique);
        public const string CalculatedDensityTableRowsNotOrdered = nameof(CalculatedDensityTableRowsNotOrdered);
        public const string CalculatedDensityTableRowDeckHeightTooSmall = nameof(CalculatedDensityTableRowDeckHeightTooSmall);
        public const string CalculatedDensityTableRowDensityTooSmall = nameof(CalculatedDensityTableRowDensityTooSmall);
        public const string CalculatedDensityTableRowDensityTooLarge = nameof(CalculatedDensityTableRowDensityTooLarge);
        public const string CalculatedDensityTableRowMinDiameterTooSmall = nameof(CalculatedDensityTableRowMinDiameterTooSmall);
        public const string CalculatedDensityTableRowMinDiameterTooLarge = nameof(CalculatedDensityTableRowMinDiameterTooLarge);
    }
}
