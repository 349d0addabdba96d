/*
 * Holds one flat, mutable record: a long identifier, many non-nullable bool flags, a larger set of
 * nullable int values, a few nullable bool flags and a nullable timestamp. The class has no
 * constructor, methods or validation, so every value is whatever a caller last assigned through a
 * public setter, and no property is tied to any other. A newly created instance has every
 * non-nullable bool false, every int? and bool? null, PermissionsID at 0 and LastUpdated null. The
 * kinds are interleaved rather than grouped, for example ExportPOrders sits among int? properties,
 * so code that picks properties by kind must filter by type, not by position.
 */
using System;

namespace mibetix.shared.ModelsAuthCore
{
    /// <summary>
    /// An instance is a reference type, so assigning it to another variable shares the same object
    /// and a setter called through either reference is seen through both; copy the properties one
    /// by one when an independent set of values is needed.
    /// </summary>
    public class PermissionsMini
    {
        /// <summary>
        /// The only long in the class; it has no initializer, so a fresh instance holds 0, and
        /// nothing here assigns or checks it, so 0 and negative values are stored as given.
        /// </summary>
        public long PermissionsID { get; set; }

        /// <summary>
        /// Every non-nullable bool below is initialised to false, which equals the language default
        /// for bool, so removing these initializers would not change a fresh instance; they only
        /// make the starting value visible beside each flag.
        /// </summary>
        public bool ReOrderLayouts { get; set; } = false;
        public bool ViewSetup { get; set; } = false;
        public bool EditLayouts { get; set; } = false;
        public bool ChangeUsername { get; set; } = false;
        public bool ChangePassword { get; set; } = false;
        public bool ChangeProfileDetails { get; set; } = false;
        public bool AutoSave { get; set; } = false;
        public bool ViewJobPricing { get; set; } = false;
        public bool ReassignJobs { get; set; } = false;
        public bool ViewJobs { get; set; } = false;
        public bool ViewProjects { get; set; } = false;
        public bool ViewAssets { get; set; } = false;
        public bool ViewAssetParts { get; set; } = false;
        public bool ViewSites { get; set; } = false;
        public bool ViewSuppliers { get; set; } = false;
        public bool ViewCustomers { get; set; } = false;
        public bool ViewOrders { get; set; } = false;
        public bool ViewStock { get; set; } = false;
        public bool ViewNotes { get; set; } = false;
        public bool ViewHistory { get; set; } = false;
        public bool ViewDocs { get; set; } = false;
        public bool ViewExpenses { get; set; } = false;

        /// <summary>
        /// ViewCalendar and ViewHome have no Edit, Add, Delete or Export counterpart anywhere in
        /// the class, and ViewReports pairs only with ExportReports, so not every View flag belongs
        /// to a complete group.
        /// </summary>
        public bool ViewContacts { get; set; } = false;
        public bool ViewCalendar { get; set; } = false;
        public bool ViewContracts { get; set; } = false;
        public bool ViewQuotes { get; set; } = false;
        public bool ViewReports { get; set; } = false;
        public bool ViewHome { get; set; } = false;

        /// <summary>
        /// The View, Edit, Add, Delete and Export flags are independent setters: nothing here makes
        /// an Edit flag imply its View flag, so a combination such as ViewJobs false with EditJobs
        /// true can be stored, and any such rule has to be kept by the code that reads them.
        /// </summary>
        public bool EditJobs { get; set; } = false;
        public bool EditProjects { get; set; } = false;
        public bool EditAssets { get; set; } = false;
        public bool EditContracts { get; set; } = false;
        public bool EditAssetParts { get; set; } = false;
        public bool EditSites { get; set; } = false;
        public bool EditSuppliers { get; set; } = false;
        public bool EditCustomers { get; set; } = false;
        public bool EditOrders { get; set; } = false;
        public bool EditStock { get; set; } = false;
        public bool EditContacts { get; set; } = false;
        public bool EditQuotes { get; set; } = false;
        public bool EditExpenses { get; set; } = false;
        public bool EditLists { get; set; } = false;

        /// <summary>
        /// The set of verbs differs by subject: ExportHistory and ExportDocs exist although the
        /// class has no EditHistory or EditDocs, so check each name before assuming a full
        /// five-verb group for a subject.
        /// </summary>
        public bool ExportJobs { get; set; } = false;
        public bool ExportProjects { get; set; } = false;
        public bool ExportContracts { get; set; } = false;
        public bool ExportAssets { get; set; } = false;
        public bool ExportAssetParts { get; set; } = false;
        public bool ExportSites { get; set; } = false;
        public bool ExportSuppliers { get; set; } = false;
        public bool ExportCustomers { get; set; } = false;
        public bool ExportOrders { get; set; } = false;
        public bool ExportStock { get; set; } = false;
        public bool ExportNotes { get; set; } = false;
        public bool ExportHistory { get; set; } = false;
        public bool ExportDocs { get; set; } = false;
        public bool ExportExpenses { get; set; } = false;
        public bool ExportContacts { get; set; } = false;
        public bool ExportQuotes { get; set; } = false;
        public bool ExportReports { get; set; } = false;

        /// <summary>
        /// AddEmailTemplates is the only property that names email templates; it has no View, Edit
        /// or Delete partner in this class.
        /// </summary>
        public bool AddJobs { get; set; } = false;
        public bool AddProjects { get; set; } = false;
        public bool AddAssets { get; set; } = false;
        public bool AddAssetParts { get; set; } = false;
        public bool AddSites { get; set; } = false;
        public bool AddSuppliers { get; set; } = false;
        public bool AddCustomers { get; set; } = false;
        public bool AddOrders { get; set; } = false;
        public bool AddStock { get; set; } = false;
        public bool AddNotes { get; set; } = false;
        public bool AddContracts { get; set; } = false;
        public bool AddHistory { get; set; } = false;
        public bool AddDocs { get; set; } = false;
        public bool AddExpenses { get; set; } = false;
        public bool AddContacts { get; set; } = false;
        public bool AddQuotes { get; set; } = false;
        public bool AddEmailTemplates { get; set; } = false;

        /// <summary>
        /// These Delete flags cover the same subjects as the Add flags above, except email
        /// templates, and they default to false like the rest.
        /// </summary>
        public bool DeleteJobs { get; set; } = false;
        public bool DeleteProjects { get; set; } = false;
        public bool DeleteAssets { get; set; } = false;
        public bool DeleteAssetParts { get; set; } = false;
        public bool DeleteSites { get; set; } = false;
        public bool DeleteContracts { get; set; } = false;
        public bool DeleteSuppliers { get; set; } = false;
        public bool DeleteCustomers { get; set; } = false;
        public bool DeleteOrders { get; set; } = false;
        public bool DeleteStock { get; set; } = false;
        public bool DeleteNotes { get; set; } = false;
        public bool DeleteHistory { get; set; } = false;
        public bool DeleteDocs { get; set; } = false;
        public bool DeleteExpenses { get; set; } = false;
        public bool DeleteContacts { get; set; } = false;
        public bool DeleteQuotes { get; set; } = false;

        /// <summary>
        /// PrintingEnabled and ViewMaps are declared among the notification flags but are separate
        /// setters; each notification flag is likewise independent of ViewNotifications.
        /// </summary>
        public bool ViewNotifications { get; set; } = false;
        public bool ViewJobReturnedNotifications { get; set; } = false;
        public bool ViewJobNeedMoreWorkNotification { get; set; } = false;
        public bool ViewUpcomingServiceDateNotifications { get; set; } = false;
        public bool PrintingEnabled { get; set; } = false;
        public bool ViewMaps { get; set; } = false;

        public bool AssignCustomerSiteGroups { get; set; } = false;

        /// <summary>
        /// The stock-take subject has View, Add, Edit and Delete flags but no Export flag;
        /// TransferStock stands on its own and is not linked to EditStock or to any stock-take
        /// flag.
        /// </summary>
        public bool AddStockTakes { get; set; } = false;
        public bool EditStockTakes { get; set; } = false;
        public bool DeleteStockTakes { get; set; } = false;
        public bool ViewStockTakes { get; set; } = false;
        public bool TransferStock { get; set; } = false;

        public bool ConsolidateJobs { get; set; } = false;

        /// <summary>
        /// AddLists is declared apart from EditLists, and the class has no ViewLists or
        /// DeleteLists, so these two are the whole Lists group.
        /// </summary>
        public bool AddLists { get; set; } = false;

        /// <summary>
        /// The DropBox flags cover View, AddTo and Delete only, with no Edit or Export;
        /// ViewJobCosting is declared between them but is unrelated to them in code.
        /// </summary>
        public bool ViewDropBox { get; set; } = false;
        public bool AddToDropBox { get; set; } = false;
        public bool ViewJobCosting { get; set; } = false;
        public bool DeleteDropBox { get; set; } = false;

        /// <summary>
        /// ViewServiceDates and ExportServiceDates, which complete this subject, are declared
        /// further down as bool? rather than bool, so unlike these three they can also hold null.
        /// </summary>
        public bool EditServiceDates { get; set; } = false;
        public bool DeleteServiceDates { get; set; } = false;
        public bool AddServiceDates { get; set; } = false;
        /// <summary>
        /// ExportPOrders, the fifth flag for this subject, is declared further down among the int?
        /// properties; it is still a non-nullable bool with a false default.
        /// </summary>
        public bool ViewPOrders { get; set; } = false;
        public bool EditPOrders { get; set; } = false;
        public bool DeletePOrders { get; set; } = false;
        public bool AddPOrders { get; set; } = false;

        /// <summary>
        /// No int? property has an initializer, so each one starts as null, which is distinct from
        /// any stored number including 0; a reader using GetValueOrDefault() gets 0 for null and
        /// can no longer tell the two apart. No range check exists, so anything from int.MinValue
        /// to int.MaxValue is stored unchanged.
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
        /// First of three runs of ass-prefixed names; the runs starting at assn2 and assn3 mostly
        /// repeat these names with 2 or 3 appended, but not exactly: asssp here is matched by
        /// assspp2 and assspp3, and asscn2 is declared much later, so map between the runs by each
        /// written name rather than by a suffix rule.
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
        /// ass2new has no matching name in the first or third ass-prefixed runs.
        /// </summary>
        public int? ass2new { get; set; }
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
        /// <summary>
        /// The fti run here and the pc run that follows both end with names built on s, ss and del,
        /// but their other members differ, so the two runs do not line up one to one.
        /// </summary>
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
        /// The tails pn, a1, a2, ct and rg recur after several prefixes (none, b, ass, cust and q);
        /// when a field is added for one prefix, the others are not updated by anything in this
        /// class.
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
        /// mainInvoices, declared much later, extends this group; all four are int? values with a
        /// null default.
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
        /// A non-nullable bool declared among int? properties; it defaults to false like every
        /// other non-nullable flag, whatever its position.
        /// </summary>
        public bool ExportPOrders { get; set; } = false;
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
        /// <summary>
        /// Despite the names, these four hold nullable ints, not text; the same applies to adocurl1
        /// to adocurl4 further down.
        /// </summary>
        public int? dropboxLink1 { get; set; }
        public int? dropboxLink2 { get; set; }
        public int? dropboxLink3 { get; set; }
        public int? dropboxLink4 { get; set; }
        /// <summary>
        /// Invoice and credit-note flags each form a complete View, Edit, Add, Delete and Export
        /// group, all defaulting to false.
        /// </summary>
        public bool ViewInvoices { get; set; } = false;
        public bool EditInvoices { get; set; } = false;
        public bool AddInvoices { get; set; } = false;
        public bool DeleteInvoices { get; set; } = false;
        public bool ExportInvoices { get; set; } = false;
        public bool ViewCreditNotes { get; set; } = false;
        public bool EditCreditNotes { get; set; } = false;
        public bool AddCreditNotes { get; set; } = false;
        public bool DeleteCreditNotes { get; set; } = false;
        public bool ExportCreditNotes { get; set; } = false;
        /// <summary>
        /// The view flag here is named ViewPInvoice while its partners end in PInvoices, so any
        /// lookup that builds names from a pattern has to use this exact spelling.
        /// </summary>
        public bool ViewPInvoice { get; set; } = false;
        public bool EditPInvoices { get; set; } = false;
        public bool AddPInvoices { get; set; } = false;
        public bool DeletePInvoices { get; set; } = false;
        public bool ExportPInvoices { get; set; } = false;
        public int? pcp { get; set; }
        public int? imagecapture { get; set; }
        public int? vArBut { get; set; }
        /// <summary>
        /// These are int? like their neighbours; nothing in the class fixes a unit, range or
        /// ordering between the two values.
        /// </summary>
        public int? starttraveltime { get; set; }
        public int? endtraveltime { get; set; }
        /// <summary>
        /// The spare-slot runs for cust, asset, job and inv share a layout of date 1 to 2, time 1
        /// to 2 and numeric 1 to 4, with bool 1 to 4 added for cust, job and inv; the asset run has
        /// no bool slots but is followed by sparetext1idassete to sparetext4idassete and
        /// assetSpareint1 to assetSpareint3.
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
        /// <summary>
        /// Dropdown slots for cust, asset and job are declared together here, while the four for
        /// inv sit with the other inv spare slots further down.
        /// </summary>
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
        /// These seven flags are bool? with no initializer, so a fresh instance holds null rather
        /// than false; a check written as == true treats null as false, while != false treats it as
        /// true, so readers must pick one deliberately.
        /// </summary>
        public bool? ViewServiceDates { get; set; }
        public bool? ExportServiceDates { get; set; }
        public bool? ViewRequest { get; set; }
        public bool? AddRequest { get; set; }
        public bool? DeleteRequest { get; set; }
        public bool? EditRequest { get; set; }
        public bool? ExportRequest { get; set; }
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
        /// Most names in this q-prefixed run repeat an earlier int? name with a leading q, but not
        /// all earlier names have one here (assn and asssn, for example, do not), and the set of q
        /// names is only partly in the same order as the unprefixed ones.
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
        /// <summary>
        /// The unprefixed name this one follows is declared as _char, so adding or removing a
        /// leading q does not map between the two.
        /// </summary>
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
        /// <summary>
        /// Joins mainJobs, mainCusts and mainAssets declared earlier; like them it is a nullable
        /// int with a null default.
        /// </summary>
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
        /// <summary>
        /// Spare slots for inv follow the same date, time, numeric, bool and dropdown layout as the
        /// cust and job slots, four dropdowns included.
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
        /// Although several of these read like on/off settings, each is an int?, so null, 0, 1 and
        /// any other value are all different stored states.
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
        /// <summary>
        /// Like dropboxLink1 to dropboxLink4, these four are nullable ints, not strings.
        /// </summary>
        public int? adocurl1 { get; set; }
        public int? adocurl2 { get; set; }
        public int? adocurl3 { get; set; }
        public int? adocurl4 { get; set; }
        /// <summary>
        /// The timesheet flags form a complete View, Edit, Add, Delete and Export group, each
        /// defaulting to false.
        /// </summary>
        public bool ViewTimesheet { get; set; } = false;
        public bool EditTimesheet { get; set; } = false;
        public bool AddTimesheet { get; set; } = false;
        public bool DeleteTimesheet { get; set; } = false;
        public bool ExportTimesheet { get; set; } = false;

        /// <summary>
        /// The Calls flags cover Add, Edit, View and Delete with no Export; ViewStaff that follows
        /// has no partners at all.
        /// </summary>
        public bool AddCalls { get; set; } = false;
        public bool EditCalls { get; set; } = false;
        public bool ViewCalls { get; set; } = false;
        public bool DeleteCalls { get; set; } = false;
        public bool ViewStaff { get; set; } = false;
        /// <summary>
        /// The only DateTime in the class; it stays null until assigned, and no setter here touches
        /// it when other properties change, so it holds only what a caller stores. A DateTime keeps
        /// its Kind and nothing here normalises it, so Local, Utc and Unspecified values can all be
        /// stored.
        /// </summary>
        public DateTime? LastUpdated { get; set; } = null;
        public bool ViewDashboards { get; set; } = false;
        /// <summary>
        /// EditNotes completes the Notes subject whose View, Add, Delete and Export flags are
        /// declared earlier, giving it all five verbs.
        /// </summary>
        public bool EditNotes { get; set; } = false;
        /// <summary>
        /// These four flags are separate from ViewJobPricing and ViewJobCosting; setting one has no
        /// effect on any other.
        /// </summary>
        public bool ViewEstimatePricing { get; set; } = false;
        public bool ViewEstimateCost { get; set; } = false;
        public bool ViewInvoicePricing { get; set; } = false;
        public bool ViewInvoiceCost { get; set; } = false;
        /// <summary>
        /// The MyJobs and MyQuotes flags cover View, Add and Delete only, and nothing links them to
        /// ViewJobs, AddJobs, ViewQuotes or the other job and quote flags.
        /// </summary>
        public bool ViewMyJobs { get; set; } = false;
        public bool AddMyJobs { get; set; } = false;
        public bool DeleteMyJobs { get; set; } = false;
        public bool ViewMyQuotes { get; set; } = false;
        public bool AddMyQuotes { get; set; } = false;
        public bool DeleteMyQuotes { get; set; } = false;

    }
}
