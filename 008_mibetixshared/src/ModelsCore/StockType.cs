namespace mibetix.shared.ModelsCore
{
    /// <summary>
    /// Stock type codes as stored in stockType; 0 is plain stock ("Inventory" in the pick lists).
    /// </summary>
    public enum StockType
    {
        Stock = 0
    }
}
