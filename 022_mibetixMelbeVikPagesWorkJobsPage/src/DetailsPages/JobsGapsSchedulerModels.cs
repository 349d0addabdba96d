/*
 * Plain property holders with no logic: a string id/text pair, a time range with an optional date,
 * and two nullable integer id/text pairs.
 */
using System;

namespace mibetix.MelbeVik.Pages.Work.JobsPages.DetailsPages;

/// <summary>
/// Only code in this assembly can use this type, unlike the public classes below.
/// </summary>
internal class ListDataModel
{
    public string? Id { get; set; }
    public string? Text { get; set; }
}

public class blockerAnalysis
{
    public TimeSpan StartTime { get; set; }

    public TimeSpan EndTime { get; set; }
    public DateTime? DayItemDate { get; set; }
}

public class MonthlyL
{
    public int? ID { get; set; }
    public string? Text { get; set; }
}

public class YearlyL
{
    public int? ID { get; set; }
    public string? Text { get; set; }
}
