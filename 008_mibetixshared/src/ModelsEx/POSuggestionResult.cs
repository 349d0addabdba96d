/*
 * Wraps one stock-purchase suggestion, either a GetJobStockSuggestions or a GetSDStockSuggestions
 * record, and presents both through one set of read-only properties. Every property reads from
 * JobSuggestion when it is set and otherwise from SDSuggestion, so a caller must ensure at least
 * one is non-null or the getters throw a NullReferenceException. Each constructor sets one of the
 * two and, in most overloads, hands the accompanying result lists to the suggestion's
 * SetOtherResults before keeping them. SetOrderAddressInfo then copies the company address and the
 * chosen billing address onto a purchase order being built.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;

namespace mibetix.shared.ModelsEx
{
    public class POSuggestionResult : IDisposable, IAsyncDisposable
    {
        public async ValueTask DisposeAsync()
        {
        }

        public async void Dispose()
        {
        }
        /// <summary>
        /// When non-null this takes priority: every getter below checks it first, even if
        /// SDSuggestion is also set.
        /// </summary>
        public mibetix.shared.ModelsCore.GetJobStockSuggestions JobSuggestion { get; set; }
        public mibetix.shared.ModelsCore.GetSDStockSuggestions SDSuggestion { get; set; }
        /// <summary>
        /// Stores the suggestion alone; unlike the other overloads it calls no SetOtherResults and
        /// leaves both result fields null.
        /// </summary>
        public POSuggestionResult(mibetix.shared.ModelsCore.GetSDStockSuggestions sugg, IServiceProvider SP)
        {
            SDSuggestion = sugg;
        }
        public POSuggestionResult(mibetix.shared.ModelsCore.GetJobStockSuggestions sugg, List<mibetix.shared.ModelsCore.GetJobStockSuggestions> results1, IServiceProvider SP)
        {
            JobSuggestion = sugg;
            sugg.SetOtherResults(results, results1);
            this.results1 = results1;
        }
        /// <summary>
        /// SetOtherResults runs on the suggestion before the lists are stored, so it sees the same
        /// array and list the wrapper keeps.
        /// </summary>
        public POSuggestionResult(mibetix.shared.ModelsCore.GetJobStockSuggestions sugg, mibetix.shared.ModelsCore.GetSDStockSuggestions[] results, List<mibetix.shared.ModelsCore.GetJobStockSuggestions> results1, IServiceProvider SP)
        {
            JobSuggestion = sugg;
            sugg.SetOtherResults(results, results1);
            this.results = results;
            this.results1 = results1;
        }
        /// <summary>
        /// Same steps as the job overload above, but for a GetSDStockSuggestions, which then
        /// receives the job list and stock array through its own SetOtherResults.
        /// </summary>
        public POSuggestionResult(mibetix.shared.ModelsCore.GetSDStockSuggestions sugg, mibetix.shared.ModelsCore.GetSDStockSuggestions[] results, List<mibetix.shared.ModelsCore.GetJobStockSuggestions> results1, IServiceProvider SP)
        {
            SDSuggestion = sugg;
            sugg.SetOtherResults(results,results1);
            this.results= results;
            this.results1 = results1;
        }
        mibetix.shared.ModelsCore.GetJobStockSuggestions r;
        mibetix.shared.ModelsCore.GetSDStockSuggestions[] results;
        /// <summary>
        /// Declared as IEnumerable although every constructor that sets it passes a List.
        /// </summary>
        IEnumerable<mibetix.shared.ModelsCore.GetJobStockSuggestions> results1;
        mibetix.shared.ModelsCore.GetSDStockSuggestions r1;
        /// <summary>
        /// Like the pass-through getters after it, this returns the job suggestion's value when one
        /// is set, else the other suggestion's; with neither set it throws.
        /// </summary>
        public string Description
        {
            get
            {
                if (JobSuggestion != null)
                    return JobSuggestion.Description;
                else
                    return SDSuggestion.Description;
            }
        }
        public string StockCode
        {
            get
            {
                if (JobSuggestion != null)
                    return JobSuggestion.StockCode;
                else
                    return SDSuggestion.StockCode;
            }
        }
        public decimal Quantity { 
            get
            {
                if (JobSuggestion != null)
                    return JobSuggestion.Quantity;
                else
                    return SDSuggestion.Quantity;
            }
        }
        public string SupplierName
        {
            get
            {
                if (JobSuggestion != null)
                    return JobSuggestion.StockSupplierName;
                else
                    return SDSuggestion.StockSupplierName;
            }
        }
        public decimal? SupplierLeadTimeDays
        {
            get
            {
                if (JobSuggestion != null)
                    return JobSuggestion.SupplierLeadTimeDays;
                else
                    return SDSuggestion.SupplierLeadTimeDays;
            }
        }
        public Int64? StockID
        {
            get
            {
                if (JobSuggestion != null)
                    return JobSuggestion.StockID;
                else
                    return SDSuggestion.StockID;
            }
        }
        /// <summary>
        /// Only the job suggestion can override the supplier: OverrideSupplierID 7 with
        /// DefaultSupplierID 3 gives 7, a null override gives 3, and the other suggestion type
        /// always reports its DefaultSupplierID.
        /// </summary>
        public int? SupplierID
        {
            get
            {
                if (JobSuggestion != null)
                {
                    if (JobSuggestion.OverrideSupplierID.HasValue)
                        return JobSuggestion.OverrideSupplierID.Value;
                    else
                        return JobSuggestion.DefaultSupplierID;
                }
                else
                    return SDSuggestion.DefaultSupplierID;
            }
        }
        /// <summary>
        /// Maps a missing soft allocation to zero, so a suggestion whose SoftAllocated is null
        /// reports 0 here and the getter never yields null despite its nullable type.
        /// </summary>
        public decimal? SoftAllocated
        {
            get
            {
                if (JobSuggestion != null)
                    return JobSuggestion.SoftAllocated==null?decimal.Zero: JobSuggestion.SoftAllocated.Value;
                else
                    return SDSuggestion.SoftAllocated ==null? decimal.Zero : SDSuggestion.SoftAllocated.Value;
            }
        }

        public decimal? InStock
        {
            get
            {
                if (JobSuggestion != null)
                    return JobSuggestion.InStock;
                else
                    return SDSuggestion.InStock;
            }
        }
        public decimal? OnOrder
        {
            get
            {
                if (JobSuggestion != null)
                    return JobSuggestion.OnOrder;
                else
                    return SDSuggestion.OnOrder;
            }
        }
        public decimal Requirement
        {
            get
            {
                if (JobSuggestion != null)
                    return JobSuggestion.Requirement;
                else
                    return SDSuggestion.Requirement;
            }
        }
        public decimal? Cost
        {
            get
            {
                if (JobSuggestion != null)
                    return JobSuggestion.Cost;
                else
                    return SDSuggestion.Cost;
            }
        }
        public string UserDefinedID
        {
            get
            {
                if (JobSuggestion != null)
                    return JobSuggestion.UserDefinedID;
                else
                    return SDSuggestion.UserDefinedID;
            }
        }
        /// <summary>
        /// A plain DateTime here, unlike the nullable WorkDate below.
        /// </summary>
        public DateTime DeliveryDate
        {
            get
            {
                if (JobSuggestion != null)
                    return JobSuggestion.DeliveryDate;
                else
                    return SDSuggestion.DeliveryDate;
            }
        }
        public DateTime? WorkDate
        {
            get
            {
                if (JobSuggestion != null)
                    return JobSuggestion.WorkDate;
                else
                    return SDSuggestion.WorkDate;
            }
        }

        public string SuggestionType
        {
            get
            {
                if (JobSuggestion != null)
                    return JobSuggestion.SuggestionType;
                else
                    return SDSuggestion.SuggestionType;
            }
        }

        public string SiteName
        {
            get
            {
                if (JobSuggestion != null)
                    return JobSuggestion.SiteName;
                else
                    return SDSuggestion.CustomerName;
            }
        }
        public string CustomerName
        {
            get
            {
                if (JobSuggestion != null)
                    return JobSuggestion.CustomerName;
                else
                    return SDSuggestion.CustomerName;
            }
        }
        public string WorkToBeDone
        {
            get
            {
                if (JobSuggestion != null)
                    return JobSuggestion.WorkToBeDone;
                else
                    return SDSuggestion.WorkToBeDone;
            }
        }

        /// <summary>
        /// Only job suggestions supply a unit of measure; for the other type the caller gets an
        /// empty string rather than null.
        /// </summary>
        public string UnitOfMeasureString {
            get
            {
                if(JobSuggestion != null)
                {
                    return JobSuggestion.UnitOfMeasureString;
                }
                return string.Empty;
            }
        }
        public ModelsCore.TaxCodes TaxCode { get
            {
                if(JobSuggestion != null)
                {
                    return null;
                }
                return null;
            } }
        /// <summary>
        /// False whenever the wrapper holds only the other suggestion type, so only job suggestions
        /// can flag a price override.
        /// </summary>
        public bool PriceOverride { get
            {
                if(JobSuggestion!= null)
                {
                    return JobSuggestion.PriceOverride;
                }
                return false;
            } }
        /// <summary>
        /// Fills the purchase order in place: first the company's own postal address, then a
        /// billing address taken from the wrapped suggestion. The order of the two blocks does not
        /// matter since they write separate fields.
        /// </summary>
        public void SetOrderAddressInfo(TempPOrder o, ModelsAuthCore.Companies co)
        {
            byte[] InfoBytes = new byte[500];
            // The NameId bytes come from the Blazor context or, outside Blazor, from the HTTP
            // session; either way the preallocated 500-byte array is replaced by whatever the
            // lookup returns through its out parameter.
            if (Helpers.AppContext3.isBlazor)
                Helpers.AppContext3.Current.TryGetValue("NameId", out InfoBytes);
            else
                Helpers.AppContext2.Current.Session.TryGetValue("NameId", out InfoBytes);

            // The stored bytes are decoded as UTF-8 text and parsed as a GUID string, so a null or
            // non-GUID value makes this throw before any order field is written.
            Guid UserId = new Guid(Encoding.UTF8.GetString(InfoBytes));

            //company info
            o.PostalName = co.CompanyName;
            o.Address1 = co.Address1;
            o.Address2 = co.Address2;
            o.Address3 = co.Address3;
            o.Address4 = co.Address4;
            o.City = co.City;
            o.State = co.State;
            o.Country = co.Country;
            o.Postcode = co.ZipCode;

            //billing address
            if (JobSuggestion != null)
            {
                var s = JobSuggestion;
                if (s.OverrideSupplierID != null)
                {
                    o.BillingPostalName = s.OverrideBillingPostalName;
                    o.BillingAddress1 = s.OverrideBillingAddress1;
                    o.BillingAddress2 = s.OverrideBillingAddress2;
                    o.BillingAddress3 = s.OverrideBillingAddress3;
                    o.BillingAddress4 = s.OverrideBillingAddress4;
                    o.BillingCity = s.OverrideBillingCity;
                    o.BillingState = s.OverrideBillingState;
                    o.BillingCountry = s.OverrideBillingCountry;
                    o.BillingPostcode = s.OverrideBillingZipCode;
                }
                else
                {
                    o.BillingPostalName = s.BillingPostalName;
                    o.BillingAddress1 = s.BillingAddress1;
                    o.BillingAddress2 = s.BillingAddress2;
                    o.BillingAddress3 = s.BillingAddress3;
                    o.BillingAddress4 = s.BillingAddress4;
                    o.BillingCity = s.BillingCity;
                    o.BillingState = s.BillingState;
                    o.BillingCountry = s.BillingCountry;
                    o.BillingPostcode = s.BillingZipCode;
                }
            }
            else
            {
                // The other suggestion type has no override path and always supplies its standard
                // billing address.
                var s = SDSuggestion;
                o.BillingPostalName = s.BillingPostalName;
                o.BillingAddress1 = s.BillingAddress1;
                o.BillingAddress2 = s.BillingAddress2;
                o.BillingAddress3 = s.BillingAddress3;
                o.BillingAddress4 = s.BillingAddress4;
                o.BillingCity = s.BillingCity;
                o.BillingState = s.BillingState;
                o.BillingCountry = s.BillingCountry;
                o.BillingPostcode = s.BillingZipCode;
            }
        }
    }
}
