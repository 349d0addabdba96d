/*
 * Models one purchase-order line during receipt: description, remaining and received quantities,
 * stock and warehouse choices, and a list of per-unit traceable entries. Setting ReceivedTraceable
 * on a line with a StockID grows or shrinks that list to the new whole-number count. It also
 * updates the running average traceable cost on the shared Stock record as each unit is added or
 * dropped. OriginalItem, with its Stock, must be set before that happens. Choosing a warehouse
 * resets the selected warehouse bin to that warehouse's first bin.
 */
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

using mibetix.shared.ModelsCore;

namespace mibetix.shared.ModelsEx
{
    public class TempGRNItem : INotifyPropertyChanged, IDisposable, IAsyncDisposable
    {
        private ObservableCollection<TempTraceableItem> tempTraceableItems = new ObservableCollection<TempTraceableItem>();
        private string description;
        private decimal remaining;
        /// <summary>
        /// Backing field for both Received and ReceivedTraceable. Both setters truncate before
        /// storing, so it holds a whole number.
        /// </summary>
        private decimal received;
        private string details;
        private long stockID;
        private Warehouses selectedWarehouse;

        public async ValueTask DisposeAsync()
        {
        }

        public async void Dispose()
        {
        }

        public TempGRNItem()
        {

        }
        public event PropertyChangedEventHandler? PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        public string Description
        {
            get
            { return description; }
            set
            {
                description = value;
                OnPropertyChanged(nameof(Description));
            }
        }
        public decimal Remaining
        {
            get
            { return remaining; }
            set
            {
                remaining = value;
                OnPropertyChanged(nameof(Remaining));
            }
        }
        public decimal ReceivedTraceable
        {
            get
            { return received; }
            set
            {

                // Values above Remaining are dropped: the field keeps its old value and no event
                // is raised. Example: with Remaining 5, setting 6 changes nothing.
                if (value <= this.Remaining)
                {
                    // The cast truncates toward zero, so 2.7 is stored as 2, and the loop and
                    // Take below use that stored count.
                    received = (int)value;
                    // Lines with StockID 0 only store the count; no traceable entries are made and
                    // no cost is touched.
                    if (this.StockID != 0)
                    {
                        if (this.TempTraceableItems.Count < received)
                        {
                            // Example: 2 entries and a new count of 5 give a diff of 3, so three
                            // entries are added.
                            var diff = received - this.TempTraceableItems.Count;
                            for (decimal i = 0; i < diff; i++)
                            {

                                var prices = OriginalItem.Stock;

                                // A missing average is treated as zero and written back to the
                                // Stock record before use.
                                if (!prices.AverageTraceableCost.HasValue)
                                    prices.AverageTraceableCost = 0;

                                // Running average with the new unit folded in; this mutates the
                                // shared Stock object once per added item. The count is the stock
                                // plus the units this line has folded in already.
                                var totalCost = (prices.CountStockInWarehouses + TempTraceableItems.Count) * prices.AverageTraceableCost.Value;
                                // Example: 4 in stock at 10.00 plus one at 15.00 gives (40 + 15) /
                                // 5 = 11.00; a second one gives (55 + 15) / 6 = 11.67.
                                prices.AverageTraceableCost = (totalCost + OriginalItem.ItemPrice) / (prices.CountStockInWarehouses + TempTraceableItems.Count + 1);

                                decimal? itemPrice = 0;
                                // The selling price comes from the Stock_Prices row whose id
                                // equals DefaultStockPriceID. With no default id or no matching
                                // row, the unit gets price 0.
                                var defaultPrice = prices.Stock_Prices.FirstOrDefault(sp => prices.DefaultStockPriceID.HasValue
                                                                && sp.StockPriceID == prices.DefaultStockPriceID.Value);
                                if (defaultPrice != null)
                                {

                                    itemPrice = defaultPrice.GetSellingPrice(prices);

                                }
                                else
                                    itemPrice = 0;

                                // One entry per unit: quantity 1, the line's ItemPrice as cost,
                                // this line's warehouse, bin and warehouse bin, and a fresh GUID
                                // as serial number.
                                var newItem = new TempTraceableItem
                                {
                                    Quantity = 1M,
                                    Cost = OriginalItem.ItemPrice,
                                    Price = itemPrice.Value,
                                    Barcode = OriginalItem.Stock.Barcode,
                                    SelectedWarehouse = this.SelectedWarehouse,
                                    SelectedBin = this.SelectedBin,
                                    SelectedWarehouseBin = this.SelectedWarehouseBin,
                                    SerialNumber = Guid.NewGuid().ToString()
                                };
                                // Adding inside the loop makes Count grow by one each pass, which
                                // the average formula above depends on.
                                TempTraceableItems.Add(newItem);




                            }
                        }
                        else
                        {
                            // The first entries are kept in order; those beyond the new count are
                            // dropped, edits included.
                            var tempBuffer = new List<TempTraceableItem>(TempTraceableItems.Take(Convert.ToInt32(received)));
                            // Each dropped unit's cost is taken back out of the average it was
                            // folded into; with no units left the average stays as it is.
                            for (int n = TempTraceableItems.Count; n > tempBuffer.Count; n--)
                            {
                                var prices = OriginalItem.Stock;
                                // Example: 4 in stock and two entries at 15.00 leave an average of
                                // 70 / 6. Dropping the second entry (n = 2) gives (70 − 15) / 5 =
                                // 11.00, and then dropping the first (n = 1) gives (55 − 15) / 4 =
                                // 10.00.
                                if (prices.CountStockInWarehouses + n - 1 != 0)
                                    prices.AverageTraceableCost = ((prices.CountStockInWarehouses + n) * prices.AverageTraceableCost - OriginalItem.ItemPrice) / (prices.CountStockInWarehouses + n - 1);
                            }
                            // Clear raises a Reset and each re-add raises an Add on the observable
                            // collection, rather than one removal per dropped entry.
                            TempTraceableItems.Clear();
                            foreach (var item in tempBuffer)
                                TempTraceableItems.Add(item);
                        }

                    }

                    // Only ReceivedTraceable is announced; views bound to Received are not told,
                    // though it reads the same field.
                    OnPropertyChanged(nameof(ReceivedTraceable));
                }
            }
        }
        public decimal Received
        {
            get
            { return received; }
            set
            {
                // Same Remaining guard and truncation as ReceivedTraceable, but no entries or
                // costs change. Example: with Remaining 4, setting 3.9 stores 3.
                if (value <= this.Remaining)
                {
                    received = (int)value;

                    OnPropertyChanged(nameof(Received));
                }

            }
        }
        public string Details
        {
            get
            { return details; }
            set
            {
                details = value;
                OnPropertyChanged(nameof(Details));
            }
        }
        public long StockID
        {
            get
            { return stockID; }
            set
            {
                stockID = value;
                OnPropertyChanged(nameof(StockID));
            }
        }
        /// <summary>
        /// Source of the unit cost (ItemPrice) and of the Stock record whose average and prices
        /// ReceivedTraceable reads and writes.
        /// </summary>
        public PurchaseOrders_Items OriginalItem { get; set; }
        public Warehouse_BinItems SelectedBin { get; set; }
        public WarehouseBins SelectedWarehouseBin { get; set; }
        public ICollection<WarehouseBins> AllWarehouse_Bins
        {
            get
            {
                // Null until a warehouse is chosen; the null-conditional in SelectedWarehouse's
                // setter then leaves the warehouse bin null.
                if (SelectedWarehouse != null)
                    return SelectedWarehouse.WarehouseBins;
                else
                    return null;
            }

        }
        public Warehouses SelectedWarehouse
        {

            get
            { return selectedWarehouse; }
            set
            {
                // The field is set first so that AllWarehouse_Bins reads the new warehouse's bins
                // before the first one is picked.
                selectedWarehouse = value;
                OnPropertyChanged(nameof(AllWarehouse_Bins));
                SelectedWarehouseBin = AllWarehouse_Bins?.FirstOrDefault();
                OnPropertyChanged(nameof(SelectedWarehouseBin));
            }
        }

        public ObservableCollection<Warehouses> RefreshAssignedWarehouses(Warehouses newWarehouse = null)
        {
            return new ObservableCollection<Warehouses>();

        }
        public ObservableCollection<Warehouses> AllWarehouses
        {
            get
            { return RefreshAssignedWarehouses(); }

        }

        public ObservableCollection<TempTraceableItem> TempTraceableItems { get => tempTraceableItems; }

    }
}
