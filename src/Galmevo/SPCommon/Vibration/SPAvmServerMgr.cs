/*
 * Wraps a remote AVM vibration-modelling service: it fetches sites and domains, lets the user pick
 * them in dialogs, uploads domain boundaries and monitoring stations, and submits blasts as jobs.
 * Almost every call is forwarded to the injected interface manager, which returns an int code
 * where zero means success. GetDomainDetail loads the current domain into `_Domain`, and the name
 * and ID properties, the boundary upload and job submission all read it. Job submission runs in
 * two steps. internalSubmitJob validates the blast, collects station choices and copies its inputs
 * into fields, and then DoSubmitJob reads those fields to build and send the request.
 */
using Utils = QuateLio;
using Galmevo.SPCommon.Blis;
using QuateLio;
using QuateLio.BlueBlisWebService;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Galmevo.SPCommon.Vibration
{
    using BlisCoordinates = QuateLio.BlueBlisWebService.BlisCoordinates;
    using BlisSeedFile = QuateLio.BlueBlisWebService.BlisSeedFile;
    using BlisSeedFileSeedType = QuateLio.BlueBlisWebService.BlisSeedFileSeedType;

    public class SPAvmServerMgr
    {
        /// <summary>
        /// Cache refreshed by GetSiteList only on success, so a failed fetch leaves the previous
        /// list in place for SelectSite.
        /// </summary>
        private List<SiteData> _Sites = new List<SiteData>();
        /// <summary>
        /// Cache refreshed in place by GetDomainList; the Domains property hands out this same
        /// list, so callers holding it see later refreshes.
        /// </summary>
        private List<AVMDomainsListItem> _Domains = new List<AVMDomainsListItem>();
        private SPBlisInterfaceMgr _BlisInterfaceMgr;
        /// <summary>
        /// Current domain from the last GetDomainDetail call; null before any load or after a
        /// failed load, which makes the name properties return "" and the ID properties Guid.Empty.
        /// </summary>
        private SPAvmDomain _Domain;
        private SPBlast _Blast;
        /// <summary>
        /// Station names chosen in the submit dialog, passed as the ground set of the job request.
        /// </summary>
        private string[] _GroundPois;
        private string[] _AirPois;
        private string _DomainID;
        private string _JobDescription;
        /// <summary>
        /// Outcome code of the last DoSubmitJob call; internalSubmitJob reads it right after the
        /// call to decide between an error box and the job status form.
        /// </summary>
        private int _SubmitJobResult;
        /// <summary>
        /// Parsed job identifier from the last submission, or Guid.Empty when the server returned
        /// no identifier.
        /// </summary>
        private Guid _SubmitJobGuid = Guid.Empty;
        /// <summary>
        /// Raw bytes passed to SubmitJob, kept in fields so DoSubmitJob can read them without
        /// parameters.
        /// </summary>
        private byte[] _SubmitJobSp2File;
        private byte[] _SubmitJobSnapshot;
        private string _SubmitJobFilename;

        /// <summary>
        /// Leaves the interface manager null, so members that forward to it need an instance
        /// supplied through the other constructor.
        /// </summary>
        public SPAvmServerMgr( ): this(null)
        {
        }


        public SPAvmServerMgr(SPBlisInterfaceMgr blisInterfaceMgr)
        {
            _BlisInterfaceMgr = blisInterfaceMgr;
        }

        public string SiteName
        {
            get
            {
                if (_Domain != null)
                {
                    return _Domain.SiteName;
                }

                return "";
            }
        }

        public Guid SiteID
        {
            get
            {
                if (_Domain != null)
                {
                    // The Guid string constructor throws FormatException if the domain's site ID
                    // is not a well-formed GUID string.
                    return new Guid(_Domain.SiteId);
                }

                return Guid.Empty;
            }
        }

        public string DomainName
        {
            get
            {
                if (_Domain != null)
                {
                    return _Domain.Name;
                }

                return "";
            }
        }

        public Guid DomainID
        {
            get
            {
                if (_Domain != null)
                {
                    return new Guid(_Domain.GlobalID);
                }

                return Guid.Empty;
            }
        }


        public SPAvmDomain Domain
        {
            get
            {
                return _Domain;
            }
        }

        public List<AVMDomainsListItem> Domains
        {
            get
            {
                return _Domains;
            }
        }


        public string WebServiceErrorMessage
        {
            get
            {
                return _BlisInterfaceMgr.WebServiceErrorMessage;
            }
        }

        /// <summary>
        /// Reads the static connector state directly rather than going through the interface
        /// manager.
        /// </summary>
        public bool IsLoggedOn()
        {
            return Galmevo.SPCommon.Blis.BlueBlisWebServiceConnector.LoggedIn;
        }

        public void LogOff()
        {
            Galmevo.SPCommon.Blis.BlueBlisWebServiceConnector.Instance.Logout();
        }

        /// <summary>
        /// Returns the service code unchanged; on a nonzero code a message box is shown and the
        /// cached list is not touched.
        /// </summary>
        public int GetSiteList()
        {
            var retval = _BlisInterfaceMgr.GetSites(out List<SiteData> siteData);
            if (retval != 0)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(Properties.StrResources.stBlisFailedGetSiteList + BlueBlisWebServiceConnector.ErrorMessage(retval));
            }
            else
            {
                _Sites.Clear();
                _Sites.AddRange(siteData);
            }

            return retval;
        }

        /// <summary>
        /// site ends up null if the list fetch fails or the user cancels the pick dialog; otherwise
        /// it holds the chosen entry.
        /// </summary>
        public void SelectSite(out SiteData site)
        {
            site = null;
            if (GetSiteList() != 0)
            {
                return;
            }

            if (frmBlisPickSite.Execute(Calnoza.WinForms.AppUtils.MainForm, _Sites, out site) == false)
            {
                site = null;
            }
        }

        public int GetDomainList()
        {
            var retval = _BlisInterfaceMgr.GetAvmDomainList(out AVMDomainsListItem[] domainData);
            if (retval != 0)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(Properties.StrResources.stBlisFailedGetDomainList + BlueBlisWebServiceConnector.ErrorMessage(retval));
            }
            else
            {
                _Domains.Clear();
                _Domains.AddRange(domainData);
            }

            return retval;
        }

        /// <summary>
        /// Returns null both when the domain list cannot be fetched and when the user cancels, so
        /// callers cannot tell the two cases apart.
        /// </summary>
        public AVMDomainsListItem SelectDomain()
        {
            if (GetDomainList() != 0)
            {
                return null;
            }

            if (frmPickDomain.Execute(Calnoza.WinForms.AppUtils.MainForm, _Domains, out AVMDomainsListItem domain))
            {
                return domain;
            }

            return null;
        }

        public void GetDomainDetail(AVMDomainsListItem domain, bool includePois, bool includeWaveforms)
        {
            GetDomainDetail(domain._GlobalID, includePois, includeWaveforms);
        }


        /// <summary>
        /// On success replaces `_Domain` with a domain built from the detail result using the same
        /// POI and waveform flags; on failure clears it and shows the manager's error text.
        /// </summary>
        public void GetDomainDetail(string domainId, bool includePois, bool includeWaveforms)
        {
            var retval = _BlisInterfaceMgr.GetAvmDomainDetails(domainId, includePois, includeWaveforms, out AVMDomainsDetailItem result);
            if (retval == 0)
            {
                _Domain = SPAvmDomain.CreateFromAvmDomain(result, includePois, includeWaveforms);
            }
            else
            {
                _Domain = null;
                DevExpress.XtraEditors.XtraMessageBox.Show(_BlisInterfaceMgr.ErrorMessage());
            }
        }

        public int PutDomainDetail(string domainId, AVMDomainsDetailItem domain)
        {
            return _BlisInterfaceMgr.AvmPutDomainDetail(domainId, domain);
        }

        /// <summary>
        /// Returns 0 without contacting the server when no domain is loaded, the same value a
        /// successful upload returns.
        /// </summary>
        public int PutBoundary(Galmevo.EVLibrary.PolylineClass poly)
        {
            if (_Domain == null)
            {
                return 0;
            }

            return PutBoundary(_Domain.GlobalID, poly);
        }

        private int PutBoundary(string domainId, Galmevo.EVLibrary.PolylineClass poly)
        {
            // Copies each polyline vertex in order into a service coordinate, keeping X, Y and Z
            // unchanged.
            List<BlisCoordinates> boundary = new List<BlisCoordinates>();
            foreach (var v in poly.CoordsList)
            {
                boundary.Add(new BlisCoordinates() { xField = v.X, yField = v.Y, zField = v.Z });
            }
            return _BlisInterfaceMgr.AvmPutBoundary(domainId, boundary.ToArray());
        }

        public int AvmPutMonitoringStation(string domainId, string poiName, SPMonitorPointClass monitor)
        {
            // Copies the monitor's air-blast (AB) and vibration (VIB) model parameters one to one
            // into the station detail item.
            AVMPOIDataDetailItem location = new AVMPOIDataDetailItem()
            {
                _AB_COV = monitor.VibModelData.AB_COV,
                _AB_FLUCTUATIONS = monitor.VibModelData.AB_Fluctuations,
                _AB_P_WAVE = monitor.VibModelData.AB_PWave,
                _AB_SCALEA = monitor.VibModelData.AB_ScaleA,
                _AB_SCALEB = monitor.VibModelData.AB_ScaleB,
                _AB_SCATTER = monitor.VibModelData.AB_Scatter,
                _AB_SCREENING = monitor.VibModelData.AB_Screening,
                _AB_SEED_STEP = monitor.VibModelData.AB_SeedStep,
                _AB_SIMULATIONS = monitor.VibModelData.AB_Simulations,

                _VIB_COV = monitor.VibModelData.VIB_COV,
                _VIB_CS = monitor.VibModelData.VIB_CS,
                _VIB_DAMPAR = monitor.VibModelData.VIB_DampAr,
                _VIB_DESIGNSP = monitor.VibModelData.VIB_DesignSp,
                _VIB_ES = monitor.VibModelData.VIB_ES,
                _VIB_FLUCTUATIONS = monitor.VibModelData.VIB_Fluctuations,
                _VIB_JSCREENING = monitor.VibModelData.VIB_JScreening,
                _VIB_P_WAVE = monitor.VibModelData.VIB_PWave,
                _VIB_SCALEA = monitor.VibModelData.VIB_ScaleA,
                _VIB_SCALEB = monitor.VibModelData.VIB_ScaleB,
                _VIB_SCATTER = monitor.VibModelData.VIB_Scatter,
                _VIB_SCREENING = monitor.VibModelData.VIB_Screening,
                _VIB_SEED_STEP = monitor.VibModelData.VIB_SeedStep,
                _VIB_SIMULATIONS = monitor.VibModelData.VIB_Simulations
            };


            // The air seed is always typed AirBlast and flagged metric. The Specified flags are
            // set so that the XML serializer emits the optional enum and bool fields.
            location._AirSeed = new BlisSeedFile()
            {
                isMetricField = true,
                isMetricFieldSpecified = true,
                seedTypeField = BlisSeedFileSeedType.AirBlast,
                seedTypeFieldSpecified = true,
                seedField = AirSeedData(monitor)
            };

            // Unlike the air seed, the vibration seed's type follows the monitor's own seed type
            // through SeedFileType.
            location._VibSeed = new BlisSeedFile()
            {
                isMetricField = true,
                isMetricFieldSpecified = true,
                seedTypeField = SeedFileType(monitor),
                seedTypeFieldSpecified = true,
                seedField = VibSeedData(monitor)
            };

            return _BlisInterfaceMgr.AvmPutMonitoringStation(domainId, poiName, location);
        }

        /// <summary>
        /// Public entry for job submission; the whole flow, including dialogs and status messages,
        /// runs inside internalSubmitJob.
        /// </summary>
        public void SubmitJob(SPBlast aBlast, string fileName, byte[] sp2File, byte[] snapshot)
        {
            internalSubmitJob(aBlast, fileName, sp2File, snapshot);
        }

        public int AvmGetJobList(string siteGlobalId, out AVMJobsDataDisplay[] jobs)
        {
            return _BlisInterfaceMgr.AvmGetJobList(siteGlobalId, out jobs);
        }

        public int AvmGetJobStatus(string jobGlobalId, out int status, out string resultMsg)
        {
            return _BlisInterfaceMgr.AvmGetJobStatus(jobGlobalId, out status, out resultMsg);
        }

        public int AvmGetJobSelections(string jobGlobalId, out AVMJobSelectionDataDisplay[] selection)
        {
            return _BlisInterfaceMgr.AvmGetJobSelections(jobGlobalId, out selection);
        }

        public int AvmGetJobResults(string selGlobalId, int selection, out byte[] results)
        {
            return _BlisInterfaceMgr.AvmGetJobResults(selGlobalId, selection, out results);
        }

        public int AvmGetWorkerStatus(out int[] status, out DateTime[] timeStamp)
        {
            return _BlisInterfaceMgr.AvmGetWorkerStatus(out status, out timeStamp);
        }


        #region Private Methods
        private void SetStatus(string s)
        {
            // Posts only a status text; the -1 is passed as the progress value in place of a
            // fraction.
            Calnoza.WinForms.NotificationMgr.PostNotification(new NotificationStatusProgress(-1, s));
        }
        private void SetProgress(double progress)     // 0.0 - 1.0
        {
            Calnoza.WinForms.NotificationMgr.PostNotification(new NotificationStatusProgress(progress, null));
        }

        /// <summary>
        /// Return the AVM BLIS format of the data
        /// </summary>
        private BlisSeedFileSeedType SeedFileType(SPMonitorPointClass monitor)
        {
            return SeedFileType(monitor.SeedType);
        }
        /// <summary>
        /// Any seed type other than displacement, velocity or G falls through to velocity.
        /// </summary>
        private BlisSeedFileSeedType SeedFileType(MonitorSeedType monitor)
        {
            switch (monitor)
            {
                case MonitorSeedType.SeedInDisplacement:
                    return BlisSeedFileSeedType.SeedInDisplacement;
                case MonitorSeedType.SeedInVelocity:
                    return BlisSeedFileSeedType.SeedInVelocity;
                case MonitorSeedType.SeedInG:
                    return BlisSeedFileSeedType.SeedInG;
                default:
                    return BlisSeedFileSeedType.SeedInVelocity;
            }
        }

        /// <summary>
        /// Serialises the vibration trace as one text line per sample through a StreamWriter, which
        /// writes UTF-8 by default; Flush is needed before ToArray or the buffered text would be
        /// missing.
        /// </summary>
        private byte[] VibSeedData(SPMonitorPointClass monitor)
        {
            MemoryStream mem = new MemoryStream();
            TextWriter writer = new StreamWriter(mem);
            foreach (var line in VibSeedDataToString(monitor.VibSeedData))
            {
                writer.WriteLine(line);
            }
            writer.Flush();
            mem.Position = 0;
            return mem.ToArray();
        }

        private IEnumerable<string> VibSeedDataToString(VibrationArray data)
        {
            List<string> s = new List<string>();
            foreach (var v in data._Data)
            {
                // Time gets 8 decimals and the three components get 4, separated by tabs and
                // formatted with the current culture. For example time 0.001 and radial 1.5 give
                // "0.00100000" and "1.5000".
                s.Add(string.Format("{0:f8}\t{1:f4}\t{2:f4}\t{3:f4}", v._Time, v._Radial, v._Transverse, v._Vertical));
            }
            return s;
        }
        /*************************************************************************************
         * 
         * AIR BLAST DATA
         */
        private byte[] AirSeedData(SPMonitorPointClass monitor)
        {
            // Same layout as VibSeedData but built from the air-blast trace, two columns per line.
            MemoryStream mem = new MemoryStream();
            TextWriter writer = new StreamWriter(mem);
            foreach (var line in AirSeedDataToString(monitor.ABSeedData))
            {
                writer.WriteLine(line);
            }
            writer.Flush();
            mem.Position = 0;
            return mem.ToArray();
        }

        private IEnumerable<string> AirSeedDataToString(AirBlastArray data)
        {
            List<string> s = new List<string>();
            foreach (var v in data._Data)
            {
                // For example time 0.25 and pressure 12 become "0.25000000", a tab, then
                // "12.0000".
                s.Add(string.Format("{0:f8}\t{1:f4}", v._Time, v._Pressure));
            }

            return s;
        }



        /******************************************************************************
         * 
         *  SubmitJob
         * 
         */

        private void internalSubmitJob(SPBlast aBlast, string fileName, byte[] sp2File, byte[] snapshot)
        {
            // Reused as the out message of both validation checks; it is shown in the validation
            // dialog when a check fails.
            string validationString;
            // Set only when the station dialog is cancelled, so the finally block can tell a
            // cancel apart from a validation failure or a completed send.
            bool userCancelled = false;

            Calnoza.WinForms.AppUtils.LogInfo("Submit job");

            // Validate the Blast

            try
            {
                Calnoza.WinForms.AppUtils.LogInfo("Validating blast complexity");
                SetStatus(Properties.StrResources.stCheckingComplexity);
                // Complexity is checked first; on failure the reason is logged, shown in a modal
                // dialog and the method returns, and finally then clears the status.
                if (aBlast.CheckBlastComplexity(true, out validationString) == false)
                {
                    Calnoza.WinForms.AppUtils.LogInfo(string.Format("Complexity error {0}", validationString));
                    using (frmVibValidate dlg = new frmVibValidate())
                    {
                        dlg.labelErrorMessage.Text = validationString;
                        dlg.ShowDialog();
                    }
                    return;
                }

                Calnoza.WinForms.AppUtils.LogInfo("Validating blast against site bounds");
                SetStatus(Properties.StrResources.stValidatingTemplate);
                // Checks the blast against the loaded domain's elevation limits and polygon, so a
                // domain must already be loaded through GetDomainDetail.
                if (aBlast.CheckBlastTemplate(Domain.ElevLimitMin, Domain.ElevLimitMax, Domain.Polygon, out validationString) == false)
                {
                    Calnoza.WinForms.AppUtils.LogInfo(string.Format("Bounds error {0}", validationString));
                    using (frmVibValidate dlg = new frmVibValidate())
                    {
                        dlg.labelErrorMessage.Text = validationString;
                        dlg.ShowDialog();
                    }
                    return;
                }

                // Lets the UI process pending messages so the status text is repainted before the
                // modal station dialog opens.
                System.Windows.Forms.Application.DoEvents();
                SetStatus(Properties.StrResources.stConstructJob);

                // Pick the POIs

                Calnoza.WinForms.AppUtils.LogInfo("Picking stations for calcs");
                // The dialog writes the description and both station arrays straight into the
                // fields that DoSubmitJob reads later.
                if (frmAvmSubmitJob.Execute(Calnoza.WinForms.AppUtils.MainForm, _Domain, out _JobDescription, out _GroundPois, out _AirPois) == false)
                {
                    Calnoza.WinForms.AppUtils.LogInfo("User cancelled pick stations");
                    userCancelled = true;
                    return;
                }
                Calnoza.WinForms.AppUtils.LogInfo("User selected stations");

                // These assignments must come before DoSubmitJob, which takes all of its inputs
                // from these fields.
                _Blast = aBlast;
                _SubmitJobSp2File = sp2File;
                _SubmitJobSnapshot = snapshot;
                _SubmitJobFilename = fileName;

                _DomainID = _Domain.GlobalID;

                SetStatus(Properties.StrResources.stSendingJob);

                // The Hourglass is disposed by the using block even if DoSubmitJob throws.
                using (new Calnoza.WinForms.Hourglass())
                {
                    DoSubmitJob();
                }

                // Nonzero means the server call failed; the manager's error text is both shown and
                // logged alongside the code.
                if (_SubmitJobResult != 0)
                {
                    DevExpress.XtraEditors.XtraMessageBox.Show(string.Format(Properties.StrResources.stServerError, _BlisInterfaceMgr.ErrorMessage()));
                    Calnoza.WinForms.AppUtils.LogInfo(string.Format("Failed to submit job to server with code {0:d}: {1}", _SubmitJobResult, _BlisInterfaceMgr.ErrorMessage()));
                }
                else
                {
                    Calnoza.WinForms.AppUtils.LogInfo(string.Format("Ok return from submit job {0} ", _SubmitJobGuid.ToString()));
                    SetStatus(Properties.StrResources.stSentJob);
                    // On success the job status form opens for the newly returned job identifier.
                    frmJobStatus.Execute(Calnoza.WinForms.AppUtils.MainForm, _SubmitJobGuid);
                }
            }
            finally
            {
                // Runs on every exit path, including the early returns and exceptions, so progress
                // is reset and the status line always ends up cleared or showing the cancel
                // message.
                SetProgress(0);
                if (userCancelled == true)
                {
                    SetStatus(Properties.StrResources.stUserCancelled);
                }
                else
                {
                    SetStatus("");
                }
            }
        }

        /// <summary>
        /// Reads all of its inputs from the fields set by internalSubmitJob. It builds the timing
        /// data in memory, zlib-compresses the buffers that are present, sends the request and
        /// stores the result code and job identifier.
        /// </summary>
        private void DoSubmitJob()
        {
            // Write the SP2 that the user selected - whether it has been updated on disk or not..

            _Blast.WriteTimingLinkedList(out MemoryStream linkMem, out int numHoles, out int numDecks, false, 0);

            // Compress the data
            byte[] linkData = null;
            // Each buffer stays null when its source is null, so absent parts are passed as null
            // rather than as empty arrays.
            byte[] sp2Data = null;
            byte[] snapData = null;


            if (linkMem != null)
            {
                linkMem.Position = 0;
                // The position reset does not change what ToArray returns, because ToArray copies
                // the whole stream contents.
                linkData = Ionic.Zlib.ZlibStream.CompressBuffer(linkMem.ToArray());
            }
            if (_SubmitJobSp2File != null)
            {
                sp2Data = Ionic.Zlib.ZlibStream.CompressBuffer(_SubmitJobSp2File);
            }
            if (_SubmitJobSnapshot != null)
            {
                snapData = Ionic.Zlib.ZlibStream.CompressBuffer(_SubmitJobSnapshot);
            }

            // The logged sizes are the uncompressed lengths, with 0 for any missing buffer.
            Calnoza.WinForms.AppUtils.LogInfo(string.Format("*** Submitting job Linklist size {0:d}, SP2 Size {1:d}, Snapshot size {2:d}", linkMem?.Length ?? 0, _SubmitJobSp2File?.Length ?? 0, _SubmitJobSnapshot?.Length ?? 0));

            _SubmitJobResult = _BlisInterfaceMgr.AvmSubmitJob(_JobDescription, _Blast.BlastHeader.BlastId, _Domain.GlobalID, SPBlueBlisInterface.BLUEBLIS_REQUESTER, _Domain.SiteId,
                linkData, snapData, _AirPois, _GroundPois, out string guidJob);

            // An empty or null identifier maps to Guid.Empty; any other value is parsed, and the
            // Guid constructor throws FormatException on a malformed string.
            if (string.IsNullOrEmpty(guidJob))
            {
                _SubmitJobGuid = Guid.Empty;
            }
            else
            {
                _SubmitJobGuid = new Guid(guidJob);
            }
        }
        #endregion

    }
}
