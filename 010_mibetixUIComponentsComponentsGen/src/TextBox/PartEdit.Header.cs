/*
 * Builds the render tree for the header of one quote line, choosing a layout from the line's stock
 * and trace links, its OrderItemID, its BundleGroup or TraceGroup, and its parent flags. Every
 * layout shows the description as plain text when the line is not in edit mode. In edit mode it
 * shows a StockDropDownListField for the stock and, once a description exists, a units
 * DropDownListField. The pickers write back into quoteitemdataValue through two-way bindings and
 * report changes to handlers such as onRowFilterInvChange, unitChanged and onRowFilterTraceChange.
 * The method reads shared component state (quoteitemdataValue, ordercat, curSID, curSisRequest,
 * windowWidth, isEditingItem) and stores picker references in shared fields as they render. Each
 * branch must open and close its own elements in matching order so later frames do not nest inside
 * them.
 */
namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    using Microsoft.AspNetCore.Components;
    using System;
    using Microsoft.AspNetCore.Components.Forms;
    using Microsoft.AspNetCore.Components.Web;
    using mibetix.shared.ModelsCore;
    using mibetix.shared.ModelsEx;

    public partial class PartEdit
    {
        // The header's stock picker, captured as PartEditChangeOrder captures its own.
        StockDropDownListField stockDropDownListField { get; set; }

        /// <summary>
        /// The header of one estimate line, in the same form as PartEditChangeOrder's RenderLineHeader, which
        /// renders the header of a change-order line. Renders one estimate line. The branch taken depends on four things in order: whether
        /// the line has a stock or trace link, whether OrderItemID is zero, whether BundleGroup or
        /// TraceGroup is set, and whether the line is the group parent. Each branch shows plain
        /// text when the line is not in edit mode and pickers when it is. Every rendered element
        /// keeps its own fixed sequence number, so the diff can match nodes across renders; reusing
        /// a number in two branches would let it reuse the wrong node.
        /// </summary>
        private void RenderLineHeader(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder4)
        {
            // This leading whitespace is raw markup with no elements in it, so it only affects
            // spacing. It still uses a sequence number that must not be reused anywhere else in
            // this method.
            __builder4.AddMarkupContent(42, "\n\n                                                                                    \n                                                                               \n");
            // The reorder arrows appear only on lines that are not being edited and whose reOrd
            // flag is exactly true; a null reOrd counts as false.
            if (!quoteitemdataValue.isEdit && quoteitemdataValue?.reOrd == true)
            {
                // AddContent with a plain string emits an escaped text frame. For whitespace like
                // this the escaping changes nothing, so it renders the same as markup would.
                __builder4.AddContent(43, "                                ");
                // This div wraps both arrows and stays open until after the down arrow. The
                // stop-propagation attribute on it therefore covers clicks that land on either
                // icon.
                __builder4.OpenElement(44, "div");
                // Stopping propagation keeps a click on the arrows from reaching a click handler
                // on the enclosing row, so reordering does not also select or open the line.
                Microsoft.AspNetCore.Components.Web.WebRenderTreeBuilderExtensions.AddEventStopPropagationAttribute(__builder4, 45, "onclick", true);
                __builder4.AddMarkupContent(46, " \n                                    ");
                // The up arrow is an icon element styled by its fa classes and inline white
                // colour. Its attributes must follow OpenElement directly, because the builder
                // only accepts attributes right after an open frame.
                __builder4.OpenElement(47, "i");
                __builder4.AddAttribute(48, "class", "fa fa-angle-up fa-2x mr-2");
                __builder4.AddAttribute(49, "style", "color:white;font-size: 22px;padding-right: 5px;");
                __builder4.AddAttribute(50, "aria-hidden", "true");
                // The handler fires on mousedown rather than click, and passes the category's
                // ChangeCatID together with this line's TQuoteItemsEditId, so the handler can find
                // the line inside its category.
                __builder4.AddAttribute(51, "onmousedown", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, args => startup.Invoke(args, ordercat.OrderCatID, quoteitemdataValue.TQuoteItemsEditId)));
                // Closing the up icon before the next whitespace keeps the two icons as siblings
                // inside the wrapper rather than nesting the down arrow in the up arrow.
                __builder4.CloseElement();
                __builder4.AddMarkupContent(52, "\n                            ");
                // The down arrow repeats the up arrow's classes and style, so both icons are the
                // same size and colour. Only the chevron direction and the handler differ.
                __builder4.OpenElement(53, "i");
                __builder4.AddAttribute(54, "class", "fa fa-angle-down fa-2x mr-2");
                __builder4.AddAttribute(55, "style", "color:white;font-size: 22px;padding-right: 5px;");
                __builder4.AddAttribute(56, "aria-hidden", "true");
                // This mirrors the up arrow but calls startdown with the same category and line
                // identifiers.
                __builder4.AddAttribute(57, "onmousedown", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, args => startdown.Invoke(args, ordercat.OrderCatID, quoteitemdataValue.TQuoteItemsEditId)));
                // This ends the down icon. The next close then ends the wrapper div, so the
                // element count opened inside this if block returns to zero before the block ends.
                __builder4.CloseElement();
                __builder4.AddMarkupContent(58, "\n                            ");
                // Closes the wrapper div opened before the up arrow. Without it, everything drawn
                // by the branches below would be placed inside the arrow wrapper whenever the
                // arrows are shown.
                __builder4.CloseElement();
                __builder4.AddMarkupContent(59, "\n");
            }
            // This whitespace is emitted on every render, whether or not the arrows were drawn.
            // Its sequence number is fixed, so the diff matches it across renders in both cases.
            __builder4.AddMarkupContent(60, "                                                                                \n                                                                                    \n");
            // A line linked to neither a stock item nor a trace group falls through to the
            // free-text branches further down. Those branches pass FreeTextDescription so the user
            // can type a description.
            if (quoteitemdataValue.StockID != null || quoteitemdataValue.TraceGroup != null)
            {
                // An OrderItemID of zero marks a line with no order item yet. The branches below
                // do not pass quoteItemID or the totalCost binding to the stock picker; the
                // branches for non-zero IDs do pass both.
                if (quoteitemdataValue.OrderItemID == 0)
                {
                    // Bundle membership is checked before traceability. A line that has both
                    // BundleGroup and TraceGroup set is therefore always drawn as a bundle line.
                    if (quoteitemdataValue.BundleGroup != null)
                    {
                        // Only a BundleParent value of exactly true marks the bundle header; false
                        // or null renders the line as a member of the bundle.
                        if (quoteitemdataValue.BundleParent == true)
                        {
                            // Indentation text before the bundle header cell. It uses its own
                            // sequence number even though its content matches similar text in the
                            // other branches.
                            __builder4.AddContent(61, "                                                                                                ");
                            // The description cell of an unsaved bundle header. It is a plain
                            // Bootstrap col, so it shares the row with the Bundle label column
                            // added after it closes.
                            __builder4.OpenElement(62, "div");
                            // The element id PartsSearchBun is repeated on every bundle header, so
                            // several headers on one page share the same id.
                            __builder4.AddAttribute(63, "id", "PartsSearchBun");
                            // The 15px bottom margin separates the header's description from
                            // whatever follows it in the row.
                            __builder4.AddAttribute(64, "style", "padding-left: 0px;margin-bottom: 15px");
                            __builder4.AddAttribute(65, "class", "col");
                            __builder4.AddMarkupContent(66, "\n\n\n");
                            // Outside edit mode the description goes in as text content, so
                            // characters such as angle brackets show literally instead of being
                            // parsed as markup. A null description leaves the span empty.
                            if (!quoteitemdataValue.isEdit)
                            {
                                __builder4.AddContent(67, "                                                                                                            ");
                                __builder4.OpenElement(68, "span");
                                __builder4.AddAttribute(69, "style", "color:white !important");
                                __builder4.AddContent(70, quoteitemdataValue.Description);
                                __builder4.CloseElement();
                                __builder4.AddMarkupContent(71, "\n");
                            }
                            else
                            {
                                __builder4.AddContent(72, "                                                ");
                                // The attributes that follow become the picker's parameters. All
                                // of them must be added before the reference capture and
                                // CloseComponent, since the builder rejects attributes after other
                                // child frames.
                                __builder4.OpenComponent<StockDropDownListField>(73);
                                // createPressedExisting and createPressed each capture this line
                                // and the category grid data, so a new stock item created from the
                                // picker is applied to this line.
                                __builder4.AddAttribute(74, "createPressedExisting", ((mibetix.shared.ModelsEx.ReturnNewItem args) => createCalledManAdd(args, quoteitemdataValue, ordercat.QuoteItemsGridData)));
                                // closeBrowses and openBrowses wrap closeBrowse and openBrowse in
                                // parameterless lambdas, so the picker can call back into this
                                // component without knowing its type.
                                __builder4.AddAttribute(75, "closeBrowses", (() => closeBrowse()));
                                __builder4.AddAttribute(76, "openBrowses", (() => openBrowse()));
                                // DescriptionDisabled and Disabled both receive isEdit. This
                                // branch only runs when isEdit is true, so both flags are always
                                // true here.
                                __builder4.AddAttribute(77, "DescriptionDisabled", quoteitemdataValue.isEdit);
                                __builder4.AddAttribute(78, "Disabled", quoteitemdataValue.isEdit);
                                // SetEditingLBI is passed as a method group, not wrapped with this
                                // line. Unlike createPressed, it receives no reference to
                                // quoteitemdataValue from here.
                                __builder4.AddAttribute(79, "SetEditingLBIs", SetEditingLBI);
                                __builder4.AddAttribute(80, "TTVisOverride", true);
                                // EditStockClicked is passed unchanged as popupLinkClick. It is
                                // the same handler for every line, so it gets no line-specific
                                // arguments from this call.
                                __builder4.AddAttribute(81, "popupLinkClick", EditStockClicked);
                                __builder4.AddAttribute(82, "createPressed", ((mibetix.shared.ModelsEx.ReturnNewItem args) => createCalledMan(args, quoteitemdataValue, ordercat.QuoteItemsGridData)));
                                // GetStockNewP is evaluated on every render of this branch. A
                                // change in its result takes effect the next time the header is
                                // rendered.
                                __builder4.AddAttribute(83, "canCreate", permMethods.GetStockNewP());
                                // readOn is passed only to the pickers for bundle and traceable
                                // parents; the member and plain-item pickers leave it at the
                                // picker's default.
                                __builder4.AddAttribute(84, "readOn", true);
                                // On a stock change this passes the line, the new StockID, the
                                // chosen stock row, the line's OrderItemID, the grid data and the
                                // category, so the handler can update both this line and its
                                // neighbours.
                                __builder4.AddAttribute(85, "CValueChanged", ((long? args, mibetix.shared.ModelsEx.MiniBrowseStock ministock) => onRowFilterInvChange(quoteitemdataValue, args, ministock, quoteitemdataValue.OrderItemID, ordercat.QuoteItemsGridData, ordercat)));
                                // PageData is passed by reference to every picker on the page. A
                                // change made through one picker's pageData is visible to all the
                                // others.
                                __builder4.AddAttribute(86, "pageData", PageData);
                                // The label is the same "Item Bundle" for bundle parents,
                                // traceable parents and bundle members alike. Only the plain-item
                                // branches pass an empty string.
                                __builder4.AddAttribute(87, "defaultNameOfString", "Item Bundle");
                                // BrowseDescription and BrowseDescriptionChanged form a two-way
                                // binding. The picker receives the current Description, and its
                                // callback writes the new text straight back onto the line.
                                __builder4.AddAttribute(88, "BrowseDescription", quoteitemdataValue.Description);
                                __builder4.AddAttribute(89, "BrowseDescriptionChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, __value => quoteitemdataValue.Description = __value));
                                // totalPrice is bound two-way in the same way. A price set by the
                                // picker is stored on the line as a nullable decimal, so the
                                // picker can clear it to null.
                                __builder4.AddAttribute(90, "totalPrice", quoteitemdataValue.totalPrice);
                                __builder4.AddAttribute(91, "totalPriceChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<decimal>>(this, __value => quoteitemdataValue.totalPrice = __value));
                                // StockID is written back by this binding, while CValueChanged
                                // above separately calls onRowFilterInvChange with the new id and
                                // the chosen stock row. Both paths fire for one selection.
                                __builder4.AddAttribute(92, "CustomStockDropValue", quoteitemdataValue.StockID);
                                __builder4.AddAttribute(93, "CustomStockDropValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<long>>(this, __value => quoteitemdataValue.StockID = __value));
                                __builder4.AddComponentReferenceCapture(94, (__value) => {
                                    // Every rendered stock picker writes into this one field. With
                                    // several lines on the page, it ends up holding whichever
                                    // picker rendered last.
                                    stockDropDownListField = (StockDropDownListField)__value;
                                }
                                );
                                // Ends the stock picker. Its reference capture has already run by
                                // the time the component is attached, which is when
                                // stockDropDownListField gets set.
                                __builder4.CloseComponent();
                                __builder4.AddMarkupContent(95, "\n");
                            }
                            // Whitespace inside the description cell. It is emitted in both modes
                            // because it sits after the if and else.
                            __builder4.AddMarkupContent(96, "\n\n                                                                                                     \n                                                                                                ");
                            // Closes the description cell. The Bundle label is then added as a
                            // sibling column beside it, not inside it.
                            __builder4.CloseElement();
                            __builder4.AddMarkupContent(97, "\n");
                            // Indentation before the Bundle label, with its own fixed sequence
                            // number.
                            __builder4.AddContent(98, "                                            ");
                            // The Bundle label is always shown for a header, whatever the window
                            // width. The member label below appears only on wider screens.
                            __builder4.AddMarkupContent(99, "<div class=\"col-auto\">\n                                                <span style=\"color:white !important\">Bundle</span>\n                                            </div>\n");
                        }
                        else
                        {
                            // This branch draws a bundle member that has no order item yet. It has
                            // a description or picker, a units picker and an optional Bundle Item
                            // label.
                            __builder4.AddContent(100, "                                                                                                ");
                            // A bundle member's description cell has no id attribute, unlike the
                            // header's, so only headers carry the PartsSearchBun id.
                            __builder4.OpenElement(101, "div");
                            __builder4.AddAttribute(102, "style", "padding-left: 0px;margin-bottom: 15px");
                            __builder4.AddAttribute(103, "class", "col");
                            __builder4.AddMarkupContent(104, "\n\n");
                            // Same text-or-picker choice as the header. Outside edit mode the
                            // member shows only its description, never its stock id.
                            if (!quoteitemdataValue.isEdit)
                            {
                                __builder4.AddContent(105, "                                                                                                            ");
                                __builder4.OpenElement(106, "span");
                                __builder4.AddAttribute(107, "style", "color:white !important");
                                __builder4.AddContent(108, quoteitemdataValue.Description);
                                __builder4.CloseElement();
                                __builder4.AddMarkupContent(109, "\n");
                            }
                            else
                            {
                                __builder4.AddContent(110, "                                                ");
                                // The member's picker gets the same parameters as the header's
                                // picker except readOn, which is not passed here.
                                __builder4.OpenComponent<StockDropDownListField>(111);
                                __builder4.AddAttribute(112, "createPressedExisting", ((mibetix.shared.ModelsEx.ReturnNewItem args) => createCalledManAdd(args, quoteitemdataValue, ordercat.QuoteItemsGridData)));
                                __builder4.AddAttribute(113, "closeBrowses", (() => closeBrowse()));
                                __builder4.AddAttribute(114, "openBrowses", (() => openBrowse()));
                                __builder4.AddAttribute(115, "DescriptionDisabled", quoteitemdataValue.isEdit);
                                __builder4.AddAttribute(116, "Disabled", quoteitemdataValue.isEdit);
                                __builder4.AddAttribute(117, "SetEditingLBIs", SetEditingLBI);
                                __builder4.AddAttribute(118, "TTVisOverride", true);
                                __builder4.AddAttribute(119, "popupLinkClick", EditStockClicked);
                                __builder4.AddAttribute(120, "createPressed", ((mibetix.shared.ModelsEx.ReturnNewItem args) => createCalledMan(args, quoteitemdataValue, ordercat.QuoteItemsGridData)));
                                __builder4.AddAttribute(121, "canCreate", permMethods.GetStockNewP());
                                // A stock change on a member calls the same onRowFilterInvChange
                                // as the header, with the member as the first argument and its
                                // OrderItemID of zero.
                                __builder4.AddAttribute(122, "CValueChanged", ((long? args, mibetix.shared.ModelsEx.MiniBrowseStock ministock) => onRowFilterInvChange(quoteitemdataValue, args, ministock, quoteitemdataValue.OrderItemID, ordercat.QuoteItemsGridData, ordercat)));
                                __builder4.AddAttribute(123, "pageData", PageData);
                                __builder4.AddAttribute(124, "defaultNameOfString", "Item Bundle");
                                __builder4.AddAttribute(125, "BrowseDescription", quoteitemdataValue.Description);
                                __builder4.AddAttribute(126, "BrowseDescriptionChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, __value => quoteitemdataValue.Description = __value));
                                __builder4.AddAttribute(127, "totalPrice", quoteitemdataValue.totalPrice);
                                __builder4.AddAttribute(128, "totalPriceChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<decimal>>(this, __value => quoteitemdataValue.totalPrice = __value));
                                __builder4.AddAttribute(129, "CustomStockDropValue", quoteitemdataValue.StockID);
                                __builder4.AddAttribute(130, "CustomStockDropValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<long>>(this, __value => quoteitemdataValue.StockID = __value));
                                // This capture overwrites the same stockDropDownListField as the
                                // header picker. On a page with a header and its members in edit
                                // mode, the field ends up holding the last one rendered.
                                __builder4.AddComponentReferenceCapture(131, (__value) => {
                                    stockDropDownListField = (StockDropDownListField)__value;
                                }
                                );
                                __builder4.CloseComponent();
                                __builder4.AddMarkupContent(132, "\n");
                            }
                            // Whitespace before closing the member's description cell.
                            __builder4.AddContent(133, "                                                                                                ");
                            __builder4.CloseElement();
                            __builder4.AddMarkupContent(134, "\n");
                            __builder4.AddContent(135, "                                                                                                ");
                            // The second column holds the units picker and the optional member
                            // label. As a Bootstrap col-md it sits beside the description only at
                            // the medium breakpoint and wider, and stacks below it on narrower
                            // screens.
                            __builder4.OpenElement(136, "div");
                            __builder4.AddAttribute(137, "class", "col-md");
                            __builder4.AddAttribute(138, "style", "padding-left: 0px;margin-bottom: 2px");
                            __builder4.AddMarkupContent(139, "\n\n                                                                                                    ");
                            // A nested row inside the units column, so the units picker and the
                            // Bundle Item label can sit side by side within it.
                            __builder4.OpenElement(140, "div");
                            __builder4.AddAttribute(141, "class", "row");
                            __builder4.AddMarkupContent(142, "\n\n\n                                                                                                ");
                            // This inner col holds only the units picker and stays empty when the
                            // picker is not rendered.
                            __builder4.OpenElement(143, "div");
                            __builder4.AddAttribute(144, "class", "col");
                            __builder4.AddMarkupContent(145, "\n                                                                                               \n");
                            // Outside edit mode the units column is left empty. The chosen unit is
                            // not shown as text anywhere in this header.
                            if (quoteitemdataValue.isEdit)
                            {
                                // The units picker needs a current curSID that is not a request,
                                // and a non-empty description. Until a stock item has filled in
                                // the description, no units can be chosen.
                                if(curSID != null && !curSisRequest && quoteitemdataValue.Description != null && quoteitemdataValue.Description != "")
                                {
                                    __builder4.AddContent(146, "                                                                ");
                                    // DropDownListField is typed to MiniUOM, matching the element
                                    // type of _Measures that feeds its options.
                                    __builder4.OpenComponent<DropDownListField<mibetix.shared.ModelsEx.MiniUOM>>(147);
                                    // entityType comes from PageData's runtime type at render
                                    // time. PageData must not be null here, since GetType is
                                    // called on it.
                                    __builder4.AddAttribute(148, "entityType", PageData.GetType());
                                    // DDreadonly receives !isEdit, which is false inside this
                                    // isEdit block, so the units picker is always editable here.
                                    __builder4.AddAttribute(149, "DDreadonly", !quoteitemdataValue.isEdit);
                                    // canEdit is fixed at true. Editability is controlled only by
                                    // DDreadonly and by whether this block renders at all.
                                    __builder4.AddAttribute(150, "canEdit", true);
                                    // regionalVocab and renameFields pass through unchanged from
                                    // this component, so the picker uses the same wording settings
                                    // as the rest of the page.
                                    __builder4.AddAttribute(151, "regionalVocab", regionalVocab);
                                    __builder4.AddAttribute(152, "renameFields", renameFields);
                                    // editStatus is handed over as editCalled. The picker can
                                    // report an edit back through it without this method tracking
                                    // anything.
                                    __builder4.AddAttribute(153, "editCalled", editStatus);
                                    // unitChanged receives the new MeasureID, which can be null
                                    // when the user clears the picker because showClear is true.
                                    __builder4.AddAttribute(154, "CValueChanged", ((int? args) => unitChanged(args, quoteitemdataValue)));
                                    // Calling ToString on a string literal returns the same text,
                                    // so nameOfString is simply Name.
                                    __builder4.AddAttribute(155, "nameOfString", "Name".ToString());
                                    // Every units picker gets the one shared _Measures list. The
                                    // choices therefore do not depend on the line's stock item,
                                    // only on what _Measures holds at render time.
                                    __builder4.AddAttribute(156, "DataSource", _Measures);
                                    // showClear lets the user clear the selection, which then
                                    // reaches unitChanged and the binding below as a null
                                    // MeasureID.
                                    __builder4.AddAttribute(157, "showClear", true);
                                    __builder4.AddAttribute(158, "itemText", "Name");
                                    // itemText and itemValue name the MiniUOM properties that
                                    // supply each option's label and value; renaming those
                                    // properties breaks the binding.
                                    __builder4.AddAttribute(159, "itemValue", "MeasureID");
                                    // setFocusedStockType and setMessageStore are wired to focus
                                    // and blur, so the component learns which field is active and
                                    // when it is left.
                                    __builder4.AddAttribute(160, "focussedPassMS", setFocusedStockType);
                                    __builder4.AddAttribute(161, "blurredPassMS", setMessageStore);
                                    __builder4.AddAttribute(162, "defaultNameOfString", "Units");
                                    // UnitofMeasureID is bound two-way. Selecting a unit writes
                                    // its MeasureID onto the line, and clearing it writes null.
                                    __builder4.AddAttribute(163, "CustomDropDownValue", quoteitemdataValue.UnitofMeasureID);
                                    __builder4.AddAttribute(164, "CustomDropDownValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<int>>(this, __value => quoteitemdataValue.UnitofMeasureID = __value));
                                    // The units picker reference goes into invUnits, which every
                                    // line's units picker overwrites in render order.
                                    __builder4.AddComponentReferenceCapture(165, (__value) => {
                                        // As with the stock picker, this one field holds the units
                                        // picker from the line rendered last.
                                        invUnits = (DropDownListField<mibetix.shared.ModelsEx.MiniUOM>)__value;
                                    }
                                    );
                                    // Ends the units picker. Nothing follows it inside the gated
                                    // block, so the closing braces leave the col's content
                                    // complete.
                                    __builder4.CloseComponent();
                                    __builder4.AddMarkupContent(166, "\n");
                                }
                            }
                            __builder4.AddContent(167, "                                                                                               ");
                            // Closes the inner col holding the units picker, whether or not the
                            // picker was drawn.
                            __builder4.CloseElement();
                            __builder4.AddMarkupContent(168, "\n");
                            // A width of 767 or less hides the type label to save room; 768 and
                            // above shows it.
                            if (windowWidth > 767)
                            {
                                // Indentation before the Bundle Item label, rendered only when the
                                // width test passes.
                                __builder4.AddContent(169, "                                                                                                    ");
                                // The label is one static markup block. It is emitted as raw
                                // markup because it has no dynamic values.
                                __builder4.AddMarkupContent(170, "<div class=\"col-auto\">\n                                                                                                        <span style=\"color:white !important\">Bundle Item</span>\n                                                                                                    </div>\n");
                            }
                            __builder4.AddMarkupContent(171, "\n                                                                                                ");
                            // Closes the nested row. The next close ends the col-md column opened
                            // for the units.
                            __builder4.CloseElement();
                            __builder4.AddMarkupContent(172, "\n                                                                                                ");
                            // Closes the col-md column, which ends this bundle member's header.
                            __builder4.CloseElement();
                            __builder4.AddMarkupContent(173, "\n");
                        }
                    }
                    else if (quoteitemdataValue.TraceGroup != null)
                    {
                        // The trace parent shows the stock picker and, under it, a picker for the
                        // traceable unit held in a bin.
                        if (quoteitemdataValue.TraceParent == true)
                        {
                            // Indentation before the trace parent's description cell.
                            __builder4.AddContent(174, "                                                                                                ");
                            // The trace parent's description cell has no id, unlike the bundle
                            // header, even though both are group parents.
                            __builder4.OpenElement(175, "div");
                            __builder4.AddAttribute(176, "style", "padding-left: 0px;margin-bottom: 15px");
                            __builder4.AddAttribute(177, "class", "col");
                            __builder4.AddMarkupContent(178, "\n");
                            // Outside edit mode the trace parent shows only the description text.
                            // The trace picker below is still drawn, only disabled.
                            if (!quoteitemdataValue.isEdit)
                            {
                                __builder4.AddContent(179, "                                                                                                            ");
                                __builder4.OpenElement(180, "span");
                                __builder4.AddAttribute(181, "style", "color:white !important");
                                __builder4.AddContent(182, quoteitemdataValue.Description);
                                __builder4.CloseElement();
                                __builder4.AddMarkupContent(183, "\n");
                            }
                            else
                            {
                                __builder4.AddContent(184, "                                                ");
                                // The trace parent's stock picker takes the same parameters as the
                                // bundle header's, including readOn and the Item Bundle label.
                                __builder4.OpenComponent<StockDropDownListField>(185);
                                __builder4.AddAttribute(186, "createPressedExisting", ((mibetix.shared.ModelsEx.ReturnNewItem args) => createCalledManAdd(args, quoteitemdataValue, ordercat.QuoteItemsGridData)));
                                __builder4.AddAttribute(187, "closeBrowses", (() => closeBrowse()));
                                __builder4.AddAttribute(188, "openBrowses", (() => openBrowse()));
                                __builder4.AddAttribute(189, "DescriptionDisabled", quoteitemdataValue.isEdit);
                                __builder4.AddAttribute(190, "Disabled", quoteitemdataValue.isEdit);
                                __builder4.AddAttribute(191, "SetEditingLBIs", SetEditingLBI);
                                __builder4.AddAttribute(192, "TTVisOverride", true);
                                __builder4.AddAttribute(193, "popupLinkClick", EditStockClicked);
                                __builder4.AddAttribute(194, "createPressed", ((mibetix.shared.ModelsEx.ReturnNewItem args) => createCalledMan(args, quoteitemdataValue, ordercat.QuoteItemsGridData)));
                                __builder4.AddAttribute(195, "canCreate", permMethods.GetStockNewP());
                                // readOn is passed as true on this trace parent picker, matching
                                // the bundle header's.
                                __builder4.AddAttribute(196, "readOn", true);
                                // A stock change on the trace parent goes to onRowFilterInvChange,
                                // while a change of the traceable unit below goes to
                                // onRowFilterTraceChange. The two selections are handled
                                // separately.
                                __builder4.AddAttribute(197, "CValueChanged", ((long? args, mibetix.shared.ModelsEx.MiniBrowseStock ministock) => onRowFilterInvChange(quoteitemdataValue, args, ministock, quoteitemdataValue.OrderItemID, ordercat.QuoteItemsGridData, ordercat)));
                                __builder4.AddAttribute(198, "pageData", PageData);
                                __builder4.AddAttribute(199, "defaultNameOfString", "Item Bundle");
                                __builder4.AddAttribute(200, "BrowseDescription", quoteitemdataValue.Description);
                                __builder4.AddAttribute(201, "BrowseDescriptionChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, __value => quoteitemdataValue.Description = __value));
                                __builder4.AddAttribute(202, "totalPrice", quoteitemdataValue.totalPrice);
                                __builder4.AddAttribute(203, "totalPriceChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<decimal>>(this, __value => quoteitemdataValue.totalPrice = __value));
                                __builder4.AddAttribute(204, "CustomStockDropValue", quoteitemdataValue.StockID);
                                __builder4.AddAttribute(205, "CustomStockDropValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<long>>(this, __value => quoteitemdataValue.StockID = __value));
                                __builder4.AddComponentReferenceCapture(206, (__value) => {
                                    // Overwrites the shared stock picker field, as every other
                                    // stock picker in this method does.
                                    stockDropDownListField = (StockDropDownListField)__value;
                                }
                                );
                                __builder4.CloseComponent();
                                __builder4.AddMarkupContent(207, "\n");
                            }
                            // The trace picker sits outside the isEdit test, so it appears in both
                            // modes. Whether it accepts input depends only on its Disabled flag.
                            __builder4.AddMarkupContent(208, "\n\n\n\n                                                                                                  \n                                                                                                        ");
                            // StockAssetTraceDropDownListField lists the traceable units for this
                            // line. Its value is a bin traceable item id, not a stock id.
                            __builder4.OpenComponent<StockAssetTraceDropDownListField>(209);
                            // The whole category's QuoteItemsGridData is passed, not just this
                            // line. The picker can therefore see the other lines in the category.
                            __builder4.AddAttribute(210, "QuoteItemsGridData", ordercat.QuoteItemsGridData);
                            // The trace picker stays enabled if either the line or the component
                            // is in edit mode. It is disabled only when neither isEdit nor
                            // isEditingItem is set.
                            __builder4.AddAttribute(211, "Disabled", !quoteitemdataValue.isEdit && !isEditingItem);
                            // The handler receives a non-nullable long, so an empty selection
                            // cannot be signalled as null here.
                            __builder4.AddAttribute(212, "CValueChanged", ((long args) => onRowFilterTraceChange(quoteitemdataValue, args, quoteitemdataValue.OrderItemID, ordercat.QuoteItemsGridData, ordercat)));
                            // The trace picker shares the same PageData instance as the stock and
                            // units pickers.
                            __builder4.AddAttribute(213, "pageData", PageData);
                            // An empty defaultNameOfString is passed to the trace picker, unlike
                            // the Item Bundle label on the stock picker above it.
                            __builder4.AddAttribute(214, "defaultNameOfString", "");
                            // CustomStockDropValue here carries WhBinTraceableItemId, not StockID.
                            // The stock picker above keeps its own binding on StockID.
                            __builder4.AddAttribute(215, "CustomStockDropValue", quoteitemdataValue.WhBinTraceableItemId);
                            // WhBinTraceableItemId is bound two-way, so a selection is written
                            // back to the line before or alongside CValueChanged.
                            __builder4.AddAttribute(216, "CustomStockDropValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<long>(this, __value => quoteitemdataValue.WhBinTraceableItemId = __value));
                            __builder4.AddComponentReferenceCapture(217, (__value) => {
                                // The trace picker reference goes into
                                // stockAssetTraceDropDownListField. With several trace parents on
                                // the page, it holds the last one rendered.
                                stockAssetTraceDropDownListField = (StockAssetTraceDropDownListField)__value;
                            }
                            );
                            __builder4.CloseComponent();
                            __builder4.AddMarkupContent(218, "\n                                                                                                    \n\n\n\n                                                                                                ");
                            // Closes the description cell, which here holds both the stock picker
                            // or text and the trace picker below it.
                            __builder4.CloseElement();
                            __builder4.AddMarkupContent(219, "\n");
                            // Indentation before the Traceable label.
                            __builder4.AddContent(220, "                                                                                                ");
                            // The Traceable label has no window-width test, so it shows at every
                            // width for a trace parent.
                            __builder4.AddMarkupContent(221, "<div class=\"col-auto\">\n                                                                                                    <span style=\"color:white !important\">Traceable</span>\n                                                                                                </div>\n");
                        }
                        else
                        {
                            // A traceable member shows its serial number and never shows a stock
                            // picker. Only the units picker can be edited on this line.
                            __builder4.AddContent(222, "                                                                                                ");
                            // The trace member's left column holds only the serial number row and
                            // an empty spacer row.
                            __builder4.OpenElement(223, "div");
                            __builder4.AddAttribute(224, "style", "padding-left: 0px;margin-bottom: 15px");
                            __builder4.AddAttribute(225, "class", "col");
                            __builder4.AddMarkupContent(226, "\n                                                                                                    ");
                            // The row, ml-1 and mb-2 classes indent the serial row slightly and
                            // add a small gap below it.
                            __builder4.OpenElement(227, "div");
                            __builder4.AddAttribute(228, "class", "row ml-1 mb-2");
                            __builder4.AddMarkupContent(229, "\n                                                                                                        ");
                            // The serial span has no important flag on its colour, unlike the
                            // description spans elsewhere in this method.
                            __builder4.OpenElement(230, "span");
                            __builder4.AddAttribute(231, "style", "color:white");
                            // The label text and the serial are two separate text frames, so the
                            // serial is escaped and inserted on its own after the fixed label.
                            __builder4.AddContent(232, "Serial: ");
                            // If SerialNumber is null, the text "Serial: " is shown with nothing
                            // after it.
                            __builder4.AddContent(233, quoteitemdataValue.SerialNumber);
                            // Closes the serial span. The next close ends the serial row.
                            __builder4.CloseElement();
                            __builder4.AddMarkupContent(234, "\n                                                                                                    ");
                            __builder4.CloseElement();
                            __builder4.AddMarkupContent(235, "\n\n                                                                                                    ");
                            // This empty row, with class mb-4, is emitted as one markup block of
                            // whitespace. It adds only its bottom margin below the serial row.
                            __builder4.AddMarkupContent(236, "<div class=\"row ml-1 mb-4\">\n\n\n\n                                                                                                    </div>\n\n\n\n                                                                                                ");
                            // Closes the trace member's left column. The units column is then
                            // added as its sibling.
                            __builder4.CloseElement();
                            __builder4.AddMarkupContent(237, "\n");
                            __builder4.AddContent(238, "                                                                                         ");
                            // The units column for a trace member uses the same col-md wrapper as
                            // the bundle member, so the layout matches across both kinds of
                            // member.
                            __builder4.OpenElement(239, "div");
                            __builder4.AddAttribute(240, "class", "col-md");
                            __builder4.AddAttribute(241, "style", "padding-left: 0px;margin-bottom: 2px");
                            __builder4.AddMarkupContent(242, "\n                                                                                             ");
                            __builder4.OpenElement(243, "div");
                            __builder4.AddAttribute(244, "class", "row");
                            __builder4.AddMarkupContent(245, "\n\n\n\n                                                                                               ");
                            __builder4.OpenElement(246, "div");
                            __builder4.AddAttribute(247, "class", "col");
                            __builder4.AddMarkupContent(248, "\n");
                            // Outside edit mode the trace member's units column stays empty, as
                            // with the bundle member.
                            if (quoteitemdataValue.isEdit)
                            {
                                // Same gate as on the other lines. For example, with curSID set,
                                // curSisRequest false and Description Bolt, the picker shows. With
                                // Description empty or curSisRequest true, the column stays empty.
                                if(curSID != null && !curSisRequest && quoteitemdataValue.Description != null && quoteitemdataValue.Description != "")
                                {
                                    __builder4.AddContent(249, "                                                                                                            ");
                                    // The trace member's units picker matches the bundle member's
                                    // in every parameter. Only its sequence numbers differ.
                                    __builder4.OpenComponent<DropDownListField<mibetix.shared.ModelsEx.MiniUOM>>(250);
                                    __builder4.AddAttribute(251, "entityType", PageData.GetType());
                                    __builder4.AddAttribute(252, "DDreadonly", !quoteitemdataValue.isEdit);
                                    __builder4.AddAttribute(253, "canEdit", true);
                                    __builder4.AddAttribute(254, "regionalVocab", regionalVocab);
                                    __builder4.AddAttribute(255, "renameFields", renameFields);
                                    __builder4.AddAttribute(256, "editCalled", editStatus);
                                    // unitChanged receives this trace member as its line, so a
                                    // unit change applies to the member and not to its trace
                                    // parent.
                                    __builder4.AddAttribute(257, "CValueChanged", ((int? args) => unitChanged(args, quoteitemdataValue)));
                                    __builder4.AddAttribute(258, "nameOfString", "Name".ToString());
                                    __builder4.AddAttribute(259, "DataSource", _Measures);
                                    __builder4.AddAttribute(260, "showClear", true);
                                    __builder4.AddAttribute(261, "itemText", "Name");
                                    __builder4.AddAttribute(262, "itemValue", "MeasureID");
                                    __builder4.AddAttribute(263, "focussedPassMS", setFocusedStockType);
                                    __builder4.AddAttribute(264, "blurredPassMS", setMessageStore);
                                    __builder4.AddAttribute(265, "defaultNameOfString", "Units");
                                    __builder4.AddAttribute(266, "CustomDropDownValue", quoteitemdataValue.UnitofMeasureID);
                                    // As elsewhere, the selected MeasureID is written onto the
                                    // line's UnitofMeasureID.
                                    __builder4.AddAttribute(267, "CustomDropDownValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<int>>(this, __value => quoteitemdataValue.UnitofMeasureID = __value));
                                    __builder4.AddComponentReferenceCapture(268, (__value) => {
                                        // invUnits is overwritten here too. The field reflects
                                        // whichever units picker, of any line type, rendered last.
                                        invUnits = (DropDownListField<mibetix.shared.ModelsEx.MiniUOM>)__value;
                                    }
                                    );
                                    __builder4.CloseComponent();
                                    __builder4.AddMarkupContent(269, "\n");
                                }
                            }
                            // Whitespace before closing the trace member's inner col.
                            __builder4.AddContent(270, "                                                                                             ");
                            __builder4.CloseElement();
                            __builder4.AddMarkupContent(271, "\n");
                            // Same width threshold as the bundle member label: the Traceable Item
                            // label shows only above 767.
                            if (windowWidth > 767)
                            {
                                // Indentation before the Traceable Item label, rendered only above
                                // the width threshold.
                                __builder4.AddContent(272, "                                                    ");
                                __builder4.AddMarkupContent(273, "<div class=\"col-auto\">\n                                                        <span style=\"color:white !important\">Traceable Item</span>\n                                                    </div>\n");
                            }
                            __builder4.AddMarkupContent(274, "\n                                                                                                ");
                            // Closes the nested row of the trace member's units column.
                            __builder4.CloseElement();
                            __builder4.AddMarkupContent(275, "\n                                                                                                 ");
                            // Closes the col-md column and ends the trace member's header.
                            __builder4.CloseElement();
                            __builder4.AddMarkupContent(276, "\n");
                        }
                    }
                    else
                    {
                        // A stock-linked line that is in neither a bundle nor a trace group.
                        __builder4.AddContent(277, "                                    ");
                        // A plain stock line uses a single description cell instead of the col
                        // layout the group lines use.
                        __builder4.OpenElement(278, "div");
                        // Every plain stock line's description cell carries the id
                        // PartsSearchItem, so several lines on one page share it.
                        __builder4.AddAttribute(279, "id", "PartsSearchItem");
                        // The text width depends on the mode: outside edit mode it leaves 112px
                        // beside the text (for example, 1000px becomes 888px), and in edit mode it
                        // takes 84%. Text that overflows is cut off with an ellipsis on one line.
                        __builder4.AddAttribute(280, "style", "white-space: nowrap;text-overflow: ellipsis;overflow: hidden;padding-left: 7px;margin-bottom: 2px; margin-top: 14px;width: " + (!quoteitemdataValue.isEdit ? "calc(100% - 112px);" : "84%;"));
                        // Whitespace inside the cell before either the text or the picker.
                        __builder4.AddMarkupContent(281, "\n\n");
                        // Outside edit mode the description is shown as text, and the width calc
                        // from the style above leaves 112px beside it.
                        if (!quoteitemdataValue.isEdit)
                        {
                            __builder4.AddContent(282, "                                                                                                        ");
                            __builder4.OpenElement(283, "span");
                            __builder4.AddAttribute(284, "style", "color:white !important");
                            __builder4.AddContent(285, quoteitemdataValue.Description);
                            __builder4.CloseElement();
                            __builder4.AddMarkupContent(286, "\n");
                        }
                        else
                        {
                            __builder4.AddContent(287, "                                            ");
                            // The plain line's stock picker takes neither readOn nor quoteItemID,
                            // because OrderItemID is zero on this path.
                            __builder4.OpenComponent<StockDropDownListField>(288);
                            __builder4.AddAttribute(289, "createPressedExisting", ((mibetix.shared.ModelsEx.ReturnNewItem args) => createCalledManAdd(args, quoteitemdataValue, ordercat.QuoteItemsGridData)));
                            __builder4.AddAttribute(290, "closeBrowses", (() => closeBrowse()));
                            __builder4.AddAttribute(291, "openBrowses", (() => openBrowse()));
                            __builder4.AddAttribute(292, "DescriptionDisabled", quoteitemdataValue.isEdit);
                            __builder4.AddAttribute(293, "Disabled", quoteitemdataValue.isEdit);
                            __builder4.AddAttribute(294, "SetEditingLBIs", SetEditingLBI);
                            __builder4.AddAttribute(295, "TTVisOverride", true);
                            __builder4.AddAttribute(296, "popupLinkClick", EditStockClicked);
                            __builder4.AddAttribute(297, "createPressed", ((mibetix.shared.ModelsEx.ReturnNewItem args) => createCalledMan(args, quoteitemdataValue, ordercat.QuoteItemsGridData)));
                            __builder4.AddAttribute(298, "canCreate", permMethods.GetStockNewP());
                            // A stock change on a plain line goes to the same onRowFilterInvChange
                            // handler as the group lines, with this line's zero OrderItemID.
                            __builder4.AddAttribute(299, "CValueChanged", ((long? args, mibetix.shared.ModelsEx.MiniBrowseStock ministock) => onRowFilterInvChange(quoteitemdataValue, args, ministock, quoteitemdataValue.OrderItemID, ordercat.QuoteItemsGridData, ordercat)));
                            __builder4.AddAttribute(300, "pageData", PageData);
                            // An empty label is passed here, unlike the "Item Bundle" label used
                            // in the bundle and trace branches.
                            __builder4.AddAttribute(301, "defaultNameOfString", "");
                            // Description is bound two-way here too, so text typed into the picker
                            // updates the line.
                            __builder4.AddAttribute(302, "BrowseDescription", quoteitemdataValue.Description);
                            __builder4.AddAttribute(303, "BrowseDescriptionChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, __value => quoteitemdataValue.Description = __value));
                            __builder4.AddAttribute(304, "totalPrice", quoteitemdataValue.totalPrice);
                            __builder4.AddAttribute(305, "totalPriceChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<decimal>>(this, __value => quoteitemdataValue.totalPrice = __value));
                            __builder4.AddAttribute(306, "CustomStockDropValue", quoteitemdataValue.StockID);
                            __builder4.AddAttribute(307, "CustomStockDropValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<long>>(this, __value => quoteitemdataValue.StockID = __value));
                            __builder4.AddComponentReferenceCapture(308, (__value) => {
                                // Overwrites the shared stockDropDownListField like every other
                                // stock picker.
                                stockDropDownListField = (StockDropDownListField)__value;
                            }
                            );
                            __builder4.CloseComponent();
                            __builder4.AddMarkupContent(309, "\n");
                        }
                        // Whitespace before closing the plain line's description cell.
                        __builder4.AddContent(310, "                                                                                            ");
                        // Closes the description cell, so the units column below becomes its
                        // sibling.
                        __builder4.CloseElement();
                        __builder4.AddMarkupContent(311, "\n");
                        __builder4.AddContent(312, "                                                                                            ");
                        // The units column sits in a col-md wrapper with a 2px bottom margin, the
                        // same as the member lines.
                        __builder4.OpenElement(313, "div");
                        __builder4.AddAttribute(314, "class", "col-md");
                        __builder4.AddAttribute(315, "style", "padding-left: 0px;margin-bottom: 2px");
                        __builder4.AddMarkupContent(316, "\n                                                                                                 ");
                        __builder4.OpenElement(317, "div");
                        __builder4.AddAttribute(318, "class", "row");
                        __builder4.AddMarkupContent(319, "\n\n\n                                                                                          ");
                        __builder4.OpenElement(320, "div");
                        __builder4.AddAttribute(321, "class", "col");
                        __builder4.AddMarkupContent(322, "\n");
                        // Outside edit mode the plain line's units column holds no content.
                        if (quoteitemdataValue.isEdit)
                        {
                            // The units picker appears only once a stock item has set curSID and a
                            // description exists on this line.
                            if(curSID != null && !curSisRequest && quoteitemdataValue.Description != null && quoteitemdataValue.Description != "")
                            {
                                __builder4.AddContent(323, "                                                                                                        ");
                                // The plain line's units picker has the same parameters as the
                                // group lines' pickers.
                                __builder4.OpenComponent<DropDownListField<mibetix.shared.ModelsEx.MiniUOM>>(324);
                                __builder4.AddAttribute(325, "entityType", PageData.GetType());
                                __builder4.AddAttribute(326, "DDreadonly", !quoteitemdataValue.isEdit);
                                __builder4.AddAttribute(327, "canEdit", true);
                                __builder4.AddAttribute(328, "regionalVocab", regionalVocab);
                                __builder4.AddAttribute(329, "renameFields", renameFields);
                                __builder4.AddAttribute(330, "editCalled", editStatus);
                                // unitChanged gets the plain line itself, so the unit change is
                                // applied to this line.
                                __builder4.AddAttribute(331, "CValueChanged", ((int? args) => unitChanged(args, quoteitemdataValue)));
                                __builder4.AddAttribute(332, "nameOfString", "Name".ToString());
                                __builder4.AddAttribute(333, "DataSource", _Measures);
                                __builder4.AddAttribute(334, "showClear", true);
                                __builder4.AddAttribute(335, "itemText", "Name");
                                __builder4.AddAttribute(336, "itemValue", "MeasureID");
                                __builder4.AddAttribute(337, "focussedPassMS", setFocusedStockType);
                                __builder4.AddAttribute(338, "blurredPassMS", setMessageStore);
                                __builder4.AddAttribute(339, "defaultNameOfString", "Units");
                                __builder4.AddAttribute(340, "CustomDropDownValue", quoteitemdataValue.UnitofMeasureID);
                                __builder4.AddAttribute(341, "CustomDropDownValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<int>>(this, __value => quoteitemdataValue.UnitofMeasureID = __value));
                                __builder4.AddComponentReferenceCapture(342, (__value) => {
                                    // invUnits is overwritten by this picker as well.
                                    invUnits = (DropDownListField<mibetix.shared.ModelsEx.MiniUOM>)__value;
                                }
                                );
                                __builder4.CloseComponent();
                                __builder4.AddMarkupContent(343, "\n");
                            }
                        }
                        // Whitespace before the three closes that end the inner col, the row and
                        // the col-md wrapper, from innermost to outermost.
                        __builder4.AddMarkupContent(344, "\n                                                                                                ");
                        // Closes the inner col of the plain line's units column.
                        __builder4.CloseElement();
                        __builder4.AddMarkupContent(345, "\n                                                                                        ");
                        // Closes the nested row.
                        __builder4.CloseElement();
                        __builder4.AddMarkupContent(346, "\n                                                                                            ");
                        // Closes the col-md wrapper and ends the plain stock line for a zero
                        // OrderItemID.
                        __builder4.CloseElement();
                        __builder4.AddMarkupContent(347, "\n");
                    }
                }
                else if (quoteitemdataValue.BundleGroup != null)
                {
                    // A bundle header that already has an order item. It uses the unsaved bundle
                    // header's layout, but the picker also receives quoteItemID and a totalCost
                    // binding.
                    if (quoteitemdataValue.BundleParent == true)
                    {
                        // Indentation before the saved bundle header's cell.
                        __builder4.AddContent(348, "                                                                                                ");
                        // The saved header also uses the PartsSearchBun id, so saved and unsaved
                        // headers share it.
                        __builder4.OpenElement(349, "div");
                        __builder4.AddAttribute(350, "id", "PartsSearchBun");
                        __builder4.AddAttribute(351, "style", "padding-left: 0px;margin-bottom: 15px");
                        __builder4.AddAttribute(352, "class", "col");
                        __builder4.AddMarkupContent(353, "\n");
                        // Outside edit mode the saved header shows only its description text.
                        if (!quoteitemdataValue.isEdit)
                        {
                            __builder4.AddContent(354, "                                                                                                            ");
                            __builder4.OpenElement(355, "span");
                            __builder4.AddAttribute(356, "style", "color:white !important");
                            __builder4.AddContent(357, quoteitemdataValue.Description);
                            __builder4.CloseElement();
                            __builder4.AddMarkupContent(358, "\n");
                        }
                        else
                        {
                            __builder4.AddContent(359, "                                                ");
                            // The saved header's stock picker is a separate frame from the unsaved
                            // one. When a line switches paths, the picker is rebuilt rather than
                            // reused.
                            __builder4.OpenComponent<StockDropDownListField>(360);
                            __builder4.AddAttribute(361, "createPressedExisting", ((mibetix.shared.ModelsEx.ReturnNewItem args) => createCalledManAdd(args, quoteitemdataValue, ordercat.QuoteItemsGridData)));
                            __builder4.AddAttribute(362, "closeBrowses", (() => closeBrowse()));
                            __builder4.AddAttribute(363, "openBrowses", (() => openBrowse()));
                            __builder4.AddAttribute(364, "DescriptionDisabled", quoteitemdataValue.isEdit);
                            __builder4.AddAttribute(365, "Disabled", quoteitemdataValue.isEdit);
                            __builder4.AddAttribute(366, "SetEditingLBIs", SetEditingLBI);
                            __builder4.AddAttribute(367, "TTVisOverride", true);
                            __builder4.AddAttribute(368, "popupLinkClick", EditStockClicked);
                            __builder4.AddAttribute(369, "createPressed", ((mibetix.shared.ModelsEx.ReturnNewItem args) => createCalledMan(args, quoteitemdataValue, ordercat.QuoteItemsGridData)));
                            __builder4.AddAttribute(370, "canCreate", permMethods.GetStockNewP());
                            // readOn stays true on the saved bundle header, as on the unsaved one.
                            __builder4.AddAttribute(371, "readOn", true);
                            __builder4.AddAttribute(372, "CValueChanged", ((long? args, mibetix.shared.ModelsEx.MiniBrowseStock ministock) => onRowFilterInvChange(quoteitemdataValue, args, ministock, quoteitemdataValue.OrderItemID, ordercat.QuoteItemsGridData, ordercat)));
                            // The cast to long? fits the picker's nullable quoteItemID; a value of
                            // zero never reaches this branch.
                            __builder4.AddAttribute(373, "quoteItemID", (long?)quoteitemdataValue.OrderItemID);
                            // PageData is passed unchanged, as on every other picker.
                            __builder4.AddAttribute(374, "pageData", PageData);
                            __builder4.AddAttribute(375, "defaultNameOfString", "Item Bundle");
                            __builder4.AddAttribute(376, "BrowseDescription", quoteitemdataValue.Description);
                            __builder4.AddAttribute(377, "BrowseDescriptionChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, __value => quoteitemdataValue.Description = __value));
                            __builder4.AddAttribute(378, "totalPrice", quoteitemdataValue.totalPrice);
                            __builder4.AddAttribute(379, "totalPriceChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<decimal>>(this, __value => quoteitemdataValue.totalPrice = __value));
                            // totalCost is bound two-way only on lines with a non-zero
                            // OrderItemID. A cost the picker sets is written onto the line as a
                            // nullable decimal.
                            __builder4.AddAttribute(380, "totalCost", quoteitemdataValue.totalCost);
                            __builder4.AddAttribute(381, "totalCostChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<decimal>>(this, __value => quoteitemdataValue.totalCost = __value));
                            __builder4.AddAttribute(382, "CustomStockDropValue", quoteitemdataValue.StockID);
                            __builder4.AddAttribute(383, "CustomStockDropValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<long>>(this, __value => quoteitemdataValue.StockID = __value));
                            __builder4.AddComponentReferenceCapture(384, (__value) => {
                                // Overwrites the shared stock picker field.
                                stockDropDownListField = (StockDropDownListField)__value;
                            }
                            );
                            __builder4.CloseComponent();
                            __builder4.AddMarkupContent(385, "\n");
                        }
                        // Whitespace before closing the saved header's description cell.
                        __builder4.AddMarkupContent(386, "\n                                                                                                ");
                        // Closes the description cell. The Bundle label column follows it as a
                        // sibling.
                        __builder4.CloseElement();
                        __builder4.AddMarkupContent(387, "\n");
                        __builder4.AddContent(388, "                                                                                                ");
                        // The Bundle label for a saved header is static markup, shown at every
                        // width like the unsaved header's.
                        __builder4.AddMarkupContent(389, "<div class=\"col-auto\">\n                                                                                                    <span style=\"color:white !important\">Bundle</span>\n                                                                                                </div>\n");
                    }
                    else
                    {
                        // Indentation before a saved bundle member, which is drawn with a
                        // description cell and a units column.
                        __builder4.AddContent(390, "                                                                                                ");
                        // The saved member's cell has no id, matching the unsaved member.
                        __builder4.OpenElement(391, "div");
                        __builder4.AddAttribute(392, "style", "padding-left: 0px;margin-bottom: 15px");
                        __builder4.AddAttribute(393, "class", "col");
                        __builder4.AddMarkupContent(394, "\n");
                        // Outside edit mode the saved member shows only its description.
                        if (!quoteitemdataValue.isEdit)
                        {
                            __builder4.AddContent(395, "                                                                                                            ");
                            __builder4.OpenElement(396, "span");
                            __builder4.AddAttribute(397, "style", "color:white !important");
                            __builder4.AddContent(398, quoteitemdataValue.Description);
                            __builder4.CloseElement();
                            __builder4.AddMarkupContent(399, "\n");
                        }
                        else
                        {
                            __builder4.AddContent(400, "                                                                                                        ");
                            // The saved member's stock picker is shown but disabled, so its stock
                            // stays as set through the bundle.
                            __builder4.OpenComponent<StockDropDownListField>(401);
                            __builder4.AddAttribute(402, "createPressedExisting", ((mibetix.shared.ModelsEx.ReturnNewItem args) => createCalledManAdd(args, quoteitemdataValue, ordercat.QuoteItemsGridData)));
                            __builder4.AddAttribute(403, "closeBrowses", (() => closeBrowse()));
                            __builder4.AddAttribute(404, "openBrowses", (() => openBrowse()));
                            // DescriptionDisabled follows isEdit, while Disabled below is fixed at
                            // true. The two flags are set independently on this picker.
                            __builder4.AddAttribute(405, "DescriptionDisabled", quoteitemdataValue.isEdit);
                            // A bundle member's stock picker is always disabled, even in edit
                            // mode. The stock of a member cannot be changed from this line.
                            __builder4.AddAttribute(406, "Disabled", true);
                            __builder4.AddAttribute(407, "SetEditingLBIs", SetEditingLBI);
                            __builder4.AddAttribute(408, "TTVisOverride", true);
                            __builder4.AddAttribute(409, "popupLinkClick", EditStockClicked);
                            __builder4.AddAttribute(410, "createPressed", ((mibetix.shared.ModelsEx.ReturnNewItem args) => createCalledMan(args, quoteitemdataValue, ordercat.QuoteItemsGridData)));
                            __builder4.AddAttribute(411, "canCreate", permMethods.GetStockNewP());
                            // A stock change still routes to onRowFilterInvChange with this member
                            // and its non-zero OrderItemID, the same wiring as the enabled
                            // pickers.
                            __builder4.AddAttribute(412, "CValueChanged", ((long? args, mibetix.shared.ModelsEx.MiniBrowseStock ministock) => onRowFilterInvChange(quoteitemdataValue, args, ministock, quoteitemdataValue.OrderItemID, ordercat.QuoteItemsGridData, ordercat)));
                            // quoteItemID carries this member's OrderItemID, which is non-zero on
                            // this path.
                            __builder4.AddAttribute(413, "quoteItemID", (long?)quoteitemdataValue.OrderItemID);
                            __builder4.AddAttribute(414, "pageData", PageData);
                            __builder4.AddAttribute(415, "defaultNameOfString", "Item Bundle");
                            __builder4.AddAttribute(416, "BrowseDescription", quoteitemdataValue.Description);
                            __builder4.AddAttribute(417, "BrowseDescriptionChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, __value => quoteitemdataValue.Description = __value));
                            __builder4.AddAttribute(418, "totalPrice", quoteitemdataValue.totalPrice);
                            __builder4.AddAttribute(419, "totalPriceChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<decimal>>(this, __value => quoteitemdataValue.totalPrice = __value));
                            // totalCost is bound on the saved member too, so its cost is stored on
                            // the member line itself.
                            __builder4.AddAttribute(420, "totalCost", quoteitemdataValue.totalCost);
                            __builder4.AddAttribute(421, "totalCostChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<decimal>>(this, __value => quoteitemdataValue.totalCost = __value));
                            __builder4.AddAttribute(422, "CustomStockDropValue", quoteitemdataValue.StockID);
                            __builder4.AddAttribute(423, "CustomStockDropValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<long>>(this, __value => quoteitemdataValue.StockID = __value));
                            __builder4.AddComponentReferenceCapture(424, (__value) => {
                                // Overwrites the shared stock picker field.
                                stockDropDownListField = (StockDropDownListField)__value;
                            }
                            );
                            __builder4.CloseComponent();
                            __builder4.AddMarkupContent(425, "\n");
                        }
                        // Whitespace before closing the saved member's description cell.
                        __builder4.AddContent(426, "                                                                                                ");
                        __builder4.CloseElement();
                        __builder4.AddMarkupContent(427, "\n");
                        __builder4.AddContent(428, "                                                                                        ");
                        // The saved member's units column uses the same col-md wrapper as the
                        // unsaved member's.
                        __builder4.OpenElement(429, "div");
                        __builder4.AddAttribute(430, "class", "col-md");
                        __builder4.AddAttribute(431, "style", "padding-left: 0px;margin-bottom: 2px");
                        __builder4.AddMarkupContent(432, "\n                                                                                             ");
                        // A nested row inside the units column, holding the units picker col and
                        // the Bundle Item label.
                        __builder4.OpenElement(433, "div");
                        __builder4.AddAttribute(434, "class", "row");
                        __builder4.AddMarkupContent(435, "\n\n\n                                                                                              ");
                        __builder4.OpenElement(436, "div");
                        __builder4.AddAttribute(437, "class", "col");
                        __builder4.AddMarkupContent(438, "\n");
                        // Outside edit mode the units column stays empty for a saved member.
                        if (quoteitemdataValue.isEdit)
                        {
                            // Same gate: a current non-request curSID and a non-empty description
                            // are both needed before units can be picked.
                            if(curSID != null && !curSisRequest && quoteitemdataValue.Description != null && quoteitemdataValue.Description != "")
                            {
                                __builder4.AddContent(439, "                                                                ");
                                // The saved member's units picker has the same parameters as the
                                // others.
                                __builder4.OpenComponent<DropDownListField<mibetix.shared.ModelsEx.MiniUOM>>(440);
                                __builder4.AddAttribute(441, "entityType", PageData.GetType());
                                __builder4.AddAttribute(442, "DDreadonly", !quoteitemdataValue.isEdit);
                                __builder4.AddAttribute(443, "canEdit", true);
                                __builder4.AddAttribute(444, "regionalVocab", regionalVocab);
                                __builder4.AddAttribute(445, "renameFields", renameFields);
                                __builder4.AddAttribute(446, "editCalled", editStatus);
                                // unitChanged receives the saved member, so its own
                                // UnitofMeasureID changes.
                                __builder4.AddAttribute(447, "CValueChanged", ((int? args) => unitChanged(args, quoteitemdataValue)));
                                __builder4.AddAttribute(448, "nameOfString", "Name".ToString());
                                __builder4.AddAttribute(449, "DataSource", _Measures);
                                __builder4.AddAttribute(450, "showClear", true);
                                __builder4.AddAttribute(451, "itemText", "Name");
                                __builder4.AddAttribute(452, "itemValue", "MeasureID");
                                __builder4.AddAttribute(453, "focussedPassMS", setFocusedStockType);
                                __builder4.AddAttribute(454, "blurredPassMS", setMessageStore);
                                __builder4.AddAttribute(455, "defaultNameOfString", "Units");
                                __builder4.AddAttribute(456, "CustomDropDownValue", quoteitemdataValue.UnitofMeasureID);
                                __builder4.AddAttribute(457, "CustomDropDownValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<int>>(this, __value => quoteitemdataValue.UnitofMeasureID = __value));
                                __builder4.AddComponentReferenceCapture(458, (__value) => {
                                    // invUnits is overwritten here as on every units picker.
                                    invUnits = (DropDownListField<mibetix.shared.ModelsEx.MiniUOM>)__value;
                                }
                                );
                                __builder4.CloseComponent();
                                __builder4.AddMarkupContent(459, "\n");
                            }
                        }
                        // Whitespace before closing the inner col.
                        __builder4.AddContent(460, "                                                                                                ");
                        // Closes the inner col, then the label is added inside the same row.
                        __builder4.CloseElement();
                        __builder4.AddMarkupContent(461, "\n                                                                                                ");
                        // Unlike the bundle member branch for unsaved lines, this label does not
                        // depend on window width.
                        __builder4.AddMarkupContent(462, "<div class=\"col-auto\">\n                                                                                                    <span style=\"color:white !important\">Bundle Item</span>\n                                                                                                </div>\n                                                                                                ");
                        // Closes the nested row after the label.
                        __builder4.CloseElement();
                        __builder4.AddMarkupContent(463, "\n                                                                                                 ");
                        // Closes the col-md wrapper and ends the saved bundle member.
                        __builder4.CloseElement();
                        __builder4.AddMarkupContent(464, "\n");
                    }
                }
                else if (quoteitemdataValue.TraceGroup != null)
                {
                    // A trace parent with a non-zero OrderItemID. Its layout matches the unsaved
                    // trace parent, and its stock picker also gets quoteItemID and totalCost.
                    if (quoteitemdataValue.TraceParent == true)
                    {
                        // Indentation before the saved trace parent's cell.
                        __builder4.AddContent(465, "                                                                                                ");
                        // The saved trace parent's cell has no id, matching the unsaved trace
                        // parent.
                        __builder4.OpenElement(466, "div");
                        __builder4.AddAttribute(467, "style", "padding-left: 0px;margin-bottom: 15px");
                        __builder4.AddAttribute(468, "class", "col");
                        __builder4.AddMarkupContent(469, "\n");
                        // Outside edit mode the text is shown, while the trace picker below still
                        // renders disabled.
                        if (!quoteitemdataValue.isEdit)
                        {
                            __builder4.AddContent(470, "                                                                                                            ");
                            __builder4.OpenElement(471, "span");
                            __builder4.AddAttribute(472, "style", "color:white !important");
                            __builder4.AddContent(473, quoteitemdataValue.Description);
                            __builder4.CloseElement();
                            __builder4.AddMarkupContent(474, "\n");
                        }
                        else
                        {
                            __builder4.AddContent(475, "                                                ");
                            // The saved trace parent's stock picker takes the same parameters as
                            // the saved bundle header's.
                            __builder4.OpenComponent<StockDropDownListField>(476);
                            __builder4.AddAttribute(477, "createPressedExisting", ((mibetix.shared.ModelsEx.ReturnNewItem args) => createCalledManAdd(args, quoteitemdataValue, ordercat.QuoteItemsGridData)));
                            __builder4.AddAttribute(478, "closeBrowses", (() => closeBrowse()));
                            __builder4.AddAttribute(479, "openBrowses", (() => openBrowse()));
                            __builder4.AddAttribute(480, "DescriptionDisabled", quoteitemdataValue.isEdit);
                            __builder4.AddAttribute(481, "Disabled", quoteitemdataValue.isEdit);
                            __builder4.AddAttribute(482, "SetEditingLBIs", SetEditingLBI);
                            __builder4.AddAttribute(483, "TTVisOverride", true);
                            __builder4.AddAttribute(484, "popupLinkClick", EditStockClicked);
                            __builder4.AddAttribute(485, "createPressed", ((mibetix.shared.ModelsEx.ReturnNewItem args) => createCalledMan(args, quoteitemdataValue, ordercat.QuoteItemsGridData)));
                            __builder4.AddAttribute(486, "canCreate", permMethods.GetStockNewP());
                            // readOn is passed as true on the saved trace parent, as on every
                            // parent picker.
                            __builder4.AddAttribute(487, "readOn", true);
                            __builder4.AddAttribute(488, "CValueChanged", ((long? args, mibetix.shared.ModelsEx.MiniBrowseStock ministock) => onRowFilterInvChange(quoteitemdataValue, args, ministock, quoteitemdataValue.OrderItemID, ordercat.QuoteItemsGridData, ordercat)));
                            // quoteItemID carries this line's non-zero OrderItemID.
                            __builder4.AddAttribute(489, "quoteItemID", (long?)quoteitemdataValue.OrderItemID);
                            __builder4.AddAttribute(490, "pageData", PageData);
                            __builder4.AddAttribute(491, "defaultNameOfString", "Item Bundle");
                            __builder4.AddAttribute(492, "BrowseDescription", quoteitemdataValue.Description);
                            __builder4.AddAttribute(493, "BrowseDescriptionChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, __value => quoteitemdataValue.Description = __value));
                            __builder4.AddAttribute(494, "totalPrice", quoteitemdataValue.totalPrice);
                            __builder4.AddAttribute(495, "totalPriceChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<decimal>>(this, __value => quoteitemdataValue.totalPrice = __value));
                            // totalCost is bound on the saved trace parent, so its cost is written
                            // onto the line.
                            __builder4.AddAttribute(496, "totalCost", quoteitemdataValue.totalCost);
                            __builder4.AddAttribute(497, "totalCostChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<decimal>>(this, __value => quoteitemdataValue.totalCost = __value));
                            __builder4.AddAttribute(498, "CustomStockDropValue", quoteitemdataValue.StockID);
                            __builder4.AddAttribute(499, "CustomStockDropValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<long>>(this, __value => quoteitemdataValue.StockID = __value));
                            __builder4.AddComponentReferenceCapture(500, (__value) => {
                                // Overwrites the shared stock picker field.
                                stockDropDownListField = (StockDropDownListField)__value;
                            }
                            );
                            __builder4.CloseComponent();
                            __builder4.AddMarkupContent(501, "\n");
                        }
                        // Whitespace separating the stock picker from the trace picker inside the
                        // same cell.
                        __builder4.AddMarkupContent(502, "\n\n\n\n                                                                                                  \n                                                                                                        ");
                        // The saved trace parent's trace picker has the same parameters as the
                        // unsaved one.
                        __builder4.OpenComponent<StockAssetTraceDropDownListField>(503);
                        __builder4.AddAttribute(504, "QuoteItemsGridData", ordercat.QuoteItemsGridData);
                        // For example, with isEdit false and isEditingItem true, Disabled is false
                        // and the picker accepts input. With both false, Disabled is true.
                        __builder4.AddAttribute(505, "Disabled", !quoteitemdataValue.isEdit && !isEditingItem);
                        // A trace change passes this line's non-zero OrderItemID to
                        // onRowFilterTraceChange.
                        __builder4.AddAttribute(506, "CValueChanged", ((long args) => onRowFilterTraceChange(quoteitemdataValue, args, quoteitemdataValue.OrderItemID, ordercat.QuoteItemsGridData, ordercat)));
                        __builder4.AddAttribute(507, "pageData", PageData);
                        __builder4.AddAttribute(508, "defaultNameOfString", "");
                        // The trace picker shows the line's current WhBinTraceableItemId.
                        __builder4.AddAttribute(509, "CustomStockDropValue", quoteitemdataValue.WhBinTraceableItemId);
                        __builder4.AddAttribute(510, "CustomStockDropValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<long>(this, __value => quoteitemdataValue.WhBinTraceableItemId = __value));
                        __builder4.AddComponentReferenceCapture(511, (__value) => {
                            // Overwrites stockAssetTraceDropDownListField, so it holds the trace
                            // picker rendered last.
                            stockAssetTraceDropDownListField = (StockAssetTraceDropDownListField)__value;
                        }
                        );
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(512, "\n                                                                                                    \n\n\n\n                                                                                                ");
                        // Closes the saved trace parent's cell, which holds both pickers.
                        __builder4.CloseElement();
                        __builder4.AddMarkupContent(513, "\n");
                        __builder4.AddContent(514, "                                                                                                ");
                        // The Traceable label shows at every width for a saved trace parent too.
                        __builder4.AddMarkupContent(515, "<div class=\"col-auto\">\n                                                                                                    <span style=\"color:white !important\">Traceable</span>\n                                                                                                </div>\n");
                    }
                    else
                    {
                        // Indentation before a saved trace member.
                        __builder4.AddContent(516, "                                                                                                ");
                        __builder4.OpenElement(517, "div");
                        __builder4.AddAttribute(518, "style", "padding-left: 0px;margin-bottom: 15px");
                        __builder4.AddAttribute(519, "class", "col");
                        // Whitespace inside the saved trace member's left column.
                        __builder4.AddMarkupContent(520, "\n\n                                                                                                    ");
                        __builder4.OpenElement(521, "div");
                        __builder4.AddAttribute(522, "class", "row ml-1 mb-2");
                        __builder4.AddMarkupContent(523, "\n                                                                                                        ");
                        // The serial span uses plain white, as in the unsaved trace member.
                        __builder4.OpenElement(524, "span");
                        __builder4.AddAttribute(525, "style", "color:white");
                        __builder4.AddContent(526, "Serial: ");
                        // Inserted as an escaped text frame after the fixed label. A null serial
                        // leaves only the label.
                        __builder4.AddContent(527, quoteitemdataValue.SerialNumber);
                        __builder4.CloseElement();
                        __builder4.AddMarkupContent(528, "\n                                                                                                    ");
                        __builder4.CloseElement();
                        __builder4.AddMarkupContent(529, "\n\n                                                                                                    ");
                        // An empty spacer row, emitted as static markup, adding a bottom margin
                        // under the serial.
                        __builder4.AddMarkupContent(530, "<div class=\"row ml-1 mb-4\">\n\n                                                                                                    </div>\n\n                                                                                                ");
                        // Closes the saved trace member's left column.
                        __builder4.CloseElement();
                        __builder4.AddMarkupContent(531, "\n");
                        __builder4.AddContent(532, "                                                                                      ");
                        // The units column of a saved trace member uses the same col-md wrapper as
                        // the other members.
                        __builder4.OpenElement(533, "div");
                        __builder4.AddAttribute(534, "class", "col-md");
                        __builder4.AddAttribute(535, "style", "padding-left: 0px;margin-bottom: 2px");
                        __builder4.AddMarkupContent(536, "\n                                                                                             ");
                        __builder4.OpenElement(537, "div");
                        __builder4.AddAttribute(538, "class", "row");
                        __builder4.AddMarkupContent(539, "\n\n                                                                                             ");
                        __builder4.OpenElement(540, "div");
                        __builder4.AddAttribute(541, "class", "col");
                        __builder4.AddMarkupContent(542, "\n");
                        // Outside edit mode the units column stays empty.
                        if (quoteitemdataValue.isEdit)
                        {
                            // Same gate on curSID, curSisRequest and a non-empty description as
                            // every other units picker.
                            if(curSID != null && !curSisRequest && quoteitemdataValue.Description != null && quoteitemdataValue.Description != "")
                            {
                                __builder4.AddContent(543, "                                                                ");
                                // The saved trace member's units picker matches every other units
                                // picker except for its sequence numbers.
                                __builder4.OpenComponent<DropDownListField<mibetix.shared.ModelsEx.MiniUOM>>(544);
                                __builder4.AddAttribute(545, "entityType", PageData.GetType());
                                __builder4.AddAttribute(546, "DDreadonly", !quoteitemdataValue.isEdit);
                                __builder4.AddAttribute(547, "canEdit", true);
                                __builder4.AddAttribute(548, "regionalVocab", regionalVocab);
                                __builder4.AddAttribute(549, "renameFields", renameFields);
                                __builder4.AddAttribute(550, "editCalled", editStatus);
                                // unitChanged receives the saved trace member.
                                __builder4.AddAttribute(551, "CValueChanged", ((int? args) => unitChanged(args, quoteitemdataValue)));
                                __builder4.AddAttribute(552, "nameOfString", "Name".ToString());
                                __builder4.AddAttribute(553, "DataSource", _Measures);
                                __builder4.AddAttribute(554, "showClear", true);
                                __builder4.AddAttribute(555, "itemText", "Name");
                                __builder4.AddAttribute(556, "itemValue", "MeasureID");
                                __builder4.AddAttribute(557, "focussedPassMS", setFocusedStockType);
                                __builder4.AddAttribute(558, "blurredPassMS", setMessageStore);
                                __builder4.AddAttribute(559, "defaultNameOfString", "Units");
                                __builder4.AddAttribute(560, "CustomDropDownValue", quoteitemdataValue.UnitofMeasureID);
                                __builder4.AddAttribute(561, "CustomDropDownValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<int>>(this, __value => quoteitemdataValue.UnitofMeasureID = __value));
                                __builder4.AddComponentReferenceCapture(562, (__value) => {
                                    // Overwrites invUnits.
                                    invUnits = (DropDownListField<mibetix.shared.ModelsEx.MiniUOM>)__value;
                                }
                                );
                                __builder4.CloseComponent();
                                __builder4.AddMarkupContent(563, "\n");
                            }
                        }
                        // Whitespace before closing the inner col.
                        __builder4.AddContent(564, "                                                                                               ");
                        // Closes the inner col, then the label is added in the same row.
                        __builder4.CloseElement();
                        __builder4.AddMarkupContent(565, "\n\n                                                                                                ");
                        // The Traceable Item label here is likewise shown at every window width.
                        __builder4.AddMarkupContent(566, "<div class=\"col-auto\">\n                                                                                                    <span style=\"color:white !important\">Traceable Item</span>\n                                                                                                </div> \n                                                                                                ");
                        // Closes the nested row.
                        __builder4.CloseElement();
                        __builder4.AddMarkupContent(567, "\n                                                                                                  ");
                        // Closes the col-md wrapper and ends the saved trace member.
                        __builder4.CloseElement();
                        __builder4.AddMarkupContent(568, "\n");
                    }
                }
                else
                {
                    // Indentation before a plain stock line that has an order item.
                    __builder4.AddContent(569, "                                    ");
                    __builder4.OpenElement(570, "div");
                    __builder4.AddAttribute(571, "id", "PartsSearchItem");
                    // Same width rule as the unsaved plain line. For example, a 600px cell gives
                    // 488px of text outside edit mode, and 84% of it in edit mode.
                    __builder4.AddAttribute(572, "style", "white-space: nowrap;text-overflow: ellipsis;overflow: hidden;padding-left: 7px;margin-bottom: 2px; margin-top: 14px;width: " + (!quoteitemdataValue.isEdit ? "calc(100% - 112px);" : "84%;"));
                    __builder4.AddMarkupContent(573, "\n");
                    // Outside edit mode the saved plain line shows only its description.
                    if (!quoteitemdataValue.isEdit)
                    {
                        __builder4.AddContent(574, "                                                                                                        ");
                        __builder4.OpenElement(575, "span");
                        __builder4.AddAttribute(576, "style", "color:white !important");
                        __builder4.AddContent(577, quoteitemdataValue.Description);
                        __builder4.CloseElement();
                        __builder4.AddMarkupContent(578, "\n");
                    }
                    else
                    {
                        __builder4.AddContent(579, "                                                                                                    ");
                        // The saved plain line's picker adds quoteItemID and a totalCost binding
                        // to the unsaved plain line's parameters.
                        __builder4.OpenComponent<StockDropDownListField>(580);
                        __builder4.AddAttribute(581, "createPressedExisting", ((mibetix.shared.ModelsEx.ReturnNewItem args) => createCalledManAdd(args, quoteitemdataValue, ordercat.QuoteItemsGridData)));
                        __builder4.AddAttribute(582, "closeBrowses", (() => closeBrowse()));
                        __builder4.AddAttribute(583, "openBrowses", (() => openBrowse()));
                        __builder4.AddAttribute(584, "DescriptionDisabled", quoteitemdataValue.isEdit);
                        __builder4.AddAttribute(585, "Disabled", quoteitemdataValue.isEdit);
                        __builder4.AddAttribute(586, "SetEditingLBIs", SetEditingLBI);
                        __builder4.AddAttribute(587, "TTVisOverride", true);
                        __builder4.AddAttribute(588, "popupLinkClick", EditStockClicked);
                        __builder4.AddAttribute(589, "createPressed", ((mibetix.shared.ModelsEx.ReturnNewItem args) => createCalledMan(args, quoteitemdataValue, ordercat.QuoteItemsGridData)));
                        __builder4.AddAttribute(590, "canCreate", permMethods.GetStockNewP());
                        __builder4.AddAttribute(591, "CValueChanged", ((long? args, mibetix.shared.ModelsEx.MiniBrowseStock ministock) => onRowFilterInvChange(quoteitemdataValue, args, ministock, quoteitemdataValue.OrderItemID, ordercat.QuoteItemsGridData, ordercat)));
                        // quoteItemID carries this line's non-zero OrderItemID.
                        __builder4.AddAttribute(592, "quoteItemID", (long?)quoteitemdataValue.OrderItemID);
                        __builder4.AddAttribute(593, "pageData", PageData);
                        // An empty label is passed, as on the unsaved plain line.
                        __builder4.AddAttribute(594, "defaultNameOfString", "");
                        __builder4.AddAttribute(595, "BrowseDescription", quoteitemdataValue.Description);
                        __builder4.AddAttribute(596, "BrowseDescriptionChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, __value => quoteitemdataValue.Description = __value));
                        __builder4.AddAttribute(597, "totalPrice", quoteitemdataValue.totalPrice);
                        __builder4.AddAttribute(598, "totalPriceChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<decimal>>(this, __value => quoteitemdataValue.totalPrice = __value));
                        // totalCost is bound two-way on the saved plain line.
                        __builder4.AddAttribute(599, "totalCost", quoteitemdataValue.totalCost);
                        __builder4.AddAttribute(600, "totalCostChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<decimal>>(this, __value => quoteitemdataValue.totalCost = __value));
                        __builder4.AddAttribute(601, "CustomStockDropValue", quoteitemdataValue.StockID);
                        __builder4.AddAttribute(602, "CustomStockDropValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<long>>(this, __value => quoteitemdataValue.StockID = __value));
                        __builder4.AddComponentReferenceCapture(603, (__value) => {
                            // Overwrites the shared stock picker field.
                            stockDropDownListField = (StockDropDownListField)__value;
                        }
                        );
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(604, "\n");
                    }
                    // Whitespace before closing the description cell.
                    __builder4.AddContent(605, "                                                                                            ");
                    __builder4.CloseElement();
                    __builder4.AddMarkupContent(606, "\n");
                    __builder4.AddContent(607, "                                                                                        ");
                    // The units column for the saved plain line matches the unsaved one's col-md
                    // wrapper and 2px margin.
                    __builder4.OpenElement(608, "div");
                    __builder4.AddAttribute(609, "class", "col-md");
                    __builder4.AddAttribute(610, "style", "padding-left: 0px;margin-bottom: 2px");
                    __builder4.AddMarkupContent(611, "\n                                                                                             ");
                    __builder4.OpenElement(612, "div");
                    __builder4.AddAttribute(613, "class", "row");
                    __builder4.AddMarkupContent(614, "\n\n                                                                                          ");
                    __builder4.OpenElement(615, "div");
                    __builder4.AddAttribute(616, "class", "col");
                    __builder4.AddMarkupContent(617, "\n");
                    // Outside edit mode the units column is empty.
                    if (quoteitemdataValue.isEdit)
                    {
                        // Same gate as every units picker: a current non-request curSID and a
                        // non-empty description.
                        if(curSID != null && !curSisRequest && quoteitemdataValue.Description != null && quoteitemdataValue.Description != "")
                        {
                            __builder4.AddContent(618, "                                                            ");
                            // The saved plain line's units picker has the same parameters as the
                            // others.
                            __builder4.OpenComponent<DropDownListField<mibetix.shared.ModelsEx.MiniUOM>>(619);
                            __builder4.AddAttribute(620, "entityType", PageData.GetType());
                            __builder4.AddAttribute(621, "DDreadonly", !quoteitemdataValue.isEdit);
                            __builder4.AddAttribute(622, "canEdit", true);
                            __builder4.AddAttribute(623, "regionalVocab", regionalVocab);
                            __builder4.AddAttribute(624, "renameFields", renameFields);
                            __builder4.AddAttribute(625, "editCalled", editStatus);
                            // unitChanged receives this saved plain line.
                            __builder4.AddAttribute(626, "CValueChanged", ((int? args) => unitChanged(args, quoteitemdataValue)));
                            __builder4.AddAttribute(627, "nameOfString", "Name".ToString());
                            __builder4.AddAttribute(628, "DataSource", _Measures);
                            __builder4.AddAttribute(629, "showClear", true);
                            __builder4.AddAttribute(630, "itemText", "Name");
                            __builder4.AddAttribute(631, "itemValue", "MeasureID");
                            __builder4.AddAttribute(632, "focussedPassMS", setFocusedStockType);
                            __builder4.AddAttribute(633, "blurredPassMS", setMessageStore);
                            __builder4.AddAttribute(634, "defaultNameOfString", "Units");
                            __builder4.AddAttribute(635, "CustomDropDownValue", quoteitemdataValue.UnitofMeasureID);
                            __builder4.AddAttribute(636, "CustomDropDownValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<int>>(this, __value => quoteitemdataValue.UnitofMeasureID = __value));
                            __builder4.AddComponentReferenceCapture(637, (__value) => {
                                // Overwrites invUnits.
                                invUnits = (DropDownListField<mibetix.shared.ModelsEx.MiniUOM>)__value;
                            }
                            );
                            __builder4.CloseComponent();
                            __builder4.AddMarkupContent(638, "\n");
                        }
                    }
                    // Whitespace before the three closes that end the inner col, row and col-md
                    // wrapper.
                    __builder4.AddContent(639, "                                                                                           ");
                    // Closes the inner col.
                    __builder4.CloseElement();
                    __builder4.AddMarkupContent(640, "\n                                        ");
                    // Closes the nested row.
                    __builder4.CloseElement();
                    __builder4.AddMarkupContent(641, "\n                                                                                             ");
                    // Closes the col-md wrapper and ends the saved plain stock line.
                    __builder4.CloseElement();
                    __builder4.AddMarkupContent(642, "\n");
                }
            }
            else if (quoteitemdataValue.BundleParent == true)
            {
                // Reached only when the line has neither StockID nor TraceGroup and BundleParent
                // is exactly true. It draws a bundle header that has no stock item yet.
                __builder4.AddContent(643, "                                                                            ");
                __builder4.OpenElement(644, "div");
                // This header also uses the PartsSearchBun id, the same as the stock-linked bundle
                // headers.
                __builder4.AddAttribute(645, "id", "PartsSearchBun");
                __builder4.AddAttribute(646, "style", "padding-left: 0px;margin-bottom: 15px");
                __builder4.AddAttribute(647, "class", "col");
                __builder4.AddMarkupContent(648, "\n\n\n");
                // Outside edit mode only the description text is shown.
                if (!quoteitemdataValue.isEdit)
                {
                    __builder4.AddContent(649, "                                                                                        ");
                    __builder4.OpenElement(650, "span");
                    __builder4.AddAttribute(651, "style", "color:white !important");
                    __builder4.AddContent(652, quoteitemdataValue.Description);
                    __builder4.CloseElement();
                    __builder4.AddMarkupContent(653, "\n");
                }
                else
                {
                    __builder4.AddContent(654, "                                        ");
                    // This picker has no quoteItemID or totalCost, like the unsaved stock
                    // branches, but it does get the FreeTextDescription binding.
                    __builder4.OpenComponent<StockDropDownListField>(655);
                    __builder4.AddAttribute(656, "createPressedExisting", ((mibetix.shared.ModelsEx.ReturnNewItem args) => createCalledManAdd(args, quoteitemdataValue, ordercat.QuoteItemsGridData)));
                    __builder4.AddAttribute(657, "closeBrowses", (() => closeBrowse()));
                    __builder4.AddAttribute(658, "openBrowses", (() => openBrowse()));
                    __builder4.AddAttribute(659, "DescriptionDisabled", quoteitemdataValue.isEdit);
                    __builder4.AddAttribute(660, "Disabled", quoteitemdataValue.isEdit);
                    __builder4.AddAttribute(661, "SetEditingLBIs", SetEditingLBI);
                    __builder4.AddAttribute(662, "TTVisOverride", true);
                    __builder4.AddAttribute(663, "popupLinkClick", EditStockClicked);
                    __builder4.AddAttribute(664, "createPressed", ((mibetix.shared.ModelsEx.ReturnNewItem args) => createCalledMan(args, quoteitemdataValue, ordercat.QuoteItemsGridData)));
                    __builder4.AddAttribute(665, "canCreate", permMethods.GetStockNewP());
                    // readOn is passed as true here, as on the other bundle headers.
                    __builder4.AddAttribute(666, "readOn", true);
                    // Choosing a stock item calls onRowFilterInvChange with this header and the
                    // chosen row, as on the stock-linked headers.
                    __builder4.AddAttribute(667, "CValueChanged", ((long? args, mibetix.shared.ModelsEx.MiniBrowseStock ministock) => onRowFilterInvChange(quoteitemdataValue, args, ministock, quoteitemdataValue.OrderItemID, ordercat.QuoteItemsGridData, ordercat)));
                    __builder4.AddAttribute(668, "pageData", PageData);
                    __builder4.AddAttribute(669, "defaultNameOfString", "Item Bundle");
                    __builder4.AddAttribute(670, "BrowseDescription", quoteitemdataValue.Description);
                    __builder4.AddAttribute(671, "BrowseDescriptionChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, __value => quoteitemdataValue.Description = __value));
                    // Both FreeTextDescription and BrowseDescription write to the same
                    // Description, so an edit through either one updates the same value.
                    __builder4.AddAttribute(672, "FreeTextDescription", quoteitemdataValue.Description);
                    __builder4.AddAttribute(673, "FreeTextDescriptionChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, __value => quoteitemdataValue.Description = __value));
                    __builder4.AddAttribute(674, "totalPrice", quoteitemdataValue.totalPrice);
                    __builder4.AddAttribute(675, "totalPriceChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<decimal>>(this, __value => quoteitemdataValue.totalPrice = __value));
                    // StockID is still null when this branch is entered. Once a stock item is
                    // chosen and written here, the next render takes a stock-linked branch and
                    // builds a different picker frame.
                    __builder4.AddAttribute(676, "CustomStockDropValue", quoteitemdataValue.StockID);
                    __builder4.AddAttribute(677, "CustomStockDropValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<long>>(this, __value => quoteitemdataValue.StockID = __value));
                    __builder4.AddComponentReferenceCapture(678, (__value) => {
                        // Overwrites the shared stock picker field.
                        stockDropDownListField = (StockDropDownListField)__value;
                    }
                    );
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(679, "\n");
                }
                // Whitespace before closing the header's description cell.
                __builder4.AddMarkupContent(680, "\n                                                                            ");
                // Closes the description cell. The Bundle label column follows it.
                __builder4.CloseElement();
                __builder4.AddMarkupContent(681, "\n");
                // Indentation before the Bundle label.
                __builder4.AddContent(682, "                                                                            ");
                // The Bundle label is static markup shown at every width.
                __builder4.AddMarkupContent(683, "<div class=\"col-auto\">\n                                                                                <span style=\"color:white !important\">Bundle</span>\n                                                                            </div>\n");
            }
            else
            {
                // A free-text line with no stock and no trace link that is not a bundle header.
                // The units picker is still gated on a non-empty description.
                __builder4.AddContent(684, "                                ");
                // A free-text line has the same single description cell and PartsSearchItem id as
                // the plain stock lines.
                __builder4.OpenElement(685, "div");
                __builder4.AddAttribute(686, "id", "PartsSearchItem");
                // The same width rule applies. For example, 800px gives 688px of text outside edit
                // mode, or 84% in edit mode.
                __builder4.AddAttribute(687, "style", "white-space: nowrap;text-overflow: ellipsis;overflow: hidden;padding-left: 7px;margin-bottom: 2px; margin-top: 14px;width: " + (!quoteitemdataValue.isEdit ? "calc(100% - 112px);" : "84%;"));
                __builder4.AddMarkupContent(688, "\n");
                // Outside edit mode only the description text is shown.
                if (!quoteitemdataValue.isEdit)
                {
                    __builder4.AddContent(689, "                                                                                        ");
                    __builder4.OpenElement(690, "span");
                    __builder4.AddAttribute(691, "style", "color:white !important");
                    __builder4.AddContent(692, quoteitemdataValue.Description);
                    __builder4.CloseElement();
                    __builder4.AddMarkupContent(693, "\n");
                }
                else
                {
                    __builder4.AddContent(694, "                                        ");
                    // The free-text picker combines the FreeTextDescription binding with
                    // quoteItemID and totalCost. It is the only picker given all three.
                    __builder4.OpenComponent<StockDropDownListField>(695);
                    __builder4.AddAttribute(696, "createPressedExisting", ((mibetix.shared.ModelsEx.ReturnNewItem args) => createCalledManAdd(args, quoteitemdataValue, ordercat.QuoteItemsGridData)));
                    __builder4.AddAttribute(697, "closeBrowses", (() => closeBrowse()));
                    __builder4.AddAttribute(698, "openBrowses", (() => openBrowse()));
                    __builder4.AddAttribute(699, "DescriptionDisabled", quoteitemdataValue.isEdit);
                    __builder4.AddAttribute(700, "Disabled", quoteitemdataValue.isEdit);
                    __builder4.AddAttribute(701, "SetEditingLBIs", SetEditingLBI);
                    __builder4.AddAttribute(702, "TTVisOverride", true);
                    __builder4.AddAttribute(703, "popupLinkClick", EditStockClicked);
                    __builder4.AddAttribute(704, "createPressed", ((mibetix.shared.ModelsEx.ReturnNewItem args) => createCalledMan(args, quoteitemdataValue, ordercat.QuoteItemsGridData)));
                    __builder4.AddAttribute(705, "canCreate", permMethods.GetStockNewP());
                    // Choosing a stock item on a free-text line calls onRowFilterInvChange with
                    // this line and its OrderItemID, which may be zero.
                    __builder4.AddAttribute(706, "CValueChanged", ((long? args, mibetix.shared.ModelsEx.MiniBrowseStock ministock) => onRowFilterInvChange(quoteitemdataValue, args, ministock, quoteitemdataValue.OrderItemID, ordercat.QuoteItemsGridData, ordercat)));
                    // This branch does not test OrderItemID, so a zero id reaches the picker as 0
                    // rather than null. Casting to long? does not turn zero into null.
                    __builder4.AddAttribute(707, "quoteItemID", (long?)quoteitemdataValue.OrderItemID);
                    __builder4.AddAttribute(708, "pageData", PageData);
                    // An empty label is passed, as on the plain stock lines.
                    __builder4.AddAttribute(709, "defaultNameOfString", "");
                    __builder4.AddAttribute(710, "BrowseDescription", quoteitemdataValue.Description);
                    __builder4.AddAttribute(711, "BrowseDescriptionChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, __value => quoteitemdataValue.Description = __value));
                    // FreeTextDescription is bound to the same Description as BrowseDescription,
                    // so typing free text and browsing both update one value.
                    __builder4.AddAttribute(712, "FreeTextDescription", quoteitemdataValue.Description);
                    __builder4.AddAttribute(713, "FreeTextDescriptionChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, __value => quoteitemdataValue.Description = __value));
                    __builder4.AddAttribute(714, "totalPrice", quoteitemdataValue.totalPrice);
                    __builder4.AddAttribute(715, "totalPriceChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<decimal>>(this, __value => quoteitemdataValue.totalPrice = __value));
                    // totalCost is bound two-way even when OrderItemID is zero, unlike the unsaved
                    // stock branches.
                    __builder4.AddAttribute(716, "totalCost", quoteitemdataValue.totalCost);
                    __builder4.AddAttribute(717, "totalCostChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<decimal>>(this, __value => quoteitemdataValue.totalCost = __value));
                    __builder4.AddAttribute(718, "CustomStockDropValue", quoteitemdataValue.StockID);
                    // Choosing a stock item writes StockID. On the next render the line moves into
                    // the stock-linked branches.
                    __builder4.AddAttribute(719, "CustomStockDropValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<long>>(this, __value => quoteitemdataValue.StockID = __value));
                    __builder4.AddComponentReferenceCapture(720, (__value) => {
                        // Overwrites the shared stock picker field.
                        stockDropDownListField = (StockDropDownListField)__value;
                    }
                    );
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(721, "\n");
                }
                // Whitespace before closing the free-text description cell.
                __builder4.AddMarkupContent(722, "\n\n                                                                            ");
                // Closes the description cell so the units column becomes its sibling.
                __builder4.CloseElement();
                __builder4.AddMarkupContent(723, "\n");
                __builder4.AddContent(724, "                                                                     ");
                // The free-text units column also uses col-md, so it stacks below the description
                // on narrow screens.
                __builder4.OpenElement(725, "div");
                __builder4.AddAttribute(726, "class", "col-md");
                // This wrapper keeps a 15px bottom margin, where the other unit columns use 2px.
                __builder4.AddAttribute(727, "style", "padding-left: 0px;margin-bottom: 15px");
                __builder4.AddMarkupContent(728, "\n                                                                         ");
                __builder4.OpenElement(729, "div");
                __builder4.AddAttribute(730, "class", "row");
                __builder4.AddMarkupContent(731, "\n\n\n\n                                                                           ");
                __builder4.OpenElement(732, "div");
                __builder4.AddAttribute(733, "class", "col");
                __builder4.AddMarkupContent(734, "\n");
                // Outside edit mode the units column stays empty.
                if (quoteitemdataValue.isEdit)
                {
                    // Even on a free-text line the units picker needs a current non-request
                    // curSID. For example, with Description set but curSID null, no units picker
                    // appears.
                    if(curSID != null && !curSisRequest && quoteitemdataValue.Description != null && quoteitemdataValue.Description != "")
                    {
                        __builder4.AddContent(735, "                                                        ");
                        // The free-text units picker has the same parameters as every other units
                        // picker.
                        __builder4.OpenComponent<DropDownListField<mibetix.shared.ModelsEx.MiniUOM>>(736);
                        __builder4.AddAttribute(737, "entityType", PageData.GetType());
                        __builder4.AddAttribute(738, "DDreadonly", !quoteitemdataValue.isEdit);
                        __builder4.AddAttribute(739, "canEdit", true);
                        __builder4.AddAttribute(740, "regionalVocab", regionalVocab);
                        __builder4.AddAttribute(741, "renameFields", renameFields);
                        __builder4.AddAttribute(742, "editCalled", editStatus);
                        // unitChanged receives this free-text line.
                        __builder4.AddAttribute(743, "CValueChanged", ((int? args) => unitChanged(args, quoteitemdataValue)));
                        __builder4.AddAttribute(744, "nameOfString", "Name".ToString());
                        __builder4.AddAttribute(745, "DataSource", _Measures);
                        __builder4.AddAttribute(746, "showClear", true);
                        __builder4.AddAttribute(747, "itemText", "Name");
                        __builder4.AddAttribute(748, "itemValue", "MeasureID");
                        __builder4.AddAttribute(749, "focussedPassMS", setFocusedStockType);
                        __builder4.AddAttribute(750, "blurredPassMS", setMessageStore);
                        __builder4.AddAttribute(751, "defaultNameOfString", "Units");
                        __builder4.AddAttribute(752, "CustomDropDownValue", quoteitemdataValue.UnitofMeasureID);
                        __builder4.AddAttribute(753, "CustomDropDownValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<int>>(this, __value => quoteitemdataValue.UnitofMeasureID = __value));
                        __builder4.AddComponentReferenceCapture(754, (__value) => {
                            // Overwrites invUnits.
                            invUnits = (DropDownListField<mibetix.shared.ModelsEx.MiniUOM>)__value;
                        }
                        );
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(755, "\n");
                    }
                }
                // Whitespace before the three closes that end the inner col, row and col-md
                // wrapper.
                __builder4.AddContent(756, "                                                                                ");
                // Closes the inner col.
                __builder4.CloseElement();
                __builder4.AddMarkupContent(757, "\n                                    ");
                // Closes the nested row.
                __builder4.CloseElement();
                __builder4.AddMarkupContent(758, "\n                                                                            ");
                // Closes the col-md wrapper and ends the free-text line.
                __builder4.CloseElement();
                __builder4.AddMarkupContent(759, "\n");
            }
            // Trailing whitespace after every branch. Each branch has already closed its own
            // elements, so this text sits at the same level as the method's first markup.
            __builder4.AddMarkupContent(760, "\n                                                                            ");
        }
    }
}
