/*
 * Shows a modal prompt with an optional icon, a wrapped message, a single-line text editor, an
 * optional "do not ask again" check box and a row of buttons, and reports which button closed it
 * plus the typed text. Callers either set the properties and show the form themselves, or use one
 * of the static Show overloads, which build the form, call ShowDialog and read the results before
 * disposal. Buttons are not created until Load, which adds the system set first, then any custom
 * buttons, then calls SetSize to compute the client size and place every control. Each button
 * stores its integer result in its Tag; the click handler copies it into _Result and closes.
 * FormClosing can cancel that close when MustEnter is set and the text is blank.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using DevExpress.LookAndFeel;

namespace Calnoza.WinForms
{
    /// <summary>
    /// Enhanced input box class.
    /// </summary>
    public partial class InputBoxEnh : DevExpress.XtraEditors.XtraForm, IFormTranslationCheck
    {
        /// <summary>
        /// Maximum width.
        /// </summary>
        private const int MAX_WIDTH = 400;
        /// <summary>
        /// Maximum height.
        /// </summary>
        private const int MAX_HEIGHT = 600;
        /// <summary>
        /// Minimum width.
        /// </summary>
        private const int MIN_WIDTH = 300;
        /// <summary>
        /// Minimum height.
        /// </summary>
        private const int MIN_HEIGHT = 100;
        /// <summary>
        /// Left padding.
        /// </summary>
        private const int LEFT_PADDING = 12;
        /// <summary>
        /// Right padding.
        /// </summary>
        private const int RIGHT_PADDING = 12;
        /// <summary>
        /// Top padding.
        /// </summary>
        private const int TOP_PADDING = 12;
        /// <summary>
        /// Bottom padding.
        /// </summary>
        private const int BOTTOM_PADDING = 12;
        /// <summary>
        /// Button padding.
        /// </summary>
        private const int BUTTON_PADDING = 8;
        /// <summary>
        /// Button height.
        /// </summary>
        private const int BUTTON_HEIGHT = 25;
        /// <summary>
        /// Minimum button width.
        /// </summary>
        private const int MIN_BUTTON_WIDTH = 74;
        /// <summary>
        /// Icon padding.
        /// </summary>
        private const int ICON_MESSAGE_PADDING = 15;

        #region Member variables
        /// <summary>
        /// Standard system icon.
        /// </summary>
        private System.Windows.Forms.MessageBoxIcon _standardIcon = System.Windows.Forms.MessageBoxIcon.Question;
        /// <summary>
        /// Custom icon.
        /// </summary>
        private Icon _iconImage = null;
        /// <summary>
        /// Message text.
        /// </summary>
        private string _Text = "";
        /// <summary>
        /// Result.
        /// </summary>
        private int _Result = -1;
        /// <summary>
        /// If user can set permanent response.
        /// </summary>
        private bool _RememberResult = false;
        /// <summary>
        /// System buttons.
        /// </summary>
        private MessageBoxButtons? _SystemButtons = null;
        /// <summary>
        /// Custom buttons.
        /// </summary>
        private MessageBoxEnhButton[] _CustomButtons = null;
        /// <summary>
        /// Timeout in seconds before the form closes itself.
        /// </summary>
        private int _TimeOut = 0;
        /// <summary>
        /// The timer.
        /// </summary>
        private System.Windows.Forms.Timer _Timer = null;
        /// <summary>
        /// First time MessageBoxEnh is shown.
        /// </summary>
        private bool _FirstTime = true;
        /// <summary>
        /// If the input string must not be empty.
        /// </summary>
        private bool _MustEnter = false;
        #endregion
        #region Constructors
        /// <summary>
        /// Default constructor.
        /// </summary>
        public InputBoxEnh()
        {
            // The designer builds the fixed control tree here; the other constructors chain to
            // this one so the controls exist before their properties are set.
            InitializeComponent();
        }
        #endregion

        /// <summary>
        /// Setting this also replaces the drawn icon through SetSystemIcon, so it overrides any
        /// earlier CustomIcon.
        /// </summary>
        public System.Windows.Forms.MessageBoxIcon SystemIcon
        {
            set { SetSystemIcon(value); }
            get { return _standardIcon; }
        }

        /// <summary>
        /// Setting this switches SystemIcon to None, so the last of the two setters decides the
        /// icon.
        /// </summary>
        public Icon CustomIcon
        {
            set { SetCustomIcon(value); }
            get { return _iconImage; }
        }

        /// <summary>
        /// The text is only copied into the label in SetSize, so changes after Load are not shown.
        /// </summary>
        public string Message
        {
            set { _Text = value; }
            get { return _Text; }
        }

        /// <summary>
        /// Checked in FormClosing: when true, OK or Yes cannot close the form while the trimmed
        /// input is empty.
        /// </summary>
        public bool MustEnter
        {
            set { _MustEnter = value; }
            get { return _MustEnter; }
        }

        /// <summary>
        /// Reads and writes the editor directly, so the value stays readable after the form closes
        /// until it is disposed.
        /// </summary>
        public string InputText
        {
            set { this.editInput.Text = value; }
            get { return this.editInput.Text; }
        }

        /// <summary>
        /// Holds -1 until a button is clicked or the timeout fires; the timeout sets it to 0.
        /// </summary>
        public int Result { get { return _Result; } }

        /// <summary>
        /// The setter and getter use different state: setting decides whether the check box panel
        /// is shown in SetSize, while reading returns whether the user ticked the box.
        /// </summary>
        public bool RememberResult
        {
            set { _RememberResult = value; }
            get { return chkDontAskAgain.Checked; }
        }

        /// <summary>
        /// Null means no standard buttons, so only CustomButtons are added during Load.
        /// </summary>
        public MessageBoxButtons? SystemButtons
        {
            set { _SystemButtons = value; }
            get { return _SystemButtons; }
        }

        /// <summary>
        /// Each entry becomes one button during Load, placed after any system buttons, in array
        /// order.
        /// </summary>
        public MessageBoxEnhButton[] CustomButtons
        {
            set { _CustomButtons = value; }
            get { return _CustomButtons; }
        }

        /// <summary>
        /// Seconds before the form closes itself; zero or a negative value disables the timer.
        /// </summary>
        public int TimeOut
        {
            set { _TimeOut = value; }
            get { return _TimeOut; }
        }

        /// <summary>
        /// Initializes a MessageBoxEnh with text and title.
        /// </summary>
        /// <param name="message">Message of MessageBoxEnh.</param>
        /// <param name="caption">Caption of MessageBoxEnh.</param>
        public InputBoxEnh(string message, string caption, string inputString)
            : this()
        {
            // The shortest constructor always asks a question with OK and Cancel buttons.
            SystemButtons = MessageBoxButtons.OKCancel;
            SystemIcon = MessageBoxIcon.Question;
            Message = message;
            this.Text = caption;
            this.editInput.Text = inputString;
        }

        /// <summary>
        /// A null buttons value leaves the form with no system buttons, so custom buttons must be
        /// supplied before it is shown.
        /// </summary>
        public InputBoxEnh(string message, string caption, MessageBoxIcon icon, MessageBoxButtons? buttons, string inputString)
            : this()
        {
            SystemButtons = buttons;
            SystemIcon = icon;
            Message = message;
            this.Text = caption;
            this.editInput.Text = inputString;
        }

        public InputBoxEnh(string message, string caption, MessageBoxIcon icon, MessageBoxButtons? buttons, bool rememberResult, string inputString)
            : this()
        {
            SystemButtons = buttons;
            SystemIcon = icon;
            Message = message;
            this.Text = caption;
            // Only turns the check box panel on or off; the box starts unchecked, as the designer
            // leaves it.
            RememberResult = rememberResult;
            this.editInput.Text = inputString;
        }

        public InputBoxEnh(string message, string caption, MessageBoxIcon icon, MessageBoxButtons? buttons, bool rememberResult, string inputString, bool mustEnter, int maxLength)
            : this()
        {
            SystemButtons = buttons;
            SystemIcon = icon;
            Message = message;
            this.Text = caption;
            RememberResult = rememberResult;
            this.editInput.Text = inputString;
            // A zero or negative length keeps the editor's own limit.
            if (maxLength > 0) this.editInput.Properties.MaxLength = maxLength;
            _MustEnter = mustEnter;
        }

        #region Event handlers

        /// <summary>
        /// Raises the System.Windows.Forms.Form.Paint event.
        /// </summary>
        /// <param name="e">A System.Windows.Forms.PaintEventArgs that contains the event data.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // The base paint runs first so the icon is drawn over the background, not under it.
            base.OnPaint(e);
            if (panelIcon != null && _iconImage != null)
            {
                // The panel only marks the spot; the icon is painted directly on the form at its
                // location, at 32 by 32 pixels whatever the icon's native size.
                e.Graphics.DrawIcon(_iconImage, new Rectangle(panelIcon.Location, new Size(32, 32)));
            }
        }

        /// <summary>
        /// Called when MessageBoxEnh is loaded. 
        /// </summary>
        /// <param name="sender">MessageBoxEnh object.</param>
        /// <param name="e">EventArgs object.</param>
        private void MessageBoxEnh_Load(object sender, System.EventArgs e)
        {
            // Copies the form font to the check box and label so that the measurements in SetSize
            // match the text that is drawn.
            this.chkDontAskAgain.Font = this.Font;
            this.labText.Font = this.Font;
            // Buttons are built here rather than in the constructors so that properties set after
            // construction, such as CustomButtons, are honoured.
            if (_SystemButtons.HasValue == true)
            {
                AddSystemButtons(_SystemButtons.Value);
            }
            if (_CustomButtons != null && _CustomButtons.Length > 0)
            {
                foreach (MessageBoxEnhButton bt in _CustomButtons)
                {
                    AddButton(bt.Text, bt.Result, bt.Help, bt.DefaultBtn, bt.CancelBtn);
                }
            }
            // Runs after all buttons exist, because the layout needs their total width.
            SetSize();

            if (Owner != null)
            {
                // Centres the dialog over the owner, also subtracting the fixed frame border
                // width. For example, an owner at X 100 and 800 wide with a dialog 300 wide gives
                // 100 + 250 = 350, minus the border.
                Location = new System.Drawing.Point(Owner.Location.X - (Width - Owner.Width) / 2 - SystemInformation.FixedFrameBorderSize.Width,
                    Owner.Location.Y + (Owner.Height - Height) / 2);
            }
            else
            {
                // Without an owner the dialog is centred on the primary monitor.
                Location = new System.Drawing.Point((SystemInformation.PrimaryMonitorSize.Width - Width) / 2,
                    (SystemInformation.PrimaryMonitorSize.Height - Height) / 2);
            }

            // The timer is only created when a positive timeout is set; seconds are turned into
            // milliseconds, so 5 gives an interval of 5000.
            if (_TimeOut > 0)
            {
                _Timer = new System.Windows.Forms.Timer();
                _Timer.Tick += OnTimerTick;
                _Timer.Interval = _TimeOut * 1000;
                _Timer.Start();
            }
        }

        /// <summary>
        /// Handles timer tick aka timeout.
        /// </summary>
        /// <param name="sender">The timer.</param>
        /// <param name="e">EventArgs arguments.</param>
        private void OnTimerTick(object sender, EventArgs e)
        {
            // The timer is stopped first so that it cannot fire again while the form is closing.
            _Timer.Stop();
            // Zero matches no standard button; cast to DialogResult it is None, and because it is
            // neither OK nor Yes the MustEnter check in FormClosing is skipped.
            _Result = 0;
            Close();
        }

        private void MessageBoxEnh_Shown(object sender, EventArgs e)
        {
            if (this.AcceptButton != null)
            {
                if (this.AcceptButton is DevExpress.XtraEditors.SimpleButton)
                    this.AcceptButton = this.AcceptButton as DevExpress.XtraEditors.SimpleButton;
            }
            if (this.CancelButton != null)
            {
                if (this.CancelButton is DevExpress.XtraEditors.SimpleButton)
                    this.CancelButton = this.CancelButton as DevExpress.XtraEditors.SimpleButton;
            }
            // Puts the caret in the editor once the form is visible, so the user can type at once.
            this.editInput.Focus();
        }

        /// <summary>
        /// Adds a button to the panelButtons.
        /// </summary>
        /// <param name="text">Button text.</param>
        /// <param name="result">Result (return) of the button.</param>
        /// <param name="help">Help string asociated with the button.</param>
        /// <param name="defaultButton">If this button is the default button.</param>
        /// <param name="cancelButton">If this button is the cancel button.</param>
        private void AddButton(string text, int result, string help, bool defaultButton, bool cancelButton)
        {
            // Each button gets the shared tooltip controller so its help text can be shown on
            // hover.
            DevExpress.XtraEditors.SimpleButton btn = new DevExpress.XtraEditors.SimpleButton();
            btn.Text = text;
            btn.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            btn.ToolTipController = toolTipController1;
            // Turning off the default look and feel lets these buttons use their own 3D style
            // whatever skin the application uses.
            btn.LookAndFeel.UseDefaultLookAndFeel = false;
            btn.LookAndFeel.UseWindowsXPTheme = true;
            btn.LookAndFeel.Style = LookAndFeelStyle.Style3D;
            btn.Font = this.Font;
            // Null and empty help strings both leave the button without a tooltip.
            if (help != null && help != "")
            {
                btn.ToolTip = help;
            }
            // If several buttons are flagged, the last one added becomes the AcceptButton and the
            // earlier ones lose that role; the same holds for the cancel flag below.
            if (defaultButton == true)
            {
                this.AcceptButton = btn;
            }
            if (cancelButton == true)
            {
                this.CancelButton = btn;
            }
            // The result is boxed into Tag and unboxed as an int in OnButtonClicked, so Tag must
            // not be overwritten with another type.
            btn.Tag = result;
            btn.Click += new EventHandler(OnButtonClicked);
            // Measured with the form font and a 1000-pixel limit, so ordinary captions stay on one
            // line.
            Size strSize = MeasureString(text, 1000);
            // The width is the text width plus 8, but at least 74; a caption measuring 40 pixels
            // gives 48, which is raised to 74.
            int width = strSize.Width + BUTTON_PADDING;
            if (width < MIN_BUTTON_WIDTH)
            {
                width = MIN_BUTTON_WIDTH;
            }
            btn.Size = new Size(width, BUTTON_HEIGHT);
            // Every button starts at the origin; SetSize later lines them up and centres them.
            btn.Location = new Point(0, 0);
            this.panelButtons.Controls.Add(btn);
        }

        /// <summary>
        /// Adds the system buttons.
        /// </summary>
        /// <param name="buttons">Buttons to add.</param>
        private void AddSystemButtons(MessageBoxButtons buttons)
        {
            // Button order follows the enum name, and the results are the matching DialogResult
            // values, so the DialogResult overloads of Show can convert them back directly.
            switch (buttons)
            {
                // This set has no default or cancel button, so Enter and Escape are not bound to
                // any of the three.
                case System.Windows.Forms.MessageBoxButtons.AbortRetryIgnore:
                    AddButton(Properties.StrResources.stAbort, (int)DialogResult.Abort, Properties.StrResources.stAbortHelp, false, false);
                    AddButton(Properties.StrResources.stRetry, (int)DialogResult.Retry, Properties.StrResources.stRetryHelp, false, false);
                    AddButton(Properties.StrResources.stIgnore, (int)DialogResult.Ignore, Properties.StrResources.stIgnoreHelp, false, false);
                    break;
                case System.Windows.Forms.MessageBoxButtons.OK:
                    AddButton(Properties.StrResources.stOK, (int)DialogResult.OK, Properties.StrResources.stOKHelp, true, false);
                    break;
                case System.Windows.Forms.MessageBoxButtons.OKCancel:
                    AddButton(Properties.StrResources.stOK, (int)DialogResult.OK, Properties.StrResources.stOKHelp, true, false);
                    AddButton(Properties.StrResources.stCancel, (int)DialogResult.Cancel, Properties.StrResources.stCancelHelp, false, true);
                    break;
                case System.Windows.Forms.MessageBoxButtons.RetryCancel:
                    AddButton(Properties.StrResources.stRetry, (int)DialogResult.Retry, Properties.StrResources.stRetryHelp, true, false);
                    AddButton(Properties.StrResources.stCancel, (int)DialogResult.Cancel, Properties.StrResources.stCancelHelp, false, true);
                    break;
                case System.Windows.Forms.MessageBoxButtons.YesNo:
                    AddButton(Properties.StrResources.stYes, (int)DialogResult.Yes, Properties.StrResources.stYesHelp, true, false);
                    AddButton(Properties.StrResources.stNo, (int)DialogResult.No, Properties.StrResources.stNoHelp, false, true);
                    break;
                case System.Windows.Forms.MessageBoxButtons.YesNoCancel:
                    AddButton(Properties.StrResources.stYes, (int)DialogResult.Yes, Properties.StrResources.stYesHelp, true, false);
                    // In YesNoCancel, No is neither default nor cancel; Escape is bound to Cancel.
                    AddButton(Properties.StrResources.stNo, (int)DialogResult.No, Properties.StrResources.stNoHelp, false, false);
                    AddButton(Properties.StrResources.stCancel, (int)DialogResult.Cancel, Properties.StrResources.stCancelHelp, false, true);
                    break;
            }
        }

        /// <summary>
        /// Sets the custom icon.
        /// </summary>
        /// <param name="value"></param>
        private void SetCustomIcon(System.Drawing.Icon value)
        {
            // Marks the standard icon as None so that SystemIcon reports that a custom image is in
            // use.
            _standardIcon = MessageBoxIcon.None;
            _iconImage = value;
        }

        /// <summary>
        /// Handles the Click event of the Button control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnButtonClicked(object sender, EventArgs e)
        {
            // The result comes from the Tag stored by AddButton; Close then raises FormClosing,
            // which may still cancel.
            this._Result = (int)((sender as DevExpress.XtraEditors.SimpleButton).Tag);
            Close();
        }

        /// <summary>
        /// Check if input string is filled.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InputBoxEnh_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Earlier errors are cleared on every close attempt, so a corrected entry no longer
            // shows the marker.
            dxErrorProvider1.ClearErrors();
            // Only the OK and Yes results are validated, so Cancel, No, the timeout and custom
            // results other than 1 or 6 always close.
            if (_Result == (int)DialogResult.OK || _Result == (int)DialogResult.Yes)
            {
                // Trim makes input of only whitespace count as empty.
                if (this.editInput.Text.Trim() == "" && _MustEnter)
                {
                    dxErrorProvider1.SetError(this.editInput, Calnoza.WinForms.Properties.StrResources.stMustNotEmpty);
                    // Cancelling keeps the dialog open; _Result keeps its value until the next
                    // button click overwrites it.
                    e.Cancel = true;
                }
            }
        }

        #endregion Event handlers

        /// <summary>
        /// Sets the system icon and updates the current one.
        /// </summary>
        /// <param name="value">The value.</param>
        private void SetSystemIcon(System.Windows.Forms.MessageBoxIcon value)
        {
            // Values missing from the switch below, such as None's neighbours that are not
            // handled, leave the current image unchanged; aliases like Error, Warning and
            // Information share values with Hand, Exclamation and Asterisk and map the same way.
            _standardIcon = value;

            switch (value)
            {
                case MessageBoxIcon.Hand:
                    _iconImage = SystemIcons.Error; break;
                case MessageBoxIcon.Exclamation:
                    _iconImage = SystemIcons.Exclamation; break;
                case MessageBoxIcon.Asterisk:
                    _iconImage = SystemIcons.Information; break;
                case MessageBoxIcon.Question:
                    _iconImage = SystemIcons.Question; break;
                case MessageBoxIcon.None:
                    // None removes the image, so SetSize hides the icon panel and gives its space
                    // to the text.
                    _iconImage = null; break;
            }
        }

        /// <summary>
        /// Sets the size and position of the MessageBoxEnh.
        /// </summary>
        private void SetSize()
        {
            // Uses the value set through RememberResult, not the check box state the getter
            // returns.
            this.panelCheckBox.Visible = _RememberResult;
            int all_buttons = 0;
            // First pass: places the buttons next to each other from 0 with an 8-pixel gap,
            // keeping a running total width. Two 74-pixel buttons give 74 + 8 + 74 = 156.
            foreach (Control ctr in this.panelButtons.Controls)
            {
                if (ctr is DevExpress.XtraEditors.SimpleButton)
                {
                    // The gap is added only between buttons, not before the first.
                    if (all_buttons > 0)
                    {
                        all_buttons += BUTTON_PADDING;
                    }
                    ctr.Location = new Point(all_buttons, BUTTON_PADDING);
                    all_buttons += (ctr as DevExpress.XtraEditors.SimpleButton).Width;
                }
            }

            // Without an image the icon panel is collapsed to zero size, which the width and
            // position steps below rely on.
            if (_iconImage == null)
            {
                panelIcon.Size = Size.Empty;
                panelIcon.Visible = false;
            }
            // A null, empty or whitespace message hides the label, so only the editor and buttons
            // are shown.
            if (_Text == null || _Text.Trim().Length == 0)
            {
                labText.Size = Size.Empty;
                labText.Visible = false;
            }
            else
            {
                labText.Text = _Text;
                // The text may use 400 less the 12-pixel side paddings, 376 pixels; with a
                // 32-pixel icon and its 15-pixel gap that drops to 329.
                int maxTextWidth = MAX_WIDTH - LEFT_PADDING - RIGHT_PADDING;
                if (panelIcon.Size.Width != 0)
                {
                    maxTextWidth -= panelIcon.Size.Width + ICON_MESSAGE_PADDING;
                }

                // MeasureString wraps at the given width, so long messages grow in height rather
                // than width.
                Size sz = MeasureString(labText.Text, maxTextWidth, labText.Font);
                // The label is never narrower than 300 pixels, even for a short message, while its
                // height follows the wrapped text.
                labText.Size = new Size(Math.Max(MIN_WIDTH, sz.Width), sz.Height);
                labText.Visible = true;
            }
            // Calculate width.
            int width = 12 + 12; // panel X offset + panel right offset.
            // The width starts at 24 for the side margins; a 300-pixel label plus a 32-pixel icon
            // and 15-pixel gap gives 24 + 300 + 47 = 371.
            if (labText.Visible == true) width += labText.Size.Width;
            if (panelIcon.Visible == true) width += panelIcon.Size.Width + ICON_MESSAGE_PADDING;
            // Check for buttons and resize if necessary.
            if (all_buttons + LEFT_PADDING + RIGHT_PADDING > width)
                width = all_buttons + LEFT_PADDING + RIGHT_PADDING;

            // Widening for the button row above and this minimum keep the form at least 300 wide
            // and wide enough for every button plus 24 pixels.
            if (width < MIN_WIDTH) width = MIN_WIDTH;

            // Check for title string len.
            Size szTitle = MeasureString(this.Text, 376, SystemInformation.MenuFont);
            // The caption is measured with the menu font; the form only widens for it when caption
            // plus 12 is below 400, so longer captions are left to be cut off.
            if (szTitle.Width + 12 < MAX_WIDTH && szTitle.Width + 12 > width)
                width = szTitle.Width + 12;

            // ostale promenljive kontrolne textbox
            int height = panelEdit.Height;

            // Calculate height.
            if (panelIcon.Visible == true || labText.Visible == true)
            {
                // Adds the top padding when anything is shown above the editor.
                height += 12;
            }
            // Only the taller of the label and icon adds its height plus 12. For a 15-pixel label
            // and 32-pixel icon the icon adds 44; with the 32-pixel editor panel and 38-pixel
            // button panel the total is 126, or 153 with the 27-pixel check box panel.
            if (labText.Visible == true)
            {
                if (labText.Size.Height > panelIcon.Size.Height)
                {
                    height += labText.Size.Height + 12;
                }
            }
            if (panelIcon.Visible == true)
            {
                if (labText.Size.Height < panelIcon.Size.Height)
                    height += panelIcon.Size.Height + 12;
            }
            // uzimanje u obzir checkboxa ukoliko je prikazan
            if (this.panelCheckBox.Visible == true) height += this.panelCheckBox.Size.Height;
            // dodavanje visine panela sa dugmadima
            height += this.panelButtons.Size.Height;

            // The minimum of 100 applies after every part has been added.
            if (height < MIN_HEIGHT)
            {
                height = MIN_HEIGHT;
            }
            // Setting the client size lets the docked editor, check box and button panels stretch
            // to the new width.
            ClientSize = new Size(width, height);
            if (panelIcon.Visible == true)
            {
                panelIcon.Location = new Point(LEFT_PADDING, TOP_PADDING);
                // A label taller than the icon starts at the top; a shorter one is centred
                // vertically against the icon.
                if (labText.Size.Height > panelIcon.Size.Height)
                {
                    labText.Location = new Point(panelIcon.Right + ICON_MESSAGE_PADDING, TOP_PADDING);
                }
                else
                {
                    labText.Location = new Point(panelIcon.Right + ICON_MESSAGE_PADDING, TOP_PADDING + (panelIcon.Height - labText.Height) / 2);
                }
                // textbox + label
                editInput.Width = Math.Max(225, labText.Width);
                // The editor is at least 225 wide, or as wide as the label, and is centred in its
                // docked panel 3 pixels from the top.
                editInput.Location = new Point((this.ClientSize.Width - editInput.Size.Width) / 2, 3);
            }
            else
            {
                // Without an icon the label is centred horizontally under the top padding.
                labText.Location = new Point((ClientSize.Width - labText.Size.Width) / 2, TOP_PADDING);
                // textbox + label
                editInput.Width = Math.Max(225, labText.Width);
                editInput.Location = new Point((this.ClientSize.Width - editInput.Size.Width) / 2, 3);
            }
            // Second pass: shifts every button by the same amount so the whole row is centred. A
            // client width of 300 and a row of 156 gives an offset of 72, so the buttons land at
            // 72 and 154.
            int left_offset = (ClientSize.Width - all_buttons) / 2;

            foreach (Control ctr in this.panelButtons.Controls)
            {
                if (ctr is DevExpress.XtraEditors.SimpleButton)
                {
                    // This adds to the position set in the first pass, so SetSize must run only
                    // once per set of buttons or the row moves right again.
                    ctr.Location = new Point(ctr.Left + left_offset, BUTTON_PADDING);
                }
            }
        }

        /// <summary>
        /// Measures the size of a string when displayed with specified parameters.
        /// </summary>
        /// <param name="str">String to measure.</param>
        /// <param name="maxWidth">Max width of rectangle.</param>
        /// <param name="font">Font to use in measurement.</param>
        /// <returns>Rectangle that bounds given string.</returns>
        private Size MeasureString(string str, int maxWidth, System.Drawing.Font font)
        {
            // A Graphics object is taken from the label so measurement uses that control's device
            // context, and it is disposed right after.
            Graphics g = this.labText.CreateGraphics();

            SizeF szf = g.MeasureString(str, font, maxWidth, StringFormat.GenericDefault);
            g.Dispose();
            // Both dimensions are rounded up and given 2 extra pixels, so a measured 40.3 by 13.1
            // becomes 43 by 16.
            return new Size((int)Math.Ceiling(szf.Width) + 2, (int)Math.Ceiling(szf.Height) + 2);
        }

        /// <summary>
        /// Measures the size of a string when displayed with specified parameters.
        /// </summary>
        /// <param name="str">String to measure.</param>
        /// <param name="maxWidth">Max width of rectangle.</param>
        /// <returns>Rectangle that bounds given string.</returns>
        private Size MeasureString(string str, int maxWidth)
        {
            // Measures with the form font; AddButton uses this for button captions.
            return MeasureString(str, maxWidth, this.Font);
        }

        #region Static Show methods
        /// <summary>
        /// Overloads that return DialogResult convert the integer result back with Enum.ToObject,
        /// so a form closed with no button clicked gives -1, which matches no named DialogResult.
        /// </summary>
        public static DialogResult Show(Form owner, string message, string caption, MessageBoxButtons buttons,
                                        MessageBoxIcon icon, out bool remember, out string inputStr)
        {
            using (InputBoxEnh mb = new InputBoxEnh(message, caption, icon, buttons, ""))
            {
                // Always shows the check box, so the out value reflects the user's tick.
                mb.RememberResult = true;
                // ShowDialog hides rather than disposes the form, so the editor text and check box
                // can still be read inside the using block.
                mb.ShowDialog(owner);
                remember = mb.RememberResult;
                inputStr = mb.editInput.Text;
                return (System.Windows.Forms.DialogResult)Enum.ToObject(typeof(System.Windows.Forms.DialogResult), mb.Result);
            }
        }

        /// <summary>
        /// Same as the overload above, with a starting text, a required-entry flag and a length
        /// limit that only applies when positive.
        /// </summary>
        public static DialogResult Show(Form owner, string message, string caption, MessageBoxButtons buttons,
                                        MessageBoxIcon icon, out bool remember, out string inputStr,
                                        string startingValue, bool mustEnter, int maxLength)
        {
            using (InputBoxEnh mb = new InputBoxEnh(message, caption, icon, buttons, startingValue))
            {
                mb.RememberResult = true;
                if (maxLength > 0) mb.editInput.Properties.MaxLength = maxLength;
                mb.MustEnter = mustEnter;
                mb.ShowDialog(owner);
                remember = mb.RememberResult;
                inputStr = mb.editInput.Text;
                return (System.Windows.Forms.DialogResult)Enum.ToObject(typeof(System.Windows.Forms.DialogResult), mb.Result);
            }
        }

        /// <summary>
        /// This overload does not show the check box and has no remember output.
        /// </summary>
        public static DialogResult Show(Form owner, string message, string caption, MessageBoxButtons buttons,
                                MessageBoxIcon icon, out string inputStr,
                                string startingValue, bool mustEnter, int maxLength)
        {
            using (InputBoxEnh mb = new InputBoxEnh(message, caption, icon, buttons, startingValue))
            {
                mb.MustEnter = mustEnter;
                if (maxLength > 0) mb.editInput.Properties.MaxLength = maxLength;
                mb.editInput.Text = startingValue;
                mb.ShowDialog(owner);
                inputStr = mb.editInput.Text;
                return (System.Windows.Forms.DialogResult)Enum.ToObject(typeof(System.Windows.Forms.DialogResult), mb.Result);
            }
        }
        /// <summary>
        /// Prompts with OK only and a question icon, with no starting text, no required entry and
        /// the editor's default length limit.
        /// </summary>
        public static DialogResult Show(Form owner, string message, string caption, out string inputStr)
        {
            return Show(owner, message, caption, MessageBoxButtons.OK, MessageBoxIcon.Question, out inputStr, "", false, 0);
        }

        /// <summary>
        /// As the overload above, but passes the starting text, required-entry flag and length
        /// limit through.
        /// </summary>
        public static DialogResult Show(Form owner, string message, string caption, out string inputStr,
                                        string startingValue, bool mustEnter, int maxLength)
        {
            return Show(owner, message, caption, MessageBoxButtons.OK, MessageBoxIcon.Question, out inputStr, startingValue, mustEnter, maxLength);
        }

        /// <summary>
        /// Overloads that return int give the raw result, so custom button values come back
        /// unchanged; buttons may be null to show only the custom ones.
        /// </summary>
        public static int Show(System.Windows.Forms.Form owner, string message, string caption, MessageBoxButtons? buttons,
            MessageBoxIcon icon, MessageBoxEnhButton[] customButtons, out string inputStr)
        {
            using (InputBoxEnh mb = new InputBoxEnh(message, caption, icon, buttons, ""))
            {
                mb.CustomButtons = customButtons;
                mb.ShowDialog(owner);
                inputStr = mb.editInput.Text;
                return mb.Result;
            }
        }

        /// <summary>
        /// Adds a timeout in seconds; if it fires the return value is 0.
        /// </summary>
        public static int Show(System.Windows.Forms.Form owner, string message, string caption, MessageBoxButtons? buttons,
            MessageBoxIcon icon, MessageBoxEnhButton[] customButtons, int timeOut, out string inputStr)
        {
            using (InputBoxEnh mb = new InputBoxEnh(message, caption, icon, buttons, ""))
            {
                mb.TimeOut = timeOut;
                mb.CustomButtons = customButtons;
                mb.ShowDialog(owner);
                inputStr = mb.editInput.Text;
                return mb.Result;
            }
        }

        /// <summary>
        /// Shows the check box and returns its state through remember alongside the custom result.
        /// </summary>
        public static int Show(System.Windows.Forms.Form owner, string message, string caption, MessageBoxButtons? buttons,
            MessageBoxIcon icon, MessageBoxEnhButton[] customButtons, out bool remember, out string inputStr)
        {
            using (InputBoxEnh mb = new InputBoxEnh(message, caption, icon, buttons, ""))
            {
                mb.RememberResult = true;
                mb.CustomButtons = customButtons;
                mb.ShowDialog(owner);
                remember = mb.RememberResult;
                inputStr = mb.editInput.Text;
                return mb.Result;
            }
        }

        /// <summary>
        /// Combines custom buttons and the check box with a starting text, required-entry flag and
        /// positive length limit.
        /// </summary>
        public static int Show(System.Windows.Forms.Form owner, string message, string caption, MessageBoxButtons? buttons,
            MessageBoxIcon icon, MessageBoxEnhButton[] customButtons, out bool remember, out string inputStr,
            string startingValue, bool mustEnter, int maxLength)
        {
            using (InputBoxEnh mb = new InputBoxEnh(message, caption, icon, buttons, startingValue))
            {
                mb.RememberResult = true;
                mb.CustomButtons = customButtons;
                mb.MustEnter = mustEnter;
                if (maxLength > 0) mb.editInput.Properties.MaxLength = maxLength;
                mb.ShowDialog(owner);
                remember = mb.RememberResult;
                inputStr = mb.editInput.Text;
                return mb.Result;
            }
        }
        /// <summary>
        /// Combines custom buttons, the check box and a timeout in seconds.
        /// </summary>
        public static int Show(System.Windows.Forms.Form owner, string message, string caption, MessageBoxButtons? buttons,
            MessageBoxIcon icon, MessageBoxEnhButton[] customButtons, out bool remember, int timeOut, out string inputStr)
        {
            using (InputBoxEnh mb = new InputBoxEnh(message, caption, icon, buttons, ""))
            {
                mb.TimeOut = timeOut;
                mb.RememberResult = true;
                mb.CustomButtons = customButtons;
                mb.ShowDialog(owner);
                remember = mb.RememberResult;
                inputStr = mb.editInput.Text;
                return mb.Result;
            }
        }
        /// <summary>
        /// The overloads without an owner call ShowDialog with no argument and are otherwise the
        /// same as their owner versions above.
        /// </summary>
        public static DialogResult Show(string message, string caption, MessageBoxButtons buttons, MessageBoxIcon icon,
            out bool remember, out string inputStr)
        {
            using (InputBoxEnh mb = new InputBoxEnh(message, caption, icon, buttons, ""))
            {
                mb.RememberResult = true;
                mb.ShowDialog();
                remember = mb.RememberResult;
                inputStr = mb.editInput.Text;
                return (System.Windows.Forms.DialogResult)Enum.ToObject(typeof(System.Windows.Forms.DialogResult), mb.Result);
            }
        }

        /// <summary>
        /// Ownerless form of the overload with check box, starting text, required entry and length
        /// limit.
        /// </summary>
        public static DialogResult Show(string message, string caption, MessageBoxButtons buttons, MessageBoxIcon icon,
            out bool remember, out string inputStr, string startingValue, bool mustEnter, int maxLength)
        {
            using (InputBoxEnh mb = new InputBoxEnh(message, caption, icon, buttons, startingValue))
            {
                mb.RememberResult = true;
                mb.MustEnter = mustEnter;
                if (maxLength > 0) mb.editInput.Properties.MaxLength = maxLength;
                mb.ShowDialog();
                remember = mb.RememberResult;
                inputStr = mb.editInput.Text;
                return (System.Windows.Forms.DialogResult)Enum.ToObject(typeof(System.Windows.Forms.DialogResult), mb.Result);
            }
        }

        public static DialogResult Show(string message, out string inputStr)
        {
            // The caption comes from the string resources, with a question icon and only an OK
            // button.
            using (InputBoxEnh mb = new InputBoxEnh(message, Properties.StrResources.stInputText, MessageBoxIcon.Question, MessageBoxButtons.OK, ""))
            {
                mb.ShowDialog();
                inputStr = mb.editInput.Text;
                return (System.Windows.Forms.DialogResult)Enum.ToObject(typeof(System.Windows.Forms.DialogResult), mb.Result);
            }
        }
        /// <summary>
        /// Ownerless prompt with the given buttons and icon, no check box and an empty starting
        /// text.
        /// </summary>
        public static DialogResult Show(string message, string caption, MessageBoxButtons buttons, MessageBoxIcon icon,
            out string inputStr)
        {
            using (InputBoxEnh mb = new InputBoxEnh(message, caption, icon, buttons, ""))
            {
                mb.ShowDialog();
                inputStr = mb.editInput.Text;
                return (System.Windows.Forms.DialogResult)Enum.ToObject(typeof(System.Windows.Forms.DialogResult), mb.Result);
            }
        }
        /// <summary>
        /// Ownerless prompt that adds a starting text, required-entry flag and positive length
        /// limit, without the check box.
        /// </summary>
        public static DialogResult Show(string message, string caption, MessageBoxButtons buttons, MessageBoxIcon icon,
            out string inputStr, string startingValue, bool mustEnter, int maxLength)
        {
            using (InputBoxEnh mb = new InputBoxEnh(message, caption, icon, buttons, startingValue))
            {
                mb.MustEnter = mustEnter;
                if (maxLength > 0) mb.editInput.Properties.MaxLength = maxLength;
                mb.ShowDialog();
                inputStr = mb.editInput.Text;
                return (System.Windows.Forms.DialogResult)Enum.ToObject(typeof(System.Windows.Forms.DialogResult), mb.Result);
            }
        }
        /// <summary>
        /// Shortest ownerless form with a caption: OK only, question icon.
        /// </summary>
        public static DialogResult Show(string message, string caption, out string inputStr)
        {
            return InputBoxEnh.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Question, out inputStr);
        }

        /// <summary>
        /// Passes the starting text, required-entry flag and length limit through with OK only and
        /// a question icon.
        /// </summary>
        public static DialogResult Show(string message, string caption, out string inputStr,
                                string startingValue, bool mustEnter, int maxLength)
        {
            return InputBoxEnh.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Question, out inputStr, startingValue, mustEnter, maxLength);
        }

        /// <summary>
        /// Ownerless custom-button prompt; the result is the clicked button's value as given in
        /// customButtons.
        /// </summary>
        public static int Show(string message, string caption, MessageBoxButtons? buttons, MessageBoxIcon icon,
            MessageBoxEnhButton[] customButtons, out string inputStr)
        {
            InputBoxEnh mb = new InputBoxEnh(message, caption, icon, buttons, "");
            using (mb)
            {
                mb.CustomButtons = customButtons;
                mb.ShowDialog();
                inputStr = mb.editInput.Text;
                return mb.Result;
            }
        }

        /// <summary>
        /// Ownerless custom-button prompt that also shows the check box and returns its state.
        /// </summary>
        public static int Show(string message, string caption, MessageBoxButtons? buttons, MessageBoxIcon icon,
            MessageBoxEnhButton[] customButtons, out bool remember, out string inputStr)
        {
            InputBoxEnh mb = new InputBoxEnh(message, caption, icon, buttons, "");
            using (mb)
            {
                mb.RememberResult = true;
                mb.CustomButtons = customButtons;
                mb.ShowDialog();
                remember = mb.RememberResult;
                inputStr = mb.editInput.Text;
                return mb.Result;
            }

        }

        /// <summary>
        /// Ownerless custom-button prompt with the check box and a timeout; a timeout returns 0.
        /// </summary>
        public static int Show(string message, string caption, MessageBoxButtons? buttons, MessageBoxIcon icon,
            MessageBoxEnhButton[] customButtons, out bool remember, int timeOut, out string inputStr)
        {
            InputBoxEnh mb = new InputBoxEnh(message, caption, icon, buttons, "");
            using (mb)
            {
                mb.TimeOut = timeOut;
                mb.RememberResult = true;
                mb.CustomButtons = customButtons;
                mb.ShowDialog();
                remember = mb.RememberResult;
                inputStr = mb.editInput.Text;
                return mb.Result;
            }
        }
        #endregion

        #region Implementation of the IFormTranslationCheck interface
        /// <summary>
        /// Number of the translation checkable views.
        /// </summary>
        /// <returns></returns>
        public int GetNumTranslationViews()
        {
            // The form offers a single view for checking translated texts.
            return 1;
        }

        /// <summary>
        /// Set the desired view and show it.
        /// </summary>
        /// <param name="view"></param>
        public void ShowTranslationView(int view)
        {
            // Setup only runs on the first call, since Load, which adds buttons, only runs the
            // first time the form is shown.
            if (_FirstTime == true)
            {
                // These are added directly, and the YesNo set is added by Load, so all standard
                // captions except Abort and Ignore appear together in one row.
                AddSystemButtons(MessageBoxButtons.OK);
                AddSystemButtons(MessageBoxButtons.RetryCancel);
                _SystemButtons = MessageBoxButtons.YesNo;
                _RememberResult = true;
                // Only the field is set, so no icon image is loaded and none is drawn unless one
                // was set before.
                _standardIcon = MessageBoxIcon.Exclamation;
            }
            // Shown modeless, unlike the static Show methods, so the caller keeps control while
            // the view is open.
            this.Show();
            _FirstTime = false;
        }
        #endregion
    }

}
