/*
 * Pairs an estimate's order ID with its user-defined reference.
 */
namespace mibetix.shared.ModelsEx
{
    public class MiniEstimate
    {
        public string UserDefinedID { get; set; }
        public long OrderID { get; set; }
    }
}
