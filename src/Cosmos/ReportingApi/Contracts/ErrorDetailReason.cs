/*
 * Defines reason codes as strings whose value always equals the member's own name, so the text
 * carried in a response matches the identifier used in code. The codes are grouped by area:
 * identifiers and plans, geometry, dates, bounding boxes, fragmentation configurations,
 * EnviroTrack devices and keys, and device locations. Renaming a member without also changing its
 * string would break that match for anything that compares the text.
 */
using System.Diagnostics.CodeAnalysis;

namespace Cosmos.ReportingApi.Contracts
{
    public class ErrorDetailReason
    {
        /// <summary>
        /// Codes for a bad model, a bad identifier and repeated identifiers.
        /// </summary>
        public const string InvalidModel = "InvalidModel";
        public const string InvalidId = "InvalidId";
        public const string DuplicateIds = "DuplicateIds";

        /// <summary>
        /// Site, plan and hole codes come in two forms: Invalid for a malformed identifier and
        /// NotFound for one with no match.
        /// </summary>
        public const string InvalidSiteId = "InvalidSiteId";
        public const string SiteNotFound = "SiteNotFound";
        public const string InvalidPlanId = "InvalidPlanId";
        public const string InvalidHoleId = "InvalidHoleId";
        public const string PlanNotFound = "PlanNotFound";
        public const string HoleNotFound = "HoleNotFound";
        public const string PlanBoundaryNotFound = "PlanBoundaryNotFound";
        /// <summary>
        /// Codes for offset, limit and maximum timestamp difference values.
        /// </summary>
        public const string InvalidOffset = "InvalidOffset";
        public const string InvalidLimit = "InvalidLimit";
        public const string InvalidMaxTimestampDifference = "InvalidMaxTimestampDifference";

        /// <summary>
        /// Code for a container with no match.
        /// </summary>
        public const string ContainerNotFound = "ContainerNotFound";

        /// <summary>
        /// Codes for materialization type and from-date values.
        /// </summary>
        public const string InvalidMaterializationType = "InvalidMaterializationType";
        public const string InvalidFromDate = "InvalidFromDate";

        /// <summary>
        /// Code for a geometry coordinate system that is not supported.
        /// </summary>
        public const string GeometryCoordinateSystemNotSupported = "GeometryCoordinateSystemNotSupported";

        public static string InvalidPlanNumberLimit = "InvalidPlanNumberLimit";

        /// <summary>
        /// Plan list codes keep null, empty and duplicate-containing lists apart, so each case can
        /// be reported separately.
        /// </summary>
        public const string EmptyPlanList = "EmptyPlanList";
        public const string NullPlanList = "NullPlanList";
        public const string PlanListContainsDuplicates = "PlanListContainsDuplicates";

        /// <summary>
        /// Geometry codes separate a null, invalid, empty or non-rectangular shape.
        /// </summary>
        public const string GeometryIsNull = "GeometryIsNull";
        public const string GeometryIsInvalid = "GeometryIsInvalid";
        public const string GeometryIsEmpty = "GeometryIsEmpty";
        public const string GeometryIsNotRectangle = "GeometryIsNotRectangle";

        /// <summary>
        /// Date range codes; the last one covers a pair in the wrong order even when each date
        /// alone is valid.
        /// </summary>
        public const string InvalidMinDate = "InvalidMinDate";
        public const string InvalidMaxDate = "InvalidMaxDate";
        public const string InvalidMinDateAfterMaxDate = "InvalidMinDateAfterMaxDate";

        public const string InvalidMinElevation = "InvalidMinElevation";

        public const string InvalidDays = "InvalidDays";

        /// <summary>
        /// Bounding box codes for empty, invalid and antipodal boxes.
        /// </summary>
        public const string BoundingBoxIsEmpty = "BoundingBoxIsEmpty";
        public const string InvalidBoundingBox = "InvalidBoundingBox";
        public const string AntipodalBoundingBox = "AntipodalBoundingBox";
        public const string InvalidPlanMetadataRequest = "InvalidPlanMetadataRequest";
        public const string InvalidProperty = "InvalidProperty";
        public const string UnsupportedProperty = "UnsupportedProperty";

        /// <summary>
        /// Code for finding more than one default configuration.
        /// </summary>
        public const string MoreThanOneDefaultConfiguration = "MoreThanOneDefaultConfiguration";

        /// <summary>
        /// The percent and size fragmentation groups each have not-found and already-exists codes.
        /// TooManyFragmentationConfigs has no size-specific twin.
        /// </summary>
        public const string PercentFragmentationConfigNotFound = "PercentFragmentationConfigNotFound";
        public const string PercentFragmentationConfigAlreadyExists = "PercentFragmentationConfigAlreadyExists";
        public const string TooManyFragmentationConfigs = "TooManyFragmentationConfigs";

        public const string SizeFragmentationConfigNotFound = "SizeFragmentationConfigNotFound";
        public const string SizeFragmentationConfigAlreadyExists = "SizeFragmentationConfigAlreadyExists";

        /// <summary>
        /// Codes for invalid percent, less-than, greater-than, minimum, low, high and maximum
        /// values.
        /// </summary>
        public const string InvalidPercent = "InvalidPercent";
        public const string InvalidLessThan = "InvalidLessThan";
        public const string InvalidGreaterThan = "InvalidGreaterThan";
        public const string InvalidMinimum = "InvalidMinimum";
        public const string InvalidLow = "InvalidLow";
        public const string InvalidHigh = "InvalidHigh";
        public const string InvalidMaximum = "InvalidMaximum";

        /// <summary>
        /// EnviroTrack device and point-of-interest codes, including checks of start and end dates
        /// against each other and against the present.
        /// </summary>
        public const string EnviroTrackDeviceNotFound = "EnviroTrackDeviceNotFound";
        public const string EndTimeNotAfterStartTime = "EndTimeNotAfterStartTime";
        public const string PointOfInterestNotFound = "PointOfInterestNotFound";
        public const string EndDateBeforeStartDate = "EndDateBeforeStartDate";
        public const string StartDateInFuture = "StartDateInFuture";
        public const string EndDateInFuture = "EndDateInFuture";
        public const string EndDateRequired = "EndDateRequired";
        /// <summary>
        /// Overlap codes. The first pair names a start or end date lying in an existing interval,
        /// and the second pair an existing start or end date lying in the interval.
        /// </summary>
        public const string StartDateLiesInExistingInterval = "StartDateLiesInExistingInterval";
        public const string EndDateLiesInExistingInterval = "EndDateLiesInExistingInterval";
        public const string ExistingStartDateLiesInInterval = "ExistingStartDateLiesInInterval";
        public const string ExistingEndDateLiesInInterval = "ExistingEndDateLiesInInterval";
        public const string EnviroTrackDevicePointOfInterestOverTimeNotFound = "EnviroTrackDevicePointOfInterestOverTimeNotFound";

        /// <summary>
        /// EnviroTrack API key codes for invalid, not found and deleted keys, plus one for the
        /// service being unavailable.
        /// </summary>
        public const string InvalidEnviroTrackApiKey = "InvalidEnviroTrackApiKey";
        public const string EnviroTrackApiKeyNotFound = "EnviroTrackApiKeyNotFound";
        public const string EnviroTrackApiKeyDeleted = "EnviroTrackApiKeyDeleted";
        public const string EnviroTrackUnavailable = "EnviroTrackUnavailable";

        /// <summary>
        /// Device location codes cover the array, device identity and type, each location field,
        /// and timestamps, with separate Before and After variants.
        /// </summary>
        public const string InvalidDeviceLocationArray = "InvalidDeviceLocationArray";
        public const string InvalidDeviceId = "InvalidDeviceId";
        public const string InvalidDevice = "InvalidDevice";
        public const string InvalidDeviceType = "InvalidDeviceType";
        public const string DeviceNotFound = "DeviceNotFound";
        public const string InvalidDeviceLocationId = "InvalidDeviceLocationId";
        public const string InvalidUserName = "InvalidUserName";
        public const string InvalidEquipmentName = "InvalidEquipmentName";
        public const string InvalidLongitude = "InvalidLongitude";
        public const string InvalidLatitude = "InvalidLatitude";
        public const string InvalidAltitude = "InvalidAltitude";
        public const string InvalidHorizontalAccuracy = "InvalidHorizontalAccuracy";
        public const string InvalidVerticalAccuracy = "InvalidVerticalAccuracy";
        public const string InvalidTimestamp = "InvalidTimestamp";
        public const string InvalidTimestampBefore = "InvalidTimestampBefore";
        public const string InvalidTimestampAfter = "InvalidTimestampAfter";
    }
}
