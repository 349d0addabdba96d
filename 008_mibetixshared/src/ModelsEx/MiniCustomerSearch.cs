/*
 * Holds one customer as a search result: names, billing address, spare fields, sales figures and
 * the Account, Lead and Potential flags. Read-only properties derive a display name, a joined
 * billing address and a type label. CurrentCustomerType and CurrentCustomerTypeInt are two views
 * of the same three flags: reading either one decodes the flags, and writing either one clears all
 * three and then sets at most one. CustomerTypeLabel reads CurrentCustomerType. Each getter also
 * overwrites the public field backing it, so those fields hold whatever the last get wrote.
 */
using static mibetix.shared.ModelsCore.Customers;

namespace mibetix.shared.ModelsEx
{
    public class MiniCustomerSearch
    {
        public int CustomerID { get; set; }
        public string? CustomerRef { get; set; }
        public string? CustomerName { get; set; }
        public string? ParentSite { get; set; }
        public bool? AllowMobile { get; set; }
        public string? Salutaion { get; set; }
        public string? FirstName { get; set; }
        public string? SurName { get; set; }
        public bool? isPerson { get; set; }
        /// <summary>
        /// A person (isPerson exactly true) is shown as salutation, first name and surname joined
        /// by single spaces, and null parts become empty. Example: null, "John", "Smith" gives "
        /// John Smith" with a leading space. Anyone else, including isPerson null, gets
        /// CustomerName. The setter writes CustomerName, so for a person, reading after a write
        /// returns the composed name and not the value written.
        /// </summary>
        public string? CustomerNameFull
        {
            get
            {

                if (isPerson == true)
                    return $"{Salutaion} {FirstName} {SurName}";
                else
                    return CustomerName;
            }

            set
            {
                CustomerName = value;
            }
        }
        public string? BillingPostalName { get; set; }
        public string? BillingAddress1 { get; set; }
        public string? BillingAddress2 { get; set; }
        public string? BillingAddress3 { get; set; }
        public string? BillingAddress4 { get; set; }
        public string? BillingCity { get; set; }
        public string? BillingState { get; set; }
        public string? BillingCountry { get; set; }
        public string? BillingZipCode { get; set; }
        public string? BillingEmail { get; set; }
        public string? Phone { get; set; }
        public string? Grouping { get; set; }
        public string? LastupdatedBy { get; set; }
        public string? CreatedBy { get; set; }
        public string? Spare1 { get; set; }
        public string? Spare2 { get; set; }
        public string? Spare3 { get; set; }
        public string? Spare4 { get; set; }
        public string? Spare5 { get; set; }
        public string? Spare6 { get; set; }
        public string? SpareDropDown1v { get; set; }
        public string? SpareDropDown2v { get; set; }
        public string? SpareDropDown3v { get; set; }
        public string? SpareDropDown4v { get; set; }
        public DateTime? SpareDate1 { get; set; }
        public DateTime? SpareDate2 { get; set; }
        public DateTime? SpareDatetime1 { get; set; }
        public DateTime? SpareDatetime2 { get; set; }
        public DateTime? SpareTime1 { get; set; }
        public DateTime? SpareTime2 { get; set; }
        public long? SpareNum1 { get; set; }
        public long? SpareNum2 { get; set; }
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
        /// <summary>
        /// The three type flags are nullable. The type properties below test each one with == true,
        /// so null and false count the same.
        /// </summary>
        public bool? Potential { get; set; }
        public bool? Lead { get; set; }
        public bool? Account { get; set; }
        public decimal? Probability { get; set; }
        public decimal? ExpectedRevenue { get; set; }
        public string? UserName { get; set; }
        public string? SalesPerson { get; set; }
        public string? OnHoldStatus { get; set; }
        public bool? OnHold { get; set; }
        public decimal? CreditLimit { get; set; }
        public decimal? ExpectedContractRev { get; set; }
        public string? ContractPeriod { get; set; }
        public decimal? CurrentBalance { get; set; }
        public DateTime? ClosingDate { get; set; }
        public DateTime? LastUpdated { get; set; }
        public DateTime? DateAdded { get; set; }
        public string? Region { get; set; }
        /// <summary>
        /// Same joining rule as the contact search model, applied to the billing fields. Parts that
        /// are null or empty are skipped, and the final ", " is removed by Trim and then
        /// TrimEnd(','). Example: BillingCity "York" with BillingZipCode "YO1" gives "York, YO1".
        /// </summary>
        public string FullAddress
        {
            get
            {
                return (""
                    + (string.IsNullOrEmpty(BillingPostalName) ? "" : BillingPostalName + ", ")
                    + (string.IsNullOrEmpty(BillingAddress1) ? "" : BillingAddress1 + ", ")
                    + (string.IsNullOrEmpty(BillingAddress2) ? "" : BillingAddress2 + ", ")
                    + (string.IsNullOrEmpty(BillingAddress3) ? "" : BillingAddress3 + ", ")
                    + (string.IsNullOrEmpty(BillingAddress4) ? "" : BillingAddress4 + ", ")
                    + (string.IsNullOrEmpty(BillingCity) ? "" : BillingCity + ", ")
                    + (string.IsNullOrEmpty(BillingState) ? "" : BillingState + ", ")
                    + (string.IsNullOrEmpty(BillingZipCode) ? "" : BillingZipCode + ", ")
                    + (string.IsNullOrEmpty(BillingCountry) ? "" : BillingCountry + ", "))
                    .Trim().TrimEnd(',');
            }
        }

        /// <summary>
        /// Public field that the CurrentCustomerType getter overwrites on every read. The setter
        /// writes it only for values outside the three known types; otherwise it keeps the last
        /// value read.
        /// </summary>
        public CustomerTypeEnum currentCustomerType;

        /*
        Account = true, Leads = null, Potential = null    - Account
        Account = false, Leads = true, Potential = null    - Lead
        Account = false, Leads = false, Potential = true    - Potential
        */

        public CustomerTypeEnum CurrentCustomerType
        {
            // Checks the flags in a fixed priority: Account, then Lead, then Potential. If Account
            // and Lead are both true, the result is Account. If all three are null or false, the
            // result is None.
            get
            {
                // check booleans (watch out for nulls) return enum for the type
                if (Account == true)
                {
                    currentCustomerType = CustomerTypeEnum.Account;
                }
                else
                if (Lead == true)
                {
                    currentCustomerType = CustomerTypeEnum.Lead;
                }
                else
                if (Potential == true)
                {
                    currentCustomerType = CustomerTypeEnum.Potential;
                }
                else
                //no customer type returned so returned none (must be an employer etc..)
                {
                    currentCustomerType = CustomerTypeEnum.None;
                }


                return currentCustomerType;
            }

            // Clearing all three flags first keeps at most one flag true after any write; without
            // this, an old Account flag would outrank a newly set Lead. None, or any value other
            // than the three named cases, leaves every flag false, so the next read returns None.
            set
            {
                // set all bools to false before we set what we want to true
                Account = false;
                Potential = false;
                Lead = false;

                switch (value)
                {
                    case CustomerTypeEnum.Account:
                        {
                            Account = true;
                            break;
                        }
                    case CustomerTypeEnum.Lead:
                        {
                            Lead = true;
                            break;
                        }
                    case CustomerTypeEnum.Potential:
                        {
                            Potential = true;
                            break;
                        }
                    //no customer type so default to none
                    default:
                        {
                            currentCustomerType = CustomerTypeEnum.None;
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Public field overwritten by every read of CurrentCustomerTypeInt, and set to null by the
        /// setter when the value is null or unknown.
        /// </summary>
        public int? currentCustomerTypeInt;

        /// <summary>
        /// Same decoding as CurrentCustomerType, but as a nullable int. It gives the enum's integer
        /// value for Account, Lead or Potential, and null instead of None when no flag is true.
        /// </summary>
        public int? CurrentCustomerTypeInt
        {
            get
            {
                // check booleans (watch out for nulls) return enum for the type
                if (Account == true)
                {
                    currentCustomerTypeInt = (int)CustomerTypeEnum.Account;
                }
                else
                if (Lead == true)
                {
                    currentCustomerTypeInt = (int)CustomerTypeEnum.Lead;
                }
                else
                if (Potential == true)
                {
                    currentCustomerTypeInt = (int)CustomerTypeEnum.Potential;
                }
                else
                //no customer type returned so return null (must be an employer etc..)
                {
                    currentCustomerTypeInt = null;
                }


                return currentCustomerTypeInt;
            }

            // Clears all three flags, then sets only the flag whose enum integer equals the value.
            // A null value or an unmatched integer leaves all flags false, so the next read
            // returns null.
            set
            {
                // set all bools to false before we set what we want to true
                Account = false;
                Potential = false;
                Lead = false;

                if (value != null)
                {
                    switch (value)
                    {
                        case (int)CustomerTypeEnum.Account:
                            {
                                Account = true;
                                break;
                            }
                        case (int)CustomerTypeEnum.Lead:
                            {
                                Lead = true;
                                break;
                            }
                        case (int)CustomerTypeEnum.Potential:
                            {
                                Potential = true;
                                break;
                            }
                        default:
                            {
                                currentCustomerTypeInt = null;
                                break;
                            }
                    }
                }
                else
                {
                    currentCustomerTypeInt = null;
                }
            }
        }

        /// <summary>
        /// Starts from "Customer" and replaces it only for Lead or Potential. Account and None
        /// therefore both show "Customer", e.g. all flags null gives "Customer".
        /// </summary>
        public string CustomerTypeLabel
        {
            get
            {
                string ret = "Customer";

                switch (CurrentCustomerType)
                {
                    case CustomerTypeEnum.Lead:
                        {
                            ret = "Lead";
                            break;
                        }
                    case CustomerTypeEnum.Potential:
                        {
                            ret = "Potential";
                            break;
                        }

                }

                return ret;
            }
        }

    }
}
