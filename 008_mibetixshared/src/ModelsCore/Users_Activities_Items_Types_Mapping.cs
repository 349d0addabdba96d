/*
 * Links one profile Guid to one activity item type and stores per-profile nullable decimal
 * charges, each paired with an optional Stock row. A charge field, its StockID field and its Stock
 * navigation share a name stem, such as TravelCharge, TravelChargeStockID and TravelChargeStock.
 */
namespace mibetix.shared.ModelsCore;

public class Users_Activities_Items_Types_Mapping
{
    public long UsersActivityItemTypeID { get; set; }

    public int ActivityItemTypeID { get; set; }

    public Guid ProfileID { get; set; }

    /// <summary>
    /// Each charge is nullable, so an unset rate is null rather than zero, and callers must choose
    /// how to treat it.
    /// </summary>
    public decimal? CalloutCharge { get; set; }

    public decimal? NormalLabourCharge { get; set; }

    public decimal? OutOfHoursLabourCharge { get; set; }

    public decimal? TravelCharge { get; set; }

    public decimal? MilesCharge { get; set; }

    public decimal? KmCharge { get; set; }

    public decimal? ChargeRate1_25 { get; set; }

    public decimal? ChargeRate1_5 { get; set; }

    public decimal? ChargeRate1_75 { get; set; }

    public decimal? ChargeRate2_0 { get; set; }

    public decimal? ChargeRate2_25 { get; set; }

    public decimal? ChargeRate2_5 { get; set; }

    public decimal? BreakChargeRate { get; set; }

    /// <summary>
    /// Each StockID is a nullable foreign key read together with the Stock navigation of matching
    /// name further down. Null means no stock row is linked for that charge.
    /// </summary>
    public long? NormalLabourChargeStockID { get; set; }

    public long? TravelChargeStockID { get; set; }

    public long? OutOfHoursLabourChargeStockID { get; set; }

    public long? CalloutChargeStockID { get; set; }

    public long? MilesChargeStockID { get; set; }

    public long? KmChargeStockID { get; set; }

    public long? Charge1_25StockID { get; set; }

    public long? Charge1_5StockID { get; set; }

    public long? Charge1_75StockID { get; set; }

    public long? Charge2_0StockID { get; set; }

    public long? Charge2_25StockID { get; set; }

    public long? Charge2_5StockID { get; set; }

    public long? BreakChargeStockID { get; set; }

    /// <summary>
    /// Required: it is initialized to null!, so it must be loaded or set before use, matching the
    /// non-nullable ActivityItemTypeID.
    /// </summary>
    public virtual Activities_Items_Types ActivityItemType { get; set; } = null!;

    public virtual Stock? BreakChargeStock { get; set; }

    public virtual Stock? CalloutChargeStock { get; set; }

    public virtual Stock? Charge1_25Stock { get; set; }

    public virtual Stock? Charge1_5Stock { get; set; }

    public virtual Stock? Charge1_75Stock { get; set; }

    public virtual Stock? Charge2_0Stock { get; set; }

    public virtual Stock? Charge2_25Stock { get; set; }

    public virtual Stock? Charge2_5Stock { get; set; }

    public virtual Stock? KmChargeStock { get; set; }

    public virtual Stock? MilesChargeStock { get; set; }

    public virtual Stock? NormalLabourChargeStock { get; set; }

    public virtual Stock? OutOfHoursLabourChargeStock { get; set; }

    public virtual Stock? TravelChargeStock { get; set; }
}
