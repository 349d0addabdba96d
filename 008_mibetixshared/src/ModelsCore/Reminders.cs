/*
 * A reminder can point at a job, asset, credit note, customer, contact, contract, invoice, order,
 * service date, stock item, purchase invoice or purchase order through nullable ids. Each derived
 * property scans those ids in one fixed order, from job through asset, credit note, customer,
 * contact, contract, invoice, order, service date, stock and purchase invoice to purchase order.
 * The first id that is set decides the result, so a reminder with both CustomerID and InvoiceID is
 * treated as a customer reminder everywhere. The derived values are labels, email text, ids,
 * navigation keys and list-box text.
 */
namespace mibetix.shared.ModelsCore;

public class Reminders
{
    public int ReminderItemID { get; set; }
    public string Subject { get; set; }
    public DateTime? DueDate { get; set; }
    public string Priority { get; set; }
    public int? OwnerProfileDataID { get; set; }
    public string OwnerFullName { get; set; }
    public bool? EmailNotification { get; set; }
    public bool? SMSNotification { get; set; }
    public bool? IsCompleted { get; set; }
    public DateTime? CompletedDate { get; set; }
    public bool? SentEmail { get; set; }
    public DateTime? SentEmailDate { get; set; }
    public bool? SentSMS { get; set; }
    public DateTime? SentSMSDate { get; set; }
    /// <summary>
    /// Which of these link ids is set controls every derived property below. Only the first
    /// non-null one in scan order is ever used.
    /// </summary>
    public long? ActivityItemID { get; set; }
    public long? ServiceDateID { get; set; }
    public int? CustomerID { get; set; }
    public int? ContactID { get; set; }
    public long? StockID { get; set; }
    public Guid? AssetID { get; set; }
    public long? POID { get; set; }
    public long? PIID { get; set; }
    public long? CNID { get; set; }
    public long? OrderID { get; set; }
    public long? InvoiceID { get; set; }
    public long? ContractID { get; set; }
    public DateTime? DueDateUTC { get; set; }
    public bool? Dismiss { get; set; }
    public bool? FailedEmailSend { get; set; }
    public bool? FailedSMSSend { get; set; }
    public string errorMessage { get; set; }

    /// <summary>
    /// Navigation properties read by the getters below must already be loaded.
    /// CurrentNavigateButtonHighlightLink, CurrentNavigateLink and CurrentRelatedItemId dereference
    /// ActivityItem whenever ActivityItemID is set.
    /// </summary>
    public virtual Activities_Items ActivityItem { get; set; }
    public virtual Assets Asset { get; set; }
    public virtual Credit_Notes CN { get; set; }
    public virtual Customers_Contacts Contact { get; set; }
    public virtual Customers_Contracts Contract { get; set; }
    public virtual Customers Customer { get; set; }
    public virtual Sales_Invoices Invoice { get; set; }
    public virtual Orders Order { get; set; }
    public virtual Purchase_Invoices PI { get; set; }
    public virtual PurchaseOrders PO { get; set; }
    public virtual Customers_ServiceDates ServiceDate { get; set; }
    public virtual Stock Stock { get; set; }

    /// <summary>
    /// An AssetID of Guid.Empty counts as no asset here, as it does in EmailSubject, EmailBody and
    /// RelatedEntityId. The navigation and Current* getters test only for null, so with an empty
    /// Guid they still report an asset.
    /// </summary>
    public string RelatedEntityName
    {
        get
        {
            if (ActivityItemID != null)
            {
                return "Job";
            }
            if (AssetID != null && AssetID != Guid.Empty)
            {
                return "Asset";
            }
            if (CNID != null)
            {
                return "Credit Note";
            }
            if (CustomerID != null)
            {
                return "Customer";
            }
            if (ContactID != null)
            {
                return "Contact";
            }
            if (ContractID != null)
            {
                return "Contract";
            }
            if (InvoiceID != null)
            {
                return "Invoice";
            }
            if (OrderID != null)
            {
                return "Order";
            }
            if (ServiceDateID != null)
            {
                return "Service Date";
            }
            if (StockID != null)
            {
                return "Stock";
            }
            if (PIID != null)
            {
                return "Purchase Invoice";
            }
            if (POID != null)
            {
                return "PurchaseOrder";
            }

            // This is the fallback when none of the twelve ids is set.
            return "No related object";
        }
    }

    /// <summary>
    /// The labels follow the same order as RelatedEntityName, but the purchase order label here has
    /// a space ("Purchase Order") while RelatedEntityName returns "PurchaseOrder".
    /// </summary>
    public string EmailSubject
    {
        get
        {
            if (ActivityItemID != null)
            {
                return "Job Reminder";
            }
            if (AssetID != null && AssetID != Guid.Empty)
            {
                return "Asset Reminder";
            }
            if (CNID != null)
            {
                return "Credit Note Reminder";
            }
            if (CustomerID != null)
            {
                return "Customer Reminder";
            }
            if (ContactID != null)
            {
                return "Contact Reminder";
            }
            if (ContractID != null)
            {
                return "Contract Reminder";
            }
            if (InvoiceID != null)
            {
                return "Invoice Reminder";
            }
            if (OrderID != null)
            {
                return "Order Reminder";
            }
            if (ServiceDateID != null)
            {
                return "Service Date Reminder";
            }
            if (StockID != null)
            {
                return "Stock Reminder";
            }
            if (PIID != null)
            {
                return "Purchase Invoice Reminder";
            }
            if (POID != null)
            {
                return "Purchase Order Reminder";
            }
            return "Reminder";
        }
    }

    /// <summary>
    /// Every branch builds the same lines: greeting, intro, subject, "&lt;kind&gt; ID", then due
    /// date, joined with Environment.NewLine so line endings follow the host platform. A null
    /// OwnerFullName or Subject is concatenated as an empty string. A null DueDate prints nothing
    /// after "Reminder Due Date - ", because Nullable.ToString returns "" when there is no value.
    /// </summary>
    public string EmailBody
    {
        get
        {
            if (ActivityItemID != null)
            {
                return
                    "Hello, " + OwnerFullName + System.Environment.NewLine +
                    "This is an automated Job reminder please see details below." + System.Environment.NewLine +
                        "Subject - " + Subject + System.Environment.NewLine +
                        "Job ID - " + ActivityItemID.ToString() + System.Environment.NewLine +
                        "Reminder Due Date - " + DueDate.ToString();
            }
            // The asset id is printed with the default Guid format, 32 hex digits in hyphenated
            // groups.
            if (AssetID != null && AssetID != Guid.Empty)
            {
                return
                    "Hello, " + OwnerFullName + System.Environment.NewLine +
                    "This is an automated Asset reminder please see details below." + System.Environment.NewLine +
                        "Subject - " + Subject + System.Environment.NewLine +
                        "Asset ID - " + AssetID.ToString() + System.Environment.NewLine +
                        "Reminder Due Date - " + DueDate.ToString();
            }
            if (CNID != null)
            {
                return
                    "Hello, " + OwnerFullName + System.Environment.NewLine +
                    "This is an automated Credit Note reminder please see details below." + System.Environment.NewLine +
                        "Subject - " + Subject + System.Environment.NewLine +
                        "Credit Note ID - " + CNID.ToString() + System.Environment.NewLine +
                        "Reminder Due Date - " + DueDate.ToString();
            }
            if (CustomerID != null)
            {
                return
                    "Hello, " + OwnerFullName + System.Environment.NewLine +
                    "This is an automated Customer reminder please see details below." + System.Environment.NewLine +
                        "Subject - " + Subject + System.Environment.NewLine +
                        "Customer ID - " + CustomerID.ToString() + System.Environment.NewLine +
                        "Reminder Due Date - " + DueDate.ToString();
            }
            if (ContactID != null)
            {
                return
                    "Hello, " + OwnerFullName + System.Environment.NewLine +
                    "This is an automated Contact reminder please see details below." + System.Environment.NewLine +
                        "Subject - " + Subject + System.Environment.NewLine +
                        "Contact ID - " + ContactID.ToString() + System.Environment.NewLine +
                        "Reminder Due Date - " + DueDate.ToString();
            }
            if (ContractID != null)
            {
                return
                    "Hello, " + OwnerFullName + System.Environment.NewLine +
                    "This is an automated Contract reminder please see details below." + System.Environment.NewLine +
                        "Subject - " + Subject + System.Environment.NewLine +
                        "Contract ID - " + ContractID.ToString() + System.Environment.NewLine +
                        "Reminder Due Date - " + DueDate.ToString();
            }
            if (InvoiceID != null)
            {
                return
                    "Hello, " + OwnerFullName + System.Environment.NewLine +
                    "This is an automated Invoice reminder please see details below." + System.Environment.NewLine +
                        "Subject - " + Subject + System.Environment.NewLine +
                        "Invoice ID - " + InvoiceID.ToString() + System.Environment.NewLine +
                        "Reminder Due Date - " + DueDate.ToString();
            }
            if (OrderID != null)
            {
                return
                    "Hello, " + OwnerFullName + System.Environment.NewLine +
                    "This is an automated Order reminder please see details below." + System.Environment.NewLine +
                        "Subject - " + Subject + System.Environment.NewLine +
                        "Order ID - " + OrderID.ToString() + System.Environment.NewLine +
                        "Reminder Due Date - " + DueDate.ToString();
            }
            if (ServiceDateID != null)
            {
                return
                    "Hello, " + OwnerFullName + System.Environment.NewLine +
                    "This is an automated Service Date reminder please see details below." + System.Environment.NewLine +
                        "Subject - " + Subject + System.Environment.NewLine +
                        "Service Date ID - " + ServiceDateID.ToString() + System.Environment.NewLine +
                        "Reminder Due Date - " + DueDate.ToString();
            }
            if (StockID != null)
            {
                return
                    "Hello, " + OwnerFullName + System.Environment.NewLine +
                    "This is an automated Stock reminder please see details below." + System.Environment.NewLine +
                        "Subject - " + Subject + System.Environment.NewLine +
                        "Stock ID - " + StockID.ToString() + System.Environment.NewLine +
                        "Reminder Due Date - " + DueDate.ToString();
            }
            if (PIID != null)
            {
                return
                    "Hello, " + OwnerFullName + System.Environment.NewLine +
                    "This is an automated Purchase Invoice reminder please see details below." + System.Environment.NewLine +
                        "Subject - " + Subject + System.Environment.NewLine +
                        "Purchase Invoice ID - " + PIID.ToString() + System.Environment.NewLine +
                        "Reminder Due Date - " + DueDate.ToString();
            }
            if (POID != null)
            {
                return
                    "Hello, " + OwnerFullName + System.Environment.NewLine +
                    "This is an automated Purchase Order reminder please see details below." + System.Environment.NewLine +
                        "Subject - " + Subject + System.Environment.NewLine +
                        "Purchase Order ID - " + POID.ToString() + System.Environment.NewLine +
                        "Reminder Due Date - " + DueDate.ToString();
            }
            // With no linked id the body drops the ID line and names no entity type, leaving four
            // lines.
            return
                "Hello, " + OwnerFullName + System.Environment.NewLine +
                    "This is an automated reminder please see details below." + System.Environment.NewLine +
                        "Subject - " + Subject + System.Environment.NewLine +
                        "Reminder Due Date - " + DueDate.ToString();
        }
    }

    /// <summary>
    /// The value is the raw key of the first linked id as a string, or "" when nothing is linked.
    /// With ActivityItemID 150 and StockID 7 it gives "150".
    /// </summary>
    public string RelatedEntityId
    {
        get
        {
            if (ActivityItemID != null)
            {
                return ActivityItemID.ToString();
            }
            if (AssetID != null && AssetID != Guid.Empty)
            {
                return AssetID.ToString();
            }
            if (CNID != null)
            {
                return CNID.ToString();
            }
            if (CustomerID != null)
            {
                return CustomerID.ToString();
            }
            if (ContactID != null)
            {
                return ContactID.ToString();
            }
            if (ContractID != null)
            {
                return ContractID.ToString();
            }
            if (InvoiceID != null)
            {
                return InvoiceID.ToString();
            }
            if (OrderID != null)
            {
                return OrderID.ToString();
            }
            if (ServiceDateID != null)
            {
                return ServiceDateID.ToString();
            }
            if (StockID != null)
            {
                return StockID.ToString();
            }
            if (PIID != null)
            {
                return PIID.ToString();
            }
            if (POID != null)
            {
                return POID.ToString();
            }
            return "";
        }
    }

    /// <summary>
    /// A plain flag that no other member here reads.
    /// </summary>
    public bool RepeatOption { get; set; }

    /// <summary>
    /// These values name list screens for highlighting a button, while CurrentNavigateLink names
    /// the matching detail screens. Both use the same id order.
    /// </summary>
    public string CurrentNavigateButtonHighlightLink
    {
        get
        {
            if (ActivityItemID != null)
            {
                // A job whose ActivityItem has IsQuote exactly true goes to the quotes list.
                // IsQuote false or null goes to the jobs list.
                return (ActivityItem.IsQuote != true) ? "MYS2012.JobsList" : "MYS2012.QuotesList";
            }
            if (AssetID != null)
            {
                return "MYS2012.AssetsList";
            }
            if (CNID != null)
            {
                return "MYS2012.CreditNotesList";
            }
            if (CustomerID != null)
            {
                return "MYS2012.CustomersList";
            }
            if (ContactID != null)
            {
                return "MYS2012.ContactsList";
            }
            if (ContractID != null)
            {
                return "MYS2012.ContractsList";
            }
            if (InvoiceID != null)
            {
                return "MYS2012.InvoicesList";
            }
            if (OrderID != null)
            {
                return "MYS2012.OrdersList";
            }
            // A service date highlights the jobs list, while CurrentNavigateLink sends it to
            // ServiceDateDetails.
            if (ServiceDateID != null)
            {
                return "MYS2012.JobsList";
            }
            if (StockID != null)
            {
                return "MYS2012.StockList";
            }
            if (PIID != null)
            {
                return "MYS2012.PurchaseInvoicesList";
            }
            if (POID != null)
            {
                return "MYS2012.PurchaseOrdersList";
            }
            return "";
        }
    }

    /// <summary>
    /// This returns "" when no id is set, so a caller must treat the empty string as "no target".
    /// </summary>
    public string CurrentNavigateLink
    {
        get
        {
            if (ActivityItemID != null)
            {
                // The same quote/job split as the highlight link is applied here, and it also
                // needs ActivityItem loaded.
                return (ActivityItem.IsQuote != true) ? "MYS2012.JobDetails" : "MYS2012.QuoteDetails";
            }
            if (AssetID != null)
            {
                return "MYS2012.AssetDetails";
            }
            if (CNID != null)
            {
                return "MYS2012.CreditNoteDetails";
            }
            if (CustomerID != null)
            {
                return "MYS2012.CustomerDetails";
            }
            if (ContactID != null)
            {
                return "MYS2012.ContactDetails";
            }
            if (ContractID != null)
            {
                return "MYS2012.ContractDetails";
            }
            if (InvoiceID != null)
            {
                return "MYS2012.InvoiceDetails";
            }
            if (OrderID != null)
            {
                return "MYS2012.OrderDetails";
            }
            if (ServiceDateID != null)
            {
                return "MYS2012.ServiceDateDetails";
            }
            if (StockID != null)
            {
                return "MYS2012.StockDetails";
            }
            if (PIID != null)
            {
                return "MYS2012.PurchaseInvoiceDetails";
            }
            if (POID != null)
            {
                return "MYS2012.PurchaseOrderDetails";
            }
            return "";
        }


    }

    /// <summary>
    /// The loaded navigation object for the first set id is returned as object, so the caller has
    /// to cast it. If the id is set but the navigation was not loaded, the result is null even
    /// though an entity is linked.
    /// </summary>
    public object CurrentRelatedItem
    {
        get
        {
            if (ActivityItemID != null)
            {
                return ActivityItem;
            }
            if (AssetID != null)
            {
                return Asset;
            }
            if (CNID != null)
            {
                return CN;
            }
            if (CustomerID != null)
            {
                return Customer;
            }
            if (ContactID != null)
            {
                return Contact;
            }
            if (ContractID != null)
            {
                return Contract;
            }
            if (InvoiceID != null)
            {
                return Invoice;
            }
            if (OrderID != null)
            {
                return Order;
            }
            if (ServiceDateID != null)
            {
                return ServiceDate;
            }
            if (StockID != null)
            {
                return this.Stock;
            }
            if (PIID != null)
            {
                return PI;
            }
            if (POID != null)
            {
                return PO;
            }
            // A null result also means no id is set at all.
            return null;
        }
    }

    /// <summary>
    /// Unlike the other getters, the customer branch tests the loaded Customer object, not
    /// CustomerID. If Customer is not loaded, a set CustomerID is skipped and a later id, such as
    /// ContactID, decides instead. Several labels also differ from RelatedEntityName: "Credit",
    /// "Estimate", "Date" and "Inventory".
    /// </summary>
    public string CurrentRelatedEntityTypeName
    {
        get
        {
            if (ActivityItemID != null)
                return "Job";
            if (AssetID != null)
                return "Asset";
            if (CNID != null)
                return "Credit";
            // A customer whose IsSite and IsCustomer are each false or null is labelled a
            // supplier.
            if (Customer != null && (Customer.IsSite == false || Customer.IsSite == null) && (Customer.IsCustomer == false || Customer.IsCustomer == null))
                return "Supplier";
            // A site needs both flags exactly true.
            if (Customer != null && (Customer.IsSite == true && Customer.IsCustomer == true))
                return "Site";
            // Every other flag mix lands here. For example, IsSite true with IsCustomer null fails
            // the supplier test because IsSite is true, fails the site test because IsCustomer is
            // not true, and is labelled "Customer".
            if (Customer != null)
                return "Customer";
            if (ContactID != null)
                return "Contact";
            if (ContractID != null)
                return "Contract";
            if (InvoiceID != null)
                return "Invoice";
            if (OrderID != null)
                return "Estimate";
            if (ServiceDateID != null)
                return "Date";
            if (StockID != null)
                return "Inventory";
            if (PIID != null)
                return "Purchase Invoice";
            if (POID != null)
                return "PurchaseOrder";
            return "";
        }
    }

    /// <summary>
    /// This is stored, not computed, so it has to be filled in separately from the links.
    /// </summary>
    public string CurrentRelatedItemName { get; set; }

    /// <summary>
    /// This matches RelatedEntityId except for jobs, which show ActivityItem.UserDefinedReference
    /// instead of the numeric id. A Guid.Empty AssetID is also reported here, because only null is
    /// tested.
    /// </summary>
    public string CurrentRelatedItemId
    {
        get
        {
            if (ActivityItemID != null)
            {
                return ActivityItem.UserDefinedReference;
            }
            if (AssetID != null)
            {
                return AssetID.ToString();
            }
            if (CNID != null)
            {
                return CNID.ToString();
            }
            if (CustomerID != null)
            {
                return CustomerID.ToString();
            }
            if (ContactID != null)
            {
                return ContactID.ToString();
            }
            if (ContractID != null)
            {
                return ContractID.ToString();
            }
            if (InvoiceID != null)
            {
                return InvoiceID.ToString();
            }
            if (OrderID != null)
            {
                return OrderID.ToString();
            }
            if (ServiceDateID != null)
            {
                return ServiceDateID.ToString();
            }
            if (StockID != null)
            {
                return StockID.ToString();
            }
            if (PIID != null)
            {
                return PIID.ToString();
            }
            if (POID != null)
            {
                return POID.ToString();
            }
            return "";
        }
    }

    public String ResultNotificationText
    {
        get
        {
            // The format is "Subject. Type, Id. DueDate". For example, subject "Call back", a job
            // with reference "J100" and no due date give "Call back. Job, J100. " with nothing
            // after the final space.
            return Subject + ". " + CurrentRelatedEntityTypeName + ", " + CurrentRelatedItemId + ". " + DueDate.ToString();
        }
    }

    /// <summary>
    /// The result is "Priority, Subject, Type". Subjects longer than 24 characters are cut so the
    /// shown part stays at 24 characters, and a null or empty subject leaves out its segment.
    /// </summary>
    public String FirstLineOfLIstBox
    {
        get
        {
            String subjectPart = "";
            String lineOfSubject;
            if (Subject != null && Subject != "")
            {
                // A subject of exactly 24 characters is kept whole. At 25 or more, the first 21
                // characters plus "..." are used, so a 30-character subject shows 24 characters.
                if (Subject.Length > 24)
                {
                    lineOfSubject = Subject.Substring(0, 21);
                    return Priority + ", " + lineOfSubject + "..." + ", " + CurrentRelatedEntityTypeName;
                }
                else
                {
                    subjectPart = ", " + Subject;
                }
            }


            // With a null or empty subject, subjectPart stays "", giving "Priority, Type". A null
            // Priority adds nothing before the first comma.
            return Priority + subjectPart + ", " + CurrentRelatedEntityTypeName;
        }
    }


    private static readonly List<string> propsList = new List<string> {
        "Activities_Items",
        "Asset",
        "Credit_Notes",
        "Customer",
        "Customers_Contacts",
        "Customers_Contracts",
        "Customers_ServiceDates",
        "Order",
        "PurchaseOrder",
        "Purchase_Invoices",
        "Sales_Invoices",
        "Stock"
    };
}
