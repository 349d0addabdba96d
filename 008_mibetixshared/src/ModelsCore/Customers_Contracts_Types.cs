/*
 * A named contract type; ContractType on Customers_Contracts points here, and CustomFormatString
 * shows its Name.
 */
namespace mibetix.shared.ModelsCore;
public class Customers_Contracts_Types
{
    public Customers_Contracts_Types() 
    {
        
    }
    public int ContractTypeID { get; set; }

    public string Name { get; set; }



    /**
     * 
     * 
     * 
     * Non db fields
     * 
     * 
     * 
     */
    public virtual ICollection<Customers_Contracts> Customers_Contracts { get; set; } = new List<Customers_Contracts>();
}
