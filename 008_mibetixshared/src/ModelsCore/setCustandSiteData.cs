/*
 * Request and result shapes for customer and site work. They cover mini and full searches,
 * supplier and asset searches, bulk creation, parent and group assignment, mobile access, quick
 * creation, cloning, address changes, and document, note and reminder queries. The paged search
 * pairs setCustomerSearchData with one of two result shapes: a full Customers list or a
 * MiniCustomerSearch list, each with pagen. Searches that take a limit name it either MaxResults
 * or results. None of the types contain logic.
 */
using System;
using System.Collections.Generic;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsEx;

namespace mibetix.shared.ModelsCore
{
    /// <summary>
    /// Carries isCustomer and isSite flags with the search text and no result cap.
    /// </summary>
    public class searchSiteCustSimpleMiniData
    {
        public bool isCustomer { get; set; }
        public bool isSite { get; set; }
        public string searchText { get; set; }
    }

    public class searchSiteCustMiniData
    {
        public int MaxResults { get; set; }
        public string searchText { get; set; }
    }

    /// <summary>
    /// Same three fields as supSearchOnInv further down, kept as a separate type.
    /// </summary>
    public class searchCustMiniData
    {
        public int MaxResults { get; set; }
        public string searchText { get; set; }
        public int id { get; set; }
    }

    /// <summary>
    /// Names its limit results rather than MaxResults; searchCustomers and searchSuppliers below
    /// add a HierarchyDefinitions to the same three fields.
    /// </summary>
    public class searchSites
    {
        public string searchText { get; set; }
        public int results { get; set; }
        public bool includeInactive { get; set; }
    }

    public class searchCustomers
    {
        public string searchText { get; set; }
        public int results { get; set; }
        public bool includeInactive { get; set; }
        public HierarchyDefinitions HierarchyVal { get; set; }
    }

    public class searchSuppliers
    {
        public string searchText { get; set; }
        public int results { get; set; }
        public bool includeInactive { get; set; }
        public HierarchyDefinitions HierarchyVal { get; set; }
    }

    /// <summary>
    /// parentid may be null, whereas activityItemId is a non-nullable long that always carries a
    /// value and defaults to zero when unset.
    /// </summary>
    public class searchCustAssets
    {
        public int? parentid { get; set; }
        public long activityItemId { get; set; }
        public DateTime? fromDate { get; set; }
        public DateTime? toDate { get; set; }
        public int MaxResults { get; set; }
        public string searchText { get; set; }
    }

    public class supSearchOnInv
    {
        public int MaxResults { get; set; }
        public string searchText { get; set; }
        public int id { get; set; }
    }

    /// <summary>
    /// Bulk creation payload: a list of Customers plus an int named scs.
    /// </summary>
    public class builkCreateCustData { 
        public List<Customers> cl { get; set; }
        public int scs { get; set; }
    }

    public class setParentCustData { 
        public List<MiniCustomerSearch> cs { get; set; }
        public int parentID { get; set; }
    }

    public class searchOtherSiteAssetsData
    {
        /// <summary>
        /// ParentID is typed as object, so a value of any type, or null, can be sent; what it holds
        /// is left to the code that reads it.
        /// </summary>
        public object? ParentID { get; set; }
        public DateTime? fromDate { get; set; }
        public DateTime? toDate { get; set; }
        public int MaxResults { get; set; }
        public string? SearchText { get; set; }
    }

    /// <summary>
    /// Carries a Customers_Activities_Items_Types_Mapping alongside a Customers object.
    /// </summary>
    public class createCustomerJobTypesMappingData
    {
        public Customers_Activities_Items_Types_Mapping custmap { get; set; }
        public Customers c { get; set; }
    }

    public class setCustomerSearchDataRet
    {
        public List<Customers> customers { get; set; }
        public long pagen { get; set; }
    }

    public class setCustomerMiniSearchDataRet
    {
        public List<MiniCustomerSearch> customers { get; set; }
        public long pagen { get; set; }
    }

    /// <summary>
    /// searchMode, MaxResults, letterNumFilter and five boolean flags are not nullable. isRecents,
    /// both parent IDs and pageNumber may be null, as may every list filter.
    /// </summary>
    public class setCustomerSearchData
    {
        public string? searchText { get; set; }
        public HierarchyDefinitions? hd { get; set; }
        public ProfileData? profile { get; set; }
        public List<Regions>? regions { get; set; }
        public List<Stage>? stages { get; set; }
        public List<LeadSource>? leadSources { get; set; }
        public List<LeadStatus>? leadStatus { get; set; }
        public List<PotentialStatus>? potentialStatus { get; set; }
        public List<custTypeEnumStrings>? custType { get; set; }
        public Groups? groups { get; set; }
        public int searchMode { get; set; }
        public string letterNumFilter { get; set; }
        public bool isCustomer { get; set; }
        public bool isSite { get; set; }
        public int MaxResults { get; set; }
        public bool isWithoutContractsFilter { get; set; }
        public bool enableHasContract { get; set; }
        public bool isGroupFilter { get; set; }
        public DateTime? lastUpdatedDateFrom { get; set; }
        public DateTime? lastUpdatedDateTo { get; set; }
        public bool? isRecents { get; set; }
        /// <summary>
        /// Separate optional parents, one for customers and one for sites.
        /// </summary>
        public int? customerParentID { get; set; }
        public int? siteParentID { get; set; }
        public int? pageNumber { get; set; }
    }

    /// <summary>
    /// Pairs a list of mini customers with a single allow flag.
    /// </summary>
    public class setMobileAccessCustomerData {
        public List<MiniCustomerSearch> cs { get; set; }
        public bool allow { get; set; }
    }

    public class searchCustGroupData {
        public object id { get; set; }
        public List<Customers_Groups>? gs { get; set; }
        public int MaxResults { get; set; }
        public string? searchText { get; set; }
    }

    /// <summary>
    /// Pairs a Groups object with a customer ID given as an int.
    /// </summary>
    public class addCustGroupData {
        public Groups g { get; set; }
        public int custId { get; set; }
    }

    /// <summary>
    /// Same two fields as createNewContactsData, kept as a separate type.
    /// </summary>
    public class quickCustomerData
    {
        public ProfileData profileData { get; set; }
        public int? parentID { get; set; }
    }

    /// <summary>
    /// Carries a timestamp with a full customer and a mini customer, both of which are nullable.
    /// </summary>
    public class cloneCustomerData
    {
        public DateTime datet { get; set; }
        public Customers? cust { get; set; }
        public MiniCustomerSearch? mcust { get; set; }
    }

    /// <summary>
    /// Customer document, note and reminder queries use an int ParentID, matching the contact ones
    /// rather than the long used for invoices.
    /// </summary>
    public class getCustomersDocumentsModel
    {
        public int ParentID { get; set; }
        public DateTime? fromDate { get; set; }
        public DateTime? toDate { get; set; }
        public int MaxResults { get; set; }
        public string SearchText { get; set; }
        public bool isImage { get; set; }
    }

    public class getCustomersNotesModel
    {
        public int ParentID { get; set; }
        public DateTime? fromDate { get; set; }
        public DateTime? toDate { get; set; }
        public int MaxResults { get; set; }
        public string SearchText { get; set; }
    }

    public class getCustomersRemindersModel
    {
        public int ParentID { get; set; }
        public DateTime? fromDate { get; set; }
        public DateTime? toDate { get; set; }
        public int MaxResults { get; set; }
        public string SearchText { get; set; }
    }

    /// <summary>
    /// updateCustomerAdd and addCustomerAdd have identical fields and differ only in name.
    /// </summary>
    public class updateCustomerAdd {
        public Customers_Addresses cadd { get; set; }
        public Customers c { get; set; }
    }
    public class addCustomerAdd
    {
        public Customers_Addresses cadd { get; set; }
        public Customers c { get; set; }
    }


}
