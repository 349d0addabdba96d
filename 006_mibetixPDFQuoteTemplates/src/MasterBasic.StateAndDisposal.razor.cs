/*
 * Keeps the MasterBasic component's display parameters, per-section hover flags and category
 * collections, and releases them when the component is disposed. DisposeAsync and Dispose both
 * empty the three category collections and dispose ObjectReference when it is set; only
 * DisposeAsync also awaits JS.DisposeAsync.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using System.Net.Http;
using System.Text.Json;
using System.Collections.ObjectModel;
using mibetix.shared.ModelsCore;
using mibetix.shared;
using mibetix.shared.Services;

namespace mibetix.PDFQuoteTemplates
{
    public partial class MasterBasic : PDFBase, IAsyncDisposable, IDisposable
    {
        /// <summary>
        /// Declared nullable, so a parent may pass null; without a supplied value it stays false.
        /// </summary>
        [Parameter]
        public bool? invisible { get; set; } = false;

        [Parameter]
        public bool? inDesign { get; set; } = false;

        [Parameter]
        public bool? inContent { get; set; } = false;

        /// <summary>
        /// Each section's hover flag starts true.
        /// </summary>
        public bool mouseOverCover = true;
        public bool mouseOverLetter = true;
        public bool mouseOverQuoteItems = true;
        public bool mouseOverAllowances = true;
        public bool mouseOverSummary = true;
        public bool mouseOverTandC = true;
        public bool mouseOverFooter = true;

        public List<Invoices_Items_Cats> _invoicecats { get; set; } = new List<Invoices_Items_Cats>();
        public ObservableCollection<Change_Orders_Cats> _changecats { get; set; } = new ObservableCollection<Change_Orders_Cats>();
        public List<Orders_Items_Cats> _ordercats { get; set; } = new List<Orders_Items_Cats>();
        ObservableCollection<QuickEstimateItemSelection> QuoteItemsGridData = new ObservableCollection<QuickEstimateItemSelection>();

        public string fixedTypeText = "";

        public async ValueTask DisposeAsync()
        {
            // Clearing an ObservableCollection raises a Reset change notification to any
            // subscribers before the lists are emptied.
            _changecats.Clear();
            _ordercats.Clear();
            _invoicecats.Clear();

            if (JS != null)
            {
                await JS.DisposeAsync();
            }

            if(ObjectReference != null) { ObjectReference?.Dispose(); }        

        }

        /// <summary>
        /// Clears the same collections and ObjectReference as DisposeAsync but does not touch JS.
        /// </summary>
        public async void Dispose()
        {
            _changecats.Clear();
            _ordercats.Clear();
            _invoicecats.Clear();

            if (ObjectReference != null) { ObjectReference?.Dispose(); }

        }
    }
}
