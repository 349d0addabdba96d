/*
 * Holds one customer or supplier record as plain settable properties: numeric ID, reference, name,
 * one billing address line, zip code, email and phone.
 */
namespace mibetix.MelbeVik.Pages.UsersMods.UsersPages.DetailsPages
{
    public class comboCustomersSuppliers
    {
        /// <summary>
        /// Nothing is validated, so every string property may be null.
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
