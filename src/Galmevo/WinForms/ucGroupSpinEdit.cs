/*
 * Wraps a SpinEdit with a Mixed overlay label, optional null input and typed value properties.
 * Each setter passes the number through UnitsMgr.Convert, and each getter passes the spinner's
 * value back through UnitsMgr.ConvertExternal; the UnitType chooses the conversion. DirectValue
 * skips conversion. ValueChanged is raised when the spinner's value changes and when the Mixed
 * label is clicked. Nullable must be set to true before a null can be stored, either through
 * SetNullValue or a Nullable… property.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using QuateLio;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;

namespace Galmevo.WinForms
{
    /// <summary>
    /// Summary description for ucGroupSpinEdit.
    /// </summary>
    public class ucGroupSpinEdit : DevExpress.XtraEditors.XtraUserControl
    {
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        public DevExpress.XtraEditors.SpinEdit spinEdit;

        private bool _Mixed = false;
        private object _Tag = null;
        private bool _Nullable = false;

        [System.ComponentModel.Browsable(true)]
        public event EventHandler ValueChanged;

        //-----------------------------------------------------

        public bool Mixed { get { return _Mixed; } set { SetMixed(value); } }
        public object Tag { get { return _Tag; } set { SetTag(value); } }
        public bool Nullable { get { return _Nullable; } set { SetNullable(value); } }
        /// <summary>
        /// Reads and writes the spinner's decimal directly, with no unit conversion. A NaN or
        /// out-of-range double makes the decimal cast throw OverflowException.
        /// </summary>
        public double DirectValue { get { return (double)spinEdit.Value; } set { spinEdit.Value = (decimal)value; } }

        public bool ReadOnly
        {
            get { return spinEdit.Properties.ReadOnly; }
            set
            {
                spinEdit.Properties.ReadOnly = value;
                // A disabled label does not receive mouse clicks, so Mixed cannot be cleared by
                // clicking while the control is read-only.
                labelControl1.Enabled = !value; 
            }
        }


        public double Value
        {
            // The getter converts with ConvertExternal and the setter with Convert, both using
            // UnitType.Length. The same pairing is repeated below for the other unit types.
            get { return UnitsMgr.ConvertExternal((double)spinEdit.Value, UnitType.Length); }
            set { spinEdit.Value = (decimal)UnitsMgr.Convert(value, UnitType.Length); }
        }

        public double AngleValue
        {
            get { return UnitsMgr.ConvertExternal((double)spinEdit.Value, UnitType.Angle); }
            set { spinEdit.Value = (decimal)UnitsMgr.Convert(value, UnitType.Angle); }
        }
        public double DiaValue
        {
            get { return UnitsMgr.ConvertExternal((double)spinEdit.Value, UnitType.Diameter); }
            set { spinEdit.Value = (decimal)UnitsMgr.Convert(value, UnitType.Diameter); }
        }

        public double? NullableAngleValue
        {
            get
            {
                // A null EditValue maps to null before any conversion, so the (double) cast of
                // Value is never reached for an empty spinner.
                if (spinEdit.EditValue == null) return null;
                return UnitsMgr.ConvertExternal((double)spinEdit.Value, UnitType.Angle);
            }
            set
            {
                // Setting null goes through SetNullValue, which does nothing unless Nullable is
                // true, so the old number stays. A non-null value uses the nullable Convert
                // overload and unwraps its result.
                if (!value.HasValue)
                    SetNullValue();
                else
                    spinEdit.Value = (decimal)UnitsMgr.Convert(value, UnitType.Angle).Value;
            }
        }
        public double? NullableBearingValue
        {
            get
            {
                if (spinEdit.EditValue == null) return null;
                return UnitsMgr.ConvertExternal((double)spinEdit.Value, UnitType.Bearing);
            }
            set
            {
                if (!value.HasValue)
                    SetNullValue();
                else
                    spinEdit.Value = (decimal)UnitsMgr.Convert(value, UnitType.Bearing).Value;
            }
        }

        public double? NullableDrillAngleValue
        {
            get
            {
                if (spinEdit.EditValue == null) return null;
                return UnitsMgr.ConvertExternal((double)spinEdit.Value, UnitType.DrillAngle);
            }
            set
            {
                if (!value.HasValue)
                {
                    SetNullValue();
                }
                else
                {
                    spinEdit.Value = (decimal)UnitsMgr.Convert(value, UnitType.DrillAngle).Value;
                }
            }
        }
        public double? NullableDiaValue
        {
            get
            {
                if (spinEdit.EditValue == null) return null;
                return UnitsMgr.ConvertExternal((double)spinEdit.Value, UnitType.Diameter);
            }
            set
            {
                if (!value.HasValue)
                    SetNullValue();
                else
                    spinEdit.Value = (decimal)UnitsMgr.Convert(value, UnitType.Diameter).Value;
            }
        }

        public double? NullableTempValue
        {
            get
            {
                if (spinEdit.EditValue == null) return null;
                return UnitsMgr.ConvertExternal((double)spinEdit.Value, UnitType.Temperature);
            }
            set
            {
                if (!value.HasValue)
                    SetNullValue();
                else
                    spinEdit.Value = (decimal)UnitsMgr.Convert(value, UnitType.Temperature).Value;
            }
        }

        public double? NullableEnergyValue
        {
            get
            {
                if (spinEdit.EditValue == null) return null;
                return UnitsMgr.ConvertExternal((double)spinEdit.Value, UnitType.EnergyFactor);
            }
            set
            {
                if (!value.HasValue)
                    SetNullValue();
                else
                    spinEdit.Value = (decimal)UnitsMgr.Convert(value, UnitType.EnergyFactor).Value;
            }
        }

        public double? NullableValue
        {
            get
            {
                if (spinEdit.EditValue == null) return null;
                return UnitsMgr.ConvertExternal((double)spinEdit.Value, UnitType.Length);
            }
            set
            {
                if (!value.HasValue)
                    SetNullValue();
                else
                    spinEdit.Value = (decimal)UnitsMgr.Convert(value, UnitType.Length).Value;
            }
        }

        public double DrillAngleValue
        {
            get { return UnitsMgr.ConvertExternal((double)spinEdit.Value, UnitType.DrillAngle); }
            set { spinEdit.Value = (decimal)UnitsMgr.Convert(value, UnitType.DrillAngle); }
        }

        /// <summary>
        /// Is false whenever Nullable is off, even if EditValue happens to be null.
        /// </summary>
        public bool IsNull => _Nullable && spinEdit.EditValue == null;

        //-----------------------------------------------------

        /// <summary> Constructor </summary>
        public ucGroupSpinEdit ()
		{
			// This call is required by the Windows.Forms Designer
			InitializeComponent();
		}

		//-----------------------------------------------------

		private void GroupSpinEdit_Resize( object sender, EventArgs e)
		{
			// The label is 2 px narrower than the spinner; both are 2 px shorter than the control.
			labelControl1.Width = Width - 4;
			labelControl1.Height = Height - 2;
			spinEdit.Width = Width - 2;
			spinEdit.Height = Height - 2;
		}

		private void SetMixed( bool mixed)
		{
			_Mixed = mixed;
			labelControl1.Visible = mixed;
		}

		private void SetNullable( bool nullable)
		{
			_Nullable = nullable;
			// Passes the flag to the DevExpress editor as a DefaultBoolean, so the spinner itself
			// accepts or rejects an empty entry.
			spinEdit.Properties.AllowNullInput = nullable ? DefaultBoolean.True: DefaultBoolean.False;
		}

		private void SetTag( object tag)
		{
			_Tag = tag;
			// Copies the tag onto spinEdit, so a handler that receives spinEdit as the sender can
			// read it.
			spinEdit.Tag = tag;
		}

		private void labelControl1_MouseClick(object sender, MouseEventArgs e)
		{
			SetMixed( false);
            // Here the sender is the label and the arguments are MouseEventArgs. From
            // EditValueChanged the sender is spinEdit, so handlers should not assume one sender
            // type.
            ValueChanged?.Invoke(sender, e);
        }

		//-----------------------------------------------------

		private void GroupSpinEdit_Load(object sender, EventArgs e)
		{
			GroupSpinEdit_Resize( sender, e);
		}

		private void EditValueChanged(object sender, EventArgs e)
		{
            ValueChanged?.Invoke(sender, e);
        }

		public void SetNullValue()
		{
			// On a non-nullable control the call is ignored and the current value is kept.
			if( !_Nullable)
				return;
			// Mixed is cleared first, so the overlay does not hide the now-empty spinner.
			SetMixed( false);
			// If the value changes, the editor raises EditValueChanged, which passes it on as
			// ValueChanged.
			spinEdit.EditValue = null;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucGroupSpinEdit));
            spinEdit = new DevExpress.XtraEditors.SpinEdit();
            labelControl1 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)spinEdit.Properties).BeginInit();
            SuspendLayout();
            //
            // spinEdit
            //
            resources.ApplyResources(spinEdit, "spinEdit");
            spinEdit.Name = "spinEdit";
            spinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
            spinEdit.EditValueChanged += new EventHandler(EditValueChanged);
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
            // ucGroupSpinEdit
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(labelControl1);
            Controls.Add(spinEdit);
            Name = "ucGroupSpinEdit";
            Load += new EventHandler(GroupSpinEdit_Load);
            Resize += new EventHandler(GroupSpinEdit_Resize);
            ((System.ComponentModel.ISupportInitialize)spinEdit.Properties).EndInit();
            ResumeLayout(false);
        }
        #endregion

    }
}
