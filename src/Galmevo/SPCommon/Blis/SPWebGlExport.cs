/*
 * Builds a JSON text description of a blast as a 3D scene and returns it as a string or writes it
 * to a file. Export first builds an in-memory model: a scene root with an ambient light, five
 * shared materials, one open cylinder mesh per hole deck and, when present, a triangulated
 * blast-face mesh. It then writes that model as a single JSON object with metadata, geometries,
 * materials and object keys. Meshes refer to their geometry and material by GUID, so every
 * referenced GUID also appears in the geometries or materials array. All writing goes through one
 * shared StringBuilder, and the Streamable helpers turn each key and value into text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Galmevo.EVLibrary;
using System.Drawing;


namespace Galmevo.SPCommon.BLIS
{
	#region export classes

	/// <summary>
	/// Each instance handles one export: the static entry points create it, set the blast and call
	/// Export once, because the materials dictionary and geometry list only ever grow.
	/// </summary>
	public class SPWebGlExport
	{
		/// <summary>
		/// The blast being exported, set by GetWebGlStream before Export runs; every Make step
		/// reads it.
		/// </summary>
		SPBlast _Blast;
		/// <summary>
		/// Root of the object tree; MakeScene creates it, and MakeGeometries and ExportFace add
		/// meshes as its children.
		/// </summary>
		Object3D _Scene;

		/// <summary>
		/// Runs the full export and returns the text; when a debugger is attached, the same text is
		/// also copied to the Windows clipboard.
		/// </summary>
		public static string GetWebGlStream(SPBlast blast)
		{
			SPWebGlExport id = new SPWebGlExport();
			id._Blast = blast;

			id.Export();
			if (System.Diagnostics.Debugger.IsAttached)
			{
				System.Windows.Forms.Clipboard.SetText(id.sb.ToString());

			}
			return id.sb.ToString();
		}
		/// <summary>
		/// File.WriteAllText creates the file or replaces any existing content with the exported
		/// text.
		/// </summary>
		public static void ExportStream(SPBlast blast, string filename)
		{
			System.IO.File.WriteAllText(filename, GetWebGlStream(blast));
		}
		/// <summary>
		/// Colours shared by all exports for each kind of deck content and for the blast face.
		/// </summary>
		static Color deck_color = Color.Red;
		static Color stem_color = Color.Gray;
		static Color air_color = Color.White;
		static Color pack_color = Color.Green;
		static Color face_color = Color.SandyBrown;

		/// <summary>
		/// Keyed by MaterialType so MakeGeometries and ExportFace can fetch the one shared material
		/// for a category; adding a key twice would throw, so MakeMaterials must run only once per
		/// instance.
		/// </summary>
		Dictionary<MaterialType, Material> _Materials = new Dictionary<MaterialType, Material>();
		List<Geometry> _Geometries = new List<Geometry>();

		/// <summary>
		/// Receives all output text, in the order the Export steps append it.
		/// </summary>
		StringBuilder sb = new StringBuilder();
		System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.InvariantCulture;

		public SPWebGlExport()
		{
		}

		/// <summary>
		/// The Make steps must run before any writing, and MakeScene and MakeMaterials must come
		/// first, because later steps add children to _Scene and look up _Materials.
		/// </summary>
		void Export()
		{
			MakeScene();
			MakeMaterials();
			MakeGeometries();
			MakeFace();

			// The Comma calls separate the four top-level keys, so the output is one JSON object.
			StartClass();
			ExportMetadata();
			Comma();
			ExportGeometries();
			Comma();
			ExportMaterials();
			Comma();
			ExportScene();
			EndClass();
		}


		void MakeScene()
		{
			_Scene = new Object3D() { _name = "Scene", _type = "Scene" };
			_Scene._children.Add(new AmbientLight() { _color = Color.White, _intensity = 1.0f });
		}
		void MakeMaterials()
		{
			_Materials.Add(MaterialType.deck, new MeshBasicMaterial("deck", 1, false, deck_color));
			_Materials.Add(MaterialType.stemming, new MeshBasicMaterial("stemming", 1, false, stem_color));
			_Materials.Add(MaterialType.air, new MeshBasicMaterial("air", 0.5f, false, air_color));
			_Materials.Add(MaterialType.packaged, new MeshBasicMaterial("packaged", 1, false, pack_color));
			_Materials.Add(MaterialType.face, new MeshBasicMaterial("face", 0.5f, true, face_color));
		}
		void MakeGeometries()
		{
			// Deck positions are shifted by the blast centre, so the scene sits around the origin
			// instead of at large world coordinates.
			T3DVector blastCentre = _Blast.BlastCentre();

			foreach (var hole in _Blast.Holes())
			{
				foreach (var deck in hole.Loading.Decks)
				{

					// Finds the deck's centre point on the line from the hole collar (Coords) to
					// the toe, using the deck's DeckCentre value.
					var deckCentre = T3DVector.FindIntermediateAtStep(hole.Coords, hole.ToePt, deck.DeckCentre);
					var deckNormalised = deckCentre - blastCentre;

					// The transform combines the hole's bearing and angle with the shifted deck
					// centre, and its coefficients become the mesh's matrix.
					var t = new T3DTransform();
					t.RotateAboutZ(hole.Bearing);
					t.RotateAboutX(System.Math.PI/2f - hole.Angle);   // set default cylinder upright
					t.Translate(deckNormalised);
					t.ReadyToUse();

					// Hole.Diameter is divided by 1000, so it is treated as millimetres going to
					// metres. The result feeds radiusTop and radiusBottom, so the cylinder's width
					// on screen is Diameter / 1000. Example: a 100 mm hole gives a radius of
					// 0.05, which draws the cylinder as wide as the hole.
					float diameter = (float)(hole.Diameter / 2.0 / 1000.0);
					// Eight radial segments and open ends; the cylinder's height is the deck
					// length.
					var geometry0 = new CylinderGeometry(diameter, diameter, (float)deck.Length, 8, true);

					MaterialType materialType;
					var explosiveType = deck.ExplosiveType();

					// Maps each deck's explosive type to one of four materials; any type not
					// listed, such as a bulk product, uses the deck material.
					switch (explosiveType)
                    {
						case Galmevo.CommonDesign.DeckExplosiveType.Empty:
						case Galmevo.CommonDesign.DeckExplosiveType.AirBagDeck:
							materialType = MaterialType.air;
							break;
						case Galmevo.CommonDesign.DeckExplosiveType.BulkStemming: 
						case Galmevo.CommonDesign.DeckExplosiveType.StemmingDevice:
							materialType = MaterialType.stemming;
							break;
						case Galmevo.CommonDesign.DeckExplosiveType.CoupledPackaged:
						case Galmevo.CommonDesign.DeckExplosiveType.DecoupledPackaged:
							materialType = MaterialType.packaged;
							break;
						default: 
							materialType = MaterialType.deck;
							break;
                    }
					// add to list of geometries for returning as a list
					_Geometries.Add(geometry0);
					// add finally to scene
					_Scene._children.Add(new Object3D() { 
							_type = "Mesh", 
							_name = hole.HoleID + "_" + deck.DeckInx.ToString(), 
							_geometry = geometry0, 
							_material = _Materials[materialType],
							_matrix = t.Matrix._Coef
					});
				}
			}
		}

		/// <summary>
		/// Adds the face mesh only when the blast has a BlastFace surface that is an
		/// SPSurfaceClass; otherwise the scene holds only the deck cylinders.
		/// </summary>
		void MakeFace()
		{
			var face = _Blast.SurfaceMgr.SurfaceByID(SPSurfaceType.BlastFace);

			if (face != null)
				if (face is SPSurfaceClass)
				{
					ExportFace((face as SPSurfaceClass).Delaunay);
				}
		}
		/// <summary>
		/// The version value is written with a null format, so it uses the invariant default float
		/// text.
		/// </summary>
		void ExportMetadata()
		{
			sb.AppendLine("\"metadata\": {");

			var list = new StreamableList(new Streamable[] {
				new Streamable("version", 4.3f, StreamableType.float_),
				new Streamable("type", "object", StreamableType.string_),
				new Streamable("generator", "SHOTPlus", StreamableType.string_) });
			list.ExportList(sb);

			sb.Append("}");
		}
		/// <summary>
		/// Writes a comma only between items, so the array has no trailing comma and an empty
		/// dictionary gives "[]".
		/// </summary>
		void ExportMaterials()
		{
			sb.AppendLine("\"materials\":[");
			int arrayCount = 0;

			foreach (var m in _Materials.Values)
			{
				m.Export(sb);
				if (arrayCount < _Materials.Count - 1)
					Comma();

				arrayCount += 1;
			}
			sb.Append("]");
		}
		/// <summary>
		/// Writes the whole object tree through recursive Object3D.Export calls.
		/// </summary>
		void ExportScene()
		{
			sb.AppendLine("\"object\":");
			_Scene.Export(sb);

		}
		/// <summary>
		/// Cylinders come first in this array, in hole and deck order, followed by the face
		/// geometry if one was added.
		/// </summary>
		void ExportGeometries()
		{
			sb.AppendLine("\"geometries\":[");
			int arrayCount = 0;

			foreach (var g in _Geometries)
			{
				g.Export(sb);
				if (arrayCount < _Geometries.Count - 1)
					Comma();

				arrayCount += 1;
			}
			sb.Append("]");
		}
		/// <summary>
		/// Converts a Delaunay surface into flat vertex and face arrays for a FaceGeometry and adds
		/// a mesh with the face material.
		/// </summary>
		void ExportFace(EVDelaunay face)
		{
			T3DVector blastCentre = _Blast.BlastCentre();

			// Three slots per point, so WorldPoints must yield exactly NumPoints points or the
			// loop overruns or leaves zeros.
			double[] vertices = new double[face.NumPoints * 3];

			int j = 0;
			foreach (var tpt in face.WorldPoints())
			{
				var pt = tpt - blastCentre;

				vertices[j++] = pt.X;
				vertices[j++] = pt.Y;
				vertices[j++] = pt.Z;
			}
			// get connectivity

			int countFaces = 0;
			// The first pass only counts valid triangles so the faces array can be sized exactly
			// before it is filled.
			foreach (var tri in face.Triangles)
			{
				if (tri.IsValid())
					countFaces += 1;
			}

			// get connectivity
			//	bit 0 is triangle/quad A where 0 = triangle and 1 = quad
			//	bit 1 is material B where 0 = first material
			//	bit 2 is face is vertex material C where 0 = no
			//	bit 3 is face is normal material D where 0 = no
			//	bit 4 is face is vertex colour material E where 0 = no
			//	bit 5 is face is normal colour material F where 0 = no
			//	bit 6 is face is UV layer index G where 0 = none
			//  ...for triangles, the bits map out like this "TGFEDCBA"

			//simply always assume only triangles are in the list for now

			int type = 0;
			int UVIndex = 0;

			// Each face takes four ints: the type flag followed by three vertex indices. Example:
			// 5 valid triangles give 5 * 4 = 20 entries.
			int i = 4 + UVIndex;
			int len = countFaces * i;

			int[] faces = new int[len];

			j = 0;
			// Must skip the same invalid triangles as the counting loop, or j would run past the
			// end of the array.
			foreach (var tri in face.Triangles)
			{
				if (tri.IsValid())
				{
					faces[j++] = type;
					faces[j++] = tri.GetV(1);
					faces[j++] = tri.GetV(2);
					faces[j++] = tri.GetV(3);
				}
			}

			// Vertices are relative to the blast centre, the same offset the deck cylinders use,
			// so the face lines up with the holes.
			var g = new FaceGeometry(vertices, faces);
			_Geometries.Add(g);

			_Scene._children.Add(new Object3D()
			{
				_type = "Mesh",
				_name = "blast face",
				_geometry = g,
				_material = _Materials[MaterialType.face]
			});
		}

		void StartClass()
		{
			sb.AppendLine("{");
		}
		void EndClass()
		{
			sb.AppendLine("}");
		}
		void Comma()
		{
			sb.AppendLine(",");
		}

		#endregion

		/// <summary>
		/// Builds the same bearing and angle rotation as MakeGeometries, minus translation, and
		/// returns it in axis-angle form.
		/// </summary>
		static void RotationValues(Galmevo.CommonDesign.BaseHole hole, out double e1, out double e2, out double e3, out double theta)
		{
			var t = new T3DTransform();
			t.RotateAboutZ(hole.Bearing);
			t.RotateAboutX(System.Math.PI / 2 - hole.Angle);   // set default cylinder upright
			t.ReadyToUse();

			// The trace of a rotation matrix is 1 + 2cos(theta). Example: a trace of 1 gives
			// acos(0) = π/2.
			theta = Math.Acos((t.MatrixCoeff(0, 0) + t.MatrixCoeff(1, 1) + t.MatrixCoeff(2, 2) - 1.0) / (2.0));
			// Each axis component comes from the matrix's antisymmetric part divided by
			// 2sin(theta); when theta is 0, the divisor is zero and the results are not finite.
			e1 = (t.MatrixCoeff(2, 1) - t.MatrixCoeff(1, 2)) / (2 * Math.Sin(theta));
			e2 = (t.MatrixCoeff(0, 2) - t.MatrixCoeff(2, 0)) / (2 * Math.Sin(theta));
			e3 = (t.MatrixCoeff(1, 0) - t.MatrixCoeff(0, 1)) / (2 * Math.Sin(theta));
		}

		/// <summary>
		/// An ordered group of key and value items written with commas between them but without
		/// enclosing braces; callers add the braces.
		/// </summary>
		class StreamableList
		{
			List<Streamable> _List = new List<Streamable>();

			public StreamableList()
			{
			}
			public StreamableList(IEnumerable<Streamable> list)
			{
				AddList(list);
			}
			public void Add(Streamable l)
			{
				_List.Add(l);
			}
			public void AddList(IEnumerable<Streamable> list)
			{
				_List.AddRange(list);
			}
			/// <summary>
			/// Puts a comma and line break before every item except the first; an empty list writes
			/// nothing.
			/// </summary>
			public void ExportList(StringBuilder sb)
			{
				bool first = true;
				foreach (var item in _List)
				{
					if (first)
					{
						item.Export(sb);
						first = false;
					}
					else
					{
						Comma(sb);
						item.Export(sb);
					}
				}
			}
			void Comma(StringBuilder sb)
			{
				sb.AppendLine(",");
			}
		}

		/// <summary>
		/// One JSON key and value pair; _type picks the writer and _format, when set, is the
		/// numeric format for floats and double arrays.
		/// </summary>
		class Streamable
		{
			public KeyValuePair<string, object> item;
			public string _format;
			public StreamableType _type;

			public Streamable(string name, object value, StreamableType type)
			{
				item = new KeyValuePair<string, object>(name, value);
				_type = type;
			}
			public Streamable(string name, object value, StreamableType type, string format) : this(name, value, type)
			{
				_format = format;
			}

			/// <summary>
			/// Every StreamableType value has a case, so each item writes exactly one key and
			/// value.
			/// </summary>
			public void Export(StringBuilder sb)
			{
				switch (_type)
				{
					case StreamableType.arrayDouble_:
						ExportArrayDouble(sb);
						break;
					case StreamableType.arrayInt_:
						ExportArrayInt(sb);
						break;
					case StreamableType.boolean_:
						ExportBool(sb);
						break;
					case StreamableType.color_:
						ExportColor(sb);
						break;
					case StreamableType.float_:
						ExportFloat(sb);
						break;
					case StreamableType.guid_:
						ExportGuid(sb);
						break;
					case StreamableType.integer_:
						ExportInt(sb);
						break;
					case StreamableType.list_:
						ExportList(sb);
						break;
					case StreamableType.matrix_:
						ExportMatrix(sb);
						break;
					case StreamableType.string_:
						ExportString(sb);
						break;
					case StreamableType.uint_:
						ExportUInt(sb);
						break;
				}
			}
			void ExportString(StringBuilder sb)
			{
				sb.Append(string.Format("\"{0}\":\"{1}\"", item.Key, item.Value));
			}
			/// <summary>
			/// Writes channels as 0 to 1 fractions with three decimals. Example: Color.Red gives
			/// [1.000, 0.000, 0.000].
			/// </summary>
			void ExportColor(StringBuilder sb)
			{
				Color color = (Color)item.Value;
				sb.Append(string.Format("\"{0}\":[{1:f3}, {2:f3}, {3:f3}]", item.Key, color.R / 255f, color.G / 255f, color.B / 255f));
			}
			void ExportInt(StringBuilder sb)
			{
				int value = Convert.ToInt32(item.Value);
				sb.Append(string.Format("\"{0}\":{1}", item.Key, value.ToString()));
			}
			/// <summary>
			/// The value must be a boxed int; in an unchecked context the cast keeps the bits.
			/// Example: Color.Red's ToArgb of -65536 prints as 4294901760.
			/// </summary>
			void ExportUInt(StringBuilder sb)
			{
				uint value = (uint)(int)item.Value;
				sb.Append(string.Format("\"{0}\":{1}", item.Key, value.ToString()));
			}
			/// <summary>
			/// Convert.ToSingle accepts any boxed number; with a null _format the invariant general
			/// format is used.
			/// </summary>
			void ExportFloat(StringBuilder sb)
			{
				float value = Convert.ToSingle(item.Value);
				sb.Append(string.Format("\"{0}\":{1}", item.Key, value.ToString(_format, System.Globalization.CultureInfo.InvariantCulture)));
			}
			void ExportBool(StringBuilder sb)
			{
				bool value = (bool)item.Value;
				if (value)
					sb.Append(string.Format("\"{0}\":{1}", item.Key, "true"));
				else
					sb.Append(string.Format("\"{0}\":{1}", item.Key, "false"));
			}
			void ExportGuid(StringBuilder sb)
			{
				Guid value = (Guid)item.Value;
				sb.Append(string.Format("\"{0}\":\"{1}\"", item.Key, value.ToString("D")));
			}
			/// <summary>
			/// Values are joined by commas without spaces. Example: {1.234, 5} with format "f2"
			/// gives [1.23,5.00].
			/// </summary>
			void ExportArrayDouble(StringBuilder sb)
			{
				sb.Append(string.Format("\"{0}\": [", item.Key));
				double[] values = (double[])item.Value;
				bool first = true;
				for (int i = 0; i < values.GetLength(0); i++)
				{
					if (first)
					{
						sb.Append(values[i].ToString(_format, System.Globalization.CultureInfo.InvariantCulture));
						first = false;
					}
					else
						sb.Append("," + values[i].ToString(_format, System.Globalization.CultureInfo.InvariantCulture));
				}
				sb.Append("]");
			}
			void ExportArrayInt(StringBuilder sb)
			{
				sb.Append(string.Format("\"{0}\": [", item.Key));
				int[] values = (int[])item.Value;
				bool first = true;
				for (int i = 0; i < values.GetLength(0); i++)
				{
					if (first)
					{
						sb.Append(values[i].ToString());
						first = false;
					}
					else
						sb.Append("," + values[i].ToString());
				}
				sb.Append("]");
			}
			/// <summary>
			/// Flattens the 2D array row by row, so a row's values all come before the next row's.
			/// </summary>
			void ExportMatrix(StringBuilder sb)
			{
				sb.Append(string.Format("\"{0}\": [", item.Key));
				double[,] values = (double[,])item.Value;
				bool first = true;
				for (int i = 0; i < values.GetLength(0); i++)
				{
					for (int k = 0; k < values.GetLength(1); k++)
					{
						if (first)
						{
							sb.Append(values[i, k].ToString(_format, System.Globalization.CultureInfo.InvariantCulture));
							first = false;
						}
						else
							sb.Append("," + values[i, k].ToString(_format, System.Globalization.CultureInfo.InvariantCulture));
					}
				}
				sb.Append("]");
			}
			/// <summary>
			/// Writes a nested JSON object by wrapping the inner StreamableList's items in braces.
			/// </summary>
			void ExportList(StringBuilder sb)
			{
				sb.Append(string.Format("\"{0}\": {{", item.Key));
				var list = (StreamableList)item.Value;
				list.ExportList(sb);
				sb.Append("}");
			}
		}

		/// <summary>
		/// Carries a fresh GUID so meshes can refer to it; each instance is written once in the
		/// materials array.
		/// </summary>
		class Material
		{
			public Guid _uuid;
			string _name;
			float _opacity;
			bool _transparent;
			protected string _type = "Material";

			public Material(string name, float opacity, bool transparent)
			{
				_uuid = Guid.NewGuid();
				_name = name;
				_opacity = opacity;
				_transparent = transparent;
			}

			/// <summary>
			/// GetExports is virtual, so subclass keys are appended after the base keys inside the
			/// same braces.
			/// </summary>
			public void Export(StringBuilder sb)
			{
				var list = new StreamableList();
				GetExports(list);
				sb.AppendLine("{");
				list.ExportList(sb);
				sb.Append("}");
			}

			protected virtual void GetExports(StreamableList list)
			{
				list.AddList(new Streamable[] {
					new Streamable("uuid", _uuid, StreamableType.guid_),
					new Streamable("name", _name, StreamableType.string_),
					new Streamable("type", _type, StreamableType.string_),
					new Streamable("opacity", _opacity, StreamableType.float_, "f2"),
					new Streamable("transparent", _transparent, StreamableType.boolean_) });
			}
		}

		class MeshBasicMaterial : Material
		{
			Color _color;

			public MeshBasicMaterial(string name, float opacity, bool transparent, Color color) : base(name, opacity, transparent)
			{
				_type = "MeshBasicMaterial";
				_color = color;
			}

			/// <summary>
			/// Writes the colour as an unsigned integer of its ARGB bits, not through ExportColor.
			/// </summary>
			protected override void GetExports(StreamableList list)
			{
				base.GetExports(list);
				list.Add(new Streamable("color", _color.ToArgb(), StreamableType.uint_));
			}
		}

		/// <summary>
		/// A new GUID per instance links each mesh to its own entry in the geometries array.
		/// </summary>
		class Geometry
		{
			public Guid _uuid;
			public string _type = "";

			public Geometry()
			{
				_uuid = Guid.NewGuid();
			}

			public void Export(StringBuilder sb)
			{
				var list = new StreamableList();
				GetExports(list);
				sb.AppendLine("{");
				list.ExportList(sb);
				sb.Append("}");
			}

			protected virtual void GetExports(StreamableList list)
			{
				list.AddList(new Streamable[] {
					new Streamable("uuid", _uuid, StreamableType.guid_),
					new Streamable("type", _type, StreamableType.string_) });
			}
		}

		class CylinderGeometry : Geometry
		{
			float _radiusTop;
			float _radiusBottom;
			float _height;
			int _radiusSegments;
			int _heightSegments;
			bool _openEnded;
			float _thetaStart;
			float _thetaLength;

			/// <summary>
			/// Uses one height segment and a full 2π sweep.
			/// </summary>
			public CylinderGeometry(float radiusTop, float radiusBottom, float height, int radiusSegments, bool openEnded)
				: this(radiusTop, radiusBottom, height, radiusSegments, 1, openEnded, 0f, (float)(2 * Math.PI))
			{
			}
			public CylinderGeometry(float radiusTop, float radiusBottom, float height, int radiusSegments, int heightSegments, bool openEnded)
				: this(radiusTop, radiusBottom, height, radiusSegments, heightSegments, openEnded, 0f, (float)(2 * Math.PI))
			{
			}
			public CylinderGeometry(float radiusTop, float radiusBottom, float height, int radiusSegments, int heightSegments, bool openEnded, float thetaStart, float thetaLength)
			{
				_type = "CylinderGeometry";
				_radiusTop = radiusTop;
				_radiusBottom = radiusBottom;
				_height = height;
				_radiusSegments = radiusSegments;
				_heightSegments = heightSegments;
				_openEnded = openEnded;
				_thetaStart = thetaStart;
				_thetaLength = thetaLength;
			}

			protected override void GetExports(StreamableList list)
			{
				base.GetExports(list);
				list.AddList(new Streamable[] {
					new Streamable("radiusTop", _radiusTop, StreamableType.float_, "f2"),
					new Streamable("radiusBottom", _radiusBottom, StreamableType.float_, "f2"),
					new Streamable("height", _height, StreamableType.float_, "f2"),
					new Streamable("radiusSegments", _radiusSegments, StreamableType.integer_),
					new Streamable("openEnded", _openEnded, StreamableType.boolean_) });
			}
		}

		/// <summary>
		/// Holds the flat vertex and face arrays built by ExportFace.
		/// </summary>
		class FaceGeometry : Geometry
		{
			double[] _vertices;
			int[] _faces;

			public FaceGeometry(double[] vertices, int[] faces)
			{
				_type = "Geometry";
				_vertices = vertices;
				_faces = faces;
			}

			protected override void GetExports(StreamableList list)
			{
				base.GetExports(list);
				// The two arrays are written inside a nested "data" object.
				var data = new StreamableList(new Streamable[] {
					new Streamable("vertices", _vertices, StreamableType.arrayDouble_, "f2"),
					new Streamable("faces", _faces, StreamableType.arrayInt_, "f2") });
				list.Add(new Streamable("data", data, StreamableType.list_));
			}
		}

		/// <summary>
		/// A scene node; the root and the lights have no geometry, material or matrix, so those
		/// keys are left out for them.
		/// </summary>
		class Object3D
		{
			Guid _uuid;
			public string _name;
			public Geometry _geometry;
			public Material _material;
			public double[,] _matrix;
			public string _type = "";
			public List<Object3D> _children = new List<Object3D>();

			public Object3D()
			{
				_uuid = Guid.NewGuid();
			}

			/// <summary>
			/// Writes the node's keys, then its children recursively into a "children" array.
			/// </summary>
			public void Export(StringBuilder sb)
			{
				var list = new StreamableList();
				GetExports(list);
				sb.AppendLine("{");
				list.ExportList(sb);
				// A comma can always come first here, because GetExports always adds at least uuid
				// and type.
				if (_children.Count != 0)
				{
					sb.AppendLine(",");
					sb.AppendLine("\"children\": [");
					int arrayCount = 0;
					foreach (var child in _children)
					{
						child.Export(sb);
						if (arrayCount < _children.Count - 1)
							sb.AppendLine(",");

						arrayCount += 1;
					}
					sb.Append("]");
				}
				sb.Append("}");
			}

			/// <summary>
			/// Optional keys are written only when set; geometry and material appear as GUID
			/// references, not as the objects themselves.
			/// </summary>
			protected virtual void GetExports(StreamableList list)
			{
				list.Add(new Streamable("uuid", _uuid, StreamableType.guid_));
				list.Add(new Streamable("type", _type, StreamableType.string_));
				if (!string.IsNullOrEmpty(_name))
					list.Add(new Streamable("name", _name, StreamableType.string_));
				if (_geometry != null)
					list.Add(new Streamable("geometry", _geometry._uuid, StreamableType.guid_));
				if (_material != null)
					list.Add(new Streamable("material", _material._uuid, StreamableType.guid_));
				if (_matrix != null)
					list.Add(new Streamable("matrix", _matrix, StreamableType.matrix_));
			}
		}

		/// <summary>
		/// Adds colour and intensity to the base node keys; the intensity has no format, so it uses
		/// the default float text.
		/// </summary>
		class Light : Object3D
		{
			public Color _color = Color.White;
			public float _intensity = 1f;

			public Light()
			{
				_type = "Light";
			}

			protected override void GetExports(StreamableList list)
			{
				base.GetExports(list);
				list.Add(new Streamable("color", _color.ToArgb(), StreamableType.uint_));
				list.Add(new Streamable("intensity", _intensity, StreamableType.float_));
			}
		}

		class AmbientLight : Light
		{
			public AmbientLight()
			{
				_type = "AmbientLight";
			}
		}

		/// <summary>
		/// Keys for the shared materials dictionary; ExportFace and the deck switch pick an entry
		/// from it.
		/// </summary>
		enum MaterialType
		{
			deck = 0,
			stemming = 1,
			air = 2,
			packaged = 3,
			face = 4,
		}

		/// <summary>
		/// Chooses which writer Streamable.Export uses for a value; each value matches one case
		/// there.
		/// </summary>
		enum StreamableType
		{
			arrayDouble_ = 0,
			arrayInt_ = 1,
			boolean_ = 2,
			color_ = 3,
			float_ = 4,
			guid_ = 5,
			integer_ = 6,
			list_ = 7,
			matrix_ = 8,
			string_ = 9,
			uint_ = 10,
		}

	}
}
