using System;
using System.Collections.Generic;

namespace mibetix.shared.ModelsCore
{
    /// <summary>
    /// A customer or a site (IsSite), a company or a person (isPerson), with its billing address.
    /// </summary>
    public partial class Customers
    {
        /// <summary>
        /// Which of the Account, Lead and Potential flags is set; None when none is.
        /// </summary>
        public enum CustomerTypeEnum
        {
            None,
            Account,
            Lead,
            Potential
        }

        /// <summary>
        /// Phone kinds a DefaultPhone (a DefaultContactMethods ContactMethodID) can name.
        /// </summary>
        public enum ContactMethodEnum
        {
            WorkPhone = 1,
            HomePhone = 2,
            MobilePhone = 3,
            HomeMobilePhone = 4
        }

        public int CustomerID { get; set; }
        public string CustomerName { get; set; }
        public Nullable<bool> isPerson { get; set; }
        public string Salutaion { get; set; }
        public string FirstName { get; set; }
        public string SurName { get; set; }
        public string Phone { get; set; }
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
        public Nullable<bool> IsCustomer { get; set; }
        public Nullable<bool> IsSite { get; set; }
        public Nullable<int> TaxCodeID { get; set; }

        /// <summary>
        /// "Salutaion FirstName SurName" for a person, otherwise CustomerName.
        /// </summary>
        public string CustomerNameFull
        {
            get
            {
                if (isPerson == true)
                    return $"{Salutaion} {FirstName} {SurName}";
                else
                    return CustomerName;
            }
        }

        public virtual Regions Region { get; set; }
        public virtual TaxCodes TaxCode { get; set; }
        public virtual ICollection<Customers_Activities_Items_Types_Mapping> Customers_Activities_Items_Types_Mapping { get; set; } = new List<Customers_Activities_Items_Types_Mapping>();
        public Nullable<long> DefaultContractId { get; set; }
        public virtual Customers ParentSite { get; set; }
        public virtual ICollection<Assets> AssetsBelongsToCrefNavigation { get; set; } = new List<Assets>();
        public string CustomerRef { get; set; }
        public Nullable<bool> Active { get; set; }
        public Nullable<DateTime> LastUpdated { get; set; }
        public string ParentSiteYourID { get; set; }
        public Nullable<int> ParentSiteID { get; set; }
    }
}
