/*
 * Kinds of point placed on a map, numbered in order from Billing (0) to JobRequest (12).
 */
namespace mibetix.shared.ModelsEx.Bing
{
    public enum MapV1PointType
    {
        Billing,
        Delivery,
        Office,
        Engineer,
        Activity,
        Asset,
        Contact,
        Site,
        UnassignedJob,
        UserWithJobLocation,
        EnteredAddressEngineer,
        ServiceDate,
        JobRequest
    }
}
