/*
 * Groups a draft's parent sales invoice with its list of credit-note item drafts. Both may be
 * null.
 */
using System.Collections.Generic;
using System.Linq;
using mibetix.shared.ModelsCore;

namespace mibetix.shared.ModelsEx
{
    public class CreditNoteTemp
    {
        public Sales_Invoices? ParentSalesInvoiceItem { get; set; }

        public List<CreditNoteItemTemp>? CreditNoteItemTemps { get; set; }

        public bool IsCreditNoteItemsNullOrEmpty()
        {
            // True for a null list and for an empty list, so callers need only this one check
            // before looping.
            return CreditNoteItemTemps == null || !CreditNoteItemTemps.Any();
        }
    }
}
