/*
 * Wraps the blast web service for the application: it checks the logon, runs the site and blast
 * picker dialog, downloads or uploads blast files behind a popup progress form, and turns service
 * lists of sites, blasts and AVM jobs into display objects. Most calls write their outcome to the
 * shared _WebServiceResult and _WebServiceErrorMessage fields, so ErrorMessage() describes only
 * the latest call. The int-returning methods mostly use -1 for no logon, 0 for success and 7 for a
 * thrown call, and otherwise pass on the service layer's code.
 */
using Utils = QuateLio;
using Calnoza.WinForms;
using DevExpress.XtraEditors;
using Galmevo.SPCommon.Properties;
using QuateLio;
using QuateLio.WebServices;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Galmevo.SPCommon.Blis
{
    public class SPBlisInterfaceMgr
    {
        /// <summary>
        /// Set by Initialise from TestConnection; IsLoggedOn does not read it and takes its logon
        /// state from the connector instead.
        /// </summary>
        private bool _Connected = false;
        /// <summary>
        /// _SelectedSite and _SelectedBlast persist across DownloadBlastFile and UploadBlastFile;
        /// the picker receives them by ref and may overwrite them, and _SelectedBlast is then the
        /// blast id the transfer uses.
        /// </summary>
        private string _SelectedSite = "";
        private string _SelectedBlast="";
        /// <summary>
        /// Last result code and message from a service call; each call overwrites them and
        /// ErrorMessage reads them, so read it before making another call.
        /// </summary>
        private int _WebServiceResult;
        private string _WebServiceErrorMessage;
        /// <summary>
        /// May be null; SetProgress and SetStatus check for that, so a caller with no status
        /// display can pass null.
        /// </summary>
        private IProgressStatusControl _ProgressControl;
        private SPBlast _Blast;
        private byte[] _FileBytes;
        private string _Filename;

        public bool IsLoggedOn => BlueBlisWebServiceConnector.LoggedIn;

        public string BlastGuid => _SelectedBlast;
        public string WebServiceErrorMessage => _WebServiceErrorMessage;

        public SPBlisInterfaceMgr(IProgressStatusControl progressControl)
        {
            _ProgressControl = progressControl;
        }

        public static async Task<bool> LoginAsync( IWin32Window parent)
        {
            var l = await BlueBlisWebServiceConnector.Instance.LoginAsync(parent);
            return l;
        }

        /// <summary>
        /// Any exception from TestConnection counts as not connected, and only the exception's type
        /// name is appended to the failure message shown to the user.
        /// </summary>
        private bool Initialise()
        {
            string msg = "";
            try
            {
                _Connected = BlueBlisWebServiceConnector.TestConnection();
            }
            catch (Exception e)
            {
                msg = e.GetType().ToString();
                _Connected = false;
            }
            if (!_Connected)
            {
                XtraMessageBox.Show(StrResources.stBlisFailedConnect + msg);
            }
            return _Connected;
        }

        private void WebServiceProgress(object sender, ProgressEventArgs e)
        {
            // Turns byte counts into a percentage, e.g. 512 of 2048 processed gives 512 * 100 /
            // 2048 = 25.
            SetProgress((e.ProcessedSize * 100d) / e.TotalSize);
        }

        private void SetProgress(double d)
        {
            if (_ProgressControl != null)
            {
                _ProgressControl.SetProgress(d);
            }
        }
        private void SetStatus(string s)
        {
            if (_ProgressControl != null)
            {
                _ProgressControl.SetStatus(s);
            }
        }
        /// <summary>
        /// Returns the file bytes, or null when not logged on, when the picker is cancelled, or
        /// when the service reports a nonzero result; in the first two cases filename stays empty.
        /// </summary>
        public byte[] DownloadBlastFile(out string filename)
        {
            filename = "";
            // Cleared first so a failed or cancelled run does not leave the previous download's
            // bytes in the field.
            _FileBytes = null;
            if (!IsLoggedOn)
            {
                return null;
            }
            string bootInstructions = null;
            string guid;
            // The final true argument is the only difference from the picker call in
            // UploadBlastFile, which passes false.
            if (!frmBlisPickBlast.Execute(AppUtils.MainForm, this,
                ref _SelectedSite, ref _SelectedBlast, ref bootInstructions, out guid, true))
            {
                return null;
            }
            SetStatus(StrResources.stBlisDownloading);
            // The popup is disposed when this block ends, before any error box is shown.
            using (var sf = frmPopupProgress.Execute(AppUtils.MainForm))
            {
                sf.SetStatus(StrResources.stBlisDownloading);
                sf.SetProgress(0);
                SPBlueBlisInterface.DownloadSP5File(_SelectedBlast, out _FileBytes, out _Filename,
                    sf, out _WebServiceResult, out _WebServiceErrorMessage);
            }

            // Set before the result check, so on failure the out parameter still carries whatever
            // name the service returned even though null is returned.
            filename = _Filename;

            if (_WebServiceResult != 0)
            {
                // A non-empty service message takes priority over the text looked up from the
                // numeric code.
                string message = (_WebServiceErrorMessage == "") ? 
                BlueBlisWebServiceConnector.ErrorMessage(_WebServiceResult) :
                _WebServiceErrorMessage;
                XtraMessageBox.Show(StrResources.stBlisDownloadBlastFileFailed + message);
                SetStatus(StrResources.stBlisDownloadBlastFileFailed + message);
                return null;
            }
            // Goes through SetProgress, so a progress control need not have been supplied.
            SetProgress(0);
            SetStatus(StrResources.stBlisDownloadToBlisSuccess);

            return _FileBytes;
        }

        public void LogOff()
        {
            BlueBlisWebServiceConnector.Instance.Logout();
        }

        /// <summary>
        /// Returns false if the blast has no file name, if not logged on, if the picker or the
        /// blast id confirmation is cancelled, or if the upload fails; result codes 1 and 3 still
        /// return true.
        /// </summary>
        public bool UploadBlastFile(SPBlast blast)
        {
            _Blast = blast;
            // The upload sends the saved file from disk by name, so a blast with no file name is
            // refused before the logon check or any dialog.
            if (blast.DataFileMgr.Filename == "")
            {
                XtraMessageBox.Show(StrResources.stBlisMustSaveFile);
                SetStatus(StrResources.stBlisMustSaveFile);
                return false;
            }
            if (!IsLoggedOn)
            {
                return false;
            }

            // bootInstructions goes into the picker holding the header's blast id and comes back
            // holding the id the picker settled on; the header's site, when set, becomes the
            // picker's starting site.
            string bootInstructions = blast.BlastHeader.BlastId;
            if (!string.IsNullOrEmpty(blast.BlastHeader.SiteId))
            {
                _SelectedSite = blast.BlastHeader.SiteId;
            }
            string guid;
            if (!frmBlisPickBlast.Execute(AppUtils.MainForm, this,
                ref _SelectedSite, ref _SelectedBlast, ref bootInstructions, out guid, false))
            {
                return false;
            }

            // Update BlastId and Guid from Blis.
            bool updated = false;
            var blastGuid = new Guid(_SelectedBlast);
            // Two cases: the header has no id and one came back, which is adopted without asking;
            // or the header id differs from the returned one, which the user must confirm with OK
            // or the upload is abandoned before anything is saved. Matching ids change nothing
            // here, and a non-null returned guid is applied in both cases.
            if (!string.IsNullOrEmpty(bootInstructions) && 
                string.IsNullOrEmpty(blast.BlastHeader.BlastId))
            {
                _Blast.BlastHeader.BlastId = bootInstructions;
                if (guid != null)
                {
                    _Blast.BlastHeader.Guid = new Guid(guid);
                }
                updated = true;
            }
            else if (!string.IsNullOrEmpty(bootInstructions) && 
                !string.IsNullOrEmpty(blast.BlastHeader.BlastId) && 
                !bootInstructions.Equals(blast.BlastHeader.BlastId))
            {
                DialogResult r = XtraMessageBox.Show(StrResources.stBlastIdChanged,
                    StrResources.stConfirmBlastIdChanged, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
                if (r == DialogResult.Cancel)
                {
                    return false;
                }
                _Blast.BlastHeader.BlastId = bootInstructions;
                if (guid != null)
                {
                    _Blast.BlastHeader.Guid = new Guid(guid);
                }
                updated = true;
            }
            if (guid != null && !guid.Equals(_Blast.BlastHeader.Guid))
            {
                _Blast.BlastHeader.Guid = new Guid(guid);
                updated = true;
            }

            // Saving comes before the upload because the upload reads the file from disk by name,
            // so the new id, guid and site must be written first.
            if (updated)
            {
                _Blast.BlastHeader.SiteId = _SelectedSite;
                _Blast.SaveFile();
            }

            SetStatus(StrResources.stBlisUploading);
            using (var sf = frmPopupProgress.Execute(AppUtils.MainForm))
            {
                sf.SetStatus(StrResources.stBlisUploading);
                sf.SetProgress(0);
                // Unlike the download, the result code is the return value and only the message
                // comes back through an out parameter.
                _WebServiceResult = SPBlueBlisInterface.UploadBlastFile(_SelectedBlast,
                    _Blast.DataFileMgr.Filename, Path.GetFileName(_Blast.DataFileMgr.Filename),
                    sf, out _WebServiceErrorMessage);
            }

            if (_WebServiceResult != 0)
            {
                string message = (_WebServiceErrorMessage == "") ?
                BlueBlisWebServiceConnector.ErrorMessage(_WebServiceResult) :
                _WebServiceErrorMessage;

                // Codes 1 and 3 count as a warning: the user is told, but the method still returns
                // true as for a success.
                if (_WebServiceResult == 1 || _WebServiceResult == 3)
                {
                    XtraMessageBox.Show(StrResources.stBlisUploadBlastFileWarning + message);
                    SetStatus(StrResources.stBlisUploadBlastFileWarning + message);
                    return true;
                }
                else if (message.Length > 200)
                {
                    XtraMessageBox.Show(StrResources.stBlisUploadBlastFileFailed + "See log file for details.");
                    SetStatus(StrResources.stBlisUploadBlastFileFailed + "See log file for details.");
                    AppUtils.LogError(StrResources.stBlisUploadBlastFileFailed + message);
                }
                else
                { 
                    XtraMessageBox.Show(StrResources.stBlisUploadBlastFileFailed + message);
                    SetStatus(StrResources.stBlisUploadBlastFileFailed + message);
                }
                return false;
            }
            XtraMessageBox.Show(StrResources.stBlisUploadToBlisSuccess);
            SetProgress(0);
            SetStatus(StrResources.stBlisUploadToBlisSuccess);

            return true;
        }

        /// <summary>
        /// Fills result with one SiteData per returned site; result is empty but never null on
        /// failure. Returns -1 when not logged on, 1 when the service call reports false, 7 if it
        /// threw.
        /// </summary>
        public int GetSites(out List<SiteData> result)
        {
            result = new List<SiteData>();
            if (!IsLoggedOn)
            {
                return -1;
            }
            Utils.BlueBlisWebService.SiteAccessListItem[] sites;
            try
            {
                _WebServiceResult = SPBlueBlisInterface.GetSites(out sites, out _WebServiceErrorMessage) ? 0 : 1;
            }
            catch
            {
                _WebServiceResult = 7;
                sites = null;
            }
            if (_WebServiceResult == 0 && sites != null)
            {
                for (int n = 0; n < sites.Length; n++)
                {
                    result.Add(new SiteData(sites[n]));
                }
            }

            return _WebServiceResult;
        }

        /// <summary>
        /// Unlike GetSites there is no logon check here. The service call is not given siteGuid:
        /// all blasts come back and only those whose SiteGlobalId equals siteGuid exactly, as a
        /// case-sensitive string comparison, are kept.
        /// </summary>
        public int GetBlasts(string siteGuid, out List<BlastDataDisplay> result, bool editor)
        {
            result = new List<BlastDataDisplay>();
            Utils.BlueBlisWebService.DisplayBlastItem[] blasts;
            try
            {
                _WebServiceResult = SPBlueBlisInterface.GetBlasts(out blasts, editor, out _WebServiceErrorMessage) ? 0 : 1;
            }
            catch
            {
                _WebServiceResult = 7;
                blasts = null;
            }
            if (_WebServiceResult == 0 && blasts != null)
            {
                for (int n = 0; n < blasts.Length; n++)
                {
                    if (blasts[n].SiteGlobalId == siteGuid)
                    {
                        result.Add(new BlastDataDisplay(blasts[n]));
                    }
                }
            }

            return _WebServiceResult;
        }

        public int GetBlastInfo(string blastGuid, 
            out string blastName, out string siteId, out string galmevoId, string customerId,
            out string blastDescription, out string filename, out int status, out int filesize )
        {
            blastName = "";
            blastDescription = "";
            filename = "";
            status = 0;
            filesize = 0;
            siteId = "";
            galmevoId = "";
            customerId = "";
            if (!IsLoggedOn)
            {
                return -1;
            }
            if (blastGuid == "")
            {
                return -1;
            }
            try
            {
                return 0;
            }
            catch
            {
                return 7;
            }
        }

        /// <summary>
        /// domains starts as null and stays null when not logged on; otherwise the return value is
        /// the service's own code, or 7 if the call threw.
        /// </summary>
        public int GetAvmDomainList(out Utils.BlueBlisWebService.AVMDomainsListItem[] domains)
        {
            domains = null;

            if (!IsLoggedOn)
            {
                return -1;
            }

            try
            {
                _WebServiceResult = SPBlueBlisInterface.GetAvmDomains(out domains, out _WebServiceErrorMessage);
            }
            catch
            {
                _WebServiceResult = 7;
            }

            return _WebServiceResult;
        }

        public int GetAvmDomainDetails(string domainId, bool includePois, bool includeWaveforms, out Utils.BlueBlisWebService.AVMDomainsDetailItem domain)
        {
            domain = null;

            if (!IsLoggedOn)
            {
                return -1;
            }

            try
            {
                _WebServiceResult = SPBlueBlisInterface.GetAvmDomainDetail(domainId, includePois, includeWaveforms, out domain, out _WebServiceErrorMessage);
            }
            catch
            {
                _WebServiceResult = 7;
            }

            return _WebServiceResult;
        }

        /// <summary>
        /// Like the other domain methods, a failure leaves _WebServiceErrorMessage as the service
        /// returned it; the job methods from AvmSubmitJob on replace it instead.
        /// </summary>
        public int AvmPutDomainDetail(string domainId, Utils.BlueBlisWebService.AVMDomainsDetailItem domain)
        {
            if (!IsLoggedOn)
            {
                return -1;
            }

            try
            {
                _WebServiceResult = SPBlueBlisInterface.AvmPutDomainDetail(domainId, domain, out _WebServiceErrorMessage);
            }
            catch
            {
                _WebServiceResult = 7;
            }

            return _WebServiceResult;
        }

        public int AvmPutBoundary(string domainId, Utils.BlueBlisWebService.BlisCoordinates[] boundary)
        {
            if (!IsLoggedOn)
            {
                return -1;
            }

            try
            {
                _WebServiceResult = SPBlueBlisInterface.AvmPutBoundary(domainId, boundary, out _WebServiceErrorMessage);
            }
            catch
            {
                _WebServiceResult = 7;
            }

            return _WebServiceResult;
        }

        public int AvmPutMonitoringStation(string domainId, string poiName, Utils.BlueBlisWebService.AVMPOIDataDetailItem poi)
        {
            if (!IsLoggedOn)
            {
                return -1;
            }

            try
            {
                _WebServiceResult = SPBlueBlisInterface.AvmPutMonitoringStation(domainId, poiName, poi, out _WebServiceErrorMessage);
            }
            catch
            {
                _WebServiceResult = 7;
            }

            return _WebServiceResult;
        }

        /// <summary>
        ///  Add AVM Job  
        /// </summary>
        public int AvmSubmitJob(string jobDescription, string blastGlobalId, string domainRef, 
            string requester, string siteGlobalId, 
            byte[] linkedList, byte[] thumbnail, 
            string[] airPois, string[] vibPois,
            out string jobGuid)
        {
            jobGuid = "";

            if (!IsLoggedOn)
            {
                return -1;
            }

            try
            {
                _WebServiceResult = SPBlueBlisInterface.AvmSubmitJob(jobDescription, blastGlobalId, domainRef, requester, siteGlobalId, 
                    linkedList, thumbnail, airPois, vibPois,
                    out jobGuid, out _WebServiceErrorMessage);

                // After a failure the stored message is replaced by ErrorMessage(), which keeps a
                // non-empty service message and otherwise looks one up from the code, so
                // WebServiceErrorMessage holds readable text either way.
                if (_WebServiceResult != 0)
                {
                    _WebServiceErrorMessage = this.ErrorMessage();
                }
            }
            catch
            {
                jobGuid = "";
                _WebServiceResult = 7;
            }

            return _WebServiceResult;
        }

        public int AvmGetJobList(string siteGlobalId, out AVMJobsDataDisplay[] jobs)
        {
            jobs = new AVMJobsDataDisplay[0];

            if (!IsLoggedOn)
            {
                return -1;
            }

            try
            {
                _WebServiceErrorMessage = "";

                Utils.BlueBlisWebService.AVMJobsListItem[] jobList;
                _WebServiceResult = SPBlueBlisInterface.AvmGetJobList(siteGlobalId, out jobList, out _WebServiceErrorMessage);

                if (_WebServiceResult != 0)
                {
                    _WebServiceErrorMessage = this.ErrorMessage();
                }
                else
                {
                    List<AVMJobsDataDisplay> jobList2 = new List<AVMJobsDataDisplay>();

                    // A null jobList with a zero result throws inside the try, so it ends as code
                    // 7 with an empty jobs array.
                    foreach (Utils.BlueBlisWebService.AVMJobsListItem job in jobList)
                    {
                        jobList2.Add(new AVMJobsDataDisplay(job));
                    }

                    jobs = jobList2.ToArray();
                }
            }
            catch
            {
                jobs = new AVMJobsDataDisplay[0];
                _WebServiceResult = 7;
            }

            return _WebServiceResult;
        }

        public int AvmGetJobStatus(string jobGlobalId, out int status, out string resultMsg)
        {
            // status starts at -1 but a thrown call sets it to 0, so callers should test the
            // return code rather than status.
            status = -1;
            resultMsg = "";

            if (!IsLoggedOn)
            {
                return -1;
            }

            try
            {
                _WebServiceResult = SPBlueBlisInterface.AvmGetJobStatus(jobGlobalId, out status, out resultMsg, out _WebServiceErrorMessage);

                if (_WebServiceResult != 0)
                {
                    _WebServiceErrorMessage = this.ErrorMessage();
                }
            }
            catch
            {
                status = 0;
                _WebServiceResult = 7;
            }

            return _WebServiceResult;
        }

        /// <summary>
        /// Same pattern as AvmGetJobList: each service item is wrapped in a display object, and
        /// selections is an empty array rather than null on every failure path.
        /// </summary>
        public int AvmGetJobSelections(string jobGlobalId, out AVMJobSelectionDataDisplay[] selections)
        {
            selections = new AVMJobSelectionDataDisplay[0];

            if (!IsLoggedOn)
            {
                return -1;
            }

            try
            {
                Utils.BlueBlisWebService.AVMJobSelectionListItem[] selList;
                _WebServiceResult = SPBlueBlisInterface.AvmGetJobSelections(jobGlobalId, out selList, out _WebServiceErrorMessage);

                if (_WebServiceResult != 0)
                {
                    _WebServiceErrorMessage = this.ErrorMessage();
                }
                else
                {
                    List<AVMJobSelectionDataDisplay> selList2 = new List<AVMJobSelectionDataDisplay>();

                    foreach (Utils.BlueBlisWebService.AVMJobSelectionListItem sel in selList)
                    {
                        selList2.Add(new AVMJobSelectionDataDisplay(sel));
                    }

                    selections = selList2.ToArray();
                }
            }
            catch
            {
                selections = new AVMJobSelectionDataDisplay[0];
                _WebServiceResult = 7;
            }

            return _WebServiceResult;
        }

        /// <summary>
        ///  Retrieve job results both the "what if" and actual results
        /// </summary>
        /// <param name="selGlobalId">Blis projectSelectionId</param>
        /// <param name="selection">what if = 0, actual = 1</param>
        public int AvmGetJobResults(string selGlobalId, int selection, out byte[] results)
        {
            // results stays null on every failure path, including a thrown call.
            results = null;

            if (!IsLoggedOn)
            {
                return -1;
            }

            try
            {
                _WebServiceResult = SPBlueBlisInterface.AvmGetJobResults(selGlobalId, selection, out results, out _WebServiceErrorMessage);

                if (_WebServiceResult != 0)
                {
                    _WebServiceErrorMessage = this.ErrorMessage();
                }
            }
            catch
            {
                results = null;
                _WebServiceResult = 7;
            }

            return _WebServiceResult;
        }

        /// <summary>
        /// status and timeStamp are set only by the service call; when not logged on both are null.
        /// </summary>
        public int AvmGetWorkerStatus(out int[] status, out DateTime[] timeStamp)
        {
            status = null;
            timeStamp = null;

            if (!IsLoggedOn)
            {
                return -1;
            }

            try
            {
                _WebServiceResult = SPBlueBlisInterface.AvmGetWorkerStatus(out status, out timeStamp, out _WebServiceErrorMessage);

                if (_WebServiceResult != 0)
                {
                    _WebServiceErrorMessage = this.ErrorMessage();
                }
            }
            catch
            {
                _WebServiceResult = 7;
            }

            return _WebServiceResult;
        }

        /// <summary>
        /// Returns true only for a zero result. There is no logon check; a thrown call gives code
        /// 7, an empty message and an empty newBlastId.
        /// </summary>
        public bool CreateBlast(string siteId, string blastName, string oricaid, string customerref, 
            string description, out string newBlastId)

        {
            try
            {
                _WebServiceResult = SPBlueBlisInterface.CreateBlast(siteId, blastName, oricaid, customerref, 
                    description, out newBlastId, out _WebServiceErrorMessage);
            }
            catch
            {
                _WebServiceResult = 7;
                _WebServiceErrorMessage = "";
                newBlastId = "";
            }

            return (_WebServiceResult == 0) ? true : false;
        }

        /// <summary>
        /// Only an empty string falls through to the code lookup; any other stored message, null
        /// included, is returned as is.
        /// </summary>
        public string ErrorMessage()
        {
            if (_WebServiceErrorMessage != "") { return _WebServiceErrorMessage; }
            return BlueBlisWebServiceConnector.ErrorMessage(this._WebServiceResult);
        }

        public static string ErrorMessage(int imessage)
        {
            return BlueBlisWebServiceConnector.ErrorMessage(imessage);
        }
    }

    /// <summary>
    /// Copies five fields of a site list item into a subclass of the same service type; Value
    /// exposes GlobalID and ToString the site name, so text rendering shows the name while Value
    /// carries the id.
    /// </summary>
    public class SiteData : Utils.BlueBlisWebService.SiteAccessListItem
    {
        public string Value => this.GlobalID;

        public override string ToString()
        {
            return this.SiteName;
        }

        public SiteData(Utils.BlueBlisWebService.SiteAccessListItem data)
        {
            this.SiteName = data.SiteName;
            this.GlobalID = data.GlobalID;
            this.Description = data.Description;
            this.OrganisationName = data.OrganisationName;
            this.Access = data.Access;
        }
    }

}
