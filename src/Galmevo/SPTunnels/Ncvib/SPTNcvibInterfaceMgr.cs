/*
 * Wraps NcvibWebServiceConnector for one session of NCVIB calls. Every upload or download first
 * calls Authenticate, which logs on when needed. It then makes sure the project has an NCVIB
 * project id, asking through SelectProject when none is stored, and requires the project to be
 * saved to a file. Only then does it call the connector inside a popup progress dialog. Each call
 * records its result code and message in shared fields, which WebServiceErrorMessage exposes.
 * Exceptions are turned into FAIL with a message. GetProjects fills the _Projects cache that
 * SelectProject shows, and LogOff clears it.
 */
using Calnoza.WinForms;
using DevExpress.XtraEditors;
using Galmevo.EVLibrary;
using Galmevo.Shotplus.SPT_NCVIB_Data.Classes;
using Galmevo.SPTunnels.Ncvib.Forms;
using Galmevo.SPTunnels.NCVIB;
using Galmevo.SPTunnels.Properties;
using QuateLio;
using QuateLio.WebServices;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Galmevo.SPTunnels.Ncvib;
public class SPTNcvibInterfaceMgr
{
    /// <summary>
    /// Reflects only this manager's flag, which Login and LogOff set, not the connector's own
    /// LoggedIn state.
    /// </summary>
    public bool IsLoggedOn => _Authenticated;
    public string Username
    {
        get
        {
            if (!IsLoggedOn) return "";
            return NcvibWebServiceConnector.Username;
        }
    }
    public string WebServiceErrorMessage => _WebServiceErrorMessage;    // provides a message if upload data etc fails

    // Private members
    private bool _Authenticated;
    /// <summary>
    /// Last status code from the connector, compared against NcvibWebServiceConnector.OK.
    /// Exceptions set it to FAIL.
    /// </summary>
    private int _WebServiceResult;
    private string _WebServiceErrorMessage;
    private readonly IProgressStatusControl _ProgressControl;
    /// <summary>
    /// Filled by GetProjects and shown by SelectProject in the picker. It is emptied at the start
    /// of each GetProjects call and on LogOff.
    /// </summary>
    private List<ProjectData> _Projects = new List<ProjectData>();

    public SPTNcvibInterfaceMgr(IProgressStatusControl progressControl)
    {
        _ProgressControl = progressControl;
    }

    /// <summary>
    /// Converts a byte count to a percentage. For example, 250 of 1000 processed gives (250 *
    /// 100.0) / 1000 = 25.0.
    /// </summary>
    void WebServiceProgress(object sender, ProgressEventArgs e)
    {
        SetProgress((e.ProcessedSize * 100.0) / e.TotalSize);
    }

    void SetProgress(double d)
    {
        // The null check lets the manager run with no progress control passed to the constructor.
        _ProgressControl?.SetProgress(d);
    }

    void SetStatus(string s)
    {
        _ProgressControl?.SetStatus(s);
    }

    /// <summary>
    /// Logs on when the connector reports no session or this manager has not set its flag. The
    /// message shows when _Authenticated is still false after that.
    /// </summary>
    bool Authenticate()
    {
        // ensures that there is a user "logged in" to the NCVIB API

        string s = "";

        // Logs on again if either the connector or this manager reports no session, so both must
        // agree before the login is skipped.
        if (!NcvibWebServiceConnector.LoggedIn || !_Authenticated)
            Login();

        if (!_Authenticated)
        {
            _ = XtraMessageBox.Show(strResources.stNcvibAuthenticateFailed + " " + s);
        }

        return _Authenticated;
    }

    public void Login()
    {
        // Shows no message on failure. Authenticate reports a failed login to the user.
        _Authenticated = NcvibWebServiceConnector.Instance.Login();
    }

    public void LogOff()
    {
        // The flag and cache are cleared even when logout fails, so the next call logs on again.
        if (!NcvibWebServiceConnector.Instance.Logout())
            MessageBoxEnh.Show(strResources.stLogoutFailed);
        _Authenticated = false;
        _Projects.Clear();
    }

    public int GetProjects()
    {
        // Cleared before authentication, so a failed logon leaves an empty list rather than a
        // stale one.
        _Projects.Clear();

        if (!Authenticate())
        {
            return -1;
        }

        try
        {
            // The connector adds the projects to _Projects and may return detail text through the
            // out parameter.
            _WebServiceResult = NcvibWebServiceConnector.GetProjects(_Projects, out _WebServiceErrorMessage);
        }
        catch (Exception e)
        {
            _WebServiceErrorMessage = e.Message;
            _WebServiceResult = NcvibWebServiceConnector.FAIL;
        }

        if (_WebServiceResult != NcvibWebServiceConnector.OK)
        {
            // ErrorMessage builds the final text from the code and the detail. That text is both
            // shown and kept for WebServiceErrorMessage.
            _WebServiceErrorMessage = NcvibWebServiceConnector.ErrorMessage(_WebServiceResult, _WebServiceErrorMessage);
            XtraMessageBox.Show(string.Format(strResources.stNcvibFailedGetProjects, _WebServiceErrorMessage));
        }
        // Returns the connector code, or -1 when authentication failed. SelectProject treats
        // anything other than OK as failure.
        return _WebServiceResult;
    }

    /// <summary>
    /// Serializes the blast's NCVIB data as XML to a fixed file path. StreamWriter overwrites the
    /// file if it exists.
    /// </summary>
    public void MakeData(SPTBlast blast)
    {
        SptNcvibData nData = SPTNcvibDataInterface.GetData(blast);
        XmlSerializer x = new XmlSerializer(typeof(SptNcvibData));
        using (var sw = new System.IO.StreamWriter("c:\\galmevo\\git\\sample.xml"))
        {
            x.Serialize(sw, nData);
        }
    }

    public bool UploadBlastFile(SPTBlast blast)
    {
        if (!Authenticate())
        {
            return false;
        }

        // Short-circuits, so the picker opens only when no project id is stored. Cancelling the
        // picker aborts the upload.
        if (string.IsNullOrEmpty(blast.Project.ProjectHeader.NcvibProjectId) && !SelectProject(blast.Project))
        {
            return false;
        }

        if (blast.DataFileMgr.Filename == "")
        {
            XtraMessageBox.Show(strResources.stBlisMustSaveFile);
            SetStatus(strResources.stBlisMustSaveFile);
            return false;
        }
        SetStatus(strResources.stBlisUploading);

        try
        {
            using (var dlg = frmPopupProgress.Execute(AppUtils.MainForm))
            {
                dlg.SetStatus(strResources.stBlisUploading);
                dlg.SetProgress(0);
                // The stored id string is converted to a number, for example "42" becomes 42. A
                // conversion exception is caught below and becomes FAIL.
                _WebServiceResult = NcvibWebServiceConnector.Instance.UploadBlast(Convert.ToInt32(blast.Project.ProjectHeader.NcvibProjectId), SPTNcvibDataInterface.GetData(blast), out string newBlastId, out _WebServiceErrorMessage);
                if (_WebServiceResult == NcvibWebServiceConnector.OK)
                {
                    // Keeps the id returned by the server and marks the blast modified so that a
                    // later save stores it.
                    blast.BlastHeader.BlastId = newBlastId;
                    blast.SetModified();
                }
            }
        }
        catch (Exception e)
        {
            _WebServiceResult = NcvibWebServiceConnector.FAIL;
            // When CheckServiceException does not supply a message, the raw exception text is used
            // instead.
            if (!InternetConnection.CheckServiceException(e, out _WebServiceErrorMessage))
                _WebServiceErrorMessage = e.Message;
        }
        // Resets progress on both success and failure before the status is reported.
        SetProgress(0);
        if (_WebServiceResult != NcvibWebServiceConnector.OK)
        {
            // Unlike GetProjects, this reports failure only through the status text and
            // WebServiceErrorMessage, with no message box.
            _WebServiceErrorMessage = NcvibWebServiceConnector.ErrorMessage(_WebServiceResult, _WebServiceErrorMessage);
            SetStatus(strResources.stBlisUploadBlastFileFailed + _WebServiceErrorMessage);
            return false;
        }

        SetStatus(strResources.stBlisUploadToBlisSuccess);
        return true;
    }

    public bool UploadBlastFiles(SPTProject project)
    {
        if (!Authenticate())
        {
            return false;
        }

        if (string.IsNullOrEmpty(project.ProjectHeader.NcvibProjectId) && !SelectProject(project))
        {
            return false;
        }

        if (project.DataFileMgr.Filename == "")
        {
            XtraMessageBox.Show(strResources.stBlisMustSaveFile);
            SetStatus(strResources.stBlisMustSaveFile);
            return false;
        }
        SetStatus(strResources.stBlisUploading);

        try
        {
            using (var dlg = frmPopupProgress.Execute(AppUtils.MainForm))
            {
                dlg.SetStatus(strResources.stBlisUploading);
                dlg.SetProgress(0);
                // Uploads blasts in index order and stops at the first failure. Blasts uploaded
                // before that keep their new ids and modified marks. Progress uses integer math:
                // with 3 blasts, after the second it is (2 * 100) / 3 = 66.
                for (int n = 0; n < project.BlastCount; n++)
                {
                    SPTBlast blast = project.OpenBlast(n);
                    _WebServiceResult = NcvibWebServiceConnector.Instance.UploadBlast(Convert.ToInt32(project.ProjectHeader.NcvibProjectId), SPTNcvibDataInterface.GetData(blast), out string newBlastId, out _WebServiceErrorMessage);
                    if (_WebServiceResult != NcvibWebServiceConnector.OK)
                        break;
                    blast.BlastHeader.BlastId = newBlastId;
                    blast.SetModified();
                    dlg.SetProgress(((n + 1) * 100) / project.BlastCount);
                }
            }
        }
        catch (Exception e)
        {
            _WebServiceResult = NcvibWebServiceConnector.FAIL;
            if (!InternetConnection.CheckServiceException(e, out _WebServiceErrorMessage))
                _WebServiceErrorMessage = e.Message;
        }
        // Clears the status. On failure, the caller reads WebServiceErrorMessage for the reason.
        SetStatus("");
        if (_WebServiceResult != NcvibWebServiceConnector.OK)
        {
            _WebServiceErrorMessage = NcvibWebServiceConnector.ErrorMessage(_WebServiceResult, _WebServiceErrorMessage);
            return false;
        }

        return true;
    }

    public bool UploadProjectData(SPTProject project)
    {
        if (!Authenticate())
        {
            return false;
        }

        if (string.IsNullOrEmpty(project.ProjectHeader.NcvibProjectId) && !SelectProject(project))
        {
            return false;
        }

        if (project.DataFileMgr.Filename == "")
        {
            XtraMessageBox.Show(strResources.stBlisMustSaveFile);
            SetStatus(strResources.stBlisMustSaveFile);
            return false;
        }
        SetStatus(strResources.stBlisUploading);

        try
        {
            using (var dlg = frmPopupProgress.Execute(AppUtils.MainForm))
            {
                dlg.SetStatus(strResources.stBlisUploading);
                dlg.SetProgress(0);
                // Sends the whole project's data in one call, built by
                // SPTNcvibProjectDataInterface.
                _WebServiceResult = NcvibWebServiceConnector.Instance.UploadProject(Convert.ToInt32(project.ProjectHeader.NcvibProjectId), SPTNcvibProjectDataInterface.GetData(project), out _WebServiceErrorMessage);
            }
        }
        catch (Exception e)
        {
            _WebServiceResult = NcvibWebServiceConnector.FAIL;
            if (!InternetConnection.CheckServiceException(e, out _WebServiceErrorMessage))
                _WebServiceErrorMessage = e.Message;
        }
        SetStatus("");
        if (_WebServiceResult != NcvibWebServiceConnector.OK)
        {
            _WebServiceErrorMessage = NcvibWebServiceConnector.ErrorMessage(_WebServiceResult, _WebServiceErrorMessage);
            return false;
        }

        return true;
    }

    public bool DownloadProjectData(SPTProject project)
    {
        if (!Authenticate())
        {
            return false;
        }

        if (string.IsNullOrEmpty(project.ProjectHeader.NcvibProjectId) && !SelectProject(project))
        {
            return false;
        }

        if (project.DataFileMgr.Filename == "")
        {
            XtraMessageBox.Show(strResources.stBlisMustSaveFile);
            SetStatus(strResources.stBlisMustSaveFile);
            return false;
        }
        SetStatus(strResources.stBlisUploading);

        try
        {
            using (var dlg = frmPopupProgress.Execute(AppUtils.MainForm))
            {
                dlg.SetStatus(strResources.stBlisDownloading);
                dlg.SetProgress(0);
                _WebServiceResult = NcvibWebServiceConnector.Instance.DownloadProject(Convert.ToInt32(project.ProjectHeader.NcvibProjectId), out SptNcvibProjectData data, out _WebServiceErrorMessage);
                if (_WebServiceResult == NcvibWebServiceConnector.OK)
                {
                    // The downloaded data is applied to the project only when the connector
                    // reports OK.
                    SPTNcvibProjectDataInterface.SetData(project, data);
                }
            }
            SetStatus("");
            // This check sits inside the try. An exception goes straight to the catch, which
            // returns false without passing the message through ErrorMessage.
            if (_WebServiceResult != NcvibWebServiceConnector.OK)
            {
                _WebServiceErrorMessage = NcvibWebServiceConnector.ErrorMessage(_WebServiceResult, _WebServiceErrorMessage);
                return false;
            }
        }
        catch (Exception e)
        {
            _WebServiceResult = NcvibWebServiceConnector.FAIL;
            if (!InternetConnection.CheckServiceException(e, out _WebServiceErrorMessage))
                _WebServiceErrorMessage = e.Message;
            return false;
        }
        return true;
    }
    /// <summary>
    /// Refreshes the project list and preselects the entry whose id matches the stored one. It then
    /// lets the user pick a project and stores the chosen id. The project is marked dirty and a
    /// refresh is posted only when the id changed.
    /// </summary>
    public bool SelectProject(SPTProject project)
    {
        if (GetProjects() != NcvibWebServiceConnector.OK)
        {
            return false;
        }

        // Uses -1 when no id is stored, so any chosen project counts as a change. For example,
        // stored "7" and chosen 9 marks the project dirty, while choosing 7 again does not.
        int actualProjectId = string.IsNullOrEmpty(project.ProjectHeader.NcvibProjectId) ? -1 : Convert.ToInt32(project.ProjectHeader.NcvibProjectId);
        ProjectData pd = null;
        foreach (var p in _Projects)
        {
            if (p.id.ToString() == project.ProjectHeader.NcvibProjectId)
            {
                pd = p;
                break;
            }
        }

        // pd goes in as the preselection, or null when nothing matched. It comes back as the
        // user's choice, and false means the picker was cancelled.
        if (!frmNcvibPickSite.Execute(AppUtils.MainForm, _Projects, ref pd))
        {
            return false;
        }

        project.ProjectHeader.NcvibProjectId = pd.id.ToString();
        if (pd.id != actualProjectId)
        {
            project.IsDirty = true;
            // Tells listeners that the project's state changed so they can refresh.
            var notification = new NotifyOwnerRefreshed(project);
            NotificationMgr.PostNotification(notification);
        }

        return true;
    }
}
