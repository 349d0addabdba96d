/*
 * Stores a document's raw bytes under a numeric ID, along with the documents that point at that
 * data.
 */
using System.Collections.Generic;

namespace mibetix.shared.ModelsCore
{
    public class Documents_Data
    {
        public long DocumentDataID { get; set; }
        public byte[] Data { get; set; }
        public virtual ICollection<Documents> Documents { get; set; } = new List<Documents>();
    }
}
