/*
 * Pairs an activity item's ID with its name.
 */
namespace mibetix.shared.ModelsEx
{
    public class MiniJob
    {
        public long ActivityItemID { get; set; }
        public string ActivityItemName { get; set; }
    }
}
