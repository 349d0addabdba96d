namespace mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages.DetailsPages
{
    /// <summary>
    /// Units of measure the parts page tells apart by ID: 4 is "ea" (each), the unit that counts items rather than
    /// measuring them (the part editors show it with the boxes icon).
    /// </summary>
    public enum enUnitofMeasureObjectTypes
    {
        Each = 4
    }
}
