/*
 * Records a total against one nominal code for a contract, with references to both.
 */
namespace mibetix.shared.ModelsCore;
public class Customers_Contracts_Nominals
{
    public Customers_Contracts_Nominals() 
    {
        
    }
    public long ContractNominalID { get; set; }

    /// <summary>
    /// Named ContractID here, while the sibling tables use CustomerContractID for the same link.
    /// </summary>
    public long ContractID { get; set; }

    public long NominalCodeID { get; set; }

    public decimal Total { get; set; }



    /**
     * 
     * 
     * 
     * Non db fields
     * 
     * 
     * 
     */
    public virtual Customers_Contracts Contract { get; set; }

    public virtual NominalCodes NominalCode { get; set; }
}
