namespace Galmevo.SPCommon
{
	using System.Windows.Forms;

	#region Types

	#region Class

	/// <summary>
	/// Description of FloatingWindow.
	/// </summary>
	public class FloatingWindow
	{
        /// <summary>
        /// The General caption of the floating window
        /// </summary>
        private string _DataCaption = "";
        private FloatingWindowType _Type;
		private Form _Window;

        /// <summary>
        /// Constructor
        /// </summary>
		public FloatingWindow()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="atype">Type of the data held by the window</param>
        /// <param name="caption">Caption of the window</param>
        /// <param name="form">The Windows Form representing the data</param>
        public FloatingWindow(FloatingWindowType atype, string caption, Form form)
        {
            _Type = atype;
            _Window = form;
            // Set through the property so the form title is updated too.
            this.DataCaption = caption;
        }

        /// <summary>
        /// String representing the type of data displayed in the window's caption
        /// </summary>
        public string DataCaption
        {
            get { return _DataCaption; }
            set
            {
                _DataCaption = value;
                if (_Window != null)
                {
                    _Window.Text = _DataCaption;
                }
            }
        }

        /// <summary>
        /// The actual Windows Form displaying the data
        /// </summary>
        public Form Window
        {
            get{return _Window;}
        }


        /// <summary>
        /// Make this window active - bring to front
        /// </summary>
        /// <returns>Returns false if window not valid</returns>
        public bool ShowWindow()
		{
			// Returns false once CloseWindow has detached the form.
			if (_Window == null) return false;

            // A minimised form would not become visible just by being brought to front.
            if (_Window.WindowState == FormWindowState.Minimized)
                _Window.WindowState = FormWindowState.Normal;

			_Window.BringToFront();
            return true;
        }

        /// <summary>
        /// Disconnect the Windows Form from this window.
        /// </summary>
        public void CloseWindow()
        {
            // Only drops the reference; the form is neither closed nor disposed here.
            _Window = null;   // The form will have been closed elsewhere
        }


	}

	#endregion Class

	#endregion Types
}
