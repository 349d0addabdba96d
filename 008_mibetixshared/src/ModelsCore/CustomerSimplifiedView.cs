/*
 * Flat customer record whose computed properties turn raw columns into display text: a
 * comma-joined billing address, a tax rate as a percentage, a reference-plus-name string and a
 * contact full name. The three nullable flags Account, Lead and Potential encode the customer
 * type. CurrentCustomerType reads these flags in that priority and writes them back so at most one
 * is true, keeping a copy in the public currentCustomerType field. Its setter then raises change
 * notices for the two type labels and the two selection flags, which derive from the same flags.
 * The automatic properties raise no notices; only that setter and ForceContactChangedEvent do.
 */
using System;
using System.ComponentModel;
using System.Web;
using mibetix.Global;

namespace mibetix.shared.ModelsCore
{
    // The class is used as a light model (few properties) to display the search results in Customers Searching forms
    public class CustomerSimplifiedView
    {
        /// <summary>
        /// Copy of the type last computed by CurrentCustomerType. The getter overwrites it on every
        /// read, but the setter writes it only in the None branch, so read the property rather than
        /// this field.
        /// </summary>
        public Customers.CustomerTypeEnum currentCustomerType;

        public int CustomerID { get; set; }
        public string CustomerReference { get; set; }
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
        public double? BillingLatitude { get; set; }
        public double? BillingLongitude { get; set; }
        public string Fax { get; set; }
        public DateTime? DateAdded { get; set; }
        public string LeadSourceName { get; set; }
        public int? LeadSourceID { get; set; }
        public int? LeadStatusID { get; set; }
        public string LeadStatusName { get; set; }
        public bool? Potential { get; set; }
        public bool? Lead { get; set; }
        public bool? Account { get; set; }
        public decimal? Probability { get; set; }
        public decimal? ExpectedRevenue { get; set; }
        public DateTime? ClosingDate { get; set; }
        public DateTime? LastUpdated { get; set; }
        public string StageName { get; set; }
        public int? StageID { get; set; }
        public int? PotentialStatusID { get; set; }
        public string PotentialStatusName { get; set; }
        public string SalesPerson { get; set; }
        public DateTime? SpareDate1 { get; set; }
        public bool? IsCustomer { get; set; }
        public bool? IsSite { get; set; }
        public string CreatedBy { get; set; }
        public bool? OnHold { get; set; }
        public bool? InActive { get; set; }
        public string LastupdatedBy { get; set; }
        public string UserName { get; set; }
        public string Website { get; set; }
        public string Spare1 { get; set; }
        public string Spare2 { get; set; }
        public string Spare3 { get; set; }
        public string Spare4 { get; set; }
        public string Spare5 { get; set; }
        public string Spare6 { get; set; }
        public string Spare7 { get; set; }
        public string Spare8 { get; set; }
        public string Spare9 { get; set; }
        public string Spare10 { get; set; }
        public DateTime? SpareDate2 { get; set; }
        public DateTime? SpareDatetime1 { get; set; }
        public DateTime? SpareDatetime2 { get; set; }
        public DateTime? SpareTime1 { get; set; }
        public DateTime? SpareTime2 { get; set; }
        public long? SpareNum2 { get; set; }
        public long? SpareNum1 { get; set; }
        public bool? SpareBool1 { get; set; }
        public bool? SpareBool2 { get; set; }
        public bool? SpareBool3 { get; set; }
        public bool? SpareBool4 { get; set; }
        public int? SpareDropDown1 { get; set; }
        public int? SpareDropDown2 { get; set; }
        public int? SpareDropDown3 { get; set; }
        public int? SpareDropDown4 { get; set; }
        public long? SpareNum3 { get; set; }
        public long? SpareNum4 { get; set; }

        public int? TaxCodeID { get; set; }
        /// <summary>
        /// Tax code reference and rate, read only by FormatTaxCodeValue. The rate is a whole
        /// percentage, so 20 means 20 %.
        /// </summary>
        public string reference { get; set; }
        public decimal? value { get; set; }
        public string TaxIdNumber { get; set; }
        public string OnHoldStatus { get; set; }
        public string BandName { get; set; }
        public string Name { get; set; }
        public long? DefaultContractId { get; set; }
        public decimal? CreditLimit { get; set; }
        public decimal? ExpectedContractRev { get; set; }
        public String ContractPeriod { get; set; }
        public decimal? CurrentBalance { get; set; }
        public string TextValue { get; set; }
        public long? PriceBandID { get; set; }
        public int? RegionID { get; set; }
        public long? TermID { get; set; }
        public string UserDefinedReference { get; set; }
        public string ERPCustomerNumber { get; set; }

        public string ParentName { get; set; }
        public string PaymentTypeName { get; set; }
        public int? ContractsCount { get; set; }
        public string Firstname { get; set; }
        public string Surname { get; set; }
        public string Prefix { get; set; }

        // Company email address
        public string WorkEmail { get; set; }

        // Company phone number
        public string WorkPhone { get; set; }

        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// Copies the delegate to a local before the null check, so an unsubscribe between the
        /// check and the call cannot lead to invoking a null handler. Only the CurrentCustomerType
        /// setter and ForceContactChangedEvent call this.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler? handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        // Returns null if both are equal, else returns DateAdded
        public DateTime? CreatedDate
        {
            get
            {
                // This is a nullable comparison, so two nulls count as equal and a record with
                // neither date also yields null. If DateAdded is set and LastUpdated is null, the
                // dates differ and DateAdded is returned.
                if (DateAdded == LastUpdated)
                    return null;
                else
                    return DateAdded;
            }
        }

        public string FormatTaxCodeValue
        {
            get
            {
                // The rate is divided by 100 because the P format multiplies by 100. Under en-US,
                // value 17.5 with reference "T1" gives "T1 - 17.50%", and with an empty reference
                // just "17.50%". With no rate, the reference is returned as it is, null included.
                if (value.HasValue)
                {
                    if (string.IsNullOrEmpty(reference))
                    {
                        return string.Format("{0:P}", value.Value / 100);
                    }
                    else
                    {
                        return string.Format(reference + " - {0:P}", value.Value / 100);
                    }
                }
                else
                {
                    return reference;
                }
            }
        }

        public string CodeNameString
        {
            get
            {
                // Example: reference "C01" and name "North Depot" give "C01 North Depot". An empty
                // reference leaves just the name, which may itself be null.
                if (string.IsNullOrEmpty(CustomerReference)) return CustomerName;
                else return CustomerReference + " " + CustomerName;
            }
        }

        public string DefaultContractRef
        {
            get
            {
                // An empty reference gives the fixed text "Contract 0". Otherwise the reference
                // follows "Contract" with no space between them, so "12" gives "Contract12".
                if (String.IsNullOrEmpty(UserDefinedReference))
                {
                    return "Contract 0";
                }
                else
                {
                    return "Contract" + UserDefinedReference;
                }
            }
        }

        public string FullAddress
        {
            get
            {
                // Each non-empty billing part is followed by ", ", then Trim drops the final space
                // and TrimEnd(',') drops the final comma. Example: Address1 "1 High St" and City
                // "Town", with nothing else set, give "1 High St, Town". If all parts are empty,
                // the result is an empty string.
                String AddressString = "";

                AddressString += String.IsNullOrEmpty(BillingPostalName) ? "" : BillingPostalName + ", ";
                AddressString += String.IsNullOrEmpty(BillingAddress1) ? "" : BillingAddress1 + ", ";
                AddressString += String.IsNullOrEmpty(BillingAddress2) ? "" : BillingAddress2 + ", ";
                AddressString += String.IsNullOrEmpty(BillingAddress3) ? "" : BillingAddress3 + ", ";
                AddressString += String.IsNullOrEmpty(BillingAddress4) ? "" : BillingAddress4 + ", ";
                AddressString += String.IsNullOrEmpty(BillingCity) ? "" : BillingCity + ", ";
                AddressString += String.IsNullOrEmpty(BillingState) ? "" : BillingState + ", ";
                AddressString += String.IsNullOrEmpty(BillingZipCode) ? "" : BillingZipCode + ", ";
                AddressString += (String.IsNullOrEmpty(BillingCountry) ? "" : BillingCountry + ", ");

                return AddressString.Trim().TrimEnd(',');
            }
        }
        public string RecentFormatString
        {
            get { return CustomerName; }
        }

        /// <summary>
        /// Raises a change notice under the name "Customers_Contacts", taken from nameof on that
        /// type, so listeners bound to contact data re-read it. No value on this object changes.
        /// </summary>
        public void ForceContactChangedEvent()
        {
            OnPropertyChanged(nameof(Customers_Contacts));
        }

        /// <summary>
        /// Returns an empty string rather than the type name, so any display that falls back on
        /// ToString shows nothing.
        /// </summary>
        public override string ToString()
        {
            return "";
        }

        public Customers.CustomerTypeEnum CurrentCustomerType
        {
            get
            {
                // Priority is Account, then Lead, then Potential, so with Account and Lead both
                // true the result is Account. Null flags count as false, and when none is true the
                // result is None.
                if (Account.HasValue && Account.Value)
                {
                    currentCustomerType = Customers.CustomerTypeEnum.Account;
                }

                else if (Lead.HasValue && Lead.Value)
                {
                    currentCustomerType = Customers.CustomerTypeEnum.Lead;
                }

                else if (Potential.HasValue && Potential.Value)
                {
                    currentCustomerType = Customers.CustomerTypeEnum.Potential;
                }
                else
                {
                    currentCustomerType = Customers.CustomerTypeEnum.None;
                }

                return currentCustomerType;
            }
            set
            {
                // All three flags are first reset to false (not null), so after any set at most
                // one is true and the getter returns the value just set. None, or any value not
                // listed, leaves all three false.
                Account = false;
                Potential = false;
                Lead = false;

                switch (value)
                {
                    case Customers.CustomerTypeEnum.Account:
                        Account = true;
                        break;
                    case Customers.CustomerTypeEnum.Lead:
                        Lead = true;
                        break;
                    case Customers.CustomerTypeEnum.Potential:
                        Potential = true;
                        break;
                    default:
                        currentCustomerType = Customers.CustomerTypeEnum.None;
                        break;
                }

                // The labels and selection flags derive from the same three flags, so these
                // notices tell bound views to re-read them. No notice is raised for
                // CurrentCustomerType itself.
                OnPropertyChanged(nameof(CustomerTypeLabel));
                OnPropertyChanged(nameof(SiteTypeLabel));
                OnPropertyChanged(nameof(LeadSelectionVisibility));
                OnPropertyChanged(nameof(PotentialSelectionVisibility));
            }
        }

        public string CustomerTypeLabel
        {
            get
            {
                // Account and None both keep the default "Customer".
                string label = "Customer";
                switch (CurrentCustomerType)
                {
                    case Customers.CustomerTypeEnum.Lead:
                        label = "Lead";
                        break;
                    case Customers.CustomerTypeEnum.Potential:
                        label = "Potential";
                        break;
                }
                return label;
            }
        }

        public string SiteTypeLabel
        {
            get
            {
                // Same mapping as CustomerTypeLabel, except that Account and None give "Site".
                string label = "Site";
                switch (CurrentCustomerType)
                {
                    case Customers.CustomerTypeEnum.Lead:
                        label = "Lead";
                        break;
                    case Customers.CustomerTypeEnum.Potential:
                        label = "Potential";
                        break;
                }
                return label;
            }
        }

        public bool LeadSelectionVisibility
        {
            get
            {
                // A null Lead counts as false, so this is true only when Lead is explicitly true.
                if (Lead.HasValue)
                    return Lead.Value;
                else
                    return false;
            }
        }
        public bool PotentialSelectionVisibility
        {
            get
            {
                // A null Potential counts as false, the same rule as LeadSelectionVisibility.
                if (Potential.HasValue)
                    return Potential.Value;
                else
                    return false;
            }
        }



        private string _DefPhone;

        public string DefPhone 
        {
            get {
                return WorkPhone;
            }
            set 
            {
                _DefPhone = value;
            }
        }
        
        public string DefaultContactFullName
        {
            get
            {
                // Prefix and a following space are added only when Prefix is non-empty, and an
                // empty Firstname leaves just the surname. Example: Prefix "Mr", Firstname "A" and
                // Surname "B" give "Mr A B", and with Firstname empty "Mr B". Firstname "A" with a
                // null Surname gives "A " with a trailing space.
                return (string.IsNullOrEmpty(this.Prefix) ? "" : this.Prefix + " ") + (string.IsNullOrEmpty(this.Firstname) ? this.Surname : this.Firstname + " " + this.Surname);
            }
            set
            {
                _defaultContactFullName = value;
            }
        }

        private string _defaultContactFullName;
    }


}
