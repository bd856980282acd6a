/*
 * Imports a LAS point cloud. Execute gets a file name, asking the user when none is given, and
 * hands it to ReadPoints. ReadPoints reads the header, picks a record reader for the header's
 * point format, then seeks to and reads each record in turn. The points it returns are added to
 * the model as one undoable polyline. A bad header, unsupported format or bad record shows a
 * message and adds nothing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Galmevo.EVLibrary.FileImport3D
{
    /// <summary>
    /// Imports the points of a LAS (ASPRS LIDAR exchange) file, versions 1.0 to 1.4, point record
    /// formats 0 to 10, as one points-only polyline.
    /// </summary>
    public static class SPImportLasFile
    {
        /// <summary>Asks for the file when none is given; true when points were added to the owner.</summary>
        public static bool Execute(IWin32Window owner, BaseEntityOwner dataOwner, string filename)
        {
            filename = PointCloudImport.AskFileName(owner, filename, Properties.strResources.stLasFiles, "las");
            if (filename == null)
                return false;
            List<T3DVector> points;
            string error;
            if (!ReadPoints(filename, out points, out error))
            {
                PointCloudImport.ShowError(owner, filename, error);
                return false;
            }
            // A file with no points returns false without a message, so no empty layer is made.
            if (points.Count == 0)
                return false;
            PointCloudImport.AddPoints(dataOwner, filename, points);
            return true;
        }

        /// <summary>The file's points in world coordinates (raw integers scaled and offset by the header).</summary>
        public static bool ReadPoints(string filename, out List<T3DVector> points, out string error)
        {
            // Both out values are set before anything is read, so a caller gets an empty list and
            // empty text even when the header is rejected.
            points = new List<T3DVector>();
            error = "";
            using (var reader = new BinaryReader(File.OpenRead(filename), System.Text.Encoding.ASCII))
            {
                var header = new LASHeader(reader);
                if (!header.IsValid)
                {
                    error = header.ErrorMesage;
                    return false;
                }
                // One record object is reused for every point: ReadRecord refills it, so its X, Y
                // and Z are copied into a new vector before the next read.
                LASPointDataRecord record = CreateRecord(header.Point_Data_Record_Format);
                if (record == null)
                {
                    error = "Unsupported point data record format " + header.Point_Data_Record_Format;
                    return false;
                }
                // Each record takes the length the header declares, which may hold extra bytes
                // past the fields of its format.
                long stride = Math.Max(header.Point_Data_Record_Length, record.RecordLength);
                long length = reader.BaseStream.Length;
                for (ulong i = 0; i < header.Number_of_Points; i++)
                {
                    // Records sit at fixed steps from the data offset; for example, offset 375,
                    // stride 34 and i = 2 give 375 + 68 = 443.
                    long pos = header.Offset_to_point_data + (long)i * stride;
                    // A truncated file stops at the last whole record; the points read so far are
                    // kept and the method still returns true.
                    if (pos + record.RecordLength > length)
                        break;
                    reader.BaseStream.Seek(pos, SeekOrigin.Begin);
                    record.ReadRecord(reader);
                    if (!record.IsValid)
                    {
                        error = record.ErrorMesage;
                        return false;
                    }
                    points.Add(new T3DVector(header.ScaleX(record.X), header.ScaleY(record.Y), header.ScaleZ(record.Z)));
                }
            }
            return true;
        }

        /// <summary>
        /// Maps formats 0 to 10 to their readers; any other value gives null, which ReadPoints
        /// reports as unsupported.
        /// </summary>
        private static LASPointDataRecord CreateRecord(byte format)
        {
            switch (format)
            {
                case 0: return new LASPointDataRecord_0();
                case 1: return new LASPointDataRecord_1();
                case 2: return new LASPointDataRecord_2();
                case 3: return new LASPointDataRecord_3();
                case 4: return new LASPointDataRecord_4();
                case 5: return new LASPointDataRecord_5();
                case 6: return new LASPointDataRecord_6();
                case 7: return new LASPointDataRecord_7();
                case 8: return new LASPointDataRecord_8();
                case 9: return new LASPointDataRecord_9();
                case 10: return new LASPointDataRecord_10();
                default: return null;
            }
        }
    }
}
