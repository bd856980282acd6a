/*
 * Writes a list of drawing entities to a DXF file. The numbered AutoCAD formats go to
 * SPnetDxfWriter, and the legacy format is written as text here. The legacy path builds the whole
 * file in a StringBuilder: it gathers the extents of all entities and the distinct set of their
 * layers, and passes both to WriteHeader, which emits the HEADER and TABLES sections. EVDxfHelper
 * then writes each entity into an ENTITIES section, followed by the EOF marker, and the text goes
 * to disk in one write. EVDxfHelper.Initialise runs before any group is written, and every group
 * passes through WriteGroup. The wait cursor and status notices are set at the start and always
 * reset in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.IO;
using System.Windows.Forms;

using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Classes;

using Calnoza.WinForms;
using QuateLio;

namespace Galmevo.SPCommon.Exports.DXF
{
    public class SPDxfWriter
    {
        /// <summary>
        /// Output choices offered to the user; only SHOTPlusLegacy is written by this class, and
        /// every other value is passed on to SPnetDxfWriter.
        /// </summary>
        public enum DxfExportFormat
        {
            SHOTPlusLegacy,
            AutoCad2000,
            AutoCad2004,
            AutoCad2007,
            AutoCad2010,
            AutoCad2013,
            AutoCad2018,
        }

        /// <summary>
        /// How surface entities are to be written; WriteDXF hands this choice to SPnetDxfWriter for
        /// the AutoCAD formats.
        /// </summary>
        public enum SurfaceExportMode
        {
            PolyfaceMesh,
            Face3D
        }

        /// <summary>
        /// Chooses the writer by format: the legacy writer here receives north as well, while
        /// SPnetDxfWriter gets every argument except north. Whichever writer runs must assign
        /// numWritten, since both take it as an out parameter.
        /// </summary>
        public static void WriteDXF(string filename, List<BaseEntity> list, DxfExportFormat dxfExportFormat, SurfaceExportMode surfaceExportMode, out int numWritten, NorthPointClass north )
        {
            if (dxfExportFormat == DxfExportFormat.SHOTPlusLegacy)
            {
                WriteDXF(filename, list, surfaceExportMode, out numWritten, north);
                return;
            }

            SPnetDxfWriter.WriteDXF(filename, list, dxfExportFormat, surfaceExportMode, out numWritten);

        }

        /// <summary>
        /// Sets numWritten to the number of entities for which EVDxfHelper.WriteDXFEntity returned
        /// true, so entities it declines are not counted. An exception from an entity still runs
        /// the finally block, which restores the cursor and posts the completion notice. If the
        /// failure happens before the final write, no file is created, because the text is only
        /// saved after every entity is done.
        /// </summary>
        public static void WriteDXF(string filename, List<BaseEntity> list, SurfaceExportMode surfaceExportMode, out int numWritten, NorthPointClass north )
        {
            EVDxfHelper.Initialise();

            // Posted before any work so the status shows the export text; the completion text is
            // posted in finally whether or not the export succeeds.
            NotificationMgr.PostNotification(new NotificationStatusProgress(-1, Properties.StrResources.stDXFExport));

            Application.UseWaitCursor = true;

            try
            {
                // One prism collects the extents of every entity, because each GetExtents call is
                // passed the same object; with an empty list it stays as constructed.
                T3DRectPrism extents = new T3DRectPrism();

                foreach (var e in list)
                {
                    e.GetExtents(extents);
                }

                // Assigned inside the try so the out parameter is set on every normal return.
                numWritten = 0;

                StringBuilder sb = new StringBuilder();
                
                // Each layer used by at least one entity appears once, so the LAYER table holds no
                // duplicates and its count group matches the entries written.
                HashSet<ILayer> layers = new HashSet<ILayer>();

                foreach (var e in list)
                {
                    if (layers.Contains(e.Layer) == false)
                    {
                        layers.Add(e.Layer);
                    }
                }

                // A null code means no coordinate-system comment is written, so the zero reference
                // and geographic values here are never used.
                WriteHeader(sb, layers, null, 0, 0, 0, 0, 0, extents);

                WriteGroup(sb, 0, "SECTION");
                WriteGroup(sb, 2, "ENTITIES");

                // Read once before the loop and passed to every entity, so all entities in one
                // file follow the same colour setting.
                var useLayerColours = AppUtils.UserData.asBool("General/UseLayerColors", false);
                int onePercent = 0;

                foreach (var ent in list)
                {
                    if (EVDxfHelper.WriteDXFEntity(sb, ent, useLayerColours))
                    {
                        numWritten = numWritten + 1;
                    }

                    // Posts for each of the first 100 entities and then for every 100th. With 1000
                    // entities that is indices 0 to 99, then 100, 200 and so on up to 900, and
                    // index 500 reports 500 * 100 / 1000 = 50 percent. The division only runs
                    // inside the loop, so an empty list never divides by zero.
                    if ( onePercent < 100 || (onePercent % 100) == 0 )
                    {
                        NotificationMgr.PostNotification(new NotificationStatusProgress(((double)onePercent) * 100.0 / list.Count, null));
                    }

                    onePercent++;
                }

                WriteGroup(sb, 0, "ENDSEC");
                // ENDSEC closes the ENTITIES section opened above, and EOF must be the last group
                // in the file.
                WriteGroup(sb, 0, "EOF");

                // The file is created or overwritten only after all text is built, in a single
                // write.
                using (StreamWriter sw = new StreamWriter(filename))
                {
                    sw.Write(sb.ToString());
                }
            }
            finally
            {
                Application.UseWaitCursor = false;
                NotificationMgr.PostNotification(new NotificationStatusProgress(-1, Properties.StrResources.stDXFCompletedExport));
            }

            return;
        
        }

        /// <summary>
        /// Follows the same sequence as the legacy WriteDXF, except that the result of
        /// WriteDXFEntity is not counted and the closing notice is posted with 0 instead of -1.
        /// </summary>
        public static void WriteDXFCollection(string filename, List<BaseEntity> list, BaseLayerManager layerManager, NorthPointClass north)
        {
            EVDxfHelper.Initialise();

            NotificationMgr.PostNotification(new NotificationStatusProgress(-1, Properties.StrResources.stDXFExport));

            Application.UseWaitCursor = true;

            try
            {
                T3DRectPrism extents = new T3DRectPrism();

                foreach (var e in list)
                {
                    e.GetExtents(extents);
                }

                

                StringBuilder sb = new StringBuilder();
                
                HashSet<ILayer> layers = new HashSet<ILayer>();

                foreach (var e in list)
                {
                    if (layers.Contains(e.Layer) == false)
                    {
                        layers.Add(e.Layer);
                    }
                }

                // Same header as WriteDXF, with no coordinate-system comment.
                WriteHeader(sb, layers, null, 0, 0, 0, 0, 0, extents);

                WriteGroup(sb, 0, "SECTION");
                WriteGroup(sb, 2, "ENTITIES");

                var useLayerColours = AppUtils.UserData.asBool("General/UseLayerColors", false);
                int onePercent = 0;

                foreach (var ent in list)
                {
                    EVDxfHelper.WriteDXFEntity(sb, ent, useLayerColours);

                    if ( onePercent < 100 || (onePercent % 100) == 0 )
                    {
                        NotificationMgr.PostNotification(new NotificationStatusProgress(((double)onePercent) * 100.0 / list.Count, null));
                    }

                    onePercent++;
                }

                WriteGroup(sb, 0, "ENDSEC");
                WriteGroup(sb, 0, "EOF");

                using (StreamWriter sw = new StreamWriter(filename))
                {
                    sw.Write(sb.ToString());
                }
            }
            finally
            {
                Application.UseWaitCursor = false;
                NotificationMgr.PostNotification(new NotificationStatusProgress(0, Properties.StrResources.stDXFCompletedExport));
            }

            return;
        
        }

        /// <summary>
        /// Emits the leading 999 comment, then the HEADER section, then the TABLES section with
        /// four line types and one LAYER entry per layer; each section is opened with SECTION and
        /// closed with ENDSEC. The layers set is written exactly as given, and no layer is added
        /// here.
        /// </summary>
        private static void WriteHeader(StringBuilder sb, HashSet<ILayer> layers, string code, double xref, double yref, double latitude, double longitude, double bearing, T3DRectPrism extents)
        {
            // optional comment at start of file to identify which application wrote it
            //SHOTPlus vX.X.X.X
            WriteGroup(sb, 999, "SHOTPlus v" + Application.ProductVersion);

            // With a non-null code, a 999 comment records the coordinate system, and its second
            // field is UnitsMgr.Convert applied to a length of 1. An empty code writes the word
            // custom followed by the reference point, bearing, latitude and longitude. Any other
            // code writes that code with all five of those values as zero. Both callers in this
            // class pass null.
            if (code != null)
            {
                if (code == "")
                {
                    WriteGroup(sb, 999, string.Format("CS: {0},{1},{2},{3},{4},{5},{6}", "custom", QuateLio.UnitsMgr.Convert(1, QuateLio.UnitType.Length), xref, yref, bearing, latitude, longitude));
                }
                else
                {
                    WriteGroup(sb, 999, string.Format("CS: {0},{1},{2},{3},{4},{5},{6}", code, QuateLio.UnitsMgr.Convert(1, QuateLio.UnitType.Length), 0, 0, 0, 0, 0));
                }
            }

            // header section
            WriteGroup(sb, 0, "SECTION");
            WriteGroup(sb, 2, "HEADER");

            // tell any reader the DXF version
            WriteGroup(sb, 9, "$ACADVER");
            WriteGroup(sb, 1, "AC1006");

            // tell any reader extended names are used
            WriteGroup(sb, 9, "$EXTNAMES");
            WriteGroup(sb, 290, "1");

            // tell any reader target angle is zero degrees
            WriteGroup(sb, 9, "$ANGBASE");
            WriteGroup(sb, 50, "0"); // zero Degrees

            // tell any reader angles are increasing counter-clock wise
            WriteGroup(sb, 9, "$ANGDIR");
            WriteGroup(sb, 70, "0");

            // tell any reader angular units are degrees
            WriteGroup(sb, 9, "$DIMAUNIT");
            WriteGroup(sb, 70, "0");

            //tell any reader about maximum min and max extents of coordinate system
            if (extents != null)
            {
                WriteGroup(sb, 9, "$EXTMIN");
                // Group codes 10, 20 and 30 carry X, Y and Z, each passed through UnitsMgr.Convert
                // as a length. XmlConvert formats numbers independently of the culture, so a
                // decimal comma from the system locale never reaches the file.
                WriteGroup(sb, 10, XmlConvert.ToString(UnitsMgr.Convert(extents.MinX, QuateLio.UnitType.Length)));
                WriteGroup(sb, 20, XmlConvert.ToString(UnitsMgr.Convert(extents.MinY, QuateLio.UnitType.Length)));
                WriteGroup(sb, 30, XmlConvert.ToString(UnitsMgr.Convert(extents.MinZ, QuateLio.UnitType.Length)));
                WriteGroup(sb, 9, "$EXTMax");
                WriteGroup(sb, 10, XmlConvert.ToString(UnitsMgr.Convert(extents.MaxX, QuateLio.UnitType.Length)));
                WriteGroup(sb, 20, XmlConvert.ToString(UnitsMgr.Convert(extents.MaxY, QuateLio.UnitType.Length)));
                WriteGroup(sb, 30, XmlConvert.ToString(UnitsMgr.Convert(extents.MaxZ, QuateLio.UnitType.Length)));
            }


            WriteGroup(sb, 0, "ENDSEC");

            // tables section
            WriteGroup(sb, 0, "SECTION");
            WriteGroup(sb, 2, "TABLES");

            /**********************************************************************
            * Linetypes
            */
            //write default line styles
            WriteGroup(sb, 0, "TABLE");
            WriteGroup(sb, 2, "LTYPE");
            // Must stay equal to the number of LTYPE entries below (CONTINUOUS, DOTTED, DASHED,
            // DOTDASH) whenever one is added or removed.
            WriteGroup(sb, 70, "4"); // Line Type Count

            // name
            WriteGroup(sb, 0, "LTYPE");
            WriteGroup(sb, 2, "CONTINUOUS");
            // Flags bit coded
            WriteGroup(sb, 70, "64");
            // text description of the line type
            WriteGroup(sb, 3, "Solid line");
            // special text alignment
            WriteGroup(sb, 72, "65");
            // Number of dashes on this line
            WriteGroup(sb, 73, "0");
            // Total lenght of the dashes
            WriteGroup(sb, 40, "0.0");

            // name
            WriteGroup(sb, 0, "LTYPE");
            // Group 49 values are dash lengths when positive and gap lengths when negative, and
            // group 40 is their total absolute length: here 1.0 + 2.0 = 3.0, so changing a dash
            // means updating the total.
            WriteGroup(sb, 2, "DOTTED");
            // Flags bit coded
            WriteGroup(sb, 70, "64");
            // text description of the line type
            WriteGroup(sb, 3, "Dotted line");
            // special text alignment
            WriteGroup(sb, 72, "65");
            // Number of dashes on this line
            WriteGroup(sb, 73, "2");
            // Total lenght of the dashes
            WriteGroup(sb, 40, "3.0");

            // Start of dash 1
            WriteGroup(sb, 49, "1.0");
            // Start of gap 2
            WriteGroup(sb, 49, "-2.0");

            // name
            WriteGroup(sb, 0, "LTYPE");
            // Here 2.5 + 0.5 = 3.0, which matches the total given in group 40.
            WriteGroup(sb, 2, "DASHED");
            // Flags bit coded
            WriteGroup(sb, 70, "64");
            // text description of the line type
            WriteGroup(sb, 3, "Dashed line");
            // special text alignment
            WriteGroup(sb, 72, "65");
            // Number of dashes on this line
            WriteGroup(sb, 73, "2");
            // Total lenght of the dashes
            WriteGroup(sb, 40, "3.0");

            // Start of dash 1
            WriteGroup(sb, 49, "2.5");
            // Start of gap 2
            WriteGroup(sb, 49, "-0.5");

            // name
            WriteGroup(sb, 0, "LTYPE");
            // Four elements give 2.0 + 1.0 + 1.0 + 1.0 = 5.0, which is the total in group 40, and
            // group 73 counts all four.
            WriteGroup(sb, 2, "DOTDASH");
            // Flags bit coded
            WriteGroup(sb, 70, "64");
            // text description of the line type
            WriteGroup(sb, 3, "Dot dash line");
            // special text alignment
            WriteGroup(sb, 72, "65");
            // Number of dashes on this line
            WriteGroup(sb, 73, "4");
            // Total lenght of the dashes
            WriteGroup(sb, 40, "5.0");

            // Start of dash 1
            WriteGroup(sb, 49, "2.0");
            // Start of gap 2
            WriteGroup(sb, 49, "-1.0");
            // Start of dot 1
            WriteGroup(sb, 49, "1.0");
            // Start of gap 2
            WriteGroup(sb, 49, "-1.0");

            WriteGroup(sb, 0, "ENDTAB");
            /**********************************************************************
            * Layers
            */

            WriteGroup(sb, 0, "TABLE");
            WriteGroup(sb, 2, "LAYER");
            // The count comes from the same set iterated below, so it always equals the number of
            // LAYER entries written.
            WriteGroup(sb, 70, layers.Count.ToString());

            // write layers table
            foreach (var l in layers)
            {
                WriteGroup(sb, 0, "LAYER");
                // Names pass through ValidDxfLayerName and colours through GetBestColor before
                // writing; group 62 carries the colour number.
                WriteGroup(sb, 2, EVDxfHelper.ValidDxfLayerName(l.Name));
                WriteGroup(sb, 62, EVDxfHelper.GetBestColor(l.LayerColor).ToString());

                // Any line style other than Dotted, DotDash or Dashed is written as CONTINUOUS,
                // and each name written must match an LTYPE entry defined above.
                if ( l.LineStyle == BaseLayer.LayerLineStyle.Dotted  )
                {
                    WriteGroup(sb, 6, "DOTTED");
                }
                else if  ( l.LineStyle == BaseLayer.LayerLineStyle.DotDash  )
                {
                    WriteGroup(sb, 6, "DOTDASH");
                }
                else if  ( l.LineStyle == BaseLayer.LayerLineStyle.Dashed  )
                {
                    WriteGroup(sb, 6, "DASHED");
                }
                else
                {
                    WriteGroup(sb, 6, "CONTINUOUS");
                }

                // Group 370 is the lineweight in hundredths of a millimetre, so weight 1 becomes
                // 0.50 mm and weight 3 becomes 1.58 mm. Weights outside 0 to 3 write no 370 group
                // at all.
                if ( l.LineWeight == 0 )
                {
                    WriteGroup(sb, 370, "0");
                }
                else if (  l.LineWeight == 1 )
                {
                    WriteGroup(sb, 370, "50");
                }  
                else if (  l.LineWeight == 2 )
                {
                    WriteGroup(sb, 370, "100");
                }  
                else if (  l.LineWeight == 3 )
                {
                    WriteGroup(sb, 370, "158");
                }  
            
                WriteGroup(sb, 70, "0");
            }

            WriteGroup(sb, 0, "ENDTAB");

            WriteGroup(sb, 0, "ENDSEC");

            return;
        }

        /// <summary>
        /// Every group in this class goes through here to EVDxfHelper.WriteGroup, so the legacy
        /// header and the entities share one output format.
        /// </summary>
        static private void WriteGroup( StringBuilder sb, int igroup, string value )
        {
            EVDxfHelper.WriteGroup(sb, igroup, value);
        }

    }
}
