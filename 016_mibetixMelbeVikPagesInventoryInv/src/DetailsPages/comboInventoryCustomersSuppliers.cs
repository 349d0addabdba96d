/*
 * Holds one record: an integer ID plus string reference, name, billing address line, zip code,
 * email and phone, without logic.
 */
namespace mibetix.MelbeVik.Pages.Inventory.InventoryPages.DetailsPages;

public class comboInventoryCustomersSuppliers
{
    public int CustomerID { get; set; }
    public string CustomerRef { get; set; }
    public string CustomerName { get; set; }
    public string BillingAddress1 { get; set; }
    public string BillingZipCode { get; set; }
    public string BillingEmail { get; set; }
    public string Phone { get; set; }
}
