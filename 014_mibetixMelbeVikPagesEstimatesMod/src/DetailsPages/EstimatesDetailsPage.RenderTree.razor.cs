/*
 * Builds the estimate details page. While rendertoastandspin is true, it lays down three toasts,
 * two spinner overlays and the shared alert, confirm and PDF dialogs, each reached through a
 * captured field. Other dialogs exist only while their own flags are true: the subscription
 * wrapper, the type pickers, the site, customer, contact and invoice details, the additional
 * details and design pages, and two create dialogs. The body is a skeleton during load or reload.
 * Otherwise it draws the menus, the document choice, the status boxes and an EditForm over
 * PageData. A style block ends every render.
 */
namespace mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages.DetailsPages
{
    using Blazored.LocalStorage;
    using Microsoft.AspNetCore.Components.Authorization;
    using Microsoft.JSInterop;
    using Syncfusion.Blazor.DropDowns;
    using Syncfusion.Blazor.Popups;
    using Syncfusion.Blazor.Spinner;
    using Syncfusion.Blazor.SplitButtons;
    using System.Net.Http.Json;
    using System.Text.Json;
    using mibetix.Administration.AdminPages;
    using mibetix.DocDesigner.DocDesignerPages.DetailsPages;
    using mibetix.EmailTemplatesMethods;
    using mibetix.Global;
    using mibetix.shared.ModelsAuthCore;
    using mibetix.shared.ModelsCore;
    using mibetix.UIComponents.Components.GenericControls.Dialogs;
    using mibetix.UIComponents.Components.GenericControls.TextBox;
    using mibetix.MelbeVik.Pages.Admin;
    using mibetix.MelbeVik.Pages.CRM.SitePages;
    using mibetix.MelbeVik.Pages.Purchasing;
    using mibetix.Administration;
    using Syncfusion.Blazor.Notifications;

    public partial class EstimatesDetailsPage : EstimatesBase, IAsyncDisposable, IDisposable
    {
        /// <summary>
        /// Opens a CascadingValue&lt;TValue&gt; with a Name, so descendants must ask for it by that
        /// exact name string. Each dialog block below passes its own sequence numbers. Reusing one
        /// set across the separate call sites would confuse the renderer's diffing between renders.
        /// </summary>
        private static void CreateCascadingValue<TValue>(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int seq, int valueSeq, TValue value, int nameSeq, string name, int childSeq, Microsoft.AspNetCore.Components.RenderFragment childContent)
        {
            // The caller supplies all four sequence numbers because this one helper serves many
            // call sites. In the site block they are 116 to 119, and the next nested call starts
            // at 120. Within one builder no two frames share a number, and each call site keeps
            // the same numbers across renders.
            builder.OpenComponent<Microsoft.AspNetCore.Components.CascadingValue<TValue>>(seq);
            // The value is read from the field at render time. IsFixed is not set, so descendants
            // that take this cascade are updated when this page re-renders with a changed value.
            builder.AddComponentParameter(valueSeq, "Value", value);
            builder.AddComponentParameter(nameSeq, "Name", name);
            // childContent is rendered inside the cascade, which is why the detail blocks nest
            // four calls. The innermost component sits below all four CascadingValue components
            // and can receive each one by its name.
            builder.AddComponentParameter(childSeq, "ChildContent", childContent);
            // Each OpenComponent here pairs with this CloseComponent on the same builder. Without
            // it, frames the caller writes afterwards would land inside the cascade instead of
            // after it.
            builder.CloseComponent();
        }

        /// <summary>
        /// Sequence numbers in this method must stay fixed and unique per call site. Blazor matches
        /// frames between renders by them, so renumbering or reusing them makes the renderer
        /// rebuild or mismatch components and lose their state.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // The toasts, spinners and shared dialogs exist only while this flag is true. Their
            // captured references (ToastObj, SpinnerObj, AlertDialogs and the rest) stay null or
            // stale when it is false, so callers must check the flag before using them.
            if (rendertoastandspin)
            {
                // This is the first of three toasts, all reached only through captured fields.
                // ToastObj is titled Email. It closes itself after 2000 ms while its progress bar
                // counts down, and its close button can end it sooner. Sequence numbers 0 to 19
                // belong to this toast alone.
                __builder.OpenComponent<Syncfusion.Blazor.Notifications.SfToast>(0);
                __builder.AddComponentParameter(1, "Title", "Email");
                __builder.AddComponentParameter(2, "CssClass", "ToastTop");
                __builder.AddComponentParameter(3, "Timeout", 2000);
                __builder.AddComponentParameter(4, "ShowCloseButton", true);
                __builder.AddComponentParameter(5, "ShowProgressBar", true);
                __builder.AddComponentParameter(6, "Icon", "e-meeting");
                // Bound to ToastContent, so the message shown is whatever that field holds when
                // the toast is rendered or shown.
                __builder.AddComponentParameter(7, "Content", (ToastContent));
                // The ChildContent carries no visible text, only animation and position settings.
                // The message comes from the Content parameter above.
                __builder.AddAttribute(8, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                    __builder2.OpenComponent<Syncfusion.Blazor.Notifications.ToastAnimationSettings>(9);
                    __builder2.AddAttribute(10, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        __builder3.OpenComponent<Syncfusion.Blazor.Notifications.ToastShowAnimationSettings>(11);
                        // Showing fades in and hiding fades out. The same pair is set on all three
                        // toasts, so they animate alike.
                        __builder3.AddComponentParameter(12, "Effect", Syncfusion.Blazor.Notifications.ToastEffect.FadeIn);
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(13, "\r\n            ");
                        __builder3.OpenComponent<Syncfusion.Blazor.Notifications.ToastHideAnimationSettings>(14);
                        __builder3.AddComponentParameter(15, "Effect", Syncfusion.Blazor.Notifications.ToastEffect.FadeOut);
                        __builder3.CloseComponent();
                    }
                    ));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(16, "\r\n        ");
                    __builder2.OpenComponent<Syncfusion.Blazor.Notifications.ToastPosition>(17);
                    // Only the horizontal position is set, so vertical placement is the
                    // component's default. The first two toasts share the right side, and the
                    // third is centred.
                    __builder2.AddComponentParameter(18, "X", "Right");
                    __builder2.CloseComponent();
                }));
                // The reference is captured only after the first render that includes this toast,
                // so ToastObj is unusable during OnInitialized or before rendertoastandspin turns
                // true.
                __builder.AddComponentReferenceCapture(19, (__value) => {
                    // The cast matches the component type opened above. The capture runs whenever
                    // the renderer creates a new instance, for example when rendertoastandspin
                    // goes false and back to true, and then ToastObj points at the new toast.
                    ToastObj = (Syncfusion.Blazor.Notifications.SfToast)__value;
                }
                );
                __builder.CloseComponent();
                // The second toast, ToastObjE, differs from the first in title, CssClass and a
                // shorter 1500 ms timeout, so its message clears half a second sooner.
                __builder.OpenComponent<Syncfusion.Blazor.Notifications.SfToast>(20);
                __builder.AddComponentParameter(21, "Title", "Info");
                __builder.AddComponentParameter(22, "CssClass", "ToastTopE");
                __builder.AddComponentParameter(23, "Timeout", 1500);
                __builder.AddComponentParameter(24, "ShowCloseButton", true);
                __builder.AddComponentParameter(25, "ShowProgressBar", true);
                __builder.AddComponentParameter(26, "Icon", "e-meeting");
                // This warning toast binds ToastContentE, separate from the first toast, so each
                // can carry its own text.
                __builder.AddComponentParameter(27, "Content", (ToastContentE));
                __builder.AddAttribute(28, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                    __builder2.OpenComponent<Syncfusion.Blazor.Notifications.ToastAnimationSettings>(29);
                    __builder2.AddAttribute(30, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        __builder3.OpenComponent<Syncfusion.Blazor.Notifications.ToastShowAnimationSettings>(31);
                        __builder3.AddComponentParameter(32, "Effect", Syncfusion.Blazor.Notifications.ToastEffect.FadeIn);
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(33, "\r\n            ");
                        __builder3.OpenComponent<Syncfusion.Blazor.Notifications.ToastHideAnimationSettings>(34);
                        __builder3.AddComponentParameter(35, "Effect", Syncfusion.Blazor.Notifications.ToastEffect.FadeOut);
                        __builder3.CloseComponent();
                    }
                    ));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(36, "\r\n        ");
                    __builder2.OpenComponent<Syncfusion.Blazor.Notifications.ToastPosition>(37);
                    __builder2.AddComponentParameter(38, "X", "Right");
                    __builder2.CloseComponent();
                }));
                __builder.AddComponentReferenceCapture(39, (__value) => {
                    ToastObjE = (Syncfusion.Blazor.Notifications.SfToast)__value;
                }
                );
                __builder.CloseComponent();
                // The third toast, ToastObjEA, keeps the 2000 ms timeout, is centred, and gets its
                // whole body from the fixed template below.
                __builder.OpenComponent<Syncfusion.Blazor.Notifications.SfToast>(40);
                __builder.AddComponentParameter(41, "Title", "Info");
                __builder.AddComponentParameter(42, "CssClass", "ToastTopEA");
                __builder.AddComponentParameter(43, "Timeout", 2000);
                __builder.AddComponentParameter(44, "ShowCloseButton", true);
                __builder.AddComponentParameter(45, "ShowProgressBar", true);
                __builder.AddComponentParameter(46, "Icon", "e-meeting");
                // This toast has no Content parameter; its text comes entirely from the fixed
                // template below, so its message cannot be changed at run time.
                __builder.AddAttribute(47, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                    __builder2.OpenComponent<Syncfusion.Blazor.Notifications.ToastAnimationSettings>(48);
                    __builder2.AddAttribute(49, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        __builder3.OpenComponent<Syncfusion.Blazor.Notifications.ToastShowAnimationSettings>(50);
                        __builder3.AddComponentParameter(51, "Effect", Syncfusion.Blazor.Notifications.ToastEffect.FadeIn);
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(52, "\r\n            ");
                        __builder3.OpenComponent<Syncfusion.Blazor.Notifications.ToastHideAnimationSettings>(53);
                        __builder3.AddComponentParameter(54, "Effect", Syncfusion.Blazor.Notifications.ToastEffect.FadeOut);
                        __builder3.CloseComponent();
                    }
                    ));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(55, "\r\n        ");
                    __builder2.OpenComponent<Syncfusion.Blazor.Notifications.ToastPosition>(56);
                    __builder2.AddComponentParameter(57, "X", "Center");
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(58, "\r\n        ");
                    __builder2.OpenComponent<Syncfusion.Blazor.Notifications.ToastTemplates>(59);
                    __builder2.AddAttribute(60, "Template", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        // The template is inserted as raw HTML with no bound values, so every
                        // showing looks the same. Its icon uses Font Awesome class names and
                        // appears only where that stylesheet is loaded.
                        __builder3.AddMarkupContent(61, "<div><div id=\'toastEmail_template\'><div class=\'e-toast-template\'><img class=\'fas fa-address-card\'><div class=\'e-toast-message\'><div class=\'e-toast-title ml-2\'>Updated Estimate Address </div><div class=\'e-toast-content\'><div>Remember to save your changes</div></div></div></div></div></div>"
                        );
                    }
                    ));
                    __builder2.CloseComponent();
                }));
                __builder.AddComponentReferenceCapture(62, (__value) => {
                    ToastObjEA = (Syncfusion.Blazor.Notifications.SfToast)__value;
                }
                );
                __builder.CloseComponent();
                // Neither the print alert nor the email alert further down gets any parameter or
                // callback here. They are driven only through pDFPrintAlert and pdfEmailAlert,
                // which are set once this block has rendered.
                __builder.OpenComponent<mibetix.UIComponents.Components.GenericControls.Dialogs.PDFPrintAlert>(63);
                __builder.AddComponentReferenceCapture(64, (__value) => {
                    pDFPrintAlert = (mibetix.UIComponents.Components.GenericControls.Dialogs.PDFPrintAlert)__value;
                }
                );
                __builder.CloseComponent();
                // The confirm dialogs differ from the alerts in callback shape.
                // ConfirmTypeChangDialog raises three bools, EstimatesConfirmEmailSend raises four
                // mixed values, and ConfirmInvoiceDialog raises two bools, which go to
                // diagConfClosedAlert. Both alerts raise a single bool.
                __builder.OpenComponent<mibetix.UIComponents.Components.GenericControls.Dialogs.ConfirmTypeChangDialog>(65);
                // The three bools are passed to diagConfirmClosedCloneAlert in the order the
                // dialog raises them. Reordering the handler's parameters silently swaps their
                // meaning.
                __builder.AddComponentParameter(66, "dialogClosed", new System.Action<bool, bool, bool>(this.diagConfirmClosedCloneAlert));
                __builder.AddComponentReferenceCapture(67, (__value) => {
                    ConfirmDialogs = (mibetix.UIComponents.Components.GenericControls.Dialogs.ConfirmTypeChangDialog)__value;
                }
                );
                __builder.CloseComponent();
                __builder.OpenComponent<mibetix.DocDesigner.DocDesignerPages.DetailsPages.EstimatesConfirmEmailSend>(68);
                // Callback arguments arrive positionally as (bool, string, bool, bool) from the
                // email-send confirmation.
                __builder.AddComponentParameter(69, "dialogClosed", new System.Action<bool, string, bool, bool>(this.diagConfirmClosedSaveSendAlert));
                __builder.AddComponentReferenceCapture(70, (__value) => {
                    estimatesConfirmEmailSend = (mibetix.DocDesigner.DocDesignerPages.DetailsPages.EstimatesConfirmEmailSend)__value;
                }
                );
                __builder.CloseComponent();
                __builder.OpenComponent<mibetix.UIComponents.Components.GenericControls.Dialogs.ConfirmInvoiceDialog>(71);
                __builder.AddComponentParameter(72, "dialogClosed", new System.Action<bool, bool>(this.diagConfClosedAlert));
                __builder.AddComponentReferenceCapture(73, (__value) => {
                    confirmDialog = (mibetix.UIComponents.Components.GenericControls.Dialogs.ConfirmInvoiceDialog)__value;
                }
                );
                __builder.CloseComponent()
                ;
                // Placeholder element the spinner overlay sits next to. The spinner's ZIndex of
                // 2001 puts it above ordinary dialogs so invoice creation is masked.
                __builder.AddMarkupContent(74, "<div id=\"containerSpin2\"></div>\r\n    "
                );
                // This overlay is reached through SpinnerObj2, and the ordinary one below through
                // SpinnerObj. Both use size 80 and the CubeLoader template in place of the
                // built-in graphic. On screen, only ZIndex and the extra overlay class tell them
                // apart, so code must pick the right field.
                __builder.OpenComponent<Syncfusion.Blazor.Spinner.SfSpinner>(75);
                __builder.AddComponentParameter(76, "Size", "80");
                __builder.AddComponentParameter(77, "ZIndex", "2001");
                // The overlaybginvcreate class, styled below, makes the overlay fixed and 110%
                // high so it covers the page even when scrolled.
                __builder.AddComponentParameter(78, "CssClass", "e-spin-overlay overlaybginvcreate");
                __builder.AddAttribute(79, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                    __builder2.OpenComponent<Syncfusion.Blazor.Spinner.SpinnerTemplates>(80);
                    __builder2.AddAttribute(81, "Template", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        __builder3.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.CubeLoader>(82);
                        __builder3.CloseComponent();
                    }
                    ));
                    __builder2.CloseComponent();
                }));
                __builder.AddComponentReferenceCapture(83, (__value) => {
                    SpinnerObj2 = (Syncfusion.Blazor.Spinner.SfSpinner)__value;
                }
                );
                __builder.CloseComponent();
                __builder.OpenComponent<mibetix.UIComponents.Components.GenericControls.Dialogs.PDFEmailAlert>(84);
                __builder.AddComponentReferenceCapture(85, (__value) => {
                    pdfEmailAlert = (mibetix.UIComponents.Components.GenericControls.Dialogs.PDFEmailAlert)__value;
                }
                );
                __builder.CloseComponent();
                // The invoices dialog shares the renderpropret flag with the proposal review
                // dialog further down. Both appear and disappear together.
                if (renderpropret)
                {
                    // This dialog sits inside the rendertoastandspin block, so it needs both flags
                    // to be true. The proposal review further down needs only renderpropret. With
                    // rendertoastandspin false and renderpropret true, only the review exists, and
                    // estimatesInvoices keeps its earlier value.
                    __builder.OpenComponent<EstimatesPages.DetailsPages.EstimatesInvoices>(86);
                    // Same handler name as the proposal review callback but with a long argument.
                    // The invoice dialog reports a numeric id, while the proposal review reports a
                    // bool.
                    __builder.AddComponentParameter(87, "dialogClosed", new System.Action<long>(this.estpropDialogClosed));
                    __builder.AddComponentReferenceCapture(88, (__value) => {
                        estimatesInvoices = (EstimatesPages.DetailsPages.EstimatesInvoices)__value;
                    }
                    );
                    __builder.CloseComponent();
                }
                // Second placeholder and spinner, without the raised ZIndex, for ordinary loading.
                __builder.AddMarkupContent(89, "<div id=\"containerSpin\"></div>\r\n    "
                );
                // No ZIndex is given, so this overlay uses the library default. It stays under the
                // 2001 overlay above when both are shown.
                __builder.OpenComponent<Syncfusion.Blazor.Spinner.SfSpinner>(90);
                __builder.AddComponentParameter(91, "Size", "80");
                __builder.AddComponentParameter(92, "CssClass", "e-spin-overlay");
                __builder.AddAttribute(93, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                    __builder2.OpenComponent<Syncfusion.Blazor.Spinner.SpinnerTemplates>(94);
                    __builder2.AddAttribute(95, "Template", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        __builder3.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.CubeLoader>(96);
                        __builder3.CloseComponent();
                    }
                    ));
                    __builder2.CloseComponent();
                }));
                __builder.AddComponentReferenceCapture(97, (__value) => {
                    SpinnerObj = (Syncfusion.Blazor.Spinner.SfSpinner)__value;
                }
                );
                __builder.CloseComponent();
                // Two AlertDialog instances are kept apart so each close routes to its own
                // handler: diagClosedAlert versus diagClosedAlertNT.
                __builder.OpenComponent<mibetix.UIComponents.Components.GenericControls.Dialogs.AlertDialog>(98);
                // dialogClosed is a plain Action, not an EventCallback, so raising it does not
                // re-render this page by itself. A handler that changes what is drawn has to call
                // StateHasChanged itself, as invoiceClosed in the invoice list does through
                // InvokeAsync.
                __builder.AddComponentParameter(99, "dialogClosed", new System.Action<bool>(this.diagClosedAlert));
                __builder.AddComponentReferenceCapture(100, (__value) => {
                    AlertDialogs = (mibetix.UIComponents.Components.GenericControls.Dialogs.AlertDialog)__value;
                }
                );
                __builder.CloseComponent();
                __builder.OpenComponent<mibetix.UIComponents.Components.GenericControls.Dialogs.AlertDialog>(101);
                __builder.AddComponentParameter(102, "dialogClosed", new System.Action<bool>(this.diagClosedAlertNT));
                __builder.AddComponentReferenceCapture(103, (__value) => {
                    AlertDialogsNoTemplate = (mibetix.UIComponents.Components.GenericControls.Dialogs.AlertDialog)__value;
                }
                );
                __builder.CloseComponent();
            }

            // The subscription wrapper only exists while canshowSub is true, so wrapSub must not
            // be used otherwise.
            if (canshowSub)
            {
                __builder.OpenComponent<mibetix.Administration.AdminPages.WrapperSubscriptionDialog>(104);
                // wrapClose receives the wrapper's bool on close. Like the other dialog callbacks
                // it is a plain Action, so it runs without an automatic re-render.
                __builder.AddComponentParameter(105, "dialogClosed", new System.Action<bool>(this.wrapClose));
                __builder.AddComponentReferenceCapture(106, (__value) => {
                    wrapSub = (mibetix.Administration.AdminPages.WrapperSubscriptionDialog)__value;
                }
                );
                __builder.CloseComponent();
            }

            // Each of the following dialogs is created on demand by its flag. Turning a flag off
            // disposes the component, and the next open starts with fresh state.
            if (renderacttype)
            {
                // The type picker is typed on Orders_Item_Types, the same item type that the Type
                // drop-down in the form lists from _Types. It reports a bool to
                // actitemTypeDialogClosed.
                __builder.OpenComponent<mibetix.UIComponents.Components.GenericControls.Dialogs.EstTypeDDDialog<mibetix.shared.ModelsCore.Orders_Item_Types>>(107);
                __builder.AddComponentParameter(108, "dialogClosed", new System.Action<bool>(this.actitemTypeDialogClosed));
                __builder.AddComponentReferenceCapture(109, (__value) => {
                    estTypeDDDialog = (mibetix.UIComponents.Components.GenericControls.Dialogs.EstTypeDDDialog<mibetix.shared.ModelsCore.Orders_Item_Types>)__value;
                }
                );
                __builder.CloseComponent();
            }
            if (renderpropret)
            {
                // The review sits outside the toast block, so it renders whenever renderpropret is
                // true, even before rendertoastandspin is set.
                __builder.OpenComponent<EstimatesPages.DetailsPages.EstimatesProposalReview>(110);
                __builder.AddComponentParameter(111, "dialogClosed", new System.Action<bool>(this.estpropDialogClosed));
                __builder.AddComponentReferenceCapture(112, (__value) => {
                    estimatesProposalReview = (EstimatesPages.DetailsPages.EstimatesProposalReview)__value;
                }
                );
                __builder.CloseComponent();
            }
            if (renderinvstage)
            {
                // The invoice stage picker is typed on InvoiceEstimateStages. Like the type
                // picker, it reports a bool, here to invstageTypeDialogClosed.
                __builder.OpenComponent<mibetix.UIComponents.Components.GenericControls.Dialogs.InvoiceStagesEstimateDDDialog<mibetix.shared.ModelsCore.InvoiceEstimateStages>>(113);
                __builder.AddComponentParameter(114, "dialogClosed", new System.Action<bool>(this.invstageTypeDialogClosed));
                __builder.AddComponentReferenceCapture(115, (__value) => {
                    invoiceStagesEstimateDDDialog = (mibetix.UIComponents.Components.GenericControls.Dialogs.InvoiceStagesEstimateDDDialog<mibetix.shared.ModelsCore.InvoiceEstimateStages>)__value;
                }
                );
                __builder.CloseComponent();
            }
            // The four detail dialogs below each receive four cascading values. The child
            // components look them up by name, so the names "renameFields", "regionalVocab",
            // "selectedcont" and "currentCompanyLayoutInfo" must match what they declare.
            if (sitedetailsvisible)
            {
                // Each nested call writes into the builder of the fragment it sits in: __builder2,
                // then __builder3 and so on. The inner cascades and finally the dialog therefore
                // become child content of the outer cascade, not siblings of it. The nesting order
                // does not affect lookup, since each value is found by its own name.
                CreateCascadingValue(__builder, 116, 117, renameFields, 118, "renameFields", 119, (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                    CreateCascadingValue(__builder2, 120, 121, regionalVocab, 122, "regionalVocab", 123, (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        CreateCascadingValue(__builder3, 124, 125, selectedCont, 126, "selectedcont", 127, (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                            // Each detail dialog gets its own layout info object under the same
                            // cascade name, so a site, customer, contact or invoice dialog sees
                            // its own layout.
                            CreateCascadingValue(__builder4, 128, 129, currentSiteCompanyLayoutInfo, 130, "currentCompanyLayoutInfo", 131, (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                __builder5.OpenComponent<mibetix.MelbeVik.Pages.CRM.SitePages.SitesDetails>(132);
                                // issub true and a per-dialog margin class mark the dialog as
                                // opened from inside this page rather than as a standalone page.
                                __builder5.AddComponentParameter(133, "dialogClosed", new System.Action<int>(this.detailsDialogClosedsite));
                                // The margin class differs per dialog: SiteDDialogClass here, then
                                // CustDDialogClass, DDialogClassContact and InvDDialogClass below.
                                // None of them appears in this page's style block.
                                __builder5.AddComponentParameter(134, "margin", "SiteDDialogClass");
                                __builder5.AddComponentParameter(135, "issub", true);
                                __builder5.AddComponentReferenceCapture(136, (__value) => {
                                    // SitesDetailsDialog is set once the dialog renders. When
                                    // sitedetailsvisible goes false, the component is removed, but
                                    // the field still points at the removed instance. Check the
                                    // flag before calling through it.
                                    SitesDetailsDialog = (mibetix.MelbeVik.Pages.CRM.SitePages.SitesDetails)__value;
                                }
                                );
                                __builder5.CloseComponent();
                            }
                            ));
                        }
                        ));
                    }
                    ));
                }
                ));
            }
            // The customer block has the same four cascades, with currentCustomerCompanyLayoutInfo
            // and sequence numbers 137 to 157. Its closing int goes to detailsDialogClosedcust.
            if (customerdetailsvisible)
            {
                CreateCascadingValue(__builder, 137, 138, renameFields, 139, "renameFields", 140, (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                    CreateCascadingValue(__builder2, 141, 142, regionalVocab, 143, "regionalVocab", 144, (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        CreateCascadingValue(__builder3, 145, 146, selectedCont, 147, "selectedcont", 148, (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                            CreateCascadingValue(__builder4, 149, 150, currentCustomerCompanyLayoutInfo, 151, "currentCompanyLayoutInfo", 152, (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                __builder5.OpenComponent<mibetix.MelbeVik.Pages.CRM.CustomerPages.CustomersDetails>(153);
                                __builder5.AddComponentParameter(154, "dialogClosed", new System.Action<int>(this.detailsDialogClosedcust));
                                __builder5.AddComponentParameter(155, "margin", "CustDDialogClass");
                                __builder5.AddComponentParameter(156, "issub", true);
                                __builder5.AddComponentReferenceCapture(157, (__value) => {
                                    CustomersDetailsDialog = (mibetix.MelbeVik.Pages.CRM.CustomerPages.CustomersDetails)__value;
                                }
                                );
                                __builder5.CloseComponent();
                            }
                            ));
                        }
                        ));
                    }
                    ));
                }
                ));
            }
            // The contact block has the same structure, with numbers 158 to 178 and its layout
            // from currentContactCompanyLayoutInfo.
            if (contactdetailsvisible)
            {
                CreateCascadingValue(__builder, 158, 159, renameFields, 160, "renameFields", 161, (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                    CreateCascadingValue(__builder2, 162, 163, regionalVocab, 164, "regionalVocab", 165, (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        CreateCascadingValue(__builder3, 166, 167, selectedCont, 168, "selectedcont", 169, (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                            CreateCascadingValue(__builder4, 170, 171, currentContactCompanyLayoutInfo, 172, "currentCompanyLayoutInfo", 173, (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                __builder5.OpenComponent<mibetix.MelbeVik.Pages.CRM.Contacts.ContactsDetails>(174);
                                // The contact dialog reports (int, bool) on close, unlike the site
                                // and customer dialogs which report only an int.
                                __builder5.AddComponentParameter(175, "dialogClosed", new System.Action<int, bool>(this.detailsDialogClosed));
                                __builder5.AddComponentParameter(176, "margin", "DDialogClassContact");
                                __builder5.AddComponentParameter(177, "issub", true);
                                __builder5.AddComponentReferenceCapture(178, (__value) => {
                                    ContactsDetailsDialog = (mibetix.MelbeVik.Pages.CRM.Contacts.ContactsDetails)__value;
                                }
                                );
                                __builder5.CloseComponent();
                            }
                            ));
                        }
                        ));
                    }
                    ));
                }
                ));
            }
            // The invoice block uses numbers 179 to 199. Its dialog is the same InvoicesDetails
            // component that the invoice list opens with openDialog, and its (long, bool) close
            // matches the shape of that list's invoiceClosed.
            if (invoicedetailsvisible)
            {
                CreateCascadingValue(__builder, 179, 180, renameFields, 181, "renameFields", 182, (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                    CreateCascadingValue(__builder2, 183, 184, regionalVocab, 185, "regionalVocab", 186, (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        CreateCascadingValue(__builder3, 187, 188, selectedCont, 189, "selectedcont", 190, (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                            CreateCascadingValue(__builder4, 191, 192, currentInvoiceCompanyLayoutInfo, 193, "currentCompanyLayoutInfo", 194, (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                __builder5.OpenComponent<mibetix.MelbeVik.Pages.Billing.InvoicesPages.InvoicesDetails>(195);
                                // The invoice dialog reports a long id plus a bool, matching the
                                // wider id type used for invoices.
                                __builder5.AddComponentParameter(196, "dialogClosed", new System.Action<long, bool>(this.detailsDialogClosedinv));
                                __builder5.AddComponentParameter(197, "margin", "InvDDialogClass");
                                __builder5.AddComponentParameter(198, "issub", true);
                                __builder5.AddComponentReferenceCapture(199, (__value) => {
                                    InvoicesDetailsDialog = (mibetix.MelbeVik.Pages.Billing.InvoicesPages.InvoicesDetails)__value;
                                }
                                );
                                __builder5.CloseComponent();
                            }
                            ));
                        }
                        ));
                    }
                    ));
                }
                ));
            }
            // The additional details page only gets the vocabulary and rename cascades, not the
            // selected contact or layout info.
            if (additionalvisible)
            {
                CreateCascadingValue(__builder, 200, 201, renameFields, 202, "renameFields", 203, (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                    CreateCascadingValue(__builder2, 204, 205, regionalVocab, 206, "regionalVocab", 207, (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        // The page's three bool callbacks go to fieldUpdated,
                        // AssetAdditionalPageDialogCreatedAlert and
                        // AssetAdditionalDetailsPageDialogClosedAlert, so saving and closing reach
                        // this page separately. fieldUpdated also handles every rename control in
                        // the form below.
                        __builder3.OpenComponent<EstimatesAdditionalDetailsPage>(208);
                        __builder3.AddComponentParameter(209, "fieldUpdatedCasc", new System.Action<bool>(this.fieldUpdated));
                        __builder3.AddComponentParameter(210, "additionalDetailsCreated", new System.Action<bool>(this.AssetAdditionalPageDialogCreatedAlert));
                        __builder3.AddComponentParameter(211, "dialogClosed", new System.Action<bool>(this.AssetAdditionalDetailsPageDialogClosedAlert));
                        __builder3.AddComponentReferenceCapture(212, (__value) => {
                            estimateAdditionalDetailsPage = (EstimatesAdditionalDetailsPage)__value;
                        }
                        );
                        __builder3.CloseComponent();
                    }
                    ));
                }
                ));
            }
            // The design page talks back through several callbacks. emailGenerated delivers four
            // strings and masterGenerated two, in positional order, so the handler signatures must
            // keep that order.
            if (templatedesvisible)
            {
                CreateCascadingValue(__builder, 213, 214, renameFields, 215, "renameFields", 216, (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                    CreateCascadingValue(__builder2, 217, 218, regionalVocab, 219, "regionalVocab", 220, (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        __builder3.OpenComponent<mibetix.DocDesigner.DocDesignerPages.DetailsPages.EstimatesDesignPage>(221);
                        // previewGenerated and dialogDisposed each pass a bool, to
                        // closePdfEmailAlert and canReopen. checkDefaults goes to a method of the
                        // same name, also with a bool.
                        __builder3.AddComponentParameter(222, "previewGenerated", new System.Action<bool>(this.closePdfEmailAlert));
                        __builder3.AddComponentParameter(223, "dialogDisposed", new System.Action<bool>(this.canReopen));
                        __builder3.AddComponentParameter(224, "emailGenerated", new System.Action<string, string, string, string>(this.emailGenerateds));
                        __builder3.AddComponentParameter(225, "checkDefaults", new System.Action<bool>(this.checkDefaults));
                        __builder3.AddComponentParameter(226, "masterGenerated", new System.Action<string, string>(this.masterGenerateds));
                        __builder3.AddComponentParameter(227, "additionalDetailsCreated", new System.Action<bool>(this.TempalateDesignPageDialogCreatedAlert));
                        // TempalateDesignPageDialogCreatedAlert and
                        // TemplateDesignPageDialogClosedAlert keep creation apart from closing,
                        // the same split the additional details page has.
                        __builder3.AddComponentParameter(228, "dialogClosed", new System.Action<bool>(this.TemplateDesignPageDialogClosedAlert));
                        __builder3.AddComponentReferenceCapture(229, (__value) => {
                            estimatesDesignPage = (mibetix.DocDesigner.DocDesignerPages.DetailsPages.EstimatesDesignPage)__value;
                        }
                        );
                        __builder3.CloseComponent();
                    }
                    ));
                }
                ));
            }
            if (custcontactcreatedetailsvisible)
            {
                CreateCascadingValue(__builder, 230, 231, renameFields, 232, "renameFields", 233, (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                    CreateCascadingValue(__builder2, 234, 235, regionalVocab, 236, "regionalVocab", 237, (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        __builder3.OpenComponent<mibetix.MelbeVik.Pages.CRM.Contacts.ContactsCreate>(238);
                        // The create dialogs receive profileData as a plain parameter rather than
                        // through a cascade.
                        __builder3.AddComponentParameter(239, "profileData", profileData);
                        // contCustCreated receives a bool and the new Customers_Contacts record
                        // when the contact create dialog reports.
                        __builder3.AddComponentParameter(240, "contactCreated", new System.Action<bool, Customers_Contacts>(this.contCustCreated));
                        __builder3.AddComponentReferenceCapture(241, (__value) => {
                            contCreateDialog = (mibetix.MelbeVik.Pages.CRM.Contacts.ContactsCreate)__value;
                        }
                        );
                        __builder3.CloseComponent();
                    }
                    ));
                }
                ));
            }
            if (customercreatedetailsvisible)
            {
                CreateCascadingValue(__builder, 242, 243, renameFields, 244, "renameFields", 245, (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                    CreateCascadingValue(__builder2, 246, 247, regionalVocab, 248, "regionalVocab", 249, (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        __builder3.OpenComponent<mibetix.MelbeVik.Pages.CRM.CustomerPages.CustomersCreate>(250);
                        __builder3.AddComponentParameter(251, "profileData", profileData);
                        // The customer create dialog's parameter is named contactCreated but
                        // delivers a Customers object to custCreated.
                        __builder3.AddComponentParameter(252, "contactCreated", new System.Action<bool, Customers>(this.custCreated));
                        __builder3.AddComponentReferenceCapture(253, (__value) => {
                            custCreateDialog = (mibetix.MelbeVik.Pages.CRM.CustomerPages.CustomersCreate)__value;
                        }
                        );
                        __builder3.CloseComponent();
                    }
                    ));
                }
                ));
            }
            // While loading, or during a reload, only a skeleton is drawn under the same element
            // id as the loaded layout. Script or CSS targeting targetEstimateDetailsPage works in
            // both states.
            if (notloaded || reloaded)
            {
                // The skeleton and the loaded layout use different sequence numbers, 254 here and
                // 258 below. Switching between them removes one subtree and builds the other
                // instead of patching it. Every component inside the form is therefore disposed on
                // a reload and created fresh afterwards, and its captured field is set again.
                __builder.OpenElement(254, "div");
                __builder.AddAttribute(255, "id", ("targetEstimateDetailsPage"));
                __builder.AddAttribute(256, "class", ("mt-2"));
                __builder.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.Skeleton>(257);
                __builder.CloseComponent()
                ;
                __builder.CloseElement()
                ;
            }
            else
            {
                __builder.OpenElement(258, "div");
                __builder.AddAttribute(259, "id", ("targetEstimateDetailsPage"));
                __builder.AddAttribute(260, "class", ("mt-2"));
                __builder.OpenElement(261, "div");
                __builder.AddAttribute(262, "class", ("row mt-3 ml-1"));
                __builder.OpenElement(263, "div");
                __builder.AddAttribute(264, "class", ("mt-1"));
                // The More button has no click handler of its own. Only choosing one of MoreItems
                // does anything, through MoreItemsClick.
                __builder.OpenComponent<Syncfusion.Blazor.SplitButtons.SfDropDownButton>(265);
                __builder.AddComponentParameter(266, "Content", "More");
                // MoreItems is read on every render, so replacing the list and re-rendering
                // changes the menu.
                __builder.AddComponentParameter(267, "Items", MoreItems);
                __builder.AddAttribute(268, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                    __builder2.OpenComponent<Syncfusion.Blazor.SplitButtons.DropDownButtonEvents>(269);
                    // Menu selections are dispatched by MoreItemsClick from the MenuEventArgs, so
                    // item text or ids in MoreItems must match what that handler expects.
                    __builder2.AddComponentParameter(270, "ItemSelected", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.SplitButtons.MenuEventArgs>(this, MoreItemsClick));
                    __builder2.CloseComponent();
                }
                ));
                __builder.CloseComponent();
                __builder.CloseElement();
                __builder.AddMarkupContent(271, "\r\n\r\n\r\n            ");
                // Guide notifications anchor to an element by CSS selector. The target element's
                // id (here invdropdown) must keep matching targetID, or the guide has nothing to
                // point at.
                __builder.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.GuideNotificationEstimateDetails>(272);
                // guideOpened passes a string to scrollOpen, and all four guides on the page use
                // that same handler.
                __builder.AddComponentParameter(273, "guideOpened", new System.Action<string>(this.scrollOpen));
                // The Invoices menu is this guide's ChildContent, so the guide component renders
                // its own target. Taking the guide out would take the menu with it.
                __builder.AddComponentParameter(274, "targetID", "#invdropdown");
                __builder.AddComponentParameter(275, "position", Syncfusion.Blazor.Popups.Position.BottomCenter);
                // The four guides carry the ids 1 to 4 as strings, in the order they appear on the
                // page.
                __builder.AddComponentParameter(276, "id", "1");
                // The guide is layered one above the page's current zindex so it appears over open
                // content.
                __builder.AddComponentParameter(277, "zind", (zindex + 1).ToString());
                __builder.AddAttribute(278, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                    __builder2.OpenElement(279, "div");
                    __builder2.AddAttribute(280, "class", ("mt-1"));
                    __builder2.AddAttribute(281, "id", ("invdropdown"));
                    __builder2.OpenComponent<Syncfusion.Blazor.SplitButtons.SfDropDownButton>(282);
                    __builder2.AddComponentParameter(283, "title", ("Invoice this estimate, view existing invoices and create a payment schedule"));
                    __builder2.AddComponentParameter(284, "CssClass", ("e-success ml-2"));
                    __builder2.AddComponentParameter(285, "Content", ("Invoices"));
                    __builder2.AddComponentParameter(286, "Items", InvoicingItems);
                    __builder2.AddAttribute(287, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        __builder3.OpenComponent<Syncfusion.Blazor.SplitButtons.DropDownButtonEvents>(288);
                        // This callback is created with this page as receiver, so the page
                        // re-renders by itself once InvoicingItemsClick finishes, unlike the
                        // Action callbacks wired to the dialogs above.
                        __builder3.AddComponentParameter(289, "ItemSelected", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.SplitButtons.MenuEventArgs>(this, InvoicingItemsClick));
                        __builder3.CloseComponent();
                    }
                    ));
                    __builder2.CloseComponent();
                    __builder2.CloseElement();
                }
                ));
                // guideNot1 to guideNot4 are captured only while the loaded layout is drawn.
                // During the skeleton, and for guide 3 while editing, they keep pointing at
                // removed instances or stay null.
                __builder.AddComponentReferenceCapture(290, (__value) => {
                    guideNot1 = (mibetix.UIComponents.Components.GenericControls.TextBox.GuideNotificationEstimateDetails)__value;
                }
                );
                __builder.CloseComponent();
                __builder.CloseElement();
                __builder.AddMarkupContent(291, "\r\n\r\n\r\n\r\n     \r\n\r\n\r\n  \r\n\r\n        ");
                __builder.OpenElement(292, "div");
                __builder.AddAttribute(293, "class", ("ml-5 mr-4 mt-3"));
                __builder.OpenElement(294, "div");
                __builder.AddAttribute(295, "class", ("row mb-1"));
                __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfRadioButton<string>>(296);
                // The label depends on the company industry. "builder" gives the Bid wording and
                // every other value gives Quote. ToLower throws if Industry is null.
                __builder.AddComponentParameter(297, "Label", (CompanyG.Industry.ToLower() == "builder") ? "Generate Bid Document" : "Generate Quote Document");
                // Both radio buttons share Name "options" and bind to stringChecked. Selecting one
                // unchecks the other, and stringChecked holds "quote" or "proposal".
                __builder.AddComponentParameter(298, "Name", "options");
                __builder.AddComponentParameter(299, "Value", "quote");
                __builder.AddComponentParameter(300, "title", "Set to produce a quote / bid document\nthis is a simple document without images\ntypically used as an early stage quote");
                // The ValueChange handlers are called with false. The change is passed on without
                // the true variant's behaviour, whatever that flag controls inside the handler.
                __builder.AddComponentParameter(301, "ValueChange", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeArgs<string>>(this, () => selRadioTemplateQChange(false)));
                // Both radios take stringChecked as Checked. With stringChecked null, or any value
                // other than quote and proposal, neither radio's Value matches.
                __builder.AddComponentParameter(302, "Checked", stringChecked);
                // CheckedChanged writes the chosen radio's Value into stringChecked. Picking the
                // proposal radio sets it to proposal. On the next render both radios receive
                // Checked proposal, and only the one whose Value matches appears selected.
                __builder.AddComponentParameter(303, "CheckedChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => stringChecked = __value, stringChecked)));
                // CheckedExpression names the bound field for the form machinery. It must point at
                // the same stringChecked as Checked and CheckedChanged.
                __builder.AddComponentParameter(304, "CheckedExpression", (System.Linq.Expressions.Expression<System.Func<string>>)(() => stringChecked));
                __builder.CloseComponent();
                __builder.CloseElement();
                __builder.AddMarkupContent(305, "\r\n\r\n            ");
                __builder.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.GuideNotificationEstimateDetails>(306);
                __builder.AddComponentParameter(307, "guideOpened", new System.Action<string>(this.scrollOpen));
                __builder.AddComponentParameter(308, "targetID", "#propr");
                __builder.AddComponentParameter(309, "position", Syncfusion.Blazor.Popups.Position.BottomCenter);
                __builder.AddComponentParameter(310, "id", "2");
                __builder.AddComponentParameter(311, "zind", (zindex + 1).ToString());
                __builder.AddAttribute(312, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                    __builder2.OpenElement(313, "div");
                    __builder2.AddAttribute(314, "class", ("row"));
                    // The proposal radio is the guide's ChildContent, so it is created and removed
                    // together with guide 2.
                    __builder2.OpenComponent<Syncfusion.Blazor.Buttons.SfRadioButton<string>>(315);
                    __builder2.AddComponentParameter(316, "Label", ("Generate Proposal Doc"));
                    // The id propr is the anchor for guide 2 and must match its targetID.
                    __builder2.AddComponentParameter(317, "id", ("propr"));
                    __builder2.AddComponentParameter(318, "Name", ("options"));
                    __builder2.AddComponentParameter(319, "title", ("Set to produce a proposal document\n this is a styled proposal with images\ntypically used as an final stage proposal"));
                    __builder2.AddComponentParameter(320, "ValueChange", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeArgs<string>>(this, () => selRadioTemplatePChange(false)));
                    __builder2.AddComponentParameter(321, "Value", ("proposal"));
                    __builder2.AddComponentParameter(322, "Checked", stringChecked);
                    __builder2.AddComponentParameter(323, "CheckedChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => stringChecked = __value, stringChecked)));
                    __builder2.AddComponentParameter(324, "CheckedExpression", (System.Linq.Expressions.Expression<System.Func<string>>)(() => stringChecked));
                    __builder2.CloseComponent();
                    __builder2.CloseElement();
                }
                ));
                __builder.AddComponentReferenceCapture(325, (__value) => {
                    guideNot2 = (mibetix.UIComponents.Components.GenericControls.TextBox.GuideNotificationEstimateDetails)__value;
                }
                );
                __builder.CloseComponent();
                __builder.CloseElement();
                // In editing mode, meaning field renaming, the status check boxes are hidden
                // entirely. There are no rename controls for them.
                if (!_isEditing)
                {
                    // Guide 3 wraps the whole status row, so the three boxes and the tax notice
                    // are drawn by it and vanish with it.
                    __builder.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.GuideNotificationEstimateDetails>(326);
                    __builder.AddComponentParameter(327, "guideOpened", new System.Action<string>(this.scrollOpen));
                    __builder.AddComponentParameter(328, "targetID", "#eststatus");
                    __builder.AddComponentParameter(329, "position", Syncfusion.Blazor.Popups.Position.BottomCenter);
                    __builder.AddComponentParameter(330, "id", "3");
                    __builder.AddComponentParameter(331, "zind", (zindex + 1).ToString());
                    __builder.AddAttribute(332, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                        __builder2.OpenElement(333, "div");
                        __builder2.AddAttribute(334, "class", ("row mt-3 ml-1"));
                        // The eststatus span is the anchor for guide 3. It only exists when not
                        // editing, and so does that guide.
                        __builder2.AddMarkupContent(335, "<span id=\"eststatus\" class=\"ml-1 mr-2 mt-2\" style=\"color: white\"> Pending </span> "
                        );
                        __builder2.OpenComponent<Syncfusion.Blazor.Buttons.SfCheckBox<System.Nullable<bool>>>(336);
                        // Each status box two-way binds its own nullable bool on PageData and also
                        // raises a change handler. Any mutual exclusion between Pending, Approved
                        // and Declined comes from those handlers, not from the markup.
                        __builder2.AddComponentParameter(337, "ValueChange", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<bool>>>(this, new System.Action<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<bool>>>(changedIsPending)));
                        // Checked, CheckedChanged and CheckedExpression make a two-way binding.
                        // Ticking the box writes the new nullable value into PageData.Pending, and
                        // the next render feeds it back to the box.
                        __builder2.AddComponentParameter(338, "Checked", PageData.Pending);
                        __builder2.AddComponentParameter(339, "CheckedChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<bool>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.Pending = __value, PageData.Pending)));
                        __builder2.AddComponentParameter(340, "CheckedExpression", (System.Linq.Expressions.Expression<System.Func<System.Nullable<bool>>>)(() => PageData.Pending));
                        // isPending, isComplete and isCancelled hold the box components
                        // themselves, so handlers can reach them. They exist only while not
                        // editing.
                        __builder2.AddComponentReferenceCapture(341, (__value) => {
                            isPending = (Syncfusion.Blazor.Buttons.SfCheckBox<System.Nullable<bool>>)__value;
                        }
                        );
                        __builder2.CloseComponent();
                        __builder2.AddMarkupContent(342, "\r\n\r\n            ");
                        __builder2.AddMarkupContent(343, "<span class=\"ml-1 mr-2 mt-2\" style=\"color: white\"> Approved </span> "
                        );
                        __builder2.OpenComponent<Syncfusion.Blazor.Buttons.SfCheckBox<System.Nullable<bool>>>(344);
                        // The box labelled Approved binds PageData.IsComplete and calls
                        // changedIsCompelte. The one labelled Declined binds IsCancelled and calls
                        // changedisCancelled. The labels and property names differ.
                        __builder2.AddComponentParameter(345, "ValueChange", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<bool>>>(this, new System.Action<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<bool>>>(changedIsCompelte)));
                        __builder2.AddComponentParameter(346, "Checked", PageData.IsComplete);
                        __builder2.AddComponentParameter(347, "CheckedChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<bool>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.IsComplete = __value, PageData.IsComplete)));
                        __builder2.AddComponentParameter(348, "CheckedExpression", (System.Linq.Expressions.Expression<System.Func<System.Nullable<bool>>>)(() => PageData.IsComplete));
                        __builder2.AddComponentReferenceCapture(349, (__value) => {
                            isComplete = (Syncfusion.Blazor.Buttons.SfCheckBox<System.Nullable<bool>>)__value;
                        }
                        );
                        __builder2.CloseComponent();
                        __builder2.AddMarkupContent(350, "\r\n\r\n\r\n            ");
                        __builder2.AddMarkupContent(351, "<span class=\"ml-1 mr-2 mt-2\" style=\"color: white\"> Declined </span> "
                        );
                        __builder2.OpenComponent<Syncfusion.Blazor.Buttons.SfCheckBox<System.Nullable<bool>>>(352);
                        __builder2.AddComponentParameter(353, "ValueChange", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<bool>>>(this, new System.Action<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<bool>>>(changedisCancelled)));
                        __builder2.AddComponentParameter(354, "Checked", PageData.IsCancelled);
                        __builder2.AddComponentParameter(355, "CheckedChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<bool>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.IsCancelled = __value, PageData.IsCancelled)));
                        __builder2.AddComponentParameter(356, "CheckedExpression", (System.Linq.Expressions.Expression<System.Func<System.Nullable<bool>>>)(() => PageData.IsCancelled));
                        __builder2.AddComponentReferenceCapture(357, (__value) => {
                            isCancelled = (Syncfusion.Blazor.Buttons.SfCheckBox<System.Nullable<bool>>)__value;
                        }
                        );
                        __builder2.CloseComponent();
                        // The notice is shown only when jobTTaxSet is true, which marks that the
                        // chosen estimate type overrides tax.
                        if (jobTTaxSet)
                        {
                            __builder2.AddMarkupContent(358, "<span class=\"ml-1 mr-2\" style=\"color: white\">Estimate Type has a Tax Override Applied</span>"
                            );
                        }
                        __builder2.CloseElement();
                    }
                    ));
                    __builder.AddComponentReferenceCapture(359, (__value) => {
                        guideNot3 = (mibetix.UIComponents.Components.GenericControls.TextBox.GuideNotificationEstimateDetails)__value;
                    }
                    );
                    __builder.CloseComponent();
                }
                // EditForm builds its EditContext from Model. When PageData is replaced by a new
                // instance, a new EditContext is created, and messages held for the old one are
                // gone.
                __builder.OpenComponent<Microsoft.AspNetCore.Components.Forms.EditForm>(360);
                __builder.AddComponentParameter(361, "Model", PageData);
                // Valid and invalid submits go to separate handlers. The Save button below is the
                // only submit trigger drawn here.
                __builder.AddComponentParameter(362, "OnValidSubmit", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Forms.EditContext>(this, this.HandleValidSubmit));
                __builder.AddComponentParameter(363, "OnInvalidSubmit", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Forms.EditContext>(this, this.HandleInValidSubmit));
                // onkeypress is not an EditForm parameter, so it is passed on as an attribute of
                // the form element. keypressH then sees key presses from every input inside the
                // form.
                __builder.AddComponentParameter(364, "onkeypress", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.KeyboardEventArgs>(this, this.keypressH));
                // The form's EditContext arrives as context. The fields below also receive it
                // through the cascade EditForm sets up.
                __builder.AddAttribute(365, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment<Microsoft.AspNetCore.Components.Forms.EditContext>)((context) => (__builder2) => {
                    __builder2.OpenElement(366, "fieldset");
                    // The attributes returned by DisableFormFunction are splatted onto the
                    // fieldset. An attribute such as disabled there would disable every input
                    // inside the form at once.
                    __builder2.AddMultipleAttributes(367, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, object>>>(DisableFormFunction()));
                    // The FluentValidator reference fv is captured so code can validate or set
                    // messages outside a submit.
                    __builder2.OpenComponent<Microsoft.AspNetCore.Components.Forms.FluentValidator>(368);
                    __builder2.AddComponentReferenceCapture(369, (__value) => {
                        // fv is captured inside the form's fragment, so it is replaced whenever
                        // the form is rebuilt, such as after a reload through the skeleton.
                        fv = (Microsoft.AspNetCore.Components.Forms.FluentValidator)__value;
                    }
                    );
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(370, "\r\n\r\n\r\n\r\n            ");
                    __builder2.OpenElement(371, "div");
                    __builder2.AddAttribute(372, "class", ("container-fluid"));
                    __builder2.OpenElement(373, "div");
                    __builder2.AddAttribute(374, "class", ("row mt-3"));
                    // Every field below follows the same pattern. Normal mode shows the input
                    // bound to PageData. Editing mode shows a rename control for that field's
                    // display label, and only to admins, so non-admins see nothing in editing
                    // mode.
                    if (!_isEditing)
                    {
                        __builder2.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.TextboxField>(375);
                        __builder2.AddComponentParameter(376, "entityType", PageData.GetType());
                        // Disabled is bound straight to the EditQuotes permission value, so the
                        // input's enabled state follows that value exactly.
                        __builder2.AddComponentParameter(377, "Disabled", permMethods.Permission.EditQuotes);
                        // regionalVocab and renameFields are passed here as ordinary parameters to
                        // each field. The detail dialogs above receive the same objects through
                        // cascades.
                        __builder2.AddComponentParameter(378, "regionalVocab", regionalVocab);
                        __builder2.AddComponentParameter(379, "renameFields", renameFields);
                        // nameOfString must be the model property name. It keys the rename and
                        // vocabulary lookups and the validation messages.
                        __builder2.AddComponentParameter(380, "nameOfString", ((("UserDefinedReference")).ToString()));
                        // Reference is the same text the rename control below gets as
                        // defaultValue, so both modes start from one label.
                        __builder2.AddComponentParameter(381, "defaultNameOfString", ("Reference"));
                        // blurredPassMS hands setMessageStore an EditContext and a string. Every
                        // input in this form reports to that one handler.
                        __builder2.AddComponentParameter(382, "blurredPassMS", new System.Action<Microsoft.AspNetCore.Components.Forms.EditContext, string>(this.setMessageStore));
                        __builder2.AddComponentParameter(383, "CustomTextValue", PageData.UserDefinedReference);
                        // Typing writes the text into PageData.UserDefinedReference through
                        // CustomTextValueChanged, and the next render hands it back as
                        // CustomTextValue. The setter callback has this page as receiver, so each
                        // write is followed by a re-render.
                        __builder2.AddComponentParameter(384, "CustomTextValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.UserDefinedReference = __value, PageData.UserDefinedReference)));
                        __builder2.CloseComponent();
                    }
                    else
                    {
                        // isAdmin is asked on every render in editing mode, so a change in admin
                        // rights shows at the next render without reloading the page.
                        if (permMethods.isAdmin())
                        {
                            __builder2.OpenElement(385, "div");
                            __builder2.AddAttribute(386, "class", ("col-md"));
                            __builder2.OpenComponent<mibetix.UIComponents.Components.GenericControls.RenameField.RenameFieldGen>(387);
                            __builder2.AddComponentParameter(388, "updatedField", new System.Action<bool>(this.fieldUpdated));
                            __builder2.AddComponentParameter(389, "entityType", PageData.GetType());
                            __builder2.AddComponentParameter(390, "regionalVocab", regionalVocab);
                            __builder2.AddComponentParameter(391, "renameFields", renameFields);
                            __builder2.AddComponentParameter(392, "defaultValue", ("Reference"));
                            // nameOfString and defaultValue must equal the pair the text box uses,
                            // UserDefinedReference and Reference. Otherwise the rename control and
                            // the input would address different entries.
                            __builder2.AddComponentParameter(393, "nameOfString", ((("UserDefinedReference")).ToString()));
                            __builder2.CloseComponent();
                            __builder2.CloseElement();
                        }
                    }
                    // The project row only appears when the estimate has a project. The Name
                    // binding would dereference Project otherwise.
                    if ((PageData.Project != null))
                    {
                        if (!_isEditing)
                        {
                            __builder2.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.TextboxField>(394);
                            __builder2.AddComponentParameter(395, "entityType", PageData.GetType());
                            // Project name is shown read-only here even though it is bound
                            // two-way.
                            __builder2.AddComponentParameter(396, "isReadOnly", true);
                            __builder2.AddComponentParameter(397, "Disabled", permMethods.Permission.EditQuotes);
                            __builder2.AddComponentParameter(398, "regionalVocab", regionalVocab);
                            __builder2.AddComponentParameter(399, "renameFields", renameFields);
                            // The field is keyed by the estimate's type together with Name, while
                            // the value edited is PageData.Project.Name. The project's own type
                            // plays no part in the lookup.
                            __builder2.AddComponentParameter(400, "nameOfString", ((("Name")).ToString()));
                            __builder2.AddComponentParameter(401, "defaultNameOfString", ("Project Name"));
                            __builder2.AddComponentParameter(402, "blurredPassMS", new System.Action<Microsoft.AspNetCore.Components.Forms.EditContext, string>(this.setMessageStore));
                            __builder2.AddComponentParameter(403, "CustomTextValue", PageData.Project.Name);
                            // Any change the input raised would be written into
                            // PageData.Project.Name, the project object itself, not a field of the
                            // estimate.
                            __builder2.AddComponentParameter(404, "CustomTextValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.Project.Name = __value, PageData.Project.Name)));
                            __builder2.CloseComponent();
                        }
                        else
                        {
                            if (permMethods.isAdmin())
                            {
                                __builder2.OpenElement(405, "div");
                                __builder2.AddAttribute(406, "class", ("col-md"));
                                __builder2.OpenComponent<mibetix.UIComponents.Components.GenericControls.RenameField.RenameFieldGen>(407);
                                __builder2.AddComponentParameter(408, "updatedField", new System.Action<bool>(this.fieldUpdated));
                                __builder2.AddComponentParameter(409, "entityType", PageData.GetType());
                                __builder2.AddComponentParameter(410, "regionalVocab", regionalVocab);
                                __builder2.AddComponentParameter(411, "renameFields", renameFields);
                                __builder2.AddComponentParameter(412, "defaultValue", ("Project Name"));
                                // This uses the same Name key and Project Name default as the
                                // read-only box above.
                                __builder2.AddComponentParameter(413, "nameOfString", ((("Name")).ToString()));
                                __builder2.CloseComponent();
                                __builder2.CloseElement();
                            }
                        }
                    }
                    // This closes the first row, which holds the reference and, when a project
                    // exists, the project name.
                    __builder2.CloseElement();
                    // The type row is drawn only when showTypes is true.
                    if (showTypes)
                    {
                        __builder2.OpenElement(414, "div");
                        __builder2.AddAttribute(415, "class", ("row mt-3"));
                        if (!_isEditing)
                        {
                            __builder2.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.DropDownListField<mibetix.shared.ModelsCore.Orders_Item_Types>>(416);
                            __builder2.AddComponentParameter(417, "entityType", PageData.GetType());
                            __builder2.AddComponentParameter(418, "showClear", true);
                            __builder2.AddComponentParameter(419, "isEstimate", true);
                            // The type drop-down is always rendered disabled. Changes go through
                            // editType and the type dialog instead of direct selection.
                            __builder2.AddComponentParameter(420, "Disabled", true);
                            __builder2.AddComponentParameter(421, "regionalVocab", regionalVocab);
                            // Besides the two-way binding of OrdersItemTypeID, CValueChanged
                            // passes the new nullable id to jobTypeChanged.
                            __builder2.AddComponentParameter(422, "CValueChanged", new System.Action<System.Nullable<int>>(this.jobTypeChanged));
                            __builder2.AddComponentParameter(423, "renameFields", renameFields);
                            __builder2.AddComponentParameter(424, "editCalled", new System.Action<string>(this.editType));
                            __builder2.AddComponentParameter(425, "nameOfString", ((("OrdersItemTypeID")).ToString()));
                            __builder2.AddComponentParameter(426, "DataSource", _Types);
                            __builder2.AddComponentParameter(427, "itemText", ("Name"));
                            // itemValue is EstimateItemTypeID while the bound field is
                            // OrdersItemTypeID. The list items' key must match the values stored
                            // in that field.
                            __builder2.AddComponentParameter(428, "itemValue", ("EstimateItemTypeID"));
                            // focussedPassMS reports a bool to setFocusedStockType. Blur goes to
                            // the shared setMessageStore, like the other fields.
                            __builder2.AddComponentParameter(429, "focussedPassMS", new System.Action<bool>(this.setFocusedStockType));
                            __builder2.AddComponentParameter(430, "blurredPassMS", new System.Action<Microsoft.AspNetCore.Components.Forms.EditContext, string>(this.setMessageStore));
                            __builder2.AddComponentParameter(431, "defaultNameOfString", ("Type"));
                            __builder2.AddComponentParameter(432, "CustomDropDownValue", PageData.OrdersItemTypeID);
                            __builder2.AddComponentParameter(433, "CustomDropDownValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<int>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.OrdersItemTypeID = __value, PageData.OrdersItemTypeID)));
                            // assTypeDD is captured only while showTypes is true and the page is
                            // not editing. Otherwise it keeps a removed instance or stays null.
                            __builder2.AddComponentReferenceCapture(434, (__value) => {
                                assTypeDD = (mibetix.UIComponents.Components.GenericControls.TextBox.DropDownListField<mibetix.shared.ModelsCore.Orders_Item_Types>)__value;
                            }
                            );
                            __builder2.CloseComponent();
                        }
                        else
                        {
                            if (permMethods.isAdmin())
                            {
                                __builder2.OpenElement(435, "div");
                                __builder2.AddAttribute(436, "class", ("col-md"));
                                __builder2.OpenComponent<mibetix.UIComponents.Components.GenericControls.RenameField.RenameFieldGen>(437);
                                __builder2.AddComponentParameter(438, "updatedField", new System.Action<bool>(this.fieldUpdated));
                                __builder2.AddComponentParameter(439, "entityType", PageData.GetType());
                                __builder2.AddComponentParameter(440, "regionalVocab", regionalVocab);
                                __builder2.AddComponentParameter(441, "renameFields", renameFields);
                                __builder2.AddComponentParameter(442, "defaultValue", ("Type"));
                                // This uses the same OrdersItemTypeID key and Type default as the
                                // drop-down.
                                __builder2.AddComponentParameter(443, "nameOfString", ((("OrdersItemTypeID")).ToString()));
                                __builder2.CloseComponent();
                                __builder2.CloseElement();
                            }
                        }
                        __builder2.CloseElement();
                    }
                    // Guide 4 is drawn in both modes, but its target #asscust exists only in
                    // normal mode. In editing mode the guide has nothing on the page to point at.
                    __builder2.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.GuideNotificationEstimateDetails>(444);
                    __builder2.AddComponentParameter(445, "guideOpened", new System.Action<string>(this.scrollOpen));
                    __builder2.AddComponentParameter(446, "targetID", "#asscust");
                    __builder2.AddComponentParameter(447, "position", Syncfusion.Blazor.Popups.Position.BottomCenter);
                    __builder2.AddComponentParameter(448, "id", "4");
                    __builder2.AddComponentParameter(449, "zind", (zindex + 1).ToString());
                    __builder2.AddAttribute(450, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        __builder3.OpenElement(451, "div");
                        __builder3.AddAttribute(452, "class", ("row mt-3"));
                        if (!_isEditing)
                        {
                            // PageData was already dereferenced above, so this check never guards
                            // the first use.
                            if ((PageData != null))
                            {
                                __builder3.OpenElement(453, "div");
                                // This id is guide 4's anchor and must keep matching its targetID,
                                // #asscust.
                                __builder3.AddAttribute(454, "id", ("asscust"));
                                __builder3.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.CustSupDropDownListField>(455);
                                // An empty description is passed when no customer is loaded, so
                                // the browser shows blank instead of failing.
                                __builder3.AddComponentParameter(456, "BrowseDescription", (PageData.Customer != null) ? PageData.Customer.CustomerName : "");
                                __builder3.AddComponentParameter(457, "entityType", PageData.GetType());
                                __builder3.AddComponentParameter(458, "Disabled", permMethods.Permission.EditQuotes);
                                // popupLinkClick and createPressed each pass an int, to
                                // EditCustomerClicked and createCalled. canCreate is read from
                                // permMethods.GetCustomerNewP on every render.
                                __builder3.AddComponentParameter(459, "popupLinkClick", new System.Action<int>(this.EditCustomerClicked));
                                __builder3.AddComponentParameter(460, "canCreate", permMethods.GetCustomerNewP());
                                // jobType 0 is passed as a fixed value for this customer field.
                                __builder3.AddComponentParameter(461, "jobType", 0);
                                __builder3.AddComponentParameter(462, "readOny", false);
                                __builder3.AddComponentParameter(463, "searchT", searchTypCust);
                                __builder3.AddComponentParameter(464, "regionalVocab", regionalVocab);
                                __builder3.AddComponentParameter(465, "createPressed", new System.Action<int>(this.createCalled));
                                // The customer id arrives on two channels.
                                // CustomCustDropValueChanged writes the nullable value into
                                // PageData.CustomerID, and CValueChanged separately passes a
                                // non-nullable int to onRowCustomersChange.
                                __builder3.AddComponentParameter(466, "CValueChanged", new System.Action<int>(this.onRowCustomersChange));
                                __builder3.AddComponentParameter(467, "renameFields", renameFields);
                                __builder3.AddComponentParameter(468, "nameOfString", ((("CustomerID")).ToString()));
                                __builder3.AddComponentParameter(469, "blurredPassMS", new System.Action<Microsoft.AspNetCore.Components.Forms.EditContext, string>(this.setMessageStore));
                                __builder3.AddComponentParameter(470, "createdControl", new System.Action<string>(this.createdCustomer));
                                __builder3.AddComponentParameter(471, "defaultNameOfString", ("Customer"));
                                // pageData hands the control the whole estimate object, the same
                                // one the contact field receives below.
                                __builder3.AddComponentParameter(472, "pageData", PageData);
                                __builder3.AddComponentParameter(473, "CustomCustDropValue", PageData.CustomerID);
                                // The setter writes the new id into PageData.CustomerID and
                                // triggers a re-render. Once it is non-null the contacts accordion
                                // below appears, and clearing it makes the accordion disappear.
                                __builder3.AddComponentParameter(474, "CustomCustDropValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<int>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.CustomerID = __value, PageData.CustomerID)));
                                __builder3.AddComponentReferenceCapture(475, (__value) => {
                                    customerSelection = (mibetix.UIComponents.Components.GenericControls.TextBox.CustSupDropDownListField)__value;
                                }
                                );
                                __builder3.CloseComponent();
                                __builder3.CloseElement();
                            }
                        }
                        else
                        {
                            if (permMethods.isAdmin())
                            {
                                __builder3.OpenElement(476, "div");
                                __builder3.AddAttribute(477, "class", ("col-md"));
                                __builder3.OpenComponent<mibetix.UIComponents.Components.GenericControls.RenameField.RenameFieldGen>(478);
                                __builder3.AddComponentParameter(479, "updatedField", new System.Action<bool>(this.fieldUpdated));
                                __builder3.AddComponentParameter(480, "entityType", PageData.GetType());
                                __builder3.AddComponentParameter(481, "regionalVocab", regionalVocab);
                                __builder3.AddComponentParameter(482, "renameFields", renameFields);
                                __builder3.AddComponentParameter(483, "defaultValue", ("Customer"));
                                __builder3.AddComponentParameter(484, "nameOfString", ((("CustomerID")).ToString()));
                                __builder3.CloseComponent();
                                __builder3.CloseElement();
                            }
                        }
                        __builder3.CloseElement();
                    }
                    ));
                    __builder2.AddComponentReferenceCapture(485, (__value) => {
                        guideNot4 = (mibetix.UIComponents.Components.GenericControls.TextBox.GuideNotificationEstimateDetails)__value;
                    }
                    );
                    __builder2.CloseComponent();
                    if (!_isEditing)
                    {
                        __builder2.OpenElement(486, "div");
                        __builder2.AddAttribute(487, "class", ("row mt-3"));
                        // The contacts section only appears once a customer is chosen, since
                        // contacts are listed per customer.
                        if ((PageData.CustomerID != null))
                        {
                            __builder2.OpenComponent<MatBlazor.MatAccordion>(488);
                            __builder2.AddComponentParameter(489, "Style", ("width: 100%;"));
                            __builder2.AddAttribute(490, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                                __builder3.OpenComponent<MatBlazor.MatExpansionPanel>(491);
                                // The inline style fixes the panel's dark background and white
                                // text, whatever the surrounding theme.
                                __builder3.AddComponentParameter(492, "Style", ("background: #303030;  color:white"));
                                __builder3.AddAttribute(493, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                                    __builder4.OpenComponent<MatBlazor.MatExpansionPanelSummary>(494);
                                    __builder4.AddAttribute(495, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                        __builder5.OpenComponent<MatBlazor.MatExpansionPanelHeader>(496);
                                        __builder5.AddAttribute(497, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                            __builder6.AddContent(498, "Contacts");
                                        }
                                        ));
                                        __builder5.CloseComponent();
                                    }
                                    ));
                                    __builder4.CloseComponent();
                                    __builder4.AddMarkupContent(499, "\r\n                                    ");
                                    __builder4.OpenComponent<MatBlazor.MatExpansionPanelDetails>(500);
                                    __builder4.AddAttribute(501, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                        __builder5.OpenElement(502, "div");
                                        __builder5.AddAttribute(503, "class", ("row mt-1"));
                                        if (!_isEditing)
                                        {
                                            if ((PageData != null))
                                            {
                                                __builder5.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.ContactDropDownListField>(504);
                                                __builder5.AddComponentParameter(505, "entityType", PageData.GetType());
                                                __builder5.AddComponentParameter(506, "Disabled", permMethods.Permission.EditQuotes);
                                                // popupLinkClick and createPressed pass an int to
                                                // EditContactClicked and createContactCalled,
                                                // mirroring the customer field.
                                                __builder5.AddComponentParameter(507, "popupLinkClick", new System.Action<int>(this.EditContactClicked));
                                                __builder5.AddComponentParameter(508, "canCreate", permMethods.GetContactNewP());
                                                __builder5.AddComponentParameter(509, "regionalVocab", regionalVocab);
                                                __builder5.AddComponentParameter(510, "createPressed", new System.Action<int>(this.createContactCalled));
                                                // Unlike the customer field, CValueChanged here
                                                // passes a nullable int, so customerContactChanged
                                                // can be given null.
                                                __builder5.AddComponentParameter(511, "CValueChanged", new System.Action<System.Nullable<int>>(this.customerContactChanged));
                                                __builder5.AddComponentParameter(512, "renameFields", renameFields);
                                                __builder5.AddComponentParameter(513, "nameOfString", ((("ContactID")).ToString()));
                                                __builder5.AddComponentParameter(514, "blurredPassMS", new System.Action<Microsoft.AspNetCore.Components.Forms.EditContext, string>(this.setMessageStore));
                                                // The contact field reuses createdCustomer as its
                                                // createdControl callback.
                                                __builder5.AddComponentParameter(515, "createdControl", new System.Action<string>(this.createdCustomer));
                                                __builder5.AddComponentParameter(516, "defaultNameOfString", ("Customer Contact"));
                                                __builder5.AddComponentParameter(517, "pageData", PageData);
                                                __builder5.AddComponentParameter(518, "CustomContactDropValue", PageData.ContactID);
                                                // This is the same two-way pattern for ContactID.
                                                // Nothing here clears ContactID when CustomerID is
                                                // cleared and the accordion disappears, so the old
                                                // value stays on PageData.
                                                __builder5.AddComponentParameter(519, "CustomContactDropValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<int>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.ContactID = __value, PageData.ContactID)));
                                                __builder5.AddComponentReferenceCapture(520, (__value) => {
                                                    // custContact is captured only while a customer is
                                                    // set and the page is not editing.
                                                    custContact = (mibetix.UIComponents.Components.GenericControls.TextBox.ContactDropDownListField)__value;
                                                }
                                                );
                                                __builder5.CloseComponent();
                                            }
                                        }
                                        else
                                        {
                                            if (permMethods.isAdmin())
                                            {
                                                __builder5.OpenElement(521, "div");
                                                __builder5.AddAttribute(522, "class", ("col-md"));
                                                __builder5.OpenComponent<mibetix.UIComponents.Components.GenericControls.RenameField.RenameFieldGen>(523);
                                                __builder5.AddComponentParameter(524, "updatedField", new System.Action<bool>(this.fieldUpdated));
                                                __builder5.AddComponentParameter(525, "entityType", PageData.GetType());
                                                __builder5.AddComponentParameter(526, "regionalVocab", regionalVocab);
                                                __builder5.AddComponentParameter(527, "renameFields", renameFields);
                                                __builder5.AddComponentParameter(528, "defaultValue", ("Customer Contact"));
                                                // In rename mode the contact field is keyed as
                                                // ContactCref, while the input itself uses
                                                // ContactID, so renames apply under the ContactCref
                                                // key.
                                                __builder5.AddComponentParameter(529, "nameOfString", ((("ContactCref")).ToString()));
                                                __builder5.CloseComponent();
                                                __builder5.CloseElement();
                                            }
                                        }
                                        __builder5.CloseElement();
                                    }
                                    ));
                                    __builder4.CloseComponent();
                                }
                                ));
                                __builder3.CloseComponent();
                            }
                            ));
                            __builder2.CloseComponent();
                        }
                        __builder2.CloseElement();
                    }
                    // An empty row adds spacing after the contacts section.
                    __builder2.AddMarkupContent(530, "<div class=\"row mt-3\"></div>"
                    );
                    __builder2.CloseElement();
                    // The Save bar exists only in normal mode, so in editing mode the form has no
                    // submit button.
                    if (!_isEditing)
                    {
                        __builder2.OpenElement(531, "div");
                        // On Android and iOS the button bar gets a different class.
                        __builder2.AddAttribute(532, "class", ((System.OperatingSystem.IsAndroid() || System.OperatingSystem.IsIOS()) ? "but-container-Trans" : "but-container"));
                        // This is a plain submit button. Pressing it makes EditForm validate
                        // PageData and then run HandleValidSubmit or HandleInValidSubmit.
                        __builder2.AddMarkupContent(533, "<button class=\"e-control e-btn e-lib e-large e-info mr-1\" type=\"submit\">Save</button>"
                        );
                        // ValidationSummary lists every current message of the form's EditContext
                        // beside the Save button.
                        __builder2.OpenComponent<Microsoft.AspNetCore.Components.Forms.ValidationSummary>(534);
                        __builder2.CloseComponent()
                        ;
                        __builder2.CloseElement()
                        ;
                    }
                    __builder2.CloseElement()
                    ;
                }
                ));
                // mainForm is set while the loaded layout is drawn. After a switch to the skeleton
                // it still points at the removed form until the next one renders.
                __builder.AddComponentReferenceCapture(535, (__value) => {
                    mainForm = (Microsoft.AspNetCore.Components.Forms.EditForm)__value;
                }
                );
                __builder.CloseComponent();
                __builder.CloseElement();
            }
            // The style block is emitted on every render, including the skeleton state.
            __builder.AddMarkupContent(536, "<div style=\"width:100%; height:30px; margin-top: 30px;\" class=\"bgimg\"></div>\r\n\r\n\r\n"
            );
            // A style element inside the component is not scoped. Its rules, including overflow
            // hidden and full height on html and body, apply to the whole document while this page
            // is on screen. A later #container rule in this block sets height 365px and, by source
            // order, wins over the earlier 100%.
            __builder.OpenElement(537, "style");
            __builder.AddMarkupContent(538, "\r\n    html,\r\n    body,\r\n    #container {\r\n        height: 100%;\r\n        overflow: hidden;\r\n        width: 100%;\r\n    }\r\n\r\n    .backlist{\r\n        background-color:#212529 !important;\r\n        border-bottom: 10px solid #9a8b92 !important;\r\n        overflow-y: auto !important;\r\n        max-height: 310px;\r\n    }\r\n\r\n    .typeInd {\r\n       color:  black;\r\n       background-color: "
            );
            // typeCol is inserted raw into the CSS, so it must be a valid CSS colour value or the
            // .typeInd rule breaks.
            __builder.AddContent(539, typeCol);
            // Toast classes ToastTop, ToastTopE and ToastTopEA here give the three toasts above
            // their green, red and grey backgrounds, and must keep the same names as their
            // CssClass values.
            __builder.AddMarkupContent(540, ";\r\n    }\r\n\r\n    tempInvis {\r\n        visibility: hidden;\r\n    }\r\n\r\n    .DialogClass {\r\n        max-width: 450px;\r\n    }\r\n\r\n    #defaultDialog table,\r\n    #defaultDialog th,\r\n    #defaultDialog td {\r\n        border: 1px solid #D8D8D8;\r\n        border-collapse: collapse;\r\n    }\r\n\r\n\r\n        \r\n\r\n    .status-complete {\r\n        background-color: darkseagreen;\r\n        color: #1a1a1a !important;\r\n    }\r\n\r\n\r\n\r\n    .status-awaiting {\r\n        background-color: bisque;\r\n        color: #1a1a1a !important;\r\n    }\r\n\r\n    .status-penciledin {\r\n        background-color: mediumpurple;\r\n        color: #1a1a1a !important;\r\n    }\r\n\r\n    .status-missed {\r\n        background-color: indianred;\r\n        color: #1a1a1a !important;\r\n    }\r\n\r\n    .status-notcompletedintime {\r\n        background-color: brown;\r\n        color: #1a1a1a !important;\r\n    }\r\n\r\n    .status-expiring {\r\n        background-color: blueviolet;\r\n        color: #1a1a1a !important;\r\n    }\r\n\r\n    .status-anotherservice {\r\n        background-color: darkorange;\r\n        color: #1a1a1a !important;\r\n    }\r\n\r\n    .status-furtherwork {\r\n        background-color: yellowgreen;\r\n        color: #1a1a1a !important;\r\n    }\r\n\r\n\r\n    .status-cancelled {\r\n        background-color: dimgray;\r\n        color: white !important;\r\n    }\r\n\r\n    .status-lost {\r\n        background-color: black;\r\n        color: white !important;\r\n    }\r\n\r\n    .status-unassigned {\r\n        background-color: lightseagreen;\r\n        color: #1a1a1a !important;\r\n    }\r\n\r\n    .status-request {\r\n        background-color: orangered;\r\n        color: #1a1a1a !important;\r\n    }\r\n\r\n\r\n    .Invstatus-notpaid {\r\n        background-color: orangered;\r\n        color: #1a1a1a !important;\r\n        color: #1a1a1a !important;\r\n    }\r\n\r\n    .Invstatus-partial {\r\n        background-color: darkorange;\r\n        color: #1a1a1a !important;\r\n    }\r\n\r\n    .Invstatus-over {\r\n        background-color: blue;\r\n        color: #1a1a1a !important;\r\n    }\r\n\r\n    .Invstatus-fully {\r\n        background-color: green;\r\n        color: #1a1a1a !important;\r\n    }\r\n\r\n\r\n    .Invstatus-none {\r\n        background-color: cornflowerblue;\r\n        color: #1a1a1a !important;\r\n    }\r\n\r\n    #container {\r\n        height: 365px;\r\n    }\r\n\r\n    #defaultDialog .e-dialog .e-footer-content {\r\n        padding: 0px 10px 10px;\r\n    }\r\n\r\n    #target {\r\n        min-height: 450px;\r\n        height: 100%;\r\n    }\r\n\r\n    .e-edit-06::before {\r\n        content: \'\\e7a3\';\r\n    }\r\n\r\n    .ToastTop {\r\n        background-color: forestgreen !important;\r\n    }\r\n\r\n    .ToastTopE {\r\n        background-color: orangered !important;\r\n    }\r\n\r\n    .ToastTopEA {\r\n        background-color: gray !important;\r\n    }\r\n\r\n    .e-dialog .e-dlgcontent {\r\n        padding: 10px 16px 10px;\r\n    }\r\n\r\n    .e-radio + label .e-label {\r\n        line-height: 18px;\r\n    }\r\n\r\n    .overlaybginvcreate {\r\n        background-color: #42424299 !important;\r\n        height: 110% !important;\r\n        position: fixed;\r\n    }\r\n\r\n    td {\r\n        padding: 4px;\r\n    }\r\n"
            );
            __builder.CloseElement();
        }
    }
}
