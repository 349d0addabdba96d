/*
 * Carries a single order item ID as a request payload.
 */
namespace mibetix.shared.ModelsEx
{
    public class downloadPartsDescAzureDB12
    {
        public long orderItemID { get; set; }

    }
}
