/*
 * Carries a boolean result with an optional string payload.
 */
namespace mibetix.shared.ModelsEx
{
    public class warehouseDataRet
    {
        public bool value { get; set; }

        public string? data { get; set; }
    }
}
