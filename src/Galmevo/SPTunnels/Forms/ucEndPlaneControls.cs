/*
 * Provides the end-plane editor for a tunnel round: two angle editors, a Z offset editor and three
 * radio options (tilted plane, tunnel line, custom). Assigning EndPlane copies its values into the
 * editors through SetControls. Each user edit then writes every editor back through GetControls,
 * marks the control dirty and posts NotificationEndPlaneChanged. The _UserSet flag keeps those two
 * directions from feeding each other. The Load handler reads _EndPlane without a null check, so
 * EndPlane must be assigned before the control loads; Load also picks up the tunnel and blast
 * coordinates that the tunnel-line and import actions use.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Calnoza.Utils;
using Calnoza.WinForms;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.SPCommon;
using Galmevo.SPTunnels.Classes;
using Galmevo.SPTunnels.Properties;
using QuateLio;
using Galmevo.WinForms;

namespace Galmevo.SPTunnels.Forms
{
	///<summary>User control for setting up the end plane of a tunnel round</summary>
	public class ucEndPlaneControls : DevExpress.XtraEditors.XtraUserControl, IucTranslationCheck
	{
		private SPTTunnelScan _PreviousTunnelScan;
		private SPTEndPlane _EndPlane;
		private SPTBlastCoordinates _BlastCoordinates;
		private SPTTunnelCoordinates _TunnelCoordinates;
		private BaseEntityOwner _DataOwner;
		/// <summary>
		/// Set by any user edit and never cleared here; the owner reads and resets it through
		/// IsDirty.
		/// </summary>
		private bool _IsDirty;
		/// <summary>
		/// True while SetControls writes to the editors, so the change handlers return at once
		/// instead of copying half-updated editor values back into _EndPlane.
		/// </summary>
		private bool _UserSet;
		private System.ComponentModel.IContainer components = null;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private DevExpress.XtraEditors.SpinEdit editZOffset;
		private DevExpress.XtraEditors.LabelControl labelUnitStr1;
		private DevExpress.XtraEditors.LabelControl labelControl2;
		private DevExpress.XtraEditors.LabelControl labelControl3;
		private DevExpress.XtraEditors.SpinEdit editXAngle;
		private DevExpress.XtraEditors.SpinEdit editYAngle;
		private DevExpress.XtraEditors.CheckEdit checkTiltedPlane;
		private DevExpress.XtraEditors.CheckEdit checkTunnelLine;
		private DevExpress.XtraEditors.CheckEdit checkCustom;
		private DevExpress.XtraEditors.SimpleButton btnImportCustom;
		private DevExpress.XtraEditors.SimpleButton btnUsePrevious;

		public ucEndPlaneControls()
		{
			InitializeComponent();
		}

		#region Properties
		[Browsable(false)]
		public bool IsDirty 
		{ 
			get{return _IsDirty;} 
			set{_IsDirty=value;}
		}

		[Browsable(false)]
		public SPTEndPlane EndPlane
		{
			get{return _EndPlane;}
			set
			{
				_EndPlane=value;
				// Refreshes the editors right away, so assigning a new end plane also updates the
				// UI.
				SetControls();
			}
		}

		[Browsable(false)]
		public BaseEntityOwner DataOwner
		{
			get{return _DataOwner;}
			set{_DataOwner=value;}
		}

		[Browsable(false)]
		public SPTTunnelScan PreviousTunnelScan 
		{
			get{return _PreviousTunnelScan;}
			set{_PreviousTunnelScan=value;	}
		}
		#endregion

		private void ucEndPlaneControls_Load(object sender, EventArgs e)
		{
			if (DesignMode) return;
			if (_EndPlane.IsFace) 
			{
				// Set before SetUIEditors runs, so that call sees the tag the editor will keep.
				editZOffset.Tag="TUNNEL_DIMENSION_NEG";				
			}
			btnUsePrevious.Visible=_EndPlane.IsFace;
			WinForms.UIEditControlsMgr.SetUIEditors(this);
			labelUnitStr1.Text="("+UnitsMgr.UnitStr(UnitType.Length)+")";
			// The coordinate fields stay null when the context is not a blast, which disables the
			// tunnel-line option and the import button.
			if (BlastContext.Context is SPTBlast)
			{
				_TunnelCoordinates=(BlastContext.Context as SPTBlast).Project.TunnelCoordinates;
				_BlastCoordinates=(BlastContext.Context as SPTBlast).BlastCoordinates;
				// The tunnel-line option is only offered when the project uses global tunnel
				// coordinates.
				checkTunnelLine.Enabled=!_TunnelCoordinates.UseLocalCoordinates;
			}
			else
			{
				checkTunnelLine.Enabled=false;
			}
			checkCustom.Enabled=SPFeatures.T2AdvancedDesign;

			UpdateEnableState();
		}

		#region Private methods

		private void SetControls()
		{
			if (_EndPlane==null) return;
			_UserSet=true;
			// UnitsMgr.Convert turns stored internal values into display units; GetControls
			// reverses this with ConvertExternal.
			editXAngle.Value=Convert.ToDecimal(UnitsMgr.Convert(_EndPlane.XAngle,UnitType.Angle));
			editYAngle.Value=Convert.ToDecimal(UnitsMgr.Convert(_EndPlane.YAngle,UnitType.Angle));
			editZOffset.Value=Convert.ToDecimal(UnitsMgr.Convert(_EndPlane.ZOffset,UnitType.Length));
			// All three options share radio group 0, so checking one clears the others; this order
			// gives Planar and TunnelLine their own options, and any other mode selects Custom.
			if (_EndPlane.EndPlaneMode==SPTEndPlane.EndPlaneModeType.Planar) checkTiltedPlane.Checked=true;
			else if (_EndPlane.EndPlaneMode==SPTEndPlane.EndPlaneModeType.TunnelLine) checkTunnelLine.Checked=true;
			else checkCustom.Checked=true;
			_UserSet=false;
		}

		private void GetControls()
		{
			_EndPlane.XAngle=UnitsMgr.ConvertExternal(Convert.ToDouble(editXAngle.Value),UnitType.Angle);
			_EndPlane.YAngle=UnitsMgr.ConvertExternal(Convert.ToDouble(editYAngle.Value),UnitType.Angle);
			_EndPlane.ZOffset=UnitsMgr.ConvertExternal(Convert.ToDouble(editZOffset.Value),UnitType.Length);
			// Writes all three numeric values together with the mode, so the end plane always
			// matches every editor, not only the one that changed.
			_EndPlane.EndPlaneMode=GetEndPlaneMode;
		}

		public SPTEndPlane.EndPlaneModeType GetEndPlaneMode 
		{
			get 
			{
				// Checks the options in a fixed order; if none is checked, the result is Custom.
				if (checkTunnelLine.Checked) return SPTEndPlane.EndPlaneModeType.TunnelLine;
				else if (checkTiltedPlane.Checked) return SPTEndPlane.EndPlaneModeType.Planar;
				else return SPTEndPlane.EndPlaneModeType.Custom;
			}
		}

		private void UpdateEnableState()
		{
			labelControl2.Enabled=checkTiltedPlane.Checked;
			labelControl3.Enabled=checkTiltedPlane.Checked;
			// The angles can only be edited in tilted-plane mode; the other modes get their shape
			// from the tunnel line or from face points.
			editXAngle.Enabled=checkTiltedPlane.Checked;
			editYAngle.Enabled=checkTiltedPlane.Checked;
			btnImportCustom.Enabled=checkCustom.Checked && SPFeatures.T2AdvancedDesign && _TunnelCoordinates!=null;
			// Using the previous face needs a blasted scan that has a face, on top of custom mode
			// and the advanced-design feature.
			btnUsePrevious.Enabled=checkCustom.Checked && SPFeatures.T2AdvancedDesign && _PreviousTunnelScan!=null && _PreviousTunnelScan.BlastedScan.Face!=null;
		}

		#endregion

		#region IucTranslationCheck Members
		public int GetNumTranslationViews()
		{
			// The control has one translation view, and ShowTranslationView has nothing to switch.
			return 1;
		}
		public void ShowTranslationView(int view)
		{
		}

		#endregion

		#region Event handlers

		private void editZOffset_EditValueChanged(object sender, EventArgs e)
		{
			if (_UserSet==true) return;
			_IsDirty=true;
			GetControls();
			// Calling DoValidate after the write runs the drill-length check in
			// editZOffset_Validating, which can show the InvalidValue error text.
			NotificationMgr.PostNotification(new NotificationEndPlaneChanged());
			(sender as SpinEdit).DoValidate();
		}

		private void editXAngle_EditValueChanged(object sender, EventArgs e)
		{
			if (_UserSet==true) return;
			_IsDirty=true;
			GetControls();
			NotificationMgr.PostNotification(new NotificationEndPlaneChanged());
		}

		private void editYAngle_EditValueChanged(object sender, EventArgs e)
		{
			if (_UserSet==true) return;
			_IsDirty=true;
			GetControls();
			NotificationMgr.PostNotification(new NotificationEndPlaneChanged());
		}

		private void editCurvature_EditValueChanged(object sender, EventArgs e)
		{
			if (_UserSet==true) return;
			_IsDirty=true;
			GetControls();
			NotificationMgr.PostNotification(new NotificationEndPlaneChanged());
		}

		private void checkSpherical_CheckedChanged(object sender, EventArgs e)
		{
			if (_UserSet==true) return;
			_IsDirty=true;
			GetControls();
			NotificationMgr.PostNotification(new NotificationEndPlaneChanged());
			UpdateEnableState();
		}

		private void checkTiltedPlane_CheckedChanged(object sender, EventArgs e)
		{
			if (_UserSet==true) return;
			_IsDirty=true;
			GetControls();
			NotificationMgr.PostNotification(new NotificationEndPlaneChanged());
			UpdateEnableState();
		}

		private void checkTunnelLine_CheckedChanged(object sender, EventArgs e)
		{
			if (_UserSet==true) return;
			_IsDirty=true;
			// Because of the radio group, this handler also runs when the option is cleared; that
			// case only copies the editors back.
			if (checkTunnelLine.Checked==true && _TunnelCoordinates!=null)
			{
				
				// calculate the x,y angles of the tunnel line to get ZOffsetMax
				T3DVector pt=new T3DVector();
				// Samples the tunnel line at the blast's distance along the line and again one Z
				// offset further on, using the same output vector for both.
				_TunnelCoordinates.GetProjectOrigin(_BlastCoordinates.DistanceAlongLine,pt,out double x1,out double y1);
				_TunnelCoordinates.GetProjectOrigin(_BlastCoordinates.DistanceAlongLine+_EndPlane.ZOffset,pt,out double x2,out double y2);


				// XAngle takes the change in y and YAngle the change in x; for example, y1 = 2.0
				// and y2 = 2.5 give XAngle = 0.5.
				_EndPlane.XAngle=y2-y1;
				_EndPlane.YAngle=x2-x1;
				_EndPlane.EndPlaneMode=SPTEndPlane.EndPlaneModeType.TunnelLine;
				// Pushes the computed values into the editors with _UserSet raised, so their
				// change handlers do not call GetControls and overwrite the computed angles.
				SetControls();
			}
			else
			{
				GetControls();
			}

			NotificationMgr.PostNotification(new NotificationEndPlaneChanged());
			UpdateEnableState();
		}

		private void checkCustom_CheckedChanged(object sender, EventArgs e)
		{
			if (_UserSet==true) return;
			_IsDirty=true;
			GetControls();
			NotificationMgr.PostNotification(new NotificationEndPlaneChanged());
			UpdateEnableState();
		}
		#endregion

		private void btnImportCustom_Click(object sender, EventArgs e)
		{
			List<T3DVector> epiPoints=new List<T3DVector>();
			// Face points are only replaced when the dialog succeeds and returns at least one
			// point; otherwise the end plane is left as it is.
			if (frmEndPlaneImportDXF.Execute(this,epiPoints) && epiPoints.Count>0) 
			{
				foreach (T3DVector point in epiPoints)
				{
					// Converts each point in place from tunnel coordinates back to the blast's
					// local frame before storing it.
					_TunnelCoordinates.InvTransformPoint(point, point);
				}

				_EndPlane.SetFacePoints(epiPoints);
				NotificationMgr.PostNotification(new NotificationEndPlaneChanged());
				_IsDirty=true;
			}
		}

		private void btnUsePrevious_Click(object sender, EventArgs e)
		{
			List<T3DVector> epiPoints=new List<T3DVector>();
			// Takes the previous scan's face in world coordinates and converts each point into the
			// local frame.
			foreach  (Tagged3DVector tagPoint in _PreviousTunnelScan.BlastedScan.Face.WorldPoints())
			{
				epiPoints.Add(_TunnelCoordinates.InvTransformPoint(tagPoint));
			}
			_EndPlane.SetFacePoints(epiPoints);
			NotificationMgr.PostNotification(new NotificationEndPlaneChanged());
		}
		private void editZOffset_Validating(object sender, CancelEventArgs e)
		{
			// Face end planes skip the drill-length limit; their editor uses the negative
			// dimension tag set in Load.
			if (_EndPlane.IsFace) return;
			// Compares in internal length units, so the limit holds whichever display unit is
			// active.
			if (UnitsMgr.ConvertExternal(Convert.ToDouble(editZOffset.Value),UnitType.Length) > BlastContext.Context.BlastHeader.MaxDrillLength) 
			{
				e.Cancel=true;
			}
		}

		private void editZOffset_InvalidValue(object sender, DevExpress.XtraEditors.Controls.InvalidValueExceptionEventArgs e)
		{
			// Supplies the message shown when the Validating handler cancels.
			e.ErrorText = strResources.stOffsetLongerThanDrillLength;
		}

		private void editZOffset_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
		{
			(sender as SpinEdit).DoValidate();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucEndPlaneControls));
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.editZOffset = new DevExpress.XtraEditors.SpinEdit();
            this.labelUnitStr1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.editXAngle = new DevExpress.XtraEditors.SpinEdit();
            this.editYAngle = new DevExpress.XtraEditors.SpinEdit();
            this.checkTiltedPlane = new DevExpress.XtraEditors.CheckEdit();
            this.checkTunnelLine = new DevExpress.XtraEditors.CheckEdit();
            this.checkCustom = new DevExpress.XtraEditors.CheckEdit();
            this.btnImportCustom = new DevExpress.XtraEditors.SimpleButton();
            this.btnUsePrevious = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.editZOffset.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editXAngle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editYAngle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkTiltedPlane.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkTunnelLine.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkCustom.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // labelControl1
            // 
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // editZOffset
            // 
            resources.ApplyResources(this.editZOffset, "editZOffset");
            this.editZOffset.Name = "editZOffset";
            this.editZOffset.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.editZOffset.Properties.DisplayFormat.FormatString = "f2";
            this.editZOffset.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.editZOffset.Properties.EditFormat.FormatString = "f2";
            this.editZOffset.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.editZOffset.Tag = "TUNNEL_DIMENSION";
            this.editZOffset.InvalidValue += new DevExpress.XtraEditors.Controls.InvalidValueExceptionEventHandler(this.editZOffset_InvalidValue);
            this.editZOffset.EditValueChanged += new System.EventHandler(this.editZOffset_EditValueChanged);
            this.editZOffset.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.editZOffset_EditValueChanging);
            this.editZOffset.Validating += new System.ComponentModel.CancelEventHandler(this.editZOffset_Validating);
            // 
            // labelUnitStr1
            // 
            resources.ApplyResources(this.labelUnitStr1, "labelUnitStr1");
            this.labelUnitStr1.Name = "labelUnitStr1";
            // 
            // labelControl2
            // 
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // labelControl3
            // 
            resources.ApplyResources(this.labelControl3, "labelControl3");
            this.labelControl3.Name = "labelControl3";
            // 
            // editXAngle
            // 
            resources.ApplyResources(this.editXAngle, "editXAngle");
            this.editXAngle.Name = "editXAngle";
            this.editXAngle.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.editXAngle.Tag = "TUN_HOLE_ANGLE_NEG";
            this.editXAngle.EditValueChanged += new System.EventHandler(this.editXAngle_EditValueChanged);
            // 
            // editYAngle
            // 
            resources.ApplyResources(this.editYAngle, "editYAngle");
            this.editYAngle.Name = "editYAngle";
            this.editYAngle.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.editYAngle.Tag = "TUN_HOLE_ANGLE_NEG";
            this.editYAngle.EditValueChanged += new System.EventHandler(this.editYAngle_EditValueChanged);
            // 
            // checkTiltedPlane
            // 
            resources.ApplyResources(this.checkTiltedPlane, "checkTiltedPlane");
            this.checkTiltedPlane.Name = "checkTiltedPlane";
            this.checkTiltedPlane.Properties.Caption = resources.GetString("checkTiltedPlane.Properties.Caption");
            this.checkTiltedPlane.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.checkTiltedPlane.Properties.RadioGroupIndex = 0;
            this.checkTiltedPlane.CheckedChanged += new System.EventHandler(this.checkTiltedPlane_CheckedChanged);
            // 
            // checkTunnelLine
            // 
            resources.ApplyResources(this.checkTunnelLine, "checkTunnelLine");
            this.checkTunnelLine.Name = "checkTunnelLine";
            this.checkTunnelLine.Properties.Caption = resources.GetString("checkTunnelLine.Properties.Caption");
            this.checkTunnelLine.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.checkTunnelLine.Properties.RadioGroupIndex = 0;
            this.checkTunnelLine.TabStop = false;
            this.checkTunnelLine.CheckedChanged += new System.EventHandler(this.checkTunnelLine_CheckedChanged);
            // 
            // checkCustom
            // 
            resources.ApplyResources(this.checkCustom, "checkCustom");
            this.checkCustom.Name = "checkCustom";
            this.checkCustom.Properties.Caption = resources.GetString("checkCustom.Properties.Caption");
            this.checkCustom.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.checkCustom.Properties.RadioGroupIndex = 0;
            this.checkCustom.TabStop = false;
            this.checkCustom.CheckedChanged += new System.EventHandler(this.checkCustom_CheckedChanged);
            // 
            // btnImportCustom
            // 
            resources.ApplyResources(this.btnImportCustom, "btnImportCustom");
            this.btnImportCustom.Name = "btnImportCustom";
            this.btnImportCustom.Click += new System.EventHandler(this.btnImportCustom_Click);
            // 
            // btnUsePrevious
            // 
            resources.ApplyResources(this.btnUsePrevious, "btnUsePrevious");
            this.btnUsePrevious.Name = "btnUsePrevious";
            this.btnUsePrevious.Click += new System.EventHandler(this.btnUsePrevious_Click);
            // 
            // ucEndPlaneControls
            // 
            this.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("ucEndPlaneControls.Appearance.BackColor")));
            this.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnUsePrevious);
            this.Controls.Add(this.btnImportCustom);
            this.Controls.Add(this.checkCustom);
            this.Controls.Add(this.checkTunnelLine);
            this.Controls.Add(this.checkTiltedPlane);
            this.Controls.Add(this.editYAngle);
            this.Controls.Add(this.editXAngle);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.labelUnitStr1);
            this.Controls.Add(this.editZOffset);
            this.Controls.Add(this.labelControl1);
            this.Name = "ucEndPlaneControls";
            this.Load += new System.EventHandler(this.ucEndPlaneControls_Load);
            ((System.ComponentModel.ISupportInitialize)(this.editZOffset.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editXAngle.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editYAngle.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkTiltedPlane.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkTunnelLine.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkCustom.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}	

}
