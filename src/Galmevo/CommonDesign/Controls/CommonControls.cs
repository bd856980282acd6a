/*
 * Types for the loading-chart controls: a display-position enumeration, event delegates for range
 * selection, depth editing, updates, test loading and right clicks, and interfaces for mouse
 * handles and drawable loading charts. Handle positions use System.Drawing's PointF, while charts
 * use Size, Graphics and Rectangle.
 */
using System.Drawing;

namespace Galmevo.CommonDesign.Controls
{
    public enum LoadDiaShowPosition
    {
        DontShow,
        ShowOnLeft,
        ShowOnRight,
        Center
    }

    #region Events & Delegates

    public delegate void LoadingSchemeRangeSelectedEventHandler(object sender, LoadingSchemeRangeSelectedEventArgs args);
    public delegate void LoadingSchemeEditDepthEventHandler(object sender, LoadingSchemeEditDepthEventArgs args);

    /// <summary>
    /// Structures used with the associated event  
    /// </summary>
    public delegate void LoadingSchemeUpdateEventHandler(object sender, LoadingSchemeUpdateEventArgs args);

    public delegate void LoadingSchemeTestLoadingEventHandler(object sender, LoadingSchemeTestLoadingEventArgs args);
    public delegate void LoadingSchemeRightClickEventHandler(object sender, LoadingSchemeRightClickEventArgs args);
    #endregion

    #region Enumerations

    public enum SEMouseHandleType
    {
        Horzontal,
        Vertical
    }

    #endregion

    #region Interfaces

    /// <summary>
    /// Position is the only settable member; HandleType is Horzontal (0) or Vertical (1).
    /// </summary>
    public interface ISEMouseHandle
    {
        int Id { get; }
        SEMouseHandleType HandleType { get; }
        PointF MaxPosition { get; }
        PointF MinPosition { get; }
        PointF Position { get; set; }
        string MouseOverMessage { get; }
    }

    public interface ILoadingChart
    {
        Size Size { get; set; }
        bool Printing { get; set; }
        void Assign(ILoadingChart chart);
        void Draw(Graphics gr, Rectangle rect);
    }

    #endregion
}
