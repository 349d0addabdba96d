/*
 * Mirrors one profile-data row as mutable auto-properties: contact details, employment dates,
 * permission flags, charge rates, per-weekday shift times and mobile display settings. Apart from
 * the integer keys ProfileDataID and ProfileID, every property can hold null, so a missing value
 * stays null instead of becoming zero or false. The properties shown do no validation. The class
 * shares ProfileID and UserName with TempDataTableFromProfiles, but nothing declared here links
 * the two.
 */
using System;

namespace mibetix.shared.ModelsAuthCore;

public partial class TempDataTableFromProfileData
{
    public int ProfileDataID { get; set; }

    public int ProfileID { get; set; }

    public string UserName { get; set; }

    public string Firstname { get; set; }

    public string Surname { get; set; }

    public string Prefix { get; set; }

    public string Address1 { get; set; }

    public string Address2 { get; set; }

    public string Address3 { get; set; }

    public string Address4 { get; set; }

    public string City { get; set; }

    public string State { get; set; }

    public string ZipCode { get; set; }

    public string Country { get; set; }

    public string PersonalMobile { get; set; }

    public string WorkMobile { get; set; }

    public string HomePhone { get; set; }

    public string WorkPhone { get; set; }

    /// <summary>
    /// Photo is a raw byte array with no length or format check, and null stays distinct from a
    /// zero-length array.
    /// </summary>
    public byte[] Photo { get; set; }

    public string MamutContactID { get; set; }

    public string MamutCompanyID { get; set; }

    public int? Status { get; set; }

    /// <summary>
    /// Employment and leaving dates are independent, so nothing here requires DateofLeaving to fall
    /// after DateofEmployment.
    /// </summary>
    public DateTime? DateofEmployment { get; set; }

    public DateTime? DateofLeaving { get; set; }

    public string SocialSecurityNumber { get; set; }

    public string Spare1 { get; set; }

    public string Spare2 { get; set; }

    public string Spare3 { get; set; }

    public string Spare4 { get; set; }

    public string Spare5 { get; set; }

    public string Spare6 { get; set; }

    /// <summary>
    /// ProfileCompanyID, PermissionsID and TeamID are long?, wider than the int ProfileID, so
    /// assigning them to int fields needs an explicit cast.
    /// </summary>
    public long? ProfileCompanyID { get; set; }

    public DateTime? CreatedDate { get; set; }

    public DateTime? LastModifiedDate { get; set; }

    /// <summary>
    /// The bool? flags are three-state: null means unset and must be handled apart from false.
    /// </summary>
    public bool? IsMale { get; set; }

    public bool? isOnCall { get; set; }

    public bool? CanEditVocab { get; set; }

    public string PayrollNumber { get; set; }

    public string EmployeeNumber { get; set; }

    public bool? CanUnassignItems { get; set; }

    public bool? CanReassignItems { get; set; }

    public string ContractorReference { get; set; }

    public bool? ShowFavsOnStartup { get; set; }

    public bool? ShowMenuOnStartup { get; set; }

    public bool? ShowQuicklinkButtons { get; set; }

    public bool? CanAccessBackups { get; set; }

    public bool? PromptModuleSave { get; set; }

    public int? StartupGroupID { get; set; }

    public bool? RestrictJobReassignment { get; set; }

    public bool? isCompanyAdmin { get; set; }

    public bool? CanDeleteItems { get; set; }

    public bool? MobileViewAssets { get; set; }

    public bool? MobileEditAssets { get; set; }

    public bool? MobileViewCustomers { get; set; }

    public bool? MobileEditCustomers { get; set; }

    public bool? MobileAddJobs { get; set; }

    public bool? MobileAddAssets { get; set; }

    public bool? MobileViewStock { get; set; }

    public long? PermissionsID { get; set; }

    public string InitialNavigationURI { get; set; }

    public bool? IsEngineer { get; set; }

    public long? TeamID { get; set; }

    /// <summary>
    /// Each charge has a price, a separate description and, further down, a matching Cost decimal;
    /// nothing keeps the three in step.
    /// </summary>
    public decimal? NormalLabourCharge { get; set; }

    public string NormalLabourChargeDescription { get; set; }

    public decimal? OutOfHoursLabourCharge { get; set; }

    public string OutOfHoursLabourChargeDescription { get; set; }

    public bool? WorkingHoursEnabled { get; set; }

    /// <summary>
    /// Shift1 times are Start/End pairs per weekday, and no check keeps End after Start.
    /// </summary>
    public DateTime? Shift1MonStart { get; set; }

    public DateTime? Shift1MonEnd { get; set; }

    public DateTime? Shift1TueStart { get; set; }

    public DateTime? Shift1TueEnd { get; set; }

    public DateTime? Shift1WedStart { get; set; }

    public DateTime? Shift1WedEnd { get; set; }

    public DateTime? Shift1ThuStart { get; set; }

    public DateTime? Shift1ThuEnd { get; set; }

    public DateTime? Shift1FriStart { get; set; }

    public DateTime? Shift1FriEnd { get; set; }

    public DateTime? Shift1SatStart { get; set; }

    public DateTime? Shift1SatEnd { get; set; }

    public DateTime? Shift1SunStart { get; set; }

    public DateTime? Shift1SunEnd { get; set; }

    /// <summary>
    /// Shift1WorksWeekend is stored apart from the Saturday and Sunday times above, so the two can
    /// disagree.
    /// </summary>
    public bool? Shift1WorksWeekend { get; set; }

    public decimal? TravelCharge { get; set; }

    public string TravelChargeDescription { get; set; }

    public decimal? CalloutCharge { get; set; }

    public string CalloutChargeDescription { get; set; }

    public decimal? NormalLabourChargeCost { get; set; }

    public decimal? OutOfHoursLabourChargeCost { get; set; }

    public decimal? TravelChargeCost { get; set; }

    public decimal? CalloutChargeCost { get; set; }

    /// <summary>
    /// DaysToShowOnMobileDevice and PastDaysToShownOnMobile are unchecked counts, so negative
    /// values pass through unchanged.
    /// </summary>
    public int? DaysToShowOnMobileDevice { get; set; }

    /// <summary>
    /// IsOneJobShowOnMobile and IsAllJobShownOnMobile are independent, so both can be true at once.
    /// </summary>
    public bool? IsOneJobShowOnMobile { get; set; }

    public bool? IsAllJobShownOnMobile { get; set; }

    public int? PastDaysToShownOnMobile { get; set; }

    public bool? MobileAddExpenses { get; set; }

    public bool? MobileAddToDoItems { get; set; }

    /// <summary>
    /// CalendarStartDays and CalendarEndDays carry no ordering rule, so a start larger than the end
    /// is accepted.
    /// </summary>
    public int? CalendarStartDays { get; set; }

    public int? CalendarEndDays { get; set; }

    public bool? IsTeamLeader { get; set; }
}
