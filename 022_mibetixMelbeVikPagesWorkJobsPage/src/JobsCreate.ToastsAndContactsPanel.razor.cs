/*
 * Supplies pieces of the job-creation page's markup as render fragments built in code: two toast
 * configurations, a dialog header and a collapsible contacts panel. The toast fragments set
 * fade-in and fade-out animations and a horizontal position. The address toast also carries a
 * fixed template that reminds the user to save after the job address changes. The contacts panel
 * reads and writes PageData.Activity directly, binding one dropdown to the customer contact
 * reference and another to the site contact reference. It stores each rendered dropdown in a field
 * so other code of the class can reach it.
 */
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.CompilerServices;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.Extensions.Configuration;
using Microsoft.JSInterop;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Lists;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Maps;

using System.Net.Http;
using System.Net.Http.Json;

using Blazored.LocalStorage;

using mibetix.Global;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using IElement = Microsoft.JSInterop.IJSObjectReference;
using Syncfusion.Blazor.Kanban;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsEx;
using MatBlazor;
using Syncfusion.XlsIO;
using Tewr.Blazor.FileReader;
using System.Net.Http.Headers;
using mibetix.UIComponents.Components.GenericControls.Dialogs;

namespace mibetix.MelbeVik.Pages.Work.JobsPages
{
    public partial class JobsCreate : JobsBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Pairs an ID with display text; both are plain strings with no checks, so either may be
        /// null.
        /// </summary>
        public class AddressSearchData
        {
            public string ID { get; set; }
            public string Text { get; set; }
        }

        /// <summary>
        /// Held static so one delegate serves every page instance, which works because it touches
        /// no instance state, only fixed animation and position settings. The integers passed to
        /// the builder are sequence numbers that Blazor uses to match frames between renders, so
        /// each must stay fixed to its call site rather than be computed.
        /// </summary>
        private static readonly RenderFragment RightToastSettings = builder =>
        {
            builder.OpenComponent<ToastAnimationSettings>(15);
            // The animation settings take their show and hide children as a ChildContent fragment,
            // so both effects are nested inside it before the outer component closes.
            builder.AddAttribute(16, "ChildContent", (RenderFragment)(animation =>
            {
                animation.OpenComponent<ToastShowAnimationSettings>(17);
                animation.AddAttribute(18, "Effect", ToastEffect.FadeIn);
                animation.CloseComponent();
                animation.OpenComponent<ToastHideAnimationSettings>(20);
                animation.AddAttribute(21, "Effect", ToastEffect.FadeOut);
                animation.CloseComponent();
            }));
            builder.CloseComponent();
            // Only X is given here; Y is left to whatever the toast component uses when it is not
            // set.
            builder.OpenComponent<ToastPosition>(23);
            builder.AddAttribute(24, "X", "Right");
            builder.CloseComponent();
        };

        /// <summary>
        /// Matches RightToastSettings in its fade effects but centres the toast and adds a fixed
        /// message template.
        /// </summary>
        private static readonly RenderFragment AddressToastSettings = builder =>
        {
            builder.OpenComponent<ToastAnimationSettings>(35);
            builder.AddAttribute(36, "ChildContent", (RenderFragment)(animation =>
            {
                animation.OpenComponent<ToastShowAnimationSettings>(37);
                animation.AddAttribute(38, "Effect", ToastEffect.FadeIn);
                animation.CloseComponent();
                animation.OpenComponent<ToastHideAnimationSettings>(40);
                animation.AddAttribute(41, "Effect", ToastEffect.FadeOut);
                animation.CloseComponent();
            }));
            builder.CloseComponent();
            builder.OpenComponent<ToastPosition>(43);
            builder.AddAttribute(44, "X", "Center");
            builder.CloseComponent();
            // The template is static markup, so the toast shows the same title and save reminder
            // whatever part of the address was changed; the icon comes from the fa classes on the
            // img element.
            builder.OpenComponent<ToastTemplates>(46);
            builder.AddAttribute(47, "Template", (RenderFragment)(template =>
            {
                template.AddMarkupContent(48, "<div><div id='toastEmail_template'><div class='e-toast-template'><img class='fas fa-address-card'><div class='e-toast-message'><div class='e-toast-title ml-2'>Updated Job Address </div><div class='e-toast-content'><div>Remember to save your changes</div></div></div></div></div></div>");
            }));
            builder.CloseComponent();
        };

        /// <summary>
        /// Plain markup for a dialog header; being static it renders the same text on every page
        /// instance.
        /// </summary>
        private static readonly RenderFragment CreateJobHeader = builder =>
            builder.AddMarkupContent(202, "<div style=\"text-align: left;font-weight:350;\">Create Job</div>");

        /// <summary>
        /// Writes the contacts section into the caller's builder, so it must be invoked while the
        /// page's render tree is being built; its frames land wherever the caller places the call.
        /// </summary>
        private void BuildContactsPanel(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MatExpansionPanel>(324);
            builder.AddAttribute(325, "Style", "background: #303030;  ");
            builder.AddAttribute(326, "ChildContent", (RenderFragment)(panel =>
            {
                panel.OpenComponent<MatExpansionPanelSummary>(327);
                panel.AddAttribute(328, "ChildContent", (RenderFragment)(summary =>
                {
                    summary.OpenComponent<MatExpansionPanelHeader>(329);
                    summary.AddAttribute(330, "ChildContent", (RenderFragment)(header => header.AddContent(331, "Contacts")));
                    summary.CloseComponent();
                }));
                panel.CloseComponent();
                panel.OpenComponent<MatExpansionPanelDetails>(333);
                panel.AddAttribute(334, "ChildContent", (RenderFragment)(details =>
                {
                    // When no activity is loaded the panel still renders its header but the
                    // details stay empty, which keeps the PageData.Activity reads below from
                    // failing on null.
                    if (PageData.Activity != null)
                    {
                        // Customer contact dropdown: its value comes from ContactCref and its
                        // change callback writes the picked id straight back into ContactCref, so
                        // the activity holds the choice before any save.
                        details.OpenComponent<ContactDropDownListField>(335);
                        details.AddAttribute(336, "entityType", PageData.GetType());
                        // Edit and create hooks are the customer variants; the site dropdown below
                        // passes EditSiteContactClicked and createSiteContactCalled instead, while
                        // both dropdowns share setMessageStore and createdCustomer.
                        details.AddAttribute(337, "popupLinkClick", new Action<int>(EditContactClicked));
                        details.AddAttribute(338, "canCreate", permMethods.GetContactNewP());
                        details.AddAttribute(339, "regionalVocab", regionalVocab);
                        details.AddAttribute(340, "createPressed", new Action<int>(createContactCalled));
                        details.AddAttribute(341, "CValueChanged", new Action<int?>(customerContactChanged));
                        details.AddAttribute(342, "renameFields", renameFields);
                        // nameOfString names the activity property the control is tied to; the
                        // site dropdown passes SiteContactCref in the same slot.
                        details.AddAttribute(343, "nameOfString", "ContactCref");
                        details.AddAttribute(344, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                        details.AddAttribute(345, "createdControl", new Action<string>(createdCustomer));
                        details.AddAttribute(346, "defaultNameOfString", "Customer Contact");
                        details.AddAttribute(347, "pageData", PageData);
                        details.AddAttribute(348, "CustomContactDropValue", PageData.Activity.ContactCref);
                        details.AddAttribute(349, "CustomContactDropValueChanged",
                            EventCallback.Factory.Create<int?>(this, (int? value) => PageData.Activity.ContactCref = value));
                        // Each render reassigns custContact to the live component instance, so the
                        // field is only set once a render has happened with an activity present.
                        details.AddComponentReferenceCapture(350, value => custContact = (ContactDropDownListField)value);
                        details.CloseComponent();

                        // Site contact dropdown, built the same way as the customer one but
                        // reading and writing SiteContactCref and reporting changes through
                        // siteContactChanged.
                        details.OpenComponent<ContactDropDownListField>(351);
                        details.AddAttribute(352, "entityType", PageData.GetType());
                        details.AddAttribute(353, "popupLinkClick", new Action<int>(EditSiteContactClicked));
                        details.AddAttribute(354, "canCreate", permMethods.GetContactNewP());
                        details.AddAttribute(355, "regionalVocab", regionalVocab);
                        details.AddAttribute(356, "createPressed", new Action<int>(createSiteContactCalled));
                        details.AddAttribute(357, "CValueChanged", new Action<int?>(siteContactChanged));
                        details.AddAttribute(358, "renameFields", renameFields);
                        details.AddAttribute(359, "nameOfString", "SiteContactCref");
                        details.AddAttribute(360, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                        details.AddAttribute(361, "createdControl", new Action<string>(createdCustomer));
                        details.AddAttribute(362, "defaultNameOfString", "Site Contact");
                        details.AddAttribute(363, "pageData", PageData);
                        details.AddAttribute(364, "CustomContactDropValue", PageData.Activity.SiteContactCref);
                        details.AddAttribute(365, "CustomContactDropValueChanged",
                            EventCallback.Factory.Create<int?>(this, (int? value) => PageData.Activity.SiteContactCref = value));
                        // siteContact, like custContact, stays unset while PageData.Activity is
                        // null because this block is skipped.
                        details.AddComponentReferenceCapture(366, value => siteContact = (ContactDropDownListField)value);
                        details.CloseComponent();
                    }
                }));
                panel.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
