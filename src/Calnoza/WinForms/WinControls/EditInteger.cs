using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using Calnoza.WinForms.Properties;

namespace Calnoza.WinForms.WinControls
{
	/// <summary>
	/// Control that implements a integer edit command with validation.
	/// </summary>
	public class EditInteger : TextBox
	{
		/// <summary>
		/// Allow nulls prevent empty boxes from being considered invalid. NullableIntegerValue will return null in this case.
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
		/// Background color for controls that fail validation. This is not shown when a ErroProvider is used.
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
		/// Assign ErrorProvider to the control.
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
		/// Access value as a integer (Int64).
		/// </summary>
		[Description("Access value as a integer (Int64).")]
		[Category("Data")]
		[DefaultValue(0.0)]
		public Int64 Int64Value { 
			// Text that does not parse, or is beyond the Int64 range, gives 0.
			get {
				Int64 value = 0;
				Int64.TryParse(Text.Trim(), out value);
				return value;
			}
			set {
				Text = value.ToString();
			}
		}
		/// <summary>
		/// Access value as a integer (Int32).
		/// </summary>
		[Description("Access value as a integer (Int32).")]
		[Category("Data")]
		[DefaultValue(0.0)]
		public int IntegerValue { 
			// Text that fits Int64 but not Int32 gives 0 here: "3000000000" reads as 0, while
			// Int64Value returns 3000000000.
			get {
				int value = 0;
				Int32.TryParse(Text.Trim(), out value);
				return value;
			}
			set {
				Text = value.ToString();
			}
		}
		/// <summary>
		/// Access value as a nullable integer (Int32). Value returned is null if text box is empty.
		/// </summary>
		[Description("Access value as a nullable integer (Int32).")]
		[Category("Data")]
		[DefaultValue(null)]
		public int? NullableIntegerValue { 
			// Whitespace-only text counts as empty and gives null even when AllowNulls is false.
			get {
				if (Text.Trim() == "")
					return null;
				return new int?(IntegerValue);
			}
			set {
				if (!value.HasValue)
					Text = "";
				else
					IntegerValue = value.Value;
			}
		}
		/// <summary>
		/// Access value as a nullable integer (Int64)
		/// </summary>
		[Description("Access value as a nullable integer (Int64).")]
		[Category("Data")]
		[DefaultValue(null)]
		public System.Int64? NullableInt64Value { 
			get {
				if (Text.Trim() == "")
					return null;
				return new System.Int64?(Int64Value);
			}
			set {
				if (!value.HasValue)
					Text = "";
				else
					Int64Value = value.Value;
			}
		}
		/// <summary>
		/// Maximum integer value.
		/// </summary>
		[Description("Maximum integer value.")]
		[Category("Behavior")]
		[DefaultValue(Int64.MaxValue)]
		public Int64 MaxValue { 
			get {
				return _MaxValue;
			}
			set {
				_MaxValue = value;
			}
		}
		/// <summary>
		/// Minimum integer value.
		/// </summary>
		[Description("Minimum integer value.")]
		[Category("Behavior")]
		[DefaultValue(Int64.MinValue)]
		public Int64 MinValue { 
			get {
				return _MinValue;
			}
			set {
				_MinValue = value;
			}
		}

		Color? _SaveBackground = null;
		
		ErrorProvider _ErrorProvider = null;
		bool _AllowNulls = false;
		Color _ErrorBackgrd = Color.White;
		Int64 _MaxValue = Int64.MaxValue;
		/// <summary>
		/// Limits are Int64, so a value that passes validation can still read as 0 through
		/// IntegerValue unless these limits lie within the Int32 range.
		/// </summary>
		Int64 _MinValue = Int64.MinValue;

        private System.ComponentModel.IContainer components = null;

		///<summary>Create the control.</summary>
		public EditInteger()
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
				Int64 value;
				// Unlike EditFloat, accepted text is not rewritten and stays exactly as typed.
				if ( ! Int64.TryParse(Text, out value) ) {
					ShowInvalid(StrResources.stInvldErrorMsg2);
                    e.Cancel = true;					
				} else if (value > MaxValue || value < MinValue) {
					ShowInvalid(string.Format(StrResources.stRangeCheckMsg, MinValue, MaxValue));
                    e.Cancel = true;					
				} else 
					base.OnValidating(e);				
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
                // The colour is saved before painting the error so it can be restored; clearing
                // ran first, so this is never the error colour.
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
