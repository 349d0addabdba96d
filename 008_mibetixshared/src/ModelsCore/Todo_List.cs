namespace mibetix.shared.ModelsCore;

public class Todo_List
{
    public long ToDoListItemId { get; set; }

    public string? Name { get; set; }

    public string? Description { get; set; }

    public DateTime? EstimatedTime { get; set; }

    public DateTime? ActualTime { get; set; }

    public bool? IsComplete { get; set; }

    public string? Comments { get; set; }

    public Guid? UserId { get; set; }

    public long Activities_Items_ID { get; set; }

    /// <summary>
    /// Initialized to null!, so it must be set or loaded before use; it is never null by design.
    /// </summary>
    public virtual Activities_Items Activities_Items { get; set; } = null!;
}
