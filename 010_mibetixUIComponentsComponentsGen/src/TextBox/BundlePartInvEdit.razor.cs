/*
 * Razor component code-behind for one bundle line of an order or quote, taking a Stock_Bundle item
 * plus many parent-supplied delegates as parameters. Each UI handler sets wasActionPrev and
 * forwards its arguments to the matching parent delegate. The component does not change the item
 * itself. Rendering is throttled: OnParametersSet compares the item's ID, cost, discount, price,
 * totals and the editing flag with snapshots from the previous pass, and ShouldRender returns the
 * result. Disposal releases the DotNetObjectReference if one is held.
 */
using MatBlazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Http;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Spinner;
using System.Collections.ObjectModel;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using static System.Net.WebRequestMethods;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    using RenameField = mibetix.shared.ModelsCore.RenameField;
    [Microsoft.AspNetCore.Components.Route("/GenericControls/BundlePartInvEdit")]
    public partial class BundlePartInvEdit : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Released by DisposeOld, DisposeAsync and Dispose, whichever runs.
        /// </summary>
        private DotNetObjectReference<BundlePartInvEdit>? ObjectReference;
        public Orders PageData { get; set; } = new Orders() { };
        private DropDownListField<MiniUOM> invUnits;
        private DropDownListField<MiniTaxCodes> TaxCodeDD;
        public string warningText;
        /// <summary>
        /// Set to true by every forwarding handler so that the next OnParametersSet renders even
        /// when no tracked value changed; that method resets it to false.
        /// </summary>
        private bool wasActionPrev = false;
        /// <summary>
        /// Computed in OnParametersSet and returned from ShouldRender; Blazor does not consult
        /// ShouldRender for the first render.
        /// </summary>
        private bool shouldRender;
        private SfSpinner SpinnerObj;

        private Stock_Bundle _value { get; set; }
        [Parameter]
        public Stock_Bundle quoteitemdataValue
        {
            get
            { return _value; }
            set
            {
                // Uses the type's default equality, so assigning an equal item does not raise
                // quoteitemdataValueChanged again.
                if (EqualityComparer<Stock_Bundle>.Default.Equals(value, _value))
                    return;

                _value = value;
                // The returned task is not awaited, so the parent's change handler runs
                // fire-and-forget during parameter assignment.
                quoteitemdataValueChanged.InvokeAsync(value);
            }
        }

        [Parameter]
        public EventCallback<Stock_Bundle> quoteitemdataValueChanged { get; set; }
        [Parameter]
        public int windowHeight { get; set; }
        [Parameter]
        public int windowWidth { get; set; }
        /// <summary>
        /// Parent delegates here are invoked with Invoke or a direct call and no null check, so the
        /// parent must supply every one whose handler can be reached.
        /// </summary>
        [Parameter]
        public Action<Boolean> SetEditingLBI { get; set; }


        [Parameter]
        public Orders_Items_Cats ordercat { get; set; }

        [Parameter]
        public Stock curS { get; set; }

        [Parameter]
        public Action<Boolean> processRequestbutton { get; set; }

        [Parameter]
        public Action<Stock_Bundle> priceKey { get; set; }

        [Parameter]
        public Action<Stock_Bundle> costKey { get; set; }

        [Parameter]
        public Action<Stock_Bundle> discKey { get; set; }

        [Parameter]
        public Action<Stock_Bundle> onQuanKey { get; set; }


        [Parameter]
        public Action<MouseEventArgs, Stock_Bundle> listViewTakeOffClickedP { get; set; }

        [Parameter]
        public Action<MouseEventArgs, Stock_Bundle> listViewItemClickedP { get; set; }

        [Parameter]
        public Action<long> qrpopupLinkClickedP { get; set; }

        [Parameter]
        public Action<bool> taxCodesEditClicked { get; set; }

        [Parameter]
        public Action<Stock_Bundle> listViewBundleItemClickedP { get; set; }

        private StockAssetTraceDropDownListField stockAssetTraceDropDownListField { get; set; }

        [Parameter]
        public bool isEditingItem { get; set; } = false;

        /// <summary>
        /// Snapshot of isEditingItem from the previous OnParametersSet, used to detect a toggle of
        /// editing mode.
        /// </summary>
        public bool isEditingItemPrev { get; set; } = false;

        [CascadingParameter(Name = "renameFields")]
        private List<RenameField> renameFields { get; set; }

        [CascadingParameter(Name = "regionalVocab")]
        private List<RegionalVocab> regionalVocab { get; set; }

        private StockDropDownListField stockDropDownListField { get; set; }

        [Parameter]
        public Action<Stock_Bundle> deleteItemP { get; set; }

        [Parameter]
        public Action<MouseEventArgs, Stock_Bundle> listViewItemEditClickedP { get; set; }

        /// <summary>
        /// Tax codes and units of measure default to empty collections when the parent passes
        /// nothing.
        /// </summary>
        [Parameter]
        public ObservableCollection<MiniTaxCodes> _taxCodes { get; set; } = new ObservableCollection<MiniTaxCodes>();

        [Parameter]
        public ObservableCollection<MiniUOM> _Measures { get; set; } = new ObservableCollection<MiniUOM>();


        [Parameter]
        public Action<MouseEventArgs> startdrag { get; set; }

        [Parameter]
        public Action<MouseEventArgs, long> startup { get; set; }

        [Parameter]
        public Action<MouseEventArgs, long> startdown { get; set; }

        [Parameter]
        public Action<long> EditStockClickedP { get; set; }

        [Parameter]
        public Action<int?, Stock_Bundle> taxChangedP { get; set; }

        [Parameter]
        public Action<int?, Stock_Bundle> unitChangedP { get; set; }

        [Parameter]
        public Action<string> editStatusP { get; set; }

        [Parameter]
        public Action<int, Stock_Bundle, ObservableCollection<Stock_Bundle>> createCalledManP { get; set; }

        [Parameter]
        public Action<Stock_Bundle, long, long, ObservableCollection<Stock_Bundle>> onRowFilterTraceChangeP { get; set; }
        [Parameter]
        public Action<Stock_Bundle, long?, MiniBrowseStock> onRowFilterInvChangeP { get; set; }

        public string DocumentPath { get; set; }

        [Inject]
        public PermissionsMethodsClient permMethods { get; set; }

        public MatTheme theme = new MatTheme()
        {
            Primary = "#03a9f4",
            Secondary = "#4caf50",
            OnSecondary = "#4caf50",
        };

        public SfButton OkBtn = new SfButton()
        {
            Content = "Save",
            IsPrimary = true,
        };


        /// <summary>
        /// Compares the current item with the snapshot fields from the last call, then refreshes
        /// the snapshot. For example, if the parent passes the same item again with Price still 10
        /// and nothing else changed, shouldRender becomes false. A change to Price 12 makes it
        /// true.
        /// </summary>
        protected override void OnParametersSet()
        {

            // With a null item every lifted comparison against the stored decimal or long is
            // false, so a null item always yields shouldRender true.
            if (quoteitemdataValue?.StockID == prevOrderItemID
&& quoteitemdataValue?.Cost == prevOrderItemCost
&& quoteitemdataValue?.Discount == prevOrderItemDiscount
&& quoteitemdataValue?.Price == prevOrderItemPrice
&& quoteitemdataValue?.totalPrice == prevOrderItemTotalPrice
&& quoteitemdataValue?.totalCost == prevOrderItemTotalCost
&& (isEditingItem == isEditingItemPrev)
&& !wasActionPrev
)
            {
                shouldRender = false;
            }
            else
            {
                shouldRender = true;
            }


            // Null values are stored as zero, so after a null item the next non-null item is
            // compared against zeros.
            prevOrderItemID = quoteitemdataValue?.StockID ?? 0;
            prevOrderItemCost = quoteitemdataValue?.Cost ?? 0m;
            prevOrderItemDiscount = quoteitemdataValue?.Discount ?? 0m;
            prevOrderItemPrice = quoteitemdataValue?.Price ?? 0m;
            prevOrderItemTotalPrice = quoteitemdataValue?.totalPrice ?? 0m;
            prevOrderItemTotalCost = quoteitemdataValue?.totalCost ?? 0m;
            // Clears the action flag once it has been consumed, so one handler call forces only
            // one extra render pass.
            wasActionPrev = false;
            // Stored after the comparison so the next call can detect a change of editing mode.
            isEditingItemPrev = isEditingItem;

            // override shouldRender logic if handled custom in parent pages
            if (quoteitemdataValue?.overrideRender == true) { shouldRender = true; quoteitemdataValue.overrideRender = false; }
        }




        public bool Checked { get; set; } = true;
        /// <summary>
        /// Returns the value prepared in OnParametersSet; StateHasChanged calls between parameter
        /// passes use that same stored value.
        /// </summary>
        protected override bool ShouldRender()
        {

            return shouldRender;
        }
        public async void openBrowse()
        {
        }

        private string oddEven()
        {
            // Dereferences quoteitemdataValue without a null check, so it must be set before
            // markup calls this.
            if (quoteitemdataValue.isEven) { return "evencss"; } else { return "oddcss"; }
        }
        /// <summary>
        /// Same pattern as the other handlers: mark an action so the following parameter pass
        /// re-renders, then hand the arguments to the parent unchanged.
        /// </summary>
        private async void onRowFilterInvChange(Stock_Bundle s, long? args, MiniBrowseStock stockmini)
        {
            wasActionPrev = true;
            onRowFilterInvChangeP.Invoke(s, args, stockmini);
        }
        private async void onRowFilterTraceChange(Stock_Bundle s, long args, long quoteItemID, ObservableCollection<Stock_Bundle> QuoteItemsGridData)
        {
            wasActionPrev = true;
            onRowFilterTraceChangeP.Invoke(s, args, quoteItemID, QuoteItemsGridData);
        }


        public async void editStatus(string args)
        {
            wasActionPrev = true;
            editStatusP.Invoke(args);
        }



        public async void setFocusedStockType(bool args)
        {
        }
        public async void setFocusedStockTax(bool args)
        {
        }



        /// <summary>
        /// Marks the action and requests a render, waits 100 ms, then passes the new checked state
        /// to the parent. The render request only takes effect if shouldRender is currently true.
        /// </summary>
        public async void changeCB(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool> args)
        {
            wasActionPrev = true;
            this.StateHasChanged();
            await Task.Delay(100);

            processRequestbutton(args.Checked);

        }


        /// <summary>
        /// Ignores its argument and always signals the parent with true.
        /// </summary>
        public void editTaxCodes(string args)
        {
            wasActionPrev = true;
            taxCodesEditClicked(true);
        }

        /// <summary>
        /// Receives an edit context and field name but performs no work.
        /// </summary>
        public void setMessageStore(EditContext args, string fieldN)
        {
        }

        /// <summary>
        /// Forwards the index, item and whole grid collection, so the parent can act on sibling
        /// rows.
        /// </summary>
        public async void createCalledMan(int args, Stock_Bundle quoteitem, ObservableCollection<Stock_Bundle> QuoteItemsGridData)
        {
            wasActionPrev = true;
            createCalledManP.Invoke(args, quoteitem, QuoteItemsGridData);

        }


        /// <summary>
        /// Tax and unit changes pass the selected ID, which may be null, with the affected item.
        /// </summary>
        public async void taxChanged(int? s, Stock_Bundle ts)
        {
            wasActionPrev = true;
            taxChangedP.Invoke(s, ts);
        }
        /// <summary>
        /// Forwards only the stock ID, not the bundle item.
        /// </summary>
        protected async void EditStockClicked(long stockID)
        {
            wasActionPrev = true;
            EditStockClickedP.Invoke(stockID);
        }

        public async void unitChanged(int? s, Stock_Bundle ts)
        {
            wasActionPrev = true;
            unitChangedP.Invoke(s, ts);

        }

        public async void deleteItem(Stock_Bundle selectedConts)
        {
            wasActionPrev = true;
            deleteItemP.Invoke(selectedConts);

        }

        public async void listViewBundleItemClicked(Stock_Bundle qs)
        {
            wasActionPrev = true;
            listViewBundleItemClickedP.Invoke(qs);
        }

        public async void listViewItemEditClicked(MouseEventArgs args, Stock_Bundle qs)
        {
            wasActionPrev = true;
            listViewItemEditClickedP.Invoke(args, qs);
        }
        public async void listViewItemClicked(MouseEventArgs args, Stock_Bundle qs)
        {
            wasActionPrev = true;
            listViewItemClickedP.Invoke(args, qs);
        }
        public async void listViewTakeOffClicked(MouseEventArgs args, Stock_Bundle qs)
        {
            wasActionPrev = true;
            listViewTakeOffClickedP.Invoke(args, qs);
        }


        protected override async Task OnInitializedAsync()
        {

        }

        private async void qrpopupLinkClicked(long args)
        {
            wasActionPrev = true;
            qrpopupLinkClickedP.Invoke(args);
        }

        /// <summary>
        /// Forwards to discKey; the price and cost handlers below follow the same pattern.
        /// </summary>
        public async void discasmin(Stock_Bundle s)
        {
            wasActionPrev = true;
            discKey.Invoke(s);
        }

        public async void onPriceKey(Stock_Bundle s)
        {
            wasActionPrev = true;
            priceKey.Invoke(s);
        }

        public async void onCostKey(Stock_Bundle s)
        {
            wasActionPrev = true;
            costKey.Invoke(s);
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {

        }
        /// <summary>
        /// All three disposal paths do the same check and release, so any one of them frees the
        /// reference.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null) { ObjectReference?.Dispose(); }
        }


        public async ValueTask DisposeAsync()
        {
            if (ObjectReference != null) { ObjectReference?.Dispose(); }
        }
        public async void Dispose()
        {
            if (ObjectReference != null) { ObjectReference?.Dispose(); }
        }

        private string classODDEVEN = "";

        public bool CanRender { get; set; }

        /// <summary>
        /// Parameter accepted from the parent; no logic in this file reads it.
        /// </summary>
        [Parameter]
        public long countryID { get; set; }

        /// <summary>
        /// Snapshot values written only by OnParametersSet and compared there on the next pass;
        /// they start at zero.
        /// </summary>
        public long prevOrderItemID { get; set; } = 0;
        public decimal prevOrderItemCost { get; set; } = 0;
        public decimal prevOrderItemPrice { get; set; } = 0;
        public decimal prevOrderItemDiscount { get; set; } = 0;
        public decimal prevOrderItemTotalPrice { get; set; } = 0;
        public decimal prevOrderItemTotalCost { get; set; } = 0;
        private int ddParentID { get; set; }

    }
}
