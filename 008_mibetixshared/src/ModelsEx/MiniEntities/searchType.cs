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
        SiteWCust = SimpleSiteForCustomerSearchMini,
        sitesForCust = SimpleSiteForCustomerSearchMini,
        CustomersForSite = SimpleCustomersForSiteSearchMini
    }
}
