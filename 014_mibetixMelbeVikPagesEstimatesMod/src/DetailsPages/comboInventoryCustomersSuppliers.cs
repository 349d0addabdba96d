/*
 * Holds one customer's ID, reference, name, billing address line, zip code, email and phone as
 * settable properties, with no logic.
 */
namespace mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages.DetailsPages;

public class comboInventoryCustomersSuppliers
{
    public int CustomerID { get; set; }
    /// <summary>
    /// The string properties stay null until assigned, because no defaults or checks are applied.
    /// </summary>
    public string CustomerRef { get; set; }
    public string CustomerName { get; set; }
    public string BillingAddress1 { get; set; }
    public string BillingZipCode { get; set; }
    public string BillingEmail { get; set; }
    public string Phone { get; set; }
}
