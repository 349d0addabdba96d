/*
 * A customer search result carrying a reference, names, phone, fax and email fields, a full
 * billing address and coordinates, all as settable properties with no logic.
 */
using System;
using System.Linq;

namespace mibetix.shared.ModelsEx
{
    //This is required so that we can be more selective when returing data from the server to front end.
    public class SearchCustomer
    {
        /// <summary>
        /// CustomerID is a non-nullable int, so a result built without one carries 0.
        /// </summary>
        public int CustomerID { get; set; }

        public string CustomerRef { get; set; }

        public string CustomerName { get; set; }

        public string Phone { get; set; }

        public string AltPhone { get; set; }

        public string AltFax { get; set; }

        public string AltEmail { get; set; }

        public string BillingPostalName { get; set; }

        public string BillingAddress1 { get; set; }

        public string BillingAddress2 { get; set; }

        public string BillingAddress3 { get; set; }

        public string BillingAddress4 { get; set; }

        public string BillingCity { get; set; }

        public string BillingState { get; set; }

        public string BillingZipCode { get; set; }

        public string BillingCountry { get; set; }

        public string BillingEmail { get; set; }

        /// <summary>
        /// BillingLatitude and BillingLongitude are nullable floats, so a customer without
        /// coordinates has null for both.
        /// </summary>
        public float? BillingLatitude { get; set; }

        public float? BillingLongitude { get; set; }

        public string Fax { get; set; }

        public DateTime? DateAdded { get; set; }

       /// <summary>
       /// Name is a property separate from CustomerName, and the class does not link the two.
       /// </summary>
       public string Name { get; set; }
    }
}
