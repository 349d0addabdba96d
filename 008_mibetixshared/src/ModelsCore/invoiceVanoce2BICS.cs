/*
 * Request shapes for invoice creation, cloning and item refresh; bringCats and bringItems appear
 * as a paired set of flags in two of them.
 */
using mibetix.shared.ModelsEx;

namespace mibetix.shared.ModelsCore
{
    public class invoiceCSNoForms
    {
        public Sales_Invoices ai { get; set; }
        public string projectName { get; set; }
        public bool bringCats { get; set; }
        public bool bringItems { get; set; }
    }

    public class clonesalesInvoiceData
    {
        public InvoiceSimplified invoices { get; set; }
        public CloneInvoiceSettings cloneInvSet { get; set; }
    }

    /// <summary>
    /// Identifies the invoice by numeric ID only, rather than passing a Sales_Invoices object as
    /// invoiceCSNoForms does.
    /// </summary>
    public class createInvoiceItemsUpdatechangeData
    {
        public long invoiceID { get; set; }
        public bool bringCats { get; set; }
        public bool bringItems { get; set; }
    }
}
