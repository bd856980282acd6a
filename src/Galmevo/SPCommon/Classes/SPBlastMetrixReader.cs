/*
 * Reads a blast survey XML file into marker points, boreholes, crest and toe lines and bench
 * points, and exposes them through read-only properties. ReadFromFile walks the document from the
 * BlastSite element. It reads the left and right delimiter positions, then each borehole's collar,
 * toe, optional diameter and name, then crest and toe points, and finally the top surface markers
 * plus extra points for the bench. Any exception while parsing is logged and reported as false,
 * and whatever was read before the failure stays in place.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Galmevo.EVLibrary;
using QuateLio;
using Calnoza.Utils.IO;
using Calnoza.WinForms;

namespace Galmevo.SPCommon.Classes
{

	public class SPBlastMetrixReader
	{
		/// <summary>
		/// Not cleared by ReadFromFile, so a second read appends boreholes to those already held.
		/// </summary>
		private readonly List<BlastMetrixBorehole> _Boreholes = new List<BlastMetrixBorehole>();
		/// <summary>
		/// The markers are updated in place with AssignValues, so the objects returned by
		/// LeftMarker and RightMarker stay the same across reads.
		/// </summary>
		private readonly T3DVector _LeftMarker = new T3DVector();
		private readonly T3DVector _RightMarker = new T3DVector();
		private readonly List<T3DVector> _Crest = new List<T3DVector>();
		private readonly List<T3DVector> _Toe = new List<T3DVector>();
		private readonly List<T3DVector> _Bench = new List<T3DVector>();
		public SPBlastMetrixReader()
		{
		}

		public bool ReadFromFile(String filename)
		{
			try
			{
				var xmlDoc = new XmlDocument();
#pragma warning disable SEC0115	// false positive
				// Opened read-only with ReadWrite sharing, so a file another process holds open
				// for writing can still be loaded.
				using (var strm = new System.IO.FileStream(filename, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
				{
					xmlDoc.Load(strm);
					strm.Close();
				}
#pragma warning restore SEC0115

				XmlElement xmlElement;

				// ====================================================
				// BlastSite
				var xmlBlastSite = XmlHelpers.Get(xmlDoc.DocumentElement, "BlastSite");

				// --Left Marker --
				var xmlLeftDelimiter = XmlHelpers.Get(xmlBlastSite, "LeftDelimiter");
				xmlElement = XmlHelpers.Get(xmlLeftDelimiter, "Position");
				_LeftMarker.AssignValues(
					XmlConvert.ToDouble(xmlElement.Attributes["X"].Value),
					XmlConvert.ToDouble(xmlElement.Attributes["Y"].Value),
					XmlConvert.ToDouble(xmlElement.Attributes["Z"].Value));

				// --Right Marker --
				var rightMarker = XmlHelpers.Get(xmlBlastSite, "RightDelimiter");
				xmlElement = XmlHelpers.Get(rightMarker, "Position");
				_RightMarker.AssignValues(
					XmlConvert.ToDouble(xmlElement.Attributes["X"].Value),
					XmlConvert.ToDouble(xmlElement.Attributes["Y"].Value),
					XmlConvert.ToDouble(xmlElement.Attributes["Z"].Value));

				// --Boreholes --

				var xmlDrillPattern = XmlHelpers.Get(xmlBlastSite, "DrillPattern");
				var xmlBoreholes = XmlHelpers.Get(xmlDrillPattern, "Boreholes");
				var xmlBoreholeList = XmlHelpers.GetList(xmlBoreholes, "Borehole");
				foreach (XmlNode xmlBorehole in xmlBoreholeList)
				{
					var borehole = new BlastMetrixBorehole();

					// The first Point child is taken as the collar and the second as the toe, so
					// their order in the file decides which is which.
					xmlElement = XmlHelpers.Get(xmlBorehole as XmlElement, "Point", 0);
					borehole._Collar = new T3DVector(
						XmlConvert.ToDouble(xmlElement.Attributes["X"].Value),
						XmlConvert.ToDouble(xmlElement.Attributes["Y"].Value),
						XmlConvert.ToDouble(xmlElement.Attributes["Z"].Value)
						);

					xmlElement = XmlHelpers.Get(xmlBorehole as XmlElement, "Point", 1);
					borehole._Toe = new T3DVector(
						XmlConvert.ToDouble(xmlElement.Attributes["X"].Value),
						XmlConvert.ToDouble(xmlElement.Attributes["Y"].Value),
						XmlConvert.ToDouble(xmlElement.Attributes["Z"].Value)
						);

					xmlElement = XmlHelpers.Get(xmlBorehole as XmlElement, "Diameter");
					// Diameter and name are optional; when the elements are absent, the diameter
					// stays 0 and the name stays empty.
					if (xmlElement != null)
					{
						// The value is scaled by 1000, so 0.115 in the file is stored as 115.
						borehole._Diameter = XmlConvert.ToDouble(xmlElement.Attributes["diameter"].Value) * 1000;
					}

					xmlElement = XmlHelpers.Get(xmlBorehole as XmlElement, "Name");
					if (xmlElement != null)
					{
						borehole._Name = xmlElement.Attributes["name"].Value;
					}
					_Boreholes.Add(borehole);
				}

				// ====================================================
				// CREST
				_Crest.Clear();

				var xmlCrest = XmlHelpers.Get(xmlBlastSite, "Crest");
				xmlBoreholeList = XmlHelpers.GetList(xmlCrest, "Point");

				foreach (XmlNode xmlPoint in xmlBoreholeList)
				{
					//all we want for the crest is the point XYZ
					var point = new T3DVector(
						XmlConvert.ToDouble(xmlPoint.Attributes["X"].Value),
						XmlConvert.ToDouble(xmlPoint.Attributes["Y"].Value),
						XmlConvert.ToDouble(xmlPoint.Attributes["Z"].Value)
						);
					_Crest.Add(point);
				}


				// ====================================================
				// TOE
				_Toe.Clear();

				var xmlToe = XmlHelpers.Get(xmlBlastSite, "Toe");
				xmlBoreholeList = XmlHelpers.GetList(xmlToe, "Point");

				foreach (XmlNode xmlPoint in xmlBoreholeList)
				{
					//all we want for the toe is the point XYZ
					var point = new T3DVector(
						XmlConvert.ToDouble(xmlPoint.Attributes["X"].Value),
						XmlConvert.ToDouble(xmlPoint.Attributes["Y"].Value),
						XmlConvert.ToDouble(xmlPoint.Attributes["Z"].Value)
						);
					_Toe.Add(point);
				}

				// ============================================================================
				// BENCH
				_Bench.Clear();

				// Bench points are the top surface marker positions first, followed by the
				// additional points, in file order.
				var xmlTopLevelSurface = XmlHelpers.Get(xmlBlastSite, "TopLevelSurface");
				var xmlTLSMarkersList = XmlHelpers.GetList(xmlTopLevelSurface, "TLSMarker");

				foreach (XmlNode xmlTLSMarker in xmlTLSMarkersList)
				{
					xmlElement = XmlHelpers.Get(xmlTLSMarker as XmlElement, "Position");
					var tlsmarker = new T3DVector(
						XmlConvert.ToDouble(xmlElement.Attributes["X"].Value),
						XmlConvert.ToDouble(xmlElement.Attributes["Y"].Value),
						XmlConvert.ToDouble(xmlElement.Attributes["Z"].Value)
						);
					_Bench.Add(tlsmarker);
				}

				var xmlAdditionalPoints = XmlHelpers.Get(xmlTopLevelSurface, "AdditionalPoints");
				xmlBoreholeList = XmlHelpers.GetList(xmlAdditionalPoints, "Point");
				foreach (XmlNode xmlPoint in xmlBoreholeList)
				{
					//all we want for the bench is the point XYZ
					T3DVector point = new T3DVector(
						XmlConvert.ToDouble(xmlPoint.Attributes["X"].Value),
						XmlConvert.ToDouble(xmlPoint.Attributes["Y"].Value),
						XmlConvert.ToDouble(xmlPoint.Attributes["Z"].Value)
						);
					_Bench.Add(point);
				}

				return true;
			}
			catch (Exception ex)
			{
				AppUtils.LogError("Error reading Blast Metrix file: " + ex.Message);
				return false;
			}
		}

		/// <summary>
		/// True once a read has found at least one crest point.
		/// </summary>
		public Boolean HasCrest => _Crest.Count > 0;

		public Boolean HasToe => _Toe.Count > 0;

		public T3DVector LeftMarker => _LeftMarker;

		public T3DVector RightMarker => _RightMarker;

		public List<BlastMetrixBorehole> Boreholes => _Boreholes;

		public List<T3DVector> CrestLine => _Crest;

		public List<T3DVector> ToeLine => _Toe;

		public List<T3DVector> BenchPoints => _Bench;
	}
}
