/*
 * Reads a Surpac STR text file line by line and adds its contents to a blast as points, polylines,
 * polygons or drill holes inside one undo transaction. Each record after the two header lines is a
 * comma-separated line: a string number, then coordinates at the columns the template names. Point
 * records collect in a list until a record with string number 0 and all-zero coordinates closes
 * the segment, which is then turned into one entity. A closing record that also has "END" in field
 * 4 stops reading. The hole import tries to build a hole from each segment and falls back to the
 * string import when it cannot.
 */
using System;
using QuateLio;
using System.Collections.Generic;
using Galmevo.EVLibrary;
using System.Drawing;
using Calnoza.WinForms;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Classes;
using Galmevo.SPCommon.Forms;
using Calnoza.Utils;
using Galmevo.SPCommon.Properties;

namespace Galmevo.SPCommon.Imports
{
	public class SPImportSurpacSTR
	{
		/// <summary>
		/// Invariant culture makes numbers parse with '.' as the decimal separator whatever the
		/// machine's locale is, so "1.5" reads as one and a half.
		/// </summary>
		private readonly System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.InvariantCulture;

		/// <summary>
		/// New import layers take a colour from this table by the layer group's count modulo its
		/// length, so colours repeat after eight: a count of 9 gives index 1, Red.
		/// </summary>
		public static System.Drawing.Color[] LAYER_COLORS = { Color.Black, Color.Red, Color.Blue, Color.Lime, Color.Fuchsia, Color.Teal, Color.Maroon, Color.Purple };

		SPBaseBlast _Blast;
		HoleDesignData _HoleData;
		/// <summary>
		/// The counters are only ever incremented, never reset here, so the out values report
		/// totals for every import made with this instance.
		/// </summary>
		int _nHoles;
		int _nPoints;
		int _nLines;
		int _nPolygons;
		/// <summary>
		/// The last non-zero string number seen. Closing records carry 0, so this still holds the
		/// segment's own string number when the segment is turned into an entity.
		/// </summary>
		int _id;
		/// <summary>
		/// Hole ID taken from the first point record of the current segment. Empty means the next
		/// automatic hole ID is used instead.
		/// </summary>
		string _HoleID = "";
		bool _ImportIDStringsAsHoleTypes;
		/// <summary>
		/// The inclusive range of string numbers that map to hole types when that option is on.
		/// </summary>
		int _IDStringOfHoleTypeOne = 1;
		int _IDStringOfHoleTypeMax = CDDefinitions.MAX_HOLE_TYPES;

		SurpacImportTemplate _Template;

		/// <summary>
		/// Reverse coordinates if importing holes?
		/// </summary>
		public bool ReverseHoleCoordinates { get; set; } = true;

		/// <summary>
		/// Create a new Galmevo.SPCommon.SPImportSurpacSTR
		/// </summary>
		public SPImportSurpacSTR()
		{
		}

		/// <summary>
		/// Create a new Galmevo.SPCommon.SPImportSurpacSTR
		/// </summary>
		public SPImportSurpacSTR(bool importIDStringsAsHoleTypes, int idStringOfHoleTypeOne)
		{
			this._ImportIDStringsAsHoleTypes = importIDStringsAsHoleTypes;
			// The value is clamped to at least 1, and the range spans MAX_HOLE_TYPES numbers. For
			// example, 5 gives the range 5 to 5+MAX_HOLE_TYPES-1, and string 5 becomes hole type
			// 0.
			this._IDStringOfHoleTypeOne = Math.Max(1, idStringOfHoleTypeOne);
			this._IDStringOfHoleTypeMax = _IDStringOfHoleTypeOne + CDDefinitions.MAX_HOLE_TYPES - 1;
		}

		/// <summary>
		/// Create a new Galmevo.SPCommon.SPImportSurpacSTR
		/// </summary>
		public SPImportSurpacSTR(SurpacImportTemplate template)
		{
			this._Template = template;
		}

		/// <summary>
		/// Import ID Strings As Hole Types
		/// </summary>
		public bool ImportIDStringsAsHoleTypes
		{
			get { return _ImportIDStringsAsHoleTypes; }
			set { _ImportIDStringsAsHoleTypes = value; }
		}

		/// <summary>
		/// The ID string of hole type zero (ID string - hole type = ID string of hole type zero)
		/// </summary>
		public int IDStringOfHoleTypeOne
		{
			get { return _IDStringOfHoleTypeOne; }
			set
			{
				// Keeps the maximum in step with the clamped start, as the constructor does.
				this._IDStringOfHoleTypeOne = Math.Max(1, value);
				this._IDStringOfHoleTypeMax = _IDStringOfHoleTypeOne + CDDefinitions.MAX_HOLE_TYPES - 1;
			}
		}

		private bool ImportDiam
		{
			// True when the template names a diameter column, meaning each hole's diameter is read
			// from the file rather than entered by the user.
			get { return _Template.Diameter != -1; }
		}

		/// <summary>
		/// Reads points, lines and polygons from a Surpac STR file into a blast in memory
		/// </summary>
		/// <param name="owner">SPBaseBlast object model to add the holes to</param>
		/// <param name="filename">the surpack STR file to read holes from</param>
		/// <param name="nPoints">number of points read</param>
		/// <param name="nLines">number of lines read</param>
		/// <param name="nPolygons">number of polygons read</param>
		public void ImportSurpacStrFileAsStrings(SPBaseBlast owner, string filename, out int nPoints, out int nLines, out int nPolygons)
		{
			this._Blast = owner;
			using (System.IO.TextReader SR = new System.IO.StreamReader(filename))
			{
				List<T3DVector> pointCol = new List<T3DVector>();
				// All entities added while reading belong to this one undo step. It is committed
				// even when a bad line stops the import, so entities read before that line remain.
				BlastContext.Context.UndoManager.BeginTransaction(StrResources.stImportSurpacFile);

				// The first two lines are headers and are not parsed.
				SR.ReadLine();
				SR.ReadLine();

				bool eof = false;
				string aLine;

				// The loop ends at end of stream, at an END record, or at the first line that
				// fails to parse. In the last case a message is shown.
				do
				{
					aLine = SR.ReadLine();
					if ((aLine != null) && (!ParseLineAsString(aLine, pointCol, out eof)))
					{
						XtraMessageBox.Show(StrResources.stImportSurpacError);
						eof = true;
					}
				} while ((!eof) && (aLine != null));
				SR.Close();
			}
			BlastContext.Context.UndoManager.CommitTransaction();
			owner.Invalidate(SPInvalidationSet.INVLD_ALL);
			owner.RefreshViews(false);
			// Layer 2 is shown after every import, whether or not anything was added to it.
			owner.LayerManager.LayerByID(2).Visible = true;
			nPoints = _nPoints;
			nLines = _nLines;
			nPolygons = _nPolygons;
		}

		/// <summary>
		/// Reads holes from a Surpac STR file into a blast in memory; a string that makes no hole is read as a point, line or polygon
		/// </summary>
		/// <param name="owner">SPBaseBlast object model to add the holes to</param>
		/// <param name="filename">the surpack STR file to read holes from</param>
		/// <param name="nHoles">the number of holes read</param>
		/// <param name="nPoints">number of points read</param>
		/// <param name="nLines">number of lines read</param>
		/// <param name="nPolygons">number of polygons read</param>
		public void ImportSurpacStrFileAsHoles(SPBaseBlast owner, string filename, out int nHoles, out int nPoints, out int nLines, out int nPolygons)
		{
			this._Blast = owner;
			_HoleData = null;

			// With a diameter column, the hole data starts as a copy of the primary defaults with
			// diameter 0, so a diameter must come from the file. Otherwise the user is asked for
			// the hole properties.
			if (ImportDiam)
			{
				_HoleData = new HoleDesignData();
				_HoleData.AssignData(owner.SPDesignData.HoleDefaults.PrimaryDesignData(), UndoManager.AssignDataType.Clone);
				_HoleData.DrillDiameter = 0;
			}
			else if (!frmDefaultHoleProps.Execute(AppUtils.MainForm, out _HoleData,false)) //Not using the "_Template.Diameter" so prompt for diameter
			{
				// If the dialog is cancelled, the file is not opened and every count is returned
				// as 0.
				nHoles = nPoints = nLines = nPolygons = 0;
				return;
			}

			using (System.IO.TextReader SR = new System.IO.StreamReader(filename))
			{
				List<T3DVector> pointCol = new List<T3DVector>();
				BlastContext.Context.UndoManager.BeginTransaction(StrResources.stImportSurpacFile);


				SR.ReadLine();
				SR.ReadLine();

				bool eof = false;
				string aLine;

				do
				{
					aLine = SR.ReadLine();
					if ((aLine != null) && (!ParseLineAsHole(aLine, pointCol, out eof)))
					{
						XtraMessageBox.Show(StrResources.stImportSurpacError);
						eof = true;
					}
				} while ((!eof) && (aLine != null));
				SR.Close();
			}
			BlastContext.Context.UndoManager.CommitTransaction();
			owner.Invalidate(SPInvalidationSet.INVLD_ALL);
			owner.RefreshViews(false);
			owner.LayerManager.LayerByID(2).Visible = true;
			nHoles = _nHoles;
			nPoints = _nPoints;
			nLines = _nLines;
			nPolygons = _nPolygons;
		}

		private bool ParseLineAsString(string aLine, List<T3DVector> pointCol, out bool eof)
		{
			string[] splitStr = aLine.Split(new char[] { ',' });

			if (splitStr.Length == 0)
			{
				throw new Exception(StrResources.stInvalidStrFile);
			}

			int strNo;
			double XCoord, YCoord, ZCoord;
			// Any record whose string number or coordinates do not parse, or that is shorter than a
			// template column index, stops the import with an error message.
			if ((splitStr.Length <= Math.Max(_Template.X, Math.Max(_Template.Y, _Template.Z))) ||
				 (!int.TryParse(splitStr[0], out strNo)) ||
				 (!(double.TryParse(splitStr[_Template.X], System.Globalization.NumberStyles.Float, ci, out XCoord))) ||
				 (!(double.TryParse(splitStr[_Template.Y], System.Globalization.NumberStyles.Float, ci, out YCoord))) ||
				 (!(double.TryParse(splitStr[_Template.Z], System.Globalization.NumberStyles.Float, ci, out ZCoord))))
			{
				eof = false;
				return false;
			}
			// End of data is a zero record whose field 4, trimmed and upper-cased, is "END". That
			// field is at a fixed index, independent of the template columns.
			eof = ((strNo == 0) && (XCoord == 0) && (YCoord == 0) && (ZCoord == 0) && (splitStr.Length >= 5 && splitStr[4].Trim().ToUpper() == "END"));


			if (strNo != 0)
			{
				_id = strNo;
			}

			if (!eof)
			{
				T3DVector newPoint = new T3DVector(UnitsMgr.ConvertExternal(XCoord, UnitType.Length), UnitsMgr.ConvertExternal(YCoord, UnitType.Length), UnitsMgr.ConvertExternal(ZCoord, UnitType.Length));
				// A zero record without END closes the segment collected so far.
				if ((strNo == 0) && (XCoord == 0) && (YCoord == 0) && (ZCoord == 0))
				{
					// With no collected points, nothing is created. Consecutive closing records
					// are harmless for this reason.
					if (pointCol.Count == 0)
						return true;
					else if (pointCol.Count == 1)
					{
						// Entities are placed in a layer named after the string number. The layer
						// is created in group 101 the first time that number appears.
						ILayer currLayer = _Blast.LayerManager.LayerByName(_id.ToString());
						if (currLayer == null)
						{
							// Despite the name, this is true when group 101 already existed. The
							// group is made visible only when this call has just created it.
							bool firstLayer = _Blast.LayerManager.GroupByID(101) != null;
							ILayerGroup newLayerGroup = _Blast.LayerManager.EnsureGroupExists(101, StrResources.stImportLayerGroupName, 800);
							currLayer = newLayerGroup.CreateLayer(ILayerType.GeneralGraphics, _id.ToString());
							currLayer.PointStyle = BaseLayer.LayerPointStyle.Dot;
							currLayer.ShowLabels = false;
							currLayer.LayerColor = LAYER_COLORS[newLayerGroup.Count % LAYER_COLORS.Length];
							currLayer.Visible = true;
							if (!firstLayer)
								currLayer.Group.Visible = true;  //(The Snapshot layer group is visible by default, set first Surpac layer group visible too)
						}
						// A one-point segment becomes a single point entity.
						PointClass p = new PointClass(pointCol[0], currLayer);
						_Blast.AddEntity(p, false);
						_Blast.UndoManager.MarkForAddUndo(p);
						_nPoints += 1;
					}
					else
					{
						ILayer currLayer = _Blast.LayerManager.LayerByName(_id.ToString());
						if (currLayer == null)
						{
							bool firstLayer = _Blast.LayerManager.GroupByID(101) != null;
							ILayerGroup newLayerGroup = _Blast.LayerManager.EnsureGroupExists(101, StrResources.stImportLayerGroupName, 800);
							currLayer = newLayerGroup.CreateLayer(ILayerType.GeneralGraphics, _id.ToString());
							currLayer.PointStyle = BaseLayer.LayerPointStyle.Dot;
							currLayer.ShowLabels = false;
							currLayer.LayerColor = LAYER_COLORS[newLayerGroup.Count % LAYER_COLORS.Length];
							currLayer.Visible = true;
							if (!firstLayer)
								currLayer.Group.Visible = true;  //(The Snapshot layer group is visible by default, set first Surpac layer group visible too)
						}
						// Two or more points become a polyline labelled with the string number.
						PolylineClass polyline = new PolylineClass(PolylineClassType.Polyline, currLayer);
						polyline.DisplayText = _id.ToString();
						polyline.CoordsList.AddRange(pointCol);
						_Blast.AddEntity(polyline, false);
						_Blast.UndoManager.MarkForAddUndo(polyline);
						// A segment with more than two points whose last point matches its first
						// within 0.001 becomes a polygon, and the duplicate closing point is
						// dropped. For example, A,B,C,A is stored as a polygon A,B,C.
						if (pointCol.Count > 2 && pointCol[0].Equals(pointCol[pointCol.Count - 1], 0.001))
						{
							polyline.PolylineType = PolylineClassType.Polygon;
							polyline.CoordsList.RemoveAt(polyline.CoordsList.Count - 1);
							_nPolygons += 1;
						}
						else
						{
							_nLines += 1;
						}
					}
					// The list is cleared only after an entity is built, so the next segment
					// starts empty.
					pointCol.Clear();
				}
				else
				{
					// Non-zero records just accumulate until the closing record.
					pointCol.Add(newPoint);
				}
			}
			return true;
		}

		private bool ParseLineAsHole(string aLine, List<T3DVector> pointCol, out bool eof)
		{
			string[] splitStr = aLine.Split(new char[] { ',' });

			if (splitStr.Length == 0)
			{
				throw new Exception(StrResources.stInvalidStrFile);
			}

			int strNo;
			double XCoord, YCoord, ZCoord;
			// Uses the same validity test as the string parser: short or unparsable records fail
			// the import.
			if ((splitStr.Length <= Math.Max(_Template.X, Math.Max(_Template.Y, _Template.Z))) ||
				 (!int.TryParse(splitStr[0], out strNo)) ||
				 (!(double.TryParse(splitStr[_Template.X], System.Globalization.NumberStyles.Float, ci, out XCoord))) ||
				 (!(double.TryParse(splitStr[_Template.Y], System.Globalization.NumberStyles.Float, ci, out YCoord))) ||
				 (!(double.TryParse(splitStr[_Template.Z], System.Globalization.NumberStyles.Float, ci, out ZCoord))))
			{
				eof = false;
				return false;
			}
			// The end-of-data test is the same as in the string parser.
			eof = ((strNo == 0) && (XCoord == 0) && (YCoord == 0) && (ZCoord == 0) && (splitStr.Length >= 5 && splitStr[4].Trim().ToUpper() == "END"));


			if (strNo != 0)
			{
				_id = strNo;
			}

			if (!eof)
			{
				T3DVector newPoint = new T3DVector(UnitsMgr.ConvertExternal(XCoord, UnitType.Length), UnitsMgr.ConvertExternal(YCoord, UnitType.Length), UnitsMgr.ConvertExternal(ZCoord, UnitType.Length));
				if ((strNo == 0) && (XCoord == 0) && (YCoord == 0) && (ZCoord == 0))
				{
					if (pointCol.Count == 0)
						return true;
					else if (pointCol.Count == 1)
					{
						// For a one-point segment, angle, bearing and length are read from the
						// columns of the closing record itself, since splitStr holds that line.
						// The point becomes the hole's single given position.
						if (_Template.Angle != -1 && _Template.Angle < splitStr.Length &&
							 _Template.Bearing != -1 && _Template.Bearing < splitStr.Length &&
							 _Template.Length != -1 && _Template.Length < splitStr.Length)
						{
							double Angle, Bearing, Length;
							// If any of the three values fails to parse, no hole is made. The
							// segment is still cleared and the import continues.
							if (double.TryParse(splitStr[_Template.Angle], System.Globalization.NumberStyles.Float, ci, out Angle) &&
								 double.TryParse(splitStr[_Template.Bearing], System.Globalization.NumberStyles.Float, ci, out Bearing) &&
								 double.TryParse(splitStr[_Template.Length], System.Globalization.NumberStyles.Float, ci, out Length))
							{
								_HoleData.Angle = UnitsMgr.ConvertExternal(Angle, UnitType.Angle);
								_HoleData.Bearing = UnitsMgr.ConvertExternal(Bearing, UnitType.Bearing);
								_HoleData.Length = UnitsMgr.ConvertExternal(Length, UnitType.Length);
								// The values are converted from external units and written into
								// the shared hole data before the hole is added.
								SPHole newHole = SPHole.AddHole(_Blast, pointCol[0], _HoleData, Guid.NewGuid(), false);
								if (newHole != null)
								{
									// A file-supplied ID is used as is. Otherwise the blast's next
									// hole ID is taken and then advanced by one.
									if (_HoleID == "")
									{
										newHole.HoleID = BlastContext.Context.SPDesignData.NextHoleID;
										BlastContext.Context.SPDesignData.NextHoleID = BaseHole.ChangeHoleIDHole(BlastContext.Context.SPDesignData.NextHoleID, 1);
									}
									else
									{
										newHole.HoleID = _HoleID;
									}

									_nHoles += 1;
									// Resetting the data to defaults with diameter 0 stops one
									// hole's diameter from carrying over to the next segment.
									if (this.ImportDiam)
									{
										_HoleData.AssignData(_Blast.SPDesignData.HoleDefaults.PrimaryDesignData(), UndoManager.AssignDataType.Clone);
										_HoleData.DrillDiameter = 0;
									}
									// When enabled, a string number inside the range becomes the
									// hole type as its offset from the start. For example, with a
									// start of 10, string 12 gives type 2.
									if (_ImportIDStringsAsHoleTypes && _id >= _IDStringOfHoleTypeOne && _id <= _IDStringOfHoleTypeMax)
										newHole.HoleType = _id - _IDStringOfHoleTypeOne;
									// Cleared so the next segment's hole gets an automatic ID
									// unless its own first record supplies one.
									_HoleID = "";
									newHole.MakeSnapshot(HoleUpdateSource.Import, null, null, "Surpac", false);
								}
							}
						}
						else
						{
							double fromX, fromY, fromZ;
							// Otherwise toe coordinates are read from the closing record's
							// columns. If they are missing or unparsable, the segment is handed to
							// the string parser with the same line and is stored as a point.
							if ((_Template.ToeX != -1) && (_Template.ToeX < splitStr.Length) &&
								 (_Template.ToeY != -1) && (_Template.ToeY < splitStr.Length) &&
								 (_Template.ToeZ != -1) && (_Template.ToeZ < splitStr.Length) &&
								 (double.TryParse(splitStr[_Template.ToeX], System.Globalization.NumberStyles.Float, ci, out fromX)) &&
								 (double.TryParse(splitStr[_Template.ToeY], System.Globalization.NumberStyles.Float, ci, out fromY)) &&
								 (double.TryParse(splitStr[_Template.ToeZ], System.Globalization.NumberStyles.Float, ci, out fromZ)))
							{
								T3DVector from = new T3DVector(UnitsMgr.ConvertExternal(fromX, UnitType.Length), UnitsMgr.ConvertExternal(fromY, UnitType.Length), UnitsMgr.ConvertExternal(fromZ, UnitType.Length));

								// ReverseHoleCoordinates decides which of the toe and the recorded
								// point is passed to AddHole first.
								SPHole newHole = ReverseHoleCoordinates ? SPHole.AddHole(_Blast, from, pointCol[0], _HoleData, Guid.NewGuid())
																						  : SPHole.AddHole(_Blast, pointCol[0], from, _HoleData, Guid.NewGuid());
								if (newHole != null)
								{
									if (_HoleID == "")
									{
										newHole.HoleID = BlastContext.Context.SPDesignData.NextHoleID;
										BlastContext.Context.SPDesignData.NextHoleID = BaseHole.ChangeHoleIDHole(BlastContext.Context.SPDesignData.NextHoleID, 1);
									}
									else
									{
										newHole.HoleID = _HoleID;
									}

									_nHoles += 1;
									if (this.ImportDiam)
									{
										_HoleData.AssignData(_Blast.SPDesignData.HoleDefaults.PrimaryDesignData(), UndoManager.AssignDataType.Clone);
										_HoleData.DrillDiameter = 0;
									}
									if (_ImportIDStringsAsHoleTypes && _id >= _IDStringOfHoleTypeOne && _id <= _IDStringOfHoleTypeMax)
										newHole.HoleType = _id - _IDStringOfHoleTypeOne;
									_HoleID = "";
									newHole.MakeSnapshot(HoleUpdateSource.Import, null, null, "Surpac", false);
								}
							}
							else
								return ParseLineAsString(aLine, pointCol, out eof);
						}

					}
					else if (pointCol.Count > 1 && _HoleData != null && _HoleData.DrillDiameter != 0)
					{
						// A segment of two or more points becomes a hole from its first two points
						// only, provided a non-zero diameter is known. Otherwise it falls back to
						// a polyline or polygon. With reversal on, the second point is passed
						// first.
						SPHole newHole = ReverseHoleCoordinates ? SPHole.AddHole(_Blast, pointCol[1], pointCol[0], _HoleData, Guid.NewGuid())
																				  : SPHole.AddHole(_Blast, pointCol[0], pointCol[1], _HoleData, Guid.NewGuid());

						if (newHole != null)
						{
							if (_HoleID == "")
							{
								newHole.HoleID = BlastContext.Context.SPDesignData.NextHoleID;
								BlastContext.Context.SPDesignData.NextHoleID = BaseHole.ChangeHoleIDHole(BlastContext.Context.SPDesignData.NextHoleID, 1);
							}
							else
							{
								newHole.HoleID = _HoleID;
							}

							_nHoles += 1;
							if (this.ImportDiam)
							{
								_HoleData.AssignData(_Blast.SPDesignData.HoleDefaults.PrimaryDesignData(), UndoManager.AssignDataType.Clone);
								_HoleData.DrillDiameter = 0;
							}
							if (_ImportIDStringsAsHoleTypes && _id >= _IDStringOfHoleTypeOne && _id <= _IDStringOfHoleTypeMax)
								newHole.HoleType = _id - _IDStringOfHoleTypeOne;
							_HoleID = "";
							newHole.MakeSnapshot(HoleUpdateSource.Import, null, null, "Surpac", false);
						}
					}
					else
						return ParseLineAsString(aLine, pointCol, out eof);
					// Cleared after hole creation. The fallback branches return before this
					// because the string parser clears the list itself.
					pointCol.Clear();
				}
				else
				{

					// Per-hole attributes are taken from the first point record of each segment
					// only.
					if ((pointCol.Count == 0))
					{
						// The diameter value is multiplied by 1000 before unit conversion, so
						// 0.165 in the file becomes 165 before conversion. A value that fails to
						// parse stops the import with an error.
						if (ImportDiam && _HoleData != null && _Template.Diameter != -1 && _Template.Diameter < splitStr.Length)
						{
							double diam;
							if (double.TryParse(splitStr[_Template.Diameter], System.Globalization.NumberStyles.Float, ci, out diam))
								_HoleData.DrillDiameter = UnitsMgr.ConvertExternal(diam * 1000, UnitType.Diameter);
							else
								return false;
						}

						// A hole ID column that is missing or out of range leaves the ID empty,
						// which means an automatic ID will be used.
						if (_Template.HoleID != -1 && _Template.HoleID < splitStr.Length)
							_HoleID = splitStr[_Template.HoleID];
						else
							_HoleID = "";
					}

					pointCol.Add(newPoint);
				}
			}
			return true;
		}
	}
}
