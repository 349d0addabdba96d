/*
 * Single traceable unit inside a warehouse bin item, identified by serial number, barcode, QR code
 * or data-matrix text. It carries cost, price, receipt date, two warranty periods, and optional
 * links to an asset, an originating asset, and an asset type and subtype. WhBinItemId and
 * WhBinItem tie it to its parent Warehouse_BinItems, which counts it as unsold while IsPicked is
 * false or null and no quote line on that parent names its WhBinTraceableItemId. Change
 * notification is raised only through UpdateProp, so callers must call it after editing values a
 * view is bound to.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Net.Http;
using System.Net.Http.Json;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.Services;
using System.Runtime.CompilerServices;
using System.ComponentModel.Design;

namespace mibetix.shared.ModelsCore
{
    public class Warehouse_Bin_TraceableItems : INotifyPropertyChanged
    {
        private IServiceProvider _SP;
        public Warehouse_Bin_TraceableItems()
        {
            Documents = new List<Documents>();
            HierarchyCompanyLookup = new List<HierarchyCompanyLookup>();
        }

        public long WhBinTraceableItemId { get; set; }
        public string SerialNumber { get; set; }
        public string Barcode { get; set; }
        public decimal? Cost { get; set; }
        public decimal? Price { get; set; }
        public DateTime? LastUpdated { get; set; }
        public DateTime? DateReceived { get; set; }
        public Guid? ERPRef { get; set; }
        public long WhBinItemId { get; set; }
        public decimal? Quantity { get; set; }
        /// <summary>
        /// Nullable, and Warehouse_BinItems treats null and false the same when deciding whether
        /// the unit is still unsold.
        /// </summary>
        public bool? IsPicked { get; set; }
        public Guid? AssetID { get; set; }
        public DateTime? Warranty1StartT { get; set; }
        public DateTime? Warranty1EndT { get; set; }
        public DateTime? Warranty2StartT { get; set; }
        public DateTime? Warranty2EndT { get; set; }
        public string QRCode { get; set; }
        public string DataMatrix { get; set; }
        public Guid? OriginatingAssetID { get; set; }
        public string Description { get; set; }
        public int? AssetTypeID { get; set; }
        public int? AssetSubTypeID { get; set; }

        public virtual Assets Asset { get; set; }
        public virtual Assets_SubTypes AssetSubType { get; set; }
        public virtual Assets_Types AssetType { get; set; }
        public virtual Assets OriginatingAsset { get; set; }
        public virtual Warehouse_BinItems WhBinItem { get; set; }


        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }


        /// <summary>
        /// tempImage, TraceEditId, TTraceEditId and stockName are plain settable values that
        /// nothing in this class reads or fills.
        /// </summary>
        public string tempImage { get; set; }

        public long? TraceEditId { get; set; }
        public string TTraceEditId { get; set; }

        public string stockName { get; set; }

        public void UpdateProp(string propName)
        {
            this.OnPropertyChanged(propName);
        }

        public virtual ICollection<Documents> Documents { get; set; }
        public virtual ICollection<HierarchyCompanyLookup> HierarchyCompanyLookup { get; set; }
    }
}
