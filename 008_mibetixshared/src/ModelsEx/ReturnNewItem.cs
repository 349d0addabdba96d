/*
 * Returns a new item's integer ID together with its name.
 */
namespace mibetix.shared.ModelsEx
{
    public class ReturnNewItem
    {
        public int itemID { get; set; }
        public string Name { get; set; }
    }
}
