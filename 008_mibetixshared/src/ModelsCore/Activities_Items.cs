/*
 * Models one job line: its database columns, its related collections and navigation entities, and
 * many computed properties that views bind to. Computed values come from the linked Activity,
 * Quote, visit days and timesheets. Some also come from per-request values: when
 * AppContext3.isBlazor is true they are read from AppContext3.Current, otherwise from
 * AppContext2.Current.Session, and they are stored as UTF-8 text. IsThisJobFixedPrice decides
 * between fixed-price and timesheet-based totals, and those totals feed the markup figures. The
 * date setters keep the start and end consistent and raise PropertyChanged, but most computed
 * getters raise nothing, so callers use the Update, Refresh and Raise methods to trigger re-reads.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using Newtonsoft.Json;
using mibetix;
using Microsoft.AspNetCore.Components;
using mibetix.shared;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsEx.MiniEntities;

namespace mibetix.shared.ModelsCore
{
    /// <summary>
    /// Computed properties don't notify on their own; only the members that call OnPropertyChanged
    /// or NotifyPropertyChanged raise PropertyChanged. The async and sync Dispose methods have
    /// empty bodies, so disposing releases nothing held by this class.
    /// </summary>
    public class Activities_Items : INotifyPropertyChanged, IAsyncDisposable, IDisposable
    {
        /// <summary>
        /// Only the Totalsellingofquotes setter writes this field, and that property's getter
        /// recomputes from the quote items instead of reading it back.
        /// </summary>
        private decimal _totalsellingofquotes;

        /// <summary>
        /// Backing value for SelectedDate. TimesheetBySelectedDate uses it to pick the timesheet
        /// row for one calendar day.
        /// </summary>
        private DateTime? _selectedDate;

        public bool updateAddress;
        /// <summary>
        /// These lowercase public fields are separate from the JobBillingPostalName and
        /// JobActivity* properties of the same spelling, and those properties never write to them.
        /// JobFormatedCustomerContactMultiLineAddress and GetActivityItemQuery read these fields
        /// directly, so they must be filled by outside code before those members give useful text.
        /// </summary>
        public string jobBillingPostalName;
        public string jobActivityAddress1;
        public string jobActivityAddress2;
        public string jobActivityAddress3;
        public string jobActivityAddress4;
        public string jobActivityCity;
        public string jobActivityState;
        public string jobActivityPostcode;
        public string jobActivityCountry;

        private object baseRates;
        private bool isUserRatesSelected;

        /// <summary>
        /// The constructor does nothing. The collection properties get empty lists from their
        /// initializers, and every navigation property starts null.
        /// </summary>
        public Activities_Items()
        {
        }

        public long ActivityItemID { get; set; }
        public long ActivityID { get; set; }
        public Guid? AssetID { get; set; }
        public int? CustomerID { get; set; }
        public int? ContactID { get; set; }
        public long? StockID { get; set; }
        public DateTime? ProposedDate { get; set; }
        /// <summary>
        /// Although typed as DateTime, the Activities_Items_Types2 setter stores a duration here as
        /// today's midnight plus the type's proposed timespan. For example, a 2 hour duration
        /// becomes today at 02:00.
        /// </summary>
        public DateTime? ProposedDuration { get; set; }
        public DateTime? ActualDuration { get; set; }
        public DateTime? ScheduledDate { get; set; }
        public Guid? AssignedUser { get; set; }
        public string AddedBy { get; set; }
        public DateTime DateAdded { get; set; }
        public int? Status { get; set; }
        public int? ActivityItemTypeID { get; set; }
        public string ActivityItemName { get; set; }
        public bool IsComplete { get; set; }
        public long QuoteID { get; set; }
        public string ActivityItemDetails { get; set; }
        public int? UserSkillSetID { get; set; }
        public DateTime? SLAExpiryTime { get; set; }
        public DateTime? ActivityItemCompletionTime { get; set; }
        public string Signature1 { get; set; }
        public string Signature2 { get; set; }
        public bool? IsCancelled { get; set; }
        public string Spare1 { get; set; }
        public string Spare2 { get; set; }
        public string Spare3 { get; set; }
        public string Spare4 { get; set; }
        public string Spare5 { get; set; }
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }
        public bool? InActive { get; set; }
        public string AssignedUserName { get; set; }
        public bool? NextServiceDateBooked { get; set; }
        public bool? NeedsNewServiceDate { get; set; }
        public bool? ShowInScheduler { get; set; }
        public bool? Paid { get; set; }
        public decimal? AmountPaid { get; set; }
        public DateTime? TravelTime { get; set; }
        public DateTime? BreakTime { get; set; }
        public bool? IsQuote { get; set; }
        public bool? IsChargeable { get; set; }
        public long? OriginatingRequestID { get; set; }
        public string UserDefinedReference { get; set; }
        public string PrintName1 { get; set; }
        public string PrintName2 { get; set; }
        public DateTime? ArrivalTime { get; set; }
        public DateTime? Overtime { get; set; }
        public string CustomerOrderNumber { get; set; }
        public string FurtherworksDesc { get; set; }
        public DateTime? DueBy { get; set; }
        public Guid? RelatedJobID { get; set; }
        public DateTime? CalloutTime { get; set; }
        public DateTime? DoubleTime { get; set; }
        public int? Fault1ID { get; set; }
        public int? Fault2ID { get; set; }
        public int? Fault3ID { get; set; }
        public int? Fault4ID { get; set; }
        public bool? Reviewed { get; set; }
        public bool? LeadGenerated { get; set; }
        public string AssignedUserEmail { get; set; }
        public string AssignedUserMobile { get; set; }
        public DateTime? MilesTime { get; set; }
        public DateTime? KmTime { get; set; }
        public DateTime? Time1_25 { get; set; }
        public DateTime? Time1_5 { get; set; }
        public DateTime? Time1_75 { get; set; }
        public DateTime? Time2_0 { get; set; }
        public DateTime? Time2_25 { get; set; }
        public DateTime? Time2_5 { get; set; }
        public decimal? Miles { get; set; }
        public decimal? KM { get; set; }
        public string PONumber { get; set; }
        public string DropboxLink1 { get; set; }
        public string DropboxLink2 { get; set; }
        public string DropboxLink3 { get; set; }
        public string DropboxLink4 { get; set; }
        public long? ContractID { get; set; }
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
        public int? TypeOfBill { get; set; }
        public Guid? ActivityItemGUID { get; set; }
        public Guid? ERPRef { get; set; }
        public DateTime? ActivityItemEndDateTime { get; set; }
        public int? TypeOfChargeRates { get; set; }
        public bool? IsChargeRatesOverriden { get; set; }
        /// <summary>
        /// Job-level fixed price. When it is non-null, IsThisJobFixedPrice is true and both
        /// CalculatedJobFixedPrice and FixedPriceFullText use this value ahead of any job-type or
        /// customer price.
        /// </summary>
        public long? JobFixedPrice { get; set; }
        /// <summary>
        /// Holds TimeSpan ticks, not minutes or hours; EstimatedDuration2 converts in both
        /// directions.
        /// </summary>
        public long? EstimatedDuration { get; set; }
        public int? EstimatedPeopleRequired { get; set; }
        public long? RelatedActivityItemQuoteID { get; set; }
        public DateTime? ScheduledDateUTC { get; set; }
        public bool? ChargeRateNotNull { get; set; }
        public Guid? SalesPersonUserID { get; set; }
        public string SalesPersonUserName { get; set; }
        public int? TypeOfChargeCost { get; set; }
        public bool? ChargeCostNotNull { get; set; }
        public DateTime? LastUpdated { get; set; }
        public bool? CompletedFromMobile { get; set; }
        public bool? PenciledIn { get; set; }
        public bool? FurtherWorkRequiredOff { get; set; }
        public int? OtherAddressId { get; set; }
        public bool? IsConditionsMet { get; set; }
        public int? TrackingType { get; set; }
        public DateTime? TriggerDate { get; set; }
        public int? AppearDaysBefore { get; set; }
        public bool? IsLastDate { get; set; }
        public DateTime? RenewalDate { get; set; }
        public long? AssetsTrackedFieldsID { get; set; }
        public bool? isServiceDate { get; set; }
        public double? CalcDurationSum { get; set; }
        public double? TotalCalculatedNetPriceSum { get; set; }
        public double? TotalCalculatedLabourSum { get; set; }
        public double? TotalCalculatedPartsSum { get; set; }
        public double? GrossSum { get; set; }
        public double? TaxSum { get; set; }
        public int? BeforeDueEmailSent { get; set; }
        public string BeforeDueEmailSentError { get; set; }
        public int? BeforeDueSMSSent { get; set; }
        public string BeforeDueSMSSentError { get; set; }

        /// <summary>
        /// Each collection starts as an empty list, so the Sum, Any and Where calls in the computed
        /// properties work on a fresh instance without null checks. Assigning null to one of them
        /// would make those getters throw.
        /// </summary>
        public virtual ICollection<Activities_Items_Assets> Activities_Items_Assets { get; set; } = new List<Activities_Items_Assets>();
        public virtual ICollection<Activities_Items_CustomFormDetailsNID> Activities_Items_CustomFormDetailsNID { get; set; } = new List<Activities_Items_CustomFormDetailsNID>();
        public virtual ICollection<Activities_Items_Day> Activities_Items_Day { get; set; } = new List<Activities_Items_Day>();
        public virtual ICollection<Activities_Items_FaultCodes_Mapping> Activities_Items_FaultCodes_Mapping { get; set; } = new List<Activities_Items_FaultCodes_Mapping>();
        public virtual ICollection<Activities_Items_FurtherItems> Activities_Items_FurtherItems { get; set; } = new List<Activities_Items_FurtherItems>();
        public virtual ICollection<Activities_Items_Images> Activities_Items_Images { get; set; } = new List<Activities_Items_Images>();
        public virtual ICollection<Activities_Items_ServiceListItems> Activities_Items_ServiceListItems { get; set; } = new List<Activities_Items_ServiceListItems>();
        public virtual ICollection<Activities_Items_Skillsets_Mapping> Activities_Items_Skillsets_Mapping { get; set; } = new List<Activities_Items_Skillsets_Mapping>();
        public virtual ICollection<Activities_Items_Timesheet> Activities_Items_Timesheet { get; set; } = new List<Activities_Items_Timesheet>();

        public virtual ICollection<Activities_Items_UserAssociations> Activities_Items_UserAssociations { get; set; } = new List<Activities_Items_UserAssociations>();
        public virtual ICollection<Assets_Parts_ServiceDates> Assets_Parts_ServiceDates { get; set; } = new List<Assets_Parts_ServiceDates>();
        public virtual ICollection<Assets_ServiceDates> Assets_ServiceDates { get; set; } = new List<Assets_ServiceDates>();
        public virtual ICollection<Customers_ServiceDates> Customers_ServiceDates { get; set; } = new List<Customers_ServiceDates>();
        public virtual ICollection<Documents> Documents { get; set; } = new List<Documents>();
        public virtual ICollection<Expenses> Expenses { get; set; } = new List<Expenses>();
        public virtual ICollection<HierarchyCompanyLookup> HierarchyCompanyLookup { get; set; } = new List<HierarchyCompanyLookup>();
        public virtual ICollection<HistoryNotes> HistoryNotes { get; set; } = new List<HistoryNotes>();

        public virtual ICollection<JobRequests> JobRequests { get; set; } = new List<JobRequests>();

        public virtual ICollection<PurchaseOrders_Items> PurchaseOrders_Items { get; set; } = new List<PurchaseOrders_Items>();
        public virtual ICollection<Quotes_Items> Quotes_Items { get; set; } = new List<Quotes_Items>();
        public virtual ICollection<Reminders> Reminders { get; set; } = new List<Reminders>();
        public virtual ICollection<ToDoListItems> ToDoListItems { get; set; } = new List<ToDoListItems>();
        public virtual ICollection<Todo_List> Todo_List { get; set; } = new List<Todo_List>();
        /// <summary>
        /// Raised only through OnPropertyChanged and NotifyPropertyChanged, both of which skip the
        /// call when no handler is attached.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Most address, contact, region, calendar and fixed-price lookups go through this
        /// reference. When it is null, those getters fall back to empty strings, null or other
        /// sources as each one states.
        /// </summary>
        public virtual Activities Activity { get; set; }

        public virtual Activities_Items_Types ActivityItemType { get; set; }
        public virtual Assets Asset { get; set; }
        public virtual Assets_TrackedFields AssetsTrackedFields { get; set; }
        public virtual Customers_Contracts Contract { get; set; }
        public virtual Customers Customer { get; set; }
        public virtual Customers_Contacts Contact { get;  set; }
        public virtual FaultCodes Fault1 { get; set; }
        public virtual FaultCodes Fault2 { get; set; }
        public virtual FaultCodes Fault3 { get; set; }
        public virtual FaultCodes Fault4 { get; set; }
        public virtual JobRequests OriginatingRequest { get; set; }
        /// <summary>
        /// When present, the address getters prefer this over the site or customer billing address,
        /// but the address setters never write to it.
        /// </summary>
        public virtual Customers_Addresses OtherAddress { get; set; }
        public virtual Quotes Quote { get; set; }
        public virtual Activities_Items_Status StatusNavigation { get; set; }
        public virtual Stock Stock { get; set; }
        public virtual Users_Skillsets UserSkillSet { get; set; }

        /// <summary>
        /// Builds one line of dated notes for mobile forms, such as "05/03/2024: replaced valve;
        /// 06/03/2024: tested". Only timesheets with non-empty Notes are used, and it returns an
        /// empty string when none qualify.
        /// </summary>
        public string TimesheetNotesForFormsMobile
        {
            get
            {
                var source = new List<Activities_Items_Timesheet>();
                source.AddRange(Activities_Items_Timesheet.Where(t => !string.IsNullOrEmpty(t.Notes)));
                if (!source.Any())
                    return string.Empty;

                #region initialize the culture
                // The preallocated array is replaced by the out argument of TryGetValue.
                // CompanyCountry must be present as UTF-8 text that CountryXMLHelper can
                // deserialize.
                byte[] value = new byte[500];
                if (AppContext3.isBlazor)
                    AppContext3.Current.TryGetValue("CompanyCountry", out value);
                else
                    AppContext2.Current.Session.TryGetValue("CompanyCountry", out value);

                // The culture is the company country's CultureInfo name when that object and its
                // name exist. Otherwise it is the current thread culture, and dates are formatted
                // with its short date pattern "d".
                Countries companyCountry = CountryXMLHelper.deserializeCountries(Encoding.UTF8.GetString(value));
                CultureInfo currentCultureInfo = new CultureInfo((companyCountry != null) ? ((companyCountry.CultureInfo == null) ? CultureInfo.CurrentCulture.Name : companyCountry.CultureInfo) : CultureInfo.CurrentCulture.Name);
                #endregion

                // Ordering by a nullable date places undated rows first. Those rows contribute an
                // empty date, giving ": note".
                return string
                    .Join("; ", source
                        .Where(ts => !string.IsNullOrEmpty(ts.Notes))
                        .OrderBy(ts => ts.TimesheetItemDate)
                        .Select(t => (t.TimesheetItemDate.HasValue == true ? t.TimesheetItemDate.Value.ToString("d", currentCultureInfo) : string.Empty) + ": " + t.Notes));
            }
        }

        /// <summary>
        /// Builds multi-line notes for printed forms: each block is "UserName date" followed by a
        /// line break and the note, and blocks are separated by a blank line. It returns an empty
        /// string when no timesheet has notes.
        /// </summary>
        public string TimesheetNotesForForms
        {
            get
            {
                var source = new List<Activities_Items_Timesheet>();
                source.AddRange(Activities_Items_Timesheet.Where(t => !string.IsNullOrEmpty(t.Notes)));
                if (!source.Any())
                    return string.Empty;

                #region initialize the culture

                byte[] value = new byte[500]; 
                if (AppContext3.isBlazor)
                    AppContext3.Current.TryGetValue("NameId", out value);
                else
                    AppContext2.Current.Session.TryGetValue("NameId", out value);


                // NameId must hold GUID text. The Guid constructor throws FormatException on
                // anything else, so a request without a signed-in user identity fails here before
                // any notes are formatted.
                string myname = Convert.ToString(Encoding.UTF8.GetString(value));

                Guid? userGuid = new Guid(myname);

                #region | Load Company Index |

                byte[] valueCompanyID = new byte[500];
                if (AppContext3.isBlazor)
                    AppContext3.Current.TryGetValue("CompanyID", out valueCompanyID);
                else
                    AppContext2.Current.Session.TryGetValue("CompanyID", out valueCompanyID);


                // CompanyID must be integer text. Convert.ToInt64 throws on non-numeric content.
                long CompanyId = Convert.ToInt64(Encoding.UTF8.GetString(valueCompanyID));

                #endregion

                #region retrieve Culture
                byte[] value2 = new byte[500];
                if (AppContext3.isBlazor)
                    AppContext3.Current.TryGetValue("CompanyCountry", out value2);
                else
                    AppContext2.Current.Session.TryGetValue("CompanyCountry", out value2);

                Countries companyCountry = CountryXMLHelper.deserializeCountries(Encoding.UTF8.GetString(value2));
                // Because userGuid is always built from the Guid constructor above, the first
                // condition is never taken. The culture therefore comes from the company country
                // when set, and otherwise from the current culture.
                CultureInfo currentCultureInfo = new CultureInfo(!userGuid.HasValue ? CultureInfo.CurrentCulture.Name : (companyCountry == null || companyCountry.CultureInfo == null ? CultureInfo.CurrentCulture.Name : companyCountry.CultureInfo));
                #endregion

                #endregion

                // Example output for two notes by one user is "Ann 01/02/2024\r\nchecked
                // pump\r\n\r\nAnn 02/02/2024\r\nfitted seal", ordered by date with undated rows
                // first.
                return string
                    .Join("\r\n\r\n", source
                        .Where(ts => !string.IsNullOrEmpty(ts.Notes))
                        .OrderBy(ts => ts.TimesheetItemDate)
                        .Select(t => t.UserName + " " + (t.TimesheetItemDate.HasValue == true ? t.TimesheetItemDate.Value.ToString("d", currentCultureInfo) : string.Empty) + ":\r\n" + t.Notes));
            }
        }

        /// <summary>
        /// Always returns null, so bindings to it show no assets.
        /// </summary>
        public IEnumerable<Assets> RelationAssets
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the job customer's region name. It returns an empty string when Activity, its
        /// JobCustomer, or that customer's Region is missing.
        /// </summary>
        public string CustomerRegion
        {
            get
            {

                if (Activity != null && Activity.JobCustomer != null && Activity.JobCustomer.Region != null)
                {
                    return Activity.JobCustomer.Region.Name;
                }
                return "";
            }
        }
        /// <summary>
        /// Returns a new collection on every read with IDs 0 Customer, 1 Site and 2 OEM. These IDs
        /// are the values TypeOfBill is compared against in pick lists.
        /// </summary>
        public ObservableCollection<TypeOfBillL> BillTypesCollection
        {
            get
            {
                var billTypeCustomer = new TypeOfBillL
                {
                    ID = 0,
                    Text = "Customer"
                };
                var billTypeSite = new TypeOfBillL
                {
                    ID = 1,
                    Text = "Site"
                };
                var billTypeOEM = new TypeOfBillL
                {
                    ID = 2,
                    Text = "OEM"
                };

                return new ObservableCollection<TypeOfBillL>()
                {
                    billTypeCustomer,
                    billTypeSite,
                    billTypeOEM
                };
            }
            // The setter discards the assigned value, so two-way bindings cannot change the list.
            set
            {
                
            }
        }

        /// <summary>
        /// Joins the IDs of the sales invoices linked through Quote.SalesOrder. For example,
        /// invoices 12 and 15 give "12, 15, ", and the trailing ", " is then cut to leave "12, 15".
        /// Any missing link in the chain gives an empty string.
        /// </summary>
        public string InvoicesNoString
        {
            get 
            {
                string billIds = "";
                if (Quote != null)
                {
                    if (Quote.SalesOrder != null)
                    {
                        if (Quote.SalesOrder.Sales_InvoiceNavigation != null)
                        {
                            foreach (var bill in Quote.SalesOrder.Sales_InvoiceNavigation)
                            {
                                billIds += bill.InvoiceID.ToString() + ", ";
                            }
                            // The length check avoids a negative Substring length when no invoices
                            // were appended.
                            if (billIds.Length >= 2)
                            {
                                billIds = billIds.Substring(0, billIds.Length - 2);
                            }
                        }
                    }
                }

                return (billIds);
            }
            set
            {
                
            }
        }

        /// <summary>
        /// Same as CustomerRegion but follows Activity.JobSite, returning an empty string when the
        /// site or its region is missing.
        /// </summary>
        public string SiteRegion 
        {
            get
            {
                if (Activity != null && Activity.JobSite!= null && Activity.JobSite.Region!= null)
                {
                    return Activity.JobSite.Region.Name;
                }
                return "";
            }
        }

        private void Activities_Items_Timesheet_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// Pass-through alias of JobFixedPrice, used by the fixed-price properties below. It raises
        /// no change notice.
        /// </summary>
        public long? JobFixedPrice2
        {
            get
            {
                return JobFixedPrice;
            }
            set
            {
                JobFixedPrice = value;
            }
        }
        /// <summary>
        /// Decides whether the job is priced by a fixed amount instead of by timesheets. It reads
        /// CompanyID and the EnableFPriceForCustomer flag from the request store on every call, so
        /// it must run inside a request that holds both. TotalCalculatedCostOfMainTS,
        /// CalculatedJobFixedPrice and FixedPriceFullText all branch on it.
        /// </summary>
        public bool IsThisJobFixedPrice
        {
            get
            {
                byte[] valueCompanyID = new byte[500];
                if (AppContext3.isBlazor)
                    AppContext3.Current.TryGetValue("CompanyID", out valueCompanyID);
                else
                    AppContext2.Current.Session.TryGetValue("CompanyID", out valueCompanyID);


                long CompanyId = Convert.ToInt64(Encoding.UTF8.GetString(valueCompanyID));

                byte[] valueFPrice = new byte[500];
                if (AppContext3.isBlazor)
                    AppContext3.Current.TryGetValue("EnableFPriceForCustomer", out valueFPrice);
                else
                    AppContext2.Current.Session.TryGetValue("EnableFPriceForCustomer", out valueFPrice);


                // Convert.ToBoolean accepts "True" or "False" in any letter case and throws on
                // other text, so the flag must be stored in that form.
                bool EnableFPriceForCustomer = Convert.ToBoolean(Encoding.UTF8.GetString(valueFPrice));


                // When an Activity is linked but has no customer, or the customer has no type
                // mappings, the result is false. This holds even if JobFixedPrice is set, because
                // the later checks are never reached.
                if (this.Activity != null && (this.Activity.JobCustomer == null || this.Activity.JobCustomer.Customers_Activities_Items_Types_Mapping == null))
                {
                    return false;
                }
                else
                {
                    // The customer rule needs three things: the company flag on, the job
                    // customer's own mappings containing this job type, and the separate
                    // CustomersActivitiesItemsTypesMappings list holding a row for this customer
                    // and type. That list starts null, so it must be assigned before this branch
                    // is evaluated.
                    if (EnableFPriceForCustomer && this.Activity != null && this.Activity.JobCustomer.Customers_Activities_Items_Types_Mapping.Any(jtype => jtype.ActivityItemTypeID == this.Activities_Items_Types2.ActivityItemTypeID) &&
                        this.CustomersActivitiesItemsTypesMappings.Where(x => x.CustomerID == Activity.CustomerCrefNavigation.CustomerID) != null &&
                        this.CustomersActivitiesItemsTypesMappings.Where(x => x.CustomerID == Activity.CustomerCrefNavigation.CustomerID).Any(jtype => jtype.ActivityItemTypeID == this.Activities_Items_Types2.ActivityItemTypeID))
                    {
                        return true;
                    }
                    else
                    {
                        // Otherwise the job type's own FixedPrice makes the job fixed-price.
                        if (this.Activities_Items_Types2 != null && this.Activities_Items_Types2.FixedPrice != null)
                        {
                            return true;
                        }
                        else
                        {
                            // As a last resort, a job-level price alone makes the job fixed-price.
                            // This is also the only rule that can apply when Activity is null.
                            return this.JobFixedPrice2 != null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Produces the banner text shown for fixed-price jobs, and an empty string when
        /// IsThisJobFixedPrice is false. It reads CurrencyCharacter from the request store as UTF-8
        /// text and puts it directly before the amount.
        /// </summary>
        public string FixedPriceFullText
        {
            get
            {
                string fixedPriceFullText = "";
                if (this.IsThisJobFixedPrice)
                {
                    byte[] valueCompanyID = new byte[500];
                    if (AppContext3.isBlazor)
                        AppContext3.Current.TryGetValue("CompanyID", out valueCompanyID);
                    else
                        AppContext2.Current.Session.TryGetValue("CompanyID", out valueCompanyID);


                    long CompanyId = Convert.ToInt64(Encoding.UTF8.GetString(valueCompanyID));
                    byte[] valueCurrencyCharacter = new byte[500];
                    if (AppContext3.isBlazor)
                        AppContext3.Current.TryGetValue("CurrencyCharacter", out valueCurrencyCharacter);
                    else
                        AppContext2.Current.Session.TryGetValue("CurrencyCharacter", out valueCurrencyCharacter);


                    string _CurrencyCharacter = Encoding.UTF8.GetString(valueCurrencyCharacter);


                    if (this.JobFixedPrice2 != null)
                    {
                        // With currency character C and JobFixedPrice 250, the text ends "- C250".
                        fixedPriceFullText = String.Format("Fixed pricing based on job is running, the selling price will be - {0}{1}", _CurrencyCharacter, this.JobFixedPrice2);
                    }
                    else
                    {
                        // The mapping is looked up first in the job customer's mappings and then
                        // in CustomersActivitiesItemsTypesMappings, in both cases by job type. Any
                        // mapping found makes the text say "customer"; otherwise it says
                        // "general".
                        Customers_Activities_Items_Types_Mapping cuMapping = (this.Activity.JobCustomer.Customers_Activities_Items_Types_Mapping.FirstOrDefault(jtype => jtype.ActivityItemTypeID == this.Activities_Items_Types2.ActivityItemTypeID)) ?? (this.CustomersActivitiesItemsTypesMappings == null ? null : this.CustomersActivitiesItemsTypesMappings.FirstOrDefault(jtype => jtype.ActivityItemTypeID == this.Activities_Items_Types2.ActivityItemTypeID));
                        // The price is the mapping's FixedPrice, falling back to the job type's
                        // FixedPrice, then 0 when both are null. Math.Round uses its default
                        // midpoint-to-even rule, so 149.6 shows as 150 and 2.5 shows as 2.
                        fixedPriceFullText = String.Format("Fixed pricing based on {0} job type is running, the selling price will be - {2}{1}", cuMapping != null ? "customer" : "general", Math.Round((cuMapping == null ? this.Activities_Items_Types2.FixedPrice : (cuMapping.FixedPrice ?? this.Activities_Items_Types2.FixedPrice)).GetValueOrDefault()), _CurrencyCharacter);
                    }
                }
                return fixedPriceFullText;
            }
        }
        /// <summary>
        /// Returns the fixed price as a whole number, or null when the job is not fixed-price.
        /// TotalCalculatedCostOfMainTS and TotalCalculatedCostOfMainTSDisplay turn null into 0.
        /// </summary>
        public long? CalculatedJobFixedPrice
        {
            get
            {

                long? jobfixedprice = null;
                if (this.IsThisJobFixedPrice)
                {
                    if (this.JobFixedPrice2 != null)
                    {
                        jobfixedprice = this.JobFixedPrice2;
                        return jobfixedprice;
                    }
                    else
                    {
                        // The fallback list here is first narrowed to rows whose CustomerID equals
                        // the activity's CustomerCrefNavigation customer. An empty match, a null
                        // list or a null Activity leaves cuMapping null.
                        Customers_Activities_Items_Types_Mapping cuMapping = (this.Activity?.JobCustomer.Customers_Activities_Items_Types_Mapping.FirstOrDefault(jtype => jtype.ActivityItemTypeID == this.Activities_Items_Types2.ActivityItemTypeID)) ?? ((this.Activity == null || this.CustomersActivitiesItemsTypesMappings == null || this.CustomersActivitiesItemsTypesMappings.Where(x => x.CustomerID == Activity.CustomerCrefNavigation.CustomerID) == null || !this.CustomersActivitiesItemsTypesMappings.Where(x => x.CustomerID == Activity.CustomerCrefNavigation.CustomerID).Any()) ? null : this.CustomersActivitiesItemsTypesMappings.Where(x => x.CustomerID == Activity.CustomerCrefNavigation.CustomerID).FirstOrDefault(jtype => jtype.ActivityItemTypeID == this.Activities_Items_Types2.ActivityItemTypeID));
                        // The price resolves the same way as in FixedPriceFullText, but the cast
                        // to long truncates instead of rounding. For example, 149.6 becomes 149.
                        jobfixedprice = (long)((cuMapping == null ? this.Activities_Items_Types2.FixedPrice : (cuMapping.FixedPrice ?? this.Activities_Items_Types2.FixedPrice)).GetValueOrDefault());
                        return jobfixedprice;
                    }
                }
                else
                {
                    return jobfixedprice;
                }
            }
        }

        public decimal TotalCalculatedCostOfMainTSDisplay
        {
            get
            {
                if (this.IsThisJobFixedPrice)
                {
                    // For fixed-price jobs the display total is the calculated fixed price alone.
                    // Timesheets are ignored, and it is 0 when no fixed price is found.
                    return CalculatedJobFixedPrice.GetValueOrDefault();
                }
                else
                {
                    // For non-fixed jobs the display total sums CalculatedTotal over every
                    // timesheet, billable or not, rounded to 2 places.
                    return Math.Round(this.Activities_Items_Timesheet.Sum(
                   timesheet =>
                   {
                       return timesheet.CalculatedTotal;
                   }), 2);
                }
            }
        }

        public decimal TotalCalculatedCostOfMainTS
        {
            get
            {
                if (this.IsThisJobFixedPrice)
                {
                    // The fixed-price branch returns the calculated fixed price, or 0, and ignores
                    // any timesheet totals.
                    return CalculatedJobFixedPrice.GetValueOrDefault();
                }
                else
                {
                    // Only timesheets with Billable exactly true count; rows where it is false or
                    // null are excluded. For example, rows of 40.005 and 10 billable plus 25
                    // non-billable give 50.01, using decimal rounding to even at the midpoint.
                    return Math.Round(this.Activities_Items_Timesheet.Where(x => x.Billable == true).Sum(
                   timesheet =>
                   {
                       return timesheet.CalculatedTotal;
                   }), 2);
                }
            }
        }
        /// <summary>
        /// Markup as a fraction of cost, using the quote's traceable item cost. For example,
        /// selling 150 and cost 100 give (150 - 100) / 100 = 0.5. A zero total cost returns 0
        /// instead of dividing, and a job without a Quote also returns 0.
        /// </summary>
        public decimal MarkupTraceable
        {
            get
            {
                if (this.Quote != null)
                {
                    var totalSelling = this.TotalCalculatedCostOfMainTS + this.Quote.AllItemsSellingTotal;
                    // A null traceable cost counts as 0, so the cost side may then be only the
                    // timesheet cost rate.
                    var totalCost = this.TotalCalculatedCostRateOfMainTS + ((this.Quote.AllItemsCostTotalTraceable.HasValue == true) ? this.Quote.AllItemsCostTotalTraceable.Value : 0);
                    return (totalCost != 0) ? ((totalSelling - totalCost) / totalCost) : 0;
                }
                return 0;
            }
        }
        /// <summary>
        /// Same formula as MarkupTraceable, but the cost side uses Quote.AllItemsCostTotal instead
        /// of the traceable total.
        /// </summary>
        public decimal Markup
        {
            get
            {
                if (this.Quote != null)
                {
                    var totalSelling = this.TotalCalculatedCostOfMainTS + this.Quote.AllItemsSellingTotal;
                    var totalCost = this.TotalCalculatedCostRateOfMainTS + ((this.Quote.AllItemsCostTotal.HasValue == true) ? this.Quote.AllItemsCostTotal.Value : 0);
                    return (totalCost != 0) ? ((totalSelling - totalCost) / totalCost) : 0;
                }
                return 0;
            }
        }

        /// <summary>
        /// Raises a change notice for MarkupTraceable only. Call it after quote-item costs change,
        /// since the getter raises nothing itself.
        /// </summary>
        internal void UpdateJobMarkupTraceable()
        {
            OnPropertyChanged("MarkupTraceable");
        }


        /// <summary>
        /// Raises change notices for both markup values.
        /// </summary>
        internal void UpdateJobMarkup()
        {
            OnPropertyChanged("MarkupTraceable");
            OnPropertyChanged("Markup");
        }
        /// <summary>
        /// The cost side of the markup formulas. It sums CalculatedCost over all timesheets,
        /// including non-billable ones, rounded to 2 places.
        /// </summary>
        public decimal TotalCalculatedCostRateOfMainTS
        {
            get
            {
                return Math.Round(this.Activities_Items_Timesheet.Sum(
                    timesheet =>
                    {
                        return timesheet.CalculatedCost;
                    }), 2);
            }
        }
        /// <summary>
        /// Sums price times quantity over quote items that are not flagged NonChargeable, and
        /// returns 0 without a Quote. For example, items 10 x 3 and 5 x 2 give 40.
        /// </summary>
        public decimal Totalsellingofquotes
        {
            get
            {
                if (this.Quote != null)
                {
                    // A null NonChargeable counts as chargeable.
                    return this.Quote.Quotes_Items.Where(q => q.NonChargeable.HasValue == false || q.NonChargeable.Value == false).Sum(
                        x =>
                        {
                            return x.ItemPrice * x.Quantity;
                        });
                }
                return 0;
            }
            set
            {
                _totalsellingofquotes = value;
            }
        }

        /// <summary>
        /// Billable timesheet total, or the fixed price, plus the quote's Gross. It returns 0 when
        /// there is no Quote, even if timesheets exist.
        /// </summary>
        public decimal GrossPriceCalendar
        {
            get
            {
                if (this.Quote != null)
                {
                    return this.TotalCalculatedCostOfMainTS + this.Quote.Gross;
                }
                return 0;
            }
        }

        /// <summary>
        /// Tax on chargeable quote items that have a tax rate, rounded to 2 places. For example,
        /// price 10, quantity 3 and rate 20 give 10 * 3 * 20 / 100 = 6.00. Items without TaxCodes
        /// or without a rate add nothing.
        /// </summary>
        public decimal TotalCalculatedTaxOfParts
        {
            get
            {
                if (this.Quote != null)
                {
                    var qItems = this.Quote.Quotes_Items;
                    if (qItems != null && qItems.Any())
                    {
                        var x = Math.Round(qItems.Where(x => x.NonChargeable.HasValue == false || x.NonChargeable.Value == false)
                        .Where(x => x.TaxCodes != null && x.TaxCodes.value.HasValue)
                        .Sum(
                        q =>
                        {
                            return q.ItemPrice * q.Quantity * q.TaxCodes.value.Value / 100;
                        }), 2);
                        return x;
                    }
                }
                return 0;
            }
        }

        /// <summary>
        /// A plain value with no change notice. Set it before reading TimesheetBySelectedDate.
        /// </summary>
        public DateTime? SelectedDate
        {
            get { return _selectedDate; }
            set { _selectedDate = value; }
        }

        /// <summary>
        /// Returns the first timesheet whose date equals the date part of SelectedDate, or null
        /// when SelectedDate is unset or no row matches. The CellUserGuid and AssignedUser checks
        /// select which return path is taken, but both paths use the same day match.
        /// </summary>
        public Activities_Items_Timesheet TimesheetBySelectedDate
        {
            get
            {
                if (this.CellUserGuid.HasValue)
                    if (this.AssignedUser.HasValue)
                        if (this.AssignedUser.Value == this.CellUserGuid.Value)
                            return Activities_Items_Timesheet.FirstOrDefault(
                                x =>
                                {
                                    // TimesheetItemDate converts to a DateTime at midnight, so it
                                    // can be compared with SelectedDate's Date.
                                    return this.SelectedDate.HasValue && x.TimesheetItemDate.HasValue && x.TimesheetItemDate.Value.ToDateTime(TimeOnly.Parse("00:00:00")) == this.SelectedDate.Value.Date;
                                });

                return Activities_Items_Timesheet.FirstOrDefault(
                      x =>
                      {
                          return this.SelectedDate.HasValue && x.TimesheetItemDate.HasValue && x.TimesheetItemDate.Value.ToDateTime(TimeOnly.Parse("00:00:00")) == this.SelectedDate.Value.Date;
                      });
            }
        }

        /// <summary>
        /// Starts as an empty list. The setter replaces the reference and raises no notice.
        /// </summary>
        private List<Activities_Items_UserAssociations> _otherUsersAssociations = new List<Activities_Items_UserAssociations>();
        public List<Activities_Items_UserAssociations> OtherUsersAssociations
        {
            get
            {
                return _otherUsersAssociations;
            }
            set
            {
                _otherUsersAssociations = value;
            }
        }
        /// <summary>
        /// Compared with AssignedUser in TimesheetBySelectedDate.
        /// </summary>
        public Guid? CellUserGuid { get; set; }

        /// <summary>
        /// Alias for UserDefinedReference.
        /// </summary>
        public string UserDefinedID
        {
            get { return this.UserDefinedReference; }
            set { this.UserDefinedReference = value; }
        }
        /// <summary>
        /// Sets the job type and then re-derives dependent state in this order: the proposed
        /// duration, custom form details, certificate numbering, and finally the scheduled window
        /// and estimated duration. Assigning the same instance again does nothing.
        /// </summary>
        public Activities_Items_Types Activities_Items_Types2
        {
            get
            {
                return this.ActivityItemType;
            }
            set
            {
                byte[] valueCompanyID = new byte[500];
                if (AppContext3.isBlazor)
                    AppContext3.Current.TryGetValue("CompanyID", out valueCompanyID);
                else
                    AppContext2.Current.Session.TryGetValue("CompanyID", out valueCompanyID);

                long CompanyId = Convert.ToInt64(Encoding.UTF8.GetString(valueCompanyID));

                if (!ReferenceEquals(value, this.ActivityItemType))
                {
                    ActivityItemType = value;
                    // The type's proposed duration is stored as today's midnight plus that
                    // timespan. A type without one leaves ProposedDuration unchanged.
                    if (value != null && value.ProposedDurationTS2 != null)
                    {
                        this.ProposedDuration = DateTime.Today.Add(value.ProposedDurationTS2.Value);
                    }
                    #region update next cert number for 'New' form

                    // Every existing form detail row that has no AssetID is marked Inactive, so
                    // forms from the previous type stop applying. Rows tied to an asset are kept
                    // active.
                    if (this.Activities_Items_CustomFormDetailsNID.Any())
                    {
                        foreach (var item in this.Activities_Items_CustomFormDetailsNID.Where(x => x.AssetID == null).ToList())
                        {
                            item.Inactive = true;
                        }
                    }

                    if (value != null)
                    {
                        #region  create dictionary for mapping new custom form control and new Activities_Items_CustomFieldDetails control


                        // Maps a field ID to its new field-detail control. The linkable-field loop
                        // below only connects pairs whose IDs are both found here; when either
                        // lookup misses, nothing is linked.
                        var newControlDict = new Dictionary<Guid, Activities_Items_CustomFieldDetailsNID>();
                        if (value.CustomFormAssociations.Count > 0)
                        {
                            foreach (var item in ActivityItemType.CustomFormAssociations)
                            {
                            }
                        }
                        #endregion

                        #region linkable Fields

                        foreach (var item in ActivityItemType.CustomFormAssociations)
                        {
                            foreach (var cfd in item.Form.CustomFieldDetails)
                            {
                                if (cfd.IsLinkable.HasValue)
                                    if (cfd.IsLinkable.Value)
                                    {
                                        // For each linkable field, the matching control receives
                                        // each of its inverse-linked controls in its InverseLinker
                                        // list.
                                        var requestCustomField = newControlDict.TryGetValue(cfd.FieldID, out var customField);
                                        foreach (CustomFieldDetails invCFD in cfd.InverseLinker)
                                        {
                                            var requestInverseCustomField = newControlDict.TryGetValue(invCFD.FieldID, out var inverseCustomField);
                                            if (requestCustomField && requestInverseCustomField)
                                                customField.InverseLinker.Add(inverseCustomField);
                                        }
                                    }
                            }
                        }
                        #endregion

                        #region generate next cert number
                        if (this.Activities_Items_CustomFormDetailsNID.Any())
                        {
                            // This is an async void call, so it is not awaited and any failure
                            // inside it cannot reach this setter.
                            GenerateNextCertNumberForFormControl();
                        }
                        #endregion
                        newControlDict.Clear();
                    }
                    #endregion

                    #region set activity start date

                    // The window is only derived when no end is set and the type has a non-zero
                    // proposed duration. A zero or missing duration leaves the dates as they are.
                    if (this.ActivityItemEndDateTime == null)
                    {
                        if (this.ActivityItemType != null && this.ActivityItemType.ProposedDurationTS2 != null && this.ActivityItemType.ProposedDurationTS2 != new System.TimeSpan(0, 0, 0))
                        {
                            // With start 09:00 and a 2 hour duration, the end becomes 11:00.
                            // Because it goes through ActivityItemEndDateTime2, SetActivityEndDate
                            // still checks the end against the start.
                            if (this.ScheduledDate2 != null)
                            {
                                ActivityItemEndDateTime2 = this.ScheduledDate2.Value + this.ActivityItemType.ProposedDurationTS2;
                            }
                            else
                            {
                                // Setting ScheduledDate2 first runs SetActivityStartDate. Since no
                                // end exists yet, that call gives a provisional end of 23:59:59
                                // today, and the next line then replaces it with now plus the
                                // duration.
                                ScheduledDate2 = DateTime.Now;
                                ActivityItemEndDateTime2 = ScheduledDate2.Value + this.ActivityItemType.ProposedDurationTS2;
                            }
                            // Clearing and then setting raises the EstimatedDuration2 notice
                            // twice, so bindings refresh even when the value is unchanged.
                            EstimatedDuration2 = null;
                            EstimatedDuration2 = this.ActivityItemType.ProposedDurationTS2;
                            return;
                        }
                    }
                    else
                    {
                        // When an end already exists, the estimate is end minus start, or null if
                        // ScheduledDate is null. For example, 09:00 to 12:30 gives 3:30.
                        EstimatedDuration2 = this.ActivityItemEndDateTime - this.ScheduledDate;
                    }
                    #endregion
                }
            }
        }

        /// <summary>
        /// Assigns the contract, but rejects one tied to a different job type. The CompanyID read
        /// means the request store must hold a numeric CompanyID even when no check runs.
        /// </summary>
        public Customers_Contracts Customers_Contracts2
        {
            get
            {
                return Contract;
            }
            set
            {
                byte[] valueCompanyID = new byte[500];
                if (AppContext3.isBlazor)
                    AppContext3.Current.TryGetValue("CompanyID", out valueCompanyID);
                else
                    AppContext2.Current.Session.TryGetValue("CompanyID", out valueCompanyID);
                long CompanyId = Convert.ToInt64(Encoding.UTF8.GetString(valueCompanyID));
                if (value != null && this.ActivityItemType != null && this.ActivityItemType.ActivityItemTypeID != 0)
                {
                    // A contract for job type 7 on a type-5 job is rejected when its CustomerID is
                    // non-zero. Contract is cleared and "ClearSelectionProp" is raised so the
                    // picker can reset. A contract with type null or 0 is accepted for any job
                    // type.
                    if ((value.CustomerID != 0) && (value.ActivityItemTypeID != null && value.ActivityItemTypeID != 0) && (value.ActivityItemTypeID != this.ActivityItemType.ActivityItemTypeID))
                    {
                        Contract = null;
                        UpdateProp("ClearSelectionProp");
                        return;
                    }
                }
                Contract = value;
            }
        }

        /// <summary>
        /// Declared async void, so callers cannot await it or catch exceptions thrown inside it.
        /// </summary>
        public async void GenerateNextCertNumberForFormControl()
        {
        }

        #region daterelated
        /// <summary>
        /// Read-only alias of ScheduledDate, paired with EndDate for calendar-style consumers.
        /// </summary>
        public DateTime? StartDate
        {
            get
            {
                return ScheduledDate;
            }
        }

        public DateTime? EndDate
        {
            get
            {
                return ActivityItemEndDateTime;
            }
        }
        /// <summary>
        /// Setting it runs SetActivityStartDate with withMessage false, which can also create or
        /// adjust the end date. It is not a plain assignment.
        /// </summary>
        public DateTime? ScheduledDate2
        {
            get
            {
                return ScheduledDate;
            }
            set
            {
                SetActivityStartDate(value, false);
            }
        }

        /// <summary>
        /// Behaves exactly like ScheduledDate2, since both pass false for withMessage.
        /// </summary>
        public DateTime? ScheduledDate2NoMsg
        {
            get
            {
                return ScheduledDate;
            }

            set
            {
                SetActivityStartDate(value, false);
            }
        }

        /// <summary>
        /// Assigns ScheduledDate without touching the end date, then raises notices for all four
        /// start-date views.
        /// </summary>
        public DateTime? ScheduledDateDirect
        {
            get
            {
                return ScheduledDate;
            }
            set
            {
                ScheduledDate = value;
                OnPropertyChanged("ScheduledDate");
                OnPropertyChanged("ScheduledDate2");
                OnPropertyChanged("ScheduledDateDirect");
                OnPropertyChanged("ScheduledDate2NoMsg");
            }
        }

        /// <summary>
        /// async void, but it contains no await, so it completes before the setter returns.
        /// </summary>
        private async void SetActivityStartDate(DateTime? value, bool withMessage = true)
        {
            // For null, the start and end are both cleared. Execution then continues into the else
            // branch below, which assigns null again and raises the same notices a second time.
            if (!value.HasValue)
            {
                ScheduledDate = value;
                this.ActivityItemEndDateTime = null;
                OnPropertyChanged("ActivityItemEndDateTime");
                OnPropertyChanged("ActivityItemEndDateTime2");
                OnPropertyChanged("ScheduledDate");
                OnPropertyChanged("ScheduledDate2");
            }

            // With an existing end, only the start changes. The end is kept even if it now falls
            // before the start.
            if (this.ActivityItemEndDateTime != null)
            {
                this.ScheduledDate = value;
                OnPropertyChanged("ScheduledDate");
                OnPropertyChanged("ScheduledDate2");
                CheckMessageAndSetStartToActivity(value, withMessage);
            }
            else
            {
                this.ScheduledDate = value;
                if (value.HasValue)
                {
                    // With no end yet, the end defaults to 23:59:59 on the start's day. For
                    // example, a start of 14:30 gives an end of 23:59:59 that same day.
                    this.ActivityItemEndDateTime =
                    new DateTime(
                        value.Value.Year,
                        value.Value.Month,
                        value.Value.Day, 23, 59, 59);

                    CheckMessageAndSetStartToActivity(value, withMessage);
                }
                OnPropertyChanged("ScheduledDate");
                OnPropertyChanged("ScheduledDate2");
                OnPropertyChanged("ActivityItemEndDateTime");
                OnPropertyChanged("ActivityItemEndDateTime2");
            }
        }


        /// <summary>
        /// Only raises start-date notices when the end is earlier than the new start. It changes no
        /// values, and withMessage is not read. A null on either side makes the comparison false.
        /// </summary>
        private void CheckMessageAndSetStartToActivity(DateTime? value, bool withMessage)
        {
            if (this.ActivityItemEndDateTime < value)
            {
                OnPropertyChanged("ScheduledDate");
                OnPropertyChanged("ScheduledDate2");
            }
        }

        /// <summary>
        /// Routes through SetActivityEndDate exactly as ActivityItemEndDateTime2 does.
        /// </summary>
        public DateTime? ActivityItemEndDateTime2NoMsg
        {
            get
            {
                return ActivityItemEndDateTime;
            }
            set
            {
                SetActivityEndDate(value, false);
            }
        }

        public DateTime? ActivityItemEndDateTime2
        {
            get
            {
                return ActivityItemEndDateTime;
            }
            set
            {
                SetActivityEndDate(value, false);
            }
        }

        /// <summary>
        /// Assigns the end with no check against the start, then raises notices for all four
        /// end-date views.
        /// </summary>
        public DateTime? ActivityItemEndDateTimeDirect
        {
            get
            {
                return ActivityItemEndDateTime;
            }
            set
            {
                ActivityItemEndDateTime = value;
                OnPropertyChanged("ActivityItemEndDateTime");
                OnPropertyChanged("ActivityItemEndDateTime2");
                OnPropertyChanged("ActivityItemEndDateTimeDirect");
                OnPropertyChanged("ActivityItemEndDateTime2NoMsg");
            }
        }

        /// <summary>
        /// async void without any await, so it runs synchronously to completion.
        /// </summary>
        private async void SetActivityEndDate(DateTime? value, bool withMessage = true)
        {
            if (value == null)
            {
                ActivityItemEndDateTime = value;
                OnPropertyChanged("ActivityItemEndDateTime");
                OnPropertyChanged("ActivityItemEndDateTime2");
            }
            else
            {
                // The end date is checked against the scheduled start, or against the proposed
                // date when no start is set. If the new end is earlier than that reference, the
                // end is cleared rather than kept. Otherwise the new end is stored.
                DateTime? compareTo = ScheduledDate ?? ProposedDate;
                // For example, with start 09:00, a new end of 08:30 clears the end. An end equal
                // to the start is kept, because only a strictly earlier tick count clears it.
                if (compareTo.HasValue && compareTo.Value.Ticks > value.Value.Ticks)
                {
                    ActivityItemEndDateTime = null;
                    OnPropertyChanged("ActivityItemEndDateTime");
                    OnPropertyChanged("ActivityItemEndDateTime2");
                }
                else
                {
                    ActivityItemEndDateTime = value;
                    OnPropertyChanged("ActivityItemEndDateTime");
                    OnPropertyChanged("ActivityItemEndDateTime2");
                }
            }
        }
        /// <summary>
        /// Raises notices for the duration and price bindings whose getters can't announce changes
        /// themselves. Call it after editing visit days or timesheets.
        /// </summary>
        public void RaiseFormatCalcDurationDT()
        {
            OnPropertyChanged("CalcDuration");
            OnPropertyChanged("FormatCalcDurationDT");

            OnPropertyChanged("TotalCalculatedCostOfMainTS");
            OnPropertyChanged("TotalCalculatedCostRateOfMainTS");
            OnPropertyChanged("TotalCalculatedTaxOfMainTS");
            OnPropertyChanged("NetPrice");
            OnPropertyChanged("GrossPrice");
            OnPropertyChanged("Tax");
        }

        /// <summary>
        /// Snapshots the timesheets on a worker thread. Only when the snapshot has rows does it
        /// pass a second fresh copy to MarkTimesheetDeleted, so that method never iterates the live
        /// collection.
        /// </summary>
        private async Task ClearTimesheets()
        {
            if ((await Task.Run(() => this.Activities_Items_Timesheet.ToList())).Any())
            {
                await Task.Run(() => MarkTimesheetDeleted(this.Activities_Items_Timesheet.ToList()));
            }
        }

        private void MarkTimesheetDeleted(List<Activities_Items_Timesheet> timesheets)
        {
            for (int index = 0; index < timesheets.Count; index++)
            {
                var timesheet = timesheets[index];
            }
        }
        private void MarkVisitsDeleted(List<Activities_Items_Day> visits)
        {
            for (int index = 0; index < visits.Count; index++)
            {
                var visit = visits[index];
            }
        }

        /// <summary>
        /// Finds the earliest and latest visit by date and then start time. It only does so when
        /// the job has at least one timesheet, even though it orders the visit days.
        /// </summary>
        private static void SetStartEnd(DateTime tempStartDateTime, DateTime tempEndDateTime, Activities_Items job)
        {
            if (job.Activities_Items_Timesheet.Count > 0)
            {
                var firstVisit = job.Activities_Items_Day.OrderBy(x => x.DayItemDate).ThenBy(x => x.StartTime).FirstOrDefault();
                var lastVisit = job.Activities_Items_Day.OrderBy(x => x.DayItemDate).ThenBy(x => x.StartTime).LastOrDefault();

                if (firstVisit != null)
                {
                }
            }
        }

        /// <summary>
        /// Copies the user's HoursBillable profile setting into the timesheet's Billable flag. A
        /// null profile or timesheet is ignored.
        /// </summary>
        private void SetPropertiesForTimesheetAfterUserSearch(ProfileData profileData, Activities_Items_Timesheet tsh)
        {
            if (profileData != null && tsh != null)
            {
                tsh.Billable = profileData.HoursBillable;
            }
        }

        /// <summary>
        /// The date part of ScheduledDate, or null when unscheduled.
        /// </summary>
        public DateTime? ArrivalDate
        {
            get
            {
                if (this.ScheduledDate.HasValue)
                {
                    return this.ScheduledDate.Value.Date;
                }
                return null;
            }
        }

        public DateTime? ArrivalDateTime
        {
            get
            {
                return this.ScheduledDate;
            }
        }

        /// <summary>
        /// The start used for calendar placement: ScheduledDate, else ProposedDate, else
        /// DateTimeProvider.Now. It never returns null, so unscheduled jobs show at the current
        /// moment.
        /// </summary>
        public DateTime ActualStartTime
        {
            get
            {
                if (this.ScheduledDate.HasValue)
                {
                    return this.ScheduledDate.Value;
                }
                if (this.ProposedDate.HasValue)
                {
                    return this.ProposedDate.Value;
                }
                return DateTimeProvider.Now;
            }
        }
        /// <summary>
        /// Alias of CalcDuration, computed afresh on each read.
        /// </summary>
        public TimeSpan CalcDurationDT
        {
            get
            {
                return CalcDuration;
            }
        }

        /// <summary>
        /// Uses TimeSpan custom specifiers around a literal "d". For example, 1 day 2 hours 5
        /// minutes prints "01d 02:05"; hours never exceed 23 because the days are shown separately.
        /// </summary>
        public string FormatCalcDurationDT
        {
            get
            {
                return String.Format("{0:dd}d {0:hh}:{0:mm}", CalcDuration);
            }
        }
        /// <summary>
        /// Same format, applied to the timesheet-based total.
        /// </summary>
        public string FormatCalcDurationDTTS
        {
            get
            {
                return String.Format("{0:dd}d {0:hh}:{0:mm}", CalcDurationTS);
            }
        }
        /// <summary>
        /// Adds CalcDuration to a fixed base date so time-only controls can bind the total. A total
        /// over one day moves the date part forward.
        /// </summary>
        public DateTime TotalTime
        {
            get
            {
                return new DateTime(2011, 1, 1).Add(CalcDuration);
            }
        }
        /// <summary>
        /// Sums GetDuration over every visit day. The job's start and end are passed to each day's
        /// calculation, and the result is zero when no days exist.
        /// </summary>
        public TimeSpan CalcDuration
        {
            get
            {
                if (this.Activities_Items_Day != null && this.Activities_Items_Day.Any())
                {
                    var timeSpan = new TimeSpan();
                    foreach (var day in this.Activities_Items_Day)
                    {
                        timeSpan = timeSpan.Add(day.GetDuration(this.ScheduledDate, this.ActivityItemEndDateTime));
                    }
                    return timeSpan;
                }
                else
                {
                    return new TimeSpan(0, 0, 0);
                }
            }
        }

        /// <summary>
        /// Timesheet version of CalcDuration: sums each timesheet's GetDuration with the job's
        /// start and end, and returns zero when there are none.
        /// </summary>
        public TimeSpan CalcDurationTS
        {
            get
            {
                if (this.Activities_Items_Timesheet != null && this.Activities_Items_Timesheet.Any())
                {
                    var timeSpan = new TimeSpan();
                    foreach (var timesheetItem in this.Activities_Items_Timesheet)
                    {
                        timeSpan = timeSpan.Add(timesheetItem.GetDuration(this.ScheduledDate, this.ActivityItemEndDateTime));
                    }
                    return timeSpan;
                }
                else
                {
                    return new TimeSpan(0, 0, 0);
                }
            }
        }

        /// <summary>
        /// Returns the first visit's duration, but replaces any zero or negative value with 1 hour
        /// so callers always get a positive length.
        /// </summary>
        public TimeSpan CalcFirstDayDuration
        {
            get
            {
                var result = GetFirstDayDuration();

                if (result.Ticks <= 0)
                {
                    result = new TimeSpan(1, 0, 0);
                }

                return result;
            }
        }

        /// <summary>
        /// The first visit is the earliest by date and then start time. Without visits, it uses the
        /// job window or a 1 hour default.
        /// </summary>
        private TimeSpan GetFirstDayDuration()
        {
            if (this.Activities_Items_Day != null && this.Activities_Items_Day.Any())
            {
                return this.Activities_Items_Day.OrderBy(x => x.DayItemDate)
                    .ThenBy(x => x.StartTime)
                    .First().GetDuration(this.ScheduledDate, this.ActivityItemEndDateTime);
            }
            else
            {
                if (this.ActivityItemEndDateTime != null)
                {
                    if (this.ScheduledDate.HasValue)
                    {
                        // This subtracts the end-of-day time from the start. For example, a start
                        // of 10:00 gives -13:59:59, which CalcFirstDayDuration then turns into 1
                        // hour.
                        return this.ScheduledDate.Value - new DateTime(this.ScheduledDate.Value.Year, this.ScheduledDate.Value.Month, this.ScheduledDate.Value.Day, 23, 59, 59);
                    }
                }

                return new TimeSpan(1, 0, 0);
            }
        }

        /// <summary>
        /// Delegates to the timesheet's GetDuration using this job's start and end.
        /// </summary>
        public TimeSpan CalcTimesheetItemDuration(Activities_Items_Timesheet ts)
        {
            return ts.GetDuration(this.ScheduledDate, this.ActivityItemEndDateTime);
        }

        #endregion

        #region CalendarItem

        /// <summary>
        /// Builds a short location string from the job address. The checks use the JobActivity*
        /// properties, but the returned text comes from the lowercase jobActivityAddress1,
        /// JobActivityCity and jobActivityPostcode members. A non-Activities_Items argument gives
        /// null.
        /// </summary>
        string GetActivityItemQuery(object activityItemObject)
        {
            try
            {
                var activityItem = activityItemObject as Activities_Items;

                if (activityItem == null)
                {
                    return null;
                }

                if (!string.IsNullOrEmpty(activityItem.JobActivityPostcode) || (!string.IsNullOrEmpty(activityItem.JobActivityAddress1) && !string.IsNullOrEmpty(activityItem.JobActivityCity)))
                {
                    var detailedAddress = "";
                    // A null address line gives a single empty word, so indexing [0] below cannot
                    // fail.
                    var splitAddress = activityItem.jobActivityAddress1?.Split(' ') ?? new string[] { "" };
                    double result;
                    bool hasNumberInFirstWord = false;
                    // The first word must parse as a number in the current culture, for example
                    // "12". Only then is the "address1, city" form used; otherwise the postcode
                    // field is returned.
                    if (!string.IsNullOrEmpty(splitAddress[0])) { hasNumberInFirstWord = double.TryParse(splitAddress[0], out result); }
                    if ((!string.IsNullOrEmpty(activityItem.jobActivityAddress1)) && (!string.IsNullOrEmpty(activityItem.JobActivityCity)) && hasNumberInFirstWord)
                    {
                        detailedAddress = activityItem.jobActivityAddress1 + ", " + activityItem.JobActivityCity;
                    }
                    else
                    {
                        detailedAddress = activityItem.jobActivityPostcode;
                    }
                    return detailedAddress;
                }
            }
            catch { }
            // Reached when the address checks fail, the argument is not an Activities_Items, or
            // any exception occurred in the try block.
            return null;
        }


        #endregion

        /// <summary>
        /// Always returns null.
        /// </summary>
        public string RecentFormatString
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// The customer from the activity's CustomerCrefNavigation, or null when no Activity is
        /// linked.
        /// </summary>
        public Customers CalendarCustomer { 
            get
            { 
                if (this.Activity != null)
                {
                    return Activity.CustomerCrefNavigation;
                }
                return null;
            } 
        }
        /// <summary>
        /// The site from the activity's ClientCrefNavigation, or null when no Activity is linked.
        /// </summary>
        public Customers CalendarSite
        {
            get
            { 
                if (this.Activity != null)
                {
                    return Activity.ClientCrefNavigation;
                }
                return null;
            }
        }
        /// <summary>
        /// Reuses ActualStartTime, so unscheduled jobs are placed at the proposed date or the
        /// current time.
        /// </summary>
        public DateTime CalendarDate
        {
            get { return this.ActualStartTime; }
        }
        public Activities_Items_Types CalendarType
        {
            get { return this.ActivityItemType; }
        }
        public Activities_Items_Status CalendarStatus
        {
            get { return this.StatusNavigation; }
        }
        public string CalendarDetails
        {
            get { return this.ActivityItemName; }
        }
        /// <summary>
        /// Empty string without an Activity; otherwise the activity's contact text, which may
        /// itself be null.
        /// </summary>
        public string CalendarSiteContact
        {
            get
            {
                return (this.Activity != null) ? this.Activity.ActivityContact : "";
            }
        }
        public string CalendarSiteTel
        {
            get
            {
                return (this.Activity != null) ? this.Activity.ActivityContactTel : "";
            }
        }

        /// <summary>
        /// Every JobActivity* property below follows this pattern. The getter reads, in order of
        /// precedence, the activity's manual address, then OtherAddress, then the site billing
        /// address, the customer billing address, or the activity's own fields.
        /// </summary>
        public string JobBillingPostalName
        {
            get
            {
                if (this.Activity != null && this.Activity.ManualAddress == true)
                {
                    return this.Activity.ActivityPostalName;
                }
                else if (OtherAddress != null && OtherAddress.AddressID != 0)
                {
                    return OtherAddress.PostalName;
                }
                else
                {
                    // Later assignments override earlier ones. The site wins over the customer,
                    // and the activity's own value stays only when neither exists.
                    var postalName = "";

                    if (this.Activity != null)
                    {
                        postalName = this.Activity.ActivityPostalName;
                    }

                    if (this.Activity != null && this.Activity.JobSite == null && this.Activity.JobCustomer != null)
                    {
                        postalName = Activity.JobCustomer.BillingPostalName;
                    }

                    if (this.Activity != null && this.Activity.JobSite != null)
                    {
                        postalName = Activity.JobSite.BillingPostalName;
                    }
                    return postalName;
                }
            }

            // The setter's precedence differs from the getter's. It writes to the manual address,
            // else the site, else the customer, else the activity, and never to OtherAddress. A
            // value shown from OtherAddress can therefore end up saved onto the site or customer.
            set
            {
                if (this.Activity != null && this.Activity.ManualAddress == true)
                {
                    this.Activity.ActivityPostalName = value;
                    return;
                }
                if (this.Activity != null && this.Activity.JobSite != null)
                {
                    this.Activity.JobSite.BillingPostalName = value;
                    return;
                }
                if (this.Activity != null && this.Activity.JobCustomer != null)
                {
                   this.Activity.JobCustomer.BillingPostalName = value;
                    return;
                }
                if (this.Activity != null)
                {
                   this.Activity.ActivityPostalName = value;
                }
            }
        }


        /// <summary>
        /// This getter takes OtherAddress whenever one is linked, while Postcode, City and similar
        /// getters also require a non-zero AddressID.
        /// </summary>
        public string JobActivityAddress1
        {
            get
            {
                if (this.Activity != null && this.Activity.ManualAddress == true)
                {
                    return this.Activity.ActivityAddress1;
                }
                else if (OtherAddress != null && OtherAddress.AddressID != null)
                {
                    return OtherAddress.Address1;
                }
                else
                {
                    var address1 = "";

                    if (this.Activity != null)
                    {
                        address1 = this.Activity.ActivityAddress1;
                    }
                    if (this.Activity != null && this.Activity.JobSite == null && this.Activity.JobCustomer != null)
                    {
                        address1 = Activity.JobCustomer.BillingAddress1;
                    }
                    if (this.Activity != null && this.Activity.JobSite != null)
                    {
                        address1 = Activity.JobSite.BillingAddress1;
                    }
                    var locationContact = this.Activity?.CustomerContact;
                    return address1;
                }
            }

            set
            {
                if (this.Activity != null && this.Activity.ManualAddress == true)
                {
                    this.Activity.ActivityAddress1 = value;
                    return;
                }
                if (this.Activity != null && this.Activity.JobSite != null)
                {
                    this.Activity.JobSite.BillingAddress1 = value;
                    return;
                }
                if (this.Activity != null && this.Activity.JobSite == null && this.Activity.JobCustomer != null)
                {
                    this.Activity.JobCustomer.BillingAddress1 = value;
                    return;
                }
                if (this.Activity != null)
                {
                    this.Activity.ActivityAddress1 = value;
                }
            }
        }

        /// <summary>
        /// OtherAddress is used whenever it is not null, with no AddressID check. So a blank
        /// OtherAddress yields a null line even when the site has one.
        /// </summary>
        public string JobActivityAddress2
        {
            get
            {
                if (this.Activity != null && this.Activity.ManualAddress == true)
                {
                    return this.Activity.ActivityAddress2;
                }
                else if (OtherAddress != null)
                {
                    return OtherAddress.Address2;
                }
                else
                {
                    var address2 = "";
                    if (this.Activity != null)
                    {
                        address2 = this.Activity.ActivityAddress2;
                    }
                    if (this.Activity != null && this.Activity.JobSite == null && this.Activity.JobCustomer != null)
                    {
                        address2 = Activity.JobCustomer.BillingAddress2;
                    }
                    if (this.Activity != null && this.Activity.JobSite != null)
                    {
                        address2 = Activity.JobSite.BillingAddress2;
                    }
                    return address2;
                }
            }

            set
            {
                if (this.Activity != null && this.Activity.ManualAddress == true)
                {
                    this.Activity.ActivityAddress2 = value;
                    return;
                }
                if (this.Activity != null && this.Activity.JobSite != null)
                {
                    this.Activity.JobSite.BillingAddress2 = value;
                    return;
                }
                if (this.Activity != null && this.Activity.JobSite == null && this.Activity.JobCustomer != null)
                {
                    this.Activity.JobCustomer.BillingAddress2 = value;
                    return;
                }
                if (this.Activity != null)
                {
                    this.Activity.ActivityAddress2 = value;
                }
            }
        }
        /// <summary>
        /// Like Address2, this getter prefers any non-null OtherAddress. Its setter's customer
        /// branch needs no JobSite test, because the site branch has already returned.
        /// </summary>
        public string JobActivityAddress3
        {
            get
            {
                if (this.Activity != null && this.Activity.ManualAddress == true)
                {
                    return this.Activity.ActivityAddress3;
                }
                else if (OtherAddress != null)
                {
                    return OtherAddress.Address3;
                }
                else
                {
                    var address3 = "";
                    if (this.Activity != null)
                    {
                        address3 = this.Activity.ActivityAddress3;
                    }
                    if (this.Activity != null && this.Activity.JobSite == null && this.Activity.JobCustomer != null)
                    {
                        address3 = Activity.JobCustomer.BillingAddress3;
                    }
                    if (this.Activity != null && this.Activity.JobSite != null)
                    {
                        address3 = Activity.JobSite.BillingAddress3;
                    }
                    return address3;
                }
            }

            set
            {
                if (this.Activity != null && this.Activity.ManualAddress == true)
                {
                    this.Activity.ActivityAddress3 = value;
                    return;
                }
                if (this.Activity != null && this.Activity.JobSite != null)
                {
                    this.Activity.JobSite.BillingAddress3 = value;
                    return;
                }
                if (this.Activity != null && this.Activity.JobCustomer != null)
                {
                    this.Activity.JobCustomer.BillingAddress3 = value;
                    return;
                }
                if (this.Activity != null)
                {
                    this.Activity.ActivityAddress3 = value;
                }
            }
        }

        /// <summary>
        /// Requires a non-zero AddressID before using OtherAddress, like the postal name, city,
        /// state, postcode and country getters.
        /// </summary>
        public string JobActivityAddress4
        {
            get
            {
                if (this.Activity != null && this.Activity.ManualAddress == true)
                {
                    return this.Activity.ActivityAddress4;
                }
                else if (OtherAddress != null && OtherAddress.AddressID != 0)
                {
                    return OtherAddress.Address4;
                }
                else
                {
                    var address4 = "";
                    if (this.Activity != null)
                    {
                        address4 = this.Activity.ActivityAddress4;
                    }
                    if (this.Activity != null && this.Activity.JobSite == null && this.Activity.JobCustomer != null)
                    {
                        address4 = Activity.JobCustomer.BillingAddress4;
                    }
                    if (this.Activity != null && this.Activity.JobSite != null && this.Activity.JobSite != null)
                    {
                        address4 = Activity.JobSite.BillingAddress4;
                    }
                    return address4;
                }
            }

            set
            {
                if (this.Activity != null && this.Activity.ManualAddress == true)
                {
                    this.Activity.ActivityAddress4 = value;
                    return;
                }
                if (this.Activity != null && this.Activity.JobSite != null)
                {
                    this.Activity.JobSite.BillingAddress4 = value;
                    return;
                }
                if (this.Activity != null && this.Activity.JobSite == null && this.Activity.JobCustomer != null)
                {
                    this.Activity.JobCustomer.BillingAddress4 = value;
                    return;
                }
                if (this.Activity != null)
                {
                    this.Activity.ActivityAddress4 = value;
                }
            }
        }

        /// <summary>
        /// Same precedence as the other address parts; for the city it reads BillingCity on the
        /// site or customer.
        /// </summary>
        public string JobActivityCity
        {
            get
            {
                if (this.Activity != null && this.Activity.ManualAddress == true)
                {
                    return this.Activity.ActivityCity;
                }
                else if (OtherAddress != null && OtherAddress.AddressID != 0)
                {
                    return OtherAddress.City;
                }
                else
                {
                    var city = "";
                    if (this.Activity != null)
                    {
                        city = this.Activity.ActivityCity;
                    }
                    if (this.Activity != null && this.Activity.JobSite == null && this.Activity.JobCustomer != null)
                    {
                        city = Activity.JobCustomer.BillingCity;
                    }
                    if (this.Activity != null && this.Activity.JobSite != null)
                    {
                        city = Activity.JobSite.BillingCity;
                    }
                    return city;
                }
            }

            set
            {
                if (this.Activity != null && this.Activity.ManualAddress == true)
                {
                    this.Activity.ActivityCity = value;
                    return;
                }
                if (this.Activity != null && this.Activity.JobSite != null)
                {
                    this.Activity.JobSite.BillingCity = value;
                    return;
                }
                if (this.Activity != null && this.Activity.JobSite == null && this.Activity.JobCustomer != null)
                {
                    this.Activity.JobCustomer.BillingCity = value;
                    return;
                }
                if (this.Activity != null)
                {
                    this.Activity.ActivityCity = value;
                }
            }
        }

        /// <summary>
        /// Same precedence rules; it reads State from OtherAddress and BillingState from the site
        /// or customer.
        /// </summary>
        public string JobActivityState
        {
            get
            {
                if (this.Activity != null && this.Activity.ManualAddress == true)
                {
                    return this.Activity.ActivityState;
                }
                else if (OtherAddress != null && OtherAddress.AddressID != 0)
                {
                    return OtherAddress.State;
                }
                else
                {
                    var state = "";
                    if (this.Activity != null)
                    {
                        state = this.Activity.ActivityState;
                    }
                    if (this.Activity != null && this.Activity.JobSite == null && this.Activity.JobCustomer != null)
                    {
                        state = Activity.JobCustomer.BillingState;
                    }
                    if (this.Activity != null && this.Activity.JobSite != null && this.Activity.JobSite != null)
                    {
                        state = Activity.JobSite.BillingState;
                    }
                    return state;
                }
            }

            set
            {
                if (this.Activity != null && this.Activity.ManualAddress == true)
                {
                    this.Activity.ActivityState = value;
                    return;
                }
                if (this.Activity != null && this.Activity.JobSite != null)
                {
                    this.Activity.JobSite.BillingState = value;
                    return;
                }
                if (this.Activity != null && this.Activity.JobSite == null && this.Activity.JobCustomer != null)
                {
                    this.Activity.JobCustomer.BillingState = value;
                    return;
                }
                if (this.Activity != null)
                {
                    this.Activity.ActivityState = value;
                }
            }
        }

        /// <summary>
        /// The postcode maps to ZipCode on OtherAddress and BillingZipCode on the site or customer.
        /// It is also the fallback text returned by GetActivityItemQuery.
        /// </summary>
        public string JobActivityPostcode
        {
            get
            {
                if (this.Activity != null && this.Activity.ManualAddress == true)
                {
                    return this.Activity.ActivityPostcode;
                }
                else if (OtherAddress != null && OtherAddress.AddressID != 0)
                {
                    return OtherAddress.ZipCode;
                }
                else
                {
                    var postcode = "";
                    if (this.Activity != null)
                    {
                        postcode = this.Activity.ActivityPostcode;
                    }
                    if (this.Activity != null && this.Activity.JobSite == null && this.Activity.JobCustomer != null)
                    {
                        postcode = Activity.JobCustomer.BillingZipCode;
                    }
                    if (this.Activity != null && this.Activity.JobSite != null)
                    {
                        postcode = Activity.JobSite.BillingZipCode;
                    }
                    return postcode;
                }
            }

            set
            {
                if (this.Activity != null && this.Activity.ManualAddress == true)
                {
                   this.Activity.ActivityPostcode = value;
                    return;
                }
                if (this.Activity != null && this.Activity.JobSite != null)
                {
                    this.Activity.JobSite.BillingZipCode = value;
                    return;
                }
                if (this.Activity != null && this.Activity.JobSite == null && this.Activity.JobCustomer != null)
                {
                    this.Activity.JobCustomer.BillingZipCode = value;
                    return;
                }
                if (this.Activity != null)
                {
                    this.Activity.ActivityPostcode = value;
                }
            }
        }

        /// <summary>
        /// Same precedence rules; it reads BillingCountry from the site or customer.
        /// </summary>
        public string JobActivityCountry
        {
            get
            {
                if (this.Activity != null && this.Activity.ManualAddress == true)
                {
                    return this.Activity.ActivityCountry;
                }
                else if (OtherAddress != null && OtherAddress.AddressID != 0)
                {
                    return OtherAddress.Country;
                }
                else
                {
                    var country = "";
                    if (this.Activity != null)
                    {
                        country = this.Activity.ActivityCountry;
                    }
                    if (this.Activity != null && this.Activity.JobSite == null && this.Activity.JobCustomer != null)
                    {
                        country = Activity.JobCustomer.BillingCountry;
                    }
                    if (this.Activity != null && this.Activity.JobSite != null)
                    {
                        country = Activity.JobSite.BillingCountry;
                    }
                    return country;
                }
            }

            set
            {
                if (this.Activity != null && this.Activity.ManualAddress == true)
                {
                    this.Activity.ActivityCountry = value;
                    return;
                }
                if (this.Activity != null && this.Activity.JobSite != null)
                {
                    this.Activity.JobSite.BillingCountry = value;
                    return;
                }
                if (this.Activity != null && this.Activity.JobSite == null && this.Activity.JobCustomer != null)
                {
                    this.Activity.JobCustomer.BillingCountry = value;
                    return;
                }
                if (this.Activity != null)
                {
                    this.Activity.ActivityCountry = value;
                }
            }
        }

        /// <summary>
        /// Leaves out postcode and country, unlike JobFormatedSiteAddress. Each part is resolved
        /// through its own getter on every read.
        /// </summary>
        public string JobFormatedSiteAddressGeo
        {
            get
            {
                return FormatAddressHelper.Format(this.JobBillingPostalName, this.JobActivityAddress1, this.JobActivityAddress2, this.JobActivityAddress3, this.JobActivityAddress4, this.JobActivityCity, this.JobActivityState);
            }
        }

        public string JobFormatedSiteAddress
        {
            get
            {
                return FormatAddressHelper.Format(this.JobBillingPostalName, this.JobActivityAddress1, this.JobActivityAddress2, this.JobActivityAddress3, this.JobActivityAddress4, this.JobActivityCity, this.JobActivityState, this.JobActivityPostcode, this.JobActivityCountry);
            }
        }

        /// <summary>
        /// The multi-line form of the resolved job address. CalendarPopupSiteAddress returns this.
        /// </summary>
        public string JobFormatedSiteMultiLineAddress
        {
            get
            {
                return FormatAddressHelper.FormatMultiLine(this.JobBillingPostalName, this.JobActivityAddress1, this.JobActivityAddress2, this.JobActivityAddress3, this.JobActivityAddress4, this.JobActivityCity, this.JobActivityState, this.JobActivityPostcode, this.JobActivityCountry);
            }
        }

        /// <summary>
        /// Formats the lowercase fields, not the resolved properties, so it stays empty until
        /// outside code fills those fields.
        /// </summary>
        public string JobFormatedCustomerContactMultiLineAddress
        {
            get
            {
                return FormatAddressHelper.FormatMultiLine(this.jobBillingPostalName, this.jobActivityAddress1, this.jobActivityAddress2, this.jobActivityAddress3, this.jobActivityAddress4, this.jobActivityCity, this.jobActivityState, this.jobActivityPostcode, this.jobActivityCountry);
            }
        }

        /// <summary>
        /// Set by the JobCustomerPhone setter as a copy; that property's getter does not read it.
        /// </summary>
        public string jobCustomerPhone;
        /// <summary>
        /// Reads and writes the job customer's Phone. Without a customer, the getter returns an
        /// empty string and the setter only updates the jobCustomerPhone field.
        /// </summary>
        public string JobCustomerPhone
        {
            get
            {
                if (this.Activity != null && this.Activity.JobCustomer != null)
                {
                    return this.Activity.JobCustomer.Phone;
                }
                return string.Empty;
            }

            set
            {
                jobCustomerPhone = value;

                if (this.Activity != null && this.Activity.JobCustomer != null)
                {
                    this.Activity.JobCustomer.Phone = value;
                }
            }
        }

        /// <summary>
        /// These fields back the GoTo*ContactVisibility properties and start true. Setting the site
        /// flag to false hides the site contact phone and email, and makes their setters ignore
        /// writes.
        /// </summary>
        public bool goToCustContactVisibility = true;
        public bool goToSiteContactVisibility = true;
        public string jobCustomerBillEmail;
        /// <summary>
        /// Same pattern as JobCustomerPhone, but for the customer's BillingEmail.
        /// </summary>
        public string JobCustomerBillEmail
        {
            get
            {
                if (this.Activity != null && this.Activity.JobCustomer != null)
                {
                    return this.Activity.JobCustomer.BillingEmail;
                }
                return string.Empty;
            }

            set
            {
                jobCustomerBillEmail = value;
                if (this.Activity != null && this.Activity.JobCustomer != null)
                {
                    this.Activity.JobCustomer.BillingEmail = value;
                }
            }
        }

        /// <summary>
        /// Returns an empty string and drops writes when there is no Activity or
        /// GoToSiteContactVisibility is false.
        /// </summary>
        public string SiteActivityContactPhone
        {
            get
            {
                if (this.Activity != null && GoToSiteContactVisibility)
                {
                    return this.Activity.ActivityContactTel;
                }
                return string.Empty;
            }

            set
            {
                if (this.Activity != null && GoToSiteContactVisibility)
                {
                    this.Activity.ActivityContactTel = value;
                }
            }
        }

        public string SiteActivityContactEmail
        {
            get
            {
                if (this.Activity != null && GoToSiteContactVisibility)
                {
                    return this.Activity.ActivityContactEmail;
                }
                return string.Empty;
            }

            set
            {
                if (this.Activity != null && GoToSiteContactVisibility)
                {
                    this.Activity.ActivityContactEmail = value;
                }
            }
        }

        /// <summary>
        /// Turns a null activity contact number into an empty string for binding. The setter writes
        /// null through unchanged.
        /// </summary>
        public string CustActivityContactPhone
        {
            get
            {
                if (this.Activity != null)
                {
                    return this.Activity.CustomerContactTel == null ? string.Empty : this.Activity.CustomerContactTel;
                }
                return "";
            }

            set
            {
                if (this.Activity != null)
                {
                    this.Activity.CustomerContactTel = value;
                }
            }
        }

        public string CustActivityContactEmail
        {
            get
            {
                if (this.Activity != null)
                {
                    return this.Activity.CustomerContactEmail == null ? string.Empty : this.Activity.CustomerContactEmail;
                }
                return "";
            }

            set
            {
                if (this.Activity != null)
                {
                    this.Activity.CustomerContactEmail = value;
                }
            }
        }

        /// <summary>
        /// Only the first call on an incomplete job stamps the completion time, so repeated calls
        /// keep the original time.
        /// </summary>
        public void MarkAsComplete()
        {
            if (!this.IsComplete)
            {
                this.IsComplete = true;
                this.ActivityItemCompletionTime = DateTimeProvider.Now;
            }
        }

        /// <summary>
        /// Clears the completion time only when the job was complete.
        /// </summary>
        public void MarkAsInomplete()
        {
            if (this.IsComplete)
            {
                this.IsComplete = false;
                this.ActivityItemCompletionTime = null;
            }
        }

        /// <summary>
        /// Formats the site as "(P), A" from its billing zip code P and first address line A. With
        /// only a postcode, "(P), " is trimmed to "(P)"; with neither, the result is an empty
        /// string.
        /// </summary>
        public string CalendarBriefSiteAddress
        {
            get
            {
                if (this.Activity != null && this.Activity.ClientCrefNavigation != null)
                {
                    return
                        (
                        (string.IsNullOrEmpty(this.Activity.ClientCrefNavigation.BillingZipCode) ? "" : "(" + this.Activity.ClientCrefNavigation.BillingZipCode + "), ")
                        + (string.IsNullOrEmpty(this.Activity.ClientCrefNavigation.BillingAddress1) ? "" : this.Activity.ClientCrefNavigation.BillingAddress1)
                        ).Trim().TrimEnd(',');
                }
                return "";
            }
        }

        public string CalendarPopupSiteAddress
        {
            get
            {
                return this.JobFormatedSiteMultiLineAddress;
            }
        }

        /// <summary>
        /// The site's billing zip code, which can be null, or an empty string when Activity or its
        /// ClientCrefNavigation is missing.
        /// </summary>
        public string CalendarPostcode
        {
            get
            {
                if (this.Activity != null && this.Activity.ClientCrefNavigation != null)
                {
                    return this.Activity.ClientCrefNavigation.BillingZipCode;
                }
                return "";
            }
        }

        public int JobOrderMode { get; set; }

        private decimal totalNetforJob;
        /// <summary>
        /// A stored value, not computed here. Setting it raises a notice for TotalNetForJob.
        /// </summary>
        public decimal TotalNetForJob
        {
            get
            {
                return this.totalNetforJob;
            }

            set
            {
                this.totalNetforJob = value;
                OnPropertyChanged("TotalNetForJob");
            }
        }

        /// <summary>
        /// All four spare selections always return null.
        /// </summary>
        public SpareDropdownValues SpareSelection1
        {
            get { return null; }
        }
        public SpareDropdownValues SpareSelection2
        {
            get { return null; }
        }
        public SpareDropdownValues SpareSelection3
        {
            get { return null; }
        }
        public SpareDropdownValues SpareSelection4
        {
            get { return null; }
        }

        private DateTime? endDateForProject;

        /// <summary>
        /// Reads the project's start date only when the Activity has a non-zero ProjectID. The
        /// Project navigation must then be loaded.
        /// </summary>
        public DateTime? StartDateForProject
        {
            get
            {
                if (this.Activity != null && this.Activity.ProjectID != null && this.Activity.ProjectID != 0 && this.Activity.ProjectID != null)
                {
                    return this.Activity.Project.StartDate;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (this.Activity != null && this.Activity.ProjectID != null && this.Activity.ProjectID != 0 && this.Activity.ProjectID != null)
                {
                    this.Activity.Project.StartDate = value;
                }
            }
        }

        /// <summary>
        /// The end-date counterpart of StartDateForProject, with the same ProjectID guard. Writes
        /// without a project are dropped.
        /// </summary>
        public DateTime? EndDateForProject
        {
            get
            {
                if (this.Activity != null && this.Activity.ProjectID != null && this.Activity.ProjectID != 0 && this.Activity.ProjectID != null)
                {
                    return this.Activity.Project.EndDate;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (this.Activity != null && this.Activity.ProjectID != null && this.Activity.ProjectID != 0 && this.Activity.ProjectID != null)
                {
                    this.Activity.Project.EndDate = value;
                }
            }
        }

        /// <summary>
        /// Per-customer job-type price mappings used by the fixed-price properties. It starts null
        /// and must be assigned from outside.
        /// </summary>
        private List<Customers_Activities_Items_Types_Mapping> _customersActivitiesItemsTypesMappings;
        public void refreshCustomersActivitiesItemsTypesMappings()
        {
        }
        public List<Customers_Activities_Items_Types_Mapping> CustomersActivitiesItemsTypesMappings
        {
            get
            {
                return _customersActivitiesItemsTypesMappings;
            }
            set
            {
                _customersActivitiesItemsTypesMappings = value;
            }
        }

        /// <summary>
        /// Raises a notice when the customer-contact flag changes. Unlike the site flag, it does
        /// not gate any property here.
        /// </summary>
        public bool GoToCustContactVisibility
        {
            get
            {
                return goToCustContactVisibility;
            }
            set
            {
                goToCustContactVisibility = value;
                OnPropertyChanged("GoToCustContactVisibility");
            }
        }

        /// <summary>
        /// Changing this flag notifies only itself. Bindings to the site contact phone and email
        /// need UpdateProp or UpdateCustSiteMailPhone to refresh.
        /// </summary>
        public bool GoToSiteContactVisibility
        {
            get
            {
                return goToSiteContactVisibility;
            }
            set
            {
                goToSiteContactVisibility = value;
                OnPropertyChanged("GoToSiteContactVisibility");
            }
        }
        /// <summary>
        /// Lets outside code raise a notice for any name, including computed properties that have
        /// no notifying setter.
        /// </summary>
        public void UpdateProp(string propName)
        {
            OnPropertyChanged(propName);
        }

        /// <summary>
        /// Writes each contact and address value back through its own setter. This fills the
        /// jobCustomerPhone and jobCustomerBillEmail fields, and pushes resolved values, including
        /// any read from OtherAddress, onto the site, customer or activity fields chosen by each
        /// setter. It raises no PropertyChanged.
        /// </summary>
        public void UpdateCustSiteMailPhone()
        {
            this.CustActivityContactPhone = this.CustActivityContactPhone;
            this.CustActivityContactEmail = this.CustActivityContactEmail;
            this.SiteActivityContactPhone = this.SiteActivityContactPhone;
            this.SiteActivityContactEmail = this.SiteActivityContactEmail;
            this.JobCustomerPhone = this.JobCustomerPhone;
            this.JobCustomerBillEmail = this.JobCustomerBillEmail;
            this.JobBillingPostalName = this.JobBillingPostalName;
            this.JobActivityAddress1 = this.JobActivityAddress1;
            this.JobActivityAddress2 = this.JobActivityAddress2;
            this.JobActivityAddress3 = this.JobActivityAddress3;
            this.JobActivityAddress4 = this.JobActivityAddress4;
            this.JobActivityCity = this.JobActivityCity;
            this.JobActivityState = this.JobActivityState;
            this.JobActivityPostcode = this.JobActivityPostcode;
            this.JobActivityCountry = this.JobActivityCountry;
        }

        public bool NoChargeRatesMessage { get; set; }

        /// <summary>
        /// Pass-through alias of IsChargeRatesOverriden with no notice.
        /// </summary>
        public bool? IsChargeRatesOverriden2
        {
            get
            {
                return this.IsChargeRatesOverriden;
            }
            set
            {
                this.IsChargeRatesOverriden = value;
            }
        }
        /// <summary>
        /// Choosing a charge-rate type through this alias also resets IsChargeRatesOverriden to
        /// false.
        /// </summary>
        public int? TypeOfChargeRates2
        {
            get
            {
                return this.TypeOfChargeRates;
            }
            set
            {
                this.TypeOfChargeRates = value;
                this.IsChargeRatesOverriden2 = false;
            }
        }

        /// <summary>
        /// True only for a rate type that is set and is neither 0 nor -1.
        /// </summary>
        public bool IsTypeOfChargeRatesVisible
        {
            get
            {
                return this.TypeOfChargeRates != null && (this.TypeOfChargeRates != 0 && this.TypeOfChargeRates != -1);
            }
        }

        /// <summary>
        /// Plain alias; unlike TypeOfChargeRates2, it does not reset an override flag.
        /// </summary>
        public int? TypeOfChargeCost2
        {
            get
            {
                return this.TypeOfChargeCost;
            }
            set
            {
                this.TypeOfChargeCost = value;
            }
        }

        /// <summary>
        /// True only for a cost type that is set and is neither 0 nor -1.
        /// </summary>
        public bool IsTypeOfChargeCostVisible
        {
            get
            {
                return this.TypeOfChargeCost != null && (this.TypeOfChargeCost != 0 && this.TypeOfChargeCost != -1);
            }
        }


        /// <summary>
        /// Converts between the stored ticks and a TimeSpan. For example, 1 hour is stored as
        /// 36,000,000,000 ticks. Both null and non-null writes raise a notice.
        /// </summary>
        public TimeSpan? EstimatedDuration2
        {
            get
            {
                if (this.EstimatedDuration != null)
                {
                    return new TimeSpan(this.EstimatedDuration.Value);
                }
                return null;
            }
            set
            {
                if (value != null)
                    this.EstimatedDuration = value.Value.Ticks;
                else
                    this.EstimatedDuration = null;
                OnPropertyChanged("EstimatedDuration2");
            }
        }

        /// <summary>
        /// Null or 0 shows as an empty string; otherwise it shows the ID digits. The setter ignores
        /// input.
        /// </summary>
        public string RelatedQuoteIdString
        {
            get
            {
                return (this.RelatedActivityItemQuoteID == null || this.RelatedActivityItemQuoteID == 0) ? "" : this.RelatedActivityItemQuoteID.Value.ToString();
            }
            set
            {
            }
        }

        /// <summary>
        /// Treats 0 like null, so callers can test for a related quote with HasValue. The setter
        /// ignores input.
        /// </summary>
        public long? RelatedQuoteId
        {
            get
            {
                return (this.RelatedActivityItemQuoteID == null || this.RelatedActivityItemQuoteID == 0) ? null : this.RelatedActivityItemQuoteID;
            }
            set
            {

            }
        }
        #region helper properties

        /// <summary>
        /// A lazy filter over Activities_Items_Assets that is re-evaluated on every enumeration.
        /// Rows with InActive null count as active.
        /// </summary>
        public IEnumerable<Activities_Items_Assets> ActiveJobAssets
        {
            get
            {
                return this.Activities_Items_Assets.Where(asset => asset.InActive != true);
            }
        }

        /// <summary>
        /// Projects each active job asset to its Asset navigation, which can be null if that
        /// navigation is not loaded.
        /// </summary>
        public IEnumerable<Assets> ActiveAssets
        {
            get
            {
                return this.ActiveJobAssets.Select((jobAsset => jobAsset.Asset));
            }
        }

        /// <summary>
        /// Raises notices for both asset views after the asset rows change.
        /// </summary>
        public void RefreshActiveAssets()
        {
            OnPropertyChanged("ActiveJobAssets");
            OnPropertyChanged("ActiveAssets");
        }

        /// <summary>
        /// Builds a new list on each read and returns it.
        /// </summary>
        public IEnumerable<ProfileData> AllAssignedUsers
        {
            get
            {
                List<ProfileData> tsUsersList = new List<ProfileData>();

                foreach (var ts in this.Activities_Items_Timesheet.ToList())
                {
                }

                return tsUsersList;
            }
        }

        /// <summary>
        /// False when there are no quote items. Otherwise it is true only if every item has Shipped
        /// exactly true; null counts as not shipped.
        /// </summary>
        public bool IsFullyShipped
        {
            get
            {
                return this.Quotes_Items.Any() == true && this.Quotes_Items.All(qi => qi.Shipped == true);
            }
        }

        /// <summary>
        /// Raises the IsFullyShipped notice, which its getter never raises on its own.
        /// </summary>
        public void RefreshShippedState()
        {
            OnPropertyChanged("IsFullyShipped");
        }
        #endregion

        /// <summary>
        /// True when there is a further-works description or at least one further item, unless
        /// FurtherWorkRequiredOff is true. A null flag counts as not switched off.
        /// </summary>
        public bool FurtherWorkRequired
        {
            get
            {
                if (!String.IsNullOrEmpty(FurtherworksDesc) || this.Activities_Items_FurtherItems.Any())
                {
                    return FurtherWorkRequiredOff == null ? true : (FurtherWorkRequiredOff == false ? true : false);
                }
                return false;
            }
        }

        #region IAsyncDisposable

        public async ValueTask DisposeAsync()
        {
        }

        public async void Dispose()
        {
        }
        #endregion

        /// <summary>
        /// Copies nothing before invoking, so the null check and the call read the event field
        /// separately.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Same behaviour as OnPropertyChanged, but private and not overridable by derived classes.
        /// </summary>
        private void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
