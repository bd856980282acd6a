/*
 * Shows a modal dialog where the user picks one plan of a site and a set of tag categories, and
 * returns the plan id with the chosen category names in lower case. Execute sets the site id and
 * tag configuration on a new form before ShowDialog, so that Load can fill the category check list
 * with non-deleted categories and start an asynchronous plan fetch for that site. The plan list is
 * fetched again each time the buffered name filter changes. Fetch results are passed back to the
 * UI thread and bound sorted by name, while failures are logged. FormClosing refuses OK until a
 * plan is selected and either "all" or at least one category is checked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Cosmos.Authentication;
using Cosmos.Holes.Contracts.Get;
using Cosmos.SiteConfig.Contracts.Get;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraSplashScreen;
using Newtonsoft.Json;
using Galmevo.SPCommon.Properties;
using Galmevo.SPCosmos.Api;
using Galmevo.SPCosmos.Client;
using Calnoza.WinForms;

namespace Galmevo.SPCommon.Cosmos
{
    public class frmCopyTagsFromPlan : XtraForm, IFormTranslationCheck
    {
        #region Private classes

        /// <summary>
        /// ToString returns Category, so a list control would display the category name.
        /// </summary>
        private class CategoryCheckListItem
        {
            public string Category { get; set; }
            public string CategoryValue { get; set; }
            public bool Checked { get; set; }
            public override string ToString()
            {
                return Category;
            }
        }

        #endregion

		#region Private members

		private readonly UserInterfacePrefsMgr _UIPrefs;
		private readonly PlanApi _PlanApi;
		/// <summary>
		/// Name filter passed to the plan list query; it is copied from the filter box just before
		/// each refetch.
		/// </summary>
		private string _PlanNameFilter;
		private string _SelectedPlanName;
        /// <summary>
        /// Stays null until a plan is selected, and is cleared again by every list refresh;
        /// FormClosing refuses OK while it is null.
        /// </summary>
        private Guid? _SelectedPlanId;
        /// <summary>
        /// Set by Execute before ShowDialog so that Load can use it; a null value makes
        /// PopulatePlans bind an empty list.
        /// </summary>
        private Guid? _SiteId;
        private PlanTagSiteConfig _PlanTagConfig;

        private System.ComponentModel.IContainer components = null;
        private SimpleButton btnOK;
        private SimpleButton btnCancel;
        private PanelControl panelSelectExistingPlan;
        private ButtonEdit txtPlanNameFilter;
        private ListBoxControl listBoxPlans;
        private LabelControl labelControl1;
        private LabelControl labelControl2;
        private CheckEdit chkAll;
        private CheckedListBoxControl chkListCategories;

        #endregion

        #region Public static methods

        /// <summary>
        /// Returns true only when the dialog closes with OK. On that path planId is the selected
        /// plan and tagNames holds lowercased category names; on any other path both are null. For
        /// example, categories "Blast" and "Ore" with only "Ore" checked give ["ore"].
        /// </summary>
        public static bool Execute(IWin32Window parent, Guid siteId, PlanTagSiteConfig planTagConfig, out Guid? planId, out string[] tagNames)
        {
            using (var frm = new frmCopyTagsFromPlan())
            {
                frm._SiteId = siteId;
                frm._PlanTagConfig = planTagConfig;

                if (frm.ShowDialog(parent) == DialogResult.OK)
                {
                    planId = frm._SelectedPlanId;
                    if (frm.chkAll.Checked)
                    {
                        // Takes every category in the configuration, including those marked
                        // IsDeleted, which SetControls leaves out of the check list.
                        tagNames = planTagConfig.Categories.Select(c => c.Name.ToLower()).ToArray();
                    }
                    else
                    {
                        var selectedTags = new List<string>();
                        foreach (CheckedListBoxItem item in frm.chkListCategories.Items)
                        {
                            if (item.CheckState == CheckState.Checked)
                            {
                                // Value holds the category name, as set in SetControls.
                                selectedTags.Add(item.Value.ToString().ToLower());
                            }
                        }
                        tagNames = selectedTags.ToArray();
                    }

                    return true;
                }

                planId = null;
                tagNames = null;
                return false;
            }
        }

        #endregion

		#region Construction / disposal

		public frmCopyTagsFromPlan()
        {
            InitializeComponent();

		    // The form size is restored in Load and saved in FormClosing.
		    _UIPrefs = new UserInterfacePrefsMgr(this);
            var cosmosUri = CosmosConfiguration.ExternalApiUri().AbsoluteUri;
            // The client is built once per form, and PopulatePlans sets its access token before
            // each fetch.
            _PlanApi = new PlanApi(cosmosUri);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Runs after Execute has set _SiteId and _PlanTagConfig, which SetControls depends on.
        /// </summary>
        private void frmAddEditKpi_Load(object sender, EventArgs e)
        {
		    _UIPrefs.RememberForm(UIPrefsFormResize.SizeOnly);

            SetControls();
            UpdateEnableState();

        }
        
        /// <summary>
        /// The checks apply only when closing with OK. A rejected OK cancels the close before the
        /// preferences are saved; Cancel skips the checks and still saves them.
        /// </summary>
        private void frmAddEditKpi_FormClosing(object sender, FormClosingEventArgs e)
        {

            if (this.DialogResult == DialogResult.OK && _SelectedPlanId == null)
            {
                XtraMessageBox.Show(StrResources.stPleaseSelectPlan);

                e.Cancel = true;
                return;
            }

            var checkListrows = 0;
            foreach (CheckedListBoxItem item in chkListCategories.Items)
            {
                if (item.CheckState == CheckState.Checked)
                {
                    checkListrows++;
                }
            }

            // Checking "all" makes an empty category selection acceptable.
            if (this.DialogResult == DialogResult.OK && !chkAll.Checked && checkListrows <= 0)
            {
                XtraMessageBox.Show(StrResources.stPleaseSelectCategories);
                e.Cancel = true;
                return;
            }

            _UIPrefs.Save();
        }

        private void SetControls()
        {
            // The task is not awaited, so the categories are added while plans are still loading.
            // Fetch failures are handled in the continuation inside PopulatePlans.
            PopulatePlans(_SiteId).ConfigureAwait(false);
            if (_PlanTagConfig?.Categories != null)
            {
                // Deleted categories are left out, and each item uses the category name as both
                // its text and its value.
                foreach (var category in _PlanTagConfig.Categories.Where(x => !x.IsDeleted))
                {
                    chkListCategories.Items.Add(new CheckedListBoxItem() { Description = category.Name, Value = category.Name });
                }
            }
        }
        private void UpdateEnableState()
        {
            // The individual checks are ignored when "all" is checked, so the list is disabled to
            // match.
            chkListCategories.Enabled = !chkAll.Checked;
        }

        #endregion

        #region Methods


        /// <summary>
        /// Calls itself again through Invoke when off the UI thread, so the action always runs on
        /// the UI thread and the caller blocks until it finishes.
        /// </summary>
        private void InvokeOnUiThread(Action action)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<Action>(InvokeOnUiThread), action);
                return;
            }

            action.Invoke();
        }

        /// <summary>
        /// Logs a title that carries the site context, then the full exception, then hands off to
        /// the display step. For example, siteName "North" with an id gives "...\n\tSite: North
        /// (id)". With an id but no name it gives "\n\tSite ID: id". When parent is null, as in the
        /// PopulatePlans call, DisplayException returns without showing anything.
        /// </summary>
        private static void HandleException(Exception exception, bool isServerError, IWin32Window parent = null, Guid? siteID = null, string siteName = null)
        {
            var customerSuccessParameters = new Dictionary<string, string>();

            // Generate the log format title depending on the context provided
            var title = new StringBuilder(isServerError ? "The Cosmos plan importer encountered a server error." : "An error occurred in the Cosmos plan importer.");

            if (!String.IsNullOrEmpty(siteName))
            {
                title.Append($"{Environment.NewLine}\tSite: {siteName}");
                customerSuccessParameters["SiteName"] = siteName;
                if (siteID != null)
                {
                    title.Append(string.Format(" ({0})", siteID));
                    customerSuccessParameters["SiteID"] = siteID.Value.ToString();
                }
            }
            else if (siteID != null)
            {
                title.Append(string.Format("{0}\tSite ID: {1}", Environment.NewLine, siteID));
                customerSuccessParameters["SiteID"] = siteID.Value.ToString();
            }
            AppUtils.LogError(title.ToString());

            // Log the exception to file
            AppUtils.LogError(exception.ToString());

            // Render to user
            DisplayException(parent as Form, exception, isServerError);
        }

        private static string GetEnvironmentNameForMessageOrTitle()
        {
            // Returns an empty string for production. Otherwise it returns " (name)", which is
            // inserted into the user-facing messages.
            return CosmosConfiguration.Environment == CosmosEnvironment.Production ? string.Empty : " (" + CosmosConfiguration.Name() + ")";
        }

        /// <summary>
        /// Marshals to the parent's UI thread, reduces the exception to its inner cause, and picks
        /// a resource message by exception type before showing an error box. Nothing happens if
        /// either the form or the exception is null.
        /// </summary>
        private static void DisplayException(Form parentForm, Exception exception, bool isServerError)
        {
            // Checks the parsed JSON object's keys, or else the runtime type's properties, by
            // exact, case-sensitive name before the dynamic JSON members are read.
            bool HasProperty(dynamic dyn, string propertyName)
            {
                if (dyn == null)
                {
                    return false;
                }
                if (dyn is Newtonsoft.Json.Linq.JObject jObject)
                {
                    return jObject.ContainsKey(propertyName);
                }

                Type dynType = dyn.GetType();

                return dynType.GetProperties().Where(t => t.Name.Equals(propertyName)).Any();
            }

            if (parentForm != null && exception != null)
            {
                if (parentForm.InvokeRequired)
                {
                    parentForm.Invoke(new Action<Form, Exception, bool>(DisplayException), parentForm, exception, isServerError);
                    return;
                }

                // Only the first inner exception of each AggregateException is followed.
                while (exception is AggregateException && exception.InnerException != null)
                {
                    exception = exception.InnerException;
                }

                string message = null;
                switch (exception)
                {
                    case CosmosUnreachableException _:
                    {
                        message = StrResources.stCosmosUnreachable;
                        break;
                    }
                    case ApiException ex:
                    {
                        message = StrResources.stCosmosApiUnhandledException;
                        var sb = new StringBuilder();
                        // ErrorContent is parsed as JSON; for example
                        // {"code":404,"message":"m","errors":[{"message":"a"}]} logs three lines,
                        // while the user sees only the generic API message.
                        dynamic deserialized = JsonConvert.DeserializeObject(ex.ErrorContent);

                        // Write error message(s)
                        if (HasProperty(deserialized, "code"))
                        {
                            sb.AppendLine(string.Format("Error code: {0}", deserialized.code));
                        }
                        if (HasProperty(deserialized, "message"))
                        {
                            sb.AppendLine(string.Format("Error message: {0}", deserialized.message));
                        }
                        if (HasProperty(deserialized, "errors"))
                        {
                            foreach (var error in deserialized.errors)
                            {
                                sb.AppendLine(error.message.Value);
                            }
                        }

                        AppUtils.LogWarning(sb.ToString());
                        break;
                    }
                    default:
                    {
                        if (isServerError)
                        {
                            // A cancelled task during a server call is reported as a timeout, with
                            // the environment suffix.
                            if (exception is TaskCanceledException)
                            {
                                message = string.Format(StrResources.stTheBlastIQServerDidNotRespondInATimelyFashion, GetEnvironmentNameForMessageOrTitle());
                            }
                            else
                            {
                                message = string.Format(StrResources.stImportFailedDueToServerErrorWithMessageCheckTheLogForMoreInformation, GetEnvironmentNameForMessageOrTitle(), exception.Message);
                            }
                        }
                        else
                        {
                            message = string.Format(StrResources.stImportFailedWithMessageCheckTheLogForMoreInformation, exception.Message);
                        }

                        break;
                    }
                }

                XtraMessageBox.Show(parentForm, message, StrResources.stError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Returns the innermost exception of the first faulted task and stops there. If no task is
        /// faulted but one was cancelled, it returns a new TaskCanceledException; otherwise it
        /// returns null. With tasks [cancelled, faulted], the faulted task's exception wins,
        /// because the loop continues past the cancelled one.
        /// </summary>
        private static Exception GetException(params Task[] tasks)
        {
            bool cancelled = false;
            foreach (var task in tasks)
            {
                Exception exception = task.Exception;
                if (exception != null)
                {
                    while (exception is AggregateException && exception.InnerException != null)
                    {
                        exception = exception.InnerException;
                    }

                    return exception;
                }

                if (task.IsCanceled)
                {
                    cancelled = true;
                }
            }

            return cancelled ? new TaskCanceledException() : null;
        }

        private async Task PopulatePlans(Guid? siteId)
        {
            // The overlay is closed inside FillPlanSelectionList, which runs on the no-site,
            // success and failure paths.
            var overlay = SplashScreenManager.ShowOverlayForm(listBoxPlans);

            if (!siteId.HasValue)
            {
                InvokeOnUiThread(() =>
                {
                    FillPlanSelectionList(null);
                });
                return;
            }

            // The token is read from the active login on every fetch, so a refreshed login is
            // picked up.
            _PlanApi.Configuration.AccessToken = CosmosAuthenticator.Instance.ActiveLogin.AccessToken;

            // The continuation may run off the UI thread, so each control update goes through
            // InvokeOnUiThread.
            await _PlanApi.GetPlanListAsync(siteId.Value, null, _PlanNameFilter, false, false, 200).ContinueWith(t =>
            {
                // t.Result is read only when GetException finds the task neither faulted nor
                // cancelled.
                var exception = GetException(t);
                if (exception == null)
                {
                    InvokeOnUiThread(() =>
                    {
                        FillPlanSelectionList(t.Result);
                    });
                }
                else
                {
                    InvokeOnUiThread(() =>
                    {
                        FillPlanSelectionList(null);
                        HandleException(exception, true);
                    });
                }
            });

            // A null plan list, or a list with null Plans, binds a null data source, which leaves
            // the list empty.
            void FillPlanSelectionList(PlanList plans)
            {
                var items = plans?.Plans?.OrderBy(x => x.Name).ToList();

                listBoxPlans.BeginUpdate();

                // The handler is detached so that rebinding raises no selection events;
                // UpdateSelectedPlan is called explicitly instead before the handler is attached
                // again.
                listBoxPlans.SelectedIndexChanged -= listBoxPlans_SelectedIndexChanged;
                listBoxPlans.DataSource = items;
                // selectedIndex is fixed at -1, so every refresh takes the else branch and clears
                // the selection and _SelectedPlanId.
                int selectedIndex = -1;
                if (selectedIndex >= 0)
                {
                    listBoxPlans.SelectedIndex = selectedIndex;
                    listBoxPlans.MakeItemVisible(selectedIndex);
                }
                else
                {
                    listBoxPlans.SelectedIndex = -1;
                }
                UpdateSelectedPlan();
                listBoxPlans.SelectedIndexChanged += listBoxPlans_SelectedIndexChanged;

                listBoxPlans.EndUpdate();

                SplashScreenManager.CloseOverlayForm(overlay);
            }
        }

        /// <summary>
        /// Copies the selected plan's id and name into the fields, marshalling to the UI thread
        /// itself when needed; no selection sets both to null.
        /// </summary>
        private void UpdateSelectedPlan()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(UpdateSelectedPlan));
                return;
            }

            var plan = listBoxPlans.SelectedItem as PlanListItem;
            _SelectedPlanId = plan?.Id;
            _SelectedPlanName = plan?.Name;

            UpdateEnableState();
        }

        /// <summary>
        /// The translation check interface sees one view, and showing the form is that view.
        /// </summary>
        public int GetNumTranslationViews()
        {
            return 1;
        }

        public void ShowTranslationView(int view)
        {
            Show();
        }

        private void listBoxPlans_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Does the same work as UpdateSelectedPlan, without marshalling, because this event is
            // raised on the UI thread.
            _SelectedPlanId = (listBoxPlans.SelectedItem as PlanListItem)?.Id;
            _SelectedPlanName = (listBoxPlans.SelectedItem as PlanListItem)?.Name;
            UpdateEnableState();
        }

        private void chkAll_CheckedChanged(object sender, EventArgs e)
        {
            UpdateEnableState();
        }
        #endregion

        /// <summary>
        /// The filter box fires in buffered mode with a 750 ms delay, so a burst of typing leads to
        /// one refetch after the pause.
        /// </summary>
        private void txtPlanNameFilter_EditValueChanged(object sender, EventArgs e)
        {
            _PlanNameFilter = txtPlanNameFilter.Text;
            PopulatePlans(_SiteId).ConfigureAwait(false);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Text, positions and the filter button come from the form's resources through
        /// ApplyResources and GetObject.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCopyTagsFromPlan));
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.panelSelectExistingPlan = new DevExpress.XtraEditors.PanelControl();
            this.txtPlanNameFilter = new DevExpress.XtraEditors.ButtonEdit();
            this.listBoxPlans = new DevExpress.XtraEditors.ListBoxControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.chkAll = new DevExpress.XtraEditors.CheckEdit();
            this.chkListCategories = new DevExpress.XtraEditors.CheckedListBoxControl();
            ((System.ComponentModel.ISupportInitialize)(this.panelSelectExistingPlan)).BeginInit();
            this.panelSelectExistingPlan.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtPlanNameFilter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxPlans)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAll.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkListCategories)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Name = "btnOK";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            // 
            // panelSelectExistingPlan
            // 
            this.panelSelectExistingPlan.Controls.Add(this.txtPlanNameFilter);
            this.panelSelectExistingPlan.Controls.Add(this.listBoxPlans);
            resources.ApplyResources(this.panelSelectExistingPlan, "panelSelectExistingPlan");
            this.panelSelectExistingPlan.Name = "panelSelectExistingPlan";
            // 
            // txtPlanNameFilter
            // 
            resources.ApplyResources(this.txtPlanNameFilter, "txtPlanNameFilter");
            this.txtPlanNameFilter.Name = "txtPlanNameFilter";
            this.txtPlanNameFilter.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("txtPlanNameFilter.Properties.Buttons"))), resources.GetString("txtPlanNameFilter.Properties.Buttons1"), ((int)(resources.GetObject("txtPlanNameFilter.Properties.Buttons2"))), ((bool)(resources.GetObject("txtPlanNameFilter.Properties.Buttons3"))), ((bool)(resources.GetObject("txtPlanNameFilter.Properties.Buttons4"))), ((bool)(resources.GetObject("txtPlanNameFilter.Properties.Buttons5"))), editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, resources.GetString("txtPlanNameFilter.Properties.Buttons6"), resources.GetObject("txtPlanNameFilter.Properties.Buttons7"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("txtPlanNameFilter.Properties.Buttons8"))), ((DevExpress.Utils.ToolTipAnchor)(resources.GetObject("txtPlanNameFilter.Properties.Buttons9"))))});
            this.txtPlanNameFilter.Properties.EditValueChangedDelay = 750;
            this.txtPlanNameFilter.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;
            this.txtPlanNameFilter.Properties.NullValuePrompt = resources.GetString("txtPlanNameFilter.Properties.NullValuePrompt");
            this.txtPlanNameFilter.EditValueChanged += new System.EventHandler(this.txtPlanNameFilter_EditValueChanged);
            // 
            // listBoxPlans
            // 
            this.listBoxPlans.DisplayMember = "Name";
            resources.ApplyResources(this.listBoxPlans, "listBoxPlans");
            this.listBoxPlans.Name = "listBoxPlans";
            this.listBoxPlans.SelectedIndexChanged += new System.EventHandler(this.listBoxPlans_SelectedIndexChanged);
            // 
            // labelControl1
            // 
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // labelControl2
            // 
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // chkAll
            // 
            resources.ApplyResources(this.chkAll, "chkAll");
            this.chkAll.Name = "chkAll";
            this.chkAll.Properties.Caption = resources.GetString("chkAll.Properties.Caption");
            this.chkAll.CheckedChanged += new System.EventHandler(this.chkAll_CheckedChanged);
            // 
            // chkListCategories
            // 
            this.chkListCategories.CheckOnClick = true;
            resources.ApplyResources(this.chkListCategories, "chkListCategories");
            this.chkListCategories.Name = "chkListCategories";
            // 
            // frmCopyTagsFromPlan
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.chkListCategories);
            this.Controls.Add(this.chkAll);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.panelSelectExistingPlan);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.IconOptions.ShowIcon = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCopyTagsFromPlan";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmAddEditKpi_FormClosing);
            this.Load += new System.EventHandler(this.frmAddEditKpi_Load);
            ((System.ComponentModel.ISupportInitialize)(this.panelSelectExistingPlan)).EndInit();
            this.panelSelectExistingPlan.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtPlanNameFilter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxPlans)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAll.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkListCategories)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
