using Microsoft.AspNetCore.Components.Forms;
using System;
using System.IO.Compression;
using System.IO;
using System.Linq;
using System.Net.Http.Headers;

namespace mibetix.shared.ModelsEx
{
    //This is required so that we can be more selective when returing data from the server to front end.
    public class uploadAzureCrossDB
    {
        public Stream? fileStream { get; set; }

        public string? fileName { get; set; }

        public string? originalfileName { get; set; }

        public long fileSize { get; set; }

        public bool isImage { get; set; }

        //MUST BE A MIX ORDER ID AND A SERVICE DATE
        public Guid foreignID { get; set; }
    }
}
