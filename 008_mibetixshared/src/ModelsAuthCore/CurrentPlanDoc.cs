/*
 * Holds an optional document ID and three flags: estimate, invoice or job.
 */
using System.Text.Json;

namespace mibetix.shared.ModelsAuthCore
{
    public class CurrentPlanDoc
    {
        public long? docID { get; set; }

        public bool isEstimate { get; set; }

        public bool isInvoice { get; set; }

        public bool isJob { get; set; }
    }
}
