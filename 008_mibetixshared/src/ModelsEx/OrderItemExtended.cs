/*
 * Pairs an order item with how many of it to split off, capping that count at the item's
 * Quantity2.
 */
using mibetix.shared.ModelsCore;

namespace mibetix.shared.ModelsEx;

public class OrderItemExtended
{
    private int _countToSplit;

    public OrderItemExtended(int countToSplit, Orders_Items item)
    {
        this.item = item;
        // item must be assigned first because the countToSplit setter reads item.Quantity2; a null
        // item throws at this point.
        this.countToSplit = countToSplit;
    }

    public Orders_Items item { get; set; }

    public int countToSplit
    {
        get => _countToSplit;
        set
        {
            // Values above Quantity2 are cut down to it and cast to int, so any fraction is
            // dropped. Lower or negative values pass through unchanged.
            if (value > item.Quantity2)
                _countToSplit = (int)item.Quantity2;
            else
                _countToSplit = value;
        }
    }
}
