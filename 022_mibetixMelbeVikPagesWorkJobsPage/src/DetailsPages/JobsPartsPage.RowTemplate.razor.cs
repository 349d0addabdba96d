/*
 * Renders one row of the parts list for a quick-stock selection by building the Blazor render tree
 * by hand. The row has an indented content area, the row's entity fields, and then either editable
 * numeric boxes or formatted read-only values for quantity, discount, price and cost, followed by
 * action buttons and an avatar image. RenderItem reads the row from quoteitemdata and the owning
 * page (permission checks, theme, event receiver) from page. It packs the row into a fresh
 * QuickStockItemFragments so the child-content fragments and several handlers can reach the
 * template and the row when child components invoke them later. Rows that head a bundle or trace
 * group skip the value editors and show only their group's action block. Edits flow back through
 * two-way bindings that write straight into the row object, and price, total price and cost are
 * shown only when the page's permission checks pass.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Globalization;
using System.Linq.Expressions;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Grids;
using Action = System.Action;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Notifications;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using MatBlazor;
using Microsoft.Extensions.Configuration;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using mibetix.shared;
using mibetix.shared.ModelsCore;
using mibetix.Administration;

namespace mibetix.MelbeVik.Pages.Work.JobsPages.DetailsPages
{
    public partial class JobsPartsPage : ComponentBase, IDisposable, IAsyncDisposable
    {
        private sealed partial class QuickStockItemTemplate
        {
            /// <summary>
            /// Emits the whole row into __builder3, which belongs to the caller, so every Open call
            /// here must be matched by a Close before returning or the surrounding tree is
            /// corrupted. The div opened first is closed by the very last call; the content span
            /// and the avatar image are its children. Sequence numbers are fixed literals per
            /// source location, which Blazor's diffing relies on. Each branch has its own range, so
            /// reusing or shuffling them across branches would make the renderer match unrelated
            /// frames.
            /// </summary>
            internal void RenderItem(RenderTreeBuilder __builder3)
            {
                // Lower bound given as Min to both discount editors below. It is cast to decimal?
                // at each use because those boxes are SfNumericTextBox<decimal?>.
                int minDiscount = -100000000;
                // A new fragments object is created on each render and holds the template and the
                // current row. The RenderFragment delegates made from it below (EntityFields,
                // EditActions, RowActions, MoreActions, BundleActions, TraceActions) run later
                // inside child components, so they see the row through this object and not through
                // locals of this method.
                QuickStockItemFragments fragments = new QuickStockItemFragments();
                fragments.template = this;
                fragments.currentData = quoteitemdata;

                // A row counts as a bundle or trace head only when its flag equals true. These two
                // flags decide what renders below: rows that are neither get the value editors and
                // action bar, and head rows get their group's action block. A row with both flags
                // set gets both action blocks and no editors.
                bool isBundleParent = quoteitemdata.BundleParent == true;
                bool isTraceParent = quoteitemdata.TraceParent == true;

                __builder3.OpenElement(200, "div");
                __builder3.AddAttribute(201, "class", "e-list-wrapper e-list-multi-line e-list-avatar");
                // The empty header span is static, so it is written as one markup frame instead of
                // element and attribute frames.
                __builder3.AddMarkupContent(202, "<span class=\"e-list-item-header\"></span>\n\n\n\n                                    ");

                // Members of a group that do not head it are indented with ml-3. Example:
                // BundleGroup = 4 with BundleParent false makes the first clause false, giving
                // "e-list-content ml-3". A row with neither group set, or the head of its bundle
                // with no trace group, passes both clauses and is not indented.
                string contentClass = (isBundleParent || !quoteitemdata.BundleGroup.HasValue) && (isTraceParent || !quoteitemdata.TraceGroup.HasValue)
                    ? "e-list-content"
                    : "e-list-content ml-3";

                __builder3.OpenElement(203, "span");
                __builder3.AddAttribute(204, "class", contentClass);

                __builder3.OpenElement(205, "div");
                __builder3.AddAttribute(206, "class", "row  ml-1");
                // EntityFields is wrapped in a cascading value named entityType, so any descendant
                // declaring a cascading parameter with that name receives it. The value passed
                // down is the QuickStockSelection Type object, not the row instance.
                __builder3.OpenComponent<CascadingValue<Type>>(207);
                __builder3.AddComponentParameter(208, "Value", typeof(QuickStockSelection));
                __builder3.AddComponentParameter(209, "Name", "entityType");
                __builder3.AddComponentParameter(210, "ChildContent", new RenderFragment(fragments.EntityFields));
                __builder3.CloseComponent();
                __builder3.CloseElement();

                // Editors and the action bar render only for ordinary rows. The div opened here
                // and the one opened right after it are both closed at the end of this block,
                // before the group action blocks.
                if (!isBundleParent && !isTraceParent)
                {
                    __builder3.OpenElement(912, "div");
                    __builder3.AddAttribute(913, "class", "row mt-2 ml-1");
                    __builder3.OpenElement(914, "div");
                    __builder3.AddAttribute(915, "class", "row col-md text-right");

                    // Rows inside a trace group still get a quantity box in edit mode, but with
                    // Enabled false, so the value can be seen and not changed. Rows outside a
                    // trace group get an enabled box in the else branch.
                    if (quoteitemdata.TraceGroup.HasValue)
                    {
                        __builder3.OpenElement(916, "div");
                        __builder3.AddAttribute(917, "class", "mr-3");
                        if (fragments.currentData.isEdit)
                        {
                            // When the runtime reports Android or iOS, the editor gets
                            // inputmode=numeric so the on-screen keyboard offers digits, and the
                            // spin buttons are hidden. Otherwise the same box is rendered with
                            // spin buttons. The paired branches differ only in these settings, and
                            // for discount and price also in the OnChange handler, so a change to
                            // one branch usually needs the same change in its twin.
                            if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
                            {
                                __builder3.OpenComponent<SfNumericTextBox<decimal>>(918);
                                __builder3.AddComponentParameter(919, "HtmlAttributes", new Dictionary<string, object> { { "inputmode", "numeric" } });
                                // Min 1 and Decimals 0 limit the editor to whole quantities of at
                                // least one. The read-only view still rounds to two places because
                                // Quantity is a decimal and may carry a fraction.
                                __builder3.AddComponentParameter(920, "Min", 1m);
                                __builder3.AddComponentParameter(921, "Enabled", false);
                                __builder3.AddComponentParameter(922, "Decimals", (int?)0);
                                __builder3.AddComponentParameter(923, "Width", "70px");
                                __builder3.AddComponentParameter(924, "ShowSpinButton", false);
                                __builder3.AddComponentParameter(925, "FloatLabelType", FloatLabelType.Auto);
                                __builder3.AddComponentParameter(926, "Placeholder", "Quantity");
                                __builder3.AddComponentParameter(927, "Value", quoteitemdata.Quantity);
                                // Two-way binding: ValueChanged writes straight into
                                // quoteitemdata, and ValueExpression supplies the field identifier
                                // for form validation. The callback is created on page, the parts page
                                // component, so the page re-renders after a change.
                                __builder3.AddComponentParameter(928, "ValueChanged", EventCallback.Factory.Create<decimal>(page, (decimal value) => quoteitemdata.Quantity = value));
                                __builder3.AddComponentParameter(929, "ValueExpression", (Expression<Func<decimal>>)(() => quoteitemdata.Quantity));
                                __builder3.CloseComponent();
                            }
                            else
                            {
                                __builder3.OpenComponent<SfNumericTextBox<decimal>>(930);
                                __builder3.AddComponentParameter(931, "Min", 1m);
                                __builder3.AddComponentParameter(932, "Enabled", false);
                                __builder3.AddComponentParameter(933, "Decimals", (int?)0);
                                __builder3.AddComponentParameter(934, "Width", "70px");
                                __builder3.AddComponentParameter(935, "ShowSpinButton", true);
                                __builder3.AddComponentParameter(936, "FloatLabelType", FloatLabelType.Auto);
                                __builder3.AddComponentParameter(937, "Placeholder", "Quantity");
                                __builder3.AddComponentParameter(938, "Value", quoteitemdata.Quantity);
                                __builder3.AddComponentParameter(939, "ValueChanged", EventCallback.Factory.Create<decimal>(page, (decimal value) => quoteitemdata.Quantity = value));
                                __builder3.AddComponentParameter(940, "ValueExpression", (Expression<Func<decimal>>)(() => quoteitemdata.Quantity));
                                __builder3.CloseComponent();
                            }
                        }
                        else
                        {
                            __builder3.AddMarkupContent(941, "<span style=\"color:white !important; font-weight:500;font-size: 14px;\" class=\"row col-1 mb-1\">Quantity</span>\n                                                                ");
                            __builder3.OpenElement(942, "span");
                            __builder3.AddAttribute(943, "style", "color:white !important");
                            __builder3.AddAttribute(944, "class", "row col-1 mb-2");
                            // Math.Round with two places uses the default midpoint-to-even rule,
                            // so a stored 2.345 shows as 2.34 and 2.355 as 2.36.
                            __builder3.AddContent(945, Math.Round(quoteitemdata.Quantity, 2));
                            __builder3.CloseElement();
                        }
                        __builder3.CloseElement();
                    }
                    else
                    {
                        __builder3.OpenElement(946, "div");
                        __builder3.AddAttribute(947, "class", "mr-3");
                        if (fragments.currentData.isEdit)
                        {
                            if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
                            {
                                __builder3.OpenComponent<SfNumericTextBox<decimal>>(948);
                                __builder3.AddComponentParameter(949, "HtmlAttributes", new Dictionary<string, object> { { "inputmode", "numeric" } });
                                __builder3.AddComponentParameter(950, "Min", 1m);
                                __builder3.AddComponentParameter(951, "Decimals", (int?)0);
                                __builder3.AddComponentParameter(952, "Width", "70px");
                                __builder3.AddComponentParameter(953, "ShowSpinButton", false);
                                __builder3.AddComponentParameter(954, "FloatLabelType", FloatLabelType.Auto);
                                // Enabled is bound to isEdit, which is true on this path because
                                // the box is built only inside the isEdit branch.
                                __builder3.AddComponentParameter(955, "Enabled", fragments.currentData.isEdit);
                                __builder3.AddComponentParameter(956, "Placeholder", "Quantity");
                                __builder3.AddComponentParameter(957, "Value", quoteitemdata.Quantity);
                                __builder3.AddComponentParameter(958, "ValueChanged", EventCallback.Factory.Create<decimal>(page, (decimal value) => quoteitemdata.Quantity = value));
                                __builder3.AddComponentParameter(959, "ValueExpression", (Expression<Func<decimal>>)(() => quoteitemdata.Quantity));
                                __builder3.CloseComponent();
                            }
                            else
                            {
                                __builder3.OpenComponent<SfNumericTextBox<decimal>>(960);
                                __builder3.AddComponentParameter(961, "Min", 1m);
                                __builder3.AddComponentParameter(962, "Decimals", (int?)0);
                                __builder3.AddComponentParameter(963, "Width", "70px");
                                __builder3.AddComponentParameter(964, "ShowSpinButton", true);
                                __builder3.AddComponentParameter(965, "FloatLabelType", FloatLabelType.Auto);
                                __builder3.AddComponentParameter(966, "Enabled", fragments.currentData.isEdit);
                                __builder3.AddComponentParameter(967, "Placeholder", "Quantity");
                                __builder3.AddComponentParameter(968, "Value", quoteitemdata.Quantity);
                                __builder3.AddComponentParameter(969, "ValueChanged", EventCallback.Factory.Create<decimal>(page, (decimal value) => quoteitemdata.Quantity = value));
                                __builder3.AddComponentParameter(970, "ValueExpression", (Expression<Func<decimal>>)(() => quoteitemdata.Quantity));
                                __builder3.CloseComponent();
                            }
                        }
                        else
                        {
                            __builder3.AddMarkupContent(971, "<span style=\"color:white !important ;font-weight:500;font-size: 14px;\" class=\"row col-1 mb-1\">Quantity</span>\n                                                                ");
                            __builder3.OpenElement(972, "span");
                            __builder3.AddAttribute(973, "style", "color:white !important");
                            __builder3.AddAttribute(974, "class", "row col-1 mb-2");
                            __builder3.AddContent(975, Math.Round(quoteitemdata.Quantity, 2));
                            __builder3.CloseElement();
                        }
                        __builder3.CloseElement();
                    }

                    // Discount column, rendered for every ordinary row whether or not it is in a
                    // trace group. Discount is kept as a percentage figure: the editors show it
                    // with a literal percent sign, and the read-only branch divides it by 100
                    // before formatting.
                    __builder3.OpenElement(976, "div");
                    __builder3.AddAttribute(977, "class", "mr-3");
                    if (fragments.currentData.isEdit)
                    {
                        if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
                        {
                            __builder3.OpenComponent<SfNumericTextBox<decimal?>>(978);
                            __builder3.AddComponentParameter(979, "HtmlAttributes", new Dictionary<string, object> { { "inputmode", "numeric" } });
                            // minDiscount is the only lower bound given, so zero and negative
                            // values are accepted. Decimals 2 allows values such as 12.25 to be
                            // entered.
                            __builder3.AddComponentParameter(980, "Min", (decimal?)minDiscount);
                            __builder3.AddComponentParameter(981, "Decimals", (int?)2);
                            __builder3.AddComponentParameter(982, "Format", "0'%'");
                            __builder3.AddComponentParameter(983, "ShowSpinButton", false);
                            __builder3.AddComponentParameter(984, "Width", "90px");
                            __builder3.AddComponentParameter(985, "Enabled", fragments.currentData.isEdit);
                            __builder3.AddComponentParameter(986, "FloatLabelType", FloatLabelType.Auto);
                            // On mobile, a committed change runs OnMobileDiscountChange; on other
                            // platforms the twin box runs OnDiscountChange. Both are parameterless
                            // Actions called on the template and wrapped in callbacks owned by
                            // page. The ValueChanged binding writes Discount on its own,
                            // separately from these handlers.
                            __builder3.AddComponentParameter(987, "OnChange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(page, new Action(OnMobileDiscountChange)));
                            __builder3.AddComponentParameter(988, "Placeholder", "Discount");
                            __builder3.AddComponentParameter(989, "Value", quoteitemdata.Discount);
                            __builder3.AddComponentParameter(990, "ValueChanged", EventCallback.Factory.Create<decimal?>(page, (decimal? value) => quoteitemdata.Discount = value));
                            __builder3.AddComponentParameter(991, "ValueExpression", (Expression<Func<decimal?>>)(() => quoteitemdata.Discount));
                            __builder3.CloseComponent();
                        }
                        else
                        {
                            __builder3.OpenComponent<SfNumericTextBox<decimal?>>(992);
                            __builder3.AddComponentParameter(993, "Min", (decimal?)minDiscount);
                            __builder3.AddComponentParameter(994, "Decimals", (int?)2);
                            __builder3.AddComponentParameter(995, "Format", "0'%'");
                            __builder3.AddComponentParameter(996, "ShowSpinButton", true);
                            __builder3.AddComponentParameter(997, "Width", "90px");
                            __builder3.AddComponentParameter(998, "Enabled", fragments.currentData.isEdit);
                            __builder3.AddComponentParameter(999, "FloatLabelType", FloatLabelType.Auto);
                            __builder3.AddComponentParameter(1000, "OnChange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(page, new Action(OnDiscountChange)));
                            __builder3.AddComponentParameter(1001, "Placeholder", "Discount");
                            __builder3.AddComponentParameter(1002, "Value", quoteitemdata.Discount);
                            __builder3.AddComponentParameter(1003, "ValueChanged", EventCallback.Factory.Create<decimal?>(page, (decimal? value) => quoteitemdata.Discount = value));
                            __builder3.AddComponentParameter(1004, "ValueExpression", (Expression<Func<decimal?>>)(() => quoteitemdata.Discount));
                            __builder3.CloseComponent();
                        }
                    }
                    else
                    {
                        __builder3.AddMarkupContent(1005, "<span style=\"color:white !important;font-weight:500;font-size: 14px;\" class=\"row col-1 mb-1\">Markup</span>");
                        // A null discount shows a literal 0 instead of a formatted percentage.
                        if (quoteitemdata.Discount.HasValue)
                        {
                            __builder3.OpenElement(1006, "span");
                            __builder3.AddAttribute(1007, "style", "color:white !important");
                            __builder3.AddAttribute(1008, "class", "row col-1 mb-2");
                            // Converts the stored percentage to a fraction before formatting.
                            // Example: Discount 12.3456 becomes 0.123456, rounds to 0.123, and P1
                            // prints it as 12.3% with the current culture's spacing and symbol
                            // placement.
                            __builder3.AddContent(1009, Math.Round((quoteitemdata.Discount ?? 0) / 100, 3).ToString("P1", CultureInfo.CurrentCulture));
                            __builder3.CloseElement();
                        }
                        else
                        {
                            __builder3.AddMarkupContent(1010, "<span style=\"color:white !important\" class=\"row col-1 mb-2\">0</span>");
                        }
                    }
                    __builder3.CloseElement();
                    __builder3.AddMarkupContent(1011, "\n                                                    \n                                                    ");

                    __builder3.OpenElement(1012, "div");
                    __builder3.AddAttribute(1013, "class", "mr-3");
                    // The wrapper div for price is emitted even when GetJobPriceV returns false,
                    // leaving an empty mr-3 div in its place; only its content depends on the
                    // permission.
                    if (page.permMethods.GetJobPriceV())
                    {
                        if (fragments.currentData.isEdit)
                        {
                            if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
                            {
                                __builder3.OpenComponent<SfNumericTextBox<decimal?>>(1014);
                                __builder3.AddComponentParameter(1015, "HtmlAttributes", new Dictionary<string, object> { { "inputmode", "numeric" } });
                                __builder3.AddComponentParameter(1016, "Min", (decimal?)0m);
                                __builder3.AddComponentParameter(1017, "Decimals", (int?)2);
                                __builder3.AddComponentParameter(1018, "Format", "c2");
                                __builder3.AddComponentParameter(1019, "Width", "70px");
                                __builder3.AddComponentParameter(1020, "Placeholder", "Price");
                                __builder3.AddComponentParameter(1021, "Enabled", fragments.currentData.isEdit);
                                // Unlike the discount handlers, which are called on the template,
                                // the price OnChange handlers are methods of the fragments object
                                // built at the top of this method.
                                __builder3.AddComponentParameter(1022, "OnChange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(page, new Action(fragments.OnMobilePriceChange)));
                                __builder3.AddComponentParameter(1023, "ShowSpinButton", false);
                                __builder3.AddComponentParameter(1024, "FloatLabelType", FloatLabelType.Auto);
                                __builder3.AddComponentParameter(1025, "Value", quoteitemdata.Price);
                                __builder3.AddComponentParameter(1026, "ValueChanged", EventCallback.Factory.Create<decimal?>(page, (decimal? value) => quoteitemdata.Price = value));
                                __builder3.AddComponentParameter(1027, "ValueExpression", (Expression<Func<decimal?>>)(() => quoteitemdata.Price));
                                __builder3.CloseComponent();
                            }
                            else
                            {
                                __builder3.OpenComponent<SfNumericTextBox<decimal?>>(1028);
                                __builder3.AddComponentParameter(1029, "Min", (decimal?)0m);
                                __builder3.AddComponentParameter(1030, "Decimals", (int?)2);
                                __builder3.AddComponentParameter(1031, "Format", "c2");
                                __builder3.AddComponentParameter(1032, "Width", "70px");
                                __builder3.AddComponentParameter(1033, "Placeholder", "Price");
                                __builder3.AddComponentParameter(1034, "Enabled", fragments.currentData.isEdit);
                                __builder3.AddComponentParameter(1035, "OnChange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(page, new Action(fragments.OnPriceChange)));
                                __builder3.AddComponentParameter(1036, "ShowSpinButton", true);
                                __builder3.AddComponentParameter(1037, "FloatLabelType", FloatLabelType.Auto);
                                __builder3.AddComponentParameter(1038, "Value", quoteitemdata.Price);
                                __builder3.AddComponentParameter(1039, "ValueChanged", EventCallback.Factory.Create<decimal?>(page, (decimal? value) => quoteitemdata.Price = value));
                                __builder3.AddComponentParameter(1040, "ValueExpression", (Expression<Func<decimal?>>)(() => quoteitemdata.Price));
                                __builder3.CloseComponent();
                            }
                        }
                        else
                        {
                            __builder3.AddMarkupContent(1041, "<span style=\"color:white !important;font-weight:500;font-size: 14px;\" class=\"row col-1 mb-1\">Price</span>\n                                                                ");
                            __builder3.OpenElement(1042, "span");
                            __builder3.AddAttribute(1043, "style", "color:white !important");
                            __builder3.AddAttribute(1044, "class", "row col-1 mb-2");
                            // A null price shows as zero. For example, 19.999 rounds to 20.00
                            // before C2 applies the currency symbol and separators of
                            // CultureInfo.CurrentCulture.
                            __builder3.AddContent(1045, Math.Round(quoteitemdata.Price ?? 0, 2).ToString("C2", CultureInfo.CurrentCulture));
                            __builder3.CloseElement();
                        }
                    }
                    __builder3.CloseElement();
                    __builder3.AddMarkupContent(1046, "\n                                                    ");

                    __builder3.OpenElement(1047, "div");
                    __builder3.AddAttribute(1048, "class", "mr-3");
                    // Cost is gated by its own permission check, separate from price, so either
                    // can be visible without the other. As with price, the wrapper div renders
                    // either way. The cost editors have no OnChange handler and rely only on the
                    // two-way binding.
                    if (page.permMethods.GetJobCostV())
                    {
                        if (fragments.currentData.isEdit)
                        {
                            if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
                            {
                                __builder3.OpenComponent<SfNumericTextBox<decimal?>>(1049);
                                __builder3.AddComponentParameter(1050, "HtmlAttributes", new Dictionary<string, object> { { "inputmode", "numeric" } });
                                __builder3.AddComponentParameter(1051, "Min", (decimal?)0m);
                                __builder3.AddComponentParameter(1052, "Decimals", (int?)2);
                                __builder3.AddComponentParameter(1053, "Format", "c2");
                                __builder3.AddComponentParameter(1054, "Width", "70px");
                                __builder3.AddComponentParameter(1055, "Placeholder", "Cost");
                                __builder3.AddComponentParameter(1056, "Enabled", fragments.currentData.isEdit);
                                __builder3.AddComponentParameter(1057, "ShowSpinButton", false);
                                __builder3.AddComponentParameter(1058, "FloatLabelType", FloatLabelType.Auto);
                                __builder3.AddComponentParameter(1059, "Value", quoteitemdata.Cost);
                                __builder3.AddComponentParameter(1060, "ValueChanged", EventCallback.Factory.Create<decimal?>(page, (decimal? value) => quoteitemdata.Cost = value));
                                __builder3.AddComponentParameter(1061, "ValueExpression", (Expression<Func<decimal?>>)(() => quoteitemdata.Cost));
                                __builder3.CloseComponent();
                            }
                            else
                            {
                                __builder3.OpenComponent<SfNumericTextBox<decimal?>>(1062);
                                __builder3.AddComponentParameter(1063, "Min", (decimal?)0m);
                                __builder3.AddComponentParameter(1064, "Decimals", (int?)2);
                                __builder3.AddComponentParameter(1065, "Format", "c2");
                                __builder3.AddComponentParameter(1066, "Width", "70px");
                                __builder3.AddComponentParameter(1067, "Placeholder", "Cost");
                                __builder3.AddComponentParameter(1068, "Enabled", fragments.currentData.isEdit);
                                __builder3.AddComponentParameter(1069, "ShowSpinButton", true);
                                __builder3.AddComponentParameter(1070, "FloatLabelType", FloatLabelType.Auto);
                                __builder3.AddComponentParameter(1071, "Value", quoteitemdata.Cost);
                                __builder3.AddComponentParameter(1072, "ValueChanged", EventCallback.Factory.Create<decimal?>(page, (decimal? value) => quoteitemdata.Cost = value));
                                __builder3.AddComponentParameter(1073, "ValueExpression", (Expression<Func<decimal?>>)(() => quoteitemdata.Cost));
                                __builder3.CloseComponent();
                            }
                        }
                        else
                        {
                            __builder3.AddMarkupContent(1074, "<span style=\"color:white !important;font-weight:500;font-size: 14px;\" class=\"row col-1 mb-1\">Cost</span>\n                                                                ");
                            __builder3.OpenElement(1075, "span");
                            __builder3.AddAttribute(1076, "style", "color:white !important");
                            __builder3.AddAttribute(1077, "class", "row col-1 mb-2");
                            __builder3.AddContent(1078, Math.Round(quoteitemdata.Cost ?? 0, 2).ToString("C2", CultureInfo.CurrentCulture));
                            __builder3.CloseElement();
                        }
                    }
                    __builder3.CloseElement();

                    // Unlike the price and cost columns, this wrapper div is left out entirely
                    // when the price permission check fails.
                    if (page.permMethods.GetJobPriceV())
                    {
                        __builder3.OpenElement(1079, "div");
                        if (!fragments.currentData.isEdit)
                        {
                            // totalPrice is read as stored on the row and is not worked out here,
                            // so it is not updated from the editors until something else
                            // recomputes it. A null shows as zero after rounding to two places.
                            __builder3.AddMarkupContent(1080, "<span style=\"color: white !important; text-decoration: underline;;font-weight:500;font-size: 14px;\" class=\"row col-1 mb-1\">Total Price</span>\n                                                                    ");
                            __builder3.OpenElement(1081, "span");
                            __builder3.AddAttribute(1082, "style", "color: white !important;");
                            __builder3.AddAttribute(1083, "class", "row col-1 mb-2");
                            __builder3.AddContent(1084, Math.Round(quoteitemdata.totalPrice ?? 0, 2).ToString("C2", CultureInfo.CurrentCulture));
                            __builder3.CloseElement();
                        }
                        else
                        {
                            // While editing, the total is hidden and this 100px empty div takes
                            // its place.
                            __builder3.AddMarkupContent(1086, "<div style=\"width: 100px;\"></div>");
                        }
                        __builder3.CloseElement();
                    }

                    __builder3.OpenElement(1087, "div");
                    __builder3.AddAttribute(1088, "class", "col text-right mt-3");
                    __builder3.OpenElement(1089, "div");
                    __builder3.AddAttribute(1090, "class", "container");
                    __builder3.OpenElement(1091, "div");
                    __builder3.AddAttribute(1092, "class", "row");
                    __builder3.AddAttribute(1093, "style", "min-width: 300px !important;");
                    // EditActions renders only while editing, before RowActions and MoreActions,
                    // which render in every mode. Each is wrapped in its own MatThemeProvider
                    // given page.theme, so the Mat components inside pick up the page's theme.
                    if (fragments.currentData.isEdit)
                    {
                        __builder3.OpenComponent<MatThemeProvider>(1094);
                        __builder3.AddComponentParameter(1095, "Theme", page.theme);
                        __builder3.AddComponentParameter(1096, "ChildContent", new RenderFragment(fragments.EditActions));
                        __builder3.CloseComponent();
                    }
                    __builder3.OpenComponent<MatThemeProvider>(1103);
                    __builder3.AddComponentParameter(1104, "Theme", page.theme);
                    __builder3.AddComponentParameter(1105, "ChildContent", new RenderFragment(fragments.RowActions));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(1114, "\n\n\n\n                                                                ");
                    __builder3.OpenComponent<MatThemeProvider>(1115);
                    __builder3.AddComponentParameter(1116, "Theme", page.theme);
                    __builder3.AddComponentParameter(1117, "ChildContent", new RenderFragment(fragments.MoreActions));
                    __builder3.CloseComponent();
                    __builder3.CloseElement();
                    __builder3.CloseElement();
                    __builder3.CloseElement();

                    // These two closes end the inner column div and the mt-2 row div opened at the
                    // start of the ordinary-row block.
                    __builder3.CloseElement();
                    __builder3.CloseElement();
                }

                // Bundle heads get only the BundleActions block, in the same nested layout that
                // trace heads use below. Both blocks sit inside the content span, which closes
                // right after them.
                if (isBundleParent)
                {
                    __builder3.OpenElement(1124, "div");
                    __builder3.AddAttribute(1125, "class", "row mt-1 ml-1");
                    __builder3.OpenElement(1126, "div");
                    __builder3.OpenElement(1127, "div");
                    __builder3.AddAttribute(1128, "class", "row");
                    __builder3.OpenElement(1129, "div");
                    __builder3.AddAttribute(1130, "class", "ml-2 mt-3");
                    __builder3.OpenComponent<MatThemeProvider>(1131);
                    __builder3.AddComponentParameter(1132, "Theme", page.theme);
                    __builder3.AddComponentParameter(1133, "ChildContent", new RenderFragment(fragments.BundleActions));
                    __builder3.CloseComponent();
                    __builder3.CloseElement();
                    __builder3.CloseElement();
                    __builder3.CloseElement();
                    __builder3.CloseElement();
                }

                // Trace heads get the TraceActions block. For a row flagged as both bundle and
                // trace head, it follows the bundle block.
                if (isTraceParent)
                {
                    __builder3.OpenElement(1141, "div");
                    __builder3.AddAttribute(1142, "class", "row mt-1 ml-1");
                    __builder3.OpenElement(1143, "div");
                    __builder3.OpenElement(1144, "div");
                    __builder3.AddAttribute(1145, "class", "row");
                    __builder3.OpenElement(1146, "div");
                    __builder3.AddAttribute(1147, "class", "ml-2 mt-3");
                    __builder3.OpenComponent<MatThemeProvider>(1148);
                    __builder3.AddComponentParameter(1149, "Theme", page.theme);
                    __builder3.AddComponentParameter(1150, "ChildContent", new RenderFragment(fragments.TraceActions));
                    __builder3.CloseComponent();
                    __builder3.CloseElement();
                    __builder3.CloseElement();
                    __builder3.CloseElement();
                    __builder3.CloseElement();
                }

                // Closes the content span opened with contentClass; the avatar that follows is a
                // sibling of it inside the outer wrapper.
                __builder3.CloseElement();

                // A non-empty tempImage becomes the avatar's src and gets a mousedown handler from
                // the fragments object, with page as the callback receiver. Otherwise a
                // placeholder img with the same class and background but no src or handler is
                // emitted, so the avatar element is present in both cases.
                if (!string.IsNullOrEmpty(quoteitemdata.tempImage))
                {
                    __builder3.OpenElement(1158, "img");
                    __builder3.AddAttribute(1159, "class", "e-avatar");
                    __builder3.AddAttribute(1160, "onmousedown", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(page, new Action(fragments.OnImageMouseDown)));
                    __builder3.AddAttribute(1161, "src", quoteitemdata.tempImage);
                    __builder3.AddAttribute(1162, "style", "background:#BCBCBC");
                    __builder3.CloseElement();
                }
                else
                {
                    __builder3.AddMarkupContent(1163, "<img class=\"e-avatar\" style=\"background:#BCBCBC\">");
                }

                // Closes the outer list wrapper div opened at the start of RenderItem.
                __builder3.CloseElement();
            }
        }

        private sealed partial class QuickStockItemFragments
        {
            /// <summary>
            /// Set by RenderItem to the template instance that is rendering the row.
            /// </summary>
            public QuickStockItemTemplate template;
            /// <summary>
            /// Set by RenderItem to quoteitemdata at the start of each render. The isEdit checks in
            /// RenderItem read the row's edit state through this field.
            /// </summary>
            public QuickStockSelection currentData;
        }
    }
}
