/*
 * Pairs an email string with a single boolean flag.
 */
namespace mibetix.shared.ModelsEx
{
    public class updateZenSubscribe
    {
        public bool c { get; set; }
        public string email { get; set; }
    }
}
