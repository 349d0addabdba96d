/*
 * Event callbacks and two-way binding setters for the change-order part editor, each forwarding to
 * a helper or field defined elsewhere in the partial class. Nearly every member works on the same
 * shared state: the item being edited, quoteitemdataValue, and the category context, ordercat,
 * whose ChangeCatID and QuoteItemsGridData are handed on to the helpers. Value setters write one
 * incoming value straight onto a property of quoteitemdataValue, so any helper that runs later
 * sees the updated item. Reference setters store rendered component instances into a few shared
 * fields, and several setters target the same field, so each field holds whichever instance was
 * assigned last. Numbered members come in sets with identical bodies, so a change to one copy must
 * be repeated in the others to keep them in step.
 */
using Blazored.LocalStorage;
using FluentValidation;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using RestSharp;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents;
using Microsoft.VisualBasic;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.DropDowns;
using System.ComponentModel;
using Microsoft.AspNetCore.Components.Web;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    public partial class PartEditChangeOrder
    {
        /// <summary>
        /// Passes the mouse arguments along with ordercat.ChangeCatID and the edited item's
        /// TQuoteItemsEditId. Both values are read when the click fires, so startup works on
        /// whatever item and category are current at that moment, not on values captured when the
        /// handler was wired.
        /// </summary>
        void OnStartUpClick(MouseEventArgs args)
        {
             startup(args, ordercat.ChangeCatID, quoteitemdataValue.TQuoteItemsEditId);
        }
/// <summary>
/// Mirror of OnStartUpClick with the same two identifiers read at click time; only the helper
/// differs, startdown instead of startup.
/// </summary>
void OnStartDownClick(MouseEventArgs args)
        {
             startdown(args, ordercat.ChangeCatID, quoteitemdataValue.TQuoteItemsEditId);
        }
        /// <summary>
        /// Forwards the returned new item together with the edited item and the category's grid
        /// data. OnCreateCalledManAdd2 through OnCreateCalledManAdd10 have bodies identical to this
        /// one.
        /// </summary>
        void OnCreateCalledManAdd1(mibetix.shared.ModelsEx.ReturnNewItem args)
        {
            {
                createCalledManAdd(args, quoteitemdataValue, ordercat.QuoteItemsGridData);
            }
        }
        /// <summary>
        /// Takes no arguments and passes none, so closeBrowse must rely on state held by the class
        /// itself. Every numbered OnCloseBrowse copy does the same.
        /// </summary>
        void OnCloseBrowse1()
        {
            closeBrowse();
        }
        /// <summary>
        /// Counterpart of OnCloseBrowse1, also argument-free; every numbered OnOpenBrowse copy
        /// calls openBrowse the same way.
        /// </summary>
        void OnOpenBrowse1()
        {

            openBrowse();
        }
        /// <summary>
        /// Receives exactly the same argument list as OnCreateCalledManAdd1. Which handler is bound
        /// decides whether createCalledMan or createCalledManAdd runs.
        /// </summary>
        void OnCreateCalledMan1(mibetix.shared.ModelsEx.ReturnNewItem args)
        {
            {
                createCalledMan(args, quoteitemdataValue, ordercat.QuoteItemsGridData);
            }
        }
        /// <summary>
        /// The nullable id from the event comes first, then the chosen stock row. The whole edited
        /// item is also passed, together with its OrderItemID read separately at call time, the
        /// grid data and ordercat itself. A null args is forwarded unchanged, and no null check
        /// happens here.
        /// </summary>
        void OnRowFilterInvChanged1(long? args, mibetix.shared.ModelsEx.MiniBrowseStock ministock)
        {
            {
                onRowFilterInvChange(quoteitemdataValue, args, ministock, quoteitemdataValue.OrderItemID, ordercat.QuoteItemsGridData, ordercat);
            }
        }
        /// <summary>
        /// Stores the value with no trimming or validation, so null or an empty string is written
        /// as is.
        /// </summary>
        void SetDescription1(string __value)
        {
            quoteitemdataValue.Description = __value;
        }
/// <summary>
/// A null total is stored as null. Nothing else on the item is recalculated here.
/// </summary>
void SetTotalPrice1(decimal? __value)
        {
            quoteitemdataValue.totalPrice = __value;
        }
/// <summary>
/// Only sets StockID. It does not call onRowFilterInvChange, so no work tied to a row change runs
/// from this setter.
/// </summary>
void SetStockId1(long? __value)
        {
            quoteitemdataValue.StockID = __value;
        }
/// <summary>
/// The cast from object lets null through as null, while an object of any other type throws
/// InvalidCastException. Every SetStockDropDownRef copy writes this one field, so it ends up
/// referring to whichever instance was assigned last.
/// </summary>
void SetStockDropDownRef1(object __value)
        {
            stockDropDownListField = (StockDropDownListField)__value;
        }
        void OnCreateCalledManAdd2(mibetix.shared.ModelsEx.ReturnNewItem args)
        {
            {
                createCalledManAdd(args, quoteitemdataValue, ordercat.QuoteItemsGridData);
            }
        }
        void OnCloseBrowse2()
        {
            closeBrowse();
        }
        void OnOpenBrowse2()
        {

            openBrowse();
        }
        void OnCreateCalledMan2(mibetix.shared.ModelsEx.ReturnNewItem args)
        {
            {
                createCalledMan(args, quoteitemdataValue, ordercat.QuoteItemsGridData);
            }
        }
        void OnRowFilterInvChanged2(long? args, mibetix.shared.ModelsEx.MiniBrowseStock ministock)
        {
            {
                onRowFilterInvChange(quoteitemdataValue, args, ministock, quoteitemdataValue.OrderItemID, ordercat.QuoteItemsGridData, ordercat);
            }
        }
        void SetDescription2(string __value)
        {
            quoteitemdataValue.Description = __value;
        }
void SetTotalPrice2(decimal? __value)
        {
            quoteitemdataValue.totalPrice = __value;
        }
void SetStockId2(long? __value)
        {
            quoteitemdataValue.StockID = __value;
        }
void SetStockDropDownRef2(object __value)
        {
            stockDropDownListField = (StockDropDownListField)__value;
        }
/// <summary>
/// Hands the nullable unit id and the edited item to unitChanged, with null passed through
/// untouched. OnUnitChanged2 through OnUnitChanged7 are identical.
/// </summary>
void OnUnitChanged1(int? args)
        {
            {
                unitChanged(args, quoteitemdataValue);
            }
        }
/// <summary>
/// Writes the same property that the IsSelectedUnit predicates compare against, so their results
/// follow this value from the next call on.
/// </summary>
void SetUnitOfMeasureId1(int? __value)
        {
            quoteitemdataValue.UnitofMeasureID = __value;
        }
/// <summary>
/// The cast needs the exact generic type DropDownListField&lt;MiniUOM&gt;. A field built over
/// another item type throws InvalidCastException. All seven SetInvUnitsRef copies share the
/// invUnits field.
/// </summary>
void SetInvUnitsRef1(object __value)
        {
            invUnits = (DropDownListField<MiniUOM>)__value;
        }
        void OnCreateCalledManAdd3(mibetix.shared.ModelsEx.ReturnNewItem args)
        {
            {
                createCalledManAdd(args, quoteitemdataValue, ordercat.QuoteItemsGridData);
            }
        }
        void OnCloseBrowse3()
        {
            closeBrowse();
        }
        void OnOpenBrowse3()
        {

            openBrowse();
        }
        void OnCreateCalledMan3(mibetix.shared.ModelsEx.ReturnNewItem args)
        {
            {
                createCalledMan(args, quoteitemdataValue, ordercat.QuoteItemsGridData);
            }
        }
        void OnRowFilterInvChanged3(long? args, mibetix.shared.ModelsEx.MiniBrowseStock ministock)
        {
            {
                onRowFilterInvChange(quoteitemdataValue, args, ministock, quoteitemdataValue.OrderItemID, ordercat.QuoteItemsGridData, ordercat);
            }
        }
        void SetDescription3(string __value)
        {
            quoteitemdataValue.Description = __value;
        }
void SetTotalPrice3(decimal? __value)
        {
            quoteitemdataValue.totalPrice = __value;
        }
void SetStockId3(long? __value)
        {
            quoteitemdataValue.StockID = __value;
        }
void SetStockDropDownRef3(object __value)
        {
            stockDropDownListField = (StockDropDownListField)__value;
        }
/// <summary>
/// Unlike the inventory handler, the id here is a non-nullable long and no stock row is passed. The
/// item, the id, the item's OrderItemID, the grid data and ordercat go to onRowFilterTraceChange.
/// </summary>
void OnRowFilterTraceChanged1(long args)
        {
            {
                onRowFilterTraceChange(quoteitemdataValue, args, quoteitemdataValue.OrderItemID, ordercat.QuoteItemsGridData, ordercat);
            }
        }
/// <summary>
/// The property is set from a non-nullable long, so a zero from the control is stored as zero
/// rather than as an absent value.
/// </summary>
void SetTraceableItemId1(long __value)
        {
            quoteitemdataValue.WhBinTraceableItemId = __value;
        }
/// <summary>
/// Same cast rule as the stock reference setters. Both SetStockAssetTraceDropDownRef copies write
/// stockAssetTraceDropDownListField, so the later assignment replaces the earlier one.
/// </summary>
void SetStockAssetTraceDropDownRef1(object __value)
        {
            stockAssetTraceDropDownListField = (StockAssetTraceDropDownListField)__value;
        }
void OnUnitChanged2(int? args)
        {
            {
                unitChanged(args, quoteitemdataValue);
            }
        }
void SetUnitOfMeasureId2(int? __value)
        {
            quoteitemdataValue.UnitofMeasureID = __value;
        }
void SetInvUnitsRef2(object __value)
        {
            invUnits = (DropDownListField<MiniUOM>)__value;
        }
        void OnCreateCalledManAdd4(mibetix.shared.ModelsEx.ReturnNewItem args)
        {
            {
                createCalledManAdd(args, quoteitemdataValue, ordercat.QuoteItemsGridData);
            }
        }
        void OnCloseBrowse4()
        {
            closeBrowse();
        }
        void OnOpenBrowse4()
        {

            openBrowse();
        }
        void OnCreateCalledMan4(mibetix.shared.ModelsEx.ReturnNewItem args)
        {
            {
                createCalledMan(args, quoteitemdataValue, ordercat.QuoteItemsGridData);
            }
        }
        void OnRowFilterInvChanged4(long? args, mibetix.shared.ModelsEx.MiniBrowseStock ministock)
        {
            {
                onRowFilterInvChange(quoteitemdataValue, args, ministock, quoteitemdataValue.OrderItemID, ordercat.QuoteItemsGridData, ordercat);
            }
        }
        void SetDescription4(string __value)
        {
            quoteitemdataValue.Description = __value;
        }
void SetTotalPrice4(decimal? __value)
        {
            quoteitemdataValue.totalPrice = __value;
        }
void SetStockId4(long? __value)
        {
            quoteitemdataValue.StockID = __value;
        }
void SetStockDropDownRef4(object __value)
        {
            stockDropDownListField = (StockDropDownListField)__value;
        }
void OnUnitChanged3(int? args)
        {
            {
                unitChanged(args, quoteitemdataValue);
            }
        }
void SetUnitOfMeasureId3(int? __value)
        {
            quoteitemdataValue.UnitofMeasureID = __value;
        }
void SetInvUnitsRef3(object __value)
        {
            invUnits = (DropDownListField<MiniUOM>)__value;
        }
        void OnCreateCalledManAdd5(mibetix.shared.ModelsEx.ReturnNewItem args)
        {
            {
                createCalledManAdd(args, quoteitemdataValue, ordercat.QuoteItemsGridData);
            }
        }
        void OnCloseBrowse5()
        {
            closeBrowse();
        }
        void OnOpenBrowse5()
        {

            openBrowse();
        }
        void OnCreateCalledMan5(mibetix.shared.ModelsEx.ReturnNewItem args)
        {
            {
                createCalledMan(args, quoteitemdataValue, ordercat.QuoteItemsGridData);
            }
        }
        void OnRowFilterInvChanged5(long? args, mibetix.shared.ModelsEx.MiniBrowseStock ministock)
        {
            {
                onRowFilterInvChange(quoteitemdataValue, args, ministock, quoteitemdataValue.OrderItemID, ordercat.QuoteItemsGridData, ordercat);
            }
        }
        void SetDescription5(string __value)
        {
            quoteitemdataValue.Description = __value;
        }
void SetTotalPrice5(decimal? __value)
        {
            quoteitemdataValue.totalPrice = __value;
        }
/// <summary>
/// totalCost is set independently of totalPrice. Neither setter touches the other property, so
/// keeping the two consistent is left to other code.
/// </summary>
void SetTotalCost1(decimal? __value)
        {
            quoteitemdataValue.totalCost = __value;
        }
void SetStockId5(long? __value)
        {
            quoteitemdataValue.StockID = __value;
        }
void SetStockDropDownRef5(object __value)
        {
            stockDropDownListField = (StockDropDownListField)__value;
        }
        void OnCreateCalledManAdd6(mibetix.shared.ModelsEx.ReturnNewItem args)
        {
            {
                createCalledManAdd(args, quoteitemdataValue, ordercat.QuoteItemsGridData);
            }
        }
        void OnCloseBrowse6()
        {
            closeBrowse();
        }
        void OnOpenBrowse6()
        {

            openBrowse();
        }
        void OnCreateCalledMan6(mibetix.shared.ModelsEx.ReturnNewItem args)
        {
            {
                createCalledMan(args, quoteitemdataValue, ordercat.QuoteItemsGridData);
            }
        }
        void OnRowFilterInvChanged6(long? args, mibetix.shared.ModelsEx.MiniBrowseStock ministock)
        {
            {
                onRowFilterInvChange(quoteitemdataValue, args, ministock, quoteitemdataValue.OrderItemID, ordercat.QuoteItemsGridData, ordercat);
            }
        }
        void SetDescription6(string __value)
        {
            quoteitemdataValue.Description = __value;
        }
void SetTotalPrice6(decimal? __value)
        {
            quoteitemdataValue.totalPrice = __value;
        }
void SetTotalCost2(decimal? __value)
        {
            quoteitemdataValue.totalCost = __value;
        }
void SetStockId6(long? __value)
        {
            quoteitemdataValue.StockID = __value;
        }
void SetStockDropDownRef6(object __value)
        {
            stockDropDownListField = (StockDropDownListField)__value;
        }
void OnUnitChanged4(int? args)
        {
            {
                unitChanged(args, quoteitemdataValue);
            }
        }
void SetUnitOfMeasureId4(int? __value)
        {
            quoteitemdataValue.UnitofMeasureID = __value;
        }
void SetInvUnitsRef4(object __value)
        {
            invUnits = (DropDownListField<MiniUOM>)__value;
        }
        void OnCreateCalledManAdd7(mibetix.shared.ModelsEx.ReturnNewItem args)
        {
            {
                createCalledManAdd(args, quoteitemdataValue, ordercat.QuoteItemsGridData);
            }
        }
        void OnCloseBrowse7()
        {
            closeBrowse();
        }
        void OnOpenBrowse7()
        {

            openBrowse();
        }
        void OnCreateCalledMan7(mibetix.shared.ModelsEx.ReturnNewItem args)
        {
            {
                createCalledMan(args, quoteitemdataValue, ordercat.QuoteItemsGridData);
            }
        }
        void OnRowFilterInvChanged7(long? args, mibetix.shared.ModelsEx.MiniBrowseStock ministock)
        {
            {
                onRowFilterInvChange(quoteitemdataValue, args, ministock, quoteitemdataValue.OrderItemID, ordercat.QuoteItemsGridData, ordercat);
            }
        }
        void SetDescription7(string __value)
        {
            quoteitemdataValue.Description = __value;
        }
void SetTotalPrice7(decimal? __value)
        {
            quoteitemdataValue.totalPrice = __value;
        }
void SetTotalCost3(decimal? __value)
        {
            quoteitemdataValue.totalCost = __value;
        }
void SetStockId7(long? __value)
        {
            quoteitemdataValue.StockID = __value;
        }
void SetStockDropDownRef7(object __value)
        {
            stockDropDownListField = (StockDropDownListField)__value;
        }
/// <summary>
/// Body identical to OnRowFilterTraceChanged1, including the OrderItemID read at call time.
/// </summary>
void OnRowFilterTraceChanged2(long args)
        {
            {
                onRowFilterTraceChange(quoteitemdataValue, args, quoteitemdataValue.OrderItemID, ordercat.QuoteItemsGridData, ordercat);
            }
        }
void SetTraceableItemId2(long __value)
        {
            quoteitemdataValue.WhBinTraceableItemId = __value;
        }
void SetStockAssetTraceDropDownRef2(object __value)
        {
            stockAssetTraceDropDownListField = (StockAssetTraceDropDownListField)__value;
        }
void OnUnitChanged5(int? args)
        {
            {
                unitChanged(args, quoteitemdataValue);
            }
        }
void SetUnitOfMeasureId5(int? __value)
        {
            quoteitemdataValue.UnitofMeasureID = __value;
        }
void SetInvUnitsRef5(object __value)
        {
            invUnits = (DropDownListField<MiniUOM>)__value;
        }
        void OnCreateCalledManAdd8(mibetix.shared.ModelsEx.ReturnNewItem args)
        {
            {
                createCalledManAdd(args, quoteitemdataValue, ordercat.QuoteItemsGridData);
            }
        }
        void OnCloseBrowse8()
        {
            closeBrowse();
        }
        void OnOpenBrowse8()
        {

            openBrowse();
        }
        void OnCreateCalledMan8(mibetix.shared.ModelsEx.ReturnNewItem args)
        {
            {
                createCalledMan(args, quoteitemdataValue, ordercat.QuoteItemsGridData);
            }
        }
        void OnRowFilterInvChanged8(long? args, mibetix.shared.ModelsEx.MiniBrowseStock ministock)
        {
            {
                onRowFilterInvChange(quoteitemdataValue, args, ministock, quoteitemdataValue.OrderItemID, ordercat.QuoteItemsGridData, ordercat);
            }
        }
        void SetDescription8(string __value)
        {
            quoteitemdataValue.Description = __value;
        }
void SetTotalPrice8(decimal? __value)
        {
            quoteitemdataValue.totalPrice = __value;
        }
void SetTotalCost4(decimal? __value)
        {
            quoteitemdataValue.totalCost = __value;
        }
void SetStockId8(long? __value)
        {
            quoteitemdataValue.StockID = __value;
        }
void SetStockDropDownRef8(object __value)
        {
            stockDropDownListField = (StockDropDownListField)__value;
        }
void OnUnitChanged6(int? args)
        {
            {
                unitChanged(args, quoteitemdataValue);
            }
        }
void SetUnitOfMeasureId6(int? __value)
        {
            quoteitemdataValue.UnitofMeasureID = __value;
        }
void SetInvUnitsRef6(object __value)
        {
            invUnits = (DropDownListField<MiniUOM>)__value;
        }
        void OnCreateCalledManAdd9(mibetix.shared.ModelsEx.ReturnNewItem args)
        {
            {
                createCalledManAdd(args, quoteitemdataValue, ordercat.QuoteItemsGridData);
            }
        }
        void OnCloseBrowse9()
        {
            closeBrowse();
        }
        void OnOpenBrowse9()
        {

            openBrowse();
        }
        void OnCreateCalledMan9(mibetix.shared.ModelsEx.ReturnNewItem args)
        {
            {
                createCalledMan(args, quoteitemdataValue, ordercat.QuoteItemsGridData);
            }
        }
        void OnRowFilterInvChanged9(long? args, mibetix.shared.ModelsEx.MiniBrowseStock ministock)
        {
            {
                onRowFilterInvChange(quoteitemdataValue, args, ministock, quoteitemdataValue.OrderItemID, ordercat.QuoteItemsGridData, ordercat);
            }
        }
        void SetDescription9(string __value)
        {
            quoteitemdataValue.Description = __value;
        }
/// <summary>
/// Follows SetDescription9 and writes the same property. If both fire, the second value replaces
/// the first.
/// </summary>
void SetDescription10(string __value)
        {
            quoteitemdataValue.Description = __value;
        }
void SetTotalPrice9(decimal? __value)
        {
            quoteitemdataValue.totalPrice = __value;
        }
void SetStockId9(long? __value)
        {
            quoteitemdataValue.StockID = __value;
        }
void SetStockDropDownRef9(object __value)
        {
            stockDropDownListField = (StockDropDownListField)__value;
        }
        void OnCreateCalledManAdd10(mibetix.shared.ModelsEx.ReturnNewItem args)
        {
            {
                createCalledManAdd(args, quoteitemdataValue, ordercat.QuoteItemsGridData);
            }
        }
        void OnCloseBrowse10()
        {
            closeBrowse();
        }
        void OnOpenBrowse10()
        {

            openBrowse();
        }
        void OnCreateCalledMan10(mibetix.shared.ModelsEx.ReturnNewItem args)
        {
            {
                createCalledMan(args, quoteitemdataValue, ordercat.QuoteItemsGridData);
            }
        }
        void OnRowFilterInvChanged10(long? args, mibetix.shared.ModelsEx.MiniBrowseStock ministock)
        {
            {
                onRowFilterInvChange(quoteitemdataValue, args, ministock, quoteitemdataValue.OrderItemID, ordercat.QuoteItemsGridData, ordercat);
            }
        }
        /// <summary>
        /// Same as the other description setters. SetDescription11 and SetDescription12 again form
        /// a pair writing one property.
        /// </summary>
        void SetDescription11(string __value)
        {
            quoteitemdataValue.Description = __value;
        }
void SetDescription12(string __value)
        {
            quoteitemdataValue.Description = __value;
        }
void SetTotalPrice10(decimal? __value)
        {
            quoteitemdataValue.totalPrice = __value;
        }
void SetTotalCost5(decimal? __value)
        {
            quoteitemdataValue.totalCost = __value;
        }
void SetStockId10(long? __value)
        {
            quoteitemdataValue.StockID = __value;
        }
void SetStockDropDownRef10(object __value)
        {
            stockDropDownListField = (StockDropDownListField)__value;
        }
void OnUnitChanged7(int? args)
        {
            {
                unitChanged(args, quoteitemdataValue);
            }
        }
void SetUnitOfMeasureId7(int? __value)
        {
            quoteitemdataValue.UnitofMeasureID = __value;
        }
void SetInvUnitsRef7(object __value)
        {
            invUnits = (DropDownListField<MiniUOM>)__value;
        }
/// <summary>
/// DisplayQuantity is taken as a non-nullable decimal, so an empty entry cannot reach the item as
/// null. The value is stored with no range check, so negative or zero quantities pass through.
/// </summary>
void SetDisplayQuantity1(decimal __value)
        {
            quoteitemdataValue.DisplayQuantity = __value;
        }
/// <summary>
/// Unlike the other reference setters, this one receives the typed SfNumericTextBox&lt;decimal&gt;
/// directly, so no cast or InvalidCastException is involved.
/// </summary>
void SetQuantityBoxRef(SfNumericTextBox<decimal> __value)
        {
            nqunbut = __value;
        }
        /// <summary>
        /// Only the mouse arguments are passed, not the edited item. The up1QuanM family further
        /// down does pass quoteitemdataValue, so the two families reach their data differently.
        /// </summary>
        void OnUp1Click(MouseEventArgs args)
        {
            up1Quan(args);
        }
        void OnUp10Click(MouseEventArgs args)
        {
            up10Quan(args);
        }
        /// <summary>
        /// Like OnUp1Click, this passes only the mouse arguments. The up and down variants differ
        /// only in which helper they call.
        /// </summary>
        void OnDown1Click(MouseEventArgs args)
        {
            down1Quan(args);
        }
        void OnDown10Click(MouseEventArgs args)
        {
            down10Quan(args);
        }
void SetDisplayQuantity2(decimal __value)
        {
            quoteitemdataValue.DisplayQuantity = __value;
        }
        /// <summary>
        /// onPriceKey receives only the edited item, and no keyboard or event data reaches it.
        /// OnPriceKey2 is identical.
        /// </summary>
        void OnPriceKey1()
        {
            onPriceKey(quoteitemdataValue);
        }
/// <summary>
/// A null price is stored as null. Any recalculation belongs to onPriceKey, not to this setter.
/// </summary>
void SetPrice1(decimal? __value)
        {
            quoteitemdataValue.Price = __value;
        }
/// <summary>
/// The cast targets SfNumericTextBox&lt;decimal?&gt;, a different generic type from the quantity
/// box's SfNumericTextBox&lt;decimal&gt;. Passing the quantity box here would throw
/// InvalidCastException.
/// </summary>
void SetPriceBoxRef(object __value)
        {
            nbut1 = (SfNumericTextBox<decimal?>)__value;
        }
        void OnPriceKey2()
        {
            onPriceKey(quoteitemdataValue);
        }
void SetPrice2(decimal? __value)
        {
            quoteitemdataValue.Price = __value;
        }
/// <summary>
/// Variance is written directly. SetVariance2 does the same, so whichever fires last determines the
/// stored value.
/// </summary>
void SetVariance1(decimal? __value)
        {
            quoteitemdataValue.Variance = __value;
        }
void SetVariance2(decimal? __value)
        {
            quoteitemdataValue.Variance = __value;
        }
        /// <summary>
        /// Same pattern as onPriceKey: only the edited item is passed. OnCostKey2 repeats this
        /// call.
        /// </summary>
        void OnCostKey1()
        {
            onCostKey(quoteitemdataValue);
        }
void SetCost1(decimal? __value)
        {
            quoteitemdataValue.Cost = __value;
        }
/// <summary>
/// Stores the cost box in nbut3 under the same nullable-decimal cast rule as nbut1. The discount
/// box goes to nbut2 below.
/// </summary>
void SetCostBoxRef(object __value)
        {
            nbut3 = (SfNumericTextBox<decimal?>)__value;
        }
        void OnCostKey2()
        {
            onCostKey(quoteitemdataValue);
        }
void SetCost2(decimal? __value)
        {
            quoteitemdataValue.Cost = __value;
        }
        /// <summary>
        /// discasmin receives only the edited item, with no event data. OnDiscountChanged2 is
        /// identical, so either binding gives the same result.
        /// </summary>
        void OnDiscountChanged1()
        {
            discasmin(quoteitemdataValue);
        }
void SetDiscount1(decimal? __value)
        {
            quoteitemdataValue.Discount = __value;
        }
/// <summary>
/// Same cast rule as the price and cost boxes. A null reference is stored as null.
/// </summary>
void SetDiscountBoxRef(object __value)
        {
            nbut2 = (SfNumericTextBox<decimal?>)__value;
        }
        /// <summary>
        /// The M variants pass both the mouse arguments and the edited item, unlike up1Quan and its
        /// siblings, which get the arguments alone.
        /// </summary>
        void OnUp1ClickM(MouseEventArgs args)
        {
            up1QuanM(args, quoteitemdataValue);
        }
        void OnUp10ClickM(MouseEventArgs args)
        {
            up10QuanM(args, quoteitemdataValue);
        }
        void OnDown1ClickM(MouseEventArgs args)
        {
            down1QuanM(args, quoteitemdataValue);
        }
        void OnDown10ClickM(MouseEventArgs args)
        {
            down10QuanM(args, quoteitemdataValue);
        }
        void OnDiscountChanged2()
        {
            discasmin(quoteitemdataValue);
        }
void SetDiscount2(decimal? __value)
        {
            quoteitemdataValue.Discount = __value;
        }
/// <summary>
/// Each flag is a nullable bool, so null is stored as a distinct third state rather than being
/// folded into false.
/// </summary>
void SetProvisionalSum1(bool? __value)
        {
            quoteitemdataValue.ProvisionalSum = __value;
        }
void SetPrimeCost1(bool? __value)
        {
            quoteitemdataValue.PrimeCost = __value;
        }
/// <summary>
/// AppearOnForm has two setters, as do ProvisionalSum and PrimeCost, and each pair writes a single
/// property.
/// </summary>
void SetAppearOnForm1(bool? __value)
        {
            quoteitemdataValue.AppearOnForm = __value;
        }
void SetProvisionalSum2(bool? __value)
        {
            quoteitemdataValue.ProvisionalSum = __value;
        }
void SetPrimeCost2(bool? __value)
        {
            quoteitemdataValue.PrimeCost = __value;
        }
void SetAppearOnForm2(bool? __value)
        {
            quoteitemdataValue.AppearOnForm = __value;
        }
/// <summary>
/// C# lifted equality decides the match. For example, with UnitofMeasureID 3, a unit whose
/// MeasureID is 3 returns true and one with 4 returns false. With UnitofMeasureID null, no unit
/// with a non-null MeasureID matches. A null x throws NullReferenceException.
/// </summary>
bool IsSelectedUnit1(MiniUOM x)
        {
            return x.MeasureID == quoteitemdataValue.UnitofMeasureID;
        }
bool IsSelectedUnit2(MiniUOM x)
        {
            return x.MeasureID == quoteitemdataValue.UnitofMeasureID;
        }
bool IsSelectedUnit3(MiniUOM x)
        {
            return x.MeasureID == quoteitemdataValue.UnitofMeasureID;
        }
bool IsSelectedUnit4(MiniUOM x)
        {
            return x.MeasureID == quoteitemdataValue.UnitofMeasureID;
        }
bool IsSelectedUnit5(MiniUOM x)
        {
            return x.MeasureID == quoteitemdataValue.UnitofMeasureID;
        }
/// <summary>
/// Identical to IsSelectedUnit1 through IsSelectedUnit5. Each reads UnitofMeasureID at call time,
/// so results change as soon as any SetUnitOfMeasureId setter runs.
/// </summary>
bool IsSelectedUnit6(MiniUOM x)
        {
            return x.MeasureID == quoteitemdataValue.UnitofMeasureID;
        }
    }
}
