/*
 * Shows a modal dialog in which the user picks an initiation product: first a category from a
 * radio group, then a product family, and where the category needs one, a delay, a cord or a
 * programmable delay time. Execute sets the pick-list manager and two mode flags before showing
 * the form, and the Shown handler reads them. Each category switch rebuilds the combos from a
 * fresh pick list. Changing the family refills the delay combo and a parallel list of resource
 * ids. On closing, the selection becomes a resource-id string. An empty id turns the result into
 * Cancel, so Execute returns false.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Galmevo.Common;
using SHOTPlus.Services;
using DevExpress.XtraEditors;

using Calnoza.WinForms;

namespace Galmevo.RMLibrary
{
    /// <summary>
    /// Dialog for selecting a surface or in-hole initiation product.
    /// </summary>
    public class frmSelectSurfaceProduct : XtraForm, IFormTranslationCheck
    {
        /// <summary>
        /// When true, every category except programmable adds RMPickListMgr.GetInhole to its
        /// pick-list query. Execute sets it before the form is shown.
        /// </summary>
        private bool _InholeMode;
        /// <summary>
        /// When true, Shown removes radio items 4 and 5, and GetProductIndex shifts later indices
        /// so the category switches still match the designer order.
        /// </summary>
        private bool _NoEBS;

        /// <summary>
        /// Supplied by Execute; while it is null SetupProducts does nothing and the combos stay
        /// empty.
        /// </summary>
        private RMPickListMgr _PickListMgr;
        /// <summary>
        /// Pick list behind the current category's family and delay combos; each Setup method
        /// replaces it, so its indices only mean something for the category that built it.
        /// </summary>
        private PickList _DelayPickList;
        /// <summary>
        /// Cord list used only by the detonating cord delay category; FillList puts one combo entry
        /// per item, so comboCord.SelectedIndex indexes it directly.
        /// </summary>
        private PickList _CommPickList;

        /// <summary>
        /// Remembers and saves the form's UI settings; see Shown and FormClosing.
        /// </summary>
        private readonly UserInterfacePrefsMgr _UIPrefs;

        /// <summary>
        /// Static method, instantiates the dialog box then closes it 
        /// after determining what the user entered
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="pickListMgr"></param>
        /// <param name="inholeOnly"></param>
        /// <param name="noEBS"></param>
        /// <param name="xrid"></param>
        /// <returns></returns>
        public static bool Execute(IWin32Window parent, RMPickListMgr pickListMgr,
            bool inholeOnly, bool noEBS, out string xrid)
        {
            //Create the form
            using (var frm = new frmSelectSurfaceProduct())
            {
                // These must be assigned before ShowDialog, because the Shown handler reads _NoEBS
                // and calls SetupProducts, which needs the manager.
                frm._PickListMgr = pickListMgr;
                frm._InholeMode = inholeOnly;
                frm._NoEBS = noEBS;

                //Run the form
                if (frm.ShowDialog(parent) == DialogResult.OK)
                {
                    // FormClosing has already built the id; the form is not disposed until the
                    // using block ends, so the field is still readable here.
                    xrid = frm._XResourceID;
                    return true;
                }
                else
                {
                    // Reached on Cancel, and also on OK with no usable selection, because
                    // FormClosing switches the result to Cancel when the id is empty.
                    xrid = "";
                    return false;
                }
            }
        }

        /// <summary>
        /// Constructor for the dialog box
        /// </summary>
        public frmSelectSurfaceProduct()
        {
            InitializeComponent();

            // The manager must exist before Shown calls RememberForm and before FormClosing calls
            // Save.
            _UIPrefs = new UserInterfacePrefsMgr(this);
        }

        private void frmSelectSurfaceProduct_Shown(object sender, EventArgs e)
        {
            AnalyticsService.Instance.TrackFormView(this);
            // Called from Shown rather than the constructor, so it runs once the form is actually
            // on screen.
            _UIPrefs.RememberForm(true);
            Galmevo.WinForms.UIEditControlsMgr.SetUIEditors(this);

            if (_NoEBS)
            {
                //Remove the E-Detonator and harness wire radio buttons
                radioGroup1.Properties.Items.RemoveAt(5);
                // Index 5 is removed before 4; the other way round, item 5 would slide down to 4
                // and the second call would remove the original item 6 instead.
                radioGroup1.Properties.Items.RemoveAt(4);
            }

            //Display the programmable fields
            SetupProducts();
        }

        /// <summary>
        /// Parallel to comboDelay's items: entry i is the XRID for delay entry i. Only
        /// comboProductFamily_EditValueChanged fills both, so they stay the same length.
        /// </summary>
        private readonly List<string> _Rids = new List<string>();

        private int GetProductIndex()
        {
            var index = radioGroup1.SelectedIndex;
            // Maps the visible radio index back to the designer index used by both switches.
            // Example: with _NoEBS, visible item 4 is the original item 6, and 4 + 2 gives 6
            // (programmable); indices 0 to 3 are unchanged.
            return (_NoEBS && index >= 4) ? index + 2 : index;
        }

        /// <summary>
        /// User has completed the dialog box so validate the edit fields and
        /// save the settings for later on
        /// </summary>
        private void frmSelectSurfaceProduct_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Preferences are saved before the Cancel check, so they persist however the dialog
            // closes.
            _UIPrefs.Save();

            // Cleared first so that a case which finds nothing leaves the id empty, which triggers
            // the Cancel switch at the end.
            _XResourceID = "";
            if (DialogResult == DialogResult.Cancel)
            {
                return;
            }

            // Each category builds the id in its own way: a single XRID, a delay XRID plus a cord
            // XRID, a programmable marker plus a time, or a lookup by family name.
            switch (GetProductIndex())
            {
                case 0: //Signaltube
                case 3: //Electric
                    // A disabled family combo means CheckForNoProducts found no products, so no id
                    // is produced.
                    if (comboProductFamily.Enabled && (comboDelay.Properties.Items.Count > 0))
                    {
                        // Relies on _Rids matching comboDelay item for item, as built when the
                        // family last changed.
                        _XResourceID = _Rids[comboDelay.SelectedIndex];
                    }
                    break;

                case 1: //Detonating Cord Delay
                    if (comboProductFamily.Enabled && (comboDelay.Properties.Items.Count > 0) && (comboCord.Properties.Items.Count > 0))
                    {
                        // The C# literal "\\\\" is two backslash characters, so the id is the
                        // delay XRID, two backslashes, then the cord XRID.
                        _XResourceID = _Rids[comboDelay.SelectedIndex] + "\\\\" + _CommPickList.Items[comboCord.SelectedIndex].XRID;
                    }
                    break;

                case 6: //programmable
                    // There is no enabled or count check here, so the programmable category always
                    // produces a non-empty id and never falls through to Cancel.
                    _XResourceID = ISResource.GRID_PROGRAMMABLE + "," + editDelay.EditValue.ToString();
                    break;

                case 5: //E-Detonator
                    if (comboProductFamily.Enabled && (comboProductFamily.Properties.Items.Count > 0))
                    {
                        // The family combo holds de-duplicated names, not one entry per pick-list
                        // item, so its index cannot be used; the loop takes the XRID of the first
                        // item whose product name matches the selected text.
                        for (var i = 0; i < _DelayPickList.Count; i++)
                        {
                            ISResource.GetISData(_DelayPickList.Items[i].Data, out string productName, out string _, out string _,
                                                out int _, out double _);
                            if (productName == (string)comboProductFamily.EditValue)
                            {
                                _XResourceID = _DelayPickList.Items[i].XRID;
                                break;
                            }
                        }
                    }
                    break;

                case 2: //Detonating cord
                case 4: //Harness wire
                    if (comboProductFamily.Enabled && (comboProductFamily.Properties.Items.Count > 0))
                    {
                        // These categories fill the family combo with FillList, one entry per
                        // pick-list item, so the combo index lines up with _DelayPickList.Items.
                        _XResourceID = _DelayPickList.Items[comboProductFamily.SelectedIndex].XRID;
                    }
                    break;
            }

            // An empty id here means OK was pressed without a usable product; switching to Cancel
            // makes Execute return false with an empty xrid.
            if (_XResourceID == "")
            {
                DialogResult = DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Add the products to the list down the bottom right
        /// </summary>
        private void SetupProducts()
        {
            // The form may be shown without Execute having supplied a manager; the combos are then
            // left untouched.
            if (_PickListMgr == null)
            {
                return;
            }

            // Uses the same remapped index as FormClosing, so a setup and its id-building case
            // always correspond.
            switch (GetProductIndex())
            {
                case 0: //Signaltube
                    SetupSignalTube();
                    break;
                case 1: //Detonating cord delay
                    SetupDetonatingCordDelay();
                    break;
                case 2: //Detonating cord
                    SetupDetonatingCord();
                    break;
                case 3: //Electric
                    SetupElectric();
                    break;
                case 4: //Harness wire
                    SetupHarnessWire();
                    break;
                case 5: //E-Detonator
                    SetupEbsDetonators();
                    break;
                case 6: //Programmable
                    SetupProgrammable();
                    break;
            }
        }

        /// <summary>
        /// Setup for signaltube panel
        /// </summary>
        private void SetupSignalTube()
        {
            comboCord.Visible = false;
            labelCordUsed.Visible = false;
            labelControl1.Visible = true;

            comboDelay.Enabled = true;
            comboDelay.Visible = true;
            editDelay.Visible = false;
            comboProductFamily.Enabled = true;

            //Populate the list of signal tubes
            if (_InholeMode)
            {
                // In-hole mode adds RMPickListMgr.GetInhole to the same flag sum used for surface
                // products.
                _DelayPickList = _PickListMgr.GetPickList(RMPickListMgr.GetSigDets + RMPickListMgr.GetNoPackages + RMPickListMgr.GetInhole, false, false);
            }
            else
            {
                _DelayPickList = _PickListMgr.GetPickList(RMPickListMgr.GetSigDets + RMPickListMgr.GetNoPackages, false, false);
            }

            //Get the unique product names
            comboProductFamily.Properties.Items.Clear();
            // Only consecutive repeats are skipped, so a product name that appears in two separate
            // runs of the list would be added twice.
            var currentProductName = "";
            for (var i = 0; i < _DelayPickList.Count; i++)
            {
                ISResource.GetISData(_DelayPickList.Items[i].Data, out string productName, out string _,
                                    out string _, out int _, out double _);
                if (productName != currentProductName)
                {
                    currentProductName = productName;
                    comboProductFamily.Properties.Items.Add(productName);
                }
            }

            // Selecting index 0 may leave the family value unchanged, so the explicit handler call
            // that follows makes sure the delay combo and _Rids are rebuilt for this list.
            CheckForNoProducts();

            //Trigger this so the delay options are updated
            comboProductFamily_EditValueChanged(comboProductFamily, null);
        }


        /// <summary>
        /// Setup for detonating cord delay panel
        /// </summary>
        private void SetupDetonatingCordDelay()
        {
            comboCord.Visible = true;
            labelCordUsed.Visible = true;
            labelControl1.Visible = true;

            comboDelay.Enabled = true;
            comboDelay.Visible = true;
            editDelay.Visible = false;
            comboProductFamily.Enabled = true;

            //Populate the product family list
            if (_InholeMode)
            {
                // In-hole and surface modes query different cord-delay item kinds (GetCordEnds
                // versus GetCordTies), not just the same query with GetInhole added.
                _DelayPickList = _PickListMgr.GetPickList(
                    RMPickListMgr.GetCordEnds + RMPickListMgr.GetNoCords + RMPickListMgr.GetNoPackages, false, false);
            }
            else
            {
                _DelayPickList = _PickListMgr.GetPickList(
                    RMPickListMgr.GetCordTies + RMPickListMgr.GetNoCords + RMPickListMgr.GetNoPackages, false, false);
            }

            //Get the unique product names
            comboProductFamily.Properties.Items.Clear();
            var currentProductName = "";
            for (var i = 0; i < _DelayPickList.Count; i++)
            {
                ISResource.GetISData(_DelayPickList.Items[i].Data, out string productName, out string _,
                                    out string _, out int _, out double _);
                if (productName != currentProductName)
                {
                    currentProductName = productName;
                    comboProductFamily.Properties.Items.Add(productName);
                }
            }

            CheckForNoProducts();

            //Trigger this so the delay options are updated
            comboProductFamily_EditValueChanged(comboProductFamily, null);

            // The cord list is built after the delays and stored separately in _CommPickList,
            // which FormClosing indexes with comboCord.SelectedIndex.
            if (_InholeMode)
            {
                _CommPickList = _PickListMgr.GetPickList(
                    RMPickListMgr.GetDetCords + RMPickListMgr.GetNoPackages + RMPickListMgr.GetInhole, false, false);
            }
            else
            {
                _CommPickList = _PickListMgr.GetPickList(RMPickListMgr.GetDetCords + RMPickListMgr.GetNoPackages, false, false);
            }
            _CommPickList.FillList(comboCord.Properties.Items);
            comboCord.SelectedIndex = 0;
        }


        /// <summary>
        /// Setup for detonating cord panel
        /// </summary>
        private void SetupDetonatingCord()
        {
            comboCord.Visible = false;
            labelCordUsed.Visible = false;
            labelControl1.Visible = true;

            comboProductFamily.Enabled = true;

            // The delay combo is fixed to one "not applicable" entry and disabled, which also
            // makes comboProductFamily_EditValueChanged return at once.
            comboDelay.Properties.Items.Clear();
            comboDelay.Properties.Items.Add(Galmevo.RMLibrary.Properties.StrResources.stNotApplicable);
            comboDelay.SelectedIndex = 0;
            comboDelay.Enabled = false;
            comboDelay.Visible = true;
            editDelay.Visible = false;

            // Populate product family list
            if (_InholeMode)
            {
                _DelayPickList = _PickListMgr.GetPickList(RMPickListMgr.GetDetCords + RMPickListMgr.GetInhole, false, false);
            }
            else
            {
                _DelayPickList = _PickListMgr.GetPickList(RMPickListMgr.GetDetCords, false, false);
            }
            // One combo entry per pick-list item, so FormClosing can index the list with the
            // family combo's SelectedIndex.
            _DelayPickList.FillList(comboProductFamily.Properties.Items);

            CheckForNoProducts();
        }


        /// <summary>
        /// Setup for electric panel
        /// </summary>
        private void SetupElectric()
        {
            comboCord.Visible = false;
            labelControl1.Visible = true;
            labelCordUsed.Visible = false;

            comboDelay.Enabled = true;
            comboDelay.Visible = true;
            editDelay.Visible = false;
            comboProductFamily.Enabled = true;

            //Populate the list of electric detonators
            if (_InholeMode)
            {
                // Same structure as the signal tube setup, with RMPickListMgr.GetElectrics as the
                // base flag.
                _DelayPickList = _PickListMgr.GetPickList(RMPickListMgr.GetElectrics + RMPickListMgr.GetNoPackages + RMPickListMgr.GetInhole, false, false);
            }
            else
            {
                _DelayPickList = _PickListMgr.GetPickList(RMPickListMgr.GetElectrics + RMPickListMgr.GetNoPackages, false, false);
            }

            //Get the unique product names
            comboProductFamily.Properties.Items.Clear();
            var currentProductName = "";
            for (var i = 0; i < _DelayPickList.Count; i++)
            {
                ISResource.GetISData(_DelayPickList.Items[i].Data, out string productName, out string _,
                                    out string _, out int _, out double _);
                if (productName != currentProductName)
                {
                    currentProductName = productName;
                    comboProductFamily.Properties.Items.Add(productName);
                }
            }

            CheckForNoProducts();

            //Trigger this so the delay options are updated
            comboProductFamily_EditValueChanged(comboProductFamily, null);
        }


        /// <summary>
        /// Setup for harness wire panel
        /// </summary>
        private void SetupHarnessWire()
        {
            // The delay combo is disabled here, so the family handler leaves it alone and
            // FormClosing reads only the family index.
            comboCord.Visible = false;

            comboDelay.Properties.Items.Clear();
            comboDelay.Properties.Items.Add(Galmevo.RMLibrary.Properties.StrResources.stNotApplicable);
            comboDelay.SelectedIndex = 0;
            comboDelay.Enabled = false;
            comboDelay.Visible = true;
            editDelay.Visible = false;

            comboProductFamily.Enabled = true;

            // Populate product family list
            if (_InholeMode)
            {
                _DelayPickList = _PickListMgr.GetPickList(RMPickListMgr.GetWires + RMPickListMgr.GetInhole, false, false);
            }
            else
            {
                _DelayPickList = _PickListMgr.GetPickList(RMPickListMgr.GetWires, false, false);
            }
            _DelayPickList.FillList(comboProductFamily.Properties.Items);

            CheckForNoProducts();
        }


        /// <summary>
        /// Setup for E-Detonator panel
        /// </summary>
        private void SetupEbsDetonators()
        {
            // The delay is fixed and disabled; only the family name matters, and FormClosing looks
            // it up by name.
            comboCord.Visible = false;
            labelCordUsed.Visible = false;
            labelControl1.Visible = true;

            comboDelay.Properties.Items.Clear();
            comboDelay.Properties.Items.Add(Galmevo.RMLibrary.Properties.StrResources.stNotApplicable);
            comboDelay.SelectedIndex = 0;
            comboDelay.Enabled = false;
            comboDelay.Visible = true;
            editDelay.Visible = false;

            comboProductFamily.Enabled = true;

            //Populate the product family list
            if (_InholeMode)
            {
                _DelayPickList = _PickListMgr.GetPickList(RMPickListMgr.GetEBS + RMPickListMgr.GetNoPackages + RMPickListMgr.GetInhole, false, false);
            }
            else
            {
                _DelayPickList = _PickListMgr.GetPickList(RMPickListMgr.GetEBS + RMPickListMgr.GetNoPackages, false, false);
            }

            //Get the unique product names
            comboProductFamily.Properties.Items.Clear();
            var currentProductName = "";
            for (var i = 0; i < _DelayPickList.Count; i++)
            {
                ISResource.GetISData(_DelayPickList.Items[i].Data, out string productName, out string _, out string _,
                                    out int _, out double _);
                if (productName != currentProductName)
                {
                    currentProductName = productName;
                    comboProductFamily.Properties.Items.Add(productName);
                }
            }

            // Unlike the signal tube and electric setups, the family handler is not called here,
            // because the delay combo is disabled and the handler would return at once.
            CheckForNoProducts();
        }


        /// <summary>
        /// Setup for Programmable panel
        /// </summary>
        private void SetupProgrammable()
        {
            // Both combos are filled with "not applicable" and disabled; the spin edit replaces
            // the delay combo, and its value goes into the id.
            comboCord.Visible = false;
            labelControl1.Visible = true;

            comboDelay.Properties.Items.Clear();
            comboDelay.Properties.Items.Add(Galmevo.RMLibrary.Properties.StrResources.stNotApplicable);
            comboDelay.SelectedIndex = 0;
            comboDelay.Enabled = false;

            comboProductFamily.Properties.Items.Clear();
            comboProductFamily.Properties.Items.Add(Galmevo.RMLibrary.Properties.StrResources.stNotApplicable);
            comboProductFamily.SelectedIndex = 0;
            comboProductFamily.Enabled = false;
            // editDelay is shown and comboDelay hidden; the other setups reverse this, so
            // switching categories restores the combo.
            editDelay.Visible = true;
            comboDelay.Visible = false;
        }

        /// <summary>
        /// Ensure there is something in the product family combo
        /// </summary>
        private void CheckForNoProducts()
        {
            // A placeholder entry and a disabled combo let later code select index 0 safely, and
            // the disabled state tells FormClosing to produce no id.
            if (comboProductFamily.Properties.Items.Count == 0)
            {
                comboProductFamily.Properties.Items.Clear();
                comboProductFamily.Properties.Items.Add(Galmevo.RMLibrary.Properties.StrResources.stNotApplicable);
                comboProductFamily.Enabled = false;
            }

            // Always selects the first entry, whether that is a real product or the placeholder.
            comboProductFamily.SelectedIndex = 0;
        }


        private void comboProductFamily_EditValueChanged(object sender, EventArgs e)
        {
            // Categories with a fixed delay keep their single "not applicable" entry; rebuilding
            // here would clear it.
            if (!comboDelay.Enabled)
            {
                return;
            }

            comboDelay.Properties.Items.Clear();
            _Rids.Clear();
            // Each delay matching the family becomes "delay (value)" with the value rounded to
            // whole units. Example: delay text D1 with value 25.4 shows as "D1 (25)", and its XRID
            // is added to _Rids at the same index.
            for (var i = 0; i < _DelayPickList.Count; i++)
            {
                ISResource.GetISData(_DelayPickList.Items[i].Data, out string productName, out string _, out string delay,
                                    out int _, out double delayVal);
                if (productName == (string)comboProductFamily.EditValue)
                {
                    comboDelay.Properties.Items.Add(string.Format("{0} ({1})", delay.ToString(), delayVal.ToString("f0")));
                    _Rids.Add(_DelayPickList.Items[i].XRID);
                }
            }
            // Selects the first delay, so FormClosing always has an index into _Rids when the
            // combo has items.
            comboDelay.SelectedIndex = 0;
        }

        /// <summary>
        /// Result of the dialog, set only in FormClosing and read by Execute after ShowDialog
        /// returns.
        /// </summary>
        string _XResourceID = "";

        private void radioGroup1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Every category change rebuilds the combos and replaces _DelayPickList, so earlier
            // selections are discarded.
            SetupProducts();
        }

        #region IFormTranslationCheck Members

        /// <summary>
        /// This dialog offers a single view for translation checks, so ShowTranslationView ignores
        /// its argument.
        /// </summary>
        public int GetNumTranslationViews()
        {
            return 1;
        }

        public void ShowTranslationView(int view)
        {
            // Non-modal Show, unlike Execute, so nothing sets the pick-list manager and
            // SetupProducts returns early.
            this.Show();
        }

        void IFormTranslationCheck.Hide()
        {
            this.Hide();
        }

        void IFormTranslationCheck.Close()
        {
            this.Close();
        }


        Point IFormTranslationCheck.Location
        {
            get
            {
                return this.Location;
            }
            set
            {
                this.Location = value;
            }
        }

        #endregion
        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only when called from Dispose(), not from a
            // finalizer.
            if (disposing)
            {
                components?.Dispose();
            }
            base.Dispose(disposing);
        }

        private IContainer components;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSelectSurfaceProduct));
            this.radioGroup1 = new DevExpress.XtraEditors.RadioGroup();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.editDelay = new DevExpress.XtraEditors.SpinEdit();
            this.comboCord = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelCordUsed = new DevExpress.XtraEditors.LabelControl();
            this.comboDelay = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.comboProductFamily = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroup1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.editDelay.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboCord.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboDelay.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboProductFamily.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // radioGroup1
            // 
            resources.ApplyResources(this.radioGroup1, "radioGroup1");
            this.radioGroup1.Name = "radioGroup1";
            this.radioGroup1.Properties.Columns = 1;
            this.radioGroup1.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("radioGroup1.Properties.Items"), resources.GetString("radioGroup1.Properties.Items1")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("radioGroup1.Properties.Items2"), resources.GetString("radioGroup1.Properties.Items3")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("radioGroup1.Properties.Items4"), resources.GetString("radioGroup1.Properties.Items5")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("radioGroup1.Properties.Items6"), resources.GetString("radioGroup1.Properties.Items7")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("radioGroup1.Properties.Items8"), resources.GetString("radioGroup1.Properties.Items9")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("radioGroup1.Properties.Items10"), resources.GetString("radioGroup1.Properties.Items11")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("radioGroup1.Properties.Items12"), resources.GetString("radioGroup1.Properties.Items13"))});
            this.radioGroup1.SelectedIndexChanged += new System.EventHandler(this.radioGroup1_SelectedIndexChanged);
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
            // groupControl1
            // 
            resources.ApplyResources(this.groupControl1, "groupControl1");
            this.groupControl1.Controls.Add(this.editDelay);
            this.groupControl1.Controls.Add(this.comboCord);
            this.groupControl1.Controls.Add(this.labelCordUsed);
            this.groupControl1.Controls.Add(this.comboDelay);
            this.groupControl1.Controls.Add(this.labelControl2);
            this.groupControl1.Controls.Add(this.comboProductFamily);
            this.groupControl1.Controls.Add(this.labelControl1);
            this.groupControl1.Name = "groupControl1";
            // 
            // editDelay
            // 
            resources.ApplyResources(this.editDelay, "editDelay");
            this.editDelay.Name = "editDelay";
            this.editDelay.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.editDelay.Tag = "EBSDELAY_TIME";
            // 
            // comboCord
            // 
            resources.ApplyResources(this.comboCord, "comboCord");
            this.comboCord.Name = "comboCord";
            this.comboCord.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboCord.Properties.Buttons"))))});
            this.comboCord.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // labelCordUsed
            // 
            resources.ApplyResources(this.labelCordUsed, "labelCordUsed");
            this.labelCordUsed.Name = "labelCordUsed";
            // 
            // comboDelay
            // 
            resources.ApplyResources(this.comboDelay, "comboDelay");
            this.comboDelay.Name = "comboDelay";
            this.comboDelay.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboDelay.Properties.Buttons"))))});
            this.comboDelay.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // labelControl2
            // 
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // comboProductFamily
            // 
            resources.ApplyResources(this.comboProductFamily, "comboProductFamily");
            this.comboProductFamily.Name = "comboProductFamily";
            this.comboProductFamily.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboProductFamily.Properties.Buttons"))))});
            this.comboProductFamily.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboProductFamily.EditValueChanged += new System.EventHandler(this.comboProductFamily_EditValueChanged);
            // 
            // labelControl1
            // 
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // frmSelectSurfaceProduct
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.groupControl1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.radioGroup1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.IconOptions.ShowIcon = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSelectSurfaceProduct";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmSelectSurfaceProduct_FormClosing);
            this.Shown += new System.EventHandler(this.frmSelectSurfaceProduct_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.radioGroup1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.editDelay.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboCord.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboDelay.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboProductFamily.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Its seven items, in designer order, match the category indices 0 to 6 used by both
        /// switch statements.
        /// </summary>
        private DevExpress.XtraEditors.RadioGroup radioGroup1;
        private DevExpress.XtraEditors.SimpleButton btnOK;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.ComboBoxEdit comboDelay;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.ComboBoxEdit comboProductFamily;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.ComboBoxEdit comboCord;
        private DevExpress.XtraEditors.LabelControl labelCordUsed;
        private DevExpress.XtraEditors.SpinEdit editDelay;
    }
}
