/*
 * Pairs a color editor with a label laid over it that marks a mixed state. Mixed shows or hides
 * the label, and a click on it clears the flag. Value reads and writes the editor's color, and
 * editor changes are re-raised as ValueChanged with the editor as sender. ColorEdit_Resize sizes
 * the children from the control's size; here it runs from Load, not on Resize.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace Galmevo.WinForms
{
	public class ucColorEdit : DevExpress.XtraEditors.XtraUserControl
	{
		private bool _Mixed;
		private object _Tag;

		private IContainer components;
		private ColorEdit colorEdit1;
		private LabelControl labelControl1;

		public bool Mixed
		{
			get { return _Mixed; }
			set { SetMixed(value); }
		}

		/// <summary>
		/// Hides the base Tag and mirrors it onto the color editor, so handlers get it from the
		/// sender.
		/// </summary>
		public new object Tag
		{
			get { return _Tag; }
			set
			{
				_Tag = value;
				colorEdit1.Tag = value;
			}
		}

		[Browsable(true)]
		public event EventHandler ValueChanged;

		public Color Value
		{
			get { return colorEdit1.Color; }
			set { colorEdit1.Color = value; }
		}

		public ucColorEdit()
		{
			InitializeComponent();
		}

		private void ColorEdit_Resize(object sender, EventArgs e)
		{
			labelControl1.Width = Width - 4;
			labelControl1.Height = Height - 2;

			colorEdit1.Width = Width - 3;
			colorEdit1.Height = Height - 2;
		}

		private void SetMixed(bool mixed)
		{
			_Mixed = mixed;
			labelControl1.Visible = mixed;
		}

		/// <summary>
		/// The chosen color is untouched; only the mixed flag and label are cleared.
		/// </summary>
		private void labelControl1_MouseClick(object sender, MouseEventArgs e)
		{
			SetMixed(false);
		}

		private void ColorEdit_Load(object sender, EventArgs e)
		{
			ColorEdit_Resize(sender, e);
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
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ucColorEdit));
			colorEdit1 = new ColorEdit();
			labelControl1 = new LabelControl();
			((ISupportInitialize)colorEdit1.Properties).BeginInit();
			SuspendLayout();
			// 
			// colorEdit1
			// 
			resources.ApplyResources(colorEdit1, "colorEdit1");
			colorEdit1.Name = "colorEdit1";
			colorEdit1.Properties.Buttons.AddRange(new EditorButton[] {
				new EditorButton((ButtonPredefines)resources.GetObject("colorEdit1.Properties.Buttons"))});
			colorEdit1.EditValueChanged += new EventHandler(EditValueChanged);
			// 
			// labelControl1
			// 
			labelControl1.Appearance.Font = (Font)resources.GetObject("labelControl1.Appearance.Font");
			labelControl1.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
			labelControl1.Appearance.TextOptions.VAlignment = VertAlignment.Center;
			resources.ApplyResources(labelControl1, "labelControl1");
			labelControl1.Name = "labelControl1";
			labelControl1.MouseClick += new MouseEventHandler(labelControl1_MouseClick);
			// 
			// ucColorEdit
			// 
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(labelControl1);
			Controls.Add(colorEdit1);
			Name = "ucColorEdit";
			Load += new EventHandler(ColorEdit_Load);
			((ISupportInitialize)colorEdit1.Properties).EndInit();
			ResumeLayout(false);
		}
	}
}
