/*
 * Reads TIFF files in two ways. WPF's TiffBitmapDecoder loads the pixels, and LibTiff reads the
 * width, height and GeoTIFF georeferencing tags. GetBitmap decodes the first frame and hands it to
 * BitmapFromSource, which re-encodes it as BMP in memory to produce a GDI+ bitmap. GetImageSize
 * reports whether the tie point looks like geographic degrees.
 */
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Media.Imaging;
using BitMiracle.LibTiff.Classic;
using System;

namespace Galmevo.EVLibrary.Coordinates
{
    public class GeoTiffImporter
    {
        public const long MAX_IMAGE_PIXELS = 1000000000;
        public static System.Drawing.Bitmap GetBitmap(string filename)
        {
            Stream theStream = null;
            theStream = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read);

            var decoder = new TiffBitmapDecoder(theStream, BitmapCreateOptions.None, BitmapCacheOption.Default);

            // Only the first frame is used; any further pages in the TIFF are ignored.
            BitmapSource bitmapSource = decoder.Frames[0];

            return BitmapFromSource(bitmapSource);
        }

        /// <summary>
        /// Returns false only for a blank or missing filename. A readable file without
        /// georeferencing still returns true, with coord1 and coord2 left null and geoCoords false.
        /// </summary>
        public static bool GetImageSize(string filename, out long width, out long height, out T3DVector coord1, out T3DVector coord2, out bool geoCoords)
        {
            width = 0; height = 0; coord1 = null; coord2 = null; geoCoords = false;

            if (string.IsNullOrWhiteSpace(filename) || !File.Exists(filename))
            {
                return false;
            }

            using (Tiff image = Tiff.Open(filename, "r"))
            {

                width = image.GetField(TiffTag.IMAGEWIDTH)[0].ToInt();
                height = image.GetField(TiffTag.IMAGELENGTH)[0].ToInt();

                // A GeoTIFF tie point is six doubles (I, J, K, X, Y, Z). Offsets 24 and 32 read
                // the model X and Y, which are taken as the position of the image's first tie
                // point.
                FieldValue[] valueTiePoint = image.GetField(TiffTag.GEOTIFF_MODELTIEPOINTTAG);
                if (valueTiePoint != null)
                {
                    byte[] tagVal = valueTiePoint[1].GetBytes();

                    coord1 = new T3DVector(BitConverter.ToDouble(tagVal, 24), BitConverter.ToDouble(tagVal, 32), 0);
                }


                FieldValue[] valuePixScale = image.GetField(TiffTag.GEOTIFF_MODELPIXELSCALETAG);
                if (valuePixScale != null && coord1 != null)
                {
                    byte[] tagVal = valuePixScale[1].GetBytes();
                    double xScale = BitConverter.ToDouble(tagVal, 0);
                    // The Y scale is negated because model Y falls as pixel rows go down. For
                    // example, a tie point (100, 200) with scale 0.5 on a 400 by 300 image gives
                    // coord2 (300, 50).
                    double yScale = BitConverter.ToDouble(tagVal, 8) * -1;

                    coord2 = coord1 + new T3DVector(xScale * width, yScale * height, 0);
                }

                // Only coord1 is checked. The data is treated as degrees when X lies within about
                // ±360 and Y within about ±90.
                if (coord1 != null && coord2 != null && coord1.X < 360.1 && coord1.Y < 90.1 && coord1.X > -360.1 && coord1.Y > -90.1)
                {
                    geoCoords = true;
                }

            }

            return true;
        }

        /// <summary>
        /// The intermediate Bitmap depends on outStream staying open. Copying it into a new Bitmap
        /// before the streams are disposed gives a result that no longer needs the stream.
        /// </summary>
        public static System.Drawing.Bitmap BitmapFromSource(BitmapSource source)
        {
            System.Drawing.Bitmap bitmap;
            using (var outStream = new MemoryStream())
            {
                BitmapEncoder enc = new BmpBitmapEncoder();
                enc.Frames.Add(BitmapFrame.Create(source));
                enc.Save(outStream);
                using (var streamBitmap = new System.Drawing.Bitmap(outStream))
                {
                    bitmap = new System.Drawing.Bitmap(streamBitmap);
                }
            }
            return bitmap;
        }
    }
}
