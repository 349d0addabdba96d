/*
 * Two sets of default permission flags, one per class, set as property initializers on any
 * instance created with new. In OfficeTemplate, every flag whose name begins with Export is false
 * and every other flag is true. PlannerTemplate grants viewing and adding broadly, but switches
 * off most delete, invoice, timesheet, stock-take and My* flags, and allows a few exports. The
 * classes declare no shared base type, so code that copies one into the other must match
 * properties by name. The Request flags are bool? in both classes; the rest are plain bool.
 */
namespace mibetix.shared.PermissionTemplates {
    /// <summary>
    /// The broadest default set. Apart from the Export* flags, nothing is switched off, so a new
    /// instance allows every view, add, edit and delete listed below.
    /// </summary>
    public class OfficeTemplate {

        /// <summary>
        /// EditLayouts sits outside the View/Add/Edit/Delete/Export pattern. It is on here but off
        /// in PlannerTemplate.
        /// </summary>
        public bool EditLayouts { get; set; } = true;

        public bool ViewJobPricing { get; set; } = true;

        public bool ViewJobs { get; set; } = true;
        /// <summary>
        /// The My* job flags are separate from ViewJobs, AddJobs and DeleteJobs. Setting one group
        /// leaves the other unchanged.
        /// </summary>
        public bool ViewMyJobs { get; set; } = true;
        public bool AddMyJobs { get; set; } = true;
        public bool DeleteMyJobs { get; set; } = true;

        /// <summary>
        /// The My* quote flags mirror the My* job flags and are likewise independent of the general
        /// quote flags.
        /// </summary>
        public bool ViewMyQuotes { get; set; } = true;
        public bool AddMyQuotes { get; set; } = true;
        public bool DeleteMyQuotes { get; set; } = true;

        public bool ViewProjects { get; set; } = true;
        public bool ViewAssets { get; set; } = true;
        public bool ViewAssetParts { get; set; } = true;
        public bool ViewSites { get; set; } = true;
        public bool ViewSuppliers { get; set; } = true;
        public bool ViewCustomers { get; set; } = true;
        public bool ViewOrders { get; set; } = true;
        public bool ViewStock { get; set; } = true;
        public bool ViewNotes { get; set; } = true;
        public bool ViewHistory { get; set; } = true;

        public bool ViewDocs { get; set; } = true;

        public bool ViewExpenses { get; set; } = true;
        public bool ViewContacts { get; set; } = true;


        public bool ViewCalendar { get; set; } = true;

        public bool ViewContracts { get; set; } = true;
        public bool ViewQuotes { get; set; } = true;
        public bool ViewReports { get; set; } = true;
        public bool ViewHome { get; set; } = true;
        public bool EditJobs { get; set; } = true;

        public bool EditProjects { get; set; } = true;
        public bool EditAssets { get; set; } = true;
        public bool EditContracts { get; set; } = true;
        public bool EditAssetParts { get; set; } = true;
        public bool EditSites { get; set; } = true;
        public bool EditSuppliers { get; set; } = true;
        public bool EditCustomers { get; set; } = true;
        public bool EditOrders { get; set; } = true;
        public bool EditStock { get; set; } = true;
        public bool EditContacts { get; set; } = true;
        public bool EditQuotes { get; set; } = true;
        public bool EditExpenses { get; set; } = true;

        /// <summary>
        /// EditLists and AddLists are separate flags, and this class has no ViewLists or
        /// DeleteLists flag.
        /// </summary>
        public bool EditLists { get; set; } = true;

        public bool AddJobs { get; set; } = true;

        public bool AddProjects { get; set; } = true;

        public bool AddAssets { get; set; } = true;
        public bool AddAssetParts { get; set; } = true;
        public bool AddSites { get; set; } = true;
        public bool AddSuppliers { get; set; } = true;
        public bool AddCustomers { get; set; } = true;
        public bool AddOrders { get; set; } = true;
        public bool AddStock { get; set; } = true;
        public bool AddNotes { get; set; } = true;
        public bool AddContracts { get; set; } = true;
        public bool AddHistory { get; set; } = true;
        public bool AddDocs { get; set; } = true;
        public bool AddExpenses { get; set; } = true;
        public bool AddContacts { get; set; } = true;
        public bool AddQuotes { get; set; } = true;
        public bool AddEmailTemplates { get; set; } = true;

        public bool DeleteJobs { get; set; } = true;

        public bool DeleteProjects { get; set; } = true;
        public bool DeleteAssets { get; set; } = true;
        public bool DeleteAssetParts { get; set; } = true;
        public bool DeleteSites { get; set; } = true;
        public bool DeleteContracts { get; set; } = true;
        public bool DeleteSuppliers { get; set; } = true;
        public bool DeleteCustomers { get; set; } = true;
        public bool DeleteOrders { get; set; } = true;
        public bool DeleteStock { get; set; } = true;
        public bool DeleteNotes { get; set; } = true;
        public bool DeleteHistory { get; set; } = true;
        public bool DeleteDocs { get; set; } = true;
        public bool DeleteExpenses { get; set; } = true;
        public bool DeleteContacts { get; set; } = true;
        public bool DeleteQuotes { get; set; } = true;

        /// <summary>
        /// Stock takes have their own four flags, distinct from the Stock flags above.
        /// </summary>
        public bool AddStockTakes { get; set; } = true;
        public bool EditStockTakes { get; set; } = true;
        public bool DeleteStockTakes { get; set; } = true;
        public bool ViewStockTakes { get; set; } = true;

        public bool AddLists { get; set; } = true;
        /// <summary>
        /// ViewJobCosting is separate from ViewJobPricing near the top, so one can be granted
        /// without the other.
        /// </summary>
        public bool ViewJobCosting { get; set; } = true;

        /// <summary>
        /// Exports are off by default in this class. Each must be switched on individually; no flag
        /// here implies another.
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
        /// The POrders flags are separate from the Orders flags, so allowing one does not allow the
        /// other.
        /// </summary>
        public bool ViewPOrders { get; set; } = true;
        public bool EditPOrders { get; set; } = true;
        public bool DeletePOrders { get; set; } = true;
        public bool AddPOrders { get; set; } = true;

        public bool ViewInvoices { get; set; } = true;
        public bool EditInvoices { get; set; } = true;
        public bool AddInvoices { get; set; } = true;
        public bool DeleteInvoices { get; set; } = true;
        public bool ExportInvoices { get; set; } = false;

        public bool ViewCreditNotes { get; set; } = true;
        public bool EditCreditNotes { get; set; } = true;
        public bool AddCreditNotes { get; set; } = true;
        public bool DeleteCreditNotes { get; set; } = true;
        public bool ExportCreditNotes { get; set; } = false;


        /// <summary>
        /// The view flag is named ViewPInvoice while its siblings use PInvoices. Code that reads
        /// these by name must use each spelling as it stands.
        /// </summary>
        public bool ViewPInvoice { get; set; } = true;
        public bool EditPInvoices { get; set; } = true;
        public bool AddPInvoices { get; set; } = true;
        public bool DeletePInvoices { get; set; } = true;
        public bool ExportPInvoices { get; set; } = false;

        /// <summary>
        /// These five flags are bool?, so they can also hold null. Readers have to decide what null
        /// means, since it is neither true nor false. The defaults here are non-null.
        /// </summary>
        public bool? ViewRequest { get; set; } = true;
        public bool? AddRequest { get; set; } = true;
        public bool? DeleteRequest { get; set; } = true;
        public bool? EditRequest { get; set; } = true;
        public bool? ExportRequest { get; set; } = false;

        /// <summary>
        /// Timesheet and Timesheets are two separate groups of flags. Changing one group leaves the
        /// other unchanged.
        /// </summary>
        public bool ViewTimesheet { get; set; } = true;
        public bool EditTimesheet { get; set; } = true;
        public bool AddTimesheet { get; set; } = true;
        public bool DeleteTimesheet { get; set; } = true;
        public bool ExportTimesheet { get; set; } = false;

        public bool EditNotes { get; set; } = true;
        public bool AddCalls { get; set; } = true;
        public bool EditCalls { get; set; } = true;
        public bool ViewCalls { get; set; } = true;
        public bool DeleteCalls { get; set; } = true;

        public bool AddTimesheets { get; set; } = true;
        public bool EditTimesheets { get; set; } = true;
        public bool ViewTimesheets { get; set; } = true;
        public bool DeleteTimesheets { get; set; } = true;

        public bool AddQuoteReq { get; set; } = true;
        public bool EditQuoteReq { get; set; } = true;
        public bool ViewQuoteReq { get; set; } = true;
        public bool DeleteQuoteReq { get; set; } = true;

        /// <summary>
        /// Finer-grained view flags for staff, dashboards, and the pricing and cost sides of
        /// estimates and invoices. Pricing and cost can be granted separately.
        /// </summary>
        public bool ViewStaff { get; set; } = true;
        public bool ViewDashboards { get; set; } = true;
        public bool ViewEstimatePricing { get; set; } = true;
        public bool ViewEstimateCost { get; set; } = true;
        public bool ViewInvoicePricing { get; set; } = true;
        public bool ViewInvoiceCost { get; set; } = true;
    }

    /// <summary>
    /// A narrower default set. Its flags appear in a different order from OfficeTemplate, so
    /// compare the two classes by name, not by position.
    /// </summary>
    public class PlannerTemplate {

        /// <summary>
        /// Off here, although it is on in OfficeTemplate.
        /// </summary>
        public bool EditLayouts { get; set; } = false;
        public bool ViewJobPricing { get; set; } = true;
        public bool ViewJobs { get; set; } = true;
        /// <summary>
        /// The My* job and quote flags start off, while the general ViewJobs and AddJobs start on.
        /// </summary>
        public bool ViewMyJobs { get; set; } = false;
        public bool AddMyJobs { get; set; } = false;
        public bool DeleteMyJobs { get; set; } = false;

        public bool ViewMyQuotes { get; set; } = false;
        public bool AddMyQuotes { get; set; } = false;
        public bool DeleteMyQuotes { get; set; } = false;

        public bool ViewProjects { get; set; } = true;
        public bool ViewAssets { get; set; } = true;
        public bool ViewAssetParts { get; set; } = true;
        public bool ViewSites { get; set; } = true;
        public bool ViewSuppliers { get; set; } = true;
        public bool ViewCustomers { get; set; } = true;
        public bool ViewOrders { get; set; } = true;
        public bool ViewStock { get; set; } = true;
        public bool ViewNotes { get; set; } = true;
        public bool ViewHistory { get; set; } = true;

        public bool ViewDocs { get; set; } = true;

        public bool ViewExpenses { get; set; } = true;
        public bool ViewContacts { get; set; } = true;


        public bool ViewCalendar { get; set; } = true;

        public bool ViewContracts { get; set; } = true;
        public bool ViewQuotes { get; set; } = true;
        /// <summary>
        /// Reports cannot be viewed by default, and ExportReports below is also false.
        /// </summary>
        public bool ViewReports { get; set; } = false;
        public bool ViewHome { get; set; } = true;
        public bool EditJobs { get; set; } = true;

        public bool EditProjects { get; set; } = true;
        public bool EditAssets { get; set; } = true;
        /// <summary>
        /// In this Edit block, contracts, orders, stock and expenses start off, while the other
        /// edits start on.
        /// </summary>
        public bool EditContracts { get; set; } = false;
        public bool EditAssetParts { get; set; } = true;
        public bool EditSites { get; set; } = true;
        public bool EditSuppliers { get; set; } = true;
        public bool EditCustomers { get; set; } = true;
        public bool EditOrders { get; set; } = false;
        public bool EditStock { get; set; } = false;
        public bool EditContacts { get; set; } = true;
        public bool EditQuotes { get; set; } = true;
        public bool EditExpenses { get; set; } = false;

        public bool EditLists { get; set; } = true;

        public bool AddJobs { get; set; } = true;

        public bool AddProjects { get; set; } = true;

        public bool AddAssets { get; set; } = true;
        public bool AddAssetParts { get; set; } = true;
        public bool AddSites { get; set; } = true;
        public bool AddSuppliers { get; set; } = true;
        public bool AddCustomers { get; set; } = true;
        /// <summary>
        /// AddOrders and AddStock are on while EditOrders and EditStock are off. A new instance
        /// therefore allows adding these records but not editing them.
        /// </summary>
        public bool AddOrders { get; set; } = true;
        public bool AddStock { get; set; } = true;
        public bool AddNotes { get; set; } = true;
        public bool AddHistory { get; set; } = true;
        public bool AddDocs { get; set; } = true;
        public bool AddExpenses { get; set; } = true;
        public bool AddContacts { get; set; } = true;
        public bool AddQuotes { get; set; } = true;

        /// <summary>
        /// Jobs, projects, notes and docs can be deleted by default. The Delete flags for assets
        /// through quotes, further down, start off.
        /// </summary>
        public bool DeleteJobs { get; set; } = true;

        public bool DeleteProjects { get; set; } = true;
        public bool DeleteNotes { get; set; } = true;
        public bool DeleteDocs { get; set; } = true;

        /// <summary>
        /// Purchase orders are fully granted here, including delete. Sales orders differ: their
        /// delete flag starts off.
        /// </summary>
        public bool ViewPOrders { get; set; } = true;
        public bool EditPOrders { get; set; } = true;
        public bool DeletePOrders { get; set; } = true;
        public bool AddPOrders { get; set; } = true;
        public bool? ViewRequest { get; set; } = true;
        public bool? AddRequest { get; set; } = true;
        public bool? DeleteRequest { get; set; } = true;
        public bool? EditRequest { get; set; } = true;
        /// <summary>
        /// ExportRequest starts true here but is false in OfficeTemplate.
        /// </summary>
        public bool? ExportRequest { get; set; } = true;

        public bool EditNotes { get; set; } = true;
        public bool AddCalls { get; set; } = true;
        public bool EditCalls { get; set; } = true;
        public bool ViewCalls { get; set; } = true;

        /// <summary>
        /// The QuoteReq flags are separate from both the Quotes and the MyQuotes flags.
        /// </summary>
        public bool AddQuoteReq { get; set; } = true;
        public bool EditQuoteReq { get; set; } = true;
        public bool ViewQuoteReq { get; set; } = true;
        public bool DeleteQuoteReq { get; set; } = true;

        public bool ViewStaff { get; set; } = true;
        public bool ViewEstimatePricing { get; set; } = true;

        /// <summary>
        /// Apart from ExportRequest, jobs and projects are the only exports that start on in this
        /// class.
        /// </summary>
        public bool ExportJobs { get; set; } = true;
        public bool ExportProjects { get; set; } = true;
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
        /// Creating contracts and email templates is off by default here.
        /// </summary>
        public bool AddContracts { get; set; } = false;

        public bool AddEmailTemplates { get; set; } = false;

        public bool DeleteAssets { get; set; } = false;
        public bool DeleteAssetParts { get; set; } = false;
        public bool DeleteSites { get; set; } = false;
        public bool DeleteContracts { get; set; } = false;
        public bool DeleteSuppliers { get; set; } = false;
        public bool DeleteCustomers { get; set; } = false;
        public bool DeleteOrders { get; set; } = false;
        public bool DeleteStock { get; set; } = false;
        public bool DeleteHistory { get; set; } = false;
        public bool DeleteExpenses { get; set; } = false;
        public bool DeleteContacts { get; set; } = false;
        public bool DeleteQuotes { get; set; } = false;

        /// <summary>
        /// All four stock-take flags start off, including viewing.
        /// </summary>
        public bool AddStockTakes { get; set; } = false;
        public bool EditStockTakes { get; set; } = false;
        public bool DeleteStockTakes { get; set; } = false;
        public bool ViewStockTakes { get; set; } = false;

        public bool AddLists { get; set; } = false;

        /// <summary>
        /// Job costing is hidden by default here, even though ViewJobPricing is on.
        /// </summary>
        public bool ViewJobCosting { get; set; } = false;

        //Invoice
        public bool ViewInvoices { get; set; } = false;
        /// <summary>
        /// Sales invoices, credit notes and purchase invoices all start off, including viewing.
        /// </summary>
        public bool EditInvoices { get; set; } = false;
        public bool AddInvoices { get; set; } = false;
        public bool DeleteInvoices { get; set; } = false;
        public bool ExportInvoices { get; set; } = false;

        public bool ViewCreditNotes { get; set; } = false;
        public bool EditCreditNotes { get; set; } = false;
        public bool AddCreditNotes { get; set; } = false;
        public bool DeleteCreditNotes { get; set; } = false;
        public bool ExportCreditNotes { get; set; } = false;

        public bool ViewPInvoice { get; set; } = false;
        public bool EditPInvoices { get; set; } = false;
        public bool AddPInvoices { get; set; } = false;
        public bool DeletePInvoices { get; set; } = false;
        public bool ExportPInvoices { get; set; } = false;

        //Timesheet
        public bool ViewTimesheet { get; set; } = false;
        /// <summary>
        /// Both timesheet groups start off. So do dashboards and the estimate-cost, invoice-pricing
        /// and invoice-cost views below.
        /// </summary>
        public bool EditTimesheet { get; set; } = false;
        public bool AddTimesheet { get; set; } = false;
        public bool DeleteTimesheet { get; set; } = false;
        public bool ExportTimesheet { get; set; } = false;

        /// <summary>
        /// DeleteCalls is off, while adding, editing and viewing calls are on.
        /// </summary>
        public bool DeleteCalls { get; set; } = false;

        public bool AddTimesheets { get; set; } = false;
        public bool EditTimesheets { get; set; } = false;
        public bool ViewTimesheets { get; set; } = false;
        public bool DeleteTimesheets { get; set; } = false;
        public bool ViewDashboards { get; set; } = false;
        public bool ViewEstimateCost { get; set; } = false;
        public bool ViewInvoicePricing { get; set; } = false;
        public bool ViewInvoiceCost { get; set; } = false;
    }
}
