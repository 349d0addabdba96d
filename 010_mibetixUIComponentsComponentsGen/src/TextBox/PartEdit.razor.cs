/*
 * Renders one quote line item as a row editor with its own re-render gate. The parent supplies the
 * item, display flags and a set of Action callbacks. Nearly every user event here sets
 * wasActionPrev and hands the work to the matching parent callback. OnParametersSet compares the
 * item's key figures and flags with a snapshot from the previous pass, and ShouldRender returns
 * that verdict. As a result the row redraws only when a tracked value changed, a local action
 * happened, or the item's overrideRender flag asks once. OnInitializedAsync stamps the item with a
 * fresh panelID, which the edit click handlers later send back to the parent.
 */
using Blazored.LocalStorage;
using Microsoft.Extensions.DependencyInjection;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.RichTextEditor;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Lists;
using Syncfusion.Blazor.InPlaceEditor;
using Syncfusion.Blazor.ProgressBar;
using Accelist.FluentValidation.Blazor;
using FluentValidation;



using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Reflection;


using System.Collections.ObjectModel;
using Microsoft.JSInterop;
using mibetix.shared.Services;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsAuthCore;
using RestSharp;
using System.Net.Mail;
using mibetix.UIComponents.Components.GenericControls.Dialogs;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    using RenameField = mibetix.shared.ModelsCore.RenameField;
	[Route("/GenericControls/PartEdit")]
    public partial class PartEdit : ComponentBase, IDisposable, IAsyncDisposable
    {
        private DotNetObjectReference<PartEdit> ObjectReference;
        /// <summary>
        /// Busy spinner shown around browse and list clicks. Every use checks it for null first, so
        /// the handlers still run when no spinner instance has been captured.
        /// </summary>
        SfSpinner SpinnerObj;
        /// <summary>
        /// Quantity box, moved by the up/down 1 and 10 handlers.
        /// </summary>
        private SfNumericTextBox<decimal> nqunbut;
        /// <summary>
        /// Price box: the P steppers move it, and but1Click clears it together with the item's
        /// Price.
        /// </summary>
        private SfNumericTextBox<Nullable<decimal>> nbut1;
        /// <summary>
        /// Discount box: the M steppers move it, and but2Click clears it together with the item's
        /// Discount.
        /// </summary>
        private SfNumericTextBox<Nullable<decimal>> nbut2;
        /// <summary>
        /// Cost box: the C steppers move it, and but3Click clears it together with the item's Cost.
        /// </summary>
        private SfNumericTextBox<Nullable<decimal>> nbut3;
        private SfNumericTextBox<Nullable<decimal>> nbut4;
		private GuideNotificationBasicMaterialsEdit guideNot1;
		private GuideNotificationBasicMaterialsEdit guideNot2;
		private GuideNotificationBasicMaterialsEdit guideNot3;
		private GuideNotificationBasicMaterialsEdit guideNot4;
		private GuideNotificationBasicMaterialsEdit guideNot5;
		private GuideNotificationBasicMaterialsEdit guideNot6;
		private GuideNotificationBasicMaterialsEdit guideNot7;
		private GuideNotificationBasicMaterialsEdit guideNot8;
		private GuideNotificationBasicMaterialsEdit guideNot9;
        DropDownListField<MiniUOM> invUnits { get; set; }
        DropDownListField<MiniTaxCodes> TaxCodeDD { get; set; }
        public string warningText;
        /// <summary>
        /// Set by each forwarding handler so the next OnParametersSet renders even when no tracked
        /// value changed; that pass clears it again.
        /// </summary>
        private bool wasActionPrev = false;

        /// <summary>
        /// Render gate returned by ShouldRender and recomputed on every OnParametersSet.
        /// </summary>
        private bool shouldRender = false;
        Syncfusion.Blazor.Popups.SfTooltip toolTipItemWarnItem;

        /// <summary>
        /// Alert dialog used for the missing description and missing item messages;
        /// OnClickHandlerBun closes it.
        /// </summary>
        private AlertDialog bunDescAlert;
        /// <summary>
        /// Set true by listViewItemEditClicked and reset to false at the start of
        /// listViewItemEditClickedMain.
        /// </summary>
        public bool doneClick = false;
        public bool closeclickview = false;

        private QuickEstimateItemSelection _value;

        [Parameter]
		public QuickEstimateItemSelection quoteitemdataValue
		{
			get
			{
				return _value;

			}
			set
			{
				// Assigning the same item, by the type's default equality, is ignored, so no
				// change event is raised for it.
				if (EqualityComparer<QuickEstimateItemSelection>.Default.Equals(value, this._value))
					return;
				_value = value;
				// Each accepted new value is echoed through the changed callback, including one
				// arriving from the parent during parameter binding. The returned task is not
				// awaited, so the setter returns before the parent has handled it.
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
        public bool isEditingItem { get; set; }
        /// <summary>
        /// Value of isEditingItem at the previous OnParametersSet, used to detect when editing mode
        /// flips.
        /// </summary>
        public bool isEditingItemPrev { get; set; }

        [Parameter]
        public Action<bool> SetEditingLBI { get; set; }
        [Parameter]
        public System.Action closeBrowsesd { get; set; }
        [Parameter]
        public Action<bool> openBroweses { get; set; }
        [Inject] public IJSRuntime JsRuntime { get; set; }
        [Parameter] public Orders_Items_Cats ordercat { get; set; } = default!;
        [Parameter]
        public long curSID { get; set; } = 0;
        [Parameter]
        public bool curSisRequest { get; set; } = false;
        [Parameter]
        public Action<bool> processRequestbutton { get; set; }
        [Parameter]
        public Action<QuickEstimateItemSelection> priceKey { get; set; }
        [Parameter]
        public Action<QuickEstimateItemSelection> costKey { get; set; }
        [Parameter]
        public Action<QuickEstimateItemSelection> discKey { get; set; }
        [Parameter]
        public Action<MouseEventArgs, QuickEstimateItemSelection, Orders_Items_Cats> listViewTakeOffClickedP { get; set; }
        [Parameter]
        public Action<MouseEventArgs, QuickEstimateItemSelection, Orders_Items_Cats> listViewItemClickedP { get; set; }
        [Parameter]
        public Action<long, Orders_Items_Cats> qrpopupLinkClickedP { get; set; }
        [Parameter]
        public Action<bool> taxCodesEditClicked { get; set; }
        [Parameter]
        public Action<QuickEstimateItemSelection, Orders_Items_Cats> listViewBundleItemClickedP { get; set; }
        StockAssetTraceDropDownListField? stockAssetTraceDropDownListField { get; set; }


        [CascadingParameter(Name = "renameFields")]
        private List<RenameField> renameFields { get; set; }

        [CascadingParameter(Name = "regionalVocab")]
        private List<RegionalVocab> regionalVocab { get; set; }




        /// <summary>
        /// Decides whether the coming render is needed. It compares the item's id, money figures,
        /// unit, reorder value and selection, plus the edit and flash flags, with the snapshot
        /// taken last time. Any difference, or a pending local action, turns rendering on; all
        /// equal turns it off. Example: the parent re-renders with Price still 12.50 and nothing
        /// else changed, so shouldRender becomes false and this row is skipped.
        /// </summary>
        protected override void OnParametersSet()
		{
            // When the item is null, every lifted comparison is false, so the row renders. A null
            // Price, Cost or Discount is stored below as 0, and null never equals 0. The row
            // therefore keeps rendering on each parameter pass while such a figure stays empty, as
            // it is right after but1Click, but2Click or but3Click.
            if (quoteitemdataValue?.OrderItemID == prevOrderItemID &&
                quoteitemdataValue?.Cost == prevOrderItemCost &&
                quoteitemdataValue?.Price == prevOrderItemPrice &&
                quoteitemdataValue?.Discount == prevOrderItemDiscount &&
                quoteitemdataValue?.totalPrice == prevOrderItemTotalPrice &&
                quoteitemdataValue?.totalCost == prevOrderItemTotalCost && isEditingItem == isEditingItemPrev &&
                quoteitemdataValue?.UnitofMeasureID == prevUnitofMeasureID &&
                quoteitemdataValue?.reOrd == prevreOrd &&
                quoteitemdataValue?.isSelected == preisSelected &&
                butflash == prevbutflash && tkoflash == prevtkoflash &&
				!wasActionPrev)
            {
                shouldRender = false;
            }
            else
                shouldRender = true;


            // Snapshot for the next comparison. Null money figures are stored as 0, while the unit
            // and reorder values keep null.
            prevOrderItemID = quoteitemdataValue?.OrderItemID ?? 0;
            prevOrderItemCost = quoteitemdataValue?.Cost ?? 0;
            prevOrderItemDiscount = quoteitemdataValue?.Discount ?? 0;
            prevOrderItemPrice = quoteitemdataValue?.Price ?? 0;
            prevOrderItemTotalPrice = quoteitemdataValue?.totalPrice ?? 0;
            prevOrderItemTotalCost = quoteitemdataValue?.totalCost ?? 0;
            prevUnitofMeasureID = quoteitemdataValue?.UnitofMeasureID;
            preisSelected = quoteitemdataValue?.isSelected ?? false;
            prevbutflash = butflash;
            prevtkoflash = tkoflash;
            // The pending action has been consumed by this pass.
            wasActionPrev = false;
            isEditingItemPrev = isEditingItem;
            prevreOrd = quoteitemdataValue?.reOrd;

            // One-shot override: forces this render and clears the flag on the item object, so
            // later passes fall back to the comparison.
            if (quoteitemdataValue?.overrideRender ?? false)
            {
                shouldRender = true;
                quoteitemdataValue.overrideRender = false;
            }
		}

		/// <summary>
		/// Blazor does not consult this on the first render, so the row always draws once. After
		/// that, StateHasChanged calls made inside this component are also gated by the current
		/// flag.
		/// </summary>
		protected override bool ShouldRender()
        {
            return shouldRender;
        }

        /// <summary>
        /// Picks the row's CSS class. Edit state wins, with a separate mobile class on Android or
        /// iOS; otherwise even/odd striping applies. Assumes the item is not null.
        /// </summary>
        private string oddEven()
        {
            if (quoteitemdataValue.isEdit == true)
            {
                if (OperatingSystem.IsAndroid() ||
                    OperatingSystem.IsIOS())
                {
                    return "selectedcssmobile";
                }
                else
                    return "selectedcss";
            }
            else if (quoteitemdataValue.isEven == true)
            {
                return "evencss";
            }
            else
                return "oddcss";
        }

        public bool showPartsWarn { get; set; } = false;
        
        public async void OnClickHandlerItem()
        {
        }

        public async void OnClickHandlerBun()
        {
            bunDescAlert.closeDialog();
        }

        /// <summary>
        /// Requests a redraw after the alert closes. The redraw only happens if shouldRender is
        /// currently true.
        /// </summary>
        public async void diagClosedAlert(bool args)
        {
            StateHasChanged();
        }

        /// <summary>
        /// Quantity steppers change the quantity box by plus or minus 1 or 10 through the control,
        /// not through the item directly.
        /// </summary>
        public async void up1Quan(MouseEventArgs args)
        {
            await nqunbut.IncrementAsync(1);
        }
        public async void down1Quan(MouseEventArgs args)
        {
            await nqunbut.DecrementAsync(1);
        }
        public async void up10Quan(MouseEventArgs args)
        {
            await nqunbut.IncrementAsync(10);
        }
        public async void down10Quan(MouseEventArgs args)
        {
            await nqunbut.DecrementAsync(10);
        }

        /// <summary>
        /// Price steppers move the price box, then pass the bound item quoteitemdataValue to
        /// onPriceKey after the await completes.
        /// </summary>
        public async void up1QuanP(MouseEventArgs args, QuickEstimateItemSelection qest)
        {
            await nbut1.IncrementAsync(1);
            onPriceKey(quoteitemdataValue);
        }
        public async void down1QuanP(MouseEventArgs args, QuickEstimateItemSelection qest)
        {
            await nbut1.DecrementAsync(1);
            onPriceKey(quoteitemdataValue);


        }
        public async void up10QuanP(MouseEventArgs args, QuickEstimateItemSelection qest)
        {
            await nbut1.IncrementAsync(10);
            onPriceKey(quoteitemdataValue);
        }
        public async void down10QuanP(MouseEventArgs args, QuickEstimateItemSelection qest)
        {
            await nbut1.DecrementAsync(10);
            onPriceKey(quoteitemdataValue);
        }

        /// <summary>
        /// Cost steppers move the cost box, then pass the bound item to onCostKey.
        /// </summary>
        public async void up1QuanC(MouseEventArgs args, QuickEstimateItemSelection qest)
        {
            await nbut3.IncrementAsync(1);
            onCostKey(quoteitemdataValue);
        }
        public async void down1QuanC(MouseEventArgs args, QuickEstimateItemSelection qest)
        {
            await nbut3.DecrementAsync(1);
            onCostKey(quoteitemdataValue);


        }
        public async void up10QuanC(MouseEventArgs args, QuickEstimateItemSelection qest)
        {
            await nbut3.IncrementAsync(10);
            onCostKey(quoteitemdataValue);
        }
        public async void down10QuanC(MouseEventArgs args, QuickEstimateItemSelection qest)
        {
            await nbut3.DecrementAsync(10);
            onCostKey(quoteitemdataValue);
        }

        /// <summary>
        /// Discount steppers move the discount box, then pass the bound item to discasmin.
        /// </summary>
        public async void up1QuanM(MouseEventArgs args, QuickEstimateItemSelection qest)
        {
            await nbut2.IncrementAsync(1);
            discasmin(quoteitemdataValue);
        }
        public async void down1QuanM(MouseEventArgs args, QuickEstimateItemSelection qest)
        {
            await nbut2.DecrementAsync(1);
            discasmin(quoteitemdataValue);


        }
        public async void up10QuanM(MouseEventArgs args, QuickEstimateItemSelection qest)
        {
            await nbut2.IncrementAsync(10);
            discasmin(quoteitemdataValue);
        }
        public async void down10QuanM(MouseEventArgs args,QuickEstimateItemSelection qest)
        {
            await nbut2.DecrementAsync(10);
            discasmin(quoteitemdataValue);
        }

        /// <summary>
        /// Clears the price for fresh typing. It focuses the box first, then empties both the box
        /// and the item's Price. No redraw is requested here, unlike but2Click.
        /// </summary>
        public async void but1Click(MouseEventArgs args, QuickEstimateItemSelection val)
        {
            await nbut1.FocusAsync();
            nbut1.Value = null;
            val.Price = null;
        }
        /// <summary>
        /// Same clearing sequence for the discount, followed by an explicit redraw request, which
        /// is still subject to ShouldRender.
        /// </summary>
        public async void but2Click(MouseEventArgs args, QuickEstimateItemSelection val)
        {
            await nbut2.FocusAsync();
            nbut2.Value = null;
            val.Discount = null;
            StateHasChanged();
        }
        /// <summary>
        /// Same clearing sequence for the cost, with no redraw request.
        /// </summary>
        public async void but3Click(MouseEventArgs args, QuickEstimateItemSelection val)
        {
            await nbut3.FocusAsync();
            nbut3.Value = null;
            val.Cost = null;
        }

        public void focusCost(decimal? args)
        {
            if (args == 0m)
            {
                args = null;
            }
        }

        /// <summary>
        /// Formats a length in inches as feet and inches. The integer part of inches is divided by
        /// 12 for feet, and the full value modulo 12 is rounded for the inch part. Example: 30
        /// gives 2 and 6; 25.4 gives 2 and 1.4 rounded to 1. Zero or negative input gives 0 and 0.
        /// </summary>
        public string ToFeetInches(double inches)
        {
            if (inches > 0)
            {
                Double decimalValue = Convert.ToDouble(inches);
                KeyValuePair<int, Double> feetInches = new KeyValuePair<int, Double>((int)inches / 12,
                                                                        (decimalValue % 12));
                // Math.Round defaults to round-half-to-even, so 26.5 inches leaves 2.5 and shows
                // as 2 feet 2 inches.
                return $"{feetInches.Key.ToString()}\'{Math.Round(feetInches.Value).ToString()}\"";
            }
            else
                return $"{(0).ToString()}\'{(0).ToString()}\"";
        }
        /// <summary>
        /// Converts inches to yards rounded to two decimals, so 90 gives 2.5; non-positive input
        /// gives 0. The text follows the current culture's number format.
        /// </summary>
        public string ToYards(double inches)
        {
            if (inches > 0)
            {
                return Math.Round(inches / 36, 2).ToString();
            }
            else
                return $"{(0).ToString()}";
        }
        public async Task opentoolTipWarnBun()
        {
            bunDescAlert.openDialog("Description Required", "Enter a description first");
        }

        public bool showPartsWarnBun { get; set; } = false;
        public bool showPartsWarnBase { get; set; } = false;
        public async void OnClickHandlerDesc()
        {
        }


        public async Task opentoolTipWarn()
        {
        }
        /// <summary>
        /// Sets the missing-item warning flag and shows the alert asking for an item, a name or
        /// deletion.
        /// </summary>
        public async Task opentoolTipWarnItem()
        {
            showPartsWarn = true;
            bunDescAlert.openDialog("Description/ Item Missing", "Please either browse for an item, type a name or delete item.");
        }

        public async Task opentoolTipTakeoff()
        {
        }



        /// <summary>
        /// Marks a local action and forwards the stock choice to the parent. ministock moves to the
        /// last argument to match the onRowFilterInvChangeP signature.
        /// </summary>
        private async void onRowFilterInvChange(QuickEstimateItemSelection s, long? args, MiniBrowseStock ministock, long quoteItemID, ObservableCollection<QuickEstimateItemSelection> QuoteItemsGridData, Orders_Items_Cats ordercats)
        {
            this.wasActionPrev = true;
            this.onRowFilterInvChangeP(s, args, quoteItemID, QuoteItemsGridData, ordercats, ministock);

        }
        /// <summary>
        /// Marks a local action and forwards the trace choice to the parent with the arguments in
        /// the same order.
        /// </summary>
        private async void onRowFilterTraceChange(QuickEstimateItemSelection s, long args, long quoteItemID, ObservableCollection<QuickEstimateItemSelection> QuoteItemsGridData, Orders_Items_Cats ordercats)
        {
            this.wasActionPrev = true;
            this.onRowFilterTraceChangeP(s, args, quoteItemID, QuoteItemsGridData, ordercats);
        }

        public ScreenSizeJSInterop JSscreen { get; set; } = default!;


        /// <summary>
        /// Builds a new interop helper on each call, replacing JSscreen, and asks it to scroll
        /// using args.
        /// </summary>
        public async void scrollOpen(string args)
        {

            JSscreen = new ScreenSizeJSInterop(JsRuntime);
            await JSscreen.scrollTop(args);
        }
        /// <summary>
        /// Marks a local action and passes the status text straight to the parent.
        /// </summary>
        public async void editStatus(string args)
        {
            this.wasActionPrev = true;
            this.editStatusP(args);

        }

        public async void setFocusedStockType(bool args)
        {
        }

        public async void setFocusedStockTax(bool args)
        {
        }

		[Parameter]
        public bool butflash { get; set; }

		[Parameter]
		public bool tkoflash { get; set; }
		/// <summary>
		/// Flash flags seen at the previous OnParametersSet, so a change in either forces a render.
		/// </summary>
		private bool prevbutflash { get; set; }
		private bool prevtkoflash { get; set; }
		/// <summary>
		/// Checkbox change: marks an action and queues a redraw, then yields for 100 ms before
		/// forwarding the checked state, which gives the queued render a chance to run first. That
		/// redraw is gated by the current shouldRender; wasActionPrev only takes effect at the next
		/// parameter pass.
		/// </summary>
		public async void changeCB(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool> args)
        {
            this.wasActionPrev = true;
            StateHasChanged();
            await Task.Delay(100);
            this.processRequestbutton(args.Checked);
        }
        /// <summary>
        /// Marks an action and asks the parent to open tax code editing, always passing true.
        /// </summary>
        public void editTaxCodes(string args)
        {
            this.wasActionPrev = true;
            this.taxCodesEditClicked(true);
        }

        public void setMessageStore(EditContext args, string fieldN)
        {
        }


        /// <summary>
        /// Unpacks the new item's Name and itemID for the parent's manual-add callback, together
        /// with the row item and the grid collection.
        /// </summary>
        public async void createCalledManAdd(ReturnNewItem args, QuickEstimateItemSelection quoteitem, ObservableCollection<QuickEstimateItemSelection> QuoteItemsGridData)
        {
            this.wasActionPrev = true;
            this.createCalledManAddP(args.Name, args.itemID, quoteitem, QuoteItemsGridData);
        }

        /// <summary>
        /// Same unpacking as createCalledManAdd, sent to the other creation callback.
        /// </summary>
        public async void createCalledMan(ReturnNewItem args, QuickEstimateItemSelection quoteitem, ObservableCollection<QuickEstimateItemSelection> QuoteItemsGridData)
        {
            this.wasActionPrev = true;
            this.createCalledManP(args.Name, args.itemID, quoteitem, QuoteItemsGridData);
        }


        /// <summary>
        /// Marks an action and forwards the chosen tax code, possibly null, with the row item.
        /// </summary>
        public async void taxChanged(int? s, QuickEstimateItemSelection ts)
        {
            this.wasActionPrev = true;
            this.taxChangedP(s, ts);
        }
        [Parameter]
        public Action<long> EditStockClickedP { get; set; }
        /// <summary>
        /// Marks an action and forwards the stock id; EditStockClickedP must be supplied, or the
        /// call throws.
        /// </summary>
        protected async void EditStockClicked(long stockID)
        {
            this.wasActionPrev = true;
            this.EditStockClickedP(stockID);
        }
        [Parameter]
        public Action<int?, QuickEstimateItemSelection> taxChangedP { get; set; }
        [Parameter]
        public Action<int?, QuickEstimateItemSelection> unitChangedP { get; set; }


        /// <summary>
        /// Marks an action and forwards the chosen unit id, possibly null, with the row item.
        /// </summary>
        public async void unitChanged(int? s, QuickEstimateItemSelection ts)
        {
            this.wasActionPrev = true;
            this.unitChangedP(s, ts);
        }

        [Parameter]
        public Action<string> editStatusP { get; set; }
        [Parameter]
        public Action<string, int, QuickEstimateItemSelection, ObservableCollection<QuickEstimateItemSelection>> createCalledManP { get; set; }
        [Parameter]
        public Action<string, int, QuickEstimateItemSelection, ObservableCollection<QuickEstimateItemSelection>> createCalledManAddP { get; set; }
        [Parameter]
        public Action<QuickEstimateItemSelection, ObservableCollection<QuickEstimateItemSelection>, long, bool> deleteItemP { get; set; }
        [Parameter]
        public Action<QuickEstimateItemSelection, ObservableCollection<QuickEstimateItemSelection>, long, bool> aiCovP { get; set; }
        [Parameter]
        public Action<QuickEstimateItemSelection, ObservableCollection<QuickEstimateItemSelection>, long, bool> aiPriceP { get; set; }
        [Parameter]
        public Action<QuickEstimateItemSelection, ObservableCollection<QuickEstimateItemSelection>, long, bool> aiPercentP { get; set; }
        [Parameter]
        public Action<MouseEventArgs, QuickEstimateItemSelection, Orders_Items_Cats, string> listViewItemEditClickedP { get; set; }
        [Parameter]
        public Action<MouseEventArgs> startdrag { get; set; }
        [Parameter]
        public Action<MouseEventArgs, long?, long> startup { get; set; }
        [Parameter]
        public Action<MouseEventArgs, long?, long> startdown { get; set; }
        [Parameter]
        public Action<QuickEstimateItemSelection, long, long, ObservableCollection<QuickEstimateItemSelection>, Orders_Items_Cats> onRowFilterTraceChangeP { get; set; }
        [Parameter]
        public Action<QuickEstimateItemSelection, long?, long, ObservableCollection<QuickEstimateItemSelection>, Orders_Items_Cats, MiniBrowseStock> onRowFilterInvChangeP { get; set; }

        /// <summary>
        /// Delete and the three ai handlers share one pattern: mark an action, then pass the item,
        /// the grid collection, the category id and catdel unchanged to the parent. catdel defaults
        /// to false.
        /// </summary>
        public async void deleteItem(QuickEstimateItemSelection selectedConts, ObservableCollection<QuickEstimateItemSelection> QuoteItemsGridData, long catid , bool catdel = false)
        {
            this.wasActionPrev = true;
			deleteItemP(selectedConts, QuoteItemsGridData, catid, catdel);

        }
        public async void aiCov(QuickEstimateItemSelection selectedConts, ObservableCollection<QuickEstimateItemSelection> QuoteItemsGridData, long catid, bool catdel = false)
        {
            this.wasActionPrev = true;
            aiCovP(selectedConts, QuoteItemsGridData, catid, catdel);

        }
        public async void aiPrice(QuickEstimateItemSelection selectedConts, ObservableCollection<QuickEstimateItemSelection> QuoteItemsGridData, long catid, bool catdel = false)
        {
            this.wasActionPrev = true;
            aiPriceP(selectedConts, QuoteItemsGridData, catid, catdel);

        }
        public async void aiPercent(QuickEstimateItemSelection selectedConts, ObservableCollection<QuickEstimateItemSelection> QuoteItemsGridData, long catid, bool catdel = false)
        {
            this.wasActionPrev = true;
            aiPercentP(selectedConts, QuoteItemsGridData, catid, catdel);

        }


        /// <summary>
        /// Shows the spinner, then calls openBroweses with false. closeBrowse does the reverse: it
        /// hides the spinner and passes true.
        /// </summary>
        public async void openBrowse()
        {
            if (SpinnerObj != null)
                await SpinnerObj.ShowAsync();
            this.openBroweses(false);
        }
        public async void closeBrowse()
        {
            if (SpinnerObj != null)
                await SpinnerObj.HideAsync();
            this.openBroweses(true);
        }
        /// <summary>
        /// Shows the spinner, marks an action, forwards the click, then hides the spinner after a
        /// fixed 3 seconds. The Action callback gives nothing to await, so that wait does not track
        /// how long the parent takes.
        /// </summary>
        public async void listViewBundleItemClicked(QuickEstimateItemSelection qs, Orders_Items_Cats ordercat)
        {
            if (SpinnerObj != null)
                await SpinnerObj.ShowAsync();
            this.wasActionPrev = true;
            this.listViewBundleItemClickedP(qs, ordercat);
            await Task.Delay(3000);
            if (SpinnerObj != null)
                await SpinnerObj.HideAsync();
        }


		/// <summary>
		/// Records doneClick and sends this row's panelID, set in OnInitializedAsync, with the edit
		/// click.
		/// </summary>
		public async void listViewItemEditClicked(MouseEventArgs args, QuickEstimateItemSelection qs, Orders_Items_Cats cats)
		{
            this.doneClick = true;
            this.wasActionPrev = true;
			this.listViewItemEditClickedP(args, qs, cats, quoteitemdataValue.panelID);
		}
		/// <summary>
		/// Forwards only when the item is not already in edit mode; doneClick is reset just before
		/// the check.
		/// </summary>
		public async void listViewItemEditClickedMain(MouseEventArgs args, QuickEstimateItemSelection qs, Orders_Items_Cats cats)
		{
            this.doneClick = false;
            if (!qs.isEdit && !this.doneClick)
			{
				this.wasActionPrev = true;
				this.listViewItemEditClickedP(args, qs, cats, quoteitemdataValue.panelID);
			}
		}

		/// <summary>
		/// Same spinner pattern as listViewBundleItemClicked: show, mark an action, forward with
		/// the mouse event and category, wait 3 seconds, hide.
		/// </summary>
		public async void listViewItemClicked(MouseEventArgs args, QuickEstimateItemSelection qs, Orders_Items_Cats ordercat)
        {

            if (SpinnerObj != null)
                await SpinnerObj.ShowAsync();
            this.wasActionPrev = true;
            this.listViewItemClickedP(args, qs, ordercat);
            await Task.Delay(3000);
            if (SpinnerObj != null)
                await SpinnerObj.HideAsync();
        }
        /// <summary>
        /// Same spinner pattern for take-off clicks, forwarded to listViewTakeOffClickedP.
        /// </summary>
        public async void listViewTakeOffClicked(MouseEventArgs args, QuickEstimateItemSelection qs, Orders_Items_Cats cat)
        {

            if (SpinnerObj != null)
                await SpinnerObj.ShowAsync();
            this.wasActionPrev = true;
            this.listViewTakeOffClickedP(args, qs, cat);
            await Task.Delay(3000);
            if (SpinnerObj != null)
                await SpinnerObj.HideAsync();
        }


        [Inject] public PermissionsMethodsClient permMethods { get; set; } = default!;



        public bool CanRender { get; set; } = false;


        [Parameter] public long countryID { get; set; } = 0;


        /// <summary>
        /// Snapshot of the last seen figures, written at the end of each OnParametersSet. The
        /// decimal ones hold 0 where the item had null.
        /// </summary>
        public long prevOrderItemID { get; set; } = 0;

        public decimal prevOrderItemCost { get; set; } = 0;
        public decimal prevOrderItemPrice { get; set; } = 0;
        public decimal prevOrderItemDiscount { get; set; } = 0;
        public decimal prevOrderItemTotalPrice { get; set; } = 0;
        public decimal prevOrderItemTotalCost { get; set; } = 0;
        /// <summary>
        /// Starts at 0 rather than null, so an item with no unit differs on the first comparison.
        /// </summary>
        public int? prevUnitofMeasureID { get; set; }= 0 ;
        public string DocumentPath { get; set; } = default!;



        private int ddParentID { get; set; } = 0;




        /// <summary>
        /// Runs once per component instance, before the first OnParametersSet, and needs the item
        /// parameter to be non-null by then. The new GUID becomes the item's panelID, so the edit
        /// click handlers send this instance's id to the parent. An item passed in later is not
        /// stamped here.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            uniqueID = System.Guid.NewGuid().ToString();
            quoteitemdataValue.panelID = this.uniqueID;
		}
    }

}
