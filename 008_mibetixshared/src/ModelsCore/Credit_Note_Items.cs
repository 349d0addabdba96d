using System;
using System.Collections.Generic;

namespace mibetix.shared.ModelsCore
{
    /// <summary>
    /// One line of a credit note.
    /// </summary>
    public partial class Credit_Note_Items
    {
        public decimal ItemPrice { get; set; }
        public decimal Quantity { get; set; }
        public Nullable<int> TaxCodesID { get; set; }
        public Nullable<int> ItemIndex { get; set; }
        public Nullable<Int64> NominalCodeID { get; set; }

        /// <summary>
        /// Quantity times price, before tax.
        /// </summary>
        public decimal Net
        {
            get { return this.Quantity * this.ItemPrice; }
        }

        /// <summary>
        /// Tax for the line at the tax code's percentage; 0 without a tax code or percentage.
        /// </summary>
        public decimal VAT
        {
            get
            {
                if (!this.TaxCodesID.HasValue || this.TaxCodes == null)
                {
                    return 0;
                }
                return this.Quantity * this.ItemPrice * ((this.TaxCodes.value ?? 0) / 100);
            }
        }

        public virtual Stock Stock { get; set; }
        public virtual TaxCodes TaxCodes { get; set; }
    }
}
