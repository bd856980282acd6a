using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Classes;
using Galmevo.RMLibrary;
using Galmevo.RMLibrary.Classes;
using Galmevo.SPCommon.Properties;
using QuateLio;

namespace Galmevo.SPCommon.Fragmentation
{
    /// <summary>
    /// Predicts each hole's fragmentation: the blast's base case is taken to the hole's own
    /// geometry and loading (burden and spacing from the design) and to the rock mapped to its
    /// material type, and its Swebrec curve calculated. The per-hole curves, their volume
    /// weighted summary and a check value of the inputs go into the blast's fragmentation model.
    /// </summary>
    public class FragmentationCalculator : IDisposable
    {
        public List<string> Errors { get; } = new List<string>();

        private static IEnumerable<SPHole> CalculatedHoles(SPBlast blast)
        {
            return blast.Holes().OfType<SPHole>().Where(h => !h.IsAbandoned && !h.NotDrilled);
        }

        private static BaseCaseDomainClass HoleDomain(SPHole hole)
        {
            hole.GetDesignBurdenAndSpacing(out double burden, out double spacing);
            return BaseCaseDomainClass.FromHole(hole, burden, spacing);
        }

        private static RMRockClass HoleRock(FragmentationModelling model, SPHole hole)
        {
            var map = model.MaterialTypeMgr.Map.FirstOrDefault(m => m.MaterialType == hole.MaterialType);
            return map?.Rock ?? model.BaseCase.Rock;
        }

        /// <summary>
        /// Writes each hole's model inputs to the console, to check the parameters of a run.
        /// </summary>
        public void GenerateParameters(SPBlast blast, IWin32Window owner)
        {
            foreach (SPHole hole in CalculatedHoles(blast))
                Console.WriteLine(HoleParameters(blast.FragmentationModelling, hole));
        }

        private static string HoleParameters(FragmentationModelling model, SPHole hole)
        {
            BaseCaseDomainClass d = HoleDomain(hole);
            return string.Join(",", hole.Guid.ToString(), hole.HoleID,
                d.Burden.ToString("R", CultureInfo.InvariantCulture), d.Spacing.ToString("R", CultureInfo.InvariantCulture),
                d.Diameter.ToString("R", CultureInfo.InvariantCulture), d.FaceHeight.ToString("R", CultureInfo.InvariantCulture),
                d.Angle.ToString("R", CultureInfo.InvariantCulture), d.Stemming.ToString("R", CultureInfo.InvariantCulture),
                d.ExplosiveDensity.ToString("R", CultureInfo.InvariantCulture), d.RelativeWeightStrength.ToString("R", CultureInfo.InvariantCulture),
                d.ColumnChargeLength.ToString("R", CultureInfo.InvariantCulture), hole.MaterialType.ToString(CultureInfo.InvariantCulture),
                HoleRock(model, hole)?.ToString() ?? "");
        }

        /// <summary>
        /// The check value of every input the prediction rests on.
        /// </summary>
        private static int InputCrc(SPBlast blast)
        {
            var model = blast.FragmentationModelling;
            var sb = new StringBuilder();
            sb.AppendLine(string.Join(",", model.BaseCase.SwebrecUndulation.ToString("R", CultureInfo.InvariantCulture),
                model.BaseCase.SwebrecX50.ToString("R", CultureInfo.InvariantCulture),
                model.BaseCase.SwebrecXMax.ToString("R", CultureInfo.InvariantCulture)));
            foreach (SPHole hole in CalculatedHoles(blast))
                sb.AppendLine(HoleParameters(model, hole));
            using (var ms = new MemoryStream(Encoding.UTF8.GetBytes(sb.ToString())))
                return Crc32.CalculateCRC(ms);
        }

        public bool HasCRCChanged(SPBlast blast)
        {
            return blast.FragmentationModelling.InputCrc != InputCrc(blast);
        }

        /// <summary>
        /// Calculates every hole; a hole without a charge or rock is reported in Errors and
        /// leaves the results untouched.
        /// </summary>
        public bool Execute(SPBlast blast, IWin32Window owner, TextWriter consoleOut)
        {
            Errors.Clear();
            var model = blast.FragmentationModelling;
            var results = new List<FragmentationResultItem>();
            foreach (SPHole hole in CalculatedHoles(blast))
            {
                BaseCaseDomainClass domain = HoleDomain(hole);
                RMRockClass rock = HoleRock(model, hole);
                if (hole.Loading == null || hole.Loading.IsEmpty || domain.ExplosiveDensity <= 0 || domain.RelativeWeightStrength <= 0)
                {
                    Errors.Add(StrResources.stFragmentationMapError1 + ": " + hole.HoleID);
                    continue;
                }
                if (rock == null)
                {
                    Errors.Add(StrResources.stFragmentationMapError2 + ": " + hole.HoleID);
                    continue;
                }

                var holeCase = new SwebrecBaseCase(model.BaseCase) { Rock = rock };
                holeCase.Domain.AssignData(domain, UndoManager.AssignDataType.Clone);
                holeCase.CalculateSwebrec();
                consoleOut?.WriteLine($"{hole.HoleID}: X50 {holeCase.SwebrecX50:f2} cm, Xmax {holeCase.SwebrecXMax:f2} cm, b {holeCase.SwebrecUndulation:f2}");
                if (double.IsNaN(holeCase.SwebrecX50) || double.IsInfinity(holeCase.SwebrecX50) || holeCase.SwebrecX50 <= 0 || holeCase.SwebrecXMax <= holeCase.SwebrecX50)
                {
                    Errors.Add(StrResources.stFragmentationMapError3 + ": " + hole.HoleID);
                    continue;
                }
                // The curve takes the base case's cm and gives its mesh sizes in mm.
                results.Add(new FragmentationResultItem(holeCase.SwebrecUndulation, holeCase.SwebrecX50, holeCase.SwebrecXMax)
                {
                    HoleGuid = hole.Guid
                });
            }
            if (Errors.Count > 0 || results.Count == 0)
            {
                if (Errors.Count == 0)
                    Errors.Add(StrResources.stFragmentationMapError1);
                return false;
            }

            model.Results.Results.Clear();
            model.Results.Results.AddRange(results);
            model.Results.MakeSummaryResults(blast);
            model.InputCrc = InputCrc(blast);
            return true;
        }

        public void Dispose()
        {
        }
    }
}
