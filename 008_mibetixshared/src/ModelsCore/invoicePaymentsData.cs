/*
 * Holds query parameters for invoice payments: a numeric parent, an optional date range, a result
 * cap and search text.
 */
using System;

namespace mibetix.shared.ModelsCore
{
    public class invoicePaymentsData
    {
        public long ParentID { get; set; }
        public DateTime? fromDate { get; set; }
        public DateTime? toDate { get; set; }
        public int MaxResults { get; set; }
        public string SearchText { get; set; }
    }
}
