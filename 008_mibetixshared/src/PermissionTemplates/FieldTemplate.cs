/*
 * Defines a data-only template of access switches, one boolean per action (view, edit, add,
 * delete, export) on a kind of record, with no methods or checks of its own. A new instance starts
 * with every export flag off, along with most view, add and delete flags. Notes, docs, expenses,
 * calls, pricing, the My jobs and quotes flags, and editing of most core records start on. Code
 * that reads a template sees these defaults until properties are set, so the initializers decide
 * what an unset template allows.
 */
namespace mibetix.shared.PermissionTemplates
{
    /// <summary>
    /// With no constructor declared, the class gets an implicit public parameterless one, and every
    /// property has a public getter and setter, so object initializers and serializers can build
    /// and fill it directly.
    /// </summary>
    public class FieldTemplate
    {
        /// <summary>
        /// Flags from here through ViewInvoiceCost have no initializer and start false, so each one
        /// grants nothing until a caller sets it to true.
        /// </summary>
        public bool EditLayouts { get; set; }
        public bool ViewJobs { get; set; }
        public bool ViewProjects { get; set; }
        public bool ViewAssets { get; set; }
        public bool ViewSites { get; set; }
        public bool ViewSuppliers { get; set; }
        public bool ViewCustomers { get; set; }
        public bool ViewOrders { get; set; }
        public bool ViewStock { get; set; }
        public bool ViewHistory { get; set; }
        public bool ViewContacts { get; set; }
        public bool ViewCalendar { get; set; }
        public bool ViewContracts { get; set; }
        public bool ViewQuotes { get; set; }
        public bool ViewReports { get; set; }
        public bool EditContracts { get; set; }
        public bool EditStock { get; set; }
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
        public bool AddJobs { get; set; }
        public bool AddProjects { get; set; }
        public bool AddAssets { get; set; }
        public bool AddAssetParts { get; set; }
        public bool AddSites { get; set; }
        public bool AddSuppliers { get; set; }
        public bool AddCustomers { get; set; }
        public bool AddOrders { get; set; }
        public bool AddStock { get; set; }
        public bool AddContracts { get; set; }
        public bool AddContacts { get; set; }
        public bool AddQuotes { get; set; }
        public bool AddEmailTemplates { get; set; }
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
        public bool DeleteHistory { get; set; }
        public bool DeleteExpenses { get; set; }
        public bool DeleteContacts { get; set; }
        public bool DeleteQuotes { get; set; }
        public bool AddStockTakes { get; set; }
        public bool EditStockTakes { get; set; }
        public bool DeleteStockTakes { get; set; }
        public bool ViewStockTakes { get; set; }
        public bool AddLists { get; set; }
        public bool ViewJobCosting { get; set; }
        public bool ViewPOrders { get; set; }
        public bool EditPOrders { get; set; }
        public bool DeletePOrders { get; set; }
        public bool AddPOrders { get; set; }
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
        public bool ViewPInvoice { get; set; }
        public bool EditPInvoices { get; set; }
        public bool AddPInvoices { get; set; }
        public bool DeletePInvoices { get; set; }
        public bool ExportPInvoices { get; set; }
        /// <summary>
        /// These singular Timesheet flags are separate properties from the plural ViewTimesheets,
        /// EditTimesheets, AddTimesheets and DeleteTimesheets below; each keeps its own value, so
        /// setting one form leaves the other at its default of false.
        /// </summary>
        public bool ViewTimesheet { get; set; }
        public bool EditTimesheet { get; set; }
        public bool AddTimesheet { get; set; }
        public bool DeleteTimesheet { get; set; }
        public bool ExportTimesheet { get; set; }
        /// <summary>
        /// DeleteCalls starts false while AddCalls, EditCalls and ViewCalls further down start
        /// true, so a fresh template lets calls be viewed, added and edited but not deleted.
        /// </summary>
        public bool DeleteCalls { get; set; }
        public bool AddTimesheets { get; set; }
        public bool EditTimesheets { get; set; }
        public bool ViewTimesheets { get; set; }
        public bool DeleteTimesheets { get; set; }
        public bool AddQuoteReq { get; set; }
        public bool EditQuoteReq { get; set; }
        public bool ViewQuoteReq { get; set; }
        public bool DeleteQuoteReq { get; set; }
        public bool ViewStaff { get; set; }
        public bool ViewDashboards { get; set; }
        public bool ViewEstimateCost { get; set; }
        public bool ViewInvoiceCost { get; set; }
        /// <summary>
        /// From here down to DeleteDocs every flag starts true, so a fresh template grants these
        /// actions unless a caller clears them; changing one of these initializers changes what
        /// every unset template allows.
        /// </summary>
        public bool ViewJobPricing { get; set; } = true;
        public bool ViewMyJobs { get; set; } = true;
        public bool AddMyJobs { get; set; } = true;
        public bool DeleteMyJobs { get; set; } = true;
        public bool ViewMyQuotes { get; set; } = true;
        public bool AddMyQuotes { get; set; } = true;
        public bool DeleteMyQuotes { get; set; } = true;
        public bool ViewAssetParts { get; set; } = true;
        public bool ViewNotes { get; set; } = true;
        public bool ViewDocs { get; set; } = true;
        public bool ViewExpenses { get; set; } = true;
        public bool ViewHome { get; set; } = true;
        public bool EditJobs { get; set; } = true;
        public bool EditProjects { get; set; } = true;
        public bool EditAssets { get; set; } = true;
        public bool EditAssetParts { get; set; } = true;
        public bool EditSites { get; set; } = true;
        public bool EditSuppliers { get; set; } = true;
        public bool EditCustomers { get; set; } = true;
        public bool EditOrders { get; set; } = true;
        public bool EditContacts { get; set; } = true;
        public bool EditQuotes { get; set; } = true;
        public bool EditExpenses { get; set; } = true;
        public bool EditLists { get; set; } = true;
        public bool AddNotes { get; set; } = true;
        public bool AddHistory { get; set; } = true;
        public bool AddDocs { get; set; } = true;
        public bool AddExpenses { get; set; } = true;
        public bool DeleteNotes { get; set; } = true;
        public bool DeleteDocs { get; set; } = true;
        /// <summary>
        /// The five Request flags are nullable: they start false but can also hold null, so code
        /// reading them has to handle a third state; GetValueOrDefault() maps null to false.
        /// </summary>
        public bool? ViewRequest { get; set; } = false;
        public bool? AddRequest { get; set; } = false;
        public bool? DeleteRequest { get; set; } = false;
        public bool? EditRequest { get; set; } = false;
        public bool? ExportRequest { get; set; } = false;
        /// <summary>
        /// The remaining flags are plain bool again and start true, matching AddNotes and
        /// DeleteNotes above for notes and giving calls their on-by-default view, add and edit.
        /// </summary>
        public bool EditNotes { get; set; } = true;
        public bool AddCalls { get; set; } = true;
        public bool EditCalls { get; set; } = true;
        public bool ViewCalls { get; set; } = true;
        /// <summary>
        /// ViewEstimatePricing and ViewInvoicePricing start true while ViewEstimateCost and
        /// ViewInvoiceCost start false, so a fresh template shows pricing figures but hides cost
        /// figures.
        /// </summary>
        public bool ViewEstimatePricing { get; set; } = true;
        public bool ViewInvoicePricing { get; set; } = true;
    }
}
