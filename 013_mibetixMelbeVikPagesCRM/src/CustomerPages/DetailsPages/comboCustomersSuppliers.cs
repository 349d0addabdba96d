/*
 * Carries a customer's ID, reference, name, billing address, zip code, email and phone as settable
 * properties, with no logic or validation.
 */
namespace mibetix.MelbeVik.Pages.CRM.CustomerPages.DetailsPages
{
    public class comboCustomersSuppliers
    {
        /// <summary>
        /// Unset values stay at their defaults, 0 here and null for the strings, because nothing
        /// initializes them.
        /// </summary>
        public int CustomerID { get; set; }
        public string CustomerRef { get; set; }
        public string CustomerName { get; set; }
        public string BillingAddress1 { get; set; }
        public string BillingZipCode { get; set; }
        public string BillingEmail { get; set; }
        public string Phone { get; set; }
    }
}
