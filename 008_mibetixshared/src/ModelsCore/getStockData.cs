/*
 * Collects request and reply shapes for inventory work: paged stock searches, stock creation and
 * cloning, warehouse and bin transfers, traceable items, prices, alternate suppliers, bundles,
 * documents, notes, reminders and tax codes. Most classes only carry properties that a caller
 * fills in. Three parts have behaviour. StockMovement clones itself and exposes a display text for
 * its MovementType through EnumExtension.GetDescription. EnumExtension.ConvertToMovementType maps
 * integer codes onto MovementType. TransferModel keeps a chosen warehouse and a default bin in
 * step and raises PropertyChanged so listeners refresh.
 */
using System;
using System.Collections.Generic;

using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using mibetix.shared.ModelsEx;
using FluentValidation;
using Newtonsoft.Json;

namespace mibetix.shared.ModelsCore
{
    /// <summary>
    /// uom, categoryID, stockType and plID are non-nullable ints, so any left unset arrive as 0,
    /// while cost2 alone may be null.
    /// </summary>
    public class createDefaultStockData
    {
        public decimal sellingPrice { get; set; }
        public decimal quan { get; set; }
        public decimal margin { get; set; }
        public string name { get; set; }
        public int uom { get; set; }
        public string desc { get; set; }
        public int categoryID { get; set; }
        public int stockType { get; set; }
        public decimal? cost2 { get; set; }
        public int plID { get; set; }

    }
    public class getTraceforSelStockMinData
    {
        public long stockId { get; set; }
        public string SearchText { get; set; }

        public getTraceforSelStockMinData()
        {
     
        }
    }

    /// <summary>
    /// Shares its two-field shape with the invoice and estimate variants below; warehouseBinId is
    /// nullable, so a request may omit the bin, while quantity defaults to 0.
    /// </summary>
    public class increaseJobStockData
    {
        public decimal quantity { get; set; }
        
        public long? warehouseBinId { get; set; }

    }
    public class increaseInvoiceStockData
  {
    public decimal quantity { get; set; }

    public long? warehouseBinId { get; set; }

  }

  public class increaseEstimateStockData
  {
    public decimal quantity { get; set; }

    public long? warehouseBinId { get; set; }

  }

  /// <summary>
  /// price is a nullable double, unlike the decimal prices elsewhere in this file, so moving a
  /// value between them needs an explicit cast.
  /// </summary>
  public class sellingPriceReturnData
  {
    public double? price { get; set; }


  }
  public class sellingPriceData
  {
    public long stockID { get; set; }
    public Stock_Prices sp { get; set; }

  }

    public class marginPriceData
    {
        public long stockID { get; set; }

    }
    /// <summary>
    /// Carries the input range and the result message in one object; the dates are non-nullable, so
    /// an unset one is DateTime.MinValue.
    /// </summary>
    public class generateStockMovData
  {
    public List<Stock> allStocks { get; set; }
    public DateTime startDate { get; set; }
    public DateTime endDate { get; set; }
    public string successMsg { get; set; }

  }
    /// <summary>
    /// Pairs one page of stock rows with a page value of type long.
    /// </summary>
    public class getStockDataRet
    {
        public List<Stock> stocksl { get; set; }
        public long pageN { get; set; }


        public getStockDataRet()
        {
      
        }
    }

    /// <summary>
    /// Each entity filter is a reference that may be null. searchMode and MaxResults default to 0
    /// when unset. pageNumber, the updated-date bounds, bundleID and direction are nullable, so
    /// each can be left out.
    /// </summary>
    public class getStockData
    {
        public string searchText { get; set; }
        public HierarchyDefinitions hd { get; set; }
        public Warehouses wh { get; set; }
        public mibetix.shared.ModelsEx.MiniEntities.StockTypeL stockTypeL { get; set; }
        public StockCategory cat { get; set; }
        public mibetix.shared.ModelsEx.MiniCustomer minicust { get; set; }
        public mibetix.shared.ModelsEx.MiniCustomer minicust2 { get; set; }

        public StockListCategory stockListCat { get; set; }
        public StockListSubCategory stockListSubCat { get; set; }
        public StockPriceList stockPriceList { get; set; }
        public int searchMode { get; set; }

        public int MaxResults { get; set; }
        public DateTime? updatedDateFilterFrom { get; set; }
        public DateTime? updatedDateFilterTo { get; set; }
        public Guid? bundleID { get; set; }
        public int? pageNumber { get; set; }

        public string coln { get; set; }
        public bool? direction { get; set; }
        



        public getStockData()
        {
      
        }
    }

    public class allowStockMData
    {
        public List<Stock> cs {get;set;}
        public bool allow { get; set; }
    }


    public class countStockPerWH
    {
        public long ParentID { get; set; }
        public long stockID { get; set; }

    }
    /// <summary>
    /// The timestamp travels with the request, so the time used comes from the sender rather than
    /// from this class.
    /// </summary>
    public class cloneStockData
    {
        public Stock c { get; set; }
        public DateTime now { get; set; }

    }
    /// <summary>
    /// Groups a traceable bin item with its stock item, destination bin and warehouse, and a
    /// decimal cost that is 0 if not set.
    /// </summary>
    public class processTransTrace
    {

        public Warehouse_Bin_TraceableItems whbintrace { get; set; } 
        public Stock cur { get; set; }
        public WarehouseBins towhBins { get; set; }
        public Warehouses towh { get; set; }
        public decimal cost { get; set; }
        
  }

  public class whBinsWithQuan
    {

    public long warehouseID { get; set; }
    public Stock cur { get; set; }
    }

  /// <summary>
  /// This and the next two search shapes have identical members; ParentID is a non-nullable long,
  /// so an unset parent reaches the receiver as 0.
  /// </summary>
  public class searchStockWarehouses
  {
    public long ParentID { get; set; }
    public DateTime? fromDate { get; set; }
    public DateTime? toDate { get; set; }
    public int MaxResults { get; set; }
    public string SearchText { get; set; }

  }

  public class searchStockTrans
  {
    public long ParentID { get; set; }
    public DateTime? fromDate { get; set; }
    public DateTime? toDate { get; set; }
    public int MaxResults { get; set; }
    public string SearchText { get; set; }

  }

  public class searchStockWarehouseNAS
  {
    public long ParentID { get; set; }
    public DateTime? fromDate { get; set; }
    public DateTime? toDate { get; set; }
    public int MaxResults { get; set; }
    public string SearchText { get; set; }

  }
  /// <summary>
  /// transferMode is nullable while quantity and cost are not, so only the mode can be missing;
  /// source and destination bins travel as whole objects.
  /// </summary>
  public class processStocktransferData
  {
    public int? transferMode { get; set; }
    public Stock stk { get; set; }
    public WarehouseBins whbinsTo { get; set; }
    public WarehouseBins whbinsFrom { get; set; }
    public decimal quantity { get; set; } 
    public decimal cost { get; set; } 
    
  }

  public class getBinsNotassForWH
  {
    public long warehouseID { get; set; }
    public Stock cur { get; set; }
  }
  /// <summary>
  /// Same members as addWarehouseBinItem3Data plus transferModel. Quantity, Min and Reorder are
  /// nullable, and QuantityChanged is a separate flag, so a supplied quantity and a changed
  /// quantity are two separate facts.
  /// </summary>
  public class updateWarehouseBinItemData
  {
    public int transferModel { get; set; }
    public Warehouse_BinItems whbinitem { get; set; }

    public Warehouses warehouse { get; set; }
    public WarehouseBins warehousebin { get; set; }
    public Stock stk { get; set; }
    
    public decimal? Quantity { get; set; }
    public decimal? Min { get; set; }
    public decimal? Reorder { get; set; }
    public bool QuantityChanged { get; set; }

  }

  public class addWarehouseBinItem3Data
  {
    public Warehouse_BinItems whbinitem { get; set; }

    public Warehouses warehouse { get; set; }
    public WarehouseBins warehousebin { get; set; }
    public Stock stk { get; set; }

    public decimal? Quantity { get; set; }
    public decimal? Min { get; set; }
    public decimal? Reorder { get; set; }
    public bool QuantityChanged { get; set; }

  }

    /// <summary>
    /// All three ids are non-nullable longs, so a missing one arrives as 0 beside the isNew flag.
    /// </summary>
    public class exWarehouseBinData
    {
      

        public long StockID { get; set; }
        public long warehouseID { get; set; }
        public long binID { get; set; }
        public bool isNew { get; set; }

       
    }

    public class traceForSelStockData
    {
      

        public long stockId { get; set; }
        public string SearchText { get; set; }

       
    }
    public class delWHBinTraceData
    {
      public Warehouse_Bin_TraceableItems whBinTraceItem { get; set; }

      public Stock stk { get; set; }
    }

    /// <summary>
    /// stockID may be null, while WhBinTraceableItemId always holds a value and defaults to 0.
    /// </summary>
    public class traceStockImgData
    {
        public long? stockID { get; set; }
        public long WhBinTraceableItemId { get; set; }
    }

    public class updateTracedata2
    {
        public Warehouse_Bin_TraceableItems whbtraceitems { get; set; }

        public Stock stk { get; set; }
    }

    /// <summary>
    /// Identifies the traced item by a long plus an optional asset Guid that can be null.
    /// </summary>
    public class updateTracedata
    {
        public long item { get; set; }
        public Guid? assetID { get; set; }

    }

    /// <summary>
    /// Here stk is a long id, while in the neighbouring classes the same name holds a whole Stock
    /// object.
    /// </summary>
    public class processTracedata
        {
      public mibetix.shared.ModelsEx.TempTraceableItem temptrace { get; set; }
      public long stk { get; set; }
      public string desc { get; set; }
        }

        /// <summary>
        /// Same warehouse id, bin id and isNew flag as exWarehouseBinData, without a stock id but
        /// with a serial number string.
        /// </summary>
        public class stockinexData
        {
      public long warehouseID { get; set; }
      public long binID { get; set; }
      public bool isNew { get; set; }
      public string serialnumber { get; set; }

        }

        public class stockInWHdata
        {
            public long ParentID { get; set; }
            public int stockType { get; set; }
            

        }

        public class deleteStockBun
        {
        public Stock_Bundle bund { get; set; }

        public Stock stk { get; set; }
        }

    /// <summary>
    /// This and the next two search shapes have identical members and no date bounds; MaxResults
    /// defaults to 0 if unset.
    /// </summary>
    public class searchStockPriceData
    {
        public long ParentID { get; set; }
        public int MaxResults { get; set; }
        public string SearchText { get; set; }

    }
    public class searchStkAltSupData
    {
        public long ParentID { get; set; }
        public int MaxResults { get; set; }
        public string SearchText { get; set; }

    }
    public class searchAltSupData
    {
        public long ParentID { get; set; }
        public int MaxResults { get; set; }
        public string SearchText { get; set; }

    }

    /// <summary>
    /// This passes the whole Stock, while getDefaultValData below passes only its id; both carry a
    /// decimal value.
    /// </summary>
    public class getDefaultValMarginData
    {
        public Stock Stock { get; set; }
        public decimal value { get; set; }

    }

    public class getDefaultValData
        {
            public long StockID { get; set; }
            public decimal value { get; set; }

        }
        

        /// <summary>
        /// This and the next two classes each pair a child record (supplier, price or alternate)
        /// with the Stock it belongs to.
        /// </summary>
        public class addAltSupData
        {
            public Stock_Supplier stksup { get; set; }
            public Stock stk { get; set; }
        }
        public class addPriceData
        {
            public Stock_Prices stkpr { get; set; }
            public Stock stk { get; set; }
        }

        public class addAlternateData
        {
            public Stock_Alternates stkalt { get; set; }
            public Stock stk { get; set; }
        }

    /// <summary>
    /// The update and create replies share one shape: a name string plus the affected stock list.
    /// </summary>
    public class builkUpdateStocksDataRet
    {
        public string name { get; set; }
        public List<Stock> stks { get; set; }
    }

    public class builkCreateStocksDataRet
    {
        public string name { get; set; }

        public List<Stock> stks { get; set; }
    }

    /// <summary>
    /// customerID is optional, while the other members carry the item in several selection forms.
    /// </summary>
    public class getItemCostforCust
    {
        public int? customerID { get; set; }
        public long s { get; set; }
        public QuickStockSelection qs { get; set; } 
        public QuickEstimateItemSelection qeis { get; set; }
        public Orders_Items oi { get; set; } 
    }
    public class getBinsForWHBINITNOTASS
    {
        public long? warehouseID { get; set; }
        public Stock s { get; set; }
        public List<WarehouseBins> a { get; set; }
    }

    /// <summary>
    /// All three ids are non-nullable longs, so an unset one arrives as 0.
    /// </summary>
    public class whBinAllocatedModel
  {
    public long stockID { get; set; }
    public long whid { get; set; }
    public long binid { get; set; }
  }

  public class createStocksModel
  {
    public Stock c { get; set; }
    public decimal sellingPrice { get; set; }
    public decimal quan { get; set; }
    public decimal margin { get; set; }
  }

  /// <summary>
  /// The bundle and stock simple searches share their filters, and only getStockSimpleSearch adds
  /// curStockforaltID; each filter id is nullable and can be left out.
  /// </summary>
  public class getStockBundleSimpleSearch
  {
    public int MaxResults { get; set; }
    public string searchText { get; set; }
    public int? catID { get; set; }
    public int? supID { get; set; }
    public int? catlistPID { get; set; }
    public int? catlistPSubID { get; set; }
    public int? priceListID { get; set; }
  }
    public class getThirdItemSearch
    {
      public string productURL { get; set; }
      public string store { get; set; }
    }
    public class getStockSimpleSearch
    {
      public int MaxResults { get; set; }
      public string searchText { get; set; }
      public int? catID { get; set; }
      public long? curStockforaltID { get; set; }
      public int? supID { get; set; }
      public int? catlistPID { get; set; }
      public int? catlistPSubID { get; set; }
      public int? priceListID { get; set; }
    }

    /// <summary>
    /// The document, note and reminder searches below share ParentID, date bounds, MaxResults and
    /// SearchText; only this one adds isImage.
    /// </summary>
    public class getStockDocumentsModel
    {
        public long ParentID { get; set; }
        public DateTime? fromDate { get; set; }
        public DateTime? toDate { get; set; }
        public int MaxResults { get; set; }
        public string SearchText { get; set; }
        public bool isImage { get; set; }


        public getStockDocumentsModel()
        {
            
        }
    }
    public class getStockNotesModel
    {
        public long ParentID { get; set; }
        public DateTime? fromDate { get; set; }
        public DateTime? toDate { get; set; }
        public int MaxResults { get; set; }
        public string SearchText { get; set; }
        

        public getStockNotesModel()
        {
      
        }
    }

    public class getRefreshWHAssData
    {
        public Warehouses newWarehouse { get; set; }

        public getRefreshWHAssData()
        {
      
        }
    }
    public class getStockRemindersModel
    {
        public long ParentID { get; set; }
        public DateTime? fromDate { get; set; }
        public DateTime? toDate { get; set; }
        public int MaxResults { get; set; }
        public string SearchText { get; set; }


        public getStockRemindersModel()
        {
      
        }
    }


    /// <summary>
    /// Quantity and cost are paired as decimals, both defaulting to 0.
    /// </summary>
    public class stockCostDat
  {
    public decimal quantity { get; set; }
    public decimal cost { get; set; }
  }

  /// <summary>
  /// One movement row whose Display attributes supply column captions; CostPrice and MovementDate
  /// are nullable, while MovementQuantity and SellingPrice default to 0.
  /// </summary>
  public class StockMovement
  {
    [Display(Name="ID")]
    public long StockId { get; set; }
    public string Reference { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }
    [Display(Name = "Quantity")]
    public decimal MovementQuantity { get; set; }
    [Display(Name = "Cost Price")]
    public decimal? CostPrice { get; set; }
    [Display(Name = "Selling Price")]
    public decimal SellingPrice { get; set; }
    [Display(Name = "Date")]
    public DateTime? MovementDate { get; set; }

    /// <summary>
    /// A new instance holds StockIn, the enum's 0 value, until this is set.
    /// </summary>
    [Display(Name = "Type")]
    public MovementType CurrentMovementType { get; set; }

    /// <summary>
    /// Reads the Description attribute of the current type, so GoodsSold gives "Goods sold"; a
    /// value that is not a named member gives null.
    /// </summary>
    public string GetDescMovementType
    {
      get
      {
        return CurrentMovementType.GetDescription();
      }
    }

    /// <summary>
    /// MemberwiseClone copies every field shallowly, then each string is replaced by a new copy,
    /// with null turned into an empty string. A movement whose Reference is null therefore clones
    /// with Reference "". The numeric, enum and date fields are values and keep what they held.
    /// </summary>
    public StockMovement Clone()
    {
      var clone = (StockMovement)MemberwiseClone();
      clone.Reference = string.Copy(Reference ?? string.Empty);
      clone.Name = string.Copy(Name ?? string.Empty);
      clone.Description = string.Copy(Description ?? string.Empty);
      clone.MovementDate = MovementDate.HasValue ? MovementDate.Value : null;

      return clone;
    }

    /// <summary>
    /// Only StockIn is numbered explicitly; the rest follow in order, so StockAdjustments is 1,
    /// GoodsReceived 3, GoodsSold 7, InitialMovement 8 and None 9. Inserting or reordering members
    /// shifts every later number.
    /// </summary>
    public enum MovementType
    {
      [System.ComponentModel.Description("Inventory In")]
      StockIn = 0,
      [System.ComponentModel.Description("Inventory Out")]
      StockAdjustments,
      [System.ComponentModel.Description("Inventory Movement")]
      StockMovements,
       [System.ComponentModel.Description("Goods Received")]
      GoodsReceived,
       [System.ComponentModel.Description("Goods Returned")]
        GoodsReturned,
        [System.ComponentModel.Description("Goods used on Job")]
      GoodsUsedOnJob,
      [System.ComponentModel.Description("Goods sold on Invoice")]
      GoodsSoldOnInvoice, 
      [System.ComponentModel.Description("Goods sold")] 
      GoodsSold, 

      [System.ComponentModel.Description("Initial Movement")]
      InitialMovement,
      [System.ComponentModel.Description("No type")]
      None
    }
  }

  public static class EnumExtension
  {
    /// <summary>
    /// Looks up the member name, then its field, then a DescriptionAttribute on that field; if any
    /// step finds nothing, the result is null, not the member name. A value such as
    /// (MovementType)42 has no name and returns null, and a null argument throws at GetType.
    /// </summary>
    public static string GetDescription(this Enum value)
    {
      Type type = value.GetType();
      string name = Enum.GetName(type, value);
      if (name != null)
      {
        System.Reflection.FieldInfo field = type.GetField(name);
        if (field != null)
        {
          System.ComponentModel.DescriptionAttribute attr =
                 Attribute.GetCustomAttribute(field,
                          typeof(System.ComponentModel.DescriptionAttribute)) as System.ComponentModel.DescriptionAttribute;
          if (attr != null)
          {
            return attr.Description;
          }
        }
      }
      return null;
    }

    /// <summary>
    /// The int codes are not the enum's own numbers: 1 gives StockIn (0), 2 StockAdjustments (1), 3
    /// StockMovements (2), 4 GoodsSold (7) and 5 InitialMovement (8). Every other int, 0 and
    /// negatives included, gives None, and GoodsReceived, GoodsReturned, GoodsUsedOnJob and
    /// GoodsSoldOnInvoice are never returned.
    /// </summary>
    public static StockMovement.MovementType ConvertToMovementType(this int value)
    {
      switch (value)
      {
        case 1:
          return StockMovement.MovementType.StockIn;
        case 2:
          return StockMovement.MovementType.StockAdjustments;
        case 3:
          return StockMovement.MovementType.StockMovements;
        case 4:
          return StockMovement.MovementType.GoodsSold;
        case 5:
          return StockMovement.MovementType.InitialMovement;
        default:
          return StockMovement.MovementType.None;

      }
    }
  }

  public class stockPriceCreateData
  {
    public string name { get; set; }
    public string FName { get; set; }
    public bool isInventory { get; set; }
  }

  public class stockPriceDelData
  {
    public int plid { get; set; }
  }

  /// <summary>
  /// In this class only the SelectedWarehouse setter raises events; SelectedBin and
  /// SelectedWarehouseBin change silently when set directly.
  /// </summary>
  public class TransferModel : INotifyPropertyChanged
  {
    public Warehouse_BinItems SelectedBin { get; set; }

    private Warehouses selectedWarehouse;

    public Warehouses SelectedWarehouse
    {
      get { return selectedWarehouse; }
      set
      {
        // The field is stored before AllWarehouse_Bins is announced and read, so both the event
        // and the default bin reflect the new warehouse.
        selectedWarehouse = value;
        OnPropertyChanged("AllWarehouse_Bins");

        // A null value gives a null bin, because AllWarehouse_Bins then returns null.
        // A warehouse with no bins gives a null bin.
        SelectedWarehouseBin = AllWarehouse_Bins?.FirstOrDefault();
        OnPropertyChanged("SelectedWarehouseBin");
      }
    }

    public WarehouseBins SelectedWarehouseBin { get; set; }

    /// <summary>
    /// Each read builds a new list from the warehouse's WarehouseBins, so edits to the returned
    /// list leave the warehouse untouched and two reads give two separate lists. If WarehouseBins
    /// is null, the List constructor throws ArgumentNullException.
    /// </summary>
    public List<WarehouseBins> AllWarehouse_Bins
    {
      get {
        if (SelectedWarehouse != null)
          return new List<WarehouseBins>(SelectedWarehouse.WarehouseBins);
        return null;
      }
   
   }

    public event PropertyChangedEventHandler PropertyChanged;
    protected virtual void OnPropertyChanged(string propertyName)
    {
      // The handler is copied to a local before the null check, so a subscriber removed on another
      // thread between check and call cannot cause a null invocation.
      PropertyChangedEventHandler handler = PropertyChanged;
      if (handler != null)
        handler(this, new PropertyChangedEventArgs(propertyName));
    }
  }

  /// <summary>
  /// A bool plus a data string; TaxCodesDataRet below has the same two members.
  /// </summary>
  public class WarehouseBinsDataRet
  {
    public bool value { get; set; }
    public string data { get; set; }

  }
  public class WarehouseBinsData
  {
    public List<WarehouseBins> spareDDtoSet { get; set; }
    public long wareHouseID { get; set; }
  }

  public class getWarehouseBinTraceableDocumentsModel
  {
    public long ParentID { get; set; }
    public DateTime? fromDate { get; set; }
    public DateTime? toDate { get; set; }
    public int MaxResults { get; set; }
    public string SearchText { get; set; }
    public bool isImage { get; set; }

    public getWarehouseBinTraceableDocumentsModel()
    {

    }
  }

  /// <summary>
  /// purch and value are nullable ints, while refs, valtext and compID are strings that default to
  /// null.
  /// </summary>
  public class createTaxCodesDataRet
  {
    public int? purch { get; set; }
    public string refs { get; set; }
    public int? value { get; set; }
    public string valtext { get; set; }

    public string compID { get; set; }

  }
  public class TaxCodesDataRet
  {
    public bool value { get; set; }
    public string data { get; set; }
  }

}
