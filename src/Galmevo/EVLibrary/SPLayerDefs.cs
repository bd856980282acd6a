using Galmevo.EVLibrary.Properties;
using System.Drawing;
using System.Windows.Forms;

namespace Galmevo.EVLibrary
{
    /// <summary>
    /// Container for Layer identifiers for SmartPlus v2 drawings.
    /// </summary>
    public class SPLayerDefs
    {
        /// <summary>Those layers added by SmartPlusWin v2.</summary>
        public const int LEGACY_GROUP = 100;

        /// <summary>Those groups automatically added from externally imported files.</summary>
        public const int IMPORT_GROUP = 101;

        /// <summary>Some layers need to be put somewhere as they're not part of core v2 functionality.</summary>
        public const int CUSTOM_GROUP = 0;
        /// <summary>Some layers need to be put somewhere as they're not part of core v2 functionality.</summary>
        public const int CUSTOM_LAYER = 0;

        /// <summary>Survey group contains objects related to planning the layout and first few holes.</summary>
        public const int SURVEY_GROUP = 1;
        /// <summary>Survey group contains objects related to planning the layout and first few holes.</summary>
        public const int SURVEY_LAYER = 1;
        /// <summary>Seperated from polylines because it is special.</summary>
        public const int TEXT_LAYER = 7;
        /// <summary>These objects are use to mark important locations, not being considered for planning but an alternative indication.</summary>
        public const int STATIONS_LAYER = 15;
        /// <summary>Survey line for the crest levels</summary>
        public const int PRE_CREST_LAYER = 16;
        /// <summary>Survey line for the drill floor levels</summary>
        public const int DRILL_FLOOR_LAYER = 17;
        /// <summary>Survey polyline for the toe levels.</summary>
        public const int PRE_TOE_LAYER = 18;
        /// <summary>Survey line for the grade levels, hard to use, maintained for compatability.</summary>
        public const int GRADE_PEG_LAYER = 19;
        /// <summary>Survey points for aligning the grid.</summary>
        public const int POLYLINES_LAYER = 20;
        /// <summary>Points on the crest, keep the name it reads better.</summary>
        public const int POINTS_FACE_LAYER = 21;
        /// <summary>Survey polylines for the 2 sections through the blast.</summary>
        public const int SECTION_LAYER = 38;
        /// <summary>Contains the polylines denoting the block boundaries (areas to blast).</summary>
        public const int BML_LAYER = 40;
        /// <summary>Image layer.</summary>
        public const int IMAGE_LAYER = 42;
        /// <summary>Lines that have been placed on a layer that doesn't exist in SP3</summary>
        public const int QUARANTINE_LAYER = 62;
        /// <summary>Used to store legacy converted lines from SP2FBI drawings.</summary>
        public const int CONVERTED_LAYER = 71;

        /// <summary>These objects are for drilling the drill pattern for the blast.</summary>
        public const int HOLES_GROUP = 2;
        /// <summary>Location for drilling each single hole, may be used to reference holes from other applications which externally drill the blast.</summary>
        public const int COLLAR_LAYER = 2;
        /// <summary>Projected polyline for each hole which makes up the execution pattern of the blast (path the drill bit intends to make while drilling the hole).</summary>
        public const int HOLE_TRACK_LAYER = 3;
        /// <summary>Objects which contian relevant data for each hole, some holes may hold more or less of this data depending on the blast/hole.</summary>
        public const int HOLE_DATA_LAYER = 4;
        /// <summary>As-drilled polylines, as opposed to design (HOLE_TRACK_LAYER) contains the actual path taken.</summary>
        public const int BORETRACK_LAYER = 24;
        /// <summary>Same as HOLE_DATA_LAYER however records actual drilled hole grade, as opposed to design (HOLE_DATA_LAYER).</summary>
        public const int HOLEGRADE_LAYER = 25;


        /// <summary>As with other groups, these objects are for configuation/layout of the blast drill pattern.</summary>
        public const int LAYOUT_GROUP = 3;
        /// <summary>Aimed to be a single X axis line for different entities to snap to, contains the starting points of each hole.</summary>
        public const int BASELINE_LAYER = 12;
        /// <summary>Lines which follow the X axis denoting different rows.</summary>
        public const int ROW_LAYER = 14;
        /// <summary>Polylines marking the maximum extent of the drill pattern.</summary>
        public const int LIMIT_LAYER = 11;
        /// <summary>Survey bench line contains major changes in elevation on a layer for lack.</summary>
        public const int BENCH_LAYER = 6;
        /// <summary>Polylines indicating the bounds of the blast.</summary>
        public const int BOUNDS_LAYER = 5;
        /// <summary>Same as BASELINE_LAYER for the holes following gropue.</summary>
        public const int LINE2M_LAYER = 39;

        /// <summary>As with other groups, these objects are for configuation/layout of the blast drill pattern.</summary>
        public const int SURFACES_GROUP = 4;
        /// <summary>Surface polylines.</summary>
        public const int SURFACE_BENCH_LAYER = 22;
        /// <summary>Surface polylines (needed for roadways in FBI mines).</summary>
        public const int SURFACE_BENCHB_LAYER = 66;
        /// <summary>Future use</summary>
        public const int SURFACE_BENCHC_LAYER = 67;
        /// <summary>Future use</summary>
        public const int SURFACE_BENCHD_LAYER = 68;
        /// <summary>Surface polylines.</summary>
        public const int SURFACE_FACE_LAYER = 23;
        /// <summary>Surface polylines.</summary>
        public const int SURFACE_FLOOR_LAYER = 37;
        /// <summary>Surface polylines (needed for roadways in FBI mines).</summary>
        public const int SURFACE_FLOORB_LAYER = 63;
        /// <summary>Future use</summary>
        public const int SURFACE_FLOORC_LAYER = 64;
        /// <summary>Future use</summary>
        public const int SURFACE_FLOORD_LAYER = 65;


        /// <summary>These are small surfaces of specific density of material usually used for monitoring.
        /// Multiple surfaces of these can be added, up to 12 distinct (A-L).</summary>
        public const int STRATA_GROUP = 8;
        /// <summary>Strata surface polyline.</summary>
        public const int SURFACE_STRATA_A_LAYER = 50;
        /// <summary>Strata surface polyline.</summary>
        public const int SURFACE_STRATA_B_LAYER = 51;
        /// <summary>Strata surface polyline.</summary>
        public const int SURFACE_STRATA_C_LAYER = 52;
        /// <summary>Strata surface polyline.</summary>
        public const int SURFACE_STRATA_D_LAYER = 53;
        /// <summary>Strata surface polyline.</summary>
        public const int SURFACE_STRATA_E_LAYER = 54;
        /// <summary>Strata surface polyline.</summary>
        public const int SURFACE_STRATA_F_LAYER = 55;
        /// <summary>Strata surface polyline.</summary>
        public const int SURFACE_STRATA_G_LAYER = 56;
        /// <summary>Strata surface polyline.</summary>
        public const int SURFACE_STRATA_H_LAYER = 57;
        /// <summary>Strata surface polyline.</summary>
        public const int SURFACE_STRATA_I_LAYER = 58;
        /// <summary>Strata surface polyline.</summary>
        public const int SURFACE_STRATA_J_LAYER = 59;
        /// <summary>Strata surface polyline.</summary>
        public const int SURFACE_STRATA_K_LAYER = 60;
        /// <summary>Strata surface polyline.</summary>
        public const int SURFACE_STRATA_L_LAYER = 61;


        /// <summary>These objects and data are generated when the blast is created to which the values refer.</summary>
        public const int INIT_GROUP = 5;
        /// <summary>Initiation / detonation type for the blasted holes.</summary>
        public const int INIT_SYSLAYER = 8;
        /// <summary>EBS data for the holes for the whole blast in an XML file.</summary>
        public const int EBS_LAYER = 9;
        /// <summary>Injection and pressure data for the holes in the whole blast in an XMl file.</summary>
        public const int LEADIN_LAYER = 13;
        /// <summary>MAT benchlimit generated boundary polylines.</summary>
        public const int MAT_LAYER = 10;
        /// <summary>Connection points (dummy holes) that ties join holes through.</summary>
        public const int CONN_POINT_LAYER = 91;

        /// <summary>These objects are generated by SP2 but serve only as a reference to the calcualtions which have been performed on the blast.</summary>
        public const int CALCULATIONS_GROUP = 6;
        /// <summary>Reference object for the vibration monitoring data for the entire blast.</summary>
        public const int VOL_CALC_LAYER = 27;
        /// <summary>Reference object for vibration monitoring calculation results.</summary>
        public const int VIB_BOUNDS_LAYER = 28;
        /// <summary>Reference object for vibration monitoring calculation results.</summary>
        public const int MONITOR_PT_LAYER = 29;

        /// <summary>These objects are against the surfaces on which an entity path is created for blast design.</summary>
        public const int PATHS_GROUP = 7;
        /// <summary>Reference object for the vibration monitoring data for the entire blast.</summary>
        public const int DIP_PATH_LAYER = 26;
        /// <summary>Reference object for the vibration monitoring data for the entire blast.</summary>
        public const int LOAD_PATH_LAYER = 36;
        /// <summary>Reference object for clearance section monitoring.</summary>
        public const int CLEARANCE_ZONE_LAYER = 70;

        /// <summary>These objects are for the design and monitoring of blastholes for a tunnel round.</summary>
        public const int TUN_PROFILE_LAYER = 30;
        /// <summary>Survey polyline for the tunnel face edges.</summary>
        public const int TUN_CUT_LAYER = 31;
        /// <summary>Position to place initiation lines to create the harness on which the blast is constructed.</summary>
        public const int TUN_HARNESS_LAYER = 32;
        /// <summary>Marks the points from the connection between initiation harness and dcs to the edge of the blast limits for tunnel design.</summary>
        public const int TUN_CONSTRUCTION_LAYER = 33;
        /// <summary>Polyline or dimension indicating a specifics distance between two points on the tunnel face.</summary>
        public const int TUN_DIMENSION_LAYER = 34;
        /// <summary>These delays are multiple holes in time at the same point simultaneously on execution.</summary>
        public const int TUN_COMMON_DELAY_LAYER = 35;

        /// <summary>As drilled polylines for tunnel section monitoring.</summary>
        public const int TUN_AS_DRILLED_LAYER = 41;
        /// <summary>Polyline describing the clearance of the tunnel alignment from the tunnel design centre/sections.</summary>
        public const int TUN_PROJECT_LINE_LAYER = 43;
        /// <summary>Designed section plane from the end of the tunnel (where the entry section is).</summary>
        public const int TUN_BLAST_END_PLANE = 44;
        /// <summary>Designed section plane from the centre of the tunnel.</summary>
        public const int TUN_BLAST_FACE_PLANE = 45;
        /// <summary>
        /// These four section layer ids are used only by the tunnel project set, where they go into
        /// the surfaces group. They follow the plane ids 44 and 45 and come just before the strata
        /// range that starts at 50, so any new id has to avoid 46 to 61.
        /// </summary>
        public const int TUN_DESIGNED_SECTION = 46;
        public const int TUN_AS_DRILLED_SECTION = 47;
        public const int TUN_BLASTED_SECTION = 48;
        public const int TUN_TUNNEL_SCANS = 49;

        /// <summary>These defines are to designate blast specific objects on particular layers.</summary>
        public const int SPU_RING_LAYER = 69;

        /// <summary>Holes group order</summary>
        public const int HOLES_GROUP_ORDER = 10;
        /// <summary>Layout group order</summary>
        public const int LAYOUT_GROUP_ORDER = 20;
        /// <summary>Survey group order</summary>
        public const int SURVEY_GROUP_ORDER = 30;
        /// <summary>Init group order</summary>
        public const int INIT_GROUP_ORDER = 40;
        /// <summary>Calculations group order</summary>
        public const int CALCULATIONS_GROUP_ORDER = 50;
        /// <summary>Surfaces group order</summary>
        public const int SURFACES_GROUP_ORDER = 60;
        /// <summary>Paths group order</summary>
        public const int PATHS_GROUP_ORDER = 70;
        /// <summary>Strata group order</summary>
        public const int STRATA_GROUP_ORDER = 80;
        /// <summary>Custom group order</summary>
        public const int CUSTOM_GROUP_ORDER = 700;
        /// <summary>Import group order</summary>
        public const int IMPORT_GROUP_ORDER = 800;
        /// <summary>Legacy (2) Group order</summary>
        public const int LEGACY_GROUP_ORDER = 900;

        /// <summary>
        /// Ensures a base set of layers are present in a drawing.
        /// </summary>
        /// <param name="manager">The manager.</param>
        public static void EnsureSPStandardLayersPresent(ILayerManager manager)
        {
            //holes
            manager.EnsureGroupExists(HOLES_GROUP, Galmevo.EVLibrary.Properties.strResources.stHoleGroupName, (int)HOLES_GROUP_ORDER);
            manager.EnsureLayerExists(HOLES_GROUP, COLLAR_LAYER, Galmevo.EVLibrary.Properties.strResources.stCollarLayerName, Color.Black, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false, true);

            //init
            manager.EnsureGroupExists((int)INIT_GROUP, Galmevo.EVLibrary.Properties.strResources.stInitGroupName, INIT_GROUP_ORDER);
            manager.EnsureLayerExists(INIT_GROUP, INIT_SYSLAYER, Galmevo.EVLibrary.Properties.strResources.stInitLayerName, Color.Black, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false);
            manager.EnsureLayerExists(INIT_GROUP, LEADIN_LAYER, Galmevo.EVLibrary.Properties.strResources.stLeadinsLayerName, Color.Black, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false);      
            manager.EnsureLayerExists(INIT_GROUP, CONN_POINT_LAYER, Galmevo.EVLibrary.Properties.strResources.stConnPointLayerName, Color.Black, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false);

            //layouts
            manager.EnsureGroupExists(LAYOUT_GROUP, Galmevo.EVLibrary.Properties.strResources.stLayoutGroupName, LAYOUT_GROUP_ORDER);

            manager.EnsureLayerExists(LAYOUT_GROUP, BOUNDS_LAYER, Galmevo.EVLibrary.Properties.strResources.stBoundsLayerName, Color.Fuchsia, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false);
            manager.EnsureLayerExists(LAYOUT_GROUP, CLEARANCE_ZONE_LAYER, Galmevo.EVLibrary.Properties.strResources.stClearanceZoneLayerName, Color.Red, BaseLayer.LayerLineStyle.Dashed, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false);

            //survey
            manager.EnsureGroupExists(SURVEY_GROUP, Galmevo.EVLibrary.Properties.strResources.stSurveyGroupName, (int)SURVEY_GROUP_ORDER);

            manager.EnsureLayerExists(SURVEY_GROUP, SURVEY_LAYER, Galmevo.EVLibrary.Properties.strResources.stSurveyLayerName, Color.Black, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false);
            manager.EnsureLayerExists(SURVEY_GROUP, TEXT_LAYER, Galmevo.EVLibrary.Properties.strResources.stTextLayerName, Color.Black, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false);
        }

        /// <summary>
        /// Ensures a premium set of layers are present in a drawing. 
        /// </summary>
        /// <param name="manager">The manager.</param>
        /// <param name="extraStrata">if set to <c>true</c> expand strata layers.</param>
        public static void EnsureSPPremLayersPresent(ILayerManager manager, bool extraStrata)
        {
            // The standard set runs first, so the holes, init, layout and survey groups already
            // exist before this method adds further layers to the init, layout and survey groups
            // below.
            EnsureSPStandardLayersPresent(manager);

            // calcs items
            manager.EnsureGroupExists(CALCULATIONS_GROUP, Galmevo.EVLibrary.Properties.strResources.stCalculationGroupName, CALCULATIONS_GROUP_ORDER);
            manager.EnsureLayerExists(CALCULATIONS_GROUP, VOL_CALC_LAYER, Galmevo.EVLibrary.Properties.strResources.stVolCalcLayerName, Color.Red, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false);
            manager.EnsureLayerExists(CALCULATIONS_GROUP, VIB_BOUNDS_LAYER, Galmevo.EVLibrary.Properties.strResources.stVibBoundsLayerName, Color.Red, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false);
            manager.EnsureLayerExists(CALCULATIONS_GROUP, MONITOR_PT_LAYER, Galmevo.EVLibrary.Properties.strResources.stMonitorsLayerName, Color.Black, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false);

            // init layers
            manager.EnsureLayerExists(INIT_GROUP, EBS_LAYER, Galmevo.EVLibrary.Properties.strResources.stEBSLayerName, Color.Black, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false);
            // Only the MAT layer is given an invalidation set. If it is recreated by another
            // edition's method, the same argument has to be passed there too, as the I-blast set
            // does, or that layer loses it.
            manager.EnsureLayerExists(INIT_GROUP, MAT_LAYER, Galmevo.EVLibrary.Properties.strResources.stMatLayerName, Color.Navy, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false, false, SPInvalidationSet.INVLD_MATBOUNDS);
            // This is the same harness id as in the tunnel sets, but here it is red and dashed,
            // while the T and C sets make it green and solid. Whichever method first creates the
            // layer in a drawing gives it its look.
            manager.EnsureLayerExists(INIT_GROUP, TUN_HARNESS_LAYER, Galmevo.EVLibrary.Properties.strResources.stHarnessLayerName, Color.Red, BaseLayer.LayerLineStyle.Dashed, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false, false);

            // Layout items
            manager.EnsureLayerExists(LAYOUT_GROUP, BASELINE_LAYER, Galmevo.EVLibrary.Properties.strResources.stBaseLineLayerName, Color.Red, BaseLayer.LayerLineStyle.Dashed, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false, true);

            manager.EnsureLayerExists(LAYOUT_GROUP, ROW_LAYER, Galmevo.EVLibrary.Properties.strResources.stRowLayerName, Color.DeepSkyBlue, BaseLayer.LayerLineStyle.Dashed, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false, true);
            manager.EnsureLayerExists(LAYOUT_GROUP, LIMIT_LAYER, Galmevo.EVLibrary.Properties.strResources.stLimitsLayerName, Color.Black, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false);
            manager.EnsureLayerExists(LAYOUT_GROUP, LINE2M_LAYER, Galmevo.EVLibrary.Properties.strResources.stLine2mLayerName, Color.Red, BaseLayer.LayerLineStyle.Dashed, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false);
            manager.EnsureLayerExists(LAYOUT_GROUP, BML_LAYER, Galmevo.EVLibrary.Properties.strResources.stBMLLayerName, Color.Purple, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false);

            // paths
            manager.EnsureGroupExists(PATHS_GROUP, Galmevo.EVLibrary.Properties.strResources.stPathsGroupName, PATHS_GROUP_ORDER);
            // The colours are given as RGB values because these two shades have no named colour in
            // this file. 128,128,128 is a mid grey and 128,0,0 is a dark red.
            manager.EnsureLayerExists(PATHS_GROUP, DIP_PATH_LAYER, Galmevo.EVLibrary.Properties.strResources.stDipPathLayerName, Color.FromArgb(128, 128, 128), BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false);
            manager.EnsureLayerExists(PATHS_GROUP, LOAD_PATH_LAYER, Galmevo.EVLibrary.Properties.strResources.stLoadPathLayerName, Color.FromArgb(128, 0, 0), BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false);

            // strat surfaces
            manager.EnsureGroupExists(STRATA_GROUP, Galmevo.EVLibrary.Properties.strResources.stStrataGroupName, STRATA_GROUP_ORDER);
            manager.EnsureLayerExists(STRATA_GROUP, SURFACE_STRATA_A_LAYER, Galmevo.EVLibrary.Properties.strResources.stSurfaceA, Color.Blue, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false);

            // strat surfaces
            manager.EnsureLayerExists(STRATA_GROUP, SURFACE_STRATA_B_LAYER, Galmevo.EVLibrary.Properties.strResources.stSurfaceB, Color.Blue, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false);

            // strat surfaces
            manager.EnsureLayerExists(STRATA_GROUP, SURFACE_STRATA_C_LAYER, Galmevo.EVLibrary.Properties.strResources.stSurfaceC, Color.Blue, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false);

            // strat surfaces
            manager.EnsureLayerExists(STRATA_GROUP, SURFACE_STRATA_D_LAYER, Galmevo.EVLibrary.Properties.strResources.stSurfaceD, Color.Blue, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false);

            // strat surfaces
            manager.EnsureLayerExists(STRATA_GROUP, SURFACE_STRATA_E_LAYER, Galmevo.EVLibrary.Properties.strResources.stSurfaceE, Color.Blue, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false);

            // strat surfaces
            manager.EnsureLayerExists(STRATA_GROUP, SURFACE_STRATA_F_LAYER, Galmevo.EVLibrary.Properties.strResources.stSurfaceF, Color.Blue, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false);

            // Strata A to F (6 layers) are always added. G to L add six more, making the 12 named
            // in the strata group comment. Pro editions pass true and premium callers choose.
            if(extraStrata)
            {
                // strat surfaces
                manager.EnsureLayerExists(STRATA_GROUP, SURFACE_STRATA_G_LAYER, Galmevo.EVLibrary.Properties.strResources.stSurfaceG, Color.Blue, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false);

                // strat surfaces
                manager.EnsureLayerExists(STRATA_GROUP, SURFACE_STRATA_H_LAYER, Galmevo.EVLibrary.Properties.strResources.stSurfaceH, Color.Blue, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false);

                // strat surfaces
                manager.EnsureLayerExists(STRATA_GROUP, SURFACE_STRATA_I_LAYER, Galmevo.EVLibrary.Properties.strResources.stSurfaceI, Color.Blue, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false);

                // strat surfaces
                manager.EnsureLayerExists(STRATA_GROUP, SURFACE_STRATA_J_LAYER, Galmevo.EVLibrary.Properties.strResources.stSurfaceJ, Color.Blue, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false);

                // strat surfaces
                manager.EnsureLayerExists(STRATA_GROUP, SURFACE_STRATA_K_LAYER, Galmevo.EVLibrary.Properties.strResources.stSurfaceK, Color.Blue, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false);

                // strat surfaces
                manager.EnsureLayerExists(STRATA_GROUP, SURFACE_STRATA_L_LAYER, Galmevo.EVLibrary.Properties.strResources.stSurfaceL, Color.Blue, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false);
            }

            //surfaces
            manager.EnsureGroupExists(SURFACES_GROUP, Galmevo.EVLibrary.Properties.strResources.stSurfacesGroupName, SURFACES_GROUP_ORDER);
            // Only bench A and the floor A to D surfaces are created here. The bench B to D ids
            // (66 to 68) are declared but are never ensured in this file.
            manager.EnsureLayerExists(SURFACES_GROUP, SURFACE_BENCH_LAYER, Galmevo.EVLibrary.Properties.strResources.stBenchSurfLayerName, Color.Fuchsia, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false);
            manager.EnsureLayerExists(SURFACES_GROUP, SURFACE_FACE_LAYER, Galmevo.EVLibrary.Properties.strResources.stFaceSurfLayerName, Color.Blue, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false);
            manager.EnsureLayerExists(SURFACES_GROUP, SURFACE_FLOOR_LAYER, Galmevo.EVLibrary.Properties.strResources.stFloorSurfLayerName, Color.Blue, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false);
            manager.EnsureLayerExists(SURFACES_GROUP, SURFACE_FLOORB_LAYER, Galmevo.EVLibrary.Properties.strResources.stFloorSurfBLayerName, Color.Blue, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false);
            manager.EnsureLayerExists(SURFACES_GROUP, SURFACE_FLOORC_LAYER, Galmevo.EVLibrary.Properties.strResources.stFloorSurfCLayerName, Color.Blue, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false);
            manager.EnsureLayerExists(SURFACES_GROUP, SURFACE_FLOORD_LAYER, Galmevo.EVLibrary.Properties.strResources.stFloorSurfDLayerName, Color.Blue, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false);

            // survey        
            manager.EnsureLayerExists(SURVEY_GROUP, STATIONS_LAYER, Galmevo.EVLibrary.Properties.strResources.stStationsLayerName, Color.Black, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false);
            manager.EnsureLayerExists(SURVEY_GROUP, PRE_CREST_LAYER, Galmevo.EVLibrary.Properties.strResources.stPreCrestLayerName, Color.Green, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false);
            manager.EnsureLayerExists(SURVEY_GROUP, DRILL_FLOOR_LAYER, Galmevo.EVLibrary.Properties.strResources.stDrillFloorLayerName, Color.Green, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false);
            manager.EnsureLayerExists(SURVEY_GROUP, PRE_TOE_LAYER, Galmevo.EVLibrary.Properties.strResources.stPreToeLayerName, Color.Red, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false);
            manager.EnsureLayerExists(SURVEY_GROUP, GRADE_PEG_LAYER, Galmevo.EVLibrary.Properties.strResources.stGradePegsLayerName, Color.Black, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false, true);
            manager.EnsureLayerExists(SURVEY_GROUP, POLYLINES_LAYER, Galmevo.EVLibrary.Properties.strResources.stPolylinesLayerName, Color.Maroon, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false);
            manager.EnsureLayerExists(SURVEY_GROUP, POINTS_FACE_LAYER, Galmevo.EVLibrary.Properties.strResources.stFaceLayerName, Color.Blue, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false);
            // The section layer is the only one in this method with true as its first trailing
            // flag and a DotDash line style.
            manager.EnsureLayerExists(SURVEY_GROUP, SECTION_LAYER, Galmevo.EVLibrary.Properties.strResources.stSectionLayerName, Color.Black, BaseLayer.LayerLineStyle.DotDash, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, true, true);
            manager.EnsureLayerExists(SURVEY_GROUP, BENCH_LAYER, Galmevo.EVLibrary.Properties.strResources.stBenchLayerName, Color.Fuchsia, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false);
        }

        /// <summary>
        /// Ensures a premium set of layers are present in a drawing.
        /// </summary>
        /// <param name="manager">The manager.</param>
        public static void EnsureSPProLayersPresent(ILayerManager manager)
        {
            // The pro set is exactly the premium set with all twelve strata layers.
            EnsureSPPremLayersPresent(manager, true);
        }

        /// <summary>
        /// Ensures I blast layers are present within a drawing.
        /// </summary>
        /// <param name="manager">The manager.</param>
        public static void EnsureSPILayersPresent(ILayerManager manager)
        {
            // The standard set already ensures the holes group, the collar layer, the bounds layer
            // and the init and leadin layers. Ensuring them again below relies on
            // EnsureGroupExists and EnsureLayerExists accepting an id that is already present.
            EnsureSPStandardLayersPresent(manager);
            //holes
            manager.EnsureGroupExists((int)HOLES_GROUP, Galmevo.EVLibrary.Properties.strResources.stHoleGroupName, (int)HOLES_GROUP);
            // The arguments here match the standard set's collar call, so repeating it changes
            // nothing visible.
            manager.EnsureLayerExists((int)HOLES_GROUP, COLLAR_LAYER, Galmevo.EVLibrary.Properties.strResources.stCollarLayerName, Color.Black, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false, true);

            //layouts
            manager.EnsureGroupExists((int)LAYOUT_GROUP, Galmevo.EVLibrary.Properties.strResources.stLayoutGroupName, LAYOUT_GROUP_ORDER);
            manager.EnsureLayerExists((int)LAYOUT_GROUP, BOUNDS_LAYER, Galmevo.EVLibrary.Properties.strResources.stBoundsLayerName, Color.Fuchsia, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false);
     
            //init
            manager.EnsureGroupExists((int)INIT_GROUP, Galmevo.EVLibrary.Properties.strResources.stInitGroupName, INIT_GROUP_ORDER);
            manager.EnsureLayerExists(INIT_GROUP, INIT_SYSLAYER, Galmevo.EVLibrary.Properties.strResources.stInitLayerName, Color.Black, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false);
            manager.EnsureLayerExists((int)INIT_GROUP, EBS_LAYER, Galmevo.EVLibrary.Properties.strResources.stEBSLayerName, Color.Black, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false);
            manager.EnsureLayerExists((int)INIT_GROUP, LEADIN_LAYER, Galmevo.EVLibrary.Properties.strResources.stLeadinsLayerName, Color.Black, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false);
            // This passes the same invalidation set as the premium MAT layer, so the two editions
            // agree on it.
            manager.EnsureLayerExists((int)INIT_GROUP, MAT_LAYER, Galmevo.EVLibrary.Properties.strResources.stMatLayerName, Color.Navy, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false, false, SPInvalidationSet.INVLD_MATBOUNDS);
            manager.EnsureLayerExists((int)INIT_GROUP, TUN_HARNESS_LAYER, Galmevo.EVLibrary.Properties.strResources.stHarnessLayerName, Color.Red, BaseLayer.LayerLineStyle.Dashed, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false, false);

            //calcs
            manager.EnsureGroupExists((int)CALCULATIONS_GROUP, Galmevo.EVLibrary.Properties.strResources.stCalculationGroupName, CALCULATIONS_GROUP_ORDER);
            // Only the vibration bounds and monitor layers are added to calculations here. The
            // volume calculation layer is added in the premium set only.
            manager.EnsureLayerExists((int)CALCULATIONS_GROUP, VIB_BOUNDS_LAYER, Galmevo.EVLibrary.Properties.strResources.stVibBoundsLayerName, Color.Red, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false);
            manager.EnsureLayerExists((int)CALCULATIONS_GROUP, MONITOR_PT_LAYER, Galmevo.EVLibrary.Properties.strResources.stMonitorsLayerName, Color.Black, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false);
        }

        /// <summary>
        /// Ensures T blast layers are present within a drawing.
        /// </summary>
        /// <param name="manager">The manager.</param>
        public static void EnsureSPTLayersPresent(ILayerManager manager)
        {
            //survey
            manager.EnsureGroupExists(SURVEY_GROUP, Galmevo.EVLibrary.Properties.strResources.stSurveyGroupName, SURVEY_GROUP_ORDER);
            // Locked is assigned on whatever layer EnsureLayerExists returns. Running this
            // therefore also unlocks a layer that already existed and had been locked, not just a
            // newly created one.
            manager.EnsureLayerExists(SURVEY_GROUP, SURVEY_LAYER, Galmevo.EVLibrary.Properties.strResources.stSurveyLayerName, Color.Black, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false).Locked = false;
            manager.EnsureLayerExists(SURVEY_GROUP, TEXT_LAYER, Galmevo.EVLibrary.Properties.strResources.stTextLayerName, Color.Black, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false).Locked = false;

            //holes
            manager.EnsureGroupExists((int)HOLES_GROUP, Galmevo.EVLibrary.Properties.strResources.stHoleGroupName, (int)HOLES_GROUP);
            // The tunnel editions add the cut and as-drilled layers into the holes group alongside
            // the collars.
            manager.EnsureLayerExists(HOLES_GROUP, COLLAR_LAYER, Galmevo.EVLibrary.Properties.strResources.stCollarLayerName, Color.Black, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false, true).Locked = false;
            manager.EnsureLayerExists(HOLES_GROUP, TUN_CUT_LAYER, Galmevo.EVLibrary.Properties.strResources.stCutLayerName, Color.Red, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false, false).Locked = false;
            // Unlike the layers around it, the as-drilled layer's lock state is left as it was
            // returned.
            manager.EnsureLayerExists(HOLES_GROUP, TUN_AS_DRILLED_LAYER, Galmevo.EVLibrary.Properties.strResources.stAsDrilledLayerName, Color.Green, BaseLayer.LayerLineStyle.Dashed, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false, true);

            //layouts
            manager.EnsureGroupExists(LAYOUT_GROUP, Galmevo.EVLibrary.Properties.strResources.stLayoutGroupName, LAYOUT_GROUP_ORDER);
            // The profile layer is added only by the T, P and tunnel project sets.
            manager.EnsureLayerExists(LAYOUT_GROUP, TUN_PROFILE_LAYER, Galmevo.EVLibrary.Properties.strResources.stProfileLayerName, Color.Red, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false, true).Locked = false;
            manager.EnsureLayerExists(LAYOUT_GROUP, TUN_DIMENSION_LAYER, Galmevo.EVLibrary.Properties.strResources.stDimensionLayerName, Color.Blue, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false).Locked = false;
            manager.EnsureLayerExists(LAYOUT_GROUP, TUN_CONSTRUCTION_LAYER, Galmevo.EVLibrary.Properties.strResources.stConstructionLayer, Color.Cyan, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false, true).Locked = false;
            // The end and face planes are forced locked and hidden on every run. This holds even
            // if a user had shown or unlocked them in an existing drawing.
            ILayer blastEnd = manager.EnsureLayerExists(LAYOUT_GROUP, TUN_BLAST_END_PLANE, Galmevo.EVLibrary.Properties.strResources.stTunnelEndPlane, Color.Blue, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false, false);
            blastEnd.Locked = true;
            blastEnd.Visible = false;
            ILayer blastFace = manager.EnsureLayerExists(LAYOUT_GROUP, TUN_BLAST_FACE_PLANE, Galmevo.EVLibrary.Properties.strResources.stTunnelFacePlane, Color.Blue, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false, false);
            blastFace.Locked = true;
            blastFace.Visible = false;
            // Polylines go into the layout group here, while the premium and project sets put the
            // same id in the survey group. The colour is maroon here but green in the P, project
            // and SPU sets.
            manager.EnsureLayerExists(LAYOUT_GROUP, POLYLINES_LAYER, Galmevo.EVLibrary.Properties.strResources.stPolylinesLayerName, Color.Maroon, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false).Locked = false;
            manager.EnsureLayerExists(LAYOUT_GROUP, BASELINE_LAYER, Galmevo.EVLibrary.Properties.strResources.stBaseLineLayerName, Color.Red, BaseLayer.LayerLineStyle.Dashed, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false, true).Locked = false;
            // The image layer is the only one using a Dot point style and a Solid brush, in every
            // set that adds it.
            manager.EnsureLayerExists(LAYOUT_GROUP, IMAGE_LAYER, Galmevo.EVLibrary.Properties.strResources.stImageLayerName, Color.Black, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Dot, BaseLayer.LayerBrushStyle.Solid, false, true).Locked = false;

            //init
            manager.EnsureGroupExists((int)INIT_GROUP, Galmevo.EVLibrary.Properties.strResources.stInitGroupName, INIT_GROUP_ORDER);
            manager.EnsureLayerExists(INIT_GROUP, INIT_SYSLAYER, Galmevo.EVLibrary.Properties.strResources.stInitLayerName, Color.Black, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false).Locked = false;
            manager.EnsureLayerExists(INIT_GROUP, EBS_LAYER, Galmevo.EVLibrary.Properties.strResources.stEBSLayerName, Color.Black, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false).Locked = false;
            manager.EnsureLayerExists(INIT_GROUP, LEADIN_LAYER, Galmevo.EVLibrary.Properties.strResources.stLeadinsLayerName, Color.Black, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false).Locked = false;
            manager.EnsureLayerExists(INIT_GROUP, TUN_HARNESS_LAYER, Galmevo.EVLibrary.Properties.strResources.stHarnessLayerName, Color.Green, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false, true).Locked = false;

            // calcs items
            manager.EnsureGroupExists(CALCULATIONS_GROUP, Galmevo.EVLibrary.Properties.strResources.stCalculationGroupName, CALCULATIONS_GROUP_ORDER);
            // The common delay layer sits in calculations for both the T and C tunnel sets.
            manager.EnsureLayerExists(CALCULATIONS_GROUP, TUN_COMMON_DELAY_LAYER, Galmevo.EVLibrary.Properties.strResources.stCommonDelayLayerName, Color.Fuchsia, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false, true).Locked = false;
        }

        /// <summary>
        /// Ensures C blast layers are present within a drawing.
        /// </summary>
        /// <param name="manager">The manager.</param>
        public static void EnsureSPCLayersPresent(ILayerManager manager)
        {
            //survey
            manager.EnsureGroupExists(SURVEY_GROUP, Galmevo.EVLibrary.Properties.strResources.stSurveyGroupName, SURVEY_GROUP_ORDER);
            // The C set repeats the T set without the cut, as-drilled, profile and baseline
            // layers. Every ensured layer here is again unlocked, except the two planes.
            manager.EnsureLayerExists(SURVEY_GROUP, SURVEY_LAYER, Galmevo.EVLibrary.Properties.strResources.stSurveyLayerName, Color.Black, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false).Locked = false;
            manager.EnsureLayerExists(SURVEY_GROUP, TEXT_LAYER, Galmevo.EVLibrary.Properties.strResources.stTextLayerName, Color.Black, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false).Locked = false;

            //holes
            manager.EnsureGroupExists((int)HOLES_GROUP, Galmevo.EVLibrary.Properties.strResources.stHoleGroupName, (int)HOLES_GROUP);
            // The collar layer is the only holes-group layer in the C set.
            manager.EnsureLayerExists(HOLES_GROUP, COLLAR_LAYER, Galmevo.EVLibrary.Properties.strResources.stCollarLayerName, Color.Black, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false, true).Locked = false;

            //layouts
            manager.EnsureGroupExists(LAYOUT_GROUP, Galmevo.EVLibrary.Properties.strResources.stLayoutGroupName, LAYOUT_GROUP_ORDER);
            manager.EnsureLayerExists(LAYOUT_GROUP, TUN_DIMENSION_LAYER, Galmevo.EVLibrary.Properties.strResources.stDimensionLayerName, Color.Blue, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false).Locked = false;
            // Here the construction layer gets no second trailing flag, while the T set passes
            // true for it.
            manager.EnsureLayerExists(LAYOUT_GROUP, TUN_CONSTRUCTION_LAYER, Galmevo.EVLibrary.Properties.strResources.stConstructionLayer, Color.Cyan, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false).Locked = false;
            // The same end and face plane handling as the T set applies: both are locked and
            // hidden each time this runs.
            ILayer blastEnd = manager.EnsureLayerExists(LAYOUT_GROUP, TUN_BLAST_END_PLANE, Galmevo.EVLibrary.Properties.strResources.stTunnelEndPlane, Color.Blue, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false, false);
            blastEnd.Locked = true;
            blastEnd.Visible = false;
            ILayer blastFace = manager.EnsureLayerExists(LAYOUT_GROUP, TUN_BLAST_FACE_PLANE, Galmevo.EVLibrary.Properties.strResources.stTunnelFacePlane, Color.Blue, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false, false);
            blastFace.Locked = true;
            blastFace.Visible = false;
            manager.EnsureLayerExists(LAYOUT_GROUP, POLYLINES_LAYER, Galmevo.EVLibrary.Properties.strResources.stPolylinesLayerName, Color.Maroon, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false).Locked = false;
            manager.EnsureLayerExists(LAYOUT_GROUP, IMAGE_LAYER, Galmevo.EVLibrary.Properties.strResources.stImageLayerName, Color.Black, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Dot, BaseLayer.LayerBrushStyle.Solid, false, true).Locked = false;
            
            //init
            manager.EnsureGroupExists((int)INIT_GROUP, Galmevo.EVLibrary.Properties.strResources.stInitGroupName, INIT_GROUP_ORDER);
            manager.EnsureLayerExists(INIT_GROUP, INIT_SYSLAYER, Galmevo.EVLibrary.Properties.strResources.stInitLayerName, Color.Black, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false).Locked = false;
            manager.EnsureLayerExists(INIT_GROUP, EBS_LAYER, Galmevo.EVLibrary.Properties.strResources.stEBSLayerName, Color.Black, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false).Locked = false;
            manager.EnsureLayerExists(INIT_GROUP, LEADIN_LAYER, Galmevo.EVLibrary.Properties.strResources.stLeadinsLayerName, Color.Black, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false).Locked = false;
            // The harness layer here has no second trailing flag, unlike the T set, where true is
            // passed.
            manager.EnsureLayerExists(INIT_GROUP, TUN_HARNESS_LAYER, Galmevo.EVLibrary.Properties.strResources.stHarnessLayerName, Color.Green, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false).Locked = false;

            // calcs items
            manager.EnsureGroupExists(CALCULATIONS_GROUP, Galmevo.EVLibrary.Properties.strResources.stCalculationGroupName, CALCULATIONS_GROUP_ORDER);
            manager.EnsureLayerExists(CALCULATIONS_GROUP, TUN_COMMON_DELAY_LAYER, Galmevo.EVLibrary.Properties.strResources.stCommonDelayLayerName, Color.Fuchsia, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false).Locked = false;
        }

        /// <summary>
        /// Ensures P blast layers are present within a drawing.
        /// </summary>
        /// <param name="manager">The manager.</param>
        public static void EnsureSPPLayersPresent(ILayerManager manager)
        {
            //survey
            manager.EnsureGroupExists(SURVEY_GROUP, Galmevo.EVLibrary.Properties.strResources.stSurveyGroupName, SURVEY_GROUP_ORDER);
            // The P set creates only survey and layout groups, with no holes, init or calculations
            // group.
            manager.EnsureLayerExists(SURVEY_GROUP, SURVEY_LAYER, Galmevo.EVLibrary.Properties.strResources.stSurveyLayerName, Color.Black, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false).Locked = false;
            manager.EnsureLayerExists(SURVEY_GROUP, TEXT_LAYER, Galmevo.EVLibrary.Properties.strResources.stTextLayerName, Color.Black, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false).Locked = false;

            //layouts
            manager.EnsureGroupExists(LAYOUT_GROUP, Galmevo.EVLibrary.Properties.strResources.stLayoutGroupName, LAYOUT_GROUP_ORDER);
            // The profile, dimension and construction layers match the T set. The polylines layer,
            // though, is green here.
            manager.EnsureLayerExists(LAYOUT_GROUP, TUN_PROFILE_LAYER, Galmevo.EVLibrary.Properties.strResources.stProfileLayerName, Color.Red, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false, true).Locked = false;
            manager.EnsureLayerExists(LAYOUT_GROUP, TUN_DIMENSION_LAYER, Galmevo.EVLibrary.Properties.strResources.stDimensionLayerName, Color.Blue, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false).Locked = false;
            manager.EnsureLayerExists(LAYOUT_GROUP, TUN_CONSTRUCTION_LAYER, Galmevo.EVLibrary.Properties.strResources.stConstructionLayer, Color.Cyan, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false).Locked = false;
            manager.EnsureLayerExists(LAYOUT_GROUP, POLYLINES_LAYER, Galmevo.EVLibrary.Properties.strResources.stPolylinesLayerName, Color.Green, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false).Locked = false;
            // As in the other tunnel-style sets, the image layer is unlocked after it is ensured.
            manager.EnsureLayerExists(LAYOUT_GROUP, IMAGE_LAYER, Galmevo.EVLibrary.Properties.strResources.stImageLayerName, Color.Black, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Dot, BaseLayer.LayerBrushStyle.Solid, false, true).Locked = false;
        }

        /// <summary>
        /// Ensures tunnel project layers are present within a drawing.
        /// </summary>
        /// <param name="manager">The manager.</param>
        public static void EnsureSPTProjectLayersPresent(ILayerManager manager)
        {
            //survey
            manager.EnsureGroupExists(SURVEY_GROUP, Galmevo.EVLibrary.Properties.strResources.stSurveyGroupName, SURVEY_GROUP_ORDER);
            // This set puts collars, text and as-drilled tracks into the layout group instead of
            // the holes or survey groups used elsewhere.
            manager.EnsureLayerExists(SURVEY_GROUP, SURVEY_LAYER, Galmevo.EVLibrary.Properties.strResources.stSurveyLayerName, Color.Black, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false).Locked = false;
            manager.EnsureLayerExists(SURVEY_GROUP, POLYLINES_LAYER, Galmevo.EVLibrary.Properties.strResources.stPolylinesLayerName, Color.Green, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false).Locked = false;
            // Here Frozen is cleared rather than Locked, so the project line layer's lock state is
            // left as it was returned.
            manager.EnsureLayerExists(SURVEY_GROUP, TUN_PROJECT_LINE_LAYER, Galmevo.EVLibrary.Properties.strResources.stTunnelsProjectLineLayerName, Color.Blue, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false).Frozen = false;
            manager.EnsureLayerExists(SURVEY_GROUP, MONITOR_PT_LAYER, Galmevo.EVLibrary.Properties.strResources.stMonitorsLayerName, Color.Black, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false);

            //layouts
            manager.EnsureGroupExists(LAYOUT_GROUP, Galmevo.EVLibrary.Properties.strResources.stLayoutGroupName, LAYOUT_GROUP_ORDER);
            manager.EnsureLayerExists(LAYOUT_GROUP, COLLAR_LAYER, Galmevo.EVLibrary.Properties.strResources.stCollarLayerName, Color.Black, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false, true).Locked = false;
            manager.EnsureLayerExists(LAYOUT_GROUP, TEXT_LAYER, Galmevo.EVLibrary.Properties.strResources.stTextLayerName, Color.Black, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false).Locked = false;
            // Only the line weight is set on this layer, and that is redone each run. Its lock
            // state is not touched.
            manager.EnsureLayerExists(LAYOUT_GROUP, TUN_AS_DRILLED_LAYER, Galmevo.EVLibrary.Properties.strResources.stAsDrilledLayerName, Color.Green, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false, true).LineWeight = 2;
            manager.EnsureLayerExists(LAYOUT_GROUP, TUN_PROFILE_LAYER, Galmevo.EVLibrary.Properties.strResources.stProfileLayerName, Color.Red, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false, true).Locked = false;
            manager.EnsureLayerExists(LAYOUT_GROUP, TUN_CONSTRUCTION_LAYER, Galmevo.EVLibrary.Properties.strResources.stConstructionLayer, Color.Cyan, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false).Locked = false;
            // The hole track layer is kept both locked and frozen. Each run undoes any user change
            // to either state.
            ILayer trackLayer = manager.EnsureLayerExists(LAYOUT_GROUP, HOLE_TRACK_LAYER, Galmevo.EVLibrary.Properties.strResources.stTrackLayerName, Color.Black, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false, false);
            trackLayer.Locked = true;
            trackLayer.Frozen = true;

            //surfaces
            manager.EnsureGroupExists(SURFACES_GROUP, Galmevo.EVLibrary.Properties.strResources.stSurfacesGroupName, SURFACES_GROUP_ORDER);
            // These four section and scan layers use the tunnel section ids. All four are left
            // with their lock state as returned.
            manager.EnsureLayerExists(SURFACES_GROUP, TUN_BLASTED_SECTION, Galmevo.EVLibrary.Properties.strResources.stTunnelScanLayerBlasted, Color.Blue, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false, false);
            manager.EnsureLayerExists(SURFACES_GROUP, TUN_DESIGNED_SECTION, Galmevo.EVLibrary.Properties.strResources.stTunnelScanLayerDesignProfile, Color.Green, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false, false);
            manager.EnsureLayerExists(SURFACES_GROUP, TUN_AS_DRILLED_SECTION, Galmevo.EVLibrary.Properties.strResources.stTunnelScanLayerDrilled, Color.DarkOrange, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false, false);
            manager.EnsureLayerExists(SURFACES_GROUP, TUN_TUNNEL_SCANS, Galmevo.EVLibrary.Properties.strResources.stTunnelScanLayer, Color.DarkOrange, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false, false);
        }

        /// <summary>
        /// Ensures SPU layers are present within a drawing.
        /// </summary>
        /// <param name="manager">The manager.</param>
        public static void EnsureSPUGLayersPresent(ILayerManager manager)
        {
            //holes
            manager.EnsureGroupExists(HOLES_GROUP, Galmevo.EVLibrary.Properties.strResources.stHoleGroupName, HOLES_GROUP);
            manager.EnsureLayerExists(HOLES_GROUP, COLLAR_LAYER, Galmevo.EVLibrary.Properties.strResources.stCollarLayerName, Color.Black, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false, true).Locked = false;
            // The ring layer is the only one with a Triangle point style. It is dashed red and
            // unlocked on every run.
            manager.EnsureLayerExists(HOLES_GROUP, SPU_RING_LAYER, Galmevo.EVLibrary.Properties.strResources.stSpuRingLayerName, Color.Red, BaseLayer.LayerLineStyle.Dashed, BaseLayer.LayerPointStyle.Triangle, BaseLayer.LayerBrushStyle.None, false, true).Locked = false;

            //survey
            manager.EnsureGroupExists(SURVEY_GROUP, Galmevo.EVLibrary.Properties.strResources.stSurveyGroupName, SURVEY_GROUP_ORDER);
            manager.EnsureLayerExists(SURVEY_GROUP, SURVEY_LAYER, Galmevo.EVLibrary.Properties.strResources.stSurveyLayerName, Color.Black, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false).Locked = false;
            manager.EnsureLayerExists(SURVEY_GROUP, TEXT_LAYER, Galmevo.EVLibrary.Properties.strResources.stTextLayerName, Color.Black, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false).Locked = false;

            //layouts
            manager.EnsureGroupExists(LAYOUT_GROUP, Galmevo.EVLibrary.Properties.strResources.stLayoutGroupName, LAYOUT_GROUP_ORDER);
            // The layout layers repeat the P set's choices, but without the profile layer.
            manager.EnsureLayerExists(LAYOUT_GROUP, TUN_DIMENSION_LAYER, Galmevo.EVLibrary.Properties.strResources.stDimensionLayerName, Color.Blue, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false).Locked = false;
            manager.EnsureLayerExists(LAYOUT_GROUP, TUN_CONSTRUCTION_LAYER, Galmevo.EVLibrary.Properties.strResources.stConstructionLayer, Color.Cyan, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false).Locked = false;
            manager.EnsureLayerExists(LAYOUT_GROUP, POLYLINES_LAYER, Galmevo.EVLibrary.Properties.strResources.stPolylinesLayerName, Color.Green, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false).Locked = false;
            manager.EnsureLayerExists(LAYOUT_GROUP, IMAGE_LAYER, Galmevo.EVLibrary.Properties.strResources.stImageLayerName, Color.Black, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Dot, BaseLayer.LayerBrushStyle.Solid, false, true).Locked = false;
        }

        /// <summary>
        /// Ensures that the quarantine layer exists for non-versioned geometry.
        /// </summary>
        /// <param name="manager">The manager.</param>
        public static void EnsureQuarantineLayerExists(ILayerManager manager)
        {
            // This assumes the survey group may already be present, because the method does not
            // ensure that group itself. The layer is hidden every time the method runs.
            manager.EnsureLayerExists(SURVEY_GROUP, QUARANTINE_LAYER, Galmevo.EVLibrary.Properties.strResources.stQuarantineLayerName, Color.Pink, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false).Visible = false;
        }
    }
}
