using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;

namespace Galmevo.Blis.Coordinates
{
	/// <summary>
	/// This class is just a container for objects meant for drawing on top of maps. A layer is a collection of objects
	/// that would be drawn in the same color. A MapLayer has a name, a color, and a list of map primitives that are
	/// drawn using their own individual color.
	/// </summary>
	public class MapLayer
	{
		/// <summary>
		/// Name of this map layer.
		/// </summary>
		public string Name { get; set; }
		/// <summary>
		/// Color to draw this layer in.
		/// </summary>
		public Color Color { get; set; }

		/// <summary>
		/// A list of map primitives in this layer. In theory, it is possible to have each map primitive a different color, but currently this is not possible.
		/// </summary>
		public List<IMapPrimitive> Items
		{
			get { return this._Items; }
		}

		private List<IMapPrimitive> _Items = new List<IMapPrimitive>();

		/// <summary>
		/// Creates a new instance of a MapLayer object.
		/// </summary>
		public MapLayer()
		{
		}

		/// <summary>
		///	The number of map primitives in this layer.
		/// </summary>
		public int Count
		{
			get
			{
				return this._Items.Count;
			}
		}

		/// <summary>
		///	Adds a map primitive to this layer.
		/// </summary>
		public void Add(IMapPrimitive obj)
		{
			this._Items.Add(obj);
		}

		/// <summary>
		/// This method is used to calculate the world coordinates of each subordinate map primitive once the coordinates of
		/// their local points is known and an ITransform from local to world coordinates is known.
		/// </summary>
		public void CalcWorld(ITransform trans)
		{
			// Calculate the local and world coordinates of each item given a transform from its own local coordinate system to the world coordinate system.
			foreach (IMapPrimitive s in this._Items)
			{
				s.CalcWorld(trans);
			}
		}

		/// <summary>
		/// This method is used to calculate the world coordinates of each subordinate map primitive once the coordinates of
		/// their local points is known and an ITransform from world to local coordinates is known. It is the opposite of
		/// CalcWorld and is used when primitives were loaded with world coordinates, and we know the transform that converts
		/// world coordinates to the local coordinate system.
		/// </summary>
		public void CalcWorldUsingInverse(ITransform trans)
		{
			// Calculate the local and world coordinates of each item given a transform from world coordinates to the objects own local coordinate system.
			foreach (IMapPrimitive s in this._Items)
			{
				s.CalcWorldUsingInverse(trans);
			}
		}

		/// <summary>
		/// This method will apply the transform given on each map primitives world points.
		/// </summary>
		public void TransformWorld(ITransform trans)
		{
			// Calculate the local and world coordinates of each item given a transform from its own local coordinate system to the world coordinate system.
			foreach (IMapPrimitive s in this._Items)
			{
				s.TransformWorld(trans);
			}
		}

		/// <summary>
		/// Returns in the arguments the min and max extent of this map layer. Returns (minx, maxx, miny, maxy).
		/// </summary>
		public void GetExtents(out double minx, out double maxx, out double miny, out double maxy)
		{
			// An empty layer leaves the extents inverted (minx > maxx), which lets callers
			// recognise it.
			minx = double.MaxValue;
			miny = double.MaxValue;
			maxx = double.MinValue;
			maxy = double.MinValue;
			foreach (IMapPrimitive t in this._Items)
			{
				t.InflateExtent(ref minx, ref maxx, ref miny, ref maxy);
			}
		}

		/// <summary>
		/// This is used for conversions - to get a starting coordinate. For a polyline, it will return the first
		/// coordinate. For a circle it will return the center. For a polygon it will return the first coordinate
		/// specified (plus the center but that seems redundent).
		/// </summary>
		/// <returns></returns>
		public ICoordinate FirstWorldCoordinate()
		{
			// Primitives with no coordinate, such as an empty PolyPointsObject, return null and
			// are skipped. The result is null only when every item has no coordinate.
			foreach (IMapPrimitive s in this._Items)
			{
				{
					if (s.FirstWorldCoordinate() != null)
					{
						return s.FirstWorldCoordinate();
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Draws this layer onto the window of a graphics object given the drawing transform and map scale.
		/// </summary>
		public void Draw(Graphics g, ITransform drawingTransform, double scale, bool blackBackground)
		{
			// Draw every item in the Points list.
			foreach (IMapPrimitive s in this._Items)
			{
				s.DrawItem(g, drawingTransform, scale, blackBackground);
			}
		}

		/// <summary>
		/// Saves this MapLayer to a binary stream.
		/// </summary>
		/// <param name="bw"></param>
		///
		public void BinarySave(BinaryWriter bw)
		{
			bw.Write(this.Name);
			bw.Write(this.Color.ToArgb());

			// Now write each item.
			foreach (IMapPrimitive s in this._Items)
			{
				int token = 0;
				// TextObject and CircleObject derive from PointObject, so they must be tested
				// before PointObject. If PointObject came first, they would be saved with the
				// point token, and their extra fields would be misread on load.
				if (s is TextObject)
				{
					token = MapData.TokenTextObject;
				}
				else
				if (s is CircleObject)
				{
					token = MapData.TokenCircleObject;
				}
				else
				if (s is PolyPointsObject)
				{
					token = MapData.TokenPolyPointsObject;
				}
				else
				if (s is PointObject)
				{
					token = MapData.TokenPointObject;
				}

				// A primitive of any other type keeps token 0 and is left out of the stream
				// entirely. Writing token 0 would end the whole load early.
				if (token > 0)
				{
					bw.Write(token);
					s.BinarySave(bw);
				}
			}
		}

		/// <summary>
		/// Loads this MapLayer from a binary stream.
		/// </summary>
		/// <param name="br"></param>
		public int BinaryLoad(BinaryReader br, int format)
		{
			this.Name = br.ReadString();
			this.Color = Color.FromArgb(br.ReadInt32());

			int token = br.ReadInt32();
			// Item tokens are 2 to 5. A token of 1 (next layer) or 0 (end of data) ends this
			// layer, and it is returned so the caller can decide whether another layer follows.
			while (token > MapData.TokenNextLayer)
			{
				IMapPrimitive obj;
				switch (token)
				{
					case MapData.TokenPointObject:
						obj = new PointObject();
						break;

					case MapData.TokenTextObject:
						obj = new TextObject();
						break;

					case MapData.TokenCircleObject:
						obj = new CircleObject();
						break;

					case MapData.TokenPolyPointsObject:
						obj = new PolyPointsObject();
						break;

					// An unrecognised token above 1 is read as a PointObject. That only works if
					// the bytes that follow really have the point layout.
					default:
						obj = new PointObject();
						break;
				}
				obj.BinaryLoad(br, format);
				this._Items.Add(obj);

				// The token after each item is read here, so every layer must be followed by 1 or
				// 0 in the stream.
				token = br.ReadInt32();
			};

			return token;
		}
	}

	/// <summary>
	/// This class is just a container for the objects meant for drawing on top of maps. Not only a full layer can be returned
	/// by name, but also all objects in all layers. The class only allows definition of a map object by layer, color, and object type
	/// meaning all objects in the same layer, will have the same color, also could be used for selection groups.
	/// </summary>
	public class MapData
	{
		/// <summary>
		/// This is used in the conversion to and from binary streams if each of these tokens representing different types of map primitives.
		/// </summary>
		public const int TokenPointObject = 2;

		/// <summary>
		///	See TokenPointObject.
		/// </summary>
		public const int TokenTextObject = 3;

		/// <summary>
		///	See TokenPointObject.
		/// </summary>
		public const int TokenCircleObject = 4;

		/// <summary>
		///	See TokenPointObject.
		/// </summary>
		public const int TokenPolyPointsObject = 5;

		/// <summary>
		/// When reading the binary formatted file, this token denotes the transition from one map layer to the next.
		/// </summary>
		public const int TokenNextLayer = 1;

		private Dictionary<string, MapLayer> _Layers = new Dictionary<string, MapLayer>();

		// Version 2, adds the text field to Points, Circles, and PolyPoints
		// Version 3, adds the start and sweep angles to Circles
		public static int LATEST_FORMAT = 3;

		public MapData()
		{
		}

		/// <summary>
		/// Returns the number of map layers.
		/// </summary>
		public int Count
		{
			get
			{
				return this._Layers.Count;
			}
		}

		/// <summary>
		/// Enumerates all of the map primitives in this class. Use to set all primitives as visible, or to calc world and local coordinates, or to get the extents of all map primitives in
		/// the map data.
		/// </summary>
		/// <returns></returns>
		public IEnumerable<IMapPrimitive> AllItems()
		{
			// Items are yielded lazily. Adding or removing layers while a caller is still
			// enumerating throws InvalidOperationException from the dictionary.
			foreach (KeyValuePair<string, MapLayer> layer in this._Layers)
			{
				foreach (IMapPrimitive r in layer.Value.Items)
				{
					yield return r;
				}
			}
		}

		public IEnumerable<MapLayer> AllLayers()
		{
			foreach (KeyValuePair<string, MapLayer> layer in this._Layers)
			{
				{
					yield return layer.Value;
				}
			}
		}

		/// <summary>
		/// Adds a new map primitive to the MapData class. Give it the layer it should be added to. The function will find the layer, or
		/// creates it if it doesn't exist. It will then create it's color based on the first map primitive placed in the layer if nessessary.
		/// </summary>
		public void Add(string layer, IMapPrimitive obj)
		{
			// A new layer is created on first use of a name. The name is case-sensitive, since the
			// dictionary uses the default string comparer.
			MapLayer lay = null;
			if (!this._Layers.ContainsKey(layer))
			{
				lay = new MapLayer
				{
					Name = layer,
					Color = obj.DrawingColor
				};
				this._Layers.Add(layer, lay);
			}
			else
			{
				lay = this._Layers[layer];
			}
			lay.Items.Add(obj);

			// A layer's colour comes from its first primitive. Once a non-text primitive of a
			// different colour is added, the layer becomes Transparent to mark mixed colours. Text
			// is ignored, so a label colour never changes the layer colour. ToArgb is compared
			// because Color equality also compares names, and Color.White would not equal
			// Color.FromArgb(-1).
			if (lay.Color.ToArgb() != obj.DrawingColor.ToArgb() && !(obj is TextObject))
			{
				lay.Color = Color.Transparent;
			}
		}

		/// <summary>
		/// This is used for conversions - to get a starting coordinate. For a polyline, it will return the first
		/// coordinate. For a circle it will return the center. For a polygon it will return the first coordinate
		/// specified (plus the center but that seems redundent).
		/// </summary>
		/// <returns></returns>
		public ICoordinate FirstWorldCoordinate()
		{
			// Searches layers in enumeration order and returns the first non-null coordinate, or
			// null if there is none.
			foreach (IMapPrimitive s in AllItems())
			{
				{
					if (s.FirstWorldCoordinate() != null)
					{
						return s.FirstWorldCoordinate();
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Empties the MapData structure.
		/// </summary>
		public void Clear()
		{
			this._Layers.Clear();
		}

		/// <summary>
		/// Gets called before fitting to a window so that the code can determine the extents. It must have been previously calculated to be word. Returns (minx, maxx, miny, maxy).
		/// </summary>
		public void GetExtents(out double minx, out double maxx, out double miny, out double maxy)
		{
			// With no items, the results stay inverted (min = double.MaxValue, max =
			// double.MinValue). Callers can detect emptiness by minx > maxx.
			minx = double.MaxValue;
			miny = double.MaxValue;
			maxx = double.MinValue;
			maxy = double.MinValue;

			// Determine bounds of each layer, and a bounds for the whole set of layers.
			foreach (IMapPrimitive s in AllItems())
			{
				s.InflateExtent(ref minx, ref maxx, ref miny, ref maxy);
			}
		}

		/// <summary>
		/// Draws all items in MapData for debugging/viewing by the developer.
		/// </summary>
		public void DrawAll(Graphics g, ITransform drawingTransform, double scale, bool blackBackground)
		{
			foreach (IMapPrimitive s in AllItems())
			{
				s.DrawItem(g, drawingTransform, scale, blackBackground);
			}
		}

		/// <summary>
		/// Returns a map layer using its name.
		/// </summary>
		public MapLayer this[string index]
		{
			get
			{
				// Returns null for an unknown name rather than throwing, unlike the integer
				// indexer.
				if (!this._Layers.ContainsKey(index))
				{
					return null;
				}
				else
				{
					return this._Layers[index];
				}
			}
		}

		/// <summary>
		/// Returns a map layer by index.
		/// </summary>
		public MapLayer this[int index]
		{
			get
			{
				// Keys are copied on every call, so looking up by index costs O(n). The order is
				// the dictionary's enumeration order, which is also the order used by AllLayers
				// and BinarySave. An index outside 0..Count-1 throws ArgumentOutOfRangeException.
				System.Collections.Generic.List<String> list = _Layers.Keys.ToList();
				return this._Layers[list[index]];
			}
		}

		/// <summary>
		/// Draws a single named layer onto the window of a graphics object given the drawing transform and map scale.
		/// </summary>
		public void DrawLayer(Graphics g, ITransform drawingTransform, double scale, bool blackBackground, string layerName)
		{
			// This check covers unknown names. The null check below covers the same case again
			// through the indexer.
			if (!this._Layers.ContainsKey(layerName))
			{
				return;
			}

			// Draw every item in the map layer. Get the maplayer first.
			MapLayer lay = this[layerName];
			if (lay == null)
			{
				return;
			}

			foreach (IMapPrimitive s in lay.Items)
			{
				s.DrawItem(g, drawingTransform, scale, blackBackground);
			}
		}

		/// <summary>
		/// Calculates the world information of each map primitive if the local coordinates and in ITransform are known.
		/// Must be called after the map data is read from a file, or imported from a variety of files.
		/// </summary>
		public void CalcWorld(ITransform trans)
		{
			// Calculate the local and world coordinates of each item given a transform from its own local coordinate system to the world coordinate system.
			foreach (IMapPrimitive s in AllItems())
			{
				s.CalcWorld(trans);
			}
		}

		/// <summary>
		/// This calculates the local coordinates of map primitives given the world coordinates of the local center,
		/// and a transform to change world coordinates to local coordinates.
		/// </summary>
		public void CalcWorldUsingInverse(ITransform trans)
		{
			// Calculate the local and world coordinates of each item given a transform from world coordinates to the objects own local coordinate system.
			foreach (IMapPrimitive s in AllItems())
			{
				s.CalcWorldUsingInverse(trans);
			}
		}

		/// <summary>
		///	This is needed when XODS files are loaded into localized views so that the plasticoords do not effect the extent calcs
		/// </summary>
		/// <param name="scale"> is one over the units scale from mm to m (typically 0.001), or local length unit.</param>
		public void ApplyUnitsScale(double	scale)
		{
			// Fix the map items to be drawn in meters and not millemeters
			foreach (IMapPrimitive s in AllItems())
			{
				s.ApplyUnitsScale(scale);
			}
		}

		/// <summary>
		/// Applies a transform, mostly a rotation, to all the map primitives given the transform.
		/// </summary>
		public void TransformWorld(ITransform trans)
		{
			// Calculate the local and world coordinates of each item given a transform from its own local coordinate system to the world coordinate system.
			foreach (IMapPrimitive s in AllItems())
			{
				s.TransformWorld(trans);
			}
		}

		/// <summary>
		/// Saves the map data into a binary stream.
		/// </summary>
		/// <param name="bw"></param>
		///
		public void BinarySave(BinaryWriter bw)
		{
			// The header is written as a length-prefixed string and BinaryLoad compares it
			// exactly, so both sides must keep the same text.
			bw.Write("XODS");
			var format = MapData.LATEST_FORMAT;
			// The format number is written once for the whole stream and handed to every layer and
			// primitive on load; readers branch on it (PolyPointsObject reads DisplayText only
			// when format > 1).
			bw.Write(format);

			foreach (MapLayer layer in AllLayers())
			{
				// Token 1 opens each layer. MapLayer.BinaryLoad reads items until it meets a token
				// of 1 or less, so this marker also ends the previous layer's item list.
				int token = MapData.TokenNextLayer;
				bw.Write(token);
				layer.BinarySave(bw);
			}
			// The trailing 0 ends the last layer's item list and also stops BinaryLoadLayer, which
			// loops only while the token is 1. An empty MapData saves as header, format, then 0.
			int z = 0;
			bw.Write(z);
		}

		/// <summary>
		/// Loads the map data from a binary stream.
		/// </summary>
		/// <param name="br"></param>
		public void BinaryLoad(BinaryReader br)
		{
			// On a header mismatch the method returns without loading anything, but the reader has
			// already consumed the string, so the stream position has moved.
			string chek = br.ReadString();
			if (chek != "XODS")
			{
				return;
			}

			BinaryLoadLayer(br);
		}

		/// <summary>
		///   Loads the map data from a binary stream.
		/// </summary>
		/// <param name="br"></param>
		public void BinaryLoadLayer(BinaryReader br)
		{
			// The format number comes straight after the header; BinaryLoadLayer may be called
			// directly only on a stream positioned there.
			var format = br.ReadInt32();
			int token = br.ReadInt32();
			while (token == MapData.TokenNextLayer)
			{
				MapLayer lay = new MapLayer();
				token = lay.BinaryLoad(br, format);
				// Dictionary.Add throws ArgumentException if two layers in the stream, or a layer
				// already in this MapData, share a name.
				this._Layers.Add(lay.Name, lay);
			}
		}
	}

	/// <summary>
	/// A map primitive is an object on a map representing a layer of real world value. It is converted from orientacad coordinates to mining coordinates
	/// and its absolute world coordinates are calculated before used. Transforms are used to repeat parts of a mining plan.
	/// </summary>
	public class PointObject : IMapPrimitive
	{
		/// <summary>
		/// The color of this map primitive.
		/// </summary>
		public Color DrawingColor
		{
			get; set;
		}

		/// <summary>
		/// The coordinates of this map primitive.
		/// </summary>
		public WorldCoords Coords
		{
			get; set;
		}

		/// <summary>
		/// Some text attached to this object.
		/// </summary>
		public string DisplayText
		{
			get; set;
		}

		/// <summary>
		/// Creates an instance of a PointObject.
		/// </summary>
		public PointObject()
		{
			this.Coords = new WorldCoords();
			this.DisplayText = "";
		}

		/// <summary>
		/// Creates an instance of a PointObject.
		/// </summary>
		/// <param name="coords"></param>
		/// <param name="color"></param>
		/// <param name="text"></param>
		public PointObject(ICoordinate coords, Color color, string text)
		{
			// Some use normal 2D coordinates
			this.Coords = new WorldCoords(coords.X, coords.Y, coords.Z);
			this.DrawingColor = color;
			this.DisplayText = text;
		}

		/// <summary>
		/// This method is used to calculate the world coordinates of each subordinate map primitive once the coordinates of
		/// their local points is known and an ITransform from local to world coordinates is known.
		/// </summary>
		public virtual void CalcWorld(ITransform trans)
		{
			// Calculate the local and world coordinates of each item given a transform from its own local coordinate system to the world coordinate system.
			this.Coords.CalcWorld(trans);
		}

		/// <summary>
		/// This method is used to calculate the world coordinates of each subordinate map primitive once the coordinates of
		/// their local points is known and an ITransform from world to local coordinates is known. It is the opposite of
		/// CalcWorld and is used when primitives were loaded with world coordinates, and we know the transform that converts
		/// world coordinates to the local coordinate system.
		/// </summary>
		public virtual void CalcWorldUsingInverse(ITransform trans)
		{
			// Calculate the local and world coordinates of each item given a transform from world coordinates to the objects own local coordinate system.
			this.Coords.CalcWorldUsingInverse(trans);
		}

		/// <summary>
		/// Will transform world points by wtrans.
		/// </summary>
		public virtual void TransformWorld(ITransform trans)
		{
			this.Coords.TransformWorld(trans);
		}

		/// <summary>
		/// Will transform local points by ltrans.
		/// </summary>
		public virtual void TransformLocal(ITransform trans)
		{
			this.Coords.TransformLocal(trans);
		}

		/// <summary>
		///	This is needed when XODS files are loaded into localized views so that the plasticoords do not effect the extent calcs
		/// </summary>
		/// <param name="scale">is one over the units scale from mm to m (typically 0.001), or local length unit.</param>
		public virtual void ApplyUnitsScale(double scale)
		{
			this.Coords.ApplyUnitsScale(scale);
		}

		/// <summary>
		/// Expands these extents in the calling function if these points go beyond (minx, maxx, miny, maxy).
		/// </summary>
		public virtual void InflateExtent(ref double minx, ref double maxx, ref double miny, ref double maxy)
		{
			// Call the 'standard' inflate extents function. In some cases the primitive.Coords.World location is not the actual extent.
			Coords.InflateExtent(ref minx, ref maxx, ref miny, ref maxy);
		}

		/// <summary>
		/// For this and sub-objects.
		/// </summary>
		public virtual void BinarySave(BinaryWriter bw)
		{
			bw.Write(this.DrawingColor.ToArgb());
			this.Coords.BinarySave(bw);
			bw.Write(this.DisplayText == null ? "" : this.DisplayText);
		}

		/// <summary>
		/// For this and sub-objects.
		/// </summary>
		public virtual int BinaryLoad(BinaryReader br, int format)
		{
			this.DrawingColor = Color.FromArgb(br.ReadInt32());
			this.Coords.BinaryLoad(br, format);
			this.DisplayText = br.ReadString();
			return 0;
		}

		/// <summary>
		/// Draws this primitive onto the window of a graphics object given the drawing transform and map scale.
		/// </summary>
		public virtual void DrawItem(Graphics screenGraphics, ITransform drawTransform, double scale, bool blackBackground)
		{
			// Replace the drawing color with the reverse if it is the same as background if it is black or white.
			Color drawColor = this.DrawingColor;
			// White on a white background is drawn black, and black on a black background is drawn
			// white, so the item stays visible. Every other colour is drawn as stored. ToArgb
			// avoids Color's name-sensitive equality.
			if (this.DrawingColor.ToArgb() == Color.White.ToArgb() && !blackBackground)
			{
				drawColor = Color.Black;
			}
			if (this.DrawingColor.ToArgb() == Color.Black.ToArgb() && blackBackground)
			{
				drawColor = Color.White;
			}

			// Use PixelsPerMetre for sizing up the points, lines, and text. Only draw something fixed on the screen like an axis triad.
			using (Pen pen = new Pen(drawColor))
			{
				// The point is drawn as a fixed 5-pixel cross that does not scale with zoom.
				Vector3D screenCoords = new Vector3D();
				drawTransform.Transform(this.Coords.World, screenCoords);
				PointF pt = new PointF((float)screenCoords.X, (float)screenCoords.Y);
				screenGraphics.DrawLine(pen, pt.X - 2.0f, pt.Y, pt.X + 2.0f, pt.Y);
				screenGraphics.DrawLine(pen, pt.X, pt.Y - 2.0f, pt.X, pt.Y + 2.0f);
			}
		}

		/// <summary>
		/// This is used for conversions - to get a starting coordinate. For a polyline, it will return the first
		/// coordinate. For a circle it will return the center. For a polygon it will return the first coordinate
		/// specified (plus the center but that seems redundent).
		/// </summary>
		/// <returns></returns>
		public ICoordinate FirstWorldCoordinate()
		{
			return this.Coords.World;
		}
	}



	/// <summary>
	/// A map primitive for displaying some text. All text is converted and stored in mining coordinates. Text does not transform.
	/// </summary>
	public class TextObject : PointObject
	{
		private WorldCoords _TextEstP2;

		/// <summary>
		/// Height of the text to draw.
		/// </summary>
		public double Height
		{
			get; set;
		}

		/// <summary>
		/// Angle to rotate the text, in degrees counter clockwise.
		/// </summary>
		public double Angle
		{
			get; set;
		}

		/// <summary>
		/// The vertical allignment of the text required for rotation.
		/// </summary>
		public int VertAlign
		{
			get; set;
		}

		/// <summary>
		/// The horizontal alligment of the text required for rotation.
		/// </summary>
		public int HorzAlign
		{
			get; set;
		}

		/// <summary>
		/// Creates an instance of a TextObject instance.
		/// </summary>
		public TextObject() : base()
		{
			// Using a height of zero means no font will be drawn on a window. Height is in meters, presuming a units scale of 1.0 or meters.
			this._TextEstP2 = new WorldCoords();
		}

		/// <summary>
		/// Creates an instance of a TextObject.
		/// </summary>
		/// <param name="coords"></param>
		/// <param name="color"></param>
		/// <param name="text"></param>
		/// <param name="angle"></param>
		/// <param name="height"></param>
		/// <param name="valign"></param>
		/// <param name="halign"></param>
		public TextObject(Vector3D coords, Color color, string text, double angle, double height, int valign, int halign) : base(coords, color, text)
		{
			// Some text does not get rotated in orientacad, so the angle is 0.0. Height is in meters, presuming units scale is 1, or meters.
			this.Angle = angle;
			this.Height = height;
			this.VertAlign = valign;
			this.HorzAlign = halign;
			this._TextEstP2 = new WorldCoords();
			EstimateTextEnd();
		}

		/// <summary>
		/// This method is used to calculate the world coordinates of each subordinate map primitive once the coordinates of
		/// their local points is known and an ITransform from local to world coordinates is known.
		/// </summary>
		public override void CalcWorld(ITransform trans)
		{
			// Calculate the local and world coordinates of each item given a transform from its own local coordinate system to the world coordinate system.
			this.Coords.CalcWorld(trans);

			// Need to recalc our text limits.
			this._TextEstP2.CalcWorld(trans);
		}

		/// <summary>
		/// This method is used to calculate the world coordinates of each subordinate map primitive once the coordinates of
		/// their local points is known and an ITransform from world to local coordinates is known. It is the opposite of
		/// CalcWorld and is used when primitives were loaded with world coordinates, and we know the transform that converts
		/// world coordinates to the local coordinate system.
		/// </summary>
		public override void CalcWorldUsingInverse(ITransform trans)
		{
			// Calculate the local and world coordinates of each item given a transform from world coordinates to the objects own local coordinate system.
			this.Coords.CalcWorldUsingInverse(trans);

			// Need to recalc our text limits.
			this._TextEstP2.CalcWorldUsingInverse(trans);
		}

		/// <summary>
		/// Will transform world points by wtrans.
		/// </summary>
		public override void TransformWorld(ITransform trans)
		{
			this.Coords.TransformWorld(trans);
			this._TextEstP2.TransformWorld(trans);
		}

		public override void TransformLocal(ITransform trans)
		{
			this.Coords.TransformLocal(trans);
			this._TextEstP2.TransformLocal(trans);
		}

		/// <summary>
		///	This is needed when XODS files are loaded into a localized view so that the plasticoords do not effect extent calcs. It modifies this object.
		/// </summary>
		/// <param name="scale">is one over the units scale from mm to m (typically 0.001), or local length unit.</param>
		public override void ApplyUnitsScale(double scale)
		{
			this.Coords.ApplyUnitsScale(scale);
			this._TextEstP2.ApplyUnitsScale(scale);
			// Height is scaled together with the points so the text keeps its size relative to the
			// map. For example, a scale of 0.001 turns 2500 into 2.5.
			this.Height *= scale;
		}

		/// <summary>
		/// For both this and sub-objects.
		/// </summary>
		public override void BinarySave(BinaryWriter bw)
		{
			base.BinarySave(bw);
			bw.Write(this.Height);
			bw.Write(this.Angle);
			bw.Write(this.VertAlign);
			bw.Write(this.HorzAlign);
		}

		/// <summary>
		/// For both this and sub-objects.
		/// </summary>
		public override int BinaryLoad(BinaryReader br, int format)
		{
			base.BinaryLoad(br, format);
			this.Height = br.ReadDouble();
			this.Angle = br.ReadDouble();
			this.VertAlign = br.ReadInt32();
			this.HorzAlign = br.ReadInt32();
			// The end estimate depends on Height and the text, so it is rebuilt only after all
			// fields have been read.
			EstimateTextEnd();
			return 0;
		}

		/// <summary>
		/// Expands these extents in the calling function if these points go beyond (minx, maxx, miny, maxy).
		/// </summary>
		public override void InflateExtent(ref double minx, ref double maxx, ref double miny, ref double maxy)
		{
			Coords.InflateExtent(ref minx, ref maxx, ref miny, ref maxy);
			// Both the anchor and the estimated end point are included, so rotated or long labels
			// widen the extents.
			_TextEstP2.InflateExtent(ref minx, ref maxx, ref miny, ref maxy);
		}

		/// <summary>
		///	Draws this primitive onto the window of a graphics object given the drawing transform and map scale.
		/// </summary>
		public override void DrawItem(Graphics screenGraphics, ITransform drawTransform, double scale, bool blackBackground)
		{
			// Replace the drawing color with the reverse if it is the same as background if it is black or white.
			Color drawColor = this.DrawingColor;
			if (this.DrawingColor.ToArgb() == Color.White.ToArgb() && !blackBackground)
			{
				drawColor = Color.Black;
			}
			if (this.DrawingColor.ToArgb() == Color.Black.ToArgb() && blackBackground)
			{
				drawColor = Color.White;
			}

			Vector3D screenCoords = new Vector3D();
			drawTransform.Transform(this.Coords.World, screenCoords);
			PointF pt = new PointF((float)screenCoords.X, (float)screenCoords.Y);

			// Must transform with the scale to know if this text will be visible, less than about 3 pixels we assume is not visible.
			if (this.Height * scale * 0.75 > 3.0)		// 0.75 is conversion factor from size in metres to pixels. Since we are dealing with mm's, 0.00037
			{
				// As far as I can tell the size of text comes in pixels, someone multiplies by meters->pixels in AutoCAD?
				using (Font font = new Font("Arial", (float)(this.Height * scale * 0.75), FontStyle.Regular, GraphicsUnit.Pixel))
				using (Brush brush = new SolidBrush(drawColor))
				{
					Matrix previousTransform = null;
					SizeF drawSize = screenGraphics.MeasureString(this.DisplayText, font);
					float m_x = 0;
					float m_y = 0;

					// Vertical alignment options first.
					if (this.VertAlign == 3)
					{
						m_y = 0.0f;
					}
					else
					if (this.VertAlign == 2)
					{
						m_y = -drawSize.Height / 2;
					}
					else
					{
						m_y = -drawSize.Height;
					}

					// Now determine the horizontal alignment option.
					if (this.HorzAlign == 2)
					{
						m_x = -drawSize.Width;
					}
					else
					if (this.HorzAlign == 1)
					{
						m_x = -drawSize.Width / 2;
					}
					else
					{
						m_x = 0;
					}

					if (this.Angle != 0.0)
					{
						// The Graphics.Transform getter returns a copy, so it can be saved here
						// and restored after rotating. Translation comes first so the rotation
						// turns about the anchor point. The angle is negated because screen y runs
						// downward, which keeps positive angles counter-clockwise on screen.
						previousTransform = screenGraphics.Transform;
						screenGraphics.TranslateTransform(pt.X, pt.Y);
						screenGraphics.RotateTransform(-(float)this.Angle);
						screenGraphics.DrawString(this.DisplayText, font, brush, m_x, m_y);
						screenGraphics.Transform = previousTransform;
					}
					else
					{
						// Without rotation, the alignment offsets are added to the screen point
						// directly.
						pt.X += m_x;
						pt.Y += m_y;
						screenGraphics.DrawString(this.DisplayText, font, brush, pt);
					}
				}
			}
		}

		/// <summary>
		/// Estimates the far corner of the text so extents cover the whole label, assuming each
		/// character is 0.8 of the height wide. For example, Height 2 and 10 characters at angle 0
		/// give a local offset of (16, -2) from the start point. The estimate uses Coords.Local and
		/// DisplayText.Length, so both must be set before calling; null text throws.
		/// </summary>
		private void EstimateTextEnd()
		{
			// Choose a point offset from the start point of the text, along a line at this char_angle for self.height * #of chars. Subtract self.height to offset for alignment of base.
			this._TextEstP2.Local = Vector3D.XUnitVector;
			this._TextEstP2.Local.Scale(this.Height * this.DisplayText.Length * 0.8);
			Vector3D offset = Vector3D.YUnitVector;
			offset.Scale(-this.Height);
			this._TextEstP2.Local.AddVector(offset);
			this._TextEstP2.Local.Rotate(Vector3D.ZUnitVector, -this.Angle * Math.PI / 180.0);
			this._TextEstP2.Local.AddVector(this.Coords.Local);
		}
	}

	/// <summary>
	/// A map primitive representing a circle. Circles don't fill in, are only drawn in a single color with a probably differing border color.
	/// </summary>
	public class CircleObject : PointObject
	{
		/// <summary>
		///	The normal to the circle.
		/// </summary>
		public Vector3D Normal
		{
			get; set;
		}

		/// <summary>
		///	The circles radius.
		/// </summary>
		public double Radius
		{
			get; set;
		}

		/// <summary>
		///	How to draw the circle's border.
		/// </summary>
		public LineType DrawLine
		{
			get; set;
		}

		/// <summary>
		///	The line drawing thickness, converted to meters, or no units, to be in line with pixels per meter.
		/// </summary>
		public double LineThickness
		{
			get; set;
		}

		/// <summary>
		///	Starting angle for an arc.
		/// </summary>
		public double StartAngle
		{
			get; set;
		}

		/// <summary>
		///	Sweep angle for an arc.
		/// </summary>
		public double SweepAngle
		{
			get; set;
		}

		/// <summary>
		///	Filling style for the circle, currently not supported
		/// </summary>
		public FillType FillStyle
		{
			get;set;
		}

		private WorldCoords RadiusPtX
		{
			get; set;
		}

		private WorldCoords RadiusPtY
		{
			get; set;
		}

		/// <summary>
		///	Creates an instance of a CircleObject.
		/// </summary>
		public CircleObject()
		{
			this.DisplayText = "";
			this.Normal = new Vector3D();
			this.RadiusPtX = new WorldCoords();
			this.RadiusPtY = new WorldCoords();
		}

		/// <summary>
		///	Creates an instance of a CircleObject.
		/// </summary>
		public CircleObject(Vector3D coords, Color color, Vector3D normal, double radius, LineType linetype, double thickness) : base(coords,color,"")
		{
			// The normal is copied, so the caller's vector is not shared.
			this.Normal = new Vector3D(normal);
			this.Radius = radius;
			this.DrawLine = linetype;
			this.LineThickness = thickness;
			this.RadiusPtX = new WorldCoords(coords.Add(radius, 0, 0));
			this.RadiusPtY = new WorldCoords(coords.Add(0, radius, 0));
		}

		/// <summary>
		///	Creates an instance of a CircleObject.
		/// </summary>
		public CircleObject(Vector3D coords, Color color, Vector3D normal, double radius, LineType linetype, double thickness, double startAngle, double sweepAngle)
			: base(coords,color,"")
		{
			this.Normal = new Vector3D(normal);
			this.Radius = radius;
			this.DrawLine = linetype;
			this.LineThickness = thickness;
			this.StartAngle = startAngle;
			this.SweepAngle = sweepAngle;
			this.RadiusPtX = new WorldCoords(coords.Add(radius, 0, 0));
			this.RadiusPtY = new WorldCoords(coords.Add(0, radius, 0));
		}

		/// <summary>
		///	This is needed when XODS files are loaded into a localized view so that the plasticoords do not effect extent calcs. The function modifies this object.
		/// </summary>
		/// <param name="scale">is one over the units scale from mm to m (typically 0.001), or local length unit.</param>
		public override void ApplyUnitsScale(double scale)
		{
			base.ApplyUnitsScale(scale);
			// RadiusPtX and RadiusPtY pick up the scaled radius only when CalcWorld or
			// CalcWorldUsingInverse next rebuilds them.
			this.Radius *= scale;
		}

		/// <summary>
		///	This method is used to calculate the world coordinates of each subordinate map primitive once the coordinates of
		/// their local points is known and an ITransform from local to world coordinates is known.
		/// </summary>
		public override void CalcWorld(ITransform trans)
		{
			this.Coords.CalcWorld(trans);
			// The radius points are rebuilt from the local centre and the current Radius before
			// transforming. This way a scaled Radius and any transform scale or rotation show up
			// in their world positions. After BinaryLoad they are zero until CalcWorld or
			// CalcWorldUsingInverse runs.
			this.RadiusPtX = new WorldCoords(this.Coords.Local.Add(this.Radius, 0, 0));
			this.RadiusPtY = new WorldCoords(this.Coords.Local.Add(0, this.Radius, 0));
			this.RadiusPtX.CalcWorld(trans);
			this.RadiusPtY.CalcWorld(trans);
		}

		/// <summary>
		///	This method is used to calculate the world coordinates of each subordinate map primitive once the coordinates of
		/// their local points is known and an ITransform from world to local coordinates is known. It is the opposite of
		/// CalcWorld and is used when primitives were loaded with world coordinates, and we know the transform that converts
		/// world coordinates to the local coordinate system.
		/// </summary>
		public override void CalcWorldUsingInverse(ITransform trans)
		{
			// Calculate the local and world coordinates of each item given a transform from world coordinates to the objects own local coordinate system.
			this.Coords.CalcWorldUsingInverse(trans);
			this.RadiusPtX = new WorldCoords(this.Coords.Local.Add(this.Radius, 0, 0));
			this.RadiusPtY = new WorldCoords(this.Coords.Local.Add(0, this.Radius, 0));
			this.RadiusPtX.CalcWorldUsingInverse(trans);
			this.RadiusPtY.CalcWorldUsingInverse(trans);
		}

		/// <summary>
		///	Will transform world points by wtrans.
		/// </summary>
		public override void TransformWorld(ITransform trans)
		{
			this.Coords.TransformWorld(trans);
			this.RadiusPtX.TransformWorld(trans);
			this.RadiusPtY.TransformWorld(trans);
		}

		public override void TransformLocal(ITransform trans)
		{
			this.Coords.TransformLocal(trans);
			this.RadiusPtX.TransformLocal(trans);
			this.RadiusPtY.TransformLocal(trans);
		}

		/// <summary>
		///	Expands these extents in the calling function if these points go beyond (minx, maxx, miny, maxy).
		/// </summary>
		public override void InflateExtent(ref double minx, ref double maxx, ref double miny, ref double maxy)
		{
			// Half-widths are measured in world space from the transformed radius points. If the
			// transform scales x and y differently, the extent follows that difference.
			double x_off = Math.Abs(RadiusPtX.World.X - Coords.World.X);
			double y_off = Math.Abs(RadiusPtY.World.Y - Coords.World.Y);

			// Call the 'standard' inflate extents function, which needs the size of the circle, since we're center a datum here.
			Coords.InflateExtent(ref minx, ref maxx, ref miny, ref maxy, x_off, y_off);
		}

		/// <summary>
		///	For this and sub-objects.
		/// </summary>
		public override void BinarySave(BinaryWriter bw)
		{
			base.BinarySave(bw);
			this.Normal.BinarySave(bw);
			bw.Write(this.Radius);
			bw.Write((int)this.DrawLine);
			bw.Write(this.LineThickness);
			bw.Write((int)this.FillStyle);
			bw.Write(this.StartAngle);
			bw.Write(this.SweepAngle);
		}

		/// <summary>
		///	For this and sub-objects.
		/// </summary>
		public override int BinaryLoad(BinaryReader br, int format)
		{
			base.BinaryLoad(br, format);
			this.Normal.BinaryLoad(br, format);
			this.Radius = br.ReadDouble();
			this.DrawLine = (LineType)br.ReadInt32();
			this.LineThickness = br.ReadDouble();
			this.FillStyle = (FillType)br.ReadInt32();
			if (format > 2)
			{
				this.StartAngle = br.ReadDouble();
				this.SweepAngle = br.ReadDouble();
			}
			return 0;
		}

		/// <summary>
		///	 Draws this primitive onto the window of a graphics object given the drawing transform and map scale.
		/// </summary>
		public override void DrawItem(Graphics screenGraphics, ITransform drawTransform, double scale, bool blackBackground)
		{
			// Replace the drawing color with the reverse if it is the same as background if it is black or white.
			Color drawColor = this.DrawingColor;
			if (this.DrawingColor.ToArgb() == Color.White.ToArgb() && !blackBackground)
			{
				drawColor = Color.Black;
			}
			if (this.DrawingColor.ToArgb() == Color.Black.ToArgb() && blackBackground)
			{
				drawColor = Color.White;
			}

			// Pen width is LineThickness taken directly as pixels.
			using (Pen pen = new Pen(drawColor, (float)this.LineThickness))
			{
				pen.DashStyle = DashStyle.Solid;
				if (this.DrawLine == LineType.Dashed)
				{
					pen.DashStyle = DashStyle.Dash;
				}
				else
				if (this.DrawLine == LineType.Dotted)
				{
					pen.DashStyle = DashStyle.Dot;
				}
				else
				if (this.DrawLine == LineType.DotDash)
				{
					// DotDash is drawn with GDI+ DashDotDot. Any unlisted line type falls back to
					// solid.
					pen.DashStyle = DashStyle.DashDotDot;
				}
				else
				{
					pen.DashStyle = DashStyle.Solid;
				}

				Vector3D screenCoords1 = new Vector3D();
				drawTransform.Transform(this.Coords.World, screenCoords1);
				PointF pt1 = new PointF((float)screenCoords1.X, (float)screenCoords1.Y);
				Vector3D screenCoords2 = new Vector3D();
				drawTransform.Transform(this.RadiusPtX.World, screenCoords2);
				PointF pt2 = new PointF((float)screenCoords2.X, (float)screenCoords2.Y);
				Vector3D screenCoords3 = new Vector3D();
				drawTransform.Transform(this.RadiusPtY.World, screenCoords3);
				PointF pt3 = new PointF((float)screenCoords3.X, (float)screenCoords3.Y);

				// Get circle radius in screen coordinates
				float radiusx = (float)Math.Abs(pt2.X - pt1.X);
				float radiusy = (float)Math.Abs(pt3.Y - pt1.Y);

				// Circle radius is in meters or map units. Actual drawn circle is radius * 2.
				if (this.StartAngle == 0.0 && this.SweepAngle == 0.0)
				{
					screenGraphics.DrawEllipse(pen, pt1.X - radiusx, pt1.Y - radiusy, radiusx * 2.0f, radiusy * 2.0f);
				}
				else
				{
					screenGraphics.DrawArc(pen, pt1.X - radiusx, pt1.Y - radiusy, radiusx * 2.0f, radiusy * 2.0f, (float)this.StartAngle, (float)this.SweepAngle);
				}
			}
		}
	}

	/// <summary>
	///	A map primitive object that can be points, or a polyline, or a polygon (closed polyline with a fill).
	/// </summary>
	public class PolyPointsObject : IMapPrimitive
	{
		public class MeshTriangle
		{
			public int V1
			{
				get; set;
			}

			public int V2
			{
				get; set;
			}

			public int V3
			{
				get; set;
			}
		}
		// One or more of the drawing coordinates can be points, or a polyline, or a polygon.

		/// <summary>
		///	The color to draw all points in the list.
		/// </summary>
		public Color DrawingColor
		{
			get; set;
		}

		/// <summary>
		///	A list of world coords, each containing the local coordinates in case a transform change is needed.
		/// </summary>
		public List<WorldCoords> Points
		{
			get; set;
		}

		/// <summary>
		///	A list of triangle's if this is a mesh. Points are points, modulo 3.
		/// </summary>
		public List<MeshTriangle> Triangles
		{
			get;set;
		}

		/// <summary>
		///	The type of map points, options are Points, Polyline, Polygon, FilledPolygon and Mesh.
		/// </summary>
		public PolyObjectType PointsType
		{
			get; set;
		}

		/// <summary>
		///	How to draw lines when drawing this primitive - options, Solid, Dashed, DotDash, Dotted.
		/// </summary>
		public LineType DrawLine
		{
			get; set;
		}

		/// <summary>
		///	The thickness in meters, to draw this primitives line work.
		/// </summary>
		public double LineThickness
		{
			get; set;
		}

		/// <summary>
		/// Filling style for the circle, currently not supported.
		/// </summary>
		public FillType FillStyle
		{
			get;set;
		}
		/// <summary>
		/// Some text displayed on points.
		/// </summary>
		public string DisplayText
		{
			get;set;
		}
		/// <summary>
		/// Creates an instance of a PolyPointsObject.
		/// </summary>
		public PolyPointsObject()
		{
			this.Points = new List<WorldCoords>();
			this.Triangles = new List<MeshTriangle>();
		}

		/// <summary>
		/// Creates an instance of a PolyPointsObject.
		/// </summary>
		public PolyPointsObject(PolyObjectType pointsType, LineType linetype, double thickness, Color color, string text)
		{
			this.Points = new List<WorldCoords>();
			this.Triangles = new List<MeshTriangle>();
			this.PointsType = pointsType;
			this.DrawLine = linetype;
			this.DrawingColor = color;
			this.LineThickness = thickness;
			this.DisplayText = text;
		}

		/// <summary>
		/// The number of points in this primitive.
		/// </summary>
		public int Count
		{
			get
			{
				return this.Points.Count;
			}
		}

		/// <summary>
		/// This is used for conversions - to get a starting coordinate. For a polyline, it will return the first
		/// coordinate. For a circle it will return the center. For a polygon it will return the first coordinate
		/// specified (plus the center but that seems redundent).
		/// </summary>
		/// <returns></returns>
		public ICoordinate FirstWorldCoordinate()
		{
			if (this.Points.Count == 0)
			{
				return null;
			}
			return this.Points[0].World;
		}

		/// <summary>
		///	Removes all points in the Points list but does not change any mesh triangles.
		/// Should only be called on a count of 0 or 1 so that no mesh triangle references are unmatched.
		/// </summary>
		public void Clear()
		{
			// The Triangles list is left as it is, so any triangle indices that pointed at the
			// removed points become invalid.
			this.Points.Clear();
		}

		/// <summary>
		///	Adds another point record to the Points list. Does not create a mesh triangle, must do so manually.
		/// </summary>
		public void Add(ICoordinate coords)
		{
			this.Points.Add(new WorldCoords(coords));
		}

		/// <summary>
		///	Adds a mesh triangle to this object.
		/// </summary>
		public void AddToMesh(int v1, int v2, int v3)
		{
			// Indices are stored without checks; they must refer to points already added or to be
			// added.
			this.Triangles.Add(new MeshTriangle() {V1 = v1, V2 = v2, V3 = v3 });
		}

		/// <summary>
		///	Expands these extents in the calling function if these points go beyond (minx, maxx, miny, maxy).
		/// </summary>
		public virtual void InflateExtent(ref double minx, ref double maxx, ref double miny, ref double maxy)
		{
			foreach (WorldCoords p in this.Points)
			{
				// Call the 'standard' inflate extents function.
				p.InflateExtent(ref minx, ref maxx, ref miny, ref maxy);
			}
		}

		/// <summary>
		///	This is needed when XODS files are loaded into a localized view so that the plasticoords do not effect the extent calcs.
		/// </summary>
		/// <param name="scale">is one over the units scale from mm to m (typically 0.001), or local length unit.</param>
		public virtual void ApplyUnitsScale(double scale)
		{
			foreach (WorldCoords t in this.Points)
			{
				// Apply units scale to each point
				t.ApplyUnitsScale(scale);
			}
		}

		/// <summary>
		/// This method is used to calculate the world coordinates of each subordinate map primitive once the coordinates of
		/// their local points is known and an ITransform from local to world coordinates is known.
		/// </summary>
		public virtual void CalcWorld(ITransform trans)
		{
			// Calculate the local and world coordinates of each item given a transform from its own local coordinate system to the world coordinate system.
			foreach (WorldCoords p in this.Points)
			{
				p.CalcWorld(trans);
			}
		}

		/// <summary>
		/// This method is used to calculate the world coordinates of each subordinate map primitive once the coordinates of
		/// their local points is known and an ITransform from world to local coordinates is known. It is the opposite of
		/// CalcWorld and is used when primitives were loaded with world coordinates, and we know the transform that converts
		/// world coordinates to the local coordinate system.
		/// </summary>
		public virtual void CalcWorldUsingInverse(ITransform trans)
		{
			// Calculate the local and world coordinates of each item given a transform from world coordinates to the objects own local coordinate system.
			foreach (WorldCoords p in this.Points)
			{
				{
					p.CalcWorldUsingInverse(trans);
				}
			}
		}

		/// <summary>
		/// Will transform world points by wtrans.
		/// </summary>

		public virtual void TransformWorld(ITransform trans)
		{
			foreach (WorldCoords p in this.Points)
			{
				p.TransformWorld(trans);
			}
		}

		public virtual void TransformLocal(ITransform trans)
		{
			foreach (WorldCoords p in this.Points)
			{
				p.TransformLocal(trans);
			}
		}

		/// <summary>
		/// For this and sub-objects.
		/// </summary>
		public virtual void BinarySave(BinaryWriter bw)
		{
			bw.Write(this.DrawingColor.ToArgb());
			bw.Write((int)this.PointsType);
			bw.Write((int)this.DrawLine);
			bw.Write(this.LineThickness);
			bw.Write((int)this.FillStyle);
			bw.Write(this.DisplayText == null ? "" : this.DisplayText);
			bw.Write(this.Points.Count);
			foreach (WorldCoords p in this.Points)
			{
				p.BinarySave(bw);
			}
		}

		/// <summary>
		/// For this and sub-objects.
		/// </summary>
		public virtual int BinaryLoad(BinaryReader br, int format)
		{
			this.DrawingColor = Color.FromArgb(br.ReadInt32());
			this.PointsType = (PolyObjectType)br.ReadInt32();
			this.DrawLine = (LineType)br.ReadInt32();
			this.LineThickness = br.ReadDouble();
			this.FillStyle = (FillType)br.ReadInt32();
			// Format 1 streams carry no DisplayText here. In that case it stays null; BinarySave
			// writes null as "", and drawing skips null or blank text.
			if (format > 1)
				this.DisplayText = br.ReadString();

			// The point count comes before the points and is read back to size the loop. Mesh
			// triangles are not part of this layout.
			int size = br.ReadInt32();
			for (int i = 0; i < size; i++)
			{
				WorldCoords p = new WorldCoords();
				p.BinaryLoad(br, format);
				this.Points.Add(p);
			}
			return 0;
		}

		/// <summary>
		/// Draws this primitive onto the window of a graphics object given the drawing transform and map scale.
		/// </summary>
		public virtual void DrawItem(Graphics screenGraphics, ITransform drawTransform, double scale, bool blackBackground)
		{
			Vector3D screenCoords1 = new Vector3D();
			Vector3D screenCoords2 = new Vector3D();

			// Replace the drawing color with the reverse if it is the same as background if it is black or white.
			Color drawColor = this.DrawingColor;
			if (this.DrawingColor.ToArgb() == Color.White.ToArgb() && !blackBackground)
			{
				drawColor = Color.Black;
			}
			if (this.DrawingColor.ToArgb() == Color.Black.ToArgb() && blackBackground)
			{
				drawColor = Color.White;
			}

			using (Pen pen = new Pen(drawColor, (float)this.LineThickness))
			using (Brush brush = new SolidBrush(drawColor))
			{
				pen.DashStyle = DashStyle.Solid;
				if (this.DrawLine == LineType.Dashed)
				{
					pen.DashStyle = DashStyle.Dash;
				}
				else
				if (this.DrawLine == LineType.Dotted)
				{
					pen.DashStyle = DashStyle.Dot;
				}

				Font font = null;

				// Labels use a fixed size of 5 map units converted at 0.75 px per unit of scale.
				// They are drawn only when above 3 px: scale 1 gives 3.75 px and is drawn, while
				// scale 0.8 gives exactly 3.0 and is not.
				if (5.0 * scale * 0.75 > 3.0)
				{
					font = new Font("Arial", (float)(5.0 * scale * 0.75), FontStyle.Regular, GraphicsUnit.Pixel);
				}
				// The label brush and font live outside the using blocks and are released in the
				// finally below.
				Brush brushtxt = new SolidBrush(drawColor);
				float xsum = 0;
				float ysum = 0;

				try
				{
					switch (this.PointsType)
					{
						case PolyObjectType.Points:
							foreach (WorldCoords t in this.Points)
							{
								drawTransform.Transform(t.World, screenCoords1);
								PointF pt = new PointF((float)screenCoords1.X, (float)screenCoords1.Y);
								screenGraphics.DrawLine(pen, pt.X - 2.0f, pt.Y, pt.X + 2.0f, pt.Y);
								screenGraphics.DrawLine(pen, pt.X, pt.Y - 2.0f, pt.X, pt.Y + 2.0f);

							}
							break;

						case PolyObjectType.Polyline:
							// Count - 1 segments are drawn; zero or one point draws no line.
							for (int idx = 0; idx < (this.Points.Count - 1); idx++)
							{
								drawTransform.Transform(this.Points[idx].World, screenCoords1);
								drawTransform.Transform(this.Points[idx + 1].World, screenCoords2);
								PointF pt1 = new PointF((float)screenCoords1.X, (float)screenCoords1.Y);
								PointF pt2 = new PointF((float)screenCoords2.X, (float)screenCoords2.Y);
								screenGraphics.DrawLine(pen, pt1, pt2);
							}

							// The test for if should we draw the text field - its not working due to trying to interpret GDI as regular font size. Dividing
							// based on font size is sufficient but not fully correct.

							if (font != null && this.Points.Count > 0 && !String.IsNullOrWhiteSpace(this.DisplayText))
							{
								// Polyline text is anchored at the first point.
								drawTransform.Transform(this.Points[0].World, screenCoords1);
								PointF pt = new PointF((float)screenCoords1.X, (float)screenCoords1.Y);
								screenGraphics.DrawString(this.DisplayText, font, brushtxt, pt);
							}
							break;

						case PolyObjectType.Polygon:
							for (int idx = 0; idx < this.Points.Count; idx++)
							{
								drawTransform.Transform(this.Points[idx].World, screenCoords1);
								if (idx < (this.Points.Count - 1))
								{
									drawTransform.Transform(this.Points[idx + 1].World, screenCoords2);
								}
								else
								{
									// The last point joins back to the first, which closes the
									// outline.
									drawTransform.Transform(this.Points[0].World, screenCoords2);
								}
								PointF pt1 = new PointF((float)screenCoords1.X, (float)screenCoords1.Y);
								PointF pt2 = new PointF((float)screenCoords2.X, (float)screenCoords2.Y);
								xsum += pt1.X;
								ysum += pt1.Y;
								screenGraphics.DrawLine(pen, pt1, pt2);
							}
							if (font != null && this.Points.Count > 0 && !String.IsNullOrWhiteSpace(this.DisplayText))
							{
								var drawSize = screenGraphics.MeasureString(this.DisplayText, font);
								// The label is centred on the average of the screen vertices,
								// which is not the area centroid. Count is known to be greater
								// than 0 here, so there is no division by zero.
								var txt = new PointF(xsum / this.Points.Count - (drawSize.Width / 2f), ysum / this.Points.Count- (drawSize.Height / 2f));
								screenGraphics.DrawString(this.DisplayText, font, brushtxt, txt);
							}
							break;

						case PolyObjectType.FilledPolygon:
							PointF[] pts = new PointF[this.Points.Count];
							for (int idx = 0; idx < this.Points.Count; idx++)
							{
								drawTransform.Transform(this.Points[idx].World, screenCoords1);
								pts[idx] = new PointF((float)screenCoords1.X, (float)screenCoords1.Y);
								xsum += pts[idx].X;
								ysum += pts[idx].Y;
							}
							// Alternate (even-odd) fill leaves holes where the outline crosses
							// itself.
							screenGraphics.FillPolygon(brush, pts, FillMode.Alternate);
							if (font != null && this.Points.Count > 0 && !String.IsNullOrWhiteSpace(this.DisplayText))
							{
								var drawSize = screenGraphics.MeasureString(this.DisplayText, font);
								var txt = new PointF(xsum / this.Points.Count - drawSize.Width/2f, ysum / this.Points.Count - drawSize.Height/2f);
								screenGraphics.DrawString(this.DisplayText, font, brushtxt, txt);
							}
							break;

						case PolyObjectType.Mesh:
							PointF[] ptmesh = new PointF[3];
							for (int idx = 0; idx < this.Triangles.Count; idx++)
							{
								// Triangle indices refer to Points by position. An index outside
								// 0..Count-1 throws ArgumentOutOfRangeException during drawing.
								drawTransform.Transform(this.Points[this.Triangles[idx].V1].World, screenCoords1);
								ptmesh[0] = new PointF((float)screenCoords1.X, (float)screenCoords1.Y);
								drawTransform.Transform(this.Points[this.Triangles[idx].V2].World, screenCoords1);
								ptmesh[1] = new PointF((float)screenCoords1.X, (float)screenCoords1.Y);
								drawTransform.Transform(this.Points[this.Triangles[idx].V3].World, screenCoords1);
								ptmesh[2] = new PointF((float)screenCoords1.X, (float)screenCoords1.Y);

								screenGraphics.DrawPolygon(pen, ptmesh);
							}

							break;
					}
				}
				finally
				{
					// The font exists only when the size check passed, so it may be null.
					if (font != null)
					{
						font.Dispose();
					}
					brushtxt.Dispose();
				}
			}
		}
	}
}
