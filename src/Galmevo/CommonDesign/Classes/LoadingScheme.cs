/*
 * Describes one loading scheme: a height, a minimum height and a type, with an ordered list of
 * SchemeAlternative entries that carry the actual deck layouts. Height, minimum height and type
 * changes are pushed down to every alternate, and every alternate keeps a back-reference to its
 * scheme that is reset after reading or copying. Verify reports a scheme whose alternates disagree
 * with its height.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Calnoza.Utils;
using Calnoza.Utils.IO;
using QuateLio;
using static QuateLio.UndoManager;

namespace Galmevo.CommonDesign.Classes
{
	[XSerializable]
	public class LoadingScheme : IXmlSerializable, ICloneable, IUndoDataObject
	{
		private double _MinHeight;
		private double _Height;
		private LoadingSchemeType _SchemeType;

		public double MinHeight
		{
			get { return _MinHeight; }
			set { _MinHeight = value; }
		}

		public double Height
		{
			get { return _Height; }
			set { SetHeight(value); }
		}

		public List<SchemeAlternative> Alternates { get; set; }

		public LoadingSchemeType SchemeType
		{
			get { return _SchemeType; }
			set { SetSchemeType(value); }
		}

		public IList Collection
		{
			get { return null; }
		}

		public int Horizon { get; set; }

		public int FirstIntercept
		{
			get; set;
		}

		public LoadingScheme()
		{
			Alternates = new List<SchemeAlternative>();
		}

		/// <summary>
		/// SchemeType is set while Alternates is still empty, so the single default alternate
		/// receives the type through its own constructor.
		/// </summary>
		public LoadingScheme(LoadingSchemeType type, double minHeight, double height, int horizon, int firstIntercept)
			: this()
		{
			SchemeType = type;
			_MinHeight = minHeight;
			_Height = height;
			var alt =
				new SchemeAlternative(type, minHeight, height, this, null, null);
			Alternates.Add(alt);
			Horizon = horizon;
			FirstIntercept = firstIntercept;
		}

		/// <summary>
		/// A minimum above Height is clamped to Height minus 0.1, rounded by
		/// SchemeAlternative.Round for the current units, so a Height of 10 and a request of 12
		/// give 9.9.
		/// </summary>
		public void SetMinHeight(double depth)
		{
			if (depth > Height)
				depth = SchemeAlternative.Round(Height - 0.1, UnitsMgr.IsMetric);

			foreach (var alt in Alternates)
			{
				alt.SetMinHeight(depth);
			}
			_MinHeight = depth;
		}

		/// <summary>
		/// Alternates are updated first, and the scheme's own Height afterwards.
		/// </summary>
		public void SetMaxHeight(double depth)
		{
			foreach (var alt in Alternates)
			{
				alt.SetMaxHeight(depth);
			}
			Height = depth;
		}

		public void MoveRange(LoadingSchemeRange range, double depth)
		{
			range.MoveEndPoint(depth);
		}

		/// <summary>
		/// Returns the first non-zero AdjustedSchemeId among the alternates, or 0 when there is
		/// none.
		/// </summary>
		public int SchemeAdjusted()
		{
			return (from alt in Alternates where alt.AdjustedSchemeId != 0 select alt.AdjustedSchemeId).FirstOrDefault();
		}

		/// <summary>
		/// Accepts heights from 0 to 1000. It keeps checking after a failure, so messages collects
		/// every problem, including alternates whose height differs from the scheme's by more than
		/// 0.001.
		/// </summary>
		public bool Verify(List<string> messages)
		{
			var success = true;
			if (Height < 0 || Height > 1000)
			{
				messages.Add(String.Format("LoadingScheme invalid height {0}", Height));
				success = false;
			}
			foreach (var alt in Alternates)
			{
				success &= alt.Verify(messages);
				if (Math.Abs(alt.Height - Height) > 0.001)
				{
					messages.Add(String.Format("LoadingScheme alternate height doesnt match scheme height {0}", Height));
					success = false;
				}
			}
			return success;
		}

		private void SetHeight(double value)
		{
			_Height = value;
		}

		#region IXmlSerializable Members

		public XmlSchema GetSchema()
		{
			return null;
		}

        /// <summary>
        /// Reads in the order WriteXml writes, then points each loaded alternate back at this
        /// scheme.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            var XmlReader = reader as XmlExtendedReader;

            _Height = XmlReader.ReadDouble("Height");
            _SchemeType = (LoadingSchemeType)XmlReader.ReadEnum("SchemeType", typeof (LoadingSchemeType));
            XmlReader.ReadList("Alternates", Alternates);
            foreach (var alt in Alternates)
            {
                alt.Scheme = this;
            }
            _MinHeight = XmlReader.ReadDouble("MinHeight");
        }

        public void WriteXml(XmlWriter writer)
        {
            var xmlWriter = writer as XmlExtendedWriter;

            xmlWriter.WriteValue("Height", _Height);
            xmlWriter.WriteValue("SchemeType", SchemeType);
            xmlWriter.WriteList("Alternates", Alternates);
            xmlWriter.WriteValue("MinHeight", _MinHeight);
		}

		#endregion

		#region ICloneable Members

		public object Clone()
		{
			var newObject = new LoadingScheme();
			newObject.AssignData(this, AssignDataType.Undo);
			return newObject;
		}

		#endregion

		#region IUndoDataObject Members

		/// <summary>
		/// Throws for anything that is not a LoadingScheme. The alternates are replaced by
		/// DeepCloneList copies and re-pointed at this scheme.
		/// </summary>
		public void AssignData(object anObj, AssignDataType assignType)
		{
			var item = anObj as LoadingScheme;

			if (item == null)
				throw new ArgumentException("Attempted AssignData from non LoadingScheme object");

			_MinHeight = item._MinHeight;
			_Height = item._Height;
			SchemeType = item.SchemeType;
			Alternates = item.Alternates.DeepCloneList();
			foreach (var alt in Alternates)
			{
				alt.Scheme = this;
			}
			Horizon = item.Horizon;
			FirstIntercept = item.FirstIntercept;
		}

		public void Link()
		{
		}

		public void Unlink()
		{
		}

		public void MarkEdit()
		{
		}

		public void Invalidate(UndoOperation.UndoOperationType utype)
		{
		}

		public int UndoSize()
		{
			return 1;
		}

		#endregion

		/// <summary>
		/// Keeps every existing alternate's type in step with the scheme's.
		/// </summary>
		private void SetSchemeType(LoadingSchemeType value)
		{
			_SchemeType = value;
			//also set the schemes for the alternates
			foreach (var alt in Alternates)
			{
				alt.SchemeType = value;
			}
		}
	}
}
