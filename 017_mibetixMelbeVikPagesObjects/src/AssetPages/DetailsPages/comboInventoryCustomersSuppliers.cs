/*
 * Carries one customer's identifier, reference, name, billing address, postcode, email and phone
 * as plain settable properties.
 */
using System.Net.Http;
using System.Net.Http.Json;

namespace mibetix.MelbeVik.Pages.Objects.AssetPages.DetailsPages
{
    public class comboInventoryCustomersSuppliers
    {
        /// <summary>
        /// Defaults to zero when unset, while the text properties below default to null.
        /// </summary>
        public int CustomerID { get; set; }
        public string? CustomerRef { get; set; }
        public string? CustomerName { get; set; }
        public string? BillingAddress1 { get; set; }
        public string? BillingZipCode { get; set; }

        public string? BillingEmail { get; set; }

        public string? Phone { get; set; }

    }
}
