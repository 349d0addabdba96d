#pragma warning disable 1591

namespace mibetix.MelbeVik.Pages.Objects.AssetPages
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Rendering;
    using Microsoft.JSInterop;
    using Syncfusion.Blazor.Buttons;
    using Syncfusion.Blazor.Calendars;
    using Syncfusion.Blazor.DropDowns;
    using Syncfusion.Blazor.Grids;
    using Syncfusion.Blazor.Inputs;
    using Syncfusion.Blazor.Navigations;
    using Syncfusion.Blazor.SplitButtons;
    using System.Net.Http;
    using System.Net.Http.Json;
    using mibetix.shared.ModelsCore;
    using System.Linq.Expressions;
    using Blazored.LocalStorage;
    using mibetix.Administration.AdminPages;
    using mibetix.shared.ModelsAuthCore;
    using Syncfusion.Blazor.Notifications;
    using mibetix.UIComponents.Components.GenericControls.Dialogs;
    using mibetix.UIComponents.Components.GenericControls.TextBox;
    using Syncfusion.Blazor.Spinner;
    using mibetix.MelbeVik.TimeSheetCard;
    using ColumnType = Syncfusion.Blazor.Grids.ColumnType;
    using MouseEventArgs = Microsoft.AspNetCore.Components.Web.MouseEventArgs;
    using ClickEventArgs = Syncfusion.Blazor.Navigations.ClickEventArgs;
    using Action = System.Action;
    using ChangedEventArgs = Syncfusion.Blazor.Inputs.ChangedEventArgs;
    using RenameField = mibetix.shared.ModelsCore.RenameField;

    public partial class AssetsList : ComponentBase, IDisposable, IAsyncDisposable
    {
        private const string NoRecordsLeftMarkup = "<div id=\"nodata\" style=\"text-align: left; font-size: medium;\" class=\"mb-3\">No records returned</div>";

        private const string AssetsListStyles = "<style>\n        .e-spinner-pane.e-customClass .e-spinner-inner .e-spin-label {\n            color: white !important;\n        }\n\n        .e-spinner-pane.e-customClass .e-spinner-inner .e-spin-material {\n            color: white !important;\n        }\n\n            .e-spinner-pane.e-customClass .e-spinner-inner .e-spin-material .e-spin-label {\n                color: white !important;\n            }\n\n\n          #QuickView2 {\n                color: #212529 !important;\n            }\n\n               #QuickView {\n                color: white !important;\n            }\n\n        #menuFAssets > .e-dropdown-btn.e-btn {\n            background: transparent;\n        }\n\n         .e-fontover{\n            font-family: 'Font Awesome 6 Pro' !important;\n        }\n\n        body {\n            overflow-y: hidden;\n        }\n\n        .col-md {\n            padding-left: 2px;\n            padding-left: 17px;\n        }\n\n\n        .e-large {\n            font-size: 18px;\n            line-height: 1.8em;\n            padding: 2px 12px 1px;\n        }\n\n         @media only screen and (min-width: 768px) {\n\n            .screenwidth {\n               height: calc(100% - 200px);\n                width: 100%;\n                width: 98vw;\n            }\n        }\n\n\n        @media only screen and (max-width: 767px) {\n\n            .screenwidth {\n                height: calc(100% - 190px);\n                width: 100%;\n            }\n        }\n\n\n         .e-clear-icon{\n             color: #37B8EB !important;\n        }\n        \n        .e-input-group-icon{\n                color: #37B8EB !important;\n        }\n\n        .e-small {\n            font-size: 12px;\n            line-height: 1.2em;\n            padding: 2px 8px 1px;\n        }\n\n        .e-grid .e-rowcell {\n            border-style: none !important;\n        }\n\n        .BatchOperationsDDDC {\n            /*margin-left: -65px;*/\n        }\n\n        .SearchOperationsDDDC {\n            /*margin-left: -10px;*/\n        }\n\n\n        .e-Circle_Help::before {\n            content: '\\e73d';\n        }\n\n        .e-Excel_Export:before {\n            font-size: 20px;\n             \n        }\n\n         .SearchOperationsDDDCsm {\n             /*color:black !important;*/\n            /*margin-left: -10px;*/\n                 color: white !important;\n            background: transparent !important;\n    margin-top: 4px;\n       border-color: white !important;\n        }\n\n        @media only screen and (max-width: 767px) {\n            .custIconSize{\n                line-height: 0em !important;\n            }\n            }\n\n        .e-printer-01:before {\n            font-size: 20px;\n             \n        }\n\n        .e-listbox-wrapper .e-list-group-item, .e-listbox-container .e-list-group-item {\n            background-color:#FAFFAFA;\n        }\n\n        .e-Column_chooser fas fa-columns:before {\n            font-size: 20px;\n             \n        }\n\n        .e-Filter_B::before {\n            font-size: 20px;\n            \n        }\n\n        .e-Filter_B_on::before {\n            font-size: 20px;\n            \n            color: gold;\n        }\n\n        .e-Clearfilter_M::before {\n            color: aqua !important;\n            \n        }\n\n        .e-dropdown-btn.e-custom {\n            width: 30px;\n        }\n\n            .e-dropdown-btn.e-custom .e-Filter_B::before {\n                font-size: 20px;\n            }\n\n        .e-listview .e-text-content.e-checkbox .e-list-text {\n            width: 100%;\n        }\n\n\n        .e-down::before {\n            content: '\\e969';\n        }\n\n        .e-checkbox-wrapper {\n            margin: 5px 0 5px 0;\n            display: block;\n        }\n\n        #dropDownFilterAssets {\n            margin: 10px;\n            min-width: 300px;\n        }\n    </style>";

        /// <summary>
        /// The render tree is built by hand, so every sequence number must stay a fixed literal
        /// that is unique within its enclosing component or region. Reusing or computing one breaks
        /// Blazor's diffing between renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // This tests the OS the .NET runtime runs on, not the browser's user agent.
            bool isMobile = OperatingSystem.IsAndroid() || OperatingSystem.IsIOS();
            // The 767 cutoff matches the max-width: 767px and min-width: 768px media queries in
            // AssetsListStyles, so the grid/list switch and the CSS layout flip at the same width.
            bool isWide = !isMobile && windowWidth > 767;

            // The subscription wrapper exists in the tree only while canshowSub is true. wrapSub
            // is captured again each time it is re-added.
            if (canshowSub)
            {
                builder.OpenComponent<WrapperSubscriptionDialog>(0);
                builder.AddComponentParameter(1, "dialogClosed", new Action<bool>(wrapClose));
                builder.AddComponentReferenceCapture(2, component => wrapSub = (WrapperSubscriptionDialog)component);
                builder.CloseComponent();
            }

            // This single toast instance is kept in ToastObj2. Its content comes from
            // ToastContent2 at render time, and it hides after 5000 ms.
            builder.OpenComponent<SfToast>(3);
            builder.AddComponentParameter(4, "Title", "Info");
            builder.AddComponentParameter(5, "Timeout", 5000);
            builder.AddComponentParameter(6, "Icon", "e-meeting");
            builder.AddComponentParameter(7, "Content", ToastContent2);
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(toast =>
            {
                toast.OpenComponent<ToastAnimationSettings>(9);
                toast.AddAttribute(10, "ChildContent", (RenderFragment)(animation =>
                {
                    animation.OpenComponent<ToastShowAnimationSettings>(11);
                    animation.AddComponentParameter(12, "Effect", ToastEffect.FadeIn);
                    animation.CloseComponent();
                    animation.OpenComponent<ToastHideAnimationSettings>(14);
                    animation.AddComponentParameter(15, "Effect", ToastEffect.FadeOut);
                    animation.CloseComponent();
                }));
                toast.CloseComponent();
                toast.OpenComponent<ToastPosition>(17);
                toast.AddComponentParameter(18, "X", "Right");
                toast.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(19, component => ToastObj2 = (SfToast)component);
            builder.CloseComponent();

            // The alert dialog is always rendered, so AlertDialogs is available before any grid
            // data arrives.
            builder.OpenComponent<AlertDialog>(21);
            builder.AddComponentParameter(22, "dialogClosed", new Action<bool>(diagClosedAlert));
            builder.AddComponentReferenceCapture(23, component => AlertDialogs = (AlertDialog)component);
            builder.CloseComponent();

            // The spinner sits outside the GridData check so SpinnerObj can be shown while the
            // first load is still running.
            builder.OpenElement(25, "div");
            builder.AddMarkupContent(26, "<div id=\"containerT\"></div>");
            builder.OpenComponent<SfSpinner>(27);
            builder.AddComponentParameter(28, "Size", "80");
            builder.AddComponentParameter(29, "ZIndex", "6000");
            builder.AddComponentParameter(30, "CssClass", "e-spin-overlay overlaybg");
            builder.AddAttribute(31, "ChildContent", (RenderFragment)(spinner =>
            {
                spinner.OpenComponent<SpinnerTemplates>(32);
                spinner.AddAttribute(33, "Template", (RenderFragment)(template =>
                {
                    template.OpenComponent<CubeLoader>(34);
                    template.CloseComponent();
                }));
                spinner.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(35, component => SpinnerObj = (SfSpinner)component);
            builder.CloseComponent();
            builder.CloseElement();

            // The heading appears only once data exists. Mobile uses a smaller white heading to
            // suit its different page background.
            if (GridData != null)
            {
                if (!isMobile)
                {
                    builder.AddMarkupContent(36, "<h2 style=\"color: #212529;font-weight: 400;\">Assets</h2>");
                }
                else
                {
                    builder.AddMarkupContent(37, "<h3 style=\"color: #ffffff;font-weight: 400;\">Assets</h3>");
                }
            }

            // A null GridData means the first load has not finished, so only the loader shows and
            // none of the dialogs, toolbar or grid are built.
            if (GridData == null)
            {
                builder.OpenComponent<CubeLoader>(38);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenElement(39, "div");
                builder.AddAttribute(40, "style", "height:100vh;width:100%;");
                builder.OpenElement(41, "div");
                builder.AddAttribute(42, "class", "control-section screenwidth");
                builder.OpenElement(43, "div");
                builder.AddAttribute(44, "style", "height:100%;");
                builder.AddAttribute(45, "class", "content-wrapper");
                builder.OpenElement(46, "div");
                builder.AddAttribute(47, "style", "height:100%;");

                // Each dialog is added only while its CanRender flag is set. Clearing a flag
                // removes the component and its state, which is what lets it open fresh next time.
                if (CanRenderDetails)
                {
                    // The cascade names must match the names the child dialogs declare for their
                    // cascading parameters, or the values arrive as null.
                    RenderCascadingValue(builder, 48, renameFields, "renameFields", fields =>
                        RenderCascadingValue(fields, 52, regionalVocab, "regionalVocab", vocab =>
                            RenderCascadingValue(vocab, 56, selectedCont, "selectedcont", selected =>
                                RenderCascadingValue(selected, 60, currentCompanyLayoutInfo, "currentCompanyLayoutInfo", layout =>
                                {
                                    layout.OpenComponent<AssetsDetails>(64);
                                    layout.AddComponentParameter(65, "callClones", new Action<bool, Guid?>(callClone));
                                    layout.AddComponentParameter(66, "callDeletes", new Action<bool, Guid?>(callDelete));
                                    layout.AddComponentParameter(67, "fieldUpdatedCascToList", new Action<bool>(ListRenameFieldsUpdate));
                                    layout.AddComponentParameter(68, "dialogClosed", new Action<Guid>(detailsDialogClosed));
                                    layout.AddComponentParameter(69, "dialogDisposed", new Action<bool>(canReopen));
                                    layout.AddComponentReferenceCapture(70, component => DetailsDialog = (AssetsDetails)component);
                                    layout.CloseComponent();
                                }))));
                }

                if (CanRenderDelete)
                {
                    // Delete and Clone both cascade the same selectedConts list under the same
                    // name, so both act on the current selection.
                    RenderCascadingValue(builder, 71, selectedConts, "selectedConts", conts =>
                    {
                        conts.OpenComponent<AssetsDelete>(75);
                        conts.AddComponentParameter(76, "dialogClosed", new Action<List<Assets>>(deleteDialogClosed));
                        conts.AddComponentReferenceCapture(77, component => DeleteDialog = (AssetsDelete)component);
                        conts.CloseComponent();
                    });
                }

                if (CanRenderClone)
                {
                    RenderCascadingValue(builder, 78, selectedConts, "selectedConts", conts =>
                    {
                        conts.OpenComponent<AssetsClone>(82);
                        conts.AddComponentParameter(83, "dialogClosed", new Action<bool>(cloneDialogClosed));
                        conts.AddComponentReferenceCapture(84, component => CloneDialog = (AssetsClone)component);
                        conts.CloseComponent();
                    });
                }

                if (CanRenderCreate)
                {
                    RenderCascadingValue(builder, 85, renameFields, "renameFields", fields =>
                        RenderCascadingValue(fields, 89, regionalVocab, "regionalVocab", vocab =>
                        {
                            vocab.OpenComponent<AssetsCreate>(93);
                            vocab.AddComponentParameter(94, "profileData", profileData);
                            vocab.AddComponentParameter(95, "contactCreated", new Action<bool, Assets>(assetCreated));
                            vocab.AddComponentParameter(96, "dialogClosed", new Action<bool>(detailsCreateDialogClosed));
                            vocab.AddComponentParameter(97, "dialogDisposed", new Action<bool>(canReopenCreate));
                            vocab.AddComponentReferenceCapture(98, component => CreateDialog = (AssetsCreate)component);
                            vocab.CloseComponent();
                        }));
                }

                builder.OpenElement(99, "div");
                builder.AddAttribute(100, "style", (isMobile ? "margin-bottom: 0px;width: 98vw;margin-left: -9px;" : "margin-bottom: 20px;width: 98vw;margin-left: -9px;") + " ");
                builder.AddAttribute(101, "class", "row");

                builder.OpenElement(102, "div");
                builder.AddAttribute(103, "class", "col-1");
                builder.AddAttribute(104, "style", "min-width:400px");
                // The New button is rendered only for users with the asset-create permission, so
                // newButton can stay unassigned.
                if (permissionsMethods.GetAssetNewP())
                {
                    builder.OpenComponent<SfButton>(105);
                    builder.AddComponentParameter(106, "onclick", Click(newEntity));
                    builder.AddComponentParameter(107, "Disabled", newDisabled);
                    builder.AddComponentParameter(108, "Content", "New");
                    builder.AddComponentParameter(109, "CssClass", "e-success e-large mr-2");
                    builder.AddComponentParameter(110, "IsPrimary", true);
                    builder.AddComponentReferenceCapture(111, component => newButton = (SfButton)component);
                    builder.CloseComponent();
                }
                // The quick-view dropdown, and the search controls further down, appear only when
                // CCg is non-zero.
                if (CCg != 0)
                {
                    builder.OpenComponent<SfDropDownList<string, Filter>>(112);
                    builder.AddComponentParameter(113, "EnableVirtualization", false);
                    builder.AddComponentParameter(114, "ID", isMobile ? "QuickView" : "QuickView2");
                    builder.AddComponentParameter(115, "Width", "150px");
                    builder.AddComponentParameter(116, "Placeholder", "Quick View");
                    builder.AddComponentParameter(117, "DataSource", quickViewData);
                    builder.AddComponentParameter(118, "Value", QuickViewVal);
                    builder.AddComponentParameter(119, "ValueChanged", EventCallback.Factory.Create<string>(this, value => QuickViewVal = value));
                    builder.AddComponentParameter(120, "ValueExpression", (Expression<Func<string>>)(() => QuickViewVal));
                    builder.AddAttribute(121, "ChildContent", (RenderFragment)(quickView =>
                    {
                        quickView.OpenComponent<DropDownListEvents<string, Filter>>(122);
                        quickView.AddComponentParameter(123, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<string, Filter>>(this, quickViewChange));
                        quickView.CloseComponent();
                        quickView.OpenComponent<DropDownListFieldSettings>(125);
                        quickView.AddComponentParameter(126, "Value", "ID");
                        quickView.AddComponentParameter(127, "Text", "Text");
                        quickView.CloseComponent();
                    }));
                    builder.AddComponentReferenceCapture(128, component => QuickViewDD = (SfDropDownList<string, Filter>)component);
                    builder.CloseComponent();
                }
                builder.CloseElement();

                // The wide layout puts a full pager (with first/last) above and below the grid.
                // The narrow layout puts search plus a compact pager in a single row.
                if (isWide)
                {
                    builder.OpenElement(129, "div");
                    builder.AddAttribute(130, "class", "col text-right " + (menuState ? "pageGapOpen" : "pageGapClosed"));
                    builder.AddAttribute(131, "style", "min-width:300px;");
                    // With one page or none there is nothing to navigate, so no pager is drawn.
                    if (noPages > 1)
                    {
                        // This is the same helper called again at 1048. The distinct region
                        // sequences keep the two pagers from colliding in the diff.
                        RenderPager(builder, 132, true, "black", " of ");
                    }
                    builder.CloseElement();
                }
                else
                {
                    builder.OpenElement(180, "div");
                    builder.AddAttribute(181, "class", "col text-left");
                    builder.AddAttribute(182, "style", "min-width:300px; margin-right:0px;margin-left: 15px;");
                    builder.OpenElement(183, "div");
                    builder.AddAttribute(184, "class", "row");
                    if (CCg != 0)
                    {
                        builder.OpenElement(185, "div");
                        builder.AddAttribute(186, "class", "col");
                        builder.AddAttribute(187, "style", "justify-content:right; text-align:right");
                        builder.OpenElement(188, "div");
                        builder.AddAttribute(189, "class", "row");
                        builder.AddAttribute(190, "style", "color:white");
                        builder.OpenElement(191, "div");
                        RenderSearchBox(builder, 192, "116px", "", "SearchOperationsDDDCsm");
                        builder.CloseElement();
                        builder.OpenElement(205, "div");
                        builder.AddAttribute(206, "title", "Search using entered text");
                        RenderSearchButton(builder, 207);
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                    if (noPages > 1)
                    {
                        RenderPager(builder, 213, false, "white", " / ");
                    }
                    builder.CloseElement();
                    builder.CloseElement();
                }
                builder.CloseElement();

                builder.OpenElement(242, "div");
                // The narrower grid class applies only on wide screens with the menu open, because
                // the menu does not take horizontal space on narrow screens.
                builder.AddAttribute(243, "class", menuState && isWide ? "gridWidthDynamicMenu" : "gridWidthDynamicFull");
                builder.AddAttribute(244, "style", "height:100%; min-height:100px");
                // CanRender gates the grid or list separately from GridData, so the page frame can
                // render before the data view does.
                if (CanRender)
                {
                    if (isWide)
                    {
                        RenderAssetsGrid(builder, 245);
                    }
                    else
                    {
                        RenderAssetsListBox(builder, 983);
                    }
                }
                builder.CloseElement();

                if (isWide)
                {
                    builder.OpenElement(1042, "div");
                    builder.AddAttribute(1043, "style", "margin-top: 10px; width: 98vw;");
                    builder.AddAttribute(1044, "class", "row");
                    builder.OpenElement(1045, "div");
                    builder.AddAttribute(1046, "class", "col text-right " + (menuState ? "pageGapOpen" : "pageGapClosed"));
                    builder.AddAttribute(1047, "style", "min-width:300px;");
                    if (noPages > 1)
                    {
                        RenderPager(builder, 1048, true, "black", " of ");
                    }
                    builder.CloseElement();
                    builder.CloseElement();
                }

                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }

            // The style block is emitted last on every render, including the loading state, so
            // spinner and layout classes apply from the first frame.
            builder.AddMarkupContent(1100, AssetsListStyles);
        }

        /// <summary>
        /// This wraps a parameterless action as a mouse callback bound to this component, so Blazor
        /// re-renders this page after the click.
        /// </summary>
        EventCallback<MouseEventArgs> Click(Action action)
        {
            return EventCallback.Factory.Create<MouseEventArgs>(this, action);
        }

        /// <summary>
        /// The region resets child sequence numbering to 0. That lets nested calls reuse 0 to 3
        /// without clashing with the caller's sequence numbers.
        /// </summary>
        void RenderCascadingValue<T>(RenderTreeBuilder builder, int sequence, T value, string name, RenderFragment childContent)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<CascadingValue<T>>(0);
            builder.AddComponentParameter(1, "Value", value);
            builder.AddComponentParameter(2, "Name", name);
            builder.AddComponentParameter(3, "ChildContent", childContent);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        void RenderPager(RenderTreeBuilder builder, int sequence, bool showFirstLast, string color, string separator)
        {
            // Both ends are compared against noPages. A currentPage at or beyond noPages counts as
            // the last page. For example, with page 3 of 3, Next and Last get no action.
            bool onFirst = currentPage == 1;
            bool onLast = currentPage >= noPages;

            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "pager-display mb-2");
            if (showFirstLast)
            {
                // Passing null leaves the button visible but with no click handler and not styled
                // as primary.
                RenderPagerButton(builder, 2, "e-round e-small e-flat", "fas fa-chevron-double-left", onFirst ? null : new Action(MoveFirst));
            }
            RenderPagerButton(builder, 3, "e-round e-small e-outline", "fas fa-chevron-left", onFirst ? null : new Action(MoveBack));
            builder.OpenElement(4, "span");
            builder.AddAttribute(5, "class", "ml-2 mr-2");
            builder.AddAttribute(6, "style", "color:" + color);
            builder.AddContent(7, currentPage);
            builder.AddContent(8, separator);
            builder.AddContent(9, noPages);
            builder.CloseElement();
            RenderPagerButton(builder, 10, "e-round e-small e-outline", "fas fa-chevron-right", onLast ? null : new Action(MoveNext));
            if (showFirstLast)
            {
                RenderPagerButton(builder, 11, "e-round e-small e-flat", "fas fa-chevron-double-right", onLast ? null : new Action(MoveLast));
            }
            builder.CloseElement();
            builder.CloseRegion();
        }

        //a pager button without an action is shown but does nothing
        void RenderPagerButton(RenderTreeBuilder builder, int sequence, string cssClass, string iconCss, Action onClick)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<SfButton>(0);
            // Disabled follows the page-wide butdis flag, not the first/last position. Position
            // only decides whether a handler is attached.
            builder.AddComponentParameter(1, "Disabled", butdis);
            if (onClick != null)
            {
                builder.AddComponentParameter(2, "IsPrimary", true);
                builder.AddComponentParameter(3, "onclick", Click(onClick));
            }
            builder.AddComponentParameter(4, "CssClass", cssClass);
            builder.AddComponentParameter(5, "IconCss", iconCss);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        void RenderSearchBox(RenderTreeBuilder builder, int sequence, string width, string placeholder, string cssClass)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<SfTextBox>(0);
            // The toolbar passes null so the text box keeps its default width. The mobile row
            // passes a fixed 116px.
            if (width != null)
            {
                builder.AddComponentParameter(1, "Width", width);
            }
            builder.AddComponentParameter(2, "Placeholder", placeholder);
            // Edits go two ways. ValueChange fires searchChanged, while the two-way binding keeps
            // searchName current for searchEntity.
            builder.AddComponentParameter(3, "ValueChange", EventCallback.Factory.Create<ChangedEventArgs>(this, searchChanged));
            builder.AddComponentParameter(4, "Created", EventCallback.Factory.Create<object>(this, new Action(searchBoxCreated)));
            builder.AddComponentParameter(5, "CssClass", cssClass);
            builder.AddComponentParameter(6, "ShowClearButton", true);
            builder.AddComponentParameter(7, "Input", EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.InputEventArgs>(this, new Action<Syncfusion.Blazor.Inputs.InputEventArgs>(Input)));
            builder.AddComponentParameter(8, "Value", searchName);
            builder.AddComponentParameter(9, "ValueChanged", EventCallback.Factory.Create<string>(this, value => searchName = value));
            builder.AddComponentParameter(10, "ValueExpression", (Expression<Func<string>>)(() => searchName));
            builder.AddComponentReferenceCapture(11, component => searchBox = (SfTextBox)component);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        void RenderSearchButton(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<SfButton>(0);
            builder.AddComponentParameter(1, "onclick", Click(searchEntity));
            builder.AddComponentParameter(2, "CssClass", "mb-1 mt-1 e-flat");
            builder.AddComponentParameter(3, "IsPrimary", true);
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(icon =>
                icon.AddMarkupContent(5, "<i class=\"fa fa-search fa-sm\" aria-hidden=\"true\"></i>")));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        //shown when no assets exist yet, inviting the user to create the first one
        void RenderGettingStarted(RenderTreeBuilder builder, int sequence, string textStyle)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "mt-4");
            builder.AddAttribute(2, "style", "text-align:center");
            // Only the empty-state templates call this, when the quick view is "0" and CCg is
            // zero.
            builder.AddMarkupContent(3, "<div id=\"nodata\"><h2 style=\"color:white;text-align: center;font-weight: 400;\">UpKeep!</h2></div>");
            builder.AddMarkupContent(4, "<div id=\"nodata\" style=\"" + textStyle + "\" class=\"mb-3\">Keep on top of maintenance with our Asset management module.</div>");
            builder.OpenComponent<SfButton>(5);
            builder.AddComponentParameter(6, "ID", "NewEstLi");
            builder.AddComponentParameter(7, "onclick", Click(newEntity));
            builder.AddComponentParameter(8, "Disabled", newDisabled);
            builder.AddComponentParameter(9, "Content", "Create Asset");
            builder.AddComponentParameter(10, "CssClass", "e-success e-large mr-2");
            builder.AddComponentParameter(11, "IsPrimary", true);
            // This captures into the same newButton field as the toolbar New button, so whichever
            // is rendered last is the one held.
            builder.AddComponentReferenceCapture(12, component => newButton = (SfButton)component);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Every filter dropdown shares this shape. The value is two-way bound through
        /// valueChanged/valueExpression. valueChange and valueSelect are the Syncfusion events. The
        /// capture stores the instance for later clearing.
        /// </summary>
        void RenderFilterDropDown<TValue, TItem>(RenderTreeBuilder builder, int sequence, string placeholder, bool showClearButton,
            IEnumerable<TItem> dataSource, TValue value, Action<TValue> valueChanged, Expression<Func<TValue>> valueExpression,
            Action<Syncfusion.Blazor.DropDowns.ChangeEventArgs<TValue, TItem>> valueChange,
            Action<Syncfusion.Blazor.DropDowns.SelectEventArgs<TItem>> valueSelect,
            string valueField, string textField, Action<SfDropDownList<TValue, TItem>> capture, RenderFragment noRecordsTemplate = null)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<SfDropDownList<TValue, TItem>>(0);
            builder.AddComponentParameter(1, "EnableVirtualization", false);
            if (showClearButton)
            {
                builder.AddComponentParameter(2, "ShowClearButton", true);
            }
            builder.AddComponentParameter(3, "Placeholder", placeholder);
            builder.AddComponentParameter(4, "DataSource", dataSource);
            builder.AddComponentParameter(5, "Value", value);
            builder.AddComponentParameter(6, "ValueChanged", EventCallback.Factory.Create<TValue>(this, valueChanged));
            builder.AddComponentParameter(7, "ValueExpression", valueExpression);
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(inner =>
            {
                // The no-records template is added only when one is supplied, which only the
                // hierarchy filter does.
                if (noRecordsTemplate != null)
                {
                    inner.OpenComponent<DropDownListTemplates<TItem>>(9);
                    inner.AddAttribute(10, "NoRecordsTemplate", noRecordsTemplate);
                    inner.CloseComponent();
                }
                inner.OpenComponent<DropDownListEvents<TValue, TItem>>(11);
                inner.AddComponentParameter(12, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<TValue, TItem>>(this, valueChange));
                inner.AddComponentParameter(13, "OnValueSelect", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.SelectEventArgs<TItem>>(this, valueSelect));
                inner.CloseComponent();
                inner.OpenComponent<DropDownListFieldSettings>(14);
                inner.AddComponentParameter(15, "Value", valueField);
                inner.AddComponentParameter(16, "Text", textField);
                inner.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(17, component => capture((SfDropDownList<TValue, TItem>)component));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        void RenderFilterPopup(RenderTreeBuilder popup)
        {
            // The popup stays empty until canRenderDropdowns is set, so the filter data sources
            // are not bound before they are loaded.
            if (!canRenderDropdowns)
            {
                return;
            }

            popup.OpenElement(318, "div");
            popup.AddAttribute(319, "id", "dropDownFilterAssets");

            // Page size is the only filter that acts at once: its select handler reloads data. The
            // other dropdowns only store their value until Apply.
            RenderFilterDropDown<string, Filter>(popup, 320, "Page Size", false, rowFilterData, rowVal, value => rowVal = value, () => rowVal,
                onRowFilterChange, rowsSelect, "ID", "Text", dropDown => rowFilterDD = dropDown);
            RenderFilterDropDown<string, Assets_Types>(popup, 337, "Asset Types", true, _assetTypes, AssetTypeVal, value => AssetTypeVal = value, () => AssetTypeVal,
                onRowFilterAssetTypesChange, rowsSelectT, "AssetTypeID", "Name", dropDown => assetTypeFilterDD = dropDown);
            RenderFilterDropDown<string, Assets_SubTypes>(popup, 355, "Asset Sub Types", true, _assetSubTypes, AssetSubTypeVal, value => AssetSubTypeVal = value, () => AssetSubTypeVal,
                onRowFilterAssetSubTypesChange, rowsSelectST, "AssetSubTypeID", "Name", dropDown => assetSubTypeFilterDD = dropDown);
            RenderFilterDropDown<bool?, BoolFilter>(popup, 373, "On Repair", true, rowBoolFilterData, OnRepairVal, value => OnRepairVal = value, () => OnRepairVal,
                onRowFilterOnRepairChange, rowsSelectBF, "BVal", "Text", dropDown => OnRepairValDD = dropDown);
            RenderFilterDropDown<bool?, BoolFilter>(popup, 391, "On Site", true, rowBoolFilterData, OnSiteVal, value => OnSiteVal = value, () => OnSiteVal,
                onRowFilterOnSiteChange, rowsSelectBF, "BVal", "Text", dropDown => OnSiteValDD = dropDown);
            RenderFilterDropDown<bool?, BoolFilter>(popup, 409, "On Hire", true, rowBoolFilterData, OnHireVal, value => OnHireVal = value, () => OnHireVal,
                onRowFilterOnHireChange, rowsSelectBF, "BVal", "Text", dropDown => OnHireValDD = dropDown);
            RenderFilterDropDown<bool?, BoolFilter>(popup, 427, "Is Vehicle", true, rowBoolFilterData, IsVehicleVal, value => IsVehicleVal = value, () => IsVehicleVal,
                onRowFilterIsVehicleChange, rowsSelectBF, "BVal", "Text", dropDown => IsVehicleValDD = dropDown);
            RenderFilterDropDown<bool?, BoolFilter>(popup, 445, "Is Equipment", true, rowBoolFilterData, IsEquipmentVal, value => IsEquipmentVal = value, () => IsEquipmentVal,
                onRowFilterIsEquipmentChange, rowsSelectBF, "BVal", "Text", dropDown => IsEquipmentValDD = dropDown);
            RenderFilterDropDown<bool?, BoolFilter>(popup, 463, "In Warranty", true, rowBoolFilterData, InWarrantyVal, value => InWarrantyVal = value, () => InWarrantyVal,
                onRowFilterInWarrantyChange, rowsSelectBF, "BVal", "Text", dropDown => InWarrantyValDD = dropDown);
            RenderFilterDropDown<bool?, BoolFilter>(popup, 481, "In Other Warranty", true, rowBoolFilterData, InOtherWarrantyVal, value => InOtherWarrantyVal = value, () => InOtherWarrantyVal,
                onRowFilterInOtherWarrantyChange, rowsSelectBF, "BVal", "Text", dropDown => InOtherWarrantyValDD = dropDown);

            // The hierarchy filter is offered only when both the enterprise and hierarchy flags
            // are set.
            if (_isEnterprise && _isHierarchy)
            {
                RenderFilterDropDown<int?, HierarchyDefinitions>(popup, 498, "Hierarchy", true, _hierarchyDefs, HierarchyVal, value => HierarchyVal = value, () => HierarchyVal,
                    onRowFilterHierarchyChange, rowsSelectH, "HierarchyDefinitionID", "Name", dropDown => hierarchyFilterDD = dropDown,
                    noRecords => noRecords.AddMarkupContent(0, "<span class='norecord'>No Records Returned</span>"));
            }

            popup.OpenComponent<SfDateRangePicker<DateTime?>>(519);
            popup.AddComponentParameter(520, "Placeholder", "Updated Date");
            popup.AddComponentParameter(521, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Always);
            popup.AddComponentParameter(522, "ShowClearButton", true);
            // StrictMode makes the picker reject typed text that is not a valid range, so
            // StartValue and EndValue stay a real range or null.
            popup.AddComponentParameter(523, "StrictMode", true);
            popup.AddComponentParameter(524, "StartDate", StartValue);
            popup.AddComponentParameter(525, "StartDateChanged", EventCallback.Factory.Create<DateTime?>(this, value => StartValue = value));
            popup.AddComponentParameter(526, "StartDateExpression", (Expression<Func<DateTime?>>)(() => StartValue));
            popup.AddComponentParameter(527, "EndDate", EndValue);
            popup.AddComponentParameter(528, "EndDateChanged", EventCallback.Factory.Create<DateTime?>(this, value => EndValue = value));
            popup.AddComponentParameter(529, "EndDateExpression", (Expression<Func<DateTime?>>)(() => EndValue));
            popup.AddAttribute(530, "ChildContent", (RenderFragment)(range =>
            {
                range.OpenComponent<DateRangePickerEvents<DateTime?>>(531);
                range.AddComponentParameter(532, "ValueChange", EventCallback.Factory.Create<RangePickerEventArgs<DateTime?>>(this, onChange));
                range.AddComponentParameter(533, "RangeSelected", EventCallback.Factory.Create<RangePickerEventArgs<DateTime?>>(this, DatePickerSel));
                range.CloseComponent();
            }));
            popup.CloseComponent();

            popup.OpenElement(535, "div");
            popup.AddAttribute(536, "class", "row mt-2 ml-1");
            popup.OpenComponent<SfButton>(537);
            popup.AddComponentParameter(538, "Content", "Apply");
            popup.AddComponentParameter(539, "onclick", Click(applyFilters));
            popup.CloseComponent();
            // Clear is offered only while some filter is active, and the same flag turns the
            // filter icon gold.
            if (arefiltersOn)
            {
                popup.OpenComponent<SfButton>(540);
                popup.AddComponentParameter(541, "Content", "Clear");
                popup.AddComponentParameter(542, "onclick", Click(clearFilters));
                popup.CloseComponent();
            }
            popup.OpenComponent<SfButton>(543);
            popup.AddComponentParameter(544, "Content", "Close");
            popup.AddComponentParameter(545, "onclick", Click(closeFilters));
            popup.CloseComponent();
            popup.CloseElement();

            popup.CloseElement();
        }

        void RenderToolbarItems(RenderTreeBuilder items)
        {
            items.OpenComponent<ToolbarItem>(306);
            items.AddComponentParameter(307, "Type", Syncfusion.Blazor.Navigations.ItemType.Button);
            items.AddComponentParameter(308, "TooltipText", "Filter the current grid");
            items.AddAttribute(309, "Template", (RenderFragment)(filter =>
            {
                filter.OpenElement(310, "div");
                filter.AddAttribute(311, "id", "menuFAssets");
                filter.OpenComponent<SfDropDownButton>(312);
                filter.AddComponentParameter(313, "TooltipText", "Filter the current grid");
                filter.AddComponentParameter(314, "CssClass", "e-caret-hide");
                filter.AddComponentParameter(315, "IconCss", arefiltersOn ? "e-Filter_B_on fas fa-filter" : "e-Filter_B fas fa-filter");
                filter.AddComponentParameter(316, "IconPosition", Syncfusion.Blazor.SplitButtons.SplitButtonIconPosition.Left);
                // The popup is rebuilt from RenderFilterPopup each time the button renders, so it
                // reflects the current filter values.
                filter.AddAttribute(317, "PopupContent", (RenderFragment)RenderFilterPopup);
                filter.AddAttribute(546, "ChildContent", (RenderFragment)(events =>
                {
                    events.OpenComponent<DropDownButtonEvents>(547);
                    events.AddComponentParameter(548, "OnOpen", EventCallback.Factory.Create<BeforeOpenCloseMenuEventArgs>(this, new Func<BeforeOpenCloseMenuEventArgs, Task>(OnDropDownButtonOpen)));
                    events.AddComponentParameter(549, "OnClose", EventCallback.Factory.Create<BeforeOpenCloseMenuEventArgs>(this, new Action<BeforeOpenCloseMenuEventArgs>(OnDropDownButtonClose)));
                    events.CloseComponent();
                }));
                filter.AddComponentReferenceCapture(550, component => DDfilter = (SfDropDownButton)component);
                filter.CloseComponent();
                filter.CloseElement();
            }));
            items.CloseComponent();

            items.OpenComponent<ToolbarItem>(552);
            items.AddComponentParameter(553, "TooltipText", "Select the columns to view");
            items.AddComponentParameter(554, "Type", Syncfusion.Blazor.Navigations.ItemType.Button);
            items.AddComponentParameter(555, "Id", "C");
            items.AddComponentParameter(556, "OnClick", EventCallback.Factory.Create<ClickEventArgs>(this, columnSelection));
            items.AddComponentParameter(557, "PrefixIcon", "e-Column_chooser fas fa-columns e-fontover");
            items.AddComponentParameter(558, "Text", "");
            items.AddComponentReferenceCapture(559, component => columnChooser = (ToolbarItem)component);
            items.CloseComponent();

            // Export and print are both gated on the export permission. Without it, ExcelExport
            // and PrintExport are never captured.
            if (permissionsMethods.GetExportAssets())
            {
                items.OpenComponent<ToolbarItem>(560);
                items.AddComponentParameter(561, "Visible", IsExcelVisible);
                items.AddComponentParameter(562, "TooltipText", "Export current view to Excel");
                items.AddComponentParameter(563, "Type", Syncfusion.Blazor.Navigations.ItemType.Button);
                items.AddComponentParameter(564, "Id", "ExcelExport");
                items.AddComponentParameter(565, "OnClick", EventCallback.Factory.Create<ClickEventArgs>(this, excelEx));
                items.AddComponentParameter(566, "PrefixIcon", "e-Excel_Export fas fa-file-export e-fontover");
                items.AddComponentParameter(567, "Text", "");
                items.AddComponentReferenceCapture(568, component => ExcelExport = (ToolbarItem)component);
                items.CloseComponent();

                items.OpenComponent<ToolbarItem>(569);
                items.AddComponentParameter(570, "Visible", IsPrintVisible);
                items.AddComponentParameter(571, "TooltipText", "Print current view");
                items.AddComponentParameter(572, "Type", Syncfusion.Blazor.Navigations.ItemType.Button);
                items.AddComponentParameter(573, "Id", "PrintButton");
                items.AddComponentParameter(574, "OnClick", EventCallback.Factory.Create<ClickEventArgs>(this, printEx));
                items.AddComponentParameter(575, "PrefixIcon", "e-printer-01 fas fa-print e-fontover");
                items.AddComponentParameter(576, "Text", "");
                items.AddComponentReferenceCapture(577, component => PrintExport = (ToolbarItem)component);
                items.CloseComponent();
            }

            items.OpenComponent<ToolbarItem>(578);
            items.AddComponentParameter(579, "Type", Syncfusion.Blazor.Navigations.ItemType.Button);
            items.AddComponentParameter(580, "Visible", IsBatchVisible);
            items.AddAttribute(581, "Template", (RenderFragment)(batch =>
            {
                batch.OpenComponent<SfDropDownButton>(582);
                batch.AddComponentParameter(583, "ID", "BatchOperationsDDD");
                batch.AddComponentParameter(584, "Content", "Batch");
                batch.AddComponentParameter(585, "CssClass", "BatchOperationsDDDC");
                batch.AddComponentParameter(586, "Items", batchItems);
                batch.AddAttribute(587, "ChildContent", (RenderFragment)(events =>
                {
                    events.OpenComponent<DropDownButtonEvents>(588);
                    events.AddComponentParameter(589, "ItemSelected", EventCallback.Factory.Create<Syncfusion.Blazor.SplitButtons.MenuEventArgs>(this, new Action<Syncfusion.Blazor.SplitButtons.MenuEventArgs>(batchClick)));
                    events.AddComponentParameter(590, "Created", EventCallback.Factory.Create<object>(this, new Action(batchCreated)));
                    events.CloseComponent();
                }));
                batch.AddComponentReferenceCapture(591, component => BatchOperationsDD = (SfDropDownButton)component);
                batch.CloseComponent();
            }));
            items.AddComponentReferenceCapture(592, component => BatchOperations = (ToolbarItem)component);
            items.CloseComponent();

            // The toolbar search is omitted when CCg is zero, matching the rule for the mobile
            // search row.
            if (CCg != 0)
            {
                items.OpenComponent<ToolbarItem>(593);
                items.AddComponentParameter(594, "Width", "120");
                items.AddComponentParameter(595, "Type", Syncfusion.Blazor.Navigations.ItemType.Input);
                items.AddComponentParameter(596, "TooltipText", "Search using entered text");
                items.AddAttribute(597, "Template", (RenderFragment)(search =>
                {
                    RenderSearchBox(search, 598, null, "Search", "SearchOperationsDDDC");
                    RenderSearchButton(search, 610);
                }));
                items.CloseComponent();
            }
        }

        void RenderAssetsGrid(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<SfGrid<Assets>>(0);
            builder.AddComponentParameter(1, "ID", "AppDGAsset");
            builder.AddComponentParameter(2, "AllowExcelExport", true);
            builder.AddComponentParameter(3, "PrintMode", Syncfusion.Blazor.Grids.PrintMode.AllPages);
            builder.AddComponentParameter(4, "AllowResizing", true);
            builder.AddComponentParameter(5, "GridLines", Syncfusion.Blazor.Grids.GridLine.None);
            builder.AddComponentParameter(6, "ShowColumnChooser", true);
            // Built-in paging, sorting and filtering are off because the page's own pager and
            // filter popup drive GridData. The grid only shows the current page.
            builder.AddComponentParameter(7, "AllowPaging", false);
            builder.AddComponentParameter(8, "DataSource", GridData);
            builder.AddComponentParameter(9, "Height", "100%");
            builder.AddComponentParameter(10, "AllowReordering", true);
            builder.AddComponentParameter(11, "AllowFiltering", false);
            builder.AddComponentParameter(12, "AllowGrouping", false);
            builder.AddComponentParameter(13, "AllowSorting", false);
            builder.AddComponentParameter(14, "EnableVirtualization", false);
            builder.AddComponentParameter(15, "AllowSelection", true);
            builder.AddComponentParameter(16, "EnableHover", true);
            builder.AddAttribute(17, "ChildContent", (RenderFragment)(grid =>
            {
                grid.OpenComponent<GridTemplates>(263);
                grid.AddAttribute(264, "EmptyRecordTemplate", (RenderFragment<EmptyRecordTemplateContext>)(context => empty =>
                {
                    // Nothing is shown before a quick view is chosen or while hasRendered is
                    // false, so "No records" does not flash during a load or a search edit.
                    if (QuickViewVal == null || !hasRendered)
                    {
                        return;
                    }
                    if (QuickViewVal != "0")
                    {
                        empty.AddMarkupContent(265, NoRecordsLeftMarkup);
                    }
                    else if (GridData != null && CCg == 0)
                    {
                        RenderGettingStarted(empty, 266, "text-align: center; font-size: medium;");
                    }
                    else
                    {
                        empty.AddMarkupContent(279, NoRecordsLeftMarkup);
                    }
                }));
                grid.CloseComponent();

                grid.OpenComponent<GridColumnChooserSettings>(281);
                grid.AddComponentParameter(282, "Operator", Syncfusion.Blazor.Operator.Contains);
                grid.CloseComponent();

                grid.OpenComponent<GridEvents<Assets>>(284);
                grid.AddComponentParameter(285, "OnActionComplete", EventCallback.Factory.Create<Syncfusion.Blazor.Grids.ActionEventArgs<Assets>>(this, onComplete));
                grid.AddComponentParameter(286, "RowSelecting", EventCallback.Factory.Create<RowSelectingEventArgs<Assets>>(this, TriggerOpenB));
                grid.AddComponentParameter(287, "DataBound", EventCallback.Factory.Create<object>(this, new Action(DataBoundHandler)));
                grid.AddComponentParameter(288, "Created", EventCallback.Factory.Create<object>(this, new Action(Created)));
                grid.AddComponentParameter(289, "OnLoad", EventCallback.Factory.Create<object>(this, new Func<Task>(setColumnOrder)));
                grid.AddComponentParameter(290, "RowSelected", EventCallback.Factory.Create<RowSelectEventArgs<Assets>>(this, RowSel));
                grid.AddComponentParameter(291, "RowDeselected", EventCallback.Factory.Create<RowDeselectEventArgs<Assets>>(this, RowDeSel));
                grid.CloseComponent();

                grid.OpenComponent<GridFilterSettings>(293);
                grid.AddComponentParameter(294, "Type", Syncfusion.Blazor.Grids.FilterType.Menu);
                grid.CloseComponent();

                grid.OpenComponent<GridSelectionSettings>(296);
                // PersistSelection keeps checked rows across data changes and depends on the
                // AssetID primary-key column. CheckboxOnly keeps row clicks from selecting.
                grid.AddComponentParameter(297, "CheckboxOnly", true);
                grid.AddComponentParameter(298, "CheckboxMode", Syncfusion.Blazor.Grids.CheckboxSelectionType.ResetOnRowClick);
                grid.AddComponentParameter(299, "Type", Syncfusion.Blazor.Grids.SelectionType.Multiple);
                grid.AddComponentParameter(300, "PersistSelection", true);
                grid.CloseComponent();

                grid.OpenComponent<SfToolbar>(302);
                grid.AddAttribute(303, "ChildContent", (RenderFragment)(toolbar =>
                {
                    toolbar.OpenComponent<ToolbarItems>(304);
                    toolbar.AddAttribute(305, "ChildContent", (RenderFragment)RenderToolbarItems);
                    toolbar.CloseComponent();
                }));
                grid.CloseComponent();

                grid.OpenComponent<GridColumns>(617);
                grid.AddAttribute(618, "ChildContent", (RenderFragment)RenderGridColumns);
                grid.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(18, component => mainDataGrid = (SfGrid<Assets>)component);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        void RenderGridColumns(RenderTreeBuilder columns)
        {
            columns.OpenComponent<GridColumn>(619);
            columns.AddComponentParameter(620, "Field", "AssetID");
            // This hidden key column must stay. Selection persistence and the
            // RowSelecting/RowSelected handlers rely on the primary key.
            columns.AddComponentParameter(621, "IsPrimaryKey", true);
            columns.AddComponentParameter(622, "HeaderText", "ID");
            columns.AddComponentParameter(623, "Visible", false);
            columns.AddComponentParameter(624, "Width", "95");
            columns.CloseComponent();

            columns.OpenComponent<GridColumn>(626);
            columns.AddComponentParameter(627, "Type", ColumnType.CheckBox);
            columns.AddComponentParameter(628, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Center);
            columns.AddComponentParameter(629, "AutoFit", false);
            columns.AddComponentParameter(630, "AllowResizing", false);
            columns.AddComponentParameter(631, "MinWidth", "50");
            columns.AddComponentParameter(632, "Width", "50");
            columns.CloseComponent();

            columns.OpenComponent<GridColumn>(634);
            columns.AddComponentParameter(635, "Type", ColumnType.String);
            columns.AddComponentParameter(636, "HeaderText", "Edit Asset");
            columns.AddComponentParameter(637, "AutoFit", true);
            columns.AddComponentParameter(638, "Width", "100");
            columns.AddComponentParameter(639, "MinWidth", "100");
            columns.AddAttribute(640, "Template", (RenderFragment<object>)(context => cell =>
            {
                cell.OpenComponent<SfButton>(641);
                cell.AddComponentParameter(642, "CssClass", "e-link");
                cell.AddComponentParameter(643, "Disabled", isDisQB);
                // View uses a mousedown/mouseup pair rather than a click. EditClicked fires on
                // mouseup, after Down has run on mousedown.
                cell.AddComponentParameter(644, "onmousedown", EventCallback.Factory.Create<MouseEventArgs>(this, new Action<MouseEventArgs>(Down)));
                cell.AddComponentParameter(645, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(() => EditClicked(context as Assets))));
                cell.AddAttribute(646, "ChildContent", (RenderFragment)(label => label.AddContent(647, "View")));
                cell.CloseComponent();
            }));
            columns.CloseComponent();

            // The arguments are: field, type, autofit, uid, default visibility, default caption,
            // rename key, width. The rename key, not the field, picks the header text and
            // visibility override.
            RenderColumn(columns, 649, "Name", ColumnType.String, false, "NameColumn", NameColumn, "Name", "Name", "400");
            RenderColumn(columns, 657, "SerialNumber", ColumnType.String, true, "SerialColumn", SerialColumn, "Serial", "SerialNumber", "400");
            // Navigation columns pass no field and render through a template, so a missing
            // AssetType shows an empty cell instead of throwing.
            RenderColumn(columns, 666, null, ColumnType.String, false, "TypeColumn", TypeColumn, "Type", "Name", "150",
                RenderCellText(asset => asset.AssetType != null, asset => asset.AssetType.Name));
            RenderColumn(columns, 676, null, ColumnType.String, false, "SubTypeColumn", SubTypeColumn, "Sub Type", "Name", "150",
                RenderCellText(asset => asset.AssetSubType != null, asset => asset.AssetSubType.Name));
            RenderColumn(columns, 686, null, ColumnType.String, false, "CurrentlyAtColumn", CurrentlyAtColumn, "Currently At", "CustomerName", "150",
                RenderCellText(asset => asset.CurrentClientCrefNavigation != null, asset => asset.CurrentClientCrefNavigation.CustomerNameFull));
            RenderColumn(columns, 696, null, ColumnType.String, false, "PreviouslyAtColumn", PreviouslyAtColumn, "Previously At", "CustomerName", "150",
                RenderCellText(asset => asset.OriginatorCrefNavigation != null, asset => asset.OriginatorCrefNavigation.CustomerNameFull));
            RenderColumn(columns, 706, null, ColumnType.String, false, "BelongsToColumn", BelongsToColumn, "Belongs To", "CustomerName", "150",
                RenderCellText(asset => asset.BelongsToCrefNavigation != null, asset => asset.BelongsToCrefNavigation.CustomerNameFull));
            RenderColumn(columns, 716, "FullAddress", ColumnType.String, false, "AddressColumn", AddressColumn, "Address", "FullAddress", "300");
            RenderColumn(columns, 724, "Warranty1Start", ColumnType.DateTime, true, "WarrantyStartColumn", WarrantyStartColumn, "Warranty Start", "Warranty1Start", "95");
            RenderColumn(columns, 733, "Warranty1End", ColumnType.DateTime, true, "WarrantyEndColumn", WarrantyEndColumn, "Warranty End", "Warranty1End", "95");
            RenderColumn(columns, 742, "Warranty2Start", ColumnType.DateTime, true, "WarrantyStartColumnOther", WarrantyStartColumnOther, "Other Warranty Start", "Warranty2Start", "95");
            RenderColumn(columns, 751, "Warranty2End", ColumnType.DateTime, true, "WarrantyEndColumnOther", WarrantyEndColumnOther, "Other Warranty End", "Warranty2End", "95");
            RenderColumn(columns, 760, "OnRepair", ColumnType.Boolean, true, "OnRepairColumn", OnRepairColumn, "On Repair", "OnRepair", "95");
            RenderColumn(columns, 769, "OnSite", ColumnType.Boolean, true, "OnSiteColumn", OnSiteColumn, "On Site", "OnSite", "95");
            RenderColumn(columns, 778, "OnHire", ColumnType.Boolean, true, "OnHireColumn", OnHireColumn, "On Hire", "OnHire", "95");
            RenderColumn(columns, 787, "IsVehicle", ColumnType.Boolean, true, "IsVehicleColumn", IsVehicleColumn, "Is Vehicle", "IsVehicle", "95");
            RenderColumn(columns, 796, "IsEquipment", ColumnType.Boolean, true, "IsEquipmentColumn", IsEquipmentColumn, "Is Equipment", "IsEquipment", "95");
            RenderColumn(columns, 805, "Details", ColumnType.String, false, "DetailsColumn", DetailsColumn, "Details", "Details", "300");
            RenderColumn(columns, 813, "SiteLocale", ColumnType.String, false, "SiteLocaleColumn", SiteLocaleColumn, "Site Locale", "SiteLocale", "100");
            RenderColumn(columns, 821, "DateAdded", ColumnType.DateTime, true, "DateAddedColumn", DateAddedColumn, "Date Added", "DateAdded", "95");
            RenderColumn(columns, 830, "LastUpdatedDate", ColumnType.DateTime, true, "LastUpdatedColumn", LastUpdatedColumn, "Last Updated", "LastUpdatedDate", "95");
            RenderColumn(columns, 839, "SpareText1", ColumnType.String, false, "Spare1Column", Spare1Column, "Spare 1", "SpareText1", "95");
            RenderColumn(columns, 847, "SpareText2", ColumnType.String, false, "Spare2Column", Spare2Column, "Spare 2", "SpareText2", "95");
            RenderColumn(columns, 855, "SpareText3", ColumnType.String, false, "Spare3Column", Spare3Column, "Spare 3", "SpareText3", "95");
            RenderColumn(columns, 863, "SpareText4", ColumnType.String, false, "Spare4Column", Spare4Column, "Spare 4", "SpareText4", "95");
            RenderColumn(columns, 871, "SpareText5", ColumnType.String, false, "Spare5Column", Spare5Column, "Spare 5", "SpareText5", "95");
            RenderColumn(columns, 879, "SpareText6", ColumnType.String, false, "Spare6Column", Spare6Column, "Spare 6", "SpareText6", "95");
            RenderColumn(columns, 887, "SpareDate1", ColumnType.Date, false, "SpareDate1Column", SpareDate1Column, "Spare Date1", "SpareDate1", "95");
            RenderColumn(columns, 895, "SpareDate2", ColumnType.Date, false, "SpareDate2Column", SpareDate2Column, "Spare Date2", "SpareDate2", "95");
            RenderColumn(columns, 903, "SpareTime1", ColumnType.DateTime, false, "SpareTime1Column", SpareTime1Column, "Spare Time1", "SpareTime1", "95");
            RenderColumn(columns, 911, "SpareTime2", ColumnType.DateTime, false, "SpareTime2Column", SpareTime2Column, "Spare Time2", "SpareTime2", "95");
            RenderColumn(columns, 919, "SpareNum1", ColumnType.Number, false, "SpareNum1Column", SpareNum1Column, "Spare Num1", "SpareNum1", "95");
            RenderColumn(columns, 927, "SpareNum2", ColumnType.Number, false, "SpareNum2Column", SpareNum2Column, "Spare Num2", "SpareNum2", "95");
            RenderColumn(columns, 935, "SpareNum3", ColumnType.Number, false, "SpareNum3Column", SpareNum3Column, "Spare Num3", "SpareNum3", "95");
            RenderColumn(columns, 943, "SpareNum4", ColumnType.Number, false, "SpareNum4Column", SpareNum4Column, "Spare Num4", "SpareNum4", "95");
            RenderColumn(columns, 951, "SpareBool1", ColumnType.Boolean, false, "SpareBool1Column", SpareBool1Column, "Spare Bool1", "SpareBool1", "95");
            RenderColumn(columns, 959, "SpareBool2", ColumnType.Boolean, false, "SpareBool2Column", SpareBool2Column, "Spare Bool2", "SpareBool2", "95");
            RenderColumn(columns, 967, "SpareBool3", ColumnType.Boolean, false, "SpareBool3Column", SpareBool3Column, "Spare Bool3", "SpareBool3", "95");
            RenderColumn(columns, 975, "SpareBool4", ColumnType.Boolean, false, "SpareBool4Column", SpareBool4Column, "Spare Bool4", "SpareBool4", "95");
        }

        //header text and visibility come from the rename tables, keyed by the class element
        void RenderColumn(RenderTreeBuilder builder, int sequence, string field, ColumnType type, bool autoFit, string uid, bool defaultVisible,
            string caption, string classElement, string width, RenderFragment<object> template = null)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<GridColumn>(0);
            // Template columns pass a null field, so no Field parameter is set at all.
            if (field != null)
            {
                builder.AddComponentParameter(1, "Field", field);
            }
            builder.AddComponentParameter(2, "Type", type);
            if (autoFit)
            {
                builder.AddComponentParameter(3, "AutoFit", true);
            }
            builder.AddComponentParameter(4, "Uid", uid);
            builder.AddComponentParameter(5, "Visible", GetRenamedFieldVis(defaultVisible, null, renameFields, classElement));
            builder.AddComponentParameter(6, "HeaderText", GetRenamedField(caption, null, regionalVocab, renameFields, classElement));
            builder.AddComponentParameter(7, "Width", width);
            if (template != null)
            {
                builder.AddAttribute(8, "Template", template);
            }
            builder.CloseComponent();
            builder.CloseRegion();
        }

        RenderFragment<object> RenderCellText(Func<Assets, bool> hasValue, Func<Assets, object> text)
        {
            return context => cell =>
            {
                var asset = context as Assets;
                // When hasValue is false the cell stays empty, and text is never called on a null
                // navigation.
                if (hasValue(asset))
                {
                    cell.OpenElement(0, "div");
                    cell.AddContent(1, text(asset));
                    cell.CloseElement();
                }
            };
        }

        void RenderAssetsListBox(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            // The list uses AssetID as both text and value. What is shown comes from ItemTemplate.
            builder.OpenComponent<SfListBox<string[], Assets>>(0);
            builder.AddComponentParameter(1, "AllowDragAndDrop", false);
            builder.AddComponentParameter(2, "DataSource", GridData);
            builder.AddComponentParameter(3, "AllowFiltering", false);
            builder.AddComponentParameter(4, "CssClass", "e-list-template");
            builder.AddComponentParameter(5, "SortOrder", Syncfusion.Blazor.DropDowns.SortOrder.None);
            builder.AddComponentParameter(6, "Height", "100%");
            builder.AddAttribute(7, "ChildContent", (RenderFragment)(list =>
            {
                list.OpenComponent<ListBoxEvents<string[], Assets>>(991);
                list.AddComponentParameter(992, "Created", EventCallback.Factory.Create<object>(this, new Action(() => listBoxCreated())));
                list.AddComponentParameter(993, "OnItemRender", EventCallback.Factory.Create<BeforeItemRenderEventArgs<Assets>>(this, new Action(() => listBoxRender())));
                list.CloseComponent();

                list.OpenComponent<ListBoxFieldSettings>(995);
                list.AddComponentParameter(996, "Text", "AssetID");
                list.AddComponentParameter(997, "Value", "AssetID");
                list.CloseComponent();

                list.OpenComponent<ListBoxTemplates<Assets>>(999);
                list.AddAttribute(1000, "NoRecordsTemplate", (RenderFragment)(noRecords =>
                {
                    // This follows the grid's empty-record rules but does not check hasRendered.
                    if (QuickViewVal == null)
                    {
                        return;
                    }
                    if (QuickViewVal != "0")
                    {
                        noRecords.AddMarkupContent(1001, "<div id=\"nodata\" style=\"text-align: center; font-size: medium;\" class=\"mb-3 mt-4\">No records returned</div>");
                    }
                    else if (GridData != null && CCg == 0)
                    {
                        RenderGettingStarted(noRecords, 1002, "color:white;text-align: center; font-size: medium;");
                    }
                    else
                    {
                        noRecords.AddMarkupContent(1015, NoRecordsLeftMarkup);
                    }
                }));
                list.AddAttribute(1016, "ItemTemplate", (RenderFragment<Assets>)(asset => item =>
                {
                    item.OpenElement(1017, "div");
                    item.AddAttribute(1018, "class", "e-list-wrapper e-list-multi-line");
                    // This mirrors the grid's View button: DownL on mousedown, then EditClicked
                    // with this item on mouseup.
                    item.AddAttribute(1019, "onmousedown", EventCallback.Factory.Create<MouseEventArgs>(this, new Action<MouseEventArgs>(DownL)));
                    item.AddAttribute(1020, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(() => EditClicked(asset))));
                    item.OpenElement(1021, "div");
                    item.AddAttribute(1022, "class", "row");

                    item.OpenElement(1023, "div");
                    item.AddAttribute(1024, "class", "col");
                    item.OpenElement(1025, "span");
                    item.AddAttribute(1026, "class", "e-list-item-header");
                    // A missing name leaves the header span empty. A missing serial shows "No
                    // serial".
                    if (asset.Name != null)
                    {
                        item.OpenElement(1027, "h5");
                        item.AddAttribute(1028, "style", "color: #47D4E8");
                        item.AddContent(1029, asset.Name.ToString());
                        item.CloseElement();
                    }
                    item.CloseElement();
                    if (asset.SerialNumber != null)
                    {
                        item.OpenElement(1030, "span");
                        item.AddContent(1031, asset.SerialNumber.ToString());
                        item.CloseElement();
                    }
                    else
                    {
                        item.AddMarkupContent(1032, "<span>No serial</span>");
                    }
                    item.CloseElement();

                    item.OpenElement(1034, "div");
                    item.AddAttribute(1035, "class", "col");
                    item.AddAttribute(1036, "style", "justify-content: right;text-align: right;overflow: hidden;text-overflow: ellipsis; white-space: nowrap;");
                    if (asset.AssetType != null && asset.AssetType.Name != null)
                    {
                        item.OpenElement(1037, "span");
                        item.AddAttribute(1038, "style", "font-size:small");
                        item.AddContent(1039, asset.AssetType.Name);
                        item.CloseElement();
                    }
                    item.AddMarkupContent(1040, "<br>");
                    item.CloseElement();

                    item.CloseElement();
                    item.CloseElement();
                }));
                list.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(8, component => gridList = (SfListBox<string[], Assets>)component);
            builder.CloseComponent();
            builder.CloseRegion();
        }

#if false // Repeats: these handlers and rename helpers stand in AssetsList.Setup/.FiltersAndSearch (the filter handlers there keep the
          // choices in local storage, which AssetsList.cs clears and AssetsList.Setup reloads); they are built once, there.
        void onRowFilterAssetTypesChange(ChangeEventArgs<string, mibetix.shared.ModelsCore.Assets_Types> args)
        {


            try
            {
                // This only records the choice. Filtering happens when Apply is pressed.
                AssetTypeVal = args.Value;


            }
            catch (Exception e)
            {
                StateHasChanged();
            }


        }

        void onRowFilterAssetSubTypesChange(ChangeEventArgs<string, mibetix.shared.ModelsCore.Assets_SubTypes> args)
        {


            try
            {
                AssetSubTypeVal = args.Value;


            }
            catch (Exception e)
            {
                StateHasChanged();
            }


        }


        /// <summary>
        /// Clearing hasRendered blanks the grid's empty-record template while the search text is
        /// being changed.
        /// </summary>
        void searchChanged(ChangedEventArgs args)
        {

            hasRendered = false;



        }

        //a method that will return a rename field given the internal name and the other relevant tables
        public string GetRenamedField(string Value, string LogicGroup, List<RegionalVocab> regVoc, List<RenameField> renameFields, string RenamedFieldClassElement)
        {
            // The culture is read only when LogicGroup is set. With no LogicGroup, the first row
            // whose ClassElement matches wins, whatever its culture.
            var culture = System.Globalization.CultureInfo.CurrentCulture.Name;
            try
            {
                //We have our culture, just use it
                RenameField tmpRenameField = null;
                // With a LogicGroup, the culture and group first resolve a RegionalVocab row. The
                // rename row must then match both that row's ID and the class element.
                if (LogicGroup == null && renameFields != null)
                {
                    tmpRenameField = renameFields.FirstOrDefault(e => e.ClassElement == RenamedFieldClassElement);
                }
                else if (renameFields != null)
                {
                    //first find the regional vocab element
                    var tmpRegVoc = regVoc.FirstOrDefault(e => e.CultureCode == culture && e.Name == LogicGroup);
                    if (tmpRegVoc != null)
                    {
                        //now find the rename field
                        tmpRenameField = renameFields.FirstOrDefault(e => e.RegionalVocabID == tmpRegVoc.RegionalVocabID && e.ClassElement == RenamedFieldClassElement);
                    }
                }

                //if null, fall through,otherwise output the requested value
                if (tmpRenameField != null)
                {
                    return tmpRenameField.RenamedField;
                }
                else
                {
                    return Value;
                }
            }
            catch
            {
                return Value;
            }

        }

        /// <summary>
        /// This uses the same lookup as GetRenamedField but returns IsView. With no match it
        /// returns DefVal. It has no try/catch, so exceptions from the lookup reach the caller.
        /// </summary>
        public bool GetRenamedFieldVis(bool DefVal, string LogicGroup, List<RenameField> renameFields, string RenamedFieldClassElement)
        {
            var culture = System.Globalization.CultureInfo.CurrentCulture.Name;
            //We have our culture, just use it
            RenameField tmpRenameField = null;
            if (LogicGroup == null && renameFields != null)
            {
                tmpRenameField = renameFields.FirstOrDefault(e => e.ClassElement == RenamedFieldClassElement);
            }
            else if (renameFields != null)
            {
                //first find the regional vocab element
                var tmpRegVoc = regionalVocab.FirstOrDefault(e => e.CultureCode == culture && e.Name == LogicGroup);
                if (tmpRegVoc != null)
                {
                    //now find the rename field
                    tmpRenameField = renameFields.FirstOrDefault(e => e.RegionalVocabID == tmpRegVoc.RegionalVocabID && e.ClassElement == RenamedFieldClassElement);
                }
            }

            //if null, fall through,otherwise output the requested value
            if (tmpRenameField != null)
            {
                return tmpRenameField.IsView;
            }
            else
            {
                return DefVal;
            }
        }


        void rowsSelect(Syncfusion.Blazor.DropDowns.SelectEventArgs<AssetsList.Filter> args)
        {
            if (args.Value != null)
            {
                // Filter IDs must be numeric strings. Int32.Parse throws on anything else, and the
                // value becomes the page size passed to loadData.
                loadData(Int32.Parse(args.Value.ID));
            }
        }

        void rowsSelectBF(Syncfusion.Blazor.DropDowns.SelectEventArgs<AssetsList.BoolFilter> args)
        {
            if (args.Value != null && CurrentCont != null)
            {

            }
        }

        void rowsSelectT(Syncfusion.Blazor.DropDowns.SelectEventArgs<mibetix.shared.ModelsCore.Assets_Types> args)
        {
            // This runs only when an asset is in context. It stamps the update, applies the type,
            // records history, then rebuilds the dialogs.
            if (args.Value != null && CurrentCont != null)
            {
                _appHelpers.objuptstamp(CurrentCont);
                try
                {
                    switch (args.Value.AssetTypeID)
                    {
                        // Types 2 and 3 each force a fixed sub type, 3 and 1 respectively. Every
                        // other type resets the sub type to 0.
                        case 2:
                            CurrentCont.AssetTypeID = 2;
                            CurrentCont.AssetSubTypeID = 3;
                            CurrentCont.AssetSubType = new Assets_SubTypes();
                            break;
                        case 3:
                            CurrentCont.AssetTypeID = 3;
                            CurrentCont.AssetSubTypeID = 1;
                            CurrentCont.AssetSubType = new Assets_SubTypes();
                            break;
                        default:
                            CurrentCont.AssetTypeID = args.Value.AssetTypeID;
                            CurrentCont.AssetSubTypeID = 0;
                            CurrentCont.AssetSubType = new Assets_SubTypes() { AssetSubTypeID = 0};
                            break;
                    }


                    // The success toast is sent as soon as the in-memory fields are set, and this
                    // path waits for no save result.
                    NotificationService.Send("Record Updated & Saved", NotificationMessageType.Success, true, false);
                    this.StateHasChanged();
                }
                catch (Exception e)
                {
                    //we need to display an error that the customer was not saved
                    var parameters = new Dictionary<string, object>
                            {
                                {"Currentcont", EditAsset },
                                {"profiledata", profileData },
                                {"erMessage", "The Item failed to update within eResource, Please recheck and try again." }
                            };

                    _appHelpers.showDialog(parameters, "MelbeVik.Pages.Objects.AssetPages.Shared.AssetsNPDia");
                    this.StateHasChanged();
                }

                // The history entry (transaction type 20) is written after the try/catch, so it is
                // added even when the catch path showed the error dialog.
                WorkCards_ChildHistory = new WorkCards_ChildHistory()
                {
                    TransactionType = 20,
                    NewAssetTypeID = CurrentCont.AssetTypeID,
                    NewAssetSubTypeID = CurrentCont.AssetSubTypeID
                };



                quickActionsBase.AddWorkCards_ChildHistory(WorkCards_ChildHistory, ProfileData, workCard_Detail);



                // The dialog render flags are recomputed so open dialogs pick up the changed asset
                // on this render.
                canRenderDetails();
                canRenderClone();
                canRenderCreate();
                canRenderDelete();
                StateHasChanged();
            }
        }


        void onRowFilterOnRepairChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<bool?, AssetsList.BoolFilter> args)
        {


            try
            {

                OnRepairVal = args.Value;

            }

            catch (Exception e)
            {
                StateHasChanged();
            }



        }



        void onRowFilterOnSiteChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<bool?, AssetsList.BoolFilter> args)
        {
            try
            {
                OnSiteVal = args.Value;

            }

            catch (Exception e)
            {
                StateHasChanged();
            }



        }

        void onRowFilterOnHireChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<bool?, AssetsList.BoolFilter> args)
        {


            try
            {

                OnHireVal = args.Value;

            }

            catch (Exception e)
            {
                StateHasChanged();
            }



        }

        void onRowFilterIsVehicleChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<bool?, AssetsList.BoolFilter> args)
        {


            try
            {

                IsVehicleVal = args.Value;


            }

            catch (Exception e)
            {
                StateHasChanged();
            }



        }

        void onRowFilterIsEquipmentChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<bool?, AssetsList.BoolFilter> args)
        {


            try
            {

                IsEquipmentVal = args.Value;


            }

            catch (Exception e)
            {
                StateHasChanged();
            }



        }

        void onRowFilterInWarrantyChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<bool?, AssetsList.BoolFilter> args)
        {


            try
            {

                InWarrantyVal = args.Value;


            }
            catch (Exception e)
            {
                StateHasChanged();
            }



        }

        void onRowFilterInOtherWarrantyChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<bool?, AssetsList.BoolFilter> args)
        {


            try
            {

                InOtherWarrantyVal = args.Value;


            }
            catch (Exception e)
            {
                StateHasChanged();
            }



        }

        /// <summary>
        /// This is async void, so the caller does not await it. Failures are only caught here, and
        /// the new HierarchyVal shows on a later render.
        /// </summary>
        async void onRowFilterHierarchyChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<int?, mibetix.shared.ModelsCore.HierarchyDefinitions> args)
        {


            try
            {
                int res = await _erRemote.GetItemAsync<int>("APIHierarchyDefinitions/GetHierarchyFromHDID/" + args.Value);
                // A selection of 0 forces HierarchyVal to 0 and ignores the server result. Any
                // other value is replaced by what the server maps the definition ID to.
                HierarchyVal = args.Value != 0 ? res : 0;
            }


            catch (Exception e)
            {
                StateHasChanged();
            }



        }

        async void rowsSelectH(Syncfusion.Blazor.DropDowns.SelectEventArgs<mibetix.shared.ModelsCore.HierarchyDefinitions> args)
        {


            try
            {
                // The selected definition's ID is sent to the server, and the server's result, not
                // the ID itself, becomes the filter value.
                int res = await _erRemote.GetItemAsync<int>("APIHierarchyDefinitions/GetHierarchyFromHDID/" + args.Value.HierarchyDefinitionID.ToString());
                HierarchyVal = args.Value != null ? res : 0;
            }


            catch (Exception e)
            {
                StateHasChanged();
            }



        }

#endif
    }
}
#pragma warning restore 1591
