using System;
using System.Collections.Generic;

namespace mibetix.shared.ModelsCore
{
    /// <summary>
    /// A customer or a site (IsSite), a company or a person (isPerson), with its billing address.
    /// </summary>
    public partial class Customers
    {
        // Used by the job pages (022): the default contact and contract, the salesperson, the billing location and
        // the customer's other addresses.
        public Nullable<int> DefaultCustomerContactsID { get; set; }
        public virtual Customers_Contacts DefaultCustomerContacts { get; set; }
        public virtual Customers_Contracts DefaultContract { get; set; }
        public Nullable<Guid> UserID { get; set; }
        public string UserName { get; set; }
        public Nullable<double> BillingLatitude { get; set; }
        public Nullable<double> BillingLongitude { get; set; }
        public virtual ICollection<Customers_Addresses> Customers_AddressesCustomer { get; set; } = new List<Customers_Addresses>();
        // Used by the supplier pages (019): the other contact details, notes, on-hold state, payment type and term,
        // region, hierarchy links and the spare fields of a supplier's record.
        public string AltEmail { get; set; }
        public string AltPhone { get; set; }
        public string Fax { get; set; }
        public string Website { get; set; }
        public string Notes { get; set; }
        public Nullable<DateTime> DateAdded { get; set; }
        public string LastupdatedBy { get; set; }
        public Nullable<bool> OnHold { get; set; }
        public string OnHoldStatus { get; set; }
        public Nullable<long> PaymentTypeID { get; set; }
        public virtual Payment_Types PaymentType { get; set; }
        public Nullable<long> PaymentTermID { get; set; }
        public virtual Payment_Terms PaymentTerm { get; set; }
        public Nullable<int> RegionID { get; set; }
        public virtual ICollection<HierarchyCompanyLookup> HierarchyCompanyLookup { get; set; } = new List<HierarchyCompanyLookup>();
        public string Spare1 { get; set; }
        public string Spare2 { get; set; }
        public string Spare3 { get; set; }
        public string Spare4 { get; set; }
        public string Spare5 { get; set; }
        public string Spare6 { get; set; }
        public Nullable<bool> SpareBool1 { get; set; }
        public Nullable<bool> SpareBool2 { get; set; }
        public Nullable<bool> SpareBool3 { get; set; }
        public Nullable<bool> SpareBool4 { get; set; }
        public Nullable<DateTime> SpareDate1 { get; set; }
        public Nullable<DateTime> SpareDate2 { get; set; }
        public Nullable<DateTime> SpareDatetime1 { get; set; }
        public Nullable<DateTime> SpareDatetime2 { get; set; }
        public Nullable<DateTime> SpareTime1 { get; set; }
        public Nullable<DateTime> SpareTime2 { get; set; }
        public Nullable<int> SpareDropDown1 { get; set; }
        public Nullable<int> SpareDropDown2 { get; set; }
        public Nullable<int> SpareDropDown3 { get; set; }
        public Nullable<int> SpareDropDown4 { get; set; }
        public Nullable<long> SpareNum1 { get; set; }
        public Nullable<long> SpareNum2 { get; set; }
        public Nullable<long> SpareNum3 { get; set; }
        public Nullable<long> SpareNum4 { get; set; }
        // Used by the CRM pages (013): the sales tab (the Account, Lead and Potential flags that make the customer type,
        // probability, expected revenue and contract revenue with its period, closing date, credit limit, balance and
        // stage), the alert tab's lead times and the charge-rates tab's rates.
        public Nullable<bool> Account { get; set; }
        public Nullable<bool> Lead { get; set; }
        public Nullable<bool> Potential { get; set; }
        public Nullable<decimal> Probability { get; set; }
        public Nullable<decimal> ExpectedRevenue { get; set; }
        public Nullable<decimal> ExpectedContractRev { get; set; }
        public Nullable<int> ContractPeriodIndex { get; set; }
        public Nullable<DateTime> ClosingDate { get; set; }
        public Nullable<decimal> CreditLimit { get; set; }
        public Nullable<decimal> CurrentBalance { get; set; }
        public Nullable<int> StageID { get; set; }
        public Nullable<int> BeforeDueMinsAlert { get; set; }
        public Nullable<int> BeforeServiceDateExpireDaysAlert { get; set; }
        public Nullable<int> BeforeAssetExpireWarrentlyEndDaysAlert { get; set; }
        public Nullable<int> BeforeAssetExpireOtherWarrentlyEndDaysAlert { get; set; }
        public virtual Customer_ChargeRates CustomerChargeRate { get; set; }

        /// <summary>
        /// The CustomerTypeEnum value of the first flag set (Account, then Lead, then Potential); null when none is.
        /// </summary>
        public Nullable<int> CurrentCustomerTypeInt
        {
            get
            {
                if (Account == true)
                    return (int)CustomerTypeEnum.Account;
                if (Lead == true)
                    return (int)CustomerTypeEnum.Lead;
                if (Potential == true)
                    return (int)CustomerTypeEnum.Potential;
                return null;
            }
        }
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
            // A new company customer is named through it (a person's name is set by its own parts).
            set
            {
                CustomerName = value;
            }
        }

        public virtual ICollection<Customers_Groups> Customers_Groups { get; set; } = new List<Customers_Groups>();
        public Nullable<Guid> QRIdentifier { get; set; }
        public string CreatedBy { get; set; }
        // The catalog (company guid) of the company a network customer stands for.
        public string CallingCatalog { get; set; }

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
