/*
 * A named report holding its query text and an optional date added, linked to
 * HierarchyCompanyLookup rows.
 */
namespace mibetix.shared.ModelsCore;

public class Reports
{
    public int ReportId { get; set; }
    public string ReportName { get; set; }
    public string ReportQuery { get; set; }
    public DateTime? DateAdded { get; set; }

    public virtual ICollection<HierarchyCompanyLookup> HierarchyCompanyLookup { get; set; } = new List<HierarchyCompanyLookup>();
}
