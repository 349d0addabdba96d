/*
 * Pairs an invoice with a list of picked items, which starts empty rather than null, and an
 * all-items flag; no member raises change events.
 */
using mibetix.shared.ModelsCore;

namespace mibetix.shared.ModelsEx;

public class ConsolidateInvoice
{
    private bool consolAllItems;

    public ConsolidateInvoice()
    {
        SelectedInvoiceItems = new List<TempInvoiceItem>();
    }

    public Sales_Invoices Invoice { get; set; }

    public List<TempInvoiceItem> SelectedInvoiceItems { get; set; }

    public bool ConsolAllItems
    {
        get => consolAllItems;
        set => consolAllItems = value;
    }
}
