/*
 * Holds a value and its display text, both starting as empty strings.
 */
namespace mibetix.MelbeVik.Pages.Inventory.InventoryPages.DetailsPages
{
    public class Chip
    {
        public string Value { get; set; } = string.Empty;
        public string Text { get; set; } = string.Empty;
    }
}
