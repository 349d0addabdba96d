namespace mibetix.Global
{
    /// <summary>
    /// One database of an elastic pool, as the pool's database listing returns it.
    /// </summary>
    public class elasticValue
    {
        public string id { get; set; }
        public string name { get; set; }
        public string type { get; set; }
        public string location { get; set; }
        public string kind { get; set; }
        public elasticSku sku { get; set; }
        public elasticCurrentsku currentSku { get; set; }
    }
}
