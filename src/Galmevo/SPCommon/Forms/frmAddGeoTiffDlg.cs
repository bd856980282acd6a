using System;
using System.Drawing;
using System.Windows.Forms;
using BitMiracle.LibTiff.Classic;
using DevExpress.XtraEditors;
using Galmevo.EVLibrary;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// Adds a GeoTIFF picture to the blast where its geo tags place it (tie point and pixel size);
    /// a file without grid coordinates is refused.
    /// </summary>
    public static class frmAddGeoTiffDlg
    {
        /// <summary>Asks for the GeoTIFF file and adds it in place; false when cancelled or not placeable.</summary>
        public static bool Execute(IWin32Window owner, SPBaseBlast blast)
        {
            if (blast == null)
                return false;
            using (var ofd = new OpenFileDialog { Filter = "GeoTIFF (*.tif;*.tiff)|*.tif;*.tiff" })
            {
                if (ofd.ShowDialog(owner) != DialogResult.OK)
                    return false;
                if (!ReadPlacement(ofd.FileName, out T3DVector topLeft, out double width))
                {
                    XtraMessageBox.Show(owner, "The file has no grid position.");
                    return false;
                }
                frmAddImageClassDlg.AddImage(blast, Image.FromFile(ofd.FileName), topLeft, width);
                return true;
            }
        }

        /// <summary>
        /// The top left corner (model tie point) and world width (pixel scale times image width) of a
        /// GeoTIFF; false when the tags are missing or give degrees rather than a projected grid.
        /// </summary>
        private static bool ReadPlacement(string fileName, out T3DVector topLeft, out double width)
        {
            topLeft = null;
            width = 0;
            using (Tiff image = Tiff.Open(fileName, "r"))
            {
                if (image == null)
                    return false;
                int pixels = image.GetField(TiffTag.IMAGEWIDTH)[0].ToInt();
                FieldValue[] tiePoint = image.GetField(TiffTag.GEOTIFF_MODELTIEPOINTTAG);
                FieldValue[] pixelScale = image.GetField(TiffTag.GEOTIFF_MODELPIXELSCALETAG);
                if (tiePoint == null || pixelScale == null)
                    return false;
                byte[] tie = tiePoint[1].GetBytes();
                topLeft = new T3DVector(BitConverter.ToDouble(tie, 24), BitConverter.ToDouble(tie, 32), 0);
                width = BitConverter.ToDouble(pixelScale[1].GetBytes(), 0) * pixels;
            }
            bool degrees = Math.Abs(topLeft.X) < 360.1 && Math.Abs(topLeft.Y) < 90.1;
            return !degrees && width > 0;
        }
    }
}
