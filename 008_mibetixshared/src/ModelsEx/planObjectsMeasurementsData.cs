namespace mibetix.shared.ModelsEx
{
    //This is required so that we can be more selective when returing data from the server to front end.
    public class planObjectsMeasurementsData
    {
        public int PageN { get; set; }

        public long docID { get; set; }

        public long? orderID { get; set; }

        public bool? isChange { get; set; }
        public string? gud { get; set; }
    }
}
