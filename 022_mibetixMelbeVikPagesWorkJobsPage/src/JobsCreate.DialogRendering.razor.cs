/*
 * Builds by hand, with RenderTreeBuilder, the child dialogs that the job creation component hosts,
 * plus the settings and body of its own main dialog. Each Render…Dialog method wraps one CRM page
 * component in one to three named CascadingValue layers through AddCascadingValue. It then
 * connects a created or closed callback to a handler of this class and captures the component
 * instance into a field. RenderJobDialogSettings supplies the animation, the close event, the
 * header and content templates and the position. Its content shows a Skeleton while notloaded is
 * true, and otherwise an EditForm over PageData whose fields come from RenderJobFormFields.
 */
#nullable disable
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MatBlazor;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using mibetix.shared;
using mibetix.shared.ModelsEx.Bing;
using mibetix.UIComponents.Components.GenericControls;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.shared.ModelsCore;
using System.Threading;
using Microsoft.Extensions.Localization;
using Syncfusion.Blazor.Grids;
using Action = System.Action;
using mibetix.MelbeVik.Pages.CRM.Contacts;
using mibetix.MelbeVik.Pages.CRM.CustomerPages;
using mibetix.MelbeVik.Pages.CRM.SitePages;
using mibetix.shared.ModelsAuthCore;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using Microsoft.AspNetCore.Components.Forms;
using Syncfusion.Blazor.DropDowns;
using mibetix.MelbeVik.Pages.CRM.SitePages.DetailsPages;

namespace mibetix.MelbeVik.Pages.Work.JobsPages
{
    public partial class JobsCreate : JobsBase, IDisposable, IAsyncDisposable
    {

        /// <summary>
        /// Set by the parent component; when the parent gives no value, it stays at 998.
        /// </summary>
        [Parameter]
        public double zindex { get; set; } = 998;

        /// <summary>
        /// Attributes meant to be splatted onto text inputs. autocomplete "new-password" keeps
        /// browsers from offering saved entries, and autocorrect and spellcheck off stop text
        /// changes and underlining.
        /// </summary>
        private Dictionary<string, object> HtmlAttribute = new Dictionary<string, object>() { { "class", "tooltip_style" }, { "autocorrect", "off" }, { "spellcheck", "false" }, { "autocomplete", "new-password" } };

        public string Xvalue = "center";
        public string Yvalue = "center";
        public bool Checked { get; set; } = true;

        /// <summary>
        /// Default texts for the error and success toasts.
        /// </summary>
        private string ToastContentE { get; set; } = "Error Saving";
        private string ToastContentEA { get; set; } = "Error Saving";
        private string ToastContent { get; set; } = "Succesfully Saved";
        public List<FaultCodes> FaultsDefs { get; set; } = new List<FaultCodes>();
        /// <summary>
        /// Cascaded as "selectedcont" into the site, customer and contact details dialogs. It
        /// starts as an empty Customers, so those dialogs receive an object rather than null before
        /// anything is chosen.
        /// </summary>
        public Customers selectedCont { get; set; } = new Customers();
        /// <summary>
        /// Gates RenderJobDialogContent. While this is true, only a Skeleton renders and no
        /// EditForm exists.
        /// </summary>
        public bool notloaded { get; set; } = true;

        private List<AddressData> addressLists = new List<AddressData>();
        private CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();

        /// <summary>
        /// Reference capture callback. The cast throws InvalidCastException if the captured
        /// component is not an AlertDialog.
        /// </summary>
        private void CaptureAlertDialogs(object value)
        {
            AlertDialogs = (AlertDialog)value;
        }

        /// <summary>
        /// Same pattern as above, for the error toast instance.
        /// </summary>
        private void CaptureToastObjE(object value)
        {
            ToastObjE = (SfToast)value;
        }

        private void CaptureToastObjEA(object value)
        {
            ToastObjEA = (SfToast)value;
        }

        /// <summary>
        /// Emits one CascadingValue&lt;T&gt; and uses four consecutive sequence numbers, from
        /// sequence to sequence + 3. Callers therefore space their starts at least four apart: for
        /// example 66, 70 and 74 nest, and the component inside starts at 78. Name lets a
        /// descendant pick this value by name when several cascaded values share a type.
        /// </summary>
        private static void AddCascadingValue<T>(RenderTreeBuilder builder, int sequence, T value, string name, RenderFragment childContent)
        {
            builder.OpenComponent<CascadingValue<T>>(sequence);
            builder.AddComponentParameter(sequence + 1, "Value", value);
            builder.AddComponentParameter(sequence + 2, "Name", name);
            builder.AddComponentParameter(sequence + 3, "ChildContent", childContent);
            builder.CloseComponent();
        }

        private void RenderSitePropertiesEditDialog(RenderTreeBuilder builder)
        {
            // Single cascade, because this edit page receives only regionalVocab. buildingCreated
            // gets a bool and the Customers_Addresses that was built. The closed event goes to
            // CustomersFixedPriceDetailsEditPageDialogClosedAlert.
            AddCascadingValue(builder, 54, regionalVocab, "regionalVocab", inner =>
            {
                inner.OpenComponent<SitesPropertiesDetailsEditPage>(58);
                inner.AddComponentParameter(59, "additionalDetailsCreated", new Action<bool, Customers_Addresses>(buildingCreated));
                inner.AddComponentParameter(60, "dialogClosed", new Action<bool>(CustomersFixedPriceDetailsEditPageDialogClosedAlert));
                // SitesPropertiesDetailsEditPageDialog stays null until this fragment has rendered
                // once.
                inner.AddComponentReferenceCapture(61, value => SitesPropertiesDetailsEditPageDialog = (SitesPropertiesDetailsEditPage)value);
                inner.CloseComponent();
            });
        }

        private void RenderSiteDetailsDialog(RenderTreeBuilder builder)
        {
            // Three nested cascades: regionalVocab, the shared selectedCont, and site layout info.
            // The three details dialogs all use the name "currentCompanyLayoutInfo" but each
            // passes a different layout object.
            AddCascadingValue(builder, 66, regionalVocab, "regionalVocab", contBuilder =>
            {
                AddCascadingValue(contBuilder, 70, selectedCont, "selectedcont", layoutBuilder =>
                {
                    AddCascadingValue(layoutBuilder, 74, currentSiteCompanyLayoutInfo, "currentCompanyLayoutInfo", inner =>
                    {
                        inner.OpenComponent<SitesDetails>(78);
                        inner.AddComponentParameter(79, "dialogClosed", new Action<int>(detailsDialogClosedsite));
                        // "margin" carries a CSS class name, not a size. issub marks the page as
                        // shown inside another page.
                        inner.AddComponentParameter(80, "margin", "SiteDDialogClass");
                        inner.AddComponentParameter(81, "issub", true);
                        inner.AddComponentReferenceCapture(82, value => SitesDetailsDialog = (SitesDetails)value);
                        inner.CloseComponent();
                    });
                });
            });
        }

        private void RenderCustomerDetailsDialog(RenderTreeBuilder builder)
        {
            // Same shape as the site dialog, but with customer layout info and a close handler
            // that takes an int.
            AddCascadingValue(builder, 87, regionalVocab, "regionalVocab", contBuilder =>
            {
                AddCascadingValue(contBuilder, 91, selectedCont, "selectedcont", layoutBuilder =>
                {
                    AddCascadingValue(layoutBuilder, 95, currentCustomerCompanyLayoutInfo, "currentCompanyLayoutInfo", inner =>
                    {
                        inner.OpenComponent<CustomersDetails>(99);
                        inner.AddComponentParameter(100, "dialogClosed", new Action<int>(detailsDialogClosedcust));
                        inner.AddComponentParameter(101, "margin", "CustDDialogClass");
                        inner.AddComponentParameter(102, "issub", true);
                        inner.AddComponentReferenceCapture(103, value => CustomersDetailsDialog = (CustomersDetails)value);
                        inner.CloseComponent();
                    });
                });
            });
        }

        private void RenderContactDetailsDialog(RenderTreeBuilder builder)
        {
            AddCascadingValue(builder, 108, regionalVocab, "regionalVocab", contBuilder =>
            {
                AddCascadingValue(contBuilder, 112, selectedCont, "selectedcont", layoutBuilder =>
                {
                    AddCascadingValue(layoutBuilder, 116, currentContactCompanyLayoutInfo, "currentCompanyLayoutInfo", inner =>
                    {
                        inner.OpenComponent<ContactsDetails>(120);
                        // The contact details close handler receives an int and a bool, unlike the
                        // site and customer ones, which take only an int.
                        inner.AddComponentParameter(121, "dialogClosed", new Action<int, bool>(detailsDialogClosed));
                        inner.AddComponentParameter(122, "margin", "DDialogClassContact");
                        inner.AddComponentParameter(123, "issub", true);
                        inner.AddComponentReferenceCapture(124, value => ContactsDetailsDialog = (ContactsDetails)value);
                        inner.CloseComponent();
                    });
                });
            });
        }

        private void RenderContactCreateDialog(RenderTreeBuilder builder)
        {
            // One of two ContactsCreate instances. This one reports through contCustCreated and is
            // kept in contCreateDialog.
            AddCascadingValue(builder, 129, regionalVocab, "regionalVocab", inner =>
            {
                inner.OpenComponent<ContactsCreate>(133);
                inner.AddComponentParameter(134, "profileData", profileData);
                inner.AddComponentParameter(135, "contactCreated", new Action<bool, Customers_Contacts>(contCustCreated));
                inner.AddComponentReferenceCapture(136, value => contCreateDialog = (ContactsCreate)value);
                inner.CloseComponent();
            });
        }

        private void RenderSiteContactCreateDialog(RenderTreeBuilder builder)
        {
            // The second ContactsCreate, kept in its own field with its own handler,
            // contSiteCreated. The two can therefore be opened and completed independently.
            AddCascadingValue(builder, 141, regionalVocab, "regionalVocab", inner =>
            {
                inner.OpenComponent<ContactsCreate>(145);
                inner.AddComponentParameter(146, "profileData", profileData);
                inner.AddComponentParameter(147, "contactCreated", new Action<bool, Customers_Contacts>(contSiteCreated));
                inner.AddComponentReferenceCapture(148, value => sitecontCreateDialog = (ContactsCreate)value);
                inner.CloseComponent();
            });
        }

        private void RenderCustomerCreateDialog(RenderTreeBuilder builder)
        {
            // The parameter is named "contactCreated" even for customers, so it must match the
            // name CustomersCreate declares. custCreated receives the new Customers.
            AddCascadingValue(builder, 153, regionalVocab, "regionalVocab", inner =>
            {
                inner.OpenComponent<CustomersCreate>(157);
                inner.AddComponentParameter(158, "profileData", profileData);
                inner.AddComponentParameter(159, "contactCreated", new Action<bool, Customers>(custCreated));
                inner.AddComponentReferenceCapture(160, value => custCreateDialog = (CustomersCreate)value);
                inner.CloseComponent();
            });
        }

        private void RenderSiteCreateDialog(RenderTreeBuilder builder)
        {
            // SitesCreate also reports a Customers, through siteCreated.
            AddCascadingValue(builder, 165, regionalVocab, "regionalVocab", inner =>
            {
                inner.OpenComponent<SitesCreate>(169);
                inner.AddComponentParameter(170, "profileData", profileData);
                inner.AddComponentParameter(171, "contactCreated", new Action<bool, Customers>(siteCreated));
                inner.AddComponentReferenceCapture(172, value => siteCreateDialog = (SitesCreate)value);
                inner.CloseComponent();
            });
        }

        private void RenderOemCreateDialog(RenderTreeBuilder builder)
        {
            // Reuses CustomersCreate as a second instance whose result goes to oemCreated and
            // whose reference goes to oemCreateDialog.
            AddCascadingValue(builder, 177, regionalVocab, "regionalVocab", inner =>
            {
                inner.OpenComponent<CustomersCreate>(181);
                inner.AddComponentParameter(182, "profileData", profileData);
                inner.AddComponentParameter(183, "contactCreated", new Action<bool, Customers>(oemCreated));
                inner.AddComponentReferenceCapture(184, value => oemCreateDialog = (CustomersCreate)value);
                inner.CloseComponent();
            });
        }

        /// <summary>
        /// Fills the main dialog's child settings components. They use sequence numbers 193 to 418,
        /// leaving room for the template content numbers in between.
        /// </summary>
        private void RenderJobDialogSettings(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DialogAnimationSettings>(193);
            builder.AddComponentParameter(194, "Effect", DialogEffect.SlideRight);
            builder.AddComponentParameter(195, "Duration", 400d);
            builder.CloseComponent();

            builder.OpenComponent<DialogEvents>(197);
            // Binding the callback with this as the receiver makes the component rerender after
            // diaClosed runs.
            builder.AddComponentParameter(198, "Closed", EventCallback.Factory.Create<CloseEventArgs>(this, new Action<CloseEventArgs>(diaClosed)));
            builder.CloseComponent();

            builder.OpenComponent<DialogTemplates>(200);
            // Header and Content are passed as method groups. Each dialog render therefore calls
            // them again and rereads notloaded.
            builder.AddAttribute(201, "Header", (RenderFragment)RenderJobDialogHeader);
            builder.AddAttribute(203, "Content", (RenderFragment)RenderJobDialogContent);
            builder.CloseComponent();

            // Places the dialog at the top right.
            builder.OpenComponent<DialogPositionData>(416);
            builder.AddComponentParameter(417, "X", "right");
            builder.AddComponentParameter(418, "Y", "top");
            builder.CloseComponent();
        }

        private void RenderJobDialogContent(RenderTreeBuilder builder)
        {
            // Early return, so nothing depending on PageData is built until loading finishes.
            if (notloaded)
            {
                builder.OpenComponent<Skeleton>(204);
                builder.CloseComponent();
                return;
            }

            builder.OpenComponent<EditForm>(205);
            builder.AddComponentParameter(206, "Model", PageData);
            // Both submit handlers take no arguments, so the factory drops the EditContext the
            // form supplies.
            builder.AddComponentParameter(207, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, new Action(HandleValidSubmit)));
            builder.AddComponentParameter(208, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, new Action(HandleInValidSubmit)));
            // ChildContent is a RenderFragment<EditContext>, so the form calls RenderJobForm with
            // its context on each render.
            builder.AddAttribute(209, "ChildContent", (RenderFragment<EditContext>)RenderJobForm);
            // CaptureJobEditForm receives the EditForm instance once it has rendered.
            builder.AddComponentReferenceCapture(414, CaptureJobEditForm);
            builder.CloseComponent();
        }

        /// <summary>
        /// Ignores the context and returns the fixed fragment RenderJobFormFields. The fields
        /// therefore cannot read this EditContext argument and must reach form state by other
        /// means.
        /// </summary>
        private RenderFragment RenderJobForm(EditContext context)
        {
            return RenderJobFormFields;
        }
    }
}
