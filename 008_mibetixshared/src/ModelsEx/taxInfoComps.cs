using System.Linq;

namespace mibetix.shared.ModelsEx
{
    //This is required so that we can be more selective when returing data from the server to front end.
    public class taxInfoComps
    {
        public string taxInfo { get; set; }

        public string state { get; set; }
    }
}
