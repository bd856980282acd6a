using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;
using Calnoza.Utils;
using Calnoza.Utils.IO;

namespace Galmevo.RMLibrary.Classes
{
    /// <summary>
    /// Curve results for a hole or shot, built lazily from three curve parameters. Defaults apply
    /// when the parameterless constructor is used.
    /// </summary>
    [XSerializable()]
    public class FragmentationResultItem : IXmlSerializable, ICloneable
    {
        protected Guid _HoleGuid;
        protected List<FragmentationPercentItem> _Results;

        protected bool _HasSwebrecParameters = true;
        protected double _SwebrecUndulation = 5.4;
        protected double _SwebrecX50 = 102.6;
        protected double _SwebrecXMax = 1990;

        public FragmentationResultItem()
        {
        }

        /// <summary>
        /// Results are not generated here; they are built on first access to Results, MaxMesh or
        /// either interpolation.
        /// </summary>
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

        //******************************************************************************
        /// <summary>
        /// SWEBREC Undulation for current hole / shot curve
        /// </summary>
        /// <value>SWEBREC Undulation for current hole / shot curve. 
        public double SwebrecUndulation
        {
            get { return _SwebrecUndulation; }
            set { _SwebrecUndulation = value; _Results = null; }
        }

        //******************************************************************************
        /// <summary>
        /// SWEBREC X50 for current hole / shot curve
        /// </summary>
        /// <value>SWEBREC X50 for current hole / shot curve
        public double SwebrecX50
        {
            get { return _SwebrecX50; }
            set { _SwebrecX50 = value; _Results = null; }
        }

        //******************************************************************************
        /// <summary>
        /// SWEBREC Max Size for current hole / shot curve
        /// </summary>
        /// <value>SWEBREC Max Size for current hole / shot curve
        public double SwebrecXMax
        {
            get { return _SwebrecXMax; }
            set { _SwebrecXMax = value; _Results = null; }
        }

        //******************************************************************************
        /// <summary>
        /// A list of prepared result values for plotting and such. This is read only.
        /// If you need to alter it you must clone it first then call GenerateResults directly.
        /// </summary>
        /// <value>A list of prepared result values.</value>
        public virtual List<FragmentationPercentItem> Results
        {
            // Parameter setters clear _Results, so the list is regenerated for the new curve on
            // the next access.
            get
            {
                if (_Results == null)
                    this.GenerateResults();

                return _Results;
            }
        }

        //******************************************************************************
        /// <summary>
        /// Maximum mesh size
        /// </summary>
        /// <value>Maximum mesh size of last shot not hole</value>
        public double MaxMesh
        {
            get
            {
                if (_Results == null)
                    this.GenerateResults();

                // Takes the last generated point, which is the largest mesh because points are
                // appended in increasing mesh order.
                FragmentationPercentItem item = _Results[_Results.Count - 1];

                return item.MeshSize;
            }
        }

        //******************************************************************************
        /// <summary>
        /// Interpolates the results for a given meshsize.
        /// </summary>
        /// <param name="meshSize">The mesh size to interpolate</param>
        /// <returns>Value at the given mesh size.</returns>
        public double Interpolate(double meshSize)
        {
            if (_Results == null)
                this.GenerateResults();

            return Interpolate(_Results, meshSize);
        }

        //******************************************************************************
        /// <summary>
        /// Static method to make working with results easier outside of this class too.
        /// </summary>
        /// <param name="results">A list of fragmentation results.</param>
        /// <param name="meshSize">The specific mesh size you wish to calculate the quantity passing</param>
        public static double Interpolate(List<FragmentationPercentItem> results, double meshSize)
        {

            if (meshSize <= results[0].MeshSize)
            {
                return results[0].Passing;
            }

            int i = 1;

            // Advances to the first point whose mesh exceeds the requested size.
            while ((i < results.Count) && (meshSize >= results[i].MeshSize))
            {
                i++;
            }

            // Beyond the last mesh the last segment is used to extrapolate, and the cap below
            // keeps the value at or under 100.
            if (i > results.Count - 1)
                i--;

            double x0 = results[i - 1].MeshSize;
            double y0 = results[i - 1].Passing;

            double x1 = results[i].MeshSize;
            double y1 = results[i].Passing;

            // Linear interpolation: between (10, 20) and (20, 40), a mesh of 15 gives 30. Two
            // points with equal mesh divide by zero.
            double passing = y0 + (meshSize - x0) * ((y1 - y0) / (x1 - x0));

            return Math.Min(100, passing);
        }


        //******************************************************************************
        /// <summary>
        /// Interpolates the results for a given meshsize. Returns a mesh size for a given passing value
        /// </summary>
        /// <param name="passing">The passing value to interpolate</param>
        /// <returns>Mesh size at the given passing value.</returns>
        public double InterpolatePassing(double passing)
        {
            if (_Results == null)
                this.GenerateResults();

            return InterpolatePassing(_Results, passing);
        }

        //******************************************************************************
        /// <summary>
        /// Static method to make working with results easier outside of this class too.
        /// </summary>
        /// <param name="results">A list of fragmentation results.</param>
        /// <param name="passing">The specific mesh size you wish to calculate the mesh size passing at.</param>
        public static double InterpolatePassing(List<FragmentationPercentItem> results, double passing)
        {
            if (passing == 0 || results.Count < 2)
                return 0;

            if (passing <= results[0].Passing)
                return (passing * results[0].MeshSize) / results[0].Passing;

            if (passing > results[results.Count - 1].Passing)
                return results[results.Count - 1].MeshSize;

            FragmentationPercentItem x0 = results[0];
            FragmentationPercentItem x1 = results[1];

            for (int i = 1; i < results.Count; i++)
            {
                x0 = results[i - 1];
                x1 = results[i];
                if (passing >= x0.Passing && passing < x1.Passing)
                    break;
            }

            // A flat segment would divide by zero, so the largest mesh is returned instead.
            if (Math.Abs(x1.Passing - x0.Passing) < 0.000001)
                return results[results.Count - 1].MeshSize;

            return x0.MeshSize + (x1.MeshSize - x0.MeshSize) * (passing - x0.Passing) / (x1.Passing - x0.Passing);
        }


        //******************************************************************************
        /// <summary>
        /// Generates the results for the specified parameters. Note this will replace any previously generated results.
        /// Call this when any parameter has changed. This function should be called on a clone if the result contents are important AND the parameters have changed.
        /// </summary>
        protected void GenerateResults()
        {
            _Results = GenerateResults(_SwebrecUndulation, _SwebrecX50, _SwebrecXMax);
        }

        //******************************************************************************
        /// <summary>
        /// A static function to generate a set of results for a given set of Swebrec parameters.
        /// </summary>
        /// <param name="swB">The SWEBREC B parameter</param>
        /// <param name="swX50">The SWEBREC x50 parameter.</param>
        /// <param name="swFitMax">The SWEBREC Max size in MM to fit to</param>
        private static List<FragmentationPercentItem> GenerateResults(double swB, double swX50, double swFitMax)
        {
            List<FragmentationPercentItem> results = new List<FragmentationPercentItem>();

            // XMax equal to X50 makes g1 zero and the curve undefined; XMax at or below 1 produces
            // no loop points.
            double g1 = Math.Log(swFitMax / swX50);

            double mesh = 1.0F;

            // This tweaks the 'look' of the fragmentation curve in the detailed results dialog and analysis plot.
            double dx = 0.25;
            int i = 0;
            while (mesh < swFitMax)
            {
                var swFit = swFitMax / mesh;
                if (swFit < 1.0)
                {
                    break;
                }
                else
                {
                    double p = 100F / (1 + Math.Pow(Math.Log(swFitMax / mesh) / g1, swB));
                    results.Add(new FragmentationPercentItem(i.ToString(), mesh * 10, p));

                    mesh += dx;
                    // The step chosen applies to the next increment, so the bands switch one point
                    // after each threshold is crossed.
                    if (mesh < 3)
                        dx = 0.25;
                    else if (mesh < 10)
                        dx = 0.5;
                    else if (mesh < 50)
                        dx = 2;
                    else if (mesh < 150)
                        dx = 5;
                    else
                        dx = 10;
                    i++;
                }
            }

            // add if the last point is under 10 mm
            if (mesh < swFitMax + 10 && (results.Count == 0 || (swFitMax - 1) * 10 > results[results.Count - 1].MeshSize))
            {
                // XMax itself is avoided because its log term is zero, which would give 100
                // percent exactly.
                mesh = swFitMax - 1;

                double pLast = 100F / (1 + Math.Pow(Math.Log(swFitMax / mesh) / g1, swB));
                results.Add(new FragmentationPercentItem(results.Count.ToString(), mesh * 10, pLast));

            }

            return results;
        }
        #region IXmlSerializable Members

        //******************************************************************************
        /// <summary>
        /// Clone method for this object
        /// </summary>
        public virtual object Clone()
        {
            FragmentationResultItem clone = new FragmentationResultItem();
            clone.AssignData(this);
            return clone;
        }

        //******************************************************************************
        /// <summary>
        /// Assign object contents to match the given object.  Object must clonable.
        /// </summary>
        /// <param name="anObj">object to assign from.</param>
        /// <exception cref="ArgumentException">
        /// Thrown when the assignment object doesn't match.
        /// </exception>
        public virtual void AssignData(object anObj)
        {
            FragmentationResultItem obj = anObj as FragmentationResultItem;
            if (obj == null)
                throw new ArgumentException("FragmentationResultItem.AssignData() argument is not a FragmentationResultItem object");

            // Parameters are copied and cached results are deep cloned, so the clone's list can be
            // regenerated without affecting the source.
            this._HoleGuid = obj.HoleGuid;
            this._HasSwebrecParameters = obj._HasSwebrecParameters;

            this._SwebrecUndulation = obj.SwebrecUndulation;
            this._SwebrecX50 = obj.SwebrecX50;
            this._SwebrecXMax = obj.SwebrecXMax;


            if (obj._Results != null)
            {
                // make to copy of all properties
                this._Results = CalnozaUtils.DeepCloneList<FragmentationPercentItem>(obj._Results);
            }
            else
            {
                this._Results = null;
            }

        }

        //******************************************************************************
        /// <summary>
        /// Not used in XML serialization.
        /// </summary>
        /// <returns>null</returns>
        public XmlSchema GetSchema() { return null; }

        //******************************************************************************
        /// <summary>
        /// Reads in the object, version specific
        /// </summary>
        public virtual void ReadXml(System.Xml.XmlReader reader)
        {
            XmlExtendedReader r = reader as XmlExtendedReader;

            // Only parameters are serialized; results are regenerated on first use after loading.
            this._HoleGuid = r.ReadGuid("HoleGuid");

            this._SwebrecUndulation = r.ReadDouble("SwebrecUndulation", this._SwebrecUndulation);
            this._SwebrecX50 = r.ReadDouble("SwebrecX50", this._SwebrecX50);
            this._SwebrecXMax = r.ReadDouble("SwebrecXMax", this._SwebrecXMax);

            this._HasSwebrecParameters = r.ReadBool("HasSwebrecParameters", this._HasSwebrecParameters);
        }

        //******************************************************************************
        /// <summary>
        /// Writes out the object, version specific.
        /// </summary>
        public virtual void WriteXml(System.Xml.XmlWriter writer)
        {
            XmlExtendedWriter w = writer as XmlExtendedWriter;

            w.WriteValue("HoleGuid", this._HoleGuid);

            w.WriteValue("SwebrecUndulation", this._SwebrecUndulation);
            w.WriteValue("SwebrecX50", this._SwebrecX50);
            w.WriteValue("SwebrecXMax", this._SwebrecXMax);

            w.WriteValue("HasSwebrecParameters", this._HasSwebrecParameters);

        }
        #endregion
    }
}
