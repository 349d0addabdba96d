/*
 * Has the same names in the same order as the Bing namespace's MapV1PointType, so equal names have
 * equal numeric values.
 */
namespace mibetix.shared.ModelsEx.BingGeocode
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
