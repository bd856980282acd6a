/*
 * Models a fragment size distribution from three Swebrec parameters and looks it up in both
 * directions. FragmentationResultItem keeps the parameters and builds a cached list of
 * FragmentationPercentItem points (mesh size, percent passing) on first use. Each parameter setter
 * drops the cache, so the next lookup rebuilds it. Interpolate maps a mesh size to percent
 * passing, and InterpolatePassing maps a percentage back to a mesh size, both by straight lines
 * between neighbouring points.
 */
using Calnoza.Utils;
using Calnoza.Utils.IO;
using Galmevo.Fragmentation.DataExchange;
using Galmevo.RMLibrary.Properties;
using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Linq;
using System.Resources;
using System.Xml;
using System.Xml.Serialization;

namespace Galmevo.RMLibrary.Classes
{
	public class NotificationResourceVisibilityChanged : Calnoza.WinForms.NotificationMessage
	{
		public NotificationResourceVisibilityChanged()
		{
		}
	}


	[XSerializable]
	public class FragmentationResultItem : IXmlSerializable, ICloneable
	{
		protected Guid _HoleGuid;
		protected List<FragmentationPercentItem> _Results;
		/// <summary>
		/// These defaults apply to the parameterless constructor and to elements missing from XML,
		/// since ReadXml passes the current values as fallbacks. The three-argument constructor
		/// leaves this flag true.
		/// </summary>
		protected bool _HasSwebrecParameters = true;
		protected double _SwebrecUndulation = 5.4;
		protected double _SwebrecX50 = 102.6;
		protected double _SwebrecXMax = 1990;

		public FragmentationResultItem()
		{
		}

		public FragmentationResultItem(double swebrecUndulation, double swebrecX50, double swebrecXMax)
		{
			_SwebrecUndulation = swebrecUndulation;
			_SwebrecX50 = swebrecX50;
			_SwebrecXMax = swebrecXMax;
		}

		public Guid HoleGuid
		{
			get { return _HoleGuid; }
			set { _HoleGuid = value; }
		}

		public double SwebrecUndulation
		{
			get { return _SwebrecUndulation; }
			set { _SwebrecUndulation = value; _Results = null; }
		}

		public double SwebrecX50
		{
			get { return _SwebrecX50; }
			set { _SwebrecX50 = value; _Results = null; }
		}

		public double SwebrecXMax
		{
			get { return _SwebrecXMax; }
			set { _SwebrecXMax = value; _Results = null; }
		}

		public virtual List<FragmentationPercentItem> Results
		{
			get
			{
				// Builds the curve lazily. The lookup members below read _Results directly, so
				// they all see the same cached list.
				if (_Results == null)
					GenerateResults();
				return _Results;
			}
		}

		public double MaxMesh
		{
			get
			{
				if (_Results == null)
					GenerateResults();

				var last = _Results[_Results.Count - 1];
				return last.MeshSize;

			}
		}


		public double Interpolate(double meshSize)
		{
			if (_Results == null)
				GenerateResults();
			return FragmentationResultItem.Interpolate(_Results, meshSize);
		}

		public static double Interpolate(List<FragmentationPercentItem> results, double meshSize)
		{
			// Points must be in ascending mesh order. Sizes at or below the first point return its
			// passing value rather than extrapolating towards zero.
			if (meshSize <= results[0].MeshSize)
				return results[0].Passing;

			int i = 1;
			for (; i < results.Count; i++)
			{
				if (meshSize < results[i].MeshSize)
					break;
			}
			// When meshSize is at or beyond the last mesh, no break occurs and i is pulled back to
			// the last point. The final segment is then extended past its end, and Math.Min keeps
			// the result from exceeding 100.
			if (i > results.Count - 1)
				i--;

			double x1 = results[i - 1].MeshSize;
			double y1 = results[i - 1].Passing;
			double x2 = results[i].MeshSize;
			double y2 = results[i].Passing;

			// Example: with points (10, 20) and (20, 40), meshSize 15 gives 20 + 5 × 20 / 10 = 30.
			return Math.Min(100, y1 + ((meshSize - x1) * (y2 - y1)) / (x2 - x1));
		}

		public double InterpolatePassing(double passing)
		{
			if (_Results == null)
				GenerateResults();
			return FragmentationResultItem.InterpolatePassing(_Results, passing);
		}

		public static double InterpolatePassing(List<FragmentationPercentItem> results, double passing)
		{
			if (passing == 0 || results.Count < 2)
				return 0.0;
			// Below the first point the curve is taken as a line through the origin: with a first
			// point (10, 20), passing 10 gives 10 × 10 / 20 = 5.
			if (passing <= results[0].Passing)
				return (passing * results[0].MeshSize / results[0].Passing);
			if (passing > results[results.Count - 1].Passing)
				return results[results.Count - 1].MeshSize;

			var prior = results[0];
			var next = results[1];

			for (int i = 1; i < results.Count; i++)
			{
				prior = results[i - 1];
				next = results[i];
				// Stops at the segment where prior.Passing ≤ passing < next.Passing. A passing
				// equal to the last value runs the loop out and uses the last segment.
				if (passing >= prior.Passing && passing < next.Passing)
					break;
			}
			// A flat segment would divide by nearly zero, so the last mesh size is returned
			// instead.
			if (Math.Abs(next.Passing - prior.Passing) < 0.000001)
				return results[results.Count - 1].MeshSize;
			// Example: between (10, 20) and (20, 40), passing 30 gives 10 + 10 × 10 / 20 = 15.
			return (prior.MeshSize + ((next.MeshSize - prior.MeshSize) * (passing - prior.Passing) / (next.Passing - prior.Passing)));
		}

		protected void GenerateResults()
		{
			_Results = GenerateResults(_SwebrecUndulation, _SwebrecX50, _SwebrecXMax);
		}

		private static List<FragmentationPercentItem> GenerateResults(double swB, double swX50, double swFitMax)
		{
			var result = new List<FragmentationPercentItem>();
			// Swebrec curve: passing = 100 / (1 + (ln(xmax / x) / ln(xmax / x50))^b). At x = x50
			// the ratio is 1, giving 50 percent, and for positive b it approaches 100 as x nears
			// xmax.
			double logArg = Math.Log(swFitMax / swX50);
			double mesh = 1;
			double gap = 0.25;
			int id = 0;
			// The loop value runs from 1 up to just below swFitMax, but each point stores ten
			// times that value as its MeshSize.
			while (mesh < swFitMax)
			{
				if ((swFitMax / mesh) < 1) break;
				double passing = 100.0 / (1 + Math.Pow((Math.Log(swFitMax / mesh) / logArg), swB));
				result.Add(new FragmentationPercentItem(id.ToString(), mesh * 10, passing));
				mesh += gap;
				// The step widens with size: 0.25 up to 3, then 0.5 to 10, 2 to 50, 5 to 150 and
				// 10 beyond. For example, 2.75 steps to 3.0, after which the gap is 0.5.
				if (mesh < 3)
					gap = 0.25;
				else if (mesh < 10)
					gap = 0.5;
				else if (mesh < 50)
					gap = 2;
				else if (mesh < 150)
					gap = 5;
				else
					gap = 10;
				++id;
			}

			// Because gap never exceeds 10, the first test is always true after the loop. It adds a
			// closing point at swFitMax - 1, with an Id one past the last, unless that point would
			// not lie above the last mesh.
			if (mesh < (swFitMax + 10) && (result.Count == 0 || (swFitMax - 1.0) * 10 > result[result.Count - 1].MeshSize))
			{
				// Uses the same formula as the loop at swFitMax - 1, stored at ten times that
				// value like the other points.
				mesh = swFitMax - 1.0;
				double passing = 100.0 / (1 + Math.Pow((Math.Log(swFitMax / mesh) / logArg), swB));
				result.Add(new FragmentationPercentItem((result.Count).ToString(), mesh * 10, passing));
			}

			return result;

		}

		#region ICloneable Members

		public virtual object Clone()
		{
			FragmentationResultItem result = new FragmentationResultItem();
			result.AssignData(this);
			return result;
		}

		public virtual void AssignData(object anObj)
		{
			FragmentationResultItem data = anObj as FragmentationResultItem;
			if (data == null)
			{
				throw new ArgumentException("FragmentationResultItem.AssignData() argument is not a FragmentationResultItem object");
			}

			_HoleGuid = data._HoleGuid;
			_HasSwebrecParameters = data._HasSwebrecParameters;
			_SwebrecUndulation = data._SwebrecUndulation;
			_SwebrecX50 = data._SwebrecX50;
			_SwebrecXMax = data._SwebrecXMax;
			// A null cache stays null, so the copy builds its own points when first asked;
			// otherwise the point list goes through DeepCloneList.
			if (data._Results == null)
				_Results = null;
			else
				_Results = data._Results.DeepCloneList<FragmentationPercentItem>();
		}

		#endregion

		#region IXmlSerializable Members

		public System.Xml.Schema.XmlSchema GetSchema()
		{
			return null;
		}

		public virtual void ReadXml(XmlReader reader)
		{
			XmlExtendedReader r = reader as XmlExtendedReader;
			_HoleGuid = r.ReadGuid(nameof(HoleGuid));
			_SwebrecUndulation = r.ReadDouble(nameof(SwebrecUndulation), _SwebrecUndulation);
			_SwebrecX50 = r.ReadDouble(nameof(SwebrecX50), _SwebrecX50);
			_SwebrecXMax = r.ReadDouble(nameof(SwebrecXMax), _SwebrecXMax);
			_HasSwebrecParameters = r.ReadBool("HasSwebrecParameters", _HasSwebrecParameters);
		}

		public virtual void WriteXml(XmlWriter writer)
		{
			XmlExtendedWriter w = writer as XmlExtendedWriter;
			w.WriteValue(nameof(HoleGuid), _HoleGuid);
			w.WriteValue(nameof(SwebrecUndulation), _SwebrecUndulation);
			w.WriteValue(nameof(SwebrecX50), _SwebrecX50);
			w.WriteValue(nameof(SwebrecXMax), _SwebrecXMax);
			w.WriteValue("HasSwebrecParameters", _HasSwebrecParameters);
		}

		#endregion
	}

	/// <summary>
	/// Holds one curve point. GenerateResults sets Id to the point's index as text, MeshSize to ten
	/// times its loop value, and Passing to the Swebrec percentage.
	/// </summary>
	[XSerializable]
	public class FragmentationPercentItem : IXmlSerializable, ICloneable
	{
		private string _Id;
		private double _MeshSize;
		private double _Passing;

		public FragmentationPercentItem()
		{
		}

		public FragmentationPercentItem(string id, double meshsize, double passing)
		{
			_Id = id;
			_MeshSize = meshsize;
			_Passing = passing;
		}

		public string Id
		{
			get { return _Id; }
			set { _Id = value; }
		}

		public double MeshSize
		{
			get { return _MeshSize; }
			set { _MeshSize = value; }
		}

		public double Passing
		{
			get { return _Passing; }
			set { _Passing = value; }
		}

		#region ICloneable Members

		public object Clone()
		{
			FragmentationPercentItem result = new FragmentationPercentItem();
			result.AssignData(this);
			return result;
		}

		public void AssignData(object anObj)
		{
			if (!(anObj is FragmentationPercentItem))
			{
				throw new ArgumentException("FragmentationResultClass.AssignData() argument is not a FragmentationResultClass object");
			}

			FragmentationPercentItem data = anObj as FragmentationPercentItem;

			_Id = data._Id;
			_MeshSize = data._MeshSize;
			_Passing = data._Passing;
		}

		#endregion

		#region IXmlSerializable Members

		public System.Xml.Schema.XmlSchema GetSchema()
		{
			return null;
		}

		public void ReadXml(XmlReader reader)
		{

			XmlExtendedReader r = reader as XmlExtendedReader;
			_Id = r.ReadString(nameof(Id), _Id);
			_MeshSize = r.ReadDouble(nameof(MeshSize), _MeshSize);
			_Passing = r.ReadDouble(nameof(Passing), _Passing);

		}

		public void WriteXml(XmlWriter writer)
		{
			XmlExtendedWriter w = writer as XmlExtendedWriter;
			w.WriteValue(nameof(Id), _Id);
			w.WriteValue(nameof(MeshSize), _MeshSize);
			w.WriteValue(nameof(Passing), _Passing);
		}

		#endregion
	}
}
