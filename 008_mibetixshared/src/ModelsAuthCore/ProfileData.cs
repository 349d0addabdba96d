/*
 * Holds one user's profile record: personal and contact details, permission and mobile-display
 * flags, per-day shift times, charge rates with their tax, payroll and stock links, GPS tracking
 * settings, and references to related records. Almost every member is a plain auto-property. The
 * computed members Fullname, RecentFormatString, FullAddress, FullAddressGeo and TrialText rebuild
 * their values from other properties on every read and store nothing. Change notification is
 * partial: only the FirstName and SurName wrappers raise PropertyChanged, so a binding must write
 * through them for Fullname to refresh. The constructor fills every collection property with an
 * empty list, so a new instance can be added to without null checks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using mibetix.Global;

namespace mibetix.shared.ModelsAuthCore
{
    /// <summary>
    /// No setter in this class checks its value. Any code holding a reference can put any value,
    /// including null, into any settable member.
    /// </summary>
    public class ProfileData : INotifyPropertyChanged
    {
        public ProfileData()
        {
            // Each collection starts empty rather than null. Because the setters accept null, a
            // caller that assigns null later removes that guarantee for everyone else reading the
            // object.
            this.GPSTrackingData = new List<GPSTrackingData>();
            this.MobileOrders = new List<MobileOrders>();
            this.Mobile_AssetDetails_Order = new List<Mobile_AssetDetails_Order>();
            this.Mobile_CustomerDetails_Order = new List<Mobile_CustomerDetails_Order>();
            this.Mobile_JDTimesheets_Order = new List<Mobile_JDTimesheets_Order>();
            this.Mobile_JobDetails_Order = new List<Mobile_JobDetails_Order>();
            this.ProfileData_Favourites = new List<ProfileData_Favourites>();
            this.User_TeamsAuth = new List<User_TeamsAuth>();
            this.Users_Groups_Assignment = new List<Users_Groups_Assignment>();
        }

        /// <summary>
        /// ProfileDataID is this record's key. ProfileData_Favourites.ProfileDataID refers back to
        /// it and is also an int, so the two types must change together.
        /// </summary>
        public int ProfileDataID { get; set; }
        /// <summary>
        /// ProfileID pairs with the Profile navigation property below. Setting one never updates
        /// the other, so code that changes either must keep them in agreement itself.
        /// </summary>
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
        /// Raw bytes with no format or size check. The value defaults to null until something
        /// assigns it.
        /// </summary>
        public byte[] Photo { get; set; }
        public string MamutContactID { get; set; }
        public string MamutCompanyID { get; set; }
        public Nullable<int> Status { get; set; }
        public Nullable<System.DateTime> DateofEmployment { get; set; }
        public Nullable<System.DateTime> DateofLeaving { get; set; }
        public string SocialSecurityNumber { get; set; }
        /// <summary>
        /// Six free-form strings. Nothing in this class reads them or limits what they hold.
        /// </summary>
        public string Spare1 { get; set; }
        public string Spare2 { get; set; }
        public string Spare3 { get; set; }
        public string Spare4 { get; set; }
        public string Spare5 { get; set; }
        public string Spare6 { get; set; }
        /// <summary>
        /// Pairs with the ProfileCompany navigation property. TrialText reads only the navigation
        /// property, so an object with this ID set but ProfileCompany left null yields an empty
        /// TrialText.
        /// </summary>
        public Nullable<long> ProfileCompanyID { get; set; }
        public Nullable<System.DateTime> CreatedDate { get; set; }
        public Nullable<System.DateTime> LastModifiedDate { get; set; }
        public Nullable<bool> IsMale { get; set; }
        /// <summary>
        /// This pair is separate from CurrentLatitude and CurrentLongitude further down. Nothing
        /// here copies values between the two pairs.
        /// </summary>
        public Nullable<double> Latitude { get; set; }
        public Nullable<double> Longitude { get; set; }
        public Nullable<bool> isOnCall { get; set; }
        /// <summary>
        /// Like every Nullable&lt;bool&gt; flag in this class, null is a third state distinct from
        /// false. Readers must choose how to treat null, for example by testing == true, which
        /// counts null as not granted.
        /// </summary>
        public Nullable<bool> CanEditVocab { get; set; }
        public string PayrollNumber { get; set; }
        public string EmployeeNumber { get; set; }
        public Nullable<bool> CanUnassignItems { get; set; }
        public Nullable<bool> CanReassignItems { get; set; }
        public string ContractorReference { get; set; }
        public Nullable<bool> ShowFavsOnStartup { get; set; }
        public Nullable<bool> ShowMenuOnStartup { get; set; }
        public Nullable<bool> ShowQuicklinkButtons { get; set; }
        public Nullable<bool> CanAccessBackups { get; set; }
        public Nullable<bool> PromptModuleSave { get; set; }
        /// <summary>
        /// Pairs with the StartupGroup navigation property. Neither is kept in step with the other.
        /// </summary>
        public Nullable<int> StartupGroupID { get; set; }
        public Nullable<bool> RestrictJobReassignment { get; set; }
        public Nullable<bool> isCompanyAdmin { get; set; }
        public Nullable<bool> CanDeleteItems { get; set; }
        public Nullable<bool> MobileViewAssets { get; set; }
        public Nullable<bool> MobileEditAssets { get; set; }
        public Nullable<bool> MobileViewCustomers { get; set; }
        public Nullable<bool> MobileEditCustomers { get; set; }
        public Nullable<bool> MobileAddJobs { get; set; }
        public Nullable<bool> MobileAddAssets { get; set; }
        public Nullable<bool> MobileViewStock { get; set; }
        /// <summary>
        /// Pairs with the Permissions navigation property. Setting the ID does not load or replace
        /// the Permissions object.
        /// </summary>
        public Nullable<long> PermissionsID { get; set; }
        public string InitialNavigationURI { get; set; }
        public Nullable<bool> IsEngineer { get; set; }
        public Nullable<long> TeamID { get; set; }
        /// <summary>
        /// This is the first of thirteen charge kinds: normal labour, travel, out of hours,
        /// callout, miles, km, the six ChargeRate variants and break. Each kind repeats across
        /// rate, cost, description and the four ID blocks further down. Adding a kind means
        /// touching every one of those blocks.
        /// </summary>
        public Nullable<decimal> NormalLabourCharge { get; set; }
        public string NormalLabourChargeDescription { get; set; }
        public Nullable<decimal> OutOfHoursLabourCharge { get; set; }
        public string OutOfHoursLabourChargeDescription { get; set; }
        public Nullable<bool> WorkingHoursEnabled { get; set; }
        /// <summary>
        /// There is a start and an end for each weekday. Nothing in this class reads these values
        /// or checks that a start comes before its end.
        /// </summary>
        public Nullable<System.DateTime> Shift1MonStart { get; set; }
        public Nullable<System.DateTime> Shift1MonEnd { get; set; }
        public Nullable<System.DateTime> Shift1TueStart { get; set; }
        public Nullable<System.DateTime> Shift1TueEnd { get; set; }
        public Nullable<System.DateTime> Shift1WedStart { get; set; }
        public Nullable<System.DateTime> Shift1WedEnd { get; set; }
        public Nullable<System.DateTime> Shift1ThuStart { get; set; }
        public Nullable<System.DateTime> Shift1ThuEnd { get; set; }
        public Nullable<System.DateTime> Shift1FriStart { get; set; }
        public Nullable<System.DateTime> Shift1FriEnd { get; set; }
        public Nullable<System.DateTime> Shift1SatStart { get; set; }
        public Nullable<System.DateTime> Shift1SatEnd { get; set; }
        public Nullable<System.DateTime> Shift1SunStart { get; set; }
        public Nullable<System.DateTime> Shift1SunEnd { get; set; }
        public Nullable<bool> Shift1WorksWeekend { get; set; }
        public Nullable<decimal> TravelCharge { get; set; }
        public string TravelChargeDescription { get; set; }
        public Nullable<decimal> CalloutCharge { get; set; }
        public string CalloutChargeDescription { get; set; }
        /// <summary>
        /// This block gives a separate Cost value for each of the four charges above, beside their
        /// rate and description.
        /// </summary>
        public Nullable<decimal> NormalLabourChargeCost { get; set; }
        public Nullable<decimal> OutOfHoursLabourChargeCost { get; set; }
        public Nullable<decimal> TravelChargeCost { get; set; }
        public Nullable<decimal> CalloutChargeCost { get; set; }
        /// <summary>
        /// These day-count and window fields are plain nullable ints. Nothing here rejects negative
        /// values or checks that a past window and its future window fit together.
        /// </summary>
        public Nullable<int> DaysToShowOnMobileDevice { get; set; }
        public Nullable<bool> IsOneJobShowOnMobile { get; set; }
        public Nullable<bool> IsAllJobShownOnMobile { get; set; }
        public Nullable<int> PastDaysToShownOnMobile { get; set; }
        public Nullable<bool> MobileAddExpenses { get; set; }
        public Nullable<bool> MobileAddToDoItems { get; set; }
        public Nullable<int> CalendarStartDays { get; set; }
        public Nullable<int> CalendarEndDays { get; set; }
        public Nullable<bool> IsTeamLeader { get; set; }
        /// <summary>
        /// Returns Fullname unchanged and so follows its rules. No PropertyChanged event names this
        /// property, even when FirstName or SurName change.
        /// </summary>
        public string RecentFormatString
        {
            get
            {
                return Fullname;
            }
        }

        public Nullable<double> BatteryPower { get; set; }
        public Nullable<double> Speed { get; set; }
        public Nullable<double> Altitude { get; set; }
        public Nullable<double> Direction { get; set; }
        public Nullable<double> GPSFrequency { get; set; }
        /// <summary>
        /// These are doubles, while GPSTrackingStartTime and GPSTrackingEndTime below are
        /// DateTimes. No member converts between the two forms.
        /// </summary>
        public Nullable<double> StartTime { get; set; }
        public Nullable<double> EndTime { get; set; }
        public Nullable<System.DateTime> GPSTrackingStartTime { get; set; }
        public Nullable<System.DateTime> GPSTrackingEndTime { get; set; }
        /// <summary>
        /// This string lives alongside the seven GpsMon to GpsSun flags at the end of the scalar
        /// properties. Nothing here keeps the two descriptions of the tracking days consistent.
        /// </summary>
        public string GPSTrackingDays { get; set; }
        public string GPSTrackingDataID { get; set; }
        public Nullable<long> UserGPSTrackID { get; set; }
        public Nullable<decimal> MilesCharge { get; set; }
        public Nullable<decimal> MilesChargeCost { get; set; }
        public string MilesChargeDescription { get; set; }
        public Nullable<decimal> KmCharge { get; set; }
        public Nullable<decimal> KmChargeCost { get; set; }
        public string KmChargeDescription { get; set; }
        /// <summary>
        /// These are six numbered charge variants. Each has a rate, a cost and a description, and
        /// each also appears in the four ID blocks further down.
        /// </summary>
        public Nullable<decimal> ChargeRate1_25 { get; set; }
        public Nullable<decimal> ChargeCost1_25 { get; set; }
        public string ChargeCostDescription1_25 { get; set; }
        public Nullable<decimal> ChargeRate1_5 { get; set; }
        public Nullable<decimal> ChargeCost1_5 { get; set; }
        public string ChargeCostDescription1_5 { get; set; }
        public Nullable<decimal> ChargeRate1_75 { get; set; }
        public Nullable<decimal> ChargeCost1_75 { get; set; }
        public string ChargeCostDescription1_75 { get; set; }
        public Nullable<decimal> ChargeRate2_0 { get; set; }
        public Nullable<decimal> ChargeCost2_0 { get; set; }
        public string ChargeCostDescription2_0 { get; set; }
        public Nullable<decimal> ChargeRate2_25 { get; set; }
        public Nullable<decimal> ChargeCost2_25 { get; set; }
        public string ChargeCostDescription2_25 { get; set; }
        public Nullable<decimal> ChargeRate2_5 { get; set; }
        public Nullable<decimal> ChargeCost2_5 { get; set; }
        public string ChargeCostDescription2_5 { get; set; }
        public Nullable<bool> AutoRefreshGPSMap { get; set; }
        public Nullable<bool> AlwaysShowCurrentPosition { get; set; }
        public Nullable<double> CurrentLatitude { get; set; }
        public Nullable<double> CurrentLongitude { get; set; }
        public Nullable<bool> IsShowLastPosition { get; set; }
        public Nullable<bool> MobileViewExpenses { get; set; }
        public Nullable<bool> MobileEditExpenses { get; set; }
        public Nullable<bool> MobileViewTasks { get; set; }
        public Nullable<bool> MobileEditTasks { get; set; }
        public Nullable<bool> IsFileSyncEnabled { get; set; }
        public Nullable<bool> IsAutoDownload { get; set; }
        public Nullable<bool> IsFormRequired { get; set; }
        public Nullable<bool> MobileViewUserForms { get; set; }
        public Nullable<bool> forceGPS { get; set; }
        public Nullable<bool> IsAutoScheduleEnabled { get; set; }
        public Nullable<bool> IsHistoryEnabled { get; set; }
        public string ServiceLink { get; set; }
        public Nullable<bool> IsAutoSaveOnMobileEnabled { get; set; }
        public Nullable<int> AutoSaveOnMobileFrequency { get; set; }
        public Nullable<int> MaxCountOfJobsOnMobile { get; set; }
        /// <summary>
        /// Every ColumnsVisibilityId field pairs with a navigation property of the matching
        /// ColumnsVisibility_ type below. There are fourteen such pairs, and none of them is kept
        /// in sync automatically.
        /// </summary>
        public Nullable<int> JobColumnsVisibilityId { get; set; }
        public Nullable<int> AssetColumnsVisibilityId { get; set; }
        public Nullable<decimal> PayRate { get; set; }
        public string UserTaxID { get; set; }
        public string UserTaxCode { get; set; }
        public Nullable<decimal> UserTaxValue { get; set; }
        public Nullable<bool> IsLoggedInPreviously { get; set; }
        public Nullable<bool> IsReminderEnabled { get; set; }
        public Nullable<int> FilterPrevDaysCount { get; set; }
        public Nullable<int> FilterNextDaysCount { get; set; }
        /// <summary>
        /// The break charge is the thirteenth charge kind. Its description, cost and rate are
        /// listed in a different order from the others, which has no effect on behaviour.
        /// </summary>
        public string BreakChargeDescription { get; set; }
        public Nullable<decimal> BreakChargeCost { get; set; }
        public Nullable<decimal> BreakChargeRate { get; set; }
        public Nullable<int> BeforeServiceDateExpireDaysAlert { get; set; }
        public Nullable<int> BeforeAssetExpireWarrentlyEndDaysAlert { get; set; }
        public Nullable<int> BeforeAssetExpireOtherWarrentlyEndDaysAlert { get; set; }
        public Nullable<bool> MobileViewQuotes { get; set; }
        public Nullable<bool> MobileEditQuotes { get; set; }
        public Nullable<bool> MobileAddQuotes { get; set; }
        public Nullable<int> UserSubscriptionType { get; set; }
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
        public Nullable<bool> NoTshOnNonWorking { get; set; }
        public Nullable<bool> StartEndBasedOnWorking { get; set; }
        public Nullable<bool> StartEndJobBasedOnWorking { get; set; }
        public Nullable<bool> PoliceCheck { get; set; }
        public Nullable<bool> RefCheck { get; set; }
        public Nullable<int> RegionID { get; set; }
        public Nullable<int> ProjectColumnsVisibilityId { get; set; }
        public Nullable<bool> DisableNotificationSoundOnMobile { get; set; }
        public Nullable<bool> OnlyLoggedUserTsh { get; set; }
        public Nullable<int> StockColumnsVisibilityId { get; set; }
        public Nullable<int> InvoiceColumnsVisibilityId { get; set; }
        public Nullable<int> POColumnsVisibilityId { get; set; }
        public Nullable<int> CNColumnsVisibilityId { get; set; }
        public Nullable<int> OrderColumnsVisibilityId { get; set; }
        public Nullable<int> ContractColumnsVisibilityId { get; set; }
        public Nullable<int> CustomerColumnsVisibilityId { get; set; }
        public Nullable<int> SiteColumnsVisibilityId { get; set; }
        public Nullable<int> SupplierColumnsVisibilityId { get; set; }
        public Nullable<int> FutureDaysOfInvoicesForMobile { get; set; }
        public Nullable<int> PastDaysOfInvoicesForMobile { get; set; }
        public Nullable<bool> HoursBillable { get; set; }
        public Nullable<byte> PayType { get; set; }
        /// <summary>
        /// This is the first of four ID blocks: sales tax, purchase tax, payroll reference and
        /// stock. Each lists the thirteen charge kinds in the same order, so a kind added to one
        /// block belongs in all four.
        /// </summary>
        public Nullable<long> NormalLabourChargeSalesTaxID { get; set; }
        public Nullable<long> TravelChargeSalesTaxID { get; set; }
        public Nullable<long> OutOfHoursLabourChargeSalesTaxID { get; set; }
        public Nullable<long> CalloutChargeSalesTaxID { get; set; }
        public Nullable<long> MilesChargeSalesTaxID { get; set; }
        public Nullable<long> KmChargeSalesTaxID { get; set; }
        public Nullable<long> Charge1_25SalesTaxID { get; set; }
        public Nullable<long> Charge1_5SalesTaxID { get; set; }
        public Nullable<long> Charge1_75SalesTaxID { get; set; }
        public Nullable<long> Charge2_0SalesTaxID { get; set; }
        public Nullable<long> Charge2_25SalesTaxID { get; set; }
        public Nullable<long> Charge2_5SalesTaxID { get; set; }
        public Nullable<long> BreakChargeSalesTaxID { get; set; }
        public Nullable<long> NormalLabourChargePurchaseTaxID { get; set; }
        public Nullable<long> TravelChargePurchaseTaxID { get; set; }
        public Nullable<long> OutOfHoursLabourChargePurchaseTaxID { get; set; }
        public Nullable<long> CalloutChargePurchaseTaxID { get; set; }
        public Nullable<long> MilesChargePurchaseTaxID { get; set; }
        public Nullable<long> KmChargePurchaseTaxID { get; set; }
        public Nullable<long> Charge1_25PurchaseTaxID { get; set; }
        public Nullable<long> Charge1_5PurchaseTaxID { get; set; }
        public Nullable<long> Charge1_75PurchaseTaxID { get; set; }
        public Nullable<long> Charge2_0PurchaseTaxID { get; set; }
        public Nullable<long> Charge2_25PurchaseTaxID { get; set; }
        public Nullable<long> Charge2_5PurchaseTaxID { get; set; }
        public Nullable<long> BreakChargePurchaseTaxID { get; set; }
        public Nullable<long> NormalLabourChargePayrollRefID { get; set; }
        public Nullable<long> TravelChargePayrollRefID { get; set; }
        public Nullable<long> OutOfHoursLabourChargePayrollRefID { get; set; }
        public Nullable<long> CalloutChargePayrollRefID { get; set; }
        public Nullable<long> MilesChargePayrollRefID { get; set; }
        public Nullable<long> KmChargePayrollRefID { get; set; }
        public Nullable<long> Charge1_25PayrollRefID { get; set; }
        public Nullable<long> Charge1_5PayrollRefID { get; set; }
        public Nullable<long> Charge1_75PayrollRefID { get; set; }
        public Nullable<long> Charge2_0PayrollRefID { get; set; }
        public Nullable<long> Charge2_25PayrollRefID { get; set; }
        public Nullable<long> Charge2_5PayrollRefID { get; set; }
        public Nullable<long> BreakChargePayrollRefID { get; set; }
        public Nullable<long> NormalLabourChargeStockID { get; set; }
        public Nullable<long> TravelChargeStockID { get; set; }
        public Nullable<long> OutOfHoursLabourChargeStockID { get; set; }
        public Nullable<long> CalloutChargeStockID { get; set; }
        public Nullable<long> MilesChargeStockID { get; set; }
        public Nullable<long> KmChargeStockID { get; set; }
        public Nullable<long> Charge1_25StockID { get; set; }
        public Nullable<long> Charge1_5StockID { get; set; }
        public Nullable<long> Charge1_75StockID { get; set; }
        public Nullable<long> Charge2_0StockID { get; set; }
        public Nullable<long> Charge2_25StockID { get; set; }
        public Nullable<long> Charge2_5StockID { get; set; }
        public Nullable<long> BreakChargeStockID { get; set; }
        public Nullable<bool> CheckForSkillsetsAndTypes { get; set; }
        public Nullable<bool> MobileViewInvoices { get; set; }
        public Nullable<bool> MobileEditInvoices { get; set; }
        public Nullable<bool> MobileAddInvoices { get; set; }
        public Nullable<bool> EnableCustomerPayments { get; set; }
        public Nullable<int> CustomerPaymentsFutureDays { get; set; }
        public Nullable<int> CustomerPaymentsPastDays { get; set; }
        public Nullable<bool> MobileViewPayments { get; set; }
        public Nullable<bool> MobileAddPayments { get; set; }
        public string CurrentMacAddress { get; set; }
        public Nullable<bool> SeparateCalendar { get; set; }
        public Nullable<int> FutureDaysForTshOnMob { get; set; }
        public Nullable<int> PastDaysForTshOnMob { get; set; }
        public Nullable<bool> MobileViewTimesheets { get; set; }
        public Nullable<int> ContactColumnsVisibilityId { get; set; }
        public Nullable<int> UserColumnsVisibilityId { get; set; }
        /// <summary>
        /// TeamID, RegionID and SupplierID have no navigation property in this class. Related
        /// records must be looked up by ID elsewhere.
        /// </summary>
        public Nullable<int> SupplierID { get; set; }
        public Nullable<bool> IsSubcontractor { get; set; }
        /// <summary>
        /// These are the day-of-week tracking flags. They are stored independently of the
        /// GPSTrackingDays string.
        /// </summary>
        public Nullable<bool> GpsMon { get; set; }
        public Nullable<bool> GpsTue { get; set; }
        public Nullable<bool> GpsWed { get; set; }
        public Nullable<bool> GpsThu { get; set; }
        public Nullable<bool> GpsFri { get; set; }
        public Nullable<bool> GpsSat { get; set; }
        public Nullable<bool> GpsSun { get; set; }

        /// <summary>
        /// Single-object navigation properties are not created by the constructor, unlike the
        /// collections, so they stay null until assigned. Code reading them, as TrialText does with
        /// ProfileCompany, must check for null first.
        /// </summary>
        public virtual ColumnsVisibility_AssetsList AssetColumnsVisibility { get; set; }
        public virtual ColumnsVisibility_CNList CNColumnsVisibility { get; set; }
        public virtual ColumnsVisibility_ContactList ContactColumnsVisibility { get; set; }
        public virtual ColumnsVisibility_ContractList ContractColumnsVisibility { get; set; }
        public virtual ColumnsVisibility_CustomerList CustomerColumnsVisibility { get; set; }
        public virtual ICollection<GPSTrackingData> GPSTrackingData { get; set; }
        public virtual ColumnsVisibility_InvoiceList InvoiceColumnsVisibility { get; set; }
        public virtual ColumnsVisibility_JobsList JobColumnsVisibility { get; set; }
        public virtual ICollection<MobileOrders> MobileOrders { get; set; }
        public virtual ICollection<Mobile_AssetDetails_Order> Mobile_AssetDetails_Order { get; set; }
        public virtual ICollection<Mobile_CustomerDetails_Order> Mobile_CustomerDetails_Order { get; set; }
        public virtual ICollection<Mobile_JDTimesheets_Order> Mobile_JDTimesheets_Order { get; set; }
        public virtual ICollection<Mobile_JobDetails_Order> Mobile_JobDetails_Order { get; set; }
        public virtual ColumnsVisibility_OrderList OrderColumnsVisibility { get; set; }
        public virtual ColumnsVisibility_POList POColumnsVisibility { get; set; }
        public virtual ICollection<ProfileData_Favourites> ProfileData_Favourites { get; set; }
        public virtual Permissions Permissions { get; set; }
        public virtual Profiles Profile { get; set; }
        public virtual Companies ProfileCompany { get; set; }
        public virtual ColumnsVisibility_ProjectsList ProjectColumnsVisibility { get; set; }
        public virtual ColumnsVisibility_SiteList SiteColumnsVisibility { get; set; }
        public virtual Users_GroupsAuth StartupGroup { get; set; }
        public virtual ICollection<User_TeamsAuth> User_TeamsAuth { get; set; }
        public virtual ColumnsVisibility_StockList StockColumnsVisibility { get; set; }
        public virtual ColumnsVisibility_SupplierList SupplierColumnsVisibility { get; set; }
        public virtual ColumnsVisibility_UsersList UserColumnsVisibility { get; set; }
        public virtual ICollection<Users_Groups_Assignment> Users_Groups_Assignment { get; set; }

        /// <summary>
        /// Only the FirstName and SurName setters raise this event. Every other property changes
        /// silently.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local first means the null check and the call see the same
            // value, even if the last handler unsubscribes in between.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// C# concatenation treats null as empty, so the result is never null and is not trimmed.
        /// For example, Firstname "Ann" with a null Surname gives "Ann ", and two null names give "
        /// ".
        /// </summary>
        public string Fullname
        {
            get
            {
                return Firstname + " " + Surname;
            }
        }
        /// <summary>
        /// Each non-empty part gets ", " appended, then Trim drops the trailing space and TrimEnd
        /// drops the trailing comma. Example: Address1 "1 High St" plus City "Leeds" gives "1 High
        /// St, Leeds, ", then "1 High St, Leeds,", and finally "1 High St, Leeds". When every part
        /// is empty the result is "". A part made only of spaces is not empty and is kept.
        /// </summary>
        public string FullAddress
        {
            get
            {
                return (""
                + ((string.IsNullOrEmpty(Address1) == true) ? "" : Address1 + ", ")
                + ((string.IsNullOrEmpty(Address2) == true) ? "" : Address2 + ", ")
                + ((string.IsNullOrEmpty(Address3) == true) ? "" : Address3 + ", ")
                + ((string.IsNullOrEmpty(Address4) == true) ? "" : Address4 + ", ")
                + ((string.IsNullOrEmpty(City) == true) ? "" : City + ", ")
                + ((string.IsNullOrEmpty(State) == true) ? "" : State + ", ")
                + ((string.IsNullOrEmpty(ZipCode) == true) ? "" : ZipCode + ", ")
                + ((string.IsNullOrEmpty(Country) == true) ? "" : Country + ", "))
                .Trim().TrimEnd(',');
            }
        }
        /// <summary>
        /// This uses the same joining and trimming steps as FullAddress but stops after State.
        /// ZipCode and Country never appear in this string.
        /// </summary>
        public string FullAddressGeo
        {
            get
            {
                return (""
                + ((string.IsNullOrEmpty(Address1) == true) ? "" : Address1 + ", ")
                + ((string.IsNullOrEmpty(Address2) == true) ? "" : Address2 + ", ")
                + ((string.IsNullOrEmpty(Address3) == true) ? "" : Address3 + ", ")
                + ((string.IsNullOrEmpty(Address4) == true) ? "" : Address4 + ", ")
                + ((string.IsNullOrEmpty(City) == true) ? "" : City + ", ")
                + ((string.IsNullOrEmpty(State) == true) ? "" : State + ", "))
                .Trim().TrimEnd(',');
            }
        }

        /// <summary>
        /// Wrapper over Firstname that also notifies Fullname, because Fullname is derived from it.
        /// Binding to Firstname directly would skip both notifications.
        /// </summary>
        // Not written to JSON: it only wraps Firstname, and with camel-case names (the web defaults the pages read
        // with) both would be the same property and the profile could not be read at all.
        [System.Text.Json.Serialization.JsonIgnore]
        public string FirstName
        {
            get
            {
                return Firstname;
            }
            set
            {
                // The backing field is written before either event is raised, so a handler that
                // reads Fullname already sees the new name. Both events fire on every set, even
                // when the value is unchanged.
                Firstname = value;
                OnPropertyChanged("FirstName");
                OnPropertyChanged("Fullname");
            }
        }

        /// <summary>
        /// Wrapper over Surname that also notifies Fullname. Binding to Surname directly would skip
        /// both notifications.
        /// </summary>
        // Not written to JSON: it only wraps Surname, and with camel-case names (the web defaults the pages read
        // with) both would be the same property and the profile could not be read at all.
        [System.Text.Json.Serialization.JsonIgnore]
        public string SurName
        {
            get
            {
                return Surname;
            }
            set
            {
                Surname = value;
                OnPropertyChanged("SurName");
                OnPropertyChanged("Fullname");
            }
        }

        /// <summary>
        /// The text is computed on each read from ProfileCompany and UserSubscriptionType. It has
        /// no backing field and raises no change event.
        /// </summary>
        public string TrialText
        {
            get
            {
                // Only a loaded company with SubscriptionStatus 0 can produce text. A null
                // ProfileCompany or any other status falls through to the empty string.
                if (this != null && this.ProfileCompany != null && this.ProfileCompany.SubscriptionStatus == 0)
                {
                    // This compares against local time from DateTime.Now. When TrialEndDate equals
                    // or precedes that moment, the else branch is taken.
                    if (ProfileCompany.TrialEndDate > DateTime.Now)
                    {                        
                        if (UserSubscriptionType.HasValue)
                        {
                            // Example: with the trial still running, a UserSubscriptionType of 1
                            // gives "Advanced Plan" and a value of 3 gives "Standard Plan". A null
                            // type skips this return and reaches the empty string at the end.
                            return UserSubscriptionType == 1 ? "Advanced Plan" : "Standard Plan";
                        }                        
                    }
                    else
                    {
                        // This is reached only for status 0 with a trial end that is not in the
                        // future, whatever the user's subscription type.
                        return "Click buy now to get started";
                    }
                }
                // Every other case returns the empty string, never null, so callers can display
                // the result directly.
                return "";
            }
        }


    }
}
