/*
 * Pairs a group ID with its name.
 */
namespace mibetix.shared.ModelsEx
{
    public class miniGroup
    {
        public int GroupID { get; set; }
        public string GroupName { get; set; }
    }
}
