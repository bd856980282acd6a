/*
 * Wraps a check box with a label laid over it that marks a mixed state. Setting Mixed shows or
 * hides the label, and clicking the label clears the flag. Value reads and writes the check box,
 * and its edit-value changes are forwarded through ValueChanged with the inner editor as sender.
 * Load and Resize size both children to the control's own size minus a small margin.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;

namespace Galmevo.WinForms
{
	public class ucCheckEdit : DevExpress.XtraEditors.XtraUserControl
	{
		private bool _Mixed;
		private object _Tag;

		private IContainer components;
		private LabelControl labelControl1;
		private CheckEdit checkEdit1;

		public bool Mixed
		{
			get { return _Mixed; }
			set { SetMixed(value); }
		}

		/// <summary>
		/// Hides the base Tag and copies the value onto the inner check box, which is the sender
		/// ValueChanged handlers receive.
		/// </summary>
		public new object Tag
		{
			get { return _Tag; }
			set
			{
				_Tag = value;
				checkEdit1.Tag = value;
			}
		}

		[Browsable(true)]
		public event EventHandler ValueChanged;

		public bool Value
		{
			get { return checkEdit1.Checked; }
			set { checkEdit1.Checked = value; }
		}

		public ucCheckEdit()
		{
			InitializeComponent();
		}

		private void GroupEdit_Resize(object sender, EventArgs e)
		{
			labelControl1.Width = Width - 4;
			labelControl1.Height = Height - 2;

			checkEdit1.Width = Width - 2;
			checkEdit1.Height = Height - 2;
		}

		private void SetMixed(bool mixed)
		{
			_Mixed = mixed;
			labelControl1.Visible = mixed;
		}

		/// <summary>
		/// Only the mixed flag is cleared; the checked value stays as it was.
		/// </summary>
		private void labelControl1_MouseClick(object sender, MouseEventArgs e)
		{
			SetMixed(false);
		}

		private void GroupEdit_Load(object sender, EventArgs e)
		{
			GroupEdit_Resize(sender, e);
		}

		private void EditValueChanged(object sender, EventArgs e)
		{
			ValueChanged?.Invoke(sender, e);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ucCheckEdit));
			labelControl1 = new LabelControl();
			checkEdit1 = new CheckEdit();
			((ISupportInitialize)checkEdit1.Properties).BeginInit();
			SuspendLayout();
			// 
			// labelControl1
			// 
			labelControl1.Appearance.Font = (Font)resources.GetObject("labelControl1.Appearance.Font");
			labelControl1.Appearance.Options.UseFont = true;
			labelControl1.Appearance.Options.UseTextOptions = true;
			labelControl1.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
			labelControl1.Appearance.TextOptions.VAlignment = VertAlignment.Center;
			resources.ApplyResources(labelControl1, "labelControl1");
			labelControl1.Name = "labelControl1";
			labelControl1.MouseClick += new MouseEventHandler(labelControl1_MouseClick);
			// 
			// checkEdit1
			// 
			resources.ApplyResources(checkEdit1, "checkEdit1");
			checkEdit1.Name = "checkEdit1";
			checkEdit1.Properties.Caption = resources.GetString("checkEdit1.Properties.Caption");
			checkEdit1.Properties.GlyphAlignment = (HorzAlignment)resources.GetObject("checkEdit1.Properties.GlyphAlignment");
			checkEdit1.EditValueChanged += new EventHandler(EditValueChanged);
			// 
			// ucCheckEdit
			// 
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(labelControl1);
			Controls.Add(checkEdit1);
			Name = "ucCheckEdit";
			Load += new EventHandler(GroupEdit_Load);
			Resize += new EventHandler(GroupEdit_Resize);
			((ISupportInitialize)checkEdit1.Properties).EndInit();
			ResumeLayout(false);
		}
	}
}
