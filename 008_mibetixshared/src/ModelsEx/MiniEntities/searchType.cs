namespace mibetix.shared.ModelsEx.MiniEntities
{
    /// <summary>
    /// Implicit values from 0 up, so reordering changes stored or sent numbers.
    /// </summary>
    public enum searchType
    {
        SimpleSiteCustomerSuppliersSearchMini,
        SimpleSupplierSearchMini,
        SimpleCustomerSearchMini,
        SimpleSiteSearchMini,
        SimpleSiteForCustomerSearchMini,
        SimpleCustomersForSiteSearchMini,
        // The names the search fields of part 010 use for the same six searches.
        All = SimpleSiteCustomerSuppliersSearchMini,
        cust = SimpleSiteCustomerSuppliersSearchMini,
        Supplier = SimpleSupplierSearchMini,
        supp = SimpleSupplierSearchMini,
        ALLSUPP = SimpleSupplierSearchMini,
        Customer = SimpleCustomerSearchMini,
        customer = SimpleCustomerSearchMini,
        Site = SimpleSiteSearchMini,
        site = SimpleSiteSearchMini,
        // The name part 013's SitesSelectParent uses.
        Sites = SimpleSiteSearchMini,
        SiteWCust = SimpleSiteForCustomerSearchMini,
        sitesForCust = SimpleSiteForCustomerSearchMini,
        CustomersForSite = SimpleCustomersForSiteSearchMini,
        // No parent chosen yet (the job pages' OEM and customer fields start so): all customers.
        none = SimpleCustomerSearchMini,
        // The names the job pages of part 022 use for the same searches.
        None = none,
        all = SimpleSiteCustomerSuppliersSearchMini,
        Suppliers = SimpleSupplierSearchMini,
        AllSites = SimpleSiteSearchMini,
        customersites = SimpleSiteForCustomerSearchMini,
        CUSTOMERSITE = SimpleSiteForCustomerSearchMini,
        SitesForCustomer = SimpleSiteForCustomerSearchMini,
        BySupplierSites = SimpleSiteForCustomerSearchMini,
        sitescustomers = SimpleCustomersForSiteSearchMini,
        // The name part 017's asset details use for the customer search.
        Customers = SimpleCustomerSearchMini,
        // The names part 020's quote requests use: sites of the chosen customer, and the OEM and contractor (supplier) fields.
        byParentId = SimpleSiteForCustomerSearchMini,
        orderable = SimpleSupplierSearchMini,
        useOrderable = SimpleSupplierSearchMini
    }
}
