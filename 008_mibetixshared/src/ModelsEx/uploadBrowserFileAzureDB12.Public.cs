/*
 * Carries the request data for uploading a browser-selected file: the file, its names and size,
 * image and split flags, a cancellation token and an optional document ID.
 */
using Microsoft.AspNetCore.Components.Forms;
using System.Threading;

namespace mibetix.shared.ModelsEx
{
    public class uploadBrowserFileAzureDB12
    {
        public IBrowserFile? fileB
        {
            get;
            set;
        }

        public string? fileName
        {
            get;
            set;
        }

        public string? originalfileName
        {
            get;
            set;
        }

        public long fileSize
        {
            get;
            set;
        }

        public bool isImage
        {
            get;
            set;
        }

        /// <summary>
        /// Left unset, it is default(CancellationToken) and can never be cancelled.
        /// </summary>
        public CancellationToken cancellationToken
        {
            get;
            set;
        }

        public bool split
        {
            get;
            set;
        }

        /// <summary>
        /// Nullable, so null is possible when no document ID has been set.
        /// </summary>
        public long? docID
        {
            get;
            set;
        }
    }
}
