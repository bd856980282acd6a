namespace Galmevo.RMLibrary.Forms
{
  partial class frmListMappingProblems
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose ( bool disposing )
    {
      if ( disposing && ( components != null ) )
      {
        components.Dispose ();
      }
      base.Dispose ( disposing );
    }

    private void InitializeComponent ()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager ( typeof ( frmListMappingProblems ) );
      this.btnOK = new DevExpress.XtraEditors.SimpleButton ();
      this.btnExport = new DevExpress.XtraEditors.SimpleButton ();
      this.listProblems = new System.Windows.Forms.TextBox ();
      this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog ();
      this.SuspendLayout ();

      this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      resources.ApplyResources ( this.btnOK, "btnOK" );
      this.btnOK.Name = "btnOK";

      resources.ApplyResources ( this.btnExport, "btnExport" );
      this.btnExport.Name = "btnExport";
      this.btnExport.Click += new System.EventHandler ( this.btnExport_Click );

      resources.ApplyResources ( this.listProblems, "listProblems" );
      this.listProblems.Name = "listProblems";

      this.saveFileDialog1.DefaultExt = "txt";
      resources.ApplyResources ( this.saveFileDialog1, "saveFileDialog1" );

      this.AcceptButton = this.btnOK;
      resources.ApplyResources ( this, "$this" );
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add ( this.listProblems );
      this.Controls.Add ( this.btnExport );
      this.Controls.Add ( this.btnOK );
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.IconOptions.ShowIcon = false;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "frmListMappingProblems";
      this.ShowInTaskbar = false;
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler ( this.frmCustomDrill_FormClosing );
      this.Load += new System.EventHandler ( this.frmCustomDrill_Load );
      this.Shown += new System.EventHandler ( this.frmCustomDrill_Shown );
      this.ResumeLayout ( false );
      this.PerformLayout ();
    }

    private DevExpress.XtraEditors.SimpleButton btnOK;
    private DevExpress.XtraEditors.SimpleButton btnExport;
    private System.Windows.Forms.TextBox listProblems;
    private System.Windows.Forms.SaveFileDialog saveFileDialog1;
  }
}
