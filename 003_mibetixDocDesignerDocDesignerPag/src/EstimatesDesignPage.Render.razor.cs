/*
 * Builds the whole estimates design page through Blazor's render tree. A top-right toast, an alert
 * dialog, an optional subscription dialog and a print alert sit beside one modal, full-height
 * dialog that holds the document. Inside that dialog, the nullable flags designMode, contentMode
 * and emailMode pick a design, content, preview or email layout. isInvoice and isProp then pick
 * which document template component fills that layout. Every template and side pane is wired back
 * to this class through delegate parameters, so section toggles, fonts, colours, logos, signatures
 * and template ids flow into page fields that later renders read. Rendered children are kept in
 * fields through reference captures, which are assigned once each child has rendered.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using System;
using System.IO;
using Syncfusion.Blazor.Spinner;

using mibetix.shared;

namespace mibetix.DocDesigner.DocDesignerPages.DetailsPages
{
    public partial class EstimatesDesignPage : ComponentBase, IDisposable, IAsyncDisposable
    {
        #region  Page Design
        /// <summary>
        /// Emits the page through the RenderTreeBuilder. The integer given to each call is a
        /// sequence number, and Blazor's diff matches frames between renders by these numbers. Each
        /// number must stay unique and fixed in the source, so a new element or component added
        /// here needs its own number rather than a neighbour's. Every Open call must be matched by
        /// its Close call in the same builder, including inside each nested RenderFragment lambda
        /// (__builder2 to __builder5). Otherwise the frames no longer nest as intended.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // The toast is outside every mode check, so it exists in design, content, preview and
            // email layouts alike. Its CssClass ToastTopE is coloured orangered by the style block
            // at the end of this method. The ToastTop rule defined there is not applied to this
            // toast.
            __builder.OpenComponent<Syncfusion.Blazor.Notifications.SfToast>(0);
            __builder.AddComponentParameter(1, "Title", "Info");
            __builder.AddComponentParameter(2, "CssClass", "ToastTopE");
            // Timeout is in milliseconds, so the toast closes on its own 1.5 seconds after it
            // appears unless the close button enabled below is used first. The progress bar also
            // enabled below runs over that same 1500 ms.
            __builder.AddComponentParameter(3, "Timeout", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(1500));
            __builder.AddComponentParameter(4, "ShowCloseButton", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            __builder.AddComponentParameter(5, "ShowProgressBar", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            __builder.AddComponentParameter(6, "Icon", "e-meeting");
            // The message body is read from ToastContentE on each render of this page, while the
            // title stays the fixed string Info. Changing the text therefore means setting that
            // field and letting the page render.
            __builder.AddComponentParameter(7, "Content", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(ToastContentE));
            // The toast's child content only configures it: FadeIn when shown, FadeOut when
            // hidden, and a horizontal position.
            __builder.AddAttribute(8, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenComponent<Syncfusion.Blazor.Notifications.ToastAnimationSettings>(9);
                __builder2.AddAttribute(10, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<Syncfusion.Blazor.Notifications.ToastShowAnimationSettings>(11);
                    __builder3.AddComponentParameter(12, "Effect", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Notifications.ToastEffect>(Syncfusion.Blazor.Notifications.ToastEffect.FadeIn));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(13, "\n        ");
                    __builder3.OpenComponent<Syncfusion.Blazor.Notifications.ToastHideAnimationSettings>(14);
                    __builder3.AddComponentParameter(15, "Effect", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Notifications.ToastEffect>(Syncfusion.Blazor.Notifications.ToastEffect.FadeOut));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(16, "\n    ");
                // Only X is set, to Right. The vertical placement is left to the toast's own
                // default.
                __builder2.OpenComponent<Syncfusion.Blazor.Notifications.ToastPosition>(17);
                __builder2.AddComponentParameter(18, "X", "Right");
                __builder2.CloseComponent();
            }
            ));
            // ToastObjE is assigned only after this toast has rendered, so it is not set by this
            // render while BuildRenderTree is still running. It can be used from later lifecycle
            // steps and event handlers.
            __builder.AddComponentReferenceCapture(19, (__value) => {
                ToastObjE = (Syncfusion.Blazor.Notifications.SfToast)__value;
            }
            );
            __builder.CloseComponent();
            __builder.AddMarkupContent(20, "\n\n\n");
            // The alert dialog reports its closing through diagClosedAlert with a bool. What true
            // and false mean is settled between AlertDialog and diagClosedAlert. Like every
            // reference capture here, AlertDialogs is set after the component renders.
            __builder.OpenComponent<global::mibetix.UIComponents.Components.GenericControls.Dialogs.AlertDialog>(21);
            __builder.AddComponentParameter(22, "dialogClosed", new System.Action<System.Boolean>(diagClosedAlert));
            __builder.AddComponentReferenceCapture(23, (__value) => {
                AlertDialogs = (mibetix.UIComponents.Components.GenericControls.Dialogs.AlertDialog)__value;
            }
            );
            __builder.CloseComponent();
            // The subscription wrapper is in the tree only while canshowSub is true, and its
            // closing is reported to wrapClose with a bool. When the flag turns false the
            // component is removed, but nothing here clears wrapSub, so that field can still hold
            // the removed instance.
            if (canshowSub)
            {
                __builder.OpenComponent<global::mibetix.Administration.AdminPages.WrapperSubscriptionDialog>(24);
                __builder.AddComponentParameter(25, "dialogClosed", new System.Action<System.Boolean>(wrapClose));
                __builder.AddComponentReferenceCapture(26, (__value) => {
                    wrapSub = (global::mibetix.Administration.AdminPages.WrapperSubscriptionDialog)__value;
                }
                );
                __builder.CloseComponent();
            }
            // The print alert gets no parameters and is rendered on every pass. It is reached only
            // through the pDFPrintAlert field.
            __builder.OpenComponent<global::mibetix.UIComponents.Components.GenericControls.Dialogs.PDFPrintAlert>(27);
            __builder.AddComponentReferenceCapture(28, (__value) => {
                pDFPrintAlert = (mibetix.UIComponents.Components.GenericControls.Dialogs.PDFPrintAlert)__value;
            }
            );
            __builder.CloseComponent();
            __builder.AddMarkupContent(29, "\n\n\n\n");
            // Wrapper div with a fixed id. It is opened before the main dialog and closed right
            // after it, so the SfDialog and everything inside it render as its child.
            __builder.OpenElement(30, "div");
            __builder.AddAttribute(31, "id", "targetEstimatesTemplatePage");
            // The main dialog is modal, cannot be dragged, has a close icon and sits at ZIndex 999
            // with full height. Every mode-dependent piece of the page (header text, document,
            // side pane, guides and footer buttons) lives inside its templates below.
            __builder.OpenComponent<Syncfusion.Blazor.Popups.SfDialog>(32);
            __builder.AddComponentParameter(33, "ZIndex", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<double>(999));
            // Width is bound to diWidth as a string, so that field must hold a CSS length such as
            // a percentage or pixel value. A change takes effect on the next render.
            __builder.AddComponentParameter(34, "Width", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(diWidth));
            __builder.AddComponentParameter(35, "Height", "100%");
            // Visible is passed as the constant false on every render, so this parameter by itself
            // never opens the dialog. Showing it has to go through the dialog component, which is
            // reachable via DialogObj.
            __builder.AddComponentParameter(36, "Visible", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false));
            __builder.AddComponentParameter(37, "IsModal", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
            __builder.AddComponentParameter(38, "AllowDragging", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false));
            __builder.AddComponentParameter(39, "ShowCloseIcon", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
            __builder.AddAttribute(40, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenComponent<Syncfusion.Blazor.Popups.DialogPositionData>(41);
                // The first position block takes X and Y from Xvalue and Yvalue, both read as
                // strings on each render.
                __builder2.AddComponentParameter(42, "X", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Xvalue));
                __builder2.AddComponentParameter(43, "Y", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Yvalue));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(44, "\n        \n\n        ");
                __builder2.OpenComponent<Syncfusion.Blazor.Popups.DialogEvents>(45);
                // Closed is wrapped in an EventCallback whose receiver is this page, so Blazor
                // re-renders the page after diaClose runs. Any flags diaClose changes are
                // therefore reflected in the next tree without an explicit refresh.
                __builder2.AddComponentParameter(46, "Closed", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Popups.CloseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Popups.CloseEventArgs>(this, diaClose)));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(47, "\n        ");
                __builder2.OpenComponent<Syncfusion.Blazor.Popups.DialogTemplates>(48);
                // The header text depends on the mode and the kind of document. Preview mode, with
                // designMode explicitly false and emailMode not true, gets an empty header.
                __builder2.AddAttribute(49, "Header", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    // Returning from the fragment lambda adds nothing to the header. A null
                    // designMode does not take this exit, because the null check fails first. So a
                    // page whose designMode is still unset shows a header, and email mode shows
                    // one even when designMode is false.
                    if (designMode != null && designMode == false && emailMode != true)
                    {
                        return;
                    }

                    // isInvoice is tested before isProp, so an invoice always gets the invoice
                    // title, even if isProp is also true.
                    if (isInvoice)
                    {
                        __builder3.AddMarkupContent(50, "<div style=\"text-align: center;\">Edit Invoices to Turn Heads</div>");
                    }
                    else
                    {
                        // This if and the one below test isProp and its negation, so exactly one
                        // of them runs on each render, just as an if/else would.
                        if (isProp)
                        {
                            __builder3.AddMarkupContent(51, "<div style=\"text-align: center;\">Edit Proposals to Turn Heads</div>");
                        }
                        if (!isProp)
                        {
                            // Bids replace Quotes only when companyG is set and its Industry,
                            // lowercased, is exactly builder. Builder and BUILDER match; Builders,
                            // any other text or a null companyG fall through to the Quotes title.
                            if (companyG != null && companyG.Industry.ToLower() == "builder")
                            {
                                __builder3.AddMarkupContent(52, "<div style=\"text-align: center;\">Edit Bids to Turn Heads</div>");
                            }
                            else
                            {
                                __builder3.AddMarkupContent(53, "<div style=\"text-align: center;\">Edit Quotes to Turn Heads</div>");
                            }
                        }
                    }
                }
                ));
                // The body holds, in order: an optional spacer row, two spinners, one document
                // area picked by mode, a side pane picked by mode, and in preview the guide
                // popups. Everything from the spinners to the side pane shares one row div.
                __builder2.AddAttribute(54, "Content", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    // In preview, unless contentMode is true, an empty div with only row and
                    // margin classes is placed above the content, with nothing inside it.
                    if (designMode != null && designMode == false && emailMode != true)
                    {
                        if (contentMode != true)
                        {
                            __builder3.OpenElement(55, "div");
                            __builder3.AddAttribute(56, "class", "row mb-1 ml-1");
                            __builder3.CloseElement();
                        }
                    }

                    // This row div stays open across the spinners, the document area and the side
                    // pane, and closes only after the side-pane region. All of them therefore lay
                    // out as children of one row, while the guide popups come after it.
                    __builder3.OpenElement(57, "div");
                    __builder3.AddAttribute(58, "class", "row ml-1");
                    // First spinner: size 80, with the e-spin-overlay class and ZIndex 4000, which
                    // is above the dialog's 999. Its template is the CubeLoader component instead
                    // of the stock spinner graphic. Nothing in this method shows or hides it; that
                    // is done through SpinnerObj.
                    __builder3.OpenComponent<Syncfusion.Blazor.Spinner.SfSpinner>(59);
                    __builder3.AddComponentParameter(60, "Size", "80");
                    __builder3.AddComponentParameter(61, "ZIndex", "4000");
                    __builder3.AddComponentParameter(62, "CssClass", "e-spin-overlay");
                    __builder3.AddAttribute(63, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.OpenComponent<Syncfusion.Blazor.Spinner.SpinnerTemplates>(64);
                        __builder4.AddAttribute(65, "Template", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.OpenComponent<global::mibetix.UIComponents.Components.GenericControls.TextBox.CubeLoader>(66);
                            __builder5.CloseComponent();
                        }
                        ));
                        __builder4.CloseComponent();
                    }
                    ));
                    __builder3.AddComponentReferenceCapture(67, (__value) => {
                        SpinnerObj = (Syncfusion.Blazor.Spinner.SfSpinner)__value;
                    }
                    );
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(68, "\n\n\n                    ");
                    // Second spinner, the same as the first except for the fixed label Generating
                    // Quote, kept in SpinnerObj2 so it can be driven apart from SpinnerObj. The
                    // label reads the same whether the document is an invoice, proposal or quote.
                    __builder3.OpenComponent<Syncfusion.Blazor.Spinner.SfSpinner>(69);
                    __builder3.AddComponentParameter(70, "Size", "80");
                    __builder3.AddComponentParameter(71, "ZIndex", "4000");
                    __builder3.AddComponentParameter(72, "Label", "Generating Quote");
                    __builder3.AddComponentParameter(73, "CssClass", "e-spin-overlay");
                    __builder3.AddAttribute(74, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.OpenComponent<Syncfusion.Blazor.Spinner.SpinnerTemplates>(75);
                        __builder4.AddAttribute(76, "Template", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.OpenComponent<global::mibetix.UIComponents.Components.GenericControls.TextBox.CubeLoader>(77);
                            __builder5.CloseComponent();
                        }
                        ));
                        __builder4.CloseComponent();
                    }
                    ));
                    __builder3.AddComponentReferenceCapture(78, (__value) => {
                        SpinnerObj2 = (Syncfusion.Blazor.Spinner.SfSpinner)__value;
                    }
                    );
                    __builder3.CloseComponent();

                    // Document area, first case: design or content mode, where designMode true or
                    // contentMode true both land here. For example, designMode false, contentMode
                    // true and emailMode true still take this branch, because the email branch
                    // further down is reached only when neither flag is true.
                    if ((designMode != null && (designMode == true)) || (contentMode != null && contentMode == true))
                    {
                        __builder3.OpenElement(79, "div");
                        // The template is rendered whether loadQuote is true or false; only the
                        // wrapper's class changes. The component therefore stays in the tree and
                        // keeps its state when loadQuote flips, instead of being created again.
                        __builder3.AddAttribute(80, "class", loadQuote ? "maxscreenscale" : "maxscreenscaleHidden");

                        // Invoices use the MasterBasic from PDFQuoteTemplates, the same type as
                        // quotes, but under their own sequence numbers. If isInvoice changes
                        // between renders, Blazor removes the old instance and creates a new one
                        // rather than updating it in place.
                        if (isInvoice)
                        {
                            __builder3.OpenComponent<global::mibetix.PDFQuoteTemplates.MasterBasic>(81);
                            // inDesign, invisible and inContent pass the current mode flags down.
                            // invisible is a plain bool on the page and is widened to a nullable
                            // bool for this parameter.
                            __builder3.AddComponentParameter(82, "inDesign", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(designMode));
                            __builder3.AddComponentParameter(83, "invisible", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(invisible));
                            __builder3.AddComponentParameter(84, "inContent", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(contentMode));
                            // loadedComplete and the eight section callbacks are method groups on
                            // this page, so the template can report its load and each section
                            // switch back up. setCover and setBack are bound here as Action<bool>,
                            // which selects their bool overloads; the design and content panes
                            // bind the long overloads of the same names.
                            __builder3.AddComponentParameter(85, "loadedComplete", new System.Action<System.Boolean>(loadedComplete));
                            __builder3.AddComponentParameter(86, "setNoneCB", new System.Action<System.Boolean>(setNone));
                            __builder3.AddComponentParameter(87, "setCoverCB", new System.Action<System.Boolean>(setCover));
                            __builder3.AddComponentParameter(88, "setIntroductionCB", new System.Action<System.Boolean>(setIntroduction));
                            __builder3.AddComponentParameter(89, "setQuoteItemsCB", new System.Action<System.Boolean>(setQuoteItems));
                            __builder3.AddComponentParameter(90, "setAllowanceCB", new System.Action<System.Boolean>(setAllowance));
                            __builder3.AddComponentParameter(91, "setSummaryCB", new System.Action<System.Boolean>(setSummary));
                            __builder3.AddComponentParameter(92, "setTermsCB", new System.Action<System.Boolean>(setTerms));
                            __builder3.AddComponentParameter(93, "setBackCB", new System.Action<System.Boolean>(setBack));
                            // masterBQ is assigned from several branches (invoice and quote, in
                            // the design, preview and invisible email layouts), while masterB is
                            // assigned only for proposals. Code that reads them has to choose by
                            // isInvoice and isProp in the same order used here, because the field
                            // not rendered this time is never cleared.
                            __builder3.AddComponentReferenceCapture(94, (__value) => {
                                masterBQ = (mibetix.PDFQuoteTemplates.MasterBasic)__value;
                            }
                            );
                            __builder3.CloseComponent();
                        }
                        else
                        {
                            // Proposals that are not invoices use the MasterBasic from the
                            // PDFTemplates namespace, a different type from the quote template,
                            // and are captured into masterB.
                            if (isProp)
                            {
                                __builder3.OpenComponent<global::mibetix.PDFTemplates.MasterBasic>(95);
                                __builder3.AddComponentParameter(96, "inDesign", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(designMode));
                                __builder3.AddComponentParameter(97, "invisible", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(invisible));
                                __builder3.AddComponentParameter(98, "inContent", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(contentMode));
                                __builder3.AddComponentParameter(99, "loadedComplete", new System.Action<System.Boolean>(loadedComplete));
                                __builder3.AddComponentParameter(100, "setNoneCB", new System.Action<System.Boolean>(setNone));
                                __builder3.AddComponentParameter(101, "setCoverCB", new System.Action<System.Boolean>(setCover));
                                __builder3.AddComponentParameter(102, "setIntroductionCB", new System.Action<System.Boolean>(setIntroduction));
                                __builder3.AddComponentParameter(103, "setQuoteItemsCB", new System.Action<System.Boolean>(setQuoteItems));
                                __builder3.AddComponentParameter(104, "setAllowanceCB", new System.Action<System.Boolean>(setAllowance));
                                __builder3.AddComponentParameter(105, "setSummaryCB", new System.Action<System.Boolean>(setSummary));
                                __builder3.AddComponentParameter(106, "setTermsCB", new System.Action<System.Boolean>(setTerms));
                                __builder3.AddComponentParameter(107, "setBackCB", new System.Action<System.Boolean>(setBack));
                                __builder3.AddComponentReferenceCapture(108, (__value) => {
                                    masterB = (mibetix.PDFTemplates.MasterBasic)__value;
                                }
                                );
                                __builder3.CloseComponent();
                            }

                            // Quotes and bids, meaning neither invoice nor proposal, use the same
                            // quote MasterBasic type as invoices and are captured into masterBQ as
                            // well.
                            if (!isProp)
                            {
                                __builder3.OpenComponent<global::mibetix.PDFQuoteTemplates.MasterBasic>(109);
                                __builder3.AddComponentParameter(110, "inDesign", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(designMode));
                                __builder3.AddComponentParameter(111, "invisible", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(invisible));
                                __builder3.AddComponentParameter(112, "inContent", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(contentMode));
                                __builder3.AddComponentParameter(113, "loadedComplete", new System.Action<System.Boolean>(loadedComplete));
                                __builder3.AddComponentParameter(114, "setNoneCB", new System.Action<System.Boolean>(setNone));
                                __builder3.AddComponentParameter(115, "setCoverCB", new System.Action<System.Boolean>(setCover));
                                __builder3.AddComponentParameter(116, "setIntroductionCB", new System.Action<System.Boolean>(setIntroduction));
                                __builder3.AddComponentParameter(117, "setQuoteItemsCB", new System.Action<System.Boolean>(setQuoteItems));
                                __builder3.AddComponentParameter(118, "setAllowanceCB", new System.Action<System.Boolean>(setAllowance));
                                __builder3.AddComponentParameter(119, "setSummaryCB", new System.Action<System.Boolean>(setSummary));
                                __builder3.AddComponentParameter(120, "setTermsCB", new System.Action<System.Boolean>(setTerms));
                                __builder3.AddComponentParameter(121, "setBackCB", new System.Action<System.Boolean>(setBack));
                                __builder3.AddComponentReferenceCapture(122, (__value) => {
                                    masterBQ = (mibetix.PDFQuoteTemplates.MasterBasic)__value;
                                }
                                );
                                __builder3.CloseComponent();
                            }
                        }
                        __builder3.CloseElement();
                    }
                    else if (designMode != null && designMode == false && emailMode != true)
                    {
                        // Second case: preview, with designMode explicitly false, emailMode not
                        // true, and contentMode not true because the first case did not match.
                        // Until loadQuote is true, a skeleton placeholder sits before the
                        // still-collapsed document. Once it is true, the skeleton is dropped and
                        // the wrapper switches to its visible class.
                        if (!loadQuote)
                        {
                            __builder3.OpenComponent<global::mibetix.UIComponents.Components.GenericControls.TextBox.SkeletonDocs>(123);
                            __builder3.CloseComponent();
                        }
                        __builder3.OpenElement(124, "div");
                        // The Preview class pair sets no height or width at 800px and wider,
                        // unlike the design classes' fixed 770px height. At those widths the
                        // preview takes the template's own size; below 800px both Preview classes
                        // only centre it with flex.
                        __builder3.AddAttribute(125, "class", loadQuote ? "maxscreenscalePreview" : "maxscreenscalePreviewHidden");

                        // Same three-way template choice as the design case, but with its own
                        // sequence numbers and wrapper. Moving between design and preview
                        // therefore replaces the template instance rather than reusing it.
                        if (isInvoice)
                        {
                            __builder3.OpenComponent<global::mibetix.PDFQuoteTemplates.MasterBasic>(126);
                            __builder3.AddComponentParameter(127, "inDesign", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(designMode));
                            __builder3.AddComponentParameter(128, "invisible", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(invisible));
                            __builder3.AddComponentParameter(129, "inContent", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(contentMode));
                            __builder3.AddComponentParameter(130, "loadedComplete", new System.Action<System.Boolean>(loadedComplete));
                            __builder3.AddComponentParameter(131, "setNoneCB", new System.Action<System.Boolean>(setNone));
                            __builder3.AddComponentParameter(132, "setCoverCB", new System.Action<System.Boolean>(setCover));
                            __builder3.AddComponentParameter(133, "setIntroductionCB", new System.Action<System.Boolean>(setIntroduction));
                            __builder3.AddComponentParameter(134, "setQuoteItemsCB", new System.Action<System.Boolean>(setQuoteItems));
                            __builder3.AddComponentParameter(135, "setAllowanceCB", new System.Action<System.Boolean>(setAllowance));
                            __builder3.AddComponentParameter(136, "setSummaryCB", new System.Action<System.Boolean>(setSummary));
                            __builder3.AddComponentParameter(137, "setTermsCB", new System.Action<System.Boolean>(setTerms));
                            __builder3.AddComponentParameter(138, "setBackCB", new System.Action<System.Boolean>(setBack));
                            __builder3.AddComponentReferenceCapture(139, (__value) => {
                                masterBQ = (mibetix.PDFQuoteTemplates.MasterBasic)__value;
                            }
                            );
                            __builder3.CloseComponent();
                        }
                        else
                        {
                            if (isProp)
                            {
                                __builder3.OpenComponent<global::mibetix.PDFTemplates.MasterBasic>(140);
                                __builder3.AddComponentParameter(141, "inDesign", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(designMode));
                                __builder3.AddComponentParameter(142, "invisible", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(invisible));
                                __builder3.AddComponentParameter(143, "inContent", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(contentMode));
                                __builder3.AddComponentParameter(144, "loadedComplete", new System.Action<System.Boolean>(loadedComplete));
                                __builder3.AddComponentParameter(145, "setNoneCB", new System.Action<System.Boolean>(setNone));
                                __builder3.AddComponentParameter(146, "setCoverCB", new System.Action<System.Boolean>(setCover));
                                __builder3.AddComponentParameter(147, "setIntroductionCB", new System.Action<System.Boolean>(setIntroduction));
                                __builder3.AddComponentParameter(148, "setQuoteItemsCB", new System.Action<System.Boolean>(setQuoteItems));
                                __builder3.AddComponentParameter(149, "setAllowanceCB", new System.Action<System.Boolean>(setAllowance));
                                __builder3.AddComponentParameter(150, "setSummaryCB", new System.Action<System.Boolean>(setSummary));
                                __builder3.AddComponentParameter(151, "setTermsCB", new System.Action<System.Boolean>(setTerms));
                                __builder3.AddComponentParameter(152, "setBackCB", new System.Action<System.Boolean>(setBack));
                                __builder3.AddComponentReferenceCapture(153, (__value) => {
                                    masterB = (mibetix.PDFTemplates.MasterBasic)__value;
                                }
                                );
                                __builder3.CloseComponent();
                            }

                            if (!isProp)
                            {
                                __builder3.OpenComponent<global::mibetix.PDFQuoteTemplates.MasterBasic>(154);
                                __builder3.AddComponentParameter(155, "inDesign", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(designMode));
                                __builder3.AddComponentParameter(156, "invisible", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(invisible));
                                __builder3.AddComponentParameter(157, "inContent", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(contentMode));
                                __builder3.AddComponentParameter(158, "loadedComplete", new System.Action<System.Boolean>(loadedComplete));
                                __builder3.AddComponentParameter(159, "setNoneCB", new System.Action<System.Boolean>(setNone));
                                __builder3.AddComponentParameter(160, "setCoverCB", new System.Action<System.Boolean>(setCover));
                                __builder3.AddComponentParameter(161, "setIntroductionCB", new System.Action<System.Boolean>(setIntroduction));
                                __builder3.AddComponentParameter(162, "setQuoteItemsCB", new System.Action<System.Boolean>(setQuoteItems));
                                __builder3.AddComponentParameter(163, "setAllowanceCB", new System.Action<System.Boolean>(setAllowance));
                                __builder3.AddComponentParameter(164, "setSummaryCB", new System.Action<System.Boolean>(setSummary));
                                __builder3.AddComponentParameter(165, "setTermsCB", new System.Action<System.Boolean>(setTerms));
                                __builder3.AddComponentParameter(166, "setBackCB", new System.Action<System.Boolean>(setBack));
                                __builder3.AddComponentReferenceCapture(167, (__value) => {
                                    masterBQ = (mibetix.PDFQuoteTemplates.MasterBasic)__value;
                                }
                                );
                                __builder3.CloseComponent();
                            }
                        }
                        __builder3.CloseElement();
                    }
                    else if (emailMode != null && emailMode == true)
                    {
                        // Third case: email mode, reached only when neither designMode nor
                        // contentMode is true and the preview test failed. With invisible true,
                        // the document template is rendered with no wrapper div, so no size class
                        // applies, and the email template may follow it. With invisible false,
                        // only the email template is shown, inside a sized div.
                        if (invisible)
                        {
                            if (isInvoice)
                            {
                                // Same template choice as the other cases. inDesign and inContent
                                // still pass designMode and contentMode, which in this branch can
                                // only be null or false.
                                __builder3.OpenComponent<global::mibetix.PDFQuoteTemplates.MasterBasic>(168);
                                __builder3.AddComponentParameter(169, "inDesign", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(designMode));
                                __builder3.AddComponentParameter(170, "invisible", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(invisible));
                                __builder3.AddComponentParameter(171, "inContent", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(contentMode));
                                __builder3.AddComponentParameter(172, "loadedComplete", new System.Action<System.Boolean>(loadedComplete));
                                __builder3.AddComponentParameter(173, "setNoneCB", new System.Action<System.Boolean>(setNone));
                                __builder3.AddComponentParameter(174, "setCoverCB", new System.Action<System.Boolean>(setCover));
                                __builder3.AddComponentParameter(175, "setIntroductionCB", new System.Action<System.Boolean>(setIntroduction));
                                __builder3.AddComponentParameter(176, "setQuoteItemsCB", new System.Action<System.Boolean>(setQuoteItems));
                                __builder3.AddComponentParameter(177, "setAllowanceCB", new System.Action<System.Boolean>(setAllowance));
                                __builder3.AddComponentParameter(178, "setSummaryCB", new System.Action<System.Boolean>(setSummary));
                                __builder3.AddComponentParameter(179, "setTermsCB", new System.Action<System.Boolean>(setTerms));
                                __builder3.AddComponentParameter(180, "setBackCB", new System.Action<System.Boolean>(setBack));
                                __builder3.AddComponentReferenceCapture(181, (__value) => {
                                    masterBQ = (mibetix.PDFQuoteTemplates.MasterBasic)__value;
                                }
                                );
                                __builder3.CloseComponent();
                            }
                            else
                            {
                                if (isProp)
                                {
                                    __builder3.OpenComponent<global::mibetix.PDFTemplates.MasterBasic>(182);
                                    __builder3.AddComponentParameter(183, "inDesign", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(designMode));
                                    __builder3.AddComponentParameter(184, "invisible", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(invisible));
                                    __builder3.AddComponentParameter(185, "inContent", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(contentMode));
                                    __builder3.AddComponentParameter(186, "loadedComplete", new System.Action<System.Boolean>(loadedComplete));
                                    __builder3.AddComponentParameter(187, "setNoneCB", new System.Action<System.Boolean>(setNone));
                                    __builder3.AddComponentParameter(188, "setCoverCB", new System.Action<System.Boolean>(setCover));
                                    __builder3.AddComponentParameter(189, "setIntroductionCB", new System.Action<System.Boolean>(setIntroduction));
                                    __builder3.AddComponentParameter(190, "setQuoteItemsCB", new System.Action<System.Boolean>(setQuoteItems));
                                    __builder3.AddComponentParameter(191, "setAllowanceCB", new System.Action<System.Boolean>(setAllowance));
                                    __builder3.AddComponentParameter(192, "setSummaryCB", new System.Action<System.Boolean>(setSummary));
                                    __builder3.AddComponentParameter(193, "setTermsCB", new System.Action<System.Boolean>(setTerms));
                                    __builder3.AddComponentParameter(194, "setBackCB", new System.Action<System.Boolean>(setBack));
                                    __builder3.AddComponentReferenceCapture(195, (__value) => {
                                        masterB = (mibetix.PDFTemplates.MasterBasic)__value;
                                    }
                                    );
                                    __builder3.CloseComponent();
                                }

                                if (!isProp)
                                {
                                    __builder3.OpenComponent<global::mibetix.PDFQuoteTemplates.MasterBasic>(196);
                                    __builder3.AddComponentParameter(197, "inDesign", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(designMode));
                                    __builder3.AddComponentParameter(198, "invisible", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(invisible));
                                    __builder3.AddComponentParameter(199, "inContent", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(contentMode));
                                    __builder3.AddComponentParameter(200, "loadedComplete", new System.Action<System.Boolean>(loadedComplete));
                                    __builder3.AddComponentParameter(201, "setNoneCB", new System.Action<System.Boolean>(setNone));
                                    __builder3.AddComponentParameter(202, "setCoverCB", new System.Action<System.Boolean>(setCover));
                                    __builder3.AddComponentParameter(203, "setIntroductionCB", new System.Action<System.Boolean>(setIntroduction));
                                    __builder3.AddComponentParameter(204, "setQuoteItemsCB", new System.Action<System.Boolean>(setQuoteItems));
                                    __builder3.AddComponentParameter(205, "setAllowanceCB", new System.Action<System.Boolean>(setAllowance));
                                    __builder3.AddComponentParameter(206, "setSummaryCB", new System.Action<System.Boolean>(setSummary));
                                    __builder3.AddComponentParameter(207, "setTermsCB", new System.Action<System.Boolean>(setTerms));
                                    __builder3.AddComponentParameter(208, "setBackCB", new System.Action<System.Boolean>(setBack));
                                    __builder3.AddComponentReferenceCapture(209, (__value) => {
                                        masterBQ = (mibetix.PDFQuoteTemplates.MasterBasic)__value;
                                    }
                                    );
                                    __builder3.CloseComponent();
                                }
                            }
                            // masterBeforeEmail decides whether the email template is added after
                            // the document template in this invisible layout. When it is false,
                            // this layout renders the document template alone.
                            if (masterBeforeEmail)
                            {
                                if (isInvoice)
                                {
                                    // Email templates get loadedEmailComplete instead of
                                    // loadedComplete, a separate handler from the document
                                    // templates' load callback. They also get generateEmail and
                                    // inEmailDesign, which is emailMode and always true in this
                                    // branch. They receive the same section callbacks, in the bool
                                    // overloads.
                                    __builder3.OpenComponent<global::mibetix.PDFQuoteTemplates.MasterEmail>(210);
                                    __builder3.AddComponentParameter(211, "loadedComplete", new System.Action<System.Boolean>(loadedEmailComplete));
                                    // generateEmail is nullable and passed on as it is, so a null
                                    // value reaches the template as null, not as false.
                                    __builder3.AddComponentParameter(212, "generateEmail", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(generateEmail));
                                    __builder3.AddComponentParameter(213, "inEmailDesign", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(emailMode));
                                    __builder3.AddComponentParameter(214, "setNoneCB", new System.Action<System.Boolean>(setNone));
                                    __builder3.AddComponentParameter(215, "setCoverCB", new System.Action<System.Boolean>(setCover));
                                    __builder3.AddComponentParameter(216, "setIntroductionCB", new System.Action<System.Boolean>(setIntroduction));
                                    __builder3.AddComponentParameter(217, "setQuoteItemsCB", new System.Action<System.Boolean>(setQuoteItems));
                                    __builder3.AddComponentParameter(218, "setAllowanceCB", new System.Action<System.Boolean>(setAllowance));
                                    __builder3.AddComponentParameter(219, "setSummaryCB", new System.Action<System.Boolean>(setSummary));
                                    __builder3.AddComponentParameter(220, "setTermsCB", new System.Action<System.Boolean>(setTerms));
                                    __builder3.AddComponentParameter(221, "setBackCB", new System.Action<System.Boolean>(setBack));
                                    // masterEQ is set for invoices and quotes and masterE only for
                                    // proposals, mirroring the split between masterBQ and masterB.
                                    __builder3.AddComponentReferenceCapture(222, (__value) => {
                                        masterEQ = (mibetix.PDFQuoteTemplates.MasterEmail)__value;
                                    }
                                    );
                                    __builder3.CloseComponent();
                                }
                                else
                                {
                                    if (isProp)
                                    {
                                        __builder3.OpenComponent<global::mibetix.PDFTemplates.MasterEmail>(223);
                                        __builder3.AddComponentParameter(224, "loadedComplete", new System.Action<System.Boolean>(loadedEmailComplete));
                                        __builder3.AddComponentParameter(225, "generateEmail", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(generateEmail));
                                        __builder3.AddComponentParameter(226, "inEmailDesign", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(emailMode));
                                        __builder3.AddComponentParameter(227, "setNoneCB", new System.Action<System.Boolean>(setNone));
                                        __builder3.AddComponentParameter(228, "setCoverCB", new System.Action<System.Boolean>(setCover));
                                        __builder3.AddComponentParameter(229, "setIntroductionCB", new System.Action<System.Boolean>(setIntroduction));
                                        __builder3.AddComponentParameter(230, "setQuoteItemsCB", new System.Action<System.Boolean>(setQuoteItems));
                                        __builder3.AddComponentParameter(231, "setAllowanceCB", new System.Action<System.Boolean>(setAllowance));
                                        __builder3.AddComponentParameter(232, "setSummaryCB", new System.Action<System.Boolean>(setSummary));
                                        __builder3.AddComponentParameter(233, "setTermsCB", new System.Action<System.Boolean>(setTerms));
                                        __builder3.AddComponentParameter(234, "setBackCB", new System.Action<System.Boolean>(setBack));
                                        __builder3.AddComponentReferenceCapture(235, (__value) => {
                                            masterE = (mibetix.PDFTemplates.MasterEmail)__value;
                                        }
                                        );
                                        __builder3.CloseComponent();
                                    }

                                    if (!isProp)
                                    {
                                        __builder3.OpenComponent<global::mibetix.PDFQuoteTemplates.MasterEmail>(236);
                                        __builder3.AddComponentParameter(237, "loadedComplete", new System.Action<System.Boolean>(loadedEmailComplete));
                                        __builder3.AddComponentParameter(238, "generateEmail", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(generateEmail));
                                        __builder3.AddComponentParameter(239, "inEmailDesign", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(emailMode));
                                        __builder3.AddComponentParameter(240, "setNoneCB", new System.Action<System.Boolean>(setNone));
                                        __builder3.AddComponentParameter(241, "setCoverCB", new System.Action<System.Boolean>(setCover));
                                        __builder3.AddComponentParameter(242, "setIntroductionCB", new System.Action<System.Boolean>(setIntroduction));
                                        __builder3.AddComponentParameter(243, "setQuoteItemsCB", new System.Action<System.Boolean>(setQuoteItems));
                                        __builder3.AddComponentParameter(244, "setAllowanceCB", new System.Action<System.Boolean>(setAllowance));
                                        __builder3.AddComponentParameter(245, "setSummaryCB", new System.Action<System.Boolean>(setSummary));
                                        __builder3.AddComponentParameter(246, "setTermsCB", new System.Action<System.Boolean>(setTerms));
                                        __builder3.AddComponentParameter(247, "setBackCB", new System.Action<System.Boolean>(setBack));
                                        __builder3.AddComponentReferenceCapture(248, (__value) => {
                                            masterEQ = (mibetix.PDFQuoteTemplates.MasterEmail)__value;
                                        }
                                        );
                                        __builder3.CloseComponent();
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Visible email layout: only the email template, inside a div whose
                            // class pair is switched by loadQuote. At 800px and wider the shown
                            // class is 611px high and 60% wide, while the hidden one is 430px high
                            // and 910px wide. So the box changes size as well as visibility when
                            // loadQuote flips.
                            __builder3.OpenElement(249, "div");
                            __builder3.AddAttribute(250, "class", loadQuote ? "maxscreenscaleEmail" : "maxscreenscaleEmailHidden");

                            if (isInvoice)
                            {
                                __builder3.OpenComponent<global::mibetix.PDFQuoteTemplates.MasterEmail>(251);
                                __builder3.AddComponentParameter(252, "loadedComplete", new System.Action<System.Boolean>(loadedEmailComplete));
                                __builder3.AddComponentParameter(253, "generateEmail", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(generateEmail));
                                __builder3.AddComponentParameter(254, "inEmailDesign", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(emailMode));
                                __builder3.AddComponentParameter(255, "setNoneCB", new System.Action<System.Boolean>(setNone));
                                __builder3.AddComponentParameter(256, "setCoverCB", new System.Action<System.Boolean>(setCover));
                                __builder3.AddComponentParameter(257, "setIntroductionCB", new System.Action<System.Boolean>(setIntroduction));
                                __builder3.AddComponentParameter(258, "setQuoteItemsCB", new System.Action<System.Boolean>(setQuoteItems));
                                __builder3.AddComponentParameter(259, "setAllowanceCB", new System.Action<System.Boolean>(setAllowance));
                                __builder3.AddComponentParameter(260, "setSummaryCB", new System.Action<System.Boolean>(setSummary));
                                __builder3.AddComponentParameter(261, "setTermsCB", new System.Action<System.Boolean>(setTerms));
                                __builder3.AddComponentParameter(262, "setBackCB", new System.Action<System.Boolean>(setBack));
                                __builder3.AddComponentReferenceCapture(263, (__value) => {
                                    masterEQ = (mibetix.PDFQuoteTemplates.MasterEmail)__value;
                                }
                                );
                                __builder3.CloseComponent();
                            }
                            else
                            {
                                if (isProp)
                                {
                                    __builder3.OpenComponent<global::mibetix.PDFTemplates.MasterEmail>(264);
                                    __builder3.AddComponentParameter(265, "loadedComplete", new System.Action<System.Boolean>(loadedEmailComplete));
                                    __builder3.AddComponentParameter(266, "generateEmail", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(generateEmail));
                                    __builder3.AddComponentParameter(267, "inEmailDesign", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(emailMode));
                                    __builder3.AddComponentParameter(268, "setNoneCB", new System.Action<System.Boolean>(setNone));
                                    __builder3.AddComponentParameter(269, "setCoverCB", new System.Action<System.Boolean>(setCover));
                                    __builder3.AddComponentParameter(270, "setIntroductionCB", new System.Action<System.Boolean>(setIntroduction));
                                    __builder3.AddComponentParameter(271, "setQuoteItemsCB", new System.Action<System.Boolean>(setQuoteItems));
                                    __builder3.AddComponentParameter(272, "setAllowanceCB", new System.Action<System.Boolean>(setAllowance));
                                    __builder3.AddComponentParameter(273, "setSummaryCB", new System.Action<System.Boolean>(setSummary));
                                    __builder3.AddComponentParameter(274, "setTermsCB", new System.Action<System.Boolean>(setTerms));
                                    __builder3.AddComponentParameter(275, "setBackCB", new System.Action<System.Boolean>(setBack));
                                    __builder3.AddComponentReferenceCapture(276, (__value) => {
                                        masterE = (mibetix.PDFTemplates.MasterEmail)__value;
                                    }
                                    );
                                    __builder3.CloseComponent();
                                }

                                if (!isProp)
                                {
                                    __builder3.OpenComponent<global::mibetix.PDFQuoteTemplates.MasterEmail>(277);
                                    __builder3.AddComponentParameter(278, "loadedComplete", new System.Action<System.Boolean>(loadedEmailComplete));
                                    __builder3.AddComponentParameter(279, "generateEmail", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(generateEmail));
                                    __builder3.AddComponentParameter(280, "inEmailDesign", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(emailMode));
                                    __builder3.AddComponentParameter(281, "setNoneCB", new System.Action<System.Boolean>(setNone));
                                    __builder3.AddComponentParameter(282, "setCoverCB", new System.Action<System.Boolean>(setCover));
                                    __builder3.AddComponentParameter(283, "setIntroductionCB", new System.Action<System.Boolean>(setIntroduction));
                                    __builder3.AddComponentParameter(284, "setQuoteItemsCB", new System.Action<System.Boolean>(setQuoteItems));
                                    __builder3.AddComponentParameter(285, "setAllowanceCB", new System.Action<System.Boolean>(setAllowance));
                                    __builder3.AddComponentParameter(286, "setSummaryCB", new System.Action<System.Boolean>(setSummary));
                                    __builder3.AddComponentParameter(287, "setTermsCB", new System.Action<System.Boolean>(setTerms));
                                    __builder3.AddComponentParameter(288, "setBackCB", new System.Action<System.Boolean>(setBack));
                                    __builder3.AddComponentReferenceCapture(289, (__value) => {
                                        masterEQ = (mibetix.PDFQuoteTemplates.MasterEmail)__value;
                                    }
                                    );
                                    __builder3.CloseComponent();
                                }
                            }
                            __builder3.CloseElement();
                        }
                    }

                    #region RENDER DESIGN DOCUMENTS INSIDE PAGES
                    // Side pane, chosen by a separate chain of the same flags: designMode true
                    // gives the design pane, otherwise contentMode true gives the content pane,
                    // otherwise email mode may give the email settings. Preview mode and a page
                    // with every flag unset get no side pane.
                    if (designMode != null && designMode == true)
                    {
                        // The design pane gets the document kind, the current ids and designMode,
                        // plus callbacks for every styling change it can make. Each change lands
                        // in a page method, which a later render passes on to the template.
                        __builder3.OpenComponent<EstimatesDesignPane>(290);
                        __builder3.AddComponentParameter(291, "isProp", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(isProp));
                        __builder3.AddComponentParameter(292, "isInvoice", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(isInvoice));
                        // savedInitial takes a long from the design pane. The content and email
                        // panes report through savedInitialC and savedInitialE instead, so each
                        // pane's save reaches its own handler.
                        __builder3.AddComponentParameter(293, "savedInitial", new System.Action<System.Int64>(savedInitial));
                        // setContentPage, setDesignPage and setEmailPage let the pane switch the
                        // page's mode through setContentMode, setDesignMode and setEmailMode.
                        // Because those flags drive every branch in this method, a switch replaces
                        // both the pane and the document layout on the next render.
                        __builder3.AddComponentParameter(294, "setContentPage", new System.Action<System.Boolean>(setContentMode));
                        __builder3.AddComponentParameter(295, "setDesignPage", new System.Action<System.Boolean>(setDesignMode));
                        __builder3.AddComponentParameter(296, "setEmailPage", new System.Action<System.Boolean>(setEmailMode));
                        __builder3.AddComponentParameter(297, "saveCloseTemplates", new System.Action<System.Boolean>(saveCloseTemplate));
                        // setTitleAlign and the three logo size callbacks carry nullable ints, so
                        // the pane can send null as well as a number. setTitleAl, setLogosi,
                        // setLogosiF and setLogosiCF receive those values as sent.
                        __builder3.AddComponentParameter(298, "setTitleAlign", new System.Action<System.Nullable<System.Int32>>(setTitleAl));
                        // orderID and templateID go down as nullable longs. setTemplateID, bound
                        // further down, is the way a new template id comes back up to the page.
                        __builder3.AddComponentParameter(299, "orderID", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Int64>>(orderID));
                        __builder3.AddComponentParameter(300, "templateID", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Int64>>(templateID));
                        __builder3.AddComponentParameter(301, "designMode", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(designMode));
                        // Font size travels as an int, while font, colour and colour scheme travel
                        // as strings. setDefaultLogo carries a nullable bool and changeLogo a
                        // long.
                        __builder3.AddComponentParameter(302, "setFontSize", new System.Action<System.Int32>(changeFontSize));
                        __builder3.AddComponentParameter(303, "setFont", new System.Action<System.String>(changeFont));
                        __builder3.AddComponentParameter(304, "setColor", new System.Action<System.String>(onChangeColor));
                        __builder3.AddComponentParameter(305, "setColorScheme", new System.Action<System.String>(onChangeColorScheme));
                        __builder3.AddComponentParameter(306, "setDefaultLogo", new System.Action<System.Nullable<System.Boolean>>(onChangeDefault));
                        __builder3.AddComponentParameter(307, "changeLogo", new System.Action<System.Int64>(onChangeLogo));
                        __builder3.AddComponentParameter(308, "setLogoSize", new System.Action<System.Nullable<System.Int32>>(setLogosi));
                        __builder3.AddComponentParameter(309, "setLogoSizeFooter", new System.Action<System.Nullable<System.Int32>>(setLogosiF));
                        __builder3.AddComponentParameter(310, "setLogoSizeContactFooter", new System.Action<System.Nullable<System.Int32>>(setLogosiCF));
                        // changeCover and changeBack bind setCover and setBack as Action<long>,
                        // the long overloads, while the templates' section callbacks use the bool
                        // overloads of the same names. Removing or changing either overload breaks
                        // one of these two bindings.
                        __builder3.AddComponentParameter(311, "changeCover", new System.Action<System.Int64>(setCover));
                        __builder3.AddComponentParameter(312, "changeBack", new System.Action<System.Int64>(setBack));
                        __builder3.AddComponentParameter(313, "changeDesc", new System.Action<System.Int64>(setDesc));
                        __builder3.AddComponentParameter(314, "changeDesc2", new System.Action<System.Int64>(setDesc2));
                        // Both signature callbacks carry three values in a fixed order, a long, a
                        // string and then a long, handled by setSig and setSig2.
                        __builder3.AddComponentParameter(315, "changeSignature", new System.Action<System.Int64, System.String, System.Int64>(setSig));
                        __builder3.AddComponentParameter(316, "changeSignature2", new System.Action<System.Int64, System.String, System.Int64>(setSig2));
                        __builder3.AddComponentParameter(317, "setTemplateID", new System.Action<System.Int64>(setTemplateID));
                        // estimatesDesignPane is set only while the design pane is rendered and is
                        // not cleared here when the mode changes.
                        __builder3.AddComponentReferenceCapture(318, (__value) => {
                            estimatesDesignPane = (EstimatesDesignPane)__value;
                        }
                        );
                        __builder3.CloseComponent();
                    }
                    else
                    {
                        // Content pane: shares most parameters with the design pane but adds
                        // pageLoaded and six page refresh callbacks. It has no setTitleAlign
                        // parameter.
                        if (contentMode != null && contentMode == true)
                        {
                            __builder3.OpenComponent<EstimatesContentCover>(319);
                            __builder3.AddComponentParameter(320, "isProp", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(isProp));
                            __builder3.AddComponentParameter(321, "isInvoice", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(isInvoice));
                            // The content pane's save goes to savedInitialC and its load to
                            // contentPageLoad, kept apart from the design pane's handlers.
                            __builder3.AddComponentParameter(322, "savedInitial", new System.Action<System.Int64>(savedInitialC));
                            __builder3.AddComponentParameter(323, "pageLoaded", new System.Action<System.Boolean>(contentPageLoad));
                            __builder3.AddComponentParameter(324, "setContentPage", new System.Action<System.Boolean>(setContentMode));
                            __builder3.AddComponentParameter(325, "setDesignPage", new System.Action<System.Boolean>(setDesignMode));
                            __builder3.AddComponentParameter(326, "setEmailPage", new System.Action<System.Boolean>(setEmailMode));
                            __builder3.AddComponentParameter(327, "saveCloseTemplates", new System.Action<System.Boolean>(saveCloseTemplate));
                            __builder3.AddComponentParameter(328, "orderID", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Int64>>(orderID));
                            __builder3.AddComponentParameter(329, "templateID", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Int64>>(templateID));
                            __builder3.AddComponentParameter(330, "designMode", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(designMode));
                            __builder3.AddComponentParameter(331, "setFontSize", new System.Action<System.Int32>(changeFontSize));
                            __builder3.AddComponentParameter(332, "setFont", new System.Action<System.String>(changeFont));
                            __builder3.AddComponentParameter(333, "setColor", new System.Action<System.String>(onChangeColor));
                            __builder3.AddComponentParameter(334, "setColorScheme", new System.Action<System.String>(onChangeColorScheme));
                            __builder3.AddComponentParameter(335, "setDefaultLogo", new System.Action<System.Nullable<System.Boolean>>(onChangeDefault));
                            __builder3.AddComponentParameter(336, "changeLogo", new System.Action<System.Int64>(onChangeLogo));
                            __builder3.AddComponentParameter(337, "setLogoSize", new System.Action<System.Nullable<System.Int32>>(setLogosi));
                            __builder3.AddComponentParameter(338, "setLogoSizeFooter", new System.Action<System.Nullable<System.Int32>>(setLogosiF));
                            __builder3.AddComponentParameter(339, "setLogoSizeContactFooter", new System.Action<System.Nullable<System.Int32>>(setLogosiCF));
                            __builder3.AddComponentParameter(340, "changeCover", new System.Action<System.Int64>(setCover));
                            __builder3.AddComponentParameter(341, "changeBack", new System.Action<System.Int64>(setBack));
                            __builder3.AddComponentParameter(342, "changeDesc", new System.Action<System.Int64>(setDesc));
                            __builder3.AddComponentParameter(343, "changeDesc2", new System.Action<System.Int64>(setDesc2));
                            __builder3.AddComponentParameter(344, "changeSignature", new System.Action<System.Int64, System.String, System.Int64>(setSig));
                            __builder3.AddComponentParameter(345, "changeSignature2", new System.Action<System.Int64, System.String, System.Int64>(setSig2));
                            __builder3.AddComponentParameter(346, "setTemplateID", new System.Action<System.Int64>(setTemplateID));
                            // Each refresh callback takes a PageGen, so the content pane hands a
                            // page model to refreshCover, refreshIntroduction and the others.
                            // There is no refresh callback for the allowance section, although the
                            // templates do get setAllowance.
                            __builder3.AddComponentParameter(347, "setCoverPage", new System.Action<mibetix.shared.ModelsCore.PageGen>(refreshCover));
                            __builder3.AddComponentParameter(348, "setIntroductionPage", new System.Action<mibetix.shared.ModelsCore.PageGen>(refreshIntroduction));
                            __builder3.AddComponentParameter(349, "setQuoteItemsPage", new System.Action<mibetix.shared.ModelsCore.PageGen>(refreshQuoteItems));
                            __builder3.AddComponentParameter(350, "setSummaryPage", new System.Action<mibetix.shared.ModelsCore.PageGen>(refreshSummary));
                            __builder3.AddComponentParameter(351, "setTermsPage", new System.Action<mibetix.shared.ModelsCore.PageGen>(refreshTerms));
                            __builder3.AddComponentParameter(352, "setBackPage", new System.Action<mibetix.shared.ModelsCore.PageGen>(refreshBack));
                            __builder3.AddComponentReferenceCapture(353, (__value) => {
                                estimatesContentCover = (EstimatesContentCover)__value;
                            }
                            );
                            __builder3.CloseComponent();
                        }
                        else
                        {
                            // The email settings pane appears only in email mode, and only when
                            // generateEmail is exactly false and previewOnly is false. A null
                            // generateEmail fails that check, so the pane stays out of the tree
                            // until the flag is set.
                            if (emailMode != null && emailMode == true)
                            {
                                if (generateEmail == false && previewOnly == false)
                                {
                                    __builder3.OpenComponent<EstimatesEmailSettings>(354);
                                    __builder3.AddComponentParameter(355, "isProp", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(isProp));
                                    __builder3.AddComponentParameter(356, "isInvoice", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(isInvoice));
                                    __builder3.AddComponentParameter(357, "savedInitial", new System.Action<System.Int64>(savedInitialE));
                                    __builder3.AddComponentParameter(358, "pageLoaded", new System.Action<System.Boolean>(emailPageLoad));
                                    __builder3.AddComponentParameter(359, "setContentPage", new System.Action<System.Boolean>(setContentMode));
                                    __builder3.AddComponentParameter(360, "setDesignPage", new System.Action<System.Boolean>(setDesignMode));
                                    __builder3.AddComponentParameter(361, "setEmailPage", new System.Action<System.Boolean>(setEmailMode));
                                    // The email pane passes a PageGen to refreshEmailPage and its
                                    // save to savedInitialE. Unlike the other two panes it gets no
                                    // font, colour, logo or id parameters.
                                    __builder3.AddComponentParameter(362, "setEmailsPage", new System.Action<mibetix.shared.ModelsCore.PageGen>(refreshEmailPage));
                                    __builder3.AddComponentParameter(363, "saveCloseTemplates", new System.Action<System.Boolean>(saveCloseTemplate));
                                    __builder3.AddComponentReferenceCapture(364, (__value) => {
                                        estimatesEmailSettings = (EstimatesEmailSettings)__value;
                                    }
                                    );
                                    __builder3.CloseComponent();
                                }
                            }
                        }
                    }
                    #endregion

                    // Closes the row div opened before the spinners; the guide popups below are
                    // siblings of that row, not children.
                    __builder3.CloseElement();

                    // Guides need the strict preview state: designMode and contentMode both
                    // explicitly false, and emailMode not true. A null contentMode fails this test
                    // even though the preview document above still renders. In that case there are
                    // no guides, and, by the same test in the footer, no buttons.
                    if (designMode != null && designMode == false && contentMode != null && contentMode == false && emailMode != true)
                    {
                        // Guides also need renderButtons and are skipped for invoices, whose
                        // footer has only the close button.
                        if (renderButtons && !isInvoice)
                        {
                            // Each guide points at a footer button by CSS id selector (#costests,
                            // #closePre, #setshowitems, #emailCli), so these strings must match
                            // the id parameters on the footer buttons. The guides' id values run 1
                            // to 4, but they are rendered in the order 1, 4, 3, 2.
                            __builder3.OpenComponent<global::mibetix.UIComponents.Components.GenericControls.TextBox.GuideNotificationQuotesPreview>(365);
                            __builder3.AddComponentParameter(366, "guideOpened", new System.Action<System.String>(scrollOpen));
                            __builder3.AddComponentParameter(367, "targetID", "#costests");
                            __builder3.AddComponentParameter(368, "position", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Popups.Position>(Syncfusion.Blazor.Popups.Position.BottomCenter));
                            __builder3.AddComponentParameter(369, "id", "1");
                            // zind is zindex plus one, as a string, so every guide sits one layer
                            // above whatever zindex holds. For example, zindex 4000 gives each of
                            // the four guides 4001.
                            __builder3.AddComponentParameter(370, "zind", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>((zindex + 1).ToString()));
                            // Empty ChildContent: nothing is placed inside any guide from this
                            // page.
                            __builder3.AddAttribute(371, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                            }
                            ));
                            // guideNot1 to guideNot4 are assigned only while the strict preview
                            // state holds for a non-invoice with renderButtons set. They are not
                            // cleared here otherwise.
                            __builder3.AddComponentReferenceCapture(372, (__value) => {
                                guideNot1 = (mibetix.UIComponents.Components.GenericControls.TextBox.GuideNotificationQuotesPreview)__value;
                            }
                            );
                            __builder3.CloseComponent();
                            // Second guide, id 4, aimed at the close button; like the others it
                            // reports opening through scrollOpen with a string.
                            __builder3.OpenComponent<global::mibetix.UIComponents.Components.GenericControls.TextBox.GuideNotificationQuotesPreview>(373);
                            __builder3.AddComponentParameter(374, "guideOpened", new System.Action<System.String>(scrollOpen));
                            __builder3.AddComponentParameter(375, "targetID", "#closePre");
                            __builder3.AddComponentParameter(376, "position", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Popups.Position>(Syncfusion.Blazor.Popups.Position.BottomCenter));
                            __builder3.AddComponentParameter(377, "id", "4");
                            __builder3.AddComponentParameter(378, "zind", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>((zindex + 1).ToString()));
                            __builder3.AddAttribute(379, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                            }
                            ));
                            __builder3.AddComponentReferenceCapture(380, (__value) => {
                                guideNot4 = (mibetix.UIComponents.Components.GenericControls.TextBox.GuideNotificationQuotesPreview)__value;
                            }
                            );
                            __builder3.CloseComponent();
                            // Third guide, id 3, aimed at the Items toggle. Both Items button
                            // variants carry the id setshowitems, so it finds whichever variant is
                            // rendered.
                            __builder3.OpenComponent<global::mibetix.UIComponents.Components.GenericControls.TextBox.GuideNotificationQuotesPreview>(381);
                            __builder3.AddComponentParameter(382, "guideOpened", new System.Action<System.String>(scrollOpen));
                            __builder3.AddComponentParameter(383, "targetID", "#setshowitems");
                            __builder3.AddComponentParameter(384, "position", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Popups.Position>(Syncfusion.Blazor.Popups.Position.BottomCenter));
                            __builder3.AddComponentParameter(385, "id", "3");
                            __builder3.AddComponentParameter(386, "zind", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>((zindex + 1).ToString()));
                            __builder3.AddAttribute(387, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                            }
                            ));
                            __builder3.AddComponentReferenceCapture(388, (__value) => {
                                guideNot3 = (mibetix.UIComponents.Components.GenericControls.TextBox.GuideNotificationQuotesPreview)__value;
                            }
                            );
                            __builder3.CloseComponent();
                            // Fourth guide, id 2, aimed at the Email button.
                            __builder3.OpenComponent<global::mibetix.UIComponents.Components.GenericControls.TextBox.GuideNotificationQuotesPreview>(389);
                            __builder3.AddComponentParameter(390, "guideOpened", new System.Action<System.String>(scrollOpen));
                            __builder3.AddComponentParameter(391, "targetID", "#emailCli");
                            __builder3.AddComponentParameter(392, "position", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Popups.Position>(Syncfusion.Blazor.Popups.Position.BottomCenter));
                            __builder3.AddComponentParameter(393, "id", "2");
                            __builder3.AddComponentParameter(394, "zind", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>((zindex + 1).ToString()));
                            __builder3.AddAttribute(395, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                            }
                            ));
                            __builder3.AddComponentReferenceCapture(396, (__value) => {
                                guideNot2 = (mibetix.UIComponents.Components.GenericControls.TextBox.GuideNotificationQuotesPreview)__value;
                            }
                            );
                            __builder3.CloseComponent();
                        }
                    }
                }
                ));
                // Footer buttons follow the same strict preview test as the guides, plus
                // renderButtons. In every other mode the footer template is empty.
                __builder2.AddAttribute(397, "FooterTemplate", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    if (designMode != null && designMode == false && contentMode != null && contentMode == false && emailMode != true)
                    {
                        if (renderButtons)
                        {
                            if (!isInvoice)
                            {
                                // Items toggle: both variants call checkPreviewShowItems and share
                                // the id setshowitems, differing only in a checked or empty square
                                // icon. Only ShowItems equal to true shows the checked box; any
                                // other value shows the empty one.
                                if (PageData.ShowItems == true)
                                {
                                    __builder3.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(398);
                                    // The lambda reads PageData when clicked, not when rendered,
                                    // so the handler gets whatever PageData holds at that moment.
                                    // Because the callback's receiver is this page, the click also
                                    // re-renders the page, which redraws the icon from the new
                                    // ShowItems value.
                                    __builder3.AddComponentParameter(399, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => checkPreviewShowItems(PageData)));
                                    __builder3.AddComponentParameter(400, "id", "setshowitems");
                                    __builder3.AddComponentParameter(401, "CssClass", "e-success e-outline mt-2 ");
                                    __builder3.AddAttribute(402, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                                        __builder4.AddMarkupContent(403, "Items<i class=\"fa-regular fa-square-check ml-1\"></i>");
                                    }
                                    ));
                                    __builder3.CloseComponent();
                                }
                                else
                                {
                                    __builder3.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(404);
                                    __builder3.AddComponentParameter(405, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => checkPreviewShowItems(PageData)));
                                    __builder3.AddComponentParameter(406, "id", "setshowitems");
                                    __builder3.AddComponentParameter(407, "CssClass", "e-success e-outline mt-2 ");
                                    __builder3.AddAttribute(408, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                                        __builder4.AddMarkupContent(409, "Items<i class=\"fa-regular fa-square ml-1\"></i>");
                                    }
                                    ));
                                    __builder3.CloseComponent();
                                }

                                // AI Cost button, the target of guide 1 through its id costests.
                                // It calls costEstimate with no arguments.
                                __builder3.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(410);
                                __builder3.AddComponentParameter(411, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => costEstimate()));
                                __builder3.AddComponentParameter(412, "id", "costests");
                                __builder3.AddComponentParameter(413, "Content", "AI Cost");
                                __builder3.AddComponentParameter(414, "CssClass", "e-success e-outline mt-2 ");
                                __builder3.CloseComponent();

                                // Email button, id emailCli and the target of guide 2, which calls
                                // emailClient.
                                __builder3.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(415);
                                __builder3.AddComponentParameter(416, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => emailClient()));
                                __builder3.AddComponentParameter(417, "id", "emailCli");
                                __builder3.AddComponentParameter(418, "Content", "Email");
                                __builder3.AddComponentParameter(419, "CssClass", "e-info e-outline mt-2 ");
                                __builder3.CloseComponent();

                                // Close button, id closePre and the target of guide 4. It shows
                                // only an icon and calls backClient.
                                __builder3.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(420);
                                __builder3.AddComponentParameter(421, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => backClient()));
                                __builder3.AddComponentParameter(422, "id", "closePre");
                                __builder3.AddComponentParameter(423, "CssClass", "e-warning  mt-2");
                                __builder3.AddAttribute(424, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                                    __builder4.AddMarkupContent(425, "<i class=\"fa-solid fa-xmark\"></i>");
                                }
                                ));
                                __builder3.CloseComponent();
                            }
                            else
                            {
                                // Invoices get only the close button, inside its own row div and
                                // reusing the id closePre. No guide points at it here, because
                                // guides are not rendered for invoices.
                                __builder3.OpenElement(426, "div");
                                __builder3.AddAttribute(427, "class", "row mb-1 ml-1 mt-1");
                                __builder3.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(428);
                                __builder3.AddComponentParameter(429, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => backClient()));
                                __builder3.AddComponentParameter(430, "id", "closePre");
                                __builder3.AddComponentParameter(431, "CssClass", "e-warning  mt-2");
                                __builder3.AddAttribute(432, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                                    __builder4.AddMarkupContent(433, "<i class=\"fa-solid fa-xmark\"></i>");
                                }
                                ));
                                __builder3.CloseComponent();
                                __builder3.CloseElement();
                            }
                        }
                    }
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(434, "\n        ");
                // DialogButtons is given no content, so every footer action comes from
                // FooterTemplate above.
                __builder2.OpenComponent<Syncfusion.Blazor.Popups.DialogButtons>(435);
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(436, "\n        ");
                __builder2.OpenComponent<Syncfusion.Blazor.Popups.DialogPositionData>(437);
                __builder2.AddComponentParameter(438, "X", "center");
                __builder2.AddComponentParameter(439, "Y", "center");
                __builder2.CloseComponent();
            }
            ));
            // DialogObj is assigned after the dialog renders and is the handle to the dialog
            // component itself, since its Visible parameter is fixed at false.
            __builder.AddComponentReferenceCapture(440, (__value) => {
                DialogObj = (Syncfusion.Blazor.Popups.SfDialog)__value;
            }
            );
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(441, "\n\n\n\n");
            // A style element emitted into the markup on every render. Its rules are not scoped,
            // so they apply to the whole document while this page is shown, including the hidden
            // overflow on html and body. The maxscreenscale class families are defined per width
            // band (800px and wider, 401 to 799px, 400px and narrower). In each band the Hidden
            // variant sets visibility to collapse, so a hidden template still occupies its box.
            __builder.AddMarkupContent(442, "<style>\n    html,\n    body,\n    #container {\n        height: 100%;\n        overflow: hidden;\n        width: 100%;\n    }\n\n\n    tempInvis {\n        visibility: hidden;\n    }\n\n    .DialogClassEstDesD {\n        max-width: 1600px;\n    }\n\n    #defaultDialog table,\n    #defaultDialog th,\n    #defaultDialog td {\n        border: 1px solid #D8D8D8;\n        border-collapse: collapse;\n    }\n    .wizard-title {\n        color: white;\n    }\n\n\n\n    #container {\n        height: 365px;\n    }\n\n    #defaultDialog .e-dialog .e-footer-content {\n        padding: 0px 10px 10px;\n    }\n\n\n    .ToastTop {\n        background-color: forestgreen !important;\n    }\n\n    .ToastTopE {\n        background-color: orangered !important;\n    }\n\n    #target {\n        min-height: 450px;\n        height: 100%;\n    }\n\n    .e-dialog .e-dlgcontent {\n        padding: 10px 16px 10px;\n    }\n\n    .e-radio + label .e-label {\n        line-height: 18px;\n    }\n\n    td {\n        padding: 4px;\n    }\n\n      .circle-palette .e-container .e-palette .e-tile.e-selected,\n    .rounded-palette .e-container .e-palette .e-tile.e-selected,\n    .square-palette .e-container .e-palette .e-tile.e-selected,\n    .scroll-palette .e-container .e-palette .e-tile.e-selected {\n        outline: none;\n    }\n\n\n      .circle-palette .e-container .e-palette .e-tile {\n        border: 0;\n        height: 32px;\n        width: 32px;\n        border-radius: 20px;\n        margin: 4px;\n    }\n    .mobile .circle-palette .e-container .e-palette .e-tile {\n        height: 32px;\n        width: 32px;\n    }\n\n    .circle-palette .e-container .e-palette .e-tile:hover {\n        box-shadow: none;\n        transform: scale(1.2);\n        transition: transform .2s ease-out;\n    }\n    .circle-palette .e-container .e-palette .e-tile::before {\n        content: '';\n        height: 32px;\n        width: 32px;\n        border-radius: 20px;\n        display: inline-block;\n        transform: scale(0);\n        transition: transform 1.2s ease-in;\n    }\n    .circle-palette .e-container .e-palette .e-tile.e-selected::before {\n        transform: scale(0.8);\n        background-color: #fff;\n        transition: transform .2s ease-out;\n    }\n    .circle-palette .e-container,\n    .scroll-palette .e-container {\n        background-color: transparent;\n        border-color: transparent;\n        box-shadow: none;\n    }\n\n    @media only screen and (min-width: 800px) {\n\n            \n             .maxscreenscale{\n            height: 770px;\nwidth:60%;\n            }\n\n\n        .maxscreenscaleHidden {\n            height: 770px;\n            width: 910px;\n            visibility: collapse !important;\n        }\n\n             .maxscreenscaleEmail{\n                height: 611px;\nwidth:60%;\n            }\n\n\n        .maxscreenscaleEmailHidden {\n            height: 430px;\n            width: 910px;\n            visibility: collapse !important;\n        }\n\n\n            .maxscreenscalePreview{\n\n            }\n\n        .maxscreenscalePreviewHidden {\n\n            visibility: collapse !important;\n        }\n\n        }\n\n\n         @media only screen and (max-width: 799px) and (min-width: 401px) {\n\n        .maxscreenscale {\n            height: 640px;\n            width: 910px;\n            justify-content: center;\n            align-items: center;\n            display: flex;\n        }\n\n\n        .maxscreenscaleHidden {\n            height: 500px;\n            width: 910px;\n            justify-content: center;\n            align-items: center;\n            display: flex;\n            visibility: collapse !important;\n        }\n\n\n\n        .maxscreenscaleEmail {\n            height: 480px;\n            width: 910px;\n            justify-content: center;\n            align-items: center;\n            display: flex;\n        }\n\n\n        .maxscreenscaleEmailHidden {\n            height: 480px;\n            width: 910px;\n            justify-content: center;\n            align-items: center;\n            display: flex;\n            visibility: collapse !important;\n        }\n\n        .maxscreenscalePreview {\n            justify-content: center;\n            align-items: center;\n            display: flex;\n        }\n\n        .maxscreenscalePreviewHidden {\n            justify-content: center;\n            align-items: center;\n            display: flex;\n            visibility: collapse !important;\n        }\n    }\n\n\n         \n\n\n    @media only screen and (max-width: 400px) {\n\n           \n             .maxscreenscale{\n                height: 500px;\nwidth:910px;\n    justify-content: center;\n    align-items: center;\n    display: flex;\n\n            }\n\n\n        .maxscreenscaleHidden {\n            height: 500px;\n            width: 910px;\n            justify-content: center;\n            align-items: center;\n            display: flex;\n            visibility: collapse !important;\n        }\n\n\n\n            .maxscreenscaleEmail{\n                height: 350px;\nwidth:910px;\n    justify-content: center;\n    align-items: center;\n    display: flex;\n\n            }\n\n\n        .maxscreenscaleEmailHidden {\n            height: 350px;\n            width: 910px;\n            justify-content: center;\n            align-items: center;\n            display: flex;\n            visibility: collapse !important;\n        }\n\n             .maxscreenscalePreview{\n                     justify-content: center;\n    align-items: center;\n    display: flex;\n            }\n\n        .maxscreenscalePreviewHidden{\n            justify-content: center;\n            align-items: center;\n            display: flex;\n            visibility: collapse !important;\n        }\n\n        }\n\n\n</style>");
        }
        #endregion
    }
}
