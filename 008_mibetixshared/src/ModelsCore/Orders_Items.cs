/*
 * Models one order line and the money values derived from it, and adds UI members to
 * Orders_Items_Cats, whose stored columns are in Orders_Items_Cats.cs. The stored columns hold
 * quantity, unit price, invoiced quantity and many optional links. Net, VAT and Gross are worked
 * out from Quantity, ItemPrice and the linked TaxCodes on every read, so they never hold a stale
 * copy. Edits that should notify listeners go through Quantity2 and ItemPrice2, whose setters
 * write the stored property and then raise PropertyChanged. Setting Quantity or ItemPrice directly
 * raises nothing. The category part uses the same notification pattern and holds per-category grid
 * state.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.ComponentModel;
using FluentValidation;
using FluentValidation.Results;

namespace mibetix.shared.ModelsCore
{
    public partial class Orders_Items : INotifyPropertyChanged, IDisposable, IAsyncDisposable
    {

        public long OrderItemID { get; set; }

        [Required(ErrorMessage = "Order")]
        public long OrderID { get; set; }

        public Nullable<long> StockID { get; set; }

        /// <summary>
        /// Unit price that Net, VAT, AmountInvoiced and SellingTotal all multiply by. Assigning it
        /// here leaves PriceOverride unchanged and raises no event, unlike ItemPrice2.
        /// </summary>
        public decimal ItemPrice { get; set; }

        [Required(ErrorMessage = "Price Override")]
        public bool PriceOverride { get; set; }

        [Required(ErrorMessage = "Quantity")]
        public decimal Quantity { get; set; }

        public Nullable<int> TaxCodesID { get; set; }

        public string Description { get; set; }

        public Nullable<long> BinID { get; set; }

        public string UnitOfMeasureString { get; set; }

        public Nullable<int> ItemIndex { get; set; }

        public Nullable<long> NominalCodeID { get; set; }

        public Nullable<decimal> OriginalItemPrice { get; set; }

        public Nullable<decimal> ItemCost { get; set; }

        public Nullable<System.Guid> ERPRef { get; set; }

        public Nullable<long> Sales_InvoiceID { get; set; }

        /// <summary>
        /// Null is read as nothing invoiced: AmountInvoiced treats it as 0 and OutstandingQuantity
        /// returns the whole Quantity.
        /// </summary>
        public Nullable<decimal> InvoicedQuantity { get; set; }

        public string ERPItemNumber { get; set; }

        public Nullable<long> TraceableItemId { get; set; }

        public string SerialNumber { get; set; }

        public string Barcode { get; set; }

        public Nullable<bool> AutoConvertToAsset { get; set; }

        public Nullable<System.Guid> AssetID { get; set; }

        public Nullable<long> QuoteItemID { get; set; }

        public Nullable<int> SupplierID { get; set; }

        public Nullable<int> UnitOfMeasureID { get; set; }

        public Nullable<bool> PrimeCost { get; set; }

        public Nullable<bool> ProvisionalSum { get; set; }

        public Nullable<bool> IsTask { get; set; }

        public Nullable<bool> AppearOnForm { get; set; }

        public Nullable<System.Guid> BundleGroup { get; set; }

        public Nullable<bool> BundleParent { get; set; }

        public virtual Assets Asset { get; set; }

        public virtual Warehouse_BinItems Bin { get; set; }

        public virtual NominalCodes NominalCode { get; set; }

        public virtual Orders Order { get; set; }

        public virtual Orders_Items_Cats OrderCat { get; set; }

        public virtual Quotes_Items QuoteItem { get; set; }

        public virtual Sales_Invoices Sales_Invoice { get; set; }

        public virtual Stock Stock { get; set; }

        public virtual Customers Supplier { get; set; }

        public virtual TaxCodes TaxCodes { get; set; }

        public virtual UnitOfMeasure UnitOfMeasure { get; set; }

        /// <summary>
        /// Created empty per instance, so adding parts to a new line never meets a null collection.
        /// </summary>
        public virtual ICollection<JobRequest_Parts> JobRequest_Parts { get; set; } = new List<JobRequest_Parts>();


        public Nullable<System.Guid> TraceGroup { get; set; }

        public Nullable<bool> TraceParent { get; set; }

        public Nullable<System.DateTime> UpdatedDate { get; set; }

        public Nullable<long> OrderCatID { get; set; }

        public Nullable<bool> IsQuoteRequest { get; set; }

        public Nullable<int> WastagePercentage { get; set; }

        public Nullable<bool> includeTO { get; set; }

        public Nullable<long> OriginatingStockID { get; set; }

        public Nullable<long> OriginatingOrderID { get; set; }

        public Nullable<decimal> BunItemDiscount { get; set; }

        public Nullable<decimal> coverage { get; set; }

        public Nullable<decimal> perItemCost { get; set; }

        public async ValueTask DisposeAsync()
        {
        }

        public async void Dispose() 
        {
            
           
        }


        public event PropertyChangedEventHandler? PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged with the given name. The null-conditional call does nothing when
        /// no handler is attached.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Tax on the line: the linked TaxCodes rate taken as a percentage of Quantity times
        /// ItemPrice. For example, Quantity 3, ItemPrice 10 and a rate of 20 give 30 × 0.20 = 6.
        /// Any missing piece yields 0 rather than an exception, so an untaxed line and an unloaded
        /// tax code look the same to callers.
        /// </summary>
        public decimal VAT
        {
            get
            {
                // Check if TaxCodes is not null
                if (this.TaxCodes == null)
                {
                    // TaxCodes must be loaded. A line that has only TaxCodesID set still gets 0
                    // here.
                    return 0;
                }

                // Check if TaxCodesID is not null and TaxCodes.value is not null
                if (this.TaxCodesID == null || this.TaxCodes.value == null)
                {
                    // Both the id and the rate are required. The TaxCodes null check above keeps
                    // TaxCodes.value from being read through a null reference.
                    return 0;
                }

                // Extract the tax code value (assuming value is nullable decimal)
                decimal taxValue = this.TaxCodes.value.Value;

                // Calculate the VAT by multiplying the Net value by the tax rate divided by 100
                return (this.Quantity * this.ItemPrice) * (taxValue / 100);
            }
        }

        /// <summary>
        /// Reads and writes the same stored Description, with no notification.
        /// </summary>
        public string Description2
        {
            get { return Description; }
            set
            {
                Description = value;
            }
        }

        /// <summary>
        /// Price edit path for bound controls.
        /// </summary>
        public decimal ItemPrice2
        {
            get { return ItemPrice; }
            set
            {
                // Stored before the event, so handlers that read ItemPrice2 or Net already see the
                // new price.
                ItemPrice = value;
                // Marks the price as manually set on every assignment, including assignments made
                // by code.
                PriceOverride = true;
                // Only the ItemPrice2 name is raised. Net, Gross and VAT are computed on read and
                // get no event of their own.
                OnPropertyChanged("ItemPrice2");
                UpdateTotals();
            }
        }

        public decimal AmountInvoiced
        {
            get
            {
                 // Invoiced quantity times the current price: 4 invoiced at 10 gives 40, and null
                 // gives 0. It uses the present ItemPrice, so a later price change alters this
                 // figure as well.
                 return (InvoicedQuantity ?? 0m) * ItemPrice2;
            }
        }

        /// <summary>
        /// Quantity edit path for bound controls. The getter returns Quantity unchanged.
        /// </summary>
        public decimal Quantity2
        {
            get
            {
                return Quantity;
            }
            set
            {
                decimal newQty = value;
                if (this.BinID.HasValue)
                {
                    decimal dif1 = newQty - this.Quantity;
                }
                // Stored before the event is raised, so listeners read the new quantity.
                Quantity = newQty;
                OnPropertyChanged(nameof(Quantity2));
                UpdateTotals();
            }
        }

        /// <summary>
        /// Quantity still to invoice.
        /// </summary>
        public decimal OutstandingQuantity
        {

            get
            {
                // A null invoiced quantity means the whole line is outstanding, for example all
                // 10.
                if (InvoicedQuantity == null) return Quantity2;
                // Plain subtraction with no floor: 10 ordered and 4 invoiced give 6, while 12
                // invoiced gives -2.
                return Quantity2 - (decimal)InvoicedQuantity;
            }
        }

        private void UpdateTotals()
        {
           

        }

        /// <summary>
        /// Quantity times unit price before tax, for example 3 × 10 = 30. It reads through the
        /// wrapper properties, which return the stored values.
        /// </summary>
        public decimal Net
        {
            get
            {
                return Quantity2 * ItemPrice2;
            }
        }

        /// <summary>
        /// Net plus VAT, for example 30 + 6 = 36. A line with no usable tax code has Gross equal to
        /// Net.
        /// </summary>
        public decimal Gross
        {
            get
            {
                return Net + VAT;
            }
        }

        /// <summary>
        /// The same product as Net, read straight from the stored properties.
        /// </summary>
        public decimal SellingTotal
        {
            get
            {
                return Quantity * ItemPrice;
            }
        }

    }

    public partial class Orders_Items_Cats : INotifyPropertyChanged, IDisposable, IAsyncDisposable
    {
        public async ValueTask DisposeAsync()
        {
        }

        public async void Dispose()
        {

      
        }

        /// <summary>
        /// Same notification pattern as on Orders_Items, for category-level bindings.
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        //added to display totals (amount cost and tax) for the category From left grid

        public string? totalAmount { get; set; }
        /// <summary>
        /// These totals are held as text, so any arithmetic on them needs parsing first. Nothing in
        /// this class computes them.
        /// </summary>
        public string? totalCost { get; set; }
        public string? totalTax { get; set; }
        /// <summary>
        /// Three nullable flags, where null is distinct from false. Nothing in this class sets
        /// them.
        /// </summary>
        public Nullable<bool> isNew { get; set; }
        public Nullable<bool> isUpdated { get; set; }
        public Nullable<bool> isDeleted { get; set; }
        public bool cathasJobs { get; set; } //added to find out for the descriptions section whether a category has jobs in it or not
        public bool cathasQR { get; set; }
        public bool isExpanded { get; set; }
        /// <summary>
        /// A public field rather than a property, initialised empty on each category instance.
        /// </summary>
        public ObservableCollection<QuickEstimateItemSelection> QuoteItemsGridData = new ObservableCollection<QuickEstimateItemSelection>();
        public List<JobRequests_Rec> jobRequests {get;set;} = new List<JobRequests_Rec>();
        /// <summary>
        /// A long id held apart from OrderCatID. Nothing in this class assigns it.
        /// </summary>
        public long tempIDCat { get; set; }
        public Nullable<decimal> catVarTotal { get; set; }
    }


}
