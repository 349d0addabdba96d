/*
 * Wraps a job or quote, a customer service date, or a job request behind one set of properties, so
 * callers can read names, dates, IDs, customer and site details without checking which kind they
 * hold. Each getter reads the source that is present. When that source lacks the value, it falls
 * back to an empty string, "-", "N/A", null, zero or false. Change events from the wrapped source
 * are forwarded as a change of "Me", and UnsubscribeFromPropertyChanged detaches them before the
 * wrapper is dropped. Totals, CalcDuration and InvoicePaymentsStatus are set from outside and
 * raise their own change events. Delete and UnDelete set soft-delete flags on the wrapped job or
 * on a passed request.
 */
using System.ComponentModel;
using mibetix.shared.ModelsCore;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using JsonConstructor = Newtonsoft.Json.JsonConstructorAttribute;

namespace mibetix.shared.ModelsEx
{
    /// <summary>
    /// At most one of the three private references is non-null. The JSON constructor keeps the job
    /// and ignores the request when both arrive, and the service-date constructor sets only its
    /// own. The only other place that assigns them is UnsubscribeFromPropertyChanged, which clears
    /// all three. Because of this, the order in which a getter tests the sources does not change
    /// its result.
    /// </summary>
    public class JobSDEntity : INotifyPropertyChanged
    {
        /// <summary>
        /// Set by the JSON constructor when a job is passed. A quote is held here too and is told
        /// apart by IsQuote.
        /// </summary>
        private JobSimplified internalJob;
        /// <summary>
        /// Set only by the Activities_Items constructor.
        /// </summary>
        private Activities_Items internalCustomerServiceDate;
        /// <summary>
        /// Set by the JSON constructor only when no job was passed.
        /// </summary>
        private JobRequestSimplified internalJobRequest;

        /// <summary>
        /// These four contact values are plain settable strings, not read from any wrapped source,
        /// and setting them raises no change event.
        /// </summary>
        public string CustomerContact { get; set; }
        public string CustomerContactTel { get; set; }
        public string SiteContact { get; set; }
        public string SiteContactTel { get; set; }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Copies the event to a local first, so a handler removed between the null check and the
        /// call cannot leave a null delegate to invoke. The setters below pass nameof explicitly
        /// rather than relying on CallerMemberName.
        /// </summary>
        protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Wrappers without a service date give true. Tracking type 1 follows IsConditionsMet, with
        /// null treated as false. Tracking type 2 shows once conditions are met, or once the
        /// current time reaches the trigger date, or the scheduled date when there is no trigger
        /// date, moved back by AppearDaysBefore days. Any other tracking type gives true.
        /// </summary>
        public bool needShowingSD
        {
            get
            {
                if (internalCustomerServiceDate != null)
                {
                    if (internalCustomerServiceDate.TrackingType == 1)
                    {
                        return internalCustomerServiceDate.IsConditionsMet.GetValueOrDefault();
                    }
                    else if (internalCustomerServiceDate.TrackingType == 2)
                    {
                        // A met condition short-circuits the date checks. False or null falls
                        // through to the trigger and scheduled dates.
                        if (internalCustomerServiceDate.IsConditionsMet.HasValue)
                        {
                            if (internalCustomerServiceDate.IsConditionsMet.Value)
                            {
                                return true;
                            }
                        }
                        // TriggerDate takes priority over ScheduledDate. ScheduledDate is
                        // consulted only when no trigger date is set.
                        if (internalCustomerServiceDate.TriggerDate != null)
                        {
                            if (internalCustomerServiceDate.AppearDaysBefore != null)
                            {
                                var dtme = (DateTime)internalCustomerServiceDate.TriggerDate;
                                // Subtracts AppearDaysBefore whole days. A negative count moves
                                // the threshold later than the trigger date instead.
                                dtme = dtme.AddDays(-1 * (int)internalCustomerServiceDate.AppearDaysBefore);

                                // Example: a trigger on day 10 at 09:00 with AppearDaysBefore 3
                                // gives day 7 at 09:00. The row shows from that exact moment,
                                // because the comparison is inclusive.
                                return DateTimeProvider.Now >= dtme;
                            }
                            else
                            {
                                // With no lead days, the row appears exactly at the trigger date
                                // and time.
                                return DateTimeProvider.Now >= (DateTime)internalCustomerServiceDate.TriggerDate;
                            }

                        }
                        else
                        {

                            // Without a trigger date the row appears AppearDaysBefore days ahead of
                            // ScheduledDate, or on ScheduledDate when no days are set. A null
                            // ScheduledDate returns false.
                            if (internalCustomerServiceDate.AppearDaysBefore != null)
                            {
                                var dd = internalCustomerServiceDate.ScheduledDate;
                                if (dd == null)
                                {
                                    return false;
                                }
                                var dtme = (DateTime)dd;
                                dtme = dtme.AddDays(-1 * (int)internalCustomerServiceDate.AppearDaysBefore);

                                return DateTimeProvider.Now >= dtme;
                            }
                            else
                            {
                                var dd = internalCustomerServiceDate.ScheduledDate;
                                // With no lead days, a set ScheduledDate is compared directly with
                                // the current time.
                                return dd == null ? false : DateTimeProvider.Now >= dd;
                            }
                        }
                    }
                }
                // Reached for job and request wrappers, for an empty wrapper and for tracking
                // types other than 1 or 2. All of these are shown.
                return true;
            }
        }






        /// <summary>
        /// Leaves all three sources null. Getters then return their fallbacks, and EntityType
        /// reports jrString.
        /// </summary>
        public JobSDEntity()
        {
            // Default constructor
        }



        /// <summary>
        /// Newtonsoft calls this during deserialization. It matches job by parameter name and req
        /// by the "Request" property. If job is non-null, the early return drops req, so Request
        /// and requestID stay null.
        /// </summary>
        [JsonConstructor]
        public JobSDEntity(JobSimplified job, [JsonProperty("Request")] JobRequestSimplified req)
        {
            if (job != null)
            {
                internalJob = job;
                // The job uses its own handler, while the request and service date share
                // EntityAspect_PropertyChanged. Both raise the same "Me" notification.
                job.PropertyChanged += EntityAspect_EntityPropertyChanged;
                return;
            }

            if (req != null)
            {
                internalJobRequest = req;
                // Copied once here, so a later change to req.RequestID does not update requestID.
                this.requestID = req.RequestID;
                req.PropertyChanged += EntityAspect_PropertyChanged;
            }
        }
        /// <summary>
        /// A settable value independent of Request. Only the request path of the JSON constructor
        /// fills it.
        /// </summary>
        public long? requestID { set; get; }
        /// <summary>
        /// custServiceDate must not be null, because its PropertyChanged event is subscribed
        /// straight away.
        /// </summary>
        public JobSDEntity(Activities_Items custServiceDate)
        {
            internalCustomerServiceDate = custServiceDate;
            custServiceDate.PropertyChanged += EntityAspect_PropertyChanged;
        }
        /// <summary>
        /// Detaches the handler from whichever source is held. Without this, the wrapped source's
        /// event keeps a reference to this wrapper. Afterwards, every getter returns its fallback
        /// and EntityType reports jrString.
        /// </summary>
        public void UnsubscribeFromPropertyChanged()
        {
            if (internalJob != null)
            {
                internalJob.PropertyChanged -= EntityAspect_EntityPropertyChanged;
            }
            if (internalCustomerServiceDate != null)
            {
                internalCustomerServiceDate.PropertyChanged -= EntityAspect_PropertyChanged;
            }
            if (internalJobRequest != null)
            {
                internalJobRequest.PropertyChanged -= EntityAspect_PropertyChanged;
            }
            // Cleared only after detaching, because the null checks above need the references to
            // find the events to remove from.
            internalCustomerServiceDate = null;
            internalJob = null;
            internalJobRequest = null;
        }

        /// <summary>
        /// Ignores which source property changed and always reports "Me". A binding on Me therefore
        /// re-reads the whole wrapper on any source change.
        /// </summary>
        private void EntityAspect_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs("Me"));
            }
        }

        /// <summary>
        /// Same forwarding as above, subscribed only for the job so it can be removed separately in
        /// UnsubscribeFromPropertyChanged.
        /// </summary>
        private void EntityAspect_EntityPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs("Me"));
            }
        }

        /// <summary>
        /// Returns the wrapper itself. It is the target of the "Me" notifications raised above.
        /// </summary>
        public JobSDEntity Me { get { return this; } }

        /// <summary>
        /// Public static and not readonly, so assigning any of these four labels changes what
        /// EntityType returns for every instance.
        /// </summary>
        public static string qString = "{Quote}";
        public static string jString = "{Job}";
        public static string sdString = "{Service Date}";
        public static string jrString = "{Job} Request";
        /// <summary>
        /// Checks the job first: IsQuote true gives qString, and false or null gives jString. Then
        /// the service date gives sdString. Anything else, including an empty wrapper, gives
        /// jrString.
        /// </summary>
        public string EntityType
        {
            get
            {
                if (internalJob != null)
                {
                    if (internalJob.IsQuote == true)
                    {
                        return qString;
                    }
                    return jString;
                }
                else if (internalCustomerServiceDate != null)
                {
                    return sdString;
                }
                else
                {
                    return jrString;
                }

            }
        }
        /// <summary>
        /// A request has no separate name, so its Details text is used. The result can be null when
        /// the source field is null; an empty string is returned only when nothing is wrapped.
        /// </summary>
        public string Name
        {
            get
            {
                if (internalJob != null)
                {
                    return internalJob.ActivityItemName;
                }
                else
                {
                    if (internalCustomerServiceDate != null)
                    {
                        return internalCustomerServiceDate.ActivityItemName;
                    }
                    else
                    {
                        if (internalJobRequest != null)
                        {
                            return internalJobRequest.Details;
                        }
                    }

                }
                return "";
            }
        }

        public string SpareDropDown1v { get; set; }
        public string SpareDropDown2v { get; set; }
        public string SpareDropDown3v { get; set; }
        public string SpareDropDown4v { get; set; }
        /// <summary>
        /// Only a non-quote job can report true, and a null ReadyToPost counts as false. The setter
        /// discards the value, so this always reflects the wrapped job.
        /// </summary>
        public bool ReadyToPost
        {
            get
            {
                if (internalJob != null)
                {
                    if (internalJob.IsQuote != true)
                    {
                        return internalJob.ReadyToPost ?? false;
                    }
                }
                return false;
            }
            set
            {
            }
        }

        /// <summary>
        /// This and the job-only getters below return an empty string, or null for nullable types,
        /// whenever no job is wrapped.
        /// </summary>
        public string Project_Alias_Name
        {
            get
            {
                if (internalJob != null) return internalJob.Project_Alias;
                return string.Empty;
            }
        }
        public long? contractID
        {
            get
            {
                if (internalJob != null) return internalJob.contractID;
                return null;
            }
        }

        public DateTime? ActivityItemCompletionTime
        {
            get
            {
                if (internalJob != null) return internalJob.ActivityItemCompletionTime;
                return null;
            }
        }

        public bool? Reviewed
        {
            get
            {
                if (internalJob != null) return internalJob.Reviewed;
                return null;
            }
        }
        public string SkillsetName
        {
            get
            {
                if (internalJob != null) return internalJob.SkillsetName;
                return "";
            }
        }
        /// <summary>
        /// Job: ScheduledDate, then ProposedDate, then null. Service date: tracking type 2 with
        /// conditions met and a trigger date gives TriggerDate; every other case gives
        /// ScheduledDate. Request: RequestedJobDate, then DateRequested.
        /// </summary>
        public DateTime? Date
        {
            get
            {
                if (internalJob != null)
                {
                    if (internalJob.ScheduledDate == null)
                    {
                        if (internalJob.ProposedDate == null)
                        {
                            return null;
                        }
                        return (DateTime)internalJob.ProposedDate;

                    }
                    return (DateTime)internalJob.ScheduledDate;
                }
                else
                {

                    if (internalCustomerServiceDate != null)
                    {
                        if (internalCustomerServiceDate.TrackingType == 0)
                        {
                            return internalCustomerServiceDate.ScheduledDate;
                        }
                        else if (internalCustomerServiceDate.TrackingType == 2)
                        {
                            if (internalCustomerServiceDate.IsConditionsMet == true)
                            {
                                if (internalCustomerServiceDate.TriggerDate != null)
                                {
                                    return (DateTime)internalCustomerServiceDate.TriggerDate;
                                }
                            }
                        }

                        // Covers tracking type 1, type 2 when the trigger branch did not return,
                        // and any other type.
                        return internalCustomerServiceDate.ScheduledDate;
                    }
                    else
                    {

                        if (internalJobRequest != null)
                        {
                            if (internalJobRequest.RequestedJobDate != null)
                            {
                                return (DateTime)internalJobRequest.RequestedJobDate;
                            }
                            return internalJobRequest.DateRequested;
                        }
                    }

                }
                return null;
            }
        }
        /// <summary>
        /// Only jobs have an end time; service dates and requests give null.
        /// </summary>
        public DateTime? EndDate
        {
            get
            {
                if (internalJob != null)
                {
                    if (internalJob.ActivityItemEndDateTime != null)
                    {
                        return (DateTime)internalJob.ActivityItemEndDateTime;
                    }


                }
                return null;
            }
        }
        public DateTime? DueBy
        {
            get
            {
                if (internalJob != null)
                {
                    return internalJob.DueBy;
                }
                return null;
            }
        }
        /// <summary>
        /// Each source's text goes through Format. For a request, this is the same text Name
        /// returns, but with carriage returns replaced.
        /// </summary>
        public string Details
        {
            get
            {
                if (internalJob != null)
                {
                    return this.Format(internalJob.ActivityItemDetails);
                }
                else
                {
                    if (internalCustomerServiceDate != null)
                    {
                        return this.Format(internalCustomerServiceDate.ActivityItemDetails);
                    }
                    else
                    {
                        if (internalJobRequest != null)
                        {
                            return this.Format(internalJobRequest.Details);
                        }
                    }

                }
                return "";
            }
        }

        /// <summary>
        /// Replaces each carriage return with a space and leaves line feeds alone. For example,
        /// "a\r\nb" becomes "a \nb". A null input is returned as null.
        /// </summary>
        private string Format(string p)
        {
            if (p == null)
            {
                return p;
            }
            return p.Replace("\r", " ");
        }

        /// <summary>
        /// A job returns its UserDefinedID, or its ActivityItemID as text when that is null or
        /// empty. A request returns its RequestID, a service date its ActivityItemID, and an empty
        /// wrapper an empty string.
        /// </summary>
        public string UserDefinedID
        {
            get
            {
                if (internalJob != null)
                {
                    if (string.IsNullOrEmpty(internalJob.UserDefinedID))
                    {
                        return internalJob.ActivityItemID.ToString();
                    }
                    return internalJob.UserDefinedID;
                }
                else
                {
                    if (internalJobRequest != null)
                    {
                        return internalJobRequest.RequestID.ToString();
                    }
                    else
                    {
                        if (internalCustomerServiceDate != null)
                        {
                            return internalCustomerServiceDate.ActivityItemID.ToString();
                        }
                    }
                }
                return "";
            }
        }

        /// <summary>
        /// Only null is tested, so an empty reference on a job is returned as an empty string. A
        /// job with a null reference, a service date and an empty wrapper all give "N/A".
        /// </summary>
        public string UserDefinedReference
        {
            get
            {
                if (internalJob != null)
                {
                    if (internalJob.UserDefinedReference != null)
                        return internalJob.UserDefinedReference.ToString();

                }
                else
                {
                    if (internalJobRequest != null)
                    {
                        return internalJobRequest.RequestID.ToString();
                    }
                }
                return "N/A";
            }
        }

        /// <summary>
        /// For a job, a reference that parses as a whole number is used as the ID in place of
        /// ActivityItemID. For example, "1234" gives 1234, while "A-12" or an empty reference gives
        /// ActivityItemID. A request gives RequestID, a service date its ActivityItemID, and an
        /// empty wrapper 0.
        /// </summary>
        public long ID
        {
            get
            {
                if (internalJob != null)
                {
                    if (string.IsNullOrEmpty(internalJob.UserDefinedReference))
                    {
                        return internalJob.ActivityItemID;
                    }
                    if (long.TryParse(internalJob.UserDefinedReference, out long ff))
                    {
                        return ff;
                    }
                    return internalJob.ActivityItemID;

                }
                if (internalJobRequest != null)
                {
                    return internalJobRequest.RequestID;
                }
                if (internalCustomerServiceDate != null)
                {
                    return internalCustomerServiceDate.ActivityItemID;
                }
                return 0;
            }
        }

        /// <summary>
        /// A public backing value. Writing it directly skips the change event that writing
        /// CalcDuration raises.
        /// </summary>
        public TimeSpan calcDuration { get; set; }
        public TimeSpan CalcDuration
        {
            get { return calcDuration; }
            set
            {
                calcDuration = value;
                OnPropertyChanged(nameof(CalcDuration));
            }
        }

        /// <summary>
        /// A public backing value. Writing it directly skips the change event raised by the
        /// InvoicePaymentsStatus setter.
        /// </summary>
        public int invoicePaymentsStatus { get; set; }
        public int InvoicePaymentsStatus
        {
            get { return invoicePaymentsStatus; }
            set
            {
                invoicePaymentsStatus = value;
                OnPropertyChanged(nameof(InvoicePaymentsStatus));
            }
        }

        /// <summary>
        /// For a service date this returns its own IsComplete.
        /// Setting the value reaches only a wrapped job.
        /// </summary>
        public bool IsComplete
        {
            get
            {
                if (internalJob != null)
                {
                    return internalJob.IsComplete;
                }
                else
                {
                    if (internalCustomerServiceDate != null)
                    {
                        return internalCustomerServiceDate.IsComplete;
                    }
                }
                // Requests and empty wrappers report false.
                return false;
            }

            set
            {
                if (internalJob != null)
                {
                    internalJob.IsComplete = value;
                }
            }
        }
        /// <summary>
        /// A request uses DateRequested. Service dates and empty wrappers give null.
        /// </summary>
        public DateTime? DateAdded
        {
            get
            {
                if (internalJob != null)
                {
                    return internalJob.DateAdded;
                }
                else
                {
                    if (internalJobRequest != null)
                    {
                        return internalJobRequest.DateRequested;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// A service date reports false rather than null. The setter writes to the job when there
        /// is one, and otherwise to the request.
        /// </summary>
        public bool? IsCancelled
        {
            get
            {
                if (internalJob != null)
                {
                    return internalJob.IsCancelled;
                }
                else
                {
                    if (internalJobRequest != null)
                    {
                        return internalJobRequest.Cancelled;
                    }
                }
                return false;
            }

            set
            {
                if (internalJob != null)
                {
                    internalJob.IsCancelled = value;
                }
                else
                {
                    if (internalJobRequest != null)
                    {
                        // The request flag is non-nullable here, so null and false both store
                        // false.
                        internalJobRequest.Cancelled = value == true ? true : false;
                    }
                }
            }
        }

        /// <summary>
        /// Reads false rather than null without a job, and the setter writes only to a wrapped job.
        /// </summary>
        public bool? Paid
        {
            get
            {
                if (internalJob != null)
                {
                    return internalJob.Paid;
                }
                return false;
            }

            set
            {
                if (internalJob != null)
                {
                    internalJob.Paid = value;
                }
            }
        }
        /// <summary>
        /// Runs the same test as AssignedUser. Although the type is nullable, it never returns
        /// null.
        /// </summary>
        public bool? IsAssigned
        {
            get
            {
                if (internalJob != null)
                {
                    return internalJob.AssignedUser != null;
                }
                return false;
            }
        }

        public bool AssignedUser
        {
            get
            {
                if (internalJob != null)
                {
                    return internalJob.AssignedUser != null;
                }
                return false;
            }
        }
        public string AssignedUserName
        {
            get
            {
                if (internalJob != null)
                {
                    return internalJob.AssignedUserName;
                }
                return "";
            }
        }

        public string AddedBy
        {
            get
            {
                if (internalJob != null)
                {
                    return internalJob.AddedBy;
                }
                return "";
            }
        }
        /// <summary>
        /// Quotes are not jobs here, so they fall to the service-date branch and show "-".
        /// ProposedDuration is a DateTime whose time of day is formatted with a 24-hour clock, so
        /// one and a half hours shows as "01:30".
        /// </summary>
        public string PlannedDuration
        {
            get
            {
                if (this.IsJob)
                {
                    if (internalJob.ProposedDuration == null)
                    {
                        return "-";
                    }
                    return ((DateTime)internalJob.ProposedDuration).ToString("HH:mm");
                }
                else
                {
                    if (internalCustomerServiceDate != null)
                    {
                        if (internalCustomerServiceDate.ProposedDuration != null)
                        {
                            return ((DateTime)internalCustomerServiceDate.ProposedDuration).ToString("HH:mm");
                        }
                    }
                }
                return "-";
            }
        }

        /// <summary>
        /// True only for a wrapped job whose IsQuote is not true.
        /// </summary>
        public bool IsJob
        {
            get
            {
                if (internalJob != null && IsQuote == false)
                    return true;
                return false;
            }
        }
        public bool IsQuote
        {
            get
            {
                if (internalJob != null)
                {
                    return internalJob.IsQuote == true ? true : false;
                }
                return false;
            }
        }

        /// <summary>
        /// These three values are plain settable values, filled from outside, and setting them
        /// raises no change event.
        /// </summary>
        public string JobStatusText { get; set; }
        public string InvoiceStatusText { get; set; }
        public decimal JobProfitText { get; set; }







        public Activities_Items_Status Activities_Items_Status
        {
            get
            {
                if (internalJob != null)
                {
                    return internalJob.Activities_Items_Status;
                }
                return null;
            }
        }
        public string Activities_Items_Status_Name
        {
            get
            {
                if (internalJob != null)
                {
                    if (internalJob.Activities_Items_Status != null)
                    {
                        return internalJob.Activities_Items_Status.Name;
                    }
                }
                return null;
            }
        }

        public string Activities_Items_Types_Name
        {
            get
            {
                if (internalJob != null)
                {
                    if (internalJob.Activities_Items_Types != null)
                    {
                        return internalJob.Activities_Items_Types.Name;
                    }
                }
                return null;
            }
        }
        public Activities_Items_Types Activities_Items_Types
        {
            get
            {
                if (internalJob != null)
                {
                    return internalJob.Activities_Items_Types;
                }
                return null;
            }
        }
        /// <summary>
        /// A service date reads through Customer.Region, so the service date must carry its
        /// Customer with a Region.
        /// </summary>
        public string CustomerRegionName
        {
            get
            {
                if (internalJob != null) return internalJob.JobCustomer_RegionName;
                if (internalJobRequest != null) return internalJobRequest.RequestCustomer_Region;
                if (internalCustomerServiceDate != null) return internalCustomerServiceDate.Customer.Region.Name;
                return string.Empty;
            }

        }
        /// <summary>
        /// Service dates have no site region and give an empty string, as they do in the other
        /// Site_ getters below.
        /// </summary>
        public string SiteRegionName
        {
            get
            {
                if (internalJob != null) return internalJob.JobSite_RegionName;
                if (internalJobRequest != null) return internalJobRequest.RequestSite_Region;
                return string.Empty;
            }

        }
        /// <summary>
        /// A service date reads CustomerNameFull from its Customer, which must be present.
        /// </summary>
        public string Customer_CustomerName
        {
            get
            {
                if (internalJob != null) return internalJob.JobCustomer_CustomerName;
                if (internalCustomerServiceDate != null) return internalCustomerServiceDate.Customer.CustomerNameFull;
                if (internalJobRequest != null) return internalJobRequest.RequestCustomer_CustomerName;
                return string.Empty;
            }

        }
        public string Site_CustomerName
        {
            get
            {
                if (internalJob != null) return internalJob.JobSite_CustomerName;
                if (internalJobRequest != null) return internalJobRequest.RequestSite_CustomerName;
                return string.Empty;
            }

        }
        public int? Site_CustomerID
        {
            get
            {
                if (internalJob != null) return internalJob.JobSite_CustomerId;
                if (internalJobRequest != null) return internalJobRequest.RequestSite_CustomerID;
                return null;
            }

        }
        public int? Customer_CustomerID
        {
            get
            {
                if (internalJob != null) return internalJob.JobCustomer_CustomerId;
                if (internalCustomerServiceDate != null) return internalCustomerServiceDate.Customer.CustomerID;
                if (internalJobRequest != null) return internalJobRequest.RequestCustomer_CustomerID;
                return null;
            }

        }
        public string Site_Phone
        {
            get
            {
                if (internalJob != null) return internalJob.JobSite_Phone;
                if (internalJobRequest != null) return internalJobRequest.RequestSite_CustomerPhone;
                return string.Empty;
            }

        }
        public string Customer_Phone
        {
            get
            {
                if (internalJob != null) return internalJob.JobCustomer_Phone;
                if (internalCustomerServiceDate != null) return internalCustomerServiceDate.Customer.Phone;
                if (internalJobRequest != null) return internalJobRequest.RequestCustomer_Phone;
                return string.Empty;
            }

        }

        /// <summary>
        /// "Yes" only when the job's NeedsNewServiceDate is true. Null, false and non-job wrappers
        /// give "No".
        /// </summary>
        public string RequiresFollowUp
        {
            get
            {
                if (internalJob != null)
                {
                    if (internalJob.NeedsNewServiceDate == null)
                    {
                        return "No";
                    }
                    if (internalJob.NeedsNewServiceDate.Value == false)
                    {
                        return "No";
                    }
                    return "Yes";
                }
                return "No";
            }
        }
        /// <summary>
        /// No follow-up needed: "Yes" if a next service date is booked anyway, else "N/A".
        /// Follow-up needed: "Yes" when booked, "No" when not. Example: needed with
        /// NextServiceDateBooked null gives "No". Non-job wrappers give "N/A".
        /// </summary>
        public string FollowUpCreated
        {
            get
            {
                if (internalJob != null)
                {
                    if (internalJob.NeedsNewServiceDate == null || internalJob.NeedsNewServiceDate == false)
                    {
                        if (internalJob.NextServiceDateBooked == true)
                        {
                            return "Yes";
                        }
                        return "N/A";
                    }
                    if (internalJob.NeedsNewServiceDate == true && internalJob.NextServiceDateBooked != true)
                    {
                        return "No";
                    }
                    if (internalJob.NeedsNewServiceDate == true && internalJob.NextServiceDateBooked == true)
                    {
                        return "Yes";
                    }
                }
                return "N/A";
            }
        }
        /// <summary>
        /// A job returns ActivityState, with null or empty giving "". A request returns
        /// Request_State, with null giving "". Service dates give "".
        /// </summary>
        public string SiteCounty
        {
            get
            {
                if (this.Job == null)
                {
                    if (Request != null)
                    {
                        return Request.Request_State ?? "";
                    }
                    else
                    {
                        return "";
                    }
                }
                else
                {
                    if (this.Job != null)
                    {
                        if (Job.ActivityState == null)
                        {
                            return "";
                        }
                        if (string.IsNullOrEmpty(Job.ActivityState))
                        {
                            return "";
                        }
                        return Job.ActivityState;
                    }
                }
                return "";
            }
        }
        /// <summary>
        /// Same rule as SiteCounty, using ActivityCity for a job and Request_City for a request.
        /// </summary>
        public string SiteCity
        {
            get
            {
                if (this.Job == null)
                {
                    if (Request != null)
                    {
                        return Request.Request_City ?? "";
                    }
                    else
                    {
                        return "";
                    }
                }
                else
                {
                    if (this.Job != null)
                    {
                        if (Job.ActivityCity == null)
                        {
                            return "";
                        }
                        if (string.IsNullOrEmpty(Job.ActivityCity))
                        {
                            return "";
                        }
                        return Job.ActivityCity;
                    }
                }
                return "";
            }
        }

        /// <summary>
        /// The backing value for TotalCalculatedNetPrice. Writing it directly raises no change
        /// event; the same holds for the lower-case values below.
        /// </summary>
        public decimal rotalCalculatedNetPrice { get; set; }
        public decimal TotalCalculatedNetPrice
        {
            get { return rotalCalculatedNetPrice; }
            set
            {
                rotalCalculatedNetPrice = value;
                OnPropertyChanged(nameof(TotalCalculatedNetPrice));
            }
        }

        public decimal totalCalculatedLabour { get; set; }
        public decimal TotalCalculatedLabour
        {
            get { return totalCalculatedLabour; }
            set
            {
                totalCalculatedLabour = value;
                OnPropertyChanged(nameof(TotalCalculatedLabour));
            }
        }

        public decimal totalCalculatedParts { get; set; }
        public decimal TotalCalculatedParts
        {
            get { return totalCalculatedParts; }
            set
            {
                totalCalculatedParts = value;
                OnPropertyChanged(nameof(TotalCalculatedParts));
            }
        }

        public decimal gross { get; set; }

        public decimal Gross
        {
            get { return gross; }
            set
            {
                gross = value;
                OnPropertyChanged(nameof(Gross));
            }
        }
        public decimal tax { get; set; }
        public decimal Tax
        {
            get { return tax; }
            set
            {
                tax = value;
                OnPropertyChanged(nameof(Tax));
            }
        }


        /// <summary>
        /// Null unless a job or quote is wrapped, and null after UnsubscribeFromPropertyChanged.
        /// </summary>
        public JobSimplified Job
        {
            get
            {
                return this.internalJob;
            }
        }

        public JobRequestSimplified Request
        {
            get
            {
                return this.internalJobRequest;
            }
        }
        public Activities_Items ServiceDate
        {
            get
            {
                return this.internalCustomerServiceDate;
            }
        }
        /// <summary>
        /// IsServiceDate and IsRequest each test one reference. Because at most one source is set,
        /// at most one of IsJob, IsQuote, IsServiceDate and IsRequest is true.
        /// </summary>
        public bool IsServiceDate
        {
            get
            {
                return this.internalCustomerServiceDate != null;
            }
        }
        public bool IsRequest
        {
            get
            {
                return this.internalJobRequest != null;
            }
        }

        /// <summary>
        /// With a job wrapped, clears InActive on the wrapped job and on the passed
        /// Activities_Items when one is given. Otherwise it clears Cancelled on jobr, so jobr must
        /// be passed for request, service-date and empty wrappers. It contains no await, so it
        /// completes synchronously and both branches return true.
        /// </summary>
        public async Task<bool> UnDelete(Activities_Items job = null, JobRequests jobr = null)
        {
            if (internalJob != null)
            {
                if (job != null)
                {
                    job.InActive = false;
                }
                internalJob.InActive = false;
                return true;

            }
            else
            {

                jobr.Cancelled = false;
                return true;
            }
        }

        /// <summary>
        /// The soft-delete counterpart of UnDelete: it sets InActive on the job side, or Cancelled
        /// on jobr, to true. It has the same rule that jobr must be passed when no job is wrapped.
        /// </summary>
        public async Task<bool> Delete(Activities_Items job = null, JobRequests jobr = null)
        {
            if (internalJob != null)
            {
                if (job != null)
                {
                    job.InActive = true;
                }
                internalJob.InActive = true;
                return true;

            }
            else
            {

                jobr.Cancelled = true;
                return true;
            }
        }

        /// <summary>
        /// The site postcode: ActivityPostcode for a job, Request_ZipCode for a request, and an
        /// empty string for service dates.
        /// </summary>
        public string Postcode
        {
            get
            {
                if (internalJob != null)
                {
                    return internalJob.ActivityPostcode;
                }
                if (internalJobRequest != null)
                {
                    return internalJobRequest.Request_ZipCode;
                }
                return "";
            }
        }
        /// <summary>
        /// The billing postcode: BillingPostcode for a job, the request customer's billing zip code
        /// for a request, and an empty string otherwise.
        /// </summary>
        public string Postcode2
        {
            get
            {
                if (internalJob != null)
                {
                    return internalJob.BillingPostcode;
                }
                if (internalJobRequest != null)
                {
                    return internalJobRequest.RequestCustomer_BillingZipCode;
                }
                return "";
            }
        }

        /// <summary>
        /// Spare1 to Spare5 pass through the job's values and give an empty string without a job.
        /// </summary>
        public string Spare1
        {
            get
            {
                if (internalJob != null)
                {
                    return internalJob.Spare1;
                }
                return "";
            }
        }
        public string Spare2
        {
            get
            {
                if (internalJob != null)
                {
                    return internalJob.Spare2;
                }
                return "";
            }
        }

        public string Spare3
        {
            get
            {
                if (internalJob != null)
                {
                    return internalJob.Spare3;
                }
                return "";
            }
        }
        public string Spare4
        {
            get
            {
                if (internalJob != null)
                {
                    return internalJob.Spare4;
                }
                return "";
            }
        }
        public string Spare5
        {
            get
            {
                if (internalJob != null)
                {
                    return internalJob.Spare5;
                }
                return "";
            }
        }

        /// <summary>
        /// The spare dates, times, numbers and booleans below pass through the job's values and
        /// give null without a job.
        /// </summary>
        public DateTime? SpareDate1
        {
            get
            {
                if (internalJob != null)
                {
                    return internalJob.SpareDate1;
                }
                return null;
            }
        }
        public DateTime? SpareDate2
        {
            get
            {
                if (internalJob != null)
                {
                    return internalJob.SpareDate2;
                }
                return null;
            }
        }
        public DateTime? SpareDatetime1
        {
            get
            {
                if (internalJob != null)
                {
                    return internalJob.SpareDatetime1;
                }
                return null;
            }
        }
        public DateTime? SpareDatetime2
        {
            get
            {
                if (internalJob != null)
                {
                    return internalJob.SpareDatetime2;
                }
                return null;
            }
        }
        public DateTime? SpareTime1
        {
            get
            {
                if (internalJob != null)
                {
                    return internalJob.SpareTime1;
                }
                return null;
            }
        }
        public DateTime? SpareTime2
        {
            get
            {
                if (internalJob != null)
                {
                    return internalJob.SpareTime2;
                }
                return null;
            }
        }
        public long? SpareNum1
        {
            get
            {
                if (internalJob != null)
                {
                    return internalJob.SpareNum1;
                }
                return null;
            }
        }
        public long? SpareNum2
        {
            get
            {
                if (internalJob != null)
                {
                    return internalJob.SpareNum2;
                }
                return null;
            }
        }
        public long? SpareNum3
        {
            get
            {
                if (internalJob != null)
                {
                    return internalJob.SpareNum3;
                }
                return null;
            }
        }
        public long? SpareNum4
        {
            get
            {
                if (internalJob != null)
                {
                    return internalJob.SpareNum4;
                }
                return null;
            }
        }

        public bool? SpareBool1
        {
            get
            {
                if (internalJob != null)
                {
                    return internalJob.SpareBool1;
                }
                return null;
            }
        }
        public bool? SpareBool2
        {
            get
            {
                if (internalJob != null)
                {
                    return internalJob.SpareBool2;
                }
                return null;
            }
        }
        public bool? SpareBool3
        {
            get
            {
                if (internalJob != null)
                {
                    return internalJob.SpareBool3;
                }
                return null;
            }
        }
        public bool? SpareBool4
        {
            get
            {
                if (internalJob != null)
                {
                    return internalJob.SpareBool4;
                }
                return null;
            }
        }

        /// <summary>
        /// SpareDropDown1 to 4 return the job's numeric values. They are separate from the settable
        /// SpareDropDown1v to 4v strings, which nothing here fills.
        /// </summary>
        public int? SpareDropDown1
        {
            get
            {
                if (internalJob != null)
                {
                    return internalJob.SpareDropDown1;
                }
                return null;
            }
        }
        public int? SpareDropDown2
        {
            get
            {
                if (internalJob != null)
                {
                    return internalJob.SpareDropDown2;
                }
                return null;
            }
        }
        public int? SpareDropDown3
        {
            get
            {
                if (internalJob != null)
                {
                    return internalJob.SpareDropDown3;
                }
                return null;
            }
        }
        public int? SpareDropDown4
        {
            get
            {
                if (internalJob != null)
                {
                    return internalJob.SpareDropDown4;
                }
                return null;
            }
        }
    }
}
