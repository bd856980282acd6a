/*
 * Wraps a ComboBoxEdit whose text cannot be typed, with an overlay label that is visible while
 * Mixed is true. Clicking the label clears Mixed. Selection changes are passed on as ValueChanged,
 * with the inner combo as the sender. The resize handler runs on Load and on every Resize.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Galmevo.WinForms
{
	/// <summary>
	/// Summary description for ucGroupComboEdit.
	/// </summary>
	public class ucGroupComboEdit : DevExpress.XtraEditors.XtraUserControl
	{

		private bool _Mixed = false;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private System.ComponentModel.IContainer components = null;
		public DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit;

		[System.ComponentModel.Browsable(true)]
		public event EventHandler ValueChanged;

		public bool Mixed { get {return _Mixed;} set{ SetMixed( value);}}

		//-----------------------------------------------------

		/// <summary> Constructor </summary>
		public ucGroupComboEdit ()
		{
			// This call is required by the Windows.Forms Designer
			InitializeComponent();
		}

		//-----------------------------------------------------

		/// <summary> Rearranges controls to fit new size of contol </summary>
		private void GroupComboEdit_Resize( object sender, EventArgs e)
		{
			// The label is inset by 4 px across and the combo by 2 px. For example, a 120×22
			// control gives a 116×20 label and a 118×20 combo.
			labelControl1.Width = Width - 4;
			labelControl1.Height = Height - 2;
			comboBoxEdit.Width = Width - 2;
			comboBoxEdit.Height = Height - 2;
		}

		private void SetMixed( bool mixed)
		{
			_Mixed = mixed;
			// The label is added to Controls before the combo, so when it is visible it sits in
			// front of the combo and hides its value.
			labelControl1.Visible = mixed;
		}

		private void labelControl1_MouseClick(object sender, MouseEventArgs e)
		{
			SetMixed( false);
		}

		//-----------------------------------------------------

		private void GroupComboEdit_Load(object sender, EventArgs e)
		{
			GroupComboEdit_Resize( sender, e);
		}

		private void comboBoxEdit_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Handlers receive comboBoxEdit as the sender, not this control.
			if( ValueChanged != null)
				ValueChanged( sender, e);
		}

		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucGroupComboEdit));
            comboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            labelControl1 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)comboBoxEdit.Properties).BeginInit();
            SuspendLayout();
            //
            // comboBoxEdit
            //
            resources.ApplyResources(comboBoxEdit, "comboBoxEdit");
            comboBoxEdit.Name = "comboBoxEdit";
            comboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEdit.Properties.Buttons")))) });
            comboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            comboBoxEdit.SelectedIndexChanged += new EventHandler(comboBoxEdit_SelectedIndexChanged);
            //
            // labelControl1
            //
            labelControl1.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Italic);
            labelControl1.Appearance.Options.UseFont = true;
            labelControl1.Appearance.Options.UseTextOptions = true;
            labelControl1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            labelControl1.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(labelControl1, "labelControl1");
            labelControl1.Name = "labelControl1";
            labelControl1.MouseClick += new MouseEventHandler(labelControl1_MouseClick);
            //
            // GroupComboEdit
            //
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(labelControl1);
            Controls.Add(comboBoxEdit);
            Name = "ucGroupComboEdit";
            Load += new EventHandler(GroupComboEdit_Load);
            Resize += new EventHandler(GroupComboEdit_Resize);
            ((System.ComponentModel.ISupportInitialize)comboBoxEdit.Properties).EndInit();
            ResumeLayout(false);
        }
		#endregion
	}
}
