#pragma warning disable 1591

namespace mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages.DetailsPages
{
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Forms;
    using Microsoft.AspNetCore.Components.Rendering;
    using Microsoft.AspNetCore.Components.Routing;
    using Microsoft.AspNetCore.Components.Web;
    using Microsoft.AspNetCore.Components.Web.Virtualization;
    using Microsoft.JSInterop;
    using Syncfusion.Blazor.Inputs;
    using Syncfusion.Blazor.Navigations;
    using MatBlazor;
    using System;
    using System.Linq;
    using System.Net.Http;
    using System.Runtime.InteropServices.JavaScript;
    using Syncfusion.Blazor.Grids;
    using mibetix.shared.ModelsCore;

    [Route("/Work/EstimatesPages/EstimatesPartsPage")]
    public partial class EstimatesPartsPage : ComponentBase, IDisposable, IAsyncDisposable
    {
        private sealed partial class aei
        {
            /// <summary>
            /// Writes frames into __builder4 in one pass; every OpenElement or OpenComponent must
            /// be matched by a Close call in the same branch, or the rest of the tree nests
            /// wrongly.
            /// </summary>
            internal void hlb(RenderTreeBuilder __builder4)
            {
                // Reads selectedCat.OrderCatID before anything is emitted, tolerating a null
                // selectedCat, which the null check further down handles.
                _ = selectedCat?.OrderCatID;
                // The literal numbers are sequence positions Blazor uses to match frames between
                // renders; each call keeps its own fixed value, they only need to rise through the
                // method, and gaps such as 992 to 994 are allowed.
                __builder4.OpenElement(969, "div");
                __builder4.AddAttribute(970, "class", "row ml-2 mt-2 mb-3");
                __builder4.AddAttribute(971, "style", "background: #383838; padding-left: 10px;border-radius: 5px;");
                // Both header blocks depend on the same catInfovios flag; when it is false the
                // styled header div is still emitted, just empty.
                if (hjp.catInfovios)
                {
                    __builder4.OpenElement(972, "div");
                    __builder4.AddAttribute(973, "style", " width: 285px;");
                    __builder4.OpenComponent<SfTextBox>(974);
                    __builder4.AddComponentParameter(975, "Placeholder", "Rename Trade");
                    __builder4.AddComponentParameter(976, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Always);
                    // The changed-event arguments are discarded; valchangeMob is given the
                    // category entry whose OrderCatID equals the selected one.
                    __builder4.AddComponentParameter(977, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.ChangedEventArgs>(hjp, new Action(() => hjp.valchangeMob(hjp._ordercats.FirstOrDefault(x => x.OrderCatID == selectedCat.OrderCatID)))));
                    // Stopping click propagation keeps clicks inside the text box from reaching
                    // click handlers on enclosing elements.
                    __builder4.AddEventStopPropagationAttribute(978, "onclick", true);
                    // Value, ValueChanged and ValueExpression together form a two-way binding, and
                    // ValueChanged assigns the typed text straight to Name on the shared category
                    // object.
                    __builder4.AddComponentParameter(979, "Value", hjp._ordercats.FirstOrDefault(x => x.OrderCatID == selectedCat.OrderCatID).Name);
                    __builder4.AddComponentParameter(980, "ValueChanged", EventCallback.Factory.Create<string>(hjp, new Action<string>(value => hjp._ordercats.FirstOrDefault(x => x.OrderCatID == selectedCat.OrderCatID).Name = value)));
                    __builder4.AddComponentParameter(981, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => hjp._ordercats.FirstOrDefault(x => x.OrderCatID == selectedCat.OrderCatID).Name));
                    __builder4.CloseComponent();
                    __builder4.CloseElement();
                }
                if (hjp.catInfovios)
                {
                    __builder4.OpenElement(982, "div");
                    __builder4.AddAttribute(983, "style", " width: 285px;");
                    // The button group needs a category with no jobs, loaded PageData, and
                    // isRequest not equal to true; a null isRequest passes like false.
                    if (!hjp._ordercats.FirstOrDefault(x => x.OrderCatID == selectedCat.OrderCatID).cathasJobs && hjp.PageData != null && hjp.PageData.isRequest != true)
                    {
                        __builder4.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(984);
                        // The action is wired to mouse-up, while click propagation is stopped and
                        // key-press default is suppressed, so the button's own click does not
                        // bubble.
                        __builder4.AddComponentParameter(985, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(hjp, new Action<MouseEventArgs>(hjp.CreatQuoteCatItemDetailsMob)));
                        // The add button is greyed out while isEditingItem is true.
                        __builder4.AddComponentParameter(986, "Disabled", hjp.isEditingItem);
                        __builder4.AddComponentParameter(987, "title", "Adding a new trade group\nThis add a new group category below");
                        __builder4.AddEventStopPropagationAttribute(988, "onclick", true);
                        __builder4.AddEventPreventDefaultAttribute(989, "onkeypress", true);
                        __builder4.AddComponentParameter(990, "type", "button");
                        __builder4.AddComponentParameter(991, "CssClass", "e-info mr-1 mb-2");
                        __builder4.AddAttribute(992, "ChildContent", new RenderFragment(ada.gvg.hdf));
                        __builder4.CloseComponent();
                        // The three further buttons appear only when the category list holds at
                        // least one entry.
                        if (hjp._ordercats.Count > 0)
                        {
                            __builder4.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(994);
                            __builder4.AddComponentParameter(995, "id", "selectcat");
                            __builder4.AddComponentParameter(996, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(hjp, new Action<MouseEventArgs>(hlj)));
                            // Disabled when the user lacks DeleteQuotes permission or the category
                            // picked by hlm has jobs.
                            __builder4.AddComponentParameter(997, "Disabled", !hjp.permMethods.Permission.DeleteQuotes || hjp._ordercats.FirstOrDefault(hlm).cathasJobs);
                            __builder4.AddEventStopPropagationAttribute(998, "onclick", true);
                            __builder4.AddEventPreventDefaultAttribute(999, "onkeypress", true);
                            __builder4.AddComponentParameter(1000, "type", "button");
                            __builder4.AddComponentParameter(1001, "CssClass", "e-success mr-1 mb-2 ");
                            __builder4.AddAttribute(1002, "ChildContent", new RenderFragment(ada.gvg.hdg));
                            __builder4.CloseComponent();
                            __builder4.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(1004);
                            __builder4.AddComponentParameter(1005, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(hjp, new Action<MouseEventArgs>(hln)));
                            // Uses the same DeleteQuotes rule as the previous button, but picks
                            // its category with hlq.
                            __builder4.AddComponentParameter(1006, "Disabled", !hjp.permMethods.Permission.DeleteQuotes || hjp._ordercats.FirstOrDefault(hlq).cathasJobs);
                            __builder4.AddEventStopPropagationAttribute(1007, "onclick", true);
                            __builder4.AddEventPreventDefaultAttribute(1008, "onkeypress", true);
                            __builder4.AddComponentParameter(1009, "type", "button");
                            __builder4.AddComponentParameter(1010, "CssClass", "e-info mr-1 mb-2");
                            __builder4.AddAttribute(1011, "ChildContent", new RenderFragment(ada.gvg.hdh));
                            __builder4.CloseComponent();
                            __builder4.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(1013);
                            __builder4.AddComponentParameter(1014, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(hjp, new Action<MouseEventArgs>(hlr)));
                            // Unlike the two before it, this button depends on EditQuotes, with
                            // hlu picking the category.
                            __builder4.AddComponentParameter(1015, "Disabled", !hjp.permMethods.Permission.EditQuotes || hjp._ordercats.FirstOrDefault(hlu).cathasJobs);
                            __builder4.AddEventStopPropagationAttribute(1016, "onclick", true);
                            __builder4.AddEventPreventDefaultAttribute(1017, "onkeypress", true);
                            __builder4.AddComponentParameter(1018, "type", "button");
                            __builder4.AddComponentParameter(1019, "CssClass", "e-info mr-1 mb-2");
                            __builder4.AddAttribute(1020, "ChildContent", new RenderFragment(ada.gvg.hdi));
                            __builder4.CloseComponent();
                        }
                    }
                    __builder4.CloseElement();
                }
                // Closes the header div from the top of the method, whichever flag branches ran.
                __builder4.CloseElement();
                // Nothing below the header is emitted unless a category is selected.
                if (selectedCat != null)
                {
                    __builder4.OpenElement(1022, "div");
                    // A null grid list is treated as still loading and shows CubeLoader; a
                    // non-null empty list falls to the else branch and gets the no-materials
                    // message further down.
                    if (hjp._ordercats.FirstOrDefault(hlv).QuoteItemsGridData == null)
                    {
                        __builder4.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.CubeLoader>(1023);
                        __builder4.CloseComponent();
                    }
                    else
                    {
                        __builder4.OpenElement(1024, "div");
                        __builder4.AddAttribute(1025, "class", "row mt-1 ml-1 mb-1");
                        // The action row is built only for categories that have no jobs.
                        if (!hjp._ordercats.FirstOrDefault(hlw).cathasJobs)
                        {
                            __builder4.OpenElement(1026, "div");
                            __builder4.AddAttribute(1027, "class", "ml-1 mb-2");
                            __builder4.OpenElement(1028, "div");
                            __builder4.AddAttribute(1029, "class", "row");
                            // Lower-casing makes the industry match case-insensitive, so "Builder"
                            // and "BUILDER" both qualify.
                            if (hjp.company.Industry.ToLower() == "builder")
                            {
                                __builder4.OpenElement(1030, "div");
                                __builder4.AddAttribute(1031, "class", "col");
                                // The flag picks one of two buttons; both wrap a parameterless
                                // Action, so the mouse event arguments are dropped before bsh or
                                // bsi runs.
                                if (hjp.catInfovios)
                                {
                                    __builder4.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(1032);
                                    __builder4.AddComponentParameter(1033, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(hjp, new Action(hjp.bsh)));
                                    __builder4.AddEventStopPropagationAttribute(1034, "onclick", true);
                                    __builder4.AddEventPreventDefaultAttribute(1035, "onkeypress", true);
                                    __builder4.AddComponentParameter(1036, "type", "button");
                                    __builder4.AddComponentParameter(1037, "CssClass", "e-info mr-1 ml-1");
                                    __builder4.AddAttribute(1038, "ChildContent", new RenderFragment(ada.gvg.hdj));
                                    __builder4.CloseComponent();
                                }
                                else
                                {
                                    __builder4.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(1040);
                                    __builder4.AddComponentParameter(1041, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(hjp, new Action(hjp.bsi)));
                                    __builder4.AddEventStopPropagationAttribute(1042, "onclick", true);
                                    __builder4.AddEventPreventDefaultAttribute(1043, "onkeypress", true);
                                    __builder4.AddComponentParameter(1044, "type", "button");
                                    __builder4.AddComponentParameter(1045, "CssClass", "e-info mr-1 ml-1");
                                    __builder4.AddAttribute(1046, "ChildContent", new RenderFragment(ada.gvg.hdk));
                                    __builder4.CloseComponent();
                                }
                                __builder4.CloseElement();
                            }
                            // True when curS is null, or when its isRequest is false or null.
                            if (!(hjp.curS != null && hjp.curS.isRequest == true))
                            {
                                // The themed block also needs a known company with a
                                // SubscriptionStatus other than zero.
                                if (hjp.company != null && hjp.company.SubscriptionStatus != 0)
                                {
                                    __builder4.OpenElement(1048, "div");
                                    __builder4.AddAttribute(1049, "class", "col");
                                    __builder4.OpenComponent<MatThemeProvider>(1050);
                                    __builder4.AddComponentParameter(1051, "Theme", hjp.theme2);
                                    // hlx supplies everything rendered inside the theme provider.
                                    __builder4.AddAttribute(1052, "ChildContent", new RenderFragment(hlx));
                                    __builder4.CloseComponent();
                                    __builder4.CloseElement();
                                }
                            }
                            // This wrapper div is emitted even when the guide inside it is
                            // skipped, so the element structure stays the same for both cases.
                            __builder4.OpenElement(1061, "div");
                            if (!(hjp.curS != null && hjp.curS.isRequest == true))
                            {
                                __builder4.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.GuideNotificationBasicMaterialsList>(1062);
                                __builder4.AddComponentParameter(1063, "guideOpened", new Action<string>(hjp.scrollOpen));
                                __builder4.AddComponentParameter(1064, "conelement", "#EstimatesPartsPage");
                                __builder4.AddComponentParameter(1065, "targetID", "#NewItemGen");
                                __builder4.AddComponentParameter(1066, "position", Syncfusion.Blazor.Popups.Position.BottomCenter);
                                __builder4.AddComponentParameter(1067, "id", "1");
                                // The guide's z-index is one above the page value: a zindex of 10
                                // gives the string "11".
                                __builder4.AddComponentParameter(1068, "zind", (hjp.zindex + 1d).ToString());
                                __builder4.AddAttribute(1069, "ChildContent", new RenderFragment(hmc));
                                // The reference capture passes the guide component instance to bsj
                                // once it is created.
                                __builder4.AddComponentReferenceCapture(1082, new Action<object>(hjp.bsj));
                                __builder4.CloseComponent();
                            }
                            // These three closes end, in order, the guide wrapper, the row div and
                            // the ml-1 container opened above.
                            __builder4.CloseElement();
                            __builder4.CloseElement();
                            __builder4.CloseElement();
                        }
                        // Ends the row div that was opened whether or not the category has jobs.
                        __builder4.CloseElement();
                        __builder4.OpenElement(1083, "div");
                        // The fixed bottom margin leaves 78px of space under the list.
                        __builder4.AddAttribute(1084, "style", "height:auto; margin-bottom:78px");
                        // The single ampersand evaluates both null checks before combining them.
                        if (hjp._ordercats != null & selectedCat != null)
                        {
                            // A Count below one means the loaded list is empty, which gets a short
                            // message instead of the list.
                            if (hjp._ordercats.FirstOrDefault(hmi).QuoteItemsGridData.Count() < 1)
                            {
                                __builder4.AddMarkupContent(1085, "<p class=\"ml-1\">No materials added for the selected trade</p>");
                            }
                            else
                            {
                                __builder4.OpenComponent<Virtualize<QuickEstimateItemSelection>>(1086);
                                // Virtualize asks hmj for slices of items as the view scrolls, and
                                // renders four extra items before and after the visible range.
                                __builder4.AddComponentParameter(1087, "ItemsProvider", new ItemsProviderDelegate<QuickEstimateItemSelection>(hmj));
                                __builder4.AddComponentParameter(1088, "OverscanCount", 4);
                                // hmk renders the markup for each item Virtualize shows.
                                __builder4.AddAttribute(1089, "ItemContent", new RenderFragment<QuickEstimateItemSelection>(hmk));
                                // bsl receives the Virtualize instance, so hjp holds a reference
                                // to the live list component.
                                __builder4.AddComponentReferenceCapture(1130, new Action<object>(hjp.bsl));
                                __builder4.CloseComponent();
                            }
                        }
                        __builder4.CloseElement();
                    }
                    // Closes the body div opened when a category is selected.
                    __builder4.CloseElement();
                }
            }
        }
    }
}
#pragma warning restore 1591
