using System.Collections.Generic;
using System.Linq;

namespace mibetix.shared.ModelsEx
{
    //This is required so that we can be more selective when returing data from the server to front end.
    public class renameFieldsData
    {
        public bool value { get; set; }
        public string typeName { get; set; }

        public List<ModelsCore.RenameField> renameFields { get; set; }

        public List<string> fieldName { get; set; }

        public string typeOverride { get; set; }
    }
}
