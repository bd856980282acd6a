/*
 * A panel of check boxes that chooses what the blast drawing shows: general items, hole legend
 * fields, and which hole types appear. Assigning Blast pairs each box with a SPHoleVisibilityType
 * in the blast's HoleVisibilityMgr, captions the ten hole-type boxes from the blast, and enables
 * the boxes only while a blast is set. On load the control registers with NotificationMgr. Later
 * notifications either resync the boxes from the visibility manager, refresh captions after a
 * preferences change, or reapply localized resources after a culture change. The grid and axes
 * boxes are also written straight to ToolMgr's EditView when they change.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using Galmevo.SPCommon;
using DevExpress.XtraEditors;
using Galmevo.EVLibrary;
using Galmevo.SPTunnels.Classes;
using Calnoza.WinForms;
using QuateLio;

namespace Galmevo.SPTunnels.Forms
{
    public partial class ucViewCustomData : DevExpress.XtraEditors.XtraUserControl, INotifyObserver, IucTranslationCheck
    {
        /// <summary>
        /// set the blast object to this control !!
        /// </summary>
        private IBaseTunnelOwner _Blast = null;
        /// <summary>
        /// Supplies the EditView for the grid and axes boxes; while it is null, toggling those
        /// boxes only goes through the visibility manager.
        /// </summary>
        private ToolManager _ToolManager = null;

        public ucViewCustomData()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Hidden from the designer so the blast is never serialized into the form; the setter does
        /// all binding through SetBlast.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public IBaseTunnelOwner Blast
        {
            get { return _Blast; }
            set { SetBlast(value); }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public ToolManager ToolMgr
        {
            get { return _ToolManager; }
            set { _ToolManager = value; }
        }
        
        /// <summary>
        /// In design mode this returns before storing the value, so Blast stays null there. A null
        /// blast skips the attaching and the hole-type captions but still sets the angle captions
        /// and disables every check box.
        /// </summary>
        private void SetBlast(IBaseTunnelOwner ablast)
        {
            if (DesignMode)
                return;
            // Stored first because AttachHoleVisibilityItems and SetUpNames both read _Blast
            // rather than taking a parameter.
            _Blast = ablast;

            // attach the check boxes to the blast hole visibility manager
            if (_Blast != null)
                AttachHoleVisibilityItems();
            
            SetUpNames();
            SetAngleTitles();


            // enable the controls
            foreach (Control ctrl in this.Controls)
                if (ctrl is CheckEdit)
                    ctrl.Enabled = _Blast != null;
            // The check boxes live inside the three panels, so each panel's Controls is walked in
            // turn; every CheckEdit there is enabled exactly when a blast is set.
            foreach (Control ctrl in panelHoleLegend.Controls)
                if (ctrl is CheckEdit)
                    ctrl.Enabled = _Blast != null;
            foreach (Control ctrl in panelGeneral.Controls)
                if (ctrl is CheckEdit)
                    ctrl.Enabled = _Blast != null;
            foreach (Control ctrl in panellHoleTypes.Controls)
                if (ctrl is CheckEdit)
                    ctrl.Enabled = _Blast != null;
        }

        /// <summary>
        /// Each call pairs one visibility type with one check box. Both Notification and the Load
        /// handler later call SetAllCheckItems on this same manager, after these pairings are made.
        /// </summary>
        private void AttachHoleVisibilityItems()
        {
            if (_Blast == null)
                return;
            //general
            _Blast.HoleVisibilityMgr.AttachCheckEdit(SPHoleVisibilityType.HoleLegend, chkHoleLegend);
            _Blast.HoleVisibilityMgr.AttachCheckEdit(SPHoleVisibilityType.HoleColor, checkHoleColor);                                             
            _Blast.HoleVisibilityMgr.AttachCheckEdit(SPHoleVisibilityType.TieLegend, chkTieLegend);
            _Blast.HoleVisibilityMgr.AttachCheckEdit(SPHoleVisibilityType.Grid, chkGrid);
            _Blast.HoleVisibilityMgr.AttachCheckEdit(SPHoleVisibilityType.Axes, chkAxes);
            //hole legend
            _Blast.HoleVisibilityMgr.AttachCheckEdit(SPHoleVisibilityType.HoleLabels, checkHoldID);
            _Blast.HoleVisibilityMgr.AttachCheckEdit(SPHoleVisibilityType.SurfaceNominal, checkSurfaceNominal);
            _Blast.HoleVisibilityMgr.AttachCheckEdit(SPHoleVisibilityType.InholeNominal, checkInholeNom);
            _Blast.HoleVisibilityMgr.AttachCheckEdit(SPHoleVisibilityType.InholeDelayNumbers, checkInholeDelayNum);
            // The sub-number box is attached like the others, but UpdateEnableState keeps it
            // enabled only while checkInholeDelayNum is checked.
            _Blast.HoleVisibilityMgr.AttachCheckEdit(SPHoleVisibilityType.InholeDelayNumbersSub, checkInholeDelayNumSub);
            _Blast.HoleVisibilityMgr.AttachCheckEdit(SPHoleVisibilityType.InholeDelayAbbrev, checkInholeDelayAbbrev);
            _Blast.HoleVisibilityMgr.AttachCheckEdit(SPHoleVisibilityType.Sequence, checkSequence);
            _Blast.HoleVisibilityMgr.AttachCheckEdit(SPHoleVisibilityType.ChargeSequence, checkDeckSequence);
            _Blast.HoleVisibilityMgr.AttachCheckEdit(SPHoleVisibilityType.Angle, checkAngle);
            _Blast.HoleVisibilityMgr.AttachCheckEdit(SPHoleVisibilityType.Diameter, checkDiameter);
            _Blast.HoleVisibilityMgr.AttachCheckEdit(SPHoleVisibilityType.Bearing, checkBearing);
            _Blast.HoleVisibilityMgr.AttachCheckEdit(SPHoleVisibilityType.Depth, checkDepth);
            _Blast.HoleVisibilityMgr.AttachCheckEdit(SPHoleVisibilityType.HoleDesignTrack, checkDesignTrack);        
            _Blast.HoleVisibilityMgr.AttachCheckEdit(SPHoleVisibilityType.HoleCollar, checkHoleCollar);      
            _Blast.HoleVisibilityMgr.AttachCheckEdit(SPHoleVisibilityType.HoleDeviation, checkHoleDeviation);                                                  
            _Blast.HoleVisibilityMgr.AttachCheckEdit(SPHoleVisibilityType.DummyHole, checkDummyHoles);                                  
            _Blast.HoleVisibilityMgr.AttachCheckEdit(SPHoleVisibilityType.ExplosivesPerHole, checkExplosivesPerHole);
            _Blast.HoleVisibilityMgr.AttachCheckEdit(SPHoleVisibilityType.ExplosivesPerDeck, checkExplosivesPerDeck);

            //hole types
            _Blast.HoleVisibilityMgr.AttachCheckEdit(SPHoleVisibilityType.HoleType1, checkHoleType1);
            _Blast.HoleVisibilityMgr.AttachCheckEdit(SPHoleVisibilityType.HoleType2, checkHoleType2);
            _Blast.HoleVisibilityMgr.AttachCheckEdit(SPHoleVisibilityType.HoleType3, checkHoleType3);
            _Blast.HoleVisibilityMgr.AttachCheckEdit(SPHoleVisibilityType.HoleType4, checkHoleType4);
            _Blast.HoleVisibilityMgr.AttachCheckEdit(SPHoleVisibilityType.HoleType5, checkHoleType5);
            _Blast.HoleVisibilityMgr.AttachCheckEdit(SPHoleVisibilityType.HoleType6, checkHoleType6);
            _Blast.HoleVisibilityMgr.AttachCheckEdit(SPHoleVisibilityType.HoleType7, checkHoleType7);
            _Blast.HoleVisibilityMgr.AttachCheckEdit(SPHoleVisibilityType.HoleType8, checkHoleType8);
            _Blast.HoleVisibilityMgr.AttachCheckEdit(SPHoleVisibilityType.HoleType9, checkHoleType9);
            _Blast.HoleVisibilityMgr.AttachCheckEdit(SPHoleVisibilityType.HoleType10, checkHoleType10);


            // Charges and ItemCount are attached here, after the hole types, although both boxes
            // sit in the hole legend panel.
            _Blast.HoleVisibilityMgr.AttachCheckEdit(SPHoleVisibilityType.Charges, checkCharges);
            _Blast.HoleVisibilityMgr.AttachCheckEdit(SPHoleVisibilityType.ItemCount, checkItemCount);

        }

        /// <summary>
        /// With no blast set, a visibility notification is ignored. Otherwise the boxes are
        /// resynced first and the enable state is computed second, so that UpdateEnableState reads
        /// the freshly set checkInholeDelayNum.
        /// </summary>
        public void Notification(NotificationMessage anObject)
        {
            if (anObject is NotifyHoleVisibilityChanged)
            {
                if (_Blast != null)
                {
                    // user changed the visibility !, so update all!
                    _Blast.HoleVisibilityMgr.SetAllCheckItems();
                    UpdateEnableState();
                }
            }
            else
            {
                // Preferences can change both the hole-type names and the angle display mode, so
                // both sets of captions are rebuilt.
                if (anObject is NotifyPreferencesUpdated)
                {
                    SetUpNames();
                    SetAngleTitles();
                }
                else if (anObject is NotificationCultureChanged)
                {
                    //culture has changed. Refresh resources for editor
                    System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(this.GetType());
                    // Reapplies the control's own "$this" resources, then LocalizationMgr
                    // refreshes the child controls from the same resource manager, which is built
                    // from the runtime type.
                    resources.ApplyResources(this, "$this");
                    LocalizationMgr.RefreshControlResources(resources, this);
                }
            }
        }

        /// <summary>
        /// Zero-based indices map onto the one-based boxes: index 0 captions checkHoleType1, and so
        /// on up to index 9 for checkHoleType10.
        /// </summary>
        private void SetUpNames()
        {
            if (_Blast == null)
                return;
            checkHoleType1.Text = _Blast.SPTHoleTypeNames(0);
            checkHoleType2.Text = _Blast.SPTHoleTypeNames(1);
            checkHoleType3.Text = _Blast.SPTHoleTypeNames(2);
            checkHoleType4.Text = _Blast.SPTHoleTypeNames(3);
            checkHoleType5.Text = _Blast.SPTHoleTypeNames(4);
            checkHoleType6.Text = _Blast.SPTHoleTypeNames(5);
            checkHoleType7.Text = _Blast.SPTHoleTypeNames(6);
            checkHoleType8.Text = _Blast.SPTHoleTypeNames(7);
            checkHoleType9.Text = _Blast.SPTHoleTypeNames(8);
            checkHoleType10.Text = _Blast.SPTHoleTypeNames(9);
        }
      

        private void HideUnwantedOptions()
        {
        }

        /// <summary>
        /// Unchecking checkInholeDelayNum disables checkInholeDelayNumSub but leaves its Checked
        /// value as it was.
        /// </summary>
        private void UpdateEnableState()
        {
            checkInholeDelayNumSub.Enabled = checkInholeDelayNum.Checked;
        }
        /// <summary>
        /// The control registers as an observer before the null check, so it gets notifications
        /// even when no blast is set yet. In that case names, angles and enable state are not
        /// refreshed here.
        /// </summary>
        private void ucViewCustomData_Load(object sender, EventArgs e)
        {
            NotificationMgr.RegisterObserver(this);

            HideUnwantedOptions();

           
            if (_Blast == null)
                return;
            _Blast.HoleVisibilityMgr.SetAllCheckItems();

            SetUpNames();
            SetAngleTitles();
            UpdateEnableState();
        }       

        /// <summary>
        /// All eleven boxes follow, including checkDummyHoles, and each assignment raises that
        /// box's own CheckedChanged. Changing a single type box does not update checkHoleTypeAll.
        /// </summary>
        private void checkHoleTypeAll_CheckedChanged(object sender, EventArgs e)
        {
            checkHoleType1.Checked = checkHoleTypeAll.Checked;
            checkHoleType2.Checked = checkHoleTypeAll.Checked;
            checkHoleType3.Checked = checkHoleTypeAll.Checked;
            checkHoleType4.Checked = checkHoleTypeAll.Checked;
            checkHoleType5.Checked = checkHoleTypeAll.Checked;
            checkHoleType6.Checked = checkHoleTypeAll.Checked;
            checkHoleType7.Checked = checkHoleTypeAll.Checked;
            checkHoleType8.Checked = checkHoleTypeAll.Checked;
            checkHoleType9.Checked = checkHoleTypeAll.Checked;
            checkHoleType10.Checked = checkHoleTypeAll.Checked;
            checkDummyHoles.Checked = checkHoleTypeAll.Checked;
        }

        /// <summary>
        /// This only turns the design track on. Unchecking charges leaves checkDesignTrack as it
        /// is.
        /// </summary>
        private void checkCharges_CheckedChanged(object sender, EventArgs e)
        {
            // force the design track to display when charging is displayed
            if (checkCharges.Checked)
                checkDesignTrack.Checked = true;
        }

        /// <summary>
        /// The designer wires both chkGrid and chkAxes to this handler, so both values are written
        /// whichever box changed.
        /// </summary>
        private void chkAxes_CheckedChanged(object sender, EventArgs e)
        {
            if (_ToolManager != null)
            {
                _ToolManager.EditView.ShowAxes = chkAxes.Checked;
                _ToolManager.EditView.ShowGrid = chkGrid.Checked;
            }
        }

        private void checkInholeDelayNum_CheckedChanged(object sender, EventArgs e)
        {
            UpdateEnableState();
        }

        /// <summary>
        /// In horizontal/vertical mode, checkAngle is captioned as the horizontal angle and
        /// checkBearing as the vertical angle. Either way they stay paired with the Angle and
        /// Bearing visibility types.
        /// </summary>
        private void SetAngleTitles()
        {
            if (SPTUserSettings.User_DisplayAnglesHorizontalVertical)
            { 
                checkAngle.Text = Properties.strResources.stHoleLegendHorizontalAngle;
                checkBearing.Text = Properties.strResources.stHoleLegendVerticalAngle;
            }

            else
            {
                checkAngle.Text = Properties.strResources.stHoleLegendAngle;
                checkBearing.Text = Properties.strResources.stHoleLegendBearing;
            }            
        }

        /// <summary>
        /// A single view covers the whole blast, so the count is fixed at one.
        /// </summary>
        public int GetNumTranslationViews()
        {
            // has no translations - displays all blast stuff
            return 1;
        }

        public void ShowTranslationView(int view)
        {
        }
    }
}
