/*
 * TempInvoiceItem is an editable draft invoice line. Its ItemPrice, Quantity and TaxCode setters
 * also raise events for VAT and TotalPrice, because those two values are computed on every read
 * from price, quantity and the tax code. UpdateJob gets its value lazily on first read, and writes
 * to it are ignored for timesheet-based lines. InvoicePaymentTemp is a plain payment holder with
 * no notifications.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using mibetix.shared.ModelsCore;

namespace mibetix.shared.ModelsEx
{
    public class TempInvoiceItem : INotifyPropertyChanged
    {
        private Assets _jobAsset;
        public bool isBasedOnTimesheet { get; set; }
        public bool AutoConvertToAsset { get; set; }
        public Guid? AssetId { get; set; }
        /// <summary>
        /// The setter raises no change event.
        /// </summary>
        public Assets JobAsset
        {
            get { return _jobAsset; } set { _jobAsset = value; }
        }
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        private string _details;

        private decimal _itemPrice;
        private bool? _updateJob;

        /// <summary>
        /// When no value has been stored, the first read computes one and caches it. The result is
        /// true unless both Quantity and ItemPrice are at or below zero. For example, quantity 0
        /// with price 0 gives false, while quantity 0 with price 10 gives true. Because the value
        /// is cached, later price or quantity edits do not change it. Assigning null clears the
        /// cache, so the next read recomputes it.
        /// </summary>
        public bool? UpdateJob
        {
            get
            {
                if (!_updateJob.HasValue)
                {
                    // At this point _updateJob has no value, so i starts as true.
                    bool i = _updateJob ?? true;

                    if (Quantity <= 0 && ItemPrice <= 0)
                    {
                        i = false;
                    }



                    _updateJob = i;


                }
                return _updateJob;
            }
            set
            {
                // Lines with isBasedOnTimesheet set keep their current value, whether stored
                // earlier or computed lazily. Any assignment, including null, is dropped.
                if (isBasedOnTimesheet)
                {
                    return;
                }
                _updateJob = value;
            }
        }

        public int itemIndex { get; set; }
        public TaxCodes? RelatedJobTaxCode { get; set; }
        public Warehouse_BinItems? Bin { get; set; }
        public long TraceableItemId { get; set; }
        public string? SerialNumber { get; set; }
        public string? Barcode { get; set; }
        private TaxCodes _taxCode;
        public decimal ItemPrice
        {
            get => _itemPrice;
            set
            {
                // The equality guard means repeating the same price raises no events. Quantity's
                // setter, by contrast, always raises them.
                if (_itemPrice == value) return;
                _itemPrice = value;
                OnPropertyChanged("ItemPrice");
                OnPropertyChanged("VAT");
                OnPropertyChanged("TotalPrice");
            }
        }
        public decimal InitItemPrice { get; set; }
        public decimal? ItemCost { get; set; }
        public bool PriceOverride { get; set; }
        /// <summary>
        /// A private auto-property rather than a field, used only through Quantity.
        /// </summary>
        private decimal _quantity { get; set; }
        /// <summary>
        /// Recomputed on each read and neither rounded nor notified. Note that VAT and TotalPrice
        /// do round.
        /// </summary>
        public decimal NetPrice
        {
            get
            {
                return Quantity * ItemPrice;
            }
        }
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
        public Stock? Stock { get; set; }
        public Customers? Site { get; set; }
        /// <summary>
        /// Starts at -1 until a caller assigns it.
        /// </summary>
        public int SiteID { get => siteID; set => siteID = value; }
        int siteID = -1;
        /// <summary>
        /// Falls back to RelatedJobTaxCode when no code is set or when the code's TaxCodeID is 0.
        /// If both are missing, it returns null.
        /// </summary>
        public TaxCodes TaxCode
        {
            get
            {
                if (_taxCode == null || _taxCode.TaxCodeID == 0)
                {
                    return RelatedJobTaxCode;
                }
                else
                {
                    return _taxCode;
                }
            }
            set
            {
                _taxCode = value;
                OnPropertyChanged("TaxCode");
                OnPropertyChanged("VAT");
                OnPropertyChanged("TotalPrice");
            }
        }

        /// <summary>
        /// Divides the tax code's value by 100, then multiplies by ItemPrice and Quantity. A null
        /// result becomes 0, and the total is rounded to two places. decimal.Round defaults to
        /// banker's rounding, so midpoints go to the even digit. With no tax code at all, the
        /// result is 0.
        /// </summary>
        public decimal? VAT
        {
            get
            {
                int w = 100;
                if (TaxCode != null)
                {
                    return decimal.Round(((((TaxCode.value / w)) * ItemPrice) * Quantity) ?? 0, 2);
                }
                else if (RelatedJobTaxCode != null)
                {
                    return decimal.Round(((((RelatedJobTaxCode.value / w)) * (ItemPrice)) * Quantity) ?? 0, 2);
                }

                return 0;
            }
        }
        public decimal? TotalPrice
        {
            get
            {
                // Adds the line net to VAT and rounds to two places. For example, price 12.50 and
                // quantity 3 with VAT 7.50 gives 45.00.
                return decimal.Round((ItemPrice * Quantity + VAT) ?? 0, 2);
            }
        }
        public NominalCodes NominalCode { get; set; }
        public string Description { get; set; }
        public Guid ERPRef { get; set; }
        public string? UnitOfMeasureString { get; set; }

        public bool IsStandartTimeCharge { get; set; }
        public bool IsDoubleTimeCharge { get; set; }
        public bool IsTravelTimeCharge { get; set; }
        public bool IsBreakTimeCharge { get; set; }
        public bool IsCalloutTimeCharge { get; set; }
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

        public string Details
        {
            get { return _details; }
            set
            {
                _details = value;
                OnPropertyChanged("Details");
            }
        }

        /// <summary>
        /// Starts empty. Adding to it raises no event.
        /// </summary>
        public List<Quotes_Items> RelatedQuoteItems = new List<Quotes_Items>();
    }

    /// <summary>
    /// Plain payment entry, whose properties are all nullable or reference types and raise no
    /// events.
    /// </summary>
    public class InvoicePaymentTemp
    {
        public DateTime? Date { get; set; }
        public string Reference { get; set; }
        public decimal? Amount { get; set; }
        public string Notes { get; set; }
        public Payment_Types Payment_Types { get; set; }
        public decimal? PaymentDiscount { get; set; }
        public Projects Project { get; set; }
    }

}
