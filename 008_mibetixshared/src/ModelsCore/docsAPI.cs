/*
 * Request and result shapes for document storage calls. They cover creating a document against an
 * entity or against an order, checking whether a named document exists, and returning a file as a
 * link, as an in-memory stream or as a raw byte array. None of these types refers to another, so
 * callers pair each request with its matching result class themselves. Nullable flags and the
 * company Guid mark inputs that may be left unset.
 */
using System;

namespace mibetix.shared.ModelsCore
{
    public class docsCreateAndAddDocAzureRet
    {
        public string status { get; set; }
        public long did { get; set; }
    }

    /// <summary>
    /// Ties a new document to an entity by a type name and a string identifier, whereas the cross
    /// variant below takes a numeric ordID instead.
    /// </summary>
    public class docsCreateAndAddDocAzure
    {
        public long fileSize { get; set; }
        public string baseEntity { get; set; }
        public string baseEntityID { get; set; }
        public string name { get; set; }
        public string? description { get; set; }
        public string ext { get; set; }
        public long totalContainerSize { get; set; }
        public bool isImage { get; set; }
        public bool? isProject { get; set; }
        public bool? isPlan { get; set; }
        public Guid? foreigncompanyGuid { get; set; }
    }

    public class docsCreateCrossAndAddDocAzure
    {
        public long fileSize { get; set; }
        public long ordID { get; set; }
        public string name { get; set; }
        public string? description { get; set; }
        public string ext { get; set; }
        public long totalContainerSize { get; set; }
        public bool isImage { get; set; }
        public bool? isProject { get; set; }
        public bool? isPlan { get; set; }
        public Guid? foreigncompanyGuid { get; set; }
    }

    public class docsExistisData
    {
        public string name { get; set; }
        public long orderID { get; set; }
        public Guid? foreigncompanyGuid { get; set; }
    }

    public class docsDataRetTestLinkData
    {
        public string fileName { get; set; }
        public bool isThumb { get; set; }
    }

    public class docsDataRetTestLink
    {
        public string link { get; set; }
        public string name { get; set; }
    }

    public class docsDataRetTest
    {
        /// <summary>
        /// Holds the content as a MemoryStream, whereas docsDataRet below holds content as a byte
        /// array.
        /// </summary>
        public System.IO.MemoryStream data { get; set; }
        public string name { get; set; }
    }

    public class docsDataRet
    {
        public byte[] data { get; set; }
        public string name { get; set; }
    }
}
