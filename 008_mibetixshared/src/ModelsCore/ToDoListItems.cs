/*
 * A to-do item that can hang off an activity item, a service date, a task template and an asset.
 * It also carries completion and start flags. Its collections link it to day, day-to-task mapping
 * and timesheet rows. isOnVisit answers from whatever mappings are already in memory.
 */
namespace mibetix.shared.ModelsCore;

public class ToDoListItems
{
    public int ToDoListItemId { get; set; }

    public string? Name { get; set; }

    public string? Description { get; set; }

    public DateTime? EstimatedTime { get; set; }

    public DateTime? ActualTime { get; set; }

    public bool? IsComplete { get; set; }

    public string? Comments { get; set; }

    public long? Activities_Items_ID { get; set; }

    /// <summary>
    /// Number is a non-nullable int here, while Task_Templates.Number is int?.
    /// </summary>
    public int Number { get; set; }

    public Guid? UserId { get; set; }

    public string? UserName { get; set; }

    public long? ServiceDateId { get; set; }

    public int? TaskTemplateID { get; set; }

    /// <summary>
    /// Taskwork_TemplateId is long?, matching Task_Templates.TaskTemplateID and the
    /// Taskwork_Template navigation. TaskTemplateID above is a separate int?.
    /// </summary>
    public long? Taskwork_TemplateId { get; set; }

    public bool? IsServiceDateTaskItem { get; set; }

    public Guid? AssetID { get; set; }

    public DateTime? CompletedDate { get; set; }

    public long? TimeSheetID { get; set; }

    public bool? IsStarted { get; set; }

    public virtual ICollection<Activities_Items_Day> Activities_Items_Day { get; set; } = new List<Activities_Items_Day>();

    public virtual ICollection<Activities_Items_Day_Task_Mapping> Activities_Items_Day_Task_Mapping { get; set; } = new List<Activities_Items_Day_Task_Mapping>();

    public virtual ICollection<Activities_Items_Timesheet> Activities_Items_Timesheet { get; set; } = new List<Activities_Items_Timesheet>();

    public virtual Activities_Items? Activities_Items { get; set; }

    public virtual Assets? Asset { get; set; }

    public virtual Customers_ServiceDates? ServiceDate { get; set; }

    public virtual Task_Templates? Taskwork_Template { get; set; }

    /// <summary>
    /// Always returns the fixed text N/A, whatever the item's state.
    /// </summary>
    public string NotCalculatedExpressinColumnText { get {
            return "N/A";
        } }

    public bool isOnVisit
    {
        get
        {
            if (Activities_Items_Day_Task_Mapping.Any(x => x.TaskID == this.ToDoListItemId))
                return true;
            else
                return false;
        }
    }
}
