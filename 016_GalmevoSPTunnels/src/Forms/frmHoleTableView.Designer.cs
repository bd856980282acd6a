namespace Galmevo.SPTunnels.Forms
{
    partial class frmHoleTableView
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmHoleTableView));
            this.SuspendLayout();
            // 
            // frmHoleTableView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "frmHoleTableView";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmHoleTableView_FormClosing);
            this.Load += new System.EventHandler(this.frmHoleTableView_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
