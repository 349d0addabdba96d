using mibetix.shared.ModelsCore;


namespace mibetix.shared.ModelsEx
{
    /// <summary>
    /// Invoice line paired with how many units to split off.
    /// </summary>
    public class InvoiceItemExtended
    {
        private int _countToSplit;

        public Invoice_Items? item { get; set; }
        public int countToSplit
        {
            get => _countToSplit;
            set
            {
                // item must be set before this setter runs, since it is dereferenced; the
                // constructor sets it first for that reason.
                if (value > item.Quantity)
                {
                    // Clamps to the line quantity, truncating any fraction. Example: quantity 3.7
                    // and a request of 5 gives 3.
                    _countToSplit = (int)item.Quantity;
                }
                else
                {
                    _countToSplit = value;
                }
            }
        }

        /// <summary>
        /// Assignment order matters: item first, then the count, so the clamp can read it.
        /// </summary>
        public InvoiceItemExtended(int countToSplit, Invoice_Items item)
        {
            this.item = item;
            this.countToSplit = countToSplit;
        }
    }
}
