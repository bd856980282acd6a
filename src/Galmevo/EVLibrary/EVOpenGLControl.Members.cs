using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using Calnoza.Utils;
using DevExpress.XtraPrinting;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using Galmevo.EVLibrary.TextPrinter.Graphics;

namespace Galmevo.EVLibrary
{
    /// <summary>Gives the view objects a view draws besides those of its data owner.</summary>
    public delegate IEnumerable<EVBaseViewObject> GetViewObjectsDelegate(IDataView view);

    /// <summary>
    /// The state of the view (camera, drawing lists, print settings, grid, selection names) and
    /// the edit-view members the tools use: picking, grips, grid and axes switches, view modes.
    /// </summary>
    public partial class EVOpenGLControl
    {
        private const int BUF_SIZE = 4096;

        // model and camera
        private IEntityOwner _Owner;
        private ToolManager _ToolManager;
        private EVOpenGLControlState _Viewport = new EVOpenGLControlState(false);
        private readonly Stack<EVOpenGLControlState> _ViewportStack = new Stack<EVOpenGLControlState>();
        private T3DVector _CoordinateOrigin = new T3DVector(0, 0, 0);
        private T3DVector _ReferencePoint = new T3DVector(0, 0, 0);
        private T3DRectPrism _DataExtents = new T3DRectPrism();
        private Matrix4 _ModelViewMatrix = Matrix4.Identity;
        private Matrix4 _ProjectionMatrix = Matrix4.Identity;
        private readonly int[] _ViewportMatrix = new int[4];
        private float _MinimumZoomSize = 10f;
        private ZoomMode _Zoomable = ZoomMode.Full;
        private bool _TunnelsMode;

        /// <summary>Told after the camera moves.</summary>
        public ViewportChangedDelegate _ViewportChanged;

        // what is drawn
        private List<EVBaseViewObject> _ViewObjects = new List<EVBaseViewObject>();
        private List<EVBaseViewObject> _RevViewObjects = new List<EVBaseViewObject>();
        private GetViewObjectsDelegate _GetViewObjects;
        private Set<ViewObjectMode> _ViewMode = new Set<ViewObjectMode>();
        private bool _RevDrawOrder;
        private bool _Update = true;
        private bool _ReDraw = true;
        private bool _NoDataToDisplay;
        private AfterRenderDelegate _AfterRender;
        private AfterRenderDelegate _BeforeRender;
        private EVGridObject _GridObject = new EVGridObject();
        private EVGradeLineObject _GradeLineObject;
        private bool _ShowAxes;
        private bool _BlackBackground;
        private readonly Dictionary<Point, int> _GripOverlap = new Dictionary<Point, int>();
        private ITextureProvider _TextureProvider;
        private int _MaxTextureSize = 1024;
        private bool _SupportsNonPowerOfTwo = true;
        private int _DisplayListBase;
        private int _NumberDisplayLists;
        private readonly Stopwatch _Stopwatch = new Stopwatch();

        // picking
        private readonly List<SelectData> _SelectionData = new List<SelectData>();
        private readonly int[] _SelectBuffer = new int[BUF_SIZE];

        // flashing a point
        private T3DVector _FlashCoords = new T3DVector(0, 0, 0);
        private int _FlashState;
        private readonly System.Timers.Timer _FlashTimer = new System.Timers.Timer(250);

        // text
        private ITextPrinter _TextPrinter = new Galmevo.EVLibrary.TextPrinter.Graphics.TextPrinter(TextQuality.High);
        public TextPrinterOptions _TextPrinterOptions = TextPrinterOptions.Default;
        private Font _TextPrintFont = new Font("Arial", 8f);
        private Font _SaveTextPrintFont;
        private Font _PrinterFont = new Font("Arial", 8f);

        // printing
        private bool _BlackAndWhite;
        private bool _UseLayerColor;
        private double _UserScale = 1;
        private double _PrintScale = 1;
        private Rectangle _PrinterScreenRect = Rectangle.Empty;
        private BrickGraphics _BrickGraph;
        private LinkBase _PrintableComponentLink;

        // Depth is squeezed by this factor after the orthographic projection, so far data stays inside the depth range.
        public float Z_COMPRESSION = 0.5f;
        private const float DRAW_GRIP_Z_OFFSET = 0f;
        private const int GRIP_HALF_SIZE = 3;
        public readonly Color GRIP_COLOR = Color.Blue;
        public readonly Color GRIP_LOCKED_COLOR = Color.Red;

        // Unit circles: 8 and 18 segments, closed (first point repeated).
        private static readonly double[,] CircleData = UnitCircle(8);
        private static readonly double[,] SmoothCircleData = UnitCircle(18);

        private bool _2DMode;
        private System.Diagnostics.PerformanceCounter ramCounter;

        // Display lists made when the OpenGL context is made.
        private int SOLID_GRIP_DISPLAY_LIST { get { return _DisplayListBase; } }
        private int HOLLOW_GRIP_DISPLAY_LIST { get { return _DisplayListBase + 1; } }
        private int END_2D_GRAPHICS_LIST { get { return _DisplayListBase + 2; } }
        private int AXES_DISPLAY_LIST { get { return _DisplayListBase + 3; } }

        /// <summary>Corners (in loop order) of another view's area, drawn as a frame in an overview.</summary>
        public T3DVector[] ViewExtents { get; set; }

        public EVOpenGLControl()
            : base(new OpenTK.Graphics.GraphicsMode(new OpenTK.Graphics.ColorFormat(8, 8, 8, 8), 24, 8))
        {
            _FlashTimer.AutoReset = true;
            _FlashTimer.Elapsed += (s, e) =>
            {
                if (_FlashState <= 0) { _FlashTimer.Stop(); return; }
                if (IsHandleCreated) BeginInvoke(new Action(Invalidate));
            };
        }

        private static double[,] UnitCircle(int segments)
        {
            var data = new double[segments + 1, 2];
            for (int k = 0; k <= segments; k++)
            {
                double a = 2 * Math.PI * k / segments;
                data[k, 0] = Math.Cos(a);
                data[k, 1] = Math.Sin(a);
            }
            return data;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            MakeCurrent();
            CreateDisplayLists();
            int size;
            GL.GetInteger(GetPName.MaxTextureSize, out size);
            if (size > 0) _MaxTextureSize = size;
            s_MaxTextureSize = _MaxTextureSize;
            s_SupportsNonPowerOfTwo = _SupportsNonPowerOfTwo;
            SetupViewport();
            ProjectionChanged();
        }

        private void CreateDisplayLists()
        {
            _NumberDisplayLists = 4;
            _DisplayListBase = GL.GenLists(_NumberDisplayLists);

            GL.NewList(SOLID_GRIP_DISPLAY_LIST, ListMode.Compile);
            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
            GL.Begin(PrimitiveType.Quads);
            GL.Vertex2(-GRIP_HALF_SIZE, -GRIP_HALF_SIZE);
            GL.Vertex2(GRIP_HALF_SIZE, -GRIP_HALF_SIZE);
            GL.Vertex2(GRIP_HALF_SIZE, GRIP_HALF_SIZE);
            GL.Vertex2(-GRIP_HALF_SIZE, GRIP_HALF_SIZE);
            GL.End();
            GL.EndList();

            GL.NewList(HOLLOW_GRIP_DISPLAY_LIST, ListMode.Compile);
            GL.Begin(PrimitiveType.LineLoop);
            GL.Vertex2(-GRIP_HALF_SIZE, -GRIP_HALF_SIZE);
            GL.Vertex2(GRIP_HALF_SIZE, -GRIP_HALF_SIZE);
            GL.Vertex2(GRIP_HALF_SIZE, GRIP_HALF_SIZE);
            GL.Vertex2(-GRIP_HALF_SIZE, GRIP_HALF_SIZE);
            GL.End();
            GL.EndList();

            // Undoes Prepare2DGraphics: the two matrices it pushed are popped.
            GL.NewList(END_2D_GRAPHICS_LIST, ListMode.Compile);
            GL.MatrixMode(MatrixMode.Projection);
            GL.PopMatrix();
            GL.MatrixMode(MatrixMode.Modelview);
            GL.PopMatrix();
            GL.EndList();

            GL.NewList(AXES_DISPLAY_LIST, ListMode.Compile);
            GL.LineWidth(2f);
            GL.Begin(PrimitiveType.Lines);
            GL.Color3(Color.Red); GL.Vertex3(0, 0, 0); GL.Vertex3(1, 0, 0);
            GL.Color3(Color.Green); GL.Vertex3(0, 0, 0); GL.Vertex3(0, 1, 0);
            GL.Color3(Color.Blue); GL.Vertex3(0, 0, 0); GL.Vertex3(0, 0, 1);
            GL.End();
            GL.LineWidth(1f);
            GL.EndList();
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!DesignMode) DoPaint();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (IsHandleCreated && Width > 0 && Height > 0)
            {
                MakeCurrent();
                SetupViewport();
                ProjectionChanged();
                Invalidate();
            }
        }

        /// <summary>The grid the view draws and snaps to.</summary>
        public EVGridObject GridObject
        {
            get { return _GridObject; }
            set { _GridObject = value ?? new EVGridObject(); Invalidate(); }
        }

        /// <summary>Draws the objects in the other order, so the first ones lie on top.</summary>
        public bool ReverseDrawOrder
        {
            get { return _RevDrawOrder; }
            set { _RevDrawOrder = value; Invalidate(); }
        }

        public bool ShowAxes
        {
            get { return _ShowAxes; }
            set { _ShowAxes = value; Invalidate(); }
        }

        public bool ShowGrid
        {
            get { return _GridObject.ShowGrid; }
            set { _GridObject.ShowGrid = value; Invalidate(); }
        }

        public bool ShowGridLabels
        {
            get { return _GridObject.ShowGridLabels; }
            set { _GridObject.ShowGridLabels = value; Invalidate(); }
        }

        public bool SnapToGrid
        {
            get { return _GridObject.SnapToGrid; }
            set { _GridObject.SnapToGrid = value; }
        }

        /// <summary>The modes the view objects are drawn in.</summary>
        public Set<ViewObjectMode> ViewMode
        {
            get { return _ViewMode; }
        }

        public bool BlackAndWhite
        {
            get { return _BlackAndWhite; }
            set { _BlackAndWhite = value; }
        }

        /// <summary>Loads a pick name for the object with no extra data.</summary>
        public void AddSelectName(object anObject)
        {
            AddSelectName(anObject, null);
        }

        /// <summary>
        /// Draws the view objects in selection mode around the mouse and gives the object drawn
        /// nearest the front there, with the data it loaded with its pick name.
        /// </summary>
        public bool TestPickObject(int x, int y, out object picked, out object data, bool selectedOnly)
        {
            picked = null;
            data = null;
            if (!IsHandleCreated || Width <= 0 || Height <= 0) return false;
            MakeCurrent();
            // The pick is made with the view's own viewport and camera, whatever was drawn last.
            GL.Viewport(0, 0, Width, Height);
            GL.MatrixMode(MatrixMode.Modelview);
            GL.LoadMatrix(ref _ModelViewMatrix);
            int hit = SelectAt(new Rectangle(x, Height - y, 2 * PickTolerance, 2 * PickTolerance), selectedOnly);
            if (hit < 0 || hit >= _SelectionData.Count) return false;
            picked = _SelectionData[hit].obj;
            data = _SelectionData[hit].data;
            return picked != null;
        }

        /// <summary>How many pixels from the mouse an object may be drawn and still be picked.</summary>
        public int PickTolerance { get; set; } = 3;

        /// <summary>The selected view object with a grip under the mouse, and the grip's index.</summary>
        public bool TestGripObject(int x, int y, out object picked, out int grip)
        {
            picked = null;
            grip = -1;
            foreach (EVBaseViewObject v in _ViewObjects)
            {
                if (!v.Entity.Selected) continue;
                int g = v.CheckGrips(x, y);
                if (g >= 0)
                {
                    picked = v;
                    grip = g;
                    return true;
                }
            }
            return false;
        }

        private const int SYMBOL_HALF_SIZE = 4;

        /// <summary>A cross of lines at the point's place on the screen; 2D graphics must be open.</summary>
        public void DrawStandardCrossRaw(T3DVector p)
        {
            if (!WorldToGLScreen(p.X, p.Y, p.Z, out Point pt)) return;
            GL.Begin(PrimitiveType.Lines);
            GL.Vertex2(pt.X - SYMBOL_HALF_SIZE, pt.Y); GL.Vertex2(pt.X + SYMBOL_HALF_SIZE + 1, pt.Y);
            GL.Vertex2(pt.X, pt.Y - SYMBOL_HALF_SIZE); GL.Vertex2(pt.X, pt.Y + SYMBOL_HALF_SIZE + 1);
            GL.End();
        }

        /// <summary>A square outline round the point's place on the screen; 2D graphics must be open.</summary>
        public void DrawStandardSquareRaw(T3DVector p)
        {
            if (!WorldToGLScreen(p.X, p.Y, p.Z, out Point pt)) return;
            GL.Begin(PrimitiveType.LineLoop);
            GL.Vertex2(pt.X - SYMBOL_HALF_SIZE, pt.Y - SYMBOL_HALF_SIZE);
            GL.Vertex2(pt.X + SYMBOL_HALF_SIZE, pt.Y - SYMBOL_HALF_SIZE);
            GL.Vertex2(pt.X + SYMBOL_HALF_SIZE, pt.Y + SYMBOL_HALF_SIZE);
            GL.Vertex2(pt.X - SYMBOL_HALF_SIZE, pt.Y + SYMBOL_HALF_SIZE);
            GL.End();
        }

        /// <summary>A triangle outline round the point's place on the screen; 2D graphics must be open.</summary>
        public void DrawStandardTriangleRaw(T3DVector p)
        {
            if (!WorldToGLScreen(p.X, p.Y, p.Z, out Point pt)) return;
            GL.Begin(PrimitiveType.LineLoop);
            GL.Vertex2(pt.X - SYMBOL_HALF_SIZE, pt.Y - SYMBOL_HALF_SIZE);
            GL.Vertex2(pt.X + SYMBOL_HALF_SIZE, pt.Y - SYMBOL_HALF_SIZE);
            GL.Vertex2(pt.X, pt.Y + SYMBOL_HALF_SIZE);
            GL.End();
        }

        public void DrawStandardCross(T3DVector p)
        {
            Prepare2DGraphics();
            DrawStandardCrossRaw(p);
            End2DGraphics();
        }

        public void DrawStandardSquare(T3DVector p)
        {
            Prepare2DGraphics();
            DrawStandardSquareRaw(p);
            End2DGraphics();
        }

        public void DrawStandardTriangle(T3DVector p)
        {
            Prepare2DGraphics();
            DrawStandardTriangleRaw(p);
            End2DGraphics();
        }

        /// <summary>Draws a circle of the given radius in pixels around a screen point.</summary>
        public void DrawCircle(Point centre, int radius, Color color, float lineWidth)
        {
            MakeCurrent();
            Prepare2DGraphics();
            GL.Color3(color);
            GL.LineWidth(lineWidth);
            GL.Begin(PrimitiveType.LineLoop);
            for (int i = 0; i < 36; i++)
            {
                double a = i * Math.PI / 18;
                GL.Vertex2(centre.X + radius * Math.Cos(a), Height - centre.Y + radius * Math.Sin(a));
            }
            GL.End();
            End2DGraphics();
            SwapBuffers();
        }
    }
}
