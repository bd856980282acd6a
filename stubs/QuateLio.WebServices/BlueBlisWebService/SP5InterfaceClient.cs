// Stand-in: the SOAP client of the maker's BLIS web service. No such server is reachable from this build:
// the client opens its channel object (so the callers' operation scopes work) but every call fails at once
// with a connection error, which the callers catch and report as "cannot connect".
using System;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace QuateLio.BlueBlisWebService
{
    [ServiceContract]
    public interface ISP5Interface
    {
        [OperationContract] bool ServiceStatus(out string buildType, out string version);
    }

    public class SP5InterfaceClient : ClientBase<ISP5Interface>
    {
        public SP5InterfaceClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress) { }

        private static Exception NotReachable()
        {
            return new EndpointNotFoundException("The BLIS web service is not reachable from this build.");
        }

        /// <summary>
        /// Each method throws EndpointNotFoundException at once without using the channel the
        /// constructor opened, whereas a WCF client's methods pass each call through base.Channel
        /// to the service.
        /// </summary>
        public bool ServiceStatus(out string buildType, out string version) { throw NotReachable(); }
        public bool AuthenticationCheck() { throw NotReachable(); }
        public bool DatabaseCheck() { throw NotReachable(); }
        public int CreateBlast(out string newBlastId, string siteId, string blastName, string oricaid, string customerref, string description) { throw NotReachable(); }
        public long DownloadBlastFileStream(string requester, string blastId, bool editor, out string filename, out int result, out Stream stream) { throw NotReachable(); }
        public int UploadBlastFileStream(long length, string filename, string requester, string blastId, bool editor, Stream stream) { throw NotReachable(); }
        public bool GetBlasts(out DisplayBlastItem[] blasts, bool editor) { throw NotReachable(); }
        public bool GetSites(out SiteAccessListItem[] sites) { throw NotReachable(); }
        public int AvmGetDomainList(string requester, out AVMDomainsListItem[] domains) { throw NotReachable(); }
        public int AvmGetDomainDetail(string domainId, bool includePois, bool includeWaveforms, string requester, out AVMDomainsDetailItem domain) { throw NotReachable(); }
        public int AvmPutDomainDetail(string requester, AVMDomainsDetailItem domain) { throw NotReachable(); }
        public int AvmPutBoundary(string domainId, string requester, BlisCoordinates[] boundary) { throw NotReachable(); }
        public int AvmPutMonitoringStation(string domainId, string poiName, string requester, AVMPOIDataDetailItem poi) { throw NotReachable(); }
        public string AvmSubmitJob(string[] airPois, string blastGlobalId, string domainRef, string jobDescription, string requester, string siteGlobalId, string[] vibPois, byte[] linkedList, byte[] thumbnail, out int result) { throw NotReachable(); }
        public AVMJobsListItem[] AvmGetJobList(string requester, string siteGlobalId, out int result) { throw NotReachable(); }
        public int AvmGetJobStatus(string jobGlobalId, string requester, out string resultMsg, out int status) { throw NotReachable(); }
        public int AvmGetWorkerStatus(string requester, out int[] status, out DateTime[] timeStamp) { throw NotReachable(); }
        public int AvmGetJobSelections(string jobGlobalId, string requester, out AVMJobSelectionListItem[] selections) { throw NotReachable(); }
        public int AvmGetJobResults(int selection, string requester, string selGlobalId, out Stream stream) { throw NotReachable(); }
    }
}
