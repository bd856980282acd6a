using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Properties;
using Galmevo.SPCommon.Reporting;

namespace Galmevo.SPCommon.Tools
{
    /// <summary>
    /// The blast report tool: opens the blast report wizard over the plan view and, while the
    /// wizard's page format page is shown, marks the part of the view that goes on the page.
    /// </summary>
    public class SPBlastReportTool : BaseTool
    {
        // Part of the view width/height left free on each side of the print frame.
        private const float FRAME_MARGIN = 0.05f;

        private readonly SPPrintMgrTool.AfterPrintDelegate _AfterPrint;
        private frmBlastReport _Form;
        private bool _ShowFrame;

        public SPBlastReportTool(BarItem button, SPPrintMgrTool.AfterPrintDelegate afterPrint) : base(button)
        {
            _ToolType = ToolMode.Design;
            _ToolName = StrResources.stBlastReportTool;
            _ToolHint = StrResources.stBlastReportTool;
            _AfterPrint = afterPrint;
        }

        /// <summary>The legends drawn after the design on a printed page.</summary>
        public SPPrintMgrTool.AfterPrintDelegate AfterPrint { get { return _AfterPrint; } }

        /// <summary>Whether the print frame is drawn on the view.</summary>
        public bool ShowFrame
        {
            get { return _ShowFrame; }
            set
            {
                _ShowFrame = value;
                _Manager?.EditView?.RefreshViewImmediate();
            }
        }

        /// <summary>The printed part of the view, in view pixels.</summary>
        public Rectangle ScreenRectangle
        {
            get
            {
                Control view = _Manager?.EditView as Control;
                if (view == null)
                    return Rectangle.Empty;
                int dx = (int)(view.ClientSize.Width * FRAME_MARGIN);
                int dy = (int)(view.ClientSize.Height * FRAME_MARGIN);
                return new Rectangle(dx, dy, view.ClientSize.Width - 2 * dx, view.ClientSize.Height - 2 * dy);
            }
        }

        /// <summary>
        /// The scale 1:n at which the frame's height in the world fills a page of paperHeight mm:
        /// e.g. a frame 200 m high on 200 mm of paper gives 1:1000.
        /// </summary>
        public double FreeScale(float paperHeight)
        {
            EVOpenGLControl view = _Manager?.EditView as EVOpenGLControl;
            if (view == null || paperHeight <= 0)
                return 0;
            double pixelsPerMetre = view.PixelsPerMetre();
            if (pixelsPerMetre <= 0)
                return 0;
            double worldHeight = ScreenRectangle.Height / pixelsPerMetre;
            return worldHeight * 1000.0 / paperHeight;
        }

        /// <summary>The wizard's page settings changed: the print frame is drawn again.</summary>
        public void ControlPanelItemChanged()
        {
            if (_ShowFrame)
                _Manager?.EditView?.RefreshViewImmediate();
        }

        public override void OnClick()
        {
            if (_Form == null || _Form.IsDisposed)
            {
                _Form = new frmBlastReport(_Manager.EntityOwner, this);
                _Form.FormClosed += (s, e) => { _Form = null; ShowFrame = false; };
            }
            else
            {
                _Form.Sync(_Manager.EntityOwner, this);
            }
            _Form.Show(_Manager._ParentForm);
        }

        public override void Closing()
        {
            if (_Form != null && !_Form.IsDisposed)
                _Form.Close();
            _Form = null;
            _ShowFrame = false;
        }

        /// <summary>Ends the tool: closes the wizard and goes back to the default tool.</summary>
        public void Close()
        {
            _ShowFrame = false;
            if (_Manager != null && _Manager.CurrentTool == this)
                _Manager.CurrentTool = _Manager.DefaultTool;
            else
                Closing();
        }

        public override void AfterRender(EVOpenGLControl glcontrol)
        {
            if (!_ShowFrame)
                return;
            Rectangle r = ScreenRectangle;
            using (Graphics gr = glcontrol.CreateGraphics())
            using (var pen = new Pen(Color.Red, 2))
            {
                gr.DrawRectangle(pen, r);
            }
        }
    }
}
