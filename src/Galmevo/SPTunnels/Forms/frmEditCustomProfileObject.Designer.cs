namespace Galmevo.SPTunnels.Forms
{
  partial class frmEditCustomProfileObject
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

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEditCustomProfileObject));
      Galmevo.EVLibrary.T3DVector t3DVector1 = new Galmevo.EVLibrary.T3DVector();
      this.btnOK = new DevExpress.XtraEditors.SimpleButton();
      this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
      this.labelPointNofM = new DevExpress.XtraEditors.LabelControl();
      this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
      this.ucLayerEdit1 = new Galmevo.EVLibrary.Forms.ucLayerEdit();
      this.ucCoordsEdit1 = new Galmevo.SPCommon.Forms.ucCoordsEdit();
      this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
      this.btnAdd = new DevExpress.XtraEditors.SimpleButton();
      this.btnDelete = new DevExpress.XtraEditors.SimpleButton();
      this.btnNext = new DevExpress.XtraEditors.SimpleButton();
      this.btnPrev = new DevExpress.XtraEditors.SimpleButton();
      this.btnLeftMarker = new DevExpress.XtraEditors.SimpleButton();
      this.btnRightMarker = new DevExpress.XtraEditors.SimpleButton();
      ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
      this.SuspendLayout();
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
      // labelPointNofM
      // 
      resources.ApplyResources(this.labelPointNofM, "labelPointNofM");
      this.labelPointNofM.Name = "labelPointNofM";
      // 
      // labelControl1
      // 
      this.labelControl1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      resources.ApplyResources(this.labelControl1, "labelControl1");
      this.labelControl1.Name = "labelControl1";
      // 
      // ucLayerEdit1
      // 
      this.ucLayerEdit1.AllowNew = true;
      this.ucLayerEdit1.Layer = null;
      this.ucLayerEdit1.LayerID = -1;
      resources.ApplyResources(this.ucLayerEdit1, "ucLayerEdit1");
      this.ucLayerEdit1.Mixed = false;
      this.ucLayerEdit1.Name = "ucLayerEdit1";
      // 
      // ucCoordsEdit1
      // 
      resources.ApplyResources(this.ucCoordsEdit1, "ucCoordsEdit1");
      t3DVector1.RealX = 0D;
      t3DVector1.RealY = 0D;
      t3DVector1.RealZ = 0D;
      t3DVector1.X = 0D;
      t3DVector1.Y = 0D;
      t3DVector1.Z = 0D;
      this.ucCoordsEdit1.Coords = t3DVector1;
      this.ucCoordsEdit1.Name = "ucCoordsEdit1";
      this.ucCoordsEdit1.X = 0D;
      this.ucCoordsEdit1.Y = 0D;
      this.ucCoordsEdit1.Z = 0D;
      this.ucCoordsEdit1.Leave += new System.EventHandler(this.ucCoordsEdit1_Leave);
      // 
      // imageCollection1
      // 
      this.imageCollection1.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection1.ImageStream")));
      this.imageCollection1.Images.SetKeyName(0, "OR2746_icons_Polyline-addpoint.png");
      this.imageCollection1.Images.SetKeyName(1, "OR2746_icons_Polyline-addpoint_disabled.png");
      this.imageCollection1.Images.SetKeyName(2, "OR2746_icons_Polyline-deletepoint.png");
      this.imageCollection1.Images.SetKeyName(3, "OR2746_icons_Polyline-deletepoint_disabled.png");
      this.imageCollection1.Images.SetKeyName(4, "OR2746_icons_Polyline-previous.png");
      this.imageCollection1.Images.SetKeyName(5, "OR2746_icons_Polyline-previous_disabled.png");
      this.imageCollection1.Images.SetKeyName(6, "OR2746_icons_Polyline-next.png");
      this.imageCollection1.Images.SetKeyName(7, "OR2746_icons_Polyline-next_disabled.png");
      this.imageCollection1.Images.SetKeyName(8, "OR2746_icons_Polyline-cut.png");
      this.imageCollection1.Images.SetKeyName(9, "OR2746_icons_Polyline-cut_disabled.png");
      // 
      // btnAdd
      // 
      this.btnAdd.ImageIndex = 0;
      this.btnAdd.ImageList = this.imageCollection1;
      resources.ApplyResources(this.btnAdd, "btnAdd");
      this.btnAdd.Name = "btnAdd";
      this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
      // 
      // btnDelete
      // 
      this.btnDelete.ImageIndex = 2;
      this.btnDelete.ImageList = this.imageCollection1;
      resources.ApplyResources(this.btnDelete, "btnDelete");
      this.btnDelete.Name = "btnDelete";
      this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
      // 
      // btnNext
      // 
      this.btnNext.ImageIndex = 6;
      this.btnNext.ImageList = this.imageCollection1;
      resources.ApplyResources(this.btnNext, "btnNext");
      this.btnNext.Name = "btnNext";
      this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
      // 
      // btnPrev
      // 
      this.btnPrev.ImageIndex = 4;
      this.btnPrev.ImageList = this.imageCollection1;
      resources.ApplyResources(this.btnPrev, "btnPrev");
      this.btnPrev.Name = "btnPrev";
      this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
      // 
      // btnLeftMarker
      // 
      resources.ApplyResources(this.btnLeftMarker, "btnLeftMarker");
      this.btnLeftMarker.Name = "btnLeftMarker";
      this.btnLeftMarker.Click += new System.EventHandler(this.btnLeftMarker_Click);
      // 
      // btnRightMarker
      // 
      resources.ApplyResources(this.btnRightMarker, "btnRightMarker");
      this.btnRightMarker.Name = "btnRightMarker";
      this.btnRightMarker.Click += new System.EventHandler(this.btnRightMarker_Click);
      // 
      // frmEditCustomProfileObject
      // 
      this.AcceptButton = this.btnOK;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.btnCancel;
      this.Controls.Add(this.btnRightMarker);
      this.Controls.Add(this.btnLeftMarker);
      this.Controls.Add(this.labelControl1);
      this.Controls.Add(this.ucLayerEdit1);
      this.Controls.Add(this.labelPointNofM);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.btnOK);
      this.Controls.Add(this.btnAdd);
      this.Controls.Add(this.btnDelete);
      this.Controls.Add(this.btnNext);
      this.Controls.Add(this.btnPrev);
      this.Controls.Add(this.ucCoordsEdit1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "frmEditCustomProfileObject";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.Load += new System.EventHandler(this.frmEditPolyline_Load);
      this.Shown += new System.EventHandler(this.frmEditPolyline_Shown);
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmEditPolyline_FormClosing);
      ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private Galmevo.SPCommon.Forms.ucCoordsEdit ucCoordsEdit1;
    private DevExpress.XtraEditors.SimpleButton btnPrev;
    private DevExpress.XtraEditors.SimpleButton btnNext;
    private DevExpress.XtraEditors.SimpleButton btnDelete;
    private DevExpress.XtraEditors.SimpleButton btnAdd;
    private DevExpress.XtraEditors.SimpleButton btnOK;
    private DevExpress.XtraEditors.SimpleButton btnCancel;
    private DevExpress.XtraEditors.LabelControl labelPointNofM;
    private Galmevo.EVLibrary.Forms.ucLayerEdit ucLayerEdit1;
    private DevExpress.XtraEditors.LabelControl labelControl1;
    private DevExpress.Utils.ImageCollection imageCollection1;
    private DevExpress.XtraEditors.SimpleButton btnLeftMarker;
    private DevExpress.XtraEditors.SimpleButton btnRightMarker;
  }
}
