/*
 * String codes that name why a request failed: a bad model, site, plan or defined-document id,
 * blob names and sizes, file comments and names, map images and their coordinates, upload
 * requests, content and Helix file types, permissions and device claims. Each is a compile-time
 * constant, so it can be used in switch cases and attribute arguments.
 */
namespace Cosmos.Files.Contracts
{
    public class ErrorDetailReason
    {
        /// <summary>
        /// Every value comes from nameof, so it equals the constant's own identifier: InvalidModel
        /// holds the string "InvalidModel". Renaming a constant therefore also changes the text
        /// that callers compare against.
        /// </summary>
        public const string InvalidModel = nameof(InvalidModel);
        public const string ResourceAlreadyExists = nameof(ResourceAlreadyExists);
        public const string InvalidSiteId = nameof(InvalidSiteId);
        public const string BlobNotFound = nameof(BlobNotFound);
        public const string InvalidPlanId = nameof(InvalidPlanId);
        public const string PlanNotFound = nameof(PlanNotFound);
        public const string InvalidBlobName = nameof(InvalidBlobName);
        public const string BlobNotAllowed = nameof(BlobNotAllowed);
        public const string InvalidBlobSize = nameof(InvalidBlobSize);
        public const string FileSizeTooSmall = nameof(FileSizeTooSmall);
        public const string FileSizeTooBig = nameof(FileSizeTooBig);
        public const string InvalidDefinedDocumentId = nameof(InvalidDefinedDocumentId);
        public const string DefinedDocumentNotFound = nameof(DefinedDocumentNotFound);
        public const string InvalidFileComment = nameof(InvalidFileComment);
        public const string InvalidFileComments = nameof(InvalidFileComments);
        public const string InvalidFileName = nameof(InvalidFileName);
        public const string NoImages = nameof(NoImages);
        public const string NullImage = nameof(NullImage);
        public const string InvalidImageId = nameof(InvalidImageId);
        public const string InvalidImageName = nameof(InvalidImageName);
        public const string InvalidImageDisplayName = nameof(InvalidImageDisplayName);
        public const string InvalidImageCoordinateType = nameof(InvalidImageCoordinateType);
        public const string InvalidImageOriginalFileName = nameof(InvalidImageOriginalFileName);
        public const string InvalidImageGlobalCoordinates = nameof(InvalidImageGlobalCoordinates);
        public const string InvalidImageLocalCoordinates = nameof(InvalidImageLocalCoordinates);


        public const string ImageDoesNotExist = nameof(ImageDoesNotExist);
        public const string InvalidFileUploadRequestId = nameof(InvalidFileUploadRequestId);
        /// <summary>
        /// Each NotFound code here sits next to the Invalid code for the same kind of id, such as
        /// FileUploadRequestNotFound beside InvalidFileUploadRequestId.
        /// </summary>
        public const string FileUploadRequestNotFound = nameof(FileUploadRequestNotFound);

        public const string FileUploadRequestNotAuthorized = nameof(FileUploadRequestNotAuthorized);

        public const string InvalidContentType = nameof(InvalidContentType);
        public const string InvalidHelixFileType = nameof(InvalidHelixFileType);
        public const string InsufficientPermissions = nameof(InsufficientPermissions);
        public const string HelixFileNotSupported = nameof(HelixFileNotSupported);
        public const string DeviceClaimsMissing = nameof(DeviceClaimsMissing);
    }
}
