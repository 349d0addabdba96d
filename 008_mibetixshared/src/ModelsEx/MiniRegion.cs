namespace mibetix.shared.ModelsEx
{
    //This is required so that we can be more selective when returing data from the server to front end.
    public class MiniRegion
    {
        public int RegionID { get; set; }

        public string Name { get; set; }
    }
}
