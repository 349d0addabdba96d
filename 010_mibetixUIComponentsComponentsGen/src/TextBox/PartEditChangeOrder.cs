/*
 * Renders one line item of a change-order category as a Blazor component and hands nearly every
 * user action up to the parent through Action parameters. Rendering is throttled: OnParametersSet
 * compares the item's key figures, selection, order and editing flag against snapshots from the
 * previous call, and ShouldRender allows a repaint only when one of them changed, when the item's
 * overrideRender flag is set, or when a handler has set wasActionPrev since the last parameter
 * set. Step buttons drive the Syncfusion numeric boxes and then report the price, cost or discount
 * change to the parent. OnInitializedAsync tags the item with a per-instance panelID that the edit
 * callbacks pass back.
 */
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Lists;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using System.Collections.ObjectModel;
using System.Net.Http.Json;
using mibetix.shared.ModelsAuthCore;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using MatBlazor;
using Syncfusion.Blazor.Spinner;
using static System.Runtime.InteropServices.JavaScript.JSType;
using System.ComponentModel;
using static System.Collections.Specialized.BitVector32;
using static System.Net.WebRequestMethods;
using static System.Net.Mime.MediaTypeNames;
using Syncfusion.Blazor.ProgressBar;
using RestSharp;
using Syncfusion.Blazor.Data;
using System.Net.Mail;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    using RenameField = mibetix.shared.ModelsCore.RenameField;
    [Route("/GenericControls/PartEditChangeOrder")]
    public partial class PartEditChangeOrder : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// JS interop handle to this component; in this class it is only ever released, by
        /// DisposeOld.
        /// </summary>
        private DotNetObjectReference<PartEditChangeOrder> ObjectReference;
        private AlertDialog bunDescAlert;
        /// <summary>
        /// nqunbut is the quantity box; the step handlers below pair nbut1 with the price callback,
        /// nbut2 with the discount callback and nbut3 with the cost callback.
        /// </summary>
        private SfNumericTextBox<decimal> nqunbut;
        private SfNumericTextBox<decimal?> nbut1;
        private SfNumericTextBox<decimal?> nbut2;
        private SfNumericTextBox<decimal?> nbut3;
        private SfNumericTextBox<decimal?> nbut4;
        private DropDownListField<MiniUOM> invUnits;
        private DropDownListField<MiniTaxCodes> TaxCodeDD;
        public string warningText;
        /// <summary>
        /// Set by each handler that forwards an action to the parent. The next OnParametersSet
        /// counts it as a change, which forces one render, and then clears it.
        /// </summary>
        private bool wasActionPrev = false;
        /// <summary>
        /// Result of the last OnParametersSet comparison, returned by ShouldRender. StateHasChanged
        /// calls also pass through ShouldRender, so they repaint only while this is true.
        /// </summary>
        private bool shouldRender = false;
        /// <summary>
        /// Set by listViewItemEditClicked and reset by listViewItemEditClickedMain.
        /// </summary>
        public bool doneClick = false;
        private SfSpinner SpinnerObj;
        private QuickEstimateItemSelection _value;

        [Inject]
        public IJSRuntime JsRuntime { get; set; }

        [Parameter]
        public QuickEstimateItemSelection quoteitemdataValue
        {
            get => _value;
            // A value is stored only when it differs by the type's Equals. Each stored change
            // raises quoteitemdataValueChanged so a two-way binding in the parent sees it. The
            // returned task is not awaited.
            set
            {
                if (EqualityComparer<QuickEstimateItemSelection>.Default.Equals(value, _value))
                    return;

                _value = value;
                quoteitemdataValueChanged.InvokeAsync(value);
            }
        }

        [Parameter]
        public EventCallback<QuickEstimateItemSelection> quoteitemdataValueChanged { get; set; }

        [Parameter]
        public int windowHeight { get; set; }

        [Parameter]
        public int windowWidth { get; set; }

        [Parameter]
        public Action<bool> SetEditingLBI { get; set; }
        [Parameter]
        public Action<bool> openBroweses { get; set; }
        [Parameter]
        public Change_Orders_Cats ordercat { get; set; }
        [Parameter]
        public long curSID { get; set; }
        [Parameter]
        public bool curSisRequest { get; set; }
        [Parameter]
        public Action<bool> processRequestbutton { get; set; }
        [Parameter]
        public Action<QuickEstimateItemSelection> priceKey { get; set; }
        [Parameter]
        public Action<QuickEstimateItemSelection> costKey { get; set; }
        [Parameter]
        public Action<QuickEstimateItemSelection> discKey { get; set; }
        [Parameter]
        public Action<MouseEventArgs, QuickEstimateItemSelection, Change_Orders_Cats> listViewTakeOffClickedP { get; set; }

        [Parameter]
        public Action<MouseEventArgs, QuickEstimateItemSelection, Change_Orders_Cats> listViewItemClickedP { get; set; }


        [Parameter]
        public Action<long, Change_Orders_Cats> qrpopupLinkClickedP { get; set; }


        [Parameter]
        public Action<bool> taxCodesEditClicked { get; set; }

        [Parameter]
        public Action<QuickEstimateItemSelection, Change_Orders_Cats> listViewBundleItemClickedP { get; set; }


        StockAssetTraceDropDownListField stockAssetTraceDropDownListField {  get; set; }

        [Parameter]
        public bool isEditingItem { get; set; }

        /// <summary>
        /// Editing flag as of the previous OnParametersSet, compared with isEditingItem to detect a
        /// switch into or out of edit mode.
        /// </summary>
        public bool isEditingItemPrev { get; set; } = false;

        [CascadingParameter(Name = "renameFields")]
        List<RenameField> renameFields { get; set; }

        [CascadingParameter(Name = "regionalVocab")]
        List<RegionalVocab> regionalVocab { get; set; }
        StockDropDownListField stockDropDownListField { get; set; }

        [Parameter]
        public Action<QuickEstimateItemSelection, ObservableCollection<QuickEstimateItemSelection>, long, bool> deleteItemP { get; set; }

        [Parameter]
        public Action<MouseEventArgs, QuickEstimateItemSelection, Change_Orders_Cats, string> listViewItemEditClickedP { get; set; }

        [Parameter]
        public Action<MouseEventArgs> startdrag { get; set; }

        [Parameter]
        public Action<MouseEventArgs, long?, long> startup { get; set; }

        [Parameter]
        public Action<MouseEventArgs, long?, long> startdown { get; set; }
        [Parameter]
        public Action<long> EditStockClickedP { get; set; }

        [Parameter]
        public Action<int?, QuickEstimateItemSelection> taxChangedP { get; set; }
        [Parameter]
        public Action<int?, QuickEstimateItemSelection> unitChangedP { get; set; }

        [Parameter]
        public Action<string> editStatusP { get; set; }

        [Parameter]
        public Action<string, int, QuickEstimateItemSelection, ObservableCollection<QuickEstimateItemSelection>> createCalledManP { get; set; }

        [Parameter]
        public Action<string, int, QuickEstimateItemSelection, ObservableCollection<QuickEstimateItemSelection>> createCalledManAddP { get; set; }
        [Parameter]
        public Action<QuickEstimateItemSelection, long, long, ObservableCollection<QuickEstimateItemSelection>, Change_Orders_Cats> onRowFilterTraceChangeP { get; set; }


        [Parameter]
        public Action<QuickEstimateItemSelection, long?, long, ObservableCollection<QuickEstimateItemSelection>, Change_Orders_Cats, MiniBrowseStock> onRowFilterInvChangeP { get; set; }
        public string DocumentPath { get; set; }
        [Inject]
        public PermissionsMethodsClient permMethods { get; set; }

        public bool CanRender { get; set; }
        [Parameter]
        public long countryID {  get; set; }

        /// <summary>
        /// Snapshots taken at the end of each OnParametersSet. Nulls are stored as 0, except the
        /// unit, which keeps null. A null Price, Cost or Discount therefore never matches its
        /// stored 0, and shouldRender stays true on every parameter set.
        /// </summary>
        public long prevOrderItemID { get; set; } = 0;
        public decimal prevOrderItemCost { get; set; } = 0;
        public decimal prevOrderItemPrice { get; set; } = 0;
        public decimal prevOrderItemDiscount { get; set; } = 0;
        public decimal prevOrderItemTotalPrice { get; set; } = 0;
        public decimal prevOrderItemTotalCost { get; set; } = 0;
        public int? prevUnitofMeasureID { get; set; } = 0;

        protected override void OnParametersSet()
        {
            // Renders unless every compared value matches its snapshot and no action is pending.
            // Example: the first call with OrderItemID 5 differs from the initial 0 and renders. A
            // second call with identical values and wasActionPrev false yields false and skips the
            // render. A null item makes each lifted comparison false, so it always renders.
            this.shouldRender = !(quoteitemdataValue?.OrderItemID == prevOrderItemID && quoteitemdataValue?.Cost == prevOrderItemCost && quoteitemdataValue?.Discount == prevOrderItemDiscount && quoteitemdataValue?.Price == prevOrderItemPrice && quoteitemdataValue?.totalPrice == prevOrderItemTotalPrice && quoteitemdataValue?.totalCost == prevOrderItemTotalCost && isEditingItem == isEditingItemPrev && quoteitemdataValue?.UnitofMeasureID == prevUnitofMeasureID && quoteitemdataValue?.reOrd == prevreOrd && quoteitemdataValue?.isSelected == preisSelected && !wasActionPrev);
            // The snapshots are refreshed only after the comparison, so the next call compares
            // against this call's values.
            prevOrderItemID = quoteitemdataValue?.OrderItemID ?? 0;
            prevOrderItemCost = quoteitemdataValue?.Cost ?? 0;
            prevOrderItemDiscount = quoteitemdataValue?.Discount ?? 0;
            prevOrderItemPrice = quoteitemdataValue?.Price ?? 0;
            prevOrderItemTotalPrice = quoteitemdataValue?.totalPrice ?? 0;
            prevOrderItemTotalCost = quoteitemdataValue?.totalCost ?? 0;
            prevUnitofMeasureID = quoteitemdataValue?.UnitofMeasureID;
            preisSelected = quoteitemdataValue?.isSelected ?? false;
            // Clearing the flag here limits a handler's action to exactly one forced render.
            this.wasActionPrev = false;
            this.isEditingItemPrev = isEditingItem;
            prevreOrd = quoteitemdataValue?.reOrd;
            // overrideRender is a one-shot request on the item itself. It forces this render and
            // is reset so the next parameter set is compared normally. The null-conditional test
            // guarantees the item is non-null inside.
            if(quoteitemdataValue?.overrideRender ?? false)
            {
                shouldRender = true;
                quoteitemdataValue.overrideRender = false;

            }
        }

        /// <summary>
        /// Blazor always performs a component's first render, so this gate affects only later
        /// renders.
        /// </summary>
        protected override bool ShouldRender()
        {
            return shouldRender;
        }

        /// <summary>
        /// Picks the row CSS class. Edit mode takes precedence over even/odd striping and uses a
        /// separate class on iOS and Android. The item must be non-null.
        /// </summary>
        string oddEven()
        {
            if(quoteitemdataValue.isEdit)
            {
                if (OperatingSystem.IsIOS() || OperatingSystem.IsAndroid())
                {
                    return "selectedcssmobile";
                }
                else
                {
                    return "selectedcss";
                }
            }
            if (quoteitemdataValue.isEven)
            {
                return "evencss";
            }
            return "oddcss";
        }



        /// <summary>
        /// Steps the quantity box by 1 or 10 through the Syncfusion control. Unlike the price, cost
        /// and discount steppers, these notify no parent callback.
        /// </summary>
        public async void up1Quan(MouseEventArgs args)
        {
            await this.nqunbut.IncrementAsync(1);
        }

        public async void down1Quan(MouseEventArgs args)
        {
            await this.nqunbut.DecrementAsync(1);
        }


        public async void up10Quan(MouseEventArgs args)
        {
            await this.nqunbut.IncrementAsync(10);
        }

        public async void down10Quan(MouseEventArgs args)
        {
            await this.nqunbut.DecrementAsync(10);
        }

        /// <summary>
        /// Price steppers: change nbut1 by 1 or 10, then report the bound item, not the qest
        /// argument, through onPriceKey, which also flags the next render.
        /// </summary>
        public async void up1QuanP(MouseEventArgs args, QuickEstimateItemSelection qest)
        {
            decimal test = 1;
            await this.nbut1.IncrementAsync(test);
            this.onPriceKey(this.quoteitemdataValue);
        }

        public async void down1QuanP(MouseEventArgs args, QuickEstimateItemSelection qest)
        {
            decimal test = 1;
            await this.nbut1.DecrementAsync(test);
            this.onPriceKey(this.quoteitemdataValue);
        }


        public async void up10QuanP(MouseEventArgs args, QuickEstimateItemSelection qest)
        {
            decimal test = 10;
            await this.nbut1.IncrementAsync(test);
            this.onPriceKey(this.quoteitemdataValue);
        }

        public async void down10QuanP(MouseEventArgs args, QuickEstimateItemSelection qest)
        {
            decimal test = 10;
            await this.nbut1.DecrementAsync(test);
            this.onPriceKey(this.quoteitemdataValue);
        }


        /// <summary>
        /// Cost steppers: the same pattern on nbut3, reported through onCostKey.
        /// </summary>
        public async void up1QuanC(MouseEventArgs args, QuickEstimateItemSelection qest)
        {
            decimal test = 1;
            await this.nbut3.IncrementAsync(test);
            this.onCostKey(this.quoteitemdataValue);
        }

        public async void down1QuanC(MouseEventArgs args, QuickEstimateItemSelection qest)
        {
            decimal test = 1;
            await this.nbut3.DecrementAsync(test);
            this.onCostKey(this.quoteitemdataValue);
        }


        public async void up10QuanC(MouseEventArgs args, QuickEstimateItemSelection qest)
        {
            decimal test = 10;
            await this.nbut3.IncrementAsync(test);
            this.onCostKey(this.quoteitemdataValue);
        }

        public async void down10QuanC(MouseEventArgs args, QuickEstimateItemSelection qest)
        {
            decimal test = 10;
            await this.nbut3.DecrementAsync(test);
            this.onCostKey(this.quoteitemdataValue);
        }


        /// <summary>
        /// Discount steppers: the same pattern on nbut2, reported through discasmin.
        /// </summary>
        public async void up1QuanM(MouseEventArgs args, QuickEstimateItemSelection qest)
        {
            decimal test = 1;
            await this.nbut2.IncrementAsync(test);
            this.discasmin(quoteitemdataValue);
        }

        public async void down1QuanM(MouseEventArgs args, QuickEstimateItemSelection qest)
        {
            decimal test = 1;
            await this.nbut2.DecrementAsync(test);
            this.discasmin(quoteitemdataValue);
        }


        public async void up10QuanM(MouseEventArgs args, QuickEstimateItemSelection qest)
        {
            decimal test = 10;
            await this.nbut2.IncrementAsync(test);
            this.discasmin(quoteitemdataValue);
        }

        public async void down10QuanM(MouseEventArgs args, QuickEstimateItemSelection qest)
        {
            decimal test = 10;
            await this.nbut2.DecrementAsync(test);
            this.discasmin(quoteitemdataValue);
        }




        /// <summary>
        /// Focuses the price box and blanks both the control and the item's Price so the user types
        /// a fresh value. No parent callback is raised here.
        /// </summary>
        public async void but1Click(MouseEventArgs args, QuickEstimateItemSelection val)
        {
            await this.nbut1.FocusAsync();
            this.nbut1.Value = null;
            val.Price = null;
        }

        public ScreenSizeJSInterop JSscreen { get; set; }

        /// <summary>
        /// Creates a new ScreenSizeJSInterop on each call and passes args to its scrollTop call.
        /// </summary>
        public async void scrollOpen(string args)
        {
            JSscreen = new ScreenSizeJSInterop(JsRuntime);
            await JSscreen.scrollTop(args);
        }

        /// <summary>
        /// Splits inches into whole feet and rounded remaining inches. For example, 29.7 gives
        /// (int)29 / 12 = 2 feet and 29.7 % 12 = 5.7, rounded to 6, so the result is 2'6".
        /// Math.Round rounds halves to even, so 6.5 becomes 6. Zero or negative input gives 0'0".
        /// </summary>
        public string ToFeetInches(double inches)
        {
            if (inches > 0)
            {
                KeyValuePair<int, double> pair = new(((int)inches) / 12, inches % 12);
                return pair.Key.ToString() + "'" + Math.Round(pair.Value).ToString() + "\"";

            }
            return 0.ToString() + "'" + 0.ToString() + "\"";
        }
        /// <summary>
        /// Converts inches to yards rounded to two places. For example, 50 / 36 = 1.388…, which
        /// gives "1.39". Zero or negative input gives "0". The text follows the current culture's
        /// number format.
        /// </summary>
        public string ToYards(double inches)
        {
            if (inches > 0)
            {
                return Math.Round(inches/36, 2).ToString();

            }
            return "0";
        }


        /// <summary>
        /// Same as but1Click for the discount, but also calls StateHasChanged, which repaints only
        /// if shouldRender is already true.
        /// </summary>
        public async void but2Click(MouseEventArgs args, QuickEstimateItemSelection val)
        {
            await this.nbut2.FocusAsync();
            this.nbut2.Value = null;
            val.Discount = null;
            StateHasChanged();
        }

        /// <summary>
        /// Same as but1Click for the cost box and the item's Cost.
        /// </summary>
        public async void but3Click(MouseEventArgs args, QuickEstimateItemSelection val)
        {
            await this.nbut3.FocusAsync();
            this.nbut3.Value = null;
            val.Cost = null;
        }



        public async void OnClickHandlerItem()
        {

        }

        public async void OnClickHandlerBun()
        {

        }

        /// <summary>
        /// Needs bunDescAlert to be bound to a rendered AlertDialog before it is called.
        /// </summary>
        public async Task opentoolTipWarnBun()
        {
            this.bunDescAlert.openDialog("Description Required", "Enter a description first");
        }



        public async void OnClickHandlerDesc()
        {

        }

        public async Task opentoolTipWarn()
        {


        }
        public async Task opentoolTipWarnItem()
        {
            this.bunDescAlert.openDialog("Description/ Item Missing", "Please either browse for an item, type a name or delete item.");

        }

        /// <summary>
        /// Forwarding handlers below follow one pattern: set wasActionPrev so the row repaints on
        /// the next parameter set, then call the parent's Action. The parent must supply each
        /// Action, because Invoke on a null delegate throws. Here ministock moves to the last
        /// position to match onRowFilterInvChangeP.
        /// </summary>
        private async void onRowFilterInvChange(QuickEstimateItemSelection s, long? args, MiniBrowseStock ministock, long quoteItemID, ObservableCollection<QuickEstimateItemSelection> QuoteItemsGridData, Change_Orders_Cats ordercats)
        {
            wasActionPrev = true;
            onRowFilterInvChangeP.Invoke(s, args, quoteItemID, QuoteItemsGridData, ordercats, ministock);
        }
        private async void onRowFilterTraceChange(QuickEstimateItemSelection s, long args, long quoteItemID, ObservableCollection<QuickEstimateItemSelection> QuoteItemsGridData, Change_Orders_Cats ordercats)
        {
            wasActionPrev = true;
            onRowFilterTraceChangeP.Invoke(s, args, quoteItemID, QuoteItemsGridData, ordercats);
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
        /// Flags the next render and requests one immediately. The 100 ms pause lets that render
        /// run before the checked state is handed to processRequestbutton.
        /// </summary>
        public async void changeCB(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool> args)
        {
            wasActionPrev = true;
            StateHasChanged();
            await Task.Delay(100);
            processRequestbutton.Invoke(args.Checked);

        }
        /// <summary>
        /// Always passes true to taxCodesEditClicked.
        /// </summary>
        public void editTaxCodes(string args)
        {
            wasActionPrev = true;
            taxCodesEditClicked.Invoke(true);
        }
        public void setMessageStore(EditContext args, string fieldN)
        {

        }




        /// <summary>
        /// Unpacks Name and itemID from the new-item result before forwarding, together with the
        /// row and its grid collection.
        /// </summary>
        public async void createCalledManAdd(ReturnNewItem args, QuickEstimateItemSelection quoteitem, ObservableCollection<QuickEstimateItemSelection> QuoteItemsGridData)
        {
            wasActionPrev = true;
            this.createCalledManAddP.Invoke(args.Name, args.itemID, quoteitem, QuoteItemsGridData);
        }



        public async void createCalledMan(ReturnNewItem args, QuickEstimateItemSelection quoteitem, ObservableCollection<QuickEstimateItemSelection> QuoteItemsGridData)
        {
            wasActionPrev = true;
            this.createCalledManP.Invoke(args.Name, args.itemID, quoteitem, QuoteItemsGridData);
        }


        public async void taxChanged(int? s, QuickEstimateItemSelection ts)
        {
            wasActionPrev = true;
            this.taxChangedP.Invoke(s, ts);
        }

        protected async void EditStockClicked(long stockID)
        {
            wasActionPrev = true;
            this.EditStockClickedP.Invoke(stockID);

        }

        public async void unitChanged(int? s, QuickEstimateItemSelection ts)
        {
            wasActionPrev = true;
            this.unitChangedP.Invoke(s, ts);
        }


        /// <summary>
        /// catdel defaults to false and is forwarded unchanged with the category id.
        /// </summary>
        public async void deleteItem(QuickEstimateItemSelection selectedConts, ObservableCollection<QuickEstimateItemSelection> QuoteItemsGridData, long catid, bool catdel = false)
        {
            wasActionPrev = true;
            this.deleteItemP.Invoke(selectedConts, QuoteItemsGridData, catid, catdel);
        }

        /// <summary>
        /// Shows the spinner only if it has been created, forwards the click, and hides the spinner
        /// on a fixed 3-second timer, not on completion of the parent's work. listViewItemClicked
        /// and listViewTakeOffClicked below work the same way.
        /// </summary>
        public async void listViewBundleItemClicked(QuickEstimateItemSelection qs, Change_Orders_Cats ordercat)
        {
            if(SpinnerObj != null) { await this.SpinnerObj.ShowAsync(); }
            wasActionPrev = true;
            this.listViewBundleItemClickedP.Invoke(qs, ordercat);
            await Task.Delay(3000);
            if (SpinnerObj != null) { await this.SpinnerObj.HideAsync(); }
        }

        /// <summary>
        /// Marks doneClick and forwards the edit request with this row's panelID, so the parent can
        /// tell which row panel raised it.
        /// </summary>
        public async void listViewItemEditClicked(MouseEventArgs args, QuickEstimateItemSelection qs, Change_Orders_Cats cats)
        {
            doneClick = true;
            wasActionPrev = true;
            this.listViewItemEditClickedP.Invoke(args, qs, cats, quoteitemdataValue.panelID);
        }

        public async void diagClosedAlert(bool args)
        {

            this.StateHasChanged();
        }

        /// <summary>
        /// openBrowse passes false and closeBrowse passes true to openBroweses. The spinner shown
        /// here stays up until closeBrowse hides it. Neither method sets wasActionPrev.
        /// </summary>
        public async void openBrowse()
        {
            if (SpinnerObj != null) { await this.SpinnerObj.ShowAsync(); }
            this.openBroweses.Invoke(false);
        }

        public async void closeBrowse()
        {
            if (SpinnerObj != null) { await this.SpinnerObj.HideAsync(); }
            this.openBroweses.Invoke(true);
        }

        /// <summary>
        /// doneClick is reset just before the test, so only qs.isEdit decides here. A row already
        /// in edit mode is not forwarded again.
        /// </summary>
        public async void listViewItemEditClickedMain(MouseEventArgs args, QuickEstimateItemSelection qs, Change_Orders_Cats cats)
        {
            doneClick = false;
            if (!qs.isEdit && !doneClick)
            {
                wasActionPrev = true;
                this.listViewItemEditClickedP.Invoke(args, qs, cats, quoteitemdataValue.panelID);
            }
        }

        public async void listViewItemClicked(MouseEventArgs args, QuickEstimateItemSelection qs, Change_Orders_Cats ordercat)
        {
            if (SpinnerObj != null) { await this.SpinnerObj.ShowAsync(); }
            wasActionPrev = true;
            this.listViewItemClickedP.Invoke(args, qs, ordercat);
            await Task.Delay(3000);
            if (SpinnerObj != null) { await this.SpinnerObj.HideAsync(); }
        }
        public async void listViewTakeOffClicked(MouseEventArgs args, QuickEstimateItemSelection qs, Change_Orders_Cats cat)
        {
            if (SpinnerObj != null) { await this.SpinnerObj.ShowAsync(); }
            wasActionPrev = true;
            this.listViewTakeOffClickedP.Invoke(args, qs, cat);
            await Task.Delay(3000);
            if (SpinnerObj != null) { await this.SpinnerObj.HideAsync(); }
        }


        /// <summary>
        /// Gives each component instance a fresh GUID and writes it onto the item as panelID.
        /// quoteitemdataValue must already be set at initialization.
        /// </summary>
        protected async override Task OnInitializedAsync()
        {
            this.uniqueID = Guid.NewGuid().ToString();
            this.quoteitemdataValue.panelID = this.uniqueID;
        }

        private async void qrpopupLinkClicked(long args, Change_Orders_Cats cat)
        {
            wasActionPrev = true;
            this.qrpopupLinkClickedP.Invoke(args, cat);
        }

        /// <summary>
        /// discasmin, onPriceKey and onCostKey pass the item to the matching parent callback after
        /// flagging the next render. The step buttons above call them.
        /// </summary>
        public async void discasmin(QuickEstimateItemSelection s)
        {
            wasActionPrev = true;
            this.discKey.Invoke(s);
        }


        public async void onPriceKey(QuickEstimateItemSelection s)
        {
            wasActionPrev = true;
            this.priceKey.Invoke(s);
        }
        public async void onCostKey(QuickEstimateItemSelection s)
        {
            wasActionPrev = true;
            this.costKey.Invoke(s);
        }

        protected async override Task OnAfterRenderAsync(bool firstRender)
        {
        }

        int ddParentID { get; set; }

        /// <summary>
        /// Releases the JS interop handle if one was created. The field keeps its value after
        /// disposal.
        /// </summary>
        public async void DisposeOld()
        {
            if (this.ObjectReference != null) { this.ObjectReference?.Dispose(); }
        }
    }
}
