/*
 * Groups an optional user name and ID with optional timesheet activity items.
 */
namespace mibetix.shared.ModelsCore
{
    public class ExportTimesheets
    {
        public string? UserName { get; set; }
        public Guid? UserId { get; set; }
        public IEnumerable<Activities_Items_Timesheet>? Timesheets { get; set; }
    }
}
