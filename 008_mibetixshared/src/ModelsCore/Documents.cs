using System;
using System.Collections.Generic;

namespace mibetix.shared.ModelsCore
{
    /// <summary>
    /// A stored document attached to a job, invoice, order or other record. Its members come with the code that uses them.
    /// </summary>
    public partial class Documents
    {
        public Int64 DocumentID { get; set; }
        public string Name { get; set; }
        public string FileType { get; set; }
        public DateTime DateAdded { get; set; }
        public string AddedBy { get; set; }
    }
}
