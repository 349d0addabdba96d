/*
 * Keeps process-wide static state that every caller shares: a fixed-key dictionary of byte-array
 * values, a list-and-flag pair for each entity kind's property metadata, and an isBlazor flag.
 * Configure is the only method. It stores the flag and reads Current. Nothing here fills the
 * dictionary, the lists or the flags, so their contents come from other code. Every member is
 * static and mutable, so all threads and, in a server process, all requests see and change the
 * same values.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System.Resources;
using System.Security.Claims;
using Microsoft.AspNetCore.Components;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsEx;

namespace mibetix.shared.Helpers
{
    public class AppContext3
    {
        /// <summary>
        /// Call this at startup, before code reads isBlazor; calling it again just overwrites the
        /// flag. Reading Current only touches a static field whose initializer has already run by
        /// the time this body executes.
        /// </summary>
        public static void Configure(bool isblazor)
        {
            isBlazor = isblazor;
            var _c = Current;
        }
        /// <summary>
        /// Every key starts present with a null value, so the indexer returns null for these names
        /// until something stores bytes. An unknown key throws KeyNotFoundException on read, and
        /// assigning through the indexer adds it. The values are raw bytes, so whoever writes an
        /// entry and whoever reads it must agree on its encoding.
        /// </summary>
        public static Dictionary<string, byte[]> Current = new Dictionary<string, byte[]>
        {
            {"Email", null},
            {"NameId", null},
            {"MinsNot", null},
            {"SecsNot", null},
            {"enTEX", null},
            {"ProfileDataID", null},
            {"CompanyID", null},
            {"IsFreemium", null},
            {"IsEnterprise", null},
            {"UseAvCost", null},
            {"CompanyCountry", null},
            {"CompanyCatalog", null},
            {"IsAdmin", null},
            {"IsMixedTypeOfSubscriptionPreferred", null},
            {"PermissionsID", null},
            {"Modules", null},  
            {"TypeOfRates", null},
            {"Jti", null},
         
        };
        /// <summary>
        /// Each allProperties list below is paired with a loadedProps flag that starts false, so a
        /// list that was never filled can be told apart from one that was loaded and came back
        /// empty. Nothing in this class sets the flags, so the pairing holds only if the code that
        /// fills a list also sets its flag.
        /// </summary>
        public static List<validationEntsRet> allPropertiesCustomers = new List<validationEntsRet>();
        public static Boolean loadedPropsCustomers = false;
        public static List<validationEntsRet> allPropertiesCompanies = new List<validationEntsRet>();
        public static Boolean loadedPropsCompanies = false;
        public static List<validationEntsRet> allPropertiesCompanies_Notifications = new List<validationEntsRet>();
        public static Boolean loadedPropsCompanies_Notifications = false;
        public static List<validationEntsRet> allPropertiesCompanies_TimeChargeVis = new List<validationEntsRet>();
        public static Boolean loadedPropsCompanies_TimeChargeVis = false;
        public static List<validationEntsRet> allPropertiesAssets_LocationHistory = new List<validationEntsRet>();
        public static Boolean loadedPropsAssets_LocationHistory = false;
        public static List<validationEntsRet> allPropertiesAssets = new List<validationEntsRet>();
        public static Boolean loadedPropsAssets = false;
        public static List<validationEntsRet> allPropertiesAssets_SubTypes = new List<validationEntsRet>();
        public static Boolean loadedPropsAssets_SubTypes = false;
        public static List<validationEntsRet> allPropertiesAssets_Types = new List<validationEntsRet>();
        public static Boolean loadedPropsAssets_Types = false;
        public static List<validationEntsRet> allPropertiesCustomers_Contacts = new List<validationEntsRet>();
        public static Boolean loadedPropsCustomers_Contacts = false;
        public static List<validationEntsRet> allPropertiesCustomers_Activities_Items_Types_Mapping = new List<validationEntsRet>();
        public static Boolean loadedPropsCustomers_Activities_Items_Types_Mapping = false;
        public static List<validationEntsRet> allPropertiesCustomers_Addresses = new List<validationEntsRet>();
        public static Boolean loadedPropsCustomers_Addresses = false;
        public static List<validationEntsRet> allPropertiesCustomer_ChargeRates = new List<validationEntsRet>();
        public static Boolean loadedPropsCustomer_ChargeRates = false;
        public static List<validationEntsRet> allPropertiesCustomFormDetails = new List<validationEntsRet>();
        public static Boolean loadedPropsCustomFormDetails = false;
        public static List<validationEntsRet> allPropertiesActivities_Items_Day = new List<validationEntsRet>();
        public static Boolean loadedPropsActivities_Items_Day = false;
        public static List<validationEntsRet> allPropertiesActivities_Items = new List<validationEntsRet>();
        public static Boolean loadedPropsActivities_Items = false;
        public static List<validationEntsRet> allPropertiesJobRequests = new List<validationEntsRet>();
        public static Boolean loadedPropsJobRequests = false;
        public static List<validationEntsRet> allPropertiesToDoListItems = new List<validationEntsRet>();
        public static Boolean loadedPropsToDoListItems = false;
        public static List<validationEntsRet> allPropertiesOrders = new List<validationEntsRet>();
        public static Boolean loadedPropsOrders = false;
        public static List<validationEntsRet> allPropertiesStock_Alternates = new List<validationEntsRet>();
        public static Boolean loadedPropsStock_Alternates = false;
        public static List<validationEntsRet> allPropertiesStock_Supplier = new List<validationEntsRet>();
        public static Boolean loadedPropsStock_Supplier = false;
        public static List<validationEntsRet> allPropertiesStock = new List<validationEntsRet>();
        public static Boolean loadedPropsStock = false;
        public static List<validationEntsRet> allPropertiesStock_Prices = new List<validationEntsRet>();
        public static Boolean loadedPropsStock_Prices = false;
        public static List<validationEntsRet> allPropertiesWarehouse_BinItems = new List<validationEntsRet>();
        public static Boolean loadedPropsWarehouse_BinItems = false;
        public static List<validationEntsRet> allPropertiesWarehouse_Bin_TraceableItems = new List<validationEntsRet>();
        public static Boolean loadedPropsWarehouse_Bin_TraceableItems = false;
        public static List<validationEntsRet> allPropertiesUsers = new List<validationEntsRet>();
        public static Boolean loadedPropsUsers = false;
        public static List<validationEntsRet> allPropertiesProfileData = new List<validationEntsRet>();
        public static Boolean loadedPropsProfileData = false;
        /// <summary>
        /// Stays false until Configure runs; as a public static field, any code can also set it
        /// directly.
        /// </summary>
        public static bool isBlazor=false;
    }
}
