namespace mibetix.shared.ModelsEx
{
    //This is required so that we can be more selective when returing data from the server to front end.
    public class planThumb
    {
        public int pageN { get; set; }

        public long docID { get; set; }
    }
}
