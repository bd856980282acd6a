/*
 * Declares a drawing layer: its name, group and drawing style, its visible, locked and frozen
 * flags, and the entities placed on it.
 */
using System.Drawing;

namespace Galmevo.EVLibrary
{
    /// <summary>A named drawing layer: its look, whether it shows and whether it may be edited.</summary>
    public interface ILayer
    {
        /// <summary>
        /// ucLayerEdit maps layers to and from this ID and uses -1 to mean no layer.
        /// </summary>
        int ID { get; }
        string Name { get; set; }
        ILayerGroup Group { get; set; }
        Color LayerColor { get; set; }
        BaseLayer.LayerLineStyle LineStyle { get; set; }
        BaseLayer.LayerPointStyle PointStyle { get; set; }
        BaseLayer.LayerBrushStyle BrushStyle { get; set; }
        float LineWeight { get; set; }
        bool InFillPolygons { get; set; }
        bool ShowLabels { get; set; }
        /// <summary>
        /// ucLayerManager reads and sets this from its tick boxes, and colours node text with
        /// LayerColor.
        /// </summary>
        bool Visible { get; set; }
        bool Locked { get; set; }
        bool Frozen { get; set; }
        int Count { get; }

        void Add(BaseEntity entity);
        bool Contains(BaseEntity entity);
        void Delete(BaseEntity entity);
        void DeleteEntities(bool provUndo);
        void DeleteEntities(bool provUndo, bool massive);
        void Delete(bool provUndo);
        System.Collections.Generic.IEnumerable<BaseEntity> Entities();
        void Invalidate(IInvalidationSet mask);
    }
}
