/*
 * One editable line of a credit-note draft. The setter only accepts a quantity above zero and no
 * greater than the recorded original quantity.
 */
using System.ComponentModel;
using mibetix.shared.ModelsCore;

namespace mibetix.shared.ModelsEx
{
    public class CreditNoteItemTemp
    {
        /// <summary>
        /// Public field, so callers set the upper bound directly. While it stays at 0, every
        /// Quantity assignment is rejected.
        /// </summary>
        public decimal _originalQuantity;
        public decimal _quantity;

        public Invoice_Items ParentInvoiceItem { get; set; }
        public string StockCode { get; set; }
        public string Description { get; set; }
        public decimal Quantity
        {
            get => _quantity;
            set
            {
                // Out-of-range values are dropped silently and the old value is kept. With an
                // original quantity of 5, setting 6 or 0 leaves the quantity unchanged, while
                // setting 3 stores 3.
                if (value > 0 && value <= _originalQuantity)
                {
                    _quantity = value;
                }
            }
        }

        public Warehouses Warehouse { get; set; }
        public WarehouseBins WarehouseBin { get; set; }
    }


}
