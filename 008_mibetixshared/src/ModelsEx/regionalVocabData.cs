using System.Collections.Generic;
using System.Linq;

namespace mibetix.shared.ModelsEx
{
    //This is required so that we can be more selective when returing data from the server to front end.
    public class regionalVocabData 
    {
        public string value { get; set; }
        public List<ModelsAuthCore.RegionalVocab> regionalV { get; set; }
    }
}
