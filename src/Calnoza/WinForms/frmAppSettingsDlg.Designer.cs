namespace Calnoza.WinForms
{
  partial class frmAppSettingsDlg
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose( bool disposing )
    {
      if( disposing && ( components != null ) )
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( frmAppSettingsDlg ) );
      this.btnOk = new DevExpress.XtraEditors.SimpleButton();
      this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
      this.lbPageList = new DevExpress.XtraEditors.ListBoxControl();
      this.labelNoneFound = new DevExpress.XtraEditors.LabelControl();
      this.btnRestore = new DevExpress.XtraEditors.SimpleButton();
      ( (System.ComponentModel.ISupportInitialize)( this.lbPageList ) ).BeginInit();
      this.SuspendLayout();
      // 
      // btnOk
      // 
      resources.ApplyResources( this.btnOk, "btnOk" );
      this.btnOk.Name = "btnOk";
      this.btnOk.Click += new System.EventHandler( this.btnOk_Click );
      // 
      // btnCancel
      // 
      resources.ApplyResources( this.btnCancel, "btnCancel" );
      this.btnCancel.CausesValidation = false;
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.Name = "btnCancel";
      // 
      // lbPageList
      // 
      resources.ApplyResources( this.lbPageList, "lbPageList" );
      this.lbPageList.Name = "lbPageList";
      this.lbPageList.SortOrder = System.Windows.Forms.SortOrder.Ascending;
      this.lbPageList.SelectedIndexChanged += new System.EventHandler( this.lbPageList_SelectedIndexChanged );
      // 
      // labelNoneFound
      // 
      resources.ApplyResources( this.labelNoneFound, "labelNoneFound" );
      this.labelNoneFound.Name = "labelNoneFound";
      // 
      // btnRestore
      // 
      resources.ApplyResources( this.btnRestore, "btnRestore" );
      this.btnRestore.Name = "btnRestore";
      this.btnRestore.Click += new System.EventHandler( this.simpleButton1_Click );
      // 
      // frmAppSettingsDlg
      // 
      this.AcceptButton = this.btnOk;
      this.Appearance.BackColor = ( (System.Drawing.Color)( resources.GetObject( "frmAppSettingsDlg.Appearance.BackColor" ) ) );
      this.Appearance.Options.UseBackColor = true;
      resources.ApplyResources( this, "$this" );
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.btnCancel;
      this.Controls.Add( this.btnRestore );
      this.Controls.Add( this.btnOk );
      this.Controls.Add( this.btnCancel );
      this.Controls.Add( this.labelNoneFound );
      this.Controls.Add( this.lbPageList );
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "frmAppSettingsDlg";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.Shown += new System.EventHandler( this.frmAppSettingsDlg_Shown );
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler( this.frmAppSettingsDlg_FormClosing );
      ( (System.ComponentModel.ISupportInitialize)( this.lbPageList ) ).EndInit();
      this.ResumeLayout( false );
      this.PerformLayout();
    }

    #endregion

    private DevExpress.XtraEditors.SimpleButton btnOk;
    private DevExpress.XtraEditors.SimpleButton btnCancel;
    private DevExpress.XtraEditors.ListBoxControl lbPageList;
    private DevExpress.XtraEditors.LabelControl labelNoneFound;
    private DevExpress.XtraEditors.SimpleButton btnRestore;
  }
}
