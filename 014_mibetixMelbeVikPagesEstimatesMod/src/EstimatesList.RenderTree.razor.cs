/*
 * Builds the estimates list page in code: BuildRenderTree emits, in order, an optional
 * subscription dialog and template-design page, a toast, two overlay spinners, alert and confirm
 * dialogs, optional accounts-export and continue-on-desktop dialogs, a page header, and then
 * either a loader while GridData is null or the main area. The main area holds the child dialogs,
 * a top bar, an optional trial notice, and either a Syncfusion grid on wide desktops or a list box
 * elsewhere, with a second pager below the grid. The helpers share the component's fields: they
 * read flags such as isSub, subStatus, CCg, newDisabled and the permission checks, bind two-way to
 * filter and search fields, and capture child component references into fields the rest of the
 * class calls. The callbacks created here target this component's own handler methods, so each
 * user action comes back into the class that rendered it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq.Expressions;
using System.Runtime.InteropServices.JavaScript;
using System.Security.Cryptography.X509Certificates;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Microsoft.VisualBasic;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Spinner;
using mibetix.Administration.AdminPages;
using mibetix.DocDesigner.DocDesignerPages.DetailsPages;
using mibetix.Global;
using mibetix.shared;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using static mibetix.UIComponents.Components.GenericControls.TextBox.CubeLoader;
using SfButtons = Syncfusion.Blazor.Buttons;
using SfCal = Syncfusion.Blazor.Calendars;
using SfDropDowns = Syncfusion.Blazor.DropDowns;
using SfGrids = Syncfusion.Blazor.Grids;
using SfInputs = Syncfusion.Blazor.Inputs;
using SfNav = Syncfusion.Blazor.Navigations;
using SfSplit = Syncfusion.Blazor.SplitButtons;
using Action = System.Action;

namespace mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages
{
    public partial class EstimatesList : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Shared empty-state markup, used by the grid's empty-record template and by the list
        /// box's no-records template whenever neither the "nothing to show" nor the first-estimate
        /// prompt case applies.
        /// </summary>
        private const string NoRecordsMarkup = "<div id=\"nodata\" style=\"text-align: left; font-size: medium;\" class=\"mb-3\">No records returned</div>";

        /// <summary>
        /// Page-wide style block, appended as raw markup at the very end of BuildRenderTree so its
        /// rules apply to everything rendered above. The 767px media breakpoints here match the
        /// windowWidth &gt; 767 test that picks the grid over the list box, so the layout switch
        /// and the CSS switch happen at the same width. The status colour classes, the QuickView
        /// and QuickView2 text colours, and the Filter_B_on colour are selected by IDs and class
        /// names that the render code sets.
        /// </summary>
        private const string PageStyles = @"<style>
        .e-fontover{ font-family: 'Font Awesome 6 Pro' !important; }
        .e-spinner-pane.e-customClass .e-spinner-inner .e-spin-label { color: white !important; }
        .e-spinner-pane.e-customClass .e-spinner-inner .e-spin-material { color: white !important; }
        .e-spinner-pane.e-customClass .e-spinner-inner .e-spin-material .e-spin-label { color: white !important; }
        .mobStyle { margin-right: 22px !important; }
        @media only screen and (max-width: 767px) { .custIconSize{ line-height: 0em !important; } }
        #QuickView2 { color: #212529 !important; }
        #QuickView { color: white !important; }
        #menuFEstimates > .e-dropdown-btn.e-btn { background: transparent; }
        .statusr-submitted { background-color: dodgerblue; color: #1a1a1a !important; }
        .e-clear-icon{ color: #37B8EB !important; }
        .e-input-group-icon{ color: #37B8EB !important; }
        .statusr-won { background-color: lawngreen; color: #1a1a1a !important; }
        .statusr-cancelled { background-color: red; color: #1a1a1a !important; }
        .statusr-accepted { background-color: orange; color: #1a1a1a !important; }
        .e-tooltip-wrap .e-arrow-tip-inner .e-tip-top{ color: #4caf50 !important; }
        .e-tooltip-wrap .e-arrow-tip-outer .e-tip-top {
            border-bottom: 8px solid #4caf50;
            border-left: 8px solid rgb(17 246 106 / 0%);
            border-right: 8px solid rgb(44 227 23 / 0%);
        }
        body { overflow-y: hidden; }
        .col-md { padding-left: 2px; padding-left: 17px; }
        .e-large { font-size: 18px; line-height: 1.8em; padding: 2px 12px 1px; }
        .e-small { font-size: 12px; line-height: 1.2em; padding: 2px 8px 1px; }
        .e-grid .e-rowcell { border-style: none !important; }
        .BatchOperationsDDDC { }
        .SearchOperationsDDDC { }
        .SearchOperationsDDDCsm {
            color: white !important;
            background: transparent !important;
            margin-top: 4px;
            border-color: white !important;
        }
        @media only screen and (min-width: 768px) {
            .screenwidth { height: calc(100% - 220px); width: 100%; width: 98vw; }
        }
        @media only screen and (max-width: 767px) {
            .screenwidth { height: calc(100% - 190px); width: 100%; }
        }
        .overlaybg{ background-color: #42424255 !important; height:110%; }
        .e-listbox-wrapper .e-list-group-item, .e-listbox-container .e-list-group-item { background-color:#FAFFAFA; }
        .e-Circle_Help::before { content: '\e73d'; }
        .e-Excel_Export:before { font-size: 20px; }
        .e-printer-01:before { font-size: 20px; }
        .bpurp{ background-color:#756DDD !important; }
        .e-Column_chooser fas fa-columns:before { font-size: 20px; }
        .e-Filter_B::before { font-size: 20px; }
        .e-Clearfilter_M::before { color: aqua !important; }
        .e-Filter_B_on::before { font-size: 20px; color: gold; }
        .e-dropdown-btn.e-custom { width: 30px; }
        .e-dropdown-btn.e-custom .e-Filter_B::before { font-size: 20px; }
        .e-listview .e-text-content.e-checkbox .e-list-text { width: 100%; }
        .e-down::before { content: '\e969'; }
        .e-checkbox-wrapper { margin: 5px 0 5px 0; display: block; }
        #dropDownFilterEstimates { margin: 10px; min-width: 300px; }
    </style>";

        /// <summary>
        /// Root render method. The renderer diffs frames by sequence number, so each call site here
        /// keeps a fixed number and conditional blocks leave gaps in the numbering rather than
        /// shifting later numbers. Helpers receive a base sequence and add small offsets, and the
        /// bases are spaced so that one helper's offsets never reach the next call site's number.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Mobile detection is by operating system, not by screen size, so a narrow browser
            // window on a desktop is still treated as non-mobile here.
            bool isMobile = OperatingSystem.IsAndroid() || OperatingSystem.IsIOS();
            // Wide desktop needs both a non-mobile OS and a window wider than 767px. For example,
            // windowWidth 768 on a desktop gives the grid, while 767 gives the list box and the
            // mobile-style top bar.
            bool isWideDesktop = !isMobile && windowWidth > 767;
            // Upgrade is offered only for a loaded company whose SubscriptionStatus is 0 and only
            // while the trial-extension notice is not being shown; a null company means no upgrade
            // button anywhere on the page.
            bool canUpgrade = company is not null && company.SubscriptionStatus == 0 && !showExtension;

            // The subscription wrapper exists only while canshowSub is set; its reference is
            // captured into wrapSub, and wrapClose receives its closed notification.
            if (canshowSub)
            {
                builder.OpenComponent<WrapperSubscriptionDialog>(0);
                builder.AddComponentParameter(1, "dialogClosed", new Action<bool>(wrapClose));
                builder.AddComponentReferenceCapture(2, r => wrapSub = (WrapperSubscriptionDialog)r);
                builder.CloseComponent();
            }

            // The design page gets two cascading values, renameFields then regionalVocab, and is
            // placed inside the innermost one so it can receive both by name.
            if (templatedesvisible)
            {
                // AddCascadingValue uses its base plus three offsets, so this block takes
                // sequences 3 to 6 and the nested one 7 to 10, leaving 11 free for the design page
                // itself.
                AddCascadingValue(builder, 3, renameFields, "renameFields", b2 =>
                    AddCascadingValue(b2, 7, regionalVocab, "regionalVocab", b3 =>
                    {
                        b3.OpenComponent<EstimatesDesignPage>(11);
                        b3.AddComponentParameter(12, "previewGenerated", new Action<bool>(closePdfEmailAlert));
                        b3.AddComponentParameter(13, "dialogDisposed", new Action<bool>(canReopen));
                        b3.AddComponentParameter(14, "emailGenerated", new Action<string, string, string, string>(emailGenerateds));
                        b3.AddComponentParameter(15, "checkDefaults", new Action<bool>(checkDefaults));
                        b3.AddComponentParameter(16, "masterGenerated", new Action<string, string>(masterGenerateds));
                        b3.AddComponentParameter(17, "additionalDetailsCreated", new Action<bool>(TempalateDesignPageDialogCreatedAlert));
                        b3.AddComponentParameter(18, "dialogClosed", new Action<bool>(TemplateDesignPageDialogClosedAlert));
                        b3.AddComponentReferenceCapture(19, r => estimatesDesignPage = (EstimatesDesignPage)r);
                        b3.CloseComponent();
                    }));
            }

            // Info toast with a 5000 ms timeout, fade-in and fade-out animation and right-hand
            // position; its content comes from ToastContent2 and it is shown through the reference
            // captured into ToastObj2.
            builder.OpenComponent<SfToast>(20);
            builder.AddComponentParameter(21, "Title", "Info");
            builder.AddComponentParameter(22, "Timeout", 5000);
            builder.AddComponentParameter(23, "Icon", "e-meeting");
            builder.AddComponentParameter(24, "Content", ToastContent2);
            // The toast's child content only configures animation and position; the displayed text
            // is the Content parameter above.
            builder.AddComponentParameter(25, "ChildContent", (RenderFragment)(b2 =>
            {
                b2.OpenComponent<ToastAnimationSettings>(26);
                b2.AddComponentParameter(27, "ChildContent", (RenderFragment)(b3 =>
                {
                    b3.OpenComponent<ToastShowAnimationSettings>(28);
                    b3.AddComponentParameter(29, "Effect", ToastEffect.FadeIn);
                    b3.CloseComponent();
                    b3.OpenComponent<ToastHideAnimationSettings>(31);
                    b3.AddComponentParameter(32, "Effect", ToastEffect.FadeOut);
                    b3.CloseComponent();
                }));
                b2.CloseComponent();
                b2.OpenComponent<ToastPosition>(34);
                b2.AddComponentParameter(35, "X", "Right");
                b2.CloseComponent();
            }));
            // Captures the toast instance so other methods can show it; until the first render
            // completes this field has no value.
            builder.AddComponentReferenceCapture(36, r => ToastObj2 = (SfToast)r);
            builder.CloseComponent();

            // The first spinner sits inside the same wrapper div as the containerT placeholder,
            // while the second spinner is rendered at the root level; both use the same overlay
            // settings and differ only in where they are placed and which field receives them.
            builder.OpenElement(38, "div");
            builder.AddMarkupContent(39, "<div id=\"containerT\"></div>");
            // Sequences 40 to 45 belong to this spinner, which is why the next spinner starts at
            // 50.
            AddSpinner(builder, 40, r => SpinnerObj = r);
            builder.CloseElement();
            // Captured as SpinnerObjDis; a separate instance from SpinnerObj so the two overlays
            // can be shown and hidden independently.
            AddSpinner(builder, 50, r => SpinnerObjDis = r);

            // Alert and confirm dialogs are always present so handlers can open them at any time
            // through AlertDialogs and ConfirmDialogs; their close results arrive in
            // diagClosedAlert and diagConfirmClosedCloneAlert.
            builder.OpenComponent<AlertDialog>(60);
            builder.AddComponentParameter(61, "dialogClosed", new Action<bool>(diagClosedAlert));
            builder.AddComponentReferenceCapture(62, r => AlertDialogs = (AlertDialog)r);
            builder.CloseComponent();

            builder.OpenComponent<ConfirmDialog>(64);
            builder.AddComponentParameter(65, "dialogClosed", new Action<bool>(diagConfirmClosedCloneAlert));
            builder.AddComponentReferenceCapture(66, r => ConfirmDialogs = (ConfirmDialog)r);
            builder.CloseComponent();

            // The accounts-export dialog exists only while renderaccex is set, so AccountsDialogs
            // is only usable while that flag stays true.
            if (renderaccex)
            {
                builder.OpenComponent<AccountsExport>(67);
                builder.AddComponentParameter(68, "dialogClosed", new Action<bool>(diagAccountsClosed));
                builder.AddComponentReferenceCapture(69, r => AccountsDialogs = (AccountsExport)r);
                builder.CloseComponent();
            }

            // The continue-on-desktop dialog reports both closing and an email-link request,
            // through two separate callbacks.
            if (renderDesktop)
            {
                builder.OpenComponent<ContinueDesktop>(70);
                builder.AddComponentParameter(71, "dialogClosed", new Action<bool>(diagContinueClosed));
                builder.AddComponentParameter(72, "emailClient", new Action<bool>(emailLink));
                builder.AddComponentReferenceCapture(73, r => ContinueDialogs = (ContinueDesktop)r);
                builder.CloseComponent();
            }

            // The page header needs both loaded data and subSet; while GridData is still null
            // neither the header nor the main area is shown, only the loader below.
            if (GridData != null && subSet)
            {
                AddPageHeader(builder, isMobile, canUpgrade);
            }

            // A null GridData means data has not arrived yet, so only the loader cube is shown. An
            // empty but non-null GridData takes the else branch and lets the grid or list box show
            // its own empty template.
            if (GridData == null)
            {
                builder.OpenComponent<CubeLoader>(221);
                builder.CloseComponent();
            }
            else
            {
                // Four nested divs form the page frame: a fixed 94vh outer container with id
                // estlistmain, which the first-estimate guide also uses as its container selector,
                // then the responsive screenwidth section and two full-height wrappers. All four
                // are closed together at the end of this branch.
                builder.OpenElement(222, "div");
                builder.AddAttribute(223, "style", "height:94vh;width:100%;");
                builder.AddAttribute(224, "id", "estlistmain");
                builder.OpenElement(225, "div");
                builder.AddAttribute(226, "class", "control-section screenwidth");
                builder.OpenElement(227, "div");
                builder.AddAttribute(228, "style", "height:100%;");
                builder.AddAttribute(229, "class", "content-wrapper");
                builder.OpenElement(230, "div");
                builder.AddAttribute(231, "style", "height:100%;");

                // Child dialogs are rendered before the top bar so that they exist in the tree
                // before any of the buttons that open them.
                AddChildDialogs(builder);
                AddTopBar(builder, isMobile, isWideDesktop);

                // When the trial has expired (showExtension set) and CanRender is false, the
                // notice takes the place of the data view; the grid and list box below are skipped
                // because CanRender is false.
                if (showExtension && !CanRender)
                {
                    AddTrialExpiredNotice(builder, isMobile);
                }

                // The grid container's class depends on the side menu being open, but only on wide
                // desktops; on narrow screens the full-width class is used even with the menu
                // open.
                builder.OpenElement(471, "div");
                // Example: menuState true and window 1200px wide gives gridWidthDynamicMenu;
                // menuState true at 700px gives gridWidthDynamicFull.
                builder.AddAttribute(472, "class", menuState && isWideDesktop ? "gridWidthDynamicMenu" : "gridWidthDynamicFull");
                builder.AddAttribute(473, "style", "height:100%; min-height:100px");
                // CanRender gates the data view entirely; when it is false the container div is
                // still emitted, empty, so the surrounding layout keeps its height.
                if (CanRender)
                {
                    if (isWideDesktop)
                    {
                        AddEstimatesGrid(builder);
                    }
                    else
                    {
                        AddEstimatesListBox(builder);
                    }
                }
                builder.CloseElement();

                // On wide desktops the pager is rendered a second time below the grid, using the
                // same AddPager helper as the top bar, so both pagers move through the same
                // currentPage and noPages.
                if (isWideDesktop)
                {
                    builder.OpenElement(1293, "div");
                    builder.AddAttribute(1294, "style", "margin-top: 10px; width: 98vw;");
                    builder.AddAttribute(1295, "class", "row");
                    builder.OpenElement(1296, "div");
                    builder.AddAttribute(1297, "class", "col text-right " + (menuState ? "pageGapOpen" : "pageGapClosed"));
                    builder.AddAttribute(1298, "style", "min-width:300px;");
                    // A single page hides the pager; with noPages 1 no page buttons or counter
                    // appear, but the row still reserves its space.
                    if (noPages > 1)
                    {
                        AddPager(builder, 1299, false, "color:black", " of ");
                    }
                    builder.CloseElement();
                    builder.CloseElement();
                }

                // Closes the four wrapper divs opened at the start of the branch, innermost first.
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }

            // Styles come last; the sequence 1351 sits above the pager's highest slot (1299 plus
            // 45), so the bottom pager never collides with it.
            builder.AddMarkupContent(1351, PageStyles);
        }

        /// <summary>
        /// Wraps childContent in a named CascadingValue of type T. It uses sequence to sequence +
        /// 3, so callers space nested calls four apart. The Name must match the name on the
        /// receiving component's cascading parameter, otherwise the child gets nothing.
        /// </summary>
        private static void AddCascadingValue<T>(RenderTreeBuilder builder, int sequence, T value, string name, RenderFragment childContent)
        {
            builder.OpenComponent<CascadingValue<T>>(sequence);
            // The value is passed as given; changes reach the children when this component
            // re-renders and passes the new value in.
            builder.AddComponentParameter(sequence + 1, "Value", value);
            builder.AddComponentParameter(sequence + 2, "Name", name);
            builder.AddComponentParameter(sequence + 3, "ChildContent", childContent);
            builder.CloseComponent();
        }

        /// <summary>
        /// Renders an 80-size spinner with z-index 6000 and a semi-transparent overlay class,
        /// replacing the default spinner graphic with the CubeLoader component. Uses sequence to
        /// sequence + 5, and hands the rendered instance to capture so the caller decides which
        /// field stores it.
        /// </summary>
        private static void AddSpinner(RenderTreeBuilder builder, int sequence, Action<SfSpinner> capture)
        {
            builder.OpenComponent<SfSpinner>(sequence);
            builder.AddComponentParameter(sequence + 1, "Size", "80");
            builder.AddComponentParameter(sequence + 2, "ZIndex", "6000");
            builder.AddComponentParameter(sequence + 3, "CssClass", "e-spin-overlay overlaybg");
            // The template's inner sequence numbers restart at 0 because they belong to a separate
            // render fragment, not to the caller's builder.
            builder.AddComponentParameter(sequence + 4, "ChildContent", (RenderFragment)(b2 =>
            {
                b2.OpenComponent<SpinnerTemplates>(0);
                b2.AddComponentParameter(1, "Template", (RenderFragment)(b3 =>
                {
                    b3.OpenComponent<CubeLoader>(0);
                    b3.CloseComponent();
                }));
                b2.CloseComponent();
            }));
            // The cast is required because reference capture yields an object; capture receives
            // the typed spinner each time the reference is set.
            builder.AddComponentReferenceCapture(sequence + 5, r => capture((SfSpinner)r));
            builder.CloseComponent();
        }

        /// <summary>
        /// Upgrade button used in the header; takes sequence to sequence + 7, so the two call sites
        /// (186 and 199) are each placed where no neighbour falls inside that range.
        /// </summary>
        private void AddUpgradeButton(RenderTreeBuilder builder, int sequence, string cssClass)
        {
            builder.OpenComponent<SfButton>(sequence);
            builder.AddComponentParameter(sequence + 1, "IconCss", "fa fa-crown");
            builder.AddComponentParameter(sequence + 2, "IconPosition", SfButtons.IconPosition.Right);
            // The click handler ignores the mouse arguments and only calls upgrade().
            builder.AddComponentParameter(sequence + 3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => upgrade()));
            // Prevents the default keypress action on the button element.
            builder.AddEventPreventDefaultAttribute(sequence + 4, "onkeypress", true);
            builder.AddComponentParameter(sequence + 5, "type", "button");
            builder.AddComponentParameter(sequence + 6, "CssClass", cssClass);
            builder.AddComponentParameter(sequence + 7, "ChildContent", (RenderFragment)(b2 => b2.AddContent(0, "Upgrade")));
            builder.CloseComponent();
        }

        /// <summary>
        /// Builds the title row above the main area. Non-subscriber views get the Estimates heading
        /// with a chart button and, on mobile, an optional desktop banner; subscriber views with
        /// subStatus 0 or 1 get a Requests heading instead; any other subStatus for a subscriber
        /// gets no header at all.
        /// </summary>
        private void AddPageHeader(RenderTreeBuilder builder, bool isMobile, bool canUpgrade)
        {
            string headingTag = isMobile ? "h3" : "h2";
            string headingColor = isMobile ? "#ffffff" : "#212529";

            // For non-subscribers the heading is always Estimates; the upgrade button appears only
            // when canUpgrade is true.
            if (!isSub)
            {
                // The banner shows on mobile only when webAdvice is not true, so a false or unset
                // value both show it; it also requires the upgrade conditions, so paying companies
                // never see it.
                if (isMobile && webAdvice != true && canUpgrade)
                {
                    AddDesktopBanner(builder);
                }

                builder.OpenElement(174, "div");
                builder.AddAttribute(175, "class", "row");
                builder.AddAttribute(176, "style", "margin-left:0px !important");
                // Heading level and colour come from the two fixed strings above, so the markup
                // string only ever contains h2 or h3 and one of two colours: white on mobile, dark
                // on desktop.
                builder.AddMarkupContent(177, $"<{headingTag} style=\"color: {headingColor};margin-top: 5px;font-weight: 400;\">Estimates</{headingTag}>");
                builder.OpenComponent<SfButton>(178);
                builder.AddComponentParameter(179, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, showStats));
                builder.AddComponentParameter(180, "Disabled", newDisabled);
                if (!isMobile)
                {
                    builder.AddComponentParameter(181, "title", "Show basic charts for estimates");
                }
                builder.AddComponentParameter(182, "CssClass", "e-info e-flat e-large mr-2 ml-1");
                builder.AddComponentParameter(183, "IsPrimary", true);
                builder.AddComponentParameter(184, "ChildContent", (RenderFragment)(b2 => b2.AddMarkupContent(0, "<i class=\"fas fa-solid fa-chart-pie\"></i>")));
                builder.AddComponentReferenceCapture(185, r => chartButton = (SfButton)r);
                builder.CloseComponent();
                if (canUpgrade)
                {
                    AddUpgradeButton(builder, 186, "e-success ml-2 mb-2");
                }
                builder.CloseElement();
            }
            else if (subStatus == 0 || subStatus == 1)
            {
                // subStatus 0 gives "Requests" and subStatus 1 gives "Estimates & Requests"; this
                // branch has no chart button.
                string title = subStatus == 0 ? "Requests" : "Estimates & Requests";
                builder.OpenElement(195, "div");
                builder.AddAttribute(196, "class", "row");
                builder.AddAttribute(197, "style", "margin-left:0px !important");
                builder.AddMarkupContent(198, $"<{headingTag} style=\"color: {headingColor};font-weight: 400;\">{title}</{headingTag}>");
                if (canUpgrade)
                {
                    AddUpgradeButton(builder, 199, "e-success ml-2 mb-2");
                }
                builder.CloseElement();
            }
        }

        /// <summary>
        /// Green promotional banner for mobile users with two buttons: one calls openDesktop and
        /// the other calls dismiss. Only AddPageHeader calls it, and only under its mobile and
        /// upgrade conditions.
        /// </summary>
        private void AddDesktopBanner(RenderTreeBuilder builder)
        {
            builder.OpenElement(148, "div");
            builder.AddAttribute(149, "style", "background: #4bb054;padding: 3px;margin-top:8px;margin-bottom:8px;border-radius: 10px;margin-right:5px; max-width: 400px; min-width: 280px;  border-style: solid;    border-color: white;    border-width: 2px;");
            builder.OpenElement(150, "div");
            builder.AddAttribute(151, "class", "row mt-1 mb-1 ml-2");
            builder.OpenElement(152, "div");
            builder.AddAttribute(153, "class", "row mt-1 ml-1");
            builder.OpenElement(154, "div");
            builder.AddAttribute(155, "class", "col-7 mt-1 ml-1");
            // The heading text is fixed markup; changing it needs no data binding.
            builder.AddMarkupContent(156, "<h5 style=\"color: white;margin-top: 5px;font-weight:350\" target=\"_blank\">Get the most out of ObnoRa</h5>");

            builder.OpenComponent<SfButton>(157);
            // Both banner buttons wrap their handler in a lambda that discards the mouse
            // arguments.
            builder.AddComponentParameter(158, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { openDesktop(); }));
            builder.AddEventPreventDefaultAttribute(159, "onkeypress", true);
            builder.AddComponentParameter(160, "type", "button");
            builder.AddComponentParameter(161, "CssClass", "e-outline ml-1 mb-2");
            builder.AddComponentParameter(162, "ChildContent", (RenderFragment)(b2 => b2.AddContent(0, "Try on PC")));
            builder.CloseComponent();

            builder.OpenComponent<SfButton>(165);
            builder.AddComponentParameter(166, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { dismiss(); }));
            builder.AddEventPreventDefaultAttribute(167, "onkeypress", true);
            builder.AddComponentParameter(168, "type", "button");
            builder.AddComponentParameter(169, "CssClass", " e-outline ml-1  mb-2");
            builder.AddComponentParameter(170, "ChildContent", (RenderFragment)(b2 => b2.AddMarkupContent(0, "<i class=\"fa-solid fa-xmark fa-sm\"></i>")));
            builder.CloseComponent();
            builder.CloseElement();

            // Decorative laptop icon, absolutely positioned at the centre of its column by the
            // translate and top and left values.
            builder.AddMarkupContent(173, "<div class=\"col-4 mr-2\" style=\"min-width: 100px;\"><i class=\"fas fa-solid fa-laptop fa-lg\" style=\"font-weight: 100;font-size: 3em;    color: white;transform: translate(-50%, -50%);top: 50%;left: 50%;position: absolute;\"></i></div>");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Renders the estimate sub-dialogs, each only while its CanRender flag is set. Each dialog
        /// is captured into its own field and reports back through callbacks, and the order of
        /// these blocks follows their sequence ranges, which must keep increasing.
        /// </summary>
        private void AddChildDialogs(RenderTreeBuilder builder)
        {
            // The details dialog needs four cascading values: renameFields, regionalVocab, the
            // selected estimate under the name "selectedcont", and the company layout info. Each
            // wrapper takes four sequence numbers, so they start at 232, 236, 240 and 244 and the
            // dialog itself at 248.
            if (CanRenderDetails)
            {
                // The nesting order does not matter to the child, since each value is looked up by
                // name, but each level must wrap the next for all four to reach the dialog.
                AddCascadingValue(builder, 232, renameFields, "renameFields", b2 =>
                    AddCascadingValue(b2, 236, regionalVocab, "regionalVocab", b3 =>
                        AddCascadingValue(b3, 240, selectedCont, "selectedcont", b4 =>
                            AddCascadingValue(b4, 244, currentCompanyLayoutInfo, "currentCompanyLayoutInfo", b5 =>
                            {
                                b5.OpenComponent<EstimatesDetails>(248);
                                b5.AddComponentParameter(249, "callClones", new Action<bool, long?>(callClone));
                                b5.AddComponentParameter(250, "callDeletes", new Action<bool, long?>(callDelete));
                                b5.AddComponentParameter(251, "fieldUpdatedCascToList", new Action<bool>(ListRenameFieldsUpdate));
                                b5.AddComponentParameter(252, "dialogClosed", new Action<long, bool>(detailsDialogClosed));
                                b5.AddComponentParameter(253, "dialogDisposed", new Action<bool>(canReopen));
                                b5.AddComponentReferenceCapture(254, r => DetailsDialog = (EstimatesDetails)r);
                                b5.CloseComponent();
                            }))));
            }

            // Delete and clone both receive the current multi-selection under the name
            // "selectedConts". Delete reports back the list of affected estimates, while clone
            // only reports a flag.
            if (CanRenderDelete)
            {
                AddCascadingValue(builder, 255, selectedConts, "selectedConts", b2 =>
                {
                    b2.OpenComponent<EstimatesDelete>(259);
                    b2.AddComponentParameter(260, "dialogClosed", new Action<List<EstimateSimplified>>(deleteDialogClosed));
                    b2.AddComponentReferenceCapture(261, r => DeleteDialog = (EstimatesDelete)r);
                    b2.CloseComponent();
                });
            }

            if (CanRenderClone)
            {
                AddCascadingValue(builder, 262, selectedConts, "selectedConts", b2 =>
                {
                    b2.OpenComponent<EstimatesClone>(266);
                    b2.AddComponentParameter(267, "dialogClosed", new Action<bool>(cloneDialogClosed));
                    b2.AddComponentReferenceCapture(268, r => CloneDialog = (EstimatesClone)r);
                    b2.CloseComponent();
                });
            }

            // The create dialog's close callback carries an id and two flags, which
            // statusDialogClosed receives.
            if (CanRenderCreate)
            {
                AddCascadingValue(builder, 269, renameFields, "renameFields", b2 =>
                    AddCascadingValue(b2, 273, regionalVocab, "regionalVocab", b3 =>
                    {
                        b3.OpenComponent<EstimatesCreate>(277);
                        b3.AddComponentParameter(278, "dialogClosed", new Action<long, bool, bool>(statusDialogClosed));
                        // The create and chart dialogs both report disposal through
                        // canReopenCreate, whereas the details dialog and the design page use
                        // canReopen.
                        b3.AddComponentParameter(279, "dialogDisposed", new Action<bool>(canReopenCreate));
                        b3.AddComponentReferenceCapture(280, r => CreateDialog = (EstimatesCreate)r);
                        b3.CloseComponent();
                    }));
            }

            if (CanRenderCharts)
            {
                AddCascadingValue(builder, 281, renameFields, "renameFields", b2 =>
                    AddCascadingValue(b2, 285, regionalVocab, "regionalVocab", b3 =>
                    {
                        b3.OpenComponent<EstimatesCharts>(289);
                        b3.AddComponentParameter(290, "dialogClosed", new Action<long>(chartsDialogClosed));
                        b3.AddComponentParameter(291, "dialogDisposed", new Action<bool>(canReopenCreate));
                        b3.AddComponentReferenceCapture(292, r => ChartDialog = (EstimatesCharts)r);
                        b3.CloseComponent();
                    }));
            }
        }

        private void AddTopBar(RenderTreeBuilder builder, bool isMobile, bool isWideDesktop)
        {
            // Creating estimates is allowed for non-subscriber views and for subscriber views with
            // subStatus 1. The same test also gates the column, export, print and batch toolbar
            // items in AddGridToolbar.
            bool canCreate = !isSub || subStatus == 1;

            builder.OpenElement(293, "div");
            // Mobile removes the 20px bottom margin; both variants share the width and negative
            // left margin.
            builder.AddAttribute(294, "style", (isMobile ? "margin-bottom: 0px;width: 98vw;margin-left: -9px;" : "margin-bottom: 20px;width: 98vw;margin-left: -9px;") + " ");
            builder.AddAttribute(295, "class", "row");

            builder.OpenElement(296, "div");
            builder.AddAttribute(297, "class", "col-1");
            builder.AddAttribute(298, "style", "min-width:400px");
            // The New button's reference is stored in newButton; the first-estimate prompt's
            // button writes to the same field, so the field holds whichever of the two was
            // captured last.
            if (canCreate)
            {
                builder.OpenComponent<SfButton>(299);
                builder.AddComponentParameter(300, "title", "Create a new estimate");
                builder.AddComponentParameter(301, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, newEntity));
                builder.AddComponentParameter(302, "Disabled", newDisabled);
                builder.AddComponentParameter(303, "Content", "New");
                builder.AddComponentParameter(304, "CssClass", "e-success e-large mr-2");
                builder.AddComponentParameter(305, "IsPrimary", true);
                builder.AddComponentReferenceCapture(306, r => newButton = (SfButton)r);
                builder.CloseComponent();
            }

            // The export drop-down needs the export permission, create rights and a wide desktop;
            // on mobile or narrow windows export is not offered from the top bar.
            if (permissionsMethods.GetEstimatesExportP() && canCreate && isWideDesktop)
            {
                builder.OpenComponent<SfSplit.SfDropDownButton>(307);
                builder.AddComponentParameter(308, "Disabled", newDisabled);
                builder.AddComponentParameter(309, "ID", "ExportOperationsDDD");
                builder.AddComponentParameter(310, "title", "Export estimates list to a file");
                builder.AddComponentParameter(311, "Content", "Export");
                builder.AddComponentParameter(312, "CssClass", "ExportOperationsDDDC mr-2");
                builder.AddComponentParameter(313, "Items", exportItems);
                builder.AddComponentParameter(314, "ChildContent", (RenderFragment)(b2 =>
                {
                    b2.OpenComponent<SfSplit.DropDownButtonEvents>(0);
                    b2.AddComponentParameter(1, "ItemSelected", EventCallback.Factory.Create<SfSplit.MenuEventArgs>(this, exportClick));
                    b2.CloseComponent();
                }));
                builder.AddComponentReferenceCapture(317, r => ExportOperationsDD = (SfSplit.SfDropDownButton)r);
                builder.CloseComponent();
            }

            // The quick-view selector, like the search controls, is shown only when CCg is
            // non-zero.
            if (CCg != 0)
            {
                builder.OpenComponent<SfDropDownList<string, Filter>>(318);
                builder.AddComponentParameter(319, "EnableVirtualization", false);
                builder.AddComponentParameter(320, "Enabled", !newDisabled);
                // Two IDs are used because the stylesheet colours QuickView white for the mobile
                // header and QuickView2 dark for the desktop header.
                builder.AddComponentParameter(321, "ID", isMobile ? "QuickView" : "QuickView2");
                builder.AddComponentParameter(322, "Width", "200px");
                builder.AddComponentParameter(323, "Placeholder", "Quick View");
                builder.AddComponentParameter(324, "DataSource", quickViewData);
                // Value, ValueChanged and ValueExpression together form a two-way binding on
                // QuickViewVal, while the ValueChange event below separately calls quickViewChange
                // to act on the new selection.
                builder.AddComponentParameter(325, "Value", QuickViewVal);
                builder.AddComponentParameter(326, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { QuickViewVal = value; }));
                // The expression points at the bound field so the component can identify the value
                // it edits.
                builder.AddComponentParameter(327, "ValueExpression", (Expression<Func<string>>)(() => QuickViewVal));
                builder.AddComponentParameter(328, "ChildContent", (RenderFragment)(b2 =>
                {
                    b2.OpenComponent<DropDownListEvents<string, Filter>>(0);
                    b2.AddComponentParameter(1, "ValueChange", EventCallback.Factory.Create<SfDropDowns.ChangeEventArgs<string, Filter>>(this, quickViewChange));
                    b2.CloseComponent();
                    b2.OpenComponent<DropDownListFieldSettings>(2);
                    b2.AddComponentParameter(3, "Value", "ID");
                    b2.AddComponentParameter(4, "Text", "Text");
                    b2.CloseComponent();
                }));
                builder.AddComponentReferenceCapture(335, r => QuickViewDD = (SfDropDownList<string, Filter>)r);
                builder.CloseComponent();
            }
            builder.CloseElement();

            // Wide desktops get the full pager in the top bar; other layouts get a search box plus
            // a compact pager.
            if (isWideDesktop)
            {
                builder.OpenElement(336, "div");
                builder.AddAttribute(337, "class", "col text-right " + (menuState ? "pageGapOpen" : "pageGapClosed"));
                builder.AddAttribute(338, "style", "min-width:300px;");
                if (noPages > 1)
                {
                    AddPager(builder, 339, false, "color:black", " of ");
                }
                builder.CloseElement();
            }
            else
            {
                // Narrow and mobile layout: a left-aligned column holding the search row and the
                // compact pager.
                builder.OpenElement(387, "div");
                builder.AddAttribute(388, "class", "col text-left");
                builder.AddAttribute(389, "style", "min-width:300px; margin-right:0px;margin-left: 15px;");
                builder.OpenElement(390, "div");
                builder.AddAttribute(391, "class", "row");
                // Search controls are shown only when CCg is non-zero, as in the desktop toolbar.
                if (CCg != 0)
                {
                    builder.OpenElement(392, "div");
                    builder.AddAttribute(393, "class", "col");
                    builder.AddAttribute(394, "style", "justify-content:right; text-align:right");
                    builder.OpenElement(395, "div");
                    builder.AddAttribute(396, "class", "row");
                    builder.AddAttribute(397, "style", "color:white");
                    builder.OpenElement(398, "div");
                    // Mobile search box: 116px wide, empty placeholder, with the transparent
                    // white-bordered style from the stylesheet; it takes sequences 399 to 410.
                    AddSearchBox(builder, 399, "116px", "", "SearchOperationsDDDCsm");
                    builder.CloseElement();
                    builder.OpenElement(412, "div");
                    builder.AddAttribute(413, "title", "Search using entered text");
                    AddSearchButton(builder, 414, "mb-1 mt-1 e-flat");
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                }
                // The compact pager omits the first and last buttons and uses white text with a
                // slash, giving for example "2 / 5".
                if (noPages > 1)
                {
                    AddPager(builder, 420, true, "color:white", " / ");
                }
                builder.CloseElement();
                builder.CloseElement();
            }

            builder.CloseElement();
        }

        /// <summary>
        /// Renders the search text box bound two-way to searchName and captured into searchBox. It
        /// uses sequence to sequence + 11; a null width skips the Width slot, so the toolbar box
        /// sizes itself to its toolbar item while the mobile box is fixed.
        /// </summary>
        private void AddSearchBox(RenderTreeBuilder builder, int sequence, string width, string placeholder, string cssClass)
        {
            builder.OpenComponent<SfTextBox>(sequence);
            // Sequence + 1 is still reserved when width is null, so the numbers after it stay the
            // same in both cases.
            if (width != null)
            {
                builder.AddComponentParameter(sequence + 1, "Width", width);
            }
            builder.AddComponentParameter(sequence + 2, "Placeholder", placeholder);
            // ValueChange calls searchChanged on a committed change, while Input calls Input on
            // each keystroke; the two handlers run at different moments of typing.
            builder.AddComponentParameter(sequence + 3, "ValueChange", EventCallback.Factory.Create<SfInputs.ChangedEventArgs>(this, searchChanged));
            builder.AddComponentParameter(sequence + 4, "Created", EventCallback.Factory.Create<object>(this, searchBoxCreated));
            builder.AddComponentParameter(sequence + 5, "CssClass", cssClass);
            builder.AddComponentParameter(sequence + 6, "ShowClearButton", true);
            builder.AddComponentParameter(sequence + 7, "Input", EventCallback.Factory.Create<SfInputs.InputEventArgs>(this, Input));
            // searchName is both the displayed value and the target of ValueChanged, so text typed
            // on one layout is kept when the view switches to the other.
            builder.AddComponentParameter(sequence + 8, "Value", searchName);
            builder.AddComponentParameter(sequence + 9, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { searchName = value; }));
            builder.AddComponentParameter(sequence + 10, "ValueExpression", (Expression<Func<string>>)(() => searchName));
            builder.AddComponentReferenceCapture(sequence + 11, r => searchBox = (SfTextBox)r);
            builder.CloseComponent();
        }

        /// <summary>
        /// Search icon button that calls searchEntity; it uses sequence to sequence + 4.
        /// </summary>
        private void AddSearchButton(RenderTreeBuilder builder, int sequence, string cssClass)
        {
            builder.OpenComponent<SfButton>(sequence);
            builder.AddComponentParameter(sequence + 1, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, searchEntity));
            builder.AddComponentParameter(sequence + 2, "CssClass", cssClass);
            builder.AddComponentParameter(sequence + 3, "IsPrimary", true);
            builder.AddComponentParameter(sequence + 4, "ChildContent", (RenderFragment)(b2 => b2.AddMarkupContent(0, "<i class=\"fa fa-search fa-sm\" aria-hidden=\"true\"></i>")));
            builder.CloseComponent();
        }

        /// <summary>
        /// Renders the pager row: optional first and previous buttons, the "current separator
        /// total" text, then next and optional last. It uses sequence to sequence + 45, since the
        /// last button's base is sequence + 40 and AddPagerButton adds up to 5.
        /// </summary>
        private void AddPager(RenderTreeBuilder builder, int sequence, bool compact, string textStyle, string separator)
        {
            // atStart only tests for page 1. For example, currentPage 1 and noPages 3 makes first
            // and previous inactive while next and last stay active.
            bool atStart = currentPage == 1;
            // atEnd uses >= so a currentPage beyond noPages still counts as the end and blocks
            // further forward moves.
            bool atEnd = currentPage >= noPages;

            builder.OpenElement(sequence, "div");
            builder.AddAttribute(sequence + 1, "class", "pager-display mb-2");

            // compact is true only for the mobile pager, which drops the jump-to-first and
            // jump-to-last buttons.
            if (!compact)
            {
                AddPagerButton(builder, sequence + 2, !atStart, "e-round e-flat", "fas fa-chevron-double-left custIconSize", MoveFirst);
            }
            // The previous button's look changes with position: flat when on page 1 and outlined
            // otherwise, unlike next, which stays outlined.
            AddPagerButton(builder, sequence + 10, !atStart, atStart ? "e-round e-flat" : "e-round e-outline", "fas fa-chevron-left custIconSize", MoveBack);

            builder.OpenElement(sequence + 20, "span");
            builder.AddAttribute(sequence + 21, "class", "ml-2 mr-2");
            builder.AddAttribute(sequence + 22, "style", textStyle);
            // Counter text: currentPage, then the separator, then noPages, e.g. "3 of 7" on
            // desktop.
            builder.AddContent(sequence + 23, currentPage);
            builder.AddContent(sequence + 24, separator);
            builder.AddContent(sequence + 25, noPages);
            builder.CloseElement();

            // Next and last become inactive on the final page, e.g. currentPage 7 of 7.
            AddPagerButton(builder, sequence + 30, !atEnd, "e-round e-outline", "fas fa-chevron-right custIconSize", MoveNext);
            if (!compact)
            {
                AddPagerButton(builder, sequence + 40, !atEnd, "e-round e-flat", "fas fa-chevron-double-right custIconSize", MoveLast);
            }

            builder.CloseElement();
        }

        /// <summary>
        /// One pager button. butdis disables every pager button at once. An inactive button gets
        /// neither the primary style nor a click handler, so clicking it does nothing even if it
        /// looks enabled.
        /// </summary>
        private void AddPagerButton(RenderTreeBuilder builder, int sequence, bool active, string cssClass, string iconCss, Action onClick)
        {
            builder.OpenComponent<SfButton>(sequence);
            // Disabled comes only from butdis; active controls whether there is a handler, not
            // whether the button is disabled.
            builder.AddComponentParameter(sequence + 1, "Disabled", butdis);
            // IsPrimary and onclick are added only when active; their sequence slots (+2 and +5)
            // are skipped otherwise, and the other numbers stay the same.
            if (active)
            {
                builder.AddComponentParameter(sequence + 2, "IsPrimary", true);
            }
            builder.AddComponentParameter(sequence + 3, "CssClass", cssClass);
            builder.AddComponentParameter(sequence + 4, "IconCss", iconCss);
            if (active)
            {
                builder.AddComponentParameter(sequence + 5, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
            }
            builder.CloseComponent();
        }

        /// <summary>
        /// Trial-expired notice with white text on mobile and black on desktop. The extend and
        /// subscribe buttons appear only for a loaded company with SubscriptionStatus 0, so other
        /// companies see the text alone.
        /// </summary>
        private void AddTrialExpiredNotice(RenderTreeBuilder builder, bool isMobile)
        {
            string textColor = isMobile ? "white" : "black";
            builder.OpenElement(448, "div");
            builder.AddMarkupContent(449, $"<div style=\"color:{textColor}; font-weight:300; width:400px\" class=\"mb-2 ml-2 mt-2\">Your free trial has expired.</div>");
            builder.AddMarkupContent(450, $"<div style=\"color:{textColor}; font-weight:300; width:400px\" class=\"mb-3 ml-2\">If you need more time, you can extend your trial by clicking below.</div>");
            // Extend Trial calls extendTrial and Subscribe Now calls upgrade; both wrap the call
            // in a lambda that discards the mouse arguments.
            if (company is not null && company.SubscriptionStatus == 0)
            {
                builder.OpenComponent<SfButton>(453);
                builder.AddComponentParameter(454, "IconCss", "fa fa-timer");
                builder.AddComponentParameter(455, "IconPosition", SfButtons.IconPosition.Right);
                builder.AddComponentParameter(456, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => extendTrial()));
                builder.AddEventPreventDefaultAttribute(457, "onkeypress", true);
                builder.AddComponentParameter(458, "type", "button");
                builder.AddComponentParameter(459, "CssClass", "e-info ml-2 mb-2 ");
                builder.AddComponentParameter(460, "ChildContent", (RenderFragment)(b2 => b2.AddContent(0, "Extend Trial")));
                builder.CloseComponent();

                builder.OpenComponent<SfButton>(462);
                builder.AddComponentParameter(463, "IconCss", "fa fa-crown");
                builder.AddComponentParameter(464, "IconPosition", SfButtons.IconPosition.Right);
                builder.AddComponentParameter(465, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => upgrade()));
                builder.AddEventPreventDefaultAttribute(466, "onkeypress", true);
                builder.AddComponentParameter(467, "type", "button");
                builder.AddComponentParameter(468, "CssClass", "e-success ml-2 mb-2 ");
                builder.AddComponentParameter(469, "ChildContent", (RenderFragment)(b2 => b2.AddContent(0, "Subscribe Now")));
                builder.CloseComponent();
            }
            builder.CloseElement();
        }

        /// <summary>
        /// Empty-state prompt shown when QuickViewVal is "0" and CCg is 0, used by both the grid
        /// and the list box. It wraps a Create Estimate button in a guide notification that targets
        /// that button by id, so callers pass different ids (NewEstLim and NewEstLi) to keep the
        /// grid and list versions apart.
        /// </summary>
        private void AddFirstEstimatePrompt(RenderTreeBuilder builder, string headingMarkup, string textMarkup, string buttonId)
        {
            builder.OpenElement(0, "div");
            // The wrapper div carries an OnClick attribute holding newEntity; the inner button
            // also calls newEntity through its own OnClick.
            builder.AddAttribute(1, "OnClick", new Func<Task>(newEntity));
            builder.AddAttribute(2, "class", "mt-4");
            builder.AddAttribute(3, "style", "text-align:center");
            builder.AddMarkupContent(4, "<i class=\"fa-solid fa-chart-line-up mb-2\" style=\"font-size: xxx-large; color: white;\"></i>");
            builder.AddMarkupContent(5, headingMarkup);
            builder.AddMarkupContent(6, textMarkup);
            // The guide is contained by #estlistmain, the id set on the page's outer div, and
            // points at the button through "#" plus buttonId, e.g. "#NewEstLim" for the grid.
            builder.OpenComponent<GuideNotificationStart>(7);
            builder.AddComponentParameter(8, "guideOpened", new Action<string>(scrollOpen));
            builder.AddComponentParameter(9, "conelement", "#estlistmain");
            // The target id must equal the ID given to the inner button below, otherwise the guide
            // has no element to point at.
            builder.AddComponentParameter(10, "targetID", "#" + buttonId);
            builder.AddComponentParameter(11, "id", "1");
            // The guide is stacked one above zindex; for example, zindex 1000 gives the string
            // "1001".
            builder.AddComponentParameter(12, "zind", (zindex + 1d).ToString());
            builder.AddComponentParameter(13, "ChildContent", (RenderFragment)(b2 =>
            {
                b2.OpenComponent<SfButton>(0);
                b2.AddComponentParameter(1, "ID", buttonId);
                b2.AddComponentParameter(2, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, newEntity));
                b2.AddComponentParameter(3, "Disabled", newDisabled);
                b2.AddComponentParameter(4, "Content", "Create Estimate");
                b2.AddComponentParameter(5, "CssClass", "e-success e-large mr-2");
                b2.AddComponentParameter(6, "IsPrimary", true);
                b2.AddComponentReferenceCapture(7, r => newButton = (SfButton)r);
                b2.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(14, r => guideNot = (GuideNotificationStart)r);
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// Builds the desktop grid bound to GridData and captured into mainDataGrid. Built-in
        /// paging, sorting, filtering and grouping are off here, since paging is handled by this
        /// page's own pager and filtering by its filter popup. Grid events route selection, data
        /// binding, load and cell styling to the component's handlers.
        /// </summary>
        private void AddEstimatesGrid(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfGrid<EstimateSimplified>>(474);
            builder.AddComponentParameter(475, "ID", "AppDGEstimate");
            builder.AddComponentParameter(476, "ShowColumnChooser", true);
            builder.AddComponentParameter(477, "AllowExcelExport", true);
            // Printing covers all pages of the grid's data source, which here is the page of
            // estimates currently loaded into GridData.
            builder.AddComponentParameter(478, "PrintMode", SfGrids.PrintMode.AllPages);
            builder.AddComponentParameter(479, "GridLines", SfGrids.GridLine.None);
            builder.AddComponentParameter(480, "AllowResizing", true);
            builder.AddComponentParameter(481, "AllowSorting", false);
            builder.AddComponentParameter(482, "DataSource", GridData);
            builder.AddComponentParameter(483, "Height", "100%");
            builder.AddComponentParameter(484, "AllowSelection", true);
            // The grid's own paging stays off because AddPager moves through pages via currentPage
            // and noPages.
            builder.AddComponentParameter(485, "AllowPaging", false);
            builder.AddComponentParameter(486, "AllowFiltering", false);
            builder.AddComponentParameter(487, "AllowGrouping", false);
            builder.AddComponentParameter(488, "EnableVirtualization", false);
            builder.AddComponentParameter(489, "AllowReordering", true);
            builder.AddComponentParameter(490, "EnableHover", true);
            builder.AddComponentParameter(491, "ChildContent", (RenderFragment)(b2 =>
            {
                b2.OpenComponent<GridTemplates>(492);
                // The empty-record template decides between nothing, a plain "no records" message
                // and the first-estimate prompt.
                b2.AddComponentParameter(493, "EmptyRecordTemplate", (RenderFragment<EmptyRecordTemplateContext>)(emptyContext => b3 =>
                {
                    // Nothing is shown until a quick view is chosen and hasRendered is set, which
                    // avoids showing an empty message before the data view is ready.
                    if (QuickViewVal == null || !hasRendered)
                    {
                        return;
                    }
                    // Any quick view other than "0" gets the plain message; the prompt is reserved
                    // for view "0".
                    if (QuickViewVal != "0")
                    {
                        b3.AddMarkupContent(494, NoRecordsMarkup);
                        return;
                    }
                    // View "0" with CCg 0 shows the prompt; view "0" with a non-zero CCg falls
                    // through to the plain message.
                    if (GridData != null && CCg == 0)
                    {
                        AddFirstEstimatePrompt(b3,
                            "<div id=\"nodata\"><h2 style=\"color:white;text-align: center;font-weight: 400;\">Win more work!</h2></div>",
                            "<div id=\"nodata\" style=\"text-align: center; font-size: medium;\" class=\"mb-3\">Automatically create professional estimates and be the first to send a quote to your client.</div>",
                            "NewEstLim");
                        return;
                    }
                    b3.AddMarkupContent(518, NoRecordsMarkup);
                }));
                b2.CloseComponent();

                // The column chooser filters its column list with a Contains match, so typing
                // "date" lists every column whose name contains that text.
                b2.OpenComponent<GridColumnChooserSettings>(520);
                b2.AddComponentParameter(521, "Operator", Syncfusion.Blazor.Operator.Contains);
                b2.CloseComponent();

                // QueryCellInfo goes to CustomizeReqCell; the status colour classes in the
                // stylesheet are the kind of class such a handler can apply to cells.
                b2.OpenComponent<GridEvents<EstimateSimplified>>(523);
                b2.AddComponentParameter(524, "QueryCellInfo", EventCallback.Factory.Create<QueryCellInfoEventArgs<EstimateSimplified>>(this, CustomizeReqCell));
                b2.AddComponentParameter(525, "OnActionComplete", EventCallback.Factory.Create<ActionEventArgs<EstimateSimplified>>(this, onComplete));
                b2.AddComponentParameter(526, "RowSelecting", EventCallback.Factory.Create<RowSelectingEventArgs<EstimateSimplified>>(this, TriggerOpenB));
                b2.AddComponentParameter(527, "DataBound", EventCallback.Factory.Create<object>(this, DataBoundHandler));
                b2.AddComponentParameter(528, "Created", EventCallback.Factory.Create<object>(this, Created));
                b2.AddComponentParameter(529, "OnLoad", EventCallback.Factory.Create<object>(this, setColumnOrder));
                b2.AddComponentParameter(530, "RowSelected", EventCallback.Factory.Create<RowSelectEventArgs<EstimateSimplified>>(this, RowSel));
                b2.AddComponentParameter(531, "RowDeselected", EventCallback.Factory.Create<RowDeselectEventArgs<EstimateSimplified>>(this, RowDeSel));
                b2.CloseComponent();

                b2.OpenComponent<GridFilterSettings>(533);
                b2.AddComponentParameter(534, "Type", SfGrids.FilterType.Menu);
                b2.CloseComponent();

                // Selection is multiple and checkbox-only. ResetOnRowClick clears the other checks
                // when a row body is clicked, and PersistSelection keeps selections keyed by the
                // OrderID primary-key column.
                b2.OpenComponent<GridSelectionSettings>(536);
                b2.AddComponentParameter(537, "CheckboxOnly", true);
                b2.AddComponentParameter(538, "CheckboxMode", SfGrids.CheckboxSelectionType.ResetOnRowClick);
                b2.AddComponentParameter(539, "Type", SfGrids.SelectionType.Multiple);
                b2.AddComponentParameter(540, "PersistSelection", true);
                b2.CloseComponent();

                // The toolbar is added inside the grid's child content between settings and
                // columns; its sequence range is 542 to 737.
                AddGridToolbar(b2);

                b2.OpenComponent<GridColumns>(738);
                // Columns come from AddGridColumns, whose numbers start at 740 so they follow the
                // toolbar's range.
                b2.AddComponentParameter(739, "ChildContent", (RenderFragment)AddGridColumns);
                b2.CloseComponent();
            }));
            // 1192 sits just above the last column's range (1270 plus 7 would exceed it, but those
            // columns live in their own fragment), so it is the next number in this builder after
            // 739.
            builder.AddComponentReferenceCapture(1192, r => mainDataGrid = (SfGrid<EstimateSimplified>)r);
            builder.CloseComponent();
        }

        /// <summary>
        /// Grid toolbar: a filter menu, then column chooser, Excel export, print and batch items
        /// for users with create rights, with export and print also needing the export permission,
        /// then a search box when CCg is non-zero.
        /// </summary>
        private void AddGridToolbar(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfNav.SfToolbar>(542);
            builder.AddComponentParameter(543, "ChildContent", (RenderFragment)(b2 =>
            {
                b2.OpenComponent<SfNav.ToolbarItems>(544);
                b2.AddComponentParameter(545, "ChildContent", (RenderFragment)(b3 =>
                {
                    // The filter item is a template item that renders the filter drop-down button,
                    // so its click handling comes from that button rather than from the toolbar.
                    b3.OpenComponent<SfNav.ToolbarItem>(546);
                    b3.AddComponentParameter(547, "Type", SfNav.ItemType.Button);
                    b3.AddComponentParameter(548, "TooltipText", "Filter the current grid");
                    b3.AddComponentParameter(549, "Template", (RenderFragment)AddFilterMenu);
                    b3.CloseComponent();

                    // Same create-rights test as the top bar's New button; subscriber views with
                    // subStatus 0 get only the filter and search items.
                    if (!isSub || subStatus == 1)
                    {
                        b3.OpenComponent<SfNav.ToolbarItem>(673);
                        b3.AddComponentParameter(674, "Type", SfNav.ItemType.Button);
                        b3.AddComponentParameter(675, "TooltipText", "Select the columns to view");
                        b3.AddComponentParameter(676, "Id", "C");
                        b3.AddComponentParameter(677, "OnClick", EventCallback.Factory.Create<SfNav.ClickEventArgs>(this, columnSelection));
                        b3.AddComponentParameter(678, "PrefixIcon", "e-Column_chooser fas fa-columns e-fontover");
                        b3.AddComponentParameter(679, "Text", "");
                        b3.AddComponentReferenceCapture(680, r => columnChooser = (SfNav.ToolbarItem)r);
                        b3.CloseComponent();

                        // Export and print share one permission check, and each also has its own
                        // visibility flag (IsExcelVisible, IsPrintVisible) that other code can
                        // switch.
                        if (permissionsMethods.GetEstimatesExportP())
                        {
                            b3.OpenComponent<SfNav.ToolbarItem>(681);
                            // Visible is evaluated on each render, so changing IsExcelVisible
                            // takes effect on the next re-render.
                            b3.AddComponentParameter(682, "Visible", IsExcelVisible);
                            b3.AddComponentParameter(683, "TooltipText", "Export current view to Excel");
                            b3.AddComponentParameter(684, "Type", SfNav.ItemType.Button);
                            b3.AddComponentParameter(685, "Id", "ExcelExport");
                            b3.AddComponentParameter(686, "OnClick", EventCallback.Factory.Create<SfNav.ClickEventArgs>(this, excelEx));
                            b3.AddComponentParameter(687, "PrefixIcon", "e-Excel_Export fas fa-file-export e-fontover");
                            b3.AddComponentParameter(688, "Text", "");
                            b3.AddComponentReferenceCapture(689, r => ExcelExport = (SfNav.ToolbarItem)r);
                            b3.CloseComponent();

                            b3.OpenComponent<SfNav.ToolbarItem>(690);
                            b3.AddComponentParameter(691, "Visible", IsPrintVisible);
                            b3.AddComponentParameter(692, "TooltipText", "Print current view");
                            b3.AddComponentParameter(693, "Type", SfNav.ItemType.Button);
                            b3.AddComponentParameter(694, "Id", "PrintButton");
                            b3.AddComponentParameter(695, "OnClick", EventCallback.Factory.Create<SfNav.ClickEventArgs>(this, printEx));
                            b3.AddComponentParameter(696, "PrefixIcon", "e-printer-01 fas fa-print e-fontover");
                            b3.AddComponentParameter(697, "Text", "");
                            b3.AddComponentReferenceCapture(698, r => PrintExport = (SfNav.ToolbarItem)r);
                            b3.CloseComponent();
                        }

                        // The batch item hosts a drop-down button over batchItems; choosing an
                        // item calls batchClick, and batchCreated runs once the button is created.
                        // The whole item is hidden when IsBatchVisible is false.
                        b3.OpenComponent<SfNav.ToolbarItem>(699);
                        b3.AddComponentParameter(700, "Type", SfNav.ItemType.Button);
                        b3.AddComponentParameter(701, "Visible", IsBatchVisible);
                        b3.AddComponentParameter(702, "Template", (RenderFragment)(b4 =>
                        {
                            b4.OpenComponent<SfSplit.SfDropDownButton>(703);
                            b4.AddComponentParameter(704, "ID", "BatchOperationsDDD");
                            b4.AddComponentParameter(705, "Content", "Batch");
                            b4.AddComponentParameter(706, "CssClass", "BatchOperationsDDDC");
                            b4.AddComponentParameter(707, "Items", batchItems);
                            b4.AddComponentParameter(708, "ChildContent", (RenderFragment)(b5 =>
                            {
                                b5.OpenComponent<SfSplit.DropDownButtonEvents>(709);
                                b5.AddComponentParameter(710, "ItemSelected", EventCallback.Factory.Create<SfSplit.MenuEventArgs>(this, batchClick));
                                b5.AddComponentParameter(711, "Created", EventCallback.Factory.Create<object>(this, batchCreated));
                                b5.CloseComponent();
                            }));
                            b4.AddComponentReferenceCapture(712, r => BatchOperationsDD = (SfSplit.SfDropDownButton)r);
                            b4.CloseComponent();
                        }));
                        b3.AddComponentReferenceCapture(713, r => BatchOperations = (SfNav.ToolbarItem)r);
                        b3.CloseComponent();
                    }

                    // The toolbar search uses a 120-wide input item holding the shared search box
                    // and button; it shares searchName with the mobile search box.
                    if (CCg != 0)
                    {
                        b3.OpenComponent<SfNav.ToolbarItem>(714);
                        b3.AddComponentParameter(715, "Width", "120");
                        b3.AddComponentParameter(716, "Type", SfNav.ItemType.Input);
                        b3.AddComponentParameter(717, "TooltipText", "Search using entered text");
                        b3.AddComponentParameter(718, "Template", (RenderFragment)(b4 =>
                        {
                            // Passing null for width leaves the width to the toolbar item;
                            // sequences 719 to 730 for the box and 731 to 735 for the button.
                            AddSearchBox(b4, 719, null, "Search", "SearchOperationsDDDC");
                            AddSearchButton(b4, 731, "mb-1 e-outline");
                        }));
                        b3.CloseComponent();
                    }
                }));
                b2.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Filter drop-down button whose popup is AddFilterPopup. Its icon class switches to the
        /// gold filter icon while filters are on, and OnDropDownButtonOpen and
        /// OnDropDownButtonClose run as the popup opens and closes.
        /// </summary>
        private void AddFilterMenu(RenderTreeBuilder builder)
        {
            builder.OpenElement(550, "div");
            builder.AddAttribute(551, "id", "menuFEstimates");
            builder.OpenComponent<SfSplit.SfDropDownButton>(552);
            builder.AddComponentParameter(553, "CssClass", "e-caret-hide");
            // arefiltersOn drives both this icon and the Clear button in the popup, so both
            // reflect the same filter state.
            builder.AddComponentParameter(554, "IconCss", arefiltersOn ? "e-Filter_B_on fas fa-filter" : "e-Filter_B fas fa-filter");
            builder.AddComponentParameter(555, "IconPosition", SfSplit.SplitButtonIconPosition.Left);
            // The popup content is a separate fragment, but it still uses sequence numbers 557 to
            // 667, which is why the events child here starts at 668.
            builder.AddComponentParameter(556, "PopupContent", (RenderFragment)AddFilterPopup);
            builder.AddComponentParameter(668, "ChildContent", (RenderFragment)(b2 =>
            {
                b2.OpenComponent<SfSplit.DropDownButtonEvents>(669);
                b2.AddComponentParameter(670, "OnOpen", EventCallback.Factory.Create<SfSplit.BeforeOpenCloseMenuEventArgs>(this, OnDropDownButtonOpen));
                b2.AddComponentParameter(671, "OnClose", EventCallback.Factory.Create<SfSplit.BeforeOpenCloseMenuEventArgs>(this, OnDropDownButtonClose));
                b2.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(672, r => DDfilter = (SfSplit.SfDropDownButton)r);
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// Filter form inside the drop-down popup: page size, region and type multi-selects, an
        /// optional hierarchy selector, an order-date range, and Apply, Clear and Close buttons.
        /// Each control is two-way bound to a component field, and a separate change handler is
        /// also called.
        /// </summary>
        private void AddFilterPopup(RenderTreeBuilder builder)
        {
            // When canRenderDropdowns is false the popup body is empty, so opening the filter
            // button shows nothing.
            if (!canRenderDropdowns)
            {
                return;
            }

            builder.OpenElement(557, "div");
            builder.AddAttribute(558, "id", "dropDownFilterEstimates");

            // Page-size selector bound to rowVal; onRowFilterChange and rowsSelect handle the
            // change and the selection.
            builder.OpenComponent<SfDropDownList<string, Filter>>(559);
            builder.AddComponentParameter(560, "EnableVirtualization", false);
            builder.AddComponentParameter(561, "Placeholder", "Page Size");
            builder.AddComponentParameter(562, "DataSource", rowFilterData);
            builder.AddComponentParameter(563, "Value", rowVal);
            // The ValueChanged lambda only stores the value; applying it is left to the event
            // handlers and the Apply button.
            builder.AddComponentParameter(564, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { rowVal = value; }));
            builder.AddComponentParameter(565, "ValueExpression", (Expression<Func<string>>)(() => rowVal));
            builder.AddComponentParameter(566, "ChildContent", (RenderFragment)(b2 =>
            {
                b2.OpenComponent<DropDownListEvents<string, Filter>>(567);
                b2.AddComponentParameter(568, "ValueChange", EventCallback.Factory.Create<SfDropDowns.ChangeEventArgs<string, Filter>>(this, onRowFilterChange));
                b2.AddComponentParameter(569, "OnValueSelect", EventCallback.Factory.Create<SelectEventArgs<Filter>>(this, rowsSelect));
                b2.CloseComponent();
                b2.OpenComponent<DropDownListFieldSettings>(571);
                b2.AddComponentParameter(572, "Value", "ID");
                b2.AddComponentParameter(573, "Text", "Text");
                b2.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(574, r => rowFilterDD = (SfDropDownList<string, Filter>)r);
            builder.CloseComponent();

            // Region multi-select in checkbox mode, bound to rowRegionVal as an array of nullable
            // ids taken from each region's RegionID; regionsSelect runs when its popup opens.
            builder.OpenComponent<SfMultiSelect<int?[], MiniRegion>>(576);
            builder.AddComponentParameter(577, "Mode", SfDropDowns.VisualMode.CheckBox);
            builder.AddComponentParameter(578, "ChangeOnBlur", "false");
            builder.AddComponentParameter(579, "Placeholder", "Region");
            builder.AddComponentParameter(580, "ShowClearButton", true);
            builder.AddComponentParameter(581, "AllowFiltering", false);
            builder.AddComponentParameter(582, "FloatLabelType", SfInputs.FloatLabelType.Never);
            // Regions come from _regions, and the text shown is each region's Name.
            builder.AddComponentParameter(583, "DataSource", _regions);
            builder.AddComponentParameter(584, "Value", rowRegionVal);
            builder.AddComponentParameter(585, "ValueChanged", EventCallback.Factory.Create<int?[]>(this, value => { rowRegionVal = value; }));
            builder.AddComponentParameter(586, "ValueExpression", (Expression<Func<int?[]>>)(() => rowRegionVal));
            builder.AddComponentParameter(587, "ChildContent", (RenderFragment)(b2 =>
            {
                b2.OpenComponent<MultiSelectEvents<int?[], MiniRegion>>(588);
                b2.AddComponentParameter(589, "ValueChange", EventCallback.Factory.Create<MultiSelectChangeEventArgs<int?[]>>(this, onRowFilterRegionChange));
                b2.AddComponentParameter(590, "Opened", EventCallback.Factory.Create<SfDropDowns.PopupEventArgs>(this, regionsSelect));
                b2.CloseComponent();
                b2.OpenComponent<MultiSelectFieldSettings>(592);
                b2.AddComponentParameter(593, "Value", "RegionID");
                b2.AddComponentParameter(594, "Text", "Name");
                b2.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(595, r => rowFilterRegions = (SfMultiSelect<int?[], MiniRegion>)r);
            builder.CloseComponent();

            builder.OpenComponent<SfMultiSelect<int?[], QType>>(597);
            builder.AddComponentParameter(598, "Mode", SfDropDowns.VisualMode.CheckBox);
            builder.AddComponentParameter(599, "ChangeOnBlur", "false");
            builder.AddComponentParameter(600, "Placeholder", "Type");
            builder.AddComponentParameter(601, "ShowClearButton", true);
            builder.AddComponentParameter(602, "AllowFiltering", false);
            builder.AddComponentParameter(603, "FloatLabelType", SfInputs.FloatLabelType.Never);
            builder.AddComponentParameter(604, "DataSource", _types);
            builder.AddComponentParameter(605, "Value", rowTypeVal);
            builder.AddComponentParameter(606, "ValueChanged", EventCallback.Factory.Create<int?[]>(this, value => { rowTypeVal = value; }));
            builder.AddComponentParameter(607, "ValueExpression", (Expression<Func<int?[]>>)(() => rowTypeVal));
            builder.AddComponentParameter(608, "ChildContent", (RenderFragment)(b2 =>
            {
                b2.OpenComponent<MultiSelectEvents<int?[], QType>>(609);
                b2.AddComponentParameter(610, "ValueChange", EventCallback.Factory.Create<MultiSelectChangeEventArgs<int?[]>>(this, onRowFilterTypeChange));
                b2.AddComponentParameter(611, "Opened", EventCallback.Factory.Create<SfDropDowns.PopupEventArgs>(this, typesSelect));
                b2.CloseComponent();
                b2.OpenComponent<MultiSelectFieldSettings>(613);
                b2.AddComponentParameter(614, "Value", "ID");
                b2.AddComponentParameter(615, "Text", "Text");
                b2.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(616, r => rowFilterTypes = (SfMultiSelect<int?[], QType>)r);
            builder.CloseComponent();

            // The hierarchy selector appears only when both _isEnterprise and _isHierarchy are
            // set; in that case it shows a "No Records Returned" template when _hierarchyDefs is
            // empty.
            if (_isEnterprise && _isHierarchy)
            {
                builder.OpenComponent<SfDropDownList<int?, HierarchyDefinitions>>(617);
                builder.AddComponentParameter(618, "EnableVirtualization", false);
                builder.AddComponentParameter(619, "ShowClearButton", true);
                builder.AddComponentParameter(620, "Placeholder", "Hierarchy");
                // The value is the nullable HierarchyDefinitionID, so clearing the selector sets
                // HierarchyVal back to null.
                builder.AddComponentParameter(621, "DataSource", _hierarchyDefs);
                builder.AddComponentParameter(622, "Value", HierarchyVal);
                builder.AddComponentParameter(623, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => { HierarchyVal = value; }));
                builder.AddComponentParameter(624, "ValueExpression", (Expression<Func<int?>>)(() => HierarchyVal));
                builder.AddComponentParameter(625, "ChildContent", (RenderFragment)(b2 =>
                {
                    b2.OpenComponent<DropDownListTemplates<HierarchyDefinitions>>(626);
                    b2.AddComponentParameter(627, "NoRecordsTemplate", (RenderFragment)(b3 => b3.AddMarkupContent(628, "<span class='norecord'>No Records Returned</span>")));
                    b2.CloseComponent();
                    b2.OpenComponent<DropDownListEvents<int?, HierarchyDefinitions>>(630);
                    b2.AddComponentParameter(631, "ValueChange", EventCallback.Factory.Create<SfDropDowns.ChangeEventArgs<int?, HierarchyDefinitions>>(this, onRowFilterHierarchyChange));
                    b2.AddComponentParameter(632, "OnValueSelect", EventCallback.Factory.Create<SelectEventArgs<HierarchyDefinitions>>(this, rowsSelectH));
                    b2.CloseComponent();
                    b2.OpenComponent<DropDownListFieldSettings>(634);
                    b2.AddComponentParameter(635, "Value", "HierarchyDefinitionID");
                    b2.AddComponentParameter(636, "Text", "Name");
                    b2.CloseComponent();
                }));
                builder.AddComponentReferenceCapture(637, r => hierarchyFilterDD = (SfDropDownList<int?, HierarchyDefinitions>)r);
                builder.CloseComponent();
            }

            // Order-date range bound to StartValue and EndValue separately, with StrictMode on;
            // onChange handles value changes and DatePickerSel handles a completed range
            // selection.
            builder.OpenComponent<SfCal.SfDateRangePicker<DateTime?>>(638);
            builder.AddComponentParameter(639, "Placeholder", "Order Date");
            builder.AddComponentParameter(640, "FloatLabelType", SfInputs.FloatLabelType.Always);
            builder.AddComponentParameter(641, "ShowClearButton", true);
            // StrictMode keeps only valid dates typed into the input.
            builder.AddComponentParameter(642, "StrictMode", true);
            builder.AddComponentParameter(643, "StartDate", StartValue);
            builder.AddComponentParameter(644, "StartDateChanged", EventCallback.Factory.Create<DateTime?>(this, value => { StartValue = value; }));
            builder.AddComponentParameter(645, "StartDateExpression", (Expression<Func<DateTime?>>)(() => StartValue));
            builder.AddComponentParameter(646, "EndDate", EndValue);
            builder.AddComponentParameter(647, "EndDateChanged", EventCallback.Factory.Create<DateTime?>(this, value => { EndValue = value; }));
            builder.AddComponentParameter(648, "EndDateExpression", (Expression<Func<DateTime?>>)(() => EndValue));
            builder.AddComponentParameter(649, "ChildContent", (RenderFragment)(b2 =>
            {
                b2.OpenComponent<SfCal.DateRangePickerEvents<DateTime?>>(650);
                b2.AddComponentParameter(651, "ValueChange", EventCallback.Factory.Create<SfCal.RangePickerEventArgs<DateTime?>>(this, onChange));
                b2.AddComponentParameter(652, "RangeSelected", EventCallback.Factory.Create<SfCal.RangePickerEventArgs<DateTime?>>(this, DatePickerSel));
                b2.CloseComponent();
            }));
            builder.CloseComponent();

            // Action row: Apply calls applyFilters, Close calls closeFilters, and Clear appears
            // between them only while filters are on.
            builder.OpenElement(654, "div");
            builder.AddAttribute(655, "class", "row mt-2 ml-1");
            builder.OpenComponent<SfButton>(656);
            builder.AddComponentParameter(657, "Content", "Apply");
            builder.AddComponentParameter(658, "CssClass", "e-success");
            builder.AddComponentParameter(659, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, applyFilters));
            builder.CloseComponent();
            // Clear is absent until a filter is active, so clearFilters can only be reached while
            // arefiltersOn is true.
            if (arefiltersOn)
            {
                builder.OpenComponent<SfButton>(660);
                builder.AddComponentParameter(661, "Content", "Clear");
                builder.AddComponentParameter(662, "CssClass", "e-warning e-outline ml-2");
                builder.AddComponentParameter(663, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, clearFilters));
                builder.CloseComponent();
            }
            builder.OpenComponent<SfButton>(664);
            builder.AddComponentParameter(665, "Content", "Close");
            builder.AddComponentParameter(666, "CssClass", "e-flat ml-2");
            builder.AddComponentParameter(667, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, closeFilters));
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Adds one plain grid column. It uses sequence to sequence + 8, so callers space columns
        /// ten apart. AutoFit and DisplayAsCheckBox are emitted only when requested, and their
        /// slots stay reserved when skipped.
        /// </summary>
        private static void AddColumn(RenderTreeBuilder builder, int sequence, string field, SfGrids.ColumnType type, string uid, bool visible, string headerText, string width, bool autoFit = false, bool displayAsCheckBox = false)
        {
            builder.OpenComponent<GridColumn>(sequence);
            builder.AddComponentParameter(sequence + 1, "Field", field);
            builder.AddComponentParameter(sequence + 2, "Type", type);
            // Skipping these optional parameters leaves the grid's defaults in place rather than
            // passing false.
            if (autoFit)
            {
                builder.AddComponentParameter(sequence + 3, "AutoFit", true);
            }
            if (displayAsCheckBox)
            {
                builder.AddComponentParameter(sequence + 4, "DisplayAsCheckBox", true);
            }
            // Uid is the stable identifier of the column, separate from its displayed header text.
            builder.AddComponentParameter(sequence + 5, "Uid", uid);
            builder.AddComponentParameter(sequence + 6, "Visible", visible);
            builder.AddComponentParameter(sequence + 7, "HeaderText", headerText);
            builder.AddComponentParameter(sequence + 8, "Width", width);
            builder.CloseComponent();
        }

        /// <summary>
        /// Adds a right-aligned numeric money column 95 wide, with auto-fit and C2 format. Its
        /// template renders format's text inside a nested div, or an empty outer div when format
        /// returns null. Uses sequence to sequence + 10, which is why the callers leave gaps of 20
        /// around it.
        /// </summary>
        private static void AddMoneyColumn(RenderTreeBuilder builder, int sequence, string field, string headerText, string uid, bool visible, Func<EstimateSimplified, string> format)
        {
            builder.OpenComponent<GridColumn>(sequence);
            builder.AddComponentParameter(sequence + 1, "Field", field);
            builder.AddComponentParameter(sequence + 2, "HeaderText", headerText);
            builder.AddComponentParameter(sequence + 3, "AutoFit", true);
            builder.AddComponentParameter(sequence + 4, "TextAlign", SfGrids.TextAlign.Right);
            builder.AddComponentParameter(sequence + 5, "Type", SfGrids.ColumnType.Number);
            builder.AddComponentParameter(sequence + 6, "Uid", uid);
            // The template below replaces the cell content, so the displayed text comes from the
            // format delegate; C2 is the format value given to the grid column.
            builder.AddComponentParameter(sequence + 7, "Format", "C2");
            builder.AddComponentParameter(sequence + 8, "Visible", visible);
            builder.AddComponentParameter(sequence + 9, "Width", "95");
            // The template receives the row as an object and casts it to EstimateSimplified before
            // calling the formatter.
            builder.AddComponentParameter(sequence + 10, "Template", (RenderFragment<object>)(context => b2 =>
            {
                // For example, in the en-US culture a Gross of 1234.5 formats as "$1,234.50",
                // while a null Gross gives null and leaves the cell blank.
                string text = format(context as EstimateSimplified);
                b2.OpenElement(0, "div");
                // The inner div is added only when there is text, so rows without a value contain
                // just the empty outer div.
                if (text != null)
                {
                    b2.OpenElement(1, "div");
                    b2.AddContent(2, text);
                    b2.CloseElement();
                }
                b2.CloseElement();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Adds a string column whose cell shows text picked from the row by selectText, rather
        /// than the raw field value. It uses sequence to sequence + 7.
        /// </summary>
        private static void AddDropDownColumn(RenderTreeBuilder builder, int sequence, string field, string uid, bool visible, string headerText, Func<EstimateSimplified, string> selectText)
        {
            builder.OpenComponent<GridColumn>(sequence);
            builder.AddComponentParameter(sequence + 1, "Field", field);
            builder.AddComponentParameter(sequence + 2, "Type", SfGrids.ColumnType.String);
            builder.AddComponentParameter(sequence + 3, "Uid", uid);
            builder.AddComponentParameter(sequence + 4, "Visible", visible);
            builder.AddComponentParameter(sequence + 5, "HeaderText", headerText);
            builder.AddComponentParameter(sequence + 6, "Width", "95");
            builder.AddComponentParameter(sequence + 7, "Template", (RenderFragment<object>)(context => b2 =>
            {
                b2.OpenElement(0, "div");
                // A null selection is shown as an empty string so the cell still renders its div.
                b2.AddContent(1, selectText(context as EstimateSimplified) ?? "");
                b2.CloseElement();
            }));
            builder.CloseComponent();
        }

        private static string FormatMoney<T>(T? amount) where T : struct, IFormattable
        {
            return amount.HasValue ? amount.Value.ToString("C2", CultureInfo.CurrentCulture) : null;
        }

        /// <summary>
        /// Defines every grid column in display order: a hidden primary key, a checkbox, a View
        /// button, request columns for subscribers, then the data columns. Visibility and header
        /// text of each data column come from GetRenamedFieldVis and GetRenamedField, keyed by a
        /// field name and looked up against renameFields and regionalVocab. Price columns need the
        /// price-view permission, and the drop-down columns are left out on mobile.
        /// </summary>
        private void AddGridColumns(RenderTreeBuilder builder)
        {
            // OrderID is the hidden primary key; row selection and the View buttons identify
            // estimates by this value.
            builder.OpenComponent<GridColumn>(740);
            builder.AddComponentParameter(741, "Field", "OrderID");
            builder.AddComponentParameter(742, "IsPrimaryKey", true);
            builder.AddComponentParameter(743, "AutoFit", true);
            builder.AddComponentParameter(744, "HeaderText", "ID");
            builder.AddComponentParameter(745, "Visible", false);
            builder.AddComponentParameter(746, "Width", "95");
            builder.CloseComponent();

            // Fixed 50-wide checkbox column that cannot be resized; with CheckboxOnly selection,
            // this is the only way to select rows.
            builder.OpenComponent<GridColumn>(748);
            builder.AddComponentParameter(749, "Type", SfGrids.ColumnType.CheckBox);
            builder.AddComponentParameter(750, "TextAlign", SfGrids.TextAlign.Center);
            builder.AddComponentParameter(751, "AutoFit", false);
            builder.AddComponentParameter(752, "AllowResizing", false);
            builder.AddComponentParameter(753, "MinWidth", "50");
            builder.AddComponentParameter(754, "Width", "50");
            builder.CloseComponent();

            // Edit column with a link-style View button per row, disabled while isDisQB is set.
            builder.OpenComponent<GridColumn>(756);
            builder.AddComponentParameter(757, "Type", SfGrids.ColumnType.String);
            builder.AddComponentParameter(758, "HeaderText", "Edit");
            builder.AddComponentParameter(759, "AutoFit", true);
            builder.AddComponentParameter(760, "Width", "110");
            builder.AddComponentParameter(761, "MinWidth", "110");
            builder.AddComponentParameter(762, "Template", (RenderFragment<object>)(context => b2 =>
            {
                b2.OpenComponent<SfButton>(763);
                b2.AddComponentParameter(764, "Content", "View");
                b2.AddComponentParameter(765, "Disabled", isDisQB);
                b2.AddComponentParameter(766, "CssClass", "e-link");
                // Opening an estimate is split across two events: mousedown calls Down, and
                // mouseup calls EditClicked with the row's OrderID and two false flags.
                b2.AddComponentParameter(767, "onmousedown", EventCallback.Factory.Create<MouseEventArgs>(this, Down));
                // The row context is cast to EstimateSimplified to read OrderID for the estimate
                // being opened.
                b2.AddComponentParameter(768, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(this, () => EditClicked((context as EstimateSimplified).OrderID, false, false)));
                b2.CloseComponent();
            }));
            builder.CloseComponent();

            // Subscriber views with subStatus 0 or 1 get a Request Status column; only subStatus 1
            // also gets the Is Request checkbox column below.
            if (isSub && (subStatus == 0 || subStatus == 1))
            {
                builder.OpenComponent<GridColumn>(769);
                builder.AddComponentParameter(770, "Field", "Requeststatus");
                builder.AddComponentParameter(771, "Type", SfGrids.ColumnType.String);
                builder.AddComponentParameter(772, "AutoFit", true);
                builder.AddComponentParameter(773, "DisplayAsCheckBox", false);
                builder.AddComponentParameter(774, "HeaderText", "Request Status");
                builder.AddComponentParameter(775, "MinWidth", "50");
                builder.AddComponentParameter(776, "Width", "100");
                builder.CloseComponent();
            }

            // Is Request is a boolean shown as a checkbox, for views that mix estimates and
            // requests.
            if (isSub && subStatus == 1)
            {
                builder.OpenComponent<GridColumn>(777);
                builder.AddComponentParameter(778, "Field", "isRequest");
                builder.AddComponentParameter(779, "Type", SfGrids.ColumnType.Boolean);
                builder.AddComponentParameter(780, "AutoFit", true);
                builder.AddComponentParameter(781, "DisplayAsCheckBox", true);
                builder.AddComponentParameter(782, "HeaderText", "Is Request");
                builder.AddComponentParameter(783, "MinWidth", "50");
                builder.AddComponentParameter(784, "Width", "50");
                builder.CloseComponent();
            }

            // Each data column passes its own visibility flag into GetRenamedFieldVis together
            // with the field key, and a default header into GetRenamedField with the same key, so
            // a rename keyed on that field changes both.
            AddColumn(builder, 790, "UserDefinedID", SfGrids.ColumnType.String, "ReferenceColumn",
                GetRenamedFieldVis(ReferenceColumn, null, renameFields, "UserDefinedID"),
                GetRenamedField("Estimate ID", null, regionalVocab, renameFields, "UserDefinedID"), "400", autoFit: true);
            AddColumn(builder, 800, "orderStatus", SfGrids.ColumnType.String, "StatusColumn",
                GetRenamedFieldVis(StatusColumn, null, renameFields, "orderStatus"),
                GetRenamedField("Status", null, regionalVocab, renameFields, "orderStatus"), "300");
            AddColumn(builder, 810, "OrderDate", SfGrids.ColumnType.DateTime, "DateColumn",
                GetRenamedFieldVis(DateColumn, null, renameFields, "OrderDate"),
                GetRenamedField("Order Date", null, regionalVocab, renameFields, "OrderDate"), "95");

            // Customer column with a template: the name is shown as a blue anchor element with no
            // href, and a null name leaves an empty div.
            builder.OpenComponent<GridColumn>(820);
            builder.AddComponentParameter(821, "HeaderText", GetRenamedField("Estimate For", null, regionalVocab, renameFields, "CustomerName"));
            builder.AddComponentParameter(822, "Type", SfGrids.ColumnType.String);
            builder.AddComponentParameter(823, "Uid", "BilledToColumn");
            builder.AddComponentParameter(824, "Visible", GetRenamedFieldVis(BilledToColumn, null, renameFields, "CustomerName"));
            builder.AddComponentParameter(825, "Width", "300");
            builder.AddComponentParameter(826, "Template", (RenderFragment<object>)(context => b2 =>
            {
                EstimateSimplified estimate = context as EstimateSimplified;
                b2.OpenElement(0, "div");
                // The cast result is not null-checked, so the template relies on each row being an
                // EstimateSimplified.
                if (estimate.CustomerName != null)
                {
                    b2.OpenElement(1, "a");
                    b2.AddAttribute(2, "style", "color: #37b8eb;");
                    b2.AddContent(3, estimate.CustomerName);
                    b2.CloseElement();
                }
                b2.CloseElement();
            }));
            builder.CloseComponent();

            // The three price columns (Total, Total Invoiced, Total Profit) each repeat the
            // price-view permission check, so users without it see none of them.
            if (permissionsMethods.GetEstimatePriceV())
            {
                // The value is rounded to two places before formatting; for example, 99.999 rounds
                // to 100.00 and displays as a currency amount of 100.00 in the current culture.
                AddMoneyColumn(builder, 830, "Gross", "Total", "GrossColumn",
                    GetRenamedFieldVis(GrossColumn, null, renameFields, "Gross"),
                    estimate => estimate.Gross.HasValue ? Math.Round(estimate.Gross.Value, 2).ToString("C2", CultureInfo.CurrentCulture) : null);
            }

            AddColumn(builder, 850, "FullDeliveryAddress", SfGrids.ColumnType.String, "DeliveryAddressColumn",
                GetRenamedFieldVis(DeliveryAddressColumn, null, renameFields, "FullDeliveryAddress"),
                GetRenamedField("Address", null, regionalVocab, renameFields, "FullDeliveryAddress"), "400");
            AddColumn(builder, 860, "ReadyForPosting", SfGrids.ColumnType.Boolean, "ReadyToPostColumn",
                GetRenamedFieldVis(ReadyToPostColumn, null, renameFields, "ReadyForPosting"),
                GetRenamedField("Ready to Post", null, regionalVocab, renameFields, "ReadyForPosting"), "50", autoFit: true, displayAsCheckBox: true);
            AddColumn(builder, 870, "PostedToERP", SfGrids.ColumnType.Boolean, "PostedColumn",
                GetRenamedFieldVis(PostedColumn, null, renameFields, "PostedToERP"),
                GetRenamedField("Is Posted", null, regionalVocab, renameFields, "PostedToERP"), "50", autoFit: true, displayAsCheckBox: true);
            AddColumn(builder, 880, "ERPOrderNumber", SfGrids.ColumnType.String, "ERPOrderNoColumn",
                GetRenamedFieldVis(ERPOrderNoColumn, null, renameFields, "ERPOrderNumber"),
                GetRenamedField("ERP Ref", null, regionalVocab, renameFields, "ERPOrderNumber"), "95", autoFit: true);

            if (permissionsMethods.GetEstimatePriceV())
            {
                AddMoneyColumn(builder, 890, "TotalInvoiced", "Total Invoiced", "TotalInvoicedColumn",
                    GetRenamedFieldVis(TotalInvoicedColumn, null, renameFields, "TotalInvoiced"),
                    estimate => estimate.TotalInvoiced.HasValue ? Math.Round(estimate.TotalInvoiced.Value, 2).ToString("C2", CultureInfo.CurrentCulture) : null);
            }

            if (permissionsMethods.GetEstimatePriceV())
            {
                AddMoneyColumn(builder, 910, "Profit", "Total Profit", "ProfitColumn",
                    GetRenamedFieldVis(ProfitColumn, null, renameFields, "Profit"),
                    estimate => estimate.Profit.HasValue ? Math.Round(estimate.Profit.Value, 2).ToString("C2", CultureInfo.CurrentCulture) : null);
            }

            AddColumn(builder, 930, "CustomerDocNo", SfGrids.ColumnType.String, "CustomerDocNoColumn",
                GetRenamedFieldVis(CustomerDocNoColumn, null, renameFields, "CustomerDocNo"),
                GetRenamedField("Customer Doc No", null, regionalVocab, renameFields, "CustomerDocNo"), "95", autoFit: true);
            AddColumn(builder, 940, "OrderTakenBy", SfGrids.ColumnType.String, "TakenByColumn",
                GetRenamedFieldVis(TakenByColumn, null, renameFields, "OrderTakenBy"),
                GetRenamedField("Estimate taken by", null, regionalVocab, renameFields, "OrderTakenBy"), "400");
            AddColumn(builder, 950, "RequestedDate", SfGrids.ColumnType.DateTime, "RequestedDateColumn",
                GetRenamedFieldVis(RequestedDateColumn, null, renameFields, "RequestedDate"),
                GetRenamedField("Requested Date", null, regionalVocab, renameFields, "RequestedDate"), "95", autoFit: true);
            AddColumn(builder, 960, "DeliveryDate", SfGrids.ColumnType.DateTime, "DeliveryDateColumn",
                GetRenamedFieldVis(DeliveryDateColumn, null, renameFields, "DeliveryDate"),
                GetRenamedField("Delivery Date", null, regionalVocab, renameFields, "DeliveryDate"), "95", autoFit: true);
            AddColumn(builder, 970, "InvoiceDate", SfGrids.ColumnType.DateTime, "InvoiceDateColumn",
                GetRenamedFieldVis(InvoiceDateColumn, null, renameFields, "InvoiceDate"),
                GetRenamedField("Last Invoice Date", null, regionalVocab, renameFields, "InvoiceDate"), "95", autoFit: true);
            // The displayed field is OrderTypeName, while the rename and visibility lookups use
            // the key OrderTypeID.
            AddColumn(builder, 980, "OrderTypeName", SfGrids.ColumnType.String, "TypeColumn",
                GetRenamedFieldVis(TypeColumn, null, renameFields, "OrderTypeID"),
                GetRenamedField("Estimate Type", null, regionalVocab, renameFields, "OrderTypeID"), "200", autoFit: true);
            AddColumn(builder, 990, "BillingCity", SfGrids.ColumnType.String, "CityColumn",
                GetRenamedFieldVis(CityColumn, null, renameFields, "BillingCity"),
                GetRenamedField("Billing City", null, regionalVocab, renameFields, "BillingCity"), "200");
            AddColumn(builder, 1000, "BillingState", SfGrids.ColumnType.String, "StateColumn",
                GetRenamedFieldVis(StateColumn, null, renameFields, "BillingState"),
                GetRenamedField("Billing State", null, regionalVocab, renameFields, "BillingState"), "200");
            AddColumn(builder, 1010, "BillingZipCode", SfGrids.ColumnType.String, "PostCodeColumn",
                GetRenamedFieldVis(PostCodeColumn, null, renameFields, "BillingZipCode"),
                GetRenamedField("PostCode", null, regionalVocab, renameFields, "BillingZipCode"), "200");
            AddColumn(builder, 1020, "LastUpdatedBy", SfGrids.ColumnType.String, "LastupdatedByColumn",
                GetRenamedFieldVis(LastupdatedByColumn, null, renameFields, "UpdatedDate"),
                GetRenamedField("Last Updated By", null, regionalVocab, renameFields, "UpdatedDate"), "95");
            AddColumn(builder, 1030, "UpdatedDate", SfGrids.ColumnType.DateTime, "UpdatedDateColumn",
                GetRenamedFieldVis(UpdatedDateColumn, null, renameFields, "UpdatedDate"),
                GetRenamedField("Last Updated", null, regionalVocab, renameFields, "UpdatedDate"), "95", autoFit: true);
            AddColumn(builder, 1040, "CreatedBy", SfGrids.ColumnType.String, "CreatedByColumn",
                GetRenamedFieldVis(CreatedByColumn, null, renameFields, "CreatedBy"),
                GetRenamedField("Created By", null, regionalVocab, renameFields, "CreatedBy"), "95");

            // Spare text, date, time, number and boolean columns follow one pattern, each with a
            // Uid ending in Column and a default header such as "Spare 1" that a rename can
            // replace.
            AddColumn(builder, 1050, "Spare1", SfGrids.ColumnType.String, "Spare1Column",
                GetRenamedFieldVis(Spare1Column, null, renameFields, "Spare1"),
                GetRenamedField("Spare 1", null, regionalVocab, renameFields, "Spare1"), "95");
            AddColumn(builder, 1060, "Spare2", SfGrids.ColumnType.String, "Spare2Column",
                GetRenamedFieldVis(Spare2Column, null, renameFields, "Spare2"),
                GetRenamedField("Spare 2", null, regionalVocab, renameFields, "Spare2"), "95");
            AddColumn(builder, 1070, "Spare3", SfGrids.ColumnType.String, "Spare3Column",
                GetRenamedFieldVis(Spare3Column, null, renameFields, "Spare3"),
                GetRenamedField("Spare 3", null, regionalVocab, renameFields, "Spare3"), "95");
            AddColumn(builder, 1080, "Spare4", SfGrids.ColumnType.String, "Spare4Column",
                GetRenamedFieldVis(Spare4Column, null, renameFields, "Spare4"),
                GetRenamedField("Spare 4", null, regionalVocab, renameFields, "Spare4"), "95");
            AddColumn(builder, 1090, "Spare5", SfGrids.ColumnType.String, "Spare5Column",
                GetRenamedFieldVis(Spare5Column, null, renameFields, "Spare5"),
                GetRenamedField("Spare 5", null, regionalVocab, renameFields, "Spare5"), "95");

            // SpareDatetime columns use the Date column type, while SpareTime columns below use
            // DateTime.
            AddColumn(builder, 1100, "SpareDate1", SfGrids.ColumnType.Date, "SpareDate1Column",
                GetRenamedFieldVis(SpareDate1Column, null, renameFields, "SpareDate1"),
                GetRenamedField("Spare Date1", null, regionalVocab, renameFields, "SpareDate1"), "95");
            AddColumn(builder, 1110, "SpareDate2", SfGrids.ColumnType.Date, "SpareDate2Column",
                GetRenamedFieldVis(SpareDate2Column, null, renameFields, "SpareDate2"),
                GetRenamedField("Spare Date2", null, regionalVocab, renameFields, "SpareDate2"), "95");
            AddColumn(builder, 1120, "SpareDatetime1", SfGrids.ColumnType.Date, "SpareDateTime1Column",
                GetRenamedFieldVis(SpareDateTime1Column, null, renameFields, "SpareDatetime1"),
                GetRenamedField("Spare Datetime1", null, regionalVocab, renameFields, "SpareDatetime1"), "95");
            AddColumn(builder, 1130, "SpareDatetime2", SfGrids.ColumnType.Date, "SpareDateTime2Column",
                GetRenamedFieldVis(SpareDateTime2Column, null, renameFields, "SpareDatetime2"),
                GetRenamedField("Spare Datetime2", null, regionalVocab, renameFields, "SpareDatetime2"), "95");
            AddColumn(builder, 1140, "SpareTime1", SfGrids.ColumnType.DateTime, "SpareTime1Column",
                GetRenamedFieldVis(SpareTime1Column, null, renameFields, "SpareTime1"),
                GetRenamedField("Spare Time1", null, regionalVocab, renameFields, "SpareTime1"), "95");
            AddColumn(builder, 1150, "SpareTime2", SfGrids.ColumnType.DateTime, "SpareTime2Column",
                GetRenamedFieldVis(SpareTime2Column, null, renameFields, "SpareTime2"),
                GetRenamedField("Spare Time2", null, regionalVocab, renameFields, "SpareTime2"), "95");

            AddColumn(builder, 1160, "SpareNum1", SfGrids.ColumnType.Number, "SpareNum1Column",
                GetRenamedFieldVis(SpareNum1Column, null, renameFields, "SpareNum1"),
                GetRenamedField("Spare Num1", null, regionalVocab, renameFields, "SpareNum1"), "95");
            AddColumn(builder, 1170, "SpareNum2", SfGrids.ColumnType.Number, "SpareNum2Column",
                GetRenamedFieldVis(SpareNum2Column, null, renameFields, "SpareNum2"),
                GetRenamedField("Spare Num2", null, regionalVocab, renameFields, "SpareNum2"), "95");
            AddColumn(builder, 1180, "SpareNum3", SfGrids.ColumnType.Number, "SpareNum3Column",
                GetRenamedFieldVis(SpareNum3Column, null, renameFields, "SpareNum3"),
                GetRenamedField("Spare Num3", null, regionalVocab, renameFields, "SpareNum3"), "95");
            AddColumn(builder, 1190, "SpareNum4", SfGrids.ColumnType.Number, "SpareNum4Column",
                GetRenamedFieldVis(SpareNum4Column, null, renameFields, "SpareNum4"),
                GetRenamedField("Spare Num4", null, regionalVocab, renameFields, "SpareNum4"), "95");

            AddColumn(builder, 1200, "SpareBool1", SfGrids.ColumnType.Boolean, "SpareBool1Column",
                GetRenamedFieldVis(SpareBool1Column, null, renameFields, "SpareBool1"),
                GetRenamedField("Spare Bool1", null, regionalVocab, renameFields, "SpareBool1"), "95");
            AddColumn(builder, 1210, "SpareBool2", SfGrids.ColumnType.Boolean, "SpareBool2Column",
                GetRenamedFieldVis(SpareBool2Column, null, renameFields, "SpareBool2"),
                GetRenamedField("Spare Bool2", null, regionalVocab, renameFields, "SpareBool2"), "95");
            AddColumn(builder, 1220, "SpareBool3", SfGrids.ColumnType.Boolean, "SpareBool3Column",
                GetRenamedFieldVis(SpareBool3Column, null, renameFields, "SpareBool3"),
                GetRenamedField("Spare Bool3", null, regionalVocab, renameFields, "SpareBool3"), "95");
            AddColumn(builder, 1230, "SpareBool4", SfGrids.ColumnType.Boolean, "SpareBool4Column",
                GetRenamedFieldVis(SpareBool4Column, null, renameFields, "SpareBool4"),
                GetRenamedField("Spare Bool4", null, regionalVocab, renameFields, "SpareBool4"), "95");

            // The four drop-down columns are added only on non-mobile operating systems; on
            // Android or iOS they are absent from the column set altogether.
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                // These columns bind to SpareDropDown1 to SpareDropDown4 but display the matching
                // property ending in v.
                AddDropDownColumn(builder, 1240, "SpareDropDown1", "SpareSelection1Column",
                    GetRenamedFieldVis(SpareSelection1Column, null, renameFields, "SpareDropDown1"),
                    GetRenamedField("Spare DropDown1", null, regionalVocab, renameFields, "SpareDropDown1"),
                    estimate => estimate.SpareDropDown1v);
                AddDropDownColumn(builder, 1250, "SpareDropDown2", "SpareSelection2Column",
                    GetRenamedFieldVis(SpareSelection2Column, null, renameFields, "SpareDropDown2"),
                    GetRenamedField("Spare DropDown2", null, regionalVocab, renameFields, "SpareDropDown2"),
                    estimate => estimate.SpareDropDown2v);
                AddDropDownColumn(builder, 1260, "SpareDropDown3", "SpareSelection3Column",
                    GetRenamedFieldVis(SpareSelection3Column, null, renameFields, "SpareDropDown3"),
                    GetRenamedField("Spare DropDown3", null, regionalVocab, renameFields, "SpareDropDown3"),
                    estimate => estimate.SpareDropDown3v);
                AddDropDownColumn(builder, 1270, "SpareDropDown4", "SpareSelection4Column",
                    GetRenamedFieldVis(SpareSelection4Column, null, renameFields, "SpareDropDown4"),
                    GetRenamedField("Spare DropDown4", null, regionalVocab, renameFields, "SpareDropDown4"),
                    estimate => estimate.SpareDropDown4v);
            }
        }

        /// <summary>
        /// Builds the list box used on mobile and narrow windows, bound to the same GridData as the
        /// grid and captured into gridList. Items are grouped by the groupByMonthYear field, and
        /// each item is drawn by AddListItem.
        /// </summary>
        private void AddEstimatesListBox(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfListBox<string[], EstimateSimplified>>(1193);
            builder.AddComponentParameter(1194, "AllowDragAndDrop", false);
            // The list and the grid never render together, since BuildRenderTree chooses one by
            // isWideDesktop.
            builder.AddComponentParameter(1195, "DataSource", GridData);
            builder.AddComponentParameter(1196, "AllowFiltering", false);
            builder.AddComponentParameter(1197, "CssClass", "e-list-template");
            builder.AddComponentParameter(1198, "SortOrder", SfDropDowns.SortOrder.None);
            builder.AddComponentParameter(1199, "Height", "100%");
            builder.AddComponentParameter(1200, "ChildContent", (RenderFragment)(b2 =>
            {
                b2.OpenComponent<ListBoxEvents<string[], EstimateSimplified>>(1201);
                // Both handlers are wrapped in lambdas that discard the event arguments, so
                // listBoxRender is called once per item render without the item.
                b2.AddComponentParameter(1202, "Created", EventCallback.Factory.Create<object>(this, () => { listBoxCreated(); }));
                b2.AddComponentParameter(1203, "OnItemRender", EventCallback.Factory.Create<BeforeItemRenderEventArgs<EstimateSimplified>>(this, () => { listBoxRender(); }));
                b2.CloseComponent();

                // OrderID serves as both text and value, so the list box's selected values are
                // OrderIDs as strings.
                b2.OpenComponent<ListBoxFieldSettings>(1205);
                b2.AddComponentParameter(1206, "Text", "OrderID");
                b2.AddComponentParameter(1207, "Value", "OrderID");
                // Grouping follows the order of items in GridData, since SortOrder is None.
                b2.AddComponentParameter(1208, "GroupBy", "groupByMonthYear");
                b2.CloseComponent();

                b2.OpenComponent<ListBoxTemplates<EstimateSimplified>>(1210);
                // Same decision as the grid's empty template, except that it does not wait for
                // hasRendered: a null quick view shows nothing, any view other than "0" shows a
                // centred message, and view "0" with CCg 0 shows the first-estimate prompt with
                // button id NewEstLi.
                b2.AddComponentParameter(1211, "NoRecordsTemplate", (RenderFragment)(b3 =>
                {
                    if (QuickViewVal == null)
                    {
                        return;
                    }
                    if (QuickViewVal != "0")
                    {
                        b3.AddMarkupContent(1212, "<div id=\"nodata\" style=\"text-align: center; font-size: medium;\" class=\"mb-3 mt-4\">No records returned</div>");
                        return;
                    }
                    // A non-zero CCg with view "0" falls through to the shared left-aligned
                    // message.
                    if (GridData != null && CCg == 0)
                    {
                        AddFirstEstimatePrompt(b3,
                            "<div id=\"nodata\"><h1 style=\"color:white;text-align: center;\">Win more work!</h1></div>",
                            "<div id=\"nodata\" style=\"color:white;text-align: center;font-size: medium;\" class=\"mb-3\">Automatically create professional estimates and be the first to send a quote to your client.</div>",
                            "NewEstLi");
                        return;
                    }
                    b3.AddMarkupContent(1236, NoRecordsMarkup);
                }));
                // Each item template receives the typed estimate directly, so no cast is needed,
                // unlike the grid column templates.
                b2.AddComponentParameter(1237, "ItemTemplate", (RenderFragment<EstimateSimplified>)(quotedata => b3 => AddListItem(b3, quotedata)));
                b2.CloseComponent();
            }));
            // 1292 follows the list box's highest inner number (1289 in AddListItem) so the
            // capture stays last in this component's frame.
            builder.AddComponentReferenceCapture(1292, r => gridList = (SfListBox<string[], EstimateSimplified>)r);
            builder.CloseComponent();
        }

        /// <summary>
        /// Draws one list item: reference and customer on the left, optional request status for
        /// subscriber views, an Edit button, and price and status on the right. Long texts are cut
        /// to fixed lengths.
        /// </summary>
        private void AddListItem(RenderTreeBuilder builder, EstimateSimplified quotedata)
        {
            builder.OpenElement(1238, "div");
            builder.AddAttribute(1239, "class", "e-list-wrapper e-list-multi-line");
            // As in the grid, opening is split: mousedown calls DownL and mouseup on the whole
            // item calls EditClicked with this estimate's OrderID.
            builder.AddAttribute(1240, "onmousedown", EventCallback.Factory.Create<MouseEventArgs>(this, DownL));
            // Because the mouseup handler sits on the wrapper, releasing the mouse anywhere in the
            // item, including over the Edit button, opens the estimate.
            builder.AddAttribute(1241, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(this, () => EditClicked(quotedata.OrderID, false, false)));

            builder.OpenElement(1242, "div");
            builder.AddAttribute(1243, "class", "row");

            builder.OpenElement(1244, "div");
            builder.AddAttribute(1245, "class", "col-8");
            builder.OpenElement(1246, "span");
            builder.AddAttribute(1247, "class", "e-list-item-header");
            builder.OpenElement(1248, "span");
            builder.AddAttribute(1249, "style", "color:white");
            // References longer than 30 characters are cut to the first 30; for example, a
            // 42-character reference shows only its first 30 characters, with no ellipsis added.
            if (quotedata.UserDefinedID != null)
            {
                builder.OpenElement(1250, "h5");
                builder.AddAttribute(1251, "class", "mb-0");
                builder.AddAttribute(1252, "style", "color: #37b8eb");
                builder.AddContent(1253, quotedata.UserDefinedID.Length > 30 ? quotedata.UserDefinedID.Substring(0, 30) : quotedata.UserDefinedID);
                builder.CloseElement();
            }
            else
            {
                builder.AddMarkupContent(1258, "<h5 style=\"color: #37b8eb\">No reference selected</h5>");
            }
            builder.CloseElement();
            builder.CloseElement();

            // The customer name is cut at 30 characters as well; a null name shows "No customer
            // selected".
            if (quotedata.CustomerName != null)
            {
                builder.OpenElement(1259, "h6");
                builder.AddAttribute(1260, "class", "mt-2");
                builder.AddContent(1261, quotedata.CustomerName.Length > 30 ? quotedata.CustomerName.Substring(0, 30) : quotedata.CustomerName);
                builder.CloseElement();
            }
            else
            {
                builder.AddMarkupContent(1265, "<span>No customer selected</span>");
            }

            // Request status appears only in subscriber views with subStatus 0 or 1, cut at 20
            // characters, with a fallback text when it is null.
            if (isSub && (subStatus == 0 || subStatus == 1))
            {
                if (quotedata.Requeststatus != null)
                {
                    builder.AddMarkupContent(1266, "<br>");
                    builder.OpenElement(1267, "span");
                    builder.AddContent(1268, quotedata.Requeststatus.Length > 20 ? quotedata.Requeststatus.Substring(0, 20) : quotedata.Requeststatus);
                    builder.CloseElement();
                }
                else
                {
                    builder.AddMarkupContent(1271, "<span>No request status</span>");
                }
            }

            // The Edit button has no click handler of its own; stopPropagation is set to false, so
            // its click still bubbles, and the wrapper's mouseup handler opens the estimate.
            builder.OpenElement(1272, "div");
            builder.AddAttribute(1273, "class", "row");
            builder.OpenComponent<SfButton>(1274);
            builder.AddComponentParameter(1275, "Content", "Edit");
            builder.AddComponentParameter(1276, "Disabled", isDisQB);
            builder.AddEventStopPropagationAttribute(1277, "onclick", false);
            builder.AddComponentParameter(1278, "type", "button");
            builder.AddEventPreventDefaultAttribute(1279, "onkeypress", true);
            builder.AddComponentParameter(1280, "CssClass", "e-success ml-2 mt-2");
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(1282, "div");
            builder.AddAttribute(1283, "class", "col");
            builder.AddAttribute(1284, "style", "justify-content: right;text-align: right;overflow: hidden;text-overflow: ellipsis; white-space: nowrap;");
            // The price is shown whenever Gross has a value and the user holds the price-view
            // permission used for the grid's money columns.
            if (quotedata.Gross.HasValue && permissionsMethods.GetEstimatePriceV())
            {
                builder.OpenElement(1285, "span");
                builder.AddContent(1286, quotedata.Gross.Value.ToString("C2", CultureInfo.CurrentCulture));
                builder.CloseElement();
                builder.AddMarkupContent(1287, "<br>");
            }
            // The status is cut at 20 characters; a null status leaves the right column with only
            // the price, or empty if there is no price.
            if (quotedata.orderStatus != null)
            {
                builder.OpenElement(1288, "span");
                builder.AddContent(1289, quotedata.orderStatus.Length > 20 ? quotedata.orderStatus.Substring(0, 20) : quotedata.orderStatus);
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
