/*
 * Two plain carriers for one page image of a document. The first holds the image as a
 * MemoryStream, and the second as a byte array with added folder and scale strings. Both also
 * carry file name, document ID, a thumbnail flag and a page count or index. Neither has any logic.
 */
using System.IO;

namespace mibetix.shared.ModelsEx
{
    public class UploadSplitImagesData
    {
        /// <summary>
        /// The stream is held by reference, and nothing in this class disposes it.
        /// </summary>
        public MemoryStream? bitmapimageStr
        {
            get;
            set;
        }

        public string? fileName
        {
            get;
            set;
        }

        public long docID
        {
            get;
            set;
        }

        public bool isThumb
        {
            get;
            set;
        }

        public int pageLoaded
        {
            get;
            set;
        }
    }

    public class UploadSplitImagesSupData
    {
        public byte[]? bitmapimageStr
        {
            get;
            set;
        }

        public string? fileName
        {
            get;
            set;
        }

        public long docID
        {
            get;
            set;
        }

        public bool isThumb
        {
            get;
            set;
        }

        public int pageLoaded
        {
            get;
            set;
        }

        /// <summary>
        /// Declared non-nullable but with no initialiser, so these are null until assigned.
        /// </summary>
        public string folder
        {
            get;
            set;
        }

        public string scale
        {
            get;
            set;
        }
    }
}
