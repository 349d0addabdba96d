using System;
using System.Collections.Generic;

namespace mibetix.shared.ModelsCore
{
    /// <summary>
    /// A stored document attached to a job, invoice, order or other record. Its members come with the code that uses them.
    /// </summary>
    public partial class Documents
    {
        // The picture as a data: URI once downloaded, for showing it in an <img>.
        public string tempImage { get; set; }
        public Int64 DocumentID { get; set; }
        public string Name { get; set; }
        public string FileType { get; set; }
        public DateTime DateAdded { get; set; }
        public string AddedBy { get; set; }
        // Set when the document is a picture (the asset parts list shows the first one as the part's image).
        public bool? IsImage { get; set; }
        public long FileSize { get; set; }
    }
}
