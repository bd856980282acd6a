// Stand-in: the SOAP proxy of the maker's update and resource server. That server is not reachable from this
// build, so each call fails at once with a connection error (no request is sent, nothing blocks); the callers
// catch it and go on as when the server is down.
using System.Net;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace QuateLio.GalmevoServices
{
    [WebServiceBinding(Name = "Service1Soap", Namespace = "http://tempuri.org/")]
    public class Service1 : SoapHttpClientProtocol
    {
        public Service1()
        {
            Url = "http://localhost/GalmevoNetService/autoupdate_net.asmx";
        }

        protected WebException NotReachable()
        {
            return new WebException("The update server at " + Url + " cannot be reached from this build.",
                WebExceptionStatus.ConnectFailure);
        }

        public string echoString(string inputString)
        {
            throw NotReachable();
        }

        public string TestConnection(string machineName, string userName, out string buildVersion)
        {
            throw NotReachable();
        }

        public string TestResourceConnection(string machineName, string userName, out string timeStamp)
        {
            throw NotReachable();
        }

        public string ReportError(string machineName, string userName, string appName, string appVersion,
            string userInformation, string exceptionType, string stackDump)
        {
            throw NotReachable();
        }

        public byte[] RequestDataManagerUpdatesCompressed(byte[] request, string machineName, string userName)
        {
            throw NotReachable();
        }

        public string RequestDataManagerFlags(string machineName, string userName)
        {
            throw NotReachable();
        }

        public string GetLatestPatch(string machineName, string userName, string appGUID, string promotion)
        {
            throw NotReachable();
        }

        public string GetPatchList(string machineName, string userName, int patchID, string region)
        {
            throw NotReachable();
        }

        public string DownloadFileCompressedDirect(string machineName, string userName, int fileID,
            out RemoteFileInformation fileInfo, out byte[] fileData)
        {
            throw NotReachable();
        }
    }
}
