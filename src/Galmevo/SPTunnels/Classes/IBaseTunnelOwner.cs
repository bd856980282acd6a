/*
 * Declares enums for jargon dictionary choice, hole type codes, project visibility layers and scan
 * profile kinds. It also declares the interface a tunnel owner exposes to hole drawing and editing
 * code: hole type names and colours, per-type void flags, info font sizes, drill floor and bench
 * surfaces, nearest-hole lookup and required advance.
 */
using Galmevo.EVLibrary;
using Galmevo.SPCommon;
using Galmevo.SPTunnels.Entities;
using Galmevo.CommonDesign;
using System.Drawing;

namespace Galmevo.SPTunnels.Classes
{
    public enum JargonDictionary { Mining, Civil, Custom }

    /// <summary>
    /// Each value is set explicitly, from 1001 to 1018 in steps of one, so reordering the members
    /// does not change any code.
    /// </summary>
    public enum JargonHoleTypes : int
    {
        LifterHoles       = 1001,
        KneeHoles         = 1002,
        CutHoles          = 1003,
        BurnCut           = 1004,
        WedgeCut          = 1005,
        DragCut           = 1006,
        CutExtension      = 1007,
        VoidHoles         = 1008,
        Easers            = 1009,
        PerimeterHoles    = 1010,
        BackHoles         = 1011,
        ShoulderHoles     = 1012,
        CornerHoles       = 1013,
        FaceHoles         = 1014,
        DiamondsSquares   = 1015,
        LongholeRise      = 1016,
        ShaftSinking      = 1017,
        SideHoles         = 1018
    } ;

    /// <summary>
    /// Explicit values 0 to 6 give each layer a fixed number that does not depend on member order.
    /// </summary>
    public enum SPTProjectVisibilityType { SectionProfile = 0, SectionDesigned = 1, SectionAsDrilled = 2, SectionBlasted = 3, SectionShotcrete = 4, Face = 5, Shell = 6 }

    public enum SPTTunnelScanProfileType
    {
        Extruded,       //Profile as designed at the moment of calculation
        Blasted,
        AsDrilled,
        Designed,
        BlastedTotal,
        Shotcrete, 
        ShotcreteTotal,
        None            //Used in view models to disable scan change
    }

    public interface IBaseTunnelOwner
    {
        SPHoleVisibility HoleVisibilityMgr { get; }

        string SPTHoleTypeNames(int i);
        void SetHoleTypeName(int i, string s);

        int HoleInfoFontSizeLeft { get; set; }
        int HoleInfoFontSizeRight { get; set; }

        bool ViewHolesReversed { get; set; }

        bool[] HoleTypeVoid { get; }
        bool IsVoidHole(SPTHole hole);

        ISurface DrillFloor { get; }
        ISurface DrillBench { get; }

        BaseHole FindNearestHole(IEditView EditView, int x, int y);

        double RequiredAdvance { get; }
        Color[] HoleTypeColor { get; }

    }

}
