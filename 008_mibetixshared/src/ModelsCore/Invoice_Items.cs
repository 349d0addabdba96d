/*
 * Represents one sales invoice line: a quantity of an item at a price, with an optional tax code,
 * stock, bin, asset, quote item, category and trace or bundle grouping. Computed properties derive
 * net, tax and gross amounts from Quantity, ItemPrice and the rate in TaxCodes.value.
 * SetItemPrice2 and SetQuantity2 write a value, recompute TaxAmount and ask the parent
 * Sales_Invoices to update its totals. Change notification is raised only by explicit
 * OnPropertyChanged calls, never by the auto-properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using mibetix.shared.ModelsAuthCore;

namespace mibetix.shared.ModelsCore
{
    public partial class Invoice_Items : INotifyPropertyChanged, IDisposable, IAsyncDisposable
    {
        public async ValueTask DisposeAsync()
        {

        }
        public async void Dispose()
        {

        }
        public Int64 InvoiceItemID { get; set; }

        public Int64 InvoiceID { get; set; }

        public Nullable<Int64> StockID { get; set; }

        public decimal ItemPrice { get; set; }

        public bool PriceOverride { get; set; }

        public decimal Quantity { get; set; }

        public Nullable<int> TaxCodesID { get; set; }

        public string Description { get; set; }

        public Nullable<Int64> BinID { get; set; }

        public string UnitOfMeasureString { get; set; }

        public Nullable<int> ItemIndex { get; set; }

        public Nullable<Int64> NominalCodeID { get; set; }

        public Nullable<decimal> OriginalItemPrice { get; set; }

        public Nullable<decimal> ItemCost { get; set; }

        public Nullable<Guid> ERPRef { get; set; }

        public string ERPItemNumber { get; set; }

        /// <summary>
        /// A stored value. In this class only UpdateTaxAmount and the private UpdateTotals
        /// recompute it, so it can lag behind a Quantity or ItemPrice that is set directly.
        /// </summary>
        public Nullable<decimal> TaxAmount { get; set; }

        public Nullable<long> TraceableItemId { get; set; }

        public string SerialNumber { get; set; }

        public string Barcode { get; set; }

        public Nullable<bool> InActive { get; set; }

        public Nullable<Guid> AssetID { get; set; }

        public Nullable<Int64> QuoteItemID { get; set; }

        public Nullable<int> SupplierID { get; set; }

        public Nullable<int> UnitOfMeasureID { get; set; }

        public Nullable<bool> PrimeCost { get; set; }

        public Nullable<bool> ProvisionalSum { get; set; }

        public Nullable<bool> IsTask { get; set; }

        public Nullable<bool> AppearOnForm { get; set; }

        public Nullable<Guid> BundleGroup { get; set; }

        public Nullable<Guid> TraceGroup { get; set; }

        public Nullable<bool> TraceParent { get; set; }

        public Nullable<bool> BundleParent { get; set; }

        public Nullable<System.DateTime> UpdatedDate { get; set; }

        public Nullable<bool> IsQuoteRequest { get; set; }

        public Nullable<int> WastagePercentage { get; set; }

        public Nullable<bool> includeTO { get; set; }

        /// <summary>
        /// OriginatingStockID and OriginatingInvoiceID use long, which is the same type as the
        /// Int64 used for the other keys.
        /// </summary>
        public Nullable<long> OriginatingStockID { get; set; }

        public Nullable<long> OriginatingInvoiceID { get; set; }

        public Nullable<decimal> BunItemDiscount { get; set; }

        public Nullable<Int64> OrderCatID { get; set; }

        public Nullable<Int64> InvoiceCatID { get; set; }

        public Nullable<decimal> coverage { get; set; }

        public Nullable<decimal> perItemCost { get; set; }

        /// <summary>
        /// Returns 0 unless TaxCodesID has a value and the TaxCodes navigation is loaded; otherwise
        /// it returns Quantity * ItemPrice * rate / 100. Example: Quantity 2, ItemPrice 50 and
        /// TaxCodes.value 20 give 2 * 50 * 0.2 = 20.
        /// </summary>
        public decimal VAT
        {
            get
            {
                if (!this.TaxCodesID.HasValue || this.TaxCodes == null)
                {
                    return 0;  // No tax applied or tax information is unavailable
                }

                decimal taxPercentage = this.TaxCodes.value ?? 0;  // Convert nullable decimal to decimal, defaulting to 0 if null

                return this.Quantity * this.ItemPrice * (taxPercentage / 100);
            }
        }

        /// <summary>
        /// Uses the same formula as VAT but checks only TaxCodes, not TaxCodesID. So with a loaded
        /// tax code and a null TaxCodesID, this returns the tax while VAT returns 0.
        /// </summary>
        public decimal TaxAmount2
        {
            get
            {
                if (this.TaxCodes != null)
                {
                    if (this.TaxCodes.value.HasValue)
                    {
                        return (this.ItemPrice * this.Quantity) * this.TaxCodes.value.Value / 100;
                    }
                    else
                        return 0;
                }
                else
                    return 0;
            }
        }

        /// <summary>
        /// Net plus tax, or plain net when no tax code or rate is loaded; Gross and TotalPrice
        /// compute the same value. Example: 2 * 50 at rate 20 gives 100 + 20 = 120.
        /// </summary>
        public decimal GrossPrice
        {
            get
            {
                if (this.TaxCodes != null)
                {
                    if (this.TaxCodes.value.HasValue)
                    {
                        return (this.Quantity * this.ItemPrice) + (this.ItemPrice * this.Quantity) * this.TaxCodes.value.Value / 100;
                    }
                    else
                        return (this.Quantity * this.ItemPrice);
                }
                else
                    return (this.Quantity * this.ItemPrice);
            }
        }

        /// <summary>
        /// Recomputes TaxAmount by the same rule as UpdateTaxAmount but raises no PropertyChanged.
        /// It then passes the company on to the parent invoice's UpdateTotals when Invoice is
        /// loaded. It runs after each write through SetItemPrice2 and SetQuantity2.
        /// </summary>
        private void UpdateTotals(Companies c)
        {
            if (this.TaxCodes != null && this.TaxCodes.value.HasValue)
            {
                this.TaxAmount = (this.ItemPrice * this.Quantity) * this.TaxCodes.value.Value / 100;
            }
            else
            {
                this.TaxAmount = 0;
            }
            this.TaxAmount = this.TaxAmount;
            var x1 = this.VAT;
            var x5 = this.Net;
            var x6 = this.Gross;
            if (this.Invoice != null)
                this.Invoice.UpdateTotals(c);
        }

        /// <summary>
        /// Quantity * ItemPrice before tax, with no rounding; SellingTotal returns the same
        /// product.
        /// </summary>
        public decimal Net
        {
            get
            {
                return (this.Quantity * this.ItemPrice);
            }
        }

        public decimal Gross
        {
            get
            {
                if (this.TaxCodes != null)
                {
                    if (this.TaxCodes.value.HasValue)
                    {
                        return (this.Quantity * this.ItemPrice) + (this.ItemPrice * this.Quantity) * this.TaxCodes.value.Value / 100;
                    }
                    else
                        return (this.Quantity * this.ItemPrice);
                }
                else
                    return (this.Quantity * this.ItemPrice);
            }
        }

        /// <summary>
        /// Sets TaxAmount to ItemPrice * Quantity * rate / 100, or to 0 when TaxCodes or its value
        /// is missing. It then raises PropertyChanged for TaxAmount so bound views refresh. It does
        /// not touch the parent invoice.
        /// </summary>
        public void UpdateTaxAmount()
        {
            if (this.TaxCodes != null && this.TaxCodes.value.HasValue)
            {
                this.TaxAmount = (this.ItemPrice * this.Quantity) * this.TaxCodes.value.Value / 100;
            }
            else
            {
                this.TaxAmount = 0;
            }

            OnPropertyChanged("TaxAmount");
        }
        public virtual Assets Asset { get; set; }
        public virtual Warehouse_BinItems Bin { get; set; }
        /// <summary>
        /// Quotes_Items starts as an empty list and is separate from the single QuoteItem
        /// navigation backed by QuoteItemID.
        /// </summary>
        public virtual ICollection<Quotes_Items> Quotes_Items { get; set; } = new List<Quotes_Items>();
        public virtual Sales_Invoices Invoice { get; set; }
        public virtual Invoices_Items_Cats InvoiceCat { get; set; }
        public virtual NominalCodes NominalCode { get; set; }
        public virtual Quotes_Items QuoteItem { get; set; }
        public virtual TaxCodes TaxCodes { get; set; }
        public virtual UnitOfMeasure UnitOfMeasure { get; set; }
        public virtual Stock Stock { get; set; }
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public decimal TotalPrice
        {
            get
            {
                if (this.TaxCodes != null)
                {
                    if (this.TaxCodes.value.HasValue)
                    {
                        return (this.Quantity * this.ItemPrice) + (this.Quantity * this.ItemPrice) * this.TaxCodes.value.Value / 100;
                    }
                    else
                        return (this.Quantity * this.ItemPrice);
                }
                else
                    return (this.Quantity * this.ItemPrice);
            }
        }

        public decimal SellingTotal
        {
            get
            {
                return this.Quantity * this.ItemPrice;
            }
        }

        public decimal GetItemPrice2(Companies c)
        {
            return this.ItemPrice;
        }

        /// <summary>
        /// Stores the new price, marks it as a manual override by setting PriceOverride to true,
        /// and then recalculates tax and the parent invoice totals through UpdateTotals.
        /// </summary>
        public void SetItemPrice2(Companies c, decimal value)
        {
            this.ItemPrice = value;
            this.PriceOverride = true;
            var i = this.GetItemPrice2(c);
            this.UpdateTotals(c);
        }

        public decimal GetQuantity2(Companies c)
        {
            return this.Quantity;
        }

        /// <summary>
        /// Stores the quantity, raises PropertyChanged under the name Quantity2 (not Quantity), and
        /// then recalculates tax and parent totals. Unlike SetItemPrice2, it leaves PriceOverride
        /// unchanged.
        /// </summary>
        public void SetQuantity2(Companies c, decimal value)
        {
            decimal p = value;
            this.Quantity = p;
            var i = this.GetQuantity2(c);
            OnPropertyChanged("Quantity2");
            this.UpdateTotals(c);
        }
    }
}
