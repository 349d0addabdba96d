/*
 * Holds one change-order category with its items, plus client-side state: string totals, nullable
 * new, updated and deleted flags, the cathasJobs, cathasQR and isExpanded flags, a temporary ID
 * and an observable grid collection. It implements INotifyPropertyChanged, but its auto-properties
 * do not raise the event; only a call to OnPropertyChanged does.
 */
using mibetix.shared.ModelsCore;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace mibetix.shared.ModelsCore
{
    public class Change_Orders_Cats:INotifyPropertyChanged, IDisposable, IAsyncDisposable
    {
        public async ValueTask DisposeAsync()
        {
        }

        public async void Dispose()
        {
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public long ChangeCatID { get; set; }
        public string? Name { get; set; }
        public string? Notes { get; set; }
        public Nullable<long> DisplayOrder { get; set; }
        public Nullable<long> ChangeID { get; set; }
        public Nullable<int> ItemIndex { get; set; }
        public Nullable<long> Discount { get; set; }


        /// <summary>
        /// Totals are kept as text, unlike the decimal catVarTotal, so summing them needs parsing
        /// first.
        /// </summary>
        public string? totalAmount { get; set; } 
        public string? totalCost { get; set; }
        public string? totalTax { get; set; }
        /// <summary>
        /// These flags are nullable, so null is a state distinct from false; the bools below are
        /// non-nullable and start false.
        /// </summary>
        public Nullable<bool> isNew { get; set; }
        public Nullable<bool> isUpdated { get; set; }
        public Nullable<bool> isDeleted { get; set; }
        public bool cathasJobs { get; set; }
        public bool cathasQR { get; set; }
        public bool isExpanded { get; set; }
        public long tempIDCat { get; set; }
        public Nullable<decimal> catVarTotal { get; set; }
        #region

        public virtual ICollection<Change_Order_Items> Change_Order_Items { get; set; } = new List<Change_Order_Items>();


        #endregion

        /// <summary>
        /// A public field rather than a property, starting as an empty ObservableCollection that
        /// raises change events on add and remove.
        /// </summary>
        public ObservableCollection<QuickEstimateItemSelection> QuoteItemsGridData =
        new ObservableCollection<QuickEstimateItemSelection>();
    }
}
