/*
 * Holds one row that ties a hierarchy definition to a single record of another kind, such as an
 * asset, customer, invoice, stock item, team or warehouse. Apart from CompanyHierarchyLookupID,
 * every key is nullable, so a row can fill in only the keys that apply and leave the rest null.
 * Most keys have a virtual navigation property of the matching entity type. The class holds no
 * logic of its own.
 */
using System;

namespace mibetix.shared.ModelsCore
{
    public class HierarchyCompanyLookup
    {
        /// <summary>
        /// Unlike every other key in the class, this one cannot be null, so each row always carries
        /// a value for it.
        /// </summary>
        public Int64 CompanyHierarchyLookupID { get; set; }

        /// <summary>
        /// Nullable, so a row can exist without a hierarchy definition;
        /// HierarchyDefinitions.HierarchyCompanyLookup is the collection on the other side of this
        /// link.
        /// </summary>
        public Nullable<int> CompanyHierarchyDefinitionsID { get; set; }

        /// <summary>
        /// Key types vary: Int64 here, int for customer, contact, department and others, and Guid
        /// for AssetID and FormID. A new key should use the same type as the key of the entity it
        /// points at.
        /// </summary>
        public Nullable<Int64> ActivityID { get; set; }
        public Nullable<Int64> ActivityItemID { get; set; }

        public Nullable<int> ActivityStatusID { get; set; }

        public Nullable<int> ActivityTypeID { get; set; }

        public Nullable<Guid> AssetID { get; set; }

        public Nullable<int> AssetSubTypeID { get; set; }

        public Nullable<int> AssetTypeID { get; set; }

        public Nullable<Int64> BinID { get; set; }
        public Nullable<Int64> ContractID { get; set; }
        public Nullable<Int64> CreditNoteID { get; set; }
        public Nullable<int> CustomerID { get; set; }
        /// <summary>
        /// Navigations for the keys above sit in this block, while those for the keys further down
        /// come after them, so an ID and its object are not always next to each other.
        /// </summary>
        public virtual Assets Asset { get; set; }
        public virtual Assets_SubTypes AssetSubType { get; set; }
        public virtual Assets_Types AssetType { get; set; }
        public virtual WarehouseBins Bin { get; set; }
        public virtual HierarchyDefinitions CompanyHierarchyDefinitions { get; set; }
        /// <summary>
        /// Contact is typed Customers_Contacts and ContactMethod is typed DefaultContactMethods,
        /// matching ContactID and ContactMethodID further down.
        /// </summary>
        public virtual Customers_Contacts Contact { get; set; }
        public virtual DefaultContactMethods ContactMethod { get; set; }
        public virtual Contracts Contract { get; set; }
        public virtual Credit_Notes CreditNote { get; set; }
        public virtual Customers Customer { get; set; }
        public virtual Departments Department { get; set; }
        public virtual Documents Document { get; set; }
        public virtual Expenses Expense { get; set; }
        public virtual FaultCodes FaultCode { get; set; }
        public virtual CustomFormDetails Form { get; set; }
        public virtual PurchaseOrders_GRN GRN { get; set; }
        public virtual Groups Group { get; set; }
        /// <summary>
        /// InvoiceNavigation is typed Sales_Invoices, while Invoice further down is typed
        /// Purchase_Invoices. There is one InvoiceID and one PurchaseInvoiceID, so check which
        /// navigation each key feeds before changing either.
        /// </summary>
        public virtual Sales_Invoices InvoiceNavigation { get; set; }
        public virtual LeadSource LeadSource { get; set; }
        public virtual LeadStatus LeadStatus { get; set; }
        public virtual NominalCodes NominalCode { get; set; }
        public virtual Orders Order { get; set; }
        public virtual Payment_Types PaymentType { get; set; }
        public virtual PotentialStatus PotentialStatus { get; set; }

        public Nullable<int> ContactID { get; set; }

        public Nullable<int> DepartmentID { get; set; }

        public Nullable<Int64> DocumentID { get; set; }

        public Nullable<Int64> ExpenseID { get; set; }

        public Nullable<int> FaultCodeID { get; set; }

        public Nullable<Guid> FormID { get; set; }

        public Nullable<Int64> GRNID { get; set; }

        public Nullable<int> GroupID { get; set; }

        public Nullable<Int64> InvoiceID { get; set; }

        public Nullable<int> LeadSourceID { get; set; }

        public Nullable<int> LeadStatusID { get; set; }

        public Nullable<int> ContactMethodID { get; set; }

        public Nullable<Int64> NominalCodeID { get; set; }

        public Nullable<Int64> OrderID { get; set; }
        public Nullable<Int64> PaymentTypeID { get; set; }
        public Nullable<int> PotentialStatusID { get; set; }

        public Nullable<Int64> PriceBandID { get; set; }

        public Nullable<int> ProfileDataID { get; set; }

        public Nullable<int> ProjectID { get; set; }

        public Nullable<Int64> PurchaseInvoiceID { get; set; }

        public Nullable<Int64> PurchaseOrderID { get; set; }

        public Nullable<int> QuickReportID { get; set; }

        public Nullable<Int64> ActivityQuoteID { get; set; }
        public Nullable<Int64> PaymentID { get; set; }
        public Nullable<int> RegionID { get; set; }

        public Nullable<Int64> RequestID { get; set; }

        public Nullable<int> ReportID { get; set; }

        public Nullable<int> SkillsetID { get; set; }

        public Nullable<int> StageID { get; set; }

        public Nullable<int> TaxCodeID { get; set; }

        public Nullable<Int64> TermID { get; set; }

        public Nullable<Int64> TimeSheetID { get; set; }

        /// <summary>
        /// Spelled StatusId with a lower-case d, unlike most keys here; its navigation is Status,
        /// typed Statuses.
        /// </summary>
        public Nullable<int> StatusId { get; set; }

        public Nullable<Int64> StockID { get; set; }
        public Nullable<Int64> StockTakeID { get; set; }
       
        public virtual Stock Stock { get; set; }
        
        public virtual StockTakes StockTake { get; set; }
       
        public Nullable<int> SupplierID { get; set; }

        public Nullable<Int64> TeamID { get; set; }

        public Nullable<Int64> WarehouseID { get; set; }

        /// <summary>
        /// Also ends in Id rather than ID; it pairs with the WhBinTraceableItem navigation of type
        /// Warehouse_Bin_TraceableItems.
        /// </summary>
        public Nullable<Int64> WhBinTraceableItemId { get; set; }
        public virtual TaxCodes TaxCode { get; set; }

        public virtual Payment_Terms Term { get; set; }

        public virtual Activities_Items_Timesheet TimeSheet { get; set; }

        public virtual Users_Skillsets Skillset { get; set; }

        public virtual Stage Stage { get; set; }

        public virtual Statuses Status { get; set; }

        public virtual PurchaseOrders PurchaseOrder { get; set; }

        public virtual Purchase_Invoices Invoice { get; set; }

        public virtual Regions Region { get; set; }

        /// <summary>
        /// There are two report navigations: ReportNavigation is typed Reports and Report is typed
        /// QuickReports, alongside the ReportID and QuickReportID keys.
        /// </summary>
        public virtual Reports ReportNavigation { get; set; }

        public virtual QuickReports Report { get; set; }

        public virtual JobRequests Request { get; set; }

        public virtual PriceBands PriceBand { get; set; }

        public virtual Projects Project { get; set; }
       
       
        public virtual Activities Activity { get; set; }

        public virtual Activities_Items ActivityItem { get; set; }

        public virtual Activities_Status ActivityStatus { get; set; }

        public virtual Activities_Types ActivityType { get; set; }

        public virtual Received_Payments Payment { get; set; }

        public virtual Warehouses Warehouse { get; set; }

        public virtual Users_Teams Team { get; set; }

        public virtual Suppliers Supplier { get; set; }

        public virtual Warehouse_Bin_TraceableItems WhBinTraceableItem { get; set; }

    }
}
