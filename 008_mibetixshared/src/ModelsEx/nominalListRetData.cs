namespace mibetix.shared.ModelsEx
{
    //This is required so that we can be more selective when returing data from the server to front end.
    public class nominalListRetData
    {
        public bool value { get; set; }

        public string data { get; set; }
    }
}
