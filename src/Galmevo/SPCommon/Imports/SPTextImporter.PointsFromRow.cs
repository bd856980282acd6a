/*
 * Turns a parsed text row into hole geometry, reading cells through _Parser and converting numbers
 * from external units with UnitsMgr. Numeric cells pass through LocalParse or NullableLocalParse,
 * which honour _GroupingChar and _DecimalPlace before parsing with the invariant culture.
 * CollarPointFromRow tries several column sets in a fixed priority order, and falls back to
 * projecting back from a toe point along an angle, bearing and length. The three BaseHole methods
 * each fill in design values from toe cells plus whatever the hole already holds.
 * CalculateToePointFromRow needs DesignCoords already set, and CalculateHoleFromToePointFromRow
 * needs the design angle, bearing and length.
 */
using System;
using System.Linq;
using System.Globalization;
using System.Drawing;
using DevExpress.XtraEditors;
using Galmevo.EVLibrary;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Interfaces;
using QuateLio;
using System.Windows.Forms;
using System.Xml.Serialization;
using Galmevo.SPCommon.Reporting;
using System.ComponentModel.DataAnnotations;
using Galmevo.SPCommon.Imports;
using Galmevo.SPCommon.Imports.Text;
using Galmevo.SPCommon.Properties;

namespace Galmevo.SPCommon.Imports
{
	public partial class SPTextImporter
	{
			#region validation methods

			/// <summary>
			/// A row passes when the format lacks the field or the cell is null; otherwise the cell
			/// must parse as a TimeSpan, and a failure is logged in _Errors with the line number,
			/// field and text.
			/// </summary>
			private bool ValidateTimeField (int lineNumber, string[] row, SPTextImporterFieldType field)
		{
			if (_Parser.Format.HasField(field)) {
				var text = _Parser.Cell(row, field);
				TimeSpan unused;
				// An empty string is not null, so it reaches TryParse and fails.
				if (text != null && !TimeSpan.TryParse(text, out unused)) {
					_Errors.Add(string.Format(StrResources.stImportInvalidField, lineNumber, field, text));
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Returns 0 for a blank or unparseable cell, so callers cannot tell a missing value from a
		/// real zero; NullableLocalParse keeps that distinction.
		/// </summary>
		private double LocalParse(string text)
		{
			if (string.IsNullOrWhiteSpace(text))
				return 0;

			// Grouping characters are removed before the decimal mark is swapped, so the two can't
			// be confused. With grouping "." and decimal ",", "1.234,5" becomes "1234,5", then
			// "1234.5", giving 1234.5.
			if (_GroupingChar != "")
				text = text.Replace(_GroupingChar, "");
			if (_DecimalPlace != ".")
				text = text.Replace(_DecimalPlace, ".");

			// NumberStyles.Float allows a sign, an exponent and a decimal point but no thousands
			// separators, so any grouping character left in the text makes the parse fail.
			if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var output))
				return output;
			else
				return 0;
		}

		/// <summary>
		/// Same cleanup as LocalParse, but a blank or unparseable cell gives null instead of 0.
		/// </summary>
		private double? NullableLocalParse(string text)
		{
			if (string.IsNullOrWhiteSpace(text))
				return null;

			if (_GroupingChar != "")
				text = text.Replace(_GroupingChar, "");
			if (_DecimalPlace != ".")
				text = text.Replace(_DecimalPlace, ".");

			if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var output))
				return output;
			else
				return null;
		}

		/// <summary>
		/// Returns the first usable collar. Each column set is tried only if the format has all of
		/// its fields, and it is skipped when any of its cells is blank or unparseable. Returns
		/// null when nothing applies.
		/// </summary>
		private T3DVector CollarPointFromRow (string[] row, IHoleDesignData holeData)
		{
			T3DVector output;

			if (_Parser.Format.HasAllFields(new[]{ SPTextImporterFieldType.ActualX, SPTextImporterFieldType.ActualY, SPTextImporterFieldType.ActualZ}))
			{
				output = ValidLocationFromFields(row, new[]{ SPTextImporterFieldType.ActualX, SPTextImporterFieldType.ActualY, SPTextImporterFieldType.ActualZ});
				if (output != null)
					return output;
			}

			// A two-field set makes ValidLocationFromFields use 0 for Z.
			if (_Parser.Format.HasAllFields(new[]{ SPTextImporterFieldType.ActualX, SPTextImporterFieldType.ActualY}))
			{
				output = ValidLocationFromFields(row, new[]{ SPTextImporterFieldType.ActualX, SPTextImporterFieldType.ActualY});
				if (output != null)
					return output;
			}

			if (_Parser.Format.HasAllFields(new[]{ SPTextImporterFieldType.DrilledCollarX, SPTextImporterFieldType.DrilledCollarY, SPTextImporterFieldType.DrilledCollarZ }))
			{
				output = ValidLocationFromFields(row, new [] { SPTextImporterFieldType.DrilledCollarX, SPTextImporterFieldType.DrilledCollarY, SPTextImporterFieldType.DrilledCollarZ });
				if (output != null)
					return output;
			}

			if (_Parser.Format.HasAllFields(new[]{ SPTextImporterFieldType.DrilledCollarX, SPTextImporterFieldType.DrilledCollarY}))
			{
				output = ValidLocationFromFields(row, new [] { SPTextImporterFieldType.DrilledCollarX, SPTextImporterFieldType.DrilledCollarY });
				if (output != null)
					return output;
			}

			if (_Parser.Format.HasAllFields(new[]{ SPTextImporterFieldType.X, SPTextImporterFieldType.Y, SPTextImporterFieldType.Z}))
			{
				output = ValidLocationFromFields(row, new[]{ SPTextImporterFieldType.X, SPTextImporterFieldType.Y, SPTextImporterFieldType.Z});
				if (output != null)
					return output;
			}

			if (_Parser.Format.HasAllFields(new[]{ SPTextImporterFieldType.X, SPTextImporterFieldType.Y}))
			{
				output = ValidLocationFromFields(row, new[]{ SPTextImporterFieldType.X, SPTextImporterFieldType.Y});
				if (output != null)
					return output;
			}

			// Derives the collar from the toe: collar = toe - length * direction, with direction
			// (sin b sin a, cos b sin a, -cos a). For angle 0, length 10 and toe Z 90, the
			// direction is (0,0,-1) and the collar Z is 100.
			if (_Parser.Format.HasAllFields(ALL_TOE_FIELDS) && _Parser.Format.HasAllFields(new[]{ SPTextImporterFieldType.Angle, SPTextImporterFieldType.Bearing, SPTextImporterFieldType.DesignLength}))
			{
				var toe = ValidLocationFromFields(row, ALL_TOE_FIELDS);
				double? angle = null;
				double? bearing = null;
				double? designLength = null;
				var text = _Parser.Cell(row, SPTextImporterFieldType.Angle);
				// Blank cells leave the value null, so the whole step is skipped and control falls
				// through to the hole-based branch.
				if (text != null && text.Trim() != "")
					angle = UnitsMgr.ConvertExternal(LocalParse(_Parser.Cell(row, SPTextImporterFieldType.Angle)), UnitType.Angle);
				text = _Parser.Cell(row, SPTextImporterFieldType.Bearing);
				if (text != null && text.Trim() != "")
					bearing = UnitsMgr.ConvertExternal(LocalParse(_Parser.Cell(row, SPTextImporterFieldType.Bearing)), UnitType.Angle);
				text = _Parser.Cell(row, SPTextImporterFieldType.DesignLength);
				if (text != null && text.Trim() != "")
					designLength = UnitsMgr.ConvertExternal(LocalParse(_Parser.Cell(row, SPTextImporterFieldType.DesignLength)), UnitType.Length);

				if (toe != null && angle != null && bearing != null && designLength != null)
				{
					var input = new T3DVector(Math.Sin(bearing.Value) * Math.Sin(angle.Value), Math.Cos(bearing.Value) * Math.Sin(angle.Value), -Math.Cos(angle.Value));
					// A blank or unparseable toe cell skips this step, so the toe here is never
					// null.
					return toe - designLength.Value * input;
				}
			}

			// Last resort: the toe comes from the row, and angle, bearing and length come from the
			// hole, which must be a HoleDesignData. Here an invalid toe returns null at once.
			if (_Parser.Format.HasAllFields(ALL_TOE_FIELDS))
			{
				if (holeData is HoleDesignData)
				{
					var hole = (HoleDesignData) holeData;
					var toe = ValidLocationFromFields(row, ALL_TOE_FIELDS);
					if (toe == null)
						return null;
					var angle = hole.Angle;
					var bearing = hole.Bearing;
					var length = hole.Length;
					var input = new T3DVector(Math.Sin(bearing) * Math.Sin(angle), Math.Cos(bearing) * Math.Sin(angle), -Math.Cos(angle));
					return toe - length * input;
				}
			}

			return null;
		}

		/// <summary>
		/// Needs at least two fields. Returns null if any cell it reads is blank or unparseable;
		/// otherwise every coordinate is converted to internal length units.
		/// </summary>
		private T3DVector ValidLocationFromFields (string[] row, SPTextImporterFieldType[] fields)
		{
			var x = NullableLocalParse(_Parser.Cell(row, fields[0]));
			if (!x.HasValue)
				return null;
			var y = NullableLocalParse(_Parser.Cell(row, fields[1]));
			if (!y.HasValue)
				return null;
			// Only the first three fields are read; with two fields Z is taken as 0.0 before
			// conversion.
			var z = fields.Length > 2 ? NullableLocalParse(_Parser.Cell(row, fields[2])) : 0.0;
			if (!z.HasValue)
				return null;
			return new T3DVector(UnitsMgr.ConvertExternal(x.Value, UnitType.Length), UnitsMgr.ConvertExternal(y.Value, UnitType.Length), UnitsMgr.ConvertExternal(z.Value, UnitType.Length));
		}
			#endregion

			#region Hole Point Methods
			/// <summary>
			/// Calculates the hole from toe point from row.
			/// </summary>
			/// <param name="hole">The hole.</param>
			/// <param name="row">The row.</param>
			/// <param name="dateOfMeasure">The date of measure.</param>
			private void CalculateHoleFromToePointFromRow(BaseHole hole, string[] row, DateTime dateOfMeasure)
			{
				// Unlike the other toe methods, this one does not check for blank toe cells;
				// LocalParse turns them into 0.
				if (hole.DesignLength != null && hole.DesignBearing != null && hole.DesignAngle != null)
				{
					//Work out "design from actual" measure toe point  
					var toePoint = new T3DVector(
							UnitsMgr.ConvertExternal(LocalParse(_Parser.Cell(row, SPTextImporterFieldType.ToeX)), UnitType.Length),
							UnitsMgr.ConvertExternal(LocalParse(_Parser.Cell(row, SPTextImporterFieldType.ToeY)), UnitType.Length),
							UnitsMgr.ConvertExternal(LocalParse(_Parser.Cell(row, SPTextImporterFieldType.ToeZ)), UnitType.Length));

					// get the unit vector from our angle and bearing
					var vDir = new T3DVector(0, 0, hole.DesignLength.Value);

					// The order of rotations matters. Rotating (0,0,L) about Z first would leave
					// it unchanged, so the bearing would be lost; tilting about X first and then
					// swinging about Z applies both.
					vDir.Rotate(T3DVector.XUnitVector, hole.DesignAngle.Value);
					vDir.Rotate(T3DVector.ZUnitVector, -hole.DesignBearing.Value);
						
					// The collar is the toe plus the rotated length vector, and the hole is then
					// set to drill to length.
					hole.DesignCoords = toePoint + vDir;
					hole.DesignGradeRL = null;  // cant determine
					hole.DrillMethod = DrillingMethodType.DrillToLength;
				}
			}

			/// <summary>
			/// CalculateHoleFromToePointAndSurfaceFromRow
			/// </summary>
			/// <param name="hole">The hole.</param>
			/// <param name="row">The row.</param>
			/// <param name="dateOfMeasure">The date of measure.</param>
			private void CalculateHoleFromToePointAndSurfaceFromRow(BaseHole hole, string[] row, DateTime dateOfMeasure)
			{
			// All three toe cells must be non-blank. Text that is present but unparseable still
			// becomes 0 through LocalParse.
			if (!string.IsNullOrWhiteSpace(_Parser.Cell(row, SPTextImporterFieldType.ToeX)) && 
				!string.IsNullOrWhiteSpace(_Parser.Cell(row, SPTextImporterFieldType.ToeY)) && 
				!string.IsNullOrWhiteSpace(_Parser.Cell(row, SPTextImporterFieldType.ToeZ)))
			{

				//Work out "design from actual" measure toe point  
				var toePoint = new T3DVector(
						UnitsMgr.ConvertExternal(LocalParse(_Parser.Cell(row, SPTextImporterFieldType.ToeX)), UnitType.Length),
						UnitsMgr.ConvertExternal(LocalParse(_Parser.Cell(row, SPTextImporterFieldType.ToeY)), UnitType.Length),
						UnitsMgr.ConvertExternal(LocalParse(_Parser.Cell(row, SPTextImporterFieldType.ToeZ)), UnitType.Length));

				T3DVector p2;

				if (hole.DesignAngle.HasValue && hole.DesignBearing.HasValue)
				{
					// When the projection onto the bench fails, the hole is left exactly as it
					// was.
					if (BlastContext.Context.SurfaceMgr.ProjectPointOnBench(toePoint, hole.DesignAngle.Value, hole.DesignBearing.Value, out p2))
					{
						hole.DesignCoords = p2;
						hole.DrillMethod = DrillingMethodType.DrillToLength;
						hole.DrillFromBench = true;

						// recalc the length
						hole.DesignLength = (p2 - toePoint).Magnitude();
					}
				}
			}
			}

			/// <summary>
			/// Calculates the toe point from row.
			/// </summary>
			/// <param name="hole">The hole.</param>
			/// <param name="row">The row.</param>
			/// <param name="dateOfMeasure">The date of measure.</param>
			private void CalculateToePointFromRow(BaseHole hole, string[] row, DateTime dateOfMeasure)
			{
				// Requires an existing collar, since the angle, bearing and length are measured
				// from DesignCoords to the toe.
				if (!string.IsNullOrWhiteSpace(_Parser.Cell(row, SPTextImporterFieldType.ToeX)) &&
				    !string.IsNullOrWhiteSpace(_Parser.Cell(row, SPTextImporterFieldType.ToeY)) && 
				    !string.IsNullOrWhiteSpace(_Parser.Cell(row, SPTextImporterFieldType.ToeZ)) &&
				    hole.DesignCoords != null)
				{

					//Work out "design from actual" measure toe point  
					var toePoint = new T3DVector(
						UnitsMgr.ConvertExternal(LocalParse(_Parser.Cell(row, SPTextImporterFieldType.ToeX)), UnitType.Length),
						UnitsMgr.ConvertExternal(LocalParse(_Parser.Cell(row, SPTextImporterFieldType.ToeY)), UnitType.Length),
						UnitsMgr.ConvertExternal(LocalParse(_Parser.Cell(row, SPTextImporterFieldType.ToeZ)), UnitType.Length));

					// After this, toePoint holds the vector from the collar to the toe, not the
					// toe itself.
					toePoint.SubVector(hole.DesignCoords);
					var length = toePoint.Magnitude();
					var bearing = toePoint.HorzAngle();
					// Moves the bearing into the range 0 to 2π when HorzAngle is at least -2π:
					// -π/2 becomes 3π/2, while π/2 gives 5π/2 % 2π = π/2.
					bearing = (bearing + (2 * Math.PI)) % (2 * Math.PI);
					var angle = Math.PI - toePoint.VertAngle();

					hole.DesignAngle = angle;
					hole.DesignBearing = bearing;
					hole.DesignLength = length;
					// SliceDir follows the newly computed bearing.
					hole.SliceDir = hole.DesignBearing.Value;
				}
			}
			#endregion

	}
}
