/*
 * Holds one purchase invoice line, with navigation links to its bin, nominal code, parent invoice,
 * stock record and tax code. Line amounts are computed on read rather than stored: Net is quantity
 * times price, VAT applies the line's own tax code percentage, and Gross adds the two. TaxAmount
 * and TotalPrice instead take the rate from the stock record's purchase tax code and round the tax
 * to two places.
 */
using mibetix.shared.ModelsAuthCore;
using System;
using System.ComponentModel;
using System.Threading.Tasks;

namespace mibetix.shared.ModelsCore;

public class Purchase_Invoice_Items : IAsyncDisposable, IDisposable, INotifyPropertyChanged
{
    public long PurchaseInvoiceItemID { get; set; }

    public long Purchase_InvoiceID { get; set; }

    public long? StockID { get; set; }

    public decimal ItemPrice { get; set; }

    public bool PriceOverride { get; set; }

    public decimal Quantity { get; set; }

    public int? TaxCodesID { get; set; }

    public string Description { get; set; }

    public long? BinID { get; set; }

    public string UnitOfMeasureString { get; set; }

    public int? ItemIndex { get; set; }

    public long? NominalCodeID { get; set; }

    public decimal? OriginalItemPrice { get; set; }

    public decimal? ItemCost { get; set; }

    public Guid? ERPRef { get; set; }

    public string ERPItemNumber { get; set; }

    public virtual Warehouse_BinItems Bin { get; set; }

    public virtual NominalCodes NominalCode { get; set; }

    public virtual Purchase_Invoices Purchase_Invoice { get; set; }

    public virtual Stock Stock { get; set; }

    public virtual TaxCodes TaxCodes { get; set; }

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
    /// Raises change notices for the three derived totals, then calls the parent invoice's
    /// UpdateTotals when the parent is loaded.
    /// </summary>
    private void UpdateTotals(Companies c)
    {
        OnPropertyChanged("VAT");
        OnPropertyChanged("Net");
        OnPropertyChanged("Gross");
        if (this.Purchase_Invoice != null)
            this.Purchase_Invoice.UpdateTotals();
    }
    public decimal VAT
    {
        get
        {
            decimal vat = decimal.Zero;
            // A missing link in the chain (the id, the loaded tax code or its rate) gives zero VAT
            // instead of an exception, so a TaxCodesID with no loaded TaxCodes still yields zero.
            if (this.TaxCodesID == null || this.TaxCodes == null || this.TaxCodes.value == null)
                return decimal.Zero;

            decimal rate = this.TaxCodes.value.Value;

            decimal netAmount = this.Quantity * this.ItemPrice;
            // The rate is a percentage: quantity 3 at 10.00 with rate 20 gives net 30 and VAT 30 ×
            // 0.20 = 6, unrounded.
            vat = netAmount * (rate / 100);
            return vat;

        }
    }
    public decimal Net
    {
        get
        {
            return Quantity * ItemPrice;
        }
    }
    public decimal Gross
    {
        get
        {
            return Net + VAT;
        }
    }

    public decimal TaxAmount
    {
        get
        {
            // Uses the stock item's purchase tax code, not the line's TaxCodes, and rounds to two
            // places; with no stock, no tax code or no rate the result is zero.
            if (this.Stock != null && this.Stock.PurchaseTaxCode != null)
            {
                if (this.Stock.PurchaseTaxCode.value.HasValue)
                {
                    decimal taxamount = ItemPrice * Quantity * this.Stock.PurchaseTaxCode.value.Value / 100;
                    return Math.Round(taxamount, 2);
                }
            }

            return decimal.Zero;
        }
    }

    public decimal TotalPrice
    {
        get
        {
            return Quantity * ItemPrice + TaxAmount;
        }
    }
}
