/*
 * A template row for a task. It can point at an asset, an asset type and subtype, and a
 * service-date template, and it collects the to-do items made from it.
 */
namespace mibetix.shared.ModelsCore;

public class Task_Templates
{
    public long TaskTemplateID { get; set; }

    public string? Name { get; set; }

    public string? Description { get; set; }

    /// <summary>
    /// EstimatedTime and ActualTime are typed as DateTime?, not as TimeSpan.
    /// </summary>
    public DateTime? EstimatedTime { get; set; }

    public DateTime? ActualTime { get; set; }

    public bool? IsComplete { get; set; }

    public string? Comments { get; set; }

    public int? Number { get; set; }

    public int? ServiceDateTemplateId { get; set; }

    public int? AssetTypeId { get; set; }

    public int? AssetSubTypeId { get; set; }

    public bool? IsAssetTypeTemplate { get; set; }

    public Guid? AssetID { get; set; }

    public virtual Assets? Asset { get; set; }

    public virtual Assets_SubTypes? AssetSubType { get; set; }

    public virtual Assets_Types? AssetType { get; set; }

    public virtual Assets_Templates? ServiceDateTemplate { get; set; }

    /// <summary>
    /// Starts as an empty list, so a new instance never has a null collection to guard against.
    /// </summary>
    public virtual ICollection<ToDoListItems> ToDoListItems { get; set; } = new List<ToDoListItems>();
}
