/*
 * Wraps a TextEdit with an overlay label that is visible while Mixed is true; clicking the label
 * clears Mixed. Value reads the editor's EditValue as a double and writes a double back. Tag is
 * copied to the inner editor. Entering the field selects all of its text. Edit-value changes are
 * passed on as ValueChanged.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Galmevo.WinForms
{
	/// <summary>
	/// Summary description for ucGroupEdit.
	/// </summary>
	public class ucGroupEdit : DevExpress.XtraEditors.XtraUserControl
	{

        private DevExpress.XtraEditors.LabelControl labelControl1;
        private System.ComponentModel.IContainer components = null;
        public DevExpress.XtraEditors.TextEdit textEdit;

        private bool _Mixed = false;
		private object _Tag = null;

		[System.ComponentModel.Browsable(true)]
		public event EventHandler ValueChanged;

        //-----------------------------------------------------

        public bool Mixed
        {
            get { return _Mixed; }
            set { SetMixed(value); }
        }

        /// <summary>
        /// Keeps its own value and also copies it to textEdit, so a ValueChanged handler can read
        /// it from the sender, which is textEdit.
        /// </summary>
        public object Tag
        {
            get { return _Tag; }
            set
            {
                _Tag = value;
                textEdit.Tag = value;
            }
        }
        public double Value
        {
            get
            {
                // A null EditValue gives 0, and text that cannot be parsed also gives 0 through
                // the FormatException catch. Other conversion exceptions are not caught.
                try { return Convert.ToDouble(textEdit.EditValue); }
                catch (FormatException) { return 0; }
            }

            set { textEdit.EditValue = value; }
        }

        //-----------------------------------------------------

        /// <summary> Constructor </summary>
        public ucGroupEdit()
        {
            // This call is required by the Windows.Forms Designer
            InitializeComponent();
        }

        //-----------------------------------------------------

        private void GroupEdit_Resize( object sender, EventArgs e)
		{
			// The label is 2 px narrower than the editor; both are 2 px shorter than the control.
			labelControl1.Width = Width - 4;
			labelControl1.Height = Height - 2;
			textEdit.Width = Width - 2;
			textEdit.Height = Height - 2;
		}

		private void SetMixed( bool mixed)
		{
			_Mixed = mixed;
			// The label is added in front of textEdit, so when it is visible it covers the edited
			// text.
			labelControl1.Visible = mixed;
		}

		private void labelControl1_MouseClick(object sender, MouseEventArgs e)
		{
			SetMixed( false);
		}

		//-----------------------------------------------------

		private void GroupEdit_Load(object sender, EventArgs e)
		{
			GroupEdit_Resize( sender, e);
		}

		private void EditValueChanged(object sender, EventArgs e)
		{
            ValueChanged?.Invoke(sender, e);
        }

		private void textEdit_Enter(object sender, EventArgs e)
		{
            // Selects the whole text, so typing replaces the old value.
            textEdit.SelectAll();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucGroupEdit));
            textEdit = new DevExpress.XtraEditors.TextEdit();
            labelControl1 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)textEdit.Properties).BeginInit();
            SuspendLayout();
            //
            // textEdit
            //
            resources.ApplyResources(textEdit, "textEdit");
            textEdit.Name = "textEdit";
            textEdit.EditValueChanged += new EventHandler(EditValueChanged);
            textEdit.Enter += new EventHandler(textEdit_Enter);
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
            // GroupEdit
            //
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(labelControl1);
            Controls.Add(textEdit);
            Name = "ucGroupEdit";
            Load += new EventHandler(GroupEdit_Load);
            Resize += new EventHandler(GroupEdit_Resize);
            ((System.ComponentModel.ISupportInitialize)textEdit.Properties).EndInit();
            ResumeLayout(false);
        }
		#endregion
	}
}
