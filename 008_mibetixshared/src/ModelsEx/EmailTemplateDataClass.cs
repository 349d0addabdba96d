/*
 * A flat record of values for filling notification templates: an activity item with its billing
 * and activity addresses and contacts, a customer contract, an asset with two warranty periods,
 * the customer, company details, five notice groups and SMTP settings. It has no behaviour, since
 * every member is an auto-property. A consumer reads whatever a loader assigned, and unset strings
 * stay null.
 */
namespace mibetix.shared.ModelsEx
{
	public class EmailTemplateDataClass
	{
		public long ActivityItemID { get; set; }
		public string ActivityItemName { get; set; }
		public string ActivityItemDetails { get; set; }
		public string UserDefinedReference { get; set; }
		/// <summary>
		/// Spare1 to Spare5 are separate from ContractSpare1 to ContractSpare5 below, and each is
		/// an untyped string.
		/// </summary>
		public string Spare1 { get; set; }
		public string Spare2 { get; set; }
		public string Spare3 { get; set; }
		public string Spare4 { get; set; }
		public string Spare5 { get; set; }
		/// <summary>
		/// Nullable dates and flags keep a missing value apart from a real one, so a null
		/// IsCancelled is not the same as false.
		/// </summary>
		public DateTime? ProposedDate { get; set; }
		public DateTime? ScheduledDate { get; set; }
		public bool? IsCancelled { get; set; }
		public bool? IsComplete { get; set; }
		/// <summary>
		/// The Billing, Activity, Asset and Comp addresses each have four address lines plus city,
		/// state, postcode and country under their own prefix. The company set names its postcode
		/// CompZipCode.
		/// </summary>
		public string BillingPostalName { get; set; }
		public string BillingAddress1 { get; set; }
		public string BillingAddress2 { get; set; }
		public string BillingAddress3 { get; set; }
		public string BillingAddress4 { get; set; }
		public string BillingCity { get; set; }
		public string BillingState { get; set; }
		public string BillingPostcode { get; set; }
		public string BillingCountry { get; set; }
		public string CustomerContact { get; set; }
		public string CustomerContactTel { get; set; }
		public string CustomerContactEmail { get; set; }
		public string ActivityPostalName { get; set; }
		public string ActivityAddress1 { get; set; }
		public string ActivityAddress2 { get; set; }
		public string ActivityAddress3 { get; set; }
		public string ActivityAddress4 { get; set; }
		public string ActivityCity { get; set; }
		public string ActivityState { get; set; }
		public string ActivityPostcode { get; set; }
		public string ActivityCountry { get; set; }
		public string ActivityContact { get; set; }
		public string ActivityContactTel { get; set; }
		public string ActivityContactEmail { get; set; }
		public int? ProjectID { get; set; }
		/// <summary>
		/// CustomerContractID, StartDate, AssetID and CustomerID are not nullable. When unset they
		/// read as 0, DateTime.MinValue, Guid.Empty and 0 rather than null.
		/// </summary>
		public long CustomerContractID { get; set; }
		public string ContractSpare1 { get; set; }
		public string ContractSpare2 { get; set; }
		public string ContractSpare3 { get; set; }
		public string ContractSpare4 { get; set; }
		public string ContractSpare5 { get; set; }
		public DateTime StartDate { get; set; }
		public DateTime? EndDate { get; set; }
		/// <summary>
		/// The name Decsription is used as it stands, and renaming it breaks any code that refers
		/// to it by that name.
		/// </summary>
		public string Decsription { get; set; }
		public decimal? ContractValue { get; set; }
		public DateTime? NextBillingDate { get; set; }
		public DateTime? LastBillingDate { get; set; }
		/// <summary>
		/// BillingPeriod and BillingUnit are plain integers, and the class gives their values no
		/// meaning.
		/// </summary>
		public int? BillingPeriod { get; set; }
		public int? BillingUnit { get; set; }
		/// <summary>
		/// Discount percentages are nullable decimals, so arithmetic on them yields null when any
		/// operand is null.
		/// </summary>
		public decimal? StockDiscountPercent { get; set; }
		public decimal? NonStockDiscountPercent { get; set; }
		public decimal? FreetextDiscountPercent { get; set; }
		/// <summary>
		/// InitialFreeHours and FreeHoursTaken are separate nullable counts, and nothing here keeps
		/// FreeHoursTaken within InitialFreeHours.
		/// </summary>
		public int? InitialFreeHours { get; set; }
		public int? FreeHoursTaken { get; set; }
		public Guid AssetID { get; set; }
		public string AssetAddress1 { get; set; }
		public string AssetAddress2 { get; set; }
		public string AssetAddress3 { get; set; }
		public string AssetAddress4 { get; set; }
		public string AssetCity { get; set; }
		public string AssetState { get; set; }
		public string AssetPostcode { get; set; }
		public string AssetCountry { get; set; }
		public string AssetName { get; set; }
		public string AssetSerialNumber { get; set; }
		public string AssetDetails { get; set; }
		public string SiteLocale { get; set; }
		/// <summary>
		/// There are two independent warranty periods, each with a nullable start and end, and no
		/// order between start and end is enforced here.
		/// </summary>
		public DateTime? Warranty1Start { get; set; }
		public DateTime? Warranty1End { get; set; }
		public DateTime? Warranty2Start { get; set; }
		public DateTime? Warranty2End { get; set; }
		public string AssetType { get; set; }
		public string AssetSubType { get; set; }
		public int CustomerID { get; set; }
		public string CustomerName { get; set; }
		public string JobStatus { get; set; }
		public string JobType { get; set; }
		public string ApplicableJobType { get; set; }
		public string ContractType { get; set; }
		public string CompanyCatalog { get; set; }
		public string CompanyName { get; set; }
		/// <summary>
		/// The five notice groups share one pattern: a setting string, an SMS setting, an email
		/// template body, its subject and an SMS template. The settings are strings rather than
		/// booleans, so a consumer interprets their text itself.
		/// </summary>
		public string InformCustomerBeforeDue { get; set; }
		public string InformCustomerBeforeDueSMS { get; set; }
		public string InformCustomerBeforeDueEmailTemplate { get; set; }
		public string InformCustomerBeforeDueEmailTemplateSubject { get; set; }
		public string InformCustomerBeforeDueSMSTemplate { get; set; }
		public string InformCustomerServiceDateExpire { get; set; }
		public string InformCustomerServiceDateExpireSMS { get; set; }
		public string InformCustomerServiceDateExpireEmailTemplate { get; set; }
		public string InformCustomerServiceDateExpireEmailTemplateSubject { get; set; }
		public string InformCustomerServiceDateExpireSMSTemplate { get; set; }
		public string InformOfficeServiceContractExpire { get; set; }
		public string InformOfficeServiceContractExpireSMS { get; set; }
		public string InformOfficeServiceContractExpireEmailTemplate { get; set; }
		public string InformOfficeServiceContractExpireEmailTemplateSubject { get; set; }
		public string InformOfficeServiceContractExpireSMSTemplate { get; set; }
		public string InformCustomerAssetExpireOtherWarrantlyEnd { get; set; }
		public string InformCustomerAssetExpireOtherWarrantlyEndSMS { get; set; }
		public string InformCustomerAssetExpireOtherWarrantlyEndEmailTemplate { get; set; }
		public string InformCustomerAssetExpireOtherWarrantlyEndEmailTemplateSubject { get; set; }
		public string InformCustomerAssetExpireOtherWarrantlyEndSMSTemplate { get; set; }
		public string InformCustomerAssetExpireWarrantlyEnd { get; set; }
		public string InformCustomerAssetExpireWarrantlyEndSMS { get; set; }
		public string InformCustomerAssetExpireWarrantlyEndEmailTemplate { get; set; }
		public string InformCustomerAssetExpireWarrantlyEndEmailTemplateSubject { get; set; }
		public string InformCustomerAssetExpireWarrantlyEndSMSTemplate { get; set; }
		/// <summary>
		/// The SMTP settings are all strings, including the port and the SSL switch. A sender has
		/// to convert them, and a value that fails to parse surfaces only at that point.
		/// </summary>
		public string SMTPServer { get; set; }
		public string SMTPPort { get; set; }
		public string SMTPUseSSL { get; set; }
		public string SMTPUsername { get; set; }
		public string SMTPPassword { get; set; }
		public string CompAddress1 { get; set; }
		public string CompAddress2 { get; set; }
		public string CompAddress3 { get; set; }
		public string CompAddress4 { get; set; }
		public string CompCity { get; set; }
		public string CompState { get; set; }
		public string CompZipCode { get; set; }
		public string CompCountry { get; set; }
		public string CompEmail { get; set; }
		/// <summary>
		/// The office notification email and SMS destinations are each a single string, not a list.
		/// </summary>
		public string OfficeNotificationEmails { get; set; }
		public string OfficeNotificationSMS { get; set; }
		public string CompWorkPhone { get; set; }
		public string CompFax { get; set; }
		public string CompWebsite { get; set; }
		public string CompContactFirstname { get; set; }
		public string CompVATNo { get; set; }
		public string Phone { get; set; }
		/// <summary>
		/// tmUsername and tmPassword are a further string pair, distinct from the SMTP credentials.
		/// </summary>
		public string tmUsername { get; set; }
		public string tmPassword { get; set; }
	}
}
