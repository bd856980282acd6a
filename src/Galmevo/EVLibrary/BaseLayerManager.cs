/*
 * Keeps the layer groups of one entity owner and answers layer lookups across them, walking groups
 * in SortOrder and each group's layers in that group's order. Layers are found by ID or name over
 * all groups, so an id is expected to be unique across groups, which Verify checks. Changed data
 * states gather in Invalidate, are handed to the layers by Update and are cleared by Refresh.
 * Layers are saved as plain group and layer records, and reading them back creates only the groups
 * and layers that are not already present.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Calnoza.Utils.IO;

namespace Galmevo.EVLibrary
{
    /// <summary>
    /// The layers of an entity owner, in groups sorted by their sort order; one layer is the
    /// default that new entities go on.
    /// </summary>
    [XSerializable]
    public class BaseLayerManager : ILayerManager, IXmlSerializable
    {
        private readonly List<ILayerGroup> _Groups = new List<ILayerGroup>();
        private ILayer _DefaultLayer;
        /// <summary>
        /// States changed since the last Refresh; it starts with none.
        /// </summary>
        private SPInvalidationSet _DataState = SPInvalidationSet.INVLD_NONE;
        /// <summary>
        /// Ids of layers holding the owner's selected entities, rebuilt by SetHasSelected.
        /// </summary>
        private readonly HashSet<int> _HasSelected = new HashSet<int>();

        public BaseLayerManager()
        {
        }

        public BaseLayerManager(IEntityOwner owner)
        {
            Owner = owner;
        }

        /// <summary>The owner whose entities the layers hold.</summary>
        public IEntityOwner _Owner;

        public IEntityOwner Owner { get { return _Owner; } set { _Owner = value; } }

        /// <summary>
        /// A new sorted list is built on each call, so adding to or removing from it does not
        /// change the manager's groups.
        /// </summary>
        public IList Groups => _Groups.OrderBy(g => g.SortOrder).ToList();

        public IInvalidationSet DataState => _DataState;

        public ILayer DefaultLayer
        {
            // With no default set, the first layer of the lowest-sorted group is used; the result
            // is null when there are no layers.
            get { return _DefaultLayer ?? EnumerateLayers().FirstOrDefault(); }
            set { _DefaultLayer = value; }
        }

        /// <summary>
        /// A layer counts as visible only when it and its group, if it has one, are both visible.
        /// </summary>
        public IList VisibleLayers => EnumerateLayers().Where(l => l.Visible && (l.Group == null || l.Group.Visible)).ToList();

        public ILayer this[int id] => LayerByID(id);

        public IEnumerable<ILayer> SelectableLayers()
        {
            // Locked layers are left out; hidden layers are kept.
            return EnumerateLayers().Where(l => !l.Locked).ToList();
        }

        public IEnumerable<ILayer> EnumerateLayers()
        {
            return _Groups.OrderBy(g => g.SortOrder).SelectMany(g => g.Layers);
        }

        /// <summary>The entities on the visible layers of visible groups.</summary>
        public IEnumerable<BaseEntity> EnumerateVisibleEntities()
        {
            return VisibleLayers.Cast<ILayer>().SelectMany(l => l.Entities()).ToList();
        }

        public ILayerGroup CreateGroup(int id, string groupName, int sortOrder)
        {
            // The group is created with this manager already set, and Add skips a group that is
            // already held.
            var group = new BaseLayerGroup(id, groupName, sortOrder) { Manager = this };
            Add(group);
            return group;
        }

        public void Add(ILayerGroup group)
        {
            if (group == null || _Groups.Contains(group)) return;
            group.Manager = this;
            _Groups.Add(group);
        }

        public ILayer LayerByID(int id) => EnumerateLayers().FirstOrDefault(l => l.ID == id);

        /// <summary>
        /// Name lookup ignores case, so "Top" finds a layer named "TOP"; the first match in sort
        /// order wins.
        /// </summary>
        public ILayer LayerByName(string name) => EnumerateLayers().FirstOrDefault(l => string.Equals(l.Name, name, StringComparison.OrdinalIgnoreCase));

        public ILayerGroup GroupByID(int gid) => _Groups.FirstOrDefault(g => g.ID == gid);

        public ILayerGroup EnsureGroupExists(int gid, string groupName, int sortOrder)
        {
            return GroupByID(gid) ?? CreateGroup(gid, groupName, sortOrder);
        }

        /// <summary>The layer of that id, made black with solid lines and cross points when missing.</summary>
        public ILayer EnsureLayerExists(int gid, int id, string layerName)
        {
            return EnsureLayerExists(gid, id, layerName, Color.Black, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false, false, null);
        }

        public ILayer EnsureLayerExists(int gid, int id, string layerName, Color aColor, BaseLayer.LayerLineStyle lineStyle, BaseLayer.LayerPointStyle pointStyle, BaseLayer.LayerBrushStyle brushStyle, bool inFillPolys)
        {
            return EnsureLayerExists(gid, id, layerName, aColor, lineStyle, pointStyle, brushStyle, inFillPolys, false, null);
        }

        public ILayer EnsureLayerExists(int gid, int id, string layerName, Color aColor, BaseLayer.LayerLineStyle lineStyle, BaseLayer.LayerPointStyle pointStyle, BaseLayer.LayerBrushStyle brushStyle, bool inFillPolys, bool showText)
        {
            return EnsureLayerExists(gid, id, layerName, aColor, lineStyle, pointStyle, brushStyle, inFillPolys, showText, null);
        }

        /// <summary>The layer of that id; made in group gid (which must exist) when missing.</summary>
        public ILayer EnsureLayerExists(int gid, int id, string layerName, Color aColor, BaseLayer.LayerLineStyle lineStyle, BaseLayer.LayerPointStyle pointStyle, BaseLayer.LayerBrushStyle brushStyle, bool inFillPolys, bool showText, IInvalidationSet mask)
        {
            // A layer with this id in any group is returned as it is, even if its group, name or
            // style differ from the ones asked for.
            ILayer layer = LayerByID(id);
            if (layer != null) return layer;
            ILayerGroup group = GroupByID(gid);
            // Returns null when group gid does not exist, and no layer is made.
            if (group == null) return null;
            var newLayer = new BaseLayer(id, layerName, aColor, lineStyle, pointStyle, brushStyle, inFillPolys, showText) { Mask = mask };
            group.Add(newLayer);
            return newLayer;
        }

        /// <summary>A new empty layer in the first group, with the next free id.</summary>
        public ILayer CreateNewLayer()
        {
            // With no groups, a group with id 0, an empty name and sort order 0 is made first.
            ILayerGroup group = _Groups.OrderBy(g => g.SortOrder).FirstOrDefault() ?? CreateGroup(0, "", 0);
            // The next id is one past the highest: layers 2 and 7 give 8, and no layers give 1.
            int id = EnumerateLayers().Select(l => l.ID).DefaultIfEmpty(0).Max() + 1;
            var layer = new BaseLayer(id, "Layer " + id);
            group.Add(layer);
            return layer;
        }

        public bool LayerValid(ILayer aLayer) => aLayer != null && EnumerateLayers().Contains(aLayer);

        public bool IsLayerVisible(int id)
        {
            ILayer layer = LayerByID(id);
            return layer != null && layer.Visible && (layer.Group == null || layer.Group.Visible);
        }

        public ILayer GetVisibleLayer()
        {
            ILayer def = DefaultLayer;
            if (def != null && def.Visible) return def;
            return VisibleLayers.Cast<ILayer>().FirstOrDefault();
        }

        public void ShowAll()
        {
            foreach (ILayer layer in EnumerateLayers()) layer.Visible = true;
            // ShowAll shows the groups as well as the layers.
            foreach (ILayerGroup group in _Groups) group.Visible = true;
        }

        public void HideAll()
        {
            // Only layers are hidden; each group's Visible flag is left as it was.
            foreach (ILayer layer in EnumerateLayers()) layer.Visible = false;
        }

        /// <summary>Adds the states that changed; they stay invalid until Refresh. An add or delete changes what the layers hold, so the views rebuild their objects.</summary>
        public void Invalidate(IInvalidationSet mask)
        {
            if (mask is SPInvalidationSet set)
                _DataState = _DataState | set | (set.IsInvalid(SPInvalidationSet.INVLD_ADDDELETE) ? SPInvalidationSet.INVLD_LAYERS : SPInvalidationSet.INVLD_NONE);
        }

        /// <summary>Before the views update: the layers whose mask meets the changed states mark their entities for redrawing.</summary>
        public void Update()
        {
            // Each layer gets the whole set of changed states to compare with its own mask.
            foreach (ILayer layer in EnumerateLayers()) layer.Invalidate(_DataState);
        }

        /// <summary>After the views have redrawn: every state is valid again.</summary>
        public void Refresh()
        {
            _DataState = SPInvalidationSet.INVLD_NONE;
        }

        /// <summary>Marks the layers holding selected entities (the ones a copy needs).</summary>
        public void SetHasSelected()
        {
            _HasSelected.Clear();
            // With no owner the set stays empty; entities with no layer are skipped.
            if (Owner == null) return;
            foreach (BaseEntity entity in Owner.Selected())
                if (entity.Layer != null) _HasSelected.Add(entity.Layer.ID);
        }

        /// <summary>Adds the other manager's groups and layers that this one lacks (by id); with all, its layers' entities move too.</summary>
        public void Merge(BaseLayerManager other, bool all)
        {
            if (other == null) return;
            foreach (ILayerGroup otherGroup in other._Groups)
            {
                // Groups are matched by id, and an existing group keeps its own name and sort
                // order.
                ILayerGroup group = EnsureGroupExists(otherGroup.ID, otherGroup.Name, otherGroup.SortOrder);
                // Iterates over a snapshot of the layers, because the loop adds them to this
                // manager's groups and can change entities' layers.
                foreach (ILayer otherLayer in otherGroup.Layers.ToList())
                {
                    // The lookup is by id over all groups, so a matching layer in a different
                    // group counts as present and is not added.
                    ILayer layer = LayerByID(otherLayer.ID);
                    if (layer == null)
                    {
                        // A layer this manager lacks is added as the same object, entities and
                        // all, not as a copy.
                        group.Add(otherLayer);
                        layer = otherLayer;
                    }
                    else if (all)
                    {
                        foreach (BaseEntity entity in otherLayer.Entities().ToList())
                        {
                            // Each entity is moved to this manager's layer of the same id; the
                            // other manager's layer itself is not added.
                            entity.Layer = layer;
                        }
                    }
                }
            }
        }

        /// <summary>Checks that layer ids are unique and each entity's layer is one of these; tells of each fault.</summary>
        public bool Verify(List<string> messages)
        {
            bool ok = true;
            // Two layers with id 3 give the message "Layer id 3 is used by 2 layers".
            foreach (var dup in EnumerateLayers().GroupBy(l => l.ID).Where(g => g.Count() > 1))
            {
                messages.Add(string.Format("Layer id {0} is used by {1} layers", dup.Key, dup.Count()));
                ok = false;
            }
            if (Owner != null)
            {
                foreach (BaseEntity entity in Owner.Entities())
                {
                    // Entities with no layer are not reported.
                    if (entity.Layer != null && !LayerValid(entity.Layer))
                    {
                        messages.Add(string.Format("{0} is on layer {1}, which is not in the layer list", entity.GetStatusString(), entity.Layer.Name));
                        ok = false;
                    }
                }
            }
            return ok;
        }

        public XmlSchema GetSchema() => null;

        public void ReadXml(XmlReader reader)
        {
            if (!(reader is XmlExtendedReader xr)) return;
            var groups = new List<LayerGroupRecord>();
            xr.ReadList("Groups", groups);
            foreach (LayerGroupRecord g in groups)
            {
                // Groups already held keep their name and sort order, but their visibility is set
                // from the file.
                ILayerGroup group = EnsureGroupExists(g.ID, g.Name, g.SortOrder);
                group.Visible = g.Visible;
                foreach (LayerRecord l in g.Layers)
                {
                    // A layer whose id is already present in any group is skipped, so the existing
                    // layer's settings win over the file's.
                    if (LayerByID(l.ID) != null) continue;
                    // The colour is stored as an ARGB integer and the styles as their enum
                    // integers.
                    group.Add(new BaseLayer(l.ID, l.Name, Color.FromArgb(l.Colour), (BaseLayer.LayerLineStyle)l.LineStyle, (BaseLayer.LayerPointStyle)l.PointStyle,
                        (BaseLayer.LayerBrushStyle)l.BrushStyle, l.InFill, l.ShowLabels) { Visible = l.Visible, Locked = l.Locked });
                }
            }
            // Read after the layers so the id can be found. A value of -1 leaves the current
            // default as it is; an id with no layer sets it to null, so the getter falls back to
            // the first layer.
            int def = xr.ReadInt("Default", -1);
            if (def >= 0) _DefaultLayer = LayerByID(def);
        }

        public void WriteXml(XmlWriter writer)
        {
            if (!(writer is XmlExtendedWriter xw)) return;
            var groups = _Groups.Select(g => new LayerGroupRecord(g)).ToList();
            xw.WriteList("Groups", groups);
            // Writes -1 when no default was set explicitly, even though the DefaultLayer getter
            // would return the first layer.
            xw.WriteValue("Default", _DefaultLayer != null ? _DefaultLayer.ID : -1);
        }

        /// <summary>A layer group as written to XML.</summary>
        [XSerializable]
        public class LayerGroupRecord : IXmlSerializable
        {
            public int ID, SortOrder;
            public string Name;
            public bool Visible = true;
            public List<LayerRecord> Layers = new List<LayerRecord>();

            public LayerGroupRecord() { }

            /// <summary>
            /// Copies the group's fields and makes a record for each of its layers, in the group's
            /// order.
            /// </summary>
            public LayerGroupRecord(ILayerGroup g)
            {
                ID = g.ID; Name = g.Name; SortOrder = g.SortOrder; Visible = g.Visible;
                Layers = g.Layers.Select(l => new LayerRecord(l)).ToList();
            }

            public XmlSchema GetSchema() => null;

            public void ReadXml(XmlReader reader)
            {
                var xr = (XmlExtendedReader)reader;
                ID = xr.ReadInt("ID", 0);
                Name = xr.ReadString("Name", "");
                SortOrder = xr.ReadInt("Sort", 0);
                // A missing Visible value reads as true, matching the field's default.
                Visible = xr.ReadBool("Visible", true);
                xr.ReadList("Layers", Layers);
            }

            public void WriteXml(XmlWriter writer)
            {
                var xw = (XmlExtendedWriter)writer;
                xw.WriteValue("ID", ID);
                xw.WriteValue("Name", Name ?? "");
                xw.WriteValue("Sort", SortOrder);
                xw.WriteValue("Visible", Visible);
                xw.WriteList("Layers", Layers);
            }
        }

        /// <summary>A layer as written to XML.</summary>
        [XSerializable]
        public class LayerRecord : IXmlSerializable
        {
            public int ID, Colour, LineStyle, PointStyle, BrushStyle;
            public string Name;
            public bool InFill, ShowLabels, Visible = true, Locked;

            public LayerRecord() { }

            public LayerRecord(ILayer l)
            {
                // The colour is kept as ARGB so it round-trips through Color.FromArgb in
                // BaseLayerManager.ReadXml.
                ID = l.ID; Name = l.Name; Colour = l.LayerColor.ToArgb();
                LineStyle = (int)l.LineStyle; PointStyle = (int)l.PointStyle; BrushStyle = (int)l.BrushStyle;
                InFill = l.InFillPolygons; ShowLabels = l.ShowLabels; Visible = l.Visible; Locked = l.Locked;
            }

            public XmlSchema GetSchema() => null;

            public void ReadXml(XmlReader reader)
            {
                var xr = (XmlExtendedReader)reader;
                ID = xr.ReadInt("ID", 0);
                Name = xr.ReadString("Name", "");
                // A missing colour reads as black, the same colour EnsureLayerExists gives by
                // default.
                Colour = xr.ReadInt("Colour", System.Drawing.Color.Black.ToArgb());
                LineStyle = xr.ReadInt("Line", 0);
                PointStyle = xr.ReadInt("Point", 0);
                BrushStyle = xr.ReadInt("Brush", 0);
                InFill = xr.ReadBool("InFill", false);
                ShowLabels = xr.ReadBool("Labels", false);
                Visible = xr.ReadBool("Visible", true);
                Locked = xr.ReadBool("Locked", false);
            }

            public void WriteXml(XmlWriter writer)
            {
                var xw = (XmlExtendedWriter)writer;
                xw.WriteValue("ID", ID);
                xw.WriteValue("Name", Name ?? "");
                xw.WriteValue("Colour", Colour);
                xw.WriteValue("Line", LineStyle);
                xw.WriteValue("Point", PointStyle);
                xw.WriteValue("Brush", BrushStyle);
                xw.WriteValue("InFill", InFill);
                xw.WriteValue("Labels", ShowLabels);
                xw.WriteValue("Visible", Visible);
                xw.WriteValue("Locked", Locked);
            }
        }
    }
}
