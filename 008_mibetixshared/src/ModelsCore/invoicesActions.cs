/*
 * Shapes for paged sales-invoice searches and item lookups: salesInvoiceGetData carries the
 * filters, and salesInvoiceGetDataRet returns one page of InvoiceSimplified rows with pagen. The
 * file also defines the item search request and the item deletion request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using mibetix.shared.ModelsEx;

namespace mibetix.shared.ModelsCore
{
    public class salesInvoiceGetDataRet
    {
        public List<InvoiceSimplified> invoices { get; set; }
        public long pagen { get; set; }
    }

    /// <summary>
    /// searchMode, MaxResults, showTotals and isMins always carry a value, since value types
    /// default to zero or false; the other filters are nullable and may be left unset.
    /// </summary>
    public class salesInvoiceGetData
    {
        public string? searchText { get; set; }
        public HierarchyDefinitions? hd { get; set; }
        public List<Regions>? regions { get; set; }
        public int searchMode { get; set; }
        public DateTime? from { get; set; }
        public DateTime? to { get; set; }
        public int MaxResults { get; set; }
        public bool showTotals { get; set; }
        public int? parentCustomerID { get; set; }
        public int? pageNumber { get; set; }
        public long? invoiceID { get; set; }
        public bool isMins { get; set; }
    }


    public class searchInvoiceItems
    {
        public long ParentID { get; set; }
        public int MaxResults { get; set; }
        public string SearchText { get; set; }
        public long InvoiceCatID { get; set; }
        public int? countCats { get; set; }

    }

    /// <summary>
    /// Sends the whole Sales_Invoices object alongside the numeric item ID.
    /// </summary>
    public class delInvoiceItem
    {
        public long invoiceitid { get; set; }
        public Sales_Invoices invoice { get; set; }
    }
}
