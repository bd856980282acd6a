/*
 * Result codes for account and upload operations, marked obsolete so each use draws a compiler
 * warning.
 */
using System;

namespace QuateLio
{
    [Obsolete("Use UploadSP5FileResult instead")]
    public enum MembershipResult
    {
        /// <summary>
        /// Explicit values keep each code's number fixed, and the account codes start at zero.
        /// </summary>
        Ok = 0,
        Locked = 1,
        InvalidUser = 2,
        InvalidPassword = 3,
        InvalidOp = 4,
        InvalidNewPassword = 5,
        Expired = 6,
        InvalidEmail = 7,
        PinCodeRequred = 8,
        PinCodeFailSend = 9,
        PinCodeInvalid = 10,
        PinExpired = 12,

        /// <summary>
        /// Codes from 100 up cover setup, blast lookup, upload data and access-rights failures.
        /// </summary>
        SetupFailure = 100,
        BlastNotFound = 101,
        UnspecifiedError = 102,
        NoDataToUpload = 103,
        NoBlisDataStream = 104,
        NoViewRights = 105,
        NoEditRights = 106,
        IncorrectBlastID = 107,
        NoConfidentialAccess = 108,
        NotImplemented = 109,
        SP5FileNotAvailable = 110,
        NoObjectThatGlobalId = 111,
        FunctionNotAvailable = 112
    }
}
