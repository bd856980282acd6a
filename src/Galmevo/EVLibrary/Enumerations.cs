/*
 * Shared enumerations, delegate signatures and constant holders for the library's views, drawing
 * modes, printing and surfaces. Several enums give their first members explicit values and let the
 * rest count on by one, so a member's integer depends on its position. Inserting or reordering
 * members shifts every later value. ViewObjectMode values are combined as members of a Set in
 * IViewObject.Draw rather than as bit flags.
 */
namespace Galmevo.EVLibrary
{
    /// <summary>
    /// Sides of a printed page; with no explicit values they run from Top at 0 to Right at 3.
    /// </summary>
    public enum PrintFreeSpace { Top, Left, Bottom, Right }

    /// <summary>Describes a ViewportChanged event handler.</summary>
    public delegate void ViewportChangedDelegate(EVOpenGLControl glControl);

    /// <summary>
    /// Event signature carrying only the sender, with no argument object.
    /// </summary>
    public delegate void SystemEvent(object sender);

    /// <summary>
    /// Four plain coefficient fields with no checks; a default instance has all four at zero.
    /// </summary>
    public struct PlaneEquation
    {
        public double a;
        public double b;
        public double c;
        public double d;
    }

    public enum PolylineClassType
    {
        Points = 0,
        Polyline = 1,
        Polygon = 2,
        /// <summary>
        /// Contour and every later member count on from Polygon = 2: Contour is 3, Centreline 4,
        /// and so on up to Editable at 17.
        /// </summary>
        Contour,
        Centreline,
        ProfileObject,
        Tunnel,
        Unformatted,
        MAPPING_POLY,
        SPTCustomProfileObject,
        Circle,
        mnzeBackfill,
        Polydesign,
        InactiveMiningZone,
        Separated,
        Joined,
        plSurface,
        Editable
    }

    public enum TBaseDelState
    {
        Empty = 0,
        SuperValid = 1,
        VerticesValid = 2,
        Constrained = 3
    }

    public enum ToolMode
    {
        Action = 0,
        View = 1,
        Design = 2,
        State = 3
    }

    public enum ViewAlignmentType
    {
        Skewed = 0,
        XAxis = 1,
        YAxis = 2,
        ZAxis = 3
    }

    public enum ViewObjectMode
    {
        Full = 0,
        Selection = 1,
        Overview = 2,
        TieUp = 3,
        IgnoreClip = 4,
        Thumbnail = 5,
        /// <summary>
        /// From here the values are implicit: view2D is 6, and the list ends with TempStatic at 17.
        /// </summary>
        view2D,
        eLayers,
        Label,
        MouseIsHovering,
        ShowUnassignedGolddet,
        NamesMode,
        Clone,
        Drag,
        Highlighted,
        StretchOutline,
        Shadow,
        TempStatic
    }

    public enum ZoomMode
    {
        Full = 0,
        None = 1,
        FixedCentre = 2,
        /// <summary>
        /// V follows FixedCentre = 2, so it is 3; OnlyPositiveZoom is 4 and Polar is 5.
        /// </summary>
        V,
        OnlyPositiveZoom,
        Polar
    }

    #region SPDelaunayTypes
    public static class SPDelaunayTypes
    {
        private const int BasicMode = 0;
        private const int VisMode = 1;
        private const int OvrSeqMode = 2;
        private const int OvrCrdMode = 3;
        private const int TimeDisMode = 4;
        private const int TimeExpMode = 5;
        private const int DegCntMode = 6;
        private const int DegFMMode = 7;
        private const int ReliefMode = 8;
        private const int BoundaryMode = 9;
        private const int EditMode = 10;
        private const int BlastHoleMode = 11;
        private const int SingleCntMode = 12;

        private const int ElevationMode = 0;
        private const int TimeMode = 1;

        private const int VisibleStatus = 1;

        // delaunay surfaces
        private const int NilDel = 0;		// used in scalereliefviewobj.son to denote empty
        private const int PreFace = 1;		// Pre-Shoot Blast Face
        private const int PreIntermediate = 2;
        private const int PreFloor = 3;
        private const int PostFace = 4;		// post-shoot Blast Face
        private const int PostIntermediate = 5;
        private const int PostFloor = 6;		// post-shoot bench floor

        // This is stupid but at least now it's clear wherever it's used :
        public const bool CreateGrip = true;
        /// <summary>
        /// Named boolean constants to pass in place of a bare true or false; DontCreateGrip is
        /// simply false.
        /// </summary>
        public const bool DontCreateGrip = false;
    }

    #endregion

    public enum SPSurfaceType
    {
        // Visible surfaces
        None = -1,
        DrillBench = 0,
        DrillFloor1 = 1,
        BlastFace = 2,
        PreVolume = 3,
        PostVolume = 4,
        MuckPile = 5,
        PostBlastFloor = 6,
        SurfaceA = 7,
        SurfaceB = 8,
        SurfaceC = 9,
        SurfaceD = 10,
        SurfaceE = 11,
        SurfaceF = 12,
        SurfaceG = 13,
        SurfaceH = 14,
        SurfaceI = 15,
        SurfaceJ = 16,
        SurfaceK = 17,
        SurfaceL = 18,

        /// <summary>
        /// The extra drill floors sit at 19 to 21, not next to DrillFloor1 = 1, so a later floor
        /// cannot be reached by adding to DrillFloor1.
        /// </summary>
        DrillFloor2 = 19,
        DrillFloor3 = 20,
        DrillFloor4 = 21,

        // Strata surfaces 13 to 24 follow the drill floors
        PostStrataM = 22,
        PostStrataN = 23,
        PostStrataO = 24,
        PostStrataP = 25,
        PostStrataQ = 26,
        PostStrataR = 27,
        PostStrataS = 28,
        PostStrataT = 29,
        PostStrataU = 30,
        PostStrataV = 31,
        PostStrataW = 32,
        PostStrataX = 33,

        BurdenPlanningSurface = 34,
        /// <summary>
        /// After BurdenPlanningSurface = 34 the rest count on implicitly, ending with FrontLine at
        /// 42.
        /// </summary>
        EndOfTunnel,
        Polygon,
        ProgramGrid,
        DS,
        Topography,
        RelativeElevation,
        FrontRows,
        FrontLine
    }

    /// <summary>State of tessellation in Group - Indicates whether the Tessellator is fed up and useless.</summary>
    internal enum TessellationState
    {
        /// <summary>Unused.</summary>
        NoTessellation = 0,
        /// <summary>The tessellation is potentially useful.</summary>
        ValidTessellation = 1,
        /// <summary>The Tessellator had unresolvable issues in the last tesselation, and is useless until
        /// the features are refreshed.</summary>
		InvalidTessellation = 2
    }
}
