using System;
using System.Collections.Generic;

namespace mibetix.shared.ModelsCore
{
    public partial class Assets
    {
        public string Name { get; set; }
        public string SerialNumber { get; set; }
        public Guid AssetID { get; set; }
        public virtual Customers_Addresses CustomerAddress { get; set; }
        public virtual Customers BelongsToCrefNavigation { get; set; }
        public virtual Customers CurrentClientCrefNavigation { get; set; }
        public virtual Customers OriginatorCrefNavigation { get; set; }
        public Nullable<bool> Active { get; set; }
        public Nullable<DateTime> LastUpdatedDate { get; set; }
        public string BelongsToYourID { get; set; }
        public Nullable<int> BelongsToCref { get; set; }
        public string CurrentClientYourID { get; set; }
        public Nullable<int> CurrentClientCref { get; set; }
    }
}
