
/*
 * Plain data record pairing a name and activity item type ID with two nullable integer counts.
 */
namespace mibetix.shared.ModelsCore
{
    public class CustomerServiceDatesNotScheduledPerMonthView
    {
        public int? peryear { get; set; }
        public int? perday { get; set; }
        public string Name { get; set; }
        public int? ActivityItemTypeID { get; set; }

    }
}
