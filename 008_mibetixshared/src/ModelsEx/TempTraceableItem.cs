/*
 * Holds the editable state of one traceable item: serial number, barcode, cost, price, quantity
 * and the chosen warehouse and bin. Cost and Price clamp any value at or below zero to zero, while
 * Quantity stores whatever it is given. Choosing a SelectedWarehouse republishes its bin list and
 * moves SelectedWarehouseBin to that warehouse's first bin, raising change events for both.
 */
using System.ComponentModel;
using System.Threading.Tasks;
using mibetix.shared.ModelsCore;

namespace mibetix.shared.ModelsEx
{
    public class TempTraceableItem : INotifyPropertyChanged, IDisposable, IAsyncDisposable
    {
        public async ValueTask DisposeAsync()
        {
        }

        public async void Dispose()
        {
        }

        public int? AssetTypeID { get; set; }
        public int? AssetSubTypeID { get; set; }
        private decimal _price = decimal.Zero;
        private decimal _cost = decimal.Zero;
        private string _barcode;
        private string _serialNumber;
        public string SerialNumber
        {
            get => _serialNumber;
            set
            {
                _serialNumber = value;
                OnPropertyChanged(nameof(SerialNumber));
            }
        }
        public string Barcode
        {
            get => _barcode;
            set
            {
                _barcode = value;
                OnPropertyChanged(nameof(Barcode));
            }
        }

        public decimal Cost
        {
            get => _cost;
            set
            {
                // Clamps to zero: -5 becomes 0, 0 stays 0 and 12.50 stays 12.50. The event fires
                // even when the value was clamped.
                _cost = value <= decimal.Zero ? decimal.Zero : value;
                OnPropertyChanged(nameof(Cost));
            }
        }
        public decimal Price
        {
            get => _price; set
            {
                _price = value <= decimal.Zero ? decimal.Zero : value;
                OnPropertyChanged(nameof(Price));
            }
        }
        private decimal _quantity;
        public decimal Quantity
        {
            get => _quantity; set
            {
                _quantity = value;
                OnPropertyChanged(nameof(Quantity));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        public Warehouse_BinItems? SelectedBin { get; set; }
        public WarehouseBins? SelectedWarehouseBin { get; set; }
        public long SelectedWarehouseBinID { get; set; }
        /// <summary>
        /// Computed from SelectedWarehouse on each read and null while no warehouse is chosen. It
        /// has no setter, so the SelectedWarehouse setter raises its change event.
        /// </summary>
        public ICollection<WarehouseBins>? AllWarehouse_Bins
        {
            get
            {
                if (this.SelectedWarehouse != null)
                    return SelectedWarehouse.WarehouseBins;
                return null;
            }
        }
        /// <summary>
        /// The two long IDs are plain auto-properties; setting SelectedWarehouse or
        /// SelectedWarehouseBin does not update them.
        /// </summary>
        public long SelectedWarehouseID { get; set; }
        /// <summary>
        /// Description is a public field, not a property, so it raises no change event.
        /// </summary>
        public string? Description = null;

        private Warehouses? selectedWarehouse;
        public Warehouses? SelectedWarehouse
        {
            get => selectedWarehouse;
            set
            {
                selectedWarehouse = value;
                OnPropertyChanged(nameof(AllWarehouse_Bins));
                // When the new warehouse is null, the previous SelectedWarehouseBin is kept, yet
                // the event below still fires. An empty bin collection makes FirstOrDefault return
                // null.
                if (AllWarehouse_Bins != null)
                    SelectedWarehouseBin = AllWarehouse_Bins.FirstOrDefault();
                OnPropertyChanged(nameof(SelectedWarehouseBin));
            }
        }
    }
}
