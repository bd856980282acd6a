/*
 * Exports the holes of an SPTBlast to an IREDES drill plan XML file and warns the user about
 * suspect hole lengths. Both public methods fill the same plan header from the blast's title and
 * comment, convert each selected SPTHole with HoleToIredesHole, generate the XML through
 * DRPPlanWrapper and save it to the given file, then show any warnings. ExportIredesDataSPT
 * exports every hole unless asked to filter, while ExportIredesDataMDCU always keeps only holes
 * with IsValidMdcuExport and passes true as the second HoleToIredesHole argument.
 * CanUseHoleIdAsName decides for both methods whether hole IDs become names.
 */
using System;
using System.Xml;
using System.Linq;

using Galmevo.IREDES;


using QuateLio;
using Galmevo.SPCommon.Classes;
using Galmevo.SPTunnels.Entities;
using DevExpress.XtraEditors;

namespace Galmevo.SPTunnels.Classes {
    /// <summary>
    /// SPTIredesInterface - Main Import and Export methods for SPTunnels
    //   each winforms client will need to handle receiving files...
    /// </summary>
    public class SPTIredesInterface : SPIredesInterface {


        /// <summary>
        /// Export the SPTData file as IREDES
        /// </summary>
        public static void ExportIredesDataSPT(SPTBlast blast, string filename, DocumentVersion version, DateTime fileCreateDate, Guid? mdc_Export_GUID,  bool holeIdToName = false, bool onlyValidMdcuHoles = false) {
            try {

                string strTitle = blast.FileHeader.Title;
                // Only an empty title is replaced by the resource plan ID; a null title is passed
                // on unchanged. The same text serves as plan ID and plan name in both the root and
                // the DrillPosPlan.
                if (strTitle == "")
                    strTitle = Properties.strResources.stIredesPlanId;
                IREDESType iredes = new IREDESType();
                iredes._PlanId = new IRText(strTitle);
                iredes._PlanName = new IRText(strTitle);
                iredes._Comment = new IRTextLong(blast.BlastHeader.Comment);
                // The export GUID element is set only when a value is given; otherwise it is left
                // unset.
                if (mdc_Export_GUID.HasValue) {
                    iredes._MDC_Export_GUID = new IRText(mdc_Export_GUID.Value.ToString());
                }
                iredes._GenHead._FileCreateDate = fileCreateDate;
                //DRPPlan
                iredes._DrillPosPlan._PlanId = new IRText(strTitle);
                iredes._DrillPosPlan._PlanName = new IRText(strTitle);
                iredes._DrillPosPlan._Comment = new IRTextLong(blast.BlastHeader.Comment);


                // When holeIdToName is set and CanUseHoleIdAsName finds that all IDs parse as
                // integers, hole IDs are exported as the hole names.
                bool holeIDIsInt = holeIdToName && CanUseHoleIdAsName(blast);

                bool zeroHoleLengths = false;
                int longHoles = 0;
                // Holes are added even when they trigger a warning. Zero-length and over-length
                // holes are reported only after the file is saved.
                var holesToExport = onlyValidMdcuHoles ? blast.Nodes.OfType<SPTHole>().Where(x => x.IsValidMdcuExport) : blast.Nodes.OfType<SPTHole>();
                foreach (var Node in holesToExport) {
                    iredes._DrillPlan._Holes.Add(Node.HoleToIredesHole(version, false, holeIDIsInt));
                    // Lengths below 0.1 count as zero-length. A single warning covers all of them.
                    if (Node.Length < 0.1)
                        zeroHoleLengths = true;
                    // Counts holes strictly longer than MaxDrillLength; for a maximum of 20 and
                    // lengths 21, 20 and 25 the count is 2, and the hole of exactly 20 is not
                    // counted.
                    if (Node.Length > blast.BlastHeader.MaxDrillLength)
                        longHoles += 1;
                }

                DRPPlanWrapper iredesWrapper = new DRPPlanWrapper(iredes);
                XmlDocument XIRPlan = new XmlDocument();
                // The XML is built in memory before saving, so a failure while converting holes or
                // generating means no file is written and no length warnings are shown.
                iredesWrapper.Generate(XIRPlan, XIRPlan, version, false, false);

                // Any exception, including from the save, is logged and shown as one generic
                // export error; nothing is rethrown to the caller.
                iredesWrapper.SaveToFile(XIRPlan, filename);
                if (zeroHoleLengths)
                    DevExpress.XtraEditors.XtraMessageBox.Show(Properties.strResources.stIredesFileErrorZeroLength);
                // The count and the maximum length, converted to display units with one decimal
                // place, are inserted into the resource message.
                if (longHoles > 0)
                    DevExpress.XtraEditors.XtraMessageBox.Show(String.Format(Properties.strResources.stIredesHoleLengthExceedance, longHoles, UnitsMgr.DisplayStrWithUnits(blast.BlastHeader.MaxDrillLength, UnitType.Length, "f1")));
            }
            catch (Exception ex) {
                Calnoza.WinForms.AppUtils.LogError("IREDES export exception: " + ex.Message);
                DevExpress.XtraEditors.XtraMessageBox.Show(Properties.strResources.stIredesFileErrorExport);
            }
        }


        /// <summary>
        /// Export the SPTData file as IREDES DRP Plan
        /// </summary>
        public static void ExportIredesDataMDCU(SPTBlast blast, string filename, DocumentVersion version, DateTime fileCreateDate, Guid? mdc_Export_GUID, bool holeIdToName = false) {
            try {

                string strTitle = blast.FileHeader.Title;
                if (strTitle == "")
                    strTitle = Properties.strResources.stIredesPlanId;
                IREDESType iredes = new IREDESType();
                iredes._PlanId = new IRText(strTitle);
                iredes._PlanName = new IRText(strTitle);
                iredes._Comment = new IRTextLong(blast.BlastHeader.Comment);
                if (mdc_Export_GUID.HasValue) {
                    iredes._MDC_Export_GUID = new IRText(mdc_Export_GUID.Value.ToString());
                }
                iredes._GenHead._FileCreateDate = fileCreateDate;
                //DRPPlan
                iredes._DrillPosPlan._PlanId = new IRText(strTitle);
                iredes._DrillPosPlan._PlanName = new IRText(strTitle);
                iredes._DrillPosPlan._Comment = new IRTextLong(blast.BlastHeader.Comment);


                // The integer check in CanUseHoleIdAsName covers every hole in the blast,
                // including holes the filter below leaves out, so one non-numeric ID on a skipped
                // hole still disables the option.
                bool holeIDIsInt = holeIdToName && CanUseHoleIdAsName(blast);

                bool zeroHoleLengths = false;
                int longHoles = 0;

                // Unlike the SPT export, this filter cannot be turned off.
                foreach (var Node in blast.Nodes.OfType<SPTHole>().Where(x=>x.IsValidMdcuExport)) {
                    iredes._DrillPlan._Holes.Add(Node.HoleToIredesHole(version, true, holeIDIsInt));
                    if (Node.Length < 0.1)
                        zeroHoleLengths = true;
                    if (Node.Length > blast.BlastHeader.MaxDrillLength)
                        longHoles += 1;
                }

                DRPPlanWrapper iredesWrapper = new DRPPlanWrapper(iredes);
                XmlDocument XIRPlan = new XmlDocument();
                iredesWrapper.Generate(XIRPlan, XIRPlan, version, false, false);

                iredesWrapper.SaveToFile(XIRPlan, filename);
                if (zeroHoleLengths)
                    DevExpress.XtraEditors.XtraMessageBox.Show(Properties.strResources.stIredesFileErrorZeroLength);
                // Both warnings can appear, one after the other, once the file has been saved.
                if (longHoles > 0)
                    DevExpress.XtraEditors.XtraMessageBox.Show(String.Format(Properties.strResources.stIredesHoleLengthExceedance, longHoles, UnitsMgr.DisplayStrWithUnits(blast.BlastHeader.MaxDrillLength, UnitType.Length, "f1")));
            }
            catch (Exception ex) {
                // As in the SPT export, failures are logged and shown as one generic message; the
                // caller gets no exception or result to check.
                Calnoza.WinForms.AppUtils.LogError("IREDES export exception: " + ex.Message);
                DevExpress.XtraEditors.XtraMessageBox.Show(Properties.strResources.stIredesFileErrorExport);
            }
        }



        private static bool CanUseHoleIdAsName(SPTBlast blast) {
            // int.TryParse fails on null, empty or non-integer IDs, so IDs "1", "2" and "A3" give
            // false. A blast with no holes gives true, since All is true for an empty sequence.
            return blast.Nodes.OfType<SPTHole>().All(x => int.TryParse(x.HoleID, out int holeNum));
        }

    }


}
