/*
 * Lets the user raise a support ticket: it logs in against the production Cosmos environment,
 * shows the request form, checks the chosen attachments against per-file and total size limits,
 * and sends the ticket through NotificationService.SupportTicket. The form is shown in a loop
 * until every oversized attachment has either been dropped or sent back for a new choice, and the
 * total fits. When the blast file is to be attached, an unsaved or unnamed blast can be saved
 * first, using DoFileSaveAs for a Save As dialog. The screenshot is taken once, after login and
 * before the form opens. Cancellations, server errors and caught exceptions all end in a false
 * result.
 */
using DevExpress.XtraEditors;
using System;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Galmevo.SPCommon.Classes
{
    public class SPCosmosZenDeskWrapper
    {
        /// <summary>
        /// Returns true only when the server reports a created ticket. blast may be null; the form
        /// is then told no blast is available, and the blast-file steps are skipped.
        /// </summary>
        public static async Task<bool> SendZenDeskRequest(IWin32Window parentWindow, SPBlast blast)
        {
            try
            {
                // The current environment is kept so it can be put back after login; it is
                // restored only after AuthenticateWithUserLogin returns normally.
                var saveType = global::Cosmos.Authentication.CosmosConfiguration.Environment;
                global::Cosmos.Authentication.CosmosConfiguration.Environment = global::Cosmos.Authentication.CosmosEnvironment.Production;

                global::Cosmos.Authentication.LoginResult result;
                try
                {
                    result = await global::Cosmos.Authentication.CosmosAuthenticator.Instance.AuthenticateWithUserLogin(parentWindow, true);
                    global::Cosmos.Authentication.CosmosConfiguration.Environment = saveType;
                }
                catch (Exception anEx)
                {
                    // A thrown login error goes to the Cosmos exception handler and is also shown
                    // to the user as a login failure before the request ends.
                    global::Cosmos.XApi.CosmosHandleException.HandleException(anEx, true, "SendZenDeskRequest", parentWindow);

                    XtraMessageBox.Show(parentWindow, Properties.StrResources.stUnableToLogin, Properties.StrResources.stError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                // Only Success goes on. Error shows the message returned with the result, while
                // Cancelled and any other status end quietly with false.
                switch (result.Status)
                {
                    case global::Cosmos.Authentication.LoginResultStatus.Error:
                        XtraMessageBox.Show(parentWindow, result.Error, Properties.StrResources.stError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;

                    case global::Cosmos.Authentication.LoginResultStatus.Cancelled:
                    default:
                        return false;

                    case global::Cosmos.Authentication.LoginResultStatus.Success:

                        // Captured before the request form opens, so the image shows the screen as
                        // it was when the request began; the same bytes are reused on every pass
                        // of the loop below.
                        var screenshot = GetScreenshot();

                        QuateLio.ZenDesk.CosmosZenDeskConnector.RequestType requestType;
                        QuateLio.ZenDesk.CosmosZenDeskConnector.RequestPriority requestPriority;
                        string subject;
                        string description;
                        QuateLio.ZenDesk.CosmosZenDeskConnector.FilesToAttach filesToAttach;

                        var attachmentConfirmed = true;
                        // Each pass shows the form again with fresh choices; cancelling the form
                        // ends the whole request with false.
                        do
                        {
                            attachmentConfirmed = true;
                            if (!QuateLio.ZenDesk.frmZenDeskCosmosCreateRequest.Execute(
                                    parentWindow,
                                    blast != null,
                                    out requestType,
                                    out requestPriority,
                                    out subject,
                                    out description,
                                    out filesToAttach))
                            {
                                return false;
                            }

                            // If it is a sp file we must save it first if it's not saved or do a save as if it's not named
                            if ((filesToAttach & QuateLio.ZenDesk.CosmosZenDeskConnector.FilesToAttach.Blast) ==
                                QuateLio.ZenDesk.CosmosZenDeskConnector.FilesToAttach.Blast && blast != null)
                            {
                                // A named blast with unsaved changes is saved in place after the
                                // user confirms, and listeners are told the project changed.
                                if (blast.IsDirty && !string.IsNullOrEmpty(blast.FileName))
                                {
                                    if (XtraMessageBox.Show(Properties.StrResources.stZenDeskConfirmFileSave,
                                            Properties.StrResources.stConfirmation,
                                            MessageBoxButtons.YesNo) == DialogResult.Yes)
                                    {
                                        if (string.IsNullOrEmpty(blast?.FileName))
                                        {
                                            DoFileSaveAs(blast);
                                        }
                                        else
                                        {
                                            blast.SaveFile();
                                            blast.IsDirty = false;
                                            Calnoza.WinForms.NotificationMgr.PostNotification(new Galmevo.EVLibrary.NotificationProjectChanged());
                                        }
                                    }
                                }
                                else if (string.IsNullOrEmpty(blast.FileName))
                                {
                                    if (XtraMessageBox.Show(Properties.StrResources.stZenDeskConfirmFileSaveNotSaved,
                                            Properties.StrResources.stConfirmation,
                                            MessageBoxButtons.YesNo) == DialogResult.Yes)
                                    {
                                        if (string.IsNullOrEmpty(blast?.FileName))
                                        {
                                            DoFileSaveAs(blast);
                                        }
                                        else
                                        {
                                            filesToAttach = filesToAttach & (~QuateLio.ZenDesk.CosmosZenDeskConnector.FilesToAttach.Blast);
                                        }
                                    }
                                }
                            }



                            // Sum of the attachments kept on this pass; a file dropped for size is
                            // not added.
                            long attachmentTotalSize = 0;
                            if ((filesToAttach & QuateLio.ZenDesk.CosmosZenDeskConnector.FilesToAttach.Blast) ==
                                QuateLio.ZenDesk.CosmosZenDeskConnector.FilesToAttach.Blast)
                            {
                                // The blast file is measured only when it has a name and exists on
                                // disk.
                                if (!string.IsNullOrEmpty(blast?.FileName) && File.Exists(blast?.FileName))
                                {
                                    var filesSize = new FileInfo(blast.FileName).Length;

                                    // For an oversized file, No sends the user back to the form,
                                    // because continue jumps to the loop test, which sees
                                    // attachmentConfirmed false. Yes keeps the request but clears
                                    // the Blast flag and leaves the file out of the total.
                                    if (filesSize > Galmevo.SPCosmos.Services.NotificationService.MAX_ATTACHMENT_SIZE)
                                    {
                                        if (XtraMessageBox.Show(Properties.StrResources.stZenDeskSpFileTooLarge,
                                                Properties.StrResources.stConfirmation,
                                                MessageBoxButtons.YesNo) == DialogResult.No)
                                        {
                                            attachmentConfirmed = false;
                                            continue;
                                        }
                                        filesToAttach = filesToAttach & (~QuateLio.ZenDesk.CosmosZenDeskConnector.FilesToAttach.Blast);
                                    }
                                    else
                                    {
                                        attachmentTotalSize += filesSize;
                                    }
                                }
                            }

                            // The application log is checked only if its file exists, with the
                            // same No and Yes handling as the blast file.
                            if ((filesToAttach & QuateLio.ZenDesk.CosmosZenDeskConnector.FilesToAttach.ApplicationLog) ==
                                QuateLio.ZenDesk.CosmosZenDeskConnector.FilesToAttach.ApplicationLog &&
                                File.Exists(Calnoza.Utils.IO.LogFile.Instance.FullName()))
                            {
                                var fileSize = new FileInfo(Calnoza.Utils.IO.LogFile.Instance.FullName()).Length;

                                if (fileSize > Galmevo.SPCosmos.Services.NotificationService.MAX_ATTACHMENT_SIZE)
                                {
                                    if (XtraMessageBox.Show(Properties.StrResources.stZenDeskApplicationLogTooLarge,
                                            Properties.StrResources.stConfirmation,
                                            MessageBoxButtons.YesNo) == DialogResult.No)
                                    {
                                        attachmentConfirmed = false;
                                        continue;
                                    }
                                    filesToAttach = filesToAttach & (~QuateLio.ZenDesk.CosmosZenDeskConnector.FilesToAttach.ApplicationLog);
                                }
                                else
                                {
                                    attachmentTotalSize += fileSize;
                                }
                            }

                            // The session log follows the same rule, using the session file name
                            // instead of the full log name.
                            if ((filesToAttach & QuateLio.ZenDesk.CosmosZenDeskConnector.FilesToAttach.SessionLog) ==
                                QuateLio.ZenDesk.CosmosZenDeskConnector.FilesToAttach.SessionLog &&
                                File.Exists(Calnoza.Utils.IO.LogFile.Instance.SessionName()))
                            {
                                var fileSize = new FileInfo(Calnoza.Utils.IO.LogFile.Instance.SessionName()).Length;

                                if (fileSize > Galmevo.SPCosmos.Services.NotificationService.MAX_ATTACHMENT_SIZE)
                                {
                                    if (XtraMessageBox.Show(Properties.StrResources.stZenDeskSessionLogTooLarge,
                                            Properties.StrResources.stConfirmation,
                                            MessageBoxButtons.YesNo) == DialogResult.No)
                                    {
                                        attachmentConfirmed = false;
                                        continue;
                                    }
                                    filesToAttach = filesToAttach & (~QuateLio.ZenDesk.CosmosZenDeskConnector.FilesToAttach.SessionLog);
                                }
                                else
                                {
                                    attachmentTotalSize += fileSize;
                                }
                            }

                            if ((filesToAttach & QuateLio.ZenDesk.CosmosZenDeskConnector.FilesToAttach.Screenshot) ==
                                QuateLio.ZenDesk.CosmosZenDeskConnector.FilesToAttach.Screenshot)
                            {
                                // The screenshot is sized by its byte count in memory, not by a
                                // file on disk.
                                var fileSize = screenshot.Length;

                                if (fileSize > Galmevo.SPCosmos.Services.NotificationService.MAX_ATTACHMENT_SIZE)
                                {
                                    if (XtraMessageBox.Show(Properties.StrResources.stZenDeskScreenshotTooLarge,
                                            Properties.StrResources.stConfirmation,
                                            MessageBoxButtons.YesNo) == DialogResult.No)
                                    {
                                        attachmentConfirmed = false;
                                        continue;
                                    }

                                    filesToAttach = filesToAttach & (~QuateLio.ZenDesk.CosmosZenDeskConnector.FilesToAttach.Screenshot);
                                }
                                else
                                {
                                    attachmentTotalSize += fileSize;
                                }

                            }

                            // Each file can pass its own limit while their sum still passes
                            // MAX_TOTAL_ATTACHMENT_SIZE, for example two files each just under the
                            // per-file limit; the user is then told, and the form is shown again.
                            if (attachmentTotalSize > Galmevo.SPCosmos.Services.NotificationService.MAX_TOTAL_ATTACHMENT_SIZE)
                            {
                                XtraMessageBox.Show(Properties.StrResources.stZenDeskAttachmentTotalTooLarge);
                                // attachmentConfirmed is set back to true at the start of each
                                // pass, so the form is shown again and the new choices are checked
                                // afresh.
                                attachmentConfirmed = false;
                            }
                        } while (!attachmentConfirmed);

                        // Ticket context goes to the debug log before sending; a null blast or
                        // null settings give empty values through the null-conditional chains.
                        Calnoza.WinForms.AppUtils.LogDebug("ZenDesk create ticket");
                        Calnoza.WinForms.AppUtils.LogDebug($"Site ID: {blast?.BlastHeader.CosmosSettings?.SiteID}");
                        Calnoza.WinForms.AppUtils.LogDebug($"Plan ID: {blast?.BlastHeader.CosmosSettings?.PlanID}");
                        Calnoza.WinForms.AppUtils.LogDebug($"Plan name: {blast?.BlastHeader.CosmosSettings?.PlanName}");
                        Calnoza.WinForms.AppUtils.LogDebug($"SP blast name: {Path.GetFileName(blast?.FileName ?? string.Empty)}");
                        Calnoza.WinForms.AppUtils.LogDebug($"User licence site: {Galmevo.SPCommon.Cosmos.CosmosLicenceMgr.GetCurrentLicence()?.LicenseDetails?.SiteName}");
                        Calnoza.WinForms.AppUtils.LogDebug($"User licence site ID: {Galmevo.SPCommon.Cosmos.CosmosLicenceMgr.GetCurrentLicence()?.LicenseDetails?.SiteId}");

                        // The wait cursor covers the server call and is cleared when the using
                        // block ends, including on either return.
                        using (new Calnoza.WinForms.Hourglass())
                        {
                            // filesToAttach reaches the service without any flags cleared above;
                            // the blast file name and the screenshot bytes are passed alongside
                            // it.
                            var response = await Galmevo.SPCosmos.Services.NotificationService.SupportTicket(
                                requestType,
                                requestPriority,
                                subject,
                                description,
                                filesToAttach,
                                GetApplication(),
                                new Version(Application.ProductVersion),
                                blast?.BlastHeader.CosmosSettings?.SiteID,
                                blast?.BlastHeader.CosmosSettings?.PlanID,
                                blast?.BlastHeader.CosmosSettings?.PlanName,
                                Galmevo.SPCommon.Cosmos.CosmosLicenceMgr.GetCurrentLicence()?.LicenseDetails?.SiteId,
                                blast?.FileName,
                                screenshot);

                            // Result true means the ticket was created, and its ID is shown;
                            // otherwise the server's error text is shown and false returned.
                            if (response.Result)
                            {
                                XtraMessageBox.Show($"Ticket ID: {response.TicketId}", Properties.StrResources.stSuccess);
                                return true;
                            }
                            else
                            {
                                XtraMessageBox.Show($"Server error: {response.Error}", Properties.StrResources.stError);
                                return false;
                            }
                        }
                }
            }
            catch (Exception)
            {
                // Any other exception, for example from saving the blast or from the request
                // itself, ends the request with false and no message.
                return false;
            }
        }

        private static QuateLio.ZenDesk.CosmosZenDeskConnector.ZenDeskApplication GetApplication()
        {
            // SP6BO and SP6BD each map to their own application value; every other variant falls
            // through to SPHoleDesign_.
            if (QuateLio.SPFeatures.Variant == QuateLio.SPFeatures.SPVariant.SP6BO)
            {
                return QuateLio.ZenDesk.CosmosZenDeskConnector.ZenDeskApplication.SPPlanner;
            }
            if(QuateLio.SPFeatures.Variant == QuateLio.SPFeatures.SPVariant.SP6BD)
            {
                return QuateLio.ZenDesk.CosmosZenDeskConnector.ZenDeskApplication.SPDesigner;
            }

            return QuateLio.ZenDesk.CosmosZenDeskConnector.ZenDeskApplication.SPHoleDesign_;
        }

        private static byte[] GetScreenshot()
        {
            // Uses the screen that holds the main form, so on several monitors the capture is of
            // the one showing the application.
            var screen = Screen.FromControl(Calnoza.WinForms.AppUtils.MainForm);

            return GetScreenshot(screen);
        }

        private static byte[] GetScreenshot(Screen screen)
        {
            using (Bitmap bmp = new Bitmap(screen.Bounds.Width, screen.Bounds.Height))
            {
                using (Graphics gfx = Graphics.FromImage(bmp))
                {
                    // The screen's desktop position is the source and the bitmap origin the
                    // target, so a screen starting at X 1920 is still drawn from 0,0.
                    gfx.CopyFromScreen(screen.Bounds.X, screen.Bounds.Y, 0, 0, bmp.Size, CopyPixelOperation.SourceCopy);
                }

                // The bitmap is encoded by SaveJpeg and returned as a byte array before the bitmap
                // is disposed.
                return QuateLio.Utilities.SaveJpeg(bmp, 95).ToArray();
            }
        }

        private static bool DoFileSaveAs(SPBlast blast)
        {
            // Returns false for a null blast or a cancelled dialog, and true after a save.
            if (blast == null)
            {
                return false;
            }

            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.Title = Galmevo.SPCommon.Properties.StrResources.stSP5SaveCaption;
                dlg.Filter = Galmevo.SPCommon.Properties.StrResources.stShotplusSaveFilter;
                dlg.DefaultExt = "spf";
                dlg.AddExtension = true;
                dlg.FilterIndex = 0;

                // The last file path kept in user data supplies the starting folder; an empty
                // value leaves the dialog's default.
                string path = Calnoza.WinForms.AppUtils.UserData.asString("Files/LastFilePath", "");
                if (!string.IsNullOrEmpty(path))
                {
                    // Restore the last file path for the directory.
                    dlg.InitialDirectory = Path.GetDirectoryName(path);
                }

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    // The chosen name is set before SaveFile is called. Then the dirty flag is
                    // cleared, and project-changed and file-saved notifications are posted.
                    blast.DataFileMgr.Filename = dlg.FileName;
                    blast.SaveFile();
                    blast.IsDirty = false;

                    Calnoza.WinForms.NotificationMgr.PostNotification(new Galmevo.EVLibrary.NotificationProjectChanged());
                    Calnoza.WinForms.NotificationMgr.PostNotification(new Galmevo.EVLibrary.NotificationFileSaved());
                }
                else
                {
                    return false;
                }
            }

            return true;
        }
    }
}
