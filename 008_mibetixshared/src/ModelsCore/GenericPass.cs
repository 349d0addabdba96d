/*
 * Pairs an untyped ID value with a runtime Type.
 */
namespace mibetix.shared.ModelsCore
{
    public class GenericPass
    {
        public object ID { get; set; }
        public Type Type { get; set; }
    }
}
