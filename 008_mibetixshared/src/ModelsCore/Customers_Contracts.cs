/*
 * Holds one customer contract record: its billing schedule, discounts, labour, travel and mileage
 * charge rates with their costs, spare custom fields and reminder send-status fields, plus
 * references to related objects and child collections. SetNextBillingDate moves the billing dates
 * forward by BillingPeriod units of BillingUnit. UserDefinedID, RecentFormatString,
 * CustomFormatString and ContractName build display text from UserDefinedReference,
 * CustomerContractID, Decsription and the Customer and ContractType references when those are
 * loaded. Only the UserDefinedID setter raises PropertyChanged; every other setter changes its
 * value without notifying listeners.
 */
using System.ComponentModel;
using mibetix.shared.Extensions;

namespace mibetix.shared.ModelsCore;
public class Customers_Contracts : INotifyPropertyChanged
{
    /// <summary>
    /// The constructor does nothing; the child collections get their empty lists from property
    /// initializers, so a new instance never starts with a null collection.
    /// </summary>
    public Customers_Contracts() 
    { 
        
    }
    /// <summary>
    /// UserDefinedID falls back to this number when UserDefinedReference is empty: 0 or any
    /// positive value is shown as digits, and only a negative value is shown as "New".
    /// </summary>
    public long CustomerContractID { get; set; }

    public int? CustomerID { get; set; }

    /// <summary>
    /// The name is spelled as it stands; ContractName and both format strings read it, and renaming
    /// it would break those members and any callers that bind to it.
    /// </summary>
    public string Decsription { get; set; }

    public DateTime DateAdded { get; set; }

    public string AddedBy { get; set; }

    /// <summary>
    /// When non-empty, this text takes priority over CustomerContractID in UserDefinedID and
    /// therefore in every display string built from it.
    /// </summary>
    public string UserDefinedReference { get; set; }

    public decimal? ContractValue { get; set; }

    public DateTime StartDate { get; set; }

    public DateTime? EndDate { get; set; }

    /// <summary>
    /// SetNextBillingDate reads this first and uses LastBillingDate only when this is null; after
    /// each call this holds the newly computed date.
    /// </summary>
    public DateTime? NextBillingDate {  get; set; }

    public DateTime? LastBillingDate {  get; set; }

    /// <summary>
    /// Number of units to advance per billing cycle; SetNextBillingDate does nothing while this is
    /// null.
    /// </summary>
    public int? BillingPeriod {  get; set; }

    /// <summary>
    /// Unit code read by SetNextBillingDate: 0 days, 1 weeks, 2 months, 3 years; any other value
    /// leaves both billing dates unchanged.
    /// </summary>
    public int? BillingUnit {  get; set; }

    public int? ContractTypeID { get; set; }

    public string Spare1 { get; set; }

    public string Spare2 { get; set; }

    public string Spare3 { get; set; }

    public string Spare4 { get; set; }

    public string Spare5 { get; set; }

    public decimal? StockDiscountPercent { get; set; }

    public decimal? NonStockDiscountPercent { get; set; }

    public decimal? FreetextDiscountPercent { get; set; }

    public int? InitialFreeHours { get; set; }

    public int? FreeHoursTaken { get; set; }

    public int? ActivityItemTypeID { get; set; }

    public bool? InActive { get; set; }

    public int? AssetTypeID { get; set; }

    public decimal? NewContractPrice { get; set; }

    public string CustomerOrderNumber { get; set; }

    public decimal? EstContractValue { get; set; }

    public decimal? CurrentContractPrice { get; set; }

    public string NextCustomerOrderNumber { get; set; }

    public string SalesPerson { get; set; }

    public decimal? NormalLabourCharge { get; set; }

    public string NormalLabourChargeDescription { get; set; }

    public decimal? OutOfHoursLabourCharge { get; set; }

    public string OutOfHoursLabourChargeDescription { get; set; }

    public decimal? TravelCharge { get; set; }

    public string TravelChargeDescription { get; set; }

    public decimal? CalloutCharge { get; set; }

    public string CalloutChargeDescription { get; set; }

    public decimal? NormalLabourChargeCost { get; set; }

    public decimal? OutOfHoursLabourChargeCost { get; set; }

    public decimal? TravelChargeCost { get; set; }

    public decimal? CalloutChargeCost { get; set; }

    public decimal? MilesCharge { get; set; }

    public decimal? MilesChargeCost { get; set; }

    public string MilesChargeDescription { get; set; }

    public decimal? KmCharge { get; set; }

    public decimal? KmChargeCost { get; set; }

    public string KmChargeDescription { get; set; }

    /// <summary>
    /// Each multiplier suffix has a rate, cost and description triple; nothing in this class
    /// computes with them.
    /// </summary>
    public decimal? ChargeRate1_25 { get; set; }

    public decimal? ChargeCost1_25 { get; set; }

    public string ChargeCostDescription1_25 { get; set; }

    public decimal? ChargeRate1_5 { get; set; }

    public decimal? ChargeCost1_5 { get; set; }

    public string ChargeCostDescription1_5 { get; set; }

    public decimal? ChargeRate1_75 { get; set; }

    public decimal? ChargeCost1_75 { get; set; }

    public string ChargeCostDescription1_75 { get; set; }

    public decimal? ChargeRate2_0 { get; set; }

    public decimal? ChargeCost2_0 { get; set; }

    public string ChargeCostDescription2_0 { get; set; }

    public decimal? ChargeRate2_25 { get; set; }

    public decimal? ChargeCost2_25 { get; set; }

    public string ChargeCostDescription2_25 { get; set; }

    public decimal? ChargeRate2_5 { get; set; }

    public decimal? ChargeCost2_5 { get; set; }

    public string ChargeCostDescription2_5 { get; set; }

    public decimal? TotalProfit { get; set; }

    public int? ParentCustomerId { get; set; }

    public DateTime? SpareDate1 { get; set; }

    public DateTime? SpareDate2 { get; set; }

    public DateTime? SpareDatetime1 { get; set; }

    public DateTime? SpareDatetime2 { get; set; }

    public DateTime? SpareTime1 { get; set; }

    public DateTime? SpareTime2 { get; set; }

    public long? SpareNum1 { get; set; }

    public long? SpareNum2 { get; set; }

    public bool? SpareBool1 { get; set; }

    public bool? SpareBool2 { get; set; }

    public bool? SpareBool3 { get; set; }

    public bool? SpareBool4 { get; set; }

    public int? SpareDropDown1 { get; set; }

    public int? SpareDropDown2 { get; set; }

    public int? SpareDropDown3 { get; set; }

    public int? SpareDropDown4 { get; set; }

    public long? SpareNum3 { get; set; }

    public long? SpareNum4 { get; set; }

    public string BreakChargeDescription { get; set; }

    public decimal? BreakChargeRate { get; set; }

    public decimal? BreakChargeCost { get; set; }

    public decimal? TimesheetDiscountPercent { get; set; }

    /// <summary>
    /// Stored separately from EndDate; nothing in this class keeps the two in step.
    /// </summary>
    public DateTime? EndDateUTC { get; set; }

    /// <summary>
    /// Each reminder channel has an int status with a matching error text, and a parallel set with
    /// the Off suffix; this class only stores them.
    /// </summary>
    public int? BeforeDueEmailSent { get; set; }

    public string BeforeDueEmailSentError { get; set; }

    public int? BeforeDueSMSSent { get; set; }

    public string BeforeDueSMSSentError { get; set; }

    public int? BeforeDueEmailSentOff { get; set; }

    public string BeforeDueEmailSentErrorOff { get; set; }

    public int? BeforeDueSMSSentOff { get; set; }

    public string BeforeDueSMSSentErrorOff { get; set; }



    /**
     * 
     * 
     * 
     * Non db fields
     * 
     * 
     * 
     */
    public virtual Activities_Items_Types ActivityItemType { get; set; }

    public virtual Assets_Types AssetType { get; set; }

    public virtual Customers_Contracts_Types ContractType { get; set; }

    /// <summary>
    /// The format strings read CustomerNameFull from this reference; when it is null the customer
    /// name is left out.
    /// </summary>
    public virtual Customers Customer { get; set; }

    public virtual Customers ParentCustomer { get; set; }

    /// <summary>
    /// Raised only by the UserDefinedID setter; listeners are not told when the display strings
    /// that depend on it change.
    /// </summary>
    public event PropertyChangedEventHandler? PropertyChanged;
    protected virtual void OnPropertyChanged(string propertyName)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// Each collection starts as an empty List so callers can add items at once, though a setter
    /// can still replace it with null.
    /// </summary>
    public virtual ICollection<Activities_Items> Activities_Items { get; set; } = new List<Activities_Items>();

    public virtual ICollection<Customers> Customers { get; set; } = new List<Customers>();

    public virtual ICollection<Customers_Contracts_Assets> Customers_Contracts_Assets { get; set; } = new List<Customers_Contracts_Assets>();

    public virtual ICollection<Customers_Contracts_Criteria> Customers_Contracts_Criteria { get; set; } = new List<Customers_Contracts_Criteria>();

    public virtual ICollection<Customers_Contracts_Nominals> Customers_Contracts_Nominals { get; set; } = new List<Customers_Contracts_Nominals>();

    public virtual ICollection<Customers_Contracts_PicklistItems> Customers_Contracts_PicklistItems { get; set; } = new List<Customers_Contracts_PicklistItems>();

    public virtual ICollection<Customers_ServiceDates> Customers_ServiceDates { get; set; } = new List<Customers_ServiceDates>();

    public virtual ICollection<Documents> Documents { get; set; } = new List<Documents>();

    public virtual ICollection<HistoryNotes> HistoryNotes { get; set; } = new List<HistoryNotes>();

    public virtual ICollection<Reminders> Reminders { get; set; } = new List<Reminders>();



    //Business logic methods
    public void SetNextBillingDate()
    {
        // Without either date there is no anchor to advance from, so the method leaves everything
        // unchanged.
        if (NextBillingDate == null && LastBillingDate == null)
            return;

        // Both a count and a unit are needed to work out a step.
        if (BillingPeriod == null || BillingUnit == null)
            return;

        // Because NextBillingDate is preferred and then overwritten, each call advances one cycle.
        // Example: Next 31 Jan, unit 2, period 1 gives Last 31 Jan and Next 28 or 29 Feb, since
        // AddMonths clamps to the month's last day; the following call then steps from that
        // clamped day.
        var billingtarget = NextBillingDate != null ? NextBillingDate.Value : LastBillingDate.Value;

        //options are 0 dys 1 Wks 2 Months, 3 Years
        switch (BillingUnit.Value)
        {
            case 0: //days
                LastBillingDate = billingtarget;
                NextBillingDate = billingtarget.AddDays(BillingPeriod.Value);
                break;
            case 1: //weeks
                LastBillingDate = billingtarget;
                // Weeks become days: a period of 2 adds 14 days.
                NextBillingDate = billingtarget.AddDays(BillingPeriod.Value * 7);
                break;
            case 2: //months
                LastBillingDate = billingtarget;
                NextBillingDate = billingtarget.AddMonths(BillingPeriod.Value);
                break;
            case 3: //Years
                LastBillingDate = billingtarget;
                NextBillingDate = billingtarget.AddYears(BillingPeriod.Value);
                break;
            // An unknown unit leaves LastBillingDate untouched as well as NextBillingDate.
            default:
                break;
        }
    }
    //end business logic methods



    //Custom functions
    public string UserDefinedID
    {
        // Order of preference: a non-empty UserDefinedReference, then the numeric ID when it is
        // not negative, then "New".
        get
        {
            if (!string.IsNullOrEmpty(UserDefinedReference))
                return UserDefinedReference;
            else if (this.CustomerContractID >= 0)
                return this.CustomerContractID.ToString();
            else
                return "New";
        }
        set
        {
            // Setting null or empty makes the getter fall back to the ID again, because the getter
            // checks with IsNullOrEmpty.
            UserDefinedReference = value;
            OnPropertyChanged(nameof(UserDefinedID));
        }
    }

    public SpareDropdownValues SpareSelection1
    {
        // All four SpareSelection properties always return null.
        get => null;
    }
    public SpareDropdownValues SpareSelection2
    {
        get => null;
    }
    public SpareDropdownValues SpareSelection3
    {
        get => null;
    }
    public SpareDropdownValues SpareSelection4
    {
        get => null;
    }

    public string RecentFormatString
    {
        get
        {
            // Example: UserDefinedID "C-12", customer name "North Depot", description "Annual"
            // gives "Contract C-12: North Depot, Annual". An empty customer name or description
            // drops its separator, and the whole string is passed through CutString(55).
            if (Customer != null)
                return ("Contract " + this.UserDefinedID + (Customer.CustomerNameFull != string.Empty ? ": " + Customer.CustomerNameFull : "") + (string.IsNullOrEmpty(this.Decsription) ? "" : ", " + this.Decsription)).CutString(55);
            else
                return ("Contract " + this.UserDefinedID + (string.IsNullOrEmpty(this.Decsription) ? "" : ", " + this.Decsription)).CutString(55);
        }
    }
    public string CustomFormatString
    {
        get
        {
            if (Customer != null)
            {
                // With a ContractType loaded, " | " plus its Name is placed between the customer
                // name and the description; an empty Name adds nothing.
                if (ContractType != null)
                    return ("Contract " + this.UserDefinedID + (Customer.CustomerNameFull != string.Empty ? ": " + Customer.CustomerNameFull : "") + (ContractType.Name != string.Empty ? " | " + ContractType.Name : "") + (string.IsNullOrEmpty(this.Decsription) ? "" : ", " + this.Decsription)).CutString(55);
                else
                    return ("Contract " + this.UserDefinedID + (Customer.CustomerNameFull != string.Empty ? ": " + Customer.CustomerNameFull : "") + (string.IsNullOrEmpty(this.Decsription) ? "" : ", " + this.Decsription)).CutString(55);

            }
            else
                return ("Contract " + this.UserDefinedID + (string.IsNullOrEmpty(this.Decsription) ? "" : ", " + this.Decsription)).CutString(55);
        }
    }//for pickers
    public string ContractName
    {
        get
        {
            // Only a null Decsription falls back to UserDefinedID; an empty string is returned as
            // it is, unlike the format strings, which test with IsNullOrEmpty.
            if (Decsription == null)                
                return UserDefinedID;
            return Decsription;
        }
    }
}
