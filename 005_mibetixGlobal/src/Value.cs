namespace mibetix.Global
{
    /// <summary>
    /// One elastic pool, as the pool listing (Rootobject) returns it.
    /// </summary>
    public class Value
    {
        public string id { get; set; }
        public string name { get; set; }
        public string type { get; set; }
        public string location { get; set; }
        public string kind { get; set; }
        public elasticSku sku { get; set; }
        public Tags tags { get; set; }
        public Properties properties { get; set; }
    }
}
