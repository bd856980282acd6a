namespace Galmevo.SPTunnels.Forms
{
	partial class frmEditBaselineDlg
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

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEditBaselineDlg));
            Galmevo.EVLibrary.T3DVector t3DVector1 = new Galmevo.EVLibrary.T3DVector();
            Galmevo.EVLibrary.T3DVector t3DVector2 = new Galmevo.EVLibrary.T3DVector();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.btnApply = new DevExpress.XtraEditors.SimpleButton();
            this.btnRight = new DevExpress.XtraEditors.SimpleButton();
            this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            this.btnLeft = new DevExpress.XtraEditors.SimpleButton();
            this.startCoordsEdit = new Galmevo.SPCommon.Forms.ucCoordsEdit();
            this.labWhichEnd = new DevExpress.XtraEditors.LabelControl();
            this.groupCoords = new DevExpress.XtraEditors.GroupControl();
            this.endCoordsEdit = new Galmevo.SPCommon.Forms.ucCoordsEdit();
            this.groupData = new DevExpress.XtraEditors.GroupControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.editName = new DevExpress.XtraEditors.TextEdit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupCoords)).BeginInit();
            this.groupCoords.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupData)).BeginInit();
            this.groupData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.editName.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Name = "btnOK";
            // 
            // btnApply
            // 
            resources.ApplyResources(this.btnApply, "btnApply");
            this.btnApply.Name = "btnApply";
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnRight
            // 
            this.btnRight.ImageIndex = 2;
            this.btnRight.ImageList = this.imageCollection1;
            resources.ApplyResources(this.btnRight, "btnRight");
            this.btnRight.Name = "btnRight";
            this.btnRight.Click += new System.EventHandler(this.btnRight_Click);
            // 
            // imageCollection1
            // 
            this.imageCollection1.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection1.ImageStream")));
            this.imageCollection1.Images.SetKeyName(0, "OR2746_icons_Polyline-previous.png");
            this.imageCollection1.Images.SetKeyName(1, "OR2746_icons_Polyline-previous_disabled.png");
            this.imageCollection1.Images.SetKeyName(2, "OR2746_icons_Polyline-next.png");
            this.imageCollection1.Images.SetKeyName(3, "OR2746_icons_Polyline-next_disabled.png");
            // 
            // btnLeft
            // 
            this.btnLeft.ImageIndex = 0;
            this.btnLeft.ImageList = this.imageCollection1;
            resources.ApplyResources(this.btnLeft, "btnLeft");
            this.btnLeft.Name = "btnLeft";
            this.btnLeft.Click += new System.EventHandler(this.btnLeft_Click);
            // 
            // startCoordsEdit
            // 
            resources.ApplyResources(this.startCoordsEdit, "startCoordsEdit");
            t3DVector1.RealX = 0D;
            t3DVector1.RealY = 0D;
            t3DVector1.RealZ = 0D;
            t3DVector1.X = 0D;
            t3DVector1.Y = 0D;
            t3DVector1.Z = 0D;
            this.startCoordsEdit.Coords = t3DVector1;
            this.startCoordsEdit.Name = "startCoordsEdit";
            this.startCoordsEdit.X = 0D;
            this.startCoordsEdit.Y = 0D;
            this.startCoordsEdit.Z = 0D;
            // 
            // labWhichEnd
            // 
            resources.ApplyResources(this.labWhichEnd, "labWhichEnd");
            this.labWhichEnd.Name = "labWhichEnd";
            // 
            // groupCoords
            // 
            this.groupCoords.Controls.Add(this.labWhichEnd);
            this.groupCoords.Controls.Add(this.btnLeft);
            this.groupCoords.Controls.Add(this.btnRight);
            this.groupCoords.Controls.Add(this.endCoordsEdit);
            this.groupCoords.Controls.Add(this.startCoordsEdit);
            resources.ApplyResources(this.groupCoords, "groupCoords");
            this.groupCoords.Name = "groupCoords";
            // 
            // endCoordsEdit
            // 
            resources.ApplyResources(this.endCoordsEdit, "endCoordsEdit");
            t3DVector2.RealX = 0D;
            t3DVector2.RealY = 0D;
            t3DVector2.RealZ = 0D;
            t3DVector2.X = 0D;
            t3DVector2.Y = 0D;
            t3DVector2.Z = 0D;
            this.endCoordsEdit.Coords = t3DVector2;
            this.endCoordsEdit.Name = "endCoordsEdit";
            this.endCoordsEdit.X = 0D;
            this.endCoordsEdit.Y = 0D;
            this.endCoordsEdit.Z = 0D;
            // 
            // groupData
            // 
            this.groupData.Controls.Add(this.labelControl1);
            this.groupData.Controls.Add(this.editName);
            resources.ApplyResources(this.groupData, "groupData");
            this.groupData.Name = "groupData";
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // editName
            // 
            resources.ApplyResources(this.editName, "editName");
            this.editName.Name = "editName";
            // 
            // frmEditBaselineDlg
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.groupData);
            this.Controls.Add(this.groupCoords);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmEditBaselineDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmEditBaselineDlg_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmEditBaselineDlg_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupCoords)).EndInit();
            this.groupCoords.ResumeLayout(false);
            this.groupCoords.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupData)).EndInit();
            this.groupData.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.editName.Properties)).EndInit();
            this.ResumeLayout(false);

		}

		#endregion

		private DevExpress.XtraEditors.SimpleButton btnCancel;
		private DevExpress.XtraEditors.SimpleButton btnOK;
		private DevExpress.XtraEditors.SimpleButton btnApply;
		private DevExpress.XtraEditors.SimpleButton btnRight;
		private DevExpress.XtraEditors.SimpleButton btnLeft;
		private Galmevo.SPCommon.Forms.ucCoordsEdit startCoordsEdit;
		private DevExpress.Utils.ImageCollection imageCollection1;
		private DevExpress.XtraEditors.LabelControl labWhichEnd;
		private DevExpress.XtraEditors.GroupControl groupCoords;
		private DevExpress.XtraEditors.GroupControl groupData;
		private DevExpress.XtraEditors.TextEdit editName;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private Galmevo.SPCommon.Forms.ucCoordsEdit endCoordsEdit;

	}
}
