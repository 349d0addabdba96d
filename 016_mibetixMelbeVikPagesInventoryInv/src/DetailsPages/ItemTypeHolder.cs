namespace mibetix.MelbeVik.Pages.Inventory.InventoryPages.DetailsPages
{
    /// <summary>
    /// The parent ids under which an inventory item's four spare drop-down lists keep their values
    /// (SpareDropdownValues.ParentID, and the id SpareDDDialog saves a list under). Each record type has its
    /// own block of four (jobs 1-4, customers 9-12, sites 13-16, suppliers 17-20, contacts 21-24, assets
    /// 29-32, estimates 41-44, users 57-60); inventory takes the free block 25-28.
    /// </summary>
    public enum ItemTypeHolder
    {
        SpareDropdownListItems1 = 25,
        SpareDropdownListItems2 = 26,
        SpareDropdownListItems3 = 27,
        SpareDropdownListItems4 = 28
    }
}
