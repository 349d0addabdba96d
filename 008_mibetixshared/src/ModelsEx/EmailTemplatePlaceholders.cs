/*
 * Maps a numeric id, passed as a string, to a brace-wrapped placeholder tag for insertion into an
 * e-mail template, e.g. "44" gives "{JobID}". Ids are grouped by the record the tag describes:
 * customer, site, job, company, purchase order, reorder, contract, asset, invoice and estimate.
 * The lookup is a single static method with no shared state, so it needs no setup and can be
 * called from anywhere. An id outside the table yields a two-space string instead of null.
 */
namespace mibetix.shared.ModelsEx;

/// <summary>
/// Has no fields; its only member is static and is called through the class name.
/// </summary>
public class EmailTemplatePlaceholders
{
    /// <summary>
    /// Matches the id by exact, case-sensitive string equality through one chain of else-if tests,
    /// so " 5", "05" or "5.0" do not match "5" and fall through to the fallback. The ranges have
    /// gaps: 13–19, 33–39, 46–49, 59–79, 81, 96–99, 163–299, negatives and everything above 312
    /// have no tag. A late id such as "312" is reached only after every earlier comparison. Each
    /// tag is returned exactly as written, and later groups use unprefixed names such as
    /// {Description} or {Customer}.
    /// </summary>
    public static string GetEMailTemplatePlaceholder(string id)
    {
        // Stays null until a branch matches; because == on strings accepts null, a null id also
        // leaves it null rather than throwing.
        string returnValue = null;

        //Get EMail Template Items To Insert
        if (id == "0") { returnValue = "{CustomerName}"; }
        else if (id == "1") { returnValue = "{CustomerPostalName}"; }
        else if (id == "2") { returnValue = "{CustomerAddress1}"; }
        else if (id == "3") { returnValue = "{CustomerAddress2}"; }
        else if (id == "4") { returnValue = "{CustomerAddress3}"; }
        else if (id == "5") { returnValue = "{CustomerAddress4}"; }
        else if (id == "6") { returnValue = "{CustomerCity}"; }
        else if (id == "7") { returnValue = "{CustomerCounty}"; }
        else if (id == "8") { returnValue = "{CustomerPostcode}"; }
        else if (id == "9") { returnValue = "{CustomerCountry}"; }
        else if (id == "10") { returnValue = "{CustomerContactName}"; }
        else if (id == "11") { returnValue = "{CustomerContactPhone}"; }
        else if (id == "12") { returnValue = "{CustomerContactEmail}"; }

        //Site Email Tags
        else if (id == "20") { returnValue = "{SiteName}"; }
        else if (id == "21") { returnValue = "{SitePostalName}"; }
        else if (id == "22") { returnValue = "{SiteAddress1}"; }
        else if (id == "23") { returnValue = "{SiteAddress2}"; }
        else if (id == "24") { returnValue = "{SiteAddress3}"; }
        else if (id == "25") { returnValue = "{SiteAddress4}"; }
        else if (id == "26") { returnValue = "{SiteCity}"; }
        else if (id == "27") { returnValue = "{SiteCounty}"; }
        else if (id == "28") { returnValue = "{SitePostcode}"; }
        else if (id == "29") { returnValue = "{SiteCountry}"; }
        else if (id == "30") { returnValue = "{SiteContactName}"; }
        else if (id == "31") { returnValue = "{SiteContactPhone}"; }
        else if (id == "32") { returnValue = "{SiteContactEmail}"; }

        //Job Email Tags
        else if (id == "40") { returnValue = "{JobWorkToBeDone}"; }
        else if (id == "41") { returnValue = "{JobWorkDone}"; }
        else if (id == "42") { returnValue = "{JobType}"; }
        else if (id == "43") { returnValue = "{JobStatus}"; }
        else if (id == "44") { returnValue = "{JobID}"; }
        else if (id == "45") { returnValue = "{ProjectID}"; }
        else if (id == "50") { returnValue = "{JobSpare1}"; }
        else if (id == "51") { returnValue = "{JobSpare2}"; }
        else if (id == "52") { returnValue = "{JobSpare3}"; }
        else if (id == "53") { returnValue = "{JobSpare4}"; }
        else if (id == "54") { returnValue = "{JobSpare5}"; }
        else if (id == "55") { returnValue = "{JobProposedDate}"; }
        else if (id == "56") { returnValue = "{JobScheduledDate}"; }
        else if (id == "57") { returnValue = "{JobCancelled}"; }
        else if (id == "58") { returnValue = "{JobComplete}"; } //"Job Complete"

        //Company Email Tags
        else if (id == "80") { returnValue = "{CompanyName}"; } //"Company Trading Name"
        else if (id == "82") { returnValue = "{CompanyAddress1}"; }
        else if (id == "83") { returnValue = "{CompanyAddress2}"; }
        else if (id == "84") { returnValue = "{CompanyAddress3}"; }
        else if (id == "85") { returnValue = "{CompanyAddress4}"; }
        else if (id == "86") { returnValue = "{CompanyCity}"; }
        else if (id == "87") { returnValue = "{CompanyCounty}"; }
        else if (id == "88") { returnValue = "{CompanyPostcode}"; }
        else if (id == "89") { returnValue = "{CompanyCountry}"; }
        else if (id == "90") { returnValue = "{CompanyEmail}"; }
        else if (id == "91") { returnValue = "{CompanyPhone}"; }
        else if (id == "92") { returnValue = "{CompanyFax}"; }
        else if (id == "93") { returnValue = "{CompanyWebsite}"; }
        else if (id == "94") { returnValue = "{CompanyContact}"; }
        else if (id == "95") { returnValue = "{CompanyVATNo}"; }//"Company VAT #"

        //Purchase Order
        else if (id == "100") { returnValue = "{JobAssignedUsername}"; }
        else if (id == "101") { returnValue = "{OrderDate}"; }
        else if (id == "102") { returnValue = "{SupplierReference}"; }
        else if (id == "103") { returnValue = "{SupplierName}"; }
        else if (id == "104") { returnValue = "{POSpare1}"; }
        else if (id == "105") { returnValue = "{POSpare2}"; }
        else if (id == "106") { returnValue = "{POSpare3}"; }
        else if (id == "107") { returnValue = "{POSpare4}"; }
        else if (id == "108") { returnValue = "{POSpare5}"; }
        
        //Reorder
        else if (id == "109") { returnValue = "{MinLevel}"; }
        else if (id == "110") { returnValue = "{ReorderLevel}"; }
        else if (id == "111") { returnValue = "{CurrentQuantity}"; }
        else if (id == "112") { returnValue = "{StockID}"; }
        else if (id == "113") { returnValue = "{StockCode}"; }
        else if (id == "114") { returnValue = "{StockDescription}"; }
        else if (id == "115") { returnValue = "{StockName}"; } //"Stock Name"

        //Contract
        else if (id == "116") { returnValue = "{ContractID}"; }
        else if (id == "117") { returnValue = "{StartDate}"; }
        else if (id == "118") { returnValue = "{EndDate}"; }
        else if (id == "119") { returnValue = "{Description}"; }
        else if (id == "120") { returnValue = "{ContractValue}"; }
        else if (id == "121") { returnValue = "{NextBillingDate}"; }
        else if (id == "122") { returnValue = "{LastBillingDate}"; }
        else if (id == "123") { returnValue = "{BillingPeriod}"; }
        else if (id == "124") { returnValue = "{BillingUnit}"; }
        else if (id == "125") { returnValue = "{ContractType}"; }
        else if (id == "126") { returnValue = "{ContractSpare1}"; }
        else if (id == "127") { returnValue = "{ContractSpare2}"; }
        else if (id == "128") { returnValue = "{ContractSpare3}"; }
        else if (id == "129") { returnValue = "{ContractSpare4}"; }
        else if (id == "130") { returnValue = "{ContractSpare5}"; }
        else if (id == "131") { returnValue = "{StockDiscountPercent}"; }
        else if (id == "132") { returnValue = "{NonStockDiscountPercent}"; }
        else if (id == "133") { returnValue = "{FreetextDiscountPercent}"; }
        else if (id == "134") { returnValue = "{FreeHoursTaken}"; }
        else if (id == "135") { returnValue = "{InitialFreeHours}"; }

        //Asset
        else if (id == "136") { returnValue = "{AssetID}"; }
        else if (id == "137") { returnValue = "{AssetAddress1}"; }
        else if (id == "138") { returnValue = "{AssetAddress2}"; }
        else if (id == "139") { returnValue = "{AssetAddress3}"; }
        else if (id == "140") { returnValue = "{AssetAddress4}"; }
        else if (id == "141") { returnValue = "{AssetCity}"; }
        else if (id == "142") { returnValue = "{AssetState}"; }
        else if (id == "143") { returnValue = "{AssetPostcode}"; }
        else if (id == "144") { returnValue = "{AssetCountry}"; }
        else if (id == "145") { returnValue = "{AssetName}"; }
        else if (id == "146") { returnValue = "{AssetSerialNumber}"; }
        else if (id == "147") { returnValue = "{AssetDetails}"; }
        else if (id == "148") { returnValue = "{WarrentlyStart}"; }
        else if (id == "149") { returnValue = "{WarrentlyEnd}"; }
        else if (id == "150") { returnValue = "{OtherWarrentlyStart}"; }
        else if (id == "151") { returnValue = "{OtherWarrentlyEnd}"; }
        else if (id == "152") { returnValue = "{AssetType}"; }
        else if (id == "153") { returnValue = "{AssetSubType}"; }

        //Contract/ Invoice
        else if (id == "154") { returnValue = "{Reference}"; }
        else if (id == "155") { returnValue = "{Customer}"; }
        else if (id == "156") { returnValue = "{InvoiceComplete}"; }
        else if (id == "157") { returnValue = "{TaxNumber}"; }
        else if (id == "158") { returnValue = "{CustomerDocNumber}"; }
        else if (id == "159") { returnValue = "{TakenBy}"; }
        else if (id == "160") { returnValue = "{InvoiceDate}"; }
        else if (id == "161") { returnValue = "{RequestedDate}"; }
        else if (id == "162") { returnValue = "{VisitDate}"; }

        //Estimate Tags
        else if (id == "300") { returnValue = "{EstimateID}"; }
        else if (id == "301") { returnValue = "{EstimateDate}"; }
        else if (id == "302") { returnValue = "{EstimateReference}"; }
        else if (id == "303") { returnValue = "{EstimateNet}"; }
        else if (id == "304") { returnValue = "{EstimateGross}"; }
        else if (id == "305") { returnValue = "{EstimateNote}"; }
        else if (id == "306") { returnValue = "{EstimateSpare1}"; }
        else if (id == "307") { returnValue = "{EstimateSpare2}"; }
        else if (id == "308") { returnValue = "{EstimateSpare3}"; }
        else if (id == "309") { returnValue = "{EstimateSpare4}"; }
        else if (id == "310") { returnValue = "{EstimateSpare5}"; }
        else if (id == "311") { returnValue = "{EstimateOrderTaken}"; }
        else if (id == "312") { returnValue = "{EstimateRequestedDate}"; }

        // Unmatched ids, a null id included, return two spaces and never null, so callers always
        // receive a non-null string; e.g. "13" or "81" returns "  ".
        return returnValue == null ? "  " : returnValue;

    }
}
