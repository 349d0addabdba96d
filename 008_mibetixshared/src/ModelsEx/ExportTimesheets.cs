/*
 * Bundles one user's name and optional id with that user's timesheet items.
 */
using mibetix.shared.ModelsCore;

namespace mibetix.shared.ModelsEx;

public class ExportTimesheets
{
    public string UserName { get; set; }
    public Guid? UserId { get; set; }
    public IEnumerable<Activities_Items_Timesheet> Timesheets { get; set; }
}
