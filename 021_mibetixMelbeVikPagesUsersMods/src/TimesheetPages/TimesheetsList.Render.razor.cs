/*
 * Builds the timesheet review page as a render tree. An optional subscription dialog, an alert
 * dialog, a toast and a spinner overlay always come first. After them comes either a loader or the
 * editable grid, framed by a toolbar row above and a pager row below. Fields of this partial class
 * decide which branches render, among them GridData, CanRender, CCg, noPages, menuState and the
 * permission checks, so the rest of the class reshapes the page by changing those fields and
 * re-rendering. User actions leave through event callbacks bound to handler methods, and component
 * instances come back through reference captures into fields those handlers use.
 */
using System.Text.Json;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Calendars;
using Query = Syncfusion.Blazor.Data.Query;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.Buttons;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.Administration.AdminPages;
using Syncfusion.Blazor.Inputs;
using mibetix.UIComponents.Components.GenericControls.Dialogs;

namespace mibetix.MelbeVik.Pages.UsersMods.TimesheetPages
{
    public partial class TimesheetsList : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// The page shows a loader until GridData is set, then the toolbar, two pagers and the
        /// batch-edit grid. Every sequence number below must stay unique and unchanged. The
        /// renderer matches frames by these numbers, so renumbering makes it rebuild components and
        /// lose their state and captured references.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // The subscription dialog exists only while canshowSub is true. wrapSub is therefore
            // only valid while this branch renders.
            if (canshowSub)
            {
                // WrapperSubscriptionDialog opens with sequence 0, the first frame of the tree.
                // The branch is conditional, so a render that flips canshowSub inserts or removes
                // this component. When it is removed the renderer disposes that instance, and a
                // later true value builds a fresh one with fresh internal state rather than
                // reusing the old one.
                __builder.OpenComponent<WrapperSubscriptionDialog>(0);
                // The dialog gets wrapClose as a plain Action<bool> under the parameter name
                // dialogClosed. It reports its bool outcome through this callback when it closes.
                // Whatever wrapClose then does, for example turning canshowSub back off, happens
                // in another part of the class.
                __builder.AddComponentParameter(1, "dialogClosed", new Action<bool>(wrapClose));
                // The capture callback runs when the renderer attaches the dialog instance, and it
                // hands that instance to wrapSub so other methods can call into the live dialog.
                // Blazor never clears a captured field on removal. After canshowSub turns false,
                // wrapSub still points at the disposed instance until the branch renders again and
                // overwrites it.
                __builder.AddComponentReferenceCapture(2, __value =>
                {
                    {
                        wrapSub = (WrapperSubscriptionDialog)__value;
                    }
                });
                __builder.CloseComponent();
            }
            // AlertDialog renders on every pass whatever the data state. AlertDialogs therefore
            // holds a live instance from the first render on, including while GridData is still
            // null and only the loader shows. Its sequence numbers follow directly after the
            // conditional subscription dialog, so that dialog's presence or absence never shifts
            // this one.
            __builder.OpenComponent<AlertDialog>(3);
            // diagClosedAlert is wrapped in Action<bool> and runs when the alert is dismissed,
            // receiving the dialog's bool outcome. The callback is created against this component
            // as receiver, so after it returns this page re-renders without an explicit
            // StateHasChanged.
            __builder.AddComponentParameter(4, "dialogClosed", new global::System.Action<bool>(diagClosedAlert));
            __builder.AddComponentReferenceCapture(5, __value =>
            {
                {
                    AlertDialogs = (AlertDialog)__value;
                }
            });
            __builder.CloseComponent();
            // The blank markup between components is kept as its own frame with its own sequence
            // number. Removing it means renumbering what follows.
            __builder.AddMarkupContent(6, "\n\n\n\n");
            // The toast renders unconditionally and its instance lands in ToastObjE, so any
            // handler can show it once ToastContentE holds the message. Title stays Info whatever
            // the message is. Because Content is read at render time, a message set and shown in
            // the same handler without a render in between may show the previous text.
            __builder.OpenComponent<SfToast>(7);
            __builder.AddComponentParameter(8, "Title", "Info");
            // ToastTopE is a class defined in the style block at the end of this method, where it
            // gives the toast an orangered background with !important. A second class, ToastTop,
            // with a forestgreen background sits in the same block, but this toast is always given
            // ToastTopE.
            __builder.AddComponentParameter(9, "CssClass", "ToastTopE");
            // 1500 is in milliseconds, so the toast closes itself after 1.5 seconds unless the
            // close button is used first.
            __builder.AddComponentParameter(10, "Timeout", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(1500));
            // ShowCloseButton lets the user dismiss the toast before Timeout elapses, and
            // ShowProgressBar draws a bar that counts down the remaining time. Each value passes
            // through TypeCheck<bool>, which returns its argument unchanged and only makes the
            // expected parameter type explicit.
            __builder.AddComponentParameter(11, "ShowCloseButton", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            __builder.AddComponentParameter(12, "ShowProgressBar", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            __builder.AddComponentParameter(13, "Icon", "e-meeting");
            // The toast takes its text from ToastContentE at render time. That field must be set
            // before the toast is shown for the message to appear.
            __builder.AddComponentParameter(14, "Content", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ToastContentE));
            // The toast's ChildContent carries settings components, not visible content.
            // ToastAnimationSettings and ToastPosition register with the enclosing SfToast when
            // they render inside it. Moving them outside the toast would leave it on its default
            // animation and position.
            __builder.AddAttribute(15, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
            {
                // The animation settings nest two levels deep. ToastAnimationSettings wraps a show
                // effect, FadeIn, and a hide effect, FadeOut, and each of those is a component
                // with its own sequence number, opened and closed inside its own nested builder.
                __builder2.OpenComponent<ToastAnimationSettings>(16);
                __builder2.AddAttribute(17, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                {
                    __builder3.OpenComponent<ToastShowAnimationSettings>(18);
                    __builder3.AddComponentParameter(19, "Effect", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Notifications.ToastEffect>(global::Syncfusion.Blazor.Notifications.ToastEffect.FadeIn));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(20, "\n        ");
                    __builder3.OpenComponent<ToastHideAnimationSettings>(21);
                    __builder3.AddComponentParameter(22, "Effect", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Syncfusion.Blazor.Notifications.ToastEffect>(global::Syncfusion.Blazor.Notifications.ToastEffect.FadeOut));
                    __builder3.CloseComponent();
                }));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(23, "\n    ");
                // ToastPosition sets only X, to Right. The vertical placement is left to the
                // toast's default, so the message appears at the right edge of the viewport at
                // whatever height the component uses when Y is unset.
                __builder2.OpenComponent<ToastPosition>(24);
                __builder2.AddComponentParameter(25, "X", "Right");
                __builder2.CloseComponent();
            }));
            __builder.AddComponentReferenceCapture(26, __value =>
            {
                {
                    ToastObjE = (SfToast)__value;
                }
            });
            __builder.CloseComponent();
            __builder.AddMarkupContent(27, "\n\n\n");
            // The outer div groups the containerT anchor and the spinner so they render as one
            // block ahead of everything else on the page. It closes right after the spinner, so
            // neither the title nor the grid sits inside this wrapper.
            __builder.OpenElement(28, "div");
            // containerT is an empty anchor element placed ahead of the spinner overlay.
            __builder.AddMarkupContent(29, "<div id=\"containerT\"></div>\n    ");
            // SfSpinner swaps its default graphic for the CubeLoader component through
            // SpinnerTemplates and its Template fragment. It is given the e-spin-overlay class.
            // The e-customClass rules in the style block do not apply to this spinner, because
            // that class is never passed to it.
            __builder.OpenComponent<SfSpinner>(30);
            // "80" is the spinner size, passed as a string because the component takes a string
            // size.
            __builder.AddComponentParameter(31, "Size", "80");
            __builder.AddComponentParameter(32, "CssClass", "e-spin-overlay");
            __builder.AddAttribute(33, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
            {
                __builder2.OpenComponent<SpinnerTemplates>(34);
                __builder2.AddAttribute(35, "Template", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                {
                    __builder3.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.CubeLoader>(36);
                    __builder3.CloseComponent();
                }));
                __builder2.CloseComponent();
            }));
            // SpinnerObj receives the spinner instance. No visibility parameter is bound here, so
            // showing and hiding the overlay happens only through calls made on that reference by
            // other members of the class. The capture runs on every render pass and overwrites the
            // field with the same instance.
            __builder.AddComponentReferenceCapture(37, __value =>
            {
                {
                    SpinnerObj = (SfSpinner)__value;
                }
            });
            __builder.CloseComponent();
            __builder.CloseElement();
            // The title appears only after data arrives. On Android and iOS it is drawn in white
            // instead of dark text, presumably for a darker background on those platforms.
            if (GridData != null)
            {
                // OperatingSystem.IsAndroid and IsIOS report the platform the .NET code runs on,
                // not the device type a browser reports. Code running in a browser gets false from
                // both and takes the first branch, so the dark heading appears there even on a
                // phone.
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                {
                    __builder.AddMarkupContent(38, "<h2 style=\"color: #212529;font-weight: 400;\">Timesheets Review</h2>");
                }
                else
                {
                    __builder.AddMarkupContent(39, "<h2 style=\"color: #ffffff;font-weight: 400;\">Timesheets Review</h2>");
                }
            }
            // While GridData is null only the loader shows, so none of the grid, toolbar or pager
            // references below are captured yet.
            if (GridData == null)
            {
                // The same CubeLoader that serves as the spinner's template stands alone here as
                // the whole page body until GridData is assigned. Once GridData is non-null this
                // frame is dropped and the wrapper divs below take its place.
                __builder.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.CubeLoader>(40);
                __builder.CloseComponent();
            }
            else
            {
                // Four nested wrappers open here. They are a full-viewport-height div, the
                // control-section screenwidth box, content-wrapper and an inner full-height div.
                // They stay open through the toolbar row, the grid block and the bottom pager, and
                // the last four CloseElement calls of this branch close them, innermost first.
                __builder.OpenElement(41, "div");
                __builder.AddAttribute(42, "style", "height:100vh;width:100%;");
                __builder.OpenElement(43, "div");
                // screenwidth takes its height from the style block. At widths of 768px and up it
                // is 100% minus 200px with a 98vw width, and at 767px and below it is 100% minus
                // 190px. On a 1000px-tall desktop viewport that gives an 800px-high area for the
                // page content.
                __builder.AddAttribute(44, "class", "control-section screenwidth");
                __builder.OpenElement(45, "div");
                __builder.AddAttribute(46, "style", "height:100%;");
                __builder.AddAttribute(47, "class", "content-wrapper");
                __builder.OpenElement(48, "div");
                __builder.AddAttribute(49, "style", "height:100%;");
                // The delete dialog receives selectedConts as a cascading value. It therefore sees
                // the current selection without a parameter, and is present only while
                // CanRenderDelete is true.
                if (CanRenderDelete)
                {
                    #pragma warning disable 0618
                    __Blazor.mibetix.MelbeVik.Pages.UsersMods.TimesheetPages.TimesheetsList.TypeInference.CreateCascadingValue_0(__builder, 50, 51, selectedConts, 52, "selectedConts", 53, (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                        __builder2.OpenComponent<TimesheetsDelete>(54);
                        // deleteDialogClosed runs when the delete dialog closes and gets its bool
                        // result. The callback targets this component, so the page re-renders
                        // after the handler returns, which is when a change to CanRenderDelete
                        // made there takes effect.
                        __builder2.AddComponentParameter(55, "dialogClosed", new Action<bool>(deleteDialogClosed));
                        __builder2.AddComponentReferenceCapture(56, __value => {
                            {
                                // DeleteDialog is set when the dialog instance is attached.
                                // Turning CanRenderDelete off and on again creates a new
                                // TimesheetsDelete, and the next capture replaces the field with
                                // that new instance. The old instance, already disposed, is what
                                // the field holds in between.
                                DeleteDialog = (TimesheetsDelete)__value;
                            }
                        });
                        __builder2.CloseComponent();
                    }
                    ));
                    #pragma warning restore 0618
                }
                // This row holds the toolbar strip above the grid. A fixed-minimum column on the
                // left carries Save and Quick View, and a right-aligned column carries the top
                // pager. The style string is picked by platform and then has a space appended.
                __builder.OpenElement(57, "div");
                // Mobile platforms drop the 20px bottom margin under the toolbar row. The trailing
                // space is part of the style string as written.
                __builder.AddAttribute(58, "style", (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS() ? "margin-bottom: 0px;width: 98vw;margin-left: -9px;" : "margin-bottom: 20px;width: 98vw;margin-left: -9px;") + " ");
                __builder.AddAttribute(59, "class", "row");
                // col-1 alone would be a narrow column. The inline min-width of 400px widens it so
                // that Save and the 150px Quick View dropdown fit beside each other. When both
                // controls are absent, this column still reserves 400px of empty space.
                __builder.OpenElement(60, "div");
                __builder.AddAttribute(61, "class", "col-1");
                __builder.AddAttribute(62, "style", "min-width:400px");
                // Save shows only with timesheet edit permission. Its Disabled state follows
                // saveDisabled, so the button stays inert until that flag is cleared.
                if (permissionsMethods.GetTimehseetEditP())
                {

                    __builder.OpenComponent<SfButton>(63);
                    __builder.AddComponentParameter(64, "ID", "SaveOperationsBBB");
                    __builder.AddComponentParameter(65, "Disabled", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(saveDisabled));
                    // onSaveClick is wrapped as Func<Task>, so the event callback awaits it.
                    // ComponentBase re-renders once when the synchronous part returns and again
                    // after the task completes. Progress flags such as saveDisabled set before the
                    // first await therefore show while the save is still running.
                    __builder.AddComponentParameter(66, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new global::System.Func<Task>(onSaveClick)));
                    __builder.AddComponentParameter(67, "CssClass", "e-success e-large mr-2");
                    __builder.AddComponentParameter(68, "Content", "Save");
                    __builder.AddComponentReferenceCapture(69, __value =>
                    {
                        {
                            // SaveOperationsB is assigned only when GetTimehseetEditP returns
                            // true. For users without edit permission the field keeps whatever it
                            // held before, which is null on a fresh component, so other code that
                            // reaches for the button must allow for that.
                            SaveOperationsB = (SfButton)__value;
                        }
                    });
                    __builder.CloseComponent();
                }
                // Quick View and the search box both depend on CCg being non-zero. With CCg at 0
                // the empty-grid prompt further down is shown instead.
                if (CCg != 0)
                {

                    // The Quick View list takes a string value and Filter items. With
                    // EnableVirtualization false, every entry of quickViewData is created in the
                    // popup at once. That suits a short fixed list but scales with its length.
                    __builder.OpenComponent<SfDropDownList<string, Filter>>(70);
                    __builder.AddComponentParameter(71, "EnableVirtualization", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                    // The element ID differs by platform so the page style can colour the text
                    // white on mobile (#QuickView) and dark elsewhere (#QuickView2).
                    __builder.AddComponentParameter(72, "ID", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(OperatingSystem.IsAndroid() || OperatingSystem.IsIOS() ? "QuickView" : "QuickView2"));
                    // The width is fixed at 150px, so long Filter labels are cut off inside the
                    // box rather than widening the column.
                    __builder.AddComponentParameter(73, "Width", "150px");
                    __builder.AddComponentParameter(74, "Placeholder", "Quick View");
                    __builder.AddComponentParameter(75, "DataSource", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Collections.Generic.IEnumerable<TimesheetsList.Filter>>(quickViewData));
                    // While QuickViewVal is null the box shows its Quick View placeholder. That
                    // null state is also what keeps the grid's empty-record template blank, so the
                    // first assignment of QuickViewVal affects two places.
                    __builder.AddComponentParameter(76, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(QuickViewVal));
                    // The two-way binding writes QuickViewVal before quickViewChange runs. The
                    // handler therefore already sees the new value.
                    __builder.AddComponentParameter(77, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.String>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => QuickViewVal = __value, QuickViewVal))));
                    // ValueExpression names the bound field for the component's validation and
                    // naming. It must point at the same QuickViewVal used by Value and
                    // ValueChanged, or validation messages would attach to the wrong field.
                    __builder.AddComponentParameter(78, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<global::System.Func<string>>>(() => QuickViewVal));
                    __builder.AddAttribute(79, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
                    {
                        __builder2.OpenComponent<DropDownListEvents<string, Filter>>(80);
                        // ValueChange hands quickViewChange a ChangeEventArgs carrying both the
                        // new string value and the chosen Filter item. The handler can act on the
                        // item without searching quickViewData again. It is an Action, so it runs
                        // synchronously.
                        __builder2.AddComponentParameter(81, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::Syncfusion.Blazor.DropDowns.ChangeEventArgs<global::System.String, TimesheetsList.Filter>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Syncfusion.Blazor.DropDowns.ChangeEventArgs<global::System.String, TimesheetsList.Filter>>(this, new global::System.Action<global::Syncfusion.Blazor.DropDowns.ChangeEventArgs<global::System.String, TimesheetsList.Filter>>(quickViewChange))));
                        __builder2.CloseComponent();
                        __builder2.AddMarkupContent(82, "\n                                    ");
                        __builder2.OpenComponent<DropDownListFieldSettings>(83);
                        __builder2.AddComponentParameter(84, "Value", "ID");
                        // DropDownListFieldSettings maps each Filter's ID property to the value
                        // and its Text property to the label. With Value "ID" and Text "Text", an
                        // entry with ID "0" and some label stores "0" in QuickViewVal. That same
                        // "0" is what the empty-grid template tests for.
                        __builder2.AddComponentParameter(85, "Text", "Text");
                        __builder2.CloseComponent();
                    }));
                    __builder.AddComponentReferenceCapture(86, __value =>
                    {
                        {
                            // QuickViewDD is assigned only while CCg is non-zero, because the
                            // whole dropdown sits inside that branch. When CCg later drops to 0,
                            // the field still holds the removed instance.
                            QuickViewDD = (global::Syncfusion.Blazor.DropDowns.SfDropDownList<global::System.String, TimesheetsList.Filter>)__value;
                        }
                    });
                    __builder.CloseComponent();
                }
                __builder.CloseElement();
                __builder.AddMarkupContent(87, "\n                    ");
                __builder.OpenElement(88, "div");
                // The pager column's class follows menuState. With menuState true the class string
                // is "col text-right pageGapOpen", and with false it is "col text-right
                // pageGapClosed". The bottom pager builds the same string, so both pagers shift
                // together when the menu opens or closes.
                __builder.AddAttribute(89, "class", "col text-right " + (menuState ? "pageGapOpen" : "pageGapClosed"));
                __builder.AddAttribute(90, "style", "min-width:300px;");
                // The pager renders only when there is more than one page. With zero or one page
                // there are no paging controls at all.
                if (noPages > 1)
                {

                    // pager-display with mb-2 wraps the four buttons and the page label into one
                    // line. The wrapper exists only inside the noPages test, so with a single page
                    // the right column renders empty.
                    __builder.OpenElement(91, "div");
                    __builder.AddAttribute(92, "class", "pager-display mb-2");
                    // On page 1 the first and back buttons are drawn without click handlers, so
                    // they look present but do nothing. This is how the start of the range is
                    // enforced.
                    if (currentPage == 1)
                    {

                        __builder.OpenComponent<SfButton>(93);
                        // Every pager button, active or inert, binds Disabled to butdis. Setting
                        // butdis greys out all eight buttons across both pagers in one render,
                        // whatever the current page.
                        __builder.AddComponentParameter(94, "Disabled", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(butdis));
                        __builder.AddComponentParameter(95, "CssClass", "e-round e-flat");
                        // custIconSize is styled in the block at the end: at 767px and below its
                        // line-height drops to 0em, so the chevrons shrink vertically on narrow
                        // screens.
                        __builder.AddComponentParameter(96, "IconCss", "fas fa-chevron-double-left custIconSize");
                        __builder.CloseComponent();
                        __builder.AddMarkupContent(97, "\n                                    ");
                        __builder.OpenComponent<SfButton>(98);
                        __builder.AddComponentParameter(99, "Disabled", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(butdis));
                        __builder.AddComponentParameter(100, "CssClass", "e-round e-flat");
                        __builder.AddComponentParameter(101, "IconCss", "fas fa-chevron-left custIconSize");
                        __builder.CloseComponent();
                    }
                    else
                    {
                       

                        __builder.OpenComponent<SfButton>(102);
                        __builder.AddComponentParameter(103, "Disabled", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(butdis));
                        // IsPrimary is set only on buttons that carry a handler. Active and inert
                        // buttons therefore differ in look as well as behaviour, and the user can
                        // tell which directions are available.
                        __builder.AddComponentParameter(104, "IsPrimary", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                        __builder.AddComponentParameter(105, "CssClass", "e-round e-flat");
                        __builder.AddComponentParameter(106, "IconCss", "fas fa-chevron-double-left custIconSize");
                        // MoveFirst and MoveBack are plain Actions. After either returns the
                        // component re-renders, so whatever they change in currentPage shows at
                        // once in both labels and in the choice of active or inert buttons.
                        __builder.AddComponentParameter(107, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new global::System.Action(MoveFirst)));
                        __builder.CloseComponent();
                        __builder.AddMarkupContent(108, "\n                                    ");
                        __builder.OpenComponent<SfButton>(109);
                        __builder.AddComponentParameter(110, "Disabled", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(butdis));
                        __builder.AddComponentParameter(111, "IsPrimary", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                        __builder.AddComponentParameter(112, "CssClass", "e-round e-outline");
                        __builder.AddComponentParameter(113, "IconCss", "fas fa-chevron-left custIconSize");
                        __builder.AddComponentParameter(114, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new global::System.Action(MoveBack)));
                        __builder.CloseComponent();
                    }

                    __builder.OpenElement(115, "span");
                    __builder.AddAttribute(116, "class", "ml-2 mr-2");
                    // The label's text is forced black inline. The mobile title is white, yet this
                    // label stays black on every platform.
                    __builder.AddAttribute(117, "style", "color:black");
                    // The label reads "currentPage of noPages", for example "2 of 5".
                    __builder.AddContent(118, currentPage);
                    __builder.AddContent(119, " of ");
                    __builder.AddContent(120, noPages);
                    __builder.CloseElement();
                    // On the last page, or past it when currentPage exceeds noPages, next and last
                    // get no handlers. For example, page 3 of 3 leaves only first and back active.
                    if (!(currentPage >= noPages))
                    {

                        __builder.OpenComponent<SfButton>(121);
                        __builder.AddComponentParameter(122, "Disabled", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(butdis));
                        __builder.AddComponentParameter(123, "IsPrimary", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                        __builder.AddComponentParameter(124, "CssClass", "e-round e-outline");
                        __builder.AddComponentParameter(125, "IconCss", "fas fa-chevron-right custIconSize");
                        // With currentPage 2 and noPages 4, all four buttons are active: first and
                        // back because the page is not 1, next and last because 2 is below 4.
                        __builder.AddComponentParameter(126, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new global::System.Action(MoveNext)));
                        __builder.CloseComponent();
                        __builder.AddMarkupContent(127, "\n                                    ");
                        __builder.OpenComponent<SfButton>(128);
                        __builder.AddComponentParameter(129, "Disabled", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(butdis));
                        __builder.AddComponentParameter(130, "IsPrimary", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                        __builder.AddComponentParameter(131, "CssClass", "e-round e-flat");
                        __builder.AddComponentParameter(132, "IconCss", "fas fa-chevron-double-right custIconSize");
                        __builder.AddComponentParameter(133, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new global::System.Action(MoveLast)));
                        __builder.CloseComponent();
                    }
                    else
                    {
                       

                        // The inert forward buttons keep the same icons, the same CssClass values
                        // and the same Disabled binding as the active ones. They only drop onclick
                        // and IsPrimary.
                        __builder.OpenComponent<SfButton>(134);
                        __builder.AddComponentParameter(135, "Disabled", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(butdis));
                        __builder.AddComponentParameter(136, "CssClass", "e-round e-outline");
                        __builder.AddComponentParameter(137, "IconCss", "fas fa-chevron-right custIconSize");
                        __builder.CloseComponent();
                        __builder.AddMarkupContent(138, "\n                                    ");
                        __builder.OpenComponent<SfButton>(139);
                        __builder.AddComponentParameter(140, "Disabled", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(butdis));
                        __builder.AddComponentParameter(141, "CssClass", "e-round e-flat");
                        __builder.AddComponentParameter(142, "IconCss", "fas fa-chevron-double-right custIconSize");
                        __builder.CloseComponent();
                    }
                    __builder.CloseElement();
                }
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(143, "\n\n                 ");
                // The grid block's width class follows menuState, giving gridWidthDynamicMenu
                // while the menu is open and gridWidthDynamicFull otherwise. The inline min-height
                // of 100px keeps the area visible even when the percentage height works out
                // smaller.
                __builder.OpenElement(144, "div");
                __builder.AddAttribute(145, "class", menuState ? "gridWidthDynamicMenu" : "gridWidthDynamicFull");
                __builder.AddAttribute(146, "style", "height:100%; min-height:100px");

                // The grid exists only while CanRender is true. mainDataGrid is assigned through
                // the reference capture at the end of this call and is not set before the grid's
                // first render.
                if (CanRender)
                {
                #pragma warning disable 0618
                // The positional arguments set, in order, the grid's id, the print mode for all
                // pages, grid lines on both axes, the data source GridData and 100% width, along
                // with the on/off switches for its features. Their order must match the
                // TypeInference helper's parameter list.
                __Blazor.mibetix.MelbeVik.Pages.UsersMods.TimesheetPages.TimesheetsList.TypeInference.CreateSfGrid_1(__builder, 147, 148, "AppDGTimesheet", 149, false, 150, PrintMode.AllPages, 151, false, 152, GridLine.Both, 153, true, 154, false, 155, GridData, 156, "100%", 157, true, 158, false, 159, false, 160, false, 161, false, 162, true, 163, true, 164, (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                    // EmptyRecordTemplate is a RenderFragment over EmptyRecordTemplateContext, but
                    // the context is never read. Which message appears depends only on
                    // QuickViewVal, hasRendered, GridData and CCg.
                    __builder2.OpenComponent<GridTemplates>(165);
                    __builder2.AddAttribute(166, "EmptyRecordTemplate", (Microsoft.AspNetCore.Components.RenderFragment<EmptyRecordTemplateContext>)((context) => (__builder3) => {
                        // Nothing is shown for an empty grid until QuickViewVal is set and
                        // hasRendered is true. This keeps the "no records" text from flashing
                        // during the first load.
                        if (QuickViewVal != null && hasRendered)
                        {
                            // Any Quick View other than "0" means a filter produced no rows, so
                            // only the short notice appears.
                            if (QuickViewVal != "0")
                            {

                                __builder3.AddMarkupContent(167, "<div id=\"nodata\" style=\"text-align: left; font-size: medium;\" class=\"mb-3\">No records returned</div>");
                            }
                            else if (GridData != null && CCg == 0)
                            {
                                // Trace of the onboarding case: QuickViewVal is "0", hasRendered
                                // is true, GridData is non-null and CCg is 0. The template then
                                // shows a heading, a line of text and the Track Time button
                                // instead of a plain notice.
                                __builder3.OpenElement(168, "div");
                                __builder3.AddAttribute(169, "class", "mt-4");
                                __builder3.AddAttribute(170, "style", "text-align:left");
                                __builder3.AddMarkupContent(171, "<div id=\"nodata\"><h2 style=\"color:white;text-align: center;font-weight: 400;\">Keep track of time!</h2></div> \n                                                            ");
                                __builder3.AddMarkupContent(172, "<div id=\"nodata\" style=\"text-align: left; font-size: medium;\" class=\"mb-3\">Track your teams time and ensure accurate billing.</div> \n                                                            ");
                                __builder3.OpenComponent<SfButton>(173);
                                __builder3.AddComponentParameter(174, "ID", "NewEstLi");
                                // The lambda wraps ClockClicked in an Action, so the button's
                                // click runs it synchronously and the page re-renders afterwards.
                                // Any asynchronous work inside ClockClicked is not awaited by this
                                // callback.
                                __builder3.AddComponentParameter(175, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new global::System.Action(() =>
{
    // The Track Time button hands off to ClockClicked. Its Disabled state follows newDisabled.
    ClockClicked();
})));
                                __builder3.AddComponentParameter(176, "Disabled", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(newDisabled));
                                __builder3.AddComponentParameter(177, "Content", "Track Time");
                                __builder3.AddComponentParameter(178, "CssClass", "e-success e-large mr-2");
                                __builder3.AddComponentParameter(179, "IsPrimary", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                                __builder3.AddComponentReferenceCapture(180, __value =>
                                {
                                    {
                                        // newButton points at this button only while the
                                        // onboarding block is on screen. When rows exist the
                                        // template does not render, and the field keeps the last
                                        // instance it captured.
                                        newButton = (SfButton)__value;
                                    }
                                });
                                __builder3.CloseComponent();
                                __builder3.CloseElement();
                            }
                            else
                            {

                                // Trace of the fallback case: QuickViewVal is "0", GridData is
                                // non-null and CCg is 5, but the bound rows are empty. The else-if
                                // fails on CCg, so this plain notice shows instead of the
                                // onboarding block. The same happens when GridData is null.
                                __builder3.AddMarkupContent(181, "<div id=\"nodata\" style=\"text-align: left; font-size: medium;\" class=\"mb-3\">No records returned</div>");
                            }
                        }
}));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(182, "\n\n                            ");
                    __builder2.OpenComponent<GridEditSettings>(183);
                    // Both confirm dialogs are off, so batch edits and deletes apply without a
                    // prompt. Deleting is disabled here anyway.
                    __builder2.AddComponentParameter(184, "ShowConfirmDialog", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                    __builder2.AddComponentParameter(185, "ShowDeleteConfirmDialog", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                    // AllowAdding lets the grid insert new rows into the batch. Like edited cells,
                    // added rows are held on the client with the other pending changes until the
                    // batch is saved.
                    __builder2.AddComponentParameter(186, "AllowAdding", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                    __builder2.AddComponentParameter(187, "AllowEditing", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                    __builder2.AddComponentParameter(188, "AllowDeleting", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                    // In batch mode, edits stay on the client, marked as updated cells, until they
                    // are saved. The Save button drives that step.
                    __builder2.AddComponentParameter(189, "Mode", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.EditMode>(global::Syncfusion.Blazor.Grids.EditMode.Batch));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(190, "\n\n                            ");
                    // GridEvents must carry the same row type as the grid,
                    // Activities_Items_Timesheet. With any other type its callbacks would not
                    // attach to this grid's events.
                    __builder2.OpenComponent<GridEvents<Activities_Items_Timesheet>>(191);
                    // onComplete runs after each grid action finishes, such as paging, sorting,
                    // filtering or a batch save. The ActionEventArgs it receives say which request
                    // completed.
                    __builder2.AddComponentParameter(192, "OnActionComplete", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::Syncfusion.Blazor.Grids.ActionEventArgs<global::mibetix.shared.ModelsCore.Activities_Items_Timesheet>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Syncfusion.Blazor.Grids.ActionEventArgs<global::mibetix.shared.ModelsCore.Activities_Items_Timesheet>>(this, new global::System.Action<global::Syncfusion.Blazor.Grids.ActionEventArgs<global::mibetix.shared.ModelsCore.Activities_Items_Timesheet>>(onComplete))));
                    // TriggerOpenB runs before a row is selected and can act on or cancel the
                    // selection.
                    __builder2.AddComponentParameter(193, "RowSelecting", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::Syncfusion.Blazor.Grids.RowSelectingEventArgs<global::mibetix.shared.ModelsCore.Activities_Items_Timesheet>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Syncfusion.Blazor.Grids.RowSelectingEventArgs<global::mibetix.shared.ModelsCore.Activities_Items_Timesheet>>(this, new global::System.Action<global::Syncfusion.Blazor.Grids.RowSelectingEventArgs<global::mibetix.shared.ModelsCore.Activities_Items_Timesheet>>(TriggerOpenB))));
                    // CellSaved fires when a batch-edited cell is committed on the client, before
                    // the batch itself is saved. The handler method has the same name as the
                    // event. It sees each cell change one at a time.
                    __builder2.AddComponentParameter(194, "CellSaved", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::Syncfusion.Blazor.Grids.CellSaveArgs<global::mibetix.shared.ModelsCore.Activities_Items_Timesheet>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Syncfusion.Blazor.Grids.CellSaveArgs<global::mibetix.shared.ModelsCore.Activities_Items_Timesheet>>(this, new global::System.Action<global::Syncfusion.Blazor.Grids.CellSaveArgs<global::mibetix.shared.ModelsCore.Activities_Items_Timesheet>>(CellSaved))));
                    // DataBoundHandler and Created take no arguments. The factory still produces
                    // EventCallback<object> so the grid can raise them with its own argument,
                    // which is discarded. DataBoundHandler runs after each data binding, and
                    // Created runs once when the grid is created.
                    __builder2.AddComponentParameter(195, "DataBound", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::System.Object>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.Object>(this, new global::System.Action(DataBoundHandler))));
                    __builder2.AddComponentParameter(196, "Created", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::System.Object>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.Object>(this, new global::System.Action(Created))));
                    // setColumnOrder runs on grid load, before the data is bound, so column order
                    // is restored before the first draw.
                    __builder2.AddComponentParameter(197, "OnLoad", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::System.Object>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.Object>(this, new global::System.Func<global::System.Threading.Tasks.Task>(setColumnOrder))));
                    // RowSel and RowDeSel each receive the row data of a single checkbox change.
                    // Any list of selected rows kept by the class must be updated in both
                    // handlers, or it drifts from the checkboxes the user sees.
                    __builder2.AddComponentParameter(198, "RowSelected", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::Syncfusion.Blazor.Grids.RowSelectEventArgs<global::mibetix.shared.ModelsCore.Activities_Items_Timesheet>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Syncfusion.Blazor.Grids.RowSelectEventArgs<global::mibetix.shared.ModelsCore.Activities_Items_Timesheet>>(this, new global::System.Action<global::Syncfusion.Blazor.Grids.RowSelectEventArgs<global::mibetix.shared.ModelsCore.Activities_Items_Timesheet>>(RowSel))));
                    __builder2.AddComponentParameter(199, "RowDeselected", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::Syncfusion.Blazor.Grids.RowDeselectEventArgs<global::mibetix.shared.ModelsCore.Activities_Items_Timesheet>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Syncfusion.Blazor.Grids.RowDeselectEventArgs<global::mibetix.shared.ModelsCore.Activities_Items_Timesheet>>(this, new global::System.Action<global::Syncfusion.Blazor.Grids.RowDeselectEventArgs<global::mibetix.shared.ModelsCore.Activities_Items_Timesheet>>(RowDeSel))));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(200, "\n\n                            ");
                    __builder2.OpenComponent<GridFilterSettings>(201);
                    // Menu filtering gives each column header its own filter popup. That popup is
                    // separate from the toolbar's filter panel, whose values take effect through
                    // the Apply button.
                    __builder2.AddComponentParameter(202, "Type", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.FilterType>(global::Syncfusion.Blazor.Grids.FilterType.Menu));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(203, "\n                            ");
                    __builder2.OpenComponent<GridSelectionSettings>(204);
                    // Selection is by checkbox only. A row click resets the checkboxes to that
                    // row, and multiple rows can be selected.
                    __builder2.AddComponentParameter(205, "CheckboxOnly", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                    __builder2.AddComponentParameter(206, "CheckboxMode", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.CheckboxSelectionType>(global::Syncfusion.Blazor.Grids.CheckboxSelectionType.ResetOnRowClick));
                    __builder2.AddComponentParameter(207, "Type", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.SelectionType>(global::Syncfusion.Blazor.Grids.SelectionType.Multiple));
                    // PersistSelection keeps checked rows across paging and refreshes, and
                    // requires a primary-key column. That key is TimesheetItemId, which is why
                    // that hidden column must stay.
                    __builder2.AddComponentParameter(208, "PersistSelection", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(209, "\n\n                            ");
                    // The toolbar sits inside the grid's ChildContent, so the grid draws it as its
                    // own toolbar and it exists only while CanRender keeps the grid alive.
                    __builder2.OpenComponent<SfToolbar>(210);
                    __builder2.AddAttribute(211, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                    {
                        __builder3.OpenComponent<ToolbarItems>(212);
                        __builder3.AddAttribute(213, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                        {
                            // The first toolbar item is a Button-type item whose look comes
                            // entirely from its Template: a dropdown button inside the
                            // menuFTimesheet div. The style block gives that div's dropdown button
                            // a transparent background.
                            __builder4.OpenComponent<ToolbarItem>(214);
                            __builder4.AddComponentParameter(215, "Type", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Navigations.ItemType>(global::Syncfusion.Blazor.Navigations.ItemType.Button));
                            __builder4.AddComponentParameter(216, "TooltipText", "Filter the current grid");
                            __builder4.AddAttribute(217, "Template", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
                            {
                                __builder5.OpenElement(218, "div");
                                __builder5.AddAttribute(219, "id", "menuFTimesheet");
                                __builder5.OpenComponent<SfDropDownButton>(220);
                                __builder5.AddComponentParameter(221, "TooltipText", "Filter the current grid");
                                // e-caret-hide removes the dropdown arrow, leaving only the filter
                                // icon in the button face.
                                __builder5.AddComponentParameter(222, "CssClass", "e-caret-hide");
                                // The filter icon turns gold through the e-Filter_B_on style while
                                // arefiltersOn is true. This shows that filters apply even when
                                // the popup is closed.
                                __builder5.AddComponentParameter(223, "IconCss", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(arefiltersOn ? "e-Filter_B_on fas fa-filter" : "e-Filter_B fas fa-filter"));
                                __builder5.AddComponentParameter(224, "IconPosition", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.SplitButtons.SplitButtonIconPosition>(global::Syncfusion.Blazor.SplitButtons.SplitButtonIconPosition.Left));
                                // PopupContent is the filter panel. It holds the page-size list,
                                // an optional hierarchy list, the date range, the user list and a
                                // row of Apply, Clear and Close buttons.
                                __builder5.AddAttribute(225, "PopupContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                                {
                                    // The popup body renders only when canRenderDropdowns is true.
                                    // Until then the dropdown references captured inside it stay
                                    // unset.
                                    if (canRenderDropdowns)
                                    {
                                        __builder6.OpenElement(226, "div");
                                        // The style block gives dropDownFilterTimesheet a 10px
                                        // margin and a 300px minimum width. That sets the popup's
                                        // width, since the inputs inside take no widths of their
                                        // own.
                                        __builder6.AddAttribute(227, "id", "dropDownFilterTimesheet");
                                        __builder6.OpenComponent<SfDropDownList<string, Filter>>(228);
                                        __builder6.AddComponentParameter(229, "EnableVirtualization", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                                        // The placeholder reads Page Size, but the data comes from
                                        // rowFilterData and the chosen ID lands in rowVal as a
                                        // string. The same ID and Text mapping as Quick View
                                        // applies.
                                        __builder6.AddComponentParameter(230, "Placeholder", "Page Size");
                                        __builder6.AddComponentParameter(231, "DataSource", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Collections.Generic.IEnumerable<TimesheetsList.Filter>>(rowFilterData));
                                        __builder6.AddComponentParameter(232, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(rowVal));
                                        __builder6.AddComponentParameter(233, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.String>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => rowVal = __value, rowVal))));
                                        __builder6.AddComponentParameter(234, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<global::System.Func<string>>>(() => rowVal));
                                        __builder6.AddAttribute(235, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder7) =>
                                        {
                                            __builder7.OpenComponent<DropDownListEvents<string, Filter>>(236);
                                            // Two events are bound. OnValueSelect gives rowsSelect
                                            // the picked Filter item at the moment of selection,
                                            // and ValueChange gives onRowFilterChange the change
                                            // arguments once the value changes.
                                            __builder7.AddComponentParameter(237, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::Syncfusion.Blazor.DropDowns.ChangeEventArgs<global::System.String, TimesheetsList.Filter>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Syncfusion.Blazor.DropDowns.ChangeEventArgs<global::System.String, TimesheetsList.Filter>>(this, new global::System.Action<global::Syncfusion.Blazor.DropDowns.ChangeEventArgs<global::System.String, TimesheetsList.Filter>>(onRowFilterChange))));
                                            __builder7.AddComponentParameter(238, "OnValueSelect", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::Syncfusion.Blazor.DropDowns.SelectEventArgs<TimesheetsList.Filter>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Syncfusion.Blazor.DropDowns.SelectEventArgs<TimesheetsList.Filter>>(this, new global::System.Action<global::Syncfusion.Blazor.DropDowns.SelectEventArgs<TimesheetsList.Filter>>(rowsSelect))));
                                            __builder7.CloseComponent();
                                            __builder7.AddMarkupContent(239, "\n                                                                    ");
                                            __builder7.OpenComponent<DropDownListFieldSettings>(240);
                                            __builder7.AddComponentParameter(241, "Value", "ID");
                                            __builder7.AddComponentParameter(242, "Text", "Text");
                                            __builder7.CloseComponent();
                                        }));
                                        __builder6.AddComponentReferenceCapture(243, __value =>
                                        {
                                            {
                                                rowFilterDD = (global::Syncfusion.Blazor.DropDowns.SfDropDownList<global::System.String, TimesheetsList.Filter>)__value;
                                            }
                                        });
                                        __builder6.CloseComponent();

                                        // The hierarchy filter is offered only when both
                                        // _isEnterprise and _isHierarchy are true. In every other
                                        // case hierarchyFilterDD is never assigned.
                                        if (_isEnterprise && _isHierarchy)
                                        {
                                            // This list is typed int?, so HierarchyVal can hold
                                            // null when nothing is chosen. Its items map
                                            // HierarchyDefinitionID to the value and Name to the
                                            // label, so a choice stores a definition ID rather
                                            // than a position in _hierarchyDefs.
                                            __builder6.OpenComponent<SfDropDownList<int?, HierarchyDefinitions>>(244);
                                            __builder6.AddComponentParameter(245, "EnableVirtualization", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                                            __builder6.AddComponentParameter(246, "ShowClearButton", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                                            __builder6.AddComponentParameter(247, "Placeholder", "Hierarchy");
                                            __builder6.AddComponentParameter(248, "DataSource", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Collections.Generic.IEnumerable<global::mibetix.shared.ModelsCore.HierarchyDefinitions>>(_hierarchyDefs));
                                            // HierarchyVal is nullable. The clear button sets it
                                            // back to null, meaning no hierarchy filter.
                                            __builder6.AddComponentParameter(249, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int?>(HierarchyVal));
                                            __builder6.AddComponentParameter(250, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<int?>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.Nullable<global::System.Int32>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => HierarchyVal = __value, HierarchyVal))));
                                            __builder6.AddComponentParameter(251, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<global::System.Func<global::System.Nullable<global::System.Int32>>>>(() => HierarchyVal));
                                            __builder6.AddAttribute(252, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder7) =>
                                            {
                                                __builder7.OpenComponent<DropDownListTemplates<HierarchyDefinitions>>(253);
                                                // NoRecordsTemplate replaces the list's empty text
                                                // with "No Records Returned" when _hierarchyDefs has
                                                // no entries. It is written with single-quoted HTML
                                                // attributes inside the markup string.
                                                __builder7.AddAttribute(254, "NoRecordsTemplate", (Microsoft.AspNetCore.Components.RenderFragment)((__builder8) =>
                                                {
                                                    __builder8.AddMarkupContent(255, "<span class='norecord'>No Records Returned</span>");
                                                }));
                                                __builder7.CloseComponent();
                                                __builder7.AddMarkupContent(256, "\n                                                                        ");
                                                __builder7.OpenComponent<DropDownListEvents<System.Nullable<int>, HierarchyDefinitions>>(257);
                                                // onRowFilterHierarchyChange and rowsSelectH form
                                                // the same pair as the page-size list: one runs on
                                                // value change and one on item select. Both take
                                                // HierarchyDefinitions as the item type.
                                                __builder7.AddComponentParameter(258, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::Syncfusion.Blazor.DropDowns.ChangeEventArgs<global::System.Nullable<global::System.Int32>, global::mibetix.shared.ModelsCore.HierarchyDefinitions>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Syncfusion.Blazor.DropDowns.ChangeEventArgs<global::System.Nullable<global::System.Int32>, global::mibetix.shared.ModelsCore.HierarchyDefinitions>>(this, new global::System.Action<global::Syncfusion.Blazor.DropDowns.ChangeEventArgs<global::System.Nullable<global::System.Int32>, global::mibetix.shared.ModelsCore.HierarchyDefinitions>>(onRowFilterHierarchyChange))));
                                                __builder7.AddComponentParameter(259, "OnValueSelect", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::Syncfusion.Blazor.DropDowns.SelectEventArgs<global::mibetix.shared.ModelsCore.HierarchyDefinitions>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Syncfusion.Blazor.DropDowns.SelectEventArgs<global::mibetix.shared.ModelsCore.HierarchyDefinitions>>(this, new global::System.Action<global::Syncfusion.Blazor.DropDowns.SelectEventArgs<global::mibetix.shared.ModelsCore.HierarchyDefinitions>>(rowsSelectH))));
                                                __builder7.CloseComponent();
                                                __builder7.AddMarkupContent(260, "\n                                                                        ");
                                                __builder7.OpenComponent<DropDownListFieldSettings>(261);
                                                __builder7.AddComponentParameter(262, "Value", "HierarchyDefinitionID");
                                                __builder7.AddComponentParameter(263, "Text", "Name");
                                                __builder7.CloseComponent();
                                            }));
                                            __builder6.AddComponentReferenceCapture(264, __value =>
                                            {
                                                {
                                                    hierarchyFilterDD = (global::Syncfusion.Blazor.DropDowns.SfDropDownList<global::System.Nullable<global::System.Int32>, global::mibetix.shared.ModelsCore.HierarchyDefinitions>)__value;
                                                }
                                            });
                                            __builder6.CloseComponent();
                                        }

                                        // StartValue and EndValue are each nullable and bound
                                        // two-way. One picker keeps both ends of the date range,
                                        // and either can be null when the range is cleared.
                                        __Blazor.mibetix.MelbeVik.Pages.UsersMods.TimesheetPages.TimesheetsList.TypeInference.CreateSfDateRangePicker_2(__builder6, 265, 266, "Time Entry Date", 267, FloatLabelType.Always, 268, true, 269, true, 270, StartValue, 271, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.DateTime>>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => StartValue = __value, StartValue)), 272, (global::System.Linq.Expressions.Expression<global::System.Func<global::System.Nullable<global::System.DateTime>>>)(() => StartValue), 273, EndValue, 274, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.DateTime>>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => EndValue = __value, EndValue)), 275, (global::System.Linq.Expressions.Expression<global::System.Func<global::System.Nullable<global::System.DateTime>>>)(() => EndValue), 276, (Microsoft.AspNetCore.Components.RenderFragment)((__builder7) => {
                                            __builder7.OpenComponent<DateRangePickerEvents<System.Nullable<System.DateTime>>>(277);
                                            // onChange receives RangePickerEventArgs with the new
                                            // start and end whenever the range changes.
                                            // DatePickerSel gets the same kind of arguments
                                            // through RangeSelected, when the user completes a
                                            // range in the popup.
                                            __builder7.AddComponentParameter(278, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Calendars.RangePickerEventArgs<global::System.Nullable<global::System.DateTime>>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Calendars.RangePickerEventArgs<global::System.Nullable<global::System.DateTime>>>(this, new global::System.Action<Syncfusion.Blazor.Calendars.RangePickerEventArgs<global::System.Nullable<global::System.DateTime>>>(onChange))));
                                            __builder7.AddComponentParameter(279, "RangeSelected", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Calendars.RangePickerEventArgs<global::System.Nullable<global::System.DateTime>>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Calendars.RangePickerEventArgs<global::System.Nullable<global::System.DateTime>>>(this, new global::System.Action<Syncfusion.Blazor.Calendars.RangePickerEventArgs<global::System.Nullable<global::System.DateTime>>>(DatePickerSel))));
                                            __builder7.CloseComponent();
                                        }));
                                        // This whitespace markup frame only separates components
                                        // in the output. It still owns sequence 280, so deleting
                                        // it would leave a gap, which is harmless, while
                                        // renumbering would not be.
                                        __builder6.AddMarkupContent(280, "\n\n\n                                                                \n                                                                \n                                                                \n\n\n                                                                ");
                                        __builder6.OpenComponent<SfDropDownList<int?, MiniUser>>(281);
                                        __builder6.AddComponentParameter(282, "EnableVirtualization", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                                        // Typing to filter is off in the user list, so users are
                                        // picked only by scrolling. The clear button resets
                                        // rowUserVal to null.
                                        __builder6.AddComponentParameter(283, "AllowFiltering", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                                        __builder6.AddComponentParameter(284, "ShowClearButton", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                                        __builder6.AddComponentParameter(285, "Placeholder", "Users");
                                        // UsersL feeds this list while the grid's User column uses
                                        // _users. The filter and the column draw on different
                                        // collections even though both deal with users.
                                        __builder6.AddComponentParameter(286, "DataSource", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Collections.Generic.IEnumerable<global::mibetix.shared.ModelsEx.MiniUser>>(UsersL));
                                        __builder6.AddComponentParameter(287, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int?>(rowUserVal));
                                        __builder6.AddComponentParameter(288, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<int?>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Int32>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => rowUserVal = __value, rowUserVal))));
                                        __builder6.AddComponentParameter(289, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<global::System.Func<global::System.Nullable<global::System.Int32>>>>(() => rowUserVal));
                                        __builder6.AddAttribute(290, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder7) =>
                                        {
                                            __builder7.OpenComponent<DropDownListEvents<int?, MiniUser>>(291);
                                            // onRowUsersChange and rowsSelectT complete the same
                                            // value-change and item-select pair used by the other
                                            // filter lists, here typed int? and MiniUser.
                                            __builder7.AddComponentParameter(292, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::Syncfusion.Blazor.DropDowns.ChangeEventArgs<global::System.Nullable<global::System.Int32>, global::mibetix.shared.ModelsEx.MiniUser>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Syncfusion.Blazor.DropDowns.ChangeEventArgs<global::System.Nullable<global::System.Int32>, global::mibetix.shared.ModelsEx.MiniUser>>(this, new global::System.Action<global::Syncfusion.Blazor.DropDowns.ChangeEventArgs<global::System.Nullable<global::System.Int32>, global::mibetix.shared.ModelsEx.MiniUser>>(onRowUsersChange))));
                                            __builder7.AddComponentParameter(293, "OnValueSelect", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::Syncfusion.Blazor.DropDowns.SelectEventArgs<global::mibetix.shared.ModelsEx.MiniUser>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Syncfusion.Blazor.DropDowns.SelectEventArgs<global::mibetix.shared.ModelsEx.MiniUser>>(this, new global::System.Action<global::Syncfusion.Blazor.DropDowns.SelectEventArgs<global::mibetix.shared.ModelsEx.MiniUser>>(rowsSelectT))));
                                            __builder7.CloseComponent();
                                            __builder7.AddMarkupContent(294, "\n                                                                    ");
                                            __builder7.OpenComponent<DropDownListFieldSettings>(295);
                                            // The user dropdown stores ProfileDataID as the value
                                            // and shows Fullname.
                                            __builder7.AddComponentParameter(296, "Value", "ProfileDataID");
                                            __builder7.AddComponentParameter(297, "Text", "Fullname");
                                            __builder7.CloseComponent();
                                        }));
                                        __builder6.AddComponentReferenceCapture(298, __value =>
                                        {
                                            {
                                                userFilterDD = (global::Syncfusion.Blazor.DropDowns.SfDropDownList<global::System.Nullable<global::System.Int32>, global::mibetix.shared.ModelsEx.MiniUser>)__value;
                                            }
                                        });
                                        __builder6.CloseComponent();
                                        __builder6.AddMarkupContent(299, "\n\n\n                                                                ");
                                        __builder6.OpenElement(300, "div");
                                        __builder6.AddAttribute(301, "class", "row mt-2 ml-1");
                                        // Apply uses e-success, the same class as the Save button,
                                        // while Clear uses e-warning with an outline and Close is
                                        // flat. The three share one row with left margins between
                                        // them.
                                        __builder6.OpenComponent<SfButton>(302);
                                        __builder6.AddComponentParameter(303, "Content", "Apply");
                                        __builder6.AddComponentParameter(304, "CssClass", "e-success");
                                        // Changing the dropdowns only updates the bound fields.
                                        // The list is re-queried when Apply calls applyFilters.
                                        __builder6.AddComponentParameter(305, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new global::System.Action(applyFilters)));
                                        __builder6.CloseComponent();
                                        __builder6.AddMarkupContent(306, "\n\n\n\n\n                                                                    ");
                                        __builder6.OpenComponent<SfButton>(307);
                                        __builder6.AddComponentParameter(308, "Content", "Clear");
                                        __builder6.AddComponentParameter(309, "CssClass", "e-warning e-outline ml-2");
                                        // Clear and Close each call their own handler. As Actions
                                        // they run synchronously, and the page re-renders after
                                        // each, so field changes they make show up in the panel at
                                        // once.
                                        __builder6.AddComponentParameter(310, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new global::System.Action(clearFilters)));
                                        __builder6.CloseComponent();
                                        __builder6.AddMarkupContent(311, "\n\n\n                                                                    ");
                                        __builder6.OpenComponent<SfButton>(312);
                                        __builder6.AddComponentParameter(313, "Content", "Close");
                                        __builder6.AddComponentParameter(314, "CssClass", "e-flat ml-2");
                                        __builder6.AddComponentParameter(315, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new global::System.Action(closeFilters)));
                                        __builder6.CloseComponent();
                                        __builder6.CloseElement();
                                        __builder6.CloseElement();
                                    }
                                }));
                                // The dropdown button's ChildContent carries only its event
                                // component, so the visible face is the filter icon chosen by
                                // IconCss and nothing else.
                                __builder5.AddAttribute(316, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                    __builder6.OpenComponent<DropDownButtonEvents>(317);
                                    // OnOpen is asynchronous, so the popup may wait on it before
                                    // opening. OnClose is synchronous.
                                    __builder6.AddComponentParameter(318, "OnOpen", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<BeforeOpenCloseMenuEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.SplitButtons.BeforeOpenCloseMenuEventArgs>(this, new global::System.Func<BeforeOpenCloseMenuEventArgs, Task>(OnDropDownButtonOpen))));
                                    // OnClose goes to OnDropDownButtonClose, a void method taking
                                    // the same BeforeOpenCloseMenuEventArgs as OnOpen. Those
                                    // arguments carry a Cancel flag, so either handler can stop
                                    // the panel from opening or closing.
                                    __builder6.AddComponentParameter(319, "OnClose", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<BeforeOpenCloseMenuEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.SplitButtons.BeforeOpenCloseMenuEventArgs>(this, new global::System.Action<BeforeOpenCloseMenuEventArgs>(OnDropDownButtonClose))));
                                    __builder6.CloseComponent();
                                }));
                                __builder5.AddComponentReferenceCapture(320, __value =>
                                {
                                    {
                                        // DDfilter gives the rest of the class the live filter
                                        // button instance. It is captured whenever the grid
                                        // renders, whether or not canRenderDropdowns lets the
                                        // panel content render.
                                        DDfilter = (SfDropDownButton)__value;
                                    }
                                });
                                __builder5.CloseComponent();
                                __builder5.CloseElement();
                            }));
                            __builder4.CloseComponent();

                            // The Excel and print buttons exist only with export permission. Even
                            // then, IsExcelVisible and IsPrintVisible can hide them.
                            if (permissionsMethods.GetExportTimesheets())
                                {

                                    // Each export item is a Button-type toolbar item with an empty
                                    // Text, so only its prefix icon shows. The style block sets
                                    // that icon font through e-fontover and draws the icons at
                                    // 20px.
                                    __builder4.OpenComponent<ToolbarItem>(321);
                                    __builder4.AddComponentParameter(322, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(IsExcelVisible));
                                    __builder4.AddComponentParameter(323, "Type", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Navigations.ItemType>(global::Syncfusion.Blazor.Navigations.ItemType.Button));
                                    __builder4.AddComponentParameter(324, "Id", (object)"ExcelExport");
                                    // excelEx and printEx are Actions taking the toolbar
                                    // ClickEventArgs. They run synchronously on click and the page
                                    // re-renders after each.
                                    __builder4.AddComponentParameter(325, "OnClick", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<Syncfusion.Blazor.Navigations.ClickEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Navigations.ClickEventArgs>((object)this, new global::System.Action<Syncfusion.Blazor.Navigations.ClickEventArgs>(excelEx))));
                                    __builder4.AddComponentParameter(326, "PrefixIcon", (object)"e-Excel_Export fas fa-file-export e-fontover");
                                    __builder4.AddComponentParameter(327, "Text", (object)"");
                                    __builder4.AddComponentReferenceCapture(328, __value =>
                                    {
                                        {
                                            // ExcelExport and PrintExport are captured only when
                                            // GetExportTimesheets returns true. For other users
                                            // both stay unassigned, and code that toggles their
                                            // visibility must allow for that.
                                            ExcelExport = (ToolbarItem)__value;
                                        }
                                    });
                                    __builder4.CloseComponent();
                                    __builder4.OpenComponent<ToolbarItem>(329);
                                    // IsPrintVisible and IsExcelVisible are independent, so either
                                    // button can be hidden while the other stays on the toolbar.
                                    __builder4.AddComponentParameter(330, "Visible", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(IsPrintVisible));
                                    __builder4.AddComponentParameter(331, "Type", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Navigations.ItemType>(global::Syncfusion.Blazor.Navigations.ItemType.Button));
                                    __builder4.AddComponentParameter(332, "Id", (object)"PrintButton");
                                    __builder4.AddComponentParameter(333, "OnClick", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<Syncfusion.Blazor.Navigations.ClickEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Navigations.ClickEventArgs>((object)this, new global::System.Action<Syncfusion.Blazor.Navigations.ClickEventArgs>(printEx))));
                                    __builder4.AddComponentParameter(334, "PrefixIcon", "e-printer-01 fas fa-print e-fontover");
                                    __builder4.AddComponentParameter(335, "Text", (object)"");
                                    __builder4.AddComponentReferenceCapture(336, __value =>
                                    {
                                        {
                                            PrintExport = (ToolbarItem)__value;
                                        }
                                    });
                                    __builder4.CloseComponent();
                                }    
                            __builder4.OpenComponent<ToolbarItem>(337);
                            __builder4.AddComponentParameter(338, "Type", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Navigations.ItemType>(global::Syncfusion.Blazor.Navigations.ItemType.Button));
                            // The Batch menu is always added to the toolbar and shown or hidden
                            // only through IsBatchVisible. BatchOperations is therefore captured
                            // in every case.
                            __builder4.AddComponentParameter(339, "Visible", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(IsBatchVisible));
                            __builder4.AddAttribute(340, "Template", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
                            {
                                __builder5.OpenComponent<SfDropDownButton>(341);
                                // The ID BatchOperationsDDD and the class BatchOperationsDDDC give
                                // the batch button fixed names. The class's rule in the style
                                // block holds only a commented-out margin, so it has no visible
                                // effect.
                                __builder5.AddComponentParameter(342, "ID", "BatchOperationsDDD");
                                __builder5.AddComponentParameter(343, "Content", "Batch");
                                __builder5.AddComponentParameter(344, "CssClass", "BatchOperationsDDDC");
                                // The menu entries come from batchItems. batchClick receives the
                                // chosen item.
                                __builder5.AddComponentParameter(345, "Items", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Collections.Generic.List<DropDownMenuItem>>(batchItems));
                                __builder5.AddAttribute(346, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                                {
                                    __builder6.OpenComponent<DropDownButtonEvents>(347);
                                    // batchClick receives MenuEventArgs carrying the chosen
                                    // DropDownMenuItem. batchCreated runs once the button has been
                                    // created, before any item can be picked.
                                    __builder6.AddComponentParameter(348, "ItemSelected", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<MenuEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.SplitButtons.MenuEventArgs>(this, new global::System.Action< MenuEventArgs>(batchClick))));
                                    __builder6.AddComponentParameter(349, "Created", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<object>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.Object>(this, new global::System.Action(batchCreated))));
                                    __builder6.CloseComponent();
                                }));
                                __builder5.AddComponentReferenceCapture(350, __value =>
                                {
                                    {
                                        BatchOperationsDD = (SfDropDownButton)__value;
                                    }
                                });
                                __builder5.CloseComponent();
                            }));
                            __builder4.AddComponentReferenceCapture(351, __value =>
                            {
                                {
                                    BatchOperations = (ToolbarItem)__value;
                                }
                            });
                            __builder4.CloseComponent();

                            // The search box appears only when CCg is non-zero, which matches the
                            // Quick View rule above.
                            if (CCg != 0)
                                {
                                    __builder4.OpenComponent<ToolbarItem>(352);
                                    // The search item is an Input-type toolbar item of width 120.
                                    // Its template places a text box and an icon button side by
                                    // side.
                                    __builder4.AddComponentParameter(353, "Width", (object)"120");
                                    __builder4.AddComponentParameter(354, "Type", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Navigations.ItemType>(global::Syncfusion.Blazor.Navigations.ItemType.Input));
                                    __builder4.AddComponentParameter(355, "TooltipText", "Search using entered text");
                                    __builder4.AddAttribute(356, "Template", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
                                    {
                                        __builder5.OpenComponent<SfTextBox>(357);
                                        __builder5.AddComponentParameter(358, "Placeholder", (object)"Search");
                                        // searchChanged fires when the text is committed.
                                        // searchBoxCreated runs once the box exists and has the
                                        // live instance available through searchBox.
                                        __builder5.AddComponentParameter(359, "ValueChange", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Inputs.ChangedEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.ChangedEventArgs>((object)this, new global::System.Action<Syncfusion.Blazor.Inputs.ChangedEventArgs>(searchChanged))));
                                        __builder5.AddComponentParameter(360, "Created", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::System.Object>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.Object>((object)this, new global::System.Action(searchBoxCreated))));
                                        // SearchOperationsDDDC, like the batch class, has only a
                                        // commented-out margin in the style block and changes
                                        // nothing visible.
                                        __builder5.AddComponentParameter(361, "CssClass", (object)"SearchOperationsDDDC");
                                        __builder5.AddComponentParameter(362, "ShowClearButton", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                                        // Input fires on every keystroke, while ValueChange fires
                                        // when the value is committed. searchEntity runs the
                                        // search when the button is pressed.
                                        __builder5.AddComponentParameter(363, "Input", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Inputs.InputEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.InputEventArgs>((object)this, new global::System.Action<Syncfusion.Blazor.Inputs.InputEventArgs>(Input))));
                                        __builder5.AddComponentParameter(364, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(searchName));
                                        // searchName is bound two-way, so the text the user
                                        // commits ends up in that field, and searchEntity can read
                                        // it there when the button is pressed.
                                        __builder5.AddComponentParameter(365, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.String>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => searchName = __value, searchName))));
                                        __builder5.AddComponentParameter(366, "ValueExpression", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<global::System.Func<global::System.String>>>(() => searchName));
                                        __builder5.AddComponentReferenceCapture(367, __value =>
                                        {
                                            {
                                                searchBox = (SfTextBox)__value;
                                            }
                                        });
                                        __builder5.CloseComponent();
                                        __builder5.AddMarkupContent(368, "\n                                                    ");
                                        // The search button's only child content is an icon, and
                                        // clicking it calls searchEntity as a plain Action. mb-1
                                        // and mt-1 add small vertical margins to line it up with
                                        // the text box.
                                        __builder5.OpenComponent<SfButton>(369);
                                        __builder5.AddComponentParameter(370, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new global::System.Action(searchEntity)));
                                        __builder5.AddComponentParameter(371, "CssClass", "mb-1 mt-1 e-flat");
                                        __builder5.AddComponentParameter(372, "IsPrimary", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                                        __builder5.AddAttribute(373, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                                        {
                                            __builder6.AddMarkupContent(374, "<i class=\"fa fa-search fa-sm\" aria-hidden=\"true\"></i>");
                                        }));
                                        __builder5.CloseComponent();
                                    }));
                                    __builder4.CloseComponent();
                                }
                                          
                            }));
                        __builder3.CloseComponent();
                    }));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(375, "\n\n\n\n\n                            ");
                    __builder2.OpenComponent<GridColumns>(376);
                    __builder2.AddAttribute(377, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                    {
                        __builder3.OpenComponent<GridColumn>(378);
                        __builder3.AddComponentParameter(379, "Field", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("TimesheetItemId"));
                        // TimesheetItemId is the primary key used for batch updates and persisted
                        // selection. It must stay in the column set even though it is hidden and
                        // read-only.
                        __builder3.AddComponentParameter(380, "IsPrimaryKey", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                        __builder3.AddComponentParameter(381, "AutoFit", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                        __builder3.AddComponentParameter(382, "AllowEditing", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                        __builder3.AddComponentParameter(383, "HeaderText", "ID");

                        __builder3.AddComponentParameter(384, "Visible", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                        // AutoFit is on, so the width of 95 is only a starting size; the grid may
                        // resize the column to fit its content.
                        __builder3.AddComponentParameter(385, "Width", "95");
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(386, "\n\n\n                                ");
                        __builder3.OpenComponent<GridColumn>(387);
                        // A CheckBox-type column has no Field. It draws the selection checkboxes
                        // that GridSelectionSettings makes the only way to select rows, centred in
                        // each cell.
                        __builder3.AddComponentParameter(388, "Type", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.ColumnType>(global::Syncfusion.Blazor.Grids.ColumnType.CheckBox));
                        __builder3.AddComponentParameter(389, "TextAlign", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.TextAlign>(global::Syncfusion.Blazor.Grids.TextAlign.Center));
                                // The checkbox column has a fixed 50px width and cannot be resized
                                // or auto-fitted, so the selection boxes stay aligned.
                                __builder3.AddComponentParameter(390, "AutoFit", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                        __builder3.AddComponentParameter(391, "AllowResizing", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                        __builder3.AddComponentParameter(392, "MinWidth", "50");
                        __builder3.AddComponentParameter(393, "Width", "50");
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(394, "\n\n\n\n\n\n\n\n\n\n\n                                ");
                            #pragma warning disable 0618
                        // The User column shows Text from _users in place of UserID and edits
                        // through a dropdown of the same list.
                        __Blazor.mibetix.MelbeVik.Pages.UsersMods.TimesheetPages.TimesheetsList.TypeInference.CreateGridForeignColumn_3(__builder3, 395, 396, "UserID", 397, "User", 398, true, 399, false, 400, global::Syncfusion.Blazor.Grids.EditType.DropDownEdit, 401, "ID", 402, "Text", 403, _users, 404, true, 405, "200");
                            #pragma warning restore 0618
                        __builder3.AddMarkupContent(406, "\n\n\n\n\n\n\n                                ");
                        __builder3.OpenComponent<GridColumn>(407);
                        // Reviewed is a boolean column edited in place as a checkbox. In batch
                        // mode a ticked change is held with the other pending edits, and is marked
                        // by the e-updatedtd style until saved.
                        __builder3.AddComponentParameter(408, "Field", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("IsReviewed"));
                        __builder3.AddComponentParameter(409, "HeaderText", "Reviewed");
                        __builder3.AddComponentParameter(410, "AutoFit", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                        __builder3.AddComponentParameter(411, "Type", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.ColumnType>(global::Syncfusion.Blazor.Grids.ColumnType.Boolean));
                        __builder3.AddComponentParameter(412, "EditType", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.EditType>(global::Syncfusion.Blazor.Grids.EditType.BooleanEdit));
                        __builder3.AddComponentParameter(413, "DisplayAsCheckBox", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                        __builder3.AddComponentParameter(414, "AllowEditing", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                        __builder3.AddComponentParameter(415, "Width", "150");
                        __builder3.CloseComponent();

                        // The Supplier and Asset columns exist only with the matching view
                        // permission. Saved column orders may refer to columns that are absent for
                        // some users.
                        if (permissionsMethods.GetSupplierViewP())
                        {
                             #pragma warning disable 0618
                        // Supplier maps SupplierID through _suppliers by ID and shows its Text,
                        // with a dropdown editor and a width of 200. Asset below does the same
                        // with AssetID and _assets.
                        __Blazor.mibetix.MelbeVik.Pages.UsersMods.TimesheetPages.TimesheetsList.TypeInference.CreateGridForeignColumn_4(__builder3, 416, 417, "SupplierID", 418, "Supplier", 419, true, 420, false, 421, global::Syncfusion.Blazor.Grids.EditType.DropDownEdit, 422, _suppliers, 423, "ID", 424, "Text", 425, true, 426, "200");
                            #pragma warning restore 0618
                        }
                        if (permissionsMethods.GetAssetViewP())
                        {
                            #pragma warning disable 0618
                        __Blazor.mibetix.MelbeVik.Pages.UsersMods.TimesheetPages.TimesheetsList.TypeInference.CreateGridForeignColumn_5(__builder3, 427, 428, "AssetID", 429, "Asset", 430, true, 431, false, 432, global::Syncfusion.Blazor.Grids.EditType.DropDownEdit, 433, "ID", 434, "Text", 435, true, 436, _assets, 437, "200");
                            #pragma warning restore 0618
                        }

                        __builder3.OpenComponent<GridColumn>(438);
                        __builder3.AddComponentParameter(439, "Field", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("ArrivalTime"));
                        // ColumnType.None leaves the grid to work out this column's type from the
                        // bound data rather than fixing it here.
                        __builder3.AddComponentParameter(440, "Type", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.ColumnType>(global::Syncfusion.Blazor.Grids.ColumnType.None));
                        __builder3.AddComponentParameter(441, "AutoFit", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                        __builder3.AddComponentParameter(442, "AllowEditing", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                        // Headers go through GetRenamedField with the row type taken from
                        // mainDataGrid.DataSource, so regional vocabulary or renames can replace
                        // the default text, for example "Arrival Time".
                        __builder3.AddComponentParameter(443, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(GetRenamedField("Arrival Time", Syncfusion.Blazor.Data.EnumerableExtensions.GetItemType(mainDataGrid.DataSource, true), regionalVocab, renameFields, "ArrivalTime".ToString())));
                        __builder3.AddComponentParameter(444, "Width", "160");
                        __builder3.AddAttribute(445, "EditTemplate", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder4) =>
                        {
                            // The edit template casts the row context to
                            // Activities_Items_Timesheet. ArrivalTimeMask then supplies the editor
                            // in place of the default one.
                            var search = (Activities_Items_Timesheet)context;
                            // Whatever ArrivalTimeMask returns for the cast row is added as the
                            // editor content. The cast relies on the grid's rows being
                            // Activities_Items_Timesheet, the type its events are bound to, and
                            // throws InvalidCastException otherwise.
                            __builder4.AddContent(446, ArrivalTimeMask(search));

                        }));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(452, "\n                                ");
                        __builder3.OpenComponent<GridColumn>(453);
                        __builder3.AddComponentParameter(454, "Field", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("DepartureTime"));
                        __builder3.AddComponentParameter(455, "Type", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.ColumnType>(global::Syncfusion.Blazor.Grids.ColumnType.None));
                        __builder3.AddComponentParameter(456, "AutoFit", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                        __builder3.AddComponentParameter(457, "AllowEditing", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                        // Departure Time mirrors Arrival Time. It has the same width of 160, is
                        // editable, takes its header through GetRenamedField and uses a custom
                        // editor, here from DepartureTimeMask, for the current row.
                        __builder3.AddComponentParameter(458, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(GetRenamedField("Departure Time", Syncfusion.Blazor.Data.EnumerableExtensions.GetItemType(mainDataGrid.DataSource, true), regionalVocab, renameFields, "DepartureTime".ToString())));
                        __builder3.AddComponentParameter(459, "Width", "160");
                        __builder3.AddAttribute(460, "EditTemplate", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder4) =>
                        {
                            var search = (Activities_Items_Timesheet)context;
                            __builder4.AddContent(461, DepartureTimeMask(search));

                        }));
                        __builder3.CloseComponent();

                        // Country 4 gets a Miles column and countries 1 to 3 get a KM column. Any
                        // other country value gets neither distance column.
                        if (permissionsMethods.GetCountry() == 4)
                        {
                            __builder3.OpenComponent<GridColumn>(467);
                            __builder3.AddComponentParameter(468, "Field", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Miles"));
                            __builder3.AddComponentParameter(469, "Type", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.ColumnType>(global::Syncfusion.Blazor.Grids.ColumnType.Number));
                            __builder3.AddComponentParameter(470, "AutoFit", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                            __builder3.AddComponentParameter(471, "AllowEditing", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                            // The Miles header goes through GetRenamedField like the time columns.
                            // "Miles" serves both as the default text and as the field name.
                            __builder3.AddComponentParameter(472, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(GetRenamedField("Miles", Syncfusion.Blazor.Data.EnumerableExtensions.GetItemType(mainDataGrid.DataSource, true), regionalVocab, renameFields, "Miles".ToString())));
                            __builder3.AddComponentParameter(473, "Width", "120");
                            __builder3.CloseComponent();
                        }
                        // With GetCountry returning 2, this adds the KM column and skips Miles.
                        // With 4 it adds Miles and skips KM. With 5 the page shows no distance
                        // column at all. GetCountry is called separately for each comparison.
                        if (permissionsMethods.GetCountry() == 1 || permissionsMethods.GetCountry() == 2 || permissionsMethods.GetCountry() == 3)
                        {
                            __builder3.OpenComponent<GridColumn>(474);
                            __builder3.AddComponentParameter(475, "Field", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("KM"));
                            __builder3.AddComponentParameter(476, "Type", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.ColumnType>(global::Syncfusion.Blazor.Grids.ColumnType.Number));
                            __builder3.AddComponentParameter(477, "AutoFit", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                            __builder3.AddComponentParameter(478, "AllowEditing", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                            // The default label "KMs" and the field name "KM" differ. Both are
                            // passed to GetRenamedField, so a rename set up against either one is
                            // what that method works from.
                            __builder3.AddComponentParameter(479, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(GetRenamedField("KMs", Syncfusion.Blazor.Data.EnumerableExtensions.GetItemType(mainDataGrid.DataSource, true), regionalVocab, renameFields, "KM".ToString())));
                            __builder3.AddComponentParameter(480, "Width", "120");
                            __builder3.CloseComponent();
                        }
                                 // The Type column looks up TSTempItem against the Ref field of
                                 // timeSheetRefs and shows its Text.
                                 __Blazor.mibetix.MelbeVik.Pages.UsersMods.TimesheetPages.TimesheetsList.TypeInference.CreateGridForeignColumn_6(__builder3, 481, 482, "TSTempItem", 483, "Type", 484, true, 485, false, 486, false, 487, global::Syncfusion.Blazor.Grids.EditType.DropDownEdit, 488, timeSheetRefs, 489, true, 490, "Ref", 491, "Text", 492, "200");
                        __builder3.AddMarkupContent(493, "\n\n\n\n\n                                ");
                        __builder3.OpenComponent<GridColumn>(494);
                        __builder3.AddComponentParameter(495, "Field", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("TSTempTimeItem"));
                        __builder3.AddComponentParameter(496, "Type", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.ColumnType>(global::Syncfusion.Blazor.Grids.ColumnType.None));
                        __builder3.AddComponentParameter(497, "AutoFit", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                        __builder3.AddComponentParameter(498, "AllowEditing", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                        // The Duration header is the default text for TSTempTimeItem.
                        // GetRenamedField receives "TSTempTimeItem" as the field name, not
                        // "Duration".
                        __builder3.AddComponentParameter(499, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(GetRenamedField("Duration", Syncfusion.Blazor.Data.EnumerableExtensions.GetItemType(mainDataGrid.DataSource, true), regionalVocab, renameFields, "TSTempTimeItem".ToString())));
                        __builder3.AddComponentParameter(500, "Width", "120");
                        __builder3.AddAttribute(501, "EditTemplate", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder4) =>
                        {
                            var search = (Activities_Items_Timesheet)context;
                            // The duration editor comes from Timekeeperg in place of a plain
                            // input.
                            __builder4.AddContent(502, Timekeeperg(search));

                        }));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(508, "\n\n\n\n\n\n\n\n\n                                ");
                        __builder3.OpenComponent<GridColumn>(509);
                        __builder3.AddComponentParameter(510, "Field", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("TSTempCostItem"));
                        __builder3.AddComponentParameter(511, "Type", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.ColumnType>(global::Syncfusion.Blazor.Grids.ColumnType.None));
                        __builder3.AddComponentParameter(512, "AutoFit", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                        // With format C2, values show as currency with two decimals, for example
                        // 12.5 becomes 12.50 with the culture's currency symbol. Cost and Selling
                        // Price are read-only here.
                        __builder3.AddComponentParameter(513, "Format", "C2");
                        __builder3.AddComponentParameter(514, "AllowEditing", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                        // The Cost header comes from GetRenamedField with "TSTempCostItem" as the
                        // field name. Since editing is off, batch mode never marks this cell as
                        // updated.
                        __builder3.AddComponentParameter(515, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(GetRenamedField("Cost", Syncfusion.Blazor.Data.EnumerableExtensions.GetItemType(mainDataGrid.DataSource, true), regionalVocab, renameFields, "TSTempCostItem".ToString())));
                        __builder3.AddComponentParameter(516, "Width", "120");
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(517, "\n\n                                ");
                        __builder3.OpenComponent<GridColumn>(518);
                        // TSTempPriceItem follows the Cost pattern: C2 format, read-only, width
                        // 120 and a header through GetRenamedField. A value of 80 shows as 80.00
                        // with the culture's currency symbol.
                        __builder3.AddComponentParameter(519, "Field", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("TSTempPriceItem"));
                        __builder3.AddComponentParameter(520, "Type", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.ColumnType>(global::Syncfusion.Blazor.Grids.ColumnType.None));
                        __builder3.AddComponentParameter(521, "AutoFit", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                        __builder3.AddComponentParameter(522, "Format", "C2");
                        __builder3.AddComponentParameter(523, "AllowEditing", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                        __builder3.AddComponentParameter(524, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(GetRenamedField("Selling Price", Syncfusion.Blazor.Data.EnumerableExtensions.GetItemType(mainDataGrid.DataSource, true), regionalVocab, renameFields, "TSTempPriceItem".ToString())));
                        __builder3.AddComponentParameter(525, "Width", "120");
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(526, "\n\n                                ");
                        __builder3.OpenComponent<GridColumn>(527);
                        // Billable is a second boolean checkbox column. It is editable in the
                        // batch like Reviewed but narrower, with a starting width of 95.
                        __builder3.AddComponentParameter(528, "Field", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Billable"));
                        __builder3.AddComponentParameter(529, "HeaderText", "Billable");
                        __builder3.AddComponentParameter(530, "AutoFit", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                        __builder3.AddComponentParameter(531, "Type", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.ColumnType>(global::Syncfusion.Blazor.Grids.ColumnType.Boolean));
                        __builder3.AddComponentParameter(532, "EditType", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.EditType>(global::Syncfusion.Blazor.Grids.EditType.BooleanEdit));
                        __builder3.AddComponentParameter(533, "DisplayAsCheckBox", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                        __builder3.AddComponentParameter(534, "AllowEditing", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                        __builder3.AddComponentParameter(535, "Width", "95");
                        __builder3.CloseComponent();
                    }));
                    __builder2.CloseComponent();
                }), 536, __value =>
                {
                    {
                        // The helper types mainDataGrid's capture, so no cast is needed. The
                        // header expressions above read mainDataGrid.DataSource, so they depend on
                        // this field holding the grid when the columns render.
                        mainDataGrid = __value;
                    }
                });
                #pragma warning restore 0618
                }
                // This closes the grid block. It stays in the tree even when CanRender is false,
                // as an empty div with its width class and minimum height.
                __builder.CloseElement();
                __builder.AddMarkupContent(537, "\n\n                ");
                // The bottom row has a 10px top margin instead of the top row's bottom margin and
                // the same 98vw width. It has only the pager column, with no Save or Quick View.
                __builder.OpenElement(538, "div");
                __builder.AddAttribute(539, "style", "margin-top: 10px; width: 98vw;");
                __builder.AddAttribute(540, "class", "row");
                __builder.OpenElement(541, "div");
                __builder.AddAttribute(542, "class", "col text-right " + (menuState ? "pageGapOpen" : "pageGapClosed"));
                __builder.AddAttribute(543, "style", "min-width:300px;");
                // This second pager repeats the top one. Both share currentPage, noPages and the
                // same handlers, so any change must be made in both places.
                if (noPages > 1)
                {

                    __builder.OpenElement(544, "div");
                    __builder.AddAttribute(545, "class", "pager-display mb-2");
                    // The same currentPage == 1 test chooses inert or active first and back
                    // buttons here. These buttons have sequence numbers of their own, separate
                    // from the top pager's.
                    if (currentPage == 1)
                    {

                        __builder.OpenComponent<SfButton>(546);
                        __builder.AddComponentParameter(547, "Disabled", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(butdis));
                        __builder.AddComponentParameter(548, "CssClass", "e-round e-flat");
                        __builder.AddComponentParameter(549, "IconCss", "fas fa-chevron-double-left custIconSize");
                        __builder.CloseComponent();
                        __builder.AddMarkupContent(550, "\n                                    ");
                        __builder.OpenComponent<SfButton>(551);
                        __builder.AddComponentParameter(552, "Disabled", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(butdis));
                        __builder.AddComponentParameter(553, "CssClass", "e-round e-flat");
                        __builder.AddComponentParameter(554, "IconCss", "fas fa-chevron-left custIconSize");
                        __builder.CloseComponent();
                    }
                    else
                    {
                        

                        __builder.OpenComponent<SfButton>(555);
                        __builder.AddComponentParameter(556, "Disabled", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(butdis));
                        __builder.AddComponentParameter(557, "IsPrimary", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                        __builder.AddComponentParameter(558, "CssClass", "e-round e-flat");
                        __builder.AddComponentParameter(559, "IconCss", "fas fa-chevron-double-left custIconSize");
                        __builder.AddComponentParameter(560, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new global::System.Action(MoveFirst)));
                        __builder.CloseComponent();
                        __builder.AddMarkupContent(561, "\n                                    ");
                        __builder.OpenComponent<SfButton>(562);
                        __builder.AddComponentParameter(563, "Disabled", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(butdis));
                        __builder.AddComponentParameter(564, "IsPrimary", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                        __builder.AddComponentParameter(565, "CssClass", "e-round e-outline");
                        __builder.AddComponentParameter(566, "IconCss", "fas fa-chevron-left custIconSize");
                        __builder.AddComponentParameter(567, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new global::System.Action(MoveBack)));
                        __builder.CloseComponent();
                    }

                    // The span's attributes come in a different order here, style before class,
                    // but the resulting markup is the same as in the top pager.
                    __builder.OpenElement(568, "span");
                    __builder.AddAttribute(569, "style", "color:black");
                    __builder.AddAttribute(570, "class", "ml-2 mr-2");
                    __builder.AddContent(571, currentPage);
                    __builder.AddContent(572, " of ");
                    __builder.AddContent(573, noPages);
                    __builder.CloseElement();
                    // currentPage 5 with noPages 4 also takes the inert branch, because the test
                    // is greater-than-or-equal. Next and last then render without handlers, while
                    // first and back stay active.
                    if (!(currentPage >= noPages))
                    {

                        __builder.OpenComponent<SfButton>(574);
                        __builder.AddComponentParameter(575, "Disabled", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(butdis));
                        __builder.AddComponentParameter(576, "IsPrimary", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                        __builder.AddComponentParameter(577, "CssClass", "e-round e-outline");
                        __builder.AddComponentParameter(578, "IconCss", "fas fa-chevron-right custIconSize");
                        __builder.AddComponentParameter(579, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new global::System.Action(MoveNext)));
                        __builder.CloseComponent();
                        __builder.AddMarkupContent(580, "\n                                    ");
                        __builder.OpenComponent<SfButton>(581);
                        __builder.AddComponentParameter(582, "Disabled", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(butdis));
                        __builder.AddComponentParameter(583, "IsPrimary", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                        __builder.AddComponentParameter(584, "CssClass", "e-round e-flat");
                        __builder.AddComponentParameter(585, "IconCss", "fas fa-chevron-double-right custIconSize");
                        __builder.AddComponentParameter(586, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new global::System.Action(MoveLast)));
                        __builder.CloseComponent();
                    }
                    else
                    {
                       

                        __builder.OpenComponent<SfButton>(587);
                        __builder.AddComponentParameter(588, "Disabled", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(butdis));
                        __builder.AddComponentParameter(589, "CssClass", "e-round e-outline");
                        __builder.AddComponentParameter(590, "IconCss", "fas fa-chevron-right custIconSize");
                        __builder.CloseComponent();
                        __builder.AddMarkupContent(591, "\n                                    ");
                        __builder.OpenComponent<SfButton>(592);
                        __builder.AddComponentParameter(593, "Disabled", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(butdis));
                        __builder.AddComponentParameter(594, "CssClass", "e-round e-flat");
                        __builder.AddComponentParameter(595, "IconCss", "fas fa-chevron-double-right custIconSize");
                        __builder.CloseComponent();
                    }
                    __builder.CloseElement();
                }
                // The last six CloseElement calls close, in order, the bottom pager column, the
                // bottom row and the four wrappers opened at the top of this branch. Each
                // OpenElement needs exactly one matching close, or the frame tree is unbalanced
                // and rendering fails.
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
            }
            // The page styles are emitted on every render. "body overflow-y: hidden" stops the
            // page from scrolling as a whole, so scrolling happens inside the grid. e-updatedtd
            // colours cells edited in batch mode until they are saved.
            __builder.AddMarkupContent(596, "<style>\n        .e-spinner-pane.e-customClass .e-spinner-inner .e-spin-label {\n            color: white !important;\n        }\n\n        .e-spinner-pane.e-customClass .e-spinner-inner .e-spin-material {\n            color: white !important;\n        }\n\n            .e-spinner-pane.e-customClass .e-spinner-inner .e-spin-material .e-spin-label {\n                color: white !important;\n            }\n\n  #QuickView2 {\n                color: #212529 !important;\n            }\n\n             .e-fontover{\n            font-family: 'Font Awesome 6 Pro' !important;\n        }\n\n               #QuickView {\n                color: white !important;\n            }\n\n        @media only screen and (max-width: 767px) {\n            .custIconSize{\n                line-height: 0em !important;\n            }\n            }\n\n        #menuFTimesheet > .e-dropdown-btn.e-btn {\n            background: transparent;\n        }\n\n        body {\n            overflow-y: hidden;\n        }\n\n        .col-md {\n            padding-left: 2px;\n            padding-left: 17px;\n        }\n\n        .e-grid td.e-updatedtd {\n            background-color: #2f6616 !important;\n        }\n\n        .e-grid .e-rowcell {\n            border-style: none !important;\n        }\n\n        .BatchOperationsDDDC {\n            /*margin-left: -65px;*/\n        }\n\n        .SearchOperationsDDDC {\n            /*margin-left: -10px;*/\n        }\n\n\n        .e-Circle_Help::before {\n            content: '\\e73d';\n        }\n\n        .e-Excel_Export:before {\n            font-size: 20px;\n             \n        }\n\n        .e-large {\n            font-size: 18px;\n            line-height: 1.8em;\n            padding: 2px 12px 1px;\n        }\n\n          .e-clear-icon{\n             color: #37B8EB !important;\n        }\n        \n        .e-input-group-icon{\n                color: #37B8EB !important;\n        }\n\n        .e-small {\n            font-size: 12px;\n            line-height: 1.2em;\n            padding: 2px 8px 1px;\n        }\n\n        .e-printer-01:before {\n            font-size: 20px;\n             \n        }\n\n        .ToastTop {\n            background-color: forestgreen !important;\n        }\n\n        .ToastTopE {\n            background-color: orangered !important;\n        }\n        .e-Column_chooser fas fa-columns:before {\n            font-size: 20px;\n             \n        }\n\n        .e-Filter_B::before {\n            font-size: 20px;\n            \n        }\n\n        .e-Filter_B_on::before {\n            font-size: 20px;\n            \n            color: gold;\n        }\n\n        .e-Clearfilter_M::before {\n            color: aqua !important;\n            \n        }\n\n        .e-dropdown-btn.e-custom {\n            width: 30px;\n        }\n\n            .e-dropdown-btn.e-custom .e-Filter_B::before {\n                font-size: 20px;\n            }\n\n        .e-listview .e-text-content.e-checkbox .e-list-text {\n            width: 100%;\n        }\n\n        @media only screen and (min-width: 768px) {\n\n            .screenwidth {\n               height: calc(100% - 200px);\n                width: 100%;\n                width: 98vw;\n            }\n        }\n\n\n        @media only screen and (max-width: 767px) {\n\n            .screenwidth {\n                height: calc(100% - 190px);\n                width: 100%;\n            }\n        }\n\n        .e-down::before {\n            content: '\\e969';\n        }\n\n        .e-checkbox-wrapper {\n            margin: 5px 0 5px 0;\n            display: block;\n        }\n\n        #dropDownFilterTimesheet {\n            margin: 10px;\n            min-width: 300px;\n        }\n    </style>");
        }
    }
}
