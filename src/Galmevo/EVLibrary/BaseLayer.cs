using System.Collections.Generic;
using System.Drawing;

namespace Galmevo.EVLibrary
{
    /// <summary>
    /// A layer holding entities in the order they were added, with the colour and line, point and
    /// fill styles its entities are drawn with.
    /// </summary>
    public class BaseLayer : ILayer
    {
        public enum LayerLineStyle { Solid, Dashed, Dotted, DotDash, Invisible, Custom, UserStyle2, Type4, Type10 }
        public enum LayerPointStyle { None, Cross, Dot, Square, Triangle, Circle }
        public enum LayerBrushStyle { None, Solid }

        private readonly List<BaseEntity> _Entities = new List<BaseEntity>();

        public BaseLayer(int id, string name)
        {
            ID = id;
            Name = name;
        }

        public BaseLayer(int id, string name, Color color, LayerLineStyle lineStyle, LayerPointStyle pointStyle,
            LayerBrushStyle brushStyle, bool inFillPolys, bool showText) : this(id, name)
        {
            LayerColor = color;
            LineStyle = lineStyle;
            PointStyle = pointStyle;
            BrushStyle = brushStyle;
            InFillPolygons = inFillPolys;
            ShowLabels = showText;
        }

        public int ID { get; }
        public string Name { get; set; }
        public ILayerGroup Group { get; set; }
        public Color LayerColor { get; set; } = Color.Black;
        public LayerLineStyle LineStyle { get; set; } = LayerLineStyle.Solid;
        public LayerPointStyle PointStyle { get; set; } = LayerPointStyle.Cross;
        public LayerBrushStyle BrushStyle { get; set; } = LayerBrushStyle.None;
        public float LineWeight { get; set; } = 1.0f;
        public bool InFillPolygons { get; set; }
        public bool ShowLabels { get; set; }
        public bool Visible { get; set; } = true;
        public bool Locked { get; set; }
        public bool Frozen { get; set; }
        public IInvalidationSet Mask { get; set; }

        /// <summary>How opaque the layer's surfaces are drawn, in percent (100 = solid).</summary>
        public int Opacity { get; set; } = 100;

        /// <summary>Opacity as a colour alpha, 0..255.</summary>
        public int OpacityAlpha => Opacity * 255 / 100;

        /// <summary>The alpha the layer's surfaces are drawn with (OpacityAlpha as a byte).</summary>
        public byte DisplayAlpha => (byte)System.Math.Max(0, System.Math.Min(255, OpacityAlpha));

        public int Count => _Entities.Count;

        public void Add(BaseEntity entity)
        {
            if (!_Entities.Contains(entity)) _Entities.Add(entity);
        }

        public bool Contains(BaseEntity entity) => _Entities.Contains(entity);

        public void Delete(BaseEntity entity)
        {
            _Entities.Remove(entity);
        }

        public IEnumerable<BaseEntity> Entities() => _Entities;

        /// <summary>Deletes every entity of the layer, as each entity's own Delete does.</summary>
        public void DeleteEntities(bool provUndo)
        {
            foreach (BaseEntity entity in _Entities.ToArray()) entity.Delete(provUndo);
        }

        /// <summary>As DeleteEntities; massive deletes leave the owner's per-entity updates to one notice afterwards.</summary>
        public void DeleteEntities(bool provUndo, bool massive)
        {
            foreach (BaseEntity entity in _Entities.ToArray()) entity.Delete(provUndo, massive);
        }

        /// <summary>Deletes the layer: its entities (as DeleteEntities) and then the layer itself from its group.</summary>
        public void Delete(bool provUndo)
        {
            DeleteEntities(provUndo);
            Group?.Layers.Remove(this);
            Group = null;
        }

        /// <summary>Marks the layer's entities for redrawing when the mask touches this layer.</summary>
        public void Invalidate(IInvalidationSet mask)
        {
            if (Mask == null || Mask.IsInvalid(mask))
            {
                foreach (BaseEntity entity in _Entities) entity.InvalidateDisplay();
            }
        }

        public override string ToString() => Name;
    }
}
