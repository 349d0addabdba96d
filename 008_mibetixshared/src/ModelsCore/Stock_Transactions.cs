using System;
using System.Collections.Generic;

namespace mibetix.shared.ModelsCore
{
    /// <summary>
    /// A movement of stock into or out of a warehouse bin. Its members come with the code that uses them.
    /// </summary>
    public partial class Stock_Transactions
    {
        // Used by the traceable stock transfer page (016): the bins moved from and to, and the movement's name.
        public Nullable<long> FromBinID { get; set; }
        public virtual WarehouseBins FromBin { get; set; }
        public Nullable<long> ToBinID { get; set; }
        public virtual WarehouseBins ToBin { get; set; }
        public string TransactionTypeName { get; set; }
    }
}
