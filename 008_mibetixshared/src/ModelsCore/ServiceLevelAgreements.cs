using System;
using System.Collections.Generic;

namespace mibetix.shared.ModelsCore
{
    /// <summary>
    /// A service level agreement record, one of the entities documents and images are attached to. Its members come with
    /// the code that uses them.
    /// </summary>
    public partial class ServiceLevelAgreements
    {
        public Int64 SLAId { get; set; }
    }
}
