/*
 * Links one change order to one nominal code by their long IDs and stores a decimal Total, with
 * navigation properties to both.
 */
using mibetix.shared.ModelsCore;

namespace mibetix.shared.ModelsCore
{
    public class ChangeOrders_Nominals
    {
        public long ChangeOrdersNominalID { get; set; }
        public long ChangeID { get; set; }
        public long NominalCodeID { get; set; }
        public decimal Total { get; set; }

        public virtual Change_Orders Change { get; set; }
        public virtual NominalCodes NominalCode { get; set; }
    }

}
