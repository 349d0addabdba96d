using mibetix.shared.ModelsAuthCore;

namespace mibetix.shared.ModelsEx
{
    //This is required so that we can be more selective when returing data from the server to front end.
    public class setLayoutData
    {
        public string layoutID { get; set; }

        public bool isVisible { get; set; }

        public Companies_LayoutInfo CLI { get; set; }
    }
}
