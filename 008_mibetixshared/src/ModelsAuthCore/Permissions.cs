/*
 * Stores one set of access grants and per-field settings as plain public properties: a long key, a
 * long run of bool flags named by action and area, a large block of nullable integers with short
 * names, a few nullable bools, a nullable timestamp and a collection of ProfileData. No setter
 * validates or reacts to a value, so every property is independent storage and the class enforces
 * no relation between any two of them. The only computed member, ViewSitesAndContacts, recombines
 * two stored flags on each read. A freshly constructed instance grants nothing: every bool is
 * false, every nullable member is null and ProfileData is an empty list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace mibetix.shared.ModelsAuthCore
{
    /// <summary>
    /// Reference type with public setters on every property except ViewSitesAndContacts, so any
    /// holder of an instance can change any grant and every other holder of that same reference
    /// sees the change at once; copy values explicitly if one profile's settings must change
    /// without touching another's.
    /// </summary>
    public class Permissions
    {
        /// <summary>
        /// The only long-typed member and the only one that pairs the class name with ID; under
        /// Entity Framework naming conventions such a property is picked as the key. Being a
        /// non-nullable long, it reads 0 until a value is assigned.
        /// </summary>
        public long PermissionsID { get; set; }
        /// <summary>
        /// Stored flags start false because bool defaults to false and no initializer is given; any
        /// new flag added the same way also reads false on every newly built instance until code
        /// sets it.
        /// </summary>
        public bool ReOrderLayouts { get; set; }
        public bool ViewSetup { get; set; }
        public bool EditLayouts { get; set; }
        /// <summary>
        /// ChangeUsername, ChangePassword and ChangeProfileDetails are three separate flags;
        /// granting profile-detail changes implies nothing about username or password changes.
        /// </summary>
        public bool ChangeUsername { get; set; }
        public bool ChangePassword { get; set; }
        public bool ChangeProfileDetails { get; set; }
        public bool AutoSave { get; set; }
        public bool ViewJobPricing { get; set; }
        public bool ReassignJobs { get; set; }
        /// <summary>
        /// Each area has separate View, Edit, Add, Delete and Export flags, and none is derived
        /// from another: EditJobs can be true while ViewJobs is false, so a check for one action
        /// must read that action's own flag rather than infer it from a neighbour.
        /// </summary>
        public bool ViewJobs { get; set; }
        public bool ViewProjects { get; set; }
        public bool ViewAssets { get; set; }
        public bool ViewAssetParts { get; set; }
        public bool ViewSites { get; set; }
        public bool ViewSuppliers { get; set; }
        public bool ViewCustomers { get; set; }
        public bool ViewOrders { get; set; }
        public bool ViewStock { get; set; }
        public bool ViewNotes { get; set; }
        public bool ViewHistory { get; set; }
        public bool ViewDocs { get; set; }
        public bool ViewExpenses { get; set; }
        public bool ViewContacts { get; set; }
        /// <summary>
        /// Read-only and computed with no backing field, so it cannot be assigned and never goes
        /// stale: it reflects the current ViewSites and ViewContacts values on every read. To
        /// change its result, set one of those two flags.
        /// </summary>
        public bool ViewSitesAndContacts { 
            get
            {
                // Logical AND with short-circuit: with ViewSites true and ViewContacts true the
                // result is true; with ViewSites true and ViewContacts false, or with ViewSites
                // false, it is false, and in that last case ViewContacts is not even read.
                return this.ViewSites && this.ViewContacts;
            }
        }
        public bool ViewCalendar { get; set; }
        public bool ViewContracts { get; set; }
        public bool ViewQuotes { get; set; }
        public bool ViewReports { get; set; }
        public bool ViewHome { get; set; }
        /// <summary>
        /// Edit grants, one per area. EditLists does not imply AddLists, which is declared further
        /// down as its own grant for adding lists.
        /// </summary>
        public bool EditJobs { get; set; }
        public bool EditProjects { get; set; }
        public bool EditAssets { get; set; }
        public bool EditContracts { get; set; }
        public bool EditAssetParts { get; set; }
        public bool EditSites { get; set; }
        public bool EditSuppliers { get; set; }
        public bool EditCustomers { get; set; }
        public bool EditOrders { get; set; }
        public bool EditStock { get; set; }
        public bool EditContacts { get; set; }
        public bool EditQuotes { get; set; }
        public bool EditExpenses { get; set; }
        public bool EditLists { get; set; }
        /// <summary>
        /// Export grants; ExportHistory, ExportDocs and ExportReports exist even though the Edit
        /// run has no EditHistory, EditDocs or EditReports, and ExportNotes pairs with an EditNotes
        /// that appears only near the end of the class.
        /// </summary>
        public bool ExportJobs { get; set; }
        public bool ExportProjects { get; set; }
        public bool ExportContracts { get; set; }
        public bool ExportAssets { get; set; }
        public bool ExportAssetParts { get; set; }
        public bool ExportSites { get; set; }
        public bool ExportSuppliers { get; set; }
        public bool ExportCustomers { get; set; }
        public bool ExportOrders { get; set; }
        public bool ExportStock { get; set; }
        public bool ExportNotes { get; set; }
        public bool ExportHistory { get; set; }
        public bool ExportDocs { get; set; }
        public bool ExportExpenses { get; set; }
        public bool ExportContacts { get; set; }
        public bool ExportQuotes { get; set; }
        public bool ExportReports { get; set; }
        /// <summary>
        /// Add grants. AddEmailTemplates is the only member in this class that names email
        /// templates, so no View, Edit or Delete flag gates them here.
        /// </summary>
        public bool AddJobs { get; set; }
        public bool AddProjects { get; set; }
        public bool AddAssets { get; set; }
        public bool AddAssetParts { get; set; }
        public bool AddSites { get; set; }
        public bool AddSuppliers { get; set; }
        public bool AddCustomers { get; set; }
        public bool AddOrders { get; set; }
        public bool AddStock { get; set; }
        public bool AddNotes { get; set; }
        public bool AddContracts { get; set; }
        public bool AddHistory { get; set; }
        public bool AddDocs { get; set; }
        public bool AddExpenses { get; set; }
        public bool AddContacts { get; set; }
        public bool AddQuotes { get; set; }
        public bool AddEmailTemplates { get; set; }
        /// <summary>
        /// Delete grants are stored apart from Edit grants, so a profile can delete records it may
        /// not edit, or edit ones it may not delete; a check before removal should read the Delete
        /// flag itself.
        /// </summary>
        public bool DeleteJobs { get; set; }
        public bool DeleteProjects { get; set; }
        public bool DeleteAssets { get; set; }
        public bool DeleteAssetParts { get; set; }
        public bool DeleteSites { get; set; }
        public bool DeleteContracts { get; set; }
        public bool DeleteSuppliers { get; set; }
        public bool DeleteCustomers { get; set; }
        public bool DeleteOrders { get; set; }
        public bool DeleteStock { get; set; }
        public bool DeleteNotes { get; set; }
        public bool DeleteHistory { get; set; }
        public bool DeleteDocs { get; set; }
        public bool DeleteExpenses { get; set; }
        public bool DeleteContacts { get; set; }
        public bool DeleteQuotes { get; set; }
        /// <summary>
        /// ViewNotifications does not gate the three specific notification flags that follow;
        /// unlike ViewSitesAndContacts, no property combines them, so a caller wanting both
        /// conditions must test both.
        /// </summary>
        public bool ViewNotifications { get; set; }
        public bool ViewJobReturnedNotifications { get; set; }
        public bool ViewJobNeedMoreWorkNotification { get; set; }
        public bool ViewUpcomingServiceDateNotifications { get; set; }
        public bool PrintingEnabled { get; set; }
        public bool ViewMaps { get; set; }
        public bool AssignCustomerSiteGroups { get; set; }
        /// <summary>
        /// Stock-take grants are distinct from AddStock, EditStock, DeleteStock and ViewStock
        /// above, and TransferStock is a further separate grant; holding one set implies nothing
        /// about the others.
        /// </summary>
        public bool AddStockTakes { get; set; }
        public bool EditStockTakes { get; set; }
        public bool DeleteStockTakes { get; set; }
        public bool ViewStockTakes { get; set; }
        public bool TransferStock { get; set; }
        public bool ConsolidateJobs { get; set; }
        public bool AddLists { get; set; }
        /// <summary>
        /// ViewDropBox, AddToDropBox and DeleteDropBox have no Edit or Export counterpart, and
        /// ViewJobCosting sitting between them is not tied to them in code.
        /// </summary>
        public bool ViewDropBox { get; set; }
        public bool AddToDropBox { get; set; }
        public bool ViewJobCosting { get; set; }
        public bool DeleteDropBox { get; set; }
        /// <summary>
        /// Edit, Delete and Add for service dates are plain bools, while ViewServiceDates and
        /// ExportServiceDates further down are nullable, so this one area mixes two-state and
        /// three-state grants.
        /// </summary>
        public bool EditServiceDates { get; set; }
        public bool DeleteServiceDates { get; set; }
        public bool AddServiceDates { get; set; }
        /// <summary>
        /// ExportPOrders belongs with these four but is declared later, among the nullable
        /// integers.
        /// </summary>
        public bool ViewPOrders { get; set; }
        public bool EditPOrders { get; set; }
        public bool DeletePOrders { get; set; }
        public bool AddPOrders { get; set; }
        /// <summary>
        /// Start of a block of nullable integers with short names; each defaults to null, accepts
        /// any int including zero and negatives, and has no range or meaning enforced here, so null
        /// is the only value a caller can rely on to mean not set.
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
        /// <summary>
        /// a1 to a4 are four separate properties; nothing here treats them as an array, so code
        /// that handles all of them must name each one.
        /// </summary>
        public int? a1 { get; set; }
        public int? a2 { get; set; }
        public int? a3 { get; set; }
        public int? a4 { get; set; }
        public int? ct { get; set; }
        public int? rg { get; set; }
        public int? pc { get; set; }
        public int? cnm { get; set; }
        public int? t { get; set; }
        public int? e { get; set; }
        public int? vas { get; set; }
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
        /// Named with a leading underscore because char is a reserved C# keyword and cannot be an
        /// identifier without the @ prefix; the matching qchar further down needs no underscore.
        /// </summary>
        public int? _char { get; set; }
        public int? assp { get; set; }
        public int? sf { get; set; }
        public int? s1 { get; set; }
        public int? s2 { get; set; }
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
        /// First of three parallel runs whose names share stems and differ by a trailing 2 or 3,
        /// such as assn, assn2 and assn3. The runs are not uniform, so names must be matched
        /// exactly rather than built by appending a digit: asssp plus 2 gives asssp2, which belongs
        /// to this first run, while the second run uses assspp2.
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
        /// ass2new has no suffix-3 partner, and nothing here links it to the values around it.
        /// </summary>
        public int? ass2new { get; set; }
        /// <summary>
        /// Second run; its asscn2 is declared much further down, after the nullable request flags,
        /// while asscn3 sits inside the third run.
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
        /// Third run; here assd3 precedes asscn3 while the first run has asscn before assd, so
        /// position within a run does not line up member for member across runs.
        /// </summary>
        public int? assn3 { get; set; }
        public int? asssn3 { get; set; }
        public int? assd3 { get; set; }
        public int? asscn3 { get; set; }
        public int? assvn3 { get; set; }
        public int? assvh3 { get; set; }
        public int? asssl3 { get; set; }
        public int? asst3 { get; set; }
        public int? assst3 { get; set; }
        public int? assaa3 { get; set; }
        public int? asspn3 { get; set; }
        public int? assa13 { get; set; }
        public int? assa23 { get; set; }
        public int? asss33 { get; set; }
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
        public int? pcsupid { get; set; }
        public int? pcu { get; set; }
        public int? pcs { get; set; }
        public int? pcss { get; set; }
        public int? pcdel { get; set; }
        /// <summary>
        /// custsp, custsp1 and custsp2 are three distinct members; custsp is not an alias for
        /// custsp1.
        /// </summary>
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
        /// <summary>
        /// mainJobs, mainCusts and mainAssets, together with mainInvoices declared much later, are
        /// the only main-prefixed values; like the rest they are null until set.
        /// </summary>
        public int? mainJobs { get; set; }
        public int? mainCusts { get; set; }
        public int? mainAssets { get; set; }
        public int? vPn1 { get; set; }
        public int? vPn2 { get; set; }
        public int? vArT { get; set; }
        public int? vOvT { get; set; }
        public int? vFws { get; set; }
        public int? vDb { get; set; }
        public int? vCoT { get; set; }
        public int? vDbT { get; set; }
        /// <summary>
        /// The one bool grant in this stretch of nullable integers; it reads false on new instances
        /// like the other plain flags and completes the POrders set declared above.
        /// </summary>
        public bool ExportPOrders { get; set; }
        public int? mt { get; set; }
        public int? kt { get; set; }
        public int? t1_5 { get; set; }
        public int? t1_25 { get; set; }
        public int? t1_75 { get; set; }
        public int? t2_0 { get; set; }
        public int? t2_25 { get; set; }
        public int? t2_5 { get; set; }
        public int? vfwi { get; set; }
        public int? vti { get; set; }
        public int? dropboxLink1 { get; set; }
        public int? dropboxLink2 { get; set; }
        public int? dropboxLink3 { get; set; }
        public int? dropboxLink4 { get; set; }
        /// <summary>
        /// Invoice and credit-note grants follow the same five-action pattern as the earlier areas,
        /// and as there each flag is independent of the others.
        /// </summary>
        public bool ViewInvoices { get; set; }
        public bool EditInvoices { get; set; }
        public bool AddInvoices { get; set; }
        public bool DeleteInvoices { get; set; }
        public bool ExportInvoices { get; set; }
        public bool ViewCreditNotes { get; set; }
        public bool EditCreditNotes { get; set; }
        public bool AddCreditNotes { get; set; }
        public bool DeleteCreditNotes { get; set; }
        public bool ExportCreditNotes { get; set; }
        /// <summary>
        /// Singular ViewPInvoice sits beside plural EditPInvoices, AddPInvoices, DeletePInvoices
        /// and ExportPInvoices; a reference to ViewPInvoices does not compile, so use the exact
        /// name.
        /// </summary>
        public bool ViewPInvoice { get; set; }
        public bool EditPInvoices { get; set; }
        public bool AddPInvoices { get; set; }
        public bool DeletePInvoices { get; set; }
        public bool ExportPInvoices { get; set; }
        public int? pcp { get; set; }
        public int? imagecapture { get; set; }
        public int? vArBut { get; set; }
        public int? starttraveltime { get; set; }
        public int? endtraveltime { get; set; }
        /// <summary>
        /// Spare-field settings are grouped by the suffixes divcust, divasset, divjob and later
        /// divinv, with numbered date, time, numeric, bool and dropdown entries; numbering restarts
        /// at 1 in each group, so sparedate1divcust and sparedate1divjob are unrelated values.
        /// </summary>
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
        public int? sparetext1idassete { get; set; }
        public int? sparetext2idassete { get; set; }
        public int? sparetext3idassete { get; set; }
        public int? sparetext4idassete { get; set; }
        public int? assetSpareint1 { get; set; }
        public int? assetSpareint2 { get; set; }
        public int? assetSpareint3 { get; set; }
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
        /// <summary>
        /// Unlike the earlier grants these are bool?, so they have three states and start as null
        /// rather than false. A test such as if (ViewRequest) does not compile, and callers must
        /// choose how null counts: ViewRequest == true treats null as not granted, while
        /// ViewRequest != false treats it as granted.
        /// </summary>
        public bool? ViewServiceDates { get; set; }
        public bool? ExportServiceDates { get; set; }
        public bool? ViewRequest { get; set; }
        public bool? AddRequest { get; set; }
        public bool? DeleteRequest { get; set; }
        public bool? EditRequest { get; set; }
        public bool? ExportRequest { get; set; }
        /// <summary>
        /// Second-run counterpart of asscn, declared here rather than with the other suffix-2
        /// values; it is stored independently of asscn and asscn3.
        /// </summary>
        public int? asscn2 { get; set; }
        public int? tDate { get; set; }
        public int? tsST { get; set; }
        public int? tsET { get; set; }
        public int? jed { get; set; }
        public int? jet { get; set; }
        public int? vdoc { get; set; }
        public int? vou { get; set; }
        public int? estDurDiv { get; set; }
        public int? vDepT { get; set; }
        public int? jischarg { get; set; }
        public int? vts { get; set; }
        public int? vpfi { get; set; }
        /// <summary>
        /// Start of a q-prefixed run that reuses many stems from the unprefixed values above, for
        /// example qjd beside jd and qjst beside jst. The two sets are independent, nothing here
        /// copies one into the other, and not every stem has a q form, since qa1 and qa2 exist but
        /// qa3 and qa4 do not.
        /// </summary>
        public int? qjd { get; set; }
        public int? qjst { get; set; }
        public int? qjed { get; set; }
        public int? qjet { get; set; }
        public int? qestDurDiv { get; set; }
        public int? qd { get; set; }
        public int? qtt { get; set; }
        public int? qbt { get; set; }
        public int? qs { get; set; }
        public int? qjds { get; set; }
        public int? qjt { get; set; }
        public int? qjs { get; set; }
        public int? qja { get; set; }
        public int? qst { get; set; }
        public int? qpn { get; set; }
        public int? qa1 { get; set; }
        public int? qa2 { get; set; }
        public int? qct { get; set; }
        public int? qrg { get; set; }
        public int? qpc { get; set; }
        public int? qcnm { get; set; }
        public int? qt { get; set; }
        public int? qe { get; set; }
        public int? qvas { get; set; }
        public int? qvpc { get; set; }
        public int? qvti { get; set; }
        public int? qvfwi { get; set; }
        public int? qcf { get; set; }
        public int? qvdoc { get; set; }
        public int? qvou { get; set; }
        public int? qba { get; set; }
        public int? qbcst { get; set; }
        public int? qbpn { get; set; }
        public int? qassp { get; set; }
        public int? qapac { get; set; }
        public int? qmt { get; set; }
        public int? qkt { get; set; }
        public int? qt1_25 { get; set; }
        public int? qt1_5 { get; set; }
        public int? qdropboxLink1 { get; set; }
        public int? qdropboxLink2 { get; set; }
        public int? qimagecapture { get; set; }
        public int? qsparedate1divjob { get; set; }
        public int? qsparedate2divjob { get; set; }
        public int? qsparetime1divjob { get; set; }
        public int? qsparetime2divjob { get; set; }
        public int? qsparebool1divjob { get; set; }
        public int? qsparebool2divjob { get; set; }
        public int? qsparebool3divjob { get; set; }
        public int? qsparebool4divjob { get; set; }
        public int? qsparedropdown1divjob { get; set; }
        public int? qsparedropdown2divjob { get; set; }
        public int? qba1 { get; set; }
        public int? qba2 { get; set; }
        public int? qbct { get; set; }
        public int? qbrg { get; set; }
        public int? qbpc { get; set; }
        public int? qbcn { get; set; }
        public int? qbe { get; set; }
        public int? qsf { get; set; }
        public int? qs1 { get; set; }
        public int? qs2 { get; set; }
        public int? qs3 { get; set; }
        public int? qs4 { get; set; }
        public int? qajr { get; set; }
        public int? qsign1 { get; set; }
        public int? qsign2 { get; set; }
        public int? qasr { get; set; }
        public int? qjcan { get; set; }
        public int? qaexa { get; set; }
        public int? qcna { get; set; }
        public int? qvPn1 { get; set; }
        public int? qvPn2 { get; set; }
        public int? qvArT { get; set; }
        public int? qvDepT { get; set; }
        public int? qvOvT { get; set; }
        public int? qvFws { get; set; }
        public int? qvDbT { get; set; }
        public int? qaeooi { get; set; }
        public int? qchar { get; set; }
        public int? qt1_75 { get; set; }
        public int? qt2_0 { get; set; }
        public int? qt2_25 { get; set; }
        public int? qt2_5 { get; set; }
        public int? qdropboxLink3 { get; set; }
        public int? qdropboxLink4 { get; set; }
        public int? qtsST { get; set; }
        public int? qtsET { get; set; }
        public int? qtDate { get; set; }
        public int? qsparenumeric1divjob { get; set; }
        public int? qsparenumeric2divjob { get; set; }
        public int? qsparenumeric3divjob { get; set; }
        public int? qsparenumeric4divjob { get; set; }
        public int? qsparedropdown3divjob { get; set; }
        public int? qsparedropdown4divjob { get; set; }
        public int? qvts { get; set; }
        public int? qvpfi { get; set; }
        public int? qjischarg { get; set; }
        public int? qvDb { get; set; }
        public int? qbtl { get; set; }
        public int? jcn { get; set; }
        public int? jsn { get; set; }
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
        public int? is1 { get; set; }
        public int? is2 { get; set; }
        public int? is3 { get; set; }
        public int? is4 { get; set; }
        public int? is5 { get; set; }
        public int? sparedate1divinv { get; set; }
        public int? sparedate2divinv { get; set; }
        public int? sparetime1divinv { get; set; }
        public int? sparetime2divinv { get; set; }
        public int? sparenumeric1divinv { get; set; }
        public int? sparenumeric2divinv { get; set; }
        public int? sparenumeric3divinv { get; set; }
        public int? sparenumeric4divinv { get; set; }
        public int? sparebool1divinv { get; set; }
        public int? sparebool2divinv { get; set; }
        public int? sparebool3divinv { get; set; }
        public int? sparebool4divinv { get; set; }
        public int? sparedropdown1divinv { get; set; }
        public int? sparedropdown2divinv { get; set; }
        public int? sparedropdown3divinv { get; set; }
        public int? sparedropdown4divinv { get; set; }
        public int? invn { get; set; }
        public int? invh { get; set; }
        public int? tshBill { get; set; }
        public int? i { get; set; }
        public int? tshSgn1 { get; set; }
        public int? tshSgn2 { get; set; }
        public int? trST { get; set; }
        public int? trET { get; set; }
        public int? tshNotes { get; set; }
        public int? payProject { get; set; }
        public int? setArrival { get; set; }
        public int? setDepT { get; set; }
        /// <summary>
        /// CalcTrTime through UseCurrCustLoc are named like actions but are stored values only;
        /// nothing in this class runs a calculation or reads a location.
        /// </summary>
        public int? CalcTrTime { get; set; }
        public int? SetStartTr { get; set; }
        public int? SetEndTr { get; set; }
        public int? CalcNormal { get; set; }
        public int? CalcNormBrk { get; set; }
        public int? UseCurrJobLoc { get; set; }
        public int? UseCurrAssetLoc { get; set; }
        public int? UseCurrCustLoc { get; set; }
        public int? isComp { get; set; }
        public int? jati { get; set; }
        public int? jafs { get; set; }
        public int? aicap { get; set; }
        public int? adocurl1 { get; set; }
        public int? adocurl2 { get; set; }
        public int? adocurl3 { get; set; }
        public int? adocurl4 { get; set; }
        /// <summary>
        /// ViewTimesheet, EditTimesheet, AddTimesheet, DeleteTimesheet and ExportTimesheet are
        /// separate from the plural AddTimesheets, EditTimesheets, ViewTimesheets and
        /// DeleteTimesheets below; setting one form leaves the other unchanged, so a check must
        /// read the same form the setting was saved to.
        /// </summary>
        public bool ViewTimesheet { get; set; }
        public bool EditTimesheet { get; set; }
        public bool AddTimesheet { get; set; }
        public bool DeleteTimesheet { get; set; }
        public bool ExportTimesheet { get; set; }
        public bool EditNotes { get; set; }
        /// <summary>
        /// Call grants have View, Add, Edit and Delete flags but no Export flag in this class.
        /// </summary>
        public bool AddCalls { get; set; }
        public bool EditCalls { get; set; }
        public bool ViewCalls { get; set; }
        public bool DeleteCalls { get; set; }
        public bool AddTimesheets { get; set; }
        public bool EditTimesheets { get; set; }
        public bool ViewTimesheets { get; set; }
        public bool DeleteTimesheets { get; set; }
        /// <summary>
        /// Quote-request grants are separate from both the Quotes flags and the nullable Request
        /// flags above; none is derived from another.
        /// </summary>
        public bool AddQuoteReq { get; set; }
        public bool EditQuoteReq { get; set; }
        public bool ViewQuoteReq { get; set; }
        public bool DeleteQuoteReq { get; set; }
        public bool ViewStaff { get; set; }
        /// <summary>
        /// Nullable timestamp that nothing in this class sets or reads; it stays null until
        /// assigned. DateTime comparison uses ticks and ignores Kind, so values written as local
        /// time and as UTC can compare wrongly unless writers agree on one.
        /// </summary>
        public DateTime? LastUpdated { get; set; }
        public bool ViewDashboards { get; set; }
        /// <summary>
        /// Pricing and cost visibility are split: ViewEstimatePricing and ViewEstimateCost, like
        /// ViewInvoicePricing and ViewInvoiceCost, are independent, and ViewJobPricing and
        /// ViewJobCosting above are separate again.
        /// </summary>
        public bool ViewEstimatePricing { get; set; }
        public bool ViewEstimateCost { get; set; }
        public bool ViewInvoicePricing { get; set; }
        public bool ViewInvoiceCost { get; set; }
        /// <summary>
        /// MyJobs and MyQuotes grants are separate from ViewJobs, AddJobs, DeleteJobs and the
        /// Quotes flags; nothing here makes the My form a subset of the general one or the reverse.
        /// </summary>
        public bool ViewMyJobs { get; set; }
        public bool AddMyJobs { get; set; }
        public bool DeleteMyJobs { get; set; }
        public bool ViewMyQuotes { get; set; }
        public bool AddMyQuotes { get; set; }
        public bool DeleteMyQuotes { get; set; }
        /// <summary>
        /// Initialized to an empty List so a new instance can be enumerated or added to without a
        /// null check; the public setter still allows replacing it, including with null. Declared
        /// virtual so a subclass, such as a lazy-loading proxy if Entity Framework maps this class,
        /// can override the getter.
        /// </summary>
        public virtual ICollection<ProfileData> ProfileData { get; set; } = new List<ProfileData>();
        /// <summary>
        /// Explicit public parameterless constructor with an empty body; property initializers,
        /// including the ProfileData list, still run before it. Declaring it keeps parameterless
        /// construction available, which would otherwise disappear if another constructor were
        /// added.
        /// </summary>
        public Permissions() { }
    }
}
