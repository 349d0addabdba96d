using System;
using System.Collections.Generic;

namespace mibetix.shared.ModelsCore
{
    /// <summary>
    /// One part of a bundle inventory item. Its members come with the code that uses them.
    /// </summary>
    public partial class Stock_Bundle
    {
        // Used by the inventory bundle page (016): the row's id, the bundle it belongs to, its place in the list,
        // the price before an override, the image shown, and change notice for the list.
        public Int64 StockBundleID { get; set; }
        public Nullable<Guid> BundleID { get; set; }
        public int itemIndex { get; set; }
        public Nullable<decimal> OriginalPrice { get; set; }
        public Nullable<bool> OverriddenPrice { get; set; }
        public string tempImage { get; set; }
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        public void UpdateProp(string propName)
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propName));
        }
        public Int64 TBundleEditId { get; set; }
        public Nullable<long> StockID { get; set; }
        public string Description { get; set; }
        public Nullable<int> UnitOfMeasureID { get; set; }
        public Nullable<decimal> Quantity { get; set; }
        public Nullable<decimal> Price { get; set; }
        public Nullable<decimal> Cost { get; set; }
        public Nullable<decimal> Discount { get; set; }
        public Nullable<decimal> totalPrice { get; set; }
        public Nullable<decimal> totalCost { get; set; }
        public bool isEven { get; set; }
        public Nullable<bool> overrideRender { get; set; }
    }
}
