/*
 * Moves blast and survey data between the program and IREDES XML files. Export builds an IREDES
 * document from a blast's holes and hands it to a plan wrapper, which generates the XML and saves
 * it. Every reader first loads the whole file into an XmlDocument, then builds a wrapper from it:
 * a plan or quality wrapper chosen by root element name, a line or point table wrapper that fills
 * a vector list, or an MWD wrapper. Export failures are logged and shown in a message box rather
 * than thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.XPath;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.IREDES;
using Galmevo.SPCommon.Properties;

namespace Galmevo.SPCommon.Classes
{
    public class SPIredesInterface
    {
        public enum ExportCoordinateSystem
        {
            YXZ,
            XYZ,
        }

        public enum ImportCoordinateSystem
        {
            YXZ,
            XYZ,
            XZminY,
        }

        #region export
        public static void ExportIredesDataSPi(SPBaseBlast blast, string filename, DocumentVersion version, bool useHoleIdAsName = false, ExportCoordinateSystem exportCoordinateSystem = ExportCoordinateSystem.YXZ, bool excludeCRinChecksum = true, bool humanReadable = false)
        {
            try
            {
                // An empty blast title falls back to the resource plan id, and that one value is
                // used as both id and name on the document and on its drill position plan.
                var planId = blast.FileHeader.Title == "" ? StrResources.stIredesPlanId : blast.FileHeader.Title;
                IREDESType doc = new IREDESType();

                doc._PlanId = new IRText(planId);
                doc._PlanName = new IRText(planId);
                doc._Comment = new IRTextLong(blast.BlastHeader.Comment);

                doc._DrillPosPlan._PlanId = new IRText(planId);
                doc._DrillPosPlan._PlanName = new IRText(planId);
                doc._DrillPosPlan._Comment = new IRTextLong(blast.BlastHeader.Comment);

                // Any value other than YXZ maps to CSysType.XYZ.
                CSysType csysType = exportCoordinateSystem == ExportCoordinateSystem.YXZ ? CSysType.YXZ : CSysType.XYZ;

                // Version 1.0 keeps the coordinate system under the drill position plan; every
                // other version keeps it at document level.
                if (version == Versions.Version_1_0)
                    doc._DrillPosPlan._PositionData._CoordSystem._CSysType = csysType;
                else
                    doc._PositionData._CoordSystem._CSysType = csysType;

                // Used only as a set of hole IDs, so the values stay null. IDs are checked after
                // the optional rename, so with useHoleIdAsName the blast's own HoleID values must
                // be unique.
                Dictionary<string, DRHoleType> list = new Dictionary<string, DRHoleType>();
                foreach (var h in blast.Nodes.OfType<BaseHole>())
                {
                    DRHoleType hole = blast.HoleToIredesHole(h, version, exportCoordinateSystem);
                    if (useHoleIdAsName)
                    {
                        hole._HoleName = new IRTextShort(h.HoleID);
                        hole._HoleID = new DRHoleID(h.HoleID);
                    }
                    if (list.ContainsKey(hole._HoleID.Value))
                    {
                        XtraMessageBox.Show(string.Format(StrResources.stIredesFileErrorDuplicate, hole._HoleID.Value));
                        // Returning here abandons the export before anything is saved, because the
                        // file is only written after the loop has finished.
                        return;
                    }
                    list.Add(hole._HoleID.Value, null);

                    doc._DrillPlan._Holes.Add(hole);
                }

                DRPPlanWrapper wrapper = new DRPPlanWrapper(doc);
                XmlDocument xmlDoc = new XmlDocument();
                // Generate and SaveToFile get the same humanReadable and excludeCRinChecksum
                // flags, so the saved layout matches the generated document.
                wrapper.Generate(xmlDoc, xmlDoc, version, humanReadable, excludeCRinChecksum);
                wrapper.SaveToFile(xmlDoc, filename, humanReadable, excludeCRinChecksum);
            }
            catch (Exception ex)
            {
                // The exception is swallowed; callers get no return value or exception, so the
                // message box is the only sign that export failed.
                Calnoza.WinForms.AppUtils.LogError("IREDES export exception: " + ex.Message);
                XtraMessageBox.Show(StrResources.stIredesFileErrorExport);
            }
        }
        #endregion

        #region import
        public static BaseWrapper ImportIredes(string filename)
        {
            XmlDocument xml = new XmlDocument();

            // FileShare.ReadWrite lets the file be read while another process still has it open
            // for writing.
            using (var fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                xml.Load(fs);
                fs.Close();
            }

            // The reader is chosen by root element name alone; any other root shows an error
            // naming it and returns null.
            if (xml.DocumentElement.Name == "DRPQual")
                return new DRPQualWrapper(DRPQualType.Create(xml.DocumentElement));
            if (xml.DocumentElement.Name == "DRPPlan")
                return new DRPPlanWrapper(IREDESType.Create(xml.DocumentElement));

            XtraMessageBox.Show(string.Format(StrResources.stImportIredesFileError1, xml.DocumentElement.Name));
            return null;
        }
        #endregion

        #region import shave data
        public static List<T3DVector> ReadLineTable(string filename)
        {
            XmlDocument xml = new XmlDocument();

            using (var fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                xml.Load(fs);
                fs.Close();
            }

            var ltWrapper = LineTableWrapper.Create(xml);
            var result = new List<T3DVector>();

            // The wrapper appends the points to result.
            ltWrapper.PolylineFromLineTable(result);
            return result;
        }

        public static List<T3DVector> ReadPointTable(string filename)
        {
            XmlDocument xml = new XmlDocument();

            using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                xml.Load(fs);
                fs.Close();
            }

            PointTableWrapper ptWrapper = PointTableWrapper.Create(xml);
            List<T3DVector> result = new List<T3DVector>();

            ptWrapper.PolylineFromPointTable(result);
            return result;
        }
        #endregion

        #region MWD Import
        public static DRMWDWrapper ImportIredesMWD(string filename)
        {
            XmlDocument xml = new XmlDocument();

            using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                xml.Load(fs);
                fs.Close();
            }

            // Unlike ImportIredes, an unexpected root returns null silently, without a message.
            if (xml.DocumentElement.Name != "DRMWD")
                return null;

            return new DRMWDWrapper(DRMWDType.Create(xml.DocumentElement));
        }

        public static DRMWDType ImportIredesMWDType(string filename)
        {
            DRMWDWrapper wrapper = ImportIredesMWD(filename);
            // A null wrapper gives a null root, so callers must check for null rather than catch
            // an exception.
            DRMWDType root = wrapper != null ? wrapper.Root : null;
            return root;
        }
        #endregion
    }
}
