namespace mibetix.shared.ModelsEx
{
    //This is required so that we can be more selective when returing data from the server to front end.
    public class saveOrderPlanObjectsData
    {
        public string data { get; set; }

        public long docID { get; set; }

        public int PageN { get; set; }

        public float quan { get; set; }
        public long? orderItemID { get; set; }
    }
}
