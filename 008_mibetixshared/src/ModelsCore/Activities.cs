using System;
using System.Collections.Generic;

namespace mibetix.shared.ModelsCore
{
    /// <summary>
    /// A job: the customer and site it is for, its own address and contact when ManualAddress is
    /// set, and the project it belongs to. Its visits are Activities_Items.
    /// </summary>
    public partial class Activities
    {
        // The job pages (022) link a job's customer, site, OEM and contacts by these ids and navigations, and copy the
        // customer's billing address onto the job.
        public Nullable<int> CustomerCref { get; set; }
        public Nullable<int> ClientCref { get; set; }
        public Nullable<int> OEMCref { get; set; }
        public Nullable<int> ContactCref { get; set; }
        public Nullable<int> SiteContactCref { get; set; }
        public virtual Customers_Contacts ContactCrefNavigation { get; set; }
        public virtual Customers_Contacts SiteContactCrefNavigation { get; set; }
        public Nullable<bool> ChargeCustomer { get; set; }
        public string BillingPostalName { get; set; }
        public string BillingAddress1 { get; set; }
        public string BillingAddress2 { get; set; }
        public string BillingAddress3 { get; set; }
        public string BillingAddress4 { get; set; }
        public string BillingCity { get; set; }
        public string BillingState { get; set; }
        public string BillingPostcode { get; set; }
        public string BillingCountry { get; set; }
        public Nullable<int> ProjectID { get; set; }
        public Nullable<bool> ManualAddress { get; set; }
        public string ActivityPostalName { get; set; }
        public string ActivityAddress1 { get; set; }
        public string ActivityAddress2 { get; set; }
        public string ActivityAddress3 { get; set; }
        public string ActivityAddress4 { get; set; }
        public string ActivityCity { get; set; }
        public string ActivityState { get; set; }
        public string ActivityPostcode { get; set; }
        public string ActivityCountry { get; set; }
        public string ActivityContact { get; set; }
        public string ActivityContactTel { get; set; }
        public string ActivityContactEmail { get; set; }
        public string CustomerContactTel { get; set; }
        public string CustomerContactEmail { get; set; }

        /// <summary>
        /// The customer the job is for, as chosen on the job (set apart from the navigations).
        /// </summary>
        public Customers JobCustomer { get; set; }

        /// <summary>
        /// Where the job is done: the site, or the customer itself when the job has no site.
        /// </summary>
        public Customers JobSite { get; set; }

        public virtual Customers CustomerCrefNavigation { get; set; }
        public virtual Customers ClientCrefNavigation { get; set; }
        public string CustomerContact { get; set; }
        public virtual Projects Project { get; set; }
        public virtual Customers OEMCrefNavigation { get; set; }
        public long ActivityID { get; set; }
    }
}
