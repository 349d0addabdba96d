/*
 * Holds one company's notification settings: per-event email and SMS switches, the matching body,
 * subject and SMS templates, recipient text and mail server details, covering jobs, quotes,
 * projects, invoices, stock, service dates, warranties and contracts. The class only stores
 * values. Its one piece of behaviour is SafeUseSSL, which exposes the nullable SMTPUseSSL as a
 * plain bool and raises PropertyChanged when it is set. Every other property is a plain
 * auto-property and raises no change event. Companies holds a collection of related company
 * objects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace mibetix.shared.ModelsAuthCore
{
    /// <summary>
    /// Among the properties only SafeUseSSL raises PropertyChanged, so a listener hears nothing
    /// when any other property changes, including SMTPUseSSL when it is set directly.
    /// </summary>
    public class Companies_Notifications : INotifyPropertyChanged
    {
        private IServiceProvider _SP = null!;

        /// <summary>
        /// A plain long, so a new instance reads 0 until it is assigned.
        /// </summary>
        public long NotificationsID { get; set; }
        /// <summary>
        /// The email switches from here through the quote group are non-nullable bools, so a new
        /// instance starts with every one false. The later SMS, project and expiry switches are
        /// bool? and start null.
        /// </summary>
        public bool InformOfficeOfNewJob { get; set; }
        public bool InformOfficeOfNewQuote { get; set; }
        /// <summary>
        /// Office email recipient text is kept as one nullable string; nothing here splits or
        /// checks it.
        /// </summary>
        public string? OfficeNotificationEmails { get; set; }
        public bool InformOfficeOfCompleteJob { get; set; }
        public bool InformCustomerOfCompleteJob { get; set; }
        public bool InformAssignedUserOfCompleteJob { get; set; }
        public bool IncludeCompleteJobPDF { get; set; }
        public bool InformOfficeOfAssignedJob { get; set; }
        public bool InformCustomerOfAssignedJob { get; set; }
        public bool InformAssignedUserOfAssignedJob { get; set; }
        public bool InformOfficeOfCancelledJob { get; set; }
        public bool InformCustomerOfCancelledJob { get; set; }
        public bool InformAssignedUserOfCancelledJob { get; set; }
        /// <summary>
        /// Templates are declared non-nullable but set to null!, which only quiets the compiler. On
        /// a new instance every template is still null at run time, so reading
        /// InformOfficeOfNewJobTemplate.Length before a value is loaded throws
        /// NullReferenceException.
        /// </summary>
        public string InformOfficeOfNewJobTemplate { get; set; } = null!;
        public string InformOfficeOfNewQuoteTemplate { get; set; } = null!;
        public bool InformOfficeOfCompleteQuote { get; set; }
        public bool InformCustomerOfCompleteQuote { get; set; }
        public bool InformAssignedUserOfCompleteQuote { get; set; }
        public bool IncludeCompleteQuotePDF { get; set; }
        public bool InformOfficeOfAssignedQuote { get; set; }
        public bool InformCustomerOfAssignedQuote { get; set; }
        public bool InformAssignedUserOfAssignedQuote { get; set; }
        public bool InformOfficeOfCancelledQuote { get; set; }
        public bool InformCustomerOfCancelledQuote { get; set; }
        public bool InformAssignedUserOfCancelledQuote { get; set; }
        /// <summary>
        /// These body templates match the switches above by name: Office, Customer and AssignedUser
        /// for each of Complete, Assigned and Cancelled.
        /// </summary>
        public string InformOfficeOfCompleteJobTemplate { get; set; } = null!;
        public string InformCustomerOfCompleteJobTemplate { get; set; } = null!;
        /// <summary>
        /// This name leaves out Job, unlike its Office and Customer siblings, so a search for
        /// CompleteJobTemplate will not find it. Its Subject and SMS forms follow the same naming.
        /// </summary>
        public string InformAssignedUserOfCompleteTemplate { get; set; } = null!;
        public string InformOfficeOfAssignedJobTemplate { get; set; } = null!;
        public string InformCustomerOfAssignedJobTemplate { get; set; } = null!;
        public string InformAssignedUserOfAssignedJobTemplate { get; set; } = null!;
        public string InformOfficeOfCancelledJobTemplate { get; set; } = null!;
        public string InformCustomerOfCancelledJobTemplate { get; set; } = null!;
        public string InformAssignedUserOfCancelledJobTemplate { get; set; } = null!;
        public string InformOfficeOfCompleteQuoteTemplate { get; set; } = null!;
        public string InformCustomerOfCompleteQuoteTemplate { get; set; } = null!;
        public string InformAssignedUserOfCompleteQuoteTemplate { get; set; } = null!;
        public string InformOfficeOfAssignedQuoteTemplate { get; set; } = null!;
        public string InformCustomerOfAssignedQuoteTemplate { get; set; } = null!;
        public string InformAssignedUserOfAssignedQuoteTemplate { get; set; } = null!;
        public string InformOfficeOfCancelledQuoteTemplate { get; set; } = null!;
        public string InformCustomerOfCancelledQuoteTemplate { get; set; } = null!;
        public string InformAssignedUserOfCancelledQuoteTemplate { get; set; } = null!;
        /// <summary>
        /// All mail server settings are nullable, and nothing here supplies a default host, port or
        /// security choice, so code that reads them must handle null itself.
        /// </summary>
        public string? SMTPServer { get; set; }
        public int? SMTPPort { get; set; }
        public bool? SMTPUseSSL { get; set; }

        /// <summary>
        /// Gives a non-null view of SMTPUseSSL. Reading maps null to false, so an unset value and
        /// an explicit false look the same. Writing always stores a concrete value: for example,
        /// setting false turns a null SMTPUseSSL into false, and the unset state cannot be restored
        /// through this property.
        /// </summary>
        public bool SafeUseSSL
        {
            get => SMTPUseSSL ?? false;
            set
            {
                // The value is stored before the event is raised, so a handler that reads either
                // property sees the new value.
                SMTPUseSSL = value;
                // The event is raised under the SafeUseSSL name only, so anything watching for
                // SMTPUseSSL gets no notice.
                OnPropertyChanged(nameof(SafeUseSSL));
            }
        }
        public string? SMTPUsername { get; set; }
        public string? SMTPPassword { get; set; }
        /// <summary>
        /// Each subject is paired with the body template of the same name plus Subject. Subjects
        /// share the null! start, so they are null on a new instance until assigned.
        /// </summary>
        public string InformOfficeOfNewJobTemplateSubject { get; set; } = null!;
        public string InformOfficeOfNewQuoteTemplateSubject { get; set; } = null!;
        public string InformOfficeOfCompleteJobTemplateSubject { get; set; } = null!;
        public string InformCustomerOfCompleteJobTemplateSubject { get; set; } = null!;
        public string InformAssignedUserOfCompleteTemplateSubject { get; set; } = null!;
        public string InformOfficeOfAssignedJobTemplateSubject { get; set; } = null!;
        public string InformCustomerOfAssignedJobTemplateSubject { get; set; } = null!;
        public string InformAssignedUserOfAssignedJobTemplateSubject { get; set; } = null!;
        public string InformOfficeOfCancelledJobTemplateSubject { get; set; } = null!;
        public string InformCustomerOfCancelledJobTemplateSubject { get; set; } = null!;
        public string InformAssignedUserOfCancelledJobTemplateSubject { get; set; } = null!;
        public string InformOfficeOfCompleteQuoteTemplateSubject { get; set; } = null!;
        public string InformCustomerOfCompleteQuoteTemplateSubject { get; set; } = null!;
        public string InformAssignedUserOfCompleteQuoteTemplateSubject { get; set; } = null!;
        public string InformOfficeOfAssignedQuoteTemplateSubject { get; set; } = null!;
        public string InformCustomerOfAssignedQuoteTemplateSubject { get; set; } = null!;
        public string InformAssignedUserOfAssignedQuoteTemplateSubject { get; set; } = null!;
        public string InformOfficeOfCancelledQuoteTemplateSubject { get; set; } = null!;
        public string InformCustomerOfCancelledQuoteTemplateSubject { get; set; } = null!;
        public string InformAssignedUserOfCancelledQuoteTemplateSubject { get; set; } = null!;


        // Notifications SMS
        // contact customer on their phone?
        public bool? InformCustomer { get; set; }
        // contact the site? but we need to know deets if not in db
        public bool? InformSite { get; set; }
        // contact office on mobile
        public bool? InformOfficeOfNewJobSMS { get; set; }
        // contact office
        public bool? InformOfficeOfNewQuoteSMS { get; set; }
        // contact office on complete job
        public bool? InformOfficeOfCompleteJobSMS { get; set; }
        // contact customer on complete job
        public bool? InformCustomerOfCompleteJobSMS { get; set; }
        // contact allocated user on complete job - but do we know their phone number? because it may be in other table
        public bool? InformAssignedUserOfCompleteJobSMS { get; set; }
        // contact office on assign job
        public bool? InformOfficeOfAssignedJobSMS { get; set; }
        // contact customer on assign job
        public bool? InformCustomerOfAssignedJobSMS { get; set; }
        // contact allocated user on assign job - but do we know their phone number? because it may be in other table
        public bool? InformAssignedUserOfAssignedJobSMS { get; set; }
        // contact office on cancel job
        public bool? InformOfficeOfCancelledJobSMS { get; set; }
        // contact customer on cancel job
        public bool? InformCustomerOfCancelledJobSMS { get; set; }
        // contact allocated user on cancel job - but do we know their phone number? because it may be in other table
        public bool? InformAssignedUserOfCancelledJobSMS { get; set; }
        // text template for contact office of new job
        public string InformOfficeOfNewJobTemplateSMS { get; set; } = null!;
        // text template for contact office of new quote
        public string InformOfficeOfNewQuoteTemplateSMS { get; set; } = null!;
        // contact office on complete quote
        public bool? InformOfficeOfCompleteQuoteSMS { get; set; }
        // contact customer on complete quote
        public bool? InformCustomerOfCompleteQuoteSMS { get; set; }
        // contact allocated user on complete quote - but do we know their phone number? because it may be in other table
        public bool? InformAssignedUserOfCompleteQuoteSMS { get; set; }
        // contact office on assign quote
        public bool? InformOfficeOfAssignedQuoteSMS { get; set; }
        // contact customer on assign quote
        public bool? InformCustomerOfAssignedQuoteSMS { get; set; }
        // contact allocated user on assign quote - but do we know their phone number? because it may be in other table
        public bool? InformAssignedUserOfAssignedQuoteSMS { get; set; }
        // contact office on cancel quote
        public bool? InformOfficeOfCancelledQuoteSMS { get; set; }
        // contact customer on cancel quote
        public bool? InformCustomerOfCancelledQuoteSMS { get; set; }
        // contact allocated user on cancel quote - but do we know their phone number? because it may be in other table
        public bool? InformAssignedUserOfCancelledQuoteSMS { get; set; }
        // text template for contact office of complete job
        public string InformOfficeOfCompleteJobTemplateSMS { get; set; } = null!;
        // text template for contact customer of complete job
        public string InformCustomerOfCompleteJobTemplateSMS { get; set; } = null!;
        // text template for contact assigned user of complete job
        public string InformAssignedUserOfCompleteTemplateSMS { get; set; } = null!;
        // text template for contact office of assigned job
        public string InformOfficeOfAssignedJobTemplateSMS { get; set; } = null!;
        // text template for contact customer of assigned job
        public string InformCustomerOfAssignedJobTemplateSMS { get; set; } = null!;
        // text template for contact assigned user of assigned job
        public string InformAssignedUserOfAssignedJobTemplateSMS { get; set; } = null!;
        // text template for contact office of cancelled job
        public string InformOfficeOfCancelledJobTemplateSMS { get; set; } = null!;
        // text template for contact customer of cancelled job
        public string InformCustomerOfCancelledJobTemplateSMS { get; set; } = null!;
        // text template for contact assigned user of cancelled job
        public string InformAssignedUserOfCancelledJobTemplateSMS { get; set; } = null!;
        // text template for contact office of complete quote
        public string InformOfficeOfCompleteQuoteTemplateSMS { get; set; } = null!;
        // text template for contact customer of complete quote
        public string InformCustomerOfCompleteQuoteTemplateSMS { get; set; } = null!;
        // text template for contact assigned user of complete quote
        public string InformAssignedUserOfCompleteQuoteTemplateSMS { get; set; } = null!;
        // text template for contact office of assigned quote
        public string InformOfficeOfAssignedQuoteTemplateSMS { get; set; } = null!;
        // text template for contact customer of assigned quote
        public string InformCustomerOfAssignedQuoteTemplateSMS { get; set; } = null!;
        // text template for contact assigned user of assigned quote
        public string InformAssignedUserOfAssignedQuoteTemplateSMS { get; set; } = null!;
        // text template for contact office of cancelled quote
        public string InformOfficeOfCancelledQuoteTemplateSMS { get; set; } = null!;
        // text template for contact customer of cancelled quote
        public string InformCustomerOfCancelledQuoteTemplateSMS { get; set; } = null!;
        // text template for contact assigned user of cancelled quote
        public string InformAssignedUserOfCancelledQuoteTemplateSMS { get; set; } = null!;
        /// <summary>
        /// These two nullable switches sit beside InformCustomer and InformSite above; the class
        /// does not relate them, so the reading code decides which one it uses.
        /// </summary>
        public bool? InformCustomerSMS { get; set; }
        public bool? InformSiteSMS { get; set; }
        /// <summary>
        /// Office SMS recipient text is a single nullable string, like OfficeNotificationEmails,
        /// and is not parsed here.
        /// </summary>
        public string? OfficeNotificationSMS { get; set; }

        /// <summary>
        /// Project completion has nullable email and SMS switches for customer, office and assigned
        /// user, each with its own body, SMS and subject text below.
        /// </summary>
        public bool? InformCustomerOfCompleteProject { get; set; }
        public bool? InformCustomerOfCompleteProjectSMS { get; set; }
        public bool? InformOfficeOfCompleteProject { get; set; }
        public bool? InformOfficeOfCompleteProjectSMS { get; set; }
        public bool? InformAssignedUserOfCompleteProject { get; set; }
        public bool? InformAssignedUserOfCompleteProjectSMS { get; set; }
        public string InformCustomerOfCompleteProjectTemplate { get; set; } = null!;
        public string InformOfficeOfCompleteProjectTemplate { get; set; } = null!;
        public string InformAssignedUserOfCompleteProjectTemplate { get; set; } = null!;
        public string InformCustomerOfCompleteProjectTemplateSMS { get; set; } = null!;
        public string InformOfficeOfCompleteProjectTemplateSMS { get; set; } = null!;
        public string InformAssignedUserOfCompleteProjectTemplateSMS { get; set; } = null!;
        public string InformOfficeOfCompleteProjectTemplateSubject { get; set; } = null!;
        public string InformCustomerOfCompleteProjectTemplateSubject { get; set; } = null!;
        public string InformAssignedUserOfCompleteProjectTemplateSubject { get; set; } = null!;
        /// <summary>
        /// This one is nullable, whereas IncludeCompleteJobPDF and IncludeCompleteQuotePDF are
        /// plain bools that default to false.
        /// </summary>
        public bool? IncludeCompleteProjectPDF { get; set; }

        /// <summary>
        /// Invoice, credit note and purchase order templates have no on/off switch in this class,
        /// only body and subject text.
        /// </summary>
        public string InvoiceEmailTemplate { get; set; } = null!;
        public string InvoiceEmailTemplateSubject { get; set; } = null!;
        public string CreditNoteEmailTemplate { get; set; } = null!;
        public string POrderEmailTemplate { get; set; } = null!;
        public string CreditNoteEmailTemplateSubject { get; set; } = null!;
        public string POrderEmailTemplateSubject { get; set; } = null!;

        // notifications send before invoice due date
        public bool? InformCustomerBeforeDue { get; set; }
        /// <summary>
        /// The before-due reminder sets the shape the blocks below repeat: a nullable email switch,
        /// a nullable SMS switch, then the email body, email subject and SMS text.
        /// </summary>
        public bool? InformCustomerBeforeDueSMS { get; set; }
        public string InformCustomerBeforeDueEmailTemplate { get; set; } = null!;
        public string InformCustomerBeforeDueEmailTemplateSubject { get; set; } = null!;
        public string InformCustomerBeforeDueSMSTemplate { get; set; } = null!;

        // notifications for low stock events
        public bool? LowStockReorderAlert { get; set; }
        /// <summary>
        /// There are two low stock alerts, reorder and minimum. Each has its own switches and
        /// templates, but both share the recipient lists declared after them.
        /// </summary>
        public bool? LowStockReorderAlertSMS { get; set; }
        public string LowStockReorderAlertEmailTemplate { get; set; } = null!;
        public string LowStockReorderAlertEmailTemplateSubject { get; set; } = null!;
        public string LowStockReorderAlertSMSTemplate { get; set; } = null!;
        public bool? LowStockMinimumAlert { get; set; }
        public bool? LowStockMinimumAlertSMS { get; set; }
        public string LowStockMinimumAlertEmailTemplate { get; set; } = null!;
        public string LowStockMinimumAlertEmailTemplateSubject { get; set; } = null!;
        public string LowStockMinimumAlertSMSTemplate { get; set; } = null!;
        /// <summary>
        /// These recipient lists serve both stock alerts. They are non-nullable by type but null on
        /// a new instance, so they must be set before use.
        /// </summary>
        public string LowStockAlertEmailsList { get; set; } = null!;
        public string LowStockAlertSMSList { get; set; } = null!;

        /// <summary>
        /// Service date expiry has separate customer and user blocks, each made of a nullable email
        /// switch, a nullable SMS switch and three texts.
        /// </summary>
        public bool? InformCustomerServiceDateExpire { get; set; }
        public bool? InformCustomerServiceDateExpireSMS { get; set; }
        public string InformCustomerServiceDateExpireEmailTemplate { get; set; } = null!;
        public string InformCustomerServiceDateExpireEmailTemplateSubject { get; set; } = null!;
        public string InformCustomerServiceDateExpireSMSTemplate { get; set; } = null!;

        public bool? InformUserServiceDateExpire { get; set; }
        public bool? InformUserServiceDateExpireSMS { get; set; }
        public string InformUserServiceDateExpireEmailTemplate { get; set; } = null!;
        public string InformUserServiceDateExpireEmailTemplateSubject { get; set; } = null!;
        public string InformUserServiceDateExpireSMSTemplate { get; set; } = null!;

        /// <summary>
        /// Warranty end and other warranty end each repeat the customer and user five-field block,
        /// giving four such blocks, one per audience and warranty kind.
        /// </summary>
        public bool? InformCustomerAssetExpireWarrantlyEnd { get; set; }
        public bool? InformCustomerAssetExpireWarrantlyEndSMS { get; set; }
        public string InformCustomerAssetExpireWarrantlyEndEmailTemplate { get; set; } = null!;
        public string InformCustomerAssetExpireWarrantlyEndEmailTemplateSubject { get; set; } = null!;
        public string InformCustomerAssetExpireWarrantlyEndSMSTemplate { get; set; } = null!;

        public bool? InformUserAssetExpireWarrantlyEnd { get; set; }
        public bool? InformUserAssetExpireWarrantlyEndSMS { get; set; }
        public string InformUserAssetExpireWarrantlyEndEmailTemplate { get; set; } = null!;
        public string InformUserAssetExpireWarrantlyEndEmailTemplateSubject { get; set; } = null!;
        public string InformUserAssetExpireWarrantlyEndSMSTemplate { get; set; } = null!;

        public bool? InformCustomerAssetExpireOtherWarrantlyEnd { get; set; }
        public bool? InformCustomerAssetExpireOtherWarrantlyEndSMS { get; set; }
        public string InformCustomerAssetExpireOtherWarrantlyEndEmailTemplate { get; set; } = null!;
        public string InformCustomerAssetExpireOtherWarrantlyEndEmailTemplateSubject { get; set; } = null!;
        public string InformCustomerAssetExpireOtherWarrantlyEndSMSTemplate { get; set; } = null!;

        public bool? InformUserAssetExpireOtherWarrantlyEnd { get; set; }
        public bool? InformUserAssetExpireOtherWarrantlyEndSMS { get; set; }
        public string InformUserAssetExpireOtherWarrantlyEndEmailTemplate { get; set; } = null!;
        public string InformUserAssetExpireOtherWarrantlyEndEmailTemplateSubject { get; set; } = null!;
        public string InformUserAssetExpireOtherWarrantlyEndSMSTemplate { get; set; } = null!;
        /// <summary>
        /// The contract expiry block is addressed to the office rather than a customer or user,
        /// with the same five-field shape.
        /// </summary>
        public bool? InformOfficeServiceContractExpire { get; set; }
        public bool? InformOfficeServiceContractExpireSMS { get; set; }
        public string InformOfficeServiceContractExpireEmailTemplate { get; set; } = null!;
        public string InformOfficeServiceContractExpireEmailTemplateSubject { get; set; } = null!;
        public string InformOfficeServiceContractExpireSMSTemplate { get; set; } = null!;
        public bool? InformCustomerAutoInvoiceGenerated { get; set; }
        public bool? InformUserAutoInvoiceGenerated { get; set; }
        /// <summary>
        /// Nullable, so the calling code must decide whether null means attach or not; nothing here
        /// decides it.
        /// </summary>
        public bool? AttachInvoicePDF { get; set; }
        /// <summary>
        /// A nullable Guid where null means no value is set; nothing in this class checks that a
        /// given Guid matches anything.
        /// </summary>
        public Guid? AutoInvoiceCustFormId { get; set; }
        public string InformCustomerAutoInvoiceGeneratedTemplate { get; set; } = null!;
        public string InformCustomerAutoInvoiceGeneratedSubject { get; set; } = null!;


        /// <summary>
        /// Starts as an empty List rather than null, so calling code can add to it or enumerate it
        /// on a new instance without a null check.
        /// </summary>
        public virtual ICollection<Companies> Companies { get; set; } = new List<Companies>();
        /// <summary>
        /// This nullable event field stays null until something subscribes.
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// Protected and virtual so a derived type can add its own handling; it is the only place
        /// this class raises PropertyChanged.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The null-conditional call makes raising the event with no subscribers do nothing
            // instead of throwing NullReferenceException; a new PropertyChangedEventArgs is built
            // on every call.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
