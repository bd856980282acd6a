using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Drawing;

using Galmevo.EVLibrary;
using QuateLio.Forms;
using QuateLio;
using Calnoza.WinForms;
using Calnoza.Utils;
using Galmevo.EVLibrary.Classes;


namespace Galmevo.SPCommon.Imports.DXF
{

	#region Class SPDxfReader

	/// <summary>
	/// Contains the utility class to handle the exporting and importing of DXF files.
	/// </summary>
	public class SPDxfReader
	{
		/// <summary>
		/// Returns true to keep a point and false to drop it before it is collected.
		/// </summary>
		public delegate Boolean DxfPointFilter(T3DVector p);

		#region Class DXFReader

		/// <summary>
		/// Contains the code to handle the loading of a DXF file.
		/// </summary>
		private class DXFReader
		{
			#region Class Declarations

			/// <summary>
			/// A general group structure that contains the group code
			/// and group value.
			/// </summary>
			private class TGroup
			{
				public Int32 _icode;
				public String _value;

				public TGroup(Int32 acode, String avalue)
				{
					_icode = acode;
					_value = avalue;
				}

				public override String ToString()
				{
					return String.Format("Group {0} {1}", _icode, _value);
				}
			}


			/// <summary>
			/// A class that contains the details of a single DXF block.
			/// </summary>
			private class TBlock
			{
				public List<TGroup> Groups = new List<TGroup>();
				public String Name;
				public Double OriginX;
				public Double OriginY;
				public Double OriginZ;
				public Boolean Skip;

				public void AddGroup(Int32 acode, String avalue)
				{
					Groups.Add(new TGroup(acode, avalue));
				}

				public override String ToString()
				{
					return String.Format("Block {0} size {1}", Name, Groups.Count);
				}
			}


			/// <summary>
			/// A class that contains the details of a DXF table.
			/// </summary>
			private class TTable
			{
				public List<TBlock> Blocks = new List<TBlock>();
				public String Name;
				public Int32 MaxNum;

				/// <summary>
				/// Open a new block within the table.
				/// </summary>
				/// <param name="avalue"></param>
				/// <returns></returns>
				public TBlock AddBlock(String avalue)
				{
					TBlock block = new TBlock();
					block.Name = avalue;
					Blocks.Add(block);
					return block;
				}

				/// <summary>
				/// To string for debug purposes
				/// </summary>
				/// <returns></returns>
				public override String ToString()
				{
					return String.Format("Table {0} max {1} actual size {2}", Name, MaxNum, Blocks.Count);
				}
			}


			/// <summary>
			/// A single triangular face on a layer.
			/// </summary>
			private class T3DFace
			{
				public ILayer _Layer;
				public T3DVector _P1;
				public T3DVector _P2;
				public T3DVector _P3;

				public T3DFace(ILayer layer, T3DVector p1, T3DVector p2, T3DVector p3)
				{
					_Layer = layer;
					_P1 = p1;
					_P2 = p2;
					_P3 = p3;
				}

				/// <summary>
				/// Orders faces by the name of their layer.
				/// </summary>
				public static Int32 DefaultComparer(T3DFace f1, T3DFace f2)
				{
					return f1._Layer.Name.CompareTo(f2._Layer.Name);
				}
			}


			/// <summary>
			/// The group codes that have been read for an entity.
			/// </summary>
			private enum CodesToRead
			{
				/// <summary>
				/// These are only membership flags in a set. The numbers are not group codes.
				/// </summary>
				Xcode = 0,
				Ycode = 1,
				Zcode = 2,
				X1code = 3,
				Y1code = 4,
				Z1code = 5,
				TextCode = 6,
				BlockName = 7,
				Rcode = 8,
				Xcode2 = 9,
				Ycode2 = 10,
				Zcode2 = 11,
				Xcode3 = 12,
				Ycode3 = 13,
				Zcode3 = 14,
				Xcode4 = 15,
				Ycode4 = 16,
				Zcode4 = 17,
			}

			#endregion

			#region Utility Methods

			/// <summary>
			/// Read a single group from the DXF file.  This will be either two
			/// lines (Group code and Group code value) or three lines if the group
			/// is the start of an extended group.
			/// </summary>
			/// <param name="igroup"></param>
			/// <param name="value"></param>
			/// <exception cref="EDXFIOerror">Thrown if there is an unexpected formatting error (the DXF file does not correspond to the DXF file format structure).</exception>
			private void ReadDXFGroup(out Int32 igroup, out String value)
			{
				String readString = _Reader.ReadLine();
				// Check for EOF
				if (readString == null)
				{
					throw new EDXFIOerror(Properties.StrResources.stDXFEofError);
				}
				// A non-numeric group code line throws, which means the file is not aligned on
				// code/value pairs.
				if (!Int32.TryParse(readString, out igroup))
				{
					throw new EDXFIOerror(Properties.StrResources.stDXFFormatError);
				}
				value = _Reader.ReadLine();
				// Check for EOF
				if (value == null)
				{
					throw new EDXFIOerror(Properties.StrResources.stDXFEofError);
				}
				// Check for extended group
				if (value.Trim().ToUpper() == "{ACAD_XDICTIONARY")
				{
					do
					{
						readString = _Reader.ReadLine();
						// Skip to end of extended group.
						if (readString == null)
						{
							throw new EDXFIOerror(Properties.StrResources.stDXFEofError);
						}
						value = value + Environment.NewLine + readString;
					}
					while (readString != "}");
				}
				// Values are trimmed, so name comparisons such as "ENDSEC" do not depend on
				// padding in the file.
				value = value.Trim();
			}

			/// <summary>
			/// Read a single DXF Group.  According to the status value
			/// either call the ReadDXFGroup method or fetch the group
			/// directly from the block.
			/// </summary>
			/// <param name="icode"></param>
			/// <param name="avalue"></param>
			private void GetDXFGroup(out Int32 icode, out String avalue)
			{
				// Check if we are reading from file or from within a block
				if (iblock == -1)
				{
					// Read from file
					ReadDXFGroup(out icode, out avalue);
					return;
				}
				TBlock block = _Blocks[iblock];
				// A block replay ends at the stored ENDBLK or when its groups run out. It then
				// hands back a code 0 group carrying LastBlockValue, which is the entity name that
				// followed the INSERT, so that entity is still dispatched. The base offsets return
				// to zero so later entities are not shifted.
				if (blockIndex >= block.Groups.Count || (block.Groups[blockIndex]._icode == 0 && block.Groups[blockIndex]._value == "ENDBLK"))
				{
					// Done with block
					iblock = -1;      // Read from file since no more groups left in this block.
					blockIndex = 0;
					_BaseX = 0.0;
					_BaseY = 0.0;
					_BaseZ = 0.0;
					icode = 0;
					// LastBlockValue is cleared after being returned once, so the layer rule tied
					// to it applies only during this replay.
					avalue = LastBlockValue;
					LastBlockValue = "";
					return;
				}
				icode = block.Groups[blockIndex]._icode;
				avalue = block.Groups[blockIndex]._value;
				blockIndex++;     // Select next group for next read from block
			}

			/// <summary>
			/// Decode and handle a single DXF group from the header section of the drawing file.
			/// 
			///		Group Codes 				Value Types	   Description 
			///		9 							String	       Indicates that the next group is going include a variable value. the variable name will be the source of the group 9. 
			///	    this can enable the database creation with this variable for other drawings.
			/// </summary>
			private void ProcessHeader()
			{
				do
				{
					GetDXFGroup(out igroup, out Value);
					if (igroup == 9 && Value == "$ANGBASE")
					{
						GetDXFGroup(out igroup, out Value);
						if (igroup == 50)
						{
							// The angle base is kept unscaled; the coordinate scale must not touch
							// angles.
							AngleBase = GetUnscaledDouble();
						}
					}
					if (igroup == 9 && Value == "$ANGDIR")
					{
						GetDXFGroup(out igroup, out Value);
						Int32 angledir;

						if (igroup == 70 && Int32.TryParse(Value, out angledir))
						{
							// An ANGDIR of 0 means counter-clockwise and any other number
							// clockwise. A non-numeric value leaves the default.
							AngleDirectionCCW = (angledir == 0);
						}
					}
				}
				while (!(igroup == 0 && Value == "ENDSEC"));
			}

			/// <summary>
			/// Decode and handle a single DXF group from the BLOCKS section
			/// of the drawing file.
			/// </summary>
			/// <exception cref="EDXFIOerror">Thrown if there is an EOL error.</exception>
			private void ProcessBlocks()
			{
				Double originX = 0.0;
				Double originY = 0.0;
				Double originZ = 0.0;

				Set<CodesToRead> codes = new Set<CodesToRead>();
				Int32 groupCode = -1;
				do
				{
					GetDXFGroup(out groupCode, out Value);
					// First create the Block information.
					Boolean done = false;
					if ((groupCode == 0) && (Value == "BLOCK"))
					{
						TBlock block = new TBlock();
						_Blocks.Add(block);
						// Get the values associated with this block.
						do
						{
							GetDXFGroup(out groupCode, out Value);

							if (!done)
							{
								if (groupCode == 0)
								{
									// done with this block.
									if (codes.Contains(CodesToRead.Xcode) && codes.Contains(CodesToRead.Ycode) && codes.Contains(CodesToRead.Zcode))
									{
										block.OriginX = originX;
										block.OriginY = originY;
										block.OriginZ = originZ;
									}
									done = true;
								}
								else if (groupCode == 2)
								{
									block.Name = Value;
								}
								else if (groupCode == 10)
								{
									originX = GetDoubleCoordinate();
									codes.Add(CodesToRead.Xcode);
								}
								else if (groupCode == 20)
								{
									originY = GetDoubleCoordinate();
									codes.Add(CodesToRead.Ycode);
								}
								else if (groupCode == 30)
								{
									originZ = GetDoubleCoordinate();
									codes.Add(CodesToRead.Zcode);
								}
								else if (groupCode == 70)
								{
									Int32 groupVal;
									if (!Int32.TryParse(Value, out groupVal))
									{
										throw new EDXFIOerror(String.Format(Properties.StrResources.stDXFInvalidNumber, Value));
									}
									// A non-zero block flag marks the block as skipped; its
									// inserts then create nothing.
									block.Skip = (groupVal != 0);
								}
							}
							// Only the groups from the first code 0 onward, including ENDBLK, are
							// stored. These are replayed as entities on insert, while the block
							// header groups before them are consumed above.
							if (done)
							{
								block.AddGroup(groupCode, Value);
							}
							// end when required endblk is encountered
						} while (!(groupCode == 0 && Value == "ENDBLK"));
					}
					// Wind through to end of ENDSEC
				} while (!(groupCode == 0 && Value == "ENDSEC"));
			}

			/// <summary>
			/// Decode and handle a single DXF group from the TABLES
			/// section of the drawing file.
			/// </summary>
			/// <exception cref="EDXFIOerror">Thrown if there is an EOL error.</exception>
			private void ProcessTables()
			{
				Int32 groupCode = -1;
				do
				{
					GetDXFGroup(out groupCode, out Value);
					// First create the Table information.
					if ((groupCode == 0) && (Value == "TABLE"))
					{
						TTable table = new TTable();
						_Tables.Add(table);
						do
						{
							GetDXFGroup(out groupCode, out Value);
							// Table header groups are read until the first code 0. Each later
							// entry whose name equals the table name is stored with its groups
							// until the next code 0.
							if (groupCode == 2)
							{
								table.Name = Value;
							}
							else
							{
								if ((groupCode == 70) && Int32.TryParse(Value, out Int32 groupVal))
								{
									table.MaxNum = groupVal;
								}
							}
						}
						while (groupCode != 0);
						// Get the blocks in this table
						do
						{
							if (Value == table.Name)
							{
								TBlock block = new TBlock();
								table.Blocks.Add(block);
								block.Name = Value;
								do
								{
									GetDXFGroup(out groupCode, out Value);
									if (groupCode != 0)
									{
										block.AddGroup(groupCode, Value);
									}
								}
								while (groupCode != 0);
							}
							else if (Value != "ENDTAB")
							{
								GetDXFGroup(out groupCode, out Value);
							}
						}
						while (!(groupCode == 0 && Value == "ENDTAB"));
					}
					// Wind through to end of ENDSEC
				}
				while (!(groupCode == 0 && Value == "ENDSEC"));
				// Update the layer attributes
				foreach (TTable table in _Tables)
				{
					if (table.Name == "LAYER")
					{
						foreach (TBlock block in table.Blocks)
						{
							// Create a layer 
							String layerNameFromTable = "";
							Color layerColourFromTable = Color.Black;
							BaseLayer.LayerLineStyle layerStyleFromTable = BaseLayer.LayerLineStyle.Solid;
							Int32 layerLineWeightFromTable = EVDxfHelper.DEF_LAYER_LINE_WEIGHT;
							foreach (TGroup group in block.Groups)
							{
								if (group._icode == 2)
								{
									layerNameFromTable = group._value;
								}
								else
								{
									if (group._icode == 62)
									{
										if (Int32.TryParse(group._value, out Int32 colorCodedAsLayerIndex))
										{
											// Only ACI indices 0 to 255 are used. Others leave the
											// colour black.
											if (colorCodedAsLayerIndex >= 0 && colorCodedAsLayerIndex <= 255)
											{
												layerColourFromTable = CheckColor(EVDxfHelper.ACI[colorCodedAsLayerIndex]);
											}
										}
									}
									else
									{
										if (group._icode == 6)
										{
											// The line type is matched by substring, so any name
											// containing "DASH" wins over "DOT".
											if (group._value.ToUpper().Contains("DASH"))
											{
												layerStyleFromTable = BaseLayer.LayerLineStyle.Dashed;
											}
											else
											{
												if (group._value.ToUpper().Contains("DOT"))
												{
													layerStyleFromTable = BaseLayer.LayerLineStyle.Dotted;
												}

											}
										}
										else if (group._icode == 370)
										{
											// Layer line weight
											if (Int32.TryParse(group._value, out Int32 weight))
											{
												if (weight >= 0 && weight <= 255)
												{
													layerLineWeightFromTable = GetLineweight(weight);
												}
											}
										}
									}
								}
							}
							// The first definition of a trimmed name is kept and duplicates are
							// ignored.
							if (layerNameFromTable.Trim() != "" && !_LayerTable.ContainsKey(layerNameFromTable.Trim()))
							{
								// The stored weight passes through GetLineweight again. A raw 35
								// becomes 1 above and stays 1 here.
								_LayerTable.Add(layerNameFromTable.Trim(), new EVDxfHelper.DXFLayerDef(layerStyleFromTable, layerColourFromTable, GetLineweight(layerLineWeightFromTable)));
							}
						}
					}
				}
			}

			/// <summary>
			/// Converts a DXF line weight to a display line weight.
			/// </summary>
			/// <param name="weight">DXF line weight.</param>
			/// <returns>The display line weight.</returns>
			private static Int32 GetLineweight(Int32 weight)
			{
				// DXF weights map to 0 for 0, 1 up to 50, 2 up to 100, and 3 up to 158. Anything
				// above falls back to 1.
				if (weight == 0)
				{
					return 0;
				}
				if (weight <= 50)
				{
					return 1;
				}
				if (weight <= 100)
				{
					return 2;
				}
				if (weight <= 158)
				{
					return 3;
				}
				return 1;
			}

			#endregion

			#region Process Entities

			/// <summary>
			/// Returns a <see cref="Color" /> based on the current theme.
			/// </summary>
			private Color CheckColor(Color color)
			{
				// Black and white are swapped to match the background setting so entities stay
				// visible.
				if (color.ToArgb() == Color.Black.ToArgb() && AppUtils.UserData.asBool("General/BlackBackground", false) == true)
				{
					return Color.White;
				}
				else if ((color.ToArgb() == Color.White.ToArgb()) && (AppUtils.UserData.asBool("General/BlackBackground", false) == false))
				{
					return Color.Black;
				}
				return color;
			}


			/// <summary>
			/// Process the points (equivalent to one entity for a bigger dxf file).
			/// </summary>
			/// <param name="processAsGroup"></param>
			private void ProcessPoints(Boolean processAsGroup)
			{
				if (processAsGroup)
				{
					foreach (KeyValuePair<String, List<T3DVector>> pair in _LayerPoints)
					{
						ILayer layer = SetLayer(pair.Key);
						PolylineClass points = new PolylineClass(PolylineClassType.Points, layer);
						points.CoordsList.AddRange(pair.Value);
						if (_PointColor.ContainsKey(pair.Key))
						{
							points.DrawingColor = _PointColor[pair.Key];
						}
						_Owner.AddEntity(points, true);
						_Owner.UndoManager.MarkForAddUndo(points);
					}
				}
				else
				{
					foreach (KeyValuePair<String, List<T3DVector>> pair in _LayerPoints)
					{
						ILayer layer = SetLayer(pair.Key);

						foreach (T3DVector p in pair.Value)
						{
							PointClass point = new PointClass(p, layer);
							if (_PointColor.ContainsKey(pair.Key))
							{
								point.DrawingColor = _PointColor[pair.Key];
							}
							_Owner.AddEntity(point, true);
							_Owner.UndoManager.MarkForAddUndo(point);
						}
					}
				}
			}


			/// <summary>
			/// Process the polylines (equivalent to one entity for a bigger dxf file).
			/// </summary>
			/// <param name="processAsGroup"></param>
			private void ProcessPolylines(Boolean processAsGroup)
			{
				if (processAsGroup)
				{
					foreach (KeyValuePair<String, List<EVPolyline>> pair in _LayerLines)
					{
						ILayer layer = SetLayer(pair.Key);
						var poly = new CompositePolyline(layer, pair.Value);
						_Owner.AddEntity(poly, true);
						_Owner.UndoManager.MarkForAddUndo(poly);
					}
				}
				else
				{
					foreach (KeyValuePair<String, List<EVPolyline>> pair in _LayerLines)
					{
						ILayer layerPoint = SetLayer(pair.Key);
						foreach (EVPolyline points in pair.Value)
						{
							PolylineClass poly = new PolylineClass(layerPoint, points);
							_Owner.AddEntity(poly, true);
							_Owner.UndoManager.MarkForAddUndo(poly);
						}
					}
				}
			}


			/// <summary>
			/// Builds a surface for each layer from the collected 3D faces.
			/// </summary>
			private void ProcessSurfaces()
			{
				if (_Faces.Count == 0)
				{
					return;
				}
				// Faces are sorted by layer name so each run of one layer becomes a single surface
				// built from all its face corners.
				_Faces.Sort(T3DFace.DefaultComparer);
				ILayer currentLayer = _Faces[0]._Layer;
				Int32 faceIndex = 0;
				List<T3DVector> points = new List<T3DVector>();
				while (faceIndex < _Faces.Count)
				{
					if (currentLayer == _Faces[faceIndex]._Layer)
					{
						points.Add(_Faces[faceIndex]._P1);
						points.Add(_Faces[faceIndex]._P2);
						points.Add(_Faces[faceIndex]._P3);
					}
					faceIndex++;
					// The surface is built when the index passes the last face or the layer
					// changes.
					if (faceIndex == _Faces.Count || currentLayer != _Faces[faceIndex]._Layer)
					{
						SPSurfaceClass surface = new SPSurfaceClass(currentLayer);
						surface.Delaunay = new EVDelaunay(points, true);
						_Owner.AddEntity(surface, true);
						_Owner.UndoManager.MarkForAddUndo(surface);
						_NewEntities++;
						_NewPoints += surface.Delaunay.NumPoints;
						if (faceIndex < _Faces.Count)
						{
							currentLayer = _Faces[faceIndex]._Layer;
						}
						points.Clear();
					}
				}
			}


			#endregion

			#region Private Members

			/// <summary>
			/// private data variables
			/// </summary>
			private BaseEntityOwner _Owner;
			private StreamReader _Reader;
			private List<TBlock> _Blocks = new List<TBlock>();
			private List<TTable> _Tables = new List<TTable>();
			private List<T3DFace> _Faces = new List<T3DFace>();
			private Dictionary<String, EVDxfHelper.DXFLayerDef> _LayerTable = new Dictionary<String, EVDxfHelper.DXFLayerDef>();
			private Dictionary<String, List<T3DVector>> _LayerPoints = new Dictionary<String, List<T3DVector>>();
			private Dictionary<String, Color> _PointColor = new Dictionary<String, Color>();
			private Dictionary<String, List<EVPolyline>> _LayerLines = new Dictionary<String, List<EVPolyline>>();

			private String Value = "";				         // keeps track of the group value to read.    
			private Double _BaseX = 0.0;             // Base X ordinate for entities
			private Double _BaseY = 0.0;             // Base Y ordinate for entities
			private Double _BaseZ = 0.0;             // Base Z ordinate for entities
			private Int32 igroup = 0;			             // keeps track of the group codes.
			private Int32 iblock = 0;			             // keeps track of the block items.   
			private Int32 blockIndex = 0;                    // Index into groups at current block index
			private String LastBlockValue = "";	     // keeps track of the last block value.
			private ILayer entityLayer;                      // The current layer

			public Int32 _NewLayers = 0;
			public Int32 _NewPoints = 0;
			public Int32 _NewEntities = 0;

			Double AngleBase = 0.0;
			Boolean AngleDirectionCCW = true;                // 0 = CCW, 1 = CW
			private Boolean AddPointAtBlock = true;
			public DxfPointFilter _PointFilter;
			private Double _ScaleFactor = 1.0;
			
			#endregion

			#region Constructors / Destructor

			/// <summary>
			/// Constructor for the DXFReader class.
			/// </summary>
			/// <param name="reader"></param>
			/// <param name="owner"></param>
			/// <param name="scaleFactor"></param>
			public DXFReader(StreamReader reader, BaseEntityOwner owner, Double scaleFactor = 1.0)
			{
				_Reader = reader;
				_Owner = owner;
				// The full-blocks setting turns off the marker point added at each block
				// insertion.
				AddPointAtBlock = !AppUtils.UserData.asBool("General/FullDXFBlocks", false);
				_ScaleFactor = scaleFactor;
			}

			#endregion

			#region Read DXF File

			/// <summary>
			/// This loads the DXF file into the layers in the tree view for this project.
			/// This differs, because it will read the drawing even if it was not
			/// originally created in EV.
			/// 
			/// The general group format is:
			///    Group code
			///    Group value.
			///    
			/// Both the code and value are one per line (expect for exteded groups (which are not dealt with here))    
			/// </summary>
			public void ReadDXF()
			{
				_BaseX = 0.0;
				_BaseY = 0.0;
				_BaseZ = 0.0;
				iblock = -1;
				blockIndex = 0;

				try
				{
					do
					{
						GetDXFGroup(out igroup, out Value);
						if (igroup == 0 && Value == "EOF")
						{
							// Done!
							break;
						}
						if (igroup == 2 && Value == "HEADER")
						{
							ProcessHeader();
						}
						if (igroup == 2 && Value == "BLOCKS")
						{
							ProcessBlocks();
						}
						if (igroup == 2 && Value == "TABLES")
						{
							ProcessTables();
						}
						if (igroup == 2 && Value == "ENTITIES")
						{
							ProcessEntities();
							// Reading stops after ENTITIES, so sections that come later are
							// ignored.
							break;
						}
					}
					while (true);

					// The scan stops once a layer exceeds 1000 points, since only crossing the
					// threshold matters.
					Int32 maxPointsPerLayer = 0;
					foreach (KeyValuePair<String, List<T3DVector>> pair in _LayerPoints)
					{
						maxPointsPerLayer = Math.Max(maxPointsPerLayer, pair.Value.Count);
						if (maxPointsPerLayer > 1000)
						{
							break;
						}
					}
					Boolean processPointsAsGroup = false;
					// More than 1000 points on a single layer asks whether to merge them into one
					// point cloud per layer.
					if (maxPointsPerLayer > 1000)
					{
						if ((MessageBoxEnh.Show(AppUtils.MainForm, Properties.StrResources.stDXFReadManyPoints, Properties.StrResources.stConfirmation,
							null, MessageBoxIcon.Warning,
							new MessageBoxEnhButton[] { new MessageBoxEnhButton(Properties.StrResources.stDXFCreatePointCloud, 1, Properties.StrResources.stDXFCreatePointCloudHint, true, false),
							new MessageBoxEnhButton(Properties.StrResources.stDXFDontCreatePointCloud, 2, Properties.StrResources.stDXFDontCreatePointCloudHint, false, true) }) == 1))
						{
							processPointsAsGroup = true;
						}
					}
					ProcessPoints(processPointsAsGroup);
					maxPointsPerLayer = 0;
					foreach (KeyValuePair<String, List<EVPolyline>> pair in _LayerLines)
					{
						maxPointsPerLayer = Math.Max(maxPointsPerLayer, pair.Value.Count);
					}
					Boolean processLinesAsGroup = false;
					// More than 500 polylines on a single layer asks whether to merge each layer
					// into a composite polyline.
					if (maxPointsPerLayer > 500)
					{
						if ((MessageBoxEnh.Show(AppUtils.MainForm, Properties.StrResources.stDXFReadManyPolylines, Properties.StrResources.stConfirmation,
							null, MessageBoxIcon.Warning,
							new MessageBoxEnhButton[] { new MessageBoxEnhButton(Properties.StrResources.stDXFCreateCompositePolyline, 1, Properties.StrResources.stDXFCreateCompositePolylineHint, true, false),
							new MessageBoxEnhButton(Properties.StrResources.stDXFDontCreateCompositePolyline, 2, Properties.StrResources.stDXFDontCreateCompositePolylineHint, false, true) }) == 1))
						{
							processLinesAsGroup = true;
						}
					}
					ProcessPolylines(processLinesAsGroup);
				}
				catch (EDXFIOerror error)
				{
					MessageBox.Show(Properties.StrResources.stDXFReadError + error.Message);
				}
			}



			/// <summary>
			/// This loads the DXF file into the layers in the tree view for this project.
			/// This differs, because it will read the drawing even if it was not
			/// originally created in EV.
			/// 
			/// The general group format is:
			///    Group code
			///    Group value.
			///    
			/// Both the code and value are one per line (expect for exteded groups (which are not dealt with here))    
			/// </summary>
			public void ReadDXF(Boolean processPointsAsGroup, Boolean processLinesAsGroup, Action<Int64> progress = null)
			{
				_BaseX = 0.0;
				_BaseY = 0.0;
				_BaseZ = 0.0;
				iblock = -1;
				blockIndex = 0;

				try
				{
					do
					{
						GetDXFGroup(out igroup, out Value);
						if (igroup == 0 && Value == "EOF")
						{
							// Done!
							break;
						}
						if (igroup == 2 && Value == "HEADER")
						{
							ProcessHeader();
						}
						if (igroup == 2 && Value == "BLOCKS")
						{
							ProcessBlocks();
						}
						if (igroup == 2 && Value == "TABLES")
						{
							ProcessTables();
						}
						if (igroup == 2 && Value == "ENTITIES")
						{
							ProcessEntities(progress);
							break;
						}
						// Progress is reported after each top-level group outside ENTITIES.
						progress?.Invoke(_Reader.BaseStream.Position);
					} 
					while (true);

					// Points and polylines are collected during reading and only turned into
					// entities here, after the whole file.
					ProcessPoints(processPointsAsGroup);
					ProcessPolylines(processLinesAsGroup);
				}
				catch (EDXFIOerror error)
				{
					MessageBox.Show(Properties.StrResources.stDXFReadError + error.Message);
				}
			}


			#endregion

			#region Layer Methods

			/// <summary>
			/// Checks whether this layer already exists in the palette.  
			/// If not, adds a new layer description.
			/// Finally, return the layer following the check.
			/// </summary>
			/// <param name="layerName">Name of the layer.</param>
			/// <returns>The layer found, or if not found the newly created layer.</returns>
			private ILayer SetLayer(String layerName)
			{
				//First of all convert the encoded characters in the DXF name to the proper character.
				ILayer layer = _Owner.LayerManager.LayerByName(EVDxfHelper.DecodeSpaces(layerName.Trim()));
				if (layer == null)
				{
					//Since the layer was not found, you want to create a new layer
					Boolean importsGroupExists = (_Owner.LayerManager.GroupByID(101) != null);
					ILayerGroup grp = _Owner.LayerManager.EnsureGroupExists(101, Properties.StrResources.stImportLayerGroupName, 800);
					layer = grp.CreateLayer(0, EVDxfHelper.DecodeSpaces(layerName.Trim()));
					layer.PointStyle = BaseLayer.LayerPointStyle.Cross;
					layer.ShowLabels = false;
					// The counter is incremented before use, so the first new layer takes colour
					// index 1 of the cycle.
					_NewLayers++;
					// The table is looked up by the raw name, while the layer itself uses the
					// trimmed, decoded name.
					if (_LayerTable.TryGetValue(layerName, out EVDxfHelper.DXFLayerDef val))
					{
						layer.LineStyle = val.LineStyle;
						// A white table colour is replaced by the next cycled colour.
						if (val.Color.ToArgb() != Color.White.ToArgb())
						{
							layer.LayerColor = val.Color;
						}
						else
						{
							// cycle through the layer colours
							layer.LayerColor = EVDxfHelper.LAYER_COLORS[_NewLayers % EVDxfHelper.LAYER_COLORS.Length];
						}
						layer.LineWeight = val.LineWeight;
					}
					else
					{
						// cycle through the layer colours
						layer.LayerColor = EVDxfHelper.LAYER_COLORS[_NewLayers % EVDxfHelper.LAYER_COLORS.Length];
					}

					layer.LayerColor = CheckColor(layer.LayerColor);
					layer.Visible = true;
					if (!importsGroupExists)
					{
						layer.Group.Visible = true;
					}
				}
				return layer;
			}

			#endregion

			#region DXF Reading methods

			/// <summary>
			/// Convert the value stored in the DXF text file to a Double removing
			/// any scaling that has occurred by the EV application to the value.
			/// </summary>
			/// <returns>A Double value derived from the property "Value"</returns>
			/// <exception cref="EDXFIOerror">Thrown if the value cannot be parsed to a Double, with the value contained withiun the error1</exception>
			private Double GetUnscaledDouble()
			{
				if (!CalnozaUtils.TryParseDoubleAU(Value, out Double value))
				{
					throw new EDXFIOerror(String.Format(Properties.StrResources.stDXFInvalidNumber, Value));
				}
				return value;
			}

			/// <summary>
			/// Convert the value stored in the DXF text file to a Double with scaling applied.
			/// </summary>
			/// <returns>A Double value derived from the property "Value"</returns>
			/// <exception cref="EDXFIOerror">Thrown if the value cannot be parsed to a Double, with the value contained withiun the error1</exception>
			private Double GetDoubleCoordinate()
			{
				if (!CalnozaUtils.TryParseDoubleAU(Value, out Double value))
				{
					throw new EDXFIOerror(String.Format(Properties.StrResources.stDXFInvalidNumber, Value));
				}
				// Coordinates are multiplied by the scale factor before unit conversion.
				return UnitsMgr.ConvertExternal(value * _ScaleFactor, UnitType.Length);
			}

			/// <summary>
			/// Given the value that has just been read from read the following points from the
			/// text string: groupcode = 10, = X, groupcode = 20 = Y, groupcode 30 = Z.
			/// Then create a point set and append this new point to the points list in the current layer.
			/// </summary>
			private void ProcessPoint()
			{
				Boolean codeXset = false;
				Boolean codeYset = false;
				Boolean codeZset = false;

				Double pointX = 0.0;
				Double pointY = 0.0;
				Double pointZ = 0.0;

				Int32 colorIndex = 256;

				Double offsetX = _BaseX, offsetY = _BaseY, offsetZ = _BaseZ;
				do
				{
					GetDXFGroup(out igroup, out Value);

					// While the pending entity after a replayed block is an INSERT, group 8 is
					// ignored, so block entities stay on the current layer.
					if (igroup == 8 && LastBlockValue != "INSERT")
					{
						entityLayer = SetLayer(Value);
					}
					else if (igroup == 62)
					{
						if (Int32.TryParse(Value, out Int32 colorCodedAsLayerIndex))
						{
							if (colorCodedAsLayerIndex >= 0 && colorCodedAsLayerIndex <= 256)			// ByLayer and ByBlock
							{
								colorIndex = colorCodedAsLayerIndex;
							}
						}
					}
					else if (igroup == 10)
					{
						pointX = GetDoubleCoordinate();
						codeXset = true;
					}
					else if (igroup == 20)
					{
						pointY = GetDoubleCoordinate();
						codeYset = true;
					}
					else if (igroup == 30 || igroup == 38)
					{
						pointZ = GetDoubleCoordinate();
						codeZset = true;
					}

				}
				while (igroup != 0);

				if ((entityLayer != null) && codeXset && codeYset && codeZset)
				{
					var point = new T3DVector(pointX + offsetX, pointY + offsetY, pointZ + offsetZ);

					// Points rejected by the filter are not counted.
					if ((_PointFilter == null) || _PointFilter(point))
					{
						if (!_LayerPoints.ContainsKey(entityLayer.Name))
						{
							_LayerPoints.Add(entityLayer.Name, new List<T3DVector>());
						}
						// A point layer takes the colour of the first point seen on it. Later
						// points do not change it.
						if (!_PointColor.ContainsKey(entityLayer.Name))
						{
							// The modulo keeps index 256 inside the table.
							var backGroundColor = EVDxfHelper.ACI[colorIndex % EVDxfHelper.ACI.Length];
							_PointColor.Add(entityLayer.Name, CheckColor(backGroundColor));
						}

						_LayerPoints[entityLayer.Name].Add(point);
						_NewEntities++;
						_NewPoints++;
					}
				}
			}

			/// <summary>
			/// Given the value that has just been read from read the following circle from the
			/// text string: groupcode = 10, = X, groupcode = 20 = Y, groupcode 30 = Z, group 40 = radius.
			/// With a circle there is only one point, which will be drawn exactly.
			/// </summary>
			private void ProcessCircle()
			{
				Double pointX = 0.0;
				Double pointY = 0.0;
				Double pointZ = 0.0;
				Double RadZ = 1.0;
				Double RadX = 0.0;
				Double RadY = 0.0;
				Double radius = 0.0;

				Int32 colorIndex = 256;

				Double offsetX = _BaseX, offsetY = _BaseY, offsetZ = _BaseZ;
				Set<CodesToRead> codes = new Set<CodesToRead>();

				do
				{
					GetDXFGroup(out igroup, out Value);

					if (igroup == 8 && LastBlockValue != "INSERT")
					{
						entityLayer = SetLayer(Value);
					}
					else if (igroup == 62)
					{
						if (Int32.TryParse(Value, out Int32 colorCodedAsLayerIndex))
						{
							if (colorCodedAsLayerIndex >= 0 && colorCodedAsLayerIndex <= 256)			// ByLayer and ByBlock
							{
								colorIndex = colorCodedAsLayerIndex;
							}
						}
					}
					else if (igroup == 10)
					{
						pointX = GetDoubleCoordinate();
						codes.Add(CodesToRead.Xcode);
					}
					else if (igroup == 20)
					{
						pointY = GetDoubleCoordinate();
						codes.Add(CodesToRead.Ycode);
					}
					else if (igroup == 30 || igroup == 38)
					{
						pointZ = GetDoubleCoordinate();
						codes.Add(CodesToRead.Zcode);
					}
					else if (igroup == 40)
					{
						radius = GetDoubleCoordinate();
						codes.Add(CodesToRead.Rcode);
					}
					else if (igroup == 210)         // normal X
					{
						RadX = GetUnscaledDouble();
					}
					else if (igroup == 220)      // normal Y
					{
						RadY = GetUnscaledDouble();
					}
					else if (igroup == 230)   // normal Z
					{
						RadZ = GetUnscaledDouble();
					}

				}
				while (igroup != 0);

				//EV only here...
				if ((entityLayer != null) && codes.Contains(CodesToRead.Xcode) && codes.Contains(CodesToRead.Ycode) && codes.Contains(CodesToRead.Zcode) && codes.Contains(CodesToRead.Rcode))
				{
					// Normals come from GetUnscaledDouble, so they are not affected by the scale
					// factor. The radius goes through coordinate scaling like the centre.
					var circle = new CircleClass(new T3DVector(pointX, pointY, pointZ), new T3DVector(RadX, RadY, RadZ).Normalized(), Math.Max(radius, 0.1), entityLayer);
					// now rotate to arbitrary x,y plane
					if (Math.Abs(RadX) > 0.0001 || Math.Abs(RadY) > 0.0001)
					{
						var arbitraryNormal = new T3DVector(RadX, RadY, RadZ);
						var aMatrix = EVDxfHelper.CalcArbitraryAxes(arbitraryNormal);
						// transform back to that point
						aMatrix.ApplyTo(circle.Coords);
					}
					//' and then to actual dwg coords
					circle.Coords.AddOffset(offsetX, offsetY, offsetZ);
					circle.UpdateLocation();

					// A colour of 256 means by layer and leaves the layer colour in effect.
					// Indices 0 to 255 index the ACI table.
					if (colorIndex != 256 && colorIndex >= 0)
					{
						circle.DrawingColor = CheckColor(EVDxfHelper.ACI[colorIndex]);
					}
					_Owner.AddEntity(circle, true);
					_Owner.UndoManager.MarkForAddUndo(circle);
					_NewEntities++;
					_NewPoints++;
				}
			}

			/// <summary>
			/// Given the value that has just been read from read the following ark attributes from the
			/// text string: groupcode = 10, = X, groupcode = 20 = Y, groupcode 30 = Z, group 50 = start angle,
			///              group 51 = end angle.
			/// With an acr there is only one point, so it is drawn as a circle with start and end angles.
			/// </summary>
			private void ProcessArc()
			{
				Double pointX = 0.0;
				Double pointY = 0.0;
				Double pointZ = 0.0;
				Double RadZ = 1.0;
				Double RadX = 0.0;
				Double RadY = 0.0;
				Double radius = 0.0;
				Double StartAngle = 0.0;
				Double EndAngle = 0.0;

				Int32 colorIndex = 256;

				Double offsetX = _BaseX, offsetY = _BaseY, offsetZ = _BaseZ;
				Set<CodesToRead> codes = new Set<CodesToRead>();
				do
				{
					GetDXFGroup(out igroup, out Value);

					if (igroup == 8 && LastBlockValue != "INSERT")
					{
						entityLayer = SetLayer(Value);
					}
					else if (igroup == 62)
					{
						if (Int32.TryParse(Value, out Int32 colorCodedAsLayerIndex))
						{
							if (colorCodedAsLayerIndex >= 0 && colorCodedAsLayerIndex <= 256)			// ByLayer and ByBlock
							{
								colorIndex = colorCodedAsLayerIndex;
							}
						}
					}
					else if (igroup == 10)
					{
						pointX = GetDoubleCoordinate();
						codes.Add(CodesToRead.Xcode);
					}
					else if (igroup == 20)
					{
						pointY = GetDoubleCoordinate();
						codes.Add(CodesToRead.Ycode);
					}
					else if (igroup == 30 || igroup == 38)
					{
						pointZ = GetDoubleCoordinate();
						codes.Add(CodesToRead.Zcode);
					}
					else if (igroup == 40)
					{
						radius = GetDoubleCoordinate();
						codes.Add(CodesToRead.Rcode);
					}
					else if (igroup == 50)
					{
						StartAngle = GetUnscaledDouble();
						// Start and end angles mark Rcode too, so an arc is accepted once any of
						// radius, start or end angle is present.
						codes.Add(CodesToRead.Rcode);
					}
					else if (igroup == 51)
					{
						EndAngle = GetUnscaledDouble();
						codes.Add(CodesToRead.Rcode);
					}
					else if (igroup == 210)         // normal X
					{
						RadX = GetUnscaledDouble();
					}
					else if (igroup == 220)      // normal Y
					{
						RadY = GetUnscaledDouble();
					}
					else if (igroup == 230) // normal Z
					{
						RadZ = GetUnscaledDouble();
					}

				}
				while (igroup != 0);

				//EV only here...
				if ((entityLayer != null) && codes.Contains(CodesToRead.Xcode) && codes.Contains(CodesToRead.Ycode) && codes.Contains(CodesToRead.Zcode) && codes.Contains(CodesToRead.Rcode))
				{
					Double startAngleInRadians, endAngleInRadians;
					if (AngleDirectionCCW)
					{
						startAngleInRadians = AngleBase + StartAngle;
						endAngleInRadians = AngleBase + EndAngle;
					}
					else
					{
						// With clockwise angles the ends are swapped and mirrored so the arc still
						// runs counter-clockwise. For example, base 0 with start 30 and end 90
						// gives -90 to -30.
						startAngleInRadians = AngleBase - EndAngle;
						endAngleInRadians = AngleBase - StartAngle;
					}
					// The radius is raised to at least 0.1.
					var circle = new CircleClass(new T3DVector(pointX, pointY, pointZ), new T3DVector(RadX, RadY, RadZ).Normalized(), Math.Max(radius, 0.1), entityLayer,
						UnitsMgr.ConvertExternal(startAngleInRadians, UnitType.Angle), UnitsMgr.ConvertExternal(endAngleInRadians, UnitType.Angle));

					// now rotate to arbitrary x,y plane
					if (Math.Abs(RadX) > 0.0001 || Math.Abs(RadY) > 0.0001)
					{
						var arbitraryNormal = new T3DVector(RadX, RadY, RadZ);
						var aMatrix = EVDxfHelper.CalcArbitraryAxes(arbitraryNormal);
						// transform back to that point
						aMatrix.ApplyTo(circle.Coords);
					}
					//' and then to actual dwg coords
					circle.Coords.AddOffset(offsetX, offsetY, offsetZ);
					circle.UpdateLocation();

					if (colorIndex != 256 && colorIndex >= 0)
					{
						circle.DrawingColor = CheckColor(EVDxfHelper.ACI[colorIndex]);
					}
					_Owner.AddEntity(circle, true);
					_Owner.UndoManager.MarkForAddUndo(circle);
					_NewEntities++;
					_NewPoints++;
				}
			}

			/// <summary>
			/// Given the value that has just been read from read the following line from the
			/// text string: 
			///		pair one: groupcode = 10, = X, groupcode = 20 = Y. 
			///		pair two: groupcode = 11, = X1, groupcode = 21 = Y1.
			///	    Group 30 and 31 define the 3 dimensional assignment of the 3rd value,
			///     both points can be ignored as the viewpoint is not lost in De enterprise.
			/// </summary>
			private void ProcessLine()
			{
				Double ptSrtX = 0.0;      // variables hold the line points
				Double ptSrtY = 0.0;
				Double ptSrtZ = 0.0;
				Double ptEndX = 0.0;
				Double ptEndY = 0.0;
				Double ptEndZ = 0.0;

				Double offsetX = _BaseX, offsetY = _BaseY, offsetZ = _BaseZ;

				Int32 colorIndex = 256;
				Set<CodesToRead> codes = new Set<CodesToRead>();
				do
				{
					GetDXFGroup(out igroup, out Value);

					if (igroup == 8 && LastBlockValue != "INSERT")
					{
						entityLayer = SetLayer(Value);
					}
					else if (igroup == 62)
					{
						if (Int32.TryParse(Value, out Int32 colorCodedAsLayerIndex))
						{
							if (colorCodedAsLayerIndex >= 0 && colorCodedAsLayerIndex <= 256)			// ByLayer and ByBlock
							{
								colorIndex = colorCodedAsLayerIndex;
							}
						}
					}
					else if (igroup == 10)
					{
						ptSrtX = GetDoubleCoordinate();
						codes.Add(CodesToRead.Xcode);
					}
					else if (igroup == 20)
					{
						ptSrtY = GetDoubleCoordinate();
						codes.Add(CodesToRead.Ycode);
					}
					else if (igroup == 30 || igroup == 38)
					{
						ptSrtZ = GetDoubleCoordinate();
						codes.Add(CodesToRead.Zcode);
					}
					else if (igroup == 11)
					{
						ptEndX = GetDoubleCoordinate();
						codes.Add(CodesToRead.X1code);
					}
					else if (igroup == 21)
					{
						ptEndY = GetDoubleCoordinate();
						codes.Add(CodesToRead.Y1code);
					}
					else if (igroup == 31)
					{
						ptEndZ = GetDoubleCoordinate();
						codes.Add(CodesToRead.Z1code);
					}
				}
				while (igroup != 0);

				if ((entityLayer != null) && codes.Contains(CodesToRead.Xcode) && codes.Contains(CodesToRead.Ycode) && codes.Contains(CodesToRead.Zcode) && codes.Contains(CodesToRead.X1code) && codes.Contains(CodesToRead.Y1code) && codes.Contains(CodesToRead.Z1code))
				{
					var poly = new EVPolyline(new T3DVector(ptSrtX + offsetX, ptSrtY + offsetY, ptSrtZ + offsetZ), new T3DVector(ptEndX + offsetX, ptEndY + offsetY, ptEndZ + offsetZ));
					if (colorIndex != 256)
					{
						poly.DrawingColor = CheckColor(EVDxfHelper.ACI[colorIndex]);
					}

					if (!_LayerLines.ContainsKey(entityLayer.Name))
					{
						_LayerLines.Add(entityLayer.Name, new List<EVPolyline>());
					}
					_LayerLines[entityLayer.Name].Add(poly);
					_NewEntities++;
					_NewPoints += 2;
				}
			}

			/// <summary>
			/// Given the value that has just been read from read the polylines for both
			/// polyline (3D) and Light weight polyline (2D) polylines.  3D only looks for
			/// bottom level X and Y both requied to be defined, Special case for polyface meshes.
			/// 
			/// Note for a polyline the start of a polyline section is:
			///         0
			///         POLYLINE
			///      Followed by a number of the
			///         0
			///         VERTEX
			///      Lines for each point in the polyLine until the group
			///         0
			///         SEQEND is encountered.
			///      This signals the end of the polyline.
			/// 
			/// Note for a light weight polyline the start of a polyline section of the dxf file
			/// is:
			///         0
			///         LWPOLYLINE
			///      Followed by the group
			///         90
			///      The number of points making up the LWPOLYLINE, then
			/// </summary>
			private void ProcessPolyLine()
			{
				Double pointX = 0.0;
				Double pointY = 0.0;
				Double pointZ = 0.0;
				Double RadZ = 1.0;
				Double RadX = 0.0;
				Double RadY = 0.0;
				Int32 flagValue = 0;
				Int32 flagValue2 = 0;
				Int32 flagValue3 = 0;
				Boolean flagZero = true;
				Int32 colorIndex = 256;
				Boolean isPolyfaceMesh = false;
				Boolean isClosed = false;

				Set<CodesToRead> codes = new Set<CodesToRead>();

				do
				{
					GetDXFGroup(out igroup, out Value);

					if (igroup == 8 && LastBlockValue != "INSERT")
					{
						entityLayer = SetLayer(Value);
					}
					else if (igroup == 62)
					{
						if (Int32.TryParse(Value, out Int32 colorCodedAsLayerIndex))
						{
							if (colorCodedAsLayerIndex >= 0 && colorCodedAsLayerIndex <= 256)			// ByLayer and ByBlock
							{
								colorIndex = colorCodedAsLayerIndex;
							}
						}
					}
					else if (igroup == 70)
					{
						if (!Int32.TryParse(Value, out flagValue))
						{
							throw new EDXFIOerror(String.Format(Properties.StrResources.stDXFInvalidNumber, Value));
						}
						isClosed = ((flagValue & 1) == 1);
						// Only an exact flag of 8 skips the arbitrary-axis transform below, and
						// only an exact 64 selects the polyface mesh path. Combined flag values do
						// not.
						if (flagValue == 8)
						{
							flagZero = false;
						}
						if (flagValue == 64)
						{
							isPolyfaceMesh = true;
						}
					}
					else if (igroup == 71)
					{
						if (!Int32.TryParse(Value, out flagValue2))
						{
							throw new EDXFIOerror(String.Format(Properties.StrResources.stDXFInvalidNumber, Value));
						}
					}
					else if (igroup == 72)
					{
						if (!Int32.TryParse(Value, out flagValue3))
						{
							throw new EDXFIOerror(String.Format(Properties.StrResources.stDXFInvalidNumber, Value));
						}
					}
					// for a 3DPolyline then the bottom level is the z coordinate at this point
					else if (igroup == 38 || igroup == 30)
					{
						pointZ = GetDoubleCoordinate();
						codes.Add(CodesToRead.Zcode);
					}
					else if (igroup == 210)         // normal X
					{
						RadX = GetUnscaledDouble();
					}
					else if (igroup == 220)      // normal Y
					{
						RadY = GetUnscaledDouble();
					}
					else if (igroup == 230) // normal Z
					{
						RadZ = GetUnscaledDouble();
					}

				}
				while (igroup != 0);

				// Flag that we are expecting a set of VERTEX's or a VERTEXES...
				EVPolyline newPoly = null;
				List<T3DVector> polyMesh = null;
				List<EVMeshTriRef> polyMeshRefs = null;
				if (isPolyfaceMesh)
				{
					polyMesh = new List<T3DVector>();
					polyMeshRefs = new List<EVMeshTriRef>();
				}
				else
				{
					newPoly = new EVPolyline(isClosed);
				}
				// Now decoding sets of points
				do
				{
					if (Value == "VERTEX")
					{
						// X and Y are cleared for each vertex so a vertex missing them is not
						// added with the previous values. Z is kept from the header elevation.
						codes.Remove(CodesToRead.Xcode);
						codes.Remove(CodesToRead.Ycode);
						Boolean pointInFace = false;
						Int32 face_index1 = 0, face_index2 = 0, face_index3 = 0, face_index4 = 0;
						// Gather the point data
						do
						{
							GetDXFGroup(out igroup, out Value);

							if (igroup == 10)
							{
								pointX = GetDoubleCoordinate();
								codes.Add(CodesToRead.Xcode);
							}
							else if (igroup == 20)
							{
								pointY = GetDoubleCoordinate();
								codes.Add(CodesToRead.Ycode);
							}
							else if (igroup == 30 || igroup == 38)
							{
								pointZ = GetDoubleCoordinate();
								codes.Add(CodesToRead.Zcode);
							}
							else if (igroup == 70)
							{
								if (!Int32.TryParse(Value, out flagValue))
								{
									throw new EDXFIOerror(String.Format(Properties.StrResources.stDXFInvalidNumber, Value));
								}
								// A vertex with bit 128 set and bit 64 clear is a face record
								// holding indices, not a coordinate.
								pointInFace = ((flagValue & 192) == 128);
							}
							else if (igroup == 71)
							{
								if (!Int32.TryParse(Value, out face_index1))
								{
									throw new EDXFIOerror(String.Format(Properties.StrResources.stDXFInvalidNumber, Value));
								}
							}
							else if (igroup == 72)
							{
								if (!Int32.TryParse(Value, out face_index2))
								{
									throw new EDXFIOerror(String.Format(Properties.StrResources.stDXFInvalidNumber, Value));
								}
							}
							else if (igroup == 73)
							{
								if (!Int32.TryParse(Value, out face_index3))
								{
									throw new EDXFIOerror(String.Format(Properties.StrResources.stDXFInvalidNumber, Value));
								}
							}
							else if (igroup == 74)
							{
								if (!Int32.TryParse(Value, out face_index4))
								{
									throw new EDXFIOerror(String.Format(Properties.StrResources.stDXFInvalidNumber, Value));
								}
							}

						}
						while (igroup != 0);

						if (newPoly != null)
						{
							if (codes.Contains(CodesToRead.Xcode) && codes.Contains(CodesToRead.Ycode) && codes.Contains(CodesToRead.Zcode))
							{
								newPoly.CoordsList.Add(new T3DVector(pointX, pointY, pointZ));
								_NewPoints++;
							}
						}
						else if (polyMesh != null)
						{
							if (pointInFace)                // finished collecting the face indexes
							{
								// Face indices are one-based and must refer to vertices already
								// read. Zero or negative values fail this check.
								if (face_index1 > 0 && face_index2 > 0 && face_index3 > 0 &&
									face_index1 <= polyMesh.Count && face_index2 <= polyMesh.Count && face_index3 <= polyMesh.Count)
								{
									polyMeshRefs.Add(new EVMeshTriRef(face_index1 - 1, face_index2 - 1, face_index3 - 1));
									// A fourth index different from the first makes a quad, split
									// into triangles (1,2,3) and (1,3,4). For indices 5,6,7,8 this
									// stores zero-based triangles (4,5,6) and (4,6,7).
									if ((face_index1 != face_index4) && (face_index4 > 0) && (face_index4 <= polyMesh.Count))
									{
										polyMeshRefs.Add(new EVMeshTriRef(face_index1 - 1, face_index3 - 1, face_index4 - 1));
									}
								}
							}
							else
							{
								if (codes.Contains(CodesToRead.Xcode) && codes.Contains(CodesToRead.Ycode) && codes.Contains(CodesToRead.Zcode))
								{
									polyMesh.Add(new T3DVector(pointX + _BaseX, pointY + _BaseY, pointZ + _BaseZ));
									_NewPoints++;
								}
							}
						}
					}
					else
					{
						GetDXFGroup(out igroup, out Value);
					}
				}
				while (!(igroup == 0 && Value == "SEQEND"));

				if ((entityLayer != null))
				{
					if (newPoly != null)
					{
						if (newPoly.CoordsList.Count > 0)
						{
							// The arbitrary-axis transform is applied even for the default normal
							// (0,0,1), unlike the other entities, which skip it when X and Y of
							// the normal are near zero.
							if (flagZero)
							{
								var v = new T3DVector(RadX, RadY, RadZ);
								var aMatrix = EVDxfHelper.CalcArbitraryAxes(v);
								foreach (var coords in newPoly.CoordsList)
								{
									aMatrix.ApplyTo(coords);
								}
							}
							//And add the offset coordinates.

							foreach (var coords in newPoly.CoordsList)
							{
								coords.AddOffset(_BaseX, _BaseY, _BaseZ);
							}

							if (colorIndex != 256)
							{
								newPoly.DrawingColor = CheckColor(EVDxfHelper.ACI[colorIndex]);
							}
							_NewEntities++;
							if (!_LayerLines.ContainsKey(entityLayer.Name))
							{
								_LayerLines.Add(entityLayer.Name, new List<EVPolyline>());
							}
							_LayerLines[entityLayer.Name].Add(newPoly);
						}
					}
					else if (polyMesh != null)
					{
						if (polyMesh.Count > 0)
						{
							EVConnectedMesh aMesh = new EVConnectedMesh(polyMesh, polyMeshRefs);
							aMesh.Layer = entityLayer;
							_NewEntities++;
							_Owner.AddEntity(aMesh, true);
							_Owner.UndoManager.MarkForAddUndo(aMesh);
						}
					}
				}
				// After SEQEND, igroup would otherwise be 0, and ProcessEntities would treat
				// SEQEND as the next entity name without reading on.
				igroup = -1;				// stop igroup value remaining set to zero which could effect other code
			}

			/// <summary>
			/// Handle an LWPolyline.
			/// 
			/// x and y use the offset + base offset.  
			/// </summary>
			private void ProcessLWPolyLine()
			{
				Double pointX = 0.0;
				Double pointY = 0.0;
				Double pointZ = 0.0;
				Double RadZ = 1.0;
				Double RadX = 0.0;
				Double RadY = 0.0;
				Boolean createPolyline = false;
				EVPolyline poly = null;
				Boolean skipPoints = false;
				Int32 colorIndex = 256;

				Double offsetX = _BaseX, offsetY = _BaseY, offsetZ = _BaseZ;
				Set<CodesToRead> codes = new Set<CodesToRead>();

				do
				{
					GetDXFGroup(out igroup, out Value);

					if (igroup == 8 && LastBlockValue != "INSERT")
					{
						entityLayer = SetLayer(Value);
					}
					else if (igroup == 62)
					{
						if (Int32.TryParse(Value, out Int32 layerColor))
						{
							if (layerColor >= 0 && layerColor <= 256)			// ByLayer and ByBlock
							{
								colorIndex = layerColor;
							}
						}
					}
					else if (igroup == 70)
					{
						if (!Int32.TryParse(Value, out Int32 flagValue))
						{
							throw new EDXFIOerror(String.Format(Properties.StrResources.stDXFInvalidNumber, Value));
						}
						// Bit 1 of the flags marks the lightweight polyline as closed. It is
						// passed to the polyline constructor.
						skipPoints = ((flagValue & 1) == 1);
					}
					else if (igroup == 90)
					{
						if (!Int32.TryParse(Value, out Int32 flagValue))
						{
							throw new EDXFIOerror(String.Format(Properties.StrResources.stDXFInvalidNumber, Value));
						}
					}
					else if (igroup == 38 || igroup == 30)
					{
						pointZ = GetDoubleCoordinate();
						codes.Add(CodesToRead.Zcode);
					}

					else if (igroup == 10 || igroup == 20)
					{
						if (!createPolyline)
						{
							// The polyline is created on the first coordinate, so the closed flag
							// has to appear before any vertex to take effect.
							poly = new EVPolyline(skipPoints);
							createPolyline = true;
						}
						if (igroup == 10)
						{
							pointX = GetDoubleCoordinate();
						}
						else if (igroup == 20)
						{
							// A vertex is added on each group 20, using the most recent group 10 X
							// and the current elevation. The file must therefore give 10 before
							// 20.
							pointY = GetDoubleCoordinate();
							poly.CoordsList.Add(new T3DVector(pointX, pointY, pointZ));
							_NewPoints++;
						}
					}
					else if (igroup == 210)         // normal X
					{
						RadX = GetUnscaledDouble();
					}
					else if (igroup == 220)      // normal Y
					{
						RadY = GetUnscaledDouble();
					}
					else if (igroup == 230)
					{
						RadZ = GetUnscaledDouble();
					}
				}
				while (igroup != 0);

				if ((entityLayer != null) && (poly != null) && (poly.CoordsList.Count > 0))
				{
					// now rotate to arbitrary x,y plane
					if (Math.Abs(RadX) > 0.0001 || Math.Abs(RadY) > 0.0001)
					{
						var arbitraryNormal = new T3DVector(RadX, RadY, RadZ);
						var aMatrix = EVDxfHelper.CalcArbitraryAxes(arbitraryNormal);
						// transform back to that point
						foreach (var coords in poly.CoordsList)
						{
							aMatrix.ApplyTo(coords);
						}
					}
					foreach (var coords in poly.CoordsList)
					{
						coords.AddOffset(offsetX, offsetY, offsetZ);
					}
					if (colorIndex != 256)
					{
						poly.DrawingColor = CheckColor(EVDxfHelper.ACI[colorIndex]);
					}
					_NewEntities++;
					if (!_LayerLines.ContainsKey(entityLayer.Name))
					{
						_LayerLines.Add(entityLayer.Name, new List<EVPolyline>());
					}
					_LayerLines[entityLayer.Name].Add(poly);
				}
			}

			/// <summary>
			/// Given the value that has just been read in this group structure, assume its a text group.
			///        pair one: groupcode = 10, =X, groupcode 20 = Y, 30 = Z.
			///        code 1 = actual text.
			///        code 40 = "height of text"
			///        code 50 = "rotation angle in degrees.
			///     all that happens here is that the text is parsed for graphic markup language (MTEXT)
			///     and then added to the drawing as a point with a string.
			/// </summary>
			private void ProcessText()
			{
				Double pointX = 0.0;
				Double pointY = 0.0;
				Double pointZ = 0.0;
				Double RadZ = 1.0;
				Double RadX = 0.0;
				Double RadY = 0.0;
				Double textSize = 4;
				String text = "";
				Double RotationAngle = 0.0;
				Int32 colorIndex = 256;
				Double offsetX = _BaseX, offsetY = _BaseY, offsetZ = _BaseZ;
				Set<CodesToRead> codes = new Set<CodesToRead>();
				do
				{
					GetDXFGroup(out igroup, out Value);

					if (igroup == 1)
					{          // decode the text
						text = Value;
						// The result of Add is assigned here, like the other calls that add
						// to a code set.
						codes = codes.Add(CodesToRead.TextCode);
					}
					else if (igroup == 8 && LastBlockValue != "INSERT")
					{
						entityLayer = SetLayer(Value);
					}
					else if (igroup == 62)
					{
						if (Int32.TryParse(Value, out Int32 colorCodedAsLayerIndex))
						{
							if (colorCodedAsLayerIndex >= 0 && colorCodedAsLayerIndex <= 256)			// ByLayer and ByBlock
							{
								colorIndex = colorCodedAsLayerIndex;
							}
						}
					}
					else if (igroup == 10)
					{
						pointX = GetDoubleCoordinate();
						codes.Add(CodesToRead.Xcode);
					}
					else if (igroup == 20)
					{
						pointY = GetDoubleCoordinate();
						codes.Add(CodesToRead.Ycode);
					}
					else if (igroup == 30 || igroup == 38)
					{
						pointZ = GetDoubleCoordinate();
						codes.Add(CodesToRead.Zcode);
					}
					else if (igroup == 40)
					{
						// The text height is clamped to at least 0.1. It stays 4 when code 40 is
						// absent.
						textSize = Math.Max(GetDoubleCoordinate(), 0.1);
					}
					else if (igroup == 50)
					{
						RotationAngle = GetUnscaledDouble();
					}
					else if (igroup == 210)         // normal X
					{
						RadX = GetUnscaledDouble();
					}
					else if (igroup == 220)      // normal Y
					{
						RadY = GetUnscaledDouble();
					}
					else if (igroup == 230)      // normal Z
					{
						RadZ = GetUnscaledDouble();
					}
				}
				while (igroup != 0);

				//EV only here...
				if ((entityLayer != null) && codes.Contains(CodesToRead.Xcode) && codes.Contains(CodesToRead.Ycode) && codes.Contains(CodesToRead.Zcode) && codes.Contains(CodesToRead.TextCode))
				{
					var newText = new TextClass();
					newText.Coords.AssignValues(pointX, pointY, pointZ);

					// now rotate to arbitrary x,y plane
					if (Math.Abs(RadX) > 0.0001 || Math.Abs(RadY) > 0.0001)
					{
						var arbitraryNormal = new T3DVector(RadX, RadY, RadZ);
						var aMatrix = EVDxfHelper.CalcArbitraryAxes(arbitraryNormal);
						aMatrix.ApplyTo(newText.Coords);
					}
					//And the offset coordinates.
					newText.Coords.AddOffset(offsetX, offsetY, offsetZ);

					newText.Layer = entityLayer;
					newText.Text = ParseText(text);
					newText.TextSize = textSize;
					newText.Normal = new T3DVector(0.0, 0.0, 1.0);
					Double angleRotation = UnitsMgr.ConvertExternal(RotationAngle, UnitType.Angle);
					// The up vector is the Y axis turned by the rotation angle, so 0 gives
					// (0,1,0).
					newText.UpVector = new T3DVector(Math.Sin(-angleRotation), Math.Cos(-angleRotation), 0.0);
					if (colorIndex != 256)
					{
						newText.DrawingColor = CheckColor(EVDxfHelper.ACI[colorIndex]);
					}
					_Owner.AddEntity(newText, true);
					_Owner.UndoManager.MarkForAddUndo(newText);
					_NewEntities++;
					_NewPoints++;
				}
			}

			/// <summary>
			/// Remove formatting from the text string.
			/// </summary>
			/// <param name="text">Text to handle.</param>
			/// <returns>Derived text.</returns>
			private String ParseText(String text)
			{
				/*
				 * Convert a portion of the MTEXT codes which use \ as an escape indicator
				 * 
				 * ASCII Code	     Description
				 *   \\				  Single backslash character (\)
				 *   \{				  Left brace ({)
				 *   \}				  Right brace (})
				 *   \P				  New paragraph
				 *   \C*				  Text colour
				 *   \F				  Font
				 *   \H*				  Text height, where * is the height
				 *   \W*				  Text width
				 *   \Q*				  Text obliquing angle
				 *   \T*				  Text tracking
				 *   \S...^...			  Stacked text.  For example, \SX\1/2;
				 *
				 * The codes with parameters are terminated by ";" and are removed.
				 * Any other code prefixed by "\" is dropped together with the "\".
				 */
				StringBuilder sb = new StringBuilder();

				for (Int32 ix = 0; ix < text.Length; ix++)
				{
					// A backslash as the last character is kept as plain text.
					if (text[ix] == '\\' && ix < text.Length - 1)
					{
						ix++;
						if (text[ix] == '\\' || text[ix] == '{' || text[ix] == '}')
						{
							sb.Append(text[ix]);
							continue;
						}
						else
						if (text[ix] == 'P')  // Paragraph
						{
							// "\P" becomes a line break, so "A\PB" gives "A", CR LF, "B".
							sb.Append("\r\n");
							continue;
						}	
						else
						// ASCII Code w/params terminated by ";"
						if (text[ix] == 'C' || text[ix] == 'F' || text[ix] == 'H' || text[ix] == 'W' || text[ix] == 'Q' || text[ix] == 'T' || text[ix] == 'S')
						{
							// Parameter codes are skipped up to and including the ";", so
							// "\H2.5;Top" gives "Top". If no ";" follows, the rest of the string
							// is dropped.
							while (ix < text.Length && text[ix] != ';')
							{
								ix++;
							}
							continue;
						}
						else
						{
							continue;
						}
					}
					else
					// anything else prefixed by "\" was dealt with above
					// so remove '{' and '}' chars if standalone
					if (text[ix] != '{' && text[ix] != '}')
					{
						sb.Append(text[ix]);
					}
				}
				return sb.ToString();
			}

			/// <summary>
			/// Processes DXF definitions of 3D faces. Each face is added as a closed polyline
			/// on its layer.
			/// 
			/// In a DXF file the 3D faces are defined by three or four points creating the parimeter of the face (either a 
			/// triangle - 3 points or a quadrilateral (4 points)). These 3 or 4 points are defined as follows in the DXF file:
			///      x,y,z coordinate of the first point, identified by group 10, 20, and 30 respectively
			///      x,y,z coordinate of the second point, identified by group 11, 21, and 31 respectively
			///      x,y,z coordinate of the third point, identified by group 12, 22, and 32 respectively
			///      x,y,z coordinate of the fourth point, identified by group 13, 23, and 33 respectively (if this is triangle 
			///        this fourth point is = the first point).
			/// </summary>
			private void ProcessFaces()
			{
				// variables hold the first point's coordinates.
				Double X = 0.0;
				Double Y = 0.0;
				Double Z = 0.0;
				// variables hold the second point's coordinates.
				Double X2 = 0.0;
				Double Y2 = 0.0;
				Double Z2 = 0.0;
				// variables hold the third point's coordinates.
				Double X3 = 0.0;
				Double Y3 = 0.0;
				Double Z3 = 0.0;
				// variables hold the fourth point's coordinates.
				Double X4 = 0.0;
				Double Y4 = 0.0;
				Double Z4 = 0.0;
				Double offsetX = _BaseX, offsetY = _BaseY, offsetZ = _BaseZ;
				Set<CodesToRead> codes = new Set<CodesToRead>();
				do
				{
					GetDXFGroup(out igroup, out Value);

					if (igroup == 8 && LastBlockValue != "INSERT")
					{
						entityLayer = SetLayer(Value);
					}
					else if (igroup == 10)
					{
						X = GetDoubleCoordinate();
						codes.Add(CodesToRead.Xcode);
					}
					else if (igroup == 20)
					{
						Y = GetDoubleCoordinate();
						codes.Add(CodesToRead.Ycode);
					}
					else if (igroup == 30)
					{
						Z = GetDoubleCoordinate();
						codes.Add(CodesToRead.Zcode);
					}
					else if (igroup == 11)
					{
						X2 = GetDoubleCoordinate();
						codes.Add(CodesToRead.Xcode2);
					}
					else if (igroup == 21)
					{
						Y2 = GetDoubleCoordinate();
						codes.Add(CodesToRead.Ycode2);
					}
					else if (igroup == 31)
					{
						Z2 = GetDoubleCoordinate();
						codes.Add(CodesToRead.Zcode2);
					}
					else if (igroup == 12)
					{
						X3 = GetDoubleCoordinate();
						codes.Add(CodesToRead.Xcode3);
					}
					else if (igroup == 22)
					{
						Y3 = GetDoubleCoordinate();
						codes.Add(CodesToRead.Ycode3);
					}
					else if (igroup == 32)
					{
						Z3 = GetDoubleCoordinate();
						codes.Add(CodesToRead.Zcode3);
					}
					else if (igroup == 13)
					{
						X4 = GetDoubleCoordinate();
						codes.Add(CodesToRead.Xcode4);
					}
					else if (igroup == 23)
					{
						Y4 = GetDoubleCoordinate();
						codes.Add(CodesToRead.Ycode4);
					}
					else if (igroup == 33)
					{
						Z4 = GetDoubleCoordinate();
						codes.Add(CodesToRead.Zcode4);
					}
					else if (igroup == 38)
					{
						// Elevation 38 sets the Z of all four corners at once.
						Z4 = GetDoubleCoordinate();
						Z = Z4;
						Z2 = Z4;
						Z3 = Z4;
						codes.Add(CodesToRead.Zcode);
						codes.Add(CodesToRead.Zcode2);
						codes.Add(CodesToRead.Zcode3);
						codes.Add(CodesToRead.Zcode4);
					}
				}
				while (igroup != 0);

				// If a layer has been assigned and the first three points has been defined add the new entity.
				// Note - so long as the first point of a 3DFACEs is always different to the second and third points
				if ((entityLayer != null) && codes.Contains(CodesToRead.Xcode) && codes.Contains(CodesToRead.Ycode) && codes.Contains(CodesToRead.Zcode) && codes.Contains(CodesToRead.Xcode2) && codes.Contains(CodesToRead.Ycode2) && codes.Contains(CodesToRead.Zcode2) && codes.Contains(CodesToRead.Xcode3) && codes.Contains(CodesToRead.Ycode3) && codes.Contains(CodesToRead.Zcode3))
				{
					// A 3D face is stored as a closed polyline on its layer, not as a surface
					// face.
					EVPolyline poly = new EVPolyline(true);
					poly.CoordsList.Add(new T3DVector(X + offsetX, Y + offsetY, Z + offsetZ));
					poly.CoordsList.Add(new T3DVector(X2 + offsetX, Y2 + offsetY, Z2 + offsetZ));
					poly.CoordsList.Add(new T3DVector(X3 + offsetX, Y3 + offsetY, Z3 + offsetZ));
					// only add the fourth vertex (only if different) making sure that it has at least 3 points (cannot make a polygon matter what)
					if (codes.Contains(CodesToRead.Xcode4) && codes.Contains(CodesToRead.Ycode4) && codes.Contains(CodesToRead.Zcode4))
					{
						// The fourth corner is dropped when it lies within 0.001 of the first on
						// every axis, so triangles stored with a repeated corner stay three-sided.
						if (Math.Abs(X4 - X) > .001 || Math.Abs(Y4 - Y) > .001 || Math.Abs(Z4 - Z) > .001)
						{
							poly.CoordsList.Add(new T3DVector(X4 + offsetX, Y4 + offsetY, Z4 + offsetZ));
						}
					}
					if (!_LayerLines.ContainsKey(entityLayer.Name))
					{
						_LayerLines.Add(entityLayer.Name, new List<EVPolyline>());
					}
					_LayerLines[entityLayer.Name].Add(poly);
					_NewEntities++;
					_NewPoints += poly.CoordsList.Count;
				}
			}

			/// <summary>
			/// Handle the block information: Blockname is never assigned to a layer.
			/// pair one: groupcode = 10, = X, groupcode = 20 = Y, groupcode 30 = Z.
			/// group 2 = block name.
			/// </summary>
			private void ProcessBlock()
			{
				Double pointX = 0.0;
				Double pointY = 0.0;
				Double pointZ = 0.0;
				Double RadZ = 1.0;
				Double RadX = 0.0;
				Double RadY = 0.0;
				Int32 columnAndRowValue = 0;
				Int32 blockIndexValue = -1;
				Set<CodesToRead> codes = new Set<CodesToRead>();
				do
				{
					GetDXFGroup(out igroup, out Value);

					if (igroup == 8)
					{
						entityLayer = SetLayer(Value);
					}
					else if (igroup == 2)
					{
						// Array
						for (Int32 i = 0; i < _Blocks.Count; i++)
						{
							// Value is compared with a block name only for code 2, so the search
							// runs once per name group.
							if (_Blocks[i].Name == Value)
							{
								blockIndexValue = i;
								codes = codes.Add(CodesToRead.BlockName);
							}
						}
					}
					else if (igroup == 70)
					{
						if (!Int32.TryParse(Value, out columnAndRowValue))
						{
							throw new EDXFIOerror(String.Format(Properties.StrResources.stDXFInvalidNumber, Value));
						}
					}
					else if (igroup == 10)
					{
						pointX = GetDoubleCoordinate();
						codes.Add(CodesToRead.Xcode);
					}
					else if (igroup == 20)
					{
						pointY = GetDoubleCoordinate();
						codes.Add(CodesToRead.Ycode);
					}
					else if (igroup == 30 || igroup == 38)
					{
						pointZ = GetDoubleCoordinate();
						codes.Add(CodesToRead.Zcode);
					}
					else if (igroup == 210)         // normal X
					{
						RadX = GetUnscaledDouble();
					}
					else if (igroup == 220)      // normal Y
					{
						RadY = GetUnscaledDouble();
					}
					else if (igroup == 230)
					{
						RadZ = GetUnscaledDouble();
					}
				}
				while (igroup != 0);
				//EV only here...
				if ((entityLayer != null) && (columnAndRowValue == 0) && codes.Contains(CodesToRead.Xcode) && codes.Contains(CodesToRead.Ycode) && codes.Contains(CodesToRead.Zcode) && codes.Contains(CodesToRead.BlockName))
				{
					// Replay starts at the first stored group of the block, which is its first
					// entity's code 0 group.
					blockIndex = 0;
					if (_Blocks[blockIndexValue].Skip != true)
					{
						iblock = blockIndexValue;
						// now rotate to arbitrary x,y plane
						var arbitraryNormal = new T3DVector(pointX, pointY, pointZ);
						if (Math.Abs(RadX) > 0.0001 || Math.Abs(RadY) > 0.0001)
						{
							var arbitraryNormal2 = new T3DVector(RadX, RadY, RadZ);
							var aMatrix = EVDxfHelper.CalcArbitraryAxes(arbitraryNormal2);
							// transform back to that point
							aMatrix.ApplyTo(arbitraryNormal);
						}
						// Block contents are shifted so the block's origin lands on the insertion
						// point. For example, an insert at (100,50,0) with a block origin of
						// (10,10,0) gives a base of (90,40,0).
						_BaseX = arbitraryNormal.X - _Blocks[iblock].OriginX;
						_BaseY = arbitraryNormal.Y - _Blocks[iblock].OriginY;
						_BaseZ = arbitraryNormal.Z - _Blocks[iblock].OriginZ;

						//Add the block name as a point on the map. 
						if (AddPointAtBlock)
						{
							var point = new PointClass();
							point.Coords.AssignValues(_BaseX, _BaseY, _BaseZ);
							point.Layer = entityLayer;
							_Owner.AddEntity(point, true);
							_Owner.UndoManager.MarkForAddUndo(point);
							_NewPoints++;
						}

						// Value at this point is the name of the entity that ended the INSERT. It
						// is saved so GetDXFGroup can return it once the block replay finishes.
						// Clearing Value stops ProcessEntities from dispatching it now.
						LastBlockValue = Value.ToUpper();
						Value = "";
					}
					else
					{
						iblock = -1;
					}
				}
			}

			/// <summary>
			/// Decode and handle a single DXF group from the ENTITIES section
			/// of the drawing file.
			/// </summary>
			/// <param name="progress"></param>
			private void ProcessEntities(Action<Int64> progress = null)
			{
				// -1 makes the first pass read a group.
				igroup = -1;  // forward the group value.
				Int64 nextOffset = 0;

				do
				{
					// When a sub-reader returns, it has already consumed the code 0 group that
					// starts the next entity. Reading again here would skip that entity, so only a
					// non-zero code triggers a fresh read.
					if (igroup != 0)
					{
						GetDXFGroup(out igroup, out Value);
					}
					if (igroup == 0)
					{
						//     POINT (multiple)
						//     LINE (multiple)
						//     TEXT (multiple)
						//     ARC (multiple)
						if (Value == "POINT")
						{
							ProcessPoint();
						}
						else if (Value == "ARC")
						{
							ProcessArc();
						}
						else if (Value == "CIRCLE")
						{
							ProcessCircle();
						}
						else if (Value == "LINE")
						{
							ProcessLine();
						}
						else if (Value == "POLYLINE")
						{
							ProcessPolyLine();
						}
						else if (Value == "LWPOLYLINE")
						{
							ProcessLWPolyLine();
						}
						else if (Value == "TEXT" ||
								 Value == "MTEXT")
						{
							ProcessText();
						}
						else if (Value == "3DFACE")
						{
							ProcessFaces();
						}
						else if (Value == "INSERT")
						{
							// Found an block insert.
							ProcessBlock();
						}
						else if (Value == "ENDSEC")
						{
							// Done with all entities
							;
						}
						else
						{
							// What ever it is we are not interested in.
							// Most common is a new section being started.
							igroup = -1;
						}
					}
					if (_Reader.BaseStream.Position > nextOffset)
					{
						// Update progress bar
						NotificationMgr.PostNotification(new QuateLio.NotificationStatusProgress((Double)(_Reader.BaseStream.Position * 100 / _Reader.BaseStream.Length),
							String.Format("{0:d} / {1:d}", _Reader.BaseStream.Position, _Reader.BaseStream.Length)));
						// Update interval
						nextOffset += 64 * 1024;
						progress?.Invoke(_Reader.BaseStream.Position);
						// Allow bar to repaint
						Application.DoEvents();
					}
				}
				while (igroup != 0 || Value != "ENDSEC");
			}

			#endregion
		}

		/// <summary>
		/// Dxf Read entry method
		/// </summary>
		/// <param name="filename">Filename to read.</param>
		/// <param name="owner">Owner to assign to the created entities.</param>
		/// <param name="nEntities">Number of entities created.</param>
		/// <param name="nPoints">Number of points created.</param>
		/// <param name="nLayers">Number of layers created.</param>
		/// <param name="scaleFactor"></param>
		public static void ReadDXF(String filename, BaseEntityOwner owner, out Int32 nEntities, out Int32 nPoints, out Int32 nLayers, Double scaleFactor = 1.0)
		{
			EVDxfHelper.Initialise();
			nEntities = 0; nPoints = 0; nLayers = 0;

			NotificationMgr.PostNotification(new QuateLio.NotificationStatusProgress(0.0, Properties.StrResources.stDXFImport));
			// The wait cursor is restored in finally, even if reading throws.
			Application.UseWaitCursor = true;

			try
			{
				using (StreamReader file = new StreamReader(filename))
				{
					DXFReader reader = new DXFReader(file, owner, scaleFactor);
					owner.UndoManager.BeginTransaction(Properties.StrResources.stDXFUndoImport);

					reader.ReadDXF();
					nEntities = reader._NewEntities;
					nPoints = reader._NewPoints;
					nLayers = reader._NewLayers;
					// With no entities created the transaction is aborted, so an empty import
					// leaves no undo step.
					if (nEntities > 0)
					{
						owner.UndoManager.CommitTransaction();
					}
					else
					{
						owner.UndoManager.AbortTransaction();
					}
				}
				NotificationMgr.PostNotification(new NotificationMassAddDelete());
			}
			finally
			{
				Application.UseWaitCursor = false;
				NotificationMgr.PostNotification(new QuateLio.NotificationStatusProgress(0.0, Properties.StrResources.stDXFCompletedImport));
			}
		}

		/// <summary>
		/// Dxf Read entry method
		/// </summary>
		/// <param name="filename">Filename to read.</param>
		/// <param name="owner">Owner to assign to the created entities.</param>
		/// <param name="processPointsAsGroup"></param>
		/// <param name="processLinesAsGroup"></param>
		/// <param name="filter"></param>
		/// <param name="nEntities">Number of entities created.</param>
		/// <param name="nPoints">Number of points created.</param>
		/// <param name="nLayers">Number of layers created.</param>
		/// <param name="scaleFactor"></param>
		public static void ReadDXF(String filename, BaseEntityOwner owner, Boolean processPointsAsGroup, Boolean processLinesAsGroup, DxfPointFilter filter, out Int32 nEntities, out Int32 nPoints, out Int32 nLayers, Double scaleFactor = 1.0)
		{
			EVDxfHelper.Initialise();

			NotificationMgr.PostNotification(new QuateLio.NotificationStatusProgress(0.0, Properties.StrResources.stDXFImport));
			
			using (var progressForm = new frmProgressBar() { CanCancel = false, IsMarquee = false, ShowExtra = false, FormCaption = Properties.StrResources.stReadingFile })
			{
				progressForm.Show(AppUtils.MainForm);
				
				// The progress form is held in a static field so SetProgress can reach it through
				// the callback.
				_Progress = progressForm;

				// The file is opened with shared read/write so it can be read while another
				// program has it open.
				using (var file = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
				{
					_StreamLength = file.Length;
			
					using (var reader = new StreamReader(file))
					{
						DXFReader dxfReader = new DXFReader(reader, owner, scaleFactor);
						dxfReader._PointFilter = filter;
						owner.UndoManager.BeginTransaction(Properties.StrResources.stDXFUndoImport);
						dxfReader.ReadDXF(processPointsAsGroup, processLinesAsGroup, SetProgress);
						nEntities = dxfReader._NewEntities;
						nPoints = dxfReader._NewPoints;
						nLayers = dxfReader._NewLayers;
						// This overload always commits, even when nothing was created.
						owner.UndoManager.CommitTransaction();
						reader.Close();
					}
					_Progress = null;
				}
				NotificationMgr.PostNotification(new NotificationMassAddDelete());
				NotificationMgr.PostNotification(new QuateLio.NotificationStatusProgress(0.0, Properties.StrResources.stDXFCompletedImport));
			}
		}

		static frmProgressBar _Progress;
		static Int64 _StreamLength;

		static public void SetProgress(Int64 progress)
		{
			// Nothing is done when no form is active or the length is zero, which avoids dividing
			// by zero.
			if ((_Progress != null) && (_StreamLength > 0))
			{
				// Percent of stream length, so a progress of 512 out of 2048 bytes sets 25.
				_Progress.Progress = Convert.ToInt32(progress * 100.0 / _StreamLength);
				Application.DoEvents();
			}
		}

		#endregion

	}

	#endregion

}
