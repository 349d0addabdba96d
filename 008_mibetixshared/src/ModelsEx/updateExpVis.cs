using System.Collections.Generic;
using System.Linq;
using mibetix.Global;
using mibetix.shared.ModelsAuthCore;

namespace mibetix.shared.ModelsEx
{
    //This is required so that we can be more selective when returing data from the server to front end.
    public class updateExpVis
    {
        public string layoutID { get; set; }

        public string tabName { get; set; }

        public bool isAlwaysVisible { get; set; }

        public List<Companies_LayoutInfo> CLI { get; set; }

        /// <summary>
        /// Nullable, so null leaves the view permission unspecified.
        /// </summary>
        public bool? viewPermission { get; set; }
    }
}
