/*
 * Carries one quick report as settable properties: ID, name, description, XML definition text,
 * numeric type and visibility flag.
 */
namespace mibetix.shared.ModelsAuthCore;

public partial class StandardQuickReports
{
    public int ReportID { get; set; }

    public string ReportName { get; set; }

    public string ReportDescription { get; set; }

    public string ReportDefinitionXML { get; set; }

    public int ReportType { get; set; }

    public bool ShowInQuickReports { get; set; }
}
