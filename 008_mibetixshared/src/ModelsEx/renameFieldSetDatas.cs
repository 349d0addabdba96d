using System.Collections.Generic;
using System.Linq;

namespace mibetix.shared.ModelsEx
{
    //This is required so that we can be more selective when returing data from the server to front end.
    public class renameFieldSetDatas
    {
        public string value { get; set; }
        public string typeName { get; set; }

        public List<ModelsAuthCore.RegionalVocab> regionalVocab { get; set; }
        public List<ModelsCore.RenameField> renameFields { get; set; }

        public string fieldName { get; set; }
        public bool checkBoxValue { get; set; }
        public string overrideName { get; set; }
    }
}
