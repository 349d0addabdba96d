/*
 * Carries an ID, reference, name, billing address, zip code, email and phone as plain settable
 * properties, with no logic or validation.
 */
namespace mibetix.MelbeVik.Pages.CRM.Contacts.DetailsPages
{
    public class comboCustomersSuppliers
    {
        public int CustomerID { get; set; }

        public string CustomerRef { get; set; }

        public string CustomerName { get; set; }

        public string BillingAddress1 { get; set; }
   
        public string BillingZipCode { get; set; }

        public string BillingEmail { get; set; }

        public string Phone { get; set; }

    }
}
