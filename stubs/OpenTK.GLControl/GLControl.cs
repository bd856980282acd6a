// Stand-in for OpenTK.GLControl (the package is not served): a UserControl that makes a real OpenGL
// context on its own window through OpenTK 2.0 (WGL on Windows, GLX through Mono's X11 driver elsewhere).
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using OpenTK.Graphics;
using OpenTK.Platform;

namespace OpenTK
{
    public class GLControl : UserControl
    {
        private readonly GraphicsMode _Mode;
        private readonly int _Major, _Minor;
        private readonly GraphicsContextFlags _Flags;
        private IGraphicsContext _Context;
        private IWindowInfo _WindowInfo;
        private IntPtr _Display;
        private bool? _VSync;
        private readonly bool _DesignMode;

        public GLControl() : this(GraphicsMode.Default) { }

        public GLControl(GraphicsMode mode) : this(mode, 1, 0, GraphicsContextFlags.Default) { }

        public GLControl(GraphicsMode mode, int major, int minor, GraphicsContextFlags flags)
        {
            _Mode = mode ?? throw new ArgumentNullException(nameof(mode));
            _Major = major;
            _Minor = minor;
            _Flags = flags;
            Toolkit.Init(new ToolkitOptions { Backend = PlatformBackend.PreferNative });
            SetStyle(ControlStyles.Opaque | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
            DoubleBuffered = false;
            _DesignMode = LicenseManager.UsageMode == LicenseUsageMode.Designtime;
        }

        [Browsable(false)]
        public IGraphicsContext Context
        {
            get { EnsureContext(); return _Context; }
        }

        [Browsable(false)]
        public IWindowInfo WindowInfo => _WindowInfo;

        public GraphicsMode GraphicsMode
        {
            get { EnsureContext(); return _Context.GraphicsMode; }
        }

        public bool VSync
        {
            get
            {
                if (!IsHandleCreated || _Context == null) return _VSync ?? true;
                return _Context.SwapInterval != 0;
            }
            set
            {
                if (!IsHandleCreated || _Context == null) { _VSync = value; return; }
                _Context.SwapInterval = value ? 1 : 0;
            }
        }

        [Browsable(false)]
        public bool IsIdle
        {
            get
            {
                EnsureContext();
                return _Display == IntPtr.Zero ? true : XPending(_Display) == 0;
            }
        }

        public float AspectRatio => ClientSize.Width / (float)ClientSize.Height;

        public void MakeCurrent()
        {
            EnsureContext();
            _Context.MakeCurrent(_WindowInfo);
        }

        public void SwapBuffers()
        {
            EnsureContext();
            _Context.SwapBuffers();
        }

        private void EnsureContext()
        {
            if (IsDisposed) throw new ObjectDisposedException(GetType().Name);
            if (!IsHandleCreated) CreateControl();
            if (!IsHandleCreated) CreateHandle();
            if (_Context == null || _Context.IsDisposed) CreateContext();
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                if (Configuration.RunningOnWindows)
                    cp.ClassStyle |= 0x1 | 0x2 | 0x20; // CS_VREDRAW | CS_HREDRAW | CS_OWNDC
                return cp;
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            if (!_DesignMode) CreateContext();
            base.OnHandleCreated(e);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            _Context?.Dispose();
            _Context = null;
            _WindowInfo?.Dispose();
            _WindowInfo = null;
        }

        protected override void OnResize(EventArgs e)
        {
            if (_Context != null && _WindowInfo != null) _Context.Update(_WindowInfo);
            base.OnResize(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (_DesignMode) e.Graphics.Clear(BackColor);
            base.OnPaint(e);
        }

        private void CreateContext()
        {
            _Context?.Dispose();
            _WindowInfo?.Dispose();
            GraphicsMode mode = _Mode;
            if (Configuration.RunningOnWindows)
            {
                _WindowInfo = Utilities.CreateWindowsWindowInfo(Handle);
            }
            else if (Configuration.RunningOnX11)
            {
                // Mono's X11 driver keeps its display, root window and screen in static fields.
                Type xplat = Type.GetType("System.Windows.Forms.XplatUIX11, System.Windows.Forms");
                if (xplat == null) throw new PlatformNotSupportedException("System.Windows.Forms.XplatUIX11 is missing");
                _Display = (IntPtr)StaticField(xplat, "DisplayHandle");
                IntPtr root = (IntPtr)StaticField(xplat, "RootWindow");
                int screen = (int)StaticField(xplat, "ScreenNo");
                // WinForms windows on X11 carry no alpha channel, so ask for a 24-bit colour format.
                mode = new GraphicsMode(new ColorFormat(mode.ColorFormat.Red, mode.ColorFormat.Green, mode.ColorFormat.Blue, 0),
                    mode.Depth, mode.Stencil, mode.Samples, mode.AccumulatorFormat, mode.Buffers, mode.Stereo);
                _WindowInfo = Utilities.CreateX11WindowInfo(_Display, screen, Handle, root, IntPtr.Zero);
            }
            else
            {
                _WindowInfo = Utilities.CreateMacOSWindowInfo(Handle);
            }
            var context = new GraphicsContext(mode, _WindowInfo, _Major, _Minor, _Flags);
            _Context = context;
            _Context.MakeCurrent(_WindowInfo);
            ((IGraphicsContextInternal)_Context).LoadAll();
            if (_VSync.HasValue)
            {
                _Context.SwapInterval = _VSync.Value ? 1 : 0;
                _VSync = null;
            }
        }

        private static object StaticField(Type type, string name)
        {
            return type.GetField(name, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        }

        [DllImport("libX11")]
        private static extern int XPending(IntPtr display);
    }
}
