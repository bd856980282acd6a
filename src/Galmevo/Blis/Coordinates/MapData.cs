using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.IO;
using System.Drawing;

namespace Galmevo.Blis.Coordinates
{
    /// <summary>
    /// A named, coloured list of map items. It is saved and loaded as one record inside the MapData
    /// file.
    /// </summary>
    public class MapLayer
    {
        public string Name { get; set; }
        public Color Color { get; set; }
        public List<IMapPrimitive> Items { get { return _Items; } }

        private List<IMapPrimitive> _Items = new List<IMapPrimitive>();
        
        public MapLayer()
        {
            
        }

        public int Count { get { return _Items.Count; } }
        public void Add(IMapPrimitive obj) { _Items.Add(obj); }

        public void CalcWorld(ITransform trans)
        {
            foreach (IMapPrimitive obj in _Items) obj.CalcWorld(trans);
        }

        public void CalcWorldUsingInverse(ITransform trans)
        {
            foreach (IMapPrimitive obj in _Items) obj.CalcWorldUsingInverse(trans);
        }

        public void TransformWorld(ITransform trans)
        {
            foreach (IMapPrimitive obj in _Items) obj.TransformWorld(trans);
        }

        /// <summary>
        /// For an empty layer the bounds stay at min = Double.MaxValue and max = Double.MinValue,
        /// so min is greater than max.
        /// </summary>
        public void GetExtents(out double minx, out double maxx, out double miny, out double maxy)
        {
            minx = Double.MaxValue;
            miny = Double.MaxValue;
            maxx = Double.MinValue;
            maxy = Double.MinValue;
            foreach (IMapPrimitive obj in _Items)
                obj.InflateExtent(ref minx, ref maxx, ref miny, ref maxy);

        }

        /// <summary>
        /// Gets the first world coordinate from the first item.
        /// Used for testing and setting the zone.
        /// </summary>
        /// <returns></returns>
        public ICoordinate FirstWorldCoordinate()
        {
            foreach( IMapPrimitive item in _Items)
            {
                // Just use the first one.
                if (item.FirstWorldCoordinate() != null)
                    return item.FirstWorldCoordinate();
            }
            return null;
        }

        public void Draw(Graphics g, ITransform drawingTransform, double scale, bool blackBackground)
        {
            foreach (IMapPrimitive p in _Items)
                p.DrawItem(g, drawingTransform, scale, blackBackground);
            
        }
            
        /// <summary>
        /// Writes the name, the colour as ARGB, then a type code and data for each item. There is
        /// no terminator here: the int MapData writes next (1 or 0) ends the item list on load.
        /// </summary>
        public void BinarySave(BinaryWriter bw)
        {
            bw.Write(Name);
            bw.Write(Color.ToArgb());
            foreach (IMapPrimitive p in _Items)
            {
                // Code 0 marks a type with no code, and such items are left out of the file.
                // PointObject is tested last so that a type deriving from it is still written with
                // its own code.
                int objtype = 0;
                if (p is TextObject)
                    objtype = 3;
                else if (p is CircleObject)
                    objtype = 4;
                else if (p is PolyPointsObject)
                    objtype = 5;
                else if (p is PointObject)
                    objtype = 2;
                // Codes 0 and 1 are never written as item codes, because the loader treats them as
                // end-of-layer markers.
                if (objtype > 0)
                {
                    bw.Write(objtype);
                    p.BinarySave(bw);
                }
            }
        }

    

        public int BinaryLoad(BinaryReader br,int format)
        {
            Name = br.ReadString();
            Color = Color.FromArgb(br.ReadInt32());

            // Items are read until a code of 1 or less appears. That code is returned to MapData,
            // where 1 means another layer follows and 0 means the end.
            int objtype = br.ReadInt32();
            while (objtype > 1)
            {
                IMapPrimitive obj;
                switch (objtype)
                {
                    case 2: obj = new PointObject();
                        break;
                    case 3: obj = new TextObject();
                        break;
                    case 4: obj = new CircleObject();
                        break;
                    case 5: obj = new PolyPointsObject();
                        break;
                    // An unknown code above 5 is read as a point.
                    default: obj = new PointObject();
                        break;
                }
                obj.BinaryLoad(br,format);
                _Items.Add(obj);
                objtype = br.ReadInt32();
            }
            return objtype;
           }
    }
    /// <summary>
    /// This class holds a collection of map objects which are
    /// loaded from a shapefile.  We can transform the coordinates to
    /// the world or to pixels if we wish.
    /// </summary>
    public class MapData
    {
        
        /// <summary>
        /// Written into every file and passed to every item loader so that they can handle older
        /// layouts.
        /// </summary>
        public static int LATEST_FORMAT=2;
        private Dictionary<string, MapLayer> _Layers = new Dictionary<string, MapLayer>();

        public MapData()
        {
        }

        public int Count { get { return _Layers.Count;} }

        // This will iterate through all layers within the dictionary.
        public IEnumerable<IMapPrimitive> AllItems()
        {
            // Yields in Dictionary enumeration order, which the save order and the int indexer
            // also follow.
            foreach (KeyValuePair<string, MapLayer> layer in _Layers)
                foreach (IMapPrimitive p in layer.Value.Items)
                    yield return p;
        }

        public IEnumerable<MapLayer> AllLayers()
        {
            foreach (KeyValuePair<string, MapLayer> layer in _Layers)
            {
                yield return layer.Value;
            }
        }

        public void Add(String layer, IMapPrimitive obj)
        {
           MapLayer lay=null;
            if (!_Layers.ContainsKey(layer))
            {
                // A new layer takes its colour from its first item.
                lay = new MapLayer() { Name = layer, Color = obj.DrawingColor };
                _Layers.Add(layer, lay);
                        
            }
            else
                lay = _Layers[layer];

            lay.Items.Add(obj);
            // When items of differing colours share a layer, the layer colour becomes Transparent.
            // Text items do not affect the layer colour.
            if ( lay.Color.ToArgb() != obj.DrawingColor.ToArgb() && !(obj is TextObject))
                lay.Color = Color.Transparent;
            


        }

       /// <summary>
        /// Gets the first world coordinate of the entire set.  Used for setting the zone
       /// </summary>
       /// <returns></returns>
        public ICoordinate FirstWorldCoordinate()
        {
            // Returns the first non-null world coordinate, in layer enumeration order.
            foreach (IMapPrimitive item in AllItems())
            {
                // Just use the first one.
                if (item.FirstWorldCoordinate() != null)
                    return item.FirstWorldCoordinate();
            }
            return null;
        }

        /// <summary>
        /// Clears this instance.
        /// </summary>
        public void Clear() { _Layers.Clear(); }

        /// <summary>
        /// Gets the extents.
        /// </summary>
        /// <param name="minx">The minx.</param>
        /// <param name="maxx">The maxx.</param>
        /// <param name="miny">The miny.</param>
        /// <param name="maxy">The maxy.</param>
        public void GetExtents(out double minx, out double maxx, out double miny,out double maxy)
        {

            // With no items the bounds stay at MaxValue/MinValue, so min is greater than max.
            minx = Double.MaxValue ;
            miny = Double.MaxValue;
            maxx = Double.MinValue;
            maxy = Double.MinValue;
            
            foreach(IMapPrimitive obj in AllItems())
                obj.InflateExtent(ref minx, ref maxx, ref miny, ref maxy);
            
        }

        /// <summary>
        /// Draws all.
        /// </summary>
        /// <param name="g">The g.</param>
        /// <param name="drawingTransform">The drawing transform.</param>
        /// <param name="scale">The scale.</param>
        /// <param name="blackBackground">if set to <c>true</c> [black background].</param>
        public void DrawAll(Graphics g, ITransform drawingTransform, double scale, bool blackBackground)
        {
            // Iterate through the drawings calling the DrawItem method of each
            // item and pass it the graphics object.
            foreach (IMapPrimitive obj in AllItems())
                obj.DrawItem(g, drawingTransform, scale, blackBackground);
        }


        public MapLayer this[string index]
        {
            get
            {
                // Returns null instead of throwing when the name is unknown.
                if (!_Layers.ContainsKey(index)) return null;
                return _Layers[index];
               
            }
        }

        public MapLayer this[int index]
        {
            get
            {
                // We must do this because the Dictionary can't be arrayed.
                List<string> keyNames = _Layers.Keys.ToList<string>();
                // Copies all keys on every call. An index outside 0..Count−1 throws
                // ArgumentOutOfRangeException.
                return _Layers[keyNames[index]];
            }
        }

        /// <summary>
        /// Draws the layer.
        /// </summary>
        /// <param name="g">The g.</param>
        /// <param name="drawingTransform">The drawing transform.</param>
        /// <param name="scale">The scale.</param>
        /// <param name="blackBackground">if set to <c>true</c> [black background].</param>
        /// <param name="layerName">Name of the layer.</param>
        public void DrawLayer(Graphics g, ITransform drawingTransform, double scale, bool blackBackground, String layerName)
        {
            // Iterate through the drawings calling the DrawItem method of each
            // item and pass it the graphics object.
            if (!_Layers.ContainsKey(layerName))
                return;
            MapLayer layer = this[layerName];
            if (layer == null)
                return;
             
            foreach(IMapPrimitive obj in layer.Items)
                obj.DrawItem(g, drawingTransform, scale, blackBackground);
        }

        /// <summary>
        /// Calcs the world.
        /// </summary>
        /// <param name="trans">The trans.</param>
        public void CalcWorld(ITransform trans)
        {
            foreach (IMapPrimitive obj in AllItems())
                obj.CalcWorld(trans);
        }

        public void CalcWorldUsingInverse(ITransform trans)
        {
            foreach (IMapPrimitive obj in AllItems())
                obj.CalcWorldUsingInverse(trans);
        }

        /// <summary>
        /// Applies the units scale.
        /// </summary>
        /// <param name="scale">The scale.</param>
        public void ApplyUnitsScale(double scale)
        {
            foreach (IMapPrimitive obj in AllItems())
                obj.ApplyUnitsScale(scale);
        }

        /// <summary>
        /// Transforms the world.
        /// </summary>
        /// <param name="trans">The trans.</param>
        public void TransformWorld(ITransform trans)
        {
            foreach (IMapPrimitive obj in AllItems())
                obj.TransformWorld(trans);
        }

        public void BinarySave(BinaryWriter bw)
        {
            // File layout: the "XODS" tag as a length-prefixed string, the format int, then a 1
            // plus a layer record for each layer, then a 0.
            bw.Write("XODS");
            int format = LATEST_FORMAT;
            bw.Write(format);
            int empty=0;
            foreach (MapLayer lay in AllLayers())
            {
                int more = 1;
                bw.Write(more);
                lay.BinarySave(bw);
            }
            empty = 0;
            // This 0 also ends the item list of the last layer, because MapLayer.BinaryLoad reads
            // it as an item code.
            bw.Write(empty);           
        }

        public void BinaryLoad(BinaryReader br)
        {
            string fw = br.ReadString();
            // If the tag does not match, nothing after it is read and existing layers are kept.
            if (fw != "XODS")
                return;  // Do not process it.
            BinaryLoadLayer(br);
        }
        
        public void BinaryLoadLayer(BinaryReader br)
        {
            int format = br.ReadInt32();
            // Only the first marker is read here. Later markers come back from
            // MapLayer.BinaryLoad, because each marker also ends the previous layer's items.
            int layer = br.ReadInt32();
            while (layer==1)
            {
                MapLayer lay = new MapLayer();
                layer = lay.BinaryLoad(br,format);
                // Layers are added to the existing set, so a name that is already present, or that
                // repeats in the stream, throws ArgumentException.
                _Layers.Add(lay.Name, lay);
                
            }
        }
    }
    

}
