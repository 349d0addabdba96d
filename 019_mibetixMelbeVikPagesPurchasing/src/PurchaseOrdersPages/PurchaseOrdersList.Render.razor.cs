/*
 * Builds the purchase order list page by hand with RenderTreeBuilder calls instead of Razor
 * markup. A toast, a spinner, the alert and confirm dialogs and the style block go into every
 * render. Everything else waits for GridData to be non-null: a header row with New, Export, Quick
 * View, search and pager controls, then a Syncfusion grid in the wide layout or a grouped list box
 * in the narrow one. Small helpers such as AddPager, AddPagerButton, AddSearchBox and
 * AddDataColumn wrap their frames in regions so they can be called from several places. Component
 * references are captured into fields as they render, so each field is only set after a render
 * that includes its branch. State flags and permission checks decide which branches appear on each
 * pass.
 */
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.Data;
using System.Text.Json;
using mibetix.Global;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using Microsoft.JSInterop;
using mibetix.shared;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.DropDowns;
using System.Linq.Expressions;
using mibetix.Administration.AdminPages;
using System.Drawing;
using Microsoft.AspNetCore.Components.Forms;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using ColumnType = Syncfusion.Blazor.Grids.ColumnType;
// The grid's column names come from the export shape of a purchase order, the fields of PurchaseOrdersSimplified (the grid's rows).
using PurchaseOrdersExport = mibetix.shared.ModelsEx.PurchaseOrdersSimplified;

namespace mibetix.MelbeVik.Pages.Purchasing.PurchaseOrdersPages
{
    //Listing all PurchaseOrders 
    public partial class PurchaseOrdersList : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Raw CSS that BuildRenderTree appends as markup at the end of every render. The spinner
        /// rules whiten the loader text, the QuickView and QuickView2 IDs pick the quick view
        /// colours, and the two .screenwidth media queries take 220px off the content height on
        /// wide windows and 190px on narrow ones.
        /// </summary>
        private const string PageStyles = @"<style>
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

        #menuFInvoices > .e-dropdown-btn.e-btn {
            background: transparent;
        }

        body {
            overflow-y: hidden;
        }

        .col-md {
            padding-left: 2px;
            padding-left: 17px;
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

        @media only screen and (min-width: 768px) {

            .screenwidth {
                height: calc(100% - 220px);
                width: 100%;
                width: 98vw;
            }
        }

        .e-fontover{
            font-family: 'Font Awesome 6 Pro' !important;
        }

        .SearchOperationsDDDCsm {
            color: white !important;
            background: transparent !important;
            margin-top: 4px;
            border-color: white !important;
        }

        @media only screen and (max-width: 767px) {
            .custIconSize{
                line-height: 0em !important;
            }
        }

        .e-listbox-wrapper .e-list-group-item, .e-listbox-container .e-list-group-item {
            background-color:#FAFFAFA;
        }

        @media only screen and (max-width: 767px) {

            .screenwidth {
                height: calc(100% - 190px);
                width: 100%;
            }
        }

        .e-down::before {
            content: '\e969';
        }

        .e-checkbox-wrapper {
            margin: 5px 0 5px 0;
            display: block;
        }

        #dropDownFilterInvoices {
            margin: 10px;
            min-width: 300px;
        }
    </style>";

        /// <summary>
        /// Builds the whole page by hand. Every sequence number is a fixed literal tied to its call
        /// site, so Blazor's diff can match each frame across renders. Never compute these numbers
        /// or reuse one for a different frame: that makes the diff rebuild or mismatch components,
        /// dropping their state and captured references.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The phone layout is chosen when the code runs on Android or iOS, or when the window
            // is 767px wide or less. The 767/768 split matches the max-width and min-width media
            // queries in PageStyles, so the markup and the CSS switch at the same width.
            bool isMobile = OperatingSystem.IsAndroid() || OperatingSystem.IsIOS();
            // A desktop browser at 1024px gives isMobile false and isWideScreen true. At 767px
            // isWideScreen turns false while isMobile stays false, so that window gets the phone
            // list and pager but still the dark h2 heading and the QuickView2 ID, which test
            // isMobile rather than isWideScreen.
            bool isWideScreen = !isMobile && windowWidth > 767;

            // The subscription wrapper is only in the tree while canshowSub is true. wrapSub is
            // therefore only assigned after a render with the flag set.
            if (canshowSub)
            {
                // Sequence 0 sits inside a conditional branch, so Blazor sees the frame come and
                // go, and each time canshowSub turns true again a fresh dialog instance is created
                // with no state left from before.
                builder.OpenComponent<WrapperSubscriptionDialog>(0);
                // The close callback is passed as a plain Action<bool>, not an EventCallback, so
                // the dialog calls wrapClose directly. Any re-render of this page after closing
                // has to come from wrapClose itself.
                builder.AddComponentParameter(1, "dialogClosed", new Action<bool>(wrapClose));
                // The cast assumes the captured component is the WrapperSubscriptionDialog opened
                // just above. Blazor runs the capture after the component is created, not during
                // this method.
                builder.AddComponentReferenceCapture(2, value => wrapSub = (WrapperSubscriptionDialog)value);
                builder.CloseComponent();
            }

            // The toast and its reference ToastObj2 are always rendered, so code can show a
            // message before the grid data has loaded.
            builder.OpenComponent<SfToast>(3);
            // Title, timeout, icon and content are plain parameters read at each render. Changing
            // ToastContent2 and re-rendering therefore changes the text of the next toast.
            builder.AddComponentParameter(4, "Title", "Info");
            // The value is in milliseconds, so 5000 hides the toast after five seconds.
            builder.AddComponentParameter(5, "Timeout", 5000);
            builder.AddComponentParameter(6, "Icon", "e-meeting");
            // ToastContent2 supplies the body text, while the title stays fixed as "Info".
            builder.AddComponentParameter(7, "Content", ToastContent2);
            // FadeIn and FadeOut live inside ToastAnimationSettings, and the position sits next to
            // it. Each nested fragment starts its sequence numbers at 0 because it is a separate
            // frame list.
            builder.AddComponentParameter(8, "ChildContent", new RenderFragment(toast =>
            {
                // The animation settings component takes its show and hide effects as its own
                // child content, so it needs a nested fragment rather than direct parameters.
                toast.OpenComponent<ToastAnimationSettings>(0);
                toast.AddComponentParameter(1, "ChildContent", new RenderFragment(animation =>
                {
                    animation.OpenComponent<ToastShowAnimationSettings>(0);
                    animation.AddComponentParameter(1, "Effect", ToastEffect.FadeIn);
                    animation.CloseComponent();
                    // The hide settings continue the same fragment's numbering at 2 and 3, after
                    // the show settings used 0 and 1.
                    animation.OpenComponent<ToastHideAnimationSettings>(2);
                    animation.AddComponentParameter(3, "Effect", ToastEffect.FadeOut);
                    animation.CloseComponent();
                }));
                toast.CloseComponent();
                // ToastPosition uses sequence 2 because 0 and 1 belong to the animation settings
                // in this same fragment. Only X is set, so the vertical position is left to the
                // toast's default.
                toast.OpenComponent<ToastPosition>(2);
                toast.AddComponentParameter(3, "X", "Right");
                toast.CloseComponent();
            }));
            // ToastObj2 is the handle the page's other methods use to show the toast. Because the
            // toast is outside every conditional, the field is set after the first render.
            builder.AddComponentReferenceCapture(9, value => ToastObj2 = (SfToast)value);
            builder.CloseComponent();

            // The spinner is always present, so SpinnerObj can be used during loading while
            // GridData is still null.
            builder.OpenElement(10, "div");
            // This is static markup with no attributes that change, so the diff never touches it
            // after the first render.
            builder.AddMarkupContent(11, "<div id=\"containerT\"></div>");
            builder.OpenComponent<SfSpinner>(12);
            // Size and ZIndex are passed as strings, as the spinner parameters are typed here. A
            // stacking value of 6000 keeps the overlay above the page content.
            builder.AddComponentParameter(13, "Size", "80");
            builder.AddComponentParameter(14, "ZIndex", "6000");
            // e-spin-overlay and overlaybg give the spinner a covering overlay. The e-customClass
            // rules in PageStyles do not apply here, because that class is not in this CssClass.
            builder.AddComponentParameter(15, "CssClass", "e-spin-overlay overlaybg");
            builder.AddComponentParameter(16, "ChildContent", new RenderFragment(spinner =>
            {
                // SpinnerTemplates replaces the spinner's built-in animation with the CubeLoader
                // component, so loading looks the same as the loader shown while GridData is null.
                spinner.OpenComponent<SpinnerTemplates>(0);
                spinner.AddComponentParameter(1, "Template", new RenderFragment(template =>
                {
                    template.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.CubeLoader>(0);
                    template.CloseComponent();
                }));
                spinner.CloseComponent();
            }));
            // SpinnerObj is captured outside any condition, so it can be shown and hidden while
            // data loads.
            builder.AddComponentReferenceCapture(17, value => SpinnerObj = (SfSpinner)value);
            builder.CloseComponent();
            builder.CloseElement();

            // The alert and confirm dialogs are rendered on every pass, so AlertDialogs and
            // ConfirmDialogs are assigned after the first render whatever the data state.
            builder.OpenComponent<AlertDialog>(18);
            // diagClosedAlert receives the bool that AlertDialog reports on closing.
            builder.AddComponentParameter(19, "dialogClosed", new Action<bool>(diagClosedAlert));
            builder.AddComponentReferenceCapture(20, value => AlertDialogs = (AlertDialog)value);
            builder.CloseComponent();

            // ConfirmDialog has its own sequence block, 21 to 23, right after the alert's 18 to
            // 20, so the two dialogs never swap identity in the diff.
            builder.OpenComponent<ConfirmDialog>(21);
            // The confirm result goes to diagConfirmClosedCloneAlert. Any code that opens
            // ConfirmDialogs for another purpose ends up in that same handler.
            builder.AddComponentParameter(22, "dialogClosed", new Action<bool>(diagConfirmClosedCloneAlert));
            builder.AddComponentReferenceCapture(23, value => ConfirmDialogs = (ConfirmDialog)value);
            builder.CloseComponent();

            // The accounts export dialog only exists while renderaccounts is true. AccountsDialogs
            // is stale or unset otherwise.
            if (renderaccounts)
            {
                // Because the branch is conditional, turning renderaccounts off removes the
                // AccountsExport instance, and turning it on again builds a new one.
                builder.OpenComponent<AccountsExport>(24);
                // diagAccountsClosed receives the dialog's bool result through a plain Action,
                // like the other dialogs on this page.
                builder.AddComponentParameter(25, "dialogClosed", new Action<bool>(diagAccountsClosed));
                builder.AddComponentReferenceCapture(26, value => AccountsDialogs = (AccountsExport)value);
                builder.CloseComponent();
            }

            // The heading only appears once data is present, so the loader shows on its own while
            // GridData is null. Desktop gets a dark h2 and mobile a white h3.
            if (GridData != null)
            {
                if (!isMobile)
                {
                    // Static heading markup. Only its colour and tag differ from the mobile
                    // variant, and each variant keeps its own sequence number.
                    builder.AddMarkupContent(27, "<h2 style=\"color: #212529;font-weight: 400;\">Purchase Orders</h2>");
                }
                else
                {
                    // The white h3 is meant to sit on the darker mobile background, matching the
                    // white pager text and search styling in the narrow layout.
                    builder.AddMarkupContent(28, "<h3 style=\"color: #ffffff;font-weight: 400;\">Purchase Orders</h3>");
                }
            }

            // A null GridData means "not loaded yet" and shows the loader. An empty list is not
            // null, so it renders the grid or list with its empty template.
            if (GridData == null)
            {
                // The loader has no parameters. It is simply present until GridData is assigned,
                // and the next render swaps it for the content below.
                builder.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.CubeLoader>(29);
                builder.CloseComponent();
            }
            else
            {
                // The outer wrapper takes the full viewport height. The screenwidth div inside it
                // gets a reduced height from the PageStyles media queries, which leaves room above
                // for the header.
                builder.OpenElement(30, "div");
                builder.AddAttribute(31, "style", "height:100vh;width:100%;");
                builder.OpenElement(32, "div");
                // control-section screenwidth is the class the PageStyles media queries size: 100%
                // minus 220px on wide windows and 100% minus 190px on narrow ones.
                builder.AddAttribute(33, "class", "control-section screenwidth");
                builder.OpenElement(34, "div");
                builder.AddAttribute(35, "style", "height:100%;");
                // content-wrapper and the next div both take 100% height, so the grid's Height of
                // 100% resolves against the screenwidth box.
                builder.AddAttribute(36, "class", "content-wrapper");
                builder.OpenElement(37, "div");
                builder.AddAttribute(38, "style", "height:100%;");

                // Delete and clone dialogs get the selection through a cascading value named
                // "selectedConts". The name must match the receiving parameter in those dialogs,
                // or they get nothing.
                if (CanRenderDelete)
                {
                    // CascadingValue passes the selectedConts reference. When the list changes,
                    // the parent must re-render for the dialog to see the new value.
                    builder.OpenComponent<CascadingValue<List<PurchaseOrdersSimplified>>>(39);
                    // Both dialogs receive the same selectedConts list object. Only the parent's
                    // re-render passes a changed value on; changing the list in place alone does
                    // not.
                    builder.AddComponentParameter(40, "Value", selectedConts);
                    builder.AddComponentParameter(41, "Name", "selectedConts");
                    builder.AddComponentParameter(42, "ChildContent", new RenderFragment(dialog =>
                    {
                        dialog.OpenComponent<PurchaseOrdersDelete>(0);
                        // The delete dialog reports back a List<PurchaseOrders>, a different type
                        // from the simplified rows it is given, and deleteDialogClosed receives
                        // that list.
                        dialog.AddComponentParameter(1, "dialogClosed", new Action<List<PurchaseOrders>>(deleteDialogClosed));
                        // DeleteDialog is captured inside the cascading value's child content, so
                        // it is only set while CanRenderDelete is true.
                        dialog.AddComponentReferenceCapture(2, value => DeleteDialog = (PurchaseOrdersDelete)value);
                        dialog.CloseComponent();
                    }));
                    builder.CloseComponent();
                }
                if (CanRenderClone)
                {
                    // Same cascading setup as for delete, under a separate sequence block so the
                    // two dialogs can be shown independently.
                    builder.OpenComponent<CascadingValue<List<PurchaseOrdersSimplified>>>(43);
                    builder.AddComponentParameter(44, "Value", selectedConts);
                    builder.AddComponentParameter(45, "Name", "selectedConts");
                    builder.AddComponentParameter(46, "ChildContent", new RenderFragment(dialog =>
                    {
                        dialog.OpenComponent<PurchaseOrdersClone>(0);
                        // Unlike delete, the clone dialog reports only a bool to
                        // cloneDialogClosed.
                        dialog.AddComponentParameter(1, "dialogClosed", new Action<bool>(cloneDialogClosed));
                        dialog.AddComponentReferenceCapture(2, value => CloneDialog = (PurchaseOrdersClone)value);
                        dialog.CloseComponent();
                    }));
                    builder.CloseComponent();
                }

                // This row holds the left button column and, beside it, either the wide pager
                // column or the narrow search-and-pager column.
                builder.OpenElement(47, "div");
                // On mobile the bottom margin is dropped to 0 to save vertical space. Desktop
                // keeps 20px above the grid.
                builder.AddAttribute(48, "style", isMobile ? "margin-bottom: 0px;width: 98vw;margin-left: -9px;" : "margin-bottom: 20px;width: 98vw;margin-left: -9px;");
                // Bootstrap's row class lays the left column and the pager or search column out
                // side by side.
                builder.AddAttribute(49, "class", "row");

                builder.OpenElement(50, "div");
                builder.AddAttribute(51, "class", "col-1");
                // The left column keeps at least 400px so New, Export and Quick View stay on one
                // line.
                builder.AddAttribute(52, "style", "min-width:400px");
                // The New button only renders with the permission. newButton is left unassigned
                // when the permission is missing.
                if (permissionsMethods.GetInvoicesNewP())
                {
                    builder.OpenComponent<SfButton>(53);
                    // EventCallback.Factory.Create with this as the receiver makes Blazor
                    // re-render this page after newEntity finishes.
                    builder.AddComponentParameter(54, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, newEntity));
                    // newDisabled is read on each render, so setting it and re-rendering turns the
                    // New button on or off.
                    builder.AddComponentParameter(55, "Disabled", newDisabled);
                    builder.AddComponentParameter(56, "Content", "New");
                    builder.AddComponentParameter(57, "CssClass", "e-success e-large mr-2");
                    builder.AddComponentParameter(58, "IsPrimary", true);
                    // newButton is captured for direct calls on the button from the page's other
                    // methods.
                    builder.AddComponentReferenceCapture(59, value => newButton = (SfButton)value);
                    builder.CloseComponent();
                }
                // Export needs both the permission and the wide layout. Phones never get this
                // button.
                if (permissionsMethods.GetInvoicesExportP() && isWideScreen)
                {
                    // The ID ExportOperationsDDDInv and the class ExportOperationsDDDCInv are
                    // fixed strings that other code or styles may select by.
                    builder.OpenComponent<SfDropDownButton>(60);
                    builder.AddComponentParameter(61, "ID", "ExportOperationsDDDInv");
                    builder.AddComponentParameter(62, "Content", "Export");
                    builder.AddComponentParameter(63, "CssClass", "ExportOperationsDDDCInv");
                    // exportItems supplies the menu entries. exportClick receives the chosen item
                    // through the ItemSelected event below.
                    builder.AddComponentParameter(64, "Items", exportItems);
                    builder.AddComponentParameter(65, "ChildContent", new RenderFragment(events =>
                    {
                        events.OpenComponent<DropDownButtonEvents>(0);
                        // The events component must be the dropdown's child content for
                        // ItemSelected to be wired. exportClick runs through an EventCallback, so
                        // the page re-renders afterwards.
                        events.AddComponentParameter(1, "ItemSelected", EventCallback.Factory.Create<Syncfusion.Blazor.SplitButtons.MenuEventArgs>(this, exportClick));
                        events.CloseComponent();
                    }));
                    // ExportOperationsDDInv stays unassigned on phones and for users without the
                    // export permission.
                    builder.AddComponentReferenceCapture(66, value => ExportOperationsDDInv = (SfDropDownButton)value);
                    builder.CloseComponent();
                }
                // The quick view list and the search controls are both gated on CCg being
                // non-zero.
                if (CCg != 0)
                {
                    // The list's value type is string and its items are Filter objects, mapped by
                    // the field settings below to the ID and Text properties.
                    builder.OpenComponent<SfDropDownList<string, Filter>>(67);
                    // With virtualization off, every entry in quickViewData renders into the popup
                    // at once.
                    builder.AddComponentParameter(68, "EnableVirtualization", false);
                    // The IDs QuickView and QuickView2 pick different text colours in PageStyles:
                    // white on mobile, dark on desktop.
                    builder.AddComponentParameter(69, "ID", isMobile ? "QuickView" : "QuickView2");
                    builder.AddComponentParameter(70, "Width", "250px");
                    builder.AddComponentParameter(71, "Placeholder", "Quick View");
                    builder.AddComponentParameter(72, "DataSource", quickViewData);
                    builder.AddComponentParameter(73, "Value", QuickViewVal);
                    // ValueChanged stores the value and re-renders the page. The separate
                    // ValueChange event below calls quickViewChange with the full change details.
                    builder.AddComponentParameter(74, "ValueChanged", EventCallback.Factory.Create<string>(this, value => QuickViewVal = value));
                    // The ValueExpression is what @bind-Value would generate. It identifies
                    // QuickViewVal as the bound field for the component.
                    builder.AddComponentParameter(75, "ValueExpression", (Expression<Func<string>>)(() => QuickViewVal));
                    builder.AddComponentParameter(76, "ChildContent", new RenderFragment(settings =>
                    {
                        settings.OpenComponent<DropDownListEvents<string, Filter>>(0);
                        settings.AddComponentParameter(1, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<string, Filter>>(this, quickViewChange));
                        settings.CloseComponent();
                        settings.OpenComponent<DropDownListFieldSettings>(2);
                        // Value maps to Filter.ID and Text to Filter.Text. Renaming either
                        // property breaks the list's display and binding without a compile error.
                        settings.AddComponentParameter(3, "Value", "ID");
                        settings.AddComponentParameter(4, "Text", "Text");
                        settings.CloseComponent();
                    }));
                    // QuickViewDD is only captured while CCg is non-zero.
                    builder.AddComponentReferenceCapture(77, value => QuickViewDD = (SfDropDownList<string, Filter>)value);
                    builder.CloseComponent();
                }
                // This closes the left button column opened at sequence 50.
                builder.CloseElement();

                if (isWideScreen)
                {
                    builder.OpenElement(78, "div");
                    // The pageGapOpen or pageGapClosed class follows menuState, shifting the pager
                    // to allow for the side menu.
                    builder.AddAttribute(79, "class", "col text-right " + (menuState ? "pageGapOpen" : "pageGapClosed"));
                    builder.AddAttribute(80, "style", "min-width:300px;");
                    // The pager is only drawn when there is more than one page. A single page or
                    // zero pages shows no navigation.
                    if (noPages > 1)
                    {
                        // The desktop pager shows first/last buttons and "n of m" in black. The
                        // mobile variant below drops the end buttons and uses "n / m" in white.
                        AddPager(builder, 81, true, " of ", "color:black");
                    }
                    builder.CloseElement();
                }
                else
                {
                    // The narrow layout puts search and pager in a left-aligned column inside its
                    // own row. There are no first and last buttons here.
                    builder.OpenElement(82, "div");
                    builder.AddAttribute(83, "class", "col text-left");
                    builder.AddAttribute(84, "style", "min-width:300px; margin-right:0px;margin-left: 15px;");
                    builder.OpenElement(85, "div");
                    builder.AddAttribute(86, "class", "row");
                    builder.OpenElement(87, "div");
                    builder.AddAttribute(88, "class", "col");
                    builder.AddAttribute(89, "style", "justify-content:right; text-align:right");
                    if (CCg != 0)
                    {
                        // A white row so the search box and button show against the mobile
                        // background.
                        builder.OpenElement(90, "div");
                        builder.AddAttribute(91, "class", "row");
                        builder.AddAttribute(92, "style", "color:white");
                        builder.OpenElement(93, "div");
                        // The mobile search box gets a fixed 116px width and no placeholder. The
                        // toolbar version passes a null width so the toolbar item sizes it.
                        AddSearchBox(builder, 94, "116px", "", "SearchOperationsDDDCsm");
                        builder.CloseElement();
                        // The search button is wrapped in a div so its tooltip comes from the
                        // div's title attribute.
                        builder.OpenElement(95, "div");
                        builder.AddAttribute(96, "title", "Search using entered text");
                        // AddSearchButton uses its own region, so sequence 97 is the only number
                        // it takes in this builder.
                        AddSearchButton(builder, 97);
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                    builder.CloseElement();
                    if (noPages > 1)
                    {
                        // On phones the pager sits under the search row, in the same left-aligned
                        // column.
                        AddPager(builder, 98, false, " / ", "color:white");
                    }
                    // These two closes end the inner row opened at 85 and the text-left column
                    // opened at 82.
                    builder.CloseElement();
                    builder.CloseElement();
                }
                // This closes the header row div opened at sequence 47.
                builder.CloseElement();

                // Content area for the grid or the list. It is rendered even while CanRender is
                // false, as an empty container.
                builder.OpenElement(99, "div");
                // The grid width class only accounts for the side menu in the wide layout. Phones
                // always use the full width.
                builder.AddAttribute(100, "class", menuState && isWideScreen ? "gridWidthDynamicMenu" : "gridWidthDynamicFull");
                // The 100px minimum height keeps the area visible even when the screenwidth height
                // comes out very small.
                builder.AddAttribute(101, "style", "height:100%; min-height:100px");
                // Nothing goes inside the content area until CanRender is true, even when GridData
                // is already loaded.
                if (CanRender)
                {
                    //for iphone and android a list is shown instead of the grid
                    if (isWideScreen)
                    {
                        // The grid's rows are PurchaseOrdersSimplified, the same type the columns
                        // name through the PurchaseOrdersExport alias.
                        builder.OpenComponent<SfGrid<PurchaseOrdersSimplified>>(102);
                        builder.AddComponentParameter(103, "ID", "AppDGInvoice");
                        // Paging and sorting are handled inside the grid. The page counters
                        // noPages and currentPage are separate fields drawn by AddPager.
                        builder.AddComponentParameter(104, "AllowPaging", true);
                        builder.AddComponentParameter(105, "AllowSorting", true);
                        // PrintMode.AllPages prints every page of the data source, not just the
                        // visible page.
                        builder.AddComponentParameter(106, "GridPrintMode", PrintMode.AllPages);
                        builder.AddComponentParameter(107, "GridLines", GridLine.Both);
                        builder.AddComponentParameter(108, "AllowMultiSorting", true);
                        // Column resizing is off at grid level. Widths come from each column's
                        // Width and AutoFit.
                        builder.AddComponentParameter(109, "AllowResizing", false);
                        // GridData is passed by reference. Replacing the field and re-rendering
                        // gives the grid its new data.
                        builder.AddComponentParameter(110, "DataSource", GridData);
                        builder.AddComponentParameter(111, "Height", "100%");
                        builder.AddComponentParameter(112, "AllowExcelExport", true);
                        builder.AddComponentParameter(113, "AllowGrouping", false);
                        // Built-in filtering and grouping are off. Filtering runs through the
                        // toolbar filter popup built in BuildFilterPopup.
                        builder.AddComponentParameter(114, "AllowFiltering", false);
                        builder.AddComponentParameter(115, "ShowColumnMenu", false);
                        builder.AddComponentParameter(116, "EnableVirtualization", false);
                        // The column chooser opens through the toolbar item with Id C rather than
                        // the grid's own toolbar button.
                        builder.AddComponentParameter(117, "ShowColumnChooser", true);
                        // EnablePersistence keeps column order, visibility and sort in browser
                        // storage under this grid ID. Renaming "AppDGInvoice" loses the saved
                        // layouts.
                        builder.AddComponentParameter(118, "EnablePersistence", true);
                        // BuildGridContent supplies templates, events, selection, toolbar and
                        // columns as the grid's child content.
                        builder.AddComponentParameter(119, "ChildContent", new RenderFragment(BuildGridContent));
                        // mainDataGrid is only set in the wide layout. Narrow renders assign
                        // gridList instead.
                        builder.AddComponentReferenceCapture(120, value => mainDataGrid = (SfGrid<PurchaseOrdersSimplified>)value);
                        builder.CloseComponent();
                    }
                    else
                    {
                        // The phone list binds to the same GridData as the grid, so one data load
                        // serves both layouts.
                        BuildListBox(builder, 121);
                    }
                }
                builder.CloseElement();

                // The desktop pager is drawn a second time under the grid. The same AddPager call
                // works here because OpenRegion gives it its own sequence space.
                if (isWideScreen)
                {
                    // This bottom pager row mirrors the top one, with a 10px gap under the grid.
                    builder.OpenElement(122, "div");
                    builder.AddAttribute(123, "style", "margin-top: 10px; width: 98vw;");
                    builder.AddAttribute(124, "class", "row");
                    builder.OpenElement(125, "div");
                    // It uses the same menuState-based gap class as the top pager, so both line
                    // up.
                    builder.AddAttribute(126, "class", "col text-right " + (menuState ? "pageGapOpen" : "pageGapClosed"));
                    builder.AddAttribute(127, "style", "min-width:300px;");
                    if (noPages > 1)
                    {
                        AddPager(builder, 128, true, " of ", "color:black");
                    }
                    builder.CloseElement();
                    builder.CloseElement();
                }

                // These four closes pair with the four nested divs opened at the start of the data
                // branch. The count must stay in step if a wrapper is added or removed.
                builder.CloseElement();
                // The four closes run innermost first: the height:100% div, content-wrapper,
                // control-section and the 100vh wrapper.
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }

            // The style block is emitted last and on every render, so the spinner and loader
            // styling also applies before data arrives.
            builder.AddMarkupContent(129, PageStyles);
        }

        /// <summary>
        /// Renders one pager strip. It is wrapped in a region so it can be called more than once
        /// per render with its internal sequences starting at 0.
        /// </summary>
        private void AddPager(RenderTreeBuilder builder, int sequence, bool showEnds, string separator, string textStyle)
        {
            // With noPages 3 and currentPage 1, atFirst is true and atLast false, so First and
            // Back get no handler and Next and Last work.
            bool atFirst = currentPage == 1;
            // ">=" also disables Next and Last when currentPage has run past noPages. For example,
            // with noPages 3 and currentPage 3, Next and Last are off.
            bool atLast = currentPage >= noPages;

            // The region resets numbering to 0 inside, so the top and bottom pagers can share this
            // code in one render without clashing sequences.
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            // pager-display mb-2 is the same class on every pager, whether top, bottom or mobile.
            builder.AddAttribute(1, "class", "pager-display mb-2");
            if (showEnds)
            {
                // First is always drawn flat. Only its enabled state changes with atFirst.
                AddPagerButton(builder, 2, "e-round e-flat", "fas fa-chevron-double-left custIconSize", !atFirst, MoveFirst);
            }
            // The Back button shows as flat on page 1 and as outlined otherwise, as a visual cue
            // that it is inactive.
            AddPagerButton(builder, 3, atFirst ? "e-round e-flat" : "e-round e-outline", "fas fa-chevron-left custIconSize", !atFirst, MoveBack);

            // The span shows for example "2 of 5" on desktop and "2 / 5" on mobile. The page
            // numbers and separator are separate content frames.
            builder.OpenElement(4, "span");
            builder.AddAttribute(5, "class", "ml-2 mr-2");
            builder.AddAttribute(6, "style", textStyle);
            // currentPage and noPages are added as ints, so Blazor formats them with the current
            // culture.
            builder.AddContent(7, currentPage);
            builder.AddContent(8, separator);
            builder.AddContent(9, noPages);
            builder.CloseElement();

            // Next is always outlined. It becomes primary and clickable only while atLast is
            // false.
            AddPagerButton(builder, 10, "e-round e-outline", "fas fa-chevron-right custIconSize", !atLast, MoveNext);
            if (showEnds)
            {
                // Last sits at sequence 11 after Next at 10. On mobile, sequences 2 and 11 are
                // never emitted, and the region keeps that harmless.
                AddPagerButton(builder, 11, "e-round e-flat", "fas fa-chevron-double-right custIconSize", !atLast, MoveLast);
            }
            builder.CloseElement();
            // Closing the region returns the outer builder to its own numbering for whatever
            // follows the pager.
            builder.CloseRegion();
        }

        /// <summary>
        /// butdis disables every pager button at once. A button that is not enabled also gets no
        /// click handler and is not primary, so it does nothing even when butdis is false.
        /// </summary>
        private void AddPagerButton(RenderTreeBuilder builder, int sequence, string cssClass, string iconCss, bool enabled, System.Action onClick)
        {
            // Each button has its own region, so the fixed internal numbers 0 to 5 do not collide
            // between the four buttons of one pager.
            builder.OpenRegion(sequence);
            builder.OpenComponent<SfButton>(0);
            // Disabled comes from butdis for every button, whatever the enabled argument says.
            builder.AddComponentParameter(1, "Disabled", butdis);
            if (enabled)
            {
                // IsPrimary is left out rather than set to false when not enabled. The frame at
                // sequence 2 is then absent, and the button falls back to its default style.
                builder.AddComponentParameter(2, "IsPrimary", true);
            }
            builder.AddComponentParameter(3, "CssClass", cssClass);
            builder.AddComponentParameter(4, "IconCss", iconCss);
            if (enabled)
            {
                // Without this frame the button has no click handler at all, so clicking a
                // disabled-looking First or Back on page 1 does nothing.
                builder.AddComponentParameter(5, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
            }
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Builds one search text box bound to searchName. It is called once for the narrow layout
        /// and once inside the grid toolbar template.
        /// </summary>
        private void AddSearchBox(RenderTreeBuilder builder, int sequence, string width, string placeholder, string cssClass)
        {
            builder.OpenRegion(sequence);
            // The narrow box lives in the narrow layout and the toolbar box inside the grid, so at
            // most one is in the tree at a time.
            builder.OpenComponent<SfTextBox>(0);
            // A null width leaves the text box width to its container; the toolbar search relies
            // on this. An empty string would still be passed on.
            if (width != null)
            {
                builder.AddComponentParameter(1, "Width", width);
            }
            // The mobile call passes an empty placeholder and the toolbar call passes "Search".
            builder.AddComponentParameter(2, "Placeholder", placeholder);
            // searchChanged receives the committed value. The Input event below fires on each
            // keystroke, through Input.
            builder.AddComponentParameter(3, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.ChangedEventArgs>(this, searchChanged));
            // searchBoxCreated runs when the text box has been created.
            builder.AddComponentParameter(4, "Created", EventCallback.Factory.Create<object>(this, searchBoxCreated));
            builder.AddComponentParameter(5, "CssClass", cssClass);
            builder.AddComponentParameter(6, "ShowClearButton", true);
            builder.AddComponentParameter(7, "Input", EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.InputEventArgs>(this, Input));
            // Both search boxes bind to searchName. Typing in either one changes the value both
            // show.
            builder.AddComponentParameter(8, "Value", searchName);
            // Typing updates searchName through ValueChanged and re-renders the page, so the box
            // keeps its text across renders.
            builder.AddComponentParameter(9, "ValueChanged", EventCallback.Factory.Create<string>(this, value => searchName = value));
            builder.AddComponentParameter(10, "ValueExpression", (Expression<Func<string>>)(() => searchName));
            // searchBox points at whichever box rendered last, which is the one currently shown.
            builder.AddComponentReferenceCapture(11, value => searchBox = (SfTextBox)value);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// A flat primary button that starts searchEntity. It does not pass searchName itself; the
        /// handler reads the field.
        /// </summary>
        private void AddSearchButton(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<SfButton>(0);
            builder.AddComponentParameter(1, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, searchEntity));
            builder.AddComponentParameter(2, "CssClass", "mb-1 mt-1 e-flat");
            builder.AddComponentParameter(3, "IsPrimary", true);
            // The content is a Font Awesome magnifier icon given as static markup, with
            // aria-hidden set so screen readers skip the glyph.
            builder.AddComponentParameter(4, "ChildContent", new RenderFragment(content => content.AddMarkupContent(0, "<i class=\"fa fa-search fa-sm\" aria-hidden=\"true\"></i>")));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Used for the Apply, Clear and Close buttons in the filter popup. The handler runs
        /// through an EventCallback, so the page re-renders after each click.
        /// </summary>
        private void AddTextButton(RenderTreeBuilder builder, int sequence, string content, string cssClass, System.Action onClick)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<SfButton>(0);
            builder.AddComponentParameter(1, "Content", content);
            builder.AddComponentParameter(2, "CssClass", cssClass);
            // onClick is a parameterless Action. The click arguments are dropped.
            builder.AddComponentParameter(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Supplies the grid's child content in fixed order: templates, column chooser settings,
        /// events, filter settings, selection settings, toolbar and columns.
        /// </summary>
        private void BuildGridContent(RenderTreeBuilder grid)
        {
            grid.OpenComponent<GridTemplates>(0);
            // The template ignores its context and always shows the same text when the data source
            // is empty.
            grid.AddComponentParameter(1, "EmptyRecordTemplate", new RenderFragment<EmptyRecordTemplateContext>(context => empty =>
                empty.AddMarkupContent(0, "<span>Start by creating a new record</span>")));
            grid.CloseComponent();

            // The column chooser search matches names from their start.
            grid.OpenComponent<GridColumnChooserSettings>(2);
            // With StartsWith, typing "Sup" in the chooser finds "Supplier Ref" but not "Payment
            // Supplier".
            grid.AddComponentParameter(3, "Operator", Syncfusion.Blazor.Operator.StartsWith);
            grid.CloseComponent();

            // All grid events go through one GridEvents component. Each handler is an
            // EventCallback, so the page re-renders after it runs.
            grid.OpenComponent<GridEvents<PurchaseOrdersSimplified>>(4);
            grid.AddComponentParameter(5, "OnActionComplete", EventCallback.Factory.Create<Syncfusion.Blazor.Grids.ActionEventArgs<PurchaseOrdersSimplified>>(this, onComplete));
            // TriggerOpenB runs in RowSelecting, before a selection is committed.
            grid.AddComponentParameter(6, "RowSelecting", EventCallback.Factory.Create<Syncfusion.Blazor.Grids.RowSelectingEventArgs<PurchaseOrdersSimplified>>(this, TriggerOpenB));
            // DataBoundHandler runs each time the grid binds its data, including after paging and
            // sorting.
            grid.AddComponentParameter(7, "DataBound", EventCallback.Factory.Create<object>(this, DataBoundHandler));
            grid.AddComponentParameter(8, "Created", EventCallback.Factory.Create<object>(this, Created));
            // OnLoad runs setColumnOrder before the grid draws its rows, so a saved column order
            // applies on first display.
            grid.AddComponentParameter(9, "OnLoad", EventCallback.Factory.Create<object>(this, setColumnOrder));
            // RowSel and RowDeSel follow checkbox selection changes. Multiple selection means each
            // toggled row raises its own event.
            grid.AddComponentParameter(10, "RowSelected", EventCallback.Factory.Create<Syncfusion.Blazor.Grids.RowSelectEventArgs<PurchaseOrdersSimplified>>(this, RowSel));
            grid.AddComponentParameter(11, "RowDeselected", EventCallback.Factory.Create<Syncfusion.Blazor.Grids.RowDeselectEventArgs<PurchaseOrdersSimplified>>(this, RowDeSel));
            grid.CloseComponent();

            // The filter type Menu is set here, while filtering itself stays off through
            // AllowFiltering on the grid.
            grid.OpenComponent<GridFilterSettings>(12);
            grid.AddComponentParameter(13, "Type", Syncfusion.Blazor.Grids.FilterType.Menu);
            grid.CloseComponent();

            grid.OpenComponent<GridSelectionSettings>(14);
            // Rows are only selected through the checkbox. A plain row click resets the checkbox
            // selection, leaving the click free for other handling.
            grid.AddComponentParameter(15, "CheckboxOnly", true);
            grid.AddComponentParameter(16, "CheckboxMode", Syncfusion.Blazor.Grids.CheckboxSelectionType.ResetOnRowClick);
            // Multiple lets several rows be checked at once, which the batch menu and the delete
            // and clone dialogs work on through selectedConts.
            grid.AddComponentParameter(17, "Type", Syncfusion.Blazor.Grids.SelectionType.Multiple);
            // PersistSelection keeps checked rows across paging. The grid needs the IsPrimaryKey
            // column below to identify rows for this.
            grid.AddComponentParameter(18, "PersistSelection", true);
            grid.CloseComponent();

            // The toolbar is a SfToolbar nested inside the grid's content, not the grid's built-in
            // toolbar, so its items are plain ToolbarItem components.
            grid.OpenComponent<SfToolbar>(19);
            grid.AddComponentParameter(20, "ChildContent", new RenderFragment(toolbar =>
            {
                toolbar.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItems>(0);
                toolbar.AddComponentParameter(1, "ChildContent", new RenderFragment(BuildToolbarItems));
                toolbar.CloseComponent();
            }));
            grid.CloseComponent();

            // The column list is built by BuildGridColumns, whose order sets the default column
            // order before any saved layout applies.
            grid.OpenComponent<GridColumns>(21);
            grid.AddComponentParameter(22, "ChildContent", new RenderFragment(BuildGridColumns));
            grid.CloseComponent();
        }

        /// <summary>
        /// Toolbar items in order: filter, column chooser, the Excel export and print pair behind
        /// one permission, the batch menu, and the search box when CCg is non-zero.
        /// </summary>
        private void BuildToolbarItems(RenderTreeBuilder items)
        {
            // The filter item is a template item. The actual dropdown comes from
            // BuildFilterButton.
            items.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItem>(0);
            items.AddComponentParameter(1, "Type", Syncfusion.Blazor.Navigations.ItemType.Button);
            items.AddComponentParameter(2, "TooltipText", "Filter the current grid");
            items.AddComponentParameter(3, "Template", new RenderFragment(BuildFilterButton));
            items.CloseComponent();

            items.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItem>(4);
            items.AddComponentParameter(5, "TooltipText", "Select the columns to view");
            items.AddComponentParameter(6, "Type", Syncfusion.Blazor.Navigations.ItemType.Button);
            // The Id "C" identifies this toolbar item. Click handlers that test the item id depend
            // on this value.
            items.AddComponentParameter(7, "Id", "C");
            // columnSelection receives the toolbar click arguments, including this item's Id.
            items.AddComponentParameter(8, "OnClick", EventCallback.Factory.Create<Syncfusion.Blazor.Navigations.ClickEventArgs>(this, columnSelection));
            items.AddComponentParameter(9, "PrefixIcon", "e-Column_chooser fas fa-columns e-fontover");
            items.AddComponentParameter(10, "Text", "");
            // columnChooser keeps the ToolbarItem for later changes to the item.
            items.AddComponentReferenceCapture(11, value => columnChooser = (Syncfusion.Blazor.Navigations.ToolbarItem)value);
            items.CloseComponent();

            // Excel export and print share a single permission check. Their visibility is also
            // controlled through IsExcelVisible and IsPrintVisible.
            if (permissionsMethods.GetPOSExportP())
            {
                items.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItem>(12);
                // Visible is read from IsExcelVisible on each render, so the item can be hidden
                // without removing it from the tree.
                items.AddComponentParameter(13, "Visible", IsExcelVisible);
                items.AddComponentParameter(14, "TooltipText", "Export current view to Excel");
                items.AddComponentParameter(15, "Type", Syncfusion.Blazor.Navigations.ItemType.Button);
                // The Ids ExcelExport and PrintButton are fixed strings that click handlers can
                // compare against.
                items.AddComponentParameter(16, "Id", "ExcelExport");
                // excelEx handles the click. The export itself is not done here.
                items.AddComponentParameter(17, "OnClick", EventCallback.Factory.Create<Syncfusion.Blazor.Navigations.ClickEventArgs>(this, excelEx));
                items.AddComponentParameter(18, "PrefixIcon", "e-Excel_Export fas fa-file-export e-fontover");
                items.AddComponentParameter(19, "Text", "");
                // ExcelExport and PrintExport are only captured when the export permission check
                // passes.
                items.AddComponentReferenceCapture(20, value => ExcelExport = (Syncfusion.Blazor.Navigations.ToolbarItem)value);
                items.CloseComponent();

                items.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItem>(21);
                items.AddComponentParameter(22, "Visible", IsPrintVisible);
                items.AddComponentParameter(23, "TooltipText", "Print current view");
                items.AddComponentParameter(24, "Type", Syncfusion.Blazor.Navigations.ItemType.Button);
                items.AddComponentParameter(25, "Id", "PrintButton");
                // printEx handles the click for this item, with the grid's PrintMode set to
                // AllPages.
                items.AddComponentParameter(26, "OnClick", EventCallback.Factory.Create<Syncfusion.Blazor.Navigations.ClickEventArgs>(this, printEx));
                items.AddComponentParameter(27, "PrefixIcon", "e-printer-01 fas fa-print e-fontover");
                items.AddComponentParameter(28, "Text", "");
                items.AddComponentReferenceCapture(29, value => PrintExport = (Syncfusion.Blazor.Navigations.ToolbarItem)value);
                items.CloseComponent();
            }

            // The batch item is always in the toolbar. Only its Visible flag changes.
            items.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItem>(30);
            items.AddComponentParameter(31, "Type", Syncfusion.Blazor.Navigations.ItemType.Button);
            // The batch menu is a template item, shown only while IsBatchVisible is true.
            items.AddComponentParameter(32, "Visible", IsBatchVisible);
            items.AddComponentParameter(33, "Template", new RenderFragment(batch =>
            {
                batch.OpenComponent<SfDropDownButton>(0);
                batch.AddComponentParameter(1, "ID", "BatchOperationsDDD");
                batch.AddComponentParameter(2, "Content", "Batch");
                batch.AddComponentParameter(3, "CssClass", "BatchOperationsDDDC");
                // batchItems supplies the menu entries. batchClick receives the chosen one.
                batch.AddComponentParameter(4, "Items", batchItems);
                batch.AddComponentParameter(5, "ChildContent", new RenderFragment(events =>
                {
                    events.OpenComponent<DropDownButtonEvents>(0);
                    events.AddComponentParameter(1, "ItemSelected", EventCallback.Factory.Create<Syncfusion.Blazor.SplitButtons.MenuEventArgs>(this, batchClick));
                    // batchCreated runs when the dropdown button has been created.
                    events.AddComponentParameter(2, "Created", EventCallback.Factory.Create<object>(this, batchCreated));
                    events.CloseComponent();
                }));
                // BatchOperationsDD is the dropdown inside the template. The ToolbarItem holding
                // it is captured separately as BatchOperations.
                batch.AddComponentReferenceCapture(6, value => BatchOperationsDD = (SfDropDownButton)value);
                batch.CloseComponent();
            }));
            items.AddComponentReferenceCapture(34, value => BatchOperations = (Syncfusion.Blazor.Navigations.ToolbarItem)value);
            items.CloseComponent();

            if (CCg != 0)
            {
                items.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItem>(35);
                // The toolbar item fixes the search area at 120. AddSearchBox then leaves out a
                // width so the box fills it.
                items.AddComponentParameter(36, "Width", "120");
                // ItemType.Input marks the item as an input host, so the toolbar treats it as a
                // text field rather than a button.
                items.AddComponentParameter(37, "Type", Syncfusion.Blazor.Navigations.ItemType.Input);
                items.AddComponentParameter(38, "TooltipText", "Search using entered text");
                items.AddComponentParameter(39, "Template", new RenderFragment(search =>
                {
                    // The toolbar search passes a null width, so the toolbar item's 120px sets the
                    // size.
                    AddSearchBox(search, 0, null, "Search", "SearchOperationsDDDC");
                    // The search box and button share the template, at sequences 0 and 1 of its
                    // own builder.
                    AddSearchButton(search, 1);
                }));
                items.CloseComponent();
            }
        }

        /// <summary>
        /// Draws the filter toolbar button, whose popup is BuildFilterPopup.
        /// </summary>
        private void BuildFilterButton(RenderTreeBuilder filter)
        {
            filter.OpenElement(0, "div");
            // The menuFInvoices ID is what PageStyles uses to give this dropdown button a
            // transparent background.
            filter.AddAttribute(1, "id", "menuFInvoices");
            filter.OpenComponent<SfDropDownButton>(2);
            filter.AddComponentParameter(3, "TooltipText", "Filter the current grid");
            // e-caret-hide hides the dropdown arrow, leaving only the filter icon.
            filter.AddComponentParameter(4, "CssClass", "e-caret-hide");
            // The filter icon turns gold (e-Filter_B_on) while filters are active, so the user can
            // see from the toolbar that the view is filtered.
            filter.AddComponentParameter(5, "IconCss", arefiltersOn ? "e-Filter_B_on fas fa-filter" : "e-Filter_B fas fa-filter");
            filter.AddComponentParameter(6, "IconPosition", SplitButtonIconPosition.Left);
            // The popup content is rebuilt on each render, so the controls inside reflect the
            // current filter fields.
            filter.AddComponentParameter(7, "PopupContent", new RenderFragment(BuildFilterPopup));
            filter.AddComponentParameter(8, "ChildContent", new RenderFragment(events =>
            {
                events.OpenComponent<DropDownButtonEvents>(0);
                // OnDropDownButtonOpen and OnDropDownButtonClose receive the before-open and
                // before-close events of the popup.
                events.AddComponentParameter(1, "OnOpen", EventCallback.Factory.Create<Syncfusion.Blazor.SplitButtons.BeforeOpenCloseMenuEventArgs>(this, OnDropDownButtonOpen));
                events.AddComponentParameter(2, "OnClose", EventCallback.Factory.Create<Syncfusion.Blazor.SplitButtons.BeforeOpenCloseMenuEventArgs>(this, OnDropDownButtonClose));
                events.CloseComponent();
            }));
            // DDfilter is the handle used to work with the filter dropdown from other methods.
            filter.AddComponentReferenceCapture(9, value => DDfilter = (SfDropDownButton)value);
            filter.CloseComponent();
            filter.CloseElement();
        }

        private void BuildFilterPopup(RenderTreeBuilder popup)
        {
            // Until canRenderDropdowns is true, the popup renders empty. The dropdown references
            // used by the filter handlers stay unassigned until then.
            if (!canRenderDropdowns)
            {
                return;
            }

            popup.OpenElement(0, "div");
            // The dropDownFilterInvoices ID gets a 10px margin and a 300px minimum width from
            // PageStyles.
            popup.AddAttribute(1, "id", "dropDownFilterInvoices");

            // The page size list uses Filter items, like Quick View, mapped by ID and Text.
            popup.OpenComponent<SfDropDownList<string, Filter>>(2);
            popup.AddComponentParameter(3, "EnableVirtualization", false);
            popup.AddComponentParameter(4, "Placeholder", "Page Size");
            // rowFilterData lists the page size choices. rowVal holds the selected ID as a string.
            popup.AddComponentParameter(5, "DataSource", rowFilterData);
            popup.AddComponentParameter(6, "Value", rowVal);
            popup.AddComponentParameter(7, "ValueChanged", EventCallback.Factory.Create<string>(this, value => rowVal = value));
            popup.AddComponentParameter(8, "ValueExpression", (Expression<Func<string>>)(() => rowVal));
            popup.AddComponentParameter(9, "ChildContent", new RenderFragment(settings =>
            {
                settings.OpenComponent<DropDownListEvents<string, Filter>>(0);
                // Two handlers fire: onRowFilterChange on value change and rowsSelect when an item
                // is picked from the list.
                settings.AddComponentParameter(1, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<string, Filter>>(this, onRowFilterChange));
                settings.AddComponentParameter(2, "OnValueSelect", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.SelectEventArgs<Filter>>(this, rowsSelect));
                settings.CloseComponent();
                settings.OpenComponent<DropDownListFieldSettings>(3);
                settings.AddComponentParameter(4, "Value", "ID");
                settings.AddComponentParameter(5, "Text", "Text");
                settings.CloseComponent();
            }));
            // rowFilterDD is only set while canRenderDropdowns is true and the popup has rendered.
            popup.AddComponentReferenceCapture(10, value => rowFilterDD = (SfDropDownList<string, Filter>)value);
            popup.CloseComponent();

            // The region multi-select binds to an int?[] of RegionID values taken from the Regions
            // items in _regions.
            popup.OpenComponent<SfMultiSelect<int?[], Regions>>(11);
            // Checkbox mode shows a tick box for each region, so several can be chosen at once.
            popup.AddComponentParameter(12, "Mode", Syncfusion.Blazor.DropDowns.VisualMode.CheckBox);
            // This passes the string "false", not a bool. The component receives it as given.
            popup.AddComponentParameter(13, "ChangeOnBlur", "false");
            popup.AddComponentParameter(14, "Placeholder", "Region");
            popup.AddComponentParameter(15, "ShowClearButton", true);
            popup.AddComponentParameter(16, "AllowFiltering", false);
            popup.AddComponentParameter(17, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Never);
            // _regions is the region list. A null or empty list gives an empty popup.
            popup.AddComponentParameter(18, "DataSource", _regions);
            popup.AddComponentParameter(19, "Value", rowRegionVal);
            // rowRegionVal receives the whole array of selected IDs each time the selection
            // changes.
            popup.AddComponentParameter(20, "ValueChanged", EventCallback.Factory.Create<int?[]>(this, value => rowRegionVal = value));
            popup.AddComponentParameter(21, "ValueExpression", (Expression<Func<int?[]>>)(() => rowRegionVal));
            popup.AddComponentParameter(22, "ChildContent", new RenderFragment(settings =>
            {
                settings.OpenComponent<MultiSelectEvents<int?[], Regions>>(0);
                settings.AddComponentParameter(1, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.MultiSelectChangeEventArgs<int?[]>>(this, onRowFilterRegionChange));
                // regionsSelect is attached to the Opened event, so it runs when the region popup
                // opens, not when a region is chosen.
                settings.AddComponentParameter(2, "Opened", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.PopupEventArgs>(this, regionsSelect));
                settings.CloseComponent();
                settings.OpenComponent<MultiSelectFieldSettings>(3);
                // Value maps to Regions.RegionID and Text to Regions.Name.
                settings.AddComponentParameter(4, "Value", "RegionID");
                settings.AddComponentParameter(5, "Text", "Name");
                settings.CloseComponent();
            }));
            // rowFilterRegions holds the multi-select for handlers that read or clear it.
            popup.AddComponentReferenceCapture(23, value => rowFilterRegions = (SfMultiSelect<int?[], Regions>)value);
            popup.CloseComponent();

            // The hierarchy filter only exists for enterprise accounts with hierarchy on.
            // hierarchyFilterDD is unset otherwise.
            if (_isEnterprise && _isHierarchy)
            {
                // The hierarchy list binds to a nullable int, so a cleared value is null rather
                // than 0.
                popup.OpenComponent<SfDropDownList<int?, HierarchyDefinitions>>(24);
                popup.AddComponentParameter(25, "EnableVirtualization", false);
                popup.AddComponentParameter(26, "ShowClearButton", true);
                popup.AddComponentParameter(27, "Placeholder", "Hierarchy");
                // _hierarchyDefs supplies HierarchyDefinitions items. Value maps to
                // HierarchyDefinitionID and Text to Name.
                popup.AddComponentParameter(28, "DataSource", _hierarchyDefs);
                popup.AddComponentParameter(29, "Value", HierarchyVal);
                popup.AddComponentParameter(30, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => HierarchyVal = value));
                popup.AddComponentParameter(31, "ValueExpression", (Expression<Func<int?>>)(() => HierarchyVal));
                popup.AddComponentParameter(32, "ChildContent", new RenderFragment(settings =>
                {
                    settings.OpenComponent<DropDownListTemplates<HierarchyDefinitions>>(0);
                    // When _hierarchyDefs is empty the popup shows "No Records Returned".
                    settings.AddComponentParameter(1, "NoRecordsTemplate", new RenderFragment(empty => empty.AddMarkupContent(0, "<span class='norecord'>No Records Returned</span>")));
                    settings.CloseComponent();
                    settings.OpenComponent<DropDownListEvents<int?, HierarchyDefinitions>>(2);
                    // onRowFilterHierarchyChange runs on value change and rowsSelectH on item
                    // selection, the same pairing as the page size list.
                    settings.AddComponentParameter(3, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<int?, HierarchyDefinitions>>(this, onRowFilterHierarchyChange));
                    settings.AddComponentParameter(4, "OnValueSelect", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.SelectEventArgs<HierarchyDefinitions>>(this, rowsSelectH));
                    settings.CloseComponent();
                    settings.OpenComponent<DropDownListFieldSettings>(5);
                    settings.AddComponentParameter(6, "Value", "HierarchyDefinitionID");
                    settings.AddComponentParameter(7, "Text", "Name");
                    settings.CloseComponent();
                }));
                popup.AddComponentReferenceCapture(33, value => hierarchyFilterDD = (SfDropDownList<int?, HierarchyDefinitions>)value);
                popup.CloseComponent();
            }

            // The date range picker filters on updated date, with StartValue and EndValue as
            // nullable dates.
            popup.OpenComponent<SfDateRangePicker<DateTime?>>(34);
            popup.AddComponentParameter(35, "Placeholder", "Updated Date");
            // FloatLabelType.Always keeps the "Updated Date" label above the field even while it
            // is empty.
            popup.AddComponentParameter(36, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Always);
            popup.AddComponentParameter(37, "ShowClearButton", true);
            // StrictMode rejects typed dates that are not valid and keeps the range consistent, so
            // StartValue and EndValue hold only accepted values.
            popup.AddComponentParameter(38, "StrictMode", true);
            // StartDate and EndDate are bound separately. Each has its own Changed callback and
            // expression.
            popup.AddComponentParameter(39, "StartDate", StartValue);
            popup.AddComponentParameter(40, "StartDateChanged", EventCallback.Factory.Create<DateTime?>(this, value => StartValue = value));
            popup.AddComponentParameter(41, "StartDateExpression", (Expression<Func<DateTime?>>)(() => StartValue));
            popup.AddComponentParameter(42, "EndDate", EndValue);
            popup.AddComponentParameter(43, "EndDateChanged", EventCallback.Factory.Create<DateTime?>(this, value => EndValue = value));
            popup.AddComponentParameter(44, "EndDateExpression", (Expression<Func<DateTime?>>)(() => EndValue));
            popup.AddComponentParameter(45, "ChildContent", new RenderFragment(events =>
            {
                events.OpenComponent<DateRangePickerEvents<DateTime?>>(0);
                // onChange runs on value change and DatePickerSel when a range is selected. Both
                // receive RangePickerEventArgs.
                events.AddComponentParameter(1, "ValueChange", EventCallback.Factory.Create<RangePickerEventArgs<DateTime?>>(this, onChange));
                events.AddComponentParameter(2, "RangeSelected", EventCallback.Factory.Create<RangePickerEventArgs<DateTime?>>(this, DatePickerSel));
                events.CloseComponent();
            }));
            // No reference is captured for the date picker. Its values are only reachable through
            // StartValue and EndValue.
            popup.CloseComponent();

            popup.OpenElement(46, "div");
            // Apply, Clear and Close sit in one row below the filter fields.
            popup.AddAttribute(47, "class", "row mt-2 ml-1");
            // applyFilters runs after the page's bound fields have taken the popup's current
            // values.
            AddTextButton(popup, 48, "Apply", "e-success", applyFilters);
            // Clear is only offered while filters are active. Apply and Close are always present.
            if (arefiltersOn)
            {
                AddTextButton(popup, 49, "Clear", "e-warning e-outline ml-2", clearFilters);
            }
            // Close is at sequence 50. With filters off, Clear's sequence 49 is simply absent.
            AddTextButton(popup, 50, "Close", "e-flat ml-2", closeFilters);
            popup.CloseElement();

            popup.CloseElement();
        }

        /// <summary>
        /// Adds one bound column. The header is resolved through GetRenamedField using renameKey,
        /// which defaults to the field name. AutoFit and DisplayAsCheckBox are only sent when true,
        /// so the grid's own defaults apply otherwise.
        /// </summary>
        private void AddDataColumn(RenderTreeBuilder builder, int sequence, string field, ColumnType type, string uid, bool visible, string label, string width, bool autoFit = false, bool displayAsCheckBox = false, string renameKey = null)
        {
            // The region gives each column its own numbering, so the fixed frame numbers 0 to 8
            // can repeat across many calls.
            builder.OpenRegion(sequence);
            builder.OpenComponent<GridColumn>(0);
            builder.AddComponentParameter(1, "Field", field);
            if (autoFit)
            {
                builder.AddComponentParameter(2, "AutoFit", true);
            }
            // type is sent on every call. It controls how the grid formats and sorts the column,
            // for example DateTime or Boolean.
            builder.AddComponentParameter(3, "Type", type);
            if (displayAsCheckBox)
            {
                builder.AddComponentParameter(4, "DisplayAsCheckBox", true);
            }
            // The Uid is the handle the visibility and chooser code can use to find this column,
            // separate from its Field.
            builder.AddComponentParameter(5, "Uid", uid);
            // visible comes from GetRenamedFieldVis for each caller, which combines the page's own
            // column flag with renameFields.
            builder.AddComponentParameter(6, "Visible", visible);
            // For OrderDate, renameKey is null, so GetRenamedField is called with "PO Date" as the
            // default label and "OrderDate" as the key.
            builder.AddComponentParameter(7, "HeaderText", GetRenamedField(label, null, regionalVocab, renameFields, renameKey ?? field));
            // Width is a string such as "95" or "400", passed on as given.
            builder.AddComponentParameter(8, "Width", width);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Builds the grid columns in display order. The ID, checkbox, Edit PO and Supplier columns
        /// are built inline because they need extra parameters or templates; the rest go through
        /// AddDataColumn.
        /// </summary>
        private void BuildGridColumns(RenderTreeBuilder columns)
        {
            // PurchaseOrderID is the hidden primary key. Selection persistence and row identity
            // depend on it, so it must stay first and keep IsPrimaryKey even while hidden.
            columns.OpenComponent<GridColumn>(0);
            // nameof on the PurchaseOrdersExport alias ties each field name to a
            // PurchaseOrdersSimplified property, so renaming that property breaks the build
            // instead of leaving a silent blank column.
            columns.AddComponentParameter(1, "Field", nameof(PurchaseOrdersExport.PurchaseOrderID));
            columns.AddComponentParameter(2, "IsPrimaryKey", true);
            columns.AddComponentParameter(3, "AutoFit", true);
            columns.AddComponentParameter(4, "HeaderText", "ID");
            columns.AddComponentParameter(5, "Visible", false);
            // The width is kept for when the column is shown through the chooser.
            columns.AddComponentParameter(6, "Width", "95");
            columns.CloseComponent();

            // PO ID is the first visible column, 400 wide. Its visibility flag is ReferenceColumn.
            AddDataColumn(columns, 7, nameof(PurchaseOrdersExport.UserDefinedID), ColumnType.String, "ReferenceColumn", GetRenamedFieldVis(ReferenceColumn, null, renameFields, nameof(PurchaseOrdersExport.UserDefinedID)), "PO ID", "400");

            // This column has no field, so it is the selection checkbox column. The width is fixed
            // at 50 and cannot be resized.
            columns.OpenComponent<GridColumn>(8);
            // The checkbox column is third, after the hidden ID and PO ID, so users tick rows
            // beside the reference.
            columns.AddComponentParameter(9, "Type", ColumnType.CheckBox);
            columns.AddComponentParameter(10, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Center);
            columns.AddComponentParameter(11, "AutoFit", false);
            columns.AddComponentParameter(12, "AllowResizing", false);
            columns.AddComponentParameter(13, "MinWidth", "50");
            columns.AddComponentParameter(14, "Width", "50");
            columns.CloseComponent();

            // The Edit PO column has no field. It renders a View link for each row through its
            // template.
            columns.OpenComponent<GridColumn>(15);
            columns.AddComponentParameter(16, "Type", ColumnType.String);
            columns.AddComponentParameter(17, "AutoFit", true);
            columns.AddComponentParameter(18, "HeaderText", "Edit PO");
            columns.AddComponentParameter(19, "Width", "100");
            // MinWidth 100 matches Width 100, so AutoFit cannot make the column narrower than the
            // link needs.
            columns.AddComponentParameter(20, "MinWidth", "100");
            // The "View" link opens the order on mouse-up. Down is recorded on mouse-down first,
            // so the pair must stay together.
            columns.AddComponentParameter(21, "Template", new RenderFragment<object>(context => cell =>
            {
                cell.OpenComponent<SfButton>(0);
                cell.AddComponentParameter(1, "CssClass", "e-link");
                // Down is the mouse-down handler. It runs before EditClicked on mouse-up.
                cell.AddComponentParameter(2, "onmousedown", EventCallback.Factory.Create<MouseEventArgs>(this, Down));
                // The template context is cast with as. EditClicked therefore receives null if the
                // row object is not a PurchaseOrdersSimplified.
                cell.AddComponentParameter(3, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(this, () => { EditClicked(context as PurchaseOrdersSimplified); }));
                // The button text is the fixed word "View" for every row.
                cell.AddComponentParameter(4, "ChildContent", new RenderFragment(text => text.AddContent(0, "View")));
                cell.CloseComponent();
            }));
            columns.CloseComponent();

            AddDataColumn(columns, 22, nameof(PurchaseOrdersExport.OrderDate), ColumnType.DateTime, "OrderDateColumn", GetRenamedFieldVis(OrderDateColumn, null, renameFields, nameof(PurchaseOrdersExport.OrderDate)), "PO Date", "95", autoFit: true);

            // The supplier column has no Field. The header and visibility are looked up under the
            // CustomerName key, with "Supplier" as the default label.
            columns.OpenComponent<GridColumn>(23);
            columns.AddComponentParameter(24, "HeaderText", GetRenamedField("Supplier", null, regionalVocab, renameFields, nameof(PurchaseOrdersExport.CustomerName)));
            columns.AddComponentParameter(25, "Type", ColumnType.String);
            columns.AddComponentParameter(26, "Uid", "SupplierColumn");
            // Its visibility flag is SupplierColumn, checked against the CustomerName rename
            // entry.
            columns.AddComponentParameter(27, "Visible", GetRenamedFieldVis(SupplierColumn, null, renameFields, nameof(PurchaseOrdersExport.CustomerName)));
            columns.AddComponentParameter(28, "Width", "95");
            columns.AddComponentParameter(29, "Template", new RenderFragment<object>(context => cell =>
            {
                // The cast gives the row's PurchaseOrdersSimplified, whose CustomerName holds the
                // supplier name shown here.
                var data = context as PurchaseOrdersSimplified;
                cell.OpenElement(0, "div");
                // Rows with no supplier name render an empty div rather than an empty link.
                if (data.CustomerName != null)
                {
                    cell.OpenElement(1, "a");
                    // The supplier name is styled as a link in the page's accent blue but has no
                    // href or click handler.
                    cell.AddAttribute(2, "style", "color: #37b8eb;");
                    cell.AddContent(3, data.CustomerName);
                    cell.CloseElement();
                }
                cell.CloseElement();
            }));
            columns.CloseComponent();

            // The remaining data columns follow the same pattern: field, type, Uid, visibility
            // flag, default header and width.
            AddDataColumn(columns, 30, nameof(PurchaseOrdersExport.SupplierRef), ColumnType.String, "SupplierRefColumn", GetRenamedFieldVis(SupplierRefColumn, null, renameFields, nameof(PurchaseOrdersExport.SupplierRef)), "Supplier Ref", "100", autoFit: true);
            // The billing address column is 400 wide, as is the supplier address column after it.
            AddDataColumn(columns, 31, nameof(PurchaseOrdersExport.FullBillingAddress), ColumnType.String, "AddressColumn", GetRenamedFieldVis(AddressColumn, null, renameFields, nameof(PurchaseOrdersExport.FullBillingAddress)), "Address", "400");
            AddDataColumn(columns, 32, nameof(PurchaseOrdersExport.SupplierAddress), ColumnType.String, "DeliveryAddressColumn", GetRenamedFieldVis(DeliveryAddressColumn, null, renameFields, nameof(PurchaseOrdersExport.SupplierAddress)), "Supplier Address", "400");
            // The two posting flags are Boolean columns shown as checkboxes, 50 wide.
            AddDataColumn(columns, 33, nameof(PurchaseOrdersExport.ReadyForPosting), ColumnType.Boolean, "ReadyToPostColumn", GetRenamedFieldVis(ReadyToPostColumn, null, renameFields, nameof(PurchaseOrdersExport.ReadyForPosting)), "Ready to Post", "50", autoFit: true, displayAsCheckBox: true);
            AddDataColumn(columns, 34, nameof(PurchaseOrdersExport.PostedToERP), ColumnType.Boolean, "PostedColumn", GetRenamedFieldVis(PostedColumn, null, renameFields, nameof(PurchaseOrdersExport.PostedToERP)), "Is Posted", "50", autoFit: true, displayAsCheckBox: true);
            // ERP Ref, the taken-by name and the three date columns use AutoFit, which sizes them
            // to their content.
            AddDataColumn(columns, 35, nameof(PurchaseOrdersExport.ERPOrderNumber), ColumnType.String, "ERPOrderNoColumn", GetRenamedFieldVis(ERPOrderNoColumn, null, renameFields, nameof(PurchaseOrdersExport.ERPOrderNumber)), "ERP Ref", "95", autoFit: true);
            AddDataColumn(columns, 36, nameof(PurchaseOrdersExport.OrderTakenBy), ColumnType.String, "TakenByColumn", GetRenamedFieldVis(TakenByColumn, null, renameFields, nameof(PurchaseOrdersExport.OrderTakenBy)), "Order taken by", "400", autoFit: true);
            // Requested and delivery dates use ColumnType.DateTime, like OrderDate and
            // UpdatedDate.
            AddDataColumn(columns, 37, nameof(PurchaseOrdersExport.RequestedDate), ColumnType.DateTime, "RequestedDateColumn", GetRenamedFieldVis(RequestedDateColumn, null, renameFields, nameof(PurchaseOrdersExport.RequestedDate)), "Requested Date", "95", autoFit: true);
            AddDataColumn(columns, 38, nameof(PurchaseOrdersExport.DeliveryDate), ColumnType.DateTime, "DeliveryDateColumn", GetRenamedFieldVis(DeliveryDateColumn, null, renameFields, nameof(PurchaseOrdersExport.DeliveryDate)), "Delivery Date", "95", autoFit: true);
            AddDataColumn(columns, 39, nameof(PurchaseOrdersExport.CurrentPaymentTerm), ColumnType.String, "CurrentPaymentTermColumn", GetRenamedFieldVis(TakenByColumn, null, renameFields, nameof(PurchaseOrdersExport.CurrentPaymentTerm)), "Payment Term", "200", autoFit: true);
            AddDataColumn(columns, 40, nameof(PurchaseOrdersExport.OverallTaxCode), ColumnType.String, "OverallTaxColumn", GetRenamedFieldVis(OverallTaxColumn, null, renameFields, nameof(PurchaseOrdersExport.OverallTaxCode)), "Overall Tax Code", "100", autoFit: true);
            // The billing city, state and postcode columns are 200 wide, without AutoFit.
            AddDataColumn(columns, 41, nameof(PurchaseOrdersExport.BillingCity), ColumnType.String, "CityColumn", GetRenamedFieldVis(CityColumn, null, renameFields, nameof(PurchaseOrdersExport.BillingCity)), "Billing City", "200");
            AddDataColumn(columns, 42, nameof(PurchaseOrdersExport.BillingState), ColumnType.String, "StateColumn", GetRenamedFieldVis(StateColumn, null, renameFields, nameof(PurchaseOrdersExport.BillingState)), "Billing State", "200");
            AddDataColumn(columns, 43, nameof(PurchaseOrdersExport.BillingZipCode), ColumnType.String, "PostCodeColumn", GetRenamedFieldVis(PostCodeColumn, null, renameFields, nameof(PurchaseOrdersExport.BillingZipCode)), "PostCode", "200");
            // The header and visibility for Last Updated By are looked up under the UpdatedDate
            // rename key, not LastUpdatedBy.
            AddDataColumn(columns, 44, nameof(PurchaseOrdersExport.LastUpdatedBy), ColumnType.String, "LastupdatedByColumn", GetRenamedFieldVis(LastupdatedByColumn, null, renameFields, nameof(PurchaseOrdersExport.UpdatedDate)), "Last Updated By", "95", autoFit: true, renameKey: nameof(PurchaseOrdersExport.UpdatedDate));
            AddDataColumn(columns, 45, nameof(PurchaseOrdersExport.UpdatedDate), ColumnType.DateTime, "UpdatedDateColumn", GetRenamedFieldVis(UpdatedDateColumn, null, renameFields, nameof(PurchaseOrdersExport.UpdatedDate)), "Updated Date", "95", autoFit: true);
            // Created By, Statement Memo and Message are 95 wide, without AutoFit.
            AddDataColumn(columns, 46, nameof(PurchaseOrdersExport.CreatedBy), ColumnType.String, "CreatedByColumn", GetRenamedFieldVis(CreatedByColumn, null, renameFields, nameof(PurchaseOrdersExport.CreatedBy)), "Created By", "95");
            AddDataColumn(columns, 47, nameof(PurchaseOrdersExport.StatementMemo), ColumnType.String, "StatementMemoColumn", GetRenamedFieldVis(StatementMemoColumn, null, renameFields, nameof(PurchaseOrdersExport.StatementMemo)), "Statement Memo", "95");
            AddDataColumn(columns, 48, nameof(PurchaseOrdersExport.MessageDisplayed), ColumnType.String, "InvoiceMessageColumn", GetRenamedFieldVis(StatementMemoColumn, null, renameFields, nameof(PurchaseOrdersExport.MessageDisplayed)), "Message", "95");

            // Spare1 to Spare5 are general string columns. Their headers and visibility depend on
            // renameFields like the rest.
            AddDataColumn(columns, 49, nameof(PurchaseOrdersExport.Spare1), ColumnType.String, "Spare1Column", GetRenamedFieldVis(Spare1Column, null, renameFields, nameof(PurchaseOrdersExport.Spare1)), "Spare 1", "95");
            AddDataColumn(columns, 50, nameof(PurchaseOrdersExport.Spare2), ColumnType.String, "Spare2Column", GetRenamedFieldVis(Spare2Column, null, renameFields, nameof(PurchaseOrdersExport.Spare2)), "Spare 2", "95");
            AddDataColumn(columns, 51, nameof(PurchaseOrdersExport.Spare3), ColumnType.String, "Spare3Column", GetRenamedFieldVis(Spare3Column, null, renameFields, nameof(PurchaseOrdersExport.Spare3)), "Spare 3", "95");
            AddDataColumn(columns, 52, nameof(PurchaseOrdersExport.Spare4), ColumnType.String, "Spare4Column", GetRenamedFieldVis(Spare4Column, null, renameFields, nameof(PurchaseOrdersExport.Spare4)), "Spare 4", "95");
            AddDataColumn(columns, 53, nameof(PurchaseOrdersExport.Spare5), ColumnType.String, "Spare5Column", GetRenamedFieldVis(Spare5Column, null, renameFields, nameof(PurchaseOrdersExport.Spare5)), "Spare 5", "95");

            // The four spare date and datetime fields all use ColumnType.Date, while the two spare
            // time fields below use DateTime.
            AddDataColumn(columns, 54, nameof(PurchaseOrdersExport.SpareDate1), ColumnType.Date, "SpareDate1Column", GetRenamedFieldVis(SpareDate1Column, null, renameFields, nameof(PurchaseOrdersExport.SpareDate1)), "Spare Date1", "95");
            AddDataColumn(columns, 55, nameof(PurchaseOrdersExport.SpareDate2), ColumnType.Date, "SpareDate2Column", GetRenamedFieldVis(SpareDate2Column, null, renameFields, nameof(PurchaseOrdersExport.SpareDate2)), "Spare Date2", "95");
            AddDataColumn(columns, 56, nameof(PurchaseOrdersExport.SpareDatetime1), ColumnType.Date, "SpareDateTime1Column", GetRenamedFieldVis(SpareDateTime1Column, null, renameFields, nameof(PurchaseOrdersExport.SpareDatetime1)), "Spare Datetime1", "95");
            AddDataColumn(columns, 57, nameof(PurchaseOrdersExport.SpareDatetime2), ColumnType.Date, "SpareDateTime2Column", GetRenamedFieldVis(SpareDateTime2Column, null, renameFields, nameof(PurchaseOrdersExport.SpareDatetime2)), "Spare Datetime2", "95");
            AddDataColumn(columns, 58, nameof(PurchaseOrdersExport.SpareTime1), ColumnType.DateTime, "SpareTime1Column", GetRenamedFieldVis(SpareTime1Column, null, renameFields, nameof(PurchaseOrdersExport.SpareTime1)), "Spare Time1", "95");
            AddDataColumn(columns, 59, nameof(PurchaseOrdersExport.SpareTime2), ColumnType.DateTime, "SpareTime2Column", GetRenamedFieldVis(SpareTime2Column, null, renameFields, nameof(PurchaseOrdersExport.SpareTime2)), "Spare Time2", "95");

            // The Uid and flag for the first spare number are named SpareNum1Colimn, as they
            // stand.
            AddDataColumn(columns, 60, nameof(PurchaseOrdersExport.SpareNum1), ColumnType.Number, "SpareNum1Colimn", GetRenamedFieldVis(SpareNum1Colimn, null, renameFields, nameof(PurchaseOrdersExport.SpareNum1)), "Spare Num1", "95");
            AddDataColumn(columns, 61, nameof(PurchaseOrdersExport.SpareNum2), ColumnType.Number, "SpareNum2Column", GetRenamedFieldVis(SpareNum2Column, null, renameFields, nameof(PurchaseOrdersExport.SpareNum2)), "Spare Num2", "95");
            AddDataColumn(columns, 62, nameof(PurchaseOrdersExport.SpareNum3), ColumnType.Number, "SpareNum3Column", GetRenamedFieldVis(SpareNum3Column, null, renameFields, nameof(PurchaseOrdersExport.SpareNum3)), "Spare Num3", "95");
            AddDataColumn(columns, 63, nameof(PurchaseOrdersExport.SpareNum4), ColumnType.Number, "SpareNum4Column", GetRenamedFieldVis(SpareNum4Column, null, renameFields, nameof(PurchaseOrdersExport.SpareNum4)), "Spare Num4", "95");

            // The four spare booleans are Boolean columns without DisplayAsCheckBox, so the grid
            // shows its default boolean text.
            AddDataColumn(columns, 64, nameof(PurchaseOrdersExport.SpareBool1), ColumnType.Boolean, "SpareBool1Column", GetRenamedFieldVis(SpareBool1Column, null, renameFields, nameof(PurchaseOrdersExport.SpareBool1)), "Spare Bool1", "95");
            AddDataColumn(columns, 65, nameof(PurchaseOrdersExport.SpareBool2), ColumnType.Boolean, "SpareBool2Column", GetRenamedFieldVis(SpareBool2Column, null, renameFields, nameof(PurchaseOrdersExport.SpareBool2)), "Spare Bool2", "95");
            AddDataColumn(columns, 66, nameof(PurchaseOrdersExport.SpareBool3), ColumnType.Boolean, "SpareBool3Column", GetRenamedFieldVis(SpareBool3Column, null, renameFields, nameof(PurchaseOrdersExport.SpareBool3)), "Spare Bool3", "95");
            AddDataColumn(columns, 67, nameof(PurchaseOrdersExport.SpareBool4), ColumnType.Boolean, "SpareBool4Column", GetRenamedFieldVis(SpareBool4Column, null, renameFields, nameof(PurchaseOrdersExport.SpareBool4)), "Spare Bool4", "95");
        }

        /// <summary>
        /// The phone view groups orders under groupByMonthYear. That string must name a property on
        /// PurchaseOrdersSimplified, or grouping has nothing to group on.
        /// </summary>
        private void BuildListBox(RenderTreeBuilder builder, int sequence)
        {
            // The region keeps the list box's numbers 0 to 8 separate from the caller's, which
            // passes sequence 121.
            builder.OpenRegion(sequence);
            // The value type string[] holds the selected values, and the items are the same
            // PurchaseOrdersSimplified rows the grid uses.
            builder.OpenComponent<SfListBox<string[], PurchaseOrdersSimplified>>(0);
            builder.AddComponentParameter(1, "AllowDragAndDrop", false);
            builder.AddComponentParameter(2, "DataSource", GridData);
            builder.AddComponentParameter(3, "AllowFiltering", false);
            builder.AddComponentParameter(4, "CssClass", "e-list-template");
            // SortOrder.None keeps the order of GridData as loaded.
            builder.AddComponentParameter(5, "SortOrder", Syncfusion.Blazor.DropDowns.SortOrder.None);
            builder.AddComponentParameter(6, "Height", "100%");
            builder.AddComponentParameter(7, "ChildContent", new RenderFragment(list =>
            {
                list.OpenComponent<ListBoxEvents<string[], PurchaseOrdersSimplified>>(0);
                // The lambda drops the created arguments and calls listBoxCreated with none.
                list.AddComponentParameter(1, "Created", EventCallback.Factory.Create<object>(this, () => { listBoxCreated(); }));
                // listBoxRender is called for each item render with no access to the item
                // arguments.
                list.AddComponentParameter(2, "OnItemRender", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.BeforeItemRenderEventArgs<PurchaseOrdersSimplified>>(this, () => { listBoxRender(); }));
                list.CloseComponent();

                list.OpenComponent<ListBoxFieldSettings>(3);
                // Both the text and the value are the order ID. The visible content comes from
                // ItemTemplate.
                list.AddComponentParameter(4, "Text", "PurchaseOrderID");
                list.AddComponentParameter(5, "Value", "PurchaseOrderID");
                // GroupBy names the property groupByMonthYear, so orders with the same value
                // appear under one group header.
                list.AddComponentParameter(6, "GroupBy", "groupByMonthYear");
                list.CloseComponent();

                list.OpenComponent<ListBoxTemplates<PurchaseOrdersSimplified>>(7);
                // The empty text tells phone users to use the New button above.
                list.AddComponentParameter(8, "NoRecordsTemplate", new RenderFragment(empty => empty.AddContent(0, "No records - click new above")));
                // Each item is drawn by BuildListItem, which receives the row object directly.
                list.AddComponentParameter(9, "ItemTemplate", new RenderFragment<PurchaseOrdersSimplified>(BuildListItem));
                list.CloseComponent();
            }));
            // gridList is captured only in the narrow layout. mainDataGrid holds the grid in the
            // wide one.
            builder.AddComponentReferenceCapture(8, value => gridList = (SfListBox<string[], PurchaseOrdersSimplified>)value);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Builds one phone list card. It opens the order on mouse-up after DownL runs on
        /// mouse-down, like the grid's View link.
        /// </summary>
        private RenderFragment BuildListItem(PurchaseOrdersSimplified quotedata) => item =>
        {
            // The outer wrapper carries both mouse handlers, so a press and release anywhere on
            // the card opens the order.
            item.OpenElement(0, "div");
            item.AddAttribute(1, "class", "e-list-wrapper e-list-multi-line");
            item.AddAttribute(2, "onmousedown", EventCallback.Factory.Create<MouseEventArgs>(this, DownL));
            // The lambda captures quotedata for this card, so each card opens its own order.
            item.AddAttribute(3, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(this, () => { EditClicked(quotedata); }));

            // A single row with two columns: supplier on the left and gross amount on the right.
            item.OpenElement(4, "div");
            item.AddAttribute(5, "class", "row");

            item.OpenElement(6, "div");
            item.AddAttribute(7, "class", "col");
            // The e-list-item-header span wraps the supplier heading.
            item.OpenElement(8, "span");
            item.AddAttribute(9, "class", "e-list-item-header");
            // A missing supplier shows "No supplier selected" so the card always has a header.
            if (quotedata.CustomerName != null)
            {
                // The supplier name is added as text content, so Blazor escapes it.
                item.OpenElement(10, "h5");
                item.AddAttribute(11, "style", "color: #37b8eb");
                item.AddContent(12, quotedata.CustomerName);
                item.CloseElement();
            }
            else
            {
                // The fallback uses static markup with the same h5 style as a named supplier.
                item.AddMarkupContent(13, "<h5 style=\"color: #37b8eb\">No supplier selected</h5>");
            }
            item.CloseElement();
            item.CloseElement();

            item.OpenElement(14, "div");
            item.AddAttribute(15, "class", "col");
            // The right column truncates long amounts with an ellipsis instead of wrapping.
            item.AddAttribute(16, "style", "justify-content: right;text-align: right;overflow: hidden;text-overflow: ellipsis; white-space: nowrap;");
            // Gross is formatted as currency with two decimals in the current culture; 1234.5
            // shows as 1,234.50 with the local symbol. A null Gross leaves only the line break, so
            // cards keep the same height.
            if (quotedata.Gross.HasValue)
            {
                item.OpenElement(17, "span");
                // The C2 format and the current culture decide the currency symbol and separators.
                item.AddContent(18, quotedata.Gross.Value.ToString("C2", System.Globalization.CultureInfo.CurrentCulture));
                item.CloseElement();
            }
            item.AddMarkupContent(19, "<br>");
            item.CloseElement();

            // These closes end the row div and then the outer card wrapper.
            item.CloseElement();
            item.CloseElement();
        };
    }
}
