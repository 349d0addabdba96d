using System;
using System.Collections.Generic;

namespace mibetix.shared.ModelsAuthCore
{
    /// <summary>
    /// The subscribing company: its name, address and country, and its subscription state.
    /// </summary>
    public partial class Companies
    {
        public string CompanyName { get; set; }
        public string Email { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Address3 { get; set; }
        public string Address4 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string ZipCode { get; set; }
        public string Country { get; set; }
        public Nullable<long> CountryID { get; set; }
        public Nullable<bool> EnableTexasTax { get; set; }
        public int SubscriptionStatus { get; set; }
        public DateTime TrialEndDate { get; set; }
        public string Industry { get; set; }
        public string CompanyCatalog { get; set; }
        public Nullable<double> Latitude { get; set; }
        public Nullable<double> Longitude { get; set; }
        public virtual Countries CompanyCountry { get; set; }
    }
}
