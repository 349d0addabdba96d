/*
 * Plain data shapes with no behaviour that carry role rows, subscription flags, company details,
 * addresses and a query-and-company request. Several overlap: setAllSubData and dataSub each hold
 * a status int and fourteen nullable flags under different names, and the compDetails classes
 * share core company fields while each adds or drops a few. None has a constructor, so strings and
 * nullables start as null and other values at their defaults.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace mibetix.shared.ModelsAuthCore
{
    /// <summary>
    /// Pairs a username with a role name under an application name, all as plain strings.
    /// </summary>
    public class UsersInRoles
    {
        public string Username { get; set; }
        public string Rolename { get; set; }
        public string ApplicationName { get; set; }
    }

    /// <summary>
    /// Each flag lines up by prefix with one in dataSub (EstimatesStatus with Estimatesenabled, and
    /// so on), and subStatus with SubscriptionStatus; the names differ, so a mapper matching by
    /// name will not pair them.
    /// </summary>
    public class setAllSubData
    {
        /// <summary>
        /// subStatus is a non-nullable int, so a missing value arrives as 0, while a missing flag
        /// stays null and can be told apart from false.
        /// </summary>
        public int subStatus { get; set; }
        public bool? EstimatesStatus { get; set; }
        public bool? JobsStatus { get; set; }
        public bool? InvoicingStatus { get; set; }
        public bool? ProjectsStatus { get; set; }
        public bool? AssetsStatus { get; set; }
        public bool? AIStatus { get; set; }
        public bool? FormsStatus { get; set; }
        public bool? PSStatus { get; set; }
        public bool? TSStatus { get; set; }
        public bool? ReportingStatus { get; set; }
        public bool? CPStatus { get; set; }
        public bool? OMStatus { get; set; }
        public bool? SOStatus { get; set; }
        public bool? ContStatus { get; set; }
    }

    public class partChangeData
    {
        /// <summary>
        /// All three settings are nullable, so a caller can send any subset and leave the rest
        /// null.
        /// </summary>
        public long? CountryID { get; set; }
        public bool? EnableTexasTax { get; set; }
        public bool? UseAvCost { get; set; }
    }

    public class stateCData
    {
        public string stateName { get; set; }
    }

    public class dataSub
    {
        public int SubscriptionStatus { get; set; }
        public bool? Estimatesenabled { get; set; }
        public bool? Jobsenabled { get; set; }
        public bool? Invoicingenabled { get; set; }
        public bool? Projectsenabled { get; set; }
        public bool? Assetsenabled { get; set; }
        public bool? AIenabled { get; set; }
        public bool? Formsenabled { get; set; }
        public bool? PSenabled { get; set; }
        public bool? TSenabled { get; set; }
        public bool? Reportingenabled { get; set; }
        public bool? CPenabled { get; set; }
        public bool? OMenabled { get; set; }
        public bool? SOenabled { get; set; }
        public bool? Contenabled { get; set; }
    }

    public class compDetailsData
    {
        public string Industry { get; set; }
        public int SubscriptionStatus { get; set; }
        public bool? isSub { get; set; }
        public long ProfileCompanyID { get; set; }
        public int? TaxCodeId { get; set; }
        public long? countryID { get; set; }
        public string itemUnspecified { get; set; }
        public string State { get; set; }
        /// <summary>
        /// TrialEndDate is a non-nullable DateTime, so an unset value reads as DateTime.MinValue
        /// rather than null.
        /// </summary>
        public DateTime TrialEndDate { get; set; }
        public string CompanyCatalog { get; set; }
    }

    /// <summary>
    /// Unlike compDetailsData, this shape has no countryID but adds Email and WorkPhone.
    /// </summary>
    public class compDetailsDataNsv
    {
        public string Industry { get; set; }
        public int SubscriptionStatus { get; set; }
        public bool? isSub { get; set; }
        public long ProfileCompanyID { get; set; }
        public int? TaxCodeId { get; set; }
        public string itemUnspecified { get; set; }
        public string State { get; set; }
        public string CompanyCatalog { get; set; }
        public string Email { get; set; }
        public string WorkPhone { get; set; }
        public DateTime TrialEndDate { get; set; }
    }

    public class compDetailsAddressMiniData
    {
        public string  CompanyName { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Address3 { get; set; }
        public string Address4 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Country { get; set; }
        public string ZipCode { get; set; }
    }

    public class compDetailsAddressData
    {
        public string Industry { get; set; }
        public int SubscriptionStatus { get; set; }
        public bool? isSub { get; set; }
        public long ProfileCompanyID { get; set; }
        public int? TaxCodeId { get; set; }
        /// <summary>
        /// state and city are lower case, unlike State in the other classes, so code matching
        /// members by exact case treats them as different.
        /// </summary>
        public string state { get; set; }
        public string city { get; set; }
        public DateTime TrialEndDate { get; set; }
    }

    /// <summary>
    /// Bundles a query string with a whole Companies object and a ServiceKey string in one request.
    /// </summary>
    public class refreshGeoData
    {
        public string query { get; set; }
        public Companies obj { get; set; }
        public string ServiceKey { get; set; }
    }
}
