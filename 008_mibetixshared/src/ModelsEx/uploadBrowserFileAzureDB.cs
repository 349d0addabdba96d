using Microsoft.AspNetCore.Components.Forms;
using System.IO.Compression;
using System.Linq;
using System.Net.Http.Headers;
using System.Threading;

namespace mibetix.shared.ModelsEx
{
    //This is required so that we can be more selective when returing data from the server to front end.
    public class uploadBrowserFileAzureDB
    {
        public IBrowserFile fileB { get; set; }

        public string? fileName { get; set; }

        public string? originalfileName { get; set; }

        public long fileSize { get; set; }

        public bool isImage { get; set; }

        public CancellationToken cancellationToken { get; set; }
    }


    /// <summary>
    /// In-memory file bytes; isInv marks an invoice upload.
    /// </summary>
    public class uploadWebFileAzureDB12
    {
        public byte[] fileB { get; set; }

        public string? fileName { get; set; }

        public bool isInv { get; set; }



    }

    /// <summary>
    /// Parts description text for one order item.
    /// </summary>
    public class uploadPartsDescAzureDB12
    {
        public string? text { get; set; }

        public long orderItemID { get; set; }

    }
}
