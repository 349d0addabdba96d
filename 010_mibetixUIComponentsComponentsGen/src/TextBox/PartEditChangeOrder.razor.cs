/*
 * Renders one line item of a change order as a clickable list row. The field area comes from
 * RenderLineHeader, which runs under three named cascading values. The rest of the row is driven
 * by quoteitemdataValue, ordercat, permMethods and the host OS. It shows either numeric inputs
 * bound two-way to the item's quantity, price, variance, cost and markup, or read-only currency
 * and percent summaries of them, followed by action buttons whose handlers live elsewhere in the
 * partial class. Event lambdas read the shared item and category fields when they fire. The alert
 * dialog, spinner and phone-layout inputs are captured into fields so those handlers can reach
 * them.
 */
namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    using RenameField = mibetix.shared.ModelsCore.RenameField;
    using global::mibetix.shared.ModelsAuthCore;
    using global::mibetix.shared.ModelsCore;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.CompilerServices;
    using Microsoft.AspNetCore.Components.Forms;
    using Microsoft.AspNetCore.Components.Web;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Linq.Expressions;

    public partial class PartEditChangeOrder : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Rebuilds the whole row on every render from the item, the category, the permission
        /// helper and component fields. Blazor compares the new output with the previous render by
        /// the integer sequence numbers, so each number must stay tied to its own source position.
        /// Renumbering or reusing them makes frames get recreated instead of updated. Branches
        /// below test many nullable bool flags with == true or != true, so null counts as false in
        /// the first form and passes in the second.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // Lower bound given only to the two Markup boxes (1004 and 1062). Price, cost and
            // variance boxes use 0 instead. Markup can therefore be negative, for example -25 is
            // inside the range, while anything under -100,000,000 is outside the control's allowed
            // range.
            int markupMin = -100000000;

            // Rendered on every pass, regardless of item state, so the dialog exists even when no
            // alert is showing.
            __builder.OpenComponent<global::mibetix.UIComponents.Components.GenericControls.Dialogs.AlertDialog>(0);
            // When the dialog closes it hands a bool to diagClosedAlert through this Action.
            __builder.AddAttribute(1, "dialogClosed", (object)new System.Action<System.Boolean>(diagClosedAlert));
            // bunDescAlert is assigned only after the dialog has rendered. Any code that reaches
            // for it before the first render has completed finds it unset.
            __builder.AddComponentReferenceCapture(2, (__value) => {
                bunDescAlert = (global::mibetix.UIComponents.Components.GenericControls.Dialogs.AlertDialog)__value;
            }
            );
            __builder.CloseComponent();
            __builder.AddMarkupContent(3, "\n\n");
            // Overlay spinner for this row. A z-index of 100001 puts it above the rest of the
            // page, and the overlaybgCE class from the style block at the end of the row gives it
            // a fixed, full-height, translucent background.
            __builder.OpenComponent<global::Syncfusion.Blazor.Spinner.SfSpinner>(4);
            __builder.AddAttribute(5, "ZIndex", "100001");
            __builder.AddAttribute(6, "Size", "80");
            __builder.AddAttribute(7, "CssClass", "e-spin-overlay overlaybgCE");
            __builder.AddAttribute(8, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.AddMarkupContent(9, "\n    ");
                __builder2.OpenComponent<global::Syncfusion.Blazor.Spinner.SpinnerTemplates>(10);
                // The template replaces the spinner's own graphic with the CubeLoader component,
                // so the overlay shows that loader instead.
                __builder2.AddAttribute(11, "Template", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<global::mibetix.UIComponents.Components.GenericControls.TextBox.CubeLoader>(12);
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(13, "\n");
            }
            ));
            // SpinnerObj is the only handle the component's other methods have on this spinner.
            // The same instance is reassigned here on each render.
            __builder.AddComponentReferenceCapture(14, (__value) => {
                SpinnerObj = (global::Syncfusion.Blazor.Spinner.SfSpinner)__value;
            }
            );
            __builder.CloseComponent();
            __builder.AddMarkupContent(15, "\n\n\n");
            // Outer row element, closed at the very end of the method. Every box and button below
            // sits inside it, so a click anywhere in the row bubbles here unless an inner element
            // stops propagation, as at 1179, 1206, 1243 and 1274.
            __builder.OpenElement(16, "div");
            // The lambda captures this, not the values, so quoteitemdataValue and ordercat are
            // read when the click happens. If those fields are replaced between render and click,
            // the handler receives the new objects.
            __builder.AddAttribute(17, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, args => listViewItemEditClickedMain(args, quoteitemdataValue, ordercat)));
            // The DOM id comes from uniqueID. Two rows holding the same value would give the page
            // duplicate ids.
            __builder.AddAttribute(18, "id", uniqueID);
            // The result of oddEven() is appended to the fixed classes on each render, so whatever
            // it returns changes with the state it reads.
            __builder.AddAttribute(19, "class", "e-list-wrapper-part e-list-multi-line " + oddEven());
            __builder.AddMarkupContent(20, "\n\n\n\n\n                                                            ");
            __builder.AddMarkupContent(21, "<span class=\"e-list-item-header\">\n                                                            </span>\n\n\n\n                                                            ");
            // Content span that stays open until 1367. All conditional sections below render
            // inside it.
            __builder.OpenElement(22, "span");
            // Indents the content when the item belongs to a group it does not head. Example:
            // BundleGroup set and BundleParent false makes the first test false, giving
            // "e-list-content ml-3 ". With BundleGroup null and TraceGroup null, both tests pass
            // and no indent is added.
            __builder.AddAttribute(23, "class",
                (quoteitemdataValue.BundleParent == true || quoteitemdataValue.BundleGroup == null) && (quoteitemdataValue.TraceParent == true || quoteitemdataValue.TraceGroup == null)
                    ? "e-list-content"
                    : "e-list-content ml-3 ");
            __builder.AddMarkupContent(24, "\n\n\n                                                               \n                                                               \n\n                                                                ");
            // Holds only the cascading values and the header fields. It is closed at 97, before
            // the boxes start.
            __builder.OpenElement(25, "div");
            __builder.AddAttribute(26, "class", "row  ml-1");
            __builder.AddMarkupContent(27, "\n                                                                    ");
            // Three nested cascading values give the field components inside RenderLineHeader the entity type,
            // the rename list and the regional vocabulary by name. The Name strings must match the
            // names the receivers declare, or they receive null.
            __builder.OpenComponent<CascadingValue<System.Type>>(28);
            // The cascade announces QuickEstimateItemSelection as the entity type. The checkbox
            // fields at 680 onward sit outside this cascade, which closes at 95, so they get
            // Orders_Items and the rename and vocabulary lists as explicit parameters.
            __builder.AddAttribute(29, "Value", typeof(QuickEstimateItemSelection));
            __builder.AddAttribute(30, "Name", "entityType");
            __builder.AddAttribute(31, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.AddMarkupContent(32, "\n                                                                        ");
                __builder2.OpenComponent<CascadingValue<List<RenameField>>>(33);
                // The same renameFields list object is handed to both the cascade and, later, the
                // checkbox fields, so they read one list.
                __builder2.AddAttribute(34, "Value", renameFields);
                __builder2.AddAttribute(35, "Name", "renameFields");
                __builder2.AddAttribute(36, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.AddMarkupContent(37, "\n                                                                            ");
                    __builder3.OpenComponent<CascadingValue<List<RegionalVocab>>>(38);
                    __builder3.AddAttribute(39, "Value", regionalVocab);
                    __builder3.AddAttribute(40, "Name", "regionalVocab");
                    // RenderLineHeader renders the field area of the row. It runs inside all three cascades so
                    // it sees each of them.
                    __builder3.AddAttribute(41, "ChildContent", new Microsoft.AspNetCore.Components.RenderFragment(RenderLineHeader));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(761, "\n                                                                        ");
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(762, "\n                                                                    ");
            }
            ));
            __builder.CloseComponent();
            __builder.AddMarkupContent(763, "\n                                                                ");
            __builder.CloseElement();
            __builder.AddMarkupContent(764, "\n\n\n\n\n\n\n");

            if (quoteitemdataValue.TraceParent != true)
            {
                __builder.AddContent(765, "            ");
                __builder.OpenElement(766, "div");
                // An item with reOrd true drops the bottom margin. With reOrd false or null the
                // row gets "row ml-1 mb-3".
                __builder.AddAttribute(767, "class", quoteitemdataValue?.reOrd != true ? "row ml-1 mb-3" : "row ml-1");
                __builder.AddMarkupContent(768, "\n\n                                                                        ");
                // Right-aligned container for all the numeric and summary boxes, closed at 658.
                // The action buttons go in a separate container opened at 793.
                __builder.OpenElement(769, "div");
                __builder.AddAttribute(770, "class", "row col-md text-right pr-0");
                __builder.AddMarkupContent(771, "\n\n\n");

                // The quantity box appears only for an item being edited that is outside any trace
                // group and has a non-empty description. Example: Description "" hides it even
                // while editing, and a set TraceGroup hides it regardless of the other flags.
                if (quoteitemdataValue.TraceGroup == null && quoteitemdataValue.isEdit && quoteitemdataValue.Description != null && quoteitemdataValue.Description != "")
                {
                    // Layout is chosen by the operating system the .NET runtime reports, not by
                    // window size. Only the Measure button at 960 looks at windowWidth. The phone
                    // branch uses the wider col miniBoxmob box, hides spin buttons and adds step
                    // buttons instead.
                    if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
                    {
                        __builder.AddContent(772, "                                                ");
                        __builder.OpenElement(773, "div");
                        __builder.AddAttribute(774, "class", "col  mr-1  miniBoxmob");
                        __builder.AddMarkupContent(775, "\n                                        ");
                        // Quantity is a non-nullable decimal with three places and no Min, so this
                        // box sets no lower bound of its own.
                        __builder.OpenComponent<Syncfusion.Blazor.Inputs.SfNumericTextBox<decimal>>(776);
                        // inputmode=decimal asks mobile keyboards for a number pad. Desktop gets
                        // no such attribute.
                        __builder.AddAttribute(777, "HtmlAttributes", new Dictionary<string, object>() { { "inputmode", "decimal" } });
                        __builder.AddAttribute(778, "Decimals", 3);
                        __builder.AddAttribute(779, "CssClass", "boxTLeft");
                        __builder.AddAttribute(780, "ShowSpinButton", false);
                        __builder.AddAttribute(781, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
                        // The enclosing block already requires isEdit, so this always evaluates to
                        // true when rendered.
                        __builder.AddAttribute(782, "Enabled", quoteitemdataValue.isEdit);
                        __builder.AddAttribute(783, "Placeholder", "Unit Quantity");
                        // Value, ValueChanged and ValueExpression form a two-way binding. The box
                        // shows DisplayQuantity, writes each change back into the item, and the
                        // expression names the bound property for any EditContext the box joins.
                        // Because the callback's receiver is this component, it re-renders after
                        // each write, and any read-only figures derived from the item are redrawn.
                        __builder.AddAttribute(784, "Value", quoteitemdataValue.DisplayQuantity);
                        __builder.AddAttribute(785, "ValueChanged", EventCallback.Factory.Create<decimal>(this, RuntimeHelpers.CreateInferredEventCallback(this, __value => quoteitemdataValue.DisplayQuantity = __value, quoteitemdataValue.DisplayQuantity)));
                        __builder.AddAttribute(786, "ValueExpression", (Expression<Func<decimal>>)(() => quoteitemdataValue.DisplayQuantity));
                        // Only the phone quantity box is captured. On other systems this render
                        // never assigns nqunbut, so it keeps whatever it held before.
                        __builder.AddComponentReferenceCapture(787, (__value) => {
                            nqunbut = (Syncfusion.Blazor.Inputs.SfNumericTextBox<decimal>)__value;
                        }
                        );
                        __builder.CloseComponent();
                        __builder.AddMarkupContent(788, "\n\n\n                                        ");
                        // First of two rows of step buttons under the phone quantity box: the
                        // upward pair here, the downward pair at 163.
                        __builder.OpenElement(789, "div");
                        __builder.AddAttribute(790, "class", "row");
                        __builder.AddAttribute(791, "style", "margin-right: 0px;margin-left: 6px;");
                        __builder.AddMarkupContent(792, "\n\n                                            ");
                        __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(793);
                        __builder.AddAttribute(794, "CssClass", "e-success e-flat CLRBut  mr-2");
                        // The four quantity step handlers receive only the mouse arguments, unlike
                        // the markup step buttons at 499 to 535, which also receive the item.
                        __builder.AddAttribute(795, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, args => up1Quan(args)));
                        // An empty Content with an icon-only ChildContent means each step button's
                        // label is just the Font Awesome glyph.
                        __builder.AddAttribute(796, "Content", "");
                        __builder.AddAttribute(797, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                            __builder2.AddMarkupContent(798, "<i class=\"fa-solid fa-angle-up\"></i>");
                        }
                        ));
                        __builder.CloseComponent();
                        __builder.AddMarkupContent(799, "\n                                            ");
                        __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(800);
                        __builder.AddAttribute(801, "CssClass", "e-success e-flat CLRBut");
                        __builder.AddAttribute(802, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, args => up10Quan(args)));
                        __builder.AddAttribute(803, "Content", "");
                        __builder.AddAttribute(804, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                            __builder2.AddMarkupContent(805, "<i class=\"fa-regular fa-angles-up\"></i>");
                        }
                        ));
                        __builder.CloseComponent();
                        __builder.AddMarkupContent(806, "\n                                        ");
                        __builder.CloseElement();
                        __builder.AddMarkupContent(807, "\n\n\n                                        ");
                        __builder.OpenElement(808, "div");
                        __builder.AddAttribute(809, "class", "row");
                        __builder.AddAttribute(810, "style", "margin-right: 0px;margin-left: 6px;");
                        __builder.AddMarkupContent(811, "\n\n                                            ");
                        __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(812);
                        __builder.AddAttribute(813, "CssClass", "e-warning e-flat CLRBut  mr-2");
                        __builder.AddAttribute(814, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, args => down1Quan(args)));
                        __builder.AddAttribute(815, "Content", "");
                        __builder.AddAttribute(816, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                            __builder2.AddMarkupContent(817, "<i class=\"fa-solid fa-angle-down\"></i>");
                        }
                        ));
                        __builder.CloseComponent();
                        __builder.AddMarkupContent(818, "\n                                            ");
                        __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(819);
                        __builder.AddAttribute(820, "CssClass", "e-warning e-flat CLRBut");
                        __builder.AddAttribute(821, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, args => down10Quan(args)));
                        __builder.AddAttribute(822, "Content", "");
                        __builder.AddAttribute(823, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                            __builder2.AddMarkupContent(824, "<i class=\"fa-regular fa-angles-down\"></i>");
                        }
                        ));
                        __builder.CloseComponent();
                        __builder.AddMarkupContent(825, "\n\n                                        ");
                        __builder.CloseElement();
                        __builder.AddMarkupContent(826, "\n                                    \n                                    ");
                        __builder.CloseElement();
                        __builder.AddMarkupContent(827, "\n");
                    }
                    else
                    {
                        // Non-phone quantity box: the same binding to DisplayQuantity, with no
                        // inputmode hint, no step buttons and no captured reference.
                        __builder.AddContent(828, "                                          ");
                        __builder.OpenElement(829, "div");
                        __builder.AddAttribute(830, "class", "mr-1  miniBox");
                        __builder.AddMarkupContent(831, "\n                                            ");
                        __builder.OpenComponent<Syncfusion.Blazor.Inputs.SfNumericTextBox<decimal>>(832);
                        __builder.AddAttribute(833, "Decimals", 3);
                        __builder.AddAttribute(834, "CssClass", "boxTLeft");
                        __builder.AddAttribute(835, "ShowSpinButton", false);
                        __builder.AddAttribute(836, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
                        __builder.AddAttribute(837, "Enabled", quoteitemdataValue.isEdit);
                        __builder.AddAttribute(838, "Placeholder", "Unit Quantity");
                        __builder.AddAttribute(839, "Value", quoteitemdataValue.DisplayQuantity);
                        __builder.AddAttribute(840, "ValueChanged", EventCallback.Factory.Create<decimal>(this, RuntimeHelpers.CreateInferredEventCallback(this, __value => quoteitemdataValue.DisplayQuantity = __value, quoteitemdataValue.DisplayQuantity)));
                        __builder.AddAttribute(841, "ValueExpression", (Expression<Func<decimal>>)(() => quoteitemdataValue.DisplayQuantity));
                        __builder.CloseComponent();
                        __builder.AddMarkupContent(842, "\n                              ");
                        __builder.CloseElement();
                        __builder.AddMarkupContent(843, "\n");
                    }
                }

                __builder.AddMarkupContent(844, "\n                                                                            \n                                                                    \n                                                                            \n                                                                            \n                                                                              \n                                                                            \n                                                                            \n                                                                            \n");

                // Price editing needs the price-view permission, edit mode, and an item that is
                // not a bundle parent. Bundle parents never get a price input, only the summaries
                // further down.
                if (permMethods.GetEstimatePriceV() && quoteitemdataValue.isEdit == true && quoteitemdataValue.BundleParent != true)
                {
                    // A blank or null description hides the price box, the same test the quantity
                    // box uses.
                    if (quoteitemdataValue.Description != null && quoteitemdataValue.Description != "")
                    {
                        if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
                        {
                            __builder.AddContent(845, "                ");
                            __builder.OpenElement(846, "div");
                            __builder.AddAttribute(847, "class", "col  mr-1  miniBoxmob");
                            __builder.AddMarkupContent(848, "\n                                            ");
                            // Price is a nullable decimal, unlike quantity. An empty box therefore
                            // stores null in the item rather than zero.
                            __builder.OpenComponent<Syncfusion.Blazor.Inputs.SfNumericTextBox<decimal?>>(849);
                            __builder.AddAttribute(850, "HtmlAttributes", new Dictionary<string, object>() { { "inputmode", "decimal" } });
                            // Price cannot go below zero in this box. Format c2 shows it as
                            // currency with two decimals.
                            __builder.AddAttribute(851, "Min", (decimal?)0);
                            __builder.AddAttribute(852, "CssClass", "boxTLeft");
                            __builder.AddAttribute(853, "Decimals", 2);
                            __builder.AddAttribute(854, "Format", "c2");
                            __builder.AddAttribute(855, "Placeholder", "Price");
                            __builder.AddAttribute(856, "Enabled", quoteitemdataValue.isEdit);
                            // onPriceKey receives the item the field holds when the change event
                            // fires. The change event arguments themselves are discarded by the
                            // lambda.
                            __builder.AddAttribute(857, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, () => onPriceKey(quoteitemdataValue)));
                            __builder.AddAttribute(858, "ShowSpinButton", false);
                            __builder.AddAttribute(859, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
                            __builder.AddAttribute(860, "Value", quoteitemdataValue.Price);
                            __builder.AddAttribute(861, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, RuntimeHelpers.CreateInferredEventCallback(this, __value => quoteitemdataValue.Price = __value, quoteitemdataValue.Price)));
                            __builder.AddAttribute(862, "ValueExpression", (Expression<Func<decimal?>>)(() => quoteitemdataValue.Price));
                            // nbut1 refers to the phone price box only. It is not assigned on
                            // other systems.
                            __builder.AddComponentReferenceCapture(863, (__value) => {
                                nbut1 = (Syncfusion.Blazor.Inputs.SfNumericTextBox<decimal?>)__value;
                            }
                            );
                            __builder.CloseComponent();
                            __builder.AddMarkupContent(864, "\n\n\n                                            \n                                            \n                                        ");
                            __builder.CloseElement();
                            __builder.AddMarkupContent(865, "\n");
                        }
                        else
                        {
                            __builder.AddContent(866, "                                                     ");
                            __builder.OpenElement(867, "div");
                            __builder.AddAttribute(868, "class", "mr-1  miniBox");
                            __builder.AddMarkupContent(869, "\n\n                                                                        ");
                            __builder.OpenComponent<Syncfusion.Blazor.Inputs.SfNumericTextBox<decimal?>>(870);
                            __builder.AddAttribute(871, "Min", (decimal?)0);
                            __builder.AddAttribute(872, "CssClass", "boxTLeft");
                            __builder.AddAttribute(873, "Decimals", 2);
                            __builder.AddAttribute(874, "Format", "c2");
                            __builder.AddAttribute(875, "Placeholder", "Price");
                            __builder.AddAttribute(876, "Enabled", quoteitemdataValue.isEdit);
                            __builder.AddAttribute(877, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, () => onPriceKey(quoteitemdataValue)));
                            // The desktop price box shows spin buttons, while the phone version at
                            // 236 hides them and relies on the keypad.
                            __builder.AddAttribute(878, "ShowSpinButton", true);
                            __builder.AddAttribute(879, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
                            __builder.AddAttribute(880, "Value", quoteitemdataValue.Price);
                            __builder.AddAttribute(881, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, RuntimeHelpers.CreateInferredEventCallback(this, __value => quoteitemdataValue.Price = __value, quoteitemdataValue.Price)));
                            __builder.AddAttribute(882, "ValueExpression", (Expression<Func<decimal?>>)(() => quoteitemdataValue.Price));
                            __builder.CloseComponent();
                            __builder.AddMarkupContent(883, "\n               ");
                            __builder.CloseElement();
                            __builder.AddMarkupContent(884, "\n");
                        }
                    }
                }

                __builder.AddMarkupContent(885, "                                                                            \n                                                                            \n");

                // Variance needs both the price-view permission and a category whose cathasJobs is
                // true. For such categories the delete, measure and selection controls from 805
                // onward are skipped, so this is the main extra they get.
                if (permMethods.GetEstimatePriceV() == true && ordercat.cathasJobs == true)
                {
                    // In edit mode the input appears only with a description. Outside edit mode
                    // the read-only box at 336 appears whatever the description is.
                    if (quoteitemdataValue.isEdit == true)
                    {
                        if (quoteitemdataValue.Description != null && quoteitemdataValue.Description != "")
                        {
                            if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
                            {
                                __builder.AddContent(886, "                     ");
                                __builder.OpenElement(887, "div");
                                __builder.AddAttribute(888, "class", "col  mr-1  miniBoxmob");
                                __builder.AddMarkupContent(889, "\n                                        ");
                                __builder.OpenComponent<Syncfusion.Blazor.Inputs.SfNumericTextBox<decimal?>>(890);
                                __builder.AddAttribute(891, "HtmlAttributes", new Dictionary<string, object>() { { "inputmode", "decimal" } });
                                __builder.AddAttribute(892, "Min", (decimal?)0);
                                __builder.AddAttribute(893, "Decimals", 2);
                                __builder.AddAttribute(894, "Format", "c2");
                                __builder.AddAttribute(895, "CssClass", "boxTLeft");
                                __builder.AddAttribute(896, "Placeholder", "Variance");
                                __builder.AddAttribute(897, "Enabled", quoteitemdataValue.isEdit);
                                __builder.AddAttribute(898, "ShowSpinButton", false);
                                __builder.AddAttribute(899, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
                                // Variance is bound two-way like price, but with no change
                                // handler. A new value is only written into the item and picked up
                                // by the re-render that follows.
                                __builder.AddAttribute(900, "Value", quoteitemdataValue.Variance);
                                __builder.AddAttribute(901, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, RuntimeHelpers.CreateInferredEventCallback(this, __value => quoteitemdataValue.Variance = __value, quoteitemdataValue.Variance)));
                                __builder.AddAttribute(902, "ValueExpression", (Expression<Func<decimal?>>)(() => quoteitemdataValue.Variance));
                                __builder.CloseComponent();
                                __builder.AddMarkupContent(903, "\n                                        ");
                                __builder.CloseElement();
                                __builder.AddMarkupContent(904, "\n");
                            }
                            else
                            {
                                __builder.AddContent(905, "                                        ");
                                __builder.OpenElement(906, "div");
                                __builder.AddAttribute(907, "class", "mr-1  miniBox");
                                __builder.AddMarkupContent(908, "\n                                                                                                                     ");
                                __builder.OpenComponent<Syncfusion.Blazor.Inputs.SfNumericTextBox<decimal?>>(909);
                                __builder.AddAttribute(910, "Min", (decimal?)0);
                                __builder.AddAttribute(911, "Decimals", 2);
                                __builder.AddAttribute(912, "Format", "c2");
                                __builder.AddAttribute(913, "CssClass", "boxTLeft");
                                __builder.AddAttribute(914, "Placeholder", "Variance");
                                __builder.AddAttribute(915, "Enabled", quoteitemdataValue.isEdit);
                                __builder.AddAttribute(916, "ShowSpinButton", true);
                                __builder.AddAttribute(917, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
                                __builder.AddAttribute(918, "Value", quoteitemdataValue.Variance);
                                __builder.AddAttribute(919, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, RuntimeHelpers.CreateInferredEventCallback(this, __value => quoteitemdataValue.Variance = __value, quoteitemdataValue.Variance)));
                                __builder.AddAttribute(920, "ValueExpression", (Expression<Func<decimal?>>)(() => quoteitemdataValue.Variance));
                                __builder.CloseComponent();
                                __builder.AddMarkupContent(921, "\n              ");
                                __builder.CloseElement();
                                __builder.AddMarkupContent(922, "\n");
                            }
                        }
                    }
                    else
                    {
                        __builder.AddContent(923, "                                                                                          ");
                        __builder.OpenElement(924, "div");
                        __builder.AddAttribute(925, "class", "mr-1  miniBox");
                        __builder.AddMarkupContent(926, "\n                                                                                        ");
                        // Static label markup. Only the amount span that follows changes with the
                        // item.
                        __builder.AddMarkupContent(927, "<span style=\"color:white !important; font-weight:500;font-size: 13px;\" class=\"row col-1\">Variance</span>\n");
                        // A null variance still renders a box, showing a formatted zero from 359
                        // rather than leaving the space empty.
                        if (quoteitemdataValue.Variance != null)
                        {
                            __builder.AddContent(928, "                                                                                            ");
                            __builder.OpenElement(929, "span");
                            __builder.AddAttribute(930, "style", "color:white !important");
                            __builder.AddAttribute(931, "class", "row col-1");
                            __builder.AddContent(932, " ");
                            // The value is rounded before formatting, using the default to-even
                            // midpoint rule. Example: 2.345 rounds to 2.34 and, under an en-US
                            // current culture, prints as $2.34. The ?? 0 only satisfies the
                            // nullable type, because this branch already knows Variance is
                            // non-null.
                            __builder.AddContent(933, Math.Round(quoteitemdataValue.Variance ?? 0, 2).ToString("C2", CultureInfo.CurrentCulture));
                            __builder.CloseElement();
                            __builder.AddMarkupContent(934, "\n");
                        }
                        else
                        {
                            __builder.AddContent(935, "                                                                                            ");
                            __builder.OpenElement(936, "span");
                            __builder.AddAttribute(937, "style", "color:white !important");
                            __builder.AddAttribute(938, "class", "row col-1");
                            __builder.AddContent(939, " ");
                            // Zero formatted with the same currency pattern, so a missing variance
                            // reads like a real value of nothing.
                            __builder.AddContent(940, Decimal.Zero.ToString("C2", CultureInfo.CurrentCulture));
                            __builder.CloseElement();
                            __builder.AddMarkupContent(941, "\n");
                        }
                        __builder.AddContent(942, "                            ");
                        __builder.CloseElement();
                        __builder.AddMarkupContent(943, "\n");
                    }
                }

                __builder.AddMarkupContent(944, "                                                                            \n                                                                          \n");

                // Cost uses its own permission check, GetEstimateCostV, separate from the
                // price-view check used by price, variance and total.
                if (permMethods.GetEstimateCostV() == true)
                {
                    if (quoteitemdataValue.isEdit == true)
                    {
                        // Like price, the cost input is withheld from bundle parents and from
                        // items without a description.
                        if (quoteitemdataValue.BundleParent != true && quoteitemdataValue.Description != null && quoteitemdataValue.Description != "")
                        {
                            if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
                            {
                                __builder.AddContent(945, "                  ");
                                __builder.OpenElement(946, "div");
                                __builder.AddAttribute(947, "class", "col  mr-1  miniBoxmob");
                                __builder.AddMarkupContent(948, "\n                                            ");
                                __builder.OpenComponent<Syncfusion.Blazor.Inputs.SfNumericTextBox<decimal?>>(949);
                                __builder.AddAttribute(950, "HtmlAttributes", new Dictionary<string, object>() { { "inputmode", "decimal" } });
                                __builder.AddAttribute(951, "Min", (decimal?)0);
                                __builder.AddAttribute(952, "Decimals", 2);
                                __builder.AddAttribute(953, "Format", "c2");
                                __builder.AddAttribute(954, "Placeholder", "My Cost");
                                __builder.AddAttribute(955, "CssClass", "boxTLeft");
                                __builder.AddAttribute(956, "Enabled", quoteitemdataValue.isEdit);
                                // onCostKey runs on the change event and gets the current item.
                                // The event arguments are dropped, just as for price.
                                __builder.AddAttribute(957, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, () => onCostKey(quoteitemdataValue)));
                                __builder.AddAttribute(958, "ShowSpinButton", false);
                                __builder.AddAttribute(959, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
                                __builder.AddAttribute(960, "Value", quoteitemdataValue.Cost);
                                __builder.AddAttribute(961, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, RuntimeHelpers.CreateInferredEventCallback(this, __value => quoteitemdataValue.Cost = __value, quoteitemdataValue.Cost)));
                                __builder.AddAttribute(962, "ValueExpression", (Expression<Func<decimal?>>)(() => quoteitemdataValue.Cost));
                                __builder.AddComponentReferenceCapture(963, (__value) => {
                                    // nbut3 is the phone cost box. On other systems it is not
                                    // assigned.
                                    nbut3 = (Syncfusion.Blazor.Inputs.SfNumericTextBox<decimal?>)__value;
                                }
                                );
                                __builder.CloseComponent();
                                __builder.AddMarkupContent(964, "\n\n\n                                            \n                                            \n                                        ");
                                __builder.CloseElement();
                                __builder.AddMarkupContent(965, "\n");
                            }
                            else
                            {
                                __builder.AddContent(966, "                                              ");
                                __builder.OpenElement(967, "div");
                                __builder.AddAttribute(968, "class", "mr-1  miniBox");
                                __builder.AddMarkupContent(969, "\n                                                                           ");
                                __builder.OpenComponent<Syncfusion.Blazor.Inputs.SfNumericTextBox<decimal?>>(970);
                                __builder.AddAttribute(971, "Min", (decimal?)0);
                                __builder.AddAttribute(972, "Decimals", 2);
                                __builder.AddAttribute(973, "Format", "c2");
                                __builder.AddAttribute(974, "Placeholder", "My Cost");
                                __builder.AddAttribute(975, "CssClass", "boxTLeft");
                                __builder.AddAttribute(976, "Enabled", quoteitemdataValue.isEdit);
                                __builder.AddAttribute(977, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, () => onCostKey(quoteitemdataValue)));
                                __builder.AddAttribute(978, "ShowSpinButton", true);
                                __builder.AddAttribute(979, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
                                __builder.AddAttribute(980, "Value", quoteitemdataValue.Cost);
                                __builder.AddAttribute(981, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, RuntimeHelpers.CreateInferredEventCallback(this, __value => quoteitemdataValue.Cost = __value, quoteitemdataValue.Cost)));
                                __builder.AddAttribute(982, "ValueExpression", (Expression<Func<decimal?>>)(() => quoteitemdataValue.Cost));
                                __builder.CloseComponent();
                                __builder.AddMarkupContent(983, "\n          ");
                                __builder.CloseElement();
                                __builder.AddMarkupContent(984, "\n");
                            }
                        }
                    }
                    else
                    {
                        // Read-only cost needs both Price and Cost present and at least one of
                        // them positive. Example: Price 10, Cost 0 shows $0.00. Price 0, Cost 0
                        // shows nothing. Price null hides the box even if Cost is 8.
                        if (quoteitemdataValue.Price != null && quoteitemdataValue.Cost != null)
                        {
                            if (quoteitemdataValue.Price > 0 || quoteitemdataValue.Cost > 0)
                            {
                                __builder.AddContent(985, "                                                                                        ");
                                __builder.OpenElement(986, "div");
                                __builder.AddAttribute(987, "class", "mr-1 mt-2 miniBox");
                                __builder.AddMarkupContent(988, "\n                                                                                        ");
                                __builder.AddMarkupContent(989, "<span style=\"color:white !important; font-weight:500;font-size: 13px;\" class=\"row col-1\">Cost</span>\n                                                                                        ");
                                __builder.OpenElement(990, "span");
                                __builder.AddAttribute(991, "style", "color:white !important");
                                __builder.AddAttribute(992, "class", "row col-1");
                                __builder.AddContent(993, " ");
                                // Cost is known to be non-null here because of 434, so ?? 0 never
                                // takes effect. The value is rounded to two places before the C2
                                // format.
                                __builder.AddContent(994, Math.Round(quoteitemdataValue.Cost ?? 0, 2).ToString("C2", CultureInfo.CurrentCulture));
                                __builder.CloseElement();
                                __builder.AddMarkupContent(995, "\n                                                                                          ");
                                __builder.CloseElement();
                                __builder.AddMarkupContent(996, "\n");
                            }
                        }
                    }
                }

                __builder.AddMarkupContent(997, "\n\n");

                // The Markup boxes are bound to the item's Discount property. The block has no
                // permission check, unlike cost and total, and is never shown for bundle parents.
                if (quoteitemdataValue.BundleParent != true)
                {
                    if (quoteitemdataValue.isEdit)
                    {
                        if (quoteitemdataValue.Description != null && quoteitemdataValue.Description != "")
                        {
                            // Lifted comparisons on nullable decimals yield false for null, so an
                            // item with Cost null and Price 5 still qualifies. This edit branch
                            // does not require both values to be present, while the read-only
                            // branch at 577 does.
                            if (quoteitemdataValue.Cost > 0 || quoteitemdataValue.Price > 0)
                            {
                                if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
                                {
                                    __builder.AddContent(998, "                                          ");
                                    __builder.OpenElement(999, "div");
                                    __builder.AddAttribute(1000, "class", "col  mr-1  miniBoxmob");
                                    __builder.AddMarkupContent(1001, "\n                                        ");
                                    __builder.OpenComponent<Syncfusion.Blazor.Inputs.SfNumericTextBox<decimal?>>(1002);
                                    __builder.AddAttribute(1003, "HtmlAttributes", new Dictionary<string, object>() { { "inputmode", "decimal" } });
                                    __builder.AddAttribute(1004, "Min", (decimal?)markupMin);
                                    __builder.AddAttribute(1005, "Decimals", 4);
                                    // The quoted '%' is inserted as literal text with no scaling.
                                    // Discount 12.5 displays as 12.5000%, not 1250%. Contrast 590,
                                    // which divides by 100 before a P2 format.
                                    __builder.AddAttribute(1006, "Format", "0.0000\'%\'");
                                    __builder.AddAttribute(1007, "CssClass", "boxTLeft");
                                    __builder.AddAttribute(1008, "ShowSpinButton", false);
                                    __builder.AddAttribute(1009, "Enabled", quoteitemdataValue.isEdit);
                                    __builder.AddAttribute(1010, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
                                    // Here the component's OnChange parameter is used, while the
                                    // price and cost boxes pass a lower-case onchange. discasmin
                                    // receives the item as it stands when the change is reported.
                                    __builder.AddAttribute(1011, "OnChange", EventCallback.Factory.Create<ChangeEventArgs>(this, () => discasmin(quoteitemdataValue)));
                                    __builder.AddAttribute(1012, "Placeholder", "Markup");
                                    __builder.AddAttribute(1013, "Value", quoteitemdataValue.Discount);
                                    __builder.AddAttribute(1014, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, RuntimeHelpers.CreateInferredEventCallback(this, __value => quoteitemdataValue.Discount = __value, quoteitemdataValue.Discount)));
                                    __builder.AddAttribute(1015, "ValueExpression", (Expression<Func<decimal?>>)(() => quoteitemdataValue.Discount));
                                    __builder.AddComponentReferenceCapture(1016, (__value) => {
                                        // nbut2 is the phone markup box. It is left unassigned on
                                        // other systems.
                                        nbut2 = (Syncfusion.Blazor.Inputs.SfNumericTextBox<decimal?>)__value;
                                    }
                                    );
                                    __builder.CloseComponent();
                                    __builder.AddMarkupContent(1017, "\n\n\n                                        ");
                                    __builder.OpenElement(1018, "div");
                                    __builder.AddAttribute(1019, "class", "row");
                                    __builder.AddAttribute(1020, "style", "margin-right: 0px;margin-left: 6px;");
                                    __builder.AddMarkupContent(1021, "\n\n                                            ");
                                    __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(1022);
                                    __builder.AddAttribute(1023, "CssClass", "e-success e-flat CLRBut  mr-2");
                                    // The markup step handlers receive the item along with the
                                    // mouse arguments. The quantity step buttons at 143 to 179
                                    // receive no item.
                                    __builder.AddAttribute(1024, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, args => up1QuanM(args, quoteitemdataValue)));
                                    __builder.AddAttribute(1025, "Content", "");
                                    __builder.AddAttribute(1026, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                                        __builder2.AddMarkupContent(1027, "<i class=\"fa-solid fa-angle-up\"></i>");
                                    }
                                    ));
                                    __builder.CloseComponent();
                                    __builder.AddMarkupContent(1028, "\n                                            ");
                                    __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(1029);
                                    __builder.AddAttribute(1030, "CssClass", "e-success e-flat CLRBut");
                                    __builder.AddAttribute(1031, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, args => up10QuanM(args, quoteitemdataValue)));
                                    __builder.AddAttribute(1032, "Content", "");
                                    __builder.AddAttribute(1033, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                                        __builder2.AddMarkupContent(1034, "<i class=\"fa-regular fa-angles-up\"></i>");
                                    }
                                    ));
                                    __builder.CloseComponent();
                                    __builder.AddMarkupContent(1035, "\n                                        ");
                                    __builder.CloseElement();
                                    __builder.AddMarkupContent(1036, "\n\n\n                                        ");
                                    __builder.OpenElement(1037, "div");
                                    __builder.AddAttribute(1038, "class", "row");
                                    __builder.AddAttribute(1039, "style", "margin-right: 0px;margin-left: 6px;");
                                    __builder.AddMarkupContent(1040, "\n\n                                            ");
                                    __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(1041);
                                    __builder.AddAttribute(1042, "CssClass", "e-warning e-flat CLRBut  mr-2");
                                    __builder.AddAttribute(1043, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, args => down1QuanM(args, quoteitemdataValue)));
                                    __builder.AddAttribute(1044, "Content", "");
                                    __builder.AddAttribute(1045, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                                        __builder2.AddMarkupContent(1046, "<i class=\"fa-solid fa-angle-down\"></i>");
                                    }
                                    ));
                                    __builder.CloseComponent();
                                    __builder.AddMarkupContent(1047, "\n                                            ");
                                    __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(1048);
                                    __builder.AddAttribute(1049, "CssClass", "e-warning e-flat CLRBut");
                                    __builder.AddAttribute(1050, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, args => down10QuanM(args, quoteitemdataValue)));
                                    __builder.AddAttribute(1051, "Content", "");
                                    __builder.AddAttribute(1052, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                                        __builder2.AddMarkupContent(1053, "<i class=\"fa-regular fa-angles-down\"></i>");
                                    }
                                    ));
                                    __builder.CloseComponent();
                                    __builder.AddMarkupContent(1054, "\n\n                                        ");
                                    __builder.CloseElement();
                                    __builder.AddMarkupContent(1055, "\n                                        \n                                      ");
                                    __builder.CloseElement();
                                    __builder.AddMarkupContent(1056, "\n");
                                }
                                else
                                {
                                    __builder.AddContent(1057, "                                        ");
                                    __builder.OpenElement(1058, "div");
                                    __builder.AddAttribute(1059, "class", "mr-1  miniBox");
                                    __builder.AddMarkupContent(1060, "\n                                                                 ");
                                    __builder.OpenComponent<Syncfusion.Blazor.Inputs.SfNumericTextBox<decimal?>>(1061);
                                    __builder.AddAttribute(1062, "Min", (decimal?)markupMin);
                                    __builder.AddAttribute(1063, "Decimals", 4);
                                    __builder.AddAttribute(1064, "Format", "0.0000\'%\'");
                                    __builder.AddAttribute(1065, "CssClass", "boxTLeft");
                                    __builder.AddAttribute(1066, "ShowSpinButton", true);
                                    __builder.AddAttribute(1067, "Enabled", quoteitemdataValue.isEdit);
                                    __builder.AddAttribute(1068, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
                                    __builder.AddAttribute(1069, "OnChange", EventCallback.Factory.Create<ChangeEventArgs>(this, () => discasmin(quoteitemdataValue)));
                                    __builder.AddAttribute(1070, "Placeholder", "Markup");
                                    __builder.AddAttribute(1071, "Value", quoteitemdataValue.Discount);
                                    __builder.AddAttribute(1072, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, RuntimeHelpers.CreateInferredEventCallback(this, __value => quoteitemdataValue.Discount = __value, quoteitemdataValue.Discount)));
                                    __builder.AddAttribute(1073, "ValueExpression", (Expression<Func<decimal?>>)(() => quoteitemdataValue.Discount));
                                    __builder.CloseComponent();
                                    __builder.AddMarkupContent(1074, "\n                                    ");
                                    __builder.CloseElement();
                                    __builder.AddMarkupContent(1075, "\n");
                                }
                            }
                        }
                    }
                    else
                    {
                        // Read-only markup uses the same presence-and-positive test as read-only
                        // cost: both values non-null and at least one above zero.
                        if (quoteitemdataValue.Price != null && quoteitemdataValue.Cost != null)
                        {
                            if ((quoteitemdataValue.Price > 0 || quoteitemdataValue.Cost > 0))
                            {
                                __builder.AddContent(1076, "                                ");
                                __builder.OpenElement(1077, "div");
                                __builder.AddAttribute(1078, "class", "mr-1 mt-2 miniBox");
                                __builder.AddMarkupContent(1079, "\n                                    ");
                                __builder.AddMarkupContent(1080, "<span style=\"color:white !important; font-weight:500;font-size: 13px;\" class=\"row col-1\">Markup</span>\n                                    ");
                                __builder.OpenElement(1081, "span");
                                __builder.AddAttribute(1082, "style", "color:white !important");
                                __builder.AddAttribute(1083, "class", "row col-1");
                                __builder.AddMarkupContent(1084, "\n                                        ");
                                // Discount is stored as a percent figure, so it is divided by 100
                                // before P2 multiplies it back. Example: 12.5 becomes 0.125, and
                                // P2 gives "12.50 %" or "12.50%" depending on culture, which the
                                // Replace turns into "12.50%". A null Discount shows 0.00%. Only
                                // ordinary spaces are removed.
                                __builder.AddContent(1085, ((quoteitemdataValue.Discount ?? 0) / 100).ToString("P2", CultureInfo.CurrentCulture).Replace(" ", System.String.Empty));
                                __builder.AddMarkupContent(1086, "\n                                    ");
                                __builder.CloseElement();
                                __builder.AddMarkupContent(1087, "\n\n                                ");
                                __builder.CloseElement();
                                __builder.AddMarkupContent(1088, "\n");
                            }
                        }
                    }
                }

                __builder.AddMarkupContent(1089, "\n                                                                            \n");

                // The total box appears only outside edit mode. In edit mode a fixed-width spacer
                // at 653 takes its place.
                if (permMethods.GetEstimatePriceV() == true)
                {
                    if (quoteitemdataValue.isEdit == false)
                    {
                        if (quoteitemdataValue.Description != null && quoteitemdataValue.Description != "")
                        {
                            // Total uses the same presence-and-positive rule as read-only cost and
                            // markup, plus a non-empty description.
                            if (quoteitemdataValue.Price != null && quoteitemdataValue.Cost != null)
                            {
                                if (quoteitemdataValue.Price > 0 || quoteitemdataValue.Cost > 0)
                                {
                                    __builder.AddContent(1090, "                                    ");
                                    __builder.OpenElement(1091, "div");
                                    __builder.AddAttribute(1092, "class", "mt-2 miniTotalBox");
                                    __builder.AddMarkupContent(1093, "\n");
                                    // The label depends only on countryID. 1 and 2 show
                                    // Total(GST), 3 shows Total and 4 shows Total(VAT). The four
                                    // tests are separate equality checks, so at most one matches.
                                    // Any other value shows the amount with no label.
                                    if (countryID == 1)
                                    {
                                        __builder.AddContent(1094, "                                            ");
                                        __builder.AddMarkupContent(1095, "<span style=\"color: white !important; text-decoration: underline;     text-align: left; font-weight:500;font-size: 13px;\" class=\"row col\">Total(GST)</span>\n");
                                    }
                                    if (countryID == 2)
                                    {
                                        __builder.AddContent(1096, "                                            ");
                                        __builder.AddMarkupContent(1097, "<span style=\"color: white !important; text-decoration: underline;     text-align: left;font-weight:500;font-size: 13px;\" class=\"row col\">Total(GST)</span>\n");
                                    }
                                    if (countryID == 3)
                                    {
                                        __builder.AddContent(1098, "                                        ");
                                        __builder.AddMarkupContent(1099, "<span style=\"color: white !important; text-decoration: underline;    text-align: left; font-weight:500;font-size: 13px;\" class=\"row col\">Total</span>\n");
                                    }
                                    if (countryID == 4)
                                    {
                                        __builder.AddContent(1100, "                                            ");
                                        __builder.AddMarkupContent(1101, "<span style=\"color: white !important; text-decoration: underline;    text-align: left; font-weight:500;font-size: 13px;\" class=\"row col\">Total(VAT)</span>\n");
                                    }
                                    __builder.AddMarkupContent(1102, "\n\n                                        ");
                                    __builder.OpenElement(1103, "span");
                                    __builder.AddAttribute(1104, "style", "color: white !important;");
                                    __builder.AddAttribute(1105, "class", "row col-1");
                                    __builder.AddContent(1106, " ");
                                    // A null totalPrice shows a zero currency string. Otherwise
                                    // the value is rounded to two places first, so 99.999 becomes
                                    // 100.00 and prints as $100.00 under en-US.
                                    __builder.AddContent(1107, quoteitemdataValue.totalPrice != null ? Math.Round((decimal)quoteitemdataValue.totalPrice, 2).ToString("C2", CultureInfo.CurrentCulture) : Math.Round((double)0, 2).ToString("C2", CultureInfo.CurrentCulture));
                                    __builder.CloseElement();
                                    __builder.AddMarkupContent(1108, "\n\n                                    ");
                                    __builder.CloseElement();
                                    __builder.AddMarkupContent(1109, "\n");
                                }
                            }
                        }
                    }
                    else
                    {
                        // While editing, this empty 100px div occupies the total box's spot.
                        __builder.AddMarkupContent(1110, "                                                                                <div style=\"width: 100px;\"></div>\n");
                    }
                }

                __builder.AddContent(1111, "                                                                        ");
                // Closes the box container opened at 106.
                __builder.CloseElement();
                __builder.AddMarkupContent(1112, "\n\n\n");

                // Lower-casing makes "Builder" or "BUILDER" match. industry must be non-null
                // whenever the item is in edit mode, because ToLower is called on it directly.
                if (quoteitemdataValue.isEdit == true && industry.ToLower() == "builder")
                {
                    __builder.AddContent(1113, "                        ");
                    __builder.OpenElement(1114, "div");
                    __builder.AddAttribute(1115, "class", "text-right float-right mt-2");
                    __builder.AddAttribute(1116, "style", "width: 100vw;");
                    __builder.AddMarkupContent(1117, "\n                            ");
                    __builder.OpenElement(1118, "div");
                    __builder.AddAttribute(1119, "class", "container float-right");
                    __builder.AddMarkupContent(1120, "\n                                ");
                    __builder.OpenElement(1121, "div");
                    __builder.AddAttribute(1122, "class", "row float-right mt-1 mr-1");
                    __builder.AddAttribute(1123, "style", "min-width: 290px !important;text-align: left!important;");
                    __builder.AddMarkupContent(1124, "\n\n");
                    // The phone layout uses shorter default labels, Prov Sum and Exclu, while the
                    // desktop branch at 731 spells out Provisional Sum and Exclusion. The bound
                    // properties are the same in both.
                    if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
                    {
                        __builder.AddContent(1125, "                                        ");
                        __builder.OpenElement(1126, "div");
                        __builder.AddMarkupContent(1127, "\n                                            ");
                        __builder.OpenComponent<CheckBoxField>(1128);
                        // These fields are outside the cascade that closes at 95, so entity type,
                        // vocabulary and rename list are passed directly. Here the type is
                        // Orders_Items, not the QuickEstimateItemSelection announced by the
                        // cascade.
                        __builder.AddAttribute(1129, "entityType", typeof(Orders_Items));
                        __builder.AddAttribute(1130, "regionalVocab", regionalVocab);
                        // The value of Permission.EditQuotes goes straight into Disabled, so when
                        // it is true all three boxes render disabled.
                        __builder.AddAttribute(1131, "Disabled", permMethods.Permission.EditQuotes);
                        __builder.AddAttribute(1132, "renameFields", renameFields);
                        // nameof keeps this string in step with the property name if
                        // ProvisionalSum is renamed. Calling ToString on it returns the same
                        // string.
                        __builder.AddAttribute(1133, "nameOfString", nameof(Orders_Items.ProvisionalSum).ToString());
                        // Each field reports an EditContext and a string back through
                        // setMessageStore.
                        __builder.AddAttribute(1134, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                        __builder.AddAttribute(1135, "defaultNameOfString", "Prov Sum");
                        // A two-way binding on a nullable bool, so an unset ProvisionalSum reaches
                        // the field as null rather than false.
                        __builder.AddAttribute(1136, "CustomCheckBoxValue", quoteitemdataValue.ProvisionalSum);
                        __builder.AddAttribute(1137, "CustomCheckBoxValueChanged", EventCallback.Factory.Create<bool?>(this, RuntimeHelpers.CreateInferredEventCallback(this, __value => quoteitemdataValue.ProvisionalSum = __value, quoteitemdataValue.ProvisionalSum)));
                        __builder.CloseComponent();
                        __builder.AddMarkupContent(1138, "\n                                        ");
                        __builder.CloseElement();
                        __builder.AddMarkupContent(1139, "\n");
                        __builder.AddContent(1140, "                                        ");
                        __builder.OpenElement(1141, "div");
                        __builder.AddMarkupContent(1142, "\n                                            ");
                        __builder.OpenComponent<CheckBoxField>(1143);
                        __builder.AddAttribute(1144, "entityType", typeof(Orders_Items));
                        __builder.AddAttribute(1145, "regionalVocab", regionalVocab);
                        __builder.AddAttribute(1146, "Disabled", permMethods.Permission.EditQuotes);
                        __builder.AddAttribute(1147, "renameFields", renameFields);
                        __builder.AddAttribute(1148, "nameOfString", nameof(Orders_Items.PrimeCost).ToString());
                        __builder.AddAttribute(1149, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                        __builder.AddAttribute(1150, "defaultNameOfString", "Prime Cost");
                        __builder.AddAttribute(1151, "CustomCheckBoxValue", quoteitemdataValue.PrimeCost);
                        __builder.AddAttribute(1152, "CustomCheckBoxValueChanged", EventCallback.Factory.Create<bool?>(this, RuntimeHelpers.CreateInferredEventCallback(this, __value => quoteitemdataValue.PrimeCost = __value, quoteitemdataValue.PrimeCost)));
                        __builder.CloseComponent();
                        __builder.AddMarkupContent(1153, "\n                                        ");
                        __builder.CloseElement();
                        __builder.AddMarkupContent(1154, "\n");
                        __builder.AddContent(1155, "                                        ");
                        __builder.OpenElement(1156, "div");
                        __builder.AddMarkupContent(1157, "\n                                            ");
                        __builder.OpenComponent<CheckBoxField>(1158);
                        __builder.AddAttribute(1159, "entityType", typeof(Orders_Items));
                        __builder.AddAttribute(1160, "regionalVocab", regionalVocab);
                        __builder.AddAttribute(1161, "Disabled", permMethods.Permission.EditQuotes);
                        __builder.AddAttribute(1162, "renameFields", renameFields);
                        // The box labelled Exclu, or Exclusion on desktop, is bound to the item's
                        // AppearOnForm property.
                        __builder.AddAttribute(1163, "nameOfString", nameof(Orders_Items.AppearOnForm).ToString());
                        __builder.AddAttribute(1164, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                        __builder.AddAttribute(1165, "defaultNameOfString", "Exclu");
                        __builder.AddAttribute(1166, "CustomCheckBoxValue", quoteitemdataValue.AppearOnForm);
                        __builder.AddAttribute(1167, "CustomCheckBoxValueChanged", EventCallback.Factory.Create<bool?>(this, RuntimeHelpers.CreateInferredEventCallback(this, __value => quoteitemdataValue.AppearOnForm = __value, quoteitemdataValue.AppearOnForm)));
                        __builder.CloseComponent();
                        __builder.AddMarkupContent(1168, "\n                                        ");
                        __builder.CloseElement();
                        __builder.AddMarkupContent(1169, "\n");
                    }
                    else
                    {
                        __builder.AddContent(1170, "                                        ");
                        __builder.OpenElement(1171, "div");
                        __builder.AddMarkupContent(1172, "\n                                            ");
                        __builder.OpenComponent<CheckBoxField>(1173);
                        __builder.AddAttribute(1174, "entityType", typeof(Orders_Items));
                        __builder.AddAttribute(1175, "regionalVocab", regionalVocab);
                        __builder.AddAttribute(1176, "Disabled", permMethods.Permission.EditQuotes);
                        __builder.AddAttribute(1177, "renameFields", renameFields);
                        __builder.AddAttribute(1178, "nameOfString", nameof(Orders_Items.ProvisionalSum).ToString());
                        __builder.AddAttribute(1179, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                        __builder.AddAttribute(1180, "defaultNameOfString", "Provisional Sum");
                        __builder.AddAttribute(1181, "CustomCheckBoxValue", quoteitemdataValue.ProvisionalSum);
                        __builder.AddAttribute(1182, "CustomCheckBoxValueChanged", EventCallback.Factory.Create<bool?>(this, RuntimeHelpers.CreateInferredEventCallback(this, __value => quoteitemdataValue.ProvisionalSum = __value, quoteitemdataValue.ProvisionalSum)));
                        __builder.CloseComponent();
                        __builder.AddMarkupContent(1183, "\n                                        ");
                        __builder.CloseElement();
                        __builder.AddMarkupContent(1184, "\n");
                        __builder.AddContent(1185, "                                        ");
                        __builder.OpenElement(1186, "div");
                        __builder.AddMarkupContent(1187, "\n                                            ");
                        __builder.OpenComponent<CheckBoxField>(1188);
                        __builder.AddAttribute(1189, "entityType", typeof(Orders_Items));
                        __builder.AddAttribute(1190, "regionalVocab", regionalVocab);
                        __builder.AddAttribute(1191, "Disabled", permMethods.Permission.EditQuotes);
                        __builder.AddAttribute(1192, "renameFields", renameFields);
                        __builder.AddAttribute(1193, "nameOfString", nameof(Orders_Items.PrimeCost).ToString());
                        __builder.AddAttribute(1194, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                        __builder.AddAttribute(1195, "defaultNameOfString", "Prime Cost");
                        __builder.AddAttribute(1196, "CustomCheckBoxValue", quoteitemdataValue.PrimeCost);
                        __builder.AddAttribute(1197, "CustomCheckBoxValueChanged", EventCallback.Factory.Create<bool?>(this, RuntimeHelpers.CreateInferredEventCallback(this, __value => quoteitemdataValue.PrimeCost = __value, quoteitemdataValue.PrimeCost)));
                        __builder.CloseComponent();
                        __builder.AddMarkupContent(1198, "\n                                        ");
                        __builder.CloseElement();
                        __builder.AddMarkupContent(1199, "\n");
                        __builder.AddContent(1200, "                                        ");
                        __builder.OpenElement(1201, "div");
                        __builder.AddMarkupContent(1202, "\n                                            ");
                        __builder.OpenComponent<CheckBoxField>(1203);
                        __builder.AddAttribute(1204, "entityType", typeof(Orders_Items));
                        __builder.AddAttribute(1205, "regionalVocab", regionalVocab);
                        __builder.AddAttribute(1206, "Disabled", permMethods.Permission.EditQuotes);
                        __builder.AddAttribute(1207, "renameFields", renameFields);
                        __builder.AddAttribute(1208, "nameOfString", nameof(Orders_Items.AppearOnForm).ToString());
                        __builder.AddAttribute(1209, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                        __builder.AddAttribute(1210, "defaultNameOfString", "Exclusion");
                        __builder.AddAttribute(1211, "CustomCheckBoxValue", quoteitemdataValue.AppearOnForm);
                        __builder.AddAttribute(1212, "CustomCheckBoxValueChanged", EventCallback.Factory.Create<bool?>(this, RuntimeHelpers.CreateInferredEventCallback(this, __value => quoteitemdataValue.AppearOnForm = __value, quoteitemdataValue.AppearOnForm)));
                        __builder.CloseComponent();
                        __builder.AddMarkupContent(1213, "\n                                        ");
                        __builder.CloseElement();
                        __builder.AddMarkupContent(1214, "\n");
                    }
                    // Closes the three nested containers opened at 664, 668 and 671, innermost
                    // first.
                    __builder.AddMarkupContent(1215, "\n\n                            ");
                    __builder.CloseElement();
                    __builder.AddMarkupContent(1216, "\n                        ");
                    __builder.CloseElement();
                    __builder.AddMarkupContent(1217, "\n                    ");
                    __builder.CloseElement();
                    __builder.AddMarkupContent(1218, "\n");
                }

                __builder.AddMarkupContent(1219, "\n                ");
                // Second right-floated container, spanning the viewport width, for the quantity
                // summary and the row's action buttons. It and its two inner divs are closed at
                // 1291 to 1295.
                __builder.OpenElement(1220, "div");
                __builder.AddAttribute(1221, "class", "text-right float-right mt-2");
                __builder.AddAttribute(1222, "style", "width: 100vw;");
                __builder.AddMarkupContent(1223, "\n                    ");
                __builder.OpenElement(1224, "div");
                __builder.AddAttribute(1225, "class", "container float-right");
                __builder.AddMarkupContent(1226, "\n                        ");
                __builder.OpenElement(1227, "div");
                __builder.AddAttribute(1228, "class", "row float-right mt-1 mr-1");
                __builder.AddAttribute(1229, "style", "min-width: 290px !important;text-align: left!important;");
                __builder.AddMarkupContent(1230, "\n\n\n\n\n                                                                                    \n\n\n");

                // Everything in this block is only for categories whose cathasJobs is false.
                // Categories where it is true get variance at 279 instead.
                if (ordercat.cathasJobs == false)
                {
                    // The quantity summary shows only outside edit mode and for items whose reOrd
                    // is not true.
                    if (quoteitemdataValue.isEdit == false && quoteitemdataValue?.reOrd != true)
                    {
                        __builder.AddContent(1231, "                                    ");
                        __builder.OpenElement(1232, "div");
                        __builder.AddAttribute(1233, "class", "mr-1  miniBoxSmall");
                        __builder.AddMarkupContent(1234, "\n");
                        // Icon choice: a UnitofMeasureID of 4 always gets the boxes icon.
                        // Otherwise the unit name is looked up in _Measures, and time units (Hour,
                        // Hours, Day, Days, Minute, Minutes) get a clock. Example: an ID whose
                        // measure is named Days shows the clock.
                        if (quoteitemdataValue.UnitofMeasureID == 4)
                        {
                            __builder.AddContent(1235, "                                            ");
                            __builder.AddMarkupContent(1236, "<span style=\"color:white !important; font-weight:500;font-size: 13px;\"><i class=\"fa fa-boxes fa mr-1\" style=\"font-size: large;\" aria-hidden=\"true\"></i></span>\n");
                        }
                        else if (_Measures.FirstOrDefault(x => x.MeasureID == quoteitemdataValue.UnitofMeasureID)?.Name == "Hour"
                                         || _Measures.FirstOrDefault(x => x.MeasureID == quoteitemdataValue.UnitofMeasureID)?.Name == "Hours"
                                             || _Measures.FirstOrDefault(x => x.MeasureID == quoteitemdataValue.UnitofMeasureID)?.Name == "Day"
                                                 || _Measures.FirstOrDefault(x => x.MeasureID == quoteitemdataValue.UnitofMeasureID)?.Name == "Days"
                                                     || _Measures.FirstOrDefault(x => x.MeasureID == quoteitemdataValue.UnitofMeasureID)?.Name == "Minute"
                                                         || _Measures.FirstOrDefault(x => x.MeasureID == quoteitemdataValue.UnitofMeasureID)?.Name == "Minutes")
                        {
                            __builder.AddContent(1237, "                                                ");
                            __builder.AddMarkupContent(1238, "<span style=\"color:white !important; font-weight:500;font-size: 13px;\"><i class=\"fa fa-clock fa mr-1\" style=\"font-size: large;\" aria-hidden=\"true\"></i></span>\n");
                        }
                        else
                        {
                            __builder.AddContent(1239, "                                                ");
                            __builder.AddMarkupContent(1240, "<span style=\"color:white !important; font-weight:500;font-size: 13px;\"><i class=\"fa fa-tally fa mr-1\" style=\"font-size: large;\" aria-hidden=\"true\"></i></span>\n");
                        }
                        __builder.AddMarkupContent(1241, "\n");
                        // Only countryID 3 applies special formatting for the lf, cf, sf and ly,
                        // cy, sy units. Every other country shows the plain rounded quantity from
                        // 873.
                        if (countryID == 3)
                        {
                            if (_Measures.FirstOrDefault(x => x.MeasureID == quoteitemdataValue.UnitofMeasureID)?.Name == "lf"
                                             || _Measures.FirstOrDefault(x => x.MeasureID == quoteitemdataValue.UnitofMeasureID)?.Name == "cf"
                                                 || _Measures.FirstOrDefault(x => x.MeasureID == quoteitemdataValue.UnitofMeasureID)?.Name == "sf")
                            {
                                __builder.AddContent(1242, "                                                ");
                                __builder.OpenElement(1243, "span");
                                __builder.AddAttribute(1244, "style", "color:white !important");
                                // The decimal quantity is multiplied by 12 and converted to double
                                // before ToFeetInches. Example: 2.5 is passed as 30.0.
                                __builder.AddContent(1245, ToFeetInches((double)(quoteitemdataValue.DisplayQuantity * 12)));
                                __builder.CloseElement();
                                __builder.AddMarkupContent(1246, "\n");
                            }
                            else if (_Measures.FirstOrDefault(x => x.MeasureID == quoteitemdataValue.UnitofMeasureID)?.Name == "ly"
                                             || _Measures.FirstOrDefault(x => x.MeasureID == quoteitemdataValue.UnitofMeasureID)?.Name == "cy"
                                                 || _Measures.FirstOrDefault(x => x.MeasureID == quoteitemdataValue.UnitofMeasureID)?.Name == "sy")
                            {
                                __builder.AddContent(1247, "                                                ");
                                __builder.OpenElement(1248, "span");
                                __builder.AddAttribute(1249, "style", "color:white !important");
                                // Multiplied by 36 before ToYards. Example: a quantity of 2 is
                                // passed as 72.0.
                                __builder.AddContent(1250, ToYards((double)(quoteitemdataValue.DisplayQuantity * 36)));
                                __builder.CloseElement();
                                __builder.AddMarkupContent(1251, "\n");
                            }
                            else
                            {
                                __builder.AddContent(1252, "                                                ");
                                __builder.OpenElement(1253, "span");
                                __builder.AddAttribute(1254, "style", "color:white !important");
                                // Rounded to three places with to-even midpoints. 1.23456 shows as
                                // 1.235, and 2.0005 shows as 2.000, because the decimal keeps its
                                // trailing zeros.
                                __builder.AddContent(1255, Math.Round(quoteitemdataValue.DisplayQuantity, 3));
                                __builder.CloseElement();
                                __builder.AddMarkupContent(1256, "\n");
                            }
                        }
                        else
                        {
                            __builder.AddContent(1257, "                                            ");
                            __builder.OpenElement(1258, "span");
                            __builder.AddAttribute(1259, "style", "color:white !important");
                            __builder.AddContent(1260, Math.Round(quoteitemdataValue.DisplayQuantity, 3));
                            __builder.CloseElement();
                            __builder.AddMarkupContent(1261, "\n");
                        }
                        __builder.AddMarkupContent(1262, "\n\n");
                        // The unit name is skipped for ID 4, which has the boxes icon, and for a
                        // null ID.
                        if (quoteitemdataValue.UnitofMeasureID != 4 && quoteitemdataValue.UnitofMeasureID != null)
                        {
                            // Only the exact singular names Hour and Day get an s, and only when
                            // the quantity is above zero. Example: 3 with Hour shows Hours, while
                            // 0 with Hour stays Hour.
                            if (_Measures.FirstOrDefault(x => x.MeasureID == quoteitemdataValue.UnitofMeasureID)?.Name == "Hour" && quoteitemdataValue.DisplayQuantity > 0)
                            {
                                __builder.AddContent(1263, "                                                    ");
                                __builder.OpenElement(1264, "span");
                                __builder.AddContent(1265, _Measures.FirstOrDefault(x => x.MeasureID == quoteitemdataValue.UnitofMeasureID)?.Name);
                                __builder.AddContent(1266, "s");
                                __builder.CloseElement();
                                __builder.AddMarkupContent(1267, "\n");
                            }
                            else if (_Measures.FirstOrDefault(x => x.MeasureID == quoteitemdataValue.UnitofMeasureID)?.Name == "Day" && quoteitemdataValue.DisplayQuantity > 0)
                            {
                                __builder.AddContent(1268, "                                                    ");
                                __builder.OpenElement(1269, "span");
                                __builder.AddContent(1270, _Measures.FirstOrDefault(x => x.MeasureID == quoteitemdataValue.UnitofMeasureID)?.Name);
                                __builder.AddContent(1271, "s");
                                __builder.CloseElement();
                                __builder.AddMarkupContent(1272, "\n");
                            }
                            else
                            {
                                // All other units print the name exactly as stored. A name already
                                // ending in s, such as Hours, is not altered, and an ID with no
                                // matching measure renders nothing here.
                                __builder.AddContent(1273, "                                                    ");
                                __builder.OpenElement(1274, "span");
                                __builder.AddContent(1275, _Measures.FirstOrDefault(x => x.MeasureID == quoteitemdataValue.UnitofMeasureID)?.Name);
                                __builder.CloseElement();
                                __builder.AddMarkupContent(1276, "\n");
                            }
                        }
                        __builder.AddMarkupContent(1277, "\n\n");
                        // Coverage is shown only when it is present and non-zero, after the boxes
                        // icon and rounded to two places.
                        if (quoteitemdataValue.CoverageQuantity != null)
                        {
                            if (quoteitemdataValue.CoverageQuantity != 0)
                            {
                                __builder.AddContent(1278, "                                            ");
                                __builder.AddMarkupContent(1279, "<span style=\"color:white !important; font-weight:500;font-size: 13px;\"><i class=\"fa fa-boxes fa ml-1\" style=\"font-size: large;\" aria-hidden=\"true\"></i></span>\n");
                                __builder.AddContent(1280, "                                            ");
                                __builder.OpenElement(1281, "span");
                                __builder.AddAttribute(1282, "style", "color:white !important");
                                __builder.AddAttribute(1283, "class", "ml-1");
                                // The explicit cast is needed because CoverageQuantity is
                                // nullable. The checks at 908 and 910 guarantee a value.
                                __builder.AddContent(1284, Math.Round((decimal)quoteitemdataValue.CoverageQuantity, 2));
                                __builder.CloseElement();
                                __builder.AddMarkupContent(1285, "\n");
                            }
                        }
                        __builder.AddMarkupContent(1286, "                                       \n                                    ");
                        __builder.CloseElement();
                        __builder.AddMarkupContent(1287, "\n");
                    }

                    // The delete button needs curSisRequest to be false and the item in edit mode.
                    if (curSisRequest == false && quoteitemdataValue.isEdit == true)
                    {
                        __builder.AddContent(1288, "                                        ");
                        __builder.OpenComponent<MatBlazor.MatThemeProvider>(1289);
                        __builder.AddAttribute(1290, "Theme", theme);
                        __builder.AddAttribute(1291, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                            __builder2.AddMarkupContent(1292, "\n                                            ");
                            __builder2.OpenComponent<MatBlazor.MatButton>(1293);
                            __builder2.AddAttribute(1294, "Class", "mr-2");
                            // deleteItem receives the item, the category's grid data and
                            // ChangeCatID, plus false as its last argument. All are read from the
                            // fields when the click fires.
                            __builder2.AddAttribute(1295, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => deleteItem(quoteitemdataValue, ordercat.QuoteItemsGridData, ordercat.ChangeCatID, false)));
                            // Suppresses the default keypress action on the button. type=button
                            // keeps the button from submitting any enclosing form.
                            Microsoft.AspNetCore.Components.Web.WebRenderTreeBuilderExtensions.AddEventPreventDefaultAttribute(__builder2, 1296, "onkeypress", true);
                            __builder2.AddAttribute(1297, "type", "button");
                            // && binds tighter than ||. Inside this block isEdit is true, so the
                            // middle term is always false. The button is disabled when the user
                            // lacks DeleteJobs or when the item is a quote request.
                            __builder2.AddAttribute(1298, "Disabled", (!permMethods.Permission.DeleteJobs || (isEditingItem == true && quoteitemdataValue.isEdit == false) || ordercat.cathasJobs == false && quoteitemdataValue.IsQuoteRequest == true));
                            __builder2.AddAttribute(1299, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                                __builder3.AddMarkupContent(1300, "<i class=\"fa fa-trash fa ml-1\" style=\"font-size: x-large; color:#e4c50d !important;\" aria-hidden=\"true\"></i>");
                            }
                            ));
                            __builder2.CloseComponent();
                            __builder2.AddMarkupContent(1301, "\n                                        ");
                        }
                        ));
                        __builder.CloseComponent();
                        __builder.AddMarkupContent(1302, "\n");
                    }
                }

                __builder.AddMarkupContent(1303, "\n");

                // Measure and info buttons require a category without jobs, edit mode, an item
                // that is not a bundle parent, and a description.
                if (ordercat.cathasJobs == false && quoteitemdataValue.isEdit == true && quoteitemdataValue.BundleParent != true)
                {
                    if (quoteitemdataValue.Description != null && quoteitemdataValue.Description != "")
                    {
                        // Both width branches render the same Measure button with the same
                        // handler. Apart from the sequence numbers they are identical, so
                        // windowWidth does not change what the user sees here.
                        if (windowWidth < 768)
                        {
                            __builder.AddContent(1304, "                                                ");
                            __builder.OpenComponent<MatBlazor.MatThemeProvider>(1305);
                            __builder.AddAttribute(1306, "Theme", theme);
                            __builder.AddAttribute(1307, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                                __builder2.AddMarkupContent(1308, "\n                                                    ");
                                __builder2.OpenComponent<MatBlazor.MatButton>(1309);
                                __builder2.AddAttribute(1310, "Class", "mr-2");
                                __builder2.AddAttribute(1311, "Raised", true);
                                // listViewTakeOffClicked receives the mouse arguments, the item
                                // and the category.
                                __builder2.AddAttribute(1312, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, args => listViewTakeOffClicked(args, quoteitemdataValue, ordercat)));
                                // The enclosing block requires isEdit, so this evaluates to false
                                // at render time.
                                __builder2.AddAttribute(1313, "Disabled", !quoteitemdataValue.isEdit);
                                Microsoft.AspNetCore.Components.Web.WebRenderTreeBuilderExtensions.AddEventPreventDefaultAttribute(__builder2, 1314, "onkeypress", true);
                                __builder2.AddAttribute(1315, "type", "button");
                                __builder2.AddAttribute(1316, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                                    __builder3.AddContent(1317, "Measure");
                                }
                                ));
                                __builder2.CloseComponent();
                                __builder2.AddMarkupContent(1318, "\n                                                ");
                            }
                            ));
                            __builder.CloseComponent();
                            __builder.AddMarkupContent(1319, "\n");
                        }
                        else
                        {
                            __builder.AddContent(1320, "                                                ");
                            __builder.OpenComponent<MatBlazor.MatThemeProvider>(1321);
                            __builder.AddAttribute(1322, "Theme", theme);
                            __builder.AddAttribute(1323, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                                __builder2.AddMarkupContent(1324, "\n                                                    ");
                                __builder2.OpenComponent<MatBlazor.MatButton>(1325);
                                __builder2.AddAttribute(1326, "Class", "mr-2");
                                __builder2.AddAttribute(1327, "Raised", true);
                                __builder2.AddAttribute(1328, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, args => listViewTakeOffClicked(args, quoteitemdataValue, ordercat)));
                                __builder2.AddAttribute(1329, "Disabled", !quoteitemdataValue.isEdit);
                                Microsoft.AspNetCore.Components.Web.WebRenderTreeBuilderExtensions.AddEventPreventDefaultAttribute(__builder2, 1330, "onkeypress", true);
                                __builder2.AddAttribute(1331, "type", "button");
                                __builder2.AddAttribute(1332, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                                    __builder3.AddContent(1333, "Measure");
                                }
                                ));
                                __builder2.CloseComponent();
                                __builder2.AddMarkupContent(1334, "\n                                                ");
                            }
                            ));
                            __builder.CloseComponent();
                            __builder.AddMarkupContent(1335, "\n");
                        }
                    }
                }

                __builder.AddMarkupContent(1336, "\n\n\n\n\n\n");

                // Same gate as the Measure button, minus the width split. Renders an info-icon
                // button calling listViewItemClicked.
                if (ordercat.cathasJobs == false && quoteitemdataValue.isEdit == true && quoteitemdataValue.BundleParent != true)
                {
                    if (quoteitemdataValue.Description != null && quoteitemdataValue.Description != "")
                    {
                        __builder.AddContent(1337, "                                            ");
                        __builder.OpenComponent<MatBlazor.MatThemeProvider>(1338);
                        __builder.AddAttribute(1339, "Theme", theme);
                        __builder.AddAttribute(1340, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                            __builder2.AddMarkupContent(1341, "\n                                                ");
                            __builder2.OpenComponent<MatBlazor.MatButton>(1342);
                            __builder2.AddAttribute(1343, "Class", "mr-2 ml-2");
                            __builder2.AddAttribute(1344, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, args => listViewItemClicked(args, quoteitemdataValue, ordercat)));
                            __builder2.AddAttribute(1345, "Disabled", !quoteitemdataValue.isEdit);
                            Microsoft.AspNetCore.Components.Web.WebRenderTreeBuilderExtensions.AddEventPreventDefaultAttribute(__builder2, 1346, "onkeypress", true);
                            __builder2.AddAttribute(1347, "type", "button");
                            __builder2.AddAttribute(1348, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                                __builder3.AddMarkupContent(1349, "<i class=\"fa fa-circle-info fa-2x\" aria-hidden=\"true\"></i>");
                            }
                            ));
                            __builder2.CloseComponent();
                            __builder2.AddMarkupContent(1350, "\n                                            ");
                        }
                        ));
                        __builder.CloseComponent();
                        __builder.AddMarkupContent(1351, "\n");
                    }
                }

                __builder.AddMarkupContent(1352, "\n\n\n\n\n");

                // Quote request status and row selection, shown only for categories without jobs
                // and items that are not bundle parents.
                if (ordercat.cathasJobs == false)
                {
                    if (quoteitemdataValue.BundleParent != true)
                    {
                        // Items linked to a quote request get a hover tooltip anchored to a QR
                        // button. Items without one get a selection checkbox, but only outside
                        // edit mode.
                        if (quoteitemdataValue.hasQR == true)
                        {
                            __builder.AddContent(1353, "                                                                                            ");
                            // Opens on hover, is not sticky and does not follow the mouse. The d
                            // suffixes make the close delay and vertical offset doubles.
                            __builder.OpenComponent<Syncfusion.Blazor.Popups.SfTooltip>(1354);
                            __builder.AddAttribute(1355, "CssClass", "e-tooltip-css");
                            __builder.AddAttribute(1356, "OpensOn", "Hover");
                            __builder.AddAttribute(1357, "MouseTrail", false);
                            __builder.AddAttribute(1358, "IsSticky", false);
                            __builder.AddAttribute(1359, "CloseDelay", 7d);
                            __builder.AddAttribute(1360, "OffsetY", -3d);
                            __builder.AddAttribute(1361, "Width", "300px");
                            __builder.AddAttribute(1362, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                                __builder2.AddMarkupContent(1363, "\n                                                                                                ");
                                __builder2.OpenComponent<Syncfusion.Blazor.Popups.TooltipTemplates>(1364);
                                __builder2.AddAttribute(1365, "Content", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                                    __builder3.AddMarkupContent(1366, "\n\n                                                                                                        ");
                                    __builder3.OpenElement(1367, "div");
                                    __builder3.AddAttribute(1368, "id", "democontent");
                                    __builder3.AddAttribute(1369, "class", "democontent");
                                    __builder3.AddMarkupContent(1370, "\n\n\n\n\n                                                                                                            ");
                                    __builder3.OpenElement(1371, "div");
                                    __builder3.AddAttribute(1372, "class", "info");
                                    __builder3.AddMarkupContent(1373, "\n");
                                    // Checks run in order. With zero submitted quotes the Open
                                    // Request button and both counts show. Otherwise an accepted
                                    // quote wins over a declined one. With neither, only the
                                    // counts show. Example: one won and one lost shows only the
                                    // accepted message.
                                    if (quoteitemdataValue.hasQRanysubmit == 0)
                                    {
                                        __builder3.AddContent(1374, "                                                                                                                    ");
                                        __builder3.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(1375);
                                        __builder3.AddAttribute(1376, "CssClass", "mb-4");
                                        // The Open Request button appears only while no quote has
                                        // been submitted. qrpopupLinkClicked gets the item's qrID
                                        // and the category.
                                        __builder3.AddAttribute(1377, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, (() => qrpopupLinkClicked(quoteitemdataValue.qrID, ordercat))));
                                        __builder3.AddAttribute(1378, "Content", "Open Request");
                                        __builder3.CloseComponent();
                                        __builder3.AddMarkupContent(1379, "\n");
                                        __builder3.AddContent(1380, "                                                                                                                    ");
                                        __builder3.OpenElement(1381, "div");
                                        __builder3.AddMarkupContent(1382, "\n\n\n                                                                                                                        ");
                                        __builder3.OpenElement(1383, "p");
                                        __builder3.AddAttribute(1384, "style", "margin-top:-11px");
                                        __builder3.AddContent(1385, "  ");
                                        // Counts are printed through ToString, so each appears as
                                        // a plain number between the fixed texts.
                                        __builder3.AddContent(1386, quoteitemdataValue.hasQRanysubmit.ToString());
                                        __builder3.AddContent(1387, "  submitted quotes");
                                        __builder3.CloseElement();
                                        __builder3.AddMarkupContent(1388, "\n\n                                                                                                                    ");
                                        __builder3.CloseElement();
                                        __builder3.AddMarkupContent(1389, "\n                                                                                                                    ");
                                        __builder3.OpenElement(1390, "div");
                                        __builder3.AddMarkupContent(1391, "\n\n\n                                                                                                                        ");
                                        __builder3.OpenElement(1392, "p");
                                        __builder3.AddAttribute(1393, "style", "margin-top:-11px");
                                        __builder3.AddContent(1394, "  ");
                                        __builder3.AddContent(1395, quoteitemdataValue.hasQRanyaccept.ToString());
                                        __builder3.AddContent(1396, "  accepted quotes");
                                        __builder3.CloseElement();
                                        __builder3.AddMarkupContent(1397, "\n\n                                                                                                                    ");
                                        __builder3.CloseElement();
                                        __builder3.AddMarkupContent(1398, "\n");
                                    }
                                    else if (quoteitemdataValue.hasQRanywon > 0)
                                    {
                                        __builder3.AddContent(1399, "                                                                                                                           ");
                                        __builder3.AddMarkupContent(1400, "<div>\n\n\n                                                                                                                            <p style='margin-top:0px'>Unable to edit as a quote has already been accepted</p>\n\n                                                                                                                        </div>\n");
                                    }
                                    else if (quoteitemdataValue.hasQRanylost > 0)
                                    {
                                        __builder3.AddContent(1401, "                                                                                                                            ");
                                        __builder3.AddMarkupContent(1402, "<div>\n\n\n                                                                                                                            <p style='margin-top:0px'>Unable to edit as a quote has already been declined</p>\n\n                                                                                                                        </div>\n");
                                    }
                                    else
                                    {
                                        __builder3.AddContent(1403, "                                                                                                                        ");
                                        __builder3.OpenElement(1404, "div");
                                        __builder3.AddMarkupContent(1405, "\n\n\n                                                                                                                            ");
                                        __builder3.OpenElement(1406, "p");
                                        __builder3.AddAttribute(1407, "style", "margin-top:0px");
                                        __builder3.AddContent(1408, "  ");
                                        __builder3.AddContent(1409, quoteitemdataValue.hasQRanysubmit.ToString());
                                        __builder3.AddContent(1410, "  submitted quotes");
                                        __builder3.CloseElement();
                                        __builder3.AddMarkupContent(1411, "\n\n                                                                                                                        ");
                                        __builder3.CloseElement();
                                        __builder3.AddMarkupContent(1412, "\n                                                                                                                        ");
                                        __builder3.OpenElement(1413, "div");
                                        __builder3.AddMarkupContent(1414, "\n\n\n                                                                                                                            ");
                                        __builder3.OpenElement(1415, "p");
                                        __builder3.AddAttribute(1416, "style", "margin-top:-11px");
                                        __builder3.AddContent(1417, "  ");
                                        __builder3.AddContent(1418, quoteitemdataValue.hasQRanyaccept.ToString());
                                        __builder3.AddContent(1419, "  accepted quotes");
                                        __builder3.CloseElement();
                                        __builder3.AddMarkupContent(1420, "\n\n                                                                                                                        ");
                                        __builder3.CloseElement();
                                        __builder3.AddMarkupContent(1421, "\n");
                                    }
                                    __builder3.AddContent(1422, "                                                                                                            ");
                                    __builder3.CloseElement();
                                    __builder3.AddMarkupContent(1423, "\n                                                                                                        ");
                                    __builder3.CloseElement();
                                    __builder3.AddMarkupContent(1424, "\n\n\n                                                                                                    ");
                                }
                                ));
                                __builder2.CloseComponent();
                                __builder2.AddMarkupContent(1425, "\n\n\n                                                                                                ");
                                // The tooltip's target is this button showing "QR: " and the id.
                                // It has no click handler; it exists to be hovered.
                                __builder2.OpenComponent<MatBlazor.MatThemeProvider>(1426);
                                __builder2.AddAttribute(1427, "Theme", theme);
                                __builder2.AddAttribute(1428, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                                    __builder3.AddMarkupContent(1429, "\n                                                                                                    ");
                                    __builder3.OpenComponent<MatBlazor.MatButton>(1430);
                                    Microsoft.AspNetCore.Components.Web.WebRenderTreeBuilderExtensions.AddEventPreventDefaultAttribute(__builder3, 1431, "onkeypress", true);
                                    __builder3.AddAttribute(1432, "type", "button");
                                    __builder3.AddAttribute(1433, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                                        __builder4.AddContent(1434, "QR: ");
                                        __builder4.AddContent(1435, quoteitemdataValue.qrID.ToString());
                                    }
                                    ));
                                    __builder3.CloseComponent();
                                    __builder3.AddMarkupContent(1436, "\n                                                                                                ");
                                }
                                ));
                                __builder2.CloseComponent();
                                __builder2.AddMarkupContent(1437, "\n\n                                                                                            ");
                            }
                            ));
                            __builder.CloseComponent();
                            __builder.AddMarkupContent(1438, "\n");
                        }
                        else if (quoteitemdataValue.isEdit == false)
                        {
                            if (quoteitemdataValue.Description != null && quoteitemdataValue.Description != "")
                            {
                                __builder.AddContent(1439, "                                                                                                        ");
                                __builder.OpenElement(1440, "div");
                                // Stopping click propagation here keeps a tick on the checkbox
                                // from also firing the row's listViewItemEditClickedMain at 54.
                                Microsoft.AspNetCore.Components.Web.WebRenderTreeBuilderExtensions.AddEventStopPropagationAttribute(__builder, 1441, "onclick", true);
                                __builder.AddMarkupContent(1442, "\n                                                ");
                                __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfCheckBox<System.Boolean>>(1443);
                                __builder.AddAttribute(1444, "LabelPosition", Syncfusion.Blazor.Buttons.LabelPosition.After);
                                Microsoft.AspNetCore.Components.Web.WebRenderTreeBuilderExtensions.AddEventStopPropagationAttribute(__builder, 1445, "onclick", true);
                                Microsoft.AspNetCore.Components.Web.WebRenderTreeBuilderExtensions.AddEventPreventDefaultAttribute(__builder, 1446, "onkeypress", true);
                                // This branch is reached only when hasQR is not true, so a true
                                // value never disables the box here.
                                __builder.AddAttribute(1447, "Disabled", quoteitemdataValue.hasQR);
                                // changeCB is called through ValueChange, while CheckedChanged
                                // separately writes the new state into isSelected. Both hang off
                                // the same box.
                                __builder.AddAttribute(1448, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Boolean>>(this, changeCB));
                                __builder.AddAttribute(1449, "CssClass", "pl-1 ml-1 mr-1 mt-2");
                                __builder.AddAttribute(1450, "Checked", quoteitemdataValue.isSelected);
                                __builder.AddAttribute(1451, "CheckedChanged", EventCallback.Factory.Create<System.Boolean>(this, RuntimeHelpers.CreateInferredEventCallback(this, __value => quoteitemdataValue.isSelected = __value, quoteitemdataValue.isSelected)));
                                __builder.AddAttribute(1452, "CheckedExpression", (Expression<Func<System.Boolean>>)(() => quoteitemdataValue.isSelected));
                                __builder.CloseComponent();
                                __builder.AddMarkupContent(1453, "\n                                                                                                  ");
                                __builder.CloseElement();
                                __builder.AddMarkupContent(1454, "\n");
                            }
                        }
                    }
                }

                __builder.AddMarkupContent(1455, "\n                                                                                   \n\n                                                                                     \n");

                // Bundle parents in edit mode get an Edit Items button plus the close button.
                // Other items get only the close button at 1261, so at most one of the two blocks
                // renders per row.
                if (ordercat.cathasJobs == false && quoteitemdataValue.BundleParent == true && quoteitemdataValue.isEdit == true)
                {
                    __builder.AddContent(1456, "                                                                                          ");
                    __builder.OpenElement(1457, "div");
                    // Prevents a click on Edit Items from bubbling to the row's own click handler.
                    Microsoft.AspNetCore.Components.Web.WebRenderTreeBuilderExtensions.AddEventStopPropagationAttribute(__builder, 1458, "onclick", true);
                    __builder.AddMarkupContent(1459, "\n                                                                                             \n                                                                                                 ");
                    __builder.OpenComponent<MatBlazor.MatThemeProvider>(1460);
                    __builder.AddAttribute(1461, "Theme", theme);
                    __builder.AddAttribute(1462, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                        __builder2.AddMarkupContent(1463, "\n                                            ");
                        __builder2.OpenComponent<MatBlazor.MatButton>(1464);
                        __builder2.AddAttribute(1465, "Dense", false);
                        __builder2.AddAttribute(1466, "Raised", true);
                        // listViewBundleItemClicked receives the bundle item and the category.
                        __builder2.AddAttribute(1467, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => listViewBundleItemClicked(quoteitemdataValue, ordercat)));
                        __builder2.AddAttribute(1468, "Class", "mr-2 mb-1 ");
                        // Like the delete button, Edit Items is gated on DeleteJobs, not EditJobs.
                        // In edit mode it is disabled only without that permission or for a quote
                        // request.
                        __builder2.AddAttribute(1469, "Disabled", (!permMethods.Permission.DeleteJobs || (isEditingItem == true && quoteitemdataValue.isEdit == false) || ordercat.cathasJobs == false && quoteitemdataValue.IsQuoteRequest == true));
                        Microsoft.AspNetCore.Components.Web.WebRenderTreeBuilderExtensions.AddEventPreventDefaultAttribute(__builder2, 1470, "onkeypress", true);
                        __builder2.AddAttribute(1471, "type", "button");
                        __builder2.AddAttribute(1472, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                            __builder3.AddContent(1473, "Edit Items");
                        }
                        ));
                        __builder2.CloseComponent();
                        __builder2.AddMarkupContent(1474, "\n                                                                                            ");
                    }
                    ));
                    __builder.CloseComponent();
                    __builder.AddMarkupContent(1475, "\n                                                                                            ");
                    __builder.CloseElement();
                    __builder.AddMarkupContent(1476, "\n");
                    __builder.AddContent(1477, "                                                                                                  ");
                    __builder.OpenComponent<MatBlazor.MatThemeProvider>(1478);
                    __builder.AddAttribute(1479, "Theme", theme);
                    __builder.AddAttribute(1480, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                        __builder2.AddMarkupContent(1481, "\n                                                                                                ");
                        __builder2.OpenComponent<MatBlazor.MatButton>(1482);
                        // Both close buttons use the ID CloseItem. The BundleParent test picks one
                        // per row, but several rows can each render it.
                        __builder2.AddAttribute(1483, "ID", "CloseItem");
                        __builder2.AddAttribute(1484, "Raised", false);
                        __builder2.AddAttribute(1485, "Dense", true);
                        __builder2.AddAttribute(1486, "Outlined", true);
                        // The handler runs on mouseup. The click that follows has its propagation
                        // stopped, so the row's click handler at 54 does not run a second action.
                        __builder2.AddAttribute(1487, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(this, args => listViewItemEditClicked(args, quoteitemdataValue, ordercat)));
                        Microsoft.AspNetCore.Components.Web.WebRenderTreeBuilderExtensions.AddEventStopPropagationAttribute(__builder2, 1488, "onclick", true);
                        Microsoft.AspNetCore.Components.Web.WebRenderTreeBuilderExtensions.AddEventPreventDefaultAttribute(__builder2, 1489, "onkeypress", true);
                        __builder2.AddAttribute(1490, "type", "button");
                        // Gated on EditJobs. With isEdit true here, the button is disabled only
                        // without EditJobs or when IsQuoteRequest is true. Its label is whatever
                        // editState currently holds.
                        __builder2.AddAttribute(1491, "Disabled", (!permMethods.Permission.EditJobs || (isEditingItem == true && quoteitemdataValue.isEdit == false) || ordercat.cathasJobs == false && quoteitemdataValue.IsQuoteRequest == true));
                        __builder2.AddAttribute(1492, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                            __builder3.AddContent(1493, quoteitemdataValue.editState);
                        }
                        ));
                        __builder2.CloseComponent();
                        __builder2.AddMarkupContent(1494, "\n                                                                                                ");
                    }
                    ));
                    __builder.CloseComponent();
                    __builder.AddMarkupContent(1495, "\n");
                }

                __builder.AddMarkupContent(1496, "\n");

                // Non-bundle items in edit mode get the same close button as bundle parents, with
                // the same handler, permission test and label source.
                if (ordercat.cathasJobs == false && quoteitemdataValue.isEdit == true && quoteitemdataValue.BundleParent != true)
                {
                    __builder.AddContent(1497, "                                        ");
                    __builder.OpenComponent<MatBlazor.MatThemeProvider>(1498);
                    __builder.AddAttribute(1499, "Theme", theme);
                    __builder.AddAttribute(1500, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                        __builder2.AddMarkupContent(1501, "\n                                            ");
                        __builder2.OpenComponent<MatBlazor.MatButton>(1502);
                        __builder2.AddAttribute(1503, "ID", "CloseItem");
                        __builder2.AddAttribute(1504, "Raised", false);
                        __builder2.AddAttribute(1505, "Dense", true);
                        __builder2.AddAttribute(1506, "Outlined", true);
                        __builder2.AddAttribute(1507, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(this, args => listViewItemEditClicked(args, quoteitemdataValue, ordercat)));
                        Microsoft.AspNetCore.Components.Web.WebRenderTreeBuilderExtensions.AddEventStopPropagationAttribute(__builder2, 1508, "onclick", true);
                        Microsoft.AspNetCore.Components.Web.WebRenderTreeBuilderExtensions.AddEventPreventDefaultAttribute(__builder2, 1509, "onkeypress", true);
                        __builder2.AddAttribute(1510, "type", "button");
                        __builder2.AddAttribute(1511, "Disabled", (!permMethods.Permission.EditJobs || (isEditingItem == true && quoteitemdataValue.isEdit == false) || ordercat.cathasJobs == false && quoteitemdataValue.IsQuoteRequest == true));
                        __builder2.AddAttribute(1512, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                            __builder3.AddContent(1513, quoteitemdataValue.editState);
                        }
                        ));
                        __builder2.CloseComponent();
                        __builder2.AddMarkupContent(1514, "\n                                        ");
                    }
                    ));
                    __builder.CloseComponent();
                    __builder.AddMarkupContent(1515, "\n");
                }

                __builder.AddMarkupContent(1516, "\n\n                                                                                \n\n                                                                    \n\n                                                                                    ");
                // Closes the three containers from 793, 797 and 800, then at 1297 the row div from
                // 103.
                __builder.CloseElement();
                __builder.AddMarkupContent(1517, "\n                                                                            ");
                __builder.CloseElement();
                __builder.AddMarkupContent(1518, "\n                                                                        ");
                __builder.CloseElement();
                __builder.AddMarkupContent(1519, "\n\n                                                                    ");
                __builder.CloseElement();
                __builder.AddMarkupContent(1520, "\n");

                // Bundle parents get an extra empty row container below the boxes, holding no
                // controls.
                if (quoteitemdataValue.BundleParent == true)
                {
                    __builder.AddContent(1521, "                                                                    ");
                    __builder.OpenElement(1522, "div");
                    __builder.AddAttribute(1523, "class", "row mt-1 ml-1");
                    __builder.AddMarkupContent(1524, "\n\n\n\n\n                                                                        ");
                    __builder.OpenElement(1525, "div");
                    __builder.AddMarkupContent(1526, "\n                                                                            ");
                    __builder.OpenElement(1527, "div");
                    __builder.AddAttribute(1528, "class", "row");
                    __builder.AddMarkupContent(1529, "\n\n");
                    __builder.AddContent(1530, "                                                                            ");
                    __builder.CloseElement();
                    __builder.AddMarkupContent(1531, "\n                                                                        ");
                    __builder.CloseElement();
                    __builder.AddMarkupContent(1532, "\n\n                                                                    ");
                    __builder.CloseElement();
                    __builder.AddMarkupContent(1533, "\n");
                }
            }
            else
            {
                // The else branch is reached only when TraceParent is true, so this test always
                // passes. Trace parents get a header row with, at most, a delete button.
                if (quoteitemdataValue.TraceParent == true)
                {
                    __builder.AddContent(1534, "                                                                    ");
                    __builder.OpenElement(1535, "div");
                    __builder.AddAttribute(1536, "class", "row mt-1 ml-1");
                    __builder.AddMarkupContent(1537, "\n\n\n\n                                                                        ");
                    __builder.OpenElement(1538, "div");
                    __builder.AddMarkupContent(1539, "\n                                                                            ");
                    __builder.OpenElement(1540, "div");
                    __builder.AddAttribute(1541, "class", "row");
                    __builder.AddMarkupContent(1542, "\n\n");
                    // The trace-parent delete button needs a category without jobs and
                    // curSisRequest false. Unlike the normal delete at 928, it does not require
                    // edit mode.
                    if (ordercat.cathasJobs == false)
                    {
                        __builder.AddContent(1543, "                                                                                    ");
                        __builder.OpenElement(1544, "div");
                        __builder.AddAttribute(1545, "class", "ml-2 mt-3");
                        __builder.AddMarkupContent(1546, "\n");
                        if (curSisRequest == false)
                        {
                            __builder.AddContent(1547, "                                        ");
                            __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(1548);
                            // Same deleteItem call and arguments as the normal delete button at
                            // 937.
                            __builder.AddAttribute(1549, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => deleteItem(quoteitemdataValue, ordercat.QuoteItemsGridData, ordercat.ChangeCatID, false)));
                            Microsoft.AspNetCore.Components.Web.WebRenderTreeBuilderExtensions.AddEventPreventDefaultAttribute(__builder, 1550, "onkeypress", true);
                            __builder.AddAttribute(1551, "type", "button");
                            // cathasJobs is false here, so the button is disabled when DeleteJobs
                            // is missing, when another item is being edited and this one is not,
                            // or when the item is a quote request.
                            __builder.AddAttribute(1552, "Disabled", (!permMethods.Permission.DeleteJobs || (isEditingItem == true && quoteitemdataValue.isEdit == false) || ordercat.cathasJobs == false && quoteitemdataValue.IsQuoteRequest == true));
                            // A Syncfusion button with a trash icon and the e-danger class, in
                            // place of the MatBlazor icon button used for other items.
                            __builder.AddAttribute(1553, "IconCss", "fas fa-trash fa-2x");
                            __builder.AddAttribute(1554, "CssClass", "e-danger");
                            __builder.CloseComponent();
                            __builder.AddMarkupContent(1555, "\n");
                        }
                        __builder.AddMarkupContent(1556, "                                                                                        \n                                                                                    ");
                        __builder.CloseElement();
                        __builder.AddMarkupContent(1557, "\n");
                    }
                    __builder.AddContent(1558, "                                                                            ");
                    __builder.CloseElement();
                    __builder.AddMarkupContent(1559, "\n                                                                        ");
                    __builder.CloseElement();
                    __builder.AddMarkupContent(1560, "\n\n\n                                                                    ");
                    __builder.CloseElement();
                    __builder.AddMarkupContent(1561, "\n");
                }
            }

            __builder.AddMarkupContent(1562, "\n\n                                                                              ");
            // Closes the content span from 59 and then the outer clickable row div from 53.
            __builder.CloseElement();
            __builder.AddMarkupContent(1563, "\n                                                                              ");
            __builder.CloseElement();
            __builder.AddMarkupContent(1564, "\n");
            // The style element is emitted inside every row, and its rules apply to the whole
            // document while present. It hides overflow on html, body and #container and defines
            // the spinner overlay background. It also sets fixed widths for the step buttons and
            // the quantity summary, and resizes miniBox and miniTotalBox at the 549, 900 and 1090
            // pixel breakpoints. miniBoxmob is defined only inside the narrowest breakpoint, so
            // above 549 pixels this block gives it no rules.
            __builder.AddMarkupContent(1565, "<style>\n    html,\n    body,\n    #container {\n        overflow: hidden;\n    }\n\n\n    .overlaybgCE {\n        background-color: #42424255 !important;\n        height: 100%;\n        position: fixed;\n        top: 0;\n    }\n\n\n     .e-listview.e-list-template .e-list-wrapper.e-list-multi-line .e-list-item-header {\n        color: #cac3c3;\n    }\n\n\n    .e-listview.e-list-template .e-list-wrapper.e-list-multi-line .e-list-content {\n        color: rgb(223 223 223 / 54%);\n    }\n\n    .boxTLeft {\n        text-align: left !important;\n    }\n\n\n    .mdc-button {\n        min-width: 30px !important;\n    }\n\n    .CLRBut {\n        height: 36px;\n        padding-top: 0px;\n        /* width: 50px; */\n        margin-top: 0px;\n        font-size: small;\n        padding-left: 0px !important;\n        width: 25px;\n    }\n\n    .CLRButl {\n        height: 36px;\n        padding-top: 0px;\n        /* width: 50px; */\n        margin-top: 0px;\n        font-size: small;\n        padding-left: 0px !important;\n        width: 35px;\n    }\n   \n       .democontentwarnItem {\n        display: flex;\n        align-items: center;\n        justify-content: center;\n        height: 100%;\n    }\n\n       .e-tooltip-css-highZZItem {\n       /* filter: drop-shadow(2px 5px 5px rgba(0, 0, 0, 0.25));*/\n        border: none !important;\n        background-color: #03a9f48a !important;\n        opacity: 1 !important;\n        z-index: 1801 !important;\n        }\n\n        .infowarnItem {\n        padding-left: 5px;\n        padding-right: 5px;\n    }\n\n     .butItem {\n        font-size: x-small !important;\n    }\n\n      .miniBoxSmall {\n            background: #163A50;\n            padding: 10px;\n        min-width: 240px;\n        max-width: 240px;\n            border-radius: 5px;\n        text-align: right;\n         }\n\n\n     @media only screen and (min-width: 1091px) {\n\n         .miniBox {\n        background:#163A50; padding:10px;min-width: 170px;max-width: 170px;border-radius: 5px;\n         }\n\n          .miniTotalBox {\n        background:#0A324B; padding:10px;min-width: 180px;max-width: 180px;border-radius: 5px;\n          }\n        \n\n    \n        }\n\n\n    @media only screen and (max-width: 1090px) and (min-width: 901px) {\n             \n            .miniBox {\n            background: #163A50;\n            padding: 10px;\n            min-width: 120px;\n            max-width: 150px;\n            border-radius: 5px;\n    }\n\n        .miniTotalBox {\n        background:#0A324B; padding:10px;min-width: 140px;max-width: 140px;border-radius: 5px;\n    }\n            \n        }\n\n\n\n\n    @media only screen and (max-width: 900px) and (min-width: 550px) {\n\n         .miniBox {\n            background: #163A50;\n            padding: 10px;\n            min-width: 130px;\n            max-width: 130px;\n            border-radius: 5px;\n         }\n\n          .miniTotalBox {\n            background: #0A324B;\n            padding: 10px;\n            min-width: 96px;\n            max-width: 130px;\n            border-radius: 5px;\n          }\n        \n\n    \n        }\n\n\n\n           @media only screen and (max-width: 549px) {\n             \n            .miniBox {\n            background: #163A50;\n            padding: 5px;\n            min-width: 74px;\n            max-width: 106px;\n            border-radius: 5px;\n    }\n\n        .miniBoxmob {\n            background: #163A50;\n            padding: 5px;\n            min-width: 74px;\n            max-width: 100%;\n            border-radius: 5px;\n        }\n\n        .miniTotalBox {\n            background: #0A324B;\n            padding: 5px;\n            min-width: 96px;\n            max-width: 106px;\n            border-radius: 5px;\n    }\n            \n        }\n\n   \n\n\n</style>");
        }
    }
}
