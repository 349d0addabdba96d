/*
 * Holds the event handlers, value setters and button render helpers of the PartEdit component,
 * which edits one quote item. Event callbacks pass the current quoteitemdataValue to shared
 * methods elsewhere in the class, often along with ordercat's id or QuoteItemsGridData. Value
 * setters write one incoming value into a quoteitemdataValue property. Reference setters store a
 * child component into a field such as guideNot1 or invUnits. Each render helper emits one dense,
 * outlined MatButton with an edit icon, and its CSS class depends on the shared butflash flag.
 * Handlers that differ only in their trailing number have the same body, so they behave alike and
 * overwrite the same state.
 */
using MatBlazor;
using Microsoft.AspNetCore.Components;
using mibetix.shared;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    public partial class PartEdit : ComponentBase
    {
        /// <summary>
        /// Reads OrderCatID and TQuoteItemsEditId at click time and passes them, with the mouse
        /// event, to startup. If ordercat or quoteitemdataValue is null, a NullReferenceException
        /// is thrown before startup is reached.
        /// </summary>
        private void OnStartUpClick(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
        {
            startup(args, ordercat.OrderCatID, quoteitemdataValue.TQuoteItemsEditId);
        }

        /// <summary>
        /// Mirror of OnStartUpClick that passes the same two ids to startdown instead. The ids are
        /// read afresh on each click, so the values current at that moment are the ones passed.
        /// </summary>
        private void OnStartDownClick(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
        {
            startdown(args, ordercat.OrderCatID, quoteitemdataValue.TQuoteItemsEditId);
        }

        /// <summary>
        /// Reference setter: the cast throws InvalidCastException for a value of another type,
        /// while a null reference passes through and clears guideNot2. SetGuideNot2Ref2 through
        /// Ref6 write the same field, so guideNot2 holds whichever instance was assigned last.
        /// </summary>
        private void SetGuideNot2Ref1(object __value)
        {
            guideNot2 = (GuideNotificationBasicMaterialsEdit)__value;
        }

        /// <summary>
        /// Same cast rule as the guideNot2 setter. guideNot1 is likewise written by six numbered
        /// setters, Ref1 to Ref6, and the last call wins.
        /// </summary>
        private void SetGuideNot1Ref1(object __value)
        {
            guideNot1 = (GuideNotificationBasicMaterialsEdit)__value;
        }

        /// <summary>
        /// Writes guideNot7 under the same cast rule. Six numbered setters share this field.
        /// </summary>
        private void SetGuideNot7Ref1(object __value)
        {
            guideNot7 = (GuideNotificationBasicMaterialsEdit)__value;
        }

        /// <summary>
        /// Takes no arguments and only delegates to closeBrowse, so any state change comes from
        /// that shared method. The numbered copies up to OnCloseBrowse6 have this same body.
        /// </summary>
        private void OnCloseBrowse1()
        {
            closeBrowse();
        }

        /// <summary>
        /// Counterpart of OnCloseBrowse1 that delegates to openBrowse. Keep all six numbered copies
        /// in step when changing what they do.
        /// </summary>
        private void OnOpenBrowse1()
        {
            openBrowse();
        }

        /// <summary>
        /// Passes the returned item, the item being edited and ordercat's grid data, so
        /// createCalledMan receives both the single row and the whole list. QuoteItemsGridData is
        /// read when the callback fires, not when the handler is created.
        /// </summary>
        private void OnCreateCalledMan1(ReturnNewItem args)
        {
            createCalledMan(args, quoteitemdataValue, ordercat.QuoteItemsGridData);
        }

        /// <summary>
        /// Takes the same arguments as OnCreateCalledMan1 but sends them to createCalledManAdd. The
        /// two callbacks differ only in which shared method receives the data.
        /// </summary>
        private void OnCreateCalledManAdd1(ReturnNewItem args)
        {
            createCalledManAdd(
                args,
                quoteitemdataValue,
                ordercat.QuoteItemsGridData);
        }

        /// <summary>
        /// The selected id args may be null and is passed on unchanged. The edited item and its
        /// OrderItemID are both passed, with the id read at call time, together with the grid data
        /// and ordercat itself.
        /// </summary>
        private void OnRowFilterInvChanged1(
                            long? args,
                            MiniBrowseStock ministock)
        {
            onRowFilterInvChange(quoteitemdataValue, args, ministock,
                quoteitemdataValue.OrderItemID,
                ordercat.QuoteItemsGridData,
                ordercat);
        }

        /// <summary>
        /// Binding setter that stores the incoming text on the edited item as given, with no
        /// trimming or validation. An empty string or null is kept exactly as received.
        /// </summary>
        private void SetDescription1(string __value)
        {
            quoteitemdataValue.Description = __value;
        }

        /// <summary>
        /// Because the parameter is a nullable decimal, a null value is stored as null rather than
        /// turned into zero.
        /// </summary>
        private void SetTotalPrice1(decimal? __value)
        {
            quoteitemdataValue.totalPrice = __value;
        }

        /// <summary>
        /// Only sets StockID, and null leaves the item without a stock id. Unlike
        /// OnRowFilterInvChanged1, it does not pass the selection on to onRowFilterInvChange.
        /// </summary>
        private void SetStockId1(long? __value)
        {
            quoteitemdataValue.StockID = __value;
        }

        /// <summary>
        /// Emits one MatButton labelled Edit Bundle in the heightC style. The integer given with
        /// each frame is its sequence number, which Blazor uses to match frames between renders.
        /// The numbers must stay fixed and increasing within this method, or the diff treats the
        /// button as new content.
        /// </summary>
        private void RenderEditBundleButtonC1(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder5)
        {
            // Whitespace-only markup frame placed before the button. It renders as inter-element
            // whitespace and adds no element.
            __builder5.AddMarkupContent(135, "\r\n                                                            ");
            __builder5.OpenComponent<MatBlazor.MatButton>(136);
            // Blazor only accepts attributes directly after OpenComponent and before any child
            // frame, so this attribute block must stay right under the open call. butflash picks
            // the class: true gives "heightC highlight", false gives "heightC".
            __builder5.AddAttribute(137, "Class", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(butflash ? "heightC highlight" : "heightC"));
            __builder5.AddAttribute(138, "Raised", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
            __builder5.AddAttribute(139, "Dense", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            __builder5.AddAttribute(140, "Outlined", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            __builder5.AddAttribute(141, "type", (object)"button");
            // The \n splits the title text into two lines. The same title is used on every edit
            // button in this class.
            __builder5.AddAttribute(142, "title", (object)"Edit the items main details\nApplies only to this estimate item");
            // ChildContent is a RenderFragment that MatButton invokes with its own builder when it
            // renders. The icon and label therefore go into a separate builder, __builder6, with
            // their own sequence number.
            __builder5.AddAttribute(143, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder6) =>
            {
                __builder6.AddMarkupContent(144, "<i class=\"fa fa-edit mr-1\" aria-hidden=\"true\"></i>Edit Bundle");
            }
            ));
            // Closes the MatButton opened above. Each OpenComponent needs a matching
            // CloseComponent so the trailing whitespace frame lands outside the button.
            __builder5.CloseComponent();
            __builder5.AddMarkupContent(145, "\r\n                                                        ");
        }

        /// <summary>
        /// The same Edit Bundle button as RenderEditBundleButtonC1 but in the heightB style. Its
        /// sequence numbers run from 154 to 164, separate from the C variant's 135 to 145.
        /// </summary>
        private void RenderEditBundleButtonB1(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder5)
        {
            __builder5.AddMarkupContent(154, "\r\n                                                                ");
            __builder5.OpenComponent<MatBlazor.MatButton>(155);
            // The only difference from the C variant: butflash true gives "heightB highlight",
            // false gives "heightB".
            __builder5.AddAttribute(156, "Class", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(butflash ? "heightB highlight" : "heightB"));
            __builder5.AddAttribute(157, "Raised", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
            __builder5.AddAttribute(158, "Dense", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            __builder5.AddAttribute(159, "Outlined", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            __builder5.AddAttribute(160, "type", (object)"button");
            __builder5.AddAttribute(161, "title", (object)"Edit the items main details\nApplies only to this estimate item");
            __builder5.AddAttribute(162, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder6) =>
            {
                // The icon and the Edit Bundle label are added together as one fixed markup frame.
                __builder6.AddMarkupContent(163, "<i class=\"fa fa-edit mr-1\" aria-hidden=\"true\"></i>Edit Bundle");
            }
            ));
            __builder5.CloseComponent();
            __builder5.AddMarkupContent(164, "\r\n                                                            ");
        }

        /// <summary>
        /// Second writer of guideNot2; see SetGuideNot2Ref1 for the cast and last-write rule.
        /// </summary>
        private void SetGuideNot2Ref2(object __value)
        {
            guideNot2 = (GuideNotificationBasicMaterialsEdit)__value;
        }

        /// <summary>
        /// Second writer of guideNot1, with the same cast and overwrite behaviour.
        /// </summary>
        private void SetGuideNot1Ref2(object __value)
        {
            guideNot1 = (GuideNotificationBasicMaterialsEdit)__value;
        }

        /// <summary>
        /// Second writer of guideNot7.
        /// </summary>
        private void SetGuideNot7Ref2(object __value)
        {
            guideNot7 = (GuideNotificationBasicMaterialsEdit)__value;
        }

        private void OnCloseBrowse2()
        {
            closeBrowse();
        }

        private void OnOpenBrowse2()
        {
            openBrowse();
        }

        /// <summary>
        /// Same forwarding as OnCreateCalledMan1. Both read quoteitemdataValue and ordercat at call
        /// time, so a null ordercat throws here.
        /// </summary>
        private void OnCreateCalledMan2(ReturnNewItem args)
        {
            createCalledMan(args, quoteitemdataValue, ordercat.QuoteItemsGridData);
        }

        private void OnCreateCalledManAdd2(ReturnNewItem args)
        {
            createCalledManAdd(
                args,
                quoteitemdataValue,
                ordercat.QuoteItemsGridData);
        }

        /// <summary>
        /// Same body as OnRowFilterInvChanged1. A nullable args and the given ministock go through
        /// unchanged.
        /// </summary>
        private void OnRowFilterInvChanged2(
                                long? args,
                    MiniBrowseStock ministock)
        {
            onRowFilterInvChange(quoteitemdataValue, args, ministock,
                quoteitemdataValue.OrderItemID,
                ordercat.QuoteItemsGridData,
                ordercat);
        }

        private void SetDescription2(string __value)
        {
            quoteitemdataValue.Description = __value;
        }

        /// <summary>
        /// Same nullable price setter as SetTotalPrice1; null is stored as null.
        /// </summary>
        private void SetTotalPrice2(decimal? __value)
        {
            quoteitemdataValue.totalPrice = __value;
        }

        private void SetStockId2(long? __value)
        {
            quoteitemdataValue.StockID = __value;
        }

        /// <summary>
        /// Emits the plain Edit button in the heightC style. Apart from the label text and the
        /// sequence numbers 240 to 250, it matches RenderEditBundleButtonC1.
        /// </summary>
        private void RenderEditButtonC1(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder5)
        {
            __builder5.AddMarkupContent(240, "\r\n                                                            ");
            __builder5.OpenComponent<MatBlazor.MatButton>(241);
            // butflash true yields "heightC highlight", otherwise just "heightC", so flashing only
            // adds a class and never removes the height class.
            __builder5.AddAttribute(242, "Class", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(butflash ? "heightC highlight" : "heightC"));
            __builder5.AddAttribute(243, "Raised", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
            __builder5.AddAttribute(244, "Dense", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            __builder5.AddAttribute(245, "Outlined", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            __builder5.AddAttribute(246, "type", (object)"button");
            __builder5.AddAttribute(247, "title", (object)"Edit the items main details\nApplies only to this estimate item");
            __builder5.AddAttribute(248, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder6) =>
            {
                // The label reads Edit without Bundle. The icon and text are one fixed markup
                // string.
                __builder6.AddMarkupContent(249, "<i class=\"fa fa-edit mr-1\" aria-hidden=\"true\"></i>Edit");
            }
            ));
            __builder5.CloseComponent();
            __builder5.AddMarkupContent(250, "\r\n                                                                                                                ");
        }

        /// <summary>
        /// heightB counterpart of RenderEditButtonC1, using sequence numbers 259 to 269.
        /// </summary>
        private void RenderEditButtonB1(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder5)
        {
            __builder5.AddMarkupContent(259, "\r\n                                                                                                                        ");
            __builder5.OpenComponent<MatBlazor.MatButton>(260);
            // Class choice for the B variant: "heightB highlight" while butflash is true,
            // "heightB" otherwise.
            __builder5.AddAttribute(261, "Class", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(butflash ? "heightB highlight" : "heightB"));
            __builder5.AddAttribute(262, "Raised", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
            __builder5.AddAttribute(263, "Dense", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            __builder5.AddAttribute(264, "Outlined", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            __builder5.AddAttribute(265, "type", (object)"button");
            __builder5.AddAttribute(266, "title", (object)"Edit the items main details\nApplies only to this estimate item");
            __builder5.AddAttribute(267, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder6) =>
            {
                __builder6.AddMarkupContent(268, "<i class=\"fa fa-edit mr-1\" aria-hidden=\"true\"></i>Edit");
            }
            ));
            __builder5.CloseComponent();
            __builder5.AddMarkupContent(269, "\r\n                                                                                                                    ");
        }

        /// <summary>
        /// Stores the reference in guideNot3. Three numbered setters share this field, and the cast
        /// throws for a component of another type.
        /// </summary>
        private void SetGuideNot3Ref1(object __value)
        {
            guideNot3 = (GuideNotificationBasicMaterialsEdit)__value;
        }

        /// <summary>
        /// Passes the newly picked unit id, which may be null, and the edited item to unitChanged.
        /// The property itself is written separately by SetUnitOfMeasureId1.
        /// </summary>
        private void OnUnitChanged1(int? args)
        {
            unitChanged(args, quoteitemdataValue);
        }

        /// <summary>
        /// Stores the unit id directly. A null value clears UnitofMeasureID rather than keeping the
        /// old unit.
        /// </summary>
        private void SetUnitOfMeasureId1(int? __value)
        {
            quoteitemdataValue.UnitofMeasureID = __value;
        }

        /// <summary>
        /// Keeps the unit dropdown in invUnits. The cast needs exactly a DropDownListField of
        /// MiniUOM, so a dropdown typed on another item class throws InvalidCastException.
        /// </summary>
        private void SetInvUnitsRef1(object __value)
        {
            invUnits = (DropDownListField<MiniUOM>)__value;
        }

        private void SetGuideNot2Ref3(object __value)
        {
            guideNot2 = (GuideNotificationBasicMaterialsEdit)__value;
        }

        private void SetGuideNot1Ref3(object __value)
        {
            guideNot1 = (GuideNotificationBasicMaterialsEdit)__value;
        }

        private void SetGuideNot7Ref3(object __value)
        {
            guideNot7 = (GuideNotificationBasicMaterialsEdit)__value;
        }

        private void OnCloseBrowse3()
        {
            closeBrowse();
        }

        private void OnOpenBrowse3()
        {
            openBrowse();
        }

        /// <summary>
        /// Third copy of the createCalledMan forwarder, with a body identical to the first.
        /// </summary>
        private void OnCreateCalledMan3(ReturnNewItem args)
        {
            createCalledMan(args, quoteitemdataValue, ordercat.QuoteItemsGridData);
        }

        private void OnCreateCalledManAdd3(ReturnNewItem args)
        {
            createCalledManAdd(
                args,
                quoteitemdataValue,
                ordercat.QuoteItemsGridData);
        }

        /// <summary>
        /// Third copy of the inventory row handler. The item, its OrderItemID, the grid data and
        /// ordercat are all read when it runs.
        /// </summary>
        private void OnRowFilterInvChanged3(
                            long? args,
                    MiniBrowseStock ministock)
        {
            onRowFilterInvChange(quoteitemdataValue, args, ministock,
                quoteitemdataValue.OrderItemID,
                ordercat.QuoteItemsGridData,
                ordercat);
        }

        private void SetDescription3(string __value)
        {
            quoteitemdataValue.Description = __value;
        }

        private void SetTotalPrice3(decimal? __value)
        {
            quoteitemdataValue.totalPrice = __value;
        }

        /// <summary>
        /// Third StockID setter; null clears the stock id.
        /// </summary>
        private void SetStockId3(long? __value)
        {
            quoteitemdataValue.StockID = __value;
        }

        /// <summary>
        /// Unlike the inventory handler, args here is a non-nullable long and no MiniBrowseStock is
        /// passed. The edited item, its OrderItemID, the grid data and ordercat go to
        /// onRowFilterTraceChange.
        /// </summary>
        private void OnRowFilterTraceChanged1(long args)
        {
            onRowFilterTraceChange(quoteitemdataValue,
                                    args,
                                    quoteitemdataValue.OrderItemID,
                                    ordercat.QuoteItemsGridData,
                                    ordercat);
        }

        /// <summary>
        /// The parameter is a plain long, so WhBinTraceableItemId cannot be set to null through
        /// this setter.
        /// </summary>
        private void SetTraceableItemId1(long __value)
        {
            quoteitemdataValue.WhBinTraceableItemId = __value;
        }

        /// <summary>
        /// Holds the trace dropdown in stockAssetTraceDropDownListField. The cast throws
        /// InvalidCastException for any other component type.
        /// </summary>
        private void SetStockAssetTraceDropDownRef1(object __value)
        {
            stockAssetTraceDropDownListField = (StockAssetTraceDropDownListField)__value;
        }

        /// <summary>
        /// Emits the Edit Trace button in the heightC style, with the same attributes as the other
        /// edit buttons and sequence numbers 416 to 426.
        /// </summary>
        private void RenderEditTraceButtonC1(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder5)
        {
            __builder5.AddMarkupContent(416, "\r\n                                                        ");
            __builder5.OpenComponent<MatBlazor.MatButton>(417);
            // Same butflash rule: true gives "heightC highlight", false gives "heightC".
            __builder5.AddAttribute(418, "Class", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(butflash ? "heightC highlight" : "heightC"));
            __builder5.AddAttribute(419, "Raised", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
            __builder5.AddAttribute(420, "Dense", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            __builder5.AddAttribute(421, "Outlined", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            __builder5.AddAttribute(422, "type", (object)"button");
            __builder5.AddAttribute(423, "title", (object)"Edit the items main details\nApplies only to this estimate item");
            __builder5.AddAttribute(424, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder6) =>
            {
                __builder6.AddMarkupContent(425, "<i class=\"fa fa-edit mr-1\" aria-hidden=\"true\"></i>Edit Trace");
            }
            ));
            __builder5.CloseComponent();
            __builder5.AddMarkupContent(426, "\r\n                                                    ");
        }

        /// <summary>
        /// heightB counterpart of RenderEditTraceButtonC1, using sequence numbers 435 to 445.
        /// </summary>
        private void RenderEditTraceButtonB1(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder5)
        {
            __builder5.AddMarkupContent(435, "\r\n                                                            ");
            __builder5.OpenComponent<MatBlazor.MatButton>(436);
            __builder5.AddAttribute(437, "Class", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(butflash ? "heightB highlight" : "heightB"));
            __builder5.AddAttribute(438, "Raised", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
            __builder5.AddAttribute(439, "Dense", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            __builder5.AddAttribute(440, "Outlined", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            __builder5.AddAttribute(441, "type", (object)"button");
            __builder5.AddAttribute(442, "title", (object)"Edit the items main details\nApplies only to this estimate item");
            __builder5.AddAttribute(443, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder6) =>
            {
                // The Edit Trace label and its icon are added as one markup frame inside the
                // button's child content.
                __builder6.AddMarkupContent(444, "<i class=\"fa fa-edit mr-1\" aria-hidden=\"true\"></i>Edit Trace");
            }
            ));
            __builder5.CloseComponent();
            __builder5.AddMarkupContent(445, "\r\n                                                        ");
        }

        /// <summary>
        /// Second writer of guideNot3; the last reference assigned is the one kept.
        /// </summary>
        private void SetGuideNot3Ref2(object __value)
        {
            guideNot3 = (GuideNotificationBasicMaterialsEdit)__value;
        }

        /// <summary>
        /// Same forwarding as OnUnitChanged1; a null unit id is passed on unchanged.
        /// </summary>
        private void OnUnitChanged2(int? args)
        {
            unitChanged(args, quoteitemdataValue);
        }

        private void SetUnitOfMeasureId2(int? __value)
        {
            quoteitemdataValue.UnitofMeasureID = __value;
        }

        /// <summary>
        /// Second writer of invUnits, under the same exact-type cast rule as SetInvUnitsRef1.
        /// </summary>
        private void SetInvUnitsRef2(object __value)
        {
            invUnits = (DropDownListField<MiniUOM>)__value;
        }

        private void SetGuideNot2Ref4(object __value)
        {
            guideNot2 = (GuideNotificationBasicMaterialsEdit)__value;
        }

        private void SetGuideNot1Ref4(object __value)
        {
            guideNot1 = (GuideNotificationBasicMaterialsEdit)__value;
        }

        private void SetGuideNot7Ref4(object __value)
        {
            guideNot7 = (GuideNotificationBasicMaterialsEdit)__value;
        }

        /// <summary>
        /// Fourth close handler, delegating only to closeBrowse.
        /// </summary>
        private void OnCloseBrowse4()
        {
            closeBrowse();
        }

        private void OnOpenBrowse4()
        {
            openBrowse();
        }

        private void OnCreateCalledMan4(ReturnNewItem args)
        {
            createCalledMan(args, quoteitemdataValue, ordercat.QuoteItemsGridData);
        }

        private void OnCreateCalledManAdd4(ReturnNewItem args)
        {
            createCalledManAdd(
                args,
                quoteitemdataValue,
                ordercat.QuoteItemsGridData);
        }

        private void OnRowFilterInvChanged4(
                            long? args,
                                MiniBrowseStock ministock)
        {
            // Fourth copy of the inventory row forwarder with the same argument list.
            onRowFilterInvChange(quoteitemdataValue, args, ministock,
                quoteitemdataValue.OrderItemID,
                ordercat.QuoteItemsGridData,
                ordercat);
        }

        private void SetDescription4(string __value)
        {
            quoteitemdataValue.Description = __value;
        }

        private void SetTotalPrice4(decimal? __value)
        {
            quoteitemdataValue.totalPrice = __value;
        }

        private void SetStockId4(long? __value)
        {
            quoteitemdataValue.StockID = __value;
        }

        /// <summary>
        /// Second heightC plain Edit button. It uses sequence numbers 595 to 605, distinct from
        /// RenderEditButtonC1's 240 to 250.
        /// </summary>
        private void RenderEditButtonC2(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder5)
        {
            __builder5.AddMarkupContent(595, "\r\n                                                                                                                    ");
            __builder5.OpenComponent<MatBlazor.MatButton>(596);
            // butflash again selects between "heightC highlight" and "heightC".
            __builder5.AddAttribute(597, "Class", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(butflash ? "heightC highlight" : "heightC"));
            __builder5.AddAttribute(598, "Raised", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
            __builder5.AddAttribute(599, "Dense", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            __builder5.AddAttribute(600, "Outlined", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            __builder5.AddAttribute(601, "type", (object)"button");
            __builder5.AddAttribute(602, "title", (object)"Edit the items main details\nApplies only to this estimate item");
            __builder5.AddAttribute(603, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder6) =>
            {
                __builder6.AddMarkupContent(604, "<i class=\"fa fa-edit mr-1\" aria-hidden=\"true\"></i>Edit");
            }
            ));
            __builder5.CloseComponent();
            __builder5.AddMarkupContent(605, "\r\n                                                                                                                ");
        }

        /// <summary>
        /// Second heightB plain Edit button, using sequence numbers 614 to 624.
        /// </summary>
        private void RenderEditButtonB2(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder5)
        {
            __builder5.AddMarkupContent(614, "\r\n                                                                                                                        ");
            __builder5.OpenComponent<MatBlazor.MatButton>(615);
            __builder5.AddAttribute(616, "Class", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(butflash ? "heightB highlight" : "heightB"));
            __builder5.AddAttribute(617, "Raised", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
            __builder5.AddAttribute(618, "Dense", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            __builder5.AddAttribute(619, "Outlined", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            __builder5.AddAttribute(620, "type", (object)"button");
            __builder5.AddAttribute(621, "title", (object)"Edit the items main details\nApplies only to this estimate item");
            __builder5.AddAttribute(622, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder6) =>
            {
                __builder6.AddMarkupContent(623, "<i class=\"fa fa-edit mr-1\" aria-hidden=\"true\"></i>Edit");
            }
            ));
            __builder5.CloseComponent();
            __builder5.AddMarkupContent(624, "\r\n                                                                                                                    ");
        }

        /// <summary>
        /// Third writer of guideNot3.
        /// </summary>
        private void SetGuideNot3Ref3(object __value)
        {
            guideNot3 = (GuideNotificationBasicMaterialsEdit)__value;
        }

        /// <summary>
        /// Third unit change forwarder; unitChanged receives the item as it is at call time.
        /// </summary>
        private void OnUnitChanged3(int? args)
        {
            unitChanged(args, quoteitemdataValue);
        }

        private void SetUnitOfMeasureId3(int? __value)
        {
            quoteitemdataValue.UnitofMeasureID = __value;
        }

        /// <summary>
        /// Third writer of invUnits. If several dropdowns register, the field ends up holding the
        /// last one.
        /// </summary>
        private void SetInvUnitsRef3(object __value)
        {
            invUnits = (DropDownListField<MiniUOM>)__value;
        }

        private void SetGuideNot2Ref5(object __value)
        {
            guideNot2 = (GuideNotificationBasicMaterialsEdit)__value;
        }

        private void SetGuideNot1Ref5(object __value)
        {
            guideNot1 = (GuideNotificationBasicMaterialsEdit)__value;
        }

        private void SetGuideNot7Ref5(object __value)
        {
            guideNot7 = (GuideNotificationBasicMaterialsEdit)__value;
        }

        private void OnCloseBrowse5()
        {
            closeBrowse();
        }

        private void OnOpenBrowse5()
        {
            openBrowse();
        }

        /// <summary>
        /// Declared before OnCreateCalledMan5, unlike the earlier pairs. Declaration order has no
        /// effect on which method a callback invokes.
        /// </summary>
        private void OnCreateCalledManAdd5(ReturnNewItem args)
        {
            createCalledManAdd(
                args,
                quoteitemdataValue,
                ordercat.QuoteItemsGridData);
        }

        private void OnCreateCalledMan5(ReturnNewItem args)
        {
            createCalledMan(args, quoteitemdataValue, ordercat.QuoteItemsGridData);
        }

        private void OnRowFilterInvChanged5(
                            long? args,
                    MiniBrowseStock ministock)
        {
            // Fifth copy of the inventory forwarder; args may be null.
            onRowFilterInvChange(quoteitemdataValue, args, ministock,
                quoteitemdataValue.OrderItemID,
                ordercat.QuoteItemsGridData,
                ordercat);
        }

        private void SetDescription5(string __value)
        {
            quoteitemdataValue.Description = __value;
        }

        private void SetTotalPrice5(decimal? __value)
        {
            quoteitemdataValue.totalPrice = __value;
        }

        /// <summary>
        /// The only totalCost setter in this class. Because the value is nullable, null clears the
        /// cost rather than setting it to zero.
        /// </summary>
        private void SetTotalCost1(decimal? __value)
        {
            quoteitemdataValue.totalCost = __value;
        }

        /// <summary>
        /// Fifth StockID setter, storing null or an id as given.
        /// </summary>
        private void SetStockId5(long? __value)
        {
            quoteitemdataValue.StockID = __value;
        }

        /// <summary>
        /// Emits a second heightC Edit Bundle button, using sequence numbers 760 to 770.
        /// </summary>
        private void RenderEditBundleButtonC2(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder5)
        {
            __builder5.AddMarkupContent(760, "\r\n                                                        ");
            __builder5.OpenComponent<MatBlazor.MatButton>(761);
            // true gives "heightC highlight", false gives "heightC".
            __builder5.AddAttribute(762, "Class", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(butflash ? "heightC highlight" : "heightC"));
            __builder5.AddAttribute(763, "Raised", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
            __builder5.AddAttribute(764, "Dense", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            __builder5.AddAttribute(765, "Outlined", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            __builder5.AddAttribute(766, "type", (object)"button");
            __builder5.AddAttribute(767, "title", (object)"Edit the items main details\nApplies only to this estimate item");
            __builder5.AddAttribute(768, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder6) =>
            {
                __builder6.AddMarkupContent(769, "<i class=\"fa fa-edit mr-1\" aria-hidden=\"true\"></i>Edit Bundle");
            }
            ));
            __builder5.CloseComponent();
            __builder5.AddMarkupContent(770, "\r\n                                                                                                                ");
        }

        /// <summary>
        /// Emits a second heightB Edit Bundle button, using sequence numbers 779 to 789.
        /// </summary>
        private void RenderEditBundleButtonB2(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder5)
        {
            __builder5.AddMarkupContent(779, "\r\n                                                                                                                        ");
            __builder5.OpenComponent<MatBlazor.MatButton>(780);
            // The class depends on butflash in the same way as every other B-style button here.
            __builder5.AddAttribute(781, "Class", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(butflash ? "heightB highlight" : "heightB"));
            __builder5.AddAttribute(782, "Raised", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
            __builder5.AddAttribute(783, "Dense", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            __builder5.AddAttribute(784, "Outlined", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            __builder5.AddAttribute(785, "type", (object)"button");
            __builder5.AddAttribute(786, "title", (object)"Edit the items main details\nApplies only to this estimate item");
            __builder5.AddAttribute(787, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder6) =>
            {
                __builder6.AddMarkupContent(788, "<i class=\"fa fa-edit mr-1\" aria-hidden=\"true\"></i>Edit Bundle");
            }
            ));
            __builder5.CloseComponent();
            __builder5.AddMarkupContent(789, "\r\n                                                                                                                    ");
        }

        /// <summary>
        /// Sixth writer of guideNot2. Any of the six can replace the stored instance.
        /// </summary>
        private void SetGuideNot2Ref6(object __value)
        {
            guideNot2 = (GuideNotificationBasicMaterialsEdit)__value;
        }

        /// <summary>
        /// Sixth writer of guideNot1.
        /// </summary>
        private void SetGuideNot1Ref6(object __value)
        {
            guideNot1 = (GuideNotificationBasicMaterialsEdit)__value;
        }

        /// <summary>
        /// Sixth writer of guideNot7.
        /// </summary>
        private void SetGuideNot7Ref6(object __value)
        {
            guideNot7 = (GuideNotificationBasicMaterialsEdit)__value;
        }

        /// <summary>
        /// Last close handler, delegating only to closeBrowse like the other five.
        /// </summary>
        private void OnCloseBrowse6()
        {
            closeBrowse();
        }

        /// <summary>
        /// Last open handler, delegating only to openBrowse like the other five.
        /// </summary>
        private void OnOpenBrowse6()
        {
            openBrowse();
        }
    }
}
