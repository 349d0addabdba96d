/*
 * A flat record keyed by a long TSID. For one DateOnly TSD it holds a run of string fields, a
 * matching run of nullable decimals, several flags and two groups of a DateTime with two doubles.
 * Every member besides TSID is nullable, so a new instance holds only defaults.
 */
namespace mibetix.shared.ModelsCore;

public class TSH
{
    public long TSID { get; set; }

    public long? AID { get; set; }

    public DateOnly? TSD { get; set; }

    public string? AT { get; set; }

    public string? AD { get; set; }

    public string? OVT { get; set; }

    public string? CT { get; set; }

    public string? DT { get; set; }

    public string? TT { get; set; }

    public string? BT { get; set; }

    public int? M { get; set; }

    public int? KM { get; set; }

    /// <summary>
    /// T125 through T25 are strings, and each has a decimal partner further down whose name adds C,
    /// from T125C to T25C; the two runs line up one to one.
    /// </summary>
    public string? T125 { get; set; }

    public string? T15 { get; set; }

    public string? T175 { get; set; }

    public string? T2 { get; set; }

    public string? T225 { get; set; }

    public string? T25 { get; set; }

    public long? IAID { get; set; }

    public string? ST { get; set; }

    public string? ET { get; set; }

    /// <summary>
    /// NC through BTC are the decimal run. None has a default, so any sum over them has to allow
    /// for null.
    /// </summary>
    public decimal? NC { get; set; }

    public decimal? OVTC { get; set; }

    public decimal? TTC { get; set; }

    public decimal? CC { get; set; }

    public decimal? MC { get; set; }

    public decimal? KMC { get; set; }

    public decimal? T125C { get; set; }

    public decimal? T15C { get; set; }

    public decimal? T175C { get; set; }

    public decimal? T2C { get; set; }

    public decimal? T225C { get; set; }

    public decimal? T25C { get; set; }

    public decimal? BTC { get; set; }

    public string? DepT { get; set; }

    public bool? Bill { get; set; }

    public string? Notes { get; set; }

    /// <summary>
    /// TST and TET are plain strings like ST and ET, unlike the DateTime fields ArrD and DepD, so
    /// no format is enforced here.
    /// </summary>
    public string? TST { get; set; }

    public string? TET { get; set; }

    public int? CID { get; set; }

    public long? OUJobID { get; set; }

    public Guid? OUserID { get; set; }

    public bool? IA { get; set; }

    public bool? IR { get; set; }

    public bool? IP { get; set; }

    public string? CustomerName { get; set; }

    public string? Sign1 { get; set; }

    public string? Sign2 { get; set; }

    /// <summary>
    /// ArrD, ArrLong and ArrLat form one group and DepD, DepLong and DepLat a second of the same
    /// shape; each member can be null on its own.
    /// </summary>
    public DateTime? ArrD { get; set; }

    public double? ArrLong { get; set; }

    public double? ArrLat { get; set; }

    public DateTime? DepD { get; set; }

    public double? DepLong { get; set; }

    public double? DepLat { get; set; }
}
