/*
 * Represents one editable line on a draft order, with pricing that bindings can follow. Changing
 * ItemPrice, Quantity or TaxCode raises change events for that property and for VAT and
 * TotalPrice, which are computed on every read. TaxCode falls back to RelatedJobTaxCode when no
 * usable code is set. VAT applies that code's value as a percentage of price times quantity, and
 * TotalPrice adds VAT to the net amount; both are rounded to two places. UpdateJob picks its
 * default lazily from quantity and price.
 */
using System.ComponentModel;
using mibetix.shared.ModelsCore;

namespace mibetix.shared.ModelsEx;

public class TempOrderItem : INotifyPropertyChanged
{
    #region Props

    private Assets _jobAsset;

    private string _details;

    private decimal _itemPrice;

    private bool? _updateJob = null;

    private TaxCodes _taxCode;

    #endregion Props

    #region Properties

    public bool isBasedOnTimesheet { get; set; } = false;

    public bool AutoConvertToAsset { get; set; }

    public Guid? AssetId { get; set; }

    public Assets JobAsset
    {
        get => _jobAsset;
        set => _jobAsset = value;
    }

    public event PropertyChangedEventHandler? PropertyChanged = null;

    protected virtual void OnPropertyChanged(string propertyName)
    {
        var propertyChanged = PropertyChanged;
        if (propertyChanged != null)
            propertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }

    public bool? UpdateJob
    {
        get
        {
            // The default is decided once, on the first read while unset. It is true, or false
            // when Quantity and ItemPrice are both zero or below: quantity 0 with price 5 gives
            // true, and quantity 0 with price 0 gives false. The result is cached, so later
            // changes to price or quantity do not alter it.
            if (_updateJob == null)
            {
                _updateJob = _updateJob ?? true;
                if (Quantity <= 0 && ItemPrice <= 0) _updateJob = false;
            }

            return _updateJob;
        }
        set
        {
            // Writes are ignored for timesheet-based lines. For other lines, assigning null makes
            // the next read work out the default again.
            if (!isBasedOnTimesheet)
                _updateJob = value;
        }
    }

    public TaxCodes RelatedJobTaxCode { get; set; }

    public Warehouse_BinItems Bin { get; set; }

    public long TraceableItemId { get; set; }

    public string SerialNumber { get; set; }

    public string Barcode { get; set; }

    public decimal ItemPrice
    {
        get => _itemPrice;
        set
        {
            // Equal values are skipped, so no events are raised for them; the Quantity setter has
            // no such check and notifies on every assignment.
            if (_itemPrice == value) return;
            _itemPrice = value;

            OnPropertyChanged("ItemPrice");
            OnPropertyChanged("VAT");
            OnPropertyChanged("TotalPrice");
        }
    }

    public decimal InitItemPrice { get; set; }

    public decimal? ItemCost { get; set; }

    public int itemIndex { get; set; }

    public bool PriceOverride { get; set; }

    private decimal _quantity { get; set; }

    public decimal NetPrice => Quantity * ItemPrice;

    public decimal Quantity
    {
        get => _quantity;
        set
        {
            _quantity = value;
            OnPropertyChanged("Quantity");
            OnPropertyChanged("VAT");
            OnPropertyChanged("TotalPrice");
        }
    }

    public Stock Stock { get; set; }

    public Customers Site { get; set; }

    public TaxCodes TaxCode
    {
        get
        {
            // A missing code, or one whose TaxCodeID is 0, counts as unset, and RelatedJobTaxCode
            // is returned instead, which may itself be null.
            if (_taxCode == null || _taxCode.TaxCodeID == 0) return RelatedJobTaxCode;
            return _taxCode;
        }
        set
        {
            _taxCode = value;
            OnPropertyChanged("TaxCode");
            OnPropertyChanged("VAT");
            OnPropertyChanged("TotalPrice");
        }
    }

    public decimal? VAT
    {
        get
        {
            var percent = 100;
            decimal? _vat;
            decimal? ivp;
            decimal? iv;
            decimal? iip;
            if (TaxCode != null)
            {
                // The code's value is treated as a percentage. If value/100 gives 0.2, then price
                // 9.99 and quantity 3 yield 5.994, which rounds to 5.99.
                ivp = TaxCode.value / percent;
                iip = ItemPrice;
                iv = ivp * iip;
                var q = Quantity;
                _vat = iv * q;
                // decimal.Round with no mode rounds midpoints to even, so 2.345 becomes 2.34 and
                // 2.355 becomes 2.36; a null product returns 0 instead.
                if (_vat != null)
                    return decimal.Round((decimal)_vat, 2);
                q = default;
                return q;
            }

            if (RelatedJobTaxCode != null)
            {
                ivp = RelatedJobTaxCode.value / percent;
                iip = ItemPrice;
                iv = ivp * iip;
                var q = Quantity;
                _vat = iv * q;
                if (_vat != null)
                    return decimal.Round((decimal)_vat, 2);
                q = default;
                return q;
            }

            return
                decimal.Zero;
        }
    }

    public decimal? TotalPrice
    {
        get
        {
            decimal? _total;
            // Adds the net amount and VAT, then rounds to two places: price 10, quantity 3 and VAT
            // 6.00 give 36.00.
            var a = ItemPrice * Quantity;
            var v = VAT;
            _total = a + v;
            if (_total != null)
                return decimal.Round((decimal)_total, 2);
            a = default;
            return a;
        }
    }

    public NominalCodes NominalCode { get; set; }

    public string Description { get; set; }

    public Guid ERPRef { get; set; }

    public string UnitOfMeasureString { get; set; }

    public bool IsStandartTimeCharge { get; set; } = false;

    public bool IsDoubleTimeCharge { get; set; } = false;

    public bool IsTravelTimeCharge { get; set; } = false;

    public bool IsBreakTimeCharge { get; set; } = false;

    public bool IsCalloutTimeCharge { get; set; } = false;

    public bool IsMilesCharge { get; set; }

    public bool IsKmCharge { get; set; }

    public bool Is1_25Charge { get; set; }
    public bool Is1_5Charge { get; set; }
    public bool Is1_75Charge { get; set; }
    public bool Is2_0Charge { get; set; }
    public bool Is2_25Charge { get; set; }
    public bool Is2_5Charge { get; set; }

    public bool IsOvertimeCharge { get; set; }

    public bool IsFixedPrice { get; set; }

    public long relatedJobID { get; set; }

    /// <summary>
    /// Starts at -1 rather than 0 until a caller assigns it.
    /// </summary>
    private int siteID = -1;

    public int SiteID
    {
        get => siteID;
        set => siteID = value;
    }

    public List<Quotes_Items> RelatedQuoteItems = new();

    public string Details
    {
        get => _details;
        set
        {
            _details = value;
            OnPropertyChanged("Details");
        }
    }


    #endregion Properties
}
