/*
 * Declares classes that only carry values through public get/set properties, grouped into elastic
 * pool and database listings, per-database records and pool capacity totals. GlobalVariable holds
 * configuration defaults set by initializers, so each new instance starts from them again. Its
 * static IsUsingHttpsProtocol builds a fresh instance on every read, so it reflects the
 * environment variable at that moment and ignores ApiDomain values set on any other instance.
 */
using System;

namespace mibetix.Global
{
    #region ElasticPoolDbs

    /// <summary>
    /// No initializer, so value stays null until assigned.
    /// </summary>
    public class elasticPoolsDbs
    {
        public elasticValue[] value { get; set; }
    }

    /// <summary>
    /// elasticSku and elasticCurrentsku have identical members but are separate types, so one
    /// cannot be assigned to the other without copying each value.
    /// </summary>
    public class elasticSku
    {
        public string name { get; set; }
        public string tier { get; set; }
        public int capacity { get; set; }
    }

    public class elasticCurrentsku
    {
        public string name { get; set; }
        public string tier { get; set; }
        public int capacity { get; set; }
    }

    #endregion

    #region ElastciPoolFetchAll

    public class Rootobject
    {
        public Value[] value { get; set; }
    }

    public class Properties
    {
        public string state { get; set; }
        /// <summary>
        /// An unset non-nullable DateTime holds DateTime.MinValue, not null.
        /// </summary>
        public DateTime creationDate { get; set; }
        public long maxSizeBytes { get; set; }
        public Perdatabasesettings perDatabaseSettings { get; set; }
        public bool zoneRedundant { get; set; }
        public string maintenanceConfigurationId { get; set; }
    }

    public class Perdatabasesettings
    {
        /// <summary>
        /// Both bounds are float, unlike the int capacity in the SKU classes.
        /// </summary>
        public float minCapacity { get; set; }
        public float maxCapacity { get; set; }
    }

    /// <summary>
    /// Has no members.
    /// </summary>
    public class Tags
    {
    }
    #endregion
    
    public class elasticDatabase
    {
        public string name { get; set; }
        public string guid { get; set; }
        public int id { get; set; }
        public string edition { get; set; }
        public string service_objective { get; set; }

        public string elastic_pool_name { get; set; }

        /// <summary>
        /// lastAccess, lastLogin and creationDate read as DateTime.MinValue when unset; only
        /// takenDate is nullable and can tell an absent date from a set one.
        /// </summary>
        public DateTime lastAccess  { get; set; }

        public DateTime lastLogin  { get; set; }

        public DateTime creationDate { get; set; }

        public bool toDelete { get; set; }
      
        public bool Deleted { get; set; }

        public int hasSubscription { get; set; }

        public long ProfileCompanyID { get; set; }
        
        public DateTime? takenDate { get; set; }

    }

    /// <summary>
    /// used and remaining are set independently; nothing here derives one from the other.
    /// </summary>
    public class elasticPoolsCapactity
    {
        public string name { get; set; }
        public long used { get; set; }
        public long remaining { get; set; }

    }

    public class GlobalVariable
    {
        /// <summary>
        /// These defaults stay in effect unless a caller or binder sets the property; ApiDomain is read from the
        /// MIBETIX_API_DOMAIN environment variable when it is set.
        /// </summary>
        public string Domain { get; set; } = "app.example";
        public string MainLocalHostDomain { get; set; } = "localhost:5001";
        public string Name { get; set; } = "ObnoRa";
        /// <summary>
        /// ?? replaces only null, so a variable that is set but empty gives an empty ApiDomain
        /// rather than the default.
        /// </summary>
        public string ApiDomain { get; set; } = Environment.GetEnvironmentVariable("MIBETIX_API_DOMAIN") ?? "https://api.app.example/";        
        public string Servername { get; set; } = "dbserver-us.example";
        public string AuthServername { get; set; } = "authserver-us.example";
        public string StorageName { get; set; } = "docsstorageus";
        public string SignalR { get; set; } = "signalr-main.example";
        public string SignalRUSA { get; set; } = "signalr-us.example";
        public string bingKey { get; set; } = "YOUR_BING_MAPS_KEY";
        public string zipTaxKey { get; set; } = "YOUR_ZIPTAX_KEY";
        public string SendGridKey { get; set; } = "YOUR_SENDGRID_API_KEY";
        /// <summary>
        /// From here on the members are public fields, not properties.
        /// </summary>
        public string TenantID = "YOUR_TENANT_ID";
        public string ClientSecret = "YOUR_CLIENT_SECRET";
        public string ClientID = "YOUR_CLIENT_ID";
        public string SubscriptionID = "YOUR_SUBSCRIPTION_ID";
        public string ResourceGroupName = "USServers";
        public string serverName = "dbserver-us";

        /// <summary>
        /// True when the API is reached over https, read from the ApiDomain address.
        /// </summary>
        public static bool IsUsingHttpsProtocol => new GlobalVariable().ApiDomain.StartsWith("https://", StringComparison.OrdinalIgnoreCase);
    }
}
