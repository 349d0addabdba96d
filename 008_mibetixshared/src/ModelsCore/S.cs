/*
 * A plain data holder with seventeen auto-properties and no logic. i and t are non-nullable
 * numbers that default to zero. The rest are strings or nullable values that stay null until they
 * are set.
 */
namespace mibetix.shared.ModelsCore;

public class S
{
    public long i { get; set; }
    public string c { get; set; }
    public string n { get; set; }
    public bool? a { get; set; }
    public string d { get; set; }
    public string q { get; set; }
    public decimal? o { get; set; }
    public decimal? pr { get; set; }
    public bool? DisallowMobile { get; set; }
    public string Barcode { get; set; }
    public long? dstPrId { get; set; }
    public string stPrs { get; set; }
    public int? tcid { get; set; }
    public int t { get; set; }
    public decimal? AvCost { get; set; }
    public int? scid { get; set; }
    public string scn { get; set; }
}
