/*
 * Builds the render tree for one line item of an estimate directly with RenderTreeBuilder calls
 * instead of markup. BuildRenderTree draws an alert dialog and an overlay spinner, then a row
 * whose header comes from RenderLineHeader under three named cascading values. After the header
 * come quantity, price, variance, cost, markup and total boxes, allowance checkboxes and action
 * buttons, chosen by the item's flags, its category and the user's permissions. Small private
 * helpers emit the repeated pieces, each claiming a fixed block of sequence numbers counted from
 * the start value it is given. All parts read the same state, chiefly quoteitemdataValue and
 * ordercat, and input callbacks write straight back into quoteitemdataValue.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Newtonsoft.Json;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Lists;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.Navigations;
using System.Text.Json;
using Syncfusion.Blazor.RichTextEditor;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Buttons;
using MatBlazor;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using System.Globalization;
using Syncfusion.XlsIO;
using SixLabors.ImageSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsAuthCore;
using ComponentChangeEventArgs = Microsoft.AspNetCore.Components.ChangeEventArgs;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    using RenameField = mibetix.shared.ModelsCore.RenameField;
    [Route("/GenericControls/PartEdit")]
    public partial class PartEdit : ComponentBase, IAsyncDisposable, IDisposable
    {
        /// <summary>
        /// One shared no-op fragment serves the guides that have no child content, so no new
        /// delegate is made on each render.
        /// </summary>
        private static readonly RenderFragment EmptyContent = _ => { };

        /// <summary>
        /// Runs on every render of the component. Each frame gets a constant sequence number, and
        /// frames in different branches use different numbers. When a flag such as isEdit flips
        /// between renders, the diff therefore sees the old inputs leave and the new ones arrive,
        /// instead of patching one into the other. Numbers only have to rise within one builder, so
        /// fragments passed as child content, such as the spinner's 10 to 12, do not clash with the
        /// outer 14 onwards.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The markup inputs use this floor instead of zero, so a negative markup, where the
            // price is below cost, can be entered.
            const decimal minimumMarkup = -100000000m;

            // diagClosedAlert receives the dialog's result when it closes. The reference is kept
            // in bunDescAlert.
            builder.OpenComponent<AlertDialog>(0);
            // The callback is a plain Action<bool>, not an EventCallback, so invoking it does not
            // on its own make this component render again.
            builder.AddAttribute(1, "dialogClosed", new Action<bool>(diagClosedAlert));
            // The capture runs once the AlertDialog instance exists, after this method returns.
            // bunDescAlert is therefore still unset while the first render is being built and is
            // only usable from later events or after-render code.
            builder.AddComponentReferenceCapture(2, value => bunDescAlert = (AlertDialog)value);
            builder.CloseComponent();

            // The overlay spinner is drawn above the page through its high ZIndex and the fixed
            // overlaybgPE style. SpinnerObj controls it.
            builder.OpenComponent<SfSpinner>(4);
            builder.AddAttribute(5, "ZIndex", "100001");
            builder.AddAttribute(6, "Size", "80");
            builder.AddAttribute(7, "CssClass", "e-spin-overlay overlaybgPE");
            // The spinner's child content replaces its default look. SpinnerTemplates takes a
            // Template fragment, and that fragment draws a CubeLoader component with no
            // parameters.
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(spinnerBuilder =>
            {
                spinnerBuilder.OpenComponent<SpinnerTemplates>(10);
                spinnerBuilder.AddAttribute(11, "Template", (RenderFragment)(templateBuilder =>
                {
                    templateBuilder.OpenComponent<CubeLoader>(12);
                    templateBuilder.CloseComponent();
                }));
                spinnerBuilder.CloseComponent();
            }));
            // SpinnerObj is captured the same way as bunDescAlert and holds nothing until the
            // first render has completed.
            builder.AddComponentReferenceCapture(14, value => SpinnerObj = (SfSpinner)value);
            builder.CloseComponent();

            builder.OpenElement(16, "div");
            // Clicks on the whole row go here. Inner inputs and buttons stop propagation so that
            // their own clicks do not also trigger this handler.
            builder.AddAttribute(17, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, args => listViewItemEditClickedMain(args, quoteitemdataValue, ordercat)));
            // uniqueID becomes the row's DOM id. If two rows on one page shared it, a lookup by id
            // would find only the first of them.
            builder.AddAttribute(18, "id", uniqueID);
            // The class string ends in whatever oddEven() returns plus a trailing space. For
            // example, if oddEven() returned "odd", the class would be "e-list-wrapper-part
            // e-list-multi-line odd ".
            builder.AddAttribute(19, "class", "e-list-wrapper-part e-list-multi-line " + oddEven() + " ");
            // The header span holds only a line break. It keeps the list-template header slot that
            // the e-list-item-header rule in PartEditStyles colours.
            builder.AddMarkupContent(21, "<span class=\"e-list-item-header\">\r\n</span>");

            // This span stays open until the end of BuildRenderTree and holds both the header row
            // and every control row below.
            builder.OpenElement(22, "span");
            // An item counts as top level unless it sits inside a bundle or trace group without
            // being that group's parent. Child rows get the ml-3 indent. For example, BundleGroup
            // set with BundleParent false gives an indented row.
            bool isTopLevel = (quoteitemdataValue.BundleParent == true || !quoteitemdataValue.BundleGroup.HasValue)
                && (quoteitemdataValue.TraceParent == true || !quoteitemdataValue.TraceGroup.HasValue);
            builder.AddAttribute(23, "class", isTopLevel ? "e-list-content" : "e-list-content ml-3 ");

            builder.OpenElement(25, "div");
            builder.AddAttribute(26, "class", "row  ml-1");
            // Cascades entityType, renameFields and regionalVocab to RenderLineHeader's content by name.
            // Receivers must use these exact names.
            builder.OpenComponent<CascadingValue<System.Type>>(28);
            // The cascaded entityType is the System.Type object itself, not an item instance.
            builder.AddAttribute(29, "Value", typeof(QuickEstimateItemSelection));
            builder.AddAttribute(30, "Name", "entityType");
            builder.AddAttribute(31, "ChildContent", (RenderFragment)(entityBuilder =>
            {
                entityBuilder.OpenComponent<CascadingValue<List<RenameField>>>(33);
                // renameFields and regionalVocab are passed by reference, so a receiver that
                // changes a list changes this component's list as well. Because List is a mutable
                // type, Blazor's change detection treats it as possibly changed, and subscribers
                // are told to render again each time this component renders.
                entityBuilder.AddAttribute(34, "Value", renameFields);
                entityBuilder.AddAttribute(35, "Name", "renameFields");
                entityBuilder.AddAttribute(36, "ChildContent", (RenderFragment)(renameBuilder =>
                {
                    renameBuilder.OpenComponent<CascadingValue<List<RegionalVocab>>>(38);
                    renameBuilder.AddAttribute(39, "Value", regionalVocab);
                    renameBuilder.AddAttribute(40, "Name", "regionalVocab");
                    // RenderLineHeader is turned into a RenderFragment from a method group, so it
                    // takes one RenderTreeBuilder and returns nothing. It sits innermost so that
                    // all three cascading values reach it.
                    renameBuilder.AddAttribute(41, "ChildContent", new RenderFragment(RenderLineHeader));
                    renameBuilder.CloseComponent();
                }));
                entityBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            // This closes the div opened with sequence 25. The span opened with sequence 22 stays
            // open, so every control row below renders inside it.
            builder.CloseElement();

            // Trace parents render only the header content. All quantity, price, cost and action
            // controls below are skipped for them.
            if (quoteitemdataValue.TraceParent != true)
            {
                // This div wraps every control row for items that are not trace parents. It is the
                // last of the four elements closed together after the action buttons.
                builder.OpenElement(1553, "div");
                // reOrd items drop the bottom margin. The ?. here has no effect, because
                // quoteitemdataValue was already dereferenced above.
                builder.AddAttribute(1554, "class", quoteitemdataValue?.reOrd != true ? "row ml-1 mb-3" : "row ml-1");
                // This inner div holds the numeric boxes and the total box. It is closed once the
                // total box is done, before the allowance checkboxes start.
                builder.OpenElement(1556, "div");
                builder.AddAttribute(1557, "class", "row col-md text-right pr-0");

                // Quantity is editable only for items outside any trace group, in edit mode, and
                // with a description.
                if (!quoteitemdataValue.TraceGroup.HasValue && quoteitemdataValue.isEdit && HasItemDescription())
                {
                    // Both branches edit the same DisplayQuantity. The mobile one adds inputmode,
                    // hides the spin button, adds two step rows and captures nqunbut, while the
                    // desktop one keeps the spin button and captures nothing.
                    if (IsMobilePlatform())
                    {
                        // The guide and its target are emitted in the same render batch, so the
                        // div with id quanTB is on the page by the time that render completes.
                        AddGuide(builder, 1560, "#quanTB", "4", EmptyContent, guide => guideNot4 = guide);
                        builder.OpenElement(1572, "div");
                        builder.AddAttribute(1573, "class", "col  mr-1  miniBoxmob");
                        builder.AddAttribute(1574, "id", "quanTB");
                        builder.OpenComponent<SfNumericTextBox<decimal>>(1576);
                        builder.AddAttribute(1577, "HtmlAttributes", NumericInputAttributes());
                        // Min zero sets the lowest value the box accepts. Decimals 3 matches the
                        // three-place rounding used when the quantity is shown read-only outside
                        // edit mode.
                        builder.AddAttribute(1578, "Min", decimal.Zero);
                        builder.AddAttribute(1579, "Decimals", (int?)3);
                        builder.AddAttribute(1580, "CssClass", "boxTLeft");
                        builder.AddAttribute(1581, "ShowSpinButton", false);
                        builder.AddAttribute(1582, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
                        // The enclosing condition already requires isEdit, so Enabled is always
                        // true for this box. The same holds for every input drawn in the edit-mode
                        // branches below.
                        builder.AddAttribute(1583, "Enabled", quoteitemdataValue.isEdit);
                        // Stops the click from reaching the outer row div. Otherwise the row's
                        // onclick would fire listViewItemEditClickedMain on every click into this
                        // input.
                        builder.AddEventStopPropagationAttribute(1584, "onclick", true);
                        builder.AddEventPreventDefaultAttribute(1585, "onkeypress", true);
                        builder.AddAttribute(1586, "Placeholder", "Quantity");
                        // Value, ValueChanged and ValueExpression together form the three-part
                        // binding that @bind-Value would generate. The box shows DisplayQuantity,
                        // and the callback writes the edited number back to the same property.
                        builder.AddAttribute(1587, "Value", quoteitemdataValue.DisplayQuantity);
                        // The mobile quantity box has no spin button. The step rows after it
                        // change DisplayQuantity through the up and down handlers.
                        builder.AddAttribute(1588, "ValueChanged", EventCallback.Factory.Create<decimal>(this, value => quoteitemdataValue.DisplayQuantity = value));
                        // ValueExpression names the model property the input edits, so an
                        // enclosing EditContext can route validation messages to it. It neither
                        // reads nor writes the value itself.
                        builder.AddAttribute(1589, "ValueExpression", (Expression<Func<decimal>>)(() => quoteitemdataValue.DisplayQuantity));
                        // nqunbut is set only when the mobile branch renders. Blazor does not
                        // clear a captured reference, so otherwise the field keeps whatever it
                        // last held.
                        builder.AddComponentReferenceCapture(1590, value => nqunbut = (SfNumericTextBox<decimal>)value);
                        builder.CloseComponent();
                        // The up row claims 1592 to 1606, with its buttons starting at 1595 and
                        // 1601. The down row then starts at 1611, clear of that block.
                        AddStepRow(builder, 1592, "e-success e-flat CLRBut", "<i class=\"fa-solid fa-angle-up\"></i>", "<i class=\"fa-regular fa-angles-up\"></i>",
                            args => up1Quan(args), args => up10Quan(args));
                        AddStepRow(builder, 1611, "e-warning e-flat CLRBut", "<i class=\"fa-solid fa-angle-down\"></i>", "<i class=\"fa-regular fa-angles-down\"></i>",
                            args => down1Quan(args), args => down10Quan(args));
                        // This closes the quanTB div, so both step rows sit inside it, under the
                        // input.
                        builder.CloseElement();
                    }
                    else
                    {
                        AddGuide(builder, 1632, "#quanTB", "4", EmptyContent, guide => guideNot4 = guide);
                        // The desktop wrapper uses miniBox, whose width PartEditStyles sets for
                        // each screen-width band. miniBoxmob only has a rule below 550 pixels.
                        builder.OpenElement(1644, "div");
                        builder.AddAttribute(1645, "class", "mr-1  miniBox");
                        builder.AddAttribute(1646, "id", "quanTB");
                        builder.OpenComponent<SfNumericTextBox<decimal>>(1648);
                        builder.AddAttribute(1649, "Min", decimal.Zero);
                        builder.AddAttribute(1650, "Decimals", (int?)3);
                        builder.AddAttribute(1651, "CssClass", "boxTLeft");
                        // With the spin button shown, the desktop box steps the value with its own
                        // arrows instead of the mobile step rows.
                        builder.AddAttribute(1652, "ShowSpinButton", true);
                        builder.AddAttribute(1653, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
                        builder.AddAttribute(1654, "Enabled", quoteitemdataValue.isEdit);
                        builder.AddAttribute(1655, "Placeholder", "Quantity");
                        builder.AddEventStopPropagationAttribute(1656, "onclick", true);
                        builder.AddEventPreventDefaultAttribute(1657, "onkeypress", true);
                        builder.AddAttribute(1658, "Value", quoteitemdataValue.DisplayQuantity);
                        builder.AddAttribute(1659, "ValueChanged", EventCallback.Factory.Create<decimal>(this, value => quoteitemdataValue.DisplayQuantity = value));
                        builder.AddAttribute(1660, "ValueExpression", (Expression<Func<decimal>>)(() => quoteitemdataValue.DisplayQuantity));
                        builder.CloseComponent();
                        builder.CloseElement();
                    }
                }

                // Price cannot be edited on bundle parents. The guide with id 6 wraps the price
                // box, so the guide appears only when the box does.
                if (permMethods.GetEstimatePriceV() && quoteitemdataValue.isEdit && quoteitemdataValue.BundleParent != true && HasItemDescription())
                {
                    if (IsMobilePlatform())
                    {
                        // The price box is passed in as the guide's ChildContent, so it reaches
                        // the page only through that component's rendering of ChildContent. The
                        // guide instance goes to guideNot6.
                        AddGuide(builder, 1665, "#priceTB", "6", priceBuilder =>
                        {
                            priceBuilder.OpenElement(1674, "div");
                            priceBuilder.AddAttribute(1675, "class", "col  mr-1  miniBoxmob");
                            priceBuilder.AddAttribute(1676, "title", "This is the price you will sell the item for");
                            priceBuilder.AddAttribute(1677, "id", "priceTB");
                            priceBuilder.OpenComponent<SfNumericTextBox<decimal?>>(1679);
                            priceBuilder.AddAttribute(1680, "HtmlAttributes", NumericInputAttributes());
                            priceBuilder.AddAttribute(1681, "CssClass", "boxTLeft");
                            // Min is given as decimal? to match the nullable value type of this
                            // box, and it keeps the price from going below zero.
                            priceBuilder.AddAttribute(1682, "Min", (decimal?)decimal.Zero);
                            priceBuilder.AddAttribute(1683, "Decimals", (int?)2);
                            // "c2" formats as currency with two decimals in the current culture,
                            // matching Decimals 2. For example, 12.5 shows as $12.50 under an
                            // en-US culture.
                            priceBuilder.AddAttribute(1684, "Format", "c2");
                            priceBuilder.AddAttribute(1685, "Placeholder", "Price");
                            priceBuilder.AddAttribute(1686, "Enabled", quoteitemdataValue.isEdit);
                            // onPriceKey is called with the item itself, and the change arguments
                            // are ignored. Because the receiver is this, the component renders
                            // again after onPriceKey returns.
                            priceBuilder.AddAttribute(1687, "onchange", EventCallback.Factory.Create<ComponentChangeEventArgs>(this, () => onPriceKey(quoteitemdataValue)));
                            priceBuilder.AddAttribute(1688, "ShowSpinButton", false);
                            priceBuilder.AddAttribute(1689, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
                            priceBuilder.AddAttribute(1690, "Value", quoteitemdataValue.Price);
                            // ValueChanged stores the edited price, and the box is typed decimal?,
                            // so a cleared box can store null.
                            priceBuilder.AddAttribute(1691, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, value => quoteitemdataValue.Price = value));
                            priceBuilder.AddAttribute(1692, "ValueExpression", (Expression<Func<decimal?>>)(() => quoteitemdataValue.Price));
                            // nbut1 is captured only by the mobile price box. The desktop price
                            // box below captures nothing.
                            priceBuilder.AddComponentReferenceCapture(1693, value => nbut1 = (SfNumericTextBox<decimal?>)value);
                            priceBuilder.CloseComponent();
                            priceBuilder.CloseElement();
                        }, guide => guideNot6 = guide);
                    }
                    else
                    {
                        AddGuide(builder, 1699, "#priceTB", "6", priceBuilder =>
                        {
                            priceBuilder.OpenElement(1708, "div");
                            priceBuilder.AddAttribute(1709, "class", "mr-1  miniBox");
                            priceBuilder.AddAttribute(1710, "title", "This is the price you will sell the item for");
                            priceBuilder.AddAttribute(1711, "id", "priceTB");
                            priceBuilder.OpenComponent<SfNumericTextBox<decimal?>>(1713);
                            priceBuilder.AddAttribute(1714, "CssClass", "boxTLeft");
                            priceBuilder.AddAttribute(1715, "Min", (decimal?)decimal.Zero);
                            priceBuilder.AddAttribute(1716, "Decimals", (int?)2);
                            priceBuilder.AddAttribute(1717, "Format", "c2");
                            priceBuilder.AddAttribute(1718, "Placeholder", "Price");
                            priceBuilder.AddAttribute(1719, "Enabled", quoteitemdataValue.isEdit);
                            // The desktop price box wires the same onPriceKey handler as the
                            // mobile one and differs only in layout, the spin button and its own
                            // click and keypress attributes.
                            priceBuilder.AddAttribute(1720, "onchange", EventCallback.Factory.Create<ComponentChangeEventArgs>(this, () => onPriceKey(quoteitemdataValue)));
                            priceBuilder.AddAttribute(1721, "ShowSpinButton", true);
                            priceBuilder.AddAttribute(1722, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
                            priceBuilder.AddEventStopPropagationAttribute(1723, "onclick", true);
                            priceBuilder.AddEventPreventDefaultAttribute(1724, "onkeypress", true);
                            priceBuilder.AddAttribute(1725, "Value", quoteitemdataValue.Price);
                            priceBuilder.AddAttribute(1726, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, value => quoteitemdataValue.Price = value));
                            priceBuilder.AddAttribute(1727, "ValueExpression", (Expression<Func<decimal?>>)(() => quoteitemdataValue.Price));
                            priceBuilder.CloseComponent();
                            priceBuilder.CloseElement();
                        }, guide => guideNot6 = guide);
                    }
                }

                // Variance is shown only for categories with jobs. In edit mode the item also
                // needs a description. Outside edit mode the value is shown read-only with no
                // description check.
                if (permMethods.GetEstimatePriceV() && ordercat.cathasJobs)
                {
                    if (quoteitemdataValue.isEdit)
                    {
                        // When isEdit is set but the item has no description, nothing is drawn for
                        // variance, not even the read-only box.
                        if (HasItemDescription())
                        {
                            if (IsMobilePlatform())
                            {
                                builder.OpenElement(1734, "div");
                                builder.AddAttribute(1735, "class", "col  mr-1  miniBoxmob");
                                builder.OpenComponent<SfNumericTextBox<decimal?>>(1737);
                                builder.AddAttribute(1738, "Min", (decimal?)decimal.Zero);
                                builder.AddAttribute(1739, "HtmlAttributes", NumericInputAttributes());
                                builder.AddEventStopPropagationAttribute(1740, "onclick", true);
                                builder.AddEventPreventDefaultAttribute(1741, "onkeypress", true);
                                builder.AddAttribute(1742, "Decimals", (int?)2);
                                builder.AddAttribute(1743, "Format", "c2");
                                builder.AddAttribute(1744, "Placeholder", "Variance");
                                builder.AddAttribute(1745, "CssClass", "boxTLeft");
                                builder.AddAttribute(1746, "Enabled", quoteitemdataValue.isEdit);
                                builder.AddAttribute(1747, "ShowSpinButton", false);
                                builder.AddAttribute(1748, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
                                // Variance is bound like Price. The box shows Variance, and
                                // ValueChanged writes the new value, null included, back to the
                                // item.
                                builder.AddAttribute(1749, "Value", quoteitemdataValue.Variance);
                                builder.AddAttribute(1750, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, value => quoteitemdataValue.Variance = value));
                                builder.AddAttribute(1751, "ValueExpression", (Expression<Func<decimal?>>)(() => quoteitemdataValue.Variance));
                                builder.AddComponentReferenceCapture(1752, value => nbut2 = (SfNumericTextBox<decimal?>)value);
                                builder.CloseComponent();
                                builder.CloseElement();
                            }
                            else
                            {
                                builder.OpenElement(1756, "div");
                                builder.AddAttribute(1757, "class", "mr-1  miniBox");
                                builder.OpenComponent<SfNumericTextBox<decimal?>>(1759);
                                builder.AddAttribute(1760, "Min", (decimal?)decimal.Zero);
                                builder.AddAttribute(1761, "Decimals", (int?)2);
                                builder.AddAttribute(1762, "Format", "c2");
                                builder.AddAttribute(1763, "Placeholder", "Variance");
                                builder.AddAttribute(1764, "CssClass", "boxTLeft");
                                builder.AddAttribute(1765, "Enabled", quoteitemdataValue.isEdit);
                                builder.AddEventStopPropagationAttribute(1766, "onclick", true);
                                builder.AddEventPreventDefaultAttribute(1767, "onkeypress", true);
                                builder.AddAttribute(1768, "ShowSpinButton", true);
                                builder.AddAttribute(1769, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
                                builder.AddAttribute(1770, "Value", quoteitemdataValue.Variance);
                                builder.AddAttribute(1771, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, value => quoteitemdataValue.Variance = value));
                                builder.AddAttribute(1772, "ValueExpression", (Expression<Func<decimal?>>)(() => quoteitemdataValue.Variance));
                                builder.CloseComponent();
                                builder.CloseElement();
                            }
                        }
                    }
                    else
                    {
                        // Outside edit mode, the label and the value sit in two spans with the row
                        // col-1 classes. The read-only cost and markup boxes use the same layout.
                        builder.OpenElement(1776, "div");
                        builder.AddAttribute(1777, "class", "mr-1  miniBox");
                        builder.AddMarkupContent(1779, "<span style=\"color:white !important; font-weight:500;font-size: 13px;\" class=\"row col-1\">Variance</span>");
                        builder.OpenElement(1781, "span");
                        builder.AddAttribute(1782, "style", "color:white !important");
                        builder.AddAttribute(1783, "class", "row col-1");
                        builder.AddContent(1784, " ");
                        // A null Variance shows as zero in the current culture's currency format.
                        builder.AddContent(1785, Math.Round(quoteitemdataValue.Variance ?? decimal.Zero, 2).ToString("C2", CultureInfo.CurrentCulture));
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                }

                // Cost needs the cost-view permission. It is editable only on non-bundle-parent
                // items with a description. Otherwise it falls back to the read-only box further
                // down.
                if (permMethods.GetEstimateCostV())
                {
                    // Outside edit mode, only the else-if below can show a cost. In edit mode, a
                    // bundle parent or an item with no description gets no cost box at all.
                    if (quoteitemdataValue.isEdit)
                    {
                        if (quoteitemdataValue.BundleParent != true && HasItemDescription())
                        {
                            if (IsMobilePlatform())
                            {
                                // Guides 5 and 8 target #costTB and #costTB2. Both ids are only
                                // present when the cost input and the AI button row render right
                                // after.
                                AddGuide(builder, 1798, "#costTB", "5", EmptyContent, guide => guideNot5 = guide);
                                AddGuide(builder, 1810, "#costTB2", "8", EmptyContent, guide => guideNot8 = guide);
                                builder.OpenElement(1822, "div");
                                builder.AddAttribute(1823, "class", "col  mr-1  miniBoxmob");
                                builder.AddAttribute(1824, "title", "This is the cost to you to purchase the item");
                                builder.AddAttribute(1825, "id", "costTB");
                                builder.OpenComponent<SfNumericTextBox<decimal?>>(1827);
                                builder.AddAttribute(1828, "HtmlAttributes", NumericInputAttributes());
                                builder.AddAttribute(1829, "Min", (decimal?)decimal.Zero);
                                builder.AddAttribute(1830, "Decimals", (int?)2);
                                builder.AddAttribute(1831, "Format", "c2");
                                builder.AddAttribute(1832, "CssClass", "boxTLeft");
                                builder.AddAttribute(1833, "Placeholder", "My Cost");
                                builder.AddAttribute(1834, "Enabled", quoteitemdataValue.isEdit);
                                // onCostKey is called with the item whenever onchange is raised.
                                // The AI buttons placed right after this input act on the same
                                // item.
                                builder.AddAttribute(1835, "onchange", EventCallback.Factory.Create<ComponentChangeEventArgs>(this, () => onCostKey(quoteitemdataValue)));
                                builder.AddAttribute(1836, "ShowSpinButton", false);
                                builder.AddAttribute(1837, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
                                builder.AddAttribute(1838, "Value", quoteitemdataValue.Cost);
                                builder.AddAttribute(1839, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, value => quoteitemdataValue.Cost = value));
                                builder.AddAttribute(1840, "ValueExpression", (Expression<Func<decimal?>>)(() => quoteitemdataValue.Cost));
                                builder.AddComponentReferenceCapture(1841, value => nbut3 = (SfNumericTextBox<decimal?>)value);
                                builder.CloseComponent();
                                // Here AddAiButtons claims 1843 to 1861 inside the costTB div, so
                                // the AI buttons sit under the cost input.
                                AddAiButtons(builder, 1843);
                                builder.CloseElement();
                            }
                            else
                            {
                                AddGuide(builder, 1867, "#costTB", "5", EmptyContent, guide => guideNot5 = guide);
                                AddGuide(builder, 1879, "#costTB2", "8", EmptyContent, guide => guideNot8 = guide);
                                builder.OpenElement(1891, "div");
                                builder.AddAttribute(1892, "class", "mr-1  miniBox");
                                builder.AddAttribute(1893, "title", "This is the cost to you to purchase the item");
                                builder.AddAttribute(1894, "id", "costTB");
                                builder.OpenComponent<SfNumericTextBox<decimal?>>(1896);
                                builder.AddAttribute(1897, "Min", (decimal?)decimal.Zero);
                                builder.AddAttribute(1898, "Decimals", (int?)2);
                                builder.AddAttribute(1899, "Format", "c2");
                                builder.AddAttribute(1900, "CssClass", "boxTLeft");
                                builder.AddAttribute(1901, "Placeholder", "My Cost");
                                builder.AddEventStopPropagationAttribute(1902, "onclick", true);
                                builder.AddEventPreventDefaultAttribute(1903, "onkeypress", true);
                                builder.AddAttribute(1904, "Enabled", quoteitemdataValue.isEdit);
                                builder.AddAttribute(1905, "onchange", EventCallback.Factory.Create<ComponentChangeEventArgs>(this, () => onCostKey(quoteitemdataValue)));
                                builder.AddAttribute(1906, "ShowSpinButton", true);
                                builder.AddAttribute(1907, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
                                builder.AddAttribute(1908, "Value", quoteitemdataValue.Cost);
                                builder.AddAttribute(1909, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, value => quoteitemdataValue.Cost = value));
                                builder.AddAttribute(1910, "ValueExpression", (Expression<Func<decimal?>>)(() => quoteitemdataValue.Cost));
                                builder.CloseComponent();
                                // The desktop AI row spans 1912 to 1930 and ends before the
                                // read-only cost box, which starts at 1936.
                                AddAiButtons(builder, 1912);
                                builder.CloseElement();
                            }
                        }
                    }
                    else if (windowWidth > 767 && quoteitemdataValue.Price.HasValue && quoteitemdataValue.Cost.HasValue
                        && (quoteitemdataValue.Price > decimal.Zero || quoteitemdataValue.Cost > decimal.Zero))
                    {
                        // This read-only box needs a window wider than 767 pixels, both Price and
                        // Cost set, and at least one of them positive. For example, windowWidth
                        // 800 with Price 0 and Cost 10 shows it, while windowWidth 767 hides it
                        // whatever the values.
                        builder.OpenElement(1936, "div");
                        builder.AddAttribute(1937, "class", "mr-1  miniBox");
                        builder.AddMarkupContent(1939, "<span style=\"color:white !important; font-weight:500;font-size: 13px;\" class=\"row col-1\">Cost</span>");
                        builder.OpenElement(1940, "span");
                        builder.AddAttribute(1941, "style", "color:white !important");
                        builder.AddAttribute(1942, "class", "row col-1");
                        builder.AddContent(1943, " ");
                        // A null Cost shows as zero in the current culture's currency format.
                        builder.AddContent(1944, Math.Round(quoteitemdataValue.Cost ?? decimal.Zero, 2).ToString("C2", CultureInfo.CurrentCulture));
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                }

                // Bundle parents get no markup box in either mode. Every other item follows the
                // edit branch or the read-only branch below.
                if (quoteitemdataValue.BundleParent != true)
                {
                    if (quoteitemdataValue.isEdit)
                    {
                        // Comparisons on a null decimal? are false. A null Cost and a null Price
                        // therefore hide the markup input, as do zero values.
                        if (HasItemDescription() && (quoteitemdataValue.Cost > decimal.Zero || quoteitemdataValue.Price > decimal.Zero))
                        {
                            if (IsMobilePlatform())
                            {
                                builder.OpenElement(1949, "div");
                                builder.AddAttribute(1950, "class", "col  mr-1 miniBoxmob");
                                builder.AddAttribute(1951, "title", "This is the markup on the cost price of this item&#10;It will set the selling price automatically.");
                                builder.OpenComponent<SfNumericTextBox<decimal?>>(1953);
                                builder.AddAttribute(1954, "HtmlAttributes", NumericInputAttributes());
                                builder.AddAttribute(1955, "Min", (decimal?)minimumMarkup);
                                builder.AddAttribute(1956, "Decimals", (int?)4);
                                // In a .NET custom format a quoted '%' is a literal, so the number
                                // is not multiplied by 100. A Discount of 25 shows as "25.000%"
                                // here and as "25.0000%" in the desktop box, whose format has four
                                // places.
                                builder.AddAttribute(1957, "Format", "0.000'%'");
                                builder.AddAttribute(1958, "CssClass", "boxTLeft");
                                builder.AddAttribute(1959, "ShowSpinButton", false);
                                builder.AddAttribute(1960, "TValue", "decimal?");
                                builder.AddAttribute(1961, "Enabled", quoteitemdataValue.isEdit);
                                builder.AddAttribute(1962, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
                                // discasmin runs when the markup changes. The input's tooltip says
                                // the markup sets the selling price.
                                builder.AddAttribute(1963, "OnChange", EventCallback.Factory.Create<ComponentChangeEventArgs>(this, () => discasmin(quoteitemdataValue)));
                                builder.AddAttribute(1964, "Placeholder", "Markup");
                                // The markup is stored in Discount, the same property the
                                // read-only branch divides by 100 for its percent format.
                                builder.AddAttribute(1965, "Value", quoteitemdataValue.Discount);
                                builder.AddAttribute(1966, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, value => quoteitemdataValue.Discount = value));
                                builder.AddAttribute(1967, "ValueExpression", (Expression<Func<decimal?>>)(() => quoteitemdataValue.Discount));
                                // This capture also writes to nbut2, the same field used by the
                                // mobile variance box.
                                builder.AddComponentReferenceCapture(1968, value => nbut2 = (SfNumericTextBox<decimal?>)value);
                                builder.CloseComponent();
                                // The markup step rows pass the item to up1QuanM and its siblings,
                                // unlike the quantity rows, whose handlers take only the mouse
                                // arguments. This row claims 1970 to 1984, and the down row starts
                                // at 1989.
                                AddStepRow(builder, 1970, "e-success e-flat CLRBut", "<i class=\"fa-solid fa-angle-up\"></i>", "<i class=\"fa-regular fa-angles-up\"></i>",
                                    args => up1QuanM(args, quoteitemdataValue), args => up10QuanM(args, quoteitemdataValue));
                                AddStepRow(builder, 1989, "e-warning e-flat CLRBut", "<i class=\"fa-solid fa-angle-down\"></i>", "<i class=\"fa-regular fa-angles-down\"></i>",
                                    args => down1QuanM(args, quoteitemdataValue), args => down10QuanM(args, quoteitemdataValue));
                                builder.CloseElement();
                            }
                            else
                            {
                                builder.OpenElement(2010, "div");
                                builder.AddAttribute(2011, "class", "mr-1 miniBox");
                                builder.AddAttribute(2012, "title", "This is the markup on the cost price of this item&#10;It will set the selling price automatically.");
                                builder.OpenComponent<SfNumericTextBox<decimal?>>(2014);
                                builder.AddAttribute(2015, "Min", (decimal?)minimumMarkup);
                                builder.AddAttribute(2016, "Decimals", (int?)4);
                                builder.AddAttribute(2017, "Format", "0.0000'%'");
                                builder.AddAttribute(2018, "CssClass", "boxTLeft");
                                builder.AddEventStopPropagationAttribute(2019, "onclick", true);
                                builder.AddEventPreventDefaultAttribute(2020, "onkeypress", true);
                                builder.AddAttribute(2021, "ShowSpinButton", true);
                                builder.AddAttribute(2022, "Enabled", quoteitemdataValue.isEdit);
                                builder.AddAttribute(2023, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
                                // OnChange calls discasmin with the item, as in the mobile markup
                                // box. This desktop box captures no reference.
                                builder.AddAttribute(2024, "OnChange", EventCallback.Factory.Create<ComponentChangeEventArgs>(this, () => discasmin(quoteitemdataValue)));
                                builder.AddAttribute(2025, "Placeholder", "Markup");
                                builder.AddAttribute(2026, "Value", quoteitemdataValue.Discount);
                                builder.AddAttribute(2027, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, value => quoteitemdataValue.Discount = value));
                                builder.AddAttribute(2028, "ValueExpression", (Expression<Func<decimal?>>)(() => quoteitemdataValue.Discount));
                                builder.CloseComponent();
                                builder.CloseElement();
                            }
                        }
                    }
                    else if (quoteitemdataValue.Price.HasValue && quoteitemdataValue.Cost.HasValue
                        && (quoteitemdataValue.Price > decimal.Zero || quoteitemdataValue.Cost > decimal.Zero))
                    {
                        // In view mode the markup box needs the same Price and Cost test as the
                        // read-only cost box, but no window-width check.
                        builder.OpenElement(2032, "div");
                        builder.AddAttribute(2033, "class", "mr-1 miniBox");
                        builder.AddMarkupContent(2035, "<span style=\"color:white !important; font-weight:500;font-size: 13px;\" class=\"row col-1\">Markup</span>");
                        builder.OpenElement(2036, "span");
                        builder.AddAttribute(2037, "style", "color:white !important");
                        builder.AddAttribute(2038, "class", "row col-1");
                        // Discount holds the markup as a whole percentage, while the "P2" format
                        // multiplies by 100. Dividing by 100 first keeps the figure unchanged: a
                        // Discount of 25 becomes 0.25 and shows as "25.00%". A null Discount shows
                        // as 0.00%.
                        decimal markup = quoteitemdataValue.Discount.HasValue ? quoteitemdataValue.Discount.Value / 100 : decimal.Zero;
                        // Some cultures put a space before the percent sign under "P2". Removing
                        // spaces keeps the value on one line inside the narrow box.
                        builder.AddContent(2040, markup.ToString("P2", CultureInfo.CurrentCulture).Replace(" ", string.Empty));
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                }

                // The total box shows only outside edit mode, for items with a description and a
                // positive price or cost. The label depends on countryID 1 to 4, and any other
                // value shows the amount with no label.
                if (permMethods.GetEstimatePriceV() && !quoteitemdataValue.isEdit && HasItemDescription()
                    && quoteitemdataValue.Price.HasValue && quoteitemdataValue.Cost.HasValue
                    && (quoteitemdataValue.Price > decimal.Zero || quoteitemdataValue.Cost > decimal.Zero))
                {
                    // The total uses miniTotalBox, which PartEditStyles sizes per screen band, for
                    // example 180 pixels wide on screens wider than 1090 pixels.
                    builder.OpenElement(2046, "div");
                    builder.AddAttribute(2047, "class", "miniTotalBox");
                    // The four country checks are separate ifs rather than else-ifs. Because the
                    // values differ, at most one label is added.
                    if (countryID == 1)
                    {
                        builder.AddMarkupContent(2050, "<span style=\"color: white !important; text-decoration: underline;     text-align: left; font-weight:500;font-size: 13px;\" class=\"row col\">Total(GST)</span>");
                    }
                    if (countryID == 2)
                    {
                        builder.AddMarkupContent(2052, "<span style=\"color: white !important; text-decoration: underline;     text-align: left;font-weight:500;font-size: 13px;\" class=\"row col\">Total(GST)</span>");
                    }
                    if (countryID == 3)
                    {
                        builder.AddMarkupContent(2054, "<span style=\"color: white !important; text-decoration: underline;    text-align: left; font-weight:500;font-size: 13px;\" class=\"row col\">Total</span>");
                    }
                    if (countryID == 4)
                    {
                        builder.AddMarkupContent(2056, "<span style=\"color: white !important; text-decoration: underline;    text-align: left; font-weight:500;font-size: 13px;\" class=\"row col\">Total(VAT)</span>");
                    }
                    builder.OpenElement(2058, "span");
                    builder.AddAttribute(2059, "style", "color: white !important;");
                    builder.AddAttribute(2060, "class", "row col-1");
                    builder.AddContent(2061, " ");
                    // A null totalPrice shows as zero. Rounding happens before formatting, so "C2"
                    // never rounds a second time.
                    decimal total = quoteitemdataValue.totalPrice.HasValue ? Math.Round(quoteitemdataValue.totalPrice.Value, 2) : decimal.Zero;
                    // Math.Round uses round-half-to-even by default, so a totalPrice of 2.345
                    // becomes 2.34, not 2.35. A total of 1234.567 becomes 1234.57 and shows as
                    // $1,234.57 under en-US.
                    builder.AddContent(2062, total.ToString("C2", CultureInfo.CurrentCulture));
                    builder.CloseElement();
                    builder.CloseElement();
                }

                // This closes the div opened at 1556, so the numeric boxes and the total stay in
                // one right-aligned row, separate from the checkbox and button rows below.
                builder.CloseElement();

                // The allowance flags are shown only in edit mode and only when industry is
                // "builder", compared case-insensitively through ToLower. industry must not be
                // null here.
                if (quoteitemdataValue.isEdit && industry.ToLower() == "builder")
                {
                    // The platform is read once and reused for the two shortened labels, "Prov
                    // Sum" and "Exclu".
                    bool mobile = IsMobilePlatform();
                    builder.OpenElement(2069, "div");
                    builder.AddAttribute(2070, "class", "text-right float-right mt-1");
                    // Width 100vw makes the wrapper as wide as the viewport. float-right, with the
                    // 290 pixel min-width on the inner row, keeps the checkboxes at the right
                    // edge.
                    builder.AddAttribute(2071, "style", "width: 100vw;");
                    builder.OpenElement(2073, "div");
                    builder.AddAttribute(2074, "class", "container float-right");
                    builder.OpenElement(2076, "div");
                    builder.AddAttribute(2077, "class", "row float-right mt-1 mr-1");
                    builder.AddAttribute(2078, "style", "min-width: 290px !important;text-align: left!important;");
                    // Each checkbox call claims sequence to sequence + 11, and the three calls
                    // start 16 apart, at 2081, 2097 and 2113. The shorter mobile label goes in as
                    // defaultNameOfString, with nameOfString naming the bound property.
                    AddCheckBoxField(builder, 2081, "A provisional sum is an allowance for an item of work that cannot be priced at this time",
                        "ProvisionalSum", mobile ? "Prov Sum" : "Provisional Sum", quoteitemdataValue.ProvisionalSum, value => quoteitemdataValue.ProvisionalSum = value);
                    AddCheckBoxField(builder, 2097, "Items whose price is not known at the time the work starts",
                        "PrimeCost", "Prime Cost", quoteitemdataValue.PrimeCost, value => quoteitemdataValue.PrimeCost = value);
                    // The checkbox labelled Exclusion is bound to AppearOnForm. The label and the
                    // property name differ, so trace it by the property.
                    AddCheckBoxField(builder, 2113, "items or services that are not included in the quote documents",
                        "AppearOnForm", mobile ? "Exclu" : "Exclusion", quoteitemdataValue.AppearOnForm, value => quoteitemdataValue.AppearOnForm = value);
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                }

                // This second wrapper repeats the allowance wrapper's classes and styles. It holds
                // the unit summary, delete, take-off, info, selection and close controls, and its
                // three divs are closed by the first three of the four CloseElement calls further
                // down.
                builder.OpenElement(2181, "div");
                builder.AddAttribute(2182, "class", "text-right float-right mt-1");
                builder.AddAttribute(2183, "style", "width: 100vw;");
                builder.OpenElement(2185, "div");
                builder.AddAttribute(2186, "class", "container float-right");
                builder.OpenElement(2188, "div");
                builder.AddAttribute(2189, "class", "row float-right mt-1 mr-1");
                builder.AddAttribute(2190, "style", "min-width: 290px !important;text-align: left!important;");

                // Unit, quantity and delete controls are shown only for categories without jobs
                // and outside the curSisRequest mode.
                if (!ordercat.cathasJobs && !curSisRequest)
                {
                    // The unit summary is for view mode only and is skipped for reOrd items. Edit
                    // mode shows the delete button instead.
                    if (!quoteitemdataValue.isEdit && quoteitemdataValue?.reOrd != true)
                    {
                        // An unknown or missing unit gives an empty name here, so the name
                        // comparisons below simply fail instead of throwing.
                        string measureName = CurrentMeasureName() ?? "";
                        bool hasMeasure = quoteitemdataValue.UnitofMeasureID.HasValue;

                        builder.OpenElement(2193, "div");
                        builder.AddAttribute(2194, "class", "mr-1 miniBoxSmall");
                        // Unit 4 shows the boxes icon. Time units show a clock, and everything
                        // else shows a tally icon.
                        if (quoteitemdataValue.UnitofMeasureID == 4)
                        {
                            builder.AddMarkupContent(2197, "<span style=\"color:white !important; font-weight:500;font-size: 13px;\"><i class=\"fa fa-boxes fa mr-1\" style=\"font-size: large;\" aria-hidden=\"true\"></i></span>");
                        }
                        else if (hasMeasure && (measureName == "Hour" || measureName == "Hours" || measureName == "Day"
                            || measureName == "Days" || measureName == "Minute" || measureName == "Minutes"))
                        {
                            builder.AddMarkupContent(2199, "<span style=\"color:white !important; font-weight:500;font-size: 13px;\"><i class=\"fa fa-clock fa mr-1\" style=\"font-size: large;\" aria-hidden=\"true\"></i></span>");
                        }
                        else
                        {
                            builder.AddMarkupContent(2201, "<span style=\"color:white !important; font-weight:500;font-size: 13px;\"><i class=\"fa fa-tally fa mr-1\" style=\"font-size: large;\" aria-hidden=\"true\"></i></span>");
                        }

                        builder.OpenElement(2204, "span");
                        builder.AddAttribute(2205, "style", "color:white !important");
                        // Feet and yard formatting applies only when countryID is 3. Every other
                        // country shows the plain quantity rounded to three places.
                        if (countryID == 3 && hasMeasure && (measureName == "lf" || measureName == "cf" || measureName == "sf"))
                        {
                            // The quantity is in feet for lf, cf and sf, and ToFeetInches receives
                            // inches. For example, 2.5 becomes 30.
                            builder.AddContent(2206, ToFeetInches((double)(quoteitemdataValue.DisplayQuantity * 12)));
                        }
                        else if (countryID == 3 && hasMeasure && (measureName == "ly" || measureName == "cy" || measureName == "sy"))
                        {
                            // The quantity is in yards for ly, cy and sy, and ToYards receives
                            // inches at 36 per yard. For example, 2 becomes 72.
                            builder.AddContent(2211, ToYards((double)(quoteitemdataValue.DisplayQuantity * 36)));
                        }
                        else
                        {
                            // Quantities that are not converted show rounded to three places, with
                            // the current culture's separator. For example, 1.23456 shows as
                            // 1.235.
                            builder.AddContent(2216, Math.Round(quoteitemdataValue.DisplayQuantity, 3));
                        }
                        builder.CloseElement();

                        // The unit name is left out for unit 4 and for items with no unit.
                        if (quoteitemdataValue.UnitofMeasureID != 4 && hasMeasure)
                        {
                            builder.OpenElement(2235, "span");
                            builder.AddContent(2236, CurrentMeasureName());
                            // Only the exact names "Hour" and "Day" get an "s", and only when the
                            // quantity is above zero. "Hours" and the other plural names are shown
                            // unchanged.
                            if ((measureName == "Hour" || measureName == "Day") && quoteitemdataValue.DisplayQuantity > decimal.Zero)
                            {
                                builder.AddContent(2237, "s");
                            }
                            builder.CloseElement();
                        }

                        // Coverage shows only when it is set and non-zero, rounded to two places.
                        if (quoteitemdataValue.CoverageQuantity.HasValue && quoteitemdataValue.CoverageQuantity != decimal.Zero)
                        {
                            builder.AddMarkupContent(2240, "<span style=\"color:white !important; font-weight:500;font-size: 13px;\"><i class=\"fa fa-boxes fa ml-1\" style=\"font-size: large;\" aria-hidden=\"true\"></i></span>");
                            builder.OpenElement(2242, "span");
                            builder.AddAttribute(2243, "style", "color:white !important");
                            builder.AddAttribute(2244, "class", "ml-1");
                            builder.AddContent(2245, Math.Round(quoteitemdataValue.CoverageQuantity.Value, 2));
                            builder.CloseElement();
                        }
                        // This closes the miniBoxSmall div, which PartEditStyles fixes at 240
                        // pixels wide.
                        builder.CloseElement();
                    }

                    // In edit mode the delete button takes the place of the unit summary shown
                    // above for view mode.
                    if (quoteitemdataValue.isEdit)
                    {
                        builder.OpenComponent<MatThemeProvider>(2250);
                        // theme styles the delete, take-off and info buttons. The Edit Items and
                        // close buttons use theme2.
                        builder.AddAttribute(2251, "Theme", theme);
                        builder.AddAttribute(2252, "ChildContent", (RenderFragment)(providerBuilder =>
                        {
                            providerBuilder.OpenComponent<MatButton>(2254);
                            providerBuilder.AddAttribute(2255, "Class", "mr-2");
                            // The last argument, false, is passed through to deleteItem unchanged.
                            providerBuilder.AddAttribute(2256, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => deleteItem(quoteitemdataValue, ordercat.QuoteItemsGridData, ordercat.OrderCatID, false)));
                            providerBuilder.AddEventPreventDefaultAttribute(2257, "onkeypress", true);
                            providerBuilder.AddAttribute(2258, "type", "button");
                            // Inside this branch isEdit is true and cathasJobs is false.
                            // IsDeleteDisabled therefore reduces to a missing DeleteJobs
                            // permission or IsQuoteRequest being true.
                            providerBuilder.AddAttribute(2259, "Disabled", IsDeleteDisabled());
                            providerBuilder.AddAttribute(2260, "ChildContent", (RenderFragment)(contentBuilder =>
                                contentBuilder.AddMarkupContent(2261, "<i class=\"fa fa-trash fa ml-1\" style=\"font-size: x-large; color:#e4c50d !important;\" aria-hidden=\"true\" title=\"Delete this item from the estimate\"></i>")));
                            providerBuilder.CloseComponent();
                        }));
                        builder.CloseComponent();
                    }
                }

                // The take-off button needs a category without jobs, a non-bundle-parent item and
                // a description. Edit mode labels it "Measure", and mobile view mode shows only a
                // ruler icon.
                if (!ordercat.cathasJobs && quoteitemdataValue.BundleParent != true && HasItemDescription())
                {
                    // measureContent is shared by the edit-mode button and the desktop view
                    // button. Its sequence 0 is local to that fragment, which the button renders
                    // in its own tree.
                    RenderFragment measureContent = contentBuilder => contentBuilder.AddContent(0, "Measure");
                    if (quoteitemdataValue.isEdit)
                    {
                        // AddTakeOffButton claims sequence to sequence + 13, and the three calls
                        // at 2318, 2336 and 2354 are 18 apart. Only the edit-mode button gets the
                        // id takeoffBut.
                        AddTakeOffButton(builder, 2318, "takeoffBut", null, "Open the take off and start measuring", measureContent);
                    }
                    else if (IsMobilePlatform())
                    {
                        // The mobile view button has a fixed 38 pixel width and no title, so it
                        // shows only the ruler icon.
                        AddTakeOffButton(builder, 2336, null, "margin-top:3px;width: 38px;", null,
                            contentBuilder => contentBuilder.AddMarkupContent(0, "<i class=\"fa-solid fa-ruler-combined\"></i>"));
                    }
                    else
                    {
                        AddTakeOffButton(builder, 2354, null, "margin-top:3px;", "Open the take off and start measuring", measureContent);
                    }
                }

                // The info button opens listViewItemClicked for the long description, tax code and
                // supplier. Its Disabled value is always false, because the condition already
                // requires edit mode.
                if (!ordercat.cathasJobs && quoteitemdataValue.BundleParent != true && quoteitemdataValue.isEdit && HasItemDescription())
                {
                    builder.OpenComponent<MatThemeProvider>(2373);
                    builder.AddAttribute(2374, "Theme", theme);
                    builder.AddAttribute(2375, "ChildContent", (RenderFragment)(providerBuilder =>
                    {
                        providerBuilder.OpenComponent<MatButton>(2377);
                        providerBuilder.AddAttribute(2378, "Class", "mr-2 ml-2");
                        // listViewItemClicked receives the click arguments, the item and its
                        // category. The keypress default is prevented and the type is button, as
                        // on the other action buttons.
                        providerBuilder.AddAttribute(2379, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, args => listViewItemClicked(args, quoteitemdataValue, ordercat)));
                        providerBuilder.AddAttribute(2380, "Disabled", !quoteitemdataValue.isEdit);
                        providerBuilder.AddEventPreventDefaultAttribute(2381, "onkeypress", true);
                        providerBuilder.AddAttribute(2382, "type", "button");
                        providerBuilder.AddAttribute(2383, "title", "Set a long description, tax code and supplier for this item");
                        providerBuilder.AddAttribute(2384, "ChildContent", (RenderFragment)(contentBuilder =>
                            contentBuilder.AddMarkupContent(2385, "<i class=\"fa fa-circle-info fa-2x\" aria-hidden=\"true\"></i>")));
                        providerBuilder.CloseComponent();
                    }));
                    builder.CloseComponent();
                }

                if (!ordercat.cathasJobs && quoteitemdataValue.BundleParent != true)
                {
                    // Items with a quote request show its tooltip instead of the selection
                    // checkbox. The checkbox shows only for items outside edit mode that have a
                    // description and are not reorders.
                    if (quoteitemdataValue.hasQR)
                    {
                        // The tooltip's ChildContent holds two things: a TooltipTemplates whose
                        // Content is the popup body, and the QR button that the tooltip is
                        // attached to.
                        builder.OpenComponent<SfTooltip>(2390);
                        builder.AddAttribute(2391, "CssClass", "e-tooltip-css");
                        builder.AddAttribute(2392, "OpensOn", "Hover");
                        builder.AddAttribute(2393, "MouseTrail", false);
                        builder.AddAttribute(2394, "IsSticky", false);
                        builder.AddAttribute(2395, "CloseDelay", 7d);
                        builder.AddAttribute(2396, "OffsetY", -3d);
                        builder.AddAttribute(2397, "Width", "300px");
                        builder.AddAttribute(2398, "ChildContent", (RenderFragment)(tooltipBuilder =>
                        {
                            tooltipBuilder.OpenComponent<TooltipTemplates>(2400);
                            tooltipBuilder.AddAttribute(2401, "Content", (RenderFragment)(contentBuilder =>
                            {
                                contentBuilder.OpenElement(2403, "div");
                                contentBuilder.AddAttribute(2404, "id", "democontent");
                                contentBuilder.AddAttribute(2405, "class", "democontent");
                                contentBuilder.OpenElement(2407, "div");
                                contentBuilder.AddAttribute(2408, "class", "info");
                                // The zero-submitted branch is checked first. The accepted and
                                // declined messages therefore appear only when at least one quote
                                // has been submitted.
                                if (quoteitemdataValue.hasQRanysubmit == 0)
                                {
                                    contentBuilder.OpenComponent<SfButton>(2411);
                                    contentBuilder.AddAttribute(2412, "CssClass", "mb-4");
                                    // Open Request passes qrID and the category to
                                    // qrpopupLinkClicked.
                                    contentBuilder.AddAttribute(2413, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => qrpopupLinkClicked(quoteitemdataValue.qrID, ordercat)));
                                    contentBuilder.AddAttribute(2414, "Content", "Open Request");
                                    contentBuilder.CloseComponent();
                                    // In this branch hasQRanysubmit is zero, so the first line
                                    // always reads 0 followed by its label. The accepted count is
                                    // taken from hasQRanyaccept as it stands.
                                    AddQuoteCount(contentBuilder, 2417, "margin-top:-11px", quoteitemdataValue.hasQRanysubmit.ToString(), "  submitted quotes");
                                    AddQuoteCount(contentBuilder, 2426, "margin-top:-11px", quoteitemdataValue.hasQRanyaccept.ToString(), "  accepted quotes");
                                }
                                else if (quoteitemdataValue.hasQRanywon > 0)
                                {
                                    // If both hasQRanywon and hasQRanylost are positive, the
                                    // accepted message wins, because it is tested first.
                                    contentBuilder.AddMarkupContent(2436, "<div>\r\n<p style='margin-top:0px'>Unable to edit as a quote has already been accepted</p>\r\n</div>");
                                }
                                else if (quoteitemdataValue.hasQRanylost > 0)
                                {
                                    contentBuilder.AddMarkupContent(2438, "<div>\r\n<p style='margin-top:0px'>Unable to edit as a quote has already been declined</p>\r\n</div>");
                                }
                                else
                                {
                                    // This branch runs when quotes have been submitted but none
                                    // won or lost. For example, 2 submitted and 0 accepted gives
                                    // two lines, reading 2 submitted quotes and 0 accepted quotes.
                                    AddQuoteCount(contentBuilder, 2440, "margin-top:0px", quoteitemdataValue.hasQRanysubmit.ToString(), "  submitted quotes");
                                    AddQuoteCount(contentBuilder, 2449, "margin-top:-11px", quoteitemdataValue.hasQRanyaccept.ToString(), "  accepted quotes");
                                }
                                contentBuilder.CloseElement();
                                contentBuilder.CloseElement();
                            }));
                            tooltipBuilder.CloseComponent();

                            tooltipBuilder.OpenComponent<MatThemeProvider>(2462);
                            tooltipBuilder.AddAttribute(2463, "Theme", theme);
                            tooltipBuilder.AddAttribute(2464, "ChildContent", (RenderFragment)(providerBuilder =>
                            {
                                providerBuilder.OpenComponent<MatButton>(2466);
                                providerBuilder.AddEventPreventDefaultAttribute(2467, "onkeypress", true);
                                providerBuilder.AddAttribute(2468, "type", "button");
                                providerBuilder.AddAttribute(2469, "ChildContent", (RenderFragment)(labelBuilder =>
                                {
                                    // The button caption is "QR: " followed by qrID, added as two
                                    // text frames.
                                    labelBuilder.AddContent(2470, "QR: ");
                                    labelBuilder.AddContent(2471, quoteitemdataValue.qrID.ToString());
                                }));
                                providerBuilder.CloseComponent();
                            }));
                            tooltipBuilder.CloseComponent();
                        }));
                        builder.CloseComponent();
                    }
                    else if (!quoteitemdataValue.isEdit && HasItemDescription() && quoteitemdataValue?.reOrd != true)
                    {
                        builder.OpenElement(2476, "div");
                        // Both this wrapper and the checkbox stop click propagation, so toggling
                        // the selection never reaches the row's outer onclick handler.
                        builder.AddEventStopPropagationAttribute(2477, "onclick", true);
                        builder.OpenComponent<SfCheckBox<bool>>(2479);
                        builder.AddAttribute(2480, "LabelPosition", Syncfusion.Blazor.Buttons.LabelPosition.After);
                        builder.AddEventStopPropagationAttribute(2481, "onclick", true);
                        builder.AddEventPreventDefaultAttribute(2482, "onkeypress", true);
                        // Always false here, because this branch runs only when hasQR is false.
                        builder.AddAttribute(2483, "Disabled", quoteitemdataValue.hasQR);
                        // ValueChange hands the change event to changeCB, while CheckedChanged
                        // separately stores the new state in isSelected.
                        builder.AddAttribute(2484, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<bool>>(this, new Action<Syncfusion.Blazor.Buttons.ChangeEventArgs<bool>>(changeCB)));
                        builder.AddAttribute(2485, "title", "Select this item then check the bottom bar for more options");
                        builder.AddAttribute(2486, "CssClass", "pl-1 ml-1 mr-1 cbheightB");
                        builder.AddAttribute(2487, "Checked", quoteitemdataValue.isSelected);
                        builder.AddAttribute(2488, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => quoteitemdataValue.isSelected = value));
                        builder.AddAttribute(2489, "CheckedExpression", (Expression<Func<bool>>)(() => quoteitemdataValue.isSelected));
                        builder.CloseComponent();
                        builder.CloseElement();
                    }
                }

                // Bundle parents in edit mode get "Edit Items" plus the close button. Other items
                // in edit mode get the close button inside guide 9.
                if (!ordercat.cathasJobs && quoteitemdataValue.BundleParent == true && quoteitemdataValue.isEdit)
                {
                    // The Edit Items button sits in its own div that stops propagation, so
                    // pressing it does not also trigger the row handler.
                    builder.OpenElement(2494, "div");
                    builder.AddEventStopPropagationAttribute(2495, "onclick", true);
                    builder.OpenComponent<MatThemeProvider>(2497);
                    builder.AddAttribute(2498, "Theme", theme2);
                    builder.AddAttribute(2499, "ChildContent", (RenderFragment)(providerBuilder =>
                    {
                        providerBuilder.OpenComponent<MatButton>(2501);
                        providerBuilder.AddAttribute(2502, "Dense", false);
                        providerBuilder.AddAttribute(2503, "Raised", true);
                        providerBuilder.AddAttribute(2504, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => listViewBundleItemClicked(quoteitemdataValue, ordercat)));
                        providerBuilder.AddAttribute(2505, "Class", "mr-2 mb-1 ");
                        // Edit Items shares the delete button's rule. With isEdit true and
                        // cathasJobs false here, it is disabled only without DeleteJobs or for a
                        // quote request item.
                        providerBuilder.AddAttribute(2506, "Disabled", IsDeleteDisabled());
                        providerBuilder.AddEventPreventDefaultAttribute(2507, "onkeypress", true);
                        providerBuilder.AddAttribute(2508, "type", "button");
                        providerBuilder.AddAttribute(2509, "title", "Edit the items for this bundle\nApplies only to this item and this estimate");
                        providerBuilder.AddAttribute(2510, "ChildContent", (RenderFragment)(contentBuilder => contentBuilder.AddContent(2511, "Edit Items")));
                        providerBuilder.CloseComponent();
                    }));
                    builder.CloseComponent();
                    builder.CloseElement();

                    // For the bundle parent, the close button is added outside any guide, with
                    // "ID" as its attribute name, claiming 2516 up to 2532.
                    AddCloseItemButton(builder, 2516, "ID");
                }

                if (!ordercat.cathasJobs && quoteitemdataValue.BundleParent != true && quoteitemdataValue.isEdit)
                {
                    // For other items, the close button is guide 9's child content, built from
                    // 2546 inside that fragment. The guide instance goes to guideNot9.
                    AddGuide(builder, 2537, "#CloseItem", "9", guideBuilder => AddCloseItemButton(guideBuilder, 2546, "id"), guide => guideNot9 = guide);
                }

                // These four calls close, in order, the divs opened at 2188, 2185, 2181 and 1553.
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();

                // The bundle parent's extra row is an empty placeholder.
                if (quoteitemdataValue.BundleParent == true)
                {
                    builder.OpenElement(2573, "div");
                    builder.AddAttribute(2574, "class", "row mt-1 ml-1");
                    builder.OpenElement(2576, "div");
                    builder.OpenElement(2578, "div");
                    builder.AddAttribute(2579, "class", "row");
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                }
            }

            // These close the content span from sequence 22 and then the row div from sequence 16.
            // Trace parents jump straight here after their header.
            builder.CloseElement();
            builder.CloseElement();

            // The style block is emitted on every render. Its html and body overflow rule affects
            // the whole page while this component is shown.
            builder.AddMarkupContent(2617, PartEditStyles);
        }

        /// <summary>
        /// A null or empty description counts as no description. Most inputs and buttons stay
        /// hidden until the item has one.
        /// </summary>
        private bool HasItemDescription() =>
            quoteitemdataValue.Description != null && quoteitemdataValue.Description != "";

        /// <summary>
        /// This checks the OS that the .NET runtime runs on, not the browser's user agent. It is
        /// true only when the process itself runs on Android or iOS.
        /// </summary>
        private static bool IsMobilePlatform() =>
            OperatingSystem.IsAndroid() || OperatingSystem.IsIOS();

        /// <summary>
        /// Returns null when UnitofMeasureID is null or matches no entry in _Measures, so callers
        /// must handle a null name.
        /// </summary>
        private string CurrentMeasureName() =>
            _Measures.FirstOrDefault(x => x.MeasureID == quoteitemdataValue.UnitofMeasureID)?.Name;

        /// <summary>
        /// Delete is allowed only when all of these hold: the DeleteJobs permission, either no item
        /// is being edited or this item is the one in edit mode, a category without jobs, and an
        /// item that is not a quote request. Delete is disabled if any one fails.
        /// </summary>
        private bool IsDeleteDisabled() =>
            !(permMethods.Permission.DeleteJobs
              && (!isEditingItem || quoteitemdataValue.isEdit)
              && !ordercat.cathasJobs
              && quoteitemdataValue.IsQuoteRequest != true);

        /// <summary>
        /// inputmode decimal asks touch browsers for a number keypad with a decimal point. Only the mobile layouts add
        /// it, and they hide the spin buttons in favour of the step rows.
        /// </summary>
        private static Dictionary<string, object> NumericInputAttributes() =>
            new Dictionary<string, object> { { "inputmode", "decimal" } };

        /// <summary>
        /// Each helper claims a fixed block of sequence numbers counted up from its start value.
        /// This one uses sequence to sequence + 8, so callers space their start values at least 12
        /// apart. Overlapping blocks among siblings would make the Blazor diff match the wrong
        /// frames between renders.
        /// </summary>
        private void AddGuide(RenderTreeBuilder builder, int sequence, string targetID, string id, RenderFragment childContent, Action<GuideNotificationBasicMaterialsEdit> capture)
        {
            // Example block: the mobile quantity guide at 1560 uses 1560 to 1568, and the quanTB
            // div after it starts at 1572.
            builder.OpenComponent<GuideNotificationBasicMaterialsEdit>(sequence);
            // scrollOpen is passed as a plain Action<string>, so when the guide calls it, this
            // component is not made to render again by that call alone.
            builder.AddAttribute(sequence + 1, "guideOpened", new Action<string>(scrollOpen));
            // conelement is the fixed selector #EstimatesPartsPage for every guide, while targetID
            // and id change per call.
            builder.AddAttribute(sequence + 2, "conelement", "#EstimatesPartsPage");
            builder.AddAttribute(sequence + 3, "targetID", targetID);
            builder.AddAttribute(sequence + 4, "position", Syncfusion.Blazor.Popups.Position.BottomCenter);
            // id is the guide's number as a string: "4" for quantity, "6" for price, "5" and "8"
            // for cost and "9" for the close button.
            builder.AddAttribute(sequence + 5, "id", id);
            // The guide stays one layer above the component's zindex, so it is not covered by the
            // row it points at.
            builder.AddAttribute(sequence + 6, "zind", (zindex + 1d).ToString());
            // childContent is EmptyContent for guides that only point at a separate element, and
            // the price box or the close button for guides 6 and 9.
            builder.AddAttribute(sequence + 7, "ChildContent", childContent);
            // The capture casts the instance and hands it to the caller's setter, such as guide =>
            // guideNot4 = guide.
            builder.AddComponentReferenceCapture(sequence + 8, value => capture((GuideNotificationBasicMaterialsEdit)value));
            builder.CloseComponent();
        }

        /// <summary>
        /// Uses sequence to sequence + 14, because the second button starts at +9 and uses up to +5
        /// more. Callers leave a gap of 19 between rows.
        /// </summary>
        private void AddStepRow(RenderTreeBuilder builder, int sequence, string cssClass, string smallIcon, string largeIcon, Action<MouseEventArgs> smallStep, Action<MouseEventArgs> largeStep)
        {
            // Example: with sequence 1970 the row div is 1970, its class and style are 1971 and
            // 1972, the small button takes 1973 to 1978 and the large one 1979 to 1984.
            builder.OpenElement(sequence, "div");
            builder.AddAttribute(sequence + 1, "class", "row");
            builder.AddAttribute(sequence + 2, "style", "margin-right: 0px;margin-left: 6px;");
            // Only the first button gets mr-2, which leaves a gap before the second button.
            AddStepButton(builder, sequence + 3, cssClass + "  mr-2", smallIcon, smallStep);
            AddStepButton(builder, sequence + 9, cssClass, largeIcon, largeStep);
            builder.CloseElement();
        }

        /// <summary>
        /// Uses sequence to sequence + 5. The icon markup is raw HTML, so only fixed, known icon
        /// strings should be passed in.
        /// </summary>
        private void AddStepButton(RenderTreeBuilder builder, int sequence, string cssClass, string iconMarkup, Action<MouseEventArgs> onClick)
        {
            builder.OpenComponent<SfButton>(sequence);
            builder.AddAttribute(sequence + 1, "CssClass", cssClass);
            // With this as the receiver, the component renders again after onClick returns, so a
            // stepped quantity or markup appears at once.
            builder.AddAttribute(sequence + 2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
            builder.AddAttribute(sequence + 3, "Content", "");
            // The lambda captures sequence, so sequence + 5 is fixed when the fragment is created.
            // Inside the button's own rendering it is a local frame number.
            builder.AddAttribute(sequence + 4, "ChildContent", (RenderFragment)(contentBuilder => contentBuilder.AddMarkupContent(sequence + 5, iconMarkup)));
            builder.CloseComponent();
        }

        /// <summary>
        /// Claims sequence to sequence + 18, skipping sequence + 4, + 11 and + 12, which Blazor
        /// allows. Both cost branches call it inside the costTB div, right after the cost input.
        /// </summary>
        private void AddAiButtons(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenElement(sequence, "div");
            builder.AddAttribute(sequence + 1, "class", "row");
            builder.AddAttribute(sequence + 2, "style", "margin-right: 0px;margin-left: 6px;");
            // This id is the target of the guide with id 8, which is added next to the cost input.
            builder.AddAttribute(sequence + 3, "id", "costTB2");

            builder.OpenComponent<SfButton>(sequence + 5);
            builder.AddAttribute(sequence + 6, "CssClass", "e-success e-flat CLRBut");
            // aiPrice receives the item, the category's QuoteItemsGridData and OrderCatID, and
            // false, the same argument shape as deleteItem.
            builder.AddAttribute(sequence + 7, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => aiPrice(quoteitemdataValue, ordercat.QuoteItemsGridData, ordercat.OrderCatID, false)));
            builder.AddAttribute(sequence + 8, "Content", "");
            builder.AddAttribute(sequence + 9, "ChildContent", (RenderFragment)(contentBuilder =>
                contentBuilder.AddMarkupContent(sequence + 10, "<i style=\"padding-left:3px\" title=\"Use AI to get the cost price for this item.\" class=\"fa-solid fa-lightbulb-dollar\"></i>")));
            builder.CloseComponent();

            // The markup hint needs a known cost, so its button appears only when Cost is
            // positive. A null Cost hides it.
            if (quoteitemdataValue.Cost > decimal.Zero)
            {
                // For example, a Cost of 0 or null leaves only the price button, while a Cost of
                // 15 adds this button at sequence + 13.
                builder.OpenComponent<SfButton>(sequence + 13);
                builder.AddAttribute(sequence + 14, "CssClass", "e-success e-flat CLRBut");
                builder.AddAttribute(sequence + 15, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => aiPercent(quoteitemdataValue, ordercat.QuoteItemsGridData, ordercat.OrderCatID, false)));
                builder.AddAttribute(sequence + 16, "Content", "");
                builder.AddAttribute(sequence + 17, "ChildContent", (RenderFragment)(contentBuilder =>
                    contentBuilder.AddMarkupContent(sequence + 18, "<i style=\"padding-left:3px\" title=\"Use AI to get the average markup for this item.\" class=\"fa-solid fa-droplet-percent\"></i>")));
                builder.CloseComponent();
            }

            // This closes the costTB2 row div that holds the one or two AI buttons.
            builder.CloseElement();
        }

        /// <summary>
        /// Claims sequence to sequence + 11. The title sits on the wrapper div, so its hint covers
        /// the whole field. The entityType passed is Orders_Items, while the header's cascaded
        /// entityType is QuickEstimateItemSelection.
        /// </summary>
        private void AddCheckBoxField(RenderTreeBuilder builder, int sequence, string title, string nameOfString, string defaultNameOfString, bool? value, Action<bool?> valueChanged)
        {
            builder.OpenElement(sequence, "div");
            builder.AddAttribute(sequence + 1, "title", title);
            builder.OpenComponent<CheckBoxField>(sequence + 2);
            builder.AddAttribute(sequence + 3, "entityType", typeof(Orders_Items));
            builder.AddAttribute(sequence + 4, "regionalVocab", regionalVocab);
            // The checkbox is read-only without the EditQuotes permission, whatever the item's
            // edit state.
            builder.AddAttribute(sequence + 5, "Disabled", permMethods.Permission.EditQuotes);
            builder.AddAttribute(sequence + 6, "renameFields", renameFields);
            builder.AddAttribute(sequence + 7, "nameOfString", nameOfString);
            // setMessageStore is handed over under blurredPassMS as a plain Action<EditContext,
            // string>.
            builder.AddAttribute(sequence + 8, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
            builder.AddAttribute(sequence + 9, "defaultNameOfString", defaultNameOfString);
            // value is the item's nullable flag, so a null ProvisionalSum, PrimeCost or
            // AppearOnForm reaches the checkbox as null rather than false.
            builder.AddAttribute(sequence + 10, "CustomCheckBoxValue", value);
            // The new value is written back through the caller's setter, such as value =>
            // quoteitemdataValue.PrimeCost = value, and the component then renders again.
            builder.AddAttribute(sequence + 11, "CustomCheckBoxValueChanged", EventCallback.Factory.Create<bool?>(this, valueChanged));
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// When id, style or title is null, that attribute is left out and its sequence number is
        /// simply skipped. Blazor allows gaps in sequence numbers, but the order must keep
        /// increasing.
        /// </summary>
        private void AddTakeOffButton(RenderTreeBuilder builder, int sequence, string id, string style, string title, RenderFragment content)
        {
            // With sequence 2336, the provider uses 2336 to 2338 and the button 2339 to 2349
            // inside the provider's fragment. The id at 2340 and the title at 2348 are skipped,
            // because both are null for the mobile view button.
            builder.OpenComponent<MatThemeProvider>(sequence);
            builder.AddAttribute(sequence + 1, "Theme", theme);
            builder.AddAttribute(sequence + 2, "ChildContent", (RenderFragment)(providerBuilder =>
            {
                providerBuilder.OpenComponent<MatButton>(sequence + 3);
                if (id != null)
                {
                    providerBuilder.AddAttribute(sequence + 4, "id", id);
                }
                // tkoflash switches on the glowing highlightT animation defined in PartEditStyles.
                providerBuilder.AddAttribute(sequence + 5, "Class", tkoflash ? "highlightT mr-2" : "mr-2");
                if (style != null)
                {
                    providerBuilder.AddAttribute(sequence + 6, "Style", style);
                }
                providerBuilder.AddAttribute(sequence + 7, "Raised", true);
                providerBuilder.AddEventStopPropagationAttribute(sequence + 8, "onclick", true);
                // The button opens the take-off on mouseup, while the click is stopped at the
                // button. A click therefore opens the take-off without also triggering the row's
                // handler.
                providerBuilder.AddAttribute(sequence + 9, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(this, args => listViewTakeOffClicked(args, quoteitemdataValue, ordercat)));
                providerBuilder.AddEventPreventDefaultAttribute(sequence + 10, "onkeypress", true);
                providerBuilder.AddAttribute(sequence + 11, "type", "button");
                if (title != null)
                {
                    providerBuilder.AddAttribute(sequence + 12, "title", title);
                }
                // content is the caller's fragment: either the "Measure" text or the ruler icon.
                providerBuilder.AddAttribute(sequence + 13, "ChildContent", content);
                providerBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// idAttributeName is passed through as the attribute name, so the two call sites can
        /// differ in casing. The guide with id 9 targets "#CloseItem" through this value.
        /// </summary>
        private void AddCloseItemButton(RenderTreeBuilder builder, int sequence, string idAttributeName)
        {
            // sequence + 3 is skipped, and the button starts at sequence + 4 inside the provider's
            // fragment.
            builder.OpenComponent<MatThemeProvider>(sequence);
            builder.AddAttribute(sequence + 1, "Theme", theme2);
            builder.AddAttribute(sequence + 2, "ChildContent", (RenderFragment)(providerBuilder =>
            {
                providerBuilder.OpenComponent<MatButton>(sequence + 4);
                providerBuilder.AddAttribute(sequence + 5, idAttributeName, "CloseItem");
                providerBuilder.AddAttribute(sequence + 6, "Raised", false);
                providerBuilder.AddAttribute(sequence + 7, "Dense", true);
                providerBuilder.AddAttribute(sequence + 8, "Outlined", true);
                // The close button also acts on mouseup and calls listViewItemEditClicked, while
                // its click is stopped, so the row's listViewItemEditClickedMain does not run as
                // well.
                providerBuilder.AddAttribute(sequence + 9, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(this, args => listViewItemEditClicked(args, quoteitemdataValue, ordercat)));
                providerBuilder.AddEventStopPropagationAttribute(sequence + 10, "onclick", true);
                providerBuilder.AddEventPreventDefaultAttribute(sequence + 11, "onkeypress", true);
                providerBuilder.AddAttribute(sequence + 12, "type", "button");
                // && binds tighter than ||. The button is disabled if EditJobs is missing, or
                // another item is being edited while this one is not in edit mode, or the category
                // has jobs.
                providerBuilder.AddAttribute(sequence + 13, "Disabled", !permMethods.Permission.EditJobs || isEditingItem && !quoteitemdataValue.isEdit || ordercat.cathasJobs);
                providerBuilder.AddAttribute(sequence + 14, "title", "Close this items edit window");
                // The caption is the item's editState text, so the label comes from the item
                // rather than from a fixed string.
                providerBuilder.AddAttribute(sequence + 15, "ChildContent", (RenderFragment)(contentBuilder => contentBuilder.AddContent(sequence + 16, quoteitemdataValue.editState)));
                providerBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Claims sequence to sequence + 6, with sequence + 1 skipped. The count and the label are
        /// separate text frames after two leading spaces, so 3 renders as "  3  submitted quotes".
        /// </summary>
        private static void AddQuoteCount(RenderTreeBuilder builder, int sequence, string style, string count, string label)
        {
            builder.OpenElement(sequence, "div");
            builder.OpenElement(sequence + 2, "p");
            builder.AddAttribute(sequence + 3, "style", style);
            builder.AddContent(sequence + 4, "  ");
            builder.AddContent(sequence + 5, count);
            builder.AddContent(sequence + 6, label);
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Plain CSS, sent as raw markup on every render. The miniBox and miniTotalBox widths
        /// change at 550, 901 and 1091 pixels, miniBoxmob is defined only below 550 pixels, and
        /// highlightT gives the take-off button its glow when tkoflash is set.
        /// </summary>
        private const string PartEditStyles = @"<style>
    html,
    body,
    #container {
        overflow: hidden;
    }

    .overlaybgPE {
        background-color: #42424255 !important;
        height: 100%;
        position: fixed;
        top: 0;
    }

    .e-listview.e-list-template .e-list-wrapper.e-list-multi-line .e-list-item-header {
        color: #cac3c3;
    }

    .e-listview.e-list-template .e-list-wrapper.e-list-multi-line .e-list-content {
        color: rgb(223 223 223 / 54%);
    }

    .mdc-button {
        min-width: 30px !important;
    }

    .boxTLeft {
        text-align: left !important;
    }

    .heightB{
        margin-top: 8px;
        height: 34px;
        margin-right: 5px;
    }

    .heightC{
        margin-top: 8px;
        height: 34px;
        margin-right: 5px;
    }

    .highlight
    {
        -webkit-animation: glowing 1500ms infinite;
        -moz-animation: glowing 1500ms infinite;
        -o-animation: glowing 1500ms infinite;
        animation: glowing 1500ms infinite;
    }

    @-webkit-keyframes glowing {
        0% { background-color: #dbf5db; -webkit-box-shadow: 0 0 3px #dbf5db; }
        50% { background-color: #dbf5db; -webkit-box-shadow: 0 0 40px #9ce99c; }
        100% { background-color: #dbf5db; -webkit-box-shadow: 0 0 3px #dbf5db; }
    }

    @-moz-keyframes glowing {
        0% { background-color: #dbf5db; -moz-box-shadow: 0 0 3px #dbf5db; }
        50% { background-color: #dbf5db; -moz-box-shadow: 0 0 40px #9ce99c; }
        100% { background-color: #dbf5db; -moz-box-shadow: 0 0 3px #dbf5db; }
    }

    @-o-keyframes glowing {
        0% { background-color: #dbf5db; box-shadow: 0 0 3px #dbf5db; }
        50% { background-color: #dbf5db; box-shadow: 0 0 40px #9ce99c; }
        100% { background-color: #dbf5db; box-shadow: 0 0 3px #dbf5db; }
    }

    @keyframes glowing {
        0% { background-color: #dbf5db; box-shadow: 0 0 3px #dbf5db; }
        50% { background-color: #dbf5db; box-shadow: 0 0 40px #9ce99c; }
        100% { background-color: #dbf5db; box-shadow: 0 0 3px #dbf5db; }
    }

    .highlightT
    {
        -webkit-animation: glowingT 1500ms infinite;
        -moz-animation: glowingT 1500ms infinite;
        -o-animation: glowingT 1500ms infinite;
        animation: glowingT 1500ms infinite;
    }

    @-webkit-keyframes glowingT {
        0% { background-color: #adcddc; -webkit-box-shadow: 0 0 3px #adcddc; }
        50% { background-color: #adcddc; -webkit-box-shadow: 0 0 40px #03a9f4; }
        100% { background-color: #adcddc; -webkit-box-shadow: 0 0 3px #adcddc; }
    }

    @-moz-keyframes glowingT {
        0% { background-color: #adcddc; -moz-box-shadow: 0 0 3px #adcddc; }
        50% { background-color: #adcddc; -moz-box-shadow: 0 0 40px #03a9f4; }
        100% { background-color: #adcddc; -moz-box-shadow: 0 0 3px #adcddc; }
    }

    @-o-keyframes glowingT {
        0% { background-color: #adcddc; box-shadow: 0 0 3px #adcddc; }
        50% { background-color: #adcddc; box-shadow: 0 0 40px #03a9f4; }
        100% { background-color: #adcddc; box-shadow: 0 0 3px #adcddc; }
    }

    @keyframes glowingT {
        0% { background-color: #adcddc; box-shadow: 0 0 3px #adcddc; }
        50% { background-color: #adcddc; box-shadow: 0 0 40px #03a9f4; }
        100% { background-color: #adcddc; box-shadow: 0 0 3px #adcddc; }
    }

    .cbheightB{
        margin-top: 10px;
    }

    .CLRBut{
        height: 36px;
        padding-top: 0px;
        margin-top: 0px;
        font-size: small;
        padding-left: 0px !important;
        width: 25px;
        font-size: larger;
    }

    .CLRButl{
        height: 36px;
        padding-top: 0px;
        margin-top: 0px;
        font-size: small;
        padding-left: 0px !important;
        width: 35px;
        font-size: larger;
    }

    .democontentwarnItem {
        display: flex;
        align-items: center;
        justify-content: center;
        height: 100%;
    }

    .e-tooltip-css-highZZItem {
        border: none !important;
        background-color: #03a9f48a !important;
        opacity: 1 !important;
        z-index: 1801 !important;
    }

    .infowarnItem {
        padding-left: 5px;
        padding-right: 5px;
    }

    .butItem {
        font-size: x-small !important;
    }

    .miniBoxSmall {
        background: #163A50;
        padding: 10px;
        min-width: 240px;
        max-width: 240px;
        border-radius: 5px;
        text-align: right;
    }

    @media only screen and (min-width: 1091px) {
        .miniBox {
            background: #163A50;
            padding: 10px;
            min-width: 170px;
            max-width: 170px;
            border-radius: 5px;
        }

        .miniTotalBox {
            background:#0A324B; padding:10px;min-width: 180px;max-width: 180px;border-radius: 5px;
        }
    }

    @media only screen and (max-width: 1090px) and (min-width: 901px) {
        .miniBox {
            background: #163A50;
            padding: 10px;
            min-width: 120px;
            max-width: 150px;
            border-radius: 5px;
        }

        .miniTotalBox {
            background:#0A324B; padding:10px;min-width: 140px;max-width: 140px;border-radius: 5px;
        }
    }

    @media only screen and (max-width: 900px) and (min-width: 550px) {
        .miniBox {
            background: #163A50;
            padding: 10px;
            min-width: 76px;
            max-width: 130px;
            border-radius: 5px;
        }

        .miniTotalBox {
            background:#0A324B; padding:10px;min-width: 130px;max-width: 130px;border-radius: 5px;
        }
    }

    @media only screen and (max-width: 549px) {
        .miniBox {
            background:#163A50; padding:5px;min-width: 74px;max-width: 106px;border-radius: 5px;
        }

        .miniBoxmob {
            background:#163A50; padding:5px;min-width: 74px;max-width: 100%;border-radius: 5px;
        }

        .miniTotalBox {
            background:#0A324B; padding:5px;min-width: 96px;max-width: 106px;border-radius: 5px;
        }
    }

    .borderH{
        border: #f45b03;
        border-width: 1.5px;
        border-style: groove;
    }
</style>";
    }
}
