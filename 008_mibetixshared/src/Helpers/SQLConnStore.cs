/*
 * Supplies fixed connection and cloud account settings as strings; only the server name is
 * computed, from GlobalVariable.Servername.
 */
using mibetix.Global;

namespace mibetix.shared.Helpers
{
    public static class SQLConnStore
    {       

        public static string getServerName()
        {           
            // The ",1433" suffix uses SQL Server's "host,port" form, so a server name of db yields
            // db,1433.
            return new GlobalVariable().Servername +",1433";
        }

        public static string getUserName()
        {
            return "DB_USER_PLACEHOLDER";

        }

        public static string getPassword()
        {
            return "DB_PASSWORD_PLACEHOLDER";

        }
        public static string azureResourceGroup()
        {
            return "AZURE_RESOURCE_GROUP_PLACEHOLDER";

        }

        public static string azureSubscriptionID()
        {
            return "AZURE_SUBSCRIPTION_ID_PLACEHOLDER";

        }
        public static string azureTenantID()
        {
            return "AZURE_TENANT_ID_PLACEHOLDER";

        }
    }
}
