/*
 * Links one asset, keyed by a Guid, to one customer contract, with an optional inactive flag.
 */
namespace mibetix.shared.ModelsCore;
public class Customers_Contracts_Assets
{
    public Customers_Contracts_Assets() 
    {
        
    }
    public long ContractAssetID { get; set; }

    public long CustomerContractID { get; set; }

    /// <summary>
    /// Unlike the long keys elsewhere, assets are keyed by Guid.
    /// </summary>
    public Guid AssetID { get; set; }

    public bool? InActive { get; set; }



    /**
     * 
     * 
     * Non db fields
     * 
     */
    public virtual Assets Asset { get; set; }

    public virtual Customers_Contracts CustomerContract { get; set; }
}
