using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using Calnoza.WinForms.Properties;

namespace Calnoza.WinForms.WinControls
{
	/// <summary>
	/// Fixed formats with "f" and SignificantDigits decimal places; Floating uses "g" with that
	/// many significant digits.
	/// </summary>
	public enum EditFloatFormat { Fixed, Floating }
	///<summary>A control that implements a floating point edit command with validation.</summary>
	public class EditFloat : TextBox
	{
		/// <summary>
		/// Number of significant digits to be displayed.
		/// </summary>
		[Description("Number of significant digits to be displayed.")]
		[Category("Appearance")]
		[DefaultValue(6)]
		public int SignificantDigits { 
			get {
				return _SignifFigures;
			}
			set {
				_SignifFigures = value;
			}
		}
		/// <summary>
		/// Number format for fixed decimal places or general floating format.
		/// </summary>
		[Description("Number format for fixed decimal places or general floating format.")]
		[Category("Appearance")]
		[DefaultValue(EditFloatFormat.Floating)]
		public EditFloatFormat NumberFormat { 
			get {
				return _Format;
			}
			set {
				_Format = value;
			}
		}
		/// <summary>
		/// Allow nulls prevent empty boxes from being considered invalid. NullableFloatValue will return null in this case.
		/// </summary>
		[Description("Allow nulls prevent empty boxes from being considered invalid. NullableFloatValue will return null in this case.")]
		[Category("Behavior")]
		[DefaultValue(false)]
		public bool AllowNulls {
			get {
				return _AllowNulls;
			}
			set {
				_AllowNulls = value;
			}
		}
		/// <summary>
		/// Set the background color when the control fails validation.
		/// </summary>
		[Description("Background color for controls that fail validation. This is not shown when a ErroProvider is used.")]
		[Category("Appearance")]
		[DefaultValue(typeof(System.Drawing.Color), "White")]
		public Color ErrorBackground {
			get {
				return _ErrorBackgrd;
			}
			set {
				_ErrorBackgrd = value;
			}
		}
		/// <summary>
		/// Assign a ErrorProvider component to the control. If not assigned a message box is used.
		/// </summary>
		[Description("Assign ErrorProvider to the control.")]
		[Category("Behavior")]
		[DefaultValue(null)]
		public System.Windows.Forms.ErrorProvider ErrorProvider {
			get {
				return _ErrorProvider;
			}
			set {
				_ErrorProvider = value;
			}
		}
		/// <summary>
		/// Access value as a floating point double.
		/// </summary>
		[Description("Access value as a float (double).")]
		[Category("Data")]
		[DefaultValue(0.0)]
		public double FloatValue { 
			// Text that does not parse gives 0, not an error, so 0 alone cannot tell a bad entry
			// from a real zero.
			get {
				double value = 0;
				Double.TryParse(this.Text.Trim(), out value);
				return value;
			}
			// Example with 6 digits: 3.14159 shows as "3.14159" under Floating and "3.141590"
			// under Fixed.
			set {
				if (NumberFormat == EditFloatFormat.Floating)
					Text = value.ToString("g" + SignificantDigits.ToString());
				else
					Text = value.ToString("f" + SignificantDigits.ToString());
			}
		}
		/// <summary>
		/// Access value as a nullable floating point double. Returns null if box is empty.
		/// </summary>
		[Description("Access value as a nullable float (double).")]
		[Category("Data")]
		[DefaultValue(null)]
		public double? NullableFloatValue { 
			// Whitespace-only text counts as empty and gives null even when AllowNulls is false.
			get {
				if (Text.Trim() == "")
					return null;
				return new double?(FloatValue);
			}
			set {
				if (!value.HasValue)
					Text = "";
				else
					FloatValue = (double)value.Value;
			}
		}
		/// <summary>
		/// Maximum floating point value.
		/// </summary>
		[Description("Maximum floating point value.")]
		[Category("Behavior")]
		[DefaultValue(double.MaxValue)]
		public double MaxValue { 
			get {
				return _MaxValue;
			}
			set {
				_MaxValue = value;
			}
		}
		/// <summary>
		/// Minimum floating point value.
		/// </summary>
		[Description("Minimum floating point value.")]
		[Category("Behavior")]
		[DefaultValue(double.MinValue)]
		public double MinValue { 
			get {
				return _MinValue;
			}
			set {
				_MinValue = value;
			}
		}

		Color? _SaveBackground = null;

		int _SignifFigures = 6;
		
		ErrorProvider _ErrorProvider = null;
		bool _AllowNulls = false;
		EditFloatFormat _Format = EditFloatFormat.Floating;
		Color _ErrorBackgrd = Color.White;
		double _MaxValue = Double.MaxValue;
		/// <summary>
		/// -Double.MaxValue equals double.MinValue, the most negative finite double, so this
		/// matches the designer default.
		/// </summary>
		double _MinValue = -Double.MaxValue;

        private System.ComponentModel.IContainer components = null;

		///<summary>Create the control.</summary>
		public EditFloat()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

        /// <summary>
        /// Perform validation of entered text.
        /// </summary>
        /// <returns></returns>
        public bool Validate()
        {
            // Runs the same check as losing focus, including the error display and, without an
            // ErrorProvider, the message box; returns false if rejected.
            CancelEventArgs e = new CancelEventArgs();
            OnValidating(e);
            return !e.Cancel;
        }

        /// <summary>
        /// Clear error indication when user starts to modify edit text.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Any key press restores the saved background; an ErrorProvider message stays until
            // the next validation.
            if (_SaveBackground.HasValue)
            {
                BackColor = _SaveBackground.Value;
                _SaveBackground = null;
            }
            base.OnKeyPress(e);
        }

		/// <summary>
		/// Perform validation on the Control and set the background to the error background if 
		/// validation fails.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnValidating(CancelEventArgs e)
		{
            // Earlier error marks are cleared first, so each pass leaves at most the one error
            // found now.
            ClearErrorIndications();
			if (Text.Trim() == "") {
				if (_AllowNulls)
					base.OnValidating(e);
				else {
					ShowInvalid(StrResources.stNullNotAllowed);
					e.Cancel = true;
				}					
			} else {
				double value;
				if ( ! Double.TryParse(Text, out value) ) {
					ShowInvalid(StrResources.stInvldErrorMsg);
                    e.Cancel = true;					
				} else if (value > MaxValue || value < MinValue) {
					ShowInvalid(string.Format(StrResources.stRangeCheckMsg, MinValue, MaxValue));
                    e.Cancel = true;					
				} else {
					// Accepted text is rewritten in the display format, so with 6 digits
					// "1.234567891" becomes "1.23457" and later reads return that rounded value.
					FloatValue = value;
					base.OnValidating(e);
				}				
			}
		}
			
        private void ClearErrorIndications()
        {
            if (_ErrorProvider != null)
                _ErrorProvider.SetError(this, "");
            else
            {
                if (_SaveBackground.HasValue)
                {
                    BackColor = _SaveBackground.Value;
                    _SaveBackground = null;
                }
            }
        }

        private void ShowInvalid(string errorMsg)
        {
            if (_ErrorProvider != null)
                _ErrorProvider.SetError(this, errorMsg);
            else
            {
                // The colour is saved before painting the error so a key press or the next
                // validation can put it back; clearing ran first, so this is never the error
                // colour.
                _SaveBackground = this.BackColor;
                BackColor = _ErrorBackgrd;
                MessageBoxEnh.Show(errorMsg, StrResources.stErrorCaption,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            // Selects the whole entry so the user can type over the bad value at once.
            SelectAll();
        }

		///<summary>Draw the control.</summary>
		protected override void OnPaint(PaintEventArgs pe)
		{
			base.OnPaint(pe);
		}

		///<summary>Clean up any resources being used.</summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
