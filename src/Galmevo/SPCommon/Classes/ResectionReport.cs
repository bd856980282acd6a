/*
 * Plain data holders for a resection result: the new station's name and location, plus, for each
 * reference station, its location, elevation, residual error and whether it is enabled.
 */
using Galmevo.EVLibrary;
using System.Collections.Generic;

namespace Galmevo.SPCommon.Classes
{
	public class ResectionReport
	{
		public string NewStationName
		{
			get;
			set;
		}

		public T3DVector NewStationLocation
		{
			get;
			set;
		}

		/// <summary>
		/// Starts as an empty list, so callers can add details without a null check.
		/// </summary>
		public List<ResectionReportDetail> Detail
		{
			get;
			set;
		} = new List<ResectionReportDetail>();
	}

	public class ResectionReportDetail
	{
		public string StationName
		{
			get;
			set;
		}

		public T3DVector Location
		{
			get;
			set;
		}

		public double Elevation
		{
			get;
			set;
		}

		public double ResidualError
		{
			get;
			set;
		}

		public bool Enabled
		{
			get;
			set;
		} = true;
	}
}
