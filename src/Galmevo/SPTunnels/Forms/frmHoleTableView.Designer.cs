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
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.gridHoles = new System.Windows.Forms.DataGridView();
            this.ucLoadingEditor1 = new Galmevo.CommonDesign.ucLoadingEditor();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridHoles)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.gridHoles);
            this.splitContainer1.Panel2.Controls.Add(this.ucLoadingEditor1);
            this.splitContainer1.Size = new System.Drawing.Size(1196, 700);
            this.splitContainer1.SplitterDistance = 520;
            // 
            // gridHoles
            // 
            this.gridHoles.AllowUserToAddRows = false;
            this.gridHoles.AllowUserToDeleteRows = false;
            this.gridHoles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridHoles.MultiSelect = false;
            this.gridHoles.Name = "gridHoles";
            this.gridHoles.ReadOnly = true;
            this.gridHoles.RowHeadersVisible = false;
            this.gridHoles.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridHoles.SelectionChanged += new System.EventHandler(this.gridHoles_SelectionChanged);
            // 
            // ucLoadingEditor1
            // 
            this.ucLoadingEditor1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucLoadingEditor1.Name = "ucLoadingEditor1";
            this.ucLoadingEditor1.Visible = false;
            // 
            // frmHoleTableView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "frmHoleTableView";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmHoleTableView_FormClosing);
            this.Load += new System.EventHandler(this.frmHoleTableView_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridHoles)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.DataGridView gridHoles;
        private Galmevo.CommonDesign.ucLoadingEditor ucLoadingEditor1;
    }
}
