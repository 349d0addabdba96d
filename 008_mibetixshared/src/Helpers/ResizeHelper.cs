/*
 * Loads images with ImageSharp, scales them to a target width while keeping the aspect ratio, and
 * re-encodes them as PNG, JPEG or WebP into a new MemoryStream, returned together with the
 * resulting height. GetFileExtension guesses a file type from the first characters of a Base64
 * string, and the byte-array overloads call it when no extension is given. The "str" variants read
 * from a MemoryStream and the others from a byte array. ResizeImagePDF chooses the encoder from
 * the extension, while each format-specific method always uses its own. Every method finishes
 * synchronously, and the returned stream is left positioned at its end, so callers must rewind it
 * before reading.
 */
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Formats;
using SixLabors.ImageSharp.Formats.Jpeg;
using SixLabors.ImageSharp.Formats.Png;
using SixLabors.ImageSharp.Formats.Webp;
using SixLabors.ImageSharp.Processing;
using System;
using System.IO;
using System.Threading.Tasks;

namespace mibetix.shared.Helpers
{
    public static class ResizeHelper
    {
        /// <summary>
        /// Compares the first five Base64 characters, upper-cased so the match ignores case,
        /// against fixed prefixes. Base64 turns each three leading bytes into four characters, so a
        /// fixed leading file signature yields a fixed prefix. A string shorter than five
        /// characters makes Substring throw, and an unrecognised prefix returns an empty string
        /// rather than null.
        /// </summary>
        public static string GetFileExtension(string base64String)
        {
          var data=  base64String.Substring(0, 5);

            switch(data.ToUpper())
            {
                case "IVBOR":
                    return "png";                  
                case "/9J/4":
                    return "jpg";                  
                case "AAAAF":
                    return "mp4";                  
                case "JVBER":
                    return "pdf";                  
                case "AAABA":
                    return "ico";                  
                case "UMFYI":
                    return "rar";                   
                case "E1XYD":
                    return "rtf";                   
                case "U1PKC":
                    return "txt";                  
                case "MQOWM":
                case "77U/M":
                    return "srt";                 
                default:
                    return string.Empty;                    
            }
        }

        /// <summary>
        /// Reads the image from the stream's current position, so the caller must rewind imgArray
        /// first. When ismap is true the image keeps its size and is saved with the fastest PNG
        /// compression. Otherwise it is resized to width, or kept at its own width when width is 0.
        /// </summary>
        public static async Task<Tuple<MemoryStream, int>> ResizeImagePDFPngstr(MemoryStream imgArray, long width = 0, string fileEx = "", bool ismap = false)
        {
            var ms = new MemoryStream();
         
            using Image image = Image.Load(imgArray, out IImageFormat format);

            var resizeOptions = new ResizeOptions();
            double maxWidth = width;
            if (ismap == false)
            {
                image.Mutate(i =>
                {
                        // A height of 0 makes ImageSharp derive the height from the aspect ratio:
                        // a 2000x1000 image with width 800 becomes 800x400, and 400 is the height
                        // returned.
                        i.Resize(Convert.ToInt32(maxWidth == 0 ? image.Width : maxWidth), 0);                      
                     
                });
            }
            // Height is read after Mutate, so it reflects the resized image, or the original
            // height when the resize was skipped.
            int height = image.Size().Height;
          
            var encoder = new PngEncoder();
            if (ismap == true)
            {
                encoder.CompressionLevel = PngCompressionLevel.BestSpeed;
            }
            image.SaveAsPng(ms, encoder);
            Tuple < MemoryStream, int > imgdetails = new Tuple<MemoryStream, int>(ms, height);
            return imgdetails;
           
        }

        /// <summary>
        /// Always resizes, even when ismap is true; ismap only lowers JPEG quality from 90 to 50.
        /// </summary>
        public static async Task<Tuple<MemoryStream, int>> ResizeImagePDFJpgstr(MemoryStream imgArray, long width = 0, string fileEx = "", bool ismap = false)
        {
            var ms = new MemoryStream();
            
            using Image image = Image.Load(imgArray, out IImageFormat format);

            var resizeOptions = new ResizeOptions();
            double maxWidth = width;
                image.Mutate(i => i.Resize(Convert.ToInt32(maxWidth == 0 ? image.Width : maxWidth), 0));

            int height = image.Size().Height;

            var encoder = new JpegEncoder();
            if (ismap == true)
            {
                encoder.Quality = 50;
            }
            else
            {
                encoder.Quality = 90;
            }

            image.SaveAsJpeg(ms, encoder);
            return new Tuple<MemoryStream, int>(ms, height);
        }

        /// <summary>
        /// Behaves like the JPEG variant but encodes WebP, again at quality 50 for ismap and 90
        /// otherwise.
        /// </summary>
        public static async Task<Tuple<MemoryStream, int>> ResizeImagePDFWebpstr(MemoryStream imgArray, long width = 0, string fileEx = "", bool ismap = false)
        {
            var ms = new MemoryStream();
          

            using Image image = Image.Load(imgArray, out IImageFormat format);

            var resizeOptions = new ResizeOptions();
            double maxWidth = width;
            image.Mutate(i => i.Resize(Convert.ToInt32(maxWidth == 0 ? image.Width : maxWidth), 0));
            int height = image.Size().Height;

            var encoder = new WebpEncoder();
            if (ismap == true)
            {
                encoder.Quality = 50;
            }
            else
            {
                encoder.Quality = 90;
            }
            image.SaveAsWebp(ms, encoder);
            return new Tuple<MemoryStream, int>(ms, height);
        }

        /// <summary>
        /// Byte-array counterpart of ResizeImagePDFPngstr. An empty fileEx is filled from
        /// GetFileExtension, which Base64-encodes the whole array to inspect its first characters.
        /// </summary>
        public static async Task<Tuple<MemoryStream, int>> ResizeImagePDFPng(byte[] imgArray, long width = 0, string fileEx = "", bool ismap = false)
        {
            if(fileEx=="")
            {
                fileEx = GetFileExtension(Convert.ToBase64String(imgArray));
            }

            var ms = new MemoryStream();        

            using Image image = Image.Load(imgArray, out IImageFormat format);

            var resizeOptions = new ResizeOptions();
            double maxWidth = width;
            if (ismap==false)
            {
                image.Mutate(i =>
                {                        
                        i.Resize(Convert.ToInt32(maxWidth == 0 ? image.Width : maxWidth),0);
                       
                });
            }
            int height = image.Size().Height;
            var encoder = new PngEncoder();
            if (ismap == true)
            {
                encoder.CompressionLevel = PngCompressionLevel.BestSpeed;
            }
            image.SaveAsPng(ms, encoder);
            return new Tuple<MemoryStream, int>(ms, height);
           
        }

        /// <summary>
        /// Byte-array form of ResizeImagePDFJpgstr, with the same quality rule.
        /// </summary>
        public static async Task<Tuple<MemoryStream, int>> ResizeImagePDFJpg(byte[] imgArray, long width = 0, string fileEx = "", bool ismap = false)
        {
            if (fileEx == "")
            {
                fileEx = GetFileExtension(Convert.ToBase64String(imgArray));
            }

            var ms = new MemoryStream();          

            using Image image = Image.Load(imgArray, out IImageFormat format);

            var resizeOptions = new ResizeOptions();
            double maxWidth = width;
                image.Mutate(i => i.Resize(Convert.ToInt32(maxWidth == 0 ? image.Width : maxWidth), 0));
            int height = image.Size().Height;

            var encoder = new JpegEncoder();
            if (ismap == true)
            {
                encoder.Quality = 50;
            }
            else
            {
                encoder.Quality = 90;
            }
            image.SaveAsJpeg(ms, encoder);
            return new Tuple<MemoryStream, int>(ms, height);
            
        }

        /// <summary>
        /// Byte-array form of ResizeImagePDFWebpstr, with the same quality rule.
        /// </summary>
        public static async Task<Tuple<MemoryStream, int>> ResizeImagePDFWebp(byte[] imgArray, long width = 0, string fileEx = "", bool ismap = false)
        {
            if (fileEx == "")
            {
                fileEx = GetFileExtension(Convert.ToBase64String(imgArray));
            }

            var ms = new MemoryStream();
            
            using Image image = Image.Load(imgArray, out IImageFormat format);

            var resizeOptions = new ResizeOptions();
            double maxWidth = width;
            image.Mutate(i => i.Resize(Convert.ToInt32(maxWidth == 0 ? image.Width : maxWidth), 0));
            
            int height = image.Size().Height;

            var encoder = new WebpEncoder();
            if (ismap == true)
            {
                encoder.Quality = 50;
            }
            else
            {
                encoder.Quality = 90;
            }
            image.SaveAsWebp(ms, encoder);
            return new Tuple<MemoryStream, int>(ms, height);
        }

        /// <summary>
        /// Chooses the output format from fileEx, with or without a leading dot. jpg gives JPEG at
        /// quality 90, png gives PNG, and anything else, including an empty detection result, also
        /// gives JPEG at quality 90. An empty fileEx is detected from the bytes, so a PNG signature
        /// selects the PNG branch.
        /// </summary>
        public static async Task<Tuple<MemoryStream,int>> ResizeImagePDF(byte[] imgArray, long width = 0, string fileEx = "")
        {
            if (fileEx == "")
            {
                fileEx = GetFileExtension(Convert.ToBase64String(imgArray));
            }

            var ms = new MemoryStream();
            int height;

            // GetFileExtension returns names without a dot, so detected values match the first
            // form of each test.
            if (fileEx == "jpg" || fileEx == ".jpg")
            {
                using Image image = Image.Load(imgArray, out IImageFormat format);

                var resizeOptions = new ResizeOptions();
                double maxWidth = width;
                image.Mutate(i =>
                {
                        i.Resize(Convert.ToInt32(maxWidth == 0 ? image.Width : maxWidth), 0);
                });
                height = image.Size().Height;

                var encoder = new JpegEncoder();
                encoder.Quality = 90;
                image.SaveAsJpeg(ms, encoder);
            }
            else if(fileEx == "png" || fileEx == ".png")
            {
                using Image image = Image.Load(imgArray, out IImageFormat format);

                var resizeOptions = new ResizeOptions();
                double maxWidth = width;
                image.Mutate(i =>
                {
                        i.Resize(Convert.ToInt32(maxWidth == 0 ? image.Width : maxWidth), 0);
                });
                height = image.Size().Height;

                var encoder = new PngEncoder();
                image.SaveAsPng(ms, encoder);
            }
            else
            {
                using Image image = Image.Load(imgArray, out IImageFormat format);

                // The image has already been decoded in its own format; this branch always
                // re-encodes it as JPEG, so, for example, a WebP input comes back as JPEG.
                var resizeOptions = new ResizeOptions();
                double maxWidth = width;
                image.Mutate(i =>
                {
                        i.Resize(Convert.ToInt32(maxWidth == 0 ? image.Width : maxWidth), 0);
                });
                height = image.Size().Height;

                var encoder = new JpegEncoder();
                encoder.Quality = 90;
                image.SaveAsJpeg(ms, encoder);
            }

            // Every branch assigns height, which is why the shared variable can be returned here.
            return new Tuple<MemoryStream, int>(ms, height);
        }

        /// <summary>
        /// Stream counterpart of ResizeImagePDF, with no detection: an empty fileEx always falls
        /// through to JPEG, and the image is read from the stream's current position.
        /// </summary>
        public static async Task<Tuple<MemoryStream, int>> ResizeImagePDF(Stream imgArray, long width = 0, string fileEx = "")
        {
            var ms = new MemoryStream();
            int height;

            if (fileEx == "jpg" || fileEx == ".jpg")
            {
                using Image image = Image.Load(imgArray, out IImageFormat format);

                var resizeOptions = new ResizeOptions();
                double maxWidth = width;
                image.Mutate(i =>
                {
                        i.Resize(Convert.ToInt32(maxWidth == 0 ? image.Width : maxWidth), 0);
                });
                 height = image.Size().Height;

                var encoder = new JpegEncoder();
                encoder.Quality = 90;
                image.SaveAsJpeg(ms, encoder);
            }
            else if (fileEx == "png" || fileEx == ".png")
            {
                using Image image = Image.Load(imgArray, out IImageFormat format);

                var resizeOptions = new ResizeOptions();
                double maxWidth = width;
                image.Mutate(i =>
                {
                        i.Resize(Convert.ToInt32(maxWidth == 0 ? image.Width : maxWidth), 0);
                });
                height = image.Size().Height;

                var encoder = new PngEncoder();
                image.SaveAsPng(ms, encoder);
            }
            else
            {
                using Image image = Image.Load(imgArray, out IImageFormat format);

                var resizeOptions = new ResizeOptions();
                double maxWidth = width;
                image.Mutate(i =>
                {
                        i.Resize(Convert.ToInt32(maxWidth == 0 ? image.Width : maxWidth), 0);
                });
                height = image.Size().Height;

                var encoder = new JpegEncoder();
                encoder.Quality = 90;
                image.SaveAsJpeg(ms, encoder);              
            }
            return new Tuple<MemoryStream, int>(ms, height);
        }
    }
}
