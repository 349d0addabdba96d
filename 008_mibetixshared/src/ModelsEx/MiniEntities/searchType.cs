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
        SimpleCustomersForSiteSearchMini
    }
}
