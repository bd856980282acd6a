/*
 * Defines string constants naming the reasons a plan-metadata operation can fail. Each constant's
 * value is the same text as its own name. They cover invalid models, KPI values and definitions,
 * plan tags and plans.
 */
namespace Cosmos.PlanMetadata.Contracts
{
    public class ErrorDetailReason
    {
        public const string InvalidModel = "InvalidModel";
        /// <summary>
        /// KPI reasons: the value is already recorded, missing, too small, too large or has too
        /// many decimal places, data entry is disabled, or the definition is missing or deleted.
        /// </summary>
        public const string KpiValueAlreadyRecorded = "KpiValueAlreadyRecorded";
        public const string KpiValueNotFound = "KpiValueNotFound";
        public const string KpiDefinitionNotFound = "KpiDefinitionNotFound";
        public const string KpiValueTooSmall = "KpiValueTooSmall";
        public const string KpiValueTooLarge = "KpiValueTooLarge";
        public const string KpiDataEntryDisabled = "KpiDataEntryDisabled";
        public const string KpiDefinitionDeleted = "KpiDefinitionDeleted";
        public const string KpiValueHasTooManyDecimalPlaces = "KpiValueHasTooManyDecimalPlaces";
        /// <summary>
        /// Plan tag reasons, including a null tag list, a null or empty tag, and a category marked
        /// mutually exclusive.
        /// </summary>
        public const string PlanTagsNotFound = "PlanTagsNotFound";
        public const string PlanTagNotFound = "PlanTagNotFound";
        public const string PlanTagCategoryDeleted = "PlanTagCategoryDeleted";
        public const string PlanTagDeleted = "PlanTagDeleted";
        public const string PlanTagsCategoryIsMutuallyExclusive = "PlanTagsCategoryIsMutuallyExclusive";
        public const string PlanTagConfigNotFound = "PlanTagConfigNotFound";
        public const string PlanTagsAreNull = "PlanTagsAreNull";
        public const string PlanTagIsNullOrEmpty = "PlanTagIsNullOrEmpty";
        public const string PlanNotFound = "PlanNotFound";
    }
}
