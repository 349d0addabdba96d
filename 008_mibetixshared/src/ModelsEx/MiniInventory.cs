/*
 * Holds a stock entry's price and price band together with its warehouse bin items, and can
 * contain child MiniInventory entries, so instances can form a tree. The file also declares two
 * small shapes for drop-down lists: one with text and an ID, and one with stock name, price and
 * description.
 */
using System.Collections.ObjectModel;
using mibetix.shared.ModelsCore;

namespace mibetix.shared.ModelsEx
{
    public class MiniInventory
    {
        /// <summary>
        /// Starts as an empty list, so a new instance never has null bins; the setter replaces the
        /// list outright and can put null in its place.
        /// </summary>
        private List<Warehouse_BinItems> binItems = new List<Warehouse_BinItems>();
        /// <summary>
        /// An ObservableCollection, so a bound UI is notified when entries are added or removed.
        /// </summary>
        private ObservableCollection<MiniInventory> items = new ObservableCollection<MiniInventory>();
        
        public MiniInventory() 
        { 
        }

        public List<Warehouse_BinItems> BinItems
        {
            get { return binItems; }
            set { binItems = value; }
        }

        private decimal _stockPrice;
        public decimal StockPrice
        {
            get { return _stockPrice; }
            set { _stockPrice = value; }
        }
        private string _priceBandName;
        public string PriceBandName
        {
            get { return _priceBandName; }
            set { _priceBandName = value; }
        }
        /// <summary>
        /// Has no setter, but the collection it returns can still be changed by callers; it is
        /// typed as Collection, so the change notifications are visible only to code that casts it
        /// back to ObservableCollection.
        /// </summary>
        public Collection<MiniInventory> Items
        {
            get { return items; }
        }

    }
    public class MiniInventoryForDropDownRef
    {
        public string? Text { get; set; }
        public long ID { get; set; }
    }

    public class MiniInventoryForDropDown
    {
        public long StockID { get; set; }
        public string StockName { get; set; }
        /// <summary>
        /// StockPrice is already formatted text here, unlike the decimal StockPrice on
        /// MiniInventory.
        /// </summary>
        public string StockPrice { get; set; }
        public string StockDescription { get; set; }
    }
}
