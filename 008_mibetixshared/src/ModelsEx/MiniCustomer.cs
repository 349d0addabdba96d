/*
 * Holds a short customer summary as plain settable properties: ID, reference, names, billing
 * postal name, first address line, zip, email, phone and grouping.
 */
namespace mibetix.shared.ModelsEx
{
    public class MiniCustomer
    {
        public int CustomerID { get; set; }
        public string? CustomerRef { get; set; }
        public string? CustomerName { get; set; }
        /// <summary>
        /// This is the only name field declared non-nullable, but it has no initializer, so it
        /// stays null until it is set.
        /// </summary>
        public string CustomerNameFull { get; set; }
        public string? BillingPostalName { get; set; }
        public string? BillingAddress1 { get; set; }
        public string? BillingZipCode { get; set; }
        public string? BillingEmail { get; set; }
        public string? Phone { get; set; }

        public string? Grouping { get; set; }
    }
}
