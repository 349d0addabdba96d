/*
 * Builds the whole markup of the Sites list page by hand through RenderTreeBuilder instead of
 * Razor markup. It renders an optional subscription dialog, a toast, an alert and a loading
 * spinner, then the site dialogs and a top bar with New, quick view, search and paging controls.
 * Below that comes either a Syncfusion grid or a list box of MiniCustomerSearch rows, and last an
 * inline style block. BuildRenderTree picks the layout on each render from isMobile and
 * windowWidth and passes those flags to helpers, each of which opens a region so its sequence
 * numbers can restart at zero. The builders only read fields such as GridData, currentPage and the
 * filter values, hand them to components, send component events to handler methods, and store
 * component instances back into fields through reference captures.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Spinner;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsAuthCore;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.Administration.AdminPages;
using SfDropDowns = Syncfusion.Blazor.DropDowns;
using SfNavigations = Syncfusion.Blazor.Navigations;
using SfSplitButtons = Syncfusion.Blazor.SplitButtons;

namespace mibetix.MelbeVik.Pages.CRM.SitePages
{
    public partial class SitesList : ComponentBase, IDisposable, IAsyncDisposable
    {
        #region Page layout

        /// <summary>
        /// Blazor calls this on every render and diffs the result against the previous tree by
        /// sequence number. The numbers are fixed literals, not counters, so a frame inside an if
        /// keeps the same number whether or not its branch ran. Toggling canshowSub or GridData
        /// then only inserts or removes that frame and does not shift every frame after it, which
        /// would make the diff rebuild unrelated components.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The subscription wrapper is in the tree only while canshowSub is true. When the flag
            // goes false the component is removed and disposed, but wrapSub still holds the old
            // instance until a new capture replaces it.
            if (canshowSub)
            {
                builder.OpenComponent<WrapperSubscriptionDialog>(0);
                // The method group is wrapped in Action<bool> because AddComponentParameter takes
                // the value as object. A delegate type that does not match the child's declared
                // parameter is therefore not caught at compile time and fails only when the
                // child's parameters are assigned at runtime.
                builder.AddComponentParameter(1, "dialogClosed", new Action<bool>(wrapClose));
                // Reference captures run only after the child component has been attached. wrapSub
                // is therefore still null during the first pass through this method and in any
                // code that runs before that first render finishes.
                builder.AddComponentReferenceCapture(2, component => wrapSub = (WrapperSubscriptionDialog)component);
                builder.CloseComponent();
            }

            // The toast is always in the tree, whatever the other flags are, so ToastObj2 is
            // available to every handler once the first render has completed. The toast stays
            // hidden until it is shown through that reference.
            builder.OpenComponent<SfToast>(3);
            builder.AddComponentParameter(4, "Title", "Info");
            // Timeout is in milliseconds: 5000 keeps a toast on screen for five seconds before the
            // FadeOut hide animation starts.
            builder.AddComponentParameter(5, "Timeout", 5000);
            builder.AddComponentParameter(6, "Icon", "e-meeting");
            // ToastContent2 is read on each render, so text that a handler assigns reaches the
            // toast component on the next render of this page.
            builder.AddComponentParameter(7, "Content", ToastContent2);
            // Inside a RenderFragment the lambda gets a fresh builder context, so sequence numbers
            // restart at 0 and cannot collide with the outer numbers 0 to 44.
            builder.AddComponentParameter(8, "ChildContent", (RenderFragment)(toast =>
            {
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
                // Only X is set, so the vertical position falls back to the toast component's
                // default.
                toast.OpenComponent<ToastPosition>(2);
                toast.AddComponentParameter(3, "X", "Right");
                toast.CloseComponent();
            }));
            // ToastObj2 is filled after the toast first renders and then keeps the same instance,
            // because the toast is never removed from the tree.
            builder.AddComponentReferenceCapture(9, component => ToastObj2 = (SfToast)component);
            builder.CloseComponent();

            // The alert is always rendered. Its close result comes back through diagClosedAlert,
            // and code that opens it through AlertDialogs must run after the first render,
            // otherwise the field is still null.
            builder.OpenComponent<AlertDialog>(10);
            builder.AddComponentParameter(11, "dialogClosed", new Action<bool>(diagClosedAlert));
            builder.AddComponentReferenceCapture(12, component => AlertDialogs = (AlertDialog)component);
            builder.CloseComponent();

            // The spinner sits in its own div next to an empty containerT div. ZIndex 6000 and the
            // overlay CSS classes place it above page content that has a lower z-index, and
            // SpinnerObj is the handle used to drive it.
            builder.OpenElement(13, "div");
            builder.AddMarkupContent(14, "<div id=\"containerT\"></div>");
            builder.OpenComponent<SfSpinner>(15);
            builder.AddComponentParameter(16, "Size", "80");
            builder.AddComponentParameter(17, "ZIndex", "6000");
            builder.AddComponentParameter(18, "CssClass", "e-spin-overlay overlaybg");
            // The spinner's template swaps the default animation for a CubeLoader, the same loader
            // that stands in for the whole page while GridData is still null.
            builder.AddComponentParameter(19, "ChildContent", (RenderFragment)(spinner =>
            {
                spinner.OpenComponent<SpinnerTemplates>(0);
                spinner.AddComponentParameter(1, "Template", (RenderFragment)(loader =>
                {
                    loader.OpenComponent<CubeLoader>(0);
                    loader.CloseComponent();
                }));
                spinner.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(20, component => SpinnerObj = (SfSpinner)component);
            builder.CloseComponent();
            builder.CloseElement();

            // OperatingSystem.IsAndroid and IsIOS report the operating system the .NET runtime
            // runs on, not the browser's user agent. A phone browser viewing a server-hosted or
            // WebAssembly page therefore gives false here, and narrow screens are caught only by
            // the windowWidth test below.
            bool isMobile = OperatingSystem.IsAndroid() || OperatingSystem.IsIOS();

            // The heading appears only once data has arrived. The mobile variant is a smaller h3
            // in white text, while the desktop variant is an h2 in dark text.
            if (GridData != null)
            {
                if (!isMobile)
                {
                    builder.AddMarkupContent(21, "<h2 style=\"color: #212529;font-weight: 400;\">Sites</h2>");
                }
                else
                {
                    builder.AddMarkupContent(22, "<h3 style=\"color: #ffffff;font-weight: 400;\">Sites</h3>");
                }
            }

            // Null GridData means the first load has not produced a list yet, so only the loader
            // renders. An empty list is not null: it goes on to the grid or the list view, whose
            // empty-record templates call BuildNoRecordsMessage.
            if (GridData == null)
            {
                builder.OpenComponent<CubeLoader>(23);
                builder.CloseComponent();
            }
            else
            {
                // Example: a desktop window 1024 wide gives true, and the grid plus both pager
                // copies render. The same window at 700 wide, or any width when isMobile is true,
                // gives false, and the list view with the compact top-bar pager renders instead.
                // The 767 cut-off matches the max-width media queries in PageStyles.
                bool isWideDesktop = !isMobile && windowWidth > 767;

                // Four nested wrapper divs open here and are closed together after the pager. The
                // 100% heights resolve through this chain, and the .screenwidth class takes its
                // height from the media queries in PageStyles.
                builder.OpenElement(24, "div");
                builder.AddAttribute(25, "style", "height:100vh;width:100%;");
                builder.OpenElement(26, "div");
                builder.AddAttribute(27, "class", "control-section screenwidth");
                builder.OpenElement(28, "div");
                builder.AddAttribute(29, "style", "height:100%;");
                builder.AddAttribute(30, "class", "content-wrapper");
                builder.OpenElement(31, "div");
                builder.AddAttribute(32, "style", "height:100%;");

                // Rendering the details, create, clone, delete & assign parent dialogs
                BuildDialogs(builder, 33);

                // Each helper gets one sequence number from this method and opens a region with
                // it. Inside the region the helper numbers from 0 again, so its frames never
                // collide with 35 onward here.
                BuildTopBar(builder, 34, isMobile, isWideDesktop);

                builder.OpenElement(35, "div");
                // gridWidthDynamicMenu is chosen only when menuState is true on the wide layout.
                // On narrow screens the full-width class applies whatever menuState is.
                builder.AddAttribute(36, "class", (menuState && isWideDesktop) ? "gridWidthDynamicMenu" : "gridWidthDynamicFull");
                builder.AddAttribute(37, "style", "height:100%; min-height:100px");
                // When CanRender is false the wrapper div stays but is empty. The grid or list is
                // removed and disposed, and when the flag returns a new instance is built and
                // captured again into mainDataGrid or gridList.
                if (CanRender)
                {
                    // Grid and list view never render together. Only one of mainDataGrid and
                    // gridList points at what is on screen; the other keeps the last instance it
                    // captured.
                    if (isWideDesktop)
                    {
                        BuildGrid(builder, 38, isMobile);
                    }
                    else
                    {
                        BuildListView(builder, 39);
                    }
                }
                builder.CloseElement();

                // On wide screens the pager renders a second time below the grid, in addition to
                // the copy in the top bar. Both copies read the same currentPage and noPages and
                // call the same Move handlers, so they always show the same page.
                if (isWideDesktop)
                {
                    builder.OpenElement(40, "div");
                    builder.AddAttribute(41, "style", "margin-top: 10px; width: 98vw;");
                    builder.AddAttribute(42, "class", "row");
                    BuildDesktopPager(builder, 43);
                    builder.CloseElement();
                }

                // These four closes match the four divs opened at the start of the else branch,
                // innermost first. Adding or removing a wrapper means changing both places, or the
                // elements nest wrongly.
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }

            // The style block is emitted on every render, on both branches. Its global rules,
            // including hiding the body's vertical overflow, apply whenever this page is
            // displayed.
            builder.AddMarkupContent(44, PageStyles);
        }

        #endregion

        #region Dialogs

        /// <summary>
        /// Each dialog exists only while its CanRender flag is true. Clearing the flag disposes the
        /// dialog, and setting it again creates a fresh instance that the reference capture stores
        /// anew. The outer cascading values use sequences 0 to 4 inside this method's region, one
        /// per dialog, so toggling one dialog leaves the frames of the others matched by the diff.
        /// </summary>
        private void BuildDialogs(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);

            if (CanRenderDetails)
            {
                // Each AddCascadingValue call nests the next one inside its ChildContent, so
                // SitesDetails sits inside all four values and can read any of them through a
                // named cascading parameter. The names are distinct, so the nesting order does not
                // affect which value the dialog receives.
                AddCascadingValue(builder, 0, renameFields, "renameFields", renamed =>
                    AddCascadingValue(renamed, 0, regionalVocab, "regionalVocab", vocab =>
                        AddCascadingValue(vocab, 0, selectedCont, "selectedcont", selected =>
                            AddCascadingValue(selected, 0, currentCompanyLayoutInfo, "currentCompanyLayoutInfo", layout =>
                            {
                                layout.OpenComponent<SitesDetails>(0);
                                layout.AddComponentParameter(1, "callClones", new Action<bool, int?>(callClone));
                                layout.AddComponentParameter(2, "callDeletes", new Action<bool, int?>(callDelete));
                                layout.AddComponentParameter(3, "fieldUpdatedCascToList", new Action<bool>(ListRenameFieldsUpdate));
                                // The details dialog reports closing with an Action<int>, unlike
                                // the create and clone dialogs, which use Action<bool>.
                                // detailsDialogClosed therefore takes an int.
                                layout.AddComponentParameter(4, "dialogClosed", new Action<int>(detailsDialogClosed));
                                layout.AddComponentParameter(5, "dialogDisposed", new Action<bool>(canReopen));
                                // DetailsDialog points at the instance created the last time
                                // CanRenderDetails became true. After the flag clears, the field
                                // still holds the disposed instance.
                                layout.AddComponentReferenceCapture(6, component => DetailsDialog = (SitesDetails)component);
                                layout.CloseComponent();
                            }))));
            }

            if (CanRenderCreate)
            {
                // The create dialog receives only renameFields and regionalVocab as cascading
                // values. profileData is passed as an ordinary parameter, so no other dialog
                // receives it.
                AddCascadingValue(builder, 1, renameFields, "renameFields", renamed =>
                    AddCascadingValue(renamed, 0, regionalVocab, "regionalVocab", vocab =>
                    {
                        vocab.OpenComponent<SitesCreate>(0);
                        vocab.AddComponentParameter(1, "profileData", profileData);
                        // contactCreated gets a bool together with the Customers record that the
                        // create dialog built.
                        vocab.AddComponentParameter(2, "contactCreated", new Action<bool, Customers>(contactCreated));
                        vocab.AddComponentParameter(3, "dialogClosed", new Action<bool>(detailsCreateDialogClosed));
                        vocab.AddComponentParameter(4, "dialogDisposed", new Action<bool>(canReopenCreate));
                        vocab.AddComponentReferenceCapture(5, component => CreateDialog = (SitesCreate)component);
                        vocab.CloseComponent();
                    }));
            }

            if (CanRenderDelete)
            {
                // Delete, clone and assign-parent all cascade selectedConts under the same name. A
                // change to the list reaches an open dialog when this page re-renders.
                AddCascadingValue(builder, 2, selectedConts, "selectedConts", selected =>
                {
                    selected.OpenComponent<SitesDelete>(0);
                    // Delete and assign-parent report back with a List<MiniCustomerSearch>, while
                    // clone reports only a bool.
                    selected.AddComponentParameter(1, "dialogClosed", new Action<List<MiniCustomerSearch>>(deleteDialogClosed));
                    selected.AddComponentReferenceCapture(2, component => DeleteDialog = (SitesDelete)component);
                    selected.CloseComponent();
                });
            }

            if (CanRenderClone)
            {
                AddCascadingValue(builder, 3, selectedConts, "selectedConts", selected =>
                {
                    selected.OpenComponent<SitesClone>(0);
                    selected.AddComponentParameter(1, "dialogClosed", new Action<bool>(cloneDialogClosed));
                    selected.AddComponentReferenceCapture(2, component => CloneDialog = (SitesClone)component);
                    selected.CloseComponent();
                });
            }

            if (CanRenderAssignParent)
            {
                // The assign-parent dialog nests three values: the selection plus the two rename
                // and vocabulary values that the details and create dialogs also receive.
                AddCascadingValue(builder, 4, selectedConts, "selectedConts", selected =>
                    AddCascadingValue(selected, 0, renameFields, "renameFields", renamed =>
                        AddCascadingValue(renamed, 0, regionalVocab, "regionalVocab", vocab =>
                        {
                            vocab.OpenComponent<SitesSelectParent>(0);
                            vocab.AddComponentParameter(1, "dialogClosed", new Action<List<MiniCustomerSearch>>(assignDialogClosed));
                            vocab.AddComponentReferenceCapture(2, component => AssignParent = (SitesSelectParent)component);
                            vocab.CloseComponent();
                        })));
            }

            builder.CloseRegion();
        }

        /// <summary>
        /// TValue is inferred from the static type of the value argument. A cascading parameter
        /// only receives a CascadingValue whose type it can accept, so passing a field whose type
        /// differs from the receiver's parameter type leaves that parameter unset, with no error.
        /// The region lets callers nest these calls using sequence 0 at every level.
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

        #endregion

        #region Top bar & paging

        /// <summary>
        /// Builds one row with a left column (New button and quick view) and a right column. On
        /// wide screens the right column is the full desktop pager; on narrow screens it holds the
        /// search box and a compact pager. Search lives here on narrow screens because the grid
        /// toolbar, which carries search on wide screens, is not rendered then.
        /// </summary>
        private void BuildTopBar(RenderTreeBuilder builder, int sequence, bool isMobile, bool isWideDesktop)
        {
            builder.OpenRegion(sequence);

            builder.OpenElement(0, "div");
            // Mobile drops the 20px bottom margin. Both variants pull the row 9px to the left and
            // span 98vw.
            builder.AddAttribute(1, "style", (isMobile ? "margin-bottom: 0px;width: 98vw;margin-left: -9px;" : "margin-bottom: 20px;width: 98vw;margin-left: -9px;") + " ");
            builder.AddAttribute(2, "class", "row");

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "col-1");
            builder.AddAttribute(5, "style", "min-width:300px");

            // The permission check runs on every render, so a change in permission shows or hides
            // the New button on the next render.
            if (permissionsMethods.GetCustomerNewP())
            {
                AddNewButton(builder, 6, null, "New");
            }

            // When CCg is 0 the quick view is left out here. The same test also hides the narrow
            // search box, the toolbar search on the grid, and picks the empty-state prompt in
            // BuildNoRecordsMessage.
            if (CCg != 0)
            {
                builder.OpenComponent<SfDropDowns.SfDropDownList<string, Filter>>(7);
                builder.AddComponentParameter(8, "EnableVirtualization", false);
                // The ID differs by layout so that the #QuickView and #QuickView2 rules in
                // PageStyles can colour the text white or dark.
                builder.AddComponentParameter(9, "ID", isMobile ? "QuickView" : "QuickView2");
                builder.AddComponentParameter(10, "Width", "150px");
                builder.AddComponentParameter(11, "Placeholder", "Quick View");
                builder.AddComponentParameter(12, "DataSource", quickViewData);
                // Value, ValueChanged and ValueExpression together spell out what @bind-Value
                // would generate. The dropdown writes QuickViewVal on selection, and the
                // expression tells it which field it is bound to. The separate ValueChange event
                // then runs quickViewChange with the full change arguments.
                builder.AddComponentParameter(13, "Value", QuickViewVal);
                builder.AddComponentParameter(14, "ValueChanged", EventCallback.Factory.Create<string>(this, value => QuickViewVal = value));
                builder.AddComponentParameter(15, "ValueExpression", (Expression<Func<string>>)(() => QuickViewVal));
                builder.AddComponentParameter(16, "ChildContent", (RenderFragment)(dropDown =>
                {
                    dropDown.OpenComponent<SfDropDowns.DropDownListEvents<string, Filter>>(0);
                    dropDown.AddComponentParameter(1, "ValueChange", EventCallback.Factory.Create<SfDropDowns.ChangeEventArgs<string, Filter>>(this, quickViewChange));
                    dropDown.CloseComponent();
                    // Filter items use their ID property as the value and their Text property as
                    // the label.
                    AddFieldSettings<SfDropDowns.DropDownListFieldSettings>(dropDown, 2, "ID", "Text");
                }));
                // QuickViewDD is captured only when CCg is nonzero. Otherwise it keeps whatever it
                // last held.
                builder.AddComponentReferenceCapture(17, component => QuickViewDD = (SfDropDowns.SfDropDownList<string, Filter>)component);
                builder.CloseComponent();
            }

            builder.CloseElement();

            if (isWideDesktop)
            {
                BuildDesktopPager(builder, 18);
            }
            else
            {
                // Narrow layout: the search controls and the compact pager share one row inside
                // this column.
                builder.OpenElement(19, "div");
                builder.AddAttribute(20, "class", "col text-left");
                builder.AddAttribute(21, "style", "min-width:300px; margin-right:0px;margin-left: 15px;");

                // Data pager
                builder.OpenElement(22, "div");
                builder.AddAttribute(23, "class", "row");

                if (CCg != 0)
                {
                    builder.OpenElement(24, "div");
                    builder.AddAttribute(25, "class", "col");
                    builder.AddAttribute(26, "style", "justify-content:right; text-align:right");
                    builder.OpenElement(27, "div");
                    builder.AddAttribute(28, "class", "row");
                    builder.AddAttribute(29, "style", "color:white");

                    builder.OpenElement(30, "div");
                    // Here the box is 116px wide with an empty placeholder and the
                    // SearchOperationsDDDCsm class. PageStyles draws that class as white text on a
                    // transparent background with a white border and a 4px top margin.
                    AddSearchBox(builder, 31, "116px", "", "SearchOperationsDDDCsm");
                    builder.CloseElement();

                    builder.OpenElement(32, "div");
                    // The title attribute on the wrapper gives the icon-only search button its
                    // hover text.
                    builder.AddAttribute(33, "title", "Search using entered text");
                    AddSearchButton(builder, 34);
                    builder.CloseElement();

                    builder.CloseElement();
                    builder.CloseElement();
                }

                // With one page or fewer, no pager appears. Example with noPages 3: page 1 shows
                // an inactive back button, "1 / 3" and an active next button; page 3 is the
                // reverse; page 2 makes both buttons active.
                if (noPages > 1)
                {
                    builder.OpenElement(35, "div");
                    builder.AddAttribute(36, "class", "pager-display mb-2");

                    // Both states render a button, so the row keeps the same layout on every page
                    // and only the style and handler change.
                    if (currentPage == 1)
                    {
                        // Sequences 37 and 38 sit in different branches. Leaving page 1 therefore
                        // removes the inactive button and inserts a new active one, rather than
                        // updating the same button in place.
                        AddPagerButton(builder, 37, "e-round e-flat", "fas fa-chevron-left custIconSize", null);
                    }
                    else
                    {
                        AddPagerButton(builder, 38, "e-round e-outline", "fas fa-chevron-left custIconSize", MoveBack);
                    }

                    builder.OpenElement(39, "span");
                    builder.AddAttribute(40, "class", "ml-2 mr-2");
                    builder.AddAttribute(41, "style", "color:white");
                    // AddContent with an int renders the number's text, so this span reads, for
                    // example, "2 / 5" in white.
                    builder.AddContent(42, currentPage);
                    builder.AddContent(43, " / ");
                    builder.AddContent(44, noPages);
                    builder.CloseElement();

                    // Only currentPage < noPages enables next. A currentPage equal to or above
                    // noPages leaves the button inactive.
                    if (currentPage < noPages)
                    {
                        AddPagerButton(builder, 45, "e-round e-outline", "fas fa-chevron-right custIconSize", MoveNext);
                    }
                    else
                    {
                        AddPagerButton(builder, 46, "e-round e-outline", "fas fa-chevron-right custIconSize", null);
                    }

                    builder.CloseElement();
                }

                builder.CloseElement();
                builder.CloseElement();
            }

            builder.CloseElement();

            builder.CloseRegion();
        }

        /// <summary>
        /// Renders the wide-screen pager with first, back, next and last buttons and "n of m" text.
        /// BuildRenderTree and BuildTopBar both call it on wide screens, so it appears twice, and
        /// each call gets its own region from its caller's sequence number. The column class
        /// switches between pageGapOpen and pageGapClosed with menuState.
        /// </summary>
        private void BuildDesktopPager(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col text-right " + (menuState ? "pageGapOpen" : "pageGapClosed"));
            builder.AddAttribute(2, "style", "min-width:300px;");

            // Example with noPages 4: on page 1, first and back are inactive while next and last
            // call MoveNext and MoveLast. On page 4 it is the reverse, and on pages 2 and 3 all
            // four buttons are active.
            if (noPages > 1)
            {
                builder.OpenElement(3, "div");
                builder.AddAttribute(4, "class", "pager-display mb-2");

                if (currentPage == 1)
                {
                    // On page 1 both left buttons get no handler, so AddPagerButton leaves them
                    // without IsPrimary or a click callback.
                    AddPagerButton(builder, 5, "e-round e-flat", "fas fa-chevron-double-left custIconSize", null);
                    AddPagerButton(builder, 6, "e-round e-flat", "fas fa-chevron-left custIconSize", null);
                }
                else
                {
                    AddPagerButton(builder, 7, "e-round e-flat", "fas fa-chevron-double-left custIconSize", MoveFirst);
                    AddPagerButton(builder, 8, "e-round e-outline", "fas fa-chevron-left custIconSize", MoveBack);
                }

                builder.OpenElement(9, "span");
                builder.AddAttribute(10, "class", "ml-2 mr-2");
                // Black text here, unlike the white text in the compact pager, because this pager
                // sits on the light wide layout.
                builder.AddAttribute(11, "style", "color:black");
                builder.AddContent(12, currentPage);
                builder.AddContent(13, " of ");
                builder.AddContent(14, noPages);
                builder.CloseElement();

                if (currentPage < noPages)
                {
                    AddPagerButton(builder, 15, "e-round e-outline", "fas fa-chevron-right custIconSize", MoveNext);
                    AddPagerButton(builder, 16, "e-round e-flat", "fas fa-chevron-double-right custIconSize", MoveLast);
                }
                else
                {
                    AddPagerButton(builder, 17, "e-round e-outline", "fas fa-chevron-right custIconSize", null);
                    AddPagerButton(builder, 18, "e-round e-flat", "fas fa-chevron-double-right custIconSize", null);
                }

                builder.CloseElement();
            }

            builder.CloseElement();

            builder.CloseRegion();
        }

        /// <summary>
        /// A pager button; without a click handler it is shown as inactive
        /// </summary>
        private void AddPagerButton(RenderTreeBuilder builder, int sequence, string cssClass, string iconCss, System.Action onClick)
        {
            // butdis disables every pager button at once, active or not. Only active buttons
            // receive IsPrimary and a click callback. Sequences 2 and 5 are simply absent for
            // inactive buttons, which the diff allows because each parameter keeps its fixed
            // number.
            builder.OpenRegion(sequence);
            builder.OpenComponent<SfButton>(0);
            builder.AddComponentParameter(1, "Disabled", butdis);
            if (onClick != null)
            {
                builder.AddComponentParameter(2, "IsPrimary", true);
            }
            builder.AddComponentParameter(3, "CssClass", cssClass);
            builder.AddComponentParameter(4, "IconCss", iconCss);
            if (onClick != null)
            {
                // Creating the callback with this as the receiver makes Blazor re-render this page
                // after onClick returns. Both pager copies then show the new currentPage without
                // an explicit StateHasChanged.
                builder.AddComponentParameter(5, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
            }
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Used for the top-bar New button and for the Create Site button in the empty-state
        /// prompt. Both call newEntity, both follow newDisabled, and both write newButton, so when
        /// both are on screen the field holds whichever capture ran last. When id is null, no ID
        /// parameter is set.
        /// </summary>
        private void AddNewButton(RenderTreeBuilder builder, int sequence, string id, string content)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<SfButton>(0);
            if (id != null)
            {
                builder.AddComponentParameter(1, "ID", id);
            }
            builder.AddComponentParameter(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, newEntity));
            builder.AddComponentParameter(3, "Disabled", newDisabled);
            builder.AddComponentParameter(4, "Content", content);
            builder.AddComponentParameter(5, "CssClass", "e-success e-large mr-2");
            builder.AddComponentParameter(6, "IsPrimary", true);
            builder.AddComponentReferenceCapture(7, component => newButton = (SfButton)component);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Both search boxes, the narrow top-bar one and the grid toolbar one, bind searchName, so
        /// text typed in one appears in the other after a layout switch. Only one layout renders at
        /// a time, so searchBox refers to the box currently on screen. Input calls Input as the
        /// user types, ValueChange calls searchChanged, and ValueChanged keeps searchName current.
        /// </summary>
        private void AddSearchBox(RenderTreeBuilder builder, int sequence, string width, string placeholder, string cssClass)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<SfTextBox>(0);
            // A null width leaves the Width parameter unset; the toolbar passes null and relies on
            // the toolbar item's own width of 120.
            if (width != null)
            {
                builder.AddComponentParameter(1, "Width", width);
            }
            builder.AddComponentParameter(2, "Placeholder", placeholder);
            builder.AddComponentParameter(3, "ValueChange", EventCallback.Factory.Create<ChangedEventArgs>(this, searchChanged));
            builder.AddComponentParameter(4, "Created", EventCallback.Factory.Create<object>(this, searchBoxCreated));
            builder.AddComponentParameter(5, "CssClass", cssClass);
            builder.AddComponentParameter(6, "ShowClearButton", true);
            builder.AddComponentParameter(7, "Input", EventCallback.Factory.Create<InputEventArgs>(this, Input));
            builder.AddComponentParameter(8, "Value", searchName);
            builder.AddComponentParameter(9, "ValueChanged", EventCallback.Factory.Create<string>(this, value => searchName = value));
            builder.AddComponentParameter(10, "ValueExpression", (Expression<Func<string>>)(() => searchName));
            builder.AddComponentReferenceCapture(11, component => searchBox = (SfTextBox)component);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// The button carries only an icon. In the top bar the wrapping div's title supplies its
        /// hover text; in the toolbar the item's TooltipText does.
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
        /// Shared by drop-down lists and multi-selects. TSettings is the field-settings component
        /// of the parent control, and valueField and textField name the properties of the data
        /// items to use. The names are plain strings, so renaming an item property is not caught at
        /// compile time.
        /// </summary>
        private static void AddFieldSettings<TSettings>(RenderTreeBuilder builder, int sequence, string valueField, string textField) where TSettings : IComponent
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<TSettings>(0);
            builder.AddComponentParameter(1, "Value", valueField);
            builder.AddComponentParameter(2, "Text", textField);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        #endregion

        #region Grid

        /// <summary>
        /// The grid is configured through child settings components. GridData is displayed as it
        /// stands, because the grid's own paging is off and the page moves through its custom
        /// pager. EnablePersistence with the ID AppDGSite makes the grid save and restore its
        /// state, such as column layout, in browser storage under that ID, so changing the ID
        /// discards saved layouts.
        /// </summary>
        private void BuildGrid(RenderTreeBuilder builder, int sequence, bool isMobile)
        {
            builder.OpenRegion(sequence);

            builder.OpenComponent<SfGrid<MiniCustomerSearch>>(0);
            builder.AddComponentParameter(1, "ID", "AppDGSite");
            builder.AddComponentParameter(2, "EnablePersistence", true);
            // Column virtualization renders only the columns in view and adds the others as the
            // user scrolls sideways, which keeps the many spare columns cheap.
            builder.AddComponentParameter(3, "EnableColumnVirtualization", true);
            builder.AddComponentParameter(4, "PrintMode", PrintMode.AllPages);
            builder.AddComponentParameter(5, "GridLines", GridLine.Both);
            builder.AddComponentParameter(6, "AllowResizing", true);
            builder.AddComponentParameter(7, "EnableAltRow", false);
            builder.AddComponentParameter(8, "DataSource", GridData);
            builder.AddComponentParameter(9, "Height", "100%");
            builder.AddComponentParameter(10, "EnableHeaderFocus", true);
            builder.AddComponentParameter(11, "AllowExcelExport", false);
            builder.AddComponentParameter(12, "AllowPdfExport", false);
            builder.AddComponentParameter(13, "AllowGrouping", false);
            builder.AddComponentParameter(14, "AllowPaging", false);
            // Sorting runs over the rows held in GridData only, because paging is handled outside
            // the grid.
            builder.AddComponentParameter(15, "AllowSorting", true);
            builder.AddComponentParameter(16, "ShowColumnChooser", true);
            builder.AddComponentParameter(17, "ChildContent", (RenderFragment)(grid =>
            {
                grid.OpenComponent<GridTemplates>(0);
                grid.AddComponentParameter(1, "EmptyRecordTemplate",
                    (RenderFragment<EmptyRecordTemplateContext>)(context => empty => BuildNoRecordsMessage(empty, false)));
                grid.CloseComponent();

                grid.OpenComponent<GridColumnChooserSettings>(2);
                // StartsWith makes the column chooser's search box match column headers that begin
                // with the typed text.
                grid.AddComponentParameter(3, "Operator", Syncfusion.Blazor.Operator.StartsWith);
                grid.CloseComponent();

                // Every callback is created with this as the receiver, so the page re-renders
                // after each handler finishes. OnLoad runs setColumnOrder before the grid renders,
                // and RowSelecting runs TriggerOpenB before a selection is applied.
                grid.OpenComponent<GridEvents<MiniCustomerSearch>>(4);
                grid.AddComponentParameter(5, "OnActionComplete", EventCallback.Factory.Create<ActionEventArgs<MiniCustomerSearch>>(this, onComplete));
                grid.AddComponentParameter(6, "RowSelecting", EventCallback.Factory.Create<RowSelectingEventArgs<MiniCustomerSearch>>(this, TriggerOpenB));
                grid.AddComponentParameter(7, "DataBound", EventCallback.Factory.Create<object>(this, DataBoundHandler));
                grid.AddComponentParameter(8, "Created", EventCallback.Factory.Create<object>(this, Created));
                grid.AddComponentParameter(9, "OnLoad", EventCallback.Factory.Create<object>(this, setColumnOrder));
                grid.AddComponentParameter(10, "RowSelected", EventCallback.Factory.Create<RowSelectEventArgs<MiniCustomerSearch>>(this, RowSel));
                grid.AddComponentParameter(11, "RowDeselected", EventCallback.Factory.Create<RowDeselectEventArgs<MiniCustomerSearch>>(this, RowDeSel));
                grid.CloseComponent();

                grid.OpenComponent<GridFilterSettings>(12);
                // The Menu filter type gives each column header its own filter popup. This is
                // separate from the page-level filter drop-down in the toolbar.
                grid.AddComponentParameter(13, "Type", FilterType.Menu);
                grid.CloseComponent();

                // CheckboxOnly means a row is selected only through the checkbox column.
                // PersistSelection keeps checked rows across data changes and depends on
                // CustomerID being marked IsPrimaryKey in BuildGridColumns.
                grid.OpenComponent<GridSelectionSettings>(14);
                grid.AddComponentParameter(15, "CheckboxOnly", true);
                grid.AddComponentParameter(16, "CheckboxMode", CheckboxSelectionType.ResetOnRowClick);
                grid.AddComponentParameter(17, "Type", SelectionType.Multiple);
                grid.AddComponentParameter(18, "PersistSelection", true);
                grid.CloseComponent();

                // The toolbar is placed as a child of the grid, and BuildToolbarItems supplies its
                // items.
                grid.OpenComponent<SfNavigations.SfToolbar>(19);
                grid.AddComponentParameter(20, "ChildContent", (RenderFragment)(toolbar =>
                {
                    toolbar.OpenComponent<SfNavigations.ToolbarItems>(0);
                    toolbar.AddComponentParameter(1, "ChildContent", (RenderFragment)BuildToolbarItems);
                    toolbar.CloseComponent();
                }));
                grid.CloseComponent();

                grid.OpenComponent<GridColumns>(21);
                grid.AddComponentParameter(22, "ChildContent", (RenderFragment)(columns => BuildGridColumns(columns, isMobile)));
                grid.CloseComponent();
            }));
            // mainDataGrid is assigned after the grid first renders and again whenever the grid is
            // rebuilt, for example after CanRender or the layout flips.
            builder.AddComponentReferenceCapture(18, component => mainDataGrid = (SfGrid<MiniCustomerSearch>)component);
            builder.CloseComponent();

            builder.CloseRegion();
        }

        /// <summary>
        /// The message shown when the grid or the list has no rows
        /// </summary>
        private void BuildNoRecordsMessage(RenderTreeBuilder builder, bool isListView)
        {
            // Nothing renders when QuickViewVal is null, nor in the grid until hasRendered is
            // true; the list view ignores hasRendered. Otherwise there are three outcomes. Any
            // QuickViewVal other than "0" gives a plain message, centred in the list and
            // left-aligned in the grid. "0" with GridData loaded and CCg 0 gives the Create Site
            // prompt. Any other case, such as "0" with CCg 5, falls through to the plain
            // left-aligned message.
            if (QuickViewVal == null || (!isListView && !hasRendered))
            {
                return;
            }

            if (QuickViewVal != "0")
            {
                builder.AddMarkupContent(0, isListView
                    ? "<div id=\"nodata\" style=\"text-align: center; font-size: medium;\" class=\"mb-3 mt-4\">No records returned</div>"
                    : "<div id=\"nodata\" style=\"text-align: left; font-size: medium;\" class=\"mb-3\">No records returned</div>");
                return;
            }

            // The div's onclick calls newEntity, and inside it AddNewButton renders the Create
            // Site button with ID NewEstLi. The list variant colours the second line white, while
            // the grid variant leaves it at the default colour.
            if (GridData != null && CCg == 0)
            {
                builder.OpenElement(1, "div");
                builder.AddAttribute(2, "class", "mt-4");
                builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, newEntity));
                builder.AddAttribute(4, "style", "text-align:center");
                builder.AddMarkupContent(5, "<div id=\"nodata\"><h2 style=\"color:white;text-align: center;font-weight: 400;\">Make clients happy!</h2></div>");
                builder.AddMarkupContent(6, isListView
                    ? "<div id=\"nodata\" style=\"color:white;text-align: center; font-size: medium;\" class=\"mb-3\">Create your first client and ensure great communication.</div>"
                    : "<div id=\"nodata\" style=\"text-align: center; font-size: medium;\" class=\"mb-3\">Create your first client and ensure great communication.</div>");
                AddNewButton(builder, 7, "NewEstLi", "Create Site");
                builder.CloseElement();
                return;
            }

            // The fallback message uses sequence 8, distinct from every other branch, so switching
            // cases replaces its frame instead of reusing one.
            builder.AddMarkupContent(8, "<div id=\"nodata\" style=\"text-align: left; font-size: medium;\" class=\"mb-3\">No records returned</div>");
        }

        #endregion

        #region Grid toolbar

        /// <summary>
        /// Items render in toolbar order: filter menu, column chooser, Excel and print (only with
        /// export permission), the batch drop-down, then search when CCg is nonzero. Sequences 4 to
        /// 6 are fixed, so losing the export permission removes those two items without disturbing
        /// the frames after them.
        /// </summary>
        private void BuildToolbarItems(RenderTreeBuilder items)
        {
            items.OpenComponent<SfNavigations.ToolbarItem>(0);
            items.AddComponentParameter(1, "Type", SfNavigations.ItemType.Button);
            items.AddComponentParameter(2, "TooltipText", "Filter the current grid");
            items.AddComponentParameter(3, "Template", (RenderFragment)BuildFilterMenu);
            items.CloseComponent();

            // The column chooser passes null for visible, so its Visible parameter is never set
            // and the toolbar item's default applies. The capture lambda stores it in
            // columnChooser.
            AddToolbarButton(items, 4, null, "Select the columns to view", "C", columnSelection,
                "e-Column_chooser fas fa-columns e-fontover", component => columnChooser = component);

            if (permissionsMethods.GetExportSites())
            {
                // Excel and print also follow IsExcelVisible and IsPrintVisible. Without the
                // permission the items are not created at all, and ExcelExport and PrintExport
                // keep whatever they last held.
                AddToolbarButton(items, 5, IsExcelVisible, "Export current view to Excel", "ExcelExport", excelEx,
                    "e-Excel_Export fas fa-file-export e-fontover", component => ExcelExport = component);
                AddToolbarButton(items, 6, IsPrintVisible, "Print current view", "PrintButton", printEx,
                    "e-printer-01 fas fa-print e-fontover", component => PrintExport = component);
            }

            // Batch operations
            items.OpenComponent<SfNavigations.ToolbarItem>(7);
            items.AddComponentParameter(8, "Type", SfNavigations.ItemType.Button);
            // The batch item is always created and is only hidden while IsBatchVisible is false,
            // so BatchOperations is captured even while the item is hidden.
            items.AddComponentParameter(9, "Visible", IsBatchVisible);
            items.AddComponentParameter(10, "Template", (RenderFragment)(batch =>
            {
                batch.OpenComponent<SfSplitButtons.SfDropDownButton>(0);
                batch.AddComponentParameter(1, "ID", "BatchOperationsDDD");
                batch.AddComponentParameter(2, "Content", "Batch");
                batch.AddComponentParameter(3, "CssClass", "BatchOperationsDDDC");
                // batchItems supplies the menu entries. ItemSelected passes the chosen entry to
                // batchClick, and Created runs batchCreated once the drop-down exists.
                batch.AddComponentParameter(4, "Items", batchItems);
                batch.AddComponentParameter(5, "ChildContent", (RenderFragment)(events =>
                {
                    events.OpenComponent<SfSplitButtons.DropDownButtonEvents>(0);
                    events.AddComponentParameter(1, "ItemSelected", EventCallback.Factory.Create<SfSplitButtons.MenuEventArgs>(this, batchClick));
                    events.AddComponentParameter(2, "Created", EventCallback.Factory.Create<object>(this, batchCreated));
                    events.CloseComponent();
                }));
                batch.AddComponentReferenceCapture(6, component => BatchOperationsDD = (SfSplitButtons.SfDropDownButton)component);
                batch.CloseComponent();
            }));
            items.AddComponentReferenceCapture(11, component => BatchOperations = (SfNavigations.ToolbarItem)component);
            items.CloseComponent();

            if (CCg != 0)
            {
                items.OpenComponent<SfNavigations.ToolbarItem>(12);
                items.AddComponentParameter(13, "Width", "120");
                items.AddComponentParameter(14, "Type", SfNavigations.ItemType.Input);
                items.AddComponentParameter(15, "TooltipText", "Search using entered text");
                // In the toolbar the box gets no fixed width and a "Search" placeholder, and the
                // search button follows it inside the same template.
                items.AddComponentParameter(16, "Template", (RenderFragment)(search =>
                {
                    AddSearchBox(search, 0, null, "Search", "SearchOperationsDDDC");
                    AddSearchButton(search, 1);
                }));
                items.CloseComponent();
            }
        }

        /// <summary>
        /// Text is an empty string, so only PrefixIcon displays. A null visible leaves the Visible
        /// parameter unset. A value is passed on every render, so the item follows that bool on
        /// each re-render. The captureReference callback lets one helper fill different fields such
        /// as ExcelExport or PrintExport.
        /// </summary>
        private void AddToolbarButton(RenderTreeBuilder builder, int sequence, bool? visible, string tooltipText, string id,
            Action<SfNavigations.ClickEventArgs> onClick, string prefixIcon, Action<SfNavigations.ToolbarItem> captureReference)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<SfNavigations.ToolbarItem>(0);
            if (visible.HasValue)
            {
                builder.AddComponentParameter(1, "Visible", visible.Value);
            }
            builder.AddComponentParameter(2, "TooltipText", tooltipText);
            builder.AddComponentParameter(3, "Type", SfNavigations.ItemType.Button);
            builder.AddComponentParameter(4, "Id", id);
            builder.AddComponentParameter(5, "OnClick", EventCallback.Factory.Create<SfNavigations.ClickEventArgs>(this, onClick));
            builder.AddComponentParameter(6, "PrefixIcon", prefixIcon);
            builder.AddComponentParameter(7, "Text", "");
            builder.AddComponentReferenceCapture(8, component => captureReference((SfNavigations.ToolbarItem)component));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// The filter toolbar item is a drop-down button whose popup holds the whole filter form
        /// built by BuildFilterPopup. OnOpen and OnClose report the popup opening and closing to
        /// this page through OnDropDownButtonOpen and OnDropDownButtonClose.
        /// </summary>
        private void BuildFilterMenu(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            // menuFSites is the id that PageStyles targets to make this drop-down button's
            // background transparent.
            builder.AddAttribute(1, "id", "menuFSites");

            builder.OpenComponent<SfSplitButtons.SfDropDownButton>(2);
            builder.AddComponentParameter(3, "TooltipText", "Filter the current grid");
            builder.AddComponentParameter(4, "CssClass", "e-caret-hide");
            // The icon class gains _on while arefiltersOn is true, and PageStyles colours that
            // class gold. The button's look therefore shows whether filters are active even while
            // the popup is closed.
            builder.AddComponentParameter(5, "IconCss", arefiltersOn ? "e-Filter_B_on fas fa-filter" : "e-Filter_B fas fa-filter");
            builder.AddComponentParameter(6, "IconPosition", SfSplitButtons.SplitButtonIconPosition.Left);
            builder.AddComponentParameter(7, "PopupContent", (RenderFragment)BuildFilterPopup);
            builder.AddComponentParameter(8, "ChildContent", (RenderFragment)(events =>
            {
                events.OpenComponent<SfSplitButtons.DropDownButtonEvents>(0);
                events.AddComponentParameter(1, "OnOpen", EventCallback.Factory.Create<SfSplitButtons.BeforeOpenCloseMenuEventArgs>(this, OnDropDownButtonOpen));
                events.AddComponentParameter(2, "OnClose", EventCallback.Factory.Create<SfSplitButtons.BeforeOpenCloseMenuEventArgs>(this, OnDropDownButtonClose));
                events.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(9, component => DDfilter = (SfSplitButtons.SfDropDownButton)component);
            builder.CloseComponent();

            builder.CloseElement();
        }

        private void BuildFilterPopup(RenderTreeBuilder popup)
        {
            // When canRenderDropdowns is false the popup is empty. The filter controls, and the
            // references captured from them, exist only while it is true, and their chosen values
            // persist only in the bound fields.
            if (!canRenderDropdowns)
            {
                return;
            }

            popup.OpenElement(0, "div");
            popup.AddAttribute(1, "id", "dropDownFilterSites");

            // Page size
            popup.OpenComponent<SfDropDowns.SfDropDownList<string, Filter>>(2);
            popup.AddComponentParameter(3, "EnableVirtualization", false);
            popup.AddComponentParameter(4, "Placeholder", "Page Size");
            popup.AddComponentParameter(5, "DataSource", rowFilterData);
            popup.AddComponentParameter(6, "Value", rowVal);
            popup.AddComponentParameter(7, "ValueChanged", EventCallback.Factory.Create<string>(this, value => rowVal = value));
            popup.AddComponentParameter(8, "ValueExpression", (Expression<Func<string>>)(() => rowVal));
            popup.AddComponentParameter(9, "ChildContent", (RenderFragment)(dropDown =>
            {
                dropDown.OpenComponent<SfDropDowns.DropDownListEvents<string, Filter>>(0);
                dropDown.AddComponentParameter(1, "ValueChange", EventCallback.Factory.Create<SfDropDowns.ChangeEventArgs<string, Filter>>(this, onRowFilterChange));
                dropDown.AddComponentParameter(2, "OnValueSelect", EventCallback.Factory.Create<SfDropDowns.SelectEventArgs<Filter>>(this, rowsSelect));
                dropDown.CloseComponent();
                AddFieldSettings<SfDropDowns.DropDownListFieldSettings>(dropDown, 3, "ID", "Text");
            }));
            popup.AddComponentReferenceCapture(10, component => rowFilterDD = (SfDropDowns.SfDropDownList<string, Filter>)component);
            popup.CloseComponent();

            // Users
            popup.OpenComponent<SfDropDowns.SfDropDownList<int?, MiniUser>>(11);
            popup.AddComponentParameter(12, "EnableVirtualization", false);
            popup.AddComponentParameter(13, "AllowFiltering", false);
            popup.AddComponentParameter(14, "ShowClearButton", true);
            popup.AddComponentParameter(15, "Placeholder", "Users");
            popup.AddComponentParameter(16, "DataSource", UsersL);
            popup.AddComponentParameter(17, "Value", rowUserVal);
            popup.AddComponentParameter(18, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => rowUserVal = value));
            popup.AddComponentParameter(19, "ValueExpression", (Expression<Func<int?>>)(() => rowUserVal));
            popup.AddComponentParameter(20, "ChildContent", (RenderFragment)(dropDown =>
            {
                dropDown.OpenComponent<SfDropDowns.DropDownListEvents<int?, MiniUser>>(0);
                dropDown.AddComponentParameter(1, "ValueChange", EventCallback.Factory.Create<SfDropDowns.ChangeEventArgs<int?, MiniUser>>(this, onRowUsersChange));
                dropDown.AddComponentParameter(2, "OnValueSelect", EventCallback.Factory.Create<SfDropDowns.SelectEventArgs<MiniUser>>(this, rowsSelectT));
                dropDown.CloseComponent();
                AddFieldSettings<SfDropDowns.DropDownListFieldSettings>(dropDown, 3, "ProfileDataID", "Fullname");
            }));
            popup.AddComponentReferenceCapture(21, component => userFilterDD = (SfDropDowns.SfDropDownList<int?, MiniUser>)component);
            popup.CloseComponent();

            // Six multi-selects share one helper, sequences 22 to 27, in this order. Each binds an
            // int?[] of selected IDs and reports through its own change and opened handlers.
            // Example: ticking two regions sets rowRegionVal to an array holding those two
            // RegionID values. Customer types use the ID and Text properties instead of an ID
            // column and Name.
            AddFilterMultiSelect(popup, 22, "Region", _regions, rowRegionVal, value => rowRegionVal = value, () => rowRegionVal,
                onRowFilterRegionChange, regionsSelect, "RegionID", "Name", component => rowFilterRegions = component);

            AddFilterMultiSelect(popup, 23, "Stage", _stages, rowStageVal, value => rowStageVal = value, () => rowStageVal,
                onRowFilterStageChange, filtersSelect, "StageID", "Name", component => rowFilterStages = component);

            AddFilterMultiSelect(popup, 24, "Lead Source", _leadsources, rowLeadSourceVal, value => rowLeadSourceVal = value, () => rowLeadSourceVal,
                onRowFilterLeadSourceChange, leadsourcesSelect, "LeadSourceID", "Name", component => rowFilterLeadSources = component);

            AddFilterMultiSelect(popup, 25, "Lead Status", _leadstatuses, rowLeadStatusVal, value => rowLeadStatusVal = value, () => rowLeadStatusVal,
                onRowFilterLeadStatusChange, leadstatusesSelect, "LeadStatusID", "Name", component => rowFilterLeadStatus = component);

            AddFilterMultiSelect(popup, 26, "Potential Status", _potentialstatuses, rowPotentialStatusVal, value => rowPotentialStatusVal = value, () => rowPotentialStatusVal,
                onRowFilterPotentialStatusChange, potentialstatusesSelect, "PotentialStatusID", "Name", component => rowFilterPotentialStatus = component);

            AddFilterMultiSelect(popup, 27, "Customer Type", _customertypes, rowCustomerTypesVal, value => rowCustomerTypesVal = value, () => rowCustomerTypesVal,
                onRowFilterCustomerTypeChange, customertypesSelect, "ID", "Text", component => rowFilterCustomerType = component);

            // Hierarchy levels
            if (_isEnterprise && _isHierarchy)
            {
                // The hierarchy filter exists only when both _isEnterprise and _isHierarchy are
                // true. Its NoRecordsTemplate covers an empty _hierarchyDefs, and the choice lands
                // in HierarchyVal as a HierarchyDefinitionID.
                popup.OpenComponent<SfDropDowns.SfDropDownList<int?, HierarchyDefinitions>>(28);
                popup.AddComponentParameter(29, "EnableVirtualization", false);
                popup.AddComponentParameter(30, "ShowClearButton", true);
                popup.AddComponentParameter(31, "Placeholder", "Hierarchy");
                popup.AddComponentParameter(32, "DataSource", _hierarchyDefs);
                popup.AddComponentParameter(33, "Value", HierarchyVal);
                popup.AddComponentParameter(34, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => HierarchyVal = value));
                popup.AddComponentParameter(35, "ValueExpression", (Expression<Func<int?>>)(() => HierarchyVal));
                popup.AddComponentParameter(36, "ChildContent", (RenderFragment)(dropDown =>
                {
                    dropDown.OpenComponent<SfDropDowns.DropDownListTemplates<HierarchyDefinitions>>(0);
                    dropDown.AddComponentParameter(1, "NoRecordsTemplate", (RenderFragment)(empty =>
                        empty.AddMarkupContent(0, "<span class='norecord'>No Records Returned</span>")));
                    dropDown.CloseComponent();
                    dropDown.OpenComponent<SfDropDowns.DropDownListEvents<int?, HierarchyDefinitions>>(2);
                    dropDown.AddComponentParameter(3, "ValueChange", EventCallback.Factory.Create<SfDropDowns.ChangeEventArgs<int?, HierarchyDefinitions>>(this, onRowFilterHierarchyChange));
                    dropDown.AddComponentParameter(4, "OnValueSelect", EventCallback.Factory.Create<SfDropDowns.SelectEventArgs<HierarchyDefinitions>>(this, rowsSelectH));
                    dropDown.CloseComponent();
                    AddFieldSettings<SfDropDowns.DropDownListFieldSettings>(dropDown, 5, "HierarchyDefinitionID", "Name");
                }));
                popup.AddComponentReferenceCapture(37, component => hierarchyFilterDD = (SfDropDowns.SfDropDownList<int?, HierarchyDefinitions>)component);
                popup.CloseComponent();
            }

            // Has contracts
            if (permissionsMethods.GetContractViewP())
            {
                // The contracts row appears only with contract-view permission. It holds a
                // checkbox bound to enableHasContract and a Yes/No switch bound to
                // hasContractBool. Neither control has its own change handler, so their values
                // matter only when a handler such as applyFilters reads them.
                popup.OpenElement(38, "div");
                popup.AddAttribute(39, "class", "row");

                popup.OpenElement(40, "div");
                popup.AddAttribute(41, "class", "col-sm-auto");
                popup.OpenComponent<SfCheckBox<bool>>(42);
                popup.AddComponentParameter(43, "Label", "Has Contracts");
                popup.AddComponentParameter(44, "LabelPosition", Syncfusion.Blazor.Buttons.LabelPosition.After);
                popup.AddComponentParameter(45, "Checked", enableHasContract);
                popup.AddComponentParameter(46, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => enableHasContract = value));
                popup.AddComponentParameter(47, "CheckedExpression", (Expression<Func<bool>>)(() => enableHasContract));
                popup.CloseComponent();
                popup.CloseElement();

                popup.OpenElement(48, "div");
                popup.AddAttribute(49, "class", "col-1 mt-1");
                popup.OpenComponent<SfSwitch<bool>>(50);
                popup.AddComponentParameter(51, "OffLabel", "No");
                popup.AddComponentParameter(52, "OnLabel", "Yes");
                popup.AddComponentParameter(53, "ID", "hasContract");
                popup.AddComponentParameter(54, "Checked", hasContractBool);
                popup.AddComponentParameter(55, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => hasContractBool = value));
                popup.AddComponentParameter(56, "CheckedExpression", (Expression<Func<bool>>)(() => hasContractBool));
                // hasContract holds the switch instance, while its state lives in hasContractBool.
                popup.AddComponentReferenceCapture(57, component => hasContract = (SfSwitch<bool>)component);
                popup.CloseComponent();
                popup.AddMarkupContent(58, "<div></div>");
                popup.CloseElement();

                popup.CloseElement();
            }

            // Last updated date range
            popup.OpenComponent<SfDateRangePicker<DateTime?>>(59);
            // StartValue and EndValue are bound separately. StrictMode makes the picker throw away
            // typed text that is not a valid range and return to the previous value. The label
            // always floats above the input, ValueChange calls onChange and RangeSelected calls
            // DatePickerSel.
            popup.AddComponentParameter(60, "Placeholder", "Last Updated Date");
            popup.AddComponentParameter(61, "FloatLabelType", FloatLabelType.Always);
            popup.AddComponentParameter(62, "ShowClearButton", true);
            popup.AddComponentParameter(63, "StrictMode", true);
            popup.AddComponentParameter(64, "StartDate", StartValue);
            popup.AddComponentParameter(65, "StartDateChanged", EventCallback.Factory.Create<DateTime?>(this, value => StartValue = value));
            popup.AddComponentParameter(66, "StartDateExpression", (Expression<Func<DateTime?>>)(() => StartValue));
            popup.AddComponentParameter(67, "EndDate", EndValue);
            popup.AddComponentParameter(68, "EndDateChanged", EventCallback.Factory.Create<DateTime?>(this, value => EndValue = value));
            popup.AddComponentParameter(69, "EndDateExpression", (Expression<Func<DateTime?>>)(() => EndValue));
            popup.AddComponentParameter(70, "ChildContent", (RenderFragment)(picker =>
            {
                picker.OpenComponent<DateRangePickerEvents<DateTime?>>(0);
                picker.AddComponentParameter(1, "ValueChange", EventCallback.Factory.Create<RangePickerEventArgs<DateTime?>>(this, onChange));
                picker.AddComponentParameter(2, "RangeSelected", EventCallback.Factory.Create<RangePickerEventArgs<DateTime?>>(this, DatePickerSel));
                picker.CloseComponent();
            }));
            popup.CloseComponent();

            // Apply, clear & close
            popup.OpenElement(71, "div");
            popup.AddAttribute(72, "class", "row mt-2 ml-1");

            // Apply always renders, Clear renders only while arefiltersOn is true, and Close
            // always renders. Each button only calls its handler: applyFilters, clearFilters or
            // closeFilters.
            popup.OpenComponent<SfButton>(73);
            popup.AddComponentParameter(74, "Content", "Apply");
            popup.AddComponentParameter(75, "CssClass", "e-success");
            popup.AddComponentParameter(76, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, applyFilters));
            popup.CloseComponent();

            if (arefiltersOn)
            {
                popup.OpenComponent<SfButton>(77);
                popup.AddComponentParameter(78, "Content", "Clear");
                popup.AddComponentParameter(79, "CssClass", "e-warning e-outline ml-2");
                popup.AddComponentParameter(80, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, clearFilters));
                popup.CloseComponent();
            }

            popup.OpenComponent<SfButton>(81);
            popup.AddComponentParameter(82, "Content", "Close");
            popup.AddComponentParameter(83, "CssClass", "e-flat ml-2");
            popup.AddComponentParameter(84, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, closeFilters));
            popup.CloseComponent();

            popup.CloseElement();

            popup.CloseElement();
        }

        private void AddFilterMultiSelect<TItem>(RenderTreeBuilder builder, int sequence, string placeholder, IEnumerable<TItem> dataSource,
            int?[] value, Action<int?[]> valueChanged, Expression<Func<int?[]>> valueExpression,
            Action<SfDropDowns.MultiSelectChangeEventArgs<int?[]>> onValueChange, Action<SfDropDowns.PopupEventArgs> onOpened,
            string valueField, string textField, Action<SfDropDowns.SfMultiSelect<int?[], TItem>> captureReference)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<SfDropDowns.SfMultiSelect<int?[], TItem>>(0);
            // CheckBox mode draws a checkbox beside each item so that several items can be ticked.
            // FloatLabelType Never keeps the placeholder inside the input instead of raising it as
            // a label.
            builder.AddComponentParameter(1, "Mode", SfDropDowns.VisualMode.CheckBox);
            builder.AddComponentParameter(2, "ChangeOnBlur", "false");
            builder.AddComponentParameter(3, "Placeholder", placeholder);
            builder.AddComponentParameter(4, "ShowClearButton", true);
            builder.AddComponentParameter(5, "AllowFiltering", false);
            builder.AddComponentParameter(6, "FloatLabelType", FloatLabelType.Never);
            builder.AddComponentParameter(7, "DataSource", dataSource);
            builder.AddComponentParameter(8, "Value", value);
            builder.AddComponentParameter(9, "ValueChanged", EventCallback.Factory.Create<int?[]>(this, valueChanged));
            builder.AddComponentParameter(10, "ValueExpression", valueExpression);
            builder.AddComponentParameter(11, "ChildContent", (RenderFragment)(multiSelect =>
            {
                multiSelect.OpenComponent<SfDropDowns.MultiSelectEvents<int?[], TItem>>(0);
                multiSelect.AddComponentParameter(1, "ValueChange", EventCallback.Factory.Create<SfDropDowns.MultiSelectChangeEventArgs<int?[]>>(this, onValueChange));
                multiSelect.AddComponentParameter(2, "Opened", EventCallback.Factory.Create<SfDropDowns.PopupEventArgs>(this, onOpened));
                multiSelect.CloseComponent();
                AddFieldSettings<SfDropDowns.MultiSelectFieldSettings>(multiSelect, 3, valueField, textField);
            }));
            // The cast in the capture uses the same int?[] and TItem as the component opened
            // above, so the callback receives the exact multi-select instance.
            builder.AddComponentReferenceCapture(12, component => captureReference((SfDropDowns.SfMultiSelect<int?[], TItem>)component));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        #endregion

        #region Grid columns

        /// <summary>
        /// The column order here is the grid's starting order: the hidden ID column, the checkbox
        /// column, the View button, then the data columns. Every data column has a Uid and its own
        /// visibility bool, and the renamed ones pass a key to AddRenamedColumn. Sequences 21 to 69
        /// are one per column, so a column skipped on mobile does not shift the others.
        /// </summary>
        private void BuildGridColumns(RenderTreeBuilder columns, bool isMobile)
        {
            // CustomerID is hidden but marked IsPrimaryKey. The grid needs a primary key for
            // PersistSelection to track checked rows across data changes.
            columns.OpenComponent<GridColumn>(0);
            columns.AddComponentParameter(1, "Field", nameof(MiniCustomerSearch.CustomerID));
            columns.AddComponentParameter(2, "IsPrimaryKey", true);
            columns.AddComponentParameter(3, "AutoFit", true);
            columns.AddComponentParameter(4, "HeaderText", "ID");
            columns.AddComponentParameter(5, "Visible", false);
            columns.AddComponentParameter(6, "Width", "95");
            columns.CloseComponent();

            // The CheckBox column type renders the row selection checkboxes. Resizing is off and
            // both MinWidth and Width are 50, so the column cannot grow or shrink.
            columns.OpenComponent<GridColumn>(7);
            columns.AddComponentParameter(8, "Type", ColumnType.CheckBox);
            columns.AddComponentParameter(9, "TextAlign", TextAlign.Center);
            columns.AddComponentParameter(10, "AutoFit", false);
            columns.AddComponentParameter(11, "AllowResizing", false);
            columns.AddComponentParameter(12, "MinWidth", "50");
            columns.AddComponentParameter(13, "Width", "50");
            columns.CloseComponent();

            columns.OpenComponent<GridColumn>(14);
            columns.AddComponentParameter(15, "Type", ColumnType.String);
            columns.AddComponentParameter(16, "AutoFit", true);
            columns.AddComponentParameter(17, "HeaderText", "Edit Site");
            columns.AddComponentParameter(18, "Width", "100");
            columns.AddComponentParameter(19, "MinWidth", "100");
            // The View button calls Down on mousedown and EditClicked on mouseup, not on click.
            // The row arrives as object and is cast with as, so a context that is not a
            // MiniCustomerSearch reaches EditClicked as null. The button is disabled while isDisQB
            // is true.
            columns.AddComponentParameter(20, "Template", (RenderFragment<object>)(context => cell =>
            {
                cell.OpenComponent<SfButton>(0);
                cell.AddComponentParameter(1, "CssClass", "e-link");
                cell.AddComponentParameter(2, "Disabled", isDisQB);
                cell.AddComponentParameter(3, "onmousedown", EventCallback.Factory.Create<MouseEventArgs>(this, Down));
                cell.AddComponentParameter(4, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(this, () => EditClicked(context as MiniCustomerSearch)));
                cell.AddComponentParameter(5, "ChildContent", (RenderFragment)(label => label.AddContent(0, "View")));
                cell.CloseComponent();
            }));
            columns.CloseComponent();

            // AddColumn is used where this page fixes the header and visibility, and
            // AddRenamedColumn where the rename settings can change them. Widths are pixel
            // strings, for example "400" for the name column.
            AddColumn(columns, 21, nameof(MiniCustomerSearch.CustomerRef), ColumnType.String, "ReferenceColumn", ReferenceColumn, "Reference", "300", autoFit: true);
            AddRenamedColumn(columns, 22, nameof(MiniCustomerSearch.CustomerNameFull), ColumnType.String, "NameColumn", NameColumn, "Name", "CustomerName", "400", autoFit: true);
            AddColumn(columns, 23, nameof(MiniCustomerSearch.FullAddress), ColumnType.String, "AddressColumn", AddressColumn, "Address", "400");
            AddRenamedColumn(columns, 24, nameof(MiniCustomerSearch.BillingCity), ColumnType.String, "CityColumn", CityColumn, "City", "BillingCity", "95");
            AddRenamedColumn(columns, 25, nameof(MiniCustomerSearch.BillingState), ColumnType.String, "StateColumn", StateColumn, "{County}", "BillingState", "95");
            AddRenamedColumn(columns, 26, nameof(MiniCustomerSearch.BillingZipCode), ColumnType.String, "PostcodeColumn", PostcodeColumn, "{PostCode}", "BillingZipCode", "95", autoFit: true);
            AddRenamedColumn(columns, 27, nameof(MiniCustomerSearch.ParentSite), ColumnType.String, "DefaultParentColumn", DefaultParentColumn, "Parent Site", "ParentSite", "150", autoFit: true);

            // Phone and email pass no Field, so the grid binds no data field to these columns. The
            // cells come only from LinkTemplate, which turns the phone value into a tel: link and
            // the email value into a mailto: link.
            AddRenamedColumn(columns, 28, null, ColumnType.String, "PhoneColumn", PhoneColumn, "Phone", "Phone", "95",
                template: LinkTemplate("tel:", customer => customer.Phone));
            AddRenamedColumn(columns, 29, null, ColumnType.String, "EmailColumn", EmailColumn, "Email", "BillingEmail", "150",
                template: LinkTemplate("mailto:", customer => customer.BillingEmail));

            AddColumn(columns, 30, nameof(MiniCustomerSearch.Probability), ColumnType.String, "ProbabilityColumn", ProbabilityColumn, "Probability", "100", autoFit: true);
            AddColumn(columns, 31, nameof(MiniCustomerSearch.UserName), ColumnType.String, "UserColumn", UserColumn, "UserName", "400");
            AddColumn(columns, 32, nameof(MiniCustomerSearch.ExpectedRevenue), ColumnType.String, "ExpectedRevenueColumn", ExpectedRevenueColumn, "Expected Revenue", "100", autoFit: true);

            AddRenamedColumn(columns, 33, nameof(MiniCustomerSearch.ClosingDate), ColumnType.DateTime, "ClosingDateColumn", ClosingDateColumn, "Closing Date", "ClosingDate", "95", autoFit: true);
            AddRenamedColumn(columns, 34, nameof(MiniCustomerSearch.DateAdded), ColumnType.DateTime, "CreatedDateColumn", CreatedDateColumn, "Date Created", "DateAdded", "95", autoFit: true);
            AddRenamedColumn(columns, 35, nameof(MiniCustomerSearch.LastUpdated), ColumnType.DateTime, "ModifiedDateColumn", ModifiedDateColumn, "Last Updated", "LastUpdated", "95", autoFit: true);
            AddRenamedColumn(columns, 36, nameof(MiniCustomerSearch.SalesPerson), ColumnType.String, "SalesPersonColumn", SalesPersonColumn, "Sales Person", "SalesPerson", "95");
            AddRenamedColumn(columns, 37, nameof(MiniCustomerSearch.OnHold), ColumnType.String, "OnHoldColumn", OnHoldColumn, "On Hold", "OnHold", "95", autoFit: true);
            AddRenamedColumn(columns, 38, nameof(MiniCustomerSearch.OnHoldStatus), ColumnType.String, "OnHoldStatusColumn", OnHoldStatusColumn, "On Hold Status", "OnHoldStatus", "95", autoFit: true);
            AddRenamedColumn(columns, 39, nameof(MiniCustomerSearch.Region), ColumnType.String, "RegionColumn", RegionColumn, "Region", "Region", "150", autoFit: true);
            // N2 formats a number with two decimals and group separators in the current culture;
            // under en-US, 1234.5 displays as 1,234.50.
            AddRenamedColumn(columns, 40, nameof(MiniCustomerSearch.CreditLimit), ColumnType.Number, "CreditLimitColumn", CreditLimitColumn, "Credit Limit", "CreditLimit", "95", autoFit: true, format: "N2");
            AddRenamedColumn(columns, 41, nameof(MiniCustomerSearch.ExpectedContractRev), ColumnType.Number, "ExpectedContractRevColumn", ExpectedContractRevColumn, "Expected Contract Rev", "ExpectedContractRev", "95", autoFit: true, format: "N2");
            AddRenamedColumn(columns, 42, nameof(MiniCustomerSearch.ContractPeriod), ColumnType.String, "ContractPeriodColumn", ContractPeriodColumn, "Contract Period", "ContractPeriod", "95", autoFit: true);
            AddRenamedColumn(columns, 43, nameof(MiniCustomerSearch.CurrentBalance), ColumnType.Number, "CurrentBalanceColumn", CurrentBalanceColumn, "Current Balance", "CurrentBalance", "95", autoFit: true, format: "N2");

            AddRenamedColumn(columns, 44, nameof(MiniCustomerSearch.Spare1), ColumnType.String, "Spare1Column", Spare1Column, "Spare 1", "Spare1", "95");
            AddRenamedColumn(columns, 45, nameof(MiniCustomerSearch.Spare2), ColumnType.String, "Spare2Column", Spare2Column, "Spare 2", "Spare2", "95");
            AddRenamedColumn(columns, 46, nameof(MiniCustomerSearch.Spare3), ColumnType.String, "Spare3Column", Spare3Column, "Spare 3", "Spare3", "95");
            AddRenamedColumn(columns, 47, nameof(MiniCustomerSearch.Spare4), ColumnType.String, "Spare4Column", Spare4Column, "Spare 4", "Spare4", "95");
            AddRenamedColumn(columns, 48, nameof(MiniCustomerSearch.Spare5), ColumnType.String, "Spare5Column", Spare5Column, "Spare 5", "Spare5", "95");
            AddRenamedColumn(columns, 49, nameof(MiniCustomerSearch.Spare6), ColumnType.String, "Spare6Column", Spare6Column, "Spare 6", "Spare6", "95");
            AddRenamedColumn(columns, 50, nameof(MiniCustomerSearch.LastupdatedBy), ColumnType.String, "LastupdatedByColumn", LastupdatedByColumn, "Last Updated By", "LastupdatedBy", "95");
            AddRenamedColumn(columns, 51, nameof(MiniCustomerSearch.CreatedBy), ColumnType.String, "CreatedByColumn", CreatedByColumn, "Created By", "CreatedBy", "95");

            AddRenamedColumn(columns, 52, nameof(MiniCustomerSearch.SpareDate1), ColumnType.Date, "SpareDate1Column", SpareDate1Column, "Spare Date1", "SpareDate1", "95");
            AddRenamedColumn(columns, 53, nameof(MiniCustomerSearch.SpareDate2), ColumnType.Date, "SpareDate2Column", SpareDate2Column, "Spare Date2", "SpareDate2", "95");
            AddRenamedColumn(columns, 54, nameof(MiniCustomerSearch.SpareDatetime1), ColumnType.Date, "SpareDateTime1Column", SpareDateTime1Column, "Spare Datetime1", "SpareDatetime1", "95");
            AddRenamedColumn(columns, 55, nameof(MiniCustomerSearch.SpareDatetime2), ColumnType.Date, "SpareDateTime2Column", SpareDateTime2Column, "Spare Datetime2", "SpareDatetime2", "95");
            AddRenamedColumn(columns, 56, nameof(MiniCustomerSearch.SpareTime1), ColumnType.DateTime, "SpareTime1Column", SpareTime1Column, "Spare Time1", "SpareTime1", "95");
            AddRenamedColumn(columns, 57, nameof(MiniCustomerSearch.SpareTime2), ColumnType.DateTime, "SpareTime2Column", SpareTime2Column, "Spare Time2", "SpareTime2", "95");

            AddRenamedColumn(columns, 58, nameof(MiniCustomerSearch.SpareNum1), ColumnType.Number, "SpareNum1Column", SpareNum1Column, "Spare Num1", "SpareNum1", "95");
            AddRenamedColumn(columns, 59, nameof(MiniCustomerSearch.SpareNum2), ColumnType.Number, "SpareNum2Column", SpareNum2Column, "Spare Num2", "SpareNum2", "95");
            AddRenamedColumn(columns, 60, nameof(MiniCustomerSearch.SpareNum3), ColumnType.Number, "SpareNum3Column", SpareNum3Column, "Spare Num3", "SpareNum3", "95");
            AddRenamedColumn(columns, 61, nameof(MiniCustomerSearch.SpareNum4), ColumnType.Number, "SpareNum4Column", SpareNum4Column, "Spare Num4", "SpareNum4", "95");

            AddRenamedColumn(columns, 62, nameof(MiniCustomerSearch.SpareBool1), ColumnType.Boolean, "SpareBool1Column", SpareBool1Column, "Spare Bool1", "SpareBool1", "95");
            AddRenamedColumn(columns, 63, nameof(MiniCustomerSearch.SpareBool2), ColumnType.Boolean, "SpareBool2Column", SpareBool2Column, "Spare Bool2", "SpareBool2", "95");
            AddRenamedColumn(columns, 64, nameof(MiniCustomerSearch.SpareBool3), ColumnType.Boolean, "SpareBool3Column", SpareBool3Column, "Spare Bool3", "SpareBool3", "95");
            AddRenamedColumn(columns, 65, nameof(MiniCustomerSearch.SpareBool4), ColumnType.Boolean, "SpareBool4Column", SpareBool4Column, "Spare Bool4", "SpareBool4", "95");

            // The four spare dropdown columns are added only when isMobile is false. Each binds
            // the grid field to SpareDropDownN for sorting and filtering, but its template
            // displays SpareDropDownNv, and a null value displays as empty text.
            if (!isMobile)
            {
                AddRenamedColumn(columns, 66, nameof(MiniCustomerSearch.SpareDropDown1), ColumnType.String, "SpareSelection1Column", SpareSelection1Column, "Spare DropDown1", "SpareDropDown1", "95",
                    template: TextTemplate(customer => customer.SpareDropDown1v));
                AddRenamedColumn(columns, 67, nameof(MiniCustomerSearch.SpareDropDown2), ColumnType.String, "SpareSelection2Column", SpareSelection2Column, "Spare DropDown2", "SpareDropDown2", "95",
                    template: TextTemplate(customer => customer.SpareDropDown2v));
                AddRenamedColumn(columns, 68, nameof(MiniCustomerSearch.SpareDropDown3), ColumnType.String, "SpareSelection3Column", SpareSelection3Column, "Spare DropDown3", "SpareDropDown3", "95",
                    template: TextTemplate(customer => customer.SpareDropDown3v));
                AddRenamedColumn(columns, 69, nameof(MiniCustomerSearch.SpareDropDown4), ColumnType.String, "SpareSelection4Column", SpareSelection4Column, "Spare DropDown4", "SpareDropDown4", "95",
                    template: TextTemplate(customer => customer.SpareDropDown4v));
            }
        }

        /// <summary>
        /// Optional settings are added only when given, so an omitted autoFit, format or template
        /// leaves the grid's defaults. Each keeps its fixed sequence number whether it is added or
        /// not. Field is also optional, which is how the link columns come out unbound. Visible is
        /// always passed from the caller's value.
        /// </summary>
        private static void AddColumn(RenderTreeBuilder builder, int sequence, string field, ColumnType type, string uid, bool visible,
            string headerText, string width, bool autoFit = false, string format = null, RenderFragment<object> template = null)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<GridColumn>(0);
            if (field != null)
            {
                builder.AddComponentParameter(1, "Field", field);
            }
            builder.AddComponentParameter(2, "Type", type);
            if (autoFit)
            {
                builder.AddComponentParameter(3, "AutoFit", true);
            }
            if (format != null)
            {
                builder.AddComponentParameter(4, "Format", format);
            }
            // Uid names the column independently of its header text, so renamed headers still map
            // to the same column.
            builder.AddComponentParameter(5, "Uid", uid);
            builder.AddComponentParameter(6, "Visible", visible);
            builder.AddComponentParameter(7, "HeaderText", headerText);
            builder.AddComponentParameter(8, "Width", width);
            if (template != null)
            {
                builder.AddComponentParameter(9, "Template", template);
            }
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// A column whose visibility and header follow the company's renamed fields and regional vocabulary
        /// </summary>
        private void AddRenamedColumn(RenderTreeBuilder builder, int sequence, string field, ColumnType type, string uid, bool columnVisible,
            string defaultHeader, string renameKey, string width, bool autoFit = false, string format = null, RenderFragment<object> template = null)
        {
            // GetRenamedFieldVis receives the page's column bool and renameKey. GetRenamedField
            // receives the default header together with regionalVocab, renameFields and the same
            // key. Both run on every render, so a rename update followed by a re-render refreshes
            // the headers and visibility.
            AddColumn(builder, sequence, field, type, uid,
                GetRenamedFieldVis(columnVisible, null, renameFields, renameKey),
                GetRenamedField(defaultHeader, null, regionalVocab, renameFields, renameKey),
                width, autoFit, format, template);
        }

        /// <summary>
        /// Returns a cell template that reads one value from the row and wraps it in a link whose
        /// href is the scheme followed by that value. For example, "tel:" with the value 5551234
        /// gives tel:5551234. A null value concatenates as an empty string, which gives an href of
        /// just the scheme and empty link text.
        /// </summary>
        private static RenderFragment<object> LinkTemplate(string scheme, Func<MiniCustomerSearch, object> selector)
        {
            return context => cell =>
            {
                MiniCustomerSearch customer = context as MiniCustomerSearch;
                object value = selector(customer);
                cell.OpenElement(0, "div");
                cell.OpenElement(1, "a");
                cell.AddAttribute(2, "style", "color: #37b8eb;");
                cell.AddAttribute(3, "href", scheme + value);
                cell.AddContent(4, value);
                cell.CloseElement();
                cell.CloseElement();
            };
        }

        /// <summary>
        /// A null value becomes empty text; any other value renders through its string form.
        /// </summary>
        private static RenderFragment<object> TextTemplate(Func<MiniCustomerSearch, object> selector)
        {
            return context => cell =>
            {
                MiniCustomerSearch customer = context as MiniCustomerSearch;
                cell.OpenElement(0, "div");
                cell.AddContent(1, selector(customer) ?? "");
                cell.CloseElement();
            };
        }

        #endregion

        #region List view

        /// <summary>
        /// Narrow-screen replacement for the grid: an SfListBox over the same GridData, with each
        /// row drawn by BuildListItem. Text and Value both map to CustomerID, and the item template
        /// takes care of the display. SortOrder None keeps GridData's order. The Created and
        /// OnItemRender callbacks ignore their event arguments and simply call listBoxCreated and
        /// listBoxRender.
        /// </summary>
        private void BuildListView(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);

            builder.OpenComponent<SfDropDowns.SfListBox<string[], MiniCustomerSearch>>(0);
            builder.AddComponentParameter(1, "AllowDragAndDrop", false);
            builder.AddComponentParameter(2, "DataSource", GridData);
            builder.AddComponentParameter(3, "AllowFiltering", false);
            builder.AddComponentParameter(4, "CssClass", "e-list-template");
            builder.AddComponentParameter(5, "SortOrder", SfDropDowns.SortOrder.None);
            builder.AddComponentParameter(6, "Height", "100%");
            builder.AddComponentParameter(7, "ChildContent", (RenderFragment)(list =>
            {
                list.OpenComponent<SfDropDowns.ListBoxEvents<string[], MiniCustomerSearch>>(0);
                list.AddComponentParameter(1, "Created", EventCallback.Factory.Create<object>(this, () => { listBoxCreated(); }));
                list.AddComponentParameter(2, "OnItemRender", EventCallback.Factory.Create<SfDropDowns.BeforeItemRenderEventArgs<MiniCustomerSearch>>(this, () => { listBoxRender(); }));
                list.CloseComponent();

                list.OpenComponent<SfDropDowns.ListBoxFieldSettings>(3);
                list.AddComponentParameter(4, "Text", "CustomerID");
                list.AddComponentParameter(5, "Value", "CustomerID");
                list.CloseComponent();

                list.OpenComponent<SfDropDowns.ListBoxTemplates<MiniCustomerSearch>>(6);
                // isListView is true here, so the message does not wait for hasRendered the way
                // the grid's does.
                list.AddComponentParameter(7, "NoRecordsTemplate", (RenderFragment)(empty => BuildNoRecordsMessage(empty, true)));
                list.AddComponentParameter(8, "ItemTemplate", (RenderFragment<MiniCustomerSearch>)(quotedata => item => BuildListItem(item, quotedata)));
                list.CloseComponent();
            }));
            // gridList is assigned after the list box renders and again whenever the list box is
            // rebuilt.
            builder.AddComponentReferenceCapture(8, component => gridList = (SfDropDowns.SfListBox<string[], MiniCustomerSearch>)component);
            builder.CloseComponent();

            builder.CloseRegion();
        }

        /// <summary>
        /// Each item is one block that responds to a mouse press: mousedown calls DownL and mouseup
        /// calls EditClicked with this row. This is the same press-and-release pair the grid's View
        /// button uses with Down.
        /// </summary>
        private void BuildListItem(RenderTreeBuilder item, MiniCustomerSearch quotedata)
        {
            item.OpenElement(0, "div");
            item.AddAttribute(1, "class", "e-list-wrapper e-list-multi-line");
            item.AddAttribute(2, "onmousedown", EventCallback.Factory.Create<MouseEventArgs>(this, DownL));
            item.AddAttribute(3, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(this, () => { EditClicked(quotedata); }));

            item.OpenElement(4, "div");
            item.AddAttribute(5, "class", "row");
            item.OpenElement(6, "div");
            item.AddAttribute(7, "class", "col");

            item.OpenElement(8, "span");
            item.AddAttribute(9, "class", "e-list-item-header");
            // When CustomerNameFull is null, a fixed "No customer selected" header takes the
            // name's place, so each item still shows a heading.
            if (quotedata.CustomerNameFull != null)
            {
                item.OpenElement(10, "h5");
                item.AddAttribute(11, "style", "color: #37b8eb");
                item.AddContent(12, quotedata.CustomerNameFull.ToString());
                item.CloseElement();
            }
            else
            {
                item.AddMarkupContent(13, "<h5 style=\"color: #37b8eb\">No customer selected</h5>");
            }
            item.CloseElement();

            item.AddMarkupContent(14, "<br>");

            // The phone and email links are written only when their values are not null. The br
            // elements around them are always written, so every item has the same line breaks.
            if (quotedata.Phone != null)
            {
                item.OpenElement(15, "span");
                item.OpenElement(16, "a");
                item.AddAttribute(17, "style", "color: white;");
                item.AddAttribute(18, "href", "tel:" + quotedata.Phone);
                item.AddContent(19, quotedata.Phone);
                item.CloseElement();
                item.CloseElement();
            }

            item.AddMarkupContent(20, "<br>");

            if (quotedata.BillingEmail != null)
            {
                item.OpenElement(21, "span");
                item.OpenElement(22, "a");
                item.AddAttribute(23, "style", "color: white;");
                item.AddAttribute(24, "href", "mailto:" + quotedata.BillingEmail);
                item.AddContent(25, quotedata.BillingEmail);
                item.CloseElement();
                item.CloseElement();
            }

            item.CloseElement();
            item.CloseElement();
            item.CloseElement();
        }

        #endregion

        #region Styles

        /// <summary>
        /// Global CSS inserted as markup on every render. A style element in the page applies to
        /// the whole document, so these rules, including hidden vertical overflow on body, affect
        /// everything else on the page while this component is displayed. The 767px and 768px
        /// breakpoints match the windowWidth test in BuildRenderTree. With a 1000px-tall parent,
        /// .screenwidth is 780px tall on wide screens and 810px on narrow ones.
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

        #menuFSites > .e-dropdown-btn.e-btn {
            background: transparent;
        }

        body {
            overflow-y: hidden;
        }

        .col-md {
            padding-left: 2px;
            padding-left: 17px;
        }

          .SearchOperationsDDDCsm {
             /*color:black !important;*/
            /*margin-left: -10px;*/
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
            background-color:#FAFFAFA;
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

        .BatchOperationsDDDC {
            /*margin-left: -65px;*/
        }

        .SearchOperationsDDDC {
            /*margin-left: -10px;*/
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

        .e-Circle_Help::before {
            content: '\e73d';
        }

        .e-Excel_Export:before {
            font-size: 20px;
             
        }


        .e-printer-01:before {
            font-size: 20px;
             
        }


    .e-fontover {
        font-family: 'Font Awesome 6 Pro' !important;
    }


        .e-Column_chooser fas fa-columns:before {
            font-size: 20px;
             
        }

    .e-clear-icon {
        color: #37B8EB !important;
    }

    .e-input-group-icon {
        color: #37B8EB !important;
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

        #dropDownFilterSites {
            margin: 10px;
            min-width: 300px;
        }
    </style>";

        #endregion
    }
}
