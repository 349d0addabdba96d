/*
 * Holds one asset part and layers a depreciating price over it. The Auto* properties wrap
 * CostPrice, PurchaseDate, CalculateDep, DepPercentage, PeriodDep and CurrentPrice, and each of
 * their setters raises PropertyChanged for itself and for AutoCurrentPrice. AutoCurrentPrice
 * returns the stored CurrentPrice unless CalculateDep is true, in which case CalculateDepreciation
 * computes it afresh from those inputs. Assigning the plain properties directly raises no event.
 */
using mibetix.shared.ModelsEx;
using System;
using System.Collections.Generic;
using System.ComponentModel;


namespace mibetix.shared.ModelsCore
{
    public partial class Assets_Parts : INotifyPropertyChanged
    {
        /// <summary>
        /// Starts every collection as an empty List, so a new part can be enumerated or added to
        /// without null checks; the setters can still replace them later.
        /// </summary>
        public Assets_Parts()
        {
            this.Activities_Items_ServiceListItems = new List<Activities_Items_ServiceListItems>();
            this.Assets_Parts_ServiceDates = new List<Assets_Parts_ServiceDates>();
            this.Customers_ServiceDates_Parts = new List<Customers_ServiceDates_Parts>();
            this.Documents = new List<Documents>();
            this.HistoryNotes = new List<HistoryNotes>();
            this.Quotes_ItemsNewAssetPart = new List<Quotes_Items>();
            this.Quotes_ItemsReplacedAssetPart = new List<Quotes_Items>();
        }
    
        public long AssetPartID { get; set; }
        public Nullable<System.Guid> AssetID { get; set; }
        public Nullable<long> StockItemID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string AssetLocale { get; set; }
        public Nullable<int> WeightMeasure { get; set; }
        public Nullable<int> DimensionMeasure { get; set; }
        public Nullable<double> Height { get; set; }
        public Nullable<double> Width { get; set; }
        public Nullable<double> Depth { get; set; }
        public Nullable<double> ExtHeight { get; set; }
        public Nullable<double> ExtWidth { get; set; }
        public Nullable<double> ExtDepth { get; set; }
        public Nullable<double> Weight { get; set; }
        public Nullable<double> ExtWeight { get; set; }
        public Nullable<int> CustomerRating { get; set; }
        public string SerialNumber { get; set; }
        public string Barcode1 { get; set; }
        public string Barcode2 { get; set; }
        public string Barcode3 { get; set; }
        public string Barcode4 { get; set; }
        public string Barcode5 { get; set; }
        public string RFID1 { get; set; }
        public string RFID2 { get; set; }
        public string RFID3 { get; set; }
        public string RFID4 { get; set; }
        public string RFID5 { get; set; }
        public Nullable<System.DateTime> Warranty1Start { get; set; }
        public Nullable<System.DateTime> Warranty1End { get; set; }
        public Nullable<System.DateTime> Warranty2Start { get; set; }
        public Nullable<System.DateTime> Warranty2End { get; set; }
        public Nullable<System.DateTime> InstallationDate { get; set; }
        public Nullable<System.DateTime> RemovalDate { get; set; }
        public bool Enabled { get; set; }
        public Nullable<bool> OnRepair { get; set; }
        public Nullable<decimal> CostPrice { get; set; }
        public Nullable<System.DateTime> PurchaseDate { get; set; }
        public Nullable<double> CurrentPrice { get; set; }
        /// <summary>
        /// These three feed the computed price: a null CalculateDep counts as false, DepPercentage
        /// is divided by 100 so 10 means 10%, and PeriodDep divides a count of days, so it is a
        /// period length in days.
        /// </summary>
        public Nullable<bool> CalculateDep { get; set; }
        public Nullable<double> DepPercentage { get; set; }
        public Nullable<int> PeriodDep { get; set; }
        public Nullable<decimal> Quantity { get; set; }
        public string ImageName { get; set; }
        public string ImageName2 { get; set; }
        public string ImageName3 { get; set; }
        public string ImageName4 { get; set; }
        public string ImageName5 { get; set; }
        public string ImageName6 { get; set; }
        public string ModelName { get; set; }
        public string ModelData { get; set; }
        public Nullable<System.DateTime> LastUpdatedDate { get; set; }
        public string LastupdatedBy { get; set; }
        public string CreatedBy { get; set; }
        public Nullable<System.DateTime> DateAdded { get; set; }
        public Nullable<System.DateTime> SpareDT1 { get; set; }
        public Nullable<System.DateTime> SpareDT2 { get; set; }
        public Nullable<System.DateTime> SpareDT3 { get; set; }
        public Nullable<System.DateTime> SpareDT4 { get; set; }
        public string SpareText1 { get; set; }
        public string SpareText2 { get; set; }
        public string SpareText3 { get; set; }
        public string SpareText4 { get; set; }
        public Nullable<int> SpareInt1 { get; set; }
        public Nullable<int> SpareInt2 { get; set; }
        public Nullable<int> SpareInt3 { get; set; }
        public Nullable<int> SpareInt4 { get; set; }
        public Nullable<bool> SpareBool1 { get; set; }
        public Nullable<bool> SpareBool2 { get; set; }
        public Nullable<bool> SpareBool3 { get; set; }
        public Nullable<bool> SpareBool4 { get; set; }
        public Nullable<bool> InActive { get; set; }
        public Nullable<bool> DisallowMobile { get; set; }
    
        public virtual ICollection<Activities_Items_ServiceListItems> Activities_Items_ServiceListItems { get; set; }
        public virtual ICollection<Assets_Parts_ServiceDates> Assets_Parts_ServiceDates { get; set; }
        public virtual Assets Asset { get; set; }
        public virtual UnitOfMeasure DimensionMeasureNavigation { get; set; }
        public virtual ICollection<Customers_ServiceDates_Parts> Customers_ServiceDates_Parts { get; set; }
        public virtual ICollection<Documents> Documents { get; set; }
        public virtual ICollection<HistoryNotes> HistoryNotes { get; set; }
        public virtual ICollection<Quotes_Items> Quotes_ItemsNewAssetPart { get; set; }
        public virtual ICollection<Quotes_Items> Quotes_ItemsReplacedAssetPart { get; set; }
        public virtual Stock StockItem { get; set; }
        public virtual UnitOfMeasure WeightMeasureNavigation { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing when no handler is attached, because of the null-conditional invoke; being
        /// protected virtual, a subclass can override it to see every notification the Auto*
        /// setters raise.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #region ( Auto CurrentPrice )

        /// <summary>
        /// Computed prices are never cached or written back, and they depend on
        /// DateTimeProvider.Now, so two reads can return different values with no event raised in
        /// between.
        /// </summary>
        public double? AutoCurrentPrice
        {
            get
            {
                if(CalculateDep == null || CalculateDep == false )
                {
                    return CurrentPrice ;
                }
                return CalculateDepreciation();
            }
            set
            {
                // Assigning a price switches depreciation off first, so the getter then returns
                // this manual value instead of recomputing over it; AutoCalculateDep is notified
                // too because its reading becomes false.
                CalculateDep = false;
                CurrentPrice = value;
                OnPropertyChanged(nameof(AutoCurrentPrice));
                OnPropertyChanged(nameof(AutoCalculateDep));
            }
        }
        /// <summary>
        /// Declining-balance depreciation: returns null if any of the four inputs is null or the
        /// purchase date lies after DateTimeProvider.Now, otherwise reduces the cost by
        /// DepPercentage once per elapsed period and rounds the result to two decimals.
        /// </summary>
        double? CalculateDepreciation()
        {
            if(CostPrice == null ) { return null; }
            if(PurchaseDate == null ) { return null; }
            if(DepPercentage == null) { return null; }
            if(PeriodDep == null) { return null; }

            var dateAsset = mibetix.shared.ModelsCore.DateTimeProvider.Now;
            if(PurchaseDate.Value > dateAsset) { return null; }
                // Counts whole elapsed days (TimeSpan.Days drops any partial day) and divides by
                // the period length; Math.Round rounds midpoints to even, so with PeriodDep 30, 45
                // days gives 1.5 and rounds to 2 periods, while 75 days gives 2.5 and also rounds
                // to 2.
                var OTime = Math.Round((dateAsset - PurchaseDate.Value).Days / (1.0 * PeriodDep.Value), 0);

            var p = System.Convert.ToDouble(CostPrice.Value);
            double d = 0;
            // With PeriodDep 0 and at least one day elapsed the division is infinite, so the loop
            // is skipped and the full cost returned; 0 days over 0 gives NaN and a negative
            // PeriodDep gives a negative count, and both also run no iterations.
            if (double.IsInfinity(OTime) == false)
            {
                // Each pass removes DepPercentage percent of what is left, so the loss compounds:
                // cost 1000 at 10% over 2 periods gives 900 and then 810, returned as 810.
                for (int i = 0; i< OTime; i++)
                {
                    d = p * (DepPercentage.Value / 100);
                    p = p - d;
                }
            }
            return System.Convert.ToDouble(Math.Round(p, 2));
        }

        /// <summary>
        /// Same value as CostPrice with no conversion; a change here alters AutoCurrentPrice only
        /// while CalculateDep is true, though the AutoCurrentPrice notification is raised either
        /// way.
        /// </summary>
        public decimal? AutoCostPrice
        {
            get
            {
                return CostPrice;
            }
            set
            {
                CostPrice = value;
                OnPropertyChanged(nameof(AutoCostPrice));
                OnPropertyChanged(nameof(AutoCurrentPrice));
            }
        }
        public DateTime? AutoPurchaseDate
        {
            get
            {
                return PurchaseDate;
            }
            set
            {
                PurchaseDate = value;
                OnPropertyChanged(nameof(AutoPurchaseDate));
                OnPropertyChanged(nameof(AutoCurrentPrice));
            }
        }
        public bool AutoCalculateDep
        {
            get
            {
                if (CalculateDep != null)
                    return CalculateDep.Value;
                return false;
            }
            set
            {
                // Turning this on makes AutoCurrentPrice ignore the stored CurrentPrice; turning
                // it off brings back whatever CurrentPrice held before, because the getter never
                // writes a computed value into it.
                CalculateDep = value;

                OnPropertyChanged(nameof(AutoCalculateDep));
                OnPropertyChanged(nameof(AutoCurrentPrice));
            }
        }
        /// <summary>
        /// The loop subtracts p times this value over 100 each period, so 100 drops the price to 0
        /// after one period and anything above 100 drives it negative.
        /// </summary>
        public double? AutoDepPercentage
        {
            get
            {
                return DepPercentage;
            }
            set
            {
                DepPercentage = value;
                OnPropertyChanged(nameof(AutoDepPercentage));
                OnPropertyChanged(nameof(AutoCurrentPrice));
            }
        }
        public int? AutoPeriodDep
        {
            get
            {
                return PeriodDep;
            }
            set
            {
                PeriodDep = value;
                OnPropertyChanged(nameof(AutoPeriodDep));
                OnPropertyChanged(nameof(AutoCurrentPrice));
            }
        }
        #endregion ( Auto CurrentPrice )

    }
}
