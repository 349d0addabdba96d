/*
 * Decodes an image with ImageSharp, resizes it to maxWidth by maxHeight, crops it to that same
 * rectangle and encodes it as JPEG at quality 100 into a new MemoryStream that goes back to the
 * caller.
 */
using System.IO;
using System.Net.Http;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Formats;
using SixLabors.ImageSharp.Formats.Jpeg;
using SixLabors.ImageSharp.PixelFormats;
using SixLabors.ImageSharp.Processing;

namespace mibetix.Tools
{
    public class ResizeIMageProc
    {
        private const int quality = 100;

        public static MemoryStream ResizeImage(byte[] imgArray, int maxWidth, int maxHeight)
        {
            MemoryStream outputMemStream = new MemoryStream();
            using (Image image = Image.Load(imgArray, out IImageFormat imageFormat))
            {
                var opts = new ResizeOptions();
                // The crop uses the same width and height as the resize, so it keeps the whole
                // resized image.
                image.Mutate(i => i.Resize(width: maxWidth, height: maxHeight).Crop(new Rectangle(0,0, maxWidth, maxHeight)));
                JpegEncoder encoder = new JpegEncoder();
                encoder.Quality = quality;
                image.SaveAsJpeg(outputMemStream, encoder);
            }
            // After the write the stream's position is at its end, so a caller has to set Position
            // to 0 before reading; the caller also owns disposal.
            return outputMemStream;
        }
    }
}
