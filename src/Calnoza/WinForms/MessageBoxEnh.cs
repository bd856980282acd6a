/*
 * Shows a modal message dialog built from DevExpress controls. It has an optional icon, a message
 * label that accepts HTML links, a row of built-in or custom buttons and an optional "do not ask
 * me again" check box. Callers either use a static Show overload, which builds the form, runs
 * ShowDialog and reads the result before disposing it, or call Create, adjust the instance and
 * pass it to Show. Every setting must be in place before the form loads, because the Load handler
 * adds the buttons, sizes the form around the measured text, positions it and starts the optional
 * timeout. The clicked button's integer result travels from its Tag into Result.
 */
using Calnoza.Utils;
using Calnoza.WinForms.Properties;
using DevExpress.XtraEditors;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace Calnoza.WinForms
{
    public partial class MessageBoxEnh : DevExpress.XtraEditors.XtraForm, IFormTranslationCheck
    {
        /// <summary>
        /// Layout limits in pixels, used by SetSize and AddButton; MAX_WIDTH caps how wide the
        /// message may grow before it wraps.
        /// </summary>
        private const int MAX_WIDTH = 800;
        private const int MAX_HEIGHT = 600;
        private const int MIN_WIDTH = 200;
        private const int MIN_HEIGHT = 100;
        private const int LEFT_PADDING = 12;
        private const int RIGHT_PADDING = 12;
        private const int TOP_PADDING = 12;
        private const int BOTTOM_PADDING = 12;
        private const int BUTTON_PADDING = 8;
        private const int BUTTON_HEIGHT = 25;
        private const int MIN_BUTTON_WIDTH = 74;
        private const int ICON_MESSAGE_PADDING = 15;

        /// <summary>
        /// Holds whichever icon kind was last requested, while _iconImage holds the image that
        /// OnPaint actually draws; a custom icon sets this to None.
        /// </summary>
        private System.Windows.Forms.MessageBoxIcon _standardIcon;
        private System.Drawing.Icon _iconImage;
        /// <summary>
        /// Only decides whether the check box panel is shown; the user's answer is read back from
        /// the check box itself, not from this field.
        /// </summary>
        private bool _RememberResult;
        /// <summary>
        /// Null means no built-in button set is added, so only the custom buttons appear.
        /// </summary>
        private MessageBoxButtons? _SystemButtons;
        private MessageBoxEnhButton[] _CustomButtons;
        /// <summary>
        /// Timeout in whole seconds; any value of zero or less means no timer is created.
        /// </summary>
        private int _TimeOut;
        private System.Windows.Forms.Timer _Timer;



        #region Properties

        public MessageBoxIcon SystemIcon
        {
            get
            {
                return _standardIcon;
            }
            set
            {
                SetSystemIcon(value);
            }
        }

        public System.Drawing.Icon CustomIcon
        {
            get
            {
                return _iconImage;
            }
            set
            {
                SetCustomIcon(value);
            }
        }

        public string Message
        {
            get
            {
                return _Text;
            }
            set
            {
                _Text = value;
            }
        }

        public int Result
        {
            get
            {
                return _Result;
            }
        }

        /// <summary>
        /// The setter and getter work on different things: setting true makes SetSize show the
        /// check box, while getting returns whether the user ticked it. The static overloads rely
        /// on this by setting true before ShowDialog and reading the value afterwards.
        /// </summary>
        public bool RememberResult
        {
            get
            {
                return chkDontAskAgain.Checked;
            }
            set
            {
                _RememberResult = value;
            }
        }

        public MessageBoxButtons? SystemButtons
        {
            get
            {
                return _SystemButtons;
            }
            set
            {
                _SystemButtons = value;
            }
        }
        public MessageBoxEnhButton[] CustomButtons
        {
            get
            {
                return _CustomButtons;
            }
            set
            {
                _CustomButtons = value;
            }
        }

        public int TimeOut
        {
            get
            {
                return _TimeOut;
            }
            set
            {
                _TimeOut = value;
            }
        }

        #endregion

        #region Private Fields

        private string _Text = "";
        /// <summary>
        /// Stays -1 unless a button click or the timer stores a value, and FormClosing puts it back
        /// to -1 whenever the dialog closes with DialogResult.Cancel.
        /// </summary>
        private int _Result = -1;
        /// <summary>
        /// Counter that gives each added button a distinct name: btnAdd0, btnAdd1 and so on.
        /// </summary>
        private int nextBtn;
        /// <summary>
        /// Lets ShowTranslationView add its sample buttons only on the first call.
        /// </summary>
        private bool _FirstTime = true;

        #endregion


        #region Constructors

        public MessageBoxEnh()
        {
            InitializeComponent();
        }

        public MessageBoxEnh(string message, string caption, MessageBoxIcon icon, MessageBoxButtons? buttons) : this()
        {
            SystemButtons = buttons;
            SystemIcon = icon;
            Message = message;
            Text = caption;
        }

        public MessageBoxEnh(string message, string caption, bool showCancel, MessageBoxIcon icon, MessageBoxButtons? buttons) : this()
        {
            SystemButtons = buttons;
            SystemIcon = icon;
            Message = message;
            Text = caption;
            // The designer turns the control box off; true brings back the close box, and closing
            // through it ends with Result -1.
            ControlBox = showCancel;
        }

        public MessageBoxEnh(string message, string caption, MessageBoxIcon icon, MessageBoxButtons? buttons, bool rememberResult) : this()
        {
            SystemButtons = buttons;
            SystemIcon = icon;
            Message = message;
            Text = caption;
            RememberResult = rememberResult;
        }
        #endregion


        #region Form
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaint(e);
            // panelIcon only reserves the 32x32 spot; the icon is painted onto the form at that
            // location, and nothing is drawn when no image is set.
            if (panelIcon != null && _iconImage != null)
            {
                e.Graphics.DrawIcon(_iconImage, new System.Drawing.Rectangle(panelIcon.Location, new Size(32, 32)));
            }
        }

        private void MessageBoxEnh_Load(object sender, EventArgs e)
        {
            // The label and check box take the form's font so that MeasureString, which measures
            // with that font, matches what is rendered.
            chkDontAskAgain.Font = Font;
            labText.Font = Font;

            // Built-in buttons are added before custom ones, so the custom buttons appear to their
            // right; both sets may be present together.
            if (_SystemButtons.HasValue)
            {
                AddSystemButtons(_SystemButtons.Value);
            }
            

            if (_CustomButtons != null && _CustomButtons.Length > 0)
            {
                foreach (MessageBoxEnhButton thisButton in _CustomButtons)
                {
                    this.AddButton(thisButton.Text, thisButton.Result, thisButton.Help, thisButton.DefaultBtn, thisButton.CancelBtn);
                }
            }
            // Must run after every button is added, since it sums their widths, and before
            // positioning, which depends on the Width it sets.
            SetSize();
            
            if (Owner != null)
            {
                // Centres over the owner. For example, an owner at X 100 and 800 wide with a
                // 400-wide dialog gives 100 - (400 - 800) / 2 = 300, less the fixed frame border
                // width. TopMost is dropped so the dialog stays with its owner instead of floating
                // above other windows.
                Location = new System.Drawing.Point(Owner.Location.X - (Width - Owner.Width) / 2 - SystemInformation.FixedFrameBorderSize.Width, Owner.Location.Y + (Owner.Height - Height) / 2);
                TopMost = false;
            }
            else
            {
                // Without an owner, centres on the primary monitor's full size.
                Location = new System.Drawing.Point((SystemInformation.PrimaryMonitorSize.Width - Width) / 2, (SystemInformation.PrimaryMonitorSize.Height - Height) / 2);

            }
            if (_TimeOut > 0)
            {
                _Timer = new System.Windows.Forms.Timer();
                _Timer.Tick += new EventHandler(OnTimerTick);
                // Converts seconds to the timer's milliseconds, e.g. 30 becomes 30000.
                _Timer.Interval = _TimeOut * 1000;
                _Timer.Start();
            }
        }

        private void OnTimerTick(object sender, EventArgs e)
        {
            _Timer.Stop();
            // A timeout reports result 0 and sets DialogResult OK, so FormClosing leaves that 0 in
            // place.
            _Result = 0;
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

        private void MessageBoxEnh_Shown(object sender, EventArgs e)
        {
            // Gives the default button keyboard focus once the dialog is visible; an accept button
            // of any other type is left alone.
            if (AcceptButton != null)
            {
                if (AcceptButton is SimpleButton)
                {
                    (AcceptButton as SimpleButton).Focus();
                }
            }
        }

        /// <summary>
        /// Creates one button in panelButtons at (0, 0); SetSize later moves it into its place in
        /// the row. The result is boxed into Tag and later unboxed by OnButtonClicked. When several
        /// buttons are marked as default or cancel, the last one added wins.
        /// </summary>
        private void AddButton(string text, int result, string help, bool defaultButton, bool cancelButton)
        {
            var button = new SimpleButton();
            button.Text = text;
            button.Name = "btnAdd" + nextBtn;
            nextBtn++;
            button.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            button.ToolTipController = toolTipController1;
            button.LookAndFeel.UseDefaultLookAndFeel = true;
            button.LookAndFeel.UseWindowsXPTheme = false;
            button.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Style3D;
            button.Font = Font;
            if (!string.IsNullOrEmpty(help))
            {
                button.ToolTip = help;
            }
            if (defaultButton)
            {
                AcceptButton = button;
            }
            if (cancelButton)
            {
                CancelButton = button;
            }

            button.Tag = result;
            button.Click += new EventHandler(this.OnButtonClicked);

            // The 1000-pixel limit keeps typical captions on one line. The width is the measured
            // text plus BUTTON_PADDING, raised to at least 74: a caption measuring 30 pixels gives
            // 38, which becomes 74.
            Size bSize = MeasureString(text, 1000);
            int bWidth = bSize.Width + BUTTON_PADDING;
            if (bWidth < MIN_BUTTON_WIDTH)
            {
                bWidth = MIN_BUTTON_WIDTH;
            }
            button.Size = new Size(bWidth, BUTTON_HEIGHT);
            button.Location = new Point(0, 0);
            this.panelButtons.Controls.Add(button);
        }

        /// <summary>
        /// Maps a standard button set to localized captions and tooltips, with DialogResult values
        /// as integer results. OK, Retry and Yes become the default button, and the last Cancel or
        /// No becomes the cancel button. AbortRetryIgnore marks neither, and any other value adds
        /// no buttons.
        /// </summary>
        private void AddSystemButtons(MessageBoxButtons buttons)
        {
            switch (buttons)
            {
                case MessageBoxButtons.AbortRetryIgnore:
                    AddButton(StrResources.stAbort, (int)System.Windows.Forms.DialogResult.Abort, StrResources.stAbortHelp, false, false);
                    AddButton(StrResources.stRetry, (int)System.Windows.Forms.DialogResult.Retry, StrResources.stRetryHelp, false, false);
                    AddButton(StrResources.stIgnore, (int)System.Windows.Forms.DialogResult.Ignore, StrResources.stIgnoreHelp, false, false);
                    break;

                case MessageBoxButtons.OK:
                    AddButton(StrResources.stOK, (int)System.Windows.Forms.DialogResult.OK, StrResources.stOKHelp, true, false);
                    break;

                case MessageBoxButtons.OKCancel:
                    AddButton(StrResources.stOK, (int)System.Windows.Forms.DialogResult.OK, StrResources.stOKHelp, true, false);
                    AddButton(StrResources.stCancel, (int)System.Windows.Forms.DialogResult.Cancel, StrResources.stCancelHelp, false, true);
                    break;

                case MessageBoxButtons.RetryCancel:
                    AddButton(StrResources.stRetry, (int)System.Windows.Forms.DialogResult.Retry, StrResources.stRetryHelp, true, false);
                    AddButton(StrResources.stCancel, (int)System.Windows.Forms.DialogResult.Cancel, StrResources.stCancelHelp, false, true);
                    break;

                case MessageBoxButtons.YesNo:
                    AddButton(StrResources.stYes, (int)System.Windows.Forms.DialogResult.Yes, StrResources.stYesHelp, true, false);
                    AddButton(StrResources.stNo, (int)System.Windows.Forms.DialogResult.No, StrResources.stNoHelp, false, true);
                    break;

                case MessageBoxButtons.YesNoCancel:
                    AddButton(StrResources.stYes, (int)System.Windows.Forms.DialogResult.Yes, StrResources.stYesHelp, true, false);
                    // Inside YesNoCancel, No is neither default nor cancel; the cancel role goes
                    // to the Cancel button below.
                    AddButton(StrResources.stNo, (int)System.Windows.Forms.DialogResult.No, StrResources.stNoHelp, false, false);
                    AddButton(StrResources.stCancel, (int)System.Windows.Forms.DialogResult.Cancel, StrResources.stCancelHelp, false, true);
                    break;
            }
        }

        /// <summary>
        /// Stores the image as given and marks the icon kind as None, so SystemIcon no longer
        /// describes what is drawn.
        /// </summary>
        private void SetCustomIcon(System.Drawing.Icon value)
        {
            _standardIcon = MessageBoxIcon.None;
            _iconImage = value;
        }

        private void OnButtonClicked(object sender, EventArgs e)
        {
            // Assumes the sender's Tag holds the boxed int stored by AddButton. Setting
            // DialogResult to OK keeps FormClosing from resetting the stored result to -1.
            _Result = (int)(sender as SimpleButton).Tag;
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Maps an icon kind to a resource image. Hand and Stop share Error's value, Exclamation
        /// shares Warning's and Asterisk shares Information's, so they pick the same images. A
        /// number outside these cases leaves the previous image unchanged.
        /// </summary>
        private void SetSystemIcon(MessageBoxIcon value)
        {
            _standardIcon = value;
            switch (value)
            {
                case MessageBoxIcon.Error:
                    _iconImage = Resources.BlastIQ_Error;
                    break;
                case MessageBoxIcon.Warning:
                    _iconImage = Resources.BlastIQ_Warning;
                    break;
                case MessageBoxIcon.Information:
                    _iconImage = Resources.BlastIQ_Information;
                    break;
                case MessageBoxIcon.Question:
                    _iconImage = Resources.BlastIQ_Confirmation;
                    break;
                case MessageBoxIcon.None:
                    _iconImage = null;
                    break;
            }
        }

        /// <summary>
        /// Computes the client size and places the controls, in this order: button row width,
        /// hiding an empty icon or message, message wrap size, client width, client height, and
        /// then the positions of the icon, label and buttons.
        /// </summary>
        private void SetSize()
        {
            panelCheckBox.Visible = _RememberResult;

            int buttonWidth = 0;
            //Start by calculating the width of the buttons panel
            foreach (Control thisControl in this.panelButtons.Controls)
            {
                if (thisControl is SimpleButton)
                {
                    if (buttonWidth > 0)
                    {
                        buttonWidth += BUTTON_PADDING;
                    }
                    // First pass lays the buttons out left to right with an 8-pixel gap, e.g. two
                    // 74-wide buttons sit at x 0 and 82 for a total width of 156; the row is
                    // centred at the end.
                    thisControl.Location = new Point(buttonWidth, 8);
                    buttonWidth += (int)(thisControl as SimpleButton).Width;
                }
            }
            if (_iconImage == null)
            {
                // Zero size matters: later steps test panelIcon.Size.Width and height to decide
                // the wrap width and the label's vertical placement.
                panelIcon.Size = new Size(0, 0);
                panelIcon.Visible = false;
            }

            //Calculate the message size
            if (_Text == null || _Text.Trim().Length == 0)
            {
                labText.Size = new Size(0, 0);
                labText.Visible = false;
            }
            else
            {
                labText.Text = _Text;
                // Wrap width is 800 - 12 - 12 = 776, or 776 - (32 + 15) = 729 when the 32-pixel
                // icon is shown.
                int maxWidth = MAX_WIDTH - LEFT_PADDING - RIGHT_PADDING;
                if (panelIcon.Size.Width != 0)
                {
                    maxWidth -= panelIcon.Size.Width + ICON_MESSAGE_PADDING;
                }
                Size messageSize = MeasureString(labText.Text, maxWidth, labText.Font);
                labText.Size = messageSize;
                labText.Visible = true;
            }


            //Find the Width of the client area - we need the maximum width of the text + the icon 
            //and the total buttons width. Take the maximum of all 3. If this is less than the min
            //width, get the min width.
            int clientWidth = LEFT_PADDING + RIGHT_PADDING;
            if (labText.Visible)
            {
                clientWidth += labText.Size.Width;
            }
            if (panelIcon.Visible)
            {
                clientWidth += panelIcon.Size.Width + ICON_MESSAGE_PADDING;
            }
            // The button row plus side padding sets a floor, and MIN_WIDTH another; e.g. a
            // 156-wide row gives 180, which is then raised to 200.
            if (buttonWidth + LEFT_PADDING + RIGHT_PADDING > clientWidth)
            {
                clientWidth = buttonWidth + LEFT_PADDING + RIGHT_PADDING;
            }
            if (clientWidth < MIN_WIDTH)
            {
                clientWidth = MIN_WIDTH;
            }
            //Check the caption width
            Size captionSize = MeasureString(Text, MAX_WIDTH - LEFT_PADDING - RIGHT_PADDING, SystemInformation.MenuFont);
            // Widens the form so the title bar caption fits, but only when the caption plus left
            // padding is under 800 and wider than the current width; a longer caption leaves the
            // width unchanged.
            if (captionSize.Width + LEFT_PADDING < MAX_WIDTH && (captionSize.Width + LEFT_PADDING > clientWidth))
            {
                clientWidth = captionSize.Width + LEFT_PADDING;
            }

            //Find the client height. This will be the sum of the maximum height of the icon and 
            //message panels + the height of the buttons panel. If this is less than the min height
            // get the min height
            int clientHeight = 0;
            if (panelIcon.Visible || labText.Visible)
            {
                clientHeight += TOP_PADDING;
            }
            // Only the taller of the message and the icon adds to the height, each with a bottom
            // padding. For example, a 40-pixel message beside the 32-pixel icon gives 12 + 40 +
            // 12, and adding the 38-pixel button panel makes 102. The 27-pixel check box panel,
            // when shown, brings it to 129.
            if (labText.Visible)
            {
                if (labText.Size.Height > panelIcon.Size.Height)
                {
                    clientHeight += labText.Size.Height + TOP_PADDING;
                }
            }
            if (panelIcon.Visible)
            {
                if (labText.Size.Height < panelIcon.Size.Height)
                {
                    clientHeight += panelIcon.Size.Height + TOP_PADDING;
                }
            }
            if (panelCheckBox.Visible)
            {
                clientHeight += panelCheckBox.Size.Height;
            }
            clientHeight += panelButtons.Size.Height;
            // The total is raised to at least 100.
            if (clientHeight < MIN_HEIGHT)
            {
                clientHeight = MIN_HEIGHT;
            }
            ClientSize = new Size(clientWidth, clientHeight);

            //Layout the icon and message panels
            if (panelIcon.Visible)
            {
                panelIcon.Location = new Point(LEFT_PADDING, TOP_PADDING);
                if (labText.Size.Height > panelIcon.Size.Height)
                {
                    // With the icon at x 12, the label starts at 12 + 32 + 15 = 59 and is
                    // top-aligned when it is taller than the icon.
                    labText.Location = new Point(panelIcon.Right + ICON_MESSAGE_PADDING, TOP_PADDING);
                }
                else
                {
                    // A label shorter than the icon is centred on it vertically, e.g. a 15-pixel
                    // label gets y = 12 + (32 - 15) / 2 = 20 after integer division.
                    labText.Location = new Point(panelIcon.Right + ICON_MESSAGE_PADDING, TOP_PADDING + (panelIcon.Height - labText.Height) / 2);
                }
            }
            else
            {
                // With no icon, the message is centred horizontally in the client area.
                labText.Location = new Point((ClientSize.Width - labText.Size.Width) / 2, TOP_PADDING);
            }
            //Center the buttons
            int buttonsLeftPad = (ClientSize.Width - buttonWidth) / 2;
            foreach (Control thisControl in this.panelButtons.Controls)
            {
                if (thisControl is SimpleButton)
                {
                    // Shifts the whole row by half the spare width, e.g. a 156-wide row in a
                    // 200-wide client moves right by 22. Each button's y is set to BUTTON_PADDING,
                    // the same 8 used in the first pass.
                    thisControl.Location = new Point(thisControl.Left + buttonsLeftPad, BUTTON_PADDING);
                }
            }
        }

        /// <summary>
        /// Measures text with GDI+ on the label's Graphics, wrapped at maxWidth, and rounds each
        /// dimension up and adds 2 pixels; 120.3 x 13.1 becomes 123 x 16.
        /// </summary>
        private Size MeasureString(string str, int maxWidth, Font font)
        {
            Graphics g = labText.CreateGraphics();
            SizeF strSize = g.MeasureString(str, font, maxWidth, StringFormat.GenericDefault);
            g.Dispose();
            return new Size((int)Math.Ceiling(strSize.Width) + 2, (int)Math.Ceiling(strSize.Height) + 2);
        }

        /// <summary>
        /// Shorthand that measures with the form's own font.
        /// </summary>
        private Size MeasureString(string str, int maxWidth)
        {
            return MeasureString(str, maxWidth, Font);
        }

        #endregion

        #region Static methods
        /// <summary>
        /// The DialogResult overloads convert the integer Result with Enum.ToObject, so a Result of
        /// -1, or a custom value, gives a DialogResult that matches no named member. This overload
        /// also shows the check box and returns whether it was ticked through remember.
        /// </summary>
        public static System.Windows.Forms.DialogResult Show(System.Windows.Forms.Form owner, string message, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, out bool remember)
        {
            using (var frm = new MessageBoxEnh(message, caption, icon, buttons))
            {
                frm.RememberResult = true;
                frm.ShowDialog(owner);
                remember = frm.RememberResult;
                return (System.Windows.Forms.DialogResult)Enum.ToObject(typeof(System.Windows.Forms.DialogResult), frm.Result);
            }
        }


        public static System.Windows.Forms.DialogResult Show(System.Windows.Forms.Form owner, string message, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            using (var frm = new MessageBoxEnh(message, caption, icon, buttons))
            {
                frm.ShowDialog(owner);
                return (System.Windows.Forms.DialogResult)Enum.ToObject(typeof(System.Windows.Forms.DialogResult), frm.Result);
            }
        }

        public static System.Windows.Forms.DialogResult Show(System.Windows.Forms.Form owner, string message, string caption)
        {
            return Show(owner, message, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// The int overloads return Result unchanged, which suits custom buttons with their own
        /// result numbers. Passing null buttons shows only the custom ones.
        /// </summary>
        public static int Show(System.Windows.Forms.Form owner, string message, string caption, MessageBoxButtons? buttons, MessageBoxIcon icon, MessageBoxEnhButton[] customButtons)
        {
            using(var frm = new MessageBoxEnh(message, caption, icon, buttons))
            {
                frm.CustomButtons = customButtons;
                frm.ShowDialog(owner);
                return frm.Result;
            }
        }

        /// <summary>
        /// timeOut is in seconds, and the dialog closes itself with result 0 when it runs out.
        /// </summary>
        public static int Show(System.Windows.Forms.Form owner, string message, string caption, MessageBoxButtons? buttons, MessageBoxIcon icon, MessageBoxEnhButton[] customButtons, int timeOut)
        {
            using (var frm = new MessageBoxEnh(message, caption, icon, buttons))
            {
                frm.TimeOut = timeOut;
                frm.CustomButtons = customButtons;
                frm.ShowDialog(owner);
                return frm.Result;
            }
        }

        public static int Show(System.Windows.Forms.Form owner, string message, string caption, MessageBoxButtons? buttons, MessageBoxIcon icon, MessageBoxEnhButton[] customButtons, out bool remember)
        {
            using (var frm = new MessageBoxEnh(message, caption, icon, buttons))
            {
                frm.RememberResult = true;
                frm.CustomButtons = customButtons;
                frm.ShowDialog(owner);
                remember = frm.RememberResult;
                return frm.Result;
            }
        }

        public static int Show(System.Windows.Forms.Form owner, string message, string caption, MessageBoxButtons? buttons, MessageBoxIcon icon, MessageBoxEnhButton[] customButtons, out bool remember, int timeOut)
        {
            using (var frm = new MessageBoxEnh(message, caption, icon, buttons))
            {
                frm.TimeOut = timeOut;
                frm.RememberResult = true;
                frm.CustomButtons = customButtons;
                frm.ShowDialog(owner);
                remember = frm.RememberResult;
                return frm.Result;
            }
        }

        public static System.Windows.Forms.DialogResult Show(string message, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, out bool remember)
        {
            using (var frm = new MessageBoxEnh(message, caption, icon, buttons))
            {
                frm.RememberResult = true;
                frm.ShowDialog();
                remember = frm.RememberResult;
                return (System.Windows.Forms.DialogResult)Enum.ToObject(typeof(System.Windows.Forms.DialogResult), frm.Result);
            }
        }

        public static System.Windows.Forms.DialogResult Show(string message)
        {
            using(var frm = new MessageBoxEnh(message, StrResources.stMessage, MessageBoxIcon.Information, MessageBoxButtons.OK))
            {
                frm.ShowDialog();
                return (System.Windows.Forms.DialogResult)Enum.ToObject(typeof(System.Windows.Forms.DialogResult), frm.Result);
            }
        }

        public static System.Windows.Forms.DialogResult Show(string message, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            using(var frm = new MessageBoxEnh(message, caption, icon, buttons))
            {
                frm.ShowDialog();
                return (System.Windows.Forms.DialogResult)Enum.ToObject(typeof(System.Windows.Forms.DialogResult), frm.Result);
            }
            
        }

        public static System.Windows.Forms.DialogResult Show(string message, string caption)
        {
            return Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        } 

        /// <summary>
        /// Returns an unshown instance that the caller can adjust before passing it to Show or
        /// ShowWithDialogResult.
        /// </summary>
        public static MessageBoxEnh Create(string message, string caption, MessageBoxButtons? buttons, MessageBoxIcon icon)
        {
            return new MessageBoxEnh(message, caption, icon, buttons);
        }

        /// <summary>
        /// Takes ownership: the form is disposed once the dialog closes, so the instance cannot be
        /// reused afterwards.
        /// </summary>
        public static int Show(MessageBoxEnh mb)
        {
            using (mb)
            {
                mb.ShowDialog();
                return mb.Result;
            }
        }

        public static System.Windows.Forms.DialogResult ShowWithDialogResult(MessageBoxEnh mb)
        {
            using (mb)
            {
                mb.ShowDialog();
                return (DialogResult)Enum.ToObject(typeof(DialogResult), mb.Result);
            }
        }
        public static int Show(string message, string caption, MessageBoxButtons? buttons, MessageBoxIcon icon, MessageBoxEnhButton[] customButtons)
        {
            using(var frm = new MessageBoxEnh(message, caption, icon, buttons))
            {
                frm.CustomButtons = customButtons;
                frm.ShowDialog();
                return frm.Result;
            }
        }

        /// <summary>
        /// showCancel sets ControlBox, which the designer turns off. When it is on, closing through
        /// the close box returns -1.
        /// </summary>
        public static int Show(string message, string caption, bool showCancel, MessageBoxButtons? buttons, MessageBoxIcon icon, MessageBoxEnhButton[] customButtons)
        {
			using (var frm = new MessageBoxEnh(message, caption, icon, buttons))
            {
				frm.CustomButtons = customButtons;
				frm.ControlBox = showCancel;
				frm.ShowDialog();
                return frm.Result;
            }
		}

        public static int Show(System.Windows.Forms.IWin32Window owner, string message, string caption, bool showCancel, MessageBoxButtons? buttons, MessageBoxIcon icon, MessageBoxEnhButton[] customButtons)
        {
            using (var frm = new MessageBoxEnh(message, caption, icon, buttons))
            {
                frm.CustomButtons = customButtons;
                frm.ControlBox = showCancel;
                frm.ShowDialog(owner);
                return frm.Result;
            }
        }

        /// <summary>
        /// The designer hides the dialog from the taskbar; this variant shows it there.
        /// </summary>
        public static int ShowInTaskBar(string message, string caption, MessageBoxButtons? buttons, MessageBoxIcon icon, MessageBoxEnhButton[] customButtons)
		{
			using (var frm = new MessageBoxEnh(message, caption, icon, buttons))
            {
                frm.CustomButtons = customButtons;
                frm.ShowInTaskbar = true;
                frm.ShowDialog();
				return frm.Result;
			}
		}

        public static int Show(string message, string caption, MessageBoxButtons? buttons, MessageBoxIcon icon, MessageBoxEnhButton[] customButtons, out bool remember)
        {
            using (var frm = new MessageBoxEnh(message, caption, icon, buttons))
            {
                frm.RememberResult = true;
                frm.CustomButtons = customButtons;
                frm.ShowDialog();
                remember = frm.RememberResult;
                return frm.Result;
            }
        }


        public static int Show(string message, string caption, MessageBoxButtons? buttons, MessageBoxIcon icon, MessageBoxEnhButton[] customButtons, out bool remember, int timeOut)
        {
            using (var frm = new MessageBoxEnh(message, caption, icon, buttons))
            {
                frm.TimeOut = timeOut;
                frm.RememberResult = true;
                frm.CustomButtons = customButtons;
                frm.ShowDialog();
                remember = frm.RememberResult;
                return frm.Result;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The translation check has a single view of this form.
        /// </summary>
        public int GetNumTranslationViews()
        {
            return 1;
        }

        /// <summary>
        /// The first call adds sample OK, Retry and Cancel buttons directly. It requests Yes and No
        /// for Load to add, and turns the check box on, so every caption appears at once. The icon
        /// kind is set through the field, so the drawn image is not changed. Show opens the form
        /// without blocking, and Load runs at the first display.
        /// </summary>
        public void ShowTranslationView(int view)
        {
            if (_FirstTime)
            {
                AddSystemButtons(MessageBoxButtons.OK);
                AddSystemButtons(MessageBoxButtons.RetryCancel);
                _SystemButtons = MessageBoxButtons.YesNo;
                _RememberResult = true;
                _standardIcon = MessageBoxIcon.Warning;
            }
            Show();
            _FirstTime = false;
        }
        #endregion

        private void MessageBoxEnh_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Closing through the close box, or any other path that leaves DialogResult as Cancel,
            // overwrites any stored result with -1; button clicks and the timer set OK first to
            // avoid this.
            if(DialogResult == DialogResult.Cancel)
            {
                _Result = -1;
            }
        }

        private void labText_HyperlinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
        {
            // The label accepts HTML strings, so links in the message raise this event. The link
            // text is passed to Process.Start as given.
            Process.Start(e.Link);
        }

        /// <summary>
        /// The explicit interface members forward to the form's own Hide, Close and Location.
        /// </summary>
        void IFormTranslationCheck.Hide()
        {
            this.Hide();
        }

        void IFormTranslationCheck.Close()
        {
            this.Close();
        }

        Point IFormTranslationCheck.Location
        {
            get { return this.Location; }
            set { this.Location = value; }
        }
    }
}
