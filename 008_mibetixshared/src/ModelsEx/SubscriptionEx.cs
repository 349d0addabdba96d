/*
 * Defines the data shapes for subscription billing. Loose request and result classes carry an
 * account code together with plan, add-on, coupon, token or e-mail values. The data-contract
 * classes build a tree: MYSSubscription holds MYSInvoices, MYSTransactions, BillingInfo,
 * AccountInfo and an optional MYSPlan, which in turn holds MYSPlanAddOn entries. Only [DataMember]
 * members take part in data-contract serialization, so computed properties such as DurationString
 * and AmountCentsDecimal are not written out. MYSInvoice and MYSInvoicePDF raise PropertyChanged
 * from their string and byte setters, and MYSPlanList hands out its plans sorted by Duration.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace mibetix.shared.ModelsEx
{
    /// <summary>
    /// Pairs an account code with the add-on to attach; newAddon carries the whole MYSPlanAddOn,
    /// not just its code.
    /// </summary>
    public class AddSubscriptionAddonData
    {
        public string accountCode { get; set; }
        public MYSPlanAddOn newAddon { get; set; }
    }
    /// <summary>
    /// The delete, status and remove requests identify an add-on by its code string alone; the
    /// status and remove forms also carry an e-mail.
    /// </summary>
    public class DelSubscriptionData
    {
        public string accountCode { get; set; }
        public string addOnCode { get; set; }
    }
    public class GetSubscriptionStatusData
    {
        public string accountCode { get; set; }
        public string addOnCode { get; set; }
        public string email { get; set; }
    }
    public class RemoveSubscriptionAddonData
    {
        public string accountCode { get; set; }
        public string addOnCode { get; set; }
        public string email { get; set; }
    }
    public class createSubsforcompRet
    {
        public MYSSubscription subsc { get; set; }
        public string error { get; set; }
        public string action_id { get; set; }
    }
    /// <summary>
    /// Carries a MYSSubscription, a list of MYSPlan entries, an optional coupon, a nullable userC
    /// and several token and address strings, all as plain properties with no validation.
    /// </summary>
    public class createSubsforcompData
    {
        public MYSSubscription subsc { get; set; }
        public List<MYSPlan> mysPLans { get; set; }
        public string coupon { get; set; }
        public int? userC { get; set; }
        public string JSToken { get; set; }
        public string GPToken { get; set; }
        public string IPADD { get; set; }
        public string secToken3D { get; set; }
    }
    public class getInvoicePDFdata
    {
        public string Id { get; set; }
        public string Number { get; set; }
    }
    public class changePlanForExRet
    {
        public MYSSubscription subs { get; set; }
        public string strName { get; set; }
    }
    public class changePlanForExData
    {
        public string accountCode { get; set; }
        public List<MYSPlan> newPlans { get; set; }
        public string coupon { get; set; }
        public int? userC { get; set; }
        public string email { get; set; }
    }
    public class changePlanForData
    {
        public string accountCode { get; set; }
        public MYSPlan newPlan { get; set; }
        public string email { get; set; }
    }
    /// <summary>
    /// EmitDefaultValue = false leaves a member out of serialized output while it is null, and the
    /// Name values set lower-camel wire names. Latitude and longitude travel as strings, not
    /// numbers.
    /// </summary>
    [Serializable]
    [DataContract]
    public class ExtendedLocationWithObject
    {
        [DataMember(Name = "typeNmbr", EmitDefaultValue = false)]
        public string TypeNmbr { get; set; }
        [DataMember(Name = "objectId", EmitDefaultValue = false)]
        public string ObjectId { get; set; }
        [DataMember(Name = "latitude", EmitDefaultValue = false)]
        public string Latitude { get; set; }
        [DataMember(Name = "longitude", EmitDefaultValue = false)]
        public string Longitude { get; set; }
    }
    [Serializable]
    [DataContract]
    public class MYSSubscription
    {
        /// <summary>
        /// Key, from DataAnnotations, marks tempkey as the identifying member for tools that read
        /// that attribute; it is a plain int with default 0.
        /// </summary>
        [Key]
        [DataMember]
        public int tempkey { get; set; }
        /// <summary>
        /// IsReadOnly1 reads and writes isreadOnly, which starts true. It has no DataMember, so
        /// data-contract serialization neither writes nor reads it.
        /// </summary>
        public bool IsReadOnly1 { get => isreadOnly; set => isreadOnly = value; }
        [DataMember]
        public DateTime? CanceledAt { get; set; }
        MYSInvoices invoices;
        [DataMember]
        public MYSInvoices Invoices { get => invoices; set => invoices = value; }
        BillingInfo billingInfo;
        [DataMember]
        public BillingInfo BillingInfo { get => billingInfo; set => billingInfo = value; }
        AccountInfo accountInfo;
        [DataMember]
        public AccountInfo AccountInfo { get => accountInfo; set => accountInfo = value; }
        MYSTransactions transactions;
        [DataMember]
        public MYSTransactions Transactions { get => transactions; set => transactions = value; }
        bool isreadOnly = true;
        public MYSSubscription()
        {
        }
        /// <summary>
        /// Sets the four parts and leaves Plan null, while the overload below also takes the plan.
        /// The parameterless constructor leaves all five null.
        /// </summary>
        public MYSSubscription(MYSInvoices invoices, MYSTransactions transactions, BillingInfo billingInfo, AccountInfo accountInfo)
        {
            this.invoices = invoices;
            this.transactions = transactions;
            this.billingInfo = billingInfo;
            this.accountInfo = accountInfo;
        }
        MYSPlan? plan;
        [DataMember]
        public MYSPlan? Plan { get => plan; set => plan = value; }
        public MYSSubscription(MYSInvoices invoices, MYSTransactions transactions, BillingInfo billingInfo, AccountInfo accountInfo, MYSPlan? plan)
        {
            this.invoices = invoices;
            this.transactions = transactions;
            this.billingInfo = billingInfo;
            this.accountInfo = accountInfo;
            this.plan = plan;
        }
    }
    [Serializable]
    [DataContract]
    public class BillingInfo
    {
        /// <summary>
        /// Required members fail only when a DataAnnotations validator runs, and only for null,
        /// empty or whitespace-only strings; plain assignment accepts anything. ExpiryMonth and
        /// ExpiryYear are ints that can never be null, so Required does not reject their default 0.
        /// </summary>
        [DataMember] [Required] public string Address1 { get; set; }
        [DataMember] public string? Address2 { get; set; }
        [DataMember] [Required] public string City { get; set; }
        [DataMember] public string? Country { get; set; }
        [DataMember] public CountryCode? CountryCode { get; set; }
        [DataMember] [Required] public string FirstName { get; set; }
        [DataMember] [Required] public string SurName { get; set; }
        [DataMember] public string? PhoneNumber { get; set; }
        [DataMember] [Required] public string PostalCode { get; set; }
        [DataMember] public string? VatNumber { get; set; }
        [DataMember] public string? State { get; set; }
        [DataMember] public DateTime? DateValueExpiry { get; set; }
        [DataMember] [Required] public int ExpiryMonth { get; set; }
        [DataMember] [Required] public int ExpiryYear { get; set; }
        /// <summary>
        /// CardNumber is the Key and is checked by CreditCardAttribute, which allows spaces and
        /// dashes between digits and requires a valid Luhn checksum.
        /// </summary>
        [Key] [DataMember] [Required] [CreditCard] public string CardNumber { get; set; }
        [DataMember] public string? CardType { get; set; }
        [DataMember] [Required] public string CVV { get; set; }

    }
    [Serializable]
    [DataContract]
    public class AccountInfo
    {
        /// <summary>
        /// Every member is nullable, including the Key AccountCode, so an empty AccountInfo can be
        /// built and serialized.
        /// </summary>
        [Key]
        [DataMember] public string? AccountCode { get; set; }
        [DataMember] public string? CompanyName { get; set; }
        [DataMember] public string? Email { get; set; }
        [DataMember] public string? FirstName { get; set; }
        [DataMember] public string? SurName { get; set; }
        [DataMember] public string? Username { get; set; }
        [DataMember] public string? State { get; set; }
    }
    [Serializable]
    [DataContract]
    public class MYSPlan
    {
        [Key]
        [DataMember] public string PlanCode { get; set; }
        [DataMember] public string PlanName { get; set; }
        [DataMember] public string? Description { get; set; }
        [DataMember] public float? AmountCents { get; set; }
        [DataMember] public int Duration { get; set; }
        [DataMember] public string Currency { get; set; }
        [DataMember] public string DurationMeasure { get; set; }
        /// <summary>
        /// Joins the number and the measure with one space; for example, Duration 12 and
        /// DurationMeasure "months" give "12 months", and a null measure yields "12 ".
        /// </summary>
        public string DurationString { get => Duration.ToString() + " " + DurationMeasure; }
        MYSPlanAddOn[]? t;
        [DataMember]
        public MYSPlanAddOn[]? AddOns
        {
            get => t;
            set => t = value;
        }
        public MYSPlan()
        {
        }
        public MYSPlan(MYSPlanAddOn[] AddOns)
        {
            this.AddOns = AddOns;
        }
    }
    [Serializable]
    [DataContract]
    public class MYSPlanStatus
    {
        [Key]
        [DataMember] public DateTime? CanceledAt { get; set; }
        [DataMember] public string? ExpirationReason { get; set; }
        [DataMember] public DateTime? ExpiresAt { get; set; }
        [DataMember] public DateTime? PausedAt { get; set; }
        [DataMember] public string? AccountCode { get; set; }
    }
    [Serializable]
    [DataContract]
    public class CountryCode
    {
        [DataMember] public string Name { get; set; }
        [Key]
        [DataMember] public string ISOCode { get; set; }
        /// <summary>
        /// Joins Name and ISOCode with a space; for example, "France" and "FR" give "France FR".
        /// </summary>
        public string FormatString { get => Name + " " + ISOCode; }
    }
    public class UpdateStorageSubscriptionAddonData
    {
        public string accountCode { get; set; }
        public MYSPlanAddOn newAddon { get; set; }
        public string email { get; set; }
    }
    [Serializable]
    [DataContract]
    public class MYSPlanAddOn
    {
        [Key]
        [DataMember]
        public string AddonCode { get; set; }
        [DataMember]
        public string AddonName { get; set; }
        [DataMember]
        public string? Description { get; set; }
        [DataMember]
        public float? AmountCents { get; set; }
        [DataMember]
        public int DefaultQuantity { get; set; }
        [DataMember]
        public string Currency { get; set; }
        /// <summary>
        /// Convert.ToDecimal receives the float? boxed as an object, so a null AmountCents yields
        /// 0. Otherwise the cents are divided by 100, so 1999 gives 19.99. It has no DataMember, so
        /// it is computed on each read and never serialized.
        /// </summary>
        public decimal AmountCentsDecimal { get => Convert.ToDecimal(AmountCents) / 100; }
    }
    [Serializable]
    [DataContract]
    public class MYSInvoices
    {
        /// <summary>
        /// tempKey is a plain int key with default 0. The invoice array may be null, and the
        /// parameterless constructor leaves it null.
        /// </summary>
        [Key]
        [DataMember]
        public int tempKey { get; set; }
        MYSInvoice[]? invoices;
        [DataMember]
        public MYSInvoice[]? Invoices { get => invoices; set => invoices = value; }
        public MYSInvoices()
        {
        }
        public MYSInvoices(MYSInvoice[]? invoices)
        {
            this.invoices = invoices;
        }
    }
    [Serializable]
    [DataContract]
    public class MYSInvoicePDF : INotifyPropertyChanged
    {
        /// <summary>
        /// The string literals passed to OnPropertyChanged must match the property names; renaming
        /// a property without its literal leaves listeners watching the old name.
        /// </summary>
        [DataMember]
        public string? Id
        {
            get => id; set
            {
                id = value;
                OnPropertyChanged("Id");
            }
        }
        /// <summary>
        /// The backing strings start as "" (and number as "-1"), so a fresh object reads empty
        /// strings rather than null until a value, possibly null, is assigned.
        /// </summary>
        string accCode = "";
        [DataMember]
        public string? AccountCode
        {
            get => accCode; set
            {
                accCode = value;
                OnPropertyChanged("AccountCode");
            }
        }
        string pDFXML = "";
        string date = "";
        string id = "";
        string number = "-1";
        public MYSInvoicePDF()
        {
        }
        [DataMember]
        public string PDFXML
        {
            get => pDFXML; set
            {
                pDFXML = value;
                OnPropertyChanged("PDFXML");
            }
        }
        /// <summary>
        /// Unlike the string fields, pdfBytes has no initializer and stays null until PdfBytes is
        /// set.
        /// </summary>
        private byte[] pdfBytes;

        [DataMember]
        public byte[] PdfBytes
        {
            get => pdfBytes; set
            {
                pdfBytes = value;
                OnPropertyChanged("PdfBytes");
            }
        }

        [Key]
        [DataMember]
        public string Number
        {
            get => number; set
            {
                number = value;
                OnPropertyChanged("Number");
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Copies the handler into a local before the null check, so a listener removed on another
        /// thread between the check and the call cannot cause a null invocation.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = PropertyChanged;
            if (propertyChanged != null)
            {
                PropertyChangedEventArgs e = new PropertyChangedEventArgs(propertyName);
                propertyChanged(this, e);
            }
        }
    }

    [Serializable]
    [DataContract]
    public class MYSInvoice : INotifyPropertyChanged
    {
        /// <summary>
        /// Uses the same defaults as MYSInvoicePDF: strings start empty and Number reads "-1" until
        /// assigned.
        /// </summary>
        string accCode = "";
        string date = "";
        string id = "";
        string number = "-1";
        public MYSInvoice()
        {
        }
        /// <summary>
        /// PDF is an auto-property and raises no PropertyChanged, unlike the string members; it
        /// stays null until a caller attaches a MYSInvoicePDF.
        /// </summary>
        [DataMember]
        public MYSInvoicePDF? PDF { get; set; }
        [DataMember]
        public string? AccountCode
        {
            get => accCode; set
            {
                accCode = value;
                OnPropertyChanged("AccountCode");
            }

        }
        [DataMember]
        public string? Date
        {
            get => date; set
            {
                date = value;
                OnPropertyChanged("Date");
            }
        }

        [Key]
        [DataMember]
        public string? Id
        {
            get => id; set
            {
                id = value;
                OnPropertyChanged("Id");
            }
        }
        [DataMember]

        public string? Number
        {
            get => number; set
            {
                number = value;
                OnPropertyChanged("Number");
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = PropertyChanged;
            if (propertyChanged != null)
            {
                PropertyChangedEventArgs e = new PropertyChangedEventArgs(propertyName);
                propertyChanged(this, e);
            }
        }
    }


    [Serializable]
    [DataContract]
    public class MYSPlanList
    {
        /// <summary>
        /// t keeps the array exactly as it was set; ordering happens only when Plans is read.
        /// </summary>
        MYSPlan[]? t;
        [DataMember]
        public MYSPlan[]? Plans { get => t?.OrderBy(x => x.Duration).ToArray(); set => t = value; }
        public MYSPlanList()
        {
        }
        public MYSPlanList(MYSPlan[]? Plans)
        {
            this.Plans = Plans;
        }
    }
    [Serializable]
    [DataContract]
    public class MYSTransactions
    {
        [Key]
        [DataMember]
        public int tempK { get; set; }
        MYSTransaction[]? t;
        [DataMember]
        public MYSTransaction[]? Transactions { get => t; set => t = value; }
        public MYSTransactions()
        {
        }
        /// <summary>
        /// Stores the array reference as given, null included, with no sorting.
        /// </summary>
        public MYSTransactions(MYSTransaction[]? t)
        {
            this.t = t;
        }
    }
}
