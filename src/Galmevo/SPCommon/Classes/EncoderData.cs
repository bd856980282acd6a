using Galmevo.SPCommon.Properties;

namespace Galmevo.SPCommon.Classes
{
    /// <summary>
    /// This class is used to store information about the data that comes out of the encoder
    /// And format it to the way the we need it.
    /// </summary>
    public class EncoderData
    {
        /// <summary>
        /// Returns the status for the NewData event for ACCUEvent fired event
        /// depending on the passed in status type
        /// </summary>
        /// <param name="detData"></param>
        /// <returns></returns>
        public static string WebGenStatus(IkonDetUpData detData)
        {
            // Only the five status codes checked here have a message; any other status value
            // returns an empty string, so callers should treat empty as "no message" rather than
            // an error text.
            if (detData.DetStatus == 39)
            {
                return StrResources.stWebGenStatusDetonatorTestOk;
            }

            if (detData.DetStatus == 103)
            {
                return StrResources.stWebGenStatusFaultyFuseheadTest;
            }

            if (detData.DetStatus == 167)
            {
                return StrResources.stWebGenStatusSelfTestFailure;
            }

            if (detData.DetStatus == 23)
            {
                return StrResources.stWebGenStatusDataError;
            }

            if (detData.DetStatus == 0)
            {
                return StrResources.stWebGenStatusUndefinedError;
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns the result that came out with the read product information
        /// </summary>
        /// <param name="detData"></param>
        /// <returns></returns>
        public static string WebGenTestResult(IkonDetUpData detData)
        {
            // Any value not listed below, including WebGenTestResultType.OK, falls through to the
            // tested ok message after the switch.
            switch ((WebGenTestResultType)detData.WgTestResult)
            {
                case WebGenTestResultType.NoReply:
                    return "detonator does not reply";
                case WebGenTestResultType.Faulty:
                    return "selftest failure (faulty detonator)";
                case WebGenTestResultType.NotTested:
                    return "not tested";
                case WebGenTestResultType.DataError:
                    return "data error(crc mismatch)";
                case WebGenTestResultType.LowVolt:
                    return "cap voltage low";
                case WebGenTestResultType.Programmed:
                    return "detonator programmed";
                case WebGenTestResultType.Undefined:
                    return "undefined error";
                case WebGenTestResultType.Fusehead:
                    return "faulty fusehead test";
                case WebGenTestResultType.CommWarning:
                    return "Communication warning";
            }

            // Reached for OK and for any undefined enum value cast into WgTestResult, so an
            // unknown result still reads as a pass.
            return "detonator tested ok – no error";
        }

        #region Exception Mapping

        /// <summary>
        /// Converts the exception type obtained from the encoder to a verbose exception type.
        /// </summary>
        /// <param name="exceptionType"></param>
        /// <returns></returns>
        public static string WebGenExceptionType(string exceptionType)
        {
            // Matching is exact and case sensitive; a lower case or padded code is not translated.
            if (exceptionType == "MISSING_DET")
            {
                return "Primer will not be used";
            }

            if (exceptionType == "MISSING_HOLE")
            {
                return "Hole will not be loaded";
            }

            // Unknown types are passed back unchanged so the operator still sees the raw encoder
            // code; a null input returns null.
            return exceptionType;
        }

        /// <summary>
        /// Converts the exception reason obtained from the encoder to a verbose exception reason.
        /// </summary>
        /// <param name="exceptionReason"></param>
        /// <returns></returns>
        public static string WebGenExceptionReason(string exceptionReason)
        {
            //There are mapping for each reason
            //'BLOCKED_HOLE' or 'NOT_DRILLED' or 'DELETED' or 'CANNOT_LOG' 

            if (exceptionReason == "BLOCKED_HOLE")
            {
                // Each reason below must match the encoder text exactly; no trimming or case
                // folding is done.
                return "blocked hole";
            }

            if (exceptionReason == "NOT_DRILLED")
            {
                return "hole not drilled";
            }

            if (exceptionReason == "DELETED")
            {
                return "user deleted the hole/primer";
            }

            if (exceptionReason == "CANNOT_LOG")
            {
                return "Primer issue";
            }

            // Unmapped reasons are shown as received, and a null reason returns null.
            return exceptionReason;
        }

        #endregion

        /// <summary>
        /// All possible results of the web gen encoder operations
        /// </summary>
        public enum WebGenTestResultType
        { OK, NoReply, Faulty, NotTested, DataError, LowVolt, Programmed, Undefined, Fusehead, CommWarning};
    }
}
