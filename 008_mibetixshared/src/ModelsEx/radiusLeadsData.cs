using System.Linq;

namespace mibetix.shared.ModelsEx
{
    //This is required so that we can be more selective when returing data from the server to front end.
    public class radiusLeadsData
    {
        public double latitude { get; set; }

        public double longitude { get; set; }

        public int?[] groupcatIDS { get; set; }
    }
}
