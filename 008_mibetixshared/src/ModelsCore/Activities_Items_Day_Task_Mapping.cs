/*
 * Join row that links one day entry (DayID) to one to-do item used as a task (TaskID).
 */
namespace mibetix.shared.ModelsCore;

public class Activities_Items_Day_Task_Mapping
{
    public long DaysVisitsMappingID { get; set; }

    public long DayID { get; set; }

    public int TaskID { get; set; }

    public virtual Activities_Items_Day Day { get; set; }

    public virtual ToDoListItems Task { get; set; }
}
