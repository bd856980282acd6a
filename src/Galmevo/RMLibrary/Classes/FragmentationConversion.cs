/*
 * Reads fragmentation curves, as pairs of mesh size and percent passing, from XML streams, CSV
 * files or whitespace-separated DAT files, or computes one from Swebrec parameters.
 * LoadFromFragFile opens the file read-only and passes the stream to LoadFromStream.
 * LoadFromStream picks a parser by whether the XML root has a version attribute. The CSV and DAT
 * readers keep only two-column numeric lines and convert the size through UnitsMgr.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.IO;
using Calnoza.Utils.IO;
using QuateLio;

namespace Galmevo.RMLibrary.Classes
{
    public static class FragmentationConversion
    {




        public static List<FragmentationPair> LoadFromFragFile(string fileName)
        {
            using (Stream s = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                List<FragmentationPair> fragResults = LoadFromStream(s);
                s.Close();
                return fragResults;
            }
        }

        public static List<FragmentationPair> LoadFromStream(System.IO.Stream s)
        {
            XDocument doc = XDocument.Load(s);
            List<FragmentationPair> results = new List<FragmentationPair>();
            if (doc.Root.Attribute("version") == null)
            {
                // XDocument.Load has already consumed the stream, so it must be rewound before the
                // second parse; a non-seekable stream would fail here.
                s.Seek(0, SeekOrigin.Begin);
                var reader = new XmlExtendedReader(s);
                reader.AddDefaultClasses(System.Reflection.Assembly.GetAssembly(typeof(FragmentationConversion)));
                reader.XmlRootName = "FragmentationData";
                reader.BeginDoc();
                reader.ReadList("FragmentationData", results);
                reader.EndDoc();
                return results;
            }
            else
            {
                var fragData = Galmevo.Fragmentation.DataExchange.XmlDeserializer.Deserialize(doc.Root);
                if (fragData.SieveResults!=null)
                {
                    foreach(var item in fragData.SieveResults)
                    {
                        // Sizes are scaled by 1000 here, so 0.25 is stored as 250; MakeBins in
                        // FragmentationGalmevoOLS divides by the same factor.
                        results.Add(new FragmentationPair(item.Size * 1000, item.PercentPassing));
                    }
                }
                return results;
            }
            
        }

        public static List<FragmentationPair> LoadFromCSV(string fileName)
        {
            List<FragmentationPair> results = new List<FragmentationPair>();
            var csv = new CSVReader(fileName);
            string[] items = csv.GetCSVLine();

            // Reading stops at the end of the file or at the first line without exactly two
            // fields. A two-column header fails TryParse and is skipped, but a three-column line
            // ends the read.
            while (items != null && items.Length == 2)
            {
                double d, p;
                // The invariant culture is used, so "1.5" parses the same under any locale;
                // LoadFromDAT parses with the current culture instead.
                if (double.TryParse(items[0], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d) &&
                    double.TryParse(items[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out p))
                {
                    results.Add(new FragmentationPair(UnitsMgr.ConvertExternal(d, UnitType.FragmentationMeasure), p));
                }
                items = csv.GetCSVLine();
            }
            return results;
        }

        public static List<FragmentationPair> LoadFromDAT(string fileName)
        {
            List<FragmentationPair> results = new List<FragmentationPair>();
            char[] seperators = { '\t', ' ' };

            using (StreamReader s = new StreamReader(fileName))
            {
                while (!s.EndOfStream)
                {
                    string line = s.ReadLine();
                    // Runs of tabs or spaces count as one separator. Unlike the CSV reader, lines
                    // without exactly two values are skipped rather than ending the read.
                    string[] vals = line.Split(seperators, StringSplitOptions.RemoveEmptyEntries);

                    if (vals.Length == 2)
                    {
                        double d, p;

                        if (double.TryParse(vals[0], out d) && double.TryParse(vals[1], out p))
                        {
                            results.Add(new FragmentationPair(UnitsMgr.ConvertExternal(d, UnitType.FragmentationMeasure), p));
                        }
                    }
                }
                s.Close();
            }
            return results;
        }

        /// <summary>
        /// Calculates curve 
        /// </summary>
        public static List<FragmentationPair> CalculateCurveFromParameters(double swebrecXMax, double swebrecX50, double swebrecBeta)
        {
            List<FragmentationPair> results = new List<FragmentationPair>();
            double g1 = Math.Log(swebrecXMax / swebrecX50);

            double maxMesh = swebrecXMax;
            // The mesh steps by XMax/100 from XMax/100 upward, giving about 100 points; with XMax
            // 500 the meshes are 5, 10, 15 and so on.
            for (double mesh = maxMesh / 100; mesh <= maxMesh; mesh += (maxMesh / 100))
            {
                var swFit = maxMesh / mesh;
                if (swFit >= 1.0)
                {
                    // Swebrec passing: at mesh = X50 the log ratio is 1, giving 50%; at mesh =
                    // XMax the log is 0, giving 100%.
                    double p = 100F / (1 + Math.Pow(Math.Log(maxMesh / mesh) / g1, swebrecBeta));
                    // The stored mesh is scaled by 10, so a mesh of 50 is stored as 500.
                    results.Add(new FragmentationPair(mesh * 10, p));
                }
            }

            return results;
        }
    }
}
