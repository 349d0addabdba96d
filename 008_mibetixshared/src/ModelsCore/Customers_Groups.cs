/*
 * Links a customer to a group by their IDs, with references to both sides.
 */
namespace mibetix.shared.ModelsCore;
public class Customers_Groups
{
    public Customers_Groups() 
    {
        
    }
    public long CustomerGroupdID { get; set; }

    public int CustomerID { get; set; }

    public int GroupID { get; set; }



    /**
     * 
     * 
     * 
     * Non db fields
     * 
     * 
     * 
     */
    public virtual Customers Customer { get; set; }

    public virtual Groups Group { get; set; }
}
