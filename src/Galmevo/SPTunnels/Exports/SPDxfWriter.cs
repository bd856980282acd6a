/*
 * Writes a list of entities to a DXF text file. It first folds every entity into one bounding box
 * and collects the distinct layers the entities use. Then WriteHeader emits the header variables,
 * the line-type table and the layer table. Each entity then goes into the ENTITIES section through
 * EVDxfHelper, and the file closes with EOF. All output is built in a StringBuilder and written to
 * disk in one go at the end. Both public export methods follow this same sequence, and they post
 * progress and busy-cursor state around the work.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Galmevo.EVLibrary;
using Galmevo.SPTunnels.Properties;
using Galmevo.EVLibrary.Classes;
using System.Xml;
using QuateLio;

namespace Galmevo.SPTunnels.Exports
{
    public class SPDxfWriter
    {
        /// <summary>
        /// numWritten counts only the entities for which EVDxfHelper.WriteDXFEntity reports
        /// success, so it can be lower than list.Count.
        /// </summary>
        public static void WriteDXF(string filename, List<BaseEntity> list, BaseLayerManager layerManager, out int numWritten)
        {
            // The helper is initialised before any DXF group is written, since every group goes
            // through EVDxfHelper.
            Galmevo.EVLibrary.Classes.EVDxfHelper.Initialise();
            Calnoza.WinForms.NotificationMgr.PostNotification(
                new QuateLio.NotificationStatusProgress(-1, strResources.stDXFExport)
                );
            System.Windows.Forms.Application.UseWaitCursor = true;
            try
            {
                // determine extents
                T3DRectPrism extents = new T3DRectPrism();
                // Each entity widens the same prism in place, so after the loop it bounds the
                // whole list; WriteHeader emits it as $EXTMIN/$EXTMAX.
                foreach (BaseEntity be in list)
                    be.GetExtents(extents);

                numWritten = 0;

                // string builder to collect dxf lines before writing out to file
                StringBuilder sb = new StringBuilder();

                // Gather layers affected
                HashSet<ILayer> layers = new HashSet<ILayer>();
                // The HashSet keeps each layer once even when many entities share it, so the layer
                // table gets one entry per distinct layer.
                foreach (BaseEntity be in list)
                {
                    if (!layers.Contains(be.Layer))
                        layers.Add(be.Layer);
                }

                // write dxf out
                WriteHeader(sb, layers, null, 0, 0, 0, 0, 0, extents);

                //write entities
                WriteGroup(sb, 0, "SECTION");
                WriteGroup(sb, 2, "ENTITIES");

                // Read once before the loop, so every entity in this export uses the same colour
                // mode.
                bool useLayerColours = Calnoza.WinForms.AppUtils.UserData.asBool("General/UseLayerColors", false);

                int i = 0;
                foreach (BaseEntity be in list)
                {
                    if (EVDxfHelper.WriteDXFEntity(sb, be, useLayerColours))
                        ++numWritten;

                    // Progress is posted for each of the first 100 entities, then only on
                    // multiples of 100. With 1000 entities, i = 300 posts 30% and i = 250 posts
                    // nothing.
                    if (i < 100 || i % 100 == 0)
                        Calnoza.WinForms.NotificationMgr.PostNotification(
                            new QuateLio.NotificationStatusProgress((100D * i) / (double)list.Count, null)
                            );
                    ++i;
                }

                WriteGroup(sb, 0, "ENDSEC");

                // terminate file
                WriteGroup(sb, 0, "EOF");

                // The file is opened only after the whole document is built, so an exception while
                // building leaves any existing file untouched. Once opened, StreamWriter replaces
                // the file's contents.
                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(filename))
                {
                    sw.Write(sb.ToString());
                }
            }
            finally
            {
                // The finally block runs even when the export throws, so the wait cursor is always
                // cleared and the completion notice is still posted.
                System.Windows.Forms.Application.UseWaitCursor = false;
                Calnoza.WinForms.NotificationMgr.PostNotification(
                    new QuateLio.NotificationStatusProgress(-1, strResources.stDXFCompletedExport)
                    );
            }
        }

        /// <summary>
        /// Runs the same sequence as WriteDXF but ignores WriteDXFEntity's result and reports no
        /// count.
        /// </summary>
        public static void WriteDXFCollection(string filename, List<BaseEntity> list, BaseLayerManager layerManager)
        {
            Galmevo.EVLibrary.Classes.EVDxfHelper.Initialise();
            Calnoza.WinForms.NotificationMgr.PostNotification(
                new QuateLio.NotificationStatusProgress(-1, strResources.stDXFExport)
                );
            System.Windows.Forms.Application.UseWaitCursor = true;
            try
            {
                // determine extents
                T3DRectPrism extents = new T3DRectPrism();
                foreach (BaseEntity be in list)
                    be.GetExtents(extents);

                // string builder to collect dxf lines before writing out to file
                StringBuilder sb = new StringBuilder();

                // Gather layers affected
                HashSet<ILayer> layers = new HashSet<ILayer>();
                foreach (BaseEntity be in list)
                {
                    if (!layers.Contains(be.Layer))
                        layers.Add(be.Layer);
                }

                // write dxf out
                WriteHeader(sb, layers, null, 0, 0, 0, 0, 0, extents);

                //write entities
                WriteGroup(sb, 0, "SECTION");
                WriteGroup(sb, 2, "ENTITIES");

                bool useLayerColours = Calnoza.WinForms.AppUtils.UserData.asBool("General/UseLayerColors", false);

                int i = 0;
                foreach (BaseEntity be in list)
                {
                    EVDxfHelper.WriteDXFEntity(sb, be, useLayerColours);

                    if (i < 100 || i % 100 == 0)
                        Calnoza.WinForms.NotificationMgr.PostNotification(
                            new QuateLio.NotificationStatusProgress((double)(100 * i) / (double)list.Count, null)
                            );
                    ++i;
                }
                WriteGroup(sb, 0, "ENDSEC");

                // terminate file
                WriteGroup(sb, 0, "EOF");

                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(filename))
                {
                    sw.Write(sb.ToString());
                }
            }
            finally
            {
                System.Windows.Forms.Application.UseWaitCursor = false;
                Calnoza.WinForms.NotificationMgr.PostNotification(
                    new QuateLio.NotificationStatusProgress(0, strResources.stDXFCompletedExport)
                    );
            }
        }

        /// <summary>
        /// code selects the coordinate-system comment. With null no comment is written, with an
        /// empty string a custom system with the given reference, bearing and latitude/longitude is
        /// written, and any other value writes that code with zeros. Both callers here pass null.
        /// </summary>
        public static void WriteHeader(StringBuilder sb, HashSet<ILayer> layers, string code, double xref, double yref, double latitude, double longitude, double bearing, T3DRectPrism extents)
        {
            // Group 999 is a DXF comment line, so readers skip it.
            WriteGroup(sb, 999, "SHOTPlus v" + System.Windows.Forms.Application.ProductVersion);
            if (code != null)
            {
                if (code == "")
                    WriteGroup(sb, 999, string.Format("CS: {0},{1},{2},{3},{4},{5},{6}",
                        "custom", UnitsMgr.Convert(1, UnitType.Length), xref, yref, bearing, latitude, longitude));
                else
                    WriteGroup(sb, 999, string.Format("CS: {0},{1},{2},{3},{4},{5},{6}",
                        code, UnitsMgr.Convert(1, UnitType.Length), 0, 0, 0, 0, 0));
            }

            // header section
            WriteGroup(sb, 0, "SECTION");
            WriteGroup(sb, 2, "HEADER");

            // Group 9 names a header variable, and the group after it holds the value.
            WriteGroup(sb, 9, "$ACADVER");
            WriteGroup(sb, 1, "AC1006");

            WriteGroup(sb, 9, "$EXTNAMES");
            WriteGroup(sb, 290, "1");

            WriteGroup(sb, 9, "$ANGBASE");
            WriteGroup(sb, 50, "0");
            WriteGroup(sb, 9, "$ANGDIR");
            WriteGroup(sb, 70, "0");
            WriteGroup(sb, 9, "$DIMAUNIT");
            WriteGroup(sb, 70, "0");

            // XmlConvert.ToString formats the numbers with the invariant culture, so a decimal
            // point is written whatever the user's locale. Coordinates are converted to the
            // current length units first.
            if (extents != null)
            {
                WriteGroup(sb, 9, "$EXTMIN");
                WriteGroup(sb, 10, XmlConvert.ToString(UnitsMgr.Convert(extents.MinX, UnitType.Length)));
                WriteGroup(sb, 20, XmlConvert.ToString(UnitsMgr.Convert(extents.MinY, UnitType.Length)));
                WriteGroup(sb, 30, XmlConvert.ToString(UnitsMgr.Convert(extents.MinZ, UnitType.Length)));

                WriteGroup(sb, 9, "$EXTMax");
                WriteGroup(sb, 10, XmlConvert.ToString(UnitsMgr.Convert(extents.MaxX, UnitType.Length)));
                WriteGroup(sb, 20, XmlConvert.ToString(UnitsMgr.Convert(extents.MaxY, UnitType.Length)));
                WriteGroup(sb, 30, XmlConvert.ToString(UnitsMgr.Convert(extents.MaxZ, UnitType.Length)));
            }

            // ends the header section
            WriteGroup(sb, 0, "ENDSEC");

            // begin tables
            WriteGroup(sb, 0, "SECTION");
            WriteGroup(sb, 2, "TABLES");

            // The count 4 in group 70 matches the four LTYPE entries that follow. The layer table
            // below refers to these names, so they must be defined here first.
            WriteGroup(sb, 0, "TABLE");
            WriteGroup(sb, 2, "LTYPE");
            WriteGroup(sb, 70, "4");

            // CONTINUOUS line type
            WriteGroup(sb, 0, "LTYPE");
            WriteGroup(sb, 2, "CONTINUOUS");
            WriteGroup(sb, 70, "64");
            WriteGroup(sb, 3, "Solid line");
            WriteGroup(sb, 72, "65");
            WriteGroup(sb, 73, "0");
            // Group 40 is the total pattern length. Continuous has no dash elements (73 = 0), so
            // it is 0.
            WriteGroup(sb, 40, "0.0");

            // DOTTED line type
            WriteGroup(sb, 0, "LTYPE");
            WriteGroup(sb, 2, "DOTTED");
            WriteGroup(sb, 70, "64");
            WriteGroup(sb, 3, "Dotted line");
            WriteGroup(sb, 72, "65");
            // Group 49 values are dash lengths, and a negative value is a gap. Here 1.0 + 2.0
            // gives the total of 3.0 in group 40.
            WriteGroup(sb, 73, "2");
            WriteGroup(sb, 40, "3.0");
            WriteGroup(sb, 49, "1.0");
            WriteGroup(sb, 49, "-2.0");

            // DASHED line type
            WriteGroup(sb, 0, "LTYPE");
            WriteGroup(sb, 2, "DASHED");
            WriteGroup(sb, 70, "64");
            WriteGroup(sb, 3, "Dashed line");
            WriteGroup(sb, 72, "65");
            // 2.5 dash plus 0.5 gap gives the 3.0 total.
            WriteGroup(sb, 73, "2");
            WriteGroup(sb, 40, "3.0");
            WriteGroup(sb, 49, "2.5");
            WriteGroup(sb, 49, "-0.5");

            // DOTDASH line type
            WriteGroup(sb, 0, "LTYPE");
            WriteGroup(sb, 2, "DOTDASH");
            WriteGroup(sb, 70, "64");
            WriteGroup(sb, 3, "Dot dash line");
            WriteGroup(sb, 72, "65");
            // Four elements, 2 + 1 + 1 + 1, give the 5.0 total.
            WriteGroup(sb, 73, "4");
            WriteGroup(sb, 40, "5.0");
            WriteGroup(sb, 49, "2.0");
            WriteGroup(sb, 49, "-1.0");
            WriteGroup(sb, 49, "1.0");
            WriteGroup(sb, 49, "-1.0");

            // ends line type table
            WriteGroup(sb, 0, "ENDTAB");

            // layer table
            WriteGroup(sb, 0, "TABLE");
            WriteGroup(sb, 2, "LAYER");
            // The declared entry count is taken from the same set that the loop walks, so it
            // matches the LAYER entries written.
            WriteGroup(sb, 70, layers.Count.ToString());
            foreach (ILayer l in layers)
            {
                WriteGroup(sb, 0, "LAYER");
                // Layer names are passed through ValidDxfLayerName before writing, and colours are
                // mapped by GetBestColor to a group-62 colour number.
                WriteGroup(sb, 2, Galmevo.EVLibrary.Classes.EVDxfHelper.ValidDxfLayerName(l.Name));
                WriteGroup(sb, 62, Galmevo.EVLibrary.Classes.EVDxfHelper.GetBestColor(l.LayerColor).ToString());
                if (l.LineStyle == BaseLayer.LayerLineStyle.Dotted)
                {
                    WriteGroup(sb, 6, "DOTTED");
                }
                else if (l.LineStyle == BaseLayer.LayerLineStyle.DotDash)
                {
                    WriteGroup(sb, 6, "DOTDASH");
                }
                else if (l.LineStyle == BaseLayer.LayerLineStyle.Dashed)
                {
                    WriteGroup(sb, 6, "DASHED");
                }
                else
                {
                    // Any line style other than Dotted, DotDash or Dashed falls back to
                    // CONTINUOUS.
                    WriteGroup(sb, 6, "CONTINUOUS");
                }
                WriteGroup(sb, 70, "0");
            }
            WriteGroup(sb, 0, "ENDTAB");

            // This closes the TABLES section. The caller must then open the ENTITIES section
            // itself.
            WriteGroup(sb, 0, "ENDSEC");
        }

        /// <summary>
        /// Every group in this class is routed through EVDxfHelper.WriteGroup, so the writers here
        /// and the entity writer share one output format.
        /// </summary>
        public static void WriteGroup(StringBuilder sb, int igroup, String value)
        {
            EVDxfHelper.WriteGroup(sb, igroup, value);
        }
    }
}
