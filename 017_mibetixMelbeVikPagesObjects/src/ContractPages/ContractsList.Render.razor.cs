/*
 * Renders the contract list page from state kept in the rest of this partial class, and stores
 * component instances back into its fields, such as mainDataGrid, searchBox and the dialogs. Flags
 * pick the branches: GridData, CanRender, CanRenderDelete, CanRenderClone, canRenderDropdowns and
 * CCg. One layout test recurs throughout: not Android, not iOS and windowWidth above 767. A render
 * therefore holds either the desktop grid with its toolbar and two pagers, or a compact header
 * over a card list. Events return through EventCallbacks bound to this page, which then re-renders
 * and re-evaluates every branch. The TypeInference helpers open CascadingValue and SfGrid with
 * inferred type arguments.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Grids;
using mibetix.shared.ModelsCore;

namespace mibetix.MelbeVik.Pages.Objects.ContractPages
{
    public partial class ContractsList : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Builds the contract list page. Until GridData is set it shows a loader. After that it
        /// shows a Syncfusion grid on wide desktop windows and a card list everywhere else. The
        /// toast, alert dialog and spinner are always rendered so their references exist before any
        /// handler uses them.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // The subscription wrapper exists only while canshowSub is true. wrapSub therefore
            // holds no live instance at other times, and callers must check the flag first.
            if (canshowSub)
            {
                // Blazor's diff matches frames between renders by these sequence numbers, so each
                // number must stay tied to its place in the tree. Changing or reusing one makes
                // the renderer treat the component as new and rebuild it with fresh state. Because
                // the wrapper sits inside the canshowSub branch, turning the flag off removes and
                // disposes it. Turning the flag on again creates a new instance that remembers
                // nothing from the previous one.
                __builder.OpenComponent<mibetix.Administration.AdminPages.WrapperSubscriptionDialog>(0);
                // dialogClosed is handed over as a plain Action<bool>, not an EventCallback. When
                // the wrapper calls it, wrapClose runs directly and the page is not re-rendered
                // automatically afterwards. A change wrapClose makes to canshowSub or other page
                // state shows only after something requests a render, either from inside wrapClose
                // or from a later event on this page.
                __builder.AddComponentParameter(1, "dialogClosed", new Action<System.Boolean>(wrapClose));
                __builder.AddComponentReferenceCapture(2, (__value) => {
                    // The capture delegate runs while the renderer builds this component, after
                    // BuildRenderTree has returned. wrapSub is therefore usable from OnAfterRender
                    // or from later events, but not from code that runs earlier in the same
                    // render.
                    wrapSub = (mibetix.Administration.AdminPages.WrapperSubscriptionDialog)__value;
                }
                );
                __builder.CloseComponent();
            }
            // A single reusable toast. Its text comes from ToastContent2, and it closes by itself
            // after 5000 ms.
            __builder.OpenComponent<Syncfusion.Blazor.Notifications.SfToast>(3);
            // Title and Icon are fixed, so every message shown through this toast carries the same
            // "Info" heading and icon class. Only the body text varies, through ToastContent2.
            __builder.AddComponentParameter(4, "Title", "Info");
            __builder.AddComponentParameter(5, "Timeout", 5000);
            __builder.AddComponentParameter(6, "Icon", "e-meeting");
            // ToastContent2 is read each time the page renders. A handler that stores new text in
            // that field hands it to the toast on the page's next render, not at the moment the
            // field is assigned.
            __builder.AddComponentParameter(7, "Content", ToastContent2);
            __builder.AddAttribute(8, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                // Both animation settings sit inside ToastAnimationSettings as child content. They
                // decide only how the toast fades in and out. How long it stays is set by the 5000
                // ms timeout above.
                __builder2.OpenComponent<Syncfusion.Blazor.Notifications.ToastAnimationSettings>(9);
                __builder2.AddAttribute(10, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<Syncfusion.Blazor.Notifications.ToastShowAnimationSettings>(11);
                    __builder3.AddComponentParameter(12, "Effect", Syncfusion.Blazor.Notifications.ToastEffect.FadeIn);
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(13, "\n        ");
                    __builder3.OpenComponent<Syncfusion.Blazor.Notifications.ToastHideAnimationSettings>(14);
                    __builder3.AddComponentParameter(15, "Effect", Syncfusion.Blazor.Notifications.ToastEffect.FadeOut);
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(16, "\n    ");
                __builder2.OpenComponent<Syncfusion.Blazor.Notifications.ToastPosition>(17);
                // Only the horizontal position is set, so the toast keeps its default vertical
                // placement. "Right" pins it to the right edge whatever the layout branch below.
                __builder2.AddComponentParameter(18, "X", "Right");
                __builder2.CloseComponent();
            }
            ));
            __builder.AddComponentReferenceCapture(19, (__value) => {
                // ToastObj2 is captured outside every conditional branch, so it is assigned on the
                // first render and keeps pointing at the same toast for the page's lifetime. The
                // grid, list, dialog and dropdown fields differ: they depend on flags and layout
                // and can be absent in a given render.
                ToastObj2 = (Syncfusion.Blazor.Notifications.SfToast)__value;
            }
            );
            __builder.CloseComponent();
            __builder.AddMarkupContent(20, "\n\n\n");
            // The alert dialog is always present so any handler can show it through AlertDialogs
            // without waiting for a re-render.
            __builder.OpenComponent<mibetix.UIComponents.Components.GenericControls.Dialogs.AlertDialog>(21);
            // The alert's close result also arrives through a plain Action<bool>. diagClosedAlert
            // therefore runs without an automatic re-render of this page, and the bool is whatever
            // the dialog passes when it closes.
            __builder.AddComponentParameter(22, "dialogClosed", new Action<System.Boolean>(diagClosedAlert));
            __builder.AddComponentReferenceCapture(23, (__value) => {
                AlertDialogs = (mibetix.UIComponents.Components.GenericControls.Dialogs.AlertDialog)__value;
            }
            );
            __builder.CloseComponent();
            __builder.AddMarkupContent(24, "\n\n");
            // This wrapper div holds only containerT and the spinner. It is written before the
            // heading and the loader branch, so the spinner exists in every render, whether or not
            // GridData has loaded.
            __builder.OpenElement(25, "div");
            // containerT is an empty target element kept next to the spinner. The spinner uses the
            // overlay class so it can cover the page while work runs.
            __builder.AddMarkupContent(26, "<div id=\"containerT\"></div>\n    ");
            // SpinnerObj is captured unconditionally. Handlers can show or hide the overlay while
            // the loader branch is active, as well as after the grid or list is drawn. Size is
            // passed as the string "80", not as a number.
            __builder.OpenComponent<Syncfusion.Blazor.Spinner.SfSpinner>(27);
            __builder.AddComponentParameter(28, "Size", "80");
            __builder.AddComponentParameter(29, "CssClass", "e-spin-overlay");
            __builder.AddComponentReferenceCapture(30, (__value) => {
                SpinnerObj = (Syncfusion.Blazor.Spinner.SfSpinner)__value;
            }
            );
            __builder.CloseComponent();
            __builder.CloseElement();
            // The heading appears only once data has loaded. Phones get an h3 in white because the
            // mobile header sits on a dark background, while desktop gets a dark h2.
            switch(GridData != null) {
            case true:
                // This heading test reads only the OS and ignores windowWidth, unlike the layout
                // tests further down. A narrow desktop window therefore gets the dark h2, even
                // though the header row, list and pagers below switch to the compact layout.
                switch(!System.OperatingSystem.IsAndroid() && !(System.OperatingSystem.IsIOS())) {
                case true:
                    __builder.AddMarkupContent(31, "<h2 style=\"color: #212529;font-weight: 400;\">Contracts</h2>");
                    break;
                default:
                    // OperatingSystem.IsAndroid and IsIOS describe the platform the .NET runtime
                    // itself runs on, not the device of a remote browser. This white h3 appears
                    // only where the runtime is on a phone OS. Everywhere else the dark h2 is
                    // used, and the remaining layout choices on the page depend on windowWidth
                    // alone.
                    __builder.AddMarkupContent(32, "<h3 style=\"color: #ffffff\">Contracts</h3>");
                    break;
                }
                break;
            }
            // A null GridData means loading. An empty list still takes the default branch, so the
            // grid's empty-record template or the list's no-records template shows instead of the
            // loader.
            switch(GridData == null) {
            case true:
                // CubeLoader takes no parameters here. While it shows, the whole data area is left
                // out: dialogs, the New button, quick view, search, pagers, grid and list. None of
                // their reference fields is assigned by such a render, so they keep whatever an
                // earlier render gave them.
                __builder.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.CubeLoader>(33);
                __builder.CloseComponent();
                break;
            default:
                __builder.OpenElement(34, "div");
                // The outer wrapper is one viewport tall. The style block sets body overflow-y to
                // hidden, so the page itself does not scroll vertically. Rows beyond the visible
                // area are reached by scrolling inside the grid or the list box, and both take
                // height 100% of their container.
                __builder.AddAttribute(35, "style", "height:100vh;width:100%;");
                __builder.OpenElement(36, "div");
                // screenwidth gets its height from the media queries in the style block. At 768 px
                // or wider it is the parent height minus 220 px, and below that it is the parent
                // height minus 190 px. For example, a 900 px tall viewport gives this section 680
                // px on a wide window and 710 px on a narrow one.
                __builder.AddAttribute(37, "class", "control-section screenwidth");
                __builder.OpenElement(38, "div");
                __builder.AddAttribute(39, "style", "height:100%;");
                __builder.AddAttribute(40, "class", "content-wrapper");
                __builder.OpenElement(41, "div");
                __builder.AddAttribute(42, "style", "height:100%;");
                // The delete dialog is added to the tree only while CanRenderDelete is true. It
                // reads the current selection through the cascading value "selectedConts" rather
                // than a parameter. Its close callback receives a list, so the page can tell which
                // contracts were removed.
                switch(CanRenderDelete) {
                case true:
                    // The helper places the CascadingValue at 43 and its Value, Name and
                    // ChildContent at 44, 45 and 46. IsFixed is not set, and a List is a mutable
                    // reference type. Blazor therefore treats the value as possibly changed and
                    // passes it to the dialog again on every page render, even when selectedConts
                    // is the same list.
                    __Blazor.mibetix.MelbeVik.Pages.Objects.ContractPages.ContractsList.TypeInference.CreateCascadingValue_0<List<Customers_Contracts>>(__builder, 43, 44, selectedConts, 45, "selectedConts", 46, (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                        __builder2.OpenComponent<ContractsDelete>(47);
                        // As with the other dialogs, the close callback is a plain Action.
                        // deleteDialogClosed runs inside the dialog's own call, and the page does
                        // not re-render by itself afterwards. A refresh of GridData, the pager or
                        // the selection has to be requested from that handler or from a later
                        // event.
                        __builder2.AddComponentParameter(48, "dialogClosed", new Action<List<Customers_Contracts>>(deleteDialogClosed));
                        __builder2.AddComponentReferenceCapture(49, (__value) => {
                            // DeleteDialog is assigned only in a render where CanRenderDelete is
                            // true. Code that opens the dialog has to set the flag, let the page
                            // render, and call into DeleteDialog after that. A call made in the
                            // same step that sets the flag reaches whatever the field held before,
                            // which may be null.
                            DeleteDialog = (ContractsDelete)__value;
                        }
                        );
                        __builder2.CloseComponent();
                    }
                    ));
                    break;
                }
                // The clone dialog shares the same cascaded selection list as the delete dialog.
                // Its close callback carries only a bool, so the page has to reload or rely on its
                // own state to reflect the clones.
                switch(CanRenderClone) {
                case true:
                    // This uses the second helper, with its own sequence numbers 50 to 53, so the
                    // clone cascade is diffed separately from the delete cascade. When both flags
                    // are true, both dialogs receive the same selectedConts instance, so a change
                    // either one makes to that list is seen by the other.
                    __Blazor.mibetix.MelbeVik.Pages.Objects.ContractPages.ContractsList.TypeInference.CreateCascadingValue_1<List<Customers_Contracts>>(__builder, 50, 51, selectedConts, 52, "selectedConts", 53, (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                        __builder2.OpenComponent<ContractsClone>(54);
                        __builder2.AddComponentParameter(55, "dialogClosed", new Action<System.Boolean>(cloneDialogClosed));
                        __builder2.AddComponentReferenceCapture(56, (__value) => {
                            // CloneDialog follows the same rule as DeleteDialog: it is assigned
                            // only after a render with CanRenderClone true. Its close handler,
                            // cloneDialogClosed, is a plain Action too, so no page render follows
                            // that call automatically.
                            CloneDialog = (ContractsClone)__value;
                        }
                        );
                        __builder2.CloseComponent();
                    }
                    ));
                    break;
                }
                // This row holds the header controls. New and quick view are on the left. On the
                // right is either the full desktop pager or the compact search box and pager. Its
                // style string depends only on the OS test, not on windowWidth, so a narrow
                // desktop window keeps the 20 px bottom margin.
                __builder.OpenElement(57, "div");
                // Phones get no bottom margin under the header row, leaving more height for the
                // card list.
                __builder.AddAttribute(58, "style", ((System.OperatingSystem.IsAndroid() || System.OperatingSystem.IsIOS()) ? "margin-bottom: 0px;width: 98vw;margin-left: -9px;" : "margin-bottom: 20px;width: 98vw;margin-left: -9px;") + " ");
                __builder.AddAttribute(59, "class", "row");
                __builder.OpenElement(60, "div");
                __builder.AddAttribute(61, "class", "col-1");
                // On its own, col-1 would be one twelfth of the row in Bootstrap's grid. The 400
                // px minimum width is what gives the New button and the 150 px quick view list
                // room to sit side by side.
                __builder.AddAttribute(62, "style", "min-width:400px");
                // The New button appears only for users allowed to create contracts. newDisabled
                // can grey it out while the button is shown.
                switch(permissionsMethods.GetContractNewP()) {
                case true:
                    __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(63);
                    // This page is the callback's receiver, so Blazor re-renders it after
                    // newEntity runs, and once more when the returned task completes if the
                    // handler is async. Every EventCallback created with this in the file follows
                    // the same rule. Handlers therefore need no explicit StateHasChanged for state
                    // they change before returning.
                    __builder.AddComponentParameter(64, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, newEntity));
                    // newDisabled greys the button out but keeps it in the tree, so newButton
                    // stays assigned. Only the permission check removes the button.
                    __builder.AddComponentParameter(65, "Disabled", newDisabled);
                    __builder.AddComponentParameter(66, "Content", "New");
                    __builder.AddComponentParameter(67, "CssClass", "e-success e-large mr-2");
                    __builder.AddComponentParameter(68, "IsPrimary", true);
                    __builder.AddComponentReferenceCapture(69, (__value) => {
                        newButton = (Syncfusion.Blazor.Buttons.SfButton)__value;
                    }
                    );
                    __builder.CloseComponent();
                    break;
                }
                // CCg being zero hides the quick view dropdown here and both search boxes below.
                // All three are gated on the same test.
                switch(CCg != 0) {
                case true:
                    // The quick view list takes a string value and ContractsList.Filter items.
                    // QuickViewVal therefore holds the chosen Filter's ID. The page size list in
                    // the filter popup uses the same Filter type and the same ID and Text mapping.
                    __builder.OpenComponent<Syncfusion.Blazor.DropDowns.SfDropDownList<System.String, ContractsList.Filter>>(70);
                    // With virtualization off, every quickViewData entry is rendered into the
                    // popup at once, not only the part that is scrolled into view.
                    __builder.AddComponentParameter(71, "EnableVirtualization", false);
                    // The ID differs by platform so the style block can colour the text.
                    // #QuickView is white on phones and #QuickView2 is dark on desktop.
                    __builder.AddComponentParameter(72, "ID", (System.OperatingSystem.IsAndroid() || System.OperatingSystem.IsIOS()) ? "QuickView" : "QuickView2");
                    __builder.AddComponentParameter(73, "Width", "150px");
                    __builder.AddComponentParameter(74, "Placeholder", "Quick View");
                    __builder.AddComponentParameter(75, "DataSource", quickViewData);
                    __builder.AddComponentParameter(76, "Value", QuickViewVal);
                    // This is two-way binding. The dropdown writes the choice into QuickViewVal
                    // through ValueChanged, and ValueExpression names that field for the binding.
                    // quickViewChange is a separate event, so a single pick updates the field and
                    // also calls the handler.
                    __builder.AddComponentParameter(77, "ValueChanged", EventCallback.Factory.CreateInferred<System.String>(this, __value => QuickViewVal = __value, QuickViewVal));
                    __builder.AddComponentParameter(78, "ValueExpression", (System.Linq.Expressions.Expression<Func<System.String>>)(() => QuickViewVal));
                    __builder.AddAttribute(79, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                        __builder2.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListEvents<System.String, ContractsList.Filter>>(80);
                        // quickViewChange receives Syncfusion's ChangeEventArgs for Filter items.
                        // These carry the chosen item and the previous one as well as the value,
                        // so the handler can read the whole Filter without looking it up in
                        // quickViewData.
                        __builder2.AddComponentParameter(81, "ValueChange", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<System.String, ContractsList.Filter>>(this, quickViewChange));
                        __builder2.CloseComponent();
                        __builder2.AddMarkupContent(82, "\n                                    ");
                        __builder2.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListFieldSettings>(83);
                        // The field settings name Filter properties by string: "ID" for the value
                        // and "Text" for the shown label. Renaming either property on Filter
                        // breaks the mapping without any compile error, and the list then shows or
                        // returns nothing useful.
                        __builder2.AddComponentParameter(84, "Value", "ID");
                        __builder2.AddComponentParameter(85, "Text", "Text");
                        __builder2.CloseComponent();
                    }
                    ));
                    __builder.AddComponentReferenceCapture(86, (__value) => {
                        // QuickViewDD is assigned only while CCg is non-zero and data has loaded.
                        // With CCg at zero, the list is never created and the field keeps whatever
                        // an earlier render gave it.
                        QuickViewDD = (Syncfusion.Blazor.DropDowns.SfDropDownList<System.String, ContractsList.Filter>)__value;
                    }
                    );
                    __builder.CloseComponent();
                    break;
                }
                __builder.CloseElement();
                // Desktop layout gets the full pager with first/last buttons and dark text. The
                // other branch is the compact mobile header, with white text and the search box
                // when CCg is non-zero. Only one of the two branches is ever in the tree.
                switch(!System.OperatingSystem.IsAndroid() && !(System.OperatingSystem.IsIOS()) && windowWidth > 767) {
                case true:
                    __builder.OpenElement(87, "div");
                    // menuState chooses the pageGapOpen or pageGapClosed class, so the pager's
                    // spacing follows the side menu state. The bottom pager repeats the same
                    // choice, so the two desktop pagers keep the same right-hand offset.
                    __builder.AddAttribute(88, "class", "col text-right " + (menuState ? "pageGapOpen" : "pageGapClosed"));
                    __builder.AddAttribute(89, "style", "min-width:300px;");
                    // The pager is only drawn when there is more than one page. With noPages 1 or
                    // 0 nothing appears, not even "1 of 1".
                    switch(noPages > 1) {
                    case true:
                        __builder.OpenElement(90, "div");
                        __builder.AddAttribute(91, "class", "pager-display mb-2");
                        // On page 1 the first and back buttons are rendered without onclick, so
                        // they look present but do nothing. Every other page wires them to
                        // MoveFirst and MoveBack. For example, with noPages 5 and currentPage 1
                        // the label reads "1 of 5" and only next and last respond.
                        switch(currentPage == 1) {
                        case true:
                            // On page 1 these two buttons still render and still take butdis. The
                            // pager therefore keeps the same four buttons and the same width on
                            // every page, and the "x of y" label does not move between pages.
                            __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(92);
                            __builder.AddComponentParameter(93, "Disabled", butdis);
                            __builder.AddComponentParameter(94, "CssClass", "e-round e-flat");
                            __builder.AddComponentParameter(95, "IconCss", "fas fa-chevron-double-left custIconSize");
                            __builder.CloseComponent();
                            __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(96);
                            __builder.AddComponentParameter(97, "Disabled", butdis);
                            __builder.AddComponentParameter(98, "CssClass", "e-round e-flat");
                            __builder.AddComponentParameter(99, "IconCss", "fas fa-chevron-left custIconSize");
                            __builder.CloseComponent();
                            break;
                        default:
                            __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(100);
                            __builder.AddComponentParameter(101, "Disabled", butdis);
                            __builder.AddComponentParameter(102, "IsPrimary", true);
                            __builder.AddComponentParameter(103, "CssClass", "e-round e-flat");
                            __builder.AddComponentParameter(104, "IconCss", "fas fa-chevron-double-left custIconSize");
                            // MoveFirst and MoveBack are wired only from page 2 onward. With
                            // noPages 5 and currentPage 3, all four buttons respond and the label
                            // reads "3 of 5".
                            __builder.AddComponentParameter(105, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, MoveFirst));
                            __builder.CloseComponent();
                            __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(106);
                            __builder.AddComponentParameter(107, "Disabled", butdis);
                            __builder.AddComponentParameter(108, "IsPrimary", true);
                            __builder.AddComponentParameter(109, "CssClass", "e-round e-outline");
                            __builder.AddComponentParameter(110, "IconCss", "fas fa-chevron-left custIconSize");
                            __builder.AddComponentParameter(111, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, MoveBack));
                            __builder.CloseComponent();
                            break;
                        }
                        __builder.OpenElement(112, "span");
                        __builder.AddAttribute(113, "class", "ml-2 mr-2");
                        __builder.AddAttribute(114, "style", "color:black");
                        // AddContent writes currentPage and noPages as text frames through
                        // ToString, with " of " as a separate frame between them. The label
                        // therefore changes on the next render after either field changes, not
                        // when the field is assigned.
                        __builder.AddContent(115, currentPage);
                        __builder.AddContent(116, " of ");
                        __builder.AddContent(117, noPages);
                        __builder.CloseElement();
                        // Next and last are live only while currentPage is below noPages. On the
                        // last page they are rendered without handlers. butdis can still disable
                        // every pager button, for instance while a load is in progress.
                        switch(currentPage < noPages) {
                        case true:
                            __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(118);
                            __builder.AddComponentParameter(119, "Disabled", butdis);
                            __builder.AddComponentParameter(120, "IsPrimary", true);
                            __builder.AddComponentParameter(121, "CssClass", "e-round e-outline");
                            __builder.AddComponentParameter(122, "IconCss", "fas fa-chevron-right custIconSize");
                            // MoveNext and MoveLast are wired only while currentPage is below
                            // noPages. With noPages 5 and currentPage 4, both respond. Once
                            // currentPage reaches 5, the default branch below draws them without
                            // handlers.
                            __builder.AddComponentParameter(123, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, MoveNext));
                            __builder.CloseComponent();
                            __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(124);
                            __builder.AddComponentParameter(125, "Disabled", butdis);
                            __builder.AddComponentParameter(126, "IsPrimary", true);
                            __builder.AddComponentParameter(127, "CssClass", "e-round e-flat");
                            __builder.AddComponentParameter(128, "IconCss", "fas fa-chevron-double-right custIconSize");
                            __builder.AddComponentParameter(129, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, MoveLast));
                            __builder.CloseComponent();
                            break;
                        default:
                            // The inert next and last buttons also drop IsPrimary. Apart from the
                            // missing onclick, that is the only difference from the live ones, so
                            // they look muted while keeping their place.
                            __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(130);
                            __builder.AddComponentParameter(131, "Disabled", butdis);
                            __builder.AddComponentParameter(132, "CssClass", "e-round e-outline");
                            __builder.AddComponentParameter(133, "IconCss", "fas fa-chevron-right custIconSize");
                            __builder.CloseComponent();
                            __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(134);
                            __builder.AddComponentParameter(135, "Disabled", butdis);
                            __builder.AddComponentParameter(136, "CssClass", "e-round e-flat");
                            __builder.AddComponentParameter(137, "IconCss", "fas fa-chevron-double-right custIconSize");
                            __builder.CloseComponent();
                            break;
                        }
                        __builder.CloseElement();
                        break;
                    }
                    __builder.CloseElement();
                    break;
                default:
                    // The compact header is used whenever the layout test fails. That includes
                    // desktop OSes with windowWidth of 767 or less, where it sits above the card
                    // list, not the grid. It carries its own search box and a shorter pager, while
                    // the grid toolbar with filters, export and batch is absent.
                    __builder.OpenElement(138, "div");
                    __builder.AddAttribute(139, "class", "col text-left");
                    __builder.AddAttribute(140, "style", "min-width:300px; margin-right:0px;margin-left: 15px;");
                    __builder.OpenElement(141, "div");
                    __builder.AddAttribute(142, "class", "row");
                    __builder.OpenElement(143, "div");
                    __builder.AddAttribute(144, "class", "col");
                    __builder.AddAttribute(145, "style", "justify-content:right; text-align:right");
                    switch(CCg != 0) {
                    case true:
                        __builder.OpenElement(146, "div");
                        __builder.AddAttribute(147, "class", "row");
                        // White text suits the dark compact header and matches the white
                        // SearchOperationsDDDCsm rules in the style block, which also make this
                        // box's background transparent.
                        __builder.AddAttribute(148, "style", "color:white");
                        __builder.OpenElement(149, "div");
                        // searchBox is also captured from the grid toolbar template. That is safe
                        // only because the mobile header and the desktop grid toolbar are mutually
                        // exclusive, so one instance at most owns the field.
                        __builder.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(150);
                        // The box is fixed at 116 px wide, slightly narrower than the 120 px
                        // toolbar search item the desktop grid uses.
                        __builder.AddComponentParameter(151, "Width", "116px");
                        __builder.AddComponentParameter(152, "Placeholder", "");
                        // searchChanged runs on ValueChange, which the box raises when an edit is
                        // committed, for example on blur. Input runs on every keystroke.
                        // searchName is kept current separately through the ValueChanged binding
                        // below.
                        __builder.AddComponentParameter(153, "ValueChange", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.ChangedEventArgs>(this, searchChanged));
                        // Both search boxes report to searchBoxCreated: this one and the one in
                        // the grid toolbar. Only one exists at a time, so the handler always sees
                        // the box of the active layout. After a layout switch a new box is built,
                        // and the handler runs again for it.
                        __builder.AddComponentParameter(154, "Created", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<object>(this, searchBoxCreated));
                        __builder.AddComponentParameter(155, "CssClass", "SearchOperationsDDDCsm");
                        __builder.AddComponentParameter(156, "ShowClearButton", true);
                        __builder.AddComponentParameter(157, "Input", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.InputEventArgs>(this, Input));
                        __builder.AddComponentParameter(158, "Value", searchName);
                        __builder.AddComponentParameter(159, "ValueChanged", EventCallback.Factory.CreateInferred<System.String>(this, __value => searchName = __value, searchName));
                        __builder.AddComponentParameter(160, "ValueExpression", (System.Linq.Expressions.Expression<Func<System.String>>)(() => searchName));
                        __builder.AddComponentReferenceCapture(161, (__value) => {
                            searchBox = (Syncfusion.Blazor.Inputs.SfTextBox)__value;
                        }
                        );
                        __builder.CloseComponent();
                        __builder.CloseElement();
                        __builder.AddMarkupContent(162, "\n                                                ");
                        __builder.OpenElement(163, "div");
                        __builder.AddAttribute(164, "title", "Search using entered text");
                        __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(165);
                        // searchEntity runs only from this icon button. Typing in the box raises
                        // Input and ValueChange instead, so text can sit in searchName without any
                        // search being started.
                        __builder.AddComponentParameter(166, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, searchEntity));
                        __builder.AddComponentParameter(167, "CssClass", "mb-1 mt-1 e-flat");
                        __builder.AddComponentParameter(168, "IsPrimary", true);
                        __builder.AddAttribute(169, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                            __builder2.AddMarkupContent(170, "<i class=\"fa fa-search fa-sm\" aria-hidden=\"true\"></i>");
                        }
                        ));
                        __builder.CloseComponent();
                        __builder.CloseElement();
                        __builder.CloseElement();
                        break;
                    }
                    __builder.CloseElement();
                    // The mobile pager drops first and last and shows "current / total" in white.
                    // With currentPage 3 and noPages 7 it reads "3 / 7".
                    switch(noPages > 1) {
                    case true:
                        __builder.OpenElement(171, "div");
                        __builder.AddAttribute(172, "class", "pager-display mb-2");
                        // On page 1 only the back button is inert. This variant has no first or
                        // last buttons, so going from page 1 to page 7 of 7 takes six presses of
                        // next.
                        switch(currentPage == 1) {
                        case true:
                            __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(173);
                            __builder.AddComponentParameter(174, "Disabled", butdis);
                            __builder.AddComponentParameter(175, "CssClass", "e-round e-flat");
                            __builder.AddComponentParameter(176, "IconCss", "fas fa-chevron-left custIconSize");
                            __builder.CloseComponent();
                            break;
                        default:
                            __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(177);
                            __builder.AddComponentParameter(178, "Disabled", butdis);
                            __builder.AddComponentParameter(179, "IsPrimary", true);
                            __builder.AddComponentParameter(180, "CssClass", "e-round e-outline");
                            __builder.AddComponentParameter(181, "IconCss", "fas fa-chevron-left custIconSize");
                            __builder.AddComponentParameter(182, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, MoveBack));
                            __builder.CloseComponent();
                            break;
                        }
                        __builder.OpenElement(183, "span");
                        __builder.AddAttribute(184, "class", "ml-2 mr-2");
                        __builder.AddAttribute(185, "style", "color:white");
                        __builder.AddContent(186, currentPage);
                        __builder.AddContent(187, " / ");
                        __builder.AddContent(188, noPages);
                        __builder.CloseElement();
                        // Same end-of-range rule as the desktop pager: next has a handler only
                        // while currentPage < noPages.
                        switch(currentPage < noPages) {
                        case true:
                            __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(189);
                            __builder.AddComponentParameter(190, "Disabled", butdis);
                            __builder.AddComponentParameter(191, "IsPrimary", true);
                            __builder.AddComponentParameter(192, "CssClass", "e-round e-outline");
                            __builder.AddComponentParameter(193, "IconCss", "fas fa-chevron-right custIconSize");
                            // The same MoveNext handler serves both layouts, and both pagers read
                            // the same currentPage and noPages. The page position shown therefore
                            // carries over when the layout changes between renders.
                            __builder.AddComponentParameter(194, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, MoveNext));
                            __builder.CloseComponent();
                            break;
                        default:
                            __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(195);
                            __builder.AddComponentParameter(196, "Disabled", butdis);
                            __builder.AddComponentParameter(197, "CssClass", "e-round e-outline");
                            __builder.AddComponentParameter(198, "IconCss", "fas fa-chevron-right custIconSize");
                            __builder.CloseComponent();
                            break;
                        }
                        __builder.CloseElement();
                        break;
                    }
                    __builder.CloseElement();
                    __builder.CloseElement();
                    break;
                }
                __builder.CloseElement();
                __builder.AddMarkupContent(199, "\n               \n\n               ");
                __builder.OpenElement(200, "div");
                // The narrower grid class applies only when the side menu is open on a wide
                // desktop window. On phones or narrow windows the list always takes full width,
                // whatever menuState says.
                __builder.AddAttribute(201, "class", menuState && !(System.OperatingSystem.IsAndroid()) && !(System.OperatingSystem.IsIOS()) && windowWidth > 767 ? "gridWidthDynamicMenu" : "gridWidthDynamicFull");
                // The 100 px minimum height keeps this container from collapsing when its parent's
                // computed height is smaller. An empty grid or list still has space to show its
                // no-records text.
                __builder.AddAttribute(202, "style", "height:100%; min-height:100px");
                // CanRender gates both the grid and the card list. While it is false the page
                // shows headers and pagers but no rows.
                switch(CanRender) {
                case true:
                    // This condition (not Android, not iOS, windowWidth above 767) must stay
                    // identical to the ones at the header row, the grid width class and the bottom
                    // pager. Together they decide which search box, which pager and which list
                    // component exist. The 767 cut-off also matches the 767/768 media queries in
                    // the style block below.
                    switch(!System.OperatingSystem.IsAndroid() && !(System.OperatingSystem.IsIOS()) && windowWidth > 767) {
                    case true:
                        // The arguments map in pairs onto the helper. In order: ID
                        // "AppDGContract", sorting on, filtering on, PrintMode.AllPages,
                        // GridLine.Both, reordering on, alternate rows off, DataSource GridData,
                        // Height 100%, column chooser on, grouping off, hover off, paging off,
                        // infinite scrolling off, Excel export on and multi-sorting on. The child
                        // content follows at 220 and the reference capture at 817. With paging
                        // off, the grid lays out every row of GridData, and the page's own pager
                        // buttons are the only paging controls shown.
                        __Blazor.mibetix.MelbeVik.Pages.Objects.ContractPages.ContractsList.TypeInference.CreateSfGrid_2<Customers_Contracts>(__builder, 203, 204, "AppDGContract", 205, true, 206, true, 207, PrintMode.AllPages, 208, GridLine.Both, 209, true, 210, false, 211, GridData, 212, "100%", 213, true, 214, false, 215, false, 216, false, 217, false, 218, true, 219, true, 220, (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                            __builder2.OpenComponent<Syncfusion.Blazor.Grids.GridTemplates>(221);
                            // This template shows only when GridData is non-null but has no rows.
                            // A null GridData takes the loader branch and never reaches the grid.
                            // The template ignores its context argument.
                            __builder2.AddAttribute(222, "EmptyRecordTemplate", (Microsoft.AspNetCore.Components.RenderFragment<EmptyRecordTemplateContext>)((context) => (__builder3) => {
                                __builder3.AddMarkupContent(223, "<span>Start by creating a new record</span>");
                            }
                            ));
                            __builder2.CloseComponent();
                            __builder2.AddMarkupContent(224, "\n\n                            ");
                            __builder2.OpenComponent<Syncfusion.Blazor.Grids.GridColumnChooserSettings>(225);
                            // The column chooser's search matches any part of a header. With the
                            // default headers, typing "Date" finds Start Date, End Date, the two
                            // billing date columns and the spare date columns.
                            __builder2.AddComponentParameter(226, "Operator", Syncfusion.Blazor.Operator.Contains);
                            __builder2.CloseComponent();
                            __builder2.AddMarkupContent(227, "\n                            ");
                            __builder2.OpenComponent<Syncfusion.Blazor.Grids.GridEvents<Customers_Contracts>>(228);
                            // onComplete runs after each grid action finishes, such as sorting,
                            // filtering or reordering. Because its receiver is this page, the page
                            // re-renders after it, along with every header control that depends on
                            // page state.
                            __builder2.AddComponentParameter(229, "OnActionComplete", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Grids.ActionEventArgs<Customers_Contracts>>(this, onComplete));
                            // Row selection is intercepted in RowSelecting by TriggerOpenB.
                            // Checkbox changes therefore pass through that handler before
                            // RowSelected or RowDeselected update the page state.
                            __builder2.AddComponentParameter(230, "RowSelecting", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Grids.RowSelectingEventArgs<Customers_Contracts>>(this, TriggerOpenB));
                            // DataBoundHandler runs each time the grid finishes binding rows from
                            // its data. That covers the first load and each later replacement of
                            // GridData that reaches the grid.
                            __builder2.AddComponentParameter(231, "DataBound", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<object>(this, DataBoundHandler));
                            // Created runs once per grid instance. A layout switch back to desktop
                            // builds a new grid, so Created, OnLoad and setColumnOrder all run
                            // again for it.
                            __builder2.AddComponentParameter(232, "Created", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<object>(this, Created));
                            // OnLoad runs setColumnOrder before the grid draws. Column order is
                            // applied from page state at load time rather than from the column
                            // declaration order below.
                            __builder2.AddComponentParameter(233, "OnLoad", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<object>(this, setColumnOrder));
                            __builder2.AddComponentParameter(234, "RowSelected", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Grids.RowSelectEventArgs<Customers_Contracts>>(this, RowSel));
                            __builder2.AddComponentParameter(235, "RowDeselected", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Grids.RowDeselectEventArgs<Customers_Contracts>>(this, RowDeSel));
                            __builder2.CloseComponent();
                            __builder2.AddMarkupContent(236, "\n\n                            ");
                            __builder2.OpenComponent<Syncfusion.Blazor.Grids.GridFilterSettings>(237);
                            // With AllowFiltering on and FilterType.Menu, every column header gets
                            // its own filter menu, which narrows rows inside the grid. These menus
                            // are separate from the toolbar popup below. In this render,
                            // arefiltersOn is read only for the toolbar icon and the Clear button.
                            __builder2.AddComponentParameter(238, "Type", Syncfusion.Blazor.Grids.FilterType.Menu);
                            __builder2.CloseComponent();
                            __builder2.AddMarkupContent(239, "\n                            ");
                            __builder2.OpenComponent<Syncfusion.Blazor.Grids.GridSelectionSettings>(240);
                            // With CheckboxOnly, clicking a row does not select it; only the
                            // checkbox column does. That keeps clicks on the View link from
                            // changing the batch selection.
                            __builder2.AddComponentParameter(241, "CheckboxOnly", true);
                            __builder2.AddComponentParameter(242, "CheckboxMode", Syncfusion.Blazor.Grids.CheckboxSelectionType.ResetOnRowClick);
                            // Multiple lets several checkboxes stay checked at once. The header
                            // checkbox of the checkbox column can check or clear every row in one
                            // step.
                            __builder2.AddComponentParameter(243, "Type", Syncfusion.Blazor.Grids.SelectionType.Multiple);
                            // PersistSelection keeps checked rows across data changes by key. It
                            // depends on CustomerContractID being marked IsPrimaryKey, so that
                            // column must stay even though it is hidden.
                            __builder2.AddComponentParameter(244, "PersistSelection", true);
                            __builder2.CloseComponent();
                            __builder2.AddMarkupContent(245, "\n\n                            ");
                            // The toolbar is declared as a child of the grid, so its items render
                            // in the grid's toolbar strip and exist only in the desktop branch. In
                            // the compact layout there are no filter, column, export, print or
                            // batch controls, and their reference fields are not assigned by that
                            // render.
                            __builder2.OpenComponent<Syncfusion.Blazor.Navigations.SfToolbar>(246);
                            __builder2.AddAttribute(247, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                                __builder3.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItems>(248);
                                __builder3.AddAttribute(249, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                                    __builder4.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItem>(250);
                                    __builder4.AddComponentParameter(251, "Type", Syncfusion.Blazor.Navigations.ItemType.Button);
                                    __builder4.AddComponentParameter(252, "TooltipText", "Filter the current grid");
                                    __builder4.AddAttribute(253, "Template", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                        __builder5.OpenElement(254, "div");
                                        // The style block targets the id menuFContracts to make
                                        // this dropdown button's background transparent. Renaming
                                        // the id silently drops that rule.
                                        __builder5.AddAttribute(255, "id", "menuFContracts");
                                        __builder5.OpenComponent<Syncfusion.Blazor.SplitButtons.SfDropDownButton>(256);
                                        __builder5.AddComponentParameter(257, "TooltipText", "Filter the current grid");
                                        // The e-caret-hide class removes the dropdown arrow, so
                                        // only the filter icon shows in the toolbar.
                                        __builder5.AddComponentParameter(258, "CssClass", "e-caret-hide");
                                        // The filter icon switches class when any filter is
                                        // active, so the user can see from the toolbar that the
                                        // list is narrowed.
                                        __builder5.AddComponentParameter(259, "IconCss", (arefiltersOn ? "e-Filter_B_on fas fa-filter" : "e-Filter_B fas fa-filter"));
                                        __builder5.AddComponentParameter(260, "IconPosition", Syncfusion.Blazor.SplitButtons.SplitButtonIconPosition.Left);
                                        // PopupContent is rebuilt on each page render. The popup
                                        // body appears or disappears as canRenderDropdowns
                                        // changes, and removing it disposes every dropdown inside.
                                        // The capture delegates only ever assign, so their fields
                                        // keep the last instances they were given.
                                        __builder5.AddAttribute(261, "PopupContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                            // The filter popup contents are built only while
                                            // canRenderDropdowns is true. All dropdown references
                                            // captured inside stay unset until then, so handlers
                                            // touching rowFilterDD and the others need that flag
                                            // set first.
                                            if (canRenderDropdowns)
                                            {
                                                __builder6.OpenElement(262, "div");
                                                // The style block gives dropDownFilterContracts a 10
                                                // px margin and a 300 px minimum width, which sets
                                                // the size of the filter popup's content.
                                                __builder6.AddAttribute(263, "id", "dropDownFilterContracts");
                                                __builder6.OpenComponent<Syncfusion.Blazor.DropDowns.SfDropDownList<System.String, ContractsList.Filter>>(264);
                                                __builder6.AddComponentParameter(265, "EnableVirtualization", false);
                                                __builder6.AddComponentParameter(266, "Placeholder", "Page Size");
                                                // Page size choice. The value is a string ID taken
                                                // from rowFilterData and the visible text from its
                                                // Text field.
                                                __builder6.AddComponentParameter(267, "DataSource", rowFilterData);
                                                __builder6.AddComponentParameter(268, "Value", rowVal);
                                                __builder6.AddComponentParameter(269, "ValueChanged", EventCallback.Factory.CreateInferred<System.String>(this, __value => rowVal = __value, rowVal));
                                                __builder6.AddComponentParameter(270, "ValueExpression", (System.Linq.Expressions.Expression<Func<System.String>>)(() => rowVal));
                                                __builder6.AddAttribute(271, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder7) => {
                                                    __builder7.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListEvents<System.String, ContractsList.Filter>>(272);
                                                    // onRowFilterChange handles ValueChange for the page
                                                    // size list, and rowsSelect handles OnValueSelect,
                                                    // which Syncfusion raises when an item is picked in
                                                    // the popup. Both can run for one pick, and rowVal
                                                    // is written separately through the binding above.
                                                    __builder7.AddComponentParameter(273, "ValueChange", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<System.String, ContractsList.Filter>>(this, onRowFilterChange));
                                                    __builder7.AddComponentParameter(274, "OnValueSelect", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.SelectEventArgs<ContractsList.Filter>>(this, rowsSelect));
                                                    __builder7.CloseComponent();
                                                    __builder7.AddMarkupContent(275, "\n                                                                    ");
                                                    __builder7.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListFieldSettings>(276);
                                                    __builder7.AddComponentParameter(277, "Value", "ID");
                                                    __builder7.AddComponentParameter(278, "Text", "Text");
                                                    __builder7.CloseComponent();
                                                }
                                                ));
                                                __builder6.AddComponentReferenceCapture(279, (__value) => {
                                                    rowFilterDD = (Syncfusion.Blazor.DropDowns.SfDropDownList<System.String, ContractsList.Filter>)__value;
                                                }
                                                );
                                                __builder6.CloseComponent();
                                                __builder6.AddMarkupContent(280, "\n\n\n\n\n                                                                ");
                                                // The contract type list binds a string value to
                                                // Customers_Contracts_Types items. ShowClearButton
                                                // lets the user set ContractsTypeVal back to null,
                                                // which is the state with no type chosen.
                                                __builder6.OpenComponent<Syncfusion.Blazor.DropDowns.SfDropDownList<System.String, mibetix.shared.ModelsCore.Customers_Contracts_Types>>(281);
                                                __builder6.AddComponentParameter(282, "EnableVirtualization", false);
                                                __builder6.AddComponentParameter(283, "ShowClearButton", true);
                                                __builder6.AddComponentParameter(284, "Placeholder", "Contract Types");
                                                __builder6.AddComponentParameter(285, "DataSource", _contractsTypes);
                                                __builder6.AddComponentParameter(286, "Value", ContractsTypeVal);
                                                __builder6.AddComponentParameter(287, "ValueChanged", EventCallback.Factory.CreateInferred<System.String>(this, __value => ContractsTypeVal = __value, ContractsTypeVal));
                                                __builder6.AddComponentParameter(288, "ValueExpression", (System.Linq.Expressions.Expression<Func<System.String>>)(() => ContractsTypeVal));
                                                __builder6.AddAttribute(289, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder7) => {
                                                    __builder7.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListEvents<System.String, mibetix.shared.ModelsCore.Customers_Contracts_Types>>(290);
                                                    __builder7.AddComponentParameter(291, "ValueChange", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<System.String, mibetix.shared.ModelsCore.Customers_Contracts_Types>>(this, onrowFilterContractTypesChange));
                                                    // rowsSelectCCT handles OnValueSelect and
                                                    // onrowFilterContractTypesChange handles ValueChange
                                                    // for this list alone. Every list in the popup has
                                                    // its own pair of handlers, except Expiring and Not
                                                    // Started, which share an OnValueSelect handler.
                                                    __builder7.AddComponentParameter(292, "OnValueSelect", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.SelectEventArgs<mibetix.shared.ModelsCore.Customers_Contracts_Types>>(this, rowsSelectCCT));
                                                    __builder7.CloseComponent();
                                                    __builder7.AddMarkupContent(293, "\n                                                                    ");
                                                    __builder7.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListFieldSettings>(294);
                                                    // ContractTypeID and Name are
                                                    // Customers_Contracts_Types property names given as
                                                    // strings. ContractsTypeVal receives the chosen
                                                    // item's ContractTypeID, and the visible text is the
                                                    // item's Name.
                                                    __builder7.AddComponentParameter(295, "Value", "ContractTypeID");
                                                    __builder7.AddComponentParameter(296, "Text", "Name");
                                                    __builder7.CloseComponent();
                                                }
                                                ));
                                                __builder6.AddComponentReferenceCapture(297, (__value) => {
                                                    contractTypeFilterDD = (Syncfusion.Blazor.DropDowns.SfDropDownList<System.String, mibetix.shared.ModelsCore.Customers_Contracts_Types>)__value;
                                                }
                                                );
                                                __builder6.CloseComponent();
                                                __builder6.AddMarkupContent(298, "\n\n\n\n\n\n                                                                ");
                                                // The customer filter uses a nullable int key.
                                                // Clearing it sets ContractCustomerTypeVal to null,
                                                // which means no customer filter.
                                                __builder6.OpenComponent<Syncfusion.Blazor.DropDowns.SfDropDownList<System.Nullable<System.Int32>, mibetix.shared.ModelsEx.MiniCustomer>>(299);
                                                __builder6.AddComponentParameter(300, "EnableVirtualization", false);
                                                // AllowFiltering is off, so the customer list has no
                                                // search box of its own and the user scrolls through
                                                // all of _contractCustomerTypes. With virtualization
                                                // off as well, every customer is rendered into the
                                                // popup at once.
                                                __builder6.AddComponentParameter(301, "AllowFiltering", false);
                                                __builder6.AddComponentParameter(302, "ShowClearButton", true);
                                                __builder6.AddComponentParameter(303, "Placeholder", "Customer");
                                                __builder6.AddComponentParameter(304, "DataSource", _contractCustomerTypes);
                                                __builder6.AddComponentParameter(305, "Value", ContractCustomerTypeVal);
                                                __builder6.AddComponentParameter(306, "ValueChanged", EventCallback.Factory.CreateInferred<System.Nullable<System.Int32>>(this, __value => ContractCustomerTypeVal = __value, ContractCustomerTypeVal));
                                                __builder6.AddComponentParameter(307, "ValueExpression", (System.Linq.Expressions.Expression<Func<System.Nullable<System.Int32>>>)(() => ContractCustomerTypeVal));
                                                __builder6.AddAttribute(308, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder7) => {
                                                    __builder7.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListEvents<System.Nullable<System.Int32>, mibetix.shared.ModelsEx.MiniCustomer>>(309);
                                                    // The customer list sends ValueChange to
                                                    // onRowFilterManufacturerChangeNew and OnValueSelect
                                                    // to rowsSelectT. ContractCustomerTypeVal itself is
                                                    // written by the binding above, not by either
                                                    // handler.
                                                    __builder7.AddComponentParameter(310, "ValueChange", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<System.Nullable<System.Int32>, mibetix.shared.ModelsEx.MiniCustomer>>(this, onRowFilterManufacturerChangeNew));
                                                    __builder7.AddComponentParameter(311, "OnValueSelect", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.SelectEventArgs<mibetix.shared.ModelsEx.MiniCustomer>>(this, rowsSelectT));
                                                    __builder7.CloseComponent();
                                                    __builder7.AddMarkupContent(312, "\n                                                                    ");
                                                    __builder7.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListFieldSettings>(313);
                                                    __builder7.AddComponentParameter(314, "Text", "CustomerName");
                                                    // Text and Value are given in the opposite order to
                                                    // the other lists, which makes no difference.
                                                    // CustomerName is shown, and CustomerID becomes
                                                    // ContractCustomerTypeVal: picking a customer whose
                                                    // CustomerID is 42 sets the field to 42.
                                                    __builder7.AddComponentParameter(315, "Value", "CustomerID");
                                                    __builder7.CloseComponent();
                                                }
                                                ));
                                                __builder6.AddComponentReferenceCapture(316, (__value) => {
                                                    // The customer list's instance is kept in
                                                    // manFilterDD, which is assigned only while the
                                                    // popup body is rendered.
                                                    manFilterDD = (Syncfusion.Blazor.DropDowns.SfDropDownList<System.Nullable<System.Int32>, mibetix.shared.ModelsEx.MiniCustomer>)__value;
                                                }
                                                );
                                                __builder6.CloseComponent();
                                                __builder6.AddMarkupContent(317, "\n\n\n\n\n\n\n\n                                                                ");
                                                // Job types are Activities_Items_Types items, keyed
                                                // by ActivityItemTypeID and shown by Name. The
                                                // chosen key goes into ContractJobTypeVal through a
                                                // string-typed binding.
                                                __builder6.OpenComponent<Syncfusion.Blazor.DropDowns.SfDropDownList<System.String, mibetix.shared.ModelsCore.Activities_Items_Types>>(318);
                                                __builder6.AddComponentParameter(319, "EnableVirtualization", false);
                                                __builder6.AddComponentParameter(320, "ShowClearButton", true);
                                                __builder6.AddComponentParameter(321, "Placeholder", "Job Types");
                                                __builder6.AddComponentParameter(322, "DataSource", _contractCustomerJobTypes);
                                                __builder6.AddComponentParameter(323, "Value", ContractJobTypeVal);
                                                __builder6.AddComponentParameter(324, "ValueChanged", EventCallback.Factory.CreateInferred<System.String>(this, __value => ContractJobTypeVal = __value, ContractJobTypeVal));
                                                __builder6.AddComponentParameter(325, "ValueExpression", (System.Linq.Expressions.Expression<Func<System.String>>)(() => ContractJobTypeVal));
                                                __builder6.AddAttribute(326, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder7) => {
                                                    __builder7.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListEvents<System.String, mibetix.shared.ModelsCore.Activities_Items_Types>>(327);
                                                    // onRowFilterJobTypesChange handles ValueChange and
                                                    // rowsSelectAIT handles OnValueSelect for the job
                                                    // type list.
                                                    __builder7.AddComponentParameter(328, "ValueChange", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<System.String, mibetix.shared.ModelsCore.Activities_Items_Types>>(this, onRowFilterJobTypesChange));
                                                    __builder7.AddComponentParameter(329, "OnValueSelect", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.SelectEventArgs<mibetix.shared.ModelsCore.Activities_Items_Types>>(this, rowsSelectAIT));
                                                    __builder7.CloseComponent();
                                                    __builder7.AddMarkupContent(330, "\n                                                                    ");
                                                    __builder7.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListFieldSettings>(331);
                                                    __builder7.AddComponentParameter(332, "Value", "ActivityItemTypeID");
                                                    __builder7.AddComponentParameter(333, "Text", "Name");
                                                    __builder7.CloseComponent();
                                                }
                                                ));
                                                __builder6.AddComponentReferenceCapture(334, (__value) => {
                                                    // customerContractJobTypeFilterDD holds the job type
                                                    // list's instance only after a render in which
                                                    // canRenderDropdowns was true.
                                                    customerContractJobTypeFilterDD = (Syncfusion.Blazor.DropDowns.SfDropDownList<System.String, mibetix.shared.ModelsCore.Activities_Items_Types>)__value;
                                                }
                                                );
                                                __builder6.CloseComponent();
                                                __builder6.AddMarkupContent(335, "\n\n\n\n                                                                ");
                                                __builder6.OpenComponent<Syncfusion.Blazor.DropDowns.SfDropDownList<System.Nullable<System.Boolean>, ContractsList.BoolFilter>>(336);
                                                __builder6.AddComponentParameter(337, "EnableVirtualization", false);
                                                __builder6.AddComponentParameter(338, "ShowClearButton", true);
                                                __builder6.AddComponentParameter(339, "Placeholder", "Expiring");
                                                // Expiring and Not Started share rowBoolFilterData
                                                // and the same OnValueSelect handler rowsSelectBF.
                                                // Their values are nullable bools where null means
                                                // "not filtered", so the clear button gives three
                                                // states in all.
                                                __builder6.AddComponentParameter(340, "DataSource", rowBoolFilterData);
                                                __builder6.AddComponentParameter(341, "Value", ExpiringVal);
                                                __builder6.AddComponentParameter(342, "ValueChanged", EventCallback.Factory.CreateInferred<System.Nullable<System.Boolean>>(this, __value => ExpiringVal = __value, ExpiringVal));
                                                __builder6.AddComponentParameter(343, "ValueExpression", (System.Linq.Expressions.Expression<Func<System.Nullable<System.Boolean>>>)(() => ExpiringVal));
                                                __builder6.AddAttribute(344, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder7) => {
                                                    __builder7.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListEvents<System.Nullable<System.Boolean>, ContractsList.BoolFilter>>(345);
                                                    __builder7.AddComponentParameter(346, "ValueChange", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<System.Nullable<System.Boolean>, ContractsList.BoolFilter>>(this, onRowFilterExpiringChange));
                                                    // Both lists send OnValueSelect to rowsSelectBF. Its
                                                    // SelectEventArgs therefore carry a BoolFilter item
                                                    // but nothing that says which list raised the event.
                                                    // The two ValueChange handlers,
                                                    // onRowFilterExpiringChange and
                                                    // onRowFilterNotStartedChange, are the only hooks
                                                    // tied to one list.
                                                    __builder7.AddComponentParameter(347, "OnValueSelect", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.SelectEventArgs<ContractsList.BoolFilter>>(this, rowsSelectBF));
                                                    __builder7.CloseComponent();
                                                    __builder7.AddMarkupContent(348, "\n                                                                    ");
                                                    __builder7.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListFieldSettings>(349);
                                                    // BVal supplies each BoolFilter's nullable bool
                                                    // value and Text supplies its label. Both lists read
                                                    // the same rowBoolFilterData entries.
                                                    __builder7.AddComponentParameter(350, "Value", "BVal");
                                                    __builder7.AddComponentParameter(351, "Text", "Text");
                                                    __builder7.CloseComponent();
                                                }
                                                ));
                                                __builder6.AddComponentReferenceCapture(352, (__value) => {
                                                    // The Expiring list's instance is stored in
                                                    // OnSiteValDD.
                                                    OnSiteValDD = (Syncfusion.Blazor.DropDowns.SfDropDownList<System.Nullable<System.Boolean>, ContractsList.BoolFilter>)__value;
                                                }
                                                );
                                                __builder6.CloseComponent();
                                                __builder6.AddMarkupContent(353, "\n\n                                                                ");
                                                __builder6.OpenComponent<Syncfusion.Blazor.DropDowns.SfDropDownList<System.Nullable<System.Boolean>, ContractsList.BoolFilter>>(354);
                                                __builder6.AddComponentParameter(355, "EnableVirtualization", false);
                                                __builder6.AddComponentParameter(356, "ShowClearButton", true);
                                                __builder6.AddComponentParameter(357, "Placeholder", "Not Started");
                                                __builder6.AddComponentParameter(358, "DataSource", rowBoolFilterData);
                                                __builder6.AddComponentParameter(359, "Value", NotStartedVal);
                                                __builder6.AddComponentParameter(360, "ValueChanged", EventCallback.Factory.CreateInferred<System.Nullable<System.Boolean>>(this, __value => NotStartedVal = __value, NotStartedVal));
                                                __builder6.AddComponentParameter(361, "ValueExpression", (System.Linq.Expressions.Expression<Func<System.Nullable<System.Boolean>>>)(() => NotStartedVal));
                                                __builder6.AddAttribute(362, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder7) => {
                                                    __builder7.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListEvents<System.Nullable<System.Boolean>, ContractsList.BoolFilter>>(363);
                                                    __builder7.AddComponentParameter(364, "ValueChange", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<System.Nullable<System.Boolean>, ContractsList.BoolFilter>>(this, onRowFilterNotStartedChange));
                                                    __builder7.AddComponentParameter(365, "OnValueSelect", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.SelectEventArgs<ContractsList.BoolFilter>>(this, rowsSelectBF));
                                                    __builder7.CloseComponent();
                                                    __builder7.AddMarkupContent(366, "\n                                                                    ");
                                                    __builder7.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListFieldSettings>(367);
                                                    __builder7.AddComponentParameter(368, "Value", "BVal");
                                                    __builder7.AddComponentParameter(369, "Text", "Text");
                                                    __builder7.CloseComponent();
                                                }
                                                ));
                                                __builder6.AddComponentReferenceCapture(370, (__value) => {
                                                    // The Not Started list's instance is stored in
                                                    // OnHireValDD.
                                                    OnHireValDD = (Syncfusion.Blazor.DropDowns.SfDropDownList<System.Nullable<System.Boolean>, ContractsList.BoolFilter>)__value;
                                                }
                                                );
                                                __builder6.CloseComponent();
                                                // The hierarchy filter exists only for enterprise
                                                // accounts with hierarchy enabled. Otherwise
                                                // hierarchyFilterDD is never assigned and
                                                // HierarchyVal is not changed from this popup.
                                                if (_isEnterprise && _isHierarchy)
                                                {
                                                    __builder6.OpenComponent<Syncfusion.Blazor.DropDowns.SfDropDownList<System.Nullable<System.Int32>, mibetix.shared.ModelsCore.HierarchyDefinitions>>(371);
                                                    __builder6.AddComponentParameter(372, "EnableVirtualization", false);
                                                    __builder6.AddComponentParameter(373, "ShowClearButton", true);
                                                    __builder6.AddComponentParameter(374, "Placeholder", "Hierarchy");
                                                    // _hierarchyDefs supplies HierarchyDefinitions
                                                    // items, keyed by HierarchyDefinitionID and shown by
                                                    // Name. HierarchyVal is a nullable int, and the
                                                    // clear button sets it to null.
                                                    __builder6.AddComponentParameter(375, "DataSource", _hierarchyDefs);
                                                    __builder6.AddComponentParameter(376, "Value", HierarchyVal);
                                                    __builder6.AddComponentParameter(377, "ValueChanged", EventCallback.Factory.CreateInferred<System.Nullable<System.Int32>>(this, __value => HierarchyVal = __value, HierarchyVal));
                                                    __builder6.AddComponentParameter(378, "ValueExpression", (System.Linq.Expressions.Expression<Func<System.Nullable<System.Int32>>>)(() => HierarchyVal));
                                                    __builder6.AddAttribute(379, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder7) => {
                                                        __builder7.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListTemplates<mibetix.shared.ModelsCore.HierarchyDefinitions>>(380);
                                                        // This template replaces the list's empty-state text
                                                        // whenever _hierarchyDefs has no items.
                                                        __builder7.AddAttribute(381, "NoRecordsTemplate", (Microsoft.AspNetCore.Components.RenderFragment)((__builder8) => {
                                                            __builder8.AddMarkupContent(382, "<span class=\'norecord\'>No Records Returned</span>");
                                                        }
                                                        ));
                                                        __builder7.CloseComponent();
                                                        __builder7.AddMarkupContent(383, "\n                                                                        ");
                                                        __builder7.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListEvents<System.Nullable<System.Int32>, mibetix.shared.ModelsCore.HierarchyDefinitions>>(384);
                                                        // onRowFilterHierarchyChange and rowsSelectH are
                                                        // this list's ValueChange and OnValueSelect
                                                        // handlers.
                                                        __builder7.AddComponentParameter(385, "ValueChange", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<System.Nullable<System.Int32>, mibetix.shared.ModelsCore.HierarchyDefinitions>>(this, onRowFilterHierarchyChange));
                                                        __builder7.AddComponentParameter(386, "OnValueSelect", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.SelectEventArgs<mibetix.shared.ModelsCore.HierarchyDefinitions>>(this, rowsSelectH));
                                                        __builder7.CloseComponent();
                                                        __builder7.AddMarkupContent(387, "\n                                                                        ");
                                                        __builder7.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListFieldSettings>(388);
                                                        __builder7.AddComponentParameter(389, "Value", "HierarchyDefinitionID");
                                                        __builder7.AddComponentParameter(390, "Text", "Name");
                                                        __builder7.CloseComponent();
                                                    }
                                                    ));
                                                    __builder6.AddComponentReferenceCapture(391, (__value) => {
                                                        // hierarchyFilterDD is assigned only when
                                                        // _isEnterprise and _isHierarchy are both true and
                                                        // the popup body is rendered. In any other render,
                                                        // the field is left as it was.
                                                        hierarchyFilterDD = (Syncfusion.Blazor.DropDowns.SfDropDownList<System.Nullable<System.Int32>, mibetix.shared.ModelsCore.HierarchyDefinitions>)__value;
                                                    }
                                                    );
                                                    __builder6.CloseComponent();
                                                }
                                                // StrictMode keeps only valid dates typed into the
                                                // range. Both ends are nullable, and clearing the
                                                // picker nulls StartValue and EndValue together.
                                                __builder6.OpenComponent<Syncfusion.Blazor.Calendars.SfDateRangePicker<System.Nullable<System.DateTime>>>(392);
                                                __builder6.AddComponentParameter(393, "Placeholder", "Updated Date");
                                                // FloatLabelType.Always keeps the "Updated Date"
                                                // label above the input even while no range is
                                                // chosen.
                                                __builder6.AddComponentParameter(394, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Always);
                                                __builder6.AddComponentParameter(395, "ShowClearButton", true);
                                                __builder6.AddComponentParameter(396, "StrictMode", true);
                                                // StartValue and EndValue are bound separately, each
                                                // written through its own Changed callback. After a
                                                // pick, both fields hold the new range by the time
                                                // the page re-renders.
                                                __builder6.AddComponentParameter(397, "StartDate", StartValue);
                                                __builder6.AddComponentParameter(398, "StartDateChanged", EventCallback.Factory.CreateInferred<System.Nullable<System.DateTime>>(this, __value => StartValue = __value, StartValue));
                                                __builder6.AddComponentParameter(399, "StartDateExpression", (System.Linq.Expressions.Expression<Func<System.Nullable<System.DateTime>>>)(() => StartValue));
                                                __builder6.AddComponentParameter(400, "EndDate", EndValue);
                                                __builder6.AddComponentParameter(401, "EndDateChanged", EventCallback.Factory.CreateInferred<System.Nullable<System.DateTime>>(this, __value => EndValue = __value, EndValue));
                                                __builder6.AddComponentParameter(402, "EndDateExpression", (System.Linq.Expressions.Expression<Func<System.Nullable<System.DateTime>>>)(() => EndValue));
                                                __builder6.AddAttribute(403, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder7) => {
                                                    __builder7.OpenComponent<Syncfusion.Blazor.Calendars.DateRangePickerEvents<System.Nullable<System.DateTime>>>(404);
                                                    __builder7.AddComponentParameter(405, "ValueChange", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Calendars.RangePickerEventArgs<System.Nullable<System.DateTime>>>(this, onChange));
                                                    // onChange receives ValueChange for the range, and
                                                    // DatePickerSel receives RangeSelected, which is
                                                    // raised when the user finishes picking a range in
                                                    // the calendar. Both events carry
                                                    // RangePickerEventArgs with the start and end of the
                                                    // range.
                                                    __builder7.AddComponentParameter(406, "RangeSelected", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Calendars.RangePickerEventArgs<System.Nullable<System.DateTime>>>(this, DatePickerSel));
                                                    __builder7.CloseComponent();
                                                }
                                                ));
                                                __builder6.CloseComponent();
                                                __builder6.AddMarkupContent(407, "\n\n\n                                                                ");
                                                __builder6.OpenElement(408, "div");
                                                __builder6.AddAttribute(409, "class", "row mt-2 ml-1");
                                                __builder6.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(410);
                                                __builder6.AddComponentParameter(411, "Content", "Apply");
                                                __builder6.AddComponentParameter(412, "CssClass", "e-success");
                                                // Changing a dropdown only updates its bound value
                                                // and handler. The filters are committed as a set
                                                // when Apply runs applyFilters.
                                                __builder6.AddComponentParameter(413, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, applyFilters));
                                                __builder6.CloseComponent();
                                                // Clear is offered only while a filter is active,
                                                // matching the filter icon state.
                                                if (arefiltersOn)
                                                {
                                                    __builder6.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(414);
                                                    __builder6.AddComponentParameter(415, "Content", "Clear");
                                                    __builder6.AddComponentParameter(416, "CssClass", "e-warning e-outline ml-2");
                                                    // clearFilters can be reached only from this button.
                                                    // It therefore runs only when arefiltersOn was true
                                                    // at the last render.
                                                    __builder6.AddComponentParameter(417, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, clearFilters));
                                                    __builder6.CloseComponent();
                                                }
                                                __builder6.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(418);
                                                __builder6.AddComponentParameter(419, "Content", "Close");
                                                __builder6.AddComponentParameter(420, "CssClass", "e-flat ml-2");
                                                // Close is wired to closeFilters and is shown
                                                // whether or not any filter is active.
                                                __builder6.AddComponentParameter(421, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, closeFilters));
                                                __builder6.CloseComponent();
                                                __builder6.CloseElement();
                                                __builder6.CloseElement();
                                            }
                                        }
                                        ));
                                        __builder5.AddAttribute(422, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                            __builder6.OpenComponent<Syncfusion.Blazor.SplitButtons.DropDownButtonEvents>(423);
                                            __builder6.AddComponentParameter(424, "OnOpen", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.SplitButtons.BeforeOpenCloseMenuEventArgs>(this, OnDropDownButtonOpen));
                                            // OnOpen and OnClose are the dropdown button's
                                            // before-open and before-close events, and their
                                            // BeforeOpenCloseMenuEventArgs carry a Cancel flag.
                                            // OnDropDownButtonOpen and OnDropDownButtonClose
                                            // therefore run at every opening and closing of the
                                            // popup whose body depends on canRenderDropdowns.
                                            __builder6.AddComponentParameter(425, "OnClose", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.SplitButtons.BeforeOpenCloseMenuEventArgs>(this, OnDropDownButtonClose));
                                            __builder6.CloseComponent();
                                        }
                                        ));
                                        __builder5.AddComponentReferenceCapture(426, (__value) => {
                                            // DDfilter holds the filter dropdown button only while
                                            // the desktop grid and its toolbar are rendered. Code
                                            // that opens or closes the popup through this field
                                            // depends on that layout.
                                            DDfilter = (Syncfusion.Blazor.SplitButtons.SfDropDownButton)__value;
                                        }
                                        );
                                        __builder5.CloseComponent();
                                        __builder5.CloseElement();
                                    }
                                    ));
                                    __builder4.CloseComponent();
                                    __builder4.AddMarkupContent(427, "\n\n\n\n\n\n                                    ");
                                    __builder4.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItem>(428);
                                    __builder4.AddComponentParameter(429, "TooltipText", "Select the columns to view");
                                    __builder4.AddComponentParameter(430, "Type", Syncfusion.Blazor.Navigations.ItemType.Button);
                                    __builder4.AddComponentParameter(431, "Id", "C");
                                    // columnSelection receives the toolbar's ClickEventArgs for
                                    // this item. The grid was built with ShowColumnChooser on, and
                                    // its chooser search matches with Contains, as set earlier.
                                    __builder4.AddComponentParameter(432, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Navigations.ClickEventArgs>(this, columnSelection));
                                    __builder4.AddComponentParameter(433, "PrefixIcon", "e-Column_chooser fas fa-columns e-fontover");
                                    __builder4.AddComponentParameter(434, "Text", "");
                                    __builder4.AddComponentReferenceCapture(435, (__value) => {
                                        columnChooser = (Syncfusion.Blazor.Navigations.ToolbarItem)__value;
                                    }
                                    );
                                    __builder4.CloseComponent();
                                    // Export and print need the export permission. Even then each
                                    // button is shown only while IsExcelVisible or IsPrintVisible
                                    // is true.
                                    switch(permissionsMethods.GetExportContracts()) {
                                    case true:
                                        __builder4.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItem>(436);
                                        // Visible hides the item without removing it, so
                                        // ExcelExport is still captured while IsExcelVisible is
                                        // false. Only a false GetExportContracts leaves the field
                                        // unassigned.
                                        __builder4.AddComponentParameter(437, "Visible", IsExcelVisible);
                                        __builder4.AddComponentParameter(438, "TooltipText", "Export current view to Excel");
                                        __builder4.AddComponentParameter(439, "Type", Syncfusion.Blazor.Navigations.ItemType.Button);
                                        __builder4.AddComponentParameter(440, "Id", "ExcelExport");
                                        // The grid was created with AllowExcelExport on, which the
                                        // Syncfusion grid needs for Excel export. excelEx is the
                                        // only handler tied to this toolbar item.
                                        __builder4.AddComponentParameter(441, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Navigations.ClickEventArgs>(this, excelEx));
                                        __builder4.AddComponentParameter(442, "PrefixIcon", "e-Excel_Export fas fa-file-export e-fontover");
                                        __builder4.AddComponentParameter(443, "Text", "");
                                        __builder4.AddComponentReferenceCapture(444, (__value) => {
                                            ExcelExport = (Syncfusion.Blazor.Navigations.ToolbarItem)__value;
                                        }
                                        );
                                        __builder4.CloseComponent();
                                        __builder4.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItem>(445);
                                        __builder4.AddComponentParameter(446, "Visible", IsPrintVisible);
                                        __builder4.AddComponentParameter(447, "TooltipText", "Print current view");
                                        __builder4.AddComponentParameter(448, "Type", Syncfusion.Blazor.Navigations.ItemType.Button);
                                        __builder4.AddComponentParameter(449, "Id", "PrintButton");
                                        // printEx is wired to the print item. The grid was created
                                        // with PrintMode.AllPages, which asks the grid to print
                                        // every page rather than only the current one.
                                        __builder4.AddComponentParameter(450, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Navigations.ClickEventArgs>(this, printEx));
                                        __builder4.AddComponentParameter(451, "PrefixIcon", "e-printer-01 fas fa-print e-fontover");
                                        __builder4.AddComponentParameter(452, "Text", "");
                                        __builder4.AddComponentReferenceCapture(453, (__value) => {
                                            PrintExport = (Syncfusion.Blazor.Navigations.ToolbarItem)__value;
                                        }
                                        );
                                        __builder4.CloseComponent();
                                        break;
                                    }
                                    __builder4.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItem>(454);
                                    __builder4.AddComponentParameter(455, "Type", Syncfusion.Blazor.Navigations.ItemType.Button);
                                    // Batch operations stay in the toolbar but show only while
                                    // IsBatchVisible. The menu entries come from batchItems and
                                    // are dispatched by batchClick.
                                    __builder4.AddComponentParameter(456, "Visible", IsBatchVisible);
                                    __builder4.AddAttribute(457, "Template", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                        __builder5.OpenComponent<Syncfusion.Blazor.SplitButtons.SfDropDownButton>(458);
                                        __builder5.AddComponentParameter(459, "ID", "BatchOperationsDDD");
                                        __builder5.AddComponentParameter(460, "Content", "Batch");
                                        __builder5.AddComponentParameter(461, "CssClass", "BatchOperationsDDDC");
                                        // batchItems supplies the menu entries. batchClick
                                        // receives MenuEventArgs carrying the chosen item itself,
                                        // so the entry's own properties identify it, not its
                                        // position in the list.
                                        __builder5.AddComponentParameter(462, "Items", batchItems);
                                        __builder5.AddAttribute(463, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                            __builder6.OpenComponent<Syncfusion.Blazor.SplitButtons.DropDownButtonEvents>(464);
                                            __builder6.AddComponentParameter(465, "ItemSelected", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.SplitButtons.MenuEventArgs>(this, batchClick));
                                            // batchCreated runs each time this dropdown is
                                            // created, which happens again whenever the toolbar is
                                            // rebuilt after a switch back to the desktop layout.
                                            __builder6.AddComponentParameter(466, "Created", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<object>(this, batchCreated));
                                            __builder6.CloseComponent();
                                        }
                                        ));
                                        __builder5.AddComponentReferenceCapture(467, (__value) => {
                                            BatchOperationsDD = (Syncfusion.Blazor.SplitButtons.SfDropDownButton)__value;
                                        }
                                        );
                                        __builder5.CloseComponent();
                                    }
                                    ));
                                    __builder4.AddComponentReferenceCapture(468, (__value) => {
                                        // This item yields two references. BatchOperations is the
                                        // toolbar item that IsBatchVisible shows or hides.
                                        // BatchOperationsDD is the dropdown button inside its
                                        // template.
                                        BatchOperations = (Syncfusion.Blazor.Navigations.ToolbarItem)__value;
                                    }
                                    );
                                    __builder4.CloseComponent();
                                    switch(CCg != 0) {
                                    case true:
                                        __builder4.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItem>(469);
                                        __builder4.AddComponentParameter(470, "Width", "120");
                                        // Type Input with a fixed 120 px width reserves room in
                                        // the toolbar strip for the text box and its search
                                        // button.
                                        __builder4.AddComponentParameter(471, "Type", Syncfusion.Blazor.Navigations.ItemType.Input);
                                        __builder4.AddComponentParameter(472, "TooltipText", "Search using entered text");
                                        __builder4.AddAttribute(473, "Template", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                            __builder5.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(474);
                                            __builder5.AddComponentParameter(475, "Placeholder", "Search");
                                            __builder5.AddComponentParameter(476, "ValueChange", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.ChangedEventArgs>(this, searchChanged));
                                            __builder5.AddComponentParameter(477, "Created", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<object>(this, searchBoxCreated));
                                            __builder5.AddComponentParameter(478, "CssClass", "SearchOperationsDDDC");
                                            __builder5.AddComponentParameter(479, "ShowClearButton", true);
                                            __builder5.AddComponentParameter(480, "Input", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.InputEventArgs>(this, Input));
                                            __builder5.AddComponentParameter(481, "Value", searchName);
                                            __builder5.AddComponentParameter(482, "ValueChanged", EventCallback.Factory.CreateInferred<System.String>(this, __value => searchName = __value, searchName));
                                            __builder5.AddComponentParameter(483, "ValueExpression", (System.Linq.Expressions.Expression<Func<System.String>>)(() => searchName));
                                            __builder5.AddComponentReferenceCapture(484, (__value) => {
                                                // Same field as the mobile search box. The two
                                                // branches share one searchName value, so text typed
                                                // before a layout switch carries over.
                                                searchBox = (Syncfusion.Blazor.Inputs.SfTextBox)__value;
                                            }
                                            );
                                            __builder5.CloseComponent();
                                            __builder5.AddMarkupContent(485, "\n                                                        ");
                                            __builder5.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(486);
                                            // This is the same searchEntity handler as the compact
                                            // header's button. Both layouts therefore search
                                            // through one handler that shares searchName.
                                            __builder5.AddComponentParameter(487, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, searchEntity));
                                            __builder5.AddComponentParameter(488, "CssClass", "mb-1 mt-1 e-flat");
                                            __builder5.AddComponentParameter(489, "IsPrimary", true);
                                            __builder5.AddAttribute(490, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                                __builder6.AddMarkupContent(491, "<i class=\"fa fa-search fa-sm\" aria-hidden=\"true\"></i>");
                                            }
                                            ));
                                            __builder5.CloseComponent();
                                        }
                                        ));
                                        __builder4.CloseComponent();
                                        break;
                                    }
                                }
                                ));
                                __builder3.CloseComponent();
                            }
                            ));
                            __builder2.CloseComponent();
                            __builder2.AddMarkupContent(492, "\n\n\n\n\n                            ");
                            __builder2.OpenComponent<Syncfusion.Blazor.Grids.GridColumns>(493);
                            __builder2.AddAttribute(494, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                                __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(495);
                                // CustomerContractID is bound by field name. AutoFit and Width 95
                                // matter only if the user shows the column.
                                __builder3.AddComponentParameter(496, "Field", "CustomerContractID");
                                __builder3.AddComponentParameter(497, "AutoFit", true);
                                // Primary key for selection persistence and row identity. It is
                                // hidden but must remain in the column set.
                                __builder3.AddComponentParameter(498, "IsPrimaryKey", true);
                                __builder3.AddComponentParameter(499, "HeaderText", "ID");
                                // The column chooser still lists hidden columns, so a user can
                                // show this ID column. Visible false sets only its starting state.
                                __builder3.AddComponentParameter(500, "Visible", false);
                                __builder3.AddComponentParameter(501, "Width", "95");
                                __builder3.CloseComponent();
                                __builder3.AddMarkupContent(502, "\n                                ");
                                __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(503);
                                // The checkbox column has no Field. With CheckboxOnly on, it is
                                // the only way to select rows, and its header box checks or clears
                                // all rows at once.
                                __builder3.AddComponentParameter(504, "Type", Syncfusion.Blazor.Grids.ColumnType.Checkbox);
                                __builder3.AddComponentParameter(505, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Center);
                                __builder3.AddComponentParameter(506, "AutoFit", false);
                                // Resizing and auto-fit are off, and width and minimum width are
                                // both 50, so the checkbox column stays 50 px wide.
                                __builder3.AddComponentParameter(507, "AllowResizing", false);
                                __builder3.AddComponentParameter(508, "MinWidth", "50");
                                __builder3.AddComponentParameter(509, "Width", "50");
                                __builder3.CloseComponent();
                                __builder3.AddMarkupContent(510, "\n                                ");
                                __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(511);
                                __builder3.AddComponentParameter(512, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                                __builder3.AddComponentParameter(513, "AutoFit", true);
                                __builder3.AddComponentParameter(514, "HeaderText", "Edit Asset");
                                __builder3.AddComponentParameter(515, "Width", "100");
                                __builder3.AddComponentParameter(516, "MinWidth", "100");
                                // The View link opens the row on mouse up and records the press in
                                // Down. A press that starts elsewhere and is released here still
                                // reaches EditClicked, so Down gives the page a way to tell the
                                // two apart.
                                __builder3.AddAttribute(517, "Template", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder4) => {
                                    __builder4.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(518);
                                    __builder4.AddComponentParameter(519, "CssClass", "e-link");
                                    // Down runs on mouse down with this page as receiver, so a
                                    // page re-render can happen between the press and the release.
                                    // EditClicked then runs on mouse up with the row taken from
                                    // context.
                                    __builder4.AddComponentParameter(520, "onmousedown", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, Down));
                                    // context is cast with "as". If a row object were not a
                                    // Customers_Contracts, EditClicked would receive null.
                                    __builder4.AddComponentParameter(521, "onmouseup", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => EditClicked(context as Customers_Contracts)));
                                    __builder4.AddAttribute(522, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                        __builder5.AddContent(523, "View");
                                    }
                                    ));
                                    __builder4.CloseComponent();
                                }
                                ));
                                __builder3.CloseComponent();
                                __builder3.AddMarkupContent(524, "\n\n\n\n\n                                ");
                                __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(525);
                                __builder3.AddComponentParameter(526, "Field", "UserDefinedID");
                                __builder3.AddComponentParameter(527, "AutoFit", true);
                                __builder3.AddComponentParameter(528, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                                // Uid names the column independently of its position and its
                                // Field. Reordering is on and setColumnOrder runs at load, so
                                // column indexes change. Code that looks columns up by index would
                                // find a different column, while these Uid strings stay fixed.
                                __builder3.AddComponentParameter(529, "Uid", "ReferenceColumn");
                                // The Visible and HeaderText of each renameable column come from
                                // renameFields and regionalVocab keyed by the field name string.
                                // That string must match the key used there, not the display text.
                                __builder3.AddComponentParameter(530, "Visible", GetRenamedFieldVis(ReferenceColumn, null, renameFields, "UserDefinedID".ToString()));
                                // "Reference" is only the fallback header text passed to
                                // GetRenamedField along with regionalVocab and renameFields.
                                // Calling ToString on a string literal returns the same string, so
                                // the key is just "UserDefinedID".
                                __builder3.AddComponentParameter(531, "HeaderText", GetRenamedField("Reference", null, regionalVocab, renameFields, "UserDefinedID".ToString()));
                                __builder3.AddComponentParameter(532, "Width", "400");
                                __builder3.CloseComponent();
                                __builder3.AddMarkupContent(533, "\n\n\n                                ");
                                __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(534);
                                // This column has no Field, so grid sorting, filtering and export
                                // cannot read it. Its text comes only from the template below.
                                __builder3.AddComponentParameter(535, "HeaderText", GetRenamedField("Site/Customer", null, regionalVocab, renameFields, "CustomerName".ToString()));
                                __builder3.AddComponentParameter(536, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                                __builder3.AddComponentParameter(537, "Uid", "SiteCustomerColumn");
                                // Site/Customer and Parent Customer both look up the key
                                // "CustomerName" for visibility and header. They differ only in
                                // the first argument and the default text, so one renameFields
                                // entry for that key feeds both columns.
                                __builder3.AddComponentParameter(538, "Visible", GetRenamedFieldVis(SiteCustomerColumn, null, renameFields, "CustomerName".ToString()));
                                __builder3.AddComponentParameter(539, "Width", "150");
                                __builder3.AddAttribute(540, "Template", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder4) => {
                                    Customers_Contracts data = context as Customers_Contracts;

                                    // Customer may be absent on a contract. The cell is left empty
                                    // instead of failing on CustomerNameFull.
                                    switch((object)data.Customer != null) {
                                    case true:
                                        __builder4.OpenElement(541, "div");
                                        // CustomerNameFull is written with AddContent, so it is
                                        // HTML-encoded, and any markup in a customer name shows as
                                        // literal text.
                                        __builder4.AddContent(542, data.Customer.CustomerNameFull);
                                        __builder4.CloseElement();
                                        break;
                                    }
                                }
                                ));
                                __builder3.CloseComponent();
                                __builder3.AddMarkupContent(543, "\n\n\n                                ");
                                __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(544);
                                __builder3.AddComponentParameter(545, "HeaderText", GetRenamedField("Parent Customer", null, regionalVocab, renameFields, "CustomerName".ToString()));
                                __builder3.AddComponentParameter(546, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                                __builder3.AddComponentParameter(547, "Uid", "ParentCustomerColumn");
                                // The visibility default for this column comes from
                                // ParentCustomerColumn, while the key is the same "CustomerName"
                                // as for Site/Customer.
                                __builder3.AddComponentParameter(548, "Visible", GetRenamedFieldVis(ParentCustomerColumn, null, renameFields, "CustomerName".ToString()));
                                __builder3.AddComponentParameter(549, "Width", "150");
                                __builder3.AddAttribute(550, "Template", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder4) => {
                                    Customers_Contracts data = context as Customers_Contracts;

                                    // Same guard for a contract without a parent customer.
                                    switch((object)data.ParentCustomer != null) {
                                    case true:
                                        __builder4.OpenElement(551, "div");
                                        __builder4.AddContent(552, data.ParentCustomer.CustomerNameFull);
                                        __builder4.CloseElement();
                                        break;
                                    }
                                }
                                ));
                                __builder3.CloseComponent();
                                __builder3.AddMarkupContent(553, "\n\n\n\n                                ");
                                __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(554);
                                // The Field string is matched to a Customers_Contracts property by
                                // name exactly as written, so it must keep that spelling. The
                                // Visible and HeaderText lookups use the same string as their key.
                                __builder3.AddComponentParameter(555, "Field", "Decsription");
                                __builder3.AddComponentParameter(556, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                                __builder3.AddComponentParameter(557, "Uid", "DescriptionColumn");
                                __builder3.AddComponentParameter(558, "Visible", GetRenamedFieldVis(DescriptionColumn, null, renameFields, "Decsription".ToString()));
                                __builder3.AddComponentParameter(559, "HeaderText", GetRenamedField("Description", null, regionalVocab, renameFields, "Decsription".ToString()));
                                __builder3.AddComponentParameter(560, "Width", "400");
                                __builder3.CloseComponent();
                                __builder3.AddMarkupContent(561, "\n\n                                ");
                                __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(562);
                                // Type and Applicable Job Type both use the key "Name". A
                                // renameFields entry for "Name" therefore reaches both headers and
                                // both visibility lookups.
                                __builder3.AddComponentParameter(563, "HeaderText", GetRenamedField("Type", null, regionalVocab, renameFields, "Name".ToString()));
                                __builder3.AddComponentParameter(564, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                                __builder3.AddComponentParameter(565, "Uid", "TypeColumn");
                                __builder3.AddComponentParameter(566, "Visible", GetRenamedFieldVis(TypeColumn, null, renameFields, "Name".ToString()));
                                __builder3.AddComponentParameter(567, "Width", "150");
                                __builder3.AddAttribute(568, "Template", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder4) => {
                                    Customers_Contracts data = context as Customers_Contracts;

                                    // A contract with no ContractType renders an empty cell.
                                    switch((object)data.ContractType != null) {
                                    case true:
                                        __builder4.OpenElement(569, "div");
                                        // ContractType.Name is written as text, and a null Name
                                        // gives an empty div here. The card list differs: it
                                        // checks Name as well before writing the span.
                                        __builder4.AddContent(570, data.ContractType.Name);
                                        __builder4.CloseElement();
                                        break;
                                    }
                                }
                                ));
                                __builder3.CloseComponent();
                                __builder3.AddMarkupContent(571, "\n\n\n                                ");
                                __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(572);
                                // StartDate, EndDate and the two billing date columns are typed
                                // DateTime with no Format. The grid's default date-time display
                                // and its DateTime filter menu apply to them.
                                __builder3.AddComponentParameter(573, "Field", "StartDate");
                                __builder3.AddComponentParameter(574, "AutoFit", true);
                                __builder3.AddComponentParameter(575, "Type", Syncfusion.Blazor.Grids.ColumnType.DateTime);
                                __builder3.AddComponentParameter(576, "Uid", "StartDateColumn");
                                // Each date column takes its visibility default from its own
                                // field, here StartDateColumn, passed to GetRenamedFieldVis with
                                // the property name as the key.
                                __builder3.AddComponentParameter(577, "Visible", GetRenamedFieldVis(StartDateColumn, null, renameFields, "StartDate".ToString()));
                                __builder3.AddComponentParameter(578, "HeaderText", GetRenamedField("Start Date", null, regionalVocab, renameFields, "StartDate".ToString()));
                                __builder3.AddComponentParameter(579, "Width", "95");
                                __builder3.CloseComponent();
                                __builder3.AddMarkupContent(580, "\n\n                                ");
                                __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(581);
                                __builder3.AddComponentParameter(582, "Field", "EndDate");
                                __builder3.AddComponentParameter(583, "AutoFit", true);
                                __builder3.AddComponentParameter(584, "Type", Syncfusion.Blazor.Grids.ColumnType.DateTime);
                                __builder3.AddComponentParameter(585, "Uid", "EndDateColumn");
                                __builder3.AddComponentParameter(586, "Visible", GetRenamedFieldVis(EndDateColumn, null, renameFields, "EndDate".ToString()));
                                __builder3.AddComponentParameter(587, "HeaderText", GetRenamedField("End Date", null, regionalVocab, renameFields, "EndDate".ToString()));
                                __builder3.AddComponentParameter(588, "Width", "95");
                                __builder3.CloseComponent();
                                __builder3.AddMarkupContent(589, "\n\n                                ");
                                __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(590);
                                __builder3.AddComponentParameter(591, "Field", "NextBillingDate");
                                __builder3.AddComponentParameter(592, "AutoFit", true);
                                __builder3.AddComponentParameter(593, "Type", Syncfusion.Blazor.Grids.ColumnType.DateTime);
                                __builder3.AddComponentParameter(594, "Uid", "NextBillDateColumn");
                                __builder3.AddComponentParameter(595, "Visible", GetRenamedFieldVis(NextBillDateColumn, null, renameFields, "NextBillingDate".ToString()));
                                __builder3.AddComponentParameter(596, "HeaderText", GetRenamedField("Next Billing Date", null, regionalVocab, renameFields, "NextBillingDate".ToString()));
                                __builder3.AddComponentParameter(597, "Width", "95");
                                __builder3.CloseComponent();
                                __builder3.AddMarkupContent(598, "\n\n                                ");
                                __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(599);
                                __builder3.AddComponentParameter(600, "Field", "LastBillingDate");
                                __builder3.AddComponentParameter(601, "AutoFit", true);
                                __builder3.AddComponentParameter(602, "Type", Syncfusion.Blazor.Grids.ColumnType.DateTime);
                                __builder3.AddComponentParameter(603, "Uid", "LastBillDateColumn");
                                __builder3.AddComponentParameter(604, "Visible", GetRenamedFieldVis(LastBillDateColumn, null, renameFields, "LastBillingDate".ToString()));
                                __builder3.AddComponentParameter(605, "HeaderText", GetRenamedField("Last Billing Date", null, regionalVocab, renameFields, "LastBillingDate".ToString()));
                                __builder3.AddComponentParameter(606, "Width", "95");
                                __builder3.CloseComponent();
                                __builder3.AddMarkupContent(607, "\n\n\n\n                                ");
                                __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(608);
                                __builder3.AddComponentParameter(609, "Field", "TotalProfit");
                                __builder3.AddComponentParameter(610, "AutoFit", true);
                                // The header here is the fixed text "Contract Profit", not a
                                // GetRenamedField lookup. renameFields can change this column's
                                // visibility but not its header.
                                __builder3.AddComponentParameter(611, "HeaderText", "Contract Profit");
                                __builder3.AddComponentParameter(612, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Right);
                                __builder3.AddComponentParameter(613, "Type", Syncfusion.Blazor.Grids.ColumnType.Number);
                                __builder3.AddComponentParameter(614, "Uid", "TotalProfitColumn");
                                __builder3.AddComponentParameter(615, "Format", "C2");
                                __builder3.AddComponentParameter(616, "Visible", GetRenamedFieldVis(TotalProfitColumn, null, renameFields, "TotalProfit".ToString()));
                                __builder3.AddComponentParameter(617, "Width", "95");
                                // The template replaces the column Format, so the C2 setting
                                // affects export and filtering but not what this cell shows.
                                __builder3.AddAttribute(618, "Template", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder4) => {
                                    Customers_Contracts data = context as Customers_Contracts;
                                    __builder4.OpenElement(619, "div");

                                    // The outer div is always written, so a row with no
                                    // TotalProfit still gets an empty div in this cell.
                                    switch(data.TotalProfit.HasValue) {
                                    case true:
                                        // Math.Round on a decimal uses banker's rounding, so
                                        // 12.345 shows as 12.34 and 12.355 as 12.36. The value is
                                        // written as a plain number with no currency symbol. An
                                        // empty TotalProfit leaves an empty inner div.
                                        Decimal totalprofit = Math.Round(data.TotalProfit.Value, 2);
                                        __builder4.OpenElement(620, "div");
                                        // Math.Round keeps at most two decimal places and adds no
                                        // padding, so 12.3 stays 12.3 and 7 stays 7. AddContent
                                        // writes the decimal with the current culture's separator,
                                        // for example 12,3 under de-DE.
                                        __builder4.AddContent(621, totalprofit);
                                        __builder4.CloseElement();
                                        break;
                                    }

                                    __builder4.CloseElement();
                                }
                                ));
                                __builder3.CloseComponent();
                                __builder3.AddMarkupContent(622, "\n\n                                ");
                                __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(623);
                                // CustomerOrderNumber and NextCustomerOrderNumber are separate
                                // fields with separate keys. Both default to the header "Customer
                                // Order No" until a lookup returns other text.
                                __builder3.AddComponentParameter(624, "Field", "CustomerOrderNumber");
                                __builder3.AddComponentParameter(625, "AutoFit", true);
                                __builder3.AddComponentParameter(626, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                                __builder3.AddComponentParameter(627, "Uid", "OrderNumberColumn");
                                __builder3.AddComponentParameter(628, "Visible", GetRenamedFieldVis(OrderNumberColumn, null, renameFields, "CustomerOrderNumber".ToString()));
                                __builder3.AddComponentParameter(629, "HeaderText", GetRenamedField("Customer Order No", null, regionalVocab, renameFields, "CustomerOrderNumber".ToString()));
                                __builder3.AddComponentParameter(630, "Width", "95");
                                __builder3.CloseComponent();
                                __builder3.AddMarkupContent(631, "\n\n\n\n                                ");
                                __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(632);
                                __builder3.AddComponentParameter(633, "Field", "NextCustomerOrderNumber");
                                __builder3.AddComponentParameter(634, "AutoFit", true);
                                __builder3.AddComponentParameter(635, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                                __builder3.AddComponentParameter(636, "Uid", "NextOrderNumberColumn");
                                __builder3.AddComponentParameter(637, "Visible", GetRenamedFieldVis(NextOrderNumberColumn, null, renameFields, "NextCustomerOrderNumber".ToString()));
                                __builder3.AddComponentParameter(638, "HeaderText", GetRenamedField("Customer Order No", null, regionalVocab, renameFields, "NextCustomerOrderNumber".ToString()));
                                __builder3.AddComponentParameter(639, "Width", "95");
                                __builder3.CloseComponent();
                                __builder3.AddMarkupContent(640, "\n\n\n\n                                ");
                                __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(641);
                                // Applicable Job Type has no Field. Its text comes only from the
                                // template, so sorting, filtering and export in the grid see no
                                // value for it.
                                __builder3.AddComponentParameter(642, "HeaderText", GetRenamedField("Applicable Job Type", null, regionalVocab, renameFields, "Name".ToString()));
                                __builder3.AddComponentParameter(643, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                                __builder3.AddComponentParameter(644, "Uid", "ApplicableJobTypeColumn");
                                __builder3.AddComponentParameter(645, "Visible", GetRenamedFieldVis(ApplicableJobTypeColumn, null, renameFields, "Name".ToString()));
                                __builder3.AddComponentParameter(646, "Width", "150");
                                __builder3.AddAttribute(647, "Template", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder4) => {
                                    Customers_Contracts data = context as Customers_Contracts;

                                    // Contracts with no ActivityItemType get an empty cell.
                                    // Otherwise the name is followed by a literal semicolon.
                                    switch((object)data.ActivityItemType != null) {
                                    case true:
                                        __builder4.OpenElement(648, "div");
                                        __builder4.AddContent(649, data.ActivityItemType.Name);
                                        // The semicolon and trailing whitespace are raw markup
                                        // written after the name, inside the same div.
                                        __builder4.AddMarkupContent(650, ";\n                                                    ");
                                        __builder4.CloseElement();
                                        break;
                                    }
                                }
                                ));
                                __builder3.CloseComponent();
                                __builder3.AddMarkupContent(651, "\n\n\n\n\n                                ");
                                __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(652);
                                // This column has no template, so the C2 Format governs the cell
                                // and the value shows as currency with two decimals, as the grid
                                // formats it.
                                __builder3.AddComponentParameter(653, "Field", "CurrentContractPrice");
                                __builder3.AddComponentParameter(654, "AutoFit", true);
                                __builder3.AddComponentParameter(655, "Type", Syncfusion.Blazor.Grids.ColumnType.Number);
                                __builder3.AddComponentParameter(656, "Uid", "CurrentContractPriceColumn");
                                __builder3.AddComponentParameter(657, "Format", "C2");
                                __builder3.AddComponentParameter(658, "Visible", GetRenamedFieldVis(CurrentContractPriceColumn, null, renameFields, "CurrentContractPrice".ToString()));
                                __builder3.AddComponentParameter(659, "HeaderText", GetRenamedField("Current Contract Price", null, regionalVocab, renameFields, "CurrentContractPrice".ToString()));
                                __builder3.AddComponentParameter(660, "Width", "95");
                                __builder3.CloseComponent();
                                __builder3.AddMarkupContent(661, "\n\n\n                                ");
                                __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(662);
                                // This column uses the same C2 currency format as the current
                                // price column. Its visibility default is taken from
                                // NewContractPrice.
                                __builder3.AddComponentParameter(663, "Field", "NewContractPrice");
                                __builder3.AddComponentParameter(664, "AutoFit", true);
                                __builder3.AddComponentParameter(665, "Type", Syncfusion.Blazor.Grids.ColumnType.Number);
                                __builder3.AddComponentParameter(666, "Uid", "NewContractPriceColumn");
                                __builder3.AddComponentParameter(667, "Format", "C2");
                                __builder3.AddComponentParameter(668, "Visible", GetRenamedFieldVis(NewContractPrice, null, renameFields, "NewContractPrice".ToString()));
                                __builder3.AddComponentParameter(669, "HeaderText", GetRenamedField("New Contract Price", null, regionalVocab, renameFields, "NewContractPrice".ToString()));
                                __builder3.AddComponentParameter(670, "Width", "95");
                                __builder3.CloseComponent();
                                __builder3.AddMarkupContent(671, "\n\n\n                                ");
                                __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(672);
                                __builder3.AddComponentParameter(673, "Field", "EstContractValue");
                                __builder3.AddComponentParameter(674, "AutoFit", true);
                                __builder3.AddComponentParameter(675, "Type", Syncfusion.Blazor.Grids.ColumnType.Number);
                                // EstContractValue shows "Est Contract Price" as its default
                                // header, and its visibility default comes from EstContractValue.
                                __builder3.AddComponentParameter(676, "Uid", "EstContractValueColumn");
                                __builder3.AddComponentParameter(677, "Format", "C2");
                                __builder3.AddComponentParameter(678, "Visible", GetRenamedFieldVis(EstContractValue, null, renameFields, "EstContractValue".ToString()));
                                __builder3.AddComponentParameter(679, "HeaderText", GetRenamedField("Est Contract Price", null, regionalVocab, renameFields, "EstContractValue".ToString()));
                                __builder3.AddComponentParameter(680, "Width", "95");
                                __builder3.CloseComponent();
                                __builder3.AddMarkupContent(681, "\n\n\n                                ");
                                __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(682);
                                // The spare columns have no AutoFit, so each keeps its 95 px
                                // width. Their headers read "Spare 1" and so on unless the lookup
                                // for the key returns other text.
                                __builder3.AddComponentParameter(683, "Field", "Spare1");
                                __builder3.AddComponentParameter(684, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                                __builder3.AddComponentParameter(685, "Uid", "Spare1Column");
                                __builder3.AddComponentParameter(686, "Visible", GetRenamedFieldVis(Spare1Column, null, renameFields, "Spare1".ToString()));
                                __builder3.AddComponentParameter(687, "HeaderText", GetRenamedField("Spare 1", null, regionalVocab, renameFields, "Spare1".ToString()));
                                __builder3.AddComponentParameter(688, "Width", "95");
                                __builder3.CloseComponent();
                                __builder3.AddMarkupContent(689, "\n\n                                ");
                                __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(690);
                                __builder3.AddComponentParameter(691, "Field", "Spare2");
                                __builder3.AddComponentParameter(692, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                                __builder3.AddComponentParameter(693, "Uid", "Spare2Column");
                                __builder3.AddComponentParameter(694, "Visible", GetRenamedFieldVis(Spare2Column, null, renameFields, "Spare2".ToString()));
                                __builder3.AddComponentParameter(695, "HeaderText", GetRenamedField("Spare 2", null, regionalVocab, renameFields, "Spare2".ToString()));
                                __builder3.AddComponentParameter(696, "Width", "95");
                                __builder3.CloseComponent();
                                __builder3.AddMarkupContent(697, "\n\n                                ");
                                __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(698);
                                __builder3.AddComponentParameter(699, "Field", "Spare3");
                                __builder3.AddComponentParameter(700, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                                __builder3.AddComponentParameter(701, "Uid", "Spare3Column");
                                __builder3.AddComponentParameter(702, "Visible", GetRenamedFieldVis(Spare3Column, null, renameFields, "Spare3".ToString()));
                                __builder3.AddComponentParameter(703, "HeaderText", GetRenamedField("Spare 3", null, regionalVocab, renameFields, "Spare3".ToString()));
                                __builder3.AddComponentParameter(704, "Width", "95");
                                __builder3.CloseComponent();
                                __builder3.AddMarkupContent(705, "\n\n                                ");
                                __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(706);
                                __builder3.AddComponentParameter(707, "Field", "Spare4");
                                __builder3.AddComponentParameter(708, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                                __builder3.AddComponentParameter(709, "Uid", "Spare4Column");
                                __builder3.AddComponentParameter(710, "Visible", GetRenamedFieldVis(Spare4Column, null, renameFields, "Spare4".ToString()));
                                __builder3.AddComponentParameter(711, "HeaderText", GetRenamedField("Spare 4", null, regionalVocab, renameFields, "Spare4".ToString()));
                                __builder3.AddComponentParameter(712, "Width", "95");
                                __builder3.CloseComponent();
                                __builder3.AddMarkupContent(713, "\n\n                                ");
                                __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(714);
                                __builder3.AddComponentParameter(715, "Field", "Spare5");
                                __builder3.AddComponentParameter(716, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                                __builder3.AddComponentParameter(717, "Uid", "Spare5Column");
                                __builder3.AddComponentParameter(718, "Visible", GetRenamedFieldVis(Spare5Column, null, renameFields, "Spare5".ToString()));
                                __builder3.AddComponentParameter(719, "HeaderText", GetRenamedField("Spare 5", null, regionalVocab, renameFields, "Spare5".ToString()));
                                __builder3.AddComponentParameter(720, "Width", "95");
                                __builder3.CloseComponent();
                                __builder3.AddMarkupContent(721, "\n\n\n                                ");
                                __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(722);
                                __builder3.AddComponentParameter(723, "Field", "SpareDate1");
                                // The SpareDate columns use ColumnType.Date and the SpareTime
                                // columns use DateTime. The grid treats the first pair as dates
                                // and the second pair as date-times for display and filtering.
                                __builder3.AddComponentParameter(724, "Type", Syncfusion.Blazor.Grids.ColumnType.Date);
                                __builder3.AddComponentParameter(725, "Uid", "SpareDate1Column");
                                __builder3.AddComponentParameter(726, "Visible", GetRenamedFieldVis(SpareDate1Column, null, renameFields, "SpareDate1".ToString()));
                                __builder3.AddComponentParameter(727, "HeaderText", GetRenamedField("Spare Date1", null, regionalVocab, renameFields, "SpareDate1".ToString()));
                                __builder3.AddComponentParameter(728, "Width", "95");
                                __builder3.CloseComponent();
                                __builder3.AddMarkupContent(729, "\n\n                                ");
                                __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(730);
                                __builder3.AddComponentParameter(731, "Field", "SpareDate2");
                                __builder3.AddComponentParameter(732, "Type", Syncfusion.Blazor.Grids.ColumnType.Date);
                                __builder3.AddComponentParameter(733, "Uid", "SpareDate2Column");
                                __builder3.AddComponentParameter(734, "Visible", GetRenamedFieldVis(SpareDate2Column, null, renameFields, "SpareDate2".ToString()));
                                __builder3.AddComponentParameter(735, "HeaderText", GetRenamedField("Spare Date2", null, regionalVocab, renameFields, "SpareDate2".ToString()));
                                __builder3.AddComponentParameter(736, "Width", "95");
                                __builder3.CloseComponent();
                                __builder3.AddMarkupContent(737, "\n\n\n                                ");
                                __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(738);
                                __builder3.AddComponentParameter(739, "Field", "SpareTime1");
                                __builder3.AddComponentParameter(740, "Type", Syncfusion.Blazor.Grids.ColumnType.DateTime);
                                __builder3.AddComponentParameter(741, "Uid", "SpareTime1Column");
                                __builder3.AddComponentParameter(742, "Visible", GetRenamedFieldVis(SpareTime1Column, null, renameFields, "SpareTime1".ToString()));
                                __builder3.AddComponentParameter(743, "HeaderText", GetRenamedField("Spare Time1", null, regionalVocab, renameFields, "SpareTime1".ToString()));
                                __builder3.AddComponentParameter(744, "Width", "95");
                                __builder3.CloseComponent();
                                __builder3.AddMarkupContent(745, "\n\n                                ");
                                __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(746);
                                __builder3.AddComponentParameter(747, "Field", "SpareTime2");
                                __builder3.AddComponentParameter(748, "Type", Syncfusion.Blazor.Grids.ColumnType.DateTime);
                                __builder3.AddComponentParameter(749, "Uid", "SpareTime2Column");
                                __builder3.AddComponentParameter(750, "Visible", GetRenamedFieldVis(SpareTime2Column, null, renameFields, "SpareTime2".ToString()));
                                __builder3.AddComponentParameter(751, "HeaderText", GetRenamedField("Spare Time2", null, regionalVocab, renameFields, "SpareTime2".ToString()));
                                __builder3.AddComponentParameter(752, "Width", "95");
                                __builder3.CloseComponent();
                                __builder3.AddMarkupContent(753, "\n\n                                ");
                                __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(754);
                                __builder3.AddComponentParameter(755, "Field", "SpareNum1");
                                // The SpareNum columns are Number type with no Format, so their
                                // values show as plain numbers, unlike the C2 price columns.
                                __builder3.AddComponentParameter(756, "Type", Syncfusion.Blazor.Grids.ColumnType.Number);
                                __builder3.AddComponentParameter(757, "Uid", "SpareNum1Column");
                                __builder3.AddComponentParameter(758, "Visible", GetRenamedFieldVis(SpareNum1Column, null, renameFields, "SpareNum1".ToString()));
                                __builder3.AddComponentParameter(759, "HeaderText", GetRenamedField("Spare Num1", null, regionalVocab, renameFields, "SpareNum1".ToString()));
                                __builder3.AddComponentParameter(760, "Width", "95");
                                __builder3.CloseComponent();
                                __builder3.AddMarkupContent(761, "\n\n                                ");
                                __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(762);
                                __builder3.AddComponentParameter(763, "Field", "SpareNum2");
                                __builder3.AddComponentParameter(764, "Type", Syncfusion.Blazor.Grids.ColumnType.Number);
                                __builder3.AddComponentParameter(765, "Uid", "SpareNum2Column");
                                __builder3.AddComponentParameter(766, "Visible", GetRenamedFieldVis(SpareNum2Column, null, renameFields, "SpareNum2".ToString()));
                                __builder3.AddComponentParameter(767, "HeaderText", GetRenamedField("Spare Num2", null, regionalVocab, renameFields, "SpareNum2".ToString()));
                                __builder3.AddComponentParameter(768, "Width", "95");
                                __builder3.CloseComponent();
                                __builder3.AddMarkupContent(769, "\n\n                                ");
                                __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(770);
                                __builder3.AddComponentParameter(771, "Field", "SpareNum3");
                                __builder3.AddComponentParameter(772, "Type", Syncfusion.Blazor.Grids.ColumnType.Number);
                                __builder3.AddComponentParameter(773, "Uid", "SpareNum3Column");
                                __builder3.AddComponentParameter(774, "Visible", GetRenamedFieldVis(SpareNum3Column, null, renameFields, "SpareNum3".ToString()));
                                __builder3.AddComponentParameter(775, "HeaderText", GetRenamedField("Spare Num3", null, regionalVocab, renameFields, "SpareNum3".ToString()));
                                __builder3.AddComponentParameter(776, "Width", "95");
                                __builder3.CloseComponent();
                                __builder3.AddMarkupContent(777, "\n\n                                ");
                                __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(778);
                                __builder3.AddComponentParameter(779, "Field", "SpareNum4");
                                __builder3.AddComponentParameter(780, "Type", Syncfusion.Blazor.Grids.ColumnType.Number);
                                __builder3.AddComponentParameter(781, "Uid", "SpareNum4Column");
                                __builder3.AddComponentParameter(782, "Visible", GetRenamedFieldVis(SpareNum4Column, null, renameFields, "SpareNum4".ToString()));
                                __builder3.AddComponentParameter(783, "HeaderText", GetRenamedField("Spare Num4", null, regionalVocab, renameFields, "SpareNum4".ToString()));
                                __builder3.AddComponentParameter(784, "Width", "95");
                                __builder3.CloseComponent();
                                __builder3.AddMarkupContent(785, "\n\n\n                                ");
                                __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(786);
                                __builder3.AddComponentParameter(787, "Field", "SpareBool1");
                                // The SpareBool columns are Boolean type, so the grid treats their
                                // values as true or false for sorting and filtering.
                                __builder3.AddComponentParameter(788, "Type", Syncfusion.Blazor.Grids.ColumnType.Boolean);
                                __builder3.AddComponentParameter(789, "Uid", "SpareBool1Column");
                                __builder3.AddComponentParameter(790, "Visible", GetRenamedFieldVis(SpareBool1Column, null, renameFields, "SpareBool1".ToString()));
                                __builder3.AddComponentParameter(791, "HeaderText", GetRenamedField("Spare Bool1", null, regionalVocab, renameFields, "SpareBool1".ToString()));
                                __builder3.AddComponentParameter(792, "Width", "95");
                                __builder3.CloseComponent();
                                __builder3.AddMarkupContent(793, "\n\n                                ");
                                __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(794);
                                __builder3.AddComponentParameter(795, "Field", "SpareBool2");
                                __builder3.AddComponentParameter(796, "Type", Syncfusion.Blazor.Grids.ColumnType.Boolean);
                                __builder3.AddComponentParameter(797, "Uid", "SpareBool2Column");
                                __builder3.AddComponentParameter(798, "Visible", GetRenamedFieldVis(SpareBool2Column, null, renameFields, "SpareBool2".ToString()));
                                __builder3.AddComponentParameter(799, "HeaderText", GetRenamedField("Spare Bool2", null, regionalVocab, renameFields, "SpareBool2".ToString()));
                                __builder3.AddComponentParameter(800, "Width", "95");
                                __builder3.CloseComponent();
                                __builder3.AddMarkupContent(801, "\n\n                                ");
                                __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(802);
                                __builder3.AddComponentParameter(803, "Field", "SpareBool3");
                                __builder3.AddComponentParameter(804, "Type", Syncfusion.Blazor.Grids.ColumnType.Boolean);
                                __builder3.AddComponentParameter(805, "Uid", "SpareBool3Column");
                                __builder3.AddComponentParameter(806, "Visible", GetRenamedFieldVis(SpareBool3Column, null, renameFields, "SpareBool3".ToString()));
                                __builder3.AddComponentParameter(807, "HeaderText", GetRenamedField("Spare Bool3", null, regionalVocab, renameFields, "SpareBool3".ToString()));
                                __builder3.AddComponentParameter(808, "Width", "95");
                                __builder3.CloseComponent();
                                __builder3.AddMarkupContent(809, "\n\n                                ");
                                __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(810);
                                __builder3.AddComponentParameter(811, "Field", "SpareBool4");
                                __builder3.AddComponentParameter(812, "Type", Syncfusion.Blazor.Grids.ColumnType.Boolean);
                                __builder3.AddComponentParameter(813, "Uid", "SpareBool4Column");
                                __builder3.AddComponentParameter(814, "Visible", GetRenamedFieldVis(SpareBool4Column, null, renameFields, "SpareBool4".ToString()));
                                __builder3.AddComponentParameter(815, "HeaderText", GetRenamedField("Spare Bool4", null, regionalVocab, renameFields, "SpareBool4".ToString()));
                                __builder3.AddComponentParameter(816, "Width", "95");
                                __builder3.CloseComponent();
                            }
                            ));
                            __builder2.CloseComponent();
                        }
                        ), 817, (System.Action<SfGrid<Customers_Contracts>>)((__value) => {
                            // mainDataGrid is assigned whenever a desktop render creates the grid.
                            // Nothing here clears it when the layout switches to the card list. A
                            // non-null field alone therefore does not show that the grid is on
                            // screen; the layout test does.
                            mainDataGrid = __value;
                        }));
                        break;
                    default:
                        // On phones and narrow windows contracts are shown as cards in a list box
                        // instead of the grid. The list keeps GridData's order (SortOrder None)
                        // and has no drag or filter.
                        __builder.OpenComponent<Syncfusion.Blazor.DropDowns.SfListBox<System.String[], mibetix.shared.ModelsCore.Customers_Contracts>>(818);
                        __builder.AddComponentParameter(819, "AllowDragAndDrop", false);
                        // The list box reads the same GridData as the grid, so both views show the
                        // same rows in the same order for a given render.
                        __builder.AddComponentParameter(820, "DataSource", GridData);
                        __builder.AddComponentParameter(821, "AllowFiltering", false);
                        __builder.AddComponentParameter(822, "CssClass", "e-list-template");
                        __builder.AddComponentParameter(823, "SortOrder", Syncfusion.Blazor.DropDowns.SortOrder.None);
                        __builder.AddComponentParameter(824, "Height", "100%");
                        __builder.AddAttribute(825, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                            __builder2.OpenComponent<Syncfusion.Blazor.DropDowns.ListBoxEvents<System.String[], mibetix.shared.ModelsCore.Customers_Contracts>>(826);
                            // Both list box events are wrapped in lambdas that drop their
                            // arguments, so listBoxCreated and listBoxRender receive no event
                            // data.
                            __builder2.AddComponentParameter(827, "Created", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<object>(this, () => listBoxCreated()));
                            // OnItemRender fires for each item drawn, so listBoxRender runs once
                            // per card. Because this page is the receiver, each call also asks the
                            // page to re-render.
                            __builder2.AddComponentParameter(828, "OnItemRender", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.BeforeItemRenderEventArgs<mibetix.shared.ModelsCore.Customers_Contracts>>(this, () => listBoxRender()));
                            __builder2.CloseComponent();
                            __builder2.AddMarkupContent(829, "\n                                            ");
                            __builder2.OpenComponent<Syncfusion.Blazor.DropDowns.ListBoxFieldSettings>(830);
                            // Text and Value both map to CustomerContractID, so each list item is
                            // keyed by contract ID. The visible card content comes from
                            // ItemTemplate.
                            __builder2.AddComponentParameter(831, "Text", "CustomerContractID");
                            __builder2.AddComponentParameter(832, "Value", "CustomerContractID");
                            __builder2.CloseComponent();
                            __builder2.AddMarkupContent(833, "\n                                            ");
                            __builder2.OpenComponent<Syncfusion.Blazor.DropDowns.ListBoxTemplates<mibetix.shared.ModelsCore.Customers_Contracts>>(834);
                            __builder2.AddAttribute(835, "NoRecordsTemplate", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                                // This shows only when GridData is non-null but empty. The text
                                // points to the New button, which exists only for users with the
                                // create permission.
                                __builder3.AddContent(836, "No records - click new above");
                            }
                            ));
                            // ItemTemplate is typed, so quotedata is already a Customers_Contracts
                            // and needs no cast, unlike the grid templates.
                            __builder2.AddAttribute(837, "ItemTemplate", (Microsoft.AspNetCore.Components.RenderFragment<mibetix.shared.ModelsCore.Customers_Contracts>)((quotedata) => (__builder3) => {
                                __builder3.OpenElement(838, "div");
                                __builder3.AddAttribute(839, "class", "e-list-wrapper e-list-multi-line");
                                // As in the grid, a card opens the contract on mouse up via
                                // EditClicked, with DownL recording the press first.
                                __builder3.AddAttribute(840, "onmousedown", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, DownL));
                                // Each card's lambda captures its own quotedata, so EditClicked
                                // receives that card's contract directly, with no lookup by ID.
                                __builder3.AddAttribute(841, "onmouseup", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => EditClicked(quotedata)));
                                __builder3.OpenElement(842, "div");
                                __builder3.AddAttribute(843, "class", "row");
                                __builder3.OpenElement(844, "div");
                                __builder3.AddAttribute(845, "class", "col");
                                __builder3.OpenElement(846, "span");
                                // e-list-item-header styles the card's title span. The inline
                                // colour on the h5 inside overrides any colour that class passes
                                // down.
                                __builder3.AddAttribute(847, "class", "e-list-item-header");

                                // A contract with no name shows "No name" so the card header never
                                // collapses.
                                switch(quotedata.ContractName != null) {
                                case true:
                                    __builder3.OpenElement(848, "h5");
                                    __builder3.AddAttribute(849, "style", "color: #47D4E8");
                                    // ContractName is written as text and is therefore
                                    // HTML-encoded. Both branches use the same colour, so named
                                    // and unnamed cards differ only in their text.
                                    __builder3.AddContent(850, quotedata.ContractName.ToString());
                                    __builder3.CloseElement();
                                    break;
                                default:
                                    __builder3.AddMarkupContent(851, "<h5 style=\"color: #47D4E8\">No name</h5>");
                                    break;
                                }

                                __builder3.CloseElement();
                                __builder3.CloseElement();
                                __builder3.AddMarkupContent(852, "\n\n                                                             ");
                                __builder3.OpenElement(853, "div");
                                __builder3.AddAttribute(854, "class", "col");
                                // The right-hand column clips overflow with an ellipsis and does
                                // not wrap. A long price or type name is cut short instead of
                                // pushing the card wider.
                                __builder3.AddAttribute(855, "style", "justify-content: right;text-align: right;overflow: hidden;text-overflow: ellipsis; white-space: nowrap;");

                                switch(quotedata.CurrentContractPrice.HasValue) {
                                case true:
                                    __builder3.OpenElement(856, "span");
                                    // Formatted as currency in the current UI culture. In en-US,
                                    // 1234.5 becomes "$1,234.50". A missing price leaves the slot
                                    // empty but keeps the line break.
                                    __builder3.AddContent(857, quotedata.CurrentContractPrice.Value.ToString("C2", CultureInfo.CurrentCulture));
                                    __builder3.CloseElement();
                                    break;
                                }

                                // The line break is written whether or not a price exists, so the
                                // type name always sits on the second line.
                                __builder3.AddMarkupContent(858, "<br>");

                                // Both the type and its name are checked, so a type with a null
                                // name shows nothing instead of an empty span.
                                switch((object)quotedata.ContractType != null && quotedata.ContractType.Name != null) {
                                case true:
                                    __builder3.OpenElement(859, "span");
                                    // The type name is shown in a smaller font under the price,
                                    // and it is encoded text like the contract name.
                                    __builder3.AddAttribute(860, "style", "font-size:small");
                                    __builder3.AddContent(861, quotedata.ContractType.Name);
                                    __builder3.CloseElement();
                                    break;
                                }

                                __builder3.CloseElement();
                                __builder3.CloseElement();
                                __builder3.CloseElement();
                            }
                            ));
                            __builder2.CloseComponent();
                        }
                        ));
                        __builder.AddComponentReferenceCapture(862, (__value) => {
                            // gridList is assigned whenever the compact layout renders the list
                            // box. Like mainDataGrid, it is not cleared when the other layout
                            // takes over.
                            gridList = (Syncfusion.Blazor.DropDowns.SfListBox<System.String[], mibetix.shared.ModelsCore.Customers_Contracts>)__value;
                        }
                        );
                        __builder.CloseComponent();
                        break;
                    }
                    break;
                }
                __builder.CloseElement();
                // This bottom pager exists only in the desktop layout, using the same test as
                // above. The compact layout relies on its header pager alone.
                switch(!System.OperatingSystem.IsAndroid() && !(System.OperatingSystem.IsIOS()) && windowWidth > 767) {
                case true:
                    __builder.OpenElement(863, "div");
                    // The bottom pager row sits 10 px below the grid and uses the same 98vw width
                    // as the header row, so the right-aligned pagers above and below end at the
                    // same edge.
                    __builder.AddAttribute(864, "style", "margin-top: 10px; width: 98vw;");
                    __builder.AddAttribute(865, "class", "row");
                    __builder.OpenElement(866, "div");
                    // The same menuState class choice as the top pager keeps the two desktop
                    // pagers at the same offset from the side menu.
                    __builder.AddAttribute(867, "class", "col text-right " + (menuState ? "pageGapOpen" : "pageGapClosed"));
                    __builder.AddAttribute(868, "style", "min-width:300px;");
                    // This second desktop pager below the grid mirrors the top one. Changes to
                    // paging rules must be made in both places, plus the mobile variant.
                    switch(noPages > 1) {
                    case true:
                        __builder.OpenElement(869, "div");
                        __builder.AddAttribute(870, "class", "pager-display mb-2");
                        switch(currentPage == 1) {
                        case true:
                            __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(871);
                            __builder.AddComponentParameter(872, "Disabled", butdis);
                            __builder.AddComponentParameter(873, "CssClass", "e-round e-flat");
                            __builder.AddComponentParameter(874, "IconCss", "fas fa-chevron-double-left custIconSize");
                            __builder.CloseComponent();
                            __builder.AddMarkupContent(875, "\n                                            ");
                            __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(876);
                            __builder.AddComponentParameter(877, "Disabled", butdis);
                            __builder.AddComponentParameter(878, "CssClass", "e-round e-flat");
                            __builder.AddComponentParameter(879, "IconCss", "fas fa-chevron-left custIconSize");
                            __builder.CloseComponent();
                            break;
                        default:
                            __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(880);
                            __builder.AddComponentParameter(881, "Disabled", butdis);
                            __builder.AddComponentParameter(882, "IsPrimary", true);
                            __builder.AddComponentParameter(883, "CssClass", "e-round e-flat");
                            __builder.AddComponentParameter(884, "IconCss", "fas fa-chevron-double-left custIconSize");
                            __builder.AddComponentParameter(885, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, MoveFirst));
                            __builder.CloseComponent();
                            __builder.AddMarkupContent(886, "\n                                            ");
                            __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(887);
                            __builder.AddComponentParameter(888, "Disabled", butdis);
                            __builder.AddComponentParameter(889, "IsPrimary", true);
                            __builder.AddComponentParameter(890, "CssClass", "e-round e-outline");
                            __builder.AddComponentParameter(891, "IconCss", "fas fa-chevron-left custIconSize");
                            __builder.AddComponentParameter(892, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, MoveBack));
                            __builder.CloseComponent();
                            break;
                        }
                        __builder.OpenElement(893, "span");
                        __builder.AddAttribute(894, "style", "color:black");
                        __builder.AddAttribute(895, "class", "ml-2 mr-2");
                        // These frames use their own sequence numbers, 893 to 898. Blazor diffs
                        // the bottom label separately from the top one, even though both show the
                        // same values.
                        __builder.AddContent(896, currentPage);
                        __builder.AddContent(897, " of ");
                        __builder.AddContent(898, noPages);
                        __builder.CloseElement();
                        switch(currentPage < noPages) {
                        case true:
                            __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(899);
                            __builder.AddComponentParameter(900, "Disabled", butdis);
                            __builder.AddComponentParameter(901, "IsPrimary", true);
                            __builder.AddComponentParameter(902, "CssClass", "e-round e-outline");
                            __builder.AddComponentParameter(903, "IconCss", "fas fa-chevron-right custIconSize");
                            __builder.AddComponentParameter(904, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, MoveNext));
                            __builder.CloseComponent();
                            __builder.AddMarkupContent(905, "\n                                            ");
                            __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(906);
                            __builder.AddComponentParameter(907, "Disabled", butdis);
                            __builder.AddComponentParameter(908, "IsPrimary", true);
                            __builder.AddComponentParameter(909, "CssClass", "e-round e-flat");
                            __builder.AddComponentParameter(910, "IconCss", "fas fa-chevron-double-right custIconSize");
                            __builder.AddComponentParameter(911, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, MoveLast));
                            __builder.CloseComponent();
                            break;
                        default:
                            __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(912);
                            __builder.AddComponentParameter(913, "Disabled", butdis);
                            __builder.AddComponentParameter(914, "CssClass", "e-round e-outline");
                            __builder.AddComponentParameter(915, "IconCss", "fas fa-chevron-right custIconSize");
                            __builder.CloseComponent();
                            __builder.AddMarkupContent(916, "\n                                            ");
                            __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(917);
                            __builder.AddComponentParameter(918, "Disabled", butdis);
                            __builder.AddComponentParameter(919, "CssClass", "e-round e-flat");
                            __builder.AddComponentParameter(920, "IconCss", "fas fa-chevron-double-right custIconSize");
                            __builder.CloseComponent();
                            break;
                        }
                        __builder.CloseElement();
                        break;
                    }
                    __builder.CloseElement();
                    __builder.CloseElement();
                    break;
                }
                // These four closes end the divs opened at 41, 38, 36 and 34, innermost first.
                // Every Open needs a matching Close in reverse order, or the render tree is
                // malformed.
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                break;
            }
            // Page-wide styles. They hide the body's vertical scrollbar and size .screenwidth by
            // breakpoint. The 767/768 px media queries line up with the windowWidth > 767 test
            // used in the render logic, so changing one means changing the other.
            __builder.AddMarkupContent(921, "<style>\n        .e-spinner-pane.e-customClass .e-spinner-inner .e-spin-label {\n            color: white !important;\n        }\n\n        .e-spinner-pane.e-customClass .e-spinner-inner .e-spin-material {\n            color: white !important;\n        }\n\n            .e-spinner-pane.e-customClass .e-spinner-inner .e-spin-material .e-spin-label {\n                color: white !important;\n            }\n\n           #QuickView2 {\n                color: #212529 !important;\n            }\n\n               #QuickView {\n                color: white !important;\n            }\n\n        #menuFContracts > .e-dropdown-btn.e-btn {\n            background: transparent;\n        }\n\n         .e-fontover{\n            font-family: 'Font Awesome 6 Pro' !important;\n        }\n\n        .e-large {\n            font-size: 18px;\n            line-height: 1.8em;\n            padding: 2px 12px 1px;\n        }\n\n        .e-small {\n            font-size: 12px;\n            line-height: 1.2em;\n            padding: 2px 8px 1px;\n        }\n\n        body {\n            overflow-y: hidden;\n        }\n\n        .col-md {\n            padding-left: 2px;\n            padding-left: 17px;\n        }\n\n        @media only screen and (min-width: 768px) {\n\n            .screenwidth {\n                height: calc(100% - 220px);\n                width: 100%;\n                width: 98vw;\n            }\n        }\n\n\n        @media only screen and (max-width: 767px) {\n\n            .screenwidth {\n                height: calc(100% - 190px);\n                width: 100%;\n            }\n        }\n\n        .e-grid .e-rowcell {\n            border-style: none !important;\n        }\n\n        .BatchOperationsDDDC {\n            /*margin-left: -65px;*/\n        }\n\n        .SearchOperationsDDDC {\n            /*margin-left: -10px;*/\n        }\n\n\n        .e-Circle_Help::before {\n            content: '\\e73d';\n        }\n\n        .e-Excel_Export:before {\n            font-size: 20px;\n             \n        }\n\n\n        .e-printer-01:before {\n            font-size: 20px;\n             \n        }\n\n\n        .e-Column_chooser fas fa-columns:before {\n            font-size: 20px;\n             \n        }\n\n        .e-Filter_B::before {\n            font-size: 20px;\n            \n        }\n\n        .e-Filter_B_on::before {\n            font-size: 20px;\n            \n            color: gold;\n        }\n\n\n        .e-Clearfilter_M::before {\n            color: aqua !important;\n            \n        }\n\n        .e-dropdown-btn.e-custom {\n            width: 30px;\n        }\n\n            .e-dropdown-btn.e-custom .e-Filter_B::before {\n                font-size: 20px;\n            }\n\n        .e-listview .e-text-content.e-checkbox .e-list-text {\n            width: 100%;\n        }\n\n\n        .e-down::before {\n            content: '\\e969';\n        }\n\n        .e-checkbox-wrapper {\n            margin: 5px 0 5px 0;\n            display: block;\n        }\n\n        .SearchOperationsDDDCsm {\n             /*color:black !important;*/\n            /*margin-left: -10px;*/\n                color: white !important;\n            background: transparent !important;\n    margin-top: 4px;\n       border-color: white !important;\n        }\n\n        @media only screen and (max-width: 767px) {\n            .custIconSize{\n                line-height: 0em !important;\n            }\n            }\n\n        .e-listbox-wrapper .e-list-group-item, .e-listbox-container .e-list-group-item {\n            background-color:#FAFFAFA;\n        }\n\n\n        #dropDownFilterContracts {\n            margin: 10px;\n            min-width: 300px;\n        }\n    </style>");
        }
    }
}
namespace __Blazor.mibetix.MelbeVik.Pages.Objects.ContractPages.ContractsList
{
    #pragma warning disable 1591

    /// <summary>
    /// Generic helpers used by the render tree so the type argument of CascadingValue and SfGrid is
    /// inferred from the value passed in. Each helper writes its attributes in the same order as
    /// its parameters, so a caller that passes arguments by position must keep that order exactly.
    /// </summary>
    file static class TypeInference
    {
        /// <summary>
        /// Cascades the value under an explicit Name. A receiving component only gets it if it
        /// declares a cascading parameter with the same name, "selectedConts".
        /// </summary>
        public static void CreateCascadingValue_0<T1>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int seq, int __seq0, T1 __arg0, int __seq1, System.String __arg1, int __seq2, global::Microsoft.AspNetCore.Components.RenderFragment __arg2)
        {
            // seq positions the CascadingValue itself, and callers pass its attribute numbers
            // straight after it: 44 to 46 for the delete cascade, and 51 to 53 for the clone
            // cascade through the sibling helper.
            builder.OpenComponent<global::Microsoft.AspNetCore.Components.CascadingValue<T1>>(seq);
            builder.AddAttribute(__seq0, "Value", __arg0);
            // With a Name set, only receivers that declare a cascading parameter with that same
            // name get the value. A matching type alone is not enough.
            builder.AddAttribute(__seq1, "Name", __arg1);
            // ChildContent is the only subtree that can receive the value. Components elsewhere on
            // the page, including the grid and the toolbar, are outside its scope.
            builder.AddAttribute(__seq2, "ChildContent", __arg2);
            builder.CloseComponent();
        }
        public static void CreateCascadingValue_1<T0>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int seq, int __seq0, T0 __arg0, int __seq1, System.String __arg1, int __seq2, global::Microsoft.AspNetCore.Components.RenderFragment __arg2)
        {
            // This has the same body as CreateCascadingValue_0 under a different type parameter
            // name. The clone dialog's cascade uses this helper and the delete dialog's cascade
            // uses the other.
            builder.OpenComponent<global::Microsoft.AspNetCore.Components.CascadingValue<T0>>(seq);
            builder.AddAttribute(__seq0, "Value", __arg0);
            builder.AddAttribute(__seq1, "Name", __arg1);
            builder.AddAttribute(__seq2, "ChildContent", __arg2);
            builder.CloseComponent();
        }
        /// <summary>
        /// Arguments bind purely by position: __seqN pairs with __argN. Inserting or reordering one
        /// argument shifts every grid setting after it onto the wrong attribute.
        /// </summary>
        public static void CreateSfGrid_2<T0>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::System.Boolean __arg1, int __seq2, global::System.Boolean __arg2, int __seq3, global::Syncfusion.Blazor.Grids.PrintMode __arg3, int __seq4, global::Syncfusion.Blazor.Grids.GridLine __arg4, int __seq5, global::System.Boolean __arg5, int __seq6, global::System.Boolean __arg6, int __seq7, global::System.Collections.Generic.IEnumerable<T0> __arg7, int __seq8, global::System.String __arg8, int __seq9, global::System.Boolean __arg9, int __seq10, global::System.Boolean __arg10, int __seq10b, global::System.Boolean __arg10b, int __seq11, global::System.Boolean __arg11, int __seq12, global::System.Boolean __arg12, int __seq13, global::System.Boolean __arg13, int __seq14, global::System.Boolean __arg14, int __seq15, global::Microsoft.AspNetCore.Components.RenderFragment __arg15, int __seq16, global::System.Action<global::Syncfusion.Blazor.Grids.SfGrid<T0>> __arg16)
        {
            // T0 is taken from the IEnumerable passed as DataSource. Here that makes the grid an
            // SfGrid<Customers_Contracts>, and the reference capture below receives that same
            // type.
            builder.OpenComponent<global::Syncfusion.Blazor.Grids.SfGrid<T0>>(seq);
            builder.AddAttribute(__seq0, "ID", __arg0);
            builder.AddAttribute(__seq1, "AllowSorting", __arg1);
            builder.AddAttribute(__seq2, "AllowFiltering", __arg2);
            builder.AddAttribute(__seq3, "PrintMode", __arg3);
            builder.AddAttribute(__seq4, "GridLines", __arg4);
            builder.AddAttribute(__seq5, "AllowReordering", __arg5);
            builder.AddAttribute(__seq6, "EnableAltRow", __arg6);
            builder.AddAttribute(__seq7, "DataSource", __arg7);
            builder.AddAttribute(__seq8, "Height", __arg8);
            builder.AddAttribute(__seq9, "ShowColumnChooser", __arg9);
            // The call passes one more value than this helper took, and SfGrid has no "Selection"; the two false values after
            // ShowColumnChooser are taken as AllowGrouping and EnableHover, as on the part's other list grids.
            builder.AddAttribute(__seq10, "AllowGrouping", __arg10);
            builder.AddAttribute(__seq10b, "EnableHover", __arg10b);
            // AllowPaging takes the value the call passes at 216, which is false. Paging control
            // therefore stays with the page's own pager buttons.
            builder.AddAttribute(__seq11, "AllowPaging", __arg11);
            builder.AddAttribute(__seq12, "EnableInfiniteScrolling", __arg12);
            builder.AddAttribute(__seq13, "AllowExcelExport", __arg13);
            builder.AddAttribute(__seq14, "AllowMultiSorting", __arg14);
            // ChildContent carries the templates, events, settings, toolbar and columns. The grid
            // renders it, so every reference captured inside is assigned during the grid's own
            // render, after this helper returns.
            builder.AddAttribute(__seq15, "ChildContent", __arg15);
            // The grid instance reaches the page only through this callback. Until the first
            // render with CanRender true on a desktop window, mainDataGrid stays unset.
            builder.AddComponentReferenceCapture(__seq16, (__value) => { __arg16((global::Syncfusion.Blazor.Grids.SfGrid<T0>)__value); });
            builder.CloseComponent();
        }
    }
}
#pragma warning restore 1591
