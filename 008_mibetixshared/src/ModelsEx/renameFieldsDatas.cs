using System.Collections.Generic;
using System.Linq;

namespace mibetix.shared.ModelsEx
{
    //This is required so that we can be more selective when returing data from the server to front end.
    public class renameFieldsDatas
    {
        public string value { get; set; }
        public string typeName { get; set; }

        public List<ModelsAuthCore.RegionalVocab> regionalVocab { get; set; }
        public List<ModelsCore.RenameField> renameFields { get; set; }

        public List<string> fieldName { get; set; }

        public string typeOverride { get; set; }
    }
}
