using System.Linq;

namespace mibetix.shared.ModelsEx
{
    //This is required so that we can be more selective when returing data from the server to front end.
    public class renameFieldsDataRet
    {
        public string typeName { get; set; }

        public bool value { get; set; }
        public bool isUpdated { get; set; }
    }
}
