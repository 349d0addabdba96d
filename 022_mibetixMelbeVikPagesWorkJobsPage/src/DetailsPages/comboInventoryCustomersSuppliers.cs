/*
 * Holds a customer's identifying, billing and contact values as plain settable properties, with no
 * validation or logic of its own.
 */
namespace mibetix.MelbeVik.Pages.Work.JobsPages.DetailsPages
{
    public class comboInventoryCustomersSuppliers
    {
        public int CustomerID { get; set; }

        public string CustomerRef { get; set; }

        public string CustomerName { get; set; }

        /// <summary>
        /// Only the first billing address line and the zip code are stored, and every string
        /// property stays null until set.
        /// </summary>
        public string BillingAddress1 { get; set; }
        public string BillingZipCode { get; set; }

        public string BillingEmail { get; set; }

        public string Phone { get; set; }
    }
}
