/*
 * Plain data record holding two nullable integer counts with the activity item type ID and name
 * they belong to.
 */
namespace mibetix.shared.ModelsCore
{
    public class CustomerServiceDatesScheduledPerMonthView 
    {
        public int? peryear { get; set; }
        public int? perday { get; set; }
        public int? ActivityItemTypeID { get; set; }
        public string Name { get; set; }
    }
}
