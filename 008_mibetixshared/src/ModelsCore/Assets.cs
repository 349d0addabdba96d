using System;
using System.Collections.Generic;

namespace mibetix.shared.ModelsCore
{
    public partial class Assets
    {
        public string Name { get; set; }
        public string SerialNumber { get; set; }
    }
}
