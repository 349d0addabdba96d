using mibetix.shared.ModelsCore;

namespace mibetix.MelbeVik.Pages.Work.JobsPages.DetailsPages
{
    /// <summary>
    /// One card on the job's visits board: the visit (day) it shows, the column it sits in (Status: Backlog, Open,
    /// InProgress, OnHold or Complete), and the header, text and swimlane (Assignee) the board reads by field name.
    /// </summary>
    public class TasksModel
    {
        public string Id { get; set; }
        public string Title { get; set; }
        public string Status { get; set; }
        public string Summary { get; set; }
        public string Assignee { get; set; }
        public Activities_Items_Day day { get; set; }
    }
}
