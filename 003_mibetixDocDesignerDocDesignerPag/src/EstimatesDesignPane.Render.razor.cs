/*
 * Builds the estimate template designer pane as a Blazor render tree and connects each control to
 * fields and handlers defined elsewhere in this partial class. A fixed layer comes first and is
 * always present: the optional subscription dialog, the toast, the loading dialog, the alert
 * dialog and the spinner. Their references can therefore be captured before any handler needs
 * them. The editing UI is added only when PageData is set. Within it, tempVis picks the one
 * expanded section, every other section collapses to a clickable thumbnail, and isProp decides
 * which sections exist at all. Bindings and callbacks use this pane as receiver, so each change
 * re-renders it.
 */
using System;
using System.Text.Json.Nodes;
using System.Net.Http.Json;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.DropDowns;

using mibetix.shared;
using mibetix.UIComponents.Components.GenericControls.Dialogs;


using mibetix.Administration.AdminPages;
using Blazored.LocalStorage;

using Syncfusion.Blazor.Popups;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Inputs;
using System.Net.Http.Headers;
using SixLabors.ImageSharp.Formats;
using System.Security.Cryptography;
using System.IO;
using System.Linq;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.RichTextEditor;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;

using SixLabors.ImageSharp.Processing;

namespace mibetix.DocDesigner.DocDesignerPages.DetailsPages
{
    [Route("/DocDesignerPages/EstimatesConfirmEmailSend")]
    public partial class EstimatesDesignPane : ComponentBase, System.IDisposable, System.IAsyncDisposable
    {
        /// <summary>
        /// Builds the designer panel. The numbers passed to each builder call are sequence ids that
        /// Blazor uses to match elements between renders. Each id must stay unique and fixed for
        /// its place in the tree, so a new element needs a new id rather than a reused one.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // The subscription dialog is only part of the tree while canshowSub is true. wrapSub
            // is assigned only once it has rendered, so code that uses wrapSub must first set
            // canshowSub and let a render happen.
            if (canshowSub)
            {
                // Opening the dialog inside the conditional means that when canshowSub turns
                // false, Blazor removes the component and disposes it. Turning the flag back on
                // creates a fresh instance with fresh internal state, so nothing the previous
                // dialog held carries over between openings.
                __builder.OpenComponent<mibetix.Administration.AdminPages.WrapperSubscriptionDialog>(0);
                // wrapClose receives the dialog's bool result when it closes. This is the only
                // path back from the subscription flow into this pane.
                __builder.AddComponentParameter(1, "dialogClosed", (System.Action<System.Boolean>)(wrapClose));
                // Blazor runs this capture callback when the component instance is attached to the
                // tree, not on every render. After the conditional removes the dialog, wrapSub
                // keeps pointing at the removed instance until a new one is created and captured.
                __builder.AddComponentReferenceCapture(2, (__value) => {
                wrapSub = (mibetix.Administration.AdminPages.WrapperSubscriptionDialog)__value;
            }
);
                // All parameters of a component must be added before its reference capture. The
                // builder allows an attribute only directly after the open frame or after another
                // attribute, so moving a parameter below the capture makes rendering throw.
                __builder.CloseComponent();
            }
            // This is the single toast for the pane. Its text comes from ToastContentE, so callers
            // set that field before asking ToastObjE to show. With Timeout at 1500 it hides itself
            // after 1.5 seconds unless closed earlier.
            __builder.OpenComponent<Syncfusion.Blazor.Notifications.SfToast>(3);
            // The title is a fixed string. Every message this pane shows appears under the same
            // heading, and only the content taken from ToastContentE differs between uses.
            __builder.AddComponentParameter(4, "Title", "Info");
            // The ToastTopE class is defined in the style block at the end and gives the toast its
            // orange-red background.
            __builder.AddComponentParameter(5, "CssClass", "ToastTopE");
            // RuntimeHelpers.TypeCheck returns its argument unchanged. Its only effect is that a
            // literal of the wrong type fails to build, so a non-int Timeout is caught before the
            // pane ever runs.
            __builder.AddComponentParameter(6, "Timeout", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(1500));
            // With the close button shown, the user can dismiss the toast before the timeout ends.
            // The progress bar set on the next line draws the remaining part of Timeout as a
            // shrinking bar.
            __builder.AddComponentParameter(7, "ShowCloseButton", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
            __builder.AddComponentParameter(8, "ShowProgressBar", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
            // Icon takes a CSS class name, not an image path. The toast adds e-meeting to its icon
            // element, and a class that no loaded stylesheet defines shows no icon at all.
            __builder.AddComponentParameter(9, "Icon", "e-meeting");
            // The value passed here is whatever ToastContentE holds when the pane renders. A
            // handler that changes the field and shows the toast in the same step, with no render
            // in between, can still show the previous text.
            __builder.AddComponentParameter(10, "Content", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(ToastContentE));
            // The toast's child content holds only settings components and no visible markup. The
            // animation and position components inside it configure the enclosing toast and render
            // nothing themselves.
            __builder.AddAttribute(11, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                // Show and hide are set in separate nested components, and each nested component
                // sets a single effect. Changing one animation therefore means editing only its
                // own ToastShowAnimationSettings or ToastHideAnimationSettings block.
                __builder2.OpenComponent<Syncfusion.Blazor.Notifications.ToastAnimationSettings>(12);
                __builder2.AddAttribute(13, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<Syncfusion.Blazor.Notifications.ToastShowAnimationSettings>(14);
                    __builder3.AddComponentParameter(15, "Effect", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Notifications.ToastEffect>(Syncfusion.Blazor.Notifications.ToastEffect.FadeIn));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(16, "\n        ");
                    __builder3.OpenComponent<Syncfusion.Blazor.Notifications.ToastHideAnimationSettings>(17);
                    __builder3.AddComponentParameter(18, "Effect", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Notifications.ToastEffect>(Syncfusion.Blazor.Notifications.ToastEffect.FadeOut));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(19, "\n    ");
                // Only X is set, so the toast sits at the right edge. Its vertical placement is
                // left to the toast component's default because no Y parameter is passed.
                __builder2.OpenComponent<Syncfusion.Blazor.Notifications.ToastPosition>(20);
                __builder2.AddComponentParameter(21, "X", "Right");
                __builder2.CloseComponent();
            }
            ));
            // ToastObjE is captured here. It stays null until the first render completes, so it
            // cannot be used during initialisation.
            __builder.AddComponentReferenceCapture(22, (__value) => {
                ToastObjE = (Syncfusion.Blazor.Notifications.SfToast)__value;
            }
);
            __builder.CloseComponent();
            __builder.AddMarkupContent(23, "\n\n");
            // The loading dialog is always in the tree so it can be opened at any time.
            // pointerValue is passed on each render, so progress changes show only after the pane
            // re-renders.
            __builder.OpenComponent<mibetix.UIComponents.Components.GenericControls.Dialogs.FileLoadingDialog>(24);
            // pointerValue is typed double by TypeCheck. A field of another numeric type would
            // have to be converted here, or the build fails.
            __builder.AddComponentParameter(25, "pointerValue", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Double>(pointerValue));
            // diagClosedLoad is passed as a plain Action<bool> and not as an EventCallback. When
            // the dialog calls it, this pane is not re-rendered automatically, so any visible
            // change the handler makes needs its own render request.
            __builder.AddComponentParameter(26, "dialogClosed", (System.Action<System.Boolean>)(diagClosedLoad));
            __builder.AddComponentReferenceCapture(27, (__value) => {
                // LoadingDialogs stays null until the first render has attached the dialog.
                // Opening it from code that runs before that render would dereference null.
                LoadingDialogs = (mibetix.UIComponents.Components.GenericControls.Dialogs.FileLoadingDialog)__value;
            }
);
            __builder.CloseComponent();
            __builder.AddMarkupContent(28, "\n\n");
            // The alert dialog is always rendered. AlertDialogs is assigned after the first
            // render, and diagClosedAlert receives its result.
            __builder.OpenComponent<mibetix.UIComponents.Components.GenericControls.Dialogs.AlertDialog>(29);
            // This uses the same plain-delegate pattern as the loading dialog. diagClosedAlert
            // runs when the dialog calls it, but this pane does not re-render on its own
            // afterwards.
            __builder.AddComponentParameter(30, "dialogClosed", (System.Action<System.Boolean>)(diagClosedAlert));
            __builder.AddComponentReferenceCapture(31, (__value) => {
                AlertDialogs = (mibetix.UIComponents.Components.GenericControls.Dialogs.AlertDialog)__value;
            }
);
            __builder.CloseComponent();
            // The containerSpin div is static markup with a fixed id and no content. Nothing in
            // this method renders into it or refers to it again.
            __builder.AddMarkupContent(32, "\n\n\n<div id=\"containerSpin\"></div>\n");
            // The spinner uses the CubeLoader template in place of the default graphic. SpinnerObj
            // is how the code shows and hides it.
            __builder.OpenComponent<Syncfusion.Blazor.Spinner.SfSpinner>(33);
            __builder.AddComponentParameter(34, "Size", "80");
            __builder.AddAttribute(35, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                // SpinnerTemplates swaps the spinner's built-in graphic for whatever its Template
                // fragment renders. Here that is a CubeLoader with no parameters, so it looks the
                // same on every use.
                __builder2.OpenComponent<Syncfusion.Blazor.Spinner.SpinnerTemplates>(36);
                __builder2.AddAttribute(37, "Template", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.CubeLoader>(38);
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
            }
            ));
            // The spinner sits outside every condition. It is therefore created on the first
            // render, and SpinnerObj is set from then on, whether or not PageData has loaded.
            __builder.AddComponentReferenceCapture(39, (__value) => {
                SpinnerObj = (Syncfusion.Blazor.Spinner.SfSpinner)__value;
            }
);
            // Closing the spinner ends the part of the tree that does not depend on PageData.
            // Dialogs or notifications that must be usable before data arrives belong above the
            // check that follows.
            __builder.CloseComponent();
            // Everything from here to the closing div needs PageData. While it is null only the
            // dialogs, toast, spinner and style are rendered, and no save or delete buttons exist.
            if ((PageData != null))
            {
                // This div is the root of the editing UI. Its id is a fixed string, so two panes
                // on one page would give two elements with the same id. max-height caps the div at
                // 1000px but sets no overflow rule, so taller content spills past it.
                __builder.OpenElement(40, "div");
                __builder.AddAttribute(41, "class", "col pl-0");
                __builder.AddAttribute(42, "style", "max-height:1000px");
                __builder.AddAttribute(43, "id", "targetEstimatesTemplatePane");
                // The 440px minimum width stops this row from shrinking below that size. On a
                // narrower container the row overflows rather than squeezing the controls further.
                __builder.OpenElement(44, "div");
                __builder.AddAttribute(45, "class", "row ml-1");
                __builder.AddAttribute(46, "style", "min-width:440px; ");
                __builder.OpenElement(47, "div");
                __builder.AddAttribute(48, "class", "col");
                // This row holds only the Design, Content and Email selector. It is closed before
                // the name field opens, so the two always sit on separate rows.
                __builder.OpenElement(49, "div");
                __builder.AddAttribute(50, "class", "row mt-3 mb-4 ml-2");
                // This button group has single selection, so choosing Design, Content or Email
                // deselects the others. desSelected, conSelected and emSelected are each two-way
                // bound, and the onchange handlers run on a click.
                __builder.OpenComponent<Syncfusion.Blazor.SplitButtons.SfButtonGroup>(51);
                __builder.AddComponentParameter(52, "Mode", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.SplitButtons.SelectionMode>(Syncfusion.Blazor.SplitButtons.SelectionMode.Single));
                __builder.AddAttribute(53, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                    __builder2.OpenComponent<Syncfusion.Blazor.SplitButtons.ButtonGroupButton>(54);
                    // desChange is wrapped in an Action<ChangeEventArgs>, and the EventCallback is
                    // created with this pane as receiver. Once desChange returns, the pane
                    // re-renders without the handler calling StateHasChanged.
                    __builder2.AddComponentParameter(55, "onchange", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, new System.Action<Microsoft.AspNetCore.Components.ChangeEventArgs>(desChange)));
                    __builder2.AddComponentParameter(56, "Selected", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(desSelected));
                    // The setter for desSelected is a callback separate from desChange. Nothing in
                    // this method fixes which of the two runs first, so desChange should not
                    // assume that desSelected already holds the new state.
                    __builder2.AddComponentParameter(57, "SelectedChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Boolean>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Boolean>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => desSelected = __value, desSelected))));
                    __builder2.AddAttribute(58, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        // AddContent inserts the label as text, not markup. Any angle brackets or
                        // ampersands in a label would be shown literally rather than parsed.
                        __builder3.AddContent(59, "Design");
                    }
                    ));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(60, "\n                                ");
                    __builder2.OpenComponent<Syncfusion.Blazor.SplitButtons.ButtonGroupButton>(61);
                    __builder2.AddComponentParameter(62, "onchange", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, new System.Action<Microsoft.AspNetCore.Components.ChangeEventArgs>(conChange)));
                    __builder2.AddComponentParameter(63, "Selected", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(conSelected));
                    __builder2.AddComponentParameter(64, "SelectedChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Boolean>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Boolean>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => conSelected = __value, conSelected))));
                    __builder2.AddAttribute(65, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        __builder3.AddContent(66, "Content");
                    }
                    ));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(67, "\n                                ");
                    __builder2.OpenComponent<Syncfusion.Blazor.SplitButtons.ButtonGroupButton>(68);
                    __builder2.AddComponentParameter(69, "onchange", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, new System.Action<Microsoft.AspNetCore.Components.ChangeEventArgs>(emChange)));
                    __builder2.AddComponentParameter(70, "Selected", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(emSelected));
                    __builder2.AddComponentParameter(71, "SelectedChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Boolean>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Boolean>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => emSelected = __value, emSelected))));
                    __builder2.AddAttribute(72, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        __builder3.AddContent(73, "Email");
                    }
                    ));
                    __builder2.CloseComponent();
                }
                ));
                __builder.CloseComponent();
                __builder.CloseElement();
                __builder.AddMarkupContent(74, "\n\n                ");
                __builder.OpenElement(75, "div");
                // The name field lives in its own row outside every tempVis test. The document
                // name can therefore be edited whichever section is open and in either layout.
                __builder.AddAttribute(76, "class", "row mt-2 ml-1");
                // The document name binds two-way to PageData.TemplateName. ValueExpression ties
                // the field to that property for the input's validation support.
                __builder.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(77);
                // The width is a fixed 300px, unlike the font lists further down, which size
                // themselves relative to their container.
                __builder.AddComponentParameter(78, "Width", "300px");
                __builder.AddComponentParameter(79, "CssClass", "mb-2");
                __builder.AddComponentParameter(80, "Placeholder", "Name of Document");
                // FloatLabelType.Always keeps the Name of Document label above the box even while
                // it is empty, so the label never overlaps a typed name.
                __builder.AddComponentParameter(81, "FloatLabelType", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Inputs.FloatLabelType>(Syncfusion.Blazor.Inputs.FloatLabelType.Always));
                __builder.AddComponentParameter(82, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(PageData.TemplateName));
                // Each committed edit is written straight onto PageData.TemplateName, with no
                // separate draft copy. Nothing in this method persists the change. It stays on the
                // PageData object until a save handler acts on it.
                __builder.AddComponentParameter(83, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.TemplateName = __value, PageData.TemplateName))));
                __builder.AddComponentParameter(84, "ValueExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.String>>>(() => PageData.TemplateName));
                __builder.CloseComponent();
                __builder.CloseElement();

                // The title alignment editor shows only when isProp is true and the template
                // section is the open one. In every other state a thumbnail is shown in its place,
                // and clicking it runs templateClick.
                if (isProp)
                {
                    // tempVis holds a single templateEnum value, so at most one section is
                    // expanded at any time. Opening a section means assigning tempVis, and that
                    // collapses whichever section was open before on the same render.
                    if (tempVis == templateEnum.template)
                    {
                        __builder.OpenElement(85, "div");
                        __builder.AddAttribute(86, "class", "row mt-2 mb-2 ml-1");
                        // The Title Alignment label is static markup in a col-2 column with no
                        // binding. The button group takes the remaining column width.
                        __builder.AddMarkupContent(87, "<div class=\"col-2\"><span class=\'mr-3\'>Title Alignment</span></div>\n                            ");
                        __builder.OpenElement(88, "div");
                        __builder.AddAttribute(89, "class", "col");
                        __builder.OpenComponent<Syncfusion.Blazor.SplitButtons.SfButtonGroup>(90);
                        __builder.AddComponentParameter(91, "Mode", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.SplitButtons.SelectionMode>(Syncfusion.Blazor.SplitButtons.SelectionMode.Single));
                        // All three alignment buttons share selChangeT. Which option is active is
                        // held in leftSelectedT, centerSelectedT and rightSelectedT, not in
                        // PageData, so the handler has to copy the choice across.
                        __builder.AddAttribute(92, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                            __builder2.OpenComponent<Syncfusion.Blazor.SplitButtons.ButtonGroupButton>(93);
                            __builder2.AddComponentParameter(94, "onchange", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, new System.Action<Microsoft.AspNetCore.Components.ChangeEventArgs>(selChangeT)));
                            __builder2.AddComponentParameter(95, "Selected", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(leftSelectedT));
                            __builder2.AddComponentParameter(96, "SelectedChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Boolean>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Boolean>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => leftSelectedT = __value, leftSelectedT))));
                            __builder2.AddAttribute(97, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                                // The labels are single letters, so their meaning comes only from
                                // each button's position and the flag it binds. Here L is the left
                                // alignment, unlike the size groups further down, where L is a
                                // size.
                                __builder3.AddContent(98, "L");
                            }
                            ));
                            __builder2.CloseComponent();
                            __builder2.AddMarkupContent(99, "\n                                    ");
                            __builder2.OpenComponent<Syncfusion.Blazor.SplitButtons.ButtonGroupButton>(100);
                            __builder2.AddComponentParameter(101, "onchange", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, new System.Action<Microsoft.AspNetCore.Components.ChangeEventArgs>(selChangeT)));
                            __builder2.AddComponentParameter(102, "Selected", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(centerSelectedT));
                            __builder2.AddComponentParameter(103, "SelectedChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Boolean>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Boolean>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => centerSelectedT = __value, centerSelectedT))));
                            __builder2.AddAttribute(104, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                                __builder3.AddContent(105, "C");
                            }
                            ));
                            __builder2.CloseComponent();
                            __builder2.AddMarkupContent(106, "\n                                    ");
                            __builder2.OpenComponent<Syncfusion.Blazor.SplitButtons.ButtonGroupButton>(107);
                            __builder2.AddComponentParameter(108, "onchange", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, new System.Action<Microsoft.AspNetCore.Components.ChangeEventArgs>(selChangeT)));
                            __builder2.AddComponentParameter(109, "Selected", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(rightSelectedT));
                            __builder2.AddComponentParameter(110, "SelectedChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Boolean>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Boolean>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => rightSelectedT = __value, rightSelectedT))));
                            __builder2.AddAttribute(111, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                                __builder3.AddContent(112, "R");
                            }
                            ));
                            __builder2.CloseComponent();
                        }
                        ));
                        __builder.CloseComponent();
                        // These two CloseElement calls end the inner column and the row opened for
                        // the alignment editor. An extra or a missing close would nest the
                        // sections that follow inside this row.
                        __builder.CloseElement();
                        __builder.CloseElement();
                    }
                    else
                    {
                        // This is the collapsed view of the template section. The thumbnail is the
                        // only way to open it.
                        __builder.OpenElement(113, "div");
                        __builder.AddAttribute(114, "class", "row mt-4 ml-1 mb-4");
                        __builder.OpenElement(115, "img");
                        // Only the img carries the click handler, so clicks on the row's padding
                        // around the thumbnail do nothing.
                        __builder.AddAttribute(116, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Action<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(templateClick)));
                        __builder.AddAttribute(117, "src", "../images/template.jpg");
                        __builder.AddAttribute(118, "alt", "template");
                        // Only the width is fixed at 65px. With no height set, the thumbnail keeps
                        // its own aspect ratio.
                        __builder.AddAttribute(119, "style", "border-radius: 5px;    width: 65px;");
                        __builder.CloseElement();
                        __builder.CloseElement();
                    }
                }

                // This logo block applies only when isProp is true. A second logo block below
                // covers the case where isProp is false. Both test for templateEnum.logo, so
                // exactly one of them renders.
                if (isProp)
                {
                    if (tempVis == templateEnum.logo)
                    {
                        __builder.OpenElement(120, "div");
                        __builder.AddAttribute(121, "class", "row mt-2 ml-1");
                        // The label uses the wizard-title class, and the style block at the end
                        // gives that class white text.
                        __builder.AddMarkupContent(122, "<div class=\"wizard-title mr-2\">Use Custom Logo:</div>");
                        // Both branches render the same switch, bound to PageData.useDefaultLogo.
                        // The only difference is that subscribers, whose SubscriptionStatus is not
                        // 0, also see the crown icon.
                        if (company.SubscriptionStatus != 0)
                        {
                            // The subscriber switch opens at sequence 123 and the other branch's
                            // switch at 129. Because the numbers differ, a change in
                            // SubscriptionStatus while the section is open makes Blazor discard
                            // one switch and create the other, rather than updating it in place.
                            __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfSwitch<System.Nullable<System.Boolean>>>(123);
                            // ValueChange runs onChangeDefault, and CheckedChanged writes the new
                            // value into PageData.useDefaultLogo. The two happen on the same
                            // toggle.
                            __builder.AddComponentParameter(124, "ValueChange", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>(this, new System.Action(() => onChangeDefault()))));
                            // The switch is SfSwitch<bool?> to match PageData.useDefaultLogo. The
                            // generic argument, the Checked value and the CheckedChanged callback
                            // type must all agree, or the code will not build.
                            __builder.AddComponentParameter(125, "Checked", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(PageData.useDefaultLogo));
                            __builder.AddComponentParameter(126, "CheckedChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.Boolean>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Boolean>>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.useDefaultLogo = __value, PageData.useDefaultLogo))));
                            __builder.AddComponentParameter(127, "CheckedExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Nullable<System.Boolean>>>>(() => PageData.useDefaultLogo));
                            __builder.CloseComponent();
                            // aria-hidden keeps the crown icon out of the accessibility tree.
                            // Screen readers therefore announce nothing extra for subscribers, and
                            // the icon is only a visual marker.
                            __builder.AddMarkupContent(128, "<i class=\"fa fa-crown ml-2\" aria-hidden=\"true\"></i>");
                        }
                        else
                        {
                            __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfSwitch<System.Nullable<System.Boolean>>>(129);
                            // This switch has the same bindings as the subscriber branch and edits
                            // the same useDefaultLogo value. Nothing in this method disables it
                            // for non-subscribers, and only the crown icon differs.
                            __builder.AddComponentParameter(130, "ValueChange", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>(this, new System.Action(() => onChangeDefault()))));
                            __builder.AddComponentParameter(131, "Checked", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(PageData.useDefaultLogo));
                            __builder.AddComponentParameter(132, "CheckedChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.Boolean>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Boolean>>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.useDefaultLogo = __value, PageData.useDefaultLogo))));
                            __builder.AddComponentParameter(133, "CheckedExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Nullable<System.Boolean>>>>(() => PageData.useDefaultLogo));
                            __builder.CloseComponent();
                        }
                        // This closes the label and switch row. The upload controls, preview and
                        // size groups that follow are siblings of this row, not its children.
                        __builder.CloseElement();
                        // This repeats the PageData null check from the outer block. That outer
                        // block already guarantees a non-null value here, so this test never
                        // fails.
                        if ((PageData != null))
                        {
                            // The upload controls appear only when useDefaultLogo is true. Because
                            // the property is a nullable bool, both null and false hide them.
                            if (PageData.useDefaultLogo == true)
                            {
                                // The picker row exists only while useDefaultLogo is true. Turning
                                // the switch off removes the InputFile from the tree, and this
                                // method does not reset selectedFiletoUpload when that happens.
                                __builder.OpenElement(134, "div");
                                __builder.AddAttribute(135, "class", "row ml-2 mt-2 mb-2");
                                // On Android and iOS the picker filters by MIME type. Elsewhere it
                                // filters by file extension. Either way only JPEG and PNG are
                                // offered, but a user can still choose another file, so the
                                // handler must not assume the type.
                                if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
                                {
                                    // class and accept are not InputFile parameters. InputFile
                                    // passes attributes it does not recognise on to the HTML input
                                    // it renders, so both end up on that input.
                                    __builder.OpenComponent<Microsoft.AspNetCore.Components.Forms.InputFile>(136);
                                    __builder.AddComponentParameter(137, "class", "input-group-text");
                                    __builder.AddComponentParameter(138, "accept", "image/jpeg, image/png");
                                    // SingleUpload is wrapped as a Func returning Task, so the
                                    // pane awaits it. The pane renders once when the handler
                                    // yields and again when its task completes, which lets
                                    // progress shown during a long read appear before the read
                                    // finishes.
                                    __builder.AddComponentParameter(139, "OnChange", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Forms.InputFileChangeEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Forms.InputFileChangeEventArgs>(this, new System.Func<Microsoft.AspNetCore.Components.Forms.InputFileChangeEventArgs, System.Threading.Tasks.Task>(SingleUpload))));
                                    // The key gives this InputFile its identity. Setting
                                    // inputFileId to a new value makes Blazor replace the element,
                                    // which drops the file that was picked. Keeping the same key
                                    // keeps the selection across renders.
                                    __builder.SetKey(inputFileId);
                                    // inpFile points at whichever of the two InputFile branches
                                    // rendered last. Only one branch exists at a time.
                                    __builder.AddComponentReferenceCapture(140, (__value) => {
                                    // The captured value is cast to InputFile and stored. inpFile
                                    // is overwritten whenever a new picker instance is created,
                                    // and it is not cleared when the upload controls disappear.
                                    inpFile = (Microsoft.AspNetCore.Components.Forms.InputFile)__value;
                                }
);
                                    __builder.CloseComponent();
                                }
                                else
                                {
                                    // OperatingSystem.IsAndroid and IsIOS report the platform that
                                    // the .NET runtime itself runs on, not the user agent of a
                                    // remote browser. Their answer never changes while the process
                                    // runs, so only one of the two picker branches ever renders in
                                    // a session.
                                    __builder.OpenComponent<Microsoft.AspNetCore.Components.Forms.InputFile>(141);
                                    __builder.AddComponentParameter(142, "class", "input-group-text");
                                    // The accept list names extensions only. A file ending in
                                    // .jpeg matches neither entry, so this picker does not offer
                                    // it by default, while the mobile picker's image/jpeg entry
                                    // does.
                                    __builder.AddComponentParameter(143, "accept", ".jpg,.png");
                                    __builder.AddComponentParameter(144, "OnChange", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Forms.InputFileChangeEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Forms.InputFileChangeEventArgs>(this, new System.Func<Microsoft.AspNetCore.Components.Forms.InputFileChangeEventArgs, System.Threading.Tasks.Task>(SingleUpload))));
                                    __builder.SetKey(inputFileId);
                                    __builder.AddComponentReferenceCapture(145, (__value) => {
                                    inpFile = (Microsoft.AspNetCore.Components.Forms.InputFile)__value;
                                }
);
                                    __builder.CloseComponent();
                                }
                                __builder.CloseElement();

                                // The button row is a sibling of the picker row. Upload and Clear
                                // each sit in their own div, so the ml-2 margin separates only
                                // Clear from Upload.
                                __builder.OpenElement(146, "div");
                                __builder.AddAttribute(147, "class", "row ml-2");


                                __builder.OpenElement(148, "div");

                                __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(149);
                                // Upload runs UploadFile, which works on the file SingleUpload has
                                // stored. The isdisab flag decides when the button can be pressed.
                                __builder.AddComponentParameter(150, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Action<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(UploadFile)));
                                // isdisab is read when the pane renders. A handler that changes it
                                // needs a render before the button changes. Handlers wired through
                                // this pane's callbacks get that render automatically, but code
                                // run from a plain delegate or a timer does not.
                                __builder.AddComponentParameter(151, "Disabled", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(isdisab));
                                // e-success, e-warning, e-danger, e-flat and e-outline are the
                                // button library's built-in style classes. They change only the
                                // colour and fill of the button, not its behaviour.
                                __builder.AddComponentParameter(152, "CssClass", "e-success");
                                __builder.AddAttribute(153, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                                    __builder2.AddContent(154, "Upload");
                                }
                                ));
                                __builder.CloseComponent();
                                __builder.CloseElement();
                                __builder.AddMarkupContent(155, "\n                                ");
                                __builder.OpenElement(156, "div");
                                __builder.AddAttribute(157, "class", "ml-2");
                                // Clear is offered only while a logo file is waiting in
                                // selectedFiletoUpload.
                                if ((selectedFiletoUpload != null))
                                {
                                    __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(158);
                                    // ClearFiles runs as an Action with this pane as receiver, so
                                    // the pane re-renders when it returns. If selectedFiletoUpload
                                    // is then null, this Clear button is gone on that same render.
                                    __builder.AddComponentParameter(159, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Action<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(ClearFiles)));
                                    __builder.AddComponentParameter(160, "CssClass", "e-warning");
                                    __builder.AddAttribute(161, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                                        __builder2.AddContent(162, "Clear");
                                    }
                                    ));
                                    __builder.CloseComponent();
                                }
                                __builder.CloseElement();
                                __builder.CloseElement();
                            }

                        }
                        // The logo preview is always shown while this section is open, whatever
                        // the switch says. Its source is LogoImage.
                        __builder.OpenElement(163, "div");
                        __builder.AddAttribute(164, "class", "row mt-2 mb-2 ml-2");
                        __builder.OpenElement(165, "img");
                        // LogoImage goes into src unchanged, and this method does no checking of
                        // its form. Any string the browser accepts as an image source will
                        // display.
                        __builder.AddAttribute(166, "src", LogoImage);
                        // The fixed 150px width keeps a large logo from widening the pane. The
                        // height:100% rule only has an effect when the row gives the image a
                        // definite height.
                        __builder.AddAttribute(167, "style", "height:100%; width:150px");
                        __builder.CloseElement();
                        __builder.CloseElement();
                        __builder.OpenElement(168, "div");
                        __builder.AddAttribute(169, "class", "row mt-2 mb-2 ml-1");
                        // The Cover group binds leftSelected, centerSelected and rightSelected.
                        // The Size group in the non-prop block uses the same three flags, so a
                        // change in one shows in the other.
                        __builder.AddMarkupContent(170, "<div class=\"col-2\"><span class=\'mr-3\'>Cover</span></div>\n                        ");
                        __builder.OpenElement(171, "div");
                        __builder.AddAttribute(172, "class", "col");
                        // Each group is its own SfButtonGroup, so single selection applies within
                        // the Cover group only. Picking a Cover size leaves the Footer group's
                        // choice as it was.
                        __builder.OpenComponent<Syncfusion.Blazor.SplitButtons.SfButtonGroup>(173);
                        __builder.AddComponentParameter(174, "Mode", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.SplitButtons.SelectionMode>(Syncfusion.Blazor.SplitButtons.SelectionMode.Single));
                        // All three Cover buttons share selChange. The labels read S, M and L, and
                        // the handler has to work out the option from the selection flags.
                        __builder.AddAttribute(175, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                            __builder2.OpenComponent<Syncfusion.Blazor.SplitButtons.ButtonGroupButton>(176);
                            __builder2.AddComponentParameter(177, "onchange", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, new System.Action<Microsoft.AspNetCore.Components.ChangeEventArgs>(selChange)));
                            __builder2.AddComponentParameter(178, "Selected", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(leftSelected));
                            __builder2.AddComponentParameter(179, "SelectedChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Boolean>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Boolean>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => leftSelected = __value, leftSelected))));
                            __builder2.AddAttribute(180, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                                // In the Cover, Footer and Size groups, S, M and L are sizes,
                                // while in the title alignment group L means left. The same letter
                                // stands for different things depending on the group it appears
                                // in.
                                __builder3.AddContent(181, "S");
                            }
                            ));
                            __builder2.CloseComponent();
                            __builder2.AddMarkupContent(182, "\n                                ");
                            __builder2.OpenComponent<Syncfusion.Blazor.SplitButtons.ButtonGroupButton>(183);
                            __builder2.AddComponentParameter(184, "onchange", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, new System.Action<Microsoft.AspNetCore.Components.ChangeEventArgs>(selChange)));
                            __builder2.AddComponentParameter(185, "Selected", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(centerSelected));
                            __builder2.AddComponentParameter(186, "SelectedChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Boolean>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Boolean>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => centerSelected = __value, centerSelected))));
                            __builder2.AddAttribute(187, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                                __builder3.AddContent(188, "M");
                            }
                            ));
                            __builder2.CloseComponent();
                            __builder2.AddMarkupContent(189, "\n                                ");
                            __builder2.OpenComponent<Syncfusion.Blazor.SplitButtons.ButtonGroupButton>(190);
                            __builder2.AddComponentParameter(191, "onchange", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, new System.Action<Microsoft.AspNetCore.Components.ChangeEventArgs>(selChange)));
                            __builder2.AddComponentParameter(192, "Selected", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(rightSelected));
                            __builder2.AddComponentParameter(193, "SelectedChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Boolean>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Boolean>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => rightSelected = __value, rightSelected))));
                            __builder2.AddAttribute(194, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                                __builder3.AddContent(195, "L");
                            }
                            ));
                            __builder2.CloseComponent();
                        }
                        ));
                        __builder.CloseComponent();
                        __builder.CloseElement();
                        __builder.CloseElement();

                        __builder.OpenElement(196, "div");
                        __builder.AddAttribute(197, "class", "row mt-2 mb-2 ml-1");
                        // The Footer group has its own flags, leftSelectedF, centerSelectedF and
                        // rightSelectedF, and all of them are handled by selChangeFoot.
                        __builder.AddMarkupContent(198, "<div class=\"col-2\"><span class=\'mr-3\'>Footer</span></div>\n                        ");
                        __builder.OpenElement(199, "div");
                        __builder.AddAttribute(200, "class", "col");
                        __builder.OpenComponent<Syncfusion.Blazor.SplitButtons.SfButtonGroup>(201);
                        __builder.AddComponentParameter(202, "Mode", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.SplitButtons.SelectionMode>(Syncfusion.Blazor.SplitButtons.SelectionMode.Single));
                        __builder.AddAttribute(203, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                            __builder2.OpenComponent<Syncfusion.Blazor.SplitButtons.ButtonGroupButton>(204);
                            // This method never writes the Footer flags into PageData.
                            // selChangeFoot is the only place where the Footer choice can be
                            // turned into a stored value.
                            __builder2.AddComponentParameter(205, "onchange", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, new System.Action<Microsoft.AspNetCore.Components.ChangeEventArgs>(selChangeFoot)));
                            __builder2.AddComponentParameter(206, "Selected", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(leftSelectedF));
                            __builder2.AddComponentParameter(207, "SelectedChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Boolean>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Boolean>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => leftSelectedF = __value, leftSelectedF))));
                            __builder2.AddAttribute(208, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                                __builder3.AddContent(209, "S");
                            }
                            ));
                            __builder2.CloseComponent();
                            __builder2.AddMarkupContent(210, "\n                                ");
                            __builder2.OpenComponent<Syncfusion.Blazor.SplitButtons.ButtonGroupButton>(211);
                            __builder2.AddComponentParameter(212, "onchange", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, new System.Action<Microsoft.AspNetCore.Components.ChangeEventArgs>(selChangeFoot)));
                            __builder2.AddComponentParameter(213, "Selected", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(centerSelectedF));
                            __builder2.AddComponentParameter(214, "SelectedChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Boolean>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Boolean>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => centerSelectedF = __value, centerSelectedF))));
                            __builder2.AddAttribute(215, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                                __builder3.AddContent(216, "M");
                            }
                            ));
                            __builder2.CloseComponent();
                            __builder2.AddMarkupContent(217, "\n                                ");
                            __builder2.OpenComponent<Syncfusion.Blazor.SplitButtons.ButtonGroupButton>(218);
                            __builder2.AddComponentParameter(219, "onchange", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, new System.Action<Microsoft.AspNetCore.Components.ChangeEventArgs>(selChangeFoot)));
                            __builder2.AddComponentParameter(220, "Selected", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(rightSelectedF));
                            __builder2.AddComponentParameter(221, "SelectedChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Boolean>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Boolean>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => rightSelectedF = __value, rightSelectedF))));
                            __builder2.AddAttribute(222, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                                __builder3.AddContent(223, "L");
                            }
                            ));
                            __builder2.CloseComponent();
                        }
                        ));
                        __builder.CloseComponent();
                        __builder.CloseElement();
                        __builder.CloseElement();
                    }
                    else
                    {
                        // This is the collapsed logo section. Clicking the thumbnail runs
                        // logoClick to open it.
                        __builder.OpenElement(224, "div");
                        __builder.AddAttribute(225, "class", "row mt-4 ml-1 mb-4");
                        __builder.OpenElement(226, "img");
                        // This thumbnail is the collapsed logo section for the prop layout. The
                        // non-prop layout has its own copy with different sequence numbers, so
                        // switching isProp replaces the element rather than updating it.
                        __builder.AddAttribute(227, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Action<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(logoClick)));
                        __builder.AddAttribute(228, "src", "../images/logo.jpg");
                        __builder.AddAttribute(229, "alt", "logo");
                        __builder.AddAttribute(230, "style", "border-radius: 5px;    width: 65px;");
                        __builder.CloseElement();
                        __builder.CloseElement();
                    }
                }

                // This is the logo section for when isProp is false. It has the same switch and
                // upload controls as the block above, but a Size group replaces the Cover and
                // Footer groups.
                if (!isProp)
                {
                    // Example: if isProp is false and tempVis is cover, nothing expands. The
                    // template, cover, back and images blocks render nothing at all, not even
                    // thumbnails, so only the logo, colours and fonts thumbnails appear.
                    if (tempVis == templateEnum.logo)
                    {
                        __builder.OpenElement(231, "div");
                        __builder.AddAttribute(232, "class", "row mt-2 ml-1");
                        __builder.AddMarkupContent(233, "<div class=\"wizard-title mr-2\">Use Custom Logo:</div>");
                        // As above, subscribers and non-subscribers get the same bound switch. In
                        // this block neither branch adds the crown icon.
                        if (company.SubscriptionStatus != 0)
                        {
                            // Sequence numbers 234 and 239 differ from those of the prop-layout
                            // switches. Moving between layouts therefore recreates the switch,
                            // even though its bindings are identical.
                            __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfSwitch<System.Nullable<System.Boolean>>>(234);
                            __builder.AddComponentParameter(235, "ValueChange", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>(this, new System.Action(() => onChangeDefault()))));
                            __builder.AddComponentParameter(236, "Checked", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(PageData.useDefaultLogo));
                            __builder.AddComponentParameter(237, "CheckedChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.Boolean>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Boolean>>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.useDefaultLogo = __value, PageData.useDefaultLogo))));
                            __builder.AddComponentParameter(238, "CheckedExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Nullable<System.Boolean>>>>(() => PageData.useDefaultLogo));
                            __builder.CloseComponent();
                        }
                        else
                        {
                            __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfSwitch<System.Nullable<System.Boolean>>>(239);
                            __builder.AddComponentParameter(240, "ValueChange", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>(this, new System.Action(() => onChangeDefault()))));
                            __builder.AddComponentParameter(241, "Checked", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(PageData.useDefaultLogo));
                            __builder.AddComponentParameter(242, "CheckedChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.Boolean>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Boolean>>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.useDefaultLogo = __value, PageData.useDefaultLogo))));
                            __builder.AddComponentParameter(243, "CheckedExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Nullable<System.Boolean>>>>(() => PageData.useDefaultLogo));
                            __builder.CloseComponent();
                        }
                        __builder.CloseElement();
                        // This PageData check is already guaranteed by the outer block, so it
                        // always passes.
                        if ((PageData != null))
                        {
                            if (PageData.useDefaultLogo == true)
                            {
                                __builder.OpenElement(244, "div");
                                __builder.AddAttribute(245, "class", "row ml-2 mt-2 mb-2");
                                // The file picker filters by MIME type on mobile and by extension
                                // elsewhere, as in the block above.
                                if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
                                {
                                    // This picker calls the same SingleUpload handler as the
                                    // prop-layout picker. A file chosen in either layout is
                                    // handled by one method, and Clear checks the same
                                    // selectedFiletoUpload field.
                                    __builder.OpenComponent<Microsoft.AspNetCore.Components.Forms.InputFile>(246);
                                    __builder.AddComponentParameter(247, "class", "input-group-text");
                                    __builder.AddComponentParameter(248, "accept", "image/jpeg, image/png");
                                    __builder.AddComponentParameter(249, "OnChange", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Forms.InputFileChangeEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Forms.InputFileChangeEventArgs>(this, new System.Func<Microsoft.AspNetCore.Components.Forms.InputFileChangeEventArgs, System.Threading.Tasks.Task>(SingleUpload))));
                                    // This uses the same key and the same inpFile field as the
                                    // prop-mode logo picker. Only one of the two blocks renders at
                                    // a time, so they never clash.
                                    __builder.SetKey(inputFileId);
                                    __builder.AddComponentReferenceCapture(250, (__value) => {
                                    inpFile = (Microsoft.AspNetCore.Components.Forms.InputFile)__value;
                                }
);
                                    __builder.CloseComponent();
                                }
                                else
                                {
                                    __builder.OpenComponent<Microsoft.AspNetCore.Components.Forms.InputFile>(251);
                                    __builder.AddComponentParameter(252, "class", "input-group-text");
                                    __builder.AddComponentParameter(253, "accept", ".jpg,.png");
                                    __builder.AddComponentParameter(254, "OnChange", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Forms.InputFileChangeEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Forms.InputFileChangeEventArgs>(this, new System.Func<Microsoft.AspNetCore.Components.Forms.InputFileChangeEventArgs, System.Threading.Tasks.Task>(SingleUpload))));
                                    __builder.SetKey(inputFileId);
                                    __builder.AddComponentReferenceCapture(255, (__value) => {
                                    inpFile = (Microsoft.AspNetCore.Components.Forms.InputFile)__value;
                                }
);
                                    __builder.CloseComponent();
                                }
                                __builder.CloseElement();

                                __builder.OpenElement(256, "div");
                                __builder.AddAttribute(257, "class", "row ml-2");


                                __builder.OpenElement(258, "div");

                                // Upload and Clear here call the same UploadFile and ClearFiles
                                // methods and read the same isdisab and selectedFiletoUpload
                                // fields as the prop layout. Their state therefore carries over
                                // when isProp changes.
                                __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(259);
                                __builder.AddComponentParameter(260, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Action<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(UploadFile)));
                                __builder.AddComponentParameter(261, "Disabled", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(isdisab));
                                __builder.AddComponentParameter(262, "CssClass", "e-success");
                                __builder.AddAttribute(263, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                                    __builder2.AddContent(264, "Upload");
                                }
                                ));
                                __builder.CloseComponent();
                                __builder.CloseElement();
                                __builder.AddMarkupContent(265, "\n                                ");
                                __builder.OpenElement(266, "div");
                                __builder.AddAttribute(267, "class", "ml-2");
                                if ((selectedFiletoUpload != null))
                                {
                                    __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(268);
                                    __builder.AddComponentParameter(269, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Action<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(ClearFiles)));
                                    __builder.AddComponentParameter(270, "CssClass", "e-warning");
                                    __builder.AddAttribute(271, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                                        __builder2.AddContent(272, "Clear");
                                    }
                                    ));
                                    __builder.CloseComponent();
                                }
                                __builder.CloseElement();
                                __builder.CloseElement();

                            }

                        }
                        // The logo preview is always shown here, using LogoImage.
                        __builder.OpenElement(273, "div");
                        __builder.AddAttribute(274, "class", "row mt-2 mb-2 ml-2");
                        __builder.OpenElement(275, "img");
                        __builder.AddAttribute(276, "src", LogoImage);
                        __builder.AddAttribute(277, "style", "height:100%; width:150px");
                        __builder.CloseElement();
                        __builder.CloseElement();
                        __builder.OpenElement(278, "div");
                        __builder.AddAttribute(279, "class", "row mt-2 mb-2 ml-1");
                        // The Size label column is the only one with the mt-1 top margin. Apart
                        // from that, its layout matches the Cover and Footer rows.
                        __builder.AddMarkupContent(280, "<div class=\"col-2 mt-1\"><span class=\'mr-3\'>Size</span></div>\n                            ");
                        __builder.OpenElement(281, "div");
                        __builder.AddAttribute(282, "class", "col");
                        // The Size buttons run selChangeFootContact but store their state in the
                        // same flags as the Cover group.
                        __builder.OpenComponent<Syncfusion.Blazor.SplitButtons.SfButtonGroup>(283);
                        __builder.AddComponentParameter(284, "Mode", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.SplitButtons.SelectionMode>(Syncfusion.Blazor.SplitButtons.SelectionMode.Single));
                        __builder.AddAttribute(285, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                            __builder2.OpenComponent<Syncfusion.Blazor.SplitButtons.ButtonGroupButton>(286);
                            __builder2.AddComponentParameter(287, "onchange", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, new System.Action<Microsoft.AspNetCore.Components.ChangeEventArgs>(selChangeFootContact)));
                            // Example: choosing M here sets centerSelected. If the layout later
                            // switches to prop mode and the logo section opens, the Cover group
                            // shows M already selected, because both groups read the same fields.
                            __builder2.AddComponentParameter(288, "Selected", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(leftSelected));
                            __builder2.AddComponentParameter(289, "SelectedChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Boolean>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Boolean>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => leftSelected = __value, leftSelected))));
                            __builder2.AddAttribute(290, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                                __builder3.AddContent(291, "S");
                            }
                            ));
                            __builder2.CloseComponent();
                            __builder2.AddMarkupContent(292, "\n                                    ");
                            __builder2.OpenComponent<Syncfusion.Blazor.SplitButtons.ButtonGroupButton>(293);
                            __builder2.AddComponentParameter(294, "onchange", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, new System.Action<Microsoft.AspNetCore.Components.ChangeEventArgs>(selChangeFootContact)));
                            __builder2.AddComponentParameter(295, "Selected", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(centerSelected));
                            __builder2.AddComponentParameter(296, "SelectedChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Boolean>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Boolean>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => centerSelected = __value, centerSelected))));
                            __builder2.AddAttribute(297, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                                __builder3.AddContent(298, "M");
                            }
                            ));
                            __builder2.CloseComponent();
                            __builder2.AddMarkupContent(299, "\n                                    ");
                            __builder2.OpenComponent<Syncfusion.Blazor.SplitButtons.ButtonGroupButton>(300);
                            __builder2.AddComponentParameter(301, "onchange", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, new System.Action<Microsoft.AspNetCore.Components.ChangeEventArgs>(selChangeFootContact)));
                            __builder2.AddComponentParameter(302, "Selected", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(rightSelected));
                            __builder2.AddComponentParameter(303, "SelectedChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Boolean>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Boolean>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => rightSelected = __value, rightSelected))));
                            __builder2.AddAttribute(304, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                                __builder3.AddContent(305, "L");
                            }
                            ));
                            __builder2.CloseComponent();
                        }
                        ));
                        __builder.CloseComponent();
                        __builder.CloseElement();
                        __builder.CloseElement();
                    }
                    else
                    {
                        // This is the collapsed logo thumbnail for the non-prop layout. It also
                        // runs logoClick.
                        __builder.OpenElement(306, "div");
                        __builder.AddAttribute(307, "class", "row mt-4 ml-1 mb-4");
                        __builder.OpenElement(308, "img");
                        __builder.AddAttribute(309, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Action<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(logoClick)));
                        __builder.AddAttribute(310, "src", "../images/logo.jpg");
                        __builder.AddAttribute(311, "alt", "logo");
                        __builder.AddAttribute(312, "style", "border-radius: 5px;    width: 65px;");
                        __builder.CloseElement();
                        __builder.CloseElement();
                    }
                }

                // The cover section is available only when isProp is true.
                if (isProp)
                {
                    // The PageData check inside this section governs only the picker and buttons.
                    // The preview below it sits outside the check and renders from CoverImage
                    // alone.
                    if (tempVis == templateEnum.cover)
                    {
                        if ((PageData != null))
                        {
                            __builder.OpenElement(313, "div");
                            __builder.AddAttribute(314, "class", "row ml-2 mt-2 mb-2");
                            // The cover picker filters by MIME type on mobile and by extension
                            // elsewhere.
                            if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
                            {
                                // The cover has its own handler here and its own Clear test on
                                // selectedFiletoUploadCov. A pending cover is tracked apart from a
                                // pending logo.
                                __builder.OpenComponent<Microsoft.AspNetCore.Components.Forms.InputFile>(315);
                                __builder.AddComponentParameter(316, "class", "input-group-text");
                                __builder.AddComponentParameter(317, "accept", "image/jpeg, image/png");
                                __builder.AddComponentParameter(318, "OnChange", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Forms.InputFileChangeEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Forms.InputFileChangeEventArgs>(this, new System.Func<Microsoft.AspNetCore.Components.Forms.InputFileChangeEventArgs, System.Threading.Tasks.Task>(SingleUploadCov))));
                                // This key is separate from the logo key, which lets the cover
                                // selection be reset without touching the logo picker.
                                __builder.SetKey(inputFileId2);
                                __builder.AddComponentReferenceCapture(319, (__value) => {
                                    inpFileCov = (Microsoft.AspNetCore.Components.Forms.InputFile)__value;
                                }
);
                                __builder.CloseComponent();
                            }
                            else
                            {
                                __builder.OpenComponent<Microsoft.AspNetCore.Components.Forms.InputFile>(320);
                                __builder.AddComponentParameter(321, "class", "input-group-text");
                                __builder.AddComponentParameter(322, "accept", ".jpg,.png");
                                __builder.AddComponentParameter(323, "OnChange", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Forms.InputFileChangeEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Forms.InputFileChangeEventArgs>(this, new System.Func<Microsoft.AspNetCore.Components.Forms.InputFileChangeEventArgs, System.Threading.Tasks.Task>(SingleUploadCov))));
                                __builder.SetKey(inputFileId2);
                                __builder.AddComponentReferenceCapture(324, (__value) => {
                                    inpFileCov = (Microsoft.AspNetCore.Components.Forms.InputFile)__value;
                                }
);
                                __builder.CloseComponent();
                            }
                            __builder.CloseElement();

                            __builder.OpenElement(325, "div");
                            __builder.AddAttribute(326, "class", "row ml-2");


                            __builder.OpenElement(327, "div");

                            __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(328);
                            // UploadFileCov works on the file stored by SingleUploadCov, and
                            // isdisabCov controls whether the button can be pressed.
                            __builder.AddComponentParameter(329, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Action<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(UploadFileCov)));
                            // isdisabCov is independent of isdisab, so the cover's Upload button
                            // can be enabled while the logo's is disabled, or the other way round.
                            __builder.AddComponentParameter(330, "Disabled", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(isdisabCov));
                            __builder.AddComponentParameter(331, "CssClass", "e-success");
                            __builder.AddAttribute(332, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                                __builder2.AddContent(333, "Upload");
                            }
                            ));
                            __builder.CloseComponent();
                            __builder.CloseElement();
                            __builder.AddMarkupContent(334, "\n                                ");
                            __builder.OpenElement(335, "div");
                            __builder.AddAttribute(336, "class", "ml-2");
                            // Clear shows only while a cover file is waiting.
                            if ((selectedFiletoUploadCov != null))
                            {
                                __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(337);
                                // ClearFilesCov runs with this pane as receiver. On the render
                                // that follows, this button is hidden once selectedFiletoUploadCov
                                // is null.
                                __builder.AddComponentParameter(338, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Action<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(ClearFilesCov)));
                                __builder.AddComponentParameter(339, "CssClass", "e-warning");
                                __builder.AddAttribute(340, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                                    __builder2.AddContent(341, "Clear");
                                }
                                ));
                                __builder.CloseComponent();
                            }
                            __builder.CloseElement();
                            __builder.CloseElement();

                        }
                        // The cover preview is shown from CoverImage.
                        __builder.OpenElement(342, "div");
                        __builder.AddAttribute(343, "class", "row mt-2 mb-2 ml-2");
                        __builder.OpenElement(344, "img");
                        // CoverImage is rendered without any test, so an empty cover still
                        // produces an img element. The images section below tests for an empty
                        // value and leaves its img out instead.
                        __builder.AddAttribute(345, "src", CoverImage);
                        __builder.AddAttribute(346, "style", "height:100%; width:150px");
                        __builder.CloseElement();
                        __builder.CloseElement();
                    }
                    else
                    {
                        // This is the collapsed cover section. Clicking it runs coverClick.
                        __builder.OpenElement(347, "div");
                        __builder.AddAttribute(348, "class", "row mt-4 ml-1 mb-4");
                        __builder.OpenElement(349, "img");
                        __builder.AddAttribute(350, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Action<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(coverClick)));
                        __builder.AddAttribute(351, "src", "../images/front.jpg");
                        __builder.AddAttribute(352, "alt", "front");
                        __builder.AddAttribute(353, "style", "border-radius: 5px;    width: 65px;");
                        __builder.CloseElement();
                        __builder.CloseElement();
                    }
                }

                // The back page section is available only when isProp is true.
                if (isProp)
                {
                    if (tempVis == templateEnum.back)
                    {
                        // As in the cover section, only the controls sit behind this PageData
                        // test. The back-page preview after it renders from BackImage whatever
                        // that value is.
                        if ((PageData != null))
                        {
                            __builder.OpenElement(354, "div");
                            __builder.AddAttribute(355, "class", "row ml-2 mt-2 mb-2");
                            if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
                            {
                                __builder.OpenComponent<Microsoft.AspNetCore.Components.Forms.InputFile>(356);
                                __builder.AddComponentParameter(357, "class", "input-group-text");
                                __builder.AddComponentParameter(358, "accept", "image/jpeg, image/png");
                                // The logo, cover, back and both image slots each have a distinct
                                // change handler, pending-file field, enable flag and key. That
                                // separation is what keeps one section's pending upload from
                                // affecting another.
                                __builder.AddComponentParameter(359, "OnChange", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Forms.InputFileChangeEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Forms.InputFileChangeEventArgs>(this, new System.Func<Microsoft.AspNetCore.Components.Forms.InputFileChangeEventArgs, System.Threading.Tasks.Task>(SingleUploadBack))));
                                // This key is separate from the logo and cover keys, so resetting
                                // the back image picker leaves the others as they are.
                                __builder.SetKey(inputFileId3);
                                __builder.AddComponentReferenceCapture(360, (__value) => {
                                    inpFileBack = (Microsoft.AspNetCore.Components.Forms.InputFile)__value;
                                }
);
                                __builder.CloseComponent();
                            }
                            else
                            {
                                __builder.OpenComponent<Microsoft.AspNetCore.Components.Forms.InputFile>(361);
                                __builder.AddComponentParameter(362, "class", "input-group-text");
                                __builder.AddComponentParameter(363, "accept", ".jpg,.png");
                                __builder.AddComponentParameter(364, "OnChange", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Forms.InputFileChangeEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Forms.InputFileChangeEventArgs>(this, new System.Func<Microsoft.AspNetCore.Components.Forms.InputFileChangeEventArgs, System.Threading.Tasks.Task>(SingleUploadBack))));
                                __builder.SetKey(inputFileId3);
                                __builder.AddComponentReferenceCapture(365, (__value) => {
                                    inpFileBack = (Microsoft.AspNetCore.Components.Forms.InputFile)__value;
                                }
);
                                __builder.CloseComponent();
                            }
                            __builder.CloseElement();

                            __builder.OpenElement(366, "div");
                            __builder.AddAttribute(367, "class", "row ml-2");


                            __builder.OpenElement(368, "div");

                            __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(369);
                            // UploadFileBack works on the file stored by SingleUploadBack, and
                            // isdisabBack gates the button.
                            __builder.AddComponentParameter(370, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Action<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(UploadFileBack)));
                            __builder.AddComponentParameter(371, "Disabled", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(isdisabBack));
                            __builder.AddComponentParameter(372, "CssClass", "e-success");
                            __builder.AddAttribute(373, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                                __builder2.AddContent(374, "Upload");
                            }
                            ));
                            __builder.CloseComponent();
                            __builder.CloseElement();
                            __builder.AddMarkupContent(375, "\n                                ");
                            __builder.OpenElement(376, "div");
                            __builder.AddAttribute(377, "class", "ml-2");
                            if ((selectedFiletoUploadBack != null))
                            {
                                __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(378);
                                // ClearFilesBack follows the same pattern as the other Clear
                                // buttons. The button is shown only while selectedFiletoUploadBack
                                // is set, and it disappears on the render after that field becomes
                                // null.
                                __builder.AddComponentParameter(379, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Action<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(ClearFilesBack)));
                                __builder.AddComponentParameter(380, "CssClass", "e-warning");
                                __builder.AddAttribute(381, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                                    __builder2.AddContent(382, "Clear");
                                }
                                ));
                                __builder.CloseComponent();
                            }
                            __builder.CloseElement();
                            __builder.CloseElement();

                        }
                        // The back page preview is shown from BackImage.
                        __builder.OpenElement(383, "div");
                        __builder.AddAttribute(384, "class", "row mt-2 mb-2 ml-2");
                        __builder.OpenElement(385, "img");
                        __builder.AddAttribute(386, "src", BackImage);
                        __builder.AddAttribute(387, "style", "height:100%; width:150px");
                        __builder.CloseElement();
                        __builder.CloseElement();
                    }
                    else
                    {
                        // This is the collapsed back section. Clicking it runs backClick.
                        __builder.OpenElement(388, "div");
                        __builder.AddAttribute(389, "class", "row mt-4 ml-1 mb-4");
                        __builder.OpenElement(390, "img");
                        __builder.AddAttribute(391, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Action<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(backClick)));
                        __builder.AddAttribute(392, "src", "../images/back.jpg");
                        __builder.AddAttribute(393, "alt", "back");
                        __builder.AddAttribute(394, "style", "border-radius: 5px;    width: 65px;");
                        __builder.CloseElement();
                        __builder.CloseElement();
                    }
                }

                if (isProp)
                {
                    // The images section has two independent slots, each with its own picker,
                    // Upload, Clear and Remove controls and its own preview. The first slot is
                    // backed by DescImage and the second by DescImage2.
                    if (tempVis == templateEnum.images)
                    {
                        // Both image slots sit inside this one row div, in the order: first
                        // controls column, first preview row, second controls column, second
                        // preview row. The CloseElement after the second preview ends it.
                        __builder.OpenElement(395, "div");
                        __builder.AddAttribute(396, "class", "row mt-2 ml-1");


                        __builder.OpenElement(397, "div");
                        __builder.AddAttribute(398, "class", "col mt-2 ml-1");
                        // Like the other PageData tests inside the outer block, this one always
                        // passes. It wraps only the first slot's controls, and the preview row
                        // comes after it.
                        if ((PageData != null))
                        {
                            __builder.OpenElement(399, "div");
                            __builder.AddAttribute(400, "class", "row ml-2 mt-2 mb-2");
                            if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
                            {
                                __builder.OpenComponent<Microsoft.AspNetCore.Components.Forms.InputFile>(401);
                                __builder.AddComponentParameter(402, "class", "input-group-text");
                                __builder.AddComponentParameter(403, "accept", "image/jpeg, image/png");
                                // The first slot calls SingleUploadDesc and the second calls
                                // SingleUploadDesc2. Each slot's Clear button tests its own
                                // pending field, so choosing a file in one slot never shows Clear
                                // in the other.
                                __builder.AddComponentParameter(404, "OnChange", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Forms.InputFileChangeEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Forms.InputFileChangeEventArgs>(this, new System.Func<Microsoft.AspNetCore.Components.Forms.InputFileChangeEventArgs, System.Threading.Tasks.Task>(SingleUploadDesc))));
                                // The first slot has key inputFileId4 and the second has
                                // inputFileId5, so each picker can be reset on its own.
                                __builder.SetKey(inputFileId4);
                                __builder.AddComponentReferenceCapture(405, (__value) => {
                                    inpFileDesc = (Microsoft.AspNetCore.Components.Forms.InputFile)__value;
                                }
);
                                __builder.CloseComponent();
                            }
                            else
                            {
                                __builder.OpenComponent<Microsoft.AspNetCore.Components.Forms.InputFile>(406);
                                __builder.AddComponentParameter(407, "class", "input-group-text");
                                __builder.AddComponentParameter(408, "accept", ".jpg,.png");
                                __builder.AddComponentParameter(409, "OnChange", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Forms.InputFileChangeEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Forms.InputFileChangeEventArgs>(this, new System.Func<Microsoft.AspNetCore.Components.Forms.InputFileChangeEventArgs, System.Threading.Tasks.Task>(SingleUploadDesc))));
                                __builder.SetKey(inputFileId4);
                                __builder.AddComponentReferenceCapture(410, (__value) => {
                                    inpFileDesc = (Microsoft.AspNetCore.Components.Forms.InputFile)__value;
                                }
);
                                __builder.CloseComponent();
                            }
                            __builder.CloseElement();




                            __builder.OpenElement(411, "div");
                            __builder.AddAttribute(412, "class", "row ml-2");


                            __builder.OpenElement(413, "div");

                            __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(414);
                            __builder.AddComponentParameter(415, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Action<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(UploadFileDesc)));
                            __builder.AddComponentParameter(416, "Disabled", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(isdisabDesc));
                            __builder.AddComponentParameter(417, "CssClass", "e-success");
                            __builder.AddAttribute(418, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                                __builder2.AddContent(419, "Upload");
                            }
                            ));
                            __builder.CloseComponent();
                            __builder.CloseElement();
                            __builder.AddMarkupContent(420, "\n                                        ");
                            __builder.OpenElement(421, "div");
                            __builder.AddAttribute(422, "class", "ml-2");
                            // Clear removes only the pending file. Remove, below, works on an
                            // image that is already set.
                            if ((selectedFiletoUploadDesc != null))
                            {
                                __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(423);
                                __builder.AddComponentParameter(424, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Action<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(ClearFilesDesc)));
                                __builder.AddComponentParameter(425, "CssClass", "e-warning");
                                __builder.AddAttribute(426, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                                    __builder2.AddContent(427, "Clear");
                                }
                                ));
                                __builder.CloseComponent();
                            }
                            __builder.CloseElement();

                            __builder.AddMarkupContent(428, "\n\n\n                                        ");
                            __builder.OpenElement(429, "div");
                            __builder.AddAttribute(430, "class", "ml-2");
                            // Remove appears only when DescImage holds a non-empty value. Both
                            // null and the empty string hide it.
                            if (((DescImage != "") && (DescImage != null)))
                            {
                                __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(431);
                                // removeFilesDesc acts on the image already set, not on a pending
                                // file. The Remove button and the preview both test DescImage, so
                                // they disappear together on the first render where it is null or
                                // empty.
                                __builder.AddComponentParameter(432, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Action<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(removeFilesDesc)));
                                __builder.AddComponentParameter(433, "CssClass", "e-flat");
                                __builder.AddAttribute(434, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                                    __builder2.AddContent(435, "Remove");
                                }
                                ));
                                __builder.CloseComponent();
                            }
                            __builder.CloseElement();
                            __builder.CloseElement();

                        }
                        __builder.CloseElement();
                        __builder.AddMarkupContent(436, "\n                            ");
                        __builder.OpenElement(437, "div");
                        __builder.AddAttribute(438, "class", "row mt-2 mb-2 ml-2");
                        // The preview img is left out completely when there is no image, so an
                        // empty src is never rendered.
                        if (((DescImage != "") && (DescImage != null)))
                        {
                            __builder.OpenElement(439, "img");
                            __builder.AddAttribute(440, "src", DescImage);
                            __builder.AddAttribute(441, "style", "height:100%; width:150px");
                            __builder.CloseElement();
                        }
                        __builder.CloseElement();
                        __builder.AddMarkupContent(442, "\n\n\n                            ");
                        // The second slot opens a fresh column directly after the first slot's
                        // preview row. Its controls therefore come after that preview in document
                        // order.
                        __builder.OpenElement(443, "div");
                        __builder.AddAttribute(444, "class", "col mt-2 ml-1");
                        if ((PageData != null))
                        {
                            __builder.OpenElement(445, "div");
                            __builder.AddAttribute(446, "class", "row ml-2 mt-2 mb-2");
                            if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
                            {
                                __builder.OpenComponent<Microsoft.AspNetCore.Components.Forms.InputFile>(447);
                                __builder.AddComponentParameter(448, "class", "input-group-text");
                                __builder.AddComponentParameter(449, "accept", "image/jpeg, image/png");
                                __builder.AddComponentParameter(450, "OnChange", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Forms.InputFileChangeEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Forms.InputFileChangeEventArgs>(this, new System.Func<Microsoft.AspNetCore.Components.Forms.InputFileChangeEventArgs, System.Threading.Tasks.Task>(SingleUploadDesc2))));
                                __builder.SetKey(inputFileId5);
                                __builder.AddComponentReferenceCapture(451, (__value) => {
                                    inpFileDesc2 = (Microsoft.AspNetCore.Components.Forms.InputFile)__value;
                                }
);
                                __builder.CloseComponent();
                            }
                            else
                            {
                                __builder.OpenComponent<Microsoft.AspNetCore.Components.Forms.InputFile>(452);
                                __builder.AddComponentParameter(453, "class", "input-group-text");
                                __builder.AddComponentParameter(454, "accept", ".jpg,.png");
                                __builder.AddComponentParameter(455, "OnChange", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Forms.InputFileChangeEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Forms.InputFileChangeEventArgs>(this, new System.Func<Microsoft.AspNetCore.Components.Forms.InputFileChangeEventArgs, System.Threading.Tasks.Task>(SingleUploadDesc2))));
                                __builder.SetKey(inputFileId5);
                                __builder.AddComponentReferenceCapture(456, (__value) => {
                                    inpFileDesc2 = (Microsoft.AspNetCore.Components.Forms.InputFile)__value;
                                }
);
                                __builder.CloseComponent();
                            }
                            __builder.CloseElement();




                            __builder.OpenElement(457, "div");
                            __builder.AddAttribute(458, "class", "row ml-2");


                            __builder.OpenElement(459, "div");

                            __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(460);
                            __builder.AddComponentParameter(461, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Action<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(UploadFileDesc2)));
                            // The second slot has its own enable flag, isdisabDesc2, which is
                            // separate from the first slot's flag.
                            __builder.AddComponentParameter(462, "Disabled", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(isdisabDesc2));
                            __builder.AddComponentParameter(463, "CssClass", "e-success");
                            __builder.AddAttribute(464, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                                __builder2.AddContent(465, "Upload");
                            }
                            ));
                            __builder.CloseComponent();
                            __builder.CloseElement();
                            __builder.AddMarkupContent(466, "\n                                        ");
                            __builder.OpenElement(467, "div");
                            __builder.AddAttribute(468, "class", "ml-2");
                            if ((selectedFiletoUploadDesc2 != null))
                            {
                                __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(469);
                                __builder.AddComponentParameter(470, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Action<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(ClearFilesDesc2)));
                                __builder.AddComponentParameter(471, "CssClass", "e-warning");
                                __builder.AddAttribute(472, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                                    __builder2.AddContent(473, "Clear");
                                }
                                ));
                                __builder.CloseComponent();
                            }
                            __builder.CloseElement();
                            __builder.AddMarkupContent(474, "\n\n                                        ");
                            __builder.OpenElement(475, "div");
                            __builder.AddAttribute(476, "class", "ml-2");
                            // The second slot shows Remove under the same rule as the first, based
                            // on DescImage2.
                            if (((DescImage2 != "") && (DescImage2 != null)))
                            {
                                __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(477);
                                // removeFilesDesc2 is the second slot's Remove action. Its button
                                // and the second preview share the DescImage2 test, so they appear
                                // and disappear together.
                                __builder.AddComponentParameter(478, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Action<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(removeFilesDesc2)));
                                __builder.AddComponentParameter(479, "CssClass", "e-flat");
                                __builder.AddAttribute(480, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                                    __builder2.AddContent(481, "Remove");
                                }
                                ));
                                __builder.CloseComponent();
                            }
                            __builder.CloseElement();
                            __builder.CloseElement();

                        }
                        __builder.CloseElement();

                        __builder.AddMarkupContent(482, "\n\n                            ");
                        __builder.OpenElement(483, "div");
                        __builder.AddAttribute(484, "class", "row mt-2 mb-2 ml-2");
                        // The second preview uses the same rule, and DescImage2 must be non-empty
                        // for it to render.
                        if (((DescImage2 != "") && (DescImage2 != null)))
                        {
                            __builder.OpenElement(485, "img");
                            __builder.AddAttribute(486, "src", DescImage2);
                            __builder.AddAttribute(487, "style", "height:100%; width:150px");
                            __builder.CloseElement();
                        }
                        __builder.CloseElement();
                        // This closes the row opened at the start of the images section. It has to
                        // stay after the second preview, or the second slot would fall outside the
                        // section.
                        __builder.CloseElement();
                    }
                    else
                    {
                        // This is the collapsed images section. Clicking it runs imagesClick.
                        __builder.OpenElement(488, "div");
                        __builder.AddAttribute(489, "class", "row mt-4 ml-1 mb-4");
                        __builder.OpenElement(490, "img");
                        __builder.AddAttribute(491, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Action<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(imagesClick)));
                        __builder.AddAttribute(492, "src", "../images/images.jpg");
                        __builder.AddAttribute(493, "alt", "Images");
                        __builder.AddAttribute(494, "style", "border-radius: 5px;    width: 65px;");
                        __builder.CloseElement();
                        __builder.CloseElement();
                    }
                }

                // Unlike the sections above, colours and fonts do not depend on isProp. They
                // appear in both layouts.
                if (tempVis == templateEnum.colors)
                {
                    // The two palette branches are the same apart from the column count. Mobile
                    // uses 4 columns so the 32px tiles fit a narrow screen, and desktop uses 9.
                    if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
                    {
                        // Example: if circlePaletteColors held 18 presets, this mobile branch
                        // would show them in rows of 4, which is four full rows and a fifth row of
                        // 2, while the desktop branch would show two rows of 9.
                        __builder.OpenElement(495, "div");
                        __builder.AddAttribute(496, "class", "row mt-2 ml-1");


                        __builder.OpenElement(497, "div");
                        // The column classes give the palette full width on small screens and half
                        // width from the md breakpoint up. e-circle-wrap has no rule in this
                        // pane's style block.
                        __builder.AddAttribute(498, "class", "col-xs-12 col-sm-12 col-lg-6 col-md-6 e-circle-wrap mt-3");


                        __builder.OpenComponent<Syncfusion.Blazor.Inputs.SfColorPicker>(499);
                        // Palette mode shows fixed colour tiles instead of a free picker. Inline,
                        // set below, draws those tiles directly in the pane rather than in a
                        // popup.
                        __builder.AddAttribute(500, "Mode", Syncfusion.Blazor.Inputs.ColorPickerMode.Palette);
                        // circle-palette links this picker to the circle rules in the style block.
                        // Those rules draw round 32px tiles with a 4px margin, enlarge a tile to
                        // 1.2 times its size on hover, and mark the selected tile with a white
                        // inner circle.
                        __builder.AddAttribute(501, "CssClass", "circle-palette");
                        __builder.AddAttribute(502, "ModeSwitcher", false);
                        __builder.AddAttribute(503, "Inline", true);
                        __builder.AddAttribute(504, "ShowButtons", false);
                        // 4D is a double literal passed through AddAttribute as an object. Unlike
                        // the TypeCheck calls, nothing checks its type before run time, so a
                        // mismatch with the Columns parameter would surface only when the pane
                        // renders.
                        __builder.AddAttribute(505, "Columns", 4D);
                        // The palette offers only the colours in circlePaletteColors. Mode
                        // switching and the OK and Cancel buttons are turned off, so a colour is
                        // applied as soon as it is picked.
                        __builder.AddAttribute(506, "PresetColors", circlePaletteColors);
                        // onChange runs on each palette pick, in addition to the two-way binding
                        // that writes colorValue.
                        __builder.AddAttribute(507, "ValueChange", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.ColorPickerEventArgs>(this, onChange));
                        __builder.AddAttribute(508, "Value", colorValue);
                        __builder.AddAttribute(509, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => colorValue = __value, colorValue)));
                        __builder.AddAttribute(510, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.String>>>(() => colorValue));
                        __builder.CloseComponent();
                        __builder.AddMarkupContent(511, "\n\n                            ");
                        // The text box shares colorValue with the palette, so typing a value
                        // updates the selected tile. OnInput runs on every keystroke, before the
                        // value is committed.
                        __builder.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(512);
                        // OnInput is passed as a method group, and the factory chooses the
                        // matching overload from its signature. The handler can therefore be
                        // synchronous or return a Task, and either way the pane re-renders after
                        // it.
                        __builder.AddComponentParameter(513, "Input", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.InputEventArgs>(this, OnInput));
                        // CssClass here is a member of this pane, not a literal. Whatever class
                        // string it holds is applied to the colour text box in both the mobile and
                        // desktop branches.
                        __builder.AddComponentParameter(514, "CssClass", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(CssClass));
                        __builder.AddComponentParameter(515, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(colorValue));
                        __builder.AddComponentParameter(516, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => colorValue = __value, colorValue))));
                        __builder.AddComponentParameter(517, "ValueExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.String>>>(() => colorValue));
                        __builder.CloseComponent();
                        __builder.CloseElement();
                        __builder.CloseElement();
                    }
                    else
                    {
                        __builder.OpenElement(518, "div");
                        __builder.AddAttribute(519, "class", "row mt-2 ml-1");
                        __builder.OpenElement(520, "div");
                        __builder.AddAttribute(521, "class", "col-xs-12 col-sm-12 col-lg-6 col-md-6 e-circle-wrap mt-3");


                        // The desktop picker uses its own sequence numbers but the same settings
                        // as the mobile one except Columns. A change to either branch usually has
                        // to be repeated in the other.
                        __builder.OpenComponent<Syncfusion.Blazor.Inputs.SfColorPicker>(522);
                        __builder.AddAttribute(523, "Mode", Syncfusion.Blazor.Inputs.ColorPickerMode.Palette);
                        __builder.AddAttribute(524, "CssClass", "circle-palette");
                        __builder.AddAttribute(525, "ModeSwitcher", false);
                        __builder.AddAttribute(526, "Inline", true);
                        __builder.AddAttribute(527, "ShowButtons", false);
                        __builder.AddAttribute(528, "Columns", 9D);
                        __builder.AddAttribute(529, "PresetColors", circlePaletteColors);
                        __builder.AddAttribute(530, "ValueChange", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.ColorPickerEventArgs>(this, onChange));
                        __builder.AddAttribute(531, "Value", colorValue);
                        __builder.AddAttribute(532, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => colorValue = __value, colorValue)));
                        __builder.AddAttribute(533, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.String>>>(() => colorValue));
                        __builder.CloseComponent();

                        __builder.AddMarkupContent(534, "\n\n                            ");
                        __builder.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(535);
                        __builder.AddComponentParameter(536, "Input", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.InputEventArgs>(this, OnInput));
                        __builder.AddComponentParameter(537, "CssClass", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(CssClass));
                        __builder.AddComponentParameter(538, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(colorValue));
                        __builder.AddComponentParameter(539, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => colorValue = __value, colorValue))));
                        __builder.AddComponentParameter(540, "ValueExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.String>>>(() => colorValue));
                        __builder.CloseComponent();
                        __builder.CloseElement();
                        __builder.CloseElement();
                    }


                }
                else
                {

                    // This is the collapsed colours section. Clicking it runs colorsClick.
                    __builder.OpenElement(541, "div");
                    __builder.AddAttribute(542, "class", "row mt-4 ml-1 mb-4");
                    __builder.OpenElement(543, "img");
                    // The colours thumbnail renders in both layouts, like the expanded colours
                    // section, because neither of them tests isProp.
                    __builder.AddAttribute(544, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Action<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(colorsClick)));
                    __builder.AddAttribute(545, "src", "../images/colors.jpg");
                    __builder.AddAttribute(546, "alt", "Colors");
                    __builder.AddAttribute(547, "style", "border-radius: 5px;    width: 65px;");
                    __builder.CloseElement();
                    __builder.CloseElement();
                }

                // The fonts section reads PageData.FontType and PageData.FontSize directly. It
                // relies on the outer PageData check to keep PageData non-null here.
                if (tempVis == templateEnum.fonts)
                {
                    __builder.OpenElement(548, "div");
                    __builder.AddAttribute(549, "class", "row mt-2 ml-1 mr-1");
                    // The font list maps each item's ID into PageData.FontType and shows its Text.
                    // Because FontType is a nullable int, null means no font is chosen and the
                    // placeholder shows.
                    __builder.OpenComponent<Syncfusion.Blazor.DropDowns.SfDropDownList<System.Nullable<System.Int32>, fonts>>(550);
                    // Virtualization is off, so every entry in FontsList is rendered into the
                    // popup at once. A long list is drawn in full rather than in pages.
                    __builder.AddComponentParameter(551, "EnableVirtualization", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false));
                    __builder.AddComponentParameter(552, "CssClass", "mb-2");
                    // calc(100% - 50px) makes the list 50px narrower than its row, whatever width
                    // the row has.
                    __builder.AddComponentParameter(553, "Width", "calc(100% - 50px)");
                    // FloatLabelType.Auto keeps the Font placeholder inside the box until a value
                    // is chosen or the box gains focus, and then moves it above the box.
                    __builder.AddComponentParameter(554, "FloatLabelType", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Inputs.FloatLabelType>(Syncfusion.Blazor.Inputs.FloatLabelType.Auto));
                    __builder.AddComponentParameter(555, "Placeholder", "Font");
                    // FontsList must be an enumerable of fonts. Each item needs properties named
                    // ID and Text, because the field settings below refer to them by those
                    // strings.
                    __builder.AddComponentParameter(556, "DataSource", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IEnumerable<mibetix.DocDesigner.DocDesignerPages.DetailsPages.fonts>>(FontsList));
                    __builder.AddComponentParameter(557, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Int32>>(PageData.FontType));
                    __builder.AddComponentParameter(558, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.Int32>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Int32>>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.FontType = __value, PageData.FontType))));
                    __builder.AddComponentParameter(559, "ValueExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Nullable<System.Int32>>>>(() => PageData.FontType));
                    __builder.AddAttribute(560, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                        __builder2.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListEvents<System.Nullable<System.Int32>, fonts>>(561);
                        // changeFont runs after the binding has written PageData.FontType, so the
                        // handler sees the new value.
                        __builder2.AddComponentParameter(562, "ValueChange", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.DropDowns.ChangeEventArgs<System.Nullable<System.Int32>, mibetix.DocDesigner.DocDesignerPages.DetailsPages.fonts>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<System.Nullable<System.Int32>, mibetix.DocDesigner.DocDesignerPages.DetailsPages.fonts>>(this, new System.Func<Syncfusion.Blazor.DropDowns.ChangeEventArgs<System.Nullable<System.Int32>, mibetix.DocDesigner.DocDesignerPages.DetailsPages.fonts>, System.Threading.Tasks.Task>(changeFont))));
                        __builder2.CloseComponent();
                        __builder2.AddMarkupContent(563, "\n                            ");
                        // These field names are plain strings. Renaming ID or Text on the fonts
                        // class still builds, but the list then shows no text or binds no value.
                        __builder2.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListFieldSettings>(564);
                        __builder2.AddComponentParameter(565, "Value", "ID");
                        __builder2.AddComponentParameter(566, "Text", "Text");
                        __builder2.CloseComponent();
                    }
                    ));
                    __builder.AddComponentReferenceCapture(567, (__value) => {
                        // fontDD is captured only while the fonts section is open. When the
                        // section closes the reference is left pointing at a component that is no
                        // longer rendered.
                        fontDD = (Syncfusion.Blazor.DropDowns.SfDropDownList<System.Nullable<System.Int32>, mibetix.DocDesigner.DocDesignerPages.DetailsPages.fonts>)__value;
                    }
);
                    __builder.CloseComponent();

                    __builder.CloseElement();
                    __builder.OpenElement(568, "div");
                    __builder.AddAttribute(569, "class", "row mt-2 ml-1 mr-1");
                    // Font size works the same way as font. ID goes to PageData.FontSize, Text is
                    // shown, and changeFontSize runs on each change.
                    __builder.OpenComponent<Syncfusion.Blazor.DropDowns.SfDropDownList<System.Nullable<System.Int32>, fontSizes>>(570);
                    __builder.AddComponentParameter(571, "EnableVirtualization", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false));
                    __builder.AddComponentParameter(572, "CssClass", "mb-2");
                    __builder.AddComponentParameter(573, "Width", "calc(100% - 50px)");
                    __builder.AddComponentParameter(574, "FloatLabelType", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Inputs.FloatLabelType>(Syncfusion.Blazor.Inputs.FloatLabelType.Auto));
                    __builder.AddComponentParameter(575, "Placeholder", "Font Size");
                    // fontSizesList items need the same ID and Text property names as fonts,
                    // because the field settings further down map this list by those strings too.
                    __builder.AddComponentParameter(576, "DataSource", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IEnumerable<mibetix.DocDesigner.DocDesignerPages.DetailsPages.fontSizes>>(fontSizesList));
                    __builder.AddComponentParameter(577, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Int32>>(PageData.FontSize));
                    __builder.AddComponentParameter(578, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.Int32>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Int32>>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.FontSize = __value, PageData.FontSize))));
                    __builder.AddComponentParameter(579, "ValueExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Nullable<System.Int32>>>>(() => PageData.FontSize));
                    __builder.AddAttribute(580, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                        __builder2.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListEvents<System.Nullable<System.Int32>, fontSizes>>(581);
                        __builder2.AddComponentParameter(582, "ValueChange", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.DropDowns.ChangeEventArgs<System.Nullable<System.Int32>, mibetix.DocDesigner.DocDesignerPages.DetailsPages.fontSizes>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<System.Nullable<System.Int32>, mibetix.DocDesigner.DocDesignerPages.DetailsPages.fontSizes>>(this, new System.Func<Syncfusion.Blazor.DropDowns.ChangeEventArgs<System.Nullable<System.Int32>, mibetix.DocDesigner.DocDesignerPages.DetailsPages.fontSizes>, System.Threading.Tasks.Task>(changeFontSize))));
                        __builder2.CloseComponent();
                        __builder2.AddMarkupContent(583, "\n                            ");
                        __builder2.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListFieldSettings>(584);
                        __builder2.AddComponentParameter(585, "Value", "ID");
                        __builder2.AddComponentParameter(586, "Text", "Text");
                        __builder2.CloseComponent();
                    }
                    ));
                    // fontSizeDD is replaced by a new instance each time the fonts section opens.
                    // After the section collapses it keeps pointing at the last instance, which is
                    // no longer rendered.
                    __builder.AddComponentReferenceCapture(587, (__value) => {
                        fontSizeDD = (Syncfusion.Blazor.DropDowns.SfDropDownList<System.Nullable<System.Int32>, mibetix.DocDesigner.DocDesignerPages.DetailsPages.fontSizes>)__value;
                    }
);
                    __builder.CloseComponent();
                    __builder.CloseElement();
                }
                else
                {

                    // This is the collapsed fonts section. Clicking it runs fontClick.
                    __builder.OpenElement(588, "div");
                    __builder.AddAttribute(589, "class", "row mt-4 ml-1 mb-4");
                    __builder.OpenElement(590, "img");
                    __builder.AddAttribute(591, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Action<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(fontClick)));
                    __builder.AddAttribute(592, "src", "../images/fonts.jpg");
                    __builder.AddAttribute(593, "alt", "fonts");
                    __builder.AddAttribute(594, "style", "border-radius: 5px;    width: 65px;");
                    __builder.CloseElement();
                    __builder.CloseElement();
                }



                // These two closes end the column and the row that were opened above the Design,
                // Content and Email selector. The buttons that follow therefore sit in the pane
                // root, below the editing column.
                __builder.CloseElement();

                __builder.CloseElement();

                __builder.AddMarkupContent(595, "\n\n\n        ");
                // Save, Save & Close, Delete and Confirm sit outside every tempVis and isProp
                // test, so they are present whichever section is expanded and in both layouts.
                __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(596);
                __builder.AddComponentParameter(597, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Action<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(saveTemplate)));
// Default handling of key presses is blocked on the button, so a key press never triggers Save on
// its own.
__builder.AddEventPreventDefaultAttribute(598, "onkeypress", true);
                // The type is button rather than submit, so clicking Save does not submit any
                // surrounding form.
                __builder.AddComponentParameter(599, "type", "button");
                // Only Save carries ml-2. The buttons after it are spaced by the mr-2 margin on
                // the button before them.
                __builder.AddComponentParameter(600, "CssClass", "e-success mt-2 mr-2 ml-2");
                __builder.AddAttribute(601, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                    __builder2.AddContent(602, "Save");
                }
                ));
                __builder.CloseComponent();
                __builder.AddMarkupContent(603, "\n        ");
                __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(604);
                // Save and Close has its own handler, saveCloseTemplate, and is not a call to
                // saveTemplate followed by a close.
                __builder.AddComponentParameter(605, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Action<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(saveCloseTemplate)));
__builder.AddEventPreventDefaultAttribute(606, "onkeypress", true);
                __builder.AddComponentParameter(607, "type", "button");
                __builder.AddComponentParameter(608, "CssClass", "e-success e-outline mt-2 mr-2");
                __builder.AddAttribute(609, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                    // The label is added as markup. A bare ampersand followed by a space is shown
                    // by the browser as a literal & character.
                    __builder2.AddMarkupContent(610, "Save & Close");
                }
                ));
                __builder.CloseComponent();
                // Delete is offered only for a stored template, meaning one whose TemplateID is
                // not 0, and only while no delete is pending. When delTemps is set, Confirm takes
                // its place, so deleting takes two clicks.
                if ((!delTemps && (PageData.TemplateID != 0)))
                {
                    // Example: a template whose TemplateID is 0 shows no Delete button. Once its
                    // TemplateID is non-zero and delTemps is false, Delete appears, and when
                    // delTemps becomes true the next render shows Confirm in its place.
                    __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(611);
                    __builder.AddComponentParameter(612, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Action<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(deleteTemplate)));
__builder.AddEventPreventDefaultAttribute(613, "onkeypress", true);
                    __builder.AddComponentParameter(614, "type", "button");
                    __builder.AddComponentParameter(615, "CssClass", "e-danger  e-flat mt-2");
                    __builder.AddAttribute(616, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                        __builder2.AddContent(617, "Delete");
                    }
                    ));
                    __builder.CloseComponent();
                }
                // Confirm runs confirmDeleteTemplate. It stays visible for as long as delTemps is
                // true.
                if (delTemps)
                {
                    // Confirm's test reads only delTemps, so Confirm renders whatever TemplateID
                    // holds. Clearing delTemps is what brings back Delete, or no button at all
                    // when TemplateID is 0.
                    __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(618);
                    __builder.AddComponentParameter(619, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Action<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(confirmDeleteTemplate)));
__builder.AddEventPreventDefaultAttribute(620, "onkeypress", true);
                    __builder.AddComponentParameter(621, "type", "button");
                    __builder.AddComponentParameter(622, "CssClass", "e-danger  e-flat mt-2");
                    __builder.AddAttribute(623, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                        __builder2.AddContent(624, "Confirm");
                    }
                    ));
                    __builder.CloseComponent();
                }
                // This closes the pane root opened inside the PageData check. Everything after it
                // renders even when PageData is null.
                __builder.CloseElement();
            }
            // This style block is global and not scoped to the component. Its html and body rules
            // turn off page scrolling wherever the pane is shown, and the circle-palette rules
            // style the palette tiles as 32px circles.
            __builder.AddMarkupContent(625, "<style>\n    html,\n    body,\n    #container {\n        height: 100%;\n        overflow: hidden;\n        width: 100%;\n    }\n\n\n    tempInvis {\n        visibility: hidden;\n    }\n\n    .DialogClassEstDesD {\n        max-width: 1600px;\n    }\n\n    #defaultDialog table,\n    #defaultDialog th,\n    #defaultDialog td {\n        border: 1px solid #D8D8D8;\n        border-collapse: collapse;\n    }\n    .wizard-title {\n        color: white;\n    }\n\n\n\n    #container {\n        height: 365px;\n    }\n\n    #defaultDialog .e-dialog .e-footer-content {\n        padding: 0px 10px 10px;\n    }\n\n\n    .ToastTop {\n        background-color: forestgreen !important;\n    }\n\n    .ToastTopE {\n        background-color: orangered !important;\n    }\n\n    #target {\n        min-height: 450px;\n        height: 100%;\n    }\n\n    .e-dialog .e-dlgcontent {\n        padding: 10px 16px 10px;\n    }\n\n    .e-radio + label .e-label {\n        line-height: 18px;\n    }\n\n    td {\n        padding: 4px;\n    }\n\n      .circle-palette .e-container .e-palette .e-tile.e-selected,\n    .rounded-palette .e-container .e-palette .e-tile.e-selected,\n    .square-palette .e-container .e-palette .e-tile.e-selected,\n    .scroll-palette .e-container .e-palette .e-tile.e-selected {\n        outline: none;\n    }\n\n\n      .circle-palette .e-container .e-palette .e-tile {\n        border: 0;\n        height: 32px;\n        width: 32px;\n        border-radius: 20px;\n        margin: 4px;\n    }\n    .mobile .circle-palette .e-container .e-palette .e-tile {\n        height: 32px;\n        width: 32px;\n    }\n\n    .circle-palette .e-container .e-palette .e-tile:hover {\n        box-shadow: none;\n        transform: scale(1.2);\n        transition: transform .2s ease-out;\n    }\n    .circle-palette .e-container .e-palette .e-tile::before {\n        content: '';\n        height: 32px;\n        width: 32px;\n        border-radius: 20px;\n        display: inline-block;\n        transform: scale(0);\n        transition: transform 1.2s ease-in;\n    }\n    .circle-palette .e-container .e-palette .e-tile.e-selected::before {\n        transform: scale(0.8);\n        background-color: #fff;\n        transition: transform .2s ease-out;\n    }\n    .circle-palette .e-container,\n    .scroll-palette .e-container {\n        background-color: transparent;\n        border-color: transparent;\n        box-shadow: none;\n    }\n\n</style>");
        }
    }
}
