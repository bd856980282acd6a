/*
 * Imports a DXF drawing into a BaseEntityOwner by reading the file as pairs of lines: an integer
 * group code, then its value. The static ReadDXF methods open the file, start an undo transaction
 * and run the nested DXFReader. DXFReader scans the HEADER, TABLES and BLOCKS sections until it
 * meets ENTITIES, then hands each entity to a handler that consumes groups up to the next code 0
 * and builds an entity from them. The fields igroup and Value hold the current pair for all
 * handlers, and each handler returns with the next entity's code 0 still in them so the dispatcher
 * acts on it without reading again. An INSERT makes GetDXFGroup replay a stored block's groups
 * with an offset, and POINT coordinates are buffered per layer and turned into entities only after
 * the whole section is read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using Galmevo.EVLibrary.Classes;
using System.IO;
using Calnoza.Utils;
using Calnoza.WinForms;
using Galmevo.EVLibrary;
using QuateLio;
using Galmevo.SPTunnels.Properties;

namespace Galmevo.SPTunnels.Imports.DXF
{
	public class SPDxfReader
	{
		/// <summary>
		/// Called with each POINT entity's final position, block offset included; returning false
		/// drops the point. Other entity types are not passed through it.
		/// </summary>
		public delegate bool DxfPointFilter(T3DVector p);

		/// <summary>
		/// Holds the state of one import: the current group pair, block definitions, layer table
		/// entries, buffered points and the counters handed back to the static ReadDXF callers.
		/// </summary>
		private class DXFReader
		{
			private BaseEntityOwner _Owner;
			/// <summary>
			/// One BaseGroupEntity per layer name, filled by SetGroup when lines and polylines are
			/// imported as groups and added to the owner by AddGroups at the end of ENTITIES.
			/// </summary>
			private Dictionary<string, BaseGroupEntity> _Groups = new Dictionary<string, BaseGroupEntity>(); 
			private bool _ProcessAsGroup;

			private StreamReader _Reader;
			/// <summary>
			/// Block definitions from the BLOCKS section in file order; ProcessBlock finds them by
			/// name and iblock indexes into this list during replay.
			/// </summary>
			private List<TBlock> _Blocks = new List<TBlock>();
			private List<TTable> _Tables = new List<TTable>();
			private List<T3DFace> _Faces = new List<T3DFace>();
			/// <summary>
			/// Line style and colour per layer name from the LAYER table, consulted by SetLayer
			/// when it creates a layer.
			/// </summary>
			private Dictionary<string, EVDxfHelper.DXFLayerDef> _LayerTable = new Dictionary<string, EVDxfHelper.DXFLayerDef>();
			/// <summary>
			/// Buffered POINT positions keyed by layer name; ProcessPoints turns them into entities
			/// once ENTITIES is finished.
			/// </summary>
			private Dictionary<string, List<T3DVector>> _LayerPoints = new Dictionary<string, List<T3DVector>>();
			// Offset calculated by insert statement
			private double _BaseX = 0;
			private double _BaseY = 0;
			private double _BaseZ = 0;
			/// <summary>
			/// igroup is the code of the current pair, shared with Value by every handler; iblock
			/// is the index into _Blocks being replayed, or -1 while reading from the file, and
			/// blockIndex is the next stored group within that block.
			/// </summary>
			private int igroup, iblock, blockIndex;
			private string Value = "";
			/// <summary>
			/// Holds the name of the entity that followed an INSERT; GetDXFGroup hands it back as a
			/// code 0 group when the block replay ends, so that entity is still dispatched.
			/// </summary>
			private string LastBlockValue = "";
			/// <summary>
			/// True unless the user setting General/FullDXFBlocks is set; while true each expanded
			/// INSERT also adds a point at the block's base position.
			/// </summary>
			private bool AddPointAtBlock = true;
			/// <summary>
			/// Multiplies every length read through GetDoubleCoordinate before unit conversion.
			/// </summary>
			private double _ScaleFactor = 1.0;
			/// <summary>
			/// Persists across entities, so an entity with no code 8 group is placed on whichever
			/// layer was set last.
			/// </summary>
			private ILayer entityLayer;
			public int _NewLayers, _NewPoints, _NewEntities;
			/// <summary>
			/// Filled from $ANGBASE and $ANGDIR by ProcessHeader and used by ProcessArc; they stay
			/// 0 and counter-clockwise when the header omits them.
			/// </summary>
			private double AngleBase;
			private bool AngleDirectionCCW = true;
			public DxfPointFilter _PointFilter;

			/// <summary>
			/// Constructor
			/// </summary>
			/// <param name="reader"></param>
			/// <param name="owner"></param>
			/// <param name="scaleFactor">Scale applied to the coordinates</param>
			public DXFReader(StreamReader reader, BaseEntityOwner owner, double scaleFactor = 1.0, bool processAsGroup = false)
			{
				_Reader = reader;
				_Owner = owner;
				_ProcessAsGroup = processAsGroup;
				// The setting is negated: asking for full blocks turns off the extra marker point
				// per INSERT.
				AddPointAtBlock = !AppUtils.UserData.asBool("General/FullDXFBlocks", false);
				_ScaleFactor = scaleFactor;
			}
			
			public void ReadDXF()
			{
				// Block replay state is reset so every group comes from the file until an INSERT
				// is met.
				_BaseX = 0.0;
				_BaseY = 0.0;
				_BaseZ = 0.0;
				iblock = -1;
				blockIndex = 0;
				try
				{

					// DXF files group the entities into categories.  The entities are processed in sections that start with 
					// HEADER, BLOCKS, TABLES and ENTITIES.  The PROCESSBLOCKS procedure assumes that BLOCKS are followed
					// by TABLES then ENTITIES, and the squence is terminated by an EOF.  We use the block descriptions
					// to ensure that each entity is defined in the correct place.  We process the BLOCKs before the
					// ENTITIES.

					do
					{
						// Sections are recognised by their code 2 name, so HEADER, BLOCKS and
						// TABLES are handled in whatever order they come before ENTITIES; nothing
						// after the ENTITIES section is read.
						GetDXFGroup(out igroup, out Value);
						if ((igroup == 0) && (Value == "EOF"))
							break;
						// This whole clunky process would be upset by nested blocks so don't nest
						if ((igroup == 2) && (Value == "HEADER"))
							ProcessHeader();
						if ((igroup == 2) && (Value == "BLOCKS"))
							ProcessBlocks();
						if ((igroup == 2) && (Value == "TABLES"))
							ProcessTables();
					}
					while (!((igroup == 2) && (Value == "ENTITIES")));

					// When EOF came before any ENTITIES section the loop broke out with the EOF
					// pair still in igroup and Value, and no entity is read.
					if (!((igroup == 0) && (Value == "EOF")))
						ProcessEntities();
					
					// Does this dxf file contain a lot of points
					int MaxPoints = 0;
					// Only the largest layer matters, so the scan stops as soon as one layer has
					// passed 1000 points.
					foreach (var point in _LayerPoints)
					{
						MaxPoints = Math.Max(MaxPoints, point.Value.Count);
						if (MaxPoints > 1000)
							break;
					}
					bool CreatePointCloud = false;
					if (MaxPoints > 1000)
					{
						// Button 1 asks for a point cloud; any other return value leaves the
						// points as separate entities.
						if (MessageBoxEnh.Show(AppUtils.MainForm, strResources.stDXFReadManyPoints, strResources.stConfirmation, null, 
							System.Windows.Forms.MessageBoxIcon.Exclamation,
							new[] { new MessageBoxEnhButton(strResources.stDXFCreatePointCloud, 1, strResources.stDXFCreatePointCloudHint, true, false),
							new MessageBoxEnhButton(strResources.stDXFDontCreatePointCloud, 2, strResources.stDXFDontCreatePointCloudHint, false, true) }) == 1)
							CreatePointCloud = true;
					}
					// A true argument turns each layer's buffered points into one Points polyline
					// instead of one PointClass per point.
					ProcessPoints(CreatePointCloud);
				}
				catch (EDXFIOerror e)
				{
					// Only EDXFIOerror is caught; entities added before the failure stay in the
					// owner, inside the caller's undo transaction, and other exceptions reach the
					// caller.
					System.Windows.Forms.MessageBox.Show(strResources.stDXFReadError + e.Message);
				}
			}

			/// <summary>
			/// Same sequence as ReadDXF() except that processAsGroup, chosen by the caller, sets
			/// both how lines and polylines are grouped and how buffered points are emitted, with
			/// no prompt.
			/// </summary>
			public void ReadDXF(bool processAsGroup)
			{
				_ProcessAsGroup = processAsGroup;
				_BaseX = 0.0;
				_BaseY = 0.0;
				_BaseZ = 0.0;
				iblock = -1;
				blockIndex = 0;
				try
				{

					// DXF files group the entities into categories.  The entities are processed in sections that start with 
					// HEADER, BLOCKS, TABLES and ENTITIES.  The PROCESSBLOCKS procedure assumes that BLOCKS are followed
					// by TABLES then ENTITIES, and the squence is terminated by an EOF.  We use the block descriptions
					// to ensure that each entity is defined in the correct place.  We process the BLOCKs before the
					// ENTITIES.

					do
					{
						GetDXFGroup(out igroup, out Value);
						if ((igroup == 0) && (Value == "EOF"))
							break;
						// This whole clunky process would be upset by nested blocks so don't nest
						if ((igroup == 2) && (Value == "HEADER"))
							ProcessHeader();
						if ((igroup == 2) && (Value == "BLOCKS"))
							ProcessBlocks();
						if ((igroup == 2) && (Value == "TABLES"))
							ProcessTables();
					}
					while (!((igroup == 2) && (Value == "ENTITIES")));

					if (!((igroup == 0) && (Value == "EOF")))
						ProcessEntities();

					// When we get points they are just added to their layer dictionary.  We don't actually start
					// adding them to the owner until we know all the points have been read.

					ProcessPoints(processAsGroup);
				}
				catch (EDXFIOerror e)
				{
					System.Windows.Forms.MessageBox.Show(strResources.stDXFReadError + e.Message);
				}
			}

			/// <summary>
			/// Find a layer in the layer table and return a reference to it.
			/// </summary>
			/// <param name="layerName"></param>
			/// <returns></returns>
			private ILayer SetLayer(string layerName)
			{
				// Names are trimmed and passed through EVDxfHelper.DecodeSpaces before lookup, so
				// repeated references to one DXF layer map to the same ILayer and only the first
				// creates it.
				ILayer result = _Owner.LayerManager.LayerByName(EVDxfHelper.DecodeSpaces(layerName.Trim()));
				if (result == null)
				{
					// Recorded before EnsureGroupExists so the import group is switched visible
					// only when this import creates it; a group that already existed keeps its
					// visibility.
					bool existedBeforeGroup = _Owner.LayerManager.GroupByID(101) != null;
					ILayerGroup LayerGroup = _Owner.LayerManager.EnsureGroupExists(101, strResources.stImportLayerGroupName, 800 );
					result = LayerGroup.CreateLayer(0, EVDxfHelper.DecodeSpaces(layerName.Trim()));
					result.PointStyle = BaseLayer.LayerPointStyle.Square;
					result.ShowLabels = false;
					// Incremented before it is used as a palette index, so the first new layer
					// takes LAYER_COLORS[1 % Length], the second [2 % Length], wrapping round
					// after Length layers.
					_NewLayers++;
					EVDxfHelper.DXFLayerDef layerInfo;
					// Layers listed in the LAYER table take its line style and colour, with pure
					// white swapped for a palette colour; other layers get only a palette colour
					// and the default line style.
					if (_LayerTable.TryGetValue(layerName, out layerInfo))
					{
						result.LineStyle = layerInfo.LineStyle;
						// Manually change white lines in layer table to black, otherwise use DXF line colours, and by default, use a collection of pleasing pastel colours
						if (layerInfo.Color.Equals(Color.FromArgb(255, 255, 255)))
							result.LayerColor = EVDxfHelper.LAYER_COLORS[_NewLayers % EVDxfHelper.LAYER_COLORS.Length];
						else
							result.LayerColor = layerInfo.Color;
					}
					else
						// set layer colours to these nice soothing pastel colours unless they've been specifically set in the table
						result.LayerColor = EVDxfHelper.LAYER_COLORS[_NewLayers % EVDxfHelper.LAYER_COLORS.Length];
					result.Visible = true;
					if (!existedBeforeGroup)
						result.Group.Visible = true;	//show this group on first time import
				}
				return result;
			}

			/// <summary>
			/// Used for values that are not lengths, such as angles and extrusion direction
			/// components: no scale factor and no unit conversion. A value that does not parse
			/// throws EDXFIOerror carrying the bad text, which ReadDXF shows to the user.
			/// </summary>
			private double GetUnscaledDouble()
			{
				double d;
				if(!CalnozaUtils.TryParseDoubleAU(this.Value, out d))
					throw new EDXFIOerror(string.Format(strResources.stDXFInvalidNumber, this.Value));
				return d;
			}

			/// <summary>
			/// Parses the current Value as a length: the number is multiplied by _ScaleFactor and
			/// then converted by UnitsMgr from external to internal length units. With a scale
			/// factor of 0.001, a value of 2500 becomes 2.5 before the unit conversion.
			/// </summary>
			private double GetDoubleCoordinate()
			{
				double d;
				if(!CalnozaUtils.TryParseDoubleAU(this.Value, out d))
					throw new EDXFIOerror(string.Format(strResources.stDXFInvalidNumber, this.Value));
				return UnitsMgr.ConvertExternal(d * _ScaleFactor, UnitType.Length);
			}

			// Read entities until end of section.  Ignore ones that we don't handle.  There are lots of ones that we don't handle.
			private void ProcessPoint()
			{
				// Reads groups until the next code 0, which is left in igroup and Value for
				// ProcessEntities to dispatch as the following entity.
				double x = 0.0, y = 0.0, z = 0.0;
				// The block offset is captured before reading because, for the last entity of a
				// replayed block, the final GetDXFGroup call resets _BaseX, _BaseY and _BaseZ to
				// zero.
				double baseX = this._BaseX, baseY = this._BaseY, baseZ = this._BaseZ;
				bool foundX = false, foundY = false, foundZ = false;
				int icolor = 256;

				do
				{
					GetDXFGroup(out igroup, out Value);
					// While LastBlockValue holds INSERT, code 8 groups are passed over and the
					// entity keeps the layer already in entityLayer; the other handlers follow the
					// same rule.
					if ((igroup == 8) && (LastBlockValue != "INSERT"))
						entityLayer = SetLayer(Value);
					else if (igroup == 62)
					{
						int result;
						// Colour numbers outside 0 to 256 are ignored and the default 256 is kept.
						if ((int.TryParse(this.Value, out result)) && (result >= 0) && (result <= 256))
							icolor = result;
					}
					else if (igroup == 10)
					{	// X
						x = GetDoubleCoordinate();
						foundX = true;
					}
					else if (igroup == 20)
					{	// Y
						y = GetDoubleCoordinate();
						foundY = true;
					}
					else if ((igroup == 30) || (igroup == 38))
					{	// Z or Elevation
						z = GetDoubleCoordinate();
						foundZ = true;
					}
				}
				while (igroup != 0);

				// All three coordinates must appear, with elevation code 38 counting as Z; a POINT
				// with only codes 10 and 20 is dropped.
				if ((entityLayer != null) && (foundX && foundY && foundZ))
				{
					T3DVector point = new T3DVector(x + baseX, y + baseY, z + baseZ);
					// The filter sees the offset position, so it tests where the point lands in
					// the drawing rather than its position inside a block.
					if (_PointFilter == null || _PointFilter(point))
					{
						// Keyed by the layer's own name, which ProcessPoints passes back to
						// SetLayer to find the same layer again.
						if (!this._LayerPoints.ContainsKey(entityLayer.Name))
							this._LayerPoints.Add(entityLayer.Name, new List<T3DVector>());
						this._LayerPoints[entityLayer.Name].Add(point);
						_NewEntities++;
						_NewPoints++;
					}
				}
			}

			// Read entities until end of section.  Ignore ones that we don't handle.  There are lots of ones that we don't handle.
			private void ProcessCircle()
			{
				double x = 0.0, y = 0.0, z = 0.0;
				double x1 = 0.0, y1 = 0, z1 = 1;
				double radius = 1;
				double baseX = this._BaseX, baseY = this._BaseY, baseZ = this._BaseZ;
				int icolor = 256;
				// Records which group codes were seen, so a missing code can be told apart from a
				// coordinate that is really zero.
				Set<CodesToRead> foundCircle = new Set<CodesToRead>();

				do
				{
					GetDXFGroup(out igroup, out Value);
					if ((igroup == 8) && (LastBlockValue != "INSERT"))
						entityLayer = SetLayer(Value);
					else if (igroup == 62)
					{	//Color
						int result;
						if ((int.TryParse(this.Value, out result)) && (result >= 0) && (result <= 256))
							icolor = result;
					}
					else if (igroup == 10)
					{	//X
						x = GetDoubleCoordinate();
						foundCircle = foundCircle.Add(CodesToRead.Xcode);
					}
					else if (igroup == 20)
					{	//Y
						y = GetDoubleCoordinate();
						foundCircle = foundCircle.Add(CodesToRead.Ycode);
					}
					else if ((igroup == 30) || (igroup == 38))
					{	//Z or Elevation
						z = GetDoubleCoordinate();
						foundCircle = foundCircle.Add(CodesToRead.Zcode);
					}
					else if (igroup == 40)
					{	//Radius
						radius = GetDoubleCoordinate();
						foundCircle = foundCircle.Add(CodesToRead.Rcode);
					}
					else if (igroup == 210)
						x1 = GetUnscaledDouble();
					else if (igroup == 220)
						y1 = GetUnscaledDouble();
					else if (igroup == 230)
						z1 = GetUnscaledDouble();
				}
				while (igroup != 0);

				// Centre and radius are required; a circle without a Z or elevation code is
				// dropped.
				if (entityLayer != null && foundCircle.Contains(CodesToRead.Xcode) && foundCircle.Contains(CodesToRead.Ycode) && foundCircle.Contains(CodesToRead.Zcode) && foundCircle.Contains(CodesToRead.Rcode))
				{
					// The radius is clamped to at least 0.1 after scaling and unit conversion; the
					// normal is the normalised extrusion direction.
					CircleClass circle = new CircleClass(new T3DVector(x, y, z), new T3DVector(x1, y1, z1).Normalized(), Math.Max(radius, 0.1), entityLayer);
					// The centre is given in the entity's own coordinate system; only a direction
					// leaning off the Z axis by more than 0.0001 in X or Y needs the
					// arbitrary-axis matrix to move it into world coordinates.
					if (Math.Abs(x1) > 0.0001 || Math.Abs(y1) > 0.0001)
					{
						T3DVector v = new T3DVector(x1, y1, z1);
						T3DTransMatrix mat = EVDxfHelper.CalcArbitraryAxes(v);
						mat.ApplyTo(circle.Coords);
					}
					// The block offset is added after the rotation because it is already in world
					// coordinates.
					circle.Coords.AddOffset(baseX, baseY, baseZ);
					circle.UpdateLocation();
					// 256 means the entity follows its layer colour, so DrawingColor is left
					// unset; any other accepted number is looked up in the ACI table.
					if (icolor != 256)
						circle.DrawingColor = EVDxfHelper.ACI[icolor];
					_Owner.AddEntity(circle, false);
					_Owner.UndoManager.MarkForAddUndo(circle);
					_NewEntities++;
					_NewPoints++;
				}
			}

			// Read entities until end of section.  Ignore ones that we don't handle.  There are lots of ones that we don't handle.
			private void ProcessArc()
			{
				double x = 0.0, y = 0.0, z = 0.0;
				double x1 = 0.0, y1 = 0, z1 = 1;
				double radius = 1;
				double startAngle = 0, endAngle = 0;
				double baseX = this._BaseX, baseY = this._BaseY, baseZ = this._BaseZ;

				int icolor = 256;
				Set<CodesToRead> foundCircle = new Set<CodesToRead>();

				do
				{
					GetDXFGroup(out igroup, out Value);
					if ((igroup == 8) && (LastBlockValue != "INSERT"))
						entityLayer = SetLayer(Value);
					else if (igroup == 62)
					{	//Color
						int result;
						if ((int.TryParse(this.Value, out result)) && (result >= 0) && (result <= 256))
							icolor = result;
					}
					else if (igroup == 10)
					{	//X
						x = GetDoubleCoordinate();
						foundCircle = foundCircle.Add(CodesToRead.Xcode);
					}
					else if (igroup == 20)
					{	//Y
						y = GetDoubleCoordinate();
						foundCircle = foundCircle.Add(CodesToRead.Ycode);
					}
					else if ((igroup == 30) || (igroup == 38))
					{	//Z or Elevation
						z = GetDoubleCoordinate();
						foundCircle = foundCircle.Add(CodesToRead.Zcode);
					}
					else if (igroup == 40)
					{	//Radius
						radius = GetDoubleCoordinate();
						foundCircle = foundCircle.Add(CodesToRead.Rcode);
					}
					else if (igroup == 50)
					{
						startAngle = GetUnscaledDouble();
						foundCircle = foundCircle.Add(CodesToRead.Rcode);
					}
					else if (igroup == 51)
					{
						endAngle = GetUnscaledDouble();
						foundCircle = foundCircle.Add(CodesToRead.Rcode);
					}
					else if (igroup == 210)
					{
						x1 = GetUnscaledDouble();
					}
					else if (igroup == 220)
					{
						y1 = GetUnscaledDouble();
					}
					else if (igroup == 230)
					{
						z1 = GetUnscaledDouble();
					}
				}
				while (igroup != 0);

				if (entityLayer != null && foundCircle.Contains(CodesToRead.Xcode) && foundCircle.Contains(CodesToRead.Ycode) && foundCircle.Contains(CodesToRead.Zcode) && foundCircle.Contains(CodesToRead.Rcode))
				{
					double start, end;
					// Counter-clockwise adds the base angle to both angles; clockwise subtracts
					// both from it and swaps them. With AngleBase 90, start 10 and end 40 this
					// gives 100 to 130 counter-clockwise and 50 to 80 clockwise.
					if (AngleDirectionCCW)
					{
						start = AngleBase + startAngle;
						end = AngleBase + endAngle;
					}
					else
					{
						start = AngleBase - endAngle;
						end = AngleBase - startAngle;
					}
					// The angles are converted from external angle units, as lengths are from
					// external length units; the radius gets the same 0.1 lower bound as a circle.
					CircleClass circle = new CircleClass(new T3DVector(x, y, z), new T3DVector(x1, y1, z1).Normalized(), Math.Max(radius, 0.1), entityLayer, UnitsMgr.ConvertExternal(start, UnitType.Angle), UnitsMgr.ConvertExternal(end, UnitType.Angle));
					if (Math.Abs(x1) > 0.0001 || Math.Abs(y1) > 0.0001)
					{
						T3DVector v = new T3DVector(x1, y1, z1);
						T3DTransMatrix mat = EVDxfHelper.CalcArbitraryAxes(v);
						mat.ApplyTo(circle.Coords);
					}
					circle.Coords.AddOffset(baseX, baseY, baseZ);
					circle.UpdateLocation();
					if (icolor != 256)
						circle.DrawingColor = EVDxfHelper.ACI[icolor];
					_Owner.AddEntity(circle, false);
					_Owner.UndoManager.MarkForAddUndo(circle);
					_NewEntities++;
					_NewPoints++;
				}
			}

			// Read entities until end of section.  Ignore ones that we don't handle.  There are lots of ones that we don't handle.
			private void ProcessLine()
			{
				double x1 = 0, y1 = 0, z1 = 0, x = 0, y = 0, z = 0;
				int icolor = 256;
				// Both endpoints get the block offset captured here before reading, for the same
				// reason as in ProcessPoint.
				double x1In = this._BaseX;
				double y1In = this._BaseY;
				double z1In = this._BaseZ;
				Set<CodesToRead> foundCircle = new Set<CodesToRead>();
				do
				{
					GetDXFGroup(out igroup, out Value);
					if ((igroup == 8) && (LastBlockValue != "INSERT"))
						entityLayer = SetLayer(Value);
					else if (igroup == 62)
					{	//Color
						int result;
						if ((int.TryParse(this.Value, out result)) && (result >= 0) && (result <= 256))
							icolor = result;
					}
					else if (igroup == 10)
					{	//X
						x = GetDoubleCoordinate();
						foundCircle = foundCircle.Add(CodesToRead.Xcode);
					}
					else if (igroup == 20)
					{	//Y
						y = GetDoubleCoordinate();
						foundCircle = foundCircle.Add(CodesToRead.Ycode);
					}
					else if ((igroup == 30) || (igroup == 38))
					{	//Z or Elevation
						z = GetDoubleCoordinate();
						foundCircle = foundCircle.Add(CodesToRead.Zcode);
					}
					else if (igroup == 11)
					{	//X1
						x1 = GetDoubleCoordinate();
						foundCircle = foundCircle.Add(CodesToRead.X1code);
					}
					else if (igroup == 21)
					{	//Y1
						y1 = GetDoubleCoordinate();
						foundCircle = foundCircle.Add(CodesToRead.Y1code);
					}
					else if (igroup == 31)
					{	//Z1
						z1 = GetDoubleCoordinate();
						foundCircle = foundCircle.Add(CodesToRead.Z1code);
					}
				}
				while (igroup != 0);

				// All six coordinates must appear; a LINE missing any Z or Z1 code is dropped.
				if (entityLayer != null && foundCircle.Contains(CodesToRead.Xcode) && foundCircle.Contains(CodesToRead.Ycode) && foundCircle.Contains(CodesToRead.Zcode) && foundCircle.Contains(CodesToRead.X1code) && foundCircle.Contains(CodesToRead.Y1code) && foundCircle.Contains(CodesToRead.Z1code))
				{
					PolylineClass aline = new PolylineClass(PolylineClassType.Polyline);
					aline.CoordsList.Add(new T3DVector(x + x1In, y + y1In, z + z1In));
					aline.CoordsList.Add(new T3DVector(x1 + x1In, y1 + y1In, z1 + z1In));
					aline.Layer = entityLayer;
					if (icolor != 256)
						aline.DrawingColor = EVDxfHelper.ACI[icolor];
					_NewEntities++;
					_NewPoints += 2;
					// In group mode the line goes into its layer's BaseGroupEntity and reaches the
					// owner only through AddGroups; otherwise it is added and marked for undo at
					// once.
					if (_ProcessAsGroup)
						SetGroup(aline);
					else
					{
						_Owner.AddEntity(aline, false);
						_Owner.UndoManager.MarkForAddUndo(aline);
					}
				}
			}

			// Read entities until end of section.  Ignore ones that we don't handle.  There are lots of ones that we don't handle.
			private void ProcessPolyLine()
			{
				double x = 0.0, y = 0.0, z = 0.0;
				double x2 = 0.0, y2 = 0.0, z2 = 1.0;
				int flags = 0;
				// Stays true unless flags is exactly 8; while true every vertex is transformed by
				// the arbitrary-axis matrix, even for the default (0, 0, 1) direction.
				bool forcePolyLineType = true;
				int icolor = 256;
				// Set only when flags is exactly 64; the vertices then build an EVConnectedMesh
				// instead of a polyline.
				bool upright = false;
				int numvertex = 0;
				int numfaces = 0;
				bool newline = false;
				Set<CodesToRead> foundZ1 = new Set<CodesToRead>();
				// This first loop reads only the POLYLINE header and stops at its first code 0,
				// normally the first VERTEX.
				do
				{
					GetDXFGroup(out igroup, out Value);
					if ((igroup == 8) && (LastBlockValue != "INSERT"))
						entityLayer = SetLayer(Value);
					else if (igroup == 62)
					{
						int result;
						if ((int.TryParse(this.Value, out result)) && (result >= 0) && (result <= 256))
							icolor = result;
					}
					else if (igroup == 70)
					{
						if (!int.TryParse(this.Value, out flags))
							throw new EDXFIOerror(string.Format(strResources.stDXFInvalidNumber, this.Value));
						// Bit 1 marks a closed polyline, which is built as a Polygon; the 8 and 64
						// tests compare the whole flags value, not single bits.
						newline = (flags & 1) == 1;
						if (flags == 8)
							forcePolyLineType = false;
						if (flags == 64)
							upright = true;
					}
					else if (igroup == 71)
					{
						if (!int.TryParse(Value, out numvertex))
							throw new EDXFIOerror(string.Format(strResources.stDXFInvalidNumber, this.Value));
					}
					else if (igroup == 72)
					{
						if (!int.TryParse(Value, out numfaces))
							throw new EDXFIOerror(string.Format(strResources.stDXFInvalidNumber, this.Value));
					}
					else if ((igroup == 38) || (igroup == 30))
					{
						// A header elevation supplies the Z for vertices that carry no Z code of
						// their own.
						z = GetDoubleCoordinate();
						foundZ1 = foundZ1.Add(CodesToRead.Zcode);
					}
					else if (igroup == 210)
						x2 = GetUnscaledDouble();
					else if (igroup == 220)
						y2 = GetUnscaledDouble();
					else if (igroup == 230)
						z2 = GetUnscaledDouble();
				}
				while (igroup != 0);

				PolylineClass aline = null;
				List<T3DVector> aline2Pts = null;
				List<EVMeshTriRef> aline2Tri = null;
				// Exactly one of aline and the mesh lists is created, and the vertex loop below
				// fills whichever exists.
				if (upright)
				{
					aline2Pts = new List<T3DVector>();
					aline2Tri = new List<EVMeshTriRef>();
				}
				else
				{
					if (newline)
						aline = new PolylineClass(PolylineClassType.Polygon);
					else
						aline = new PolylineClass(PolylineClassType.Polyline);
					// The layer is fixed from the header; code 8 groups inside vertices are not
					// read.
					aline.Layer = entityLayer;
				}

				// Runs until the SEQEND code 0 group; groups that do not start a VERTEX are read
				// and skipped.
				while ((igroup != 0) || (Value != "SEQEND"))
				{
                    if (Value == "VERTEX")
                    {
						// Discard X and Y found for the previous vertex
						foundZ1.Remove(CodesToRead.Xcode);
						foundZ1.Remove(CodesToRead.Ycode);
                        bool virtualVertex = false;
                        // One-based face references for polyface mesh records; 0 means the
                        // reference is absent.
                        int vertex1 = 0, vertex2 = 0, vertex3 = 0;
						int vertex4 = 0;
                        do
                        {
                            GetDXFGroup(out igroup, out Value);
                            if (igroup == 10)
                            {
                                x = GetDoubleCoordinate();
                                foundZ1 = foundZ1.Add(CodesToRead.Xcode);
                            }
                            else if (igroup == 20)
                            {
                                y = GetDoubleCoordinate();
                                foundZ1 = foundZ1.Add(CodesToRead.Ycode);
                            }
                            else if ((igroup == 30) || (igroup == 38))
                            {
                                z = GetDoubleCoordinate();
                                foundZ1 = foundZ1.Add(CodesToRead.Zcode);
                            }
                            else if (igroup == 70)
                            {
                                if (!int.TryParse(this.Value, out int vertexFlags))
                                    throw new EDXFIOerror(string.Format(strResources.stDXFInvalidNumber, this.Value));
                                // A vertex whose flags have 128 set and 64 clear is a face record
                                // carrying only references; every other vertex carries a position.
                                virtualVertex = (vertexFlags & 192) == 128;
                            }
                            else if (igroup == 71)
                            {
                                if (!int.TryParse(this.Value, out vertex1))
                                    throw new EDXFIOerror(string.Format(strResources.stDXFInvalidNumber, this.Value));
                            }
                            else if (igroup == 72)
                            {
                                if (!int.TryParse(this.Value, out vertex2))
                                    throw new EDXFIOerror(string.Format(strResources.stDXFInvalidNumber, this.Value));
                            }
                            else if (igroup == 73)
                            {
                                if (!int.TryParse(Value, out vertex3))
                                    throw new EDXFIOerror(string.Format(strResources.stDXFInvalidNumber, this.Value));
                            }
                            else if (igroup == 74)
                            {
                                if (!int.TryParse(this.Value, out vertex4))
                                    throw new EDXFIOerror(string.Format(strResources.stDXFInvalidNumber, this.Value));
                            }
                        }
                        while (igroup != 0);

                        // In polyline mode face references are ignored; the Z flag is never
                        // removed, so a vertex without its own Z reuses the last Z read.
                        if (aline != null)
                        {
                            if (foundZ1.Contains(CodesToRead.Xcode) && foundZ1.Contains(CodesToRead.Ycode) && foundZ1.Contains(CodesToRead.Zcode))
                            {
                                aline.CoordsList.Add(new T3DVector(x, y, z));
                                _NewPoints++;
                            }
                        }
                        else
						{
							if (virtualVertex)
							{
								// Faces refer to the vertices read so far; faces referring to vertices outside that list are skipped.
								if (IsVertexRef(vertex1, aline2Pts.Count) && IsVertexRef(vertex2, aline2Pts.Count) && IsVertexRef(vertex3, aline2Pts.Count))
								{
									// References are one-based in the file and zero-based in
									// EVMeshTriRef; a negative or out-of-range value fails
									// IsVertexRef and the face is skipped.
									aline2Tri.Add(new EVMeshTriRef(vertex1 - 1, vertex2 - 1, vertex3 - 1));
									// Faces may carry a fourth vertex reference.  Split them into a second triangle
									// unless the fourth reference is missing or repeats the first vertex.
									if (vertex1 != vertex4 && vertex4 != 0 && IsVertexRef(vertex4, aline2Pts.Count))
										aline2Tri.Add(new EVMeshTriRef(vertex1 - 1, vertex3 - 1, vertex4 - 1));
								}
							} else if (foundZ1.Contains(CodesToRead.Xcode) && foundZ1.Contains(CodesToRead.Ycode) && foundZ1.Contains(CodesToRead.Zcode))
                            { 
								// Mesh vertices get the block offset as they are read, while
								// polyline vertices get it after the transform below.
								aline2Pts.Add(new T3DVector(x + _BaseX, y + _BaseY, z + _BaseZ));
								_NewPoints++;
							}
						}
                    }
                    else
                        GetDXFGroup(out igroup, out Value);
                }

				if (entityLayer != null)
				{
					if (aline != null && aline.CoordsList.Count > 0)
					{
						if (forcePolyLineType)
						{
							T3DVector v = new T3DVector(x2, y2, z2);
							T3DTransMatrix mat = EVDxfHelper.CalcArbitraryAxes(v);

							foreach (T3DVector value in aline.CoordsList)
								mat.ApplyTo(value);
						}
						// The offset is applied after the transform because the block base is in
						// world coordinates.
						foreach (T3DVector value in aline.CoordsList)
							value.AddOffset(_BaseX, _BaseY, _BaseZ);
						if (icolor != 256)
							aline.DrawingColor = EVDxfHelper.ACI[icolor];
						_NewEntities++;
						if (_ProcessAsGroup)
							SetGroup(aline);
						else
						{
							_Owner.AddEntity(aline, false);
							_Owner.UndoManager.MarkForAddUndo(aline);
						}
					}
					else if (aline2Pts != null && aline2Pts.Count > 0)
					{
						// The mesh is always added directly, even in group mode, since SetGroup
						// takes only polylines; it may have points but no triangles.
						EVConnectedMesh aline2 = new EVConnectedMesh(aline2Pts, aline2Tri);
						aline2.Layer = entityLayer;
						_NewEntities++;
						_Owner.AddEntity(aline2, false);
						_Owner.UndoManager.MarkForAddUndo(aline2);
					}
				}
				// SEQEND has been consumed, so -1 makes ProcessEntities read a new group instead
				// of treating SEQEND as the next entity.
				igroup = -1;
			}

			// One-based vertex reference of a polyface mesh face
			private static bool IsVertexRef(int index, int count)
			{
				// With 5 vertices read, 1 to 5 are accepted, while 0, 6 and negative values are
				// not.
				return index >= 1 && index <= count;
			}

			private void SetGroup(PolylineClass aline)
			{
				// Entities without a layer are dropped rather than grouped; the first entity on a
				// layer creates that layer's group.
				if (aline?.Layer != null)
				{
					if (!_Groups.TryGetValue(aline.Layer.Name, out BaseGroupEntity group))
					{
						group = new BaseGroupEntity();
						group.Layer = aline.Layer;
						this._Groups.Add(aline.Layer.Name, group);
					}
					group.AddEntity(aline);
				}
			}

			// Read entities until end of section.  Ignore ones that we don't handle.  There are lots of ones that we don't handle.
			private void ProcessLWPolyLine()
			{
				double x = 0.0, y = 0.0, z = 0.0;
				double x2 = 0.0, y2 = 0.0, z2 = 1.0;
				int flags = 0;
				int numpoints = 0;
				bool foundP = false;
				// The block offset is captured before reading, as in ProcessPoint.
				double baseX = this._BaseX, baseY = this._BaseY, baseZ = this._BaseZ;
				PolylineClass aline = null;
				int icolor = 256;
				bool newline = false;
				Set<CodesToRead> foundZ1 = new Set<CodesToRead>();

				do
				{
					GetDXFGroup(out igroup, out Value);
					if ((igroup == 8) && (LastBlockValue != "INSERT"))
						entityLayer = SetLayer(Value);
					else if (igroup == 62)
					{
						int result;
						if ((int.TryParse(this.Value, out result)) && (result >= 0) && (result <= 256))
							icolor = result;
					}
					else if (igroup == 70)
					{
						if (!int.TryParse(this.Value, out flags))
							throw new EDXFIOerror(string.Format(strResources.stDXFInvalidNumber, this.Value));
						newline = (flags & 1) == 1;  // are we closed? bit 0 set
					}
					else if (igroup == 90)
					{
						if (!int.TryParse(this.Value, out numpoints))
							throw new EDXFIOerror(string.Format(strResources.stDXFInvalidNumber, this.Value));
					}
					else if ((igroup == 38) || (igroup == 30))
					{
						z = GetDoubleCoordinate();
						foundZ1 = foundZ1.Add(CodesToRead.Zcode);
					}
					else if ((igroup == 10) || (igroup == 20))
					{
						// The polyline is created at the first coordinate, so the closed flag and
						// layer must already have been read; a later code 70 or 8 does not change
						// the object.
						if (!foundP)
						{
							if (newline)
								aline = new PolylineClass(PolylineClassType.Polygon);
							else
								aline = new PolylineClass(PolylineClassType.Polyline);
							aline.Layer = entityLayer;
							foundP = true;
						}
						// this isn't a charitable reading of the dxf testament . . . assumes coordinates come
						// in the same order as input points . . .
						if (igroup == 10)
							x = GetDoubleCoordinate();
						else if (igroup == 20)
						{
							// Each code 20 completes a vertex from the last X and the current
							// elevation, so all vertices share one Z.
							y = GetDoubleCoordinate();
							aline.CoordsList.Add(new T3DVector(x, y, z));
							_NewPoints++;
						}
					}
					else if (igroup == 210)
						x2 = GetUnscaledDouble();
					else if (igroup == 220)
						y2 = GetUnscaledDouble();
					else if (igroup == 230)
						z2 = GetUnscaledDouble();
				}
				while (igroup != 0);

				if ((aline != null) && (entityLayer != null) && (aline.CoordsList.Count > 0))
				{
					// As for circles, the arbitrary-axis transform is applied only when the
					// extrusion direction leans off Z by more than 0.0001.
					if ((Math.Abs(x2) > 0.0001) || (Math.Abs(y2) > 0.0001))
					{
						T3DVector v = new T3DVector(x2, y2, z2);
						T3DTransMatrix mat = EVDxfHelper.CalcArbitraryAxes(v);

						foreach (T3DVector value in aline.CoordsList)
							mat.ApplyTo(value);
					}
					foreach (T3DVector value in aline.CoordsList)
						value.AddOffset(baseX, baseY, baseZ);
					if (icolor != 256)
						aline.DrawingColor = EVDxfHelper.ACI[icolor];
					_NewEntities++;
					if (_ProcessAsGroup)
						SetGroup(aline);
					else
					{
						_Owner.AddEntity(aline, false);
						_Owner.UndoManager.MarkForAddUndo(aline);
					}
				}
			}

			// Read entities until end of section.  Ignore ones that we don't handle.  There are lots of ones that we don't handle.
			private void ProcessText()
			{
				double x = 0, y = 0, z = 0;
				double x2 = 0, y2 = 0, z2 = 1;
				string thetext = "";
				double baseX = this._BaseX, baseY = this._BaseY, baseZ = this._BaseZ;
				// Defaults used when the entity has no code 40 or 50: a height of 4 and no
				// rotation.
				double textsize = 4.0;
				double thetangle = 0;
				int icolor = 256;
				Set<CodesToRead> foundText = new Set<CodesToRead>();

				do
				{
					GetDXFGroup(out igroup, out Value);
					if (igroup == 1)
					{
						thetext = Value;
						foundText = foundText.Add(CodesToRead.TextCode);
					}
					else if ((igroup == 8) && (LastBlockValue != "INSERT"))
						entityLayer = SetLayer(Value);
					else if (igroup == 62)
					{	//Color
						int result;
						if ((int.TryParse(this.Value, out result)) && (result >= 0) && (result <= 256))
							icolor = result;
					}
					else if (igroup == 10)
					{	//X
						x = GetDoubleCoordinate();
						foundText = foundText.Add(CodesToRead.Xcode);
					}
					else if (igroup == 20)
					{	//Y
						y = GetDoubleCoordinate();
						foundText = foundText.Add(CodesToRead.Ycode);
					}
					else if ((igroup == 30) || (igroup == 38))
					{	//Z or Elevation
						z = GetDoubleCoordinate();
						foundText = foundText.Add(CodesToRead.Zcode);
					}
					else if (igroup == 40)
						textsize = Math.Max(GetDoubleCoordinate(), 0.1);
					else if (igroup == 50)
						thetangle = GetUnscaledDouble();
					else if (igroup == 210)
						x2 = GetUnscaledDouble();
					else if (igroup == 220)
						y2 = GetUnscaledDouble();
					else if (igroup == 230)
						z2 = GetUnscaledDouble();
				}
				while (igroup != 0);

				// Text needs its string and all three insertion coordinates; height and rotation
				// fall back to the defaults above.
				if (entityLayer != null && foundText.Contains(CodesToRead.Xcode) && foundText.Contains(CodesToRead.Ycode) && foundText.Contains(CodesToRead.Zcode) && foundText.Contains(CodesToRead.TextCode))
				{
					TextClass atext = new TextClass();
					atext.Coords.AssignValues(x, y, z);

					if ((Math.Abs(x2) > 0.0001) || (Math.Abs(y2) > 0.0001))
					{
						T3DVector v = new T3DVector(x2, y2, z2);
						T3DTransMatrix mat = EVDxfHelper.CalcArbitraryAxes(v);
						mat.ApplyTo(atext.Coords);
					}
					atext.Coords.AddOffset(baseX, baseY, baseZ);
					atext.Layer = entityLayer;
					// TEXT and MTEXT both pass through ParseText, which strips backslash
					// formatting codes and unescaped braces.
					atext.Text = ParseText(thetext);
					atext.TextSize = textsize;
					// The normal is fixed to +Z, so the text lies in the XY plane even when an
					// extrusion direction moved its insertion point.
					atext.Normal = new T3DVector(0, 0, 1);
					double td = UnitsMgr.ConvertExternal(thetangle, UnitType.Angle);
					// The up direction is +Y rotated by the text angle: a td of π/2 gives (−1, 0,
					// 0), so the top of the text points along −X.
					atext.UpVector = new T3DVector(Math.Sin(-td), Math.Cos(-td), 0);
					if (icolor != 256)
						atext.DrawingColor = EVDxfHelper.ACI[icolor];
					_Owner.AddEntity(atext, false);
					_Owner.UndoManager.MarkForAddUndo(atext);
					_NewEntities++;
					_NewPoints++;
				}
			}

			// returns the text without the annotation included
			private string ParseText(string text)
			{
				// For example {\C1;Hello}\PWorld becomes Hello, a line break, then World: the
				// braces are dropped, \C1; is skipped up to its semicolon and \P becomes a line
				// break.
				StringBuilder retVal = new StringBuilder();
				for (int i = 0; i < text.Length; i++)
				{
					// (char)92 is the backslash; a backslash as the last character has nothing
					// after it and is copied as it stands.
					if (text[i] == (char)92 && i < text.Length - 1)
					{
						i++;
						// An escaped backslash or brace is kept as a literal; \C, \F, \H, \W, \Q,
						// \T and \S skip to their semicolon, which the for loop's increment then
						// steps past; any other escaped letter is dropped together with its
						// backslash.
						if (text[i] == (char)92 || text[i] == '{' || text[i] == '}')
							retVal.Append(text[i]);
						else if (text[i] == 'P')
							retVal.Append("\r\n");
						else if (text[i] == 'C' || text[i] == 'F' || text[i] == 'H' || text[i] == 'W' || text[i] == 'Q' || text[i] == 'T' || text[i] == 'S')
							while (i < text.Length && text[i] != ';')
								i++;
					}
					else if (text[i] != '{' && text[i] != '}')
						retVal.Append(text[i]);
				}
				return retVal.ToString();
			}

			// Read entities until end of section.  Ignore ones that we don't handle.  There are lots of ones that we don't handle.
			private void ProcessFaces()
			{
				double x = 0.0, y = 0.0, z = 0.0;
				double x2 = 0.0, y2 = 0.0, z2 = 0.0;
				double x3 = 0.0, y3 = 0.0, z3 = 0.0;
				double x4 = 0.0, y4 = 0.0, z4 = 0.0;
				// The block offset is captured before reading, as in ProcessPoint.
				double baseX = this._BaseX, baseY = this._BaseY, baseZ = this._BaseZ;
				Set<CodesToRead> foundFace = new Set<CodesToRead>();
				do
				{
					GetDXFGroup(out igroup, out Value);
					if ((igroup == 8) && (LastBlockValue != "INSERT"))
						entityLayer = SetLayer(Value);
					else if (igroup == 10)
					{
						x = GetDoubleCoordinate();
						foundFace = foundFace.Add(CodesToRead.Xcode);
					}
					else if (igroup == 20)
					{
						y = GetDoubleCoordinate();
						foundFace = foundFace.Add(CodesToRead.Ycode);
					}
					else if (igroup == 30)
					{
						z = GetDoubleCoordinate();
						foundFace = foundFace.Add(CodesToRead.Zcode);
					}
					else if (igroup == 11)
					{
						x2 = GetDoubleCoordinate();
						foundFace = foundFace.Add(CodesToRead.Xcode2);
					}
					else if (igroup == 21)
					{
						y2 = GetDoubleCoordinate();
						foundFace = foundFace.Add(CodesToRead.Ycode2);
					}
					else if (igroup == 31)
					{
						z2 = GetDoubleCoordinate();
						foundFace = foundFace.Add(CodesToRead.Zcode2);
					}
					else if (igroup == 12)
					{
						x3 = GetDoubleCoordinate();
						foundFace = foundFace.Add(CodesToRead.Xcode3);
					}
					else if (igroup == 22)
					{
						y3 = GetDoubleCoordinate();
						foundFace = foundFace.Add(CodesToRead.Ycode3);
					}
					else if (igroup == 32)
					{
						z3 = GetDoubleCoordinate();
						foundFace = foundFace.Add(CodesToRead.Zcode3);
					}
					else if (igroup == 13)
					{
						x4 = GetDoubleCoordinate();
						foundFace = foundFace.Add(CodesToRead.Xcode4);
					}
					else if (igroup == 23)
					{
						y4 = GetDoubleCoordinate();
						foundFace = foundFace.Add(CodesToRead.Ycode4);
					}
					else if (igroup == 33)
					{
						z4 = GetDoubleCoordinate();
						foundFace = foundFace.Add(CodesToRead.Zcode4);
					}
					else if (igroup == 38)
					{
						// Code 38 gives one elevation to all four corners and counts as a Z for
						// each.
						z4 = GetDoubleCoordinate();
						z = z4;
						z2 = z4;
						z3 = z4;
						foundFace = foundFace.Add(CodesToRead.Zcode);
						foundFace = foundFace.Add(CodesToRead.Zcode2);
						foundFace = foundFace.Add(CodesToRead.Zcode3);
						foundFace = foundFace.Add(CodesToRead.Zcode4);
					}
				}
				while (igroup != 0);

				// Three full corners are required; the fourth is optional.
				if (entityLayer != null && foundFace.Contains(CodesToRead.Xcode) && foundFace.Contains(CodesToRead.Ycode) && foundFace.Contains(CodesToRead.Zcode) && 
					foundFace.Contains(CodesToRead.Xcode2) && foundFace.Contains(CodesToRead.Ycode2) && foundFace.Contains(CodesToRead.Zcode2) &&
					foundFace.Contains(CodesToRead.Xcode3) && foundFace.Contains(CodesToRead.Ycode3) && foundFace.Contains(CodesToRead.Zcode3))
				{
					PolylineClass aline = new PolylineClass();
					aline.PolylineType = PolylineClassType.Polygon;
					aline.CoordsList.Add(new T3DVector(x + baseX, y + baseY, z + baseZ));
					aline.CoordsList.Add(new T3DVector(x2 + baseX, y2 + baseY, z2 + baseZ));
					aline.CoordsList.Add(new T3DVector(x3 + baseX, y3 + baseY, z3 + baseZ));
					if (foundFace.Contains(CodesToRead.Xcode4) && foundFace.Contains(CodesToRead.Ycode4) && foundFace.Contains(CodesToRead.Zcode4))
					{
						// A fourth corner within 0.001 of the first on every axis counts as a
						// repeat and is left out, giving a triangle.
						if ((Math.Abs(x4 - x) > 0.001) || (Math.Abs(y4 - y) > 0.001) || (Math.Abs(z4 - z) > 0.001))
							aline.CoordsList.Add(new T3DVector(x4 + baseX, y4 + baseY, z4 + baseZ));
					}
					aline.Layer = entityLayer;
					_Owner.AddEntity(aline, false);
					_Owner.UndoManager.MarkForAddUndo(aline);
					_NewEntities++;
					// Counts 3 or 4 points, depending on whether the fourth corner was kept.
					_NewPoints += aline.Count;
				}
			}

			// Read entities until end of section.  Ignore ones that we don't handle.  There are lots of ones that we don't handle.
			private void ProcessBlock()
			{
				double x = 0.0, y = 0.0, z = 0.0;
				double x1 = 0.0, y1 = 0, z1 = 1;
				Set<CodesToRead> foundBlock = new Set<CodesToRead>();
				// Holds the code 70 attributes-follow flag; only an INSERT whose flag is 0 is
				// expanded.
				int icolor = 0;
				int blockNumber = -1;

				do
				{
					GetDXFGroup(out igroup, out Value);
					if (igroup == 8)
						entityLayer = SetLayer(Value);
					else if (igroup == 2)
					{
						// Looks the name up among the BLOCKS definitions; with duplicate names the
						// last match wins, and an unknown name leaves BlockName unset so the
						// INSERT is not expanded.
						for (int i = 0; i < _Blocks.Count; i++)
							if (_Blocks[i].Name == this.Value)
							{
								blockNumber = i;
								foundBlock = foundBlock.Add(CodesToRead.BlockName);
							}
					}
					else if (igroup == 70)
					{	//Attributes-follow flag
						if (!int.TryParse(this.Value, out icolor))
							throw new EDXFIOerror(string.Format(strResources.stDXFInvalidNumber, this.Value));
					}
					else if (igroup == 10)
					{	//X
						x = GetDoubleCoordinate();
						foundBlock = foundBlock.Add(CodesToRead.Xcode);
					}
					else if (igroup == 20)
					{	//Y
						y = GetDoubleCoordinate();
						foundBlock = foundBlock.Add(CodesToRead.Ycode);
					}
					else if ((igroup == 30) || (igroup == 38))
					{	//Z
						z = GetDoubleCoordinate();
						foundBlock = foundBlock.Add(CodesToRead.Zcode);
					}
					else if (igroup == 210)
						x1 = GetUnscaledDouble();
					else if (igroup == 220)
						y1 = GetUnscaledDouble();
					else if (igroup == 230)
						z1 = GetUnscaledDouble();
				}
				while (igroup != 0);

				if (entityLayer != null && icolor == 0 && foundBlock.Contains(CodesToRead.Xcode) && foundBlock.Contains(CodesToRead.Ycode) && foundBlock.Contains(CodesToRead.Zcode) && foundBlock.Contains(CodesToRead.BlockName))
				{
					// Replay restarts at the first stored group of the block.
					blockIndex = 0;
					// Blocks whose definition had a non-zero code 70 are not expanded, and iblock
					// stays -1 so reading continues from the file.
					if (!_Blocks[blockNumber].Skip)
					{
						iblock = blockNumber;
						T3DVector v = new T3DVector(x, y, z);
						// The insertion point is moved into world coordinates only when the
						// extrusion direction leans off Z.
						if ((Math.Abs(x1) > 0.0001) || (Math.Abs(y1) > 0.0001))
						{
							T3DVector u = new T3DVector(x1, y1, z1);
							T3DTransMatrix mat = EVDxfHelper.CalcArbitraryAxes(u);
							mat.ApplyTo(v);
						}
						// The offset moves the block's own origin onto the insertion point: a
						// block with origin (10, 0, 0) inserted at (100, 50, 0) gives an offset of
						// (90, 50, 0), which is added to every coordinate replayed from that
						// block.
						_BaseX = v.X - _Blocks[iblock].OriginX;
						_BaseY = v.Y - _Blocks[iblock].OriginY;
						_BaseZ = v.Z - _Blocks[iblock].OriginZ;
						if (AddPointAtBlock)
						{
							PointClass point = new PointClass();
							point.Coords.AssignValues(_BaseX, _BaseY, _BaseZ);
							point.Layer = entityLayer;
							_Owner.AddEntity(point, false);
							_Owner.UndoManager.MarkForAddUndo(point);
							_NewPoints++;
						}
						// Value now holds the name of the entity after the INSERT. It is saved for
						// GetDXFGroup to return when the replay ends, and Value is cleared so
						// ProcessEntities does not dispatch that entity before the block's
						// contents.
						LastBlockValue = Value.ToUpper();
						Value = "";
					}
					else
						iblock = -1;
				}
			}

			private void AddGroups()
			{
				// Runs once, after ENDSEC of ENTITIES, so each group already holds every line and
				// polyline read on its layer.
				foreach(var group in this._Groups.Values)
				{
					_Owner.AddEntity(group, false);
					_Owner.UndoManager.MarkForAddUndo(group);
				}
			}

			private void ProcessEntities()
			{
				// -1 forces the first read; after that a read happens only when the last handler
				// did not leave a code 0 group behind.
				igroup = -1;
				long ticks = 0;

				// DXF files can group entities by layer using a Group command followed by the 
				// entities belonging to that group.  For simplicity, we do not start processing the
				// entity until we transition back to layer zero.  Also, we skip reading the 
				// command and let it refill in the get command next time.

				do
				{
					if (igroup != 0)
						GetDXFGroup(out igroup, out Value);
					// Every handler returns with the following code 0 group in igroup and Value,
					// so the next pass dispatches it without reading.
					if (igroup == 0)
					{
						if (Value == "POINT")
							ProcessPoint();
						else
						{
							if (Value == "ARC")
								ProcessArc();
							else
							{
								if (Value == "CIRCLE")
									ProcessCircle();
								else
								{
									if (Value == "LINE")
										ProcessLine();
									else
									{
										if (Value == "POLYLINE")
											ProcessPolyLine();
										else
										{
											if (Value == "LWPOLYLINE")
												ProcessLWPolyLine();
											else
											{
												if (Value == "TEXT" || Value == "MTEXT")
													ProcessText();
												else
												{
													if (Value == "3DFACE")
														ProcessFaces();
													else
													{
														// Unhandled entity types set igroup to -1, so their
														// groups are read and skipped until the next code 0.
														if (Value == "INSERT")
															ProcessBlock();
														else if (Value != "ENDSEC")
															igroup = -1;
													}
												}
											}
										}
									}
								}
							}
						}
					}
					// Progress is posted each time the stream position passes another 65536 bytes
					// (4096 × 16), and DoEvents lets the window repaint during a long import. The
					// percentage uses integer division: 300000 of 1200000 bytes gives 25.
					if (_Reader.BaseStream.Position > ticks)
					{
						NotificationMgr.PostNotification(new NotificationStatusProgress(_Reader.BaseStream.Position * 100 / _Reader.BaseStream.Length, string.Format("{0:d} / {1:d}", _Reader.BaseStream.Position, _Reader.BaseStream.Length)));
						ticks += 4096 * 16;
						System.Windows.Forms.Application.DoEvents();
					}
				}
				while ((igroup != 0) || (Value != "ENDSEC"));

				if (_ProcessAsGroup)
					AddGroups();
			}

			private void ProcessPoints(bool processAsGroup)
			{
				// Group mode gives one Points-type polyline per layer holding all its points;
				// otherwise each point becomes its own PointClass. In both cases the layer is
				// found again through SetLayer from the buffer key.
				if (processAsGroup)
				{
					foreach (var layerPoints in this._LayerPoints)
					{
						ILayer layer = this.SetLayer(layerPoints.Key);
						PolylineClass points = new PolylineClass(PolylineClassType.Points);
						points.Layer = layer;
						points.CoordsList.AddRange(layerPoints.Value);
						_Owner.AddEntity(points, false);
						_Owner.UndoManager.MarkForAddUndo(points);
					}
				}
				else
				{
					foreach (var layerPoints in this._LayerPoints)
					{
						ILayer layer = this.SetLayer(layerPoints.Key);
						foreach (var point in layerPoints.Value)
						{
							PointClass newPoint = new PointClass(point, layer);
							_Owner.AddEntity(newPoint, false);
							_Owner.UndoManager.MarkForAddUndo(newPoint);
						}
					}
				}
			}

			// Reads the next code and value pair from the file.
			private void ReadDXFGroup(out int igroup, out string value)
			{
				// The first line is the group code; a missing line or a code that is not an
				// integer throws EDXFIOerror.
				string valueString = this._Reader.ReadLine();
				if (valueString == null)
					throw new EDXFIOerror(strResources.stDXFEofError);
				if (!int.TryParse(valueString, out igroup))
					throw new EDXFIOerror(strResources.stDXFFormatError);

				valueString = _Reader.ReadLine();
				if (valueString == null)
					throw new EDXFIOerror(strResources.stDXFEofError);
				// Collect an extension dictionary up to its closing brace into a single value
				if (valueString.Trim().ToUpper() == "{ACAD_XDICTIONARY")
				{
					// Every line up to and including the closing brace is joined with newlines
					// into this one value, so the code and value lines inside the dictionary are
					// never parsed as groups.
					string ack = _Reader.ReadLine();
					if (ack != null)
					{
						while (ack != "}")
						{
							valueString += Environment.NewLine + ack;
							ack = _Reader.ReadLine();
							if (ack == null)
								throw new EDXFIOerror(strResources.stDXFEofError);
						}
						valueString += Environment.NewLine + ack;
					}
					else
						throw new EDXFIOerror(strResources.stDXFEofError);
				}
				// Values are trimmed, so comparisons such as the EOF and ENDSEC tests ignore
				// surrounding spaces.
				value = valueString.Trim();
			}

			// Read lines from the file or a block - the lines are recovered from memory and not really read from the file.
			// Lines not required are ignored
			private void GetDXFGroup(out int icode, out string avalue)
			{
				// An iblock of -1 means the group comes from the file; otherwise the next stored
				// group of block iblock is returned.
				if (iblock == -1)
					ReadDXFGroup(out icode, out avalue);
				else
				{
					TBlock block = _Blocks[iblock];
					// The replay ends at ENDBLK or when the stored groups run out.
					if ((blockIndex >= block.Groups.Count) || ((block.Groups[blockIndex]._icode == 0) && (block.Groups[blockIndex]._value == "ENDBLK")))
					{
						// End of block
						iblock = -1;
						blockIndex = 0;
						// The offset goes back to zero so entities after the block are not
						// shifted.
						_BaseX = 0;
						_BaseY = 0;
						_BaseZ = 0;
						// generate the end of section code
						icode = 0;
						// The returned code 0 carries the entity name saved by ProcessBlock, so
						// the entity that followed the INSERT in the file is dispatched next.
						avalue = LastBlockValue;
						LastBlockValue = "";
					}
					else
					{
						icode = block.Groups[blockIndex]._icode;
						avalue = block.Groups[blockIndex]._value;
						blockIndex++;
					}
				}
			}

			private void ProcessHeader()
			{
				do
				{
					GetDXFGroup(out igroup, out Value);
					// Only $ANGBASE and $ANGDIR are used; each variable's value is the group
					// straight after its code 9 name.
					if (igroup == 9 && Value == "$ANGBASE")
					{
						GetDXFGroup(out igroup, out Value);
						if (igroup == 50)
						{
							AngleBase = GetUnscaledDouble();
						}
					}
					if (igroup == 9 && Value == "$ANGDIR")
					{
						GetDXFGroup(out igroup, out Value);
						if (igroup == 70)
						{
							int result;
							if (int.TryParse(Value, out result))
							{
								// 0 means counter-clockwise; any other number makes ProcessArc
								// measure angles clockwise.
								AngleDirectionCCW = result == 0;
							}
						}
					}
				}
				while (!((igroup == 0) && (Value == "ENDSEC")));
			}

			// Reads blocks into de table
			private void ProcessBlocks()
			{
				double x = 0.0, y = 0.0, z = 0.0;
				Set<CodesToRead> foundBlock = new Set<CodesToRead>();
				int igroup = -1;

				do
				{
					GetDXFGroup(out igroup, out Value);

					if (igroup == 0 && Value == "BLOCK")
					{
						TBlock block = new TBlock();
						_Blocks.Add(block);
						// Groups before the block's first code 0 are its header (name, base point,
						// flags); from that code 0 on, every group up to and including ENDBLK is
						// stored for replay.
						bool saveNext = false;
						do
						{
							GetDXFGroup(out igroup, out Value);
							if (!saveNext)
							{
								if (igroup == 0)
								{
									if (foundBlock.Contains(CodesToRead.Xcode) && foundBlock.Contains(CodesToRead.Ycode) && foundBlock.Contains(CodesToRead.Zcode))
									{
										block.OriginX = x;
										block.OriginY = y;
										block.OriginZ = z;
									}
									saveNext = true;
								}
								else if (igroup == 2)
								{
									block.Name = Value;
								}
								else if (igroup == 10)
								{
									x = GetDoubleCoordinate();
									foundBlock = foundBlock.Add(CodesToRead.Xcode);
								}
								else if (igroup == 20)
								{
									y = GetDoubleCoordinate();
									foundBlock = foundBlock.Add(CodesToRead.Ycode);
								}
								else if (igroup == 30)
								{
									z = GetDoubleCoordinate();
									foundBlock = foundBlock.Add(CodesToRead.Zcode);
								}
								else if (igroup == 70)
								{
									int result;
									if (!int.TryParse(Value, out result))
										throw new EDXFIOerror(string.Format(strResources.stDXFInvalidNumber, this.Value));
									// Any non-zero block flag marks the block to be passed over by
									// ProcessBlock.
									block.Skip = result != 0;
								}
							}
							// Stored values are raw strings, so scaling and unit conversion happen
							// when they are replayed.
							if (saveNext)
								block.AddGroup(igroup, Value);
						}
						while (!((igroup == 0) && (Value == "ENDBLK")));
					}
				}
				while (!((igroup == 0) && (Value == "ENDSEC")));
			}

			/// <summary>
			/// One stored code and value pair, kept as read so it can be returned again by
			/// GetDXFGroup.
			/// </summary>
			private class TGroup
			{
				public TGroup(int acode, string avalue)
				{
					_icode = acode;
					_value = avalue;
				}

				public override string ToString()
				{
					return "Group " + _icode.ToString() + " " + _value;
				}

				public int _icode;
				public string _value;
			}

			/// <summary>
			/// A block definition or table entry: its name, base point, skip flag and stored
			/// groups.
			/// </summary>
			private class TBlock
			{
				public string Name;
				public double OriginX;
				public double OriginY;
				public double OriginZ;
				public bool Skip;
				public List<TGroup> Groups = new List<TGroup>();

				public void AddGroup(int acode, string avalue)
				{
					Groups.Add(new TGroup(acode, avalue));
				}

				public override string ToString()
				{
					return "Block " + Name + " size " + Groups.Count.ToString();
				}
			}

			/// <summary>
			/// A table from the TABLES section with the entries read from it; MaxNum holds the
			/// table's code 70 value.
			/// </summary>
			private class TTable
			{
				public List<TBlock> Blocks = new List<TBlock>();
				public string Name;
				public int MaxNum;

				public TBlock AddBlock(string avalue)
				{
					TBlock block = new TBlock();
					block.Name = avalue;
					Blocks.Add(block);
					return block;
				}

				public override string ToString()
				{
					return "Table " + Name + " max " + MaxNum.ToString() + " actual size " + Blocks.Count.ToString();
				}
			}

			/// <summary>
			/// A triangle with its layer; DefaultComparer orders faces by layer name for
			/// ProcessSurfaces.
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

				public static int DefaultComparer(T3DFace f1, T3DFace f2)
				{
					return f1._Layer.Name.CompareTo(f2._Layer.Name);
				}
			}

			// Reads the tables into de table
			private void ProcessTables()
			{
				int igroup = -1;
				do
				{
					GetDXFGroup(out igroup, out Value);

					if (igroup == 0 && Value == "TABLE")
					{
						TTable table = new TTable();
						_Tables.Add(table);
						// The table header runs to the first code 0, whose value is the type of
						// the first entry.
						do
						{
							GetDXFGroup(out igroup, out Value);
							if (igroup == 2)
							{
								table.Name = Value;
							}
							else if (igroup == 70)
							{
								int result;
								if (int.TryParse(this.Value, out result))
								{
									table.MaxNum = result;
								}
							}
						}
						while (igroup != 0);
						do
						{
							// Only entries whose type matches the table name are kept, each with
							// its groups up to the next code 0; anything else is skipped until
							// ENDTAB.
							if (Value == table.Name)
							{
								TBlock block = new TBlock();
								table.Blocks.Add(block);
								block.Name = Value;
								do
								{
									GetDXFGroup(out igroup, out Value);
									if (igroup != 0)
									{
										block.AddGroup(igroup, Value);
									}
								}
								while (igroup != 0);
							}
							else
							{
								if (Value != "ENDTAB")
									GetDXFGroup(out igroup, out Value);
							}
						}
						while (!((igroup == 0) && (Value == "ENDTAB")));
					}
				}
				while (!((igroup == 0) && (Value == "ENDSEC")));

				// Extract useful table info for layers
				foreach (var table in this._Tables)
				{
					if (table.Name == "LAYER")
					{
						foreach (var block in table.Blocks)
						{
							string layerName = "";
							Color color = Color.Black;
							BaseLayer.LayerLineStyle layerLineStyle = BaseLayer.LayerLineStyle.Solid;
							foreach (var group in block.Groups)
							{
								if (group._icode == 2)
									layerName = group._value;
								else if (group._icode == 62)
								{
									int colorIndex;
									if (int.TryParse(group._value, out colorIndex))
									{
										// Colour numbers outside 0 to 255 leave the layer black.
										if (colorIndex >= 0 && colorIndex <= 255)
											color = EVDxfHelper.ACI[colorIndex];
									}
								}
								else if (group._icode == 6)
								{
									// Linetype names are matched by substring, so DASHDOT counts
									// as dashed and names with neither word stay solid.
									if (group._value.ToUpper().Contains("DASH"))
										layerLineStyle = BaseLayer.LayerLineStyle.Dashed;
									else if (group._value.ToUpper().Contains("DOT"))
										layerLineStyle = BaseLayer.LayerLineStyle.Dotted;
								}
							}
							// Blank names are skipped, and for duplicate names the first entry
							// wins.
							if (layerName.Trim() != "" && !this._LayerTable.ContainsKey(layerName.Trim()))
								this._LayerTable.Add(layerName.Trim(), new EVDxfHelper.DXFLayerDef(layerLineStyle, color));
						}
					}
				}
			}

			private void ProcessSurfaces()
			{
				// Don't create multiple surfaces if we don't find any faces.
				if (_Faces.Count == 0)
					return;
				// Sort all the faces by layer
				_Faces.Sort(T3DFace.DefaultComparer);
				// Create groups of faces by layer
				ILayer layerStart = _Faces[0]._Layer;
				// After sorting, faces on one layer sit together, so each run becomes one surface:
				// faces on layers A, A, B give a surface of 6 points on A and one of 3 points on
				// B.
				int faceIndex = 0;
				List<T3DVector> points = new List<T3DVector>();
				while (faceIndex < _Faces.Count)
				{
					if (layerStart == _Faces[faceIndex]._Layer)
					{
						points.Add(_Faces[faceIndex]._P1);
						points.Add(_Faces[faceIndex]._P2);
						points.Add(_Faces[faceIndex]._P3);
					}
					faceIndex++;
					if (faceIndex == _Faces.Count || (layerStart != _Faces[faceIndex]._Layer))
					{
						SPCommon.SPSurfaceClass surface = new SPCommon.SPSurfaceClass(layerStart);
						// The corners of every face in the run are handed to EVDelaunay as one
						// list.
						surface.Delaunay = new EVDelaunay(points,true);
						_Owner.AddEntity(surface, false);
						_Owner.UndoManager.MarkForAddUndo(surface);
						_NewEntities++;
						_NewPoints += surface.Delaunay.NumPoints;
						if (faceIndex < _Faces.Count)
							layerStart = _Faces[faceIndex]._Layer;
						points.Clear();
					}
				}
			}

			/// <summary>
			/// Markers for the group codes a handler has seen, used to check the required values
			/// before an entity is built.
			/// </summary>
			private enum CodesToRead
			{
				Xcode,
				Ycode,
				Zcode,
				X1code,
				Y1code,
				Z1code,
				TextCode,
				BlockName,
				Rcode,
				Xcode2,
				Ycode2,
				Zcode2,
				Xcode3,
				Ycode3,
				Zcode3,
				Xcode4,
				Ycode4,
				Zcode4
			}
		}

		// Three different ways of calling this function but they are all doing essentially
		// the same job - reading a dxf file.  Depending on the source on the import we transfer the lines
		// into the entity owner one by one or as a group.

		public static void ReadDXF(string filename, BaseEntityOwner owner, out int nEntities, out int nPoints, out int nLayers, double scaleFactor = 1.0)
		{
			EVDxfHelper.Initialise();
			nEntities = 0;
			nPoints = 0;
			nLayers = 0;
			NotificationMgr.PostNotification(new QuateLio.NotificationStatusProgress(0, Properties.strResources.stDXFImport));
			System.Windows.Forms.Application.UseWaitCursor = true;
			// The wait cursor and the completion notification are reset in finally, so they are
			// restored even when reading throws.
			try
			{
				using (StreamReader reader = new StreamReader(filename))
				{
					// The constructor is given false, so this overload never groups lines or
					// polylines; points are grouped only if the user accepts the point cloud
					// prompt.
					DXFReader dxfReader = new DXFReader(reader, owner, scaleFactor, false);
					owner.UndoManager.BeginTransaction(Properties.strResources.stDXFUndoImport);
					dxfReader.ReadDXF();
					nEntities = dxfReader._NewEntities;
					nPoints = dxfReader._NewPoints;
					nLayers = dxfReader._NewLayers;
					// An import that added no entities is aborted, so no empty undo step is left.
					if (nEntities > 0)
						owner.UndoManager.CommitTransaction();
					else
						owner.UndoManager.AbortTransaction();
				}
			}
			finally
			{
				System.Windows.Forms.Application.UseWaitCursor = false;
				NotificationMgr.PostNotification(new QuateLio.NotificationStatusProgress(0, Properties.strResources.stDXFCompletedImport));
			}
		}
		/// <summary>
		/// Convenience overload that discards the counts.
		/// </summary>
		public static void ReadDXF(string filename, BaseEntityOwner owner, bool processAsGroup, DxfPointFilter filter, double scaleFactor = 1.0)
		{
			int nEntities, nPoints, nLayers;
			ReadDXF(filename, owner, processAsGroup, filter, out nEntities, out nPoints, out nLayers, scaleFactor);
		}
		public static void ReadDXF(string filename, BaseEntityOwner owner, bool processAsGroup, DxfPointFilter filter, out int nEntities, out int nPoints, out int nLayers, double scaleFactor = 1.0)
		{
			EVDxfHelper.Initialise();
			NotificationMgr.PostNotification(new QuateLio.NotificationStatusProgress(0, Properties.strResources.stDXFImport));
			System.Windows.Forms.Application.UseWaitCursor = true;
			try
			{
				// FileShare.ReadWrite lets the file be opened while another process still has it
				// open for writing.
				using (FileStream fileStream = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
				{
					using (StreamReader reader = new StreamReader(fileStream))
					{
						// The grouping choice comes from ReadDXF(processAsGroup), which overwrites
						// the false passed to the constructor.
						DXFReader dxfReader = new DXFReader(reader, owner, scaleFactor, false);
						dxfReader._PointFilter = filter;
						owner.UndoManager.BeginTransaction(Properties.strResources.stDXFUndoImport);
						dxfReader.ReadDXF(processAsGroup);
						nEntities = dxfReader._NewEntities;
						nPoints = dxfReader._NewPoints;
						nLayers = dxfReader._NewLayers;
						// The transaction is committed even when nothing was imported.
						owner.UndoManager.CommitTransaction();
						reader.Close();
					}
				}
			}
			finally
			{
				System.Windows.Forms.Application.UseWaitCursor = false;
				NotificationMgr.PostNotification(new QuateLio.NotificationStatusProgress(0, Properties.strResources.stDXFCompletedImport));
			}
		}

	}
}
