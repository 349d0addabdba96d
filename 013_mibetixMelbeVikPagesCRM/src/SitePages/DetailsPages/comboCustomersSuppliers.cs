/*
 * Plain settable record carrying one customer's ID, reference, name, billing address, zip, email
 * and phone, with no logic.
 */
namespace mibetix.MelbeVik.Pages.CRM.SitePages.DetailsPages
{
    public class comboCustomersSuppliers
    {
        public int CustomerID { get; set; }
        public string CustomerRef { get; set; }
        public string CustomerName { get; set; }
        /// <summary>
        /// These four contact fields are nullable, so readers must handle null values.
        /// </summary>
        public string? BillingAddress1 { get; set; }
        public string? BillingZipCode { get; set; }
        public string? BillingEmail { get; set; }
        public string? Phone { get; set; }
    }
}
