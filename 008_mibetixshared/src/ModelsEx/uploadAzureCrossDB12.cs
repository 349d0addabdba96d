using Microsoft.AspNetCore.Components.Forms;
using System;
using System.Linq;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;

namespace mibetix.shared.ModelsEx
{
    //This is required so that we can be more selective when returing data from the server to front end.
    public class uploadAzureCrossDB12
    {
        public IBrowserFile? fileB { get; set; }

        public string? fileName { get; set; }

        public string? originalfileName { get; set; }

        public long fileSize { get; set; }

        public bool isImage { get; set; }

        public CancellationToken cancellationToken { get; set; }

        //MUST BE A MIX ORDER ID AND A SERVICE DATE
        public Guid foreignID { get; set; }

        /// <summary>
        /// split marks a document to be split into pages; docID is nullable for an upload that has
        /// no document yet.
        /// </summary>
        public bool split { get; set; }

        public long? docID { get; set; }
    }

    //This is required so that we can be more selective when returing data from the server to front end.
    public class uploadAzureDBAPI
    {
        public MultipartFormDataContent? request { get; set; }

        public string? fileName { get; set; }

        public string? originalfileName { get; set; }

        public long fileSize { get; set; }

        public bool isImage { get; set; }
    }

    //This is required so that we can be more selective when returing data from the server to front end.
    public class uploadAzureDB
    {
        public Stream? fileStream { get; set; }

        public string? fileName { get; set; }

        public string? originalfileName { get; set; }

        public long fileSize { get; set; }

        public bool isImage { get; set; }
    }


    //This is required so that we can be more selective when returing data from the server to front end.
    public class uploadAzureThumb
    {
        public byte[]? fileStream { get; set; }

        public string? fileName { get; set; }

        public string? originalfileName { get; set; }

        public long fileSize { get; set; }

        public bool isImage { get; set; }
    }
}
