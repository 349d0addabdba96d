namespace mibetix.shared.ModelsEx
{
    //This is required so that we can be more selective when returing data from the server to front end.
    public class orderComplCanData
    {
        public long a { get; set; }

        public bool isCancelled { get; set; }
    }
}
