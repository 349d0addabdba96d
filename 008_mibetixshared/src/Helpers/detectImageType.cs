/*
 * Identifies an image format by comparing the first bytes of a file or byte array with fixed
 * signatures. The path overload loads the file and maps a missing file to UNKNOWN. It then hands
 * the bytes to the array overload, which tests the signatures in order and returns the first
 * match.
 */
using System.IO;
using System.Linq;


namespace mibetix.shared.Helpers
{
    public static class detectImageType
    {
        public enum ImageFormat
        {
            BMP,
            JPEG,
            GIF,
            TIFF,
            PNG,
            UNKNOWN
        }
        /// <summary>
        /// Returns null instead of throwing when the file is absent; File.Exists also returns false
        /// for a null or malformed path.
        /// </summary>
        public static byte[] LoadFileRawBytes(string filePath)
        {
            if (File.Exists(filePath))
            {
                return File.ReadAllBytes(filePath);
            }
            return null;
        }

        public static ImageFormat GetImageFormat(string filePath)
        {
            var byteArray = LoadFileRawBytes(filePath);
            if (byteArray == null)
            {
                return ImageFormat.UNKNOWN;
            }
           return GetImageFormat(byteArray);
        }
        /// <summary>
        /// This is an extension method, so callers can write bytes.GetImageFormat(). A null array
        /// throws NullReferenceException when Length is read.
        /// </summary>
        public static ImageFormat GetImageFormat(this byte[] byteArray)
        {
            var bmp = System.Text.Encoding.ASCII.GetBytes("BM");     // BMP
            var gif = System.Text.Encoding.ASCII.GetBytes("GIF");    // GIF
            var png = new byte[] { 137, 80, 78, 71 };   // PNG
            var tif = new byte[] { 73, 73, 42 };        // TIFF
            var tif2 = new byte[] { 77, 77, 42 };       // TIFF
            var jpg = new byte[] { 255, 216, 255, 224 };      // jpeg

            var jpeg = new byte[] { 255, 216, 255, 225 };     // jpeg canon

            // At most four bytes are copied, so for shorter data the remaining header bytes stay
            // zero and take part in the comparisons.
            var header = new byte[4];

            System.Buffer.BlockCopy(byteArray, 0, header, 0, System.Math.Min(byteArray.Length, 4));

            if (bmp.SequenceEqual(header.Take(bmp.Length)))
                return ImageFormat.BMP;
            if (gif.SequenceEqual(header.Take(gif.Length)))
                return ImageFormat.GIF;
            if (png.SequenceEqual(header.Take(png.Length)))
                return ImageFormat.PNG;
            if (tif.SequenceEqual(header.Take(tif.Length)))
                return ImageFormat.TIFF;
            if (tif2.SequenceEqual(header.Take(tif2.Length)))
                return ImageFormat.TIFF;
            // JPEG matches only when all four bytes equal one of these two arrays; a header whose
            // fourth byte differs returns UNKNOWN.
            if (jpg.SequenceEqual(header.Take(jpg.Length)))
                return ImageFormat.JPEG;
            if (jpeg.SequenceEqual(header.Take(jpeg.Length)))
                return ImageFormat.JPEG;

            return ImageFormat.UNKNOWN;
        }

    }
}
