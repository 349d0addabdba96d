/*
 * Lays out the whole quote request screen and connects every control to the page's fields and
 * handlers. Subject, scope, deadline and invitation text bind two-way into PageData. The chosen
 * contact and the typed addresses stay in page fields, and item choices stay on each item, until a
 * button handler acts on them. Flags decide which parts exist: notloaded hides the form, isUpdate
 * swaps the item and plan controls for invitee removal and deletion, and four canRender flags add
 * or drop the side dialogs. Captured references follow those flags, so a handler must not use one
 * whose branch is switched off.
 */
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;

namespace mibetix.MelbeVik.Pages.Requests.RequestsPages.DetailsPages;

public partial class EstimatesQuoteRequest : RequestsBase, System.IDisposable, System.IAsyncDisposable
{
    /// <summary>
    /// Builds the quote request page: an alert dialog, five toasts, up to four detail or create
    /// dialogs, and one side dialog holding a four-tab form (Scope, Items, Invitation, Send). Each
    /// integer passed to the builder identifies that frame when Blazor compares renders, so the
    /// numbers must stay unique within this method and stable between renders. Reusing or
    /// reordering them makes the diff match the wrong frames.
    /// </summary>
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // The outer div's id is a fixed string, so anything that targets this page by id depends
        // on it staying unchanged.
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "id", "targetEstimatesQuoteRequest");
        // The alert sits outside every condition, so it exists from the first render onward.
        // AlertDialogs keeps pointing at the same instance for as long as the page is shown,
        // unlike the dialogs further down, which come and go with their flags.
        __builder.OpenComponent<mibetix.UIComponents.Components.GenericControls.Dialogs.AlertDialog>(2);
        // The alert reports its result through diagClosedAlert as a bool. The page learns whether
        // the user confirmed only through this callback.
        __builder.AddComponentParameter(3, "dialogClosed", new System.Action<bool>(diagClosedAlert));
        // The reference is assigned when the component is created and after each render.
        // AlertDialogs is null until the first render has finished, so nothing may call it during
        // initialisation.
        __builder.AddComponentReferenceCapture(4, (__value) => {
            AlertDialogs = (mibetix.UIComponents.Components.GenericControls.Dialogs.AlertDialog)__value;
        }
        );
        // Each OpenComponent or OpenElement needs its matching Close call, in exactly this nesting
        // order. Dropping this one would nest every later frame, the toasts included, inside the
        // alert component.
        __builder.CloseComponent();
        // Whitespace and static markup take sequence numbers too. The numbers need not be
        // consecutive, only unique and unchanged. Deleting a frame leaves the others matching
        // correctly, but giving a new frame a number already in use does not.
        __builder.AddMarkupContent(5, "\n\n    ");
        // Green success toast. Its text comes from ToastContent, which must be set before the
        // toast is shown or it will display the previous message.
        __builder.OpenComponent<Syncfusion.Blazor.Notifications.SfToast>(6);
        // All five toasts use the title Info and the e-meeting icon. Only the CssClass colour and
        // the text tell a success message from an error one.
        __builder.AddComponentParameter(7, "Title", "Info");
        // ToastTop is defined in the style block at the end of this method as a forest green
        // background marked !important, which overrides the toast theme's own background.
        __builder.AddComponentParameter(8, "CssClass", "ToastTop");
        // Timeout is in milliseconds: 1500 keeps the toast up for one and a half seconds.
        __builder.AddComponentParameter(9, "Timeout", 1500);
        // The close button lets the user dismiss the toast early. Without it, the toast leaves
        // only when its timeout runs out.
        __builder.AddComponentParameter(10, "ShowCloseButton", true);
        // The progress bar shows how much of the 1500 ms is left before the hide animation starts.
        __builder.AddComponentParameter(11, "ShowProgressBar", true);
        __builder.AddComponentParameter(12, "Icon", "e-meeting");
        __builder.AddComponentParameter(13, "Content", ToastContent);
        // This child content holds no visible markup. It holds only settings components that the
        // toast reads as configuration: how it animates in and out, and where it sits on screen.
        __builder.AddAttribute(14, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
            __builder2.OpenComponent<Syncfusion.Blazor.Notifications.ToastAnimationSettings>(15);
            __builder2.AddAttribute(16, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                __builder3.OpenComponent<Syncfusion.Blazor.Notifications.ToastShowAnimationSettings>(17);
                // FadeIn on show and FadeOut on hide. Every toast on the page uses the same pair,
                // so changing one toast alone makes it behave differently from the rest.
                __builder3.AddComponentParameter(18, "Effect", Syncfusion.Blazor.Notifications.ToastEffect.FadeIn);
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(19, "\n            ");
                __builder3.OpenComponent<Syncfusion.Blazor.Notifications.ToastHideAnimationSettings>(20);
                __builder3.AddComponentParameter(21, "Effect", Syncfusion.Blazor.Notifications.ToastEffect.FadeOut);
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(22, "\n        ");
            // Only X is set, so the vertical position is whatever the toast component uses by
            // default. The same holds for the three error toasts.
            __builder2.OpenComponent<Syncfusion.Blazor.Notifications.ToastPosition>(23);
            __builder2.AddComponentParameter(24, "X", "Right");
            __builder2.CloseComponent();
        }
        ));
        // ToastObj stays null until this component has rendered, so anything that shows a toast
        // must run after the first render.
        __builder.AddComponentReferenceCapture(25, (__value) => {
            ToastObj = (Syncfusion.Blazor.Notifications.SfToast)__value;
        }
        );
        // Closing here ends the success toast. The reference capture above has to come before this
        // close, because a capture belongs to whichever component frame is still open.
        __builder.CloseComponent();
        __builder.AddMarkupContent(26, "\n\n\n\n    ");
        // This toast and the next two share the orange-red ToastTopE class but take separate
        // content fields. Each message keeps its own text, so showing one never overwrites
        // another.
        __builder.OpenComponent<Syncfusion.Blazor.Notifications.SfToast>(27);
        // Same layout as the success toast apart from the colour class and the content field. The
        // three error toasts are structurally identical, so a change to one normally has to be
        // copied to the other two.
        __builder.AddComponentParameter(28, "Title", "Info");
        // ToastTopE gives an orange-red background through the style block. All three error toasts
        // share it, so the colour alone doesn't tell them apart; only their text does.
        __builder.AddComponentParameter(29, "CssClass", "ToastTopE");
        __builder.AddComponentParameter(30, "Timeout", 1500);
        __builder.AddComponentParameter(31, "ShowCloseButton", true);
        __builder.AddComponentParameter(32, "ShowProgressBar", true);
        __builder.AddComponentParameter(33, "Icon", "e-meeting");
        // ToastContentE is read only at render time. If the field changes after rendering, the
        // toast keeps its old text until the page renders again.
        __builder.AddComponentParameter(34, "Content", ToastContentE);
        __builder.AddAttribute(35, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
            __builder2.OpenComponent<Syncfusion.Blazor.Notifications.ToastAnimationSettings>(36);
            __builder2.AddAttribute(37, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                __builder3.OpenComponent<Syncfusion.Blazor.Notifications.ToastShowAnimationSettings>(38);
                __builder3.AddComponentParameter(39, "Effect", Syncfusion.Blazor.Notifications.ToastEffect.FadeIn);
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(40, "\n            ");
                __builder3.OpenComponent<Syncfusion.Blazor.Notifications.ToastHideAnimationSettings>(41);
                __builder3.AddComponentParameter(42, "Effect", Syncfusion.Blazor.Notifications.ToastEffect.FadeOut);
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(43, "\n        ");
            __builder2.OpenComponent<Syncfusion.Blazor.Notifications.ToastPosition>(44);
            __builder2.AddComponentParameter(45, "X", "Right");
            __builder2.CloseComponent();
        }
        ));
        // ToastObjE is a separate reference from ToastObj, so a handler can show this particular
        // toast while another is already on screen.
        __builder.AddComponentReferenceCapture(46, (__value) => {
            ToastObjE = (Syncfusion.Blazor.Notifications.SfToast)__value;
        }
        );
        __builder.CloseComponent();
        __builder.AddMarkupContent(47, "\n\n    ");
        // Third orange-red toast, fed by ToastContentEm and captured as ToastObjEm.
        __builder.OpenComponent<Syncfusion.Blazor.Notifications.SfToast>(48);
        // Third error toast. Its parameters match the second one exactly except for the content
        // field, and its sequence numbers continue from 48.
        __builder.AddComponentParameter(49, "Title", "Info");
        __builder.AddComponentParameter(50, "CssClass", "ToastTopE");
        __builder.AddComponentParameter(51, "Timeout", 1500);
        __builder.AddComponentParameter(52, "ShowCloseButton", true);
        __builder.AddComponentParameter(53, "ShowProgressBar", true);
        __builder.AddComponentParameter(54, "Icon", "e-meeting");
        // ToastContentEm feeds only this toast. Writing it doesn't change the text of the other
        // error toasts, since each toast reads its own field at render.
        __builder.AddComponentParameter(55, "Content", ToastContentEm);
        __builder.AddAttribute(56, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
            __builder2.OpenComponent<Syncfusion.Blazor.Notifications.ToastAnimationSettings>(57);
            __builder2.AddAttribute(58, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                __builder3.OpenComponent<Syncfusion.Blazor.Notifications.ToastShowAnimationSettings>(59);
                __builder3.AddComponentParameter(60, "Effect", Syncfusion.Blazor.Notifications.ToastEffect.FadeIn);
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(61, "\n            ");
                __builder3.OpenComponent<Syncfusion.Blazor.Notifications.ToastHideAnimationSettings>(62);
                __builder3.AddComponentParameter(63, "Effect", Syncfusion.Blazor.Notifications.ToastEffect.FadeOut);
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(64, "\n        ");
            __builder2.OpenComponent<Syncfusion.Blazor.Notifications.ToastPosition>(65);
            __builder2.AddComponentParameter(66, "X", "Right");
            __builder2.CloseComponent();
        }
        ));
        // ToastObjEm is assigned only once this toast has been created on the first render, so a
        // call through it from initialisation code finds null.
        __builder.AddComponentReferenceCapture(67, (__value) => {
            ToastObjEm = (Syncfusion.Blazor.Notifications.SfToast)__value;
        }
        );
        __builder.CloseComponent();
        __builder.AddMarkupContent(68, "\n\n    ");
        // Fourth orange-red toast, fed by ToastContentEmA and captured as ToastObjEmA.
        __builder.OpenComponent<Syncfusion.Blazor.Notifications.SfToast>(69);
        // Fourth error toast, with the same layout and timing again and fed by its own content
        // field.
        __builder.AddComponentParameter(70, "Title", "Info");
        __builder.AddComponentParameter(71, "CssClass", "ToastTopE");
        __builder.AddComponentParameter(72, "Timeout", 1500);
        __builder.AddComponentParameter(73, "ShowCloseButton", true);
        __builder.AddComponentParameter(74, "ShowProgressBar", true);
        __builder.AddComponentParameter(75, "Icon", "e-meeting");
        __builder.AddComponentParameter(76, "Content", ToastContentEmA);
        __builder.AddAttribute(77, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
            __builder2.OpenComponent<Syncfusion.Blazor.Notifications.ToastAnimationSettings>(78);
            __builder2.AddAttribute(79, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                __builder3.OpenComponent<Syncfusion.Blazor.Notifications.ToastShowAnimationSettings>(80);
                __builder3.AddComponentParameter(81, "Effect", Syncfusion.Blazor.Notifications.ToastEffect.FadeIn);
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(82, "\n            ");
                __builder3.OpenComponent<Syncfusion.Blazor.Notifications.ToastHideAnimationSettings>(83);
                __builder3.AddComponentParameter(84, "Effect", Syncfusion.Blazor.Notifications.ToastEffect.FadeOut);
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(85, "\n        ");
            __builder2.OpenComponent<Syncfusion.Blazor.Notifications.ToastPosition>(86);
            __builder2.AddComponentParameter(87, "X", "Right");
            __builder2.CloseComponent();
        }
        ));
        // ToastObjEmA is assigned after the first render like the others. The four capture
        // callbacks are independent, so each reference can be used on its own.
        __builder.AddComponentReferenceCapture(88, (__value) => {
            ToastObjEmA = (Syncfusion.Blazor.Notifications.SfToast)__value;
        }
        );
        __builder.CloseComponent();
        __builder.AddMarkupContent(89, "\n\n    ");
        // Grey toast with a fixed template and no Content parameter, so its text can't be changed
        // from code. It stays up for 2000 ms, longer than the others, and sits centred rather than
        // on the right.
        __builder.OpenComponent<Syncfusion.Blazor.Notifications.SfToast>(90);
        // The grey toast keeps the same title, close button, progress bar and icon as the rest.
        // Only its colour class, timeout, position and body differ.
        __builder.AddComponentParameter(91, "Title", "Info");
        // ToastTopEA is the gray background class in the style block. No other toast uses it.
        __builder.AddComponentParameter(92, "CssClass", "ToastTopEA");
        __builder.AddComponentParameter(93, "Timeout", 2000);
        __builder.AddComponentParameter(94, "ShowCloseButton", true);
        __builder.AddComponentParameter(95, "ShowProgressBar", true);
        __builder.AddComponentParameter(96, "Icon", "e-meeting");
        __builder.AddAttribute(97, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
            __builder2.OpenComponent<Syncfusion.Blazor.Notifications.ToastAnimationSettings>(98);
            __builder2.AddAttribute(99, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                __builder3.OpenComponent<Syncfusion.Blazor.Notifications.ToastShowAnimationSettings>(100);
                __builder3.AddComponentParameter(101, "Effect", Syncfusion.Blazor.Notifications.ToastEffect.FadeIn);
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(102, "\n            ");
                __builder3.OpenComponent<Syncfusion.Blazor.Notifications.ToastHideAnimationSettings>(103);
                __builder3.AddComponentParameter(104, "Effect", Syncfusion.Blazor.Notifications.ToastEffect.FadeOut);
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(105, "\n        ");
            __builder2.OpenComponent<Syncfusion.Blazor.Notifications.ToastPosition>(106);
            __builder2.AddComponentParameter(107, "X", "Center");
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(108, "\n        ");
            // ToastTemplates follows the position settings inside the same child content. Its
            // Template fragment supplies the whole body, including its own title text, in place of
            // a Content string.
            __builder2.OpenComponent<Syncfusion.Blazor.Notifications.ToastTemplates>(109);
            __builder2.AddAttribute(110, "Template", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                // The message is fixed markup: it tells the user an address was updated and that
                // changes still need saving.
                __builder3.AddMarkupContent(111, "<div><div id=\"toastEmail_template\"><div class=\"e-toast-template\"><img class=\"fas fa-address-card\"><div class=\"e-toast-message\"><div class=\"e-toast-title ml-2\">Updated Job Address </div><div class=\"e-toast-content\"><div>Remember to save your changes</div></div></div></div></div></div>");
            }
            ));
            __builder2.CloseComponent();
        }
        ));
        // ToastObjEA is the only way to bring up this fixed message. It has no content field, so
        // callers only need to show it.
        __builder.AddComponentReferenceCapture(112, (__value) => {
            ToastObjEA = (Syncfusion.Blazor.Notifications.SfToast)__value;
        }
        );
        // End of the toasts. Everything rendered before this point exists on every render; the
        // four dialogs below depend on flags.
        __builder.CloseComponent();
        // The supplier details dialog is created only while canRenderCustomerDetails is true.
        // While the flag is false the component does not exist, and CustomersDetailsDialog keeps
        // whatever it last held, possibly a disposed instance or null.
        if (canRenderCustomerDetails)
        {
            // The four cascading values are matched by Name as well as type, so the names
            // "renameFields", "regionalVocab", "selectedcont" and "currentCompanyLayoutInfo" must
            // match the names the child components ask for, character for character.
            __builder.OpenComponent<Microsoft.AspNetCore.Components.CascadingValue<System.Collections.Generic.List<mibetix.shared.ModelsCore.RenameField>>>(113);
            // renameFields and regionalVocab are cascaded to each of the four dialogs, always in
            // this outer-to-inner order. If either list is replaced by a new instance, the cascade
            // passes the new reference down on the next render.
            __builder.AddComponentParameter(114, "Value", renameFields);
            __builder.AddComponentParameter(115, "Name", "renameFields");
            __builder.AddComponentParameter(116, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenComponent<Microsoft.AspNetCore.Components.CascadingValue<System.Collections.Generic.List<mibetix.shared.ModelsAuthCore.RegionalVocab>>>(117);
                __builder2.AddComponentParameter(118, "Value", regionalVocab);
                __builder2.AddComponentParameter(119, "Name", "regionalVocab");
                __builder2.AddComponentParameter(120, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    // selectedCont is a Customers object. Both details dialogs receive it under
                    // the same name, so whichever one is showing reads the same selected record.
                    __builder3.OpenComponent<Microsoft.AspNetCore.Components.CascadingValue<mibetix.shared.ModelsCore.Customers>>(121);
                    // The cascaded name is lowercase "selectedcont" while the field is
                    // selectedCont. Descendants look the value up by this exact string.
                    __builder3.AddComponentParameter(122, "Value", selectedCont);
                    __builder3.AddComponentParameter(123, "Name", "selectedcont");
                    __builder3.AddComponentParameter(124, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.OpenComponent<Microsoft.AspNetCore.Components.CascadingValue<System.Collections.Generic.List<mibetix.shared.ModelsAuthCore.Companies_LayoutInfo>>>(125);
                        // The supplier branch cascades currentCustomerCompanyLayoutInfo under the
                        // shared name "currentCompanyLayoutInfo". The contact branch below uses
                        // the same name with a different list.
                        __builder4.AddComponentParameter(126, "Value", currentCustomerCompanyLayoutInfo);
                        __builder4.AddComponentParameter(127, "Name", "currentCompanyLayoutInfo");
                        __builder4.AddComponentParameter(128, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.OpenComponent<mibetix.MelbeVik.Pages.Purchasing.SupplierPages.SuppliersDetails>(129);
                            // The supplier details dialog reports back through an int-only
                            // callback. The contact details dialog below takes an int and a bool.
                            __builder5.AddComponentParameter(130, "dialogClosed", new System.Action<int>(detailsDialogClosedcust));
                            // margin is passed as a CSS class name string, SupDDialogClass here.
                            // The contact details dialog gets DDialogClassContact instead.
                            __builder5.AddComponentParameter(131, "margin", "SupDDialogClass");
                            // issub is true here, as in every details and create dialog rendered
                            // from this page.
                            __builder5.AddComponentParameter(132, "issub", true);
                            __builder5.AddComponentReferenceCapture(133, (__value) => {
                                // CustomersDetailsDialog holds a SuppliersDetails instance, not a
                                // contact or customer details component, whatever its name says.
                                CustomersDetailsDialog = (mibetix.MelbeVik.Pages.Purchasing.SupplierPages.SuppliersDetails)__value;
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
            }
            ));
            // Ends the supplier cascade. Each CascadingValue wraps the next, so the four closes
            // run innermost first, mirroring the opens.
            __builder.CloseComponent();
        }
        // The contact details dialog follows the same rule: it exists only while
        // canRenderContactsDetails is true, and ContactsDetailsDialog is valid only then.
        if (canRenderContactsDetails)
        {
            // The contact branch repeats the supplier branch's cascade with its own sequence
            // numbers, 134 to 154. The two flags are independent, so both dialogs can exist at
            // once, and the distinct numbers keep their frames apart.
            __builder.OpenComponent<Microsoft.AspNetCore.Components.CascadingValue<System.Collections.Generic.List<mibetix.shared.ModelsCore.RenameField>>>(134);
            __builder.AddComponentParameter(135, "Value", renameFields);
            __builder.AddComponentParameter(136, "Name", "renameFields");
            __builder.AddComponentParameter(137, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenComponent<Microsoft.AspNetCore.Components.CascadingValue<System.Collections.Generic.List<mibetix.shared.ModelsAuthCore.RegionalVocab>>>(138);
                __builder2.AddComponentParameter(139, "Value", regionalVocab);
                __builder2.AddComponentParameter(140, "Name", "regionalVocab");
                __builder2.AddComponentParameter(141, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<Microsoft.AspNetCore.Components.CascadingValue<mibetix.shared.ModelsCore.Customers>>(142);
                    __builder3.AddComponentParameter(143, "Value", selectedCont);
                    __builder3.AddComponentParameter(144, "Name", "selectedcont");
                    __builder3.AddComponentParameter(145, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.OpenComponent<Microsoft.AspNetCore.Components.CascadingValue<System.Collections.Generic.List<mibetix.shared.ModelsAuthCore.Companies_LayoutInfo>>>(146);
                        // The contact details dialog receives currentContactCompanyLayoutInfo
                        // under the same cascade name used for the supplier dialog.
                        __builder4.AddComponentParameter(147, "Value", currentContactCompanyLayoutInfo);
                        __builder4.AddComponentParameter(148, "Name", "currentCompanyLayoutInfo");
                        __builder4.AddComponentParameter(149, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            // ContactsDetails comes from the CRM contacts pages but is rendered
                            // here as a sub-dialog of the quote request, with issub set.
                            __builder5.OpenComponent<mibetix.MelbeVik.Pages.CRM.Contacts.ContactsDetails>(150);
                            // detailsDialogClosed is a plain Action, not an EventCallback, so the
                            // child calling it doesn't by itself re-render this page. Any flag or
                            // field it changes shows up only once something requests a render. The
                            // same holds for every Action parameter on this page.
                            __builder5.AddComponentParameter(151, "dialogClosed", new System.Action<int, bool>(detailsDialogClosed));
                            __builder5.AddComponentParameter(152, "margin", "DDialogClassContact");
                            __builder5.AddComponentParameter(153, "issub", true);
                            __builder5.AddComponentReferenceCapture(154, (__value) => {
                                ContactsDetailsDialog = (mibetix.MelbeVik.Pages.CRM.Contacts.ContactsDetails)__value;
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
            }
            ));
            __builder.CloseComponent();
        }
        // The contact create dialog exists only while canRenderContactsCustCreateDetails is true.
        // It gets only the first two cascading values, not selectedcont or the layout info.
        if (canRenderContactsCustCreateDetails)
        {
            __builder.OpenComponent<Microsoft.AspNetCore.Components.CascadingValue<System.Collections.Generic.List<mibetix.shared.ModelsCore.RenameField>>>(155);
            __builder.AddComponentParameter(156, "Value", renameFields);
            __builder.AddComponentParameter(157, "Name", "renameFields");
            __builder.AddComponentParameter(158, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenComponent<Microsoft.AspNetCore.Components.CascadingValue<System.Collections.Generic.List<mibetix.shared.ModelsAuthCore.RegionalVocab>>>(159);
                __builder2.AddComponentParameter(160, "Value", regionalVocab);
                __builder2.AddComponentParameter(161, "Name", "regionalVocab");
                __builder2.AddComponentParameter(162, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<mibetix.MelbeVik.Pages.CRM.Contacts.ContactsCreate>(163);
                    // profileData is passed to both create dialogs as an ordinary parameter, not
                    // cascaded, so each gets its value at render time.
                    __builder3.AddComponentParameter(164, "profileData", profileData);
                    // A newly created contact is passed back through contCustCreated along with a
                    // success flag. Closing without creating goes through contactClosed.
                    __builder3.AddComponentParameter(165, "contactCreated", new System.Action<bool, Customers_Contacts>(contCustCreated));
                    __builder3.AddComponentParameter(166, "dialogClosed", new System.Action<bool>(contactClosed));
                    __builder3.AddComponentReferenceCapture(167, (__value) => {
                        // contCreateDialog is valid only while canRenderContactsCustCreateDetails
                        // is true, the same rule the details dialogs follow.
                        contCreateDialog = (mibetix.MelbeVik.Pages.CRM.Contacts.ContactsCreate)__value;
                    }
                    );
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
            }
            ));
            __builder.CloseComponent();
        }
        // The supplier create dialog exists only while canRenderCustCreateDetails is true. Its
        // parameter is named contactCreated but carries a Customers object, not a contact.
        if (canRenderCustCreateDetails)
        {
            __builder.OpenComponent<Microsoft.AspNetCore.Components.CascadingValue<System.Collections.Generic.List<mibetix.shared.ModelsCore.RenameField>>>(168);
            __builder.AddComponentParameter(169, "Value", renameFields);
            __builder.AddComponentParameter(170, "Name", "renameFields");
            __builder.AddComponentParameter(171, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenComponent<Microsoft.AspNetCore.Components.CascadingValue<System.Collections.Generic.List<mibetix.shared.ModelsAuthCore.RegionalVocab>>>(172);
                __builder2.AddComponentParameter(173, "Value", regionalVocab);
                __builder2.AddComponentParameter(174, "Name", "regionalVocab");
                __builder2.AddComponentParameter(175, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    // SuppliersCreate is the supplier counterpart of ContactsCreate. It receives
                    // the same profileData and the same two cascaded lists.
                    __builder3.OpenComponent<mibetix.MelbeVik.Pages.Purchasing.SupplierPages.SuppliersCreate>(176);
                    __builder3.AddComponentParameter(177, "profileData", profileData);
                    __builder3.AddComponentParameter(178, "contactCreated", new System.Action<bool, Customers>(custCreated));
                    // custClosed mirrors contactClosed for the supplier create dialog; both take
                    // only a bool.
                    __builder3.AddComponentParameter(179, "dialogClosed", new System.Action<bool>(custClosed));
                    __builder3.AddComponentReferenceCapture(180, (__value) => {
                        custCreateDialog = (mibetix.MelbeVik.Pages.Purchasing.SupplierPages.SuppliersCreate)__value;
                    }
                    );
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
            }
            ));
            __builder.CloseComponent();
        }
        // The main side dialog starts hidden and non-modal, so the page behind stays usable. It is
        // opened through DialogObj, which is captured at the end of this method.
        __builder.OpenComponent<Syncfusion.Blazor.Popups.SfDialog>(181);
        // zindex sets the dialog's stacking. Every guide popup below uses zindex + 1 so it draws
        // above the dialog; if zindex changes, the guides follow on the next render.
        __builder.AddComponentParameter(182, "ZIndex", zindex);
        // Height 100% and Width 450px make a full-height side panel. The scope and invitation
        // editors, at 370px or 334px, fit within that width.
        __builder.AddComponentParameter(183, "Height", "100%");
        __builder.AddComponentParameter(184, "Width", "450px");
        // Visible is fixed to false. Because this literal is sent on every render, showing the
        // dialog has to go through DialogObj rather than this parameter.
        __builder.AddComponentParameter(185, "Visible", false);
        __builder.AddComponentParameter(186, "IsModal", false);
        // The close icon hides the dialog, but no dialog events are set here, so closing it runs
        // no page code and leaves PageData and every page field as they were.
        __builder.AddComponentParameter(187, "ShowCloseIcon", true);
        __builder.AddAttribute(188, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
            // The dialog slides in from the right over 400 milliseconds. Duration takes a double,
            // hence 400.0.
            __builder2.OpenComponent<Syncfusion.Blazor.Popups.DialogAnimationSettings>(189);
            __builder2.AddComponentParameter(190, "Effect", Syncfusion.Blazor.Popups.DialogEffect.SlideRight);
            __builder2.AddComponentParameter(191, "Duration", 400.0);
            __builder2.CloseComponent();
            // The plans page picker exists only while canRenderPlans is true. Pages the user picks
            // come back as a list of thumbFiles through selectPage.
            if (canRenderPlans)
            {
                // The plans picker is generic over Orders and is rendered as a child of the side
                // dialog, before the templates, rather than at page level.
                __builder2.OpenComponent<mibetix.TakeOffs.PlansPageSelectDialog<mibetix.shared.ModelsCore.Orders>>(192);
                // selectPage receives the picked pages as a List<thumbFiles>. The "plans attached"
                // count further down reads selectedPlans, which is a separate field.
                __builder2.AddComponentParameter(193, "dialogClosed", new System.Action<System.Collections.Generic.List<mibetix.shared.ModelsEx.thumbFiles>>(selectPage));
                // plansLarger holds the picker only while canRenderPlans is true. Like the other
                // conditional references, it keeps its last value after the flag goes false.
                __builder2.AddComponentReferenceCapture(194, (__value) => {
                    plansLarger = (mibetix.TakeOffs.PlansPageSelectDialog<mibetix.shared.ModelsCore.Orders>)__value;
                }
                );
                __builder2.CloseComponent();
            }
            // DialogTemplates supplies both a Header and a Content fragment; the whole form lives
            // in Content.
            __builder2.OpenComponent<Syncfusion.Blazor.Popups.DialogTemplates>(195);
            __builder2.AddAttribute(196, "Header", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                // The header always reads Create Quote Request, even when isUpdate is true and the
                // dialog is editing an existing request.
                __builder3.AddMarkupContent(197, "<div style=\"text-align: center;\">Create Quote Request</div>");
            }
            ));
            __builder2.AddAttribute(198, "Content", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                // While notloaded is true, only a skeleton is shown. The spinners, guides and form
                // below, and all their captured references, don't exist until loading ends. Code
                // that reaches mainForm, QRtab or the editors before then finds them null.
                if (notloaded)
                {
                    // Skeleton takes no parameters. It stands in for the form until notloaded is
                    // cleared and the page renders again.
                    __builder3.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.Skeleton>(199);
                    __builder3.CloseComponent();
                }
                else
                {
                    // General overlay spinner captured as SpinnerObj22. It renders hidden until
                    // code shows it through that reference.
                    __builder3.OpenComponent<Syncfusion.Blazor.Spinner.SfSpinner>(200);
                    // ZIndex 10000 is passed as a string. It has to beat the dialog and guide
                    // z-indexes, or the overlay would draw under them.
                    __builder3.AddComponentParameter(201, "ZIndex", "10000");
                    __builder3.AddComponentParameter(202, "Size", "80");
                    // overlaybg, from the style block, gives a translucent grey backdrop with
                    // fixed position and 110% height. The overlay therefore covers the whole
                    // viewport, not only the dialog.
                    __builder3.AddComponentParameter(203, "CssClass", "e-spin-overlay overlaybg");
                    __builder3.AddAttribute(204, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.OpenComponent<Syncfusion.Blazor.Spinner.SpinnerTemplates>(205);
                        __builder4.AddAttribute(206, "Template", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            // CubeLoader replaces the spinner's default graphic through the
                            // template. Both spinners use it, so they look the same apart from the
                            // label.
                            __builder5.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.CubeLoader>(207);
                            __builder5.CloseComponent();
                        }
                        ));
                        __builder4.CloseComponent();
                    }
                    ));
                    // SpinnerObj22 exists only in the loaded branch, so showing it while notloaded
                    // is true finds null.
                    __builder3.AddComponentReferenceCapture(208, (__value) => {
                        SpinnerObj22 = (Syncfusion.Blazor.Spinner.SfSpinner)__value;
                    }
                    );
                    __builder3.CloseComponent();
                    // Second spinner, labelled for compiling estimate documents and captured as
                    // SpinnerObj. It is kept apart from SpinnerObj22 so that long document work
                    // shows its own label.
                    __builder3.OpenComponent<Syncfusion.Blazor.Spinner.SfSpinner>(209);
                    __builder3.AddComponentParameter(210, "Size", "80");
                    __builder3.AddComponentParameter(211, "ZIndex", "10000");
                    // The label is fixed text, so this spinner always reads Compiling estimate
                    // documents, whatever task it covers.
                    __builder3.AddComponentParameter(212, "Label", "Compiling estimate documents");
                    // e-customClass takes the place of e-spin-overlay here. overlaybg still
                    // supplies the fixed full-screen backdrop.
                    __builder3.AddComponentParameter(213, "CssClass", "e-customClass overlaybg");
                    __builder3.AddAttribute(214, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.OpenComponent<Syncfusion.Blazor.Spinner.SpinnerTemplates>(215);
                        __builder4.AddAttribute(216, "Template", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.CubeLoader>(217);
                            __builder5.CloseComponent();
                        }
                        ));
                        __builder4.CloseComponent();
                    }
                    ));
                    __builder3.AddComponentReferenceCapture(218, (__value) => {
                        SpinnerObj = (Syncfusion.Blazor.Spinner.SfSpinner)__value;
                    }
                    );
                    __builder3.CloseComponent();
                    // Each GuideNotificationLogQR is one step of an in-page guide. Steps are
                    // numbered by the "id" string from "1" to "13", and each points at an element
                    // through a CSS id selector in targetID. If a target element is renamed, its
                    // guide must change with it, or the popup has nothing to anchor to.
                    __builder3.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.GuideNotificationLogQR>(219);
                    // Every guide calls scrollOpen when it opens, presumably to scroll its target
                    // into view. All thirteen share this one handler, which gets a string
                    // argument.
                    __builder3.AddComponentParameter(220, "guideOpened", new System.Action<string>(scrollOpen));
                    // targetID is a CSS selector with a leading #. The element it names carries
                    // the plain id, here quotert without the #.
                    __builder3.AddComponentParameter(221, "targetID", "#quotert");
                    __builder3.AddComponentParameter(222, "position", Syncfusion.Blazor.Popups.Position.BottomCenter);
                    // The id is passed as a string. Steps 2 to 13 sit inside tabs or branches and
                    // exist only once their tab has loaded, so step 1 is the only guide present
                    // right after loading.
                    __builder3.AddComponentParameter(223, "id", "1");
                    // zind is a string built from zindex + 1. With zindex at 1000 it is "1001",
                    // one above the dialog, while both spinners at 10000 still sit above dialog
                    // and guides.
                    __builder3.AddComponentParameter(224, "zind", (zindex + 1).ToString());
                    __builder3.AddAttribute(225, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        // Step 1 anchors to an empty div. It marks a position at the top of the
                        // form and holds no content.
                        __builder4.AddMarkupContent(226, "<div id=\"quotert\"></div>");
                    }
                    ));
                    __builder3.AddComponentReferenceCapture(227, (__value) => {
                        guideNot1 = (mibetix.UIComponents.Components.GenericControls.TextBox.GuideNotificationLogQR)__value;
                    }
                    );
                    __builder3.CloseComponent();
                    // The form's model is PageData. Replacing PageData with a new instance makes
                    // EditForm build a new EditContext on the next render, which drops any
                    // validation messages already shown.
                    __builder3.OpenComponent<Microsoft.AspNetCore.Components.Forms.EditForm>(228);
                    __builder3.AddComponentParameter(229, "Model", PageData);
                    // HandleValidSubmit runs only when FluentValidator finds no errors. The Send
                    // Request button is the only submit button, so this is reached only from the
                    // Send tab.
                    __builder3.AddComponentParameter(230, "OnValidSubmit", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Forms.EditContext>(this, new System.Action(HandleValidSubmit)));
                    // HandleInValidSubmit runs instead of HandleValidSubmit whenever the validator
                    // reports an error, including errors for fields on tabs the user never opened.
                    __builder3.AddComponentParameter(231, "OnInvalidSubmit", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Forms.EditContext>(this, new System.Action(HandleInValidSubmit)));
                    // The context parameter isn't referenced in this fragment. EditForm cascades
                    // its EditContext to the fields below regardless.
                    __builder3.AddAttribute(232, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment<Microsoft.AspNetCore.Components.Forms.EditContext>)((context) => (__builder4) => {
                        // FluentValidator takes no parameters here. It looks up the validator for
                        // PageData's type on its own.
                        __builder4.OpenComponent<Microsoft.AspNetCore.Components.Forms.FluentValidator>(233);
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(234, "\n\n\n\n            \n\n                \n          ");
                        // The tab strip, the validator and the summary are the only children of
                        // the form. All four tabs therefore share one EditContext and one submit.
                        __builder4.OpenComponent<Syncfusion.Blazor.Navigations.SfTab>(235);
                        // Tabs load on demand: a tab's content is not rendered until that tab is
                        // first selected. References captured inside a tab, such as
                        // scopeofworkInfo, invitiationMessage, EstPartsListbox and guideNot2 to
                        // guideNot13, stay null until the user has opened that tab.
                        __builder4.AddComponentParameter(236, "LoadOn", Syncfusion.Blazor.Navigations.ContentLoad.Demand);
                        // Scrollable overflow lets the four headers scroll sideways instead of
                        // wrapping when the 450px dialog is too narrow for them.
                        __builder4.AddComponentParameter(237, "OverflowMode", Syncfusion.Blazor.Navigations.OverflowMode.Scrollable);
                        __builder4.AddAttribute(238, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.OpenComponent<Syncfusion.Blazor.Navigations.TabAnimationSettings>(239);
                            __builder5.AddAttribute(240, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                __builder6.OpenComponent<Syncfusion.Blazor.Navigations.TabAnimationPrevious>(241);
                                // Both tab animations are switched off, so moving to another tab
                                // is immediate.
                                __builder6.AddComponentParameter(242, "Effect", Syncfusion.Blazor.AnimationEffect.None);
                                __builder6.CloseComponent();
                                __builder6.AddMarkupContent(243, "\n                    ");
                                __builder6.OpenComponent<Syncfusion.Blazor.Navigations.TabAnimationNext>(244);
                                __builder6.AddComponentParameter(245, "Effect", Syncfusion.Blazor.AnimationEffect.None);
                                __builder6.CloseComponent();
                            }
                            ));
                            __builder5.CloseComponent();
                            __builder5.AddMarkupContent(246, "\n               ");
                            // TabEvents has no handlers set, so no tab event is handled on this
                            // page.
                            __builder5.OpenComponent<Syncfusion.Blazor.Navigations.TabEvents>(247);
                            __builder5.CloseComponent();
                            __builder5.AddMarkupContent(248, "\n                ");
                            // The order of the TabItem children fixes the tab indexes: Scope 0,
                            // Items 1, Invitation 2, Send 3. Code that selects tabs by index
                            // through QRtab depends on this order, so inserting a tab shifts every
                            // later index.
                            __builder5.OpenComponent<Syncfusion.Blazor.Navigations.TabItems>(249);
                            __builder5.AddAttribute(250, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                __builder6.OpenComponent<Syncfusion.Blazor.Navigations.TabItem>(251);
                                __builder6.AddAttribute(252, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder7) => {
                                    __builder7.OpenComponent<Syncfusion.Blazor.Navigations.TabHeader>(253);
                                    __builder7.AddComponentParameter(254, "Text", "Scope");
                                    __builder7.CloseComponent();
                                }
                                ));
                                // With demand loading, this template is first built when the Scope
                                // tab is opened. After that it re-renders with the page like any
                                // other fragment.
                                __builder6.AddAttribute(255, "ContentTemplate", (Microsoft.AspNetCore.Components.RenderFragment)((__builder7) => {
                                    // Guide 2 wraps the subject field, so its popup anchors to the
                                    // subqr div around the field rather than to the input itself.
                                    __builder7.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.GuideNotificationLogQR>(256);
                                    __builder7.AddComponentParameter(257, "guideOpened", new System.Action<string>(scrollOpen));
                                    __builder7.AddComponentParameter(258, "targetID", "#subqr");
                                    __builder7.AddComponentParameter(259, "position", Syncfusion.Blazor.Popups.Position.BottomCenter);
                                    __builder7.AddComponentParameter(260, "id", "2");
                                    __builder7.AddComponentParameter(261, "zind", (zindex + 1).ToString());
                                    __builder7.AddAttribute(262, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder8) => {
                                        __builder8.OpenElement(263, "div");
                                        __builder8.AddAttribute(264, "id", "subqr");
                                        __builder8.AddAttribute(265, "class", "mt-2");
                                        // TextboxField gets PageData's values only through these
                                        // parameters and doesn't receive PageData itself, unlike
                                        // the dropdown fields on the Send tab, which are given
                                        // pageData.
                                        __builder8.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.TextboxField>(266);
                                        // The field type is passed as PageData's runtime type.
                                        // TextboxField needs this together with nameOfString to
                                        // find the property and its display name.
                                        __builder8.AddComponentParameter(267, "entityType", PageData.GetType());
                                        __builder8.AddComponentParameter(268, "regionalVocab", regionalVocab);
                                        // UserRefChanged is called on every change of the subject
                                        // text, alongside the two-way binding to PageData.Details.
                                        __builder8.AddComponentParameter(269, "CValueChanged", new System.Action<string>(UserRefChanged));
                                        __builder8.AddComponentParameter(270, "renameFields", renameFields);
                                        // nameOfString must equal a property name on PageData
                                        // ("Details"). defaultNameOfString gives the label used
                                        // when renameFields holds no entry for it.
                                        __builder8.AddComponentParameter(271, "nameOfString", "Details".ToString());
                                        __builder8.AddComponentParameter(272, "defaultNameOfString", "Subject");
                                        // setMessageStore is passed to fields so they can push
                                        // their validation messages into the form on blur. The
                                        // same handler serves every field on the page.
                                        __builder8.AddComponentParameter(273, "blurredPassMS", new System.Action<Microsoft.AspNetCore.Components.Forms.EditContext, string>(setMessageStore));
                                        // PageData is read here and in every other binding without
                                        // a null check, so it must be set before notloaded turns
                                        // false. Only the Send tab's invitee block checks it for
                                        // null.
                                        __builder8.AddComponentParameter(274, "CustomTextValue", PageData.Details);
                                        // The setter lambda reads PageData when it runs, so if
                                        // PageData has been replaced, typing writes into the new
                                        // object. Typing "Roof repair" leaves PageData.Details
                                        // equal to "Roof repair".
                                        __builder8.AddComponentParameter(275, "CustomTextValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.EventCallback.Factory.CreateInferred<string>(this, __value => PageData.Details = __value, PageData.Details)));
                                        __builder8.CloseComponent();
                                        __builder8.CloseElement();
                                    }
                                    ));
                                    __builder7.AddComponentReferenceCapture(276, (__value) => {
                                        guideNot2 = (mibetix.UIComponents.Components.GenericControls.TextBox.GuideNotificationLogQR)__value;
                                    }
                                    );
                                    __builder7.CloseComponent();
                                    __builder7.AddMarkupContent(277, "\n\n\n               \n              \n                        \n\n\n                                       ");
                                    // Guide 3 sits between the subject and the scope editor and
                                    // anchors to the row holding the Generate Scope button.
                                    __builder7.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.GuideNotificationLogQR>(278);
                                    __builder7.AddComponentParameter(279, "guideOpened", new System.Action<string>(scrollOpen));
                                    __builder7.AddComponentParameter(280, "targetID", "#genscope");
                                    __builder7.AddComponentParameter(281, "position", Syncfusion.Blazor.Popups.Position.BottomCenter);
                                    __builder7.AddComponentParameter(282, "id", "3");
                                    __builder7.AddComponentParameter(283, "zind", (zindex + 1).ToString());
                                    __builder7.AddAttribute(284, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder8) => {
                                        __builder8.OpenElement(285, "div");
                                        __builder8.AddAttribute(286, "class", "row ml-1 mb-2");
                                        __builder8.AddAttribute(287, "id", "genscope");
                                        __builder8.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(288);
                                        // Generate Scope is a button type "button", so clicking it
                                        // never submits the form. It only calls getAIScope.
                                        __builder8.AddComponentParameter(289, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => getAIScope()));
                                        // Keypress default handling is suppressed, so pressing
                                        // Enter on the focused button doesn't submit the enclosing
                                        // form. Every button on the page does the same.
                                        Microsoft.AspNetCore.Components.Web.WebRenderTreeBuilderExtensions.AddEventPreventDefaultAttribute(__builder8, 290, "onkeypress", true);
                                        __builder8.AddComponentParameter(291, "type", "button");
                                        __builder8.AddComponentParameter(292, "CssClass", "e-success e-outline mt-3");
                                        __builder8.AddAttribute(293, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder9) => {
                                            __builder9.AddContent(294, "Generate Scope");
                                        }
                                        ));
                                        __builder8.CloseComponent();
                                        __builder8.CloseElement();
                                    }
                                    ));
                                    __builder7.AddComponentReferenceCapture(295, (__value) => {
                                        guideNot3 = (mibetix.UIComponents.Components.GenericControls.TextBox.GuideNotificationLogQR)__value;
                                    }
                                    );
                                    __builder7.CloseComponent();
                                    // Scope editor, mobile branch. On Android and iOS it renders
                                    // 334px wide instead of 370px. The check is on the operating
                                    // system the code is running on, and the two branches are the
                                    // same apart from width and sequence numbers.
                                    if (System.OperatingSystem.IsAndroid() || System.OperatingSystem.IsIOS())
                                    {
                                        // In a browser-hosted WebAssembly app both OperatingSystem
                                        // checks report false. This 334px branch is therefore
                                        // taken only where the code itself runs on Android or iOS.
                                        __builder7.OpenComponent<Syncfusion.Blazor.RichTextEditor.SfRichTextEditor>(296);
                                        // EditorMode.HTML means PageData.ScopeOfWorks holds HTML
                                        // markup, not plain text, so anything that reads the field
                                        // gets tags along with the words.
                                        __builder7.AddComponentParameter(297, "EditorMode", Syncfusion.Blazor.RichTextEditor.EditorMode.HTML);
                                        __builder7.AddComponentParameter(298, "Width", "334px");
                                        // The style block also fixes the editor's content area at
                                        // 250px, so the writing area keeps that height whatever
                                        // the toolbar takes.
                                        __builder7.AddComponentParameter(299, "Height", "250px");
                                        __builder7.AddComponentParameter(300, "Placeholder", "Enter a description for your request");
                                        __builder7.AddComponentParameter(301, "Value", PageData.ScopeOfWorks);
                                        // Two-way binding to PageData.ScopeOfWorks.
                                        // ValueExpression is what allows validation messages to be
                                        // tied to this property.
                                        __builder7.AddComponentParameter(302, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.EventCallback.Factory.CreateInferred<string>(this, __value => PageData.ScopeOfWorks = __value, PageData.ScopeOfWorks)));
                                        __builder7.AddComponentParameter(303, "ValueExpression", (System.Linq.Expressions.Expression<System.Func<string>>)(() => PageData.ScopeOfWorks));
                                        __builder7.AddAttribute(304, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder8) => {
                                            __builder8.OpenComponent<Syncfusion.Blazor.RichTextEditor.RichTextEditorToolbarSettings>(305);
                                            // Toolsb is shared by all four editor instances (two
                                            // branches in each of two tabs), so changing it
                                            // changes every toolbar on the page.
                                            __builder8.AddComponentParameter(306, "Items", Toolsb);
                                            __builder8.CloseComponent();
                                            __builder8.AddMarkupContent(307, "\n                                     ");
                                            __builder8.OpenComponent<Syncfusion.Blazor.RichTextEditor.RichTextEditorImageSettings>(308);
                                            __builder8.AddComponentParameter(309, "Display", Syncfusion.Blazor.RichTextEditor.ImageDisplay.Inline);
                                            // Images pasted into the editor are kept as blobs and
                                            // shown inline. The saved HTML therefore holds blob
                                            // references, not uploaded file links.
                                            __builder8.AddComponentParameter(310, "SaveFormat", Syncfusion.Blazor.RichTextEditor.SaveFormat.Blob);
                                            __builder8.CloseComponent();
                                        }
                                        ));
                                        // scopeofworkInfo is assigned from whichever branch
                                        // rendered. Only one editor exists at a time, so the field
                                        // always points at the visible editor.
                                        __builder7.AddComponentReferenceCapture(311, (__value) => {
                                            scopeofworkInfo = (Syncfusion.Blazor.RichTextEditor.SfRichTextEditor)__value;
                                        }
                                        );
                                        __builder7.CloseComponent();
                                    }
                                    else
                                    {
                                        __builder7.OpenComponent<Syncfusion.Blazor.RichTextEditor.SfRichTextEditor>(312);
                                        __builder7.AddComponentParameter(313, "EditorMode", Syncfusion.Blazor.RichTextEditor.EditorMode.HTML);
                                        __builder7.AddComponentParameter(314, "Width", "370px");
                                        __builder7.AddComponentParameter(315, "Height", "250px");
                                        __builder7.AddComponentParameter(316, "Placeholder", "Enter a description for your request");
                                        // Both branches bind the same PageData.ScopeOfWorks, so
                                        // the scope text is kept whichever editor rendered.
                                        __builder7.AddComponentParameter(317, "Value", PageData.ScopeOfWorks);
                                        __builder7.AddComponentParameter(318, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.EventCallback.Factory.CreateInferred<string>(this, __value => PageData.ScopeOfWorks = __value, PageData.ScopeOfWorks)));
                                        __builder7.AddComponentParameter(319, "ValueExpression", (System.Linq.Expressions.Expression<System.Func<string>>)(() => PageData.ScopeOfWorks));
                                        __builder7.AddAttribute(320, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder8) => {
                                            __builder8.OpenComponent<Syncfusion.Blazor.RichTextEditor.RichTextEditorToolbarSettings>(321);
                                            __builder8.AddComponentParameter(322, "Items", Toolsb);
                                            __builder8.CloseComponent();
                                            __builder8.AddMarkupContent(323, "\n                                            ");
                                            __builder8.OpenComponent<Syncfusion.Blazor.RichTextEditor.RichTextEditorImageSettings>(324);
                                            __builder8.AddComponentParameter(325, "Display", Syncfusion.Blazor.RichTextEditor.ImageDisplay.Inline);
                                            __builder8.AddComponentParameter(326, "SaveFormat", Syncfusion.Blazor.RichTextEditor.SaveFormat.Blob);
                                            __builder8.CloseComponent();
                                        }
                                        ));
                                        __builder7.AddComponentReferenceCapture(327, (__value) => {
                                            scopeofworkInfo = (Syncfusion.Blazor.RichTextEditor.SfRichTextEditor)__value;
                                        }
                                        );
                                        __builder7.CloseComponent();
                                    }
                                    // Guide 4 wraps the file input row and anchors through the
                                    // infqr div.
                                    __builder7.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.GuideNotificationLogQR>(328);
                                    __builder7.AddComponentParameter(329, "guideOpened", new System.Action<string>(scrollOpen));
                                    __builder7.AddComponentParameter(330, "targetID", "#infqr");
                                    __builder7.AddComponentParameter(331, "position", Syncfusion.Blazor.Popups.Position.BottomCenter);
                                    __builder7.AddComponentParameter(332, "id", "4");
                                    __builder7.AddComponentParameter(333, "zind", (zindex + 1).ToString());
                                    __builder7.AddAttribute(334, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder8) => {
                                        __builder8.OpenElement(335, "div");
                                        __builder8.AddAttribute(336, "class", "row ml-1 mt-2 mb-2");
                                        __builder8.AddAttribute(337, "id", "infqr");
                                        // The file input accepts several files at once.
                                        // SingleUpload receives all of them in one change event.
                                        __builder8.OpenComponent<Microsoft.AspNetCore.Components.Forms.InputFile>(338);
                                        // InputFile passes parameters it doesn't declare, such as
                                        // class and multiple, through to the underlying input
                                        // element as HTML attributes.
                                        __builder8.AddComponentParameter(339, "class", "input-group-text");
                                        // InputFileChangeEventArgs carries only the files from
                                        // that one selection. Files chosen in an earlier selection
                                        // are not included.
                                        __builder8.AddComponentParameter(340, "OnChange", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Forms.InputFileChangeEventArgs>(this, SingleUpload));
                                        __builder8.AddComponentParameter(341, "multiple", true);
                                        // The key is inputFileId. Changing inputFileId makes
                                        // Blazor throw away the old InputFile and build a new one,
                                        // which clears the browser's chosen files; keeping the
                                        // same key would leave the old selection in place.
                                        __builder8.SetKey(inputFileId);
                                        // inpFile is captured again whenever a new key builds a
                                        // fresh InputFile, so it always refers to the input
                                        // currently on screen.
                                        __builder8.AddComponentReferenceCapture(342, (__value) => {
                                            inpFile = (Microsoft.AspNetCore.Components.Forms.InputFile)__value;
                                        }
                                        );
                                        __builder8.CloseComponent();
                                        __builder8.CloseElement();
                                    }
                                    ));
                                    __builder7.AddComponentReferenceCapture(343, (__value) => {
                                        guideNot4 = (mibetix.UIComponents.Components.GenericControls.TextBox.GuideNotificationLogQR)__value;
                                    }
                                    );
                                    __builder7.CloseComponent();
                                    // The Add button appears only once files are chosen.
                                    // loadedFiles can be null as well as empty, and both hide it.
                                    if (loadedFiles != null && loadedFiles.Count > 0)
                                    {
                                        // The Add button calls UploadFile. It appears only after
                                        // the picked files have been put into loadedFiles and the
                                        // page has rendered again.
                                        __builder7.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(344);
                                        __builder7.AddComponentParameter(345, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, UploadFile));
                                        Microsoft.AspNetCore.Components.Web.WebRenderTreeBuilderExtensions.AddEventPreventDefaultAttribute(__builder7, 346, "onkeypress", true);
                                        __builder7.AddComponentParameter(347, "type", "button");
                                        __builder7.AddComponentParameter(348, "CssClass", "e-success");
                                        __builder7.AddAttribute(349, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder8) => {
                                            __builder8.AddContent(350, "Add");
                                        }
                                        ));
                                        __builder7.CloseComponent();
                                    }
                                    // Attached files appear from selectedFiletoUpload, not from
                                    // loadedFiles. Files picked but not yet added with Add don't
                                    // show in this list.
                                    __builder7.OpenComponent<Syncfusion.Blazor.Lists.SfListView<Microsoft.AspNetCore.Components.Forms.IBrowserFile>>(351);
                                    // DataSource is selectedFiletoUpload, a collection of
                                    // IBrowserFile. Each row shows the file's Name.
                                    __builder7.AddComponentParameter(352, "DataSource", selectedFiletoUpload);
                                    __builder7.AddComponentParameter(353, "CssClass", "mt-3");
                                    __builder7.AddAttribute(354, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder8) => {
                                        // ListViewEvents is empty, so no list view event runs page
                                        // code; removing a file goes only through the delete icon.
                                        __builder8.OpenComponent<Syncfusion.Blazor.Lists.ListViewEvents<Microsoft.AspNetCore.Components.Forms.IBrowserFile>>(355);
                                        __builder8.CloseComponent();
                                        __builder8.AddMarkupContent(356, "\n                                    ");
                                        __builder8.OpenComponent<Syncfusion.Blazor.Lists.ListViewFieldSettings<Microsoft.AspNetCore.Components.Forms.IBrowserFile>>(357);
                                        __builder8.AddComponentParameter(358, "Text", "Name");
                                        // The list view needs a unique Id field, and LastModified
                                        // is used for it. Two files with the same LastModified
                                        // value would share an id.
                                        __builder8.AddComponentParameter(359, "Id", "LastModified");
                                        __builder8.CloseComponent();
                                        __builder8.AddMarkupContent(360, "\n                                    ");
                                        __builder8.OpenComponent<Syncfusion.Blazor.Lists.ListViewTemplates<Microsoft.AspNetCore.Components.Forms.IBrowserFile>>(361);
                                        __builder8.AddAttribute(362, "Template", (Microsoft.AspNetCore.Components.RenderFragment<Microsoft.AspNetCore.Components.Forms.IBrowserFile>)((TemplateC2) => (__builder9) => {
                                            Microsoft.AspNetCore.Components.Forms.IBrowserFile item = TemplateC2;
                                            __builder9.OpenElement(363, "div");
                                            __builder9.AddAttribute(364, "class", "text-content");
                                            // Only the file name is shown; size and content type
                                            // are not displayed.
                                            __builder9.AddContent(365, item.Name);
                                            __builder9.AddMarkupContent(366, "\n                                                    ");
                                            __builder9.OpenElement(367, "span");
                                            __builder9.AddAttribute(368, "class", "delete-icon");
                                            // The delete icon calls Remove with the item from its
                                            // own row. The lambda captures a per-row local, so
                                            // each icon removes its own file.
                                            __builder9.AddAttribute(369, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => Remove(item)));
                                            __builder9.CloseElement();
                                            __builder9.CloseElement();
                                        }
                                        ));
                                        __builder8.CloseComponent();
                                    }
                                    ));
                                    __builder7.AddComponentReferenceCapture(370, (__value) => {
                                        DocsListBoxObj = (Syncfusion.Blazor.Lists.SfListView<Microsoft.AspNetCore.Components.Forms.IBrowserFile>)__value;
                                    }
                                    );
                                    // DocsListBoxObj is captured whenever the Scope tab has
                                    // loaded, even when the list is empty, because the list view
                                    // itself isn't conditional.
                                    __builder7.CloseComponent();
                                    // Attaching plans is offered only for a new request. When
                                    // updating, the button and the attached-plans count are not
                                    // rendered.
                                    if (!isUpdate)
                                    {
                                        // The plans row has two columns: the Attach Plans button
                                        // in a col-sm-4, and the count beside it.
                                        __builder7.OpenElement(371, "div");
                                        __builder7.AddAttribute(372, "class", "row");
                                        __builder7.OpenElement(373, "div");
                                        __builder7.AddAttribute(374, "class", "col-sm-4");
                                        __builder7.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.GuideNotificationLogQR>(375);
                                        __builder7.AddComponentParameter(376, "guideOpened", new System.Action<string>(scrollOpen));
                                        __builder7.AddComponentParameter(377, "targetID", "#attplans");
                                        __builder7.AddComponentParameter(378, "position", Syncfusion.Blazor.Popups.Position.BottomCenter);
                                        __builder7.AddComponentParameter(379, "id", "5");
                                        __builder7.AddComponentParameter(380, "zind", (zindex + 1).ToString());
                                        __builder7.AddAttribute(381, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder8) => {
                                            __builder8.OpenElement(382, "div");
                                            __builder8.AddAttribute(383, "id", "attplans");
                                            __builder8.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(384);
                                            __builder8.AddComponentParameter(385, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, AttachTakeOffs));
                                            Microsoft.AspNetCore.Components.Web.WebRenderTreeBuilderExtensions.AddEventPreventDefaultAttribute(__builder8, 386, "onkeypress", true);
                                            __builder8.AddComponentParameter(387, "type", "button");
                                            __builder8.AddComponentParameter(388, "CssClass", "e-success mt-1");
                                            __builder8.AddAttribute(389, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder9) => {
                                                __builder9.AddContent(390, "Attach Plans");
                                            }
                                            ));
                                            __builder8.CloseComponent();
                                            __builder8.CloseElement();
                                        }
                                        ));
                                        __builder7.AddComponentReferenceCapture(391, (__value) => {
                                            guideNot5 = (mibetix.UIComponents.Components.GenericControls.TextBox.GuideNotificationLogQR)__value;
                                        }
                                        );
                                        __builder7.CloseComponent();
                                        __builder7.CloseElement();
                                        __builder7.AddMarkupContent(392, "\n                                        ");
                                        __builder7.OpenElement(393, "div");
                                        __builder7.AddAttribute(394, "class", "ml-1 mt-2");
                                        // Shows how many plan pages are selected, for example "3
                                        // plans attached". selectedPlans must not be null when a
                                        // new request renders.
                                        __builder7.AddContent(395, selectedPlans.Count.ToString());
                                        __builder7.AddContent(396, " plans attached");
                                        __builder7.CloseElement();
                                        __builder7.CloseElement();
                                    }
                                    // Guide 6 is outside the isUpdate check, so it and the Next
                                    // button render for both new requests and updates.
                                    __builder7.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.GuideNotificationLogQR>(397);
                                    __builder7.AddComponentParameter(398, "guideOpened", new System.Action<string>(scrollOpen));
                                    __builder7.AddComponentParameter(399, "targetID", "#nbuts");
                                    __builder7.AddComponentParameter(400, "position", Syncfusion.Blazor.Popups.Position.BottomCenter);
                                    __builder7.AddComponentParameter(401, "id", "6");
                                    __builder7.AddComponentParameter(402, "zind", (zindex + 1).ToString());
                                    __builder7.AddAttribute(403, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder8) => {
                                        __builder8.OpenElement(404, "div");
                                        __builder8.AddAttribute(405, "id", "nbuts");
                                        __builder8.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(406);
                                        // next1 moves on from the Scope tab. It is a button type
                                        // "button" and doesn't validate through the form.
                                        __builder8.AddComponentParameter(407, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, next1));
                                        Microsoft.AspNetCore.Components.Web.WebRenderTreeBuilderExtensions.AddEventPreventDefaultAttribute(__builder8, 408, "onkeypress", true);
                                        __builder8.AddComponentParameter(409, "type", "button");
                                        __builder8.AddComponentParameter(410, "CssClass", "e-info mt-3");
                                        __builder8.AddAttribute(411, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder9) => {
                                            __builder9.AddContent(412, "Next");
                                        }
                                        ));
                                        __builder8.CloseComponent();
                                        __builder8.CloseElement();
                                    }
                                    ));
                                    __builder7.AddComponentReferenceCapture(413, (__value) => {
                                        guideNot6 = (mibetix.UIComponents.Components.GenericControls.TextBox.GuideNotificationLogQR)__value;
                                    }
                                    );
                                    __builder7.CloseComponent();
                                }
                                ));
                                __builder6.CloseComponent();
                                __builder6.AddMarkupContent(414, "\n\n\n                                    \n\n                   ");
                                __builder6.OpenComponent<Syncfusion.Blazor.Navigations.TabItem>(415);
                                __builder6.AddAttribute(416, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder7) => {
                                    __builder7.OpenComponent<Syncfusion.Blazor.Navigations.TabHeader>(417);
                                    __builder7.AddComponentParameter(418, "Text", "Items");
                                    __builder7.CloseComponent();
                                }
                                ));
                                __builder6.AddAttribute(419, "ContentTemplate", (Microsoft.AspNetCore.Components.RenderFragment)((__builder7) => {
                                    // Item selection is only for a new request. When updating, the
                                    // Items tab shows nothing but its Next button, so items can't
                                    // be changed after the request exists.
                                    if (!isUpdate)
                                    {
                                        // Select All and Deselect All call sellectAll and
                                        // desellectAll with no arguments, so whatever they change
                                        // must be page state read on the next render.
                                        __builder7.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(420);
                                        __builder7.AddComponentParameter(421, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => sellectAll()));
                                        __builder7.AddComponentParameter(422, "Content", "Select All");
                                        Microsoft.AspNetCore.Components.Web.WebRenderTreeBuilderExtensions.AddEventPreventDefaultAttribute(__builder7, 423, "onkeypress", true);
                                        __builder7.AddComponentParameter(424, "type", "button");
                                        __builder7.AddComponentParameter(425, "CssClass", "e-success  e-outline mr-2 mb-2 mt-2");
                                        __builder7.CloseComponent();
                                        __builder7.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(426);
                                        __builder7.AddComponentParameter(427, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => desellectAll()));
                                        __builder7.AddComponentParameter(428, "Content", "Deselect All");
                                        Microsoft.AspNetCore.Components.Web.WebRenderTreeBuilderExtensions.AddEventPreventDefaultAttribute(__builder7, 429, "onkeypress", true);
                                        __builder7.AddComponentParameter(430, "type", "button");
                                        __builder7.AddComponentParameter(431, "CssClass", "e-success  e-outline mb-2 mt-2");
                                        __builder7.CloseComponent();
                                        // Guide 7 uses TopLeft, unlike most guides, and anchors to
                                        // an empty marker div placed just before the list box.
                                        __builder7.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.GuideNotificationLogQR>(432);
                                        __builder7.AddComponentParameter(433, "guideOpened", new System.Action<string>(scrollOpen));
                                        __builder7.AddComponentParameter(434, "targetID", "#itemssel");
                                        __builder7.AddComponentParameter(435, "position", Syncfusion.Blazor.Popups.Position.TopLeft);
                                        __builder7.AddComponentParameter(436, "id", "7");
                                        __builder7.AddComponentParameter(437, "zind", (zindex + 1).ToString());
                                        __builder7.AddAttribute(438, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder8) => {
                                            __builder8.AddMarkupContent(439, "<div id=\"itemssel\"></div>");
                                        }
                                        ));
                                        __builder7.AddComponentReferenceCapture(440, (__value) => {
                                            guideNot7 = (mibetix.UIComponents.Components.GenericControls.TextBox.GuideNotificationLogQR)__value;
                                        }
                                        );
                                        __builder7.CloseComponent();
                                        // The list box is bound to QuoteItemsGridData. Its Value
                                        // type string[] is unused here, since selection is taken
                                        // from each item's includeTO and not from list box
                                        // selection.
                                        __builder7.OpenComponent<Syncfusion.Blazor.DropDowns.SfListBox<string[], mibetix.shared.ModelsCore.QuickEstimateItemSelection>>(441);
                                        // Drag and drop is off, so the order of QuoteItemsGridData
                                        // is also the order shown.
                                        __builder7.AddComponentParameter(442, "AllowDragAndDrop", false);
                                        // The list box reads QuoteItemsGridData directly.
                                        // Replacing the list object rebinds the list box on the
                                        // next render.
                                        __builder7.AddComponentParameter(443, "DataSource", QuoteItemsGridData);
                                        __builder7.AddComponentParameter(444, "CssClass", "e-list-template");
                                        // The list is fixed at 400px tall and scrolls within that
                                        // height, so the Next button below stays in place however
                                        // many items there are.
                                        __builder7.AddComponentParameter(445, "Height", "400px");
                                        __builder7.AddAttribute(446, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder8) => {
                                            // ListBoxEvents is empty, so list box selection
                                            // changes run no page code.
                                            __builder8.OpenComponent<Syncfusion.Blazor.DropDowns.ListBoxEvents<string[], mibetix.shared.ModelsCore.QuickEstimateItemSelection>>(447);
                                            __builder8.CloseComponent();
                                            __builder8.AddMarkupContent(448, "\n                                        ");
                                            __builder8.OpenComponent<Syncfusion.Blazor.DropDowns.ListBoxFieldSettings>(449);
                                            // The list box needs a text field, and
                                            // TQuoteItemsEditId is used for it. The item template
                                            // below replaces what is shown.
                                            __builder8.AddComponentParameter(450, "Text", "TQuoteItemsEditId");
                                            __builder8.CloseComponent();
                                            __builder8.AddMarkupContent(451, "\n                                        ");
                                            __builder8.OpenComponent<Syncfusion.Blazor.DropDowns.ListBoxTemplates<mibetix.shared.ModelsCore.QuickEstimateItemSelection>>(452);
                                            __builder8.AddAttribute(453, "ItemTemplate", (Microsoft.AspNetCore.Components.RenderFragment<mibetix.shared.ModelsCore.QuickEstimateItemSelection>)((quoteitemdata) => (__builder9) => {
                                                // currentData is captured per row, so the delete
                                                // button and the checkbox in each row act on that
                                                // row's item.
                                                mibetix.shared.ModelsCore.QuickEstimateItemSelection currentData = quoteitemdata;
                                                __builder9.OpenElement(454, "div");
                                                __builder9.AddAttribute(455, "class", "e-list-wrapper e-list-multi-line");
                                                // The header shows StockName only when Description
                                                // is null. An empty Description, as opposed to null,
                                                // still wins and shows a blank header.
                                                if (currentData.Description == null)
                                                {
                                                    __builder9.OpenElement(456, "span");
                                                    __builder9.AddAttribute(457, "class", "e-list-item-header");
                                                    // StockName is shown as given; if it is also null,
                                                    // the header span renders empty.
                                                    __builder9.AddContent(458, currentData.StockName);
                                                    __builder9.CloseElement();
                                                }
                                                else
                                                {
                                                    __builder9.OpenElement(459, "span");
                                                    __builder9.AddAttribute(460, "class", "e-list-item-header");
                                                    __builder9.AddContent(461, currentData.Description);
                                                    __builder9.CloseElement();
                                                }
                                                // The content line shows only the quantity: a
                                                // Quantity of 12.4 reads "Quantity : 12".
                                                __builder9.OpenElement(462, "span");
                                                __builder9.AddAttribute(463, "class", "e-list-content");
                                                __builder9.AddContent(464, "Quantity : ");
                                                // Quantity is rounded for display only, by
                                                // Math.Round's default banker's rounding: 2.5 shows
                                                // as 2 and 3.5 as 4. The stored value is unchanged.
                                                __builder9.AddContent(465, Math.Round(currentData.Quantity));
                                                __builder9.CloseElement();
                                                __builder9.AddMarkupContent(466, "\n\n\n\n                                                        ");
                                                __builder9.OpenElement(467, "div");
                                                __builder9.AddAttribute(468, "class", "ml-2 mt-3 row");
                                                __builder9.OpenElement(469, "div");
                                                __builder9.AddAttribute(470, "class", "ml-2");
                                                // The delete button has an icon and no text;
                                                // e-danger marks it red.
                                                __builder9.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(471);
                                                // The trash button passes both the item and
                                                // QuoteItemsGridData, so deleteItem removes the
                                                // entry from the same collection the list box
                                                // displays.
                                                __builder9.AddComponentParameter(472, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => deleteItem(currentData, QuoteItemsGridData)));
                                                Microsoft.AspNetCore.Components.Web.WebRenderTreeBuilderExtensions.AddEventPreventDefaultAttribute(__builder9, 473, "onkeypress", true);
                                                __builder9.AddComponentParameter(474, "type", "button");
                                                __builder9.AddComponentParameter(475, "IconCss", "fas fa-trash");
                                                __builder9.AddComponentParameter(476, "CssClass", "e-danger");
                                                __builder9.CloseComponent();
                                                __builder9.CloseElement();
                                                __builder9.AddMarkupContent(477, "\n                                                     \n\n                                                          ");
                                                __builder9.OpenElement(478, "div");
                                                __builder9.AddAttribute(479, "class", "mt-1");
                                                // SfCheckBox<bool> sets its state from includeTO on
                                                // each render, so an item whose includeTO is already
                                                // true shows ticked when the tab opens.
                                                __builder9.OpenComponent<Syncfusion.Blazor.Buttons.SfCheckBox<System.Boolean>>(480);
                                                __builder9.AddComponentParameter(481, "LabelPosition", Syncfusion.Blazor.Buttons.LabelPosition.After);
                                                __builder9.AddComponentParameter(482, "Label", "Measurement");
                                                // The measurement box is disabled while no plans are
                                                // selected. Any includeTO already set stays set, so
                                                // code that reads includeTO can't assume plans
                                                // exist.
                                                __builder9.AddComponentParameter(483, "Disabled", selectedPlans.Count <= 0);
                                                __builder9.AddComponentParameter(484, "CssClass", "mr-0 ml-2 ");
                                                __builder9.AddComponentParameter(485, "Checked", currentData.includeTO);
                                                // Changing the box writes straight into the item's
                                                // includeTO. The choice lives on the
                                                // QuickEstimateItemSelection object, not in a
                                                // separate list.
                                                __builder9.AddComponentParameter(486, "CheckedChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, Microsoft.AspNetCore.Components.EventCallback.Factory.CreateInferred<bool>(this, __value => currentData.includeTO = __value, currentData.includeTO)));
                                                // CheckedExpression ties the box to includeTO for
                                                // validation messages, as ValueExpression does on
                                                // the editors.
                                                __builder9.AddComponentParameter(487, "CheckedExpression", (System.Linq.Expressions.Expression<System.Func<System.Boolean>>)(() => currentData.includeTO));
                                                __builder9.CloseComponent();
                                                __builder9.CloseElement();
                                                __builder9.CloseElement();
                                                __builder9.CloseElement();
                                            }
                                            ));
                                            __builder8.CloseComponent();
                                        }
                                        ));
                                        // EstPartsListbox is captured only for new requests. When
                                        // isUpdate is true the list box never renders, and the
                                        // field keeps null or its last value.
                                        __builder7.AddComponentReferenceCapture(488, (__value) => {
                                            EstPartsListbox = (Syncfusion.Blazor.DropDowns.SfListBox<string[], mibetix.shared.ModelsCore.QuickEstimateItemSelection>)__value;
                                        }
                                        );
                                        __builder7.CloseComponent();
                                    }
                                    // Guide 8 and its Next button render outside the isUpdate
                                    // check, so an update still passes through the Items tab.
                                    __builder7.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.GuideNotificationLogQR>(489);
                                    __builder7.AddComponentParameter(490, "guideOpened", new System.Action<string>(scrollOpen));
                                    __builder7.AddComponentParameter(491, "targetID", "#nextitb");
                                    __builder7.AddComponentParameter(492, "position", Syncfusion.Blazor.Popups.Position.BottomCenter);
                                    __builder7.AddComponentParameter(493, "id", "8");
                                    __builder7.AddComponentParameter(494, "zind", (zindex + 1).ToString());
                                    __builder7.AddAttribute(495, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder8) => {
                                        __builder8.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(496);
                                        // next2 moves on from the Items tab and is reached whether
                                        // or not the item list was shown.
                                        __builder8.AddComponentParameter(497, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, next2));
                                        // The id sits on the button itself, not on a wrapper div,
                                        // so the guide anchors directly to the button.
                                        __builder8.AddComponentParameter(498, "id", "nextitb");
                                        Microsoft.AspNetCore.Components.Web.WebRenderTreeBuilderExtensions.AddEventPreventDefaultAttribute(__builder8, 499, "onkeypress", true);
                                        __builder8.AddComponentParameter(500, "type", "button");
                                        __builder8.AddComponentParameter(501, "CssClass", "e-info mt-3");
                                        __builder8.AddAttribute(502, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder9) => {
                                            __builder9.AddContent(503, "Next");
                                        }
                                        ));
                                        __builder8.CloseComponent();
                                    }
                                    ));
                                    __builder7.AddComponentReferenceCapture(504, (__value) => {
                                        guideNot8 = (mibetix.UIComponents.Components.GenericControls.TextBox.GuideNotificationLogQR)__value;
                                    }
                                    );
                                    __builder7.CloseComponent();
                                }
                                ));
                                __builder6.CloseComponent();
                                __builder6.AddMarkupContent(505, "\n\n                \n\n             \n                \n\n             \n                    ");
                                __builder6.OpenComponent<Syncfusion.Blazor.Navigations.TabItem>(506);
                                __builder6.AddAttribute(507, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder7) => {
                                    __builder7.OpenComponent<Syncfusion.Blazor.Navigations.TabHeader>(508);
                                    __builder7.AddComponentParameter(509, "Text", "Invitation");
                                    __builder7.CloseComponent();
                                }
                                ));
                                __builder6.AddAttribute(510, "ContentTemplate", (Microsoft.AspNetCore.Components.RenderFragment)((__builder7) => {
                                    // Deadline field bound to PageData.RequestedJobDate, a
                                    // nullable DateTime. Clearing the picker stores null, not a
                                    // default date.
                                    __builder7.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.DateTimePickerField>(511);
                                    __builder7.AddComponentParameter(512, "entityType", PageData.GetType());
                                    __builder7.AddComponentParameter(513, "regionalVocab", regionalVocab);
                                    __builder7.AddComponentParameter(514, "renameFields", renameFields);
                                    __builder7.AddComponentParameter(515, "nameOfString", "RequestedJobDate".ToString());
                                    __builder7.AddComponentParameter(516, "blurredPassMS", new System.Action<Microsoft.AspNetCore.Components.Forms.EditContext, string>(setMessageStore));
                                    // Deadline is the label used when renameFields has no entry
                                    // for RequestedJobDate.
                                    __builder7.AddComponentParameter(517, "defaultNameOfString", "Deadline");
                                    __builder7.AddComponentParameter(518, "CustomDateTimeValue", PageData.RequestedJobDate);
                                    __builder7.AddComponentParameter(519, "CustomDateTimeValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.DateTime>>(this, Microsoft.AspNetCore.Components.EventCallback.Factory.CreateInferred<System.Nullable<System.DateTime>>(this, __value => PageData.RequestedJobDate = __value, PageData.RequestedJobDate)));
                                    __builder7.CloseComponent();
                                    __builder7.AddMarkupContent(520, "\n\n\n                                ");
                                    // Guide 9 wraps the invitation editor directly and anchors to
                                    // the editor's own id, invmes, rather than to a wrapper div.
                                    __builder7.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.GuideNotificationLogQR>(521);
                                    __builder7.AddComponentParameter(522, "guideOpened", new System.Action<string>(scrollOpen));
                                    __builder7.AddComponentParameter(523, "targetID", "#invmes");
                                    __builder7.AddComponentParameter(524, "position", Syncfusion.Blazor.Popups.Position.BottomCenter);
                                    __builder7.AddComponentParameter(525, "id", "9");
                                    __builder7.AddComponentParameter(526, "zind", (zindex + 1).ToString());
                                    __builder7.AddAttribute(527, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder8) => {
                                        // Invitation editor, same mobile and desktop split as the
                                        // scope editor (334px against 370px). Both branches give
                                        // the element the id "invmes", which guide step 9 targets.
                                        if (System.OperatingSystem.IsAndroid() || System.OperatingSystem.IsIOS())
                                        {
                                            __builder8.OpenComponent<Syncfusion.Blazor.RichTextEditor.SfRichTextEditor>(528);
                                            __builder8.AddComponentParameter(529, "id", "invmes");
                                            __builder8.AddComponentParameter(530, "EditorMode", Syncfusion.Blazor.RichTextEditor.EditorMode.HTML);
                                            __builder8.AddComponentParameter(531, "Width", "334px");
                                            __builder8.AddComponentParameter(532, "Height", "250px");
                                            __builder8.AddComponentParameter(533, "CssClass", "mt-2");
                                            // The placeholder shows only while EmailBody is empty.
                                            __builder8.AddComponentParameter(534, "Placeholder", "Enter invitation text for your supplier/ contractor");
                                            // Bound to PageData.EmailBody. The invitation HTML is
                                            // kept on the request itself.
                                            __builder8.AddComponentParameter(535, "Value", PageData.EmailBody);
                                            __builder8.AddComponentParameter(536, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.EventCallback.Factory.CreateInferred<string>(this, __value => PageData.EmailBody = __value, PageData.EmailBody)));
                                            __builder8.AddComponentParameter(537, "ValueExpression", (System.Linq.Expressions.Expression<System.Func<string>>)(() => PageData.EmailBody));
                                            __builder8.AddAttribute(538, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder9) => {
                                                __builder9.OpenComponent<Syncfusion.Blazor.RichTextEditor.RichTextEditorToolbarSettings>(539);
                                                __builder9.AddComponentParameter(540, "Items", Toolsb);
                                                __builder9.CloseComponent();
                                                __builder9.AddMarkupContent(541, "\n                                     ");
                                                __builder9.OpenComponent<Syncfusion.Blazor.RichTextEditor.RichTextEditorImageSettings>(542);
                                                __builder9.AddComponentParameter(543, "Display", Syncfusion.Blazor.RichTextEditor.ImageDisplay.Inline);
                                                __builder9.AddComponentParameter(544, "SaveFormat", Syncfusion.Blazor.RichTextEditor.SaveFormat.Blob);
                                                __builder9.CloseComponent();
                                            }
                                            ));
                                            __builder8.AddComponentReferenceCapture(545, (__value) => {
                                                invitiationMessage = (Syncfusion.Blazor.RichTextEditor.SfRichTextEditor)__value;
                                            }
                                            );
                                            __builder8.CloseComponent();
                                        }
                                        else
                                        {
                                            __builder8.OpenComponent<Syncfusion.Blazor.RichTextEditor.SfRichTextEditor>(546);
                                            __builder8.AddComponentParameter(547, "id", "invmes");
                                            __builder8.AddComponentParameter(548, "EditorMode", Syncfusion.Blazor.RichTextEditor.EditorMode.HTML);
                                            __builder8.AddComponentParameter(549, "CssClass", "mt-2");
                                            __builder8.AddComponentParameter(550, "Placeholder", "Enter invitation text for your supplier/ contractor");
                                            __builder8.AddComponentParameter(551, "Width", "370px");
                                            __builder8.AddComponentParameter(552, "Height", "250px");
                                            __builder8.AddComponentParameter(553, "Value", PageData.EmailBody);
                                            __builder8.AddComponentParameter(554, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.EventCallback.Factory.CreateInferred<string>(this, __value => PageData.EmailBody = __value, PageData.EmailBody)));
                                            __builder8.AddComponentParameter(555, "ValueExpression", (System.Linq.Expressions.Expression<System.Func<string>>)(() => PageData.EmailBody));
                                            __builder8.AddAttribute(556, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder9) => {
                                                __builder9.OpenComponent<Syncfusion.Blazor.RichTextEditor.RichTextEditorToolbarSettings>(557);
                                                __builder9.AddComponentParameter(558, "Items", Toolsb);
                                                __builder9.CloseComponent();
                                                __builder9.AddMarkupContent(559, "\n                                            ");
                                                __builder9.OpenComponent<Syncfusion.Blazor.RichTextEditor.RichTextEditorImageSettings>(560);
                                                __builder9.AddComponentParameter(561, "Display", Syncfusion.Blazor.RichTextEditor.ImageDisplay.Inline);
                                                __builder9.AddComponentParameter(562, "SaveFormat", Syncfusion.Blazor.RichTextEditor.SaveFormat.Blob);
                                                __builder9.CloseComponent();
                                            }
                                            ));
                                            __builder8.AddComponentReferenceCapture(563, (__value) => {
                                                invitiationMessage = (Syncfusion.Blazor.RichTextEditor.SfRichTextEditor)__value;
                                            }
                                            );
                                            __builder8.CloseComponent();
                                        }
                                    }
                                    ));
                                    __builder7.AddComponentReferenceCapture(564, (__value) => {
                                        guideNot9 = (mibetix.UIComponents.Components.GenericControls.TextBox.GuideNotificationLogQR)__value;
                                    }
                                    );
                                    __builder7.CloseComponent();
                                    __builder7.AddMarkupContent(565, "\n\n                             \n                  ");
                                    // The third Next button has no guide around it; no guide step
                                    // targets its id nextitb3.
                                    __builder7.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(566);
                                    // next3 moves on from the Invitation tab to Send.
                                    __builder7.AddComponentParameter(567, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, next3));
                                    __builder7.AddComponentParameter(568, "id", "nextitb3");
                                    Microsoft.AspNetCore.Components.Web.WebRenderTreeBuilderExtensions.AddEventPreventDefaultAttribute(__builder7, 569, "onkeypress", true);
                                    __builder7.AddComponentParameter(570, "type", "button");
                                    __builder7.AddComponentParameter(571, "CssClass", "e-info mt-3");
                                    __builder7.AddAttribute(572, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder8) => {
                                        __builder8.AddContent(573, "Next");
                                    }
                                    ));
                                    __builder7.CloseComponent();
                                }
                                ));
                                __builder6.CloseComponent();
                                __builder6.AddMarkupContent(574, "\n\n\n\n                                ");
                                __builder6.OpenComponent<Syncfusion.Blazor.Navigations.TabItem>(575);
                                __builder6.AddAttribute(576, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder7) => {
                                    __builder7.OpenComponent<Syncfusion.Blazor.Navigations.TabHeader>(577);
                                    __builder7.AddComponentParameter(578, "Text", "Send");
                                    __builder7.CloseComponent();
                                }
                                ));
                                __builder6.AddAttribute(579, "ContentTemplate", (Microsoft.AspNetCore.Components.RenderFragment)((__builder7) => {
                                    // Existing invitees are listed only for an update, and only
                                    // when PageData and its JobRequests_Rec are both present. A
                                    // new request never shows this block.
                                    if (isUpdate && PageData != null && PageData.JobRequests_Rec != null)
                                    {
                                        // The heading is printed once before the loop, so it
                                        // appears even when JobRequests_Rec is empty.
                                        __builder7.AddMarkupContent(580, "<div class=\"mt-2\">Existing Invitees</div><br>");
                                        // The loop runs over a copy made with ToList. removeInvit
                                        // may take records out of JobRequests_Rec while the UI
                                        // still holds this enumeration, and the copy keeps that
                                        // from breaking the loop.
                                        foreach (var rec in PageData.JobRequests_Rec.ToList())
                                        {
                                            // Every pass of the loop reuses sequence numbers 581
                                            // to 590 and no key is set. Blazor therefore matches
                                            // rows by position: removing an earlier invitee makes
                                            // later rows update in place rather than move.
                                            __builder7.OpenElement(581, "strong");
                                            // EmailTo is shown in bold. A null address renders an
                                            // empty strong element followed by the Remove button.
                                            __builder7.AddContent(582, rec.EmailTo);
                                            __builder7.CloseElement();
                                            __builder7.AddContent(583, " ");
                                            // Each Remove button has type button, so it removes an
                                            // invitee without submitting the form.
                                            __builder7.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(584);
                                            Microsoft.AspNetCore.Components.Web.WebRenderTreeBuilderExtensions.AddEventPreventDefaultAttribute(__builder7, 585, "onkeypress", true);
                                            __builder7.AddComponentParameter(586, "type", "button");
                                            __builder7.AddComponentParameter(587, "CssClass", "e-success mt-2");
                                            __builder7.AddComponentParameter(588, "Content", "Remove");
                                            // Each Remove button captures its own rec and passes
                                            // QRIdentifiter along with the record itself.
                                            __builder7.AddComponentParameter(589, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => removeInvit((Guid)rec.QRIdentifiter, rec)));
                                            __builder7.CloseComponent();
                                            __builder7.AddMarkupContent(590, " <br>");
                                        }
                                    }
                                    // Picking a saved contractor and contact is hidden when the
                                    // company's subscription is Disabled_Payments. Typing an
                                    // e-mail address by hand below is still available.
                                    if (Company.SubscriptionStatus != SubscriptionStatus.Disabled_Payments)
                                    {
                                        // Guide 10 is inside the subscription check, so with
                                        // Disabled_Payments no step-10 guide exists.
                                        __builder7.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.GuideNotificationLogQR>(591);
                                        __builder7.AddComponentParameter(592, "guideOpened", new System.Action<string>(scrollOpen));
                                        __builder7.AddComponentParameter(593, "targetID", "#custselee");
                                        __builder7.AddComponentParameter(594, "position", Syncfusion.Blazor.Popups.Position.BottomCenter);
                                        __builder7.AddComponentParameter(595, "id", "10");
                                        __builder7.AddComponentParameter(596, "zind", (zindex + 1).ToString());
                                        __builder7.AddAttribute(597, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder8) => {
                                            __builder8.OpenElement(598, "div");
                                            __builder8.AddAttribute(599, "id", "custselee");
                                            // CustSupDropDownListField picks a contractor. It
                                            // receives PageData itself as pageData as well as the
                                            // bound CustomerID.
                                            __builder8.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.CustSupDropDownListField>(600);
                                            // The browse text falls back to an empty string when
                                            // PageData.Customer is null, so the field doesn't
                                            // throw before a customer is loaded.
                                            __builder8.AddComponentParameter(601, "BrowseDescription", PageData.Customer != null ? PageData.Customer.CustomerName : "");
                                            __builder8.AddComponentParameter(602, "entityType", PageData.GetType());
                                            // popupLinkClick sends an int to EditCustomerClicked.
                                            // It is separate from createPressed, which goes to
                                            // createCalled.
                                            __builder8.AddComponentParameter(603, "popupLinkClick", new System.Action<int>(EditCustomerClicked));
                                            // Whether the user may create a new contractor from
                                            // the dropdown is decided by permMethods at each
                                            // render.
                                            __builder8.AddComponentParameter(604, "canCreate", permMethods.GetCustomerNewP());
                                            // readOny is false, so the dropdown is editable on
                                            // both new requests and updates.
                                            __builder8.AddComponentParameter(605, "readOny", false);
                                            __builder8.AddComponentParameter(606, "searchT", searchTypCust);
                                            __builder8.AddComponentParameter(607, "regionalVocab", regionalVocab);
                                            __builder8.AddComponentParameter(608, "createPressed", new System.Action<int>(createCalled));
                                            __builder8.AddComponentParameter(609, "CValueChanged", new System.Action<int>(onRowCustomersChange));
                                            __builder8.AddComponentParameter(610, "renameFields", renameFields);
                                            __builder8.AddComponentParameter(611, "nameOfString", "CustomerID".ToString());
                                            __builder8.AddComponentParameter(612, "blurredPassMS", new System.Action<Microsoft.AspNetCore.Components.Forms.EditContext, string>(setMessageStore));
                                            // createdControl reports a string to createdCustomer.
                                            // The contact dropdown below uses the same handler for
                                            // the same parameter.
                                            __builder8.AddComponentParameter(613, "createdControl", new System.Action<string>(createdCustomer));
                                            __builder8.AddComponentParameter(614, "defaultNameOfString", "Contractor");
                                            __builder8.AddComponentParameter(615, "pageData", PageData);
                                            __builder8.AddComponentParameter(616, "CustomCustDropValue", PageData.CustomerID);
                                            // Selecting a contractor writes PageData.CustomerID,
                                            // and onRowCustomersChange also runs through
                                            // CValueChanged. Both fire for the same change.
                                            __builder8.AddComponentParameter(617, "CustomCustDropValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Int32>>(this, Microsoft.AspNetCore.Components.EventCallback.Factory.CreateInferred<System.Nullable<System.Int32>>(this, __value => PageData.CustomerID = __value, PageData.CustomerID)));
                                            // customerSelection is captured only when the Send tab
                                            // has loaded and the subscription isn't
                                            // Disabled_Payments.
                                            __builder8.AddComponentReferenceCapture(618, (__value) => {
                                                customerSelection = (mibetix.UIComponents.Components.GenericControls.TextBox.CustSupDropDownListField)__value;
                                            }
                                            );
                                            __builder8.CloseComponent();
                                            __builder8.CloseElement();
                                        }
                                        ));
                                        __builder7.AddComponentReferenceCapture(619, (__value) => {
                                            guideNot10 = (mibetix.UIComponents.Components.GenericControls.TextBox.GuideNotificationLogQR)__value;
                                        }
                                        );
                                        __builder7.CloseComponent();
                                        // The contact dropdown appears only once a contractor is
                                        // chosen, and is filtered by that contractor's id through
                                        // RelatedObject.
                                        if (PageData.CustomerID.HasValue)
                                        {
                                            // ContactDropDownListField takes RelatedObject from
                                            // PageData.CustomerID. Picking another contractor
                                            // passes the new id down on the next render.
                                            __builder7.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.ContactDropDownListField>(620);
                                            __builder7.AddComponentParameter(621, "entityType", PageData.GetType());
                                            // EditContactClicked and createContactCalled are the
                                            // contact counterparts of the contractor callbacks
                                            // above.
                                            __builder7.AddComponentParameter(622, "popupLinkClick", new System.Action<int>(EditContactClicked));
                                            __builder7.AddComponentParameter(623, "RelatedObject", PageData.CustomerID);
                                            __builder7.AddComponentParameter(624, "canCreate", permMethods.GetContactNewP());
                                            __builder7.AddComponentParameter(625, "regionalVocab", regionalVocab);
                                            __builder7.AddComponentParameter(626, "createPressed", new System.Action<int>(createContactCalled));
                                            // customerContactChanged takes a nullable int, so
                                            // clearing the contact can report null. The contractor
                                            // dropdown's CValueChanged above takes a plain int.
                                            __builder7.AddComponentParameter(627, "CValueChanged", new System.Action<System.Nullable<System.Int32>>(customerContactChanged));
                                            __builder7.AddComponentParameter(628, "renameFields", renameFields);
                                            __builder7.AddComponentParameter(629, "nameOfString", "ContactID".ToString());
                                            __builder7.AddComponentParameter(630, "blurredPassMS", new System.Action<Microsoft.AspNetCore.Components.Forms.EditContext, string>(setMessageStore));
                                            __builder7.AddComponentParameter(631, "createdControl", new System.Action<string>(createdCustomer));
                                            // Inside this branch CustomerID always has a value, so
                                            // the label always resolves to "Supplier Contact". The
                                            // "Contact" choice is never reached here.
                                            __builder7.AddComponentParameter(632, "defaultNameOfString", !PageData.CustomerID.HasValue ? "Contact" : "Supplier Contact");
                                            __builder7.AddComponentParameter(633, "pageData", PageData);
                                            __builder7.AddComponentParameter(634, "CustomContactDropValue", currentContactID);
                                            // The chosen contact is held in currentContactID on
                                            // the page, not on PageData, so it isn't part of the
                                            // form model or its validation.
                                            __builder7.AddComponentParameter(635, "CustomContactDropValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Int32>>(this, Microsoft.AspNetCore.Components.EventCallback.Factory.CreateInferred<System.Nullable<System.Int32>>(this, __value => currentContactID = __value, currentContactID)));
                                            // custContact exists only while CustomerID has a
                                            // value. Clearing the contractor removes the dropdown,
                                            // and the field keeps the old instance.
                                            __builder7.AddComponentReferenceCapture(636, (__value) => {
                                                custContact = (mibetix.UIComponents.Components.GenericControls.TextBox.ContactDropDownListField)__value;
                                            }
                                            );
                                            __builder7.CloseComponent();
                                        }
                                    }
                                    __builder7.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.GuideNotificationLogQR>(637);
                                    __builder7.AddComponentParameter(638, "guideOpened", new System.Action<string>(scrollOpen));
                                    __builder7.AddComponentParameter(639, "targetID", "#emailadds");
                                    __builder7.AddComponentParameter(640, "position", Syncfusion.Blazor.Popups.Position.BottomCenter);
                                    __builder7.AddComponentParameter(641, "id", "11");
                                    __builder7.AddComponentParameter(642, "zind", (zindex + 1).ToString());
                                    __builder7.AddAttribute(643, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder8) => {
                                        // Free-typed contractor address, held in OfficeEmailTE
                                        // outside the form model. It goes into EmailsData only
                                        // through ADD TO INVITE LIST, which calls addData.
                                        __builder8.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(644);
                                        __builder8.AddComponentParameter(645, "CssClass", "mt-4");
                                        __builder8.AddComponentParameter(646, "id", "emailadds");
                                        __builder8.AddComponentParameter(647, "Placeholder", "Contractor Email Address");
                                        // OfficeEmailTE is a plain string with a ValueExpression,
                                        // but it isn't on PageData, so the form validator doesn't
                                        // check the typed address.
                                        __builder8.AddComponentParameter(648, "Value", OfficeEmailTE);
                                        __builder8.AddComponentParameter(649, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.EventCallback.Factory.CreateInferred<string>(this, __value => OfficeEmailTE = __value, OfficeEmailTE)));
                                        __builder8.AddComponentParameter(650, "ValueExpression", (System.Linq.Expressions.Expression<System.Func<System.String>>)(() => OfficeEmailTE));
                                        __builder8.CloseComponent();
                                    }
                                    ));
                                    __builder7.AddComponentReferenceCapture(651, (__value) => {
                                        guideNot11 = (mibetix.UIComponents.Components.GenericControls.TextBox.GuideNotificationLogQR)__value;
                                    }
                                    );
                                    __builder7.CloseComponent();
                                    __builder7.AddMarkupContent(652, "\n\n                                ");
                                    // Optional contact name for a typed address, held in
                                    // OfficeContactTE. It is also applied only when addData runs.
                                    __builder7.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(653);
                                    __builder7.AddComponentParameter(654, "CssClass", "mt-1");
                                    // The placeholder calls it Contractor Contact Name, and
                                    // nothing here marks it as required.
                                    __builder7.AddComponentParameter(655, "Placeholder", "Contractor Contact Name");
                                    __builder7.AddComponentParameter(656, "Value", OfficeContactTE);
                                    __builder7.AddComponentParameter(657, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.EventCallback.Factory.CreateInferred<string>(this, __value => OfficeContactTE = __value, OfficeContactTE)));
                                    __builder7.AddComponentParameter(658, "ValueExpression", (System.Linq.Expressions.Expression<System.Func<System.String>>)(() => OfficeContactTE));
                                    __builder7.CloseComponent();
                                    __builder7.AddMarkupContent(659, "\n\n\n\n                                    ");
                                    __builder7.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.GuideNotificationLogQR>(660);
                                    __builder7.AddComponentParameter(661, "guideOpened", new System.Action<string>(scrollOpen));
                                    __builder7.AddComponentParameter(662, "targetID", "#addtolie");
                                    __builder7.AddComponentParameter(663, "position", Syncfusion.Blazor.Popups.Position.BottomCenter);
                                    __builder7.AddComponentParameter(664, "id", "12");
                                    __builder7.AddComponentParameter(665, "zind", (zindex + 1).ToString());
                                    __builder7.AddAttribute(666, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder8) => {
                                        __builder8.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(667);
                                        __builder8.AddComponentParameter(668, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, addData));
                                        // The id addtolie on the button is what guide 12 anchors
                                        // to.
                                        __builder8.AddComponentParameter(669, "id", "addtolie");
                                        Microsoft.AspNetCore.Components.Web.WebRenderTreeBuilderExtensions.AddEventPreventDefaultAttribute(__builder8, 670, "onkeypress", true);
                                        __builder8.AddComponentParameter(671, "type", "button");
                                        __builder8.AddComponentParameter(672, "CssClass", "mt-3 e-success e-outline");
                                        __builder8.AddAttribute(673, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder9) => {
                                            __builder9.AddContent(674, "ADD TO INVITE LIST");
                                        }
                                        ));
                                        __builder8.CloseComponent();
                                    }
                                    ));
                                    __builder7.AddComponentReferenceCapture(675, (__value) => {
                                        guideNot12 = (mibetix.UIComponents.Components.GenericControls.TextBox.GuideNotificationLogQR)__value;
                                    }
                                    );
                                    __builder7.CloseComponent();
                                    // EmailsData must not be null. With no entries, a plain
                                    // placeholder is shown and EmailListBoxObj is not rendered, so
                                    // that reference is valid only while the list has entries.
                                    if (EmailsData.Count() < 1)
                                    {
                                        // The placeholder uses the listBord class, so an empty
                                        // list looks like the bordered list it stands in for.
                                        __builder7.AddMarkupContent(676, "<div class=\"listBord\"><div style>No contacts added</div></div>");
                                    }
                                    else
                                    {
                                        // SfListView<EmailData> uses the EmailData type nested in
                                        // this page class. Its Text property supplies both the
                                        // field setting and the text shown in each row.
                                        __builder7.OpenComponent<Syncfusion.Blazor.Lists.SfListView<EstimatesQuoteRequest.EmailData>>(677);
                                        __builder7.AddComponentParameter(678, "DataSource", EmailsData);
                                        __builder7.AddComponentParameter(679, "CssClass", "mt-3 mb-3 listBord");
                                        __builder7.AddAttribute(680, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder8) => {
                                            __builder8.OpenComponent<Syncfusion.Blazor.Lists.ListViewEvents<EstimatesQuoteRequest.EmailData>>(681);
                                            __builder8.CloseComponent();
                                            __builder8.AddMarkupContent(682, "\n                                   \n                                    ");
                                            __builder8.OpenComponent<Syncfusion.Blazor.Lists.ListViewFieldSettings<EstimatesQuoteRequest.EmailData>>(683);
                                            __builder8.AddComponentParameter(684, "Text", "Text");
                                            // The list view keys rows by EmailData.Id. Two entries
                                            // with the same Id would clash in the list.
                                            __builder8.AddComponentParameter(685, "Id", "Id");
                                            __builder8.CloseComponent();
                                            __builder8.AddMarkupContent(686, "\n                                    ");
                                            __builder8.OpenComponent<Syncfusion.Blazor.Lists.ListViewTemplates<EstimatesQuoteRequest.EmailData>>(687);
                                            __builder8.AddAttribute(688, "Template", (Microsoft.AspNetCore.Components.RenderFragment<EstimatesQuoteRequest.EmailData>)((TemplateC) => (__builder9) => {
                                                EstimatesQuoteRequest.EmailData item = TemplateC;
                                                __builder9.OpenElement(689, "div");
                                                __builder9.AddAttribute(690, "class", "text-content");
                                                // Each row shows only item.Text; the Id is used for
                                                // keying and never displayed.
                                                __builder9.AddContent(691, item.Text);
                                                __builder9.AddMarkupContent(692, "\n                                                    ");
                                                __builder9.OpenElement(693, "span");
                                                __builder9.AddAttribute(694, "class", "delete-icon");
                                                // The delete icon passes its own row's EmailData to
                                                // OnDelete.
                                                __builder9.AddAttribute(695, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => OnDelete(item)));
                                                __builder9.CloseElement();
                                                __builder9.CloseElement();
                                            }
                                            ));
                                            __builder8.CloseComponent();
                                        }
                                        ));
                                        __builder7.AddComponentReferenceCapture(696, (__value) => {
                                            // EmailListBoxObj goes away when the last entry is
                                            // removed and the page re-renders. A new instance is
                                            // created when an entry is added again.
                                            EmailListBoxObj = (Syncfusion.Blazor.Lists.SfListView<EstimatesQuoteRequest.EmailData>)__value;
                                        }
                                        );
                                        __builder7.CloseComponent();
                                    }
                                    // Guide 13 points TopLeft at the Send Request button, which is
                                    // plain button markup with type submit rather than an
                                    // SfButton.
                                    __builder7.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.GuideNotificationLogQR>(697);
                                    __builder7.AddComponentParameter(698, "guideOpened", new System.Action<string>(scrollOpen));
                                    __builder7.AddComponentParameter(699, "targetID", "#sendqr");
                                    __builder7.AddComponentParameter(700, "position", Syncfusion.Blazor.Popups.Position.TopLeft);
                                    __builder7.AddComponentParameter(701, "id", "13");
                                    __builder7.AddComponentParameter(702, "zind", (zindex + 1).ToString());
                                    __builder7.AddAttribute(703, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder8) => {
                                        // The only submit button on the form. Pressing it runs
                                        // validation and then HandleValidSubmit or
                                        // HandleInValidSubmit, and it sends both new requests and
                                        // updates.
                                        __builder8.AddMarkupContent(704, "<button class=\"e-control e-btn e-lib e-success mt-3 mr-2\" id=\"sendqr\" type=\"submit\">Send Request</button>");
                                    }
                                    ));
                                    __builder7.AddComponentReferenceCapture(705, (__value) => {
                                        guideNot13 = (mibetix.UIComponents.Components.GenericControls.TextBox.GuideNotificationLogQR)__value;
                                    }
                                    );
                                    __builder7.CloseComponent();
                                    // Cancel and Delete appears only when updating. It passes the
                                    // whole PageData to deleteRequest and bypasses form
                                    // validation.
                                    if (isUpdate)
                                    {
                                        __builder7.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(706);
                                        // The lambda reads PageData when clicked, so deleteRequest
                                        // gets the object as it is at click time, not as it was at
                                        // render.
                                        __builder7.AddComponentParameter(707, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => deleteRequest(PageData)));
                                        Microsoft.AspNetCore.Components.Web.WebRenderTreeBuilderExtensions.AddEventPreventDefaultAttribute(__builder7, 708, "onkeypress", true);
                                        __builder7.AddComponentParameter(709, "type", "button");
                                        __builder7.AddComponentParameter(710, "CssClass", "e-danger mt-3");
                                        __builder7.AddAttribute(711, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder8) => {
                                            __builder8.AddContent(712, "Cancel and Delete");
                                        }
                                        ));
                                        __builder7.CloseComponent();
                                    }
                                }
                                ));
                                __builder6.CloseComponent();
                            }
                            ));
                            __builder5.CloseComponent();
                        }
                        ));
                        __builder4.AddComponentReferenceCapture(713, (__value) => {
                            // QRtab is captured so code can switch tabs, for example to show the
                            // tab holding an invalid field.
                            QRtab = (Syncfusion.Blazor.Navigations.SfTab)__value;
                        }
                        );
                        // Closing the tab strip ends the tab content. The summary that follows
                        // sits below all tabs and exists whenever the form does.
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(714, "\n\n\n\n\n\n\n\n                ");
                        // All validation errors, including those from tabs not yet rendered,
                        // appear together here under the tabs.
                        __builder4.OpenComponent<Microsoft.AspNetCore.Components.Forms.ValidationSummary>(715);
                        __builder4.CloseComponent();
                    }
                    ));
                    __builder3.AddComponentReferenceCapture(716, (__value) => {
                        // mainForm is null while notloaded is true, since the form is rendered
                        // only once loading has finished.
                        mainForm = (Microsoft.AspNetCore.Components.Forms.EditForm)__value;
                    }
                    );
                    __builder3.CloseComponent();
                }
            }
            ));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(717, "\n    ");
            // Position data is the last child of the dialog, after the templates.
            __builder2.OpenComponent<Syncfusion.Blazor.Popups.DialogPositionData>(718);
            // The dialog is pinned to the top-right of its target.
            __builder2.AddComponentParameter(719, "X", "right");
            __builder2.AddComponentParameter(720, "Y", "top");
            __builder2.CloseComponent();
        }
        ));
        // DialogObj is captured after the whole dialog tree. The dialog itself isn't conditional,
        // so it is assigned on the first render regardless of notloaded.
        __builder.AddComponentReferenceCapture(721, (__value) => {
            DialogObj = (Syncfusion.Blazor.Popups.SfDialog)__value;
        }
        );
        __builder.CloseComponent();
        // CloseElement ends the outer div opened at sequence 0; the style block below sits outside
        // it.
        __builder.CloseElement();
        // The style block is sent on every render as static markup. The overlaybg, ToastTop,
        // ToastTopE, ToastTopEA, listBord and delete-icon classes used above are defined in it, so
        // renaming a class in one place means renaming it in the other. The delete-icon glyph
        // comes from a font embedded as data in the same block.
        __builder.AddMarkupContent(722, "\n\n");
        // These styles apply to the whole document, not just this component. The rules on html and
        // body (full size, overflow hidden) and the global list and list-item colours affect every
        // page while this markup is on screen.
        __builder.AddMarkupContent(723, @"<style>
    html,
    body,
    #container {
        height: 100%;
        overflow: hidden;
        width: 100%;
    }

    /* To change font family and font size */
    .e-richtexteditor .e-rte-content .e-content,
    .e-richtexteditor .e-source-content .e-content {
        height: 250px;
    }

    .listBord{
        border: 1px solid white;
    padding: 12px;
    margin-top: 8px;
    border-radius: 5px;
    }


    tempInvis {
        visibility: hidden;
    }

    
    .overlaybg {
        background-color: #42424299 !important;
        height: 110% !important;
        position: fixed;
    }

    .ToastTop {
        background-color: forestgreen !important;
    }

    .ToastTopE {
        background-color: orangered !important;
    }

    .ToastTopEA {
        background-color: gray !important;
    }

    .DialogClassOrdersCr2 {
        max-width: 450px;
    }

    #defaultDialog table,
    #defaultDialog th,
    #defaultDialog td {
        border: 1px solid #D8D8D8;
        border-collapse: collapse;
    }

    .e-list-item-header {
        color: white !important;
    }


    .e-list-content {
        color: rgb(223 223 223 / 54%) !important;
    }


    /*Set list colouring*/

    .e-listview .e-list-item {
        background: #424242;
    }

    .e-list-item:nth-child(odd) {
        background: #555555;
    }

    .e-listview .e-list-item, .e-listview .e-list-item.e-hover {
        background: #424242;
    }

    .e-list-item:nth-child(odd), .e-list-item:nth-child(odd).e-hover {
        background: #555555;
    }

    #container {
        height: 365px;
    }

    #defaultDialog .e-dialog .e-footer-content {
        padding: 0px 10px 10px;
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


    .delete-icon::after {
        font-family: ""e-icon"";
        content: ""\e700"";
        float: right;
        cursor: pointer;
    }

    @font-face {
        font-family: ""e-icon"";
        src: url(data:application/x-font-ttf;charset=utf-8;base64,AAEAAAAKAIAAAwAgT1MvMj1tSfIAAAEoAAAAVmNtYXDnEOdVAAABiAAAADZnbHlmXOniGAAAAcgAAAFAaGVhZBC1AhkAAADQAAAANmhoZWEIUQQDAAAArAAAACRobXR4CAAAAAAAAYAAAAAIbG9jYQCgAAAAAAHAAAAABm1heHABDgCYAAABCAAAACBuYW1lv4Bt4QAAAwgAAAIZcG9zdJx8QW4AAAUkAAAAOwABAAAEAAAAAFwEAAAAAAAD9AABAAAAAAAAAAAAAAAAAAAAAgABAAAAAQAApWcDV18PPPUACwQAAAAAANbRXpQAAAAA1tFelAAAAAAD9AP0AAAACAACAAAAAAAAAAEAAAACAIwAAgAAAAAAAgAAAAoACgAAAP8AAAAAAAAAAQQAAZAABQAAAokCzAAAAI8CiQLMAAAB6wAyAQgAAAIABQMAAAAAAAAAAAAAAAAAAAAAAAAAAAAAUGZFZABA5wDnAAQAAAAAXAQAAAAAAAABAAAAAAAABAAAAAQAAAAAAAACAAAAAwAAABQAAwABAAAAFAAEACIAAAAEAAQAAQAA5wD//wAA5wD//wAAAAEABAAAAAEAAAAAAAAAoAAAAAIAAAAAA/QD9AALAIsAAAEHFwcnByc3JzcXNwUfHz8fLx8PHgLuhIRrg4NrhIRrg4P9iQECAwQGBwcJCwsMDQ4PDxEREhMUFBUWFhcXFxkYGRkaGhkZGBkXFxcWFhUUFBMSEREPDw4NDAsLCQcHBgQDAgEBAgMEBgcHCQsLDA0ODw8RERITFBQVFhYXFxcZGBkZGhoZGRgZFxcXFhYVFBQTEhERDw8ODQwLCwkHBwYEAwICg4OGa4SEa4ODaoCE7hoZGRgZFxcXFhYVFBQTEhERDw8ODQwLCwkHBwYEAwIBAQIDBAYHBwkLCwwNDg8PERESExQUFRYWFxcXGRgZGRoaGRkYGRcXFxYWFRQUExIREQ8PDg0MCwsJBwcGBAMCAQECAwQGBwcJCwsMDQ4PDxEREhMUFBUWFhcXFxkYGRkAAAASAN4AAQAAAAAAAAABAAAAAQAAAAAAAQAGAAEAAQAAAAAAAgAHAAcAAQAAAAAAAwAGAA4AAQAAAAAABAAGABQAAQAAAAAABQALABoAAQAAAAAABgAGACUAAQAAAAAACgAsACsAAQAAAAAACwASAFcAAwABBAkAAAACAGkAAwABBAkAAQAMAGsAAwABBAkAAgAOAHcAAwABBAkAAwAMAIUAAwABBAkABAAMAJEAAwABBAkABQAWAJ0AAwABBAkABgAMALMAAwABBAkACgBYAL8AAwABBAkACwAkARcgZGVsZXRlUmVndWxhcmRlbGV0ZWRlbGV0ZVZlcnNpb24gMS4wZGVsZXRlRm9udCBnZW5lcmF0ZWQgdXNpbmcgU3luY2Z1c2lvbiBNZXRybyBTdHVkaW93d3cuc3luY2Z1c2lvbi5jb20AIABkAGUAbABlAHQAZQBSAGUAZwB1AGwAYQByAGQAZQBsAGUAdABlAGQAZQBsAGUAdABlAFYAZQByAHMAaQBvAG4AIAAxAC4AMABkAGUAbABlAHQAZQBGAG8AbgB0ACAAZwBlAG4AZQByAGEAdABlAGQAIAB1AHMAaQBuAGcAIABTAHkAbgBjAGYAdQBzAGkAbwBuACAATQBlAHQAcgBvACAAUwB0AHUAZABpAG8AdwB3AHcALgBzAHkAbgBjAGYAdQBzAGkAbwBuAC4AYwBvAG0AAAAAAgAAAAAAAAAKAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAACAQIBAwARY2lyY2xlLWNsb3NlLS0tMDIAAAA=) format(""truetype"");
        font-weight: normal;
        font-style: normal;
    }
</style>");
    }
}
