/*
 * Plain request and result shapes: item additions keyed by invoice or order, company profile and
 * signup details, per-module enabled flags, part pricing inputs and results, password change,
 * control layout settings, company and user creation, and cross-database request replies. None of
 * them has behaviour, so every rule lives in the code that fills or reads them. The comments below
 * note type choices and duplicated shapes that a change must keep in step.
 */
using mibetix.shared.ModelsCore;

namespace mibetix.shared.ModelsEx
{
    /// <summary>
    /// Pairs an invoice ID with one QuickEstimateItemSelection. addorderitemToentPreCalc below has
    /// the same shape, keyed by an order ID instead.
    /// </summary>
    public class addinvoiceitemToentPreCalc
    {
        public long invid { get; set; }
        public QuickEstimateItemSelection qes { get; set; }
    }

    public class addorderitemToentPreCalc
    {
        public long ordid { get; set; }
        public QuickEstimateItemSelection qes { get; set; }
    }

    /// <summary>
    /// Both values are nullable, so null can stand for "not supplied" and differs from false or 0.
    /// </summary>
    public class addorderitemToent
    {
        public bool? EnableTexasTax { get; set; }
        public long? CountryID { get; set; }
    }

    public class proComp
    {
        public string CompanyName { get; set; }
        public string HearAbout { get; set; }
        public string State { get; set; }
        public string Industry { get; set; }
        public string CompanyCatalog { get; set; }
        public long? ProfileCompanyID { get; set; }
        public bool? EnableTexasTax { get; set; }
        public bool? UseAvCost { get; set; }
        public long? CountryID { get; set; }
    }

    /// <summary>
    /// Repeats every proComp property by hand instead of inheriting them, then adds address,
    /// contact and isHierarchy fields. A property added to one class is not picked up by the other.
    /// </summary>
    public class proCompDocsTemp
    {
        public string CompanyName { get; set; }
        public string HearAbout { get; set; }
        public string State { get; set; }
        public string Industry { get; set; }
        public string CompanyCatalog { get; set; }
        public long? ProfileCompanyID { get; set; }
        public bool? EnableTexasTax { get; set; }
        public bool? UseAvCost { get; set; }
        public long? CountryID { get; set; }
        public string Address1 { get; set; }
        public string City { get; set; }
        public string ZipCode { get; set; }
        public string Website { get; set; }
        public string WorkPhone { get; set; }
        public string Email { get; set; }
        public bool? isHierarchy { get; set; }
    }

    /// <summary>
    /// Fourteen non-nullable flags that default to false. AllStatusesInit holds fourteen nullable
    /// counterparts, and projects appear as SetProjectsStatus here but Projectsenabled there.
    /// </summary>
    public class AllStatuses
    {
        public bool GetEstimatesStatus { get; set; }
        public bool GetJobsStatus { get; set; }
        public bool GetInvoicingStatus { get; set; }
        public bool SetProjectsStatus { get; set; }
        public bool GetAssetsStatus { get; set; }
        public bool GetAIStatus { get; set; }
        public bool GetFormsStatus { get; set; }
        public bool GetPSStatus { get; set; }
        public bool GetTSStatus { get; set; }
        public bool GetReportingStatus { get; set; }
        public bool GetCPStatus { get; set; }
        public bool GetOMStatus { get; set; }
        public bool GetContStatus { get; set; }
        public bool GetSOStatus { get; set; }
    }

    public class AllStatusesInit
    {
        /// <summary>
        /// Null here is distinct from false, so copying a value into AllStatuses needs an explicit
        /// choice for null, such as ?? false.
        /// </summary>
        public bool? Estimatesenabled { get; set; }
        public bool? Jobsenabled { get; set; }
        public bool? Invoicingenabled { get; set; }
        public bool? Projectsenabled { get; set; }
        public bool? Assetsenabled { get; set; }
        public bool? AIenabled { get; set; }
        public bool? Formsenabled { get; set; }
        public bool? PSenabled { get; set; }
        public bool? TSenabled { get; set; }
        public bool? Reportingenabled { get; set; }
        public bool? CPenabled { get; set; }
        public bool? OMenabled { get; set; }
        public bool? Contenabled { get; set; }
        public bool? SOenabled { get; set; }
    }

    public class AlldefconInit
    {
        public int? DefaultPhone { get; set; }
        public int? DefaultEmail { get; set; }
    }

    public class calcJustPartsData
    {
        /// <summary>
        /// Holds orderid and a list of calcJustPartsSendData. The invoice variant below carries
        /// QuickEstimateItemSelection items and two IDs instead.
        /// </summary>
        public long orderid { get; set; }
        public List<calcJustPartsSendData> q { get; set; }
    }

    public class calcJustPartsDataHowTp
    {
        public long orderid { get; set; }
    }

    public class calcHowTaxCalc
    {
        public string area { get; set; }
        public string value { get; set; }
    }

    /// <summary>
    /// Quantity is the only non-nullable member, so it reads 0 when unset, while a missing price,
    /// tax code or tax value stays null. Decimal? arithmetic with a null operand yields null.
    /// </summary>
    public class calcJustPartsSendData
    {
        public int? TaxCodeID { get; set; }
        public decimal? Price { get; set; }
        public decimal Quantity { get; set; }
        public decimal? TaxCodeValue { get; set; }
        public bool? isTask { get; set; }
    }

    public class calcJustPartsInvoiceData
    {
        public long invoiceid { get; set; }
        public long actinvoiceid { get; set; }
        public List<QuickEstimateItemSelection> q { get; set; }
    }

    /// <summary>
    /// fl is a single-precision float while the pricing inputs are decimal, so a value moved into
    /// fl is rounded to about seven significant digits.
    /// </summary>
    public class calcJustPartsRetuData
    {
        public float fl { get; set; }
        public bool bo { get; set; }
        public int? intt { get; set; }
    }

    /// <summary>
    /// Username and password strings that carry no validation attributes, unlike RegModel.
    /// </summary>
    public class changePass
    {
        public string password { get; set; }
        public string username { get; set; }
    }

    public class controlsConfigTemp
    {
        public bool IsVisibleCheckBoxEnabled { get; set; }
        public bool IsEnabled { get; set; }
        public bool IsVisible { get; set; }
        public string layoutID { get; set; }
    }

    /// <summary>
    /// Nearly every field is a nullable string, while companyID, subscriptionStatus, CountryID and
    /// isSub are not nullable and default to Guid.Empty, 0, 0 and false. CountryID is an int here
    /// but a long? on proComp, so moving it between them needs a conversion and a null check.
    /// </summary>
    public class createComp
    {
        public Guid companyID { get; set; }
        public string? CompanyName { get; set; }
        public string? A1 { get; set; }
        public string? A2 { get; set; }
        public string? A3 { get; set; }
        public string? A4 { get; set; }
        public string? City { get; set; }
        public string? State { get; set; }
        public string? Country { get; set; }
        public string? Postcode { get; set; }
        public string? WorkPhone { get; set; }
        public string? Fax { get; set; }
        public byte[]? Logo { get; set; }
        public bool? UsesSage { get; set; }
        public string? VatNo { get; set; }
        public string? Industry { get; set; }
        public int? NumEmployees { get; set; }
        public string? SDataURL { get; set; }
        public string? SDataUN { get; set; }
        public string? SDataPW { get; set; }
        public string? AdminEmail { get; set; }
        public string? AdminFirst { get; set; }
        public string? AdminLast { get; set; }
        public string? AdminPassword { get; set; }
        public Guid? ResellerID { get; set; }
        public string ResellerName { get; set; }
        public int subscriptionStatus { get; set; }
        public DateTime? TrialEndDate { get; set; }
        public int CountryID { get; set; }
        public bool isSub { get; set; }
    }

    public class createJobDefaultsData
    {
        public string name { get; set; }
        public string color { get; set; }
        public string defaultjobtext { get; set; }
        public string desc { get; set; }
    }

    public class createUser
    {
        /// <summary>
        /// CompanyID is a non-nullable long, and isAdmin and isEngineer default to false, so both
        /// read false unless set.
        /// </summary>
        public long CompanyID { get; set; }    
        public string? A1 { get; set; }
        public string? A2 { get; set; }
        public string? A3 { get; set; }
        public string? A4 { get; set; }
        public string? City { get; set; }
        public string? State { get; set; }
        public string? Country { get; set; }
        public string? Postcode { get; set; }
        public string? WorkPhone { get; set; }
        public string? WorkMobile { get; set; }
        public string? Fax { get; set; }
        public string? Email { get; set; }
        public string? First { get; set; }
        public string? Last { get; set; }
        public string? Password { get; set; }
        public Guid? ResellerID { get; set; }
        public bool isAdmin { get; set; }
        public bool isEngineer { get; set; }
    }

    /// <summary>
    /// A list of hierarchy associations with a nullable user ID. The list is not initialised, so it
    /// stays null until assigned.
    /// </summary>
    public class createUserHierData
    {
        public List<ModelsCore.HierarchyDefinitions_UserAssociations> c { get; set; }
        public Guid? userID { get; set; }
    }

    public class custTypeEnumStrings
    {
        public string ID { get; set; }
        public string Text { get; set; }
    }

    public class dalleImageSendData
    {
        public string name { get; set; }
        public string url { get; set; }
        public byte[] bytes { get; set; }
    }

    /// <summary>
    /// Has the same shape as acceptCrossDbReq, but the two are separate classes, so a field added
    /// to one must be added to the other by hand.
    /// </summary>
    public class declineCrossDbReqReq
    {
        public ModelsAuthCore.Companies thiscomp { get; set; }
        public long compID { get; set; }
        public long originatingorderitemID { get; set; }
        public string reqNotes { get; set; }
    }

    public class DeleteTemplateImagesData
    {
        public long templateID { get; set; }
        public string name { get; set; }
    }
}
