namespace Galmevo.CommonDesign.Forms
{
  partial class frmEditLoadingDecisionDlg
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose( bool disposing )
    {
      if( disposing && ( components != null ) )
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources =
        new System.ComponentModel.ComponentResourceManager( typeof( frmEditLoadingDecisionDlg ) );
      this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
      this.btnOk = new DevExpress.XtraEditors.SimpleButton();
      this.cbxParameter = new DevExpress.XtraEditors.ComboBoxEdit();
      this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
      this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
      this.cbxCondition = new DevExpress.XtraEditors.ComboBoxEdit();
      this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
      this.editValue = new DevExpress.XtraEditors.TextEdit();
      this.editDescription = new DevExpress.XtraEditors.TextEdit();
      this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
      this.cbxHoleTypeValue = new DevExpress.XtraEditors.ComboBoxEdit();
      this.cbxMaterialTypeValue = new DevExpress.XtraEditors.ComboBoxEdit();
      this.cbxIntercept = new DevExpress.XtraEditors.ComboBoxEdit();
      this.labHoleAngleLegend = new DevExpress.XtraEditors.LabelControl();
      ( (System.ComponentModel.ISupportInitialize)( this.cbxParameter.Properties ) ).BeginInit();
      ( (System.ComponentModel.ISupportInitialize)( this.cbxCondition.Properties ) ).BeginInit();
      ( (System.ComponentModel.ISupportInitialize)( this.editValue.Properties ) ).BeginInit();
      ( (System.ComponentModel.ISupportInitialize)( this.editDescription.Properties ) ).BeginInit();
      ( (System.ComponentModel.ISupportInitialize)( this.cbxHoleTypeValue.Properties ) ).BeginInit();
      ( (System.ComponentModel.ISupportInitialize)( this.cbxMaterialTypeValue.Properties ) ).BeginInit();
      ( (System.ComponentModel.ISupportInitialize)( this.cbxIntercept.Properties ) ).BeginInit();
      this.SuspendLayout();
      // 
      // btnCancel
      // 
      resources.ApplyResources( this.btnCancel, "btnCancel" );
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.Name = "btnCancel";
      // 
      // btnOk
      // 
      resources.ApplyResources( this.btnOk, "btnOk" );
      this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.btnOk.Name = "btnOk";
      // 
      // cbxParameter
      // 
      resources.ApplyResources( this.cbxParameter, "cbxParameter" );
      this.cbxParameter.Name = "cbxParameter";
      this.cbxParameter.Properties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
        new DevExpress.XtraEditors.Controls.EditorButton( ( (DevExpress.XtraEditors.Controls.ButtonPredefines)( resources.GetObject( "cbxParameter.Properties.Buttons" ) ) ) ) } );
      this.cbxParameter.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
      this.cbxParameter.SelectedIndexChanged += new System.EventHandler( this.cbxParameter_SelectedIndexChanged );
      // 
      // labelControl1
      // 
      this.labelControl1.Appearance.Options.UseTextOptions = true;
      this.labelControl1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      resources.ApplyResources( this.labelControl1, "labelControl1" );
      this.labelControl1.Name = "labelControl1";
      // 
      // labelControl2
      // 
      this.labelControl2.Appearance.Options.UseTextOptions = true;
      this.labelControl2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      resources.ApplyResources( this.labelControl2, "labelControl2" );
      this.labelControl2.Name = "labelControl2";
      // 
      // cbxCondition
      // 
      resources.ApplyResources( this.cbxCondition, "cbxCondition" );
      this.cbxCondition.Name = "cbxCondition";
      this.cbxCondition.Properties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
        new DevExpress.XtraEditors.Controls.EditorButton( ( (DevExpress.XtraEditors.Controls.ButtonPredefines)( resources.GetObject( "cbxCondition.Properties.Buttons" ) ) ) ) } );
      this.cbxCondition.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
      this.cbxCondition.SelectedIndexChanged += new System.EventHandler( this.cbxCondition_SelectedIndexChanged );
      // 
      // labelControl3
      // 
      this.labelControl3.Appearance.Options.UseTextOptions = true;
      this.labelControl3.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      resources.ApplyResources( this.labelControl3, "labelControl3" );
      this.labelControl3.Name = "labelControl3";
      // 
      // editValue
      // 
      resources.ApplyResources( this.editValue, "editValue" );
      this.editValue.Name = "editValue";
      // 
      // editDescription
      // 
      resources.ApplyResources( this.editDescription, "editDescription" );
      this.editDescription.Name = "editDescription";
      // 
      // labelControl4
      // 
      this.labelControl4.Appearance.Options.UseTextOptions = true;
      this.labelControl4.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      resources.ApplyResources( this.labelControl4, "labelControl4" );
      this.labelControl4.Name = "labelControl4";
      // 
      // cbxHoleTypeValue
      // 
      resources.ApplyResources( this.cbxHoleTypeValue, "cbxHoleTypeValue" );
      this.cbxHoleTypeValue.Name = "cbxHoleTypeValue";
      this.cbxHoleTypeValue.Properties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
        new DevExpress.XtraEditors.Controls.EditorButton( ( (DevExpress.XtraEditors.Controls.ButtonPredefines)( resources.GetObject( "cbxHoleTypeValue.Properties.Buttons" ) ) ) ) } );
      this.cbxHoleTypeValue.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
      // 
      // cbxMaterialTypeValue
      // 
      resources.ApplyResources( this.cbxMaterialTypeValue, "cbxMaterialTypeValue" );
      this.cbxMaterialTypeValue.Name = "cbxMaterialTypeValue";
      this.cbxMaterialTypeValue.Properties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
        new DevExpress.XtraEditors.Controls.EditorButton( ( (DevExpress.XtraEditors.Controls.ButtonPredefines)( resources.GetObject( "cbxMaterialTypeValue.Properties.Buttons" ) ) ) ) } );
      this.cbxMaterialTypeValue.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
      // 
      // cbxIntercept
      // 
      resources.ApplyResources( this.cbxIntercept, "cbxIntercept" );
      this.cbxIntercept.Name = "cbxIntercept";
      this.cbxIntercept.Properties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
        new DevExpress.XtraEditors.Controls.EditorButton( ( (DevExpress.XtraEditors.Controls.ButtonPredefines)( resources.GetObject( "cbxIntercept.Properties.Buttons" ) ) ) ) } );
      this.cbxIntercept.Properties.Items.AddRange( new object[] {
        resources.GetString( "cbxIntercept.Properties.Items" ),
        resources.GetString( "cbxIntercept.Properties.Items1" ),
        resources.GetString( "cbxIntercept.Properties.Items2" ),
        resources.GetString( "cbxIntercept.Properties.Items3" ),
        resources.GetString( "cbxIntercept.Properties.Items4" ),
        resources.GetString( "cbxIntercept.Properties.Items5" ),
        resources.GetString( "cbxIntercept.Properties.Items6" ),
        resources.GetString( "cbxIntercept.Properties.Items7" ),
        resources.GetString( "cbxIntercept.Properties.Items8" ),
        resources.GetString( "cbxIntercept.Properties.Items9" ),
        resources.GetString( "cbxIntercept.Properties.Items10" ),
        resources.GetString( "cbxIntercept.Properties.Items11" ),
        resources.GetString( "cbxIntercept.Properties.Items12" ) } );
      this.cbxIntercept.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
      // 
      // labHoleAngleLegend
      // 
      this.labHoleAngleLegend.Appearance.ForeColor = ( (System.Drawing.Color)( resources.GetObject( "labHoleAngleLegend.Appearance.ForeColor" ) ) );
      this.labHoleAngleLegend.Appearance.Options.UseForeColor = true;
      resources.ApplyResources( this.labHoleAngleLegend, "labHoleAngleLegend" );
      this.labHoleAngleLegend.Name = "labHoleAngleLegend";
      // 
      // frmEditLoadingDecisionDlg
      // 
      this.AcceptButton = this.btnOk;
      resources.ApplyResources( this, "$this" );
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.btnCancel;
      this.Controls.Add( this.labHoleAngleLegend );
      this.Controls.Add( this.editDescription );
      this.Controls.Add( this.labelControl4 );
      this.Controls.Add( this.editValue );
      this.Controls.Add( this.labelControl3 );
      this.Controls.Add( this.labelControl2 );
      this.Controls.Add( this.cbxCondition );
      this.Controls.Add( this.labelControl1 );
      this.Controls.Add( this.cbxParameter );
      this.Controls.Add( this.btnCancel );
      this.Controls.Add( this.btnOk );
      this.Controls.Add( this.cbxMaterialTypeValue );
      this.Controls.Add( this.cbxHoleTypeValue );
      this.Controls.Add( this.cbxIntercept );
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "frmEditLoadingDecisionDlg";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler( this.frmEditLoadingDecisionDlg_FormClosing );
      this.Load += new System.EventHandler( this.frmEditLoadingDecisionDlg_Load );
      this.Shown += new System.EventHandler( this.frmEditLoadingDecisionDlg_Shown );
      ( (System.ComponentModel.ISupportInitialize)( this.cbxParameter.Properties ) ).EndInit();
      ( (System.ComponentModel.ISupportInitialize)( this.cbxCondition.Properties ) ).EndInit();
      ( (System.ComponentModel.ISupportInitialize)( this.editValue.Properties ) ).EndInit();
      ( (System.ComponentModel.ISupportInitialize)( this.editDescription.Properties ) ).EndInit();
      ( (System.ComponentModel.ISupportInitialize)( this.cbxHoleTypeValue.Properties ) ).EndInit();
      ( (System.ComponentModel.ISupportInitialize)( this.cbxMaterialTypeValue.Properties ) ).EndInit();
      ( (System.ComponentModel.ISupportInitialize)( this.cbxIntercept.Properties ) ).EndInit();
      this.ResumeLayout( false );
      this.PerformLayout();
    }

    private DevExpress.XtraEditors.SimpleButton btnCancel;
    private DevExpress.XtraEditors.SimpleButton btnOk;
    private DevExpress.XtraEditors.ComboBoxEdit cbxParameter;
    private DevExpress.XtraEditors.LabelControl labelControl1;
    private DevExpress.XtraEditors.LabelControl labelControl2;
    private DevExpress.XtraEditors.ComboBoxEdit cbxCondition;
    private DevExpress.XtraEditors.LabelControl labelControl3;
    private DevExpress.XtraEditors.TextEdit editValue;
    private DevExpress.XtraEditors.TextEdit editDescription;
    private DevExpress.XtraEditors.LabelControl labelControl4;
    private DevExpress.XtraEditors.ComboBoxEdit cbxHoleTypeValue;
    private DevExpress.XtraEditors.ComboBoxEdit cbxMaterialTypeValue;
    private DevExpress.XtraEditors.ComboBoxEdit cbxIntercept;
    private DevExpress.XtraEditors.LabelControl labHoleAngleLegend;
  }
}
