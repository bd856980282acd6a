/*
 * Holds bore-track records and the link between a hole and its bore track.
 * BoretrakProcessedInfoCollection groups processed records under one track id. Each record keeps
 * values in stored units and exposes them either raw or through UnitsMgr conversion.
 * BoretrakConnections pairs an SPHole with an SPBoreTrack and orders pairs by hole id.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Calnoza.Utils;

using Galmevo.EVLibrary;
using QuateLio;

namespace Galmevo.SPCommon
{
	public class BoretrakProcessedInfoCollection
	{
		/// <summary>
		/// Starts at -1 until a track id is assigned.
		/// </summary>
		public int _BoretrakId = -1;
		public List<BoretrakProcessedInfoRec> _Data = new List<BoretrakProcessedInfoRec>();
	}

	public class BoretrakProcessedInfoRec
	{
		private double _Length;
		private double _XOffset;
		private double _YOffset;
		private double _ZOffset;
		private double _Dip;
		private double _Azimuth;
		private double _Offset;

		public double Length
		{
			get { return _Length; }
			set { _Length = value; }
		}
		public double XOffset
		{
			get { return _XOffset; }
			set { _XOffset = value; }
		}
		public double YOffset
		{
			get { return _YOffset; }
			set { _YOffset = value; }
		}
		public double ZOffset
		{
			get { return _ZOffset; }
			set { _ZOffset = value; }
		}
		/// <summary>
		/// Angle properties convert both ways. The setter stores ConvertExternal of the input and
		/// the getter returns Convert of the field. The plain length properties, by contrast,
		/// return stored values unchanged.
		/// </summary>
		public double Dip
		{
			get { return UnitsMgr.Convert(_Dip, UnitType.Angle); }
			set { _Dip = UnitsMgr.ConvertExternal(value, UnitType.Angle); }
		}
		public double Azimuth
		{
			get { return UnitsMgr.Convert(_Azimuth, UnitType.Angle); }
			set { _Azimuth = UnitsMgr.ConvertExternal(value, UnitType.Angle); }
		}
		public double Offset
		{
			get { return _Offset; }
			set { _Offset = value; }
		}

		/// <summary>
		/// Read-only counterparts of the length properties that return the stored value passed
		/// through UnitsMgr length conversion.
		/// </summary>
		public double LengthX
		{
			get { return UnitsMgr.Convert(_Length, UnitType.Length); }
		}
		public double XOffsetX
		{
			get { return UnitsMgr.Convert(_XOffset, UnitType.Length); }
		}
		public double YOffsetX
		{
			get { return UnitsMgr.Convert(_YOffset, UnitType.Length); }
		}
		public double ZOffsetX
		{
			get { return UnitsMgr.Convert(_ZOffset, UnitType.Length); }
		}
		public double OffsetX
		{
			get { return UnitsMgr.Convert(_Offset, UnitType.Length); }
		}

		public BoretrakProcessedInfoRec()
		{
		}
		/// <summary>
		/// Dip and azimuth are stored as given, skipping the ConvertExternal done by the property
		/// setters, so these arguments must already be in stored units.
		/// </summary>
		public BoretrakProcessedInfoRec(double length, double xOffset, double yOffset, double zOffset, double dip, double azimuth, double offset)
		{
			_Length = length;
			_XOffset = xOffset;
			_YOffset = yOffset;
			_ZOffset = zOffset;
			_Dip = dip;
			_Azimuth = azimuth;
			_Offset = offset;
		}
	}

	public class BoretrakDownholeRec
	{
		private double _Length;
		private double _Easting;
		private double _Northing;
		private double _Elevation;

		public double Length { get { return _Length; } }
		public double Easting { get { return _Easting; } }
		public double Northing { get { return _Northing; } }
		public double Elevation { get { return _Elevation; } }

		public double LengthX { get { return UnitsMgr.Convert(_Length, UnitType.Length); } }
		public double EastingX { get { return UnitsMgr.Convert(_Easting, UnitType.Length); } }
		public double NorthingX { get { return UnitsMgr.Convert(_Northing, UnitType.Length); } }
		public double ElevationX { get { return UnitsMgr.Convert(_Elevation, UnitType.Length); } }

		/// <summary>
		/// Fields can be set only through the constructors, and this one leaves every value at
		/// zero.
		/// </summary>
		public BoretrakDownholeRec()
		{
		}
		public BoretrakDownholeRec(double length, double easting, double northing, double elevation)
		{
			_Length = length;
			_Easting = easting;
			_Northing = northing;
			_Elevation = elevation;
		}
		/// <summary>
		/// Maps X to easting, Y to northing and Z to elevation, and To3DVector applies the same
		/// mapping back.
		/// </summary>
		public BoretrakDownholeRec(double length, T3DVector fromVector)
		{
			_Length = length;
			_Easting = fromVector.X;
			_Northing = fromVector.Y;
			_Elevation = fromVector.Z;
		}
		public T3DVector To3DVector()
		{
			return new T3DVector(_Easting, _Northing, _Elevation);
		}
	}
	public class BoretrakConnections : IComparable
	{
		public SPHole _Hole;
		public SPBoreTrack _Data;

		public BoretrakConnections(SPHole hole, SPBoreTrack data)
		{
			_Hole = hole;
			_Data = data;
		}
		public override string ToString()
		{
			return _Hole.HoleID + " <-> " + _Data.ID.ToString();
		}
		
		public int CompareTo(object obj)
		{
			// Any argument of another type makes this cast throw InvalidCastException. A null
			// argument throws when its hole is read.
			BoretrakConnections br2 = (BoretrakConnections)obj;

			return StringLogicalComparer.Compare(_Hole.HoleID, br2._Hole.HoleID);
		}
	}
}
