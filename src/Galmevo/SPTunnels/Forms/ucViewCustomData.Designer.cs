namespace Galmevo.SPTunnels.Forms
{
    partial class ucViewCustomData
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucViewCustomData));
            this.checkHoldID = new DevExpress.XtraEditors.CheckEdit();
            this.checkDepth = new DevExpress.XtraEditors.CheckEdit();
            this.checkAngle = new DevExpress.XtraEditors.CheckEdit();
            this.checkDiameter = new DevExpress.XtraEditors.CheckEdit();
            this.checkInholeNom = new DevExpress.XtraEditors.CheckEdit();
            this.checkInholeDelayNum = new DevExpress.XtraEditors.CheckEdit();
            this.checkSequence = new DevExpress.XtraEditors.CheckEdit();
            this.checkSurfaceNominal = new DevExpress.XtraEditors.CheckEdit();
            this.checkExplosivesPerHole = new DevExpress.XtraEditors.CheckEdit();
            this.checkHoleType10 = new DevExpress.XtraEditors.CheckEdit();
            this.checkHoleType9 = new DevExpress.XtraEditors.CheckEdit();
            this.checkDummyHoles = new DevExpress.XtraEditors.CheckEdit();
            this.checkHoleTypeAll = new DevExpress.XtraEditors.CheckEdit();
            this.checkHoleType8 = new DevExpress.XtraEditors.CheckEdit();
            this.checkHoleType7 = new DevExpress.XtraEditors.CheckEdit();
            this.checkHoleType6 = new DevExpress.XtraEditors.CheckEdit();
            this.checkHoleType5 = new DevExpress.XtraEditors.CheckEdit();
            this.checkHoleType4 = new DevExpress.XtraEditors.CheckEdit();
            this.checkHoleType3 = new DevExpress.XtraEditors.CheckEdit();
            this.checkHoleType2 = new DevExpress.XtraEditors.CheckEdit();
            this.checkHoleType1 = new DevExpress.XtraEditors.CheckEdit();
            this.checkExplosivesPerDeck = new DevExpress.XtraEditors.CheckEdit();
            this.checkDeckSequence = new DevExpress.XtraEditors.CheckEdit();
            this.checkHoleCollar = new DevExpress.XtraEditors.CheckEdit();
            this.checkDesignTrack = new DevExpress.XtraEditors.CheckEdit();
            this.checkHoleDeviation = new DevExpress.XtraEditors.CheckEdit();
            this.checkBearing = new DevExpress.XtraEditors.CheckEdit();
            this.checkCharges = new DevExpress.XtraEditors.CheckEdit();
            this.chkHoleLegend = new DevExpress.XtraEditors.CheckEdit();
            this.chkTieLegend = new DevExpress.XtraEditors.CheckEdit();
            this.chkGrid = new DevExpress.XtraEditors.CheckEdit();
            this.chkAxes = new DevExpress.XtraEditors.CheckEdit();
            this.checkInholeDelayNumSub = new DevExpress.XtraEditors.CheckEdit();
            this.checkInholeDelayAbbrev = new DevExpress.XtraEditors.CheckEdit();
            this.checkHoleColor = new DevExpress.XtraEditors.CheckEdit();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.panellHoleTypes = new DevExpress.XtraEditors.PanelControl();
            this.panelHoleLegend = new DevExpress.XtraEditors.PanelControl();
            this.checkItemCount = new DevExpress.XtraEditors.CheckEdit();
            this.panelGeneral = new DevExpress.XtraEditors.PanelControl();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlGroupGeneral = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroupHoleLegend = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.checkHoldID.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkDepth.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkAngle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkDiameter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkInholeNom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkInholeDelayNum.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkSequence.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkSurfaceNominal.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkExplosivesPerHole.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkHoleType10.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkHoleType9.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkDummyHoles.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkHoleTypeAll.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkHoleType8.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkHoleType7.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkHoleType6.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkHoleType5.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkHoleType4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkHoleType3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkHoleType2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkHoleType1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkExplosivesPerDeck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkDeckSequence.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkHoleCollar.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkDesignTrack.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkHoleDeviation.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBearing.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkCharges.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkHoleLegend.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkTieLegend.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkGrid.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAxes.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkInholeDelayNumSub.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkInholeDelayAbbrev.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkHoleColor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panellHoleTypes)).BeginInit();
            this.panellHoleTypes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelHoleLegend)).BeginInit();
            this.panelHoleLegend.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkItemCount.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelGeneral)).BeginInit();
            this.panelGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupGeneral)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupHoleLegend)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            this.SuspendLayout();
            // 
            // checkHoldID
            // 
            resources.ApplyResources(this.checkHoldID, "checkHoldID");
            this.checkHoldID.Name = "checkHoldID";
            this.checkHoldID.Properties.Caption = resources.GetString("checkHoldID.Properties.Caption");
            // 
            // checkDepth
            // 
            resources.ApplyResources(this.checkDepth, "checkDepth");
            this.checkDepth.Name = "checkDepth";
            this.checkDepth.Properties.Caption = resources.GetString("checkDepth.Properties.Caption");
            // 
            // checkAngle
            // 
            resources.ApplyResources(this.checkAngle, "checkAngle");
            this.checkAngle.Name = "checkAngle";
            this.checkAngle.Properties.Caption = resources.GetString("checkAngle.Properties.Caption");
            // 
            // checkDiameter
            // 
            resources.ApplyResources(this.checkDiameter, "checkDiameter");
            this.checkDiameter.Name = "checkDiameter";
            this.checkDiameter.Properties.Caption = resources.GetString("checkDiameter.Properties.Caption");
            // 
            // checkInholeNom
            // 
            resources.ApplyResources(this.checkInholeNom, "checkInholeNom");
            this.checkInholeNom.Name = "checkInholeNom";
            this.checkInholeNom.Properties.Caption = resources.GetString("checkInholeNom.Properties.Caption");
            // 
            // checkInholeDelayNum
            // 
            resources.ApplyResources(this.checkInholeDelayNum, "checkInholeDelayNum");
            this.checkInholeDelayNum.Name = "checkInholeDelayNum";
            this.checkInholeDelayNum.Properties.Caption = resources.GetString("checkInholeDelayNum.Properties.Caption");
            this.checkInholeDelayNum.CheckedChanged += new System.EventHandler(this.checkInholeDelayNum_CheckedChanged);
            // 
            // checkSequence
            // 
            resources.ApplyResources(this.checkSequence, "checkSequence");
            this.checkSequence.Name = "checkSequence";
            this.checkSequence.Properties.Caption = resources.GetString("checkSequence.Properties.Caption");
            // 
            // checkSurfaceNominal
            // 
            resources.ApplyResources(this.checkSurfaceNominal, "checkSurfaceNominal");
            this.checkSurfaceNominal.Name = "checkSurfaceNominal";
            this.checkSurfaceNominal.Properties.Caption = resources.GetString("checkSurfaceNominal.Properties.Caption");
            // 
            // checkExplosivesPerHole
            // 
            resources.ApplyResources(this.checkExplosivesPerHole, "checkExplosivesPerHole");
            this.checkExplosivesPerHole.Name = "checkExplosivesPerHole";
            this.checkExplosivesPerHole.Properties.Caption = resources.GetString("checkExplosivesPerHole.Properties.Caption");
            // 
            // checkHoleType10
            // 
            resources.ApplyResources(this.checkHoleType10, "checkHoleType10");
            this.checkHoleType10.Name = "checkHoleType10";
            this.checkHoleType10.Properties.Caption = resources.GetString("checkHoleType10.Properties.Caption");
            // 
            // checkHoleType9
            // 
            resources.ApplyResources(this.checkHoleType9, "checkHoleType9");
            this.checkHoleType9.Name = "checkHoleType9";
            this.checkHoleType9.Properties.Caption = resources.GetString("checkHoleType9.Properties.Caption");
            // 
            // checkDummyHoles
            // 
            resources.ApplyResources(this.checkDummyHoles, "checkDummyHoles");
            this.checkDummyHoles.Name = "checkDummyHoles";
            this.checkDummyHoles.Properties.Caption = resources.GetString("checkDummyHoles.Properties.Caption");
            // 
            // checkHoleTypeAll
            // 
            resources.ApplyResources(this.checkHoleTypeAll, "checkHoleTypeAll");
            this.checkHoleTypeAll.Name = "checkHoleTypeAll";
            this.checkHoleTypeAll.Properties.Caption = resources.GetString("checkHoleTypeAll.Properties.Caption");
            this.checkHoleTypeAll.CheckedChanged += new System.EventHandler(this.checkHoleTypeAll_CheckedChanged);
            // 
            // checkHoleType8
            // 
            resources.ApplyResources(this.checkHoleType8, "checkHoleType8");
            this.checkHoleType8.Name = "checkHoleType8";
            this.checkHoleType8.Properties.Caption = resources.GetString("checkHoleType8.Properties.Caption");
            // 
            // checkHoleType7
            // 
            resources.ApplyResources(this.checkHoleType7, "checkHoleType7");
            this.checkHoleType7.Name = "checkHoleType7";
            this.checkHoleType7.Properties.Caption = resources.GetString("checkHoleType7.Properties.Caption");
            // 
            // checkHoleType6
            // 
            resources.ApplyResources(this.checkHoleType6, "checkHoleType6");
            this.checkHoleType6.Name = "checkHoleType6";
            this.checkHoleType6.Properties.Caption = resources.GetString("checkHoleType6.Properties.Caption");
            // 
            // checkHoleType5
            // 
            resources.ApplyResources(this.checkHoleType5, "checkHoleType5");
            this.checkHoleType5.Name = "checkHoleType5";
            this.checkHoleType5.Properties.Caption = resources.GetString("checkHoleType5.Properties.Caption");
            // 
            // checkHoleType4
            // 
            resources.ApplyResources(this.checkHoleType4, "checkHoleType4");
            this.checkHoleType4.Name = "checkHoleType4";
            this.checkHoleType4.Properties.Caption = resources.GetString("checkHoleType4.Properties.Caption");
            // 
            // checkHoleType3
            // 
            resources.ApplyResources(this.checkHoleType3, "checkHoleType3");
            this.checkHoleType3.Name = "checkHoleType3";
            this.checkHoleType3.Properties.Caption = resources.GetString("checkHoleType3.Properties.Caption");
            // 
            // checkHoleType2
            // 
            resources.ApplyResources(this.checkHoleType2, "checkHoleType2");
            this.checkHoleType2.Name = "checkHoleType2";
            this.checkHoleType2.Properties.Caption = resources.GetString("checkHoleType2.Properties.Caption");
            // 
            // checkHoleType1
            // 
            resources.ApplyResources(this.checkHoleType1, "checkHoleType1");
            this.checkHoleType1.Name = "checkHoleType1";
            this.checkHoleType1.Properties.Caption = resources.GetString("checkHoleType1.Properties.Caption");
            // 
            // checkExplosivesPerDeck
            // 
            resources.ApplyResources(this.checkExplosivesPerDeck, "checkExplosivesPerDeck");
            this.checkExplosivesPerDeck.Name = "checkExplosivesPerDeck";
            this.checkExplosivesPerDeck.Properties.Caption = resources.GetString("checkExplosivesPerDeck.Properties.Caption");
            // 
            // checkDeckSequence
            // 
            resources.ApplyResources(this.checkDeckSequence, "checkDeckSequence");
            this.checkDeckSequence.Name = "checkDeckSequence";
            this.checkDeckSequence.Properties.Caption = resources.GetString("checkDeckSequence.Properties.Caption");
            // 
            // checkHoleCollar
            // 
            resources.ApplyResources(this.checkHoleCollar, "checkHoleCollar");
            this.checkHoleCollar.Name = "checkHoleCollar";
            this.checkHoleCollar.Properties.Caption = resources.GetString("checkHoleCollar.Properties.Caption");
            // 
            // checkDesignTrack
            // 
            resources.ApplyResources(this.checkDesignTrack, "checkDesignTrack");
            this.checkDesignTrack.Name = "checkDesignTrack";
            this.checkDesignTrack.Properties.Caption = resources.GetString("checkDesignTrack.Properties.Caption");
            // 
            // checkHoleDeviation
            // 
            resources.ApplyResources(this.checkHoleDeviation, "checkHoleDeviation");
            this.checkHoleDeviation.Name = "checkHoleDeviation";
            this.checkHoleDeviation.Properties.Caption = resources.GetString("checkHoleDeviation.Properties.Caption");
            // 
            // checkBearing
            // 
            resources.ApplyResources(this.checkBearing, "checkBearing");
            this.checkBearing.Name = "checkBearing";
            this.checkBearing.Properties.Caption = resources.GetString("checkBearing.Properties.Caption");
            // 
            // checkCharges
            // 
            resources.ApplyResources(this.checkCharges, "checkCharges");
            this.checkCharges.Name = "checkCharges";
            this.checkCharges.Properties.Caption = resources.GetString("checkCharges.Properties.Caption");
            this.checkCharges.CheckedChanged += new System.EventHandler(this.checkCharges_CheckedChanged);
            // 
            // chkHoleLegend
            // 
            resources.ApplyResources(this.chkHoleLegend, "chkHoleLegend");
            this.chkHoleLegend.Name = "chkHoleLegend";
            this.chkHoleLegend.Properties.Caption = resources.GetString("chkHoleLegend.Properties.Caption");
            // 
            // chkTieLegend
            // 
            resources.ApplyResources(this.chkTieLegend, "chkTieLegend");
            this.chkTieLegend.Name = "chkTieLegend";
            this.chkTieLegend.Properties.Caption = resources.GetString("chkTieLegend.Properties.Caption");
            // 
            // chkGrid
            // 
            resources.ApplyResources(this.chkGrid, "chkGrid");
            this.chkGrid.Name = "chkGrid";
            this.chkGrid.Properties.Caption = resources.GetString("chkGrid.Properties.Caption");
            this.chkGrid.CheckedChanged += new System.EventHandler(this.chkAxes_CheckedChanged);
            // 
            // chkAxes
            // 
            resources.ApplyResources(this.chkAxes, "chkAxes");
            this.chkAxes.Name = "chkAxes";
            this.chkAxes.Properties.Caption = resources.GetString("chkAxes.Properties.Caption");
            this.chkAxes.CheckedChanged += new System.EventHandler(this.chkAxes_CheckedChanged);
            // 
            // checkInholeDelayNumSub
            // 
            resources.ApplyResources(this.checkInholeDelayNumSub, "checkInholeDelayNumSub");
            this.checkInholeDelayNumSub.Name = "checkInholeDelayNumSub";
            this.checkInholeDelayNumSub.Properties.Caption = resources.GetString("checkInholeDelayNumSub.Properties.Caption");
            // 
            // checkInholeDelayAbbrev
            // 
            resources.ApplyResources(this.checkInholeDelayAbbrev, "checkInholeDelayAbbrev");
            this.checkInholeDelayAbbrev.Name = "checkInholeDelayAbbrev";
            this.checkInholeDelayAbbrev.Properties.Caption = resources.GetString("checkInholeDelayAbbrev.Properties.Caption");
            // 
            // checkHoleColor
            // 
            resources.ApplyResources(this.checkHoleColor, "checkHoleColor");
            this.checkHoleColor.Name = "checkHoleColor";
            this.checkHoleColor.Properties.Caption = resources.GetString("checkHoleColor.Properties.Caption");
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.panellHoleTypes);
            this.layoutControl1.Controls.Add(this.panelHoleLegend);
            this.layoutControl1.Controls.Add(this.panelGeneral);
            resources.ApplyResources(this.layoutControl1, "layoutControl1");
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsView.UseDefaultDragAndDropRendering = false;
            this.layoutControl1.Root = this.layoutControlGroup1;
            // 
            // panellHoleTypes
            // 
            this.panellHoleTypes.Controls.Add(this.checkHoleTypeAll);
            this.panellHoleTypes.Controls.Add(this.checkHoleType10);
            this.panellHoleTypes.Controls.Add(this.checkHoleType1);
            this.panellHoleTypes.Controls.Add(this.checkHoleType9);
            this.panellHoleTypes.Controls.Add(this.checkHoleType2);
            this.panellHoleTypes.Controls.Add(this.checkDummyHoles);
            this.panellHoleTypes.Controls.Add(this.checkHoleType3);
            this.panellHoleTypes.Controls.Add(this.checkHoleType4);
            this.panellHoleTypes.Controls.Add(this.checkHoleType8);
            this.panellHoleTypes.Controls.Add(this.checkHoleType5);
            this.panellHoleTypes.Controls.Add(this.checkHoleType7);
            this.panellHoleTypes.Controls.Add(this.checkHoleType6);
            resources.ApplyResources(this.panellHoleTypes, "panellHoleTypes");
            this.panellHoleTypes.Name = "panellHoleTypes";
            // 
            // panelHoleLegend
            // 
            this.panelHoleLegend.Controls.Add(this.checkItemCount);
            this.panelHoleLegend.Controls.Add(this.checkInholeNom);
            this.panelHoleLegend.Controls.Add(this.checkHoldID);
            this.panelHoleLegend.Controls.Add(this.checkInholeDelayAbbrev);
            this.panelHoleLegend.Controls.Add(this.checkDepth);
            this.panelHoleLegend.Controls.Add(this.checkInholeDelayNumSub);
            this.panelHoleLegend.Controls.Add(this.checkAngle);
            this.panelHoleLegend.Controls.Add(this.checkCharges);
            this.panelHoleLegend.Controls.Add(this.checkDiameter);
            this.panelHoleLegend.Controls.Add(this.checkBearing);
            this.panelHoleLegend.Controls.Add(this.checkInholeDelayNum);
            this.panelHoleLegend.Controls.Add(this.checkHoleDeviation);
            this.panelHoleLegend.Controls.Add(this.checkSequence);
            this.panelHoleLegend.Controls.Add(this.checkDesignTrack);
            this.panelHoleLegend.Controls.Add(this.checkSurfaceNominal);
            this.panelHoleLegend.Controls.Add(this.checkHoleCollar);
            this.panelHoleLegend.Controls.Add(this.checkExplosivesPerHole);
            this.panelHoleLegend.Controls.Add(this.checkDeckSequence);
            this.panelHoleLegend.Controls.Add(this.checkExplosivesPerDeck);
            resources.ApplyResources(this.panelHoleLegend, "panelHoleLegend");
            this.panelHoleLegend.Name = "panelHoleLegend";
            // 
            // checkItemCount
            // 
            resources.ApplyResources(this.checkItemCount, "checkItemCount");
            this.checkItemCount.Name = "checkItemCount";
            this.checkItemCount.Properties.Caption = resources.GetString("checkItemCount.Properties.Caption");
            // 
            // panelGeneral
            // 
            this.panelGeneral.Controls.Add(this.chkHoleLegend);
            this.panelGeneral.Controls.Add(this.checkHoleColor);
            this.panelGeneral.Controls.Add(this.chkTieLegend);
            this.panelGeneral.Controls.Add(this.chkAxes);
            this.panelGeneral.Controls.Add(this.chkGrid);
            resources.ApplyResources(this.panelGeneral, "panelGeneral");
            this.panelGeneral.Name = "panelGeneral";
            // 
            // layoutControlGroup1
            // 
            resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.ExpandButtonVisible = true;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.emptySpaceItem1,
            this.layoutControlGroupGeneral,
            this.layoutControlGroupHoleLegend,
            this.layoutControlGroup2});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Size = new System.Drawing.Size(267, 585);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            resources.ApplyResources(this.emptySpaceItem1, "emptySpaceItem1");
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 524);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(267, 61);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlGroupGeneral
            // 
            resources.ApplyResources(this.layoutControlGroupGeneral, "layoutControlGroupGeneral");
            this.layoutControlGroupGeneral.ExpandButtonVisible = true;
            this.layoutControlGroupGeneral.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem2});
            this.layoutControlGroupGeneral.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroupGeneral.Name = "layoutControlGroupGeneral";
            this.layoutControlGroupGeneral.Size = new System.Drawing.Size(267, 94);
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.panelGeneral;
            resources.ApplyResources(this.layoutControlItem2, "layoutControlItem2");
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlItem2.Size = new System.Drawing.Size(259, 69);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextToControlDistance = 0;
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlGroupHoleLegend
            // 
            resources.ApplyResources(this.layoutControlGroupHoleLegend, "layoutControlGroupHoleLegend");
            this.layoutControlGroupHoleLegend.ExpandButtonVisible = true;
            this.layoutControlGroupHoleLegend.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1});
            this.layoutControlGroupHoleLegend.Location = new System.Drawing.Point(0, 94);
            this.layoutControlGroupHoleLegend.Name = "layoutControlGroupHoleLegend";
            this.layoutControlGroupHoleLegend.Size = new System.Drawing.Size(267, 245);
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.panelHoleLegend;
            resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlItem1.Size = new System.Drawing.Size(259, 220);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextToControlDistance = 0;
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlGroup2
            // 
            resources.ApplyResources(this.layoutControlGroup2, "layoutControlGroup2");
            this.layoutControlGroup2.ExpandButtonVisible = true;
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem3});
            this.layoutControlGroup2.Location = new System.Drawing.Point(0, 339);
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            this.layoutControlGroup2.Size = new System.Drawing.Size(267, 185);
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.panellHoleTypes;
            resources.ApplyResources(this.layoutControlItem3, "layoutControlItem3");
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlItem3.Size = new System.Drawing.Size(259, 160);
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextToControlDistance = 0;
            this.layoutControlItem3.TextVisible = false;
            // 
            // ucViewCustomData
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Name = "ucViewCustomData";
            this.Load += new System.EventHandler(this.ucViewCustomData_Load);
            ((System.ComponentModel.ISupportInitialize)(this.checkHoldID.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkDepth.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkAngle.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkDiameter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkInholeNom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkInholeDelayNum.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkSequence.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkSurfaceNominal.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkExplosivesPerHole.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkHoleType10.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkHoleType9.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkDummyHoles.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkHoleTypeAll.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkHoleType8.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkHoleType7.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkHoleType6.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkHoleType5.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkHoleType4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkHoleType3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkHoleType2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkHoleType1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkExplosivesPerDeck.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkDeckSequence.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkHoleCollar.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkDesignTrack.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkHoleDeviation.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBearing.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkCharges.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkHoleLegend.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkTieLegend.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkGrid.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAxes.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkInholeDelayNumSub.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkInholeDelayAbbrev.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkHoleColor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panellHoleTypes)).EndInit();
            this.panellHoleTypes.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelHoleLegend)).EndInit();
            this.panelHoleLegend.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkItemCount.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelGeneral)).EndInit();
            this.panelGeneral.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupGeneral)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupHoleLegend)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.CheckEdit checkHoldID;
        private DevExpress.XtraEditors.CheckEdit checkDepth;
        private DevExpress.XtraEditors.CheckEdit checkAngle;
        private DevExpress.XtraEditors.CheckEdit checkDiameter;
        private DevExpress.XtraEditors.CheckEdit checkInholeNom;
        private DevExpress.XtraEditors.CheckEdit checkInholeDelayNum;
        private DevExpress.XtraEditors.CheckEdit checkSequence;
        private DevExpress.XtraEditors.CheckEdit checkSurfaceNominal;
        private DevExpress.XtraEditors.CheckEdit checkExplosivesPerHole;
        private DevExpress.XtraEditors.CheckEdit checkHoleTypeAll;
        private DevExpress.XtraEditors.CheckEdit checkHoleType8;
        private DevExpress.XtraEditors.CheckEdit checkHoleType7;
        private DevExpress.XtraEditors.CheckEdit checkHoleType6;
        private DevExpress.XtraEditors.CheckEdit checkHoleType5;
        private DevExpress.XtraEditors.CheckEdit checkHoleType4;
        private DevExpress.XtraEditors.CheckEdit checkHoleType3;
        private DevExpress.XtraEditors.CheckEdit checkHoleType2;
        private DevExpress.XtraEditors.CheckEdit checkHoleType1;
        private DevExpress.XtraEditors.CheckEdit checkExplosivesPerDeck;
        private DevExpress.XtraEditors.CheckEdit checkDeckSequence;
        private DevExpress.XtraEditors.CheckEdit checkDummyHoles;
        private DevExpress.XtraEditors.CheckEdit checkHoleCollar;
        private DevExpress.XtraEditors.CheckEdit checkDesignTrack;
        private DevExpress.XtraEditors.CheckEdit checkHoleDeviation;
        private DevExpress.XtraEditors.CheckEdit checkBearing;
        private DevExpress.XtraEditors.CheckEdit checkCharges;
        private DevExpress.XtraEditors.CheckEdit chkHoleLegend;
        private DevExpress.XtraEditors.CheckEdit chkTieLegend;
        private DevExpress.XtraEditors.CheckEdit chkGrid;
        private DevExpress.XtraEditors.CheckEdit chkAxes;
        private DevExpress.XtraEditors.CheckEdit checkInholeDelayNumSub;
        private DevExpress.XtraEditors.CheckEdit checkInholeDelayAbbrev;
        private DevExpress.XtraEditors.CheckEdit checkHoleType10;
        private DevExpress.XtraEditors.CheckEdit checkHoleType9;
        private DevExpress.XtraEditors.CheckEdit checkHoleColor;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraEditors.PanelControl panelGeneral;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraEditors.PanelControl panelHoleLegend;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupGeneral;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupHoleLegend;
        private DevExpress.XtraEditors.PanelControl panellHoleTypes;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraEditors.CheckEdit checkItemCount;
    }
}
