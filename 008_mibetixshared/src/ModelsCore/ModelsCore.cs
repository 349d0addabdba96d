/*
 * Defines the data shapes for job requests, their recipients, assets and parts, flattened rows for
 * request and job lists, report rows, and lookups such as job titles, lead sources and lead
 * statuses. Nearly all members are plain properties; the logic sits in JobRequests, whose
 * read-only properties derive calendar and display values from its own address fields, dates and
 * Customer reference. JobRequests also has IsApproved and IsCancelled setters that keep the
 * Approved and Cancelled flags opposite and raise PropertyChanged for both. Several classes
 * implement INotifyPropertyChanged, but only hand-written setters raise the event; auto-properties
 * change silently. Constructors fill collection properties with empty lists, so callers can add
 * items without a null check.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace mibetix.shared.ModelsCore
{
    /// <summary>
    /// A flat bag of values with no behaviour or links to the other classes here. Every member
    /// except aitid is a string or a Nullable, so an unset member reads as null; aitid is a long
    /// and reads as 0 until assigned.
    /// </summary>
    public class JAST
    {
        public long aitid { get; set; }
        public Nullable<System.Guid> Aid { get; set; }
        public Nullable<int> ocrf { get; set; }
        public Nullable<int> bcref { get; set; }
        public Nullable<int> cccref { get; set; }
        public string pn { get; set; }
        public string a1 { get; set; }
        public string a2 { get; set; }
        public string a3 { get; set; }
        public string a4 { get; set; }
        public string cty { get; set; }
        public string st { get; set; }
        public string pc { get; set; }
        public string ctr { get; set; }
        public string URI { get; set; }
        public string IP { get; set; }
        public string prt { get; set; }
        public string bc1 { get; set; }
        public string bc2 { get; set; }
        public string rf1 { get; set; }
        public string rf2 { get; set; }
        public string snm { get; set; }
        public string slc { get; set; }
        public Nullable<int> tid { get; set; }
        public Nullable<int> stid { get; set; }
        public string tJid { get; set; }
        public string tJdts { get; set; }
        public Nullable<bool> ac { get; set; }
        public Nullable<double> ht { get; set; }
        public Nullable<double> wi { get; set; }
        public Nullable<double> dp { get; set; }
        public Nullable<System.DateTime> W1s { get; set; }
        public Nullable<System.DateTime> W1e { get; set; }
        public string ADt { get; set; }
        public string s1 { get; set; }
        public string s2 { get; set; }
        public string s3 { get; set; }
        public string s4 { get; set; }
        public Nullable<bool> oRp { get; set; }
        public Nullable<bool> oSt { get; set; }
        public Nullable<double> tp { get; set; }
        public Nullable<double> pr { get; set; }
        public Nullable<double> wt { get; set; }
        public string Nm { get; set; }
        public Nullable<double> cp { get; set; }
        public Nullable<bool> ina { get; set; }
        public string ASTNm { get; set; }
        public string ATNm { get; set; }
        public string OrCNm { get; set; }
        public string BlCNm { get; set; }
        public string CClNm { get; set; }
        public Nullable<bool> dm { get; set; }
        public Nullable<int> si1 { get; set; }
        public Nullable<int> si2 { get; set; }
        public Nullable<int> si3 { get; set; }
        public Nullable<bool> isCompleted { get; set; }
        public Nullable<double> ALong { get; set; }
        public Nullable<double> ALat { get; set; }
        public string URL1 { get; set; }
        public string URL2 { get; set; }
        public string URL3 { get; set; }
        public string URL4 { get; set; }
    }
    /// <summary>
    /// A job request with its address, contact, email and quote fields and references to related
    /// records. The calendar-related properties below turn these into values for display without
    /// changing stored data.
    /// </summary>
    public class JobRequests : INotifyPropertyChanged
    {
        /// <summary>
        /// Each collection starts as an empty List, so reading a collection on a new instance gives
        /// zero items rather than null. Assigning null to one later is not prevented.
        /// </summary>
        public JobRequests()
        {
            this.Activities_Items = new List<Activities_Items>();
            this.Documents = new List<Documents>();
            this.HierarchyCompanyLookup = new List<HierarchyCompanyLookup>();
            this.JobRequest_Assets = new List<JobRequest_Assets>();
            this.JobRequest_Parts = new List<JobRequest_Parts>();
            this.JobRequests_Rec = new List<JobRequests_Rec>();
        }

        /// <summary>
        /// Defaults to 0 when not assigned. UserDefinedID treats every non-negative value,
        /// including 0, as a real number and only shows "New" for negatives.
        /// </summary>
        public long RequestID { get; set; }
        public Nullable<int> CustomerID { get; set; }
        public Nullable<int> SiteID { get; set; }
        public string Details { get; set; }
        public Nullable<long> ActivityItemID { get; set; }
        public bool JobCreated { get; set; }
        public bool Cancelled { get; set; }
        public bool Approved { get; set; }
        public Nullable<System.DateTime> RequestedJobDate { get; set; }
        /// <summary>
        /// Not nullable, so an unassigned value is DateTime.MinValue. CalendarDate falls back to
        /// this when RequestedJobDate is empty.
        /// </summary>
        public System.DateTime DateRequested { get; set; }
        public string PostalName { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Address3 { get; set; }
        public string Address4 { get; set; }
        public string ZipCode { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Country { get; set; }
        public bool Urgent { get; set; }
        public string CompanyComments { get; set; }
        public Nullable<int> ActivityItemTypeID { get; set; }
        public string EmailTo { get; set; }
        public string EmailFrom { get; set; }
        public string EmailBody { get; set; }
        public string PONumber { get; set; }
        public Nullable<bool> IsQuoteRequest { get; set; }
        public Nullable<long> OrderID { get; set; }
        public string ScopeOfWorks { get; set; }
        public string InvitiationMessage { get; set; }
        public string LastUpdatedBy { get; set; }
        public Nullable<double> Latitude { get; set; }
        public Nullable<double> Longitude { get; set; }
        public string ContactTel { get; set; }
        public string ContactName { get; set; }
        public Nullable<int> ownerID { get; set; }

        /// <summary>
        /// References to related records, kept apart from the ID fields above. Nothing in this
        /// class keeps ActivityItemID, CustomerID or SiteID in step with these objects.
        /// </summary>
        public virtual Activities_Items ActivityItem { get; set; }
        public virtual Activities_Items_Types ActivityItemType { get; set; }
        public virtual Customers Customer { get; set; }
        public virtual Orders Order { get; set; }
        public virtual Customers Site { get; set; }
        public virtual ICollection<Activities_Items> Activities_Items { get; set; }
        public virtual ICollection<Documents> Documents { get; set; }
        public virtual ICollection<HierarchyCompanyLookup> HierarchyCompanyLookup { get; set; }
        public virtual ICollection<JobRequest_Assets> JobRequest_Assets { get; set; }
        public virtual ICollection<JobRequest_Parts> JobRequest_Parts { get; set; }
        public virtual ICollection<JobRequests_Rec> JobRequests_Rec { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copies the event to a local first, so the null check and the call act on the same
        /// handler list even if a subscriber is removed in between. With no subscribers nothing is
        /// raised.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Returns Customer only when it is non-null and its CustomerID is not 0; in every other
        /// case the result is null. CalendarCustomer is the same object as Customer, so both inner
        /// checks look at one record: an ID of 0 makes the inner branch return null.
        /// </summary>
        public Customers MainCustomer
        {
            get
            {
                if (CalendarCustomer != null)
                {
                    if (this.Customer.CustomerID != 0)
                        return this.Customer;
                    else
                    {
                        if (this.CalendarCustomer.CustomerID == 0)
                            return null;
                        else
                            return this.CalendarCustomer;
                    }
                }
                else
                    return null;
            }
        }

        /// <summary>
        /// Builds a short label from the ID alone, for example RequestID 42 gives "Request : 42".
        /// </summary>
        public string RecentFormatString
        {
            get
            {
                return "Request : " + RequestID.ToString();
            }
        }
        /// <summary>
        /// Public field that backs GoToCustContactVisibility and starts as true. Writing the field
        /// directly skips the PropertyChanged notification that the property setter raises.
        /// </summary>
        public bool goToCustContactVisibility = true;
        /// <summary>
        /// The setter stores the value and then raises PropertyChanged under this property's name,
        /// so bound views refresh; the getter only returns the field.
        /// </summary>
        public bool GoToCustContactVisibility
        {
            set
            {
                goToCustContactVisibility = value;
                OnPropertyChanged("GoToCustContactVisibility");
            }
            get
            {
                return goToCustContactVisibility;
            }
        }
        /// <summary>
        /// Passes the nine address parts in a fixed order, postal name first and country last, to
        /// the shared formatting helper. Any null or empty parts are handed over as they stand.
        /// </summary>
        public string ReqFormatedSiteAddress
        {
            get
            {
                return Helpers.FormatAddressHelper.Format(new string[] { PostalName, Address1, Address2, Address3, Address4, City, State, ZipCode, Country });
            }
        }
        /// <summary>
        /// Same order as ReqFormatedSiteAddress but stops after State, so ZipCode and Country are
        /// left out of the result.
        /// </summary>
        public string ReqFormatedSiteAddressGeo
        {
            get
            {
                return Helpers.FormatAddressHelper.Format(new string[] { PostalName, Address1, Address2, Address3, Address4, City, State });
            }
        }
        /// <summary>
        /// Always null: requests carry no status of their own here.
        /// </summary>
        public Activities_Items_Status CalendarStatus
        {
            get
            {
                return null;
            }
        }
        /// <summary>
        /// Exposes Details unchanged, under the calendar naming used by the other Calendar
        /// properties.
        /// </summary>
        public string CalendarDetails
        {
            get { return Details; }
        }
        public void UpdateCustSiteMailPhone()
        {
            PostalName = PostalName;
            Address1 = Address1;
            Address2 = Address2;
            Address3 = Address3;
            Address4 = Address4;
            ZipCode = ZipCode;
            City = City;
            State = State;
            Country = Country;
        }
        /// <summary>
        /// Setting this overwrites both flags: true sets Cancelled true and Approved false, false
        /// sets Cancelled false and Approved true. Both property names are raised, so views showing
        /// either flag update together.
        /// </summary>
        public bool IsCancelled
        {
            set
            {
                this.Cancelled = value;
                this.Approved = Cancelled == true ? false : true;
                OnPropertyChanged("IsApproved");
                OnPropertyChanged("IsCancelled");
            }
            get
            {
                return this.Cancelled;
            }
        }
        /// <summary>
        /// Mirror of IsCancelled: true sets Approved true and Cancelled false, false does the
        /// reverse, then both names are raised. Writing the Approved or Cancelled auto-properties
        /// directly bypasses this pairing and raises nothing.
        /// </summary>
        public bool IsApproved
        {
            set
            {
                this.Approved = value;
                this.Cancelled = Approved == true ? false : true;
                OnPropertyChanged("IsApproved");
                OnPropertyChanged("IsCancelled");
            }
            get
            {
                return this.Approved;
            }
        }
        /// <summary>
        /// Returns the Customer reference unchanged, null included. MainCustomer, CalendarSite and
        /// CalendarSiteTel all read through this.
        /// </summary>
        public Customers CalendarCustomer
        {
            get
            {
                return Customer;
            }
        }
        /// <summary>
        /// Returns the same object as CalendarCustomer, or null when it is null; the request's site
        /// reference is not consulted.
        /// </summary>
        public Customers CalendarSite
        {
            get
            {
                if (CalendarCustomer != null)
                    return (CalendarCustomer);
                else
                    return null;
            }
        }
        /// <summary>
        /// Always the empty string; no contact is stored on the request for this.
        /// </summary>
        public string CalendarSiteContact
        {
            get
            {
                return "";
            }
        }
        /// <summary>
        /// Phone of the customer, or the empty string when there is no customer. A customer whose
        /// Phone is null still yields null.
        /// </summary>
        public string CalendarSiteTel
        {
            get
            {
                if (CalendarCustomer != null)
                    return CalendarCustomer.Phone;
                else
                    return "";
            }
        }
        /// <summary>
        /// Prefers the requested job date and falls back to the date the request was made. For
        /// example, with RequestedJobDate empty and DateRequested set to the 3rd, the result is the
        /// 3rd.
        /// </summary>
        public DateTime CalendarDate
        {
            get
            {
                if (this.RequestedJobDate.HasValue)
                    return RequestedJobDate.Value;
                else
                    return DateRequested;
            }
        }
        /// <summary>
        /// Always 0; no cost is derived for a request.
        /// </summary>
        public decimal CalendarCosting
        {
            get
            {
                return 0;
            }
        }
        /// <summary>
        /// Returns the ActivityItemType reference as is, which may be null.
        /// </summary>
        public Activities_Items_Types CalendarType
        {
            get
            {
                return this.ActivityItemType;
            }
        }
        /// <summary>
        /// Builds "(zip), address1" from whichever parts are present. With ZipCode "AB1" and
        /// Address1 "12 High St" the result is "(AB1), 12 High St"; with ZipCode only it is
        /// "(AB1)"; with neither it is "".
        /// </summary>
        public string CalendarBriefSiteAddress
        {
            get
            {
                string df;
                df = "";
                // Adds the bracketed zip with a trailing ", " only when ZipCode has text, so an
                // empty zip adds nothing.
                df = df + (string.IsNullOrEmpty(this.ZipCode) ? "" : "(" + this.ZipCode + "), ");
                if (!string.IsNullOrEmpty(this.Address1))
                    df = df + this.Address1;
                // Trim removes the trailing space left when Address1 is empty, so TrimEnd can then
                // reach and strip the comma: "(AB1), " becomes "(AB1)". TrimEnd also strips any
                // commas that end Address1 itself.
                return df.Trim().TrimEnd(',');
            }
        }
        /// <summary>
        /// Same text as CalendarBriefSiteAddress.
        /// </summary>
        public string CalendarPopupSiteAddress
        {
            get { return CalendarBriefSiteAddress; }
        }
        public string CalendarPostcode
        {
            get { return ZipCode; }
        }

        /// <summary>
        /// Negative IDs show as "New"; any other value shows as its digits, for example -1 gives
        /// "New" and 0 gives "0".
        /// </summary>
        public string UserDefinedID
        {
            get
            {
                if (RequestID >= 0)
                    return RequestID.ToString();
                else
                    return "New";
            }

        }
    }

    /// <summary>
    /// A flattened request row holding customer and site fields copied in as plain values instead
    /// of object references. It declares PropertyChanged, but none of its auto-properties raise it.
    /// </summary>
    public class JobRequestSimplified : INotifyPropertyChanged
    {
        public long RequestID { get; set; }
        public string Details { get; set; }
        public Nullable<DateTime> RequestedJobDate { get; set; }
        public DateTime DateRequested { get; set; }
        public Nullable<long> ActivityItemID { get; set; }
        public bool Cancelled { get; set; }
        public Nullable<int> ActivityItemTypeID { get; set; }
        public Nullable<int> RequestCustomer_CustomerID { get; set; }
        public string RequestCustomer_CustomerName { get; set; }
        public string RequestCustomer_Phone { get; set; }
        public Nullable<int> RequestSite_CustomerID { get; set; }
        public string RequestSite_CustomerName { get; set; }
        public string RequestSite_CustomerPhone { get; set; }
        public Nullable<long> ProposedDurationTS { get; set; }
        public bool JobCreated { get; set; }
        public string RequestCustomer_CustomerRef { get; set; }
        public string RequestCustomer_Address1 { get; set; }
        public string RequestCustomer_BillingPostalName { get; set; }
        public string RequestCustomer_BiilingCity { get; set; }
        public string RequestCustomer_BillingZipCode { get; set; }
        public string RequestSite_CustomerRef { get; set; }
        public string RequestSite_Address1 { get; set; }
        public string RequestSite_BillingPostalName { get; set; }
        public string RequestSite_BillingCity { get; set; }
        public string RequestSite_BillingZipCode { get; set; }
        public string RequestSite_Region { get; set; }
        public string RequestCustomer_Region { get; set; }
        public string RequestCustomer_BillingState { get; set; }
        public string RequestSite_BillingState { get; set; }
        public string Request_ZipCode { get; set; }
        public string Request_City { get; set; }
        public string Request_State { get; set; }
        public Nullable<int> RequestSite_RegionID { get; set; }
        public Nullable<int> RequestCustomer_RegionID { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Same local-copy pattern as in JobRequests; protected and virtual, so only this class or
        /// a subclass can raise or change it.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

    }

    /// <summary>
    /// One recipient of a request, with paired flags and dates for each stage it may reach. Nothing
    /// here keeps a flag and its date consistent or stops several outcome flags from being true at
    /// once.
    /// </summary>
    public class JobRequests_Rec
    {
        /// <summary>
        /// Starts JobRequest_Parts as an empty list so parts can be added straight away.
        /// </summary>
        public JobRequests_Rec()
        {
            this.JobRequest_Parts = new List<JobRequest_Parts>();
        }

        public long RecID { get; set; }
        public string EmailTo { get; set; }
        public Nullable<int> StatusID { get; set; }
        public Nullable<bool> Opened { get; set; }
        public Nullable<bool> Submitted { get; set; }
        public Nullable<bool> Assigned { get; set; }
        public Nullable<int> CustomerID { get; set; }
        public Nullable<int> ContactID { get; set; }
        public string FullName { get; set; }
        public Nullable<long> RequestID { get; set; }
        public Nullable<System.Guid> QRIdentifiter { get; set; }
        public Nullable<bool> Declined { get; set; }
        public Nullable<System.DateTime> DateSubmitted { get; set; }
        public Nullable<System.DateTime> DateDeclined { get; set; }
        public Nullable<System.DateTime> DateOpened { get; set; }
        public Nullable<bool> Accepted { get; set; }
        public Nullable<System.DateTime> AcceptedDate { get; set; }
        public Nullable<bool> Won { get; set; }
        public Nullable<System.DateTime> WonDate { get; set; }
        public Nullable<bool> Lost { get; set; }
        public Nullable<System.DateTime> LostDate { get; set; }
        public string RequestNotes { get; set; }

        public virtual JobRequests Request { get; set; }
        public virtual ICollection<JobRequest_Parts> JobRequest_Parts { get; set; }
    }

    /// <summary>
    /// Links one request to one asset. RequestID and AssetID are non-nullable, so an unset link
    /// holds 0 and an all-zero Guid rather than null.
    /// </summary>
    public class JobRequest_Assets
    {
        public long RequestAssetID { get; set; }
        public long RequestID { get; set; }
        public System.Guid AssetID { get; set; }
        public string Details { get; set; }

        public virtual Assets Asset { get; set; }
        public virtual JobRequests Request { get; set; }
    }

    /// <summary>
    /// A part line on a request, optionally tied to a recipient through RequestRecID and to an
    /// order item.
    /// </summary>
    public class JobRequest_Parts
    {
        public long RequestPartID { get; set; }
        public long RequestID { get; set; }
        public Nullable<long> PartID { get; set; }
        public string Details { get; set; }
        public Nullable<long> Order_ItemsID { get; set; }
        public Nullable<decimal> Quantity { get; set; }
        public Nullable<bool> includeTO { get; set; }
        public Nullable<long> RequestRecID { get; set; }
        public Nullable<long> OriginatingOrderID { get; set; }
        /// <summary>
        /// Price and TotalPrice are stored independently; nothing in this class derives TotalPrice
        /// from Price and Quantity.
        /// </summary>
        public Nullable<decimal> Price { get; set; }
        public Nullable<decimal> TotalPrice { get; set; }
        public Nullable<bool> NewContrItem { get; set; }

        public virtual Orders_Items Order_Items { get; set; }
        public virtual JobRequests Request { get; set; }
        public virtual JobRequests_Rec RequestRec { get; set; }
    }

    /// <summary>
    /// A report row of revenue totals; every value is nullable, so a missing total reads as null
    /// rather than 0.
    /// </summary>
    public class JobRevenueByYearView
    {
        public Nullable<int> perdate { get; set; }
        public Nullable<int> peryear { get; set; }
        public Nullable<int> ActType { get; set; }
        public Nullable<decimal> Total { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// A report row of job counts with date parts kept as separate nullable integers.
    /// </summary>
    public class JobsByMonthView
    {
        public Nullable<int> perdate { get; set; }
        public Nullable<int> peryear { get; set; }
        public Nullable<int> perday { get; set; }
        public Nullable<int> ActivityItemTypeID { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// A report row pairing a user name with a job count.
    /// </summary>
    public class JobsByUserView
    {
        public Nullable<int> NoofJobs { get; set; }
        public string AssignedUserName { get; set; }
        public Nullable<int> ActType { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// Same shape as JobsByMonthView and JobsCompletedSlowerView; the three differ only in name.
    /// </summary>
    public class JobsCompletedFasterView
    {
        public Nullable<int> perdate { get; set; }
        public Nullable<int> peryear { get; set; }
        public Nullable<int> perday { get; set; }
        public Nullable<int> ActivityItemTypeID { get; set; }
        public string Name { get; set; }
    }

    public class JobsCompletedSlowerView
    {
        public Nullable<int> perdate { get; set; }
        public Nullable<int> peryear { get; set; }
        public Nullable<int> perday { get; set; }
        public Nullable<int> ActivityItemTypeID { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// A flattened job row that carries customer, site, billing, contract and summary values as
    /// copied fields, so a list can be shown without loading related records.
    /// </summary>
    public class JobSimplified : INotifyPropertyChanged
    {

        public long ActivityItemID { get; set; }
        public string ActivityItemName { get; set; }
        public Nullable<System.DateTime> ScheduledDate { get; set; }
        public Nullable<System.DateTime> ProposedDate { get; set; }
        public Nullable<System.DateTime> ActivityItemEndDateTime { get; set; }
        public Nullable<System.DateTime> DueBy { get; set; }
        public string ActivityItemDetails { get; set; }
        public string UserDefinedReference { get; set; }
        public Nullable<bool> IsQuote { get; set; }
        public bool IsComplete { get; set; }
        public Nullable<bool> IsCancelled { get; set; }
        public System.DateTime DateAdded { get; set; }
        public Nullable<bool> Paid { get; set; }
        public Nullable<System.Guid> AssignedUser { get; set; }
        public string AssignedUserName { get; set; }
        public string AddedBy { get; set; }
        public Nullable<System.DateTime> ProposedDuration { get; set; }
        public Nullable<bool> InActive { get; set; }
        public Nullable<long> EstimatedDuration { get; set; }
        public Nullable<int> ActivityItemTypeID { get; set; }
        public Nullable<int> Status { get; set; }
        public Nullable<bool> NeedsNewServiceDate { get; set; }
        public Nullable<System.DateTime> ActivityItemCompletionTime { get; set; }
        public Nullable<bool> Reviewed { get; set; }
        public Nullable<System.DateTime> SpareDate1 { get; set; }
        public Nullable<System.DateTime> SpareDate2 { get; set; }
        public Nullable<System.DateTime> SpareDatetime1 { get; set; }
        public Nullable<System.DateTime> SpareDatetime2 { get; set; }
        public Nullable<System.DateTime> SpareTime1 { get; set; }
        public Nullable<System.DateTime> SpareTime2 { get; set; }
        public Nullable<long> SpareNum1 { get; set; }
        public Nullable<long> SpareNum2 { get; set; }
        public Nullable<bool> SpareBool1 { get; set; }
        public Nullable<bool> SpareBool2 { get; set; }
        public Nullable<bool> SpareBool3 { get; set; }
        public Nullable<bool> SpareBool4 { get; set; }
        public Nullable<int> SpareDropDown1 { get; set; }
        public Nullable<int> SpareDropDown2 { get; set; }
        public Nullable<int> SpareDropDown3 { get; set; }
        public Nullable<int> SpareDropDown4 { get; set; }
        public Nullable<long> SpareNum3 { get; set; }
        public Nullable<long> SpareNum4 { get; set; }
        public Nullable<int> JobSite_CustomerId { get; set; }
        public Nullable<int> JobCustomer_CustomerId { get; set; }
        public string CustomerContactTel { get; set; }
        public string ActivityContactTel { get; set; }
        public string CustomerContact { get; set; }
        public string ActivityContact { get; set; }
        public string ActivityCity { get; set; }
        public string ActivityState { get; set; }
        public string ActivityCountry { get; set; }
        public string ActivityPostcode { get; set; }
        public string JobSite_CustomerName { get; set; }
        public string JobSite_Phone { get; set; }
        public string JobSite_BillingCity { get; set; }
        public string JobSite_BillingState { get; set; }
        public string JobSite_BillingZipCode { get; set; }
        public string JobSite_BillingCountry { get; set; }
        public string JobCustomer_CustomerName { get; set; }
        public string JobCustomer_BillingCity { get; set; }
        public string JobCustomer_BillingState { get; set; }
        public string JobCustomer_BillingZipCode { get; set; }
        public string JobCustomer_BillingCountry { get; set; }
        public string JobCustomer_Phone { get; set; }
        public Nullable<int> CalcDurationOld { get; set; }
        public string JobSite_RegionName { get; set; }
        public string JobCustomer_RegionName { get; set; }
        /// <summary>
        /// The getter always returns the empty string. The setter stores the value in
        /// UserDefinedReference and raises PropertyChanged for UserDefinedID, so a later read of
        /// this property still gives "".
        /// </summary>
        public string UserDefinedID
        {
            get
            {
                return "";
            }
            set
            {
                UserDefinedReference = value;
                OnPropertyChanged("UserDefinedID");
            }
        }
        public System.Nullable<bool> NextServiceDateBooked { get; set; }
        public string BillingPostcode { get; set; }
        public Nullable<int> ProjectID { get; set; }
        public string FurtherworksDesc { get; set; }
        public System.Nullable<int> FWItemsCountOld { get; set; }
        public string Order_UserDefinedReference { get; set; }
        public string CustomerRef { get; set; }
        public string BillingAddress1 { get; set; }
        public string BillingAddress2 { get; set; }
        public string BillingAddress3 { get; set; }
        public string BillingAddress4 { get; set; }
        public string BillingCity { get; set; }
        public string BillingState { get; set; }
        public string BillingCountry { get; set; }
        public Nullable<long> SalesOrderID { get; set; }
        public string BillingPostalName { get; set; }
        public string Project_Alias { get; set; }
        public Nullable<int> TotalCalculatedNetPriceOld { get; set; }
        public Nullable<int> TotalCalculatedLabourOld { get; set; }
        public Nullable<int> TotalCalculatedPartsOld { get; set; }
        public Nullable<int> TaxOld { get; set; }
        public Nullable<int> GrossOld { get; set; }
        public long QuoteID { get; set; }
        public System.Nullable<int> InvoiceStatusOld { get; set; }
        public Nullable<bool> ReadyToPost { get; set; }
        public string SkillsetName { get; set; }
        public string Spare1 { get; set; }
        public string Spare2 { get; set; }
        public string Spare3 { get; set; }
        public string Spare4 { get; set; }
        public string Spare5 { get; set; }
        public Nullable<bool> PenciledIn { get; set; }
        public Nullable<int> SkillsetID { get; set; }
        public Nullable<int> JobCustomer_RegionID { get; set; }
        public Nullable<int> JobSite_RegionID { get; set; }
        public string ActivityAddress1 { get; set; }
        public string ActivityAddress2 { get; set; }
        public string ActivityAddress3 { get; set; }
        public string ActivityAddress4 { get; set; }
        public System.Nullable<System.DateTime> ActualDuration { get; set; }
        public string ActivitiesItemsTypeName { get; set; }
        public string ActivitiesItemsStatusName { get; set; }
        public Nullable<bool> FurtherWorkRequiredOff { get; set; }
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged through a local copy of the handler list; used by the
        /// UserDefinedID setter.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Private helper that raises PropertyChanged for the given name when at least one handler
        /// is attached.
        /// </summary>
        private void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Aggregate values held as nullable floats, separate from the int fields above whose names
        /// end in "Old"; nothing here converts between the two sets.
        /// </summary>
        public Nullable<float> CalcDurationSum { get; set; }
        public Nullable<float> TotalCalculatedNetPriceSum { get; set; }
        public Nullable<float> TotalCalculatedLabourSum { get; set; }
        public Nullable<float> TotalCalculatedPartsSum { get; set; }
        public Nullable<float> TaxSum { get; set; }
        public Nullable<float> GrossSum { get; set; }
        public string groupByMonthYear { get; set; }
        public Activities_Items_Types Activities_Items_Types { get; set; }
        public Activities_Items_Status Activities_Items_Status { get; set; }
        public System.Nullable<System.DateTime> renewalDate { get; set; }
        public string contractName { get; set; }
        public Nullable<long> contractID { get; set; }

    }

    public class JobsMissedPerMonthView
    {
        public Nullable<int> perdate { get; set; }
        public Nullable<int> peryear { get; set; }
        public Nullable<int> perday { get; set; }
        public Nullable<int> ActivityItemTypeID { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// A job title lookup with the contacts that use it.
    /// </summary>
    public class Job_Titles : INotifyPropertyChanged
    {
        /// <summary>
        /// Starts Customers_Contacts as an empty list.
        /// </summary>
        public Job_Titles()
        {
            this.Customers_Contacts = new List<Customers_Contacts>();
        }

        public int ID { get; set; }
        public string JobTitle { get; set; }

        public virtual ICollection<Customers_Contacts> Customers_Contacts { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Reading returns the empty string. Assigning any value discards it and raises
        /// PropertyChanged for "JobTitle", so a bound view rereads JobTitle, which itself raises
        /// nothing when set.
        /// </summary>
        public string FireChanges
        {
            get
            {
                return "";
            }
            set
            {
                NotifyPropertyChanged("JobTitle");
            }
        }
    }

    /// <summary>
    /// A lookup of where a lead came from, with the customers and hierarchy entries that refer to
    /// it; both collections start empty.
    /// </summary>
    public class LeadSource
    {
        public LeadSource()
        {
            this.Customers = new List<Customers>();
            this.HierarchyCompanyLookup = new List<HierarchyCompanyLookup>();
        }

        public int LeadSourceID { get; set; }
        public string Name { get; set; }

        public virtual ICollection<Customers> Customers { get; set; }
        public virtual ICollection<HierarchyCompanyLookup> HierarchyCompanyLookup { get; set; }
    }

    /// <summary>
    /// A lookup of a lead's status, built the same way as LeadSource, with both collections
    /// starting empty.
    /// </summary>
    public class LeadStatus
    {

        public LeadStatus()
        {
            this.Customers = new List<Customers>();
            this.HierarchyCompanyLookup = new List<HierarchyCompanyLookup>();
        }

        public int LeadStatusID { get; set; }
        public string Name { get; set; }

        public virtual ICollection<Customers> Customers { get; set; }
        public virtual ICollection<HierarchyCompanyLookup> HierarchyCompanyLookup { get; set; }
    }

    /// <summary>
    /// A report row counting new clients per month; month and year are separate nullable integers.
    /// </summary>
    public class NewClientByMonthView
    {
        public Nullable<int> MonthAdded { get; set; }
        public Nullable<int> YearAdded { get; set; }
        public Nullable<int> NewPerMonth { get; set; }
    }
}
