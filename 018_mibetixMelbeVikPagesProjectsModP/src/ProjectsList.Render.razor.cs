/*
 * Builds the markup for the projects list page from a single render method of a partial class
 * whose fields and handlers live in its other parts. Every render emits the toast, the alert
 * dialog and the spinner first, so their references exist before any data arrives. After that it
 * shows either a loading cube while GridData is null, or the page body once GridData is set. The
 * body chooses between a desktop layout (grid, toolbar, top and bottom pagers) and a phone or
 * narrow layout (list box of cards, compact pager) from the OS checks and windowWidth. Child
 * components report back through the handlers and bound fields named here, and each captured
 * reference can be used only after the render that creates it.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Spinner;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.MelbeVik.Pages.ProjectsMod.ProjectPages;
using mibetix.shared.ModelsCore;
using System.Security.Claims;
using System.Reflection.Metadata;
using Syncfusion.Blazor.Calendars;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Authorization;
using mibetix.Administration.AdminPages;
using mibetix.UIComponents.Components.GenericControls.TextBox;

namespace mibetix.MelbeVik.Pages.ProjectsMod.ProjectPages
{
    public partial class ProjectsList
    {





        #region Popups

        /// <summary>
        /// Renders the projects list page: the subscription wrapper, the toast, the alert dialog
        /// and the spinner first, then either a loader or the page body depending on whether
        /// GridData has been loaded. The sequence numbers passed to the builder are what Blazor's
        /// diffing keys on, so each call site has to keep its number even when branches are added
        /// or reordered.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // The subscription wrapper only exists while canshowSub is true, so wrapSub is only
            // assigned after a render in which the flag was set. Code that uses wrapSub must allow
            // for it still holding a previous instance or being unassigned.
            if (canshowSub == true)
            {
                // Whether this dialog is in the tree depends only on canshowSub. Setting the flag
                // and re-rendering mounts it; clearing the flag disposes the instance and its
                // internal state, and a later render builds a fresh one.
                __builder.OpenComponent<WrapperSubscriptionDialog>(0);
                // wrapClose is passed as a plain Action<bool>, not an EventCallback, so this page
                // does not re-render when the dialog invokes it. Any change wrapClose makes to
                // canshowSub or other shown state appears only after an explicit StateHasChanged
                // or a later render.
                __builder.AddComponentParameter(1, "dialogClosed", new System.Action<bool>(wrapClose));
                // The capture runs when the component instance is attached, so wrapSub is not yet
                // set while this method is building the tree. It can be read from OnAfterRender
                // onward.
                __builder.AddComponentReferenceCapture(2, (object __value) => { wrapSub = (WrapperSubscriptionDialog)__value; return; } );
                __builder.CloseComponent();
            }
            // The toast always renders whatever state the page is in, so ToastObj2 is captured on
            // the first render and can be shown before the grid data arrives. The timeout of 5000
            // is in milliseconds.
            __builder.OpenComponent<SfToast>(3);
            // Title, Timeout and Icon are fixed literals for every toast this page shows. Only
            // Content is bound to a field, so the message is the one part that can vary between
            // showings.
            __builder.AddComponentParameter(4, "Title", "Info");
            __builder.AddComponentParameter(5, "Timeout", 5000);
            __builder.AddComponentParameter(6, "Icon", "e-meeting");
            // Content is read from ToastContent2 each time this page renders. The text the toast
            // carries is therefore whatever that field held at the page's most recent render.
            __builder.AddComponentParameter(7, "Content", ToastContent2);
            // The toast's ChildContent carries only configuration components for animation and
            // position, not visible text; the message comes from Content.
            __builder.AddAttribute(8, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) =>
            {
                // Show and hide settings are nested inside the animation settings fragment, with
                // FadeIn on show and FadeOut on hide. No duration is passed, so the library's
                // default timing applies to both.
                __builder2.OpenComponent<ToastAnimationSettings>(9);
                __builder2.AddAttribute(10, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder3) =>
                {
                    __builder3.OpenComponent<ToastShowAnimationSettings>(11);
                    __builder3.AddComponentParameter(12, "Effect", ToastEffect.FadeIn);
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(13, "\n        ");
                    __builder3.OpenComponent<ToastHideAnimationSettings>(14);
                    __builder3.AddComponentParameter(15, "Effect", ToastEffect.FadeOut);
                    __builder3.CloseComponent();
                }
                )
                );
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(16, "\n    ");
                // Only X is set, to Right. No Y is passed, so the vertical placement is the
                // library default while the toast keeps to the right edge.
                __builder2.OpenComponent<ToastPosition>(17);
                __builder2.AddComponentParameter(18, "X", "Right");
                __builder2.CloseComponent();
            }
            )
            );
            // The toast is unconditional, so once the first render completes ToastObj2 points at
            // one instance that later renders keep. Calls on it therefore do not have to wait for
            // GridData.
            __builder.AddComponentReferenceCapture(19, (object __value) => { ToastObj2 = (SfToast)__value; return; } );
            __builder.CloseComponent();
            __builder.AddMarkupContent(20, "\n\n\n");
            // The alert dialog always renders, which keeps AlertDialogs captured regardless of
            // whether GridData has loaded.
            __builder.OpenComponent<AlertDialog>(21);
            // diagClosedAlert is also a plain Action<bool>. As with wrapClose, the page is not
            // re-rendered automatically when the alert reports its boolean result.
            __builder.AddComponentParameter(22, "dialogClosed", new System.Action<bool>(diagClosedAlert));
            // The alert is never conditionally removed, so AlertDialogs keeps the same instance
            // across every render after the first.
            __builder.AddComponentReferenceCapture(23, (object __value) => { AlertDialogs = (AlertDialog)__value; return; } );
            __builder.CloseComponent();
            __builder.AddMarkupContent(24, "\n\n");
            // This wrapper div groups the empty containerT element with the spinner. It closes
            // right after the spinner and before the GridData branches, so nothing inside it
            // depends on the data.
            __builder.OpenElement(25, "div");
            // An empty element with the id containerT is emitted as static markup. Nothing in this
            // method puts content into it, so anything that uses it has to find it by that id.
            __builder.AddMarkupContent(26, "<div id=\"containerT\"></div>\n    ");
            // The spinner sits outside the GridData check, so SpinnerObj exists during loading as
            // well as after. The ZIndex of 6000 keeps its overlay above the grid and dialogs.
            __builder.OpenComponent<SfSpinner>(27);
            // Size and ZIndex are passed as strings. No Visible parameter is bound here, so
            // showing and hiding the spinner is not driven by any field in this method.
            __builder.AddComponentParameter(28, "Size", "80");
            __builder.AddComponentParameter(29, "ZIndex", "6000");
            // e-spin-overlay draws the spinner over a covering pane. The overlaybg class has no
            // rule in the stylesheet this method emits, so its look comes from styles defined
            // elsewhere.
            __builder.AddComponentParameter(30, "CssClass", "e-spin-overlay overlaybg");
            __builder.AddAttribute(31, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) =>
            {
                // SpinnerTemplates puts the CubeLoader component in place of the library's
                // built-in spin graphic inside the overlay.
                __builder2.OpenComponent<SpinnerTemplates>(32);
                __builder2.AddAttribute(33, "Template", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder3) =>
                {
                    __builder3.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.CubeLoader>(34);
                    __builder3.CloseComponent();
                }
                )
                );
                __builder2.CloseComponent();
            }
            )
            );
            __builder.AddComponentReferenceCapture(35, (object __value) => { SpinnerObj = (SfSpinner)__value; return; } );
            __builder.CloseComponent();
            // This closes the wrapper div opened before containerT. Every OpenElement here needs
            // exactly one matching CloseElement on the same branch; otherwise later content nests
            // inside the wrong element.
            __builder.CloseElement();
            // The heading appears only once data exists. Phones get a white h3 and everything else
            // gets a dark h2, which suggests a dark page background on mobile.
            if (GridData != null)
            {
                // OperatingSystem.IsAndroid and IsIOS describe the platform the code runs on, not
                // the client browser. Every mobile branch in this method relies on that same pair
                // of checks.
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                {
                    // The heading colour is set inline, so it does not depend on any stylesheet
                    // rule.
                    __builder.AddMarkupContent(36, "<h2 style=\"color: #212529;font-weight: 400;\">Projects</h2>");
                }
                else
                {
                    __builder.AddMarkupContent(37, "<h3 style=\"color: #ffffff\">Projects</h3>");
                }
            }
            // While GridData is null only the cube loader shows, and none of the grid, list, pager
            // or filter references are captured. Handlers that touch mainDataGrid, gridList or the
            // dropdowns therefore cannot run usefully before the data loads.
            if (GridData == null)
            {
                // While GridData is null this is the only body content, so the page shows no
                // heading and no controls. Setting GridData to any list, even an empty one,
                // switches to the body on the next render, where an empty list shows the
                // empty-record template or the no-records text instead.
                __builder.OpenComponent<CubeLoader>(38);
                __builder.CloseComponent();
            }
            else
            {
                // The outer container is fixed at full viewport height, and each nested div takes
                // 100% of its parent. That chain of heights is what lets the grid or list stretch
                // to the available space.
                __builder.OpenElement(39, "div");
                __builder.AddAttribute(40, "style", "height:100vh;width:100%;");
                __builder.OpenElement(41, "div");
                // screenwidth is sized by the media queries in the stylesheet below. At 768px and
                // wider its height is 100% minus 220px, and at 767px and narrower it is 100% minus
                // 190px, which leaves room for the header rows.
                __builder.AddAttribute(42, "class", "control-section screenwidth");
                __builder.OpenElement(43, "div");
                __builder.AddAttribute(44, "style", "height:100%;");
                __builder.AddAttribute(45, "class", "content-wrapper");
                __builder.OpenElement(46, "div");
                __builder.AddAttribute(47, "style", "height:100%;");
                // ProjectsDelete is mounted only while CanRenderDelete is true and receives the
                // current selection through a cascading value named "selectedConts". DeleteDialog
                // is only usable while that flag is set.
                if (CanRenderDelete)
                {
                    // The cascade is named, so a receiving parameter has to ask for the name
                    // selectedConts, and renaming it on only one side breaks the link without a
                    // build error. The TypeInference helper takes the cascaded type from
                    // selectedConts.
                    __Blazor.mibetix.MelbeVik.Pages.ProjectsMod.ProjectPages.ProjectsList.TypeInference.CreateCascadingValue_0(__builder, 48, 49, selectedConts, 50, "selectedConts", 51, (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) =>
                    {
                        // Because ProjectsDelete sits inside the cascade, it can read
                        // selectedConts without a parameter. A new instance is created each time
                        // CanRenderDelete turns on, and it is removed when the flag turns off.
                        __builder2.OpenComponent<ProjectsDelete>(52);
                        // deleteDialogClosed is a plain Action taking a List<Projects>, so the
                        // dialog hands back a list of projects when it closes. As with the other
                        // Action callbacks, this page does not re-render automatically when it is
                        // called.
                        __builder2.AddComponentParameter(53, "dialogClosed", new System.Action<System.Collections.Generic.List<mibetix.shared.ModelsCore.Projects>>(deleteDialogClosed));
                        __builder2.AddComponentReferenceCapture(54, (object __value) => { DeleteDialog = (ProjectsDelete)__value; return; } );
                        __builder2.CloseComponent();
                    }
                    )
                    );
                }
                __builder.OpenElement(55, "div");
                // The style string is chosen per platform: mobile gets no bottom margin and
                // desktop gets 20px, and both use a 98vw width with a -9px left margin. A trailing
                // space is appended to whichever string is chosen.
                __builder.AddAttribute(56, "style", (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS() ? "margin-bottom: 0px;width: 98vw;margin-left: -9px;" : "margin-bottom: 20px;width: 98vw;margin-left: -9px;") + " ");
                __builder.AddAttribute(57, "class", "row");
                __builder.OpenElement(58, "div");
                __builder.AddAttribute(59, "class", "col-1");
                // col-1 alone would be a twelfth of the row. The inline min-width keeps this
                // column at least 400px wide for the New button and the quick view dropdown.
                __builder.AddAttribute(60, "style", "min-width:400px");
                // The New button is rendered only when the project-creation permission check
                // passes, so newButton stays unassigned for users without it.
                if (permissionsMethods.GetProjectNewP())
                {
                    __builder.OpenComponent<SfButton>(61);
                    // newEntity takes no arguments, so it is wrapped in an Action and the
                    // MouseEventArgs is discarded. Because the callback is created with this page
                    // as receiver, the page re-renders after newEntity returns.
                    __builder.AddComponentParameter(62, "onclick", EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Action(newEntity)));
                    // newDisabled is read on every render, so a change to it reaches the button
                    // only after the page renders again.
                    __builder.AddComponentParameter(63, "Disabled", newDisabled);
                    __builder.AddComponentParameter(64, "Content", "New");
                    // e-large comes from the stylesheet below (18px text with a 1.8em line
                    // height), and e-success gives the button the library's success colour.
                    __builder.AddComponentParameter(65, "CssClass", "e-success e-large mr-2");
                    __builder.AddComponentParameter(66, "IsPrimary", true);
                    __builder.AddComponentReferenceCapture(67, (object __value) => { newButton = (SfButton)__value; return; } );
                    __builder.CloseComponent();
                }
                // The quick view dropdown and both search boxes render only when CCg is non-zero,
                // so QuickViewDD and searchBox are unassigned whenever CCg is zero.
                if (CCg != 0)
                {
                    __builder.OpenComponent<SfDropDownList<string, Filter>>(68);
                    // Virtualization is off, so the popup holds one rendered element for every
                    // entry in quickViewData.
                    __builder.AddComponentParameter(69, "EnableVirtualization", false);
                    // The element id differs by platform so the page stylesheet can colour the
                    // text white on mobile (#QuickView) and dark on desktop (#QuickView2).
                    __builder.AddComponentParameter(70, "ID", OperatingSystem.IsAndroid() || OperatingSystem.IsIOS() ? "QuickView" : "QuickView2");
                    __builder.AddComponentParameter(71, "Width", "150px");
                    __builder.AddComponentParameter(72, "Placeholder", "Quick View");
                    __builder.AddComponentParameter(73, "DataSource", quickViewData);
                    // Value, ValueChanged and ValueExpression together form a two-way binding on
                    // QuickViewVal. The dropdown shows QuickViewVal and writes the selected ID
                    // back into it when the user picks an entry.
                    __builder.AddComponentParameter(74, "Value", QuickViewVal);
                    __builder.AddComponentParameter(75, "ValueChanged", EventCallback.Factory.Create<System.String>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => QuickViewVal = __value, QuickViewVal)));
                    __builder.AddComponentParameter(76, "ValueExpression", (object)(System.Linq.Expressions.Expression<System.Func<System.String>>)(() => QuickViewVal));
                    __builder.AddAttribute(77, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) =>
                    {
                        // quickViewChange receives the full change arguments, which carry the
                        // selected Filter item as well as its ID, for the same selection that
                        // updates QuickViewVal through the binding.
                        __builder2.OpenComponent<DropDownListEvents<string, Filter>>(78);
                        __builder2.AddComponentParameter(79, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<System.String, Filter>>(this, quickViewChange));
                        __builder2.CloseComponent();
                        __builder2.AddMarkupContent(80, "\n                                    ");
                        // Value and Text name the Filter properties ID and Text as strings. They
                        // are matched by name at run time, so renaming those properties on Filter
                        // breaks the mapping without a build error.
                        __builder2.OpenComponent<DropDownListFieldSettings>(81);
                        __builder2.AddComponentParameter(82, "Value", "ID");
                        __builder2.AddComponentParameter(83, "Text", "Text");
                        __builder2.CloseComponent();
                    }
                    )
                    );
                    // Blazor does not clear a captured reference when its component is removed. If
                    // CCg becomes zero after a render in which it was non-zero, QuickViewDD still
                    // holds the old, disposed dropdown.
                    __builder.AddComponentReferenceCapture(84, (object __value) => { QuickViewDD = (SfDropDownList<string, Filter>)__value; return; } );
                    __builder.CloseComponent();
                }
                // This closes the col-1 column that holds the New button and the quick view
                // dropdown.
                __builder.CloseElement();
                // The desktop layout requires a non-mobile OS and a windowWidth above 767. That
                // 767 threshold matches the max-width: 767px media queries in the stylesheet
                // below, and the same three-part check is repeated for the grid, the class of the
                // grid container and the bottom pager, so all of them must change together.
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS() && windowWidth > 767)
                {
                    __builder.OpenElement(85, "div");
                    // The column class follows menuState: pageGapOpen while the menu is open and
                    // pageGapClosed otherwise. Neither class has a rule in this method's
                    // stylesheet.
                    __builder.AddAttribute(86, "class", "col text-right " + (menuState ? "pageGapOpen" : "pageGapClosed"));
                    __builder.AddAttribute(87, "style", "min-width:300px;");
                    // The pager shows only when noPages is greater than 1; a single page or zero
                    // pages shows no pager. noPages is a decimal and currentPage is cast to
                    // decimal to compare against it, so a page count that is not a whole number
                    // still works with the comparison.
                    if (noPages > 1M)
                    {
                        __builder.OpenElement(88, "div");
                        // pager-display with mb-2 groups the four buttons and the page label into
                        // one block with a small bottom margin.
                        __builder.AddAttribute(89, "class", "pager-display mb-2");
                        // On page 1 the first and back buttons render without click handlers, so
                        // they are inert even when butdis is false.
                        if (currentPage == 1)
                        {
                            // On page 1 these two buttons are built without IsPrimary and without
                            // onclick, so they are drawn in the plain style and clicking them does
                            // nothing.
                            __builder.OpenComponent<SfButton>(90);
                            // Every pager button, in every pager, takes Disabled from the single
                            // butdis flag. Setting it greys out all of them at once, whatever page
                            // is shown.
                            __builder.AddComponentParameter(91, "Disabled", butdis);
                            __builder.AddComponentParameter(92, "CssClass", "e-round e-flat");
                            __builder.AddComponentParameter(93, "IconCss", "fas fa-chevron-double-left custIconSize");
                            __builder.CloseComponent();
                            __builder.OpenComponent<SfButton>(94);
                            __builder.AddComponentParameter(95, "Disabled", butdis);
                            __builder.AddComponentParameter(96, "CssClass", "e-round e-flat");
                            __builder.AddComponentParameter(97, "IconCss", "fas fa-chevron-left custIconSize");
                            __builder.CloseComponent();
                        }
                        else
                        {
                            // Off page 1 the first and back buttons are primary and wired to
                            // handlers. Their sequence numbers differ from the inert pair, so
                            // moving onto or off page 1 swaps components instead of changing
                            // parameters on the same ones.
                            __builder.OpenComponent<SfButton>(98);
                            __builder.AddComponentParameter(99, "Disabled", butdis);
                            __builder.AddComponentParameter(100, "IsPrimary", true);
                            __builder.AddComponentParameter(101, "CssClass", "e-round e-flat");
                            __builder.AddComponentParameter(102, "IconCss", "fas fa-chevron-double-left custIconSize");
                            // MoveFirst takes no arguments, so the mouse event is discarded. The
                            // page re-renders after MoveFirst returns because this page is the
                            // callback's receiver.
                            __builder.AddComponentParameter(103, "onclick", EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Action(MoveFirst)));
                            __builder.CloseComponent();
                            __builder.OpenComponent<SfButton>(104);
                            __builder.AddComponentParameter(105, "Disabled", butdis);
                            __builder.AddComponentParameter(106, "IsPrimary", true);
                            // The back button uses the outline style while the first button is
                            // flat, matching the next and last buttons on the other side of the
                            // label.
                            __builder.AddComponentParameter(107, "CssClass", "e-round e-outline");
                            __builder.AddComponentParameter(108, "IconCss", "fas fa-chevron-left custIconSize");
                            __builder.AddComponentParameter(109, "onclick", EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Action(MoveBack)));
                            __builder.CloseComponent();
                        }
                        __builder.OpenElement(110, "span");
                        __builder.AddAttribute(111, "class", "ml-2 mr-2");
                        __builder.AddAttribute(112, "style", "color:black");
                        // The label reads, for example, 2 of 5 when currentPage is 2 and noPages
                        // is 5. noPages is printed with its decimal formatting, so a stored value
                        // of 5.0 appears as 5.0.
                        __builder.AddContent(113, currentPage);
                        __builder.AddContent(114, " of ");
                        __builder.AddContent(115, noPages);
                        __builder.CloseElement();
                        // On the last page, meaning currentPage is greater than or equal to
                        // noPages, the next and last buttons render without handlers. Otherwise
                        // they call MoveNext and MoveLast.
                        if (!(currentPage >= noPages))
                        {
                            // With currentPage 4 and noPages 5, the test 4 >= 5 is false, so these
                            // live next and last buttons render. At currentPage 5 the test is true
                            // and the inert pair below renders instead.
                            __builder.OpenComponent<SfButton>(116);
                            __builder.AddComponentParameter(117, "Disabled", butdis);
                            __builder.AddComponentParameter(118, "IsPrimary", true);
                            __builder.AddComponentParameter(119, "CssClass", "e-round e-outline");
                            __builder.AddComponentParameter(120, "IconCss", "fas fa-chevron-right custIconSize");
                            // MoveNext and MoveLast take no arguments, like MoveFirst and
                            // MoveBack, and the page re-renders after each returns.
                            __builder.AddComponentParameter(121, "onclick", EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Action(MoveNext)));
                            __builder.CloseComponent();
                            __builder.OpenComponent<SfButton>(122);
                            __builder.AddComponentParameter(123, "Disabled", butdis);
                            __builder.AddComponentParameter(124, "IsPrimary", true);
                            __builder.AddComponentParameter(125, "CssClass", "e-round e-flat");
                            __builder.AddComponentParameter(126, "IconCss", "fas fa-chevron-double-right custIconSize");
                            __builder.AddComponentParameter(127, "onclick", EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Action(MoveLast)));
                            __builder.CloseComponent();
                        }
                        else
                        {
                            // These buttons have no IsPrimary and no handler, so on the last page
                            // next and last look plain and do nothing. The same pair also renders
                            // if currentPage ever exceeds noPages.
                            __builder.OpenComponent<SfButton>(128);
                            __builder.AddComponentParameter(129, "Disabled", butdis);
                            __builder.AddComponentParameter(130, "CssClass", "e-round e-outline");
                            __builder.AddComponentParameter(131, "IconCss", "fas fa-chevron-right custIconSize");
                            __builder.CloseComponent();
                            __builder.OpenComponent<SfButton>(132);
                            __builder.AddComponentParameter(133, "Disabled", butdis);
                            __builder.AddComponentParameter(134, "CssClass", "e-round e-flat");
                            __builder.AddComponentParameter(135, "IconCss", "fas fa-chevron-double-right custIconSize");
                            __builder.CloseComponent();
                        }
                        // This close ends the pager block, and the next one ends the right-hand
                        // column of the desktop header.
                        __builder.CloseElement();
                    }
                    __builder.CloseElement();
                }
                else
                {
                    // The mobile or narrow header puts the search box above a compact pager. That
                    // pager has only back and next buttons and separates the page numbers with " /
                    // ".
                    __builder.OpenElement(136, "div");
                    // The narrow header column is left aligned, with a 15px left margin and no
                    // right margin, unlike the right-aligned desktop column.
                    __builder.AddAttribute(137, "class", "col text-left");
                    __builder.AddAttribute(138, "style", "min-width:300px; margin-right:0px;margin-left: 15px;");
                    __builder.OpenElement(139, "div");
                    __builder.AddAttribute(140, "class", "row");
                    __builder.OpenElement(141, "div");
                    __builder.AddAttribute(142, "class", "col");
                    // This inner column right-aligns its content, so the search box and the
                    // compact pager sit on the right inside the left-aligned column.
                    __builder.AddAttribute(143, "style", "justify-content:right; text-align:right");
                    if (CCg != 0)
                    {
                        __builder.OpenElement(144, "div");
                        __builder.AddAttribute(145, "class", "row");
                        // The white text in this row matches the white mobile heading and the
                        // white compact pager label.
                        __builder.AddAttribute(146, "style", "color:white");
                        __builder.OpenElement(147, "div");
                        __builder.OpenComponent<SfTextBox>(148);
                        // The narrow box has an empty placeholder and a fixed 116px width, unlike
                        // the desktop box, which shows Search as its placeholder.
                        __builder.AddComponentParameter(149, "Placeholder", "");
                        __builder.AddComponentParameter(150, "Width", "116px");
                        // Both search textboxes, this one and the desktop toolbar one, write to
                        // searchName and capture into searchBox. Only one of them renders at a
                        // time, so the reference points at whichever layout is active.
                        __builder.AddComponentParameter(151, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.ChangedEventArgs>(this, searchChanged));
                        // The mobile and desktop boxes share searchBoxCreated. It runs again every
                        // time the layout switches and a new box is created, not only on first
                        // load.
                        __builder.AddComponentParameter(152, "Created", EventCallback.Factory.Create<object>(this, searchBoxCreated));
                        __builder.AddComponentParameter(153, "CssClass", "SearchOperationsDDDCsm");
                        __builder.AddComponentParameter(154, "ShowClearButton", true);
                        // Input fires as the user types, while ValueChange fires when the value is
                        // committed. Input therefore sees each keystroke and searchChanged sees
                        // only the committed text.
                        __builder.AddComponentParameter(155, "Input", EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.InputEventArgs>(this, Input));
                        // The two-way binding writes into searchName. Text typed in one layout is
                        // still in searchName when the screen widens or narrows and the other box
                        // renders.
                        __builder.AddComponentParameter(156, "Value", searchName);
                        __builder.AddComponentParameter(157, "ValueChanged", EventCallback.Factory.Create<System.String>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => searchName = __value, searchName)));
                        __builder.AddComponentParameter(158, "ValueExpression", (object)(System.Linq.Expressions.Expression<System.Func<System.String>>)(() => searchName));
                        __builder.AddComponentReferenceCapture(159, (object __value) => { searchBox = (SfTextBox)__value; return; } );
                        __builder.CloseComponent();
                        __builder.CloseElement();
                        __builder.AddMarkupContent(160, "\n                                                ");
                        __builder.OpenElement(161, "div");
                        // The button itself has no text, so the title attribute on the wrapping
                        // div gives the icon-only button its hover tooltip.
                        __builder.AddAttribute(162, "title", "Search using entered text");
                        __builder.OpenComponent<SfButton>(163);
                        // searchEntity takes no arguments, so it gets nothing from the click
                        // itself. Anything it searches for has to come from page fields such as
                        // searchName.
                        __builder.AddComponentParameter(164, "onclick", EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Action(searchEntity)));
                        __builder.AddComponentParameter(165, "CssClass", "mb-1 mt-1 e-flat");
                        __builder.AddComponentParameter(166, "IsPrimary", true);
                        __builder.AddAttribute(167, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) =>
                        {
                            __builder2.AddMarkupContent(168, "<i class=\"fa fa-search fa-sm\" aria-hidden=\"true\"></i>");
                        }
                        )
                        );
                        __builder.CloseComponent();
                        __builder.CloseElement();
                        __builder.CloseElement();
                    }
                    __builder.CloseElement();
                    // The compact pager uses the same noPages greater than 1 rule as the desktop
                    // pager, so a result of one page shows no pager in either layout.
                    if (noPages > 1M)
                    {
                        __builder.OpenElement(169, "div");
                        __builder.AddAttribute(170, "class", "pager-display mb-2");
                        if (currentPage == 1)
                        {
                            // On page 1 the compact pager shows one inert back button. This layout
                            // has no first or last buttons at all.
                            __builder.OpenComponent<SfButton>(171);
                            __builder.AddComponentParameter(172, "Disabled", butdis);
                            __builder.AddComponentParameter(173, "CssClass", "e-round e-flat");
                            __builder.AddComponentParameter(174, "IconCss", "fas fa-chevron-left custIconSize");
                            __builder.CloseComponent();
                        }
                        else
                        {
                            // Off page 1 the back button is primary and calls MoveBack, the same
                            // handler the desktop back button uses.
                            __builder.OpenComponent<SfButton>(175);
                            __builder.AddComponentParameter(176, "Disabled", butdis);
                            __builder.AddComponentParameter(177, "IsPrimary", true);
                            __builder.AddComponentParameter(178, "CssClass", "e-round e-outline");
                            __builder.AddComponentParameter(179, "IconCss", "fas fa-chevron-left custIconSize");
                            __builder.AddComponentParameter(180, "onclick", EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Action(MoveBack)));
                            __builder.CloseComponent();
                        }
                        __builder.OpenElement(181, "span");
                        __builder.AddAttribute(182, "class", "ml-2 mr-2");
                        // The compact label is white and separates the numbers with a slash, for
                        // example 2 / 5 when currentPage is 2 and noPages is 5.
                        __builder.AddAttribute(183, "style", "color:white");
                        __builder.AddContent(184, currentPage);
                        __builder.AddContent(185, " / ");
                        __builder.AddContent(186, noPages);
                        __builder.CloseElement();
                        // Next is live only while currentPage is below noPages. With currentPage 3
                        // and noPages 3 the inert button below renders instead.
                        if (!(currentPage >= noPages))
                        {
                            __builder.OpenComponent<SfButton>(187);
                            __builder.AddComponentParameter(188, "Disabled", butdis);
                            __builder.AddComponentParameter(189, "IsPrimary", true);
                            __builder.AddComponentParameter(190, "CssClass", "e-round e-outline");
                            __builder.AddComponentParameter(191, "IconCss", "fas fa-chevron-right custIconSize");
                            __builder.AddComponentParameter(192, "onclick", EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Action(MoveNext)));
                            __builder.CloseComponent();
                        }
                        else
                        {
                            __builder.OpenComponent<SfButton>(193);
                            __builder.AddComponentParameter(194, "Disabled", butdis);
                            __builder.AddComponentParameter(195, "CssClass", "e-round e-outline");
                            __builder.AddComponentParameter(196, "IconCss", "fas fa-chevron-right custIconSize");
                            __builder.CloseComponent();
                        }
                        // These closes end the compact pager block, then the row holding the
                        // search area and the pager, then the narrow header column.
                        __builder.CloseElement();
                    }
                    __builder.CloseElement();
                    __builder.CloseElement();
                }
                // This closes the header row that has the platform-dependent margin style, so the
                // grid container below starts on its own line.
                __builder.CloseElement();
                __builder.AddMarkupContent(197, "\n               \n\n                ");
                // This div holds either the grid or the list, and its width class comes from
                // menuState and the layout checks.
                __builder.OpenElement(198, "div");
                // The class that takes the menu into account applies only on desktop and only when
                // menuState is open. Otherwise the grid uses the full width.
                __builder.AddAttribute(199, "class", menuState && !OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS() && windowWidth > 767 ? "gridWidthDynamicMenu" : "gridWidthDynamicFull");
                // The 100px minimum height keeps the container visible when it has no rows.
                __builder.AddAttribute(200, "style", "height:100%; min-height:100px");
                // Neither the grid nor the list is built until CanRender is true, even after
                // GridData has loaded.
                if (CanRender)
                {
                    // The grid and the list are different components at different sequence
                    // numbers, so crossing the 767 width disposes one and creates the other. Any
                    // state held only inside the disposed component, such as column layout or
                    // in-grid filters, does not carry over.
                    if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS() && windowWidth > 767)
                    {
                        // Desktop grid with id "AppDGProject". Printing is set to all pages, and
                        // the data source is GridData, which holds only the current page because
                        // paging is driven by the custom pager buttons.
                        __Blazor.mibetix.MelbeVik.Pages.ProjectsMod.ProjectPages.ProjectsList.TypeInference.CreateSfGrid_1(__builder, 201, 202, "AppDGProject", 203, true, 204, Syncfusion.Blazor.Grids.PrintMode.AllPages, 205, true, 206, Syncfusion.Blazor.Grids.GridLine.Both, 207, true, 208, false, 209, GridData, 210, "100%", 211, true, 212, false, 213, false, 214, false, 215, false, 216, true, 217, true, 218, (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) =>
                        {
                            // The empty-record template replaces the grid's default empty message
                            // whenever GridData is an empty list.
                            __builder2.OpenComponent<GridTemplates>(219);
                            __builder2.AddAttribute(220, "EmptyRecordTemplate", (Microsoft.AspNetCore.Components.RenderFragment<Syncfusion.Blazor.Grids.EmptyRecordTemplateContext>)((Syncfusion.Blazor.Grids.EmptyRecordTemplateContext context) => (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder3) =>
                            {
                                __builder3.AddMarkupContent(221, "<span>Start by creating a new record</span>");
                            }
                            )));
                            __builder2.CloseComponent();
                            __builder2.AddMarkupContent(222, "\n\n                            ");
                            __builder2.OpenComponent<GridColumnChooserSettings>(223);
                            // With the Contains operator, the column chooser's search matches any
                            // header that contains the typed text anywhere, not only headers that
                            // start with it.
                            __builder2.AddComponentParameter(224, "Operator", Syncfusion.Blazor.Operator.Contains);
                            __builder2.CloseComponent();
                            __builder2.AddMarkupContent(225, "\n                            ");
                            __builder2.OpenComponent<GridEvents<mibetix.shared.ModelsCore.Projects>>(226);
                            // onComplete runs after each grid action finishes and receives
                            // arguments typed to Projects.
                            __builder2.AddComponentParameter(227, "OnActionComplete", EventCallback.Factory.Create<Syncfusion.Blazor.Grids.ActionEventArgs<mibetix.shared.ModelsCore.Projects>>(this, onComplete));
                            // RowSelecting is routed to TriggerOpenB, and RowSelected and
                            // RowDeselected keep the checkbox selection in sync. The selection
                            // settings allow checkbox-only, multiple selection that persists
                            // across data changes, and ProjectID being the primary key is what
                            // lets that persistence work.
                            __builder2.AddComponentParameter(228, "RowSelecting", EventCallback.Factory.Create<Syncfusion.Blazor.Grids.RowSelectingEventArgs<mibetix.shared.ModelsCore.Projects>>(this, TriggerOpenB));
                            // DataBound fires every time the grid binds data, including each time
                            // GridData is replaced with another page, not only on the first load.
                            __builder2.AddComponentParameter(229, "DataBound", EventCallback.Factory.Create<object>(this, DataBoundHandler));
                            // Created fires once per grid instance, so it runs again whenever the
                            // layout switch disposes and recreates the grid.
                            __builder2.AddComponentParameter(230, "Created", EventCallback.Factory.Create<object>(this, Created));
                            // OnLoad calls setColumnOrder, which runs before the columns are
                            // shown.
                            __builder2.AddComponentParameter(231, "OnLoad", EventCallback.Factory.Create<Object>(this, setColumnOrder));
                            // RowSel and RowDeSel receive select and deselect arguments typed to
                            // Projects rows.
                            __builder2.AddComponentParameter(232, "RowSelected", EventCallback.Factory.Create<Syncfusion.Blazor.Grids.RowSelectEventArgs<mibetix.shared.ModelsCore.Projects>>(this, RowSel));
                            __builder2.AddComponentParameter(233, "RowDeselected", EventCallback.Factory.Create<Syncfusion.Blazor.Grids.RowDeselectEventArgs<mibetix.shared.ModelsCore.Projects>>(this, RowDeSel));
                            __builder2.CloseComponent();
                            __builder2.AddMarkupContent(234, "\n\n                            ");
                            __builder2.OpenComponent<GridFilterSettings>(235);
                            // The Excel filter type gives each column header its own filter menu.
                            // It is separate from the custom filters in the toolbar popup below.
                            __builder2.AddComponentParameter(236, "Type", Syncfusion.Blazor.Grids.FilterType.Excel);
                            __builder2.CloseComponent();
                            __builder2.AddMarkupContent(237, "\n                            ");
                            __builder2.OpenComponent<GridSelectionSettings>(238);
                            __builder2.AddComponentParameter(239, "CheckboxOnly", true);
                            __builder2.AddComponentParameter(240, "CheckboxMode", Syncfusion.Blazor.Grids.CheckboxSelectionType.ResetOnRowClick);
                            __builder2.AddComponentParameter(241, "Type", Syncfusion.Blazor.Grids.SelectionType.Multiple);
                            __builder2.AddComponentParameter(242, "PersistSelection", true);
                            __builder2.CloseComponent();
                            __builder2.AddMarkupContent(243, "\n\n                            ");
                            // The toolbar is declared among the grid's settings. It exists only in
                            // the desktop layout and is rebuilt whenever the grid is.
                            __builder2.OpenComponent<SfToolbar>(244);
                            __builder2.AddAttribute(245, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder3) =>
                            {
                                __builder3.OpenComponent<ToolbarItems>(246);
                                __builder3.AddAttribute(247, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder4) =>
                                {
                                    __builder4.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItem>(248);
                                    // This item is a template item. Its Type is Button, but its
                                    // look comes entirely from the dropdown button in the
                                    // template, and its tooltip repeats the one set on that
                                    // dropdown.
                                    __builder4.AddComponentParameter(249, "Type", Syncfusion.Blazor.Navigations.ItemType.Button);
                                    __builder4.AddComponentParameter(250, "TooltipText", "Filter the current grid");
                                    __builder4.AddAttribute(251, "Template", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder5) =>
                                    {
                                        __builder5.OpenElement(252, "div");
                                        // The id menuFProjects lets the stylesheet below give this
                                        // dropdown button a transparent background through the
                                        // rule #menuFProjects > .e-dropdown-btn.e-btn.
                                        __builder5.AddAttribute(253, "id", "menuFProjects");
                                        __builder5.OpenComponent<SfDropDownButton>(254);
                                        __builder5.AddComponentParameter(255, "TooltipText", "Filter the current grid");
                                        // e-caret-hide hides the dropdown arrow, so only the
                                        // filter icon shows.
                                        __builder5.AddComponentParameter(256, "CssClass", "e-caret-hide");
                                        // e-Filter_B_on is coloured gold by the stylesheet below,
                                        // so the icon turns gold whenever arefiltersOn is true.
                                        __builder5.AddComponentParameter(257, "IconCss", arefiltersOn ? "e-Filter_B_on fas fa-filter" : "e-Filter_B fas fa-filter");
                                        __builder5.AddComponentParameter(258, "IconPosition", Syncfusion.Blazor.SplitButtons.SplitButtonIconPosition.Left);
                                        // PopupContent is a render fragment, so the filter
                                        // controls inside it are built as part of this page's
                                        // render. A change to any field they read reaches them
                                        // only after the page re-renders.
                                        __builder5.AddAttribute(259, "PopupContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder6) =>
                                        {
                                            // The filter popup content is built only while
                                            // canRenderDropdowns is true, so rowFilterDD,
                                            // projectStatusFilterDD and hierarchyFilterDD exist
                                            // only while it is open or after it has been built.
                                            if (canRenderDropdowns)
                                            {
                                                __builder6.OpenElement(260, "div");
                                                // The id dropDownFilterProjects gets a 10px margin
                                                // and a 300px minimum width from the stylesheet
                                                // below, and that sizes the whole popup.
                                                __builder6.AddAttribute(261, "id", "dropDownFilterProjects");

                                                __builder6.OpenComponent<SfDropDownList<string, Filter>>(262);

                                                // Virtualization is off, so every page-size option
                                                // in rowFilterData renders at once.
                                                __builder6.AddComponentParameter(263, "EnableVirtualization", false);

                                                // This dropdown picks the page size. Its value is a
                                                // string ID kept in rowVal through a two-way
                                                // binding, like the quick view dropdown.
                                                __builder6.AddComponentParameter(264, "Placeholder", "Page Size");
                                                __builder6.AddComponentParameter(265, "DataSource", rowFilterData);
                                                __builder6.AddComponentParameter(266, "Value", rowVal);
                                                __builder6.AddComponentParameter(267, "ValueChanged", EventCallback.Factory.Create<System.String>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => rowVal = __value, rowVal)));
                                                __builder6.AddComponentParameter(268, "ValueExpression", (object)(System.Linq.Expressions.Expression<System.Func<System.String>>)(() => rowVal));
                                                __builder6.AddAttribute(269, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder7) =>
                                                {
                                                    __builder7.OpenComponent<DropDownListEvents<string, Filter>>(270);
                                                    // onRowFilterChange handles the value change, and
                                                    // rowsSelect receives OnValueSelect when the user
                                                    // picks an item from the list. The status and
                                                    // hierarchy dropdowns repeat this pairing with their
                                                    // own handlers.
                                                    __builder7.AddComponentParameter(271, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<System.String, Filter>>(this, onRowFilterChange));
                                                    __builder7.AddComponentParameter(272, "OnValueSelect", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.SelectEventArgs<Filter>>(this, rowsSelect));
                                                    __builder7.CloseComponent();
                                                    __builder7.AddMarkupContent(273, "\n                                                                    ");
                                                    __builder7.OpenComponent<DropDownListFieldSettings>(274);
                                                    // As with the quick view, the page-size entries are
                                                    // Filter objects mapped by their ID and Text
                                                    // properties.
                                                    __builder7.AddComponentParameter(275, "Value", "ID");
                                                    __builder7.AddComponentParameter(276, "Text", "Text");
                                                    __builder7.CloseComponent();
                                                }
                                                )
                                                );
                                                __builder6.AddComponentReferenceCapture(277, (object __value) => { rowFilterDD = (SfDropDownList<string, Filter>)__value; return; } );
                                                __builder6.CloseComponent();
                                                __builder6.AddMarkupContent(278, "\n\n\n\n\n                                                                ");
                                                __builder6.OpenComponent<SfDropDownList<string, mibetix.shared.ModelsCore.Statuses>>(279);
                                                __builder6.AddComponentParameter(280, "EnableVirtualization", false);
                                                // ShowClearButton lets the user clear the status,
                                                // and the binding then writes the dropdown's empty
                                                // value back into ProjectStatusVal.
                                                __builder6.AddComponentParameter(281, "ShowClearButton", true);
                                                __builder6.AddComponentParameter(282, "Placeholder", "Statuses");
                                                // Items come from _projectStatus as Statuses
                                                // objects. Each item's StatusId becomes the string
                                                // stored in ProjectStatusVal, and its Name is the
                                                // shown text, as the field settings below set.
                                                __builder6.AddComponentParameter(283, "DataSource", _projectStatus);
                                                __builder6.AddComponentParameter(284, "Value", ProjectStatusVal);
                                                __builder6.AddComponentParameter(285, "ValueChanged", EventCallback.Factory.Create<System.String>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ProjectStatusVal = __value, ProjectStatusVal)));
                                                __builder6.AddComponentParameter(286, "ValueExpression", (object)(System.Linq.Expressions.Expression<System.Func<System.String>>)(() => ProjectStatusVal));
                                                __builder6.AddAttribute(287, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder7) =>
                                                {
                                                    __builder7.OpenComponent<DropDownListEvents<string, mibetix.shared.ModelsCore.Statuses>>(288);
                                                    __builder7.AddComponentParameter(289, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<System.String, mibetix.shared.ModelsCore.Statuses>>(this, onRowFilterProjectStatusChange));
                                                    __builder7.AddComponentParameter(290, "OnValueSelect", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.SelectEventArgs<mibetix.shared.ModelsCore.Statuses>>(this, rowsSelectST));
                                                    __builder7.CloseComponent();
                                                    __builder7.AddMarkupContent(291, "\n                                                                    ");
                                                    __builder7.OpenComponent<DropDownListFieldSettings>(292);
                                                    __builder7.AddComponentParameter(293, "Value", "StatusId");
                                                    __builder7.AddComponentParameter(294, "Text", "Name");
                                                    __builder7.CloseComponent();
                                                }
                                                )
                                                );
                                                __builder6.AddComponentReferenceCapture(295, (object __value) => { projectStatusFilterDD = (SfDropDownList<string, mibetix.shared.ModelsCore.Statuses>)__value; return; } );
                                                __builder6.CloseComponent();

                                                // The hierarchy filter appears only for enterprise
                                                // accounts that have hierarchy enabled. Its value is
                                                // a nullable int so that clearing it yields null.
                                                if (_isEnterprise && _isHierarchy == true)
                                                {
                                                    __builder6.OpenComponent<SfDropDownList<Nullable<int>, HierarchyDefinitions>>(296);
                                                    __builder6.AddComponentParameter(297, "EnableVirtualization", false);
                                                    __builder6.AddComponentParameter(298, "ShowClearButton", true);
                                                    __builder6.AddComponentParameter(299, "Placeholder", "Hierarchy");
                                                    // _hierarchyDefs supplies HierarchyDefinitions
                                                    // items. Each item's HierarchyDefinitionID is the
                                                    // value and its Name is the shown text, as the field
                                                    // settings below set.
                                                    __builder6.AddComponentParameter(300, "DataSource", _hierarchyDefs);
                                                    __builder6.AddComponentParameter(301, "Value", HierarchyVal);
                                                    __builder6.AddComponentParameter(302, "ValueChanged", EventCallback.Factory.Create<Nullable<int>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => HierarchyVal = __value, HierarchyVal)));
                                                    __builder6.AddComponentParameter(303, "ValueExpression", (object)(System.Linq.Expressions.Expression<System.Func<Nullable<int>>>)(() => HierarchyVal));
                                                    __builder6.AddAttribute(304, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder7) =>
                                                    {
                                                        // NoRecordsTemplate replaces the dropdown's
                                                        // empty-list message when _hierarchyDefs has no
                                                        // items. The norecord class it uses has no rule in
                                                        // this method's stylesheet.
                                                        __builder7.OpenComponent<DropDownListTemplates<HierarchyDefinitions>>(305);
                                                        __builder7.AddAttribute(306, "NoRecordsTemplate", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder8) =>
                                                        {
                                                            __builder8.AddMarkupContent(307, "<span class='norecord'>No Records Returned</span>");
                                                        }
                                                        )
                                                        );
                                                        __builder7.CloseComponent();
                                                        __builder7.AddMarkupContent(308, "\n                                                                        ");
                                                        __builder7.OpenComponent<DropDownListEvents<Nullable<int>, HierarchyDefinitions>>(309);
                                                        // onRowFilterHierarchyChange and rowsSelectH form
                                                        // the same change-and-select pair as the page-size
                                                        // and status dropdowns, typed to nullable int
                                                        // values.
                                                        __builder7.AddComponentParameter(310, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<System.Nullable<System.Int32>, mibetix.shared.ModelsCore.HierarchyDefinitions>>(this, onRowFilterHierarchyChange));
                                                        __builder7.AddComponentParameter(311, "OnValueSelect", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.SelectEventArgs<mibetix.shared.ModelsCore.HierarchyDefinitions>>(this, rowsSelectH));
                                                        __builder7.CloseComponent();
                                                        __builder7.AddMarkupContent(312, "\n                                                                        ");
                                                        __builder7.OpenComponent<DropDownListFieldSettings>(313);
                                                        __builder7.AddComponentParameter(314, "Value", "HierarchyDefinitionID");
                                                        __builder7.AddComponentParameter(315, "Text", "Name");
                                                        __builder7.CloseComponent();
                                                    }
                                                    )
                                                    );
                                                    __builder6.AddComponentReferenceCapture(316, (object __value) => { hierarchyFilterDD = (SfDropDownList<Nullable<int>, HierarchyDefinitions>)__value; return; } );
                                                    __builder6.CloseComponent();
                                                }

                                                __builder6.OpenComponent<SfDateRangePicker<Nullable<System.DateTime>>>(317);
                                                // This picker's range is held in StartValue and
                                                // EndValue, and its placeholder reads Updated Date.
                                                // With FloatLabelType Always, that text stays above
                                                // the input even when no range is set.
                                                __builder6.AddComponentParameter(318, "Placeholder", "Updated Date");
                                                __builder6.AddComponentParameter(319, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Always);
                                                __builder6.AddComponentParameter(320, "ShowClearButton", true);
                                                // In StrictMode the picker rejects typed dates that
                                                // are invalid or out of range instead of keeping
                                                // them.
                                                __builder6.AddComponentParameter(321, "StrictMode", true);
                                                // StartDate and EndDate are each bound two-way.
                                                // Picking a range writes both fields, and clearing
                                                // sets both back to null because their type is
                                                // nullable DateTime.
                                                __builder6.AddComponentParameter(322, "StartDate", StartValue);
                                                __builder6.AddComponentParameter(323, "StartDateChanged", EventCallback.Factory.Create<Nullable<System.DateTime>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => StartValue = __value, StartValue)));
                                                __builder6.AddComponentParameter(324, "StartDateExpression", (object)(System.Linq.Expressions.Expression<System.Func<Nullable<System.DateTime>>>)(() => StartValue));
                                                __builder6.AddComponentParameter(325, "EndDate", EndValue);
                                                __builder6.AddComponentParameter(326, "EndDateChanged", EventCallback.Factory.Create<Nullable<System.DateTime>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => EndValue = __value, EndValue)));
                                                __builder6.AddComponentParameter(327, "EndDateExpression", (object)(System.Linq.Expressions.Expression<System.Func<Nullable<System.DateTime>>>)(() => EndValue));
                                                __builder6.AddAttribute(328, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder7) =>
                                                {
                                                    __builder7.OpenComponent<DateRangePickerEvents<Nullable<System.DateTime>>>(329);
                                                    __builder7.AddComponentParameter(330, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.Calendars.RangePickerEventArgs<System.Nullable<System.DateTime>>>(this, onChange));
                                                    // Both date range pickers share DatePickerSel for
                                                    // RangeSelected but have their own ValueChange
                                                    // handlers, onChange and onChangeEnd.
                                                    __builder7.AddComponentParameter(331, "RangeSelected", EventCallback.Factory.Create<Syncfusion.Blazor.Calendars.RangePickerEventArgs<System.Nullable<System.DateTime>>>(this, DatePickerSel));
                                                    __builder7.CloseComponent();
                                                }
                                                )
                                                );
                                                __builder6.CloseComponent();
                                                __builder6.AddMarkupContent(332, "\n\n                                                                ");
                                                // The "Enable End Range" checkbox binds
                                                // enableEndRange and calls blurrcon on blur. Nothing
                                                // in this markup disables the end date picker; that
                                                // flag is read elsewhere.
                                                __Blazor.mibetix.MelbeVik.Pages.ProjectsMod.ProjectPages.ProjectsList.TypeInference.CreateSfCheckBox_2(__builder6, 333, 334, (object)EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.FocusEventArgs>(this, blurrcon), 335, "Enable End Range", 336, Syncfusion.Blazor.Buttons.LabelPosition.After, 337, enableEndRange, 338, EventCallback.Factory.Create<System.Boolean>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => enableEndRange = __value, enableEndRange)), 339, (System.Linq.Expressions.Expression<System.Func<System.Boolean>>)(() => enableEndRange));
                                                __builder6.AddMarkupContent(340, "\n\n                                                                ");
                                                __builder6.OpenComponent<SfDateRangePicker<Nullable<System.DateTime>>>(341);
                                                // The second picker works on its own range in
                                                // EndStartValue and EndEndValue. Unlike the first
                                                // picker it sets no FloatLabelType, so its
                                                // placeholder follows the library default.
                                                __builder6.AddComponentParameter(342, "Placeholder", "End Date Range");
                                                __builder6.AddComponentParameter(343, "ShowClearButton", true);
                                                __builder6.AddComponentParameter(344, "StrictMode", true);
                                                __builder6.AddComponentParameter(345, "StartDate", EndStartValue);
                                                __builder6.AddComponentParameter(346, "StartDateChanged", EventCallback.Factory.Create<Nullable<System.DateTime>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => EndStartValue = __value, EndStartValue)));
                                                __builder6.AddComponentParameter(347, "StartDateExpression", (object)(System.Linq.Expressions.Expression<System.Func<Nullable<System.DateTime>>>)(() => EndStartValue));
                                                __builder6.AddComponentParameter(348, "EndDate", EndEndValue);
                                                __builder6.AddComponentParameter(349, "EndDateChanged", EventCallback.Factory.Create<Nullable<System.DateTime>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => EndEndValue = __value, EndEndValue)));
                                                __builder6.AddComponentParameter(350, "EndDateExpression", (object)(System.Linq.Expressions.Expression<System.Func<Nullable<System.DateTime>>>)(() => EndEndValue));
                                                __builder6.AddAttribute(351, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder7) =>
                                                {
                                                    __builder7.OpenComponent<DateRangePickerEvents<Nullable<System.DateTime>>>(352);
                                                    __builder7.AddComponentParameter(353, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.Calendars.RangePickerEventArgs<System.Nullable<System.DateTime>>>(this, onChangeEnd));
                                                    __builder7.AddComponentParameter(354, "RangeSelected", EventCallback.Factory.Create<Syncfusion.Blazor.Calendars.RangePickerEventArgs<System.Nullable<System.DateTime>>>(this, DatePickerSel));
                                                    __builder7.CloseComponent();
                                                }
                                                )
                                                );
                                                __builder6.CloseComponent();
                                                __builder6.AddMarkupContent(355, "\n\n\n                                                                ");
                                                __builder6.OpenElement(356, "div");
                                                __builder6.AddAttribute(357, "class", "row mt-2 ml-1");
                                                __builder6.OpenComponent<SfButton>(358);
                                                __builder6.AddComponentParameter(359, "Content", "Apply");
                                                __builder6.AddComponentParameter(360, "CssClass", "e-success");
                                                // applyFilters takes no arguments, so the filter
                                                // values it works from can reach it only through
                                                // page fields. The bindings above keep those fields
                                                // current.
                                                __builder6.AddComponentParameter(361, "onclick", EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Action(applyFilters)));
                                                __builder6.CloseComponent();

                                                // The Clear button appears only while arefiltersOn
                                                // is set, and the same flag switches the filter icon
                                                // to its highlighted style.
                                                if (arefiltersOn)
                                                {
                                                    __builder6.OpenComponent<SfButton>(362);
                                                    __builder6.AddComponentParameter(363, "Content", "Clear");
                                                    __builder6.AddComponentParameter(364, "CssClass", "e-warning e-outline ml-2");
                                                    // clearFilters takes no arguments, and the page
                                                    // re-renders after it returns. If it resets
                                                    // arefiltersOn, the Clear button and the gold icon
                                                    // go away on that render.
                                                    __builder6.AddComponentParameter(365, "onclick", EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Action(clearFilters)));
                                                    __builder6.CloseComponent();
                                                }
                                                __builder6.OpenComponent<SfButton>(366);
                                                __builder6.AddComponentParameter(367, "Content", "Close");
                                                __builder6.AddComponentParameter(368, "CssClass", "e-flat ml-2");
                                                // Close calls closeFilters and is always present,
                                                // whether or not filters are on.
                                                __builder6.AddComponentParameter(369, "onclick", EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Action(closeFilters)));
                                                __builder6.CloseComponent();
                                                // These close the button row and the
                                                // dropDownFilterProjects container, which ends the
                                                // canRenderDropdowns block.
                                                __builder6.CloseElement();
                                                __builder6.CloseElement();
                                            }
                                        }
                                        )
                                        );
                                        __builder5.AddAttribute(370, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder6) =>
                                        {
                                            __builder6.OpenComponent<DropDownButtonEvents>(371);
                                            // OnOpen and OnClose receive
                                            // BeforeOpenCloseMenuEventArgs, so they run while the
                                            // popup is about to open or close.
                                            __builder6.AddComponentParameter(372, "OnOpen", EventCallback.Factory.Create<Syncfusion.Blazor.SplitButtons.BeforeOpenCloseMenuEventArgs>(this, OnDropDownButtonOpen));
                                            __builder6.AddComponentParameter(373, "OnClose", EventCallback.Factory.Create<Syncfusion.Blazor.SplitButtons.BeforeOpenCloseMenuEventArgs>(this, OnDropDownButtonClose));
                                            __builder6.CloseComponent();
                                        }
                                        )
                                        );
                                        // DDfilter is the filter dropdown button itself. It is
                                        // captured on every desktop grid render, unlike the
                                        // dropdowns inside its popup.
                                        __builder5.AddComponentReferenceCapture(374, (object __value) => { DDfilter = (SfDropDownButton)__value; return; } );
                                        __builder5.CloseComponent();
                                        __builder5.CloseElement();
                                    }
                                    )
                                    );
                                    __builder4.CloseComponent();
                                    __builder4.AddMarkupContent(375, "\n\n\n\n\n                                    ");
                                    __builder4.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItem>(376);
                                    // The column chooser item shows only an icon because its Text
                                    // is empty. Its Id is C, and clicks reach columnSelection.
                                    __builder4.AddComponentParameter(377, "TooltipText", "Select the columns to view");
                                    __builder4.AddComponentParameter(378, "Type", Syncfusion.Blazor.Navigations.ItemType.Button);
                                    __builder4.AddComponentParameter(379, "Id", "C");
                                    __builder4.AddComponentParameter(380, "OnClick", EventCallback.Factory.Create<Syncfusion.Blazor.Navigations.ClickEventArgs>(this, columnSelection));
                                    __builder4.AddComponentParameter(381, "PrefixIcon", "e-Column_chooser fas fa-columns e-fontover");
                                    __builder4.AddComponentParameter(382, "Text", "");
                                    // The item is unconditional within the toolbar, so
                                    // columnChooser is captured on every desktop grid render.
                                    __builder4.AddComponentReferenceCapture(383, (object __value) => { columnChooser = (Syncfusion.Blazor.Navigations.ToolbarItem)__value; return; } );
                                    __builder4.CloseComponent();
                                    // Excel and Print are added only for users with the export
                                    // permission, and are then further controlled by
                                    // IsExcelVisible and IsPrintVisible.
                                    if (permissionsMethods.GetProjectsExportP())
                                    {
                                        __builder4.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItem>(384);
                                        // Visible hides the item without removing it, so
                                        // ExcelExport stays captured while IsExcelVisible is
                                        // false. Without the export permission, the item is never
                                        // built at all.
                                        __builder4.AddComponentParameter(385, "Visible", IsExcelVisible);
                                        __builder4.AddComponentParameter(386, "TooltipText", "Export current view to Excel");
                                        __builder4.AddComponentParameter(387, "Type", Syncfusion.Blazor.Navigations.ItemType.Button);
                                        __builder4.AddComponentParameter(388, "Id", "ExcelExport");
                                        // excelEx receives the toolbar's ClickEventArgs. The
                                        // icon's 20px size comes from the e-Excel_Export rule in
                                        // the stylesheet below.
                                        __builder4.AddComponentParameter(389, "OnClick", EventCallback.Factory.Create<Syncfusion.Blazor.Navigations.ClickEventArgs>(this, excelEx));
                                        __builder4.AddComponentParameter(390, "PrefixIcon", "e-Excel_Export fas fa-file-export e-fontover");
                                        __builder4.AddComponentParameter(391, "Text", "");
                                        __builder4.AddComponentReferenceCapture(392, (object __value) => { ExcelExport = (Syncfusion.Blazor.Navigations.ToolbarItem)__value; return; } );
                                        __builder4.CloseComponent();
                                        __builder4.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItem>(393);
                                        // IsPrintVisible plays the same role for Print that
                                        // IsExcelVisible plays for Excel.
                                        __builder4.AddComponentParameter(394, "Visible", IsPrintVisible);
                                        __builder4.AddComponentParameter(395, "TooltipText", "Print current view");
                                        __builder4.AddComponentParameter(396, "Type", Syncfusion.Blazor.Navigations.ItemType.Button);
                                        __builder4.AddComponentParameter(397, "Id", "PrintButton");
                                        // printEx receives the toolbar's ClickEventArgs. The
                                        // icon's 20px size comes from the e-printer-01 rule below.
                                        __builder4.AddComponentParameter(398, "OnClick", EventCallback.Factory.Create<Syncfusion.Blazor.Navigations.ClickEventArgs>(this, printEx));
                                        __builder4.AddComponentParameter(399, "PrefixIcon", "e-printer-01 fas fa-print e-fontover");
                                        __builder4.AddComponentParameter(400, "Text", "");
                                        __builder4.AddComponentReferenceCapture(401, (object __value) => { PrintExport = (Syncfusion.Blazor.Navigations.ToolbarItem)__value; return; } );
                                        __builder4.CloseComponent();
                                    }
                                    __builder4.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItem>(402);
                                    __builder4.AddComponentParameter(403, "Type", Syncfusion.Blazor.Navigations.ItemType.Button);
                                    // IsBatchVisible shows or hides the batch item. Unlike Excel
                                    // and Print, the batch item is not behind a permission check
                                    // here.
                                    __builder4.AddComponentParameter(404, "Visible", IsBatchVisible);
                                    __builder4.AddAttribute(405, "Template", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder5) =>
                                    {
                                        __builder5.OpenComponent<SfDropDownButton>(406);
                                        __builder5.AddComponentParameter(407, "ID", "BatchOperationsDDD");
                                        __builder5.AddComponentParameter(408, "Content", "Batch");
                                        __builder5.AddComponentParameter(409, "CssClass", "BatchOperationsDDDC");
                                        // batchItems supplies the menu entries of the Batch
                                        // dropdown, and the chosen entry reaches batchClick as
                                        // MenuEventArgs.
                                        __builder5.AddComponentParameter(410, "Items", batchItems);
                                        __builder5.AddAttribute(411, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder6) =>
                                        {
                                            __builder6.OpenComponent<DropDownButtonEvents>(412);
                                            __builder6.AddComponentParameter(413, "ItemSelected", EventCallback.Factory.Create<Syncfusion.Blazor.SplitButtons.MenuEventArgs>(this, batchClick));
                                            // batchCreated runs when the dropdown button is
                                            // created. That happens again whenever the grid and
                                            // its toolbar are rebuilt.
                                            __builder6.AddComponentParameter(414, "Created", EventCallback.Factory.Create<object>(this, batchCreated));
                                            __builder6.CloseComponent();
                                        }
                                        )
                                        );
                                        // BatchOperationsDD is the dropdown inside the template,
                                        // and BatchOperations is the toolbar item that wraps it.
                                        // Both are captured, so code can reach either level.
                                        __builder5.AddComponentReferenceCapture(415, (object __value) => { BatchOperationsDD = (SfDropDownButton)__value; return; } );
                                        __builder5.CloseComponent();
                                    }
                                    )
                                    );
                                    __builder4.AddComponentReferenceCapture(416, (object __value) => { BatchOperations = (Syncfusion.Blazor.Navigations.ToolbarItem)__value; return; } );
                                    __builder4.CloseComponent();
                                    if (CCg != 0)
                                    {
                                        __builder4.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItem>(417);
                                        // Width 120 with Type Input sets the room this toolbar
                                        // item takes for the textbox and search button in its
                                        // template.
                                        __builder4.AddComponentParameter(418, "Width", "120");
                                        __builder4.AddComponentParameter(419, "Type", Syncfusion.Blazor.Navigations.ItemType.Input);
                                        __builder4.AddComponentParameter(420, "TooltipText", "Search using entered text");
                                        __builder4.AddAttribute(421, "Template", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder5) =>
                                        {
                                            __builder5.OpenComponent<SfTextBox>(422);
                                            // The desktop box shows Search as its placeholder.
                                            // Otherwise it shares every handler and binding with
                                            // the narrow box, differing only in width and
                                            // CssClass.
                                            __builder5.AddComponentParameter(423, "Placeholder", "Search");
                                            __builder5.AddComponentParameter(424, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.ChangedEventArgs>(this, searchChanged));
                                            __builder5.AddComponentParameter(425, "Created", EventCallback.Factory.Create<object>(this, searchBoxCreated));
                                            __builder5.AddComponentParameter(426, "CssClass", "SearchOperationsDDDC");
                                            __builder5.AddComponentParameter(427, "ShowClearButton", true);
                                            __builder5.AddComponentParameter(428, "Input", EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.InputEventArgs>(this, Input));
                                            __builder5.AddComponentParameter(429, "Value", searchName);
                                            __builder5.AddComponentParameter(430, "ValueChanged", EventCallback.Factory.Create<System.String>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => searchName = __value, searchName)));
                                            __builder5.AddComponentParameter(431, "ValueExpression", (object)(System.Linq.Expressions.Expression<System.Func<System.String>>)(() => searchName));
                                            __builder5.AddComponentReferenceCapture(432, (object __value) => { searchBox = (SfTextBox)__value; return; } );
                                            __builder5.CloseComponent();
                                            __builder5.AddMarkupContent(433, "\n                                                        ");
                                            __builder5.OpenComponent<SfButton>(434);
                                            // The button runs searchEntity, as in the narrow
                                            // layout. Its tooltip comes from the toolbar item's
                                            // TooltipText.
                                            __builder5.AddComponentParameter(435, "onclick", EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Action(searchEntity)));
                                            __builder5.AddComponentParameter(436, "CssClass", "mb-1 mt-1 e-flat");
                                            __builder5.AddComponentParameter(437, "IsPrimary", true);
                                            __builder5.AddAttribute(438, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder6) =>
                                            {
                                                __builder6.AddMarkupContent(439, "<i class=\"fa fa-search fa-sm\" aria-hidden=\"true\"></i>");
                                            }
                                            )
                                            );
                                            __builder5.CloseComponent();
                                        }
                                        )
                                        );
                                        __builder4.CloseComponent();
                                    }
                                }
                                )
                                );
                                __builder3.CloseComponent();
                            }
                            )
                            );
                            __builder2.CloseComponent();
                            __builder2.AddMarkupContent(440, "\n\n\n\n\n                            ");
                            // The grid starts from the column order declared here.
                            __builder2.OpenComponent<GridColumns>(441);
                            __builder2.AddAttribute(442, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder3) =>
                            {
                                __builder3.OpenComponent<GridColumn>(443);
                                // ProjectID is the hidden primary key, and grid selection
                                // persistence depends on it.
                                __builder3.AddComponentParameter(444, "Field", "ProjectID");
                                __builder3.AddComponentParameter(445, "IsPrimaryKey", true);
                                __builder3.AddComponentParameter(446, "AutoFit", true);
                                __builder3.AddComponentParameter(447, "HeaderText", "ID");
                                // The ID column is hidden, so users never see ProjectID, but it
                                // remains the grid's key.
                                __builder3.AddComponentParameter(448, "Visible", false);
                                __builder3.AddComponentParameter(449, "Width", "95");
                                __builder3.CloseComponent();
                                __builder3.AddMarkupContent(450, "\n\n                                ");
                                __builder3.OpenComponent<GridColumn>(451);
                                // The checkbox column has no Field and drives row selection. It is
                                // fixed at 50px with resizing and auto-fit off, so it keeps that
                                // width.
                                __builder3.AddComponentParameter(452, "Type", Syncfusion.Blazor.Grids.ColumnType.CheckBox);
                                __builder3.AddComponentParameter(453, "TextAlign", TextAlign.Center);
                                __builder3.AddComponentParameter(454, "AutoFit", false);
                                __builder3.AddComponentParameter(455, "AllowResizing", false);
                                __builder3.AddComponentParameter(456, "MinWidth", "50");
                                __builder3.AddComponentParameter(457, "Width", "50");
                                __builder3.CloseComponent();
                                __builder3.AddMarkupContent(458, "\n                                ");
                                // The Edit Project column has no Field. Its template draws a View
                                // link for each row from the row object passed as context.
                                __builder3.OpenComponent<GridColumn>(459);
                                __builder3.AddComponentParameter(460, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                                __builder3.AddComponentParameter(461, "AutoFit", true);
                                __builder3.AddComponentParameter(462, "HeaderText", "Edit Project");
                                __builder3.AddComponentParameter(463, "Width", "100");
                                __builder3.AddComponentParameter(464, "MinWidth", "100");
                                __builder3.AddAttribute(465, "Template", (Microsoft.AspNetCore.Components.RenderFragment<System.Object>)((Object context) => (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder4) =>
                                {
                                    __builder4.OpenComponent<SfButton>(466);
                                    // e-link styles the button as a text link.
                                    __builder4.AddComponentParameter(467, "CssClass", "e-link");
                                    // View uses separate mousedown and mouseup handlers instead of
                                    // onclick. Down records the press, and EditClicked receives
                                    // the row cast to Projects, which is null if the context is
                                    // not a Projects.
                                    __builder4.AddComponentParameter(468, "onmousedown", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, Down));
                                    __builder4.AddComponentParameter(469, "onmouseup", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => EditClicked(context as mibetix.shared.ModelsCore.Projects)));
                                    __builder4.AddAttribute(470, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder5) =>
                                    {
                                        __builder5.AddContent(471, "View");
                                    }
                                    )
                                    );
                                    __builder4.CloseComponent();
                                }
                                )
                                ));
                                __builder3.CloseComponent();
                                __builder3.AddMarkupContent(472, "\n\n\n                                ");
                                __builder3.OpenComponent<GridColumn>(473);
                                // Every data column carries a Uid, and a Uid stays fixed when
                                // HeaderText changes. Code that finds a column by Uid is therefore
                                // unaffected by renamed headers.
                                __builder3.AddComponentParameter(474, "Field", "StartDate");
                                __builder3.AddComponentParameter(475, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                                __builder3.AddComponentParameter(476, "AutoFit", true);
                                __builder3.AddComponentParameter(477, "Uid", "StartDateColumn");
                                __builder3.AddComponentParameter(478, "HeaderText", "StartDate");
                                __builder3.AddComponentParameter(479, "Width", "150");
                                __builder3.CloseComponent();
                                __builder3.AddMarkupContent(480, "\n\n                                ");
                                __builder3.OpenComponent<GridColumn>(481);
                                __builder3.AddComponentParameter(482, "Field", "EndDate");
                                __builder3.AddComponentParameter(483, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                                __builder3.AddComponentParameter(484, "AutoFit", true);
                                __builder3.AddComponentParameter(485, "Uid", "EndDateColumn");
                                __builder3.AddComponentParameter(486, "HeaderText", "EndDate");
                                __builder3.AddComponentParameter(487, "Width", "150");
                                __builder3.CloseComponent();
                                __builder3.AddMarkupContent(488, "\n\n                                ");
                                __builder3.OpenComponent<GridColumn>(489);
                                // Name has no AutoFit and a fixed 400px width, the widest column,
                                // unlike the auto-fitted date columns.
                                __builder3.AddComponentParameter(490, "Field", "Name");
                                __builder3.AddComponentParameter(491, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                                __builder3.AddComponentParameter(492, "Uid", "NameColumn");
                                __builder3.AddComponentParameter(493, "HeaderText", "Name");
                                __builder3.AddComponentParameter(494, "Width", "400");
                                __builder3.CloseComponent();
                                __builder3.AddMarkupContent(495, "\n\n\n\n                                ");
                                __builder3.OpenComponent<GridColumn>(496);
                                // Priority has a fixed 50px width and no AutoFit.
                                __builder3.AddComponentParameter(497, "Field", "Priority");
                                __builder3.AddComponentParameter(498, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                                __builder3.AddComponentParameter(499, "Uid", "PriorityColumn");
                                __builder3.AddComponentParameter(500, "HeaderText", "Priority");
                                __builder3.AddComponentParameter(501, "Width", "50");
                                __builder3.CloseComponent();
                                __builder3.AddMarkupContent(502, "\n\n                                ");
                                __builder3.OpenComponent<GridColumn>(503);
                                __builder3.AddComponentParameter(504, "Field", "Status");
                                __builder3.AddComponentParameter(505, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                                __builder3.AddComponentParameter(506, "Uid", "StatusColumn");
                                __builder3.AddComponentParameter(507, "HeaderText", "Status");
                                __builder3.AddComponentParameter(508, "Width", "200");
                                __builder3.CloseComponent();
                                __builder3.AddMarkupContent(509, "\n\n                                ");
                                __builder3.OpenComponent<GridColumn>(510);
                                // Parent Customer has no Field, so the grid has no bound value for
                                // it and shows only what the template draws.
                                __builder3.AddComponentParameter(511, "HeaderText", "Parent Customer");
                                __builder3.AddComponentParameter(512, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                                __builder3.AddComponentParameter(513, "Uid", "CustomerColumn");
                                __builder3.AddComponentParameter(514, "Width", "300");
                                __builder3.AddAttribute(515, "Template", (Microsoft.AspNetCore.Components.RenderFragment<System.Object>)((Object context) => (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder4) =>
                                {
                                    // The null check covers ParentCustomer and its name, but not
                                    // details itself, so the row context has to be a Projects.
                                    var details = context as mibetix.shared.ModelsCore.Projects;
                                    if (details.ParentCustomer != null && details.ParentCustomer.CustomerNameFull != null)
                                    {
                                        __builder4.OpenElement(516, "div");
                                        // The grid shows the full customer name, while the list
                                        // card in the narrow layout cuts it to 20 characters.
                                        __builder4.AddContent(517, details.ParentCustomer.CustomerNameFull);
                                        __builder4.CloseElement();
                                    }
                                }
                                )
                                ));
                                __builder3.CloseComponent();
                                __builder3.AddMarkupContent(518, "\n\n\n                                ");
                                __builder3.OpenComponent<GridColumn>(519);
                                __builder3.AddComponentParameter(520, "Field", "ReadyToPost");
                                __builder3.AddComponentParameter(521, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                                __builder3.AddComponentParameter(522, "AutoFit", true);
                                __builder3.AddComponentParameter(523, "Uid", "PostColumn");
                                __builder3.AddComponentParameter(524, "HeaderText", "REady to Post");
                                __builder3.AddComponentParameter(525, "Width", "100");
                                __builder3.CloseComponent();
                            }
                            )
                            );
                            __builder2.CloseComponent();
                        }
                        ), 526, new System.Action<Syncfusion.Blazor.Grids.SfGrid<mibetix.shared.ModelsCore.Projects>>((Syncfusion.Blazor.Grids.SfGrid<mibetix.shared.ModelsCore.Projects> __value) => { mainDataGrid = __value; return; } ));
                    }
                    else
                    {
                        // On phones or narrow screens the same GridData page renders as a list box
                        // of cards instead of the grid. gridList is captured here, and
                        // mainDataGrid is not assigned in this branch.
                        __builder.OpenComponent<SfListBox<string[], mibetix.shared.ModelsCore.Projects>>(527);
                        // Drag and drop, filtering and sorting are all off, so the list shows
                        // GridData in exactly its own order.
                        __builder.AddComponentParameter(528, "AllowDragAndDrop", false);

                        __builder.AddComponentParameter(529, "DataSource", GridData);
                        __builder.AddComponentParameter(530, "AllowFiltering", false);
                        __builder.AddComponentParameter(531, "CssClass", "e-list-template");
                        __builder.AddComponentParameter(532, "SortOrder", Syncfusion.Blazor.DropDowns.SortOrder.None);
                        __builder.AddComponentParameter(533, "Height", "100%");
                        __builder.AddAttribute(534, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) =>
                        {
                            __builder2.OpenComponent<ListBoxEvents<string[], mibetix.shared.ModelsCore.Projects>>(535);
                            // listBoxCreated is called with no arguments, because the wrapping
                            // lambda drops the created event's value.
                            __builder2.AddComponentParameter(536, "Created", EventCallback.Factory.Create<object>(this, () => { listBoxCreated(); }));
                            // listBoxRender runs once for each item the list renders. The lambda
                            // drops the BeforeItemRenderEventArgs, so it cannot see which item
                            // triggered it.
                            __builder2.AddComponentParameter(537, "OnItemRender", EventCallback.Factory.Create<global::Syncfusion.Blazor.DropDowns.BeforeItemRenderEventArgs<mibetix.shared.ModelsCore.Projects>>(this, () => { listBoxRender(); }));
                            __builder2.CloseComponent();
                            __builder2.AddMarkupContent(538, "\n                                            ");
                            __builder2.OpenComponent<ListBoxFieldSettings>(539);
                            // Text and Value both map to ProjectID, and the list's value type is
                            // string[], so any selected values are ProjectID strings. What users
                            // see comes from the item template, not from Text.
                            __builder2.AddComponentParameter(540, "Text", "ProjectID");
                            __builder2.AddComponentParameter(541, "Value", "ProjectID");
                            __builder2.CloseComponent();
                            __builder2.AddMarkupContent(542, "\n                                            ");
                            __builder2.OpenComponent<ListBoxTemplates<mibetix.shared.ModelsCore.Projects>>(543);
                            __builder2.AddAttribute(544, "NoRecordsTemplate", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder3) =>
                            {
                                // The no-records text shows when GridData is an empty list.
                                __builder3.AddContent(545, "No records - click new above");
                            }
                            )
                            );
                            // Each card is built from the Projects item passed as quotedata. The
                            // release handler's lambda captures that item, so EditClicked receives
                            // the project of the card that was pressed.
                            __builder2.AddAttribute(546, "ItemTemplate", (Microsoft.AspNetCore.Components.RenderFragment<mibetix.shared.ModelsCore.Projects>)((mibetix.shared.ModelsCore.Projects quotedata) => (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder3) =>
                            {
                                __builder3.OpenElement(547, "div");
                                // e-list-wrapper and e-list-multi-line are the library's list
                                // classes for multi-line item layouts.
                                __builder3.AddAttribute(548, "class", "e-list-wrapper e-list-multi-line");
                                // The card uses the same press-and-release pattern as the grid's
                                // View button, with DownL on press and EditClicked on release.
                                __builder3.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(549, "onmousedown", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Action<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(DownL)));

                                __builder3.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(550, "onmouseup", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => EditClicked(quotedata)));
                                __builder3.OpenElement(551, "div");
                                __builder3.AddAttribute(552, "class", "row");
                                __builder3.OpenElement(553, "div");
                                __builder3.AddAttribute(554, "class", "col");
                                __builder3.OpenElement(555, "span");
                                __builder3.AddAttribute(556, "class", "e-list-item-header");
                                // When Name is null, a fixed placeholder heading in the same
                                // colour is shown instead.
                                if (quotedata.Name != null)
                                {
                                    __builder3.OpenElement(557, "h5");
                                    __builder3.AddAttribute(558, "style", "color: #47D4E8");
                                    __builder3.AddContent(559, quotedata.Name.ToString());
                                    __builder3.CloseElement();
                                }
                                else
                                {
                                    __builder3.AddMarkupContent(560, "<h5 style=\"color: #47D4E8\">No customer selected</h5>");
                                }
                                __builder3.CloseElement();
                                __builder3.CloseElement();
                                __builder3.AddMarkupContent(561, "\n\n                                                             ");
                                __builder3.OpenElement(562, "div");
                                __builder3.AddAttribute(563, "class", "col");
                                __builder3.AddAttribute(564, "style", "justify-content: right;text-align: right;");
                                // Priority is nullable, and nothing is shown when it has no value.
                                // The line break after it always renders, which keeps the customer
                                // on the second line.
                                if (quotedata.Priority.HasValue)
                                {
                                    __builder3.OpenElement(565, "span");
                                    __builder3.AddContent(566, quotedata.Priority);
                                    __builder3.CloseElement();
                                }
                                __builder3.AddMarkupContent(567, "<br>");
                                // Both ParentCustomer and its full name are checked before the
                                // length test, so a project without a parent customer shows no
                                // customer line.
                                if (quotedata.ParentCustomer != null && quotedata.ParentCustomer.CustomerNameFull != null)
                                {
                                    // Customer names longer than 20 characters are cut to their
                                    // first 20 with Substring. For example, a 35-character name
                                    // shows only characters 0 to 19. Names of 20 characters or
                                    // fewer show in full.
                                    if (quotedata.ParentCustomer.CustomerNameFull.Length > 20)
                                    {
                                        __builder3.OpenElement(568, "span");
                                        __builder3.AddContent(569, quotedata.ParentCustomer.CustomerNameFull.Substring(0, 20));
                                        __builder3.CloseElement();
                                    }
                                    else
                                    {
                                        __builder3.OpenElement(570, "span");
                                        __builder3.AddContent(571, quotedata.ParentCustomer.CustomerNameFull);
                                        __builder3.CloseElement();
                                    }
                                }
                                __builder3.CloseElement();
                                __builder3.CloseElement();
                                __builder3.CloseElement();
                            }
                            )
                            ));
                            __builder2.CloseComponent();
                        }
                        )
                        );
                        // gridList is set only in the narrow layout. While the list shows,
                        // mainDataGrid keeps whatever grid it last held, because Blazor does not
                        // clear captured references.
                        __builder.AddComponentReferenceCapture(572, (object __value) => { gridList = (SfListBox<string[], mibetix.shared.ModelsCore.Projects>)__value; return; } );
                        __builder.CloseComponent();
                    }
                }
                // This closes the grid or list container, so the bottom pager sits outside it.
                __builder.CloseElement();
                // The bottom pager repeats the top desktop pager and uses the same conditions,
                // including the 767 width, so both must change together.
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS() && windowWidth > 767)
                {
                    __builder.OpenElement(573, "div");
                    // The bottom pager row has a 10px top margin and the same 98vw width as the
                    // header row.
                    __builder.AddAttribute(574, "style", "margin-top: 10px; width: 98vw;");
                    __builder.AddAttribute(575, "class", "row");
                    __builder.OpenElement(576, "div");
                    // It takes the same pageGapOpen or pageGapClosed class from menuState as the
                    // top pager.
                    __builder.AddAttribute(577, "class", "col text-right " + (menuState ? "pageGapOpen" : "pageGapClosed"));
                    __builder.AddAttribute(578, "style", "min-width:300px;");
                    // When noPages is 1 or less, this row and column still render but stay empty.
                    if (noPages > 1M)
                    {
                        __builder.OpenElement(579, "div");
                        __builder.AddAttribute(580, "class", "pager-display mb-2");
                        if (currentPage == 1)
                        {
                            // The bottom pager's buttons follow the top pager's rules but have
                            // their own sequence numbers, so the two sets are separate components.
                            // A change to one set has to be copied to the other.
                            __builder.OpenComponent<SfButton>(581);
                            __builder.AddComponentParameter(582, "Disabled", butdis);
                            __builder.AddComponentParameter(583, "CssClass", "e-round e-flat");
                            __builder.AddComponentParameter(584, "IconCss", "fas fa-chevron-double-left custIconSize");
                            __builder.CloseComponent();
                            __builder.AddMarkupContent(585, "\n                                            ");
                            __builder.OpenComponent<SfButton>(586);
                            __builder.AddComponentParameter(587, "Disabled", butdis);
                            __builder.AddComponentParameter(588, "CssClass", "e-round e-flat");
                            __builder.AddComponentParameter(589, "IconCss", "fas fa-chevron-left custIconSize");
                            __builder.CloseComponent();
                        }
                        else
                        {
                            __builder.OpenComponent<SfButton>(590);
                            __builder.AddComponentParameter(591, "Disabled", butdis);
                            __builder.AddComponentParameter(592, "IsPrimary", true);
                            __builder.AddComponentParameter(593, "CssClass", "e-round e-flat");
                            __builder.AddComponentParameter(594, "IconCss", "fas fa-chevron-double-left custIconSize");
                            __builder.AddComponentParameter(595, "onclick", EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Action(MoveFirst)));
                            __builder.CloseComponent();
                            __builder.AddMarkupContent(596, "\n                                            ");
                            __builder.OpenComponent<SfButton>(597);
                            __builder.AddComponentParameter(598, "Disabled", butdis);
                            __builder.AddComponentParameter(599, "IsPrimary", true);
                            __builder.AddComponentParameter(600, "CssClass", "e-round e-outline");
                            __builder.AddComponentParameter(601, "IconCss", "fas fa-chevron-left custIconSize");
                            __builder.AddComponentParameter(602, "onclick", EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Action(MoveBack)));
                            __builder.CloseComponent();
                        }
                        __builder.OpenElement(603, "span");
                        __builder.AddAttribute(604, "style", "color:black");
                        __builder.AddAttribute(605, "class", "ml-2 mr-2");
                        __builder.AddContent(606, currentPage);
                        __builder.AddContent(607, " of ");
                        __builder.AddContent(608, noPages);
                        __builder.CloseElement();
                        // The last-page rule is the same here: with currentPage 2 and noPages 2,
                        // the inert next and last pair renders.
                        if (!(currentPage >= noPages))
                        {
                            __builder.OpenComponent<SfButton>(609);
                            __builder.AddComponentParameter(610, "Disabled", butdis);
                            __builder.AddComponentParameter(611, "IsPrimary", true);
                            __builder.AddComponentParameter(612, "CssClass", "e-round e-outline");
                            __builder.AddComponentParameter(613, "IconCss", "fas fa-chevron-right custIconSize");
                            __builder.AddComponentParameter(614, "onclick", EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Action(MoveNext)));
                            __builder.CloseComponent();
                            __builder.AddMarkupContent(615, "\n                                            ");
                            __builder.OpenComponent<SfButton>(616);
                            __builder.AddComponentParameter(617, "Disabled", butdis);
                            __builder.AddComponentParameter(618, "IsPrimary", true);
                            __builder.AddComponentParameter(619, "CssClass", "e-round e-flat");
                            __builder.AddComponentParameter(620, "IconCss", "fas fa-chevron-double-right custIconSize");
                            __builder.AddComponentParameter(621, "onclick", EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Action(MoveLast)));
                            __builder.CloseComponent();
                        }
                        else
                        {
                            __builder.OpenComponent<SfButton>(622);
                            __builder.AddComponentParameter(623, "Disabled", butdis);
                            __builder.AddComponentParameter(624, "CssClass", "e-round e-outline");
                            __builder.AddComponentParameter(625, "IconCss", "fas fa-chevron-right custIconSize");
                            __builder.CloseComponent();
                            __builder.AddMarkupContent(626, "\n                                            ");
                            __builder.OpenComponent<SfButton>(627);
                            __builder.AddComponentParameter(628, "Disabled", butdis);
                            __builder.AddComponentParameter(629, "CssClass", "e-round e-flat");
                            __builder.AddComponentParameter(630, "IconCss", "fas fa-chevron-double-right custIconSize");
                            __builder.CloseComponent();
                        }
                        __builder.CloseElement();
                    }
                    __builder.CloseElement();
                    __builder.CloseElement();
                }
                // These four closes end the divs opened at the start of the body: the inner
                // full-height div, content-wrapper, the control-section screenwidth div and the
                // 100vh outer div.
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
            }
            // Page-wide styles are emitted on every render. body overflow-y: hidden disables page
            // scrolling, and the 767px and 768px breakpoints match the windowWidth > 767 layout
            // switch above.
            __builder.AddMarkupContent(631, "<style>\n        .e-spinner-pane.e-customClass .e-spinner-inner .e-spin-label {\n            color: white !important;\n        }\n\n        .e-spinner-pane.e-customClass .e-spinner-inner .e-spin-material {\n            color: white !important;\n        }\n\n            .e-spinner-pane.e-customClass .e-spinner-inner .e-spin-material .e-spin-label {\n                color: white !important;\n            }\n\n          #QuickView2 {\n                color: #212529 !important;\n            }\n\n               #QuickView {\n                color: white !important;\n            }\n\n             .e-fontover{\n            font-family: 'Font Awesome 6 Pro' !important;\n        }\n\n        @media only screen and (max-width: 767px) {\n            .custIconSize{\n                line-height: 0em !important;\n            }\n            }\n\n        #menuFProjects > .e-dropdown-btn.e-btn {\n            background: transparent;\n        }\n\n        body {\n            overflow-y: hidden;\n        }\n\n        .col-md {\n            padding-left: 2px;\n            padding-left: 17px;\n        }\n\n        .e-large {\n            font-size: 18px;\n            line-height: 1.8em;\n            padding: 2px 12px 1px;\n        }\n\n        .e-small {\n            font-size: 12px;\n            line-height: 1.2em;\n            padding: 2px 8px 1px;\n        }\n\n        .e-grid .e-rowcell {\n            border-style: none !important;\n        }\n\n        .BatchOperationsDDDC {\n            /*margin-left: -65px;*/\n        }\n\n        .SearchOperationsDDDC {\n            /*margin-left: -10px;*/\n        }\n\n\n        .e-Circle_Help::before {\n            content: '\\e73d';\n        }\n\n        .e-Excel_Export:before {\n            font-size: 20px;\n             \n        }\n\n\n        .e-printer-01:before {\n            font-size: 20px;\n             \n        }\n        @media only screen and (min-width: 768px) {\n\n            .screenwidth {\n                height: calc(100% - 220px);\n                width: 100%;\n                width: 98vw;\n            }\n        }\n\n\n        @media only screen and (max-width: 767px) {\n\n            .screenwidth {\n                height: calc(100% - 190px);\n                width: 100%;\n            }\n        }\n\n        .e-Column_chooser fas fa-columns:before {\n            font-size: 20px;\n             \n        }\n\n        .e-Filter_B::before {\n            font-size: 20px;\n            \n        }\n\n        .e-Filter_B_on::before {\n            font-size: 20px;\n            \n            color: gold;\n        }\n\n        .e-Clearfilter_M::before {\n            color: aqua !important;\n            \n        }\n\n        .e-dropdown-btn.e-custom {\n            width: 30px;\n        }\n\n            .e-dropdown-btn.e-custom .e-Filter_B::before {\n                font-size: 20px;\n            }\n\n        .e-listview .e-text-content.e-checkbox .e-list-text {\n            width: 100%;\n        }\n\n\n        .e-down::before {\n            content: '\\e969';\n        }\n\n        .e-checkbox-wrapper {\n            margin: 5px 0 5px 0;\n            display: block;\n        }\n\n        #dropDownFilterProjects {\n            margin: 10px;\n            min-width: 300px;\n        }\n    </style>");
        }

        #endregion



    }
}
