/*
 * Search request for invoice bundle items; it adds an optional bundleGroup Guid to the fields of
 * the invoice item search.
 */
using System;

namespace mibetix.shared.ModelsCore
{
    public class searchInvoiceBundleItems
    {
        public long ParentID { get; set; }
        public int MaxResults { get; set; }
        public string SearchText { get; set; }
        public Guid? bundleGroup { get; set; }
        public long InvoiceCatID { get; set; }
        public int? countCats { get; set; }

    }
}
