/*
 * Pairs an order with a nominal code and a decimal Total, with navigation properties to both rows.
 * The Required attributes supply the message shown for each of the three fields.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace mibetix.shared.ModelsCore
{
    public partial class Orders_Nominals
    {

        public long OrderNominalID { get; set; }

        [Required(ErrorMessage = "Order is required")]
        public long OrderID { get; set; }

        [Required(ErrorMessage = "Nominal is required")]
        public long NominalCodeID { get; set; }

        [Required(ErrorMessage = "Total is required")]
        public decimal Total { get; set; }

        public virtual NominalCodes NominalCode { get; set; }

        public virtual Orders Order { get; set; }
    }
}
