
/*
 * A nullable coordinate pair, where null marks an unset longitude or latitude.
 */
namespace mibetix.shared.ModelsEx
{
    public class longLatRet
    {
        public double? longitude { get; set; }
        public double? latitude { get; set; }
    }
}
