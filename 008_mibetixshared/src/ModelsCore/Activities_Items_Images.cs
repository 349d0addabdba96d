/*
 * Image attached to one activity item, stored as raw bytes with a name and description;
 * ActivitiesItemsID holds the owning item's key.
 */
namespace mibetix.shared.ModelsCore;

public class Activities_Items_Images
{
    public long ActivitiesItemsImageID { get; set; }

    public byte[] Image { get; set; }

    public string Name { get; set; }

    public string Description { get; set; }

    public long ActivitiesItemsID { get; set; }

    public virtual Activities_Items ActivitiesItems { get; set; }
}
