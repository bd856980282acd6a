/*
 * Wraps SP5 web-service operations in static methods that follow one pattern:
 * BlueBlisWebServiceConnector.Instance.StartAction supplies a client and scope, one
 * SP5InterfaceClient operation runs, and EndAction closes the call. The three status checks
 * instead hand a private Do* delegate to DoAction. Exceptions from the service call are caught and
 * turned into a message by QuateLio.InternetConnection.CheckServiceException or the exception
 * text. EndAction still runs after a caught exception, and the method then returns -1 or false.
 * Download and job-result calls copy a returned stream into a byte array. Uploads report progress
 * through the static _Progress field, which the stream's event handler reads.
 */
using Utils = QuateLio;
using System;
using System.IO;
using System.ServiceModel;
using Calnoza.WinForms;
using QuateLio.BlueBlisWebService;

namespace Galmevo.SPCommon.Blis
{
    /// <summary>
    /// This is the SP5 side of the interface
    /// </summary>
    public class SPBlueBlisInterface
    {
        /// <summary>
        /// Passes DoTestConnection to the connector's DoAction, which supplies the client; the
        /// returned bool and message are whatever DoAction produces.
        /// </summary>
        public static bool TestConnection(out string message)
        {
            return BlueBlisWebServiceConnector.Instance.DoAction(DoTestConnection, out message);
        }

        public static bool AuthenticationCheck(out string message)
        {
            return BlueBlisWebServiceConnector.Instance.DoAction(DoAuthenticationCheck, out message);
        }

        public static bool DatabaseCheck(out string message)
        {
            return BlueBlisWebServiceConnector.Instance.DoAction(DoDatabaseCheck, out message);
        }

        /// <summary>
        /// Returns the service's int code, or -1 when StartAction, the call or EndAction fails;
        /// newBlastId stays empty unless the service call completes.
        /// </summary>
        public static int CreateBlast(string siteId, string blastName, string oricaid, string customerref, string description, out string newBlastId, out string message)
        {
            newBlastId = "";
            message = "";

            SP5InterfaceClient client;
            OperationContextScope scope;
            // When StartAction fails no service call is made, message holds its reason and -1 is
            // returned.
            if (!BlueBlisWebServiceConnector.Instance.StartAction(out client, out scope, out message))
                return -1;

            int result;
            try
            {
                result = client.CreateBlast(out newBlastId, siteId, blastName, oricaid, customerref, description);
            }
            catch (System.Exception ex)
            {
                // When CheckServiceException returns false, message is overwritten with the
                // exception's own text; the same mapping is used in every method below.
                if (!QuateLio.InternetConnection.CheckServiceException(ex, out message))
                    message = ex.Message;
                // EndAction still runs with the client and scope so the call is closed out, but
                // its message is thrown away with out _ so the error text above is what reaches
                // the caller.
                BlueBlisWebServiceConnector.Instance.EndAction(client, scope, out _);
                return -1;
            }

            // After a good call the message comes only from EndAction, and a false return there
            // turns the call into -1 even though the service already answered.
            if (!BlueBlisWebServiceConnector.Instance.EndAction(client, scope, out message))
                return -1;
            return result;
        }

        /// <summary>
        /// Sent as the requester argument to the download, upload and AVM calls, except
        /// AvmSubmitJob, which takes its requester from its caller; being a public static field,
        /// any assignment changes every later call.
        /// </summary>
        public static string BLUEBLIS_REQUESTER = "SHOTPlus";

        /// <summary>
        /// Returns true only when the service code is 0, the stream is read to its end, EndAction
        /// succeeds and the service supplied a non-empty filename; result carries the service code,
        /// or -1 for local failures, and fileBytes stays null on every failure before the copy.
        /// </summary>
        public static bool DownloadSP5File(string selectedBlast, out byte[] fileBytes, out string filename, Calnoza.WinForms.IProgressStatusControl progress, out int result, out string message)
        {
            fileBytes = null;
            filename = "";

            SP5InterfaceClient client;
            OperationContextScope scope;
            if (!BlueBlisWebServiceConnector.Instance.StartAction(out client, out scope, out message))
            {
                result = -1;
                return false;
            }

            long totalBytes;
            System.IO.Stream stream;
            try
            {
                // The returned count is the denominator for the progress percentage below.
                totalBytes = client.DownloadBlastFileStream(BLUEBLIS_REQUESTER, selectedBlast, false, out filename, out result, out stream);
                // A non-zero service code returns straight away, before the stream is read; the
                // stream is disposed and EndAction runs first, keeping the current message.
                if (result != 0)
                {
                    if (stream != null)
                        stream.Dispose();
                    string endMessage;
                    BlueBlisWebServiceConnector.Instance.EndAction(client, scope, out endMessage);
                    return false;
                }
            }
            catch (System.Exception ex)
            {
                if (!QuateLio.InternetConnection.CheckServiceException(ex, out message))
                    message = ex.Message;
                BlueBlisWebServiceConnector.Instance.EndAction(client, scope, out _);
                result = -1;
                return false;
            }

            // Copies the stream in 2048-byte chunks; progress is the share of totalBytes copied so
            // far in long arithmetic, so after 1024 of 4096 bytes it reports 25.
            using (var memSream = new MemoryStream())
            {
                byte[] buffer = new byte[2048];

                for (int count = stream.Read(buffer, 0, 2048); count > 0; count = stream.Read(buffer, 0, 2048))
                {
                    memSream.Write(buffer, 0, count);
                    progress.SetProgress(memSream.Position * 100 / totalBytes);
                }

                // MemoryStream.ToArray still returns the buffered bytes after Close, so taking the
                // array after closing is valid.
                memSream.Close();
                fileBytes = memSream.ToArray();
            }
            // The service stream is disposed only after it has been drained into memory.
            stream.Dispose();

            if (!BlueBlisWebServiceConnector.Instance.EndAction(client, scope, out message))
            {
                result = -1;
                return false;
            }

            // Success clears message, discarding whatever text EndAction returned.
            result = 0;
            message = "";
            // An empty filename makes the method return false even though fileBytes is filled and
            // result is 0.
            return filename != "";
        }

        /// <summary>
        /// Holds the control passed to the latest UploadBlastFile call; the static progress handler
        /// reaches the control only through this field, so it is set before the upload begins.
        /// </summary>
        private static IProgressStatusControl _Progress;

        /// <summary>
        /// Streams the file at filePath to the service under filename and returns the service code
        /// or -1; FileShare.Read lets other readers open the file while it is being sent.
        /// </summary>
        public static int UploadBlastFile(string blastId, string filePath, string filename, Calnoza.WinForms.IProgressStatusControl progress, out string message)
        {
            _Progress = progress;

            SP5InterfaceClient client;
            OperationContextScope scope;
            if (!BlueBlisWebServiceConnector.Instance.StartAction(out client, out scope, out message))
                return -1;

            int result;
            try
            {
                using (var fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    // The wrapper, not the raw FileStream, is handed to the service, so its
                    // ProgressChanged events drive the progress control; the size sent alongside
                    // it is the FileStream length.
                    using (var uploadStreamWithProgress = new Utils.StreamWithProgress(fileStream))
                    {
                        uploadStreamWithProgress.ProgressChanged += uploadStreamWithProgress_ProgressChanged;
                        result = client.UploadBlastFileStream(fileStream.Length, filename, BLUEBLIS_REQUESTER, blastId, false, uploadStreamWithProgress);
                    }
                }
            }
            catch (System.Exception ex)
            {
                if (!QuateLio.InternetConnection.CheckServiceException(ex, out message))
                    message = ex.Message;
                BlueBlisWebServiceConnector.Instance.EndAction(client, scope, out _);
                return -1;
            }

            if (!BlueBlisWebServiceConnector.Instance.EndAction(client, scope, out message))
                return -1;

            return result;
        }

        /// <summary>
        /// Converts bytes read into a percentage, e.g. 512 of 2048 gives 25; a zero length skips
        /// the update so an empty file never divides by zero.
        /// </summary>
        private static void uploadStreamWithProgress_ProgressChanged(object sender, Utils.StreamWithProgress.ProgressChangedEventArgs e)
        {
            if (e.Length != 0)
                _Progress.SetProgress(e.BytesRead * 100 / e.Length);
        }

        /// <summary>
        /// Returns the service's bool with the editor flag passed straight through; blasts stays
        /// null when StartAction fails, and any failure gives false.
        /// </summary>
        public static bool GetBlasts(out DisplayBlastItem[] blasts, bool editor, out string message)
        {
            blasts = null;

            SP5InterfaceClient client;
            OperationContextScope scope;
            if (!BlueBlisWebServiceConnector.Instance.StartAction(out client, out scope, out message))
                return false;

            bool result;
            try
            {
                result = client.GetBlasts(out blasts, editor);
            }
            catch (System.Exception ex)
            {
                if (!QuateLio.InternetConnection.CheckServiceException(ex, out message))
                    message = ex.Message;
                BlueBlisWebServiceConnector.Instance.EndAction(client, scope, out _);
                return false;
            }

            if (!BlueBlisWebServiceConnector.Instance.EndAction(client, scope, out message))
                return false;

            return result;
        }

        /// <summary>
        /// Same pattern as GetBlasts for the site list; sites stays null when StartAction fails.
        /// </summary>
        public static bool GetSites(out SiteAccessListItem[] sites, out string message)
        {
            sites = null;

            SP5InterfaceClient client;
            OperationContextScope scope;
            if (!BlueBlisWebServiceConnector.Instance.StartAction(out client, out scope, out message))
                return false;

            bool result;
            try
            {
                result = client.GetSites(out sites);
            }
            catch (System.Exception ex)
            {
                if (!QuateLio.InternetConnection.CheckServiceException(ex, out message))
                    message = ex.Message;
                BlueBlisWebServiceConnector.Instance.EndAction(client, scope, out _);
                return false;
            }

            if (!BlueBlisWebServiceConnector.Instance.EndAction(client, scope, out message))
                return false;

            return result;
        }

        /// <summary>
        /// Get the list of AVM domains
        /// </summary>
        public static int GetAvmDomains(out AVMDomainsListItem[] domains, out string message)
        {
            // domains stays null when StartAction fails; otherwise it holds the list the service
            // returned alongside its int code.
            domains = null;

            SP5InterfaceClient client;
            OperationContextScope scope;
            if (!BlueBlisWebServiceConnector.Instance.StartAction(out client, out scope, out message))
                return -1;

            int result;
            try
            {
                result = client.AvmGetDomainList(BLUEBLIS_REQUESTER, out domains);
            }
            catch (System.Exception ex)
            {
                if (!QuateLio.InternetConnection.CheckServiceException(ex, out message))
                    message = ex.Message;
                BlueBlisWebServiceConnector.Instance.EndAction(client, scope, out _);
                return -1;
            }

            if (!BlueBlisWebServiceConnector.Instance.EndAction(client, scope, out message))
                return -1;

            return result;
        }

        /// <summary>
        /// Gets info about a specific AVM domain
        /// </summary>
        public static int GetAvmDomainDetail(string domainId, bool includePois, bool includeWaveforms, out AVMDomainsDetailItem domain, out string message)
        {
            // Both include flags go straight to the service; domain stays null when StartAction
            // fails.
            domain = null;

            SP5InterfaceClient client;
            OperationContextScope scope;
            if (!BlueBlisWebServiceConnector.Instance.StartAction(out client, out scope, out message))
                return -1;

            int result;
            try
            {
                result = client.AvmGetDomainDetail(domainId, includePois, includeWaveforms, BLUEBLIS_REQUESTER, out domain);
            }
            catch (System.Exception ex)
            {
                if (!QuateLio.InternetConnection.CheckServiceException(ex, out message))
                    message = ex.Message;
                BlueBlisWebServiceConnector.Instance.EndAction(client, scope, out _);
                return -1;
            }

            if (!BlueBlisWebServiceConnector.Instance.EndAction(client, scope, out message))
                return -1;

            return result;
        }

        /// <summary>
        /// Sends the domain object with the requester and returns the service code, or -1 when
        /// StartAction, the call or EndAction fails.
        /// </summary>
        public static int AvmPutDomainDetail(string domainId, AVMDomainsDetailItem domain, out string message)
        {
            SP5InterfaceClient client;
            OperationContextScope scope;
            if (!BlueBlisWebServiceConnector.Instance.StartAction(out client, out scope, out message))
                return -1;

            int result;
            try
            {
                result = client.AvmPutDomainDetail(BLUEBLIS_REQUESTER, domain);
            }
            catch (System.Exception ex)
            {
                if (!QuateLio.InternetConnection.CheckServiceException(ex, out message))
                    message = ex.Message;
                BlueBlisWebServiceConnector.Instance.EndAction(client, scope, out _);
                return -1;
            }

            if (!BlueBlisWebServiceConnector.Instance.EndAction(client, scope, out message))
                return -1;

            return result;
        }

        /// <summary>
        /// Sends the boundary coordinates for domainId and returns the service code under the same
        /// -1 convention.
        /// </summary>
        public static int AvmPutBoundary(string domainId, QuateLio.BlueBlisWebService.BlisCoordinates[] boundary, out string message)
        {
            SP5InterfaceClient client;
            OperationContextScope scope;
            if (!BlueBlisWebServiceConnector.Instance.StartAction(out client, out scope, out message))
                return -1;

            int result;
            try
            {
                result = client.AvmPutBoundary(domainId, BLUEBLIS_REQUESTER, boundary);
            }
            catch (System.Exception ex)
            {
                if (!QuateLio.InternetConnection.CheckServiceException(ex, out message))
                    message = ex.Message;
                BlueBlisWebServiceConnector.Instance.EndAction(client, scope, out _);
                return -1;
            }

            if (!BlueBlisWebServiceConnector.Instance.EndAction(client, scope, out message))
                return -1;

            return result;
        }

        /// <summary>
        /// Sends poi with poiName and domainId and returns the service code or -1.
        /// </summary>
        public static int AvmPutMonitoringStation(string domainId, string poiName, AVMPOIDataDetailItem poi, out string message)
        {
            SP5InterfaceClient client;
            OperationContextScope scope;
            if (!BlueBlisWebServiceConnector.Instance.StartAction(out client, out scope, out message))
                return -1;

            int result;
            try
            {
                result = client.AvmPutMonitoringStation(domainId, poiName, BLUEBLIS_REQUESTER, poi);
            }
            catch (System.Exception ex)
            {
                if (!QuateLio.InternetConnection.CheckServiceException(ex, out message))
                    message = ex.Message;
                BlueBlisWebServiceConnector.Instance.EndAction(client, scope, out _);
                return -1;
            }

            if (!BlueBlisWebServiceConnector.Instance.EndAction(client, scope, out message))
                return -1;

            return result;
        }

        /// <summary>
        /// Submit a job for running using the AVM module
        /// </summary>
        public static int AvmSubmitJob(string jobDescription, string blastGlobalId, string domainRef, string requester, 
            string siteGlobalId, byte[] linkedList, byte[] thumbnail, string[] airPois, string[] vibPois,
            out string jobGuid, out string message)
        {

            // The service returns the job GUID directly and its status code through out result,
            // taking the arguments in a different order from this method; jobGuid stays empty when
            // StartAction or the call fails.
            jobGuid = "";

            SP5InterfaceClient client;
            OperationContextScope scope;
            if (!BlueBlisWebServiceConnector.Instance.StartAction(out client, out scope, out message))
                return -1;

            int result;

            try
            {
                jobGuid = client.AvmSubmitJob(airPois, blastGlobalId, domainRef, jobDescription, requester, siteGlobalId, vibPois, linkedList, thumbnail, out result);
            }
            catch (System.Exception ex)
            {
                if (!QuateLio.InternetConnection.CheckServiceException(ex, out message))
                    message = ex.Message;
                BlueBlisWebServiceConnector.Instance.EndAction(client, scope, out _);
                return -1;
            }

            if (!BlueBlisWebServiceConnector.Instance.EndAction(client, scope, out message))
                return -1;

            return result;
        }

        public static int AvmGetJobList(string siteGlobalId, out AVMJobsListItem[] jobs, out string message)
        {
            // jobs starts as an empty array, so a StartAction failure or a caught exception hands
            // the caller an empty array rather than null.
            jobs = new AVMJobsListItem[0] { };

            SP5InterfaceClient client;
            OperationContextScope scope;
            if (!BlueBlisWebServiceConnector.Instance.StartAction(out client, out scope, out message))
                return -1;

            int result;

            try
            {
                jobs = client.AvmGetJobList(BLUEBLIS_REQUESTER, siteGlobalId, out result);
            }
            catch (System.Exception ex)
            {
                if (!QuateLio.InternetConnection.CheckServiceException(ex, out message))
                    message = ex.Message;
                BlueBlisWebServiceConnector.Instance.EndAction(client, scope, out _);
                return -1;
            }

            if (!BlueBlisWebServiceConnector.Instance.EndAction(client, scope, out message))
                return -1;

            return result;
        }

        public static int AvmGetJobStatus(string jobGlobalId, out int status, out string resultMsg, out string message)
        {
            // These defaults are what the caller sees when StartAction fails; after a completed
            // call they hold the service's status and result text.
            status = -1;
            resultMsg = "";

            SP5InterfaceClient client;
            OperationContextScope scope;
            if (!BlueBlisWebServiceConnector.Instance.StartAction(out client, out scope, out message))
                return -1;

            int result;

            try
            {
                result = client.AvmGetJobStatus(jobGlobalId, BLUEBLIS_REQUESTER, out resultMsg, out status);
            }
            catch (System.Exception ex)
            {
                if (!QuateLio.InternetConnection.CheckServiceException(ex, out message))
                    message = ex.Message;
                BlueBlisWebServiceConnector.Instance.EndAction(client, scope, out _);
                return -1;
            }

            if (!BlueBlisWebServiceConnector.Instance.EndAction(client, scope, out message))
                return -1;

            return result;
        }

        /// <summary>
        /// The service fills two arrays, status and timeStamp; both stay null when StartAction
        /// fails.
        /// </summary>
        public static int AvmGetWorkerStatus(out int[] status, out DateTime[] timeStamp, out string message)
        {
            status = null;
            timeStamp = null;

            SP5InterfaceClient client;
            OperationContextScope scope;
            if (!BlueBlisWebServiceConnector.Instance.StartAction(out client, out scope, out message))
                return -1;

            int result;

            try
            {
                result = client.AvmGetWorkerStatus(BLUEBLIS_REQUESTER, out status, out timeStamp);
            }
            catch (System.Exception ex)
            {
                if (!QuateLio.InternetConnection.CheckServiceException(ex, out message))
                    message = ex.Message;
                BlueBlisWebServiceConnector.Instance.EndAction(client, scope, out _);
                return -1;
            }

            if (!BlueBlisWebServiceConnector.Instance.EndAction(client, scope, out message))
                return -1;

            return result;
        }

        public static int AvmGetJobSelections(string jobGlobalId, out AVMJobSelectionListItem[] selections, out string message)
        {
            // Starts as an empty array so a StartAction failure still yields a non-null selections
            // list.
            selections = new AVMJobSelectionListItem[0] { };

            SP5InterfaceClient client;
            OperationContextScope scope;
            if (!BlueBlisWebServiceConnector.Instance.StartAction(out client, out scope, out message))
                return -1;

            int result;

            try
            {
                result = client.AvmGetJobSelections(jobGlobalId, BLUEBLIS_REQUESTER, out selections);
            }
            catch (System.Exception ex)
            {
                if (!QuateLio.InternetConnection.CheckServiceException(ex, out message))
                    message = ex.Message;
                BlueBlisWebServiceConnector.Instance.EndAction(client, scope, out _);
                return -1;
            }

            if (!BlueBlisWebServiceConnector.Instance.EndAction(client, scope, out message))
                return -1;

            return result;
        }

        /// <summary>
        /// Fetches the result data for one selection as bytes; unlike DownloadSP5File it reports no
        /// progress and copies the stream whatever code the service returned.
        /// </summary>
        public static int AvmGetJobResults(string selGlobalId, int selection, out byte[] data, out string message)
        {
            data = null;

            SP5InterfaceClient client;
            OperationContextScope scope;
            if (!BlueBlisWebServiceConnector.Instance.StartAction(out client, out scope, out message))
                return -1;

            int result;
            System.IO.Stream stream;

            try
            {
                // Only the code and the stream come back here; the stream is read after the try
                // block, so exceptions while reading it are not caught by this method.
                result = client.AvmGetJobResults(selection, BLUEBLIS_REQUESTER, selGlobalId, out stream);
            }
            catch (System.Exception ex)
            {
                if (!QuateLio.InternetConnection.CheckServiceException(ex, out message))
                    message = ex.Message;
                BlueBlisWebServiceConnector.Instance.EndAction(client, scope, out _);
                return -1;
            }

            // Same 2048-byte copy loop as the blast download; data stays null only when
            // StartAction or the call fails.
            using (var memSream = new MemoryStream())
            {
                byte[] buffer = new byte[2048];

                for (int count = stream.Read(buffer, 0, 2048); count > 0; count = stream.Read(buffer, 0, 2048))
                {
                    memSream.Write(buffer, 0, count);
                }

                memSream.Close();
                data = memSream.ToArray();
            }
            stream.Dispose();

            if (!BlueBlisWebServiceConnector.Instance.EndAction(client, scope, out message))
                return -1;

            return result;
        }

        /// <summary>
        /// Asks the service for its build type and version, logs both at debug level and returns
        /// the service's status flag to DoAction.
        /// </summary>
        private static bool DoTestConnection(SP5InterfaceClient client)
        {
            string buildType, version;
            bool result = client.ServiceStatus(out buildType, out version);
            AppUtils.LogDebug(string.Format("Build type: {0}, Version: {1}", buildType, version));
            return result;
        }

        /// <summary>
        /// Used by AuthenticationCheck through DoAction; the service flag is returned unchanged.
        /// </summary>
        private static bool DoAuthenticationCheck(SP5InterfaceClient client)
        {
            return client.AuthenticationCheck();
        }

        /// <summary>
        /// Used by DatabaseCheck through DoAction; the service flag is returned unchanged.
        /// </summary>
        private static bool DoDatabaseCheck(SP5InterfaceClient client)
        {
            return client.DatabaseCheck();
        }
    }
}
