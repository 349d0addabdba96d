/*
 * Defines UIF, a plain mutable data holder. It has one Guid, two non-nullable whole numbers (pcid
 * and ProfileID), some strings, and several hundred nullable bool, int, long, decimal, double and
 * DateTime auto-properties. There is no constructor, method, validation or computed member, so
 * values get in only when outside code sets them, in any order. No member reads another, so groups
 * that look related, such as a flag next to a frequency, stay in step only if the code filling
 * them keeps them so. Unset nullable members stay null, which keeps "not given" apart from false
 * or 0.
 */
namespace mibetix.shared.ModelsAuthCore;

/// <summary>
/// A new instance holds the default of each member's type: null for every nullable member and every
/// string, 0 for pcid and ProfileID. Nothing here rejects or corrects a value, so a consumer that
/// needs a member present must check for null itself.
/// </summary>
public class UIF
{
    /// <summary>
    /// Non-nullable Guid, so it is never null and a consumer can't tell "not set" from an assigned
    /// value by a null check.
    /// </summary>
    public Guid uid { get; set; }
    public string un { get; set; }
    public string fn { get; set; }
    public string sn { get; set; }
    /// <summary>
    /// A non-nullable long, unlike TeamID and CountryID further down, so an instance that never has
    /// it assigned holds 0 rather than null.
    /// </summary>
    public long pcid { get; set; }
    public string ccat { get; set; }
    /// <summary>
    /// First of the three-state nullable bools: true, false and null are three distinct values, so
    /// code testing these must handle null separately, e.g. by comparing to true rather than
    /// treating null as false.
    /// </summary>
    public bool? va { get; set; }
    public bool? ea { get; set; }
    public bool? vc { get; set; }
    public bool? ec { get; set; }
    public bool? aj { get; set; }
    public bool? aa { get; set; }
    public bool? vs { get; set; }
    /// <summary>
    /// Start of a long run of nullable ints. An int? that was never set is null, and 0 is a real
    /// value distinct from it.
    /// </summary>
    public int? jd { get; set; }
    public int? jst { get; set; }
    public int? d { get; set; }
    public int? tt { get; set; }
    public int? bt { get; set; }
    public int? s { get; set; }
    public int? jds { get; set; }
    public int? jt { get; set; }
    public int? js { get; set; }
    public int? ja { get; set; }
    public int? st { get; set; }
    public int? pn { get; set; }
    public int? a1 { get; set; }
    public int? a2 { get; set; }
    public int? a3 { get; set; }
    public int? a4 { get; set; }
    public int? ct { get; set; }
    public int? rg { get; set; }
    public int? cnm { get; set; }
    public int? pc { get; set; }
    public int? t { get; set; }
    public int? e { get; set; }
    public int? vpc { get; set; }
    public int? cf { get; set; }
    public int? ba { get; set; }
    public int? bcst { get; set; }
    public int? bpn { get; set; }
    public int? ba1 { get; set; }
    public int? ba2 { get; set; }
    public int? ba3 { get; set; }
    public int? ba4 { get; set; }
    public int? bct { get; set; }
    public int? brg { get; set; }
    public int? bpc { get; set; }
    public int? bcn { get; set; }
    public int? btl { get; set; }
    public int? be { get; set; }
    /// <summary>
    /// The bare word char is a reserved C# keyword and can't name a property without the @ prefix,
    /// so this one carries a leading underscore. Code or mappings that match members by name must
    /// use _char.
    /// </summary>
    public int? _char { get; set; }
    public int? assp { get; set; }
    public int? sf { get; set; }
    public int? s2 { get; set; }
    public int? s1 { get; set; }
    public int? s3 { get; set; }
    public int? s4 { get; set; }
    public int? ajr { get; set; }
    public int? sign1 { get; set; }
    public int? sign2 { get; set; }
    public int? asr { get; set; }
    public int? jcan { get; set; }
    public int? aexa { get; set; }
    public int? cna { get; set; }
    /// <summary>
    /// First of three sets of ass-prefixed members. The second set adds suffix 2 and the third
    /// suffix 3 to each name, so assa12 reads as assa1 plus suffix 2 and asss43 as asss4 plus
    /// suffix 3.
    /// </summary>
    public int? assn { get; set; }
    public int? asssn { get; set; }
    public int? asscn { get; set; }
    public int? assd { get; set; }
    public int? assvn { get; set; }
    public int? assvh { get; set; }
    public int? asssl { get; set; }
    public int? asst { get; set; }
    public int? assst { get; set; }
    public int? assaa { get; set; }
    public int? asspn { get; set; }
    public int? assa1 { get; set; }
    public int? assa2 { get; set; }
    public int? asss3 { get; set; }
    public int? asss4 { get; set; }
    public int? assct { get; set; }
    public int? assrg { get; set; }
    public int? asspc { get; set; }
    public int? assdims { get; set; }
    public int? assspec { get; set; }
    public int? asssp { get; set; }
    public int? asssp1 { get; set; }
    public int? asssp2 { get; set; }
    public int? asssp3 { get; set; }
    public int? asssp4 { get; set; }
    /// <summary>
    /// ass2new sits between the first and second sets and has no counterpart with suffix 3.
    /// </summary>
    public int? ass2new { get; set; }
    /// <summary>
    /// This set is not an exact copy of the first: it has no asscn2, and asssp is matched by
    /// assspp2. Appending 2 to each first-set name therefore does not reach every member here.
    /// </summary>
    public int? assn2 { get; set; }
    public int? asssn2 { get; set; }
    public int? assd2 { get; set; }
    public int? assvn2 { get; set; }
    public int? assvh2 { get; set; }
    public int? asssl2 { get; set; }
    public int? asst2 { get; set; }
    public int? assst2 { get; set; }
    public int? assaa2 { get; set; }
    public int? asspn2 { get; set; }
    public int? assa12 { get; set; }
    public int? assa22 { get; set; }
    public int? asss32 { get; set; }
    public int? asss42 { get; set; }
    public int? assct2 { get; set; }
    public int? assrg2 { get; set; }
    public int? asspc2 { get; set; }
    public int? assdims2 { get; set; }
    public int? assspec2 { get; set; }
    public int? assspp2 { get; set; }
    public int? asssp12 { get; set; }
    public int? asssp22 { get; set; }
    public int? asssp32 { get; set; }
    public int? asssp42 { get; set; }
    /// <summary>
    /// The third set has asscn3, which the second set lacks, uses assspp3 where the first set has
    /// asssp, and lists some members in a different order than the other two sets.
    /// </summary>
    public int? assn3 { get; set; }
    public int? asssn3 { get; set; }
    public int? assd3 { get; set; }
    public int? asscn3 { get; set; }
    public int? assvh3 { get; set; }
    public int? assvn3 { get; set; }
    public int? asssl3 { get; set; }
    public int? assst3 { get; set; }
    public int? asst3 { get; set; }
    public int? assaa3 { get; set; }
    public int? asspn3 { get; set; }
    public int? assa13 { get; set; }
    public int? asss33 { get; set; }
    public int? assa23 { get; set; }
    public int? asss43 { get; set; }
    public int? assct3 { get; set; }
    public int? assrg3 { get; set; }
    public int? asspc3 { get; set; }
    public int? assdims3 { get; set; }
    public int? assspec3 { get; set; }
    public int? assspp3 { get; set; }
    public int? asssp13 { get; set; }
    public int? asssp23 { get; set; }
    public int? asssp33 { get; set; }
    public int? asssp43 { get; set; }
    public int? apac { get; set; }
    public int? aeooi { get; set; }
    public int? ftid { get; set; }
    public int? ftic { get; set; }
    public int? ftiq { get; set; }
    public int? ftie { get; set; }
    public int? ftia { get; set; }
    public int? ftis { get; set; }
    public int? ftiss { get; set; }
    public int? ftidel { get; set; }
    public int? pcd { get; set; }
    public int? pcif { get; set; }
    public int? pcq { get; set; }
    public int? pcu { get; set; }
    public int? pcsupid { get; set; }
    public int? pcs { get; set; }
    public int? pcdel { get; set; }
    public int? pcss { get; set; }
    public int? custcb { get; set; }
    public int? custcl { get; set; }
    public int? custcj { get; set; }
    public int? custva { get; set; }
    public int? custba { get; set; }
    public int? custpn { get; set; }
    public int? custa1 { get; set; }
    public int? custa2 { get; set; }
    public int? custa3 { get; set; }
    public int? custa4 { get; set; }
    public int? custct { get; set; }
    public int? custrg { get; set; }
    public int? custcd { get; set; }
    public int? custph { get; set; }
    public int? custfax { get; set; }
    public int? custem { get; set; }
    public int? custws { get; set; }
    public int? custocd { get; set; }
    public int? custoph { get; set; }
    public int? custof { get; set; }
    public int? custoe { get; set; }
    public int? custsp { get; set; }
    public int? custsp1 { get; set; }
    public int? custsp2 { get; set; }
    public int? mainJobs { get; set; }
    public int? mainCusts { get; set; }
    public int? mainAssets { get; set; }
    public int? vas { get; set; }
    public int? vPn1 { get; set; }
    public int? vPn2 { get; set; }
    public int? vArT { get; set; }
    public int? vOvT { get; set; }
    public int? vFws { get; set; }
    public int? vDb { get; set; }
    public int? vCoT { get; set; }
    public int? vDbT { get; set; }
    public int? DtsM { get; set; }
    public bool? iojs { get; set; }
    public decimal? cc { get; set; }
    public decimal? tc { get; set; }
    public decimal? nc { get; set; }
    public decimal? oc { get; set; }
    public int? tor { get; set; }
    public bool? ajs { get; set; }
    public int? PDtsM { get; set; }
    public bool? mae { get; set; }
    public bool? mtdi { get; set; }
    public bool? IsTeamLeader { get; set; }
    /// <summary>
    /// A nullable long, so null is distinct from 0. It is independent of IsTeamLeader; nothing here
    /// requires one to be set when the other is.
    /// </summary>
    public long? TeamID { get; set; }
    public bool? ReassignJobs { get; set; }
    public bool? ViewJobPricing { get; set; }
    public bool? ViewJobCosting { get; set; }
    /// <summary>
    /// Non-nullable, unlike almost every member around it. It holds 0 until assigned and can't
    /// express "not given".
    /// </summary>
    public int ProfileID { get; set; }
    public int? mt { get; set; }
    public int? kt { get; set; }
    /// <summary>
    /// These six members use the same underscore-separated suffixes as ChargeRate1_25 through
    /// ChargeRate2_5 below, but they are int? rather than decimal? and are listed in a different
    /// order, starting with 1_5 before 1_25.
    /// </summary>
    public int? t1_5 { get; set; }
    public int? t1_25 { get; set; }
    public int? t1_75 { get; set; }
    public int? t2_0 { get; set; }
    public int? t2_25 { get; set; }
    public int? t2_5 { get; set; }
    /// <summary>
    /// A double? whose unit is not fixed here, and no range is enforced, so zero or negative values
    /// can be stored.
    /// </summary>
    public double? GPSFrequency { get; set; }
    /// <summary>
    /// Start and end are separate nullable DateTime values. Nothing here requires both to be set or
    /// the start to come before the end, and the DateTime Kind is whatever the assigning code
    /// supplies.
    /// </summary>
    public DateTime? GPSTrackingStartTime { get; set; }
    public DateTime? GPSTrackingEndTime { get; set; }
    /// <summary>
    /// A free string. The format that lists the days is decided by the code that writes and reads
    /// it.
    /// </summary>
    public string GPSTrackingDays { get; set; }
    public int? vfwi { get; set; }
    public int? vti { get; set; }
    public int? DefaultFilterJobsAssets { get; set; }
    /// <summary>
    /// Despite the link in their names, these four members are typed int?, not string.
    /// </summary>
    public int? dropboxLink1 { get; set; }
    public int? dropboxLink2 { get; set; }
    public int? dropboxLink3 { get; set; }
    public int? dropboxLink4 { get; set; }
    public bool? MobileEditTasks { get; set; }
    public bool? MobileViewTasks { get; set; }
    public bool? MobileEditExpenses { get; set; }
    public bool? MobileViewExpenses { get; set; }
    public int? pcp { get; set; }
    public bool? IsFileSyncEnabled { get; set; }
    public bool? IsAutoDownload { get; set; }
    public bool? IsFormRequired { get; set; }
    public bool? MobileViewUserForms { get; set; }
    public int? imagecapture { get; set; }
    public bool? forceGPS { get; set; }
    public string ServiceLink { get; set; }
    public string ServiceLinkCompany { get; set; }
    /// <summary>
    /// The frequency and the enabled flag below are separate members. A frequency can be set while
    /// the flag is false or null, and the reverse.
    /// </summary>
    public int? AutoSaveOnMobileFrequency { get; set; }
    public bool? IsAutoSaveOnMobileEnabled { get; set; }
    public bool? Job_UseSiteMailPhone { get; set; }
    public bool? Job_UseCustomerMailPhone { get; set; }
    /// <summary>
    /// No range check: 0 or a negative count is accepted as stored.
    /// </summary>
    public int? MaxCountOfJobsOnMobile { get; set; }
    public int? vArBut { get; set; }
    
    /// <summary>
    /// The spare members from here are all int? even where the name says date, time, bool or
    /// dropdown. The stored value is a whole number, not a DateTime or bool.
    /// </summary>
    public int? starttraveltime { get; set; }
    public int? endtraveltime { get; set; }
    public int? sparedate1divcust { get; set; }
    public int? sparedate2divcust { get; set; }
    public int? sparetime1divcust { get; set; }
    public int? sparetime2divcust { get; set; }
    public int? sparenumeric1divcust { get; set; }
    public int? sparenumeric2divcust { get; set; }
    public int? sparenumeric3divcust { get; set; }
    public int? sparenumeric4divcust { get; set; }
    public int? sparebool1divcust { get; set; }
    public int? sparebool2divcust { get; set; }
    public int? sparebool3divcust { get; set; }
    public int? sparebool4divcust { get; set; }
    /// <summary>
    /// The asset group has date, time and numeric members but no sparebool members, unlike the
    /// customer and job groups above and below.
    /// </summary>
    public int? sparedate1divasset { get; set; }
    public int? sparedate2divasset { get; set; }
    public int? sparetime1divasset { get; set; }
    public int? sparetime2divasset { get; set; }
    public int? sparenumeric1divasset { get; set; }
    public int? sparenumeric2divasset { get; set; }
    public int? sparenumeric3divasset { get; set; }
    public int? sparenumeric4divasset { get; set; }
    public int? sparedate1divjob { get; set; }
    public int? sparedate2divjob { get; set; }
    public int? sparetime1divjob { get; set; }
    public int? sparetime2divjob { get; set; }
    public int? sparenumeric1divjob { get; set; }
    public int? sparenumeric2divjob { get; set; }
    public int? sparenumeric3divjob { get; set; }
    public int? sparenumeric4divjob { get; set; }
    public int? sparebool1divjob { get; set; }
    public int? sparebool2divjob { get; set; }
    public int? sparebool3divjob { get; set; }
    public int? sparebool4divjob { get; set; }
    public bool? Job_UseSiteContactAddress { get; set; }
    public bool? Job_UseCustContactAddress { get; set; }
    /// <summary>
    /// Three numbered int members. The sparetext members that follow run from 4 down to 1 and are
    /// also int?.
    /// </summary>
    public int? assetSpareint1 { get; set; }
    public int? assetSpareint2 { get; set; }
    public int? assetSpareint3 { get; set; }
    public int? sparetext4idassete { get; set; }
    public int? sparetext3idassete { get; set; }
    public int? sparetext2idassete { get; set; }
    public int? sparetext1idassete { get; set; }
    public int? sparedropdown1divcust { get; set; }
    public int? sparedropdown2divcust { get; set; }
    public int? sparedropdown3divcust { get; set; }
    public int? sparedropdown4divcust { get; set; }
    public int? sparedropdown1divasset { get; set; }
    public int? sparedropdown2divasset { get; set; }
    public int? sparedropdown3divasset { get; set; }
    public int? sparedropdown4divasset { get; set; }
    public int? sparedropdown1divjob { get; set; }
    public int? sparedropdown2divjob { get; set; }
    public int? sparedropdown3divjob { get; set; }
    public int? sparedropdown4divjob { get; set; }
    public int? tDate { get; set; }
    public int? tsST { get; set; }
    public int? tsET { get; set; }
    public bool? IsTi { get; set; }
    /// <summary>
    /// UChr, CPrJid and CSfJid are plain strings with no format enforced here.
    /// </summary>
    public string UChr { get; set; }
    public int? jed { get; set; }
    public int? jet { get; set; }
    public string CPrJid { get; set; }
    public string CSfJid { get; set; }
    public int? vdoc { get; set; }
    public int? CTC { get; set; }
    public bool? IsPaidForGPS { get; set; }
    public bool? IsFreemium { get; set; }
    public int? vou { get; set; }
    public long? CountryID { get; set; }
    public int? estDurDiv { get; set; }
    public int? vDepT { get; set; }
    public int? vpfi { get; set; }
    public int? vts { get; set; }
    public int? jischarg { get; set; }
    public int? DefaultChargingRates { get; set; }
    /// <summary>
    /// The charge values are decimal?, which avoids binary rounding on amounts. A null rate is
    /// distinct from a rate of 0.
    /// </summary>
    public decimal? MilesCharge { get; set; }
    public decimal? KmCharge { get; set; }
    public decimal? ChargeRate1_25 { get; set; }
    public decimal? ChargeRate1_5 { get; set; }
    public decimal? ChargeRate1_75 { get; set; }
    public decimal? ChargeRate2_0 { get; set; }
    public decimal? ChargeRate2_25 { get; set; }
    public decimal? ChargeRate2_5 { get; set; }
    public decimal? BreakChargeRate { get; set; }
    public bool? MobileViewQuotes { get; set; }
    public bool? MobileEditQuotes { get; set; }
    public bool? MobileAddQuotes { get; set; }
    public int? DefaultJobTypeID { get; set; }
    /// <summary>
    /// Four groups of three strings follow (job, customer, asset, timesheet). Each may be null
    /// independently.
    /// </summary>
    public string MobJobColName1 { get; set; }
    public string MobJobColName2 { get; set; }
    public string MobJobColName3 { get; set; }
    public string MobCustColName1 { get; set; }
    public string MobCustColName2 { get; set; }
    public string MobCustColName3 { get; set; }
    public string MobAssetColName1 { get; set; }
    public string MobAssetColName2 { get; set; }
    public string MobAssetColName3 { get; set; }
    public string MobTshColName1 { get; set; }
    public string MobTshColName2 { get; set; }
    public string MobTshColName3 { get; set; }
    public bool? ww { get; set; }
    public int? jcn { get; set; }
    public int? jsn { get; set; }
    public bool? dns { get; set; }
    public bool? olut { get; set; }
    public int? mainInvoices { get; set; }
    public int? cnip { get; set; }
    public int? invoiceDateDiv { get; set; }
    public int? invTakenBy { get; set; }
    public int? invPayTerm { get; set; }
    public int? invMess { get; set; }
    public int? taxt { get; set; }
    public int? tpr { get; set; }
    public int? apaid { get; set; }
    public int? aout { get; set; }
    public int? compInvoice { get; set; }
    public int? vii { get; set; }
    public int? irp { get; set; }
    public int? is2 { get; set; }
    public int? is1 { get; set; }
    public int? is3 { get; set; }
    public int? is4 { get; set; }
    public int? is5 { get; set; }
    /// <summary>
    /// The invoice spare group has the same kinds as the customer and job groups, with four
    /// sparebool and four sparedropdown members. They are declared out of numeric order and
    /// interleaved with invh and invn.
    /// </summary>
    public int? sparedate1divinv { get; set; }
    public int? sparedate2divinv { get; set; }
    public int? sparetime1divinv { get; set; }
    public int? sparetime2divinv { get; set; }
    public int? sparenumeric1divinv { get; set; }
    public int? sparenumeric2divinv { get; set; }
    public int? sparenumeric3divinv { get; set; }
    public int? sparenumeric4divinv { get; set; }
    public int? sparebool1divinv { get; set; }
    public int? sparedropdown1divinv { get; set; }
    public int? sparebool4divinv { get; set; }
    public int? sparebool3divinv { get; set; }
    public int? sparebool2divinv { get; set; }
    public int? sparedropdown2divinv { get; set; }
    public int? invh { get; set; }
    public int? invn { get; set; }
    public int? sparedropdown4divinv { get; set; }
    public int? sparedropdown3divinv { get; set; }
    /// <summary>
    /// Future and past day counts are separate int? values with no sign or upper bound check. A
    /// consumer using them as a date window must deal with null and negative numbers itself.
    /// </summary>
    public int? FutureDaysOfInvoicesForMobile { get; set; }
    public int? PastDaysOfInvoicesForMobile { get; set; }
    public int? tshBill { get; set; }
    public bool? HoursBillable { get; set; }
    public bool? MobileViewInvoices { get; set; }
    public bool? MobileEditInvoices { get; set; }
    public bool? MobileAddInvoices { get; set; }
    public bool? EnableCustomerPayments { get; set; }
    /// <summary>
    /// Same pattern as the invoice day counts: two independent nullable ints, unchecked, next to
    /// the EnableCustomerPayments flag, which nothing here ties them to.
    /// </summary>
    public int? CustomerPaymentsPastDays { get; set; }
    public int? CustomerPaymentsFutureDays { get; set; }
    public int? i { get; set; }
    public int? tshSgn1 { get; set; }
    public int? tshSgn2 { get; set; }
    public int? trET { get; set; }
    public int? trST { get; set; }
    public int? tshNotes { get; set; }
    public int? payProject { get; set; }
    public bool? MobileViewPayments { get; set; }
    public bool? MobileAddPayments { get; set; }
    public int? setArrival { get; set; }
    public int? setDepT { get; set; }
    public int? SetStartTr { get; set; }
    public int? CalcTrTime { get; set; }
    public int? SetEndTr { get; set; }
    public int? CalcNormal { get; set; }
    public int? CalcNormBrk { get; set; }
    public int? fft { get; set; }
    public int? pft { get; set; }
    public bool? MobileViewTimesheets { get; set; }
    public int? UseCurrJobLoc { get; set; }
    public int? UseCurrAssetLoc { get; set; }
    public int? UseCurrCustLoc { get; set; }
    public int? isComp { get; set; }
    public int? jati { get; set; }
    public int? jafs { get; set; }
    public int? aicap { get; set; }
    /// <summary>
    /// The last four members, numbered 1 to 4, are int? like the dropbox members, despite the url
    /// in their names.
    /// </summary>
    public int? adocurl1 { get; set; }
    public int? adocurl2 { get; set; }
    public int? adocurl3 { get; set; }
    public int? adocurl4 { get; set; }
}
