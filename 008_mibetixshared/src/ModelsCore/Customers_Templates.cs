/*
 * A named line-item template for a customer and an activity item type, with who-and-when-added
 * fields and its items.
 */
namespace mibetix.shared.ModelsCore;
public class Customers_Templates
{
    public Customers_Templates() 
    {
        
    }
    public long CustomerTemplateID { get; set; }

    public int CustomerID { get; set; }

    public int ActivityItemTypeID { get; set; }

    public string TemplateName { get; set; }

    public DateTime DateAdded { get; set; }

    public string AddedBy { get; set; }

    /**
 * 
 * 
 * 
 * Non db fields
 * 
 * 
 * 
 */
    public virtual Activities_Items_Types ActivityItemType { get; set; }

    public virtual Customers Customer { get; set; }

    /// <summary>
    /// Starts as an empty list so items can be added to a new template at once.
    /// </summary>
    public virtual ICollection<Customers_Templates_Items> Customers_Templates_Items { get; set; } = new List<Customers_Templates_Items>();
}
