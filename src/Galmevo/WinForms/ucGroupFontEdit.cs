/*
 * Wraps a FontEdit with an italic overlay label that is visible while Mixed is true and hidden by
 * clicking it. The control raises no change event of its own. Callers work with the editor
 * directly through the public fontEdit field. Load and Resize both run the same layout handler to
 * size the label and editor.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Galmevo.WinForms
{
	/// <summary>
	/// User control for tx fonts
	/// </summary>
	public class ucGroupFontEdit : XtraUserControl
	{
        private System.ComponentModel.IContainer components;
        private LabelControl labelControl1;

        public FontEdit fontEdit;

		private bool _Mixed = false;

        //-----------------------------------------------------

        public bool Mixed
        {
            get { return _Mixed; }
            set { SetMixed(value); }
        }

        //-----------------------------------------------------

        /// <summary> Constructor </summary>
        public ucGroupFontEdit()
        {
            // This call is required by the Windows.Forms Designer
            InitializeComponent();
        }

        //-----------------------------------------------------

        /// <summary> Rearranges controls to fit new size of contol </summary>
        private void GroupComboEdit_Resize( object sender, EventArgs e)
		{
			// The label is inset by 4 px across and the font editor by 2 px; both heights are 2 px
			// less than the control.
			labelControl1.Width = Width - 4;
			labelControl1.Height = Height - 2;
			fontEdit.Width = Width - 2;
			fontEdit.Height = Height - 2;
		}

		private void SetMixed( bool mixed)
		{
			_Mixed = mixed;
			// The label is added to Controls first, so when it is visible it sits in front of
			// fontEdit.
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

		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing)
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucGroupFontEdit));
            labelControl1 = new LabelControl();
            fontEdit = new FontEdit();
            ((System.ComponentModel.ISupportInitialize)fontEdit.Properties).BeginInit();
            SuspendLayout();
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
            // fontEdit
            //
            resources.ApplyResources(fontEdit, "fontEdit");
            fontEdit.Name = "fontEdit";
            fontEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("fontEdit.Properties.Buttons")))) });
            //
            // ucGroupFontEdit
            //
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(labelControl1);
            Controls.Add(fontEdit);
            Name = "ucGroupFontEdit";
            Load += new EventHandler(GroupComboEdit_Load);
            Resize += new EventHandler(GroupComboEdit_Resize);
            ((System.ComponentModel.ISupportInitialize)fontEdit.Properties).EndInit();
            ResumeLayout(false);
        }
		#endregion
	}
}
