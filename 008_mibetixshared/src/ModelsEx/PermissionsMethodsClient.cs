/*
 * Answers permission questions for the client UI. Most getters read one flag from the
 * PermissionsMini in scopeOfPermissions, filled by setInitialPermissions, and return false while
 * nothing is set. Admin status, plan and company country come instead from a per-user store of
 * UTF-8 byte values. That store is AppContext3.Current when AppContext3.isBlazor is true, and
 * otherwise the session in AppContext2.Current. GetReminderViewP is the only member that calls the
 * API: it first runs HttpService.setToken and then loads the profile.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsCore;
using mibetix.shared.Extensions;

namespace mibetix.shared.ModelsEx
{
    public class PermissionsMethodsClient : IDisposable, IAsyncDisposable
    {
        public async ValueTask DisposeAsync()
        {

        }

        public async void Dispose()
        {

        }

        /// <summary>
        /// Used only by GetReminderViewP, for the token check.
        /// </summary>
        HttpService httpService;
        /// <summary>
        /// Used only by GetReminderViewP, to request the profile.
        /// </summary>
        HttpClient httpClient;

        public PermissionsMethodsClient(System.IServiceProvider SP,
       HttpService _httpService, HttpClient _httpClient)
        {
            httpService = _httpService;
            httpClient = _httpClient;
        }

        /// <summary>
        /// Null until setInitialPermissions runs; every flag getter reads this field directly, so
        /// each one reflects the latest assignment.
        /// </summary>
        public PermissionsMini? scopeOfPermissions;

      /// <summary>
      /// Set the permissions for the user
      /// </summary>
      /// <param name="permissions"></param>
      /// <returns></returns>
        public async Task<bool> setInitialPermissions(PermissionsMini permissions)
        {
            // Stores the given instance itself, so later changes to that object show in every
            // getter; the result is always true.
            scopeOfPermissions = permissions;
            return true;
        }


        /// <summary>
        /// Get the permissions
        /// </summary>
        public PermissionsMini? Permission
        {
            get
            {
                try
                {
                    // Callers get a new object filled through the CopyFrom extension rather than
                    // the stored instance. If CopyFrom throws, an empty PermissionsMini is
                    // returned.
                    PermissionsMini aux = new PermissionsMini();
                    aux.CopyFrom(scopeOfPermissions);
                    if (aux == null)
                    {
                        return null;
                    }

                    return aux;
                }
                catch (Exception ex)
                {
                    return new PermissionsMini();
                }
            }

        }

        /// <summary>
        /// This is a method to see if the current user is an admin -withn the scope of the client
        /// </summary>
        /// <param name="perms"></param>
        /// <returns></returns>
        public bool isAdmin(PermissionsMini perms)
        {
            // The out argument replaces this array, so its length plays no part; if the store
            // hands back null, the method returns false.
            byte[] retVal = new byte[500];
            if (AppContext3.isBlazor)
            {
                // Blazor reads AppContext3.Current and the server reads its session; both use the
                // same key name.
                AppContext3.Current!.TryGetValue("IsAdmin", out retVal!);
            }
            else
            {
                AppContext2.Current!.Session.TryGetValue("IsAdmin", out retVal!);
            }

            // The bytes must decode to text Boolean.Parse accepts, such as "True" or "false" in
            // any case. "1" or any other text makes Convert.ToBoolean throw a FormatException.
            return retVal != null && Convert.ToBoolean(System.Text.Encoding.UTF8.GetString(retVal)) ? true : false;
        }

        /// <summary>
        /// This is a method to see if the current user is an admin -withn the scope of the client
        /// </summary>
        /// <returns></returns>
        public bool isAdmin()
        {
            // Same lookup and conversion as the overload above: a null value gives false, and
            // non-boolean text throws.
            byte[] retVal = new byte[500];
            if (AppContext3.isBlazor)
            {
                AppContext3.Current!.TryGetValue("IsAdmin", out retVal!);
            }
            else
            {
                AppContext2.Current!.Session.TryGetValue("IsAdmin", out retVal!);
            }
            return retVal != null && Convert.ToBoolean(System.Text.Encoding.UTF8.GetString(retVal)) ? true : false;
        }




        #region *** PermissionsManager(proposed) used in both client or API PROTECTED***

        /// <summary>
        /// Checks with the API if the reminders need to hibernate
        /// </summary>
        /// <returns></returns>
        public async Task<bool> GetReminderViewP()
        {
            // Runs the token check first. An Unauthorized reply starts a full navigation to
            // /logout, but this method still goes on to request the profile.
            await httpService.setToken();

            bool remEnabled = false;
            // Reads with reference-metadata handling and exact-case names, so the profile JSON
            // must match ProfileData's property casing.
            JsonSerializerOptions options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            ProfileData? data = await httpClient.GetFromJsonAsync<ProfileData?>("/getProfileDataNA", options);
            // A null IsReminderEnabled counts as enabled, so reminders stay on unless the profile
            // holds false. A null response body makes this line throw NullReferenceException to
            // the caller.
            if (data.IsReminderEnabled == null)
                remEnabled = true;
            else
                remEnabled = (bool)data.IsReminderEnabled;

            return remEnabled;
        }

        #endregion

        #region *** EXPORT FUNCTIONALITY PERMISSIONS ***

        /// <summary>
        /// Like every flag getter here, it returns false while scopeOfPermissions is null, so
        /// nothing is granted before setInitialPermissions runs.
        /// </summary>
        public bool GetExportDocs()
        {
            PermissionsMini? x = scopeOfPermissions;
            if (x == null)
                return false;
            else
                return x.ExportDocs;
        }

        public bool GetExportTimesheets()
        {
            PermissionsMini? x = scopeOfPermissions;
            if (x == null)
                return false;
            else
                return x.ExportTimesheet;
        }

        public bool GetExportExpenses()
        {
            PermissionsMini? x = scopeOfPermissions;
            if (x == null)
                return false;
            else
                return x.ExportExpenses;
        }

        /// <summary>
        /// GetJobExportV reads the same ExportJobs flag, so the two always agree.
        /// </summary>
        public bool GetExportJobs()
        {
            PermissionsMini? x = scopeOfPermissions;
            if (x == null)
                return false;
            else
                return x!.ExportJobs;
        }

        public bool GetExportAssets()
        {
            PermissionsMini? x = scopeOfPermissions;
            if (x == null)
                return false;
            else
                return x.ExportAssets;
        }

        /// <summary>
        /// Sits in the export region but reads the ViewAssets flag.
        /// </summary>
        public bool GetAssetViewP()
        {
            PermissionsMini? x = scopeOfPermissions;
            if (x == null)
                return false;
            else
                return x!.ViewAssets;
        }

        public bool GetExportSuppliers()
        {
            PermissionsMini? x = scopeOfPermissions;
            if (x == null)
                return false;
            else
                return x.ExportSuppliers;
        }

        public bool GetExportSites()
        {
            PermissionsMini? x = scopeOfPermissions;
            if (x == null)
                return false;
            else
                return x!.ExportSites;
        }

        /// <summary>
        /// *** SITES PERMISSIONS ***
        /// Get Site view Permissions
        /// </summary>
        /// <returns></returns>
        public bool GetSiteViewP()
        {
            // View and add are separate flags, so a user can see sites without being allowed to
            // add them, and the reverse.
            PermissionsMini? x = scopeOfPermissions;
            if (x == null)
                return false;
            else
                return x!.ViewSites;
        }

        public bool GetSiteNewP()
        {
            PermissionsMini? x = scopeOfPermissions;
            if (x == null)
                return false;
            else
                return x.AddSites;
        }

        public bool GetExpenseNewP()
        {
            PermissionsMini? x = scopeOfPermissions;
            if (x == null)
                return false;
            else
                return x!.AddExpenses;
        }

        /// <summary>
        /// Get Expense edit Permissions
        /// </summary>
        /// <returns></returns>
        public bool GetExpenseEditP()
        {
            PermissionsMini? x = scopeOfPermissions;
            if (x == null)
                return false;
            else
                return x!.EditExpenses;
        }

        public bool GetTimehseetNewP()
        {
            PermissionsMini? x = scopeOfPermissions;
            if (x == null)
                return false;
            else
                return x!.AddTimesheet;
        }

        /// <summary>
        /// Get Timesheet edit Permissions
        /// </summary>
        /// <returns></returns>
        public bool GetTimehseetEditP()
        {
            PermissionsMini? x = scopeOfPermissions;
            if (x == null)
                return false;
            else
                return x!.EditTimesheet;
        }

        /// <summary>
        /// *** JOBS PERMISSIONS ***
        /// Get Job pricing view Permissions
        /// </summary>
        /// <returns></returns>
        public bool GetJobPriceV()
        {
            // Job pricing and job costing are separate flags: this reads ViewJobPricing, and
            // GetJobCostV reads ViewJobCosting.
            PermissionsMini? x = scopeOfPermissions;
            if (x == null)
                return false;
            else
                return x!.ViewJobPricing;
        }


        /// <summary>
        /// *** ESTIMATES PERMISSIONS ***
        /// Get Estimate pricing view Permissions
        /// </summary>
        /// <returns></returns>
        public bool GetEstimatePriceV()
        {
            // Estimate pricing uses ViewEstimatePricing, and estimate cost uses ViewEstimateCost
            // in GetEstimateCostV.
            PermissionsMini? x = scopeOfPermissions;
            if (x == null)
                return false;
            else
                return x!.ViewEstimatePricing;
        }

        /// <summary>
        /// Get Job cost view Permissions
        /// </summary>
        /// <returns></returns>
        public bool GetJobCostV()
        {
            PermissionsMini? x = scopeOfPermissions;
            if (x == null)
                return false;
            else
                return x!.ViewJobCosting;
        }

        /// <summary>
        /// Get Job export view Permissions
        /// </summary>
        /// <returns></returns>
        public bool GetJobExportV()
        {
            // Same flag as GetExportJobs.
            PermissionsMini? x = scopeOfPermissions;
            if (x == null)
                return false;
            else
                return x!.ExportJobs;
        }

        /// <summary>
        /// Get Estimate cost view Permissions
        /// </summary>
        /// <returns></returns>
        public bool GetEstimateCostV()
        {
            PermissionsMini? x = scopeOfPermissions;
            if (x == null)
                return false;
            else
                return x!.ViewEstimateCost;
        }

        /// <summary>
        /// *** INVOICES PERMISSIONS ***
        /// Get Invoice pricing view Permissions
        /// </summary>
        /// <returns></returns>
        public bool GetInvoicePriceV()
        {
            // Invoice pricing and invoice cost are separate flags, ViewInvoicePricing here and
            // ViewInvoiceCost below.
            PermissionsMini? x = scopeOfPermissions;
            if (x == null)
                return false;
            else
                return x!.ViewInvoicePricing;
        }

        /// <summary>
        /// Get Invoice cost view Permissions
        /// </summary>
        /// <returns></returns>
        public bool GetInvoiceCostV()
        {
            PermissionsMini? x = scopeOfPermissions;
            if (x == null)
                return false;
            else
                return x!.ViewInvoiceCost;
        }

        /// <summary>
        /// *** CONTACTS PERMISSIONS ***
        /// Get Contacts Import NA Permissions
        /// </summary>
        /// <returns></returns>
        public bool GetContactImportPNA()
        {
            // Both must hold. Because && stops early, the admin store is read only when
            // AddContacts is true, so a user without AddContacts never reaches it.
            PermissionsMini? x = scopeOfPermissions;
            if (x == null)
                return false;
            else
                return (x!.AddContacts && isAdmin(x));
        }

        /// <summary>
        /// Get Contacts Import Permissions
        /// </summary>
        /// <returns></returns>
        public async Task<bool> GetContactImportP()
        {
            // Marked async but never awaits, so the returned task is already complete and carries
            // the same answer as GetContactImportPNA.
            PermissionsMini? x = scopeOfPermissions;
            if (x == null)
                return false;
            else
                return (x!.AddContacts && isAdmin(x));
        }
        /// <summary>
        /// Plain add-contact right, without the admin check that import requires.
        /// </summary>
        public bool GetContactNewP()
        {
            PermissionsMini? x = scopeOfPermissions;
            if (x == null)
                return false;
            else
                return x!.AddContacts;
        }
        public bool GetContactViewP()
        {
            PermissionsMini? x = scopeOfPermissions;
            if (x == null)
                return false;
            else
                return x!.ViewContacts;
        }
        public bool GetExportContacts()
        {
            PermissionsMini? x = scopeOfPermissions;
            if (x == null)
                return false;
            else
                return x.ExportContacts;
        }

        /// <summary>
        /// *** CONTRACTS PERMISSIONS ***
        /// </summary>
        /// <returns></returns>
        public bool GetExportContracts()
        {
            PermissionsMini? x = scopeOfPermissions;
            if (x == null)
                return false;
            else
                return x.ExportContracts;
        }

        /// <summary>
        /// Get constract view Permissions
        /// </summary>
        /// <returns></returns>
        public bool GetContractViewP()
        {
            PermissionsMini? x = scopeOfPermissions;
            if (x == null)
                return false;
            else
                return x.ViewContracts;
        }

        /// <summary>
        /// *** ASSETS PERMISSIONS ***
        /// Get Asset new Permissions
        /// </summary>
        /// <returns></returns>
        public bool GetAssetNewP()
        {
            PermissionsMini? x = scopeOfPermissions;
            if (x == null)
                return false;
            else
                return x!.AddAssets;
        }



        /// <summary>
        /// Get quote view Permissions
        /// </summary>
        /// <returns></returns>
        public bool GetQuotesViewP()
        {
            PermissionsMini? x = scopeOfPermissions;
            if (x == null)
                return false;
            else
                return x.ViewQuotes;
        }

        /// <summary>
        /// Get whether the company is on the enterprise plan
        /// </summary>
        /// <returns></returns>
        public bool GetIsEnterprisePM()
        {
            // The out argument replaces this array, as in isAdmin.
            byte[] retVal = new byte[500];

            if (AppContext3.isBlazor)
            {
                AppContext3.Current!.TryGetValue("IsEnterprise", out retVal!);
            }
            else
            {
            AppContext2.Current!.Session.TryGetValue("IsEnterprise", out retVal!);
            }

            // An empty value gives false. A null value, as when the store returns null, makes
            // Count throw ArgumentNullException.
            return retVal.Count() > 0 ? Convert.ToBoolean(System.Text.Encoding.UTF8.GetString(retVal)) : false;
        }

        /// <summary>
        /// Get whether the company is on the freemium plan
        /// </summary>
        /// <returns></returns>
        public bool GetIsFreemium()
        {
            byte[] retVal = new byte[500];
            if (AppContext3.isBlazor)
            {
                AppContext3.Current!.TryGetValue("IsFreemium", out retVal!);
            }
            else
            {
                AppContext2.Current!.Session.TryGetValue("IsFreemium", out retVal!);
            }
            // The value is converted directly. A null value makes GetString throw
            // ArgumentNullException, and empty or non-boolean text makes Convert.ToBoolean throw
            // FormatException, so the key must be set before this is called.
            return Convert.ToBoolean(System.Text.Encoding.UTF8.GetString(retVal)) ? true : false;
        }

        /// <summary>
        /// Get the country id of the company
        /// </summary>
        /// <returns></returns>
        public int GetCountry()
        {
            byte[] retVal = new byte[500];
            if (AppContext3.isBlazor)
            {
                AppContext3.Current!.TryGetValue("CompanyCountry", out retVal!);
            }
            else
            {
                AppContext2.Current!.Session.TryGetValue("CompanyCountry", out retVal!);
            }

            // The stored text goes to CountryXMLHelper.deserializeCountries, and the CountryID of
            // its result is the return value; a null CountryID converts to 0. The key must be set,
            // since GetString throws on null.
            var x = CountryXMLHelper.deserializeCountries(System.Text.Encoding.UTF8.GetString(retVal));
            return Convert.ToInt32(x.CountryID);
        }

        /// <summary>
        /// *** CUSTOMERS PERMISSIONS ***
        /// </summary>
        /// <returns></returns>
        public bool GetExportCustomers()
        {
            PermissionsMini? x = scopeOfPermissions;
            if (x == null)
                return false;
            else
                return x.ExportCustomers;
        }

        /// <summary>
        /// Get customer view Permissions
        /// </summary>
        /// <returns></returns>
        public bool GetCustomerViewP()
        {
            PermissionsMini? x = scopeOfPermissions;
            if (x == null)
                return false;
            else
                return x.ViewCustomers;
        }

        /// <summary>
        /// *** STOCK PERMISSIONS ***
        /// Get Stock new Permissions
        /// </summary>
        /// <returns></returns>
        public bool GetStockNewP()
        {
            // GetInventoryNewP reads the same AddStock flag.
            PermissionsMini? x = scopeOfPermissions;
            if (x == null)
                return false;
            else
                return x!.AddStock;
        }

        /// <summary>
        /// *** Customers PERMISSIONS ***
        /// Get customer new Permissions
        /// </summary>
        /// <returns></returns>
        public bool GetCustomerNewP()
        {
            PermissionsMini? x = scopeOfPermissions;
            if (x == null)
                return false;
            else
                return x!.AddCustomers;
        }

        /// <summary>
        /// *** ESTIMATES PERMISSIONS ***
        /// Get estimate new Permissions
        /// </summary>
        /// <returns></returns>
        public bool GetEstimatesNewP()
        {
            // Estimates map to the quote flags: this reads AddQuotes, and GetEstimatesExportP
            // reads ExportQuotes.
            PermissionsMini? x = scopeOfPermissions;
            if (x == null)
                return false;
            else
                return x!.AddQuotes;
        }

        /// <summary>
        /// Get Purchase order view Permissions
        /// </summary>
        /// <returns></returns>
        public bool GetPurchaseOrderViewP()
        {
            PermissionsMini? x = scopeOfPermissions;
            if (x == null)
                return false;
            else
                return x!.ViewPOrders;
        }


        /// <summary>
        /// *** INVOICES PERMISSIONS ***
        /// Get Invoice view Permissions
        /// </summary>
        /// <returns></returns>
        public bool GetInvoicesViewP()
        {
            PermissionsMini? x = scopeOfPermissions;
            if (x == null)
                return false;
            else
                return x!.ViewInvoices;
        }

        /// <summary>
        /// Get invoices export Permissions
        /// </summary>
        /// <returns></returns>
        public bool GetExportInvoices()
        {
            // GetInvoicesExportP returns the same ExportInvoices flag.
            PermissionsMini? x = scopeOfPermissions;
            if (x == null)
                return false;
            else
                return x!.ExportInvoices;
        }

        /// <summary>
        /// Get Invoice new Permissions
        /// </summary>
        /// <returns></returns>
        public bool GetInvoicesNewP()
        {
            PermissionsMini? x = scopeOfPermissions;
            if (x == null)
                return false;
            else
                return x!.AddInvoices;
        }

        /// <summary>
        /// *** SUPPLIERS PERMISSIONS ***
        /// Get Supplier new Permissions
        /// </summary>
        /// <returns></returns>
        public bool GetSupplierNewP()
        {
            PermissionsMini? x = scopeOfPermissions;
            if (x == null)
                return false;
            else
                return x!.AddSuppliers;
        }
        /// <summary>
        /// Get Supplier view Permissions
        /// </summary>
        /// <returns></returns>
        public bool GetSupplierViewP()
        {
            PermissionsMini? x = scopeOfPermissions;
            if (x == null)
                return false;
            else
                return x.ViewSuppliers;
        }

        /// <summary>
        /// *** JOBS PERMISSIONS ***
        /// Get Job new Permissions
        /// </summary>
        /// <returns></returns>
        public bool GetJobNewP()
        {
            PermissionsMini? x = scopeOfPermissions;
            if (x == null)
                return false;
            else
                return x!.AddJobs;
        }

        /// <summary>
        /// Get invoices export Permissions
        /// </summary>
        /// <returns></returns>
        public bool GetInvoicesExportP()
        {
            PermissionsMini? x = scopeOfPermissions;
            if (x == null)
                return false;
            else
                return x!.ExportInvoices;
        }

        /// <summary>
        /// Get Projects export Permissions
        /// </summary>
        /// <returns></returns>
        public bool GetProjectsExportP()
        {
            PermissionsMini? x = scopeOfPermissions;
            if (x == null)
                return false;
            else
                return x.ExportProjects;
        }

        /// <summary>
        /// Get Pos export Permissions
        /// </summary>
        /// <returns></returns>
        public bool GetPOSExportP()
        {
            // Reads ExportPOrders; viewing purchase orders is checked separately by
            // GetPurchaseOrderViewP through ViewPOrders.
            PermissionsMini? x = scopeOfPermissions;
            if (x == null)
                return false;
            else
                return x!.ExportPOrders;
        }

        /// <summary>
        /// Get Estimates export Permissions
        /// </summary>
        /// <returns></returns>
        public bool GetEstimatesExportP()
        {
            PermissionsMini? x = scopeOfPermissions;
            if (x == null)
                return false;
            else
                return x!.ExportQuotes;
        }

        /// <summary>
        /// Get Inventory export Permissions
        /// </summary>
        /// <returns></returns>
        public bool GetInventoryExportP()
        {
            // Inventory export reads the stock flag ExportStock, just as new inventory reads
            // AddStock.
            PermissionsMini? x = scopeOfPermissions;
            if (x == null)
                return false;
            else
                return x!.ExportStock;
        }

        /// <summary>
        /// *** inventory PERMISSIONS ***
        /// Get inventory new Permissions
        /// </summary>
        /// <returns></returns>
        public bool GetInventoryNewP()
        {
            // Same AddStock flag as GetStockNewP, so the two always agree.
            PermissionsMini? x = scopeOfPermissions;
            if (x == null)
                return false;
            else
                return x!.AddStock;
        }

        /// <summary>
        /// *** PROJECTS PERMISSIONS ***
        /// Get project new Permissions
        /// </summary>
        /// <returns></returns>
        public bool GetProjectNewP()
        {
            PermissionsMini? x = scopeOfPermissions;
            if (x == null)
                return false;
            else
                return x!.AddProjects;
        }

        /// <summary>
        /// *** CONTRACTS PERMISSIONS ***
        /// Get contract new Permissions
        /// </summary>
        /// <returns></returns>
        public bool GetContractNewP()
        {
            // Like the rest, returns false before setInitialPermissions has been called.
            PermissionsMini? x = scopeOfPermissions;
            if (x == null)
                return false;
            else
                return x!.AddContracts;
        }

        #endregion

        
    }



}
