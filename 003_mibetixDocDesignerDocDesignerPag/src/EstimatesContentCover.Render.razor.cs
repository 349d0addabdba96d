/*
 * Renders the estimate designer's editing panel from component state on every render pass; apart
 * from the references it captures, it keeps no state of its own. Three toasts, an alert dialog, a
 * spinner and a style block are always emitted, while the editing panel waits for PageData. Inside
 * the panel tempVis picks one section, and isProp, JobID, aistatus, tsstatus and several show-more
 * flags decide which rows that section gets. An edit follows a fixed path: the control's change
 * callback writes a PageData member, a ValueChange lambda hands the same PageData object to a
 * section callback, and because each EventCallback names this component as receiver, the panel
 * then re-renders and reads the new values. Save, Save & Close and a two-step Delete/Confirm pair
 * sit below the sections and pass clicks to the component's own handlers.
 */
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Notifications;
using System.ComponentModel.DataAnnotations;
using Syncfusion.Blazor.Popups;
using System.Collections.Generic;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.RichTextEditor;
using System.IO;
using Blazored.LocalStorage;
using Syncfusion.Blazor.SplitButtons;
using System.Text.Json;
using Syncfusion.Blazor.Inputs;
using SixLabors.ImageSharp.PixelFormats;
using SixLabors.ImageSharp;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using System.Net.Http.Json;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using Syncfusion.Blazor.Spinner;

namespace mibetix.DocDesigner.DocDesignerPages.DetailsPages
{
    public partial class EstimatesContentCover : ComponentBase
    {

        /// <summary>
        /// Builds the whole designer panel. Every edit control writes straight into PageData
        /// through its two-way binding, and then calls the matching section callback (setCoverPage,
        /// setIntroductionPage, setQuoteItemsPage, setSummaryPage, setTermsPage or setBackPage)
        /// with the same PageData. Whoever supplies that callback sees each change as soon as it is
        /// made. Only one section's controls render at a time, chosen by tempVis.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // This first toast is captured as ToastObjC and shows ToastContentC under the title
            // "Copy to clipboard". Its content is read on each render, so set ToastContentC before
            // the toast is shown.
            __builder.OpenComponent<Syncfusion.Blazor.Notifications.SfToast>(0);
            // The clipboard toast is the only one with its own title; the other two both say Info
            // and differ only in colour class and content field.
            __builder.AddComponentParameter(1, "Title", "Copy to clipboard");
            // RuntimeHelpers.TypeCheck<T> hands its argument back unchanged. Its only job is to
            // make C# confirm that the value already is a T, so a field whose type drifts becomes
            // a type error instead of a parameter mismatch at run time. Every typed parameter in
            // this method is wrapped the same way, so the wrapper can be ignored when reading what
            // is passed.
            __builder.AddComponentParameter(2, "Timeout", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(1500));
            // Icon takes a CSS class name rather than an image source. All three toasts pass the
            // same class, so a reader tells them apart by title, content and background colour
            // rather than by icon.
            __builder.AddComponentParameter(3, "Icon", "e-meeting");
            __builder.AddComponentParameter(4, "Content", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ToastContentC));
            // This ChildContent carries settings, not visible text. The animation and position
            // children configure their parent toast and draw nothing themselves. The lambda's
            // builder parameter is named __builder2 so it does not shadow the outer __builder, and
            // each deeper level adds one to the number.
            __builder.AddAttribute(5, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                // The animation settings component groups a show and a hide animation; each is its
                // own child component with one Effect parameter, and no Duration is passed, so the
                // library's default length applies.
                __builder2.OpenComponent<Syncfusion.Blazor.Notifications.ToastAnimationSettings>(6);
                __builder2.AddAttribute(7, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<Syncfusion.Blazor.Notifications.ToastShowAnimationSettings>(8);
                    // FadeIn is the effect used when the toast opens. The second and third toasts
                    // repeat this exact pair of effects, so changing one toast's animation does
                    // not change the others.
                    __builder3.AddComponentParameter(9, "Effect", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Notifications.ToastEffect>(Syncfusion.Blazor.Notifications.ToastEffect.FadeIn));
                    __builder3.CloseComponent();
                    // Whitespace copied from the markup between the two animation tags. It becomes
                    // a text node with no visible effect, but it has its own sequence number,
                    // which keeps the frames after it aligned from one render to the next.
                    __builder3.AddMarkupContent(10, "\n        ");
                    __builder3.OpenComponent<Syncfusion.Blazor.Notifications.ToastHideAnimationSettings>(11);
                    // FadeOut is the effect used when the toast closes, whether the timeout ends
                    // it or code hides it.
                    __builder3.AddComponentParameter(12, "Effect", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Notifications.ToastEffect>(Syncfusion.Blazor.Notifications.ToastEffect.FadeOut));
                    __builder3.CloseComponent();
                    
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(13, "\n    ");
                // ToastPosition is a settings child like the animation block. Only X is given, so
                // the vertical placement is whatever the toast uses by default.
                __builder2.OpenComponent<Syncfusion.Blazor.Notifications.ToastPosition>(14);
                __builder2.AddComponentParameter(15, "X", "Right");
                __builder2.CloseComponent();
                
            }
            ));
            // The captured reference is only assigned after the first render. Any code that calls
            // ToastObjC before then will find it null.
            __builder.AddComponentReferenceCapture(16, (__value) => {
                // The capture delegate receives the instance as object, and the cast holds because
                // this capture frame belongs to the SfToast opened with sequence 0. Moving the
                // capture into a different component's frame would capture that component instead,
                // and the cast would throw.
                ToastObjC = (Syncfusion.Blazor.Notifications.SfToast)__value;
            }
            );
            // Closes the first toast. Everything between OpenComponent and this call, meaning the
            // parameters, the child content and the reference capture, belongs to that toast.
            // Blazor rejects an attribute that does not directly follow its open frame, so
            // parameters cannot be appended after this line.
            __builder.CloseComponent();
            __builder.AddMarkupContent(17, "\n\n\n");
            // This second toast is captured as ToastObj and uses the ToastTop class. The style
            // block at the end paints that class forest green.
            __builder.OpenComponent<Syncfusion.Blazor.Notifications.SfToast>(18);
            // This toast and the third share the title Info. Which one a user sees depends on
            // whether the component calls ToastObj or ToastObjE, and the CssClass decides whether
            // the box comes out forest green or orange-red.
            __builder.AddComponentParameter(19, "Title", "Info");
            __builder.AddComponentParameter(20, "CssClass", "ToastTop");
            __builder.AddComponentParameter(21, "Timeout", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(1500));
            // ShowCloseButton and ShowProgressBar are set on this toast and the third but not on
            // the clipboard toast, which therefore falls back to the toast's own defaults for
            // both.
            __builder.AddComponentParameter(22, "ShowCloseButton", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            __builder.AddComponentParameter(23, "ShowProgressBar", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            __builder.AddComponentParameter(24, "Icon", "e-meeting");
            // ToastContent is a separate field from ToastContentC and ToastContentE, so each toast
            // keeps its own message, and setting one never changes what another displays.
            __builder.AddComponentParameter(25, "Content", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ToastContent));
            __builder.AddAttribute(26, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenComponent<Syncfusion.Blazor.Notifications.ToastAnimationSettings>(27);
                __builder2.AddAttribute(28, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<Syncfusion.Blazor.Notifications.ToastShowAnimationSettings>(29);
                    __builder3.AddComponentParameter(30, "Effect", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Notifications.ToastEffect>(Syncfusion.Blazor.Notifications.ToastEffect.FadeIn));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(31, "\n        ");
                    __builder3.OpenComponent<Syncfusion.Blazor.Notifications.ToastHideAnimationSettings>(32);
                    __builder3.AddComponentParameter(33, "Effect", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Notifications.ToastEffect>(Syncfusion.Blazor.Notifications.ToastEffect.FadeOut));
                    __builder3.CloseComponent();
                    
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(34, "\n    ");
                __builder2.OpenComponent<Syncfusion.Blazor.Notifications.ToastPosition>(35);
                // Same right-hand X position as the first toast, again with no Y, so all three
                // toasts appear on the same side.
                __builder2.AddComponentParameter(36, "X", "Right");
                __builder2.CloseComponent();
                
            }
            ));
            // ToastObj is assigned when the component renders. It is null until then.
            __builder.AddComponentReferenceCapture(37, (__value) => {
                ToastObj = (Syncfusion.Blazor.Notifications.SfToast)__value;
            }
            );
            __builder.CloseComponent();
            __builder.AddMarkupContent(38, "\n\n");
            // This third toast is captured as ToastObjE and uses the ToastTopE class, which the
            // style block paints orange-red. All three toasts share the 1500 ms timeout and sit on
            // the right.
            __builder.OpenComponent<Syncfusion.Blazor.Notifications.SfToast>(39);
            // Third toast, captured as ToastObjE. Apart from the class and content field, its
            // parameters match the second toast exactly, so the two stay interchangeable in
            // behaviour and differ only in how they look.
            __builder.AddComponentParameter(40, "Title", "Info");
            // ToastTopE is the only parameter that makes this toast look different from the
            // second. Both colours depend on the !important rules in the style block overriding
            // the theme background, so renaming a class here without renaming its rule loses the
            // colour.
            __builder.AddComponentParameter(41, "CssClass", "ToastTopE");
            __builder.AddComponentParameter(42, "Timeout", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(1500));
            __builder.AddComponentParameter(43, "ShowCloseButton", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            __builder.AddComponentParameter(44, "ShowProgressBar", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            __builder.AddComponentParameter(45, "Icon", "e-meeting");
            // ToastContentE is read at render time, like the other two content fields. A handler
            // that sets it therefore needs a render to happen before the toast shows the new text.
            __builder.AddComponentParameter(46, "Content", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ToastContentE));
            __builder.AddAttribute(47, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenComponent<Syncfusion.Blazor.Notifications.ToastAnimationSettings>(48);
                __builder2.AddAttribute(49, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<Syncfusion.Blazor.Notifications.ToastShowAnimationSettings>(50);
                    __builder3.AddComponentParameter(51, "Effect", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Notifications.ToastEffect>(Syncfusion.Blazor.Notifications.ToastEffect.FadeIn));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(52, "\n        ");
                    __builder3.OpenComponent<Syncfusion.Blazor.Notifications.ToastHideAnimationSettings>(53);
                    __builder3.AddComponentParameter(54, "Effect", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Notifications.ToastEffect>(Syncfusion.Blazor.Notifications.ToastEffect.FadeOut));
                    __builder3.CloseComponent();
                    
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(55, "\n    ");
                __builder2.OpenComponent<Syncfusion.Blazor.Notifications.ToastPosition>(56);
                __builder2.AddComponentParameter(57, "X", "Right");
                __builder2.CloseComponent();
                
            }
            ));
            // ToastObjE is assigned on render, the same way as the other two toast references.
            __builder.AddComponentReferenceCapture(58, (__value) => {
                ToastObjE = (Syncfusion.Blazor.Notifications.SfToast)__value;
            }
            );
            __builder.CloseComponent();
            __builder.AddMarkupContent(59, "\n\n");
            // diagClosedAlert receives the bool the alert dialog passes back when it closes.
            // AlertDialogs stays null until the first render has run.
            __builder.OpenComponent<mibetix.UIComponents.Components.GenericControls.Dialogs.AlertDialog>(60);
            // diagClosedAlert is passed where an Action<bool> is expected, so it must be a method
            // that takes one bool and returns void; a method returning Task would not convert to
            // this parameter's type.
            __builder.AddComponentParameter(61, "dialogClosed", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Action<System.Boolean>>(diagClosedAlert));
            __builder.AddComponentReferenceCapture(62, (__value) => {
                AlertDialogs = (mibetix.UIComponents.Components.GenericControls.Dialogs.AlertDialog)__value;
            }
            );
            __builder.CloseComponent();
            // The empty containerSpin div is emitted whether or not PageData has loaded. The
            // spinner below is emitted on the same terms.
            __builder.AddMarkupContent(63, "\n\n\n<div id=\"containerSpin\"></div>\n");
            // The spinner has ZIndex 2022 and the overlaybg class, which is fixed-position at 110%
            // height. Together they let it cover the whole page while it is shown through
            // SpinnerObj.
            __builder.OpenComponent<Syncfusion.Blazor.Spinner.SfSpinner>(64);
            // Size is passed as the string "80", not a number. The spinner reads it as its size,
            // while the overlaybg class sizes the dark backdrop separately.
            __builder.AddComponentParameter(65, "Size", "80");
            __builder.AddComponentParameter(66, "CssClass", "e-spin-overlay overlaybg");
            __builder.AddComponentParameter(67, "ZIndex", "2022");
            __builder.AddAttribute(68, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                // SpinnerTemplates swaps the spinner's default graphic for the CubeLoader
                // component, which is opened here with no parameters. The Template parameter is a
                // render fragment, so CubeLoader is built by the spinner and not by this panel.
                __builder2.OpenComponent<Syncfusion.Blazor.Spinner.SpinnerTemplates>(69);
                __builder2.AddAttribute(70, "Template", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.CubeLoader>(71);
                    __builder3.CloseComponent();
                    
                }
                ));
                __builder2.CloseComponent();
                
            }
            ));
            // SpinnerObj is captured here. Code that shows or hides the spinner before the first
            // render would find it null.
            __builder.AddComponentReferenceCapture(72, (__value) => {
                SpinnerObj = (Syncfusion.Blazor.Spinner.SfSpinner)__value;
            }
            );
            __builder.CloseComponent();
 // Everything from here to the closing div needs PageData. While it is null, only the toasts,
 // dialog, spinner and styles render. That also keeps the PageData.TemplateID test near the end
 // from running against null.
 if (PageData != null)
{
            // Outermost wrapper of the editing panel. It is opened here and closed only after the
            // delete buttons, so every open frame inside the PageData test must be closed before
            // that final CloseElement. max-height 1000px limits the pane's height, and the style
            // block sets overflow hidden on html and body.
            __builder.OpenElement(73, "div");
            __builder.AddAttribute(74, "class", "col");
            __builder.AddAttribute(75, "style", "max-height:1000px");
            __builder.AddAttribute(76, "id", "targetEstimatesCoverPane");
            // A row fixed at 440px wide, which keeps every section's controls in a narrow column.
            // It closes after the last section and before the save buttons, so the buttons sit
            // outside this width limit.
            __builder.OpenElement(77, "div");
            __builder.AddAttribute(78, "class", "row ml-1");
            __builder.AddAttribute(79, "style", "width: 440px;");
            // Column with no left padding that holds the toggle row and the body of whichever
            // section is shown. Its matching close comes straight after the back section, before
            // the row above it closes.
            __builder.OpenElement(80, "div");
            __builder.AddAttribute(81, "class", "col pl-0");
            // Row holding only the button group. It closes right after the group, so the section
            // content that follows is a sibling of this row, not a child of it.
            __builder.OpenElement(82, "div");
            __builder.AddAttribute(83, "class", "row mb-4 ml-2 mt-3");
            // In Multiple mode the three buttons toggle independently. Each Selected flag is
            // two-way bound to desSelected, conSelected or emSelected, and each onchange also
            // calls desChange, conChange or emChange.
            __builder.OpenComponent<Syncfusion.Blazor.SplitButtons.SfButtonGroup>(84);
            // In Multiple mode each button keeps its own state, so Design, Content and Email can
            // all be selected at once. In Single mode selecting one would clear the others, and
            // the three bound flags would no longer change independently.
            __builder.AddComponentParameter(85, "Mode", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.SplitButtons.SelectionMode>(Syncfusion.Blazor.SplitButtons.SelectionMode.Multiple));
            __builder.AddAttribute(86, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenComponent<Syncfusion.Blazor.SplitButtons.ButtonGroupButton>(87);
                // onchange gets an EventCallback of ChangeEventArgs built from desChange.
                // EventCallback.Factory.Create accepts a method with no parameter or with one
                // ChangeEventArgs parameter, returning void or Task, so desChange may take any of
                // those shapes.
                __builder2.AddComponentParameter(88, "onchange", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, desChange));
                // Selected is read from desSelected on every render. A handler that changes
                // desSelected from code therefore moves the button's state at the next render,
                // without any click.
                __builder2.AddComponentParameter(89, "Selected", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(desSelected));
                // The SelectedChanged callback writes desSelected before Blazor re-renders.
                // Because of that, desChange can read the new value.
                __builder2.AddComponentParameter(90, "SelectedChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Boolean>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => desSelected = __value, desSelected))));
                __builder2.AddAttribute(91, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.AddContent(92, "Design");
                    
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(93, "\n                                ");
                __builder2.OpenComponent<Syncfusion.Blazor.SplitButtons.ButtonGroupButton>(94);
                // conChange receives the same ChangeEventArgs shape as desChange. The buttons
                // render in the order they are opened here: Design, Content, Email.
                __builder2.AddComponentParameter(95, "onchange", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, conChange));
                __builder2.AddComponentParameter(96, "Selected", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(conSelected));
                __builder2.AddComponentParameter(97, "SelectedChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Boolean>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => conSelected = __value, conSelected))));
                __builder2.AddAttribute(98, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.AddContent(99, "Content");
                    
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(100, "\n                                ");
                __builder2.OpenComponent<Syncfusion.Blazor.SplitButtons.ButtonGroupButton>(101);
                // emChange is the third toggle handler. All three buttons name this component as
                // receiver, so each click is followed by a re-render of the whole panel, not just
                // the button group.
                __builder2.AddComponentParameter(102, "onchange", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, emChange));
                __builder2.AddComponentParameter(103, "Selected", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(emSelected));
                __builder2.AddComponentParameter(104, "SelectedChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Boolean>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => emSelected = __value, emSelected))));
                __builder2.AddAttribute(105, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.AddContent(106, "Email");
                    
                }
                ));
                __builder2.CloseComponent();
                
            }
            ));
            __builder.CloseComponent();
            // Closes the mb-4 row opened for the button group. The section blocks below sit inside
            // the col pl-0 div, after this row.
            __builder.CloseElement();
             // templateSections.none shows only the hint text. It is the state before a section is
             // picked.
             if (tempVis == templateSections.none)
            {
                // The hint is one static markup frame. Its whole HTML string sits under the single
                // sequence number 107, so the text can change without renumbering anything.
                __builder.AddMarkupContent(107, "<div class=\"row mb-4 ml-1\"><div class=\"col pl-0\"><span style=\"font-size:medium\">Click the pencils to start editing.</span></div></div>");
            }
            // Cover section. The isProp branches decide which fields appear, and some checkboxes
            // reuse the same PageData field under a different label depending on isProp.
            if (tempVis == templateSections.cover)
            {
                // Row for the cover visibility checkbox. Each row in the sections holds one
                // checkbox, sometimes followed by a text box or an editor on the same line.
                __builder.OpenElement(108, "div");
                __builder.AddAttribute(109, "class", "row mt-2 ml-1");
                // The checkbox is generic over bool? so it can bind the nullable PageData flags
                // directly. A plain bool checkbox would need a conversion for every flag in this
                // panel.
                __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfCheckBox<System.Nullable<System.Boolean>>>(110);
                // ValueChange fires after CheckedChanged has already written
                // PageData.CoverVisible. That ordering means setCoverPage receives the updated
                // value.
                __builder.AddComponentParameter(111, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>(this, () => { setCoverPage.Invoke(PageData); })));
                __builder.AddComponentParameter(112, "Label", "Section visible");
                // LabelPosition.Before puts the label text ahead of the box. Only the Section
                // visible checkboxes set it, so they look different from the option checkboxes
                // below, which keep the default position.
                __builder.AddComponentParameter(113, "LabelPosition", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Buttons.LabelPosition>(Syncfusion.Blazor.Buttons.LabelPosition.Before));
                // Checked reads PageData.CoverVisible at render time. A null value is passed
                // through unchanged, because the checkbox's value type is bool?.
                __builder.AddComponentParameter(114, "Checked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(PageData.CoverVisible));
                // CheckedChanged assigns the value the checkbox reports straight into
                // PageData.CoverVisible. Nothing here turns null into false, so the stored value
                // is exactly what the checkbox sends.
                __builder.AddComponentParameter(115, "CheckedChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.Boolean>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Boolean>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.CoverVisible = __value, PageData.CoverVisible))));
                // CheckedExpression gives the bound member as an expression tree. It matters only
                // when an EditContext is cascaded to the checkbox, where it names the field for
                // validation and change tracking.
                __builder.AddComponentParameter(116, "CheckedExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Nullable<System.Boolean>>>>(() => PageData.CoverVisible));
                __builder.CloseComponent();
                // Closes the visibility row. Each isProp block that follows opens its own row, so
                // the cover rows can be added or removed without touching this one.
                __builder.CloseElement();
                 // The row div is always emitted when isProp is true. The Show Logo checkbox
                 // inside it appears only when company.SubscriptionStatus is nonzero, so with a
                 // zero status the row renders empty.
                 if (isProp)
                {
                    __builder.OpenElement(117, "div");
                    __builder.AddAttribute(118, "class", "row mt-2 ml-1");
                     // company must be non-null here whenever the cover section is shown with
                     // isProp set, or this line throws during render.
                     if (company.SubscriptionStatus != 0)
                    {
                        // Show Logo reports through setCoverPage like the other cover rows. It
                        // binds LogoVis, the same member that the Due Date checkbox binds when
                        // isProp is false.
                        __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfCheckBox<System.Nullable<System.Boolean>>>(119);
                        __builder.AddComponentParameter(120, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>(this, () => { setCoverPage.Invoke(PageData); })));
                        __builder.AddComponentParameter(121, "Label", "Show Logo");
                        __builder.AddComponentParameter(122, "Checked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(PageData.LogoVis));
                        __builder.AddComponentParameter(123, "CheckedChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.Boolean>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Boolean>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.LogoVis = __value, PageData.LogoVis))));
                        __builder.AddComponentParameter(124, "CheckedExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Nullable<System.Boolean>>>>(() => PageData.LogoVis));
                        __builder.CloseComponent();
                    }
                    // This close runs whether or not the SubscriptionStatus test passed, which
                    // keeps the open and close calls balanced. A return or throw between the open
                    // and this close would leave the row frame open.
                    __builder.CloseElement();
                }
                else
                {
                    // Uses sequences 125 to 132, which differ from the isProp branch's 117 to 124.
                    // Because the numbers differ, flipping isProp makes Blazor throw away one
                    // checkbox and build the other, rather than updating the same instance with a
                    // new label.
                    __builder.OpenElement(125, "div");
                    __builder.AddAttribute(126, "class", "row mt-2 ml-1");
                    __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfCheckBox<System.Nullable<System.Boolean>>>(127);
                    __builder.AddComponentParameter(128, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>(this, () => { setCoverPage.Invoke(PageData); })));
                    // Worked example: with isProp false, ticking Due Date sets PageData.LogoVis to
                    // true. If isProp later becomes true and SubscriptionStatus is nonzero, Show
                    // Logo renders already ticked, because both labels are bound to LogoVis.
                    __builder.AddComponentParameter(129, "Label", "Due Date");
                    __builder.AddComponentParameter(130, "Checked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(PageData.LogoVis));
                    __builder.AddComponentParameter(131, "CheckedChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.Boolean>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Boolean>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.LogoVis = __value, PageData.LogoVis))));
                    __builder.AddComponentParameter(132, "CheckedExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Nullable<System.Boolean>>>>(() => PageData.LogoVis));
                    __builder.CloseComponent();
                    __builder.CloseElement();
                }
                 // The Reference Prefix checkbox and its text box appear only when isProp is true.
                 // Both report through setCoverPage.
                 if (isProp)
                {
                    // A row holding both the Reference Prefix flag and its text box, so the two
                    // sit side by side and appear or disappear together under isProp.
                    __builder.OpenElement(133, "div");
                    __builder.AddAttribute(134, "class", "row mt-2 ml-1");
                    __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfCheckBox<System.Nullable<System.Boolean>>>(135);
                    __builder.AddComponentParameter(136, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>(this, () => { setCoverPage.Invoke(PageData); })));
                    __builder.AddComponentParameter(137, "Label", "Reference Prefix");
                    // ShowReference stores only whether the prefix is on. The prefix text itself
                    // lives in the separate ShowReferenceText member, which the text box below
                    // edits.
                    __builder.AddComponentParameter(138, "Checked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(PageData.ShowReference));
                    __builder.AddComponentParameter(139, "CheckedChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.Boolean>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Boolean>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.ShowReference = __value, PageData.ShowReference))));
                    __builder.AddComponentParameter(140, "CheckedExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Nullable<System.Boolean>>>>(() => PageData.ShowReference));
                    __builder.CloseComponent();
                    __builder.AddMarkupContent(141, "\n                         \n                         ");
                    // Text box for the prefix. Nothing here checks the text, so an empty or null
                    // string is stored exactly as given.
                    __builder.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(142);
                    // SfTextBox raises ValueChange when an edit is committed, not on every
                    // keystroke. ValueChanged writes ShowReferenceText first, so the callback
                    // receives the new text.
                    __builder.AddComponentParameter(143, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Inputs.ChangedEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.ChangedEventArgs>(this, () => { setCoverPage.Invoke(PageData); })));
                    // Value is re-read from ShowReferenceText on each render, so a change made to
                    // that member by any handler shows in the box once the panel re-renders.
                    __builder.AddComponentParameter(144, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(PageData.ShowReferenceText));
                    __builder.AddComponentParameter(145, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.ShowReferenceText = __value, PageData.ShowReferenceText))));
                    __builder.AddComponentParameter(146, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.String>>>(() => PageData.ShowReferenceText));
                    __builder.CloseComponent();
                    __builder.CloseElement();
                }
                 if (isProp)
                {
                    // Description row: the ShowDescription flag plus the cover description text in
                    // ShowDescriptionCov. Both appear only when isProp is set; when it is cleared
                    // they cannot be edited here, but their values stay in PageData.
                    __builder.OpenElement(147, "div");
                    __builder.AddAttribute(148, "class", "row mt-2 ml-1");
                    __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfCheckBox<System.Nullable<System.Boolean>>>(149);
                    __builder.AddComponentParameter(150, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>(this, () => { setCoverPage.Invoke(PageData); })));
                    __builder.AddComponentParameter(151, "Label", "Description");
                    __builder.AddComponentParameter(152, "Checked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(PageData.ShowDescription));
                    __builder.AddComponentParameter(153, "CheckedChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.Boolean>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Boolean>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.ShowDescription = __value, PageData.ShowDescription))));
                    __builder.AddComponentParameter(154, "CheckedExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Nullable<System.Boolean>>>>(() => PageData.ShowDescription));
                    __builder.CloseComponent();
                    __builder.AddMarkupContent(155, "\n                         \n                       ");
                    // The cover description is a single-line text box, while the introduction,
                    // items, summary and terms descriptions use rich text editors. This one
                    // therefore stores a plain string, not HTML.
                    __builder.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(156);
                    __builder.AddComponentParameter(157, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Inputs.ChangedEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.ChangedEventArgs>(this, () => { setCoverPage.Invoke(PageData); })));
                    __builder.AddComponentParameter(158, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(PageData.ShowDescriptionCov));
                    __builder.AddComponentParameter(159, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.ShowDescriptionCov = __value, PageData.ShowDescriptionCov))));
                    __builder.AddComponentParameter(160, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.String>>>(() => PageData.ShowDescriptionCov));
                    __builder.CloseComponent();
                    __builder.CloseElement();
                }
                 if (isProp)
                {
                    // Company Name, and the Ship To checkbox shown when isProp is false, both bind
                    // PageData.ShowCompanyName. The two branches use different sequence numbers,
                    // so switching isProp rebuilds the checkbox but keeps the stored flag.
                    __builder.OpenElement(161, "div");
                    __builder.AddAttribute(162, "class", "row mt-2 ml-1");
                    __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfCheckBox<System.Nullable<System.Boolean>>>(163);
                    __builder.AddComponentParameter(164, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>(this, () => { setCoverPage.Invoke(PageData); })));
                    __builder.AddComponentParameter(165, "Label", "Company Name");
                    __builder.AddComponentParameter(166, "Checked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(PageData.ShowCompanyName));
                    __builder.AddComponentParameter(167, "CheckedChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.Boolean>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Boolean>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.ShowCompanyName = __value, PageData.ShowCompanyName))));
                    __builder.AddComponentParameter(168, "CheckedExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Nullable<System.Boolean>>>>(() => PageData.ShowCompanyName));
                    __builder.CloseComponent();
                    __builder.CloseElement();
                }
                else
                {
                    __builder.OpenElement(169, "div");
                    __builder.AddAttribute(170, "class", "row mt-2 ml-1");
                    __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfCheckBox<System.Nullable<System.Boolean>>>(171);
                    __builder.AddComponentParameter(172, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>(this, () => { setCoverPage.Invoke(PageData); })));
                    // Worked example: ticking Ship To while isProp is false stores ShowCompanyName
                    // as true, and that same true value is what Company Name shows after isProp
                    // becomes true.
                    __builder.AddComponentParameter(173, "Label", "Ship To");
                    __builder.AddComponentParameter(174, "Checked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(PageData.ShowCompanyName));
                    __builder.AddComponentParameter(175, "CheckedChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.Boolean>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Boolean>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.ShowCompanyName = __value, PageData.ShowCompanyName))));
                    __builder.AddComponentParameter(176, "CheckedExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Nullable<System.Boolean>>>>(() => PageData.ShowCompanyName));
                    __builder.CloseComponent();
                    __builder.CloseElement();
                }
                 // The SHOW MORE OPTIONS link appears only when isProp is true. It calls
                 // showMoreOptionsCovM, which controls showMoreOptionsCov.
                 if (isProp)
                {
                    // Link row with an mb-2 bottom margin. The anchor has no href, so a click does
                    // nothing but run its onclick handler, with no navigation.
                    __builder.OpenElement(177, "div");
                    __builder.AddAttribute(178, "class", "row mt-2 ml-1 mb-2");
                    __builder.OpenElement(179, "a");
                    // The click handler wraps showMoreOptionsCovM in an Action, so the
                    // MouseEventArgs are dropped. Because the receiver is this, the panel
                    // re-renders after the call, and the showMoreOptionsCov test below sees the
                    // new value at once.
                    __builder.AddAttribute(180, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Action(() => showMoreOptionsCovM())));
                    __builder.AddContent(181, "SHOW MORE OPTIONS");
                    __builder.CloseElement();
                    __builder.CloseElement();
                     // The extra cover options render only while showMoreOptionsCov is true. Their
                     // values stay in PageData while they are hidden.
                     if (showMoreOptionsCov)
                    {
                        // First extra row: the Created By flag, with its free text in
                        // CreatedByText. Its check sits inside both the isProp test and the
                        // showMoreOptionsCov test.
                        __builder.OpenElement(182, "div");
                        __builder.AddAttribute(183, "class", "row mt-2 ml-1");
                        __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfCheckBox<System.Nullable<System.Boolean>>>(184);
                        // The Created By and Expiration Date checkboxes call setBackPage, not
                        // setCoverPage. The Created By text box, by contrast, calls setCoverPage.
                        __builder.AddComponentParameter(185, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>(this, () => { setBackPage.Invoke(PageData); })));
                        __builder.AddComponentParameter(186, "Label", "Created By");
                        __builder.AddComponentParameter(187, "Checked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(PageData.ShowCreatedBy));
                        __builder.AddComponentParameter(188, "CheckedChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.Boolean>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Boolean>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.ShowCreatedBy = __value, PageData.ShowCreatedBy))));
                        __builder.AddComponentParameter(189, "CheckedExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Nullable<System.Boolean>>>>(() => PageData.ShowCreatedBy));
                        __builder.CloseComponent();
                        __builder.AddMarkupContent(190, "\n                                ");
                        __builder.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(191);
                        __builder.AddComponentParameter(192, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Inputs.ChangedEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.ChangedEventArgs>(this, () => { setCoverPage.Invoke(PageData); })));
                        __builder.AddComponentParameter(193, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(PageData.CreatedByText));
                        __builder.AddComponentParameter(194, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.CreatedByText = __value, PageData.CreatedByText))));
                        __builder.AddComponentParameter(195, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.String>>>(() => PageData.CreatedByText));
                        __builder.CloseComponent();
                        __builder.CloseElement();
                        // Second extra row. Expiration Date has only a flag, with no text box, so
                        // ShowExpirationDate is the only thing this panel stores for it.
                        __builder.OpenElement(196, "div");
                        __builder.AddAttribute(197, "class", "row mt-2 ml-1");
                        __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfCheckBox<System.Nullable<System.Boolean>>>(198);
                        __builder.AddComponentParameter(199, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>(this, () => { setBackPage.Invoke(PageData); })));
                        __builder.AddComponentParameter(200, "Label", "Expiration Date");
                        __builder.AddComponentParameter(201, "Checked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(PageData.ShowExpirationDate));
                        __builder.AddComponentParameter(202, "CheckedChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.Boolean>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Boolean>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.ShowExpirationDate = __value, PageData.ShowExpirationDate))));
                        __builder.AddComponentParameter(203, "CheckedExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Nullable<System.Boolean>>>>(() => PageData.ShowExpirationDate));
                        __builder.CloseComponent();
                        // Closes the Expiration Date row. Both extra rows sit inside the
                        // showMoreOptionsCov test, which is itself inside the isProp test, so with
                        // isProp false they never render whatever that flag holds.
                        __builder.CloseElement();
                    }
                }
            }
             // Introduction section. PageData.LetterVisible controls whether the section is
             // visible.
             if (tempVis == templateSections.introduction)
            {
                __builder.OpenElement(204, "div");
                __builder.AddAttribute(205, "class", "row mt-2 ml-1");
                __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfCheckBox<System.Nullable<System.Boolean>>>(206);
                // Every introduction control reports through setIntroductionPage, including the
                // two signature checkboxes at the end, which render in both modes.
                __builder.AddComponentParameter(207, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>(this, () => { setIntroductionPage.Invoke(PageData); })));
                __builder.AddComponentParameter(208, "Label", "Section visible");
                __builder.AddComponentParameter(209, "LabelPosition", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Buttons.LabelPosition>(Syncfusion.Blazor.Buttons.LabelPosition.Before));
                __builder.AddComponentParameter(210, "Checked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(PageData.LetterVisible));
                __builder.AddComponentParameter(211, "CheckedChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.Boolean>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Boolean>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.LetterVisible = __value, PageData.LetterVisible))));
                __builder.AddComponentParameter(212, "CheckedExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Nullable<System.Boolean>>>>(() => PageData.LetterVisible));
                __builder.CloseComponent();
                 // The title text box sits inside the same row div as the Section visible
                 // checkbox. That div closes after the isProp test, so both branches emit balanced
                 // markup.
                 if (isProp)
                {
                    // Title box for the introduction, bound to introdutionTitle as that member is
                    // spelled. No placeholder is set, so the box shows empty while the title is
                    // null or empty.
                    __builder.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(213);
                    __builder.AddComponentParameter(214, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Inputs.ChangedEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.ChangedEventArgs>(this, () => { setIntroductionPage.Invoke(PageData); })));
                    __builder.AddComponentParameter(215, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(PageData.introdutionTitle));
                    __builder.AddComponentParameter(216, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.introdutionTitle = __value, PageData.introdutionTitle))));
                    __builder.AddComponentParameter(217, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.String>>>(() => PageData.introdutionTitle));
                    __builder.CloseComponent();
                }
                __builder.CloseElement();
                 if (isProp)
                {
                    // The generate button is disabled while letDis is true. Its caption comes from
                    // AIsummary, and it calls getLetter, which is expected to fill
                    // PageData.DescriptionLetter.
                    __builder.OpenElement(218, "div");
                    __builder.AddAttribute(219, "class", "row mt-2 ml-1");
                    __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(220);
                    // OnClick is an EventCallback of MouseEventArgs built from getLetter, so
                    // getLetter may take the MouseEventArgs or nothing, and may return Task. The
                    // panel re-renders when the call returns, and again when a returned Task
                    // completes.
                    __builder.AddComponentParameter(221, "OnClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, getLetter)));
                    // Disabled is re-read from letDis on each render. If a handler sets letDis
                    // during a long call, the button changes only when a render happens, for
                    // example at the handler's first await.
                    __builder.AddComponentParameter(222, "Disabled", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(letDis));
                    __builder.AddComponentParameter(223, "Content", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(AIsummary));
                    // e-success and e-outline are theme classes for an outlined button. The
                    // summary and terms generate buttons use the same pair, so all three look
                    // alike.
                    __builder.AddComponentParameter(224, "CssClass", "e-success e-outline");
                    __builder.CloseComponent();
                    __builder.CloseElement();
                    __builder.OpenElement(225, "div");
                    __builder.AddAttribute(226, "class", "row mt-2 ml-1");
                    // The .cbClassD rule in the style block gives this checkbox the full row
                    // width, which pushes the editor that follows onto its own line inside the
                    // same row.
                    __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfCheckBox<System.Nullable<System.Boolean>>>(227);
                    __builder.AddComponentParameter(228, "CssClass", "cbClassD");
                    __builder.AddComponentParameter(229, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>(this, () => { setIntroductionPage.Invoke(PageData); })));
                    __builder.AddComponentParameter(230, "Label", "Letter");
                    // ShowDescriptionLetter is a display flag only. Unticking it writes that flag
                    // and leaves the text in DescriptionLetter untouched.
                    __builder.AddComponentParameter(231, "Checked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(PageData.ShowDescriptionLetter));
                    __builder.AddComponentParameter(232, "CheckedChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.Boolean>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Boolean>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.ShowDescriptionLetter = __value, PageData.ShowDescriptionLetter))));
                    __builder.AddComponentParameter(233, "CheckedExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Nullable<System.Boolean>>>>(() => PageData.ShowDescriptionLetter));
                    __builder.CloseComponent();
                    __builder.AddMarkupContent(234, "\n\n\n                            ");
                    // Both isProp branches bind the same DescriptionLetter field. Only the
                    // checkbox label differs, "Letter" in one and "Sign Off" in the other, so
                    // switching isProp keeps the text.
                    __builder.OpenComponent<Syncfusion.Blazor.RichTextEditor.SfRichTextEditor>(235);
                    // In HTML mode the editor's value is markup, so DescriptionLetter holds HTML
                    // rather than plain text, and anything that reads it later gets HTML.
                    __builder.AddComponentParameter(236, "EditorMode", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.RichTextEditor.EditorMode>(Syncfusion.Blazor.RichTextEditor.EditorMode.HTML));
                    __builder.AddComponentParameter(237, "Width", "80%");
                    // Value and ValueChanged bind DescriptionLetter, so the editor writes new HTML
                    // into PageData. The nested events component separately passes the whole
                    // PageData on to setIntroductionPage.
                    __builder.AddComponentParameter(238, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(PageData.DescriptionLetter));
                    __builder.AddComponentParameter(239, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.DescriptionLetter = __value, PageData.DescriptionLetter))));
                    __builder.AddComponentParameter(240, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.String>>>(() => PageData.DescriptionLetter));
                    // The editor's child content holds only settings components (events, quick
                    // toolbar, toolbar and image settings). They configure the parent editor and
                    // draw nothing of their own.
                    __builder.AddAttribute(241, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                        __builder2.OpenComponent<Syncfusion.Blazor.RichTextEditor.RichTextEditorEvents>(242);
                        // The events component is the editor's change hook. Here it only hands
                        // PageData to setIntroductionPage and ignores the event's own value, since
                        // the binding above has already stored it.
                        __builder2.AddComponentParameter(243, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.RichTextEditor.ChangeEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.RichTextEditor.ChangeEventArgs>(this, () => { setIntroductionPage.Invoke(PageData); })));
                        __builder2.CloseComponent();
                        __builder2.AddMarkupContent(244, "\n                        ");
                        __builder2.OpenComponent<Syncfusion.Blazor.RichTextEditor.RichTextEditorQuickToolbarSettings>(245);
                        // Enable true turns on the editor's quick toolbar. The other rich text
                        // editors in this panel pass the same setting.
                        __builder2.AddComponentParameter(246, "Enable", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
                        __builder2.CloseComponent();
                        __builder2.AddMarkupContent(247, "\n");
                        __builder2.OpenComponent<Syncfusion.Blazor.RichTextEditor.RichTextEditorToolbarSettings>(248);
                        // Toolsb supplies the toolbar item list. The custom item named CBData must
                        // be among those items for its drop-down template to show.
                        __builder2.AddComponentParameter(249, "Items", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<Syncfusion.Blazor.RichTextEditor.ToolbarItemModel>>(Toolsb));
                        __builder2.AddAttribute(250, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                            // Custom toolbar items are declared as children so that each can carry
                            // its own template. Only one custom item is declared here.
                            __builder3.OpenComponent<Syncfusion.Blazor.RichTextEditor.RichTextEditorCustomToolbarItems>(251);
                            __builder3.AddAttribute(252, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                                __builder4.OpenComponent<Syncfusion.Blazor.RichTextEditor.RichTextEditorCustomToolbarItem>(253);
                                __builder4.AddComponentParameter(254, "Name", "CBData");
                                // Template is a render fragment that the editor draws inside its
                                // toolbar. The drop-down is therefore built by the editor's
                                // toolbar, not directly by this panel.
                                __builder4.AddAttribute(255, "Template", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                    // The placeholder drop-down lists placeSetList using its ID
                                    // and Text members. Choosing an entry calls addTemplateItem
                                    // with the selected value, which is a nullable long.
                                    __builder5.OpenComponent<Syncfusion.Blazor.DropDowns.SfDropDownList<System.Nullable<System.Int64>, placeSet>>(256);
                                    // EnableVirtualization false makes the list build every
                                    // placeSetList item at once, instead of only the items in
                                    // view.
                                    __builder5.AddComponentParameter(257, "EnableVirtualization", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false));
                                    __builder5.AddComponentParameter(258, "CssClass", "mb-2");
                                    // calc(100% - 50px) makes the list 50 pixels narrower than the
                                    // space it sits in.
                                    __builder5.AddComponentParameter(259, "Width", "calc(100% - 50px)");
                                    __builder5.AddComponentParameter(260, "DataSource", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IEnumerable<placeSet>>(placeSetList));
                                    __builder5.AddAttribute(261, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                        __builder6.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListEvents<System.Nullable<System.Int64>, placeSet>>(262);
                                        // addTemplateItem is bound as an EventCallback of
                                        // ChangeEventArgs<long?, placeSet>, so it can read both
                                        // the chosen ID and the placeSet item. This list has no
                                        // Value binding, so the chosen entry is not written into
                                        // any member here.
                                        __builder6.AddComponentParameter(263, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.DropDowns.ChangeEventArgs<System.Nullable<System.Int64>, placeSet>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<System.Nullable<System.Int64>, placeSet>>(this, addTemplateItem)));
                                        __builder6.CloseComponent();
                                        __builder6.AddMarkupContent(264, "\n                                        ");
                                        // The field settings map the list's value to placeSet.ID
                                        // and its label to placeSet.Text by property-name strings.
                                        // If either property on placeSet is renamed, the mapping
                                        // breaks without any C# error.
                                        __builder6.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListFieldSettings>(265);
                                        __builder6.AddComponentParameter(266, "Value", "ID");
                                        __builder6.AddComponentParameter(267, "Text", "Text");
                                        __builder6.CloseComponent();
                                        
                                    }
                                    ));
                                    // Both isProp branches capture into the same placeDD field.
                                    // Only one branch renders at a time, so placeDD refers to
                                    // whichever editor is currently shown.
                                    __builder5.AddComponentReferenceCapture(268, (__value) => {
                                        placeDD = (Syncfusion.Blazor.DropDowns.SfDropDownList<System.Nullable<System.Int64>, placeSet>)__value;
                                    }
                                    );
                                    __builder5.CloseComponent();
                                    
                                }
                                ));
                                __builder4.CloseComponent();
                                
                            }
                            ));
                            __builder3.CloseComponent();
                            
                        }
                        ));
                        __builder2.CloseComponent();
                        __builder2.AddMarkupContent(269, "\n                        \n                        ");
                        __builder2.OpenComponent<Syncfusion.Blazor.RichTextEditor.RichTextEditorImageSettings>(270);
                        // Inline display places inserted images in the flow of the text rather
                        // than as separate blocks.
                        __builder2.AddComponentParameter(271, "Display", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.RichTextEditor.ImageDisplay>(Syncfusion.Blazor.RichTextEditor.ImageDisplay.Inline));
                        // SaveFormat.Blob with inline display keeps pasted or inserted images as
                        // blob references inside the HTML. They are not embedded as base64.
                        __builder2.AddComponentParameter(272, "SaveFormat", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.RichTextEditor.SaveFormat>(Syncfusion.Blazor.RichTextEditor.SaveFormat.Blob));
                        __builder2.CloseComponent();
                        
                    }
                    ));
                    // Closes the letter editor. The enclosing row closes next, so the Letter
                    // checkbox and the editor share one row.
                    __builder.CloseComponent();
                    __builder.CloseElement();
                }
                else
                {
                    // The non-isProp branch of the letter row. It mirrors the isProp branch with
                    // the label Sign Off and fresh sequence numbers 273 to 320, so switching
                    // isProp replaces the checkbox, editor and drop-down instances rather than
                    // updating them.
                    __builder.OpenElement(273, "div");
                    __builder.AddAttribute(274, "class", "row mt-2 ml-1");
                    __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfCheckBox<System.Nullable<System.Boolean>>>(275);
                    __builder.AddComponentParameter(276, "CssClass", "cbClassD");
                    __builder.AddComponentParameter(277, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>(this, () => { setIntroductionPage.Invoke(PageData); })));
                    __builder.AddComponentParameter(278, "Label", "Sign Off");
                    __builder.AddComponentParameter(279, "Checked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(PageData.ShowDescriptionLetter));
                    __builder.AddComponentParameter(280, "CheckedChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.Boolean>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Boolean>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.ShowDescriptionLetter = __value, PageData.ShowDescriptionLetter))));
                    __builder.AddComponentParameter(281, "CheckedExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Nullable<System.Boolean>>>>(() => PageData.ShowDescriptionLetter));
                    __builder.CloseComponent();
                    __builder.AddMarkupContent(282, "\n\n\n                            ");
                    // A second editor instance bound to DescriptionLetter. When isProp flips, the
                    // old instance is discarded and this one starts from the stored value, so only
                    // what had already reached DescriptionLetter carries over.
                    __builder.OpenComponent<Syncfusion.Blazor.RichTextEditor.SfRichTextEditor>(283);
                    __builder.AddComponentParameter(284, "EditorMode", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.RichTextEditor.EditorMode>(Syncfusion.Blazor.RichTextEditor.EditorMode.HTML));
                    __builder.AddComponentParameter(285, "Width", "80%");
                    __builder.AddComponentParameter(286, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(PageData.DescriptionLetter));
                    __builder.AddComponentParameter(287, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.DescriptionLetter = __value, PageData.DescriptionLetter))));
                    __builder.AddComponentParameter(288, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.String>>>(() => PageData.DescriptionLetter));
                    __builder.AddAttribute(289, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                        __builder2.OpenComponent<Syncfusion.Blazor.RichTextEditor.RichTextEditorEvents>(290);
                        // Change notifications from this editor still go to setIntroductionPage,
                        // the same as in the isProp branch.
                        __builder2.AddComponentParameter(291, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.RichTextEditor.ChangeEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.RichTextEditor.ChangeEventArgs>(this, () => { setIntroductionPage.Invoke(PageData); })));
                        __builder2.CloseComponent();
                        __builder2.AddMarkupContent(292, "\n                                ");
                        __builder2.OpenComponent<Syncfusion.Blazor.RichTextEditor.RichTextEditorQuickToolbarSettings>(293);
                        __builder2.AddComponentParameter(294, "Enable", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
                        __builder2.CloseComponent();
                        __builder2.AddMarkupContent(295, "\n                                ");
                        __builder2.OpenComponent<Syncfusion.Blazor.RichTextEditor.RichTextEditorToolbarSettings>(296);
                        // Uses the same Toolsb list as the isProp editor, so both toolbars offer
                        // the same items, including the placeholder item CBData.
                        __builder2.AddComponentParameter(297, "Items", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<Syncfusion.Blazor.RichTextEditor.ToolbarItemModel>>(Toolsb));
                        __builder2.AddAttribute(298, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                            __builder3.OpenComponent<Syncfusion.Blazor.RichTextEditor.RichTextEditorCustomToolbarItems>(299);
                            __builder3.AddAttribute(300, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                                __builder4.OpenComponent<Syncfusion.Blazor.RichTextEditor.RichTextEditorCustomToolbarItem>(301);
                                __builder4.AddComponentParameter(302, "Name", "CBData");
                                __builder4.AddAttribute(303, "Template", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                    // The placeholder drop-down has the same settings as the
                                    // isProp branch's and feeds the same addTemplateItem handler,
                                    // so picking a placeholder behaves the same under either
                                    // label.
                                    __builder5.OpenComponent<Syncfusion.Blazor.DropDowns.SfDropDownList<System.Nullable<System.Int64>, placeSet>>(304);
                                    __builder5.AddComponentParameter(305, "EnableVirtualization", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false));
                                    __builder5.AddComponentParameter(306, "CssClass", "mb-2");
                                    __builder5.AddComponentParameter(307, "Width", "calc(100% - 50px)");
                                    __builder5.AddComponentParameter(308, "DataSource", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IEnumerable<placeSet>>(placeSetList));
                                    __builder5.AddAttribute(309, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                        __builder6.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListEvents<System.Nullable<System.Int64>, placeSet>>(310);
                                        __builder6.AddComponentParameter(311, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.DropDowns.ChangeEventArgs<System.Nullable<System.Int64>, placeSet>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<System.Nullable<System.Int64>, placeSet>>(this, addTemplateItem)));
                                        __builder6.CloseComponent();
                                        __builder6.AddMarkupContent(312, "\n                                                    ");
                                        __builder6.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListFieldSettings>(313);
                                        __builder6.AddComponentParameter(314, "Value", "ID");
                                        __builder6.AddComponentParameter(315, "Text", "Text");
                                        __builder6.CloseComponent();
                                        
                                    }
                                    ));
                                    __builder5.AddComponentReferenceCapture(316, (__value) => {
                                        placeDD = (Syncfusion.Blazor.DropDowns.SfDropDownList<System.Nullable<System.Int64>, placeSet>)__value;
                                    }
                                    );
                                    __builder5.CloseComponent();
                                    
                                }
                                ));
                                __builder4.CloseComponent();
                                
                            }
                            ));
                            __builder3.CloseComponent();
                            
                        }
                        ));
                        __builder2.CloseComponent();
                        __builder2.AddMarkupContent(317, "\n\n                                ");
                        __builder2.OpenComponent<Syncfusion.Blazor.RichTextEditor.RichTextEditorImageSettings>(318);
                        __builder2.AddComponentParameter(319, "Display", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.RichTextEditor.ImageDisplay>(Syncfusion.Blazor.RichTextEditor.ImageDisplay.Inline));
                        __builder2.AddComponentParameter(320, "SaveFormat", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.RichTextEditor.SaveFormat>(Syncfusion.Blazor.RichTextEditor.SaveFormat.Blob));
                        __builder2.CloseComponent();
                        
                    }
                    ));
                    __builder.CloseComponent();
                    __builder.CloseElement();
                }
                // The two signature checkboxes render in both modes. They share a row, and mr-2
                // spaces them apart.
                __builder.OpenElement(321, "div");
                __builder.AddAttribute(322, "class", "row mt-2 ml-1");
                __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfCheckBox<System.Nullable<System.Boolean>>>(323);
                // mr-2 adds a right margin to Client Signature so it does not touch Your
                // Signature. The second checkbox has no class of its own.
                __builder.AddComponentParameter(324, "CssClass", "mr-2");
                __builder.AddComponentParameter(325, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>(this, () => { setIntroductionPage.Invoke(PageData); })));
                __builder.AddComponentParameter(326, "Label", "Client Signature");
                // Client Signature binds Signature1Letter, and Your Signature below binds
                // Signature2Letter. PageData stores the numbered members; the labels exist only in
                // this panel.
                __builder.AddComponentParameter(327, "Checked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(PageData.Signature1Letter));
                __builder.AddComponentParameter(328, "CheckedChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.Boolean>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Boolean>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.Signature1Letter = __value, PageData.Signature1Letter))));
                __builder.AddComponentParameter(329, "CheckedExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Nullable<System.Boolean>>>>(() => PageData.Signature1Letter));
                __builder.CloseComponent();
                __builder.AddMarkupContent(330, "\n                          ");
                __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfCheckBox<System.Nullable<System.Boolean>>>(331);
                __builder.AddComponentParameter(332, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>(this, () => { setIntroductionPage.Invoke(PageData); })));
                __builder.AddComponentParameter(333, "Label", "Your Signature");
                __builder.AddComponentParameter(334, "Checked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(PageData.Signature2Letter));
                __builder.AddComponentParameter(335, "CheckedChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.Boolean>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Boolean>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.Signature2Letter = __value, PageData.Signature2Letter))));
                __builder.AddComponentParameter(336, "CheckedExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Nullable<System.Boolean>>>>(() => PageData.Signature2Letter));
                __builder.CloseComponent();
                // Closes the signature row, and with it the markup of the introduction section.
                __builder.CloseElement();
            }
             // Quote items section. Category totals, tax and line item visibility are always
             // offered; the per-column options follow below.
             if (tempVis == templateSections.quoteitems)
            {
                __builder.OpenElement(337, "div");
                __builder.AddAttribute(338, "class", "row mt-2 ml-1");
                __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfCheckBox<System.Nullable<System.Boolean>>>(339);
                // Every quote items control reports to setQuoteItemsPage, including the grouping
                // drop-down and the activity checkboxes further down.
                __builder.AddComponentParameter(340, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>(this, () => { setQuoteItemsPage.Invoke(PageData); })));
                __builder.AddComponentParameter(341, "Label", "Section visible");
                __builder.AddComponentParameter(342, "LabelPosition", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Buttons.LabelPosition>(Syncfusion.Blazor.Buttons.LabelPosition.Before));
                __builder.AddComponentParameter(343, "Checked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(PageData.QuoteItemsVisible));
                __builder.AddComponentParameter(344, "CheckedChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.Boolean>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Boolean>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.QuoteItemsVisible = __value, PageData.QuoteItemsVisible))));
                __builder.AddComponentParameter(345, "CheckedExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Nullable<System.Boolean>>>>(() => PageData.QuoteItemsVisible));
                __builder.CloseComponent();
                 // The quote items title is shown only when isProp is true. It lives inside the
                 // same row div as the visibility checkbox.
                 if (isProp)
                {
                    __builder.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(346);
                    __builder.AddComponentParameter(347, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Inputs.ChangedEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.ChangedEventArgs>(this, () => { setQuoteItemsPage.Invoke(PageData); })));
                    // Binds quoteitemsTitle, as that member is spelled in PageData.
                    __builder.AddComponentParameter(348, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(PageData.quoteitemsTitle));
                    __builder.AddComponentParameter(349, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.quoteitemsTitle = __value, PageData.quoteitemsTitle))));
                    __builder.AddComponentParameter(350, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.String>>>(() => PageData.quoteitemsTitle));
                    __builder.CloseComponent();
                }
                // Closes the visibility row in both isProp cases, after the optional title.
                __builder.CloseElement();
                 // The items description editor appears only when isProp is true. It has no custom
                 // toolbar and no placeholder drop-down, unlike the letter editor.
                 if (isProp)
                {
                    __builder.OpenElement(351, "div");
                    __builder.AddAttribute(352, "class", "row mt-2 ml-1");
                    __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfCheckBox<System.Nullable<System.Boolean>>>(353);
                    // cbClassD on the Description checkbox puts the editor below it on its own
                    // line, the same way as for the letter checkbox.
                    __builder.AddComponentParameter(354, "CssClass", "cbClassD");
                    __builder.AddComponentParameter(355, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>(this, () => { setQuoteItemsPage.Invoke(PageData); })));
                    __builder.AddComponentParameter(356, "Label", "Description");
                    __builder.AddComponentParameter(357, "Checked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(PageData.ShowDescriptionItems));
                    __builder.AddComponentParameter(358, "CheckedChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.Boolean>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Boolean>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.ShowDescriptionItems = __value, PageData.ShowDescriptionItems))));
                    __builder.AddComponentParameter(359, "CheckedExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Nullable<System.Boolean>>>>(() => PageData.ShowDescriptionItems));
                    __builder.CloseComponent();
                    __builder.AddMarkupContent(360, "\n\n\n\n                            ");
                    __builder.OpenComponent<Syncfusion.Blazor.RichTextEditor.SfRichTextEditor>(361);
                    __builder.AddComponentParameter(362, "EditorMode", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.RichTextEditor.EditorMode>(Syncfusion.Blazor.RichTextEditor.EditorMode.HTML));
                    __builder.AddComponentParameter(363, "Width", "80%");
                    // DescriptionItems holds this editor's HTML. It is separate from the cover's
                    // plain-text ShowDescriptionCov.
                    __builder.AddComponentParameter(364, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(PageData.DescriptionItems));
                    __builder.AddComponentParameter(365, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.DescriptionItems = __value, PageData.DescriptionItems))));
                    __builder.AddComponentParameter(366, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.String>>>(() => PageData.DescriptionItems));
                    __builder.AddAttribute(367, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                        __builder2.OpenComponent<Syncfusion.Blazor.RichTextEditor.RichTextEditorEvents>(368);
                        __builder2.AddComponentParameter(369, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.RichTextEditor.ChangeEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.RichTextEditor.ChangeEventArgs>(this, () => { setQuoteItemsPage.Invoke(PageData); })));
                        __builder2.CloseComponent();
                        __builder2.AddMarkupContent(370, "\n                        ");
                        __builder2.OpenComponent<Syncfusion.Blazor.RichTextEditor.RichTextEditorQuickToolbarSettings>(371);
                        __builder2.AddComponentParameter(372, "Enable", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
                        __builder2.CloseComponent();
                        __builder2.AddMarkupContent(373, "\n                        ");
                        __builder2.OpenComponent<Syncfusion.Blazor.RichTextEditor.RichTextEditorImageSettings>(374);
                        __builder2.AddComponentParameter(375, "Display", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.RichTextEditor.ImageDisplay>(Syncfusion.Blazor.RichTextEditor.ImageDisplay.Inline));
                        __builder2.AddComponentParameter(376, "SaveFormat", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.RichTextEditor.SaveFormat>(Syncfusion.Blazor.RichTextEditor.SaveFormat.Blob));
                        __builder2.CloseComponent();
                        
                    }
                    ));
                    __builder.CloseComponent();
                    __builder.CloseElement();
                }
                // These three rows render in both isProp modes. Category Totals and its tax option
                // are independent flags, so the tax option can be ticked while totals are off.
                __builder.OpenElement(377, "div");
                __builder.AddAttribute(378, "class", "row mt-2 ml-1");
                __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfCheckBox<System.Nullable<System.Boolean>>>(379);
                __builder.AddComponentParameter(380, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>(this, () => { setQuoteItemsPage.Invoke(PageData); })));
                __builder.AddComponentParameter(381, "Label", "Category Totals");
                __builder.AddComponentParameter(382, "Checked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(PageData.ShowCatTotals));
                __builder.AddComponentParameter(383, "CheckedChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.Boolean>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Boolean>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.ShowCatTotals = __value, PageData.ShowCatTotals))));
                __builder.AddComponentParameter(384, "CheckedExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Nullable<System.Boolean>>>>(() => PageData.ShowCatTotals));
                __builder.CloseComponent();
                __builder.CloseElement();
                __builder.OpenElement(385, "div");
                __builder.AddAttribute(386, "class", "row mt-2 ml-1");
                __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfCheckBox<System.Nullable<System.Boolean>>>(387);
                __builder.AddComponentParameter(388, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>(this, () => { setQuoteItemsPage.Invoke(PageData); })));
                __builder.AddComponentParameter(389, "Label", "Category Totals Tax");
                __builder.AddComponentParameter(390, "Checked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(PageData.IncludeTaxOnTotals));
                __builder.AddComponentParameter(391, "CheckedChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.Boolean>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Boolean>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.IncludeTaxOnTotals = __value, PageData.IncludeTaxOnTotals))));
                __builder.AddComponentParameter(392, "CheckedExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Nullable<System.Boolean>>>>(() => PageData.IncludeTaxOnTotals));
                __builder.CloseComponent();
                __builder.CloseElement();
                __builder.OpenElement(393, "div");
                // ml-2 instead of ml-1 indents Show Line Items to line up with the column option
                // rows below, which also use ml-2.
                __builder.AddAttribute(394, "class", "row mt-2 ml-2");
                __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfCheckBox<System.Nullable<System.Boolean>>>(395);
                __builder.AddComponentParameter(396, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>(this, () => { setQuoteItemsPage.Invoke(PageData); })));
                __builder.AddComponentParameter(397, "Label", "Show Line Items");
                __builder.AddComponentParameter(398, "Checked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(PageData.ShowItems));
                __builder.AddComponentParameter(399, "CheckedChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.Boolean>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Boolean>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.ShowItems = __value, PageData.ShowItems))));
                __builder.AddComponentParameter(400, "CheckedExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Nullable<System.Boolean>>>>(() => PageData.ShowItems));
                __builder.CloseComponent();
                __builder.CloseElement();
                // The LINE ITEM OPTIONS link toggles showActivityOptionsLI through
                // showActivityOptionsLIS.
                __builder.OpenElement(401, "div");
                // Link row for the line item options. The toggle state is kept in
                // showActivityOptionsLI, and nothing here resets it when tempVis changes, so the
                // options reopen in the same state when the user comes back to this section.
                __builder.AddAttribute(402, "class", "row mt-2 ml-1 mb-2");
                __builder.OpenElement(403, "a");
                // Same pattern as the cover link: the handler runs with the click arguments
                // dropped, then the panel re-renders.
                __builder.AddAttribute(404, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Action(() => showActivityOptionsLIS())));
                __builder.AddContent(405, "LINE ITEM OPTIONS");
                __builder.CloseElement();
                __builder.CloseElement();
                 // The column options need the toggle to be on and ShowItems to be exactly true. A
                 // null ShowItems hides them the same way false does.
                 if (showActivityOptionsLI && PageData != null && PageData.ShowItems == true)
                {
                    // Worked example: with showActivityOptionsLI true and ShowItems true these
                    // rows show. Unticking Show Line Items stores false, the re-render after
                    // setQuoteItemsPage fails the test, and the rows disappear, while ShowRef and
                    // the other column values stay in PageData.
                    __builder.OpenElement(406, "div");
                    __builder.AddAttribute(407, "class", "row mt-2 ml-2");
                    // Item Reference flag, with its text box editing ShowRefText. Each column row
                    // follows this flag-plus-text pattern except Include Code with Description and
                    // Show Bundles.
                    __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfCheckBox<System.Nullable<System.Boolean>>>(408);
                    __builder.AddComponentParameter(409, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>(this, () => { setQuoteItemsPage.Invoke(PageData); })));
                    __builder.AddComponentParameter(410, "Label", "Item Reference");
                    __builder.AddComponentParameter(411, "Checked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(PageData.ShowRef));
                    __builder.AddComponentParameter(412, "CheckedChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.Boolean>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Boolean>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.ShowRef = __value, PageData.ShowRef))));
                    __builder.AddComponentParameter(413, "CheckedExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Nullable<System.Boolean>>>>(() => PageData.ShowRef));
                    __builder.CloseComponent();
                    __builder.AddMarkupContent(414, "\n                                ");
                    __builder.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(415);
                    __builder.AddComponentParameter(416, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Inputs.ChangedEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.ChangedEventArgs>(this, () => { setQuoteItemsPage.Invoke(PageData); })));
                    __builder.AddComponentParameter(417, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(PageData.ShowRefText));
                    __builder.AddComponentParameter(418, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.ShowRefText = __value, PageData.ShowRefText))));
                    __builder.AddComponentParameter(419, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.String>>>(() => PageData.ShowRefText));
                    __builder.CloseComponent();
                    __builder.CloseElement();
                    // Item Code binds ShowStockCode and ShowStockCodeText.
                    __builder.OpenElement(420, "div");
                    __builder.AddAttribute(421, "class", "row mt-2 ml-2");
                    __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfCheckBox<System.Nullable<System.Boolean>>>(422);
                    __builder.AddComponentParameter(423, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>(this, () => { setQuoteItemsPage.Invoke(PageData); })));
                    __builder.AddComponentParameter(424, "Label", "Item Code");
                    __builder.AddComponentParameter(425, "Checked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(PageData.ShowStockCode));
                    __builder.AddComponentParameter(426, "CheckedChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.Boolean>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Boolean>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.ShowStockCode = __value, PageData.ShowStockCode))));
                    __builder.AddComponentParameter(427, "CheckedExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Nullable<System.Boolean>>>>(() => PageData.ShowStockCode));
                    __builder.CloseComponent();
                    __builder.AddMarkupContent(428, "\n                                ");
                    __builder.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(429);
                    __builder.AddComponentParameter(430, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Inputs.ChangedEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.ChangedEventArgs>(this, () => { setQuoteItemsPage.Invoke(PageData); })));
                    __builder.AddComponentParameter(431, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(PageData.ShowStockCodeText));
                    __builder.AddComponentParameter(432, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.ShowStockCodeText = __value, PageData.ShowStockCodeText))));
                    __builder.AddComponentParameter(433, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.String>>>(() => PageData.ShowStockCodeText));
                    __builder.CloseComponent();
                    __builder.CloseElement();
                    __builder.OpenElement(434, "div");
                    __builder.AddAttribute(435, "class", "row mt-2 ml-2");
                    __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfCheckBox<System.Nullable<System.Boolean>>>(436);
                    // This checkbox binds ShowInvDesciptionAsSub, and its name is spelled that way
                    // in PageData. It has no label text box.
                    __builder.AddComponentParameter(437, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>(this, () => { setQuoteItemsPage.Invoke(PageData); })));
                    __builder.AddComponentParameter(438, "Label", "Include Code with Description");
                    __builder.AddComponentParameter(439, "Checked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(PageData.ShowInvDesciptionAsSub));
                    __builder.AddComponentParameter(440, "CheckedChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.Boolean>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Boolean>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.ShowInvDesciptionAsSub = __value, PageData.ShowInvDesciptionAsSub))));
                    __builder.AddComponentParameter(441, "CheckedExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Nullable<System.Boolean>>>>(() => PageData.ShowInvDesciptionAsSub));
                    __builder.CloseComponent();
                    __builder.CloseElement();
                    // Item Description row: ShowDescriptionLine with its text
                    // ShowDescriptionLineText. It is separate from the section-level
                    // ShowDescriptionItems, which goes with the rich text description.
                    __builder.OpenElement(442, "div");
                    __builder.AddAttribute(443, "class", "row mt-2 ml-2");
                    __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfCheckBox<System.Nullable<System.Boolean>>>(444);
                    __builder.AddComponentParameter(445, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>(this, () => { setQuoteItemsPage.Invoke(PageData); })));
                    __builder.AddComponentParameter(446, "Label", "Item Description");
                    __builder.AddComponentParameter(447, "Checked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(PageData.ShowDescriptionLine));
                    __builder.AddComponentParameter(448, "CheckedChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.Boolean>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Boolean>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.ShowDescriptionLine = __value, PageData.ShowDescriptionLine))));
                    __builder.AddComponentParameter(449, "CheckedExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Nullable<System.Boolean>>>>(() => PageData.ShowDescriptionLine));
                    __builder.CloseComponent();
                    __builder.AddMarkupContent(450, "\n                                ");
                    __builder.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(451);
                    __builder.AddComponentParameter(452, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Inputs.ChangedEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.ChangedEventArgs>(this, () => { setQuoteItemsPage.Invoke(PageData); })));
                    __builder.AddComponentParameter(453, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(PageData.ShowDescriptionLineText));
                    __builder.AddComponentParameter(454, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.ShowDescriptionLineText = __value, PageData.ShowDescriptionLineText))));
                    __builder.AddComponentParameter(455, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.String>>>(() => PageData.ShowDescriptionLineText));
                    __builder.CloseComponent();
                    __builder.CloseElement();
                    __builder.OpenElement(456, "div");
                    __builder.AddAttribute(457, "class", "row mt-2 ml-2");
                    __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfCheckBox<System.Nullable<System.Boolean>>>(458);
                    __builder.AddComponentParameter(459, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>(this, () => { setQuoteItemsPage.Invoke(PageData); })));
                    __builder.AddComponentParameter(460, "Label", "Quantity");
                    __builder.AddComponentParameter(461, "Checked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(PageData.ShowQuantities));
                    __builder.AddComponentParameter(462, "CheckedChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.Boolean>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Boolean>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.ShowQuantities = __value, PageData.ShowQuantities))));
                    __builder.AddComponentParameter(463, "CheckedExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Nullable<System.Boolean>>>>(() => PageData.ShowQuantities));
                    __builder.CloseComponent();
                    __builder.AddMarkupContent(464, "\n                                ");
                    __builder.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(465);
                    __builder.AddComponentParameter(466, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Inputs.ChangedEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.ChangedEventArgs>(this, () => { setQuoteItemsPage.Invoke(PageData); })));
                    __builder.AddComponentParameter(467, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(PageData.ShowQuantitiesText));
                    __builder.AddComponentParameter(468, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.ShowQuantitiesText = __value, PageData.ShowQuantitiesText))));
                    __builder.AddComponentParameter(469, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.String>>>(() => PageData.ShowQuantitiesText));
                    __builder.CloseComponent();
                    __builder.CloseElement();
                    __builder.OpenElement(470, "div");
                    __builder.AddAttribute(471, "class", "row mt-2 ml-2");
                    __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfCheckBox<System.Nullable<System.Boolean>>>(472);
                    __builder.AddComponentParameter(473, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>(this, () => { setQuoteItemsPage.Invoke(PageData); })));
                    __builder.AddComponentParameter(474, "Label", "Rate");
                    __builder.AddComponentParameter(475, "Checked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(PageData.ShowRate));
                    __builder.AddComponentParameter(476, "CheckedChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.Boolean>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Boolean>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.ShowRate = __value, PageData.ShowRate))));
                    __builder.AddComponentParameter(477, "CheckedExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Nullable<System.Boolean>>>>(() => PageData.ShowRate));
                    __builder.CloseComponent();
                    __builder.AddMarkupContent(478, "\n                                ");
                    __builder.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(479);
                    __builder.AddComponentParameter(480, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Inputs.ChangedEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.ChangedEventArgs>(this, () => { setQuoteItemsPage.Invoke(PageData); })));
                    __builder.AddComponentParameter(481, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(PageData.ShowRateText));
                    __builder.AddComponentParameter(482, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.ShowRateText = __value, PageData.ShowRateText))));
                    __builder.AddComponentParameter(483, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.String>>>(() => PageData.ShowRateText));
                    __builder.CloseComponent();
                    __builder.CloseElement();
                    __builder.OpenElement(484, "div");
                    __builder.AddAttribute(485, "class", "row mt-2 ml-2");
                    __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfCheckBox<System.Nullable<System.Boolean>>>(486);
                    __builder.AddComponentParameter(487, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>(this, () => { setQuoteItemsPage.Invoke(PageData); })));
                    __builder.AddComponentParameter(488, "Label", "Units");
                    __builder.AddComponentParameter(489, "Checked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(PageData.ShowUnits));
                    __builder.AddComponentParameter(490, "CheckedChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.Boolean>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Boolean>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.ShowUnits = __value, PageData.ShowUnits))));
                    __builder.AddComponentParameter(491, "CheckedExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Nullable<System.Boolean>>>>(() => PageData.ShowUnits));
                    __builder.CloseComponent();
                    __builder.AddMarkupContent(492, "\n                                ");
                    __builder.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(493);
                    __builder.AddComponentParameter(494, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Inputs.ChangedEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.ChangedEventArgs>(this, () => { setQuoteItemsPage.Invoke(PageData); })));
                    __builder.AddComponentParameter(495, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(PageData.ShowUnitsText));
                    __builder.AddComponentParameter(496, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.ShowUnitsText = __value, PageData.ShowUnitsText))));
                    __builder.AddComponentParameter(497, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.String>>>(() => PageData.ShowUnitsText));
                    __builder.CloseComponent();
                    __builder.CloseElement();
                    __builder.OpenElement(498, "div");
                    __builder.AddAttribute(499, "class", "row mt-2 ml-2");
                    __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfCheckBox<System.Nullable<System.Boolean>>>(500);
                    // The Provisional checkbox binds IsPCS, while its text box binds
                    // ShowAllowanceText. These are two separate fields.
                    __builder.AddComponentParameter(501, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>(this, () => { setQuoteItemsPage.Invoke(PageData); })));
                    __builder.AddComponentParameter(502, "Label", "Provisional");
                    __builder.AddComponentParameter(503, "Checked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(PageData.IsPCS));
                    __builder.AddComponentParameter(504, "CheckedChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.Boolean>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Boolean>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.IsPCS = __value, PageData.IsPCS))));
                    __builder.AddComponentParameter(505, "CheckedExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Nullable<System.Boolean>>>>(() => PageData.IsPCS));
                    __builder.CloseComponent();
                    __builder.AddMarkupContent(506, "\n                                ");
                    __builder.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(507);
                    __builder.AddComponentParameter(508, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Inputs.ChangedEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.ChangedEventArgs>(this, () => { setQuoteItemsPage.Invoke(PageData); })));
                    __builder.AddComponentParameter(509, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(PageData.ShowAllowanceText));
                    __builder.AddComponentParameter(510, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.ShowAllowanceText = __value, PageData.ShowAllowanceText))));
                    __builder.AddComponentParameter(511, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.String>>>(() => PageData.ShowAllowanceText));
                    __builder.CloseComponent();
                    __builder.CloseElement();
                    __builder.OpenElement(512, "div");
                    __builder.AddAttribute(513, "class", "row mt-2 ml-2");
                    // Show Bundles binds IncludebundlleItems as spelled in PageData. It has no
                    // text box.
                    __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfCheckBox<System.Nullable<System.Boolean>>>(514);
                    __builder.AddComponentParameter(515, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>(this, () => { setQuoteItemsPage.Invoke(PageData); })));
                    __builder.AddComponentParameter(516, "Label", "Show Bundles");
                    __builder.AddComponentParameter(517, "Checked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(PageData.IncludebundlleItems));
                    __builder.AddComponentParameter(518, "CheckedChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.Boolean>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Boolean>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.IncludebundlleItems = __value, PageData.IncludebundlleItems))));
                    __builder.AddComponentParameter(519, "CheckedExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Nullable<System.Boolean>>>>(() => PageData.IncludebundlleItems));
                    __builder.CloseComponent();
                    // Closes the Show Bundles row, the last of the line item options.
                    __builder.CloseElement();
                }
                 // The activity options render only when JobID is non-null, that is, when this
                 // template is opened against a job.
                 if (JobID != null)
                {
                    __builder.OpenElement(520, "div");
                    __builder.AddAttribute(521, "class", "row mt-2 ml-1 mb-2");
                    __builder.OpenElement(522, "a");
                    // The click calls showActivityOptions, and the block below tests
                    // showActivityOptionsB. That flag is separate from the line item toggle
                    // showActivityOptionsLI, so the two groups open and close independently.
                    __builder.AddAttribute(523, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Action(() => showActivityOptions())));
                    __builder.AddContent(524, "ACTIVITY OPTIONS");
                    __builder.CloseElement();
                    __builder.CloseElement();
                     // Worked example: with JobID set, showActivityOptionsB true, aistatus false
                     // and tsstatus true, the link renders followed only by the three time rows.
                     // With both status flags false, the link still shows but opens nothing.
                     if (showActivityOptionsB)
                    {
                         // Grouping controls need aistatus. Billable time controls need tsstatus.
                         // The two are checked independently, so either set can appear alone.
                         if (aistatus)
                        {
                            __builder.OpenElement(525, "div");
                            __builder.AddAttribute(526, "class", "row mt-2 ml-1");
                            // GroupByActivityType is a nullable long taken from actGroupTypesList
                            // ID values. Clearing the selection stores null.
                            __builder.OpenComponent<Syncfusion.Blazor.DropDowns.SfDropDownList<System.Nullable<System.Int64>, actGroupTypes>>(527);
                            // Virtualization is off, so every actGroupTypesList entry is built at
                            // once.
                            __builder.AddComponentParameter(528, "EnableVirtualization", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false));
                            __builder.AddComponentParameter(529, "CssClass", "mb-2");
                            __builder.AddComponentParameter(530, "Width", "calc(100% - 50px)");
                            // FloatLabelType.Auto lets the Group Job By placeholder act as a label
                            // that moves above the field once it has focus or a value, so the
                            // label stays visible after a choice.
                            __builder.AddComponentParameter(531, "FloatLabelType", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Inputs.FloatLabelType>(Syncfusion.Blazor.Inputs.FloatLabelType.Auto));
                            __builder.AddComponentParameter(532, "Placeholder", "Group Job By");
                            __builder.AddComponentParameter(533, "DataSource", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IEnumerable<actGroupTypes>>(actGroupTypesList));
                            __builder.AddComponentParameter(534, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Int64>>(PageData.GroupByActivityType));
                            __builder.AddComponentParameter(535, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.Int64>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.GroupByActivityType = __value, PageData.GroupByActivityType))));
                            __builder.AddComponentParameter(536, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Nullable<System.Int64>>>>(() => PageData.GroupByActivityType));
                            __builder.AddAttribute(537, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                                __builder2.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListEvents<System.Nullable<System.Int64>, actGroupTypes>>(538);
                                // This ValueChange runs after ValueChanged has written
                                // GroupByActivityType, so setQuoteItemsPage sees the new grouping.
                                __builder2.AddComponentParameter(539, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.DropDowns.ChangeEventArgs<System.Nullable<System.Int64>, actGroupTypes>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<System.Nullable<System.Int64>, actGroupTypes>>(this, () => { setQuoteItemsPage.Invoke(PageData); })));
                                __builder2.CloseComponent();
                                __builder2.AddMarkupContent(540, "\n                                        ");
                                __builder2.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListFieldSettings>(541);
                                // ID and Text name properties of actGroupTypes. If either is
                                // renamed there, the list is left without values or labels, and C#
                                // gives no error.
                                __builder2.AddComponentParameter(542, "Value", "ID");
                                __builder2.AddComponentParameter(543, "Text", "Text");
                                __builder2.CloseComponent();
                                
                            }
                            ));
                            // actGrouptypeDD is only assigned while this block renders. Once the
                            // options are hidden, it still holds the last instance.
                            __builder.AddComponentReferenceCapture(544, (__value) => {
                                actGrouptypeDD = (Syncfusion.Blazor.DropDowns.SfDropDownList<System.Nullable<System.Int64>, actGroupTypes>)__value;
                            }
                            );
                            __builder.CloseComponent();
                            __builder.CloseElement();
                            // Group Sub Total shares the aistatus test with the drop-down, so
                            // subtotalling is offered only where grouping is.
                            __builder.OpenElement(545, "div");
                            __builder.AddAttribute(546, "class", "row mt-2 ml-1");
                            __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfCheckBox<System.Nullable<System.Boolean>>>(547);
                            __builder.AddComponentParameter(548, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>(this, () => { setQuoteItemsPage.Invoke(PageData); })));
                            __builder.AddComponentParameter(549, "Label", "Group Sub Total");
                            __builder.AddComponentParameter(550, "Checked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(PageData.SubtotalGroups));
                            __builder.AddComponentParameter(551, "CheckedChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.Boolean>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Boolean>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.SubtotalGroups = __value, PageData.SubtotalGroups))));
                            __builder.AddComponentParameter(552, "CheckedExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Nullable<System.Boolean>>>>(() => PageData.SubtotalGroups));
                            __builder.CloseComponent();
                            __builder.CloseElement();
                        }
                         if (tsstatus)
                        {
                            __builder.OpenElement(553, "div");
                            __builder.AddAttribute(554, "class", "row mt-2 ml-1");
                            __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfCheckBox<System.Nullable<System.Boolean>>>(555);
                            __builder.AddComponentParameter(556, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>(this, () => { setQuoteItemsPage.Invoke(PageData); })));
                            // Billable Time binds ShowBillableTime. Employee Name and Hours Rate
                            // sit under the same tsstatus test but are not nested under this flag,
                            // so they can be ticked while Billable Time is off.
                            __builder.AddComponentParameter(557, "Label", "Billable Time");
                            __builder.AddComponentParameter(558, "Checked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(PageData.ShowBillableTime));
                            __builder.AddComponentParameter(559, "CheckedChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.Boolean>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Boolean>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.ShowBillableTime = __value, PageData.ShowBillableTime))));
                            __builder.AddComponentParameter(560, "CheckedExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Nullable<System.Boolean>>>>(() => PageData.ShowBillableTime));
                            __builder.CloseComponent();
                            __builder.CloseElement();
                            __builder.OpenElement(561, "div");
                            __builder.AddAttribute(562, "class", "row mt-2 ml-1");
                            __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfCheckBox<System.Nullable<System.Boolean>>>(563);
                            __builder.AddComponentParameter(564, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>(this, () => { setQuoteItemsPage.Invoke(PageData); })));
                            __builder.AddComponentParameter(565, "Label", "Employee Name");
                            __builder.AddComponentParameter(566, "Checked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(PageData.IncludeEmployeeName));
                            __builder.AddComponentParameter(567, "CheckedChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.Boolean>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Boolean>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.IncludeEmployeeName = __value, PageData.IncludeEmployeeName))));
                            __builder.AddComponentParameter(568, "CheckedExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Nullable<System.Boolean>>>>(() => PageData.IncludeEmployeeName));
                            __builder.CloseComponent();
                            __builder.CloseElement();
                            __builder.OpenElement(569, "div");
                            __builder.AddAttribute(570, "class", "row mt-2 ml-1");
                            __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfCheckBox<System.Nullable<System.Boolean>>>(571);
                            __builder.AddComponentParameter(572, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>(this, () => { setQuoteItemsPage.Invoke(PageData); })));
                            __builder.AddComponentParameter(573, "Label", "Hours Rate");
                            __builder.AddComponentParameter(574, "Checked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(PageData.IncludeHoursRate));
                            __builder.AddComponentParameter(575, "CheckedChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.Boolean>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Boolean>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.IncludeHoursRate = __value, PageData.IncludeHoursRate))));
                            __builder.AddComponentParameter(576, "CheckedExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Nullable<System.Boolean>>>>(() => PageData.IncludeHoursRate));
                            __builder.CloseComponent();
                            // Closes the Hours Rate row. The closing braces that follow end the
                            // tsstatus, showActivityOptionsB, JobID and quote items blocks, in
                            // that order.
                            __builder.CloseElement();
                        }
                    }
                }
            }
             // Summary section. Its generate button is controlled by desDis, and its caption comes
             // from AIdescription.
             if (tempVis == templateSections.summary)
            {
                // SummaryVisible is the section's flag. The row stays open until after the
                // optional summaryTitle box.
                __builder.OpenElement(577, "div");
                __builder.AddAttribute(578, "class", "row mt-2 ml-1");
                __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfCheckBox<System.Nullable<System.Boolean>>>(579);
                __builder.AddComponentParameter(580, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>(this, () => { setSummaryPage.Invoke(PageData); })));
                __builder.AddComponentParameter(581, "Label", "Section visible");
                __builder.AddComponentParameter(582, "LabelPosition", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Buttons.LabelPosition>(Syncfusion.Blazor.Buttons.LabelPosition.Before));
                __builder.AddComponentParameter(583, "Checked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(PageData.SummaryVisible));
                __builder.AddComponentParameter(584, "CheckedChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.Boolean>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Boolean>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.SummaryVisible = __value, PageData.SummaryVisible))));
                __builder.AddComponentParameter(585, "CheckedExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Nullable<System.Boolean>>>>(() => PageData.SummaryVisible));
                __builder.CloseComponent();
                 if (isProp)
                {
                    // The summaryTitle box appears only when isProp is set; otherwise the row
                    // holds just the visibility checkbox.
                    __builder.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(586);
                    __builder.AddComponentParameter(587, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Inputs.ChangedEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.ChangedEventArgs>(this, () => { setSummaryPage.Invoke(PageData); })));
                    __builder.AddComponentParameter(588, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(PageData.summaryTitle));
                    __builder.AddComponentParameter(589, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.summaryTitle = __value, PageData.summaryTitle))));
                    __builder.AddComponentParameter(590, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.String>>>(() => PageData.summaryTitle));
                    __builder.CloseComponent();
                }
                __builder.CloseElement();
                __builder.OpenElement(591, "div");
                __builder.AddAttribute(592, "class", "row mt-2 ml-1");
                // The summary generate button renders in both isProp modes, unlike the
                // introduction's button, which needs isProp.
                __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(593);
                // getDescription is expected to fill PageData.DescriptionSummary.
                __builder.AddComponentParameter(594, "OnClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, getDescription)));
                // desDis disables only this button, while letDis and termDis control the other
                // two, so each button can be disabled on its own.
                __builder.AddComponentParameter(595, "Disabled", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(desDis));
                __builder.AddComponentParameter(596, "Content", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(AIdescription));
                __builder.AddComponentParameter(597, "CssClass", "e-success e-outline");
                __builder.CloseComponent();
                __builder.CloseElement();
                __builder.OpenElement(598, "div");
                __builder.AddAttribute(599, "class", "row mt-2 ml-1");
                __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfCheckBox<System.Nullable<System.Boolean>>>(600);
                __builder.AddComponentParameter(601, "CssClass", "cbClassD");
                __builder.AddComponentParameter(602, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>(this, () => { setSummaryPage.Invoke(PageData); })));
                __builder.AddComponentParameter(603, "Label", "Description");
                // ShowDescriptionSummary controls display only; the HTML itself is held in
                // DescriptionSummary, which the editor below edits.
                __builder.AddComponentParameter(604, "Checked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(PageData.ShowDescriptionSummary));
                __builder.AddComponentParameter(605, "CheckedChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.Boolean>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Boolean>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.ShowDescriptionSummary = __value, PageData.ShowDescriptionSummary))));
                __builder.AddComponentParameter(606, "CheckedExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Nullable<System.Boolean>>>>(() => PageData.ShowDescriptionSummary));
                __builder.CloseComponent();
                __builder.AddMarkupContent(607, "\n                       \n\n\n\n\n                        ");
                // The summary editor runs in HTML mode with no toolbar settings, so it shows the
                // editor's default toolbar. Its changes go to setSummaryPage.
                __builder.OpenComponent<Syncfusion.Blazor.RichTextEditor.SfRichTextEditor>(608);
                __builder.AddComponentParameter(609, "EditorMode", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.RichTextEditor.EditorMode>(Syncfusion.Blazor.RichTextEditor.EditorMode.HTML));
                __builder.AddComponentParameter(610, "Width", "80%");
                __builder.AddComponentParameter(611, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(PageData.DescriptionSummary));
                __builder.AddComponentParameter(612, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.DescriptionSummary = __value, PageData.DescriptionSummary))));
                __builder.AddComponentParameter(613, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.String>>>(() => PageData.DescriptionSummary));
                __builder.AddAttribute(614, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                    __builder2.OpenComponent<Syncfusion.Blazor.RichTextEditor.RichTextEditorEvents>(615);
                    __builder2.AddComponentParameter(616, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.RichTextEditor.ChangeEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.RichTextEditor.ChangeEventArgs>(this, () => { setSummaryPage.Invoke(PageData); })));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(617, "\n                        ");
                    __builder2.OpenComponent<Syncfusion.Blazor.RichTextEditor.RichTextEditorQuickToolbarSettings>(618);
                    __builder2.AddComponentParameter(619, "Enable", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(620, "\n                        ");
                    __builder2.OpenComponent<Syncfusion.Blazor.RichTextEditor.RichTextEditorImageSettings>(621);
                    __builder2.AddComponentParameter(622, "Display", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.RichTextEditor.ImageDisplay>(Syncfusion.Blazor.RichTextEditor.ImageDisplay.Inline));
                    __builder2.AddComponentParameter(623, "SaveFormat", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.RichTextEditor.SaveFormat>(Syncfusion.Blazor.RichTextEditor.SaveFormat.Blob));
                    __builder2.CloseComponent();
                    
                }
                ));
                __builder.CloseComponent();
                __builder.CloseElement();
                 // The summary footer is a plain text box, not a rich text editor, and it appears
                 // only when isProp is true.
                 if (isProp)
                {
                    __builder.OpenElement(624, "div");
                    __builder.AddAttribute(625, "class", "row mt-2 ml-1");
                    __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfCheckBox<System.Nullable<System.Boolean>>>(626);
                    __builder.AddComponentParameter(627, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>(this, () => { setSummaryPage.Invoke(PageData); })));
                    __builder.AddComponentParameter(628, "Label", "Footer");
                    // ShowDescriptionFooterSummary controls whether the footer shows, and
                    // DescriptionSummaryFooter holds its text.
                    __builder.AddComponentParameter(629, "Checked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(PageData.ShowDescriptionFooterSummary));
                    __builder.AddComponentParameter(630, "CheckedChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.Boolean>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Boolean>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.ShowDescriptionFooterSummary = __value, PageData.ShowDescriptionFooterSummary))));
                    __builder.AddComponentParameter(631, "CheckedExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Nullable<System.Boolean>>>>(() => PageData.ShowDescriptionFooterSummary));
                    __builder.CloseComponent();
                    __builder.AddMarkupContent(632, "\n                     ");
                    __builder.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(633);
                    __builder.AddComponentParameter(634, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Inputs.ChangedEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.ChangedEventArgs>(this, () => { setSummaryPage.Invoke(PageData); })));
                    __builder.AddComponentParameter(635, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(PageData.DescriptionSummaryFooter));
                    __builder.AddComponentParameter(636, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.DescriptionSummaryFooter = __value, PageData.DescriptionSummaryFooter))));
                    __builder.AddComponentParameter(637, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.String>>>(() => PageData.DescriptionSummaryFooter));
                    __builder.CloseComponent();
                    __builder.CloseElement();
                }
                // Categories renders in both modes and binds ShowCategories. This summary option
                // is separate from the quote items' Category Totals flag, ShowCatTotals.
                __builder.OpenElement(638, "div");
                __builder.AddAttribute(639, "class", "row mt-2 ml-1");
                __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfCheckBox<System.Nullable<System.Boolean>>>(640);
                __builder.AddComponentParameter(641, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>(this, () => { setSummaryPage.Invoke(PageData); })));
                __builder.AddComponentParameter(642, "Label", "Categories");
                __builder.AddComponentParameter(643, "Checked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(PageData.ShowCategories));
                __builder.AddComponentParameter(644, "CheckedChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.Boolean>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Boolean>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.ShowCategories = __value, PageData.ShowCategories))));
                __builder.AddComponentParameter(645, "CheckedExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Nullable<System.Boolean>>>>(() => PageData.ShowCategories));
                __builder.CloseComponent();
                __builder.CloseElement();
                 // When isProp is false, Payment Schedule appears here as well as in the terms
                 // section. Both bind ShowPaymentTerms and call setTermsPage, so toggling it in
                 // one place changes it in the other.
                 if (!isProp)
                {
                    __builder.OpenElement(646, "div");
                    __builder.AddAttribute(647, "class", "row mt-2 ml-1");
                    __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfCheckBox<System.Nullable<System.Boolean>>>(648);
                    __builder.AddComponentParameter(649, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>(this, () => { setTermsPage.Invoke(PageData); })));
                    __builder.AddComponentParameter(650, "Label", "Payment Schedule");
                    __builder.AddComponentParameter(651, "Checked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(PageData.ShowPaymentTerms));
                    __builder.AddComponentParameter(652, "CheckedChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.Boolean>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Boolean>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.ShowPaymentTerms = __value, PageData.ShowPaymentTerms))));
                    __builder.AddComponentParameter(653, "CheckedExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Nullable<System.Boolean>>>>(() => PageData.ShowPaymentTerms));
                    __builder.CloseComponent();
                    __builder.CloseElement();
                }
                 // Payments To Date needs a JobID. It binds ShowPaymentScheduleTotal.
                 if (JobID != null)
                {
                    __builder.OpenElement(654, "div");
                    __builder.AddAttribute(655, "class", "row mt-2 ml-1");
                    __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfCheckBox<System.Nullable<System.Boolean>>>(656);
                    // Payments To Date reports to setSummaryPage, while the Payment Schedule row
                    // above reports to setTermsPage.
                    __builder.AddComponentParameter(657, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>(this, () => { setSummaryPage.Invoke(PageData); })));
                    __builder.AddComponentParameter(658, "Label", "Payments To Date");
                    __builder.AddComponentParameter(659, "Checked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(PageData.ShowPaymentScheduleTotal));
                    __builder.AddComponentParameter(660, "CheckedChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.Boolean>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Boolean>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.ShowPaymentScheduleTotal = __value, PageData.ShowPaymentScheduleTotal))));
                    __builder.AddComponentParameter(661, "CheckedExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Nullable<System.Boolean>>>>(() => PageData.ShowPaymentScheduleTotal));
                    __builder.CloseComponent();
                    __builder.CloseElement();
                }
            }
             // Terms section. The title, payment schedule, generated description and Valid For
             // fields all render regardless of isProp.
             if (tempVis == templateSections.terms)
            {
                // The termsTitle box shares a row with the TermsVisible checkbox.
                __builder.OpenElement(662, "div");
                __builder.AddAttribute(663, "class", "row mt-2 ml-1");
                __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfCheckBox<System.Nullable<System.Boolean>>>(664);
                __builder.AddComponentParameter(665, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>(this, () => { setTermsPage.Invoke(PageData); })));
                __builder.AddComponentParameter(666, "Label", "Section visible");
                __builder.AddComponentParameter(667, "LabelPosition", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Buttons.LabelPosition>(Syncfusion.Blazor.Buttons.LabelPosition.Before));
                __builder.AddComponentParameter(668, "Checked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(PageData.TermsVisible));
                __builder.AddComponentParameter(669, "CheckedChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.Boolean>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Boolean>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.TermsVisible = __value, PageData.TermsVisible))));
                __builder.AddComponentParameter(670, "CheckedExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Nullable<System.Boolean>>>>(() => PageData.TermsVisible));
                __builder.CloseComponent();
                __builder.AddMarkupContent(671, "\n              \n                         ");
                __builder.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(672);
                __builder.AddComponentParameter(673, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Inputs.ChangedEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.ChangedEventArgs>(this, () => { setTermsPage.Invoke(PageData); })));
                __builder.AddComponentParameter(674, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(PageData.termsTitle));
                __builder.AddComponentParameter(675, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.termsTitle = __value, PageData.termsTitle))));
                __builder.AddComponentParameter(676, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.String>>>(() => PageData.termsTitle));
                __builder.CloseComponent();
                __builder.CloseElement();
                __builder.OpenElement(677, "div");
                __builder.AddAttribute(678, "class", "row mt-2 ml-1");
                __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfCheckBox<System.Nullable<System.Boolean>>>(679);
                __builder.AddComponentParameter(680, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>(this, () => { setTermsPage.Invoke(PageData); })));
                __builder.AddComponentParameter(681, "Label", "Payment Schedule");
                __builder.AddComponentParameter(682, "Checked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(PageData.ShowPaymentTerms));
                __builder.AddComponentParameter(683, "CheckedChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.Boolean>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Boolean>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.ShowPaymentTerms = __value, PageData.ShowPaymentTerms))));
                __builder.AddComponentParameter(684, "CheckedExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Nullable<System.Boolean>>>>(() => PageData.ShowPaymentTerms));
                __builder.CloseComponent();
                __builder.CloseElement();
                __builder.OpenElement(685, "div");
                __builder.AddAttribute(686, "class", "row mt-2 ml-1");
                __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(687);
                // The terms generate button shares its AIsummary caption with the letter button.
                // It has its own termDis disable flag and calls getTerms.
                __builder.AddComponentParameter(688, "OnClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, getTerms)));
                __builder.AddComponentParameter(689, "Disabled", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(termDis));
                __builder.AddComponentParameter(690, "Content", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(AIsummary));
                __builder.AddComponentParameter(691, "CssClass", "e-success e-outline");
                __builder.CloseComponent();
                __builder.CloseElement();
                __builder.OpenElement(692, "div");
                __builder.AddAttribute(693, "class", "row mt-2 ml-1");
                __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfCheckBox<System.Nullable<System.Boolean>>>(694);
                __builder.AddComponentParameter(695, "CssClass", "cbClassD");
                __builder.AddComponentParameter(696, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>(this, () => { setTermsPage.Invoke(PageData); })));
                __builder.AddComponentParameter(697, "Label", "Description");
                // ShowDescriptionTerms controls whether DescriptionTerms, the HTML held by the
                // editor below, is displayed.
                __builder.AddComponentParameter(698, "Checked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(PageData.ShowDescriptionTerms));
                __builder.AddComponentParameter(699, "CheckedChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.Boolean>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Boolean>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.ShowDescriptionTerms = __value, PageData.ShowDescriptionTerms))));
                __builder.AddComponentParameter(700, "CheckedExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Nullable<System.Boolean>>>>(() => PageData.ShowDescriptionTerms));
                __builder.CloseComponent();
                __builder.AddMarkupContent(701, "\n\n\n                        ");
                // The terms editor uses the default toolbar and reports each change to
                // setTermsPage.
                __builder.OpenComponent<Syncfusion.Blazor.RichTextEditor.SfRichTextEditor>(702);
                __builder.AddComponentParameter(703, "EditorMode", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.RichTextEditor.EditorMode>(Syncfusion.Blazor.RichTextEditor.EditorMode.HTML));
                __builder.AddComponentParameter(704, "Width", "80%");
                __builder.AddComponentParameter(705, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(PageData.DescriptionTerms));
                __builder.AddComponentParameter(706, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.DescriptionTerms = __value, PageData.DescriptionTerms))));
                __builder.AddComponentParameter(707, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.String>>>(() => PageData.DescriptionTerms));
                __builder.AddAttribute(708, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                    __builder2.OpenComponent<Syncfusion.Blazor.RichTextEditor.RichTextEditorEvents>(709);
                    __builder2.AddComponentParameter(710, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.RichTextEditor.ChangeEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.RichTextEditor.ChangeEventArgs>(this, () => { setTermsPage.Invoke(PageData); })));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(711, "\n                        ");
                    __builder2.OpenComponent<Syncfusion.Blazor.RichTextEditor.RichTextEditorQuickToolbarSettings>(712);
                    __builder2.AddComponentParameter(713, "Enable", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(714, "\n                        ");
                    __builder2.OpenComponent<Syncfusion.Blazor.RichTextEditor.RichTextEditorImageSettings>(715);
                    __builder2.AddComponentParameter(716, "Display", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.RichTextEditor.ImageDisplay>(Syncfusion.Blazor.RichTextEditor.ImageDisplay.Inline));
                    __builder2.AddComponentParameter(717, "SaveFormat", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.RichTextEditor.SaveFormat>(Syncfusion.Blazor.RichTextEditor.SaveFormat.Blob));
                    __builder2.CloseComponent();
                    
                }
                ));
                __builder.CloseComponent();
                __builder.CloseElement();
                __builder.OpenElement(718, "div");
                __builder.AddAttribute(719, "class", "row mt-2 ml-1");
                __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfCheckBox<System.Nullable<System.Boolean>>>(720);
                __builder.AddComponentParameter(721, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>(this, () => { setTermsPage.Invoke(PageData); })));
                __builder.AddComponentParameter(722, "Label", "Valid For");
                // Valid For pairs the ValidTextShow flag with the ValidText string; both report to
                // setTermsPage.
                __builder.AddComponentParameter(723, "Checked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(PageData.ValidTextShow));
                __builder.AddComponentParameter(724, "CheckedChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.Boolean>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Boolean>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.ValidTextShow = __value, PageData.ValidTextShow))));
                __builder.AddComponentParameter(725, "CheckedExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Nullable<System.Boolean>>>>(() => PageData.ValidTextShow));
                __builder.CloseComponent();
                __builder.AddMarkupContent(726, "\n                ");
                // ValidText is free text; nothing here parses it or checks its format.
                __builder.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(727);
                __builder.AddComponentParameter(728, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Inputs.ChangedEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.ChangedEventArgs>(this, () => { setTermsPage.Invoke(PageData); })));
                __builder.AddComponentParameter(729, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(PageData.ValidText));
                __builder.AddComponentParameter(730, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.ValidText = __value, PageData.ValidText))));
                __builder.AddComponentParameter(731, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.String>>>(() => PageData.ValidText));
                __builder.CloseComponent();
                __builder.CloseElement();
            }
             // Back section. Its visibility is stored in FooterVisible, and every control here
             // reports through setBackPage.
             if (tempVis == templateSections.back)
            {
                __builder.OpenElement(732, "div");
                __builder.AddAttribute(733, "class", "row mt-2 ml-1");
                __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfCheckBox<System.Nullable<System.Boolean>>>(734);
                __builder.AddComponentParameter(735, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>(this, () => { setBackPage.Invoke(PageData); })));
                __builder.AddComponentParameter(736, "Label", "Section visible");
                __builder.AddComponentParameter(737, "LabelPosition", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Buttons.LabelPosition>(Syncfusion.Blazor.Buttons.LabelPosition.Before));
                __builder.AddComponentParameter(738, "Checked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(PageData.FooterVisible));
                __builder.AddComponentParameter(739, "CheckedChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.Boolean>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Boolean>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.FooterVisible = __value, PageData.FooterVisible))));
                __builder.AddComponentParameter(740, "CheckedExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Nullable<System.Boolean>>>>(() => PageData.FooterVisible));
                __builder.CloseComponent();
                __builder.CloseElement();
                 if (isProp)
                {
                    // The back section's Show Logo binds LogoFooterVis, a flag separate from the
                    // cover's LogoVis, and it needs only isProp, not a nonzero SubscriptionStatus.
                    __builder.OpenElement(741, "div");
                    __builder.AddAttribute(742, "class", "row mt-2 ml-1");
                    __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfCheckBox<System.Nullable<System.Boolean>>>(743);
                    __builder.AddComponentParameter(744, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>(this, () => { setBackPage.Invoke(PageData); })));
                    __builder.AddComponentParameter(745, "Label", "Show Logo");
                    __builder.AddComponentParameter(746, "Checked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(PageData.LogoFooterVis));
                    __builder.AddComponentParameter(747, "CheckedChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.Boolean>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Boolean>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.LogoFooterVis = __value, PageData.LogoFooterVis))));
                    __builder.AddComponentParameter(748, "CheckedExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Nullable<System.Boolean>>>>(() => PageData.LogoFooterVis));
                    __builder.CloseComponent();
                    __builder.CloseElement();
                }
                __builder.OpenElement(749, "div");
                __builder.AddAttribute(750, "class", "row mt-2 ml-1 mb-2");
                __builder.OpenElement(751, "a");
                // showAddressOptions runs with the click arguments dropped. The address block
                // below reads showAddressOptionsB after the click's re-render.
                __builder.AddAttribute(752, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Action(() => showAddressOptions())));
                __builder.AddContent(753, "SHOW ADDRESS OPTIONS");
                __builder.CloseElement();
                __builder.CloseElement();
                 // The address fields render only while showAddressOptionsB is true. Street, city,
                 // state and zip are separate PageData fields.
                 if (showAddressOptionsB)
                {
                    __builder.OpenElement(754, "div");
                    __builder.AddAttribute(755, "class", "row mt-2 ml-2");
                    // The Show Address flag comes first, then the street box in the same row;
                    // city, state and zip sit in a nested row below.
                    __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfCheckBox<System.Nullable<System.Boolean>>>(756);
                    __builder.AddComponentParameter(757, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>(this, () => { setBackPage.Invoke(PageData); })));
                    __builder.AddComponentParameter(758, "Label", "Show Address");
                    __builder.AddComponentParameter(759, "Checked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(PageData.ShowAddress));
                    __builder.AddComponentParameter(760, "CheckedChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.Boolean>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Boolean>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.ShowAddress = __value, PageData.ShowAddress))));
                    __builder.AddComponentParameter(761, "CheckedExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Nullable<System.Boolean>>>>(() => PageData.ShowAddress));
                    __builder.CloseComponent();
                    __builder.AddMarkupContent(762, "\n                                      ");
                    __builder.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(763);
                    __builder.AddComponentParameter(764, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Inputs.ChangedEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.ChangedEventArgs>(this, () => { setBackPage.Invoke(PageData); })));
                    // No FloatLabelType is set on these address boxes, unlike Group Job By, so
                    // their placeholders follow the text box's default behaviour.
                    __builder.AddComponentParameter(765, "Placeholder", "Street");
                    __builder.AddComponentParameter(766, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(PageData.AddressText));
                    __builder.AddComponentParameter(767, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.AddressText = __value, PageData.AddressText))));
                    __builder.AddComponentParameter(768, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.String>>>(() => PageData.AddressText));
                    __builder.CloseComponent();
                    __builder.AddMarkupContent(769, "\n                                      \n\n                                        ");
                    // A nested row inside the address row, holding two flexible col divs for city
                    // and state and a col-3 for zip.
                    __builder.OpenElement(770, "div");
                    __builder.AddAttribute(771, "class", "row mt-2");
                    __builder.OpenElement(772, "div");
                    __builder.AddAttribute(773, "class", "col");
                    __builder.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(774);
                    __builder.AddComponentParameter(775, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Inputs.ChangedEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.ChangedEventArgs>(this, () => { setBackPage.Invoke(PageData); })));
                    __builder.AddComponentParameter(776, "Placeholder", "City");
                    __builder.AddComponentParameter(777, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(PageData.AddressCityText));
                    __builder.AddComponentParameter(778, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.AddressCityText = __value, PageData.AddressCityText))));
                    __builder.AddComponentParameter(779, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.String>>>(() => PageData.AddressCityText));
                    __builder.CloseComponent();
                    __builder.CloseElement();
                    __builder.AddMarkupContent(780, "\n                                           ");
                    __builder.OpenElement(781, "div");
                    __builder.AddAttribute(782, "class", "col");
                    __builder.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(783);
                    __builder.AddComponentParameter(784, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Inputs.ChangedEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.ChangedEventArgs>(this, () => { setBackPage.Invoke(PageData); })));
                    __builder.AddComponentParameter(785, "Placeholder", "State");
                    __builder.AddComponentParameter(786, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(PageData.AddressStateText));
                    __builder.AddComponentParameter(787, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.AddressStateText = __value, PageData.AddressStateText))));
                    __builder.AddComponentParameter(788, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.String>>>(() => PageData.AddressStateText));
                    __builder.CloseComponent();
                    __builder.CloseElement();
                    __builder.AddMarkupContent(789, "\n                                       ");
                    __builder.OpenElement(790, "div");
                    // col-3 takes 3 of the 12 grid columns, a quarter of this nested row. City and
                    // state, as plain col, split the other three quarters equally, about 37.5%
                    // each.
                    __builder.AddAttribute(791, "class", "col-3");
                    __builder.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(792);
                    __builder.AddComponentParameter(793, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Inputs.ChangedEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.ChangedEventArgs>(this, () => { setBackPage.Invoke(PageData); })));
                    __builder.AddComponentParameter(794, "Placeholder", "Zip");
                    __builder.AddComponentParameter(795, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(PageData.AddressZipText));
                    __builder.AddComponentParameter(796, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.AddressZipText = __value, PageData.AddressZipText))));
                    __builder.AddComponentParameter(797, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.String>>>(() => PageData.AddressZipText));
                    __builder.CloseComponent();
                    // These three closes end the zip column, the nested row and the Show Address
                    // row, in that order.
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.CloseElement();
                }
                __builder.OpenElement(798, "div");
                __builder.AddAttribute(799, "class", "row mt-2 ml-1 mb-2");
                __builder.OpenElement(800, "a");
                // The click calls showMoreOptions, and the block below tests showMoreOptionsB.
                __builder.AddAttribute(801, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Action(() => showMoreOptions())));
                __builder.AddContent(802, "SHOW MORE OPTIONS");
                __builder.CloseElement();
                __builder.CloseElement();
                 // Website, telephone and email options render only while showMoreOptionsB is
                 // true. This flag is separate from the cover section's showMoreOptionsCov.
                 if (showMoreOptionsB)
                {
                    __builder.OpenElement(803, "div");
                    __builder.AddAttribute(804, "class", "row mt-2 ml-1");
                    __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfCheckBox<System.Nullable<System.Boolean>>>(805);
                    __builder.AddComponentParameter(806, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>(this, () => { setBackPage.Invoke(PageData); })));
                    __builder.AddComponentParameter(807, "Label", "Website");
                    __builder.AddComponentParameter(808, "Checked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(PageData.ShowWebsite));
                    __builder.AddComponentParameter(809, "CheckedChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.Boolean>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Boolean>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.ShowWebsite = __value, PageData.ShowWebsite))));
                    __builder.AddComponentParameter(810, "CheckedExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Nullable<System.Boolean>>>>(() => PageData.ShowWebsite));
                    __builder.CloseComponent();
                    __builder.AddMarkupContent(811, "\n                            ");
                    __builder.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(812);
                    __builder.AddComponentParameter(813, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Inputs.ChangedEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.ChangedEventArgs>(this, () => { setBackPage.Invoke(PageData); })));
                    __builder.AddComponentParameter(814, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(PageData.WebsiteText));
                    __builder.AddComponentParameter(815, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.WebsiteText = __value, PageData.WebsiteText))));
                    __builder.AddComponentParameter(816, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.String>>>(() => PageData.WebsiteText));
                    __builder.CloseComponent();
                    __builder.CloseElement();
                    __builder.OpenElement(817, "div");
                    // mb-4 adds a larger bottom margin under the Telephone and Email rows than the
                    // mt-2 spacing between other rows.
                    __builder.AddAttribute(818, "class", "row mt-2 ml-1 mb-4");
                    __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfCheckBox<System.Nullable<System.Boolean>>>(819);
                    __builder.AddComponentParameter(820, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>(this, () => { setBackPage.Invoke(PageData); })));
                    __builder.AddComponentParameter(821, "Label", "Telephone");
                    __builder.AddComponentParameter(822, "Checked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(PageData.ShowTel));
                    __builder.AddComponentParameter(823, "CheckedChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.Boolean>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Boolean>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.ShowTel = __value, PageData.ShowTel))));
                    __builder.AddComponentParameter(824, "CheckedExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Nullable<System.Boolean>>>>(() => PageData.ShowTel));
                    __builder.CloseComponent();
                    __builder.AddMarkupContent(825, "\n                          ");
                    __builder.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(826);
                    __builder.AddComponentParameter(827, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Inputs.ChangedEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.ChangedEventArgs>(this, () => { setBackPage.Invoke(PageData); })));
                    __builder.AddComponentParameter(828, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(PageData.TelText));
                    __builder.AddComponentParameter(829, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.TelText = __value, PageData.TelText))));
                    __builder.AddComponentParameter(830, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.String>>>(() => PageData.TelText));
                    __builder.CloseComponent();
                    __builder.CloseElement();
                    __builder.OpenElement(831, "div");
                    __builder.AddAttribute(832, "class", "row mt-2 ml-1 mb-4");
                    __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfCheckBox<System.Nullable<System.Boolean>>>(833);
                    __builder.AddComponentParameter(834, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<System.Boolean>>>(this, () => { setBackPage.Invoke(PageData); })));
                    __builder.AddComponentParameter(835, "Label", "Email");
                    // This checkbox binds the lower-case showEmail member as spelled in PageData.
                    __builder.AddComponentParameter(836, "Checked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(PageData.showEmail));
                    __builder.AddComponentParameter(837, "CheckedChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.Boolean>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Boolean>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.showEmail = __value, PageData.showEmail))));
                    __builder.AddComponentParameter(838, "CheckedExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Nullable<System.Boolean>>>>(() => PageData.showEmail));
                    __builder.CloseComponent();
                    __builder.AddMarkupContent(839, "\n                          ");
                    __builder.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(840);
                    __builder.AddComponentParameter(841, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Inputs.ChangedEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.ChangedEventArgs>(this, () => { setBackPage.Invoke(PageData); })));
                    // EmailText is stored exactly as typed; nothing here checks that it is a valid
                    // address.
                    __builder.AddComponentParameter(842, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(PageData.EmailText));
                    __builder.AddComponentParameter(843, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.EmailText = __value, PageData.EmailText))));
                    __builder.AddComponentParameter(844, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.String>>>(() => PageData.EmailText));
                    __builder.CloseComponent();
                    __builder.CloseElement();
                }
            }
            // Closes the col pl-0 div opened before the button group, after whichever section
            // rendered.
            __builder.CloseElement();
            // Closes the 440px row. The save buttons below are therefore direct children of the
            // targetEstimatesCoverPane div, outside the fixed-width row.
            __builder.CloseElement();
            __builder.AddMarkupContent(845, "\n\n\n        ");
            // The save buttons are type "button" and prevent the default keypress action. Pressing
            // Enter in a field therefore cannot trigger them; only a click calls saveTemplate or
            // saveCloseTemplate.
            __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(846);
            // onclick is given an EventCallback built from saveTemplate, so saveTemplate may be
            // synchronous or async and may take MouseEventArgs or nothing. The panel re-renders
            // after it returns.
            __builder.AddComponentParameter(847, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, saveTemplate));
            __builder.AddEventPreventDefaultAttribute(848, "onkeypress", true);
            // An HTML button defaults to submit inside a form; type button keeps a click from
            // submitting any enclosing form.
            __builder.AddComponentParameter(849, "type", "button");
            // e-success gives the filled style; Save & Close adds e-outline for the outlined
            // variant of the same colour.
            __builder.AddComponentParameter(850, "CssClass", "e-success mt-2 mr-2 ml-2");
            __builder.AddAttribute(851, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
            {
                __builder2.AddContent(852, "Save");
            }
            ));
            __builder.CloseComponent();
            __builder.AddMarkupContent(853, "\n        ");
            __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(854);
            // Save & Close calls saveCloseTemplate with the same event wiring and keypress
            // handling as Save.
            __builder.AddComponentParameter(855, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, saveCloseTemplate));
            __builder.AddEventPreventDefaultAttribute(856, "onkeypress", true);
            __builder.AddComponentParameter(857, "type", "button");
            __builder.AddComponentParameter(858, "CssClass", "e-success e-outline mt-2 mr-2");
            __builder.AddAttribute(859, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
            {
                // The caption goes in as markup, not text, so the ampersand reaches the DOM as
                // HTML, where an ampersand followed by a space is read as a plain character.
                __builder2.AddMarkupContent(860, "Save & Close");
            }
            ));
            __builder.CloseComponent();
             // Delete is offered only for a template that already exists, meaning one whose
             // TemplateID is nonzero, and only while no delete is pending.
             if (!delTemps && PageData.TemplateID != 0)
            {
                __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(861);
                // Worked example: delTemps false with TemplateID 12 shows Delete; delTemps false
                // with TemplateID 0 shows neither button; delTemps true shows Confirm whatever the
                // TemplateID, since the Confirm test does not check it.
                __builder.AddComponentParameter(862, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, deleteTemplate));
                __builder.AddEventPreventDefaultAttribute(863, "onkeypress", true);
                __builder.AddComponentParameter(864, "type", "button");
                // e-danger and e-flat style Delete and Confirm alike, so the two differ only in
                // caption.
                __builder.AddComponentParameter(865, "CssClass", "e-danger e-flat mt-2");
                __builder.AddAttribute(866, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
                {
                    __builder2.AddContent(867, "Delete");
                }
                ));
                __builder.CloseComponent();
            }
             // While delTemps is set, the Delete button is replaced by Confirm, which calls
             // confirmDeleteTemplate. Deleting therefore takes two clicks.
             if (delTemps)
            {
                __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(868);
                // Confirm calls confirmDeleteTemplate. This method only reads delTemps, so whether
                // Confirm goes away afterwards depends on the handlers changing that flag.
                __builder.AddComponentParameter(869, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, confirmDeleteTemplate));
                __builder.AddEventPreventDefaultAttribute(870, "onkeypress", true);
                __builder.AddComponentParameter(871, "type", "button");
                __builder.AddComponentParameter(872, "CssClass", "e-danger e-flat mt-2");
                __builder.AddAttribute(873, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
                {
                    __builder2.AddContent(874, "Confirm");
                }
                ));
                __builder.CloseComponent();
            }
            // Closes the outermost col div opened at the start of the PageData block. Every frame
            // opened inside the if must be closed before this point.
            __builder.CloseElement();
}
            // The style block is emitted on every render, including while PageData is null, so the
            // toast colours and spinner overlay are always defined.
            __builder.AddMarkupContent(875, @"<style>
    html,
    body,
    #container {
        height: 100%;
        overflow: hidden;
        width: 100%;
    }


    tempInvis {
        visibility: hidden;
    }

    .DialogClassEstDesD {
        max-width: 1600px;
    }

    #defaultDialog table,
    #defaultDialog th,
    #defaultDialog td {
        border: 1px solid #D8D8D8;
        border-collapse: collapse;
    }
    .wizard-title {
        color: white;
    }

    .cbClassD
    {
        width:100%;
    }

    .overlaybg {
        background-color: #42424299 !important;
        height: 110% !important;
        position: fixed;
    }


     .template {
        border: 2px solid white;
        border-style: dotted;
        border-radius: 50%;
        border-top-color: transparent;
        border-bottom-color: transparent;
        height: 18px;
        width: 18px;
    }

    .template {
        -webkit-animation: custom-rolling 1.3s linear infinite;
        animation: custom-rolling 1.3s linear infinite;
    }


    #container {
        height: 365px;
    }

    #defaultDialog .e-dialog .e-footer-content {
        padding: 0px 10px 10px;
    }


    .ToastTop {
        background-color: forestgreen !important;
    }

    .ToastTopE {
        background-color: orangered !important;
    }

    #target {
        min-height: 450px;
        height: 100%;
    }

    .e-dialog .e-dlgcontent {
        padding: 10px 16px 10px;
    }

    .e-radio + label .e-label {
        line-height: 18px;
    }

    td {
        padding: 4px;
    }

      .circle-palette .e-container .e-palette .e-tile.e-selected,
    .rounded-palette .e-container .e-palette .e-tile.e-selected,
    .square-palette .e-container .e-palette .e-tile.e-selected,
    .scroll-palette .e-container .e-palette .e-tile.e-selected {
        outline: none;
    }


      .circle-palette .e-container .e-palette .e-tile {
        border: 0;
        height: 32px;
        width: 32px;
        border-radius: 20px;
        margin: 4px;
    }
    .mobile .circle-palette .e-container .e-palette .e-tile {
        height: 32px;
        width: 32px;
    }

    .circle-palette .e-container .e-palette .e-tile:hover {
        box-shadow: none;
        transform: scale(1.2);
        transition: transform .2s ease-out;
    }
    .circle-palette .e-container .e-palette .e-tile::before {
        content: '';
        height: 32px;
        width: 32px;
        border-radius: 20px;
        display: inline-block;
        transform: scale(0);
        transition: transform 1.2s ease-in;
    }
    .circle-palette .e-container .e-palette .e-tile.e-selected::before {
        transform: scale(0.8);
        background-color: #fff;
        transition: transform .2s ease-out;
    }
    .circle-palette .e-container,
    .scroll-palette .e-container {
        background-color: transparent;
        border-color: transparent;
        box-shadow: none;
    }

</style>");
        }
    }
}
