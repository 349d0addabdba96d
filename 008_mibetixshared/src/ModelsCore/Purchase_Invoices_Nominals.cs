/*
 * Records one invoice total posted against a nominal code, linking a purchase invoice to that code
 * by id and navigation.
 */
namespace mibetix.shared.ModelsCore;

public class Purchase_Invoices_Nominals
{
    public long PurchaseInvoiceNominalID { get; set; }

    public long Purchase_InvoiceID { get; set; }

    public long NominalCodeID { get; set; }

    public decimal Total { get; set; }

    public virtual NominalCodes NominalCode { get; set; } = null!;

    public virtual Purchase_Invoices Purchase_Invoice { get; set; } = null!;
}
