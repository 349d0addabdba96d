/*
 * A unit of measure row with a required name, optional system flag and integer type and unit
 * codes. Its collections gather every row that refers to it.
 */
namespace mibetix.shared.ModelsCore;

public class UnitOfMeasure
{
    public int MeasureID { get; set; }

    /// <summary>
    /// Initialized to null!, so it must be assigned before the entity is used or saved.
    /// </summary>
    public string Name { get; set; } = null!;

    public bool? isSystem { get; set; }

    public int? measureType { get; set; }

    public int? measureUnit { get; set; }

    /// <summary>
    /// Assets refers to a unit through four separate references, for dimension, pressure,
    /// temperature and weight. Each has its own collection here.
    /// </summary>
    public virtual ICollection<Assets> AssetsDimensionMeasureNavigation { get; set; } = new List<Assets>();

    public virtual ICollection<Assets> AssetsPressureMeasureNavigation { get; set; } = new List<Assets>();

    public virtual ICollection<Assets> AssetsTemperatureMeasureNavigation { get; set; } = new List<Assets>();

    public virtual ICollection<Assets> AssetsWeightMeasureNavigation { get; set; } = new List<Assets>();

    /// <summary>
    /// Assets_Parts uses two references, for dimension and weight. Every collection starts empty.
    /// </summary>
    public virtual ICollection<Assets_Parts> Assets_PartsDimensionMeasureNavigation { get; set; } = new List<Assets_Parts>();

    public virtual ICollection<Assets_Parts> Assets_PartsWeightMeasureNavigation { get; set; } = new List<Assets_Parts>();

    public virtual ICollection<Change_Order_Items> Change_Order_Items { get; set; } = new List<Change_Order_Items>();

    public virtual ICollection<Invoice_Items> Invoice_Items { get; set; } = new List<Invoice_Items>();

    public virtual ICollection<Orders_Items> Orders_Items { get; set; } = new List<Orders_Items>();

    public virtual ICollection<Quotes_Items> Quotes_Items { get; set; } = new List<Quotes_Items>();

    public virtual ICollection<Stock> Stock { get; set; } = new List<Stock>();

    public virtual ICollection<Stock_Bundle> Stock_Bundle { get; set; } = new List<Stock_Bundle>();
}
