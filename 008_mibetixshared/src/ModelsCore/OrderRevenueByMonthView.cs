/*
 * Carries one row of order revenue grouped by period and year, with an activity item type and
 * name; every field may be null.
 */
using System.ComponentModel.DataAnnotations.Schema;


#nullable disable warnings
namespace mibetix.shared.ModelsCore;

/// <summary>
/// Non tracked View poco class.
/// </summary>
public class OrderRevenueByMonthView
{
    public int? perdate { get; set; }
    public int? peryear { get; set; }
    public decimal? Total { get; set; }
    public int? ActivityItemTypeID { get;set;}
    public string? Name { get; set; }


}
