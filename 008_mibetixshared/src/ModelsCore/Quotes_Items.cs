/*
 * Models one quote line: its pricing, cost, margin, expense, ordering, shipping and traceability
 * fields, plus navigation links to stock, bins, invoices, orders and the parent quote. Wrapper
 * properties act as edit points for a bound grid. Their setters validate input, keep ItemPrice,
 * ItemCost and ItemMargin consistent, raise change events for dependent columns, and call
 * Quote.UpdateQuoteTotals so the parent refreshes. Margin is a percentage of selling price, (1 −
 * cost/price) × 100, and the same formula is inverted to derive a price from a cost and a margin.
 * Traceable serial and sold state come from the bin's traceable item that matches TraceableItemId.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.Helpers;

namespace mibetix.shared.ModelsCore;

public class Quotes_Items : IAsyncDisposable, IDisposable, INotifyPropertyChanged
{
    public long QuoteItemID { get; set; }

    public long? StockID { get; set; }

    public decimal ItemPrice { get; set; }

    public bool PriceOverride { get; set; }

    public decimal Quantity { get; set; }

    public long QuoteID { get; set; }

    public string Description { get; set; }

    public long? NewAssetPartID { get; set; }

    public long? ReplacedAssetPartID { get; set; }

    public int? TaxCodesID { get; set; }

    public long? BinID { get; set; }

    public bool? IsExpensesItem { get; set; }

    public bool? IsPaid { get; set; }

    public DateTime? DateExpensePaid { get; set; }

    public string ExpensePaymentRef { get; set; }

    public int? SupplierID { get; set; }

    public decimal? ItemCost { get; set; }

    public decimal? ItemMargin { get; set; }

    public decimal? LabourCost { get; set; }

    public decimal? LabourMargin { get; set; }

    public decimal? LabourSellingPrice { get; set; }

    public bool? NonChargeable { get; set; }

    public bool? IsLabourItem { get; set; }

    public bool? Consolidated { get; set; }

    public long? OrderItemID { get; set; }

    public string UnitOfMeasureString { get; set; }

    public int? ItemIndex { get; set; }

    public long? ActivitiesItemID { get; set; }

    public string TQuoteItemsEditId { get; set; }

    public decimal? OriginalItemPrice { get; set; }

    public long? TraceableItemId { get; set; }

    public string Barcode { get; set; }

    public string SerialNumber { get; set; }

    public bool? AutoConvertToAsset { get; set; }

    public int? ItemType { get; set; }

    public DateTime? UpdatedDate { get; set; }

    public bool? PostedToERP { get; set; }

    public string ERPRef { get; set; }

    public Guid? ERPRef2 { get; set; }

    public bool? OnOrder { get; set; }

    public bool? GoodsFullyReceived { get; set; }

    public long? PO_ID { get; set; }

    public long? JobAssetID { get; set; }

    public bool? Shipped { get; set; }

    public long? InvoiceItemID { get; set; }

    public int? UnitOfMeasureID { get; set; }

    public Guid? BundleGroup { get; set; }

    public bool? BundleParent { get; set; }

    public Guid? TraceGroup { get; set; }

    public bool? TraceParent { get; set; }

    public bool? AutoConvertToAssetPart { get; set; }

    public bool? IsQuoteRequest { get; set; }

    public decimal? perItemCost { get; set; }

    /// <summary>
    /// Returns false when no bin is loaded or no traceable item in the bin matches TraceableItemId;
    /// otherwise returns that item's picked flag.
    /// </summary>
    public bool? IsTraceableItemSold
    {
        get
        {
            if (this.Bin == null)
                return false;

            var tracebleitem = this.Bin.Warehouse_Bin_TraceableItems.FirstOrDefault(x => x.WhBinTraceableItemId == this.TraceableItemId);
            if (tracebleitem == null)
                return false;

            return tracebleitem.IsPicked;
        }
    }
    /// <summary>
    /// Reading prefers the matching traceable item's serial and falls back to this line's
    /// SerialNumber, but gives an empty string when no bin is loaded. Writing updates both the
    /// traceable item and this line, and does nothing at all when no bin is loaded.
    /// </summary>
    public string TraceableItemSerialNumber
    {
        get
        {
            if (this.Bin == null)
                return "";

            var tracebleitem = this.Bin.Warehouse_Bin_TraceableItems.FirstOrDefault(x => x.WhBinTraceableItemId == this.TraceableItemId);
            if (tracebleitem == null)
                return this.SerialNumber;

            return tracebleitem.SerialNumber;
        }
        set
        {
            if (this.Bin != null)
            {
                var tracebleitem = this.Bin.Warehouse_Bin_TraceableItems.FirstOrDefault(x => x.WhBinTraceableItemId == this.TraceableItemId);
                if (tracebleitem != null)
                {
                    tracebleitem.SerialNumber = value;
                }
                this.SerialNumber = value;
            }
        }
    }

    public virtual ICollection<Change_Order_Items> Change_Order_Items { get; set; } = new List<Change_Order_Items>();

    public virtual Activities_Items ActivitiesItem { get; set; }

    public virtual Warehouse_BinItems Bin { get; set; }

    public virtual Invoice_Items InvoiceItem { get; set; }

    public virtual ICollection<Invoice_Items> Invoice_Items { get; set; } = new List<Invoice_Items>();

    public virtual Activities_Items_Assets JobAsset { get; set; }

    public virtual Assets_Parts NewAssetPart { get; set; }

    public virtual ICollection<Orders_Items> Orders_Items { get; set; } = new List<Orders_Items>();

    public virtual PurchaseOrders PO { get; set; }

    public virtual ICollection<PurchaseOrders_Items> PurchaseOrders_Items { get; set; } = new List<PurchaseOrders_Items>();

    public virtual Quotes Quote { get; set; }

    public virtual Assets_Parts ReplacedAssetPart { get; set; }

    public virtual Stock Stock { get; set; }

    public virtual Customers Supplier { get; set; }

    public virtual TaxCodes TaxCodes { get; set; }

    public virtual UnitOfMeasure UnitOfMeasure { get; set; }

    public string tempImage { get; set; }


    public async ValueTask DisposeAsync()
    {
    }
    public async void Dispose()
    {
    }

    public event PropertyChangedEventHandler PropertyChanged;
    protected virtual void OnPropertyChanged(string propertyName)
    {
        PropertyChangedEventHandler handler = PropertyChanged;
        if (handler != null)
            handler(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// Lets outside code raise a change notice for any property name on this line.
    /// </summary>
    public void UpdateProp(string propName)
    {
        this.OnPropertyChanged(propName);
    }

    /// <summary>
    /// The billed amount is the linked invoice item's price times this line's quantity; null means
    /// the line has not been invoiced.
    /// </summary>
    public decimal? TotalBilled
    {
        get
        {
            if (this.InvoiceItem != null)
            {
                return this.InvoiceItem.ItemPrice * this.Quantity;
            }
            return null;
        }
    }
    /// <summary>
    /// Selling total minus billed total: 4 × 25 = 100 less 4 × 20 = 80 billed leaves 20. The result
    /// is null when the line has not been invoiced.
    /// </summary>
    public decimal? TotalRemaining
    {
        get
        {
            decimal itemtotalproritised = this.SellingTotal;
            var billed = this.TotalBilled;

            if (billed == null)
            {
                return null;
            }

            return itemtotalproritised - billed.Value;
        }
    }
    /// <summary>
    /// Sets cost and price, then derives margin only when a cost is given; a zero price gives
    /// margin 0 so there is no division. Cost 60 at price 80 gives (1 − 0.75) × 100 = 25. A null
    /// cost leaves the previous ItemMargin in place.
    /// </summary>
    internal void setPriceAndMargin(decimal? cost, decimal sellingPrice)
    {

        this.ItemCost = cost;
        this.ItemPrice = sellingPrice;

        if (cost != null)
        {
            if (this.ItemPrice == 0)
            {
                this.ItemMargin = 0;
            }
            else
            {
                this.ItemMargin = (1 - (this.ItemCost.Value / this.ItemPrice)) * 100;
            }
        }

        this.OnPropertyChanged(nameof(ItemMargin2));
        this.OnPropertyChanged(nameof(ItemCost2));
        this.OnPropertyChanged("ItemPrice2");
    }

    /// <summary>
    /// Stores all three values as given, then fills in whichever is missing. No cost but a margin
    /// becomes margin 100 with cost 0. A cost but no margin derives the margin as in the
    /// two-argument overload. When both or neither are given, they are kept unchanged.
    /// </summary>
    internal void setPriceAndMargin(decimal? cost, decimal sellingPrice, decimal? margin)
    {
        var MaxMarginVal = 100;
        this.ItemCost = cost;
        this.ItemPrice = sellingPrice;
        this.ItemMargin = margin;

        if (cost == null && margin != null)
        {
            this.ItemMargin = MaxMarginVal;
            this.ItemCost = 0;
        }
        else if (cost != null && margin == null)
        {
            if (this.ItemPrice == 0)
            {
                this.ItemMargin = 0;
            }
            else
            {
                this.ItemMargin = (1 - (this.ItemCost.Value / this.ItemPrice)) * 100;
            }
        }

        this.OnPropertyChanged(nameof(ItemMargin2));
        this.OnPropertyChanged(nameof(ItemCost2));
        this.OnPropertyChanged("ItemPrice2");
    }

    /// <summary>
    /// Reads as zero while the line is on order and GoodsFullyReceived is null or false; otherwise
    /// reads as ItemCost. The setter writes ItemCost, raises SellingTotal and CostTotal, refreshes
    /// the quote totals and asks the activity item to update its job markup.
    /// </summary>
    public decimal? CostForCalculation
    {
        get
        {
            if (this.OnOrder != null)
            {
                if (this.OnOrder.Value)
                {
                    if (this.GoodsFullyReceived == null || this.GoodsFullyReceived.Value == false)
                    {
                        return 0;
                    }
                }
            }

            return ItemCost;
        }
        set
        {
            ItemCost = value;

            OnPropertyChanged(nameof(SellingTotal));
            OnPropertyChanged(nameof(CostTotal));
            if (this.Quote != null)
            {
                this.Quote.UpdateQuoteTotals();
            }

            var compIDBytes = new byte[500];
            if (AppContext3.isBlazor)
            {
                AppContext3.Current.TryGetValue("CompanyID", out compIDBytes);
            }
            else
            {
                AppContext2.Current.Session.TryGetValue("CompanyID", out compIDBytes);
            }
            long iCompanyID = Convert.ToInt64(Encoding.UTF8.GetString(compIDBytes));

            if (this.ActivitiesItem != null)
            {
                this.ActivitiesItem.UpdateJobMarkup();
            }
        }
    }
    public decimal? ItemCost2
    {
        get
        {
            return this.ItemCost;
        }
        // A cost change reprices the line to keep the stored margin, capped at 100, using price =
        // cost / ((100 − m) / 100); cost 60 at margin 25 gives 80. At exactly 100 the price
        // becomes twice the cost, because the divisor would be zero. Without a margin, or with a
        // null cost, only ItemCost changes.
        set
        {
            this.ItemCost = value;

            if (this.ItemMargin != null && this.ItemCost != null)
            {
                var m = this.ItemMargin.Value > 100 ? 100 : this.ItemMargin.Value;
                if (m == 100)
                {
                    this.ItemPrice = this.ItemCost.Value * 2; //should never divide by 0
                }
                else
                {
                    this.ItemPrice = this.ItemCost.Value / ((100 - m) / 100); //should never divide by 0   
                }
            }

            this.OnPropertyChanged(nameof(ItemMargin2));
            this.OnPropertyChanged(nameof(ItemCost2));
            this.OnPropertyChanged("ItemPrice2");
        }
    }
    /// <summary>
    /// A null cost shows 100 and a zero price shows 0. A missing stored margin is computed from
    /// cost and price; otherwise the stored margin is returned.
    /// </summary>
    public decimal ItemMargin2
    {
        get
        {
            if (this.ItemCost == null)
                return 100;


            var p = this.ItemPrice;
            if (p == 0)
                return 0;

            if (this.ItemMargin == null)
            {
                return (1 - (this.ItemCost.Value / this.ItemPrice)) * 100;
            }

            return this.ItemMargin.Value;
        }
        // Ignored when there is no cost. Otherwise the margin is capped at 100, the price is
        // recomputed with the same formula as ItemCost2, and the capped margin is stored, so 150
        // is saved as 100.
        set
        {
            if (this.ItemCost2 == null)
                return;

            var m = value > 100 ? 100 : value;
            if (m == 100)
            {
                this.ItemPrice = this.ItemCost2.Value * 2; //should never divide by 0
            }
            else
            {
                this.ItemPrice = this.ItemCost2.Value / ((100 - m) / 100); //should never divide by 0   
            }
            this.ItemMargin = m;
            this.OnPropertyChanged("ItemPrice2");
            this.OnPropertyChanged(nameof(ItemMargin2));
        }
    }
    public string NotCalculatedExpressinColumnText
    {
        get
        {
            return "N/A";
        }
    }
    /// <summary>
    /// Stamps DateExpensePaid with the current time when the flag changes to true and clears it on
    /// any other change. Setting the same value leaves the date alone but still raises the notice.
    /// </summary>
    public bool? IsPaid2
    {
        get
        {
            return this.IsPaid;
        }
        set
        {
            if (this.IsPaid != value)
            {
                this.IsPaid = value;

                if (this.IsPaid == true)
                {
                    this.DateExpensePaid = DateTimeProvider.Now;
                }
                else
                {
                    this.DateExpensePaid = null;
                }
            }
            this.OnPropertyChanged(nameof(IsPaid2));
        }
    }
    public decimal Quantity2
    {
        get
        {
            return this.Quantity;
        }
        set
        {
            // Zero and negative quantities are ignored, as is any change once the line is linked
            // to an order item.
            if (value <= 0)
                return;

            if (this.OrderItemID != null)
                return;

            decimal quant = value;
            this.Quantity = quant;
            this.OnPropertyChanged(nameof(Quantity2));
            this.OnPropertyChanged(nameof(SellingTotal));
            this.OnPropertyChanged(nameof(CostTotal));
            if (this.Quote != null)
            {
                this.Quote.UpdateQuoteTotals();
            }
        }
    }

    public decimal SellingTotal
    {
        get
        {
            return this.Quantity * this.ItemPrice;
        }
    }

    /// <summary>
    /// Lines without a stock id use their stored ItemCost × quantity. Stock lines, or lines with no
    /// ItemCost, use CostForCalculation, so an on-order stock line not yet received costs 0. With
    /// no cost at all the result is 0, not null.
    /// </summary>
    public decimal? CostTotal
    {
        get
        {
            if (this.StockID == null)
            {
                if (this.ItemCost != null)
                {
                    return this.Quantity * this.ItemCost.Value;
                }
            }

            if (this.CostForCalculation != null)
            {
                return (this.Quantity) * this.CostForCalculation.Value;
            }

            return 0;
        }
    }
    public decimal ItemPriceForTotal
    {
        get
        {
            return this.ItemPrice;
        }
        // Negative prices are ignored. When the price actually changes and both a margin and a
        // cost exist, the margin is recomputed (0 for a zero price); cost 60 at a new price of 120
        // gives margin 50.
        set
        {
            if (value < 0)
                return;

            bool priceChanged = this.ItemPrice != value;
            this.ItemPrice = value;
            if (priceChanged && this.ItemMargin != null && this.ItemCost != null)
            {
                this.ItemMargin = value == 0 ? 0 : (1 - (this.ItemCost.Value / value)) * 100;
                this.OnPropertyChanged(nameof(ItemMargin2));
            }

            this.OnPropertyChanged(nameof(ItemPriceForTotal));
            this.OnPropertyChanged(nameof(SellingTotal));

            if (this.Quote != null)
            {
                this.Quote.UpdateQuoteTotals();
            }
        }
    }
    public decimal? OriginalItemPriceWithVerif
    {
        get
        {
            return OriginalItemPrice;
        }
        // Negative values are dropped silently; null compares as not below zero, so it is stored.
        set
        {
            if (value < 0)
                return;

            OriginalItemPrice = value;
        }
    }
    /// <summary>
    /// Falls back to the stock record's barcode when the line's own barcode is null or empty, and
    /// to an empty string when no stock is loaded.
    /// </summary>
    public string Barcode2
    {
        get
        {
            if (string.IsNullOrEmpty(this.Barcode))
            {
                if (this.Stock == null)
                    return "";

                return this.Stock.Barcode;
            }
            return this.Barcode;
        }
    }
    /// <summary>
    /// Reads null as false. Setting the value stores it and asks the linked activity item to
    /// refresh its shipped state.
    /// </summary>
    public bool Shipped2
    {
        get
        {
            if (this.Shipped == true)
            {
                return true;
            }
            return false;
        }
        set
        {
            this.Shipped = value;

            if (this.ActivitiesItem != null)
            {
                this.ActivitiesItem.RefreshShippedState();
            }
        }
    }
}
