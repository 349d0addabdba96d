/*
 * Builds the inventory page's whole render tree in code with RenderTreeBuilder rather than Razor
 * markup. BuildRenderTree always emits a toast, an alert dialog, a spinner overlay and a style
 * block. While GridData is null it shows only a loader; otherwise it lays out optional dialogs
 * wrapped in named cascading values, a toolbar row, then a Syncfusion grid on wide non-mobile
 * screens or a list box otherwise, with pagers. Small helpers such as AddFilterDropDown,
 * AddGridColumn and AddPagerButton each wrap their output in OpenRegion, so they can number their
 * frames from zero without clashing with the caller's sequence numbers. Filter values, page
 * numbers, flags and captured component references all live in members of the partial class
 * InventoryList.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Syncfusion.Blazor.DropDowns;
using System;
using System.Collections.Generic;
using System.Linq;
using Syncfusion.Blazor.Grids;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsAuthCore;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Calendars;
using System.Text.Json;
using System.Net.Http;
using System.Net.Http.Json;
using Syncfusion.Blazor.SplitButtons;
using System.Threading.Tasks;
using mibetix.shared.ModelsEx;
using mibetix.shared.Extensions;
using mibetix.shared.ModelsEx.MiniEntities;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.Navigations;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using static System.Net.Mime.MediaTypeNames;
using System.Runtime.ConstrainedExecution;

using Microsoft.Extensions.Options;
using mibetix.Administration.AdminPages;
using Newtonsoft.Json;
using System.Globalization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System.Linq.Expressions;
using Syncfusion.Blazor.Popups;
using Action = System.Action;



namespace mibetix.MelbeVik.Pages.Inventory.InventoryPages
{
    public partial class InventoryList
    {
        /// <summary>
        /// Runs on every render of the component. The sequence numbers are fixed literals that rise
        /// in source order, so the renderer can match frames between renders. A new frame should
        /// get a fresh number in order rather than a computed one, and helpers that restart
        /// numbering at zero must stay inside a region.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Reports the operating system the .NET runtime itself runs on. The result chooses the
            // heading style, the toolbar margin and the Quick View element id, and it forces the
            // list layout whatever windowWidth is.
            bool isMobile = OperatingSystem.IsAndroid() || OperatingSystem.IsIOS();

            // The subscription dialog is in the tree only while canshowSub is true. When the flag
            // turns false, Blazor removes and disposes the component, but wrapSub still holds the
            // last captured reference.
            if (canshowSub)
            {
                builder.OpenComponent<WrapperSubscriptionDialog>(0);
                // The explicit delegate cast is needed because AddComponentParameter takes an
                // object and a bare method group has no type to convert from; the same cast
                // appears on every callback parameter below.
                builder.AddComponentParameter(1, "dialogClosed", (Action<bool>)wrapClose);
                // Reference captures come after every parameter of the component, because the
                // builder rejects attributes added after a non-attribute frame.
                builder.AddComponentReferenceCapture(2, dialog => wrapSub = (WrapperSubscriptionDialog)dialog);
                builder.CloseComponent();
            }

            // The toast closes after 5000 ms, that is five seconds. Its Content is read from
            // ToastContent2 at render time, so a later render shows whatever text that member then
            // holds.
            builder.OpenComponent<SfToast>(3);
            builder.AddComponentParameter(4, "Title", "Info");
            builder.AddComponentParameter(5, "Timeout", 5000);
            builder.AddComponentParameter(6, "Icon", "e-meeting");
            builder.AddComponentParameter(7, "Content", ToastContent2);
            // The ChildContent fragment is built by its own builder, so its sequence numbers start
            // again at zero. It carries settings components that the toast reads rather than
            // visible markup.
            builder.AddComponentParameter(8, "ChildContent", (RenderFragment)(toast =>
            {
                // The toast fades in when shown and fades out when hidden. The two settings
                // components take sequences 0 and 2, and their parameters take 1 and 3, so the
                // numbers keep rising in order.
                toast.OpenComponent<ToastAnimationSettings>(0);
                toast.AddComponentParameter(1, "ChildContent", (RenderFragment)(animation =>
                {
                    animation.OpenComponent<ToastShowAnimationSettings>(0);
                    animation.AddComponentParameter(1, "Effect", ToastEffect.FadeIn);
                    animation.CloseComponent();
                    animation.OpenComponent<ToastHideAnimationSettings>(2);
                    animation.AddComponentParameter(3, "Effect", ToastEffect.FadeOut);
                    animation.CloseComponent();
                }));
                toast.CloseComponent();
                // Only X is given, so the vertical position stays at the toast's own default.
                toast.OpenComponent<ToastPosition>(2);
                toast.AddComponentParameter(3, "X", "Right");
                toast.CloseComponent();
            }));
            // Other members of the class reach the toast through ToastObj2, which is set once the
            // component exists.
            builder.AddComponentReferenceCapture(9, toast => ToastObj2 = (SfToast)toast);
            builder.CloseComponent();

            // The alert dialog is always in the tree. When it closes, diagClosedAlert receives a
            // bool.
            builder.OpenComponent<AlertDialog>(10);
            builder.AddComponentParameter(11, "dialogClosed", (Action<bool>)diagClosedAlert);
            builder.AddComponentReferenceCapture(12, dialog => AlertDialogs = (AlertDialog)dialog);
            builder.CloseComponent();

            // The spinner is wrapped in a div together with an empty containerT element. ZIndex
            // 6000 and the overlay classes let it sit above the page. Its template replaces the
            // default spinner graphic with CubeLoader, and other code can drive it through
            // SpinnerObj.
            builder.OpenElement(13, "div");
            builder.AddMarkupContent(14, "<div id=\"containerT\"></div>");
            builder.OpenComponent<SfSpinner>(15);
            builder.AddComponentParameter(16, "Size", "80");
            builder.AddComponentParameter(17, "ZIndex", "6000");
            builder.AddComponentParameter(18, "CssClass", "e-spin-overlay overlaybg");
            builder.AddComponentParameter(19, "ChildContent", (RenderFragment)(spinner =>
            {
                spinner.OpenComponent<SpinnerTemplates>(0);
                spinner.AddComponentParameter(1, "Template", (RenderFragment)(template =>
                {
                    template.OpenComponent<CubeLoader>(0);
                    template.CloseComponent();
                }));
                spinner.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(20, spinner => SpinnerObj = (SfSpinner)spinner);
            builder.CloseComponent();
            builder.CloseElement();

            // A null GridData means only the loader renders. Once GridData is set, even to an
            // empty collection, the full page renders, and an empty set shows the grid's or list's
            // empty-record template instead.
            if (GridData == null)
            {
                builder.OpenComponent<CubeLoader>(21);
                builder.CloseComponent();
            }
            else
            {
                // On a mobile OS the heading is a white h3; elsewhere it is a dark h2.
                builder.AddMarkupContent(22, isMobile
                    ? "<h3 style=\"color: #ffffff;font-weight: 400;\">Products</h3>"
                    : "<h2 style=\"color: #212529;font-weight: 400;\">Products</h2>");

                // Decides between grid and list. For example, on a desktop OS with windowWidth 768
                // this is true and the grid renders; with 767 it is false and the list renders; on
                // Android or iOS it is false at any width. The break matches the 767px and 768px
                // media queries in the style block below.
                bool wideScreen = !isMobile && windowWidth > 767;

                // Opens four nested divs that are closed together by the four CloseElement calls
                // at the end of this branch. Each level passes a full height down so the grid's
                // 100% height has something to fill.
                builder.OpenElement(23, "div");
                builder.AddAttribute(24, "style", "height:100vh;width:100%;");
                builder.OpenElement(25, "div");
                builder.AddAttribute(26, "class", "control-section screenwidth");
                builder.OpenElement(27, "div");
                builder.AddAttribute(28, "style", "height:100%;");
                builder.AddAttribute(29, "class", "content-wrapper");
                builder.OpenElement(30, "div");
                builder.AddAttribute(31, "style", "height:100%;");

                // Each dialog is only part of the tree while its CanRender flag is true. Removing
                // it disposes the component, and adding it again creates a new instance, which the
                // reference capture then stores.
                if (CanRenderDetails)
                {
                    // Four named cascading values are nested, each wrapping the next, with
                    // InventoryDetails innermost, so the details dialog receives renameFields,
                    // regionalVocab, selectedCont and currentCompanyLayoutInfo by name. Every
                    // inner call uses sequence 0 because each lambda is a separate fragment with
                    // its own numbering.
                    AddCascadingValue(builder, 32, renameFields, "renameFields", fields =>
                        AddCascadingValue(fields, 0, regionalVocab, "regionalVocab", vocab =>
                            AddCascadingValue(vocab, 0, selectedCont, "selectedcont", contact =>
                                AddCascadingValue(contact, 0, currentCompanyLayoutInfo, "currentCompanyLayoutInfo", layout =>
                                {
                                    layout.OpenComponent<InventoryDetails>(0);
                                    // The clone and delete callbacks take a bool and a nullable
                                    // long. The close callback takes a long, and the disposed
                                    // callback takes a bool.
                                    layout.AddComponentParameter(1, "callClones", (Action<bool, long?>)callClone);
                                    layout.AddComponentParameter(2, "callDeletes", (Action<bool, long?>)callDelete);
                                    layout.AddComponentParameter(3, "fieldUpdatedCascToList", (Action<bool>)ListRenameFieldsUpdate);
                                    layout.AddComponentParameter(4, "dialogClosed", (Action<long>)detailsDialogClosed);
                                    layout.AddComponentParameter(5, "dialogDisposed", (Action<bool>)canReopen);
                                    layout.AddComponentReferenceCapture(6, dialog => DetailsDialog = (InventoryDetails)dialog);
                                    layout.CloseComponent();
                                }))));
                }

                // The create dialog receives only renameFields and regionalVocab by cascade, and
                // gets profileData as a plain parameter. A newly made Stock is reported through
                // inventoryCreated.
                if (CanRenderCreate)
                {
                    AddCascadingValue(builder, 33, renameFields, "renameFields", fields =>
                        AddCascadingValue(fields, 0, regionalVocab, "regionalVocab", vocab =>
                        {
                            vocab.OpenComponent<InventoryCreate>(0);
                            vocab.AddComponentParameter(1, "profileData", profileData);
                            vocab.AddComponentParameter(2, "contactCreated", (Action<bool, Stock>)inventoryCreated);
                            vocab.AddComponentParameter(3, "dialogClosed", (Action<bool>)detailsCreateDialogClosed);
                            vocab.AddComponentParameter(4, "dialogDisposed", (Action<bool>)canReopenCreate);
                            vocab.AddComponentReferenceCapture(5, dialog => CreateDialog = (InventoryCreate)dialog);
                            vocab.CloseComponent();
                        }));
                }

                // The delete, clone and movement dialogs each get their own CascadingValue of
                // selectedConts at their own sequence, so any one of them can appear without the
                // others. The delete dialog reports a List<Stock> when it closes.
                if (CanRenderDelete)
                {
                    AddCascadingValue(builder, 34, selectedConts, "selectedConts", selection =>
                    {
                        selection.OpenComponent<InventoryDelete>(0);
                        selection.AddComponentParameter(1, "dialogClosed", (Action<List<Stock>>)deleteDialogClosed);
                        selection.AddComponentReferenceCapture(2, dialog => DeleteDialog = (InventoryDelete)dialog);
                        selection.CloseComponent();
                    });
                }

                if (CanRenderClone)
                {
                    AddCascadingValue(builder, 35, selectedConts, "selectedConts", selection =>
                    {
                        selection.OpenComponent<InventoryClone>(0);
                        selection.AddComponentParameter(1, "dialogClosed", (Action<bool>)cloneDialogClosed);
                        selection.AddComponentReferenceCapture(2, dialog => CloneDialog = (InventoryClone)dialog);
                        selection.CloseComponent();
                    });
                }

                if (CanRenderMovement)
                {
                    AddCascadingValue(builder, 36, selectedConts, "selectedConts", selection =>
                    {
                        selection.OpenComponent<InventoryMovementReport>(0);
                        selection.AddComponentParameter(1, "dialogClosed", (Action<bool>)moveclosed);
                        selection.AddComponentReferenceCapture(2, dialog => IMDialog = (InventoryMovementReport)dialog);
                        selection.CloseComponent();
                    });
                }

                // Opens the toolbar row above the grid. On mobile it has no bottom margin;
                // elsewhere the margin is 20px.
                builder.OpenElement(37, "div");
                builder.AddAttribute(38, "style", (isMobile ? "margin-bottom: 0px;width: 98vw;margin-left: -9px;" : "margin-bottom: 20px;width: 98vw;margin-left: -9px;") + " ");
                builder.AddAttribute(39, "class", "row");

                // The left column, at least 400px wide, holds the New button, the Export menu and
                // Quick View.
                builder.OpenElement(40, "div");
                builder.AddAttribute(41, "class", "col-1");
                builder.AddAttribute(42, "style", "min-width:400px");
                // The permission is checked on every render, so the New button appears or
                // disappears as soon as permissionsMethods returns a different answer.
                if (permissionsMethods.GetInventoryNewP())
                {
                    builder.OpenComponent<SfButton>(43);
                    // Because this component is passed as the receiver, it re-renders after
                    // newEntity finishes.
                    builder.AddComponentParameter(44, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, newEntity));
                    builder.AddComponentParameter(45, "Disabled", newDisabled);
                    builder.AddComponentParameter(46, "Content", "New");
                    builder.AddComponentParameter(47, "CssClass", "e-success e-large mr-2");
                    builder.AddComponentParameter(48, "IsPrimary", true);
                    builder.AddComponentReferenceCapture(49, button => newButton = (SfButton)button);
                    builder.CloseComponent();
                }
                // The Export menu needs both the export permission and the wide layout. Its
                // entries come from exportItems, and a chosen entry goes to exportClick.
                if (permissionsMethods.GetInventoryExportP() && wideScreen)
                {
                    builder.OpenComponent<SfDropDownButton>(50);
                    builder.AddComponentParameter(51, "ID", "ExportOperationsDDD");
                    builder.AddComponentParameter(52, "Content", "Export");
                    builder.AddComponentParameter(53, "CssClass", "ExportOperationsDDDC mr-1");
                    builder.AddComponentParameter(54, "Items", exportItems);
                    builder.AddComponentParameter(55, "ChildContent", (RenderFragment)(export =>
                    {
                        export.OpenComponent<DropDownButtonEvents>(0);
                        export.AddComponentParameter(1, "ItemSelected", EventCallback.Factory.Create<Syncfusion.Blazor.SplitButtons.MenuEventArgs>(this, exportClick));
                        export.CloseComponent();
                    }));
                    builder.AddComponentReferenceCapture(56, button => ExportOperationsDD = (SfDropDownButton)button);
                    builder.CloseComponent();
                }
                // Quick View is offered only when CCg is nonzero. Its id is QuickView on mobile
                // and QuickView2 elsewhere, matching style rules that colour the text white on the
                // mobile background and dark otherwise. It has no clear button, and null is passed
                // for onSelect, so only quickViewChange reacts.
                if (CCg != 0)
                {
                    AddFilterDropDown<string, Filter>(builder, 57, "Quick View", quickViewData, QuickViewVal,
                        value => QuickViewVal = value, () => QuickViewVal, quickViewChange, null, "ID", "Text",
                        dropDown => QuickViewDD = dropDown, showClearButton: false,
                        id: isMobile ? "QuickView" : "QuickView2", width: "150px");
                }
                builder.CloseElement();

                // In the wide layout the right column shows the desktop pager above the grid, with
                // unspaced buttons. Its gap class follows menuState.
                if (wideScreen)
                {
                    builder.OpenElement(58, "div");
                    builder.AddAttribute(59, "class", "col text-right " + (menuState ? "pageGapOpen" : "pageGapClosed"));
                    builder.AddAttribute(60, "style", "min-width:300px;");
                    AddDesktopPager(builder, 61, false);
                    builder.CloseElement();
                }
                else
                {
                    // In the narrow layout a search box and button appear when CCg is nonzero,
                    // followed by the compact mobile pager.
                    builder.OpenElement(62, "div");
                    builder.AddAttribute(63, "class", "col text-left");
                    builder.AddAttribute(64, "style", "min-width:300px; margin-right:0px;margin-left: 15px;");
                    builder.OpenElement(65, "div");
                    builder.AddAttribute(66, "class", "row");
                    if (CCg != 0)
                    {
                        builder.OpenElement(67, "div");
                        builder.AddAttribute(68, "class", "col");
                        builder.AddAttribute(69, "style", "justify-content:right; text-align:right");
                        builder.OpenElement(70, "div");
                        builder.AddAttribute(71, "class", "row");
                        builder.AddAttribute(72, "style", "color:white");
                        builder.OpenElement(73, "div");
                        // The box is 116px wide with an empty placeholder. The
                        // SearchOperationsDDDCsm class gives it the transparent background and
                        // white border set in the style block.
                        AddSearchBox(builder, 74, "", "SearchOperationsDDDCsm", "116px");
                        builder.CloseElement();
                        builder.OpenElement(75, "div");
                        builder.AddAttribute(76, "title", "Search using entered text");
                        AddSearchButton(builder, 77);
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                    AddMobilePager(builder, 78);
                    builder.CloseElement();
                    builder.CloseElement();
                }
                builder.CloseElement();

                // The grid container takes the menu-aware width class only when the menu is open
                // and the layout is wide; otherwise it uses the full width.
                builder.OpenElement(79, "div");
                builder.AddAttribute(80, "class", menuState && wideScreen ? "gridWidthDynamicMenu" : "gridWidthDynamicFull");
                builder.AddAttribute(81, "style", "height:100%; min-height:100px");
                // While CanRender is false, the container div stays empty but keeps its 100px
                // minimum height.
                if (CanRender)
                {
                    if (wideScreen)
                    {
                        // The region lets RenderStockGrid number its frames from zero without
                        // clashing with the numbers used here; the list branch uses its own region
                        // for the same reason.
                        builder.OpenRegion(82);
                        RenderStockGrid(builder);
                        builder.CloseRegion();
                    }
                    else
                    {
                        builder.OpenRegion(83);
                        RenderStockList(builder);
                        builder.CloseRegion();
                    }
                }
                builder.CloseElement();

                // Only the wide layout repeats the pager below the grid, this time with spaced
                // buttons.
                if (wideScreen)
                {
                    builder.OpenElement(84, "div");
                    builder.AddAttribute(85, "style", "margin-top: 10px; width: 98vw;");
                    builder.AddAttribute(86, "class", "row");
                    builder.OpenElement(87, "div");
                    builder.AddAttribute(88, "class", "col text-right " + (menuState ? "pageGapOpen" : "pageGapClosed"));
                    builder.AddAttribute(89, "style", "min-width:300px;");
                    AddDesktopPager(builder, 90, true);
                    builder.CloseElement();
                    builder.CloseElement();
                }

                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }

            // The style block is emitted on every render, in the loader case too, after both
            // branches. Its 767px and 768px breakpoints match the wideScreen threshold. It hides
            // vertical scrolling on the body, so the grid or list must scroll inside its 100%
            // height. The rules key on ids and classes given above, such as QuickView, QuickView2,
            // menuFInventory and dropDownFilterInventory.
            builder.AddMarkupContent(91, @"<style>
    .e-spinner-pane.e-customClass .e-spinner-inner .e-spin-label {
        color: white !important;
    }

    .e-spinner-pane.e-customClass .e-spinner-inner .e-spin-material {
        color: white !important;
    }

    .e-spinner-pane.e-customClass .e-spinner-inner .e-spin-material .e-spin-label {
        color: white !important;
    }

    #QuickView2 {
        color: #212529 !important;
    }

    #QuickView {
        color: white !important;
    }

    #menuFInventory > .e-dropdown-btn.e-btn {
        background: transparent;
    }

    .e-clear-icon {
        color: #37B8EB !important;
    }

    .e-input-group-icon {
        color: #37B8EB !important;
    }

    body {
        overflow-y: hidden;
    }

    .col-md {
        padding-left: 2px;
        padding-left: 17px;
    }

    .e-fontover {
        font-family: 'Font Awesome 6 Pro' !important;
    }

    @media only screen and (min-width: 768px) {
        .screenwidth {
            height: calc(100% - 220px);
            width: 100%;
            width: 98vw;
        }
    }

    @media only screen and (max-width: 767px) {
        .screenwidth {
            height: calc(100% - 190px);
            width: 100%;
        }
    }

    .SearchOperationsDDDCsm {
        color: white !important;
        background: transparent !important;
        margin-top: 4px;
        border-color: white !important;
    }

    @media only screen and (max-width: 767px) {
        .custIconSize {
            line-height: 0em !important;
        }
    }

    .e-listbox-wrapper .e-list-group-item, .e-listbox-container .e-list-group-item {
        background-color: #FAFFAFA;
    }

    .e-large {
        font-size: 18px;
        line-height: 1.8em;
        padding: 2px 12px 1px;
    }

    .e-small {
        font-size: 12px;
        line-height: 1.2em;
        padding: 2px 8px 1px;
    }

    .e-grid .e-rowcell {
        border-style: none !important;
    }

    .e-Circle_Help::before {
        content: '\e73d';
    }

    .e-Excel_Export:before {
        font-size: 20px;
    }

    .e-printer-01:before {
        font-size: 20px;
    }

    .e-Column_chooser fas fa-columns:before {
        font-size: 20px;
    }

    .e-Filter_B::before {
        font-size: 20px;
    }

    .e-Filter_B_on::before {
        font-size: 20px;
        color: gold;
    }

    .e-Clearfilter_M::before {
        color: aqua !important;
    }

    .e-dropdown-btn.e-custom {
        width: 30px;
    }

    .e-dropdown-btn.e-custom .e-Filter_B::before {
        font-size: 20px;
    }

    .e-listview .e-text-content.e-checkbox .e-list-text {
        width: 100%;
    }

    .e-down::before {
        content: '\e969';
    }

    .e-checkbox-wrapper {
        margin: 5px 0 5px 0;
        display: block;
    }

    #dropDownFilterInventory {
        margin: 10px;
        min-width: 300px;
    }
</style>");
        }

        /// <summary>
        /// Renders the Syncfusion grid over GridData. Built-in paging, filtering, grouping, PDF
        /// export and virtualization are off. Sorting, reordering, resizing, Excel export and
        /// printing every page are on. Templates, events, selection, the toolbar and the columns
        /// are nested settings components inside ChildContent, and mainDataGrid keeps the
        /// reference.
        /// </summary>
        private void RenderStockGrid(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfGrid<Stock>>(0);
            builder.AddComponentParameter(1, "ID", "AppDGInventory");
            builder.AddComponentParameter(2, "AllowExcelExport", true);
            builder.AddComponentParameter(3, "PrintMode", PrintMode.AllPages);
            builder.AddComponentParameter(4, "ShowColumnChooser", true);
            builder.AddComponentParameter(5, "GridLines", GridLine.Both);
            builder.AddComponentParameter(6, "AllowResizing", true);
            // The grid shows whatever GridData holds. The page controls from AddDesktopPager show
            // currentPage of noPages and call MoveFirst, MoveBack, MoveNext and MoveLast.
            builder.AddComponentParameter(7, "AllowPaging", false);
            builder.AddComponentParameter(8, "DataSource", GridData);
            builder.AddComponentParameter(9, "Height", "100%");
            builder.AddComponentParameter(10, "AllowSorting", true);
            builder.AddComponentParameter(11, "AllowFiltering", false);
            builder.AddComponentParameter(12, "AllowGrouping", false);
            builder.AddComponentParameter(13, "EnableVirtualization", false);
            builder.AddComponentParameter(14, "AllowPdfExport", false);
            builder.AddComponentParameter(15, "AllowReordering", true);
            builder.AddComponentParameter(16, "AllowSelection", true);
            builder.AddComponentParameter(17, "ChildContent", (RenderFragment)(grid =>
            {
                grid.OpenComponent<GridTemplates>(0);
                // Nothing is drawn while QuickViewVal is null or hasRendered is false. With
                // QuickViewVal "0", a non-null GridData and CCg equal to zero, the create-item
                // prompt is shown. Any other case, for example QuickViewVal "2", shows the
                // left-aligned "No records returned" text.
                grid.AddComponentParameter(1, "EmptyRecordTemplate", (RenderFragment<EmptyRecordTemplateContext>)(context => empty =>
                {
                    if (QuickViewVal == null || !hasRendered)
                        return;

                    if (QuickViewVal == "0" && GridData != null && CCg == 0)
                        AddCreateItemPrompt(empty, 0, "text-align: center; font-size: medium;");
                    else
                        empty.AddMarkupContent(1, "<div id=\"nodata\" style=\"text-align: left; font-size: medium;\" class=\"mb-3\">No records returned</div>");
                }));
                grid.CloseComponent();

                // Typing in the column chooser's search box matches column names that contain the
                // text anywhere, not just at the start.
                grid.OpenComponent<GridColumnChooserSettings>(2);
                grid.AddComponentParameter(3, "Operator", Syncfusion.Blazor.Operator.Contains);
                grid.CloseComponent();

                // Grid events go to handlers on this component: SortEvent before an action,
                // onComplete after it, and TriggerOpenB, RowSel and RowDeSel for selection.
                // DataBoundHandler runs after data binds, Created runs once the grid exists, and
                // setColumnOrder runs on load.
                grid.OpenComponent<GridEvents<Stock>>(4);
                grid.AddComponentParameter(5, "OnActionBegin", EventCallback.Factory.Create<ActionEventArgs<Stock>>(this, SortEvent));
                grid.AddComponentParameter(6, "OnActionComplete", EventCallback.Factory.Create<ActionEventArgs<Stock>>(this, onComplete));
                grid.AddComponentParameter(7, "RowSelecting", EventCallback.Factory.Create<RowSelectingEventArgs<Stock>>(this, TriggerOpenB));
                grid.AddComponentParameter(8, "DataBound", EventCallback.Factory.Create<object>(this, DataBoundHandler));
                grid.AddComponentParameter(9, "Created", EventCallback.Factory.Create<object>(this, Created));
                grid.AddComponentParameter(10, "OnLoad", EventCallback.Factory.Create<object>(this, setColumnOrder));
                grid.AddComponentParameter(11, "RowSelected", EventCallback.Factory.Create<RowSelectEventArgs<Stock>>(this, RowSel));
                grid.AddComponentParameter(12, "RowDeselected", EventCallback.Factory.Create<RowDeselectEventArgs<Stock>>(this, RowDeSel));
                grid.CloseComponent();

                grid.OpenComponent<GridFilterSettings>(13);
                grid.AddComponentParameter(14, "Type", Syncfusion.Blazor.Grids.FilterType.Menu);
                grid.CloseComponent();

                // Rows are selected only through the checkbox column, and several rows can be
                // chosen. A plain row click resets the checkbox selection. PersistSelection keeps
                // selections across data changes and relies on StockID, the column marked
                // IsPrimaryKey, to recognise rows.
                grid.OpenComponent<GridSelectionSettings>(15);
                grid.AddComponentParameter(16, "CheckboxOnly", true);
                grid.AddComponentParameter(17, "CheckboxMode", CheckboxSelectionType.ResetOnRowClick);
                grid.AddComponentParameter(18, "Type", Syncfusion.Blazor.Grids.SelectionType.Multiple);
                grid.AddComponentParameter(19, "PersistSelection", true);
                grid.CloseComponent();

                // The toolbar is a separate SfToolbar nested in the grid's content, and
                // RenderToolbarItems fills its items.
                grid.OpenComponent<SfToolbar>(20);
                grid.AddComponentParameter(21, "ChildContent", (RenderFragment)(toolbar =>
                {
                    toolbar.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItems>(0);
                    toolbar.AddComponentParameter(1, "ChildContent", (RenderFragment)RenderToolbarItems);
                    toolbar.CloseComponent();
                }));
                grid.CloseComponent();

                grid.OpenComponent<GridColumns>(22);
                grid.AddComponentParameter(23, "ChildContent", (RenderFragment)RenderGridColumns);
                grid.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(18, component => mainDataGrid = (SfGrid<Stock>)component);
            builder.CloseComponent();
        }

        /// <summary>
        /// Adds, in this order: the filter drop-down button, the column chooser, Excel and Print
        /// when export is permitted, the Batch menu, the search box when CCg is nonzero, and the
        /// supplier filter. Sequence numbers differ per item, so a conditional item leaves the
        /// others' numbers untouched.
        /// </summary>
        private void RenderToolbarItems(RenderTreeBuilder items)
        {
            items.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItem>(0);
            items.AddComponentParameter(1, "Type", Syncfusion.Blazor.Navigations.ItemType.Button);
            items.AddComponentParameter(2, "TooltipText", "Filter the current grid");
            items.AddComponentParameter(3, "Template", (RenderFragment)(template =>
            {
                template.OpenElement(0, "div");
                template.AddAttribute(1, "id", "menuFInventory");
                template.OpenComponent<SfDropDownButton>(2);
                // The Target selector names the div that RenderFilterPanel opens, so the drop-down
                // button pops that panel open. The icon class switches to the highlighted filter
                // icon while arefiltersOn is true.
                template.AddComponentParameter(3, "Target", "#dropDownFilterInventory");
                template.AddComponentParameter(4, "TooltipText", "Filter the current grid");
                template.AddComponentParameter(5, "CssClass", "e-caret-hide");
                template.AddComponentParameter(6, "IconCss", arefiltersOn ? "e-Filter_B_on fas fa-filter" : "e-Filter_B fas fa-filter");
                template.AddComponentParameter(7, "IconPosition", SplitButtonIconPosition.Left);
                // The popup fragment draws the filter panel only while canRenderDropdowns is true.
                // OnDropDownButtonOpen and OnDropDownButtonClose are called as the popup opens and
                // closes.
                template.AddComponentParameter(8, "PopupContent", (RenderFragment)(popup =>
                {
                    if (canRenderDropdowns)
                        RenderFilterPanel(popup);
                }));
                template.AddComponentParameter(9, "ChildContent", (RenderFragment)(events =>
                {
                    events.OpenComponent<DropDownButtonEvents>(0);
                    events.AddComponentParameter(1, "OnOpen", EventCallback.Factory.Create<Syncfusion.Blazor.SplitButtons.BeforeOpenCloseMenuEventArgs>(this, OnDropDownButtonOpen));
                    events.AddComponentParameter(2, "OnClose", EventCallback.Factory.Create<Syncfusion.Blazor.SplitButtons.BeforeOpenCloseMenuEventArgs>(this, OnDropDownButtonClose));
                    events.CloseComponent();
                }));
                template.AddComponentReferenceCapture(10, button => DDfilter = (SfDropDownButton)button);
                template.CloseComponent();
                template.CloseElement();
            }));
            items.CloseComponent();

            // Passing null for visible leaves Visible unset, so the column chooser uses the
            // toolbar item's default. The handler columnSelection runs on click, and columnChooser
            // keeps the item.
            AddToolbarButton(items, 4, null, "Select the columns to view", "C", columnSelection,
                "e-Column_chooser fas fa-columns e-fontover", item => columnChooser = item);

            if (permissionsMethods.GetInventoryExportP())
            {
                // Visibility of the Excel and Print items follows IsExcelVisible and
                // IsPrintVisible. They run excelEx and printEx, and their item references go to
                // ExcelExport and PrintExport.
                AddToolbarButton(items, 5, IsExcelVisible, "Export current view to Excel", "ExcelExport", excelEx,
                    "e-Excel_Export fas fa-file-export e-fontover", item => ExcelExport = item);
                AddToolbarButton(items, 6, IsPrintVisible, "Print current view", "PrintButton", printEx,
                    "e-printer-01 fas fa-print e-fontover", item => PrintExport = item);
            }

            // The Batch menu is shown or hidden through IsBatchVisible. Its entries come from
            // batchItems, a chosen entry goes to batchClick, and batchCreated runs once the menu
            // exists. Both the toolbar item and the inner menu button are captured.
            items.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItem>(7);
            items.AddComponentParameter(8, "Type", Syncfusion.Blazor.Navigations.ItemType.Button);
            items.AddComponentParameter(9, "Visible", IsBatchVisible);
            items.AddComponentParameter(10, "Template", (RenderFragment)(template =>
            {
                template.OpenComponent<SfDropDownButton>(0);
                template.AddComponentParameter(1, "ID", "BatchOperationsDDD");
                template.AddComponentParameter(2, "Content", "Batch");
                template.AddComponentParameter(3, "CssClass", "BatchOperationsDDDC");
                template.AddComponentParameter(4, "Items", batchItems);
                template.AddComponentParameter(5, "ChildContent", (RenderFragment)(events =>
                {
                    events.OpenComponent<DropDownButtonEvents>(0);
                    events.AddComponentParameter(1, "ItemSelected", EventCallback.Factory.Create<Syncfusion.Blazor.SplitButtons.MenuEventArgs>(this, batchClick));
                    events.AddComponentParameter(2, "Created", EventCallback.Factory.Create<object>(this, batchCreated));
                    events.CloseComponent();
                }));
                template.AddComponentReferenceCapture(6, button => BatchOperationsDD = (SfDropDownButton)button);
                template.CloseComponent();
            }));
            items.AddComponentReferenceCapture(11, item => BatchOperations = (Syncfusion.Blazor.Navigations.ToolbarItem)item);
            items.CloseComponent();

            // The search item is added only when CCg is nonzero. Its template puts the text box
            // and the search button side by side, separated by a newline text node.
            if (CCg != 0)
            {
                items.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItem>(12);
                items.AddComponentParameter(13, "Width", "120");
                items.AddComponentParameter(14, "Type", Syncfusion.Blazor.Navigations.ItemType.Input);
                items.AddComponentParameter(15, "TooltipText", "Search using entered text");
                items.AddComponentParameter(16, "Template", (RenderFragment)(template =>
                {
                    AddSearchBox(template, 0, "Search", "SearchOperationsDDDC");
                    template.AddMarkupContent(1, "\n");
                    AddSearchButton(template, 2);
                }));
                items.CloseComponent();
            }

            // The supplier filter sits inside a hover tooltip. Its drop-down has in-list filtering
            // turned off, is bound to PriceListVal, and sends changes to
            // onRowFilterPriceListChangeNew and selections to rowsSelectT1.
            items.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItem>(17);
            items.AddComponentParameter(18, "Width", "120");
            items.AddComponentParameter(19, "Type", Syncfusion.Blazor.Navigations.ItemType.Button);
            items.AddComponentParameter(20, "Template", (RenderFragment)(template =>
            {
                template.OpenComponent<SfTooltip>(0);
                template.AddComponentParameter(1, "Content", "Shows ONLY suppliers already associated with inventory items.");
                template.AddComponentParameter(2, "OpensOn", "Hover");
                template.AddComponentParameter(3, "ChildContent", (RenderFragment)(tip =>
                    AddFilterDropDown<int?, MiniCustomer>(tip, 0, "Supplier", _stockPriceList, PriceListVal,
                        value => PriceListVal = value, () => PriceListVal, onRowFilterPriceListChangeNew, rowsSelectT1,
                        "CustomerID", "CustomerName", dropDown => plFilterDD = dropDown, disableFiltering: true)));
                template.CloseComponent();
            }));
            items.CloseComponent();
        }

        /// <summary>
        /// Builds the filter popup. Each drop-down is bound two ways through a setter lambda and a
        /// getter expression to its own member, and calls its own change handler. Fixed sequence
        /// numbers let the conditional Sub Category and Hierarchy drop-downs come and go without
        /// shifting their neighbours.
        /// </summary>
        private void RenderFilterPanel(RenderTreeBuilder panel)
        {
            panel.OpenElement(0, "div");
            panel.AddAttribute(1, "id", "dropDownFilterInventory");

            // Page Size has no clear button, so it always keeps a selection once one is chosen.
            AddFilterDropDown<string, Filter>(panel, 2, "Page Size", rowFilterData, rowVal,
                value => rowVal = value, () => rowVal, onRowFilterChange, rowsSelect,
                "ID", "Text", dropDown => rowFilterDD = dropDown, showClearButton: false);

            AddFilterDropDown<int?, StockTypeL>(panel, 3, "Stock Type", _stockTypes, InventoryTypeVal,
                value => InventoryTypeVal = value, () => InventoryTypeVal, onRowFilterStockTypeChange, STSelect,
                "ID", "Text", dropDown => inventoryTypeFilterDD = dropDown);

            AddFilterDropDown<string, StockCategory>(panel, 4, "Builders Categories", _stockCategory, InventoryCategoryVal,
                value => InventoryCategoryVal = value, () => InventoryCategoryVal, onRowFilterStockCategoryChange, rowsSelectSC,
                "StockCategoryID", "Name", dropDown => inventoryCategoryFilterDD = dropDown);

            AddFilterDropDown<string, StockListCategory>(panel, 5, "Category", _StockListCategory, InventoryListCategoryVal,
                value => InventoryListCategoryVal = value, () => InventoryListCategoryVal, onRowFilterStockListCategoryChange, rowsSelectSC,
                "StockCategoryID", "Name", dropDown => inventoryListCategoryFilterDD = dropDown);

            // Sub Category is only offered while a Category is chosen.
            if (InventoryListCategoryVal != null)
            {
                AddFilterDropDown<string, StockListSubCategory>(panel, 6, "Sub Category", _StockListSubCategory, InventoryListSubCategoryVal,
                    value => InventoryListSubCategoryVal = value, () => InventoryListSubCategoryVal, onRowFilterStockListSubCategoryChange, rowsSelectSC,
                    "StockCategoryID", "Name", dropDown => inventorySubListCategoryFilterDD = dropDown);
            }

            AddFilterDropDown<string, StockPriceList>(panel, 7, "Price List", _stockPriceLists, InventoryPriceListsVal,
                value => InventoryPriceListsVal = value, () => InventoryPriceListsVal, onRowFilterPriceListsChange, rowsSelectSC,
                "StockPriceListID", "PriceListName", dropDown => inventoryPriceListFilterDD = dropDown);

            AddFilterDropDown<int?, MiniCustomer>(panel, 8, "Manufacturer", _stockManufacturer, ManufacturerVal,
                value => ManufacturerVal = value, () => ManufacturerVal, onRowFilterManufacturerChangeNew, rowsSelectT,
                "CustomerID", "CustomerName", dropDown => manFilterDD = dropDown, disableFiltering: true);

            AddFilterDropDown<string, Warehouses>(panel, 9, "Warehouse", _stockWarehouses, WarehouseVal,
                value => WarehouseVal = value, () => WarehouseVal, onRowFilterWarehouseChange, rowsSelectWH,
                "WarehouseID", "WarehouseName", dropDown => inventoryWarehouseFilterDD = dropDown);

            // Hierarchy appears only when both _isEnterprise and _isHierarchy are true. It is the
            // only drop-down here given its own NoRecordsTemplate.
            if (_isEnterprise && _isHierarchy)
            {
                AddFilterDropDown<int?, HierarchyDefinitions>(panel, 10, "Hierarchy", _hierarchyDefs, HierarchyVal,
                    value => HierarchyVal = value, () => HierarchyVal, onRowFilterHierarchyChange, rowsSelectH,
                    "HierarchyDefinitionID", "Name", dropDown => hierarchyFilterDD = dropDown,
                    noRecordsTemplate: none => none.AddMarkupContent(0, "<span class='norecord'>No Records Returned</span>"));
            }

            // StrictMode keeps the picker from holding an invalid typed range. StartValue and
            // EndValue are bound two ways like the drop-downs. onChange runs on every value
            // change, and DatePickerSel runs when a range is picked.
            panel.OpenComponent<SfDateRangePicker<DateTime?>>(11);
            panel.AddComponentParameter(12, "Placeholder", "Updated Date");
            panel.AddComponentParameter(13, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Always);
            panel.AddComponentParameter(14, "ShowClearButton", true);
            panel.AddComponentParameter(15, "StrictMode", true);
            panel.AddComponentParameter(16, "StartDate", StartValue);
            panel.AddComponentParameter(17, "StartDateChanged", EventCallback.Factory.Create<DateTime?>(this, value => StartValue = value));
            panel.AddComponentParameter(18, "StartDateExpression", (Expression<Func<DateTime?>>)(() => StartValue));
            panel.AddComponentParameter(19, "EndDate", EndValue);
            panel.AddComponentParameter(20, "EndDateChanged", EventCallback.Factory.Create<DateTime?>(this, value => EndValue = value));
            panel.AddComponentParameter(21, "EndDateExpression", (Expression<Func<DateTime?>>)(() => EndValue));
            panel.AddComponentParameter(22, "ChildContent", (RenderFragment)(events =>
            {
                events.OpenComponent<DateRangePickerEvents<DateTime?>>(0);
                events.AddComponentParameter(1, "ValueChange", EventCallback.Factory.Create<RangePickerEventArgs<DateTime?>>(this, onChange));
                events.AddComponentParameter(2, "RangeSelected", EventCallback.Factory.Create<RangePickerEventArgs<DateTime?>>(this, DatePickerSel));
                events.CloseComponent();
            }));
            panel.CloseComponent();

            // Apply and Close are always present; Clear is added only while arefiltersOn is true.
            // Each button calls its own handler.
            panel.OpenElement(23, "div");
            panel.AddAttribute(24, "class", "row mt-2 ml-1");
            AddFilterButton(panel, 25, "Apply", "e-success", applyFilters);
            if (arefiltersOn)
                AddFilterButton(panel, 26, "Clear", "e-warning e-outline ml-2", clearFilters);
            AddFilterButton(panel, 27, "Close", "e-flat ml-2", closeFilters);
            panel.CloseElement();

            panel.CloseElement();
        }

        /// <summary>
        /// Declares the grid columns in display order: a hidden StockID key, the selection checkbox
        /// column, a View button column, then the data columns. For each data column,
        /// GetRenamedFieldVis decides whether it is visible and GetRenamedField supplies its
        /// header, from the default text, regionalVocab and renameFields.
        /// </summary>
        private void RenderGridColumns(RenderTreeBuilder columns)
        {
            // Hidden, but it is the primary key that persisted selection and row identity depend
            // on.
            columns.OpenComponent<GridColumn>(0);
            columns.AddComponentParameter(1, "Field", "StockID");
            columns.AddComponentParameter(2, "IsPrimaryKey", true);
            columns.AddComponentParameter(3, "HeaderText", "ID");
            columns.AddComponentParameter(4, "AutoFit", true);
            columns.AddComponentParameter(5, "Visible", false);
            columns.AddComponentParameter(6, "Width", "95");
            columns.CloseComponent();

            // Fixed at 50px and not resizable. With CheckboxOnly set, this column is the only way
            // to select rows.
            columns.OpenComponent<GridColumn>(7);
            columns.AddComponentParameter(8, "Type", ColumnType.CheckBox);
            columns.AddComponentParameter(9, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Center);
            columns.AddComponentParameter(10, "AutoFit", false);
            columns.AddComponentParameter(11, "AllowResizing", false);
            columns.AddComponentParameter(12, "MinWidth", "50");
            columns.AddComponentParameter(13, "Width", "50");
            columns.CloseComponent();

            columns.OpenComponent<GridColumn>(14);
            columns.AddComponentParameter(15, "Type", ColumnType.String);
            columns.AddComponentParameter(16, "AutoFit", true);
            columns.AddComponentParameter(17, "HeaderText", "Edit Item");
            columns.AddComponentParameter(18, "Width", "100");
            columns.AddComponentParameter(19, "MinWidth", "100");
            // The template context arrives as object and is cast to Stock. Down runs on mouse
            // down. On mouse up, EditClicked receives that row's StockID, StockName, StockTypeT
            // and StockType. While isDisQB is true the button is disabled.
            columns.AddComponentParameter(20, "Template", (RenderFragment<object>)(context => cell =>
            {
                var stock = context as Stock;
                cell.OpenComponent<SfButton>(0);
                cell.AddComponentParameter(1, "CssClass", "e-link");
                cell.AddComponentParameter(2, "Disabled", isDisQB);
                cell.AddComponentParameter(3, "onmousedown", EventCallback.Factory.Create<MouseEventArgs>(this, Down));
                cell.AddComponentParameter(4, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(this,
                    args => EditClicked(args, stock.StockID, stock.StockName, stock.StockTypeT, stock.StockType)));
                cell.AddComponentParameter(5, "ChildContent", (RenderFragment)(label => label.AddContent(0, "View")));
                cell.CloseComponent();
            }));
            columns.CloseComponent();

            // Each call passes the field path, column type, Uid, visibility, header and width;
            // flags such as autoFit or format are passed only where needed. The fields and the
            // keys looked up in renameFields are separate arguments.
            AddGridColumn(columns, 21, "StockCode", ColumnType.String, "ReferenceColumn",
                GetRenamedFieldVis(ReferenceColumn, null, renameFields, "StockCode"),
                GetRenamedField("Reference", null, regionalVocab, renameFields, "StockCode"), "200", autoFit: true);
            AddGridColumn(columns, 22, "StockName", ColumnType.String, "NameColumn",
                GetRenamedFieldVis(NameColumn, null, renameFields, "StockName"),
                GetRenamedField("Name", null, regionalVocab, renameFields, "StockName"), "400");
            AddGridColumn(columns, 23, "StockDescription", ColumnType.String, "DescriptionColumn",
                GetRenamedFieldVis(DescriptionColumn, null, renameFields, "StockDescription"),
                GetRenamedField("Description", null, regionalVocab, renameFields, "StockDescription"), "400");
            // Only this column turns off sorting and filtering.
            AddGridColumn(columns, 24, "BuildersCategory", ColumnType.String, "CategoryColumn",
                GetRenamedFieldVis(Category1Column, null, renameFields, "CategoryName"),
                GetRenamedField("Builders Group", null, regionalVocab, renameFields, "CategoryName"), "400", sortAndFilter: false);
            AddGridColumn(columns, 25, "ListCategory", ColumnType.String, "CategoryListColumn",
                GetRenamedFieldVis(CategoryListColumn, null, renameFields, "CategoryListName"),
                GetRenamedField("Category", null, regionalVocab, renameFields, "CategoryListName"), "400");
            AddGridColumn(columns, 26, "SubListCategory", ColumnType.String, "CategorySubListColumn",
                GetRenamedFieldVis(CategorySubListColumn, null, renameFields, "CategorySubListName"),
                GetRenamedField("Sub Category", null, regionalVocab, renameFields, "CategorySubListName"), "400");
            AddGridColumn(columns, 27, "PriceListName", ColumnType.String, "PriceListColumn",
                GetRenamedFieldVis(PriceListColumn, null, renameFields, "PriceListName"),
                GetRenamedField("Price List", null, regionalVocab, renameFields, "PriceListName"), "400");
            AddGridColumn(columns, 28, "UnitOfMeasureString", ColumnType.String, "UnitsColumn",
                GetRenamedFieldVis(UnitsColumn, null, renameFields, "UnitName"),
                GetRenamedField("Units", null, regionalVocab, renameFields, "UnitName"), "400");
            AddGridColumn(columns, 29, "catalogueNumber", ColumnType.String, "CatalogueNumberColumn",
                GetRenamedFieldVis(CatalogueNumberColumn, null, renameFields, "catalogueNumber"),
                GetRenamedField("Catalogue No", null, regionalVocab, renameFields, "catalogueNumber"), "100");
            AddGridColumn(columns, 30, "StockTypeT", ColumnType.String, "StockTypeColumn",
                GetRenamedFieldVis(StockTypeColumn, null, renameFields, "StockTypeT"),
                GetRenamedField("Type", null, regionalVocab, renameFields, "StockTypeT"), "100", autoFit: true);
            AddGridColumn(columns, 31, "DefaultSupplier.CustomerNameFull", ColumnType.String, "DefaultSupplierColumn",
                GetRenamedFieldVis(DefaultSupplierColumn, null, renameFields, "Customer2"),
                GetRenamedField("Supplier", null, regionalVocab, renameFields, "Customer2"), "100");
            AddGridColumn(columns, 32, "AltStockID1", ColumnType.String, "AltStockID1Column",
                GetRenamedFieldVis(AltStockID1Column, null, renameFields, "AltStockID1"),
                GetRenamedField("Alternate Inventory 1", null, regionalVocab, renameFields, "AltStockID1"), "200");
            AddGridColumn(columns, 33, "AltStockID2", ColumnType.String, "AltStockID2Column",
                GetRenamedFieldVis(AltStockID2Column, null, renameFields, "AltStockID2"),
                GetRenamedField("Alternate Inventory 2", null, regionalVocab, renameFields, "AltStockID2"), "200");
            AddGridColumn(columns, 34, "AltStockID3", ColumnType.String, "AltStockID3Column",
                GetRenamedFieldVis(AltStockID3Column, null, renameFields, "AltStockID3"),
                GetRenamedField("Alternate Inventory 3", null, regionalVocab, renameFields, "AltStockID3"), "200");
            // C2 formats as currency with two decimals in the current culture; for example, 12.5
            // shows as $12.50 under en-US.
            AddGridColumn(columns, 35, "readonlyStockPrice", ColumnType.Number, "StockPriceColumn",
                GetRenamedFieldVis(StockPriceColumn, null, renameFields, "readonlyStockPrice"),
                GetRenamedField("Selling Price", null, regionalVocab, renameFields, "readonlyStockPrice"), "100", autoFit: true, format: "C2");
            AddGridColumn(columns, 36, "Cost", ColumnType.Number, "CostColumn",
                GetRenamedFieldVis(CostColumn, null, renameFields, "Cost"),
                GetRenamedField("Cost", null, regionalVocab, renameFields, "Cost"), "100", autoFit: true, format: "C2");
            // N2 adds group separators and two decimals; for example, 1234.5 shows as 1,234.50
            // under en-US.
            AddGridColumn(columns, 37, "Available", ColumnType.Number, "AvailbleColumn",
                GetRenamedFieldVis(AvailbleColumn, null, renameFields, "Available"),
                GetRenamedField("Available", null, regionalVocab, renameFields, "Available"), "200", autoFit: true, format: "N2");
            // DisplayAsCheckBox draws the boolean as a checkbox instead of True or False text.
            AddGridColumn(columns, 38, "BuyingAllowed", ColumnType.Boolean, "BuyingAllowedColumn",
                GetRenamedFieldVis(BuyingAllowedColumn, null, renameFields, "BuyingAllowed"),
                GetRenamedField("Buying Allowed", null, regionalVocab, renameFields, "BuyingAllowed"), "95", autoFit: true, displayAsCheckBox: true);
            AddGridColumn(columns, 39, "SellingAllowed", ColumnType.Boolean, "SellingAllowedColumn",
                GetRenamedFieldVis(SellingAllowedColumn, null, renameFields, "SellingAllowed"),
                GetRenamedField("Selling Allowed", null, regionalVocab, renameFields, "SellingAllowed"), "95", autoFit: true, displayAsCheckBox: true);
            AddGridColumn(columns, 40, "SupplierLeadTimeDays", ColumnType.Number, "LeadTimeColumn",
                GetRenamedFieldVis(LeadTimeColumn, null, renameFields, "SupplierLeadTimeDays"),
                GetRenamedField("Lead Time", null, regionalVocab, renameFields, "SupplierLeadTimeDays"), "200", autoFit: true);
            AddGridColumn(columns, 41, "ManufacturerSupNavigation.CustomerNameFull", ColumnType.String, "ManufacturerColumn",
                GetRenamedFieldVis(ManufacturerColumn, null, renameFields, "ManufacturerName"),
                GetRenamedField("Manufacturer", null, regionalVocab, renameFields, "ManufacturerName"), "200");
            AddGridColumn(columns, 42, "DefaultSupplier.CustomerNameFull", ColumnType.String, "SupplierColumn",
                GetRenamedFieldVis(SupplierColumn, null, renameFields, "SupplierName"),
                GetRenamedField("Supplier", null, regionalVocab, renameFields, "SupplierName"), "200");
            AddGridColumn(columns, 43, "Barcode", ColumnType.String, "BarcodeColumn",
                GetRenamedFieldVis(BarcodeColumn, null, renameFields, "Barcode"),
                GetRenamedField("Barcode", null, regionalVocab, renameFields, "Barcode"), "200", autoFit: true);
            AddGridColumn(columns, 44, "CountAllocatedStockOnJobs", ColumnType.Number, "CountAllocatedColumn",
                GetRenamedFieldVis(CountAllocatedColumn, null, renameFields, "CountAllocatedStockOnJobs"),
                GetRenamedField("Allocated", null, regionalVocab, renameFields, "CountAllocatedStockOnJobs"), "200", autoFit: true, format: "N2");
            AddGridColumn(columns, 45, "CountStockInWarehouses", ColumnType.Number, "CountInWarehouseColumn",
                GetRenamedFieldVis(CountInWarehouseColumn, null, renameFields, "CountStockInWarehouses"),
                GetRenamedField("In Warehouses", null, regionalVocab, renameFields, "CountStockInWarehouses"), "200", autoFit: true, format: "N2");
            AddGridColumn(columns, 46, "CountStockOnOrder", ColumnType.Number, "CountOnOrderColumn",
                GetRenamedFieldVis(CountOnOrderColumn, null, renameFields, "CountStockOnOrder"),
                GetRenamedField("On Order", null, regionalVocab, renameFields, "CountStockOnOrder"), "200", autoFit: true, format: "N2");
            AddGridColumn(columns, 47, "SpareText1", ColumnType.String, "Spare1Column",
                GetRenamedFieldVis(Spare1Column, null, renameFields, "SpareText1"),
                GetRenamedField("Spare 1", null, regionalVocab, renameFields, "SpareText1"), "95");
            AddGridColumn(columns, 48, "SpareText2", ColumnType.String, "Spare2Column",
                GetRenamedFieldVis(Spare2Column, null, renameFields, "SpareText2"),
                GetRenamedField("Spare 2", null, regionalVocab, renameFields, "SpareText2"), "95");
            AddGridColumn(columns, 49, "SpareText3", ColumnType.String, "Spare3Column",
                GetRenamedFieldVis(Spare3Column, null, renameFields, "SpareText3"),
                GetRenamedField("Spare 3", null, regionalVocab, renameFields, "SpareText3"), "95");
            AddGridColumn(columns, 50, "SpareText4", ColumnType.String, "Spare4Column",
                GetRenamedFieldVis(Spare4Column, null, renameFields, "SpareText4"),
                GetRenamedField("Spare 4", null, regionalVocab, renameFields, "SpareText4"), "95");
            // Date columns show only the date, while the SpareTime columns below use DateTime.
            AddGridColumn(columns, 51, "SpareDate1", ColumnType.Date, "SpareDate1Column",
                GetRenamedFieldVis(SpareDate1Column, null, renameFields, "SpareDate1"),
                GetRenamedField("Spare Date1", null, regionalVocab, renameFields, "SpareDate1"), "95");
            AddGridColumn(columns, 52, "SpareDate2", ColumnType.Date, "SpareDate2Column",
                GetRenamedFieldVis(SpareDate2Column, null, renameFields, "SpareDate2"),
                GetRenamedField("Spare Date2", null, regionalVocab, renameFields, "SpareDate2"), "95");
            AddGridColumn(columns, 53, "SpareTime1", ColumnType.DateTime, "SpareTime1Column",
                GetRenamedFieldVis(SpareTime1Column, null, renameFields, "SpareTime1"),
                GetRenamedField("Spare Time1", null, regionalVocab, renameFields, "SpareTime1"), "95");
            AddGridColumn(columns, 54, "SpareTime2", ColumnType.DateTime, "SpareTime2Column",
                GetRenamedFieldVis(SpareTime2Column, null, renameFields, "SpareTime2"),
                GetRenamedField("Spare Time2", null, regionalVocab, renameFields, "SpareTime2"), "95");
            AddGridColumn(columns, 55, "SpareNum1", ColumnType.Number, "SpareNum1Column",
                GetRenamedFieldVis(SpareNum1Column, null, renameFields, "SpareNum1"),
                GetRenamedField("Spare Num1", null, regionalVocab, renameFields, "SpareNum1"), "95");
            AddGridColumn(columns, 56, "SpareNum2", ColumnType.Number, "SpareNum2Column",
                GetRenamedFieldVis(SpareNum2Column, null, renameFields, "SpareNum2"),
                GetRenamedField("Spare Num2", null, regionalVocab, renameFields, "SpareNum2"), "95");
            AddGridColumn(columns, 57, "SpareNum3", ColumnType.Number, "SpareNum3Column",
                GetRenamedFieldVis(SpareNum3Column, null, renameFields, "SpareNum3"),
                GetRenamedField("Spare Num3", null, regionalVocab, renameFields, "SpareNum3"), "95");
            AddGridColumn(columns, 58, "SpareNum4", ColumnType.Number, "SpareNum4Column",
                GetRenamedFieldVis(SpareNum4Column, null, renameFields, "SpareNum4"),
                GetRenamedField("Spare Num4", null, regionalVocab, renameFields, "SpareNum4"), "95");
            AddGridColumn(columns, 59, "SpareBool1", ColumnType.Boolean, "SpareBool1Column",
                GetRenamedFieldVis(SpareBool1Column, null, renameFields, "SpareBool1"),
                GetRenamedField("Spare Bool1", null, regionalVocab, renameFields, "SpareBool1"), "95");
            AddGridColumn(columns, 60, "SpareBool2", ColumnType.Boolean, "SpareBool2Column",
                GetRenamedFieldVis(SpareBool2Column, null, renameFields, "SpareBool2"),
                GetRenamedField("Spare Bool2", null, regionalVocab, renameFields, "SpareBool2"), "95");
            AddGridColumn(columns, 61, "SpareBool3", ColumnType.Boolean, "SpareBool3Column",
                GetRenamedFieldVis(SpareBool3Column, null, renameFields, "SpareBool3"),
                GetRenamedField("Spare Bool3", null, regionalVocab, renameFields, "SpareBool3"), "95");
            AddGridColumn(columns, 62, "SpareBool4", ColumnType.Boolean, "SpareBool4Column",
                GetRenamedFieldVis(SpareBool4Column, null, renameFields, "SpareBool4"),
                GetRenamedField("Spare Bool4", null, regionalVocab, renameFields, "SpareBool4"), "95");
        }

        /// <summary>
        /// Renders GridData as a list box for the narrow layout. Drag and drop and filtering are
        /// off, and SortOrder None keeps items in GridData's order. Clicking an item opens it
        /// through the same EditClicked path as the grid's View button, and gridList keeps the
        /// reference.
        /// </summary>
        private void RenderStockList(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfListBox<string[], Stock>>(0);
            builder.AddComponentParameter(1, "AllowDragAndDrop", false);
            builder.AddComponentParameter(2, "DataSource", GridData);
            builder.AddComponentParameter(3, "AllowFiltering", false);
            builder.AddComponentParameter(4, "CssClass", "e-list-template");
            builder.AddComponentParameter(5, "SortOrder", Syncfusion.Blazor.DropDowns.SortOrder.None);
            builder.AddComponentParameter(6, "Height", "100%");
            builder.AddComponentParameter(7, "ChildContent", (RenderFragment)(list =>
            {
                list.OpenComponent<ListBoxEvents<string[], Stock>>(0);
                // Both handlers ignore the event arguments and simply call listBoxCreated and
                // listBoxRender.
                list.AddComponentParameter(1, "Created", EventCallback.Factory.Create<object>(this, () => listBoxCreated()));
                list.AddComponentParameter(2, "OnItemRender", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.BeforeItemRenderEventArgs<Stock>>(this, () => listBoxRender()));
                list.CloseComponent();

                // Text and value both map to StockID; what users actually see comes from the
                // ItemTemplate below.
                list.OpenComponent<ListBoxFieldSettings>(3);
                list.AddComponentParameter(4, "Text", "StockID");
                list.AddComponentParameter(5, "Value", "StockID");
                list.CloseComponent();

                list.OpenComponent<ListBoxTemplates<Stock>>(6);
                // Unlike the grid's template, this one does not check hasRendered. A null
                // QuickViewVal draws nothing, and any value other than "0" draws centred "No
                // records returned" text. "0" with a non-null GridData and CCg equal to zero draws
                // the white create prompt; otherwise the left-aligned text is shown.
                list.AddComponentParameter(7, "NoRecordsTemplate", (RenderFragment)(empty =>
                {
                    if (QuickViewVal == null)
                        return;

                    if (QuickViewVal != "0")
                        empty.AddMarkupContent(0, "<div id=\"nodata\" style=\"text-align: center; font-size: medium;\" class=\"mb-3 mt-4\">No records returned</div>");
                    else if (GridData != null && CCg == 0)
                        AddCreateItemPrompt(empty, 1, "color:white;text-align: center; font-size: medium;");
                    else
                        empty.AddMarkupContent(2, "<div id=\"nodata\" style=\"text-align: left; font-size: medium;\" class=\"mb-3\">No records returned</div>");
                }));
                // Each item is a two-column row: code, name and available quantity on the left,
                // type and price on the right. DownL runs on mouse down, and EditClicked runs on
                // mouse up with the item's id, name and type values.
                list.AddComponentParameter(8, "ItemTemplate", (RenderFragment<Stock>)(stock => item =>
                {
                    item.OpenElement(0, "div");
                    item.AddAttribute(1, "class", "e-list-wrapper e-list-multi-line");
                    item.AddAttribute(2, "onmousedown", EventCallback.Factory.Create<MouseEventArgs>(this, DownL));
                    item.AddAttribute(3, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(this,
                        args => EditClicked(args, stock.StockID, stock.StockName, stock.StockTypeT, stock.StockType)));
                    item.OpenElement(4, "div");
                    item.AddAttribute(5, "class", "row");

                    item.OpenElement(6, "div");
                    item.AddAttribute(7, "class", "col");
                    item.OpenElement(8, "span");
                    item.AddAttribute(9, "class", "e-list-item-header");
                    // The code line is skipped when it equals the name; for example, code "A1"
                    // with name "A1" shows only the h5 name, so the text is not repeated.
                    if (stock.StockCode != stock.StockName)
                    {
                        item.OpenElement(10, "h6");
                        item.AddAttribute(11, "style", "color:white");
                        item.AddContent(12, stock.StockCode);
                        item.CloseElement();
                    }
                    if (stock.StockName != null)
                    {
                        item.OpenElement(13, "h5");
                        item.AddAttribute(14, "style", "color: #47D4E8");
                        item.AddContent(15, stock.StockName);
                        item.CloseElement();
                    }
                    item.CloseElement();
                    item.OpenElement(16, "span");
                    item.AddContent(17, "Available: ");
                    // Formatted with N2 in the current culture, so 3 shows as 3.00.
                    item.AddContent(18, stock.Available.ToString("N2", CultureInfo.CurrentCulture));
                    item.CloseElement();
                    item.CloseElement();

                    item.OpenElement(19, "div");
                    item.AddAttribute(20, "class", "col");
                    item.AddAttribute(21, "style", "justify-content: right;text-align: right;overflow: hidden;text-overflow: ellipsis; white-space: nowrap;");
                    if (stock.StockTypeT != null)
                    {
                        item.OpenElement(22, "span");
                        item.AddContent(23, stock.StockTypeT);
                        item.CloseElement();
                    }
                    item.AddMarkupContent(24, "<br>");
                    item.OpenElement(25, "span");
                    // Formatted with C2 in the current culture, so 12.5 shows as $12.50 under
                    // en-US.
                    item.AddContent(26, stock.readonlyStockPrice.ToString("C2", CultureInfo.CurrentCulture));
                    item.CloseElement();
                    item.CloseElement();

                    item.CloseElement();
                    item.CloseElement();
                }));
                list.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(8, component => gridList = (SfListBox<string[], Stock>)component);
            builder.CloseComponent();
        }

        /// <summary>
        /// Renders the "Manage Items" prompt shown when nothing is returned. Both the wrapping div
        /// and the Create Item button call newEntity. descriptionStyle lets the grid pass a centred
        /// style and the list a white one. The button's reference is stored in newButton.
        /// </summary>
        private void AddCreateItemPrompt(RenderTreeBuilder builder, int sequence, string descriptionStyle)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "mt-4");
            builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, newEntity));
            builder.AddAttribute(3, "style", "text-align:center");
            builder.AddMarkupContent(4, "<div id=\"nodata\"><h2 style=\"color:white;text-align: center;font-weight: 400;\">Manage Items</h2></div>");
            builder.AddMarkupContent(5, "<div id=\"nodata\" style=\"" + descriptionStyle + "\" class=\"mb-3\">Save materials and manage quanties for quicker more precise estimates.</div>");
            builder.OpenComponent<SfButton>(6);
            builder.AddComponentParameter(7, "ID", "NewEstLi");
            builder.AddComponentParameter(8, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, newEntity));
            builder.AddComponentParameter(9, "Disabled", newDisabled);
            builder.AddComponentParameter(10, "Content", "Create Item");
            builder.AddComponentParameter(11, "CssClass", "e-success e-large mr-2");
            builder.AddComponentParameter(12, "IsPrimary", true);
            builder.AddComponentReferenceCapture(13, button => newButton = (SfButton)button);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Renders nothing when noPages is 0 or 1. With noPages 4 and currentPage 1, firstPage is
        /// true, so the first and back buttons get no click handler and back is drawn flat, while
        /// next and last stay active. With currentPage 4, lastPage is true and the reverse holds.
        /// spaced puts newline text between the outer and inner buttons, which shows as a gap
        /// between them.
        /// </summary>
        private void AddDesktopPager(RenderTreeBuilder builder, int sequence, bool spaced)
        {
            if (noPages <= 1)
                return;

            bool firstPage = currentPage == 1;
            // Uses >= rather than ==, so a currentPage beyond noPages still counts as the last
            // page and keeps next and last inactive.
            bool lastPage = currentPage >= noPages;

            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "pager-display mb-2");
            AddPagerButton(builder, 2, !firstPage, "e-round e-flat", "fas fa-chevron-double-left custIconSize", MoveFirst);
            if (spaced)
                builder.AddMarkupContent(3, "\n");
            AddPagerButton(builder, 4, !firstPage, firstPage ? "e-round e-flat" : "e-round e-outline", "fas fa-chevron-left custIconSize", MoveBack);
            builder.OpenElement(5, "span");
            builder.AddAttribute(6, "class", "ml-2 mr-2");
            builder.AddAttribute(7, "style", "color:black");
            builder.AddContent(8, currentPage);
            builder.AddContent(9, " of ");
            builder.AddContent(10, noPages);
            builder.CloseElement();
            AddPagerButton(builder, 11, !lastPage, "e-round e-outline", "fas fa-chevron-right custIconSize", MoveNext);
            if (spaced)
                builder.AddMarkupContent(12, "\n");
            AddPagerButton(builder, 13, !lastPage, "e-round e-flat", "fas fa-chevron-double-right custIconSize", MoveLast);
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// The compact pager has only back and next buttons and white text, showing for example "3
        /// / 7". Like the desktop pager, it disappears when noPages is 1 or less.
        /// </summary>
        private void AddMobilePager(RenderTreeBuilder builder, int sequence)
        {
            if (noPages <= 1)
                return;

            bool firstPage = currentPage == 1;
            bool lastPage = currentPage >= noPages;

            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "pager-display mb-2");
            AddPagerButton(builder, 2, !firstPage, firstPage ? "e-round e-flat" : "e-round e-outline", "fas fa-chevron-left custIconSize", MoveBack);
            builder.OpenElement(3, "span");
            builder.AddAttribute(4, "class", "ml-2 mr-2");
            builder.AddAttribute(5, "style", "color:white");
            builder.AddContent(6, currentPage);
            builder.AddContent(7, " / ");
            builder.AddContent(8, noPages);
            builder.CloseElement();
            AddPagerButton(builder, 9, !lastPage, "e-round e-outline", "fas fa-chevron-right custIconSize", MoveNext);
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Every pager button's Disabled state comes from butdis alone. enabled only adds IsPrimary
        /// and the click handler, so a button that is not enabled still looks clickable but does
        /// nothing when pressed. Skipped sequence numbers are fine inside the region.
        /// </summary>
        private void AddPagerButton(RenderTreeBuilder builder, int sequence, bool enabled, string cssClass, string iconCss, Action onClick)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<SfButton>(0);
            builder.AddComponentParameter(1, "Disabled", butdis);
            if (enabled)
                builder.AddComponentParameter(2, "IsPrimary", true);
            builder.AddComponentParameter(3, "CssClass", cssClass);
            builder.AddComponentParameter(4, "IconCss", iconCss);
            if (enabled)
                builder.AddComponentParameter(5, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Every search box, mobile or toolbar, shares searchName and the searchBox reference, so
        /// the last one created is the one held. Input fires as the text changes, and ValueChange
        /// fires when the edit is committed. The three Value parameters together give two-way
        /// binding.
        /// </summary>
        private void AddSearchBox(RenderTreeBuilder builder, int sequence, string placeholder, string cssClass, string width = null)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(0);
            if (width != null)
                builder.AddComponentParameter(1, "Width", width);
            builder.AddComponentParameter(2, "Placeholder", placeholder);
            builder.AddComponentParameter(3, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.ChangedEventArgs>(this, searchChanged));
            builder.AddComponentParameter(4, "Created", EventCallback.Factory.Create<object>(this, searchBoxCreated));
            builder.AddComponentParameter(5, "CssClass", cssClass);
            builder.AddComponentParameter(6, "ShowClearButton", true);
            builder.AddComponentParameter(7, "Input", EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.InputEventArgs>(this, Input));
            builder.AddComponentParameter(8, "Value", searchName);
            builder.AddComponentParameter(9, "ValueChanged", EventCallback.Factory.Create<string>(this, value => searchName = value));
            builder.AddComponentParameter(10, "ValueExpression", (Expression<Func<string>>)(() => searchName));
            builder.AddComponentReferenceCapture(11, textBox => searchBox = (Syncfusion.Blazor.Inputs.SfTextBox)textBox);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// An icon-only button that calls searchEntity, which reads the search text set by the box.
        /// </summary>
        private void AddSearchButton(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<SfButton>(0);
            builder.AddComponentParameter(1, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, searchEntity));
            builder.AddComponentParameter(2, "CssClass", "mb-1 mt-1 e-flat");
            builder.AddComponentParameter(3, "IsPrimary", true);
            builder.AddComponentParameter(4, "ChildContent", (RenderFragment)(icon =>
                icon.AddMarkupContent(0, "<i class=\"fa fa-search fa-sm\" aria-hidden=\"true\"></i>")));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Visible is sent only when a value is given, so null leaves the toolbar item's own
        /// default. The empty Text makes the button show just its prefix icon. capture receives the
        /// typed item so the caller can keep it in a field.
        /// </summary>
        private void AddToolbarButton(RenderTreeBuilder builder, int sequence, bool? visible, string tooltipText, string id,
            Action<Syncfusion.Blazor.Navigations.ClickEventArgs> onClick, string prefixIcon, Action<Syncfusion.Blazor.Navigations.ToolbarItem> capture)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItem>(0);
            if (visible.HasValue)
                builder.AddComponentParameter(1, "Visible", visible.Value);
            builder.AddComponentParameter(2, "TooltipText", tooltipText);
            builder.AddComponentParameter(3, "Type", Syncfusion.Blazor.Navigations.ItemType.Button);
            builder.AddComponentParameter(4, "Id", id);
            builder.AddComponentParameter(5, "OnClick", EventCallback.Factory.Create<Syncfusion.Blazor.Navigations.ClickEventArgs>(this, onClick));
            builder.AddComponentParameter(6, "PrefixIcon", prefixIcon);
            builder.AddComponentParameter(7, "Text", "");
            builder.AddComponentReferenceCapture(8, item => capture((Syncfusion.Blazor.Navigations.ToolbarItem)item));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Every filter-panel button is built the same way; only its text, classes and handler
        /// differ.
        /// </summary>
        private void AddFilterButton(RenderTreeBuilder builder, int sequence, string content, string cssClass, Action onClick)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<SfButton>(0);
            builder.AddComponentParameter(1, "Content", content);
            builder.AddComponentParameter(2, "CssClass", cssClass);
            builder.AddComponentParameter(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// A generic two-way bound SfDropDownList. Optional settings are sent only when they differ
        /// from this method's defaults; omitted ones fall back to the component's own defaults.
        /// valueField and textField name the properties of TItem used for the stored value and the
        /// shown text.
        /// </summary>
        private void AddFilterDropDown<TValue, TItem>(RenderTreeBuilder builder, int sequence, string placeholder, IEnumerable<TItem> dataSource,
            TValue value, Action<TValue> valueChanged, Expression<Func<TValue>> valueExpression,
            Action<Syncfusion.Blazor.DropDowns.ChangeEventArgs<TValue, TItem>> onChange, Action<Syncfusion.Blazor.DropDowns.SelectEventArgs<TItem>> onSelect,
            string valueField, string textField, Action<SfDropDownList<TValue, TItem>> capture,
            bool showClearButton = true, bool disableFiltering = false, RenderFragment noRecordsTemplate = null,
            string id = null, string width = null)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<SfDropDownList<TValue, TItem>>(0);
            builder.AddComponentParameter(1, "EnableVirtualization", false);
            if (id != null)
                builder.AddComponentParameter(2, "ID", id);
            if (width != null)
                builder.AddComponentParameter(3, "Width", width);
            if (disableFiltering)
                builder.AddComponentParameter(4, "AllowFiltering", false);
            if (showClearButton)
                builder.AddComponentParameter(5, "ShowClearButton", true);
            builder.AddComponentParameter(6, "Placeholder", placeholder);
            builder.AddComponentParameter(7, "DataSource", dataSource);
            // Value, ValueChanged and ValueExpression together do what a bind on Value would do.
            // valueChanged receives the new value, and because this component is the receiver, it
            // re-renders afterwards.
            builder.AddComponentParameter(8, "Value", value);
            builder.AddComponentParameter(9, "ValueChanged", EventCallback.Factory.Create<TValue>(this, valueChanged));
            builder.AddComponentParameter(10, "ValueExpression", valueExpression);
            builder.AddComponentParameter(11, "ChildContent", (RenderFragment)(settings =>
            {
                // The templates component is emitted only when a NoRecordsTemplate is supplied, so
                // the other drop-downs keep the default empty-list text.
                if (noRecordsTemplate != null)
                {
                    settings.OpenComponent<DropDownListTemplates<TItem>>(0);
                    settings.AddComponentParameter(1, "NoRecordsTemplate", noRecordsTemplate);
                    settings.CloseComponent();
                }

                settings.OpenComponent<DropDownListEvents<TValue, TItem>>(2);
                settings.AddComponentParameter(3, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<TValue, TItem>>(this, onChange));
                // OnValueSelect is wired only when onSelect is non-null; Quick View passes null,
                // so only its ValueChange handler runs.
                if (onSelect != null)
                    settings.AddComponentParameter(4, "OnValueSelect", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.SelectEventArgs<TItem>>(this, onSelect));
                settings.CloseComponent();

                settings.OpenComponent<DropDownListFieldSettings>(5);
                settings.AddComponentParameter(6, "Value", valueField);
                settings.AddComponentParameter(7, "Text", textField);
                settings.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(12, component => capture((SfDropDownList<TValue, TItem>)component));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Static because it reads no instance state; visibility and header are worked out by the
        /// caller and passed in. Format is sent only when given, for example C2 or N2.
        /// </summary>
        private static void AddGridColumn(RenderTreeBuilder builder, int sequence, string field, ColumnType type, string uid,
            bool visible, string headerText, string width, bool autoFit = false, string format = null,
            bool displayAsCheckBox = false, bool sortAndFilter = true)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<GridColumn>(0);
            builder.AddComponentParameter(1, "Field", field);
            // Turning this off sets both AllowSorting and AllowFiltering to false for the column.
            if (!sortAndFilter)
            {
                builder.AddComponentParameter(2, "AllowSorting", false);
                builder.AddComponentParameter(3, "AllowFiltering", false);
            }
            if (autoFit)
                builder.AddComponentParameter(4, "AutoFit", true);
            builder.AddComponentParameter(5, "Type", type);
            if (format != null)
                builder.AddComponentParameter(6, "Format", format);
            builder.AddComponentParameter(7, "Uid", uid);
            builder.AddComponentParameter(8, "Visible", visible);
            builder.AddComponentParameter(9, "HeaderText", headerText);
            if (displayAsCheckBox)
                builder.AddComponentParameter(10, "DisplayAsCheckBox", true);
            builder.AddComponentParameter(11, "Width", width);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Supplies a value under a name, so descendants can receive it through a cascading
        /// parameter with the same name. Callers nest these calls by building the next
        /// CascadingValue inside the childContent fragment of the previous one.
        /// </summary>
        private static void AddCascadingValue<TValue>(RenderTreeBuilder builder, int sequence, TValue value, string name, RenderFragment childContent)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<CascadingValue<TValue>>(0);
            builder.AddComponentParameter(1, "Value", value);
            builder.AddComponentParameter(2, "Name", name);
            builder.AddComponentParameter(3, "ChildContent", childContent);
            builder.CloseComponent();
            builder.CloseRegion();
        }
    }
}
