/*
 * Renders one editable bundle-part row of a quote item list by building its render tree by hand.
 * The row holds quantity, price, cost and optional coverage inputs, delete and measure buttons,
 * and stock and unit dropdowns, all bound straight to the QuickEstimateItemSelection passed in.
 * Each handler method marks an action and hands off to an Action parameter the parent supplies, so
 * the parent does all recalculation. OnParametersSet snapshots the item's ID, cost, price,
 * discount and totals plus the editing flag. ShouldRender lets the row rerender only when one of
 * these changed, an action happened, or overrideRender was set.
 */
using MatBlazor;

using System;
using System.Net.Http;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using mibetix.shared.ModelsCore;

using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor;

using Microsoft.AspNetCore.Components.Routing;
using mibetix.shared.ModelsAuthCore;
using Syncfusion.Blazor.RichTextEditor;
using Microsoft.AspNetCore.Components.Forms;
using Syncfusion.Blazor.Notifications;
using mibetix.shared;
using mibetix.shared.ModelsEx;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    using RenameField = mibetix.shared.ModelsCore.RenameField;
    /// <summary>
    /// The route makes the component reachable as a page, but rendering dereferences
    /// quoteitemdataValue throughout, so that parameter must be non-null before the first render.
    /// </summary>
    [Route("/GenericControls/BundlePartEdit")]
    public class BundlePartEdit : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Released by DisposeOld, DisposeAsync and Dispose, each of which checks it for null
        /// first.
        /// </summary>
        private DotNetObjectReference<BundlePartEdit> ObjectReference;


        public string DocumentPath { get; set; }

        //Page Data
        public Orders PageData { get; set; } = new Orders();

        /// <summary>
        /// Read while rendering the stock dropdown. Permission.EditStock is passed as its Disabled
        /// value, so the dropdown is disabled exactly when that flag is true.
        /// </summary>
        [Inject]
        public mibetix.shared.ModelsEx.PermissionsMethodsClient permMethods { get; set; }

        //Taxcodes and Units DD
        [Parameter]
        public ObservableCollection<MiniTaxCodes> _taxCodes { get; set; } = new ObservableCollection<MiniTaxCodes>();
        /// <summary>
        /// Data source for the unit dropdown in BuildStockRow, which shows each entry's Name and
        /// uses its MeasureID as the selected value.
        /// </summary>
        [Parameter]
        public ObservableCollection<MiniUOM> _Measures { get; set; } = new ObservableCollection<MiniUOM>();
        /// <summary>
        /// Assigned by the component reference capture in BuildStockRow, so it stays null until the
        /// first render has completed.
        /// </summary>
        private DropDownListField<MiniUOM> invUnits;


        private DropDownListField<MiniTaxCodes> TaxCodeDD;

        private SfSpinner SpinnerObj;

        //Theme
        public MatTheme theme = new()
        {
            Primary = "#03a9f4",
            Secondary = "#4caf50",
            OnSecondary = "#4caf50",
        };



        //Page varibles
        public string warningText;
        public bool CanRender { get; set; }



        [Parameter]
        public long countryID { get; set; }


        //Data 
        private QuickEstimateItemSelection _value { get; set; }
        /// <summary>
        /// Two-way bindable item. Blazor assigns it through this setter on every parameter pass,
        /// and the setter raises quoteitemdataValueChanged only when the incoming object differs
        /// from the stored one under the default comparer. That is reference equality unless
        /// QuickEstimateItemSelection overrides Equals.
        /// </summary>
        [Parameter]
        public QuickEstimateItemSelection quoteitemdataValue
        {
            get => _value;
            set
            {
                // Passing the same instance again, for example after the parent changed its Price
                // in place, returns here without notifying. OnParametersSet still detects the
                // changed fields because it compares values rather than instances.
                if (EqualityComparer<QuickEstimateItemSelection>.Default.Equals(value, _value))
                    return;
                _value = value;
                // The callback is fired without awaiting and from inside parameter assignment, so
                // the parent is told about the very value it has just supplied.
                quoteitemdataValueChanged.InvokeAsync(value);
            }
        }

        [Parameter]
        public EventCallback<QuickEstimateItemSelection> quoteitemdataValueChanged { get; set; }

        [Parameter]
        public int windowHeight { get; set; }
        [Parameter]
        public int windowWidth { get; set; }

        /// <summary>
        /// The Action parameters below are invoked without a null check by the code that uses them.
        /// The parent must therefore supply every callback this row wires to a control or handler.
        /// </summary>
        [Parameter]
        public Action<bool> SetEditingLBI { get; set; }

        [Parameter]
        public Action<bool> processRequestbutton { get; set; }

        [Parameter]
        public Action<QuickEstimateItemSelection> priceKey { get; set; }

        [Parameter]
        public Action<QuickEstimateItemSelection> costKey { get; set; }

        [Parameter]
        public Action<QuickEstimateItemSelection> coverageKey { get; set; }

        [Parameter]
        public Action<QuickEstimateItemSelection> discKey { get; set; }


        /// <summary>
        /// The quantity inputs call this directly rather than through a handler method, so typing a
        /// quantity does not set wasActionPrev.
        /// </summary>
        [Parameter]
        public Action<QuickEstimateItemSelection> onQuanKey { get; set; }



        [Parameter]
        public Action<Microsoft.AspNetCore.Components.Web.MouseEventArgs, QuickEstimateItemSelection> listViewTakeOffClickedP { get; set; }

        [Parameter]
        public Action<Microsoft.AspNetCore.Components.Web.MouseEventArgs, QuickEstimateItemSelection> listViewItemClickedP { get; set; }
        [Parameter]
        public Action<long> qrpopupLinkClickedP { get; set; }


        [Parameter]
        public Action<bool> taxCodesEditClicked { get; set; }


        [Parameter]
        public Action<QuickEstimateItemSelection> listViewBundleItemClickedP { get; set; }


        //Dropdowns
        private StockAssetTraceDropDownListField stockAssetTraceDropDownListField { get; set; }


        /// <summary>
        /// Compared against isEditingItemPrev in OnParametersSet, so toggling it forces one render
        /// of the row.
        /// </summary>
        [Parameter]
        public bool isEditingItem { get; set; }

        /// <summary>
        /// Holds isEditingItem as it was on the previous parameter pass.
        /// </summary>
        public bool isEditingItemPrev { get; set; }

        /// <summary>
        /// Received by name from an ancestor. It is cascaded again around the stock row and also
        /// passed to the unit dropdown as a plain parameter; regionalVocab is handled the same way.
        /// </summary>
        [CascadingParameter(Name = "renameFields")]
        private List<RenameField> renameFields { get; set; }

        [CascadingParameter(Name = "regionalVocab")]
        private List<RegionalVocab> regionalVocab { get; set; }


        /// <summary>
        /// Assigned by the reference capture in BuildStockRow after each render.
        /// </summary>
        private StockDropDownListField stockDropDownListField { get; set; }


        [Parameter]
        public Action<QuickEstimateItemSelection> deleteItemP { get; set; }


        [Parameter]
        public Action<Microsoft.AspNetCore.Components.Web.MouseEventArgs, QuickEstimateItemSelection> listViewItemEditClickedP { get; set; }


        [Parameter]
        public Action<Microsoft.AspNetCore.Components.Web.MouseEventArgs> startdrag { get; set; }


        /// <summary>
        /// Receives the mouse event and the item's TQuoteItemsEditId when the up arrow in the
        /// header is pressed. startdown below does the same for the down arrow.
        /// </summary>
        [Parameter]
        public Action<Microsoft.AspNetCore.Components.Web.MouseEventArgs, long> startup { get; set; }


        [Parameter]
        public Action<Microsoft.AspNetCore.Components.Web.MouseEventArgs, long> startdown { get; set; }
        [Parameter]
        public Action<long> EditStockClickedP { get; set; }

        [Parameter]
        public Action<int?, QuickEstimateItemSelection> taxChangedP { get; set; }

        [Parameter]
        public Action<int?, QuickEstimateItemSelection> unitChangedP { get; set; }

        [Parameter]
        public Action<string> editStatusP { get; set; }

        [Parameter]
        public Action<int, QuickEstimateItemSelection, ObservableCollection<QuickEstimateItemSelection>> createCalledManP { get; set; }


        [Parameter]
        public Action<QuickEstimateItemSelection, long, long, ObservableCollection<QuickEstimateItemSelection>> onRowFilterTraceChangeP { get; set; }

        [Parameter]
        public Action<QuickEstimateItemSelection, long?, MiniBrowseStock> onRowFilterInvChangeP { get; set; }

        //Buttons
        public SfButton OkBtn = new SfButton() { Content = "Save", IsPrimary = true };

        private int ddParentID { get; set; }
        public bool Checked { get; set; } = true;




        /// <summary>
        /// Snapshot fields written at the end of each OnParametersSet. A null item or a null value
        /// is stored as 0.
        /// </summary>
        public long prevOrderItemID { get; set; }
        public decimal prevOrderItemCost { get; set; }
        public decimal prevOrderItemPrice { get; set; }
        public decimal prevOrderItemDiscount { get; set; }
        public decimal prevOrderItemTotalPrice { get; set; }
        public decimal prevOrderItemTotalCost { get; set; }


        /// <summary>
        /// Set true by each handler method in this class and cleared in OnParametersSet. An action
        /// therefore forces exactly one render on the next parameter pass, even when no compared
        /// value changed.
        /// </summary>
        private bool wasActionPrev = false;
        /// <summary>
        /// Holds the result of the last OnParametersSet, which ShouldRender returns. Calling
        /// StateHasChanged does not change it.
        /// </summary>
        private bool shouldRender;

        /// <summary>
        /// Decides whether the coming render may happen by comparing the current item against the
        /// previous pass, then refreshes that snapshot for the next pass.
        /// </summary>
        protected override void OnParametersSet()
        {
            // The conditional yields false only when every compared value matches and no action is
            // pending; any single difference yields true. Example: prevOrderItemPrice is 10 and
            // the parent sets Price to 12, so the Price test fails and the row renders. Price and
            // Cost are nullable in the inputs, and a null value compares unequal to the stored 0,
            // so the row renders on every pass while either stays null. Quantity, coverage,
            // StockID and UnitofMeasureID are not compared.
            shouldRender =
                quoteitemdataValue?.OrderItemID == prevOrderItemID &&
                !wasActionPrev &&
                quoteitemdataValue?.Cost == prevOrderItemCost &&
                quoteitemdataValue?.Price == prevOrderItemPrice &&
                quoteitemdataValue?.Discount == prevOrderItemDiscount &&
                quoteitemdataValue?.totalPrice == prevOrderItemTotalPrice &&
                quoteitemdataValue?.totalCost == prevOrderItemTotalCost &&
                isEditingItem == isEditingItemPrev
                ? false : true;


            // The snapshot is taken after the comparison so that the comparison sees the previous
            // pass. Taking it first would make every value match itself.
            prevOrderItemID = quoteitemdataValue?.OrderItemID ?? 0;
            prevOrderItemCost = quoteitemdataValue?.Cost ?? 0;
            prevOrderItemDiscount = quoteitemdataValue?.Discount ?? 0;
            prevOrderItemPrice = quoteitemdataValue?.Price ?? 0;
            prevOrderItemTotalPrice = quoteitemdataValue?.totalPrice ?? 0;
            prevOrderItemTotalCost = quoteitemdataValue?.totalCost ?? 0;
            // Cleared only after it was read above, so a single action causes one render rather
            // than a lasting one.
            wasActionPrev = false;
            isEditingItemPrev = isEditingItem;

            // The == true test also covers a null item. overrideRender lets the caller force a
            // render even when none of the compared values has changed.
            if (quoteitemdataValue?.overrideRender == true)
            {
                shouldRender = true;
                // Resetting the flag on the shared item means the override lasts one pass. The
                // parent must set it again to force another render.
                quoteitemdataValue.overrideRender = false;
            }
        }

        /// <summary>
        /// Blazor consults this before every render except the first, which always happens. That
        /// includes renders requested through StateHasChanged.
        /// </summary>
        protected override bool ShouldRender()
        {
            return shouldRender;
        }

        public async void openBrowse()
        {
        }




        private string classODDEVEN = "";


        /// <summary>
        /// Chooses the stripe class appended to the wrapper div: evencss when isEven is true,
        /// otherwise oddcss. It requires a non-null item.
        /// </summary>
        private string oddEven()
        {
            if (quoteitemdataValue.isEven)
            {
                return "evencss";
            }
            else
            {
                return "oddcss";
            }
        }




        /// <summary>
        /// Called through the stock dropdown's CValueChanged with the chosen stock ID, possibly
        /// null, and its summary. It marks an action and forwards both together with the row's
        /// item.
        /// </summary>
        private async void onRowFilterInvChange(QuickEstimateItemSelection s, long? args, MiniBrowseStock stockmini)
        {
            wasActionPrev = true;
            onRowFilterInvChangeP.Invoke(s, args, stockmini);
        }


        /// <summary>
        /// Marks an action and passes the item, chosen ID, quote item ID and grid collection
        /// through to onRowFilterTraceChangeP unchanged.
        /// </summary>
        private async void onRowFilterTraceChange(QuickEstimateItemSelection s, long args, long quoteItemID, ObservableCollection<QuickEstimateItemSelection> QuoteItemsGridData)
        {
            wasActionPrev = true;
            onRowFilterTraceChangeP.Invoke(s, args, quoteItemID, QuoteItemsGridData);
        }




        /// <summary>
        /// Wired to the unit dropdown's editCalled. It marks an action and passes the dropdown's
        /// string on to editStatusP.
        /// </summary>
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


        public async void changeCB(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool> args)
        {
            wasActionPrev = true;


            // This requests a render, but ShouldRender still returns the value computed in the
            // last OnParametersSet. The row repaints here only if that pass left shouldRender
            // true; wasActionPrev affects only the next parameter pass.
            StateHasChanged();
            // Yielding for 100 ms gives the queued render a chance to run before
            // processRequestbutton receives args.Checked.
            await Task.Delay(100);

            processRequestbutton.Invoke(args.Checked);
        }


        /// <summary>
        /// Ignores its string argument and passes true to taxCodesEditClicked.
        /// </summary>
        public void editTaxCodes(string args)
        {
            wasActionPrev = true;
            taxCodesEditClicked.Invoke(true);
        }


        public void setMessageStore(EditContext args, string fieldN)
        {

        }


        public async void createCalledMan()
        {

        }




        /// <summary>
        /// The tax code ID is an int?, so a null value reaches taxChangedP as it is, together with
        /// the item.
        /// </summary>
        public async void taxChanged(int? s, QuickEstimateItemSelection ts)
        {

            wasActionPrev = true;

            taxChangedP.Invoke(s, ts);
        }


        /// <summary>
        /// Forwards a stock ID to EditStockClickedP after marking an action.
        /// </summary>
        protected async void EditStockClicked(long stockID)
        {
            wasActionPrev = true;
            EditStockClickedP.Invoke(stockID);
        }


        /// <summary>
        /// Called through the unit dropdown's CValueChanged. The dropdown writes UnitofMeasureID
        /// separately through CustomDropDownValueChanged, and which of the two runs first is up to
        /// that component.
        /// </summary>
        public async void unitChanged(int? s, QuickEstimateItemSelection ts)
        {
            wasActionPrev = true;

            unitChangedP.Invoke(s, ts);
        }




        /// <summary>
        /// Bound to the trash button. It hands the whole item to deleteItemP and leaves removing it
        /// from any list to the parent.
        /// </summary>
        public async void deleteItem(QuickEstimateItemSelection selectedConts)
        {
            wasActionPrev = true;
            deleteItemP.Invoke(selectedConts);
        }


        public async void listViewBundleItemClicked(QuickEstimateItemSelection qs)
        {
            wasActionPrev = true;
            listViewBundleItemClickedP.Invoke(qs);
        }



        /// <summary>
        /// Marks an action and passes both the click event and the item to
        /// listViewItemEditClickedP.
        /// </summary>
        public async void listViewItemEditClicked(Microsoft.AspNetCore.Components.Web.MouseEventArgs args, QuickEstimateItemSelection qs)
        {
            wasActionPrev = true;

            listViewItemEditClickedP.Invoke(args, qs);
        }



        public async void listViewItemClicked(Microsoft.AspNetCore.Components.Web.MouseEventArgs args, QuickEstimateItemSelection qs)
        {
            wasActionPrev = true;

            listViewItemClickedP.Invoke(args, qs);
        }




        /// <summary>
        /// Bound to the Measure button inside the theme provider. It passes the click event and the
        /// item to listViewTakeOffClickedP.
        /// </summary>
        public async void listViewTakeOffClicked(Microsoft.AspNetCore.Components.Web.MouseEventArgs args, QuickEstimateItemSelection qs)
        {
            wasActionPrev = true;

            listViewTakeOffClickedP.Invoke(args, qs);
        }



        protected override async Task OnInitializedAsync()
        {

        }



        /// <summary>
        /// Forwards a numeric ID to qrpopupLinkClickedP after marking an action.
        /// </summary>
        private async void qrpopupLinkClicked(long args)
        {
            wasActionPrev = true;


            qrpopupLinkClickedP.Invoke(args);
        }


        /// <summary>
        /// Follows the same pattern as onPriceKey: it marks an action and forwards the item to
        /// discKey.
        /// </summary>
        public async void discasmin(QuickEstimateItemSelection s)
        {
            wasActionPrev = true;


            discKey.Invoke(s);


        }


        /// <summary>
        /// Runs on each input event of either Price box. The action flag makes the next parameter
        /// pass render even if the parent leaves Price unchanged.
        /// </summary>
        public async void onPriceKey(QuickEstimateItemSelection s)
        {

            wasActionPrev = true;

            priceKey.Invoke(s);


        }



        /// <summary>
        /// Runs on each input event of either Cost box, marking an action before costKey sees the
        /// item.
        /// </summary>
        public async void onCostKey(QuickEstimateItemSelection s)
        {

            wasActionPrev = true;

            costKey.Invoke(s);


        }


        /// <summary>
        /// Runs on each input event of either coverage box, marking an action before coverageKey
        /// sees the item.
        /// </summary>
        public async void onCoverageKey(QuickEstimateItemSelection s)
        {

            wasActionPrev = true;

            coverageKey.Invoke(s);


        }


        protected override async Task OnAfterRenderAsync(bool firstRender)
        {

        }








        /// <summary>
        /// Releases the object reference when it is set. Dispose and DisposeAsync repeat the same
        /// check.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null) ObjectReference?.Dispose();
        }

        /// <summary>
        /// Builds the row as two spans inside one striped wrapper, followed by an inline style
        /// block. The header span holds reorder arrows, number inputs and buttons; the content span
        /// holds the stock and unit dropdowns inside cascading values. Sequence numbers are fixed
        /// literals at each call site so Blazor's diff can match frames between renders. Each
        /// branch uses its own range, so the coverage block appearing or disappearing is treated as
        /// an insertion or removal.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            // oddEven() is evaluated on every render, so a changed isEven only takes effect when
            // ShouldRender allows that render.
            builder.AddAttribute(1, "class", "e-list-wrapper-part e-list-multi-line  " + oddEven());

            // Header: ordering arrows, quantity, price, cost, coverage and action buttons
            builder.OpenElement(2, "span");
            builder.AddAttribute(3, "class", "e-list-item-header");

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "row mt-2 ml-2 mr-2");

            builder.OpenElement(6, "div");
            // Passing bool true makes Blazor emit the class attribute with no value.
            builder.AddAttribute(7, "class", true);

            builder.OpenElement(8, "i");
            builder.AddAttribute(9, "class", "fa fa-angle-up fa-2x mr-2");
            builder.AddAttribute(10, "style", "color:white;font-size: 22px;padding-right: 5px;");
            builder.AddAttribute(11, "aria-hidden", "true");
            // Uses mousedown rather than click. These lambdas call startup and startdown directly,
            // so they do not set wasActionPrev.
            builder.AddAttribute(12, "onmousedown", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this,
                args => startup.Invoke(args, quoteitemdataValue.TQuoteItemsEditId)));
            builder.CloseElement();

            builder.OpenElement(13, "i");
            builder.AddAttribute(14, "class", "fa fa-angle-down fa-2x mr-2");
            builder.AddAttribute(15, "style", "color:white;font-size: 22px;padding-right: 5px;");
            builder.AddAttribute(16, "aria-hidden", "true");
            builder.AddAttribute(17, "onmousedown", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this,
                args => startdown.Invoke(args, quoteitemdataValue.TQuoteItemsEditId)));
            builder.CloseElement();

            builder.CloseElement();

            // Quantity
            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", true);
            // Checked on every render. On Android or iOS the box adds inputmode=decimal and leaves
            // ShowSpinButton at the component default. On other platforms ShowSpinButton is set
            // explicitly to true.
            if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
            {
                builder.OpenComponent<SfNumericTextBox<decimal>>(22);
                builder.AddAttribute(23, "CssClass", "mr-1");
                builder.AddAttribute(24, "HtmlAttributes", new Dictionary<string, object> { { "inputmode", "decimal" } });
                // Minimum 1 with two decimals: for example, 0.5 lies below the allowed range while
                // 1.25 lies within it.
                builder.AddAttribute(25, "Min", 1m);
                builder.AddAttribute(26, "Decimals", (int?)2);
                builder.AddAttribute(27, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
                // The oninput callback reaches onQuanKey on each keystroke. The ValueChanged
                // binding below is what actually writes Quantity back.
                builder.AddAttribute(28, "oninput", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, () => onQuanKey.Invoke(quoteitemdataValue)));
                builder.AddAttribute(29, "Width", "120px");
                builder.AddAttribute(30, "Placeholder", "Quantity");
                // Read from the item at render time. Since Quantity is not a compared field, a
                // quantity changed only by the parent appears once some other change or an action
                // lets the row render.
                builder.AddAttribute(31, "Value", quoteitemdataValue.Quantity);
                // Writes straight into the shared item, which is a class instance, so the parent
                // sees the new quantity through its own reference without a callback.
                builder.AddAttribute(32, "ValueChanged", EventCallback.Factory.Create<decimal>(this, value => quoteitemdataValue.Quantity = value));
                // ValueExpression identifies the bound property for the numeric box's form
                // validation.
                builder.AddAttribute(33, "ValueExpression", (System.Linq.Expressions.Expression<Func<decimal>>)(() => quoteitemdataValue.Quantity));
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<SfNumericTextBox<decimal>>(34);
                builder.AddAttribute(35, "CssClass", "mr-1");
                builder.AddAttribute(36, "ShowSpinButton", true);
                builder.AddAttribute(37, "Min", 1m);
                builder.AddAttribute(38, "Decimals", (int?)2);
                builder.AddAttribute(39, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
                builder.AddAttribute(40, "oninput", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, () => onQuanKey.Invoke(quoteitemdataValue)));
                builder.AddAttribute(41, "Width", "120px");
                builder.AddAttribute(42, "Placeholder", "Quantity");
                builder.AddAttribute(43, "Value", quoteitemdataValue.Quantity);
                builder.AddAttribute(44, "ValueChanged", EventCallback.Factory.Create<decimal>(this, value => quoteitemdataValue.Quantity = value));
                builder.AddAttribute(45, "ValueExpression", (System.Linq.Expressions.Expression<Func<decimal>>)(() => quoteitemdataValue.Quantity));
                builder.CloseComponent();
            }
            builder.CloseElement();

            // Price
            builder.OpenElement(50, "div");
            builder.AddAttribute(51, "class", "ml-1");
            if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
            {
                // Price is nullable, has a minimum of 0 and two decimals, and is shown with the c2
                // format. For example, 12.5 displays as a two-decimal currency amount in the
                // current culture.
                builder.OpenComponent<SfNumericTextBox<decimal?>>(52);
                builder.AddAttribute(53, "CssClass", "mr-1");
                builder.AddAttribute(54, "HtmlAttributes", new Dictionary<string, object> { { "inputmode", "decimal" } });
                builder.AddAttribute(55, "Min", (decimal?)0m);
                builder.AddAttribute(56, "Decimals", (int?)2);
                builder.AddAttribute(57, "Format", "c2");
                // The mobile width is 70px against 110px on other platforms, and the spin buttons
                // are explicitly off here.
                builder.AddAttribute(58, "Width", "70px");
                builder.AddAttribute(59, "Placeholder", "Price");
                // Goes through onPriceKey so that typing sets wasActionPrev before priceKey runs.
                builder.AddAttribute(60, "oninput", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, () => onPriceKey(quoteitemdataValue)));
                builder.AddAttribute(61, "ShowSpinButton", false);
                builder.AddAttribute(62, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
                builder.AddAttribute(63, "Value", quoteitemdataValue.Price);
                builder.AddAttribute(64, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, value => quoteitemdataValue.Price = value));
                builder.AddAttribute(65, "ValueExpression", (System.Linq.Expressions.Expression<Func<decimal?>>)(() => quoteitemdataValue.Price));
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<SfNumericTextBox<decimal?>>(66);
                builder.AddAttribute(67, "CssClass", "mr-1");
                builder.AddAttribute(68, "Min", (decimal?)0m);
                builder.AddAttribute(69, "Decimals", (int?)2);
                builder.AddAttribute(70, "Format", "c2");
                builder.AddAttribute(71, "Width", "110px");
                builder.AddAttribute(72, "Placeholder", "Price");
                builder.AddAttribute(73, "oninput", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, () => onPriceKey(quoteitemdataValue)));
                builder.AddAttribute(74, "ShowSpinButton", true);
                builder.AddAttribute(75, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
                builder.AddAttribute(76, "Value", quoteitemdataValue.Price);
                builder.AddAttribute(77, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, value => quoteitemdataValue.Price = value));
                builder.AddAttribute(78, "ValueExpression", (System.Linq.Expressions.Expression<Func<decimal?>>)(() => quoteitemdataValue.Price));
                builder.CloseComponent();
            }
            builder.CloseElement();

            // Cost
            builder.OpenElement(80, "div");
            builder.AddAttribute(81, "class", "ml-1");
            if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
            {
                builder.OpenComponent<SfNumericTextBox<decimal?>>(82);
                builder.AddAttribute(83, "Min", (decimal?)0m);
                builder.AddAttribute(84, "HtmlAttributes", new Dictionary<string, object> { { "inputmode", "decimal" } });
                builder.AddAttribute(85, "Decimals", (int?)2);
                builder.AddAttribute(86, "Format", "c2");
                builder.AddAttribute(87, "Width", "70px");
                builder.AddAttribute(88, "Placeholder", "Cost");
                // Goes through onCostKey, which marks an action before costKey runs; the bounds
                // and format match the price box.
                builder.AddAttribute(89, "oninput", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, () => onCostKey(quoteitemdataValue)));
                builder.AddAttribute(90, "ShowSpinButton", false);
                builder.AddAttribute(91, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
                builder.AddAttribute(92, "Value", quoteitemdataValue.Cost);
                builder.AddAttribute(93, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, value => quoteitemdataValue.Cost = value));
                builder.AddAttribute(94, "ValueExpression", (System.Linq.Expressions.Expression<Func<decimal?>>)(() => quoteitemdataValue.Cost));
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<SfNumericTextBox<decimal?>>(95);
                builder.AddAttribute(96, "Min", (decimal?)0m);
                builder.AddAttribute(97, "Decimals", (int?)2);
                builder.AddAttribute(98, "Format", "c2");
                builder.AddAttribute(99, "Width", "110px");
                builder.AddAttribute(100, "Placeholder", "Cost");
                builder.AddAttribute(101, "oninput", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, () => onCostKey(quoteitemdataValue)));
                builder.AddAttribute(102, "ShowSpinButton", true);
                builder.AddAttribute(103, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
                builder.AddAttribute(104, "Value", quoteitemdataValue.Cost);
                builder.AddAttribute(105, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, value => quoteitemdataValue.Cost = value));
                builder.AddAttribute(106, "ValueExpression", (System.Linq.Expressions.Expression<Func<decimal?>>)(() => quoteitemdataValue.Cost));
                builder.CloseComponent();
            }
            builder.CloseElement();

            // Coverage, only when a unit is chosen
            if (quoteitemdataValue.UnitofMeasureID.HasValue)
            {
                // Sequence numbers 110 to 138 are used only inside this block, so its presence or
                // absence does not disturb how the buttons after it are matched.
                builder.OpenElement(110, "div");
                builder.AddAttribute(111, "class", "col");
                if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
                {
                    builder.OpenComponent<SfNumericTextBox<decimal?>>(112);
                    builder.AddAttribute(113, "CssClass", "mr-1");
                    builder.AddAttribute(114, "HtmlAttributes", new Dictionary<string, object> { { "inputmode", "decimal" } });
                    builder.AddAttribute(115, "Min", (decimal?)0m);
                    builder.AddAttribute(116, "Decimals", (int?)2);
                    builder.AddAttribute(117, "Width", "95px");
                    builder.AddAttribute(118, "oninput", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, () => onCoverageKey(quoteitemdataValue)));
                    // Unlike the price and cost boxes, coverage has no currency format and hides
                    // the clear button.
                    builder.AddAttribute(119, "ShowClearButton", false);
                    builder.AddAttribute(120, "Placeholder", "Coverage");
                    builder.AddAttribute(121, "ShowSpinButton", false);
                    builder.AddAttribute(122, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
                    builder.AddAttribute(123, "Value", quoteitemdataValue.coverage);
                    builder.AddAttribute(124, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, value => quoteitemdataValue.coverage = value));
                    builder.AddAttribute(125, "ValueExpression", (System.Linq.Expressions.Expression<Func<decimal?>>)(() => quoteitemdataValue.coverage));
                    builder.CloseComponent();
                }
                else
                {
                    builder.OpenComponent<SfNumericTextBox<decimal?>>(126);
                    builder.AddAttribute(127, "CssClass", "mr-1");
                    builder.AddAttribute(128, "Min", (decimal?)0m);
                    builder.AddAttribute(129, "Decimals", (int?)2);
                    builder.AddAttribute(130, "Width", "95px");
                    builder.AddAttribute(131, "oninput", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, () => onCoverageKey(quoteitemdataValue)));
                    builder.AddAttribute(132, "ShowClearButton", false);
                    builder.AddAttribute(133, "Placeholder", "Coverage");
                    builder.AddAttribute(134, "ShowSpinButton", true);
                    builder.AddAttribute(135, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
                    builder.AddAttribute(136, "Value", quoteitemdataValue.coverage);
                    builder.AddAttribute(137, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, value => quoteitemdataValue.coverage = value));
                    builder.AddAttribute(138, "ValueExpression", (System.Linq.Expressions.Expression<Func<decimal?>>)(() => quoteitemdataValue.coverage));
                    builder.CloseComponent();
                }
                builder.CloseElement();
            }

            // Delete and measure buttons
            builder.OpenElement(140, "div");
            builder.AddAttribute(141, "class", "col");
            builder.AddAttribute(142, "style", "min-width:180px;margin-top: 8px;");

            builder.OpenElement(143, "div");
            builder.AddAttribute(144, "class", "mr-3 ");
            builder.AddAttribute(145, "style", "color:white;float: right;");

            builder.OpenComponent<SfButton>(146);
            builder.AddAttribute(147, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => deleteItem(quoteitemdataValue)));
            // Suppresses the browser's default keypress action on the delete button. The type
            // attribute set to button keeps it from submitting a surrounding form.
            Microsoft.AspNetCore.Components.Web.WebRenderTreeBuilderExtensions.AddEventPreventDefaultAttribute(builder, 148, "onkeypress", true);
            builder.AddAttribute(149, "type", "button");
            builder.AddAttribute(150, "CssClass", "e-danger");
            builder.AddAttribute(151, "ChildContent", (RenderFragment)(buttonBuilder =>
            {
                buttonBuilder.AddMarkupContent(152, "<i class=\"fa fa-trash fa e-outline\" aria-hidden=\"true\"></i>");
            }));
            builder.CloseComponent();

            // The provider applies the theme field's colours to the Measure button only.
            builder.OpenComponent<MatThemeProvider>(153);
            builder.AddAttribute(154, "Theme", theme);
            builder.AddAttribute(155, "ChildContent", (RenderFragment)(themeBuilder =>
            {
                themeBuilder.OpenComponent<MatButton>(156);
                themeBuilder.AddAttribute(157, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this,
                    args => listViewTakeOffClicked(args, quoteitemdataValue)));
                Microsoft.AspNetCore.Components.Web.WebRenderTreeBuilderExtensions.AddEventPreventDefaultAttribute(themeBuilder, 158, "onkeypress", true);
                themeBuilder.AddAttribute(159, "type", "button");
                themeBuilder.AddAttribute(160, "ChildContent", (RenderFragment)(labelBuilder =>
                {
                    labelBuilder.AddContent(161, "Measure");
                }));
                themeBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();

            // Content: stock item and unit selection
            builder.OpenElement(170, "span");
            builder.AddAttribute(171, "class", "e-list-content");

            // Three nested named cascading values wrap the stock row. entityType is set to
            // QuickEstimateItemSelection, while renameFields and regionalVocab are passed on from
            // this component's own cascading parameters, so descendants can read them by name.
            builder.OpenComponent<CascadingValue<Type>>(172);
            builder.AddAttribute(173, "Value", typeof(QuickEstimateItemSelection));
            builder.AddAttribute(174, "Name", "entityType");
            builder.AddAttribute(175, "ChildContent", (RenderFragment)(entityBuilder =>
            {
                entityBuilder.OpenComponent<CascadingValue<List<RenameField>>>(176);
                entityBuilder.AddAttribute(177, "Value", renameFields);
                entityBuilder.AddAttribute(178, "Name", "renameFields");
                entityBuilder.AddAttribute(179, "ChildContent", (RenderFragment)(renameBuilder =>
                {
                    renameBuilder.OpenComponent<CascadingValue<List<RegionalVocab>>>(180);
                    renameBuilder.AddAttribute(181, "Value", regionalVocab);
                    renameBuilder.AddAttribute(182, "Name", "regionalVocab");
                    // BuildStockRow writes into the innermost fragment's builder, so its sequence
                    // numbers start again at 0 there.
                    renameBuilder.AddAttribute(183, "ChildContent", (RenderFragment)(rowBuilder => BuildStockRow(rowBuilder)));
                    renameBuilder.CloseComponent();
                }));
                entityBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            builder.CloseElement();

            builder.CloseElement();

            // An inline style block is emitted on every render of every row. The miniBox and
            // miniTotalBox widths step down at the 1091, 901 and 550 pixel breakpoints, from 160px
            // to 120px, then 84px, and finally to 66px and 80px respectively.
            builder.AddMarkupContent(190, "<style>\n    html,\n    body,\n    #container {\n        overflow: hidden;\n    }\n\n\n    .e-listview.e-list-template .e-list-wrapper.e-list-multi-line .e-list-item-header {\n        color: #cac3c3;\n    }\n\n\n    .e-listview.e-list-template .e-list-wrapper.e-list-multi-line .e-list-content {\n        color: rgb(223 223 223 / 54%);\n    }\n\n\n    .mdc-button {\n        min-width: 30px !important;\n    }\n\n\n\n\n\n    @media only screen and (min-width: 1091px) {\n\n        .miniBox {\n            background: #163A50;\n            padding: 10px;\n            min-width: 160px;\n            max-width: 160px;\n            border-radius: 5px;\n        }\n\n        .miniTotalBox {\n            background: #0A324B;\n            padding: 10px;\n            min-width: 160px;\n            max-width: 160px;\n            border-radius: 5px;\n        }\n    }\n\n\n    @media only screen and (max-width: 1090px) and (min-width: 901px) {\n\n        .miniBox {\n            background: #163A50;\n            padding: 10px;\n            min-width: 120px;\n            max-width: 120px;\n            border-radius: 5px;\n        }\n\n        .miniTotalBox {\n            background: #0A324B;\n            padding: 10px;\n            min-width: 120px;\n            max-width: 120px;\n            border-radius: 5px;\n        }\n    }\n\n\n\n\n    @media only screen and (max-width: 900px) and (min-width: 550px) {\n\n        .miniBox {\n            background: #163A50;\n            padding: 10px;\n            min-width: 84px;\n            max-width: 84px;\n            border-radius: 5px;\n        }\n\n        .miniTotalBox {\n            background: #0A324B;\n            padding: 10px;\n            min-width: 84px;\n            max-width: 84px;\n            border-radius: 5px;\n        }\n    }\n\n\n\n    @media only screen and (max-width: 549px) {\n\n        .miniBox {\n            background: #163A50;\n            padding: 5px;\n            min-width: 66px;\n            max-width: 66px;\n            border-radius: 5px;\n        }\n\n        .miniTotalBox {\n            background: #0A324B;\n            padding: 5px;\n            min-width: 80px;\n            max-width: 80px;\n            border-radius: 5px;\n        }\n    }\n\n</style>");
        }

        /// <summary>
        /// Lays out the content row: a wide column with the stock dropdown and a col-3 column with
        /// the unit dropdown. Both read and write fields of the row item directly.
        /// </summary>
        private void BuildStockRow(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row mb-2");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "col");

            builder.OpenComponent<StockDropDownListField>(4);
            builder.AddAttribute(5, "openBrowses", new Action(openBrowse));
            builder.AddAttribute(6, "DescriptionDisabled", true);
            // Marks the dropdown as a bundle item and disables its description field.
            builder.AddAttribute(7, "IsBundleItem", true);
            builder.AddAttribute(8, "TTVisOverride", true);
            builder.AddAttribute(9, "Disabled", permMethods.Permission.EditStock);
            // CValueChanged routes the chosen stock ID and summary through onRowFilterInvChange,
            // which marks an action before calling the parent.
            builder.AddAttribute(10, "CValueChanged", new Action<long?, MiniBrowseStock>((args, ministock) => onRowFilterInvChange(quoteitemdataValue, args, ministock)));
            builder.AddAttribute(11, "pageData", PageData);
            builder.AddAttribute(12, "defaultNameOfString", "");
            builder.AddAttribute(13, "BrowseDescription", quoteitemdataValue.Description);
            // The browse and free-text descriptions both read and write the same Description
            // property, so whichever the dropdown updates last wins.
            builder.AddAttribute(14, "BrowseDescriptionChanged", EventCallback.Factory.Create<string>(this, value => quoteitemdataValue.Description = value));
            builder.AddAttribute(15, "FreeTextDescription", quoteitemdataValue.Description);
            builder.AddAttribute(16, "FreeTextDescriptionChanged", EventCallback.Factory.Create<string>(this, value => quoteitemdataValue.Description = value));
            builder.AddAttribute(17, "CustomStockDropValue", quoteitemdataValue.StockID);
            // StockID is written back into the item separately from the CValueChanged notification
            // above.
            builder.AddAttribute(18, "CustomStockDropValueChanged", EventCallback.Factory.Create<long?>(this, value => quoteitemdataValue.StockID = value));
            builder.AddComponentReferenceCapture(19, value => stockDropDownListField = (StockDropDownListField)value);
            builder.CloseComponent();

            builder.CloseElement();

            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "col-3");
            builder.AddAttribute(22, "style", "min-width:115px;margin-top: 15px;");

            builder.OpenComponent<DropDownListField<MiniUOM>>(23);
            // Here entityType is the runtime type of PageData, which is Orders unless PageData is
            // replaced. It is not the QuickEstimateItemSelection type cascaded around this row.
            builder.AddAttribute(24, "entityType", PageData.GetType());
            builder.AddAttribute(25, "canEdit", true);
            builder.AddAttribute(26, "regionalVocab", regionalVocab);
            builder.AddAttribute(27, "renameFields", renameFields);
            builder.AddAttribute(28, "editCalled", new Action<string>(editStatus));
            builder.AddAttribute(29, "CValueChanged", new Action<int?>(args => unitChanged(args, quoteitemdataValue)));
            builder.AddAttribute(30, "nameOfString", "Name");
            builder.AddAttribute(31, "DataSource", _Measures);
            builder.AddAttribute(32, "showClear", true);
            builder.AddAttribute(33, "itemText", "Name");
            builder.AddAttribute(34, "itemValue", "MeasureID");
            builder.AddAttribute(35, "focussedPassMS", new Action<bool>(setFocusedStockType));
            builder.AddAttribute(36, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
            builder.AddAttribute(37, "defaultNameOfString", "Units");
            // If the dropdown reports null through the binding below, UnitofMeasureID becomes null
            // and the coverage box disappears on the next allowed render. UnitofMeasureID is not
            // among the compared fields.
            builder.AddAttribute(38, "CustomDropDownValue", quoteitemdataValue.UnitofMeasureID);
            builder.AddAttribute(39, "CustomDropDownValueChanged", EventCallback.Factory.Create<int?>(this, value => quoteitemdataValue.UnitofMeasureID = value));
            builder.AddComponentReferenceCapture(40, value => invUnits = (DropDownListField<MiniUOM>)value);
            builder.CloseComponent();

            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Performs the same release as Dispose and DisposeOld, for callers that dispose through
        /// IAsyncDisposable.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (ObjectReference != null) ObjectReference?.Dispose();
        }



        public async void Dispose()
        {
            if (ObjectReference != null) ObjectReference?.Dispose();
        }

    }
}
