/*
 * Describes a stored report: its name, description, XML definition, numeric type, quick-reports
 * flag and linked company hierarchy lookups.
 */
using System.Collections.Generic;

namespace mibetix.shared.ModelsCore;

public class QuickReports
{
    public virtual ICollection<HierarchyCompanyLookup> HierarchyCompanyLookup { get; set; } = new List<HierarchyCompanyLookup>();

    public int ReportID { get; set; }

    public string ReportName { get; set; }

    public string ReportDescription { get; set; }

    public string ReportDefinitionXML { get; set; }

    public int ReportType { get; set; }

    public bool ShowInQuickReports { get; set; }
}
