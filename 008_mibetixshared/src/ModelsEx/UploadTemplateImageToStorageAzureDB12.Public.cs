/*
 * Carries the request data for uploading a browser-selected file as a template: the IBrowserFile,
 * its names and size, image and split flags, a cancellation token and an optional template ID.
 */
using Microsoft.AspNetCore.Components.Forms;
using mibetix.shared.ModelsCore;
using System.Threading;

namespace mibetix.shared.ModelsEx
{
    public class UploadTemplateImageToStorageAzureDB12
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
        /// Left unset, this is default(CancellationToken), which can never be cancelled.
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
        /// Nullable, so null is possible when no template ID has been set.
        /// </summary>
        public long? templateID
        {
            get;
            set;
        }
    }
}
