namespace Galmevo.SPTunnels.Forms
{
    partial class ucProjectRoundNotes
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucProjectRoundNotes));
            this.labelHeading = new DevExpress.XtraEditors.LabelControl();
            this.memoRoundNotes = new DevExpress.XtraEditors.MemoEdit();
            ((System.ComponentModel.ISupportInitialize)(this.memoRoundNotes.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // labelHeading
            // 
            this.labelHeading.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelHeading.Appearance.Font")));
            resources.ApplyResources(this.labelHeading, "labelHeading");
            this.labelHeading.Name = "labelHeading";
            // 
            // memoRoundNotes
            // 
            resources.ApplyResources(this.memoRoundNotes, "memoRoundNotes");
            this.memoRoundNotes.Name = "memoRoundNotes";
            // 
            // ucProjectRoundNotes
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.memoRoundNotes);
            this.Controls.Add(this.labelHeading);
            this.Name = "ucProjectRoundNotes";
            this.Load += new System.EventHandler(this.ucProjectRoundTypes_Load);
            this.VisibleChanged += new System.EventHandler(this.ucProjectRoundNotes_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.memoRoundNotes.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.LabelControl labelHeading;
        private DevExpress.XtraEditors.MemoEdit memoRoundNotes;
    }
}
