/*
 * A result holding an order ID, a record ID and a total kept as a string.
 */
namespace mibetix.shared.ModelsEx
{
    public class submitCrossDbReqRet
    {
        public long orderID { get; set; }
        public string totaltoRet { get; set; }
        public long recID { get; set; }
    }
}
