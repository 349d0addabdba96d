/*
 * Carries nullable per-year and per-day counts for a named activity item type.
 */
namespace mibetix.shared.ModelsCore;

public partial class AssetServiceDatesScheduledPerMonthView
{
    public int? peryear { get; set; }

    public int? perday { get; set; }

    public int? ActivityItemTypeID { get; set; }

    public string? Name { get; set; }
}
